using System.Collections.Generic;
using C1.Win.C1Chart;
using System;
using VELVATEC.Roadsoft.Road.OM.Strategy;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Road.OM;
using System.Linq;
using System.Data;
using System.Drawing;

namespace VELVATEC.Roadsoft.Road
{
    /// <summary>
    /// Data Container for the Rating Discrete Chart Data
    /// 
    /// Stacked Bar Chart, over years(x), categorized by discrete PASER range
    /// </summary>
    public class ChartDataRatingDC : StrategyCompareChartData, IStrategyBarChart
    {
        private List<List<decimal>> _PercentLaneMilesPerPASER;
        private List<List<decimal>> _LaneMilesPerPaser;

        private List<int> _Years;

        public List<string> _PaserLabels;
        public List<Color> _BarColors;

        private List<List<int>> _Ranges;

        /// <summary>
        /// Colors used for the bars.
        /// </summary>
        public List<Color> BarColor
        {
            get { return _BarColors; }
        }

        /// <summary>
        /// This allows for charts to be displayed as bar charts. Defaults to true.
        /// </summary>
        public bool IsStackedBarChart
        {
            get { return true; }
        }

        /// <summary>
        /// Returns the length of _PASERLabels being used.
        /// </summary>
        public override int YCount
        {
            get { return _PaserLabels.Count; }
        }
        /// <summary>
        /// PASER Label Ranges.
        /// </summary>
        public override List<string> DataLabels
        {
            get { return _PaserLabels; }
        }
        /// <summary>
        /// Uses _Years to return an Int[]
        /// </summary>
        public override Int32[] XChartData
        {
            get { return _Years.ToArray(); }
        }

        public override string ButtonHeader
        {
            get { return "Rating Distribution"; }
        }

        public override string MenuName
        {
            get { return "RatingDC"; }
        }

        public override C1.Win.C1Chart.FormatEnum AnnoFormat
        {
            get { return C1.Win.C1Chart.FormatEnum.NoFormat; }
        }

        public override string AnnoFormatString
        {
            get { return ""; }
        }

        public override bool HasTotals
        {
            get;
            set;
        }

        public override List<string> GridCaption
        {
            get;
            set;
        }

        public override string YaxisCompareLabel
        {
            get { return "Rating Distribution"; }
        }

        public override string TotalsChartTooltip
        {
            // Totals and by-year comparison are not defined for this chart. HasTotals is false, so
            // callers are expected not to read these members.
            get { throw new NotImplementedException("This ChartData doesn't have a valid totals definition."); }
        }

        public override string CompareByYearHeaderText
        {
            get { throw new NotImplementedException("This ChartData doesn't have a valid byyear definition."); }
        }

        public override string CompareByYearToolTipText
        {
            get { throw new NotImplementedException("This ChartData doesn't have a valid byyear definition."); }
        }

        public override string CompareTotalsHeaderText
        {
            get { throw new NotImplementedException("This ChartData doesn't have a valid totals definition."); }
        }

        public override decimal[] YCompareFormChartData
        {
            get { throw new NotImplementedException("This ChartData doesn't have a valid YCompareFormChartData"); }
        }

        /// <summary>
        /// Constructor that takes parameters for Labels, ranges and a StrategyDataManager to protect against Strategy being locked/in use.
        /// </summary>
        /// <param name="labels"></param>
        /// <param name="ranges"></param>
        /// <param name="sdm"></param>
        public ChartDataRatingDC(List<string> labels, List<List<int>> ranges, StrategyDataManager sdm, SubtypeLimiter limiter)
            : this(labels, ranges, sdm.Strategy, limiter)
        {
            // This is set after the chained constructor has already parsed, so parsing does not
            // depend on StrategyDataManager.
            StrategyDataManager = sdm;
        }

