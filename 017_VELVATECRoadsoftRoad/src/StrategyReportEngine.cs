/*
 * Builds the DataSets behind the strategy and planner reports, and supplies the options-grid
 * entries and the table-to-subreport mapping the report base class asks for. GenerateReportDataSet
 * parses the report ID and dispatches on it. Strategy reports walk the strategy list and get each
 * strategy through CurrentStrategy; they turn chart-data objects into PNG images and into tables
 * split into ten-year blocks, and pair them with a cover-page table. Planner reports copy tables
 * prepared by a PlannerDataManager or build a project summary from the Planner. The constructor
 * used decides the available state, and the distribution passes read the DataTypes option, so that
 * option must be set through SetupReportOptions or the setter before data generation, or no table
 * or chart is produced.
 */
namespace VELVATEC.Roadsoft.Road
{
    using C1.Win.C1Chart;
    using DALRINOR.Common.Extensions.PCL;
    using DALRINOR.Roadsoft.Shared.PCL;
    using VELVATEC.Roadsoft.Core.Reports;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Linq;
    using VELVATEC.Roadsoft.Road.OM.Strategy;
    using VisualHint.SmartPropertyGrid;
    using System.IO;
    using System.Text.RegularExpressions;
    using VELVATEC.Roadsoft.Road.OM.RS;
    using System.Ext;
    using C1.Win.C1Chart.Extended;
    using DALRINOR.Common.Extensions.PCL;
    using DALRINOR.Common.Extensions;

    /// <summary>
    /// This class defines the methods to create reports with the strategy or planner data.
    /// </summary>
    public class StrategyReportEngine : ReportEngine
    {
        #region Fields

        /// <summary>
        /// Planner whose projects feed the project summary; only the planner constructor sets it,
        /// from its data manager, so it is null on the strategy path.
        /// </summary>
        internal Planner _Planner;
        /// <summary>
        /// Strategies whose IDs the strategy passes iterate. Only the strategy constructor sets it
        /// and the planner constructor leaves it null, so strategy report IDs need an engine built
        /// with a list. The single-report wrappers append loaded strategies whose IDs are not yet
        /// present.
        /// </summary>
        internal List<Strategy> _StrategyList;
        /// <summary>
        /// Both flags are cleared at the start of each GenerateReportDataSet call. The strategy
        /// flag makes a distribution pass add its table to the existing DataSet instead of
        /// replacing it; the planner flag is raised for PlannerComprehensive.
        /// </summary>
        private bool _IsStrategyComprehensiveReport, _IsPlannerComprehensiveReport;

        /// <summary>
        /// Maps each data-type label shown in the options grid to a short code. Its keys are the
        /// list offered to the user and the only values SetupReportOptions_DataTypes accepts from a
        /// saved parameter; its first key is the default.
        /// </summary>
        private Dictionary<string, string> _DataTypesList;

        /// <summary>
        /// Mileage label to code, filled only by the planner constructor. Its keys are the
        /// PlannerCondition choices and its last key is the default.
        /// </summary>
        private Dictionary<string, string> _MileageType;

        /// <summary>
        /// Layout file name chosen by the constructor, "Strategy.flxr" or "Planner.flxr".
        /// </summary>
        private string _xmlReportFileName;

        /// <summary>
        /// Source of the prepared planner tables and cover pages; the planner passes copy its
        /// tables rather than adding them directly.
        /// </summary>
        private PlannerDataManager _PlannerDataManager;

        /// <summary>
        /// When true, CurrentStrategy first takes the strategy object from _StrategyList and loads
        /// it only if its FilterSummary is still null.
        /// </summary>
        private bool _StrategyLoaded;
        #endregion

        #region Properties
                
        /// <summary>
        /// Built fresh from the dictionary keys on each access, in insertion order. Needs
        /// _DataTypesList, which only the strategy constructor creates.
        /// </summary>
        private List<string> DataTypeItems { get { return _DataTypesList.Keys.ToList(); } }
        /// <summary>
        /// Needs _MileageType, which only the planner constructor creates.
        /// </summary>
        private List<string> MileageItems { get { return _MileageType.Keys.ToList(); } }

        private bool StrategyLoaded { get { return _StrategyLoaded; } }

