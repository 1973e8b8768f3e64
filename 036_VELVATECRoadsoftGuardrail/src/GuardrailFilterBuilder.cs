/*
 * Builds the SQL that filters guardrail records. The query starts from GRAIL joined to a shape
 * table, then adds one join for each table that the active criteria name, and appends the base
 * class's own joins. Before the query runs, the builder fills the per-session temp tables
 * (material types, latest inspection, latest maintenance, generic fields) that the criteria use.
 * SQL Server temp tables belong to one session, so they must be filled on the same connection that
 * later runs the joined query. Each temp table is built only if it does not already exist on that
 * connection.
 */
#region

using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Linq.Expressions;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.CustomFields;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Entity.Storage;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Core.Filter;

#endregion

namespace VELVATEC.Roadsoft.Guardrail
{
    /// <summary>
    /// Guardrail version of the generic filter builder. It overrides the root table, the select
    /// list, the join building, the temp-table setup and the criteria factory.
    /// </summary>
    public class GuardrailFilterBuilder : FilterBuilder
    {
        #region Properties

        /// <summary>
        /// Caption message "XXX Guardrail(s) [unfiltered]". Describes how many records
        /// were retrieved when no criteria were used
        /// </summary>
        public override string RetrievedRecordsCaptionForNoCriteria
        {
            get
            {
                // Stays 0 if the scalar does not parse as an integer, because int.TryParse writes
                // 0 to its out value on failure.
                var guardrailCount = 0;
                // Counts every GRAIL row with a non-null ID, read with NOLOCK, so the count can
                // include rows from uncommitted work.
                int.TryParse(
                    DALUtils.Inline.GetScalar((IDBConnectionProvider)CoreUtils.GlobalUserInfo.ConnectionInfo,
                        "SELECT COUNT(ID) FROM dbo.GRAIL WITH (NOLOCK)", null).ToSafeString(), out guardrailCount);
                // For example, a count of 1520 gives "1520 Guardrail(s) [unfiltered]".
                return string.Format("{0} Guardrail(s) [unfiltered]", guardrailCount);
            }
        }

        #endregion

        #region Construction


        /// <summary>
        /// Passes the guardrail layer type and the "zlkFILTERFields_Guardrail" name to the base,
        /// which uses them for its field setup.
        /// </summary>
        public GuardrailFilterBuilder()
            : base(RoadsoftLayerType.Guardrail, "zlkFILTERFields_Guardrail")
        {
        }

        #endregion

        #region Overidden Methods

        /// <summary>
        /// Factory hook, so that every criterion the base creates is a GuardrailFilterCriteria
        /// carrying the same field, operator, values and group.
        /// </summary>
        protected override FilterCriteria InstantiateFilterCriteria(FilterField field, string op, List<string> values,
            List<string> displayValues, byte criteriaGroup)
        {
            return new GuardrailFilterCriteria(field, op, values, displayValues, criteriaGroup);
        }

        #endregion

        #region Temp Table Builders

        /// <summary>
        /// Fills #GrailBeam with one row per material record of type 1 that has a matching beam
        /// lookup code.
        /// </summary>
        private void PopulateTempTable_Beams(SqlConnection connection)
        {
            // Skips the whole build if the table already exists on this connection, so later calls
            // reuse the earlier contents.
            if (!CommonDBUtils.TempTableExists(connection, "#grailbeam"))
            {
                var sql = "CREATE TABLE #GrailBeam (GrailID int NOT NULL, ID int NOT NULL, BeamType int, BeamDesc varchar(50), PRIMARY KEY (GrailID, ID));";
                DALUtils.Inline.ExecuteNonQuery(connection, sql);
                // The second INSERT adds a placeholder row (ID 0, type 0, empty description) for
                // each guardrail that has no beam. An inner join on this table therefore keeps
                // those guardrails. For example, guardrail 8 with no beams gets (8, 0, 0, '').
                sql = "INSERT INTO #GrailBeam\r\nSELECT m.GrailID, m.ID, zb.Code, ISNULL(m.sDesc,'')\r\nFROM dbo.GRAIL_Material m INNER JOIN dbo.zlkGRAIL_Material zMat on m.Material=zMat.Code\r\n\tINNER JOIN dbo.zlkGRAIL_Beam zB ON m.Type=zb.Code\r\nWHERE m.Material=1;\r\n\r\nINSERT INTO #GrailBeam\r\nSELECT g.ID, 0, 0, ''\r\nFROM dbo.GRAIL g LEFT JOIN #GrailBeam gb ON g.ID=gb.GrailID WHERE gb.GrailID IS NULL;";
                DALUtils.Inline.ExecuteNonQuery(connection, sql);
            }
        }

