/*
 * Builds the SQL that filters sidewalk records, on top of a shared FilterBuilder.
 * SidewalkFilterCriteria turns route and milepoint ranges into a WHERE fragment.
 * SidewalkFilterBuilder supplies the FROM, SELECT and JOIN text for dbo.Sidewalk, and fills
 * session temp tables for obstruction, curb ramp and proposed-activity criteria. Joins are picked
 * for each table the criteria name, and string searches on the SQL built so far stop most joins
 * from being added twice. Temp tables are created only when the criteria name them, and only if
 * they are not already on the connection.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;

using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Entity.Storage;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Sidewalk.OM.PCL;
using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Core.Filter;

namespace VELVATEC.Roadsoft.Sidewalk
{
    /// <summary>
    /// Returned by InstantiateFilterCriteria below, so the base builder uses this class's range
    /// override for sidewalk criteria.
    /// </summary>
    public class SidewalkFilterCriteria : FilterCriteria
    {
        #region Constructors
        public SidewalkFilterCriteria(FilterField field, string op, List<string> values, List<string> displayValues, byte criteriaGroup)
            : base(field, op, values, displayValues, criteriaGroup)
        { }
        #endregion 

        #region Overrides of FilterCriteria
        /// <summary>
        /// Each value is "PRNo~BMP~EMP". For example "12~0.5~1.2" becomes Table.PRNo=12 AND
        /// Table.BMP &gt;= 0.5 AND Table.BMP &lt; 1.2, and several values are ORed. A value with
        /// fewer than three parts or non-numeric parts throws. Decimals are read in the current
        /// culture, as the range picker writes them, and written to SQL in the invariant culture.
        /// </summary>
        protected override string SqlWhereString_PrMpRange {
            get
            {
                //"((PRNo = {x1} AND BMP >= {y1} AND BMP < {z1}) OR ...)
                var where = string.Empty;

                // The first value is appended bare, and each later one is wrapped in parentheses
                // after " OR ". With table Sidewalk and values "12~0.5~1.2" and "7~0~3", the
                // result is "(Sidewalk.PRNo=12 AND Sidewalk.BMP >= 0.5 AND Sidewalk.BMP < 1.2 OR
                // (Sidewalk.PRNo=7 AND Sidewalk.BMP >= 0 AND Sidewalk.BMP < 3))". An empty Values
                // list yields "()".
                var sb = new System.Text.StringBuilder();

                foreach (var val in Values)
                {
                    // Parts after the third are ignored.
                    var parts = val.Split('~');
                    var prno = int.Parse(parts[0]);
                    decimal bmp = decimal.Parse(parts[1]);
                    decimal emp = decimal.Parse(parts[2]);

                    // Field.Table is inserted as given, and BMP is inclusive at the start and
                    // exclusive at the end of the range.
                    var sql = string.Format(CultureInfo.InvariantCulture, "{0}.PRNo={1} AND {0}.BMP >= {2} AND {0}.BMP < {3}", Field.Table, prno, bmp, emp);

                    if (sb.Length > 0)
                    {
                        sb.Append(" OR ");
                        sb.Append(string.Format("({0})", sql));
                    }
                    else
                        sb.Append(sql);
                }

                where = string.Format("({0})", sb.ToString());

                return where;
            }
        }
        #endregion
    }

    internal class SidewalkFilterBuilder : FilterBuilder
    {
        #region Class Initialization
        public SidewalkFilterBuilder()
            : base(RoadsoftLayerType.Sidewalk, "zlkFILTERFields_Sidewalk")
        { }
        #endregion

        #region Class Properties
        public override string RetrievedRecordsCaptionForNoCriteria
        {
            get
            {
                var count = 0;
                // TryParse leaves count at 0 if the scalar is null or not numeric; NOLOCK means
                // the count can include uncommitted rows.
                int.TryParse(DALUtils.Inline.GetScalar(CoreUtils.GlobalUserInfo.ConnectionInfo, 
                    "SELECT COUNT(ID) FROM dbo.Sidewalk WITH (NOLOCK)").ToSafeString(), out count);
                
                // For example, 42 rows give "42 Sidewalk(s) [unfiltered]".
                return String.Format("{0} Sidewalk(s) [unfiltered]", count);
            }
        }
        #endregion

        #region Filter Migration Methods
        protected override FilterCriteria InstantiateFilterCriteria(FilterField field, string op, List<string> values, List<string> displayValues, byte criteriaGroup)
        {
            return new SidewalkFilterCriteria(field, op, values, displayValues, criteriaGroup);
        }
        #endregion

        #region Temp Table Methods

        /// <summary>
        /// Writes one row per sidewalk and obstruction pair. Because of the LEFT JOIN and ISNULL, a
        /// sidewalk with no obstruction still gets a row with ObstructionID 0.
        /// </summary>
        private void PopulateTempTable_Obstruction(SqlConnection connection)
        {
            // If the temp table already exists on this connection, it is reused as is and not
            // refilled.
            if (!CommonDBUtils.TempTableExists(connection, "#Obstruction"))
            {
                var sql = "CREATE TABLE #Obstruction (SidewalkID INTEGER NOT NULL, ObstructionID TINYINT NOT NULL, PRIMARY KEY(SidewalkID, ObstructionID))";
                DALUtils.Inline.ExecuteNonQuery(connection, sql);

                sql = @"INSERT INTO #Obstruction (SidewalkID, ObstructionID)
                     SELECT Sidewalk.ID, ISNULL(Sidewalk_Obstruction.ObstructionID,0) 
                     FROM Sidewalk WITH (NOLOCK) LEFT JOIN Sidewalk_Obstruction WITH (NOLOCK) ON Sidewalk.ID=Sidewalk_Obstruction.SidewalkID ";
                DALUtils.Inline.ExecuteNonQuery(connection, sql);
            }
        }

        private void PopulateTempTable_ProposedActivity(SqlConnection connection)
        {
            if (!CommonDBUtils.TempTableExists(connection, "#ProposedActivity"))
            {
                var sql = "CREATE TABLE #ProposedActivity (SidewalkID INTEGER NOT NULL, ProposedActivityID TINYINT NOT NULL)";
                DALUtils.Inline.ExecuteNonQuery(connection, sql);

                // The INNER JOIN means a sidewalk with no inspection activity gets no row, unlike
                // #Obstruction. ISNULL maps only a null ProposedActivityID to 0, and DISTINCT
                // collapses repeats across inspections.
                sql = @"INSERT INTO #ProposedActivity (SidewalkID, ProposedActivityID)
                  SELECT DISTINCT Sidewalk_Inspection.SidewalkID, ISNULL(Sidewalk_InspectionActivity.ProposedActivityID,0) 
                  FROM Sidewalk_Inspection
                     INNER JOIN Sidewalk_InspectionActivity WITH (NOLOCK) ON Sidewalk_Inspection.ID=Sidewalk_InspectionActivity.InspectionID ";
                DALUtils.Inline.ExecuteNonQuery(connection, sql);
            }
        }

        private void PopulateTempTable_CurbRamp(SqlConnection connection)
        {
            if (!CommonDBUtils.TempTableExists(connection, "#CurbRamp"))
            {
                var sql = "CREATE TABLE #CurbRamp (SidewalkID INTEGER NOT NULL, CurbRamp TINYINT NULL, CurbRampCompliance TINYINT NULL) ";
                DALUtils.Inline.ExecuteNonQuery(connection, sql);

                // The start-ramp and end-ramp columns each give one row, so a sidewalk has up to
                // two rows. UNION drops identical rows, so if start and end values match, the
                // sidewalk has a single row.
                sql = @"INSERT INTO #CurbRamp (SidewalkID, CurbRamp, CurbRampCompliance) 
                     SELECT ID, ISNULL(StartCurbRampID,0) as CurbRamp, ISNULL(StartRampComplianceID,0) as CurbRampCompliance  FROM Sidewalk WITH (NOLOCK) 
                     UNION SELECT ID, ISNULL(EndCurbRampID,0) as CurbRamp, ISNULL(EndRampComplianceID,0) as CurbRampCompliance FROM Sidewalk WITH (NOLOCK) ";
                DALUtils.Inline.ExecuteNonQuery(connection, sql);
            }
        }
        #endregion

        #region Temp Table Methods (Saved Filter)
        protected override void PopulateTempTable_SavedFilter(SqlConnection connection, bool equals, List<short> filterIDs)
        {
            // A fresh builder sharing this builder's custom field set evaluates the saved filters
            // into #SavedFilter against dbo.Sidewalk, and the using block disposes it afterwards.
            using (var builder = new SidewalkFilterBuilder() { CustomFieldsDBSet = this.CustomFieldsDBSet })
                base.PopulateTempTable_SavedFilter(connection, equals, filterIDs, builder, "dbo.Sidewalk");
        }
        #endregion

        #region Record Retrieval Methods
        protected override string RetrieveRecords_BuildFromStatement()
        {
            // The inner join to the shape table, aliased shp, keeps only sidewalks that have a
            // shape row with the same ID.
            return "FROM dbo.Sidewalk WITH (NOLOCK) INNER JOIN [RSUser].[TTK_Sidewalk_FEA] shp WITH (NOLOCK) ON [dbo].[Sidewalk].[ID]=shp.ID";
        }

        protected override string RetrieveRecords_BuildJoinClause()
        {
            var sql = String.Empty;

            var criteriaTables = ListCriteriaTables();

            // The custom fields join can be added here or in the lookup branch after the switch,
            // and this flag keeps it to one join.
            var customFieldsTableExists = false;
            foreach (var table in criteriaTables)
            {
                switch (table.ToLower())
                {
                    case "sidewalkcustomfields":
                        if (customFieldsTableExists)
                            break;

                        sql += " INNER JOIN SidewalkCustomFields ON dbo.Sidewalk.ID=SidewalkCustomFields.ID ";
                        customFieldsTableExists = true;
                        break;
                    case "fw_fwsegmst":
                        // Duplicates are found by searching the SQL built so far for the exact
                        // join prefix text.
                        if (sql.Contains(" INNER JOIN dbo.FW_FWSegMst "))
                            break;
                        
                        sql += " INNER JOIN dbo.FW_FWSegMst WITH (NOLOCK) ON dbo.Sidewalk.FWSegID=dbo.FW_FWSegMst.ID ";
                        break;
                    case "fw_fwsegirrdata":
                        if (sql.Contains(" INNER JOIN dbo.FW_FWSegIRRData "))
                            break;

                        sql += " INNER JOIN dbo.FW_FWSegIRRData WITH (NOLOCK) ON dbo.Sidewalk.FWSegID=dbo.FW_FWSegIRRData.FWSegID ";
                        break;
                    case "road_traffic":
                        // A sidewalk is matched to the road segment whose BMP to EMP range, both
                        // ends inclusive, contains the sidewalk's BMP. Several cases share this
                        // join.
                        if (!sql.Contains(" INNER JOIN dbo.ROAD_Segment "))
                            sql += " INNER JOIN dbo.ROAD_Segment WITH (NOLOCK) ON dbo.Sidewalk.FWSegID=dbo.ROAD_Segment.FWSegID AND dbo.Sidewalk.BMP>=dbo.ROAD_Segment.BMP AND dbo.Sidewalk.BMP<=dbo.ROAD_Segment.EMP ";

                        // Unlike the segment join, this join has no guard and is appended each
                        // time this table name comes up.
                        sql += " LEFT JOIN dbo.ROAD_Traffic WITH (NOLOCK) ON dbo.ROAD_Segment.ID=dbo.ROAD_Traffic.SegmentID ";
                        break;
                    case "zlkfw_fips":
                        if (!sql.Contains(" INNER JOIN dbo.ROAD_Segment "))
                            sql += " INNER JOIN dbo.ROAD_Segment WITH (NOLOCK) ON dbo.Sidewalk.FWSegID=dbo.ROAD_Segment.FWSegID AND dbo.Sidewalk.BMP>=dbo.ROAD_Segment.BMP AND dbo.Sidewalk.BMP<=dbo.ROAD_Segment.EMP ";

                        sql += " INNER JOIN zlkFW_FIPS WITH (NOLOCK) ON ROAD_Segment.CityTwp=zlkFW_FIPS.FIPSCODE ";
                        break;
                    case "#savedfilter":
                        // A LEFT JOIN keeps sidewalks that have no row in #SavedFilter.
                        sql += " LEFT JOIN #SavedFilter ON dbo.Sidewalk.ID=#SavedFilter.ID ";
                        break;
                    case "sidewalk_workorder":
                        if (!sql.Contains(" INNER JOIN dbo.sidewalk_WOsidewalk "))
                            sql += " INNER JOIN dbo.sidewalk_WOsidewalk WITH (NOLOCK) ON dbo.sidewalk.ID=dbo.sidewalk_WOsidewalk.sidewalkID ";

                        // Work orders are reached through the sidewalk_WOsidewalk link table,
                        // which is joined first if it is not already present.
                        sql += " INNER JOIN dbo.sidewalk_WorkOrder WITH (NOLOCK) ON dbo.sidewalk_WOsidewalk.WOItemID=dbo.sidewalk_WorkOrder.ID ";
                        break;
                    case "sidewalk":
                        // The base table is already in the FROM clause.
                        break;
                    default:
                        //This will catch road lyr tables and zlkFW*
                        if (table.EqualsIgnoreCase("road_segment") || RoadFilterTempTables.Contains(table.ToLower()))
                        {
                            if (!sql.Contains(" INNER JOIN dbo.ROAD_Segment "))
                                sql += " INNER JOIN dbo.ROAD_Segment WITH (NOLOCK) ON dbo.Sidewalk.FWSegID=dbo.ROAD_Segment.FWSegID AND dbo.Sidewalk.BMP BETWEEN dbo.ROAD_Segment.BMP AND dbo.ROAD_Segment.EMP ";
                        }
                        else if (!sql.Contains(" INNER JOIN dbo." + table + " ") && !table.ToLower().Contains("sidewalkcustomfields_lk"))
                            sql += "INNER JOIN " + table + " WITH (NOLOCK) ON dbo.Sidewalk.ID = " + table + ".SidewalkID ";     
                        break;
                }

                // For a custom field lookup table, the custom fields join is added if missing. The
                // lookup column whose name appears in the table name is found, and its lookup
                // table is joined on ID. First throws if no lookup column name matches.
                if (table.ToLower().Contains("sidewalkcustomfields_lk"))
                {
                    if (!customFieldsTableExists)
                    {
                        sql += " INNER JOIN SidewalkCustomFields ON dbo.Sidewalk.ID=SidewalkCustomFields.ID ";
                        customFieldsTableExists = true;
                    }


                    // Find any ICustomColumn that matches this name.
                    var lookupColumn = ((CustomFieldsDBSet) ((DBSetInternal<SidewalkModel>) App.OM.Sidewalk).CustomFieldHelper.CustomFieldsDBSet).CustomLookupFields.Keys
                        .First(cc => table.ToLower().Contains(cc.Name.ToLower()));

                    // Look up the name of the table for this custom field lookup.
                    var sidewalkCustomFieldsLookupTable = ((EntityDBInitializer) ((CustomFieldsDBSet) ((DBSetInternal<SidewalkModel>) App.OM.Sidewalk).CustomFieldHelper.CustomFieldsDBSet).LookupInitializer(lookupColumn)).Table;

                    
                    sql += " INNER JOIN " + sidewalkCustomFieldsLookupTable.Schema + "." + sidewalkCustomFieldsLookupTable.Name +
                           " ON " +
                           sidewalkCustomFieldsLookupTable.Schema + "." + sidewalkCustomFieldsLookupTable.Name + ".ID=SidewalkCustomFields." + lookupColumn.Name + " ";
                }
            }

            // The base builder's joins come after all sidewalk joins, so they can refer to tables
            // joined above.
            sql += base.RetrieveRecords_BuildJoinClause();
            return sql;
        }

        protected override string RetrieveRecords_BuildSelectStatement()
        {
            // DISTINCT is needed because one-to-many joins, such as the temp tables or work
            // orders, can repeat a sidewalk.
            return "SELECT DISTINCT shp.ID, shp.UID ";
        }
        #endregion

        #region Populate Temp Tables Methods
        protected override void RetrieveRecords_PopulateTempTables(SqlConnection connection)
        {
            // The base temp tables are filled first. After that, only the three sidewalk temp
            // tables are handled here, and other names are ignored.
            base.RetrieveRecords_PopulateTempTables(connection);

            foreach (var tempTableName in ListCriteriaTempTables())
            {
                switch (tempTableName.ToLower())
                {
                    case "#obstruction":
                        PopulateTempTable_Obstruction(connection);
                        break;
                    case "#curbramp":
                        PopulateTempTable_CurbRamp(connection);
                        break;
                    case "#proposedactivity":
                        PopulateTempTable_ProposedActivity(connection);
                        break;
                }
            }
        }
        #endregion
    }
}
