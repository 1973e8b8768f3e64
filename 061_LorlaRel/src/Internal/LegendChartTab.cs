/*
 * Provides the chart page of a legend editing form, where a chart style, a size, a minimum and
 * maximum, and eight rows of value, legend text and colour are edited. doCreate builds the
 * controls, and Place lays them out and then calls initData, which binds mvcChart and loads the
 * controls from it. Control edits are forwarded to mvcChart, whose callback enters doCallback;
 * that method writes the controls back through saveData, refreshes the preview, and then runs
 * per-row helpers selected by a numeric code. Values, legends and colours are stored as flat
 * delimited strings built by addToken and colorToToken and read back by getToken. The eight
 * legendNModified flags decide whether a row's legend text keeps following its value text.
 */
#pragma warning disable 1591

using LorlaRel.RTL;
using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.PVL;
namespace Internal
{
   internal class LegendChartTab : DRAROVEL_PvlPanelLegendFormCT
   {
	   /// <summary>
	   /// Chart-specific model, set only by initData through a cast of oMVC.Chart. Every handler,
	   /// saveData and fget_HasPreview dereference it, so they need initData to have run first.
	   /// </summary>
	   private DRAROVEL_ControlLegendFormMVC_Chart mvcChart;
	   private DRAROVEL_PvlCheckBox chkShowLegend;
	   private DRAROVEL_PvlGroupBox gbxChart;
	   private DRAROVEL_PvlGroupBox gbxValues;
	   private DRAROVEL_PvlLabel lblStyle;
	   private DRAROVEL_PvlLabel lblSize;
	   private DRAROVEL_PvlComboBox cmbStyle;
	   private DRAROVEL_PvlSizeComboBox cmbSize;
	   private DRAROVEL_PvlLabel lblMinimum;
	   private DRAROVEL_PvlLabel lblMaximum;
	   private DRAROVEL_PvlEdit edtMinimum;
	   private DRAROVEL_PvlEdit edtMaximum;
	   private DRAROVEL_PvlLabel lblValues;
	   private DRAROVEL_PvlLabel lblLegends;
	   private DRAROVEL_PvlLabel lblNo1;
	   private DRAROVEL_PvlSearchBox cmbValue1;
	   private DRAROVEL_PvlEdit edtLegend1;
	   private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlColorPreview clrColor1;
	   private DRAROVEL_PvlLabel lblNo2;
	   private DRAROVEL_PvlSearchBox cmbValue2;
	   private DRAROVEL_PvlEdit edtLegend2;
	   private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlColorPreview clrColor2;
	   private DRAROVEL_PvlLabel lblNo3;
	   private DRAROVEL_PvlSearchBox cmbValue3;
	   private DRAROVEL_PvlEdit edtLegend3;
	   private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlColorPreview clrColor3;
	   private DRAROVEL_PvlLabel lblNo4;
	   private DRAROVEL_PvlSearchBox cmbValue4;
	   private DRAROVEL_PvlEdit edtLegend4;
	   private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlColorPreview clrColor4;
	   private DRAROVEL_PvlLabel lblNo5;
	   private DRAROVEL_PvlSearchBox cmbValue5;
	   private DRAROVEL_PvlEdit edtLegend5;
	   private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlColorPreview clrColor5;
	   private DRAROVEL_PvlLabel lblNo6;
	   private DRAROVEL_PvlSearchBox cmbValue6;
	   private DRAROVEL_PvlEdit edtLegend6;
	   private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlColorPreview clrColor6;
	   private DRAROVEL_PvlLabel lblNo7;
	   private DRAROVEL_PvlSearchBox cmbValue7;
	   private DRAROVEL_PvlEdit edtLegend7;
	   private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlColorPreview clrColor7;
	   private DRAROVEL_PvlLabel lblNo8;
	   private DRAROVEL_PvlSearchBox cmbValue8;
	   private DRAROVEL_PvlEdit edtLegend8;
	   private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlColorPreview clrColor8;
	   /// <summary>
	   /// One flag per row. While a flag is false, the row's legend text is overwritten with its
	   /// value text; once it becomes true, only initData can clear it again.
	   /// </summary>
	   private bool legend1Modified;
	   private bool legend2Modified;
	   private bool legend3Modified;
	   private bool legend4Modified;
	   private bool legend5Modified;
	   private bool legend6Modified;
	   private bool legend7Modified;
	   private bool legend8Modified;
	   /// <summary>
	   /// The base call runs first. Each group box is created before its children, because the
	   /// children are built on the group box's Context and are therefore hosted inside it.
	   /// </summary>
	   protected internal override void doCreate(DRAROVEL_PvlContext a)
	   {
		   LegendChartTab b = this;
		   base.doCreate(a);
		   b.gbxChart = new DRAROVEL_PvlGroupBox( b.Context );
		   b.gbxValues = new DRAROVEL_PvlGroupBox( b.Context );
		   b.lblStyle = new DRAROVEL_PvlLabel( b.gbxChart.Context );
		   b.lblSize = new DRAROVEL_PvlLabel( b.gbxChart.Context );
		   b.cmbStyle = new DRAROVEL_PvlComboBox( b.gbxChart.Context );
		   b.cmbSize = new DRAROVEL_PvlSizeComboBox( b.gbxChart.Context );
		   b.lblMinimum = new DRAROVEL_PvlLabel( b.gbxChart.Context );
		   b.lblMaximum = new DRAROVEL_PvlLabel( b.gbxChart.Context );
		   b.edtMinimum = new DRAROVEL_PvlEdit( b.gbxChart.Context );
		   b.edtMaximum = new DRAROVEL_PvlEdit( b.gbxChart.Context );
		   b.lblValues = new DRAROVEL_PvlLabel( b.gbxValues.Context );
		   b.lblLegends = new DRAROVEL_PvlLabel( b.gbxValues.Context );
		   b.lblNo1 = new DRAROVEL_PvlLabel( b.gbxValues.Context );
		   b.cmbValue1 = new DRAROVEL_PvlSearchBox( b.gbxValues.Context );
		   b.edtLegend1 = new DRAROVEL_PvlEdit( b.gbxValues.Context );
		   b.clrColor1 = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlColorPreview( b.gbxValues.Context );
		   b.lblNo2 = new DRAROVEL_PvlLabel( b.gbxValues.Context );
		   b.cmbValue2 = new DRAROVEL_PvlSearchBox( b.gbxValues.Context );
		   b.edtLegend2 = new DRAROVEL_PvlEdit( b.gbxValues.Context );
		   b.clrColor2 = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlColorPreview( b.gbxValues.Context );
		   b.lblNo3 = new DRAROVEL_PvlLabel( b.gbxValues.Context );
		   b.cmbValue3 = new DRAROVEL_PvlSearchBox( b.gbxValues.Context );
		   b.edtLegend3 = new DRAROVEL_PvlEdit( b.gbxValues.Context );
		   b.clrColor3 = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlColorPreview( b.gbxValues.Context );
		   b.lblNo4 = new DRAROVEL_PvlLabel( b.gbxValues.Context );
		   b.cmbValue4 = new DRAROVEL_PvlSearchBox( b.gbxValues.Context );
		   b.edtLegend4 = new DRAROVEL_PvlEdit( b.gbxValues.Context );
		   b.clrColor4 = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlColorPreview( b.gbxValues.Context );
		   b.lblNo5 = new DRAROVEL_PvlLabel( b.gbxValues.Context );
		   b.cmbValue5 = new DRAROVEL_PvlSearchBox( b.gbxValues.Context );
		   b.edtLegend5 = new DRAROVEL_PvlEdit( b.gbxValues.Context );
		   b.clrColor5 = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlColorPreview( b.gbxValues.Context );
		   b.lblNo6 = new DRAROVEL_PvlLabel( b.gbxValues.Context );
		   b.cmbValue6 = new DRAROVEL_PvlSearchBox( b.gbxValues.Context );
		   b.edtLegend6 = new DRAROVEL_PvlEdit( b.gbxValues.Context );
		   b.clrColor6 = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlColorPreview( b.gbxValues.Context );
		   b.lblNo7 = new DRAROVEL_PvlLabel( b.gbxValues.Context );
		   b.cmbValue7 = new DRAROVEL_PvlSearchBox( b.gbxValues.Context );
		   b.edtLegend7 = new DRAROVEL_PvlEdit( b.gbxValues.Context );
		   b.clrColor7 = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlColorPreview( b.gbxValues.Context );
		   b.lblNo8 = new DRAROVEL_PvlLabel( b.gbxValues.Context );
		   b.cmbValue8 = new DRAROVEL_PvlSearchBox( b.gbxValues.Context );
		   b.edtLegend8 = new DRAROVEL_PvlEdit( b.gbxValues.Context );
		   b.clrColor8 = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlColorPreview( b.gbxValues.Context );
		   // The checkbox uses the panel's own Context, not a group box's, so it is laid out below
		   // gbxValues rather than inside it.
		   b.chkShowLegend = new DRAROVEL_PvlCheckBox( b.Context );
	   }
	   /// <summary>
	   /// Every Place call in this method passes a width and a height (0 for the default height),
	   /// then a left neighbour with a horizontal gap and an upper neighbour with a vertical gap. A
	   /// null neighbour measures the gap from the container edge.
	   /// </summary>
	   public override void Place(int a,int b,DRAROVEL_PvlControl c,int d,DRAROVEL_PvlControl e,int f)
	   {
		   LegendChartTab k = this;
		   base.Place( a, b, c, d, e, f ) ;
		   // The height of 200 is provisional; it is replaced once the bottom of cmbSize is known.
		   k.gbxChart.Place( a - k.Context.HMargin, 200, null, 0, null, k.Context.VMargin ) ;
		   DRAROVEL_PvlContext g = k.gbxChart.Context;
		   // Three columns of widths iWidthThird1..3: the labels form the top row and the editors
		   // sit under their labels. Size and its combo box stack down the first column.
		   k.lblStyle.Place( k.iWidthThird1, 0, null, g.HMargin, null, g.VMargin );
		   k.lblMinimum.Place( k.iWidthThird2, 0, k.lblStyle, g.HSpace, null, g.VMargin );
		   k.lblMaximum.Place( k.iWidthThird3, 0, k.lblMinimum, g.HSpace, null, g.VMargin );
		   k.cmbStyle.Place( k.iWidthThird1, 0, null, g.HMargin, k.lblStyle, g.VSpace );
		   k.edtMinimum.Place( k.iWidthThird2, 0, k.cmbStyle, g.HSpace, k.lblMinimum, g.VSpace );
		   k.edtMaximum.Place( k.iWidthThird3, 0, k.edtMinimum, g.HSpace, k.lblMaximum, g.VSpace );
		   k.lblSize.Place( k.iWidthThird1, 0, null, g.HMargin, k.cmbStyle, g.VSpace );
		   k.cmbSize.Place( k.iWidthThird1, 0, null, g.HMargin, k.lblSize, g.VSpace );
		   // Shrinks or grows the box to end one VMargin below the last control in it.
		   k.gbxChart.Height = (int)( k.cmbSize.Top + k.cmbSize.Height + g.VMargin );
		   k.gbxValues.Place( a - k.Context.HMargin, 200, null, 0, k.gbxChart, k.Context.VSpace );
		   g = k.gbxValues.Context;
		   int i, h, j, l;
		   // The combo height l serves as the row height and as the side of the square number
		   // label and colour preview, so each row is as tall as a search box.
		   l = k.cmbValue1.Height;
		   // Splits the width left after two margins, two squares and two gaps evenly between the
		   // value and legend columns, minus one more gap. Example: width 400, HMargin 8, l 24,
		   // HSpace 4 gives (400-16-48-8)/2 = 164 and h = 160. The row then uses
		   // 8+24+4+160+4+160+4+24 = 388, which leaves 12 on the right.
		   h = (int)( LorlaRel.RTL.__Global.RoundS( ( k.gbxValues.Width - g.HMargin * 2 - l * 2 - g.HSpace * 2 ) / 2d ) - g.HSpace ) ;
		   // The header labels start past the number square, so they line up over the value and
		   // legend columns.
		   i = g.HMargin + l + g.HSpace;
		   k.lblValues.Place( h, 0, null, i, null, g.VMargin );
		   k.lblLegends.Place( h, 0, k.lblValues, g.HSpace, null, g.VMargin );
		   // Row 1 hangs below the header labels. Each later row is anchored under the previous
		   // row's number label, which keeps the rows evenly spaced at VSpace.
		   k.lblNo1.Place( l, l, null, g.HMargin, k.lblValues, g.VSpace );
		   k.cmbValue1.Place( h, l, k.lblNo1, g.HSpace, k.lblValues, g.VSpace );
		   k.edtLegend1.Place( h, l, k.cmbValue1, g.HSpace, k.lblValues, g.VSpace );
		   k.clrColor1.Place( l, l, k.edtLegend1, g.HSpace, k.lblValues, g.VSpace );
		   k.lblNo2.Place( l, l, null, g.HMargin, k.lblNo1, g.VSpace );
		   k.cmbValue2.Place( h, l, k.lblNo2, g.HSpace, k.lblNo1, g.VSpace );
		   k.edtLegend2.Place( h, l, k.cmbValue2, g.HSpace, k.lblNo1, g.VSpace );
		   k.clrColor2.Place( l, l, k.edtLegend2, g.HSpace, k.lblNo1, g.VSpace );
		   k.lblNo3.Place( l, l, null, g.HMargin, k.lblNo2, g.VSpace );
		   k.cmbValue3.Place( h, l, k.lblNo3, g.HSpace, k.lblNo2, g.VSpace );
		   k.edtLegend3.Place( h, l, k.cmbValue3, g.HSpace, k.lblNo2, g.VSpace );
		   k.clrColor3.Place( l, l, k.edtLegend3, g.HSpace, k.lblNo2, g.VSpace );
		   k.lblNo4.Place( l, l, null, g.HMargin, k.lblNo3, g.VSpace );
		   k.cmbValue4.Place( h, l, k.lblNo4, g.HSpace, k.lblNo3, g.VSpace );
		   k.edtLegend4.Place( h, l, k.cmbValue4, g.HSpace, k.lblNo3, g.VSpace );
		   k.clrColor4.Place( l, l, k.edtLegend4, g.HSpace, k.lblNo3, g.VSpace );
		   k.lblNo5.Place( l, l, null, g.HMargin, k.lblNo4, g.VSpace );
		   k.cmbValue5.Place( h, l, k.lblNo5, g.HSpace, k.lblNo4, g.VSpace );
		   k.edtLegend5.Place( h, l, k.cmbValue5, g.HSpace, k.lblNo4, g.VSpace );
		   k.clrColor5.Place( l, l, k.edtLegend5, g.HSpace, k.lblNo4, g.VSpace );
		   k.lblNo6.Place( l, l, null, g.HMargin, k.lblNo5, g.VSpace );
		   k.cmbValue6.Place( h, l, k.lblNo6, g.HSpace, k.lblNo5, g.VSpace );
		   k.edtLegend6.Place( h, l, k.cmbValue6, g.HSpace, k.lblNo5, g.VSpace );
		   k.clrColor6.Place( l, l, k.edtLegend6, g.HSpace, k.lblNo5, g.VSpace );
		   k.lblNo7.Place( l, l, null, g.HMargin, k.lblNo6, g.VSpace );
		   k.cmbValue7.Place( h, l, k.lblNo7, g.HSpace, k.lblNo6, g.VSpace );
		   k.edtLegend7.Place( h, l, k.cmbValue7, g.HSpace, k.lblNo6, g.VSpace );
		   k.clrColor7.Place( l, l, k.edtLegend7, g.HSpace, k.lblNo6, g.VSpace );
		   k.lblNo8.Place( l, l, null, g.HMargin, k.lblNo7, g.VSpace );
		   k.cmbValue8.Place( h, l, k.lblNo8, g.HSpace, k.lblNo7, g.VSpace );
		   k.edtLegend8.Place( h, l, k.cmbValue8, g.HSpace, k.lblNo7, g.VSpace );
		   k.clrColor8.Place( l, l, k.edtLegend8, g.HSpace, k.lblNo7, g.VSpace );
		   // Closes the values box one margin below the last row's colour preview.
		   k.gbxValues.Height = (int)( k.clrColor8.Top + k.clrColor8.Height + g.VMargin );
		   // The checkbox spans the first two column widths. Its vertical gap uses the values box
		   // context g, not the panel context.
		   k.chkShowLegend.Place( k.iWidthThird1 + k.iWidthThird2, 0, null, k.Context.HMargin, k.gbxValues, g.VSpace );
		   k.Height = (int)( k.chkShowLegend.Top + k.chkShowLegend.Height + k.Context.VMargin ) ;
		   // Loading runs at the end of every layout pass, once all controls exist and have their
		   // final positions.
		   k.initData();
	   }
	   /// <summary>
	   /// Writes the page back into mvcChart. When the model has no section, nothing is written.
	   /// </summary>
	   protected internal override void saveData()
	   {
		   LegendChartTab b = this;
		   base.saveData();
		   if ( b.oMVC.SectionCount == 0 )
		   {
			   return;
		   }
		   b.mvcChart.ParamsChart.ShowLegend = b.chkShowLegend.Checked;
		   // Only indexes 0 and 1 map to a style. Any other index, such as no selection, leaves
		   // the stored style unchanged.
		   switch ( b.cmbStyle.ItemIndex )
		   {
			   case 0 :
				   b.mvcChart.ParamsChart.Style = DRAROVEL_ChartStyle.Pie;
				   break;
			   case 1 :
				   b.mvcChart.ParamsChart.Style = DRAROVEL_ChartStyle.Bar;
				   break;
			   default :
				   break;
		   }
		   b.mvcChart.ParamsChart.SizeAsText = b.cmbSize.Value;
		   // Ten colon-terminated tokens: minimum, maximum and the eight values, with empty texts
		   // kept as bare ':' so positions hold. Example: minimum "0", maximum "100", value 1 "A"
		   // and the rest empty give "0:100:A:::::::". The same string is then copied into Values.
		   b.mvcChart.RenderChart = ( Internal.LegendChartTab.addToken( b.edtMinimum.Text ) + Internal.LegendChartTab.addToken( b.edtMaximum.Text ) + Internal.LegendChartTab.addToken( b.cmbValue1.Text ) + Internal.LegendChartTab.addToken( b.cmbValue2.Text ) + Internal.LegendChartTab.addToken( b.cmbValue3.Text ) + Internal.LegendChartTab.addToken( b.cmbValue4.Text ) + Internal.LegendChartTab.addToken( b.cmbValue5.Text ) + Internal.LegendChartTab.addToken( b.cmbValue6.Text ) + Internal.LegendChartTab.addToken( b.cmbValue7.Text ) + Internal.LegendChartTab.addToken( b.cmbValue8.Text ) ) ;
		   b.mvcChart.ParamsChart.Values = b.mvcChart.RenderChart;
		   // Two empty leading tokens pad the legend string, so legend N sits at token N+1 just
		   // like value N. initData relies on this when it reads both strings with the same index.
		   b.mvcChart.ParamsChart.Legend = ( Internal.LegendChartTab.addToken( "" ) + Internal.LegendChartTab.addToken( "" ) + Internal.LegendChartTab.addToken( b.edtLegend1.Text ) + Internal.LegendChartTab.addToken( b.edtLegend2.Text ) + Internal.LegendChartTab.addToken( b.edtLegend3.Text ) + Internal.LegendChartTab.addToken( b.edtLegend4.Text ) + Internal.LegendChartTab.addToken( b.edtLegend5.Text ) + Internal.LegendChartTab.addToken( b.edtLegend6.Text ) + Internal.LegendChartTab.addToken( b.edtLegend7.Text ) + Internal.LegendChartTab.addToken( b.edtLegend8.Text ) ) ;
		   // Eight colours, each written as R:G:B:A and ended by a comma; for example R=255, G=0,
		   // B=0, A=255 becomes "255:0:0:255,".
		   b.mvcChart.ParamsChart.Colors = ( Internal.LegendChartTab.colorToToken( b.clrColor1.Color ) + Internal.LegendChartTab.colorToToken( b.clrColor2.Color ) + Internal.LegendChartTab.colorToToken( b.clrColor3.Color ) + Internal.LegendChartTab.colorToToken( b.clrColor4.Color ) + Internal.LegendChartTab.colorToToken( b.clrColor5.Color ) + Internal.LegendChartTab.colorToToken( b.clrColor6.Color ) + Internal.LegendChartTab.colorToToken( b.clrColor7.Color ) + Internal.LegendChartTab.colorToToken( b.clrColor8.Color ) ) ;
	   }
	   /// <summary>
	   /// Binds mvcChart and fills every control from it. Updates are locked for the whole load, so
	   /// doCallback skips saveData and UpdatePreview while controls are being set, but its per-row
	   /// dispatch still runs.
	   /// </summary>
	   protected internal override void initData()
	   {
		   LegendChartTab b = this;
		   base.initData();
		   b.lockUpdates();
		   try
		   {
			   b.oSection = b.oMVC.Section;
			   // A direct cast, so a chart object of any other type throws here, before any
			   // control is filled.
			   b.mvcChart = ( DRAROVEL_ControlLegendFormMVC_Chart )b.oMVC.Chart;
			   // Routes the model's notifications into doCallback; the handlers below reach this
			   // tab again only through it.
			   b.mvcChart.Callback = new DRAROVEL_ControlLegendCallbackEvent( b.doCallback ) ;
			   b.gbxChart.Caption = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_TAB_CHART ) ;
			   b.lblStyle.Caption = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_STYLE ) ;
			   b.lblMinimum.Caption = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_MINIMUM ) ;
			   b.lblMaximum.Caption = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_MAXIMUM ) ;
			   b.lblSize.Caption = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_SIZE ) ;
			   // The items are added between BeginUpdate and EndUpdate. Their order (pie, then
			   // bar) must match the index mapping in saveData and updateStyleControls.
			   b.cmbStyle.BeginUpdate();
			   b.cmbStyle.ItemsAdd( LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_CHART_PIE ) ) ;
			   b.cmbStyle.ItemsAdd( LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_CHART_BAR ) ) ;
			   b.cmbStyle.EndUpdate();
			   // A stored style other than pie or bar leaves the combo index untouched.
			   switch ( b.mvcChart.ParamsChart.Style )
			   {
				   case DRAROVEL_ChartStyle.Pie :
					   b.cmbStyle.ItemIndex = 0;
					   break;
				   case DRAROVEL_ChartStyle.Bar :
					   b.cmbStyle.ItemIndex = 1;
					   break;
				   default :
					   break;
			   }
			   // The minimum and maximum are tokens 0 and 1 of the stored string; the row values
			   // follow from token 2.
			   b.edtMinimum.Text = Internal.LegendChartTab.getToken( b.mvcChart.RenderChart, 0 ) ;
			   b.edtMaximum.Text = Internal.LegendChartTab.getToken( b.mvcChart.RenderChart, 1 ) ;
			   // The style handler is attached only after the initial selection is set, which is
			   // why DoStyleChange is invoked explicitly at the end of loading.
			   b.cmbStyle.OnChange  = b.doStyleChange;
			   b.cmbSize.Fields.Assign( b.oMVC.FieldNames ) ;
			   b.cmbSize.Fill( true, false, false, true ) ;
			   b.cmbSize.Value = b.mvcChart.ParamsChart.SizeAsText;
			   b.cmbSize.OnChange  = b.doControlChange;
			   b.lblValues.Caption = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_VALUES ) ;
			   b.lblLegends.Caption = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_LEGENDS ) ;
			   b.lblNo1.Caption = new string( '1', 1 ) ;
			   // The pattern repeats for each row N: its handlers are attached, then the value and
			   // legend are read from token N+1 and the colour from ColorsInternal[N-1]. For
			   // example, row 3 reads token 4 and colour index 2.
			   b.cmbValue1.OnChange  = b.doValue1Change;
			   b.oForm.fillSearchBox( b.cmbValue1 ) ;
			   b.edtLegend1.OnChange  = b.doLegend1Change;
			   b.clrColor1.Color = DRAROVEL_Color.Red;
			   b.cmbValue1.Text = Internal.LegendChartTab.getToken( b.mvcChart.RenderChart, 2 ) ;
			   b.edtLegend1.Text = Internal.LegendChartTab.getToken( b.mvcChart.ParamsChart.Legend, 2 ) ;
			   b.clrColor1.Color = b.mvcChart.ParamsChart.ColorsInternal[ ( int )0 ];
			   b.lblNo2.Caption = new string( '2', 1 ) ;
			   b.cmbValue2.OnChange  = b.doValue2Change;
			   b.oForm.fillSearchBox( b.cmbValue2 ) ;
			   b.edtLegend2.OnChange  = b.doLegend2Change;
			   b.clrColor2.Color = DRAROVEL_Color.Lime;
			   b.cmbValue2.Text = Internal.LegendChartTab.getToken( b.mvcChart.RenderChart, 3 ) ;
			   b.edtLegend2.Text = Internal.LegendChartTab.getToken( b.mvcChart.ParamsChart.Legend, 3 ) ;
			   b.clrColor2.Color = b.mvcChart.ParamsChart.ColorsInternal[ ( int )1 ];
			   b.lblNo3.Caption = new string( '3', 1 ) ;
			   b.cmbValue3.OnChange  = b.doValue3Change;
			   b.oForm.fillSearchBox( b.cmbValue3 ) ;
			   b.edtLegend3.OnChange  = b.doLegend3Change;
			   b.clrColor3.Color = DRAROVEL_Color.Blue;
			   b.cmbValue3.Text = Internal.LegendChartTab.getToken( b.mvcChart.RenderChart, 4 ) ;
			   b.edtLegend3.Text = Internal.LegendChartTab.getToken( b.mvcChart.ParamsChart.Legend, 4 ) ;
			   b.clrColor3.Color = b.mvcChart.ParamsChart.ColorsInternal[ ( int )2 ];
			   b.lblNo4.Caption = new string( '4', 1 ) ;
			   b.cmbValue4.OnChange  = b.doValue4Change;
			   b.oForm.fillSearchBox( b.cmbValue4 ) ;
			   b.edtLegend4.OnChange  = b.doLegend4Change;
			   b.clrColor4.Color = DRAROVEL_Color.Fuchsia;
			   b.cmbValue4.Text = Internal.LegendChartTab.getToken( b.mvcChart.RenderChart, 5 ) ;
			   b.edtLegend4.Text = Internal.LegendChartTab.getToken( b.mvcChart.ParamsChart.Legend, 5 ) ;
			   b.clrColor4.Color = b.mvcChart.ParamsChart.ColorsInternal[ ( int )3 ];
			   b.lblNo5.Caption = new string( '5', 1 ) ;
			   b.cmbValue5.OnChange  = b.doValue5Change;
			   b.oForm.fillSearchBox( b.cmbValue5 ) ;
			   b.edtLegend5.OnChange  = b.doLegend5Change;
			   b.clrColor5.Color = DRAROVEL_Color.Aqua;
			   b.cmbValue5.Text = Internal.LegendChartTab.getToken( b.mvcChart.RenderChart, 6 ) ;
			   b.edtLegend5.Text = Internal.LegendChartTab.getToken( b.mvcChart.ParamsChart.Legend, 6 ) ;
			   b.clrColor5.Color = b.mvcChart.ParamsChart.ColorsInternal[ ( int )4 ];
			   b.lblNo6.Caption = new string( '6', 1 ) ;
			   b.cmbValue6.OnChange  = b.doValue6Change;
			   b.oForm.fillSearchBox( b.cmbValue6 ) ;
			   b.edtLegend6.OnChange  = b.doLegend6Change;
			   b.clrColor6.Color = DRAROVEL_Color.Green;
			   b.cmbValue6.Text = Internal.LegendChartTab.getToken( b.mvcChart.RenderChart, 7 ) ;
			   b.edtLegend6.Text = Internal.LegendChartTab.getToken( b.mvcChart.ParamsChart.Legend, 7 ) ;
			   b.clrColor6.Color = b.mvcChart.ParamsChart.ColorsInternal[ ( int )5 ];
			   b.lblNo7.Caption = new string( '7', 1 ) ;
			   b.cmbValue7.OnChange  = b.doValue7Change;
			   b.oForm.fillSearchBox( b.cmbValue7 ) ;
			   b.edtLegend7.OnChange  = b.doLegend7Change;
			   b.clrColor7.Color = DRAROVEL_Color.White;
			   b.cmbValue7.Text = Internal.LegendChartTab.getToken( b.mvcChart.RenderChart, 8 ) ;
			   b.edtLegend7.Text = Internal.LegendChartTab.getToken( b.mvcChart.ParamsChart.Legend, 8 ) ;
			   b.clrColor7.Color = b.mvcChart.ParamsChart.ColorsInternal[ ( int )6 ];
			   b.lblNo8.Caption = new string( '8', 1 ) ;
			   b.cmbValue8.OnChange  = b.doValue8Change;
			   b.oForm.fillSearchBox( b.cmbValue8 ) ;
			   b.edtLegend8.OnChange  = b.doLegend8Change;
			   b.clrColor8.Color = DRAROVEL_Color.Black;
			   b.cmbValue8.Text = Internal.LegendChartTab.getToken( b.mvcChart.RenderChart, 9 ) ;
			   b.edtLegend8.Text = Internal.LegendChartTab.getToken( b.mvcChart.ParamsChart.Legend, 9 ) ;
			   b.clrColor8.Color = b.mvcChart.ParamsChart.ColorsInternal[ ( int )7 ];
			   b.chkShowLegend.Caption = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_INCLUDEINLEGEND ) ;
			   // Restores the include-in-legend state; saveData writes it back as ShowLegend.
			   b.chkShowLegend.Checked = b.mvcChart.ParamsChart.ShowLegend;
			   // The flags are set after all texts are loaded, because the loading itself
			   // fires change callbacks. Each flag records whether the loaded legend differs
			   // from its value, so a stored custom legend is kept when its value is edited.
			   b.legend1Modified = b.edtLegend1.Text != b.cmbValue1.Text;
			   b.legend2Modified = b.edtLegend2.Text != b.cmbValue2.Text;
			   b.legend3Modified = b.edtLegend3.Text != b.cmbValue3.Text;
			   b.legend4Modified = b.edtLegend4.Text != b.cmbValue4.Text;
			   b.legend5Modified = b.edtLegend5.Text != b.cmbValue5.Text;
			   b.legend6Modified = b.edtLegend6.Text != b.cmbValue6.Text;
			   b.legend7Modified = b.edtLegend7.Text != b.cmbValue7.Text;
			   b.legend8Modified = b.edtLegend8.Text != b.cmbValue8.Text;
			   // Runs the style and size logic once against the loaded state, since no change
			   // event has done so yet.
			   b.mvcChart.DoStyleChange();
			   b.mvcChart.DoSizeUseRenderer();
		   }
		   finally
		   {
			   // Unlocking sits in finally, so an exception while loading cannot leave doCallback
			   // blocked for good.
			   b.unlockUpdates();
		   }
	   }
	   /// <summary>
	   /// Delegates to mvcChart, so this is valid only after initData has run.
	   /// </summary>
	   protected internal override bool fget_HasPreview()
	   {
		   bool a = false;
		   a = this.mvcChart.HasPreview;
		   return a;
	   }
	   /// <summary>
	   /// Rebuilds the preview layer from the current settings. The timer is switched off first and
	   /// stays off when the preview layer has no items.
	   /// </summary>
	   protected internal override void UpdatePreview()
	   {
		   LegendChartTab b = this;
		   b.oForm.tmrLegendFormPreview.Enabled = false;
		   if ( b.oForm.previewLayer.IsEmpty )
		   {
			   return;
		   }
		   b.oForm.tmrLegendFormPreview.Enabled = true;
		   // The preview works on the first layer's parameters only; the current chart settings
		   // are written into them, and then several fields are overridden for display.
		   DRAROVEL_Layer c = b.oForm.previewLayer.Items[ ( int )0 ] as DRAROVEL_Layer;
		   DRAROVEL_ParamsSectionVector d = c.Params as DRAROVEL_ParamsSectionVector;
		   b.mvcChart.SectionWrite( d ) ;
		   d.Marker.Size = 0;
		   string e = "0:0";
		   int f, g;
		   if ( d.Render.ChartObj != null )
		   {
			   g = d.Render.ChartObj.Count - 1;
			   f = 2;
			   if ( f <= g )
			   {
				   // The bound is raised by one because the do-while exits when f reaches g, so
				   // the last index processed is Count-1.
				   g++ ;
				   do
				   {
					   if ( d.Render.ChartObj[ ( int )f ] != null )
					   {
						   e += ":1";
					   }
					   else
					   {
						   e += ":";
					   }
					   f++ ;
				   } while ( f != g );
			   }
		   }
		   d.Render.Chart = "";
		   d.Chart.Values = e;
		   // Only this exact stored size is swapped for the negated half width of the preview
		   // layer; for example, a width of 200 gives -100.
		   if ( d.Chart.Size == -268435455 )
		   {
			   d.Chart.Size = -( b.oForm.previewLayer.Width / 2 );
		   }
		   // The query is cleared and the zoom and scale limits are opened to their full range, so
		   // nothing filters or hides the preview.
		   d.Query = "";
		   DRAROVEL_ParamsSection h = c.Params;
		   h.MinZoom = 0;
		   h.MaxZoom = 1.7e+308;
		   h.MinScale = 0;
		   h.MaxScale = 1.7e+308;
		   // The final size is recomputed from the numeric size and its text form against the
		   // preview viewer.
		   d.Chart.Size = LorlaRel.RENNORIX.WinForms.__Global.normalize_size( b.oForm.previewLayer as IGIS_Viewer, d.Chart.Size, d.Chart.SizeAsText, 480 );
	   }
	   /// <summary>
	   /// Delegates preview preparation for the given viewer to the chart model.
	   /// </summary>
	   protected internal override void PreparePreview(IGIS_Viewer a)
	   {
		   LegendChartTab b = this;
		   b.mvcChart.PreparePreview( a ) ;
	   }
	   /// <summary>
	   /// Unless updates are locked, it first saves the page and refreshes the preview. The code
	   /// switch then runs either way: 1 refreshes the style controls, 2 calls updateSizeControls,
	   /// and for codes 10 to 81 the tens digit selects the row while units 0 and 1 select sync and
	   /// check. Other codes only save and refresh.
	   /// </summary>
	   internal void doCallback( object a, DRAROVEL_ControlLegendCallbackEventArgs b )
	   {
		   LegendChartTab d = this;
		   if ( !d.blockedUpdates() )
		   {
			   d.saveData();
			   d.UpdatePreview();
		   }
		   switch ( b.Code )
		   {
			   case 1 :
				   d.updateStyleControls();
				   break;
			   case 2 :
				   d.updateSizeControls();
				   break;
			   case 10 :
				   d.syncLegend1();
				   break;
			   case 11 :
				   d.checkLegend1Modified();
				   break;
			   case 20 :
				   d.syncLegend2();
				   break;
			   case 21 :
				   d.checkLegend2Modified();
				   break;
			   case 30 :
				   d.syncLegend3();
				   break;
			   case 31 :
				   d.checkLegend3Modified();
				   break;
			   case 40 :
				   d.syncLegend4();
				   break;
			   case 41 :
				   d.checkLegend4Modified();
				   break;
			   case 50 :
				   d.syncLegend5();
				   break;
			   case 51 :
				   d.checkLegend5Modified();
				   break;
			   case 60 :
				   d.syncLegend6();
				   break;
			   case 61 :
				   d.checkLegend6Modified();
				   break;
			   case 70 :
				   d.syncLegend7();
				   break;
			   case 71 :
				   d.checkLegend7Modified();
				   break;
			   case 80 :
				   d.syncLegend8();
				   break;
			   case 81 :
				   d.checkLegend8Modified();
				   break;
			   default :
				   break;
		   }
	   }
	   /// <summary>
	   /// Each of these control handlers forwards to the matching mvcChart method, which is reached
	   /// before initData has bound mvcChart would dereference null.
	   /// </summary>
	   internal void doStyleChange( object a )
	   {
		   mvcChart.DoStyleChange() ;
	   }
	   internal void doSizeUseRendererChange( object a )
	   {
		   mvcChart.DoSizeUseRenderer() ;
	   }
	   internal void doValue1Change( object a )
	   {
		   mvcChart.DoValue1Change() ;
	   }
	   internal void doLegend1Change( object a )
	   {
		   mvcChart.DoLegend1Change() ;
	   }
	   internal void doValue2Change( object a )
	   {
		   mvcChart.DoValue2Change() ;
	   }
	   internal void doLegend2Change( object a )
	   {
		   mvcChart.DoLegend2Change() ;
	   }
	   internal void doValue3Change( object a )
	   {
		   mvcChart.DoValue3Change() ;
	   }
	   internal void doLegend3Change( object a )
	   {
		   mvcChart.DoLegend3Change() ;
	   }
	   internal void doValue4Change( object a )
	   {
		   mvcChart.DoValue4Change() ;
	   }
	   internal void doLegend4Change( object a )
	   {
		   mvcChart.DoLegend4Change() ;
	   }
	   internal void doValue5Change( object a )
	   {
		   mvcChart.DoValue5Change() ;
	   }
	   internal void doLegend5Change( object a )
	   {
		   mvcChart.DoLegend5Change() ;
	   }
	   internal void doValue6Change( object a )
	   {
		   mvcChart.DoValue6Change() ;
	   }
	   internal void doLegend6Change( object a )
	   {
		   mvcChart.DoLegend6Change() ;
	   }
	   internal void doValue7Change( object a )
	   {
		   mvcChart.DoValue7Change() ;
	   }
	   internal void doLegend7Change( object a )
	   {
		   mvcChart.DoLegend7Change() ;
	   }
	   internal void doValue8Change( object a )
	   {
		   mvcChart.DoValue8Change() ;
	   }
	   internal void doLegend8Change( object a )
	   {
		   mvcChart.DoLegend8Change() ;
	   }
	   internal void doControlChange( object a )
	   {
		   mvcChart.DoControlChange() ;
	   }
	   #pragma warning disable 1591
	   /// <summary>
	   /// Only passes its arguments to the base constructor; the child controls are created later
	   /// in doCreate.
	   /// </summary>
	   public LegendChartTab( DRAROVEL_PvlContext global,
		               DRAROVEL_ControlLegendFormMVC mvc,
		               DRAROVEL_ControlLegendForm form
		             ) : base( global, mvc, form )
               {
               }
	   #pragma warning restore 1591
	   /// <summary>
	   /// Returns the singleton metadata object for this tab type.
	   /// </summary>
	   public override DRAROVEL_PvlControl.MetaClass GetMetaClass()
	   {
	       return LegendChartTab.MetaClass.Instance;
	   }
		/// <summary>
		/// Appends the ':' terminator, so an empty text still yields one token, ":".
		/// </summary>
		internal static string addToken( string a )
		{
			string b =  a + ":";
			return b ;
		}
		/// <summary>
		/// The channels are written in the order R, G, B, A, joined by ':' and ended with ','.
		/// </summary>
		internal static string colorToToken( DRAROVEL_Color a )
		{
			string b =  LorlaRel.RTL.__Global.IntToStr( a.R ) + ":" + LorlaRel.RTL.__Global.IntToStr( a.G ) + ":" + LorlaRel.RTL.__Global.IntToStr( a.B ) + ":" + LorlaRel.RTL.__Global.IntToStr( a.A ) + ",";
			return b ;
		}
		/// <summary>
		/// Returns token b of a, counting ':'-separated tokens from 0. It collects characters into
		/// e, and at each ':' it either stops, when the counter equals b, or clears e and counts
		/// one more. Example: getToken("0:100:A:", 2) passes ':' at indexes 1 and 5, collects "A",
		/// and stops at the next ':'. A last token with no terminator is still returned.
		/// </summary>
		internal static string getToken( string a,int b )
		{
			int c = 0;
			int d = 0;
			string e = "";
			int f;
			f = LorlaRel.RTL.__Global.StringLast( a ) ;
			c = 0;
			if ( c <= f )
			{
				f++ ;
				do
				{
					if ( a[ ( int )c ] == ':' )
					{
						if ( d == b )
						{
							break;
						}
						e = "";
						d++;
					}
					else
					{
						e += new string (  a[ ( int )c ], 1 ) ;
					}
					c++ ;
				} while ( c != f );
			}
			// When a has fewer than b separators, the scan ends with a smaller counter and the
			// result is empty.
			if ( d != b )
			{
				e = "";
			}
			return e ;
		}
		/// <summary>
		/// The minimum and maximum controls are enabled only for bar style (index 1); pie or no
		/// selection disables all four.
		/// </summary>
		internal void updateStyleControls()
		{
			bool a = false;
			a = cmbStyle.ItemIndex == 1 ;
			lblMinimum.Enabled = a;
			edtMinimum.Enabled = a;
			lblMaximum.Enabled = a;
			edtMaximum.Enabled = a;
		}
		internal void updateSizeControls()
		{
		}
		/// <summary>
		/// While the row's flag is false, its legend text follows the value text. The copy makes
		/// the two equal, so a check for this row that follows finds no difference and leaves the
		/// flag false.
		/// </summary>
		internal void syncLegend1()
		{
			if ( !legend1Modified )
			{
				edtLegend1.Text = cmbValue1.Text;
			}
		}
		/// <summary>
		/// The flag only ever goes from false to true: once the legend text differs from the value,
		/// later matches do not clear it.
		/// </summary>
		internal void checkLegend1Modified()
		{
			if ( legend1Modified )
			{
				return;
			}
			if ( edtLegend1.Text != cmbValue1.Text )
			{
				legend1Modified = true;
			}
		}
		/// <summary>
		/// Rows 2 to 8 repeat the row 1 sync and check logic on their own controls and flag.
		/// </summary>
		internal void syncLegend2()
		{
			if ( !legend2Modified )
			{
				edtLegend2.Text = cmbValue2.Text;
			}
		}
		internal void checkLegend2Modified()
		{
			if ( legend2Modified )
			{
				return;
			}
			if ( edtLegend2.Text != cmbValue2.Text )
			{
				legend2Modified = true;
			}
		}
		internal void syncLegend3()
		{
			if ( !legend3Modified )
			{
				edtLegend3.Text = cmbValue3.Text;
			}
		}
		internal void checkLegend3Modified()
		{
			if ( legend3Modified )
			{
				return;
			}
			if ( edtLegend3.Text != cmbValue3.Text )
			{
				legend3Modified = true;
			}
		}
		internal void syncLegend4()
		{
			if ( !legend4Modified )
			{
				edtLegend4.Text = cmbValue4.Text;
			}
		}
		internal void checkLegend4Modified()
		{
			if ( legend4Modified )
			{
				return;
			}
			if ( edtLegend4.Text != cmbValue4.Text )
			{
				legend4Modified = true;
			}
		}
		internal void syncLegend5()
		{
			if ( !legend5Modified )
			{
				edtLegend5.Text = cmbValue5.Text;
			}
		}
		internal void checkLegend5Modified()
		{
			if ( legend5Modified )
			{
				return;
			}
			if ( edtLegend5.Text != cmbValue5.Text )
			{
				legend5Modified = true;
			}
		}
		internal void syncLegend6()
		{
			if ( !legend6Modified )
			{
				edtLegend6.Text = cmbValue6.Text;
			}
		}
		internal void checkLegend6Modified()
		{
			if ( legend6Modified )
			{
				return;
			}
			if ( edtLegend6.Text != cmbValue6.Text )
			{
				legend6Modified = true;
			}
		}
		internal void syncLegend7()
		{
			if ( !legend7Modified )
			{
				edtLegend7.Text = cmbValue7.Text;
			}
		}
		internal void checkLegend7Modified()
		{
			if ( legend7Modified )
			{
				return;
			}
			if ( edtLegend7.Text != cmbValue7.Text )
			{
				legend7Modified = true;
			}
		}
		internal void syncLegend8()
		{
			if ( !legend8Modified )
			{
				edtLegend8.Text = cmbValue8.Text;
			}
		}
		internal void checkLegend8Modified()
		{
			if ( legend8Modified )
			{
				return;
			}
			if ( edtLegend8.Text != cmbValue8.Text )
			{
				legend8Modified = true;
			}
		}
		public class MetaClass : DRAROVEL_PvlPanelLegendFormCT.MetaClass
		{
			public static readonly LegendChartTab.MetaClass Instance;
			protected internal MetaClass()
			{
			}
			static MetaClass()
			{
				Instance = new LegendChartTab.MetaClass() ;
			}
			public override System.Type ActualType()
			{
				return typeof(LegendChartTab);
			}
			/// <summary>
			/// Builds a tab from a context, model and form; its controls are created later in
			/// doCreate.
			/// </summary>
			public object @new(DRAROVEL_PvlContext _context,DRAROVEL_ControlLegendFormMVC _mvc,DRAROVEL_ControlLegendForm _form)
			{
				return new LegendChartTab( _context, _mvc, _form ) ;
			}
		}
   }
}
#pragma warning restore 1591
