/*
 * Builds and runs the area page of a legend editing form: two stacked group boxes of combo boxes,
 * one for the fill and one for the outline, with an include-in-legend checkbox below them, inside
 * a scrollable panel. init must run first. It binds the panel to the parent form's area controller
 * and builds the boxes top to bottom, because each box's top is taken from the one above it. Read
 * and Write copy the same thirteen values between the controller's ParamsArea and the controls,
 * and UpdatePreview pushes them onto the preview layer. Combo changes are forwarded to the
 * controller, whose Callback is doCallback, which writes back, refreshes the preview and enables
 * or disables controls.
 */
namespace LorlaRel.RENNORIX.WinForms
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Panel, oParentWindow, ppiFix, ItemText and the update lock used below are not declared here,
    /// so they come from the base class; this class adds only the controls and their wiring.
    /// </summary>
    internal class T_panelArea : T_scrollablePanel
    {
        /// <summary>
        /// Controller shared with the parent form (its cLFMVC.Area), set by init. Read, Write, the
        /// preview methods, the change handlers and the enable logic all go through it, so none of
        /// them can run before init.
        /// </summary>
        internal DRAROVEL_ControlLegendFormMVC_Area mvc;
        /// <summary>
        /// Placed last, below the outline box, by initSelf; it maps to ParamsArea.ShowLegend in
        /// Read and Write.
        /// </summary>
        internal CheckBox ckbLegend;
        /// <summary>
        /// Each group box starts with a height of ppiFix(512), which is replaced by the real bottom
        /// of its last row once that row is laid out; gpbOutline is positioned from gpbArea's final
        /// height.
        /// </summary>
        internal GroupBox gpbArea;
        internal GroupBox gpbOutline;
        /// <summary>
        /// Fill rows: pattern and color, then symbol size, gap and rotation, then smart size
        /// (lblSSSize, cmbSSSize).
        /// </summary>
        internal Label lblPattern;
        internal Label lblColor;
        internal DRAROVEL_PatternComboBox cmbPattern;
        internal DRAROVEL_ColorComboBox cmbColor;
        internal Label lblSymbolGap;
        internal Label lblSymbolRotate;
        internal DRAROVEL_SizeComboBox cmbSymbolGap;
        internal DRAROVEL_RotationComboBox cmbSymbolRotate;
        internal Label lblSymbolSize;
        internal DRAROVEL_SizeComboBox cmbSymbolSize;
        /// <summary>
        /// Outline rows: style, color and pattern, then width, symbol gap and rotation;
        /// init_Outline toggles all of these except style and width.
        /// </summary>
        internal Label lblOStyle;
        internal DRAROVEL_PenStyleComboBox cmbOStyle;
        internal Label lblOColor;
        internal DRAROVEL_ColorComboBox cmbOColor;
        internal Label lblOWidth;
        internal DRAROVEL_SizeComboBox cmbOWidth;
        internal Label lblOPattern;
        internal DRAROVEL_PatternComboBox cmbOPattern;
        internal Label lblOSymbolGap;
        internal DRAROVEL_SizeComboBox cmbOSymbolGap;
        internal Label lblOSymbolRotate;
        internal DRAROVEL_RotationComboBox cmbOSymbolRotate;
        internal Label lblSSSize;
        internal DRAROVEL_SizeComboBox cmbSSSize;
        /// <summary>
        /// Reports the controller's HasPreview; the panel keeps no preview flag of its own.
        /// </summary>
        protected internal override bool fget_HasPreview()
        {
            bool result = this.mvc.HasPreview;
            return result;
        }

        /// <summary>
        /// Adds the legend checkbox under the outline box, so it needs gpbOutline with its final
        /// height, which is why init calls it last. With the outline box at top 192 and height 128,
        /// the checkbox top is 192 + 128 + 8 = 328; that 8-pixel gap is not passed through ppiFix,
        /// unlike the other gaps in this file.
        /// </summary>
        internal void initSelf()
        {
            T_panelArea self = this;
            // The parent's RightToLeft setting is read once and passed to every placement call and
            // to the anchor choice.
            System.Windows.Forms.RightToLeft rtlMode = this.oParentWindow.RightToLeft;
            this.ckbLegend = new System.Windows.Forms.CheckBox();
            self.Panel.Controls.Add((System.Windows.Forms.Control)this.ckbLegend);
            this.ckbLegend.Top = this.gpbOutline.Top + this.gpbOutline.Height + 8;
            this.ckbLegend.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_INCLUDEINLEGEND);
            this.ckbLegend.Size = this.ckbLegend.PreferredSize;
            __Global.PlaceControl(rtlMode, null, this.ckbLegend, self.ppiFix(16), self.ppiFix(182));
            // In right-to-left mode the control is anchored to the top and right edges, otherwise
            // to the top and left; both group boxes use the same rule.
            if (rtlMode == System.Windows.Forms.RightToLeft.Yes)
                this.ckbLegend.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            else
                this.ckbLegend.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
        }

        /// <summary>
        /// Builds the fill box as three label-over-combo rows in columns at ppiFix(16), 136 and
        /// 256, each combo ppiFix(107) wide. A running top grows by the label height + 2, then by
        /// the combo height + 16. If ppiFix left values unchanged, labels were 13 high and combos
        /// 21, the rows would sit at 24/39, 76/91 and 128/143, and the box height would end at 180.
        /// </summary>
        internal void initArea()
        {
            T_panelArea self = this;
            int top;
            System.Windows.Forms.RightToLeft rtlMode = this.oParentWindow.RightToLeft;

            this.gpbArea = new System.Windows.Forms.GroupBox();
            self.Panel.Controls.Add((System.Windows.Forms.Control)this.gpbArea);
            this.gpbArea.Top = self.ppiFix(4);
            this.gpbArea.Height = self.ppiFix(512);
            __Global.PlaceControl(rtlMode, null, this.gpbArea, self.ppiFix(8), self.ppiFix(380));
            if (rtlMode == System.Windows.Forms.RightToLeft.Yes)
                this.gpbArea.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            else
                this.gpbArea.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));

            this.gpbArea.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_TAB_AREA);

            this.lblPattern = new System.Windows.Forms.Label();
            this.lblColor = new System.Windows.Forms.Label();
            this.cmbPattern = new DRAROVEL_PatternComboBox();
            this.cmbColor = new DRAROVEL_ColorComboBox();

            this.lblSymbolSize = new System.Windows.Forms.Label();
            this.lblSymbolGap = new System.Windows.Forms.Label();
            this.lblSymbolRotate = new System.Windows.Forms.Label();
            this.cmbSymbolSize = new DRAROVEL_SizeComboBox();
            this.cmbSymbolGap = new DRAROVEL_SizeComboBox();
            this.cmbSymbolRotate = new DRAROVEL_RotationComboBox();

            this.lblSSSize = new System.Windows.Forms.Label();
            this.cmbSSSize = new DRAROVEL_SizeComboBox();

            // All twelve children are added while layout is suspended, and ResumeLayout(false)
            // later resumes without forcing an immediate layout pass, so positioning each child
            // does not relayout the box each time.
            this.gpbArea.SuspendLayout();
            this.gpbArea.Controls.Add((System.Windows.Forms.Control)this.lblPattern);
            this.gpbArea.Controls.Add((System.Windows.Forms.Control)this.lblColor);
            this.gpbArea.Controls.Add((System.Windows.Forms.Control)this.cmbPattern);
            this.gpbArea.Controls.Add((System.Windows.Forms.Control)this.cmbColor);

            this.gpbArea.Controls.Add((System.Windows.Forms.Control)this.lblSymbolSize);
            this.gpbArea.Controls.Add((System.Windows.Forms.Control)this.lblSymbolGap);
            this.gpbArea.Controls.Add((System.Windows.Forms.Control)this.lblSymbolRotate);
            this.gpbArea.Controls.Add((System.Windows.Forms.Control)this.cmbSymbolSize);
            this.gpbArea.Controls.Add((System.Windows.Forms.Control)this.cmbSymbolGap);
            this.gpbArea.Controls.Add((System.Windows.Forms.Control)this.cmbSymbolRotate);

            this.gpbArea.Controls.Add((System.Windows.Forms.Control)this.lblSSSize);
            this.gpbArea.Controls.Add((System.Windows.Forms.Control)this.cmbSSSize);

            // Every control in a row shares one top value. Each advance uses the height of a
            // single control in the row, so the layout assumes that the labels in a row, and the
            // combos in a row, have matching heights.
            top = self.ppiFix(24);
            this.lblPattern.Top = top;
            this.lblPattern.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_PATTERN);
            // Labels are sized to their localized text and that measured width is passed to
            // PlaceControl, while every combo gets the fixed ppiFix(107).
            this.lblPattern.Size = this.lblPattern.PreferredSize;
            __Global.PlaceControl(rtlMode, null, this.lblPattern, self.ppiFix(16), this.lblPattern.Width);
            this.lblColor.Top = top;
            this.lblColor.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_COLOR);
            this.lblColor.Size = this.lblColor.PreferredSize;
            __Global.PlaceControl(rtlMode, null, this.lblColor, self.ppiFix(136), this.lblColor.Width);

            top += this.lblColor.Height + self.ppiFix(2);
            this.cmbPattern.Top = top;
            __Global.PlaceControl(rtlMode, null, this.cmbPattern, self.ppiFix(16), self.ppiFix(107));
            // Fill runs before the handlers are attached, so anything it selects while filling
            // cannot reach doPatternChange.
            this.cmbPattern.Fill(true);
            // A pattern change goes to DoPatternChange instead of the generic DoControlChange, and
            // Read also calls DoPatternChange explicitly after loading. This list's GetBitmapEvent
            // uses doGetBitmapAreaFill, the same handler as cmbOPattern.
            this.cmbPattern.SelectedIndexChanged += new System.EventHandler(doPatternChange);
            this.cmbPattern.CustomEvent += new DRAROVEL_ComboBoxHelperCustomEvent(doCustomPattern);
            this.cmbPattern.GetBitmapEvent += new DRAROVEL_ComboBoxHelperGetBitmapEvent(doGetBitmapAreaFill);
            this.cmbColor.Top = top;
            __Global.PlaceControl(rtlMode, null, this.cmbColor, self.ppiFix(136), self.ppiFix(107));
            this.cmbColor.Fill(true, true);
            this.cmbColor.SelectedIndexChanged += new System.EventHandler(doControlChange);
            this.cmbColor.CustomEvent += new DRAROVEL_ComboBoxHelperCustomEvent(doCustomColor);

            top += this.cmbColor.Height + self.ppiFix(16);
            this.lblSymbolSize.Top = top;
            this.lblSymbolSize.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_SYMBOLSIZE);
            this.lblSymbolSize.Size = this.lblSymbolSize.PreferredSize;
            __Global.PlaceControl(rtlMode, null, this.lblSymbolSize, self.ppiFix(16), this.lblSymbolSize.Width);
            this.lblSymbolGap.Top = top;
            this.lblSymbolGap.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_SYMBOLGAP);
            this.lblSymbolGap.Size = this.lblSymbolGap.PreferredSize;
            __Global.PlaceControl(rtlMode, null, this.lblSymbolGap, self.ppiFix(136), this.lblSymbolGap.Width);
            this.lblSymbolRotate.Top = top;
            this.lblSymbolRotate.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_SYMBOLROTATE);
            this.lblSymbolRotate.Size = this.lblSymbolRotate.PreferredSize;
            __Global.PlaceControl(rtlMode, null, this.lblSymbolRotate, self.ppiFix(256), this.lblSymbolRotate.Width);

            top += this.lblSymbolSize.Height + self.ppiFix(2);
            this.cmbSymbolSize.Top = top;
            __Global.PlaceControl(rtlMode, null, this.cmbSymbolSize, self.ppiFix(16), self.ppiFix(107));
            // The size and gap combos are of the same type but are filled with different first
            // flags. Both report custom entries through doCustomSize, as do cmbSSSize and the
            // outline width and gap combos.
            this.cmbSymbolSize.Fill(true, false, false, false);
            this.cmbSymbolSize.SelectedIndexChanged += new System.EventHandler(doControlChange);
            this.cmbSymbolSize.CustomEvent += new DRAROVEL_ComboBoxHelperCustomEvent(doCustomSize);
            this.cmbSymbolGap.Top = top;
            __Global.PlaceControl(rtlMode, null, this.cmbSymbolGap, self.ppiFix(136), self.ppiFix(107));
            this.cmbSymbolGap.Fill(false, false, false, false);
            this.cmbSymbolGap.SelectedIndexChanged += new System.EventHandler(doControlChange);
            this.cmbSymbolGap.CustomEvent += new DRAROVEL_ComboBoxHelperCustomEvent(doCustomSize);
            this.cmbSymbolRotate.Top = top;
            __Global.PlaceControl(rtlMode, null, this.cmbSymbolRotate, self.ppiFix(256), self.ppiFix(107));
            this.cmbSymbolRotate.Fill(true);
            this.cmbSymbolRotate.SelectedIndexChanged += new System.EventHandler(doControlChange);
            this.cmbSymbolRotate.CustomEvent += new DRAROVEL_ComboBoxHelperCustomEvent(doCustomRotation);

            top += this.cmbSymbolSize.Height + self.ppiFix(16);
            this.lblSSSize.Top = top;
            this.lblSSSize.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_SMART_SIZE);
            this.lblSSSize.Size = this.lblSSSize.PreferredSize;
            __Global.PlaceControl(rtlMode, null, this.lblSSSize, self.ppiFix(16), this.lblSSSize.Width);
            
            top += this.lblSSSize.Height + self.ppiFix(2);
            this.cmbSSSize.Top = top;
            __Global.PlaceControl(rtlMode, null, this.cmbSSSize, self.ppiFix(16), self.ppiFix(107));
            this.cmbSSSize.Fill(false, false, true, false);
            // The smart-size combo has its own change path, DoSmartSizeFieldChange, which Read
            // also invokes once after loading.
            this.cmbSSSize.SelectedIndexChanged += new System.EventHandler(doSmartSizeFieldChange);
            this.cmbSSSize.CustomEvent += new DRAROVEL_ComboBoxHelperCustomEvent(doCustomSize);

            this.gpbArea.ResumeLayout(false);

            // The final box height is the bottom of the smart-size combo plus ppiFix(16), which
            // replaces the provisional 512.
            top += this.cmbSSSize.Height + self.ppiFix(16);
            this.gpbArea.Height = top;
        }

        /// <summary>
        /// Builds the outline box the same way as initArea, but with two rows of three, placed
        /// ppiFix(8) below the fill box. Because it reads gpbArea.Top and Height, initArea must run
        /// first. With the sample sizes from initArea (box top 4, height 180), the outline box
        /// starts at 4 + 180 + 8 = 192 and ends with a height of 24, 39, 76, 91, then 91 + 21 + 16
        /// = 128.
        /// </summary>
        internal void initOutline()
        {
            T_panelArea self = this;
            int top;
            System.Windows.Forms.RightToLeft rtlMode = this.oParentWindow.RightToLeft;

            this.gpbOutline = new System.Windows.Forms.GroupBox();
            self.Panel.Controls.Add((System.Windows.Forms.Control)this.gpbOutline);
            this.gpbOutline.Top = this.gpbArea.Top + this.gpbArea.Height + self.ppiFix(8);
            this.gpbOutline.Height = self.ppiFix(512);
            __Global.PlaceControl(rtlMode, null, this.gpbOutline, self.ppiFix(8), self.ppiFix(380));
            if (rtlMode == System.Windows.Forms.RightToLeft.Yes)
                this.gpbOutline.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            else
                this.gpbOutline.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));

            this.gpbOutline.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_TAB_OUTLINE);

            this.lblOStyle = new System.Windows.Forms.Label();
            this.lblOColor = new System.Windows.Forms.Label();
            this.lblOPattern = new System.Windows.Forms.Label();
            this.cmbOStyle = new DRAROVEL_PenStyleComboBox();
            this.cmbOColor = new DRAROVEL_ColorComboBox();
            this.cmbOPattern = new DRAROVEL_PatternComboBox();

            this.lblOWidth = new System.Windows.Forms.Label();
            this.lblOSymbolGap = new System.Windows.Forms.Label();
            this.lblOSymbolRotate = new System.Windows.Forms.Label();
            this.cmbOWidth = new DRAROVEL_SizeComboBox();
            this.cmbOSymbolGap = new DRAROVEL_SizeComboBox();
            this.cmbOSymbolRotate = new DRAROVEL_RotationComboBox();

            this.gpbOutline.SuspendLayout();
            this.gpbOutline.Controls.Add((System.Windows.Forms.Control)this.lblOStyle);
            this.gpbOutline.Controls.Add((System.Windows.Forms.Control)this.lblOColor);
            this.gpbOutline.Controls.Add((System.Windows.Forms.Control)this.lblOPattern);
            this.gpbOutline.Controls.Add((System.Windows.Forms.Control)this.cmbOStyle);
            this.gpbOutline.Controls.Add((System.Windows.Forms.Control)this.cmbOColor);
            this.gpbOutline.Controls.Add((System.Windows.Forms.Control)this.cmbOPattern);

            this.gpbOutline.Controls.Add((System.Windows.Forms.Control)this.lblOWidth);
            this.gpbOutline.Controls.Add((System.Windows.Forms.Control)this.lblOSymbolGap);
            this.gpbOutline.Controls.Add((System.Windows.Forms.Control)this.lblOSymbolRotate);
            this.gpbOutline.Controls.Add((System.Windows.Forms.Control)this.cmbOWidth);
            this.gpbOutline.Controls.Add((System.Windows.Forms.Control)this.cmbOSymbolGap);
            this.gpbOutline.Controls.Add((System.Windows.Forms.Control)this.cmbOSymbolRotate);

            top = self.ppiFix(24);
            this.lblOStyle.Top = top;
            this.lblOStyle.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_STYLE);
            this.lblOStyle.Size = this.lblOStyle.PreferredSize;
            __Global.PlaceControl(rtlMode, null, this.lblOStyle, self.ppiFix(16), this.lblOStyle.Width);
            this.lblOColor.Top = top;
            this.lblOColor.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_COLOR);
            this.lblOColor.Size = this.lblOColor.PreferredSize;
            __Global.PlaceControl(rtlMode, null, this.lblOColor, self.ppiFix(136), this.lblOColor.Width);
            this.lblOPattern.Top = top;
            this.lblOPattern.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_PATTERN);
            this.lblOPattern.Size = this.lblOPattern.PreferredSize;
            __Global.PlaceControl(rtlMode, null, this.lblOPattern, self.ppiFix(256), this.lblOPattern.Width);

            top += this.lblOStyle.Height + self.ppiFix(2);
            this.cmbOStyle.Top = top;
            __Global.PlaceControl(rtlMode, null, this.cmbOStyle, self.ppiFix(16), self.ppiFix(107));
            this.cmbOStyle.Fill(true);
            // Both the style combo and the outline pattern combo send changes to DoOPatternChange,
            // so either edit drives the same controller step. The style list's GetBitmapEvent uses
            // doGetBitmapAreaOutline, while cmbOPattern uses the fill handler.
            this.cmbOStyle.SelectedIndexChanged += new System.EventHandler(doOPatternChange);
            this.cmbOStyle.CustomEvent += new DRAROVEL_ComboBoxHelperCustomEvent(doCustomPattern);
            this.cmbOStyle.GetBitmapEvent += new DRAROVEL_ComboBoxHelperGetBitmapEvent(doGetBitmapAreaOutline);
            this.cmbOColor.Top = top;
            __Global.PlaceControl(rtlMode, null, this.cmbOColor, self.ppiFix(136), self.ppiFix(107));
            this.cmbOColor.Fill(true, true);
            this.cmbOColor.SelectedIndexChanged += new System.EventHandler(doControlChange);
            this.cmbOColor.CustomEvent += new DRAROVEL_ComboBoxHelperCustomEvent(doCustomColor);
            this.cmbOPattern.Top = top;
            __Global.PlaceControl(rtlMode, null, this.cmbOPattern, self.ppiFix(256), self.ppiFix(107));
            // The outline pattern and rotation lists are filled with false where their fill
            // counterparts use true, so the two sets of lists are not built identically.
            this.cmbOPattern.Fill(false);
            this.cmbOPattern.SelectedIndexChanged += new System.EventHandler(doOPatternChange);
            this.cmbOPattern.CustomEvent += new DRAROVEL_ComboBoxHelperCustomEvent(doCustomPattern);
            this.cmbOPattern.GetBitmapEvent += new DRAROVEL_ComboBoxHelperGetBitmapEvent(doGetBitmapAreaFill);

            top += this.cmbOStyle.Height + self.ppiFix(16);
            this.lblOWidth.Top = top;
            this.lblOWidth.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_WIDTH);
            this.lblOWidth.Size = this.lblOWidth.PreferredSize;
            __Global.PlaceControl(rtlMode, null, this.lblOWidth, self.ppiFix(16), this.lblOWidth.Width);
            this.lblOSymbolGap.Top = top;
            this.lblOSymbolGap.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_SYMBOLGAP);
            this.lblOSymbolGap.Size = this.lblOSymbolGap.PreferredSize;
            __Global.PlaceControl(rtlMode, null, this.lblOSymbolGap, self.ppiFix(136), this.lblOSymbolGap.Width);
            this.lblOSymbolRotate.Top = top;
            this.lblOSymbolRotate.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_SYMBOLROTATE);
            this.lblOSymbolRotate.Size = this.lblOSymbolRotate.PreferredSize;
            __Global.PlaceControl(rtlMode, null, this.lblOSymbolRotate, self.ppiFix(256), this.lblOSymbolRotate.Width);

            top += this.lblOWidth.Height + self.ppiFix(2);
            this.cmbOWidth.Top = top;
            __Global.PlaceControl(rtlMode, null, this.cmbOWidth, self.ppiFix(16), self.ppiFix(107));
            // The outline width is the only size combo filled with all of its last three flags
            // set.
            this.cmbOWidth.Fill(false, true, true, true);
            this.cmbOWidth.SelectedIndexChanged += new System.EventHandler(doControlChange);
            this.cmbOWidth.CustomEvent += new DRAROVEL_ComboBoxHelperCustomEvent(doCustomSize);
            this.cmbOSymbolGap.Top = top;
            __Global.PlaceControl(rtlMode, null, this.cmbOSymbolGap, self.ppiFix(136), self.ppiFix(107));
            this.cmbOSymbolGap.Fill(false, false, false, false);
            this.cmbOSymbolGap.SelectedIndexChanged += new System.EventHandler(doControlChange);
            this.cmbOSymbolGap.CustomEvent += new DRAROVEL_ComboBoxHelperCustomEvent(doCustomSize);
            this.cmbOSymbolRotate.Top = top;
            __Global.PlaceControl(rtlMode, null, this.cmbOSymbolRotate, self.ppiFix(256), self.ppiFix(107));
            this.cmbOSymbolRotate.Fill(false);
            this.cmbOSymbolRotate.SelectedIndexChanged += new System.EventHandler(doControlChange);
            this.cmbOSymbolRotate.CustomEvent += new DRAROVEL_ComboBoxHelperCustomEvent(doCustomRotation);

            this.gpbOutline.ResumeLayout(false);

            // The height ends below the width, gap and rotation row; this box has no third row.
            top += this.cmbOWidth.Height + self.ppiFix(16);
            this.gpbOutline.Height = top;
        }

        /// <summary>
        /// The order matters. base.init runs first, then ItemText is set, then the controller link
        /// is made. After that come the fill box, the outline box (positioned from the fill box)
        /// and finally the checkbox (positioned from the outline box).
        /// </summary>
        protected internal override void init()
        {
            T_panelArea self = this;
            base.init();

            self.ItemText = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PAG_AREA);

            this.mvc = this.oParentWindow.cLFMVC.Area;
            // From here on, the controller reports to doCallback on this panel.
            this.mvc.Callback = new DRAROVEL_ControlLegendCallbackEvent(doCallback);

            self.initArea();
            self.initOutline();
            self.initSelf();
        }

        /// <summary>
        /// Loads the controller's ParamsArea into the controls. Setting Value can raise
        /// SelectedIndexChanged and reach the controller, so the whole load runs under lockUpdates;
        /// doCallback checks blockedUpdates before writing back. The finally block releases the
        /// lock even if an assignment throws.
        /// </summary>
        public override void Read()
        {
            T_panelArea self = this;

            self.lockUpdates();
            try
            {
                this.ckbLegend.Checked = this.mvc.ParamsArea.ShowLegend;
                this.cmbPattern.Value = this.mvc.ParamsArea.PatternAsText;
                this.cmbColor.Value = this.mvc.ParamsArea.ColorAsText;
                this.cmbSymbolGap.Value = this.mvc.ParamsArea.SymbolGapAsText;
                this.cmbSymbolRotate.Value = this.mvc.ParamsArea.SymbolRotateAsText;
                this.cmbSymbolSize.Value = this.mvc.ParamsArea.SymbolSizeAsText;
                this.cmbOStyle.Value = this.mvc.ParamsArea.OutlineStyleAsText;
                this.cmbOWidth.Value = this.mvc.ParamsArea.OutlineWidthAsText;
                this.cmbOColor.Value = this.mvc.ParamsArea.OutlineColorAsText;
                this.cmbOPattern.Value = this.mvc.ParamsArea.OutlinePatternAsText;
                this.cmbOSymbolGap.Value = this.mvc.ParamsArea.OutlineSymbolGapAsText;
                this.cmbOSymbolRotate.Value = this.mvc.ParamsArea.OutlineSymbolRotateAsText;
                this.cmbSSSize.Value = this.mvc.ParamsArea.SmartSizeAsText;
                // The three dedicated change steps run explicitly once all values are set, so the
                // controller sees the loaded pattern, outline pattern and smart size together.
                this.mvc.DoPatternChange();
                this.mvc.DoOPatternChange();
                this.mvc.DoSmartSizeFieldChange();
            }
            finally
            {
                self.unlockUpdates();
            }
        }

        /// <summary>
        /// Mirror of Read: the same thirteen values go back as text, or as a bool for the checkbox.
        /// No lock is taken and no controller step runs here; doCallback calls this before
        /// UpdatePreview.
        /// </summary>
        public override void Write()
        {
            this.mvc.ParamsArea.ShowLegend = this.ckbLegend.Checked;
            this.mvc.ParamsArea.PatternAsText = this.cmbPattern.Value;
            this.mvc.ParamsArea.ColorAsText = this.cmbColor.Value;
            this.mvc.ParamsArea.SymbolGapAsText = this.cmbSymbolGap.Value;
            this.mvc.ParamsArea.SymbolRotateAsText = this.cmbSymbolRotate.Value;
            this.mvc.ParamsArea.SymbolSizeAsText = this.cmbSymbolSize.Value;
            this.mvc.ParamsArea.OutlineStyleAsText = this.cmbOStyle.Value;
            this.mvc.ParamsArea.OutlineWidthAsText = this.cmbOWidth.Value;
            this.mvc.ParamsArea.OutlineColorAsText = this.cmbOColor.Value;
            this.mvc.ParamsArea.OutlinePatternAsText = this.cmbOPattern.Value;
            this.mvc.ParamsArea.OutlineSymbolGapAsText = this.cmbOSymbolGap.Value;
            this.mvc.ParamsArea.OutlineSymbolRotateAsText = this.cmbOSymbolRotate.Value;
            this.mvc.ParamsArea.SmartSizeAsText = this.cmbSSSize.Value;
        }

        /// <summary>
        /// Hands the given viewer straight to the controller.
        /// </summary>
        public override void PreparePreview(IGIS_Viewer _viewer)
        {
            this.mvc.PreparePreview(_viewer);
        }

        /// <summary>
        /// Rebuilds the preview layer's parameters from the controller. The timer is switched off
        /// first, so an empty preview collection leaves it off; it is enabled again only when there
        /// is a layer. Only Items[0] is used.
        /// </summary>
        public override void UpdatePreview()
        {
            this.oParentWindow.tmrUpdGIS.Enabled = false;
            if (this.oParentWindow.gisPreviewLC.IsEmpty)
                return;
            this.oParentWindow.tmrUpdGIS.Enabled = true;
            DRAROVEL_Layer lyr = this.oParentWindow.gisPreviewLC.Items[0] as DRAROVEL_Layer;
            DRAROVEL_ParamsSectionVector prm = lyr.Params as DRAROVEL_ParamsSectionVector;
            // After the controller writes its section, the labels, chart rendering, chart values
            // and query are blanked, so the preview shows only the area styling.
            this.mvc.SectionWrite(prm);
            prm.Labels.Value = "";
            prm.Labels.Field = "";
            prm.Render.Chart = "";
            prm.Chart.Values = "";
            prm.Query = "";
            DRAROVEL_ParamsSection pars = lyr.Params;
            // Zoom and scale limits are opened to the range 0 through 1.7e+308, so the preview
            // layer is not hidden by its visibility range.
            pars.MinZoom = 0;
            pars.MaxZoom = 1.7e+308;
            pars.MinScale = 0;
            pars.MaxScale = 1.7e+308;
            // Colors, symbol size, outline width and rotation are each passed through a normalize
            // helper together with their text form. The two size calls also take the preview
            // collection and the numbers 360 and 180 as written.
            prm.Area.Color = __Global.normalize_color(prm.Area.Color, prm.Area.ColorAsText);
            prm.Area.OutlineColor = __Global.normalize_color(prm.Area.OutlineColor, prm.Area.OutlineColorAsText);
            prm.Area.SymbolSize = __Global.normalize_size(this.oParentWindow.gisPreviewLC,
                prm.Area.SymbolSize, prm.Area.SymbolSizeAsText, 360);
            prm.Area.OutlineWidth = __Global.normalize_size(this.oParentWindow.gisPreviewLC,
                prm.Area.OutlineWidth, prm.Area.OutlineWidthAsText, 180);
            prm.Area.SymbolRotate = __Global.normalize_angle(prm.Area.SymbolRotate, prm.Area.SymbolRotateAsText);
        }

        /// <summary>
        /// Runs when the controller signals. Unless updates are blocked, as they are during Read,
        /// it first writes the controls into ParamsArea and refreshes the preview. The code switch
        /// runs either way: 100 re-evaluates the fill controls, 130 the outline controls, 60 calls
        /// init_OutputLineStyle, and any other code does nothing more.
        /// </summary>
        protected internal void doCallback(object _sender, DRAROVEL_ControlLegendCallbackEventArgs _e)
        {
            T_panelArea self = this;
            if (!self.blockedUpdates())
            {
                this.Write();
                this.UpdatePreview();
            }

            switch (_e.Code)
            {
                case 60:
                    this.init_OutputLineStyle();
                    break;

                case 100:
                    this.init_Area();
                    break;

                case 130:
                    this.init_Outline();
                    break;
            }
        }

        /// <summary>
        /// These four handlers only forward to the controller. The handler a combo is wired to
        /// decides the controller step: cmbSSSize takes the smart-size path, while the color, size,
        /// gap and rotation combos take DoControlChange.
        /// </summary>
        protected internal void doSmartSizeFieldChange(object _sender, EventArgs _e)
        {
            this.mvc.DoSmartSizeFieldChange();
        }

        protected internal void doControlChange(object _sender, EventArgs _e)
        {
            this.mvc.DoControlChange();
        }

        protected internal void doPatternChange(object _sender, EventArgs _e)
        {
            this.mvc.DoPatternChange();
        }

        protected internal void doOPatternChange(object _sender, EventArgs _e)
        {
            this.mvc.DoOPatternChange();
        }

        /// <summary>
        /// Only hands the parent form to the base; the controls are created later by init.
        /// </summary>
        public T_panelArea(DRAROVEL_ControlLegendForm _pwnd) : base(_pwnd) { }

        public void init_OutputLineStyle()
        {
        }

        /// <summary>
        /// Enables the fill controls to match ParamsArea.Symbol, which is checked before Bitmap, so
        /// a symbol wins when both are set. Font, CGM, SVG and both line symbol types enable color,
        /// gap, rotation and size; a picture symbol disables only color. With no such symbol, a
        /// non-empty bitmap disables all four pairs; otherwise (for example, Symbol null and Bitmap
        /// empty) only color stays on. Pattern and smart size are never toggled here.
        /// </summary>
        public void init_Area()
        {
            bool smbFont, smbCGM, smbSVG, smbPicture, smbLine;
            DRAROVEL_SymbolAbstract smb = this.mvc.ParamsArea.Symbol;
            smbFont = (smb != null) && smb is DRAROVEL_SymbolFont;
            smbCGM = (smb != null) && smb is DRAROVEL_SymbolCGM;
            smbSVG = (smb != null) && smb is DRAROVEL_SymbolSVG;
            smbPicture = (smb != null) && smb is DRAROVEL_SymbolPicture;
            smbLine = (smb != null) && ((smb is DRAROVEL_SymbolLine) || (smb is DRAROVEL_SymbolLineEx));
            bool smbBitmap = !DRAROVEL_Bitmap.IsNilOrEmpty(this.mvc.ParamsArea.Bitmap);

            // A symbol of any type not tested above falls through to the bitmap and plain-fill
            // checks, just like a null one.
            if (smbFont || smbCGM || smbSVG || smbLine)
            {
                this.lblColor.Enabled = true;
                this.cmbColor.Enabled = true;
                this.lblSymbolGap.Enabled = true;
                this.cmbSymbolGap.Enabled = true;
                this.lblSymbolRotate.Enabled = true;
                this.cmbSymbolRotate.Enabled = true;
                this.lblSymbolSize.Enabled = true;
                this.cmbSymbolSize.Enabled = true;
            }
            else if (smbPicture)
            {
                this.lblColor.Enabled = false;
                this.cmbColor.Enabled = false;
                this.lblSymbolGap.Enabled = true;
                this.cmbSymbolGap.Enabled = true;
                this.lblSymbolRotate.Enabled = true;
                this.cmbSymbolRotate.Enabled = true;
                this.lblSymbolSize.Enabled = true;
                this.cmbSymbolSize.Enabled = true;
            }
            else if (smbBitmap)
            {
                this.lblColor.Enabled = false;
                this.cmbColor.Enabled = false;
                this.lblSymbolGap.Enabled = false;
                this.cmbSymbolGap.Enabled = false;
                this.lblSymbolRotate.Enabled = false;
                this.cmbSymbolRotate.Enabled = false;
                this.lblSymbolSize.Enabled = false;
                this.cmbSymbolSize.Enabled = false;
            }
            else
            {
                this.lblColor.Enabled = true;
                this.cmbColor.Enabled = true;
                this.lblSymbolGap.Enabled = false;
                this.cmbSymbolGap.Enabled = false;
                this.lblSymbolRotate.Enabled = false;
                this.cmbSymbolRotate.Enabled = false;
                this.lblSymbolSize.Enabled = false;
                this.cmbSymbolSize.Enabled = false;
            }
        }

        /// <summary>
        /// Applies the same classification to OutlineSymbol and OutlineBitmap, but also toggles the
        /// outline pattern pair. It is off for any tested symbol type or picture, and on for a
        /// bitmap or a plain outline, where gap and rotation are off. A plain outline keeps both
        /// color and pattern on. Style and width are never touched here.
        /// </summary>
        public void init_Outline()
        {
            bool smbFont, smbCGM, smbSVG, smbPicture, smbLine;
            DRAROVEL_SymbolAbstract smb = this.mvc.ParamsArea.OutlineSymbol;
            smbFont = (smb != null) && smb is DRAROVEL_SymbolFont;
            smbCGM = (smb != null) && smb is DRAROVEL_SymbolCGM;
            smbSVG = (smb != null) && smb is DRAROVEL_SymbolSVG;
            smbPicture = (smb != null) && smb is DRAROVEL_SymbolPicture;
            smbLine = (smb != null) && ((smb is DRAROVEL_SymbolLine) || (smb is DRAROVEL_SymbolLineEx));
            bool smbBitmap = !DRAROVEL_Bitmap.IsNilOrEmpty(this.mvc.ParamsArea.OutlineBitmap);

            if (smbFont || smbCGM || smbSVG || smbLine)
            {
                this.lblOColor.Enabled = true;
                this.cmbOColor.Enabled = true;
                this.lblOPattern.Enabled = false;
                this.cmbOPattern.Enabled = false;
                this.lblOSymbolGap.Enabled = true;
                this.cmbOSymbolGap.Enabled = true;
                this.lblOSymbolRotate.Enabled = true;
                this.cmbOSymbolRotate.Enabled = true;
            }
            else if (smbPicture)
            {
                this.lblOColor.Enabled = false;
                this.cmbOColor.Enabled = false;
                this.lblOPattern.Enabled = false;
                this.cmbOPattern.Enabled = false;
                this.lblOSymbolGap.Enabled = true;
                this.cmbOSymbolGap.Enabled = true;
                this.lblOSymbolRotate.Enabled = true;
                this.cmbOSymbolRotate.Enabled = true;
            }
            else if (smbBitmap)
            {
                this.lblOColor.Enabled = false;
                this.cmbOColor.Enabled = false;
                this.lblOPattern.Enabled = true;
                this.cmbOPattern.Enabled = true;
                this.lblOSymbolGap.Enabled = false;
                this.cmbOSymbolGap.Enabled = false;
                this.lblOSymbolRotate.Enabled = false;
                this.cmbOSymbolRotate.Enabled = false;
            }
            else
            {
                this.lblOColor.Enabled = true;
                this.cmbOColor.Enabled = true;
                this.lblOPattern.Enabled = true;
                this.cmbOPattern.Enabled = true;
                this.lblOSymbolGap.Enabled = false;
                this.cmbOSymbolGap.Enabled = false;
                this.lblOSymbolRotate.Enabled = false;
                this.cmbOSymbolRotate.Enabled = false;
            }
        }
    }

}
