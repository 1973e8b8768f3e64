/*
 * Builds and drives a legend settings page for area styling. It lays out an Area group, an Outline
 * group and a show-in-legend check box on the inherited Panel, then moves values between those
 * controls and the ParamsArea of a DRAROVEL_ControlLegendFormMVC_Area model. init fetches the
 * model, registers doCallback as its callback and creates the three blocks in a fixed order,
 * because each block is positioned from the bottom of the one before. Read copies the model's text
 * values into the controls and then has the model re-evaluate its dependent state, and Write
 * copies them back. Control change events go to model methods, and doCallback answers model
 * callbacks by writing, rebuilding the preview layer and enabling or disabling controls by the
 * selected symbol kind.
 */
namespace Internal {
    using LorlaRel.RENNORIX;
    using LorlaRel.RENNORIX.WinForms;

    /// <summary>
    /// The constructor only passes the legend form to ceZ. The control fields below stay null until
    /// init creates them, so Read, Write and the handlers depend on init having run.
    /// </summary>
    internal class UDq : ceZ {
    /// <summary>
    /// This is the model that every handler shares. It is assigned in init, so fget_HasPreview,
    /// Read, Write and the event forwarders all need init to have been called first.
    /// </summary>
    private LorlaRel.RENNORIX.DRAROVEL_ControlLegendFormMVC_Area areaModel;

    /// <summary>
    /// Created by createLegendCheckBox after both groups exist. Read and Write pair it with
    /// ParamsArea.ShowLegend.
    /// </summary>
    private System.Windows.Forms.CheckBox chkShowLegend;

    private System.Windows.Forms.GroupBox grpArea;

    private System.Windows.Forms.GroupBox grpOutline;

    private System.Windows.Forms.Label lblPattern;

    private System.Windows.Forms.Label lblColor;

    private LorlaRel.RENNORIX.WinForms.DRAROVEL_PatternComboBox cmbPattern;

    private LorlaRel.RENNORIX.WinForms.DRAROVEL_ColorComboBox cmbColor;

    private System.Windows.Forms.Label lblSymbolGap;

    private System.Windows.Forms.Label lblSymbolRotate;

    private LorlaRel.RENNORIX.WinForms.DRAROVEL_SizeComboBox cmbSymbolGap;

    private LorlaRel.RENNORIX.WinForms.DRAROVEL_RotationComboBox cmbSymbolRotate;

    private System.Windows.Forms.Label lblSymbolSize;

    private LorlaRel.RENNORIX.WinForms.DRAROVEL_SizeComboBox cmbSymbolSize;

    private System.Windows.Forms.Label lblOutlineStyle;

    private LorlaRel.RENNORIX.WinForms.DRAROVEL_PenStyleComboBox cmbOutlineStyle;

    private System.Windows.Forms.Label lblOutlineColor;

    private LorlaRel.RENNORIX.WinForms.DRAROVEL_ColorComboBox cmbOutlineColor;

    private System.Windows.Forms.Label lblOutlineWidth;

    private LorlaRel.RENNORIX.WinForms.DRAROVEL_SizeComboBox cmbOutlineWidth;

    private System.Windows.Forms.Label lblOutlinePattern;

    private LorlaRel.RENNORIX.WinForms.DRAROVEL_PatternComboBox cmbOutlinePattern;

    private System.Windows.Forms.Label lblOutlineSymbolGap;

    private LorlaRel.RENNORIX.WinForms.DRAROVEL_SizeComboBox cmbOutlineSymbolGap;

    private System.Windows.Forms.Label lblOutlineSymbolRotate;

    private LorlaRel.RENNORIX.WinForms.DRAROVEL_RotationComboBox cmbOutlineSymbolRotate;

    private System.Windows.Forms.Label lblSmartSize;

    private LorlaRel.RENNORIX.WinForms.DRAROVEL_SizeComboBox cmbSmartSize;

    /// <summary>
    /// Reports the model's HasPreview flag unchanged and adds no condition of its own.
    /// </summary>
    protected internal override bool fget_HasPreview() {
        var
        retResult = areaModel.HasPreview;

        return retResult;
    }

    /// <summary>
    /// Places the show-in-legend check box under the Outline group. It must run after
    /// createOutlineGroup has set grpOutline's Top and final Height.
    /// </summary>
    internal void createLegendCheckBox() {
        System.Windows.Forms.RightToLeft rightToLeft = EgxM.RightToLeft;
        chkShowLegend = new System.Windows.Forms.CheckBox();
        this.Panel.Controls.Add(chkShowLegend);
        // The offset here is a plain 8 below the group's bottom edge, whereas the other offsets on
        // this page go through kg7U.
        chkShowLegend.Top = grpOutline.Top + grpOutline.Height + 8;
        chkShowLegend.Text = LorlaRel.RENNORIX.__Global._rsrc(global::LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_INCLUDEINLEGEND);
        // The size is taken from PreferredSize after the text is set, so the box fits the
        // localized caption.
        chkShowLegend.Size = chkShowLegend.PreferredSize;
        LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rightToLeft, null, chkShowLegend, this.kg7U(16), this.kg7U(182));

