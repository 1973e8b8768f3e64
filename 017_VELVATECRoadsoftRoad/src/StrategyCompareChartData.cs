/*
 * Extends the strategy chart with views that compare several strategies. One instance, called with
 * a list of others, draws a by-year chart and a totals chart with one series per strategy, and
 * fills a C1FlexGrid from their merged data tables. ToByYearComparisonChart writes each strategy's
 * assigned color back into its CompareColor, and CalibrateGrid colours each strategy's columns
 * from that value, so the by-year chart is drawn before the grid is calibrated. The merge helpers
 * interleave tables so that one year's columns sit side by side, one per strategy, matching the
 * column layout CalibrateGrid labels and styles.
 */
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using C1.Win.C1Chart;
using C1.Win.C1FlexGrid;
using VELVATEC.Roadsoft.Road.OM.Strategy;

namespace VELVATEC.Roadsoft.Road
{
    public abstract class StrategyCompareChartData : StrategyChartData, IStrategyComparableChart
    {
        protected Chart2DTypeEnum _CompareChartType;
        /// <summary>
        /// When true, every strategy gets two grid columns per year, labelled SubHeaderText[0] and
        /// SubHeaderText[1], and the header takes three rows instead of two.
        /// </summary>
        protected bool _HasSubcolumn = false;

        public virtual Chart2DTypeEnum CompareChartType
        {
            get { return _CompareChartType; }
        }
        public abstract string CompareByYearToolTipText { get; }
        public abstract string YaxisCompareLabel { get; }
        public abstract decimal[] YCompareFormChartData { get; }
        public Strategy Strategy { get { return _Strategy; } }
        public Color CompareColor { get; set; }
        protected List<Color> CompareColorList { get; set; }
        public string CompareName { get; set; }
        /// <summary>
        /// For example, CompareName A and strategy name Main give "A: Main", which is used as the
        /// series label.
        /// </summary>
        public string StrategyCompareName { get { return CompareName + ": " + _Strategy.StrategyName; } }
        public abstract string CompareByYearHeaderText { get; }
        public abstract List<string> GridCaption { get; set; }
        public abstract bool HasTotals { get; set; }
        public abstract string CompareTotalsHeaderText { get; }
        public List<string> SubHeaderText { get; set; }
        public abstract string TotalsChartTooltip { get; }


