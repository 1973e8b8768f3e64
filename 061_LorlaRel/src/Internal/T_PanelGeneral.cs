/*
 * Edits the general settings of one map layer in a legend form: file path, name, caption,
 * coordinate system, paint flags, transparency, pixel interpretation, vector scope and
 * aggregation, and descriptive info. doCreate builds every control up front. Place lays the
 * controls out and then calls initData. initData loads values from the model's General section,
 * shows the groups that suit the layer kind and recomputes group heights, and saveData later
 * writes the edited values back. Control events go to the model's Do* methods, and the model
 * answers through doCallback, which sends coordinate system and aggregation codes to selectCS and
 * updateAggregation.
 */
using System;
using System.Windows.Forms;
using LorlaRel.RTL;
using LorlaRel.RENNORIX.PVL;
using LorlaRel.RENNORIX;

namespace Internal
{
    /// <summary>
    /// oMVC and oForm, used throughout, are base members; the constructor hands the model and form
    /// to the base, and oMVC decides per layer kind which groups appear.
    /// </summary>
    internal class T_PanelGeneral : LorlaRel.RENNORIX.PVL.T_Panel
    {
        /// <summary>
        /// Model section that every data method reads or writes; it is null until initData assigns
        /// it, so saveData, fget_HasPreview and the event handlers rely on initData having run,
        /// which Place does at its end.
        /// </summary>
        private LorlaRel.RENNORIX.DRAROVEL_ControlLegendFormMVC_General mvcGeneral;
        private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlGroupBox gpbParams;
        private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabel lblPath;
        private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEdit edtPath;
        private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabel lblName;
        private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEdit edtName;
        private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabel lblCaption;
        private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEdit edtCaption;
        private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabel lblCS;
        private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEdit edtCS;
        private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlButton btnCS;
        private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlGroupBox gpbPaint;
        private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlCheckBox ckbUseConfig;
        private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlCheckBox ckbBasemap;
        private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlCheckBox ckbCachedPaint;
        private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlCheckBox ckbIgnoreShapeParams;
        private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlCheckBox ckbMultipassRendering;
        private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabel lblTransparency;
        private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabel lblInterpretation;
        private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlComboEdit cmbTransparency;
        /// <summary>
        /// Unlike vvlAggThreshold and vvlCodePage, which doCreate assigns, this validator is only
        /// set in initData after the transparency items are added, so nothing may read it before
        /// initData.
        /// </summary>
        private LorlaRel.RENNORIX.PVL.IGIS_ValueValidator vvlTransparency;
        private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlComboBox cmbInterpretation;
        private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabel lblScope;
        private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlSearchBox sbxScope;
        private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlGroupBox gpbAggregation;
        private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabel lblAggMethod;
        private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlComboBox cmbAggMethod;
        private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabel lblAggRadius;
        private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlSizeComboBox cmbAggRadius;
        private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabel lblAggThreshold;
        private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEdit edtAggThreshold;
        private LorlaRel.RENNORIX.PVL.IGIS_ValueValidator vvlAggThreshold;
        private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlGroupBox gpbInfo;
        private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabel lblInfo;
        private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlMemo memInfo;
        private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabel lblComments;
        private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlMemo memComments;
        private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabel lblCodePage;
        private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEdit edtCodePage;
        private LorlaRel.RENNORIX.PVL.IGIS_ValueValidator vvlCodePage;


