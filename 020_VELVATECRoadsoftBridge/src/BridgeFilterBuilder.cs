/*
 * Builds the SQL that retrieves bridge records for a filter, on top of the shared FilterBuilder
 * base. The base calls the overrides here for the SELECT, FROM and JOIN parts, for temp-table
 * setup and for the result caption. The join list comes from the tables named in the current
 * criteria; each table is joined once, and the road segment join is shared by every criterion that
 * needs it. Before the query runs, the #RALLANEXProj temp table is filled when the criteria use
 * it. Captions count distinct structure numbers rather than returned rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Common.DB;
using VELVATEC.Common.DB.Filter;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Core.Filter;

namespace VELVATEC.Roadsoft.Bridge
{
    public class BridgeFilterBuilder : FilterBuilder
    {
        #region Constructor
        /// <summary>
        /// Passes the Bridge layer type and the lookup table of filterable bridge fields to the
        /// base.
        /// </summary>
        public BridgeFilterBuilder()
            : base(RoadsoftLayerType.Bridge, "zlkFILTERFields_Bridge")
        {

        }
        #endregion

        #region Properties
        #endregion

        #region Public Methods

        public override string RetrievedRecordsCaptionForNoCriteria
        {
            get
            {
                int recordCount = 0;
                // Runs a query on every read. Counting distinct STRU means a structure with
                // several rows in dbo.Bridge counts once. If the scalar can't be parsed, TryParse
                // leaves recordCount at 0 and the caption reads "0 Bridge(s) [unfiltered]".
                int.TryParse(DALUtils.Inline.GetScalar(VELVATEC.Roadsoft.Core.CoreUtils.GlobalUserInfo.ConnectionInfo, "SELECT COUNT(DISTINCT STRU) FROM dbo.Bridge WITH (NOLOCK)", null).ToSafeString(), out recordCount);
                return string.Format("{0} Bridge(s) [unfiltered]", recordCount);
            }
        }
        #endregion

        /// <summary>
        /// Ensures the temp table for RALLANEXProj is populated.
        /// </summary>
        /// <param name="connection"></param>
        private void PopulateTempTable_RALLANEXProj(SqlConnection connection)
        {
            // A # temp table is visible only to its own session, so this check is per connection;
            // when the table already exists, it is neither rebuilt nor reloaded.
            if (!CommonDBUtils.TempTableExists(connection, "#RALLANEXProj"))
            {
                string sqlQuery = "CREATE TABLE #RALLANEXProj (StructureNumber INTEGER NOT NULL, MaintenanceDate smalldatetime not null, RALLANEXProjClass tinyint NULL)";
                DALUtils.Inline.ExecuteNonQuery(connection, sqlQuery);

                // Adds one row per maintenance record whose treatment type maps to a project
                // class. The inner joins drop records that have no matching lookup code.
                sqlQuery = @"INSERT INTO #RALLANEXProj 
SELECT m.StructureNumber, m.MaintenanceDate, zClass.Code
FROM dbo.Bridge_Maintenance m INNER JOIN dbo.zlkBRIDGE_RALLANEXTreatType zTreat ON m.RALLANEXTreatType=zTreat.Code
	INNER JOIN dbo.zlkBRIDGE_RALLANEXProjClass zClass ON zTreat.ProjClassCode=zClass.Code";
                DALUtils.Inline.ExecuteNonQuery(connection, sqlQuery);
            }
        }

        protected override void PopulateTempTable_SavedFilter(SqlConnection connection, bool equals, List<short> filterIDs)
        {
            // Hands a fresh builder to the base helper and disposes of it when the helper returns.
            using (BridgeFilterBuilder filterBuilder = new BridgeFilterBuilder())
            {
                PopulateTempTable_SavedFilter(connection, equals, filterIDs, filterBuilder, "dbo.Bridge");
            }
        }

        protected override string RetrieveRecords_BuildFromStatement()
        {
            // The alias shp is the one the SELECT statement reads ID and UID from.
            return "FROM dbo.Bridge WITH (NOLOCK) INNER JOIN RSUser.TTK_Bridge_FEA shp WITH (NOLOCK) ON dbo.Bridge.ID=shp.ID";
        }

        protected override string RetrieveRecords_BuildJoinClause()
        {
            string joinClause = string.Empty;
            List<string> criteriaTables = this.ListCriteriaTables();
            foreach (string tableName in criteriaTables)
            {
                // Before appending, each case checks whether its join text is already present, so
                // a table named by several criteria is joined only once.
                switch (tableName.ToLower())
                {
                    case "bridge_data":
                        if (joinClause.Contains(" INNER JOIN dbo.Bridge_Data "))
                            continue;
                        joinClause += " INNER JOIN dbo.Bridge_Data WITH (NOLOCK) ON dbo.Bridge.STRU=dbo.Bridge_Data.StructureNumber ";
                        continue;
                    case "bridge_maintenance":
                        if (joinClause.Contains(" INNER JOIN dbo.Bridge_Maintenance "))
                            continue;
                        joinClause += " INNER JOIN dbo.Bridge_Maintenance WITH (NOLOCK) ON dbo.Bridge.STRU=dbo.Bridge_Maintenance.StructureNumber ";
                        continue;
                    case "bridge_memo":
                        if (joinClause.Contains(" LEFT JOIN dbo.Bridge_Memo "))
                            continue;
                        joinClause += " LEFT JOIN dbo.Bridge_Memo WITH (NOLOCK) ON dbo.Bridge.STRU=dbo.Bridge_Memo.StructureNumber ";
                        continue;
                    case "bridgelatestinsp_view":
                        if (joinClause.Contains(" INNER JOIN dbo.BridgeLatestInsp_VIEW "))
                            continue;
                        joinClause += " INNER JOIN dbo.BridgeLatestInsp_VIEW WITH (NOLOCK) ON dbo.Bridge.STRU=dbo.BridgeLatestInsp_VIEW.StructureNumber ";
                        continue;
                    case "bridge_road_join_view":
                        if (joinClause.Contains(" INNER JOIN dbo.Bridge_ROAD_Join_VIEW "))
                            continue;
                        joinClause += " INNER JOIN dbo.Bridge_ROAD_Join_VIEW WITH (NOLOCK) ON dbo.Bridge.ID=dbo.Bridge_ROAD_Join_VIEW.BridgeID ";
                        continue;
                    case "zlkfw_fips":
                        if (joinClause.Contains(" INNER JOIN zlkFW_FIPS "))
                            continue;
                        // Joins the road segment whose milepoint range holds the bridge's MP. The
                        // default branch checks for the same text, so whichever branch runs first
                        // adds this join and the other skips it.
                        if (!joinClause.Contains(" INNER JOIN dbo.ROAD_Segment "))
                            joinClause += " INNER JOIN dbo.ROAD_Segment WITH (NOLOCK) ON dbo.Bridge.FWSegID=dbo.ROAD_Segment.FWSegID AND dbo.Bridge.MP>=dbo.ROAD_Segment.BMP AND dbo.Bridge.MP<=dbo.ROAD_Segment.EMP ";
                        joinClause += " INNER JOIN zlkFW_FIPS WITH (NOLOCK) ON ROAD_Segment.CityTwp=zlkFW_FIPS.FIPSCODE ";
                        continue;
                    case "#savedfilter":
                        // A LEFT JOIN keeps bridges that have no row in #SavedFilter in the
                        // result.
                        joinClause += " LEFT JOIN #SavedFilter ON dbo.Bridge.ID=#SavedFilter.ID";
                        continue;
                    case "bridge_hasdocattachments_view":
                        if (joinClause.Contains(" INNER JOIN dbo.Bridge_HasDocAttachments_VIEW "))
                            continue;
                        joinClause += " INNER JOIN dbo.Bridge_HasDocAttachments_VIEW WITH (NOLOCK) ON dbo.Bridge.ID=dbo.Bridge_HasDocAttachments_VIEW.BridgeID ";
                        continue;
                    // Joins the #RALLANEXProj table, which RetrieveRecords_PopulateTempTables
                    // fills for this same name. As an inner join, it keeps only bridges with at
                    // least one classified maintenance row.
                    case "#tamcproj":
                        if (joinClause.Contains(" INNER JOIN #RALLANEXProj "))
                            continue;
                        joinClause += " INNER JOIN #RALLANEXProj WITH (NOLOCK) ON dbo.Bridge.STRU=#RALLANEXProj.StructureNumber ";
                        continue;
                    // dbo.Bridge is already in the FROM clause.
                    case "bridge":
                        continue;
                    default:
                        // Road_segment criteria and road-filter temp tables both need
                        // dbo.ROAD_Segment joined on the bridge's segment and milepoint.
                        if ((tableName.EqualsIgnoreCase("road_segment") || this.RoadFilterTempTables.Contains(tableName.ToLower())) && !joinClause.Contains(" INNER JOIN dbo.ROAD_Segment "))
                            joinClause += " INNER JOIN dbo.ROAD_Segment WITH (NOLOCK) ON dbo.Bridge.FWSegID=dbo.ROAD_Segment.FWSegID AND dbo.Bridge.MP BETWEEN dbo.ROAD_Segment.BMP AND dbo.ROAD_Segment.EMP ";
                        continue;
                }
            }
            // The bridge-specific joins come before whatever the base adds.
            return joinClause + base.RetrieveRecords_BuildJoinClause();
        }

        protected override string RetrieveRecords_BuildSelectStatement()
        {
            // DISTINCT removes the copies that one-to-many joins, such as maintenance, produce.
            return "SELECT DISTINCT shp.ID, shp.UID, bridge.STRU ";
        }

        protected override void UpdateRetrievedRecordsCaption()
        {
            if (this.HasCriteria)
            {
                //group by structure number to count the actual bridges saved
                int count = this.RetrievedRecords.AsEnumerable().GroupBy(g => g.Field<int>("STRU")).Count();
                if (count > 0)
                    this.RetrievedRecordsCaption = string.Format("{0} {1}(s) found", count, this._RSLayerType);
                else
                    this.RetrievedRecordsCaption = @"No Records for criteria found.";
            }
            else
                this.RetrievedRecordsCaption = this.RetrievedRecordsCaptionForNoCriteria;
        }

        protected override void RetrieveRecords_PopulateTempTables(SqlConnection connection)
        {
            // The base temp tables are populated first, then the bridge-specific ones.
            base.RetrieveRecords_PopulateTempTables(connection);
            List<string> tempTableNames = this.ListCriteriaTempTables();
            foreach(string tableName in tempTableNames)
            {
                switch (tableName.ToLower())
                {
                    case "bridge":
                        break;
                    case "#tamcproj":
                        this.PopulateTempTable_RALLANEXProj(connection);
                        break;

                }
            }
        }
    }
}
