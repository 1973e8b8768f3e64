/*
 * Builds stacked yearly bar-chart data from a planner. For each plan year it totals either project
 * lane miles or lane miles times cost per lane mile for each of three treatment classes, and
 * exposes the totals as three parallel series. The constructor sets the axis labels, colours and
 * grid captions, then runs ParseChartData, so the series are filled as soon as the object exists.
 * Calling ParseChartData again rebuilds them from the current planner. Index 0, 1 and 2 mean
 * preventative maintenance, rehabilitation and reconstruction in YChartData, DataLabels and
 * BarColor alike.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using C1.Win.C1Chart;
using VELVATEC.Roadsoft.Road.OM;
using VELVATEC.Roadsoft.Road.OM.Strategy;

namespace VELVATEC.Roadsoft.Road
{

    /// <summary>
    /// ChartData class for the planner. Takes a plan and returns a yearly bar chart of cost or lane miles per treatment type.
    /// </summary>
    public class ChartDataToMP_Planner : StrategyChartData, IStrategyBarChart
    {

        #region Member Variables

        /// <summary>
        /// Holds one entry per plan year, in ascending order; this is the X series, and every Y
        /// list must have the same length.
        /// </summary>
        List<int> _Years;

        public Color _BarColor;

        private Planner _Planner;
        private PlannerDataManager _PlannerDataManager;

        private List<decimal> _PreventativeMaintenance;
        private List<decimal> _Reconstruction;
        private List<decimal> _Rehabilitation;
        /// <summary>
        /// Holds the per-year sum of the three treatment totals, in the same units as they are
        /// (lane miles or cost).
        /// </summary>
        private List<decimal> _TotalMiles;

        /// <summary>
        /// The Y-axis label passed in is compared with LANEMILES; a match makes ParseChartData sum
        /// lane miles, and any other label gives cost.
        /// </summary>
        public const string COST = "Cost";
        public const string LANEMILES = "Lane Miles";

        #endregion


        #region Constructors

        /// <summary>
        /// Constructs the planner chart data from a planner data manager.
        /// </summary>
        public ChartDataToMP_Planner(PlannerDataManager pdm, string yAxisLabel) : this(pdm.Planner, yAxisLabel)
        {
            // This is assigned only after the chained constructor has already parsed the data, so
            // ParseChartData cannot depend on it during construction.
            _PlannerDataManager = pdm;
        }

        /// <summary>
        /// Field initializers run before the constructor body, so these labels are already set when
        /// GridCaption is built from DataLabels.
        /// </summary>
        public string _PMLabel = "PrevM";
        public string _RHLabel = "Rehab";
        public string _RCLabel = "Recon";

        public ChartDataToMP_Planner(Planner planner, string yAxisLabel)
        {
            _Planner = planner;
            _Years = new List<int>();

            _ChartType = Chart2DTypeEnum.Bar;
            _XaxisLabel = "Year";
            _YaxisLabel = yAxisLabel;

            _BarColor = _Blue;

            _PreventativeMaintenance = new List<decimal>();
            _Reconstruction = new List<decimal>();
            _Rehabilitation = new List<decimal>();
            _TotalMiles = new List<decimal>();

            _PMColor = _Yellow;
            _RHColor = _Blue;
            _RCColor = _Vermillion;

            GridCaption = new List<string>();
            // Caption positions matter: entries 2 to 4 line up with the three series labels, and
            // the blank entries pad the other rows.
            GridCaption.AddRange(new string[] { "", "", 
                DataLabels[0] + ":", DataLabels[1] + ":", DataLabels[2] + ":","", "Totals:" });

            
            ParseChartData();
            
        }

        #endregion

        #region Methods to parse the input calculations into a format that's usable by the C1 Chart control.

        public override void ParseChartData()
        {
            Planner planner = _Planner;
            // Every list is cleared first, so a repeated call replaces the series rather than
            // appending to them.
            _Years.Clear();
            _PreventativeMaintenance.Clear();
            _Reconstruction.Clear();
            _Rehabilitation.Clear();
            _TotalMiles.Clear();
            // Covers Years consecutive years from BaseYear; BaseYear B with Years 3 gives B, B+1
            // and B+2.
            for (int year = planner.BaseYear; year < planner.BaseYear + planner.Years; year++)
            {
                decimal mult = (decimal)planner.Strategy.InflationMultiplier[year - planner.BaseYear + 1];
                decimal pmCost = 0;
                decimal rcCost = 0;
                decimal rhCost = 0;
                List<Planner.Project> projects = planner.Projects.Where(p => p.Year == year).ToList();
                foreach (Planner.Project project in projects)
                {
                    // Single throws unless exactly one subtype matches, and the treatment lookup
                    // likewise needs exactly one match on both treatment ID and subtype ID.
                    var subType = planner.Strategy.SubTypes.Where(s => s.ID ==
                        project.SubTypeID).Single();
                    var treatment = planner.Strategy.Treatments.Where(t => t.TreatmentID ==
                        project.TreatmentID && t.SubTypeID == project.SubTypeID).Single();

                    decimal cost = 0.0m;

                    // For example, a project with 4.5 lane miles adds 4.5 in lane-mile mode; in
                    // cost mode at 20,000 per lane mile it adds 90,000.
                    if (_YaxisLabel == LANEMILES)
                        cost = project.Segments.Sum(seg => seg.LaneMiles);
                    else
                        cost = PlannerDataManager.CostperLaneMile(planner, project) * project.Segments.Sum(seg => seg.LaneMiles);

                    switch ((TreatmentType)treatment.TypeCode)
                    {
                        case TreatmentType.Preventative:
                            pmCost += cost;
                            break;
                        case TreatmentType.Rehabilitation:
                            rhCost += cost;
                            break;
                        case TreatmentType.Reconstruction:
                            rcCost += cost;
                            break;
                        // Treatment types other than these three are left out of every total.
                        default:
                            break;
                    }
                }
                // A year with no projects still adds zeros, which keeps every list aligned with
                // the X series.
                _Years.Add(year);
                _PreventativeMaintenance.Add(pmCost);
                _Reconstruction.Add(rcCost);
                _Rehabilitation.Add(rhCost);
                _TotalMiles.Add(pmCost + rcCost + rhCost);
            }
        }


        /// <summary>
        /// Returns a new array built from the list; any index outside 0 to 2 yields null, matching
        /// YCount of 3.
        /// </summary>
        public override decimal[] YChartData(int i)
        {
            switch (i)
            {
                case 0:
                    return _PreventativeMaintenance.ToArray();
                case 1:
                    return _Rehabilitation.ToArray();
                case 2:
                    return _Reconstruction.ToArray();
                default:
                    return null;
            }
        }

        public bool IsStackedBarChart { get { return true; } }
        /// <summary>
        /// A new list is built on each call, in the same order as the series and labels.
        /// </summary>
        public List<Color> BarColor
        {
            get
            {
                return new List<Color>() { _PMColor, _RHColor, _RCColor };
            }

        }

        public List<string> GridCaption { get; set; }

        public override int YCount
        {
            get { return 3; }
        }

        public Color _PMColor;
        public Color _RHColor;
        public Color _RCColor;

        public override List<string> DataLabels
        {
            get
            {
                return new List<string>() { _PMLabel, _RHLabel, _RCLabel };
            }
        }

        public override int[] XChartData
        {
            get { return _Years.ToArray(); }
        }

        public override string ButtonHeader
        {
            get { return ""; }
        }

        public override string MenuName
        {
            get
            {
                if (XaxisLabel == LANEMILES)
                    return "LaneMiles";
                return COST;
            }
        }

        public override string AnnoFormatString
        {
            get { return ""; }
        }

        public override C1.Win.C1Chart.FormatEnum AnnoFormat
        {
            get { return C1.Win.C1Chart.FormatEnum.NumericScientific; }
        }

        public override string ToolTipString(string label)
        {

            return "";
        }

        #endregion
    }
}