        /// <summary>
        /// Default constructor that takes same params as the SDM version, but does not set _StrategyDataManager
        /// </summary>
        public ChartDataRatingDC(List<string> labels, List<List<int>> ranges, VELVATEC.Roadsoft.Road.OM.Strategy.Strategy strat, SubtypeLimiter limiter)
        {

            //the limiter class instructs us to sum the lane miles of certain subtypes that actually appear in the filtered strategy, as stored in 
            //indices[]. If limiter.LimitToSubtype is false, then we sum all lane miles. If true, we limit lane miles to just those whose subtype
            //attribute equals limiter.SelectedSubtype
            LimitToSubtype = limiter;
            _Strategy = strat;
            // hardcoded PoorColor, FairColor, and GoodColor first
            // colors for distribution of ratings follow those in all other charts
            List<Color> distinctColors = new List<Color>();
            distinctColors.Add(SharedUtils.PoorColor);
            distinctColors.Add(SharedUtils.FairColor);
            distinctColors.Add(SharedUtils.GoodColor);
            // Three fixed colors come first, followed by one blended color per label. At i = 0 the
            // blend is pure Vermillion, and it moves toward Blue as i rises without reaching it.
            // The list therefore holds labels.Count + 3 colors.
            for (int i = 0; i < labels.Count; i++)
            {
                //Go between Blue and Vermillion, effectively by adding a mix
                int j = labels.Count - i;
                distinctColors.Add(Color.FromArgb(
                    (_Blue.R * i + _Vermillion.R * j) / (i + j),
                    (_Blue.G * i + _Vermillion.G * j) / (i + j),
                    (_Blue.B * i + _Vermillion.B * j) / (i + j)));
            }


            _PercentLaneMilesPerPASER = new List<List<decimal>>(labels.Count);
            _LaneMilesPerPaser = new List<List<decimal>>(labels.Count);
            for (int i = 0; i < labels.Count; i++)
            {
                _PercentLaneMilesPerPASER.Add(new List<decimal>());
                _LaneMilesPerPaser.Add(new List<decimal>());
            }
            _Years = new List<int>();

            _PaserLabels = labels;
            _BarColors = distinctColors;
            _IsPercentage = true;
            _XaxisLabel = "Year";
            _YaxisLabel = "Rating";
            _ChartType = Chart2DTypeEnum.Bar;
            _Ranges = ranges;

            HasTotals = false;

            GridCaption = new List<string>();
            GridCaption.AddRange(new string[] { "", "", "" });
            // Labels are added in reverse so the caption order matches the table rows, which
            // ToDataTable also writes from the last label to the first. The three blank entries
            // line up with the three spacer rows.
            for (int i = DataLabels.Count - 1; i >= 0; i--)
            {
                GridCaption.Add(DataLabels[i]);
            }

            // This must follow the assignments of _PaserLabels, _Ranges, _Strategy and
            // LimitToSubtype, since parsing reads all of them.
            ParseChartData(); // this uses _PaserLabels and _Years.

            _HasSubcolumn = true;
            SubHeaderText = new List<string>();
            SubHeaderText.Add("Lanemiles");
            SubHeaderText.Add("Percent");
        }


