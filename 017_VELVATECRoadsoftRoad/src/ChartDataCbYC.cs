using System;
using System.Collections.Generic;
using System.Linq;
using VELVATEC.Roadsoft.Road.OM.Strategy;

namespace VELVATEC.Roadsoft.Road
{
    /// <summary>
    /// Container for Cost By Year Charting
    /// </summary>
    public class ChartDataCbYC : StrategyCompareChartData, IStrategyBarChart
    {
        #region Class Members
        /// <summary>
        /// These five lists run in parallel: index i of each refers to the same year, in the order
        /// ParseChartData adds them. Add is the only method that appends, so it keeps them the same
        /// length.
        /// </summary>
        List<decimal> _CostForPreventativeMaintenance;
        List<decimal> _CostForReconstruction;
        List<decimal> _CostForRehabilitation;
        List<decimal> _TotalCost;
        List<int> _Years;
        public System.Drawing.Color _PMColor;
        public System.Drawing.Color _RCColor;
        public System.Drawing.Color _RHColor;
        public string _PMLabel = "PrevM";
        public string _RCLabel = "Recon";
        public string _RHLabel = "Rehab";
        #endregion

        #region Overload Properties
        public override int[] XChartData 
        {
            get
            {
                // Years are stored as year % 100, so 2024 appears here as 24. Tooltips and
                // ToDataTable put "20" in front to show the full year.
                return _Years.ToArray();
            }
        }

        public override List<string> DataLabels
        {
            get
            {
                // The order PM, RH, RC must match YChartData indices 0, 1, 2 and the first three
                // BarColor entries.
                return new List<string>() { _PMLabel, _RHLabel, _RCLabel};
            }
        }

        /// <summary>
        /// Number of lines in the chart
        /// </summary>
        public override int YCount
        {
            get
            {
                return 3;//since grouped bar there is three number per year
            }
        }

        public bool IsStackedBarChart
        {
            get
            {
                return true;
            }
        }


        /// <summary>
        /// List of colours for the bars in the bar chart, one per cost series.
        /// </summary>
        public List<System.Drawing.Color> BarColor
        {
            get
            {
                   // The first three entries follow the DataLabels order.
                   return new List<System.Drawing.Color>() {_PMColor, _RHColor, _RCColor, _ReddishPurple};
            }
        }
        /// <summary>
        /// Get the button header.
        /// </summary>
        public override string ButtonHeader
        {
            get
            {
                return "Cost by Year";
            }
        }

        /// <summary>
        /// Internal name of the menu and file.
        /// </summary>
        public override string MenuName
        {
            get
            {
                return "CbYC";
            }
        }

        /// <summary>
        /// Total costs for each compare strategy.
        /// </summary>
        public override decimal[] YCompareFormChartData
        {
            get
            {
                return _TotalCost.ToArray();
            }
        }

        /// <summary>
        /// The text that appears when your hover over annotation spline on the compare by year chart.
        /// </summary>
        public override string CompareByYearToolTipText
        {
            get
            {
                // {#XVAL} is the two-digit year from XChartData, so the "20" prefix turns 24 into
                // 2024.
                return "Cost for the year 20{#XVAL}" + System.Environment.NewLine
                        + "on strategy " + this.CompareName + " will" + System.Environment.NewLine
                        + "be {#YVAL:c2}";
            }
        }

        /// <summary>
        /// Tooltip for the annotation points in the totals chart.
        /// </summary>
        public override string TotalsChartTooltip
        {
            get
            {
                return "Total cost for strategy " + this.CompareName + System.Environment.NewLine
                       + "was {#YVAL:c2}";
            }
        }

        /// <summary>
        /// What name will be put at the Y axis of the compare by year chart
        /// </summary>
        public override string YaxisCompareLabel
        {
            get
            {
                return "Cost in Dollars";
            }
        }

        /// <summary>
        /// Cost by year will display annotations in the general numeric format.
        /// </summary>
        public override C1.Win.C1Chart.FormatEnum AnnoFormat
        {
            get
            {
                return C1.Win.C1Chart.FormatEnum.NumericGeneral;
            }
        }

        /// <summary>
        /// The string format for the annotation point of the compare by year chart. Used if AnnoFormat is Number
        /// </summary>

        public override string AnnoFormatString
        {
            get
            {
                return "$#,0";//currency format
            }
        }

        /// <summary>
        /// Text that will be put on the header of the compare by year form.
        /// </summary>
        public override string CompareByYearHeaderText
        {
            get
            {
                return "Cost by Year Comparison";
            }
        }

        /// <summary>
        /// Text that will be put on the header of the compare totals form.
        /// </summary>
        public override string CompareTotalsHeaderText
        {
            get
            {
                return "Strategy Totals";
            }
        }

        /// <summary>
        /// A string list of uitems that will be put in the StrategyChartForm.
        /// </summary>
        public override List<string> GridCaption
        {
            get;
            set;
        }

