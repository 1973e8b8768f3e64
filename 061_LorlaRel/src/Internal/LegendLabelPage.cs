/*
 * Builds and runs the label settings page of a legend form: five stacked group boxes (value, font,
 * label box, outline, position) and an include-in-legend check box, all created in init. Read
 * copies labelMvc.ParamsLabel into the controls, and Write copies them back. Along the way it
 * converts text values, font-style bits, the nine-cell position grid and the alignment index.
 * Control events go to labelMvc, which reports back through doCallback; that callback writes the
 * controls, refreshes the preview, then enables, disables or swaps controls according to its code.
 * UpdatePreview copies the settings into the first layer of the form's preview and overrides parts
 * of that copy so a centered sample label can be drawn.
 */
using System;

namespace Internal
{
    #region DRAROVEL_LabelLabelMVC

    /// <summary>
    /// Label page of the legend form, derived from LegendPanelAbstract; legendForm, Panel,
    /// ScalePixels, SetItemText, LockUpdate, UnlockUpdate and Tg7v used below come from that base
    /// class.
    /// </summary>
    internal class LegendLabelPage : LegendPanelAbstract
    {

        /// <summary>
        /// Label section model shared with the legend form. It is assigned in init from
        /// legendForm.cLFMVC.Label, so HasPreview, Read, Write and every event handler need init to
        /// have run first. Its Callback is set to doCallback, which is how changes come back to
        /// this page.
        /// </summary>
        private LorlaRel.RENNORIX.DRAROVEL_ControlLegendFormMVC_Label labelMvc;

        private System.Windows.Forms.CheckBox chkVisible;

        /// <summary>
        /// Lives directly on the page panel, not inside a group. init creates it after the groups
        /// because its Top comes from grpPosition's final height. doUpdate enables it separately,
        /// because switching the groups on or off does not reach it.
        /// </summary>
        private System.Windows.Forms.CheckBox chkShowLegend;

        private System.Windows.Forms.CheckBox chkAllocator;

        /// <summary>
        /// Shows the inverse of ParamsLabel.Duplicates: Read sets Checked to !Duplicates and Write
        /// stores !Checked, so checked means duplicates are not allowed.
        /// </summary>
        private System.Windows.Forms.CheckBox chkAvoidDuplicates;

        private System.Windows.Forms.GroupBox grpValue;

        private System.Windows.Forms.GroupBox grpLabel;

        private System.Windows.Forms.GroupBox grpFont;

        private System.Windows.Forms.GroupBox grpOutline;

        private System.Windows.Forms.GroupBox grpPosition;

        private System.Windows.Forms.Label lblFontName;

        private LorlaRel.RENNORIX.WinForms.DRAROVEL_FontNameComboBox cmbFontName;

        private System.Windows.Forms.Label lblFontSize;

        private LorlaRel.RENNORIX.WinForms.DRAROVEL_SizeComboBox cmbFontSize;

        private System.Windows.Forms.Label lblFontColor;

        private LorlaRel.RENNORIX.WinForms.DRAROVEL_ColorComboBox cmbFontColor;

        private System.Windows.Forms.Label lblWidth;

        private System.Windows.Forms.Label lblHeight;

        private System.Windows.Forms.Label lblColor;

        private LorlaRel.RENNORIX.WinForms.DRAROVEL_SizeComboBox cmbWidth;

        private LorlaRel.RENNORIX.WinForms.DRAROVEL_SizeComboBox cmbHeight;

        private LorlaRel.RENNORIX.WinForms.DRAROVEL_ColorComboBox cmbColor;

        private System.Windows.Forms.Label lblPattern;

        private LorlaRel.RENNORIX.WinForms.DRAROVEL_PatternComboBox cmbPattern;

        private System.Windows.Forms.Label lblShield;

        private LorlaRel.RENNORIX.WinForms.DRAROVEL_ShieldComboBox cmbShield;

        /// <summary>
        /// Holds the label value. doUpdate treats an empty or null Value as "no label" and disables
        /// the rest of the page.
        /// </summary>
        private LorlaRel.RENNORIX.WinForms.DRAROVEL_FieldValueComboBox cmbValue;

        private System.Windows.Forms.FontDialog dlgFont;

        private System.Windows.Forms.CheckBox chkBold;

        private System.Windows.Forms.CheckBox chkItalic;

        private System.Windows.Forms.CheckBox chkUnderline;

        private System.Windows.Forms.CheckBox chkStrikeout;

        /// <summary>
        /// Not a font style bit. Read checks it when ParamsLabel.Pattern is BrushStyle.Clear, and
        /// doInitShadow turns its state into a stock TRANSPARENT or SOLID pattern in cmbPattern;
        /// Write does not store it directly.
        /// </summary>
        private System.Windows.Forms.CheckBox chkShadow;

        private System.Windows.Forms.Label lblOutlineStyle;

        private LorlaRel.RENNORIX.WinForms.DRAROVEL_PenStyleComboBox cmbOutlineStyle;

        private System.Windows.Forms.Label lblOutlineColor;

        private LorlaRel.RENNORIX.WinForms.DRAROVEL_ColorComboBox cmbOutlineColor;

        private System.Windows.Forms.Label lblOutlineWidth;

        private LorlaRel.RENNORIX.WinForms.DRAROVEL_SizeComboBox cmbOutlineWidth;

        private System.Windows.Forms.Label lblOutlinePattern;

        private LorlaRel.RENNORIX.WinForms.DRAROVEL_PatternComboBox cmbOutlinePattern;

        private System.Windows.Forms.Label lblSmartSize;

        private LorlaRel.RENNORIX.WinForms.DRAROVEL_SizeComboBox cmbSmartSize;

        private System.Windows.Forms.Label lblPosition;

        /// <summary>
        /// Covers exactly the rectangle of the nine grid cells and starts hidden. doPosition shows
        /// it, with "Field:" plus the field name, when a position field is chosen, and hides the
        /// cells at the same time.
        /// </summary>
        private FieldLabelPanel pnlPositionField;

        /// <summary>
        /// Field picker whose list is the form's extended field names preceded by an empty entry. A
        /// non-empty Field makes Write store a FIELD position instead of the grid flags.
        /// </summary>
        private LorlaRel.RENNORIX.WinForms.DRAROVEL_FieldButton btnPositionField;

        /// <summary>
        /// The nine zeS cells form a 3x3 grid, each matching one DRAROVEL_LabelPosition flag. A
        /// cell is marked when its Text is exactly "X" and unmarked when its Text is empty. Read
        /// sets the marks, doPositionClick toggles them, and Write reads them back, so Text carries
        /// a cell's selection between these three.
        /// </summary>
        private zeS btnUpLeft;

        private zeS btnUpCenter;

        private zeS btnUpRight;

        private zeS btnMiddleLeft;

        private zeS btnMiddleCenter;

        private zeS btnMiddleRight;

        private zeS btnDownLeft;

        private zeS btnDownCenter;

        private zeS btnDownRight;

        /// <summary>
        /// Adds the Flow flag to the position in Write, on top of any marked cells; Read checks it
        /// when Position contains Flow.
        /// </summary>
        private System.Windows.Forms.CheckBox chkFlow;

        private System.Windows.Forms.Label lblAlignment;

        private System.Windows.Forms.Label lblRotate;

        /// <summary>
        /// Plain combo whose indexes 0 to 4 stand for Single, LeftJustify, Center, RightJustify and
        /// Follow. This is the same order used by the switch statements in Read and Write.
        /// </summary>
        private System.Windows.Forms.ComboBox cmbAlignment;

        private LorlaRel.RENNORIX.WinForms.DRAROVEL_RotationComboBox cmbRotate;

        /// <summary>
        /// Forwards to labelMvc, so it can only be asked after init has assigned that field.
        /// </summary>
        protected internal override bool fget_HasPreview()
        {
            bool retValue = labelMvc.HasPreview;
            return retValue;
        }

        /// <summary>
        /// Creates the top group: the value combo on its own row, then three check boxes side by
        /// side at columns 16, 136 and 256 (scaled). The group sits at top 4, and its height is
        /// corrected at the end from the rows actually laid out. buildFontGroup places its own
        /// group from this group's final Top and Height, so this method must run first.
        /// </summary>
        internal void buildValueGroup()
        {
            LegendLabelPage page = this;

            // Running top of the next row inside the group. After each row it is advanced by that
            // row's height plus a small gap.
            int ctop = default(int);
            System.Windows.Forms.RightToLeft rtl = legendForm.RightToLeft;

            grpValue = new System.Windows.Forms.GroupBox();
            page.Panel.Controls.Add(grpValue);
            grpValue.Top = page.ScalePixels(4);
            // Provisional height, replaced at the end of the method once the row heights are
            // known.
            grpValue.Height = page.ScalePixels(256);
            // PlaceControl gets the right-to-left setting, a left offset and a width. All five
            // groups use offset 8 and width 380.
            LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rtl, null, grpValue, page.ScalePixels(8), page.ScalePixels(380));
            // Anchors the group to the top and to the side where reading starts (right for
            // right-to-left, left otherwise), so it stays fixed to that edge when the panel is
            // resized.
            if (rtl == System.Windows.Forms.RightToLeft.Yes)
                grpValue.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            else
                grpValue.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
            grpValue.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_VALUE);

            cmbValue = new LorlaRel.RENNORIX.WinForms.DRAROVEL_FieldValueComboBox(grpValue);

