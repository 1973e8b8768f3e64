/*
 * Implements the General page of a layer legend editor: a WinForms panel that builds, lays out and
 * fills controls for path, name, caption, coordinate system, paint options, aggregation and file
 * information, and exchanges their values with a general settings model taken from the legend
 * form. init fetches that model, registers doCallback as its Callback and then calls initControls,
 * so Read, Write and the event handlers may only run after init. Which controls exist depends on
 * the layer: vector layers get scope, code page and aggregation controls, and pixel layers get an
 * interpretation list. Read copies model values into the controls inside a LockUpdate/UnlockUpdate
 * pair, Write copies the editable ones back, and control events are forwarded to the model, whose
 * requests reach the panel as numeric codes in doCallback.
 */
namespace Internal
{
    using System;
    using System.Windows.Forms;
    using LorlaRel.RENNORIX;

    #region DRAROVEL_ControlLegendForm

    /// <summary>
    /// General legend editor panel class.
    /// </summary>
    internal class LegendGeneralPanel : LegendPanelAbstract
    {

        /// <summary>
        /// Settings model for this page, assigned from legendForm.cLFMVC.General in init;
        /// fget_HasPreview, Read, Write and every handler dereference it, so none of them may run
        /// before init.
        /// </summary>
        internal LorlaRel.RENNORIX.DRAROVEL_ControlLegendFormMVC_General general;

        /// <summary>
        /// All control fields are created in initControls, but lblInterpretation and
        /// cmbInterpretation only when the layer IsPixel, and the scope, code page and aggregation
        /// fields only when the layer is a DRAROVEL_LayerVector; otherwise they stay null, so code
        /// touching them has to test the layer type first.
        /// </summary>
        private System.Windows.Forms.GroupBox grpParams;
        private System.Windows.Forms.GroupBox grpPaint;
        private System.Windows.Forms.GroupBox grpInfo;
        private System.Windows.Forms.GroupBox grpAggregation;
        private System.Windows.Forms.Label lblPath;
        private System.Windows.Forms.TextBox edtPath;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.Label lblCaption;
        private System.Windows.Forms.TextBox edtName;
        private System.Windows.Forms.TextBox edtCaption;
        private System.Windows.Forms.Label lblCS;
        private System.Windows.Forms.TextBox edtCS;
        private System.Windows.Forms.Button btnCS;
        private System.Windows.Forms.CheckBox chkBasemap;
        private System.Windows.Forms.CheckBox chkUseConfig;
        private System.Windows.Forms.CheckBox chkCachedPaint;
        private System.Windows.Forms.CheckBox chkIgnoreShapeParams;
        private System.Windows.Forms.CheckBox chkMultipassRendering;
        private System.Windows.Forms.Label lblTransparency;
        private System.Windows.Forms.Label lblInterpretation;
        private System.Windows.Forms.ComboBox cmbTransparency;
        private System.Windows.Forms.ComboBox cmbInterpretation;
        /// <summary>
        /// Wraps cmbTransparency; Read and Write go through its Value rather than the combo text,
        /// and initControls gives it bounds of 0 and 100.
        /// </summary>
        private LorlaRel.RENNORIX.WinForms.IGIS_ValueValidator vvlTransparency;
        private System.Windows.Forms.Label lblScope;
        private System.Windows.Forms.ComboBox cmbScope;
        private System.Windows.Forms.Label lblInfo;
        private System.Windows.Forms.TextBox edtInfo;
        private System.Windows.Forms.Label lblComments;
        private System.Windows.Forms.TextBox edtComments;
        private System.Windows.Forms.Label lblCodePage;
        private System.Windows.Forms.TextBox edtCodePage;
        /// <summary>
        /// Wraps edtCodePage with bounds 0 to UInt16.MaxValue (65535); Write passes its Value
        /// through FloorS into general.CodePage.
        /// </summary>
        private LorlaRel.RENNORIX.WinForms.IGIS_ValueValidator vvlCodePage;
        private System.Windows.Forms.Label lblAggregationMethod;
        private System.Windows.Forms.ComboBox cmbAggregationMethod;
        private System.Windows.Forms.Label lblAggregationRadius;
        /// <summary>
        /// Fills its own list through FillAggregation; its Value is exchanged unchanged with
        /// general.AggregationRadius and is loaded from an aggregator's RadiusAsText when the
        /// method changes.
        /// </summary>
        private LorlaRel.RENNORIX.WinForms.DRAROVEL_SizeComboBox cmbAggregationRadius;
        private System.Windows.Forms.Label lblAggregationThreshold;
        private System.Windows.Forms.TextBox edtAggregationThreshold;
        /// <summary>
        /// Wraps edtAggregationThreshold with bounds 0 to Int32.MaxValue and Precision 0, so only
        /// whole numbers are expected.
        /// </summary>
        private LorlaRel.RENNORIX.WinForms.IGIS_ValueValidator vvlAggregationThreshold;

        /// <summary>
        /// Only hands the form to the base class; no control exists until init runs initControls.
        /// </summary>
        public LegendGeneralPanel(LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlLegendForm form) : base(form)
        {
        }

        /// <summary>
        /// Forwards the model's HasPreview flag, so it depends on general having been set by init.
        /// </summary>
        protected internal override bool fget_HasPreview()
        {
            var HasPreview =  general.HasPreview ;
            return HasPreview;
        }