        /// <summary>
        /// Takes the strategy, parses the StateMatrix into lists with PASER ratings and LaneMiles. The lane miles per
        /// range are then passed to `add` to populate the ChartData with values.
        /// </summary>
        public override void ParseChartData()
        {
            VELVATEC.Roadsoft.Road.OM.Strategy.Strategy strat = _Strategy;
            List<decimal> laneMiles;
            // Each label names one range, and the percent lists are sized by the label count. A
            // mismatch would leave categories unfilled or overrun the lists.
            if (_PaserLabels.Count != _Ranges.Count)
            {
                throw new Exception("Count of Labels (" + _PaserLabels.Count.ToString() + ") and Ranges (" + _Ranges.Count.ToString() + ") must be the same.");
            }

            //takes each state and creates a list of PASER ratings and Lanemiles. This then creates a PercentLaneMiles list, which is given to `add`
            Dictionary<Int32, List<Summary>> ssm = strat.StateMatrix;
            // Clearing here lets ParseChartData be called again without doubling the years or the
            // values.
            _Years.Clear(); // The year value is used in `add` and must be cleared before it gets `add`ed again.
            for (int i = 0; i < _PercentLaneMilesPerPASER.Count; i++)
            {
                _PercentLaneMilesPerPASER[i].Clear();
                _LaneMilesPerPaser[i].Clear();
            }
            for (Int32 i = strat.BaseYear; i < strat.BaseYear + strat.Years; i++)
            {//i is year value
                laneMiles = new List<decimal>();
                if (i == strat.BaseYear)
                {
                    //create initial row as a copy of the original calculations (orig_/Pre-treatment)
                    for (int j = 0; j < _Ranges.Count; j++)
                    {
                        // The base year is handled twice. This first pass sums the pre-treatment
                        // matrix and is added under BaseYear - 1. The pass below then sums the
                        // treated matrix under BaseYear itself. With BaseYear 2020 and Years 5,
                        // the chart therefore holds six columns, 19 through 24.
                        laneMiles.Add(strat.StateMatrix_preTreatment[i].Where(summary =>
                        {
                            //this function selects all summaries for a year and foreach range. This summary is true
                            //if it contains the rating within the range 
                            if (_Ranges[j].Contains(summary.Rating))
                            {
                                // && binds tighter than ||. When limiting is off, every subtype
                                // passes; when it is on, only SelectedSubtype passes. Either way,
                                // the summary counts only if its subtype is marked Use.
                                if (LimitToSubtype.LimitToSubtype && summary.SubTypeID == LimitToSubtype.SelectedSubtype || !LimitToSubtype.LimitToSubtype)
                                {
                                    // FirstOrDefault returns null when no subtype has this ID.
                                    // Reading .Use would then throw, so every SubTypeID in the
                                    // matrix must appear in strat.SubTypes.
                                    return strat.SubTypes.FirstOrDefault(x => x.ID == summary.SubTypeID).Use;
                                }
                            }
                            return false;
                        }).Sum(summary => summary.LaneMiles));
                    }
                    //!!this Add is not in the same place as the normal Add below!!
                    //this is necessary to insert the Initial Year column in front of the strategy's natural time range.
                    DateTime initialYear = new DateTime((i - 1), 1, 1);
                    // This must run before the loop below adds the base year, because Add appends
                    // in order. Running it later would move the "Initial" column out of the first
                    // position.
                    Add(initialYear, laneMiles);
                    // A fresh list is required because Add keeps only the values and not the list
                    // itself. Reusing the old list would append base-year sums after the
                    // pre-treatment ones, and Add reads by index.
                    laneMiles = new List<decimal>();
                }
                //this allows the pre-treatment copy to be added first as the year before the base year. 
                for (int j = 0; j < _Ranges.Count; j++)
                {
                    //basically just returns the sum of all LaneMiles for a given year where summary.Rating
                    //is contained in the current range
                    laneMiles.Add(ssm[i].Where(summary =>
                    {
                        //this function selects all summaries for a year and foreach range. This summary is true
                        //if it contains the rating within the range 
                        if (_Ranges[j].Contains(summary.Rating))
                        {
                            if (LimitToSubtype.LimitToSubtype && summary.SubTypeID == LimitToSubtype.SelectedSubtype || !LimitToSubtype.LimitToSubtype)
                            {
                                return strat.SubTypes.FirstOrDefault(x => x.ID == summary.SubTypeID).Use;
                            }
                        }
                        return false;
                    }).Sum(summary => summary.LaneMiles));
                }
                DateTime year = new DateTime(i, 1, 1);
                Add(year, laneMiles);
            }
        }

        /// <summary>
        /// Passes the values to the Chart datapoints. Calculates the percentages as part of passing those values
        /// so that a chart can be stacked to show the percentage that each category is of the whole.
        /// </summary>
        /// <param name="year"></param>
        /// <param name="laneMiles"></param>
        public void Add(DateTime year, List<decimal> laneMiles)
        {
            // Keeps only the last two digits of the year, so 2024 becomes 24. The tooltip, the
            // comparison header and the table columns put "20" back in front, which assumes every
            // year falls between 2000 and 2099.
            _Years.Add(year.Year % 100);
            decimal total = laneMiles.Sum();
            // The index runs over the label count, so laneMiles needs at least that many entries.
            // ParseChartData guarantees this by adding one sum per range and checking that there
            // are as many labels as ranges.
            for (int i = 0; i < _PercentLaneMilesPerPASER.Count; i++)
            {
                // When a year has no lane miles in any range, every category gets 0 so that no
                // division by zero occurs. The stacked bar for that year is then empty.
                if (total > 0)
                {
                    // Each category becomes a share of that year's total, rounded to two places.
                    // For example, lane miles of 30, 50 and 20 give 30.00, 50.00 and 20.00.
                    // Because of the rounding, the shares can sum to slightly more or less than
                    // 100.
                    _PercentLaneMilesPerPASER[i].Add(Math.Round(laneMiles[i] * 100 / total, 2));
                }
                else
                {
                    _PercentLaneMilesPerPASER[i].Add(0);
                }
                // The raw sums are kept in parallel with the percentages, using the same index.
                // This lets the table show both values per year.
                _LaneMilesPerPaser[i].Add(laneMiles[i]);
            }
        }
        /// <summary>
        /// This overrides the Chart types base class so that every year has a unique category of data.
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public override decimal[] YChartData(int index)
        {
            return _PercentLaneMilesPerPASER[index].ToArray();
        }