        /// <summary>
        /// Each control is parented to the Context of its group box, in the order params, paint,
        /// aggregation, info; controls used only by some layer kinds start hidden and initData
        /// reveals them.
        /// </summary>
        protected internal override void doCreate( DRAROVEL_PvlContext context )
        {
            base.doCreate(context);
            this.gpbParams = new DRAROVEL_PvlGroupBox(this.Context);
            this.lblPath = new DRAROVEL_PvlLabel(this.gpbParams.Context);
            this.edtPath = new DRAROVEL_PvlEdit(this.gpbParams.Context);
            this.lblName = new DRAROVEL_PvlLabel(this.gpbParams.Context);
            this.edtName = new DRAROVEL_PvlEdit(this.gpbParams.Context);
            this.lblCaption = new DRAROVEL_PvlLabel(this.gpbParams.Context);
            this.edtCaption = new DRAROVEL_PvlEdit(this.gpbParams.Context);
            this.lblCS = new DRAROVEL_PvlLabel(this.gpbParams.Context);
            this.edtCS = new DRAROVEL_PvlEdit(this.gpbParams.Context);
            this.btnCS = new DRAROVEL_PvlButton(this.gpbParams.Context);
            this.gpbPaint = new DRAROVEL_PvlGroupBox(this.Context);
            this.ckbBasemap = new DRAROVEL_PvlCheckBox(this.gpbPaint.Context);
            this.ckbCachedPaint = new DRAROVEL_PvlCheckBox(this.gpbPaint.Context);
            this.ckbIgnoreShapeParams = new DRAROVEL_PvlCheckBox(this.gpbPaint.Context);
            this.ckbMultipassRendering = new DRAROVEL_PvlCheckBox(this.gpbPaint.Context);
            this.lblTransparency = new DRAROVEL_PvlLabel(this.gpbPaint.Context);
            this.cmbTransparency = new DRAROVEL_PvlComboEdit(this.gpbPaint.Context);
            this.lblInterpretation = new DRAROVEL_PvlLabel(this.gpbPaint.Context);
            // The interpretation label and combo stay hidden unless initData finds a pixel layer.
            this.lblInterpretation.Visible = false;
            this.cmbInterpretation = new DRAROVEL_PvlComboBox(this.gpbPaint.Context);
            this.cmbInterpretation.Visible = false;
            this.lblScope = new DRAROVEL_PvlLabel(this.gpbPaint.Context);
            // The scope controls become visible only for vector layers.
            this.lblScope.Visible = false;
            this.sbxScope = new DRAROVEL_PvlSearchBox(this.gpbPaint.Context);
            this.sbxScope.Visible = false;
            this.ckbUseConfig = new DRAROVEL_PvlCheckBox(this.gpbPaint.Context);
            this.gpbAggregation = new DRAROVEL_PvlGroupBox(this.Context);
            // The whole aggregation group starts hidden; initData shows it for vector layers only.
            this.gpbAggregation.Visible = false;
            this.lblAggMethod = new DRAROVEL_PvlLabel(this.gpbAggregation.Context);
            this.cmbAggMethod = new DRAROVEL_PvlComboBox(this.gpbAggregation.Context);
            this.lblAggRadius = new DRAROVEL_PvlLabel(this.gpbAggregation.Context);
            this.cmbAggRadius = new DRAROVEL_PvlSizeComboBox(this.gpbAggregation.Context);
            this.lblAggThreshold = new DRAROVEL_PvlLabel(this.gpbAggregation.Context);
            this.edtAggThreshold = new DRAROVEL_PvlEdit(this.gpbAggregation.Context);
            this.vvlAggThreshold = DRAROVEL_PvlEditHelper.zz(this.edtAggThreshold);
            this.gpbInfo = new DRAROVEL_PvlGroupBox(this.Context);
            this.lblInfo = new DRAROVEL_PvlLabel(this.gpbInfo.Context);
            this.memInfo = new DRAROVEL_PvlMemo(this.gpbInfo.Context);
            this.lblComments = new DRAROVEL_PvlLabel(this.gpbInfo.Context);
            this.memComments = new DRAROVEL_PvlMemo(this.gpbInfo.Context);
            this.lblCodePage = new DRAROVEL_PvlLabel(this.gpbInfo.Context);
            this.edtCodePage = new DRAROVEL_PvlEdit(this.gpbInfo.Context);
            // This validator gets no range here; saveData floors its value before storing the code
            // page.
            this.vvlCodePage = DRAROVEL_PvlEditHelper.zz(this.edtCodePage);
        }