        /// <summary>
        /// A string used for the report filename.
        /// </summary>
        public override string ReportFilenameWithoutExtension
        {
            // Strips the extension from the layout name, so "Strategy.flxr" gives "Strategy".
            get { return Path.GetFileNameWithoutExtension(_xmlReportFileName); }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the StrategyReportEngine class.
        /// </summary>
        /// <param name="reportFormSettings">ReportEngineSettings containing settings for the report.</param>
        public StrategyReportEngine(ReportEngineSettings reportFormSettings, List<Strategy> strategyList, bool StratLoaded = false)
            : base(RoadsoftLayerType.Unknown, reportFormSettings)
        {
            // StratLoaded tells CurrentStrategy that the supplied strategy objects may already be
            // loaded and can be used as they are once their FilterSummary is set.
            _StrategyLoaded = StratLoaded;
            _StrategyList = strategyList;
            _IsStrategyComprehensiveReport = false;
            _xmlReportFileName = "Strategy.flxr";
            // Fills the data-type choices. The planner constructor does not, so DataTypeItems and
            // the data-type option only work on this path.
            DataTypeList_Create();
        }

        /// <summary>
        /// Initializes a new instance of the StrategyReportEngine class.
        /// </summary>
        /// <param name="reportFormSettings">ReportEngineSettings containing settings for the report.</param>
        public StrategyReportEngine(ReportEngineSettings reportFormSettings, PlannerDataManager plannerDataManager)
            : base(RoadsoftLayerType.Unknown, reportFormSettings)
        {
            _PlannerDataManager = plannerDataManager;
            // Cached so the project summary can read projects, strategy and plan name directly.
            _Planner = _PlannerDataManager.Planner;
            _IsPlannerComprehensiveReport = false;
            _xmlReportFileName = "Planner.flxr";
            // Insertion order matters: SetupReportOptions_MileageType falls back to Last(), which
            // is "Lane".
            _MileageType = new Dictionary<string, string>();
            _MileageType.Add("Centerline", "Center");
            _MileageType.Add("Lane", "Lane");
        }

        #endregion

        /// <summary>
        /// Adds the strategy parameter columns to the cover-page table if they are missing, then
        /// writes values into the last row only. Callers add a row holding the strategy name just
        /// before, so each strategy fills its own row: with 3 rows, i starts at Math.Max(0, 2) = 2.
        /// With no rows the loop does not run and only the columns are added.
        /// </summary>
        private DataTable CoverPageParameters_Strategy(Strategy s, DataTable table)
        {
            if (!table.Columns.Contains("BaseYear"))
            { table.Columns.Add("BaseYear", typeof(short)); }

            if (!table.Columns.Contains("Inflation"))
            { table.Columns.Add("Inflation", typeof(decimal)); }

            if (!table.Columns.Contains("NumberOfYears"))
            { table.Columns.Add("NumberOfYears", typeof(byte)); }

            if (!table.Columns.Contains("Optimized"))
            { table.Columns.Add("Optimized", typeof(string)); }

            if (!table.Columns.Contains("FilterName"))
            { table.Columns.Add("FilterName", typeof(string)); }

            if (!table.Columns.Contains("DateRun"))
            { table.Columns.Add("DateRun", typeof(DateTime)); }

            for (int i = Math.Max(0, table.Rows.Count - 1); i < table.Rows.Count; i++)
            {
                table.Rows[i]["BaseYear"] = s.BaseYear;
                table.Rows[i]["Inflation"] = s.Inflation;
                table.Rows[i]["NumberOfYears"] = s.Years;
                // The flag is stored as the text "Yes" or "No" in a string column, not as a
                // boolean.
                if (s.Optimized)
                { table.Rows[i]["Optimized"] = "Yes"; }
                else
                { table.Rows[i]["Optimized"] = "No"; }
                table.Rows[i]["FilterName"] = s.FilterName;

                // Rebuilt from year, month and day so the time of day of the run is dropped and
                // only the date reaches the cover page.
                DateTime dt = new DateTime(s.DateRun.Year, s.DateRun.Month, s.DateRun.Day);
                table.Rows[i]["DateRun"] = dt;
            }

            return table;
        }

        private DataTable CoverPageParameters_Planner(Planner p, DataTable table)
        {
            if (!table.Columns.Contains("LastModified"))
            { table.Columns.Add("DateRun", typeof(DateTime)); }

            if (!table.Columns.Contains("Inflation"))
            { table.Columns.Add("Inflation", typeof(decimal)); }

            if (!table.Columns.Contains("Years"))
            { table.Columns.Add("NumberOfYears", typeof(byte)); }

            if (!table.Columns.Contains("StrategyFilterName"))
            { table.Columns.Add("StrategyFilterName", typeof(string)); }

            if (!table.Columns.Contains("FilterName"))
            { table.Columns.Add("FilterName", typeof(string)); }

            if (!table.Columns.Contains("Memo"))
            { table.Columns.Add("Memo", typeof(string)); }

            for (int i = 0; i < table.Rows.Count; i++)
            {
                DateTime dt = new DateTime(p.LastModified.Year, p.LastModified.Month, p.LastModified.Day);
                table.Rows[i]["LastModified"] = dt;
                table.Rows[i]["Inflation"] = p.Strategy.Inflation;
                table.Rows[i]["Years"] = p.Strategy.Years;
                table.Rows[i]["StrategyFilterName"] = p.Strategy.StrategyName;
                table.Rows[i]["FilterName"] = p.Strategy.FilterName;
                table.Rows[i]["Memo"] = p.Memo;
            }

            return table;
        }

        #region Datatype Configuration

        /// <summary>
        /// Each label serves four uses at once: options-grid choice, dictionary key, value compared
        /// with _DataTypes in the distribution pass, and the text a saved DataTypes parameter must
        /// match exactly. Changing one string changes all four.
        /// </summary>
        const string CHART_TABULAR = "Chart and Tabular Data";            
        const string TABULAR_ONLY = "Tabular Data only";
        const string CHART_ONLY = "Chart only";
        /// <summary>
        /// Pixel size of every chart image rendered in this class, for the strategy distributions
        /// and the planner summary.
        /// </summary>
        const int Chart_Width = 600;
        const int Chart_Height = 200;

        /// <summary>
        /// Insertion order matters: SetupReportOptions_DataTypes falls back to First(), so
        /// CHART_TABULAR is the default choice.
        /// </summary>
        private void DataTypeList_Create()
        {
            _DataTypesList = new Dictionary<string, string>();
            _DataTypesList.Add(CHART_TABULAR, "Both");
            _DataTypesList.Add(CHART_ONLY, "Chart");
            _DataTypesList.Add(TABULAR_ONLY, "Tabular");
        }
        #endregion

        /// <summary>
        /// Generates the DataSet used as input for the report.
        /// </summary>
        /// <param name="reportID">ID of the report to generate the dataset for.</param>
        /// <param name="connection">A SqlConnection used to retrieve data for the report.</param>
        /// <param name="isFiltered">Boolean indicating whether or not the report should be filtered.</param>
        /// <returns>Returns true if the data set was generated without errors; otherwise, false.</returns>
        protected override bool GenerateReportDataSet(String reportID, SqlConnection connection, bool isFiltered)
        {
            // Cleared on each call so that a previous comprehensive run cannot make a later single
            // distribution report append to an old DataSet.
            _IsStrategyComprehensiveReport = false;
            _IsPlannerComprehensiveReport = false;
            StrategyReportID id;
            // The parse result is ignored. An unparsable ID leaves id at its default, the first
            // enum member StrategyComprehensive, so that report runs. Parsing ignores case and
            // also accepts numeric strings.
            Enum.TryParse(reportID, true, out id);
            switch (id)
            { 
                case StrategyReportID.StrategyCostDistribution:
                    {
                        GenerateReportDataSet_DistributionReports("Cost", connection, isFiltered);
                    } break;
                case StrategyReportID.StrategyMaintPerformed:
                    {
                        GenerateReportDataSet_DistributionReports("Maint", connection, isFiltered);
                    } break;
                case StrategyReportID.StrategyPASERDistribution:
                    {
                        GenerateReportDataSet_DistributionReports("PASER", connection, isFiltered);
                    } break;
                case StrategyReportID.StrategyBRATETORDistribution:
                    {
                        GenerateReportDataSet_DistributionReports("BRATETOR", connection, isFiltered);
                    } break;
                case StrategyReportID.StrategyGFPDistribution:
                   {
                       GenerateReportDataSet_DistributionReports("GFP", connection, isFiltered);
                   } break;
                case StrategyReportID.StrategyDefinition:
                    {
                        GenerateReportDataSet_StrategyDefinition(connection, isFiltered);
                    } break;
                case StrategyReportID.StrategyComprehensive:
                   {
                       _IsStrategyComprehensiveReport = true;
                       // Shared by ref across all six passes, so CurrentStrategy can hand back a
                       // strategy object an earlier pass already loaded instead of calling
                       // LoadStrategy again.
                       List<Strategy> loadedStrat = Enumerable.Empty<Strategy>().ToList();
                       // Must run first: this pass assigns a new DataSet, so a table that a
                       // distribution pass had added before it would be lost.
                       GenerateReportDataSet_StrategyDefinition(connection, isFiltered, ref loadedStrat);
                       GenerateReportDataSet_DistributionReports("Cost", connection, isFiltered, ref loadedStrat);
                       GenerateReportDataSet_DistributionReports("Maint", connection, isFiltered, ref loadedStrat);
                       GenerateReportDataSet_DistributionReports("GFP", connection, isFiltered, ref loadedStrat);
                       GenerateReportDataSet_DistributionReports("PASER", connection, isFiltered, ref loadedStrat);
                       GenerateReportDataSet_DistributionReports("BRATETOR", connection, isFiltered, ref loadedStrat);
                       
                   } break;
                case StrategyReportID.PlannerProjectsByYear:
                    {
                        GenerateReportDataSet_PlannerProjectsByYear(connection); 
                    } break;
                case StrategyReportID.PlannerProjectSummary:
                    {
                        GenerateReportDataSet_PlannerProjectSummary(connection);
                    } break;
                case StrategyReportID.PlannerCondition:
                    {
                        GenerateReportDataSet_PlannerCondition(connection);
                    } break;
                case StrategyReportID.PASERHistoryMap:
                    {
                        GenerateReportDataSet_PASERHistoryMap(connection);
                    } break;
                case StrategyReportID.PlannerComprehensive:
                    {
                        _IsPlannerComprehensiveReport = true;
                        // Uses exactly the projects-by-year data; SubreportDataSourceIndexes maps
                        // the single subreport to table 0.
                        GenerateReportDataSet_PlannerProjectsByYear(connection);
                    } break;
            }

            // Success only needs rows in table 0; the cover page and later tables are not checked.
            // In the comprehensive report table 0 is the definition table, so the call returns
            // false when no selected strategy has a plan, even if distribution tables hold rows.
            return ((ReportDataSet != null) && (ReportDataSet.Tables.Count > 0) &&
                (ReportDataSet.Tables[0].Rows.Count > 0));
        }

        /// <summary>
        /// Single-report wrapper. It starts with a null list, which CurrentStrategy replaces with a
        /// real one. Afterwards it appends loaded strategies whose IDs are not already in
        /// _StrategyList, skipping duplicates by ID.
        /// </summary>
        private void GenerateReportDataSet_DistributionReports(string report, SqlConnection connection, bool isFiltered)
        {
            List<Strategy> temp = null;
            GenerateReportDataSet_DistributionReports(report, connection, isFiltered, ref temp);
            if (_StrategyList != null)
            {
                _StrategyList.AddRange(temp.Where(ls => !_StrategyList.Any(sl => sl.StrategyID == ls.StrategyID)));
            }
        }

        /// <summary>
        /// For each strategy this builds the chart-data object for the report and takes its table,
        /// its PNG image or both, as _DataTypes asks. It splits the table into ten-year blocks,
        /// merges it into tableData and attaches the image to the strategy's first row. It then
        /// stamps DataType and StrategyName and adds a cover-page row. report must be "Cost",
        /// "Maint", "GFP", "PASER" or "BRATETOR"; other text matches no case.
        /// </summary>
        private void GenerateReportDataSet_DistributionReports(string report, SqlConnection connection, 
            bool isFiltered, ref List<Strategy> loadedStrat)
        {
            DataTable tableData = new DataTable();
            DataTable table = new DataTable();
            DataTable CoverPage = new DataTable();
            // Name of the strategy being processed, used for the cover-page row and for stamping
            // its table rows.
            string StrategyName = "";
            // Stays null unless a chart mode is selected; only the chart branches below read it.
            Image chartImage = null;

            // Fallback caption that LoadTabularData_PaserAndBRATETOR parses as the first rating
            // label. The PASER and BRATETOR cases replace it with the chart's third grid caption
            // when tabular data is wanted.
            string tableCaption = "10";
            // Eleven slots: index 0 for the initial state and 1 to 10 for the years of one block.
            // Only the PASER and BRATETOR cases replace and read it.
            decimal[] averages = new decimal[11];
            // IDs come from _StrategyList. CurrentStrategy decides whether to reuse that object,
            // take one from loadedStrat or load a fresh one.
            foreach (int sID in _StrategyList.Select(sl => sl.StrategyID).AsEnumerable())          
            {
                Strategy s = CurrentStrategy(sID, ref  loadedStrat);
                StrategyName = s.StrategyName;

                switch (report)
                {
                    case "Cost":
                        {
                            ChartDataCbYC chartData = new ChartDataCbYC(s, new StrategyChartData.SubtypeLimiter(false, false, int.MinValue));
                            // Each case fills table only in the two tabular modes and chartImage
                            // only in the two chart modes; with _DataTypes still null, neither is
                            // set.
                            if ( _DataTypes == TABULAR_ONLY || _DataTypes == CHART_TABULAR)
                            {
                                // table is reassigned for each strategy here, so the reshaping
                                // below always works on the current strategy's data.
                                table = chartData.ToDataTable();
                            }
                            if (_DataTypes == CHART_ONLY || _DataTypes == CHART_TABULAR)
                            {
                                chartImage = chartData.ToChart().GetImage(ImageFormat.Png, new Size(Chart_Width, Chart_Height));
                            } break;
                        }
                    case "Maint":
                        {
                            ChartDataToMP chartData = new ChartDataToMP(s, new StrategyChartData.SubtypeLimiter(false, false, int.MinValue));
                            if (_DataTypes == TABULAR_ONLY || _DataTypes == CHART_TABULAR)
                            {
                                
                                table = chartData.ToDataTable();
                            }
                            if (_DataTypes == CHART_ONLY || _DataTypes == CHART_TABULAR)
                            {
                                chartImage = chartData.ToChart().GetImage(ImageFormat.Png, new Size(Chart_Width, Chart_Height));
                            } break;
                        }
                    case "GFP":
                        {
                            // Rating buckets for the good/fair/poor chart: Range(1, 4) makes 1 to
                            // 4 poor, Range(5, 3) makes 5 to 7 fair and Range(8, 3) makes 8 to 10
                            // good. Buckets pair with labels by position.
                            List<string> labels = new List<string>(new string[] { "Poor", "Fair", "Good" });
                            List<int> poor = Enumerable.Range(1, 4).ToList();
                            List<int> fair = Enumerable.Range(5, 3).ToList();
                            List<int> good = Enumerable.Range(8, 3).ToList();
                            List<List<int>> ratings = new List<List<int>>() { poor, fair, good };

                            ChartDataRatingDC chartData = new ChartDataRatingDC(labels, ratings, s, new StrategyChartData.SubtypeLimiter(false, false, int.MinValue));
                            if (_DataTypes == TABULAR_ONLY || _DataTypes == CHART_TABULAR)
                            {
                                table = chartData.ToDataTable();
                            }
                            if (_DataTypes == CHART_ONLY || _DataTypes == CHART_TABULAR)
                            {
                                chartImage = chartData.ToChart().GetImage(ImageFormat.Png, new Size(Chart_Width, Chart_Height));
                            } break;
                        }
                    case "PASER":
                        {
                            // The PASER and BRATETOR chart-data objects get a null limiter and a
                            // fixed chart type: bar here, XY plot for BRATETOR.
                            ChartDataPASER chartData = new ChartDataPASER(Chart2DTypeEnum.Bar, s, null);
                            if (_DataTypes == TABULAR_ONLY || _DataTypes == CHART_TABULAR)
                            {
                                
                                table = chartData.ToDataTable();
                                // The third grid caption becomes the first rating label of the
                                // reshaped rows; if it is not an integer, the reshaping starts
                                // from 10.
                                tableCaption = chartData.GridCaption[2];
                            }
                            if (_DataTypes == CHART_ONLY || _DataTypes == CHART_TABULAR)
                            {
                                chartImage = chartData.ToChart().GetImage(ImageFormat.Png, new Size(Chart_Width, Chart_Height));
                            }
                            // Series 1 supplies the per-year averages that
                            // LoadTabularData_PaserAndBRATETOR places beside each table row.
                            averages = chartData.YChartData(1).ToArray();
                            break;
                        }
                    case "BRATETOR":
                        {
                            ChartDataAvgBRATETOR chartData = new ChartDataAvgBRATETOR(Chart2DTypeEnum.XYPlot, s, null);
                            if (_DataTypes == TABULAR_ONLY || _DataTypes == CHART_TABULAR)
                            {                                
                                table = chartData.ToDataTable();
                                tableCaption = chartData.GridCaption[2];
                            }
                            // Unlike the other cases, the chart control is resized to the image
                            // size before it is rendered.
                            C1.Win.C1Chart.C1Chart temp = chartData.ToChart();
                            temp.Size = new Size(Chart_Width, Chart_Height);
                            if (_DataTypes == CHART_ONLY || _DataTypes == CHART_TABULAR)
                            {
                                chartImage = temp.GetImage(ImageFormat.Png, new Size(Chart_Width, Chart_Height));
                            }
                            averages = chartData.YChartData(1).ToArray();
                            break;
                        }
                }

                // tableData starts without columns, so the first Merge adopts the reshaped table's
                // schema, and rows of later strategies are appended under the same columns.
                if (_DataTypes == TABULAR_ONLY || _DataTypes == CHART_TABULAR)
                {
                    switch (report)
                    {
                        case "Cost":
                        case "Maint":
                            {
                                // Cost and Maint share one reshaper; the report text picks int or
                                // decimal Year columns.
                                tableData.Merge(LoadTabularData_CostAndMaint(s, table, report));
                            } break;
                        case "GFP":
                            {
                                tableData.Merge(LoadTabularData_GoodFairPoor(s, table));
                            } break;
                        case "PASER":
                            {
                                tableData.Merge(LoadTabularData_PaserAndBRATETOR(s, table, averages, tableCaption, "Rating"));
                            } break;
                        case "BRATETOR":
                            {
                                tableData.Merge(LoadTabularData_PaserAndBRATETOR(s, table, averages, tableCaption, "BRATETOR"));
                            } break;
                    }
                    // Added after the merge so the rows just merged carry an empty StrategyName.
                    // That empty value is how the chart placement and name stamping below find
                    // this strategy's rows, because earlier strategies' rows are already named.
                    if (!tableData.Columns.Contains("StrategyName"))
                    { tableData.Columns.Add("StrategyName", typeof(string)); }
                }
                if (_DataTypes == CHART_ONLY || _DataTypes == CHART_TABULAR)
                {
                    //Add the chart to the table.                    
                    if (!tableData.Columns.Contains(report + "Chart"))
                    { tableData.Columns.Add(report + "Chart", typeof(byte[])); }
                    if (!tableData.Columns.Contains("StrategyName"))
                    { tableData.Columns.Add("StrategyName", typeof(string)); }
                    // With no tabular data the first column of tableData is the chart column,
                    // added just above for the first strategy, so this adds one row per strategy
                    // holding only the image.
                    if (_DataTypes == CHART_ONLY)
                    {                        
                        tableData.Rows.Add(chartImage.ConvertToByteArray());
                    }
                    else
                    {
                        // In the combined mode the image goes into the first row that still lacks
                        // a name, which is the first row of this strategy's block, so each
                        // strategy gets one image.
                        bool added = false;
                        for (int j = 0; j < tableData.Rows.Count && !added; j++)
                        {
                            if (tableData.Rows[j]["StrategyName"].ToString() == "")
                            {
                                tableData.Rows[j][report + "Chart"] = chartImage.ConvertToByteArray();
                                added = true;
                            }
                        }
                    }
                }
                

                #region Cover Page data

                //This information is for the cover page.
                if (!CoverPage.Columns.Contains("StrategyName"))
                { CoverPage.Columns.Add("StrategyName", typeof(string)); }
                // Added before CoverPageParameters_Strategy runs, because that method writes into
                // the last row.
                CoverPage.Rows.Add(StrategyName);
                #endregion

                #region Data Type

                if (!tableData.Columns.Contains("DataType"))
                { tableData.Columns.Add("DataType", typeof(string)); }

                // Numeric code written into the string DataType column of every row: 1 for chart
                // and tabular, 2 for chart only, 3 for tabular only.
                byte mileageType = 1;
                if (_DataTypes == CHART_ONLY)
                {
                    mileageType = 2;
                }
                else if (_DataTypes == TABULAR_ONLY)
                {
                    mileageType = 3;
                }
                //add the data type 
                for (int i = 0; i < tableData.Rows.Count; i++)
                {
                    tableData.Rows[i]["DataType"] = mileageType;

                    //Add Strategy Name if it's not there
                    if (tableData.Rows[i]["StrategyName"].ToString() == "")
                    {
                        tableData.Rows[i]["StrategyName"] = StrategyName;
                    }
                }

                #endregion
                #region Coverpage parameters and table merging

                CoverPageParameters_Strategy(s, CoverPage);

                // Commits the merged and stamped rows before the next strategy adds its own.
                tableData.AcceptChanges();
                // Empties the source table now that its rows have been copied into tableData.
                table.Clear();
                #endregion
            }
            #region Return
            // In the comprehensive report this pass appends its table to the DataSet that the
            // definition pass created. The cover page is not added here. As a result, the table
            // positions follow the call order in GenerateReportDataSet: definition table 0, its
            // cover page 1, then Cost 2, Maint 3, GFP 4, PASER 5 and BRATETOR 6.
            // SubreportDataSourceIndexes relies on exactly these positions.
            if (_IsStrategyComprehensiveReport)
            {
                ReportDataSet.Tables.Add(tableData);
            }
            else
            {
                // A single distribution report replaces the DataSet with two tables. The data is
                // at index 0, which its subreport reads, and the cover page is at index 1, which
                // ReportDataTable returns.
                ReportDataSet = new DataSet();
                ReportDataSet.Tables.Add(tableData);
                ReportDataSet.Tables.Add(CoverPage);
                CoverPage.Dispose();

                tableData.Dispose();
            }
            #endregion
        }

        /// <summary>
        /// Returns the strategy object for an ID and records it in loadedStrat, creating that list
        /// when the caller passed null; the single-report wrappers rely on this. With
        /// _StrategyLoaded set, the _StrategyList object is used as is once its FilterSummary is
        /// non-null. Otherwise an entry in loadedStrat with the same ID is preferred, and
        /// LoadStrategy runs only when no such entry exists. First cannot miss, because callers
        /// pass IDs taken from _StrategyList.
        /// </summary>
        private Strategy CurrentStrategy(int StrategyID, ref List<Strategy> loadedStrat)
        { 
            Strategy s = null;
            if (_StrategyLoaded)
            {
                s = _StrategyList.First(st => st.StrategyID == StrategyID);
                //Load the strategy if it hasn't been loaded.
                if (s.FilterSummary == null)
                {
                    if (loadedStrat != null)
                    {
                        if (loadedStrat.Exists(st => st.StrategyID == StrategyID))
                        {
                            s = loadedStrat.First(st => st.StrategyID == StrategyID);
                        }
                        else
                        {
                            s = LoadStrategy(StrategyID);
                        }
                    }
                    else
                    {
                        s = LoadStrategy(StrategyID);
                        loadedStrat = new List<Strategy>();
                    }
                }
                else if (loadedStrat == null)
                { 
                    loadedStrat = new List<Strategy>();
                }
            }
            else
            {

                if (loadedStrat != null)
                {
                    if (loadedStrat.Exists(st => st.StrategyID == StrategyID))
                    {
                        s = loadedStrat.First(st => st.StrategyID == StrategyID);
                    }
                    else
                    {
                        s = LoadStrategy(StrategyID);
                        loadedStrat = new List<Strategy>();
                    }
                }
                else
                {
                    s = LoadStrategy(StrategyID);
                    loadedStrat = new List<Strategy>();
                }
            }

            // Keeps the same object from being recorded twice, for example when it was just taken
            // from loadedStrat itself.
            if (loadedStrat != null && !loadedStrat.Contains(s))
            {
                loadedStrat.Add(s);
            }
            return s;

        }

        /// <summary>
        /// Single-report wrapper with the same pattern as the distribution wrapper: null list in,
        /// and loaded strategies with new IDs appended to _StrategyList afterwards.
        /// </summary>
        private void GenerateReportDataSet_StrategyDefinition(SqlConnection connection, bool isFiltered)
        {
            List<Strategy> tmp = null;
            GenerateReportDataSet_StrategyDefinition(connection, isFiltered, ref tmp);

            if (_StrategyList != null)
            {
                _StrategyList.AddRange(tmp.Where(ls => !_StrategyList.Any(sl => sl.StrategyID == ls.StrategyID)));
            }
        }

        /// <summary>
        /// Builds one table with a row per plan of each selected strategy, repeating that
        /// strategy's parameters on each of its rows, plus a cover page with one row per strategy.
        /// Columns are added on demand, so the plan columns exist only once some strategy has a
        /// plan.
        /// </summary>
        private void GenerateReportDataSet_StrategyDefinition(SqlConnection connection, bool isFiltered, ref List<Strategy> loadedStrat)
        {
            DataTable CoverPage = new DataTable();
            DataTable table = new DataTable();
            //Add the columns for the strategies.
            //Iterate through the strategies and obtain the plan information. Display that information in tables between the page breaks.
            foreach (int sID in _StrategyList.Select(sl => sl.StrategyID).AsEnumerable())
            {
                Strategy s = CurrentStrategy(sID, ref loadedStrat);

                #region Strategy data table

                string subType = "";
                string treatment = "";
                string mtype = "";
                byte Mind = 1;
                byte Reset = 0;
                string Trigger = "";

                if (!table.Columns.Contains("StrategyName"))
                { table.Columns.Add("StrategyName", typeof(string)); }
                if (!table.Columns.Contains("BaseYear"))
                { table.Columns.Add("BaseYear", typeof(short)); }
                if (!table.Columns.Contains("Inflation"))
                { table.Columns.Add("Inflation", typeof(decimal)); }
                if (!table.Columns.Contains("NumberOfYears"))
                { table.Columns.Add("NumberOfYears", typeof(byte)); }
                if (!table.Columns.Contains("Optimized"))
                { table.Columns.Add("Optimized", typeof(string)); }
                if (!table.Columns.Contains("FilterName"))
                { table.Columns.Add("FilterName", typeof(string)); }

                foreach (OM.Strategy.Plan p in s.Plans)
                {
                    #region Add Columns to the strategy table.
                    if (!table.Columns.Contains("Budget"))
                    { table.Columns.Add("Budget", typeof(decimal)); }
                    if (!table.Columns.Contains("LaneMiles"))
                    { table.Columns.Add("LaneMiles", typeof(decimal)); }
                    if (!table.Columns.Contains("StrategyYear"))
                    { table.Columns.Add("StrategyYear", typeof(short)); }
                    if (!table.Columns.Contains("SubType"))
                    { table.Columns.Add("SubType", typeof(string)); }
                    if (!table.Columns.Contains("TreatmentType"))
                    { table.Columns.Add("TreatmentType", typeof(string)); }
                    if (!table.Columns.Contains("TreatmentTypeCode"))
                    { table.Columns.Add("TreatmentTypeCode", typeof(byte)); }
                    if (!table.Columns.Contains("TreatmentName"))
                    { table.Columns.Add("TreatmentName", typeof(string)); }
                    if (!table.Columns.Contains("Triggers"))
                    { table.Columns.Add("Triggers", typeof(string)); }
                    if (!table.Columns.Contains("Reset"))
                    { table.Columns.Add("Reset", typeof(short)); }
                    if (!table.Columns.Contains("CostPerMile"))
                    { table.Columns.Add("CostPerMile", typeof(decimal)); }
                    #endregion
                    #region 
                    // A plan holds only IDs; names and treatment details come from the strategy's
                    // own subtype and treatment lists.
                    foreach (var ST in s.SubTypes)
                    {
                        if (ST.ID == p.SubTypeID)
                        {
                            subType = ST.Subtype;
                        }
                    }

                    foreach (Treatment t in s.Treatments)
                    {
                        // A treatment matches only when both its treatment ID and its subtype ID
                        // equal the plan's.
                        if (t.TreatmentID == p.TreatmentID && t.SubTypeID == p.SubTypeID)
                        {
                            treatment = t.Name;
                            mtype = t.Type;
                            Reset = t.Reset;
                            Trigger = t.MinTrig.ToString() + " - " + t.MaxTrig.ToString();
                            // The first two letters of the treatment type pick the numeric code:
                            // RC gives 1, RH 2 and PM 3. Any other prefix keeps the previous code,
                            // which starts at 1. A type shorter than two characters throws here.
                            switch (mtype.Substring(0, 2))
                            {
                                case "RC":
                                    {
                                        Mind = 1;
                                    } break;
                                case "RH":
                                    {
                                        Mind = 2;
                                    } break;
                                case "PM":
                                    {
                                        Mind = 3;
                                    } break;
                            }
                        }
                    }
                    table.Rows.Add();
                    // Budget is cost per lane mile times lane miles, for example 40,000 * 2.5 =
                    // 100,000.
                    table.Rows[table.Rows.Count - 1]["Budget"] = p.CostPerLaneMile * p.LaneMiles;
                    table.Rows[table.Rows.Count - 1]["LaneMiles"] = p.LaneMiles;
                    // Plan years count from 1, so year 1 is the base year: with BaseYear b, plan
                    // year 3 becomes b + 2.
                    table.Rows[table.Rows.Count - 1]["StrategyYear"] = s.BaseYear + p.Year - 1;
                    table.Rows[table.Rows.Count - 1]["SubType"] = subType;
                    table.Rows[table.Rows.Count - 1]["TreatmentName"] = treatment;
                    table.Rows[table.Rows.Count - 1]["TreatmentType"] = mtype;
                    table.Rows[table.Rows.Count - 1]["TreatmentTypeCode"] = Mind;
                    table.Rows[table.Rows.Count - 1]["Triggers"] = Trigger;
                    table.Rows[table.Rows.Count - 1]["Reset"] = Reset;
                    table.Rows[table.Rows.Count - 1]["CostPerMile"] = p.CostPerLaneMile;
                    #endregion
                }
                // Rows that still lack a name are the ones just added for this strategy, and only
                // they receive its parameters.
                for (int i = 0; i < table.Rows.Count; i++)
                {
                    if (table.Rows[i]["StrategyName"].ToString() == "")
                    {
                        table.Rows[i]["StrategyName"] = s.StrategyName;
                        table.Rows[i]["BaseYear"] = s.BaseYear;
                        table.Rows[i]["Inflation"] = s.Inflation;
                        table.Rows[i]["NumberOfYears"] = s.Years;
                        if (s.Optimized)
                        { table.Rows[i]["Optimized"] = "Yes"; }
                        else
                        { table.Rows[i]["Optimized"] = "No"; }
                        table.Rows[i]["FilterName"] = s.FilterName;
                    }
                }
                table.AcceptChanges();
                #endregion

                #region Cover Page data

                if (!CoverPage.Columns.Contains("StrategyName"))
                { CoverPage.Columns.Add("StrategyName", typeof(string)); }
                // The row is added first, because CoverPageParameters_Strategy fills the last row.
                CoverPage.Rows.Add(s.StrategyName);

                CoverPageParameters_Strategy(s, CoverPage);

                #endregion
            }
            #region Return
            // Replaces any earlier DataSet, with the definition table at index 0 and the cover
            // page at 1. The comprehensive report then appends the distribution tables after these
            // two.
            ReportDataSet = new DataSet();
            ReportDataSet.Tables.Add(table);
            ReportDataSet.Tables.Add(CoverPage);


            CoverPage.Dispose();
            table.Dispose();
            #endregion
        }

        /// <summary>
        /// The planner data manager supplies the history-map rows and cover page. Copies are taken
        /// because a DataTable can belong to only one DataSet; renaming the copies to Table0 and
        /// Table1 leaves the manager's tables untouched.
        /// </summary>
        private void GenerateReportDataSet_PASERHistoryMap(SqlConnection connection)
        {
            DataTable dataTable = _PlannerDataManager.ReportDataSet.Tables[0].Copy();
            dataTable.TableName = "Table0";
            DataTable coverPage = _PlannerDataManager.PASERHistoryMapReportCoverPage.Copy();
            coverPage.TableName = "Table1";
            ReportDataSet = new DataSet();
            ReportDataSet.Tables.Add(dataTable);
            ReportDataSet.Tables.Add(coverPage);
        }
        
        /// <summary>
        /// Same copy pattern as the history map, but with the general ReportCoverPage. The
        /// manager's ReportDataSet must already be filled when this runs.
        /// </summary>
        private void GenerateReportDataSet_PlannerProjectsByYear(SqlConnection connection)
        {
            DataTable dataTable = _PlannerDataManager.ReportDataSet.Tables[0].Copy();
            dataTable.TableName = "Table0";
            DataTable coverPage = _PlannerDataManager.ReportCoverPage.Copy();
            coverPage.TableName = "Table1";
            ReportDataSet = new DataSet();
            ReportDataSet.Tables.Add(dataTable);
            ReportDataSet.Tables.Add(coverPage);
        }
        /// <summary>
        /// Identical to the projects-by-year pass, so the manager's current ReportDataSet decides
        /// what the condition report shows.
        /// </summary>
        private void GenerateReportDataSet_PlannerCondition(SqlConnection connection)
        {
            DataTable dataTable = _PlannerDataManager.ReportDataSet.Tables[0].Copy();
            dataTable.TableName = "Table0";
            DataTable coverPage = _PlannerDataManager.ReportCoverPage.Copy();
            coverPage.TableName = "Table1";
            ReportDataSet = new DataSet();
            ReportDataSet.Tables.Add(dataTable);
            ReportDataSet.Tables.Add(coverPage);
        }

        /// <summary>
        /// Builds one row per project and road name, with subtype, treatment, centerline and lane
        /// length and surface cost. It then renders two planner-wide charts and pairs the table
        /// with the manager's cover page.
        /// </summary>
        private void GenerateReportDataSet_PlannerProjectSummary(SqlConnection connection)
        {            
            DataTable table = new DataTable();
            table.Columns.Add("PlanName", typeof(string));
            table.Columns.Add("ProjYear", typeof(int));
            table.Columns.Add("SubTypeName", typeof(string));
            table.Columns.Add("MntType", typeof(string));
            table.Columns.Add("Treatment", typeof(string));
            table.Columns.Add("Reset", typeof(int));
            table.Columns.Add("FullName", typeof(string));
            table.Columns.Add("CtrLength", typeof(decimal));
            table.Columns.Add("LaneLength", typeof(decimal));
            
            
            table.Columns.Add("SurfaceCost", typeof(decimal));
            table.Columns.Add("DistanceChart", typeof(Byte[]));
            table.Columns.Add("CostChart", typeof(Byte[]));            

            // Rows come out ordered by project year, then subtype ID, then treatment ID.
            List<Planner.Project> projectData = _Planner.Projects
                .OrderBy(p => p.Year)
                .ThenBy(p => p.SubTypeID)
                .ThenBy(p => p.TreatmentID)
                .ToList();

            string planName = _Planner.PlanName;
            
            foreach(Planner.Project project in projectData)
            {
                // Single throws unless exactly one subtype matches the project, and likewise
                // exactly one treatment below.
                SurfaceSubtype subtype = _Planner.Strategy.SubTypes.Where(s => s.ID == project.SubTypeID).Single();
                Treatment treatment = _Planner.Strategy
                    .Treatments.Where(t => t.TreatmentID == project.TreatmentID && t.SubTypeID == project.SubTypeID).Single();
                // InflationMultiplier is indexed by year offset plus one: a project in the base
                // year reads index 1, one two years later reads index 3.
                decimal inflationMultiplier = (decimal)_Planner.Strategy.InflationMultiplier[project.Year - _Planner.Strategy.BaseYear + 1];
                decimal costPerMile = PlannerDataManager.CostperLaneMile(_Planner, project);
                // Segments are grouped by road name, so a project spanning three roads yields
                // three rows.
                foreach(string roadName in project.Segments.Select(seg=>seg.RoadOM.PR.Name).Distinct().ToList())
                {
                    List<Planner.Segment> segments = project.Segments.Where(seg => seg.RoadOM.PR.Name == roadName).ToList();
                    DataRow row = table.NewRow();
                    row["PlanName"] = planName;
                    row["ProjYear"] = project.Year;
                    row["SubTypeName"] = subtype.Subtype;
                    row["MntType"] = treatment.Type;
                    row["Treatment"] = treatment.Name;
                    row["Reset"] = treatment.Reset;
                    row["FullName"] = roadName;
                    // CtrLength sums centerline miles and LaneLength sums lane miles of the road's
                    // segments. Cost uses lane miles, for example 30,000 per lane mile * 1.5 =
                    // 45,000.
                    row["CtrLength"] = segments.Where(seg=>seg.RoadOM.PR.Name == roadName).Select(s=>s.Miles).Sum();
                    decimal LaneLength = segments.Where(seg => seg.RoadOM.PR.Name == roadName).Select(s => s.LaneMiles).Sum();
                    row["LaneLength"] = LaneLength;
                    row["SurfaceCost"] = costPerMile * LaneLength;



                    table.Rows.Add(row);
                }
            }

            // Both charts cover the whole planner rather than one row, so they are stored once on
            // row 0, and both summary subreports read table 0. An empty summary gets no charts.
            if (table.Rows.Count > 0)
            {
                string DataType = "Lane Miles";
                ChartDataToMP_Planner chartDistanceData = new ChartDataToMP_Planner(_Planner, DataType);
                Image chartDistanceImage = null;
                chartDistanceImage = chartDistanceData.ToChart().GetImage(ImageFormat.Png, new Size(Chart_Width,Chart_Height));

                DataType = "Cost";
                ChartDataToMP_Planner chartCostData = new ChartDataToMP_Planner(_Planner, DataType);
                Image chartCostImage = null;
                chartCostImage = chartCostData.ToChart().GetImage(ImageFormat.Png, new Size(Chart_Width, Chart_Height));

                table.Rows[0]["DistanceChart"] = chartDistanceImage.ConvertToByteArray();
                table.Rows[0]["CostChart"] = chartCostImage.ConvertToByteArray();
            }

            DataTable dataTable = table.Copy();
            dataTable.TableName = "Table0";
            // The summary uses the manager's general cover page, like the other planner reports.
            DataTable coverPage = _PlannerDataManager.ReportCoverPage.Copy();
            coverPage.TableName = "Table1";
            ReportDataSet = new DataSet();
            ReportDataSet.Tables.Add(dataTable);
            ReportDataSet.Tables.Add(coverPage);                        
        }                

        /// <summary>
        /// Splits a cost or maintenance chart table, whose columns are years, into ten-year blocks.
        /// Each remaining row is written once per block: block d puts source columns 10d to 10d+9
        /// into Year1..Year10 at output row i + d * entry. With 15 columns and 3 rows left, block 0
        /// fills Year1-Year10 of rows 0-2. Block 1 fills Year1-Year5 of rows 3-5, and StartYear
        /// goes from BaseYear to BaseYear + 10.
        /// </summary>
        private DataTable LoadTabularData_CostAndMaint(Strategy s, DataTable table, string report)
        {
            //Remove the rows that are not shown, for better formatting. 
            table.Rows[6].Delete();
            table.Rows[5].Delete();            
            table.Rows[1].Delete();
            table.Rows[0].Delete();

            // Rows are deleted from the highest index down. Rows still in the Added state are
            // removed at once by Delete, so the lower indices still point at the intended rows.
            // entry, the number of rows left, is the stride between blocks in the output.
            byte entry = (byte) table.Rows.Count; //Record How many entries there are in what was left.
                        
            int intConvert = 0;
            byte Decade = 0;            
            
            int myIntValue = 0;//should be okay since dates will never be in the decimals.
            decimal myDecValue = 0;
            decimal decConvert = 0;

            int startYear = s.BaseYear;
            
            // Every source column is a year here, so 15 columns mean 15 years and two blocks.
            byte columnCount = (byte)table.Columns.Count;

            DataTable newTable = new DataTable();
            //Create the Columns
            for (int i = 1; i <= 10; i++)
            {
                // Cost values go into whole-number int columns; maintenance values keep decimals.
                if (report == "Cost")//integer value            
                {
                    newTable.Columns.Add("Year" + i.ToString(), typeof(int));                
                }
                else//decimal value
                {
                    newTable.Columns.Add("Year" + i.ToString(), typeof(decimal));
                }
            }
            newTable.Columns.Add("MaintType", typeof(string));
            newTable.Columns.Add("StartYear", typeof(int));
            newTable.Columns.Add("Decade", typeof(byte));


            do
            {                
                for (int i = 0; i < table.Rows.Count; i++)
                {
                    newTable.Rows.Add();
                    byte decrement;
                    //change the integer value to account for early cutoff years.
                    if (columnCount - (Decade * 10) > 10)                    
                    {                        
                        // A full block reads ten columns, j = 0..9.
                        decrement = 9; 
                    }
                    else                    
                    {                        
                        // A partial last block reads what remains: 15 columns in block 1 give 15 -
                        // 10 - 1 = 4, so j = 0..4 and Year6..Year10 stay empty.
                        decrement = (byte)(columnCount - (Decade * 10) - 1); 
                    }                    
                                    
                    for (int j = 0; j <= decrement; j++)
                    {
                        string str = table.Rows[i][j + (Decade * 10)].ToString();
                        // Dollar signs and thousands separators are stripped, so "$1,250" parses
                        // as 1250. A cell that still fails to parse repeats the last value parsed,
                        // starting from 0.
                        str = Regex.Replace(str, "[$,]", "");
                        
                        if (report == "Cost")
                        {
                            if (int.TryParse(str, out intConvert))//Check for dates being dates or empty caused by Maint!=0
                            {
                                myIntValue = intConvert;
                            }
                            newTable.Rows[i + (Decade * entry)][j] = myIntValue;
                        }
                        else
                        {
                            if (decimal.TryParse(str, out decConvert))//Check for dates being dates or empty caused by Maint!=0
                            {
                                myDecValue = decConvert;
                            }
                            newTable.Rows[i + (Decade * entry)][j] = myDecValue;
                        }
                    }
                    newTable.Rows[i + (Decade * entry)]["StartYear"] = startYear;
                    newTable.Rows[i + (Decade * entry)]["Decade"] = Decade;                    
                    // Labels follow position among the remaining rows: first Prev Maint, second
                    // Rehab, third Recon. Further rows get no label.
                    switch (i)
                    {
                        case 0:
                            {
                                newTable.Rows[i + (Decade * entry)]["MaintType"] = "Prev Maint";
                            } break;
                        case 1:
                            {
                                newTable.Rows[i + (Decade * entry)]["MaintType"] = "Rehab";
                            } break;
                        case 2:
                            {
                                newTable.Rows[i + (Decade * entry)]["MaintType"] = "Recon";
                            } break;
                    }
                }
                Decade++;
                // The loop stops once 10 * Decade reaches the column count: 10 columns give one
                // block, and 15 or 20 give two.
                startYear = startYear + 10;                
            }
            while (columnCount > (10 * Decade));

            newTable.AcceptChanges();            
            return newTable;

        }

        /// <summary>
        /// Splits a PASER or BRATETOR table, where column 0 is the initial state and the later
        /// columns are years, into ten-year blocks. Each remaining row is written once per block.
        /// Its values go into Year1..Year10 and the matching averages into the Avg columns. The
        /// initial value and average are repeated, and a rating label goes into columnName.
        /// </summary>
        private DataTable LoadTabularData_PaserAndBRATETOR(Strategy s, DataTable table, decimal[] averages, string caption, string columnName)
        {
            //Remove the first 2 rows in the list for better formatting. 
            table.Rows[1].Delete();
            table.Rows[0].Delete();
            // Rows 1 then 0 are deleted, highest first for the same index reason as in the cost
            // reshaper; entry is the stride between blocks.
            byte entry = (byte) table.Rows.Count; //Record How many entries there are in what was left.

            int bratetorValue = 10;
            int intConvert = 0;
            byte Decade = 0;

            decimal myDecValue = 0;//should be okay since dates will never be in the decimals.
            decimal decConvert = 0;

            // A numeric caption sets the first rating label. Labels then count down by one per
            // row, for example 10, 9, 8, and restart at that value in each block.
            if (int.TryParse(caption, out intConvert))
            {
                //Replaces BRATETOR value in columns names with values from the tables
                bratetorValue = intConvert;
            }

            int decreaseValue = bratetorValue;
            int startYear = s.BaseYear;
            // Column 0 holds the initial state, so the number of years is one less than the column
            // count.
            int columnCount = table.Columns.Count - 1;


            DataTable newTable = new DataTable();
            #region Add Columns
            newTable.Columns.Add("Initial", typeof(decimal));
            for (int i = 1; i <= 10; i++)
            {
                newTable.Columns.Add("Year" + i.ToString(), typeof(decimal));
            }
            newTable.Columns.Add("InitialAvg", typeof(decimal));
            for (int i = 1; i <= 10; i++)
            {
                newTable.Columns.Add("Year" + i.ToString() + "Avg", typeof(decimal));
            }
            newTable.Columns.Add("StartYear", typeof(int));
            newTable.Columns.Add("Decade", typeof(byte));
            newTable.Columns.Add(columnName, typeof(sbyte));
            #endregion
            #region Populate Table
            do
            {                
                for (int i = 0; i < table.Rows.Count; i++)
                {
                    //Add a new row 
                    newTable.Rows.Add();
                    byte decrement;
                    //change the integer value to account for early cutoff years.
                    if (columnCount - (Decade * 10) > 10)
                    {
                        // Here j runs 1..10, because output column j is Year j, right after
                        // Initial, and source column j + 10 * Decade is the same year.
                        decrement = 10;
                    }
                    else
                    {
                        // A partial last block: 25 columns give columnCount 24, so block 2 reads
                        // 24 - 20 = 4 years and the loop then stops.
                        decrement = (byte)(columnCount - (Decade * 10) );
                    }
                    for (int j = 1; j <= decrement; j++)
                    {
                        string str = table.Rows[i][j + (Decade * 10)].ToString();
                        str = Regex.Replace(str, "[,]", "");
                        if (decimal.TryParse(str, out decConvert))//Check for dates being dates or empty caused by Maint!=0
                        {
                            myDecValue = decConvert;
                        }

                        newTable.Rows[i + (Decade * entry)][j] = myDecValue;
                        // averages needs at least columnCount + 1 entries, because the last index
                        // read is columnCount.
                        newTable.Rows[i + (Decade * entry)]["Year" + j.ToString() + "Avg"] = averages[j + (Decade * 10)];
                    }

                    // The initial value from column 0 and averages[0] are repeated on the rows of
                    // every block.
                    string istr = table.Rows[i][0].ToString();
                    istr = Regex.Replace(istr, "[,]", "");
                    if (decimal.TryParse(istr, out decConvert))//Check for dates being dates or empty caused by Maint!=0
                    {
                        myDecValue = decConvert;
                    }
                    newTable.Rows[i + (Decade * entry)]["Initial"] = myDecValue;
                    newTable.Rows[i + (Decade * entry)]["InitialAvg"] = averages[0];


                    newTable.Rows[i + (Decade * entry)]["StartYear"] = startYear;
                    newTable.Rows[i + (Decade * entry)]["Decade"] = Decade;
                    newTable.Rows[i + (Decade * entry)][columnName] = bratetorValue;

                    // Each following row gets the next lower rating label.
                    bratetorValue--;
                }
                Decade++;
                startYear = startYear + 10;
                // Restores the first label for the next block.
                bratetorValue = decreaseValue;
            }
            while (columnCount > 10 * Decade);
            #endregion
            #region Cleanup
            newTable.AcceptChanges();
            #endregion
            return newTable;
        }

        /// <summary>
        /// Splits a good/fair/poor table whose column 0 is the initial count, column 1 the initial
        /// percentage, and later columns value/percentage pairs per year, so ten years span 20
        /// columns. Output columns mirror that layout (Initial, Initialpct, Year1, Year1pct ...
        /// Year10pct), so source column j + 20 * Decade goes into output column j. For example, 22
        /// source columns give columnCount 20, block 0 copies columns 1..21 and the loop stops.
        /// </summary>
        private DataTable LoadTabularData_GoodFairPoor(Strategy s, DataTable table)
        {
            //Remove first 3 rows in the list for better formatting. 
            table.Rows[2].Delete();
            table.Rows[1].Delete();
            table.Rows[0].Delete();
            // Rows 2, 1 and 0 are deleted, highest first; entry is the stride between blocks.
            byte entry = (byte)table.Rows.Count; //Record How many entries there are in what was left.
            byte Decade = 0;

            int basicLimit = 20;
            int columnIndexOffset = 1;

            decimal myDecValue = 0;//should be okay since dates will never be in the decimals.
            decimal decConvert = 0;

            int startYear = s.BaseYear;
            
            // The two leading columns hold the initial count and percentage.
            byte columnCount = (byte)(table.Columns.Count -2);

            DataTable newTable = new DataTable();
            newTable.Columns.Add("Initial", typeof(decimal));
            newTable.Columns.Add("Initialpct", typeof(decimal));
            for (int i = 1; i <= 10; i++)
            {
                newTable.Columns.Add("Year" + i.ToString(), typeof(decimal));
                newTable.Columns.Add("Year" + i.ToString() + "pct", typeof(decimal));
            }
            newTable.Columns.Add("GFP", typeof(string));
            newTable.Columns.Add("StartYear", typeof(int));
            newTable.Columns.Add("Decade", typeof(byte));

            do
            {
                
                for (int i = 0; i < table.Rows.Count; i++)
                {
                    //Add a new row 
                    newTable.Rows.Add();
                    byte decrement;
                    //change the integer value to account for early cutoff years.
                    if (columnCount - (Decade * basicLimit) > basicLimit)
                    {
                        // j = 1..21 reaches Year10pct, the last year column of a full block.
                        decrement = 21;
                    }
                    else
                    {
                        // A partial block: 30 source columns give columnCount 28, so block 1 has
                        // 28 - 20 + 1 = 9 and j = 1..9.
                        decrement = (byte)(columnCount - (Decade * basicLimit) + columnIndexOffset );
                    }
                    
                    for (int j = 1; j <= decrement; j++)
                    {

                        string str = table.Rows[i][j + (Decade * basicLimit)].ToString();
                        str = Regex.Replace(str, "[,]", "");
                        if (decimal.TryParse(str, out decConvert))//Check for dates being dates or empty caused by Maint!=0
                        {
                            myDecValue = decConvert;
                        }

                        newTable.Rows[i + (Decade * entry)][j] = myDecValue;

                    }
                    // The initial count comes from column 0 and the percentage from column 1, with
                    // thousands separators stripped.
                    string istr = table.Rows[i][0].ToString();
                    istr = Regex.Replace(istr, "[,]", "");
                    if (decimal.TryParse(istr, out decConvert))//Check for dates being dates or empty caused by Maint!=0
                    {
                        myDecValue = decConvert;
                    }
                    newTable.Rows[i + (Decade * entry)]["Initial"] = myDecValue;
                    istr = table.Rows[i][1].ToString();
                    istr = Regex.Replace(istr, "[,]", "");
                    if (decimal.TryParse(istr, out decConvert))//Check for dates being dates or empty caused by Maint!=0
                    {
                        myDecValue = decConvert;
                    }
                    newTable.Rows[i + (Decade * entry)]["Initialpct"] = decConvert;
                    
                    newTable.Rows[i + (Decade * entry)]["StartYear"] = startYear;
                    newTable.Rows[i + (Decade * entry)]["Decade"] = Decade;
                    // Labels follow position: first remaining row Good, second Fair, third Poor.
                    switch (i)
                    {
                        case 0:
                            {
                                newTable.Rows[i + (Decade * entry)]["GFP"] = "Good";
                            } break;
                        case 1:
                            {
                                newTable.Rows[i + (Decade * entry)]["GFP"] = "Fair";
                            } break;
                        case 2:
                            {
                                newTable.Rows[i + (Decade * entry)]["GFP"] = "Poor";
                            } break;
                    }
                }
                Decade++;
                // Twenty columns make ten years, so StartYear advances by 10 per block.
                startYear = startYear + 10;
   
            }
            while (columnCount > (basicLimit * Decade));
            
            
            #region Clean-up
            newTable.AcceptChanges();
            #endregion            
            return newTable;

        }

        #region Clean Up
        /// <summary>
        /// Lets a caller supply a ready DataSet, which ReportDataTable and the subreport mapping
        /// then read instead of a generated one.
        /// </summary>
        public void SetReportData(DataSet dataSet)
        {
            ReportDataSet = dataSet;
        }


        /// <summary>
        /// Setup the custom report options.
        /// </summary>
        /// <param name="reportInfo">Information about the report being opened.</param>
        /// <param name="propertyGrid">Report options property grid.</param>
        /// <param name="rootEnum">Property enumerator for the root of the property grid.</param>
        public override void SetupReportOptions(ReportInfo reportInfo,
                                                VisualHint.SmartPropertyGrid.PropertyGrid propertyGrid, PropertyEnumerator rootEnum)
        {
            // Unknown IDs add no options. The five distribution reports get the data-type choice,
            // PlannerCondition gets the mileage choice, and other reports get none.
            StrategyReportID id;
            if (!Enum.TryParse(reportInfo.ID, true, out id))
            {
                return;
            }
            switch (id)
            {
                case StrategyReportID.StrategyCostDistribution : 
                case StrategyReportID.StrategyMaintPerformed : 
                case StrategyReportID.StrategyPASERDistribution : 
                case StrategyReportID.StrategyGFPDistribution : 
                case StrategyReportID.StrategyBRATETORDistribution :
                    {
                        // The cast yields null for a ReportInfo that is not a UserReportInfo; then
                        // no saved value is read and the default applies.
                        SetupReportOptions_DataTypes(propertyGrid, rootEnum, reportInfo as UserReportInfo);
                    }  break;
                case StrategyReportID.PlannerCondition : 
                    {
                        SetupReportOptions_MileageType(propertyGrid, rootEnum, reportInfo as UserReportInfo);
                    }  break;
            }
        }
        
        private void SetupReportOptions_DataTypes(VisualHint.SmartPropertyGrid.PropertyGrid propertyGrid, PropertyEnumerator rootEnum, UserReportInfo reportInfo)
        {
 
            if (reportInfo != null)
            {
                // A saved value is taken only when it matches a label exactly; otherwise whatever
                // _DataTypes already holds stays.
                string dataTypeParameter = reportInfo.GetParameterValue("DataTypes");
                if (!dataTypeParameter.IsNullOrEmpty() && DataTypeItems.Contains(dataTypeParameter))
                {
                    _DataTypes = dataTypeParameter;
                }
            }

            //If still not set, set data types to the first item in the list
            if (_DataTypes.IsNullOrEmpty())
            {
                // The first key is CHART_TABULAR, so both tables and charts are the default.
                _DataTypes = _DataTypesList.First().Key;
            }

            int dataTypesPropOrder = 0;

            // Binds the grid row to this object's DataTypes property by name, so renaming that
            // property breaks the option. The displayed-as attribute limits the choices to the
            // labels, shown through the registered list feel.
            PropertyEnumerator xml = propertyGrid.AppendProperty(rootEnum, dataTypesPropOrder, "Data Types", this, "DataTypes", string.Empty,
            new PropertyValueDisplayedAsAttribute(DataTypeItems));
            xml.Property.Feel = propertyGrid.GetRegisteredFeel("list");
        }

        /// <summary>
        /// Gets or sets the selected data type of the report.
        /// </summary>
        public string DataTypes
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return _DataTypes; }
            set
            {
                // Notifies only on a real change. The value is not checked against the labels, and
                // text that is none of the three leaves distribution reports without tables or
                // charts.
                if (_DataTypes != value)
                {
                    _DataTypes = value;
                    OnPropertyChanged("DataTypes");
                }
            }
        }


