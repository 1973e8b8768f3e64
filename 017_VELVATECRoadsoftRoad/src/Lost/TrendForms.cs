using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1Chart;
using DALRINOR.Common.Utils;
using DALRINOR.Entity.Storage.TSQL;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Core.Filter;
using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.Road
{
    /// <summary>
    /// A chart over the years of the ratings in the road history (dbo.ROAD_History) of a set of segments, with
    /// the table it is drawn from below it. A segment counts in a year with the latest rating it had by the end
    /// of that year (or, with only actual ratings, a rating taken in that year), weighted by its lane-miles
    /// (dbo.ROAD_Segment: (Emp - Bmp) * Lanes); ratings of 0 (no rating) do not count.
    /// </summary>
    public abstract class RatingTrendForm : RSLDCBaseForm
    {
        /// <summary>Condition categories of a rating, as the strategy's rating distribution takes them.</summary>
        protected static readonly string[] CATEGORIES = { "Good", "Fair", "Poor" };

        protected readonly C1Chart _Chart;
        protected readonly DataGridView _Grid;

        protected RatingTrendForm(string title)
        {
            Text = title;
            Size = new Size(800, 600);
            StartPosition = FormStartPosition.CenterParent;
            _Chart = new C1Chart { Dock = DockStyle.Fill };
            _Chart.Header.Text = title;
            _Chart.Header.Compass = CompassEnum.North;
            _Chart.Legend.Visible = true;
            _Grid = new DataGridView
            {
                Dock = DockStyle.Bottom,
                Height = 150,
                ReadOnly = true,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill
            };
            Controls.Add(_Chart);
            Controls.Add(_Grid);
            Load += (o, e) =>
            {
                try
                {
                    Cursor.Current = Cursors.WaitCursor;
                    Populate();
                }
                catch (Exception ex)
                {
                    CommonUtils.DisplayException(ex, this);
                }
                finally
                {
                    Cursor.Current = Cursors.Default;
                }
            };
        }

        /// <summary>Reads the history and draws the chart and its table.</summary>
        protected abstract void Populate();

        /// <summary>
        /// The rated history of the segments up to the given year: SegmentID, RatingYear, RSMDate, Rating and the
        /// segment's LaneMiles. <paramref name="join"/> names the segments (a join on s.ID).
        /// </summary>
        protected static DataTable ReadHistory(SqlConnection connection, string join, int yearTo, params object[] parameters)
        {
            string sql = @"SELECT h.SegmentID, YEAR(h.RSMDate) AS RatingYear, h.RSMDate, h.Rating, (s.Emp - s.Bmp) * s.Lanes AS LaneMiles
                           FROM dbo.ROAD_History h
                              INNER JOIN dbo.ROAD_Segment s ON h.SegmentID = s.ID " + join + @"
                           WHERE h.Rating > 0 AND YEAR(h.RSMDate) <= @YearTo";
            return DAL.Inline.GetDataTable(connection, sql, new object[] { "@YearTo", yearTo }.Concat(parameters).ToArray());
        }

        /// <summary>Per segment, its rating in the year and its lane-miles (segments without one are left out).</summary>
        protected static Dictionary<int, Tuple<int, decimal>> RatingsIn(DataTable history, int year, bool onlyActualRatings)
        {
            return history.AsEnumerable()
                          .Where(r => onlyActualRatings ? Convert.ToInt32(r["RatingYear"]) == year : Convert.ToInt32(r["RatingYear"]) <= year)
                          .GroupBy(r => Convert.ToInt32(r["SegmentID"]))
                          .ToDictionary(g => g.Key, g =>
                          {
                              DataRow latest = g.OrderBy(r => Convert.ToDateTime(r["RSMDate"])).Last();
                              return Tuple.Create(Convert.ToInt32(latest["Rating"]), Convert.ToDecimal(latest["LaneMiles"]));
                          });
        }

        /// <summary>The condition category of a rating: Poor 1-4, Fair 5-7, Good 8-10 (as the rating distribution).</summary>
        protected static string Category(int rating)
        {
            return rating >= 8 ? "Good" : rating >= 5 ? "Fair" : "Poor";
        }

        /// <summary>Adds a series of the years' values to the chart's first group.</summary>
        protected void AddSeries(string label, double[] years, double[] values, Color color)
        {
            ChartDataSeries series = new ChartDataSeries();
            series.Label = label;
            series.X.CopyDataIn(years);
            series.Y.CopyDataIn(values);
            series.LineStyle.Color = color;
            series.SymbolStyle.Color = color;
            _Chart.ChartGroups.Group0.ChartData.SeriesList.Add(series);
        }
    }

    /// <summary>
    /// The chart of the road rating history over the years of a saved filter's segments: their average rating,
    /// weighted by lane-miles, each year from the settings' start year to their end year.
    /// </summary>
    public class RoadHistoryTrendForm : RatingTrendForm
    {
        private readonly RoadModuleManager _RoadModuleManager;
        private readonly RoadModuleSettings _Settings;
        private readonly short _FilterID;

        public RoadHistoryTrendForm(RoadModuleManager roadModuleManager, RoadModuleSettings settings, short filterID, string filterName)
            : base("Road Rating History: " + filterName)
        {
            _RoadModuleManager = roadModuleManager;
            _Settings = settings;
            _FilterID = filterID;
        }

        protected override void Populate()
        {
            int yearFrom = _Settings.SurfaceConditionTrendSettings.YearFrom;
            int yearTo = _Settings.SurfaceConditionTrendSettings.YearTo;
            DataTable history;
            using (var conn = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
            {
                conn.Open();
                // #Filter is a session temp table, so the history is read on the same open connection.
                _RoadModuleManager.FilterBuilder.CreateFilterTempTable(conn, _FilterID);
                history = ReadHistory(conn, " INNER JOIN #Filter f ON s.ID = f.ID ", yearTo);
            }

            DataTable table = new DataTable();
            table.Columns.Add("Year", typeof(int));
            table.Columns.Add("Average Rating", typeof(decimal));
            table.Columns.Add("Lane Miles", typeof(decimal));
            for (int year = yearFrom; year <= yearTo; year++)
            {
                var ratings = RatingsIn(history, year, false).Values;
                decimal laneMiles = ratings.Sum(r => r.Item2);
                table.Rows.Add(year, laneMiles == 0 ? 0m : Math.Round(ratings.Sum(r => r.Item1 * r.Item2) / laneMiles, 2), laneMiles);
            }

            _Chart.ChartGroups.Group0.ChartType = Chart2DTypeEnum.XYPlot;
            _Chart.ChartArea.AxisX.Text = "Year";
            _Chart.ChartArea.AxisY.Text = "Average Rating";
            _Chart.ChartGroups.Group0.ChartData.SeriesList.Clear();
            AddSeries("Average Rating", table.AsEnumerable().Select(r => (double)(int)r["Year"]).ToArray(),
                      table.AsEnumerable().Select(r => (double)(decimal)r["Average Rating"]).ToArray(), Color.RoyalBlue);
            _Grid.DataSource = table;
        }
    }

    /// <summary>
    /// The chart of the surface condition trend between two years of the filtered segments (the session's
    /// FILTER_LegacySync rows of the road layer): the share of lane-miles in good, fair and poor condition in
    /// the two years, and in the years between when the settings ask for them.
    /// </summary>
    public class SurfaceConditionTrendDisplayForm : RatingTrendForm
    {
        private readonly SurfaceConditionTrendFormSettings _Settings;
        private readonly short _YearFrom;
        private readonly short _YearTo;

        public SurfaceConditionTrendDisplayForm(SurfaceConditionTrendFormSettings settings, FilterBuilder filterBuilder, short yearFrom, short yearTo)
            : base("Surface Condition Trend")
        {
            _Settings = settings;
            _YearFrom = yearFrom;
            _YearTo = yearTo;
        }

        protected override void Populate()
        {
            DataTable history;
            using (var conn = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
            {
                conn.Open();
                history = ReadHistory(conn, " INNER JOIN dbo.FILTER_LegacySync f ON s.ID = f.ID AND f.LayerID = @LayerID AND f.UserSessionID = @SessionID ", _YearTo,
                                      "@LayerID", (short)RoadsoftLayerType.Road, "@SessionID", CoreUtils.GlobalUserInfo.GetSessionIDString());
            }

            IEnumerable<int> years = _Settings.IncludeInBetweenYears
                ? Enumerable.Range(_YearFrom, _YearTo - _YearFrom + 1)
                : new[] { (int)_YearFrom, (int)_YearTo }.Distinct();
            DataTable table = new DataTable();
            table.Columns.Add("Year", typeof(int));
            foreach (string category in CATEGORIES)
                table.Columns.Add(category + " %", typeof(decimal));
            table.Columns.Add("Lane Miles", typeof(decimal));
            foreach (int year in years)
            {
                var ratings = RatingsIn(history, year, _Settings.UseOnlyActualRatings).Values;
                decimal laneMiles = ratings.Sum(r => r.Item2);
                DataRow row = table.NewRow();
                row["Year"] = year;
                foreach (string category in CATEGORIES)
                    row[category + " %"] = laneMiles == 0 ? 0m : Math.Round(100m * ratings.Where(r => Category(r.Item1) == category).Sum(r => r.Item2) / laneMiles, 1);
                row["Lane Miles"] = laneMiles;
                table.Rows.Add(row);
            }

            _Chart.ChartGroups.Group0.ChartType = Chart2DTypeEnum.Bar;
            _Chart.ChartGroups.Group0.Stacked = true;
            _Chart.ChartArea.AxisX.Text = "Year";
            _Chart.ChartArea.AxisY.Text = "Percent of Lane Miles";
            _Chart.ChartGroups.Group0.ChartData.SeriesList.Clear();
            double[] xs = table.AsEnumerable().Select(r => (double)(int)r["Year"]).ToArray();
            Color[] colors = { Color.Green, Color.Gold, Color.Red };
            for (int i = 0; i < CATEGORIES.Length; i++)
                AddSeries(CATEGORIES[i], xs, table.AsEnumerable().Select(r => (double)(decimal)r[CATEGORIES[i] + " %"]).ToArray(), colors[i]);
            _Grid.DataSource = table;
        }
    }
}
