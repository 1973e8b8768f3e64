/// <summary>
///   MVC controller for tab sheet: DRAROVEL_ControlLegendFormMVC_Grid.cs.
/// </summary>

namespace LorlaRel.RENNORIX.WinForms
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using System.ComponentModel.Design;

    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;

    /// <summary>
    /// Tab page controller for a pixel layer's grid settings. It builds three stacked groups: band,
    /// shadow and antialias options; a height threshold pair; and a colour ramp list. Below them
    /// sits an include-in-legend check box. Read copies mvc.ParamsPixel into the controls and Write
    /// copies them back. Each ramp row is a plain comma-separated string "min,max,color[,legend]"
    /// that lstGridClick, lstGridDrawItem and doUpdate parse or build.
    /// </summary>
    internal class T_panelGrid : T_scrollablePanel
    {
        /// <summary>
        /// Shared pixel-section controller taken from oParentWindow.cLFMVC.Pixel in init; every
        /// read, write and preview step goes through its ParamsPixel.
        /// </summary>
        internal DRAROVEL_ControlLegendFormMVC_Pixel mvc;

        internal CheckBox ckbLegend  ;
        internal GroupBox gpbGridd   ;
        internal GroupBox gpbThreshold;
        internal GroupBox gpbRamp    ;
        internal Label lblMin        ;
        internal Label lblMax        ;
        internal Label lblLegend     ;
        internal DRAROVEL_ColorPreview pnlColor;
        internal TextBox edtMin      ;
        internal TextBox edtMax      ;
        /// <summary>
        /// Validators bound to the ramp min and max editors; doUpdate reads their Value, not the
        /// raw text, when it rebuilds the selected row.
        /// </summary>
        internal IGIS_ValueValidator vvedtMin;
        internal IGIS_ValueValidator vvedtMax;
        internal TextBox edtLegend   ;
        internal T_speedButton btnAdd        ;
        internal T_speedButton btnRemove     ;
        internal T_speedButton btnClear      ;
        internal ListBox lstGrid     ;
        internal CheckBox ckbShadow  ;
        internal Label lblGridBand   ;
        internal ComboBox cmbGridBand;
        internal Label lblThresholdMin ;
        internal Label lblThresholdMax ;
        internal TextBox edtThresholdMin;
        internal TextBox edtThresholdMax;
        /// <summary>
        /// Validators for the threshold editors, limited in initSelf to ±3.4e+38; Write casts their
        /// Value to float.
        /// </summary>
        internal IGIS_ValueValidator vvedtThresholdMin;
        internal IGIS_ValueValidator vvedtThresholdMax;
        internal CheckBox ckbAntialias;
        internal CheckBox ckbGridSmoothColors;

        /// <summary>
        /// Delegates entirely to the shared controller, so the preview flag follows the pixel
        /// section's state.
        /// </summary>
        protected internal override bool fget_HasPreview()
        {
            return mvc.HasPreview;
        }

        /// <summary>
        /// Builds every control on the page in top-to-bottom order. Each group's Top is derived
        /// from the previous group's Top and Height, so the groups must be created and sized in
        /// this order. Each group first gets a provisional height of 512 and is shrunk to fit once
        /// its children are placed. The method needs oParentWindow.cLFMVC.Layer to be a
        /// DRAROVEL_LayerPixel.
        /// </summary>
        internal void initSelf()
        {
            int top;

            // The parent's reading direction is passed to every PlaceControl call and picks the
            // anchor side of each group.
            System.Windows.Forms.RightToLeft rtlf = oParentWindow.RightToLeft;

            // grid options

            gpbGridd = new GroupBox();
            // The group is added to the panel before it is positioned, so it is placed inside the
            // panel.
            Panel.Controls.Add(gpbGridd);
            gpbGridd.Top = ppiFix(4);
            // Provisional height only; it is replaced after the children are laid out.
            gpbGridd.Height = ppiFix(512);

            __Global.PlaceControl(rtlf, null, gpbGridd, ppiFix(8), ppiFix(380));
            // Anchors on the side matching the reading direction, so the group stays pinned to
            // that edge when the panel is resized.
            if (rtlf == System.Windows.Forms.RightToLeft.Yes)
                gpbGridd.Anchor = ((System.Windows.Forms.AnchorStyles)
                                 ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            else
                gpbGridd.Anchor = ((System.Windows.Forms.AnchorStyles)
                                 ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            gpbGridd.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PAG_GRID);

            ckbShadow = new CheckBox();
            lblGridBand = new Label();
            cmbGridBand = new ComboBox();
            ckbAntialias = new CheckBox();

            // Layout is suspended while the children are added and placed. ResumeLayout(false)
            // below restores it without forcing an immediate layout pass.
            gpbGridd.SuspendLayout();
            gpbGridd.Controls.Add(lblGridBand);
            gpbGridd.Controls.Add(cmbGridBand);
            gpbGridd.Controls.Add(ckbShadow);
            gpbGridd.Controls.Add(ckbAntialias);

            // top is a running vertical cursor inside the current group; it restarts at ppiFix(24)
            // for each group to leave room for the caption.
            top = ppiFix(24);

            lblGridBand.Top = top;
            lblGridBand.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_GRIDBAND);
            lblGridBand.Size = lblGridBand.PreferredSize;
            __Global.PlaceControl(rtlf, null, lblGridBand, ppiFix(16), lblGridBand.Width);

            // The combo box goes under its label with a 2-pixel gap.
            top += lblGridBand.Height + ppiFix(2);

            cmbGridBand.Top = top;
            __Global.PlaceControl(rtlf, null, cmbGridBand, ppiFix(16), ppiFix(107));
            cmbGridBand.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbGridBand.BeginUpdate();
            // Item order fixes the index meaning used by Read and Write. Index 0 is off, index 1
            // is default, and index k+1 is band k. For example, with 3 bands the items are off,
            // default, "1", "2", "3".
            cmbGridBand.Items.Add(LorlaRel.RENNORIX.__Global._rsrcna(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_OFF));
            cmbGridBand.Items.Add(LorlaRel.RENNORIX.__Global._rsrcna(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_DEFAULT));
            // The layer is cast with "as". If it is not a DRAROVEL_LayerPixel, the cast yields
            // null and reading BandsCount throws a NullReferenceException.
            for (int i = 0; i < (oParentWindow.cLFMVC.Layer as DRAROVEL_LayerPixel).BandsCount; i++)
                cmbGridBand.Items.Add(LorlaRel.RTL.__Global.IntToStr(i + 1));
            // The initial selection is set before the change handler is attached, so building the
            // page does not call doControlChange.
            cmbGridBand.SelectedIndex = 0;
            cmbGridBand.EndUpdate();
            cmbGridBand.SelectedIndexChanged += this.doControlChange;

            // Shadow and antialias share the combo's row, at horizontal offsets 136 and 256.
            ckbShadow.Top = top;
            ckbShadow.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_SHADOW);
            ckbShadow.Size = ckbShadow.PreferredSize;
            __Global.PlaceControl(rtlf, null, ckbShadow, ppiFix(136), ppiFix(107));
            ckbShadow.Click += this.doControlChange;

            ckbAntialias.Top = top;
            ckbAntialias.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_ALIASING);
            ckbAntialias.Size = ckbAntialias.PreferredSize;
            __Global.PlaceControl(rtlf, null, ckbAntialias, ppiFix(256), ppiFix(107));
            ckbAntialias.Click += this.doControlChange;
            
            // The group is shrunk to fit: cursor plus combo height plus a 16-pixel bottom margin.
            // Unscaled, a 13-pixel label gives top = 24+13+2 = 39; with a 21-pixel combo the
            // height is 39+21+16 = 76.
            gpbGridd.Height = top + cmbGridBand.Height + ppiFix(16);
            gpbGridd.ResumeLayout(false);

            // threshold options


            gpbThreshold = new GroupBox();
            Panel.Controls.Add(gpbThreshold);
            // Stacked 8 pixels below the grid group, whose final height was already set above.
            gpbThreshold.Top = gpbGridd.Top + gpbGridd.Height + ppiFix(8);
            gpbThreshold.Height = ppiFix(512);

            __Global.PlaceControl(rtlf, null, gpbThreshold, ppiFix(8), ppiFix(380));
            if (rtlf == System.Windows.Forms.RightToLeft.Yes)
                gpbThreshold.Anchor = ((System.Windows.Forms.AnchorStyles)
                                 ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            else
                gpbThreshold.Anchor = ((System.Windows.Forms.AnchorStyles)
                                 ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            gpbThreshold.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_HEIGHT_THRESHOLD);

            lblThresholdMin = new Label();
            lblThresholdMax = new Label();
            edtThresholdMin = new TextBox();
            edtThresholdMax = new TextBox();

            gpbThreshold.SuspendLayout();
            gpbThreshold.Controls.Add(lblThresholdMin);
            gpbThreshold.Controls.Add(lblThresholdMax);
            gpbThreshold.Controls.Add(edtThresholdMin);
            gpbThreshold.Controls.Add(edtThresholdMax);

            top = ppiFix(24);
            lblThresholdMin.Top = top;
            lblThresholdMin.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_MINVAL);
            lblThresholdMin.Size = lblThresholdMin.PreferredSize;
            __Global.PlaceControl(rtlf, null, lblThresholdMin, ppiFix(16), lblThresholdMin.Width);

            lblThresholdMax.Top = top;
            lblThresholdMax.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_MAXVAL);
            lblThresholdMax.Size = lblThresholdMax.PreferredSize;
            __Global.PlaceControl(rtlf, null, lblThresholdMax, ppiFix(136), lblThresholdMax.Width);

            // Both threshold editors sit on one row, each under its own label.
            top += lblThresholdMax.Height + ppiFix(2);
            edtThresholdMin.Top = top;
            __Global.PlaceControl(rtlf, null, edtThresholdMin, ppiFix(16), ppiFix(107));
            // Every edit is forwarded through doControlChange to mvc.DoControlChange.
            edtThresholdMin.TextChanged += new EventHandler(doControlChange);
            vvedtThresholdMin = new DRAROVEL_ValueValidatorEditHelper(edtThresholdMin);
            // ±3.4e+38 is about the float range, which matches the float cast in Write.
            vvedtThresholdMin.MinVal = -3.4e+38;
            vvedtThresholdMin.MaxVal = 3.4e+38;
            vvedtThresholdMin.Precision = 15;

            edtThresholdMax.Top = top;
            __Global.PlaceControl(rtlf, null, edtThresholdMax, ppiFix(136), ppiFix(107));
            edtThresholdMax.TextChanged += new EventHandler(doControlChange);
            vvedtThresholdMax = new DRAROVEL_ValueValidatorEditHelper(edtThresholdMax);
            vvedtThresholdMax.MinVal = -3.4e+38;
            vvedtThresholdMax.MaxVal = 3.4e+38;
            vvedtThresholdMax.Precision = 15;

            // Same fit-to-content sizing as the grid group.
            gpbThreshold.Height = top + edtThresholdMax.Height + ppiFix(16);
            gpbThreshold.ResumeLayout(false);


            // color ramp options

            gpbRamp = new GroupBox();
            Panel.Controls.Add(gpbRamp);
            // Stacked 8 pixels below the threshold group.
            gpbRamp.Top = gpbThreshold.Top + gpbThreshold.Height + ppiFix(8);
            gpbRamp.Height = ppiFix(512);

            __Global.PlaceControl(rtlf, null, gpbRamp, ppiFix(8), ppiFix(380));
            if (rtlf == System.Windows.Forms.RightToLeft.Yes)
                gpbRamp.Anchor = ((System.Windows.Forms.AnchorStyles)
                                 ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            else
                gpbRamp.Anchor = ((System.Windows.Forms.AnchorStyles)
                                 ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            gpbRamp.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PAG_RAMP);

            lblMin = new Label();
            lblMax = new Label();
            lblLegend = new Label();
            pnlColor = new DRAROVEL_ColorPreview();
            edtMin = new TextBox();
            edtMax = new TextBox();
            edtLegend = new TextBox();
            btnAdd = new T_speedButton();
            lstGrid = new ListBox();
            btnRemove = new T_speedButton();
            btnClear = new T_speedButton();
            ckbGridSmoothColors = new CheckBox();

            gpbRamp.SuspendLayout();
            gpbRamp.Controls.Add(lblMin);
            gpbRamp.Controls.Add(lblMax);
            gpbRamp.Controls.Add(lblLegend);
            gpbRamp.Controls.Add(pnlColor);
            gpbRamp.Controls.Add(edtMin);
            gpbRamp.Controls.Add(edtMax);
            gpbRamp.Controls.Add(edtLegend);
            gpbRamp.Controls.Add(btnAdd);
            gpbRamp.Controls.Add(lstGrid);
            gpbRamp.Controls.Add(btnRemove);
            gpbRamp.Controls.Add(btnClear);
            gpbRamp.Controls.Add(ckbGridSmoothColors);

            // Header row of column captions for the min, max and legend editors that follow.
            top = ppiFix(24);
            lblMin.Top = top;
            lblMin.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_MIN);
            lblMin.Size = lblMin.PreferredSize;
            __Global.PlaceControl(rtlf, null, lblMin, ppiFix(79), lblMin.Width);


            lblMax.Top = top;
            lblMax.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_MAX);
            lblMax.Size = lblMax.PreferredSize;
            // The two offsets are scaled separately and then summed, so rounding can differ from
            // scaling 159 directly.
            __Global.PlaceControl(rtlf, null, lblMax, ppiFix(16) + ppiFix(143), lblMax.Width);

            lblLegend.Top = top;
            lblLegend.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_LEGEND);
            lblLegend.Size = lblLegend.PreferredSize;
            __Global.PlaceControl(rtlf, null, lblLegend, ppiFix(239), lblLegend.Width);

            // The editor row starts under the captions with a 2-pixel gap.
            top += lblMin.Height + ppiFix(2);
            pnlColor.Top = top;
            // The swatch takes edtMin's height, which at this point is the TextBox default since
            // edtMin has not been sized yet.
            pnlColor.Height = edtMin.Height;

            // The colour swatch is the first column. edtMin, edtMax and edtLegend are each placed
            // after the control passed as the second argument, with 1-pixel gaps.
            __Global.PlaceControl(rtlf, null, pnlColor, ppiFix(16) + ppiFix(29), ppiFix(32));
            pnlColor.CellSize = ppiFix(5);
            // Changing the colour in the swatch's dialog counts as a control change, like editing
            // the text boxes.
            pnlColor.DialogChange += this.doControlChange;
            pnlColor.TabStop = false;

            edtMin.Top = top;
            __Global.PlaceControl(rtlf, pnlColor, edtMin, ppiFix(1), ppiFix(80));
            vvedtMin = new DRAROVEL_ValueValidatorEditHelper(edtMin);
            // Ramp bounds are limited to the int range, unlike the float-range thresholds.
            vvedtMin.MinVal = int.MinValue;
            vvedtMin.MaxVal = int.MaxValue;
            vvedtMin.Precision = 15;
            edtMin.TextChanged += new EventHandler(doControlChange);

            edtMax.Top = top;
            __Global.PlaceControl(rtlf, edtMin, edtMax, ppiFix(1), ppiFix(80));
            vvedtMax = new DRAROVEL_ValueValidatorEditHelper(edtMax);
            vvedtMax.MinVal = int.MinValue;
            vvedtMax.MaxVal = int.MaxValue;
            vvedtMax.Precision = 15;
            edtMax.TextChanged += new EventHandler(doControlChange);

            edtLegend.Top = top;
            __Global.PlaceControl(rtlf, edtMax, edtLegend, ppiFix(1), ppiFix(128));
            edtLegend.TextChanged += new EventHandler(doControlChange);


            // The button and list block starts below the editor row, separated by the swatch
            // height plus 4 pixels.
            top += pnlColor.Height + ppiFix(4);
            btnAdd.Top = top;
            btnAdd.Height = ppiFix(25);
            __Global.PlaceControl(rtlf, null, btnAdd, ppiFix(16), ppiFix(25));
            btnAdd.Click += new EventHandler(doAddClick);
            // Buttons take images from the parent's shared image list: index 0 for add, 2 for
            // remove and 1 for clear.
            btnAdd.ImageList = (ImageList)oParentWindow.maliBig;
            btnAdd.ImageIndex = 0;

            lstGrid.Top = top;
            lstGrid.Height = ppiFix(128);
            // The default item height is scaled by ppiFix so owner-drawn rows keep their
            // proportion.
            lstGrid.ItemHeight = ppiFix(lstGrid.ItemHeight);

            // The list width spans the swatch plus the three editors, plus 3, so the columns
            // painted in lstGridDrawItem line up under the editors above it.
            __Global.PlaceControl(rtlf, btnAdd, lstGrid, ppiFix(4), pnlColor.Width + edtMin.Width + edtMax.Width + edtLegend.Width + 3);
            lstGrid.BackColor = System.Drawing.Color.White;
            lstGrid.DrawItem += new DrawItemEventHandler(lstGridDrawItem);
            lstGrid.SelectedIndexChanged += new EventHandler(lstGridClick);
            // With OwnerDrawFixed, lstGridDrawItem paints each row; the items themselves stay raw
            // strings.
            lstGrid.DrawMode = DrawMode.OwnerDrawFixed;
            lstGrid.TabStop = false;

            // Remove and clear stack vertically under add, each 8 pixels below the previous
            // button.
            top += btnAdd.Height + ppiFix(8);
            btnRemove.Top = top;
            btnRemove.Height = ppiFix(25);
            __Global.PlaceControl(rtlf, null, btnRemove, ppiFix(16), ppiFix(25));
            btnRemove.Click += new EventHandler(doDeleteClick);
            btnRemove.ImageList = (ImageList)oParentWindow.maliBig;
            btnRemove.ImageIndex = 2;

            top += btnRemove.Height + ppiFix(8);
            btnClear.Top = top;
            btnClear.Height = ppiFix(25);
            __Global.PlaceControl(rtlf, null, btnClear, ppiFix(16), ppiFix(25));
            btnClear.Click += new EventHandler(doClearClick);
            btnClear.ImageList = (ImageList)oParentWindow.maliBig;
            btnClear.ImageIndex = 1;

            // The smooth-colours box is placed below the list, aligned with the list's left edge,
            // not below the buttons.
            top = lstGrid.Top + lstGrid.Height + ppiFix(4);
            ckbGridSmoothColors.Top = top;
            __Global.PlaceControl(rtlf, null, ckbGridSmoothColors, lstGrid.Left, ppiFix(182));
            ckbGridSmoothColors.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_GRIDSMOOTHCOLOR);
            ckbGridSmoothColors.Size = ckbGridSmoothColors.PreferredSize;
            ckbGridSmoothColors.Click += this.doControlChange;

            // The ramp group's height is fitted to end under the smooth-colours check box.
            gpbRamp.Height = top + ckbGridSmoothColors.Height + ppiFix(16);
            gpbRamp.ResumeLayout(false);


            // The legend check box sits directly on the panel, below the ramp group. No change
            // handler is attached to it, so its state is picked up only when Write runs.
            ckbLegend = new CheckBox();
            Panel.Controls.Add(ckbLegend);
            ckbLegend.Top = gpbRamp.Top + gpbRamp.Height + ppiFix(8);

            __Global.PlaceControl(rtlf, null, ckbLegend, ppiFix(16), ppiFix(182));
            if (rtlf == System.Windows.Forms.RightToLeft.Yes)
                ckbLegend.Anchor = ((System.Windows.Forms.AnchorStyles)
                                 ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            else
                ckbLegend.Anchor = ((System.Windows.Forms.AnchorStyles)
                                 ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            ckbLegend.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_INCLUDEINLEGEND);
            ckbLegend.Size = ckbLegend.PreferredSize;
        }

        /// <summary>
        /// base.init runs first, then the page title is set. The controller is bound and its
        /// Callback is routed to doCallback before initSelf builds the controls.
        /// </summary>
        protected internal override void init()
        {
            base.init();
            ItemText = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PAG_GRID);

            mvc = oParentWindow.cLFMVC.Pixel;
            // From here on, the controller's notifications arrive in doCallback.
            mvc.Callback = doCallback;
            
            initSelf();
        }

        /// <inheritdoc/>
        public override void Read()
        {
            // lockUpdates is paired with unlockUpdates in the finally block. doCallback checks
            // blockedUpdates() before calling Write and UpdatePreview.
            lockUpdates();
            try
            {
                lstGrid.BeginUpdate();
                lstGrid.Items.Clear();
                // Each zone string is copied unchanged into the list, in the same order.
                for (int i = 0; i < mvc.ParamsPixel.AltitudeMapZones.Count; i++)
                    lstGrid.Items.Add(mvc.ParamsPixel.AltitudeMapZones[i]);
                if (lstGrid.Items.Count > 0)
                    lstGrid.SelectedIndex = 0;
                lstGrid.EndUpdate();

                // Called explicitly so the editors show the first row, or are cleared when there
                // are no zones.
                this.lstGridClick(this, new System.EventArgs() );

                ckbShadow.Checked = mvc.ParamsPixel.GridShadow ;
                ckbAntialias.Checked = mvc.ParamsPixel.Antialias;
                ckbLegend.Checked = mvc.ParamsPixel.ShowLegend ;
                ckbGridSmoothColors.Checked = mvc.ParamsPixel.GridSmoothColors ;

                // Thresholds at both ±3.4e+38 are treated as unset, and the editors show
                // mvc.MinHeight and MaxHeight instead. AreClose allows for float rounding; at this
                // magnitude its tolerance is about 3.4e+31.
                if (   AreClose(mvc.ParamsPixel.MinHeightThreshold, -3.4e+38f)
                    && AreClose(mvc.ParamsPixel.MaxHeightThreshold,  3.4e+38f))
                {
                    vvedtThresholdMin.Value = mvc.MinHeight;
                    vvedtThresholdMax.Value = mvc.MaxHeight;
                }
                else
                {
                    vvedtThresholdMin.Value = mvc.ParamsPixel.MinHeightThreshold;
                    vvedtThresholdMax.Value = mvc.ParamsPixel.MaxHeightThreshold;
                }

                // Uses the index mapping built in initSelf: 0 is off, 1 is default, 2 and up are
                // bands.
                cmbGridBand.SelectedIndex = mvc.ParamsPixel.GridBand      ;


            }
            finally { unlockUpdates(); }
        }

        /// <inheritdoc/>
        public override void Write()
        {
            // The zone list is rebuilt from the list box in display order. After a Read with unset
            // thresholds, this stores the MinHeight and MaxHeight values shown in the editors
            // rather than the ±3.4e+38 pair.
            mvc.ParamsPixel.AltitudeMapZones.Clear();
            for (int i = 0; i < lstGrid.Items.Count; i++)
                mvc.ParamsPixel.AltitudeMapZones.Add(lstGrid.Items[i] as string);
            mvc.ParamsPixel.ShowLegend = ckbLegend.Checked;
            mvc.ParamsPixel.GridShadow = ckbShadow.Checked;
            mvc.ParamsPixel.GridBand = cmbGridBand.SelectedIndex;
            mvc.ParamsPixel.MinHeightThreshold = (float)vvedtThresholdMin.Value;
            mvc.ParamsPixel.MaxHeightThreshold = (float)vvedtThresholdMax.Value;
            mvc.ParamsPixel.Antialias = ckbAntialias.Checked;
            mvc.ParamsPixel.GridSmoothColors = ckbGridSmoothColors.Checked;
        }

        /// <inheritdoc/>
        public override void PreparePreview(IGIS_Viewer _viewer)
        {
            // Forwards to the controller, which prepares the given viewer.
            mvc.PreparePreview(_viewer);
        }

        /// <inheritdoc/>
        public override void UpdatePreview()
        {
            // The refresh timer is switched off first and switched back on only when the preview
            // holds a layer.
            oParentWindow.tmrUpdGIS.Enabled = false;

            // do not run preview if nothing added yet
            if (oParentWindow.gisPreviewLC.IsEmpty)
                return;

            oParentWindow.tmrUpdGIS.Enabled = true;

            // The first preview item is treated as the pixel layer being previewed.
            DRAROVEL_LayerPixel lyr = (oParentWindow.gisPreviewLC.Items[0] as DRAROVEL_LayerPixel);

            // recreate preview only if required
            if ((lyr.Antialias != mvc.ParamsPixel.Antialias) ||
                (lyr.Params.Pixel.Page != mvc.ParamsPixel.Page) ||
                (lyr.Params.Pixel.GridBand != mvc.ParamsPixel.GridBand))
            {
                // The preview is rebuilt only when antialias, page or grid band differ; otherwise
                // the existing layer is updated in place.
                mvc.PreparePreview(oParentWindow.gisPreviewLC);
                // Read again so lyr refers to whatever layer now sits at index 0 after rebuilding.
                lyr = (oParentWindow.gisPreviewLC.Items[0] as DRAROVEL_LayerPixel);
            }

            var old_parms = lyr.Params;
            // Writes the controller's current section into the preview layer's params; antialias
            // is then copied explicitly.
            mvc.SectionWrite(old_parms);
            lyr.Params.Pixel.Antialias = mvc.ParamsPixel.Antialias;
            // Zoom and scale limits are widened to 0 through 1.7e+308, so the preview layer is not
            // hidden at the preview's zoom level.
            lyr.Params.MinZoom = 0;
            lyr.Params.MaxZoom = 1.7e+308;
            lyr.Params.MinScale = 0;
            lyr.Params.MaxScale = 1.7e+308;
        }

        // events:

        protected internal void doCallback(Object _sender, DRAROVEL_ControlLegendCallbackEventArgs _e)
        {
            // Code 0 makes doUpdate fold the editor values into the selected list row. Unless
            // updates are blocked, the page then writes to the params and refreshes the preview.
            switch (_e.Code)
            {
                case 0:
                    doUpdate(_sender, _e);
                break;
            }

            if (!blockedUpdates())
            {
                Write();
                UpdatePreview();
            }
        }


        /// <summary>
        /// Paints one ramp row. The row string is split into min, max, colour and legend; missing
        /// fields default to 0, 0, white and empty. Each value is drawn in the column under its
        /// editor, with a colour swatch first. For example, "10,20" draws 10 and 20, a white swatch
        /// and no legend.
        /// </summary>
        protected internal void lstGridDrawItem(Object _sender, DrawItemEventArgs _e)
        {
            _e.Graphics.FillRectangle(new SolidBrush(_e.BackColor), _e.Bounds);
            _e.Graphics.DrawRectangle(new Pen(_e.BackColor, 1), _e.Bounds);

            // Index is -1 when there is no item to paint; then only the background fill above is
            // done.
            if (_e.Index > -1)
            {
                DRAROVEL_Tokenizer tkn = new DRAROVEL_Tokenizer();
                double min = 0;
                double max = 0;
                Color color = Color.White;
                string txt = "";
                try
                {
                    tkn.ExecuteEx( lstGrid.Items[ _e.Index ] as string );
                    if (tkn.Result.Count > 0)
                      min = LorlaRel.RTL.__Global.DotStrToFloat(tkn.Result[0]) ;
                    if (tkn.Result.Count > 1)
                      max = LorlaRel.RTL.__Global.DotStrToFloat(tkn.Result[1]) ;
                    if (tkn.Result.Count > 2)
                      color = LorlaRel.RTL.__Global.WinFormsColor(LorlaRel.RENNORIX.__Global.ParamColor(tkn.Result[2], DRAROVEL_Color.White)) ;
                    if (tkn.Result.Count > 3)
                      txt = tkn.Result[3];
                  }
                  finally
                  {
                      // The tokenizer is released through an object reference and cast back, the
                      // form FreeObject takes.
                      object obj = tkn;
                      LorlaRel.RTL.__Global.FreeObject(ref obj);
                      tkn = (DRAROVEL_Tokenizer)obj;
                  }

                // Text is right-aligned for right-to-left layouts and left-aligned otherwise.
                StringFormat sf = new StringFormat();
                if (this.RightToLeft == System.Windows.Forms.RightToLeft.Yes)
                    sf.Alignment = StringAlignment.Far;
                else
                    sf.Alignment = StringAlignment.Near;

                Rectangle r = _e.Bounds;
                RectangleF rf;
                if (this.RightToLeft == System.Windows.Forms.RightToLeft.Yes)
                    rf = new RectangleF(r.Right - pnlColor.Width - ppiFix(2) - edtMin.Width + ppiFix(5), _e.Bounds.Y, edtMin.Width - ppiFix(3), _e.Bounds.Height );
                else
                    rf = new RectangleF(edtMin.Left - lstGrid.Left, _e.Bounds.Y, edtMax.Left - edtMin.Left, _e.Bounds.Height);
                _e.Graphics.DrawString(LorlaRel.RTL.__Global.DotFloatToStr(min), _e.Font, new SolidBrush(_e.ForeColor), rf, sf);

                r = _e.Bounds;
                if (this.RightToLeft == System.Windows.Forms.RightToLeft.Yes)
                    rf = new RectangleF(r.Right - pnlColor.Width - edtMin.Width - ppiFix(3) - edtMax.Width + ppiFix(5), _e.Bounds.Y, edtMax.Width - ppiFix(3), _e.Bounds.Height);
                else
                    rf = new RectangleF(edtMax.Left - lstGrid.Left, _e.Bounds.Y, edtLegend.Left - edtMax.Left, _e.Bounds.Height);
                _e.Graphics.DrawString(LorlaRel.RTL.__Global.DotFloatToStr(max), _e.Font, new SolidBrush(_e.ForeColor), rf, sf);

                r = _e.Bounds;
                if (this.RightToLeft == System.Windows.Forms.RightToLeft.Yes)
                    rf = new RectangleF(edtLegend.Left - lstGrid.Left, _e.Bounds.Y, edtLegend.Width - ppiFix(20), _e.Bounds.Height);
                else
                    rf = new RectangleF(edtLegend.Left - lstGrid.Left, _e.Bounds.Y, edtLegend.Width, _e.Bounds.Height);
                _e.Graphics.DrawString(txt, _e.Font, new SolidBrush(_e.ForeColor), rf, sf);

                r = _e.Bounds;
                _e.Graphics.DrawString(" ", _e.Font, new SolidBrush(_e.ForeColor), r);

                // The swatch rectangle is built from the row bounds, starting at the row's left
                // edge. In left-to-right layouts its width stops 4 pixels short of the min column;
                // it is then shrunk by 1 pixel at top and bottom.
                r = _e.Bounds;
                if (this.RightToLeft == System.Windows.Forms.RightToLeft.Yes)
                    {
                        r.X = r.X + r.Width - ppiFix(2) - pnlColor.Width + ppiFix(4);
                        r.Width = pnlColor.Width;
                    }
                else
                    {
                        r.X = r.X + 1;
                        r.X = r.X + 1;
                        r.Width = (edtMin.Left - lstGrid.Left - 4) - r.X;
                    }
                r.Y = r.Y + 1;
                r.Height = r.Height - 2;
                _e.Graphics.FillRectangle(new SolidBrush(color), r);
                _e.Graphics.DrawRectangle(new Pen(color), r);
            }
        }

        /// <summary>
        /// Loads the selected row into the four editors. Each editor's change handler is detached
        /// while it is filled and reattached in finally, so loading a row does not reach
        /// mvc.DoControlChange. With no selection, all editors are cleared.
        /// </summary>
        protected internal void lstGridClick(Object _sender, System.EventArgs _e)
        {
            if (lstGrid.SelectedIndex < 0)
            {
                edtMin.TextChanged -= this.doControlChange;
                try
                {
                    // The validator is zeroed first and the text then blanked, so the editor ends
                    // empty, not showing "0".
                    vvedtMin.Value = 0;
                    edtMin.Text = "";
                }
                finally
                {
                    edtMin.TextChanged += this.doControlChange;
                }

                edtMax.TextChanged -= this.doControlChange;
                try
                {
                    vvedtMax.Value = 0;
                    edtMax.Text = "";
                }
                finally
                {
                    edtMax.TextChanged += this.doControlChange;
                }

                pnlColor.DialogChange -= this.doControlChange;
                try
                {
                    pnlColor.Color = DRAROVEL_Color.White;
                }
                finally
                {
                    pnlColor.DialogChange += this.doControlChange;
                }

                edtLegend.TextChanged -= this.doControlChange;
                try
                {
                    edtLegend.Text = "";
                }
                finally
                {
                    edtLegend.TextChanged += this.doControlChange;
                }
                return;
            }
            // The tokenizer is freed in the outer finally even if parsing or filling an editor
            // throws.
            DRAROVEL_Tokenizer tkn = new DRAROVEL_Tokenizer();
            try
            {
                tkn.ExecuteEx( lstGrid.Items[ lstGrid.SelectedIndex ] as string );

                edtMin.TextChanged -= this.doControlChange;
                try
                {
                    // Parsing and reformatting normalises the number text. A row with no first
                    // field shows "0".
                    if (tkn.Result.Count > 0)
                    {
                        double val = LorlaRel.RTL.__Global.DotStrToFloat(tkn.Result[0]);
                        edtMin.Text = LorlaRel.RTL.__Global.DotFloatToStr(val);
                    }
                    else
                        edtMin.Text = "0";
                }
                finally
                {
                    edtMin.TextChanged += this.doControlChange;
                }

                edtMax.TextChanged -= this.doControlChange;
                try
                {
                    if ( tkn.Result.Count > 1 )
                    {
                        double val = LorlaRel.RTL.__Global.DotStrToFloat(tkn.Result[1]);
                        edtMax.Text = LorlaRel.RTL.__Global.DotFloatToStr(val);
                    }
                    else
                        edtMax.Text = "0";
                }
                finally
                {
                    edtMax.TextChanged += this.doControlChange;
                }

                pnlColor.DialogChange -= this.doControlChange;
                try
                {
                    // Fewer than three fields gives a white swatch.
                    if (tkn.Result.Count > 2)
                        pnlColor.Color = LorlaRel.RENNORIX.__Global.ParamColor(tkn.Result[2], DRAROVEL_Color.White);
                    else
                        pnlColor.Color = DRAROVEL_Color.White;
                }
                finally
                {
                    pnlColor.DialogChange += this.doControlChange;
                }

                edtLegend.TextChanged -= this.doControlChange;
                try
                {
                    // The legend field is optional; doUpdate writes it only when it is non-blank.
                    if (tkn.Result.Count > 3)
                        edtLegend.Text = tkn.Result[3];
                    else
                        edtLegend.Text = "";
                }
                finally
                {
                    edtLegend.TextChanged += this.doControlChange;
                }
            }
            finally
            {
                object obj = tkn;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
                tkn = (DRAROVEL_Tokenizer)obj;
            }
        }

        /// <summary>
        /// Every editor, check box and swatch change is routed here and forwarded to the shared
        /// controller.
        /// </summary>
        protected internal void doControlChange(Object _sender, System.EventArgs _e)
        {
            mvc.DoControlChange();
        }

        /// <summary>
        /// With a selection, the selected row is duplicated at its own index. Without one, an empty
        /// row is added and index 0 is selected with lstGridClick detached. doUpdate then writes
        /// the editor values into the selected row; with cleared editors, an empty row becomes
        /// "0,0" plus the white colour. lstGridClick then reloads the editors from that row.
        /// </summary>
        protected internal void doAddClick(Object _sender, System.EventArgs _e)
        {
            lstGrid.BeginUpdate();
            if (lstGrid.SelectedIndex >= 0)
                lstGrid.Items.Insert(lstGrid.SelectedIndex, lstGrid.Items[lstGrid.SelectedIndex]);
            else
            {
                lstGrid.Items.Add("");
                lstGrid.SelectedIndexChanged -= this.lstGridClick;
                lstGrid.SelectedIndex = 0;
                lstGrid.SelectedIndexChanged += this.lstGridClick;

            }
            lstGrid.EndUpdate();
            doUpdate(_sender, _e);
            lstGridClick(_sender, _e);
            doControlChange(_sender, _e);
        }

        /// <summary>
        /// The selection is restored to the same position, clamped to the new last row. Deleting
        /// row 2 of 3 selects row 1; deleting the only row gives Min(0, -1) = -1, which leaves
        /// nothing selected. With no selection, index is -1 and nothing is removed.
        /// </summary>
        protected internal void doDeleteClick(Object _sender, System.EventArgs _e)
        {
            int index = lstGrid.SelectedIndex;
            if (index >= 0)
                lstGrid.Items.RemoveAt(index);
            doUpdate(_sender, _e);
            lstGrid.SelectedIndex = LorlaRel.RTL.__Global.Min(index, lstGrid.Items.Count - 1);
            doControlChange(_sender, _e);
        }

        /// <summary>
        /// Clears all zones; doUpdate then has no selected row to rewrite.
        /// </summary>
        protected internal void doClearClick(Object _sender, System.EventArgs _e)
        {
            lstGrid.Items.Clear();
            doUpdate(_sender, _e);
            doControlChange(_sender, _e);
        }

        /// <summary>
        /// Rebuilds the selected row as min, max and colour joined by commas, taken from the
        /// validators and the swatch. ",legend" is appended only when the trimmed legend is
        /// non-empty. For min 10, max 20 and legend " Low ", the row becomes
        /// "10,20,&lt;colour&gt;,Low".
        /// </summary>
        protected internal void doUpdate(Object _sender, System.EventArgs _e)
        {
            if (lstGrid.SelectedIndex >= 0)
            {
                string txt = LorlaRel.RTL.__Global.DotFloatToStr(vvedtMin.Value) + "," + LorlaRel.RTL.__Global.DotFloatToStr(vvedtMax.Value) + "," + LorlaRel.RENNORIX.__Global.ConstructParamColor(pnlColor.Color);
                if (!LorlaRel.RTL.__Global.IsStringEmpty(LorlaRel.RTL.__Global.Trim(edtLegend.Text)))
                    txt += "," + LorlaRel.RTL.__Global.Trim(edtLegend.Text);
                // lstGridClick is detached around the item assignment so replacing the row cannot
                // reload the editors while they are being edited.
                lstGrid.SelectedIndexChanged -= this.lstGridClick;
                lstGrid.Items[lstGrid.SelectedIndex] = txt;
                lstGrid.SelectedIndexChanged += this.lstGridClick;
            }
        }

        /// <summary>
        /// Only stores the parent through the base constructor; controls are built later in init.
        /// </summary>
        public T_panelGrid(DRAROVEL_ControlLegendForm _pwnd) : base(_pwnd) { }

        /// <summary>
        /// Compares floats with a relative tolerance of 1e-7 times the smaller magnitude, never
        /// below 1e-7. For a = 1e6, the tolerance is 0.1. So b = 1e6+0.0625 (diff 0.0625) is close,
        /// but b = 1e6+0.125 is not. For 0 against 1e-8, the 1e-7 floor makes them close.
        /// </summary>
        static internal bool AreClose(float _a, float _b)
        {
            float tol = (float)LorlaRel.RTL.__Global.Max(LorlaRel.RTL.__Global.Min(Math.Abs((double)_a), Math.Abs((double)_b)) * 1e-7, 1e-7);
            bool aux;
            if (_a > _b)
                aux = (_a - _b) <= tol;
            else
                aux = (_b - _a) <= tol;
            return aux;
        }
    }
}
