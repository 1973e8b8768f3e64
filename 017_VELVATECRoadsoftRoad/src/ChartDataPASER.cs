/*
 * Builds a yearly average PASER rating series for a strategy's charts, plus a table of lane miles
 * per rating for its grid. The constructor sets up two parallel lists and calls ParseChartData to
 * fill them. That method weights each summary's rating by its lane miles, divides by total lane
 * miles, and adds one pre-treatment point for the year before the base year. The chart accessors
 * read these lists back. ToDataTable works separately from the strategy's state matrices and
 * rebuilds GridCaption so each caption matches a table row.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using C1.Win.C1Chart;
using DALRINOR.DalrinorDataUtils;
using DALRINOR.DalrinorReport;
using VELVATEC.CtUtils.Extensions;
using VELVATEC.Roadsoft.Road.OM.Strategy;
using VELVATEC.Roadsoft.Road.OM.Utility;
using Exception = System.Exception;
using VELVATEC.Roadsoft.Road.OM;

#endregion

namespace VELVATEC.Roadsoft.Road
{
   public class ChartDataPASER : StrategyCompareChartData, IStrategyBarChart, IStrategyXYPlotChart
   {
      /// <summary>
      /// _AveragePASER and _Years are parallel lists kept in step by Add, so index k of one pairs
      /// with index k of the other.
      /// </summary>
      private readonly List<decimal> _AveragePASER;
      private readonly List<int>     _Years;
      public           Color         _LineColor;
      public           Color         _DotColor;
      public           Color         _BarColor;

      public void Add(int year, decimal avgPASER)
      {
         // Only the last two digits of the year are stored, so 2031 becomes 31; the tooltip
         // templates put "20" before {#XVAL} to show the full year again.
         _Years.Add(year%100);
         _AveragePASER.Add(avgPASER);
      }

      /// <summary>
      /// The argument is ignored because YCount is 1 and there is only one series to return.
      /// </summary>
      public override decimal[] YChartData(int i)
      {
         return _AveragePASER.ToArray();
      }

      /// <summary>
      /// The label argument is ignored; {#YVAL} and {#XVAL} stay in the string for the chart to
      /// replace with each point's values.
      /// </summary>
      public override string ToolTipString(string label)
      {
         string label1;
         label1 =
            "PASER rating will average {#YVAL}"
            + Environment.NewLine
            + "for the year 20{#XVAL}";

         return label1;
      }

      public override int YCount => 1;

      public Color DotColor => _DotColor;

      public Color LineColor => _LineColor;

      public List<Color> BarColor => new List<Color> { _BarColor };

      public bool IsStackedBarChart => false;

      /// <summary>
      /// This chains to the strategy constructor, so ParseChartData has already run by the time
      /// StrategyDataManager is assigned.
      /// </summary>
      public ChartDataPASER(Chart2DTypeEnum chartChoice, StrategyDataManager sdm, SubtypeLimiter limiter)
         : this(chartChoice, sdm.Strategy, limiter)
      {
         StrategyDataManager = sdm;
      }

      /// <summary>
      /// Offline constructor for viewing a Report connected to a strategy that may not be selected as active.
      /// </summary>
      public ChartDataPASER(Chart2DTypeEnum chartChoice, Strategy strat, SubtypeLimiter limiter)
      {
         LimitToSubtype = limiter;
         _Strategy = strat;
         _AveragePASER = new List<decimal>();
         _Years = new List<int>();
         _ChartType = chartChoice;
         _XaxisLabel = "Year";
         _YaxisLabel = "Rating";
         _LineColor = _Vermillion;
         _DotColor = _Blue;
         _BarColor = _Blue;
         HasTotals = false;
         // This must come last, because ParseChartData reads LimitToSubtype and _Strategy and
         // writes into the lists created above.
         ParseChartData();
      }

      public string _PASERLabel = "PASER";

      public override List<string> DataLabels => new List<string> { _PASERLabel };

      public override int[] XChartData => _Years.ToArray();

      public override string ButtonHeader => $"Average PASER Rating";

      public override string MenuName => "PASER";

      public override decimal[] YCompareFormChartData => _AveragePASER.ToArray();

      public override string YaxisCompareLabel => "Average Rating";

      public override string CompareByYearHeaderText => "Average Road Rating by Year";

      /// <summary>
      /// These totals members throw when read; HasTotals is set false in the constructor to mark
      /// that this data has no totals.
      /// </summary>
      public override string CompareTotalsHeaderText => throw new NotImplementedException("This ChartData doesn't have a valid totals definition.");

      public override string TotalsChartTooltip => throw new NotImplementedException("This ChartData doesn't have a valid totals definition.");

      public override bool HasTotals { get; set; }

      public override List<string> GridCaption { get; set; }

      public override string CompareByYearToolTipText => "Average rating for the year" + Environment.NewLine + "20{#XVAL} will be {#YVAL}";

      public override FormatEnum AnnoFormat => FormatEnum.NumericMin0Max2;

      public override string AnnoFormatString => "";

      public override void ParseChartData()
      {
         Strategy strat = _Strategy;
         Dictionary<int, List<Summary>> stateMatrix = strat.StateMatrix;
         _Years.Clear();
         _AveragePASER.Clear();
         // This covers strat.Years years starting at BaseYear. For example, with BaseYear 2024 and
         // Years 3 it visits 2024 to 2026, and the base-year branch adds 2023, giving four points
         // in all.
         for (int i = strat.BaseYear; i < strat.BaseYear + strat.Years; i++)
         {
            decimal avgPASER, totalPassers, totalLaneMiles;
            // The base-year point comes from the pre-treatment matrix and is stored under i - 1,
            // so the line starts from the network as it was before any treatment.
            if (i == strat.BaseYear)
            {
               // we want to set the initial point based on the current roadnetwork before the first treatment year
               decimal initialPasers =
                  strat.StateMatrix_preTreatment[i].Where(summary => (LimitToSubtype.LimitToSubtype && summary.SubTypeID == LimitToSubtype.SelectedSubtype || !LimitToSubtype.LimitToSubtype) && strat.SubTypes.FirstOrDefault(subtype => subtype.ID == summary.SubTypeID).Use)
                     .Sum(v => v.Rating * v.LaneMiles);
               decimal initialLaneMiles = strat.StateMatrix_preTreatment[i].Where(summary => (LimitToSubtype.LimitToSubtype && summary.SubTypeID == LimitToSubtype.SelectedSubtype || !LimitToSubtype.LimitToSubtype) && strat.SubTypes.FirstOrDefault(subtype => subtype.ID == summary.SubTypeID).Use)
                                                  .Sum(summary => summary.LaneMiles);
               // If no lane miles pass the filter, the average is 0 and no division takes place.
               decimal tempAvg = initialLaneMiles == 0 ? 0 : initialPasers/initialLaneMiles;
               Add(i - 1, tempAvg);
            }

            // A summary is kept when its subtype is the selected one, or when no subtype limit is
            // active. In both cases its subtype's Use flag must also be set. For example, a rating
            // of 8 on 2 lane miles and a rating of 5 on 1 lane mile give (16 + 5) / 3 = 7.
            totalPassers =
               stateMatrix[i].Where(summary => (LimitToSubtype.LimitToSubtype && summary.SubTypeID == LimitToSubtype.SelectedSubtype || !LimitToSubtype.LimitToSubtype) && strat.SubTypes.FirstOrDefault(subtype => subtype.ID == summary.SubTypeID).Use)
                  .Sum(v => v.Rating * v.LaneMiles);
            totalLaneMiles = stateMatrix[i].Where(summary => (LimitToSubtype.LimitToSubtype && summary.SubTypeID == LimitToSubtype.SelectedSubtype || !LimitToSubtype.LimitToSubtype) && strat.SubTypes.FirstOrDefault(subtype => subtype.ID == summary.SubTypeID).Use)
                  .Sum(summary => summary.LaneMiles);

            avgPASER = totalLaneMiles == 0 ? 0 : totalPassers/totalLaneMiles; //Make sure we avoid divide-by-0 errors
            Add(i, avgPASER);
         }
      }

      public override DataTable ToDataTable()
      {
         Strategy strat = _Strategy;
         int maxRating;
         int minRating;
         // The range of ratings comes from all subtypes, or from just the selected one. Single
         // throws if the selected ID matches no subtype or more than one.
         if (!LimitToSubtype.LimitToSubtype)
         {
            maxRating = strat.SubTypes.Select(st => st.MaxRating).Max();
            minRating = strat.SubTypes.Select(st => st.MinRating).Min();
         }
         else
         {
            maxRating = strat.SubTypes.Where(st => st.ID == LimitToSubtype.SelectedSubtype).Single().MaxRating;
            minRating = strat.SubTypes.Where(st => st.ID == LimitToSubtype.SelectedSubtype).Single().MinRating;
         }

         var importTable = new DataTable();
         // The columns are "Initial", which holds pre-treatment values, followed by one column per
         // plan year.
         importTable.Columns.Add(new DataColumn("Initial"));
         for (int year = Strategy.BaseYear; year < Strategy.BaseYear + Strategy.Years; year++)
         {
            importTable.Columns.Add(year.ToString());
         }

         //We need to push another caption into the _GridCaption
         GridCaption = new List<string> {""};
         // Two blank header rows are added, each paired with a blank caption, so a GridCaption
         // index always equals the matching row index.
         importTable.Rows.Add(importTable.NewRow());
         GridCaption.Add("");
         importTable.Rows.Add(importTable.NewRow());
         // There is one row per rating, from the highest down to the lowest. Each cell holds the
         // lane miles at exactly that rating for that column's year.
         for (int rating = maxRating; rating >= minRating; rating--)
         {
            DataRow newRow = importTable.NewRow();
            decimal measure =
               strat.StateMatrix_preTreatment[Strategy.BaseYear].Where(
                  sm => rating == sm.Rating && (!LimitToSubtype.LimitToSubtype || sm.SubTypeID == LimitToSubtype.SelectedSubtype)).Sum(
                     summary => summary.LaneMiles);
            // This uses thousands separators and three decimals, so 1234.5 becomes "1,234.500".
            newRow["Initial"] = string.Format("{0:#,0.000}", measure);
            for (int year = Strategy.BaseYear; year < Strategy.BaseYear + Strategy.Years; year++)
            {
               measure =
                  strat.StateMatrix[year].Where(
                     sm => rating == sm.Rating && (!LimitToSubtype.LimitToSubtype || sm.SubTypeID == LimitToSubtype.SelectedSubtype)).Sum(
                        summary => summary.LaneMiles);
               newRow[year.ToString()] = string.Format("{0:#,0.000}", measure);
            }
            GridCaption.Add(rating.ToString());
            importTable.Rows.Add(newRow);
         }

         importTable.TableName = _Strategy.StrategyID.ToString();
         return importTable;
      }

      public override DataTable MergeDataTables(List<StrategyCompareChartData> data)
      {
         // Merging is handed to the inherited row-aligned routine, which receives every data set
         // in the list.
         return RowAligned_MergeDataTables(data);
      }
   }
}