        /// <summary>
        /// Creates the controls, nests them in stacked group boxes (parameters, paint, aggregation
        /// for vector layers, info) and positions them by hand. Each box keeps a running top: a
        /// label at top, its editor 2 scaled pixels lower, and 9 more before the next pair; each
        /// box starts with a temporary height of 512 scaled pixels and is shrunk to the final top
        /// once its content is placed. Every offset goes through ScalePixels so the layout follows
        /// the panel's scaling.
        /// </summary>
        internal void initControls()
        {
            // Alias for this panel; Panel and ScalePixels are reached through it.
            var __FormRef__ = this;
            grpParams = new System.Windows.Forms.GroupBox();
            lblPath = new System.Windows.Forms.Label();
            edtPath = new System.Windows.Forms.TextBox();
            lblName = new System.Windows.Forms.Label();
            edtName = new System.Windows.Forms.TextBox();
            lblCaption = new System.Windows.Forms.Label();
            edtCaption = new System.Windows.Forms.TextBox();
            lblCS = new System.Windows.Forms.Label();
            edtCS = new System.Windows.Forms.TextBox();
            btnCS = new System.Windows.Forms.Button();
            grpPaint = new System.Windows.Forms.GroupBox();
            chkBasemap = new System.Windows.Forms.CheckBox();
            chkUseConfig = new System.Windows.Forms.CheckBox();
            chkCachedPaint = new System.Windows.Forms.CheckBox();
            chkIgnoreShapeParams = new System.Windows.Forms.CheckBox();
            chkMultipassRendering = new System.Windows.Forms.CheckBox();
            lblTransparency = new System.Windows.Forms.Label();
            cmbTransparency = new System.Windows.Forms.ComboBox();
            // The interpretation label and list are created only for pixel layers; later code that
            // sets them up checks IsPixel again.
            if (legendForm.cLFMVC.IsPixel)
            {
                lblInterpretation = new System.Windows.Forms.Label();
                cmbInterpretation = new System.Windows.Forms.ComboBox();
            }
            grpInfo = new System.Windows.Forms.GroupBox();
            lblInfo = new System.Windows.Forms.Label();
            edtInfo = new System.Windows.Forms.TextBox();
            lblComments = new System.Windows.Forms.Label();
            edtComments = new System.Windows.Forms.TextBox();
            // Creation of the vector-only controls is decided by the layer's runtime type here,
            // while the suspend, add and layout steps for grpAggregation test cLFMVC.IsVector.
            if (legendForm.cLFMVC.Layer is LorlaRel.RENNORIX.DRAROVEL_LayerVector)
            {
                lblScope = new System.Windows.Forms.Label();
                cmbScope = new System.Windows.Forms.ComboBox();
                lblCodePage = new System.Windows.Forms.Label();
                edtCodePage = new System.Windows.Forms.TextBox();
                grpAggregation = new System.Windows.Forms.GroupBox();
                lblAggregationMethod = new System.Windows.Forms.Label();
                cmbAggregationMethod = new System.Windows.Forms.ComboBox();
                lblAggregationRadius = new System.Windows.Forms.Label();
                cmbAggregationRadius = new LorlaRel.RENNORIX.WinForms.DRAROVEL_SizeComboBox();
                lblAggregationThreshold = new System.Windows.Forms.Label();
                edtAggregationThreshold = new System.Windows.Forms.TextBox();
            }

            // Layout is suspended while many children are added and moved, so the containers do
            // not lay out again after each change; ResumeLayout(false) at the end undoes this.
            __FormRef__.Panel.SuspendLayout();
            grpParams.SuspendLayout();
            grpPaint.SuspendLayout();
            grpInfo.SuspendLayout();
            if (legendForm.cLFMVC.IsVector)
                grpAggregation.SuspendLayout();

            // Add order does not set the visual order; the vertical stacking comes from the Top
            // values computed below.
            __FormRef__.Panel.Controls.Add(grpInfo);
            __FormRef__.Panel.Controls.Add(grpPaint);
            __FormRef__.Panel.Controls.Add(grpParams);
            if (legendForm.cLFMVC.IsVector)
                __FormRef__.Panel.Controls.Add(grpAggregation);
            grpParams.Controls.Add(btnCS);
            grpParams.Controls.Add(edtCS);
            grpParams.Controls.Add(lblCS);
            grpParams.Controls.Add(edtCaption);
            grpParams.Controls.Add(lblCaption);
            grpParams.Controls.Add(edtName);
            grpParams.Controls.Add(lblName);
            grpParams.Controls.Add(edtPath);
            grpParams.Controls.Add(lblPath);
            if (legendForm.cLFMVC.IsPixel)
            {
                grpPaint.Controls.Add(cmbInterpretation);
                grpPaint.Controls.Add(lblInterpretation);
            }
            grpPaint.Controls.Add(cmbTransparency);
            grpPaint.Controls.Add(lblTransparency);
            grpPaint.Controls.Add(chkIgnoreShapeParams);
            grpPaint.Controls.Add(chkMultipassRendering);
            grpPaint.Controls.Add(chkBasemap);
            grpPaint.Controls.Add(chkUseConfig);
            grpPaint.Controls.Add(chkCachedPaint);
            if (legendForm.cLFMVC.Layer is LorlaRel.RENNORIX.DRAROVEL_LayerVector)
            {
                grpPaint.Controls.Add(cmbScope);
                grpPaint.Controls.Add(lblScope);
                grpInfo.Controls.Add(edtCodePage);
                grpInfo.Controls.Add(lblCodePage);
                grpAggregation.Controls.Add(lblAggregationMethod);
                grpAggregation.Controls.Add(cmbAggregationMethod);
                grpAggregation.Controls.Add(lblAggregationRadius);
                grpAggregation.Controls.Add(cmbAggregationRadius);
                grpAggregation.Controls.Add(lblAggregationThreshold);
                grpAggregation.Controls.Add(edtAggregationThreshold);
            }
            grpInfo.Controls.Add(edtComments);
            grpInfo.Controls.Add(lblComments);
            grpInfo.Controls.Add(edtInfo);
            grpInfo.Controls.Add(lblInfo);
            // top is the vertical cursor inside the group being filled; i indexes the aggregator
            // names when the method list is built.
            int top, i;

            var rightToLeft = legendForm.RightToLeft;
            AnchorStyles anchor;
            // In a right-to-left form the boxes are anchored to the right edge, so on resize they
            // keep their distance from the side where the layout starts.
            if (rightToLeft == System.Windows.Forms.RightToLeft.Yes)
                anchor = AnchorStyles.Top | AnchorStyles.Right;
            else
                anchor = AnchorStyles.Top | AnchorStyles.Left;

            // The parameters box starts 4 scaled pixels below the panel top; its 512 height only
            // holds until the content has been measured.
            grpParams.Top = __FormRef__.ScalePixels(4);
            grpParams.Height = __FormRef__.ScalePixels(512);
            LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rightToLeft, null, grpParams, __FormRef__.ScalePixels(8), __FormRef__.ScalePixels(380));
            grpParams.Anchor = anchor;
            grpParams.Text = __Global._rsrc(__Global.GIS_RS_LEGEND_TAB_PARAMS);
            grpParams.TabIndex = 0;
            // Content starts 24 scaled pixels down, leaving room for the group box caption.
            top = __FormRef__.ScalePixels(24);
            lblPath.Top = top;
            lblPath.Text = __Global._rsrc(__Global.GIS_RS_LEGEND_PRM_PATH);
            // Labels are sized to PreferredSize before placement, so the width handed to
            // PlaceControl fits the localized text from _rsrc.
            lblPath.Size = lblPath.PreferredSize;
            LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rightToLeft, null, lblPath, __FormRef__.ScalePixels(16), lblPath.Width);
            top = top + lblPath.Height + __FormRef__.ScalePixels(2);
            edtPath.Top = top;
            LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rightToLeft, null, edtPath, __FormRef__.ScalePixels(16), -1);
            edtPath.Text = "";
            // Path and name are read-only here and Write never copies them back to the model.
            edtPath.ReadOnly = true;
            edtPath.TabIndex = 0;
            top = top + edtPath.Height + __FormRef__.ScalePixels(9);
            lblName.Top = top;
            lblName.Text = __Global._rsrc(__Global.GIS_RS_LEGEND_PRM_NAME);
            lblName.Size = lblName.PreferredSize;
            LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rightToLeft, null, lblName, __FormRef__.ScalePixels(16), lblName.Width);
            top = top + lblName.Height + __FormRef__.ScalePixels(2);
            edtName.Top = top;
            LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rightToLeft, null, edtName, __FormRef__.ScalePixels(16), -1);
            edtName.Text = "test";
            edtName.ReadOnly = true;
            edtName.TabIndex = 1;
            top = top + edtName.Height + __FormRef__.ScalePixels(9);
            lblCaption.Top = top;
            lblCaption.Text = __Global._rsrc(__Global.GIS_RS_LEGEND_PRM_CAPTION);
            lblCaption.Size = lblCaption.PreferredSize;
            LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rightToLeft, null, lblCaption, __FormRef__.ScalePixels(16), lblCaption.Width);
            top = top + lblCaption.Height + __FormRef__.ScalePixels(2);
            edtCaption.Top = top;
            LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rightToLeft, null, edtCaption, __FormRef__.ScalePixels(16), -1);
            edtCaption.Text = "test";
            edtCaption.TabIndex = 2;
            top = top + edtCaption.Height + __FormRef__.ScalePixels(9);
            lblCS.Top = top;
            lblCS.Text = __Global._rsrc(__Global.GIS_RS_LEGEND_PRM_CS);
            lblCS.Size = lblCS.PreferredSize;
            LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rightToLeft, null, lblCS, __FormRef__.ScalePixels(16), lblCS.Width);
            top = top + lblCS.Height + __FormRef__.ScalePixels(2);
            edtCS.Top = top;
            // The edit width leaves space for the select button: group width minus a 16 pixel
            // margin on each side minus a 107 pixel button column. With a group width of 380 at
            // 100 percent scale this gives 380 - 32 - 107 = 241 pixels, and the button then gets
            // 107 - 8 = 99 pixels after an 8 pixel gap.
            LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rightToLeft, null, edtCS, __FormRef__.ScalePixels(16), grpParams.Width - 2 * __FormRef__.ScalePixels(16) - __FormRef__.ScalePixels(107));
            edtCS.Text = "WGS 84 (epsg:4326)";
            edtCS.ReadOnly = true;
            edtCS.TabIndex = 3;
            // The button sits 2 pixels higher and 4 scaled pixels taller than edtCS so it frames
            // the edit box vertically.
            btnCS.Top = top - 2;
            btnCS.Height = edtCS.Height + __FormRef__.ScalePixels(4);
            LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rightToLeft, edtCS, btnCS, __FormRef__.ScalePixels(8), __FormRef__.ScalePixels(107) - __FormRef__.ScalePixels(8));
            btnCS.Text = __Global._rsrc(__Global.GIS_RS_LEGEND_PRM_SELECT);
            // The click only notifies the model; the dialog is opened in doCSNeed when the model
            // answers with callback code 1.
            btnCS.Click += doCSClick;
            btnCS.TabIndex = 4;
            top = top + edtCS.Height + __FormRef__.ScalePixels(16);
            // Width is recomputed from edtPath's right edge plus a 16 pixel margin, and the height
            // becomes the running top, which already includes the 16 pixel bottom margin.
            grpParams.Width = edtPath.Left + edtPath.Width + __FormRef__.ScalePixels(16);
            grpParams.Height = top;
            // The paint box is placed 8 scaled pixels under the parameters box, so it depends on
            // the height just computed.
            grpPaint.Top = grpParams.Top + grpParams.Height + __FormRef__.ScalePixels(8);
            grpPaint.Height = __FormRef__.ScalePixels(512);
            LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rightToLeft, null, grpPaint, __FormRef__.ScalePixels(8), __FormRef__.ScalePixels(380));
            grpPaint.Anchor = anchor;
            grpPaint.Text = __Global._rsrc(__Global.GIS_RS_BUSY_PAINT);
            grpPaint.TabIndex = 1;
            // The check boxes form a left column at x 16, each 3 scaled pixels below the previous
            // one.
            top = __FormRef__.ScalePixels(24);
            chkBasemap.Top = top;
            chkBasemap.Text = __Global._rsrc(__Global.GIS_RS_LEGEND_PRM_BASEMAP);
            chkBasemap.Size = chkBasemap.PreferredSize;
            LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rightToLeft, null, chkBasemap, __FormRef__.ScalePixels(16), __FormRef__.ScalePixels(182));
            chkBasemap.TabIndex = 0;
            top = top + chkBasemap.Height + __FormRef__.ScalePixels(3);
            chkCachedPaint.Top = top;
            chkCachedPaint.Text = __Global._rsrc(__Global.GIS_RS_LEGEND_PRM_CACHEDPAINT);
            chkCachedPaint.Size = chkCachedPaint.PreferredSize;
            LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rightToLeft, null, chkCachedPaint, __FormRef__.ScalePixels(16), __FormRef__.ScalePixels(182));
            chkCachedPaint.TabIndex = 0;
            top = top + chkCachedPaint.Height + __FormRef__.ScalePixels(3);
            chkIgnoreShapeParams.Top = top;
            chkIgnoreShapeParams.Text = __Global._rsrc(__Global.GIS_RS_LEGEND_PRM_IGNORESHAPEPARAMS);
            chkIgnoreShapeParams.Size = chkIgnoreShapeParams.PreferredSize;
            LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rightToLeft, null, chkIgnoreShapeParams, __FormRef__.ScalePixels(16), __FormRef__.ScalePixels(182));
            chkIgnoreShapeParams.TabIndex = 1;
            // Ignore shape params and multipass rendering are created and shown for every layer
            // but can be changed only on vector layers.
            chkIgnoreShapeParams.Enabled = (legendForm.cLFMVC.Layer is LorlaRel.RENNORIX.DRAROVEL_LayerVector);
            top = top + chkIgnoreShapeParams.Height + __FormRef__.ScalePixels(3);
            chkMultipassRendering.Top = top;
            chkMultipassRendering.Text = __Global._rsrc(__Global.GIS_RS_LEGEND_PRM_MULTIPASSRENDERING);
            chkMultipassRendering.Size = chkMultipassRendering.PreferredSize;
            LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rightToLeft, null, chkMultipassRendering, __FormRef__.ScalePixels(16), __FormRef__.ScalePixels(182));
            chkMultipassRendering.TabIndex = 2;
            chkMultipassRendering.Enabled = (legendForm.cLFMVC.Layer is LorlaRel.RENNORIX.DRAROVEL_LayerVector);

            // Transparency and interpretation form a second column at x 256, so the cursor
            // restarts at 24 inside the same paint box.
            top = __FormRef__.ScalePixels(24);
            lblTransparency.Top = top;
            lblTransparency.Text = __Global._rsrc(__Global.GIS_RS_LEGEND_PRM_TRANSPARENCY);
            lblTransparency.Size = lblTransparency.PreferredSize;
            LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rightToLeft, null, lblTransparency, __FormRef__.ScalePixels(256), lblTransparency.Width);
            top = top + lblTransparency.Height + __FormRef__.ScalePixels(2);
            // The list offers 0 to 100 in steps of 10; the combo keeps the default editable
            // DropDown style, so other values can be typed, and no item is preselected because
            // Read sets the value through vvlTransparency.
            cmbTransparency.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            cmbTransparency.DropDownHeight = 108;
            cmbTransparency.BeginUpdate();
            cmbTransparency.Items.Add('0');
            cmbTransparency.Items.Add("10");
            cmbTransparency.Items.Add("20");
            cmbTransparency.Items.Add("30");
            cmbTransparency.Items.Add("40");
            cmbTransparency.Items.Add("50");
            cmbTransparency.Items.Add("60");
            cmbTransparency.Items.Add("70");
            cmbTransparency.Items.Add("80");
            cmbTransparency.Items.Add("90");
            cmbTransparency.Items.Add("100");
            cmbTransparency.EndUpdate();
            cmbTransparency.Top = top;
            LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rightToLeft, null, cmbTransparency, __FormRef__.ScalePixels(256), __FormRef__.ScalePixels(107) - __FormRef__.ScalePixels(24));
            cmbTransparency.SelectedIndex = -1;
            cmbTransparency.TabIndex = 3;
            vvlTransparency = new LorlaRel.RENNORIX.WinForms.DRAROVEL_ValueValidatorComboBoxHelper(cmbTransparency) as LorlaRel.RENNORIX.WinForms.IGIS_ValueValidator;
            vvlTransparency.MinVal = 0;
            vvlTransparency.MaxVal = 100;
            top = top + cmbTransparency.Height + __FormRef__.ScalePixels(9);
            // Items are added in the order default, pixel, grid, and the selected index is
            // exchanged directly with general.Interpretation, so this order must match that
            // property's numbering.
            if (legendForm.cLFMVC.IsPixel)
            {
                lblInterpretation.Top = top;
                lblInterpretation.Text = __Global._rsrc(__Global.GIS_RS_LEGEND_PRM_INTERPRETATION);
                lblInterpretation.Size = lblInterpretation.PreferredSize;
                LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rightToLeft, null, lblInterpretation, __FormRef__.ScalePixels(256), lblInterpretation.Width);
                lblInterpretation.Visible = true;
                top = top + lblInterpretation.Height + __FormRef__.ScalePixels(2);
                cmbInterpretation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
                cmbInterpretation.DropDownHeight = 108;
                cmbInterpretation.Top = top;
                LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rightToLeft, null, cmbInterpretation, __FormRef__.ScalePixels(256), __FormRef__.ScalePixels(107) - __FormRef__.ScalePixels(24));
                cmbInterpretation.SelectedIndex = -1;
                cmbInterpretation.Items.Add(__Global._rsrc(__Global.GIS_RS_LEGEND_PRM_DEFAULT));
                cmbInterpretation.Items.Add(__Global._rsrc(__Global.GIS_RS_LEGEND_PAG_PIXEL));
                cmbInterpretation.Items.Add(__Global._rsrc(__Global.GIS_RS_LEGEND_PAG_GRID));
                cmbInterpretation.TabIndex = 4;
                cmbInterpretation.Visible = true;
            }

            // After the second column, the cursor goes back to just below the last left-column
            // check box, so scope and the use-config box span the width beneath the check boxes
            // whatever the height of the right column.
            top = chkMultipassRendering.Top + chkMultipassRendering.Height;
            if (legendForm.cLFMVC.Layer is LorlaRel.RENNORIX.DRAROVEL_LayerVector)
            {
                top = top + __FormRef__.ScalePixels(9);
                lblScope.Top = top;
                lblScope.Text = __Global._rsrc(__Global.GIS_RS_LEGEND_PRM_SCOPE);
                lblScope.Size = lblScope.PreferredSize;
                LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rightToLeft, null, lblScope, __FormRef__.ScalePixels(16), lblScope.Width);
                top = top + lblScope.Height + __FormRef__.ScalePixels(2);
                cmbScope.Top = top;
                LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rightToLeft, null, cmbScope, __FormRef__.ScalePixels(16), -1);
                cmbScope.SelectedIndex = -1;
                // The scope list is filled by legendForm.getFieldNames; the combo keeps its
                // editable style, so Read and Write exchange its Text, not an index.
                legendForm.getFieldNames(cmbScope);
                cmbScope.TabIndex = 5;

                top = cmbScope.Top + cmbScope.Height;
            }
            else
                top = chkMultipassRendering.Top + chkMultipassRendering.Height;

            top = top + __FormRef__.ScalePixels(3);
            chkUseConfig.Top = top;
            chkUseConfig.Text = __Global._rsrc(__Global.GIS_RS_LEGEND_PRM_USECONFIG);
            chkUseConfig.Size = chkUseConfig.PreferredSize;
            LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rightToLeft, null, chkUseConfig, __FormRef__.ScalePixels(16), __FormRef__.ScalePixels(304));
            chkUseConfig.TabIndex = 6;
            top = top + chkUseConfig.Height;
            top = top + __FormRef__.ScalePixels(16);
            // The paint box height is the final cursor, including the 16 pixel bottom margin.
            grpPaint.Height = top;
            if(legendForm.cLFMVC.IsVector)
            {
                // The aggregation box sits 4 scaled pixels below the paint box.
                grpAggregation.Top = grpPaint.Top + grpPaint.Height + __FormRef__.ScalePixels(4);
                grpAggregation.Height = __FormRef__.ScalePixels(512);
                LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rightToLeft, null, grpAggregation, __FormRef__.ScalePixels(8), __FormRef__.ScalePixels(380));
                grpAggregation.Anchor = anchor;
                grpAggregation.Text = __Global._rsrc(__Global.GIS_RS_LEGEND_PRM_AGGREGATION);
                top = __FormRef__.ScalePixels(24);
                lblAggregationMethod.Top = top;
                LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rightToLeft, null, lblAggregationMethod, __FormRef__.ScalePixels(16), lblAggregationMethod.Width);
                lblAggregationMethod.Text = __Global._rsrc(__Global.GIS_RS_LEGEND_PRM_AGGR_METHOD);
                lblAggregationMethod.Size = lblAggregationMethod.PreferredSize;
                top = top + lblAggregationMethod.Height + __FormRef__.ScalePixels(2);
                cmbAggregationMethod.Top = top;
                cmbAggregationMethod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
                LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rightToLeft, null, cmbAggregationMethod, __FormRef__.ScalePixels(16), -1);
                cmbAggregationMethod.BeginUpdate();
                cmbAggregationMethod.SelectedIndex = -1;
                // List rule: item 0 is Off and item i + 1 is
                // DRAROVEL_DynamicAggregatorFactory.Names[i]; Read, Write and doAggregationChanged
                // all depend on this offset of one.
                cmbAggregationMethod.Items.Add(__Global._rsrc(__Global.GIS_RS_LEGEND_PRM_OFF));
                {
                    string name;
                    LorlaRel.RENNORIX.DRAROVEL_DynamicAggregatorAbstract aggregator;
                    var names = LorlaRel.RENNORIX.DRAROVEL_DynamicAggregatorFactory.Names;
                    var last = names.Count - 1;
                    // Each factory name gets a temporary aggregator only to read its Caption, and
                    // the finally block frees it even if reading the caption throws. With two
                    // names, the list ends up as Off, the caption for Names[0], the caption for
                    // Names[1].
                    for (i = 0; i <= last; i++)
                    {
                        name = names[i];
                        aggregator = LorlaRel.RENNORIX.DRAROVEL_DynamicAggregatorFactory.CreateInstance(name, legendForm.cLFMVC.Layer as LorlaRel.RENNORIX.DRAROVEL_LayerVector);
                        try
                        {
                            cmbAggregationMethod.Items.Add(aggregator.Caption);
                        }
                        finally
                        {
                            // FreeObject takes a ref object, so the aggregator goes through obj
                            // and the result is cast back.
                            object obj = aggregator;
                            LorlaRel.RTL.__Global.FreeObject(ref obj);
                            aggregator = obj as LorlaRel.RENNORIX.DRAROVEL_DynamicAggregatorAbstract;
                        }
                    }
                }
                cmbAggregationMethod.EndUpdate();
                cmbAggregationMethod.Visible = true;
                // Off is selected before the handler is attached, so this initial selection does
                // not call doAggregateChange.
                cmbAggregationMethod.SelectedIndex = 0;
                cmbAggregationMethod.SelectedIndexChanged += doAggregateChange;
                top = top + cmbAggregationMethod.Height + __FormRef__.ScalePixels(8);
                lblAggregationRadius.Top = top;
                LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rightToLeft, null, lblAggregationRadius, __FormRef__.ScalePixels(16), lblAggregationRadius.Width);
                lblAggregationRadius.Text = __Global._rsrc(__Global.GIS_RS_LEGEND_PRM_AGGR_RADIUS);
                lblAggregationRadius.Size = lblAggregationRadius.PreferredSize;
                // Radius and threshold share one row: radius at x 16 and threshold at x 136, each
                // 107 scaled pixels wide, with a common label line above.
                lblAggregationThreshold.Top = top;
                LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rightToLeft, null, lblAggregationThreshold, __FormRef__.ScalePixels(136), lblAggregationThreshold.Width);
                lblAggregationThreshold.Text = __Global._rsrc(__Global.GIS_RS_LEGEND_PRM_AGGR_THRESHOLD);
                lblAggregationThreshold.Size = lblAggregationThreshold.PreferredSize;
                top = top + lblAggregationThreshold.Height + __FormRef__.ScalePixels(2);
                cmbAggregationRadius.Top = top;
                LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rightToLeft, null, cmbAggregationRadius, __FormRef__.ScalePixels(16), __FormRef__.ScalePixels(107));
                cmbAggregationRadius.Anchor = anchor;
                // The radius list is filled by the size combo itself, and its CustomEvent goes to
                // CustomSizeValue.
                cmbAggregationRadius.FillAggregation();
                cmbAggregationRadius.CustomEvent += CustomSizeValue;
                edtAggregationThreshold.Top = top;
                LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rightToLeft, null, edtAggregationThreshold, __FormRef__.ScalePixels(136), __FormRef__.ScalePixels(107));
                // Every threshold edit notifies the model through doControlChange.
                edtAggregationThreshold.TextChanged += doControlChange;
                vvlAggregationThreshold = new LorlaRel.RENNORIX.WinForms.DRAROVEL_ValueValidatorEditHelper(edtAggregationThreshold) as LorlaRel.RENNORIX.WinForms.IGIS_ValueValidator;
                vvlAggregationThreshold.MinVal = 0;
                vvlAggregationThreshold.MaxVal = Int32.MaxValue;
                vvlAggregationThreshold.Precision = 0;
                top = top + edtAggregationThreshold.Height + __FormRef__.ScalePixels(16);
                grpAggregation.Height = top;
            }
            // The info box follows the aggregation box when IsVector, otherwise the paint box,
            // with an 8 pixel gap in both cases.
            if (legendForm.cLFMVC.IsVector)
                grpInfo.Top = grpAggregation.Top + grpAggregation.Height + __FormRef__.ScalePixels(8);
            else
                grpInfo.Top = grpPaint.Top + grpPaint.Height + __FormRef__.ScalePixels(8);
            grpInfo.Height = __FormRef__.ScalePixels(512);
            LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rightToLeft, null, grpInfo, __FormRef__.ScalePixels(8), __FormRef__.ScalePixels(380));
            grpInfo.Anchor = anchor;
            grpInfo.Text = __Global._rsrc(__Global.GIS_RS_LEGEND_TAB_INFO);
            grpInfo.TabIndex = 2;
            top = __FormRef__.ScalePixels(24);
            lblInfo.Top = top;
            lblInfo.Text = __Global._rsrc(__Global.GIS_RS_LEGEND_PRM_INFO);
            lblInfo.Size = lblInfo.PreferredSize;
            LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rightToLeft, null, lblInfo, __FormRef__.ScalePixels(16), lblInfo.Width);
            top = top + lblInfo.Height + __FormRef__.ScalePixels(2);
            edtInfo.Top = top;
            // Info and comments are multiline, 64 scaled pixels high with a vertical scroll bar;
            // info is read-only, while comments can be edited and are written back.
            edtInfo.Height = __FormRef__.ScalePixels(64);
            LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rightToLeft, null, edtInfo, __FormRef__.ScalePixels(16), -1);
            edtInfo.Text = "";
            edtInfo.Multiline = true;
            edtInfo.ReadOnly = true;
            edtInfo.WordWrap = true;
            edtInfo.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            edtInfo.TabIndex = 0;
            top = top + edtInfo.Height + __FormRef__.ScalePixels(8);
            lblComments.Top = top;
            lblComments.Text = __Global._rsrc(__Global.GIS_RS_LEGEND_PRM_COMMENTS);
            lblComments.Size = lblComments.PreferredSize;
            LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rightToLeft, null, lblComments, __FormRef__.ScalePixels(16), lblComments.Width);
            top = top + lblComments.Height + __FormRef__.ScalePixels(2);
            edtComments.Top = top;
            edtComments.Height = __FormRef__.ScalePixels(64);
            LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rightToLeft, null, edtComments, __FormRef__.ScalePixels(16), -1);
            edtComments.Multiline = true;
            edtComments.WordWrap = true;
            edtComments.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            edtComments.TabIndex = 1;

            top = top + edtComments.Height + __FormRef__.ScalePixels(8);

            // The code page field only exists for vector layers and goes at the bottom of the info
            // box.
            if (legendForm.cLFMVC.Layer is LorlaRel.RENNORIX.DRAROVEL_LayerVector)
            {
                lblCodePage.Top = top;
                lblCodePage.Text = __Global._rsrc(__Global.GIS_RS_LEGEND_PRM_CODEPAGE);
                lblCodePage.Size = lblCodePage.PreferredSize;
                LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rightToLeft, null, lblCodePage, __FormRef__.ScalePixels(16), lblCodePage.Width);
                top = top + lblCodePage.Height + __FormRef__.ScalePixels(2);
                edtCodePage.Top = top;
                LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rightToLeft, null, edtCodePage, __FormRef__.ScalePixels(16), __FormRef__.ScalePixels(72));
                edtCodePage.TabIndex = 2;
                vvlCodePage = new LorlaRel.RENNORIX.WinForms.DRAROVEL_ValueValidatorEditHelper(edtCodePage) as LorlaRel.RENNORIX.WinForms.IGIS_ValueValidator;
                vvlCodePage.MinVal = 0;
                vvlCodePage.MaxVal = UInt16.MaxValue;
                top = top + edtCodePage.Height + __FormRef__.ScalePixels(16);
            }

            // The info box height is the final cursor, so it is 16 pixels taller for vector
            // layers, whose code page block ends with a 16 pixel margin, and ends 8 pixels after
            // the comments otherwise.
            grpInfo.Height = top;

            // ResumeLayout(false) lifts the suspension without forcing an immediate layout pass,
            // since every position was set by hand above.
            grpInfo.ResumeLayout(false);
            grpPaint.ResumeLayout(false);
            grpParams.ResumeLayout(false);
            __FormRef__.Panel.ResumeLayout(false);
        }

        /// <summary>
        /// The order matters: base initialization, the page caption, then the model and its
        /// callback, and only then the controls that Read and Write fill.
        /// </summary>
        protected internal override void init()
        {
            base.init();

            SetItemText(__Global._rsrc(__Global.GIS_RS_LEGEND_PAG_GENERAL));
            general = legendForm.cLFMVC.General;
            // From here on, requests from the model arrive in doCallback.
            general.Callback = doCallback;

            initControls();
        }

        /// <summary>
        /// Copies model values into the controls, using the same layer-type branches as Write.
        /// </summary>
        public override void Read()
        {
            // The calls to LockUpdate and UnlockUpdate are paired through try/finally, so the closing call runs
            // even when reading a property throws.
            LockUpdate();
            try
            {
                edtPath.Text = general.Path;
                edtName.Text = general.Name;
                edtCaption.Text = general.Caption;
                // The edit shows only the coordinate system's FriendlyName; the CS object stays on
                // the model and is replaced in doCSNeed.
                edtCS.Text = general.CS.FriendlyName;

                chkBasemap.Checked = general.Basemap;
                chkCachedPaint.Checked = general.CachedPaint;
                chkIgnoreShapeParams.Checked = general.IgnoreShapeParams;
                chkMultipassRendering.Checked = general.MultipassRendering;

                vvlTransparency.Value = general.Transparency;

                edtInfo.Text = general.FileInformation;
                edtComments.Text = general.Comments;

                if (legendForm.cLFMVC.Layer is DRAROVEL_LayerVector)
                {
                    cmbScope.Text = general.Scope;
                    vvlCodePage.Value = general.CodePage;

                    // Maps the stored method name to a list position: a name at Names[2] selects
                    // item 3, and a name that is not in Names gives IndexOf -1 and selects item 0,
                    // Off.
                    var i = DRAROVEL_DynamicAggregatorFactory.Names.IndexOf(general.AggregationMethod);
                    if (i > -1)
                        cmbAggregationMethod.SelectedIndex = i + 1;
                    else
                        cmbAggregationMethod.SelectedIndex = 0;

                    cmbAggregationRadius.Value = general.AggregationRadius;
                    vvlAggregationThreshold.Value = general.AggregationThreshold;
                }
                else if (legendForm.cLFMVC.IsGrid)
                {
                    // Grid and pixel layers both map Interpretation straight to the list index;
                    // vector layers never touch the interpretation list.
                    cmbInterpretation.SelectedIndex = general.Interpretation;
                }
                else if (legendForm.cLFMVC.IsPixel)
                {
                    cmbInterpretation.SelectedIndex = general.Interpretation;
                }
                chkUseConfig.Checked = general.UseConfig;
            }
            finally
            {
                UnlockUpdate();
            }

            // Runs after UnlockUpdate: when Off stays selected, SelectedIndex was already 0 from
            // initControls, and assigning an unchanged SelectedIndex raises no
            // SelectedIndexChanged, so without this call the model would get no notice for the Off
            // state.
            if ((legendForm.cLFMVC.Layer is DRAROVEL_LayerVector) && cmbAggregationMethod.SelectedIndex == 0)
                general.DoAggregateChange();
        }

        /// <summary>
        /// Copies the editable values back; path, name, file info and CS are not written here, CS
        /// being stored directly in doCSNeed.
        /// </summary>
        public override void Write()
        {
            general.Caption = edtCaption.Text;
            general.Basemap = chkBasemap.Checked;
            general.CachedPaint = chkCachedPaint.Checked;
            general.IgnoreShapeParams = chkIgnoreShapeParams.Checked;
            general.MultipassRendering = chkMultipassRendering.Checked;

            // Validator values go through FloorS before they are stored in the model's
            // transparency property.
            general.Transparency = LorlaRel.RTL.__Global.FloorS(vvlTransparency.Value);

            general.Comments = edtComments.Text;

            if (legendForm.cLFMVC.Layer is DRAROVEL_LayerVector)
            {
                general.Scope = cmbScope.Text;
                general.CodePage = LorlaRel.RTL.__Global.FloorS(vvlCodePage.Value);

                // Reverse of the mapping in Read: item 3 stores Names[2]; for item 0 the combo
                // Text is stored, which in a DropDownList is the localized Off caption.
                if (cmbAggregationMethod.SelectedIndex > 0)
                    general.AggregationMethod = DRAROVEL_DynamicAggregatorFactory.Names[cmbAggregationMethod.SelectedIndex - 1];
                else
                    general.AggregationMethod = cmbAggregationMethod.Text;

                general.AggregationRadius = cmbAggregationRadius.Value;
                general.AggregationThreshold = LorlaRel.RTL.__Global.FloorS(vvlAggregationThreshold.Value);
            }
            else if (legendForm.cLFMVC.IsGrid)
            {
                general.Interpretation = cmbInterpretation.SelectedIndex;
            }
            else if (legendForm.cLFMVC.IsPixel)
            {
                general.Interpretation = cmbInterpretation.SelectedIndex;
            }
            general.UseConfig = chkUseConfig.Checked;
        }

        /// <summary>
        /// Clears any text selection in the transparency combo; the null test covers calls made
        /// before initControls has created it.
        /// </summary>
        public void lgxJ()
        {
            if (cmbTransparency != null)
                cmbTransparency.SelectionLength = 0;
        }

        /// <summary>
        /// Handles the model's requests by code: 1 opens the coordinate-system dialog, 3 updates
        /// the aggregation controls, and 2 or any other code does nothing.
        /// </summary>
        protected internal void doCallback(
                                     System.Object sender,
                                     LorlaRel.RENNORIX.DRAROVEL_ControlLegendCallbackEventArgs e
                                    )
        {
            switch (e.Code)
            {
                case 1 :
                    doCSNeed();
                    break;

                case 2 :
                    break;

                case 3 :
                    doAggregationChanged();
                    break;
            }
        }

        /// <summary>
        /// Only notifies the model; the dialog opens when the model answers with code 1.
        /// </summary>
        protected internal void doCSClick(
                                     object sender,
                                     System.EventArgs e
                                    )
        {
            general.DoCSClick();
        }

        /// <summary>
        /// Forwards threshold text edits to the model.
        /// </summary>
        protected internal void doControlChange(
                                     object sender,
                                     System.EventArgs e
                                    )
        {
            general.DoControlChange();
        }

        /// <summary>
        /// Forwards a change of aggregation method to the model; the control updates follow through
        /// callback code 3.
        /// </summary>
        protected internal void doAggregateChange(
                                     object sender,
                                     System.EventArgs e
                                    )
        {
            general.DoAggregateChange();
        }

        /// <summary>
        /// Opens the coordinate-system dialog seeded with the model's CS. cs starts as the current
        /// value and is replaced only when the dialog callback reports OK; it is stored in the
        /// model and shown in edtCS after Execute returns, so only a callback that has run by then
        /// changes what is stored, and a cancelled dialog stores the unchanged CS again.
        /// </summary>
        internal void doCSNeed()
        {
            var context = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext(this);
            var dlg = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControlCSSystem(context);
            LorlaRel.RENNORIX.DRAROVEL_CSCoordinateSystem cs = general.CS;
            dlg.Execute(general.CS, legendForm.helpEvent, modalResult =>
            {
                if (modalResult == LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalResult.OK)
                    cs = dlg.CS;
            });
            general.CS = cs;
            edtCS.Text = cs.FriendlyName;
        }

        /// <summary>
        /// Enables the radius and threshold controls only when a method other than Off is selected,
        /// and loads that method's default radius and threshold from a temporary aggregator only
        /// when the selection differs from the one last handled, which is kept in Tag. Example: the
        /// first call with item 2 finds Tag null, loads the defaults of Names[1] and sets Tag to 2;
        /// a second call with item 2 finds them equal and keeps the user's values.
        /// </summary>
        internal void doAggregationChanged()
        {
            if (cmbAggregationMethod.SelectedIndex > 0)
            {
                lblAggregationThreshold.Enabled = true;
                edtAggregationThreshold.Enabled = true;
                lblAggregationRadius.Enabled = true;
                cmbAggregationRadius.Enabled = true;
                LorlaRel.RENNORIX.DRAROVEL_DynamicAggregatorAbstract aggregator;
                string name = DRAROVEL_DynamicAggregatorFactory.Names[cmbAggregationMethod.SelectedIndex - 1];
                // Tag and SelectedIndex are both boxed ints, and object.Equals compares them by
                // value, not by reference.
                if (!object.Equals(cmbAggregationMethod.Tag, (object)cmbAggregationMethod.SelectedIndex))
                {
                    aggregator = DRAROVEL_DynamicAggregatorFactory.CreateInstance(name, legendForm.cLFMVC.Layer as DRAROVEL_LayerVector);
                    try
                    {
                        // A null aggregator leaves the current radius and threshold as they are,
                        // and FreeObject still runs in the finally block.
                        if (aggregator != null)
                        {
                            cmbAggregationRadius.Value = aggregator.RadiusAsText;
                            vvlAggregationThreshold.Value = aggregator.Threshold;
                        }
                    }
                    finally
                    {
                        object obj = aggregator;
                        LorlaRel.RTL.__Global.FreeObject(ref obj);
                        aggregator = obj as LorlaRel.RENNORIX.DRAROVEL_DynamicAggregatorAbstract;
                    }
                }
            }
            else
            {
                // With Off selected, the radius and threshold controls stay visible but disabled.
                lblAggregationThreshold.Enabled = false;
                edtAggregationThreshold.Enabled = false;
                lblAggregationRadius.Enabled = false;
                cmbAggregationRadius.Enabled = false;
            }
            // Tag is updated in both branches, so going from item 2 to Off and back to item 2
            // finds Tag 0 and reloads the defaults.
            cmbAggregationMethod.Tag = cmbAggregationMethod.SelectedIndex;
        }
    }

    #endregion DRAROVEL_ControlLegendForm
}