        /// <summary>
        /// The tooltip for the bar charts.
        /// </summary>
        /// <param name="label"></param>
        /// <returns></returns>
        public override string ToolTipString(string label)
        {
            return "{#YVAL}% of roads in" + Environment.NewLine + "20{#XVAL} will be rated" + Environment.NewLine + label + ".";
        }

        public string CompareYearlyToolTipText(int label)
        {
            return "{#YVAL}% of ratings will be " + Environment.NewLine + DataLabels[label] + " for this strategy.";
        }

        public C1Chart ToYearlyComparisonChart(List<StrategyCompareChartData> data, C1.Win.C1Chart.C1Chart c1Chart, int index)
        {
            c1Chart.Name = ToString();
            c1Chart.Size = new Size(Width, Height); //sets the size of the chart
            c1Chart.ChartGroups[0].ChartData.SeriesList.Clear();
            if (ChartType == Chart2DTypeEnum.Bar)
            {
                // The |= operator can turn stacking on but never off. Because IsStackedBarChart is
                // always true, a bar chart always ends up stacked.
                c1Chart.ChartGroups[0].Stacked |= IsStackedBarChart;
                c1Chart.ChartGroups[0].Is100Percent = _IsPercentage;

            }

            for (int i = 0; i < _PercentLaneMilesPerPASER.Count; i++)
            {
                ChartDataSeries crazy = c1Chart.ChartGroups[0].ChartData.SeriesList.AddNewSeries();
                switch (CompareChartType)
                {
                    case Chart2DTypeEnum.XYPlot:
                        crazy.LineStyle.Color = BarColor[i];
                        crazy.SymbolStyle.Color = BarColor[i];
                        break;
                    case Chart2DTypeEnum.Bar:
                        crazy.LineStyle.Color = BarColor[i];
                        break;
                }

                List<string> listStratNames = new List<string>();
                List<decimal> listStratVals = new List<decimal>();
                //makes a list of strategy names and the corresponding value at a given year
                foreach (StrategyCompareChartData scChartData in data)
                {
                    listStratNames.Add(scChartData.CompareName);
                    // Every entry in data must be a ChartDataRatingDC with at least as many
                    // categories as this chart and a year at position index. Otherwise the cast
                    // produces null, or the indexing throws.
                    listStratVals.Add((scChartData as ChartDataRatingDC)._PercentLaneMilesPerPASER[i][index]);
                }
                crazy.X.CopyDataIn(listStratNames.ToArray());
                crazy.Y.CopyDataIn(listStratVals.ToArray());
                crazy.TooltipText = CompareYearlyToolTipText(i);
            }

            for (int i = 0; i < data.Count; i++)
            {
                // CompareColorList needs at least as many entries as there are strategies being
                // compared.
                data[i].CompareColor = CompareColorList[i];
            }
            c1Chart.ChartGroups[0].ChartType = ChartType;


            // The Y axis starts at the lowest YaxisMinimum among the compared strategies, so that
            // all of their bars fit.
            c1Chart.ChartArea.AxisY.Min = data.Select(chart => (chart as StrategyCompareChartData).YaxisMinimum).Min();
            c1Chart.ChartArea.AxisY.AutoMax = true;
            c1Chart.Legend.Compass = CompassEnum.North;
            c1Chart.Legend.Visible = false;
            c1Chart.ChartArea.AxisX.Text = "";
            //don't allow labels to overlap
            c1Chart.ChartArea.AxisX.NoAnnoOverlap = true;
            c1Chart.ChartArea.AxisY.Text = YaxisCompareLabel;
            c1Chart.ChartArea.AxisY.AnnoFormat = AnnoFormat;
            c1Chart.ChartArea.AxisY.AnnoFormatString = AnnoFormatString;
            c1Chart.Header.Text = "Year 20" + XChartData[index].ToString();
            c1Chart.Header.Visible = true;
            c1Chart.ChartArea.AxisY.TickGauge = 3;

            c1Chart.ChartArea.PlotArea.GradientStyle = GradientStyleEnum.Center;


            c1Chart.ToolTip.Enabled = true;
            c1Chart.ToolTip.PlotElement = PlotElementEnum.Element;

            // Is100Percent is set again at the end, after the chart type has been reassigned, so
            // the percentage scaling stays in effect.
            c1Chart.ChartGroups[0].Is100Percent = _IsPercentage;

            return c1Chart;
        }