        /// <summary>
        /// Lays the four groups out top to bottom inside width a, each child positioned against a
        /// sibling placed before it or against the group edge. The group heights of 200 are
        /// placeholders that initData replaces once the contents are known, so initData must run
        /// after these Place calls, which is why it closes this method.
        /// </summary>
        public override void Place(int a, int b, DRAROVEL_PvlControl c, int d, DRAROVEL_PvlControl e, int f)
        {
            T_PanelGeneral newW = this;
            base.Place(a, b, c, d, e, f);
            // gpbParams is a minus one HMargin wide; e.g. a = 500 and HMargin = 8 give a 492-wide
            // group, and the full-width rows inside it are 492 - 16 = 476 wide.
            this.gpbParams.Place(a - newW.Context.HMargin, 200, null, 0, null, newW.Context.VMargin);
            LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext ctx = this.gpbParams.Context;
            this.lblPath.Place(this.gpbParams.Width - (2 * ctx.HMargin), 0, null, ctx.HMargin, null, ctx.VMargin);
            this.edtPath.Place(this.lblPath.Width, 0, null, ctx.HMargin, this.lblPath, ctx.VSpace);
            this.lblName.Place(this.lblPath.Width, 0, null, ctx.HMargin, this.edtPath, ctx.VSpace);
            this.edtName.Place(this.lblPath.Width, 0, null, ctx.HMargin, this.lblName, ctx.VSpace);
            this.lblCaption.Place(this.lblPath.Width, 0, null, ctx.HMargin, this.edtName, ctx.VSpace);
            this.edtCaption.Place(this.lblPath.Width, 0, null, ctx.HMargin, this.lblCaption, ctx.VSpace);
            this.lblCS.Place(this.lblPath.Width, 0, null, ctx.HMargin, this.edtCaption, ctx.VSpace);
            // The CS edit leaves room for the 80-wide button plus HSpace; e.g. a 476-wide row and
            // HSpace 4 give 392. The button is anchored on edtCS horizontally and on lblCS
            // vertically, so it shares the edit's row.
            this.edtCS.Place(this.lblPath.Width - 80 - ctx.HSpace, 0, null, ctx.HMargin, this.lblCS, ctx.VSpace);
            this.btnCS.Place(80, 0, this.edtCS, ctx.HSpace, this.lblCS, ctx.VSpace);
            this.gpbPaint.Place(this.gpbParams.Width, 200, null, 0, this.gpbParams, newW.Context.VSpace);
            ctx = this.gpbPaint.Context;
            // The checkboxes take two thirds of the paint group minus both margins; e.g. width 492
            // and HMargin 8 give round(328 - 16) = 312.
            this.ckbBasemap.Place((int)LorlaRel.RTL.__Global.RoundS(this.gpbPaint.Width / (double)3 * 2 - (2 * ctx.HMargin)), 0, null, ctx.HMargin, null, ctx.VMargin);
            this.ckbCachedPaint.Place(this.ckbBasemap.Width, 0, null, ctx.HMargin, this.ckbBasemap, ctx.VSpace);
            this.ckbIgnoreShapeParams.Place(this.ckbBasemap.Width, 0, null, ctx.HMargin, this.ckbCachedPaint, ctx.VSpace);
            this.ckbMultipassRendering.Place(this.ckbBasemap.Width, 0, null, ctx.HMargin, this.ckbIgnoreShapeParams, ctx.VSpace);
            this.ckbUseConfig.Place(this.ckbBasemap.Width, 0, null, ctx.HMargin, this.ckbMultipassRendering, ctx.VSpace);
            // The scope label follows ckbMultipassRendering with a gap of 1.5 × VSpace, e.g.
            // VSpace 4 gives 6. That puts it in the same slot as ckbUseConfig, which initData
            // moves below sbxScope for vector layers; other layers keep the scope controls hidden.
            this.lblScope.Place(this.gpbPaint.Width - (2 * ctx.HMargin), 0, null, ctx.HMargin, this.ckbMultipassRendering, (int)LorlaRel.RTL.__Global.RoundS(ctx.VSpace * 1.5));
            this.sbxScope.Place(this.lblScope.Width, 0, null, ctx.HMargin, this.lblScope, ctx.VSpace);
            // The transparency column width comes from gpbParams width divided by three, minus two
            // margins; e.g. 492 gives round(164 - 16) = 148. Its horizontal offset is the negated
            // HMargin, unlike the checkbox column.
            this.lblTransparency.Place((int)LorlaRel.RTL.__Global.RoundS(this.gpbParams.Width / (double)3 - (2 * ctx.HMargin)), 0, null, -ctx.HMargin, null, ctx.VMargin);
            this.cmbTransparency.Place(this.lblTransparency.Width, 0, null, -ctx.HMargin, this.lblTransparency, ctx.VSpace);
            this.lblInterpretation.Place(this.cmbTransparency.Width, 0, null, -ctx.HMargin, this.cmbTransparency, ctx.VSpace);
            this.cmbInterpretation.Place(this.cmbTransparency.Width, 0, null, -ctx.HMargin, this.lblInterpretation, ctx.VSpace);
            // gpbAggregation and gpbInfo are both anchored below gpbPaint here; initData resets
            // their Top so that the info group follows aggregation for vector layers.
            this.gpbAggregation.Place(this.gpbParams.Width, 200, null, 0, this.gpbPaint, newW.Context.VSpace);
            ctx = this.gpbAggregation.Context;
            this.lblAggMethod.Place(this.gpbAggregation.Width - (2 * ctx.HMargin), 0, null, ctx.HMargin, null, ctx.VMargin);
            this.cmbAggMethod.Place(this.lblAggMethod.Width, 0, null, ctx.HMargin, this.lblAggMethod, ctx.VSpace);
            // Radius and threshold split the group into two columns, each round(width / 2) - 2 ×
            // HMargin wide; e.g. 492 gives 246 - 16 = 230. The threshold column is anchored to the
            // radius column with a 2 × HMargin gap.
            this.lblAggRadius.Place((int)(LorlaRel.RTL.__Global.RoundS(this.gpbAggregation.Width / (double)2) - (2 * ctx.HMargin)), 0, null, ctx.HMargin, this.cmbAggMethod, ctx.VSpace);
            this.cmbAggRadius.Place(this.lblAggRadius.Width, 0, null, ctx.HMargin, this.lblAggRadius, ctx.VSpace);
            this.lblAggThreshold.Place(this.lblAggRadius.Width, 0, this.lblAggRadius, 2 * ctx.HMargin, this.cmbAggMethod, ctx.VSpace);
            this.edtAggThreshold.Place(this.lblAggRadius.Width, 0, this.cmbAggRadius, 2 * ctx.HMargin, this.lblAggThreshold, ctx.VSpace);
            this.gpbInfo.Place(this.gpbPaint.Width, 200, null, 0, this.gpbPaint, newW.Context.VSpace);
            ctx = this.gpbInfo.Context;
            this.lblInfo.Place(this.gpbInfo.Width - (2 * ctx.HMargin), 0, null, ctx.HMargin, null, ctx.VMargin);
            this.memInfo.Place(this.lblInfo.Width, 64, null, ctx.HMargin, this.lblInfo, ctx.VSpace);
            this.lblComments.Place(this.lblInfo.Width, 0, null, ctx.HMargin, this.memInfo, ctx.VSpace);
            this.memComments.Place(this.lblInfo.Width, 32, null, ctx.HMargin, this.lblComments, ctx.VSpace);
            // The code page applies to vector layers only. For other layers both controls are
            // hidden, and initData then ends the info group at memComments because
            // edtCodePage.Visible is false.
            if (this.oForm.layerLegendMVC.IsVector)
            {
                this.lblCodePage.Place((int)(LorlaRel.RTL.__Global.RoundS(this.gpbInfo.Width / (double)4) - ctx.HMargin), 0, null, ctx.HMargin, this.memComments, ctx.VSpace);
                // The code page edit is four times its own height wide; e.g. a height of 21 gives
                // 84.
                this.edtCodePage.Place(this.edtCodePage.Height * 4, 0, null, ctx.HMargin, this.lblCodePage, ctx.VSpace);
            }
            else
            {
                this.lblCodePage.Visible = false;
                this.edtCodePage.Visible = false;
            }
            // Runs after positioning because initData computes group heights and tops from the
            // children's Top and Height.
            this.initData();
        }

