/*
 * Builds and runs a legend-form panel that edits the line and outline drawing settings held in
 * lineMvc.ParamsLine, using two group boxes of labelled combo boxes and one checkbox. The
 * constructor creates the controls, and each Place call lays them out in three columns and then
 * calls initData, which loads the current values, attaches change handlers and registers
 * onLegendCallback with the MVC. Combo changes go to lineMvc.DoPatternChange, DoOPatternChange or
 * DoControlChange. Callbacks with codes 100 and 130 recompute which controls are enabled from the
 * current symbol and bitmaps. Unless updates are blocked, each callback first writes the controls
 * back through saveData and then refreshes the preview layer in UpdatePreview.
 */
namespace Internal
{
  using System;

  using LorlaRel.RENNORIX;
  using LorlaRel.RENNORIX.PVL;
  using __Global = LorlaRel.RENNORIX.__Global;

  /// <summary>
  ///   <para>
  ///     Implement a tab in Legend.
  ///   </para>
  /// </summary>
  internal class LegendLineTab : DRAROVEL_PvlPanelLegendFormCT
  {
      /// <summary>
      /// Callback codes compared with eventArgs.Code in onLegendCallback; any other code only
      /// triggers the save and preview step.
      /// </summary>
      private const int LEGEND_EVENT_ITEM_CHANGED = 60;
      private const int LEGEND_EVENT_DOPATTERNCHANGE = 100;
      private const int LEGEND_EVENT_DOOPATTERNCHANGE = 130;

      /// <summary>
      /// Assigned only in initData from oMVC.Line, so saveData, the preview methods and both update
      /// methods need initData to have run first.
      /// </summary>
      private DRAROVEL_ControlLegendFormMVC_Line lineMvc;
      private DRAROVEL_PvlCheckBox chkShowLegend;
      /// <summary>
      /// Holds the first block: style, color and pattern in the first row, width, symbol gap and
      /// rotation in the second, and smart size alone in the third.
      /// </summary>
      private DRAROVEL_PvlGroupBox grpLine;
      /// <summary>
      /// Holds the outline block: style, color and pattern in one row, with outline width below in
      /// the first column.
      /// </summary>
      private DRAROVEL_PvlGroupBox grpOutline;
      private DRAROVEL_PvlLabel lblStyle;
      private DRAROVEL_PvlCustomBitmapComboBox cmbStyle;
      private DRAROVEL_PvlLabel lblColor;
      private DRAROVEL_PvlColorComboBox cmbColor;
      private DRAROVEL_PvlLabel lblPattern;
      private DRAROVEL_PvlCustomBitmapComboBox cmbPattern;
      private DRAROVEL_PvlLabel lblWidth;
      private DRAROVEL_PvlSizeComboBox cmbWidth;
      private DRAROVEL_PvlLabel lblSymbolGap;
      private DRAROVEL_PvlSizeComboBox cmbSymbolGap;
      private DRAROVEL_PvlLabel lblSymbolRotate;
      private DRAROVEL_PvlRotationComboBox cmbSymbolRotate;
      private DRAROVEL_PvlLabel lblSmartSize;
      private DRAROVEL_PvlSizeComboBox cmbSmartSize;
      private DRAROVEL_PvlLabel lblOutlineStyle;
      private DRAROVEL_PvlCustomBitmapComboBox cmbOutlineStyle;
      private DRAROVEL_PvlLabel lblOutlineColor;
      private DRAROVEL_PvlColorComboBox cmbOutlineColor;
      private DRAROVEL_PvlLabel lblOutlineWidth;
      private DRAROVEL_PvlSizeComboBox cmbOutlineWidth;
      private DRAROVEL_PvlLabel lblOutlinePattern;
      private DRAROVEL_PvlCustomBitmapComboBox cmbOutlinePattern;

