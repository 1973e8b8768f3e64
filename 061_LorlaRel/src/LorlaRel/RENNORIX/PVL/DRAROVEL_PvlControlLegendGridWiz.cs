/*
 * Runs a modal, multi-page wizard that builds a colour legend for a pixel grid layer and writes
 * the result into the pixel parameter section the caller passes to Execute. Execute seeds the
 * value editors from the layer's height range and band count, then shows the pages. The choose
 * page sets wizardMode, which routes either to the analyze page (simple mode: unique values, or a
 * continuous min/average/max ramp) or to the classify page (advanced mode: a classification method
 * with a class count or interval). Both routes reach the style page, where the user picks explicit
 * start/middle/end colours or a ramp from the ramp widget; only the simple continuous route with
 * explicit colours goes on to the step page. Page enter/exit handlers rewire the Next/Previous
 * links and enable controls as choices change, and BtnOKClick either generates a ramp on the layer
 * directly or runs a classifier, possibly after a statistics dialog.
 */
using System;

namespace LorlaRel.RENNORIX.PVL
{
    /// <summary>
    /// Every control is an internal field so the page builders, event handlers and the OK handler
    /// can share them; wizardMode, tooManyUnique and isExecuted carry state from one page to the
    /// next.
    /// </summary>
    public class DRAROVEL_PvlControlLegendGridWiz : DRAROVEL_PvlModalWizard
    {
        internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlPage pageChoose;
        internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlRadioButton rdbSimple;
        internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlRadioButton rdbAdvanced;
        /// <summary>
        /// Group name shared by rdbSimple and rdbAdvanced, assigned in initChoosePage.
        /// </summary>
        internal string groupChoose;
        internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlPage pageAnalyze;
        internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlRadioButton rdbUnique;
        internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabel lblUnique;
        internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlPanel pnlUnique;
        internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlListBox lstUnique;
        internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlRadioButton rdbContinuous;
        internal string groupAnalyze;
        internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabel lblMin;
        internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEdit edtMin;
        internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabel lblMax;
        internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEdit edtMax;
        internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlCheckBox chkAverage;
        internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEdit edtAverage;
        internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlPage pageStyle;
        internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlRadioButton rdbColor;
        internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabel lblStartColor;
        internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlColorComboBox cmbStartColor;
        internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabel lblMiddleColor;
        internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlColorComboBox cmbMiddleColor;
        internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabel lblEndColor;
        internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlColorComboBox cmbEndColor;
        internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlCheckBox chkRampAdd;
        internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlCheckBox chkUseHsl;
        internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlRadioButton rdbRamps;
        internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlColorRampWidget wgtColorRamp;
        internal string groupStyle;
        internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlPage pageStep;
        internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabel lblStep;
        internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEdit edtStep;
        internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabel lblLegendStep;
        internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEdit edtLegendStep;
        internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlPage pageClassify;
        internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabel lblMethod;
        internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlComboBox cmbMethod;
        internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabel lblClasses;
        internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlComboBox cmbClasses;
        internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabel lblInterval;
        internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlComboEdit cmbInterval;
        internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabel lblBand;
        internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlComboBox cmbBand;
        /// <summary>
        /// Assigned in Execute; supplies the height range, band count and statistics, and is the
        /// target of GenerateRamp and GenerateRampEx.
        /// </summary>
        internal DRAROVEL_LayerPixel layer;
        /// <summary>
        /// The caller's parameter section, assigned in Execute; the wizard writes its result here
        /// through the ramp generators, applyClassification's Assign, and the Antialias, GridShadow
        /// and GridSmoothColors flags set in BtnOKClick.
        /// </summary>
        internal DRAROVEL_ParamsSectionPixel paramsPixel;
        /// <summary>
        /// The validators wrap the numeric edits and expose their Value. They are created in
        /// initAnalyzePage and initStepPage, so DoInitControls must have run before Execute seeds
        /// them.
        /// </summary>
        internal LorlaRel.RENNORIX.PVL.IGIS_ValueValidator vvdMin;
        internal LorlaRel.RENNORIX.PVL.IGIS_ValueValidator vvdStep;
        internal LorlaRel.RENNORIX.PVL.IGIS_ValueValidator vvdAverage;
        internal LorlaRel.RENNORIX.PVL.IGIS_ValueValidator vvdLegendStep;
        internal LorlaRel.RENNORIX.PVL.IGIS_ValueValidator vvdMax;
        /// <summary>
        /// 0 for the simple route, 1 for the advanced route, -1 when neither choose-page radio is
        /// checked. It is set by doChooseExit only when the user leaves with Next, and it starts at
        /// 0 as an int field.
        /// </summary>
        internal int wizardMode;
        /// <summary>
        /// Set by fillUniqueValues when the band has 256 or more unique values, and read by
        /// doAnalyzeBeforeExit to decide whether to ask before continuing.
        /// </summary>
        internal bool tooManyUnique;
        /// <summary>
        /// Set at the end of Execute, so doPageChange does nothing until the editors and band list
        /// have been seeded.
        /// </summary>
        internal bool isExecuted;

        /// <summary>
        /// Produces one of four outcomes. Simple unique runs classify and then turns off
        /// antialiasing and grid shadow. Simple with explicit colours converts three colour texts
        /// and calls GenerateRamp. Simple with a ramp calls GenerateRampEx. Advanced runs classify
        /// and sets GridSmoothColors. ModalResult is set only when no branch returns early.
        /// </summary>
        protected internal override void BtnOKClick(object _sender)
        {
            // Any non-zero mode, including -1, takes the advanced branch below.
            if (wizardMode == 0) {
                if (rdbUnique.Checked) {
                    if (!classify()) {
                        return;
                    }
                    // These flags are written after classify has run, so they override whatever
                    // the classification copied into the section.
                    paramsPixel.Pixel.Antialias = false;
                    paramsPixel.Pixel.GridShadow = false;
                }
                else {
                    if (rdbColor.Checked) {
                        // A temporary marker parameter object used only to turn each colour text
                        // into a DRAROVEL_Color through ColorAsText and Color. It is freed in the
                        // finally block even if a conversion throws.
                        LorlaRel.RENNORIX.DRAROVEL_ParamsMarker prm = new LorlaRel.RENNORIX.DRAROVEL_ParamsMarker();
                        DRAROVEL_Color c;
                        DRAROVEL_Color m;
                        DRAROVEL_Color e;
                        try {
                            prm.ColorAsText = cmbStartColor.Value;
	                        c = prm.Color;
                            prm.ColorAsText = cmbMiddleColor.Value;
	                        m = prm.Color;
                            prm.ColorAsText = cmbEndColor.Value;
	                        e = prm.Color;
                        }
                        finally {
                            // FreeObject takes a ref object, so the variable goes through an
                            // object local and is cast back afterwards.
                            Object __prm = (Object)prm;
	                        LorlaRel.RTL.__Global.FreeObject(ref __prm);
	                        prm = (DRAROVEL_ParamsMarker)__prm;
	                    }
                        LorlaRel.RENNORIX.DRAROVEL_ColorInterpolationMode mode;
                        // chkUseHsl starts checked in initStylePage, so HSL interpolation is what
                        // the user gets unless they clear it.
                        if (chkUseHsl.Checked) {
                            mode = LorlaRel.RENNORIX.DRAROVEL_ColorInterpolationMode.HSL;
                        }
                        else {
                            mode = LorlaRel.RENNORIX.DRAROVEL_ColorInterpolationMode.RGB;
                        }
                        // Min, average and max come from the analyze page, and step and legend
                        // step from the step page. chkAverage tells the generator whether the
                        // average and middle colour take part. The argument before the mode is the
                        // negation of chkRampAdd.
                        layer.GenerateRamp(c, m, e, vvdMin.Value, vvdAverage.Value, vvdMax.Value, chkAverage.Checked, vvdStep.Value, vvdLegendStep.Value, paramsPixel, !chkRampAdd.Checked, mode);
                    }
                    else {
                        LorlaRel.RENNORIX.DRAROVEL_ColorInterpolationMode mode;
                        // A discrete ramp is passed with no interpolation and a continuous one
                        // with RGB; HSL is not offered on this path.
                        if (wgtColorRamp.Discrete) {
                            mode = LorlaRel.RENNORIX.DRAROVEL_ColorInterpolationMode.None;
                        }
                        else {
                            mode = LorlaRel.RENNORIX.DRAROVEL_ColorInterpolationMode.RGB;
                        }
                        // In simple mode rdbAdvanced is unchecked, so getColorRamp keeps the
                        // passed 0 as the count for wgtColorRamp.Value.
                        layer.GenerateRampEx(vvdMin.Value, vvdMax.Value, getColorRamp(0), paramsPixel, mode);
                    }
                }
            }
            else {
                if (!classify()) {
                    return;
                }
                // doClassifyExit sets Discrete to false, so smoothing stays on unless the user
                // switches the widget to discrete on the style page.
                paramsPixel.Pixel.GridSmoothColors = !wgtColorRamp.Discrete;
            }
            ModalResult = DRAROVEL_PvlModalResult.OK;
        }