        // The box is anchored to the top and to the right edge in right-to-left layout, otherwise
        // to the left edge. This keeps it at the same side when the panel resizes.
        if (rightToLeft == System.Windows.Forms.RightToLeft.Yes) {
            chkShowLegend.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
        }
        else {
            chkShowLegend.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
        }
    }

    /// <summary>
    /// Lays out the Area group as label rows above combo rows, in columns at kg7U(16), kg7U(136)
    /// and kg7U(256), with each combo kg7U(107) wide. A running top moves down by a label height
    /// plus kg7U(2), then by a combo height plus kg7U(16). If kg7U returned its argument, labels
    /// were 13 high and combos 21, the rows start at 24, 39, 76, 91, 128 and 143, and the group
    /// ends at 180.
    /// </summary>
    internal void createAreaGroup() {
        int top;

        System.Windows.Forms.RightToLeft rightToLeft = EgxM.RightToLeft;
        grpArea = new System.Windows.Forms.GroupBox();
        this.Panel.Controls.Add(grpArea);
        grpArea.Top = this.kg7U(4);
        // This is a temporary height. It is replaced at the end by the accumulated top once every
        // row is placed.
        grpArea.Height = this.kg7U(512);
        LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rightToLeft, null, grpArea, this.kg7U(8), this.kg7U(380));

        if (rightToLeft == System.Windows.Forms.RightToLeft.Yes) {
            grpArea.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
        }
        else {
            grpArea.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
        }

