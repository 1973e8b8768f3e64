/*
 * Builds the sidewalk module's reports by parsing a report ID string into SidewalkReportID,
 * ignoring case, and branching on the result. SetupReportOptions adds Yes/No rows to a property
 * grid, bound by name to this object's bool properties, after restoring saved values from a user
 * report. GenerateReportDataSet then calls a stored procedure into ReportDataSet and passes some
 * of those flags as parameters. The Generate...PrintReport and GenerateWorkOrderData methods open
 * their own connection for a single record. SubreportDataSourceIndexes, ReportFieldVisibility and
 * SetupC1ReportCustomLayout read Options.ReportID and the loaded tables, so they only line up when
 * ReportDataSet was filled for that same report.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using DALRINOR.Common.PCL;
using DALRINOR.Entity.View.WinForms.Controllers;
using DALRINOR.Entity.View.WinForms.Forms;
using DALRINOR.Roadsoft.Sidewalk.OM.PCL;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Core.Reports;
using VisualHint.SmartPropertyGrid;
using C1.Report;
using C1.Win.FlexReport;
using C1.Win.FlexReport.DS;
using System;
using System.Data.SqlClient;
using DALRINOR.Roadsoft.Core.GlobalUtils;
using System.Diagnostics;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Geometry.PCL;
using DALRINOR.Winforms.Drawing.DrawingModes;
using DALRINOR.Winforms.Drawing;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Roadsoft.Sidewalk.OM.PCL;
using VELVATEC.Common.DB.DALUtils;
using ReportInfo = VELVATEC.Roadsoft.Core.Reports.ReportInfo;


namespace VELVATEC.Roadsoft.Sidewalk
{
    public partial class SidewalkReportEngine : ReportEngine
    {               
        #region Report Options

        /// <summary>
        /// Names are matched to report ID strings without regard to case. Inv comes first and is
        /// therefore the default value, so every failed Enum.TryParse in this class leaves
        /// selectedType set to Inv.
        /// </summary>
        public enum SidewalkReportID
        {
            Inv,
            Migration,
            WorkOrder,
            Obstruction,
            Condition,
            Inspection,
            SingleSide,
            DoubleSide,
            CrossCounties,
            SidewalkSubReport,
            ObstructionSubReport,
            InspectionSubReport,
            WorkOrderSubReport
        }
        #endregion        

        #region Report Level Parameters

        /// <summary>
        /// Returns the same name whatever the report ID.
        /// </summary>
        public override string ReportFilenameWithoutExtension { get { return "Sidewalk"; } }

        #endregion

        #region Report Options

        /// <summary>
        /// Passes the sidewalk layer type to the base engine along with the caller's settings.
        /// </summary>
        public SidewalkReportEngine(ReportEngineSettings reportFormSettings)
            : base(RoadsoftLayerType.Sidewalk, reportFormSettings)
        { }

        /// <summary>
        /// Loads ReportDataSet for the given ID and returns true when its first table has at least
        /// one row. IDs with no case here, such as DoubleSide or WorkOrder, leave ReportDataSet
        /// untouched, so the result then reflects whatever data set it already held. An ID that
        /// fails to parse is read as Inv and runs the inventory procedure.
        /// </summary>
        protected override bool GenerateReportDataSet(string reportID, SqlConnection connection, bool isFiltered)
        {
            SidewalkReportID selectedType;
            Enum.TryParse<SidewalkReportID>(reportID, true, out selectedType);

            switch (selectedType)
            {
                case SidewalkReportID.Condition:
                    GenerateReportDataSet_Condition(connection, isFiltered);
                    break;
                case SidewalkReportID.Inv:
                    GenerateReportDataSet_Inv(connection, isFiltered);
                    break;
                case SidewalkReportID.Obstruction:
                    GenerateReportDataSet_Obstruction(connection, isFiltered);
                    break;
                case SidewalkReportID.Migration:
                    GenerateReportDataSet_Migration(connection);
                    break;
                case SidewalkReportID.Inspection:
                    GenerateReportDataSet_Inspection(connection, isFiltered);
                    break;
                case SidewalkReportID.SingleSide:
                    GenerateReportDataSet_SingleSide(connection, isFiltered);
                    break;
            }

            // Returns false when there is no data set, no table or an empty first table. For
            // example, a result whose first table has zero rows gives false even if later tables
            // hold rows.
            return ((ReportDataSet != null && ReportDataSet.Tables.Count > 0 && ReportDataSet.Tables[0].Rows.Count > 0));
        }

        private void GenerateReportDataSet_Condition(SqlConnection connection, bool isFiltered)
        {
            // The trailing arguments come in parameter name/value pairs. The rating filter is
            // taken from _CondOnlyIncludeSwWithCondition, which SetupReportOptions_Condition or
            // the grid sets beforehand.
            ReportDataSet = Procs.GetDataSet(connection, "dbo.SIDEWALKRPT_Condition", (byte)1,
                "@IsFiltered", isFiltered,
                "@OnlyIncludeSwWithCondition", _CondOnlyIncludeSwWithCondition);
        }

        private void GenerateReportDataSet_Inspection(SqlConnection connection, bool isFiltered)
        {
            // Same shape as the condition call, with @OnlyIncludeSwWithInspection taking the
            // inspection grid flag.
            ReportDataSet = Procs.GetDataSet(connection, "dbo.SIDEWALKRPT_Inspection", (byte)1,
            "@IsFiltered", isFiltered,
            "@OnlyIncludeSwWithInspection", _InspOnlyIncludeSwWithInspection);
        }

        private void GenerateReportDataSet_Inv(SqlConnection connection, bool isFiltered)
        {
            // Only @IsFiltered is sent, so the inventory report has no include-only filter.
            ReportDataSet = Procs.GetDataSet(connection, "dbo.SIDEWALKRPT_Inventory", (byte)1,
                "@IsFiltered", isFiltered);
        }

        private void GenerateReportDataSet_Migration(SqlConnection connection)
        {
            // Unlike the other loaders this sends no filter state; null is passed where the others
            // give name/value pairs.
            ReportDataSet = Procs.GetDataSet(connection, "dbo.SIDEWALKRPT_Migration", (byte)1, null);
        }

        private void GenerateReportDataSet_Obstruction(SqlConnection connection, bool isFiltered)
        {
            ReportDataSet = Procs.GetDataSet(connection, "dbo.SIDEWALKRPT_Obstruction", (byte)1,
                 "@IsFiltered", isFiltered,
                 "@OnlyIncludeSwWithObstruction", _ObstOnlyIncludeSwWithObstruction);
        }
        
        private void GenerateReportDataSet_SingleSide(SqlConnection connection, bool isFiltered)
        {
            // When reached from the dispatcher this sends no parameters.
            // GenerateSingleSidePrintReport runs the same procedure with @SidewalkID.
            ReportDataSet = Procs.GetDataSet(connection, "dbo.SIDEWALKRPT_SingleSide", (byte)4);
        }

        private void GenerateReportDataSet_WorkOrder(SqlConnection connection, WorkOrder workOrder, BuiltinMapLayer maplayer)
        {
            
        }

        /// <summary>
        /// Fills ReportDataSet with the printout for one work order and returns true when the first
        /// table has rows. The session temp table #SelectedWorkOrders is created and filled on this
        /// one connection, and the procedure then runs on that same connection. A # table is
        /// visible only to the session that created it.
        /// </summary>
        public bool GenerateWorkOrderData(int workOrderID)
        {
            using (SqlConnection connection = new SqlConnection(CoreUtils.GlobalUserInfo.ConnectionInfo.ADONETConnectionString))
            {
                connection.Open();

                // Dropping any existing #SelectedWorkOrders first keeps the CREATE TABLE below
                // from failing when the session already has one.
                Inline.ExecuteNonQuery(connection, "if (SELECT OBJECT_ID('tempdb..#SelectedWorkOrders') ) is not null drop table #SelectedWorkOrders");
                string query = "CREATE TABLE #SelectedWorkOrders (WorkOrderID int, AssetID int, SubAssID int) ";
                Inline.ExecuteNonQuery(connection, query);
                // Copies each sidewalk linked to the work order, with SubAssID fixed at 0, and
                // binds @WorkOrderID as a parameter. A work order with no linked sidewalks leaves
                // the table empty.
                query = "INSERT INTO #SelectedWorkOrders (WorkOrderID, AssetID, SubAssID) " +
                    "SELECT WOItemID, SidewalkID, 0 FROM Sidewalk_WOSidewalk WHERE WOItemID=@WorkOrderID ";
                Inline.ExecuteNonQuery(connection, query, "@WorkOrderID", workOrderID);

                // The layer name goes twice into the trailing arguments of the procedure call.
                string[] lastArgs = { RoadsoftLayerType.Sidewalk.ToString(), RoadsoftLayerType.Sidewalk.ToString() };
                ReportDataSet = Procs.GetDataSet(connection, "dbo.WorkOrderControl_PrintFull",(byte) 1,lastArgs);
                return ((ReportDataSet != null && ReportDataSet.Tables.Count > 0 && ReportDataSet.Tables[0].Rows.Count > 0));
            }
        }

        /// <summary>
        /// Opens its own connection from the global connection string, loads the single-side report
        /// for one sidewalk, and returns true when the first table has rows. The SingleSide
        /// branches of SubreportDataSourceIndexes and ReportFieldVisibility also use tables 1 to 3
        /// of this result.
        /// </summary>
        public bool GenerateSingleSidePrintReport(int sidewalkID)
        {
            using (SqlConnection connection = new SqlConnection(CoreUtils.GlobalUserInfo.ConnectionInfo.ADONETConnectionString))
            {
                connection.Open();
                
                ReportDataSet = Procs.GetDataSet(connection, "dbo.SIDEWALKRPT_SingleSide", (byte)4,
                 "@SidewalkID", sidewalkID);
                return ((ReportDataSet != null && ReportDataSet.Tables.Count > 0 && ReportDataSet.Tables[0].Rows.Count > 0));
            }
        }
       
        /// <summary>
        /// Loads one sidewalk together with FWSegID. ReportFieldVisibility for DoubleSide reads
        /// tables up to index 8, so this result needs at least nine tables when Options.ReportID is
        /// DoubleSide.
        /// </summary>
        public bool GenerateDoubleSidePrintReport(int sidewalkID, int FWSegID)
        {
            using (SqlConnection connection = new SqlConnection(CoreUtils.GlobalUserInfo.ConnectionInfo.ADONETConnectionString))
            {
                connection.Open();
              
                ReportDataSet = Procs.GetDataSet(connection, "dbo.SIDEWALKRPT_DoubleSide", (byte)9,
                 "SidewalkID", sidewalkID,
                 "FWSegID", FWSegID);

                return ((ReportDataSet != null && ReportDataSet.Tables.Count > 0 && ReportDataSet.Tables[0].Rows.Count > 0));
            }
        }

        /// <summary>
        /// Follows the same pattern as the double-side loader. The CrossCounties branches of the
        /// visibility and index properties read tables up to index 9, so ten tables are needed.
        /// </summary>
        public bool GenerateCrossCountiesPrintReport(int sidewalkID, int FWSegID)
        {
            using (SqlConnection connection = new SqlConnection(CoreUtils.GlobalUserInfo.ConnectionInfo.ADONETConnectionString))
            {
                connection.Open();
                
                ReportDataSet = Procs.GetDataSet(connection, "dbo.SIDEWALKRPT_CrossCounties", (byte)10,
                "SidewalkID", sidewalkID,
                "FWSegID", FWSegID);

                return ((ReportDataSet != null && ReportDataSet.Tables.Count > 0 && ReportDataSet.Tables[0].Rows.Count > 0));
            }
        }

        /// <summary>
        /// Adds option rows for the condition, inventory, obstruction and inspection reports. Other
        /// recognised IDs only get the title change, and an unrecognised ID returns before anything
        /// is touched.
        /// </summary>
        public override void SetupReportOptions(ReportInfo reportInfo, PropertyGrid propertyGrid, PropertyEnumerator rootEnum){
            SidewalkReportID selectedType;
            if(!Enum.TryParse<SidewalkReportID>(reportInfo.ID, true, out selectedType)){
                return;
            }

            // Prefixes a title once: "Condition" becomes "Sidewalk Condition", and a later call
            // sees the prefix and leaves it alone. Because of the exact-type test, an object whose
            // type is exactly UserReportInfo is never renamed.
            if(reportInfo.GetType() != typeof(UserReportInfo) && !reportInfo.Title.StartsWith("Sidewalk ")){
                reportInfo.Title = "Sidewalk " + reportInfo.Title;
            }
                
            // The as-cast yields null for any report that is not a UserReportInfo. The option
            // methods then skip restoring saved values and only add grid rows that show the
            // current field values.
            switch (selectedType)
            {
                case SidewalkReportID.Condition:
                    SetupReportOptions_Condition(propertyGrid, rootEnum, reportInfo as UserReportInfo);
                    break;

                case SidewalkReportID.Inv:
                    SetupReportOptions_Inv(propertyGrid, rootEnum, reportInfo as UserReportInfo);
                    break;

                case SidewalkReportID.Obstruction:
                    SetupReportOptions_Obstruction(propertyGrid, rootEnum, reportInfo as UserReportInfo);
                    break;

                case SidewalkReportID.Inspection:
                    SetupReportOptions_Inspection(propertyGrid, rootEnum, reportInfo as UserReportInfo);
                    break;

            }           
        }

        #region Inspection
        /// <summary>
        /// Restores the saved inspection flags, then adds grid rows bound to them by property name.
        /// A saved value overrides a field only when bool.TryParse accepts it, for example "True"
        /// or "false"; missing or malformed text keeps the current value. Fields are set directly,
        /// so restoring raises no PropertyChanged.
        /// </summary>
        void SetupReportOptions_Inspection(PropertyGrid propertyGrid, VisualHint.SmartPropertyGrid.PropertyEnumerator rootEnum, UserReportInfo reportInfo)
        {
            if (reportInfo != null)
            {
                string value = reportInfo.GetParameterValue("InspIncludeMemo");
                bool bValue = false;
                if (!value.IsNullOrEmpty() && bool.TryParse(value, out bValue))
                {
                    _InspIncludeMemo = bValue;
                }

                value = reportInfo.GetParameterValue("InspOnlyIncludeSwWithInspection");
                bValue = false;
                if (!value.IsNullOrEmpty() && bool.TryParse(value, out bValue))
                {
                    _InspOnlyIncludeSwWithInspection = bValue;
                }
            }

            // Only Include Sidewalks w/Ratings
            propertyGrid.AppendProperty(rootEnum, 0, "Only Sidewalks w/Ratings", this, "InspOnlyIncludeSwWithInspection", string.Empty)
                         .Property.Value.ResetDisplayedValues(new string[] { "Yes", "No" });
            // Include Memo
            propertyGrid.AppendProperty(rootEnum, 0, "Include Memo", this, "InspIncludeMemo", string.Empty)
                         .Property.Value.ResetDisplayedValues(new string[] { "Yes", "No" });
        }

        /// <summary>
        /// Backing field for the inspection memo option. It starts false and keeps its value for
        /// the life of this engine.
        /// </summary>
        private bool _InspIncludeMemo = false;
        /// <summary>
        /// The setter raises PropertyChanged only on a real change, so setting the same value twice
        /// notifies once.
        /// </summary>
        public bool InspIncludeMemo
        {
            [DebuggerStepThrough]
            get { return _InspIncludeMemo; }
            set
            {
                if (_InspIncludeMemo != value)
                {
                    _InspIncludeMemo = value;
                    OnPropertyChanged("InspIncludeMemo");
                }
            }
        }

        private bool _InspOnlyIncludeSwWithInspection = false;
        /// <summary>
        /// The grid binds to this property through the name string given in AppendProperty, so
        /// renaming the property also means updating that string.
        /// </summary>
        public bool InspOnlyIncludeSwWithInspection
        {
            [DebuggerStepThrough]
            get { return _InspOnlyIncludeSwWithInspection; }
            set
            {
                if (_InspOnlyIncludeSwWithInspection != value)
                {
                    _InspOnlyIncludeSwWithInspection = value;
                    OnPropertyChanged("InspOnlyIncludeSwWithInspection");
                }
            }
        }

        #endregion

        #region Condition
        /// <summary>
        /// Works like the inspection version. The strings "CondIncludeMemo" and
        /// "CondOnlyIncludeSwWithCondition" serve both as saved-parameter keys and as bound
        /// property names.
        /// </summary>
        void SetupReportOptions_Condition(PropertyGrid propertyGrid, VisualHint.SmartPropertyGrid.PropertyEnumerator rootEnum, UserReportInfo reportInfo)
        {
            if (reportInfo != null)
            {
                string value = reportInfo.GetParameterValue("CondIncludeMemo");
                bool bValue = false;
                if (!value.IsNullOrEmpty() && bool.TryParse(value, out bValue))
                {
                    _CondIncludeMemo = bValue;
                }

                value = reportInfo.GetParameterValue("CondOnlyIncludeSwWithCondition");
                bValue = false;
                if (!value.IsNullOrEmpty() && bool.TryParse(value, out bValue))
                {
                    _CondOnlyIncludeSwWithCondition = bValue;
                }
            }

            // Only Include Sidewalks w/Ratings
            propertyGrid.AppendProperty(rootEnum, 0, "Only Sidewalks w/Ratings", this, "CondOnlyIncludeSwWithCondition", string.Empty)
                         .Property.Value.ResetDisplayedValues(new string[] { "Yes", "No" });
            // Include Memo
            propertyGrid.AppendProperty(rootEnum, 0, "Include Memo", this, "CondIncludeMemo", string.Empty)
                         .Property.Value.ResetDisplayedValues(new string[] { "Yes", "No" });
        }

        /// <summary>
        /// Condition memo option, set by the restore step or by the grid.
        /// </summary>
        private bool _CondIncludeMemo = false;
        /// <summary>
        /// Change notification fires only when the value differs.
        /// </summary>
        public bool CondIncludeMemo
        {
            [DebuggerStepThrough]
            get { return _CondIncludeMemo; }
            set
            {
                if (_CondIncludeMemo != value)
                {
                    _CondIncludeMemo = value;
                    OnPropertyChanged("CondIncludeMemo");
                }
            }
        }

        private bool _CondOnlyIncludeSwWithCondition = false;
        public bool CondOnlyIncludeSwWithCondition
        {
            [DebuggerStepThrough]
            get { return _CondOnlyIncludeSwWithCondition; }
            set
            {
                if (_CondOnlyIncludeSwWithCondition != value)
                {
                    _CondOnlyIncludeSwWithCondition = value;
                    OnPropertyChanged("CondOnlyIncludeSwWithCondition");
                }
            }
        }

        #endregion

        #region Inv

        /// <summary>
        /// The inventory report has a single option, so only "InvIncludeMemo" is restored and only
        /// one row is added.
        /// </summary>
        void SetupReportOptions_Inv(PropertyGrid propertyGrid, VisualHint.SmartPropertyGrid.PropertyEnumerator rootEnum, UserReportInfo reportInfo)
        {
            if (reportInfo != null)
            {
                // restore saved options used to create this report
                string value = reportInfo.GetParameterValue("InvIncludeMemo");
                bool bValue = false;
                if (!value.IsNullOrEmpty() && bool.TryParse(value, out bValue))
                {
                    _InvIncludeMemo = bValue;
                }
            }

            // Include Memo
            propertyGrid.AppendProperty(rootEnum, 0, "Include Memo", this, "InvIncludeMemo", string.Empty)
                         .Property.Value.ResetDisplayedValues(new string[] { "Yes", "No" });
        }

        /// <summary>
        /// Inventory memo option, false until it is restored or changed in the grid.
        /// </summary>
        private bool _InvIncludeMemo = false;
        public bool InvIncludeMemo
        {
            [DebuggerStepThrough]
            get { return _InvIncludeMemo; }
            set
            {
                if (_InvIncludeMemo != value)
                {
                    _InvIncludeMemo = value;
                    OnPropertyChanged("InvIncludeMemo");
                }
            }
        }
        #endregion

        #region Obstruction

        /// <summary>
        /// Restores the two obstruction flags the same way as the other sections, then appends the
        /// filter row before the memo row.
        /// </summary>
        void SetupReportOptions_Obstruction(PropertyGrid propertyGrid, VisualHint.SmartPropertyGrid.PropertyEnumerator rootEnum, UserReportInfo reportInfo)
        {
            if (reportInfo != null)
            {
                string value = reportInfo.GetParameterValue("ObstIncludeMemo");
                bool bValue = false;
                if (!value.IsNullOrEmpty() && bool.TryParse(value, out bValue))
                {
                    _ObstIncludeMemo = bValue;
                }

                value = reportInfo.GetParameterValue("ObstOnlyIncludeSwWithObstruction");
                bValue = false;
                if (!value.IsNullOrEmpty() && bool.TryParse(value, out bValue))
                {
                    _ObstOnlyIncludeSwWithObstruction = bValue;
                }
            }

            // Only Include Sidewalks w/Obstructions
            propertyGrid.AppendProperty(rootEnum, 0, "Only Sidewalks w/Obstructions", this, "ObstOnlyIncludeSwWithObstruction", string.Empty)
                         .Property.Value.ResetDisplayedValues(new string[] { "Yes", "No" });
            // Include Memo
            propertyGrid.AppendProperty(rootEnum, 0, "Include Memo", this, "ObstIncludeMemo", string.Empty)
                         .Property.Value.ResetDisplayedValues(new string[] { "Yes", "No" });
        }

        /// <summary>
        /// Obstruction memo option, restored from the "ObstIncludeMemo" key.
        /// </summary>
        bool _ObstIncludeMemo = false;
        public bool ObstIncludeMemo
        {
            [DebuggerStepThrough]
            get { return _ObstIncludeMemo; }
            set
            {
                if (_ObstIncludeMemo != value)
                {
                    _ObstIncludeMemo = value;
                    OnPropertyChanged("ObstIncludeMemo");
                }
            }
        }
        
        bool _ObstOnlyIncludeSwWithObstruction = false;
        public bool ObstOnlyIncludeSwWithObstruction
        {
            [DebuggerStepThrough]
            get { return _ObstOnlyIncludeSwWithObstruction; }
            set
            {
                if (_ObstOnlyIncludeSwWithObstruction != value)
                {
                    _ObstOnlyIncludeSwWithObstruction = value;
                    OnPropertyChanged("ObstOnlyIncludeSwWithObstruction");
                }
            }
        }
        #endregion

        #region Change Report Parameters

        /// <summary>
        /// Pairs subreport names with table indexes in ReportDataSet for the current
        /// Options.ReportID, rebuilt on every read. SingleSide and DoubleSide start at 1 and leave
        /// table 0 unmapped, while CrossCounties maps from 0. Any other ID, including one that
        /// fails to parse, gives an empty dictionary.
        /// </summary>
        public override Dictionary<string, byte> SubreportDataSourceIndexes
        {
            get
            {
                System.Collections.Generic.Dictionary<string, byte> subreportIndexDict = new System.Collections.Generic.Dictionary<string, byte>();

                SidewalkReportID selectedType;
                Enum.TryParse<SidewalkReportID>(Options.ReportID, true, out selectedType);

                switch (selectedType)
                {
                    case SidewalkReportID.SingleSide:
                        subreportIndexDict.Add("ObstructionSubReport", 1);
                        subreportIndexDict.Add("InspectionSubReport", 2);
                        subreportIndexDict.Add("WorkOrderSubReport", 3);
                        break;

                    // Each side has its own obstruction, inspection and work order table. For
                    // example, InspectionSubReportR reads table 7, the same table
                    // ReportFieldVisibility tests before hiding that subreport.
                    case SidewalkReportID.DoubleSide:
                        subreportIndexDict.Add("ObstructionSubReportL", 1);
                        subreportIndexDict.Add("ObstructionSubReportR", 2);
                        subreportIndexDict.Add("ReportSideSubReportL", 3);
                        subreportIndexDict.Add("InspectionSubReportL", 4);
                        subreportIndexDict.Add("WorkOrderSubReportL", 5);
                        subreportIndexDict.Add("ReportSideSubReportR", 6);
                        subreportIndexDict.Add("InspectionSubReportR", 7);
                        subreportIndexDict.Add("WorkOrderSubReportR", 8);
                        break;

                    // Here the side sidewalk subreports take tables 0 and 1, and the obstruction
                    // subreports come last at 8 and 9.
                    case SidewalkReportID.CrossCounties:
                        subreportIndexDict.Add("SidewalkSubReportL", 0);
                        subreportIndexDict.Add("SidewalkSubReportR", 1);
                        subreportIndexDict.Add("ReportSideSubReportL", 2);
                        subreportIndexDict.Add("InspectionSubReportL", 3);
                        subreportIndexDict.Add("WorkOrderSubReportL", 4);
                        subreportIndexDict.Add("ReportSideSubReportR", 5);
                        subreportIndexDict.Add("InspectionSubReportR", 6);
                        subreportIndexDict.Add("WorkOrderSubReportR", 7);
                        subreportIndexDict.Add("ObstructionSubReportL", 8);
                        subreportIndexDict.Add("ObstructionSubReportR", 9);
                        break;
                }

                return subreportIndexDict;
            }
        }

        /// <summary>
        /// Returns a new empty dictionary for every report ID.
        /// </summary>
        public override Dictionary<string, string> ReportFieldTextValues
        {
            get
            {
                System.Collections.Generic.Dictionary<string, string> overrideTextValueDict = new System.Collections.Generic.Dictionary<string, string>();

                SidewalkReportID selectedType;
                Enum.TryParse<SidewalkReportID>(Options.ReportID, true, out selectedType);              

                return overrideTextValueDict;
            }
        }

        /// <summary>
        /// Lists the subreports to hide for the current report. Entries are only ever false, and a
        /// subreport missing from the dictionary is left as it is. Tables are read from
        /// ReportDataSet by index, so this has to run after the matching data set is loaded. With
        /// fewer tables the indexer throws, and a null ReportDataSet throws as well.
        /// </summary>
        public override Dictionary<string, bool> ReportFieldVisibility
        {
            get
            {
                System.Collections.Generic.Dictionary<string, bool> fieldVisiblityDict = new System.Collections.Generic.Dictionary<string, bool>();

                SidewalkReportID selectedType;
                Enum.TryParse<SidewalkReportID>(Options.ReportID, true, out selectedType);

                switch (selectedType)
                {
                    // Only the inspection and work order subreports can be hidden here; the
                    // obstruction subreport at table 1 never is.
                    case SidewalkReportID.SingleSide:
                        if (ReportDataSet.Tables[2].Rows.Count == 0)
                        {
                            fieldVisiblityDict.Add("InspectionSubReport", false);
                        }
                        if (ReportDataSet.Tables[3].Rows.Count == 0)
                        {
                            fieldVisiblityDict.Add("WorkOrderSubReport", false);
                        }

                        break;

                    case SidewalkReportID.DoubleSide:
                        if (ReportDataSet.Tables[1].Rows.Count == 0)
                        {
                            fieldVisiblityDict.Add("ObstructionSubReportL", false);
                        }

                        if (ReportDataSet.Tables[2].Rows.Count == 0)
                        {
                            fieldVisiblityDict.Add("ObstructionSubReportR", false);
                        }

                        // The side container is hidden only when both of its tables are empty.
                        // With table 4 at 0 rows and table 5 at 3 rows, InspectionSubReportL is
                        // hidden while ReportSideSubReportL and WorkOrderSubReportL stay visible.
                        if (ReportDataSet.Tables[4].Rows.Count == 0 && ReportDataSet.Tables[5].Rows.Count == 0)
                        {
                            fieldVisiblityDict.Add("ReportSideSubReportL", false);
                        }

                        if (ReportDataSet.Tables[4].Rows.Count == 0)
                        {
                            fieldVisiblityDict.Add("InspectionSubReportL", false);
                        }
                        if (ReportDataSet.Tables[5].Rows.Count == 0)
                        {
                            fieldVisiblityDict.Add("WorkOrderSubReportL", false);
                        }

                        // The right side mirrors the left, using tables 7 and 8.
                        if (ReportDataSet.Tables[7].Rows.Count == 0 && ReportDataSet.Tables[8].Rows.Count == 0)
                        {
                            fieldVisiblityDict.Add("ReportSideSubReportR", false);
                        }

                        if (ReportDataSet.Tables[7].Rows.Count == 0)
                        {
                            fieldVisiblityDict.Add("InspectionSubReportR", false);
                        }
                        if (ReportDataSet.Tables[8].Rows.Count == 0)
                        {
                            fieldVisiblityDict.Add("WorkOrderSubReportR", false);
                        }
                        break;

                    // Same rules as DoubleSide with the indexes shifted down by one.
                    // SidewalkSubReportL and SidewalkSubReportR, at tables 0 and 1, are never
                    // hidden.
                    case SidewalkReportID.CrossCounties:
                        
                        if (ReportDataSet.Tables[3].Rows.Count == 0 && ReportDataSet.Tables[4].Rows.Count == 0)
                        {
                            fieldVisiblityDict.Add("ReportSideSubReportL", false);
                        }

                        if (ReportDataSet.Tables[3].Rows.Count == 0)
                        {
                            fieldVisiblityDict.Add("InspectionSubReportL", false);
                        }
                        if (ReportDataSet.Tables[4].Rows.Count == 0)
                        {
                            fieldVisiblityDict.Add("WorkOrderSubReportL", false);
                        }

                        if (ReportDataSet.Tables[6].Rows.Count == 0 && ReportDataSet.Tables[7].Rows.Count == 0)
                        {
                            fieldVisiblityDict.Add("ReportSideSubReportR", false);
                        }

                        if (ReportDataSet.Tables[6].Rows.Count == 0)
                        {
                            fieldVisiblityDict.Add("InspectionSubReportR", false);
                        }
                        if (ReportDataSet.Tables[7].Rows.Count == 0)
                        {
                            fieldVisiblityDict.Add("WorkOrderSubReportR", false);
                        }
                        // The obstruction subreports are checked last here, against tables 8 and
                        // 9.
                        if (ReportDataSet.Tables[8].Rows.Count == 0)
                        {
                            fieldVisiblityDict.Add("ObstructionSubReportL", false);
                        }

                        if (ReportDataSet.Tables[9].Rows.Count == 0)
                        {
                            fieldVisiblityDict.Add("ObstructionSubReportR", false);
                        }
                        break;
                }
                return fieldVisiblityDict;
            }
        }

        /// <summary>
        /// Applies extra layout only for SingleSide, DoubleSide and CrossCounties. Other IDs,
        /// including unparsable ones read as Inv, leave the report unchanged by this method.
        /// </summary>
        public override void SetupC1ReportCustomLayout(C1FlexReport c1Report)
        {
            SidewalkReportID selectedType;
            Enum.TryParse<SidewalkReportID>(Options.ReportID, true, out selectedType);

            switch (selectedType)
            {
                case SidewalkReportID.SingleSide:
                    SingleSideCustomC1ReportDesign(c1Report);
                    break;

                case SidewalkReportID.DoubleSide:
                    DoubleSideCustomC1ReportDesign(c1Report);
                    break;

                case SidewalkReportID.CrossCounties:
                    CrossCountiesCustomC1ReportDesign(c1Report);
                    break;

            }            
        }

        #endregion
    }
    #endregion
}
