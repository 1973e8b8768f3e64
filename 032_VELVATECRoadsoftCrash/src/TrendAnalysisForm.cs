/*
 * Draws a chart of crash counts, with one crash attribute as the series and a time unit or another
 * attribute on the X axis. The user picks what to plot in a property grid beside the chart. The
 * constructors fix the data scope: all crashes, crashes matched by the filter builder, or a
 * caller's table of crash IDs. For the caller's table, each query copies the IDs into a #Trend
 * temp table. Load disables the controls, and Shown builds the lookup arrays, fills the grid and
 * calls PopulateChart. PopulateChart runs GetData, which turns stored procedure rows into the
 * _Groups count matrix, and then PlotData, which builds the chart series and axes and saves the
 * choices. Grid edits come back through the PropertyChanged handler and replot, and clicking a
 * plotted point fetches the matching crash IDs into a separate crash list form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using DALRINOR.Common.PCL;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Entity.Storage.TSQL;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.SmartPropertyGrid;

using C1.Win.C1Chart;

using VisualHint.SmartPropertyGrid;

using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Core.Filter;
using VELVATEC.Roadsoft.Shared;

using PropertyChangedEventArgs = VisualHint.SmartPropertyGrid.PropertyChangedEventArgs;
using BorderStyleEnum = C1.Win.C1ChartBase.BorderStyleEnum;

namespace VELVATEC.Roadsoft.Crash
{
    /// <summary>
    /// Shared state moves in one direction for each plot. The grid holds the user's choices as
    /// display strings. GetData copies them into _CurrSelectedSeries_str, _CurrSelectedxAxis_str
    /// and _CurrSelectedxAxis and fills _Groups. PlotData, the export code, the click handler and
    /// BuildDetailHeading then read those fields. They therefore describe the last plot drawn, not
    /// whatever the grid shows at the moment.
    /// </summary>
    internal class TrendAnalysisForm : RSLDCBaseForm
    {

        /// <summary>Crash attribute to be plotted</summary>
        [Serializable]
        [TypeConverter(typeof(EnumDescriptionTypeConverter<ChartS>))]
        public enum ChartS : byte
        {
            /// <summary>
            /// PlotData saves these numeric values to the crash module settings, and
            /// PopulateUserSettings reads them back. No member has the value 0, so a stored 0 means
            /// nothing was saved and falls back to GreatestInjSev. The grid shows the Description
            /// text, and _DescToName maps that text back to the member name for parsing.
            /// </summary>
            [Description("Area Type")] AreaType = 1,
            [Description("Crash Type")] CrashType = 2,
            [Description("Greatest Injury Severity")] GreatestInjSev = 3,
            [Description("Lane Departure")] LaneDeparture = 4,
            [Description("Lighting")] Lighting = 5,
            [Description("Severity")] Severity = 6,
            [Description("Surface Condition")] SurfaceCondition = 7,
            [Description("Weather")] Weather = 8,
            [Description("Work Zone Activity")] WorkZoneAct = 9,
            [Description("Work Zone Type")] WorkZoneTyp = 10,
            [Description("Older Driver")] OlderDriver = 11,
            [Description("Young Driver")] YoungDriver = 12,
            [Description("Animals")] Animals = 13,
            [Description("Alcohol Involvement")] Alcohol = 14,
            [Description("Drug Involvement")] Drug = 15,

            /// <summary>
            /// This is the only series without a lookup table. GetSeriesValues turns it into a
            /// single series with code 0 named "Total Crashes". No X axis member has this
            /// description, so the series-equals-X-axis check never blocks it.
            /// </summary>
            [Description("Total Crashes")] TotalCrashes = 16
        }

        /// <summary>X axis plotting choice</summary>
        [Serializable]
        [TypeConverter(typeof(EnumDescriptionTypeConverter<ChartX>))]
        internal enum ChartX : byte
        {
            /// <summary>
            /// Year, Month and Day are numeric axes filled by GetNumeric. Every later member is a
            /// lookup-table axis: SetxAxisArraySize loads its codes and GetZlk fills its counts.
            /// The value is saved as TrendXaxis, and a stored 0 falls back to Year.
            /// </summary>
            [Description("Year")] Year = 1,
            [Description("Month")] Month = 2,
            [Description("Day")] Day = 3,
            [Description("Time of Day")] Time = 4,
            [Description("Severity")] Severity = 5,
            [Description("Lighting")] Lighting = 6,
            [Description("Weather")] Weather = 7,
            [Description("Surface Condition")] SurfaceCondition = 8,
            [Description("Older Driver")] OlderDriver = 9,
            [Description("Young Driver")] YoungDriver = 10,
            [Description("Lane Departure")] LaneDeparture = 11,
            [Description("Area Type")] AreaType = 12,
            [Description("Work Zone Activity")] WorkZoneAct = 13,
            [Description("Work Zone Type")] WorkZoneTyp = 14,
            [Description("Crash Type")] CrashType = 15,
            [Description("Animals")] Animals = 16,
            [Description("Alcohol Involvement")] Alcohol = 17,
            [Description("Drug Involvement")] Drug = 18
        }

        /// <summary>Types of charts available</summary>
        [Serializable]
        [TypeConverter(typeof(EnumDescriptionTypeConverter<ChartType>))]
        internal enum ChartType : byte
        {
            /// <summary>
            /// The value is saved as TrendChart, and a stored 0 falls back to Bar. Each description
            /// equals its member name, so the grid's display string parses with Enum.TryParse
            /// directly, without going through _DescToName.
            /// </summary>
            [Description("Bar")] Bar = 1,
            [Description("Stacked")] Stacked = 2,
            [Description("Pie")] Pie = 3,
            [Description("Plot")] Plot = 4,
            [Description("Radar")] Radar = 5,
            [Description("Bubble")] Bubble = 6
        }

        /// <summary>Types of color styles available</summary>
        [Serializable]
        [TypeConverter(typeof(EnumDescriptionTypeConverter<ColorScheme>))]
        internal enum ColorScheme : byte
        {
            /// <summary>
            /// SetChartType maps each member to the chart's ColorGeneration value of the same name,
            /// and Default means no generated palette. PopulateSmartPropGrid resets the choice to
            /// Default on every rebuild, and it is never written to the settings.
            /// </summary>
            [Description("Apex")] Apex = 1,
            [Description("Aspect")] Aspect = 2,
            [Description("Concourse")] Concourse = 3,
            [Description("Default")] Default = 4,
            [Description("Equity")] Equity = 5,
            [Description("Flow")] Flow = 6,
            [Description("Foundry")] Foundry = 7,
            [Description("Greyscale")] Greyscale = 8,
            [Description("Metro")] Metro = 9,
            [Description("Office")] Office = 10,
            [Description("Oriel")] Oriel = 11,
            [Description("Origin")] Origin = 12,
            [Description("Paper")] Paper = 13,
            [Description("Standard")] Standard = 14,
            [Description("Technic")] Technic = 15,
            [Description("Trek")] Trek = 16,
            [Description("Urban")] Urban = 17
        }

        /// <summary>
        /// Fixed grid properties use ids -1 to -19, and the root category uses 0. The per-value
        /// series checkboxes take ids from -30 downward, computed as -30 - i for series index i.
        /// Every id of -30 or lower is therefore treated as a checkbox by the change handler.
        /// </summary>
        private enum PropertyIDs
        {
            Series = -1,
            Xaxis = -2,
            ChartType = -3,
            FromDt = -4,
            ToDt = -5,
            Section_InclExcl = -6,
            SeriesClearAll = -7,
            SeriesSelectAll = -8,

            Section_Settings = -9,
            DspLegend = -10,
            DspPointLabels = -11,
            FillChart = -12,
            ColorScheme = -13,

            Section_Filter = -14,
            Filter = -15,

            CopyChart = -16,
            CopyData = -17,
            Print = -18,

            LabelCompass = -19
        }

        /// <summary>
        /// Determines if the form has been closed or not
        /// </summary>
        public bool NotLoaded => _NotLoaded;

        private bool _NotLoaded;

        private ViewManager _ViewManager;
        /// <summary>generic settings data, which are actually associated with CrashModuleSettings</summary>
        private CrashModuleSettings _UserSettings;

        /// <summary>
        /// Holds one entry per calendar year from _FromDate to _ToDate, both ends included. For
        /// example, a From year of Y and a To year of Y+3 give [Y, Y+1, Y+2, Y+3]. LoadYearArray
        /// rebuilds it whenever either date changes in the grid.
        /// </summary>
        private int[] _YearRange;
        /// <summary>
        /// Holds the descriptions of the current lookup-table X axis, in Code order. Each index is
        /// the X position that category is plotted at once SetZlkCodesForPlotting has renumbered
        /// the codes.
        /// </summary>
        private string[] _Range;
        /// <summary>
        /// SetxAxisArraySize first fills this with the real lookup codes, and GetZlk maps row codes
        /// to positions through it. SetZlkCodesForPlotting then overwrites it with the positions 0
        /// to n-1, which become the chart's X values and the export's X column.
        /// </summary>
        private int[] _RangeCode;
        /// <summary>
        /// The row count of the current X axis lookup table. It sets the lengths of the three range
        /// arrays and bounds the loops in CalcOrder and BuildDetailHeading.
        /// </summary>
        private int _MaxRange;
        /// <summary>
        /// The number of used entries in the three series arrays. Loops over the series stop at
        /// this count, and entries from this index up to MaxNumOfSeries are ignored by those loops.
        /// </summary>
        private int _SeriesCount;

        /// <summary>
        /// The crash date range passed to the stored procedures. It starts from the settings, and
        /// the filtered constructor narrows it to the supplied crashes' own earliest and latest
        /// dates. The From and To grid properties can change it later.
        /// </summary>
        private DateTime _FromDate;
        private DateTime _ToDate;

        /// <summary>
        /// PopulateUserSettings restores these choices from the settings. Only the first grid fill
        /// in Form_Shown uses them; every later rebuild takes its values from the grid itself.
        /// </summary>
        private ChartType _UserChartType;
        private ChartS _UserSeries;
        private ChartX _UserXaxis;
        private bool _UserShowPts;
        private bool _UserShowLegend;
        private bool _UserFill;

        /// <summary>
        /// PopulateArrayData fills these with the month values 1 to 12 and the weekday values 1 to
        /// 7. They serve as X values on the chart and as the X codes sent for a clicked point.
        /// </summary>
        private int[] _MonthRange = new int[12];
        private int[] _DayRange = new int[7];

        /// <summary>
        /// Caps both the number of series and the categories per series, and _Groups and the series
        /// arrays are sized from these caps. A lookup table with more than 35 rows would not fit in
        /// them.
        /// </summary>
        private const byte MaxNumOfSeries = 35;
        private const byte MaxXaxis = 35;
        /// <summary>
        /// The longest checkbox label shown in the grid. Longer value names are cut to 32
        /// characters (ShorterNameMax33 - 1), while the full name stays in _SeriesName for the
        /// legend, export and headings.
        /// </summary>
        private const byte ShorterNameMax33 = 33;
        /// <summary>
        /// Three parallel arrays describe the current series: its lookup code, its description and
        /// whether it is plotted. Index i pairs with the grid checkbox whose id is -30 - i.
        /// </summary>
        private int[] _SeriesCode = new int[MaxNumOfSeries];
        private string[] _SeriesName = new string[MaxNumOfSeries];
        private bool[] _SeriesSelected = new bool[MaxNumOfSeries];

        private string _CurrSelectedSeries_str;
        private string _CurrSelectedxAxis_str;
        /// <summary>
        /// The resolved X axis of the last plot. The Series branch of the PropertyChanged handler
        /// passes this value on when it rebuilds the grid, instead of rereading the grid's X axis.
        /// </summary>
        private ChartX _CurrSelectedxAxis;
        /// <summary>
        /// The top of the Filter box text, saying whether animal crashes are included. It is
        /// rebuilt in Form_Load and on every Series or X axis change, and filter builder criteria
        /// are appended after it.
        /// </summary>
        private string _AnimalIncl;

        /// <summary>
        /// Crash counts indexed as [series][category], 35 by 35. PopulateArrayData allocates it
        /// once, ClearGroupsArray zeroes it before each plot, and GetNumeric or GetZlk fills it.
        /// </summary>
        private int[][] _Groups;
        /// <summary>
        /// Keeps the original lookup codes from before renumbering. The click handler uses them to
        /// turn a plotted category position back into the code the detail stored procedure expects,
        /// and BuildDetailHeading uses them to find the category's name.
        /// </summary>
        private int[] _RangeCode_sv;
        /// <summary>
        /// Maps the grid's description text to enum member names for ChartS and ChartX. For
        /// example, "Time of Day" maps to "Time" and "Greatest Injury Severity" maps to
        /// "GreatestInjSev", because Enum.TryParse only accepts member names or numbers.
        /// </summary>
        private Dictionary<string, string> _DescToName;

        /// <summary>
        /// The text shown in the read-only Filter box. When the grid is built, an empty value is
        /// replaced by _AnimalIncl.
        /// </summary>
        private string _Filter;
        private byte _FilterType;

        /// <summary>
        /// The crash IDs supplied by the filtered constructor. Each query copies them into the
        /// one-column #Trend table with SqlBulkCopy, which by default maps source columns to
        /// destination columns by position.
        /// </summary>
        private DataTable _FilteredCrashTable;
        private CrashModuleManager _CrashModuleManager;

        /// <summary>
        /// The column order here must match the line assembled in ExportChartData: count, X value,
        /// X name, series code, series name, chart header.
        /// </summary>
        private const string CSV_HEADER = "Count,xAxis,xAxis Name,Series,Series Abbreviation,Chart Heading";
        private const string SUCCESSFUL = "Export completed successfully.  Output is located in: ";
        private const string CRASHTRENDANALYSIS = "Crash Trend Analysis";

        private System.ComponentModel.IContainer components;
        private C1Chart c1Chart1;
        private TableLayoutPanel tableLayoutPanel1;
        private C1Chart _CrashTrendChart;
        private VisualHint.SmartPropertyGrid.PropertyGrid _SmartPropertyGrid;
        private FlowLayoutPanel _FlowLayoutPanel;
        private Button _CloseBtn;
        private Button _FilterBtn;
        private Button _copyToClipboard;
        private Button _ExportButton;
        private Button _PrintButton;


        /// <summary>
        /// Constructor use when first opening the form in the NON filtered state
        /// </summary>
        /// <param name="crashModuleManager"></param>
        /// <param name="settings"></param>
        internal TrendAnalysisForm(CrashModuleManager crashModuleManager, CrashModuleSettings settings)
            : this(crashModuleManager)
        {
            // Only this constructor shows the filter button. The designer creates it disabled and
            // hidden, and PopulateChart later enables it but never shows it, so it stays hidden in
            // the filtered constructors.
            _FilterBtn.Enabled = true;
            _FilterBtn.Visible = true;

            // With an empty filter, PopulateSmartPropGrid shows the animal-crash text in the
            // Filter box instead. _FilterType keeps its default of 0, which is the all-crashes
            // scope.
            _Filter = string.Empty;

            PopulateUserSettings(settings);
        }

        /// <summary>
        /// Constructor use when first opening the form in the FILTERED state
        /// </summary>
        /// <param name="crashModuleManager"></param>
        /// <param name="settings"></param>
        /// <param name="filteredCrashTable"></param>
        /// <param name="filter"></param>
        public TrendAnalysisForm(CrashModuleManager crashModuleManager, CrashModuleSettings settings,
                                 DataTable filteredCrashTable, string filter)
            : this(crashModuleManager)
        {
            // The settings are read first so that the query below can replace their saved dates
            // with the filtered crashes' own range.
            _Filter = filter;

            PopulateUserSettings(settings);

            // A null or empty table falls back to scope 0, all crashes, even though a filter text
            // was passed in and will be displayed.
            if (filteredCrashTable != null && filteredCrashTable.Rows.Count > 0)
            {
                _FilteredCrashTable = filteredCrashTable;

                _FilterType = 2; // _FilteredCrashTable

                var gui = CoreUtils.GlobalUserInfo;
                // The #Trend temp table is local to one database session. Creating it, bulk
                // copying into it and joining against it therefore all run on this one connection
                // inside one transaction.
                using (var conn = new SqlConnection(((SqlServerConnectionInfo)gui.ConnectionInfo).ADONETConnectionString))
                {
                    conn.Open();
                    using (DbTransaction trans = conn.BeginTransaction())
                    {
                        // Drops any #Trend already left on this session, then creates it keyed on
                        // ID. Because of that key, duplicate IDs in the supplied table make the
                        // bulk copy fail, and the handler of the calling code sees the exception.
                        string tempTable = "IF (SELECT OBJECT_ID('tempdb..#Trend')) is not null DROP TABLE #Trend; " +
                                           "Create TABLE #Trend (ID int NOT NULL PRIMARY KEY)";
                        DALUtils.Inline.ExecuteNonQuery(trans, tempTable);

                        // Passing the open transaction enlists the bulk copy in the same
                        // transaction that created #Trend on this connection.
                        var bulkCopy = new SqlBulkCopy(conn, SqlBulkCopyOptions.Default, (SqlTransaction)trans);
                        bulkCopy.DestinationTableName = "#Trend";
                        bulkCopy.WriteToServer(_FilteredCrashTable);

                        // Finds the earliest and latest crash date among the supplied crash IDs by
                        // joining CRASH against #Trend.
                        string selStmt = "SELECT min(c.crashDate) as s_dt, max(c.CrashDate) as e_dt " +
                                         "FROM dbo.CRASH c INNER JOIN #Trend on #Trend.ID=c.ID";

                        // When animal crashes are excluded, the date range also ignores rows with
                        // the Animal flag set and rows with CrashType 18.
                        if (!_CrashModuleManager.AnimalCrashesIncluded)
                        {
                            selStmt += " WHERE c.Animal=0 AND c.CrashType!=18";
                        }

                        // The aggregates always return one row. When no crashes match, the values
                        // are DBNull and the dates from the user settings stay.
                        var row = DALUtils.Inline.GetDataRow(trans, selStmt);

                        if (row != null && row["s_dt"] != DBNull.Value && row["e_dt"] != DBNull.Value)
                        {
                            // these override the values stored in _UserSettings
                            _FromDate = (DateTime)row["s_dt"];
                            _ToDate = (DateTime)row["e_dt"];
                        }

                        // #Trend is dropped before the commit. FillTable and FillIDDetailTable
                        // recreate it for each of their own queries.
                        DALUtils.Inline.ExecuteNonQuery(trans, "DROP TABLE #Trend");
                        trans.Commit();
                    }
                    conn.Close();
                }
            }
            else
            {
                _FilterType = 0;
            }
        }


        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="crashModuleManager"></param>
        /// <param name="settings"></param>
        /// <param name="filteredCrashTable"></param>
        /// <param name="filter"></param>
        /// <param name="formCaption"></param>
        internal TrendAnalysisForm(CrashModuleManager crashModuleManager, CrashModuleSettings settings,
                                   DataTable filteredCrashTable, string filter, string formCaption)
            : this(crashModuleManager, settings, filteredCrashTable, filter)
        {
            // An empty caption keeps the designer title. PlotData compares Text against that title
            // to decide whether to add the caption as a second header line.
            if (formCaption.Length > 0)
            {
                // The caption is truncated before line breaks are replaced, and each newline
                // becomes two spaces. The title can therefore exceed 100 characters: for example,
                // 100 characters containing two newlines give 102.
                if (formCaption.Length > 100)
                {
                    Text = formCaption.Substring(0, 100).Replace("\n", "  ");
                }
                else
                {
                    Text = formCaption.Replace("\n", "  ");
                }
            }
        }


        /// <summary>
        /// Shared by all the public constructors. It builds the controls, swaps in images from the
        /// resources, keeps the crash module manager and view manager, and styles the grid. It
        /// loads no crash data; that waits until Form_Shown.
        /// </summary>
        private TrendAnalysisForm(CrashModuleManager crashModuleManager)
        {
            InitializeComponent();

            // Override the Designer image
            _FilterBtn.Image = Properties.Resources.application_form_add;
            _copyToClipboard.Image = Properties.Resources.page_copy;

            _CloseBtn.Image = Shared.Properties.Resources.cancel;
            _ExportButton.Image = Properties.Resources.table_export;
            _PrintButton.Image = Shared.Properties.Resources.printer;

            _CrashModuleManager = crashModuleManager;

            _ViewManager = _CrashModuleManager.ViewManager;

            _SmartPropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithoutComments);
        }

        #region Form Level Event Handlers
        /// <summary>
        /// Sets DialogResult to Cancel before closing, so a caller that showed the form modally
        /// gets Cancel back.
        /// </summary>
        private void _CloseBtn_Click(object sender, EventArgs e)
        {
            try
            {
                DialogResult = DialogResult.Cancel;
                Close();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <skeyword>trendAnalysis_GetIDDetail</skeyword>
        private void _CrashTrendChart_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                int series = 0;
                int indexY = 0;
                int indexY1 = 0;

                // Only clicks inside the plot area are handled. Clicks on the header, the legend
                // or the axes do nothing.
                ChartRegionEnum cre = _CrashTrendChart.ChartRegionFromCoord(e.X, e.Y);

                if (cre == ChartRegionEnum.PlotArea)
                {
                    // Asks the first chart group which series and point lie under the mouse,
                    // judging by the Y coordinate. When the call returns false, nothing opens.
                    if (!_CrashTrendChart.ChartGroups.Group0.CoordToDataIndex(e.X, e.Y, CoordinateFocusEnum.YCoord, ref series, ref indexY, ref indexY1)) return;

                    if (series > -1 && indexY > -1)
                    {
                        // The chart holds only the selected series, so the clicked series is
                        // looked up among the selected ones only.
                        List<int> activeSeriesCodes = new List<int>();
                        List<string> activeSeriesNames = new List<string>();
                        for (int i = 0; i < _SeriesCount; i++)
                        {
                            if (_SeriesSelected[i] == true)
                            {
                                activeSeriesCodes.Add(_SeriesCode[i]);
                                activeSeriesNames.Add(_SeriesName[i]);
                            }
                        }

                        if (activeSeriesCodes.Count == 0) return;

                        // Filled Plot and Radar charts add series in order of their totals, so the
                        // clicked series is matched by its label.
                        int active = activeSeriesNames.IndexOf(_CrashTrendChart.ChartGroups.Group0.ChartData.SeriesList[series].Label);
                        if (active < 0) return;

                        // This is the lookup Code of the clicked series value, which the detail
                        // procedure expects as @SeriesCode.
                        int seriesCode = activeSeriesCodes[active];

                        // indexY is the point's position along the X data. The switch below turns
                        // it into the X code.
                        short xAxisCode = 0;
                        short.TryParse(indexY.ToString(), out xAxisCode);

                        // Converts the position into the X value the query expects. Year gives the
                        // calendar year, Month gives 1 to 12, Day gives 1 to 7, and lookup axes
                        // give the original code saved in _RangeCode_sv. For example, the third
                        // month point has position 2, and _MonthRange[2] is 3.
                        switch (_CurrSelectedxAxis)
                        {
                            case ChartX.Year:
                                short.TryParse(_YearRange[xAxisCode].ToString(), out xAxisCode);
                                break;
                            case ChartX.Month:
                                short.TryParse(_MonthRange[xAxisCode].ToString(), out xAxisCode);
                                break;
                            case ChartX.Day:
                                short.TryParse(_DayRange[xAxisCode].ToString(), out xAxisCode);
                                break;
                            default:
                                short.TryParse(_RangeCode_sv[xAxisCode].ToString(), out xAxisCode);
                                break;
                        }

                        // FillIDDetailTable replaces this table through its ref parameter and
                        // opens the crash list itself when rows come back.
                        DataTable detailTable = new DataTable();

                        FillIDDetailTable(ref detailTable, seriesCode, xAxisCode, activeSeriesNames[active]);
                    }
                }
            }
            catch (Exception ex)
            {
                PortableUtils.DisplayException(ex, this);
            }
        }

        private void _FilterBtn_Click(object sender, EventArgs e)
        {
            try
            {
                // The current grid values are read as display strings before the filter dialog
                // opens. PopulateSmartPropGrid, further down, clears the grid and rebuilds it from
                // these values.
                string strSeriesSel = _SmartPropertyGrid.FindProperty((int)PropertyIDs.Series).Property.Value.DisplayString.ToString();
                string strXaxisSel = _SmartPropertyGrid.FindProperty((int)PropertyIDs.Xaxis).Property.Value.DisplayString.ToString();
                string strChartTypeSel = _SmartPropertyGrid.FindProperty((int)PropertyIDs.ChartType).Property.Value.DisplayString.ToString();
                string strDspLegend = _SmartPropertyGrid.FindProperty((int)PropertyIDs.DspLegend).Property.Value.DisplayString.ToString();
                string strDspPointLabels = _SmartPropertyGrid.FindProperty((int)PropertyIDs.DspPointLabels).Property.Value.DisplayString.ToString();
                string strFillChart = _SmartPropertyGrid.FindProperty((int)PropertyIDs.FillChart).Property.Value.DisplayString.ToString();

                // The series and X axis strings are descriptions, so they go through _DescToName
                // first. An unknown text leaves the name null, TryParse fails, and the enum value
                // is 0.
                string name;
                _DescToName.TryGetValue(strXaxisSel, out name);
                ChartX xAxisSel;
                Enum.TryParse<ChartX>(name, out xAxisSel);

                _DescToName.TryGetValue(strSeriesSel, out name);
                ChartS seriesSel;
                Enum.TryParse<ChartS>(name, out seriesSel);

                ChartType chartType;
                Enum.TryParse<ChartType>(strChartTypeSel, out chartType);

                // Checkbox properties display "Yes" or "No" because PopulateSmartPropGrid set
                // those display values, so the text is compared directly.
                bool dspLegend = false;
                bool dspPointLabels = false;
                bool fillChart = false;
                if (strDspLegend == "Yes") { dspLegend = true; }
                if (strDspPointLabels == "Yes") { dspPointLabels = true; }
                if (strFillChart == "Yes") { fillChart = true; }

                BindingList<FilterCriteria> bindingList = new BindingList<FilterCriteria>();
                short filterID = 0;
                string filterName = null;

                // Any result other than Cancel applies the filter builder's current criteria
                // string to the trend chart.
                if (FilterBuilderForm.GetUnsavedFilterBuilder(
                        _CrashModuleManager.ViewManager.CurrentView.MapLayers[RoadsoftLayerType.Crash] as BuiltinMapLayer,
                        this, out filterID, out bindingList, out filterName) != System.Windows.Forms.DialogResult.Cancel)
                {
                    if (_CrashModuleManager.FilterBuilder.CriteriaString == "")  // dialog result not "Cancel", nothing to filter with
                    {
                        // With no criteria, the scope returns to all crashes, and the Filter box
                        // shows only the animal-crash text.
                        _Filter = _AnimalIncl;
                        _FilterType = 0;
                    }
                    else
                    {
                        // The criteria text is shown under the animal-crash header. Scope 1 makes
                        // FillTable and FillIDDetailTable call the filter builder's
                        // CreateFilterTempTable on their connection.
                        _Filter = _AnimalIncl + _CrashModuleManager.FilterBuilder.CriteriaString;

                        _FilterType = 1; // _CrashModuleManager.FilterBuilder
                    }

                    // Rebuilding the grid also reloads the series values through GetSeriesValues,
                    // so every value is checked again afterwards.
                    PopulateSmartPropGrid(seriesSel, xAxisSel, chartType, dspPointLabels, dspLegend, fillChart);

                    PopulateChart();
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void Form_Load(object sender, System.EventArgs e)
        {
            // The wait cursor stays on until the finally block in Form_Shown restores it.
            Cursor = Cursors.WaitCursor;

            // disable until all data is populated
            _SmartPropertyGrid.Enabled = false;
            _CloseBtn.Enabled = false;
            _FilterBtn.Enabled = false;
            _CrashTrendChart.Enabled = false;

            // This is the same animal-crash header text that the Series and X axis branches of the
            // change handler rebuild.
            string incl = _CrashModuleManager.AnimalCrashesIncluded ? "Included" : "Excluded";
            _AnimalIncl = "Filter:\r\n\r\nAnimal Crashes:  " + incl + "\r\n";
        }

        private void Form_Shown(object sender, System.EventArgs e)
        {
            try
            {
                // The order matters. PopulateArrayData creates _Groups, _DescToName and the year
                // array. PopulateSmartPropGrid then loads the series arrays. PopulateChart reads
                // the grid and the arrays that both steps set up.
                PopulateArrayData();

                PopulateSmartPropGrid(_UserSeries, _UserXaxis, _UserChartType, _UserShowPts, _UserShowLegend, _UserFill);

                PopulateChart();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        private void _PlotBtn_Click(object sender, EventArgs e)
        {
            try
            {
                // Makes the same checks as PlotFromDropdown. Plotting is refused when the series
                // and X axis show the same description, for example both "Weather".
                string strSeriesSel = _SmartPropertyGrid.FindProperty((int)PropertyIDs.Series).Property.Value.DisplayString.ToString();
                string strXaxisSel = _SmartPropertyGrid.FindProperty((int)PropertyIDs.Xaxis).Property.Value.DisplayString.ToString();

                if (strSeriesSel == strXaxisSel)
                {
                    System.Windows.Forms.MessageBox.Show(this, "Change series or X axis to plot.", "Series and X Axis Match", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    // The flag turns true as soon as any of the 35 entries is selected, so
                    // PopulateChart runs only when at least one value is checked.
                    bool isEmptySeriesGroup = false;

                    for (int i = 0; i < MaxNumOfSeries; i++)
                    {
                        if (_SeriesSelected[i] == true)
                        {
                            isEmptySeriesGroup = true;
                        }
                    }

                    if (isEmptySeriesGroup == true)
                    {
                        PopulateChart();
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show(this, "Select at least 1 value to plot.", "Missing Series", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _CopyBtn_Click(object sender, EventArgs e)
        {
            // Renders the chart as a PNG at a fixed 2000 by 1600 pixels, whatever its size on
            // screen.
            _CrashTrendChart.SaveImage(ImageFormat.Png, new Size(2000, 1600));
        }

        private void _SendBtn_Click(object sender, EventArgs e)
        {
            string path = string.Empty;

            using (SaveFileDialog saveDlg = new SaveFileDialog())
            {
                // Builds names of the form RS_<series>by <x axis>_M_D_YYYY_H_M.csv, with no zero
                // padding. The spaces are removed next, so "Crash Type" by "Year" gives
                // RS_CrashTypebyYear_ followed by the numbers.
                string shortFileName = "RS_" + _CurrSelectedSeries_str + "by " + _CurrSelectedxAxis_str + "_" + DateTime.Now.Month.ToString() + "_" + DateTime.Now.Day.ToString() + "_" + DateTime.Now.Year.ToString() + "_" + DateTime.Now.Hour.ToString() + "_" + DateTime.Now.Minute.ToString() + ".csv";
                // remove spaces if found
                shortFileName = shortFileName.Replace(" ", string.Empty);
                saveDlg.FileName = shortFileName;
                saveDlg.Title = "Export Chart Data to CSV";
                saveDlg.DefaultExt = ".csv";
                saveDlg.Filter = @"CSV | *.csv";

                // path is still empty at this point, so it always becomes the Personal folder.
                // That folder is the one named in the success message.
                if (string.IsNullOrEmpty(path))
                {
                    path = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                }

                if (saveDlg.ShowDialog(this) == DialogResult.OK)
                {
                    // The dialog returns a full path, and Path.Combine returns a rooted second
                    // argument unchanged, so the file is written where the user chose.
                    ExportChartData(path, saveDlg.FileName);
                }
            }
        }

        private void _PrintButton_Click(object sender, EventArgs e)
        {
            _CrashTrendChart.PrintChart();  // use default print settings
        }

        private void _SmartPropertyGrid_HyperLinkPropertyClicked(object sender, PropertyHyperLinkClickedEventArgs e)
        {
            try
            {
                // Hyperlink ids are the fixed PropertyIDs values. Print and CopyChart do the same
                // work as the Print and Copy buttons.
                switch (e.PropertyEnum.Property.Id)
                {
                    case (int)PropertyIDs.Print:
                        _CrashTrendChart.PrintChart();  // use default print settings
                        break;
                    case (int)PropertyIDs.CopyChart:
                        _CrashTrendChart.SaveImage(ImageFormat.Png, new Size(2000, 1600));
                        break;
                    case (int)PropertyIDs.CopyData:
                        string path = string.Empty;

                        // Offers a folder picker that starts in the Personal folder and allows new
                        // folders to be created.
                        using (FolderBrowserDialog browserDlg = new FolderBrowserDialog())
                        {
                            browserDlg.Description = "Select a folder to save the Export to:";

                            if (string.IsNullOrEmpty(path))
                            {
                                path = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                            }

                            browserDlg.SelectedPath = path;
                            browserDlg.ShowNewFolderButton = true;

                            if (browserDlg.ShowDialog(this) == DialogResult.OK)
                            {
                                path = browserDlg.SelectedPath;
                            }
                        }
                        break;
                    case (int)PropertyIDs.SeriesClearAll:
                        // Clears both the selection flag and the matching checkbox, found by id
                        // -30 - i, so the array and the grid agree afterwards.
                        for (int i = 0; i < _SeriesCount; i++)
                        {
                            if (_SeriesSelected[i] == true)
                            {
                                _SeriesSelected[i] = false;
                                int ptyID = (i * -1) - 30;
                                PropertyEnumerator pe = _SmartPropertyGrid.FindProperty(ptyID);
                                if (pe != null)
                                {
                                    pe.Property.Value.SetValue(false);
                                }
                            }
                        }
                        break;
                    case (int)PropertyIDs.SeriesSelectAll:
                        // Selects every value of the current series, updating the array and each
                        // checkbox found by id -30 - i. For example, index 4 uses id -34.
                        for (int i = 0; i < _SeriesCount; i++)
                        {
                            if (_SeriesSelected[i] == false)
                            {
                                _SeriesSelected[i] = true;
                                int ptyID = (i * -1) - 30;
                                PropertyEnumerator pe = _SmartPropertyGrid.FindProperty(ptyID);
                                if (pe != null)
                                {
                                    pe.Property.Value.SetValue(true);
                                }
                            }
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _SmartPropertyGrid_MouseEnter(object sender, EventArgs e)
        {
            // Refits the label column width each time the mouse enters the grid.
            _SmartPropertyGrid.AdjustLabelColumn();
        }

        private void _SmartPropertyGrid_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                switch (e.PropertyEnum.Property.Id)
                {
                    // A date change only rebuilds the year range here. The replot at the end of
                    // this handler then queries with the new dates.
                    case (int)PropertyIDs.FromDt:
                        PropertyEnumerator pe = _SmartPropertyGrid.FindProperty((int)PropertyIDs.FromDt);
                        DateTime dtSel = (DateTime)pe.Property.Value.GetValue();
                        // The From date is stored as picked, while the To date below keeps only
                        // its date part.
                        _FromDate = dtSel;

                        LoadYearArray();
                        break;
                    case (int)PropertyIDs.ToDt:
                        pe = _SmartPropertyGrid.FindProperty((int)PropertyIDs.ToDt);
                        dtSel = (DateTime)pe.Property.Value.GetValue();
                        _ToDate = dtSel.Date;

                        LoadYearArray();
                        break;
                    // Changing the series reloads its values, updates the crash map layer's animal
                    // visibility and rebuilds the grid, keeping the chart type and display
                    // settings.
                    case (int)PropertyIDs.Series:
                        {
                            pe = _SmartPropertyGrid.FindProperty((int)PropertyIDs.Series);
                            string name = pe.Property.Value.DisplayString.ToString();
                            _DescToName.TryGetValue(name, out name);
                            ChartS seriesSel;
                            Enum.TryParse<ChartS>(name, out seriesSel);

                            GetSeriesValues(seriesSel);

                            var crashML = _CrashModuleManager.ViewManager.CurrentView.MapLayers[RoadsoftLayerType.Crash] as CrashMapLayer;
                            // The crash map layer shows animal crashes only while animals are
                            // either the series or the X axis of the last plot.
                            crashML.AnimalCrashesVisible = seriesSel == ChartS.Animals || _CurrSelectedxAxis == ChartX.Animals;
                            string incl = _CrashModuleManager.AnimalCrashesIncluded ? "Included" : "Excluded";
                            _AnimalIncl = "Filter:\r\n\r\nAnimal Crashes:  " + incl + "\r\n";

                            // Clearing _Filter makes the rebuilt grid show only the animal-crash
                            // header text in the Filter box.
                            _Filter = "";
                            ChartType chartType;
                            Enum.TryParse<ChartType>(_SmartPropertyGrid.FindProperty((int)PropertyIDs.ChartType).Property.Value.DisplayString.ToString(), out chartType);
                            bool showPts = _SmartPropertyGrid.FindProperty((int)PropertyIDs.DspPointLabels).Property.Value.DisplayString.ToString() == "Yes";
                            bool showLegend = _SmartPropertyGrid.FindProperty((int)PropertyIDs.DspLegend).Property.Value.DisplayString.ToString() == "Yes";
                            bool fill = _SmartPropertyGrid.FindProperty((int)PropertyIDs.FillChart).Property.Value.DisplayString.ToString() == "Yes";
                            // Passes _CurrSelectedxAxis, the X axis of the last plot, because the
                            // grid is about to be cleared and rebuilt.
                            PopulateSmartPropGrid(seriesSel, _CurrSelectedxAxis, chartType, showPts, showLegend, fill);

                            // after populate property grid, delete series value chosen by from Include/Exclude Values of Series
                            pe = _SmartPropertyGrid.FindProperty(-30);
                            if (pe != null)
                            {
                                // Deletes checkbox properties while the enumerator still points at
                                // one with id -30 or lower. It then appends one checked box per
                                // series value, matching GetSeriesValues, which selected every
                                // value.
                                while (pe.Property != null && pe.Property.Id <= -30)
                                {
                                    _SmartPropertyGrid.DeleteProperty(pe);
                                }
                            }

                            PropertyEnumerator peRoot = _SmartPropertyGrid.FindProperty((int)PropertyIDs.Section_InclExcl);

                            for (int i = 0; i < _SeriesCount; i++)
                            {
                                string newDesc = _SeriesName[i].ToString();
                                if (newDesc.Length > ShorterNameMax33)
                                {
                                    newDesc = newDesc.Substring(0, ShorterNameMax33 - 1);  // truncate display but value still saved to _SeriesName[i]
                                }

                                pe = _SmartPropertyGrid.AppendManagedProperty(peRoot, (i * -1) - 30, newDesc, typeof(bool), true, "");
                                pe.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("checkbox");
                                pe.Property.Value.Look = new PropertyCheckboxLook();
                                pe.Property.Value.ResetDisplayedValues(new[] { "Yes", "No" });
                            }

                            _SmartPropertyGrid.AdjustLabelColumn();
                            _SmartPropertyGrid.Refresh();
                        }
                        break;
                    case (int)PropertyIDs.Xaxis:
                        {
                            // An X axis change rebuilds the grid with the newly chosen axis and
                            // the current series. PopulateSmartPropGrid reloads the series values,
                            // so every value is checked again.
                            string name = _SmartPropertyGrid.FindProperty((int)PropertyIDs.Xaxis).Property.Value.DisplayString.ToString();
                            _DescToName.TryGetValue(name, out name);
                            ChartX xAxisSel;
                            Enum.TryParse<ChartX>(name, out xAxisSel);

                            string seriesName = _SmartPropertyGrid.FindProperty((int)PropertyIDs.Series).Property.Value.DisplayString.ToString();
                            _DescToName.TryGetValue(seriesName, out seriesName);
                            ChartS seriesSel;
                            Enum.TryParse<ChartS>(seriesName, out seriesSel);

                            var crashML = _CrashModuleManager.ViewManager.CurrentView.MapLayers[RoadsoftLayerType.Crash] as CrashMapLayer;
                            crashML.AnimalCrashesVisible = seriesSel == ChartS.Animals || xAxisSel == ChartX.Animals;
                            string incl = _CrashModuleManager.AnimalCrashesIncluded ? "Included" : "Excluded";
                            _AnimalIncl = "Filter:\r\n\r\nAnimal Crashes:  " + incl + "\r\n";

                            _Filter = "";
                            ChartType chartType;
                            Enum.TryParse<ChartType>(_SmartPropertyGrid.FindProperty((int)PropertyIDs.ChartType).Property.Value.DisplayString.ToString(), out chartType);
                            bool showPts = _SmartPropertyGrid.FindProperty((int)PropertyIDs.DspPointLabels).Property.Value.DisplayString.ToString() == "Yes";
                            bool showLegend = _SmartPropertyGrid.FindProperty((int)PropertyIDs.DspLegend).Property.Value.DisplayString.ToString() == "Yes";
                            bool fill = _SmartPropertyGrid.FindProperty((int)PropertyIDs.FillChart).Property.Value.DisplayString.ToString() == "Yes";
                            PopulateSmartPropGrid(seriesSel, xAxisSel, chartType, showPts, showLegend, fill);
                            break;
                        }
                    default:
                        break;
                }

                #region Series Value Selection (_SeriesSelected[])

                // "Include/Exclude Values of Series"
                if (e.PropertyEnum.Property.Id <= -30)  // series value check boxes start at -30
                {
                    // Turns the checkbox id back into the series index. For example, id -33 gives
                    // (-33 + 30) * -1 = 3.
                    int inc = (e.PropertyEnum.Property.Id + 30) * -1;

                    // Flips the stored flag instead of reading the checkbox, so the array stays in
                    // step only if each checkbox change reaches this handler exactly once.
                    if (_SeriesSelected[inc] == true)
                    {
                        _SeriesSelected[inc] = false;
                    }
                    else
                    {
                        _SeriesSelected[inc] = true;
                    }
                }

                // Every property change ends in a replot attempt, including changes to dates,
                // display settings and checkboxes.
                PlotFromDropdown(sender, e);

                #endregion
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _SmartPropertyGrid_PropertySelected(object sender, PropertySelectedEventArgs e)
        {
            _SmartPropertyGrid.AdjustComments(true);
        }
        #endregion

        /// <summary>
        /// Builds the heading used for the drill down into a selected element in the chart (left-click element with mouse)
        /// </summary>
        /// <param name="xAxisCode"></param>
        /// <param name="seriesName"></param>
        /// <returns></returns>
        private string BuildDetailHeading(int xAxisCode, string seriesName)
        {
            // Builds a heading such as "Month:  March   Weather:  " followed by the series value
            // name, with two spaces after each colon and three between the parts. If an exception
            // occurs, the heading stays empty.
            string strRetVal = "";

            try
            {
                String xAxisName = "";
                switch (_CurrSelectedxAxis)
                {
                    case ChartX.Year:
                        xAxisName = xAxisCode.ToString();
                        break;
                    case ChartX.Month:
                        switch (xAxisCode)
                        {
                            case 1: xAxisName = "January"; break;
                            case 2: xAxisName = "February"; break;
                            case 3: xAxisName = "March"; break;
                            case 4: xAxisName = "April"; break;
                            case 5: xAxisName = "May"; break;
                            case 6: xAxisName = "June"; break;
                            case 7: xAxisName = "July"; break;
                            case 8: xAxisName = "August"; break;
                            case 9: xAxisName = "September"; break;
                            case 10: xAxisName = "October"; break;
                            case 11: xAxisName = "November"; break;
                            case 12: xAxisName = "December"; break;
                            default: break;
                        }
                        break;
                    case ChartX.Day:
                        switch (xAxisCode)
                        {
                            case 1: xAxisName = "Sunday"; break;
                            case 2: xAxisName = "Monday"; break;
                            case 3: xAxisName = "Tuesday"; break;
                            case 4: xAxisName = "Wednesday"; break;
                            case 5: xAxisName = "Thursday"; break;
                            case 6: xAxisName = "Friday"; break;
                            case 7: xAxisName = "Saturday"; break;
                            default: break;
                        }
                        break;
                    default: //time,severity,lighting,weather,surface,age,teen,lanedep,area,workact,worktype,crashtype
                        // Searches for the description whose original code matches the clicked
                        // code. If several entries matched, the last one would win.
                        for (int i = 0; i < _MaxRange; i++)
                        {
                            if (_RangeCode_sv[i] == xAxisCode)
                            {
                                xAxisName = _Range[i].ToString();
                            }
                        }
                        break;
                }
                strRetVal = _CurrSelectedxAxis_str + ":  " + xAxisName + "   " + _CurrSelectedSeries_str + ":  " + seriesName;
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }

            return strRetVal;
        }

        /// <summary>
        /// Fills _SeriesOrder with series indexes sorted by each series' total count over the
        /// plotted categories: descending for Plot, ascending for Radar. Ties keep the lower index
        /// first, because only a strictly larger or smaller total replaces the current candidate.
        /// For example, totals [5, 12, 7] give the Plot order [1, 2, 0] and the Radar order [0, 2,
        /// 1].
        /// </summary>
        private void CalcOrder(int[] _SeriesOrder, ChartType currSelectedChartType)
        {
            try
            {
                // One total per series slot; 35 is the same as MaxNumOfSeries.
                int[] total = new int[35];
                int depth = 0;

                switch (_CurrSelectedxAxis)
                {
                    case ChartX.Year:
                        // depth is the number of filled categories per series. For example, a
                        // range from year Y to Y+3 gives 4.
                        depth = _ToDate.Year - _FromDate.Year + 1; // current year inclusive
                        break;
                    case ChartX.Month:
                        depth = 12; // Jan - Dec
                        break;
                    case ChartX.Day:
                        depth = 7; // Sun - Sat
                        break;
                    case ChartX.Time:
                    case ChartX.Severity:
                    case ChartX.Lighting:
                    case ChartX.Weather:
                    case ChartX.SurfaceCondition:
                    case ChartX.OlderDriver:
                    case ChartX.YoungDriver:
                    case ChartX.LaneDeparture:
                    case ChartX.AreaType:
                    case ChartX.WorkZoneAct:
                    case ChartX.WorkZoneTyp:
                    case ChartX.CrashType:
                    case ChartX.Animals:
                    case ChartX.Alcohol:
                    case ChartX.Drug:
                        depth = _MaxRange;
                        break;
                    default:
                        depth = _ToDate.Year - _FromDate.Year + 1; // current year inclusive
                        break;
                }

                for (int series = 0; series < _SeriesCount; series++)
                {
                    for (int counter = 0; counter < depth; counter++)
                    {
                        total[series] = total[series] + _Groups[series][counter];
                    }
                }

                int order = 0;

                if (currSelectedChartType == ChartType.Plot)
                {
                    for (int cycle = 0; cycle < _SeriesCount; cycle++)
                    {
                        int max = -1;
                        int pos = -1;

                        for (int series = 0; series < _SeriesCount; series++)
                        {
                            if (total[series] > max)
                            {
                                max = total[series];
                                pos = series;
                            }
                        }
                        _SeriesOrder[order] = pos;
                        order++;
                        // -1 is below any real count, so marking the chosen series with it stops
                        // it from being picked again.
                        total[pos] = -1;
                    }
                }
                if (currSelectedChartType == ChartType.Radar)
                {
                    for (int cycle = 0; cycle < _SeriesCount; cycle++)
                    {
                        int min = 99999999;
                        int pos = -1;

                        for (int series = 0; series < _SeriesCount; series++)
                        {
                            if (total[series] < min)
                            {
                                min = total[series];
                                pos = series;
                            }
                        }
                        _SeriesOrder[order] = pos;
                        order++;
                        // 99999999 is above any expected count, so marking the chosen series with
                        // it stops it from being picked again.
                        total[pos] = 99999999;
                    }
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }


        /// <summary>
        /// Zeroes every cell because GetNumeric and GetZlk only write up to the last category a
        /// series returns. Without this step, the cells after it would keep the counts from the
        /// previous plot.
        /// </summary>
        private void ClearGroupsArray()
        {
            for (int series = 0; series < MaxNumOfSeries; series++)
            {
                for (int category = 0; category < MaxXaxis; category++)
                {
                    _Groups[series][category] = 0;
                }
            }
        }

        /// <summary>
        /// Writes one CSV line per selected series and plotted category, under CSV_HEADER, and
        /// builds the whole text in memory before writing it in one call.
        /// </summary>
        private void ExportChartData(string path, string fileName)
        {
            try
            {
                string csv = CSV_HEADER;

                int itemToBeWrittenCnt = 0;

                // Sets how many categories are written per series: the year count, 12, 7 or the
                // lookup row count.
                switch (_CurrSelectedxAxis)
                {
                    case ChartX.Year:
                        itemToBeWrittenCnt = _YearRange.Length;
                        break;
                    case ChartX.Month:
                        itemToBeWrittenCnt = _MonthRange.Length;
                        break;
                    case ChartX.Day:
                        itemToBeWrittenCnt = _DayRange.Length;
                        break;
                    default:
                        itemToBeWrittenCnt = _RangeCode.Length;
                        break;
                }

                for (int series = 0; series < _SeriesCount; series++)
                {
                    if (_SeriesSelected[series] == true)
                    {
                        for (int category = 0; category < itemToBeWrittenCnt; category++)
                        {
                            int count = _Groups[series][category];
                            int xAxis = 0;
                            string xAxisName = string.Empty;

                            switch (_CurrSelectedxAxis)
                            {
                                case ChartX.Year:
                                    xAxis = _YearRange[category];
                                    xAxisName = _YearRange[category].ToString();
                                    break;
                                case ChartX.Month:
                                    xAxis = _MonthRange[category];
                                    // Takes three characters at a fixed offset from the label's
                                    // string form. The offset is one character further for
                                    // categories 9 to 11, which are the months whose values, 10 to
                                    // 12, have two digits.
                                    xAxisName = _CrashTrendChart.ChartArea.AxisX.ValueLabels[category].ToString();
                                    if (category > 8)
                                    {
                                        xAxisName = xAxisName.Substring(3, 3);
                                    }
                                    else
                                    {
                                        xAxisName = xAxisName.Substring(2, 3);
                                    }
                                    break;
                                case ChartX.Day:
                                    xAxis = _DayRange[category];
                                    xAxisName = _CrashTrendChart.ChartArea.AxisX.ValueLabels[category].ToString();
                                    // Every weekday value has one digit, so the same offset
                                    // applies to all seven labels, and only three characters are
                                    // kept.
                                    xAxisName = xAxisName.Substring(2, 3);
                                    break;
                                default:
                                    // For lookup axes, the X column holds the renumbered positions
                                    // from _RangeCode, not the original lookup codes.
                                    xAxis = _RangeCode[category];
                                    xAxisName = _Range[category];
                                    break;
                            }

                            int seriesNo = _SeriesCode[series];
                            string seriesName = _SeriesName[series];

                            // If there is a comma, replace it with a space so the csv export will work!
                            xAxisName = xAxisName.Replace(",", " ");
                            seriesName = seriesName.Replace(",", " ");

                            string line = string.Empty;

                            // Newlines in the header become two spaces, so a header with a caption
                            // stays on one CSV line.
                            line = count.ToString() + "," +
                                   xAxis.ToString() + "," +
                                   xAxisName.ToString() + "," +
                                   seriesNo.ToString() + "," +
                                   seriesName + "," +
                                   _CrashTrendChart.Header.Text.ToString().Replace("\n", "  ");

                            csv += Environment.NewLine + line;
                        }
                    }
                }

                // File.WriteAllText replaces any existing file at that path.
                File.WriteAllText(Path.Combine(path, fileName), csv);
                MessageBox.Show(SUCCESSFUL + path, "Export Complete", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }


        /// <skeyword>trendAnalysis_GetIDDetail</skeyword>
        private void FillIDDetailTable(ref DataTable dataTable, int seriesIndex, short xAxisCode, string seriesName)
        {
            try
            {
                // Opens its own connection, so any temp table this query needs is created afresh
                // on it.
                using (var conn = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
                {
                    conn.Open();

                    // The filter builder's CreateFilterTempTable is called on this connection
                    // before the transaction starts, so it runs in the same session as the stored
                    // procedure.
                    if (_FilterType == 1 && _CrashModuleManager.FilterBuilder.HasCriteria)
                    {
                        _CrashModuleManager.FilterBuilder.CreateFilterTempTable(conn);
                    }

                    using (DbTransaction trans = conn.BeginTransaction())
                    {
                        // Scope 2 rebuilds #Trend from _FilteredCrashTable for every query. The IF
                        // OBJECT_ID guard drops any copy already present on the session.
                        if (_FilterType == 2)
                        {
                            string tempTable = "IF (SELECT OBJECT_ID('tempdb..#Trend')) is not null DROP TABLE #Trend; " +
                                               "Create TABLE #Trend (ID int NOT NULL PRIMARY KEY)";
                            DALUtils.Inline.ExecuteNonQuery(trans, tempTable);

                            var bulkCopy = new SqlBulkCopy(conn, SqlBulkCopyOptions.Default, (SqlTransaction)trans);
                            bulkCopy.DestinationTableName = "#Trend";
                            bulkCopy.WriteToServer(_FilteredCrashTable);
                        }

                        // The detail procedure receives the same scope and dates as the chart
                        // query, plus the clicked series code and X code. The series and X axis
                        // are passed by their display text, for example "Greatest Injury
                        // Severity".
                        dataTable = DALUtils.Procs.GetDataTable(trans, "dbo.CRASH_GetTrendIDDetailData", 300,
                                                   "@FilterType", _FilterType,
                                                   "@DateFrom", _FromDate,
                                                   "@DateTo", _ToDate,
                                                   "@Series", _CurrSelectedSeries_str,
                                                   "@Xaxis", _CurrSelectedxAxis_str,
                                                   "@SeriesCode", seriesIndex,
                                                   "@XaxisCode", xAxisCode,
                                                   "@IncludeAnimalCrashes", _CrashModuleManager.AnimalCrashesIncluded);

                        trans.Commit();

                        // A click on a point whose query returns no rows opens nothing.
                        if (dataTable.Rows.Count > 0)
                        {
                            string formCaption = BuildDetailHeading(xAxisCode, seriesName);
                            ViewCrashes(dataTable, formCaption);
                        }
                    }
                    conn.Close();
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Loads the aggregated counts for the current series and X axis into dataTable. GetNumeric
        /// and GetZlk then read its Abbreviation, Series, xAxis and Cnt columns.
        /// </summary>
        private void FillTable(ref DataTable dataTable)
        {
            try
            {
                using (var conn = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
                {
                    conn.Open();

                    if (_FilterType == 1 && _CrashModuleManager.FilterBuilder.HasCriteria)
                    {
                        _CrashModuleManager.FilterBuilder.CreateFilterTempTable(conn);
                    }

                    using (DbTransaction trans = conn.BeginTransaction())
                    {
                        if (_FilterType == 2)
                        {
                            string tempTable = "IF (SELECT OBJECT_ID('tempdb..#Trend')) is not null DROP TABLE #Trend; " +
                                               "Create TABLE #Trend (ID int NOT NULL PRIMARY KEY)";
                            DALUtils.Inline.ExecuteNonQuery(trans, tempTable);

                            var bulkCopy = new SqlBulkCopy(conn, SqlBulkCopyOptions.Default, (SqlTransaction)trans);
                            bulkCopy.DestinationTableName = "#Trend";
                            bulkCopy.WriteToServer(_FilteredCrashTable);
                        }

                        dataTable = DALUtils.Procs.GetDataTable(trans, "dbo.CRASH_GetTrendAnalysisData", 300,
                                                   "@FilterType", _FilterType,
                                                   "@DateFrom", _FromDate,
                                                   "@DateTo", _ToDate,
                                                   "@Series", _CurrSelectedSeries_str,
                                                   "@Xaxis", _CurrSelectedxAxis_str,
                                                   "@IncludeAnimalCrashes", _CrashModuleManager.AnimalCrashesIncluded);

                        trans.Commit();
                    }
                    conn.Close();
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Captures the grid's series and X axis choices into the current-selection fields and
        /// refills _Groups from the database. The path depends on the axis: numeric axes go through
        /// GetNumeric, and lookup axes load their table, fill through GetZlk and then renumber.
        /// </summary>
        private void GetData()
        {
            try
            {
                PropertyEnumerator pe = _SmartPropertyGrid.FindProperty((int)PropertyIDs.Series);
                _CurrSelectedSeries_str = pe.Property.Value.DisplayString.ToString();

                pe = _SmartPropertyGrid.FindProperty((int)PropertyIDs.Xaxis);
                _CurrSelectedxAxis_str = pe.Property.Value.DisplayString.ToString();

                ChartX xaxisSelected;
                // Descriptions that equal member names, such as "Year", "Month" or "Lighting",
                // parse directly. Others fail and leave 0, and then go through _DescToName; for
                // example, "Time of Day" becomes Time.
                Enum.TryParse<ChartX>(_CurrSelectedxAxis_str, out xaxisSelected);
                _CurrSelectedxAxis = xaxisSelected;

                if ((byte)xaxisSelected == 0)
                {
                    string name;
                    _DescToName.TryGetValue(_CurrSelectedxAxis_str, out name);
                    Enum.TryParse<ChartX>(name, out _CurrSelectedxAxis);
                }

                // Clearing has to come before either fill method, because they leave the cells
                // after a series' last row untouched.
                ClearGroupsArray();
                int counter = 0;

                switch (_CurrSelectedxAxis)
                {
                    case ChartX.Year:
                        {
                            counter = _YearRange.Min();
                            GetNumeric(counter);
                            break;
                        }
                    case ChartX.Month:
                        {
                            counter = _MonthRange.Min();
                            GetNumeric(counter);
                            break;
                        }
                    case ChartX.Day:
                        {
                            counter = _DayRange.Min();
                            GetNumeric(counter);
                            break;
                        }
                    case ChartX.Time:
                    case ChartX.Severity:
                    case ChartX.Lighting:
                    case ChartX.Weather:
                    case ChartX.SurfaceCondition:
                    case ChartX.OlderDriver:
                    case ChartX.YoungDriver:
                    case ChartX.LaneDeparture:
                    case ChartX.AreaType:
                    case ChartX.WorkZoneAct:
                    case ChartX.WorkZoneTyp:
                    case ChartX.CrashType:
                    case ChartX.Animals:
                    case ChartX.Alcohol:
                    case ChartX.Drug:
                        {
                            // SetxAxisArraySize must run first so that GetZlk can match row codes
                            // against real codes. SetZlkCodesForPlotting must run after GetZlk,
                            // because it overwrites _RangeCode with positions.
                            SetxAxisArraySize();

                            counter = 0;
                            GetZlk(counter);

                            SetZlkCodesForPlotting();
                            break;
                        }
                    default:
                        {
                            counter = _YearRange.Min();
                            GetNumeric(counter);
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Fills _Groups for the Year, Month and Day axes. It expects the rows grouped by
        /// Abbreviation and ascending by xAxis within each group. Missing X values are written as
        /// zero so that each series row lines up with the axis values. For example, a Month series
        /// with rows for months 1 and 3 gives [count1, 0, count3].
        /// </summary>
        private void GetNumeric(int counter)
        {
            try
            {
                int seriesCounter = -1;
                int xAxisPos = 0;

                string strPrevSeries = "";

                DataTable dtGroups = new DataTable();

                FillTable(ref dtGroups);

                foreach (DataRow dr in dtGroups.Rows)
                {
                    // A new Abbreviation starts a new series at position 0, with counter back at
                    // the first X value: 1, or the first year when the axis is Year.
                    if (strPrevSeries != dr["Abbreviation"].ToString())
                    {
                        strPrevSeries = dr["Abbreviation"].ToString();
                        seriesCounter = 0;
                        xAxisPos = 0;
                        counter = 1;

                        if (_CurrSelectedxAxis == ChartX.Year)
                        {
                            counter = _YearRange.Min();
                        }
                    }

                    int sqlSeriesValue;
                    int.TryParse(dr["Series"].ToString(), out sqlSeriesValue);
                    // Advances to the series slot whose code matches the row's Series value.
                    // Within one group, the search continues from the slot already found.
                    while (_SeriesCode[seriesCounter] != sqlSeriesValue)
                    {
                        seriesCounter++;
                    }

                    int sqlXAxisValue;
                    int.TryParse(dr["xAxis"].ToString(), out sqlXAxisValue);
                    // Writes zero for each X value skipped between rows, moving position and
                    // counter together.
                    while (counter < sqlXAxisValue)
                    {
                        _Groups[seriesCounter][xAxisPos] = 0;
                        xAxisPos++;
                        counter++;
                    }

                    // Stores the count once counter has reached the row's X value.
                    if (sqlXAxisValue == counter)
                    {
                        _Groups[seriesCounter][xAxisPos] = (int)dr["Cnt"];
                    }

                    xAxisPos++;
                    counter++;
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Loads the values of a series attribute from its lookup table into the three series
        /// arrays, with every value selected, and sets _SeriesCount to the row count.
        /// </summary>
        private void GetSeriesValues(ChartS ch)
        {
            try
            {
                string tableName = ""; // zlk table name
                switch (ch)
                {
                    case ChartS.OlderDriver:
                        tableName = "zlkCRASH_AgingDriver";
                        break;
                    case ChartS.AreaType:
                        tableName = "zlkCRASH_AreaType";
                        break;
                    case ChartS.WorkZoneAct:
                        tableName = "zlkCRASH_WorkZoneAct";
                        break;
                    case ChartS.WorkZoneTyp:
                        tableName = "zlkCRASH_WorkZoneType";
                        break;
                    case ChartS.CrashType:
                        tableName = "zlkCRASH_CrashType";
                        break;
                    case ChartS.LaneDeparture:
                        tableName = "zlkCRASH_LaneDeparture";
                        break;
                    case ChartS.Lighting:
                        tableName = "zlkCRASH_Lighting";
                        break;
                    case ChartS.Severity:
                        tableName = "zlkCRASH_CrashSeverity";
                        break;
                    case ChartS.SurfaceCondition:
                        tableName = "zlkCRASH_SurfaceCondition";
                        break;
                    case ChartS.YoungDriver:
                        tableName = "zlkCRASH_YoungDriver";
                        break;
                    case ChartS.Weather:
                        tableName = "zlkCRASH_Weather";
                        break;
                    case ChartS.Animals:
                        tableName = "zlkCRASH_AnimalInvolved";
                        break;
                    case ChartS.Alcohol:
                        // Alcohol and Drug read the same lookup table, so they offer the same
                        // series values.
                        tableName = "zlkCRASH_YesNo9";
                        break;
                    case ChartS.Drug:
                        tableName = "zlkCRASH_YesNo9";
                        break;
                    case ChartS.TotalCrashes:
                        // Total Crashes becomes one selected series with code 0, so GetNumeric and
                        // GetZlk match rows whose Series is 0 to slot 0.
                        tableName = "";
                        _SeriesCount = 1;
                        _SeriesName[0] = "Total Crashes";

                        int pos = 0;
                        for (pos = 0; pos < MaxNumOfSeries; pos++)
                        {
                            _SeriesCode[pos] = 0;
                            _SeriesSelected[pos] = false;
                        }
                        _SeriesSelected[0] = true;
                        break;
                    default:
                        // GreatestInjSev, and any value not listed above, reads the greatest
                        // injury severity table.
                        tableName = "zlkCRASH_GreatInjurySeverity";
                        break;
                }

                if (tableName.IsNullOrEmpty() == false)
                {
                    int pos = 0;
                    // Resets the arrays so entries from a previous series with more values do not
                    // linger past the new count.
                    for (pos = 0; pos < MaxNumOfSeries; pos++)
                    {
                        _SeriesCode[pos] = 0;
                        _SeriesName[pos] = null;
                        _SeriesSelected[pos] = false;
                    }

                    pos = 0;

                    using (var dt = DALUtils.Inline.GetDataTable((IDBConnectionProvider)CoreUtils.GlobalUserInfo.ConnectionInfo,
                                                              "SELECT Distinct Code, Description from " + tableName + " Order by Code"))
                    {
                        _SeriesCount = dt.Rows.Count;

                        foreach (DataRow dr in dt.Rows)
                        {
                            // The (byte) cast unboxes, so the Code column must come back as a
                            // tinyint; any other integer type would throw.
                            _SeriesCode[pos] = (byte)dr["Code"];
                            _SeriesName[pos] = dr["Description"].ToString();
                            _SeriesSelected[pos] = true;
                            pos++;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Fills _Groups for lookup-table X axes in the same way as GetNumeric. The difference is
        /// that each row's xAxis code is first converted to its position in _RangeCode and counting
        /// starts at position 0.
        /// </summary>
        private void GetZlk(int counter)
        {
            try
            {
                int seriesCounter = -1;
                int xAxisPos = 0;

                string strPrevSeries = "";

                DataTable dtGroup = new DataTable();
                FillTable(ref dtGroup);

                foreach (DataRow dr in dtGroup.Rows)
                {
                    if (strPrevSeries != dr["Abbreviation"].ToString())
                    {
                        strPrevSeries = dr["Abbreviation"].ToString();
                        seriesCounter = 0;
                        xAxisPos = 0;
                        counter = 0;
                    }

                    int sqlSeriesValue;
                    int.TryParse(dr["Series"].ToString(), out sqlSeriesValue);
                    while (_SeriesCode[seriesCounter] != sqlSeriesValue)
                    {
                        seriesCounter++;
                    }

                    int sqlXAxisValue;
                    int.TryParse(dr["xAxis"].ToString(), out sqlXAxisValue);
                    // Converts the row's lookup code to its position in _RangeCode. For example,
                    // with codes [1, 2, 5], a row with xAxis 5 becomes position 2. A code that is
                    // not in the table stays unchanged.
                    for (int X = 0; X < _Range.Length; X++)
                    {
                        if (sqlXAxisValue == _RangeCode[X])
                        {
                            sqlXAxisValue = X;
                        }
                    }

                    // From here on, the gap filling works exactly as in GetNumeric, but on
                    // positions.
                    while (counter < sqlXAxisValue)
                    {
                        _Groups[seriesCounter][xAxisPos] = 0;
                        xAxisPos++;
                        counter++;
                    }

                    if (sqlXAxisValue == counter)
                    {
                        _Groups[seriesCounter][xAxisPos] = (int)dr["Cnt"];
                    }

                    xAxisPos++;
                    counter++;
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Years are included at both ends. If the To year is one before the From year, the array
        /// is empty. An earlier To year gives a negative length, which throws, and the catch block
        /// shows the error.
        /// </summary>
        private void LoadYearArray()
        {
            try
            {
                int ptr = _ToDate.Year - _FromDate.Year + 1; // current year inclusive
                _YearRange = new int[ptr];
                int i = 0;
                for (int year = _FromDate.Year; year <= _ToDate.Year; year++)
                {
                    _YearRange[i] = year;
                    i++;
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Rebuilds the chart from _Groups and the grid's display settings. It sets the header,
        /// legend, axis ranges and labels, adds one chart series per selected value in the chosen
        /// order, and finally saves the choices back to the crash module settings.
        /// </summary>
        private void PlotData()
        {
            try
            {
                ChartType parsedChartType;
                Enum.TryParse<ChartType>(_SmartPropertyGrid.FindProperty((int)PropertyIDs.ChartType).Property.Value.DisplayString.ToString(), out parsedChartType);
                ChartType currSelectedChartType = parsedChartType;
                string currDspLegend = _SmartPropertyGrid.FindProperty((int)PropertyIDs.DspLegend).Property.Value.DisplayString.ToString();
                string currShowPoints = _SmartPropertyGrid.FindProperty((int)PropertyIDs.DspPointLabels).Property.Value.DisplayString.ToString();
                string currFill = _SmartPropertyGrid.FindProperty((int)PropertyIDs.FillChart).Property.Value.DisplayString.ToString();
                string currColorScheme = _SmartPropertyGrid.FindProperty((int)PropertyIDs.ColorScheme).Property.Value.DisplayString.ToString();
                string currLabelCompass = _SmartPropertyGrid.FindProperty((int)PropertyIDs.LabelCompass).Property.Value.DisplayString.ToString();

                ColorScheme parsedColorScheme;
                Enum.TryParse<ColorScheme>(currColorScheme, out parsedColorScheme);
                ColorScheme colorScheme = parsedColorScheme;

                LabelCompassEnum parsedCompassEnum;
                Enum.TryParse<LabelCompassEnum>(currLabelCompass, out parsedCompassEnum);

                // Empties the series list before rebuilding. It is emptied again after
                // SetChartType further down.
                _CrashTrendChart.ChartGroups.Group0.ChartData.SeriesList.RemoveAll();
                _CrashTrendChart.Header.Text = string.Empty;
                _CrashTrendChart.Legend.Text = string.Empty;

                _CrashTrendChart.Header.Visible = true;
                _CrashTrendChart.Header.Style.Font = new Font("Arial", 10.0f, FontStyle.Bold);
                // A caption from the caption constructor changes Text. In that case the caption
                // appears as a second header line under the series and axis names.
                if (Text == CRASHTRENDANALYSIS)
                {
                    _CrashTrendChart.Header.Text = _CurrSelectedSeries_str + " by " + _CurrSelectedxAxis_str;
                }
                else
                {
                    _CrashTrendChart.Header.Text = _CurrSelectedSeries_str + " by " + _CurrSelectedxAxis_str + "\n" + Text;
                }
                _CrashTrendChart.Header.Compass = CompassEnum.North;
                _CrashTrendChart.Header.Style.Border.BorderStyle = BorderStyleEnum.Rounded;

                _CrashTrendChart.Legend.Text = _CurrSelectedSeries_str.ToString();
                _CrashTrendChart.Legend.Compass = CompassEnum.East;
                _CrashTrendChart.Legend.Style.Autowrap = true;
                _CrashTrendChart.Legend.Style.BackColor = Color.LightGray;
                _CrashTrendChart.Legend.Style.Border.BorderStyle = BorderStyleEnum.ThickOutset;
                _CrashTrendChart.Legend.Style.Border.Color = Color.DarkBlue;

                if (currDspLegend == "Yes")
                {
                    _CrashTrendChart.Legend.Visible = true;
                }
                else
                {
                    _CrashTrendChart.Legend.Visible = false;
                }

                // Pie charts have no axes, so the axis ranges, labels and Y scaling are set only
                // for the other chart types.
                if (currSelectedChartType != ChartType.Pie)
                {
                    _CrashTrendChart.ChartArea.AxisX.UnitMinor = 0;
                    _CrashTrendChart.ChartArea.AxisX.AnnotationRotation = 0;
                    _CrashTrendChart.ChartArea.AxisX.AnnoMethod = AnnotationMethodEnum.Values;
                    switch (_CurrSelectedxAxis)
                    {
                        case ChartX.Year:
                            // Year X values are the calendar years themselves. A span of three or
                            // more years gets a small margin on each side. One or two years get
                            // half a year on each side; for example, a single year Y runs from Y -
                            // 0.5 to Y + 0.5.
                            _CrashTrendChart.ChartArea.AxisX.UnitMajor = 1.0;
                            if (_YearRange.Max() - _YearRange.Min() > 1)
                            {
                                _CrashTrendChart.ChartArea.AxisX.SetMinMax(_YearRange.Min() - 0.3, _YearRange.Max() + 0.25);

                            }
                            else
                            {
                                _CrashTrendChart.ChartArea.AxisX.SetMinMax(_YearRange.Min() - 0.5, _YearRange.Max() + 0.5);
                            }
                            break;
                        case ChartX.Month:
                            // Months are plotted at 1 to 12, so the range 0.7 to 12.25 leaves a
                            // little space before the first bar and after the last.
                            _CrashTrendChart.ChartArea.AxisX.SetMinMax(0.7, 12.25);
                            LoadXaxisLabels();
                            break;
                        case ChartX.Day:
                            _CrashTrendChart.ChartArea.AxisX.SetMinMax(0.7, 7.25); //Days of week numbering is 1 through 7
                            LoadXaxisLabels();
                            break;
                        case ChartX.Time:
                            // Lookup axes use the positions 0 to n-1 after renumbering. For
                            // example, with 10 rows the axis runs from -0.25 to 9.25.
                            _CrashTrendChart.ChartArea.AxisX.SetMinMax(-0.25, _Range.Length - 0.75);
                            LoadXaxisLabels();
                            _CrashTrendChart.ChartArea.AxisX.AnnotationRotation = 55;
                            break;
                        case ChartX.Severity:
                        case ChartX.Lighting:
                        case ChartX.Weather:
                        case ChartX.SurfaceCondition:
                        case ChartX.OlderDriver:
                        case ChartX.YoungDriver:
                        case ChartX.LaneDeparture:
                        case ChartX.AreaType:
                        case ChartX.WorkZoneAct:
                        case ChartX.WorkZoneTyp:
                        case ChartX.CrashType:
                        case ChartX.Animals:
                            _CrashTrendChart.ChartArea.AxisX.AnnotationRotation = 55;
                            // _RangeCode now holds positions, so its minimum is 0 and the axis
                            // starts at -0.3. Labels lean at 55 degrees, and crash type labels at
                            // 25 degrees.
                            _CrashTrendChart.ChartArea.AxisX.SetMinMax(_RangeCode.Min() - 0.3, _Range.Length - 0.75);
                            if (_CurrSelectedxAxis == ChartX.CrashType)
                            {
                                _CrashTrendChart.ChartArea.AxisX.AnnotationRotation = 25;
                            }
                            LoadXaxisLabels();
                            break;
                        case ChartX.Alcohol:
                        case ChartX.Drug:
                            _CrashTrendChart.ChartArea.AxisX.SetMinMax(_RangeCode.Min() - 0.3, _Range.Length - 0.75);
                            if (_CurrSelectedxAxis == ChartX.CrashType)
                            {
                                _CrashTrendChart.ChartArea.AxisX.AnnotationRotation = 25;
                            }
                            LoadXaxisLabels();
                            break;
                        default:
                            _CrashTrendChart.ChartArea.AxisX.SetMinMax(_YearRange.Min() - 0.25, _YearRange.Max() + 0.25);
                            break;
                    }

                    _CrashTrendChart.ChartArea.AxisX.Text = _CurrSelectedxAxis_str.ToString();

                    int minY = 0;
                    int maxY = 0;
                    int sums = 0;

                    // For non-stacked types, the Y range spans the smallest and largest cell over
                    // the selected series. Min() covers all 35 cells, and cells after the last
                    // category are zero, so minY normally ends at 0.
                    if (currSelectedChartType != ChartType.Stacked)
                    {
                        minY = 500;
                        maxY = 1;
                        for (int series = 0; series < MaxNumOfSeries; series++)
                        {
                            if (_SeriesSelected[series] == true)
                            {
                                if (maxY < _Groups[series].Max())
                                {
                                    maxY = _Groups[series].Max();
                                }
                                if (minY > _Groups[series].Min())
                                {
                                    minY = _Groups[series].Min();
                                }
                            }
                        }
                    }

                    else //stacked
                    {
                        if (currSelectedChartType == ChartType.Stacked)
                        {
                            // Stacked bars reach the sum of the selected series in each category,
                            // so the top of the axis is the largest such sum.
                            for (int category = 0; category < MaxXaxis; category++)
                            {
                                for (int series = 0; series < MaxNumOfSeries; series++)
                                {
                                    if (_SeriesSelected[series] == true)
                                    {
                                        sums = sums + _Groups[series][category];
                                    }
                                }
                                if (maxY < sums)
                                {
                                    maxY = sums;
                                }
                                sums = 0;
                            }
                        }
                    }

                    // A flat or inverted range, such as every selected cell being equal, starts
                    // the axis at 0.
                    if (minY >= maxY)
                    {
                        minY = 0;
                    }

                    // Adds headroom above the highest value, scaled by its size. For example, maxY
                    // 8 adds round(2.0) = 2 to give 10, maxY 250 adds 25 to give 275, and maxY
                    // 5000 adds 250. Above 100000 the added amount is 0, and the check below
                    // raises it to 1.
                    int avgHopY = 0;
                    if (maxY <= 10)
                    {
                        avgHopY = Convert.ToInt32(Math.Round((double)maxY * 0.25, MidpointRounding.AwayFromZero));
                    }
                    else if (maxY <= 1000)
                    {
                        avgHopY = Convert.ToInt32(Math.Round((double)maxY * 0.1, MidpointRounding.AwayFromZero));
                    }
                    else if (maxY <= 10000)
                    {
                        avgHopY = Convert.ToInt32(Math.Round((double)maxY * 0.05, MidpointRounding.AwayFromZero));
                    }
                    else if (maxY <= 100000)
                    {
                        avgHopY = Convert.ToInt32(Math.Round((double)maxY * 0.03, MidpointRounding.AwayFromZero));
                    }

                    // Guarantees at least one unit of headroom. For example, maxY 1 rounds 0.25 to
                    // 0, and the axis then tops out at 2.
                    if (avgHopY == 0)
                    {
                        avgHopY++;
                    }
                    maxY = maxY + avgHopY;

                    _CrashTrendChart.ChartArea.AxisY.SetMinMax(minY, maxY);
                    _CrashTrendChart.ChartArea.AxisY.Text = "Number of Crashes";
                }

                // SetChartType sets the chart type, the stacked flag and the palette from the same
                // grid values read above.
                SetChartType(currSelectedChartType, colorScheme, currFill);

                _CrashTrendChart.ChartGroups[0].ChartData.SeriesList.RemoveAll();
                ChartDataSeriesCollection myList = _CrashTrendChart.ChartGroups[0].ChartData.SeriesList;

                if (currFill == "Yes" && currSelectedChartType == ChartType.Radar)
                {
                    _CrashTrendChart.ChartGroups[0].Radar.Filled = true;
                }
                else
                {
                    _CrashTrendChart.ChartGroups[0].Radar.Filled = false;
                }

                // The default order keeps series in code order. Filled Plot and Radar charts use
                // the order from CalcOrder instead.
                int[] _SeriesOrder = new int[MaxNumOfSeries];

                if (currFill == "Yes" && (currSelectedChartType == ChartType.Radar || currSelectedChartType == ChartType.Plot))
                {
                    CalcOrder(_SeriesOrder, currSelectedChartType);
                }
                else
                {
                    for (int i = 0; i < _SeriesCount; i++)
                    {
                        _SeriesOrder[i] = i;
                    }
                }

                for (int series = 0; series < _SeriesCount; series++)
                {
                    // Unselected entries are skipped, so a chart series index can differ from the
                    // array index. That is why the click handler matches series by label.
                    int internalSeriesRefID = _SeriesOrder[series];

                    if (_SeriesSelected[internalSeriesRefID] == true)
                    {
                        ChartDataSeries seriesToBeAdded = myList.AddNewSeries();
                        seriesToBeAdded.Label = _SeriesName[internalSeriesRefID].ToString();
                        switch (_CurrSelectedxAxis)
                        {
                            case ChartX.Year:
                                // Sets the X data: calendar years, 1 to 12, 1 to 7, or the
                                // renumbered positions 0 to n-1 for lookup axes.
                                seriesToBeAdded.X.CopyDataIn(_YearRange);
                                break;
                            case ChartX.Month:
                                seriesToBeAdded.X.CopyDataIn(_MonthRange);
                                break;
                            case ChartX.Day:
                                seriesToBeAdded.X.CopyDataIn(_DayRange);
                                break;
                            case ChartX.Time:
                            case ChartX.Severity:
                            case ChartX.Lighting:
                            case ChartX.Weather:
                            case ChartX.SurfaceCondition:
                            case ChartX.OlderDriver:
                            case ChartX.YoungDriver:
                            case ChartX.LaneDeparture:
                            case ChartX.AreaType:
                            case ChartX.WorkZoneAct:
                            case ChartX.WorkZoneTyp:
                            case ChartX.CrashType:
                            case ChartX.Animals:
                            case ChartX.Alcohol:
                            case ChartX.Drug:
                                seriesToBeAdded.X.CopyDataIn(_RangeCode);
                                break;
                            default:
                                seriesToBeAdded.X.CopyDataIn(_YearRange);
                                break;
                        }

                        // Y receives the whole 35-cell row. Only the pie branch below trims
                        // Y.Length to the category count.
                        seriesToBeAdded.Y.CopyDataIn(_Groups[internalSeriesRefID]);
                        if (currShowPoints == "Yes")
                        {
                            seriesToBeAdded.DataLabel.Visible = true;
                        }
                        else
                        {
                            seriesToBeAdded.DataLabel.Visible = false;
                        }
                        // The default label shows the count with thousands separators. The
                        // Stacked, Bar and Pie branches replace it.
                        seriesToBeAdded.DataLabel.Text = "{#YVAL:#,###,##0}";
                        seriesToBeAdded.DataLabel.Compass = parsedCompassEnum;

                        if (currSelectedChartType == ChartType.Stacked)
                        {
                            seriesToBeAdded.DataLabel.Text = "{#TEXT}\n{#YVAL:#,###,##0} ({%YVAL:p})";
                            seriesToBeAdded.DataLabel.Compass = LabelCompassEnum.Radial;
                            seriesToBeAdded.DataLabel.Offset = 25;
                            seriesToBeAdded.DataLabel.Connected = true;
                            seriesToBeAdded.DataLabel.Style.Border.BorderStyle = BorderStyleEnum.Dashed;
                            seriesToBeAdded.DataLabel.Style.Border.Color = Color.Gray;
                        }

                        if (currSelectedChartType == ChartType.Bar)
                        {
                            seriesToBeAdded.DataLabel.Text = "{#YVAL:#,###,##}";
                            seriesToBeAdded.DataLabel.Compass = LabelCompassEnum.North;
                            _CrashTrendChart.ChartGroups[0].Bar.ClusterWidth = 100;
                        }

                        if (currSelectedChartType == ChartType.Bubble)
                        {
                            // Bubbles show the count as their area, between sizes 1 and 20, using
                            // the same counts for Y1 as for Y.
                            _CrashTrendChart.ChartGroups[0].Bubble.EncodingMethod = BubbleMethodEnum.Area;
                            _CrashTrendChart.ChartGroups[0].Bubble.MaximumSize = 20;
                            _CrashTrendChart.ChartGroups[0].Bubble.MinimumSize = 1;
                            seriesToBeAdded.Y1.CopyDataIn(_Groups[internalSeriesRefID]);
                            seriesToBeAdded.LineStyle.Pattern = LinePatternEnum.DashDot;
                            seriesToBeAdded.SymbolStyle.Shape = SymbolShapeEnum.Box;
                        }

                        // These settings run for every chart type after the type blocks above.
                        // They therefore replace the Stacked offset, connector and dashed border.
                        // Only the pie branch below sets its own values again.
                        _CrashTrendChart.ChartArea.Inverted = false;
                        seriesToBeAdded.DataLabel.Offset = 0;
                        seriesToBeAdded.DataLabel.Connected = false;
                        seriesToBeAdded.DataLabel.Style.Border.BorderStyle = BorderStyleEnum.Solid;

                        if (currSelectedChartType == ChartType.Pie)
                        {
                            _CrashTrendChart.ChartArea.Margins.SetMargins(0, 0, 0, 0);
                            _CrashTrendChart.ChartArea.Style.Border.BorderStyle = BorderStyleEnum.Solid;

                            // Pie slices come from the Y values alone, so the X data is cleared.
                            seriesToBeAdded.X.Clear();
                            if (_CrashTrendChart.Legend.Visible == true)
                            {
                                // With the legend visible, slice labels show only the count and
                                // percentage. Without the legend, each label starts with the
                                // category text.
                                seriesToBeAdded.DataLabel.Text = "{#YVAL:#,###,##0} ({%YVAL:p})";
                            }
                            else
                            {
                                seriesToBeAdded.DataLabel.Text = "{#TEXT}\n{#YVAL:#,###,##0} ({%YVAL:p})";
                            }
                            seriesToBeAdded.DataLabel.Offset = 50;
                            seriesToBeAdded.DataLabel.Connected = true;
                            seriesToBeAdded.DataLabel.Style.Border.BorderStyle = BorderStyleEnum.Solid;
                            seriesToBeAdded.DataLabel.Style.Border.Color = Color.Black;

                            switch (_CurrSelectedxAxis)
                            {
                                case ChartX.Year:
                                    // Trims Y to the real category count, dropping the trailing
                                    // cells of the 35-cell row.
                                    seriesToBeAdded.Y.Length = _ToDate.Year - _FromDate.Year + 1; // current year inclusive
                                    break;
                                case ChartX.Day:
                                    seriesToBeAdded.Y.Length = 7;
                                    break;
                                case ChartX.Month:
                                    seriesToBeAdded.Y.Length = 12;
                                    break;
                                case ChartX.Time:
                                case ChartX.Severity:
                                case ChartX.Lighting:
                                case ChartX.Weather:
                                case ChartX.SurfaceCondition:
                                case ChartX.OlderDriver:
                                case ChartX.YoungDriver:
                                case ChartX.LaneDeparture:
                                case ChartX.AreaType:
                                case ChartX.WorkZoneAct:
                                case ChartX.WorkZoneTyp:
                                case ChartX.CrashType:
                                case ChartX.Animals:
                                case ChartX.Alcohol:
                                case ChartX.Drug:
                                    seriesToBeAdded.Y.Length = _Range.Length;
                                    break;
                            }
                            // Pie labels come from LoadXaxisLabels for every axis, including Year.
                            LoadXaxisLabels();
                        }
                    }
                }

                _CrashTrendChart.Refresh();

                // An enum's GetHashCode returns its underlying value here, so the settings store
                // the enum codes; for example, Bar is saved as 1.
                _UserSettings.TrendChart = (byte)currSelectedChartType.GetHashCode();
                _UserSettings.TrendXaxis = (byte)_CurrSelectedxAxis.GetHashCode();

                ChartS seriesSelected;
                // The series text parses directly when it equals a member name, and otherwise
                // through _DescToName. For example, "Work Zone Type" becomes WorkZoneTyp.
                Enum.TryParse<ChartS>(_CurrSelectedSeries_str, out seriesSelected);

                if ((byte)seriesSelected == 0)
                {
                    string name;
                    _DescToName.TryGetValue(_CurrSelectedSeries_str, out name);
                    Enum.TryParse<ChartS>(name, out seriesSelected); // handle naming inconsistency
                }

                _UserSettings.TrendSeries = (byte)seriesSelected.GetHashCode();

                if (currShowPoints == "Yes")
                {
                    _UserSettings.TrendShowPts = true;
                }
                else
                {
                    _UserSettings.TrendShowPts = false;
                }

                if (currDspLegend == "Yes")
                {
                    _UserSettings.TrendShowLegend = true;
                }
                else
                {
                    _UserSettings.TrendShowLegend = false;
                }

                if (currFill == "Yes")
                {
                    _UserSettings.TrendFill = true;
                }
                else
                {
                    _UserSettings.TrendFill = false;
                }

                // The choices are saved after every completed plot, so the next opening of the
                // form starts from them.
                _UserSettings.Save();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Runs at the end of every property change. It refuses to plot when the series and X axis
        /// show the same description text, or when no series value is selected.
        /// </summary>
        private void PlotFromDropdown(object sender, EventArgs e)
        {
            try
            {
                string seriesChoice = _SmartPropertyGrid.FindProperty((int)PropertyIDs.Series).Property.Value.DisplayString.ToString();
                string xaxisChoice = _SmartPropertyGrid.FindProperty((int)PropertyIDs.Xaxis).Property.Value.DisplayString.ToString();

                if (seriesChoice == xaxisChoice)
                {
                    System.Windows.Forms.MessageBox.Show(this, "Change series or X axis to plot.", "Series and X Axis Match", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    bool isEmptySeriesGroup = false;

                    for (int i = 0; i < MaxNumOfSeries; i++)
                    {
                        if (_SeriesSelected[i] == true)
                        {
                            isEmptySeriesGroup = true;
                        }
                    }

                    if (isEmptySeriesGroup == true)
                    {
                        PopulateChart();
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show(this, "Select at least 1 value to plot.", "Missing Series", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Prepares the fixed data that every later step relies on. It builds the year, month and
        /// weekday arrays, the description-to-name map and the _Groups matrix. Form_Shown calls it
        /// before anything reads those fields.
        /// </summary>
        private void PopulateArrayData()
        {
            try
            {

                LoadYearArray();

                for (int ptr = 0; ptr < 12; ptr++)
                {
                    _MonthRange[ptr] = ptr + 1;
                }

                for (int ptr = 0; ptr < 7; ptr++)
                {
                    _DayRange[ptr] = ptr + 1;
                }

                _DescToName = new Dictionary<String, string>
                      {
                            {"Area Type", "AreaType"},
                            {"Crash Type", "CrashType"},
                            {"Lane Departure", "LaneDeparture"},
                            {"Greatest Injury Severity", "GreatestInjSev"},
                            {"Severity", "Severity"},
                            {"Surface Condition", "SurfaceCondition"},
                            {"Lighting", "Lighting"},
                            {"Older Driver", "OlderDriver"},
                            {"Weather", "Weather"},
                            {"Work Zone Activity", "WorkZoneAct"},
                            {"Work Zone Type", "WorkZoneTyp"},
                            {"Young Driver", "YoungDriver"},
                            {"Time of Day", "Time"},
                            {"Month", "Month"},
                            {"Day", "Day"},
                            {"Year", "Year"},
                            {"Animals", "Animals"},
                            {"Alcohol Involvement", "Alcohol"},
                            {"Drug Involvement", "Drug"},
                            {"Total Crashes", "TotalCrashes"}
                      };

                // Both dimensions use MaxNumOfSeries, which equals MaxXaxis, so the loops in
                // ClearGroupsArray cover the whole allocation.
                _Groups = new int[MaxNumOfSeries][];
                for (int i = 0; i < MaxNumOfSeries; i++)
                {
                    _Groups[i] = new int[MaxNumOfSeries];
                }

            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// GetData has to run first: it sets the current series and X axis fields and fills
        /// _Groups, which PlotData then draws. Both steps catch their own exceptions, so the
        /// buttons disabled in Form_Load are enabled even when one of them reports an error.
        /// </summary>
        private void PopulateChart()
        {
            try
            {
                GetData();
                PlotData();

                _CloseBtn.Enabled = true;
                _FilterBtn.Enabled = true;
                _CrashTrendChart.Enabled = true;
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Rebuilds the whole grid from the arguments: the plotting choices, the date range, a
        /// checkbox for each series value, the display settings and the read-only Filter box.
        /// </summary>
        private void PopulateSmartPropGrid(ChartS currSeries, ChartX currX, ChartType currChType,
            bool currShowPts, bool currShowLegend, bool currFill)
        {
            _SmartPropertyGrid.Enabled = true;
            // Clear removes every property, including the checkboxes and the Filter box, so
            // nothing from the previous grid survives.
            _SmartPropertyGrid.Clear();

            PropertyEnumerator peRoot = _SmartPropertyGrid.AppendRootCategory(0, "Plotting Options");
            peRoot.Property.Comment = "Select crash attributes to plot.";

            PropertyEnumerator pe = _SmartPropertyGrid.AppendManagedProperty(peRoot, (int)PropertyIDs.Series, "Series", typeof(ChartS), currSeries, "Crash attribute to be plotted.");
            pe = _SmartPropertyGrid.AppendManagedProperty(peRoot, (int)PropertyIDs.Xaxis, "X Axis", typeof(ChartX), currX, "X Axis plotting choice.");
            pe = _SmartPropertyGrid.AppendManagedProperty(peRoot, (int)PropertyIDs.ChartType, "Chart Type", typeof(ChartType), currChType, "Types of charts available.");
            pe = _SmartPropertyGrid.AppendManagedProperty(peRoot, (int)PropertyIDs.FromDt, "From", typeof(DateTime), _FromDate, "From crash date");
            pe = _SmartPropertyGrid.AppendManagedProperty(peRoot, (int)PropertyIDs.ToDt, "To", typeof(DateTime), _ToDate, "To crash date");

            PropertyEnumerator peInc = _SmartPropertyGrid.AppendSubCategory(peRoot, (int)PropertyIDs.Section_InclExcl, "Include/Exclude Values of Series");

            // add "Remove this series value"
            // add "Select all Series"
            pe = _SmartPropertyGrid.AppendHyperLinkProperty(peInc, (int)PropertyIDs.SeriesClearAll, "Clear All", "Remove all selected values of this series.");
            pe.Property.Tag = "SeriesClearAll";

            pe = _SmartPropertyGrid.AppendHyperLinkProperty(peInc, (int)PropertyIDs.SeriesSelectAll, "Select All", "Select each possible value of this series to plot.");
            pe.Property.Tag = "SeriesSelectAll";

            // Reloads the series arrays, with every value selected, before the checkboxes are
            // created from them.
            GetSeriesValues(currSeries);

            for (int i = 0; i < _SeriesCount; i++)
            {
                string title = _SeriesName[i].ToString();
                // chop off if too long
                if (title.Length > ShorterNameMax33)
                {
                    title = title.Substring(0, ShorterNameMax33 - 1);
                }
                // The checkbox id -30 - i ties each box to series index i.
                pe = _SmartPropertyGrid.AppendManagedProperty(peInc, (int)(i * -1) - 30, title, typeof(bool), _SeriesSelected[i], "");

                pe.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("checkbox");
                pe.Property.Value.Look = new PropertyCheckboxLook();
                // "Yes" and "No" are the strings the handlers compare against when reading
                // checkbox values.
                pe.Property.Value.ResetDisplayedValues(new[] { "Yes", "No" });
            }

            #region Settings
            // Settings
            PropertyEnumerator peSettings = _SmartPropertyGrid.AppendSubCategory(peRoot, (int)PropertyIDs.Section_Settings, "Settings");
            _SmartPropertyGrid.ExpandProperty(peSettings, false);

            pe = _SmartPropertyGrid.AppendManagedProperty(peSettings, (int)PropertyIDs.DspPointLabels, "Display Point Labels", typeof(bool), currShowPts, "Show/Hide Point Labels");
            pe.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("checkbox");
            pe.Property.Value.Look = new PropertyCheckboxLook();
            pe.Property.Value.ResetDisplayedValues(new[] { "Yes", "No" });

            pe = _SmartPropertyGrid.AppendManagedProperty(peSettings, (int)PropertyIDs.DspLegend, "Display Legend", typeof(bool), currShowLegend, "Show/Hide Legend");
            pe.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("checkbox");
            pe.Property.Value.Look = new PropertyCheckboxLook();
            pe.Property.Value.ResetDisplayedValues(new[] { "Yes", "No" });

            pe = _SmartPropertyGrid.AppendManagedProperty(peSettings, (int)PropertyIDs.FillChart, "Fill Radar/Plot Charts", typeof(bool), currFill, "Fill Radar or Plot Type Charts");
            pe.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("checkbox");
            pe.Property.Value.Look = new PropertyCheckboxLook();
            pe.Property.Value.ResetDisplayedValues(new[] { "Yes", "No" });

            // The color scheme and label compass go back to Default and Radial on every rebuild.
            pe = _SmartPropertyGrid.AppendManagedProperty(peSettings, (int)PropertyIDs.ColorScheme, "Color Scheme", typeof(ColorScheme), ColorScheme.Default, "Color Style");

            pe = _SmartPropertyGrid.AppendManagedProperty(peSettings, (int)PropertyIDs.LabelCompass, "Label Compass", typeof(LabelCompassEnum), LabelCompassEnum.Radial, "Label Compass");
            #endregion

            // Filter Breakdown
            if (_Filter == string.Empty) { _Filter = _AnimalIncl; }

            PropertyEnumerator peFilter = _SmartPropertyGrid.AppendSubCategory(peRoot, (int)PropertyIDs.Section_Filter, "Filter Applied");
            pe = _SmartPropertyGrid.AppendManagedProperty(peFilter, (int)PropertyIDs.Filter, "Filter", typeof(string), _Filter, _Filter);
            pe.Property.Look = new PropertyMultilineEditLook();
            pe.Property.HeightMultiplier = 10;
            // Disabled so the filter text is shown but cannot be edited.
            _SmartPropertyGrid.EnableProperty(pe, false);

            _SmartPropertyGrid.AdjustLabelColumn();
            _SmartPropertyGrid.Refresh();
        }

        /// <summary>
        /// Populate user settings
        /// </summary>
        /// <param name="settings"></param>
        private void PopulateUserSettings(CrashModuleSettings settings)
        {
            try
            {
                // The settings object is kept, and PlotData writes the user's choices back into it
                // after each plot.
                _UserSettings = settings;

                // initial values set the FromDate and ToDate settings
                _FromDate = _UserSettings.StartDate;
                _ToDate = _UserSettings.EndDate;

                ChartType parsedChType;
                // Saved values are bytes. Their string form, such as "3", parses as the enum
                // member with that value.
                Enum.TryParse<ChartType>(_UserSettings.TrendChart.ToString(), out parsedChType);
                _UserChartType = parsedChType;

                ChartS parsedSeries;
                Enum.TryParse<ChartS>(_UserSettings.TrendSeries.ToString(), out parsedSeries);
                _UserSeries = parsedSeries;

                ChartX parsedXax;
                Enum.TryParse<ChartX>(_UserSettings.TrendXaxis.ToString(), out parsedXax);
                _UserXaxis = parsedXax;

                // All three being zero means nothing has been saved yet. In that case, display
                // defaults are used instead of the stored flags: point labels and legend on, fill
                // off.
                if ((byte)_UserChartType == 0 && (byte)_UserSeries == 0 && (byte)_UserXaxis == 0)
                {
                    _UserShowPts = true;
                    _UserShowLegend = true;
                    _UserFill = false;
                }
                else
                {
                    _UserShowPts = _UserSettings.TrendShowPts;
                    _UserShowLegend = _UserSettings.TrendShowLegend;
                    _UserFill = _UserSettings.TrendFill;
                }

                // Any choice still at 0 falls back to Bar, GreatestInjSev or Year respectively.
                if ((byte)_UserChartType == 0)
                {
                    _UserChartType = ChartType.Bar;
                }
                if ((byte)_UserSeries == 0)
                {
                    _UserSeries = ChartS.GreatestInjSev;
                }
                if ((byte)_UserXaxis == 0)
                {
                    _UserXaxis = ChartX.Year;
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Maps the chart type and color scheme choices onto the first chart group's type and
        /// stacked flag and onto the chart's palette. A "Yes" fill turns Plot into an area chart.
        /// </summary>
        private void SetChartType(ChartType chartTypeValue, ColorScheme colorScheme, string fillChart)
        {
            try
            {
                // Resetting the flag first means that leaving Stacked for another type clears it.
                _CrashTrendChart.ChartGroups[0].Stacked = false; // Initialize to non-stacked.
                switch (chartTypeValue)
                {
                    case ChartType.Bar:
                        _CrashTrendChart.ChartGroups[0].ChartType = Chart2DTypeEnum.Bar;
                        break;
                    case ChartType.Bubble:
                        _CrashTrendChart.ChartGroups[0].ChartType = Chart2DTypeEnum.Bubble;
                        break;
                    case ChartType.Pie:
                        _CrashTrendChart.ChartGroups[0].ChartType = Chart2DTypeEnum.Pie;
                        break;
                    case ChartType.Plot:
                        // A filled Plot is drawn as an area chart, and an unfilled one as an XY
                        // line plot.
                        if (fillChart == "Yes")
                        {
                            _CrashTrendChart.ChartGroups[0].ChartType = Chart2DTypeEnum.Area;
                        }
                        else
                        {
                            _CrashTrendChart.ChartGroups[0].ChartType = Chart2DTypeEnum.XYPlot;
                        }
                        break;
                    case ChartType.Radar:
                        _CrashTrendChart.ChartGroups[0].ChartType = Chart2DTypeEnum.Radar;
                        break;
                    case ChartType.Stacked:
                        _CrashTrendChart.ChartGroups[0].ChartType = Chart2DTypeEnum.Bar;
                        _CrashTrendChart.ChartGroups[0].Stacked = true;
                        break;
                    default:
                        _CrashTrendChart.ChartGroups[0].ChartType = Chart2DTypeEnum.Bar;
                        break;
                }

                _CrashTrendChart.ColorGeneration = ColorGeneration.None;
                switch (colorScheme)
                {
                    case ColorScheme.Apex:
                        _CrashTrendChart.ColorGeneration = ColorGeneration.Apex;
                        break;
                    case ColorScheme.Aspect:
                        _CrashTrendChart.ColorGeneration = ColorGeneration.Aspect;
                        break;
                    case ColorScheme.Concourse:
                        _CrashTrendChart.ColorGeneration = ColorGeneration.Concourse;
                        break;
                    case ColorScheme.Default:
                        _CrashTrendChart.ColorGeneration = ColorGeneration.None;
                        break;
                    case ColorScheme.Equity:
                        _CrashTrendChart.ColorGeneration = ColorGeneration.Equity;
                        break;
                    case ColorScheme.Flow:
                        _CrashTrendChart.ColorGeneration = ColorGeneration.Flow;
                        break;
                    case ColorScheme.Foundry:
                        _CrashTrendChart.ColorGeneration = ColorGeneration.Foundry;
                        break;
                    case ColorScheme.Greyscale:
                        _CrashTrendChart.ColorGeneration = ColorGeneration.Grayscale;
                        break;
                    case ColorScheme.Metro:
                        _CrashTrendChart.ColorGeneration = ColorGeneration.Metro;
                        break;
                    case ColorScheme.Office:
                        _CrashTrendChart.ColorGeneration = ColorGeneration.Office;
                        break;
                    case ColorScheme.Oriel:
                        _CrashTrendChart.ColorGeneration = ColorGeneration.Oriel;
                        break;
                    case ColorScheme.Origin:
                        _CrashTrendChart.ColorGeneration = ColorGeneration.Origin;
                        break;
                    case ColorScheme.Paper:
                        _CrashTrendChart.ColorGeneration = ColorGeneration.Paper;
                        break;
                    case ColorScheme.Standard:
                        _CrashTrendChart.ColorGeneration = ColorGeneration.Standard;
                        break;
                    case ColorScheme.Technic:
                        _CrashTrendChart.ColorGeneration = ColorGeneration.Technic;
                        break;
                    case ColorScheme.Trek:
                        _CrashTrendChart.ColorGeneration = ColorGeneration.Trek;
                        break;
                    case ColorScheme.Urban:
                        _CrashTrendChart.ColorGeneration = ColorGeneration.Urban;
                        break;
                    default:
                        _CrashTrendChart.ColorGeneration = ColorGeneration.None;
                        break;
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Loads the description and code of each row in the current lookup axis's table into
        /// _Range and _RangeCode, sized by a separate count query first. Year, Month and Day have
        /// no case here, and GetData calls this method only for lookup axes.
        /// </summary>
        private void SetxAxisArraySize()
        {
            try
            {
                string sqlCount = "";
                string sqlSelect = "";
                switch (_CurrSelectedxAxis)
                {
                    case ChartX.Time:
                        {
                            sqlCount = "SELECT count(*) from zlkCRASH_Hour";
                            sqlSelect = "SELECT Description, Code from zlkCRASH_Hour ORDER BY Code";
                            break;
                        }
                    case ChartX.Severity:
                        {
                            sqlCount = "SELECT count(*) from zlkCRASH_CrashSeverity";
                            sqlSelect = "SELECT Description, Code from zlkCRASH_CrashSeverity ORDER BY Code";
                            break;
                        }
                    case ChartX.Lighting:
                        {
                            sqlCount = "SELECT count(*) from zlkCRASH_Lighting";
                            sqlSelect = "SELECT Description, Code from zlkCRASH_Lighting ORDER BY Code";
                            break;
                        }
                    case ChartX.SurfaceCondition:
                        {
                            sqlCount = "SELECT count(*) from zlkCRASH_SurfaceCondition";
                            sqlSelect = "SELECT Description, Code from zlkCRASH_SurfaceCondition ORDER BY Code";
                            break;
                        }
                    case ChartX.Weather:
                        {
                            sqlCount = "SELECT count(*) from zlkCRASH_Weather";
                            sqlSelect = "SELECT Description, Code from zlkCRASH_Weather ORDER BY Code";
                            break;
                        }
                    case ChartX.OlderDriver:
                        {
                            sqlCount = "SELECT count(*) from zlkCRASH_AgingDriver";
                            sqlSelect = "SELECT Description, Code from zlkCRASH_AgingDriver ORDER BY Code";
                            break;
                        }
                    case ChartX.YoungDriver:
                        {
                            sqlCount = "SELECT count(*) from zlkCRASH_YoungDriver";
                            sqlSelect = "SELECT Description, Code from zlkCRASH_YoungDriver ORDER BY Code";
                            break;
                        }
                    case ChartX.LaneDeparture:
                        {
                            sqlCount = "SELECT count(*) from zlkCRASH_LaneDeparture";
                            sqlSelect = "SELECT Description, Code from zlkCRASH_LaneDeparture ORDER BY Code";
                            break;
                        }
                    case ChartX.AreaType:
                        {
                            sqlCount = "SELECT count(*) from zlkCRASH_AreaType";
                            sqlSelect = "SELECT Description, Code from zlkCRASH_AreaType ORDER BY Code";
                            break;
                        }
                    case ChartX.WorkZoneAct:
                        {
                            sqlCount = "SELECT count(*) from zlkCRASH_WorkZoneAct";
                            sqlSelect = "SELECT Description, Code from zlkCRASH_WorkZoneAct ORDER BY Code";
                            break;
                        }
                    case ChartX.WorkZoneTyp:
                        {
                            sqlCount = "SELECT count(*) from zlkCRASH_WorkZoneType";
                            sqlSelect = "SELECT Description, Code from zlkCRASH_WorkZoneType ORDER BY Code";
                            break;
                        }
                    case ChartX.CrashType:
                        {
                            sqlCount = "SELECT count(*) from zlkCRASH_CrashType";
                            sqlSelect = "SELECT Description, Code from zlkCRASH_CrashType ORDER BY Code";
                            break;
                        }
                    case ChartX.Animals:
                        {
                            sqlCount = "SELECT count(*) from zlkCRASH_AnimalInvolved";
                            sqlSelect = "SELECT Description, Code from zlkCRASH_AnimalInvolved ORDER BY Code";
                            break;
                        }
                    case ChartX.Alcohol:
                        {
                            sqlCount = "SELECT count(*) from zlkCRASH_YesNo9";
                            sqlSelect = "SELECT Description, Code from zlkCRASH_YesNo9 ORDER BY Code";
                            break;
                        }
                    case ChartX.Drug:
                        {
                            sqlCount = "SELECT count(*) from zlkCRASH_YesNo9";
                            sqlSelect = "SELECT Description, Code from zlkCRASH_YesNo9 ORDER BY Code";
                            break;
                        }
                }

                // The (int) unboxing cast works because COUNT(*) returns an int.
                _MaxRange = (int)DALUtils.Inline.GetScalar((IDBConnectionProvider)CoreUtils.GlobalUserInfo.ConnectionInfo, sqlCount);

                _Range = new string[_MaxRange];
                _RangeCode = new int[_MaxRange];
                _RangeCode_sv = new int[_MaxRange];
                int pos = 0;
                using (var dataTable = DALUtils.Inline.GetDataTable((IDBConnectionProvider)CoreUtils.GlobalUserInfo.ConnectionInfo, sqlSelect))
                {
                    foreach (DataRow dr in dataTable.Rows)
                    {
                        // The guard stops writing if the select returns more rows than the earlier
                        // count.
                        if (pos < _MaxRange)
                        {
                            _Range[pos] = dr["Description"].ToString();
                            // Codes are unboxed as byte, so the Code column must be a tinyint.
                            _RangeCode[pos] = (byte)dr["Code"];
                        }
                        pos++;
                    }
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Saves the real codes in _RangeCode_sv, then replaces _RangeCode with the positions 0 to
        /// n-1. For example, codes [1, 2, 5] become [0, 1, 2], while [1, 2, 5] is kept for the
        /// click lookup and the heading.
        /// </summary>
        private void SetZlkCodesForPlotting()
        {
            try
            {
                for (int i = 0; i < _Range.Length; i++)
                {
                    _RangeCode_sv[i] = _RangeCode[i];
                }

                int tempvalue = 0;
                for (int i = 0; i < _Range.Length; i++)
                {
                    if (_RangeCode[i] != tempvalue)
                    {
                        _RangeCode[i] = tempvalue;
                    }
                    tempvalue++;
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// X Axis annotation and label settings
        /// </summary>
        private void LoadXaxisLabels()
        {
            try
            {
                // Value labels replace numeric annotations. Each label sits at the X value the
                // data uses: months at 1 to 12, weekdays at 1 to 7, and lookup descriptions at the
                // positions 0 to n-1.
                _CrashTrendChart.ChartArea.AxisX.ValueLabels.Clear();
                _CrashTrendChart.ChartArea.AxisX.AnnoMethod = AnnotationMethodEnum.ValueLabels;
                switch (_CurrSelectedxAxis)
                {
                    case ChartX.Year:
                        // Year labels go at positions 0 to n-1, not at the years themselves. Only
                        // the pie branch of PlotData calls this method for the Year axis.
                        for (int i = 0; i < _YearRange.Count(); i++)
                        {
                            _CrashTrendChart.ChartArea.AxisX.ValueLabels.Add(i, _YearRange[i].ToString());
                        }
                        break;
                    case ChartX.Month:
                        _CrashTrendChart.ChartArea.AxisX.ValueLabels.Add(1, "Jan");
                        _CrashTrendChart.ChartArea.AxisX.ValueLabels.Add(2, "Feb");
                        _CrashTrendChart.ChartArea.AxisX.ValueLabels.Add(3, "Mar");
                        _CrashTrendChart.ChartArea.AxisX.ValueLabels.Add(4, "Apr");
                        _CrashTrendChart.ChartArea.AxisX.ValueLabels.Add(5, "May");
                        _CrashTrendChart.ChartArea.AxisX.ValueLabels.Add(6, "June");
                        _CrashTrendChart.ChartArea.AxisX.ValueLabels.Add(7, "July");
                        _CrashTrendChart.ChartArea.AxisX.ValueLabels.Add(8, "Aug");
                        _CrashTrendChart.ChartArea.AxisX.ValueLabels.Add(9, "Sep");
                        _CrashTrendChart.ChartArea.AxisX.ValueLabels.Add(10, "Oct");
                        _CrashTrendChart.ChartArea.AxisX.ValueLabels.Add(11, "Nov");
                        _CrashTrendChart.ChartArea.AxisX.ValueLabels.Add(12, "Dec");
                        break;
                    case ChartX.Day:
                        _CrashTrendChart.ChartArea.AxisX.ValueLabels.Add(1, "Sun");
                        _CrashTrendChart.ChartArea.AxisX.ValueLabels.Add(2, "Mon");
                        _CrashTrendChart.ChartArea.AxisX.ValueLabels.Add(3, "Tues");
                        _CrashTrendChart.ChartArea.AxisX.ValueLabels.Add(4, "Wed");
                        _CrashTrendChart.ChartArea.AxisX.ValueLabels.Add(5, "Thur");
                        _CrashTrendChart.ChartArea.AxisX.ValueLabels.Add(6, "Fri");
                        _CrashTrendChart.ChartArea.AxisX.ValueLabels.Add(7, "Sat");
                        break;
                    case ChartX.Time:
                    case ChartX.Severity:
                    case ChartX.Lighting:
                    case ChartX.Weather:
                    case ChartX.SurfaceCondition:
                    case ChartX.OlderDriver:
                    case ChartX.YoungDriver:
                    case ChartX.LaneDeparture:
                    case ChartX.AreaType:
                    case ChartX.WorkZoneAct:
                    case ChartX.WorkZoneTyp:
                    case ChartX.CrashType:
                    case ChartX.Animals:
                    case ChartX.Alcohol:
                    case ChartX.Drug:
                        for (int i = 0; i < _Range.Count(); i++)
                        {
                            _CrashTrendChart.ChartArea.AxisX.ValueLabels.Add(i, _Range[i].ToString());
                        }
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Open Crash List form
        /// </summary>
        /// <param name="dataTable"></param>
        /// <param name="formCaption"></param>
        private void ViewCrashes(DataTable dataTable, string formCaption)
        {
            try
            {
                // The crash list receives the detail rows and the heading from BuildDetailHeading
                // as its caption.
                CrashDataInterfaceForm objFrmCrashLookup = new CrashDataInterfaceForm(_CrashModuleManager, _UserSettings, dataTable, formCaption);

                #region RSConversion
                objFrmCrashLookup.StartPosition = FormStartPosition.Manual;
                // Centres the child form over this one. For example, this form at X 100 and 1000
                // wide, with a 600-wide child, puts the child at X 300.
                objFrmCrashLookup.Location = new Point(this.Location.X
                                                     + (this.Width - objFrmCrashLookup.Width) / 2,
                                                       this.Location.Y
                                                     + (this.Height - objFrmCrashLookup.Height) / 2);
                // Shown modeless with this form as its owner, so more detail lists can be opened
                // while it stays open.
                objFrmCrashLookup.Show(this);
                #endregion
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        #region Windows Form Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets up the layout: a two-column table with the grid and button panel on the left (30%)
        /// and the chart spanning both rows on the right (70%). It wires the chart's MouseDown, the
        /// grid's change, selection, hyperlink and mouse-enter events, the five button clicks, and
        /// the form's Load and Shown handlers. A second chart, c1Chart1, is created hidden outside
        /// the table.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(TrendAnalysisForm));
            c1Chart1 = new C1Chart();
            tableLayoutPanel1 = new TableLayoutPanel();
            _CrashTrendChart = new C1Chart();
            _SmartPropertyGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
            _FlowLayoutPanel = new FlowLayoutPanel();
            _FilterBtn = new Button();
            _copyToClipboard = new Button();
            _CloseBtn = new Button();
            _ExportButton = new Button();
            _PrintButton = new Button();
            ((ISupportInitialize)c1Chart1).BeginInit();
            tableLayoutPanel1.SuspendLayout();
            ((ISupportInitialize)_CrashTrendChart).BeginInit();
            ((ISupportInitialize)_SmartPropertyGrid).BeginInit();
            _FlowLayoutPanel.SuspendLayout();
            SuspendLayout();
            //
            // c1Chart1
            //
            c1Chart1.Location = new Point(3, 801);
            c1Chart1.Name = "c1Chart1";
            c1Chart1.PropBag = resources.GetString("c1Chart1.PropBag");
            c1Chart1.Size = new Size(86, 48);
            c1Chart1.TabIndex = 1;
            c1Chart1.Visible = false;
            //
            // tableLayoutPanel1
            //
            tableLayoutPanel1.ColumnCount = 2;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 30F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 70F));
            tableLayoutPanel1.Controls.Add(_CrashTrendChart, 1, 0);
            tableLayoutPanel1.Controls.Add(_SmartPropertyGrid, 0, 0);
            tableLayoutPanel1.Controls.Add(_FlowLayoutPanel, 0, 1);
            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.Location = new Point(0, 0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 2;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.Size = new Size(1007, 728);
            tableLayoutPanel1.TabIndex = 0;
            //
            // _CrashTrendChart
            //
            _CrashTrendChart.Dock = DockStyle.Fill;
            _CrashTrendChart.Location = new Point(305, 3);
            _CrashTrendChart.Name = "_CrashTrendChart";
            _CrashTrendChart.PropBag = resources.GetString("_CrashTrendChart.PropBag");
            tableLayoutPanel1.SetRowSpan(_CrashTrendChart, 2);
            _CrashTrendChart.Size = new Size(699, 722);
            _CrashTrendChart.TabIndex = 8;
            _CrashTrendChart.MouseDown += new MouseEventHandler(_CrashTrendChart_MouseDown);
            //
            // _SmartPropertyGrid
            //
            _SmartPropertyGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            _SmartPropertyGrid.CommentsHeight = 70;
            _SmartPropertyGrid.CommentsVisibility = true;
            _SmartPropertyGrid.DisabledForeColor = Color.RoyalBlue;
            _SmartPropertyGrid.Dock = DockStyle.Fill;
            _SmartPropertyGrid.GridColor = Color.LightSteelBlue;
            _SmartPropertyGrid.LabelColumnWidthRatio = 0.2;
            _SmartPropertyGrid.Location = new Point(3, 3);
            _SmartPropertyGrid.Name = "_SmartPropertyGrid";
            _SmartPropertyGrid.NavigationKeyMode = VisualHint.SmartPropertyGrid.PropertyGrid.NavigationKeyModes.TabKey;
            _SmartPropertyGrid.PropertyLabelBackColor = Color.WhiteSmoke;
            _SmartPropertyGrid.PropertyValueBackColor = SystemColors.Window;
            _SmartPropertyGrid.ReadOnlyForeColor = SystemColors.GradientActiveCaption;
            _SmartPropertyGrid.SelectedNotFocusedBackColor = Color.LightSteelBlue;
            _SmartPropertyGrid.Size = new Size(296, 652);
            _SmartPropertyGrid.TabIndex = 9;
            _SmartPropertyGrid.Text = "propertyGrid1";
            _SmartPropertyGrid.ToolTipMode = VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.ToolTipsOnLabels
                                           | VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.ToolTipsOnValues;
            _SmartPropertyGrid.PropertySelected += new VisualHint.SmartPropertyGrid.PropertyGrid.PropertySelectedEventHandler(_SmartPropertyGrid_PropertySelected);
            _SmartPropertyGrid.PropertyChanged += new VisualHint.SmartPropertyGrid.PropertyGrid.PropertyChangedEventHandler(_SmartPropertyGrid_PropertyChanged);
            _SmartPropertyGrid.HyperLinkPropertyClicked += new VisualHint.SmartPropertyGrid.PropertyGrid.HyperLinkPropertyClickedEventHandler(_SmartPropertyGrid_HyperLinkPropertyClicked);
            _SmartPropertyGrid.MouseEnter += new EventHandler(_SmartPropertyGrid_MouseEnter);
            //
            // _FlowLayoutPanel
            //
            _FlowLayoutPanel.AutoSize = true;
            _FlowLayoutPanel.Controls.Add(_FilterBtn);
            _FlowLayoutPanel.Controls.Add(_copyToClipboard);
            _FlowLayoutPanel.Controls.Add(_CloseBtn);
            _FlowLayoutPanel.Controls.Add(_ExportButton);
            _FlowLayoutPanel.Controls.Add(_PrintButton);
            _FlowLayoutPanel.Dock = DockStyle.Fill;
            _FlowLayoutPanel.Location = new Point(3, 661);
            _FlowLayoutPanel.Name = "_FlowLayoutPanel";
            _FlowLayoutPanel.Size = new Size(296, 64);
            _FlowLayoutPanel.TabIndex = 9;
            //
            // _FilterBtn
            //
            _FilterBtn.AutoSize = true;
            _FilterBtn.Enabled = false;
            _FilterBtn.Location = new Point(3, 3);
            _FilterBtn.Name = "_FilterBtn";
            _FilterBtn.Padding = new Padding(1);
            _FilterBtn.Size = new Size(129, 26);
            _FilterBtn.TabIndex = 2;
            _FilterBtn.Text = "Open Filter Builder";
            _FilterBtn.TextAlign = ContentAlignment.MiddleRight;
            _FilterBtn.TextImageRelation = TextImageRelation.ImageBeforeText;
            _FilterBtn.UseVisualStyleBackColor = true;
            _FilterBtn.Visible = false;
            _FilterBtn.Click += new EventHandler(_FilterBtn_Click);
            //
            // _copyToClipboard
            //
            _copyToClipboard.AutoSize = true;
            _copyToClipboard.DataBindings.Add(new Binding("Text", Properties.Settings.Default, "Copy", true, DataSourceUpdateMode.OnPropertyChanged));
            _copyToClipboard.Location = new Point(138, 3);
            _copyToClipboard.Name = "_copyToClipboard";
            _copyToClipboard.Padding = new Padding(1);
            _copyToClipboard.Size = new Size(75, 26);
            _copyToClipboard.TabIndex = 3;
            _copyToClipboard.Text = Properties.Settings.Default.Copy;
            _copyToClipboard.TextAlign = ContentAlignment.MiddleRight;
            _copyToClipboard.TextImageRelation = TextImageRelation.ImageBeforeText;
            _copyToClipboard.UseVisualStyleBackColor = true;
            _copyToClipboard.Click += new EventHandler(_CopyBtn_Click);
            //
            // _CloseBtn
            //
            _CloseBtn.AutoSize = true;
            _CloseBtn.Location = new Point(219, 3);
            _CloseBtn.Name = "_CloseBtn";
            _CloseBtn.Padding = new Padding(1);
            _CloseBtn.Size = new Size(65, 26);
            _CloseBtn.TabIndex = 0;
            _CloseBtn.Text = "Close";
            _CloseBtn.TextAlign = ContentAlignment.MiddleRight;
            _CloseBtn.TextImageRelation = TextImageRelation.ImageBeforeText;
            _CloseBtn.UseVisualStyleBackColor = true;
            _CloseBtn.Click += new EventHandler(_CloseBtn_Click);
            //
            // _ExportButton
            //
            _ExportButton.AutoSize = true;
            _ExportButton.Location = new Point(3, 35);
            _ExportButton.Name = "_ExportButton";
            _ExportButton.Padding = new Padding(1);
            _ExportButton.Size = new Size(119, 26);
            _ExportButton.TabIndex = 4;
            _ExportButton.Text = "Export to CSV";
            _ExportButton.TextAlign = ContentAlignment.MiddleRight;
            _ExportButton.TextImageRelation = TextImageRelation.ImageBeforeText;
            _ExportButton.UseVisualStyleBackColor = true;
            _ExportButton.Click += new EventHandler(_SendBtn_Click);
            //
            // _PrintButton
            //
            _PrintButton.AutoSize = true;
            _PrintButton.Location = new Point(128, 35);
            _PrintButton.Name = "_PrintButton";
            _PrintButton.Padding = new Padding(1);
            _PrintButton.Size = new Size(75, 26);
            _PrintButton.TabIndex = 5;
            _PrintButton.Text = "Print";
            _PrintButton.TextAlign = ContentAlignment.MiddleRight;
            _PrintButton.TextImageRelation = TextImageRelation.ImageBeforeText;
            _PrintButton.UseVisualStyleBackColor = true;
            _PrintButton.Click += new EventHandler(_PrintButton_Click);
            //
            // TrendAnalysisForm
            //
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(1007, 728);
            Controls.Add(c1Chart1);
            Controls.Add(tableLayoutPanel1);
            Icon = Properties.Resources.Crash_32x32_icon;
            MinimizeBox = false;
            Name = "TrendAnalysisForm";
            StartPosition = FormStartPosition.CenterParent;
            Text = CRASHTRENDANALYSIS;
            Load += new EventHandler(Form_Load);
            Shown += new EventHandler(Form_Shown);
            ((ISupportInitialize)c1Chart1).EndInit();
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            ((ISupportInitialize)_CrashTrendChart).EndInit();
            ((ISupportInitialize)_SmartPropertyGrid).EndInit();
            _FlowLayoutPanel.ResumeLayout(false);
            _FlowLayoutPanel.PerformLayout();
            ResumeLayout(false);
        }

        #endregion
    }
}