        /// <summary>
        /// Copies control values into mvcGeneral after the base save; when the model has no
        /// sections, nothing beyond the base save is written. Layer-specific fields are written
        /// only for the matching layer kind, and UseConfig is written last on every path past the
        /// early return.
        /// </summary>
        protected internal override void saveData()
        {
            base.saveData();
            if (this.oMVC.SectionCount == 0)
            {
                return;
            }
            this.mvcGeneral.Caption = this.edtCaption.Text;
            this.mvcGeneral.Basemap = this.ckbBasemap.Checked;
            this.mvcGeneral.CachedPaint = this.ckbCachedPaint.Checked;
            this.mvcGeneral.IgnoreShapeParams = this.ckbIgnoreShapeParams.Checked;
            this.mvcGeneral.MultipassRendering = this.ckbMultipassRendering.Checked;
            // Transparency is floored to an integer, e.g. 37.6 is stored as 37; initData gave the
            // validator the range 0 to 100.
            this.mvcGeneral.Transparency = LorlaRel.RTL.__Global.FloorS(this.vvlTransparency.Value);
            this.mvcGeneral.Comments = this.memComments.Text;
            if (this.oMVC.Layer is DRAROVEL_LayerVector)
            {
                this.mvcGeneral.Scope = this.sbxScope.Text;
                this.mvcGeneral.CodePage = LorlaRel.RTL.__Global.FloorS(this.vvlCodePage.Value);
                // Combo item 0 is the Off entry, and item k maps to Names[k - 1]; e.g. with names
                // A and B, item 2 stores B.
                if (this.cmbAggMethod.ItemIndex > 0)
                {
                    this.mvcGeneral.AggregationMethod = DRAROVEL_DynamicAggregatorFactory.Names[this.cmbAggMethod.ItemIndex - 1];
                }
                else
                {
                    // With Off selected, the combo text itself is stored. On reload, initData
                    // finds it in Names only if it equals a name, so Off is normally selected
                    // again.
                    this.mvcGeneral.AggregationMethod = this.cmbAggMethod.Text;
                }
                // The radius is stored as the size combo holds it; updateAggregation fills it from
                // the aggregator's RadiusAsText.
                this.mvcGeneral.AggregationRadius = this.cmbAggRadius.Value;
                this.mvcGeneral.AggregationThreshold = LorlaRel.RTL.__Global.FloorS(this.vvlAggThreshold.Value);
            }
            else
            {
                // For grid and pixel layers the interpretation is stored as the combo item index,
                // in the order initData added the items: default, pixel, grid. Other non-vector
                // layers leave it untouched.
                if (this.oMVC.IsGrid)
                {
                    this.mvcGeneral.Interpretation = this.cmbInterpretation.ItemIndex;
                }
                else
                {
                    if (this.oMVC.IsPixel)
                    {
                        this.mvcGeneral.Interpretation = this.cmbInterpretation.ItemIndex;
                    }
                }
            }
            this.mvcGeneral.UseConfig = this.ckbUseConfig.Checked;
        }

