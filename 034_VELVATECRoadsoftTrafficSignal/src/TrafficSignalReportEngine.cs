/*
 * Builds the data behind traffic signal reports by running stored procedures and storing the
 * result in the base engine's ReportDataSet. Report IDs arrive as strings and are parsed
 * case-insensitively into a private enum that picks the procedure. Each generator returns true
 * only when the first table exists and has at least one row. Work order printing first fills a
 * temporary table with the chosen work order's signals, then runs a shared procedure on that same
 * connection. SubreportDataSourceIndexes maps subreport names to table positions in the returned
 * data set for the current report.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Entity.Storage.TSQL;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Core.Reports;
using VisualHint.SmartPropertyGrid;
using VELVATEC.Common.DB.DALUtils;

namespace VELVATEC.Roadsoft.TrafficSignal
{
    public class TrafficSignalReportEngine : ReportEngine
    {
        /// <summary>
        /// Agency is the zero value, so an ID string that fails to parse ends up as Agency wherever
        /// the result of TryParse is not checked.
        /// </summary>
        private enum TrafficSignalReportID
        {
            Agency,
            CommCabinet,
            Inspection,
            Inv,
            PrintScreen,
            SignalWorkOrder
        }

        private Dictionary<string, string> _ReportGrouping;

        public override string ReportFilenameWithoutExtension =>
            "TrafficSignal";

        public TrafficSignalReportEngine(ReportEngineSettings reportFormSettings)
            : base(RoadsoftLayerType.TrafficSignal, reportFormSettings)
        {
            _ReportGrouping = new Dictionary<string, string>();
        }

        public bool GeneratePrintScreenData(int locationID)
        {
            // The location ID is passed to the procedure as the @LocationID parameter, using the
            // global connection info.
            base.ReportDataSet = Procs.GetDataSet(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.SIGNALRPT_PrintScreen", (byte)4, (object)"@LocationID", (object)locationID);
            // A null data set, a data set with no tables, or an empty first table all yield false.
            if ((base.ReportDataSet != null) && (base.ReportDataSet.Tables.Count > 0))
                return (base.ReportDataSet.Tables[0].Rows.Count > 0);

            return false;
        }

        public bool GenerateWorkOrderData(int workOrderID)
        {
            // A dedicated connection is used because a #-prefixed temporary table exists only in
            // the session that created it, and the procedure below must run in that same session.
            using (SqlConnection connection = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
            {
                connection.Open();

                // Drops any leftover #SelectedWorkOrders table on this connection so the CREATE
                // TABLE that follows does not fail.
                _ = Inline.ExecuteNonQuery(connection, "if (SELECT OBJECT_ID('tempdb..#SelectedWorkOrders') ) is not null drop table #SelectedWorkOrders");
                string query = "CREATE TABLE #SelectedWorkOrders (WorkOrderID int, AssetID int, SubAssID int) ";
                _ = Inline.ExecuteNonQuery(connection, query);
                // Copies each SIGNAL_WOSignal row for the work order, mapping WOItemID, LocationID
                // and SignalID into the temp table's three columns; the ID is passed as a
                // parameter.
                query = "INSERT INTO #SelectedWorkOrders (WorkOrderID, AssetID, SubAssID) SELECT WOItemID, LocationID, SignalID FROM SIGNAL_WOSignal WHERE WOItemID=@WorkOrderID ";
                _ = Inline.ExecuteNonQuery(connection, query, "@WorkOrderID", workOrderID);

                // Both procedure arguments are the traffic signal layer name as a string.
                object[] args = new string[] { RoadsoftLayerType.TrafficSignal.ToString(), RoadsoftLayerType.TrafficSignal.ToString() };
                // Runs on the same open connection after the temp table is filled, so the table is
                // still in scope for it.
                base.ReportDataSet = Procs.GetDataSet(connection, "WorkOrderControl_PrintFull", (byte)3, args);
                if ((base.ReportDataSet != null) && (base.ReportDataSet.Tables.Count > 0))
                    return (base.ReportDataSet.Tables[0].Rows.Count > 0);

                return false;
            }
        }

        protected override bool GenerateReportDataSet(string reportID, SqlConnection connection, bool isFiltered)
        {
            // The TryParse result is ignored. An unrecognised ID leaves result as Agency, and
            // PrintScreen or SignalWorkOrder match no case, so for those ReportDataSet keeps
            // whatever it held before the row check.
            Enum.TryParse<TrafficSignalReportID>(reportID, true, out TrafficSignalReportID result);
            switch (result)
            {
                case TrafficSignalReportID.Inv:
                    GenerateReportDataSet_Inv(connection, isFiltered);
                    break;
                case TrafficSignalReportID.Agency:
                    GenerateReportDataSet_Agency(connection, isFiltered);
                    break;
                case TrafficSignalReportID.CommCabinet:
                    GenerateReportDataSet_CommCabinet(connection, isFiltered);
                    break;
                case TrafficSignalReportID.Inspection:
                    GenerateReportDataSet_Inspection(connection, isFiltered);
                    break;
            }
            // The same row check as the public generators: true only when table 0 has rows.
            if ((base.ReportDataSet != null) && (base.ReportDataSet.Tables.Count > 0))
                return (base.ReportDataSet.Tables[0].Rows.Count > 0);

            return false;
        }

        private void GenerateReportDataSet_Inv(SqlConnection connection, bool isFiltered)
        {
            base.ReportDataSet = Procs.GetDataSet(connection, "dbo.SIGNALRPT_Inv", 2, "@IsFiltered", isFiltered);
        }

        private void GenerateReportDataSet_Agency(SqlConnection connection, bool isFiltered)
        {
            base.ReportDataSet = Procs.GetDataSet(connection, "dbo.SIGNALRPT_Agency", 1, "@IsFiltered", isFiltered);
        }

        private void GenerateReportDataSet_CommCabinet(SqlConnection connection, bool isFiltered)
        {
            base.ReportDataSet = Procs.GetDataSet(connection, "dbo.SIGNALRPT_CommunicationCabinet", 1, "@IsFiltered", isFiltered);
        }

        private void GenerateReportDataSet_Inspection(SqlConnection connection, bool isFiltered)
        {
            base.ReportDataSet = Procs.GetDataSet(connection, "dbo.SIGNALRPT_Inspection", 2, "@IsFiltered", isFiltered);
        }

        public override void SetupReportOptions(ReportInfo reportInfo, PropertyGrid propertyGrid, PropertyEnumerator rootEnum)
        {
            if(!Enum.TryParse<TrafficSignalReportID>(reportInfo.ID, true, out TrafficSignalReportID result))
                return;
        }

        public override Dictionary<string, byte> SubreportDataSourceIndexes
        {
            get
            {
                // A new dictionary is built on every read; reports not listed below get an empty
                // map.
                Dictionary<string, byte> result = new Dictionary<string, byte>();
                // Parsed the same way as in report generation; an unknown ID falls back to Agency,
                // which gets no subreport entries.
                _ = Enum.TryParse<TrafficSignalReportID>(base.Options.ReportID, true, out TrafficSignalReportID reportID);
                switch (reportID)
                {
                    // Inspection and Inv share one subreport fed from table 1, while table 0 is
                    // the table the generators check for rows.
                    case TrafficSignalReportID.Inspection:
                    case TrafficSignalReportID.Inv:
                        result.Add("SubParticipation", 1);
                        break;
                    // Print-screen subreports read tables 1 and 2 of the data set filled by
                    // GeneratePrintScreenData.
                    case TrafficSignalReportID.PrintScreen:
                        result.Add("SubInventory", 1);
                        result.Add("SubCommCab", 2);
                        break;
                    // Work order subreports read tables 1 and 2 of the data set returned by the
                    // work order procedure.
                    case TrafficSignalReportID.SignalWorkOrder:
                        result.Add("subLocationDetails", 1);
                        result.Add("subSignalDetails", 2);
                        break;
                }
                return result;
            }
        }
    }
}
