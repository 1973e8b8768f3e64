using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using C1.Win.C1Chart;
using VELVATEC.Roadsoft.Road.OM.Strategy;

namespace VELVATEC.Roadsoft.Road
{
  /// <summary>
  /// Chart data for average remaining service life per year, weighted by lane-miles. It can draw as
  /// a line, bar or XY plot, and it has no totals chart.
  /// </summary>
  public class ChartDataAvgBRATETOR : StrategyCompareChartData, IStrategyBarChart, IStrategyChartData, IStrategyXYPlotChart
  {
    #region Private Members
    private List<decimal> _AverageBRATETOR;
    private List<int> _Years;
    #endregion

    #region Public Members
    public Color _LineColor;
    public string _BRATETORLabel = "BRATETOR";
    public Color _DotColor;
    public Color _BarColor;
    #endregion

    #region Methods
    //When this ChartData is passed in an argument, this is the default constructor
    public ChartDataAvgBRATETOR(Chart2DTypeEnum chartChoice, StrategyDataManager sdm, StrategyChartData.SubtypeLimiter limiter)
      : this(chartChoice, sdm.Strategy, limiter)
    {
      StrategyDataManager = sdm;
    }
    public ChartDataAvgBRATETOR(Chart2DTypeEnum chartChoice, Strategy strat, StrategyChartData.SubtypeLimiter limiter)
    {
      LimitToSubtype = limiter;
      _Strategy = strat;
      _AverageBRATETOR = new List<decimal>();
      _Years = new List<int>();
      _ChartType = chartChoice;
      _CompareChartType = chartChoice;
      _XaxisLabel = "Year";
      _YaxisLabel = "BRATETOR";
      _LineColor = _Vermillion;
      _BarColor = _Blue;
      _DotColor = _Blue;
      HasTotals = false;
      ParseChartData();
    }
    #endregion

    /// <see cref="StrategyCompareChartData.ParseChartData"/>
    public override void ParseChartData()
    {
      // Rebuilds both lists from the strategy, so calling it again replaces the old points instead
      // of adding to them. YaxisMinimum starts at int.MaxValue so the first Add always lowers it.
      Strategy s = _Strategy;
      Dictionary<int, List<Summary>> stateMatrix = s.StateMatrix;
      _Years.Clear();
      _AverageBRATETOR.Clear();
      YaxisMinimum = int.MaxValue;

      // Covers BaseYear up to BaseYear + Years - 1. The base year also adds a point for the year
      // before, so the series has Years + 1 points.
      for (int i = s.BaseYear; i < s.BaseYear + s.Years; i++)
      {
        // The pre-treatment state of the base year is plotted one year early, at BaseYear - 1, so
        // the starting condition shows before any treatment. For example, base year 2020 gives a
        // first X value of 19.
        if (i == s.BaseYear)
        {
          // On the first iteration, we pull the initial states. 
          decimal initialWeightedBratetor = s.StateMatrix_preTreatment[i].Where(summary => (LimitToSubtype.LimitToSubtype && summary.SubTypeID == LimitToSubtype.SelectedSubtype) || !LimitToSubtype.LimitToSubtype).Sum(summary =>  summary.Bratetor * summary.LaneMiles);
          decimal initialLaneMiles = s.StateMatrix_preTreatment[i].Where(summary => (LimitToSubtype.LimitToSubtype && summary.SubTypeID == LimitToSubtype.SelectedSubtype) || !LimitToSubtype.LimitToSubtype).Sum(summary => summary.LaneMiles);
          decimal initialAverage;
          // A year with no lane-miles would divide by zero. The starting point plots as 0 in that
          // case.
          if (initialLaneMiles == 0)
            initialAverage = 0;
          else
            initialAverage = initialWeightedBratetor / initialLaneMiles;
          Add(i - 1, initialAverage);
        }
        decimal weightedBratetor = stateMatrix[i].Where(summary => (LimitToSubtype.LimitToSubtype && summary.SubTypeID == LimitToSubtype.SelectedSubtype) || !LimitToSubtype.LimitToSubtype).Sum(summary => summary.Bratetor * summary.LaneMiles);
        decimal laneMiles = stateMatrix[i].Where(summary => (LimitToSubtype.LimitToSubtype && summary.SubTypeID == LimitToSubtype.SelectedSubtype) || !LimitToSubtype.LimitToSubtype).Sum(summary => summary.LaneMiles);
        decimal average;
        // Later years with no lane-miles plot as -30 rather than 0. This also pulls YaxisMinimum
        // down to -33.
        if (laneMiles == 0)
          average = -30;
        else
          average = weightedBratetor / laneMiles;
        Add(i, average);
      }
    }

