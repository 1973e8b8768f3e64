/*
 * Builds stacked bar-chart data for one strategy: the lane-miles treated each year, split into
 * preventative maintenance, rehabilitation and reconstruction. The constructor stores the strategy
 * and subtype limiter, fixes seven grid captions, then calls ParseChartData. ParseChartData sums
 * each year's applied plans per treatment type and hands them to Add, which fills parallel
 * per-year lists and a yearly total. The chart members read those lists, while ToDataTable lays
 * the same series out as a seven-row grid matching GridCaption, which MergeDataTables combines
 * across strategies.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using C1.Win.C1Chart;
using VELVATEC.Roadsoft.Road.OM.Strategy;

namespace VELVATEC.Roadsoft.Road
{
  public class ChartDataToMP : StrategyCompareChartData, IStrategyBarChart, IStrategyChartData
  {
    #region Private Members
    /// <summary>
    /// These lists run in parallel with _Years: entry k of each belongs to the same year.
    /// </summary>
    private List<decimal> _LaneMilesOfPreventativeMaintenance;
    private List<decimal> _LaneMilesOfReconstruction;
    private List<decimal> _LaneMilesOfRehabilitation;
    private List<decimal> _TotalMiles;
    private List<int> _Years;
    #endregion

    #region Public Members
    public Color _PMColor;
    public string _PMLabel = "PrevM"; //Preventative Maintenance
    public Color _RHColor;  //Rehab
    public string _RCLabel = "Recon"; //Reconstruction
    public Color _RCColor;
    public string _RHLabel = "Rehab";
    #endregion

    #region Methods

    /// <summary>
    /// The constructor sets this to true, because the Totals row and YCompareFormChartData supply
    /// per-year totals.
    /// </summary>
    public override bool HasTotals { get; set; }
    /// <see cref="StrategyCompareChartData.IsStackedBarChart"/>
    public bool IsStackedBarChart { get { return true; } }

    /// <see cref="StrategyCompareChartData.BarColor"/>
    public List<Color> BarColor { get { return new List<Color>() { _PMColor, _RHColor, _RCColor }; } }
    #endregion

    /// <summary>The default constructor for creating a new ChartDataToMP</summary>
    /// <param name="sdm">The strategy data manager whose strategy we're going to process into a ChartData object.</param>
    public ChartDataToMP(StrategyDataManager sdm, StrategyChartData.SubtypeLimiter limiter)
      : this(sdm.Strategy, limiter)
    {
      // Set after the chained constructor has already parsed, so parsing never depends on the data
      // manager.
      StrategyDataManager = sdm;
    }
    public ChartDataToMP(Strategy strat, StrategyChartData.SubtypeLimiter limiter)
    {
      // The limiter, strategy and lists must all be set before ParseChartData runs at the end of
      // this constructor, because it reads and fills them.
      LimitToSubtype = limiter;
      _Strategy = strat;
      _LaneMilesOfPreventativeMaintenance = new List<decimal>();
      _LaneMilesOfReconstruction = new List<decimal>();
      _LaneMilesOfRehabilitation = new List<decimal>();
      _TotalMiles = new List<decimal>();
      _Years = new List<int>();
      _XaxisLabel = "Year";
      _YaxisLabel = "Lane-Miles";
      _ChartType = Chart2DTypeEnum.Bar;
      _PMColor = _Yellow;
      _RHColor = _Blue;
      _RCColor = _Vermillion;
      HasTotals = true;
      GridCaption = new List<string>();
      // The seven captions line up with the seven rows ToDataTable adds: two blank rows, the three
      // treatment rows, a blank row and the totals row.
      GridCaption.AddRange(new string[] { "", "", (DataLabels[0] + ":"), (DataLabels[1] + ":"), (DataLabels[2] + ":"), "", "Totals:" }); //< NOTE: Hardcoded where each +";" is into DataLabels[0] = PM, DataLabels[1] = RH, DataLabels[2] = RC <- this order is important
      ParseChartData();
    }

    #region Repertoire Members/Methods
    /// <see cref="StrategyCompareChartData.YCount"/>
    public override int YCount { get { return 3; } }

    /// <see cref="StrategyCompareChartData.XChartData"/>
    public override int[] XChartData { get { return _Years.ToArray(); } }

    /// <see cref="StrategyCompareChartData.DataLabels"/>
    public override List<string> DataLabels { get { return new List<string>() { _PMLabel, _RHLabel, _RCLabel }; } }

    /// <see cref="StrategyCompareChartData.ButtonHeader"/>
    public override string ButtonHeader { get { return "Types of Maintenance Performed"; } }

    /// <see cref="StrategyCompareChartData.MenuName"/>
    public override string MenuName { get { return "ToMP"; } }

    public override string CompareByYearToolTipText { get { return "Total Maintenance for the year" + System.Environment.NewLine + "20{#XVAL} on strategy " + CompareName + System.Environment.NewLine + "will be {#YVAL} lane-miles"; } }
    public override string TotalsChartTooltip { get { return "Total cost for strategy " + CompareName + System.Environment.NewLine + "was {#YVAL}"; } }
    public override FormatEnum AnnoFormat { get { return FormatEnum.NumericGeneral; } }
    public override string AnnoFormatString { get { return "#,0"; } }
    public override string CompareTotalsHeaderText { get { return "Strategy Totals"; } }
    public override string CompareByYearHeaderText { get { return "Lane-miles Maintained per Year"; } }
    /// <summary>
    /// Also feeds the Totals row of ToDataTable.
    /// </summary>
    public override decimal[] YCompareFormChartData { get { return _TotalMiles.ToArray(); } }
    public override string YaxisCompareLabel { get { return "Maintenance in Lane-miles"; } }
    public override List<string> GridCaption { get; set; }
    #endregion

    /// <see cref="StrategyCompareChartData.ParseChartData"/>
    public override void ParseChartData()
    {
      int index;
      Strategy strat = _Strategy;
      // Clearing first lets ParseChartData run again without appending duplicate years.
      _Years.Clear();
      _LaneMilesOfPreventativeMaintenance.Clear();
      _LaneMilesOfReconstruction.Clear();
      _LaneMilesOfRehabilitation.Clear();
      _TotalMiles.Clear();

      decimal LmOfPM, LmOfRC, LmOfRH;
      for (int i = strat.BaseYear; i < (strat.BaseYear + strat.Years); i++)
      {
        // Plans store their year as a 1-based offset from the base year. For example, with a base
        // year of 2020, the year 2022 matches plans whose Year is 3.
        index = i - strat.BaseYear + 1;
        // Treatment type 3 is summed as preventative maintenance, 2 as rehabilitation and 1 as
        // reconstruction. Only plans whose subtype is marked Use are counted, further narrowed to
        // the selected subtype when limiting is on.
        LmOfPM = strat.Plans.Where(plan => plan.Year == index && plan.TreatmentType == 3 && ((LimitToSubtype.LimitToSubtype && LimitToSubtype.SelectedSubtype == plan.SubTypeID) || !LimitToSubtype.LimitToSubtype) && strat.SubTypes.FirstOrDefault(subtype => subtype.ID == plan.SubTypeID).Use).Sum(plan => Convert.ToDecimal(plan.Applied));
        LmOfRH = strat.Plans.Where(plan => plan.Year == index && plan.TreatmentType == 2 && ((LimitToSubtype.LimitToSubtype && LimitToSubtype.SelectedSubtype == plan.SubTypeID) || !LimitToSubtype.LimitToSubtype) && strat.SubTypes.FirstOrDefault(subtype => subtype.ID == plan.SubTypeID).Use).Sum(plan => Convert.ToDecimal(plan.Applied));
        LmOfRC = strat.Plans.Where(plan => plan.Year == index && plan.TreatmentType == 1 && ((LimitToSubtype.LimitToSubtype && LimitToSubtype.SelectedSubtype == plan.SubTypeID) || !LimitToSubtype.LimitToSubtype) && strat.SubTypes.FirstOrDefault(subtype => subtype.ID == plan.SubTypeID).Use).Sum(plan => Convert.ToDecimal(plan.Applied));
        // Only the year part of this date is used, by Add.
        DateTime year = new DateTime(i, 1, 1);
        Add(year, LmOfPM, LmOfRC, LmOfRH);
      }
    }

    public void Add(DateTime year, decimal LmOfPM, decimal LmOfRC, decimal LmOfRH)
    {
      // The year is kept as two digits (2031 becomes 31), and the tooltips and table headings put
      // "20" back in front.
      _Years.Add(year.Year % 100);
      _LaneMilesOfPreventativeMaintenance.Add(LmOfPM);
      _LaneMilesOfReconstruction.Add(LmOfRC);
      _LaneMilesOfRehabilitation.Add(LmOfRH);
      // The total is the sum of all three treatments for the year.
      _TotalMiles.Add(LmOfPM + LmOfRC + LmOfRH);
    }

    /// <see cref="StrategyCompareChartData.YChartData"/>
    public override decimal[] YChartData(int i)
    {
      // The index order is 0 preventative maintenance, 1 rehabilitation and 2 reconstruction,
      // matching DataLabels and BarColor. Any other index returns null.
      switch (i)
      {
        case 0: return _LaneMilesOfPreventativeMaintenance.ToArray();
        case 1: return _LaneMilesOfRehabilitation.ToArray();
        case 2: return _LaneMilesOfReconstruction.ToArray();
      }
      return null;
    }
    public override string ToolTipString(string label)
    {
      // This placeholder is returned when the label matches none of the three series labels.
      string returnString = "ToolTipString Method";

      if (label == _PMLabel)
        returnString = "{#YVAL} lane-miles of" + System.Environment.NewLine + "preventative maintenance" + System.Environment.NewLine + "performed in 20{#XVAL}";
      if (label == _RCLabel)
        returnString = "{#YVAL} lane-miles of" + System.Environment.NewLine + "reconstruction performed" + System.Environment.NewLine + "in 20{#XVAL}";
      if (label == _RHLabel)
        returnString = "{#YVAL} lane-miles of" + System.Environment.NewLine + "rehabilitation performed" + System.Environment.NewLine + "in 20{#XVAL}";

      return returnString;
    }
    /// <see cref="StrategyCompareChartData.ToDataTable"/>
    public override DataTable ToDataTable()
    {
      DataTable dt = new DataTable();

      foreach (int i in XChartData)
      {
        // There is one column per projected year, headed by the four-digit year rebuilt from the
        // two-digit value.
        dt.Columns.Add("20" + i.ToString());
      }

      DataRow PMrow = dt.NewRow();
      DataRow RCrow = dt.NewRow();
      DataRow RHrow = dt.NewRow();
      DataRow comprow = dt.NewRow();
      for (int i = 0; i < XChartData.Length; i++)
      {
        PMrow[i] = string.Format("{0:#,0.000}", YChartData(0)[i]);
        // RCrow is filled from YChartData(1), the rehabilitation series, and RHrow from
        // YChartData(2), the reconstruction series. This keeps the row order the same as the
        // captions.
        RCrow[i] = string.Format("{0:#,0.000}", YChartData(1)[i]);
        RHrow[i] = string.Format("{0:#,0.000}", YChartData(2)[i]);
        comprow[i] = string.Format("{0:#,0.000}", YCompareFormChartData[i]);
      }
      // These two blank rows line up with the two empty captions at the top of GridCaption.
      dt.Rows.Add(dt.NewRow());
      dt.Rows.Add(dt.NewRow());
      dt.Rows.Add(PMrow);
      dt.Rows.Add(RCrow);
      dt.Rows.Add(RHrow);
      dt.Rows.Add(dt.NewRow()); // Empty Row for formatting
      dt.Rows.Add(comprow);
      // The table is named after the strategy ID, which identifies each strategy's table when
      // several are merged.
      dt.TableName = _Strategy.StrategyID.ToString() ?? "";

      return dt;
    }
    /// <summary>
    /// Every strategy's table has the same seven rows, so they merge directly. Unlike the BRATETOR
    /// tables, which can cover different ranges, no padding rows are needed.
    /// </summary>
    public override DataTable MergeDataTables(List<StrategyCompareChartData> data) { return RowAligned_MergeDataTables(data); }
  }
}
