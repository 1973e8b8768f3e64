/*
 * Builds the SQL pieces used to filter traffic signal locations: a FROM over SIGNAL_Location
 * inner-joined to the shape table, a DISTINCT select of shape ID and UID, and a join clause
 * assembled from the tables the current criteria reference. Criteria that name #CommCab,
 * #lastInsp, #lens or #participation need those session temp tables.
 * RetrieveRecords_PopulateTempTables builds them on the connection, so it has to run on the same
 * connection before the query that uses the join clause. Each temp table is created only if it
 * does not already exist on that connection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using VELVATEC.Common.DB;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.CustomFields;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Core.Filter;
using DALRINOR.Entity.Storage;
using DALRINOR.Common.DB.PCL.DALUtils;
using VELVATEC.Roadsoft.TrafficSignal.OM;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Common.Extensions.PCL;

namespace VELVATEC.Roadsoft.TrafficSignal
{
    class TrafficSignalFilterBuilder : FilterBuilder
    {
        #region Public Overrides

        public override string RetrievedRecordsCaptionForNoCriteria
        {
            get
            {
                Int32 signalCount;
                // If the scalar's text does not parse as an integer, TryParse leaves signalCount
                // at 0, so the caption reads "0 Traffic Signals(s) [unfiltered]".
                Int32.TryParse(DAL.Inline.GetScalar(VELVATEC.Roadsoft.Core.CoreUtils.GlobalUserInfo.ConnectionInfo, "SELECT COUNT(SIGNAL_Location.ID) FROM dbo.SIGNAL_Location WITH (NOLOCK)").ToSafeString(), out signalCount);
                return string.Format("{0} Traffic Signals(s) [unfiltered]", signalCount);
            }
        }

        #endregion

        #region Public Methods

        public TrafficSignalFilterBuilder() : base(RoadsoftLayerType.TrafficSignal, "zlkFILTERFields_TrafficSignal"){}

        #endregion

        #region Private Methods

        /// <summary>
        /// Builds one row per location, and HasCommCab is 0 when CommCabPRNo is null or 0,
        /// otherwise 1. CommCabLoc takes the intersection name matched on both PR and MP, falls
        /// back to the road alias full name, then to ''. Both joins are left joins, so every
        /// location appears; a PR with several alias names can give a location several rows,
        /// because DISTINCT removes only identical rows.
        /// </summary>
        private void PopulateTempTable_CommCab(SqlConnection connection)
        {
            // Because of this existence check, later retrievals on the same connection reuse the
            // rows built the first time rather than rebuilding them.
            if (!CommonDBUtils.TempTableExists(connection, "#CommCab"))
            {
                string command = @"CREATE TABLE #CommCab (LocationID INTEGER NOT NULL, HasCommCab bit NULL, CommCabPRNo int, CommCabMP numeric(6,3), CommCabLoc varchar(255))";
                DAL.Inline.ExecuteNonQuery(connection, command);
                command = @"INSERT INTO #CommCab (LocationID, HasCommCab,CommCabPRNo, CommCabMP, CommCabLoc)  
                    SELECT distinct sl.ID, Case isNull(sl.CommCabPRNo,0) When 0 then 0 else 1 end as HasCommCab, sl.CommCabPRNo, sl.CommCabMP, 
		               Case When isnull(fw.Name,'') = '' Then isnull(a.FullName,'') else isnull(fw.Name,'') end as CommCabLoc
	                FROM SIGNAL_Location sl WITH (NOLOCK) 
		               left JOIN dbo.ROAD_AliasPR a on sl.CommCabPRNo=a.PRNo
		               left outer JOIN FW_Intersection fw on sl.CommCabPRNo=fw.PRNo and sl.CommCabMP=fw.MP  ";
                DAL.Inline.ExecuteNonQuery(connection, command);
            }
        }

        private void PopulateTempTable_LastInsp(SqlConnection connection)
        {
            if (!CommonDBUtils.TempTableExists(connection, "#lastInsp"))
            {
                string command = @"CREATE TABLE #lastInsp (LocationID INTEGER NOT NULL, WorkDate smalldatetime NULL, Inspectors [varchar](50) NULL, TestType tinyint NULL,
	                             TestFailed bit NULL, InspMemo [varchar](max) NULL, TestFailedOverall bit NULL)";
                DAL.Inline.ExecuteNonQuery(connection, command);
                // The correlated subquery keeps, per location, only inspections on that location's
                // latest WorkDate, with one row per activity. If two inspections share that date,
                // activities from both are kept. The inner join to activities means an inspection
                // with no activity rows contributes nothing.
                command = @"INSERT INTO #lastInsp (LocationID, WorkDate, Inspectors, TestType, TestFailed, InspMemo, TestFailedOverall)  
         SELECT distinct SIGNAL_Location.ID, isNull(A.WorkDate,'1900/01/01'), isNull(A.Inspectors, ''), isNull(ia.TestType, 0),
		   isNull(ia.TestFailed,0), isNull(ia.InspectionMemo, ''), null  FROM SIGNAL_Location WITH (NOLOCK)  
         INNER JOIN SIGNAL_Inspection A WITH (NOLOCK) on A.LocationID=SIGNAL_Location.ID
         INNER JOIN SIGNAL_InspectionActivity ia on A.ID=ia.InspectionID
		   WHERE A.WorkDate = (Select Max(B.WorkDate) from SIGNAL_Inspection B Where A.LocationID = B.LocationID)";
                DAL.Inline.ExecuteNonQuery(connection, command);
                // The two updates must run after the first insert and before the placeholder
                // insert. They set TestFailedOverall on every row of a location to 1 if any of its
                // rows failed, else 0. Example: location 7 with activity rows failed 0 and 1 gets
                // 1 on both rows.
                command = "UPDATE #lastInsp  SET TestFailedOverall=1  from #lastInsp A where exists (select * from #lastInsp B where TestFailed=1 and A.LocationID=B.LocationID) ";
                DAL.Inline.ExecuteNonQuery(connection, command);
                command = "UPDATE #lastInsp  SET TestFailedOverall=0  from #lastInsp A where not exists (select * from #lastInsp B where TestFailed=1 and A.LocationID=B.LocationID)";
                DAL.Inline.ExecuteNonQuery(connection, command);
                // Adds one placeholder row for each location with no inspection at all (date
                // 1900/01/01, empty text, zero codes). Because the updates have already run, these
                // rows keep TestFailedOverall null.
                command = @"INSERT INTO #lastInsp (LocationID, WorkDate, Inspectors, TestType, TestFailed, InspMemo, TestFailedOverall)  
         SELECT distinct SIGNAL_Location.ID, '1900/01/01', '', 0, 0, '', null  FROM SIGNAL_Location WITH (NOLOCK)  
		   WHERE NOT EXISTS (Select B.WorkDate from SIGNAL_Inspection B Where SIGNAL_Location.ID = B.LocationID)";
                DAL.Inline.ExecuteNonQuery(connection, command);
            }
        }

        /// <summary>
        /// Keyed by SignalID, not LocationID, so its join goes through SIGNAL. A left join gives
        /// one row per lens per signal, and a signal with no lens gets LightStyle 0 and date
        /// 1900/01/01.
        /// </summary>
        private void PopulateTempTable_Lens(SqlConnection connection)
        {
            if (!CommonDBUtils.TempTableExists(connection, "#lens"))
            {
                string command = @"CREATE TABLE #lens (SignalID INTEGER NOT NULL, LightStyle tinyint NULL, EffectiveDate smalldatetime NULL)";
                DAL.Inline.ExecuteNonQuery(connection, command);
                command = @"INSERT INTO #lens (SignalID, LightStyle, EffectiveDate)  
SELECT distinct Signal.ID, isNull(len.LightStyle, 0), isNull(len.EffectiveDate,'1900/01/01')  FROM SIGNAL WITH (NOLOCK)  
LEFT JOIN SIGNAL_Lens len WITH (NOLOCK) on len.SignalID=SIGNAL.ID";
                DAL.Inline.ExecuteNonQuery(connection, command);
            }
        }

        /// <summary>
        /// One row per participation agency per location. Because of the left join, locations
        /// without an agency still get one row with '', 0, 1900/01/01, 0 and '' defaults.
        /// </summary>
        private void PopulateTempTable_Participation(SqlConnection connection)
        {
            if (!CommonDBUtils.TempTableExists(connection, "#participation"))
            {
                string command = @"CREATE TABLE #participation (LocationID INTEGER NOT NULL, ParticipationAgency [varchar](50) NULL, ParticipationPct numeric(3,0) NULL,
	                             ParticipationDate smalldatetime NULL, MaintBy bit NULL, ParticipationMemo [varchar](max) NULL)";
                DAL.Inline.ExecuteNonQuery(connection, command);
                command = @"INSERT INTO #participation (LocationID, ParticipationAgency, ParticipationPct, ParticipationDate, MaintBy, ParticipationMemo)  
         SELECT distinct SIGNAL_Location.ID, isNull(part.ParticipationAgency, ''), isNull(part.ParticipationPct, 0), isNull(part.ParticipationDate,'1900/01/01'),
		   isNull(part.MaintBy,0), isNull(part.ParticipationMemo, '')  FROM SIGNAL_Location WITH (NOLOCK)  
         LEFT JOIN SIGNAL_ParticipationAgency part WITH (NOLOCK) on part.LocationID=SIGNAL_Location.ID";
                DAL.Inline.ExecuteNonQuery(connection, command);
            }
        }
        #endregion

        #region Overrides
        protected override void PopulateTempTable_SavedFilter(SqlConnection connection, bool equals, List<short> filterIDs)
        {
            // The nested builder shares this builder's custom field set and is disposed when the
            // base call returns.
            using (TrafficSignalFilterBuilder nestedBuilder = new TrafficSignalFilterBuilder())
            {
                nestedBuilder.CustomFieldsDBSet = CustomFieldsDBSet;
                base.PopulateTempTable_SavedFilter(connection, equals, filterIDs, nestedBuilder, "dbo.SIGNAL_Location");
            }
        }

        protected override String RetrieveRecords_BuildFromStatement()
        {
            // The inner join to the shape table drops any location that has no row in
            // TTK_TrafficSignal_FEA.
            return "FROM dbo.SIGNAL_Location WITH (NOLOCK) INNER JOIN RSUser.TTK_TrafficSignal_FEA shp WITH (NOLOCK) ON dbo.SIGNAL_Location.ID=shp.ID";
        }

        protected override String RetrieveRecords_BuildJoinClause()
        {
            String JoinStatement = String.Empty;

            // Each referenced table adds its join at most once, guarded by String.Contains on the
            // appended text. That check is case-sensitive and exact, so the guard string must
            // match the appended join text character for character, spacing included.
            List<string> lstTables = ListCriteriaTables();
            bool joinedLocationCustomFields = false;

            foreach (string table in lstTables)
            {
                switch (table.ToLower())
                {
                    case "signal":
                        if (!JoinStatement.Contains(" INNER JOIN dbo.SIGNAL "))
                            JoinStatement += " INNER JOIN dbo.SIGNAL WITH (NOLOCK) on SIGNAL.LocationID = SIGNAL_Location.ID ";
                        break;
                    case "signal_inspection":
                        if (!JoinStatement.Contains(" INNER JOIN dbo.SIGNAL_Inspection "))
                            JoinStatement += " INNER JOIN dbo.SIGNAL_Inspection WITH (NOLOCK) on SIGNAL_Inspection.LocationID = SIGNAL_Location.ID ";
                        break;
                    case "signal_inspectionactivity":
                        // The activity join's ON clause uses SIGNAL_Inspection.ID, so the
                        // inspection join has to be added before it.
                        if (!JoinStatement.Contains(" INNER JOIN dbo.SIGNAL_Inspection "))
                            JoinStatement += " INNER JOIN dbo.SIGNAL_Inspection WITH (NOLOCK) on SIGNAL_Inspection.LocationID = SIGNAL_Location.ID ";
                        if (!JoinStatement.Contains(" INNER JOIN dbo.SIGNAL_InspectionActivity "))
                            JoinStatement += " INNER JOIN dbo.SIGNAL_InspectionActivity WITH (NOLOCK) on SIGNAL_Inspection.ID = SIGNAL_InspectionActivity.InspectionID ";
                        break;
                    case "signal_workorder":
                        if (!JoinStatement.Contains(" INNER JOIN dbo.SIGNAL_WOSignal "))
                            JoinStatement += " INNER JOIN dbo.SIGNAL_WOSignal WITH (NOLOCK) ON dbo.SIGNAL_Location.ID=dbo.SIGNAL_WOSignal.LocationID ";
                        // Work orders are reached only through the WOSignal link table, which is
                        // added first when absent.
                        JoinStatement += " INNER JOIN dbo.SIGNAL_WorkOrder WITH (NOLOCK) ON dbo.SIGNAL_WOSignal.WOItemID=dbo.SIGNAL_WorkOrder.ID ";
                        break;
                    case "signal_wosignal":
                        if (!JoinStatement.Contains(" INNER JOIN dbo.SIGNAL_WOSignal "))
                            JoinStatement += " INNER JOIN dbo.SIGNAL_WOSignal WITH (NOLOCK) ON dbo.SIGNAL_Location.ID=dbo.SIGNAL_WOSignal.LocationID ";
                        break;
                    case "#commcab":
                        if (!JoinStatement.Contains(" INNER JOIN dbo.#CommCab "))
                            JoinStatement += " INNER JOIN dbo.#CommCab WITH (NOLOCK) on SIGNAL_Location.ID = #CommCab.LocationID ";
                        break;
                    case "#lastinsp":
                        if (!JoinStatement.Contains(" INNER JOIN dbo.#lastinsp "))
                            JoinStatement += " INNER JOIN dbo.#lastinsp WITH (NOLOCK) on SIGNAL_Location.ID = #lastinsp.LocationID ";
                        break;
                    case "#lens":
                        // #Lens joins on SIGNAL.ID, so SIGNAL must already be in the clause. A
                        // location with several signals or lenses yields several rows, which the
                        // DISTINCT select collapses.
                        if (!JoinStatement.Contains(" INNER JOIN dbo.SIGNAL "))
                            JoinStatement += " INNER JOIN dbo.SIGNAL WITH (NOLOCK) on SIGNAL.LocationID = SIGNAL_Location.ID ";
                        if (!JoinStatement.Contains(" INNER JOIN dbo.#Lens "))
                            JoinStatement += " INNER JOIN dbo.#Lens ON SIGNAL.ID = #Lens.SignalID ";
                        break;
                    case "#participation":
                        if (!JoinStatement.Contains(" INNER JOIN dbo.#participation "))
                            JoinStatement += " INNER JOIN dbo.#participation WITH (NOLOCK) on SIGNAL_Location.ID = #participation.LocationID ";
                        break;
                    case "fw_fwsegmst":
                        if (!JoinStatement.Contains(" INNER JOIN dbo.FW_FWSegMst "))
                            JoinStatement += " INNER JOIN dbo.FW_FWSegMst WITH (NOLOCK) ON dbo.FW_FWSegMst.ID = dbo.SIGNAL_Location.FWSegID ";
                        break;
                    case "fw_fwsegirrdata":
                        if (!JoinStatement.Contains(" INNER JOIN dbo.FW_FWSegIRRData "))
                            JoinStatement += " INNER JOIN dbo.FW_FWSegIRRData WITH (NOLOCK) ON dbo.SIGNAL_Location.FWSegID = dbo.FW_FWSegIRRData.FWSegID ";
                        break;
                    case "#savedfilter":
                        // A LEFT JOIN keeps locations that are not in the saved filter; for them,
                        // #SavedFilter.ID is null.
                        JoinStatement += " LEFT JOIN #SavedFilter ON dbo.SIGNAL_Location.ID=#SavedFilter.ID";
                        break;
                    case "zlkfw_fips":
                        if (!JoinStatement.Contains("  INNER JOIN dbo.zlkFW_FIPS "))
                        {
                            // The derived table unions the left and right county of the location's
                            // segment, so a location matches a FIPS row for either side. Example:
                            // CountyL 33 and CountyR 33 give one row after UNION removes
                            // duplicates, while 33 and 41 give two.
                            JoinStatement += " INNER JOIN (SELECT dbo.SIGNAL_Location.ID, dbo.FW_FWSegMst.CountyL AS County FROM dbo.SIGNAL_Location WITH (NOLOCK) INNER JOIN dbo.FW_FWSegMst WITH (NOLOCK) ON dbo.SIGNAL_Location.FWSegID=dbo.FW_FWSegMst.ID ";
                            JoinStatement += " UNION SELECT dbo.SIGNAL_Location.ID, dbo.FW_FWSegMst.CountyR as County FROM dbo.SIGNAL_Location WITH (NOLOCK) INNER JOIN dbo.FW_FWSegMst WITH (NOLOCK) ON dbo.SIGNAL_Location.FWSegID=dbo.FW_FWSegMst.ID) County ON dbo.SIGNAL_Location.ID=County.ID ";
                            JoinStatement += "  INNER JOIN dbo.zlkFW_FIPS WITH (NOLOCK) on dbo.zlkFW_FIPS.FIPSCO = County.County ";
                        }
                        break;
                    case "signal_hasdocattachments_view":
                        if (!JoinStatement.Contains(" INNER JOIN dbo.Signal_HasDocAttachments_VIEW "))
                            JoinStatement += " INNER JOIN dbo.Signal_HasDocAttachments_VIEW ON dbo.SIGNAL_Location.ID=dbo.Signal_HasDocAttachments_VIEW.SIGNALLocationID";
                        break;
                    case "trafficsignalcustomfields":
                        // A flag is used here instead of a Contains check because the lookup
                        // branch below can also add this same join.
                        if (joinedLocationCustomFields)  
                            break;
                        JoinStatement += " INNER JOIN SIGNAL_LocationCustomFields ON dbo.SIGNAL_Location.ID=SIGNAL_LocationCustomFields.ID ";
                        joinedLocationCustomFields = true;
                        break;
                    case "signal_location":
                        break;
                    default:
                        // Road segment tables and road filter temp tables are reached through
                        // ROAD_Segment, matched on FWSegID with MP inside BMP..EMP. BETWEEN is
                        // inclusive, so an MP equal to a segment boundary matches both adjoining
                        // segments.
                        if (table.EqualsIgnoreCase("road_Segment") || RoadFilterTempTables.Contains(table.ToLower()))//use road_segment for things like IntersectionLeg
                        {
                            if (!JoinStatement.Contains(" INNER JOIN dbo.ROAD_Segment "))
                                JoinStatement += " INNER JOIN dbo.ROAD_Segment WITH (NOLOCK) ON dbo.SIGNAL_Location.FWSegID = dbo.ROAD_Segment.FWSegID AND dbo.Signal_Location.MP BETWEEN dbo.ROAD_Segment.BMP AND dbo.ROAD_Segment.EMP ";
                        }
                        break;
                }

                // This runs for every table after the switch. A custom lookup table needs
                // SIGNAL_LocationCustomFields joined first, because its ON clause compares against
                // a column of that table.
                if (table.ToLower().Contains("signal_locationcustomfields_lk"))
                {
                    if (!joinedLocationCustomFields)
                    {
                        JoinStatement += " INNER JOIN SIGNAL_LocationCustomFields ON dbo.SIGNAL_Location.ID=SIGNAL_LocationCustomFields.ID ";
                        joinedLocationCustomFields = true;
                    }
                    // Picks the first lookup field whose name is contained in the table name, a
                    // containment test rather than equality. If no field matches, First throws
                    // InvalidOperationException.
                    ICustomColumn LookupCustomField = ((CustomFieldsDBSet)TrafficSignalCustomFieldsApp.DBContext.TrafficSignalCustomFields.CustomFieldHelper.CustomFieldsDBSet).CustomLookupFields.Keys.First(cc => table.ToLower().Contains(cc.Name.ToLower()));
                    var Table = ((CustomFieldsDBSet)TrafficSignalCustomFieldsApp.DBContext.TrafficSignalCustomFields.CustomFieldHelper.CustomFieldsDBSet).LookupInitializer(LookupCustomField).Table;
                    // Joins the lookup table on its ID column to the custom field column of the
                    // same name in SIGNAL_LocationCustomFields.
                    JoinStatement += " INNER JOIN " + Table.Schema + "." + Table.Name + " ON " + Table.Schema + "." + Table.Name + ".ID=SIGNAL_LocationCustomFields." + LookupCustomField.Name + " ";
                }
            }
            // The base class's joins are appended after all joins added here.
            return JoinStatement + base.RetrieveRecords_BuildJoinClause();
        }

        protected override String RetrieveRecords_BuildSelectStatement()
        {
            // DISTINCT is needed because one-to-many joins such as inspections, lenses or counties
            // repeat a location's shape row.
            return "SELECT DISTINCT shp.ID, shp.UID ";
        }

        protected override void RetrieveRecords_PopulateTempTables(SqlConnection connection)
        {
            // The base class's temp tables are built first. Only the four temp table names handled
            // below are built here, and any other criteria temp table name is ignored.
            base.RetrieveRecords_PopulateTempTables(connection);

            List<string> lstTables = ListCriteriaTempTables();
            foreach (string table in lstTables)
            {
                switch (table.ToLower())
                {
                    case "#commcab":
                        PopulateTempTable_CommCab(connection);
                        break;
                    case "#lastinsp":
                        PopulateTempTable_LastInsp(connection);
                        break;
                    case "#lens":
                        PopulateTempTable_Lens(connection);
                        break;
                    case "#participation":
                        PopulateTempTable_Participation(connection);
                        break;
                }
            }
        }
        #endregion
    }
}