    /// <summary>Add a new avgBRATETOR data point to the cumulative list.</summary>
    /// <param name="year">The year the avgBRATETOR is reporting for.</param>
    /// <param name="avgBRATETOR">The avgBRATETOR for the given year</param>  
    public void Add(int year, decimal avgBRATETOR)
    {
      // Only the last two digits of the year are kept. Tooltips put "20" in front of {#XVAL}, so
      // the labels assume years from 2000 to 2099.
      _Years.Add(year % 100);
      _AverageBRATETOR.Add(avgBRATETOR);
      
      //YaxisMinimum is the lowest y axis value. We're going to do some math and see 
      //which is lower; the average value in our current array or YaxisMinimum.
      YaxisMinimum = (int)Math.Min(Math.Min(avgBRATETOR - Math.Abs(avgBRATETOR * 0.10M), avgBRATETOR - 2.0M), YaxisMinimum);
    }

    /// <see cref="StrategyCompareChartData.YChartData"/>
    public override decimal[] YChartData(int i)
    {
      // Only one series exists, so the index is ignored.
      return _AverageBRATETOR.ToArray();
    }

    public override string ToolTipString(string label)
    {
      return "BRATETOR will average {#YVAL}" + System.Environment.NewLine + "for the year 20{#XVAL}";
    }
    
