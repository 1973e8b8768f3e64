/*
 * Builds the SQL used to filter intersections, on top of the shared FilterBuilder. The constructor
 * passes the base the Intersection layer type and the name of the table of filter fields. The base
 * reports which tables and temp tables the current criteria refer to. This class supplies the FROM
 * clause (intersections joined to their feature rows), a DISTINCT select of ID and UID, the joins
 * each referenced table needs, and the temp tables those joins expect.
 * RetrieveRecords_PopulateTempTables fills the temp tables on the same connection before the query
 * runs. Each temp table is created only when it is not already there, so once built it is reused
 * for the rest of that connection's session.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using VELVATEC.Common.DB.DALUtils;
using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.Core.Filter;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Roadsoft.Core;
using DALRINOR.Common.DB.PCL;

namespace VELVATEC.Roadsoft.Intersection
{
    public class IntersectionFilterBuilder : FilterBuilder
    {
        public IntersectionFilterBuilder() : base(RoadsoftLayerType.Intersection, "zlkFILTERFields_Intersection")
        {
        }

        /// <summary>
        /// If the scalar cannot be parsed as an int, TryParse leaves count at 0, and the caption
        /// reads "0 Intersection(s) [unfiltered]". A count of 1250 gives "1250 Intersection(s)
        /// [unfiltered]".
        /// </summary>
        public override string RetrievedRecordsCaptionForNoCriteria
        {
            get
            {
                int count = 0;
                int.TryParse(DAL.Inline.GetScalar(CoreUtils.GlobalUserInfo.ConnectionInfo,
                    "SELECT COUNT(ID) FROM dbo.Intersection WITH (NOLOCK)").ToSafeString(), out count);
                return $"{count} Intersection(s) [unfiltered]";
            }
        }

        /// <summary>
        /// Builds one row per intersection with a roundabout flag. RoundaboutID 0 maps to 0 and any
        /// other value maps to 1, so RoundaboutID 37 stores IsRoundabout = 1.
        /// </summary>
        private void PopulateTempTable_IntRoundabout(global::System.Data.SqlClient.SqlConnection connection)
        {
            if (!CommonDBUtils.TempTableExists(connection, "#intRoundabout"))
            {
                string sql = @"CREATE TABLE #intRoundabout (ID int NOT NULL PRIMARY KEY, IsRoundabout bit NOT NULL)";
                DAL.Inline.ExecuteNonQuery(connection, sql);
                sql = @"INSERT INTO #intRoundabout SELECT ID, CASE RoundaboutID WHEN 0 THEN 0 ELSE 1 END AS IsRoundabout FROM dbo.Intersection";
                DAL.Inline.ExecuteNonQuery(connection, sql);
            }
        }
        /// <summary>
        /// Starts with one row per distinct ID in dbo.FW_Intersection, with both flags at their
        /// default of 0. The first UPDATE sets MIRETrafficControlDiff to 1 when any FW row for that
        /// ID has a TrafficControl value that differs from dbo.Intersection. The second UPDATE does
        /// the same for Geometry. For example, if ID 5 has FW rows with TrafficControl 2 and 3 and
        /// the intersection holds 2, the row with 3 sets the flag. IDs with no matching
        /// dbo.Intersection row keep 0.
        /// </summary>
        private void PopulateTempTable_MIREIntsDiffs(global::System.Data.SqlClient.SqlConnection connection)
        {
            if (!CommonDBUtils.TempTableExists(connection, "#MIREIntsDiffs"))
            {
                string sql = @"CREATE TABLE #MIREIntsDiffs (ID int NOT NULL PRIMARY KEY, MIRETrafficControlDiff tinyint NOT NULL DEFAULT 0, MIREGeometryDiff tinyint NOT NULL DEFAULT 0)";
                DAL.Inline.ExecuteNonQuery(connection, sql);
                sql = @"INSERT INTO #MIREIntsDiffs (ID) SELECT DISTINCT ID FROM dbo.FW_Intersection;

;with jalletecInts AS (SELECT DISTINCT ID, TrafficControl FROM dbo.FW_Intersection)
UPDATE md SET md.MIRETrafficControlDiff=1
FROM #MIREIntsDiffs md INNER JOIN jalletecInts ON md.ID=jalletecInts.ID
	INNER JOIN dbo.Intersection i ON jalletecInts.ID=i.ID
WHERE jalletecInts.TrafficControl!=i.TrafficControl;

;with jalletecInts AS (SELECT DISTINCT ID, Geometry FROM dbo.FW_Intersection)
UPDATE md SET md.MIREGeometryDiff=1
FROM #MIREIntsDiffs md INNER JOIN jalletecInts ON md.ID=jalletecInts.ID
	INNER JOIN dbo.Intersection i ON jalletecInts.ID=i.ID
WHERE jalletecInts.Geometry!=i.Geometry;";
                DAL.Inline.ExecuteNonQuery(connection, sql);
            }
        }

        /// <summary>
        /// Holds every distinct combination of ID, TrafficControl and Geometry found in
        /// dbo.FW_Intersection, so one intersection may appear in more than one row.
        /// </summary>
        private void PopulateTempTable_MDOTMIREInts(global::System.Data.SqlClient.SqlConnection connection)
        {
            if (!CommonDBUtils.TempTableExists(connection, "#mdotmireints"))
            {
                string sql = @"CREATE TABLE #MDOTMIREInts (ID int NOT NULL, MDOTMIRETrafficControl tinyint NOT NULL, MDOTMIREGeometry tinyint NOT NULL, PRIMARY KEY (ID, MDOTMIRETrafficControl, MDOTMIREGeometry))";
                DAL.Inline.ExecuteNonQuery(connection, sql);
                // DISTINCT removes only fully identical rows; two FW rows with one ID but
                // different values are both kept, which the composite key allows.
                sql = @"INSERT INTO #MDOTMIREInts SELECT DISTINCT ID, TrafficControl, Geometry FROM dbo.FW_Intersection";
                DAL.Inline.ExecuteNonQuery(connection, sql);
            }
        }

        /// <summary>
        /// Passes the base a new builder of this same type along with the dbo.Intersection table
        /// name. The using block disposes that builder once the base call returns.
        /// </summary>
        protected override void PopulateTempTable_SavedFilter(global::System.Data.SqlClient.SqlConnection connection, bool equals, List<short> filterIDs)
        {
            using (IntersectionFilterBuilder filter = new IntersectionFilterBuilder())
            {
                base.PopulateTempTable_SavedFilter(connection, equals, filterIDs, filter, "dbo.Intersection");
            }
        }

        /// <summary>
        /// The inner join to the feature table limits results to intersections that have a feature
        /// row, which supplies the shp.ID and shp.UID selected below.
        /// </summary>
        protected override string RetrieveRecords_BuildFromStatement()
        {
            return "FROM dbo.Intersection WITH (NOLOCK) INNER JOIN RSUser.TTK_Intersection_FEA shp WITH (NOLOCK) ON dbo.Intersection.ID=shp.ID";
        }

        /// <summary>
        /// Adds one join per table the criteria refer to. Each case checks the clause text before
        /// appending, so dbo.FW_Intersection and dbo.ROAD_Segment are joined only once, however
        /// many criteria tables need them. For example, criteria on ROAD_Traffic and zlkFW_FIPS
        /// give FW_Intersection, then ROAD_Segment, then the ROAD_Traffic left join, and then only
        /// the FIPS join, because the first two are already present. The base's join clause is
        /// appended last.
        /// </summary>
        protected override string RetrieveRecords_BuildJoinClause()
        {
            string joinClause = "";

            foreach (var table in ListCriteriaTables())
            {
                switch (table.ToLower())
                {
                    case "fw_fwsegmst":
                        if (!joinClause.Contains(" INNER JOIN dbo.FW_Intersection"))
                        {
                            joinClause += " INNER JOIN dbo.FW_Intersection WITH (NOLOCK) ON dbo.Intersection.ID=dbo.FW_Intersection.ID ";
                        }
                        if (!joinClause.Contains(" INNER JOIN dbo.FW_FWSegMst"))
                        {
                            // The segment is matched by route number, with the intersection's MP
                            // inside the segment's Bmp to Emp range, ends included.
                            joinClause += " INNER JOIN dbo.FW_FWSegMst WITH (NOLOCK) ON dbo.FW_Intersection.PRNo=dbo.FW_FWSegMst.PrNo AND dbo.FW_Intersection.MP BETWEEN dbo.FW_FWSegMst.Bmp AND dbo.FW_FWSegMst.Emp ";
                        }
                        break;
                    case "fw_fwsegirrdata":
                        if (!joinClause.Contains(" INNER JOIN dbo.FW_Intersection "))
                        {
                            joinClause += " INNER JOIN dbo.FW_Intersection WITH (NOLOCK) ON dbo.Intersection.ID=dbo.FW_Intersection.ID ";
                        }
                        if (!joinClause.Contains(" INNER JOIN dbo.ROAD_Segment"))
                        {
                            joinClause += " INNER JOIN dbo.ROAD_Segment WITH (NOLOCK) ON dbo.FW_Intersection.PRNo=dbo.ROAD_Segment.PRNo AND dbo.FW_Intersection.MP>=dbo.ROAD_Segment.BMP AND dbo.FW_Intersection.MP<=dbo.ROAD_Segment.EMP ";
                        }
                        // Unlike the joins above, this one has no Contains check. It is appended
                        // each time this table name comes up.
                        joinClause += "  INNER JOIN dbo.FW_FWSegIRRData WITH (NOLOCK) ON dbo.ROAD_Segment.FWSegID=dbo.FW_FWSegIRRData.FWSegID ";
                        break;
                    case "road_traffic":
                        if (!joinClause.Contains(" INNER JOIN dbo.FW_Intersection"))
                        {
                            joinClause += " INNER JOIN dbo.FW_Intersection WITH (NOLOCK) ON dbo.Intersection.ID=dbo.FW_Intersection.ID ";
                        }
                        if (!joinClause.Contains(" INNER JOIN dbo.ROAD_Segment "))
                        {
                            joinClause += " INNER JOIN dbo.ROAD_Segment WITH (NOLOCK) ON dbo.FW_Intersection.PRNo=dbo.ROAD_Segment.PRNo AND dbo.FW_Intersection.MP>=dbo.ROAD_Segment.BMP AND dbo.FW_Intersection.MP<=dbo.ROAD_Segment.EMP ";
                        }
                        // A LEFT join, so intersections whose segment has no traffic row are kept,
                        // with NULL traffic columns.
                        joinClause += " LEFT JOIN dbo.ROAD_Traffic WITH (NOLOCK) ON dbo.ROAD_Segment.ID=dbo.ROAD_Traffic.SegmentID ";
                        break;
                    case "zlkfw_fips":
                        if (!joinClause.Contains(" INNER JOIN dbo.FW_Intersection"))
                        {
                            joinClause += " INNER JOIN dbo.FW_Intersection WITH (NOLOCK) ON dbo.Intersection.ID=dbo.FW_Intersection.ID ";
                        }
                        if (!joinClause.Contains(" INNER JOIN dbo.ROAD_Segment"))
                        {
                            joinClause += " INNER JOIN dbo.ROAD_Segment WITH (NOLOCK) ON dbo.FW_Intersection.PRNo=dbo.ROAD_Segment.PRNo AND dbo.FW_Intersection.MP>=dbo.ROAD_Segment.BMP AND dbo.FW_Intersection.MP<=dbo.ROAD_Segment.EMP ";
                        }
                        joinClause += " INNER JOIN zlkFW_FIPS WITH (NOLOCK) ON ROAD_Segment.CityTwp=zlkFW_FIPS.FIPSCODE ";
                        break;
                    case "#savedfilter":
                        if (!joinClause.Contains(" LEFT JOIN #SavedFilter"))
                        {
                            // A LEFT join keeps intersections that are not in the saved filter's
                            // ID list as well as those that are.
                            joinClause += " LEFT JOIN #SavedFilter ON dbo.Intersection.ID=#SavedFilter.ID";
                        }
                        break;
                    case "#introundabout":
                        if (!joinClause.Contains(" INNER JOIN #intRoundabout"))
                        {
                            joinClause += " INNER JOIN #intRoundabout ON dbo.Intersection.ID=#intRoundabout.ID";
                        }
                        break;
                    case "#mdotmireints":
                        if (!joinClause.Contains(" INNER JOIN #mdotmireints"))
                        {
                            joinClause += " INNER JOIN #mdotmireints ON dbo.Intersection.ID=#mdotmireints.ID";
                        }
                        break;
                    case "#mireintsdiffs":
                        if (!joinClause.Contains(" INNER JOIN #mireintsdiffs"))
                        {
                            joinClause += " INNER JOIN #mireintsdiffs ON dbo.Intersection.ID=#mireintsdiffs.ID";
                        }
                        break;
                    // The position of default among the cases makes no difference; it still
                    // catches only names that no other case matches. Names other than road_segment
                    // and the base's RoadFilterTempTables reach continue and add no join.
                    default:
                        if (!table.EqualsIgnoreCase("road_segment") && !RoadFilterTempTables.Contains(table.ToLower()))
                        {
                            continue;
                        }
                        if (!joinClause.Contains(" INNER JOIN dbo.FW_Intersection"))
                        {
                            joinClause += " INNER JOIN dbo.FW_Intersection WITH (NOLOCK) ON dbo.Intersection.ID=dbo.FW_Intersection.ID ";
                        }
                        if (!joinClause.Contains(" INNER JOIN dbo.ROAD_Segment"))
                        {
                            joinClause += " INNER JOIN dbo.ROAD_Segment WITH (NOLOCK) ON dbo.FW_Intersection.PRNo=dbo.ROAD_Segment.PRNo AND dbo.FW_Intersection.MP BETWEEN dbo.ROAD_Segment.BMP AND dbo.ROAD_Segment.EMP ";
                        }
                        break;
                    case "intersection_hasdocattachments_view":
                        if (!joinClause.Contains(" INNER JOIN dbo.Intersection_HasDocAttachments_VIEW"))
                        {
                            joinClause += " INNER JOIN dbo.Intersection_HasDocAttachments_VIEW WITH (NOLOCK) ON dbo.Intersection.ID=dbo.Intersection_HasDocAttachments_VIEW.IntersectionID ";
                        }
                        break;
                    // Nothing is added, because dbo.Intersection is already in the FROM clause.
                    case "intersection":
                        break;
                }
            }
            return joinClause + base.RetrieveRecords_BuildJoinClause();
        }

        protected override string RetrieveRecords_BuildSelectStatement()
        {
            // DISTINCT collapses the repeated rows that the one-to-many joins, such as several
            // FW_Intersection rows for one ID, can produce.
            return "SELECT DISTINCT shp.ID, shp.UID ";
        }

        /// <summary>
        /// The base temp tables are populated first. Then only the intersection temp tables that
        /// the criteria refer to are created, and other names are ignored.
        /// </summary>
        protected override void RetrieveRecords_PopulateTempTables(global::System.Data.SqlClient.SqlConnection connection)
        {
            base.RetrieveRecords_PopulateTempTables(connection);
            foreach (var table in ListCriteriaTempTables())
            {
                switch (table.ToLower())
                {
                    case "#introundabout":
                        PopulateTempTable_IntRoundabout(connection);
                        break;
                    case "#mdotmireints":
                        PopulateTempTable_MDOTMIREInts(connection);
                        break;
                    case "#mireintsdiffs":
                        PopulateTempTable_MIREIntsDiffs(connection);
                        break;
                }
            }
        }
    }
}