        /// <summary>
        /// For this chart, this is true. 
        /// </summary>
        public override bool HasTotals
        {
            get;
            set;
        }
        #endregion

        #region Constructor(s)
        /// <summary>
        /// Container for Cost By Year Charting
        /// </summary>
        /// <param name="sdm">The originating strategy data manager</param>
        /// <param name="limiter">Limiter subtype</param>
        public ChartDataCbYC(StrategyDataManager sdm, StrategyChartData.SubtypeLimiter limiter) : this(sdm.Strategy, limiter)
        {
            
            // The chained constructor has already called ParseChartData, so that parse ran before
            // StrategyDataManager was assigned.
            this.StrategyDataManager = sdm;
        }

        public ChartDataCbYC(OM.Strategy.Strategy strat, StrategyChartData.SubtypeLimiter limiter)
        //Using Strategy Object
        {
            // ParseChartData reads LimitToSubtype, _Strategy and the lists, so these must be set
            // before the call at the end of the constructor.
            this.LimitToSubtype = limiter;
            this._Strategy = strat;

            this._CostForPreventativeMaintenance = new List<decimal>();
            this._CostForReconstruction = new List<decimal>();
            this._CostForRehabilitation = new List<decimal>();

            this._TotalCost = new List<decimal>();
            this._Years = new List<int>();

            this._XaxisLabel = "Year";
            this._YaxisLabel = "Cost";

            this._ChartType = C1.Win.C1Chart.Chart2DTypeEnum.Bar;
            this._CompareChartType = C1.Win.C1Chart.Chart2DTypeEnum.Bar;

            this._PMColor = _Yellow;
            this._RHColor = _Blue;
            this._RCColor = _Vermillion;

            this.HasTotals = true;
            

            GridCaption = new List<string>();
            // The seven entries line up with the rows of ToDataTable: two blank rows, PM, RH, RC,
            // one blank row, then totals. DataLabels reads the label fields, which are already set
            // by their field initializers.
            GridCaption.AddRange(new string[] { "", "", DataLabels[0] + ":",DataLabels[1] + ":", DataLabels[2] + ":", "", "Totals:" });

            ParseChartData();
        }
        #endregion

        #region Functions
        /// <summary>
        /// Parses the strategy's plans into yearly costs per treatment type.
        /// </summary>
        public override void ParseChartData()
        {
            OM.Strategy.Strategy strat = this._Strategy;

            // Clearing first lets ParseChartData run again without appending duplicate years.
            _Years.Clear();
            _CostForPreventativeMaintenance.Clear();
            _CostForReconstruction.Clear();
            _CostForRehabilitation.Clear();

            _TotalCost.Clear();

            // This produces one entry per calendar year from BaseYear through BaseYear + Years -
            // 1. If Years is zero or less, every list stays empty.
            for (int year = strat.BaseYear; year < strat.BaseYear + strat.Years; year++)
            {
                // Plan years are 1-based offsets from BaseYear. With BaseYear 2024, the year 2024
                // is index 1 and 2026 is index 3.
                int year_index = year - strat.BaseYear + 1;

                // Treatment type 3 goes to PM, 2 to RH and 1 to RC. When the limiter is on, only
                // the selected subtype counts. Subtypes whose Use is false never count. Each plan
                // adds CostPerLaneMile × Applied; for example, 1500 × 4 adds 6000.
                decimal costForPM = strat.Plans.Where(plan =>
                    plan.Year == year_index && plan.TreatmentType == 3
                    && (LimitToSubtype.LimitToSubtype == true && LimitToSubtype.SelectedSubtype == plan.SubTypeID || LimitToSubtype.LimitToSubtype == false)
                    && strat.SubTypes.FirstOrDefault(subtype => subtype.ID == plan.SubTypeID).Use == true).Sum(plan => Convert.ToDecimal(plan.CostPerLaneMile) * plan.Applied);

                decimal costForRH = strat.Plans.Where(plan =>
                    plan.Year == year_index && plan.TreatmentType == 2
                    && (LimitToSubtype.LimitToSubtype == true && LimitToSubtype.SelectedSubtype == plan.SubTypeID || LimitToSubtype.LimitToSubtype == false)
                    && strat.SubTypes.FirstOrDefault(subtype => subtype.ID == plan.SubTypeID).Use == true).Sum(plan => Convert.ToDecimal(plan.CostPerLaneMile) * plan.Applied);

                decimal costForRC = strat.Plans.Where(plan =>
                    plan.Year == year_index && plan.TreatmentType == 1
                    && (LimitToSubtype.LimitToSubtype == true && LimitToSubtype.SelectedSubtype == plan.SubTypeID || LimitToSubtype.LimitToSubtype == false)
                    && strat.SubTypes.FirstOrDefault(subtype => subtype.ID == plan.SubTypeID).Use == true).Sum(plan => Convert.ToDecimal(plan.CostPerLaneMile) * plan.Applied);


                DateTime dateYear = new DateTime(year, 1, 1);

                // The arguments follow Add's parameter order (PM, RC, RH), not the label order.
                this.Add(dateYear, costForPM, costForRC, costForRH);
            }
        }