    /// <see cref="StrategyCompareChartData.ToDataTable"/>
    public override DataTable ToDataTable()
    {
      Strategy strat = _Strategy;
      int max, min;
      // The BRATETOR range of the rows comes from the initial state vector only. Lane-miles at BRATETOR
      // values outside that range never get a row.
      if (!LimitToSubtype.LimitToSubtype)
      {
        max = strat.InitialStateVector.Select(isv => isv.Bratetor).Max();
        min = strat.InitialStateVector.Select(isv => isv.Bratetor).Min();
      }
      else
      {
        // When limited to a subtype, Max and Min throw if no initial state has that subtype.
        max = strat.InitialStateVector.Where(isv => isv.SubTypeID == LimitToSubtype.SelectedSubtype).Max(mx => mx.Bratetor);
        min = strat.InitialStateVector.Where(isv => isv.SubTypeID == LimitToSubtype.SelectedSubtype).Min(mx => mx.Bratetor);
      }

      DataTable dt = new DataTable();
      dt.Columns.Add("Initial");
      for (int y = Strategy.BaseYear; y < Strategy.BaseYear + Strategy.Years; y++)
      {
        dt.Columns.Add(y.ToString());
      }
      // Two blank rows with blank captions go first. The merge code relies on them and inserts new
      // rows at index 2. GridCaption and the table rows must stay parallel.
      GridCaption = new List<string> { "" };
      dt.Rows.Add(dt.NewRow());
      GridCaption.Add("");
      dt.Rows.Add(dt.NewRow());

      decimal sum;
      decimal total;
      bool CanRemove = false;
      int FinalRow = 0;
      // Rows run from the highest BRATETOR down to the lowest. Leading rows whose yearly total is zero
      // are skipped until the first BRATETOR with lane-miles in a projected year. The Initial column
      // does not count toward that total.
      for (int i = max; i >= min; i--)
      {
        DataRow dr = dt.NewRow();
        // Under a subtype limit, a row is only counted if its subtype is marked Use. The
        // FirstOrDefault lookup expects every SubTypeID to exist in SubTypes.
        sum = strat.StateMatrix_preTreatment[Strategy.BaseYear].Where(sm => (i == sm.Bratetor && !LimitToSubtype.LimitToSubtype) || (i == sm.Bratetor && LimitToSubtype.LimitToSubtype && sm.SubTypeID == LimitToSubtype.SelectedSubtype && strat.SubTypes.FirstOrDefault(subtype => subtype.ID == sm.SubTypeID).Use)).Sum(summary => summary.LaneMiles);
        dr["Initial"] = string.Format("{0:#,0.000}", sum);

        total = 0;
        for (int j = Strategy.BaseYear; j < Strategy.BaseYear + Strategy.Years; j++)
        {
          sum = strat.StateMatrix[j].Where(sm => (i == sm.Bratetor && !LimitToSubtype.LimitToSubtype) || (i == sm.Bratetor && LimitToSubtype.LimitToSubtype && sm.SubTypeID == LimitToSubtype.SelectedSubtype && strat.SubTypes.FirstOrDefault(subtype => subtype.ID == sm.SubTypeID).Use)).Sum(summary => summary.LaneMiles);
          total += sum;
          dr[j.ToString()] = string.Format("{0:#,0.000}", sum);
        }
        if (total > 0)
        {
          CanRemove = true;
          // Remembers the last row with a nonzero yearly total. Rows added after it are the zero
          // tail that gets trimmed below.
          FinalRow = dt.Rows.Count;
        }
        if (CanRemove)
        {
          GridCaption.Add(i.ToString());
          dt.Rows.Add(dr);
        }
      }

      // Deletes trailing rows past FinalRow, and the matching captions, so the table ends at the
      // lowest BRATETOR that holds lane-miles. Delete takes a newly added row out of the table, which
      // keeps Last() moving upward.
      for (int q = dt.Rows.Count - 1; q > FinalRow; q--)
      {
        dt.AsEnumerable().Last().Delete();
        GridCaption.Remove(GridCaption[GridCaption.Count - 1]);
      }

      // The table name is the strategy ID, which tells the tables apart when they are merged.
      dt.TableName = _Strategy.StrategyID.ToString() ?? "";
      return dt;
    }
    
    /// <summary>
    /// Before merging, each strategy's table is padded with zero rows so that all of them cover the
    /// same BRATETOR range. The merge can then align them row by row.
    /// </summary>
    public override DataTable MergeDataTables(List<StrategyCompareChartData> data)
    {
      List<DataTable> tables = new List<DataTable>();
      foreach (StrategyCompareChartData dt in data)
      {
        tables.Add(dt.ToDataTable());
      }
      MergeDataTables_AddRowsToTop(ref tables, ref data);
      MergeDataTables_AddRowsToBottom(ref tables, ref data);

      return RowAligned_MergeDataTables(tables);
    }
    /// <summary>
    /// GridCaption[2] is the highest BRATETOR row, just after the two blank rows. When a table starts at
    /// a lower BRATETOR, zero rows are inserted above its first data row, counting up, until the tops
    /// match. For example, tops of 20 and 18 add rows 19 and then 20 to the second table.
    /// </summary>
    private void MergeDataTables_AddRowsToTop(ref List<DataTable> tables, ref List<StrategyCompareChartData> data)
    {
      for (int i = 0; i < data.Count; i++)
      {
        for (int j = (i + 1); j < data.Count; j++)
        {
          // These captions must be numeric. A table that has only its two blank captions would
          // make the index or the parse fail.
          int comp1 = Convert.ToInt32(data[i].GridCaption[2]);
          int comp2 = Convert.ToInt32(data[j].GridCaption[2]);

          while (comp2 < comp1)
          {
            comp2++;
            DataRow newRow = tables[j].NewRow();
            for (int k = 0; k < tables[j].Columns.Count; k++)
            {
              newRow[k] = string.Format("{0:#,0.000}", 0);
            }
            tables[j].Rows.InsertAt(newRow, 2);
            data[j].GridCaption.Insert(2, comp2.ToString());
          }

          while (comp1 < comp2)
          {
            comp1++;
            DataRow newRow = tables[i].NewRow();
            for (int k = 0; k < tables[i].Columns.Count; k++)
            {
              newRow[k] = string.Format("{0:#,0.000}", 0);
            }
            tables[i].Rows.InsertAt(newRow, 2);
            data[i].GridCaption.Insert(2, comp1.ToString());
          }
        }
      }
    }
    /// <summary>
    /// The last caption is the lowest BRATETOR. When a table ends higher, zero rows are added at the
    /// bottom, counting down, until the bottoms match.
    /// </summary>
    private void MergeDataTables_AddRowsToBottom(ref List<DataTable> tables, ref List<StrategyCompareChartData> data)
    {
      for (int i = 0; i < data.Count; i++)
      {
        for (int j = (i + 1); j < data.Count; j++)
        {
          int comp1 = Convert.ToInt32(data[i].GridCaption[data[i].GridCaption.Count - 1]);
          int comp2 = Convert.ToInt32(data[j].GridCaption[data[j].GridCaption.Count - 1]);

          while (comp2 > comp1)
          {
            comp2--;
            DataRow newRow = tables[j].NewRow();
            for (int k = 0; k < tables[j].Columns.Count; k++)
            {
              newRow[k] = string.Format("{0:#,0.000}", 0);
            }
            tables[j].Rows.Add(newRow);
            data[j].GridCaption.Add(comp2.ToString());
          }

          while (comp1 > comp2)
          {
            comp1--;
            DataRow newRow = tables[i].NewRow();
            for (int k = 0; k < tables[i].Columns.Count; k++)
            {
              newRow[k] = string.Format("{0:#,0.000}", 0);
            }
            tables[i].Rows.Add(newRow);
            data[i].GridCaption.Add(comp1.ToString());
          }
        }
      }
    }
    