        /// <summary>
        /// Same pattern as the beam table, but for material type 3, joined to the block lookup,
        /// with placeholders for guardrails that have no block.
        /// </summary>
        private void PopulateTempTable_Blocks(SqlConnection connection)
        {
            if (!CommonDBUtils.TempTableExists(connection, "#grailblock"))
            {
                var sql = "CREATE TABLE #GrailBlock (GrailID int NOT NULL, ID int NOT NULL, BlockType int, BlockDesc varchar(50), PRIMARY KEY (GrailID, ID));";
                DALUtils.Inline.ExecuteNonQuery(connection, sql);
                sql = "INSERT INTO #GrailBlock\r\nSELECT m.GrailID, m.ID, zb.Code, ISNULL(m.sDesc,'')\r\nFROM dbo.GRAIL_Material m INNER JOIN dbo.zlkGRAIL_Material zMat on m.Material=zMat.Code\r\n\tINNER JOIN dbo.zlkGRAIL_Block zB ON m.Type=zb.Code\r\nWHERE m.Material=3;\r\n\r\nINSERT INTO #GrailBlock\r\nSELECT g.ID, 0, 0, ''\r\nFROM dbo.GRAIL g LEFT JOIN #GrailBlock gb ON g.ID=gb.GrailID WHERE gb.GrailID IS NULL;";
                DALUtils.Inline.ExecuteNonQuery(connection, sql);
            }
        }

        /// <summary>
        /// Same pattern as the beam table, but for material type 2, joined to the post lookup, with
        /// placeholders for guardrails that have no post.
        /// </summary>
        private void PopulateTempTable_Posts(SqlConnection connection)
        {
            if (!CommonDBUtils.TempTableExists(connection, "#grailpost"))
            {
                var sql = "CREATE TABLE #GrailPost (GrailID int NOT NULL, ID int NOT NULL, PostType int, PostDesc varchar(50), PRIMARY KEY (GrailID, ID));";
                DALUtils.Inline.ExecuteNonQuery(connection, sql);
                sql = "INSERT INTO #GrailPost\r\nSELECT m.GrailID, m.ID, zb.Code, ISNULL(m.sDesc,'')\r\nFROM dbo.GRAIL_Material m INNER JOIN dbo.zlkGRAIL_Material zMat on m.Material=zMat.Code\r\n\tINNER JOIN dbo.zlkGRAIL_Post zB ON m.Type=zb.Code\r\nWHERE m.Material=2;\r\n\r\nINSERT INTO #GrailPost\r\nSELECT g.ID, 0, 0, ''\r\nFROM dbo.GRAIL g LEFT JOIN #GrailPost gb ON g.ID=gb.GrailID WHERE gb.GrailID IS NULL;";
                DALUtils.Inline.ExecuteNonQuery(connection, sql);
            }
        }