        /// <summary>
        /// Eight fixed colours, where CompareColorList[i] colours the i-th compared strategy, so
        /// the comparison charts can colour at most eight strategies.
        /// </summary>
        public StrategyCompareChartData()
        {
       
            CompareColorList = new List<Color>();
            CompareColorList.Add(_Blue);
            CompareColorList.Add(_Vermillion);
            CompareColorList.Add(_Yellow);
            CompareColorList.Add(_ReddishPurple);
            CompareColorList.Add(Color.FromArgb(0, 158, 115));
            CompareColorList.Add(Color.FromArgb(86, 180, 233));
            CompareColorList.Add(Color.FromArgb(230, 159, 0));
            CompareColorList.Add(Color.FromArgb(0, 109, 219));
        }
        public virtual C1Chart ToByYearComparisonChart(List<StrategyCompareChartData> data, C1Chart c1Chart)
        {
            c1Chart.Name = ToString();
            c1Chart.Size = new Size(Width, Height);
            c1Chart.ChartGroups[0].ChartData.SeriesList.Clear();
            for (int i = 0; i < data.Count; ++i)
            {
                ChartDataSeries series = c1Chart.ChartGroups[0].ChartData.SeriesList.AddNewSeries();
                series.Label = data[i].StrategyCompareName;
                // The switch uses this instance's CompareChartType, while the group type is set
                // from ChartType below; other chart types leave the series colour unassigned.
                switch (CompareChartType)
                {
                    case Chart2DTypeEnum.XYPlot:
                        series.LineStyle.Color = CompareColorList[i];
                        series.SymbolStyle.Color = CompareColorList[i];
                        break;

                    case Chart2DTypeEnum.Bar:
                        series.LineStyle.Color = CompareColorList[i];
                        break;
                }
                // Stored so that CalibrateGrid can style this strategy's grid columns in the same
                // colour.
                data[i].CompareColor = series.LineStyle.Color;
            
                // Poke some data into it
                series.X.CopyDataIn(data[i].XChartData);
                series.Y.CopyDataIn(data[i].YCompareFormChartData);
                series.TooltipText = data[i].CompareByYearToolTipText;
            }
            c1Chart.ChartGroups[0].ChartType = ChartType;
            // Enumerable.Min throws on an empty list, so data needs at least one entry; taking the
            // lowest YaxisMinimum among the strategies lets every series fit.
            c1Chart.ChartArea.AxisY.Min = data.Select(chart => chart.YaxisMinimum).Min();
            c1Chart.ChartArea.AxisY.AutoMax = true;
            c1Chart.ChartArea.AxisY.GridMajor.Visible = true;
            c1Chart.ChartArea.AxisX.GridMajor.Visible = false;
            
            c1Chart.Legend.Compass = CompassEnum.North;
            c1Chart.Legend.Visible = ChartType == Chart2DTypeEnum.Bar;

            c1Chart.ChartArea.AxisX.Text = XaxisLabel;
            c1Chart.ChartArea.AxisY.Text = YaxisCompareLabel;
            c1Chart.ChartArea.AxisY.AnnoFormat = AnnoFormat;
            c1Chart.ChartArea.AxisY.AnnoFormatString = AnnoFormatString;
            c1Chart.Header.Text = CompareByYearHeaderText;
            c1Chart.Header.Visible = true;

            c1Chart.ChartArea.AxisY.TickGauge = 3;
            c1Chart.ChartArea.PlotArea.GradientStyle = GradientStyleEnum.Horizontal;
            c1Chart.ToolTip.Enabled = true;
            c1Chart.ToolTip.PlotElement = PlotElementEnum.AnyPoint;
            c1Chart.ChartGroups[0].Is100Percent = _IsPercentage;
            return c1Chart;
        }

        /// <summary>
        /// Unlike the by-year chart, this leaves each CompareColor as it was.
        /// </summary>
        public C1Chart ToTotalComparisonChart(List<StrategyCompareChartData> data, C1Chart c1Chart)
        {
            c1Chart.Name = ToString();
            c1Chart.Size = new Size(Width, Height);
            c1Chart.ChartGroups[0].ChartData.SeriesList.Clear();
            for (int i = 0; i < data.Count; ++i)
            {
                ChartDataSeries series = c1Chart.ChartGroups[0].ChartData.SeriesList.AddNewSeries();
                series.Label = data[i].StrategyCompareName;
                switch (CompareChartType)
                {
                    case Chart2DTypeEnum.XYPlot:
                        series.LineStyle.Color = CompareColorList[i];
                        series.SymbolStyle.Color = CompareColorList[i];
                        break;

                    case Chart2DTypeEnum.Bar:
                        series.LineStyle.Color = CompareColorList[i];
                        break;
                }

                // Poke some data into it
                series.X.CopyDataIn(new int[1]);
                series.Y.CopyDataIn(new[] { data[i].YCompareFormChartData.Sum() });
                series.TooltipText = data[i].TotalsChartTooltip;
            }
            c1Chart.ChartGroups[0].ChartType = ChartType;
            c1Chart.ChartArea.AxisY.Min = data.Select(chart => chart.YaxisMinimum).Min();
            c1Chart.ChartArea.AxisY.AutoMax = true;
            c1Chart.ChartArea.AxisY.GridMajor.Visible = true;
            c1Chart.Legend.Compass = CompassEnum.North;
            c1Chart.Legend.Visible = ChartType == Chart2DTypeEnum.Bar;
            c1Chart.ChartArea.AxisX.Text = "";
            c1Chart.ChartArea.AxisX.Visible = false;
            c1Chart.ChartArea.AxisY.Text = YaxisCompareLabel;
            c1Chart.Header.Text = CompareTotalsHeaderText;
            c1Chart.ChartArea.AxisY.AnnoFormat = AnnoFormat;
            c1Chart.ChartArea.AxisY.AnnoFormatString = AnnoFormatString;
            c1Chart.Header.Visible = true;
            c1Chart.ToolTip.Enabled = true;
            c1Chart.ToolTip.PlotElement = PlotElementEnum.AnyPoint;
            c1Chart.ChartGroups[0].Is100Percent = _IsPercentage;
            return c1Chart;
        }