      /// <inheritdoc/>
      protected internal override void doCreate(DRAROVEL_PvlContext a)
      {
          // The base panel is created first because its Context is the parent context for both
          // groups and the checkbox.
          base.doCreate(a);
          // Every line-setting control is created on grpLine.Context, not on the panel, so it is
          // laid out inside that group.
          grpLine = new DRAROVEL_PvlGroupBox(Context);
          lblStyle = new DRAROVEL_PvlLabel(grpLine.Context);
          lblColor = new DRAROVEL_PvlLabel(grpLine.Context);
          lblPattern = new DRAROVEL_PvlLabel(grpLine.Context);
          cmbStyle = new DRAROVEL_PvlCustomBitmapComboBox(grpLine.Context);
          cmbColor = new DRAROVEL_PvlColorComboBox(grpLine.Context);
          cmbPattern = new DRAROVEL_PvlCustomBitmapComboBox(grpLine.Context);
          lblWidth = new DRAROVEL_PvlLabel(grpLine.Context);
          cmbWidth = new DRAROVEL_PvlSizeComboBox(grpLine.Context);
          lblSymbolGap = new DRAROVEL_PvlLabel(grpLine.Context);
          cmbSymbolGap = new DRAROVEL_PvlSizeComboBox(grpLine.Context);
          lblSymbolRotate = new DRAROVEL_PvlLabel(grpLine.Context);
          cmbSymbolRotate = new DRAROVEL_PvlRotationComboBox(grpLine.Context);
          lblSmartSize = new DRAROVEL_PvlLabel(grpLine.Context);
          cmbSmartSize = new DRAROVEL_PvlSizeComboBox(grpLine.Context);
          // The outline controls are likewise parented to grpOutline.Context.
          grpOutline = new DRAROVEL_PvlGroupBox(Context);
          lblOutlineStyle = new DRAROVEL_PvlLabel(grpOutline.Context);
          cmbOutlineStyle = new DRAROVEL_PvlCustomBitmapComboBox(grpOutline.Context);
          lblOutlineColor = new DRAROVEL_PvlLabel(grpOutline.Context);
          cmbOutlineColor = new DRAROVEL_PvlColorComboBox(grpOutline.Context);
          lblOutlineWidth = new DRAROVEL_PvlLabel(grpOutline.Context);
          cmbOutlineWidth = new DRAROVEL_PvlSizeComboBox(grpOutline.Context);
          lblOutlinePattern = new DRAROVEL_PvlLabel(grpOutline.Context);
          cmbOutlinePattern = new DRAROVEL_PvlCustomBitmapComboBox(grpOutline.Context);
          // The checkbox sits directly on the panel, below both groups.
          chkShowLegend = new DRAROVEL_PvlCheckBox(Context);
      }