        /// <summary>
        /// Builds #lastInsp with one row per guardrail holding its most recent inspection's date,
        /// condition and priority.
        /// </summary>
        private void PopulateTempTable_LastInspection(SqlConnection connection)
        {
            if (!CommonDBUtils.TempTableExists(connection, "#lastInsp"))
            {
                var sql = "CREATE TABLE #lastInsp " +
                          "(GrailID INTEGER NOT NULL, " +
                          "InspectDate varchar(10) NULL, " +
                          "Condition TINYINT NULL, " +
                          "Priority INT NULL)";

                DALUtils.Inline.ExecuteNonQuery(connection, sql);


                // Seeds every guardrail with '1900-01-01' and zeros. Guardrails that have never
                // been inspected keep these defaults and still survive the inner join.
                sql = "INSERT INTO #lastInsp (GrailID, InspectDate, Condition, Priority) " +
                      " SELECT distinct Grail.ID, '1900-01-01', 0, 0 " +
                      " FROM GRAIL";

                DALUtils.Inline.ExecuteNonQuery(connection, sql);

                // Overwrites the seed with the inspection whose date equals that guardrail's
                // maximum InspectDate. CONVERT style 126 cut to varchar(10) stores the date as
                // yyyy-mm-dd text, for example 2019-06-14.
                sql = "UPDATE #lastInsp SET InspectDate=ISNULL(CONVERT(varchar(10), A.InspectDate, 126), '1900-01-01'), Condition=A.Condition, Priority=A.GrailPriority\r\n" +
                      "FROM Grail_Inspection A WITH (NOLOCK)\r\n" +
                      "WHERE  A.GrailID=#lastInsp.GrailID\r\n" +
                      "AND A.InspectDate = (Select Max(B.InspectDate) from Grail_Inspection B WITH (NOLOCK) Where A.GrailID = B.GrailID)\t";


                DALUtils.Inline.ExecuteNonQuery(connection, sql);
            }
        }

        /// <summary>
        /// Builds #lastMnt the same way as #lastInsp, but from Grail_Maintenance, keeping the
        /// latest work date, type, reason, authorization and crew.
        /// </summary>
        private void PopulateTempTable_LastMaintenance(SqlConnection connection)
        {
            if (!CommonDBUtils.TempTableExists(connection, "#lastMnt"))
            {
                var sql = "CREATE TABLE #lastMnt " +
                          "(GrailID INTEGER NOT NULL, " +
                          "WorkDate varchar(10) NULL, " +
                          "WorkType TINYINT NULL, " +
                          "WorkReason TINYINT NULL, " +
                          "WorkAuth TINYINT NULL, " +
                          "Crew varchar(50) NULL)";

                DALUtils.Inline.ExecuteNonQuery(connection, sql);


                sql = "INSERT INTO #lastMnt (GrailID, WorkDate, WorkType, WorkReason, WorkAuth, Crew) " +
                      " SELECT distinct Grail.ID, '1900-01-01', 0, 0, 0, '' " +
                      " FROM GRAIL";

                DALUtils.Inline.ExecuteNonQuery(connection, sql);

                // Picks the maintenance row at each guardrail's maximum WorkDate. Guardrails
                // without maintenance keep the '1900-01-01' seed, zero codes and an empty crew.
                sql = "UPDATE #lastMnt SET WorkDate=ISNULL(CONVERT(varchar(10), A.WorkDate, 126), '1900-01-01'), WorkType=A.WorkType, WorkReason=A.WorkReason, WorkAuth=A.WorkAuth, Crew=A.Crew\r\n" +
                      "FROM Grail_Maintenance A WITH (NOLOCK)\r\n" +
                      "WHERE  A.GrailID=#lastMnt.GrailID\r\n" +
                      "AND A.WorkDate = (Select Max(B.WorkDate) from Grail_Maintenance B WITH (NOLOCK) Where A.GrailID = B.GrailID)";


                DALUtils.Inline.ExecuteNonQuery(connection, sql);
            }
        }

