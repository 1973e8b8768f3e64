/*
 * Builds a lookup of asset data types that still have rows left behind by a migration, so callers
 * can tell which migration reports are worth showing. For each of eleven fixed staging tables, it
 * checks that the table exists and holds rows over the global user connection, then maps a display
 * label to its migration report ID.
 */
using System.Collections.Generic;
using DALRINOR.Common.DB;
using static VELVATEC.Roadsoft.TalvaDor.MigrationReportEngine;
using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Road;

namespace VELVATEC.Roadsoft.TalvaDor
{
    internal static class MIUtils
    {
        /// <summary>
        /// Every check uses CoreUtils.GlobalUserInfo.ConnectionInfo, so that connection must be set
        /// up before this is called. Returns an empty dictionary when no table exists or all tables
        /// are empty, never null.
        /// </summary>
        public static Dictionary<string, MigrationReportID> CheckForUnmigratedData()
        {
            // Keys are the human-readable labels and values are the report IDs. Each label is
            // added at most once, so Add never meets a duplicate key here.
            Dictionary<string, MigrationReportID> unmigratedDataTypes = new Dictionary<string, MigrationReportID>();

            // The && short-circuits, so TableHasRows is only queried for a table that TableExists
            // has confirmed. A missing table is skipped rather than queried.
            if (CommonDBUtils.TableExists(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.MIGR_ChangedCulverts") &&
                CommonDBUtils.TableHasRows("dbo.MIGR_ChangedCulverts", CoreUtils.GlobalUserInfo.ConnectionInfo))
                unmigratedDataTypes.Add("Culvert", MigrationReportID.Culvert);

            if (CommonDBUtils.TableExists(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.MIGR_DrivewaysNotMigrated") &&
                CommonDBUtils.TableHasRows("dbo.MIGR_DrivewaysNotMigrated", CoreUtils.GlobalUserInfo.ConnectionInfo))
                unmigratedDataTypes.Add("Driveway", MigrationReportID.Driveway);

            if (CommonDBUtils.TableExists(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.MIGR_GrailsNotMigrated") &&
                CommonDBUtils.TableHasRows("dbo.MIGR_GrailsNotMigrated", CoreUtils.GlobalUserInfo.ConnectionInfo))
                unmigratedDataTypes.Add("Guardrail", MigrationReportID.Guardrail);

            // Linear and point pavement markings get separate entries and report IDs. Each is
            // driven by its own table.
            if (CommonDBUtils.TableExists(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.MIGR_PMARK_LinearNotMigrated") &&
                CommonDBUtils.TableHasRows("dbo.MIGR_PMARK_LinearNotMigrated", CoreUtils.GlobalUserInfo.ConnectionInfo))
                unmigratedDataTypes.Add("Linear PMark", MigrationReportID.LinearMark);

            if (CommonDBUtils.TableExists(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.MIGR_ChangedPtPMarks") &&
                CommonDBUtils.TableHasRows("dbo.MIGR_ChangedPtPMarks", CoreUtils.GlobalUserInfo.ConnectionInfo))
                unmigratedDataTypes.Add("Point PMark", MigrationReportID.PointMark);

            if (CommonDBUtils.TableExists(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.MIGR_ProjectNotMigrated") &&
                CommonDBUtils.TableHasRows("dbo.MIGR_ProjectNotMigrated", CoreUtils.GlobalUserInfo.ConnectionInfo))
                unmigratedDataTypes.Add("Projects", MigrationReportID.Project);

            if (CommonDBUtils.TableExists(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.MIGR_SegmentsNotMigrated") &&
                CommonDBUtils.TableHasRows("dbo.MIGR_SegmentsNotMigrated", CoreUtils.GlobalUserInfo.ConnectionInfo))
                unmigratedDataTypes.Add("Road Segments", MigrationReportID.RoadSegment);

            if (CommonDBUtils.TableExists(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.MIGR_SidewalkNotMigrated") &&
                CommonDBUtils.TableHasRows("dbo.MIGR_SidewalkNotMigrated", CoreUtils.GlobalUserInfo.ConnectionInfo))
                unmigratedDataTypes.Add("Sidewalks", MigrationReportID.Sidewalk);

            if (CommonDBUtils.TableExists(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.MIGR_ChangedSupports") &&
                CommonDBUtils.TableHasRows("dbo.MIGR_ChangedSupports", CoreUtils.GlobalUserInfo.ConnectionInfo))
                unmigratedDataTypes.Add("Sign Supports", MigrationReportID.Sign);

            // Traffic count segments are checked against their own table, separate from the road
            // segments table above. A database can therefore report one kind without the other.
            if (CommonDBUtils.TableExists(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.MIGR_TCOUNTSegmentsNotMigrated") &&
                CommonDBUtils.TableHasRows("dbo.MIGR_TCOUNTSegmentsNotMigrated", CoreUtils.GlobalUserInfo.ConnectionInfo))
                unmigratedDataTypes.Add("Traffic Count Segments", MigrationReportID.TrafficCount);

            if (CommonDBUtils.TableExists(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.MIGR_ChangedTraffSigs") &&
                CommonDBUtils.TableHasRows("dbo.MIGR_ChangedTraffSigs", CoreUtils.GlobalUserInfo.ConnectionInfo))
                unmigratedDataTypes.Add("Traffic Signals", MigrationReportID.TrafficSignal);

            // The result holds only the types whose tables passed both checks. For example, if
            // only the culvert and sidewalk tables have rows, the dictionary has exactly two
            // entries: "Culvert" and "Sidewalks".
            return unmigratedDataTypes;
        }
    }
}
