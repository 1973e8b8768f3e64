/*
 * Builds and drives a chart page of a legend dialog: a chart group with style, size and minimum
 * and maximum fields, a values group of eight rows (value combo, legend text box, color swatch),
 * and a checkbox bound to ShowLegend. init links mvc and then builds the three groups in a fixed
 * order, because each group's Top is computed from the group above it. Read unpacks
 * colon-separated strings from mvc into the controls, and Write packs the controls back into those
 * strings, with colors as comma-terminated R:G:B:A groups. Control events go to mvc's Do methods,
 * while doCallback dispatches numeric codes to the act methods and then writes and refreshes the
 * preview unless Tg7v() returns true. Each legend box copies its row's value text until the user
 * makes it differ, which eight flags record and Read clears.
 */
using System;
using System.Drawing;
using System.IO.Compression;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Windows.Threading;

using FormsApplication = System.Windows.Forms.Application;
using Windows   = System.Windows;
using Wpf       = System.Windows.Controls;
using Efx       = System.Windows.Media.Effects;
using Media     = System.Windows.Media;
using Shapes    = System.Windows.Shapes;
using Input     = System.Windows.Input;

using LorlaRel.RENNORIX.WinForms;
using WF =  System.Windows.Forms;
using CL = LorlaRel.RENNORIX.WinForms;

namespace Internal
{
    /// <summary>
    /// Page class built on ceZ. mvc is assigned only in init, so Read, Write, the preview methods
    /// and every event handler need init to have run first.
    /// </summary>
    class VDP : ceZ
    {
        /// <summary>
        /// Chart controller taken from EgxM.ag7Q.Chart in init. It holds the chart parameters that
        /// Read loads and Write stores, and it receives every control event of this page.
        /// </summary>
        private LorlaRel.RENNORIX.DRAROVEL_ControlLegendFormMVC_Chart mvc;
        private WF.CheckBox       chkShowLegend;
        private WF.GroupBox       grpChart;
        private WF.GroupBox       grpValues;
        private WF.Label          lblStyle;
        private WF.Label          lblSize;
        private WF.ComboBox       cmbStyle;
        /// <summary>
        /// Size selector. initChart fills it, and its Value round-trips ParamsChart.SizeAsText in
        /// Read and Write.
        /// </summary>
        private DRAROVEL_SizeComboBox cmbSize;
        private WF.Label          lblMinimum;
        private WF.Label          lblMaximum;
        private WF.TextBox        edtMinimum;
        private WF.TextBox        edtMaximum;
        private WF.Label          lblValues;
        private WF.Label          lblLegends;
        private WF.Label          lblValue1;
        private WF.ComboBox       cmbValue1;
        private WF.TextBox        edtLegend1;
        /// <summary>
        /// Color swatch for value row 1. initValues gives it a default color that Read then
        /// replaces with ParamsChart.ColorsInternal[0].
        /// </summary>
        private DRAROVEL_ColorPreview clrColor1;
        private WF.Label          lblValue2;
        private WF.ComboBox       cmbValue2;
        private WF.TextBox        edtLegend2;
        private DRAROVEL_ColorPreview clrColor2;
        private WF.Label          lblValue3;
        private WF.ComboBox       cmbValue3;
        private WF.TextBox        edtLegend3;
        private DRAROVEL_ColorPreview clrColor3;
        private WF.Label          lblValue4;
        private WF.ComboBox       cmbValue4;
        private WF.TextBox        edtLegend4;
        private DRAROVEL_ColorPreview clrColor4;
        private WF.Label          lblValue5;
        private WF.ComboBox       cmbValue5;
        private WF.TextBox        edtLegend5;
        private DRAROVEL_ColorPreview clrColor5;
        private WF.Label          lblValue6;
        private WF.ComboBox       cmbValue6;
        private WF.TextBox        edtLegend6;
        private DRAROVEL_ColorPreview clrColor6;
        private WF.Label          lblValue7;
        private WF.ComboBox       cmbValue7;
        private WF.TextBox        edtLegend7;
        private DRAROVEL_ColorPreview clrColor7;
        private WF.Label          lblValue8;
        private WF.ComboBox       cmbValue8;
        private WF.TextBox        edtLegend8;
        private DRAROVEL_ColorPreview clrColor8;
        /// <summary>
        /// True once row 1's legend text has been made different from its value text. While it is
        /// false, actValue1Change copies the value into the legend. Only Read sets it back to
        /// false, and legend2Modified to legend8Modified follow the same rule for rows 2 to 8.
        /// </summary>
        private bool              legend1Modified;
        private bool              legend2Modified;
        private bool              legend3Modified;
        private bool              legend4Modified;
        private bool              legend5Modified;
        private bool              legend6Modified;
        private bool              legend7Modified;
        private bool              legend8Modified;

        /// <summary>
        /// Reports whatever mvc.HasPreview returns. mvc is null before init.
        /// </summary>
        protected internal override bool
            fget_HasPreview(

            )
        {
            return mvc.HasPreview;
        }

        #region Internal implementations

        internal void
            initShowLegend(

            )
        {
             VDP o = this;
             // The RightToLeft setting chosen here drives both PlaceControl and the anchor choice
             // below.
             WF.RightToLeft rtl = EgxM.RightToLeft;

             chkShowLegend = new WF.CheckBox(          );
             o.Panel.Controls.Add( chkShowLegend );

             // Sits kg7U(8) below the values group, so initValues must already have set grpValues'
             // final Top and Height.
             chkShowLegend.Top = grpValues.Top + grpValues.Height + o.kg7U( 8 );
             chkShowLegend.Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_INCLUDEINLEGEND );
             // PreferredSize is read only after Text is set, so the checkbox fits the localized
             // caption.
             chkShowLegend.Size = chkShowLegend.PreferredSize;

             CL.__Global.
                 PlaceControl( rtl, null, chkShowLegend, o.kg7U( 16 ), o.kg7U( 182 ) );
             // Anchors to the edge the layout starts from, so in a mirrored layout the control
             // stays against the right edge when the panel resizes.
             if( rtl == WF.RightToLeft.Yes )
                chkShowLegend.Anchor = WF.AnchorStyles.Right | WF.AnchorStyles.Top;
             else
                chkShowLegend.Anchor = WF.AnchorStyles.Left | WF.AnchorStyles.Top;

        }

        internal void
            initChart(

            )
        {
             VDP o = this;
             // Running vertical position inside grpChart. Each row adds its height plus a gap, and
             // the final value becomes the group height.
             int y = 0;
             WF.RightToLeft rtl = EgxM.RightToLeft;

             grpChart = new WF.GroupBox();
             o.Panel.Controls.Add( grpChart );

             grpChart.Top = o.kg7U( 4 );
             // Provisional height only. The last line of this method replaces it with the height
             // the rows actually take.
             grpChart.Height = o.kg7U( 512 );

             CL.__Global.
                 PlaceControl( rtl, null, grpChart, o.kg7U( 8 ), o.kg7U( 380 ) );
             if( rtl == WF.RightToLeft.Yes )
                grpChart.Anchor = WF.AnchorStyles.Right | WF.AnchorStyles.Top;
             else
                grpChart.Anchor = WF.AnchorStyles.Left | WF.AnchorStyles.Top;

             grpChart.Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_TAB_CHART );

