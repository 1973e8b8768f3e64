/*
 * Builds migration reports on top of ReportEngine. The constructor loads the available reports
 * from the zlkREPORTS_Migration lookup table into ReportInfoList, ordered by name.
 * GenerateReportDataSet turns a report ID string into a MigrationReportID member and runs the one
 * stored procedure for that member. That procedure's DataSet becomes ReportDataSet, and the report
 * counts as generated only if its first table has rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Core.Reports;

using VisualHint.SmartPropertyGrid;

using DALRINOR.Roadsoft.Shared.PCL;

namespace VELVATEC.Roadsoft.TalvaDor {
    /// <summary>
    /// Report engine to generate migration reports
    /// </summary>
    internal class MigrationReportEngine : ReportEngine {
        /// <summary>
        /// Report IDs are parsed with ignoreCase, so a lookup ID such as "roadsegment" still
        /// selects RoadSegment.
        /// </summary>
        public enum MigrationReportID {
            Culvert,
            Driveway,
            Guardrail,
            LinearMark,
            PointMark,
            Project,
            RoadSegment,
            Sidewalk,
            Sign,
            TrafficCount,
            TrafficSignal
        }

        public override string ReportFilenameWithoutExtension => "Migration";

        public MigrationReportEngine(ReportEngineSettings reportFormSettings)
            : base(RoadsoftLayerType.Unknown, reportFormSettings) {
            // Starts an empty list, then adds one ReportInfo per lookup row, in the order the
            // query sorts them by Name.
            ReportInfoList = new List<ReportInfo>();
            // NOLOCK reads without taking shared locks, so uncommitted lookup rows can appear.
            // Heading, SubHeading and Footer are returned as empty-string constants.
            string sql = @"SELECT ID, Name, Description, DisplayGroup, AllowFilter, WarnNoFilter, '' AS Heading, '' AS SubHeading, '' AS Footer 
FROM dbo.zlkREPORTS_Migration WITH (NOLOCK) 
ORDER BY Name";
            // The using disposes the DataTable once every ReportInfo has been built from its rows.
            using (DataTable reportsInfo = DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, sql)) {
                foreach (DataRow row in reportsInfo.Rows) {
                    ReportInfo info = ReportInfo.LoadDataFromRow(row, RoadsoftLayerType.Unknown);
                    ReportInfoList.Add(info);
                }
            }
        }

        /// <summary>
        /// Generate the report based on the current report type, filters
        /// </summary>
        /// <param name="reportID"></param>
        /// <param name="connection"></param>
        /// <param name="isFiltered"></param>
        /// <returns></returns>
        protected override bool GenerateReportDataSet(string reportID, SqlConnection connection,
            bool isFiltered) {
            // If reportID names no member, TryParse leaves reportType at 0, which is Culvert, so
            // the culvert procedure runs. A numeric string such as "42" parses to 42, matches no
            // case, and leaves ReportDataSet as it was.
            _ = Enum.TryParse(reportID, true, out MigrationReportID reportType);
            switch (reportType) {
                case MigrationReportID.Culvert:
                    GenerateReportDataSet_Culvert(connection);
                    break;
                case MigrationReportID.Driveway:
                    GenerateReportDataSet_Driveway(connection);
                    break;
                case MigrationReportID.Guardrail:
                    GenerateReportDataSet_Guardrail(connection);
                    break;
                case MigrationReportID.LinearMark:
                    GenerateReportDataSet_LinearMark(connection);
                    break;
                case MigrationReportID.PointMark:
                    GenerateReportDataSet_PointMark(connection);
                    break;
                case MigrationReportID.Project:
                    GenerateReportDataSet_Project(connection);
                    break;
                case MigrationReportID.RoadSegment:
                    GenerateReportDataSet_RoadSegment(connection);
                    break;
                case MigrationReportID.Sidewalk:
                    GenerateReportDataSet_Sidewalk(connection);
                    break;
                case MigrationReportID.Sign:
                    GenerateReportDataSet_Sign(connection);
                    break;
                case MigrationReportID.TrafficCount:
                    GenerateReportDataSet_TrafficCount(connection);
                    break;
                case MigrationReportID.TrafficSignal:
                    GenerateReportDataSet_TrafficSignal(connection);
                    break;
            }
            //Return Success/Fail. We have a table and it has at least one row.
            return ReportDataSet != null && ReportDataSet.Tables.Count > 0 && ReportDataSet.Tables[0].Rows.Count > 0;
        }

        #region Generate Report Data Set

        private void GenerateReportDataSet_Culvert(SqlConnection connection) {
            string spName = "dbo.CULVERTRPT_MigrCulvert";
            // Every generator below follows this pattern: the procedure's DataSet replaces
            // ReportDataSet, and the success check then reads that set's first table.
            ReportDataSet = DALUtils.Procs.GetDataSet(connection, spName, 1);
        }

        private void GenerateReportDataSet_Driveway(SqlConnection connection) {
            string spName = "dbo.DRIVEWAYRPT_NotMigr";
            ReportDataSet = DALUtils.Procs.GetDataSet(connection, spName, 1);
        }

        private void GenerateReportDataSet_Guardrail(SqlConnection connection) {
            string spName = "dbo.GRAILRPT_NotMigr";
            ReportDataSet = DALUtils.Procs.GetDataSet(connection, spName, 1);
        }

        private void GenerateReportDataSet_LinearMark(SqlConnection connection) {
            string spName = "dbo.PMarkLRPT_Migration";
            ReportDataSet = DALUtils.Procs.GetDataSet(connection, spName, 1);
        }

        private void GenerateReportDataSet_PointMark(SqlConnection connection) {
            string spName = "dbo.PMarkPointRPT_Migration";
            ReportDataSet = DALUtils.Procs.GetDataSet(connection, spName, 1);
        }

        private void GenerateReportDataSet_Project(SqlConnection connection) {
            string spName = "dbo.ROADRPT_MigrProj";
            ReportDataSet = DALUtils.Procs.GetDataSet(connection, spName, 1);
        }

        private void GenerateReportDataSet_RoadSegment(SqlConnection connection) {
            string spName = "dbo.ROADRPT_MigrSegment";
            ReportDataSet = DALUtils.Procs.GetDataSet(connection, spName, 1);
        }

        private void GenerateReportDataSet_Sidewalk(SqlConnection connection) {
            string spName = "dbo.SIDEWALKRPT_Migration";
            ReportDataSet = DALUtils.Procs.GetDataSet(connection, spName, 1);
        }

        private void GenerateReportDataSet_Sign(SqlConnection connection) {
            string spName = "dbo.SIGNRPT_MigrSign";
            ReportDataSet = DALUtils.Procs.GetDataSet(connection, spName, 1);
        }

        private void GenerateReportDataSet_TrafficCount(SqlConnection connection) {
            string spName = "dbo.ROADRPT_MigrTCOUNT";
            ReportDataSet = DALUtils.Procs.GetDataSet(connection, spName, 1);
        }

        private void GenerateReportDataSet_TrafficSignal(SqlConnection connection) {
            string spName = "dbo.SIGNALRPT_MigrTrafficSignal";
            ReportDataSet = DALUtils.Procs.GetDataSet(connection, spName, 1);
        }
        #endregion

        /// <summary>
        /// Leaves the property grid unchanged, so migration reports add no option entries.
        /// </summary>
        public override void SetupReportOptions(ReportInfo reportInfo,
            PropertyGrid propertyGrid, PropertyEnumerator rootEnum) {
        }
    }
}