    #region Repertoire Methods/Classes
    public Color DotColor { get { return _DotColor; } }
    public Color LineColor { get { return _LineColor; } }
    /// <summary>
    /// Only the first color belongs to this series. The others fill extra slots when bars from
    /// several strategies are compared.
    /// </summary>
    public List<Color> BarColor { get { return new List<Color>() { _BarColor, _Vermillion, _Yellow, _ReddishPurple }; } }
    public bool IsStackedBarChart { get { return false; } }

    /// <see cref="StrategyCompareChartData.YCount"/>
    public override int YCount { get { return 1; } }

    /// <see cref="StrategyCompareChartData.DataLabels"/>
    public override List<string> DataLabels { get { return new List<string>() { _BRATETORLabel }; } }

    /// <see cref="StrategyCompareChartData.XChartData"/>
    public override int[] XChartData { get { return _Years.ToArray(); } }

    /// <see cref="StrategyCompareChartData.ButtonHeader"/>
    public override string ButtonHeader { get { return "Average Remaining Service Life"; } }

    /// <see cref="StrategyCompareChartData.MenuName"/>
    public override string MenuName { get { return "AvgBRATETOR"; } }

    public override string YaxisCompareLabel { get { return "Average BRATETOR"; } }
    public override string CompareByYearHeaderText { get { return "Average Remaining Service Life by Year"; } }
    /// <summary>
    /// This chart has no totals view (HasTotals is false), so these throw if called.
    /// </summary>
    public override string CompareTotalsHeaderText { get { throw new System.NotImplementedException("This ChartData doesn't have a valid totals definition."); } }
    public override string TotalsChartTooltip { get { throw new System.NotImplementedException("This ChartData doesn't have a valid totals definition."); } }
    public override string CompareByYearToolTipText { get { return "Average BRATETOR for the year" + System.Environment.NewLine + "20{#XVAL} will be {#YVAL}"; } }
    public override string AnnoFormatString { get { return ""; } }
    public override FormatEnum AnnoFormat { get { return FormatEnum.NumericFixed; } }
    public override decimal[] YCompareFormChartData { get { return _AverageBRATETOR.ToArray(); } }

    public override bool HasTotals { get; set; }
    public override List<string> GridCaption { get; set; } 
    #endregion
  }
}