             lblStyle = new WF.Label(          );
             lblMinimum = new WF.Label(          );
             lblMaximum = new WF.Label(          );
             cmbStyle = new WF.ComboBox(       );
             edtMinimum = new WF.TextBox(        );
             edtMaximum = new WF.TextBox(        );
             lblSize = new WF.Label(          );
             cmbSize = new DRAROVEL_SizeComboBox();

             // Layout is suspended while the children are added and positioned, and is resumed
             // with ResumeLayout(false) after the last control is placed.
             grpChart.SuspendLayout();

             grpChart.Controls.Add(  lblStyle       );
             grpChart.Controls.Add(  lblMinimum       );
             grpChart.Controls.Add(  lblMaximum       );
             grpChart.Controls.Add(  cmbStyle       );
             grpChart.Controls.Add(  edtMinimum       );
             grpChart.Controls.Add(  edtMaximum       );
             grpChart.Controls.Add(  lblSize       );
             grpChart.Controls.Add(  cmbSize       );

             // First row: the three captions sit in columns at kg7U(16), kg7U(136) and kg7U(256),
             // over the controls placed in the same columns on the next row.
             y = o.kg7U( 24 );

             lblStyle.Top = y;
             lblStyle.Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_STYLE );
             lblStyle.Size = lblStyle.PreferredSize;
             CL.__Global.
                 PlaceControl( rtl, null, lblStyle, o.kg7U( 16 ), lblStyle.Width );
            lblMinimum.Top = y;
            lblMinimum.Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_MINIMUM );
            lblMinimum.Size = lblMinimum.PreferredSize;
            CL.__Global.
                 PlaceControl( rtl, null, lblMinimum, o.kg7U( 136 ), lblMinimum.Width );
            lblMaximum.Top = y;
            lblMaximum.Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_MAXIMUM );
            lblMaximum.Size = lblMaximum.PreferredSize;
            CL.__Global.
                 PlaceControl( rtl, null, lblMaximum, o.kg7U( 256 ), lblMaximum.Width );

            // Moves down past the caption row plus a kg7U(2) gap, to the row holding the style
            // combo and the minimum and maximum boxes.
            y = y + lblStyle.Height + o.kg7U( 2 );

            cmbStyle.Top = y;
            CL.__Global.
                 PlaceControl( rtl, null, cmbStyle, o.kg7U( 16 ), o.kg7U( 107 ) );
            // DropDownList accepts only the listed items. Read and Write both depend on Pie being
            // index 0 and Bar index 1, which is the order the items are added here.
            cmbStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cmbStyle.BeginUpdate();
            cmbStyle.Items.Add( LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_CHART_PIE ) );
            cmbStyle.Items.Add( LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_CHART_BAR ) );
            // The initial selection is made before the handler is attached on the following lines,
            // so setting it does not call mvc.DoStyleChange.
            cmbStyle.SelectedIndex = 0;
            cmbStyle.EndUpdate();
            cmbStyle.SelectedIndexChanged += new System.EventHandler( this.cmbStyleChange );

            edtMinimum.Top = y;
            CL.__Global.
                 PlaceControl( rtl, null, edtMinimum, o.kg7U( 136 ), o.kg7U( 107 ) );

            edtMaximum.Top = y;
            CL.__Global.
                 PlaceControl( rtl, null, edtMaximum, o.kg7U( 256 ), o.kg7U( 107 ) );

            // Moves past the combo row with a wider kg7U(8) gap before the size caption.
            y = y + cmbStyle.Height + o.kg7U( 8 );


            lblSize.Top = y;
            lblSize.Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_SIZE );
            lblSize.Size = lblSize.PreferredSize;
            CL.__Global.
                 PlaceControl( rtl, null, lblSize, o.kg7U( 16 ), lblSize.Width );

            // Moves past the size caption, using lblMinimum's height, plus a kg7U(2) gap.
            y = y + lblMinimum.Height + o.kg7U( 2 );

            cmbSize.Top = y;
            CL.__Global.
                 PlaceControl( rtl, null, cmbSize, o.kg7U( 16 ), o.kg7U( 107 ) );
            // Filled before its change handlers are attached on the next lines, so populating it
            // does not reach cmbSizeChange.
            cmbSize.Fill( true, false, false, true );
            cmbSize.SelectedIndexChanged += new System.EventHandler( this.cmbSizeChange );
            // The custom event is routed to Sg7O.
            cmbSize.CustomEvent += new LorlaRel.RENNORIX.WinForms.DRAROVEL_ComboBoxHelperCustomEvent(Sg7O);

            grpChart.ResumeLayout( false );

            // Worked example with kg7U returning its argument, caption height 15, combo height 21
            // and text box height 20: y goes 24, then 41, then 70, then 87, and ends at 123.
            y = y + edtMinimum.Height + o.kg7U( 16 );

            // Replaces the provisional height, so grpValues, placed just below, starts right after
            // the last chart row.
            grpChart.Height = y;
        }

        internal void
             initValues(

            )
        {
            VDP o = this;
            // Despite its name, x is the running vertical position. xx is the shared width of the
            // eight value combos.
            int x, xx;
            WF.RightToLeft rtl = EgxM.RightToLeft;

            grpValues = new WF.GroupBox();
            o.Panel.Controls.Add( grpValues );

            // Depends on grpChart's final Height, so initChart must run before this method.
            grpValues.Top = grpChart.Top + grpChart.Height + o.kg7U( 8 );
            grpValues.Height = o.kg7U( 512 );

            CL.__Global.
                 PlaceControl( rtl, null, grpValues, o.kg7U( 8 ), o.kg7U( 380 ) );
            if( rtl == WF.RightToLeft.Yes )
                grpValues.Anchor = WF.AnchorStyles.Right | WF.AnchorStyles.Top;
            else
                grpValues.Anchor = WF.AnchorStyles.Left | WF.AnchorStyles.Top;

            grpValues.Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_VALUES );

            lblValues = new WF.Label(              );
            lblLegends = new WF.Label(              );
            lblValue1 = new WF.Label(              );
            cmbValue1 = new WF.ComboBox();
            edtLegend1 = new WF.TextBox();
            clrColor1 = new DRAROVEL_ColorPreview();
            lblValue2 = new WF.Label();
            cmbValue2 = new WF.ComboBox();
            edtLegend2 = new WF.TextBox();
            clrColor2 = new DRAROVEL_ColorPreview();
            lblValue3 = new WF.Label();
            cmbValue3 = new WF.ComboBox();
            edtLegend3 = new WF.TextBox();
            clrColor3 = new DRAROVEL_ColorPreview();
            lblValue4 = new WF.Label();
            cmbValue4 = new WF.ComboBox();
            edtLegend4 = new WF.TextBox();
            clrColor4 = new DRAROVEL_ColorPreview();
            lblValue5 = new WF.Label();
            cmbValue5 = new WF.ComboBox();
            edtLegend5 = new WF.TextBox();
            clrColor5 = new DRAROVEL_ColorPreview();
            lblValue6 = new WF.Label();
            cmbValue6 = new WF.ComboBox();
            edtLegend6 = new WF.TextBox();
            clrColor6 = new DRAROVEL_ColorPreview();
            lblValue7 = new WF.Label();
            cmbValue7 = new WF.ComboBox();
            edtLegend7 = new WF.TextBox();
            clrColor7 = new DRAROVEL_ColorPreview();
            lblValue8 = new WF.Label();
            cmbValue8 = new WF.ComboBox();
            edtLegend8 = new WF.TextBox();
            clrColor8 = new DRAROVEL_ColorPreview();

            // Suspended while the 34 children are added and laid out, and resumed once after the
            // eighth row.
            grpValues.SuspendLayout();

	    grpValues.Controls.Add( lblValues );
            grpValues.Controls.Add( lblLegends );
            grpValues.Controls.Add( lblValue1 );
            grpValues.Controls.Add( cmbValue1 );
            grpValues.Controls.Add( edtLegend1  );
            grpValues.Controls.Add( clrColor1  );
            grpValues.Controls.Add( lblValue2  );
            grpValues.Controls.Add( cmbValue2  );
            grpValues.Controls.Add( edtLegend2  );
            grpValues.Controls.Add( clrColor2  );
            grpValues.Controls.Add( lblValue3  );
            grpValues.Controls.Add( cmbValue3  );
            grpValues.Controls.Add( edtLegend3  );
            grpValues.Controls.Add( clrColor3  );
            grpValues.Controls.Add( lblValue4  );
            grpValues.Controls.Add( cmbValue4  );
            grpValues.Controls.Add( edtLegend4  );
            grpValues.Controls.Add( clrColor4  );
            grpValues.Controls.Add( lblValue5  );
            grpValues.Controls.Add( cmbValue5  );
            grpValues.Controls.Add( edtLegend5  );
            grpValues.Controls.Add( clrColor5  );
            grpValues.Controls.Add( lblValue6  );
            grpValues.Controls.Add( cmbValue6  );
            grpValues.Controls.Add( edtLegend6  );
            grpValues.Controls.Add( clrColor6  );
            grpValues.Controls.Add( lblValue7  );
            grpValues.Controls.Add( cmbValue7  );
            grpValues.Controls.Add( edtLegend7  );
            grpValues.Controls.Add( clrColor7  );
            grpValues.Controls.Add( lblValue8  );
            grpValues.Controls.Add( cmbValue8  );
            grpValues.Controls.Add( edtLegend8  );
            grpValues.Controls.Add( clrColor8  );

	    // Header row with the "values" and "legends" captions, at kg7U(32) and kg7U(202) across.
	    x = o.kg7U( 24 );

	    lblValues.Top = x;
            lblValues.Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_VALUES );
            lblValues.Size = lblValues.PreferredSize;
            CL.__Global.
                 PlaceControl( rtl, null, lblValues, o.kg7U( 32 ), lblValues.Width );

            lblLegends.Top = x;
            lblLegends.Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_LEGENDS );
            lblLegends.Size = lblLegends.PreferredSize;
            CL.__Global.
                 PlaceControl( rtl, null, lblLegends, o.kg7U( 202 ), lblLegends.Width );

            // First data row starts below the headers plus a kg7U(2) gap.
            x = x + lblValues.Height + o.kg7U(2);

            // The row-number label is moved kg7U(3) lower than the combo in the same row.
            lblValue1.Top = x + o.kg7U( 3 );
            // The label shows the row number as a single character.
            lblValue1.Text = new string( '1', 1 );
            lblValue1.Size = lblValue1.PreferredSize;
            CL.__Global.
                 PlaceControl( rtl, null, lblValue1, o.kg7U( 16 ), lblValue1.Width );

            // Computed once and reused for every row's value combo width.
            xx = o.kg7U( 182 ) - o.kg7U( 16 );

            cmbValue1.Top = x;
            CL.__Global.
                 PlaceControl( rtl, null, cmbValue1, o.kg7U( 32 ), xx );
            // Caps the open drop-down at eight item heights.
            cmbValue1.DropDownHeight = 8 * cmbValue1.ItemHeight;
            // Starts with no selection. Text stays empty until Read fills it.
            cmbValue1.SelectedIndex = -1;
            // TextChanged rather than SelectedIndexChanged, so both typing and picking an item
            // reach mvc.DoValue1Change.
            cmbValue1.TextChanged += new System.EventHandler( this.cmbValue1Change );
            // EgxM.rgpB is applied to each value combo after its handler has been attached.
            EgxM.rgpB( cmbValue1 );

            edtLegend1.Top = x;
            // Passes cmbValue1 as the reference control with a kg7U(4) offset and a kg7U(123)
            // width, so the legend box follows the combo in reading order.
            CL.__Global.
                 PlaceControl( rtl, cmbValue1, edtLegend1, o.kg7U( 4 ), o.kg7U( 123 ) );
            edtLegend1.TextChanged += new System.EventHandler( this.edtLegend1Change );

            clrColor1.Top = x;
            // The swatch is made square: both its height and the width passed to PlaceControl
            // equal the combo height.
            clrColor1.Height = cmbValue1.Height;
            CL.__Global.
                 PlaceControl( rtl, edtLegend1, clrColor1, o.kg7U( 4 ), cmbValue1.Height );
            // Default color only. Read overwrites every swatch from ColorsInternal.
            clrColor1.Color = LorlaRel.RENNORIX.DRAROVEL_Color.Red;

            // Row pitch is the combo height plus kg7U(4). The seven rows that follow repeat row
            // 1's layout with their own numbers, handlers and default colors.
            x = x + cmbValue1.Height + o.kg7U( 4 );

            // Row 2 is a copy of row 1 moved one pitch lower.
            lblValue2.Top = x + o.kg7U( 3 );
            lblValue2.Text = new string( '2', 1 );
            lblValue2.Size = lblValue2.PreferredSize;
            CL.__Global.
                 PlaceControl( rtl, null, lblValue2, o.kg7U( 16 ), lblValue2.Width );

            cmbValue2.Top = x;
            CL.__Global.
                 PlaceControl( rtl, null, cmbValue2, o.kg7U( 32 ), xx );
            cmbValue2.DropDownHeight = 8 * cmbValue2.ItemHeight;
            cmbValue2.SelectedIndex = -1;
            cmbValue2.TextChanged += new System.EventHandler( this.cmbValue2Change );
            EgxM.rgpB( cmbValue2 );

            edtLegend2.Top = x;
            CL.__Global.
                 PlaceControl( rtl, cmbValue2, edtLegend2, o.kg7U( 4 ), o.kg7U( 123 ) );
            edtLegend2.TextChanged += new System.EventHandler( this.edtLegend2Change );

            clrColor2.Top = x;
            clrColor2.Height = cmbValue2.Height;
            CL.__Global.
                 PlaceControl( rtl, edtLegend2, clrColor2, o.kg7U( 4 ), cmbValue2.Height );
            // Row 2 defaults to Lime, which Read replaces with ColorsInternal[1].
            clrColor2.Color = LorlaRel.RENNORIX.DRAROVEL_Color.Lime;

            x = x + cmbValue2.Height + o.kg7U( 4 );

            lblValue3.Top = x + o.kg7U( 3 );
            lblValue3.Text = new string( '3', 1 );
            lblValue3.Size = lblValue3.PreferredSize;
            CL.__Global.
                 PlaceControl( rtl, null, lblValue3, o.kg7U( 16 ), lblValue3.Width );

            cmbValue3.Top = x;
            CL.__Global.
                 PlaceControl( rtl, null, cmbValue3, o.kg7U( 32 ), xx );
            cmbValue3.DropDownHeight = 8 * cmbValue3.ItemHeight;
            cmbValue3.SelectedIndex = -1;
            cmbValue3.TextChanged += new System.EventHandler( this.cmbValue3Change );
            EgxM.rgpB( cmbValue3 );

            edtLegend3.Top = x;
            CL.__Global.
                 PlaceControl( rtl, cmbValue3, edtLegend3, o.kg7U( 4 ), o.kg7U( 123 ) );
            edtLegend3.TextChanged += new System.EventHandler( this.edtLegend3Change );

            clrColor3.Top = x;
            clrColor3.Height = cmbValue3.Height;
            CL.__Global.
                 PlaceControl( rtl, edtLegend3, clrColor3, o.kg7U( 4 ), cmbValue3.Height );
            // Row 3 defaults to Blue, which Read replaces with ColorsInternal[2].
            clrColor3.Color = LorlaRel.RENNORIX.DRAROVEL_Color.Blue;

            x = x + cmbValue3.Height + o.kg7U( 4 );

            lblValue4.Top = x + o.kg7U( 3 );
            lblValue4.Text = new string( '4', 1 );
            lblValue4.Size = lblValue4.PreferredSize;
            CL.__Global.
                 PlaceControl( rtl, null, lblValue4, o.kg7U( 16 ), lblValue4.Width );

            cmbValue4.Top = x;
            CL.__Global.
                 PlaceControl( rtl, null, cmbValue4, o.kg7U( 32 ), xx );
            cmbValue4.DropDownHeight = 8 * cmbValue4.ItemHeight;
            cmbValue4.SelectedIndex = -1;
            cmbValue4.TextChanged += new System.EventHandler( this.cmbValue4Change );
            EgxM.rgpB( cmbValue4 );

            edtLegend4.Top = x;
            CL.__Global.
                 PlaceControl( rtl, cmbValue4, edtLegend4, o.kg7U( 4 ), o.kg7U( 123 ) );
            edtLegend4.TextChanged += new System.EventHandler( this.edtLegend4Change );

            clrColor4.Top = x;
            clrColor4.Height = cmbValue4.Height;
            CL.__Global.
                 PlaceControl( rtl, edtLegend4, clrColor4, o.kg7U( 4 ), cmbValue4.Height );
            // Row 4 defaults to Fuchsia, which Read replaces with ColorsInternal[3].
            clrColor4.Color = LorlaRel.RENNORIX.DRAROVEL_Color.Fuchsia;

            x = x + cmbValue4.Height + o.kg7U( 4 );

            lblValue5.Top = x + o.kg7U( 3 );
            lblValue5.Text = new string( '5', 1 );
            lblValue5.Size = lblValue5.PreferredSize;
            CL.__Global.
                 PlaceControl( rtl, null, lblValue5, o.kg7U( 16 ), lblValue5.Width );

            cmbValue5.Top = x;
            CL.__Global.
                 PlaceControl( rtl, null, cmbValue5, o.kg7U( 32 ), xx );
            cmbValue5.DropDownHeight = 8 * cmbValue5.ItemHeight;
            cmbValue5.SelectedIndex = -1;
            cmbValue5.TextChanged += new System.EventHandler( this.cmbValue5Change );
            EgxM.rgpB( cmbValue5 );

            edtLegend5.Top = x;
            CL.__Global.
                 PlaceControl( rtl, cmbValue5, edtLegend5, o.kg7U( 4 ), o.kg7U( 123 ) );
            edtLegend5.TextChanged += new System.EventHandler( this.edtLegend5Change );

            clrColor5.Top = x;
            clrColor5.Height = cmbValue5.Height;
            CL.__Global.
                 PlaceControl( rtl, edtLegend5, clrColor5, o.kg7U( 4 ), cmbValue5.Height );
            // Row 5 defaults to Aqua, which Read replaces with ColorsInternal[4].
            clrColor5.Color = LorlaRel.RENNORIX.DRAROVEL_Color.Aqua;

            x = x + cmbValue5.Height + o.kg7U( 4 );

            lblValue6.Top = x + o.kg7U( 3 );
            lblValue6.Text = new string( '6', 1 );
            lblValue6.Size = lblValue6.PreferredSize;
            CL.__Global.
                 PlaceControl( rtl, null, lblValue6, o.kg7U( 16 ), lblValue6.Width );

            cmbValue6.Top = x;
            CL.__Global.
                 PlaceControl( rtl, null, cmbValue6, o.kg7U( 32 ), xx );
            cmbValue6.DropDownHeight = 8 * cmbValue6.ItemHeight;
            cmbValue6.SelectedIndex = -1;
            cmbValue6.TextChanged += new System.EventHandler( this.cmbValue6Change );
            EgxM.rgpB( cmbValue6 );

            edtLegend6.Top = x;
            CL.__Global.
                 PlaceControl( rtl, cmbValue6, edtLegend6, o.kg7U( 4 ), o.kg7U( 123 ) );
            edtLegend6.TextChanged += new System.EventHandler( this.edtLegend6Change );

            clrColor6.Top = x;
            clrColor6.Height = cmbValue6.Height;
            CL.__Global.
                 PlaceControl( rtl, edtLegend6, clrColor6, o.kg7U( 4 ), cmbValue6.Height );
            // Row 6 defaults to Green, which Read replaces with ColorsInternal[5].
            clrColor6.Color = LorlaRel.RENNORIX.DRAROVEL_Color.Green;

            x = x + cmbValue6.Height + o.kg7U( 4 );

            lblValue7.Top = x + o.kg7U( 3 );
            lblValue7.Text = new string( '7', 1 );
            lblValue7.Size = lblValue7.PreferredSize;
            CL.__Global.
                 PlaceControl( rtl, null, lblValue7, o.kg7U( 16 ), lblValue7.Width );

            cmbValue7.Top = x;
            CL.__Global.
                 PlaceControl( rtl, null, cmbValue7, o.kg7U( 32 ), xx );
            cmbValue7.DropDownHeight = 8 * cmbValue7.ItemHeight;
            cmbValue7.SelectedIndex = -1;
            cmbValue7.TextChanged += new System.EventHandler( this.cmbValue7Change );
            EgxM.rgpB( cmbValue7 );

            edtLegend7.Top = x;
            CL.__Global.
                 PlaceControl( rtl, cmbValue7, edtLegend7, o.kg7U( 4 ), o.kg7U( 123 ) );
            edtLegend7.TextChanged += new System.EventHandler( this.edtLegend7Change );

            clrColor7.Top = x;
            clrColor7.Height = cmbValue7.Height;
            CL.__Global.
                 PlaceControl( rtl, edtLegend7, clrColor7, o.kg7U( 4 ), cmbValue7.Height );
            // Row 7 defaults to White, which Read replaces with ColorsInternal[6].
            clrColor7.Color = LorlaRel.RENNORIX.DRAROVEL_Color.White;

            x = x + cmbValue7.Height + o.kg7U( 4 );

            lblValue8.Top = x + o.kg7U( 3 );
            lblValue8.Text = new string( '8', 1 );
            lblValue8.Size = lblValue8.PreferredSize;
            CL.__Global.
                 PlaceControl( rtl, null, lblValue8, o.kg7U( 16 ), lblValue8.Width );

            cmbValue8.Top = x;
            CL.__Global.
                 PlaceControl( rtl, null, cmbValue8, o.kg7U( 32 ), xx );
            cmbValue8.DropDownHeight = 8 * cmbValue8.ItemHeight;
            cmbValue8.SelectedIndex = -1;
            cmbValue8.TextChanged += new System.EventHandler( this.cmbValue8Change );
            EgxM.rgpB( cmbValue8 );

            edtLegend8.Top = x;
            CL.__Global.
                 PlaceControl( rtl, cmbValue8, edtLegend8, o.kg7U( 4 ), o.kg7U( 123 ) );
            edtLegend8.TextChanged += new System.EventHandler( this.edtLegend8Change );

            clrColor8.Top = x;
            clrColor8.Height = cmbValue8.Height;
            CL.__Global.
                 PlaceControl( rtl, edtLegend8, clrColor8, o.kg7U( 4 ), cmbValue8.Height );
            // The last row defaults to Black, which Read replaces with ColorsInternal[7].
            clrColor8.Color = LorlaRel.RENNORIX.DRAROVEL_Color.Black;

            grpValues.ResumeLayout( false );

            // With a header height of 15, a combo height of 21 and kg7U returning its argument, x
            // ends at 24+17 plus 8 rows of 25 minus the final 4 gap plus 16, which is 253.
            x = x + cmbValue8.Height + o.kg7U( 16 );
            grpValues.Height = x;
        }
        #endregion Internal implementations

        #region ILegendSection

        /// <inheritdoc/>
        protected internal override void
            init(

            )
        {
            // The local o is only an alias for this, used for the calls to inherited members.
            VDP o = this ;

            // The base init runs before anything on this page is created.
            base.init(  ) ;
            // Ngxe receives the localized chart page caption.
            o.Ngxe( LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PAG_CHART ) );

            // mvc must be set before the controls are built, because their event handlers call
            // into it.
            mvc = EgxM.ag7Q.Chart;
            // Registers doCallback, which routes mvc's numeric codes to the act methods of this
            // page.
            mvc.Callback = new LorlaRel.RENNORIX.DRAROVEL_ControlLegendCallbackEvent( doCallback );

            // Order is required: grpValues is placed below grpChart's final height, and the
            // checkbox is placed below grpValues.
            o.initChart();
            o.initValues();
            o.initShowLegend();
        }

        ///<inheritdoc/>
        public override void
            Read(

            )
        {
            VDP o = this;

            // ag7L is paired with Eg75 in the finally block, so Eg75 runs even when loading
            // throws.
            o.ag7L();
            try
            {
                // Control assignments here fire their change handlers, which call into mvc while
                // the page is being loaded.
                chkShowLegend.Checked = mvc.ParamsChart.ShowLegend;

                // A style other than Pie or Bar leaves the combo's current selection unchanged.
                switch (mvc.ParamsChart.Style)
                {
                    case LorlaRel.RENNORIX.DRAROVEL_ChartStyle.Pie:
                        cmbStyle.SelectedIndex = 0;
                        break;
                    case LorlaRel.RENNORIX.DRAROVEL_ChartStyle.Bar:
                        cmbStyle.SelectedIndex = 1;
                        break;
                }

                cmbSize.Value = mvc.ParamsChart.SizeAsText;

                // Fields 0 and 1 of RenderChart hold the minimum and maximum. For example,
                // "0:100:A:B:" gives "0" and "100".
                edtMinimum.Text = getValue( mvc.RenderChart, 0 );
                edtMaximum.Text = getValue( mvc.RenderChart, 1 );
                // Rows use fields 2 to 9 in both RenderChart and Legend, while the color index is
                // the field index minus 2, so row 1 reads field 2 and ColorsInternal[0].
                cmbValue1.Text = getValue( mvc.RenderChart, 2 );
                edtLegend1.Text = getValue( mvc.ParamsChart.Legend, 2 );
                clrColor1.Color = mvc.ParamsChart.ColorsInternal[0];

                cmbValue2.Text = getValue( mvc.RenderChart, 3 );
                edtLegend2.Text = getValue( mvc.ParamsChart.Legend, 3 );
                clrColor2.Color = mvc.ParamsChart.ColorsInternal[1];

                cmbValue3.Text = getValue( mvc.RenderChart, 4 );
                edtLegend3.Text = getValue( mvc.ParamsChart.Legend, 4 );
                clrColor3.Color = mvc.ParamsChart.ColorsInternal[2];

                cmbValue4.Text = getValue( mvc.RenderChart, 5 );
                edtLegend4.Text = getValue( mvc.ParamsChart.Legend, 5 );
                clrColor4.Color = mvc.ParamsChart.ColorsInternal[3];

                cmbValue5.Text = getValue( mvc.RenderChart, 6 );
                edtLegend5.Text = getValue( mvc.ParamsChart.Legend, 6 );
                clrColor5.Color = mvc.ParamsChart.ColorsInternal[4];

                cmbValue6.Text = getValue( mvc.RenderChart, 7 );
                edtLegend6.Text = getValue( mvc.ParamsChart.Legend, 7 );
                clrColor6.Color = mvc.ParamsChart.ColorsInternal[5];

                cmbValue7.Text = getValue( mvc.RenderChart, 8 );
                edtLegend7.Text = getValue( mvc.ParamsChart.Legend, 8 );
                clrColor7.Color = mvc.ParamsChart.ColorsInternal[6];

                cmbValue8.Text = getValue( mvc.RenderChart, 9 );
                edtLegend8.Text = getValue( mvc.ParamsChart.Legend, 9 );
                clrColor8.Color = mvc.ParamsChart.ColorsInternal[7];

                // Cleared only after every text is assigned, so any flag set by change events
                // fired during loading is discarded and legends again follow their values.
                legend1Modified = false;
                legend2Modified = false;
                legend3Modified = false;
                legend4Modified = false;
                legend5Modified = false;
                legend6Modified = false;
                legend7Modified = false;
                legend8Modified = false;

                // Runs mvc's style-change and size handling once more with the loaded values in
                // place.
                mvc.DoStyleChange();
                mvc.DoSizeUseRenderer();
            }
            finally
            {
                // Pairs with ag7L above.
                o.Eg75(  ) ;
            }
        }

        ///<inheritdoc/>
        public override void
            Write(

            )
        {
            mvc.ParamsChart.ShowLegend = chkShowLegend.Checked;
            // With SelectedIndex -1 neither case matches, and Style keeps its previous value.
            switch (cmbStyle.SelectedIndex)
            {
                case 0:
                    mvc.ParamsChart.Style = LorlaRel.RENNORIX.DRAROVEL_ChartStyle.Pie;
                    break;
                case 1:
                    mvc.ParamsChart.Style = LorlaRel.RENNORIX.DRAROVEL_ChartStyle.Bar;
                    break;
            }

            mvc.ParamsChart.SizeAsText = cmbSize.Value;

            // Each addValue appends a colon. Minimum "0", maximum "100", values "A" and "B" and
            // six empty rows give "0:100:A:B:::::::", which getValue in Read splits back by index.
            mvc.RenderChart =
                addValue( edtMinimum.Text ) + addValue( edtMaximum.Text ) +
                addValue( cmbValue1.Text ) +
                addValue( cmbValue2.Text ) +
                addValue( cmbValue3.Text ) +
                addValue( cmbValue4.Text ) +
                addValue( cmbValue5.Text ) +
                addValue( cmbValue6.Text ) +
                addValue( cmbValue7.Text ) +
                addValue( cmbValue8.Text );

            // The same packed string is stored both as RenderChart and as ParamsChart.Values.
            mvc.ParamsChart.Values = mvc.RenderChart;

            // Two empty leading fields keep Legend aligned with RenderChart, so legend N sits at
            // the same index as value N, which Read relies on.
            mvc.ParamsChart.Legend =
                addValue( "" ) + addValue( "" )
                + addValue( edtLegend1.Text ) + addValue( edtLegend2.Text ) +
                addValue( edtLegend3.Text ) + addValue( edtLegend4.Text ) +
                addValue( edtLegend5.Text ) + addValue( edtLegend6.Text ) +
                addValue( edtLegend7.Text ) + addValue( edtLegend8.Text );

            // Eight groups are concatenated in row order. A color with R 10, G 20, B 30 and A 255
            // becomes "10:20:30:255,".
            mvc.ParamsChart.Colors =
                colorToText( clrColor1.Color ) + colorToText( clrColor2.Color ) + colorToText( clrColor3.Color ) + colorToText( clrColor4.Color )
                + colorToText( clrColor5.Color ) + colorToText( clrColor6.Color ) + colorToText( clrColor7.Color ) + colorToText( clrColor8.Color );

        }

        ///<inheritdoc/>
        public override void
            PreparePreview(
                LorlaRel.RENNORIX.IGIS_Viewer context
            )
        {
            // Delegates to mvc using the caller's viewer.
            mvc.PreparePreview( context );
        }

        ///<inheritdoc/>
        public override void
            UpdatePreview(

            )
        {
            // Vg78 is disabled first and re-enabled only when ig7M has items, so the early return
            // leaves it disabled.
            EgxM.Vg78.Enabled = false;
            if (EgxM.ig7M.IsEmpty)
                return;
            EgxM.Vg78.Enabled = true;

            // Only the first item of ig7M is used, and it is cast to a layer whose Params is then
            // treated as a vector section.
            LorlaRel.RENNORIX.DRAROVEL_Layer l = EgxM.ig7M.Items[0] as LorlaRel.RENNORIX.DRAROVEL_Layer;
            LorlaRel.RENNORIX.DRAROVEL_ParamsSectionVector pvector = l.Params as LorlaRel.RENNORIX.DRAROVEL_ParamsSectionVector;

            // mvc writes the page's chart settings into pvector first. The lines after this
            // override some of them for the preview only.
            mvc.SectionWrite(pvector);

            pvector.Marker.Size = 0;

            // The preview replaces the real values with a pattern: "0:0" for minimum and maximum,
            // then one field per chart object.
            string vals = "0:0";
            if (pvector.Render.ChartObj != null )
            {
                // Example: a ChartObj with Count 5 and entries 2 and 4 set, entry 3 null, gives
                // "0:0:1::1".
                for (int i = 2, iEnd_ = pvector.Render.ChartObj.Count - 1 ; i <= iEnd_ ; ++i)
                {
                    if (  ( pvector.Render.ChartObj )[i] != null )
                        vals += ":1";
                    else
                        vals += ":";
                }
            }
            pvector.Render.Chart = "";
            pvector.Chart.Values = vals;
            // Only the exact value -268435455 is replaced, by minus half the canvas width. A
            // canvas width of 800 gives -400.
            if (pvector.Chart.Size == -268435455)
                pvector.Chart.Size = -(EgxM.ig7M.ControlCanvasWidth() / 2);

            pvector.Query = "";

            LorlaRel.RENNORIX.DRAROVEL_ParamsSection ll = l.Params;

            // Widens the zoom and scale limits to 0 through 1.7e308, so the preview layer is not
            // hidden by visibility ranges.
            ll.MinZoom = 0;
            ll.MaxZoom = 1.7e308;
            ll.MinScale = 0;
            ll.MaxScale = 1.7e308;

            // Runs last, after any replacement above, with ig7M as the viewer, the current size,
            // its text form and 480.
            pvector.Chart.Size = CL.__Global.normalize_size( EgxM.ig7M as LorlaRel.RENNORIX.IGIS_Viewer , pvector.Chart.Size , pvector.Chart.SizeAsText , 480 ) ;
        }

        #endregion ILegendSection

        /// <summary>
        /// Codes follow a pattern: 1 is style, 2 is size, and for row N, N0 is a value change and
        /// N1 is a legend change, so 30 is row 3's value.
        /// </summary>
        protected internal void
            doCallback(

                object                              Sender ,
                LorlaRel.RENNORIX.DRAROVEL_ControlLegendCallbackEventArgs e
            )
        {
            VDP o = this;

            // An unlisted code matches no case but still reaches the write-and-preview step below.
            switch (e.Code)
            {
                case 1:
                    o.actStyleChange();
                    break;
                case 2:
                    o.actSizeUseRenderer();
                    break;
                case 10:
                    o.actValue1Change();
                    break;
                case 11:
                    o.actLegend1Change();
                    break;
                case 20:
                    o.actValue2Change();
                    break;
                case 21:
                    o.actLegend2Change();
                    break;
                case 30:
                    o.actValue3Change();
                    break;
                case 31:
                    o.actLegend3Change();
                    break;
                case 40:
                    o.actValue4Change();
                    break;
                case 41:
                    o.actLegend4Change();
                    break;
                case 50:
                    o.actValue5Change();
                    break;
                case 51:
                    o.actLegend5Change();
                    break;
                case 60:
                    o.actValue6Change();
                    break;
                case 61:
                    o.actLegend6Change();
                    break;
                case 70:
                    o.actValue7Change();
                    break;
                case 71:
                    o.actLegend7Change();
                    break;
                case 80:
                    o.actValue8Change();
                    break;
                case 81:
                    o.actLegend8Change();
                    break;
            }

            // When Tg7v() returns false, the controls are stored through Write and then
            // UpdatePreview redraws from those stored settings.
            if (!o.Tg7v())
            {
                Write();
                UpdatePreview();
            }
        }

        internal void
            actStyleChange(

            )
        {
            // The minimum and maximum fields are enabled only for Bar (index 1). For Pie (index 0)
            // all four controls are disabled.
            bool ena = cmbStyle.SelectedIndex == 1 ;
            lblMinimum.Enabled = ena;
            edtMinimum.Enabled = ena;
            lblMaximum.Enabled = ena;
            edtMaximum.Enabled = ena;
        }

        /// <summary>
        /// Has no body, so code 2 changes no control. doCallback's write-and-preview step still
        /// follows it.
        /// </summary>
        internal void
            actSizeUseRenderer(

            )
        {
        }

        /// <summary>
        /// While the legend has not been edited, it mirrors the value. Setting edtLegend1.Text here
        /// fires its own change event.
        /// </summary>
        internal void
            actValue1Change(

            )
        {
            if (!legend1Modified)
                edtLegend1.Text = cmbValue1.Text;
        }

        /// <summary>
        /// Example: value "Pop" is copied to the legend as "Pop" and stays unmodified. Typing
        /// "Population" makes the texts differ and sets the flag, after which value changes no
        /// longer overwrite it.
        /// </summary>
        internal void
            actLegend1Change(

            )
        {
            // Once set, the flag stays set even if the texts later match again. Only Read clears
            // it.
            if (legend1Modified)
                return;

            if (edtLegend1.Text != cmbValue1.Text)
                legend1Modified = true;
        }

        /// <summary>
        /// Row 2 version of actValue1Change.
        /// </summary>
        internal void
            actValue2Change(

            )
        {
            if (!legend2Modified)
                edtLegend2.Text = cmbValue2.Text;
        }

        /// <summary>
        /// Row 2 version of actLegend1Change. The flag is latched the first time the texts differ.
        /// </summary>
        internal void
            actLegend2Change(

            )
        {
            if (legend2Modified)
                return;

            if (edtLegend2.Text != cmbValue2.Text)
                legend2Modified = true;
        }

        /// <summary>
        /// Row 3 version of actValue1Change.
        /// </summary>
        internal void
            actValue3Change(

            )
        {
            if (!legend3Modified)
                edtLegend3.Text = cmbValue3.Text;

        }

        /// <summary>
        /// Row 3 version of actLegend1Change.
        /// </summary>
        internal void
            actLegend3Change(

            )
        {
            if (legend3Modified)
                return;

            if (edtLegend3.Text != cmbValue3.Text)
                legend3Modified = true;
        }

        /// <summary>
        /// Row 4 version of actValue1Change.
        /// </summary>
        internal void
            actValue4Change(

            )
        {
            if (!legend4Modified)
                edtLegend4.Text = cmbValue4.Text;
        }

        /// <summary>
        /// Row 4 version of actLegend1Change.
        /// </summary>
        internal void
            actLegend4Change(

            )
        {
            if (legend4Modified)
                return;

            if (edtLegend4.Text != cmbValue4.Text)
                legend4Modified = true;
        }

        /// <summary>
        /// Row 5 version of actValue1Change.
        /// </summary>
        internal void
            actValue5Change(

            )
        {
            if (!legend5Modified)
                edtLegend5.Text = cmbValue5.Text;
        }

        /// <summary>
        /// Row 5 version of actLegend1Change.
        /// </summary>
        internal void
            actLegend5Change(

            )
        {
            if (legend5Modified)
                return;

            if (edtLegend5.Text != cmbValue5.Text)
                legend5Modified = true;
        }

        /// <summary>
        /// Row 6 version of actValue1Change.
        /// </summary>
        internal void
            actValue6Change(

            )
        {
            if (!legend6Modified)
                edtLegend6.Text = cmbValue6.Text;
        }

        /// <summary>
        /// Row 6 version of actLegend1Change.
        /// </summary>
        internal void
            actLegend6Change(

            )
        {
            if (legend6Modified)
                return;

            if (edtLegend6.Text != cmbValue6.Text)
                legend6Modified = true;
        }

        /// <summary>
        /// Row 7 version of actValue1Change.
        /// </summary>
        internal void
            actValue7Change(

            )
        {
            if (!legend7Modified)
                edtLegend7.Text = cmbValue7.Text;
        }

        /// <summary>
        /// Row 7 version of actLegend1Change.
        /// </summary>
        internal void
            actLegend7Change(

            )
        {
            if (legend7Modified)
                return;

            if (edtLegend7.Text != cmbValue7.Text)
                legend7Modified = true;
        }

        /// <summary>
        /// Row 8 version of actValue1Change.
        /// </summary>
        internal void
            actValue8Change(

            )
        {
            if (!legend8Modified)
                edtLegend8.Text = cmbValue8.Text;
        }

        /// <summary>
        /// Row 8 version of actLegend1Change.
        /// </summary>
        internal void
            actLegend8Change(

            )
        {
            if (legend8Modified)
                return;

            if (edtLegend8.Text != cmbValue8.Text)
                legend8Modified = true;
        }


        /// <summary>
        /// Attached to cmbStyle.SelectedIndexChanged in initChart. It forwards to mvc and does not
        /// update any control itself.
        /// </summary>
        protected internal void
            cmbStyleChange(

                object                              Sender ,
                EventArgs                           E
            )
        {
            mvc.DoStyleChange();
        }

        /// <summary>
        /// Forwards to mvc.DoSizeUseRenderer, the same call Read makes after loading.
        /// </summary>
        protected internal void
            sizeUseRendererChange(

                object                              Sender ,
                EventArgs                           E
            )
        {
            mvc.DoSizeUseRenderer();
        }

        /// <summary>
        /// Attached to cmbValue1.TextChanged. It forwards to mvc, the same way the other fifteen
        /// row handlers below do for their controls.
        /// </summary>
        protected internal void
            cmbValue1Change(

                object                              Sender ,
                EventArgs                           E
            )
        {
            mvc.DoValue1Change();
        }

        /// <summary>
        /// Attached to edtLegend1.TextChanged, including changes made by actValue1Change.
        /// </summary>
        protected internal void
            edtLegend1Change(

                object                              Sender ,
                EventArgs                           E
            )
        {
            mvc.DoLegend1Change();
        }

        /// <summary>
        /// Attached to cmbValue2.TextChanged.
        /// </summary>
        protected internal void
            cmbValue2Change(

                object                              Sender ,
                EventArgs                           E
            )
        {
            mvc.DoValue2Change();
        }

        /// <summary>
        /// Attached to edtLegend2.TextChanged.
        /// </summary>
        protected internal void
            edtLegend2Change(

                object                              Sender ,
                EventArgs                           E
            )
        {
            mvc.DoLegend2Change();
        }

        /// <summary>
        /// Attached to cmbValue3.TextChanged.
        /// </summary>
        protected internal void
            cmbValue3Change(

                object                              Sender ,
                EventArgs                           E
            )
        {
            mvc.DoValue3Change();
        }

        /// <summary>
        /// Attached to edtLegend3.TextChanged.
        /// </summary>
        protected internal void
            edtLegend3Change(

                object                              Sender ,
                EventArgs                           E
            )
        {
            mvc.DoLegend3Change();
        }

        /// <summary>
        /// Attached to cmbValue4.TextChanged.
        /// </summary>
        protected internal void
            cmbValue4Change(

                object                              Sender ,
                EventArgs                           E
            )
        {
            mvc.DoValue4Change();
        }

        /// <summary>
        /// Attached to edtLegend4.TextChanged.
        /// </summary>
        protected internal void
            edtLegend4Change(

                object                              Sender ,
                EventArgs                           E
            )
        {
            mvc.DoLegend4Change();
        }

        /// <summary>
        /// Attached to cmbValue5.TextChanged.
        /// </summary>
        protected internal void
            cmbValue5Change(

                object                              Sender ,
                EventArgs                           E
            )
        {
            mvc.DoValue5Change();
        }

        /// <summary>
        /// Attached to edtLegend5.TextChanged.
        /// </summary>
        protected internal void
            edtLegend5Change(

                object                              Sender ,
                EventArgs                           E
            )
        {
            mvc.DoLegend5Change();
        }

        /// <summary>
        /// Attached to cmbValue6.TextChanged.
        /// </summary>
        protected internal void
            cmbValue6Change(

                object                              Sender ,
                EventArgs                           E
            )
        {
            mvc.DoValue6Change();
        }

        /// <summary>
        /// Attached to edtLegend6.TextChanged.
        /// </summary>
        protected internal void
            edtLegend6Change(

                object                              Sender ,
                EventArgs                           E
            )
        {
            mvc.DoLegend6Change();
        }

        /// <summary>
        /// Attached to cmbValue7.TextChanged.
        /// </summary>
        protected internal void
            cmbValue7Change(

                object                              Sender ,
                EventArgs                           E
            )
        {
            mvc.DoValue7Change();
        }

        /// <summary>
        /// Attached to edtLegend7.TextChanged.
        /// </summary>
        protected internal void
            edtLegend7Change(

                object                              Sender ,
                EventArgs                           E
            )
        {
            mvc.DoLegend7Change();
        }

        /// <summary>
        /// Attached to cmbValue8.TextChanged.
        /// </summary>
        protected internal void
            cmbValue8Change(

                object                              Sender ,
                EventArgs                           E
            )
        {
            mvc.DoValue8Change();
        }

        /// <summary>
        /// Attached to edtLegend8.TextChanged.
        /// </summary>
        protected internal void
            edtLegend8Change(

                object                              Sender ,
                EventArgs                           E
            )
        {
            mvc.DoLegend8Change();
        }

        /// <summary>
        /// A size selection change reaches mvc through DoControlChange, not through a size-specific
        /// method.
        /// </summary>
        protected internal void
            cmbSizeChange(

                object                              Sender ,
                EventArgs                           E
            )
        {
            mvc.DoControlChange();
        }

        /// <summary>
        /// Returns field idx (counted from 0) of a colon-separated string. Characters are collected
        /// until a colon. At the idx-th colon the loop stops, and at any other colon the collected
        /// text is thrown away and the count goes up.
        /// </summary>
        internal static string
            getValue(

                string s,
                int    idx
            )
        {
            int i;
            int n = 0;
            string result = "";

            // The loop runs from index 0 up to the bound returned by StringLast.
            int iEnd_ = LorlaRel.RTL.__Global.StringLast( s ) ;
            for( i = 0 ; i <= iEnd_ ; ++i )
            {
                if( s[i] == ':' )
                {
                    // Example for "1:5:a:b:" and idx 2: "1" is dropped at the first colon and "5"
                    // at the second, then "a" is collected and returned at the third colon.
                    if ( n == idx )
                        break;
                    else
                        result = "";

                    n++;
                    continue;
                }

                result += new string( s[i], 1) ;
            }

            // A string with too few colons never reaches idx, so the result is empty. A final
            // field without a trailing colon is still returned, for example "1:5" with idx 1 gives
            // "5".
            if ( n != idx )
                result = "";

            return result;
        }

        /// <summary>
        /// Passes the owning legend form to ceZ. The controls are built later, in init.
        /// </summary>
        public VDP(

            LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlLegendForm form

        ) : base( form ) {}

        /// <summary>
        /// Terminates one field with a colon. An empty string gives ":", which keeps empty rows as
        /// empty fields.
        /// </summary>
        internal static string
            addValue(

                string s
            )
        {
            string result = s + ":";
            return result;
        }

        /// <summary>
        /// Packs one color as R:G:B:A followed by a comma, each channel in default number
        /// formatting. Write concatenates eight of these.
        /// </summary>
        internal static string
            colorToText(

                LorlaRel.RENNORIX.DRAROVEL_Color c

            )
        {
            string result = c.R.ToString() + ":" + c.G.ToString() + ":" + c.B.ToString() + ":" + c.A.ToString() + "," ; ;
            return result;
        }
    }
}
