/*
 * Builds the data behind the guardrail reports, from the main report list and from the
 * single-guardrail print screen and work order printouts. The base ReportEngine calls
 * GenerateReportDataSet with a report ID, and this class maps that ID to one stored procedure
 * whose result replaces ReportDataSet. The user-defined report also depends on UserDefSelection.
 * The constructor loads that report's four label choices once, and SetupReportOptions shows them
 * in a property grid. The same selection then picks which generic column the procedure reports.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Core.Reports;
using VELVATEC.Roadsoft.Guardrail.OM;

namespace VELVATEC.Roadsoft.Guardrail
{
    /// <summary>
    /// Each Generate method returns true only when the first table of the new dataset has at least
    /// one row.
    /// </summary>
    public class GuardrailReportEngine : ReportEngine
    {
        #region Enumerations

        /// <summary>
        /// The member names are matched case-insensitively against report ID strings. A string that
        /// fails to parse leaves the default, Condition.
        /// </summary>
        public enum GuardrailReportID
        {
            Condition,
            Inspection,
            Inv,
            LenSum,
            MaintHist,
            NotMigr,
            PrintScreen,
            GuardrailWorkOrder,
            UserDefined,
            CityTownship
        }

        #endregion

        #region Member Variables

        private Dictionary<string, string> _UserDefined; //Key = label text, Value = generic index
        /// <summary>
        /// Label text chosen by the user. It must be a key of _UserDefined to resolve to a generic
        /// index.
        /// </summary>
        private string _UserDefSelection;

        #endregion

        #region Constructor

        public GuardrailReportEngine(ReportEngineSettings reportFormSettings)
            : base(RoadsoftLayerType.Guardrail, reportFormSettings)
        {
            // Only the first row of GRAIL_GenericRef is read; its four label columns are read as
            // strings, empty when NULL or when there is no row.
            DataRow row = DALUtils.Inline.GetDataRow(
                (DALRINOR.Common.DB.PCL.IDBConnectionProvider)CoreUtils.GlobalUserInfo.ConnectionInfo, "select * from GRAIL_GenericRef WITH (NOLOCK)");

            //only this report will use _UserDefined, so it's active all the time...fine to just do this up front
            List<String> userDefinedItems = new List<string>
            {
                row == null ? string.Empty : Convert.ToString(row["LblGen1"]),
                row == null ? string.Empty : Convert.ToString(row["LblGen2"]),
                row == null ? string.Empty : Convert.ToString(row["LblGen3"]),
                row == null ? string.Empty : Convert.ToString(row["LblGen4"])
            };

            // The labels are passed in order LblGen1 to LblGen4. The resulting keys feed
            // UserDefinedItems, and their values give the generic index sent to the user-defined
            // report procedure.
            _UserDefined = CreateDictionaryWithUniqueLabels(userDefinedItems);
        }

        #endregion

        #region Public Properties

        public override string ReportFilenameWithoutExtension
        {
            get { return "Grail"; }
        }

        private List<String> UserDefinedItems
        {
            // A new list is built on each read, in the dictionary's key order; the first key
            // doubles as the default selection.
            get { return _UserDefined.Keys.ToList(); }
        }

        /// <summary>
        /// Selected user defined label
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
        /// Maps a subreport name to the index of the ReportDataSet table that feeds it. Only
        /// Inspection, MaintHist and PrintScreen reports have a subreport, each fed from table 1.
        /// Any other or unparsable ID gives an empty map.
        /// </summary>
        public override Dictionary<string, byte> SubreportDataSourceIndexes
        {
            get
            {
                var subreportDataSourceIndexes = new Dictionary<string, byte>();
                GuardrailReportID reportID;
                Enum.TryParse(Options.ReportID, true, out reportID);

                switch (reportID)
                {
                    case GuardrailReportID.Inspection:
                        subreportDataSourceIndexes.Add("SubTotalInsp", 1);
                        break;

                    case GuardrailReportID.MaintHist:
                        subreportDataSourceIndexes.Add("MtrlDetail", 1);
                        break;

                    case GuardrailReportID.PrintScreen:
                        subreportDataSourceIndexes.Add("SubGrailMaterial", 1);
                        break;
                }

                return subreportDataSourceIndexes;
            }
        }

        #endregion

        #region Public Methods

        public bool GeneratePrintScreenData(int guardrailID)
        {
            ReportDataSet = DALUtils.Procs.GetDataSet((DALRINOR.Common.DB.PCL.IDBConnectionProvider)CoreUtils.GlobalUserInfo.ConnectionInfo,
                "dbo.GRAILRPT_PrintScreen", (byte)2, "@GrailID", guardrailID);

            return ReportDataSet != null && ReportDataSet.Tables.Count > 0 && ReportDataSet.Tables[0].Rows.Count > 0;
        }

        /// <summary>
        /// Generates report dataset. Returns true if there is something to report on, false otherwise.
        /// </summary>
        protected override bool GenerateReportDataSet(string reportID, SqlConnection connection, bool isFiltered)
        {
            GuardrailReportID id;
            // A failed parse sets id to Condition, so an unknown report ID runs the Condition
            // procedure. PrintScreen, GuardrailWorkOrder and CityTownship have no case here, so
            // ReportDataSet keeps whatever it held before the call and the result reflects that
            // earlier data.
            Enum.TryParse(reportID, true, out id);

            switch (id)
            {
                case GuardrailReportID.Condition:
                    GenerateReportDataSet_Condition(connection, isFiltered);
                    break;
                case GuardrailReportID.Inspection:
                    GenerateReportDataSet_Inspection(connection, isFiltered);
                    break;
                case GuardrailReportID.Inv:
                    GenerateReportDataSet_Inv(connection, isFiltered);
                    break;
                case GuardrailReportID.LenSum:
                    GenerateReportDataSet_LenSum(connection, isFiltered);
                    break;
                case GuardrailReportID.MaintHist:
                    GenerateReportDataSet_MaintHist(connection, isFiltered);
                    break;
                case GuardrailReportID.NotMigr:
                    GenerateReportDataSet_NotMigr(connection);
                    break;
                case GuardrailReportID.UserDefined:
                    GenerateReportDataSet_UserDefined(connection, isFiltered);
                    break;
            }

            return ReportDataSet != null && ReportDataSet.Tables.Count > 0 && ReportDataSet.Tables[0].Rows.Count > 0;
        }

        /// <summary>
        /// Prints a single work order by staging its guardrail rows in a temp table and then
        /// running the shared work order print procedure on the same connection.
        /// </summary>
        public bool GenerateWorkOrderData(int workOrderID)
        {
            using (var conn = new SqlConnection(((DALRINOR.Entity.Storage.TSQL.SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
            {
                conn.Open();

                // Dropping any leftover table first lets the CREATE below succeed on a connection
                // that already holds it. Temp tables belong to the session, so every step here
                // must use conn.
                DALUtils.Inline.ExecuteNonQuery(conn, "if (SELECT OBJECT_ID('tempdb..#SelectedWorkOrders') ) is not null drop table #SelectedWorkOrders");

                const string sql = "CREATE TABLE #SelectedWorkOrders (WorkOrderID int, AssetID int, SubAssID int) ";
                DALUtils.Inline.ExecuteNonQuery(conn, sql);

                // Each guardrail linked to the work order becomes one row, with SubAssID fixed at
                // 0.
                const string sql2 = "INSERT INTO #SelectedWorkOrders (WorkOrderID, AssetID, SubAssID) SELECT WOItemID, GrailID, 0 FROM GRAIL_WOGrail WHERE WOItemID=@WorkOrderID ";
                DALUtils.Inline.ExecuteNonQuery(conn, sql2, "@WorkOrderID", workOrderID);

                // The layer name is passed twice, as two of the procedure's arguments.
                var parms = new object[]
                {
                    RoadsoftLayerType.Guardrail.ToString(), RoadsoftLayerType.Guardrail.ToString()
                };

                ReportDataSet = DALUtils.Procs.GetDataSet(conn, "WorkOrderControl_PrintFull", 1, parms);

                return ReportDataSet != null && ReportDataSet.Tables.Count > 0 && ReportDataSet.Tables[0].Rows.Count > 0;
            }
        }

        #endregion

        #region Methods

        private void GenerateReportDataSet_Condition(SqlConnection connection, bool isFiltered)
        {
            ReportDataSet = DALUtils.Procs.GetDataSet(connection, "dbo.GRAILRPT_Condition", 1, "@IsFiltered", isFiltered);
        }

        private void GenerateReportDataSet_Inspection(SqlConnection connection, bool isFiltered)
        {
            ReportDataSet = DALUtils.Procs.GetDataSet(connection, "dbo.GRAILRPT_Inspection", 2, "@IsFiltered", isFiltered);
        }

        private void GenerateReportDataSet_Inv(SqlConnection connection, bool isFiltered)
        {
            ReportDataSet = DALUtils.Procs.GetDataSet(connection, "dbo.GRAILRPT_Inv", 1, "@IsFiltered", isFiltered);
        }

        private void GenerateReportDataSet_LenSum(SqlConnection connection, bool isFiltered)
        {
            ReportDataSet = DALUtils.Procs.GetDataSet(connection, "dbo.GRAILRPT_LenSum", 1, "@IsFiltered", isFiltered);
        }

        private void GenerateReportDataSet_MaintHist(SqlConnection connection, bool isFiltered)
        {
            ReportDataSet = DALUtils.Procs.GetDataSet(connection, "dbo.GRAILRPT_MaintHist", 2, "@IsFiltered", isFiltered);
        }

        private void GenerateReportDataSet_NotMigr(SqlConnection connection)
        {
            ReportDataSet = DALUtils.Procs.GetDataSet(connection, "dbo.GRAILRPT_NotMigr", 1);
        }

        /// <summary>
        /// A missing or empty selection falls back to the first label; First throws if _UserDefined
        /// is empty. The field is written directly, so no change notification is raised.
        /// </summary>
        private void GenerateReportDataSet_UserDefined(SqlConnection connection, bool isFiltered)
        {
            if (_UserDefSelection.IsNullOrEmpty()) _UserDefSelection = _UserDefined.First().Key;

            string indexString;
            // An unknown label leaves indexString null, and TryParse then gives 0. For example,
            // "3" stays 3, while null ("0") and "7" both become 1 below.
            _UserDefined.TryGetValue(_UserDefSelection, out indexString);
            int index;
            Int32.TryParse(indexString, out index);

            //1-based index coming out of database proc (1-4 generics available)
            if (index < 1 || index > 4) index = 1;

            ReportDataSet = DALUtils.Procs.GetDataSet(connection, "dbo.GRAILRPT_UserDefined", 1, "@IsFiltered", isFiltered, "@Which_Generic", index);
        }

        /// <summary>
        /// Only the UserDefined report adds grid options; any other or unparsable ID leaves the
        /// grid unchanged.
        /// </summary>
        public override void SetupReportOptions(ReportInfo reportInfo, VisualHint.SmartPropertyGrid.PropertyGrid propertyGrid, VisualHint.SmartPropertyGrid.PropertyEnumerator rootEnum)
        {
            GuardrailReportID id;
            if (!Enum.TryParse(reportInfo.ID, true, out id)) return;

            if (id == GuardrailReportID.UserDefined) SetupReportOptions_UserDefined(propertyGrid, rootEnum, reportInfo as UserReportInfo);
            //for now UserDefined is the only one with options...
        }

        /// <summary>
        /// Picks the starting selection in this order: the report's saved UserDefSelection
        /// parameter, if it is one of the current labels; otherwise any existing selection;
        /// otherwise the first label. It then adds a grid row bound to this object.
        /// </summary>
        private void SetupReportOptions_UserDefined(VisualHint.SmartPropertyGrid.PropertyGrid propertyGrid, VisualHint.SmartPropertyGrid.PropertyEnumerator rootEnum, UserReportInfo reportInfo)
        {
            //Get default from reportInfo parameters
            if (reportInfo != null)
            {
                var userDef = reportInfo.GetParameterValue("UserDefSelection");
                if (!userDef.IsNullOrEmpty() && UserDefinedItems.Contains(userDef)) _UserDefSelection = userDef;
            }

            if (_UserDefSelection.IsNullOrEmpty()) _UserDefSelection = _UserDefined.First().Key;

            // The grid binds to this engine's UserDefSelection property by name, so renaming that
            // property breaks the binding. The shown choices are UserDefinedItems.
            var prop = propertyGrid.AppendProperty(rootEnum, 0, "Select user defined type to report on", this,
                "UserDefSelection", string.Empty,
                new VisualHint.SmartPropertyGrid.PropertyValueDisplayedAsAttribute(UserDefinedItems));

            // The "list" feel shows the choices as a drop-down list.
            prop.Property.Feel = propertyGrid.GetRegisteredFeel("list");
        }

        #endregion
    }
}