        public abstract DataTable MergeDataTables(List<StrategyCompareChartData> data);

        /// <summary>
        /// Converts each chart's data to a table and merges the tables column by column.
        /// </summary>
        /// <param name="data">List of chart data to merge</param>
        /// <returns></returns>
        protected virtual DataTable RowAligned_MergeDataTables(List<StrategyCompareChartData> data)
        {
            List<DataTable> tables = new List<DataTable>();
                
            // Every chart converts its own data, so all tables come from the same ToDataTable
            // shape.
            foreach (var c1 in data)
                tables.Add(c1.ToDataTable());

            return RowAligned_MergeDataTables(tables);
        }

        /// <summary>
        /// Merges the tables so that the matching columns of each table sit side by side
        /// </summary>
        /// <param name="tables">List of data tables to merge</param>
        /// <returns>A single data table with the contents of the given tables, or null if there are none</returns>
        protected DataTable RowAligned_MergeDataTables(List<DataTable> tables)
        {
            DataTable mergedData = new DataTable();

            // Row and column counts are taken from tables[0], so every other table needs at least
            // as many of each, or the copy indexes out of range.
            if (tables.Count == 0) return null;

            //Add required column count
            for (int i = 0; i < tables[0].Columns.Count; ++i)
                for (int j = 0; j < tables.Count; ++j)
                    mergedData.Columns.Add();

            //Get list of all needed data as data rows
            List<DataRow> allRows = new List<DataRow>();
            // Rows are created from the merged table so they carry its columns, and they are added
            // only after all cells are filled.
            foreach (DataRow dr in tables[0].Rows)
                allRows.Add(mergedData.NewRow());

            //Copy each table's column into its interleaved target column
            for (int i = 0; i < tables[0].Columns.Count; ++i)
                for (int j = 0; j < tables.Count; ++j)
                {
                    // Column i of table j goes to i * tables.Count + j. With two tables of three
                    // columns, table 0 fills columns 0, 2 and 4, and table 1 fills 1, 3 and 5.
                    int targetColumn = i * tables.Count + j;
                    for (int k = 0; k < allRows.Count; ++k)
                        allRows[k][targetColumn] = tables[j].Rows[k][i];
                }

            //transfer all data rows back to system
            for (int i = 0; i < allRows.Count; ++i)
                mergedData.Rows.Add(allRows[i]);

            return mergedData;
        }

        public abstract DataTable ToDataTable();