      /// <inheritdoc/>
      public override void Place(int a, int b, DRAROVEL_PvlControl c, int d, DRAROVEL_PvlControl e, int f)
      {
          base.Place(a, b, c, d, e, f);
          // The group is one horizontal margin narrower than the width passed in; its height of
          // 200 is provisional and is replaced once its last child has been placed.
          grpLine.Place(a - Context.HMargin, 200, null, 0, null, Context.VMargin);
          DRAROVEL_PvlContext ctx = grpLine.Context;
          // Each Place call passes a width, a height, a horizontal anchor control with its gap and
          // a vertical anchor control with its gap; a null anchor uses the group margin instead.
          lblStyle.Place(
              iWidthThird1, 0, null, ctx.HMargin, null, ctx.VMargin
          );
          lblColor.Place(
              iWidthThird2, 0, lblStyle, ctx.HSpace, null, ctx.VMargin
          );
          lblPattern.Place(
              iWidthThird3, 0, lblColor, ctx.HSpace, null, ctx.VMargin
          );
          cmbStyle.Place(
              iWidthThird1, 0, null, ctx.HMargin, lblStyle, ctx.VSpace
          );
          // Runs right after each bitmap or color combo is placed and before any control takes its
          // position from that combo.
          customComboBoxHeight(cmbStyle);

          cmbColor.Place(
              iWidthThird2, 0, cmbStyle, ctx.HSpace, lblColor, ctx.VSpace
          );
          customComboBoxHeight(cmbColor);

          cmbPattern.Place(
              iWidthThird3, 0, cmbColor, ctx.HSpace, lblPattern, ctx.VSpace
          );
          customComboBoxHeight(cmbPattern);

          // The second row's first label takes its top from cmbPattern, while the other two labels
          // take theirs from cmbColor.
          lblWidth.Place(
              iWidthThird1, 0, null, ctx.HMargin, cmbPattern, ctx.VSpace
          );
          lblSymbolGap.Place(
              iWidthThird2, 0, lblWidth, ctx.HSpace, cmbColor, ctx.VSpace
          );
          lblSymbolRotate.Place(
              iWidthThird3, 0, lblSymbolGap, ctx.HSpace, cmbColor, ctx.VSpace
          );
          cmbWidth.Place(
              iWidthThird1, 0, null, ctx.HMargin, lblWidth, ctx.VSpace
          );
          cmbSymbolGap.Place(
              iWidthThird2, 0, cmbWidth, ctx.HSpace, lblSymbolGap, ctx.VSpace
          );
          cmbSymbolRotate.Place(
              iWidthThird3, 0, cmbSymbolGap, ctx.HSpace, lblSymbolRotate, ctx.VSpace
          );
          lblSmartSize.Place(
              iWidthThird1, 0, null, ctx.HMargin, cmbWidth, ctx.VSpace
          );
          cmbSmartSize.Place(
              iWidthThird1, 0, null, ctx.HMargin, lblSmartSize, ctx.VSpace
          );
          // Fits the group to its lowest control: for example, if cmbSmartSize has Top 150 and
          // Height 22 and VMargin is 8, the group height becomes 180.
          grpLine.Height = cmbSmartSize.Top + cmbSmartSize.Height + ctx.VMargin;

          // The outline group copies grpLine's final width and is placed one VSpace below it, so
          // it must come after the height on the previous line is set.
          grpOutline.Place(grpLine.Width, 200, null, 0, grpLine, Context.VSpace);
          ctx = grpOutline.Context;
          lblOutlineStyle.Place(
              iWidthThird1, 0, null, ctx.HMargin, null, ctx.VMargin
          );
          lblOutlineColor.Place(
              iWidthThird2, 0, lblOutlineStyle, ctx.HSpace, null, ctx.VMargin
          );
          lblOutlinePattern.Place(
              iWidthThird3, 0, lblOutlineColor, ctx.HSpace, null, ctx.VMargin
          );
          cmbOutlineStyle.Place(
              iWidthThird1, 0, null, ctx.HMargin, lblOutlineStyle, ctx.VSpace
          );
          customComboBoxHeight(cmbOutlineStyle);

          cmbOutlineColor.Place(
              iWidthThird2, 0, cmbOutlineStyle, ctx.HSpace, lblOutlineColor, ctx.VSpace
          );
          customComboBoxHeight(cmbOutlineColor);

          cmbOutlinePattern.Place(
              iWidthThird3, 0, cmbOutlineColor, ctx.HSpace, lblOutlinePattern, ctx.VSpace
          );
          customComboBoxHeight(cmbOutlinePattern);

          lblOutlineWidth.Place(
              iWidthThird1, 0, null, ctx.HMargin, cmbOutlineStyle, ctx.VSpace
          );
          cmbOutlineWidth.Place(
              iWidthThird1, 0, null, ctx.HMargin, lblOutlineWidth, ctx.VSpace
          );
          // Same fitting as grpLine, using cmbOutlineWidth as the lowest control.
          grpOutline.Height = cmbOutlineWidth.Top + cmbOutlineWidth.Height + ctx.VMargin;

          // The checkbox width is the sum of iWidthThird1 and iWidthThird2, spanning two columns.
          chkShowLegend.Place(
              iWidthThird1 + iWidthThird2, 0, null, Context.HMargin, grpOutline, Context.VMargin
          );

          // The panel height follows the checkbox, which sits below both fitted groups.
          Height = chkShowLegend.Top + chkShowLegend.Height + Context.VMargin;

          // Every layout pass reloads all controls from lineMvc.ParamsLine and registers the
          // callback again, so calling Place repeatedly also discards any unsaved edits in the
          // controls.
          initData();
      }
      /// <inheritdoc/>
      protected internal override void saveData()
      {
      base.saveData();
      // With no sections nothing is written, and lineMvc is not touched.
      if ( oMVC.SectionCount == 0 )
          return;
      // Each control's text value is copied into the matching AsText property, so field-based and
      // literal entries go through one string form.
      lineMvc.ParamsLine.ShowLegend = chkShowLegend.Checked;
      lineMvc.ParamsLine.StyleAsText = cmbStyle.Value;
      lineMvc.ParamsLine.PatternAsText = cmbPattern.Value;
      lineMvc.ParamsLine.ColorAsText = cmbColor.Value;
      lineMvc.ParamsLine.SymbolGapAsText = cmbSymbolGap.Value;
      lineMvc.ParamsLine.SymbolRotateAsText = cmbSymbolRotate.Value;
      lineMvc.ParamsLine.WidthAsText = cmbWidth.Value;
      lineMvc.ParamsLine.SmartSizeAsText = cmbSmartSize.Value;

      lineMvc.ParamsLine.OutlineStyleAsText = cmbOutlineStyle.Value;
      lineMvc.ParamsLine.OutlineWidthAsText = cmbOutlineWidth.Value;
      lineMvc.ParamsLine.OutlineColorAsText = cmbOutlineColor.Value;
      lineMvc.ParamsLine.OutlinePatternAsText = cmbOutlinePattern.Value;
      }
      /// <inheritdoc/>
      protected internal override void initData()
      {
      // base.initData runs before the lock, so only the work below is shielded from
      // callback-driven saves.
      base.initData();
      // The lock is released in finally even if loading throws; while it holds, onLegendCallback
      // is expected to skip saveData and UpdatePreview.
      lockUpdates();
      try
      {
      oSection = oMVC.Section;
      lineMvc=oMVC.Line;
      // Plain assignment, so calling initData again replaces the handler rather than adding a
      // second one.
      lineMvc.Callback=new DRAROVEL_ControlLegendCallbackEvent(onLegendCallback);
      grpLine.Caption=__Global._rsrc(__Global.GIS_RS_LEGEND_TAB_LINE) ;
      lblStyle.Caption=__Global._rsrc(__Global.GIS_RS_LEGEND_PRM_STYLE) ;
      lblPattern.Caption=__Global._rsrc(__Global.GIS_RS_LEGEND_PRM_PATTERN) ;
      lblColor.Caption=__Global._rsrc(__Global.GIS_RS_LEGEND_PRM_COLOR) ;
      // The style, pattern and color combos take field names from oForm.layerLegendMVC, while the
      // other combos use oMVC.FieldNames.
      cmbStyle.Fields.Assign(oForm.layerLegendMVC.FieldNames);
      cmbStyle.FillStyle(true);
      // Style and pattern share one handler, so a change to either one asks the MVC for a pattern
      // change.
      cmbStyle.OnChange=onPatternChange;
      cmbStyle.GetBitmapEvent=getBitmapLine;
      cmbPattern.Fields.Assign(oForm.layerLegendMVC.FieldNames);
      cmbPattern.FillPattern(true);
      cmbPattern.OnChange=onPatternChange;
      cmbPattern.GetBitmapEvent=getBitmapPattern;
      cmbColor.Fields.Assign(oForm.layerLegendMVC.FieldNames);
      cmbColor.Fill(true, true);
      cmbColor.OnChange=onControlChange;
      lblWidth.Caption=__Global._rsrc(__Global.GIS_RS_LEGEND_PRM_WIDTH) ;
      lblSymbolGap.Caption=__Global._rsrc(__Global.GIS_RS_LEGEND_PRM_SYMBOLGAP) ;
      lblSymbolRotate.Caption=__Global._rsrc(__Global.GIS_RS_LEGEND_PRM_SYMBOLROTATE) ;
      cmbWidth.Fields.Assign(oMVC.FieldNames);
      cmbWidth.Fill(false, true, true, true);
      cmbWidth.OnChange=onControlChange;
      cmbSymbolGap.Fields.Assign(oMVC.FieldNames);
      cmbSymbolGap.Fill(false, false, false, false);
      cmbSymbolGap.OnChange=onControlChange;
      cmbSymbolRotate.Fields.Assign(oMVC.FieldNames);
      cmbSymbolRotate.Fill(true);
      cmbSymbolRotate.OnChange=onControlChange;
      lblSmartSize.Caption=__Global._rsrc(__Global.GIS_RS_LEGEND_PRM_SMART_SIZE) ;
      cmbSmartSize.Fields.Assign(oMVC.FieldNames);
      cmbSmartSize.Fill(false, false, true, false);
      cmbSmartSize.OnChange=onControlChange;
      // Values are set only after each combo has been filled and given its handler, still inside
      // the lock.
      cmbStyle.Value = lineMvc.ParamsLine.StyleAsText;
      cmbPattern.Value = lineMvc.ParamsLine.PatternAsText;
      cmbColor.Value = lineMvc.ParamsLine.ColorAsText;
      cmbSymbolGap.Value = lineMvc.ParamsLine.SymbolGapAsText;
      cmbSymbolRotate.Value = lineMvc.ParamsLine.SymbolRotateAsText;
      cmbWidth.Value = lineMvc.ParamsLine.WidthAsText;
      cmbSmartSize.Value = lineMvc.ParamsLine.SmartSizeAsText;

      grpOutline.Caption=__Global._rsrc(__Global.GIS_RS_LEGEND_TAB_OUTLINE) ;
      lblOutlineStyle.Caption=__Global._rsrc(__Global.GIS_RS_LEGEND_PRM_STYLE) ;
      lblOutlineColor.Caption=__Global._rsrc(__Global.GIS_RS_LEGEND_PRM_COLOR) ;
      lblOutlinePattern.Caption=__Global._rsrc(__Global.GIS_RS_LEGEND_PRM_PATTERN) ;
      // Outline style and outline pattern changes go to onOutlinePatternChange, while outline
      // color and width use the generic control handler.
      cmbOutlineStyle.Fields.Assign(oMVC.FieldNames);
      cmbOutlineStyle.FillStyle(true);
      cmbOutlineStyle.OnChange=onOutlinePatternChange;
      cmbOutlineStyle.GetBitmapEvent=getBitmapLine;
      cmbOutlineColor.Fields.Assign(oMVC.FieldNames);
      cmbOutlineColor.Fill(true, true);
      cmbOutlineColor.OnChange=onControlChange;
      // Unlike the other combos, the outline pattern combo gets no Fields.Assign and is filled
      // with false.
      cmbOutlinePattern.FillPattern(false);
      cmbOutlinePattern.OnChange=onOutlinePatternChange;
      cmbOutlinePattern.GetBitmapEvent=getBitmapPattern;
      lblOutlineWidth.Caption=__Global._rsrc(__Global.GIS_RS_LEGEND_PRM_WIDTH) ;
      cmbOutlineWidth.Fields.Assign(oMVC.FieldNames);
      cmbOutlineWidth.Fill(false, true, true, true);
      cmbOutlineWidth.OnChange=onControlChange;
      cmbOutlineStyle.Value=lineMvc.ParamsLine.OutlineStyleAsText;
      cmbOutlineWidth.Value=lineMvc.ParamsLine.OutlineWidthAsText;
      cmbOutlineColor.Value=lineMvc.ParamsLine.OutlineColorAsText;
      cmbOutlinePattern.Value=lineMvc.ParamsLine.OutlinePatternAsText;
      chkShowLegend.Caption=__Global._rsrc(__Global.GIS_RS_LEGEND_PRM_INCLUDEINLEGEND) ;
      chkShowLegend.Checked=lineMvc.ParamsLine.ShowLegend;
      // After every value is loaded, the same MVC handlers that user edits trigger are run, still
      // inside the lock.
      lineMvc.DoPatternChange();
      lineMvc.DoOPatternChange();
      lineMvc.DoSmartSizeFieldChange();
      }
      finally
      {unlockUpdates();}
      }
      /// <inheritdoc/>
      protected internal override bool fget_HasPreview()
      {
      // Delegates entirely to the MVC's HasPreview.
      bool result=lineMvc.HasPreview;
      return result;
      }
      /// <inheritdoc/>
      protected internal override void UpdatePreview()
      {
      // The preview timer is switched off first and stays off when the preview layer is empty;
      // otherwise it is switched back on.
      oForm.tmrLegendFormPreview.Enabled=false;
      if ( oForm.previewLayer.IsEmpty )
          return;
      oForm.tmrLegendFormPreview.Enabled=true;
      // Only the first item is used, and it is cast to DRAROVEL_Layer and its Params to
      // DRAROVEL_ParamsSectionVector, so any other item type throws here.
      DRAROVEL_Layer layer=(DRAROVEL_Layer)oForm.previewLayer.Items[0];
      DRAROVEL_ParamsSectionVector @params=(DRAROVEL_ParamsSectionVector)layer.Params;
      // Copies the edited section settings into the preview layer's parameters before they are
      // adjusted below.
      lineMvc.SectionWrite(@params);
      // Labels, chart values and the query are cleared on the preview layer's parameters only, not
      // on the edited section.
      @params.Labels.Value="";
      @params.Labels.Field="";
      @params.Render.Chart="";
      @params.Chart.Values="";
      @params.Query="";
      DRAROVEL_ParamsSection _params=layer.Params;
      // Zoom and scale limits are widened to 0 and 1.7e+308 so that visibility ranges copied from
      // the section do not stop the preview layer from drawing.
      _params.MinZoom=0;
      _params.MaxZoom=1.7e+308;
      _params.MinScale=0;
      _params.MaxScale=1.7e+308;
      // Each normalize call receives the numeric value together with its text form and stores the
      // result back on the preview layer.
      @params.Line.Color = LorlaRel.RENNORIX.WinForms.__Global.normalize_color(@params.Line.Color, @params.Line.ColorAsText);
      @params.Line.OutlineColor = LorlaRel.RENNORIX.WinForms.__Global.normalize_color(@params.Line.OutlineColor, @params.Line.OutlineColorAsText);
      @params.Line.Width = LorlaRel.RENNORIX.WinForms.__Global.normalize_size(oForm.previewLayer as IGIS_Viewer, @params.Line.Width, @params.Line.WidthAsText, 240);
      @params.Line.OutlineWidth = LorlaRel.RENNORIX.WinForms.__Global.normalize_size(oForm.previewLayer as IGIS_Viewer, @params.Line.OutlineWidth, @params.Line.OutlineWidthAsText, 180);
      @params.Line.SymbolRotate = LorlaRel.RENNORIX.WinForms.__Global.normalize_angle(@params.Line.SymbolRotate, @params.Line.SymbolRotateAsText);
      }
      /// <inheritdoc/>
      protected internal override void PreparePreview(IGIS_Viewer a)
      {
          // Setup of the preview viewer is passed straight to the MVC.
          lineMvc.PreparePreview(a);
      }
      internal void onLegendCallback(object sender, DRAROVEL_ControlLegendCallbackEventArgs eventArgs)
      {
          // While updates are blocked, for example during initData, the save and preview refresh
          // are skipped, but the code dispatch below still runs.
          if ( !blockedUpdates() )
          {
              saveData();
              UpdatePreview();
          }
          switch(eventArgs.Code)
          {
          // Code 60 calls onItemChanged.
          case LEGEND_EVENT_ITEM_CHANGED:
              onItemChanged();
              break;
          // Code 100 refreshes both groups because both enable rules depend on the symbol type.
          case LEGEND_EVENT_DOPATTERNCHANGE:
              updateLineControls();
              updateOutlineControls();
              break;
          // Code 130 only refreshes the outline group, whose rules also depend on OutlineBitmap.
          case LEGEND_EVENT_DOOPATTERNCHANGE:
              updateOutlineControls();
              break;
          }
      }
      /// <summary>
      /// The sender is ignored; both the style and pattern combos end up here.
      /// </summary>
      internal void onPatternChange(object sender)
      {
          lineMvc.DoPatternChange();
      }
      /// <summary>
      /// Reached from the outline style and outline pattern combos.
      /// </summary>
      internal void onOutlinePatternChange(object sender)
      {
          lineMvc.DoOPatternChange();
      }
      /// <summary>
      /// Shared by the color, width, symbol gap, rotation, smart size, outline color and outline
      /// width combos.
      /// </summary>
      internal void onControlChange(object sender)
      {
          lineMvc.DoControlChange();
      }