        /// <summary>
        /// Builds #generics with one row per guardrail holding its four generic field values.
        /// </summary>
        private void PopulateTempTable_Generics(SqlConnection connection)
        {
            if (!CommonDBUtils.TempTableExists(connection, "#generics"))
            {
                var sql = "CREATE TABLE #generics " +
                          "(GrailID INTEGER NOT NULL, " +
                          "Generic1 smallint NULL, " +
                          "Generic2 smallint NULL, " +
                          "Generic3 smallint NULL, " +
                          "Generic4 smallint NULL)";

                DALUtils.Inline.ExecuteNonQuery(connection, sql);


                // The LEFT JOIN together with isNull gives guardrails that have no generic-fields
                // row the values 0, 0, 0, 0, so an inner join on #generics does not drop them.
                sql = "INSERT INTO #generics (GrailID, Generic1, Generic2, Generic3, Generic4)  \r\n" +
                      "SELECT distinct Grail.ID, isNull(gen.generic1,0), isNull(gen.generic2,0), isNull(gen.generic3,0), isNull(gen.generic4,0) " +
                      " FROM GRAIL WITH (NOLOCK)  \r\n" +
                      "LEFT JOIN GRAIL_GenericFields gen WITH (NOLOCK) on gen.GrailID=GRAIL.ID";

                DALUtils.Inline.ExecuteNonQuery(connection, sql);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Builds a separate guardrail builder to evaluate the saved filters and passes GRAIL as
        /// the root table to the base overload. The using block disposes the builder when that call
        /// returns.
        /// </summary>
        protected override void PopulateTempTable_SavedFilter(SqlConnection connection, bool equals, List<short> filterIDs)
        {
            using (var candidate = new GuardrailFilterBuilder())
            {
                // Gives the nested builder this builder's custom-field set, so custom-field
                // criteria in saved filters resolve against the same definitions.
                candidate.CustomFieldsDBSet = CustomFieldsDBSet;
                PopulateTempTable_SavedFilter(connection, equals, filterIDs, candidate, "dbo.GRAIL");
            }
        }

        /// <summary>
        /// The inner join to the shape table limits results to guardrails that have a row there.
        /// </summary>
        protected override string RetrieveRecords_BuildFromStatement()
        {
            //GRAIL is always the root table.
            return "FROM dbo.GRAIL WITH (NOLOCK) INNER JOIN RSUser.TTK_Grail_FEA shp WITH (NOLOCK) ON dbo.GRAIL.ID=shp.ID";
        }

        /// <summary>
        /// Turns each criteria table name into a join onto GRAIL. Duplicates are avoided by
        /// searching the text built so far. Each Contains check must match the appended text
        /// exactly, including its spaces and case, or the join is added twice.
        /// </summary>
        protected override string RetrieveRecords_BuildJoinClause()
        {
            var joinClauses = string.Empty;
            foreach (var table in ListCriteriaTables())
            {
                switch (table.ToLower())
                {
                    // The work-order join needs the GRAIL_WOGrail bridge, so the bridge is added
                    // first unless an earlier grail_wograil entry already added it.
                    case "grail_workorder":
                        if (!joinClauses.Contains(" INNER JOIN dbo.GRAIL_WOGrail "))
                            joinClauses += " INNER JOIN dbo.GRAIL_WOGrail WITH (NOLOCK) ON dbo.GRAIL.ID=dbo.GRAIL_WOGrail.GrailID ";
                        joinClauses += " INNER JOIN dbo.GRAIL_WorkOrder WITH (NOLOCK) ON dbo.GRAIL_WOGrail.WOItemID=dbo.GRAIL_WorkOrder.ID ";
                        break;
                    // When grail_workorder came earlier, the bridge is already present, so this
                    // entry adds nothing.
                    case "grail_wograil":
                        if (joinClauses.Contains(" INNER JOIN dbo.GRAIL_WOGrail "))
                            //it already exists because we're using the workorder table
                            break;
                        joinClauses += " INNER JOIN dbo.GRAIL_WOGrail WITH (NOLOCK) ON dbo.GRAIL.ID=dbo.GRAIL_WOGrail.GrailID ";
                        break;
                    case "grail_inspection":
                        if (joinClauses.Contains(" INNER JOIN dbo.GRAIL_Inspection "))
                            break;
                        joinClauses += " INNER JOIN dbo.GRAIL_Inspection WITH (NOLOCK) ON dbo.GRAIL.ID=dbo.GRAIL_Inspection.GrailID ";
                        break;
                    case "grail_maintenance":
                        if (joinClauses.Contains(" INNER JOIN dbo.GRAIL_Maintenance "))
                            break;
                        joinClauses += " INNER JOIN dbo.GRAIL_Maintenance WITH (NOLOCK) ON dbo.GRAIL.ID=dbo.GRAIL_Maintenance.GrailID ";
                        break;
                    case "#generics":
                        if (joinClauses.Contains(" INNER JOIN #Generics "))
                            break;
                        joinClauses += " INNER JOIN #Generics ON dbo.GRAIL.ID=#Generics.GrailID ";
                        break;
                    case "#lastinsp":
                        if (joinClauses.Contains(" INNER JOIN #lastInsp "))
                            break;
                        joinClauses += " INNER JOIN #lastInsp ON dbo.GRAIL.ID=#lastInsp.GrailID ";
                        break;
                    case "#lastmnt":
                        if (joinClauses.Contains(" INNER JOIN #lastMnt "))
                            break;
                        joinClauses += " INNER JOIN #lastMnt ON dbo.GRAIL.ID=#lastMnt.GrailID ";
                        break;
                    case "#grailbeam":
                        if (joinClauses.Contains(" INNER JOIN #grailbeam "))
                            break;
                        joinClauses += " INNER JOIN #grailbeam ON dbo.GRAIL.ID=#grailbeam.GrailID ";
                        break;
                    case "#grailpost":
                        if (joinClauses.Contains(" INNER JOIN #grailpost "))
                            break;
                        joinClauses += " INNER JOIN #grailpost ON dbo.GRAIL.ID=#grailpost.GrailID ";
                        break;
                    case "#grailblock":
                        if (joinClauses.Contains(" INNER JOIN #grailblock "))
                            break;
                        joinClauses += " INNER JOIN #grailblock ON dbo.GRAIL.ID=#grailblock.GrailID ";
                        break;
                    case "fw_fwsegmst":
                        if (joinClauses.Contains(" INNER JOIN dbo.FW_FWSegMst "))
                            break;
                        joinClauses += " INNER JOIN dbo.FW_FWSegMst WITH (NOLOCK) ON dbo.GRAIL.FWSegID=dbo.FW_FWSegMst.ID ";
                        break;
                    case "fw_fwsegirrdata":
                        joinClauses +=
                            " INNER JOIN dbo.FW_FWSegIRRData WITH (NOLOCK) on dbo.GRAIL.FWSegID=dbo.FW_FWSegIRRData.FWSegID";
                        break;
                    // Road criteria match the ROAD_Segment whose BMP to EMP range contains the
                    // guardrail's RefEndMP. For example, RefEndMP 2.5 matches a segment with BMP
                    // 2.0 and EMP 3.0. All three ROAD_Segment joins start with the same searched
                    // text, so whichever comes first is the only one added.
                    case "road_traffic":
                        if (!joinClauses.Contains(" INNER JOIN dbo.ROAD_Segment "))
                            joinClauses +=
                                " INNER JOIN dbo.ROAD_Segment WITH (NOLOCK) ON dbo.GRAIL.FWSegID=dbo.ROAD_Segment.FWSegID AND dbo.GRAIL.RefEndMP>=dbo.ROAD_Segment.BMP AND dbo.GRAIL.RefEndMP<=dbo.ROAD_Segment.EMP ";

                        // A LEFT JOIN keeps guardrails whose segment has no traffic rows.
                        joinClauses += " LEFT JOIN dbo.ROAD_Traffic WITH (NOLOCK) ON dbo.ROAD_Segment.ID=dbo.ROAD_Traffic.SegmentID ";
                        break;
                    case "zlkfw_fips":
                        if (!joinClauses.Contains(" INNER JOIN dbo.ROAD_Segment "))
                            joinClauses +=
                                " INNER JOIN dbo.ROAD_Segment WITH (NOLOCK) ON dbo.GRAIL.FWSegID=dbo.ROAD_Segment.FWSegID AND dbo.GRAIL.RefEndMP>=dbo.ROAD_Segment.BMP AND dbo.GRAIL.RefEndMP<=dbo.ROAD_Segment.EMP ";
                        joinClauses +=
                            " INNER JOIN zlkFW_FIPS WITH (NOLOCK) ON ROAD_Segment.CityTwp=zlkFW_FIPS.FIPSCODE ";
                        break;
                    case "#savedfilter":
                        joinClauses += " INNER JOIN #SavedFilter ON dbo.GRAIL.ID=#SavedFilter.ID";
                        break;
                    case "guardrail_hasdocattachments_view":
                        if (joinClauses.Contains(" INNER JOIN dbo.Guardrail_HasDocAttachments_VIEW "))
                            break;
                        joinClauses +=
                            " INNER JOIN dbo.Guardrail_HasDocAttachments_VIEW WITH (NOLOCK) ON dbo.GRAIL.ID=dbo.Guardrail_HasDocAttachments_VIEW.GrailID ";
                        break;
                    case "grailcustomfields":
                        if (joinClauses.Contains(" INNER JOIN dbo.GrailCustomFields "))
                            break;
                        joinClauses += " INNER JOIN dbo.GrailCustomFields ON dbo.GRAIL.ID=dbo.GrailCustomFields.ID ";
                        break;
                    case "grail": //do nothing
                        break;
                    default:
                        // Plain road_segment criteria, and any table listed in
                        // RoadFilterTempTables, only need the segment join. Other unmatched names
                        // add nothing here.
                        if (table.EqualsIgnoreCase("road_segment") || RoadFilterTempTables.Contains(table.ToLower()))
                            if (!joinClauses.Contains(" INNER JOIN dbo.ROAD_Segment "))
                                joinClauses += " INNER JOIN dbo.ROAD_Segment WITH (NOLOCK) ON dbo.GRAIL.FWSegID=dbo.ROAD_Segment.FWSegID AND dbo.GRAIL.RefEndMP BETWEEN dbo.ROAD_Segment.BMP AND dbo.ROAD_Segment.EMP ";
                        break;
                }

                // Custom lookup tables are handled after the switch. Such names usually fall
                // through the switch's default branch, and they need both the custom-fields table
                // and the lookup table joined.
                if (table.ToLower().Contains("grailcustomfields_lk"))
                {
                    if (!joinClauses.ToLower().Contains("inner join dbo.grailcustomfields on"))
                        joinClauses += " INNER JOIN dbo.GrailCustomFields ON dbo.GRAIL.ID=dbo.GrailCustomFields.ID ";

                    // Chooses the first custom lookup column whose name appears in the table name.
                    // First throws InvalidOperationException if no column matches.
                    var customColumn = CustomFieldsDBSet.CustomLookupFields.Keys.First(cc => table.ToLower().Contains(cc.Name.ToLower()));
                    // The double cast compiles whatever the initializer's declared type is, but it
                    // throws InvalidCastException at run time if the object is not an
                    // EntityDBInitializer.
                    var initializer = (EntityDBInitializer)(object)CustomFieldsDBSet.LookupInitializer(customColumn);
                    var lookupTable = initializer.Table;

                    joinClauses += string.Format(" INNER JOIN {0}.{1} ON {0}.{1}.ID=dbo.GrailCustomFields.{2} ", lookupTable.Schema, lookupTable.Name, customColumn.Name);
                }
            }

            // Guardrail-specific joins come before the base class's joins in the final clause.
            return joinClauses + base.RetrieveRecords_BuildJoinClause();
        }

        protected override string RetrieveRecords_BuildSelectStatement()
        {
            // DISTINCT is needed because one-to-many joins, such as work orders, inspections or
            // materials, can repeat one guardrail across several rows.
            return "SELECT DISTINCT shp.ID, shp.UID ";
        }

        /// <summary>
        /// Fills each guardrail temp table that the current criteria reference, after the base has
        /// filled its own.
        /// </summary>
        protected override void RetrieveRecords_PopulateTempTables(SqlConnection connection)
        {
            // The base runs first, so any temp tables it owns exist before the guardrail tables
            // are built.
            base.RetrieveRecords_PopulateTempTables(connection);

            var critTables = ListCriteriaTempTables();
            // Names not listed in this switch are left to the base. Each population method also
            // skips tables that already exist.
            foreach (var table in critTables)
                switch (table.ToLower())
                {
                    case "#lastinsp":
                        PopulateTempTable_LastInspection(connection);
                        break;
                    case "#lastmnt":
                        PopulateTempTable_LastMaintenance(connection);
                        break;
                    case "#generics":
                        PopulateTempTable_Generics(connection);
                        break;
                    case "#grailbeam":
                        PopulateTempTable_Beams(connection);
                        break;
                    case "#grailblock":
                        PopulateTempTable_Blocks(connection);
                        break;
                    case "#grailpost":
                        PopulateTempTable_Posts(connection);
                        break;
                }
        }

        #endregion
    }
}