        public void CalibrateGrid(List<StrategyCompareChartData> data, ref C1FlexGrid c1FlexGrid1)
        {
            // This is an exact type check, so only ChartDataRatingDC itself, not a subclass, takes
            // its own merge. Both calls go through data[0], so the first strategy decides the
            // layout.
            if (data[0].GetType() == typeof(ChartDataRatingDC))
                c1FlexGrid1.DataSource = (data[0] as ChartDataRatingDC).MergeDataTables(data); //Rating has weird functions for visual reasons, do not try to standardize
            else
                c1FlexGrid1.DataSource = data[0].MergeDataTables(data);
            // Row 0 is moved down to row 3 (or row 2 without subcolumns), freeing the top rows for
            // the year, strategy and subheader labels written below; these header rows may merge
            // equal neighbouring cells.
            if (_HasSubcolumn)
            {
                c1FlexGrid1.Rows[0].Move(3);
                c1FlexGrid1.Rows[0].AllowMerging = true;
                c1FlexGrid1.Rows[1].AllowMerging = true;
            }
            else
            {
                c1FlexGrid1.Rows[0].Move(2);
                c1FlexGrid1.Rows[0].AllowMerging = true;
            }
            c1FlexGrid1.AllowDragging = AllowDraggingEnum.None;
            c1FlexGrid1.AllowEditing = false;
            c1FlexGrid1.AllowMerging = AllowMergingEnum.RestrictCols;
            c1FlexGrid1.Rows[0].StyleNew.TextAlign = TextAlignEnum.CenterCenter;
            // Captions start at row 1, so GridCaption[0] labels row 1.
            for (int i = 0; i < data[0].GridCaption.Count; ++i)
                c1FlexGrid1.Rows[i + 1].Caption = data[0].GridCaption[i];

            if (HasTotals)
            {
                // The bold font is derived from row 7's style, so totals need a grid with at least
                // eight rows.
                c1FlexGrid1.Rows[c1FlexGrid1.Rows.Count - 1].StyleNew.Font = new Font(c1FlexGrid1.Rows[7].StyleNew.Font, FontStyle.Bold);
            }

            // Named styles are rebuilt from scratch on every calibration, so each style below is
            // created once and then reused across years through its name.
            c1FlexGrid1.Styles.Clear();
            int xaxisoffset = 1;

            for (int i = 0; i < data[0].XChartData.Length; ++i)
            {
                for (int x = 0; x < data.Count; ++x)
                {
                    // Gives the grid column for year i and strategy x, with xaxisoffset counting
                    // the leading column plus each inserted break column. For example, two
                    // strategies without subcolumns put year 0 in columns 1 and 2, a break at 3,
                    // and year 1 in columns 4 and 5.
                    int ca_c = (i * data.Count + x) * (_HasSubcolumn ? 2 : 1) + xaxisoffset;
                    // Year headers take two-digit years from this instance's XChartData; for
                    // example, 23 becomes 2023.
                    c1FlexGrid1.Rows[0][ca_c] = "20" + XChartData[i];
                    c1FlexGrid1.Rows[1][ca_c] = data[x].CompareName;
                    if (_HasSubcolumn)
                    {
                        c1FlexGrid1.Rows[2][ca_c] = SubHeaderText[0];
                        c1FlexGrid1.Rows[0][ca_c + 1] = "20" + XChartData[i];
                        c1FlexGrid1.Rows[1][ca_c + 1] = data[x].CompareName;
                        c1FlexGrid1.Rows[2][ca_c + 1] = SubHeaderText[1];
                    }

                    CellStyle cs_c;

                    // Style names combine the strategy name, ID and position x, so two entries for
                    // the same strategy still get separate styles. This one lightens the strategy
                    // colour for the name and subheader rows.
                    if (c1FlexGrid1.Styles.Contains(data[x].Strategy.StrategyName + data[x].Strategy.StrategyID.ToString() + "a" + x.ToString()))
                        cs_c = c1FlexGrid1.Styles[data[x].Strategy.StrategyName + data[x].Strategy.StrategyID.ToString() + "a" + x.ToString()];
                    else
                    {
                        cs_c = c1FlexGrid1.Styles.Add(data[x].Strategy.StrategyName + data[x].Strategy.StrategyID.ToString() + "a" + x.ToString());
                        cs_c.BackColor = CalibrateGrid_LightenColor(data[x].CompareColor);
                        cs_c.TextAlign = TextAlignEnum.CenterCenter;
                    }

                    c1FlexGrid1.SetCellStyle(1, ca_c, cs_c);
                    if (_HasSubcolumn)
                    {
                        c1FlexGrid1.SetCellStyle(1, ca_c + 1, cs_c);
                        c1FlexGrid1.SetCellStyle(2, ca_c, cs_c);
                        c1FlexGrid1.SetCellStyle(2, ca_c + 1, cs_c);
                    }
                    // Full-strength colour for the thin strip row that separates the headers from
                    // the data.
                    if (c1FlexGrid1.Styles.Contains(data[x].Strategy.StrategyName + x.ToString()))
                        cs_c = c1FlexGrid1.Styles[data[x].Strategy.StrategyName + x.ToString()];
                    else
                    {
                        cs_c = c1FlexGrid1.Styles.Add(data[x].Strategy.StrategyName + x.ToString());
                        cs_c.BackColor = data[x].CompareColor;
                        cs_c.Border.Color = data[x].CompareColor;
                        cs_c.Border.Direction = BorderDirEnum.Horizontal;
                    }

                    if (_HasSubcolumn)
                    {
                        c1FlexGrid1.SetCellStyle(3, ca_c, cs_c);
                        c1FlexGrid1.SetCellStyle(3, ca_c+1, cs_c);
                    }
                    else
                        c1FlexGrid1.SetCellStyle(2, ca_c, cs_c);
                    // Lightened background for every data row below the strip.
                    if (c1FlexGrid1.Styles.Contains(data[x].Strategy.StrategyName + data[x].Strategy.StrategyID.ToString() + x.ToString() + "b"))
                        cs_c = c1FlexGrid1.Styles[data[x].Strategy.StrategyName + data[x].Strategy.StrategyID.ToString() + x.ToString() + "b"];
                    else
                    {
                        cs_c = c1FlexGrid1.Styles.Add(data[x].Strategy.StrategyName + data[x].Strategy.StrategyID.ToString() + x.ToString() + "b");
                        cs_c.BackColor = CalibrateGrid_LightenColor(data[x].CompareColor);
                    }
                    for (int row = _HasSubcolumn?4:3; row < c1FlexGrid1.Rows.Count; ++row)
                    {
                        c1FlexGrid1.SetCellStyle(row, ca_c, cs_c);
                        if (_HasSubcolumn)
                        {
                            c1FlexGrid1.SetCellStyle(row, ca_c + 1, cs_c);
                        }
                    }
                    c1FlexGrid1.Cols[ca_c].TextAlign = TextAlignEnum.RightCenter;
                    if(_HasSubcolumn)
                        c1FlexGrid1.Cols[ca_c + 1].TextAlign = TextAlignEnum.RightCenter;
                }
                // A black break column follows each year only when more than one strategy is
                // compared. It is inserted after the year's last column and shifts every later
                // column right by one.
                if (data.Count > 1)
                {
                    int newColumnIndex = (i + 1) * (_HasSubcolumn?2:1) * data.Count + xaxisoffset;
                    CalibrateGrid_AddYearBreakColumn(c1FlexGrid1, newColumnIndex);
                    ++xaxisoffset;
                }
            }
            //This is only the case when DeviceDpi is in its default case of 96x96
            c1FlexGrid1.Rows[_HasSubcolumn ? 3 : 2].Height = (c1FlexGrid1.DeviceDpi / 96) * 2;
            c1FlexGrid1.AutoSizeCols();
        }