      /// <summary>
      /// Creates the controls but does not place them, so initData and callback registration wait
      /// until the first Place call.
      /// </summary>
      public LegendLineTab(DRAROVEL_PvlContext AOwner, DRAROVEL_ControlLegendFormMVC _mvc, DRAROVEL_ControlLegendForm ParentForm)
          :base(AOwner, _mvc, ParentForm)
      {
          doCreate(Context);
      }

      /// <inheritdoc/>
      public override DRAROVEL_PvlControl.MetaClass GetMetaClass()
      {
          // Returns the nested MetaClass singleton, which hides the base metaclass through new.
          return MetaClass.Instance;
      }

      /// <summary>
      ///   Metaclass for an instance.
      /// </summary>
      public new class MetaClass : DRAROVEL_PvlPanelLegendFormCT.MetaClass
      {
          /// <summary>
          /// Only instance of meta class.
          /// </summary>
          public static readonly MetaClass Instance = new MetaClass();

          /// <summary>
          ///   Protected constructor.
          /// </summary>
          protected internal MetaClass()
          {
          }

          /// <inheritdoc/>
          override public Type ActualType()
          {
              return typeof(LegendLineTab);
          }

          /// <summary>
          ///   Create a new instance of the component class.
          /// </summary>
          /// <param name="_context">
          ///   component owner (i.e. form)
          /// </param>
          /// <returns>
          ///   a new instance of the class
          /// </returns>
          public object @new(
              DRAROVEL_PvlContext _context,
              DRAROVEL_ControlLegendFormMVC _mvc,
              DRAROVEL_ControlLegendForm _form
          )
          {
              // Passes the three arguments straight to the public constructor, so the new tab has
              // controls but no layout or data until Place is called.
              return new LegendLineTab(_context, _mvc, _form);
          }
      }

internal void onItemChanged()
{
}
/// <summary>
/// The checks run in a fixed order: a font, CGM, SVG or line symbol is checked first, then a
/// picture symbol, then a non-empty Bitmap. For example, a picture symbol disables color and
/// pattern even if Bitmap is set, and with no symbol and a non-empty Bitmap only pattern stays
/// enabled among the four pairs. Width and smart size are never changed here.
/// </summary>
internal void updateLineControls()
{
	bool isFont = lineMvc.ParamsLine.Symbol != null && lineMvc.ParamsLine.Symbol is DRAROVEL_SymbolFont;
	bool isCgm = lineMvc.ParamsLine.Symbol != null && lineMvc.ParamsLine.Symbol is DRAROVEL_SymbolCGM;
	bool isSvg = lineMvc.ParamsLine.Symbol != null && lineMvc.ParamsLine.Symbol is DRAROVEL_SymbolSVG;
	bool isPicture = lineMvc.ParamsLine.Symbol != null && lineMvc.ParamsLine.Symbol is DRAROVEL_SymbolPicture;
	bool isLine = lineMvc.ParamsLine.Symbol != null && ( ( lineMvc.ParamsLine.Symbol is DRAROVEL_SymbolLine ) || ( lineMvc.ParamsLine.Symbol is DRAROVEL_SymbolLineEx ) );
	bool hasBitmap = !DRAROVEL_Bitmap.IsNilOrEmpty(lineMvc.ParamsLine.Bitmap);
	// Font, CGM, SVG or line symbol: color, gap and rotation stay enabled and pattern is disabled.
	if ( isFont || isCgm || isSvg || isLine )
	{
		lblColor.Enabled=true;
		cmbColor.Enabled=true;
		lblPattern.Enabled=false;
		cmbPattern.Enabled=false;
		lblSymbolGap.Enabled=true;
		cmbSymbolGap.Enabled=true;
		lblSymbolRotate.Enabled=true;
		cmbSymbolRotate.Enabled=true;
	}
	else if ( isPicture )
	{
		lblColor.Enabled=false;
		cmbColor.Enabled=false;
		lblPattern.Enabled=false;
		cmbPattern.Enabled=false;
		lblSymbolGap.Enabled=true;
		cmbSymbolGap.Enabled=true;
		lblSymbolRotate.Enabled=true;
		cmbSymbolRotate.Enabled=true;
	}
	else if ( hasBitmap )
	{
		lblColor.Enabled=false;
		cmbColor.Enabled=false;
		lblPattern.Enabled=true;
		cmbPattern.Enabled=true;
		lblSymbolGap.Enabled=false;
		cmbSymbolGap.Enabled=false;
		lblSymbolRotate.Enabled=false;
		cmbSymbolRotate.Enabled=false;
	}
	else
	{
		lblColor.Enabled=true;
		cmbColor.Enabled=true;
		lblPattern.Enabled=true;
		cmbPattern.Enabled=true;
		lblSymbolGap.Enabled=false;
		cmbSymbolGap.Enabled=false;
		lblSymbolRotate.Enabled=false;
		cmbSymbolRotate.Enabled=false;
	}
}
/// <summary>
/// Uses the same symbol classification as updateLineControls, but the bitmap test reads
/// OutlineBitmap. Any symbol disables outline style, pattern and width; only the font, CGM, SVG and
/// line cases keep outline color enabled.
/// </summary>
internal void updateOutlineControls()
{
	bool isFont = lineMvc.ParamsLine.Symbol != null && lineMvc.ParamsLine.Symbol is DRAROVEL_SymbolFont;
	bool isCgm = lineMvc.ParamsLine.Symbol != null && lineMvc.ParamsLine.Symbol is DRAROVEL_SymbolCGM;
	bool isSvg = lineMvc.ParamsLine.Symbol != null && lineMvc.ParamsLine.Symbol is DRAROVEL_SymbolSVG;
	bool isPicture = lineMvc.ParamsLine.Symbol != null && lineMvc.ParamsLine.Symbol is DRAROVEL_SymbolPicture;
	bool isLine = lineMvc.ParamsLine.Symbol != null && ( ( lineMvc.ParamsLine.Symbol is DRAROVEL_SymbolLine ) || ( lineMvc.ParamsLine.Symbol is DRAROVEL_SymbolLineEx ) );
	bool hasBitmap = !DRAROVEL_Bitmap.IsNilOrEmpty(lineMvc.ParamsLine.OutlineBitmap);
	// For these symbol types outline color is the only enabled outline setting.
	if ( isFont || isCgm || isSvg || isLine )
	{
		lblOutlineStyle.Enabled=false;
		cmbOutlineStyle.Enabled=false;
		lblOutlineColor.Enabled=true;
		cmbOutlineColor.Enabled=true;
		lblOutlinePattern.Enabled=false;
		cmbOutlinePattern.Enabled=false;
		lblOutlineWidth.Enabled=false;
		cmbOutlineWidth.Enabled=false;
	}
	else if ( isPicture )
	{
		lblOutlineStyle.Enabled=false;
		cmbOutlineStyle.Enabled=false;
		lblOutlineColor.Enabled=false;
		cmbOutlineColor.Enabled=false;
		lblOutlinePattern.Enabled=false;
		cmbOutlinePattern.Enabled=false;
		lblOutlineWidth.Enabled=false;
		cmbOutlineWidth.Enabled=false;
	}
	else if ( hasBitmap )
	{
		lblOutlineStyle.Enabled=true;
		cmbOutlineStyle.Enabled=true;
		lblOutlineColor.Enabled=false;
		cmbOutlineColor.Enabled=false;
		lblOutlinePattern.Enabled=true;
		cmbOutlinePattern.Enabled=true;
		lblOutlineWidth.Enabled=true;
		cmbOutlineWidth.Enabled=true;
	}
	else
	{
		lblOutlineStyle.Enabled=true;
		cmbOutlineStyle.Enabled=true;
		lblOutlineColor.Enabled=true;
		cmbOutlineColor.Enabled=true;
		lblOutlinePattern.Enabled=true;
		cmbOutlinePattern.Enabled=true;
		lblOutlineWidth.Enabled=true;
		cmbOutlineWidth.Enabled=true;
	}
}
  }
}