            chkVisible = new System.Windows.Forms.CheckBox();
            chkAllocator = new System.Windows.Forms.CheckBox();
            chkAvoidDuplicates = new System.Windows.Forms.CheckBox();
            // Layout is suspended while children are added and positioned. ResumeLayout(false)
            // then resumes it without forcing an immediate layout pass, so the positions set here
            // stand as written.
            grpValue.SuspendLayout();
            grpValue.Controls.Add(cmbValue);
            grpValue.Controls.Add(chkVisible);
            grpValue.Controls.Add(chkAllocator);
            grpValue.Controls.Add(chkAvoidDuplicates);
            ctop = page.ScalePixels(24);
            cmbValue.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            cmbValue.Top = ctop;
            LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rtl, null, cmbValue, page.ScalePixels(16), -1);
            // The combo is filled and its selection cleared before TextChanged is hooked up, so
            // neither step calls doFieldChange and reaches labelMvc while the page is being built.
            cmbValue.Fill(legendForm.cLFMVC.FieldNames);
            cmbValue.SelectedIndex = -1;
            cmbValue.TextChanged += new System.EventHandler(doFieldChange);

            // Example, if ScalePixels returns its argument and the combo is 21 pixels high: the
            // check box row starts at 24 + 21 + 6 = 51.
            ctop = ctop + cmbValue.Height + page.ScalePixels(6);
            chkVisible.Top = ctop;
            chkVisible.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_VISIBLE);
            chkVisible.Size = chkVisible.PreferredSize;
            LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rtl, null, chkVisible, page.ScalePixels(16), page.ScalePixels(120));
            // All three boxes start checked; Read later overwrites them from the parameters.
            chkVisible.Checked = true;
            chkAllocator.Top = ctop;
            chkAllocator.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_AVOIDOVERLAP);
            chkAllocator.Size = chkAllocator.PreferredSize;
            LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rtl, null, chkAllocator, page.ScalePixels(136), page.ScalePixels(120));
            chkAllocator.Checked = true;
            chkAvoidDuplicates.Top = ctop;
            chkAvoidDuplicates.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_AVOIDDUPLICATES);
            chkAvoidDuplicates.Size = chkAvoidDuplicates.PreferredSize;
            LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rtl, null, chkAvoidDuplicates, page.ScalePixels(256), page.ScalePixels(107));
            chkAvoidDuplicates.Checked = true;
            grpValue.ResumeLayout(false);

            // Final height is the top of the check box row plus its height plus a 16-pixel bottom
            // margin. Continuing the example with a 17-pixel check box: 51 + 17 + 16 = 84.
            grpValue.Height = ctop + chkVisible.Height + page.ScalePixels(16);

            dlgFont = new System.Windows.Forms.FontDialog();
        }

        /// <summary>
        /// Builds the label box group in four rows: captions, then color, pattern and shield
        /// combos, then captions, then width, height and smart-size combos, all in the columns at
        /// 16, 136 and 256. Its Top is read from grpFont, so buildFontGroup must run first;
        /// otherwise grpFont is still null here. init keeps that order.
        /// </summary>
        internal void buildLabelGroup()
        {
            LegendLabelPage page = this;

            int ctop = default(int);
            System.Windows.Forms.RightToLeft rtl = legendForm.RightToLeft;

            grpLabel = new System.Windows.Forms.GroupBox();
            page.Panel.Controls.Add(grpLabel);
            grpLabel.Top = grpFont.Top + grpFont.Height + page.ScalePixels(8);
            grpLabel.Height = page.ScalePixels(512);
            LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rtl, null, grpLabel, page.ScalePixels(8), page.ScalePixels(380));
            if (rtl == System.Windows.Forms.RightToLeft.Yes)
                grpLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            else
                grpLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
            grpLabel.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_TAB_LABEL);

            lblColor = new System.Windows.Forms.Label();
            lblPattern = new System.Windows.Forms.Label();
            lblShield = new System.Windows.Forms.Label();
            cmbColor = new LorlaRel.RENNORIX.WinForms.DRAROVEL_ColorComboBox();
            cmbPattern = new LorlaRel.RENNORIX.WinForms.DRAROVEL_PatternComboBox();
            cmbShield = new LorlaRel.RENNORIX.WinForms.DRAROVEL_ShieldComboBox();
            lblWidth = new System.Windows.Forms.Label();
            lblHeight = new System.Windows.Forms.Label();
            lblSmartSize = new System.Windows.Forms.Label();
            cmbWidth = new LorlaRel.RENNORIX.WinForms.DRAROVEL_SizeComboBox();
            cmbHeight = new LorlaRel.RENNORIX.WinForms.DRAROVEL_SizeComboBox();
            cmbSmartSize = new LorlaRel.RENNORIX.WinForms.DRAROVEL_SizeComboBox();
            grpLabel.SuspendLayout();
            grpLabel.Controls.Add(lblColor);
            grpLabel.Controls.Add(lblPattern);
            grpLabel.Controls.Add(lblShield);
            grpLabel.Controls.Add(cmbColor);
            grpLabel.Controls.Add(cmbPattern);
            grpLabel.Controls.Add(cmbShield);
            grpLabel.Controls.Add(lblWidth);
            grpLabel.Controls.Add(lblHeight);
            grpLabel.Controls.Add(lblSmartSize);
            grpLabel.Controls.Add(cmbWidth);
            grpLabel.Controls.Add(cmbHeight);
            grpLabel.Controls.Add(cmbSmartSize);
            ctop = page.ScalePixels(24);
            lblColor.Top = ctop;
            lblColor.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_COLOR);
            lblColor.Size = lblColor.PreferredSize;
            // Captions are sized to their text through PreferredSize and placed at their own
            // width. The combos below get a fixed width of 107, so the three columns line up every
            // 120 pixels (16, 136, 256).
            LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rtl, null, lblColor, page.ScalePixels(16), lblColor.Width);
            lblPattern.Top = ctop;
            lblPattern.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_PATTERN);
            lblPattern.Size = lblPattern.PreferredSize;
            LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rtl, null, lblPattern, page.ScalePixels(136), lblPattern.Width);
            lblShield.Top = ctop;
            lblShield.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_SHIELD);
            lblShield.Size = lblShield.PreferredSize;
            LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rtl, null, lblShield, page.ScalePixels(256), lblShield.Width);
            // The combo row starts 2 scaled pixels below the captions; the shield caption's height
            // is used for the whole caption row.
            ctop = ctop + lblShield.Height + page.ScalePixels(2);

            cmbColor.Top = ctop;
            LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rtl, null, cmbColor, page.ScalePixels(16), page.ScalePixels(107));
            // Each combo is filled before its SelectedIndexChanged handler is hooked up, so any
            // selection Fill makes is not forwarded to labelMvc.
            cmbColor.Fill(true, true);
            cmbColor.SelectedIndexChanged += new System.EventHandler(doControlChange);
            cmbColor.CustomEvent += new LorlaRel.RENNORIX.WinForms.DRAROVEL_ComboBoxHelperCustomEvent(mgxW);

            cmbPattern.Top = ctop;
            LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rtl, null, cmbPattern, page.ScalePixels(136), page.ScalePixels(107));
            cmbPattern.Fill(true);
            // Pattern and shield changes call labelMvc.DoPatternChange and DoShieldChange rather
            // than the generic DoControlChange, and both combos also get a bitmap handler and a
            // custom-value handler.
            cmbPattern.SelectedIndexChanged += new System.EventHandler(doPatternChange);
            cmbPattern.CustomEvent += new LorlaRel.RENNORIX.WinForms.DRAROVEL_ComboBoxHelperCustomEvent(vgxi);
            cmbPattern.GetBitmapEvent += new LorlaRel.RENNORIX.WinForms.DRAROVEL_ComboBoxHelperGetBitmapEvent(xgxN);

            cmbShield.Top = ctop;
            LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rtl, null, cmbShield, page.ScalePixels(256), page.ScalePixels(107));
            cmbShield.Fill();
            cmbShield.SelectedIndexChanged += new System.EventHandler(doShieldChange);
            cmbShield.CustomEvent += new LorlaRel.RENNORIX.WinForms.DRAROVEL_ComboBoxHelperCustomEvent(zgxt);
            cmbShield.GetBitmapEvent += new LorlaRel.RENNORIX.WinForms.DRAROVEL_ComboBoxHelperGetBitmapEvent(Dgxb);
            ctop = ctop + cmbShield.Height + page.ScalePixels(8);

            lblWidth.Top = ctop;
            lblWidth.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_WIDTH);
            lblWidth.Size = lblWidth.PreferredSize;
            LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rtl, null, lblWidth, page.ScalePixels(16), lblWidth.Width);
            lblHeight.Top = ctop;
            lblHeight.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_HEIGHT);
            lblHeight.Size = lblHeight.PreferredSize;
            LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rtl, null, lblHeight, page.ScalePixels(136), lblHeight.Width);
            lblSmartSize.Top = ctop;
            lblSmartSize.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_SMART_SIZE);
            lblSmartSize.Size = lblSmartSize.PreferredSize;
            LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rtl, null, lblSmartSize, page.ScalePixels(256), lblSmartSize.Width);

            ctop = ctop + lblWidth.Height + page.ScalePixels(2);

            cmbWidth.Top = ctop;
            LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rtl, null, cmbWidth, page.ScalePixels(16), page.ScalePixels(107));
            // Width and height use the same Fill options and the same CustomSizeValue handler; the
            // smart-size combo below uses different Fill options with that same handler.
            cmbWidth.Fill(true, false, false, false);
            cmbWidth.SelectedIndexChanged += new System.EventHandler(doControlChange);
            cmbWidth.CustomEvent += new LorlaRel.RENNORIX.WinForms.DRAROVEL_ComboBoxHelperCustomEvent(CustomSizeValue);

            cmbHeight.Top = ctop;
            LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rtl, null, cmbHeight, page.ScalePixels(136), page.ScalePixels(107));
            cmbHeight.Fill(true, false, false, false);
            cmbHeight.SelectedIndexChanged += new System.EventHandler(doControlChange);
            cmbHeight.CustomEvent += new LorlaRel.RENNORIX.WinForms.DRAROVEL_ComboBoxHelperCustomEvent(CustomSizeValue);

            cmbSmartSize.Top = ctop;
            LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rtl, null, cmbSmartSize, page.ScalePixels(256), page.ScalePixels(107));
            cmbSmartSize.Fill(false, false, true, false);
            cmbSmartSize.SelectedIndexChanged += new System.EventHandler(doControlChange);
            cmbSmartSize.CustomEvent += new LorlaRel.RENNORIX.WinForms.DRAROVEL_ComboBoxHelperCustomEvent(CustomSizeValue);

            grpLabel.ResumeLayout(false);

            // The last row's height is taken from cmbHeight, which shares the row with cmbWidth
            // and cmbSmartSize, plus a 16-pixel bottom margin.
            ctop = ctop + cmbHeight.Height + page.ScalePixels(16);
            grpLabel.Height = ctop;
        }

        /// <summary>
        /// Builds the font group below grpValue: captions; name, size and color combos; then two
        /// rows of style check boxes (bold, underline, shadow; then italic, strikeout). The style
        /// boxes report through Click, not CheckedChanged, so Read setting Checked from code does
        /// not raise doControlChange, while a user click does.
        /// </summary>
        internal void buildFontGroup()
        {
            LegendLabelPage page = this;

            int ctop = default(int);
            System.Windows.Forms.RightToLeft rtl = legendForm.RightToLeft;

            grpFont = new System.Windows.Forms.GroupBox();
            page.Panel.Controls.Add(grpFont);
            // Depends on grpValue's final height, so buildValueGroup must have run.
            grpFont.Top = grpValue.Top + grpValue.Height + page.ScalePixels(8);
            grpFont.Height = page.ScalePixels(512);
            LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rtl, null, grpFont, page.ScalePixels(8), page.ScalePixels(380));
            if (rtl == System.Windows.Forms.RightToLeft.Yes)
                grpFont.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            else
                grpFont.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
            grpFont.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_FONT);

            lblFontName = new System.Windows.Forms.Label();
            lblFontSize = new System.Windows.Forms.Label();
            lblFontColor = new System.Windows.Forms.Label();
            cmbFontName = new LorlaRel.RENNORIX.WinForms.DRAROVEL_FontNameComboBox();
            cmbFontSize = new LorlaRel.RENNORIX.WinForms.DRAROVEL_SizeComboBox();
            cmbFontColor = new LorlaRel.RENNORIX.WinForms.DRAROVEL_ColorComboBox();
            chkBold = new System.Windows.Forms.CheckBox();
            chkUnderline = new System.Windows.Forms.CheckBox();
            chkShadow = new System.Windows.Forms.CheckBox();
            chkItalic = new System.Windows.Forms.CheckBox();
            chkStrikeout = new System.Windows.Forms.CheckBox();
            grpFont.SuspendLayout();
            grpFont.Controls.Add(lblFontName);
            grpFont.Controls.Add(lblFontSize);
            grpFont.Controls.Add(lblFontColor);
            grpFont.Controls.Add(cmbFontName);
            grpFont.Controls.Add(cmbFontSize);
            grpFont.Controls.Add(cmbFontColor);
            grpFont.Controls.Add(chkBold);
            grpFont.Controls.Add(chkUnderline);
            grpFont.Controls.Add(chkShadow);
            grpFont.Controls.Add(chkItalic);
            grpFont.Controls.Add(chkStrikeout);
            ctop = page.ScalePixels(24);
            lblFontName.Top = ctop;
            lblFontName.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_NAME);
            lblFontName.Size = lblFontName.PreferredSize;
            LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rtl, null, lblFontName, page.ScalePixels(16), lblFontName.Width);
            lblFontSize.Top = ctop;
            lblFontSize.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_SIZE);
            lblFontSize.Size = lblFontSize.PreferredSize;
            LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rtl, null, lblFontSize, page.ScalePixels(136), lblFontSize.Width);
            lblFontColor.Top = ctop;
            lblFontColor.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_COLOR);
            lblFontColor.Size = lblFontColor.PreferredSize;
            LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rtl, null, lblFontColor, page.ScalePixels(256), lblFontColor.Width);
            ctop = ctop + lblFontName.Height + page.ScalePixels(2);

            cmbFontName.Top = ctop;
            LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rtl, null, cmbFontName, page.ScalePixels(16), page.ScalePixels(107));
            cmbFontName.Fill();
            cmbFontName.SelectedIndexChanged += new System.EventHandler(doControlChange);

            cmbFontSize.Top = ctop;
            LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rtl, null, cmbFontSize, page.ScalePixels(136), page.ScalePixels(107));
            cmbFontSize.Fill(true, false, true, true);
            cmbFontSize.SelectedIndexChanged += new System.EventHandler(doControlChange);
            cmbFontSize.CustomEvent += new LorlaRel.RENNORIX.WinForms.DRAROVEL_ComboBoxHelperCustomEvent(CustomSizeValue);

            cmbFontColor.Top = ctop;
            LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rtl, null, cmbFontColor, page.ScalePixels(256), page.ScalePixels(107));
            cmbFontColor.Fill(true, true);
            cmbFontColor.SelectedIndexChanged += new System.EventHandler(doControlChange);
            cmbFontColor.CustomEvent += new LorlaRel.RENNORIX.WinForms.DRAROVEL_ComboBoxHelperCustomEvent(mgxW);
            // Only 4 scaled pixels separate the combos from the first check box row, and 2
            // separate the two check box rows.
            ctop = ctop + cmbFontColor.Height + page.ScalePixels(4);

            chkBold.Top = ctop;
            chkBold.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_DLGFONT_CHKBOLD);
            chkBold.Size = chkBold.PreferredSize;
            LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rtl, null, chkBold, page.ScalePixels(16), page.ScalePixels(107));
            chkBold.Click += new System.EventHandler(doControlChange);
            chkUnderline.Top = ctop;
            chkUnderline.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_DLGFONT_CHKUNDERLINE);
            chkUnderline.Size = chkUnderline.PreferredSize;
            LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rtl, null, chkUnderline, page.ScalePixels(136), page.ScalePixels(107));
            chkUnderline.Click += new System.EventHandler(doControlChange);
            chkShadow.Top = ctop;
            chkShadow.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_SHADOW);
            chkShadow.Size = chkShadow.PreferredSize;
            LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rtl, null, chkShadow, page.ScalePixels(256), page.ScalePixels(107));
            // Shadow goes to doShadowChange instead of doControlChange, because its state maps to
            // a fill pattern, not to a font style bit (see doInitShadow).
            chkShadow.Click += new System.EventHandler(doShadowChange);
            ctop = ctop + chkBold.Height + page.ScalePixels(2);

            chkItalic.Top = ctop;
            chkItalic.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_DLGFONT_CHKITALIC);
            chkItalic.Size = chkItalic.PreferredSize;
            LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rtl, null, chkItalic, page.ScalePixels(16), page.ScalePixels(107));
            chkItalic.Click += new System.EventHandler(doControlChange);
            chkStrikeout.Top = ctop;
            chkStrikeout.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_DLGFONT_STRIKEOUT);
            chkStrikeout.Size = chkStrikeout.PreferredSize;
            LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rtl, null, chkStrikeout, page.ScalePixels(136), page.ScalePixels(107));
            chkStrikeout.Click += new System.EventHandler(doControlChange);

            grpFont.ResumeLayout(false);

            // The italic and strikeout row is the last one; its top plus height plus 16 gives the
            // group height.
            grpFont.Height = ctop + chkItalic.Height + page.ScalePixels(16);
        }

        /// <summary>
        /// Builds the outline group below grpLabel, so buildLabelGroup must run first. Style, color
        /// and pattern combos share one row, and a width combo sits alone in the first column
        /// beneath. Style and pattern both report through doOPatternChange and share the vgxi
        /// custom handler but use different bitmap handlers; color and width use the generic
        /// doControlChange.
        /// </summary>
        internal void buildOutlineGroup()
        {
            LegendLabelPage page = this;

            int ctop = default(int);
            System.Windows.Forms.RightToLeft rtl = legendForm.RightToLeft;

            grpOutline = new System.Windows.Forms.GroupBox();
            page.Panel.Controls.Add(grpOutline);
            grpOutline.Top = grpLabel.Top + grpLabel.Height + page.ScalePixels(8);
            grpOutline.Height = page.ScalePixels(512);
            LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rtl, null, grpOutline, page.ScalePixels(8), page.ScalePixels(380));
            if (rtl == System.Windows.Forms.RightToLeft.Yes)
                grpOutline.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            else
                grpOutline.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
            grpOutline.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_TAB_OUTLINE);

            lblOutlineStyle = new System.Windows.Forms.Label();
            lblOutlineColor = new System.Windows.Forms.Label();
            lblOutlinePattern = new System.Windows.Forms.Label();
            cmbOutlineStyle = new LorlaRel.RENNORIX.WinForms.DRAROVEL_PenStyleComboBox();
            cmbOutlineColor = new LorlaRel.RENNORIX.WinForms.DRAROVEL_ColorComboBox();
            cmbOutlinePattern = new LorlaRel.RENNORIX.WinForms.DRAROVEL_PatternComboBox();
            lblOutlineWidth = new System.Windows.Forms.Label();
            cmbOutlineWidth = new LorlaRel.RENNORIX.WinForms.DRAROVEL_SizeComboBox();
            grpOutline.SuspendLayout();
            grpOutline.Controls.Add(lblOutlineStyle);
            grpOutline.Controls.Add(lblOutlineColor);
            grpOutline.Controls.Add(lblOutlinePattern);
            grpOutline.Controls.Add(cmbOutlineStyle);
            grpOutline.Controls.Add(cmbOutlineColor);
            grpOutline.Controls.Add(cmbOutlinePattern);
            grpOutline.Controls.Add(lblOutlineWidth);
            grpOutline.Controls.Add(cmbOutlineWidth);
            ctop = page.ScalePixels(24);
            lblOutlineStyle.Top = ctop;
            lblOutlineStyle.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_STYLE);
            lblOutlineStyle.Size = lblOutlineStyle.PreferredSize;
            LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rtl, null, lblOutlineStyle, page.ScalePixels(16), lblOutlineStyle.Width);
            lblOutlineColor.Top = ctop;
            lblOutlineColor.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_COLOR);
            lblOutlineColor.Size = lblOutlineColor.PreferredSize;
            LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rtl, null, lblOutlineColor, page.ScalePixels(136), lblOutlineColor.Width);
            lblOutlinePattern.Top = ctop;
            lblOutlinePattern.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_PATTERN);
            lblOutlinePattern.Size = lblOutlinePattern.PreferredSize;
            LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rtl, null, lblOutlinePattern, page.ScalePixels(256), lblOutlinePattern.Width);
            ctop = ctop + lblOutlineStyle.Height + page.ScalePixels(2);

            cmbOutlineStyle.Top = ctop;
            LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rtl, null, cmbOutlineStyle, page.ScalePixels(16), page.ScalePixels(107));
            cmbOutlineStyle.Fill(false);
            // The pen style combo reports through the same outline-pattern path as
            // cmbOutlinePattern, not through doControlChange.
            cmbOutlineStyle.SelectedIndexChanged += new System.EventHandler(doOPatternChange);
            cmbOutlineStyle.CustomEvent += new LorlaRel.RENNORIX.WinForms.DRAROVEL_ComboBoxHelperCustomEvent(vgxi);
            cmbOutlineStyle.GetBitmapEvent += new LorlaRel.RENNORIX.WinForms.DRAROVEL_ComboBoxHelperGetBitmapEvent(QgxA);

            cmbOutlineColor.Top = ctop;
            LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rtl, null, cmbOutlineColor, page.ScalePixels(136), page.ScalePixels(107));
            cmbOutlineColor.Fill(true, true);
            cmbOutlineColor.SelectedIndexChanged += new System.EventHandler(doControlChange);
            cmbOutlineColor.CustomEvent += new LorlaRel.RENNORIX.WinForms.DRAROVEL_ComboBoxHelperCustomEvent(mgxW);

            cmbOutlinePattern.Top = ctop;
            LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rtl, null, cmbOutlinePattern, page.ScalePixels(256), page.ScalePixels(107));
            cmbOutlinePattern.Fill(false);
            cmbOutlinePattern.SelectedIndexChanged += new System.EventHandler(doOPatternChange);
            cmbOutlinePattern.CustomEvent += new LorlaRel.RENNORIX.WinForms.DRAROVEL_ComboBoxHelperCustomEvent(vgxi);
            cmbOutlinePattern.GetBitmapEvent += new LorlaRel.RENNORIX.WinForms.DRAROVEL_ComboBoxHelperGetBitmapEvent(xgxN);
            ctop = ctop + cmbOutlinePattern.Height + page.ScalePixels(8);

            lblOutlineWidth.Top = ctop;
            lblOutlineWidth.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_WIDTH);
            lblOutlineWidth.Size = lblOutlineWidth.PreferredSize;
            LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rtl, null, lblOutlineWidth, page.ScalePixels(16), lblOutlineWidth.Width);
            // The width caption and combo fill only the first column, and the row heights come
            // from them.
            ctop = ctop + lblOutlineWidth.Height + page.ScalePixels(2);

            cmbOutlineWidth.Top = ctop;
            LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rtl, null, cmbOutlineWidth, page.ScalePixels(16), page.ScalePixels(107));
            cmbOutlineWidth.Fill(false, true, true, true);
            cmbOutlineWidth.SelectedIndexChanged += new System.EventHandler(doControlChange);
            cmbOutlineWidth.CustomEvent += new LorlaRel.RENNORIX.WinForms.DRAROVEL_ComboBoxHelperCustomEvent(CustomSizeValue);

            grpOutline.ResumeLayout(false);

            ctop = ctop + cmbOutlineWidth.Height + page.ScalePixels(16);
            grpOutline.Height = ctop;
        }

        /// <summary>
        /// Builds the position group below grpOutline: alignment and rotation combos in the first
        /// two columns, a 3x3 grid of 23-pixel cells in the third, a field picker beside the grid,
        /// and the flow check box under the alignment combo. The cells get Left set directly
        /// instead of going through PlaceControl, so the right-to-left position is computed by
        /// hand. Tab indexes run: alignment, rotation, the nine cells row by row, field picker,
        /// flow.
        /// </summary>
        internal void buildPositionGroup()
        {
            LegendLabelPage page = this;

            int ctop = default(int);
            System.Windows.Forms.RightToLeft rtl = legendForm.RightToLeft;

            grpPosition = new System.Windows.Forms.GroupBox();
            page.Panel.Controls.Add(grpPosition);
            grpPosition.Top = grpOutline.Top + grpOutline.Height + page.ScalePixels(8);
            grpPosition.Height = page.ScalePixels(512);
            LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rtl, null, grpPosition, page.ScalePixels(8), page.ScalePixels(380));
            if (rtl == System.Windows.Forms.RightToLeft.Yes)
                grpPosition.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            else
                grpPosition.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
            grpPosition.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_TAB_POSITION);

            lblAlignment = new System.Windows.Forms.Label();
            lblRotate = new System.Windows.Forms.Label();
            lblPosition = new System.Windows.Forms.Label();
            cmbAlignment = new System.Windows.Forms.ComboBox();
            cmbRotate = new LorlaRel.RENNORIX.WinForms.DRAROVEL_RotationComboBox();
            btnUpLeft = new zeS();
            btnUpCenter = new zeS();
            btnUpRight = new zeS();
            btnPositionField = new LorlaRel.RENNORIX.WinForms.DRAROVEL_FieldButton();
            chkFlow = new System.Windows.Forms.CheckBox();
            btnMiddleLeft = new zeS();
            btnMiddleCenter = new zeS();
            btnMiddleRight = new zeS();
            btnDownLeft = new zeS();
            btnDownCenter = new zeS();
            btnDownRight = new zeS();
            pnlPositionField = new FieldLabelPanel();
            grpPosition.SuspendLayout();
            grpPosition.Controls.Add(lblAlignment);
            grpPosition.Controls.Add(lblRotate);
            grpPosition.Controls.Add(lblPosition);
            grpPosition.Controls.Add(cmbAlignment);
            grpPosition.Controls.Add(cmbRotate);
            grpPosition.Controls.Add(btnUpLeft);
            grpPosition.Controls.Add(btnUpCenter);
            grpPosition.Controls.Add(btnUpRight);
            grpPosition.Controls.Add(btnPositionField);
            grpPosition.Controls.Add(chkFlow);
            grpPosition.Controls.Add(btnMiddleLeft);
            grpPosition.Controls.Add(btnMiddleCenter);
            grpPosition.Controls.Add(btnMiddleRight);
            grpPosition.Controls.Add(btnDownLeft);
            grpPosition.Controls.Add(btnDownCenter);
            grpPosition.Controls.Add(btnDownRight);
            grpPosition.Controls.Add(pnlPositionField);
            ctop = page.ScalePixels(24);
            lblAlignment.Top = ctop;
            lblAlignment.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_ALIGNMENT);
            lblAlignment.Size = lblAlignment.PreferredSize;
            LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rtl, null, lblAlignment, page.ScalePixels(16), lblAlignment.Width);
            lblRotate.Top = ctop;
            lblRotate.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_LABELROTATE);
            lblRotate.Size = lblRotate.PreferredSize;
            LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rtl, null, lblRotate, page.ScalePixels(136), lblRotate.Width);
            lblPosition.Top = ctop;
            lblPosition.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_POSITION);
            lblPosition.Size = lblPosition.PreferredSize;
            LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rtl, null, lblPosition, page.ScalePixels(256), lblPosition.Width);

            ctop = ctop + lblAlignment.Height + page.ScalePixels(2);

            cmbAlignment.Top = ctop;
            LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rtl, null, cmbAlignment, page.ScalePixels(16), page.ScalePixels(107));
            // DropDownList limits the user to the five items, whose indexes Read and Write map to
            // alignment values.
            cmbAlignment.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cmbAlignment.BeginUpdate();
            // Items are added in the order of the alignment values; Read, Write and doAlignment
            // all rely on index i meaning the i-th item here.
            cmbAlignment.Items.Add(LorlaRel.RENNORIX.__Global._rsrcna(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_SINGLELINE));
            cmbAlignment.Items.Add(LorlaRel.RENNORIX.__Global._rsrcna(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_LEFTJUSTIFY));
            cmbAlignment.Items.Add(LorlaRel.RENNORIX.__Global._rsrcna(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_CENTER));
            cmbAlignment.Items.Add(LorlaRel.RENNORIX.__Global._rsrcna(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_RIGHTJUSTIFY));
            cmbAlignment.Items.Add(LorlaRel.RENNORIX.__Global._rsrcna(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_FOLLOW));
            cmbAlignment.EndUpdate();
            // Defaults to LeftJustify. This is set before SelectedIndexChanged is hooked up, so it
            // does not reach labelMvc.
            cmbAlignment.SelectedIndex = 1;
            cmbAlignment.SelectedIndexChanged += new System.EventHandler(doAlignmentChange);
            cmbAlignment.TabIndex = 0;

            cmbRotate.Top = ctop;
            LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rtl, null, cmbRotate, page.ScalePixels(136), page.ScalePixels(107));
            cmbRotate.Fill(true);
            cmbRotate.SelectedIndexChanged += new System.EventHandler(doControlChange);
            cmbRotate.CustomEvent += new LorlaRel.RENNORIX.WinForms.DRAROVEL_ComboBoxHelperCustomEvent(Sgxd);
            cmbRotate.TabIndex = 1;

            btnUpLeft.Top = ctop;
            // Right-to-left places the grid so its right edge meets the right edge of the first
            // column (16 + 107). If ScalePixels returns its argument, Left = 16 + 107 - 3 * 23 =
            // 54 and the cells span 54 to 123. Left-to-right the grid starts at the third column,
            // spanning 256 to 325.
            if (rtl == System.Windows.Forms.RightToLeft.Yes)
            {
                btnUpLeft.Left = page.ScalePixels(16) + page.ScalePixels(107) - 3 * page.ScalePixels(23);
            }
            else
                btnUpLeft.Left = page.ScalePixels(256);
            btnUpLeft.Width = page.ScalePixels(23);
            btnUpLeft.Height = page.ScalePixels(23);
            btnUpLeft.Click += new System.EventHandler(doPositionClick);
            btnUpCenter.Top = ctop;
            // Cells in a row sit edge to edge: each Left is the previous cell's Left plus its
            // Width, and the middle and bottom rows reuse btnUpLeft.Left.
            btnUpCenter.Left = btnUpLeft.Left + btnUpLeft.Width;
            btnUpCenter.Width = page.ScalePixels(23);
            btnUpCenter.Height = page.ScalePixels(23);
            btnUpCenter.Click += new System.EventHandler(doPositionClick);
            btnUpRight.Top = ctop;
            btnUpRight.Left = btnUpCenter.Left + btnUpCenter.Width;
            btnUpRight.Width = page.ScalePixels(23);
            btnUpRight.Height = page.ScalePixels(23);
            btnUpRight.Click += new System.EventHandler(doPositionClick);
            btnPositionField.Top = ctop;
            // The field picker goes beside the top row: to the left of the grid in right-to-left,
            // and to the right of btnUpRight otherwise (at 325 in the left-to-right example).
            if (rtl == System.Windows.Forms.RightToLeft.Yes)
                btnPositionField.Left = btnUpLeft.Left - btnPositionField.Width;
            else
                btnPositionField.Left = btnUpRight.Left + btnUpRight.Width;
            // Made square, using its own height as the width.
            btnPositionField.Width = btnPositionField.Height;
            // The empty entry inserted at index 0 lets the user pick "no field". Write and
            // doPosition test Field with IsStringEmpty, so picking it brings the grid back.
            btnPositionField.FieldsList.Assign(legendForm.cLFMVC.FieldNamesEx);
            btnPositionField.FieldsList.Insert(0, "");
            btnPositionField.CommitClick += new System.EventHandler(doPositionExNotify);
            // Grid rows are stacked without gaps, each one button height below the last; flow and
            // the middle row share this top.
            ctop = ctop + btnUpLeft.Height;

            chkFlow.Top = ctop;
            chkFlow.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_FLOW);
            chkFlow.Size = chkFlow.PreferredSize;
            // The flow check box sits in the first column under the alignment combo and is 182
            // wide, spanning part of the second column.
            LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rtl, null, chkFlow, page.ScalePixels(16), page.ScalePixels(182));

            btnMiddleLeft.Top = ctop;
            btnMiddleLeft.Left = btnUpLeft.Left;
            btnMiddleLeft.Width = page.ScalePixels(23);
            btnMiddleLeft.Height = page.ScalePixels(23);
            btnMiddleLeft.Click += new System.EventHandler(doPositionClick);
            btnMiddleCenter.Top = ctop;
            btnMiddleCenter.Left = btnMiddleLeft.Left + btnMiddleLeft.Width;
            btnMiddleCenter.Width = page.ScalePixels(23);
            btnMiddleCenter.Height = page.ScalePixels(23);
            btnMiddleCenter.Click += new System.EventHandler(doPositionClick);
            btnMiddleRight.Top = ctop;
            btnMiddleRight.Left = btnMiddleCenter.Left + btnMiddleCenter.Width;
            btnMiddleRight.Width = page.ScalePixels(23);
            btnMiddleRight.Height = page.ScalePixels(23);
            btnMiddleRight.Click += new System.EventHandler(doPositionClick);
            ctop = ctop + btnMiddleLeft.Height;

            btnDownLeft.Top = ctop;
            btnDownLeft.Left = btnUpLeft.Left;
            btnDownLeft.Width = page.ScalePixels(23);
            btnDownLeft.Height = page.ScalePixels(23);
            btnDownLeft.Click += new System.EventHandler(doPositionClick);
            btnDownCenter.Top = ctop;
            btnDownCenter.Left = btnDownLeft.Left + btnDownLeft.Width;
            btnDownCenter.Width = page.ScalePixels(23);
            btnDownCenter.Height = page.ScalePixels(23);
            btnDownCenter.Click += new System.EventHandler(doPositionClick);
            btnDownRight.Top = ctop;
            btnDownRight.Left = btnDownCenter.Left + btnDownCenter.Width;
            btnDownRight.Width = page.ScalePixels(23);
            btnDownRight.Height = page.ScalePixels(23);
            btnDownRight.Click += new System.EventHandler(doPositionClick);
            btnUpLeft.TabIndex = 2;
            btnUpCenter.TabIndex = 3;
            btnUpRight.TabIndex = 4;
            btnMiddleLeft.TabIndex = 5;
            btnMiddleCenter.TabIndex = 6;
            btnMiddleRight.TabIndex = 7;
            btnDownLeft.TabIndex = 8;
            btnDownCenter.TabIndex = 9;
            btnDownRight.TabIndex = 10;
            btnPositionField.TabIndex = 11;
            chkFlow.TabIndex = 12;
            // The field panel copies the grid's rectangle: from btnUpLeft's left to btnDownRight's
            // right edge (3 * 23 = 69 in the example), and the same for height. Showing it in
            // doPosition therefore replaces the grid exactly.
            pnlPositionField.Left = btnUpLeft.Left;
            pnlPositionField.Top = btnUpLeft.Top;
            pnlPositionField.Width = btnDownRight.Left + btnDownRight.Width - btnUpLeft.Left;
            pnlPositionField.Height = btnDownRight.Top + btnDownRight.Height - btnUpLeft.Top;
            pnlPositionField.Visible = false;
            grpPosition.ResumeLayout(false);

            // ctop is the top of the bottom row here, so adding that row's height and a 16-pixel
            // margin closes the group.
            grpPosition.Height = ctop + btnDownRight.Height + page.ScalePixels(16);
        }

        /// <summary>
        /// Sets the page caption, binds labelMvc and its callback, then builds the groups. The
        /// build order is fixed because each group's Top is chained from the one before: value,
        /// font, label, outline, position, and finally chkShowLegend under grpPosition.
        /// </summary>
        protected internal override void init()
        {
            LegendLabelPage page = this;

            // Base initialization runs before any of the inherited members are used below.
            base.init();

            page.SetItemText(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PAG_LABEL));

            labelMvc = legendForm.cLFMVC.Label;
            // From here on labelMvc reports changes through doCallback, which reads and writes the
            // controls created by the build calls below.
            labelMvc.Callback = new LorlaRel.RENNORIX.DRAROVEL_ControlLegendCallbackEvent(doCallback);

            page.buildValueGroup();
            page.buildFontGroup();
            page.buildLabelGroup();
            page.buildOutlineGroup();
            page.buildPositionGroup();

            System.Windows.Forms.RightToLeft rtl = legendForm.RightToLeft;

            chkShowLegend = new System.Windows.Forms.CheckBox();
            page.Panel.Controls.Add(chkShowLegend);
            // Placed 8 scaled pixels below the position group and anchored like the groups,
            // because it sits on the panel itself.
            chkShowLegend.Top = grpPosition.Top + grpPosition.Height + page.ScalePixels(8);
            chkShowLegend.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_INCLUDEINLEGEND);
            chkShowLegend.Size = chkShowLegend.PreferredSize;
            LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rtl, null, chkShowLegend, page.ScalePixels(16), page.ScalePixels(182));
            if (rtl == System.Windows.Forms.RightToLeft.Yes)
                chkShowLegend.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            else
                chkShowLegend.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
        }
        /// <summary>
        /// Copies ParamsLabel into the controls while the page is locked; the finally block
        /// releases the lock even if a setter throws. Text-valued parameters go straight into the
        /// combos' Value. Flags and enums are split out into check boxes, grid cell texts and the
        /// alignment index. At the end, still inside the lock, labelMvc is asked to refresh both
        /// bitmaps and reprocess the value field.
        /// </summary>
        public override void Read()
        {
            LegendLabelPage page = this;


            // Out values for SplitParamAsText on PositionAsText: p receives the kind, which is
            // compared with "FIELD", and v the part used as the field name.
            string p = null;
            string v = null;
            string m = null;

            page.LockUpdate();

            try
            {
                cmbValue.Value = labelMvc.ParamsLabel.Value;

                chkVisible.Checked = labelMvc.ParamsLabel.Visible;
                chkShowLegend.Checked = labelMvc.ParamsLabel.ShowLegend;
                chkAllocator.Checked = labelMvc.ParamsLabel.Allocator;
                chkAvoidDuplicates.Checked = !labelMvc.ParamsLabel.Duplicates;
                cmbFontName.Value = labelMvc.ParamsLabel.FontName;
                cmbFontSize.Value = labelMvc.ParamsLabel.FontSizeAsText;
                cmbFontColor.Value = labelMvc.ParamsLabel.FontColorAsText;
                // Each style bit is tested with a mask. For example, FontStyle Bold|Italic checks
                // chkBold and chkItalic and leaves underline and strikeout unchecked.
                chkBold.Checked =
                    !((LorlaRel.RENNORIX.DRAROVEL_FontStyle.Bold &
                    labelMvc.ParamsLabel.FontStyle) == 0);
                chkItalic.Checked =
                    !((LorlaRel.RENNORIX.DRAROVEL_FontStyle.Italic &
                    labelMvc.ParamsLabel.FontStyle) == 0);
                chkUnderline.Checked =
                    !((LorlaRel.RENNORIX.DRAROVEL_FontStyle.Underline &
                    labelMvc.ParamsLabel.FontStyle) == 0);
                chkStrikeout.Checked =
                    !((LorlaRel.RENNORIX.DRAROVEL_FontStyle.StrikeOut &
                    labelMvc.ParamsLabel.FontStyle) == 0);
                // Shadow comes from the fill pattern, not from FontStyle: only a Clear pattern
                // checks it.
                chkShadow.Checked =
                    labelMvc.ParamsLabel.Pattern ==
                    LorlaRel.RENNORIX.DRAROVEL_BrushStyle.Clear;
                cmbColor.Value = labelMvc.ParamsLabel.ColorAsText;
                cmbPattern.Value = labelMvc.ParamsLabel.PatternAsText;
                cmbShield.Value = labelMvc.ParamsLabel.ShieldAsText;
                cmbWidth.Value = labelMvc.ParamsLabel.WidthAsText;
                cmbHeight.Value = labelMvc.ParamsLabel.HeightAsText;
                cmbOutlineStyle.Value = labelMvc.ParamsLabel.OutlineStyleAsText;
                cmbOutlineWidth.Value = labelMvc.ParamsLabel.OutlineWidthAsText;
                cmbOutlineColor.Value = labelMvc.ParamsLabel.OutlineColorAsText;
                cmbOutlinePattern.Value = labelMvc.ParamsLabel.OutlinePatternAsText;
                cmbSmartSize.Value = labelMvc.ParamsLabel.SmartSizeAsText;
                // Values 0 to 4 select the matching combo index. Any other value leaves the
                // current selection, which after construction is index 1.
                switch ((int)labelMvc.ParamsLabel.Alignment)
                {
                    case 0:
                        cmbAlignment.SelectedIndex = 0;
                        break;
                    case 1:
                        cmbAlignment.SelectedIndex = 1;
                        break;
                    case 2:
                        cmbAlignment.SelectedIndex = 2;
                        break;
                    case 3:
                        cmbAlignment.SelectedIndex = 3;
                        break;
                    case 4:
                        cmbAlignment.SelectedIndex = 4;
                        break;
                }
                cmbRotate.Value = labelMvc.ParamsLabel.RotateAsText;
                // A cell receives "X" when its flag is present in Position. Several flags can be
                // set at once, so several cells can be marked together with Flow.
                chkFlow.Checked = (LorlaRel.RENNORIX.DRAROVEL_LabelPosition.Flow & labelMvc.ParamsLabel.Position) != 0;
                if ((LorlaRel.RENNORIX.DRAROVEL_LabelPosition.UpLeft & labelMvc.ParamsLabel.Position) != 0)
                {
                    btnUpLeft.Text = new String('X', 1);
                }
                if ((LorlaRel.RENNORIX.DRAROVEL_LabelPosition.UpCenter & labelMvc.ParamsLabel.Position) != 0)
                {
                    btnUpCenter.Text = new String('X', 1);
                }
                if ((LorlaRel.RENNORIX.DRAROVEL_LabelPosition.UpRight & labelMvc.ParamsLabel.Position) != 0)
                {
                    btnUpRight.Text = new String('X', 1);
                }
                if ((LorlaRel.RENNORIX.DRAROVEL_LabelPosition.MiddleLeft & labelMvc.ParamsLabel.Position) != 0)
                {
                    btnMiddleLeft.Text = new String('X', 1);
                }
                if ((LorlaRel.RENNORIX.DRAROVEL_LabelPosition.MiddleCenter & labelMvc.ParamsLabel.Position) != 0)
                {
                    btnMiddleCenter.Text = new String('X', 1);
                }
                if ((LorlaRel.RENNORIX.DRAROVEL_LabelPosition.MiddleRight & labelMvc.ParamsLabel.Position) != 0)
                {
                    btnMiddleRight.Text = new String('X', 1);
                }
                if ((LorlaRel.RENNORIX.DRAROVEL_LabelPosition.DownLeft & labelMvc.ParamsLabel.Position) != 0)
                {
                    btnDownLeft.Text = new String('X', 1);
                }
                if ((LorlaRel.RENNORIX.DRAROVEL_LabelPosition.DownCenter & labelMvc.ParamsLabel.Position) != 0)
                {
                    btnDownCenter.Text = new String('X', 1);
                }
                if ((LorlaRel.RENNORIX.DRAROVEL_LabelPosition.DownRight & labelMvc.ParamsLabel.Position) != 0)
                {
                    btnDownRight.Text = new String('X', 1);
                }
                // For a FIELD position, the field name in v goes to both the picker and the
                // overlay panel; for other kinds neither is changed here.
                LorlaRel.RENNORIX.__Global.SplitParamAsText(labelMvc.ParamsLabel.PositionAsText, ref p, ref v, ref m);
                if ((p) == ("FIELD"))
                {
                    pnlPositionField.Field = v;
                    btnPositionField.Field = v;
                }

                // These refreshes run while the page is still locked, after every control holds
                // the new values.
                labelMvc.DoUpdateBitmap();
                labelMvc.DoUpdateOBitmap();
                labelMvc.DoFieldChange();

            }
            finally
            {
                page.UnlockUpdate();
            }
        }
        /// <summary>
        /// Copies the controls back into ParamsLabel, the reverse of Read. FontStyle is rebuilt
        /// from four check boxes, and position flags are composed from the cells marked "X" plus
        /// Flow. PositionAsText is stored either as a FIELD parameter or as a STOCK parameter built
        /// from those flags, and the alignment index is mapped back to the enum. Shadow is not
        /// written here; it travels through the pattern combo.
        /// </summary>
        public override void Write()
        {
            LorlaRel.RENNORIX.DRAROVEL_LabelPosition position;

            // Starts with no flags set; each marked cell and the flow box OR in one flag below.
            position = default(LorlaRel.RENNORIX.DRAROVEL_LabelPosition);

            labelMvc.ParamsLabel.Value = cmbValue.Value;

            labelMvc.ParamsLabel.Visible = chkVisible.Checked;
            labelMvc.ParamsLabel.ShowLegend = chkShowLegend.Checked;
            labelMvc.ParamsLabel.Allocator = chkAllocator.Checked;
            labelMvc.ParamsLabel.Duplicates = !chkAvoidDuplicates.Checked;
            labelMvc.ParamsLabel.FontColorAsText = cmbFontColor.Value;
            labelMvc.ParamsLabel.FontName = cmbFontName.Value;
            labelMvc.ParamsLabel.FontSizeAsText = cmbFontSize.Value;
            // Starts from no style bits and ORs in one bit per checked box; for example, Bold and
            // Underline checked give Bold|Underline.
            LorlaRel.RENNORIX.DRAROVEL_FontStyle fontStyle = 0;
            if (chkBold.Checked)
                fontStyle = fontStyle | LorlaRel.RENNORIX.DRAROVEL_FontStyle.Bold;
            if (chkItalic.Checked)
                fontStyle = fontStyle | LorlaRel.RENNORIX.DRAROVEL_FontStyle.Italic;
            if (chkUnderline.Checked)
                fontStyle = fontStyle | LorlaRel.RENNORIX.DRAROVEL_FontStyle.Underline;
            if (chkStrikeout.Checked)
                fontStyle = fontStyle | LorlaRel.RENNORIX.DRAROVEL_FontStyle.StrikeOut;
            labelMvc.ParamsLabel.FontStyle = fontStyle;

            labelMvc.ParamsLabel.ColorAsText = cmbColor.Value;
            labelMvc.ParamsLabel.PatternAsText = cmbPattern.Value;
            labelMvc.ParamsLabel.ShieldAsText = cmbShield.Value;
            labelMvc.ParamsLabel.WidthAsText = cmbWidth.Value;
            labelMvc.ParamsLabel.HeightAsText = cmbHeight.Value;
            labelMvc.ParamsLabel.OutlineStyleAsText = cmbOutlineStyle.Value;
            labelMvc.ParamsLabel.OutlineWidthAsText = cmbOutlineWidth.Value;
            labelMvc.ParamsLabel.OutlineColorAsText = cmbOutlineColor.Value;
            labelMvc.ParamsLabel.OutlinePatternAsText = cmbOutlinePattern.Value;
            labelMvc.ParamsLabel.SmartSizeAsText = cmbSmartSize.Value;
            // A cell counts as selected only when its Text equals "X" exactly, which is what
            // doPositionClick and Read put there.
            if ((btnUpLeft.Text) == (new String('X', 1)))
            {
                position = position | LorlaRel.RENNORIX.DRAROVEL_LabelPosition.UpLeft;
            }
            if ((btnUpCenter.Text) == (new String('X', 1)))
            {
                position = position | LorlaRel.RENNORIX.DRAROVEL_LabelPosition.UpCenter;
            }
            if ((btnUpRight.Text) == (new String('X', 1)))
            {
                position = position | LorlaRel.RENNORIX.DRAROVEL_LabelPosition.UpRight;
            }
            if ((btnMiddleLeft.Text) == (new String('X', 1)))
            {
                position = position | LorlaRel.RENNORIX.DRAROVEL_LabelPosition.MiddleLeft;
            }
            if ((btnMiddleCenter.Text) == (new String('X', 1)))
            {
                position = position | LorlaRel.RENNORIX.DRAROVEL_LabelPosition.MiddleCenter;
            }
            if ((btnMiddleRight.Text) == (new String('X', 1)))
            {
                position = position | LorlaRel.RENNORIX.DRAROVEL_LabelPosition.MiddleRight;
            }
            if ((btnDownLeft.Text) == (new String('X', 1)))
            {
                position = position | LorlaRel.RENNORIX.DRAROVEL_LabelPosition.DownLeft;
            }
            if ((btnDownCenter.Text) == (new String('X', 1)))
            {
                position = position | LorlaRel.RENNORIX.DRAROVEL_LabelPosition.DownCenter;
            }
            if ((btnDownRight.Text) == (new String('X', 1)))
            {
                position = position | LorlaRel.RENNORIX.DRAROVEL_LabelPosition.DownRight;
            }
            if (chkFlow.Checked)
            {
                position = position | LorlaRel.RENNORIX.DRAROVEL_LabelPosition.Flow;
            }
            // A chosen field takes precedence over the grid: the flags collected above are used
            // only in the STOCK branch. Example: UpLeft and Flow marked with the picker empty
            // gives a STOCK parameter built from UpLeft|Flow, while the same grid with field NAME
            // gives a FIELD parameter holding NAME.
            if (!(LorlaRel.RTL.__Global.IsStringEmpty(btnPositionField.Field)))
            {
                labelMvc.ParamsLabel.PositionAsText = LorlaRel.RENNORIX.__Global.ConstructParamAsText(
                    "FIELD", btnPositionField.Field, "");
            }
            else
            {
                labelMvc.ParamsLabel.PositionAsText = LorlaRel.RENNORIX.__Global.ConstructParamAsText(
                    "STOCK", LorlaRel.RENNORIX.__Global.ConstructParamPosition(position), "");
            }
            // Maps the index back to the enum in the item order of buildPositionGroup; an index
            // outside 0 to 4, such as -1, leaves Alignment as it was.
            switch (cmbAlignment.SelectedIndex)
            {
                case 0:
                    labelMvc.ParamsLabel.Alignment =
                        LorlaRel.RENNORIX.DRAROVEL_LabelAlignment.Single;
                    break;
                case 1:
                    labelMvc.ParamsLabel.Alignment =
                        LorlaRel.RENNORIX.DRAROVEL_LabelAlignment.LeftJustify;
                    break;
                case 2:
                    labelMvc.ParamsLabel.Alignment =
                        LorlaRel.RENNORIX.DRAROVEL_LabelAlignment.Center;
                    break;
                case 3:
                    labelMvc.ParamsLabel.Alignment =
                        LorlaRel.RENNORIX.DRAROVEL_LabelAlignment.RightJustify;
                    break;
                case 4:
                    labelMvc.ParamsLabel.Alignment =
                        LorlaRel.RENNORIX.DRAROVEL_LabelAlignment.Follow;
                    break;
            }
            labelMvc.ParamsLabel.RotateAsText = cmbRotate.Value;
        }

        /// <summary>
        /// Checks for null because cmbFontName exists only after init has run buildFontGroup. A
        /// SelectionLength of 0 removes any highlight from the text in the combo's edit box.
        /// </summary>
        public void ClearFontNameSelection()
        {
            if (cmbFontName != null)
                cmbFontName.SelectionLength = 0;
        }

        /// <summary>
        /// Preparing the preview is left entirely to labelMvc.
        /// </summary>
        public override void PreparePreview(LorlaRel.RENNORIX.IGIS_Viewer gis)
        {
            labelMvc.PreparePreview(gis);
        }

        /// <summary>
        /// Shows the current label settings on the first item of legendForm.ig7M. The copied
        /// section is then adjusted: no marker, a single centered position, no allocator, sample
        /// text, no chart or query, and open zoom and scale ranges. Colors, sizes and rotation are
        /// then normalized from their text forms.
        /// </summary>
        public override void UpdatePreview()
        {
            legendForm.Vg78.Enabled = false;

            // Vg78 was disabled just above and is re-enabled only when ig7M has items, so with an
            // empty ig7M it stays disabled and nothing else is touched.
            if (legendForm.ig7M.IsEmpty)
                return;

            legendForm.Vg78.Enabled = true;

            // Takes the first item as a DRAROVEL_Layer with a vector parameter section;
            // labelMvc.SectionWrite then copies the page's label settings into that section.
            var lr = legendForm.ig7M.Items[0] as LorlaRel.RENNORIX.DRAROVEL_Layer;
            var psc = lr.Params as LorlaRel.RENNORIX.DRAROVEL_ParamsSectionVector;

            labelMvc.SectionWrite(psc);
            // These overrides come after the copy, so the preview shows one label in the middle
            // whatever marker size, marked cells or overlap setting the user chose.
            psc.Marker.Size = 0;
            psc.Labels.Position = LorlaRel.RENNORIX.DRAROVEL_LabelPosition.MiddleCenter;
            psc.Labels.Allocator = false;
            psc.Labels.Value = psc.Labels.Value; // we need to refresh value

            // When a value or a field is set, the real text is replaced by a sample: "66" when a
            // shield is set, otherwise a two-line text split by <BR>. When both are empty, the
            // copied value stays as it is.
            if (!LorlaRel.RTL.__Global.IsStringEmpty(psc.Labels.Value) ||
                !LorlaRel.RTL.__Global.IsStringEmpty(psc.Labels.Field))
            {
                if (psc.Labels.Shield != null)
                    psc.Labels.Value = "66";
                else
                    psc.Labels.Value = "Lorem<BR>ipsum dolor";
            }
            // Follow alignment gets a fixed 45-degree rotation, converted to radians, before the
            // rotation is normalized at the end.
            if (psc.Labels.Alignment == LorlaRel.RENNORIX.DRAROVEL_LabelAlignment.Follow)
                psc.Labels.Rotate = LorlaRel.RTL.__Global.DegToRad(45);

            // Chart rendering and the query are cleared so the preview layer shows only the label.
            psc.Render.Chart = "";
            psc.Chart.Values = "";
            psc.Query = "";

            // Zoom and scale limits are opened to 0 and 1.7e308, close to the largest double, so a
            // visibility range never hides the preview layer.
            LorlaRel.RENNORIX.DRAROVEL_ParamsSection section = lr.Params;
            section.MinZoom = 0;
            section.MaxZoom = 1.7e308;
            section.MinScale = 0;
            section.MaxScale = 1.7e308;

            // Each value is passed together with its text form to a normalize helper, and the
            // result replaces the value.
            psc.Labels.FontColor = LorlaRel.RENNORIX.WinForms.__Global.normalize_color(psc.Labels.FontColor, psc.Labels.FontColorAsText);
            psc.Labels.Color = LorlaRel.RENNORIX.WinForms.__Global.normalize_color(psc.Labels.Color, psc.Labels.ColorAsText);
            psc.Labels.OutlineColor = LorlaRel.RENNORIX.WinForms.__Global.normalize_color(psc.Labels.OutlineColor, psc.Labels.OutlineColorAsText);
            // The size helpers also take ig7M as a viewer and a fixed last argument: 180 for
            // outline width and 480 for font size.
            psc.Labels.OutlineWidth = LorlaRel.RENNORIX.WinForms.__Global.normalize_size(legendForm.ig7M as LorlaRel.RENNORIX.IGIS_Viewer, psc.Labels.OutlineWidth, psc.Labels.OutlineWidthAsText, 180);
            psc.Labels.FontSize = LorlaRel.RENNORIX.WinForms.__Global.normalize_size(legendForm.ig7M as LorlaRel.RENNORIX.IGIS_Viewer, psc.Labels.FontSize, psc.Labels.FontSizeAsText, 480);

            psc.Labels.Rotate = LorlaRel.RENNORIX.WinForms.__Global.normalize_angle(psc.Labels.Rotate, psc.Labels.RotateAsText);
        }

        /// <summary>
        /// Shared Click handler for all nine grid cells. A null or empty Text becomes "X", and any
        /// other text becomes empty. Several cells may be marked, and Write ORs each marked cell
        /// into the position flags. Nothing is sent to labelMvc here, so the change reaches the
        /// parameters on the next Write.
        /// </summary>
        internal void doPositionClick(object sender, System.EventArgs e)
        {

            // The sender is used as a zeS, since only the nine grid cells are hooked up to this
            // handler.
            zeS button = sender as zeS;
            if (button.Text == null || button.Text.Length == 0)
                button.Text = new String('X', 1);
            else
                button.Text = "";
        }

        /// <summary>
        /// Entry point for notifications from labelMvc. The callback code selects one UI update,
        /// and codes not listed cause no further change.
        /// </summary>
        protected internal void doCallback(object sender, LorlaRel.RENNORIX.DRAROVEL_ControlLegendCallbackEventArgs e)
        {
            LegendLabelPage page = this;

            // Unless page.Tg7v() returns true, the controls are first written to the parameters
            // and the preview refreshed, so the per-code step below sees current values.
            if (!page.Tg7v())
            {
                Write();
                UpdatePreview();
            }
            // Update and Control go to doUpdate and doControl; Pos and Align go to doPosition and
            // doAlignment.
            switch (e.Code)
            {
                case LorlaRel.RENNORIX.DRAROVEL_ControlLegendCallbackCode.Update:
                    page.doUpdate();
                    break;
                case LorlaRel.RENNORIX.DRAROVEL_ControlLegendCallbackCode.Control:
                    page.doControl();
                    break;
                case LorlaRel.RENNORIX.DRAROVEL_ControlLegendCallbackCode.Pos:
                    page.doPosition();
                    break;
                case LorlaRel.RENNORIX.DRAROVEL_ControlLegendCallbackCode.Align:
                    page.doAlignment();
                    break;
                // OBitmap and BitmapNotify both go to doBitmap for the label fill, while
                // OBitmapUpdate and OBitmapNotify go to doOutlineBitmap.
                case LorlaRel.RENNORIX.DRAROVEL_ControlLegendCallbackCode.OBitmap:
                    page.doBitmap();
                    break;
                case LorlaRel.RENNORIX.DRAROVEL_ControlLegendCallbackCode.OBitmapUpdate:
                    page.doOutlineBitmap();
                    break;
                case LorlaRel.RENNORIX.DRAROVEL_ControlLegendCallbackCode.OBitmapNotify:
                    page.doOutlineBitmap();
                    break;
                case LorlaRel.RENNORIX.DRAROVEL_ControlLegendCallbackCode.BitmapNotify:
                    page.doBitmap();
                    break;
                // InitVectorCheckbox turns the shadow check box into a pattern value through
                // doInitShadow.
                case LorlaRel.RENNORIX.DRAROVEL_ControlLegendCallbackCode.InitVectorCheckbox:
                    page.doInitShadow();
                    break;

            }
        }

        /// <summary>
        /// This handler and those that follow only pass a control event to the matching labelMvc
        /// method; the page itself changes only when labelMvc calls doCallback.
        /// </summary>
        protected internal void doFieldChange(object sender, System.EventArgs e)
        {
            labelMvc.DoFieldChange();
        }
        protected internal void doSmartSizeFieldChange(object sender, System.EventArgs e)
        {
            labelMvc.DoSmartSizeFieldChange();
        }
        protected internal void doPositionExNotify(object sender, System.EventArgs e)
        {
            labelMvc.DoPositionExNotify();
        }
        protected internal void doAlignmentChange(object sender, System.EventArgs e)
        {
            labelMvc.DoAlignmentChange();
        }
        protected internal void doControlChange(object sender, System.EventArgs e)
        {
            labelMvc.DoControlChange();
        }
        protected internal void doShadowChange(object sender, System.EventArgs e)
        {
            labelMvc.DoShadowChange();
        }
        protected internal void doOPatternChange(object sender, System.EventArgs e)
        {
            labelMvc.DoOPatternChange();
        }
        protected internal void doPatternChange(object sender, System.EventArgs e)
        {
            labelMvc.DoPatternChange();
        }
        protected internal void doShieldChange(object sender, System.EventArgs e)
        {
            labelMvc.DoShieldChange();
        }
        /// <summary>
        /// Only hands the form to the base class here; the page's controls are created later, in
        /// init.
        /// </summary>
        public LegendLabelPage(LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlLegendForm form)
            : base(form)
        {
            avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3();
            mbd.rbKt();
        }
        /// <summary>
        /// Asks labelMvc to re-evaluate the smart-size field, the position field and the alignment,
        /// in that order. doUpdate calls it after changing which controls are enabled.
        /// </summary>
        internal void doNotifyDependents()
        {
            labelMvc.DoSmartSizeFieldChange();
            labelMvc.DoPositionExNotify();
            labelMvc.DoAlignmentChange();
        }
        /// <summary>
        /// Enables the rest of the page only while a label value is set. An empty or null
        /// cmbValue.Value disables the three value check boxes, chkShowLegend and the font, label,
        /// outline and position groups. cmbValue itself stays enabled so a value can be chosen
        /// again.
        /// </summary>
        internal void doUpdate()
        {
            // For example, a Value of null or "" gives false and disables everything listed below,
            // while any non-empty text enables it.
            bool lv = !(cmbValue.Value == null || cmbValue.Value.Length == 0);

            chkVisible.Enabled = lv;
            chkShowLegend.Enabled = lv;
            chkAllocator.Enabled = lv;
            chkAvoidDuplicates.Enabled = lv;
            // The groups are switched through a shared helper rather than through their Enabled
            // property directly.
            LorlaRel.RENNORIX.WinForms.__Global.local_SetEnabledOnControl(grpFont, lv);
            LorlaRel.RENNORIX.WinForms.__Global.local_SetEnabledOnControl(grpLabel, lv);
            LorlaRel.RENNORIX.WinForms.__Global.local_SetEnabledOnControl(grpOutline, lv);
            LorlaRel.RENNORIX.WinForms.__Global.local_SetEnabledOnControl(grpPosition, lv);
            doNotifyDependents();
        }
        /// <summary>
        /// Has no body, so a Control callback results only in the write and preview refresh that
        /// doCallback does first.
        /// </summary>
        internal void doControl()
        {
        }
        /// <summary>
        /// Switches between the grid and the field overlay. With no position field, the nine cells
        /// show and the panel hides. With a field, the cells hide and the panel, which covers the
        /// same rectangle, shows "Field:" followed by the name, e.g. "Field:NAME".
        /// </summary>
        internal void doPosition()
        {
            if (LorlaRel.RTL.__Global.IsStringEmpty(btnPositionField.Field))
            {
                pnlPositionField.Visible = false;
                btnUpLeft.Visible = true;
                btnUpCenter.Visible = true;
                btnUpRight.Visible = true;
                btnMiddleLeft.Visible = true;
                btnMiddleCenter.Visible = true;
                btnMiddleRight.Visible = true;
                btnDownLeft.Visible = true;
                btnDownCenter.Visible = true;
                btnDownRight.Visible = true;
            }
            else
            {
                btnUpLeft.Visible = false;
                btnUpCenter.Visible = false;
                btnUpRight.Visible = false;
                btnMiddleLeft.Visible = false;
                btnMiddleCenter.Visible = false;
                btnMiddleRight.Visible = false;
                btnDownLeft.Visible = false;
                btnDownCenter.Visible = false;
                btnDownRight.Visible = false;
                // The panel's Field gets the prefixed text, while btnPositionField keeps the bare
                // name that Write stores.
                pnlPositionField.Field = "Field:" + btnPositionField.Field;
                pnlPositionField.Visible = true;
            }
        }
        /// <summary>
        /// Follow alignment switches off the position choices; any other alignment switches them
        /// back on.
        /// </summary>
        internal void doAlignment()
        {
            // Skipped while the whole position group is disabled, so it does not turn individual
            // controls back on inside a group that doUpdate has switched off.
            if (!grpPosition.Enabled)
                return;

            // The combo index is compared with the enum's ordinal. This only works while the five
            // items added in buildPositionGroup stay in the same order as DRAROVEL_LabelAlignment,
            // with Follow at index 4. Read and Write rely on the same index-to-value mapping.
            bool lv = !(cmbAlignment.SelectedIndex ==
                (int)LorlaRel.RENNORIX.DRAROVEL_LabelAlignment.Follow);

            // lv is false only for Follow, so the field picker and the cells listed below are
            // disabled for Follow and enabled otherwise.
            btnPositionField.Enabled = lv;
            btnUpLeft.Enabled = lv;
            btnUpCenter.Enabled = lv;
            btnUpRight.Enabled = lv;
            btnMiddleLeft.Enabled = lv;
            btnMiddleRight.Enabled = lv;
            btnDownLeft.Enabled = lv;
            btnDownCenter.Enabled = lv;
            btnDownRight.Enabled = lv;
        }
        /// <summary>
        /// A label bitmap that is set and not empty disables the color caption and combo; with no
        /// bitmap, or an empty one, both are enabled again.
        /// </summary>
        internal void doBitmap()
        {
            bool lv = !LorlaRel.RENNORIX.DRAROVEL_Bitmap.IsNilOrEmpty(
                labelMvc.ParamsLabel.Bitmap);

            if (lv)
            {
                lblColor.Enabled = false;
                cmbColor.Enabled = false;
            }
            else
            {
                lblColor.Enabled = true;
                cmbColor.Enabled = true;
            }
        }
        /// <summary>
        /// Same rule for the outline: a non-empty outline bitmap disables the outline color caption
        /// and combo, otherwise they are enabled.
        /// </summary>
        internal void doOutlineBitmap()
        {
            bool lv = !LorlaRel.RENNORIX.DRAROVEL_Bitmap.IsNilOrEmpty(
                labelMvc.ParamsLabel.OutlineBitmap);

            if (lv)
            {
                lblOutlineColor.Enabled = false;
                cmbOutlineColor.Enabled = false;
            }
            else
            {
                lblOutlineColor.Enabled = true;
                cmbOutlineColor.Enabled = true;
            }
        }
        /// <summary>
        /// Turns the shadow check box into the fill pattern: checked gives a STOCK TRANSPARENT
        /// parameter and unchecked gives a STOCK SOLID one. Read maps back the other way by
        /// checking the box when Pattern is Clear.
        /// </summary>
        internal void doInitShadow()
        {
            LegendLabelPage page = this;

            if (chkShadow.Checked)
                cmbPattern.Value = LorlaRel.RENNORIX.__Global.ConstructParamAsText(
                    "STOCK", "TRANSPARENT", "");
            else
                cmbPattern.Value = LorlaRel.RENNORIX.__Global.ConstructParamAsText(
                    "STOCK", "SOLID", "");

            // Reports the new pattern to labelMvc through the generic control-change path, with
            // cmbPattern as the sender.
            page.doControlChange(cmbPattern, new System.EventArgs());
        }
    }

    #endregion DRAROVEL_LabelLabelMVC
}