        /// <summary>
        /// The method used to lighten the compare colors for the grid
        /// </summary>
        /// <param name="dark_color"></param>
        /// <returns></returns>
        public Color CalibrateGrid_LightenColor(Color dark_color)
        {
            // Keeps the colour's RGB and sets alpha to 20 of 255, so the colour shows faintly over
            // the grid background.
            return Color.FromArgb(20, dark_color);
        }
        /// <summary>
        /// This method extends the grid element, not the chart
        /// </summary>
        /// <param name="grid"></param>
        /// <param name="newColumnIndex"></param>
        public void CalibrateGrid_AddYearBreakColumn(C1FlexGrid grid, int newColumnIndex)
        {
            // The style is named after the index, so break columns at the same position share one
            // black style.
            grid.Cols.Insert(newColumnIndex);
            CellStyle cs_y;
            if (grid.Styles.Contains(newColumnIndex + ""))
                cs_y = grid.Styles[newColumnIndex + ""];
            else
            {
                cs_y = grid.Styles.Add(newColumnIndex + "");
                cs_y.BackColor = Color.Black;
                cs_y.Border.Direction = BorderDirEnum.Vertical;
                cs_y.Border.Color = Color.Black;
            }
            grid.Cols[newColumnIndex].Style = cs_y;
            //This is only the case when DeviceDpi is in its default case of 96x96
            grid.Cols[newColumnIndex].Width = (grid.DeviceDpi / 96) * 2;
            // The style is also set on the row 0 cell, so the year header row shows the break too.
            grid.SetCellStyle(0, newColumnIndex, cs_y);
        }
    }
}
