/*
 * Builds the chart page of a legend form: a chart group with style, minimum, maximum and size; a
 * values group of eight rows, each with a field combo, a caption box and a color swatch; and an
 * include-in-legend checkbox. init takes the chart mvc from the parent window, registers
 * doCallback on it, then builds the groups in a fixed order, because each group's top depends on
 * the one above it. Read fills the controls from colon-separated strings on mvc, and Write joins
 * the controls back into those strings. Control events are forwarded to mvc methods, and
 * doCallback maps numeric codes to the local handlers before writing and refreshing the preview.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using LorlaRel.RTL;
using LorlaRel.RENNORIX;

namespace LorlaRel.RENNORIX.WinForms
{
  internal class T_panelChart : T_scrollablePanel
  {

    /// <summary>
    /// Assigned in init before any control exists, so the event forwarders wired during initChart
    /// and initValues already have a target; fget_HasPreview, Read, Write and PreparePreview all go
    /// through it.
    /// </summary>
    internal DRAROVEL_ControlLegendFormMVC_Chart mvc;

    /// <summary>
    /// Created last, in initSelf, and placed below gpbValues; mirrors mvc.ParamsChart.ShowLegend in
    /// Read and Write.
    /// </summary>
    internal System.Windows.Forms.CheckBox ckbLegend;

    /// <summary>
    /// Holds the style, minimum, maximum and size controls; its final height is computed at the end
    /// of initChart and used by initValues to place gpbValues.
    /// </summary>
    internal System.Windows.Forms.GroupBox gpbChart;
    /// <summary>
    /// Holds the header labels and the eight value rows; its final height is computed at the end of
    /// initValues and used by initSelf.
    /// </summary>
    internal System.Windows.Forms.GroupBox gpbValues;

    internal System.Windows.Forms.Label lblStyle  ;
    internal System.Windows.Forms.Label lblSize   ;

    /// <summary>
    /// Index 0 is pie and index 1 is bar; Read, Write and styleChange all rely on this order.
    /// </summary>
    internal System.Windows.Forms.ComboBox cmbStyle;
    /// <summary>
    /// Its Value text is exchanged with mvc.ParamsChart.SizeAsText.
    /// </summary>
    internal DRAROVEL_SizeComboBox       cmbSize ;

    internal System.Windows.Forms.Label lblMinVal;
    internal System.Windows.Forms.Label lblMaxVal;
    /// <summary>
    /// Minimum and maximum occupy entries 0 and 1 of the RenderChart string; styleChange enables
    /// them only for the bar style.
    /// </summary>
    internal System.Windows.Forms.TextBox edtMinVal;
    internal System.Windows.Forms.TextBox edtMaxVal;

    internal System.Windows.Forms.Label lblValue;
    internal System.Windows.Forms.Label lblLegend;

    /// <summary>
    /// Row N's combo text is entry N+1 of RenderChart, its caption is entry N+1 of
    /// ParamsChart.Legend, and its swatch is ColorsInternal[N-1]; for row 1 that is entries 2 and 2
    /// and color 0.
    /// </summary>
    internal System.Windows.Forms.Label lblVal1;
    internal System.Windows.Forms.ComboBox cmbVal1;
    internal System.Windows.Forms.TextBox edtVal1;
    internal DRAROVEL_ColorPreview pnlVal1;
    internal System.Windows.Forms.Label lblVal2;
    internal System.Windows.Forms.ComboBox cmbVal2;
    internal System.Windows.Forms.TextBox edtVal2;
    internal DRAROVEL_ColorPreview pnlVal2;
    internal System.Windows.Forms.Label lblVal3;
    internal System.Windows.Forms.ComboBox cmbVal3;
    internal System.Windows.Forms.TextBox edtVal3;
    internal DRAROVEL_ColorPreview pnlVal3;
    internal System.Windows.Forms.Label lblVal4;
    internal System.Windows.Forms.ComboBox cmbVal4;
    internal System.Windows.Forms.TextBox edtVal4;
    internal DRAROVEL_ColorPreview pnlVal4;
    internal System.Windows.Forms.Label lblVal5;
    internal System.Windows.Forms.ComboBox cmbVal5;
    internal System.Windows.Forms.TextBox edtVal5;
    internal DRAROVEL_ColorPreview pnlVal5;
    internal System.Windows.Forms.Label lblVal6;
    internal System.Windows.Forms.ComboBox cmbVal6;
    internal System.Windows.Forms.TextBox edtVal6;
    internal DRAROVEL_ColorPreview pnlVal6;
    internal System.Windows.Forms.Label lblVal7;
    internal System.Windows.Forms.ComboBox cmbVal7;
    internal System.Windows.Forms.TextBox edtVal7;
    internal DRAROVEL_ColorPreview pnlVal7;
    internal System.Windows.Forms.Label lblVal8;
    internal System.Windows.Forms.ComboBox cmbVal8;
    internal System.Windows.Forms.TextBox edtVal8;
    internal DRAROVEL_ColorPreview pnlVal8;

    /// <summary>
    /// One flag per row. While a flag is false, changing that row's field copies the field name
    /// into the caption; legendNChange sets the flag and Read recomputes it.
    /// </summary>
    internal bool wasLegend1Edited;
    internal bool wasLegend2Edited;
    internal bool wasLegend3Edited;
    internal bool wasLegend4Edited;
    internal bool wasLegend5Edited;
    internal bool wasLegend6Edited;
    internal bool wasLegend7Edited;
    internal bool wasLegend8Edited;



    /// <summary>
    /// Answers from mvc.HasPreview.
    /// </summary>
    protected internal override bool fget_HasPreview() {
      bool result = mvc.HasPreview;
      return result;
    }

    /// <summary>
    /// Init self.
    /// </summary>
    internal void initSelf(
    ) {
      // Must run after initValues, because the checkbox top is taken from the top and height of
      // gpbValues.
      var self = this;
      System.Windows.Forms.RightToLeft rtl = oParentWindow.RightToLeft;

      ckbLegend = new System.Windows.Forms.CheckBox();
      self.Panel.Controls.Add(ckbLegend);
      // Eight ppiFix units below the bottom of the values group.
      ckbLegend.Top = gpbValues.Top + gpbValues.Height + self.ppiFix(8);
      ckbLegend.Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_INCLUDEINLEGEND );
      // The size comes from the text's preferred size, so a longer translated caption widens the
      // checkbox.
      ckbLegend.Size = ckbLegend.PreferredSize;
      // The reference argument is null here; in initValues the caption box and swatch pass the
      // control before them instead, with an offset of 4.
      __Global.PlaceControl( rtl, null, ckbLegend,    self.ppiFix( 16), self.ppiFix(182) );
      // In right-to-left layout the checkbox is anchored to the right edge, otherwise to the left,
      // so on a resize it stays on the side where reading starts.
      if ( rtl == RightToLeft.Yes ) {
        ckbLegend.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      }
      else {
        ckbLegend.Anchor = AnchorStyles.Top | AnchorStyles.Left;
      }
    }

    /// <summary>
    /// Init Chart.
    /// </summary>
    internal void initChart(
    ) {
      // Must run before initValues, which positions gpbValues from this group's top and final
      // height.
      var self = this;
      int h ;
      System.Windows.Forms.RightToLeft rtl = oParentWindow.RightToLeft;
      gpbChart = new System.Windows.Forms.GroupBox();
      self.Panel.Controls.Add(gpbChart);
      gpbChart.Top = self.ppiFix( 4);
      // Provisional height; it is replaced at the end of the method by the height accumulated in
      // h.
      gpbChart.Height = self.ppiFix(512);
      __Global.PlaceControl( rtl, null,  gpbChart,   self.ppiFix(  8), self.ppiFix(380) );
      if ( rtl == RightToLeft.Yes ) {
        gpbChart.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      }
      else {
        gpbChart.Anchor = AnchorStyles.Top | AnchorStyles.Left;
      }
      gpbChart.Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_TAB_CHART );

      lblStyle = new System.Windows.Forms.Label();
      lblMinVal = new System.Windows.Forms.Label();
      lblMaxVal = new System.Windows.Forms.Label();
      cmbStyle = new System.Windows.Forms.ComboBox();
      edtMinVal = new System.Windows.Forms.TextBox();
      edtMaxVal = new System.Windows.Forms.TextBox();
      lblSize = new System.Windows.Forms.Label();
      cmbSize = new DRAROVEL_SizeComboBox();

      // Layout is suspended while children are added and positioned; ResumeLayout(false) at the
      // end resumes it without forcing an immediate layout pass.
      gpbChart.SuspendLayout();

      gpbChart.Controls.Add(lblStyle);
      gpbChart.Controls.Add(lblMinVal);
      gpbChart.Controls.Add(lblMaxVal);
      gpbChart.Controls.Add(cmbStyle);
      gpbChart.Controls.Add(edtMinVal);
      gpbChart.Controls.Add(edtMaxVal);
      gpbChart.Controls.Add(lblSize);
      gpbChart.Controls.Add(cmbSize);

      // h is a running vertical cursor. With ppiFix(n) taken as n, a label height of 13 and a
      // combo height of 21, the labels sit at 24, the style, minimum and maximum boxes at
      // 24+13+2=39, the size label at 39+21+8=68 and the size combo at 68+13+2=83.
      h = self.ppiFix( 24 );
      lblStyle.Top = h;
      lblStyle.Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_STYLE );
      lblStyle.Size = lblStyle.PreferredSize;
      __Global.PlaceControl( rtl, null, lblStyle,       self.ppiFix( 16), lblStyle.Width );

      lblMinVal.Top = h;
      lblMinVal.Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_MINIMUM );
      lblMinVal.Size = lblMinVal.PreferredSize;
      // The three columns start at 16, 136 and 256 ppiFix units; their input controls below are
      // each 107 units wide.
      __Global.PlaceControl( rtl, null, lblMinVal,       self.ppiFix(136), lblMinVal.Width );

      lblMaxVal.Top = h;
      lblMaxVal.Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_MAXIMUM );
      lblMaxVal.Size = lblMaxVal.PreferredSize;
      __Global.PlaceControl( rtl, null, lblMaxVal,       self.ppiFix(256), lblMaxVal.Width );

      h = h + lblStyle.Height + self.ppiFix(2);
      cmbStyle.Top = h;
      __Global.PlaceControl( rtl, null, cmbStyle,       self.ppiFix( 16), self.ppiFix(107) );
      // DropDownList allows only the two listed entries to be chosen, so SelectedIndex is -1, 0 or
      // 1, which matches the cases handled in Write.
      cmbStyle.DropDownStyle = ComboBoxStyle.DropDownList;
      cmbStyle.BeginUpdate();
      cmbStyle.Items.Add( LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_CHART_PIE ) );
      cmbStyle.Items.Add( LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_CHART_BAR ) );
      // The initial selection is made before doStyleChange is attached, so it does not reach
      // mvc.DoStyleChange.
      cmbStyle.SelectedIndex = 0;
      cmbStyle.EndUpdate();
      cmbStyle.SelectedIndexChanged +=  doStyleChange;

      edtMinVal.Top = h;
      __Global.PlaceControl( rtl, null, edtMinVal,       self.ppiFix(136), self.ppiFix(107) );

      edtMaxVal.Top = h;
      __Global.PlaceControl( rtl, null, edtMaxVal,       self.ppiFix(256), self.ppiFix(107) );

      h = h + cmbStyle.Height + self.ppiFix(8);
      lblSize.Top = h;
      lblSize.Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_SIZE );
      lblSize.Size = lblSize.PreferredSize;
      __Global.PlaceControl( rtl, null, lblSize,       self.ppiFix( 16), lblSize.Width );

      h = h + lblMinVal.Height + self.ppiFix(2);
      cmbSize.Top = h;
      __Global.PlaceControl( rtl, null, cmbSize,       self.ppiFix( 16), self.ppiFix(107) );
      cmbSize.Fill(true, false, false, true);
      // Size changes are forwarded through doControlChange.
      cmbSize.SelectedIndexChanged +=  doControlChange;
      cmbSize.CustomEvent += doCustomSize;

      gpbChart.ResumeLayout(false);

      // The final group height is the last row's top plus that row's height plus a 16-unit bottom
      // margin.
      h = h + edtMinVal.Height + self.ppiFix(16);
      gpbChart.Height = h;
    }

    /// <summary>
    /// Init Values.
    /// </summary>
    internal void initValues(
    ) {
      // Must run after initChart, because gpbValues is placed 8 units below the chart group.
      var self = this;
      int h, h1, _w ;
      System.Windows.Forms.RightToLeft rtl = oParentWindow.RightToLeft;
      gpbValues = new System.Windows.Forms.GroupBox();
      self.Panel.Controls.Add(gpbValues);
      gpbValues.Top = gpbChart.Top + gpbChart.Height + self.ppiFix(  8);
      // Provisional height; it is replaced at the end by the accumulated h.
      gpbValues.Height = self.ppiFix(512);
      __Global.PlaceControl( rtl, null, gpbValues,   self.ppiFix(  8), self.ppiFix(380) );
      if ( rtl == RightToLeft.Yes ) {
        gpbValues.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      }
      else {
        gpbValues.Anchor = AnchorStyles.Top | AnchorStyles.Left;
      }
      gpbValues.Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_VALUES );

      lblValue = new System.Windows.Forms.Label ();
      lblLegend = new System.Windows.Forms.Label();
      lblVal1 = new System.Windows.Forms.Label();
      cmbVal1 = new System.Windows.Forms.ComboBox();
      edtVal1 = new System.Windows.Forms.TextBox();
      pnlVal1 = new DRAROVEL_ColorPreview();
      lblVal2 = new System.Windows.Forms.Label();
      cmbVal2 = new System.Windows.Forms.ComboBox();
      edtVal2 = new System.Windows.Forms.TextBox();
      pnlVal2 = new DRAROVEL_ColorPreview();
      lblVal3 = new System.Windows.Forms.Label();
      cmbVal3 = new System.Windows.Forms.ComboBox();
      edtVal3 = new System.Windows.Forms.TextBox();
      pnlVal3 = new DRAROVEL_ColorPreview();
      lblVal4 = new System.Windows.Forms.Label();
      cmbVal4 = new System.Windows.Forms.ComboBox();
      edtVal4 = new System.Windows.Forms.TextBox();
      pnlVal4 = new DRAROVEL_ColorPreview();
      lblVal5 = new System.Windows.Forms.Label();
      cmbVal5 = new System.Windows.Forms.ComboBox();
      edtVal5 = new System.Windows.Forms.TextBox();
      pnlVal5 = new DRAROVEL_ColorPreview();
      lblVal6 = new System.Windows.Forms.Label();
      cmbVal6 = new System.Windows.Forms.ComboBox();
      edtVal6 = new System.Windows.Forms.TextBox();
      pnlVal6 = new DRAROVEL_ColorPreview();
      lblVal7 = new System.Windows.Forms.Label();
      cmbVal7 = new System.Windows.Forms.ComboBox();
      edtVal7 = new System.Windows.Forms.TextBox();
      pnlVal7 = new DRAROVEL_ColorPreview();
      lblVal8 = new System.Windows.Forms.Label();
      cmbVal8 = new System.Windows.Forms.ComboBox();
      edtVal8 = new System.Windows.Forms.TextBox();
      pnlVal8 = new DRAROVEL_ColorPreview();

      gpbValues.SuspendLayout();

      gpbValues.Controls.Add(lblValue);
      gpbValues.Controls.Add(lblLegend);
      gpbValues.Controls.Add(lblVal1);
      gpbValues.Controls.Add(cmbVal1);
      gpbValues.Controls.Add(edtVal1);
      gpbValues.Controls.Add(pnlVal1);
      gpbValues.Controls.Add(lblVal2);
      gpbValues.Controls.Add(cmbVal2);
      gpbValues.Controls.Add(edtVal2);
      gpbValues.Controls.Add(pnlVal2);
      gpbValues.Controls.Add(lblVal3);
      gpbValues.Controls.Add(cmbVal3);
      gpbValues.Controls.Add(edtVal3);
      gpbValues.Controls.Add(pnlVal3);
      gpbValues.Controls.Add(lblVal4);
      gpbValues.Controls.Add(cmbVal4);
      gpbValues.Controls.Add(edtVal4);
      gpbValues.Controls.Add(pnlVal4);
      gpbValues.Controls.Add(lblVal5);
      gpbValues.Controls.Add(cmbVal5);
      gpbValues.Controls.Add(edtVal5);
      gpbValues.Controls.Add(pnlVal5);
      gpbValues.Controls.Add(lblVal6);
      gpbValues.Controls.Add(cmbVal6);
      gpbValues.Controls.Add(edtVal6);
      gpbValues.Controls.Add(pnlVal6);
      gpbValues.Controls.Add(lblVal7);
      gpbValues.Controls.Add(cmbVal7);
      gpbValues.Controls.Add(edtVal7);
      gpbValues.Controls.Add(pnlVal7);
      gpbValues.Controls.Add(lblVal8);
      gpbValues.Controls.Add(cmbVal8);
      gpbValues.Controls.Add(edtVal8);
      gpbValues.Controls.Add(pnlVal8);

      // Header row: the values label is at column 32, above the combos, and the legends label is
      // at column 202.
      h = self.ppiFix( 24 );
      lblValue.Top = h;
      lblValue.Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_VALUES );
      lblValue.Size = lblValue.PreferredSize;
      __Global.PlaceControl( rtl, null, lblValue,       self.ppiFix( 32), lblValue.Width );

      lblLegend.Top = h;
      lblLegend.Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_LEGENDS );
      lblLegend.Size = lblLegend.PreferredSize;
      __Global.PlaceControl( rtl, null, lblLegend,       self.ppiFix(202), lblLegend.Width );

      // h is the top of the current row's combo, caption and swatch; h1 puts the number label 3
      // units lower within the same row.
      h = h + lblValue.Height + self.ppiFix(2);
      h1 = h + self.ppiFix(3);
      lblVal1.Top = h1;
      lblVal1.Text = "1";
      lblVal1.Size = lblVal1.PreferredSize;
      __Global.PlaceControl( rtl, null, lblVal1,       self.ppiFix( 16), lblVal1.Width );
      // Width shared by all eight field combos; with ppiFix(n) taken as n it is 182-16=166.
      _w = self.ppiFix(182) - self.ppiFix(16);
      cmbVal1.Top = h;
      __Global.PlaceControl( rtl, null, cmbVal1,       self.ppiFix( 32), _w );
      // Limits the open list to the height of eight items.
      cmbVal1.DropDownHeight = 8 * cmbVal1.ItemHeight;
      // The selection is cleared before the TextChanged handler is attached, so this step is not
      // forwarded to mvc.
      cmbVal1.SelectedIndex = -1;
      cmbVal1.TextChanged +=  doValue1Change;
      // getFieldNames runs after the handler is attached, so any text change it makes on the combo
      // is forwarded to mvc.DoValue1Change.
      oParentWindow.getFieldNames(cmbVal1);
      edtVal1.Top = h;
      // The caption box is placed relative to the combo with a gap of 4 and a width of 123.
      __Global.PlaceControl( rtl, cmbVal1, edtVal1,       self.ppiFix(  4), self.ppiFix(123) );
      edtVal1.TextChanged +=  doLegend1Change;
      pnlVal1.Top = h;
      // The swatch is square: both its height and its width passed to PlaceControl equal the combo
      // height.
      pnlVal1.Height = cmbVal1.Height;
      __Global.PlaceControl( rtl, edtVal1, pnlVal1,       self.ppiFix(  4), cmbVal1.Height );
      // Default colors run red, lime, blue, fuchsia, aqua, green, white and black down the rows;
      // Read replaces them with ColorsInternal[0..7].
      pnlVal1.Color = DRAROVEL_Color.Red;

      // The row pitch is the combo height plus 4. Rows 2 to 8 repeat row 1 with their own
      // controls, handlers and default color.
      h = h +  cmbVal1.Height + self.ppiFix(4);
      h1 = h +  self.ppiFix(3);
      lblVal2.Top = h1;
      lblVal2.Text = "2";
      lblVal2.Size = lblVal2.PreferredSize;
      __Global.PlaceControl( rtl, null, lblVal2,       self.ppiFix( 16), lblVal2.Width );
      cmbVal2.Top = h;
      __Global.PlaceControl( rtl, null, cmbVal2,       self.ppiFix( 32), _w );
      cmbVal2.DropDownHeight = 8 * cmbVal2.ItemHeight;
      cmbVal2.SelectedIndex = -1;
      cmbVal2.TextChanged +=  doValue2Change;
      oParentWindow.getFieldNames(cmbVal2);
      edtVal2.Top = h;
      __Global.PlaceControl( rtl, cmbVal2, edtVal2,       self.ppiFix(  4), self.ppiFix(123) );
      edtVal2.TextChanged +=  doLegend2Change;
      pnlVal2.Top = h;
      pnlVal2.Height = cmbVal2.Height;
      __Global.PlaceControl( rtl, edtVal2, pnlVal2,       self.ppiFix(  4), cmbVal2.Height );
      pnlVal2.Color = DRAROVEL_Color.Lime;

      h = h +  cmbVal2.Height + self.ppiFix(4);
      h1 = h +  self.ppiFix(3);
      lblVal3.Top = h1;
      lblVal3.Text = "3";
      lblVal3.Size = lblVal3.PreferredSize;
      __Global.PlaceControl( rtl, null, lblVal3,       self.ppiFix( 16), lblVal3.Width );
      cmbVal3.Top = h;
      __Global.PlaceControl( rtl, null, cmbVal3,       self.ppiFix( 32), _w );
      cmbVal3.DropDownHeight = 8 * cmbVal3.ItemHeight;
      cmbVal3.SelectedIndex = -1;
      cmbVal3.TextChanged +=  doValue3Change;
      oParentWindow.getFieldNames(cmbVal3);
      edtVal3.Top = h;
      __Global.PlaceControl( rtl, cmbVal3, edtVal3,       self.ppiFix(  4), self.ppiFix(123) );
      edtVal3.TextChanged +=  doLegend3Change;
      pnlVal3.Top = h;
      pnlVal3.Height = cmbVal3.Height;
      __Global.PlaceControl( rtl, edtVal3, pnlVal3,       self.ppiFix(  4), cmbVal3.Height );
      pnlVal3.Color = DRAROVEL_Color.Blue;

      h = h +  cmbVal3.Height + self.ppiFix(4);
      h1 = h +  self.ppiFix(3);
      lblVal4.Top = h1;
      lblVal4.Text = "4";
      lblVal4.Size = lblVal4.PreferredSize;
      __Global.PlaceControl( rtl, null, lblVal4,       self.ppiFix( 16), lblVal4.Width );
      cmbVal4.Top = h;
      __Global.PlaceControl( rtl, null, cmbVal4,       self.ppiFix( 32), _w );
      cmbVal4.DropDownHeight = 8 * cmbVal4.ItemHeight;
      cmbVal4.SelectedIndex = -1;
      cmbVal4.TextChanged +=  doValue4Change;
      oParentWindow.getFieldNames(cmbVal4);
      edtVal4.Top = h;
      __Global.PlaceControl( rtl, cmbVal4, edtVal4,       self.ppiFix(  4), self.ppiFix(123) );
      edtVal4.TextChanged +=  doLegend4Change;
      pnlVal4.Top = h;
      pnlVal4.Height = cmbVal4.Height;
      __Global.PlaceControl( rtl, edtVal4, pnlVal4,       self.ppiFix(  4), cmbVal4.Height );
      pnlVal4.Color = DRAROVEL_Color.Fuchsia;

      h = h +  cmbVal4.Height + self.ppiFix(4);
      h1 = h +  self.ppiFix(3);
      lblVal5.Top = h1;
      lblVal5.Text = "5";
      lblVal5.Size = lblVal5.PreferredSize;
      __Global.PlaceControl( rtl, null, lblVal5,       self.ppiFix( 16), lblVal5.Width );
      cmbVal5.Top = h;
      __Global.PlaceControl( rtl, null, cmbVal5,       self.ppiFix( 32), _w );
      cmbVal5.DropDownHeight = 8 * cmbVal5.ItemHeight;
      cmbVal5.SelectedIndex = -1;
      cmbVal5.TextChanged +=  doValue5Change;
      oParentWindow.getFieldNames(cmbVal5);
      edtVal5.Top = h;
      __Global.PlaceControl( rtl, cmbVal5, edtVal5,       self.ppiFix(  4), self.ppiFix(123) );
      edtVal5.TextChanged +=  doLegend5Change;
      pnlVal5.Top = h;
      pnlVal5.Height = cmbVal5.Height;
      __Global.PlaceControl( rtl, edtVal5, pnlVal5,       self.ppiFix(  4), cmbVal5.Height );
      pnlVal5.Color = DRAROVEL_Color.Aqua;

      h = h +  cmbVal5.Height + self.ppiFix(4);
      h1 = h +  self.ppiFix(3);
      lblVal6.Top = h1;
      lblVal6.Text = "6";
      lblVal6.Size = lblVal6.PreferredSize;
      __Global.PlaceControl( rtl, null, lblVal6,       self.ppiFix( 16), lblVal6.Width );
      cmbVal6.Top = h;
      __Global.PlaceControl( rtl, null, cmbVal6,       self.ppiFix( 32), _w );
      cmbVal6.DropDownHeight = 8 * cmbVal6.ItemHeight;
      cmbVal6.SelectedIndex = -1;
      cmbVal6.TextChanged +=  doValue6Change;
      oParentWindow.getFieldNames(cmbVal6);
      edtVal6.Top = h;
      __Global.PlaceControl( rtl, cmbVal6, edtVal6,       self.ppiFix(  4), self.ppiFix(123) );
      edtVal6.TextChanged +=  doLegend6Change;
      pnlVal6.Top = h;
      pnlVal6.Height = cmbVal6.Height;
      __Global.PlaceControl( rtl, edtVal6, pnlVal6,       self.ppiFix(  4), cmbVal6.Height );
      pnlVal6.Color = DRAROVEL_Color.Green;

      h = h +  cmbVal6.Height + self.ppiFix(4);
      h1 = h +  self.ppiFix(3);
      lblVal7.Top = h1;
      lblVal7.Text = "7";
      lblVal7.Size = lblVal7.PreferredSize;
      __Global.PlaceControl( rtl, null, lblVal7,       self.ppiFix( 16), lblVal7.Width );
      cmbVal7.Top = h;
      __Global.PlaceControl( rtl, null, cmbVal7,       self.ppiFix( 32), _w );
      cmbVal7.DropDownHeight = 8 * cmbVal7.ItemHeight;
      cmbVal7.SelectedIndex = -1;
      cmbVal7.TextChanged +=  doValue7Change;
      oParentWindow.getFieldNames(cmbVal7);
      edtVal7.Top = h;
      __Global.PlaceControl( rtl, cmbVal7, edtVal7,       self.ppiFix(  4), self.ppiFix(123) );
      edtVal7.TextChanged +=  doLegend7Change;
      pnlVal7.Top = h;
      pnlVal7.Height = cmbVal7.Height;
      __Global.PlaceControl( rtl, edtVal7, pnlVal7,       self.ppiFix(  4), cmbVal7.Height );
      pnlVal7.Color = DRAROVEL_Color.White;

      h = h +  cmbVal7.Height + self.ppiFix(4);
      h1 = h +  self.ppiFix(3);
      lblVal8.Top = h1;
      lblVal8.Text = "8";
      lblVal8.Size = lblVal8.PreferredSize;
      __Global.PlaceControl( rtl, null, lblVal8,       self.ppiFix( 16), lblVal8.Width );
      cmbVal8.Top = h;
      __Global.PlaceControl( rtl, null, cmbVal8,       self.ppiFix( 32), _w );
      cmbVal8.DropDownHeight = 8 * cmbVal8.ItemHeight;
      cmbVal8.SelectedIndex = -1;
      cmbVal8.TextChanged +=  doValue8Change;
      oParentWindow.getFieldNames(cmbVal8);
      edtVal8.Top = h;
      __Global.PlaceControl( rtl, cmbVal8, edtVal8,       self.ppiFix(  4), self.ppiFix(123) );
      edtVal8.TextChanged +=  doLegend8Change;
      pnlVal8.Top = h;
      pnlVal8.Height = cmbVal8.Height;
      __Global.PlaceControl( rtl, edtVal8, pnlVal8,       self.ppiFix(  4), cmbVal8.Height );
      pnlVal8.Color = DRAROVEL_Color.Black;

      gpbValues.ResumeLayout(false);

      // Closes the group at the bottom of row 8 plus a 16-unit margin.
      h = h + cmbVal8.Height + self.ppiFix(16);
      gpbValues.Height = h;
    }

    protected internal override void init(
    ) {
      var self = this;
      // The base setup runs first; the group builders below use self.Panel and oParentWindow.
      base.init(  );
      self.ItemText = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PAG_CHART );

      // mvc and its callback are set before any control is built, because handlers attached while
      // building can fire at once, for example TextChanged during getFieldNames.
      mvc = oParentWindow.cLFMVC.Chart;
      mvc.Callback = doCallback;
      self.initChart();
      self.initValues();
      // Builds the checkbox last, because its top depends on gpbValues.
      self.initSelf();
    }


    /// <summary>
    /// Read all properties to controls.
    /// </summary>
    public override void Read(
    ) {
      // lockUpdates is paired with unlockUpdates in finally, so the lock is released even if
      // loading a value throws.
      var self = this;
      self.lockUpdates();
      try {
      ckbLegend.Checked = mvc.ParamsChart.ShowLegend;

      // Any style other than Pie or Bar leaves the combo's current selection unchanged.
      switch ( mvc.ParamsChart.Style ) {
        case DRAROVEL_ChartStyle.Pie: cmbStyle.SelectedIndex = 0;
                                         break;
        case DRAROVEL_ChartStyle.Bar: cmbStyle.SelectedIndex = 1;
                                         break;
      }
      cmbSize.Value = mvc.ParamsChart.SizeAsText;
      // RenderChart entries 0 and 1 are the minimum and maximum, and entries 2 to 9 are the eight
      // fields. The Legend string uses the same positions 2 to 9 for captions.
      edtMinVal.Text = 
        T_panelChart.getValueAt( mvc.RenderChart, 0);
      edtMaxVal.Text = 
        T_panelChart.getValueAt( mvc.RenderChart, 1);
      cmbVal1.Text =
        T_panelChart.getValueAt( mvc.RenderChart, 2);
      edtVal1.Text =
        T_panelChart.getValueAt( mvc.ParamsChart.Legend, 2);
      // Assumes ColorsInternal has at least eight entries; index k belongs to row k+1.
      pnlVal1.Color = mvc.ParamsChart.ColorsInternal[0] ;
      cmbVal2.Text =
        T_panelChart.getValueAt( mvc.RenderChart, 3);
      edtVal2.Text =
        T_panelChart.getValueAt( mvc.ParamsChart.Legend, 3);
      pnlVal2.Color = mvc.ParamsChart.ColorsInternal[1];
      cmbVal3.Text =
        T_panelChart.getValueAt( mvc.RenderChart, 4);
      edtVal3.Text =
        T_panelChart.getValueAt( mvc.ParamsChart.Legend, 4);
      pnlVal3.Color = mvc.ParamsChart.ColorsInternal[2];
      cmbVal4.Text =
        T_panelChart.getValueAt( mvc.RenderChart, 5);
      edtVal4.Text =
        T_panelChart.getValueAt( mvc.ParamsChart.Legend, 5);
      pnlVal4.Color = mvc.ParamsChart.ColorsInternal[3];
      cmbVal5.Text =
        T_panelChart.getValueAt( mvc.RenderChart, 6);
      edtVal5.Text =
        T_panelChart.getValueAt( mvc.ParamsChart.Legend, 6);
      pnlVal5.Color = mvc.ParamsChart.ColorsInternal[4];
      cmbVal6.Text =
        T_panelChart.getValueAt( mvc.RenderChart, 7);
      edtVal6.Text =
        T_panelChart.getValueAt( mvc.ParamsChart.Legend, 7);
      pnlVal6.Color = mvc.ParamsChart.ColorsInternal[5];
      cmbVal7.Text =
        T_panelChart.getValueAt( mvc.RenderChart, 8);
      edtVal7.Text =
        T_panelChart.getValueAt( mvc.ParamsChart.Legend, 8);
      pnlVal7.Color = mvc.ParamsChart.ColorsInternal[6];
      cmbVal8.Text =
        T_panelChart.getValueAt( mvc.RenderChart, 9);
      edtVal8.Text =
        T_panelChart.getValueAt( mvc.ParamsChart.Legend, 9);
      pnlVal8.Color = mvc.ParamsChart.ColorsInternal[7];

      // The flags are set only after all captions are loaded, because loading fires legend1Change
      // and similar handlers. Each flag records whether the loaded caption differs from its field,
      // so a stored custom caption is kept when its field is changed.
      wasLegend1Edited = edtVal1.Text != cmbVal1.Text;
      wasLegend2Edited = edtVal2.Text != cmbVal2.Text;
      wasLegend3Edited = edtVal3.Text != cmbVal3.Text;
      wasLegend4Edited = edtVal4.Text != cmbVal4.Text;
      wasLegend5Edited = edtVal5.Text != cmbVal5.Text;
      wasLegend6Edited = edtVal6.Text != cmbVal6.Text;
      wasLegend7Edited = edtVal7.Text != cmbVal7.Text;
      wasLegend8Edited = edtVal8.Text != cmbVal8.Text;

      // Called explicitly because setting cmbStyle.SelectedIndex raises SelectedIndexChanged only
      // when the index actually changes, so a style equal to the current selection would not
      // otherwise reach mvc.
      self.mvc.DoStyleChange();
      self.mvc.DoSizeUseRenderer();
      }
      finally {
        self.unlockUpdates();
      }

    }

    /// <summary>
    /// Write all properties from controls.
    /// </summary>
    public override void Write(
    ) {
      var self = this;
      // Inverse of Read: each control is written to the same position that Read loads it from.
      mvc.ParamsChart.ShowLegend = ckbLegend.Checked;
      // With no selection (-1) the stored style is left as it was.
      switch ( cmbStyle.SelectedIndex  ) {
        case 0 : mvc.ParamsChart.Style = DRAROVEL_ChartStyle.Pie;
                 break;
        case 1 : mvc.ParamsChart.Style = DRAROVEL_ChartStyle.Bar;
                 break;
      }
      mvc.ParamsChart.SizeAsText = cmbSize.Value;
      // Ten colon-terminated entries: minimum "0", maximum "100" and fields "POP" and "AREA" give
      // "0:100:POP:AREA:" followed by six more colons for the empty rows 3 to 8.
      mvc.RenderChart =
        appendValue(edtMinVal.Text) +
        appendValue(edtMaxVal.Text) +
        appendValue(cmbVal1.Text) +
        appendValue(cmbVal2.Text) +
        appendValue(cmbVal3.Text) +
        appendValue(cmbVal4.Text) +
        appendValue(cmbVal5.Text) +
        appendValue(cmbVal6.Text) +
        appendValue(cmbVal7.Text) +
        appendValue(cmbVal8.Text )
        ;
      // Values receives the same string as RenderChart.
      mvc.ParamsChart.Values = mvc.RenderChart;
      // Two empty leading entries keep captions at positions 2 to 9, aligned with the field
      // positions that getValueAt reads in Read.
      mvc.ParamsChart.Legend =
        appendValue("")           +
        appendValue("")           +
        appendValue(edtVal1.Text) +
        appendValue(edtVal2.Text) +
        appendValue(edtVal3.Text) +
        appendValue(edtVal4.Text) +
        appendValue(edtVal5.Text) +
        appendValue(edtVal6.Text) +
        appendValue(edtVal7.Text) +
        appendValue(edtVal8.Text)
        ;
      // Eight comma-terminated R:G:B:A groups; a color with R=255, G=0, B=0, A=255 becomes
      // "255:0:0:255,".
      mvc.ParamsChart.Colors =
        colorToText(pnlVal1.Color) +
        colorToText(pnlVal2.Color) +
        colorToText(pnlVal3.Color) +
        colorToText(pnlVal4.Color) +
        colorToText(pnlVal5.Color) +
        colorToText(pnlVal6.Color) +
        colorToText(pnlVal7.Color) +
        colorToText(pnlVal8.Color)
        ;

      
    }

    /// <summary>
    /// Passes the viewer straight to mvc.
    /// </summary>
    public override void PreparePreview(
       IGIS_Viewer _viewer
      )
    {
      mvc.PreparePreview(_viewer);
    }

    public override void UpdatePreview(
    ) {
      var self = this;
      // The refresh timer is turned off first and turned back on only when the preview holds a
      // layer, so with an empty preview it stays off.
      oParentWindow.tmrUpdGIS.Enabled = false;
      if ( oParentWindow.gisPreviewLC.IsEmpty ) return ;
      oParentWindow.tmrUpdGIS.Enabled = true;

      // The first preview item is taken as the layer; both casts use as, so an item of another
      // type yields null.
      DRAROVEL_Layer layer  = oParentWindow.gisPreviewLC.Items[0] as DRAROVEL_Layer;
      DRAROVEL_ParamsSectionVector lyrprmsv =
        layer.Params as DRAROVEL_ParamsSectionVector;

      // mvc writes its settings into the layer's parameters, which the following lines then
      // override for the preview.
      mvc.SectionWrite(lyrprmsv);
      lyrprmsv.Marker.Size = 0;

      string v ;
      v = "0:0";
      if ( lyrprmsv.Render.ChartObj != null ) {
        for ( int i = 2; i <= lyrprmsv.Render.ChartObj.Count - 1; i++ ) {
          if ( lyrprmsv.Render.ChartObj[i] != null )
            v += ":1";
          else
            v += ":";
        }
      }
      // The render chart expression is cleared, so only the constant values in v drive the preview
      // chart.
      lyrprmsv.Render.Chart = "";
      lyrprmsv.Chart.Values = v;
      // When the size holds exactly this value it is replaced by minus half the preview canvas
      // width; a canvas 400 wide gives -200.
      if ( lyrprmsv.Chart.Size == -268435455 )
        lyrprmsv.Chart.Size = - ( oParentWindow.gisPreviewLC.ControlCanvasWidth() / 2 );

      // Clearing the query and opening the zoom and scale limits to 0 and 1.7e308, which is close
      // to the largest double, keep every feature visible at any preview zoom.
      lyrprmsv.Query= "";
      DRAROVEL_ParamsSection lyrparams = layer.Params;
      lyrparams.MinZoom = 0 ;
      lyrparams.MaxZoom = 1.7e308 ;
      lyrparams.MinScale= 0 ;
      lyrparams.MaxScale= 1.7e308 ;
      // The normalized size replaces Chart.Size; the preview control, the current size, its text
      // form and 480 are passed in.
      lyrprmsv.Chart.Size = __Global.normalize_size( oParentWindow.gisPreviewLC ,
                                lyrprmsv.Chart.Size,
                                lyrprmsv.Chart.SizeAsText,
                                480
                             );
    }


    /// <summary>
    /// Codes 1 and 2 select the style and size handlers. For rows, the tens digit is the row and
    /// the units digit picks value (0) or legend (1): 30 runs value3Change and 81 runs
    /// legend8Change. An unknown code runs no handler but still reaches the write step below.
    /// </summary>
    protected internal void doCallback(
      object _sender, DRAROVEL_ControlLegendCallbackEventArgs _e
    ) {
      var self = this;
      switch ( _e.Code ) {
        case  1 : styleChange();
                            break;
        case  2 : sizeUseRenderer();
                            break;
        case 10 : value1Change();
                            break;
        case 11 : legend1Change();
                            break;
        case 20 : value2Change();
                            break;
        case 21 : legend2Change();
                            break;
        case 30 : value3Change();
                            break;
        case 31 : legend3Change();
                            break;
        case 40 : value4Change();
                            break;
        case 41 : legend4Change();
                            break;
        case 50 : value5Change();
                            break;
        case 51 : legend5Change();
                            break;
        case 60 : value6Change();
                            break;
        case 61 : legend6Change();
                            break;
        case 70 : value7Change();
                            break;
        case 71 : legend7Change();
                            break;
        case 80 : value8Change();
                            break;
        case 81 : legend8Change();
                            break;
      }
      // Skipped while updates are blocked. Otherwise Write runs before UpdatePreview, so the
      // parameters are refreshed from the controls before the preview is rebuilt.
      if ( !self.blockedUpdates() ) {
        Write(  );
        UpdatePreview(  );
      }
    }

    /// <summary>
    /// This and each handler below only forward one control event to the mvc method of the same
    /// name.
    /// </summary>
    protected internal void doStyleChange(
      object _sender, EventArgs _e
    ) {
      var self = this;
      mvc.DoStyleChange();
    }

    protected internal void doSizeUseRenderer(
      object _sender, EventArgs _e
    ) {
      var self = this;
      mvc.DoSizeUseRenderer();
    }
    protected internal void doValue1Change(
      object _sender, EventArgs _e
    ) {
      var self = this;
      mvc.DoValue1Change();
    }

    protected internal void doLegend1Change(
      object _sender, EventArgs _e
    ) {
      var self = this;
      mvc.DoLegend1Change();
    }
    protected internal void doValue2Change(
      object _sender, EventArgs _e
    ) {
      var self = this;
      mvc.DoValue2Change();
    }

    protected internal void doLegend2Change(
      object _sender, EventArgs _e
    ) {
      var self = this;
      mvc.DoLegend2Change();
    }
    protected internal void doValue3Change(
      object _sender, EventArgs _e
    ) {
      var self = this;
      mvc.DoValue3Change();
    }

    protected internal void doLegend3Change(
      object _sender, EventArgs _e
    ) {
      var self = this;
      mvc.DoLegend3Change();
    }
    protected internal void doValue4Change(
      object _sender, EventArgs _e
    ) {
      var self = this;
      mvc.DoValue4Change();
    }

    protected internal void doLegend4Change(
      object _sender, EventArgs _e
    ) {
      var self = this;
      mvc.DoLegend4Change();
    }
    protected internal void doValue5Change(
      object _sender, EventArgs _e
    ) {
      var self = this;
      mvc.DoValue5Change();
    }

    protected internal void doLegend5Change(
      object _sender, EventArgs _e
    ) {
      var self = this;
      mvc.DoLegend5Change();
    }
    protected internal void doValue6Change(
      object _sender, EventArgs _e
    ) {
      var self = this;
      mvc.DoValue6Change();
    }

    protected internal void doLegend6Change(
      object _sender, EventArgs _e
    ) {
      var self = this;
      mvc.DoLegend6Change();
    }
    protected internal void doValue7Change(
      object _sender, EventArgs _e
    ) {
      var self = this;
      mvc.DoValue7Change();
    }

    protected internal void doLegend7Change(
      object _sender, EventArgs _e
    ) {
      var self = this;
      mvc.DoLegend7Change();
    }
    protected internal void doValue8Change(
      object _sender, EventArgs _e
    ) {
      var self = this;
      mvc.DoValue8Change();
    }

    protected internal void doLegend8Change(
      object _sender, EventArgs _e
    ) {
      var self = this;
      mvc.DoLegend8Change();
    }

    /// <summary>
    /// Attached to cmbSize.SelectedIndexChanged in initChart.
    /// </summary>
    protected internal void doControlChange(
      object _sender, EventArgs _e
    ) {
      var self = this;
      mvc.DoControlChange();
    }

    /// <summary>
    /// Only passes the parent form to the base; the controls are built later, in init.
    /// </summary>
    public T_panelChart(
      DRAROVEL_ControlLegendForm _pwnd
    )
    : base(_pwnd
  )
    {

    }




    /// <summary>
    /// Returns the entry at _idx, counting from 0, in a colon-separated string. For "a:bc:d", index
    /// 1 stops at the second colon with "bc"; index 2 runs to the end and returns "d", so a
    /// trailing colon is optional; index 3 never reaches a count of 3 and returns "".
    /// </summary>
    internal static string getValueAt(
      string _txt,
      int _idx
    ) {
      int i   ;
      int cnt = 0 ;
      string val = "";
      // The scan covers characters 0 through the value StringLast returns for _txt.
      int last = LorlaRel.RTL.__Global.StringLast(_txt);
      for ( i = 0; i <= last; i++ ) {
        if ( _txt[i] == ':' ) {
          // Stops at the colon that ends the wanted entry, keeping the characters collected since
          // the previous colon.
          if ( cnt == _idx ) break;
          val = "";
          cnt++ ;
        }
        else
          val += _txt.Substring(i, 1);
      }
      // When the string has fewer entries than _idx+1, the partly collected text is discarded.
      if ( cnt != _idx ) val = "";
      return val;
    }

    /// <summary>
    /// Terminates a value with a colon. A value that itself contains a colon is read back by
    /// getValueAt as two entries, which shifts every later position.
    /// </summary>
    internal static string appendValue(
      string _val
    ) {
      string result = _val + ":";
      return result;
    }

    /// <summary>
    /// Channels are colon-separated and the group ends with a comma, so groups can be told apart in
    /// the joined Colors string.
    /// </summary>
    internal static string colorToText(
      DRAROVEL_Color _val
    )
    {
      string result =
        _val.R.ToString () + ":" +
        _val.G.ToString () + ":" +
        _val.B.ToString () + ":" +
        _val.A.ToString () + ","
      ;
      return result;
    }
    /// <summary>
    /// The minimum and maximum controls are enabled only for the bar style (index 1); pie or no
    /// selection disables them.
    /// </summary>
    public void styleChange(
    ) {
      bool val;
      val = cmbStyle.SelectedIndex == 1 ;
      lblMinVal.Enabled= val ;
      edtMinVal.Enabled= val ;
      lblMaxVal.Enabled= val ;
      edtMaxVal.Enabled= val ;
    }


    public void sizeUseRenderer(
    ) {
    }


    /// <summary>
    /// Setting the caption raises its TextChanged. Because the caption then equals the field,
    /// legend1Change does not set the flag.
    /// </summary>
    public void value1Change(
    ) {
      if ( !wasLegend1Edited )
        edtVal1.Text = cmbVal1.Text;
    }


    /// <summary>
    /// The edited flag is one-way. Once a caption differs from its field, later field changes no
    /// longer overwrite it, until Read resets the flag. Typing text equal to the field name does
    /// not set it.
    /// </summary>
    public void legend1Change(
    ) {
      // Once the flag is set nothing resets it here; only Read recomputes it.
      if ( wasLegend1Edited ) return;
      if ( edtVal1.Text != cmbVal1.Text )
        wasLegend1Edited = true;
    }


    /// <summary>
    /// Rows 2 to 8 repeat the row 1 rule with their own combo, caption and flag.
    /// </summary>
    public void value2Change(
    ) {
      if ( !wasLegend2Edited )
        edtVal2.Text = cmbVal2.Text;
    }


    public void legend2Change(
    ) {
      if ( wasLegend2Edited ) return;
      if ( edtVal2.Text != cmbVal2.Text )
        wasLegend2Edited = true;
    }


    public void value3Change(
    ) {
      if ( !wasLegend3Edited )
        edtVal3.Text = cmbVal3.Text;
    }


    public void legend3Change(
    ) {
      if ( wasLegend3Edited ) return;
      if ( edtVal3.Text != cmbVal3.Text )
        wasLegend3Edited = true;
    }


    public void value4Change(
    ) {
      if ( !wasLegend4Edited )
        edtVal4.Text = cmbVal4.Text;
    }


    public void legend4Change(
    ) {
      if ( wasLegend4Edited ) return;
      if ( edtVal4.Text != cmbVal4.Text )
        wasLegend4Edited = true;
    }


    public void value5Change(
    ) {
      if ( !wasLegend5Edited )
        edtVal5.Text = cmbVal5.Text;
    }


    public void legend5Change(
    ) {
      if ( wasLegend5Edited ) return;
      if ( edtVal5.Text != cmbVal5.Text )
        wasLegend5Edited = true;
    }


    public void value6Change(
    ) {
      if ( !wasLegend6Edited )
        edtVal6.Text = cmbVal6.Text;
    }


    public void legend6Change(
    ) {
      if ( wasLegend6Edited ) return;
      if ( edtVal6.Text != cmbVal6.Text )
        wasLegend6Edited = true;
    }


    public void value7Change(
    ) {
      if ( !wasLegend7Edited )
        edtVal7.Text = cmbVal7.Text;
    }


    public void legend7Change(
    ) {
      if ( wasLegend7Edited ) return;
      if ( edtVal7.Text != cmbVal7.Text )
        wasLegend7Edited = true;
    }


    /// <summary>
    /// Row 8 counterpart of value1Change.
    /// </summary>
    public void value8Change(
    ) {
      if ( !wasLegend8Edited )
        edtVal8.Text = cmbVal8.Text;
    }


    /// <summary>
    /// Row 8 counterpart of legend1Change; it uses the same one-way flag.
    /// </summary>
    public void legend8Change(
    ) {
      if ( wasLegend8Edited ) return;
      if ( edtVal8.Text != cmbVal8.Text )
        wasLegend8Edited = true;
    }
 }
}