        private void SetupReportOptions_MileageType(VisualHint.SmartPropertyGrid.PropertyGrid propertyGrid, PropertyEnumerator rootEnum, UserReportInfo reportInfo)
        {

            if (reportInfo != null)
            {
                // Same rule as for data types: a saved MileType is used only when it matches a
                // mileage label exactly.
                string mileageParameter = reportInfo.GetParameterValue("MileType");
                if (!mileageParameter.IsNullOrEmpty() && MileageItems.Contains(mileageParameter))
                {
                    _MileType = mileageParameter;
                }
            }

            //If still not set, set the mileage type to the last item in the list
            if (_MileType.IsNullOrEmpty())
            {
                _MileType = _MileageType.Last().Key;
            }

            int MileageTypePropOrder = 77;

            // Binds the grid row to the MileType property by name, listing the mileage labels.
            PropertyEnumerator xml = propertyGrid.AppendProperty(rootEnum, MileageTypePropOrder, "Mileage Type", this, "MileType", string.Empty,
            new PropertyValueDisplayedAsAttribute(MileageItems));
            xml.Property.Feel = propertyGrid.GetRegisteredFeel("list");
        }

        /// <summary>
        /// Gets or sets the selected mileage type of the report.
        /// </summary>
        public string MileType
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return _MileType; }
            set
            {
                // Notifies only on a real change; the value is not checked against the labels.
                if (_MileType != value)
                {
                    _MileType = value;
                    OnPropertyChanged("MileType");
                }
            }
        }

        /// <summary>
        /// Backing fields for the two options; both stay null until a setup method or setter
        /// assigns them. Only _DataTypes is read during data generation.
        /// </summary>
        private string _DataTypes, _MileType;

        #endregion

        /// <summary>
        /// The order matters. BRATETOR is rebuilt at the base year before the filter summary is built. A
        /// non-null FilterSummary is what CurrentStrategy treats as "already loaded".
        /// </summary>
        private Strategy LoadStrategy(int sID)
        {
            // Called only from CurrentStrategy, which records the result in loadedStrat.
            Strategy s = Strategy.Load(sID);

            s.Load();

            StrategyDataManager.RebuildBRATETORAtBaseYear(s, false);
            s.FilterSummary_Build();

            return s;
        }

        /// <summary>
        /// Gets report data
        /// </summary>
        public override DataTable ReportDataTable
        {
            get 
            {
                StrategyReportID id;
                // Table 0 is returned for PlannerProject and table 1 otherwise, which in the
                // two-table layouts built here is the cover page. An unparsable ID falls back to
                // StrategyComprehensive, whose table 1 is the definition cover page. The result is
                // null while no DataSet exists.
                Enum.TryParse(base.Options.ReportID, true, out id);
                if (id == StrategyReportID.PlannerProject)
                {
                    return ReportDataSet?.Tables[0];
                }
                else
                {
                    return ReportDataSet?.Tables[1];
                }
             }
        }

        /// <summary>
        /// Key is subreport name, value is data source index in report dataset
        /// </summary>
        public override Dictionary<string, byte> SubreportDataSourceIndexes
        {
            get 
            {
                // A fresh dictionary on each read; unknown IDs return it empty.
                Dictionary<string, byte> result = new Dictionary<string, byte>();
                StrategyReportID id;
                Enum.TryParse(base.Options.ReportID, true, out id);
                switch (id)
                {
                    case StrategyReportID.StrategyComprehensive:
                        {
                            // Index 1, the definition cover page, is the table ReportDataTable
                            // returns; the distribution tables follow at 2 to 6.
                            result.Add("StrategyDefinition_rpt", 0);
                            result.Add("StrategyCostDistribution_rpt", 2);
                            result.Add("StrategyMaintPerformed_rpt", 3);    
                            result.Add("StrategyGFPDistribution_rpt", 4);   
                            result.Add("StrategyPaserDistribution_rpt", 5); 
                            result.Add("StrategyBRATETORDistribution_rpt", 6);   
                            
                        } break;
                    case StrategyReportID.StrategyCostDistribution : 
                        {
                            result.Add("StrategyCostYearDtlSubreport", 0);
                        }  break;
                    case StrategyReportID.StrategyMaintPerformed : 
                        {
                            result.Add("MaintYearDtlSubreport", 0);
                        }  break;
                    case StrategyReportID.StrategyPASERDistribution : 
                        {
                            result.Add("PaserYearDtlSubreport", 0);
                        }  break;
                    case StrategyReportID.StrategyGFPDistribution : 
                        {
                            result.Add("GFPYearDtlSubreport", 0);
                        }  break;
                    case StrategyReportID.StrategyBRATETORDistribution : 
                        {
                            result.Add("BRATETORYearDtlSubreport", 0);
                        }  break;
                    case StrategyReportID.StrategyDefinition : 
                        {
                            result.Add("StrategyDefinitionSubreport", 0);
                        }  break;
                    case StrategyReportID.PASERHistoryMap:
                        {
                            result.Add("PASERHistoryMap_Subreport", 0);
                        } break;
                    case StrategyReportID.PlannerComprehensive :
                        {
                            result.Add("PlannerProjectsByYear_rpt", 0);
                        } break;
                    case StrategyReportID.PlannerCondition:
                        {
                            result.Add("PlannerCondition_Subreport", 0);
                        } break;
                    case StrategyReportID.PlannerProjectsByYear :
                        {
                            result.Add("PlannerProjectsByYear_rpt", 0);
                        }  break;
                    case StrategyReportID.PlannerProjectSummary:
                        {
                            // Both summary subreports read table 0: the data rows, with both chart
                            // images on row 0.
                            result.Add("PlannerProjectSummary_Charts", 0);
                            result.Add("PlannerProjectSummary_Data", 0);
                        } break;       
                }

                return result; 
             }
        }

        #region Supporting types
        /// <summary>
        /// Member order matters. The first member is the fallback when a parse in this class fails,
        /// and numeric report IDs parse to the member at that position, so "3" gives
        /// StrategyPASERDistribution.
        /// </summary>
        public enum StrategyReportID
        {
            StrategyComprehensive,
            StrategyCostDistribution,
            StrategyMaintPerformed,
            StrategyPASERDistribution,
            StrategyGFPDistribution,
            StrategyBRATETORDistribution,
            StrategyDefinition,
            PlannerComprehensive,
            PlannerCondition,
            PlannerProjectsByYear,
            PlannerProjectSummary,
            PlannerProject,
            PASERHistoryMap
        }
        #endregion
    }
}
