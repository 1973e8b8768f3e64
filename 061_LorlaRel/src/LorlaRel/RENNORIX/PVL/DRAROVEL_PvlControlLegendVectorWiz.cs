/*
 * A modal multi-page wizard that writes rendering sections into a vector layer's parameter list.
 * Execute stores the layer, the shape type and the caller's DRAROVEL_ParamsList, fills the field
 * lists and shows the dialog. Leaving the Choose page sets wizardMode, which selects the simple
 * chain (Choose, Formula, Analyze, Render, Style) or the advanced chain (Choose, Field, Render,
 * Style). On the simple chain, doAnalyzeEnter scans shapes through analyzeValues to gather unique
 * values and a min/max range, and applySimple turns these into one section per value or one ranged
 * render section. On the advanced chain, applyAdvanced passes the chosen field, method and style
 * to DRAROVEL_ClassificationVector, and classify copies the result back into the caller's list.
 */
namespace LorlaRel.RENNORIX.PVL {
  using System ;

  using LorlaRel.RTL ;

  /// <summary>
  /// Wizard for vector render. 
  /// </summary>
  public class DRAROVEL_PvlControlLegendVectorWiz : DRAROVEL_PvlModalWizard
  {
    /// <summary>
    /// First page: the simple or advanced choice read by doChooseExit. The string fields named grp*
    /// hold the group names that tie each set of radio buttons together.
    /// </summary>
    private DRAROVEL_PvlPage             pageChoose ;
    private string                   grpChoose ;
    private DRAROVEL_PvlRadioButton      rbSimple ;
    private DRAROVEL_PvlRadioButton      rbAdvanced ;
    /// <summary>
    /// Simple-path page where the user enters the expression that is evaluated per shape, and
    /// chooses a limited or a full scan for doAnalyzeEnter.
    /// </summary>
    private DRAROVEL_PvlPage             pageFormula ;
    private DRAROVEL_PvlLabel            lblFormula ;
    private DRAROVEL_PvlSearchBox        sbxFormula ;
    private string                   grpFormula ;
    private DRAROVEL_PvlRadioButton      rbLimitScan ;
    private DRAROVEL_PvlRadioButton      rbFullScan ;
    /// <summary>
    /// Simple-path page that shows the scan result: unique values on the left, and min/max/average
    /// edits for a continuous range on the right.
    /// </summary>
    private DRAROVEL_PvlPage             pageAnalyze ;
    private string                   grpAnalyze ;
    private DRAROVEL_PvlRadioButton      rbUnique ;
    private DRAROVEL_PvlLabel            lblUnique ;
    private DRAROVEL_PvlListBox          lbxUnique ;
    private DRAROVEL_PvlRadioButton      rbContinuous ;
    private DRAROVEL_PvlLabel            lblMin ;
    private DRAROVEL_PvlEdit             edtMin ;
    private DRAROVEL_PvlLabel            lblMax ;
    private DRAROVEL_PvlEdit             edtMax ;
    private DRAROVEL_PvlCheckBox         chkAvg ;
    private DRAROVEL_PvlEdit             edtAvg ;
    private DRAROVEL_PvlCheckBox         chkLog ;
    /// <summary>
    /// Page where the user picks the feature kind (marker, line or area, in gbxValue) and the
    /// property that varies (size, color, outline width or outline color, in gbxShape).
    /// </summary>
    private DRAROVEL_PvlPage             pageRender ;
    private DRAROVEL_PvlGroupBox         gbxShape ;
    private string                   grpRenderFeature ;
    private DRAROVEL_PvlRadioButton      rbMarker ;
    private DRAROVEL_PvlRadioButton      rbLine ;
    private DRAROVEL_PvlRadioButton      rbArea ;
    private DRAROVEL_PvlGroupBox         gbxValue ;
    private string                   grpRenderValue ;
    private DRAROVEL_PvlRadioButton      rbSize ;
    private DRAROVEL_PvlRadioButton      rbOutlineWidth ;
    private DRAROVEL_PvlRadioButton      rbColor ;
    private DRAROVEL_PvlRadioButton      rbOutlineColor ;
    private DRAROVEL_PvlCheckBox         chkShowLegend ;
    /// <summary>
    /// Page for the start/end size, start/end color or color ramp that the sections get; its
    /// controls are enabled according to the Render page choice.
    /// </summary>
    private DRAROVEL_PvlPage             pageStyle ;
    private string                   grpStyle ;
    private DRAROVEL_PvlRadioButton      rbStyleSize ;
    private DRAROVEL_PvlLabel            lblStartSize ;
    private DRAROVEL_PvlSizeComboBox     cmbStartSize ;
    private DRAROVEL_PvlLabel            lblEndSize ;
    private DRAROVEL_PvlSizeComboBox     cmbEndSize ;
    private DRAROVEL_PvlRadioButton      rbStyleColor ;
    private DRAROVEL_PvlLabel            lblStartColor ;
    private DRAROVEL_PvlColorComboBox    cmbStartColor ;
    private DRAROVEL_PvlRadioButton      rbStyleRamp ;
    private DRAROVEL_PvlLabel            lblEndColor ;
    private DRAROVEL_PvlColorComboBox    cmbEndColor ;
    private DRAROVEL_PvlColorRampWidget  wgtColorRamp ;
    /// <summary>
    /// Advanced-path page: numeric field, classification method, class count and interval for
    /// applyAdvanced.
    /// </summary>
    private DRAROVEL_PvlPage             pageField ;
    private DRAROVEL_PvlLabel            lblField ;
    private DRAROVEL_PvlComboBox         cmbField ;
    private DRAROVEL_PvlLabel            lblMethod ;
    private DRAROVEL_PvlComboBox         cmbMethod ;
    private DRAROVEL_PvlLabel            lblClasses ;
    private DRAROVEL_PvlComboBox         cmbClasses ;
    private DRAROVEL_PvlLabel            lblInterval ;
    private DRAROVEL_PvlComboEdit        cmbInterval ;
    /// <summary>
    /// Layer passed to Execute; it is scanned by doAnalyzeEnter/analyzeValues and given to the
    /// classifier.
    /// </summary>
    private DRAROVEL_LayerVector         vectorLayer ;
    /// <summary>
    /// Caller's list, held by reference. applySimple and classify overwrite its content through
    /// Assign, and doAnalyzeEnter reads the query of its first section.
    /// </summary>
    private DRAROVEL_ParamsList          paramsList ;
    /// <summary>
    /// Every name offered for the simple-path formula: the fixed GIS_ names plus each layer field
    /// with flag bit 8 set. Owned by the wizard and freed in doDestroy.
    /// </summary>
    private LorlaRel.RTL.TStringList formulaFields ;
    /// <summary>
    /// Subset used for the advanced field combo and, in advanced mode, for the style combos' field
    /// lists. It holds GIS_UID, geometry names depending on the layer's shapes and 3D flag, and
    /// Number/Float layer fields.
    /// </summary>
    private LorlaRel.RTL.TStringList numericFields ;

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="_parent">
    /// owner parent object
    /// </param>
    public DRAROVEL_PvlControlLegendVectorWiz(
      object _parent
    )
      : base( _parent )
    {
    }

    /// <summary>
    /// Bundles the sorted string list used for duplicate checks with the wizard, so the static
    /// helpers can reach uniqueValues, uniqueLimit and uniqueLimitExceeded.
    /// </summary>
    internal struct TMacroEncodeParams
    {
      public LorlaRel.RTL.TStringList lst;
      public DRAROVEL_PvlControlLegendVectorWiz wizard ;
    }

    /// <summary>
    /// Cap on the number of distinct values kept by TryFindAsString. The 257th distinct value with
    /// the default is not stored; it sets uniqueLimitExceeded. DoInitForm assigns 256 again.
    /// </summary>
    private int uniqueLimit = 256 ;

    /// <summary>
    /// Maximum number of unique elements to start wizard.
    /// Default value is 256
    /// </summary>
    public int UniqueLimit
    {
      get
      {
        return uniqueLimit;
      }
      set
      {
        uniqueLimit = value;
      }
    }

    /// <summary>
    /// Shape budget for a limited scan. doAnalyzeEnter passes it as the loop limit; a full scan
    /// uses Int32.MaxValue. DoInitForm assigns 16384 again.
    /// </summary>
    private int uniqueSearchLimit = 16384 ;

    /// <summary>
    /// Maximum number of shapes which should be scanned to find unique.
    /// Default value is 16384
    /// </summary>
    public int UniqueSearchLimit
    {
      get
      {
        return uniqueSearchLimit;
      }
      set
      {
        uniqueSearchLimit = value;
      }
    }

    /// <summary>
    /// Holds the arguments of analyzeValues so that the scan can run later, as the callback of the
    /// statistics dialog started in doAnalyzeEnter.
    /// </summary>
    internal sealed class TAnalyzeContext
    {
      public DRAROVEL_PvlControlLegendVectorWiz wizard ;
      public DRAROVEL_Shape shp ;
      public DRAROVEL_SqlQuery sql ;
      public int limit;
      public bool first_run ;
      public LorlaRel.RTL.TStringList lst ;
      /// <summary>
      /// Runs the deferred scan only when the statistics dialog closes with OK. On any other result
      /// nothing is analyzed, and the Analyze page keeps what it showed before.
      /// </summary>
      public void DoAnalyze( DRAROVEL_PvlModalResult _modal_result )
      {
        if( _modal_result != DRAROVEL_PvlModalResult.OK )
          return ;

        wizard.analyzeValues( shp, sql, limit, first_run, lst ) ;
      }
    }
      
    /// <inheritdoc/>
    protected internal override void BtnOKClick(
      object _sender
    )
    {

      // wizardMode 0 is the simple path and applies synchronously; any other value takes the
      // advanced path. There, a false result keeps the dialog open because base.BtnOKClick is
      // skipped.
      if( wizardMode == 0 ) {
        applySimple() ;
      }
      else {
        if( !applyAdvanced() )
          return ;
      }

      base.BtnOKClick( _sender ) ;
    }