        /// <summary>
        /// Builds the advanced page: the method combo, class-count combo, interval combo-edit and
        /// band combo, plus the enter/exit handlers that keep the interval controls and the style
        /// page in step.
        /// </summary>
        internal void initClassifyPage()
        {
            int h;
            int i;
            // h is a quarter of the client width minus two margins. With ClientWidth 420 from
            // DoInitForm and an HMargin of 8, it is 105 − 16 = 89. The method label gets 2h and
            // the other labels get h.
            h = (int)(LorlaRel.RTL.__Global.RoundS(ClientWidth / 4d) - 2 * Context.HMargin);
            pageClassify = Pages.AddPage();
            lblMethod = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabel(pageClassify.Context);
            // Place is called throughout as width, height, left neighbour, horizontal gap, upper
            // neighbour, vertical gap, and the controls below chain off one another this way.
            lblMethod.Place(h * 2, 0, null, Context.HMargin, null, 50);
            lblMethod.Caption = LorlaRel.RENNORIX.__Global._rsrcna(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_WIZARD_CLASSIFY_METHOD);
            cmbMethod = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlComboBox(pageClassify.Context);
            cmbMethod.Place(lblMethod.Width, 0, null, Context.HMargin, lblMethod, 0);
            // The order of these items fixes what each ItemIndex means. Later code finds the
            // chosen method by comparing the selected item text with the same constants.
            cmbMethod.ItemsAdd(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_CLASSIFY_METHOD_DI));
            cmbMethod.ItemsAdd(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_CLASSIFY_METHOD_EI));
            cmbMethod.ItemsAdd(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_CLASSIFY_METHOD_GI));
            cmbMethod.ItemsAdd(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_CLASSIFY_METHOD_NB));
            cmbMethod.ItemsAdd(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_CLASSIFY_METHOD_KM));
            cmbMethod.ItemsAdd(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_CLASSIFY_METHOD_QN));
            cmbMethod.ItemsAdd(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_CLASSIFY_METHOD_QR));
            cmbMethod.ItemsAdd(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_CLASSIFY_METHOD_SD));
            cmbMethod.ItemsAdd(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_CLASSIFY_METHOD_SDC));
            // Index 3 is the fourth item added, the NB entry.
            cmbMethod.ItemIndex = 3;
            // Changing the method re-runs updateIntervalControls, which enables either the class
            // count or the interval.
            cmbMethod.OnChange = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent(doMethodChange);
            lblClasses = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabel(pageClassify.Context);
            lblClasses.Place(h, 0, lblMethod, Context.HMargin, null, lblMethod.Top);
            lblClasses.Caption = LorlaRel.RENNORIX.__Global._rsrcna(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_WIZARD_CLASSIFY_CLASSES);
            cmbClasses = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlComboBox(pageClassify.Context);
            cmbClasses.Place(lblClasses.Width, 0, cmbMethod, Context.HMargin, lblClasses, 0);
            int __tmp = 1;
            int __stop = 9;
            // Adds "1" through "9". classify and getColorRamp read the class count as ItemIndex +
            // 1.
            for (i = __tmp; i <= __stop; i++) {
                cmbClasses.ItemsAdd(LorlaRel.RTL.__Global.IntToStr(i));
            }
            // Index 4 selects "5", the default class count.
            cmbClasses.ItemIndex = 4;
            lblInterval = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabel(pageClassify.Context);
            lblInterval.Place(h, 0, lblClasses, Context.HMargin, null, lblMethod.Top);
            lblInterval.Caption = LorlaRel.RENNORIX.__Global._rsrcna(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_WIZARD_CLASSIFY_INTERVAL);
            // A combo-edit because it holds either a typed numeric interval for the
            // defined-interval method or the STDEV fractions that updateIntervalControls adds for
            // the standard-deviation methods.
            cmbInterval = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlComboEdit(pageClassify.Context);
            cmbInterval.Place(lblInterval.Width, 0, cmbClasses, Context.HMargin, lblInterval, 0);
            lblBand = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabel(pageClassify.Context);
            // The band row sits below the method combo with no horizontal neighbour.
            lblBand.Place(h, 0, null, Context.HMargin, cmbMethod, 0);
            lblBand.Caption = LorlaRel.RENNORIX.__Global._rsrcna(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_BAND);
            cmbBand = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlComboBox(pageClassify.Context);
            cmbBand.Place(lblBand.Width, 0, null, Context.HMargin, lblBand, 0);
            // On entry the interval controls are refreshed. On exit the colour defaults and ramp
            // schema are set for the style page, and the style page becomes the last page.
            pageClassify.OnEnter = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent(doClassifyEnter);
            pageClassify.OnExit = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent(doClassifyExit);
        }

        /// <summary>
        /// Builds the first page with the simple and advanced radio buttons. Its exit handler sets
        /// wizardMode and where Next leads.
        /// </summary>
        internal void initChoosePage()
        {
            pageChoose = Pages.AddPage();
            groupChoose = "grpChoose";
            rdbSimple = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlRadioButton(pageChoose.Context);
            rdbSimple.Group = groupChoose;
            // Centres a 200-wide radio horizontally, so with a Pages.Width of 400 its left is 200
            // − 100 = 100. Its top is half the page height less two margins and the help button's
            // height.
            rdbSimple.Place(200, 0, null, (int)LorlaRel.RTL.__Global.RoundS(Pages.Width / 2d - 100d), null, (int)LorlaRel.RTL.__Global.RoundS(Pages.Height / 2d - 2 * Context.HMargin - BtnHelp.Height));
            rdbSimple.Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_WIZARD_CLASSIFY_SIMPLE);
            // Simple is the default route.
            rdbSimple.Checked = true;
            rdbAdvanced = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlRadioButton(pageChoose.Context);
            rdbAdvanced.Group = groupChoose;
            rdbAdvanced.Place(200, 0, null, (int)LorlaRel.RTL.__Global.RoundS(Pages.Width / 2d - 100d), rdbSimple, 0);
            rdbAdvanced.Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_WIZARD_CLASSIFY_ADVANCED);
            pageChoose.OnExit = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent(doChooseExit);
        }

        /// <summary>
        /// Builds the simple-mode analysis page. The left column holds the unique-value radio, its
        /// label and list, and the right column holds the continuous radio with min, max and
        /// optional average editors and their validators.
        /// </summary>
        internal void initAnalyzePage()
        {
            pageAnalyze = Pages.AddPage();
            groupAnalyze = "grpAnalyze";
            rdbUnique = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlRadioButton(pageAnalyze.Context);
            rdbUnique.Group = groupAnalyze;
            // Each column is roughly half the page. With a page width of 400, HMargin 8 and HSpace
            // 4, the width is round(392 / 2) − 4 = 192.
            rdbUnique.Place((int)LorlaRel.RTL.__Global.RoundS((pageAnalyze.Width - Context.HMargin) / 2d - Context.HSpace), 0, null, Context.HMargin, null, Context.VMargin);
            rdbUnique.Caption = LorlaRel.RENNORIX.__Global._rsrcna(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_WIZARD_RDBUNIQUE);
            // Both radios and chkAverage share doAnalyzeClick, so any of them re-runs the
            // enable/visibility logic and may trigger the unique-value load.
            rdbUnique.OnClick = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent(doAnalyzeClick);
            lblUnique = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabel(pageAnalyze.Context);
            lblUnique.Place(rdbUnique.Width, 0, null, Context.HMargin, rdbUnique, 0);
            lblUnique.Caption = LorlaRel.RENNORIX.__Global._rsrcna(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_WIZARD_LBLUNIQUE);
            // The list is created here but placed at the end of the method, because its height
            // depends on where edtAverage ends up.
            lstUnique = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlListBox(pageAnalyze.Context);
            rdbContinuous = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlRadioButton(pageAnalyze.Context);
            rdbContinuous.Group = groupAnalyze;
            // Every right-column control uses rdbUnique as its left neighbour, so all of them line
            // up one HSpace to the right of the left column.
            rdbContinuous.Place(rdbUnique.Width, 0, rdbUnique, Context.HSpace, null, Context.VMargin);
            rdbContinuous.Caption = LorlaRel.RENNORIX.__Global._rsrcna(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_WIZARD_RDBCONTINOUS);
            rdbContinuous.OnClick = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent(doAnalyzeClick);
            lblMin = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabel(pageAnalyze.Context);
            lblMin.Place(rdbContinuous.Width, 0, rdbUnique, Context.HSpace, rdbContinuous, 0);
            lblMin.Caption = LorlaRel.RENNORIX.__Global._rsrcna(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_WIZARD_LBLMIN);
            edtMin = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEdit(pageAnalyze.Context);
            edtMin.Place(rdbContinuous.Width, 0, rdbUnique, Context.HSpace, lblMin, 0);
            lblMax = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabel(pageAnalyze.Context);
            lblMax.Place(rdbContinuous.Width, 0, rdbUnique, Context.HSpace, edtMin, 0);
            lblMax.Caption = LorlaRel.RENNORIX.__Global._rsrcna(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_WIZARD_LBLMAX);
            edtMax = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEdit(pageAnalyze.Context);
            edtMax.Place(rdbContinuous.Width, 0, rdbUnique, Context.HSpace, lblMax, 0);
            chkAverage = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlCheckBox(pageAnalyze.Context);
            chkAverage.Place(rdbContinuous.Width, 0, rdbUnique, Context.HSpace, edtMax, 0);
            chkAverage.Caption = LorlaRel.RENNORIX.__Global._rsrcna(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_WIZARD_CHKAVG);
            // Average starts checked; edtAverage is enabled only while both rdbContinuous and this
            // box are checked.
            chkAverage.Checked = true;
            chkAverage.OnClick = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent(doAnalyzeClick);
            edtAverage = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEdit(pageAnalyze.Context);
            edtAverage.Place(rdbContinuous.Width, 0, rdbUnique, Context.HSpace, chkAverage, 0);
            // Each edit is wrapped by se into a validator with 15-digit precision and a range of
            // ±3.4E+38. BtnOKClick and Execute go through these validators rather than the edit
            // text.
            vvdMax = DRAROVEL_PvlEditHelper.se(edtMax);
            vvdMax.fset_Precision(15);
            vvdMax.fset_MinValue(-3.4E+38);
            vvdMax.fset_MaxValue(3.4E+38);
            vvdMin = DRAROVEL_PvlEditHelper.se(edtMin);
            vvdMin.fset_Precision(15);
            vvdMin.fset_MinValue(-3.4E+38);
            vvdMin.fset_MaxValue(3.4E+38);
            vvdAverage = DRAROVEL_PvlEditHelper.se(edtAverage);
            vvdAverage.fset_Precision(15);
            vvdAverage.fset_MinValue(-3.4E+38);
            vvdAverage.fset_MaxValue(3.4E+38);
            // OnEnter refreshes the controls. BeforeExit may stop the move, through Pages.Abort,
            // when there are too many unique values and the user answers No.
            pageAnalyze.OnEnter = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent(doAnalyzeEnter);
            pageAnalyze.BeforeExit = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent(doAnalyzeBeforeExit);
            // The list height is the bottom of edtAverage minus the bottom of lblUnique minus
            // VSpace, so the list ends level with the average editor. Its width is rdbUnique's
            // width less VMargin.
            lstUnique.Place(rdbUnique.Width - Context.VMargin, edtAverage.Top + edtAverage.Height - (lblUnique.Top + lblUnique.Height + Context.VSpace), null, Context.HMargin, lblUnique, 0);
        }

        /// <summary>
        /// Builds the simple continuous route's last page, with the ramp step and legend step
        /// editors and their validators.
        /// </summary>
        internal void initStepPage()
        {
            pageStep = Pages.AddPage();
            lblStep = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabel(pageStep.Context);
            // Both rows span the page width minus a margin on each side.
            lblStep.Place((int)LorlaRel.RTL.__Global.RoundS(pageStep.Width - 2 * Context.HMargin), 0, null, Context.HMargin, null, Context.VMargin);
            lblStep.Caption = LorlaRel.RENNORIX.__Global._rsrcna(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_WIZARD_LBLSTEP);
            edtStep = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEdit(pageStep.Context);
            edtStep.Place(lblStep.Width, 0, null, Context.HMargin, lblStep, 0);
            lblLegendStep = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabel(pageStep.Context);
            // A double vertical gap separates the legend-step row from the step row.
            lblLegendStep.Place(lblStep.Width, 0, null, Context.HMargin, edtStep, Context.VSpace * 2);
            lblLegendStep.Caption = LorlaRel.RENNORIX.__Global._rsrcna(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_WIZARD_LBLLEGSTEP);
            edtLegendStep = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEdit(pageStep.Context);
            edtLegendStep.Place(lblStep.Width, 0, null, Context.HMargin, lblLegendStep, 0);
            // Same precision and range as the analyze-page validators; Execute seeds these from
            // the layer's height range.
            vvdStep = DRAROVEL_PvlEditHelper.se(edtStep);
            vvdStep.fset_Precision(15);
            vvdStep.fset_MinValue(-3.4E+38);
            vvdStep.fset_MaxValue(3.4E+38);
            vvdLegendStep = DRAROVEL_PvlEditHelper.se(edtLegendStep);
            vvdLegendStep.fset_Precision(15);
            vvdLegendStep.fset_MinValue(-3.4E+38);
            vvdLegendStep.fset_MaxValue(3.4E+38);
        }

        /// <summary>
        /// Builds the style page. The colour radio sits over three colour combos with the add and
        /// HSL checkboxes, and the ramp radio sits over the colour ramp widget, laid out in three
        /// columns of width h.
        /// </summary>
        internal void initStylePage()
        {
            int h;
            // h is a third of the client width minus two margins, minus a third of the indent
            // (HMargin + 3·HSpace), so three columns with HSpace gaps fit after the indent. With
            // ClientWidth 420, HMargin 8 and HSpace 4: 140 − 16 − round(20 / 3 = 6.67) = 117.
            h = (int)(LorlaRel.RTL.__Global.RoundS(ClientWidth / 3d) - 2 * Context.HMargin - LorlaRel.RTL.__Global.RoundS((Context.HMargin + 3 * Context.HSpace) / 3d));
            pageStyle = Pages.AddPage();
            groupStyle = "grpStyle";
            rdbColor = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlRadioButton(pageStyle.Context);
            rdbColor.Group = groupStyle;
            // The colour radio spans all three columns.
            rdbColor.Place(3 * h, 0, null, Context.HMargin, null, Context.VMargin);
            rdbColor.Caption = LorlaRel.RENNORIX.__Global._rsrcna(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_COLOR);
            rdbColor.Checked = true;
            rdbColor.OnClick = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent(doStyleClick);
            lblStartColor = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabel(pageStyle.Context);
            // Controls under the colour radio are indented by HMargin + 3·HSpace.
            lblStartColor.Place(h, 0, null, Context.HMargin + 3 * Context.HSpace, rdbColor, 0);
            lblStartColor.Caption = LorlaRel.RENNORIX.__Global._rsrcna(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_STARTCOLOR);
            cmbStartColor = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlColorComboBox(pageStyle.Context);
            // The combo height of 24 matches the ComboHeight given to the ramp widget below.
            cmbStartColor.Place(h, 24, null, Context.HMargin + 3 * Context.HSpace, lblStartColor, 0);
            cmbStartColor.Fill(false, false);
            lblMiddleColor = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabel(pageStyle.Context);
            // Each later label is placed right of the previous one, with its top still anchored
            // under rdbColor, so the three labels form one row.
            lblMiddleColor.Place(h, 0, lblStartColor, Context.HSpace, rdbColor, 0);
            lblMiddleColor.Caption = LorlaRel.RENNORIX.__Global._rsrcna(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_MIDDLECOLOR);
            cmbMiddleColor = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlColorComboBox(pageStyle.Context);
            cmbMiddleColor.Place(h, 24, cmbStartColor, Context.HSpace, lblMiddleColor, 0);
            cmbMiddleColor.Fill(false, false);
            lblEndColor = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabel(pageStyle.Context);
            lblEndColor.Place(h, 0, lblMiddleColor, Context.HSpace, rdbColor, 0);
            lblEndColor.Caption = LorlaRel.RENNORIX.__Global._rsrcna(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_ENDCOLOR);
            cmbEndColor = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlColorComboBox(pageStyle.Context);
            cmbEndColor.Place(h, 24, cmbMiddleColor, Context.HSpace, lblEndColor, 0);
            cmbEndColor.Fill(false, false);
            chkRampAdd = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlCheckBox(pageStyle.Context);
            // The add checkbox spans the start and middle columns plus the gap between them, and
            // the HSL checkbox takes the third column.
            chkRampAdd.Place(h * 2 + Context.HSpace, 0, null, Context.HMargin + 3 * Context.HSpace, cmbStartColor, 0);
            chkRampAdd.Caption = LorlaRel.RENNORIX.__Global._rsrcna(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_WIZARD_RAMP_ADD);
            chkUseHsl = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlCheckBox(pageStyle.Context);
            chkUseHsl.Place(h, 0, chkRampAdd, Context.HSpace, cmbEndColor, 0);
            chkUseHsl.Caption = LorlaRel.RENNORIX.__Global._rsrcna(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_WIZARD_USEHSL);
            chkUseHsl.Checked = true;
            rdbRamps = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlRadioButton(pageStyle.Context);
            rdbRamps.Group = groupStyle;
            // The ramp radio sits a double vertical gap below the checkbox row.
            rdbRamps.Place(rdbColor.Width, 0, null, Context.HMargin, chkUseHsl, 2 * Context.VSpace);
            rdbRamps.Caption = LorlaRel.RENNORIX.__Global._rsrcna(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_WIZARD_RAMPS);
            rdbRamps.OnClick = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent(doStyleClick);
            wgtColorRamp = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlColorRampWidget(pageStyle.Context);
            wgtColorRamp.TwoColumns = true;
            wgtColorRamp.ComboHeight = 24;
            // Width 3h + 2·HSpace covers all three colour columns and their gaps.
            wgtColorRamp.Place(h * 3 + 2 * Context.HSpace, 0, null, Context.HMargin + 3 * Context.HSpace, rdbRamps, 0);
            wgtColorRamp.Fill();
            // Refreshes the enabled state and OK/Next buttons each time the page is shown.
            pageStyle.OnEnter = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent(doStyleEnter);
        }

        /// <summary>
        /// Sets the default chain: choose → analyze → style → step, with classify → style.
        /// doChooseExit, doClassifyExit, doAnalyzeBeforeExit and updateStyleControls later rewrite
        /// pageChoose.Next and pageStyle.Next/Previous for the route actually taken. This must run
        /// after every init*Page call, because it reads all five page fields.
        /// </summary>
        internal void linkPages()
        {
            pageChoose.Next = pageAnalyze;
            pageAnalyze.Next = pageStyle;
            pageClassify.Next = pageStyle;
            pageStyle.Next = pageStep;
            pageStyle.Previous = pageAnalyze;
            pageStep.Previous = pageStyle;
            pageAnalyze.Previous = pageChoose;
            pageClassify.Previous = pageChoose;
        }

        /// <summary>
        /// Runs on every page change, but only in simple mode after Execute. It enables or disables
        /// the min/max/average and step editors to match the style choice, and never touches
        /// visibility.
        /// </summary>
        internal void doPageChange(object a)
        {
            if (isExecuted && wizardMode == 0) {
                // Maps colour with add to 1, colour without add to 0, and ramps to 2. Cases 0 and
                // 1 enable the same controls, so chkRampAdd has no effect here.
                switch (rdbColor.Checked ? (chkRampAdd.Checked ? 1 : 0) : 2) {
                case 0:
                case 1:
                    lblMin.Enabled = true;
                    chkAverage.Enabled = true;
                    lblMax.Enabled = true;
                    lblStep.Enabled = true;
                    lblLegendStep.Enabled = true;
                    edtMin.Enabled = true;
                    edtStep.Enabled = true;
                    edtAverage.Enabled = true;
                    edtLegendStep.Enabled = true;
                    edtMax.Enabled = true;
                    break;
                // With a ramp only min and max stay editable; the average and both steps are
                // disabled because GenerateRampEx in BtnOKClick does not use them.
                case 2:
                    lblMin.Enabled = true;
                    chkAverage.Enabled = false;
                    lblMax.Enabled = true;
                    lblStep.Enabled = false;
                    lblLegendStep.Enabled = false;
                    edtMin.Enabled = true;
                    edtStep.Enabled = false;
                    edtAverage.Enabled = false;
                    edtLegendStep.Enabled = false;
                    edtMax.Enabled = true;
                    break;
                }
            }
        }

        /// <summary>
        /// The mode is recomputed only when leaving with Next; leaving any other way reapplies the
        /// routing for the mode already stored.
        /// </summary>
        internal void doChooseExit(object a)
        {
            if (a == (object)BtnNext) {
                if (rdbSimple.Checked) {
                    wizardMode = 0;
                }
                else if (rdbAdvanced.Checked) {
                    wizardMode = 1;
                }
                else {
                    wizardMode = -1;
                }
            }
            switch (wizardMode) {
            case 0:
                // Choosing simple forces the continuous radio each time, so the user must pick
                // unique values again on the analyze page.
                pageChoose.Next = pageAnalyze;
                rdbContinuous.Checked = true;
                break;
            case 1:
                pageChoose.Next = pageClassify;
                break;
            case -1:
                // With neither radio checked Next leads nowhere.
                pageChoose.Next = null;
                break;
            }
            // The choose page is always the first page, so it has no previous page.
            pageChoose.Previous = null;
        }

        /// <summary>
        /// Each control's visibility follows whether its radio is enabled, and its enabled state
        /// follows whether the radio is checked. When unique is checked, the unique values are
        /// loaded first.
        /// </summary>
        internal void doAnalyzeEnter(object a)
        {
            lblUnique.Visible = rdbUnique.Enabled;
            lstUnique.Visible = rdbUnique.Enabled;
            // prepareUniqueValues fills the list only while it is empty, so re-entering the page
            // does not recompute or duplicate the values.
            if (rdbUnique.Checked) {
                if (!prepareUniqueValues()) {
                    return;
                }
            }
            lblUnique.Enabled = rdbUnique.Checked;
            lstUnique.Enabled = rdbUnique.Checked;
            lblMin.Visible = rdbContinuous.Enabled;
            edtMin.Visible = rdbContinuous.Enabled;
            lblMax.Visible = rdbContinuous.Enabled;
            edtMax.Visible = rdbContinuous.Enabled;
            chkAverage.Visible = rdbContinuous.Enabled;
            edtAverage.Visible = rdbContinuous.Enabled;
            lblMin.Enabled = rdbContinuous.Checked;
            edtMin.Enabled = rdbContinuous.Checked;
            lblMax.Enabled = rdbContinuous.Checked;
            edtMax.Enabled = rdbContinuous.Checked;
            chkAverage.Enabled = rdbContinuous.Checked;
            // The average editor needs both the continuous route and the average checkbox.
            edtAverage.Enabled = rdbContinuous.Checked && chkAverage.Checked;
        }

        internal void doClassifyEnter(object a)
        {
            updateIntervalControls();
        }

        /// <summary>
        /// Prepares the style page for the advanced route: the colour defaults are reset, the ramp
        /// is continuous, the schema depends on the method, and the style page becomes the last
        /// page with classify as its previous page.
        /// </summary>
        internal void doClassifyExit(object a)
        {
            string s;
            // Lock and Unlock bracket the batch of widget property changes.
            wgtColorRamp.Lock();
            wgtColorRamp.Reverse = false;
            wgtColorRamp.ShowAll = false;
            cmbStartColor.Value = "ARGB:FFEFF3FF";
            cmbMiddleColor.Value = "ARGB:FF6BAED6";
            cmbEndColor.Value = "ARGB:FF08519C";
            wgtColorRamp.Discrete = false;
            s = cmbMethod[cmbMethod.ItemIndex];
            // Quartile and both standard-deviation methods get the diverging schema; every other
            // method gets the sequential one.
            if (s == LorlaRel.RENNORIX.__Global.GIS_RS_CLASSIFY_METHOD_QR ||
                s == LorlaRel.RENNORIX.__Global.GIS_RS_CLASSIFY_METHOD_SD ||
                s == LorlaRel.RENNORIX.__Global.GIS_RS_CLASSIFY_METHOD_SDC) {
                wgtColorRamp.ColorSchemas = LorlaRel.RENNORIX.DRAROVEL_ColorSchema.Diverging;
            }
            else {
                wgtColorRamp.ColorSchemas = LorlaRel.RENNORIX.DRAROVEL_ColorSchema.Sequential;
            }
            wgtColorRamp.ItemIndex = 0;
            pageStyle.Next = null;
            pageStyle.Previous = pageClassify;
            wgtColorRamp.Unlock();
        }

        /// <summary>
        /// Runs before leaving the analyze page. It confirms a large unique-value set, then sets
        /// the style page for unique values (ramp only, discrete, qualitative, no step page) or for
        /// continuous values (colours allowed, sequential, step page next).
        /// </summary>
        internal void doAnalyzeBeforeExit(object a)
        {
            wgtColorRamp.Lock();
            wgtColorRamp.Reverse = false;
            wgtColorRamp.ShowAll = false;
            // The question is asked only when moving forward with unique values and
            // fillUniqueValues found 256 or more values; the dialog text is formatted with that
            // limit.
            if (rdbUnique.Checked && tooManyUnique && a == (object)BtnNext) {
                var dlg = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlOptionDialog(Context);
                dlg.Text = LorlaRel.RTL.__Global.Format(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_TOO_MANY_UNIQUE), new object[] { 256 });
                if (dlg.Execute() == DRAROVEL_PvlModalResult.No) {
                    // Answering No aborts the page move and the handler stops at once.
                    Pages.Abort();
                    return;
                }
            }
            cmbStartColor.Value = "ARGB:FF0000FF";
            cmbMiddleColor.Value = "ARGB:FF0FF000";
            cmbEndColor.Value = "ARGB:FFFF0000";
            // Unique values can only use a ramp, so the colour radio is disabled and the ramp is
            // made discrete.
            if (rdbUnique.Checked) {
                rdbColor.Enabled = false;
                rdbRamps.Checked = true;
                wgtColorRamp.Discrete = true;
            }
            else {
                rdbColor.Enabled = true;
                rdbColor.Checked = true;
                rdbRamps.Enabled = true;
                wgtColorRamp.Discrete = false;
            }
            // The unique route ends on the style page, where OK is shown; the continuous route
            // goes on to the step page.
            if (!rdbUnique.Checked) {
                pageStyle.Next = pageStep;
            }
            else {
                pageStyle.Next = null;
            }
            pageStyle.Previous = pageAnalyze;
            if (rdbUnique.Checked) {
                wgtColorRamp.ColorSchemas = LorlaRel.RENNORIX.DRAROVEL_ColorSchema.Qualitative;
                wgtColorRamp.Unlock();
                // Selects the fourth-from-last ramp of the qualitative schema; with 12 ramps that
                // is index 8. As in the sequential branch, the index is set after Unlock.
                wgtColorRamp.ItemIndex = wgtColorRamp.ItemCount - 4;
            }
            else {
                wgtColorRamp.ColorSchemas = LorlaRel.RENNORIX.DRAROVEL_ColorSchema.Sequential;
                wgtColorRamp.Unlock();
                wgtColorRamp.ItemIndex = 0;
            }
        }

        internal void doStyleEnter(object a)
        {
            updateStyleControls();
        }

        /// <summary>
        /// The body matches doAnalyzeEnter line for line, so a change to one usually needs the same
        /// change in the other.
        /// </summary>
        internal void doAnalyzeClick(object a)
        {
            lblUnique.Visible = rdbUnique.Enabled;
            lstUnique.Visible = rdbUnique.Enabled;
            if (rdbUnique.Checked) {
                if (!prepareUniqueValues()) {
                    return;
                }
            }
            lblUnique.Enabled = rdbUnique.Checked;
            lstUnique.Enabled = rdbUnique.Checked;
            lblMin.Visible = rdbContinuous.Enabled;
            edtMin.Visible = rdbContinuous.Enabled;
            lblMax.Visible = rdbContinuous.Enabled;
            edtMax.Visible = rdbContinuous.Enabled;
            chkAverage.Visible = rdbContinuous.Enabled;
            edtAverage.Visible = rdbContinuous.Enabled;
            lblMin.Enabled = rdbContinuous.Checked;
            edtMin.Enabled = rdbContinuous.Checked;
            lblMax.Enabled = rdbContinuous.Checked;
            edtMax.Enabled = rdbContinuous.Checked;
            chkAverage.Enabled = rdbContinuous.Checked;
            edtAverage.Enabled = rdbContinuous.Checked && chkAverage.Checked;
        }

        internal void doStyleClick(object a)
        {
            updateStyleControls();
        }

        internal void doMethodChange(object a)
        {
            updateIntervalControls();
        }

        /// <summary>
        /// Fills lstUnique from the layer's unique-value statistics for band key a, after handing
        /// the parameters b to that statistics list. The first line is a header formatted with the
        /// count, followed by one line per value.
        /// </summary>
        internal void fillUniqueValues(string a, object[] b)
        {
            int i;
            int cnt;
            string s;
            DRAROVEL_StatisticsItemVariantList l;
            l = layer.Statistics.Get(a).Unique;
            l.Params = b;
            // The count decides the header text and the tooManyUnique flag. For example, 300
            // values gives true and the limit header, while 40 values gives false and the plain
            // header.
            cnt = l.Values.Count;
            if (cnt < 256) {
                tooManyUnique = false;
                s = LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_WIZARD_VALUES;
            }
            else {
                tooManyUnique = true;
                s = LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_WIZARD_VALLIMIT;
            }
            // BeginUpdate and EndUpdate bracket the additions, with EndUpdate in finally so the
            // list is released even if a value fails to convert. The list is not cleared first,
            // which is why callers fill it only when it is empty.
            lstUnique.BeginUpdate();
            try {
                lstUnique.ItemsAdd(LorlaRel.RTL.__Global.Format(s, new object[] { cnt }));
                int __tmp = 0;
                int __stop = l.Values.Count - 1;
                for (i = __tmp; i <= __stop; i++) {
                    lstUnique.ItemsAdd(LorlaRel.RTL.__Global.VarToString(l.Values[i]));
                }
            }
            finally {
                lstUnique.EndUpdate();
            }
        }

        /// <summary>
        /// Runs the configured classifier and copies the first resulting parameter section into
        /// paramsPixel. It always frees both the classifier a and the parameter list b, so callers
        /// must not use either afterwards.
        /// </summary>
        internal void applyClassification(DRAROVEL_ClassificationPixel a, LorlaRel.RENNORIX.DRAROVEL_ParamsList b)
        {
            try {
	           // Estimating first makes NumClasses available for sizing the unique-value ramp.
	           a.EstimateNumClasses();
               if (rdbUnique.Checked) {
                   // Unique values need a ramp with one entry per class. A chosen ramp uses
                   // getColorRamp(0), which in advanced mode works out its own count from the
                   // method. Explicit colours pass null, leaving the classifier with the
                   // StartColor and EndColor set in classify.
                   a.ColorRamp = getColorRamp(a.NumClasses);
               }
               else {
                   if (rdbRamps.Checked) {
                       a.ColorRamp = getColorRamp(0);
                   }
                   else {
                       a.ColorRamp = null;
                   }
               }
               a.Classify(b);
               // The first entry of the classified list is read as a pixel section. Band,
               // no-value, shadow and the Z settings are copied from the layer's current
               // parameters before the section is assigned to paramsPixel.
               LorlaRel.RENNORIX.DRAROVEL_ParamsSectionPixel prm = (object)b[0] as LorlaRel.RENNORIX.DRAROVEL_ParamsSectionPixel;
               prm.Pixel.GridBand = layer.Params.Pixel.GridBand;
               prm.Pixel.GridNoValue = layer.Params.Pixel.GridNoValue;
               prm.Pixel.GridShadow = layer.Params.Pixel.GridShadow;
               prm.FalseZAsText = layer.Params.FalseZAsText;
               prm.ScaleZ = layer.Params.ScaleZ;
               prm.NormalizedZ = layer.Params.NormalizedZ;
               paramsPixel.Assign((LorlaRel.RTL.TPersistent)b[0]);
	        }
	        finally {
		        Object __a = (Object)a;
		        LorlaRel.RTL.__Global.FreeObject(ref __a);
		        a = (DRAROVEL_ClassificationPixel)__a;
		        Object __b = (Object)b;
		        LorlaRel.RTL.__Global.FreeObject(ref __b);
		        b = (LorlaRel.RENNORIX.DRAROVEL_ParamsList)__b;
	        }
        }

        /// <summary>
        /// Loads the unique values for the layer's current band into lstUnique, but only while the
        /// list is empty. It first registers a statistics request for unique, min and max values
        /// under the band number as text.
        /// </summary>
        internal bool prepareUniqueValues()
        {
            bool result;
            string band;
            object[] unique_params;
            result = false;
            if (lstUnique.ItemsCount <= 0) {
                var stats = DRAROVEL_StatisticalFunctions.EmptyStatistics();
                stats.Unique = true;
                stats.Min = true;
                stats.Max = true;
                band = LorlaRel.RTL.__Global.IntToStr(layer.Params.Pixel.GridBand);
                layer.Statistics.Add(band, stats);
                // rv captures the wizard for the local callback.
                LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControlLegendGridWiz rv = this;
	            // 256 is both the limit handed to the statistics list and the threshold that
	            // fillUniqueValues compares against.
	            unique_params = new object[] {
		            256
	            };
	            // Callback for the statistics dialog. Any result other than OK discards the
	            // statistics changes and switches the page back to continuous values; OK fills the
	            // list.
	            void action(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalResult _modal_result) {
		            if (_modal_result != LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalResult.OK) {
			            rv.layer.Statistics.ResetModified();
			            rv.rdbUnique.Checked = false;
			            rv.rdbContinuous.Checked = true;
			            return;
		            }
		            rv.fillUniqueValues(band, unique_params);
	            }
                // When statistics must be calculated, a statistics dialog runs and the list is
                // filled from its callback. Otherwise it is filled immediately.
                if (layer.MustCalculateStatistics()) {
                    var stat_exec = new LorlaRel.RENNORIX.PVL.DRAROVEL_ControlStatistics(this);
                    stat_exec.Execute(layer, OnHelpEvent, action);
                }
                else {
                    fillUniqueValues(band, unique_params);
                }
            }
            // The result is true whether the values were filled now, deferred to the statistics
            // callback, or already present.
            result = true;
            return result;
        }

        /// <summary>
        /// Enables the class count or the interval to suit the selected method. It also swaps the
        /// interval combo between a typed number and the STDEV fraction list, keeping the typed
        /// number in Tag.
        /// </summary>
        internal void updateIntervalControls()
        {
            string s;
            double v = 0;
            s = cmbMethod[cmbMethod.ItemIndex];
            // When leaving a standard-deviation method while a STDEV entry is shown, the list is
            // cleared and the number saved in Tag is restored with two decimals. For example, Tag
            // 1250 gives "12.50".
            if (s != LorlaRel.RENNORIX.__Global.GIS_RS_CLASSIFY_METHOD_SD &&
                s != LorlaRel.RENNORIX.__Global.GIS_RS_CLASSIFY_METHOD_SDC) {
                if (LorlaRel.RTL.__Global.Pos("STDEV", cmbInterval.Text) > 0) {
                    cmbInterval.ItemsClear();
                    cmbInterval.Text = LorlaRel.RTL.__Global.DotFloatToStrPrec(((long)cmbInterval.Tag) / 100d, 2);
                }
            }
            // Defined interval uses the typed interval instead of a class count.
            if (s == LorlaRel.RENNORIX.__Global.GIS_RS_CLASSIFY_METHOD_DI) {
                cmbInterval.Enabled = true;
                cmbClasses.Enabled = false;
            }
            else if (s == LorlaRel.RENNORIX.__Global.GIS_RS_CLASSIFY_METHOD_QR) {
                cmbInterval.Enabled = false;
                cmbClasses.Enabled = false;
            }
            else if (s == LorlaRel.RENNORIX.__Global.GIS_RS_CLASSIFY_METHOD_SD ||
                s == LorlaRel.RENNORIX.__Global.GIS_RS_CLASSIFY_METHOD_SDC) {
                // While a number is still in the text it is saved as value × 100, rounded; "12.5"
                // becomes 1250. Once a STDEV entry is shown the parse fails and the earlier Tag is
                // kept.
                if (LorlaRel.RTL.__Global.TryStrToFloat(cmbInterval.Text, out v)) {
                    cmbInterval.Tag = (IntPtr)LorlaRel.RTL.__Global.RoundS(v * 100);
                }
                // The fraction list is added only once, while empty, and starts on "1 STDEV";
                // classify maps these four indexes to 1, 1/2, 1/3 and 1/4.
                if (cmbInterval.ItemsCount == 0) {
                    cmbInterval.ItemsAdd("1 STDEV");
                    cmbInterval.ItemsAdd("1/2 STDEV");
                    cmbInterval.ItemsAdd("1/3 STDEV");
                    cmbInterval.ItemsAdd("1/4 STDEV");
                    cmbInterval.ItemIndex = 0;
                }
                cmbInterval.Enabled = true;
                cmbClasses.Enabled = false;
            }
            else {
                cmbInterval.Enabled = false;
                cmbClasses.Enabled = true;
            }
        }

        /// <summary>
        /// Enables either the colour controls or the ramp widget, then decides whether the style
        /// page is the last page (OK shown) or leads to the step page (Next shown).
        /// </summary>
        internal void updateStyleControls()
        {
            if (rdbColor.Checked) {
                lblStartColor.Enabled = true;
                lblEndColor.Enabled = true;
                cmbStartColor.Enabled = true;
                cmbEndColor.Enabled = true;
                wgtColorRamp.Enabled = false;
                // The middle colour, add and HSL options serve only GenerateRamp in simple mode.
                // In advanced mode classify reads just the start and end colours, so these are
                // disabled.
                if (wizardMode == 0) {
                    lblMiddleColor.Enabled = chkAverage.Checked;
                    cmbMiddleColor.Enabled = chkAverage.Checked;
                    chkRampAdd.Enabled = true;
                    chkUseHsl.Enabled = true;
                }
                else {
                    lblMiddleColor.Enabled = false;
                    cmbMiddleColor.Enabled = false;
                    chkRampAdd.Enabled = false;
                    chkUseHsl.Enabled = false;
                }
            }
            else if (rdbRamps.Checked) {
                lblStartColor.Enabled = false;
                lblMiddleColor.Enabled = false;
                lblEndColor.Enabled = false;
                cmbStartColor.Enabled = false;
                cmbMiddleColor.Enabled = false;
                cmbEndColor.Enabled = false;
                wgtColorRamp.Enabled = true;
                chkRampAdd.Enabled = false;
                chkUseHsl.Enabled = false;
            }
            // Ramps, or any advanced route, end on this page. Only simple mode with explicit
            // colours continues to the step page.
            if (rdbRamps.Checked || wizardMode == 1) {
                pageStyle.Next = null;
                BtnOK.Visible = true;
                BtnNext.Visible = false;
            }
            else {
                pageStyle.Next = pageStep;
                BtnOK.Visible = false;
                BtnNext.Visible = true;
            }
        }

        /// <summary>
        /// Configures a pixel classifier from the wizard's choices and applies it to a copy of the
        /// layer's parameter list. When statistics are missing it first runs a statistics dialog
        /// and applies the classifier from its callback, and only if the result is OK.
        /// </summary>
        internal bool classify()
        {
            string t;
            DRAROVEL_Color trc;
            DRAROVEL_Color brc;
            LorlaRel.RENNORIX.DRAROVEL_ParamsRender prc;
            bool result;
            // A copy of the layer's parameter list, so the classification writes into this list;
            // applyClassification frees it afterwards.
            var prm = new LorlaRel.RENNORIX.DRAROVEL_ParamsList();
            prm.Assign(layer.ParamsList);
            var classifier = new DRAROVEL_ClassificationPixel(layer);
            if (rdbUnique.Checked) {
                // Unique classification uses the band in paramsPixel, not the band combo.
                classifier.Band = LorlaRel.RTL.__Global.IntToStr(paramsPixel.Pixel.GridBand);
                classifier.Method = LorlaRel.RENNORIX.DRAROVEL_ClassificationMethod.Unique;
            }
            else {
                // A temporary render parameter object converts the start and end colour texts into
                // colours; it is freed in finally.
                prc = new LorlaRel.RENNORIX.DRAROVEL_ParamsRender();
                try {
                    prc.StartColorAsText = cmbStartColor.Value;
                    trc = prc.StartColor;
                    prc.EndColorAsText = cmbEndColor.Value;
                    brc = prc.EndColor;
                }
                finally {
                    Object __prc = (Object)prc;
                    LorlaRel.RTL.__Global.FreeObject(ref __prc);
                    prc = (LorlaRel.RENNORIX.DRAROVEL_ParamsRender)__prc;
                }
                classifier.Band = cmbBand[cmbBand.ItemIndex];
                // The class count is the combo index plus one, so index 4 gives 5 classes.
                classifier.NumClasses = cmbClasses.ItemIndex + 1;
                classifier.StartColor = trc;
                classifier.EndColor = brc;
                classifier.ShowLegend = true;
                t = cmbMethod[cmbMethod.ItemIndex];
                if (t == LorlaRel.RENNORIX.__Global.GIS_RS_CLASSIFY_METHOD_DI) {
                    classifier.Method = LorlaRel.RENNORIX.DRAROVEL_ClassificationMethod.DefinedInterval;
                    // The typed interval is parsed with a dot decimal separator.
                    classifier.Interval = LorlaRel.RTL.__Global.DotStrToFloat(cmbInterval.Text);
                }
                else if (t == LorlaRel.RENNORIX.__Global.GIS_RS_CLASSIFY_METHOD_EI) {
                    classifier.Method = LorlaRel.RENNORIX.DRAROVEL_ClassificationMethod.EqualInterval;
                }
                else if (t == LorlaRel.RENNORIX.__Global.GIS_RS_CLASSIFY_METHOD_GI) {
                    classifier.Method = LorlaRel.RENNORIX.DRAROVEL_ClassificationMethod.GeometricalInterval;
                }
                else if (t == LorlaRel.RENNORIX.__Global.GIS_RS_CLASSIFY_METHOD_KM) {
                    classifier.Method = LorlaRel.RENNORIX.DRAROVEL_ClassificationMethod.KMeans;
                }
                else if (t == LorlaRel.RENNORIX.__Global.GIS_RS_CLASSIFY_METHOD_NB) {
                    classifier.Method = LorlaRel.RENNORIX.DRAROVEL_ClassificationMethod.NaturalBreaks;
                }
                else if (t == LorlaRel.RENNORIX.__Global.GIS_RS_CLASSIFY_METHOD_QN) {
                    classifier.Method = LorlaRel.RENNORIX.DRAROVEL_ClassificationMethod.Quantile;
                }
                else if (t == LorlaRel.RENNORIX.__Global.GIS_RS_CLASSIFY_METHOD_QR) {
                    classifier.Method = LorlaRel.RENNORIX.DRAROVEL_ClassificationMethod.Quartile;
                }
                else if (t == LorlaRel.RENNORIX.__Global.GIS_RS_CLASSIFY_METHOD_SD) {
                    classifier.Method = LorlaRel.RENNORIX.DRAROVEL_ClassificationMethod.StandardDeviation;
                }
                else if (t == LorlaRel.RENNORIX.__Global.GIS_RS_CLASSIFY_METHOD_SDC) {
                    classifier.Method = LorlaRel.RENNORIX.DRAROVEL_ClassificationMethod.StandardDeviationWithCentral;
                }
                else {
                    // Any method text that matches none of the constants falls back to natural
                    // breaks.
                    classifier.Method = LorlaRel.RENNORIX.DRAROVEL_ClassificationMethod.NaturalBreaks;
                }
                if (t == LorlaRel.RENNORIX.__Global.GIS_RS_CLASSIFY_METHOD_SD ||
                    t == LorlaRel.RENNORIX.__Global.GIS_RS_CLASSIFY_METHOD_SDC) {
                    // The STDEV entry index becomes a fraction: 0 → 1, 1 → 0.5, 2 → about 0.333, 3
                    // → 0.25. Any other index, such as -1 when nothing is selected, falls back to
                    // 1.
                    switch (cmbInterval.ItemIndex) {
                    case 0:
                        classifier.Interval = 1;
                        break;
                    case 1:
                        classifier.Interval = 1d / 2;
                        break;
                    case 2:
                        classifier.Interval = 1d / 3;
                        break;
                    case 3:
                        classifier.Interval = 1d / 4;
                        break;
                    default:
                        classifier.Interval = 1;
                        break;
                    }
                }
            }
            if (classifier.MustCalculateStatistics()) {
                var stat_exec = new LorlaRel.RENNORIX.PVL.DRAROVEL_ControlStatistics(this);

                LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControlLegendGridWiz self = this;
	            void action(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalResult _modal_result) {
		            if (_modal_result != LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalResult.OK) {
			            return;
		            }
		            self.applyClassification(classifier, prm);
	            }

                stat_exec.Execute(layer, OnHelpEvent, action);
            }
            else {
                applyClassification(classifier, prm);
            }
            // True is returned even when the classification is deferred to the statistics dialog's
            // callback.
            result = true;
            return result;
        }

        /// <summary>
        /// Returns the colour maps from the ramp widget for a computed class count. In simple mode
        /// the count is the argument a; in advanced mode it is derived from the selected method.
        /// </summary>
        internal DRAROVEL_ColorMap[] getColorRamp(int a)
        {
            int cnt;
            string s;
            double m = 0;
            cnt = a;
            if (rdbAdvanced.Checked) {
                s = cmbMethod[cmbMethod.ItemIndex];
                if (s == LorlaRel.RENNORIX.__Global.GIS_RS_CLASSIFY_METHOD_SD ||
                    s == LorlaRel.RENNORIX.__Global.GIS_RS_CLASSIFY_METHOD_SDC) {
                    // Standard-deviation methods pass a count of 0 to the widget.
                    cnt = 0;
                }
                else if (s == LorlaRel.RENNORIX.__Global.GIS_RS_CLASSIFY_METHOD_QR) {
                    cnt = 4;
                }
                else if (s == LorlaRel.RENNORIX.__Global.GIS_RS_CLASSIFY_METHOD_DI
                		&& LorlaRel.RTL.__Global.TryStrToFloat(cmbInterval.Text, out m)) {
                    // Defined interval divides the layer's height range by the typed interval and
                    // rounds up. For a range of 0 to 95 and an interval of 10, ceil(9.5) = 10
                    // entries. If the text is not a number, the class count is used instead.
                    cnt = LorlaRel.RTL.__Global.CeilS((layer.MaxHeight - layer.MinHeight) / m);
                }
                else {
                    cnt = cmbClasses.ItemIndex + 1;
                }
            }
            DRAROVEL_ColorMap[] result = wgtColorRamp.Value(cnt);
            return result;
        }

        protected internal override void doDestroy()
        {
            base.doDestroy();
        }

        /// <summary>
        /// Sets the caption and a 420×270 client area. initClassifyPage and initStylePage compute
        /// their column widths from ClientWidth, so they depend on this size.
        /// </summary>
        protected internal override void DoInitForm()
        {
            Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_WIZARD_GRID);
            ClientHeight = 270;
            ClientWidth = 420;
            Name = "DRAROVEL_PvlControlLegendGridWiz";
        }

        /// <summary>
        /// Pages are added in the order choose, classify, analyze, style, step, so Execute's
        /// Pages.Activate(0, …) opens the choose page. linkPages must come after all five builders,
        /// and OK stays hidden until updateStyleControls shows it on a final style page.
        /// </summary>
        protected internal override void DoInitControls()
        {
            initChoosePage();
            initClassifyPage();
            initAnalyzePage();
            initStylePage();
            initStepPage();
            linkPages();
            Pages.OnPageChange = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent(doPageChange);
            BtnOK.Visible = false;
        }

        /// <summary>
        /// Seeds the editors from the layer's heights: average is the midpoint, step a hundredth of
        /// the range, legend step a tenth, and the interval text twice the legend step. For
        /// example, heights 100..300 give average 200, step 2, legend step 20 and interval "40". It
        /// then fills the band list and shows the wizard.
        /// </summary>
        public DRAROVEL_PvlModalResult Execute(DRAROVEL_LayerPixel _layer, LorlaRel.RENNORIX.DRAROVEL_ParamsSectionPixel _params, LorlaRel.RENNORIX.DRAROVEL_HelpEvent _onhelp, System.Action<LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalResult> _proc)
        {
            Pages.Activate(0, this);
            layer = _layer;
            paramsPixel = _params;
            OnHelpEvent = _onhelp;
            BtnHelp.Visible = OnHelpEvent != null;
            vvdMin.Value = _layer.MinHeight;
            vvdAverage.Value = ((_layer.MaxHeight - _layer.MinHeight) / 2f) + _layer.MinHeight;
            vvdMax.Value = _layer.MaxHeight;
            vvdStep.Value = (_layer.MaxHeight - _layer.MinHeight) / 100f;
            vvdLegendStep.Value = (_layer.MaxHeight - _layer.MinHeight) / 10f;
            // With a zero range both steps are zero, so this substitution still leaves the step at
            // zero.
            if (vvdStep.Value == 0) {
                vvdStep.Value = vvdLegendStep.Value;
            }
            int i;
            int __tmp = 1;
            int __stop = _layer.BandsCount;
            // Adds "1" through BandsCount and selects the first band.
            for (i = __tmp; i <= __stop; i++) {
                cmbBand.ItemsAdd(LorlaRel.RTL.__Global.IntToStr(i));
            }
            cmbBand.ItemIndex = 0;
            cmbInterval.Text = LorlaRel.RTL.__Global.DotFloatToStr(vvdLegendStep.Value * 2);
            // Set just before the wizard is shown, which lets doPageChange start acting.
            isExecuted = true;
            // ShowModal receives the callback and a flag for whether one was given.
            return (DRAROVEL_PvlModalResult)ShowModal(_proc, _proc != null);
        }

        public DRAROVEL_PvlModalResult Execute(DRAROVEL_LayerPixel _layer, LorlaRel.RENNORIX.DRAROVEL_ParamsSectionPixel _params, System.Action<LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalResult> _proc)
        {
            // Same as the full overload, with no help handler.
            return Execute(_layer, _params, null, _proc);
        }

        public DRAROVEL_PvlModalResult Execute(DRAROVEL_LayerPixel _layer, LorlaRel.RENNORIX.DRAROVEL_ParamsSectionPixel _params)
        {
            // Same as the full overload, with no help handler and no callback.
            return Execute(_layer, _params, null, null);
        }

        public override DRAROVEL_PvlBase.MetaClass GetMetaClass()
        {
            return MetaClass.Instance;
        }

        public DRAROVEL_PvlControlLegendGridWiz(Object _parent) : base(_parent)
        {}

        /// <summary>
        /// Factory metadata for the wizard: a single shared Instance reports the wizard's type and
        /// creates new instances for a given parent.
        /// </summary>
        public class MetaClass : DRAROVEL_PvlModalWizard.MetaClass
        {
            public readonly static DRAROVEL_PvlControlLegendGridWiz.MetaClass Instance = new DRAROVEL_PvlControlLegendGridWiz.MetaClass();

            protected internal MetaClass()
            {}

            public override System.Type ActualType()
            {
                return typeof(DRAROVEL_PvlControlLegendGridWiz);
            }

            public override Object @new(Object _parent)
            {
                return new DRAROVEL_PvlControlLegendGridWiz(_parent);
            }
        }
    }
}