        grpArea.Text = LorlaRel.RENNORIX.__Global._rsrc(global::LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_TAB_AREA);
        lblPattern = new System.Windows.Forms.Label();
        lblColor = new System.Windows.Forms.Label();
        cmbPattern = new LorlaRel.RENNORIX.WinForms.DRAROVEL_PatternComboBox();
        cmbColor = new LorlaRel.RENNORIX.WinForms.DRAROVEL_ColorComboBox();
        lblSymbolSize = new System.Windows.Forms.Label();
        lblSymbolGap = new System.Windows.Forms.Label();
        lblSymbolRotate = new System.Windows.Forms.Label();
        cmbSymbolSize = new LorlaRel.RENNORIX.WinForms.DRAROVEL_SizeComboBox();
        cmbSymbolGap = new LorlaRel.RENNORIX.WinForms.DRAROVEL_SizeComboBox();
        cmbSymbolRotate = new LorlaRel.RENNORIX.WinForms.DRAROVEL_RotationComboBox();
        lblSmartSize = new System.Windows.Forms.Label();
        cmbSmartSize = new LorlaRel.RENNORIX.WinForms.DRAROVEL_SizeComboBox();
        // Layout is suspended while the children are added and positioned. ResumeLayout(false)
        // later resumes it without forcing an immediate layout pass.
        grpArea.SuspendLayout();
        grpArea.Controls.Add(lblPattern);
        grpArea.Controls.Add(lblColor);
        grpArea.Controls.Add(cmbPattern);
        grpArea.Controls.Add(cmbColor);
        grpArea.Controls.Add(lblSymbolSize);
        grpArea.Controls.Add(lblSymbolGap);
        grpArea.Controls.Add(lblSymbolRotate);
        grpArea.Controls.Add(cmbSymbolSize);
        grpArea.Controls.Add(cmbSymbolGap);
        grpArea.Controls.Add(cmbSymbolRotate);
        grpArea.Controls.Add(lblSmartSize);
        grpArea.Controls.Add(cmbSmartSize);
        top = this.kg7U(24);
        lblPattern.Top = top;
        lblPattern.Text = LorlaRel.RENNORIX.__Global._rsrc(global::LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_PATTERN);
        lblPattern.Size = lblPattern.PreferredSize;
        LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rightToLeft, null, lblPattern, this.kg7U(16), lblPattern.Width);
        lblColor.Top = top;
        lblColor.Text = LorlaRel.RENNORIX.__Global._rsrc(global::LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_COLOR);
        lblColor.Size = lblColor.PreferredSize;
        LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rightToLeft, null, lblColor, this.kg7U(136), lblColor.Width);
        // Only one label's height is used to advance each row, so all labels in a row are expected
        // to share that height.
        top = top + lblColor.Height + this.kg7U(2);
        cmbPattern.Top = top;
        LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rightToLeft, null, cmbPattern, this.kg7U(16), this.kg7U(107));
        cmbPattern.Fill(true);
        // A pattern change goes to doPatternChange, which asks the model to re-evaluate the fill
        // pattern. The vgxi and xgxN handlers are shared with the outline combos.
        cmbPattern.SelectedIndexChanged += doPatternChange;
        cmbPattern.CustomEvent += vgxi;
        cmbPattern.GetBitmapEvent += xgxN;
        cmbColor.Top = top;
        LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rightToLeft, null, cmbColor, this.kg7U(136), this.kg7U(107));
        cmbColor.Fill(true, true);
        cmbColor.SelectedIndexChanged += doControlChange;
        cmbColor.CustomEvent += mgxW;
        top = top + cmbColor.Height + this.kg7U(16);
        lblSymbolSize.Top = top;
        lblSymbolSize.Text = LorlaRel.RENNORIX.__Global._rsrc(global::LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_SYMBOLSIZE);
        lblSymbolSize.Size = lblSymbolSize.PreferredSize;
        LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rightToLeft, null, lblSymbolSize, this.kg7U(16), lblSymbolSize.Width);
        lblSymbolGap.Top = top;
        lblSymbolGap.Text = LorlaRel.RENNORIX.__Global._rsrc(global::LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_SYMBOLGAP);
        lblSymbolGap.Size = lblSymbolGap.PreferredSize;
        LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rightToLeft, null, lblSymbolGap, this.kg7U(136), lblSymbolGap.Width);
        lblSymbolRotate.Top = top;
        lblSymbolRotate.Text = LorlaRel.RENNORIX.__Global._rsrc(global::LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_SYMBOLROTATE);
        lblSymbolRotate.Size = lblSymbolRotate.PreferredSize;
        LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rightToLeft, null, lblSymbolRotate, this.kg7U(256), lblSymbolRotate.Width);
        top = top + lblSymbolSize.Height + this.kg7U(2);
        cmbSymbolSize.Top = top;
        LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rightToLeft, null, cmbSymbolSize, this.kg7U(16), this.kg7U(107));
        // The symbol size, symbol gap, smart size and outline width combos share one type but
        // receive different Fill flag sets, so their item lists can differ.
        cmbSymbolSize.Fill(true, false, false, false);
        cmbSymbolSize.SelectedIndexChanged += doControlChange;
        cmbSymbolSize.CustomEvent += Sg7O;
        cmbSymbolGap.Top = top;
        LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rightToLeft, null, cmbSymbolGap, this.kg7U(136), this.kg7U(107));
        cmbSymbolGap.Fill(false, false, false, false);
        cmbSymbolGap.SelectedIndexChanged += doControlChange;
        cmbSymbolGap.CustomEvent += Sg7O;
        cmbSymbolRotate.Top = top;
        LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rightToLeft, null, cmbSymbolRotate, this.kg7U(256), this.kg7U(107));
        cmbSymbolRotate.Fill(true);
        cmbSymbolRotate.SelectedIndexChanged += doControlChange;
        cmbSymbolRotate.CustomEvent += Sgxd;
        top = top + cmbSymbolSize.Height + this.kg7U(16);
        lblSmartSize.Top = top;
        lblSmartSize.Text = LorlaRel.RENNORIX.__Global._rsrc(global::LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_SMART_SIZE);
        lblSmartSize.Size = lblSmartSize.PreferredSize;
        LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rightToLeft, null, lblSmartSize, this.kg7U(16), lblSmartSize.Width);
        top = top + lblSmartSize.Height + this.kg7U(2);
        cmbSmartSize.Top = top;
        LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rightToLeft, null, cmbSmartSize, this.kg7U(16), this.kg7U(107));
        cmbSmartSize.Fill(false, false, true, false);
        // Smart size is the only area combo routed to doSmartSizeFieldChange rather than
        // doControlChange.
        cmbSmartSize.SelectedIndexChanged += doSmartSizeFieldChange;
        cmbSmartSize.CustomEvent += Sg7O;
        grpArea.ResumeLayout(false);
        top = top + cmbSmartSize.Height + this.kg7U(16);
        // The group height becomes the final top, kg7U(16) below the smart size combo.
        // createOutlineGroup reads this height to place its own group.
        grpArea.Height = top;
    }

    /// <summary>
    /// Uses the same row layout as createAreaGroup. The first row holds style, color and pattern,
    /// the second holds width, symbol gap and rotation, and there is no third row. It must run
    /// after createAreaGroup, because its Top is grpArea's bottom plus kg7U(8).
    /// </summary>
    internal void createOutlineGroup() {
        int top;

        System.Windows.Forms.RightToLeft rightToLeft = EgxM.RightToLeft;
        grpOutline = new System.Windows.Forms.GroupBox();
        this.Panel.Controls.Add(grpOutline);
        grpOutline.Top = grpArea.Top + grpArea.Height + this.kg7U(8);
        grpOutline.Height = this.kg7U(512);
        LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rightToLeft, null, grpOutline, this.kg7U(8), this.kg7U(380));

        if (rightToLeft == System.Windows.Forms.RightToLeft.Yes) {
            grpOutline.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
        }
        else {
            grpOutline.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
        }

        grpOutline.Text = LorlaRel.RENNORIX.__Global._rsrc(global::LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_TAB_OUTLINE);
        lblOutlineStyle = new System.Windows.Forms.Label();
        lblOutlineColor = new System.Windows.Forms.Label();
        lblOutlinePattern = new System.Windows.Forms.Label();
        cmbOutlineStyle = new LorlaRel.RENNORIX.WinForms.DRAROVEL_PenStyleComboBox();
        cmbOutlineColor = new LorlaRel.RENNORIX.WinForms.DRAROVEL_ColorComboBox();
        cmbOutlinePattern = new LorlaRel.RENNORIX.WinForms.DRAROVEL_PatternComboBox();
        lblOutlineWidth = new System.Windows.Forms.Label();
        lblOutlineSymbolGap = new System.Windows.Forms.Label();
        lblOutlineSymbolRotate = new System.Windows.Forms.Label();
        cmbOutlineWidth = new LorlaRel.RENNORIX.WinForms.DRAROVEL_SizeComboBox();
        cmbOutlineSymbolGap = new LorlaRel.RENNORIX.WinForms.DRAROVEL_SizeComboBox();
        cmbOutlineSymbolRotate = new LorlaRel.RENNORIX.WinForms.DRAROVEL_RotationComboBox();
        grpOutline.SuspendLayout();
        grpOutline.Controls.Add(lblOutlineStyle);
        grpOutline.Controls.Add(lblOutlineColor);
        grpOutline.Controls.Add(lblOutlinePattern);
        grpOutline.Controls.Add(cmbOutlineStyle);
        grpOutline.Controls.Add(cmbOutlineColor);
        grpOutline.Controls.Add(cmbOutlinePattern);
        grpOutline.Controls.Add(lblOutlineWidth);
        grpOutline.Controls.Add(lblOutlineSymbolGap);
        grpOutline.Controls.Add(lblOutlineSymbolRotate);
        grpOutline.Controls.Add(cmbOutlineWidth);
        grpOutline.Controls.Add(cmbOutlineSymbolGap);
        grpOutline.Controls.Add(cmbOutlineSymbolRotate);
        top = this.kg7U(24);
        lblOutlineStyle.Top = top;
        lblOutlineStyle.Text = LorlaRel.RENNORIX.__Global._rsrc(global::LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_STYLE);
        lblOutlineStyle.Size = lblOutlineStyle.PreferredSize;
        LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rightToLeft, null, lblOutlineStyle, this.kg7U(16), lblOutlineStyle.Width);
        lblOutlineColor.Top = top;
        lblOutlineColor.Text = LorlaRel.RENNORIX.__Global._rsrc(global::LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_COLOR);
        lblOutlineColor.Size = lblOutlineColor.PreferredSize;
        LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rightToLeft, null, lblOutlineColor, this.kg7U(136), lblOutlineColor.Width);
        lblOutlinePattern.Top = top;
        lblOutlinePattern.Text = LorlaRel.RENNORIX.__Global._rsrc(global::LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_PATTERN);
        lblOutlinePattern.Size = lblOutlinePattern.PreferredSize;
        LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rightToLeft, null, lblOutlinePattern, this.kg7U(256), lblOutlinePattern.Width);
        top = top + lblOutlineStyle.Height + this.kg7U(2);
        cmbOutlineStyle.Top = top;
        LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rightToLeft, null, cmbOutlineStyle, this.kg7U(16), this.kg7U(107));
        cmbOutlineStyle.Fill(true);
        // Both the style combo and the outline pattern combo route to doOutlinePatternChange, so
        // either selection makes the model re-evaluate the outline pattern. The style combo gets
        // its bitmaps from QgxA, and the pattern combo gets them from xgxN, as the area pattern
        // combo does.
        cmbOutlineStyle.SelectedIndexChanged += doOutlinePatternChange;
        cmbOutlineStyle.CustomEvent += vgxi;
        cmbOutlineStyle.GetBitmapEvent += QgxA;
        cmbOutlineColor.Top = top;
        LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rightToLeft, null, cmbOutlineColor, this.kg7U(136), this.kg7U(107));
        cmbOutlineColor.Fill(true, true);
        cmbOutlineColor.SelectedIndexChanged += doControlChange;
        cmbOutlineColor.CustomEvent += mgxW;
        cmbOutlinePattern.Top = top;
        LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rightToLeft, null, cmbOutlinePattern, this.kg7U(256), this.kg7U(107));
        cmbOutlinePattern.Fill(false);
        cmbOutlinePattern.SelectedIndexChanged += doOutlinePatternChange;
        cmbOutlinePattern.CustomEvent += vgxi;
        cmbOutlinePattern.GetBitmapEvent += xgxN;
        top = top + cmbOutlineStyle.Height + this.kg7U(16);
        lblOutlineWidth.Top = top;
        lblOutlineWidth.Text = LorlaRel.RENNORIX.__Global._rsrc(global::LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_WIDTH);
        lblOutlineWidth.Size = lblOutlineWidth.PreferredSize;
        LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rightToLeft, null, lblOutlineWidth, this.kg7U(16), lblOutlineWidth.Width);
        lblOutlineSymbolGap.Top = top;
        lblOutlineSymbolGap.Text = LorlaRel.RENNORIX.__Global._rsrc(global::LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_SYMBOLGAP);
        lblOutlineSymbolGap.Size = lblOutlineSymbolGap.PreferredSize;
        LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rightToLeft, null, lblOutlineSymbolGap, this.kg7U(136), lblOutlineSymbolGap.Width);
        lblOutlineSymbolRotate.Top = top;
        lblOutlineSymbolRotate.Text = LorlaRel.RENNORIX.__Global._rsrc(global::LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_SYMBOLROTATE);
        lblOutlineSymbolRotate.Size = lblOutlineSymbolRotate.PreferredSize;
        LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rightToLeft, null, lblOutlineSymbolRotate, this.kg7U(256), lblOutlineSymbolRotate.Width);
        top = top + lblOutlineWidth.Height + this.kg7U(2);
        cmbOutlineWidth.Top = top;
        LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rightToLeft, null, cmbOutlineWidth, this.kg7U(16), this.kg7U(107));
        cmbOutlineWidth.Fill(false, true, true, true);
        cmbOutlineWidth.SelectedIndexChanged += doControlChange;
        cmbOutlineWidth.CustomEvent += Sg7O;
        cmbOutlineSymbolGap.Top = top;
        LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rightToLeft, null, cmbOutlineSymbolGap, this.kg7U(136), this.kg7U(107));
        cmbOutlineSymbolGap.Fill(false, false, false, false);
        cmbOutlineSymbolGap.SelectedIndexChanged += doControlChange;
        cmbOutlineSymbolGap.CustomEvent += Sg7O;
        cmbOutlineSymbolRotate.Top = top;
        LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rightToLeft, null, cmbOutlineSymbolRotate, this.kg7U(256), this.kg7U(107));
        cmbOutlineSymbolRotate.Fill(false);
        cmbOutlineSymbolRotate.SelectedIndexChanged += doControlChange;
        cmbOutlineSymbolRotate.CustomEvent += Sgxd;
        grpOutline.ResumeLayout(false);
        top = top + cmbOutlineWidth.Height + this.kg7U(16);
        // The final height is the second combo row's bottom plus kg7U(16). createLegendCheckBox
        // places the check box from it.
        grpOutline.Height = top;
    }

    /// <summary>
    /// The order of steps matters. base.init runs first, then the model is fetched and its Callback
    /// set before any control exists. The groups are created top to bottom because each Top depends
    /// on the previous block's bottom.
    /// </summary>
    protected internal override void init() {
        base.init();

        this.Ngxe(LorlaRel.RENNORIX.__Global._rsrc(global::LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PAG_AREA));
        areaModel = EgxM.ag7Q.Area;
        areaModel.Callback = doCallback;
        this.createAreaGroup();
        this.createOutlineGroup();
        this.createLegendCheckBox();
    }

    /// <summary>
    /// Loads every control from the model's ParamsArea text values. ag7L and Eg75 bracket the whole
    /// load, and Eg75 sits in finally so it runs even if an assignment or a model call throws.
    /// </summary>
    public override void Read() {
        this.ag7L();

        try {
            chkShowLegend.Checked = areaModel.ParamsArea.ShowLegend;
            cmbPattern.Value = areaModel.ParamsArea.PatternAsText;
            cmbColor.Value = areaModel.ParamsArea.ColorAsText;
            cmbSymbolGap.Value = areaModel.ParamsArea.SymbolGapAsText;
            cmbSymbolRotate.Value = areaModel.ParamsArea.SymbolRotateAsText;
            cmbSymbolSize.Value = areaModel.ParamsArea.SymbolSizeAsText;
            cmbOutlineStyle.Value = areaModel.ParamsArea.OutlineStyleAsText;
            cmbOutlineWidth.Value = areaModel.ParamsArea.OutlineWidthAsText;
            cmbOutlineColor.Value = areaModel.ParamsArea.OutlineColorAsText;
            cmbOutlinePattern.Value = areaModel.ParamsArea.OutlinePatternAsText;
            cmbOutlineSymbolGap.Value = areaModel.ParamsArea.OutlineSymbolGapAsText;
            cmbOutlineSymbolRotate.Value = areaModel.ParamsArea.OutlineSymbolRotateAsText;
            cmbSmartSize.Value = areaModel.ParamsArea.SmartSizeAsText;
            // These run after all values are set, so each re-evaluation sees the complete loaded
            // state rather than a partly filled one.
            areaModel.DoPatternChange();
            areaModel.DoOPatternChange();
            areaModel.DoSmartSizeFieldChange();
        }
        finally {
            this.Eg75();
        }
    }

    /// <summary>
    /// Mirrors Read by copying each control's text value back into ParamsArea, one property per
    /// control. It neither calls the model's Do methods nor refreshes the preview; doCallback pairs
    /// it with UpdatePreview.
    /// </summary>
    public override void Write() {
        areaModel.ParamsArea.ShowLegend = chkShowLegend.Checked;
        areaModel.ParamsArea.PatternAsText = cmbPattern.Value;
        areaModel.ParamsArea.ColorAsText = cmbColor.Value;
        areaModel.ParamsArea.SymbolGapAsText = cmbSymbolGap.Value;
        areaModel.ParamsArea.SymbolRotateAsText = cmbSymbolRotate.Value;
        areaModel.ParamsArea.SymbolSizeAsText = cmbSymbolSize.Value;
        areaModel.ParamsArea.OutlineStyleAsText = cmbOutlineStyle.Value;
        areaModel.ParamsArea.OutlineWidthAsText = cmbOutlineWidth.Value;
        areaModel.ParamsArea.OutlineColorAsText = cmbOutlineColor.Value;
        areaModel.ParamsArea.OutlinePatternAsText = cmbOutlinePattern.Value;
        areaModel.ParamsArea.OutlineSymbolGapAsText = cmbOutlineSymbolGap.Value;
        areaModel.ParamsArea.OutlineSymbolRotateAsText = cmbOutlineSymbolRotate.Value;
        areaModel.ParamsArea.SmartSizeAsText = cmbSmartSize.Value;
    }

    /// <summary>
    /// Leaves preview setup for the given viewer entirely to the model.
    /// </summary>
    public override void PreparePreview(LorlaRel.RENNORIX.IGIS_Viewer viewer) {
        areaModel.PreparePreview(viewer);
    }

    /// <summary>
    /// Rebuilds the preview layer from the current model state. The Vg78 control is disabled first,
    /// so when ig7M is empty it stays disabled and nothing else changes.
    /// </summary>
    public override void UpdatePreview() {
        EgxM.Vg78.Enabled = false;

        if (EgxM.ig7M.IsEmpty) return;

        EgxM.Vg78.Enabled = true;
        // Only the first item of ig7M is updated. Its Params are read as a vector section so that
        // the area settings can be written into them.
        var layer = EgxM.ig7M.Items[0] as LorlaRel.RENNORIX.DRAROVEL_Layer;
        var section = layer.Params as LorlaRel.RENNORIX.DRAROVEL_ParamsSectionVector;
        areaModel.SectionWrite(section);
        // Labels, chart rendering, chart values and the query are cleared, so the preview shows
        // only the area style being edited.
        section.Labels.Value = "";
        section.Labels.Field = "";
        section.Render.Chart = "";
        section.Chart.Values = "";
        section.Query = "";
        {
            var layerParams = layer.Params;
            // Zoom and scale ranges run from 0 to nearly the largest double, so no visibility
            // bound hides the preview layer.
            layerParams.MinZoom = 0;
            layerParams.MaxZoom = 1.7e+308;
            layerParams.MinScale = 0;
            layerParams.MaxScale = 1.7e+308;
        }
        // Each written value is normalized from both its stored value and its text form. Colors,
        // symbol size, outline width and rotation each go through their own helper, and the two
        // size calls pass the extra arguments 360 and 180 as given.
        section.Area.Color = LorlaRel.RENNORIX.WinForms.__Global.normalize_color(section.Area.Color, section.Area.ColorAsText);
        section.Area.OutlineColor = LorlaRel.RENNORIX.WinForms.__Global.normalize_color(section.Area.OutlineColor,
            section.Area.OutlineColorAsText);
        section.Area.SymbolSize = LorlaRel.RENNORIX.WinForms.__Global.normalize_size(EgxM.ig7M, section.Area.SymbolSize,
            section.Area.SymbolSizeAsText, 360);
        section.Area.OutlineWidth = LorlaRel.RENNORIX.WinForms.__Global.normalize_size(EgxM.ig7M, section.Area.OutlineWidth,
            section.Area.OutlineWidthAsText, 180);
        section.Area.SymbolRotate = LorlaRel.RENNORIX.WinForms.__Global.normalize_angle(section.Area.SymbolRotate,
            section.Area.SymbolRotateAsText);
    }

    /// <summary>
    /// Handles model callbacks. Unless Tg7v() returns true, the controls are first written to the
    /// model and the preview is rebuilt; the switch runs either way. Code 60 goes to
    /// handleCallback60, 100 refreshes the area pattern controls and 130 the outline ones, and any
    /// other code does nothing beyond the write and refresh.
    /// </summary>
    protected internal void doCallback(object sender, LorlaRel.RENNORIX.DRAROVEL_ControlLegendCallbackEventArgs e) {
        if (!Tg7v()) {
            Write();
            UpdatePreview();
        }

        switch (e.Code) {
            case 60:
                handleCallback60();
                break;
            case 100:
                updatePatternControls();
                break;
            case 130:
                updateOutlinePatternControls();
                break;
        }
    }

    /// <summary>
    /// Each of these forwarders passes a control event straight to the matching model method and
    /// ignores the sender and the event arguments.
    /// </summary>
    protected internal void doSmartSizeFieldChange(object sender, System.EventArgs e) {
        areaModel.DoSmartSizeFieldChange();
    }

    protected internal void doControlChange(object sender, System.EventArgs e) {
        areaModel.DoControlChange();
    }

    protected internal void doPatternChange(object sender, System.EventArgs e) {
        areaModel.DoPatternChange();
    }

    protected internal void doOutlinePatternChange(object sender, System.EventArgs e) {
        areaModel.DoOPatternChange();
    }

    /// <summary>
    ///     Create a new instance.
    /// </summary>
    /// <param name="legendForm">
    ///     ControlLegend instance
    /// </param>
    public UDq(LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlLegendForm legendForm) : base(legendForm) {
        {
            avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3();
            mbd.rbKt();
        }
    }

    internal void handleCallback60() {
    }

    /// <summary>
    /// Enables area controls by the kind of ParamsArea.Symbol, tested in priority order. Font, CGM,
    /// SVG or line-like symbols (line, extended line, hatch) enable color, gap, rotation and size,
    /// and a picture symbol enables all of them except color. With no matching symbol, a non-empty
    /// bitmap disables all four; otherwise only color stays enabled, for example with a null symbol
    /// and an empty bitmap.
    /// </summary>
    internal void updatePatternControls() {
        bool isFont;
        bool isCgm;
        bool isSvg;
        bool isPicture;
        bool isLine;
        var symbol = areaModel.ParamsArea.Symbol;
        // Each flag is false when the symbol is null, so a null symbol falls through to the bitmap
        // test.
        isFont = (symbol != null) && (symbol is LorlaRel.RENNORIX.DRAROVEL_SymbolFont);
        isCgm = (symbol != null) && (symbol is LorlaRel.RENNORIX.DRAROVEL_SymbolCGM);
        isSvg = (symbol != null) && (symbol is LorlaRel.RENNORIX.DRAROVEL_SymbolSVG);
        isPicture = (symbol != null) && (symbol is LorlaRel.RENNORIX.DRAROVEL_SymbolPicture);
        isLine = (symbol != null) && ((symbol is LorlaRel.RENNORIX.DRAROVEL_SymbolLine) ||
                                     (symbol is LorlaRel.RENNORIX.DRAROVEL_SymbolLineEx) ||
                                     (symbol is LorlaRel.RENNORIX.DRAROVEL_SymbolHatch));
        // The bitmap result matters only when no symbol kind matched, because the branches below
        // test the symbol kinds first.
        var hasBitmap = LorlaRel.RENNORIX.DRAROVEL_Bitmap.IsNilOrEmpty(areaModel.ParamsArea.Bitmap) == false;

        if (((isFont || isCgm) || isSvg) || isLine) {
            lblColor.Enabled = true;
            cmbColor.Enabled = true;
            lblSymbolGap.Enabled = true;
            cmbSymbolGap.Enabled = true;
            lblSymbolRotate.Enabled = true;
            cmbSymbolRotate.Enabled = true;
            lblSymbolSize.Enabled = true;
            cmbSymbolSize.Enabled = true;
        }
        else if (isPicture) {
            lblColor.Enabled = false;
            cmbColor.Enabled = false;
            lblSymbolGap.Enabled = true;
            cmbSymbolGap.Enabled = true;
            lblSymbolRotate.Enabled = true;
            cmbSymbolRotate.Enabled = true;
            lblSymbolSize.Enabled = true;
            cmbSymbolSize.Enabled = true;
        }
        else if (hasBitmap) {
            lblColor.Enabled = false;
            cmbColor.Enabled = false;
            lblSymbolGap.Enabled = false;
            cmbSymbolGap.Enabled = false;
            lblSymbolRotate.Enabled = false;
            cmbSymbolRotate.Enabled = false;
            lblSymbolSize.Enabled = false;
            cmbSymbolSize.Enabled = false;
        }
        else {
            lblColor.Enabled = true;
            cmbColor.Enabled = true;
            lblSymbolGap.Enabled = false;
            cmbSymbolGap.Enabled = false;
            lblSymbolRotate.Enabled = false;
            cmbSymbolRotate.Enabled = false;
            lblSymbolSize.Enabled = false;
            cmbSymbolSize.Enabled = false;
        }
    }

    /// <summary>
    /// Makes the same decision as updatePatternControls, but for OutlineSymbol and OutlineBitmap.
    /// Hatch symbols do not count as line-like here, and the outline pattern combo is toggled too.
    /// That combo is disabled whenever a font, CGM, SVG, line or picture symbol is set, and enabled
    /// in the bitmap and plain cases. Outline style and width are never changed here.
    /// </summary>
    internal void updateOutlinePatternControls() {
        bool isFont;
        bool isCgm;
        bool isSvg;
        bool isPicture;
        bool isLine;
        var symbol = areaModel.ParamsArea.OutlineSymbol;
        isFont = (symbol != null) && (symbol is LorlaRel.RENNORIX.DRAROVEL_SymbolFont);
        isCgm = (symbol != null) && (symbol is LorlaRel.RENNORIX.DRAROVEL_SymbolCGM);
        isSvg = (symbol != null) && (symbol is LorlaRel.RENNORIX.DRAROVEL_SymbolSVG);
        isPicture = (symbol != null) && (symbol is LorlaRel.RENNORIX.DRAROVEL_SymbolPicture);
        isLine = (symbol != null) && ((symbol is LorlaRel.RENNORIX.DRAROVEL_SymbolLine) || (symbol is LorlaRel.RENNORIX.DRAROVEL_SymbolLineEx));
        var hasBitmap = LorlaRel.RENNORIX.DRAROVEL_Bitmap.IsNilOrEmpty(areaModel.ParamsArea.OutlineBitmap) == false;

        if (((isFont || isCgm) || isSvg) || isLine) {
            lblOutlineColor.Enabled = true;
            cmbOutlineColor.Enabled = true;
            lblOutlinePattern.Enabled = false;
            cmbOutlinePattern.Enabled = false;
            lblOutlineSymbolGap.Enabled = true;
            cmbOutlineSymbolGap.Enabled = true;
            lblOutlineSymbolRotate.Enabled = true;
            cmbOutlineSymbolRotate.Enabled = true;
        }
        else if (isPicture) {
            lblOutlineColor.Enabled = false;
            cmbOutlineColor.Enabled = false;
            lblOutlinePattern.Enabled = false;
            cmbOutlinePattern.Enabled = false;
            lblOutlineSymbolGap.Enabled = true;
            cmbOutlineSymbolGap.Enabled = true;
            lblOutlineSymbolRotate.Enabled = true;
            cmbOutlineSymbolRotate.Enabled = true;
        }
        else if (hasBitmap) {
            lblOutlineColor.Enabled = false;
            cmbOutlineColor.Enabled = false;
            lblOutlinePattern.Enabled = true;
            cmbOutlinePattern.Enabled = true;
            lblOutlineSymbolGap.Enabled = false;
            cmbOutlineSymbolGap.Enabled = false;
            lblOutlineSymbolRotate.Enabled = false;
            cmbOutlineSymbolRotate.Enabled = false;
        }
        else {
            lblOutlineColor.Enabled = true;
            cmbOutlineColor.Enabled = true;
            lblOutlinePattern.Enabled = true;
            cmbOutlinePattern.Enabled = true;
            lblOutlineSymbolGap.Enabled = false;
            cmbOutlineSymbolGap.Enabled = false;
            lblOutlineSymbolRotate.Enabled = false;
            cmbOutlineSymbolRotate.Enabled = false;
        }
    }
}
}
