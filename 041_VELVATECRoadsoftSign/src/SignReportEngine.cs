/*
 * Builds the sign-layer reports. A report ID string is parsed into SignReportID, a per-report
 * SetupReportOptions_* method adds option rows to a property grid and reads any saved values
 * through GetParameterValue, and the matching GenerateReportDataSet_* method passes those choices
 * to a stored procedure or inline query that fills ReportDataSet. The choices live in private
 * fields shared by every report one engine builds, so a date, ordering or PR picked for one report
 * is still set for the next, and several generators write defaults into those fields when they are
 * unset. After loading, the label, visibility, subreport-source and layout members read
 * ReportDataSet by table index, so they must run after the generator for the same report.
 * UserReportParameterValueList writes chosen values as name-tab-value text, which the setup
 * methods read back under the same names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;

using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Core.Reports;
using VELVATEC.Roadsoft.Shared.OM;
using DALRINOR.Roadsoft.Shared.PCL;
using VisualHint.SmartPropertyGrid;
using C1.Win.FlexReport;

using DALRINOR.Entity.Storage.TSQL;
using System.Windows.Forms;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Entity.Storage;
using PropertyGrid = VisualHint.SmartPropertyGrid.PropertyGrid;
using ReportInfo = VELVATEC.Roadsoft.Core.Reports.ReportInfo;

namespace VELVATEC.Roadsoft.Sign
{
    /// <summary>
    /// Each method here that dispatches on a report ID parses it into SignReportID with a
    /// case-insensitive Enum.TryParse, so the enum member names are what ties a report list entry
    /// to its setup, data, label and layout code. The grid binds to the public properties by their
    /// string names, and the generators read the matching backing fields.
    /// </summary>
    public class SignReportEngine : ReportEngine
    {
        public override string ReportFilenameWithoutExtension { get { return "Sign"; } }

        /// <summary>
        /// Renaming a member changes which ID strings match it. Because Enum.TryParse also accepts
        /// numeric text, an ID such as "3" parses to the fourth member, SignInv. Adding a member in
        /// the middle shifts the values of every member after it.
        /// </summary>
        public enum SignReportID
        { 
            /// <summary>
            /// Blank is the first member, so its value is 0. Any ID that fails to parse comes back
            /// as Blank, and GenerateReportDataSet then builds the one-row blank dataset.
            /// </summary>
            Blank,
            Sign, SignSupp, SignInv, SignInvCustom, SuppInv,
            SignsByMutcd, SignCond, SignMaint, SuppMaint, 
            SignSuppMaint, SignPrior, SignObstrPrior, LogJob, 
            RetroReplByYr, RetroSignsByMethod, RetroCtlGrp, 
            RetroVisual, RetroMeas, RetroSizeSummary, MigrSign, SignArchived, PrintSign, PrintSupport,
            SignWorkOrder, SimplifiedSign, SignMaintWorkReasonByYear, SignMaintWRsnByTimePeriod, SimpleSignWorkType,
            SimpleSignOpenWork, UserDefinedSign, UserDefinedSupp, SignInsp, SuppByCityTwp, SignByCityTwp, SuppCond
        }

        #region filter lists and report queries, procs, lists

        /// <summary>
        /// This tag is set on the Find Road hyperlink row and matched in
        /// PropertyGrid_HyperLinkPropertyClicked; CLEAR_PR does the same for the Clear Road row.
        /// The tag text and the case labels must stay equal.
        /// </summary>
        const string FIND_PR = "FindPRNo";
        const string CLEAR_PR = "ClearPRNo";

        /// <summary>
        /// Maps grid label to a code. Only the keys are read: the maintenance generators compare
        /// _MntList to the label text "All Maintenance" and never look up the mapped value.
        /// </summary>
        private Dictionary<string, string> _MaintList;
        /// <summary>
        /// Filled in SetupReportOptions_LogJob with the same text as key and value. It is rebuilt
        /// on every setup call.
        /// </summary>
        private Dictionary<string, string> _LogJobList;
        private Dictionary<string, string> _RetroList;
        /// <summary>
        /// Year text to the same year text. It is null until SetupReportOptions_RetroReplByYr runs
        /// and is rebuilt on each run.
        /// </summary>
        private Dictionary<string, string> _YrList;
        /// <summary>
        /// Blanket group description to the same description. It is null until
        /// SetupReportOptions_RetroSizeSummary runs.
        /// </summary>
        private Dictionary<string, string> _GrpList;
        /// <summary>
        /// Label to value for the sign generics, built once in the constructor.
        /// GenerateReportDataSet_UserDefined parses the value as an integer and accepts only 1 to
        /// 4.
        /// </summary>
        private Dictionary<string, string> _UserDefinedSign;
        private Dictionary<string, string> _UserDefinedSupp;
        private Dictionary<string, string> _ReportOrdering;

        /// <summary>
        /// cache of report filter/order lists, so they can be used for multiple reports without rebuilding
        /// </summary>
        private List<LookupCacheItem> _LookupCache;

        /// <summary>
        /// Marks which lookup lists have been loaded. SetupReportOptions_SignInvCustom skips its
        /// database read while its marker is in _LookupCache, and ClearLookupCache empties the list
        /// so the next setup reloads.
        /// </summary>
        private enum LookupCacheItem
        {
            /// <summary>
            /// Present only after a custom field query returned at least one row.
            /// </summary>
            CustomFieldList,
        }

        /// <summary>
        /// Clears the cached report lists
        /// </summary>
        public override void ClearLookupCache() { _LookupCache = new List<LookupCacheItem>(); }

        /// <summary>
        /// Builds a fresh key list on each read. It is used both to check a saved value and as the
        /// grid's choices, so both always agree with _MaintList.
        /// </summary>
        private List<string> MntListItems
        {
            get { return _MaintList.Keys.ToList(); }
        }
        /// <summary>
        /// _LogJobList is filled in SetupReportOptions_LogJob. Reading this property before that
        /// setup runs throws while the field is null.
        /// </summary>
        private List<string> LogListItems
        {
            get { return _LogJobList.Keys.ToList(); }

        }
        private List<string> RptOrderingItems
        {
            // _ReportOrdering starts null, so reading this before a Sign or SignArchived setup or
            // generator has filled it throws.
            get { return _ReportOrdering.Keys.ToList(); }

        }
        private List<string> RetroListItems
        {
            // _RetroList is filled in the constructor, so this list is available at any time.
            get { return _RetroList.Keys.ToList(); }
        }

        private PR _UserPR = null;
        /// <summary>
        /// The setter raises a change notification only when the new value compares unequal with
        /// !=. PropertyGrid_HyperLinkPropertyClicked assigns through this property so the bound
        /// grid row sees the change.
        /// </summary>
        public PR UserPR
        {
            get { return _UserPR; }
            set
            {
                if (_UserPR != value)
                {
                    _UserPR = value;
                    OnPropertyChanged("UserPR");
                }
            }
        }

        /// <summary>
        /// default(DateTime) means "not chosen". Several generators replace it with a fixed early
        /// start date and write that back into the field, so the filled value persists and later
        /// reports and the grid see it rather than the default.
        /// </summary>
        private DateTime _StartDate;
        public DateTime StartDate
        {
            get { return _StartDate; }
            set
            {
                if (_StartDate != value)
                {
                    _StartDate = value;
                    OnPropertyChanged("StartDate");
                }
            }
        }
        /// <summary>
        /// Same rule as _StartDate: an unset value becomes DateTime.Today when a generator first
        /// needs it, and that stays in the field for later reports.
        /// </summary>
        private DateTime _EndDate;
        public DateTime EndDate
        {
            get { return _EndDate; }
            set
            {
                if (_EndDate != value)
                {
                    _EndDate = value;
                    OnPropertyChanged("EndDate");
                }
            }
        }

        /// <summary>
        /// _UserDefinedSign and _UserDefinedSupp are set in the constructor, so these two lists can
        /// be read at any time.
        /// </summary>
        private List<string> UserDefinedSignItems
        {
            get { return _UserDefinedSign.Keys.ToList(); }

        }
        private List<string> UserDefinedSuppItems
        {
            get { return _UserDefinedSupp.Keys.ToList(); }

        }

        /// <summary>
        /// _YrList is null until the RetroReplByYr setup has run.
        /// </summary>
        private List<string> YearListItems
        {
            get { return _YrList.Keys.ToList(); }

        }
        /// <summary>
        /// _GrpList is null until the RetroSizeSummary setup has run.
        /// </summary>
        private List<string> BlanketListItems
        {
            get { return _GrpList.Keys.ToList(); }
        }


        /// <summary>
        /// Custom field display name to column name. It is filled by
        /// SetupReportOptions_SignInvCustom and read by GenerateReportDataSet_SignInvCustom to turn
        /// the chosen display name into the column name sent to the procedure. It is null until
        /// that setup runs.
        /// </summary>
        Dictionary<string, string> _SignCustomFieldNames;
        /// <summary>
        /// Holds a display name, a key of _SignCustomFieldNames. Null or empty makes
        /// RequiredReportOptionsSet refuse the SignInvCustom report.
        /// </summary>
        private string _SignInvReportCustomField = null;
        
        #endregion

        #region choices for user fields, retrieved from Signs.SIGN_GenericRef
        #region construct filter lists
        /// <summary>
        /// Reads SIGN_GenericRef once per engine. GetDataRow must return a row; a NULL
        /// SignGen/SuppGen column is read as an empty string.
        /// </summary>
        public SignReportEngine(ReportEngineSettings reportFormSettings)
            : base(RoadsoftLayerType.Sign, reportFormSettings)
        {

            #region Generic UserDefined choice lists
            // Fixed retro method choices. Their label order is the order the grid offers, and the
            // first label is the fallback when nothing is chosen.
            _RetroList = new Dictionary<string, string>();
            _RetroList.Add("Blanket Group", "UseBlanket");
            _RetroList.Add("Control Group", "UseControl");
            _RetroList.Add("ESL", "UseESL");
            _RetroList.Add("Measurement", "UseMeasurement");
            _RetroList.Add("Visual", "UseVisual");
            _RetroList.Add("Other", "UseOther");

            // Only two states matter downstream: the exact label "All Maintenance" sends @LastMnt
            // false, and any other value, including none, sends true.
            _MaintList = new Dictionary<string, string>();
            _MaintList.Add("Latest Maintenance Only", "LatestMnt");
            _MaintList.Add("All Maintenance", "AllMnt");


            // Reads the generic field names once, without taking shared locks. The columns are
            // addressed by name, so the query's column order does not matter.
            DataRow dr = DALUtils.Inline.GetDataRow(CoreUtils.GlobalUserInfo.ConnectionInfo, "select * from SIGN_GenericRef WITH (NOLOCK)", null);
            // List position follows SignGen1 to SignGen4. The user-defined reports later need a
            // value of 1 to 4 to pick a generic column.
            List<string> signGenerics = new List<string>() { Convert.ToString(dr["SignGen1"]), Convert.ToString(dr["SignGen2"]), Convert.ToString(dr["SignGen3"]), Convert.ToString(dr["SignGen4"]) };
            _UserDefinedSign = CreateDictionaryWithUniqueLabels(signGenerics);
            // Same pattern for the support generics, SuppGen1 to SuppGen4.
            List<string> suppGenerics = new List<string>() { Convert.ToString(dr["SuppGen1"]), Convert.ToString(dr["SuppGen2"]), Convert.ToString(dr["SuppGen3"]), Convert.ToString(dr["SuppGen4"]) };
            _UserDefinedSupp = CreateDictionaryWithUniqueLabels(suppGenerics);

            #endregion
            // Set here so SetupReportOptions_SignInvCustom can test the cache before
            // ClearLookupCache has ever been called.
            _LookupCache = new List<LookupCacheItem>();
        }
        #endregion
        #endregion

        /// <summary>
        /// Loads the single-sign printout for one sign ID and returns true only when the first
        /// result table has a row. ReportFieldVisibility, SubreportDataSourceIndexes and the
        /// PrintSign layout then read Tables[1] and Tables[2], so the procedure must return at
        /// least three tables.
        /// </summary>
        public bool GeneratePrintSignData(int signID)
        {
            ReportDataSet = DALUtils.Procs.GetDataSet(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.SIGNRPT_PrintSign", 3, "@SignID", signID);
            return ReportDataSet != null && ReportDataSet.Tables.Count > 0 && ReportDataSet.Tables[0].Rows.Count > 0;
        }

        /// <summary>
        /// Same check for the support printout. The PrintSupport visibility and layout code indexes
        /// Tables[1] to Tables[6], so seven tables are needed.
        /// </summary>
        public bool GeneratePrintSupportData(int supportID, int SignID)
        {
            ReportDataSet = DALUtils.Procs.GetDataSet(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.SIGNRPT_PrintSupport", 7, "@SupportID", supportID, "@SignID", SignID);
            return (ReportDataSet != null && ReportDataSet.Tables.Count > 0 && ReportDataSet.Tables[0].Rows.Count > 0);
        }

        /// <summary>
        /// Opens its own connection because #SelectedWorkOrders is a session-scoped temp table. It
        /// has to be created, filled and then read by WorkOrderControl_PrintFull on that same open
        /// connection, and it disappears once the connection closes.
        /// </summary>
        public bool GenerateWorkOrderData(int workOrderID)
        {
            // The cast needs the SQL Server connection info type; any other ConnectionInfo type
            // throws InvalidCastException here.
            SqlConnection connection = new SqlConnection(((DALRINOR.Entity.Storage.TSQL.SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString);
            connection.Open();
            // Drops any copy of the temp table left in this session first, so the CREATE below
            // does not fail on an existing table.
            DALUtils.Inline.ExecuteNonQuery(connection, "if (SELECT OBJECT_ID('tempdb..#SelectedWorkOrders') ) is not null drop table #SelectedWorkOrders");
            // The column names WorkOrderID, AssetID and SubAssID are what the shared print
            // procedure reads, so the insert maps the sign-layer columns onto them.
            string sSQL = "CREATE TABLE #SelectedWorkOrders (WorkOrderID int, AssetID int, SubAssID int) ";
            DALUtils.Inline.ExecuteNonQuery(connection, sSQL);
            // WOItemID becomes WorkOrderID, SupportID becomes AssetID and SignID becomes SubAssID,
            // for every support and sign row of the one work order.
            sSQL = "INSERT INTO #SelectedWorkOrders (WorkOrderID, AssetID, SubAssID) SELECT WOItemID, SupportID, SignID FROM SIGN_WOSuppSign WHERE WOItemID=@WorkOrderID ";
            DALUtils.Inline.ExecuteNonQuery(connection, sSQL, "@WorkOrderID", workOrderID);
            // Both entries carry the Sign layer name and are passed as the procedure's arguments
            // in the next call.
            string[] RoadsoftLayerTypes = { (RoadsoftLayerType.Sign).ToString(), (RoadsoftLayerType.Sign).ToString() };
            // The SignWorkOrder visibility and subreport code reads Tables[1] to Tables[3] of this
            // result.
            ReportDataSet = DALUtils.Procs.GetDataSet(connection, "WorkOrderControl_PrintFull", 4, RoadsoftLayerTypes);
            connection.Close();
            return ReportDataSet != null && ReportDataSet.Tables.Count > 0 && ReportDataSet.Tables[0].Rows.Count > 0;

        }

        /// <summary>
        /// Get the dataset for the specified report.
        /// </summary>
        /// <param name="reportID"></param>
        /// <param name="connection"></param>
        /// <param name="isFiltered"></param>
        /// <returns></returns>
        protected override bool GenerateReportDataSet(string reportID, SqlConnection connection, bool isFiltered)
        {
            // The TryParse result is ignored. An unknown ID leaves signReportID at Blank, so the
            // blank dataset is produced instead of an error.
            SignReportID signReportID;
            Enum.TryParse(reportID, true, out signReportID);
            // PrintSign, PrintSupport, SignWorkOrder and SignInsp have no case here. For those IDs
            // ReportDataSet keeps whatever was last assigned, for example by
            // GeneratePrintSignData, and the return value reflects that.
            switch (signReportID)
            {
                case SignReportID.Blank: GenerateReportDataSet_Blank(connection); break;
                case SignReportID.Sign: GenerateReportDataSet_Sign(connection, isFiltered); break;
                case SignReportID.SignSupp: GenerateReportDataSet_SignSupp(connection, isFiltered); break;
                case SignReportID.SignInv: GenerateReportDataSet_SignInv(connection, isFiltered); break;
                case SignReportID.SignInvCustom: GenerateReportDataSet_SignInvCustom(connection, isFiltered); break;
                case SignReportID.SuppInv: GenerateReportDataSet_SuppInv(connection, isFiltered); break;
                case SignReportID.SignsByMutcd: GenerateReportDataSet_SignsByMutcd(connection, isFiltered); break;
                case SignReportID.SignCond: GenerateReportDataSet_SignCond(connection, isFiltered); break;
                case SignReportID.SuppByCityTwp: GenerateReportDataSet_SuppByCityTwp(connection, isFiltered); break;
                case SignReportID.SignByCityTwp: GenerateReportDataSet_SignByCityTwp(connection, isFiltered); break;
                case SignReportID.SuppCond: GenerateReportDataSet_SuppCond(connection, isFiltered); break;
                case SignReportID.SignMaint: GenerateReportDataSet_SignMaint(connection, isFiltered); break;
                case SignReportID.SuppMaint: GenerateReportDataSet_SuppMaint(connection, isFiltered); break;
                case SignReportID.SignSuppMaint: GenerateReportDataSet_SignSuppMaint(connection, isFiltered); break;
                case SignReportID.SignPrior: GenerateReportDataSet_SignPrior(connection, isFiltered); break;
                case SignReportID.SignObstrPrior: GenerateReportDataSet_SignObstrPrior(connection, isFiltered); break;
                case SignReportID.LogJob: GenerateReportDataSet_LogJob(connection, isFiltered); break;
                case SignReportID.RetroReplByYr: GenerateReportDataSet_RetroReplByYr(connection, isFiltered); break;
                case SignReportID.RetroSignsByMethod: GenerateReportDataSet_RetroSignsByMethod(connection, isFiltered); break;
                case SignReportID.RetroCtlGrp: GenerateReportDataSet_RetroCtlGrp(connection, isFiltered); break;
                case SignReportID.RetroVisual: GenerateReportDataSet_RetroVisual(connection, isFiltered); break;
                case SignReportID.RetroMeas: GenerateReportDataSet_RetroMeas(connection, isFiltered); break;
                case SignReportID.RetroSizeSummary: GenerateReportDataSet_RetroSizeSummary(connection, isFiltered); break;
                case SignReportID.MigrSign: GenerateReportDataSet_MigrSign(connection); break;
                case SignReportID.SignArchived: GenerateReportDataSet_SignArchived(connection, isFiltered); break;
                case SignReportID.SimplifiedSign: GenerateReportDataSet_SimplifiedSign(connection, isFiltered); break;
                case SignReportID.SignMaintWorkReasonByYear: GenerateReportDataSet_SignMaintWorkReasonByYear(connection, isFiltered); break;
                case SignReportID.SignMaintWRsnByTimePeriod: GenerateReportDataSet_SignMaintWRsnByTimePeriod(connection, isFiltered); break;
                case SignReportID.SimpleSignWorkType: GenerateReportDataSet_SimpleSignWorkType(connection, isFiltered); break;
                case SignReportID.SimpleSignOpenWork: GenerateReportDataSet_SimpleSignOpenWork(connection, isFiltered); break;
                // The user-defined reports share one generator; the flag picks the sign or support
                // list and procedure.
                case SignReportID.UserDefinedSign: GenerateReportDataSet_UserDefined(connection, isFiltered, true); break;
                case SignReportID.UserDefinedSupp: GenerateReportDataSet_UserDefined(connection, isFiltered, false); break;

            }

            // True only when the first table has at least one row. The layout code for the reason
            // reports reads Rows[0] and relies on this.
            return (ReportDataSet != null && ReportDataSet.Tables.Count > 0 && ReportDataSet.Tables[0].Rows.Count > 0);
        }

        /// <summary>
        /// Creates a blank report (no parameters needed currently).
        /// </summary>
        /// <param name="connection"></param>
        private void GenerateReportDataSet_Blank(SqlConnection connection)
        {
            // A constant one-row, one-column result, so the row check in GenerateReportDataSet
            // passes and the blank layout has something to bind to.
            ReportDataSet = DALUtils.Inline.GetDataSet(connection, "Select 'Milepoint:' As Heading1", 1);
        }

        private void GenerateReportDataSet_Sign(SqlConnection connection, bool isFiltered)
        {
            // Unset start means "from the earliest date". The chosen value is written to the
            // field, so the grid and later reports keep it.
            if (_StartDate == default(DateTime))
            {
                _StartDate = Convert.ToDateTime("1/1/1900");
            }
            if (_EndDate == default(DateTime))
            {
                _EndDate = DateTime.Today; // costs nothing to calculate when needed, than it does to have the UI pass through as static value
            }
            // The map is rebuilt here as well as in setup, because SignArchived uses "Archived
            // Date" where this report uses "Sheeting Install Date".
            if (_ReportOrdering == null)
            {
                _ReportOrdering = new Dictionary<string, string>();
            }
            else
            {
                _ReportOrdering.Clear();
            }
            _ReportOrdering.Add("Road Name", "RoadName");
            _ReportOrdering.Add("City/Twp", "CityTwp");
            _ReportOrdering.Add("BetweenRoads", "BetweenRoads");
            _ReportOrdering.Add("Sheeting Install Date", "Date");
            // With no ordering chosen the first label is used, "Road Name", which sends @OrderBy
            // "RoadName".
            if (_OrderList.IsNullOrEmpty())
            {
                _OrderList = _ReportOrdering.First().Key;
            }
            // The selected label must be one of the four keys just added.
            // SetupReportOptions_SignAndArchivedSign clears an "Archived Date" label left over
            // from SignArchived for this reason. Example: "City/Twp" sends "CityTwp".
            string orderBy = _ReportOrdering[OrderList];
            // @StartDate and @EndDate always carry real dates here, because both were filled above
            // when unset.
            ReportDataSet = DALUtils.Procs.GetDataSet(connection, "dbo.SIGNRPT_Sign", 1, "@IsFiltered", isFiltered, "@Archived", false, "@StartDate", _StartDate, "@EndDate", _EndDate, "@OrderBy", orderBy);
        }

        private void GenerateReportDataSet_SignSupp(SqlConnection connection, bool isFiltered)
        {
            ReportDataSet = DALUtils.Procs.GetDataSet(connection, "dbo.SIGNRPT_SignSuppInv", 1, "@IsFiltered", isFiltered);
        }

        private void GenerateReportDataSet_SignInv(SqlConnection connection, bool isFiltered)
        {
            bool excludeImageResults = Options.ExportOnly; // when exporting exclude TEXT column with image binary that can't be exported to csv/text files
            ReportDataSet = DALUtils.Procs.GetDataSet(connection, "dbo.SIGNRPT_SignInv", 1, "@IsFiltered", isFiltered, "@ExcludeImage", excludeImageResults);
        }

        private void GenerateReportDataSet_SignInvCustom(SqlConnection connection, bool isFiltered)
        {
            bool excludeImageResults = Options.ExportOnly; // when exporting exclude TEXT column with image binary that can't be exported to csv/text files
            // The chosen display name is turned into its column name through
            // _SignCustomFieldNames, and both are sent. The lookup needs the SignInvCustom setup
            // to have filled the map and a non-empty selection, which RequiredReportOptionsSet
            // checks before generation.
            ReportDataSet = DALUtils.Procs.GetDataSet(connection, "dbo.SIGNRPT_SignInvCustom", 1, "@IsFiltered", isFiltered, "@ExcludeImage", excludeImageResults, "@CustomFieldName", _SignCustomFieldNames[SignInvReportCustomField], "@CustomFieldDisplay", SignInvReportCustomField);
        }

        private void GenerateReportDataSet_SuppInv(SqlConnection connection, bool isFiltered)
        {
            ReportDataSet = DALUtils.Procs.GetDataSet(connection, "dbo.SIGNRPT_SuppInv", 1, "@IsFiltered", isFiltered);
        }

        private void GenerateReportDataSet_SignsByMutcd(SqlConnection connection, bool isFiltered)
        {
            ReportDataSet = DALUtils.Procs.GetDataSet(connection, "dbo.SIGNRPT_SignsByMutcd", 1, "@IsFiltered", isFiltered);
        }

        private void GenerateReportDataSet_SignCond(SqlConnection connection, bool isFiltered)
        {
            ReportDataSet = DALUtils.Procs.GetDataSet(connection, "dbo.SIGNRPT_SignCond", 1, "@IsFiltered", isFiltered);
        }
        /// <summary>
        /// Sends the selected PR number, or null when no PR is set or its PRNo is zero or less.
        /// </summary>
        private void GenerateReportDataSet_SuppByCityTwp(SqlConnection connection, bool isFiltered)
        {
            // Declared as object so it can carry either null or the boxed PRNo into the parameter
            // list.
            object prNo = null; ;

            // A PR with PRNo of zero or less, as well as a null one, is sent as null rather than
            // as its number.
            if (_UserPR != null && _UserPR.PRNo > 0)
            {
                prNo = _UserPR.PRNo;
            }
            ReportDataSet = DALUtils.Procs.GetDataSet(connection, "dbo.SIGNRPT_SimpleSignWorkType", 1, "@IsFiltered", isFiltered, "@PRNo", prNo);


        }
        private void GenerateReportDataSet_SignByCityTwp(SqlConnection connection, bool isFiltered)
        {
            object prNo = null; ;

            if (_UserPR != null && _UserPR.PRNo > 0)
            {
                prNo = _UserPR.PRNo;
            }
            ReportDataSet = DALUtils.Procs.GetDataSet(connection, "dbo.SIGNRPT_SimpleSignWorkType", 1, "@IsFiltered", isFiltered, "@PRNo", prNo);


        }

        private void GenerateReportDataSet_SuppCond(SqlConnection connection, bool isFiltered)
        {
            ReportDataSet = DALUtils.Procs.GetDataSet(connection, "dbo.SIGNRPT_SignCond", 1, "@IsFiltered", isFiltered);
        }

        private void GenerateReportDataSet_SignMaint(SqlConnection connection, bool isFiltered)
        {
            bool lastMntOnly = false;
            // Only the exact label "All Maintenance" gives false. "Latest Maintenance Only", a
            // null value, or any other text gives true, so latest-only is the default.
            if (_MntList == "All Maintenance")
            {
                lastMntOnly = false;
            }
            else
            {
                lastMntOnly = true;
            }

            // An unset start date becomes the fixed early start, and the field keeps it
            // afterwards.
            if (_StartDate == default(DateTime))
            {
                string defaultStart = "1/1/1900";
                _StartDate = Convert.ToDateTime(defaultStart);
            }

            if (_EndDate == default(DateTime))
            {
                _EndDate = DateTime.Today; // costs nothing to calculate when needed, than it does to have the UI pass through as static value
            }

            // @StartDate and @EndDate are both filled by this point, so the procedure never
            // receives default(DateTime).
            ReportDataSet = DALUtils.Procs.GetDataSet(connection, "dbo.SIGNRPT_SignMaint", 1, "@IsFiltered", isFiltered, "@LastMnt", lastMntOnly, "@StartDate", _StartDate, "@EndDate", _EndDate);
        }
        
        /// <summary>
        /// Same choice and date handling as GenerateReportDataSet_SignMaint, run against the
        /// support maintenance procedure.
        /// </summary>
        private void GenerateReportDataSet_SuppMaint(SqlConnection connection, bool isFiltered)
        {
            bool lastMntOnly = false;
            if (_MntList == "All Maintenance")
            {
                lastMntOnly = false;
            }
            else
            {
                lastMntOnly = true;
            }

            if (_StartDate == default(DateTime))
            {
                string defaultStart = "1/1/1900";
                _StartDate = Convert.ToDateTime(defaultStart);
            }

            if (_EndDate == default(DateTime))
            {
                _EndDate = DateTime.Today; // costs nothing to calculate when needed, than it does to have the UI pass through as static value
            }

            ReportDataSet = DALUtils.Procs.GetDataSet(connection, "dbo.SIGNRPT_SuppMaint", 1, "@IsFiltered", isFiltered, "@LastMnt", lastMntOnly, "@StartDate", _StartDate, "@EndDate", _EndDate);
        }

        /// <summary>
        /// Same choice and date handling as GenerateReportDataSet_SignMaint, run against the
        /// combined sign and support procedure.
        /// </summary>
        private void GenerateReportDataSet_SignSuppMaint(SqlConnection connection, bool isFiltered)
        {
            bool lastMntOnly = false;
            if (_MntList == "All Maintenance")
            {
                lastMntOnly = false;
            }
            else
            {
                lastMntOnly = true;
            }

            if (_StartDate == default(DateTime))
            {
                string defaultStart = "1/1/1900";
                _StartDate = Convert.ToDateTime(defaultStart);
            }

            if (_EndDate == default(DateTime))
            {
                _EndDate = DateTime.Today; // costs nothing to calculate when needed, than it does to have the UI pass through as static value
            }

            ReportDataSet = DALUtils.Procs.GetDataSet(connection, "dbo.SIGNRPT_SignSuppMaint", 1, "@IsFiltered", isFiltered, "@LastMnt", lastMntOnly, "@StartDate", _StartDate, "@EndDate", _EndDate);
        }


        private void GenerateReportDataSet_SignPrior(SqlConnection connection, bool isFiltered)
        {
            ReportDataSet = DALUtils.Procs.GetDataSet(connection, "dbo.SIGNRPT_SignPrior", 1, "@IsFiltered", isFiltered);
        }

        private void GenerateReportDataSet_SignObstrPrior(SqlConnection connection, bool isFiltered)
        {
            ReportDataSet = DALUtils.Procs.GetDataSet(connection, "dbo.SIGNRPT_SignObstrPrior", 1, "@IsFiltered", isFiltered);
        }

        /// <summary>
        /// _LogList must already be set, as SetupReportOptions_LogJob does, because ToString is
        /// called on it.
        /// </summary>
        private void GenerateReportDataSet_LogJob(SqlConnection connection, bool isFiltered)
        {
            int logJob = 0;
            // The grid row for this value is free text. Anything that does not parse as an
            // integer, such as "abc", leaves logJob at 0 and sends @LogJobNum 0.
            int.TryParse(_LogList.ToString(), out logJob);
            ReportDataSet = DALUtils.Procs.GetDataSet(connection, "dbo.SIGNRPT_LogJob", 1, "@IsFiltered", isFiltered, "@LogJobNum", logJob);
        }

        private void GenerateReportDataSet_RetroReplByYr(SqlConnection connection, bool isFiltered)
        {
            // The year text is sent as-is. It is null unless the RetroReplByYr setup has chosen a
            // value.
            ReportDataSet = DALUtils.Procs.GetDataSet(connection, "dbo.SIGNRPT_RetroReplByYr", 1, "@IsFiltered", isFiltered, "@ReplYear", _YearList);
        }

        /// <summary>
        /// Falls back to the first retro label when nothing is chosen, so the procedure always gets
        /// a method label.
        /// </summary>
        private void GenerateReportDataSet_RetroSignsByMethod(SqlConnection connection, bool isFiltered)
        {
            if (_MethodList.IsNullOrEmpty())
            {
                _MethodList = _RetroList.First().Key;
            }
            // @Method gets the label text, for example "Visual", not the mapped value.
            ReportDataSet = DALUtils.Procs.GetDataSet(connection, "dbo.SIGNRPT_RetroSignsByMethod", 1, "@IsFiltered", isFiltered, "@Method", _MethodList);
        }

        private void GenerateReportDataSet_RetroCtlGrp(SqlConnection connection, bool isFiltered)
        {
            ReportDataSet = DALUtils.Procs.GetDataSet(connection, "dbo.SIGNRPT_RetroCtlGrp", 1, "@IsFiltered", isFiltered);

        }

        private void GenerateReportDataSet_RetroVisual(SqlConnection connection, bool isFiltered)
        {
            ReportDataSet = DALUtils.Procs.GetDataSet(connection, "dbo.SIGNRPT_RetroVisual", 1, "@IsFiltered", isFiltered);
        }

        private void GenerateReportDataSet_RetroMeas(SqlConnection connection, bool isFiltered)
        {
            ReportDataSet = DALUtils.Procs.GetDataSet(connection, "dbo.SIGNRPT_RetroMeas", 1, "@IsFiltered", isFiltered);
        }

        private void GenerateReportDataSet_RetroSizeSummary(SqlConnection connection, bool isFiltered)
        {
            // Sends the chosen blanket group description exactly as listed in
            // SIGN_RetroBlanketGroup.
            ReportDataSet = DALUtils.Procs.GetDataSet(connection, "dbo.SIGNRPT_RetroSizeSummary", 1, "@IsFiltered", isFiltered, "@BlanketGrp", _BlanketList);
        }

        private void GenerateReportDataSet_MigrSign(SqlConnection connection)
        {
            ReportDataSet = DALUtils.Procs.GetDataSet(connection, "dbo.SIGNRPT_MigrSign", 1);
        }
        private void GenerateReportDataSet_SignArchived(SqlConnection connection, bool isFiltered)
        {
            if (_StartDate == default(DateTime))
            {
                _StartDate = Convert.ToDateTime("1/1/1900");
            }
            if (_EndDate == default(DateTime))
            {
                _EndDate = DateTime.Today; // costs nothing to calculate when needed, than it does to have the UI pass through as static value
            }
            if (_ReportOrdering == null)
            {
                _ReportOrdering = new Dictionary<string, string>();
            }
            else
            {
                _ReportOrdering.Clear();
            }
            _ReportOrdering.Add("Road Name", "RoadName");
            _ReportOrdering.Add("City/Twp", "CityTwp");
            // "Archived Date" maps to the same "Date" keyword as the sheeting date in the Sign
            // report. Which date is meant depends on the @Archived flag.
            _ReportOrdering.Add("Archived Date", "Date");
            if (_OrderList.IsNullOrEmpty())
            {
                _OrderList = _ReportOrdering.First().Key;
            }
            // An ordering label outside these three keys throws KeyNotFoundException. The setup
            // clears "Sheeting Install Date" when switching to the archived report.
            string orderBy = _ReportOrdering[OrderList];
            ReportDataSet = DALUtils.Procs.GetDataSet(connection, "dbo.SIGNRPT_Sign", 1, "@IsFiltered", isFiltered, "@Archived", true, "@StartDate", _StartDate, "@EndDate", _EndDate, "@OrderBy", orderBy);
        }
        /// <summary>
        /// Same PR handling as GenerateReportDataSet_SuppByCityTwp: only a PRNo above zero is sent,
        /// otherwise null.
        /// </summary>
        private void GenerateReportDataSet_SimpleSignWorkType(SqlConnection connection, bool isFiltered)
        {
            object prNo = null; ;

            if (_UserPR != null && _UserPR.PRNo > 0)
            {
                prNo = _UserPR.PRNo;
            }
            ReportDataSet = DALUtils.Procs.GetDataSet(connection, "dbo.SIGNRPT_SimpleSignWorkType", 1, "@IsFiltered", isFiltered, "@PRNo", prNo);
        }
        /// <summary>
        /// Sends the PR number only when above zero, otherwise null, to the open work procedure.
        /// </summary>
        private void GenerateReportDataSet_SimpleSignOpenWork(SqlConnection connection, bool isFiltered)
        {
            object prNo = null; ;

            if (_UserPR != null && _UserPR.PRNo > 0)
            {
                prNo = _UserPR.PRNo;
            }
            ReportDataSet = DALUtils.Procs.GetDataSet(connection, "dbo.SIGNRPT_SimpleSignOpenWork", 1, "@IsFiltered", isFiltered, "@PRNo", prNo);

        }
        /// <summary>
        /// Same PR rule as the other PR-filtered reports.
        /// </summary>
        private void GenerateReportDataSet_SimplifiedSign(SqlConnection connection, bool isFiltered)
        {

            object prNo = null; ;

            if (_UserPR != null && _UserPR.PRNo > 0)
            {
                prNo = _UserPR.PRNo;
            }
            ReportDataSet = DALUtils.Procs.GetDataSet(connection, "dbo.SIGNRPT_SimplifiedSign", 1, "@IsFiltered", isFiltered, "@PRNo", prNo);
        }
        private void GenerateReportDataSet_SignMaintWorkReasonByYear(SqlConnection connection, bool isFiltered)
        {
            ReportDataSet = DALUtils.Procs.GetDataSet(connection, "dbo.SIGNRPT_MaintWorkReasonByYear", 1, "@IsFiltered", isFiltered);
        }
        /// <summary>
        /// Fills unset dates, then runs the procedure whose first two tables feed the
        /// subSignReasons and subSupportReasons subreports, per SubreportDataSourceIndexes.
        /// </summary>
        private void GenerateReportDataSet_SignMaintWRsnByTimePeriod(SqlConnection connection, bool isFiltered)
        {
            if (_StartDate == default(DateTime))
            {
                string defaultStart = "1/1/1900";
                _StartDate = Convert.ToDateTime(defaultStart);
            }

            if (_EndDate == default(DateTime))
            {
                _EndDate = DateTime.Today; // costs nothing to calculate when needed, than it does to have the UI pass through as static value
            }


            // The dates sent here are the same ones ReportFieldTextValues prints in DatesLbl.
            ReportDataSet = DALUtils.Procs.GetDataSet(connection, "dbo.SIGNRPT_MaintWorkReasonByTimePeriod", 2, "@IsFiltered", isFiltered, "@StartDate", _StartDate, "@EndDate", _EndDate);
        }

        private void GenerateReportDataSet_UserDefined(SqlConnection connection, bool isFiltered, bool isSign)
        {
            // The support branch below and the sign branch differ only in which dictionary and
            // procedure they use.
            if (!isSign)
            {

                if (_UserDefSelection.IsNullOrEmpty())
                {
                    _UserDefSelection = _UserDefinedSupp.First().Key;
                }
                // A label that is not in this dictionary, for example one left from the other
                // variant, leaves sUserDefOption null.
                _UserDefinedSupp.TryGetValue(_UserDefSelection, out string sUserDefOption);
                int userDefinedOption = 0;
                // A null or non-numeric value fails to parse and leaves 0.
                int.TryParse(sUserDefOption, out userDefinedOption);
                // Anything outside 1 to 4 becomes 1. Example: a value of "3" is sent as 3, while
                // "7" or a failed parse is sent as 1.
                if (userDefinedOption < 1 || userDefinedOption > 4)
                { userDefinedOption = 1; }
                ReportDataSet = DALUtils.Procs.GetDataSet(connection, "dbo.SIGNRPT_UserDefinedSupp", 1, "@IsFiltered", isFiltered, "@Which_Generic", userDefinedOption);
            }
            else
            {
                if (_UserDefSelection.IsNullOrEmpty())
                {
                    _UserDefSelection = _UserDefinedSign.First().Key;
                }
                _UserDefinedSign.TryGetValue(_UserDefSelection, out string sUserDefOption);
                int userDefinedOption = 0;
                int.TryParse(sUserDefOption, out userDefinedOption);
                if (userDefinedOption < 1 || userDefinedOption > 4)
                { userDefinedOption = 1; }
                ReportDataSet = DALUtils.Procs.GetDataSet(connection, "dbo.SIGNRPT_UserDefinedSign", 1, "@IsFiltered", isFiltered, "@Which_Generic", userDefinedOption);
            }
        }

        /// <summary>
        /// Builds the saved-parameter text as "Name&lt;tab&gt;value" for the reports whose options
        /// are set in the grid. For any other ID it returns an empty string. The names must equal
        /// those the setup methods pass to GetParameterValue: LogList, MntList, YearList,
        /// MethodList, BlanketGroup and UserPR.
        /// </summary>
        protected override string UserReportParameterValueList(string reportID)
        {
            SignReportID signReportID;
            string parameterValueList = string.Empty;
            Enum.TryParse(reportID, true, out signReportID);
            // The unparsed case falls to Blank, which is not listed, so it returns the empty
            // string. Only SignMaint saves MntList; SuppMaint and SignSuppMaint save nothing here.
            switch (signReportID)
            {
                // list the parameter that should not be handled by string.Format generation of report parameters
                case SignReportID.LogJob: parameterValueList = "LogList\t" + _LogList; break;
                case SignReportID.SignMaint: parameterValueList = "MntList\t" + _MntList; break;
                case SignReportID.RetroReplByYr: parameterValueList = "YearList\t" + _YearList; break;
                case SignReportID.RetroSignsByMethod: parameterValueList = "MethodList\t" + _MethodList; break;
                case SignReportID.RetroSizeSummary: parameterValueList = "BlanketGroup\t" + _BlanketList; break;
                // The setup methods read this text back by splitting on " : " into a number and a
                // name, so it needs that shape to be restored. _UserPR must be non-null here,
                // which the PR setup methods ensure.
                case SignReportID.SimplifiedSign: parameterValueList = "UserPR\t" + _UserPR.ToString(); break;
                case SignReportID.SimpleSignWorkType: parameterValueList = "UserPR\t" + _UserPR.ToString(); break;
                case SignReportID.SimpleSignOpenWork: parameterValueList = "UserPR\t" + _UserPR.ToString(); break;


                // allow other parameters to be generated with string.Format("\t{0}")
                case SignReportID.RetroCtlGrp:
                case SignReportID.RetroVisual:
                case SignReportID.RetroMeas:
                case SignReportID.SignMaintWorkReasonByYear:
                case SignReportID.SignMaintWRsnByTimePeriod:
                default: break;// no UpdateProperty from UI, use these to calculate the report parameters
            }
            // Returns at most one name-value pair.
            return parameterValueList;
        }
        /// <summary>
        /// The standard "d" format, the short date pattern of the current culture, used for the
        /// DatesLbl text.
        /// </summary>
        const string DATE_FORMAT = "d";

        /// <summary>
        /// Handle clicks on the hyperlink properties for Find/Clear Road (PR number).
        /// </summary>
        /// <param name="propertyGrid"></param>
        /// <param name="propertyTag"></param>
        public override void PropertyGrid_HyperLinkPropertyClicked(PropertyGrid propertyGrid, string propertyTag)
        {
            // Handles the two hyperlink rows added by the PR setup methods. Find replaces UserPR
            // with the picked PR, Clear swaps in an empty PR, and any other tag is ignored.
            PR clickedPR = null;

            switch (propertyTag)
            {
                // A cancelled selection returns null and leaves the current PR in place.
                case FIND_PR:
                    clickedPR = VELVATEC.Roadsoft.Core.SelectPRForm.GetPR();

                    // Returning here skips the assignment, so no change notification is raised.
                    if (clickedPR == null)
                        return;

                    UserPR = clickedPR;
                    break;

                case CLEAR_PR:
                    if (UserPR == null) // if it's already null, then no action is necessary
                        return;

                    // Clearing assigns a new PR rather than null, which keeps _UserPR non-null for
                    // UserReportParameterValueList. The generators send a null @PRNo for it unless
                    // its PRNo is above zero.
                    UserPR = new PR();
                    propertyGrid.Refresh();
                    break;

                default:
                    return;
            }
        }


        /// <summary>
        /// Sets up the options panel appropriate for the selected report.
        /// </summary>
        /// <param name="reportInfo"></param>
        /// <param name="propertyGrid"></param>
        /// <param name="rootEnum"></param>
        public override void SetupReportOptions(ReportInfo reportInfo, PropertyGrid propertyGrid, PropertyEnumerator rootEnum)
        {
            // Adds the option rows for one report to the grid. An unparsable ID returns at once,
            // so the SignArchived override after the switch is also skipped.
            SignReportID signReportID;
            // Unlike the other dispatchers, a failed parse here stops the method instead of
            // falling back to Blank.
            if (!Enum.TryParse(reportInfo.ID, true, out signReportID))
            {
                return;
            }
            // Each setup gets reportInfo cast to UserReportInfo. A plain ReportInfo becomes null,
            // which the setup methods treat as "no saved values". After the switch, the
            // SignArchived entry's OverrideID is set to "Sign" on every call, and First() there
            // requires ReportInfoList to contain that entry.
            switch (signReportID)
            {
                // Reports without a case here get no extra option rows.
                case SignReportID.SignInvCustom: SetupReportOptions_SignInvCustom(propertyGrid, rootEnum, reportInfo as UserReportInfo); break;
                case SignReportID.SignMaint:
                case SignReportID.SuppMaint:
                case SignReportID.SignSuppMaint: SetupReportOptions_SignMaint(propertyGrid, rootEnum, reportInfo as UserReportInfo); break;
                case SignReportID.LogJob: SetupReportOptions_LogJob(propertyGrid, rootEnum, reportInfo as UserReportInfo); break;
                case SignReportID.RetroReplByYr: SetupReportOptions_RetroReplByYr(propertyGrid, rootEnum, reportInfo as UserReportInfo); break;
                case SignReportID.RetroSignsByMethod: SetupReportOptions_RetroSignsByMethod(propertyGrid, rootEnum, reportInfo as UserReportInfo); break;
                case SignReportID.RetroSizeSummary: SetupReportOptions_RetroSizeSummary(propertyGrid, rootEnum, reportInfo as UserReportInfo); break;
                case SignReportID.Sign: SetupReportOptions_SignAndArchivedSign(propertyGrid, rootEnum, reportInfo as UserReportInfo, false); break;
                case SignReportID.SignArchived: SetupReportOptions_SignAndArchivedSign(propertyGrid, rootEnum, reportInfo as UserReportInfo, true); break;
                case SignReportID.SimpleSignWorkType: SetupReportOptions_SimpleSignWorkType(propertyGrid, rootEnum, reportInfo as UserReportInfo); break;
                case SignReportID.SimpleSignOpenWork: SetupReportOptions_SimpleSignOpenWork(propertyGrid, rootEnum, reportInfo as UserReportInfo); break;
                case SignReportID.SimplifiedSign: SetupReportOptions_SimplifiedSign(propertyGrid, rootEnum, reportInfo as UserReportInfo); break;
                case SignReportID.SignMaintWRsnByTimePeriod: SetupReportOptions_SignMaintWRsnByTimePeriod(propertyGrid, rootEnum, reportInfo as UserReportInfo); break;
                case SignReportID.UserDefinedSign: SetupReportOptions_UserDefined(propertyGrid, rootEnum, reportInfo as UserReportInfo, true); break;
                case SignReportID.UserDefinedSupp: SetupReportOptions_UserDefined(propertyGrid, rootEnum, reportInfo as UserReportInfo, false); break;
            }
            // set up this way to make archived optional for sign, if not needed can get rid of the View and this code and the filearchived control
            ReportInfoList.Where(i => i.ID == "SignArchived").First().OverrideID = "Sign";
        }

        #region SignInvCustom

        /// <summary>
        /// Loads the active sign custom fields once per cache lifetime, restores a saved selection
        /// if it is still a known display name, and adds a list row bound to
        /// SignInvReportCustomField.
        /// </summary>
        private void SetupReportOptions_SignInvCustom(PropertyGrid propertyGrid, PropertyEnumerator rootEnum, UserReportInfo reportInfo)
        {
            // The query runs only while the cache marker is absent. ClearLookupCache removes the
            // marker and forces a reload on the next setup.
            if (!_LookupCache.Contains(LookupCacheItem.CustomFieldList))
            {
                _SignCustomFieldNames = new Dictionary<string, string>();

                using (DataTable dt = DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "SELECT Name, DisplayName FROM [CustomFields].[CustomColumn] "
                                             + "WHERE [Table]='SIGNCustomFields' AND IsActive=1 "
                                             + "ORDER BY DisplayName"))
                {
                    // The marker is added only when rows came back, so an empty result is queried
                    // again at the next setup.
                    if (dt.Rows.Count > 0)
                    {
                        foreach (DataRow row in dt.Rows)
                        {
                            _SignCustomFieldNames.Add(row["DisplayName"].ToString(), row["Name"].ToString());
                        }
                        // Marks the list as loaded. A repeated DisplayName would already have
                        // thrown ArgumentException from Add above.
                        _LookupCache.Add(LookupCacheItem.CustomFieldList);
                    }
                }
            }


            // With no saved report the previous _SignInvReportCustomField stays, even if it is
            // null.
            if (reportInfo != null)
            {
                string customField = reportInfo.GetParameterValue("SignInvReportCustomField");
                // A saved field that has since been removed or deactivated is not restored.
                if (!customField.IsNullOrEmpty() && _SignCustomFieldNames.Keys.Contains(customField))
                {
                    _SignInvReportCustomField = customField;
                }
            }

            // The grid offers the display names. The SignInvReportCustomField property receives
            // the chosen one, and the generator maps it to the column name.
            propertyGrid.AppendProperty(rootEnum, 0, "Included Custom Field", this, "SignInvReportCustomField", string.Empty, new PropertyValueDisplayedAsAttribute(_SignCustomFieldNames.Keys))
                .Property.Feel = propertyGrid.GetRegisteredFeel("list");
        }

        /// <summary>
        /// Bound by name from the grid row above. Renaming it breaks that binding.
        /// </summary>
        public string SignInvReportCustomField
        {
            get { return _SignInvReportCustomField; }
            set
            {
                if (_SignInvReportCustomField != value)
                {
                    _SignInvReportCustomField = value;
                    OnPropertyChanged("SignInvReportCustomField");
                }
            }
        }

        #endregion
        #region SignMaint, LogJob, RetroReplByYr, RetroSignsByMethod, RetroSizeSummary, SignAndArchivedSign
        /// <summary>
        /// Shared by the SignMaint, SuppMaint and SignSuppMaint reports. It restores or defaults
        /// the maintenance choice and adds the choice and two date rows.
        /// </summary>
        private void SetupReportOptions_SignMaint(PropertyGrid propertyGrid, PropertyEnumerator rootEnum, UserReportInfo reportInfo)
        {
            if (reportInfo != null)
            {
                string logListValue = reportInfo.GetParameterValue("MntList");
                if (!logListValue.IsNullOrEmpty() && MntListItems.Contains(logListValue))
                {
                    _MntList = logListValue;
                }
            }
            // Falls back to the first label, "Latest Maintenance Only", when nothing valid was
            // saved or chosen before.
            if (_MntList.IsNullOrEmpty())
            {
                _MntList = _MaintList.First().Key;
            }
            propertyGrid.AppendProperty(rootEnum, 0, "Include", this, "MntList", string.Empty, new PropertyValueDisplayedAsAttribute(MntListItems)).Property.Feel = propertyGrid.GetRegisteredFeel("list");

            // The date rows show the current field values. These are default(DateTime) until the
            // user sets them or a generator fills them.
            propertyGrid.AppendProperty(rootEnum, 0, "Start Date", this, "StartDate", string.Empty);

            propertyGrid.AppendProperty(rootEnum, 0, "End Date", this, "EndDate", string.Empty);
        }

        /// <summary>
        /// Bound by name from the "Include" row. The maintenance generators read the backing field
        /// directly.
        /// </summary>
        public string MntList
        {
            get { return _MntList; }
            set
            {
                if (_MntList != value)
                {
                    _MntList = value;
                    OnPropertyChanged("MntList");
                }
            }
        }
        /// <summary>
        /// Sets the log job number in three steps: first the highest LogJobNum in SIGN_Support,
        /// then a saved value if it is a known number, then the first list key if still empty. It
        /// then adds a free-text grid row.
        /// </summary>
        private void SetupReportOptions_LogJob(PropertyGrid propertyGrid, PropertyEnumerator rootEnum, UserReportInfo reportInfo)
        {
            // This query result always replaces _LogList, so a number typed for an earlier run is
            // overwritten by the current maximum unless a saved value applies.
            using (DataTable dt = DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "Select Max(LogJobNum) from SIGN_Support"))
            {
                if (dt.Rows.Count > 0)
                {
                    DataRow dr = dt.Rows[0];
                    int logValue = 0;
                    int.TryParse(dr[0].ToSafeString(), out logValue);
                    // Text that does not parse leaves logValue at 0, so _LogList becomes "0".
                    _LogList = logValue.ToString();
                }
            }
            // Rebuilt on each setup so the allowed numbers reflect current data.
            _LogJobList = new Dictionary<string, string>();
            using (DataTable dt = DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "Select distinct LogJobNum from SIGN_Support"))
            {
                foreach (DataRow dr in dt.Rows)
                {
                    int logValue = 0;
                    int.TryParse(dr[0].ToSafeString(), out logValue);
                    // The indexer is used rather than Add. Rows whose text fails to parse all
                    // become key "0" and overwrite each other instead of throwing.
                    _LogJobList[logValue.ToString()] = logValue.ToString();
                }
            }
            // A saved value outside the current distinct numbers is ignored and the maximum stays.
            if (reportInfo != null)
            {
                string logListValue = reportInfo.GetParameterValue("LogList");
                if (!logListValue.IsNullOrEmpty() && LogListItems.Contains(logListValue))
                {
                    _LogList = logListValue;
                }
            }
            // Reached only when the maximum query returned no rows. First() throws
            // InvalidOperationException if the distinct list is also empty.
            if (_LogList.IsNullOrEmpty())
            {
                _LogList = _LogJobList.First().Key;
            }
            // Added without a value list, so the user may type any text. The generator parses it
            // and uses 0 when that fails.
            propertyGrid.AppendProperty(rootEnum, 0, "Log Job Number", this, "LogList", string.Empty);

        }

        public string LogList
        {
            get { return _LogList; }
            set
            {
                if (_LogList != value)
                {
                    _LogList = value;
                    OnPropertyChanged("LogList");
                }
            }
        }

        /// <summary>
        /// Restores a saved method when it is one of the constructor's labels, otherwise keeps the
        /// current one or falls back to the first label, then adds the list row.
        /// </summary>
        private void SetupReportOptions_RetroSignsByMethod(PropertyGrid propertyGrid, PropertyEnumerator rootEnum, UserReportInfo reportInfo)
        {
            if (reportInfo != null)
            {
                string logListValue = reportInfo.GetParameterValue("MethodList");
                if (!logListValue.IsNullOrEmpty() && RetroListItems.Contains(logListValue))
                {
                    _MethodList = logListValue;
                }
            }
            if (_MethodList.IsNullOrEmpty())
            {
                _MethodList = _RetroList.First().Key;
            }
            propertyGrid.AppendProperty(rootEnum, 0, "Method", this, "MethodList", string.Empty, new PropertyValueDisplayedAsAttribute(RetroListItems)).Property.Feel = propertyGrid.GetRegisteredFeel("list");
        }
        public string MethodList
        {
            get { return _MethodList; }
            set
            {
                if (_MethodList != value)
                {
                    _MethodList = value;
                    OnPropertyChanged("MethodList");
                }
            }
        }

        /// <summary>
        /// Rebuilds the year choices from the blanket group, user and ESL replacement years. It
        /// restores a saved year if present, else keeps or defaults to the first year, and adds a
        /// list row.
        /// </summary>
        private void SetupReportOptions_RetroReplByYr(PropertyGrid propertyGrid, PropertyEnumerator rootEnum, UserReportInfo reportInfo)
        {
            _YrList = new Dictionary<string, string>();
            // UNION removes repeated years across the three sources, and the ORDER BY sorts the
            // combined result by Yr.
            using (DataTable dt = DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "Select distinct ReplacementYear Yr from SIGN_RetroBlanketGroup union select UserReplaceYear Yr from SIGN_Retro union select ESLReplaceYear Yr from SIGN_Retro Order by Yr"))
            {
                foreach (DataRow dr in dt.Rows)
                {
                    short yrValue = 0;
                    // A year that does not parse as a short, such as a NULL row, becomes "0".
                    short.TryParse(dr[0].ToSafeString(), out yrValue);
                    _YrList.Add(yrValue.ToString(), yrValue.ToString());

                }
            }
            if (reportInfo != null)
            {
                string logListValue = reportInfo.GetParameterValue("YearList");
                // A saved year is restored only when it is still among the current years.
                if (!logListValue.IsNullOrEmpty() && YearListItems.Contains(logListValue))
                {
                    _YearList = logListValue;
                }
            }
            if (_YearList.IsNullOrEmpty())
            {
                // With no saved or previous year, the first entry of the list is used. First()
                // throws when no years exist.
                _YearList = _YrList.First().Key;
            }
            propertyGrid.AppendProperty(rootEnum, 0, "Year", this, "YearList", string.Empty, new PropertyValueDisplayedAsAttribute(YearListItems)).Property.Feel = propertyGrid.GetRegisteredFeel("list");

        }
        public string YearList
        {
            get { return _YearList; }
            set
            {
                if (_YearList != value)
                {
                    _YearList = value;
                    OnPropertyChanged("YearList");
                }
            }
        }

        /// <summary>
        /// Rebuilds the blanket group choices from the distinct group descriptions, restores a
        /// saved group if still present, otherwise keeps or defaults to the first, and adds a list
        /// row.
        /// </summary>
        private void SetupReportOptions_RetroSizeSummary(PropertyGrid propertyGrid, PropertyEnumerator rootEnum, UserReportInfo reportInfo)
        {
            _GrpList = new Dictionary<string, string>();
            using (DataTable dt = DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "Select distinct description from SIGN_RetroBlanketGroup order by description"))
            {
                foreach (DataRow dr in dt.Rows)
                {
                    string value = " ";
                    value = dr[0].ToSafeString();
                    // The description text is both key and value and is later sent unchanged as
                    // @BlanketGrp. DISTINCT in the query keeps Add from seeing the same text
                    // twice.
                    _GrpList.Add(value.ToString(), value.ToString());

                }
            }
            if (reportInfo != null)
            {
                string logListValue = reportInfo.GetParameterValue("BlanketGroup");
                if (!logListValue.IsNullOrEmpty() && BlanketListItems.Contains(logListValue))
                {
                    _BlanketList = logListValue;
                }
            }
            if (_BlanketList.IsNullOrEmpty())
            {
                // First() throws InvalidOperationException when there are no blanket groups.
                _BlanketList = _GrpList.First().Key;
            }
            propertyGrid.AppendProperty(rootEnum, 0, "Blanket Group", this, "BlanketList", string.Empty, new PropertyValueDisplayedAsAttribute(BlanketListItems)).Property.Feel = propertyGrid.GetRegisteredFeel("list");

        }
        public string BlanketList
        {
            get { return _BlanketList; }
            set
            {
                if (_BlanketList != value)
                {
                    _BlanketList = value;
                    OnPropertyChanged("BlanketList");
                }
            }
        }

        /// <summary>
        /// Shared by Sign and SignArchived. It drops an ordering label that belongs only to the
        /// other variant, rebuilds the ordering map with this variant's date label, adds date rows
        /// labelled for it, then restores or defaults the ordering. Both variants bind the same
        /// StartDate and EndDate, so dates carry over between them.
        /// </summary>
        private void SetupReportOptions_SignAndArchivedSign(PropertyGrid propertyGrid, PropertyEnumerator rootEnum, UserReportInfo reportInfo, bool isArchived)
        {

            string orderingListValue = null;
            if (OrderList != null)
            {
                orderingListValue = OrderList;
            }
            // Example: after an archived run with "Archived Date", opening Sign clears the choice,
            // since that label is not a key there and the generator's lookup would fail. The
            // ordering then comes from a saved value or falls back to "Road Name".
            if ((orderingListValue == "Archived Date" && !isArchived) || (orderingListValue == "Sheeting Install Date" & isArchived))
            {
                OrderList = null;
            }
            // The two shared labels come first, so "Road Name" is the fallback for both variants.
            if (_ReportOrdering == null)
            {
                _ReportOrdering = new Dictionary<string, string>();
            }
            else
            {
                _ReportOrdering.Clear();
            }
            _ReportOrdering.Add("Road Name", "RoadName");
            _ReportOrdering.Add("City/Twp", "CityTwp");
            // Only the date label and the date row captions differ. Both map to "Date" and bind
            // the same two properties.
            if (isArchived)
            {
                _ReportOrdering.Add("Archived Date", "Date");
                propertyGrid.AppendProperty(rootEnum, 0, "Archive Start Date", this, "StartDate", string.Empty);
                propertyGrid.AppendProperty(rootEnum, 0, "Archive End Date", this, "EndDate", string.Empty);
            }
            else
            {
                _ReportOrdering.Add("Sheeting Install Date", "Date");
                propertyGrid.AppendProperty(rootEnum, 0, "Sheeting Install Start Date", this, "StartDate", string.Empty);
                propertyGrid.AppendProperty(rootEnum, 0, "Sheeing Install End Date", this, "EndDate", string.Empty);
            }

            // A saved ordering is restored only if it is a key of this variant's map.
            if (reportInfo != null)
            {
                string orderingValue = reportInfo.GetParameterValue("OrderList");
                if (!orderingValue.IsNullOrEmpty() && RptOrderingItems.Contains(orderingValue))
                {
                    _OrderList = orderingValue;
                }
            }
            if (_OrderList.IsNullOrEmpty())
            {
                _OrderList = _ReportOrdering.First().Key;
            }
            // The list offers exactly the keys the generator accepts for this variant.
            propertyGrid.AppendProperty(rootEnum, 0, "Order By", this, "OrderList", string.Empty, new PropertyValueDisplayedAsAttribute(RptOrderingItems)).Property.Feel = propertyGrid.GetRegisteredFeel("list");

        }
        public string OrderList
        {
            get { return _OrderList; }
            set
            {
                if (_OrderList != value)
                {
                    _OrderList = value;
                    OnPropertyChanged("OrderList");
                }
            }
        }

        /// <summary>
        /// Ensures _UserPR is non-null, restores a saved PR from text in the form "number : name",
        /// and adds the PR row plus the Find Road and Clear Road hyperlinks handled by
        /// PropertyGrid_HyperLinkPropertyClicked.
        /// </summary>
        private void SetupReportOptions_SimpleSignOpenWork(PropertyGrid propertyGrid, PropertyEnumerator rootEnum, UserReportInfo reportInfo)
        {
            if (_UserPR == null)
            {
                _UserPR = new PR();
            }

            if (reportInfo != null)
            {
                string logListValue = reportInfo.GetParameterValue("UserPR");
                if (!logListValue.IsNullOrEmpty())
                {
                    // Example: "1234 : Main St" splits into "1234" and "Main St". A name that
                    // itself contains " : " gives three parts and is ignored by the length check.
                    string[] splitValues = logListValue.Split(new string[] { " : " }, StringSplitOptions.RemoveEmptyEntries);
                    // Exactly two parts are needed; anything else keeps the current PR.
                    if (splitValues.Length == 2)
                    {
                        int iPrNo = 0;
                        // A non-numeric first part also keeps the current PR.
                        if (int.TryParse(splitValues[0], out iPrNo))
                        {
                            // Assigns the field directly, so no change notification is raised
                            // during setup.
                            _UserPR = new PR(iPrNo, splitValues[1]);
                        }
                    }
                }
            }
            // Bound by name to UserPR. Changes made through the hyperlinks go through the property
            // setter.
            propertyGrid.AppendProperty(rootEnum, 0, "Road Name (PR)", this, "UserPR", string.Empty);
            // The tags are how the click handler tells the two hyperlink rows apart.
            propertyGrid.AppendHyperLinkProperty(rootEnum, 0, "Find Road...", "").Property.Tag = FIND_PR;
            propertyGrid.AppendHyperLinkProperty(rootEnum, 0, "Clear Road...", "").Property.Tag = CLEAR_PR;
        }
        #endregion
        #region SimplifiedSign, SimpleSignWorkType
        /// <summary>
        /// Same PR restore and grid rows as SetupReportOptions_SimpleSignOpenWork. It shares
        /// _UserPR, so a PR chosen for one PR-filtered report is kept for the others.
        /// </summary>
        private void SetupReportOptions_SimpleSignWorkType(PropertyGrid propertyGrid, PropertyEnumerator rootEnum, UserReportInfo reportInfo)
        {
            if (_UserPR == null)
            {
                _UserPR = new PR();
            }

            if (reportInfo != null)
            {
                string logListValue = reportInfo.GetParameterValue("UserPR");
                if (!logListValue.IsNullOrEmpty())
                {
                    string[] splitValues = logListValue.Split(new string[] { " : " },StringSplitOptions.RemoveEmptyEntries);
                    if (splitValues.Length == 2)
                    {
                        int iPrNo = 0;
                        if (int.TryParse(splitValues[0], out iPrNo))
                        {
                            _UserPR = new PR(iPrNo, splitValues[1]);
                        }
                    }
                }
            }
            propertyGrid.AppendProperty(rootEnum, 0, "Road Name (PR)", this, "UserPR", string.Empty);
            propertyGrid.AppendHyperLinkProperty(rootEnum, 0, "Find Road...", "").Property.Tag = FIND_PR;
            propertyGrid.AppendHyperLinkProperty(rootEnum, 0, "Clear Road...", "").Property.Tag = CLEAR_PR;
           
        }

        /// <summary>
        /// Same PR restore and grid rows as the other PR-filtered reports, sharing the same
        /// _UserPR.
        /// </summary>
        private void SetupReportOptions_SimplifiedSign(PropertyGrid propertyGrid, PropertyEnumerator rootEnum, UserReportInfo reportInfo)
        {
            if (_UserPR == null)
            {
                _UserPR = new PR();
            }

            if (reportInfo != null)
            {
                string logListValue = reportInfo.GetParameterValue("UserPR");
                if (!logListValue.IsNullOrEmpty())
                {
                    string[] splitValues = logListValue.Split(new string[] { " : " }, StringSplitOptions.RemoveEmptyEntries);
                    if (splitValues.Length == 2)
                    {
                        int iPrNo = 0;
                        if (int.TryParse(splitValues[0], out iPrNo))
                        {
                            _UserPR = new PR(iPrNo, splitValues[1]);
                        }
                    }
                }
            }
            propertyGrid.AppendProperty(rootEnum, 0, "Road Name (PR)", this, "UserPR", string.Empty);
            propertyGrid.AppendHyperLinkProperty(rootEnum, 0, "Find Road...", "").Property.Tag = FIND_PR;
            propertyGrid.AppendHyperLinkProperty(rootEnum, 0, "Clear Road...", "").Property.Tag = CLEAR_PR;
            
        }

        #endregion
        /// <summary>
        /// Adds only the date rows. Unset dates are filled by the generator at run time, not here.
        /// </summary>
        private void SetupReportOptions_SignMaintWRsnByTimePeriod(PropertyGrid propertyGrid, PropertyEnumerator rootEnum, UserReportInfo reportInfo)
        {
            propertyGrid.AppendProperty(rootEnum, 0, "Start Date", this, "StartDate", string.Empty);

            propertyGrid.AppendProperty(rootEnum, 0, "End Date", this, "EndDate", string.Empty);
        }

        /// <summary>
        /// Restores or defaults _UserDefSelection from the sign or support list and adds a list row
        /// of that variant's labels.
        /// </summary>
        private void SetupReportOptions_UserDefined(PropertyGrid propertyGrid, PropertyEnumerator rootEnum, UserReportInfo reportInfo, bool IsSign)
        {
            if (IsSign)
            {
                if (reportInfo != null)
                {
                    string logListValue = reportInfo.GetParameterValue("UserDefSelection");
                    if (!logListValue.IsNullOrEmpty() && UserDefinedSignItems.Contains(logListValue))
                    {
                        _UserDefSelection = logListValue;
                    }
                }
                else
                {
                    // With no saved report the selection is cleared, so the fallback below always
                    // picks a label from the list of the variant being set up.
                    _UserDefSelection = null;
                }
                // The first label of the sign list becomes the selection when none is set. A
                // non-matching saved value leaves the previous selection in place.
                if (_UserDefSelection.IsNullOrEmpty())
                {
                    _UserDefSelection = _UserDefinedSign.First().Key;
                }

                propertyGrid.AppendProperty(rootEnum, 0, "Select user defined type to report on", this, "UserDefSelection", string.Empty, new PropertyValueDisplayedAsAttribute(UserDefinedSignItems)).Property.Feel = propertyGrid.GetRegisteredFeel("list");


            }
            else
            {
                // The support branch mirrors the sign branch, using the support list.
                if (reportInfo != null)
                {
                    string logListValue = reportInfo.GetParameterValue("UserDefSelection");
                    if (!logListValue.IsNullOrEmpty() && UserDefinedSuppItems.Contains(logListValue))
                    {
                        _UserDefSelection = logListValue;
                    }
                }
                else
                {
                    _UserDefSelection = null;
                }
                if (_UserDefSelection.IsNullOrEmpty())
                {
                    _UserDefSelection = _UserDefinedSupp.First().Key;
                }
                propertyGrid.AppendProperty(rootEnum, 0, "Select user defined type to report on", this, "UserDefSelection", string.Empty, new PropertyValueDisplayedAsAttribute(UserDefinedSuppItems)).Property.Feel = propertyGrid.GetRegisteredFeel("list");


            }
        }
        /// <summary>
        /// Shared by both user-defined reports. The generator maps the label through the dictionary
        /// of the variant being run.
        /// </summary>
        public string UserDefSelection
        {
            get { return _UserDefSelection; }
            set
            {
                if (_UserDefSelection != value)
                {
                    _UserDefSelection = value;
                    OnPropertyChanged("UserDefSelection");
                }
            }
        }
        /// <summary>
        /// The fields below hold the grid choices for the whole life of the engine. The generators
        /// read them directly and the public properties write them.
        /// </summary>
        private string _LogList;

        private string _MntList;


        private string _MethodList;



        private string _YearList;

        private string _BlanketList;


        private string _OrderList;

        private string _UserDefSelection;

        /// <summary>
        /// Builds label text by report field name. SignInvCustom shows the chosen custom field's
        /// display name, SignMaintWRsnByTimePeriod shows the date range, and every other report
        /// gets an empty map.
        /// </summary>
        public override Dictionary<string, string> ReportFieldTextValues
        {
            get
            {
                Dictionary<string, string> textValues = new Dictionary<string, string>();
                SignReportID id;
                // An unparsable ID becomes Blank and so gets no label texts.
                Enum.TryParse(Options.ReportID, true, out id);

                switch (id)
                {
                    case SignReportID.SignInvCustom:
                        textValues.Add("lblCustomField", SignInvReportCustomField);
                        break;
                    case SignReportID.SignMaintWRsnByTimePeriod:
                        // Two short dates in the current culture joined by " - ". These are the
                        // same dates the generator sent to the procedure.
                        textValues.Add("DatesLbl", StartDate.Date.ToString(DATE_FORMAT) + " - " + EndDate.Date.ToString(DATE_FORMAT));
                        break;


                }

                return textValues;
            }
        }
        /// <summary>
        /// Specify the visibility of certain labels within the report.
        /// </summary>
        public override Dictionary<string, bool> ReportFieldVisibility
        {
            // Hides subreport fields whose source table is empty. The names match those in
            // SubreportDataSourceIndexes, and the table indexes assume the table counts produced
            // by the print and work order data methods.
            get
            {
                Dictionary<string, bool> visibilityValues = new Dictionary<string, bool>();
                SignReportID id;
                Enum.TryParse(Options.ReportID, true, out id);

                switch (id)
                {
                    // if there are no results in the locations subreport, hide it to avoid showing the label and an empty tabular section	
                    case SignReportID.SignWorkOrder:
                        // SignWorkOrder needs at least four tables. Tables 2 and 3 hold the
                        // support and sign details.
                        if (ReportDataSet.Tables[2].Rows.Count == 0)
                        {
                            visibilityValues.Add("subSuppDetails", false);
                        }

                        if (ReportDataSet.Tables[3].Rows.Count == 0)
                        {
                            visibilityValues.Add("subSignDetails", false);
                        }
                        break;
                    // PrintSign reads Tables[1] and Tables[2]; an empty one hides its subreport.
                    case SignReportID.PrintSign:
                        if (ReportDataSet.Tables[1].Rows.Count == 0)
                        {
                            visibilityValues.Add("SubSignInsp", false);
                        }
                        if (ReportDataSet.Tables[2].Rows.Count == 0)
                        {
                            visibilityValues.Add("SubSignMaint", false);
                        }
                        break;
                    // PrintSupport checks Tables[1] to Tables[6], one subreport per table.
                    case SignReportID.PrintSupport:
                        if (ReportDataSet.Tables[1].Rows.Count == 0)
                        {
                            visibilityValues.Add("SubSupportSign", false);
                        }
                        if (ReportDataSet.Tables[2].Rows.Count == 0)
                        {
                            visibilityValues.Add("SubSupportInsp", false);
                        }
                        if (ReportDataSet.Tables[3].Rows.Count == 0)
                        {
                            visibilityValues.Add("SubSupportMaint", false);
                        }
                        if (ReportDataSet.Tables[4].Rows.Count == 0)
                        {
                            visibilityValues.Add("SubSign", false);
                        }
                        if (ReportDataSet.Tables[5].Rows.Count == 0)
                        {
                            visibilityValues.Add("SubSignInsp", false);
                        }
                        if (ReportDataSet.Tables[6].Rows.Count == 0)
                        {
                            visibilityValues.Add("SubSignMaint", false);
                        }
                        break;
                }

                return visibilityValues;
            }
        }

        /// <summary>
        /// Determines whether the selections in the report options panel are sufficient
        /// for generating a report.
        /// </summary>
        /// <param name="reportID"></param>
        /// <param name="isFiltered"></param>
        /// <param name="message">Display this if the report options are not sufficient.</param>
        /// <returns></returns>
        public override bool RequiredReportOptionsSet(string reportID, bool isFiltered, out string message)
        {
            // Only SignInvCustom has a required option. Every other report passes, whatever
            // isFiltered is.
            message = string.Empty;

            SignReportID id;
            Enum.TryParse(reportID, true, out id);
            // Without a selected custom field, the generator's dictionary lookup would have no
            // key, so the run is stopped with a message instead.
            if (id == SignReportID.SignInvCustom && _SignInvReportCustomField.IsNullOrEmpty())
            {
                message = "A Custom Field must be selected for this report.";
                return false;
            }
            return true;
        }

        /// <summary>
        /// Maps each subreport field name to the ReportDataSet table index it binds to. The byte
        /// type limits indexes to 0 to 255.
        /// </summary>
        public override Dictionary<string, byte> SubreportDataSourceIndexes
        {
            get
            {
                Dictionary<string, byte> subreportDataSourceIndexes = new Dictionary<string, byte>();
                SignReportID id;
                Enum.TryParse(Options.ReportID, true, out id);

                switch (id)
                {
                    case SignReportID.PrintSign:
                        subreportDataSourceIndexes.Add("SubSignInsp", 1);
                        subreportDataSourceIndexes.Add("SubSignMaint", 2);
                        break;
                    case SignReportID.PrintSupport:
                        subreportDataSourceIndexes.Add("SubSupportSign", 1);
                        subreportDataSourceIndexes.Add("SubSupportInsp", 2);
                        subreportDataSourceIndexes.Add("SubSupportMaint", 3);
                        subreportDataSourceIndexes.Add("SubSign", 4);
                        subreportDataSourceIndexes.Add("SubSignInsp", 5);
                        subreportDataSourceIndexes.Add("SubSignMaint", 6);
                        break;
                    // The two details subreports get a source only when their table has rows. This
                    // matches ReportFieldVisibility, which hides them when empty.
                    case SignReportID.SignWorkOrder:
                        subreportDataSourceIndexes.Add("subSuppLoc", 1);
                        // subSuppLoc always binds to table 1, even when that table is empty.
                        if (ReportDataSet.Tables[2].Rows.Count > 0)
                        {
                            subreportDataSourceIndexes.Add("subSuppDetails", 2);
                        }
                        if (ReportDataSet.Tables[3].Rows.Count > 0)
                        {
                            subreportDataSourceIndexes.Add("subSignDetails", 3);
                        }
                        break;
                    // The reasons layout uses table 0 for signs and table 1 for supports. Table 0
                    // is also the main table that GenerateReportDataSet checks for rows.
                    case SignReportID.SignMaintWRsnByTimePeriod:
                        subreportDataSourceIndexes.Add("subSignReasons", 0);
                        subreportDataSourceIndexes.Add("subSupportReasons", 1);
                        break;

                }
                return subreportDataSourceIndexes;
            }
        }
        /// <summary>
        /// Applies code-side layout changes after the report definition is loaded. Only four report
        /// IDs have overrides, and all others keep the definition unchanged.
        /// </summary>
        public override void SetupC1ReportCustomLayout(C1FlexReport c1Report)
        {

            SignReportID signReportID;
            Enum.TryParse(Options.ReportID, true, out signReportID);

            // An unparsable ID becomes Blank, which has no case, so nothing changes.
            switch (signReportID)
            {
                case SignReportID.SignMaintWorkReasonByYear: SetupC1ReportCustomLayout_SignMaintWorkReasonByYear(c1Report); break;
                case SignReportID.SignMaintWRsnByTimePeriod: SetupC1ReportCustomLayout_SignMaintWRsnByTimePeriod(c1Report); break;
                case SignReportID.PrintSign: SetupC1ReportCustomLayout_PrintSign(c1Report); break;
                case SignReportID.PrintSupport: SetupC1ReportCustomLayout_PrintSupport(c1Report); break;
                case SignReportID.SignWorkOrder: // no overrides, uses standard 1-page / landscape layout from .xml file
                case SignReportID.SimplifiedSign:
                    break;
            }
        }

		/// <summary>
		/// Uses portrait orientation, shrinks each empty subreport to zero height, and limits the
		/// output to one page when both subreports are empty.
		/// </summary>
		private void SetupC1ReportCustomLayout_PrintSign(C1FlexReport c1Report)
		{
			c1Report.Layout.Orientation = C1.Win.FlexReport.OrientationEnum.Portrait;

			// The definition must contain fields with these names that hold subreports. A missing
			// field makes the as-cast null and throws here.
			C1FlexReport subSignInspection = (C1FlexReport)(c1Report.Fields["SubSignInsp"] as C1.Win.FlexReport.Field).Subreport;
			C1FlexReport subSignMaint = (C1FlexReport)(c1Report.Fields["SubSignMaint"] as C1.Win.FlexReport.Field).Subreport;

			// if no records row count 0for either subreport hide it/shrink it down to no Height to eliminate empty space in the report
			if (ReportDataSet.Tables[1].Rows.Count == 0)
			{
				subSignInspection.Layout.CustomHeight = 0;
			}
			if (ReportDataSet.Tables[2].Rows.Count == 0)
			{
				subSignMaint.Layout.CustomHeight = 0;
			}
			// if there are no results in the subreports, re-size the PageHeights (through Layout->MaxPages setting ) to 2 pages if detail/header have result but not subreports/footer, or 1 page if subreports are there, but not detail/header
			if (ReportDataSet.Tables[1].Rows.Count == 0 && ReportDataSet.Tables[2].Rows.Count == 0)
			{
				// One page only when there are neither sign inspection nor sign maintenance rows.
				c1Report.MaxPages = 1;
			}
		}
		/// <summary>
		/// Uses portrait orientation, shrinks each of the six subreports whose table is empty, and
		/// then picks a page limit from which of tables 2, 3, 5 and 6 have rows. Tables 1 and 4
		/// affect only the shrinking, not the page limit.
		/// </summary>
		private void SetupC1ReportCustomLayout_PrintSupport(C1FlexReport c1Report)
		{
			c1Report.Layout.Orientation = C1.Win.FlexReport.OrientationEnum.Portrait;
			// cast from base C1Report type to FlexReport type so we can access inner fields

			C1FlexReport subSupportSign = (C1FlexReport)(c1Report.Fields["SubSupportSign"] as C1.Win.FlexReport.Field).Subreport;
			C1FlexReport subSupportInspection = (C1FlexReport)(c1Report.Fields["SubSupportInsp"] as C1.Win.FlexReport.Field).Subreport;
			C1FlexReport subSupportMaint = (C1FlexReport)(c1Report.Fields["SubSupportMaint"] as C1.Win.FlexReport.Field).Subreport;
			C1FlexReport subSign = (C1FlexReport)(c1Report.Fields["SubSign"] as C1.Win.FlexReport.Field).Subreport;
			C1FlexReport subSignInspection = (C1FlexReport)(c1Report.Fields["SubSignInsp"] as C1.Win.FlexReport.Field).Subreport;
			C1FlexReport subSignMaint = (C1FlexReport)(c1Report.Fields["SubSignMaint"] as C1.Win.FlexReport.Field).Subreport;

			// if no records row count 0for either subreport hide it/shrink it down to no Height to eliminate empty space in the report
			if (ReportDataSet.Tables[1].Rows.Count == 0)
			{
				subSupportSign.Layout.CustomHeight = 0;
			}
			if (ReportDataSet.Tables[2].Rows.Count == 0)
			{
				subSupportInspection.Layout.CustomHeight = 0;
			}
			if (ReportDataSet.Tables[3].Rows.Count == 0)
			{
				subSupportMaint.Layout.CustomHeight = 0;
			}
			if (ReportDataSet.Tables[4].Rows.Count == 0)
			{
				subSign.Layout.CustomHeight = 0;
			}
			if (ReportDataSet.Tables[5].Rows.Count == 0)
			{
				subSignInspection.Layout.CustomHeight = 0;
			}
			if (ReportDataSet.Tables[6].Rows.Count == 0)
			{
				subSignMaint.Layout.CustomHeight = 0;
			}
			// if there are no results in the subreports, re-size the PageHeights (through Layout->MaxPages setting ) to 2 pages if detail/header have result but not subreports/footer, or 1 page if subreports are there, but not detail/header
			if (ReportDataSet.Tables[2].Rows.Count == 0 && ReportDataSet.Tables[3].Rows.Count == 0 && ReportDataSet.Tables[5].Rows.Count == 0 && ReportDataSet.Tables[6].Rows.Count == 0)
			{
				// Example: a support with no inspections or maintenance on the support or its
				// signs gets at most 2 pages.
				c1Report.MaxPages = 2;
			}
			else //if this subreport has a subtable with results that might not all fit on the page --  then these will remain
			{
				// Support inspection or maintenance rows exist at this point. With no sign
				// inspection or maintenance rows the limit is 3, and with any of them it is 4.
				if (ReportDataSet.Tables[5].Rows.Count == 0 && ReportDataSet.Tables[6].Rows.Count == 0)
				{
					c1Report.MaxPages = 3;
				}
				else
				{
					c1Report.MaxPages = 4;
				}
			}
		}
		/// <summary>
		/// Hides unused reason columns in the sign and support reason subreports, narrows each
		/// HeaderLine to match, and re-centres each subreport. Both subreports use the column count
		/// from the sign table.
		/// </summary>
		private void SetupC1ReportCustomLayout_SignMaintWRsnByTimePeriod(C1FlexReport c1Report)
		{
			C1FlexReport subReportsignreasons = (C1FlexReport)(c1Report.Fields["subSignReasons"] as C1.Win.FlexReport.Field).Subreport;
			
			c1Report.Layout.Orientation = C1.Win.FlexReport.OrientationEnum.Portrait;

			// Reads ReasonCount from the first row of the main table. GenerateReportDataSet
			// guarantees that row exists, and Field<int> throws if the value is DBNull.
			int colCount = (int)ReportDataTable.Rows[0].Field<int>("ReasonCount");
			// A count of 0 is treated as 6 columns.
			if (colCount == 0)
			{
				colCount = 6;
			}

            // change in column widths for each count to move figures over and have equal distance between all columns AND adjust their X-axis coords (decide between hiding them (recommended for visual assurance because I can pass a datatable back with no more than 13 columns and it will indicate any test data in the database if the column gets shifted but no separate header is printed (happens when a reason is deleted and this report is run before the reason is reassigned to any of the signs)

			#region SetUpSubreportLayout for column settings ( too many columns with total width allocated in original layout, have to shift column to appropriate new X-axis coordinates

			if (colCount < 13)
			{
				// Each nested step hides one more pair of S and SR fields and shortens HeaderLine
				// by 820. Example: a colCount of 9 hides pairs 13 to 10 and ends at width 8240. A
				// colCount of 13 or more changes nothing, including the position.
				subReportsignreasons.Fields["S13"].Visible = false;
				subReportsignreasons.Fields["SR13"].Visible = false;
				// Widths step 10700, 9880, 9060, 8240, 7420, 6600, 5780, 4960, each 820 less than
				// the one before.
				subReportsignreasons.Fields["HeaderLine"].Width = 10700;
				if (colCount < 12)
				{
					subReportsignreasons.Fields["S12"].Visible = false;
					subReportsignreasons.Fields["SR12"].Visible = false;
					subReportsignreasons.Fields["HeaderLine"].Width = 9880;
					if (colCount < 11)
					{
						subReportsignreasons.Fields["S11"].Visible = false;
						subReportsignreasons.Fields["SR11"].Visible = false;
						subReportsignreasons.Fields["HeaderLine"].Width = 9060;
						if (colCount < 10)
						{
							subReportsignreasons.Fields["S10"].Visible = false;
							subReportsignreasons.Fields["SR10"].Visible = false;
							subReportsignreasons.Fields["HeaderLine"].Width = 8240;
							if (colCount < 9)
							{
								subReportsignreasons.Fields["S9"].Visible = false;
								subReportsignreasons.Fields["SR9"].Visible = false;
								subReportsignreasons.Fields["HeaderLine"].Width = 7420;
								if (colCount < 8)
								{
									subReportsignreasons.Fields["S8"].Visible = false;
									subReportsignreasons.Fields["SR8"].Visible = false;
									subReportsignreasons.Fields["HeaderLine"].Width = 6600;
									if (colCount < 7)
									{
										subReportsignreasons.Fields["S7"].Visible = false;
										subReportsignreasons.Fields["SR7"].Visible = false;
										subReportsignreasons.Fields["HeaderLine"].Width = 5780;
										if (colCount < 6)
										{
											subReportsignreasons.Fields["S6"].Visible = false;
											subReportsignreasons.Fields["SR6"].Visible = false;
											// The deepest step hides pair 6. With a colCount below
											// 6, such as 3, the width ends at 4960 and pairs 1 to
											// 5 stay visible.
											subReportsignreasons.Fields["HeaderLine"].Width = 4960;
										}
									}
								}
							}
						}
					}
				}

				// Moves the subreport so its left offset is the page layout width minus the final
				// HeaderLine width, divided by 2.5. This runs only when some columns were hidden.
				c1Report.Fields["subSignReasons"].Left = ((c1Report.Layout.Width - subReportsignreasons.Fields["HeaderLine"].Width) / 2.5);

			}

			// The support reasons subreport gets the same treatment, using the count taken from
			// the sign table.
			C1FlexReport subReportsupportreasons = (C1FlexReport)(c1Report.Fields["subSupportReasons"] as C1.Win.FlexReport.Field).Subreport;
			// Same nested steps and widths as for the sign subreport.
			if (colCount < 13)
			{
				subReportsupportreasons.Fields["S13"].Visible = false;
				subReportsupportreasons.Fields["SR13"].Visible = false;
				subReportsupportreasons.Fields["HeaderLine"].Width = 10700;
				if (colCount < 12)
				{
					subReportsupportreasons.Fields["S12"].Visible = false;
					subReportsupportreasons.Fields["SR12"].Visible = false;
					subReportsupportreasons.Fields["HeaderLine"].Width = 9880;
					if (colCount < 11)
					{
						subReportsupportreasons.Fields["S11"].Visible = false;
						subReportsupportreasons.Fields["SR11"].Visible = false;
						subReportsupportreasons.Fields["HeaderLine"].Width = 9060;
						if (colCount < 10)
						{
							subReportsupportreasons.Fields["S10"].Visible = false;
							subReportsupportreasons.Fields["SR10"].Visible = false;
							subReportsupportreasons.Fields["HeaderLine"].Width = 8240;
							if (colCount < 9)
							{
								subReportsupportreasons.Fields["S9"].Visible = false;
								subReportsupportreasons.Fields["SR9"].Visible = false;
								subReportsupportreasons.Fields["HeaderLine"].Width = 7420;
								if (colCount < 8)
								{
									subReportsupportreasons.Fields["S8"].Visible = false;
									subReportsupportreasons.Fields["SR8"].Visible = false;
									subReportsupportreasons.Fields["HeaderLine"].Width = 6600;
									if (colCount < 7)
									{
										subReportsupportreasons.Fields["S7"].Visible = false;
										subReportsupportreasons.Fields["SR7"].Visible = false;
										subReportsupportreasons.Fields["HeaderLine"].Width = 5780;
										if (colCount < 6)
										{
											subReportsupportreasons.Fields["S6"].Visible = false;
											subReportsupportreasons.Fields["SR6"].Visible = false;
											subReportsupportreasons.Fields["HeaderLine"].Width = 4960;
										}
									}
								}
							}
						}
					}
				}
				// Same left offset formula, using this subreport's final HeaderLine width.
				c1Report.Fields["subSupportReasons"].Left = ((c1Report.Layout.Width - subReportsupportreasons.Fields["HeaderLine"].Width) / 2.5);
			}
			#endregion

		}
		/// <summary>
		/// Fits the year-by-reason grid to the number of reasons. It hides unused cells, spreads
		/// the columns evenly, scales fonts and heights by a multiplier, and when there are fewer
		/// than 8 columns centres the grid under the heading.
		/// </summary>
		private void SetupC1ReportCustomLayout_SignMaintWorkReasonByYear(C1FlexReport c1Report)
		{
			double DataReportYHeight = 0.0;
			float yearFontSize = 0;
			// Same source and same 0-to-6 rule as the time-period layout. The method needs a first
			// row with a non-null int ReasonCount.
			int colCount = (int)ReportDataTable.Rows[0].Field<int>("ReasonCount");
			if (colCount == 0)
			{
				colCount = 6;
			}

			// Hides cells from 17 down to colCount+1 in all four field families. Example: a
			// colCount of 10 hides cells 11 to 17.
			for (int cells = 17; cells > colCount; cells--)
			{
				c1Report.Fields["S" + cells.ToString()].Visible = false;
				c1Report.Fields["SR" + cells.ToString()].Visible = false;
				c1Report.Fields["H" + cells.ToString()].Visible = false;
				c1Report.Fields["R" + cells.ToString()].Visible = false;
			}
			double cellWidth = (c1Report.Fields["HeaderLine"].Width - c1Report.Fields["S1"].Left) / colCount; // if more than 17, then will get an exception thrown from fields that don't exist

			if (colCount < 8)  // This is harsh, but to preserve relative ratios I am making a grid with less than 7 cols must show 7 (otherwise lines of different width have to be printed just to look symmetrical)
				cellWidth = 1800;

			double scaleMultiplier = 0;

			// From 8 to 10 columns the computed cellWidth is kept but the scale is fixed at 1.75.
			// From 11 columns up, the scale follows cellWidth.
			if (colCount < 11)
			{
				scaleMultiplier = 1.75;
			}
			else
			{
				scaleMultiplier = cellWidth / 850;  //  850 kind of works for the number of pixel laid out originally for 12 columns of data, but designer isn't very scientific when he drops things in, doesn't line up
			}
			// The year font size is computed once and reused for the year label, year value and
			// every H and R field.
			yearFontSize = (float)((c1Report.Fields["YearLbl"] as C1.Win.FlexReport.Field).Font.Size * scaleMultiplier);
			DataReportYHeight = (double)(c1Report.Sections["Detail"].Height * scaleMultiplier);
			(c1Report.Fields["YearLbl"] as C1.Win.FlexReport.Field).Font.Size = yearFontSize;
			(c1Report.Fields["WorkYear"] as C1.Win.FlexReport.Field).Font.Size = yearFontSize;
			// Moving Left by the growth in width keeps the right edge fixed. Example: a width of
			// 1000 and a scale of 1.75 move Left back by 750 and make the width 1750, so Left plus
			// width is unchanged. Left must be set before Width, since it uses the old width.
			c1Report.Fields["YearLbl"].Left = c1Report.Fields["YearLbl"].Left - (c1Report.Fields["YearLbl"].Width * scaleMultiplier - c1Report.Fields["YearLbl"].Width);
			c1Report.Fields["WorkYear"].Left = c1Report.Fields["WorkYear"].Left - (c1Report.Fields["WorkYear"].Width * scaleMultiplier - c1Report.Fields["WorkYear"].Width);
			// The widths are scaled only after both Left values were computed from the unscaled
			// widths.
			c1Report.Fields["YearLbl"].Width = c1Report.Fields["YearLbl"].Width * scaleMultiplier;
			c1Report.Fields["WorkYear"].Width = c1Report.Fields["WorkYear"].Width * scaleMultiplier;
			c1Report.Fields["YearLbl"].Height = c1Report.Fields["YearLbl"].Height * scaleMultiplier;
			// WorkYear takes the scaled detail height computed above, before the Detail section
			// itself is resized below.
			c1Report.Fields["WorkYear"].Height = DataReportYHeight;
			// The R fields in the loop get the same 5 offset, keeping the year value aligned with
			// them.
			c1Report.Fields["WorkYear"].Top += 5;

			// adjust all header subreport columns to have equal width and the right position
			c1Report.Sections["PageHeader"].Height = c1Report.Sections["PageHeader"].Height + (c1Report.Fields["H1"].Height * scaleMultiplier - c1Report.Fields["H1"].Height);
			// Keeps HeaderLine 5 above the bottom of the enlarged page header. The header grew
			// first, using H1's unscaled height, because the loop below scales H1 afterwards.
			c1Report.Fields["HeaderLine"].Top = c1Report.Sections["PageHeader"].Height - 5;

			// Recomputed from the same unchanged section height, so it equals the value used for
			// WorkYear.
			DataReportYHeight = (double)(c1Report.Sections["Detail"].Height * scaleMultiplier);
			// The Detail section is enlarged so the scaled R and SR fields fit inside it.
			c1Report.Sections["Detail"].Height = DataReportYHeight;

			// adjust all detail columns to have equal width and the right position
			for (int index = 1; index <= 17; index++)
			{
				// All 17 columns are repositioned, hidden ones included. The H and R fields are 50
				// narrower than the step between columns.
				c1Report.Fields["H" + index.ToString()].Width = cellWidth - 50;
				c1Report.Fields["R" + index.ToString()].Width = cellWidth - 50;

				// H1's own Left anchors the grid. Example: with a cellWidth of 1800, column 3
				// starts 3600 to the right of H1.
				double NewLeft = c1Report.Fields["H1"].Left + (index - 1) * (cellWidth);
				c1Report.Fields["H" + index.ToString()].Left = NewLeft;
				// The S and SR fields sit 20 to the left of each column start.
				c1Report.Fields["S" + index.ToString()].Left = NewLeft - 20;
				c1Report.Fields["R" + index.ToString()].Left = NewLeft;
				c1Report.Fields["SR" + index.ToString()].Left = NewLeft - 20;

				(c1Report.Fields["H" + index.ToString()] as C1.Win.FlexReport.Field).Font.Size = yearFontSize;
				(c1Report.Fields["R" + index.ToString()] as C1.Win.FlexReport.Field).Font.Size = yearFontSize;
				// Each H height is scaled from its current value, and S then copies that scaled
				// height, so this order must stay.
				c1Report.Fields["H" + index.ToString()].Height = c1Report.Fields["H" + index.ToString()].Height * scaleMultiplier;
				// S fields follow their H field's new height.
				c1Report.Fields["S" + index.ToString()].Height = c1Report.Fields["H" + index.ToString()].Height;
				c1Report.Fields["R" + index.ToString()].Height = DataReportYHeight;
				// The R fields drop by 5, matching the WorkYear offset set earlier.
				c1Report.Fields["R" + index.ToString()].Top = c1Report.Fields["R" + index.ToString()].Top + 5;
				c1Report.Fields["SR" + index.ToString()].Height = DataReportYHeight;

			}

			if (colCount < 8)  // now the shrunk heading and parts are like 200/7 things wide instead of 200/17, so center just the data grid, not the entire report
			{
				double horizontalShift;
				double horizCenterDelta;

				// The grid width runs from YearLbl's left edge to the end of the last visible
				// column, which is that column's S Left plus one cellWidth. HeaderLine takes this
				// width.
				horizontalShift = (c1Report.Fields["S" + colCount.ToString()].Left + cellWidth) - c1Report.Fields["YearLbl"].Left;
				c1Report.Fields["HeaderLine"].Width = horizontalShift;
				// The offset that centres the grid under Heading. Example: a Heading width of
				// 10000 and a grid of 8000 give a shift of 1000.
				horizCenterDelta = (c1Report.Fields["Heading"].Width / 2) - (horizontalShift / 2);
				c1Report.Fields["HeaderLine"].Left = c1Report.Fields["HeaderLine"].Left + horizCenterDelta;
				c1Report.Fields["YearLbl"].Left = c1Report.Fields["YearLbl"].Left + horizCenterDelta;
				c1Report.Fields["WorkYear"].Left = c1Report.Fields["WorkYear"].Left + horizCenterDelta;

				// Every column, hidden or not, moves by the same offset, so the spacing set above
				// is kept.
				for (int celli = 1; celli <= 17; celli++)
				{
					c1Report.Fields["S" + celli.ToString()].Left = (c1Report.Fields["S" + celli.ToString()].Left) + horizCenterDelta;
					c1Report.Fields["H" + celli.ToString()].Left = (c1Report.Fields["H" + celli.ToString()].Left) + horizCenterDelta;
					c1Report.Fields["R" + celli.ToString()].Left = (c1Report.Fields["R" + celli.ToString()].Left) + horizCenterDelta;
					c1Report.Fields["SR" + celli.ToString()].Left = (c1Report.Fields["SR" + celli.ToString()].Left) + horizCenterDelta;
				}

			}
		}
    }
}