    /// <summary>
    /// Builds the Formula page: label, search box, then the two scan radios stacked below it. The
    /// limited scan is the default. Place receives a width and height, then a control and offset
    /// for horizontal position, then a control and offset for vertical position, and null anchors
    /// measure from the page edge.
    /// </summary>
    internal void initFormulaPage(
    )
    {
      pageFormula = Pages.AddPage() ;
      grpFormula = "grpFormula" ;
      lblFormula = new DRAROVEL_PvlLabel( pageFormula.Context ) ;
      lblFormula.Place(
        pageFormula.Width - 2 * Context.HMargin,
        0,
        null,
        Context.HMargin,
        null,
        Context.VMargin
      ) ;
      lblFormula.Caption = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_WIZARD_FORMULA ) ;
      sbxFormula = new DRAROVEL_PvlSearchBox( pageFormula.Context ) ;
      sbxFormula.Place(
        pageFormula.Width - 2 * Context.HMargin,
        0,
        null,
        Context.HMargin,
        lblFormula,
        0
      ) ;
      // Each edit re-checks whether Next may be enabled, so the user cannot leave this page with
      // an empty expression.
      sbxFormula.OnChange = doFormulaChange ;
      rbLimitScan = new DRAROVEL_PvlRadioButton( pageFormula.Context ) ;
      rbLimitScan.Group = grpFormula ;
      rbLimitScan.Place(
        pageFormula.Width - 2 * Context.HMargin,
        0,
        null,
        Context.HMargin,
        sbxFormula,
        0
      ) ;
      rbLimitScan.Caption = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_WIZARD_RDBLIMITSCAN ) ;
      rbLimitScan.Checked = true ;
      rbFullScan = new DRAROVEL_PvlRadioButton( pageFormula.Context ) ;
      rbFullScan.Group = grpFormula ;
      rbFullScan.Place(
        pageFormula.Width - 2 * Context.HMargin,
        0,
        null,
        Context.HMargin,
        rbLimitScan,
        0
      ) ;
      rbFullScan.Caption = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_WIZARD_RDBFULLSCAN ) ;
      // doFormulaEnter enables Next only if the box already has text; doFormulaExit re-enables it
      // for the following pages.
      pageFormula.OnExit = doFormulaExit ;
      pageFormula.OnEnter = doFormulaEnter ;
    }

    /// <summary>
    /// Builds the advanced Field page. The field combo takes the full row, and below it the method
    /// sits in the left column while classes and interval sit in two narrower columns to its right.
    /// </summary>
    internal void initFieldPage(
    ) 
    {
      pageField = Pages.AddPage();
      lblField = new DRAROVEL_PvlLabel( pageField.Context ) ;
      lblField.Place(
        pageField.Width - 2 * Context.HMargin,
        0,
        null,
        Context.HMargin,
        null,
        Context.VMargin
      ) ;
      lblField.Caption = LorlaRel.RENNORIX.__Global._rsrcna( LorlaRel.RENNORIX.__Global.GIS_RS_FIELDFACTOR_FIELD ) ;
      cmbField = new DRAROVEL_PvlComboBox( pageField.Context ) ;
      cmbField.Place(
        lblField.Width,
        0,
        null,
        Context.HMargin,
        lblField,
        0
      ) ;
      // The width comes from sbxFormula.Width on the Formula page, so initFormulaPage must run
      // first. Execute repeats these placements with the same formulas.
      lblMethod = new DRAROVEL_PvlLabel( pageField.Context ) ;
      lblMethod.Place(
        (int)LorlaRel.RTL.__Global.RoundS( sbxFormula.Width / 2d - Context.HMargin ),
        0,
        null,
        Context.HMargin,
        cmbField,
        0
      ) ;
      lblMethod.Caption = LorlaRel.RENNORIX.__Global._rsrcna( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_WIZARD_CLASSIFY_METHOD ) ;
      cmbMethod = new DRAROVEL_PvlComboBox( pageField.Context ) ;
      cmbMethod.Place(
        lblMethod.Width,
        0,
        null,
        Context.HMargin,
        lblMethod,
        0
      ) ;
      cmbMethod.OnChange = doMethodChange ;
      lblClasses = new DRAROVEL_PvlLabel( pageField.Context ) ;
      lblClasses.Place(
        (int)LorlaRel.RTL.__Global.RoundS( lblMethod.Width / 2d ),
        0,
        lblMethod,
        Context.HMargin,
        cmbField,
        0
      ) ;
      lblClasses.Caption = LorlaRel.RENNORIX.__Global._rsrcna( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_WIZARD_CLASSIFY_CLASSES ) ;
      cmbClasses = new DRAROVEL_PvlComboBox( pageField.Context ) ;
      cmbClasses.Place(
        lblClasses.Width,
        0,
        cmbMethod,
        Context.HMargin,
        lblClasses,
        0
      ) ;
      lblInterval = new DRAROVEL_PvlLabel( pageField.Context ) ;
      lblInterval.Place(
        lblClasses.Width,
        0,
        lblClasses,
        Context.HMargin,
        cmbField,
        0
      ) ;
      lblInterval.Caption = LorlaRel.RENNORIX.__Global._rsrcna( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_WIZARD_CLASSIFY_INTERVAL ) ;
      cmbInterval = new DRAROVEL_PvlComboEdit( pageField.Context ) ;
      cmbInterval.Place(
        lblInterval.Width,
        0,
        cmbClasses,
        Context.HMargin,
        lblInterval,
        0
      ) ;
      // The default interval used by the defined-interval method. doMethodChange saves it in Tag
      // as a hundredfold integer while the standard-deviation items replace it.
      cmbInterval.Text = "100" ;

      int i ;
      for( i = 1; i <= 9; ++i )
        cmbClasses.ItemsAdd( LorlaRel.RTL.__Global.IntToStr( i ) ) ;
      // Items are "1" to "9", so index 4 selects 5 classes. applyAdvanced turns the index back
      // into a count as ItemIndex + 1.
      cmbClasses.ItemIndex = 4 ;

      // applyAdvanced and doMethodChange identify the method by comparing the selected text with
      // these resource constants, not by index.
      cmbMethod.ItemsAdd( LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_CLASSIFY_METHOD_DI ) ) ;
      cmbMethod.ItemsAdd( LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_CLASSIFY_METHOD_EI ) ) ;
      cmbMethod.ItemsAdd( LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_CLASSIFY_METHOD_GI ) ) ;
      cmbMethod.ItemsAdd( LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_CLASSIFY_METHOD_NB ) ) ;
      cmbMethod.ItemsAdd( LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_CLASSIFY_METHOD_KM ) ) ;
      cmbMethod.ItemsAdd( LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_CLASSIFY_METHOD_QN ) ) ;
      cmbMethod.ItemsAdd( LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_CLASSIFY_METHOD_QR ) ) ;
      cmbMethod.ItemsAdd( LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_CLASSIFY_METHOD_SD ) ) ;
      cmbMethod.ItemsAdd( LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_CLASSIFY_METHOD_SDC ) ) ;

      // Index 3 is the fourth item added, the NB method, which matches the NaturalBreaks fallback
      // in applyAdvanced.
      cmbMethod.ItemIndex = 3 ;

      // doFieldExit chooses the color schema of the ramp from the selected method.
      pageField.OnExit = doFieldExit ;

    }

    /// <summary>
    /// Builds the Choose page with two 200-pixel radios centred horizontally: left = Pages.Width/2
    /// - 100. With a 390-wide page that gives 95, so the radio spans 95 to 295.
    /// </summary>
    internal void initChoosePage(
    ) 
    {
      pageChoose = Pages.AddPage() ;
      grpChoose = "grpChoose" ;
      rbSimple = new DRAROVEL_PvlRadioButton( pageChoose.Context ) ;
      rbSimple.Group = grpChoose ;
      rbSimple.Place(
        200,
        0,
        null,
        (int)LorlaRel.RTL.__Global.RoundS( Pages.Width / 2d - 100d ),
        null,
        (int)LorlaRel.RTL.__Global.RoundS( Pages.Height / 2d - 2 * Context.HMargin - BtnHelp.Height )
      ) ;
      rbSimple.Caption = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_WIZARD_CLASSIFY_SIMPLE ) ;
      rbSimple.Checked = true ;
      rbAdvanced = new DRAROVEL_PvlRadioButton( pageChoose.Context ) ;
      rbAdvanced.Group = grpChoose ;
      rbAdvanced.Place(
        200,
        0,
        null,
        (int)LorlaRel.RTL.__Global.RoundS( Pages.Width / 2d - 100d ),
        rbSimple,
        0
      ) ;
      rbAdvanced.Caption = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_WIZARD_CLASSIFY_ADVANCED ) ;
      // doChooseExit reads the radios and rewires pageChoose.Next to the Formula or the Field
      // page.
      pageChoose.OnExit = doChooseExit ;
    }

    /// <summary>
    /// Builds the Analyze page in two columns. The left column holds the unique radio, its label
    /// and the list, and the right column holds the continuous radio with min, max, optional
    /// average and log. Each column is about half the page width minus margins.
    /// </summary>
    internal void initAnalyzePage(
    ) 
    {
      pageAnalyze = Pages.AddPage() ;
      grpAnalyze = "grpAnalyze" ;
      rbUnique = new DRAROVEL_PvlRadioButton( pageAnalyze.Context ) ;
      rbUnique.Group = grpAnalyze ;
      rbUnique.Place(
        (int)LorlaRel.RTL.__Global.RoundS( ( pageAnalyze.Width - Context.HMargin ) / 2d - Context.HSpace ),
        0,
        null,
        Context.HMargin,
        null,
        Context.VMargin
      ) ;
      rbUnique.Caption = LorlaRel.RENNORIX.__Global._rsrcna( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_WIZARD_RDBUNIQUE ) ;
      rbUnique.Checked = true ;
      // All three clickable controls share doAnalyzeClick, which enables the column that matches
      // the checked radio.
      rbUnique.OnClick = doAnalyzeClick ;
      lblUnique = new DRAROVEL_PvlLabel( pageAnalyze.Context ) ;
      lblUnique.Place(
        rbUnique.Width,
        0,
        null,
        Context.HMargin,
        rbUnique,
        0
      ) ;
      lblUnique.Caption = LorlaRel.RENNORIX.__Global._rsrcna( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_WIZARD_LBLUNIQUE ) ;
      // Created here but placed at the end, because its height depends on where edtAvg ends up in
      // the right column.
      lbxUnique = new DRAROVEL_PvlListBox( pageAnalyze.Context ) ;
      rbContinuous = new DRAROVEL_PvlRadioButton( pageAnalyze.Context ) ;
      rbContinuous.Group = grpAnalyze ;
      rbContinuous.Place(
        rbUnique.Width,
        0,
        rbUnique,
        Context.HSpace,
        null,
        Context.VMargin
      ) ;
      rbContinuous.Caption = LorlaRel.RENNORIX.__Global._rsrcna( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_WIZARD_RDBCONTINOUS ) ;
      rbContinuous.OnClick = doAnalyzeClick ;
      lblMin = new DRAROVEL_PvlLabel( pageAnalyze.Context ) ;
      lblMin.Place(
        rbContinuous.Width,
        0,
        rbUnique,
        Context.HSpace,
        rbContinuous,
        0
      ) ;
      lblMin.Caption = LorlaRel.RENNORIX.__Global._rsrcna( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_WIZARD_LBLMIN ) ;
      edtMin = new DRAROVEL_PvlEdit( pageAnalyze.Context ) ;
      edtMin.Place(
        rbContinuous.Width,
        0,
        rbUnique,
        Context.HSpace,
        lblMin,
        0
      ) ;
      lblMax = new DRAROVEL_PvlLabel( pageAnalyze.Context ) ;
      lblMax.Place(
        rbContinuous.Width,
        0,
        rbUnique,
        Context.HSpace,
        edtMin,
        0
      ) ;
      lblMax.Caption = LorlaRel.RENNORIX.__Global._rsrcna( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_WIZARD_LBLMAX ) ;
      edtMax = new DRAROVEL_PvlEdit( pageAnalyze.Context ) ;
      edtMax.Place(
        rbContinuous.Width,
        0,
        rbUnique,
        Context.HSpace,
        lblMax,
        0
      ) ;
      chkAvg = new DRAROVEL_PvlCheckBox( pageAnalyze.Context ) ;
      chkAvg.Place(
        rbContinuous.Width,
        0,
        rbUnique,
        Context.HSpace,
        edtMax,
        0
      ) ;
      chkAvg.Caption = LorlaRel.RENNORIX.__Global._rsrcna( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_WIZARD_CHKAVG ) ;
      chkAvg.OnClick = doAnalyzeClick ;
      edtAvg = new DRAROVEL_PvlEdit( pageAnalyze.Context ) ;
      edtAvg.Place(
        rbContinuous.Width,
        0,
        rbUnique,
        Context.HSpace,
        chkAvg,
        0
      ) ;
      chkLog = new DRAROVEL_PvlCheckBox( pageAnalyze.Context ) ;
      chkLog.Place(
        rbContinuous.Width,
        0,
        rbUnique,
        Context.HSpace,
        edtAvg,
        0
      ) ;
      chkLog.Caption = LorlaRel.RENNORIX.__Global._rsrcna( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_WIZARD_CHKLOG ) ;
      // OnEnter rescans the data each time the page is shown. BeforeExit can cancel the page
      // change with Pages.Abort.
      pageAnalyze.OnEnter = doAnalyzeEnter ;
      pageAnalyze.BeforeExit = doAnalyzeBeforeExit ;
      // Height = bottom of edtAvg - (bottom of lblUnique + VSpace), so the list ends level with
      // the last edit of the right column.
      lbxUnique.Place(
        rbUnique.Width - Context.VMargin,
        edtAvg.Top + edtAvg.Height - ( lblUnique.Top + lblUnique.Height + Context.VSpace ),
        null,
        Context.HMargin,
        lblUnique,
        0
      ) ;
    }

    /// <summary>
    /// Builds the Render page with two side-by-side group boxes and a legend check box below them.
    /// The boxes start 110 high and are shrunk to fit their content once the last radio has been
    /// placed.
    /// </summary>
    internal void initRenderPage(
    )  
    {
      pageRender = Pages.AddPage() ;
      grpRenderValue = "grpRenderValue" ;
      grpRenderFeature = "grpRenderFeature" ;
      // gbxValue holds the marker/line/area choice (group grpRenderValue). gbxShape, to its right,
      // holds the varying property (group grpRenderFeature).
      gbxValue = new DRAROVEL_PvlGroupBox( pageRender.Context ) ;
      gbxValue.Place(
        (int)LorlaRel.RTL.__Global.RoundS( ( pageRender.Width - Context.HMargin ) / 2d - Context.HSpace ),
        110,
        null,
        Context.HMargin,
        null,
        Context.VMargin
      ) ;
      gbxValue.Caption = LorlaRel.RENNORIX.__Global._rsrcna( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_WIZARD_GRPVALUE ) ;
      rbMarker = new DRAROVEL_PvlRadioButton( gbxValue.Context ) ;
      rbMarker.Group = grpRenderValue ;
      rbMarker.Place(
        gbxValue.Width - 2 * Context.HMargin,
        0,
        null,
        gbxValue.Context.HMargin,
        null,
        gbxValue.Context.VMargin
      ) ;
      rbMarker.Caption = LorlaRel.RENNORIX.__Global._rsrcna( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_WIZARD_RDBMARKER ) ;
      rbLine = new DRAROVEL_PvlRadioButton( gbxValue.Context ) ;
      rbLine.Group = grpRenderValue ;
      rbLine.Place(
        rbMarker.Width,
        0,
        null,
        gbxValue.Context.HMargin,
        rbMarker,
        0
      ) ;
      rbLine.Caption = LorlaRel.RENNORIX.__Global._rsrcna( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_WIZARD_RDBLINE ) ;
      rbArea = new DRAROVEL_PvlRadioButton( gbxValue.Context ) ;
      rbArea.Group = grpRenderValue ;
      rbArea.Place(
        rbMarker.Width,
        0,
        null,
        gbxValue.Context.HMargin,
        rbLine,
        0
      ) ;
      rbArea.Caption = LorlaRel.RENNORIX.__Global._rsrcna( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_WIZARD_RDBAREA ) ;
      // Created before gbxShape but placed only after the group box heights are final, because it
      // is anchored below gbxValue.
      chkShowLegend = new DRAROVEL_PvlCheckBox( pageRender.Context ) ;
      chkShowLegend.Caption = LorlaRel.RENNORIX.__Global._rsrcna( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_INCLUDEINLEGEND ) ;
      chkShowLegend.Checked = true ;
      gbxShape = new DRAROVEL_PvlGroupBox( pageRender.Context ) ;
      gbxShape.Place(
        gbxValue.Width,
        110,
        gbxValue,
        Context.HSpace,
        null,
        Context.VMargin
      ) ;
      gbxShape.Caption = LorlaRel.RENNORIX.__Global._rsrcna( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_WIZARD_GRPSHAPE ) ;
      rbSize = new DRAROVEL_PvlRadioButton( gbxShape.Context ) ;
      rbSize.Group = grpRenderFeature ;
      rbSize.Place(
        gbxShape.Width - 2 * gbxValue.Context.HMargin,
        0,
        null,
        gbxValue.Context.HMargin,
        null,
        gbxValue.Context.VMargin
      ) ;
      rbSize.Caption = LorlaRel.RENNORIX.__Global._rsrcna( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_WIZARD_RBDSIZE ) ;
      rbColor = new DRAROVEL_PvlRadioButton( gbxShape.Context ) ;
      rbColor.Group = grpRenderFeature ;
      rbColor.Place(
        rbSize.Width,
        0,
        null,
        gbxValue.Context.HMargin,
        rbSize,
        0
      ) ;
      rbColor.Caption = LorlaRel.RENNORIX.__Global._rsrcna( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_COLOR ) ;
      rbOutlineWidth = new DRAROVEL_PvlRadioButton( gbxShape.Context ) ;
      rbOutlineWidth.Group = grpRenderFeature ;
      rbOutlineWidth.Place(
        rbSize.Width,
        0,
        null,
        gbxValue.Context.HMargin,
        rbColor,
        0
      ) ;
      rbOutlineWidth.Caption = LorlaRel.RENNORIX.__Global._rsrcna( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_WIZARD_OUTLINEWIDTH ) ;
      rbOutlineColor = new DRAROVEL_PvlRadioButton( gbxShape.Context ) ;
      rbOutlineColor.Group = grpRenderFeature ;
      rbOutlineColor.Place(
        rbSize.Width,
        0,
        null,
        gbxValue.Context.HMargin,
        rbOutlineWidth,
        0
      ) ;
      rbOutlineColor.Caption = LorlaRel.RENNORIX.__Global._rsrcna( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_WIZARD_OUTLINECOLOR ) ;
      // Height = bottom of the last radio plus a margin; gbxValue is given the same height so both
      // boxes line up.
      gbxShape.Height = rbOutlineColor.Top + rbOutlineColor.Height + Context.HMargin ;
      gbxValue.Height = gbxShape.Height ;
      chkShowLegend.Place(
        gbxValue.Width,
        0,
        null,
        gbxValue.Context.HMargin,
        gbxValue,
        0
      );
      // doRenderEnter resets the shape controls each time the page is entered. doRenderExit either
      // refreshes them (simple) or the style enable state (advanced).
      pageRender.OnEnter = doRenderEnter ;
      pageRender.OnExit = doRenderExit ;
    }

    /// <summary>
    /// Builds the Style page as a grid: a fixed 80-pixel caption column with the radios, then two
    /// equal columns for start and end values. The color ramp widget spans both columns.
    /// </summary>
    internal void initStylePage(
    ) 
    {
      const int  WIDTH_CAPTION = 80 ;
      // Column width = round((ClientWidth - 80) / 2) - 2*HMargin - 2*HSpace. With ClientWidth 390,
      // HMargin 8 and HSpace 4, that is 155 - 16 - 8 = 131.
      int WIDTH_COLOR = (int)LorlaRel.RTL.__Global.RoundS( ( ClientWidth - WIDTH_CAPTION ) / 2d ) - 2 * Context.HMargin - 2 * Context.HSpace ;
      int WIDTH_SIZE = WIDTH_COLOR ;

      pageStyle = Pages.AddPage() ;
      grpStyle = "grpStyle" ;


      lblStartSize = new DRAROVEL_PvlLabel( pageStyle.Context ) ;
      lblStartSize.Place(
          WIDTH_COLOR,
          0,
          null,
          WIDTH_CAPTION + Context.HMargin + Context.HSpace,
          null,
          Context.VMargin
      ) ;
      lblStartSize.Caption = LorlaRel.RENNORIX.__Global._rsrcna( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_STARTSIZE ) ;
      lblStartSize.Alignment = DRAROVEL_PvlLabelTextAlignment.Left ;
      lblEndSize = new DRAROVEL_PvlLabel( pageStyle.Context ) ;
      lblEndSize.Place(
          WIDTH_SIZE,
          0,
          lblStartSize,
          Context.HSpace,
          null,
          Context.VMargin
      ) ;
      lblEndSize.Caption = LorlaRel.RENNORIX.__Global._rsrcna( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_ENDSIZE ) ;
      lblEndSize.Alignment = DRAROVEL_PvlLabelTextAlignment.Left ;

      rbStyleSize = new DRAROVEL_PvlRadioButton( pageStyle.Context ) ;
      rbStyleSize.Group = grpStyle ;
      rbStyleSize.Place(
          WIDTH_CAPTION,
          0,
          null,
          Context.HMargin,
          lblStartSize,
          0
      ) ;
      rbStyleSize.Caption = LorlaRel.RENNORIX.__Global._rsrcna( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_SIZE ) ;
      rbStyleSize.OnClick = doStyleClick ;

      cmbStartSize = new DRAROVEL_PvlSizeComboBox( pageStyle.Context ) ;
      cmbStartSize.Place(
          WIDTH_COLOR,
          0,
          rbStyleSize,
          Context.HSpace,
          lblStartSize,
          0
      ) ;
      // Both size combos are filled with the same options, so start and end offer identical
      // choices.
      cmbStartSize.Fill( true, false, true, true ) ;
      cmbEndSize = new DRAROVEL_PvlSizeComboBox( pageStyle.Context ) ;
      cmbEndSize.Place(
          WIDTH_SIZE,
          0,
          cmbStartSize,
          Context.HSpace,
          lblEndSize,
          0
      ) ;
      cmbEndSize.Fill( true, false, true, true ) ;
      lblStartColor = new DRAROVEL_PvlLabel( pageStyle.Context ) ;
      lblStartColor.Place(
          WIDTH_COLOR,
          0,
          null,
          WIDTH_CAPTION + Context.HMargin + Context.HSpace,
          cmbStartSize,
          2 * Context.VSpace
      ) ;
      lblStartColor.Caption = LorlaRel.RENNORIX.__Global._rsrcna( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_STARTCOLOR ) ;
      lblStartColor.Alignment = DRAROVEL_PvlLabelTextAlignment.Left ;
      lblEndColor = new DRAROVEL_PvlLabel( pageStyle.Context ) ;
      lblEndColor.Place(
          WIDTH_SIZE,
          0,
          lblStartColor,
          Context.HSpace,
          cmbStartSize,
          2 * Context.VSpace
      ) ;
      lblEndColor.Caption = LorlaRel.RENNORIX.__Global._rsrcna( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_ENDCOLOR ) ;
      lblEndColor.Alignment = DRAROVEL_PvlLabelTextAlignment.Left ;

      rbStyleColor = new DRAROVEL_PvlRadioButton( pageStyle.Context ) ;
      rbStyleColor.Group = grpStyle ;
      rbStyleColor.Place(
          WIDTH_CAPTION,
          0,
          null,
          Context.HMargin,
          lblStartColor,
          0
      ) ;
      rbStyleColor.Caption = LorlaRel.RENNORIX.__Global._rsrcna( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_COLOR ) ;
      rbStyleColor.OnClick = doStyleClick ;

      cmbStartColor = new DRAROVEL_PvlColorComboBox( pageStyle.Context ) ;
      cmbStartColor.Place(
          WIDTH_COLOR,
          24,
          rbStyleColor,
          Context.HSpace,
          lblStartColor,
          0
      ) ;
      cmbStartColor.Fill( true, true ) ;
      cmbEndColor = new DRAROVEL_PvlColorComboBox( pageStyle.Context ) ;
      cmbEndColor.Place(
          WIDTH_SIZE,
          24,
          cmbStartColor,
          Context.HSpace,
          lblStartColor,
          0
      ) ;
      cmbEndColor.Fill( true, true ) ;
      rbStyleRamp = new DRAROVEL_PvlRadioButton( pageStyle.Context ) ;
      rbStyleRamp.Group = grpStyle ;
      rbStyleRamp.Place(
          WIDTH_CAPTION,
          0,
          null,
          Context.HMargin,
          cmbStartColor,
          2 * Context.VSpace
      ) ;
      rbStyleRamp.Caption = LorlaRel.RENNORIX.__Global._rsrcna( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PAG_RAMP ) ;
      rbStyleRamp.OnClick = doStyleClick ;

      // The ramp is placed below the color combos and is as wide as both value columns plus the
      // gap between them.
      wgtColorRamp = new DRAROVEL_PvlColorRampWidget( pageStyle.Context ) ;
      wgtColorRamp.TwoColumns = true ;
      wgtColorRamp.ComboHeight = 24 ;
      wgtColorRamp.Place(
          WIDTH_COLOR + Context.HSpace + WIDTH_SIZE,
          0,
          rbStyleRamp,
          Context.HSpace,
          cmbStartColor,
          2 * Context.VSpace
      ) ;
      wgtColorRamp.Fill() ;

      // doStyleEnter fills the field lists and enables controls according to the Render page
      // choice.
      pageStyle.OnEnter = doStyleEnter ;
    }

    /// <summary>
    /// Sets the default navigation links. Some of them are rewritten while the wizard runs:
    /// pageChoose.Next by doChooseExit, pageRender.Previous by doRenderEnter.
    /// </summary>
    internal void linkPages(
    ) 
    {
      // Starts on the simple chain. pageChoose.Next is changed to pageField only when advanced is
      // chosen.
      pageChoose.Next = pageFormula ;

      // Formula
      pageFormula.Next = pageAnalyze ;

      // Field
      pageField.Next = pageRender ;

      // Analyze
      pageAnalyze.Next = pageRender ;

      // Render
      pageRender.Next = pageStyle ;

      // Both the Formula and the Field page return to Choose, so Previous works on either chain.
      pageFormula.Previous = pageChoose ;
      pageField.Previous = pageChoose ;
      pageAnalyze.Previous = pageFormula ;
      pageRender.Previous = pageAnalyze ;
      pageStyle.Previous = pageRender ;
    }

    /// <summary>
    /// Checks the feature radio that matches shapeType. Point and MultiPoint select marker, Arc
    /// selects line, and Polygon and MultiPatch select area; any other type falls back to marker.
    /// </summary>
    internal void selectDefaultShapeType(
    )
    {
      if( ( shapeType == DRAROVEL_ShapeType.Point ) ||
          ( shapeType == DRAROVEL_ShapeType.MultiPoint ) ) {
        rbMarker.Checked = true ;
      }
      else if( shapeType == DRAROVEL_ShapeType.Arc ) {
        rbLine.Checked = true ;
      }
      else if( ( shapeType == DRAROVEL_ShapeType.Polygon ) ||
               ( shapeType == DRAROVEL_ShapeType.MultiPatch ) ) {
        rbArea.Checked = true ;
      }
      else {
        rbMarker.Checked = true ;
      }
    }

    /// <summary>
    /// Adjusts the Style page to the Render page choice. A size or outline width choice forces the
    /// size style with a default range, and a color or outline color choice allows color or ramp
    /// with default colors. In simple mode the unique list allows only the ramp, and the continuous
    /// range allows only start/end colors.
    /// </summary>
    internal void updateStyleControls(
    )
    {
      if( rbSize.Checked || rbOutlineWidth.Checked ) {
        rbStyleSize.Checked = true ;
        rbStyleSize.Enabled = true ;
        rbStyleColor.Enabled = false ;
        rbStyleRamp.Enabled = false ;
        cmbStartSize.Enabled = true ;
        cmbEndSize.Enabled = true ;
        cmbStartColor.Enabled = false ;
        cmbEndColor.Enabled = false ;
        wgtColorRamp.Enabled = false ;
        // Sets default start and end sizes in the combos' text form each time this runs, replacing
        // any earlier choice.
        cmbStartSize.Value = "SIZE:1 twips" ;
        cmbEndSize.Value = "SIZE:24 pt" ;
      }
      else if( rbColor.Checked || rbOutlineColor.Checked ) {
        rbStyleColor.Enabled = true ;
        rbStyleRamp.Enabled = true ;
        rbStyleSize.Enabled = false ;
        rbStyleColor.Checked = true ;
        cmbStartSize.Enabled = false ;
        cmbEndSize.Enabled = false ;
        cmbStartColor.Enabled = true ;
        cmbEndColor.Enabled = true ;
        wgtColorRamp.Enabled = true ;
        cmbStartColor.Value = "ARGB:FFEDF8E9" ;
        cmbEndColor.Value = "ARGB:FF008000" ;
        // Only the simple path restricts the color choice. The advanced path leaves both color and
        // ramp selectable, with color checked.
        if( wizardMode == 0 ) {
          if( rbUnique.Checked ) {
            rbStyleColor.Enabled = false ;
            rbStyleRamp.Checked = true ;
            cmbStartColor.Enabled = false ;
            cmbEndColor.Enabled = false ;
          }
          else {
            rbStyleRamp.Enabled = false ;
            rbStyleColor.Checked = true ;
            wgtColorRamp.Enabled = false ;
          }
        }
      }
    }

    /// <summary>
    /// Simple mode offers every formula field, advanced mode only numeric ones. The combos' field
    /// lists receive a copy through Assign, so the wizard keeps its own lists.
    /// </summary>
    internal void assignFields(
    )
    {
      if( wizardMode == 0 ) {
        cmbStartSize.Fields.Assign( formulaFields ) ;
        cmbEndSize.Fields.Assign( formulaFields ) ;
        cmbStartColor.Fields.Assign( formulaFields ) ;
        cmbEndColor.Fields.Assign( formulaFields ) ;
      }
      else {
        cmbStartSize.Fields.Assign( numericFields ) ;
        cmbEndSize.Fields.Assign( numericFields ) ;
        cmbStartColor.Fields.Assign( numericFields ) ;
        cmbEndColor.Fields.Assign( numericFields ) ;
      }
    }

    /// <summary>
    /// Enables each feature radio only when the layer's SupportedShapesAll bit mask contains a
    /// matching shape type. Size is offered only for markers and lines, which is why the area
    /// branches in applySimple have no size case.
    /// </summary>
    internal void updateShapeControls(
    )
    {
      rbMarker.Enabled =
        ( ( (int)( vectorLayer.SupportedShapesAll ) & (int)( DRAROVEL_ShapeType.Point ) ) != 0 ) ||
        ( ( (int)( vectorLayer.SupportedShapesAll ) & (int)( DRAROVEL_ShapeType.MultiPoint ) ) != 0 ) ;
      rbLine.Enabled =
        ( (int)( vectorLayer.SupportedShapesAll ) & (int)( DRAROVEL_ShapeType.Arc ) ) != 0 ;
      rbArea.Enabled =
        ( (int)( vectorLayer.SupportedShapesAll ) & (int)( DRAROVEL_ShapeType.Polygon ) ) != 0 ;
      rbSize.Enabled = rbMarker.Checked || rbLine.Checked ;
    }

    /// <inheritdoc/>
    public override DRAROVEL_PvlBase.MetaClass GetMetaClass()
    {
      // Returns the shared singleton created by the MetaClass static constructor.
      return DRAROVEL_PvlControlLegendVectorWiz.MetaClass.Instance ;
    }

    /// <inheritdoc/>
    protected internal override void doDestroy()
    {
      // Each owned list goes through an object variable because FreeObject takes a ref object. The
      // freed result is written back, so the field holds whatever FreeObject left in the variable.
      object obj = uniqueValues ;
      LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
      uniqueValues = (DRAROVEL_VariantList)obj ;
      obj = formulaFields ;
      LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
      formulaFields = (LorlaRel.RTL.TStringList)obj ;
      obj = numericFields ;
      LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
      numericFields = (LorlaRel.RTL.TStringList)obj ;

      base.doDestroy() ;
    }
    #region MetaClass

    /// <summary>
    /// Metaclass.
    /// </summary>
    public new class MetaClass : DRAROVEL_PvlModalWizard.MetaClass
    {
      protected internal MetaClass()
      {
      }

      public readonly static MetaClass Instance ;

      static MetaClass()
      {
        Instance = new MetaClass() ;
      }

      /// <inheritdoc/>
      override public Type ActualType()
      {
        return typeof( DRAROVEL_PvlControlLegendVectorWiz ) ;
      }

      /// <inheritdoc/>
      override public Object @new(
             Object _parent
           )
      {
        // Creates a new wizard owned by _parent, through the same constructor a direct new would
        // use.
        return new DRAROVEL_PvlControlLegendVectorWiz( _parent ) ;
      }
    }

    #endregion

    /// <inheritdoc/>
    protected internal override void DoInitForm()
    {
      // Fixes the client area at 390 by 250. initStylePage derives its column widths from
      // ClientWidth, so this must run before DoInitControls.
      Caption = LorlaRel.RENNORIX.__Global._rsrcna( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_WIZARD_RENDER ) ;
      ClientHeight = 250 ;
      ClientWidth = 390 ;
      Name = "DRAROVEL_ControlLegendVectorWiz" ;

      // The wizard owns these three lists for its whole lifetime and frees them in doDestroy.
      // Execute and doAnalyzeEnter only clear and refill them.
      formulaFields = new LorlaRel.RTL.TStringList();
      numericFields = new LorlaRel.RTL.TStringList() ;
      uniqueValues = new DRAROVEL_VariantList() ;
      uniqueLimit = 256 ;
      uniqueSearchLimit = 16384 ;
    }

    /// <inheritdoc/>
    protected internal override void DoInitControls()
    {
      // Pages are added in this order, so the Choose page is index 0, the page that Execute
      // activates first. initFormulaPage must come before initFieldPage, which reads
      // sbxFormula.Width, and linkPages needs every page created.
      initChoosePage() ;
      initFormulaPage() ;
      initFieldPage() ;
      initAnalyzePage() ;
      initRenderPage() ;
      initStylePage() ;
      linkPages() ;

      // The OK button starts hidden.
      BtnOK.Visible = false ;
    }

    /// <summary>
    /// Running range of the scanned values as objects. doAnalyzeEnter seeds them with ±1.7e308 so
    /// the first real value replaces both. Dates are stored as OLE automation doubles.
    /// </summary>
    private object minValue ;
    private object maxValue ;
    /// <summary>
    /// Number of shapes whose expression gave a non-null, non-empty value. It is shown in the list
    /// when the scan did not hit its limit.
    /// </summary>
    private int recordCount ;
    /// <summary>
    /// Decided by the first non-null value only: a string sets isString, and a date sets
    /// isDateTime. Later values of another kind do not change them.
    /// </summary>
    private bool isString ;
    private bool isDateTime ;
    /// <summary>
    /// Distinct values in their original variant form, sorted after the scan. applySimple makes one
    /// section from each.
    /// </summary>
    private DRAROVEL_VariantList uniqueValues ;


    /// <summary>
    /// Scans shapes starting at _shp until FindNext returns null or the limit is used up. It
    /// evaluates _sql for each shape, records distinct values, tracks min/max, and then fills the
    /// Analyze page. It takes ownership of _sql and _lst and frees both. _first is true only for
    /// the first call, and it decides isString/isDateTime.
    /// </summary>
    internal void analyzeValues(
      DRAROVEL_Shape _shp,
      DRAROVEL_SqlQuery _sql,
      int _limit,
      bool _first,
      LorlaRel.RTL.TStringList _lst
    )
    {
      TMacroEncodeParams me = new TMacroEncodeParams() ;
      me.lst = _lst ;
      me.wizard = this ;

      while( ( _shp != null ) && ( !searchLimitReached ) )
      {
        // The counter drops before the shape is read, and the shape that reaches zero is still
        // processed. With _limit = 3, shapes 1 to 3 are analyzed, the flag is set on the third,
        // and the loop stops.
        _limit -- ;
        if( _limit <= 0 )
          searchLimitReached = true ;

        // Evaluates the prepared expression for this shape. Null or empty results are skipped
        // without counting, but they still use up the limit.
        object v = _sql.Parse( _shp, 0 ) ;
        if( !LorlaRel.RTL.__Global.VarIsNull( v ) && !LorlaRel.RTL.__Global.VarIsEmpty( v ) )
        {
          ++ recordCount ;
          if( LorlaRel.RTL.__Global.IsVariantString( v ) )
          {
            // Strings only join the unique list. They take no part in the min/max range.
            TryFindAsString( ref me, v );
            if( _first )
              isString = true ;
          }
          else if( LorlaRel.RENNORIX.__Global.GetVariantType( v ) == DRAROVEL_VariantType.DateTime )
          {
            if( _first )
              isDateTime = true ;
            TryFindAsString( ref me, v ) ;
            // Dates are turned into OLE automation doubles, so that min/max and the later average
            // are plain numeric comparisons. The unique list still gets the original date variant.
            v = LorlaRel.RTL.__Global.VarToDateTime( v ).ToOADate() ;
            if( LorlaRel.RTL.__Global.VarToDouble( v ) < LorlaRel.RTL.__Global.VarToDouble( minValue ) )
              minValue = v ;
            if(  LorlaRel.RTL.__Global.VarToDouble( v ) > LorlaRel.RTL.__Global.VarToDouble( maxValue ) )
              maxValue = v ;
          }
          else
          {
            if( _first )
              isString = false ;
            TryFindAsString( ref me, v ) ;
            // Any other value is compared as a double. A value that VarToDouble cannot convert
            // fails here, inside the loop.
            v = LorlaRel.RTL.__Global.VarToDouble( v ) ;
            if( LorlaRel.RTL.__Global.VarToDouble( v ) < LorlaRel.RTL.__Global.VarToDouble( minValue ) )
              minValue = v ;
            if( LorlaRel.RTL.__Global.VarToDouble( v ) > LorlaRel.RTL.__Global.VarToDouble( maxValue ) )
              maxValue = v ;
          }
          // From here on, isString and isDateTime are no longer changed for this scan.
          _first = false ;
        }
        _shp = vectorLayer.FindNext() ;
      }

      // The query and the duplicate-check list are freed here, after the scan has finished with
      // them.
      object obj = _sql ;
      LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
      _sql = (DRAROVEL_SqlQuery)obj ;
      obj = me.lst ;
      LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
      me.lst = (LorlaRel.RTL.TStringList)obj ;
      // Sorting makes the list box and the sections applySimple creates appear in value order.
      uniqueValues.Sort() ;

      // Average = (max + min) / 2. For min 10 and max 30 the average edit shows 20. Dates use the
      // same mean of their OLE doubles, shown through DateTimeToString. If no value was read, the
      // edits show the ±1.7e308 starting values.
      if( isDateTime )
      {
        edtMin.Text = DateTimeToString( ref me, LorlaRel.RTL.__Global.VarToDouble( minValue ) ) ;
        edtAvg.Text = DateTimeToString( ref me, ( LorlaRel.RTL.__Global.VarToDouble( maxValue ) + LorlaRel.RTL.__Global.VarToDouble( minValue ) ) / 2d ) ;
        edtMax.Text = DateTimeToString( ref me, LorlaRel.RTL.__Global.VarToDouble( maxValue ) ) ;
      }
      else
      {
        edtMin.Text = LorlaRel.RTL.__Global.FloatToStr( LorlaRel.RTL.__Global.VarToDouble( minValue ) ) ;
        edtAvg.Text = LorlaRel.RTL.__Global.FloatToStr( ( LorlaRel.RTL.__Global.VarToDouble( maxValue ) + LorlaRel.RTL.__Global.VarToDouble( minValue ) ) / 2d ) ;
        edtMax.Text = LorlaRel.RTL.__Global.FloatToStr( LorlaRel.RTL.__Global.VarToDouble( maxValue ) ) ;
      }

      // BeginUpdate/EndUpdate bracket the refill, and the finally block makes sure EndUpdate runs
      // even if adding an item fails.
      lbxUnique.BeginUpdate() ;
      try
      {
        lbxUnique.ItemsClear() ;

        // The first rows are messages: a value-limit note when distinct values were dropped, and
        // then either the search limit or the real record count.
        if( uniqueLimitExceeded )
          lbxUnique.ItemsAdd( LorlaRel.RTL.__Global.Format( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_WIZARD_VALLIMIT, uniqueLimit ) ) ;
        if( searchLimitReached )
          lbxUnique.ItemsAdd( LorlaRel.RTL.__Global.Format( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_WIZARD_RECLIMIT, uniqueSearchLimit ) ) ;
        else
          lbxUnique.ItemsAdd( LorlaRel.RTL.__Global.Format( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_WIZARD_RECLIMIT, recordCount ) ) ;

        int i ;
        for( i = 0; i <= uniqueValues.Count - 1; ++i )
          lbxUnique.ItemsAdd( LorlaRel.RTL.__Global.VarToString( uniqueValues[ i ] ) ) ;
      
      }
      finally {
        lbxUnique.EndUpdate() ;
      }

      // Strings force the unique mode and disable continuous. Otherwise unique is chosen unless a
      // limit was hit. For example, 300 distinct numbers with the default limit of 256 select
      // continuous.
      rbUnique.Checked = false ;
      rbContinuous.Checked = false ;
      rbContinuous.Enabled = !isString ;
      if( isString || !( uniqueLimitExceeded || searchLimitReached ) ) {
        rbUnique.Checked = true ;
      }
      else {
        rbContinuous.Checked = true ;
      }

      // Refreshes which column is enabled for the radio just checked.
      doAnalyzeClick( this ) ;
    }

    /// <summary>
    /// Runs the classification into _params and copies the result into paramsList. It takes
    /// ownership of both arguments and frees them, so callers must not use either afterwards.
    /// </summary>
    internal void classify(
      DRAROVEL_ClassificationVector _classifier,
      DRAROVEL_ParamsList _params
    )
    {
      _classifier.Classify( _params ) ;
      object obj = _classifier ;
      LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
      _classifier = (DRAROVEL_ClassificationVector)obj ;
      paramsList.Assign( _params ) ;
      obj = _params ;
      LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
      _params = (DRAROVEL_ParamsList)obj ;
    }

    /// <summary>
    /// Simple-path apply. It works on a copy of paramsList reduced to its first section, builds
    /// either per-value sections or one ranged render section, and assigns the copy back into
    /// paramsList. The copy is freed in finally.
    /// </summary>
    internal void applySimple(
    )
    {
      DRAROVEL_ParamsList pl = new DRAROVEL_ParamsList() ;
      try {
        pl.Assign( paramsList ) ;
        int i ;
        // Deletes from the end down to index 1, so only section 0 survives. Working downwards
        // keeps each remaining index valid.
        for( i = pl.Count - 1; i >= 1; --i ){
          pl.Selected = i ;
          pl.Delete() ;
        }

        DRAROVEL_ParamsSectionVector section ;

        if( wizardMode == 0 )       // simple wizard
        {

          // Unique mode: section 0 becomes the catch-all "other" entry with neutral styling, and
          // one section per unique value is appended after it.
          if( rbUnique.Checked )   // unique values
          {
            section = pl[ 0 ] as DRAROVEL_ParamsSectionVector ;
            section.Visible = true ;
            section.Render.Expression = "" ;

            // Asks the ramp for one map entry per unique value. cmp_count is 0 when it returns
            // null.
            DRAROVEL_ColorMap[] cmp = wgtColorRamp.Value( uniqueValues.Count ) ;
            int cmp_count = ( cmp != null ) ? cmp.Length : 0 ;
            int ci ;
            bool qualitative = false ;
            DRAROVEL_GradientMap cpg = null ;
            // A ramp whose name starts with "Unique" is treated as qualitative. Colors then come
            // one after another from the named gradient through NextColor rather than from cmp.
            string cpname = wgtColorRamp[ wgtColorRamp.ItemIndex ] ;
            if( cpname.StartsWith( "Unique" ) ) {
              qualitative = true ;
              cpg = LorlaRel.RENNORIX.__Global.GisColorRampList().ByName( cpname ) ;
            }

            for( i = 0; i <= uniqueValues.Count - 1; ++i ) {
              string s = "" ;
              // Builds the filter "formula=value". Strings are quoted with a single quote, so
              // formula POP and value A give POP='A', while an integer 5 gives POP=5.
              if( isString ) {
                s = LorlaRel.RTL.__Global.Format( "%s=%s", sbxFormula.Text, MacroEncode( LorlaRel.RTL.__Global.VarToString( uniqueValues[ i ] ), '\'' ) ) ;
              }
              else {
                try {
                  // The variant type chooses the literal form: integer-like and boolean types as
                  // text, dates through DecodeDateTimeToSqlMacro, and anything else as a double
                  // with a dot as decimal separator.
                  switch( LorlaRel.RTL.__Global.VarType( uniqueValues[ i ] ) ) {
                    case LorlaRel.RTL.__Global.varInteger:
                    case LorlaRel.RTL.__Global.varInt64:
                    case LorlaRel.RTL.__Global.varSmallint:
                    case LorlaRel.RTL.__Global.varShortInt:
                    case LorlaRel.RTL.__Global.varBoolean:
                    case LorlaRel.RTL.__Global.varByte:
                    case LorlaRel.RTL.__Global.varWord:
                    case LorlaRel.RTL.__Global.varLongWord:
                      s = LorlaRel.RTL.__Global.Format( "%s=%s", sbxFormula.Text, LorlaRel.RTL.__Global.VarToString( uniqueValues[ i ] ) ) ;
                      break ;
                    case LorlaRel.RTL.__Global.varDate:
                      s = LorlaRel.RTL.__Global.Format( "%s=%s", sbxFormula.Text, LorlaRel.RENNORIX.__Global.DecodeDateTimeToSqlMacro( uniqueValues[ i ] ) ) ;
                      break ;
                    default:
                      s = LorlaRel.RTL.__Global.Format( "%s=%s", sbxFormula.Text, LorlaRel.RTL.__Global.DotFloatToStr( LorlaRel.RTL.__Global.VarToDouble( uniqueValues[ i ] ) ) ) ;
                      break;
                  }
                }
                catch
                {
                  // A value that cannot be turned into a literal gets no section, and the loop
                  // goes on with the next value.
                  continue ;
                }
              }

              pl.Add();
              section = pl[ pl.Count - 1 ] as DRAROVEL_ParamsSectionVector ;
              section.Visible = true ;
              section.Render.Expression = "" ;
              // Spreads sizes over 1 to 250 by position, with integer division and a floor of 1.
              // With 4 values, i = 0..3 gives 1, 62, 125 and 187, and markers add 15 to these.
              int scale  = LorlaRel.RTL.__Global.Max( 1, i * 250 / uniqueValues.Count ) ;

              // Discrete ramps use every second map entry. With 8 entries, i = 0..5 picks 0, 2, 4,
              // 6, 0, 2. Continuous ramps cycle through all entries.
              if( wgtColorRamp.Mode == DRAROVEL_ColorMapMode.Discrete )
                ci = 2 * (i % ( cmp_count / 2 ) );
              else
                ci = i % cmp_count ;

              DRAROVEL_Color color ;
              if( qualitative )
                color = cpg.NextColor() ;
              else
                color = cmp[ ci ].RGB ;

              // Only the property chosen on the Render page is set, on the sub-style of the chosen
              // feature kind; the other properties keep the values the new section got from Add.
              if( rbMarker.Checked ) {
                if( rbSize.Checked ) {
                  section.Marker.Size = scale + 15 ;
                }
                else if( rbColor.Checked ) {
                  section.Marker.Color = color ;
                }
                else if( rbOutlineWidth.Checked ) {
                  section.Marker.OutlineWidth =scale ;
                }
                else if( rbOutlineColor.Checked ) {
                  section.Marker.OutlineColor = color ;
                }
                section.Marker.ShowLegend = chkShowLegend.Checked ;
              }
              else if( rbLine.Checked ) {
                if( rbSize.Checked ) {
                  section.Line.Width = scale ;
                }
                else if( rbColor.Checked ) {
                  section.Line.Color = color ;
                }
                else if( rbOutlineWidth.Checked ) {
                  section.Line.OutlineWidth = scale ;
                }
                else if( rbOutlineColor.Checked ) {
                  section.Line.OutlineColor = color ;
                }
                section.Line.ShowLegend = chkShowLegend.Checked ;
              }
              else if( rbArea.Checked ) {

                if( rbColor.Checked ) {
                  section.Area.Color = color ;
                }
                else if( rbOutlineWidth.Checked ) {
                  section.Area.OutlineWidth = scale ;
                }
                else if( rbOutlineColor.Checked ) {
                  section.Area.OutlineColor = color ;
                }
                section.Area.ShowLegend = chkShowLegend.Checked ;
              }

              // The legend shows the value's text form, while the filter uses the literal form
              // built above.
              section.Legend = LorlaRel.RTL.__Global.VarToString( uniqueValues[ i ] ) ;

              // A query that is already present is kept and combined with AND. Otherwise the
              // section filters by the value alone.
              if( !LorlaRel.RTL.__Global.IsStringEmpty( section.Query ) && !LorlaRel.RTL.__Global.IsStringEmpty( s ) )
                section.Query = LorlaRel.RTL.__Global.Format( "(%s) AND (%s)", section.Query, s ) ;
              else
                section.Query = s ;
            }

            // Restyles section 0 as the fallback for values with no section of their own, using
            // fixed defaults for the chosen property.
            section = pl[ 0 ] as DRAROVEL_ParamsSectionVector ;
            if( rbMarker.Checked ) {
              if( rbSize.Checked ) {
                section.Marker.Size = 150 ;
              }
              else if( rbColor.Checked ) {
                section.Marker.Color = DRAROVEL_Color.Red ;
              }
              else if( rbOutlineWidth.Checked ) {
                section.Marker.OutlineWidth = 0 ;
              }
              else if( rbOutlineColor.Checked ) {
                section.Marker.OutlineColor = DRAROVEL_Color.Black ;
              }

              // The fallback shows in the legend only when some values may have been left out (a
              // limit was hit) and the user asked for a legend.
              section.Marker.ShowLegend = (uniqueLimitExceeded || searchLimitReached) && chkShowLegend.Checked ;
            }
            else if( rbLine.Checked ) {
              if( rbSize.Checked ) {
                section.Line.Width = 1 ;
              }
              else if( rbColor.Checked ) {
                section.Line.Color = DRAROVEL_Color.Black ;
              }
              else if( rbOutlineWidth.Checked ) {
                section.Line.OutlineWidth = 0 ;
              }
              else if( rbOutlineColor.Checked ) {
                section.Line.OutlineColor = DRAROVEL_Color.Black ;
              }

              section.Line.ShowLegend = (uniqueLimitExceeded || searchLimitReached) && chkShowLegend.Checked ;
            }
            else if( rbArea.Checked ) {
              if( rbColor.Checked ) {
                section.Area.Color = DRAROVEL_Color.Gray ;
              }
              else if( rbOutlineWidth.Checked ) {
                section.Area.OutlineWidth = 1 ;
              }
              else if( rbOutlineColor.Checked ) {
                section.Area.OutlineColor = DRAROVEL_Color.Black ;
              }

              section.Area.ShowLegend = (uniqueLimitExceeded || searchLimitReached) && chkShowLegend.Checked ;
            }

            section.Legend = LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_TEXT_OTHER ;
          }
          else {                  // numeric value
            // Continuous mode keeps one section, the last after the deletions, which is section 0.
            // It renders by the expression between start and end size/color.
            section = pl[ pl.Count - 1 ] as DRAROVEL_ParamsSectionVector ;
            section.Visible = true ;
            section.Render.Expression = "" ;
            section.Render.Expression = sbxFormula.Text;
            section.Render.StartColorAsText = cmbStartColor.Value ;
            section.Render.EndColorAsText = cmbEndColor.Value ;
            section.Render.StartSizeAsText = cmbStartSize.Value ;
            section.Render.EndSizeAsText = cmbEndSize.Value ;
            // With the average checked, the range splits at the average: the main range runs
            // avg..max and the Ex range min..avg. For min 0, avg 50 and max 100 this gives MinVal
            // 50, MaxVal 100, MinValEx 0 and MaxValEx 50.
            if( chkAvg.Checked ) {
              if( isDateTime ) {
                // Date edits are text made by DateTimeToString. MacroDecode parses them back into
                // OLE doubles, so they compare with the scanned numbers.
                section.Render.MinVal = MacroDecode( edtAvg.Text ) ;
                section.Render.MaxVal = MacroDecode( edtMax.Text ) ;
              }
              else {
                section.Render.MinVal = LorlaRel.RTL.__Global.DotStrToFloat( edtAvg.Text ) ;
                section.Render.MaxVal = LorlaRel.RTL.__Global.DotStrToFloat( edtMax.Text ) ;
              }

              // Five zones per range, stored as -5 when log is checked.
              if( chkLog.Checked )
                section.Render.Zones = -5 ;
              else
                section.Render.Zones = 5 ;

              if( isDateTime ) {
                section.Render.MinValEx = MacroDecode( edtMin.Text ) ;
                section.Render.MaxValEx = MacroDecode( edtAvg.Text ) ;
              }
              else {
                section.Render.MinValEx = LorlaRel.RTL.__Global.DotStrToFloat( edtMin.Text ) ;
                section.Render.MaxValEx = LorlaRel.RTL.__Global.DotStrToFloat( edtAvg.Text ) ;
              }
              if( chkLog.Checked )
                section.Render.ZonesEx = -5 ;
              else
                section.Render.ZonesEx = 5 ;
            }
            else {
              if( isDateTime ) {
                section.Render.MinVal = MacroDecode( edtMin.Text ) ;
                section.Render.MaxVal = MacroDecode( edtMax.Text ) ;
              }
              else {
                section.Render.MinVal = LorlaRel.RTL.__Global.DotStrToFloat( edtMin.Text ) ;
                section.Render.MaxVal = LorlaRel.RTL.__Global.DotStrToFloat( edtMax.Text ) ;
              }
              if( chkLog.Checked )
                section.Render.Zones = -5 ;
              else
                section.Render.Zones = 5 ;
              // Without the average there is one range min..max, and the Ex range is zeroed.
              section.Render.MinValEx = 0 ;
              section.Render.MaxValEx = 0 ;
              section.Render.ZonesEx = 0 ;
            }

            // A fixed value assigned to the chosen size or width property in place of a
            // per-section number.
            int scale = -268435455 ;
            DRAROVEL_Color color = DRAROVEL_Color.RenderColor ;

            if( rbMarker.Checked ) {
              if( rbSize.Checked ) {
                section.Marker.Size = scale ;
              }
              else if( rbColor.Checked ) {
                section.Marker.Color = color ;
              }
              else if( rbOutlineWidth.Checked ) {
                section.Marker.OutlineWidth = scale ;
              }
              else if( rbOutlineColor.Checked ) {
                section.Marker.OutlineColor = color ;
              }
              section.Marker.ShowLegend = chkShowLegend.Checked ;
            }
            else if( rbLine.Checked ) {
              if( rbSize.Checked ) {
                section.Line.Width = scale ;
              }
              else if( rbColor.Checked ) {
                section.Line.Color = color ;
              }
              else if( rbOutlineWidth.Checked ) {
                section.Line.OutlineWidth = scale ;
              }
              else if( rbOutlineColor.Checked ) {
                section.Line.OutlineColor = color ;
              }
              section.Line.ShowLegend = chkShowLegend.Checked ;
            }
            else if( rbArea.Checked ) {
              if( rbColor.Checked ) {
                section.Area.Color = color ;
              }
              else if( rbOutlineWidth.Checked ) {
                section.Area.OutlineWidth = scale ;
              }
              else if( rbOutlineColor.Checked ) {
                section.Area.OutlineColor = color ;
              }
              section.Area.ShowLegend = chkShowLegend.Checked ;
            }
          }
        }
      
        // Copies the result into the caller's list. The local copy is then freed in finally,
        // whether or not an exception occurred.
        paramsList.Assign( pl ) ;
      }
      finally {
        object po = pl ;
        LorlaRel.RTL.__Global.FreeObject( ref po ) ;
        pl = (DRAROVEL_ParamsList)po ;
      }

    }

    /// <summary>
    /// Advanced-path apply. It keeps section 0 of a copy of paramsList, configures a classifier
    /// from the Field, Render and Style pages, and classifies, right away or after the statistics
    /// dialog. It returns true on both paths.
    /// </summary>
    internal bool applyAdvanced(
    )
    {
      DRAROVEL_ParamsList prm = new DRAROVEL_ParamsList() ;
      prm.Assign( paramsList ) ;
      int i ;
      // As in applySimple, only section 0 survives, and the classifier fills the rest.
      for( i = prm.Count - 1; i >= 1; --i ) {
        prm.Selected = i ;
        prm.Delete() ;
      }
      var section = prm[ 0 ] as DRAROVEL_ParamsSectionVector ;
      section.Visible = true ;
      section.Render.Expression = "" ;

      DRAROVEL_ClassificationVector classifier = new DRAROVEL_ClassificationVector( vectorLayer ) ;
      string s ;
      s = cmbField[ cmbField.ItemIndex ] ;
      // Combo items hold normalized SQL names from Execute, so the name is denormalized before the
      // classifier uses it as a field.
      classifier.Field = LorlaRel.RENNORIX.__Global.GisDeNormalizedSQLName( s ) ;
      // The combo index is zero-based over the items "1"–"9", so index 4 means 5 classes.
      classifier.NumClasses = cmbClasses.ItemIndex + 1 ;
      // Each color and size goes through the section's text setter and is read back in typed form.
      // The section's own parsing converts the combo text for the classifier.
      section.Render.StartColorAsText = cmbStartColor.Value ;
      classifier.StartColor = section.Render.StartColor ;
      section.Render.EndColorAsText = cmbEndColor.Value ;
      classifier.EndColor = section.Render.EndColor;
      section.Render.StartSizeAsText = cmbStartSize.Value ;
      classifier.StartSize = section.Render.StartSize ;
      section.Render.EndSizeAsText = cmbEndSize.Value ;
      classifier.EndSize = section.Render.EndSize;
      classifier.ShowLegend = chkShowLegend.Checked ;

            
      // NaturalBreaks stays if the selected text matches none of the constants below.
      classifier.Method = DRAROVEL_ClassificationMethod.NaturalBreaks ;
      s = cmbMethod[ cmbMethod.ItemIndex ] ;
      if( s == LorlaRel.RENNORIX.__Global.GIS_RS_CLASSIFY_METHOD_DI ) {
        classifier.Method = DRAROVEL_ClassificationMethod.DefinedInterval ;
        classifier.Interval = LorlaRel.RTL.__Global.DotStrToFloat( cmbInterval.Text ) ;
      }
      else if( s == LorlaRel.RENNORIX.__Global.GIS_RS_CLASSIFY_METHOD_EI ) {
        classifier.Method = DRAROVEL_ClassificationMethod.EqualInterval ;
      }
      else if( s == LorlaRel.RENNORIX.__Global.GIS_RS_CLASSIFY_METHOD_GI ) {
        classifier.Method = DRAROVEL_ClassificationMethod.GeometricalInterval ;
      }
      else if( s == LorlaRel.RENNORIX.__Global.GIS_RS_CLASSIFY_METHOD_KM ) {
        classifier.Method = DRAROVEL_ClassificationMethod.KMeans ;
      }
      else if( s == LorlaRel.RENNORIX.__Global.GIS_RS_CLASSIFY_METHOD_NB ) {
        classifier.Method = DRAROVEL_ClassificationMethod.NaturalBreaks ;
      }
      else if( s == LorlaRel.RENNORIX.__Global.GIS_RS_CLASSIFY_METHOD_QN ) {
        classifier.Method = DRAROVEL_ClassificationMethod.Quantile ;
      }
      else if( s == LorlaRel.RENNORIX.__Global.GIS_RS_CLASSIFY_METHOD_QR ) {
        classifier.Method = DRAROVEL_ClassificationMethod.Quartile ;
      }
      else if( s == LorlaRel.RENNORIX.__Global.GIS_RS_CLASSIFY_METHOD_SD ) {
        classifier.Method = DRAROVEL_ClassificationMethod.StandardDeviation ;
      }
      else if( s == LorlaRel.RENNORIX.__Global.GIS_RS_CLASSIFY_METHOD_SDC ) {
        classifier.Method = DRAROVEL_ClassificationMethod.StandardDeviationWithCentral ;
      }

      // For the standard-deviation methods the interval comes from the STDEV item index: 1, 1/2,
      // 1/3 or 1/4, and any other index gives 1. Defined interval reads the numeric text instead,
      // as set above.
      if( ( s == LorlaRel.RENNORIX.__Global.GIS_RS_CLASSIFY_METHOD_SD ) || ( s == LorlaRel.RENNORIX.__Global.GIS_RS_CLASSIFY_METHOD_SDC ) ) {
        switch( cmbInterval.ItemIndex ) {
          case 0 : classifier.Interval = 1.0 ; break ;
          case 1 : classifier.Interval = 0.5 ; break ;
          case 2 : classifier.Interval = 1.0/3 ; break ;
          case 3 : classifier.Interval = 0.25 ; break ;
          default : classifier.Interval = 1.0 ;break ;
        }
      }
      
      // Without a ramp the classifier works from the start and end colors set above. A ramp is set
      // only when the ramp style is chosen.
      classifier.ColorRamp = null ;

      if( rbStyleRamp.Checked )
      {
        int clsValue ;
        // For these methods the ramp size comes from the classifier's NumClasses; for the others
        // from the class combo.
        if( ( s == LorlaRel.RENNORIX.__Global.GIS_RS_CLASSIFY_METHOD_QR ) ||
            ( s == LorlaRel.RENNORIX.__Global.GIS_RS_CLASSIFY_METHOD_SD ) ||
            ( s == LorlaRel.RENNORIX.__Global.GIS_RS_CLASSIFY_METHOD_SDC ) ||
            ( s == LorlaRel.RENNORIX.__Global.GIS_RS_CLASSIFY_METHOD_DI )
        )
        {
          clsValue = classifier.NumClasses ;
        }
        else
        {
          clsValue = cmbClasses.ItemIndex + 1 ;
        }

        classifier.ColorRamp = wgtColorRamp.Value( clsValue ) ;
      }
      
      // Color is the default if no feature radio is checked. The feature kind is mapped the same
      // way to a representative shape type below, with Unknown as its default.
      classifier.RenderType = DRAROVEL_ClassificationRenderType.Color ;
      if( rbSize.Checked ) {
        classifier.RenderType = DRAROVEL_ClassificationRenderType.Size ;
      }
      else if( rbColor.Checked ) {
        classifier.RenderType = DRAROVEL_ClassificationRenderType.Color ;
      }
      else if( rbOutlineWidth.Checked ) {
        classifier.RenderType = DRAROVEL_ClassificationRenderType.OutlineWidth ;
      }
      else if( rbOutlineColor.Checked ) {
        classifier.RenderType = DRAROVEL_ClassificationRenderType.OutlineColor ;
      }

      classifier.ShapeType = DRAROVEL_ShapeType.Unknown ;
      if( rbMarker.Checked ) {
        classifier.ShapeType = DRAROVEL_ShapeType.Point ;
      }
      else if( rbLine.Checked ) {
        classifier.ShapeType = DRAROVEL_ShapeType.Arc ;
      }
      else if( rbArea.Checked ) {
        classifier.ShapeType = DRAROVEL_ShapeType.Polygon ;
      }

      // When the layer needs statistics first, the dialog runs and classification happens in its
      // callback on OK only. The method returns true either way, so BtnOKClick goes on to
      // base.BtnOKClick.
      if( classifier.MustCalculateStatistics() )
      {
        DRAROVEL_ControlStatistics ctrl = new DRAROVEL_ControlStatistics( this ) ;
        System.Action<DRAROVEL_PvlModalResult> proc1 = (modal_result) =>
        {
          if( modal_result != DRAROVEL_PvlModalResult.OK )
            return ;

          classify( classifier, prm ) ;
        };
        ctrl.Execute( vectorLayer, this.OnHelpEvent, proc1 ) ;

        return true ;
      }
      else
      {
        classify( classifier, prm ) ;
        return true ;
      }
    }

    /// <summary>
    /// Records the path choice when leaving with Next and points the Choose page at the first page
    /// of that path. On any other exit the stored wizardMode decides. -1, when no radio is checked,
    /// leaves Next null.
    /// </summary>
    internal void doChooseExit(
      object _sender
    )
    {
      if( _sender == BtnNext )
      {
        if( rbSimple.Checked )
          wizardMode = 0 ;
        else if( rbAdvanced.Checked )
          wizardMode = 1 ;
        else
          wizardMode = -1 ;
      }

      switch( wizardMode )
      {
        case 0 :
          pageChoose.Next = pageFormula ;
          break ;
        case 1 :
          pageChoose.Next = pageField ;
          break ;
        case -1 :
          pageChoose.Next = null ;
          break ;
        default :
          break ;
      }

      // The Choose page is the start of both chains and never has a previous page.
      pageChoose.Previous = null ;
    }

    /// <summary>
    /// Next is enabled only if the expression box already has text, for example when the user comes
    /// back to this page.
    /// </summary>
    internal void doFormulaEnter(
      object _sender
    )
    {
      BtnNext.Enabled = !LorlaRel.RTL.__Global.IsStringEmpty( sbxFormula.Text ) ;
    }

    internal void doFormulaExit(
      object _sender
    )
    {
      // Restores Next for the pages that follow, which do not check the formula.
      BtnNext.Enabled = true ;

      if( _sender == BtnNext )
      {
        pageFormula.Next = pageAnalyze;
      }
      if( _sender == BtnPrevious )
      {
        pageFormula.Previous = pageChoose ;
      }
    }

    /// <summary>
    /// Refreshes the enabled feature radios from the layer, selects the one matching the shape type
    /// and forces color as the varying property. rbSize is enabled from the feature checked before
    /// the default is applied, and doRenderExit refreshes it in simple mode.
    /// </summary>
    internal void doRenderEnter(
      object _sender
    )
    {
      updateShapeControls() ;
      selectDefaultShapeType();

      rbColor.Checked = true ;

      // Back goes to the page the current path came from, Analyze or Field.
      if( wizardMode == 0 )
        pageRender.Previous = pageAnalyze ;
      else if( wizardMode == 1 )
        pageRender.Previous = pageField ;
    }

    /// <summary>
    /// Simple mode refreshes the shape controls for the feature the user ended on. Advanced mode
    /// refreshes the Style page enable state.
    /// </summary>
    internal void doRenderExit(
      object _sender
    )
    {
      if( wizardMode == 0 )
        updateShapeControls() ;
      else
        doStyleClick( this );
    }

    /// <summary>
    /// Resets the scan state and starts a new scan each time the page is entered. A limited scan
    /// looks at the visible extent, filtered by the first section's query, up to uniqueSearchLimit
    /// shapes. A full scan looks at the whole extent with no filter.
    /// </summary>
    internal void doAnalyzeEnter(
      object _sender
    )
    {
      DRAROVEL_ControlStatistics ctrl1 ;

      // Extreme starting values, so that the first scanned value becomes both min and max.
      minValue = 1.7e+308 ;
      maxValue = -1.7e+308 ;
      recordCount = 0 ;
      uniqueLimitExceeded = false ;
      searchLimitReached = false ;
      isString = false ;
      isDateTime = false ;

      // Sorted so that TryFindAsString can use Find for its duplicate check. analyzeValues frees
      // it.
      var lst = new LorlaRel.RTL.TStringList() ;
      lst.Sorted = true ;
      uniqueValues.Clear() ;

      // Prepared once from the formula text and evaluated per shape; analyzeValues frees it.
      DRAROVEL_SqlQuery sql = new DRAROVEL_SqlQuery() ;
      sql.Prepare( sbxFormula.Text ) ;

      var f_run = true ;
      DRAROVEL_Shape shp ;
      int limit = 0 ;

      DRAROVEL_Extent e ;
      string q ;

      if( rbLimitScan.Checked ) {
        limit = uniqueSearchLimit ;
        e = vectorLayer.Viewer.Ref.VisibleExtent ;
        q = ( paramsList[ 0 ] as DRAROVEL_ParamsSectionVector ).Query ;
      }
      else {
        limit = Int32.MaxValue ;
        e = vectorLayer.Viewer.Ref.Extent ;
        q = "" ;
      }

      // With no matching shape nothing is scanned, and the page keeps the lists and edits from
      // before. sql and lst are then not handed to analyzeValues.
      shp = vectorLayer.FindFirst( e, q ) ;
      if( shp != null ) {
        // Evaluates the first shape once before the statistics check. The value is not kept here,
        // and analyzeValues evaluates the same shape again as its first record.
        sql.Parse( shp, 0 ) ;
        // When the layer needs statistics, the scan is deferred through TAnalyzeContext and runs
        // only if the statistics dialog closes with OK.
        if( vectorLayer.MustCalculateStatistics() ) {
          ctrl1 = new DRAROVEL_ControlStatistics( this ) ;
          System.Action<DRAROVEL_PvlModalResult> proc1 = new System.Action<DRAROVEL_PvlModalResult>( new TAnalyzeContext {
            wizard = this ,
            shp = shp ,
            sql = sql ,
            limit = limit ,
            first_run = f_run ,
            lst = lst
          }.DoAnalyze ) ;
          ctrl1.Execute( vectorLayer, this.OnHelpEvent, proc1 ) ;
        }
        else
          analyzeValues( shp, sql, limit, f_run, lst ) ;
      }
    }

    /// <summary>
    /// Runs before the Analyze page is left. In simple mode it may ask for confirmation when too
    /// many unique values were found, returns early while a range edit is empty, and otherwise sets
    /// up the color ramp and default feature. The ramp is locked while its properties change.
    /// </summary>
    internal void doAnalyzeBeforeExit(
      object _sender
    )
    {
      wgtColorRamp.Lock() ;

      if( wizardMode == 0 )
      {
        if( rbUnique.Checked )
        {
          // too many unique values
          if( uniqueLimitExceeded )
          {
            // The question is asked only when moving forward. Answering No calls Pages.Abort,
            // which keeps the user on this page.
            if( _sender == BtnNext )
            {
              var dlg = new DRAROVEL_PvlOptionDialog( Context ) ;
              dlg.Text = LorlaRel.RTL.__Global.Format( LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_TOO_MANY_UNIQUE ), uniqueLimit ) ;
              if( dlg.Execute() == DRAROVEL_PvlModalResult.No )
              {
                Pages.Abort() ;
                return ;
              }
            }
          }
        }

        // An empty min, max or, with the average checked, average edit ends the handler before the
        // ramp is set up.
        if( LorlaRel.RTL.__Global.IsStringEmpty( edtMin.Text ) )
          return ;
        if( LorlaRel.RTL.__Global.IsStringEmpty( edtMax.Text ) )
          return ;
        if( chkAvg.Checked && LorlaRel.RTL.__Global.IsStringEmpty( edtAvg.Text ) )
          return ;

        // Unique values get a discrete qualitative ramp, and a continuous range gets a sequential
        // one.
        wgtColorRamp.Reverse = false ;
        wgtColorRamp.ShowAll = false ;
        if( rbUnique.Checked ) {
          wgtColorRamp.Discrete = true ;
          wgtColorRamp.ColorSchemas = DRAROVEL_ColorSchema.Qualitative ;
          wgtColorRamp.ItemIndex = wgtColorRamp.ItemCount - 4 ;
        } else {
          wgtColorRamp.Discrete = false ;
          wgtColorRamp.ColorSchemas = DRAROVEL_ColorSchema.Sequential ;
        }

        selectDefaultShapeType() ;
      }
      else
        updateStyleControls() ;

      // Repeats the schema for both modes and unlocks the ramp before ItemIndex is set, so the
      // index applies to the list of the new schema.
      if( rbUnique.Checked ) {
        wgtColorRamp.Discrete = true ;
        wgtColorRamp.ColorSchemas = DRAROVEL_ColorSchema.Qualitative ;
        wgtColorRamp.Unlock() ;
        wgtColorRamp.ItemIndex = wgtColorRamp.ItemCount - 4 ;
      } else {
        wgtColorRamp.Discrete = false ;
        wgtColorRamp.ColorSchemas = DRAROVEL_ColorSchema.Sequential ;
        wgtColorRamp.Unlock() ;
        wgtColorRamp.ItemIndex = 0 ;
      }
    }

    /// <summary>
    /// Selects the default feature and sets the ramp schema from the method: diverging for quartile
    /// and the standard-deviation methods, sequential otherwise. The first ramp is selected after
    /// the unlock, once the new list is in place.
    /// </summary>
    internal void doFieldExit(
      object _sender
    )
    {

      selectDefaultShapeType() ;

      wgtColorRamp.Lock() ;

      wgtColorRamp.Reverse = false ;
      wgtColorRamp.Discrete = false ;
      wgtColorRamp.ShowAll = false ;

      String s = cmbMethod[ cmbMethod.ItemIndex ] ;
      if( ( s == LorlaRel.RENNORIX.__Global.GIS_RS_CLASSIFY_METHOD_QR ) ||
          ( s == LorlaRel.RENNORIX.__Global.GIS_RS_CLASSIFY_METHOD_SD ) ||
          ( s == LorlaRel.RENNORIX.__Global.GIS_RS_CLASSIFY_METHOD_SDC )
      ) {
        wgtColorRamp.ColorSchemas = DRAROVEL_ColorSchema.Diverging ;
      }
      else
      {
        wgtColorRamp.ColorSchemas = DRAROVEL_ColorSchema.Sequential ;
      }

      wgtColorRamp.Unlock() ;

      wgtColorRamp.ItemIndex = 0 ;
    }

    /// <summary>
    /// Adjusts the interval and class controls to the chosen method, and swaps the interval combo
    /// between its numeric text and the STDEV items.
    /// </summary>
    internal void doMethodChange(
      object _sender
    )
    {
      string s ;

      s = cmbMethod[ cmbMethod.ItemIndex ] ;
      // When moving away from a standard-deviation method while STDEV text is shown, the items are
      // dropped and the saved numeric interval is restored from Tag. Tag 10000 becomes "100.00".
      if( !( ( s == LorlaRel.RENNORIX.__Global.GIS_RS_CLASSIFY_METHOD_SD ) ||
             ( s == LorlaRel.RENNORIX.__Global.GIS_RS_CLASSIFY_METHOD_SDC ) ) &&
          ( LorlaRel.RTL.__Global.Pos( "STDEV", cmbInterval.Text ) > 0 )
        )
      {
        cmbInterval.ItemsClear() ;
        cmbInterval.Text = LorlaRel.RTL.__Global.DotFloatToStrPrec( (long)(IntPtr)cmbInterval.Tag / 100d, 2 ) ;
      }

      // Defined interval uses the interval and ignores the class count, and quartile uses neither.
      if( ( s == LorlaRel.RENNORIX.__Global.GIS_RS_CLASSIFY_METHOD_DI ) ) {
        cmbInterval.Enabled = true ;
        cmbClasses.Enabled = false ;
      }
      else if( ( s == LorlaRel.RENNORIX.__Global.GIS_RS_CLASSIFY_METHOD_QR ) ) {
        cmbInterval.Enabled = false ;
        cmbClasses.Enabled = false ;
      }
      else if( ( s == LorlaRel.RENNORIX.__Global.GIS_RS_CLASSIFY_METHOD_SD ) ||
               ( s == LorlaRel.RENNORIX.__Global.GIS_RS_CLASSIFY_METHOD_SDC ) )
      {
        // Keeps the current numeric interval as a hundredfold integer in Tag, so 100 is stored as
        // 10000 and can be restored later. Text that does not parse leaves Tag as it was.
        Double val = 0 ;
        if( LorlaRel.RTL.__Global.TryStrToFloat( cmbInterval.Text, out val ) )
          cmbInterval.Tag = (IntPtr)LorlaRel.RTL.__Global.RoundS( val * 100 ) ;

        // The four STDEV items are added only once. They stay while the method changes between SD
        // and SDC, so the user's choice is kept.
        if( cmbInterval.ItemsCount == 0 ) {
          cmbInterval.ItemsAdd( "1 STDEV" ) ;
          cmbInterval.ItemsAdd( "1/2 STDEV" ) ;
          cmbInterval.ItemsAdd( "1/3 STDEV" ) ;
          cmbInterval.ItemsAdd( "1/4 STDEV" ) ;
          cmbInterval.ItemIndex = 0 ;
        }

        cmbInterval.Enabled = true ;
        cmbClasses.Enabled = false ;
      }
      else {
        cmbInterval.Enabled = false ;
        cmbClasses.Enabled = true ;
      }
    }


    /// <summary>
    /// Puts the style combos' field lists in step with the current mode, applies the Render page's
    /// restrictions, then syncs the enable state of the labels.
    /// </summary>
    internal void doStyleEnter(
      object _sender
    )
    {
      assignFields() ;
      updateStyleControls() ;

      doStyleClick( this ) ;
    }

    /// <summary>
    /// Shows each column only while its radio is enabled and enables it only while its radio is
    /// checked. With a string scan, for example, the continuous controls are hidden because
    /// rbContinuous is disabled.
    /// </summary>
    internal void doAnalyzeClick(
      object _sender
    )
    {
      bool visible = rbUnique.Enabled ;
      lblUnique.Visible = visible ;
      lbxUnique.Visible = visible ;

      bool enabled = rbUnique.Checked ;
      lblUnique.Enabled = enabled ;
      lbxUnique.Enabled = enabled ;
      visible = rbContinuous.Enabled ;
      lblMin.Visible = visible ;
      edtMin.Visible = visible ;
      lblMax.Visible = visible ;
      edtMax.Visible = visible ;
      chkAvg.Visible = visible ;
      edtAvg.Visible = visible  ;
      chkLog.Visible = visible ;
      enabled = rbContinuous.Checked ;
      lblMin.Enabled = enabled ;
      edtMin.Enabled = enabled ;
      lblMax.Enabled = enabled ;
      edtMax.Enabled = enabled ;
      chkAvg.Enabled = enabled ;
      // The average edit needs both continuous mode and the average check box.
      edtAvg.Enabled = enabled && chkAvg.Checked ;
      chkLog.Enabled = enabled;
    }

    /// <summary>
    /// Enables only the label and value controls of the checked style radio. With none checked, the
    /// controls keep their current state.
    /// </summary>
    internal void doStyleClick(
      object _sender
    )
    {
      if( rbStyleColor.Checked ) {
        lblStartSize.Enabled = false;
        lblEndSize.Enabled = false;
        cmbStartSize.Enabled = false;
        cmbEndSize.Enabled = false;
        lblStartColor.Enabled = true;
        lblEndColor.Enabled = true;
        cmbStartColor.Enabled = true;
        cmbEndColor.Enabled = true;
        wgtColorRamp.Enabled = false;
      }
      else if( rbStyleRamp.Checked ) {
        lblStartSize.Enabled = false;
        lblEndSize.Enabled = false;
        cmbStartSize.Enabled = false;
        cmbEndSize.Enabled = false;
        lblStartColor.Enabled = false;
        lblEndColor.Enabled = false;
        cmbStartColor.Enabled = false;
        cmbEndColor.Enabled = false;
        wgtColorRamp.Enabled = true;
      }
      else if( rbStyleSize.Checked ) {
        lblStartSize.Enabled = true;
        lblEndSize.Enabled = true;
        cmbStartSize.Enabled = true;
        cmbEndSize.Enabled = true;
        lblStartColor.Enabled = false;
        lblEndColor.Enabled = false;
        cmbStartColor.Enabled = false;
        cmbEndColor.Enabled = false;
        wgtColorRamp.Enabled = false;
      }
    }

    internal void doFormulaChange(
      object _sender
    )
    {
      // Ignores senders that are not a search box, so only typing in the formula box changes Next.
      if( !( _sender is DRAROVEL_PvlSearchBox ) )
        return ;

      BtnNext.Enabled = !LorlaRel.RTL.__Global.IsStringEmpty( ( _sender as DRAROVEL_PvlSearchBox ).Text ) ;
    }

    /// <summary>
    /// Set by TryFindAsString when a new distinct value did not fit under uniqueLimit. Reset by
    /// doAnalyzeEnter.
    /// </summary>
    private bool uniqueLimitExceeded = false ;
    /// <summary>
    /// Set by analyzeValues when the shape budget ran out before the end of the layer. Reset by
    /// doAnalyzeEnter.
    /// </summary>
    private bool searchLimitReached = false ;
    /// <summary>
    /// Shape type resolved in Execute, either the caller's or the layer's default when Unknown was
    /// passed. It drives selectDefaultShapeType.
    /// </summary>
    private DRAROVEL_ShapeType shapeType ;
    /// <summary>
    /// 0 for simple, 1 for advanced, -1 when neither radio was checked. Set by doChooseExit, and
    /// read by BtnOKClick and most page handlers.
    /// </summary>
    private int wizardMode ;

    /// <inheritdoc/>
    public DRAROVEL_PvlModalResult Execute(
      DRAROVEL_LayerVector _layer,
      DRAROVEL_ShapeType _type,
      DRAROVEL_ParamsList _params,
      DRAROVEL_HelpEvent _onhelp,
      System.Action<DRAROVEL_PvlModalResult> _proc
    )
    {
      // Starts on the Choose page each time the wizard is shown.
      Pages.Activate( 0, this ) ;

      OnHelpEvent = _onhelp ;
      BtnHelp.Visible = ( OnHelpEvent != null ) ;

      vectorLayer = _layer;
      // Unknown means "use the layer's default type".
      if( _type == DRAROVEL_ShapeType.Unknown )
        shapeType = vectorLayer.DefaultShapeType ;
      else
        shapeType = _type ;
      paramsList = _params ;

      formulaFields.Clear() ;
      numericFields.Clear() ;

      // Built-in names always offered for the formula, regardless of the layer. Layer fields are
      // appended below.
      formulaFields.Text =
        "GIS_UID\r\n" +
        "GIS_SELECTED\r\n" +
        "GIS_HIDDEN\r\n" +
        "GIS_AREA\r\n" +
        "GIS_LENGTH\r\n" +
        "GIS_COORD_Z\r\n" +
        "GIS_COORD_M\r\n" +
        "GIS_NOW\r\n" +
        "GIS_MIN_X\r\n" +
        "GIS_MIN_Y\r\n" +
        "GIS_MIN_Z\r\n" +
        "GIS_MIN_M\r\n" +
        "GIS_MAX_X\r\n" +
        "GIS_MAX_Y\r\n" +
        "GIS_MAX_Z\r\n" +
        "GIS_MAX_M\r\n" +
        "GIS_CENTER_X\r\n" +
        "GIS_CENTER_Y\r\n" +
        "GIS_CENTER_Z\r\n" +
        "GIS_CENTER_M\r\n" +
        "GIS_CENTROID_X\r\n" +
        "GIS_CENTROID_Y\r\n" +
        "GIS_NUM_PARTS\r\n" +
        "GIS_NUM_POINTS\r\n" +
        "GIS_AGGREGATED_COUNT\r\n" +
        "GIS_AGGREGATED_VALUE\r\n" +
        "GIS_SHAPE_TYPE\r\n" +
        "GIS_VIEWER_SCALE\r\n" +
        "GIS_VIEWER_LEVEL";

      // Numeric names depend on the layer. Area and length are offered for polygon layers, and
      // length also for arc layers; the IndexOf check adds it only once when both are supported. Z
      // and M names are added only for 3D layers.
      numericFields.Add( "GIS_UID" ) ;
      if( ( ( (int)( vectorLayer.SupportedShapes ) & (int)( DRAROVEL_ShapeType.Polygon ) ) != 0 ) ||
          ( ( (int)( vectorLayer.SupportedShapes ) & (int)( DRAROVEL_ShapeType.MultiPatch ) ) != 0 ) )
      {
        numericFields.Add( "GIS_AREA" ) ;
        numericFields.Add( "GIS_LENGTH" ) ;
      }

      if( ( ( (int)( vectorLayer.SupportedShapes ) & (int)( DRAROVEL_ShapeType.Arc ) ) != 0 ) && ( numericFields.IndexOf( "GIS_LENGTH" ) == -1 ) )
      {
        numericFields.Add( "GIS_LENGTH" ) ;
      }

      if( vectorLayer.IsVector3D() ) {
        numericFields.Add( "GIS_COORD_Z" ) ;
        numericFields.Add( "GIS_COORD_M" ) ;
      }

      numericFields.Add( "GIS_MIN_X" ) ;
      numericFields.Add( "GIS_MIN_Y" ) ;

      if( vectorLayer.IsVector3D() ) {
        numericFields.Add( "GIS_MIN_Z" ) ;
        numericFields.Add( "GIS_MIN_M" ) ;
      }

      numericFields.Add( "GIS_MAX_X" ) ;
      numericFields.Add( "GIS_MAX_Y" ) ;
      if( vectorLayer.IsVector3D() ) {
        numericFields.Add( "GIS_MAX_Z" ) ;
        numericFields.Add( "GIS_MAX_M" ) ;
      }

      numericFields.Add( "GIS_CENTER_X" ) ;
      numericFields.Add( "GIS_CENTER_Y" ) ;
      if( vectorLayer.IsVector3D() ) {
        numericFields.Add( "GIS_CENTER_Z" ) ;
        numericFields.Add( "GIS_CENTER_M" ) ;
      }

      numericFields.Add( "GIS_CENTROID_X" ) ;
      numericFields.Add( "GIS_CENTROID_Y" ) ;
      numericFields.Add( "GIS_NUM_PARTS" ) ;
      numericFields.Add( "GIS_NUM_POINTS" ) ;
      numericFields.Add( "GIS_AGGREGATED_COUNT" ) ;
      numericFields.Add( "GIS_AGGREGATED_VALUE" ) ;

      var  layer = vectorLayer ;

      int i ;

      for( i = 0; i <= layer.Fields.Count - 1; ++i ) {
        // Only fields with flag bit 8 (saveable: not deleted, hidden or of the file format) are
        // offered, as in the WinForms wizard. Number and Float fields are also listed as numeric
        // fields.
        if( ( (int)( layer.FieldInfo( i ).Flags ) & 8 ) == 0 ) {
          continue ;
        }

        // Every field that passes the flag check becomes a formula name, and only Number and Float
        // fields also become numeric names.
        formulaFields.Add( DRAROVEL_Utils.GisNormalizedSQLName( layer.FieldInfo(i).NewName ) ) ;
        switch( layer.FieldInfo( i ).FieldType ) {
          case DRAROVEL_FieldType.Number :
          case DRAROVEL_FieldType.Float :
            numericFields.Add( DRAROVEL_Utils.GisNormalizedSQLName( layer.FieldInfo(i).NewName ) ) ;
            break ;
          default :
            break ;
        }
      }

      for( i = 0; i <= formulaFields.Count - 1; ++i )
        sbxFormula.ItemsAdd( formulaFields[ i ] ) ;

      // Empty text leaves Next disabled on the Formula page until an expression is typed.
      sbxFormula.Text = "" ;

      for( i = 0; i <= numericFields.Count - 1; ++i )
        cmbField.ItemsAdd( numericFields[ i ] ) ;
      if( cmbField.ItemsCount > 0 ) {
        cmbField.ItemIndex = LorlaRel.RTL.__Global.Min( 0, cmbField.ItemsCount - 1 ) ;
      }

      // Repeats the placements from initFormulaPage and initFieldPage after the lists are filled.
      // lblMethod's width is again taken from sbxFormula.Width, and the class and interval
      // controls are placed relative to it.
      rbLimitScan.Place(
        pageFormula.Width - 2 * Context.HMargin,
        0,
        null,
        Context.HMargin,
        sbxFormula,
        0
      ) ;
      rbFullScan.Place(
        pageFormula.Width - 2 * Context.HMargin,
        0,
        null,
        Context.HMargin,
        rbLimitScan,
        0
      ) ;

      lblMethod.Place(
        (int)LorlaRel.RTL.__Global.RoundS( sbxFormula.Width / 2d - Context.HMargin ),
        0,
        null,
        Context.HMargin,
        cmbField,
        0
      ) ;
      cmbMethod.Place(
        lblMethod.Width,
        0,
        null,
        Context.HMargin,
        lblMethod,
        0
      ) ;
      lblClasses.Place(
        (int)LorlaRel.RTL.__Global.RoundS( lblMethod.Width / 2d ),
        0,
        lblMethod,
        Context.HMargin,
        cmbField,
        0
      ) ;
      cmbClasses.Place(
        lblClasses.Width,
        0,
        cmbMethod,
        Context.HMargin,
        lblClasses,
        0
      ) ;
      lblInterval.Place(
        lblClasses.Width,
        0,
        lblClasses,
        Context.HMargin,
        cmbField,
        0
      ) ;
      cmbInterval.Place(
        lblInterval.Width,
        0,
        cmbClasses,
        Context.HMargin,
        lblInterval,
        0
      ) ;

      // With a callback, ShowModal gets true as its second argument and _proc as the result
      // handler; without one it gets false.
      var result = ShowModal( _proc, _proc != null ) ;

      return result ;
    }

    /// <inheritdoc/>
    public DRAROVEL_PvlModalResult Execute(
      DRAROVEL_LayerVector _layer,
      DRAROVEL_ShapeType _type,
      DRAROVEL_ParamsList _params,
      System.Action<DRAROVEL_PvlModalResult> _proc
    )
    {
      // Same as the full overload without a help handler, so the help button stays hidden.
      return Execute( _layer, _type, _params, null, _proc ) ;
    }

    /// <inheritdoc/>
    public DRAROVEL_PvlModalResult Execute(
      DRAROVEL_LayerVector _layer,
      DRAROVEL_ShapeType _type,
      DRAROVEL_ParamsList _params
    )
    {
      // No help handler and no result callback.
      return Execute( _layer, _type, _params, null, null ) ;
    }

    #region Utils

    /// <summary>
    /// Wraps the value in _chr quotes through QuotedStr. applySimple uses a single quote to build
    /// string literals for section queries.
    /// </summary>
    private static string MacroEncode(string value, char _chr
    )
    {
      return LorlaRel.RTL.__Global.QuotedStr( value, _chr ) ;
    }

    /// <summary>
    /// Formats an OLE automation date for the min/avg/max edits. A time of exactly midnight gives
    /// the short date only, and any other time gives the full date and time. Both follow the
    /// current culture.
    /// </summary>
    private static string DateTimeToString( ref TMacroEncodeParams _mep,
    double value
    )
    {
      DateTime dt = LorlaRel.RTL.__Global.VarToDateTime( DateTime.FromOADate( value ) ) ;
      if( ( dt.Hour == 0 ) && ( dt.Minute == 0 ) &&
          ( dt.Second == 0 )
        ) {
        return dt.ToShortDateString() ;
      }
      else {
        return dt.ToString() ;
      }
    }

    /// <summary>
    /// Parses edit text back into an OLE automation double. It reverses DateTimeToString for the
    /// date bounds applySimple writes.
    /// </summary>
    private static double MacroDecode(            string _val
    )
    {
      return LorlaRel.RTL.__Global.StrToDateTime( _val ).ToOADate() ;
    }
    
    /// <summary>
    /// Adds a value to the unique set if its string form is new and there is room. The sorted list
    /// holds the strings used for comparison, and uniqueValues holds the original variants.
    /// </summary>
    private static int TryFindAsString( ref TMacroEncodeParams _mep,
      object _val
    )
    {
      int idx = 0;
      string val;

      val = LorlaRel.RTL.__Global.VarToString( _val );
      // Duplicates are found by string form, so two variants that print the same count as one
      // value.
      if( !_mep.lst.Find( val, ref idx ) )
      {
        // Room means fewer than uniqueLimit strings stored. With the default 256, the 257th new
        // string sets uniqueLimitExceeded and is dropped, and so is every later new one.
        if( _mep.lst.Count < _mep.wizard.uniqueLimit )
        {
          _mep.lst.Add( val );
          _mep.wizard.uniqueValues.Add( _val );
        }
        else
        {
          _mep.wizard.uniqueLimitExceeded = true;
        }
      }
      // Returns the number of unique values stored so far.
      return _mep.wizard.uniqueValues.Count;
    }
    #endregion
  }
}