        /// <summary>
        /// Merges the lane miles and percent tables of this chart into one table.
        /// </summary>
        /// <returns></returns>
        public override DataTable ToDataTable()
        {
            DataTable dt = ToDataTable(true);
            DataTable dt2 = ToDataTable(false);
            List<DataTable> toMerge = new List<DataTable>();
            toMerge.Add(dt);
            toMerge.Add(dt2);

            return RowAligned_MergeDataTables(toMerge);
        }

        private DataTable ToDataTable(bool laneMiles)
        {

            DataTable dt = new DataTable();
            foreach (int year in XChartData)
            {
                // The pre-treatment column carries BaseYear - 1. Here a two-digit year is mapped
                // back to four digits, so with BaseYear 2020 the value 19 becomes 2019 and that
                // column is captioned "Initial".
                if (year + 2000 == this.Strategy.BaseYear - 1)
                {
                    dt.Columns.Add("Initial");
                }
                else
                {
                    dt.Columns.Add("20" + year.ToString());
                }
            }

            // These three blank rows leave space for the legend and labels, and they match the
            // three blank GridCaption entries.
            dt.Rows.Add(dt.NewRow());
            dt.Rows.Add(dt.NewRow()); //empty space for legend/labels 
            dt.Rows.Add(dt.NewRow());

            //vv Add in labels vv
            for (int y = DataLabels.Count - 1; y >= 0; y--)
            {
                DataRow row = dt.NewRow();
                for (int x = 0; x < XChartData.Length; x++)
                {
                    if (laneMiles)
                    {
                        // Rows follow the reversed label order, and columns are indexed by their
                        // position in the year list. Both lists must therefore be the same length
                        // as _Years.
                        row[x] = _LaneMilesPerPaser[y][x].ToString();
                    }
                    else
                    {
                        row[x] = _PercentLaneMilesPerPASER[y][x].ToString();
                    }
                }
                dt.Rows.Add(row);
            }

            // The strategy ID is included so that tables from different strategies can be told
            // apart once they are merged.
            dt.TableName = _Strategy.StrategyID.ToString() + (laneMiles ? " Lane Miles" : " Percent");

            return dt;
        }

        /// <summary>
        /// Used to merge multiple charts into one single datatable, side by side
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public override DataTable MergeDataTables(List<StrategyCompareChartData> data)
        {
            List<DataTable> dataTableLaneMiles = new List<DataTable>();
            List<DataTable> dataTablePercent = new List<DataTable>();

            //set up for RowAligned_MergeDataTables just below
            foreach (StrategyCompareChartData chart in data)
            {
                dataTableLaneMiles.Add((chart as ChartDataRatingDC).ToDataTable(true));
                dataTablePercent.Add((chart as ChartDataRatingDC).ToDataTable(false));
            }

            // Lane-mile tables for all strategies are placed side by side first, then the percent
            // tables, and the two blocks are then joined row by row.
            return RowAligned_MergeDataTables(new List<DataTable>()
            {
                RowAligned_MergeDataTables(dataTableLaneMiles),
                RowAligned_MergeDataTables(dataTablePercent)
            }.ToList());
        }
    }
}