        public void Add(DateTime year, decimal costForPM, decimal costForRC, decimal costForRH)
        {
            _Years.Add(year.Year % 100);
            _CostForPreventativeMaintenance.Add(Math.Round(costForPM, 2));
            _CostForReconstruction.Add(Math.Round(costForRC, 2));
            _CostForRehabilitation.Add(Math.Round(costForRH, 2));
            // The total is rounded from the unrounded sum, so it can differ from the sum of the
            // rounded parts. With 0.004 for each of the three types, each part rounds to 0.00 but
            // the total rounds to 0.01.
            _TotalCost.Add(Math.Round(costForPM + costForRC + costForRH, 2));
        }

        public override decimal[] YChartData(int i)
        {
            // Index 0 is PM, 1 is RH and 2 is RC, matching DataLabels. Any other index returns
            // null.
            switch (i)
            { 
                case 0/*CostForPreventativeMaintenance*/:
                    return _CostForPreventativeMaintenance.ToArray();
                case 1/*CostForRehabilitation*/:
                    return _CostForRehabilitation.ToArray();
                case 2 /*CostForReconstruction*/:
                    return _CostForReconstruction.ToArray();
                default:
                    return null;
            }
        }



        /// <summary>
        /// Get the tooltip of the annotation items that are showed on the Compare by year chart.
        /// </summary>
        /// <param name="label">Name of which series this annotation refer to</param>
        /// <returns>the annotation tooltip</returns>
        public override string ToolTipString(string label)
        {
            // This text is returned when the label matches none of the three series labels.
            String str = "ToolTipString Method";
            if (label == _PMLabel)
            {
                // {#XVAL} and {#YVAL} are placeholders that the chart fills in with the point's
                // two-digit year and its value.
                str = "Preventative Maintenance" + System.Environment.NewLine + "costs in 20{#XVAL}:" + System.Environment.NewLine + "${#YVAL}";
            }
            if (label == _RCLabel)
            {
                str = "Reconstruction" + System.Environment.NewLine + "costs in 20{#XVAL}:" + System.Environment.NewLine + "${#YVAL}";
            }
            if (label == _RHLabel)
            {
                str = "Rehabilitation" + System.Environment.NewLine + "costs in 20{#XVAL}:" + System.Environment.NewLine + "${#YVAL}";
            }

            return str;
        }

        /// <summary>
        /// Returns a datatable that contains this object's chart data. 
        /// </summary>
        /// <returns></returns>
        public override System.Data.DataTable ToDataTable()
        {
            System.Data.DataTable retVal = new System.Data.DataTable();

            //add columns to the datatable (one for each year)
            foreach (int year in XChartData)
            {
                // Column headers rebuild the full year, so 24 becomes "2024".
                retVal.Columns.Add("20" + year.ToString());
            }

            //set values for the rows
            System.Data.DataRow cleanRow = retVal.NewRow();
            System.Data.DataRow blackRow = retVal.NewRow();
            System.Data.DataRow yellowRow = retVal.NewRow();
            System.Data.DataRow totalsRow = retVal.NewRow();

            // The rows hold PM, RH and RC in that order, whatever the row names suggest. C0
            // formats as currency with no decimals in the current culture.
            for (int i = 0; i < XChartData.Length; i++)
            {
                cleanRow[i] = String.Format("{0:C0}", YChartData(0)[i]);
                blackRow[i] = String.Format("{0:C0}", YChartData(1)[i]);
                yellowRow[i] = String.Format("{0:C0}", YChartData(2)[i]);
                totalsRow[i] = String.Format("{0:C0}", YCompareFormChartData[i]);
            }

            //Add a blank row before the values to allow room for the chart.
            retVal.Rows.Add(retVal.NewRow());
            // The two blank rows match the two empty GridCaption entries ahead of the series
            // labels.
            retVal.Rows.Add(retVal.NewRow());

            //add the actual values to the datatable

            retVal.Rows.Add(cleanRow);
            retVal.Rows.Add(blackRow);
            retVal.Rows.Add(yellowRow);

            // This blank row matches the empty GridCaption entry before "Totals:".
            retVal.Rows.Add(retVal.NewRow());
            retVal.Rows.Add(totalsRow);

            retVal.TableName = this._Strategy.StrategyID + "";

            return retVal;
        }

        public override System.Data.DataTable MergeDataTables(List<StrategyCompareChartData> data)
        {
            return RowAligned_MergeDataTables(data);
        }
        #endregion
    }
}