        /// <summary>
        /// Fills every control from mvcGeneral between lockUpdates and unlockUpdates, with the
        /// finally unlocking even if loading throws. It also stacks the groups: each group's Height
        /// comes from its last visible child and the next group's Top comes from that Height. The
        /// order of these height and top assignments must therefore be kept.
        /// </summary>
        protected internal override void initData()
        {
            T_PanelGeneral newW = this;
            newW.lockUpdates();
            try
            {
                this.mvcGeneral = this.oMVC.General;
                // Registers doCallback so that codes the model raises reach this panel; each call
                // to initData replaces the previous callback.
                this.mvcGeneral.Callback = new DRAROVEL_ControlLegendCallbackEvent(this.doCallback);
                this.gpbParams.Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_TAB_PARAMS);
                this.lblPath.Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_PATH);
                this.lblName.Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_NAME);
                this.lblCaption.Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_CAPTION);
                this.lblCS.Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_CS);
                this.btnCS.Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_SELECT);
                this.btnCS.OnClick = new DRAROVEL_PvlEvent(this.btnCSClick);
                // Path, name and CS are read-only; the CS changes only through btnCS and selectCS.
                this.edtCS.Text = this.mvcGeneral.CS.FriendlyName;
                this.edtCS.Editable = false;
                this.edtCaption.Text = this.mvcGeneral.Caption;
                this.edtName.Text = this.mvcGeneral.Name;
                this.edtName.Editable = false;
                this.edtPath.Text = this.mvcGeneral.Path;
                this.edtPath.Editable = false;
                // The parameters group ends VMargin below btnCS, and the paint group moves to sit
                // VSpace under it.
                this.gpbParams.Height = this.btnCS.Top + this.btnCS.Height + this.gpbParams.Context.VMargin;
                this.gpbPaint.Top = this.gpbParams.Top + this.gpbParams.Height + newW.Context.VSpace;
                this.gpbPaint.Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_BUSY_PAINT);
                this.ckbBasemap.Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_BASEMAP);
                this.ckbCachedPaint.Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_CACHEDPAINT);
                this.ckbIgnoreShapeParams.Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_IGNORESHAPEPARAMS);
                this.ckbMultipassRendering.Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_MULTIPASSRENDERING);
                this.ckbUseConfig.Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_USECONFIG);
                this.ckbBasemap.Checked = this.mvcGeneral.Basemap;
                this.ckbMultipassRendering.Checked = this.mvcGeneral.MultipassRendering;
                this.ckbUseConfig.Checked = this.mvcGeneral.UseConfig;
                this.ckbIgnoreShapeParams.Checked = this.mvcGeneral.IgnoreShapeParams;
                this.ckbCachedPaint.Checked = this.mvcGeneral.CachedPaint;
                // Adds eleven choices, 0, 10, ..., 100; the bound i_ is inclusive.
                for (int i = 0, i_ = 100; i <= i_; i += 10)
                {
                    this.cmbTransparency.ItemsAdd(LorlaRel.RTL.__Global.IntToStr(i));
                }
                this.vvlTransparency = DRAROVEL_PvlComboEditHelper.aab(this.cmbTransparency);
                this.vvlTransparency.MinValue = 0;
                this.vvlTransparency.MaxValue = 100;
                this.lblTransparency.Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_TRANSPARENCY);
                // The range is set before the model's transparency is assigned to the validator.
                this.vvlTransparency.Value = this.mvcGeneral.Transparency;
                // Pixel layers get the interpretation items. ItemIndex is cleared first and the
                // adds are bracketed by BeginUpdate and EndUpdate. OnChange is attached after
                // filling, so the adds cannot reach cmbInterpretationChange.
                if (this.oMVC.IsPixel)
                {
                    this.lblInterpretation.Visible = true;
                    this.cmbInterpretation.Visible = true;
                    this.lblInterpretation.Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_INTERPRETATION);
                    this.cmbInterpretation.BeginUpdate();
                    this.cmbInterpretation.ItemIndex = -1;
                    this.cmbInterpretation.ItemsAdd(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_DEFAULT));
                    this.cmbInterpretation.ItemsAdd(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PAG_PIXEL));
                    this.cmbInterpretation.ItemsAdd(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PAG_GRID));
                    this.cmbInterpretation.EndUpdate();
                    this.cmbInterpretation.OnChange = new DRAROVEL_PvlEvent(this.cmbInterpretationChange);
                }
                // For vector layers, the scope dropdown is hosted by the form and its list is
                // filled by oForm.fillSearchBox. ckbUseConfig moves below sbxScope so the two no
                // longer share a slot.
                if (this.oMVC.Layer is DRAROVEL_LayerVector)
                {
                    this.lblScope.Visible = true;
                    this.sbxScope.Visible = true;
                    this.sbxScope.DropDownParent = this.oForm;
                    this.ckbUseConfig.Top = this.sbxScope.Top + this.sbxScope.Height + this.gpbPaint.Context.VSpace;
                    this.lblScope.Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_SCOPE);
                    this.oForm.fillSearchBox(this.sbxScope);
                    this.sbxScope.Text = this.mvcGeneral.Scope;
                }
                else
                {
                    if (this.oMVC.IsGrid)
                    {
                        this.cmbInterpretation.ItemIndex = this.mvcGeneral.Interpretation;
                    }
                    else
                    {
                        if (this.oMVC.IsPixel)
                        {
                            this.cmbInterpretation.ItemIndex = this.mvcGeneral.Interpretation;
                        }
                    }
                }
                // The paint group height follows ckbUseConfig, wherever that ended up.
                this.gpbPaint.Height = this.ckbUseConfig.Top + this.ckbUseConfig.Height + this.gpbPaint.Context.VMargin;
                if ((this.oMVC.Layer is DRAROVEL_LayerVector))
                {
                    this.gpbAggregation.Top = this.gpbPaint.Top + this.gpbPaint.Height + newW.Context.VSpace;
                    this.gpbAggregation.Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_AGGREGATION);
                    this.gpbAggregation.Visible = true;
                    this.lblAggMethod.Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_AGGR_METHOD);
                    this.lblAggRadius.Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_AGGR_RADIUS);
                    this.lblAggThreshold.Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_AGGR_THRESHOLD);
                    // The threshold accepts whole numbers (precision 0) from 0 up to the given
                    // maximum; saveData floors the value again.
                    this.vvlAggThreshold.MinValue = 0;
                    this.vvlAggThreshold.MaxValue = 2.147483647e+9;
                    this.vvlAggThreshold.Precision = 0;
                    // Entry 0 is Off. The loop then adds one caption per Names entry, each taken
                    // from a temporary aggregator made for this layer and freed in finally, even
                    // if adding the item fails.
                    this.cmbAggMethod.ItemsAdd(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_OFF));
                    int i;
                    LorlaRel.RENNORIX.DRAROVEL_DynamicAggregatorAbstract aggregator;
                    int last = DRAROVEL_DynamicAggregatorFactory.Names.Count - 1;
                    for (i = 0; i <= last; i++)
                    {
                        aggregator = DRAROVEL_DynamicAggregatorFactory.CreateInstance(
                            DRAROVEL_DynamicAggregatorFactory.Names[i],
                            this.oMVC.Layer as DRAROVEL_LayerVector
                            );
                        try
                        {
                            this.cmbAggMethod.ItemsAdd(aggregator.Caption);
                        }
                        finally
                        {
                            object obj = aggregator;
                            LorlaRel.RTL.__Global.FreeObject(ref obj );
                            aggregator = (LorlaRel.RENNORIX.DRAROVEL_DynamicAggregatorAbstract)(obj);
                        }
                    }
                    // Maps the stored method name back to a combo index: found at i gives i + 1,
                    // and not found gives 0 (Off). E.g. a name at position 0 selects item 1.
                    i = DRAROVEL_DynamicAggregatorFactory.Names.IndexOf(this.mvcGeneral.AggregationMethod);
                    if (i > -1)
                    {
                        this.cmbAggMethod.ItemIndex = i + 1;
                    }
                    else
                    {
                        this.cmbAggMethod.ItemIndex = 0;
                    }
                    // OnChange is attached after the initial selection, so setting ItemIndex above
                    // does not pass through cmbAggMethodChange.
                    this.cmbAggMethod.OnChange = new DRAROVEL_PvlEvent(this.cmbAggMethodChange);
                    this.cmbAggRadius.Value = this.mvcGeneral.AggregationRadius;
                    this.vvlAggThreshold.Value = this.mvcGeneral.AggregationThreshold;
                    // The aggregation group height follows cmbAggRadius; the threshold column
                    // occupies the same rows beside it.
                    this.gpbAggregation.Height = this.cmbAggRadius.Top + this.cmbAggRadius.Height + this.gpbAggregation.Context.VMargin;
                    // With Off selected, no change handler ran above, so the model is told
                    // directly. If it answers with AggregationChange, doCallback passes that on to
                    // updateAggregation, which disables radius and threshold.
                    if (this.cmbAggMethod.ItemIndex == 0)
                    {
                        this.mvcGeneral.DoAggregateChange();
                    }
                }
                this.gpbInfo.Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_TAB_INFO);
                // The info group follows the aggregation group for vector layers and the paint
                // group otherwise, since aggregation stays hidden for other layers.
                if ((this.oMVC.Layer is DRAROVEL_LayerVector))
                {
                    this.gpbInfo.Top = this.gpbAggregation.Top + this.gpbAggregation.Height + newW.Context.VSpace;
                }
                else
                {
                    this.gpbInfo.Top = this.gpbPaint.Top + this.gpbPaint.Height + newW.Context.VSpace;
                }
                this.lblInfo.Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_INFO);
                this.lblComments.Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_COMMENTS);
                this.lblCodePage.Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_CODEPAGE);
                this.memInfo.Editable = false;
                this.memComments.Text = this.mvcGeneral.Comments;
                this.memInfo.Text = this.mvcGeneral.FileInformation;
                // The code page is loaded only for vector layers, matching the branch in saveData.
                if (this.oMVC.Layer is DRAROVEL_LayerVector)
                {
                    this.vvlCodePage.Value = this.mvcGeneral.CodePage;
                }
                // The info group ends at the code page edit when it is visible and at memComments
                // otherwise; Place hid the edit for non-vector layers.
                if (this.edtCodePage.Visible)
                {
                    this.gpbInfo.Height = this.edtCodePage.Top + this.edtCodePage.Height + this.gpbInfo.Context.VMargin;
                }
                else
                {
                    this.gpbInfo.Height = this.memComments.Top + this.memComments.Height + this.gpbInfo.Context.VMargin;
                }
                // The panel's own height wraps the last group plus VMargin.
                newW.Height = this.gpbInfo.Top + this.gpbInfo.Height + newW.Context.VMargin;
            }
            finally
            {
                newW.unlockUpdates();
            }
        }

        /// <summary>
        /// Preview availability comes from the model section, so this needs initData to have run
        /// first.
        /// </summary>
        protected internal override bool fget_HasPreview()
        {
            bool result;
            result = this.mvcGeneral.HasPreview;
            return result;
        }
        /// <summary>
        /// Reacts to codes raised by the model once initData has registered this handler. CSClick
        /// opens the coordinate system dialog, AggregationChange refreshes the aggregation
        /// controls, and PreviewClick and any other code are ignored.
        /// </summary>
        protected internal void doCallback(object sender, DRAROVEL_ControlLegendCallbackEventArgs args)
        {
            switch (args.Code)
            {
                case DRAROVEL_ControlLegendCallbackCode.CSClick:
                    selectCS();
                    break;
                case DRAROVEL_ControlLegendCallbackCode.PreviewClick:
                    break;
                case DRAROVEL_ControlLegendCallbackCode.AggregationChange:
                    updateAggregation();
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// The button does not open the dialog itself; the dialog opens when the model answers with
        /// CSClick through doCallback.
        /// </summary>
        protected internal void btnCSClick(object sender)
        {
            mvcGeneral.DoCSClick();
        }
        /// <summary>
        /// Interpretation changes are only reported to the model here; saveData stores the selected
        /// index.
        /// </summary>
        protected internal void cmbInterpretationChange(object sender)
        {
            mvcGeneral.DoControlChange();
        }
        /// <summary>
        /// Method changes are reported to the model; the AggregationChange callback then drives
        /// updateAggregation.
        /// </summary>
        protected internal void cmbAggMethodChange(object sender)
        {
            mvcGeneral.DoAggregateChange();
        }

        /// <summary>
        /// Creates no controls; those come from doCreate.
        /// </summary>
        public T_PanelGeneral(DRAROVEL_PvlContext context, LorlaRel.RENNORIX.DRAROVEL_ControlLegendFormMVC mvc, LorlaRel.RENNORIX.PVL.DRAROVEL_ControlLegendForm form ) : base( context, mvc, form )
        {
        }
        /// <summary>
        /// Returns the single shared MetaClass instance instead of creating a new descriptor.
        /// </summary>
        public override DRAROVEL_PvlControl.MetaClass GetMetaClass()
        {
            return T_PanelGeneral.MetaClass.Instance ;
        }

        /// <summary>
        /// Opens the coordinate system dialog on the model's current system, with help routed to
        /// the form's onHelp. state.cs starts as that current system and the result callback
        /// replaces it only on OK. mvcGeneral.CS and edtCS receive whatever state.cs holds when
        /// Execute returns, so a cancelled dialog writes back the unchanged system.
        /// </summary>
        internal void selectCS()
        {
            T_PanelGeneral.CSDialogState state;
            state = new T_PanelGeneral.CSDialogState();
            // The dialog gets a fresh context built on this panel rather than on a group box.
            LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext ctx = new DRAROVEL_PvlContext((Object)(this));
            state.dlg = new DRAROVEL_PvlControlCSSystem(ctx);
            state.cs = this.mvcGeneral.CS;
            Action<DRAROVEL_PvlModalResult> onResult = new Action<DRAROVEL_PvlModalResult>(state.onModalResult);
            state.dlg.Execute(this.mvcGeneral.CS, this.oForm.onHelp, onResult );
            this.mvcGeneral.CS = state.cs;
            this.edtCS.Text = state.cs.FriendlyName;
        }

        /// <summary>
        /// Enables radius and threshold only when a real method is selected (index above 0) and
        /// disables them for Off. When a method is chosen, a temporary aggregator for that name and
        /// this layer supplies the default radius text and threshold, and it is freed in finally.
        /// The Tag is set to the current index at the end of every call and compared with the index
        /// at the next call.
        /// </summary>
        internal void updateAggregation()
        {
            if (this.cmbAggMethod.ItemIndex > 0)
            {
                this.lblAggThreshold.Enabled = true;
                this.edtAggThreshold.Enabled = true;
                this.lblAggRadius.Enabled = true;
                this.cmbAggRadius.Enabled = true;
                LorlaRel.RENNORIX.DRAROVEL_DynamicAggregatorAbstract aggregator;
                string str = DRAROVEL_DynamicAggregatorFactory.Names[this.cmbAggMethod.ItemIndex - 1];
                // This comparison with the stored Tag decides whether the defaults are loaded;
                // loading overwrites whatever radius and threshold the user had entered.
                if (this.cmbAggMethod.Tag != (IntPtr)this.cmbAggMethod.ItemIndex)
                {
                    aggregator = DRAROVEL_DynamicAggregatorFactory.CreateInstance(str, this.oMVC.Layer as DRAROVEL_LayerVector );
                    try
                    {
                        // A null result from CreateInstance leaves the current radius and
                        // threshold as they are.
                        if (aggregator != null)
                        {
                            this.cmbAggRadius.Value = aggregator.RadiusAsText;
                            this.vvlAggThreshold.Value = aggregator.Threshold;
                        }
                    }
                    finally
                    {
                        object obj = aggregator;
                        LorlaRel.RTL.__Global.FreeObject(ref obj );
                        aggregator = (LorlaRel.RENNORIX.DRAROVEL_DynamicAggregatorAbstract)(obj);
                    }
                }
            }
            else
            {
                this.lblAggThreshold.Enabled = false;
                this.edtAggThreshold.Enabled = false;
                this.lblAggRadius.Enabled = false;
                this.cmbAggRadius.Enabled = false;
            }
            this.cmbAggMethod.Tag = (IntPtr)this.cmbAggMethod.ItemIndex;
        }

        public class MetaClass : LorlaRel.RENNORIX.PVL.T_Panel.MetaClass
        {
            public static readonly T_PanelGeneral.MetaClass Instance ;

            protected internal MetaClass()
            {
            }

            static MetaClass()
            {
                Instance = new T_PanelGeneral.MetaClass();
            }

            public override Type ActualType()
            {
                return typeof(T_PanelGeneral);
            }
            public Object @new( LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext _context, LorlaRel.RENNORIX.DRAROVEL_ControlLegendFormMVC _mvc, LorlaRel.RENNORIX.PVL.DRAROVEL_ControlLegendForm _form )
            {
                return new T_PanelGeneral( _context, _mvc, _form );
            }
        }

        /// <summary>
        /// Holds the dialog and the chosen system, which selectCS and the modal result callback
        /// share.
        /// </summary>
        internal sealed class CSDialogState
        {
            public LorlaRel.RENNORIX.DRAROVEL_CSCoordinateSystem cs;
            public LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControlCSSystem dlg;
            public CSDialogState()
            {
            }

            /// <summary>
            /// Copies the dialog's CS into cs only on OK; any other result keeps the value selectCS
            /// stored.
            /// </summary>
            public void onModalResult( LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalResult _modal_result )
            {
                if (_modal_result == LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalResult.OK)
                {
                    this.cs = this.dlg.CS;
                }
            }
        }
    }
}
