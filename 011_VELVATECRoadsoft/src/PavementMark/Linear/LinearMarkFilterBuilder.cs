/*
 * Builds the SQL pieces used to filter linear pavement-marking segments. The FROM clause joins
 * segments to their shape rows, and the JOIN clause adds only the tables that the active criteria
 * reference. The SELECT returns shape ID, UID and mileage, grouped per shape. Before retrieval,
 * the #lastInsp and #hasMarks session temp tables are created on the same connection, because the
 * joins for those names read from them. After retrieval, the caption sums the mileage of the
 * returned rows. Saved-filter criteria are handled by a second builder that shares this one's
 * custom-field set.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.CustomFields;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Entity.Storage;
using DALRINOR.Roadsoft.Shared.PCL;

using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Core.Filter;
using VELVATEC.Roadsoft.PavementMark.OM;
using VELVATEC.Common.DB;

namespace VELVATEC.Roadsoft.PavementMark.Linear
{
    /// <summary>
    /// Supplies the linear-marking versions of the FilterBuilder hooks: SQL fragments, the criteria
    /// type and the layer's temp tables.
    /// </summary>
    class LinearMarkFilterBuilder : FilterBuilder
    {
        #region Constructors

        public LinearMarkFilterBuilder()
            : base(RoadsoftLayerType.LinearPavementMarking, "zlkFILTERFields_LinearMark")
        { }
        #endregion

        #region properties
         public override string RetrievedRecordsCaptionForNoCriteria
        {
             get
             {
                int count = 0;
                // Runs a fresh count of every segment each time the property is read. If the
                // scalar text does not parse, TryParse leaves count at 0, so an empty table gives
                // "0 Linear Mark(s) [unfiltered]".
                int.TryParse(DALUtils.Inline.GetScalar(CoreUtils.GlobalUserInfo.ConnectionInfo, "SELECT COUNT(DISTINCT LMARK_LinearSegment.ID) FROM dbo.LMARK_LinearSegment WITH (NOLOCK)", null).ToSafeString(), out count);
                return $"{count} Linear Mark(s) [unfiltered]";
             }
        }
        #endregion


        /// <summary>
        /// All arguments pass through unchanged, so the base builder gets criteria objects of the
        /// linear-marking type.
        /// </summary>
        protected override FilterCriteria InstantiateFilterCriteria(FilterField field, string op, List<string> values, List<string> displayValues, byte criteriaGroup) 
        {
            return new PavementMarking.Linear.LinearMarkFilterCriteria(field, op, values, displayValues, criteriaGroup);
        }

         #region Temp Table Methods

        /// <summary>
        /// Gives every segment one row with hasMarks 0, then sets it to 1 when any LMARK_Linear row
        /// for it has MarkType above 0. For example, a segment with rows of MarkType 0 and 3 gets
        /// 1, while one with only MarkType 0 or no rows keeps 0. The existence check means a second
        /// call on the same connection keeps the first build's data.
        /// </summary>
        private void PopulateTempTable_HasMarks(SqlConnection connection)
        {
            if (!connection.TempTableExists("#hasMarks"))
            {
                string cmdText = "CREATE TABLE #hasMarks (ID INTEGER NOT NULL, hasMarks bit)";
                DALUtils.Inline.ExecuteNonQuery(connection, cmdText, null);

                // The INSERT and UPDATE run as one batch in this order, because the UPDATE can
                // only flag rows the INSERT has already added.
                cmdText = "INSERT INTO #hasMarks (ID, hasMarks) " +
                          " SELECT  s.ID, 0 FROM dbo.LMARK_LinearSegment s WITH (NOLOCK);" +
                          "UPDATE #hasMarks SET #hasMarks.hasMarks=1 FROM #hasMarks INNER JOIN dbo.LMARK_Linear l ON #hasMarks.ID=l.Segment WHERE l.MarkType>0;";

                DALUtils.Inline.ExecuteNonQuery(connection, cmdText, null);


            }
        }
        /// <summary>
        /// Keeps each inspection whose date equals the latest date for its FWSegID. Two inspections
        /// on that same latest date both stay. An FWSegID whose dates are all null gets no row,
        /// since a comparison against a null maximum is never true. Style 126 with varchar(10)
        /// stores the date as yyyy-mm-dd text.
        /// </summary>
        private void PopulateTempTable_LastInspection(SqlConnection connection)
        {
            if (!connection.TempTableExists("#lastInsp"))
            {
                //This Temp table gets the most recent LMARK Inspection for a FWSegment

                string cmdText = "CREATE TABLE #lastInsp (ID INTEGER NOT NULL, InspectionDate varchar(10) NULL, FWSegID INT NULL, Condition INT NULL, NightInspection bit NULL," +
                    "                                   WorkPriority INT NULL)";
                DALUtils.Inline.ExecuteNonQuery(connection, cmdText, null);

                cmdText = "INSERT INTO #lastInsp (ID, InspectionDate, FWSegID, Condition, NightInspection, WorkPriority) " +
                    "SELECT  A.ID, ISNULL(CONVERT(varchar(10), A.InspectionDate, 126), '1900-01-01'), A.FWSegID, A.Condition, A.NightInspection, A.WorkPriority" +
                    " FROM LMARK_Inspection A WITH (NOLOCK) " +
                    "WHERE A.InspectionDate = (Select Max(B.InspectionDate) from LMARK_Inspection B WITH (NOLOCK) Where A.FWSegID = B.FWSegID) ";
                DALUtils.Inline.ExecuteNonQuery(connection, cmdText, null);

            }
        }
        #endregion

        #region RetrieveRecords methods

        /// <summary>
        /// A nested builder of this type is given this builder's CustomFieldsDBSet and handed to
        /// the base overload with the segment table name. It is disposed as soon as that call
        /// returns.
        /// </summary>
        protected override void PopulateTempTable_SavedFilter(SqlConnection connection, bool equals, List<short> filterIDs)
        {
            using (LinearMarkFilterBuilder fb = new LinearMarkFilterBuilder())
            {
                fb.CustomFieldsDBSet = this.CustomFieldsDBSet;
                base.PopulateTempTable_SavedFilter(connection, equals, filterIDs, fb, "dbo.LMARK_LinearSegment");
            }
        }
        /// <summary>
        /// The INNER JOIN to the shape table drops any segment that has no shape row, and shp is
        /// the alias that the SELECT and GROUP BY use.
        /// </summary>
        protected override string RetrieveRecords_BuildFromStatement()
        {
            return "FROM dbo.LMARK_LinearSegment WITH (NOLOCK) " +
                     "INNER JOIN RSUser.TTK_PMarkL_FEA shp WITH (NOLOCK) ON dbo.LMARK_LinearSegment.ID=shp.ID";
        }
        /// <summary>
        /// Walks the criteria tables and appends each needed join once, checking the clause built
        /// so far for its text. A table that depends on another adds that parent first when it is
        /// missing, so the order of the table list does not matter. For example, #lastInsp first
        /// ensures LMARK_Inspection is joined.
        /// </summary>
        protected override string RetrieveRecords_BuildJoinClause()
        {
            //Build the Join clause
            string joinClause = string.Empty;

            foreach (string table in this.ListCriteriaTables())
            {
                switch (table.ToLower())
                {
                    case "lmark_linear":
                        // Add the LMARK_Linear Table if it is not in the statement
                        if (!joinClause.Contains(" INNER JOIN dbo.LMARK_Linear "))
                            joinClause += " INNER JOIN dbo.LMARK_Linear WITH (NOLOCK) ON dbo.LMARK_Linear.Segment=dbo.LMARK_LinearSegment.ID";
                        break;
                    // The search text ends in a space, so " INNER JOIN
                    // dbo.LMARK_LinearCustomFields" does not count as LMARK_Linear already being
                    // joined.
                    case "lmark_linearcustomfields":
                        //Add the LMARK_Linear Table if it is not already in there.
                        if (!joinClause.Contains(" INNER JOIN dbo.LMARK_Linear "))
                        {
                            joinClause += " INNER JOIN dbo.LMARK_Linear WITH (NOLOCK) ON dbo.LMARK_Linear.Segment=dbo.LMARK_LinearSegment.ID ";
                        }

                        // Add the Custom table
                        if (!joinClause.Contains(" INNER JOIN dbo.LMARK_LinearCustomFields ON "))
                            joinClause += " INNER JOIN dbo.LMARK_LinearCustomFields ON dbo.LMARK_Linear.ID=dbo.LMARK_LinearCustomFields.ID ";
                        break;
                    case "lmark_datacollect":
                        // Add the DataCollect if it is not in the statement
                        if (!joinClause.Contains(" INNER JOIN dbo.LMARK_DataCollect "))
                            joinClause += " INNER JOIN dbo.LMARK_DataCollect WITH (NOLOCK) ON dbo.LMARK_DataCollect.ID=dbo.LMARK_LinearSegment.Collect ";
                        break;
                    case "lmark_gpslocated_view":
                        // Add the GPSLocated if it is not in the statement
                        if (!joinClause.Contains("INNER JOIN dbo.LMARK_GPSLocated_VIEW "))
                            joinClause += " INNER JOIN dbo.LMARK_GPSLocated_VIEW WITH (NOLOCK) ON dbo.LMARK_GPSLocated_VIEW.ID=dbo.LMARK_LinearSegment.ID";
                        break;
                    case "lmark_inspection":
                        // Add the LMARK_Inspection Table if it is not in the statement
                        if (!joinClause.Contains(" INNER JOIN dbo.LMARK_Inspection "))
                            joinClause += " INNER JOIN dbo.LMARK_Inspection WITH (NOLOCK) ON dbo.LMARK_Inspection.FWSegID=dbo.LMARK_LinearSegment.FWSegID ";
                        break;
                    // Joining #lastInsp on the inspection ID narrows the LMARK_Inspection rows to
                    // the latest one per FW segment.
                    case "#lastinsp":
                        // Add the LMARK_Inspection Table if it is not in the statement
                        if (!joinClause.Contains(" INNER JOIN dbo.LMARK_Inspection "))
                            joinClause += " INNER JOIN dbo.LMARK_Inspection WITH (NOLOCK) ON dbo.LMARK_Inspection.FWSegID=dbo.LMARK_LinearSegment.FWSegID ";

                        // Add the #LastInsp if it is not in the statment
                        if (!joinClause.Contains(" INNER JOIN dbo.#lastInsp "))
                            joinClause += " INNER JOIN dbo.#lastInsp ON dbo.#lastInsp.ID=dbo.LMARK_Inspection.ID ";
                        break;
                    case "lmark_project":
                        // Add the LMARK_ProjectFWSegMst if it is not in the statement
                        if (!joinClause.Contains(" INNER JOIN dbo.LMARK_ProjectFWSegMst "))
                            joinClause += " INNER JOIN dbo.LMARK_ProjectFWSegMst ON dbo.LMARK_ProjectFWSegMst.FWSegID=dbo.LMARK_LinearSegment.FWSegID ";

                        // Add the LMARK_Project if it is not in the statement
                        if (!joinClause.Contains(" INNER JOIN dbo.LMARK_Project "))
                            joinClause += " INNER JOIN dbo.LMARK_Project WITH (NOLOCK) ON dbo.LMARK_Project.ID=dbo.LMARK_ProjectFWSegMst.ProjectID ";
                        break;
                    case "fw_fwsegmst":
                        if (!joinClause.Contains(" INNER JOIN dbo.FW_FWSegMst "))
                            joinClause += " INNER JOIN dbo.FW_FWSegMst WITH (NOLOCK) ON dbo.LMARK_LinearSegment.FWSegID=dbo.FW_FWSegMst.ID ";
                        break;
                    case "fw_fwsegirrdata":
                        if (!joinClause.Contains(" INNER JOIN dbo.FW_FWSegIRRData "))
                            joinClause += " INNER JOIN dbo.FW_FWSegIRRData WITH (NOLOCK) ON dbo.LMARK_LinearSegment.FWSegID=dbo.FW_FWSegIRRData.FWSegID ";
                        break;
                    // ROAD_Segment matches on the same FW segment when the marking's BMP lies in
                    // the road segment's inclusive BMP–EMP range. A BMP of 2.0 matches both
                    // 1.0–2.0 and 2.0–3.0, and the GROUP BY folds the extra rows. The LEFT JOIN
                    // keeps segments that have no traffic rows.
                    case "road_traffic":
                        // Add the ROAD_Segment table if it is not in the statement
                        if (!joinClause.Contains(" INNER JOIN dbo.ROAD_Segment "))
                            joinClause += " INNER JOIN dbo.ROAD_Segment WITH (NOLOCK) ON dbo.LMARK_LinearSegment.FWSegID=dbo.ROAD_Segment.FWSegID " +
                                          " AND dbo.LMARK_LinearSegment.BMP>=dbo.ROAD_Segment.BMP AND dbo.LMARK_LinearSegment.BMP<=dbo.ROAD_Segment.EMP ";
                        // Add the ROAD_Traffic table
                        joinClause += " LEFT JOIN dbo.ROAD_Traffic WITH (NOLOCK) ON dbo.ROAD_Segment.ID=dbo.ROAD_Traffic.SegmentID ";
                        break;
                    case "zlkfw_fips":
                        // Add the Road_Segment table if it is not in the statement
                        if (!joinClause.Contains(" INNER JOIN dbo.ROAD_Segment "))
                            joinClause += " INNER JOIN dbo.ROAD_Segment WITH (NOLOCK) ON dbo.LMARK_LinearSegment.FWSegID=dbo.ROAD_Segment.FWSegID " +
                                          " AND dbo.LMARK_LinearSegment.BMP>=dbo.ROAD_Segment.BMP AND dbo.LMARK_LinearSegment.BMP<=dbo.ROAD_Segment.EMP ";
                        // Links each road segment's CityTwp to the FIPSCODE in zlkFW_FIPS, which
                        // needs ROAD_Segment to be joined first.
                        joinClause += " INNER JOIN zlkFW_FIPS WITH (NOLOCK) ON ROAD_Segment.CityTwp=zlkFW_FIPS.FIPSCODE ";
                        break;
                    case "#savedfilter":
                        // LEFT rather than INNER, so segments with no row in #SavedFilter stay in
                        // the result with nulls from that table.
                        joinClause += " LEFT JOIN #SavedFilter ON dbo.LMARK_LinearSegment.ID=#SavedFilter.ID";
                        break;
                    case "#hasmarks":
                        joinClause += " INNER JOIN #hasMarks ON dbo.LMARK_LinearSegment.ID=#hasMarks.ID";
                        break;
                    // Both road_segment itself and any name in RoadFilterTempTables only require
                    // ROAD_Segment to be joined here.
                    default:
                        // Check for a ROAD_ temp table
                        if (table.EqualsIgnoreCase("road_segment") || this.RoadFilterTempTables.Contains(table.ToLower()))
                        {
                            // Add the Road_Segment table if it is not in the statement
                            if (!joinClause.Contains(" INNER JOIN dbo.ROAD_Segment "))
                                joinClause += " INNER JOIN dbo.ROAD_Segment WITH (NOLOCK) ON dbo.LMARK_LinearSegment.FWSegID=dbo.ROAD_Segment.FWSegID " +
                                              " AND dbo.LMARK_LinearSegment.BMP>=dbo.ROAD_Segment.BMP AND dbo.LMARK_LinearSegment.BMP<=dbo.ROAD_Segment.EMP ";
                        }

                        break;
                }
                // Runs after the switch for every table name. A name containing the lookup marker
                // is matched to the first custom lookup field whose name appears in it, ignoring
                // case, and First throws if there is no match. The lookup entity's table is then
                // joined on its ID against that custom-field column. If one field name is
                // contained in another, the first key enumerated wins.
                if (table.ToLower().Contains("lmark_linearcustomfields_lk"))
                {
                    // Add the LMARK_Linear Table if it is not in the statement
                    if (!joinClause.Contains(" INNER JOIN dbo.LMARK_Linear "))
                        joinClause += " INNER JOIN dbo.LMARK_Linear WITH (NOLOCK) ON dbo.LMARK_Linear.Segment=dbo.LMARK_LinearSegment.ID ";

                    // Add the LMARK_LinearCustomFields if it is not in the statment
                    if (!joinClause.Contains(" INNER JOIN dbo.LMARK_LinearCustomFields ON "))
                        joinClause += " INNER JOIN dbo.LMARK_LinearCustomFields ON dbo.LMARK_Linear.ID=dbo.LMARK_LinearCustomFields.ID ";

                    ICustomColumn cc = ((CustomFieldsDBSet)LinearMarkCustomFieldsApp.DBContext.LinearMarkCustomFields.CustomFieldHelper.CustomFieldsDBSet).CustomLookupFields.Keys.First(
                        (cf) => table.ToLower().Contains(cf.Name.ToLower())
                    );
                    TableAttribute ta = ((EntityDBInitializer)((CustomFieldsDBSet)LinearMarkCustomFieldsApp.DBContext.LinearMarkCustomFields.CustomFieldHelper.CustomFieldsDBSet).LookupInitializer(cc)).Table;

                    joinClause += $" INNER JOIN {ta.Schema}.{ta.Name} ON {ta.Schema}.{ta.Name}.ID=dbo.LMARK_LinearCustomFields.{cc.Name} ";
                }


            }
            // Need to add in the joins for the GroupFields
            joinClause += base.RetrieveRecords_BuildJoinClause();

            return joinClause;
        }

        /// <summary>
        /// One row per shape remains, however many rows the one-to-many joins produced for it.
        /// </summary>
        protected override string RetrieveRecords_BuildGroupByStatement() { return "GROUP BY shp.ID, shp.UID"; }
        protected override string RetrieveRecords_BuildSelectStatement()
        {
            // Mileage is EMP minus BMP taken once per shape row, so a segment from 1.250 to 2.000 adds
            // 0.750; extra rows from one-to-many joins do not add its length again.
            return "SELECT shp.ID, shp.UID, MAX(dbo.LMARK_LinearSegment.Emp-dbo.LMARK_LinearSegment.Bmp) AS Mileage";
        }
        /// <summary>
        /// Caption text depends on the row count. For example, two rows with Mileage 0.750 and
        /// 1.250 give "2 segments found (2.000 miles)". The (decimal) cast requires the Mileage
        /// column values to be boxed decimals.
        /// </summary>
        protected override void UpdateRetrievedRecordsCaption()
        {
            //Update the Retrieved Records caption
            int count = RetrievedRecords.Rows.Count;
            if (count > 0)
            {
                decimal mileage = RetrievedRecords.AsEnumerable().Sum(r => (decimal)r["Mileage"]);
                this.RetrievedRecordsCaption = string.Format("{0} segments found ({1} miles)", count, mileage.ToString("0.000"));
            }
            else
            {
                this.RetrievedRecordsCaption = "No Records for criteria found.";
            }
        }

        /// <summary>
        /// The base temp tables are built first. After that, each layer temp table named by the
        /// criteria is created, and the existence checks inside skip any table already on this
        /// connection.
        /// </summary>
        protected override void RetrieveRecords_PopulateTempTables(SqlConnection connection)
        {
            base.RetrieveRecords_PopulateTempTables(connection);

            foreach (string table in this.ListCriteriaTempTables())
            {
                switch (table.ToLower())
                {
                    case "#lastinsp":
                        PopulateTempTable_LastInspection(connection);
                        break;
                    case "#hasmarks":
                        this.PopulateTempTable_HasMarks(connection);
                        break;
                }
            }
        }
        #endregion

    }
}
