/*
 * Supplies the traffic-count-station parts of a SQL record query to the FilterBuilder base: a
 * caption giving the unfiltered station count, a FROM clause over TCOUNT_Station joined to the shp
 * feature table, a distinct ID/UID select, and joins derived from the tables the current criteria
 * name. Saved filters are resolved through a separate builder of this same type that shares this
 * builder's CustomFieldsDBSet. Custom lookup criteria need CustomFieldsDBSet to be set before the
 * join clause is built.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.CustomFields;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Entity.Storage;
using DALRINOR.Roadsoft.Shared.PCL;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Core.Filter;

namespace VELVATEC.Roadsoft.TrafficCount
{
    public class TrafficCountFilterBuilder : FilterBuilder
    {
        /// <summary>
        /// Binds the base builder to the traffic count layer and to the table that lists its
        /// filterable fields.
        /// </summary>
        public TrafficCountFilterBuilder()
            : base(RoadsoftLayerType.TrafficCount, "zlkFILTERFields_TrafficCount")
        {
        }

        public override string RetrievedRecordsCaptionForNoCriteria
        {
            get
            {
                int count = 0;
                // If the scalar cannot be parsed as an integer, TryParse leaves count at 0, so the
                // caption then reports 0 stations.
                int.TryParse(DALUtils.Inline.GetScalar(CoreUtils.GlobalUserInfo.ConnectionInfo, "SELECT COUNT(ID) FROM dbo.TCOUNT_Station WITH (NOLOCK)").ToSafeString(), out count);
                return string.Format("{0} Traffic Count Station(s) [unfiltered]", count);
            }
        }

        protected override void PopulateTempTable_SavedFilter(SqlConnection connection, bool equals, List<short> filterIDs)
        {
            // The nested builder is disposed when the base call returns; it gets this builder's
            // CustomFieldsDBSet so that custom-field criteria in saved filters resolve the same
            // way.
            using (TrafficCountFilterBuilder fb = new TrafficCountFilterBuilder())
            {
                fb.CustomFieldsDBSet = this.CustomFieldsDBSet;
                base.PopulateTempTable_SavedFilter(connection, equals, filterIDs, fb, "dbo.TCOUNT_Station");
            }
        }

        protected override string RetrieveRecords_BuildFromStatement()
        {
            // The shp alias defined here is the one the SELECT statement reads ID and UID from.
            return "FROM dbo.TCOUNT_Station WITH (NOLOCK) INNER JOIN RSUser.TTK_TrafficCount_FEA shp WITH (NOLOCK) ON dbo.TCOUNT_Station.ID=shp.ID";
        }

        protected override string RetrieveRecords_BuildJoinClause()
        {
            string joinClause = string.Empty;

            // Table names are lowercased before matching, so the cases match criteria tables
            // regardless of how their names are capitalised.
            foreach (string table in this.ListCriteriaTables())
            {
                switch (table.ToLower())
                {
                    case "fw_fwsegmst":
                        // The Contains guard keeps a table from being joined twice when several
                        // criteria reference it.
                        if (!joinClause.Contains(" INNER JOIN dbo.FW_FWSegMst "))
                        {
                            joinClause += " INNER JOIN dbo.FW_FWSegMst WITH (NOLOCK) ON dbo.TCOUNT_Station.FWSegID=dbo.FW_FWSegMst.ID ";
                        }
                        break;
                    case "fw_fwsegirrdata":
                        joinClause += " INNER JOIN dbo.FW_FWSegIRRData WITH (NOLOCK) on dbo.TCOUNT_Station.FWSegID=dbo.FW_FWSegIRRData.FWSegID";
                        break;
                    case "road_traffic":
                        // Stations are matched to a road segment by milepost, so a station at MP
                        // 2.5 joins the segment spanning BMP 2.0 to EMP 3.0; the LEFT JOIN that
                        // follows keeps segments that have no traffic rows.
                        if (!joinClause.Contains(" INNER JOIN dbo.ROAD_Segment "))
                        {
                            joinClause += " INNER JOIN dbo.ROAD_Segment WITH (NOLOCK) ON dbo.TCOUNT_Station.FWSegID=dbo.ROAD_Segment.FWSegID AND dbo.TCOUNT_Station.MP>=dbo.ROAD_Segment.BMP AND dbo.TCOUNT_Station.MP<=dbo.ROAD_Segment.EMP ";
                        }
                        joinClause += " LEFT JOIN dbo.ROAD_Traffic WITH (NOLOCK) ON dbo.ROAD_Segment.ID=dbo.ROAD_Traffic.SegmentID ";
                        break;
                    case "zlkfw_fips":
                        // The segment join is shared with the road_traffic and road_segment paths;
                        // whichever path adds it first wins, and the guard skips it afterwards.
                        if (!joinClause.Contains(" INNER JOIN dbo.ROAD_Segment "))
                        {
                            joinClause += " INNER JOIN dbo.ROAD_Segment WITH (NOLOCK) ON dbo.TCOUNT_Station.FWSegID=dbo.ROAD_Segment.FWSegID AND dbo.TCOUNT_Station.MP>=dbo.ROAD_Segment.BMP AND dbo.TCOUNT_Station.MP<=dbo.ROAD_Segment.EMP ";
                        }
                        joinClause += " INNER JOIN zlkFW_FIPS WITH (NOLOCK) ON ROAD_Segment.CityTwp=zlkFW_FIPS.FIPSCODE ";
                        break;
                    case "#savedfilter":
                        // Limits results to station IDs held in the #SavedFilter temp table.
                        joinClause += " INNER JOIN #SavedFilter ON dbo.TCOUNT_Station.ID=#SavedFilter.ID";
                        break;
                    case "tcount_laststncountcalcs_view":
                        if (!joinClause.Contains(" INNER JOIN dbo.TCOUNT_LastStnCountCalcs_VIEW "))
                        {
                            joinClause += " INNER JOIN dbo.TCOUNT_LastStnCountCalcs_VIEW WITH (NOLOCK) ON dbo.TCOUNT_Station.ID=dbo.TCOUNT_LastStnCountCalcs_VIEW.ID ";
                        }
                        break;
                    case "tcount_stationcustomfields":
                        if (!joinClause.Contains(" INNER JOIN dbo.TCOUNT_StationCustomFields "))
                        {
                            joinClause += " INNER JOIN dbo.TCOUNT_StationCustomFields ON dbo.TCOUNT_Station.ID=dbo.TCOUNT_StationCustomFields.ID ";
                        }
                        break;
                    // TCOUNT_Station is already in the FROM clause, so it needs no join.
                    case "tcount_station":
                        break;
                    default:
                        // BETWEEN is inclusive, so this matches the same stations as the >= and <=
                        // form used above.
                        if (table.EqualsIgnoreCase("road_segment") || RoadFilterTempTables.Contains(table.ToLower()))
                        {
                            if (!joinClause.Contains(" INNER JOIN dbo.ROAD_Segment "))
                            {
                                joinClause += " INNER JOIN dbo.ROAD_Segment WITH (NOLOCK) ON dbo.TCOUNT_Station.FWSegID=dbo.ROAD_Segment.FWSegID AND dbo.TCOUNT_Station.MP BETWEEN dbo.ROAD_Segment.BMP AND dbo.ROAD_Segment.EMP ";
                            }
                        }
                        else if (!table.ToLower().Contains("tcount_stationcustomfields_lk"))
                        {
                            // Any other table is assumed to carry a StationID column; for example,
                            // a table named TCOUNT_Count yields "INNER JOIN dbo.TCOUNT_Count WITH
                            // (NOLOCK) ON dbo.TCOUNT_Station.ID=dbo.TCOUNT_Count.StationID".
                            if (!joinClause.Contains(" INNER JOIN dbo." + table + " "))
                            {
                                joinClause += " INNER JOIN dbo." + table + " WITH (NOLOCK) ON dbo.TCOUNT_Station.ID=dbo." + table + ".StationID ";
                            }
                        }
                        break;
                }

                // Custom lookup tables are joined through the station custom-fields row, which is
                // added first when it is missing.
                if (table.ToLower().Contains("tcount_stationcustomfields_lk"))
                {
                    if (!joinClause.ToLower().Contains("inner join dbo.tcount_stationcustomfields on"))
                    {
                        joinClause += " INNER JOIN dbo.TCOUNT_StationCustomFields ON dbo.TCOUNT_Station.ID=dbo.TCOUNT_StationCustomFields.ID ";
                    }
                    // First throws InvalidOperationException when no custom lookup column name
                    // appears in the table name.
                    ICustomColumn key = CustomFieldsDBSet.CustomLookupFields.Keys.First(cc => table.ToLower().Contains(cc.Name.ToLower()));
                    TableAttribute lkttable = ((EntityDBInitializer)CustomFieldsDBSet.LookupInitializer(key)).Table;
                    joinClause += " INNER JOIN " + lkttable.Schema + "." + lkttable.Name + " ON " + lkttable.Schema + "." + lkttable.Name + ".ID=dbo.TCOUNT_StationCustomFields." + key.Name + " ";
                }
            }

            // The base class's joins are appended after all station-specific joins.
            joinClause += base.RetrieveRecords_BuildJoinClause();

            return joinClause;
        }

        protected override string RetrieveRecords_BuildSelectStatement()
        {
            // DISTINCT collapses the duplicate station rows that joins to one-to-many tables can
            // produce.
            return "SELECT DISTINCT shp.ID, shp.UID ";
        }

        protected override void RetrieveRecords_PopulateTempTables(SqlConnection connection)
        {
            // Adds nothing beyond the base behaviour.
            base.RetrieveRecords_PopulateTempTables(connection);
        }
    }
}
