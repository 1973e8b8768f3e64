/*
 * Builds the culvert-specific SQL for record filtering: a record-count caption, the FROM, SELECT
 * and JOIN clauses of the retrieval query, and a set of session temp tables that filter criteria
 * can join to. RetrieveRecords_PopulateTempTables runs first on a connection and fills only the
 * temp tables named by the current criteria. RetrieveRecords_BuildJoinClause then adds one join
 * per criteria table, reusing shared parent joins. Every temp-table method checks whether its
 * #table already exists on the connection and skips all work if so, so a table lasts for the
 * connection's session and is never refreshed on a later call.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Core.Filter;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Roadsoft.Culvert.OM.PCL;
using VELVATEC.Common.DB;

namespace VELVATEC.Roadsoft.Culvert
{
	/// <summary>
	/// Filter builder for the culvert layer; the base FilterBuilder assembles the final query from
	/// the overridden pieces below.
	/// </summary>
	public class CulvertFilterBuilder : FilterBuilder
	{
		/// <summary>
		/// Hands the base the culvert layer type and the zlkFILTERFields_Culvert table name; the
		/// body adds nothing.
		/// </summary>
		public CulvertFilterBuilder() : base(RoadsoftLayerType.Culvert, "zlkFILTERFields_Culvert")
		{
		}

		public override string RetrievedRecordsCaptionForNoCriteria
		{
			get
			{
				// Stays 0 if the scalar is null or not an integer, so the caption then reads "0
				// Culvert(s) [unfiltered]".
				Int32 outInt;
				// NOLOCK allows a dirty read, so the count can include rows from uncommitted
				// transactions.
				Int32.TryParse(DALUtils.Inline.GetScalar(CoreUtils.GlobalUserInfo.ConnectionInfo, "SELECT COUNT(ID) FROM dbo.CULVERT WITH (NOLOCK)").ToSafeString(), out outInt);
				return string.Format("{0} Culvert(s) [unfiltered]", outInt);
			}
		}

	    /// <summary>
	    /// Fills #CulvRtgLast with one row per culvert from its latest rating; culverts with no
	    /// rating still get a row, dated '1900-01-01' with all three ratings 0.
	    /// </summary>
	    private void PopulateTempTable_CulvRtgLast(SqlConnection connection)
        {
            if (!CommonDBUtils.TempTableExists(connection, "#CulvRtgLast"))
            {
                // CulvertID is the primary key, so the latest-rating view must yield at most one
                // row per culvert or the insert below fails.
                String sql =
                    "CREATE TABLE #CulvRtgLast (CulvertID INTEGER NOT NULL PRIMARY KEY, RateDate varchar(10) NULL, \r\n   Rating TINYINT NULL, ChnnlRatng TINYINT NULL, WatrwayRtg TINYINT NULL)";
                DALUtils.Inline.ExecuteNonQuery(connection, sql);
                
                // Style 126 cut to varchar(10) leaves a yyyy-mm-dd string, so the text dates
                // compare in date order.
                sql =
@"INSERT INTO #CulvRtgLast (CulvertID, RateDate, Rating, ChnnlRatng, WatrwayRtg)
SELECT c.ID, COALESCE(CONVERT(varchar(10), r.RateDate, 126), '1900-01-01'), COALESCE(r.Rating,0),
      COALESCE(r.ChnnlRatng,0), COALESCE(WatrwayRtg,0)
FROM dbo.CULVERT c WITH (NOLOCK) 
	LEFT JOIN dbo.CulvertRatingHistoryLatest_VIEW r WITH (NOLOCK) ON c.ID=r.ID";

                DALUtils.Inline.ExecuteNonQuery(connection, sql);
            }

        }

        /// <summary>
        /// Breaks the memo of each culvert's newest rating into eight numeric component columns of
        /// #CulvRatingComponents.
        /// </summary>
        private void PopulateTempTable_CulvRatingComponents(SqlConnection connection)
        {
            if (!CommonDBUtils.TempTableExists(connection, "#CulvRatingComponents"))
            {
                // Every culvert gets a row of zeros first, so a culvert with no rating, no
                // matching label or a non-numeric value keeps 0 for that component. #lastRtg takes
                // the newest rating per culvert by RateDate, counting only ratings whose Rating,
                // ChnnlRatng and WatrwayRtg codes all exist in zlkCULV_Rating. Each component pass
                // runs the memo through dbo.[String.Split] on its label and then on '.', and
                // copies the text only where ISNUMERIC accepts it. #crTemp is truncated between
                // passes so one component's values never reach the next. Both helper tables are
                // dropped at the end, leaving only #CulvRatingComponents.
                String sql =
@"CREATE TABLE #CulvRatingComponents (CulvertID int NOT NULL PRIMARY KEY, StructuralDeterioration tinyint NOT NULL DEFAULT 0, InvertDeterioration tinyint NOT NULL DEFAULT 0,
	SectionDeformation tinyint NOT NULL DEFAULT 0, JointSeams tinyint NOT NULL DEFAULT 0, Blockage tinyint NOT NULL DEFAULT 0, 
	Scour tinyint NOT NULL DEFAULT 0, Slab tinyint NOT NULL DEFAULT 0, Abutment tinyint NOT NULL DEFAULT 0);

INSERT INTO #CulvRatingComponents (CulvertID) SELECT ID FROM dbo.CULVERT;

CREATE TABLE #crTemp (CulvertID int NOT NULL PRIMARY KEY, Rating varchar(max));

CREATE TABLE #lastRtg (ID INT NOT NULL PRIMARY KEY, Memo varchar(max));

;WITH cte AS 
	(
		SELECT ROW_NUMBER() OVER(PARTITION BY c.ID ORDER BY r.RateDate DESC) AS rownum, 
			c.ID,
			r.Memo
		FROM dbo.CULVERT c
			INNER JOIN dbo.CULV_Ratings r ON c.ID=r.CulvertID
			INNER JOIN dbo.zlkCULV_Rating lkpRtg ON r.Rating=lkpRtg.Code
			INNER JOIN dbo.zlkCULV_Rating lkpChn ON r.ChnnlRatng=lkpChn.Code
			INNER JOIN dbo.zlkCULV_Rating lkpW ON r.WatrwayRtg=lkpW.Code
			)
INSERT INTO #lastRtg SELECT ID, Memo from cte WHERE rownum=1;

-- StructuralDeterioration
INSERT INTO #crTemp
SELECT ID, dbo.[String.Split](dbo.[String.Split](Memo,'Structural Deterioration=',1), '.',0) 
FROM #lastRtg
WHERE Memo like '%Structural Deterioration=%'

UPDATE cr SET cr.StructuralDeterioration=t.Rating
FROM #CulvRatingComponents cr INNER JOIN #crTemp t ON cr.CulvertID=t.CulvertID
WHERE ISNUMERIC(t.Rating)=1

TRUNCATE TABLE #crTemp

-- InvertDeterioration
INSERT INTO #crTemp
SELECT ID, dbo.[String.Split](dbo.[String.Split](Memo,'Invert Deterioration=',1), '.',0) 
FROM #lastRtg
WHERE Memo like '%Invert Deterioration=%'

UPDATE cr SET cr.InvertDeterioration=t.Rating
FROM #CulvRatingComponents cr INNER JOIN #crTemp t ON cr.CulvertID=t.CulvertID
WHERE ISNUMERIC(t.Rating)=1

TRUNCATE TABLE #crTemp

-- SectionDeformation
INSERT INTO #crTemp
SELECT ID, dbo.[String.Split](dbo.[String.Split](Memo,'Section Deformation=',1), '.',0) 
FROM #lastRtg
WHERE Memo like '%Section Deformation=%'

UPDATE cr SET cr.SectionDeformation=t.Rating
FROM #CulvRatingComponents cr INNER JOIN #crTemp t ON cr.CulvertID=t.CulvertID
WHERE ISNUMERIC(t.Rating)=1

TRUNCATE TABLE #crTemp

-- JointSeams
INSERT INTO #crTemp
SELECT ID, dbo.[String.Split](dbo.[String.Split](Memo,'Joint/Seams=',1), '.',0) 
FROM #lastRtg
WHERE Memo like '%Joint/Seams=%'

UPDATE cr SET cr.JointSeams=t.Rating
FROM #CulvRatingComponents cr INNER JOIN #crTemp t ON cr.CulvertID=t.CulvertID
WHERE ISNUMERIC(t.Rating)=1

TRUNCATE TABLE #crTemp

-- Blockage
INSERT INTO #crTemp
SELECT ID, dbo.[String.Split](dbo.[String.Split](Memo,'Blockage=',1), '.',0) 
FROM #lastRtg
WHERE Memo like '%Blockage=%'

UPDATE cr SET cr.Blockage=t.Rating
FROM #CulvRatingComponents cr INNER JOIN #crTemp t ON cr.CulvertID=t.CulvertID
WHERE ISNUMERIC(t.Rating)=1

TRUNCATE TABLE #crTemp

-- Scour
INSERT INTO #crTemp
SELECT ID, dbo.[String.Split](dbo.[String.Split](Memo,'Scour=',1), '.',0) 
FROM #lastRtg
WHERE Memo like '%Scour=%'

UPDATE cr SET cr.Scour=t.Rating
FROM #CulvRatingComponents cr INNER JOIN #crTemp t ON cr.CulvertID=t.CulvertID
WHERE ISNUMERIC(t.Rating)=1

TRUNCATE TABLE #crTemp

-- Slab
INSERT INTO #crTemp
SELECT ID, dbo.[String.Split](dbo.[String.Split](Memo,'Slab=',1), '.',0) 
FROM #lastRtg
WHERE Memo like '%Slab=%'

UPDATE cr SET cr.Slab=t.Rating
FROM #CulvRatingComponents cr INNER JOIN #crTemp t ON cr.CulvertID=t.CulvertID
WHERE ISNUMERIC(t.Rating)=1

TRUNCATE TABLE #crTemp

-- Abutment
INSERT INTO #crTemp
SELECT ID, dbo.[String.Split](dbo.[String.Split](Memo,'Abutment=',1), '.',0) 
FROM #lastRtg
WHERE Memo like '%Abutment=%'

UPDATE cr SET cr.Abutment=t.Rating
FROM #CulvRatingComponents cr INNER JOIN #crTemp t ON cr.CulvertID=t.CulvertID
WHERE ISNUMERIC(t.Rating)=1;

drop table #crTemp
drop table #lastRtg";

                // Unlike the other temp-table methods, this batch is passed an extra argument of
                // 300.
                DALUtils.Inline.ExecuteNonQuery(connection, sql, 300);
            }
        }

        /// <summary>
        /// Fills #CulvActLast with the maintenance rows of each culvert's latest MaintDate;
        /// culverts without maintenance get a single '1900-01-01' row with zeros.
        /// </summary>
        private void PopulateTempTable_CulvActLast(SqlConnection connection)
        {
            if (!CommonDBUtils.TempTableExists(connection, "#CulvActLast"))
            {
                // The key spans CulvertID, MaintDate and Activity, so one culvert can have several
                // rows, one per activity done on its latest date.
                String sql = "CREATE TABLE #CulvActLast (CulvertID INTEGER NOT NULL, MaintDate VARCHAR(10) NOT NULL, \r\n" +
                             "   Activity TINYINT NOT NULL, ActType TINYINT NULL, Authorizat TINYINT NULL, PRIMARY KEY (CulvertID, MaintDate, Activity))";
                DALUtils.Inline.ExecuteNonQuery(connection, sql);
				
				// The inner query finds each culvert's latest date, and the second LEFT JOIN pulls
				// every maintenance row on that date; DISTINCT collapses identical rows before
				// they reach the key.
				sql = @"INSERT INTO #CulvActLast (CulvertID, MaintDate, Activity, ActType, Authorizat)
SELECT DISTINCT c.ID, ISNULL(CONVERT(varchar(10), r.MaintDate, 126), '1900-01-01'), ISNULL(r.Activity,0),
      ISNULL(r.ActType,0), ISNULL(Authorizat,0)
FROM dbo.CULVERT c WITH (NOLOCK) 
	LEFT JOIN (
            SELECT CulvertID, MAX(Maintdate) MaxDate
            FROM dbo.CULV_Maint WITH (NOLOCK)
            GROUP BY CulvertID
				) MaxDates ON c.ID = MaxDates.CulvertID
	LEFT JOIN dbo.CULV_Maint r WITH (NOLOCK) ON MaxDates.MaxDate = r.MaintDate and MaxDates.CulvertID = r.CulvertID";

				DALUtils.Inline.ExecuteNonQuery(connection, sql);
            }

        }

        /// <summary>
        /// Fills #inspection with one row per culvert from the latest-inspection view, with
        /// '1900-01-01' and zero ratings for culverts never inspected.
        /// </summary>
        private void PopulateTempTable_Inspection(SqlConnection connection)
        {
            if (!CommonDBUtils.TempTableExists(connection, "#inspection"))
            {
                String sql =
                    "CREATE TABLE #inspection (CulvertID INTEGER NOT NULL PRIMARY KEY, InspectionDate varchar(10) NULL, \r\n   CulvertBarrel TINYINT NULL, VicinityAndAppurtenantStructures TINYINT NULL)";
                DALUtils.Inline.ExecuteNonQuery(connection, sql);
                
                // Dates use the same style-126, 10-character form as #CulvRtgLast, so the two
                // compare the same way.
                sql = @"INSERT INTO #inspection (CulvertID, InspectionDate, CulvertBarrel, VicinityAndAppurtenantStructures)
SELECT c.ID, COALESCE(CONVERT(varchar(10), i.InspectionDate, 126), '1900-01-01'), COALESCE(i.CulvertBarrel,0),
      COALESCE(i.VicinityAndAppurtenantStructures,0)
FROM dbo.CULVERT c WITH (NOLOCK) 
	LEFT JOIN dbo.CulvertInspectionLatest_VIEW i WITH (NOLOCK) ON c.ID=i.CulvertID";

                DALUtils.Inline.ExecuteNonQuery(connection, sql);
            }
        }

        /// <summary>
        /// Fills #inspectiontext with the latest inspector and memo, turning nulls into empty
        /// strings.
        /// </summary>
        private void PopulateTempTable_InspectionText(SqlConnection connection)
        {
            if (!CommonDBUtils.TempTableExists(connection, "#inspectiontext"))
            {
                String sql =
                    "CREATE TABLE #inspectiontext (CulvertID INTEGER NOT NULL PRIMARY KEY, Inspector varchar(max) NULL, Memo varchar(max) NULL)";
                DALUtils.Inline.ExecuteNonQuery(connection, sql);
                
                // INNER JOIN, unlike #inspection, so culverts without an inspection have no row
                // here at all.
                sql = @"INSERT INTO #inspectiontext (CulvertID, Inspector, Memo)
SELECT c.ID, ISNULL(i.Inspector, ''), ISNULL(i.Memo, '')
FROM dbo.CULVERT c WITH (NOLOCK) 
	INNER JOIN dbo.CulvertInspectionLatest_VIEW i WITH (NOLOCK) ON c.ID=i.CulvertID";

                DALUtils.Inline.ExecuteNonQuery(connection, sql);
            }
        }

		/// <summary>
		/// Flags culverts whose cover depth is positive but whose cover unit is 0.
		/// </summary>
		private void PopulateTempTable_UndefCulvertCoverUnits(SqlConnection connection)
        {
            if (!CommonDBUtils.TempTableExists(connection, "#UndefCulvertCoverUnits"))
            {
                String sql = "CREATE TABLE #UndefCulvertCoverUnits (CulvertID INTEGER NOT NULL PRIMARY KEY, HasUndefinedCulvertCoverUnits bit)";
                DALUtils.Inline.ExecuteNonQuery(connection, sql);
                // Only flagged culverts get a row, each with value 1; a culvert that doesn't match
                // is absent, not stored as 0.
                sql = @"INSERT INTO #UndefCulvertCoverUnits 
SELECT DISTINCT ID, 1 AS HasUndefinedCulvertCoverUnits 
FROM dbo.Culvert WITH (NOLOCK) WHERE CovrUnit=0 AND DepthCovr>0";
				
                DALUtils.Inline.ExecuteNonQuery(connection, sql);
            }
        }
		
		/// <summary>
		/// Flags culverts with unit code 0 where any one of the four road or invert elevations is
		/// positive; as with the other unit tables, only matches get a row.
		/// </summary>
		private void PopulateTempTable_UndefCulvertElevationUnits(SqlConnection connection)
        {
            if (!CommonDBUtils.TempTableExists(connection, "#UndefCulvertElevationUnits"))
            {
                String sql = "CREATE TABLE #UndefCulvertElevationUnits (CulvertID INTEGER NOT NULL PRIMARY KEY, HasUndefinedCulvertElevationUnits bit)";
                DALUtils.Inline.ExecuteNonQuery(connection, sql);
                sql = @"INSERT INTO #UndefCulvertElevationUnits 
SELECT DISTINCT ID, 1 AS HasUndefinedCulvertElevationUnits 
FROM dbo.Culvert WITH (NOLOCK) WHERE ElevUnit=0 AND (UpRoadElev>0 OR DnRoadElev>0 OR UpInvertElev>0 OR DnInvertElev>0)";
				
                DALUtils.Inline.ExecuteNonQuery(connection, sql);
            }
        }
		
		/// <summary>
		/// Flags culverts with a positive length and length unit 0.
		/// </summary>
		private void PopulateTempTable_UndefCulvertLengthUnits(SqlConnection connection)
        {
            if (!CommonDBUtils.TempTableExists(connection, "#UndefCulvertLengthUnits"))
            {
                String sql = "CREATE TABLE #UndefCulvertLengthUnits (CulvertID INTEGER NOT NULL PRIMARY KEY, HasUndefinedCulvertLengthUnits bit)";
                DALUtils.Inline.ExecuteNonQuery(connection, sql);
                sql = @"INSERT INTO #UndefCulvertLengthUnits 
SELECT DISTINCT ID, 1 AS HasUndefinedCulvertLengthUnits 
FROM dbo.Culvert WITH (NOLOCK) WHERE LengthUnit=0 AND Length>0";
				
                DALUtils.Inline.ExecuteNonQuery(connection, sql);
            }
        }
		
		/// <summary>
		/// Flags culverts with a positive rise and rise unit 0.
		/// </summary>
		private void PopulateTempTable_UndefCulvertRiseUnits(SqlConnection connection)
        {
            if (!CommonDBUtils.TempTableExists(connection, "#UndefCulvertRiseUnits"))
            {
                String sql = "CREATE TABLE #UndefCulvertRiseUnits (CulvertID INTEGER NOT NULL PRIMARY KEY, HasUndefinedCulvertRiseUnits bit)";
                DALUtils.Inline.ExecuteNonQuery(connection, sql);
                sql = @"INSERT INTO #UndefCulvertRiseUnits 
SELECT DISTINCT ID, 1 AS HasUndefinedCulvertRiseUnits 
FROM dbo.Culvert WITH (NOLOCK) WHERE RiseUnit=0 AND Rise>0";
				
                DALUtils.Inline.ExecuteNonQuery(connection, sql);
            }
        }
		
		/// <summary>
		/// Flags culverts with unit code 0 where height or width, either one, is positive.
		/// </summary>
		private void PopulateTempTable_UndefCulvertSizeUnits(SqlConnection connection)
        {
            if (!CommonDBUtils.TempTableExists(connection, "#UndefCulvertSizeUnits"))
            {
                String sql = "CREATE TABLE #UndefCulvertSizeUnits (CulvertID INTEGER NOT NULL PRIMARY KEY, HasUndefinedCulvertSizeUnits bit)";
                DALUtils.Inline.ExecuteNonQuery(connection, sql);
                sql = @"INSERT INTO #UndefCulvertSizeUnits 
SELECT DISTINCT ID, 1 AS HasUndefinedCulvertSizeUnits 
FROM dbo.Culvert WITH (NOLOCK) WHERE (Height>0 OR Width>0) AND SizeUnit=0";
				
                DALUtils.Inline.ExecuteNonQuery(connection, sql);
            }
        }
		
		/// <summary>
		/// Flags culverts with a positive span and span unit 0.
		/// </summary>
		private void PopulateTempTable_UndefCulvertSpanUnits(SqlConnection connection)
        {
            if (!CommonDBUtils.TempTableExists(connection, "#UndefCulvertSpanUnits"))
            {
                String sql = "CREATE TABLE #UndefCulvertSpanUnits (CulvertID INTEGER NOT NULL PRIMARY KEY, HasUndefinedCulvertSpanUnits bit)";
                DALUtils.Inline.ExecuteNonQuery(connection, sql);
                sql = @"INSERT INTO #UndefCulvertSpanUnits 
SELECT DISTINCT ID, 1 AS HasUndefinedCulvertSpanUnits 
FROM dbo.Culvert WITH (NOLOCK) WHERE SpanUnit=0 AND Span>0";
				
                DALUtils.Inline.ExecuteNonQuery(connection, sql);
            }
        }

		/// <summary>
		/// Builds the saved-filter temp table through a fresh CulvertFilterBuilder rather than this
		/// instance.
		/// </summary>
		protected override void PopulateTempTable_SavedFilter(SqlConnection connection, Boolean equals, List<Int16> filterIDs)
		{
			using (CulvertFilterBuilder cfb = new CulvertFilterBuilder())
			{
				// The fresh builder gets this builder's custom-field set before the base uses it;
				// the using block disposes it once the base call returns.
				cfb.CustomFieldsDBSet = CustomFieldsDBSet;

				base.PopulateTempTable_SavedFilter(connection, equals, filterIDs, cfb, "dbo.CULVERT");
			}
		}

	    /// <summary>
	    /// The inner join to RSUser.TTK_Culvert_FEA leaves out any culvert with no row there, and
	    /// its alias shp is what the SELECT reads.
	    /// </summary>
	    protected override string RetrieveRecords_BuildFromStatement()
	    {
	        return "FROM dbo.CULVERT WITH (NOLOCK) INNER JOIN RSUser.TTK_Culvert_FEA shp WITH (NOLOCK) ON dbo.CULVERT.ID=shp.ID";
	    }

        /// <summary>
        /// Turns each table named by the criteria into a join on dbo.CULVERT, checking the clause
        /// built so far so that shared parents are joined once. For example, criteria on both
        /// culv_streamcrossingerosion and culv_streamcrossingspan give one survey join, then the
        /// erosion join, then the span join.
        /// </summary>
        protected override String RetrieveRecords_BuildJoinClause()
        {
            String joinClause = String.Empty;
            var tables = ListCriteriaTables();
            // Both the "culvertcustomfields" case and the lookup block below can add the
            // CulvertCustomFields join; this flag keeps it to one.
            Boolean isCulvertCustomFieldsAdded = false;
            foreach (String table in tables)
            {
                switch (table.ToLower())
                {
                    case "culvertcustomfields":
                        if (!isCulvertCustomFieldsAdded)
                        {
                            joinClause += " INNER JOIN " + "CulvertCustomFields" + " ON dbo.Culvert.ID=CulvertCustomFields.ID ";
                            isCulvertCustomFieldsAdded = true;
                        }
                        break;
                    case "culv_streamcrossingsurvey":
                        if (!joinClause.Contains(" INNER JOIN dbo.CULV_StreamCrossingSurvey"))
                            joinClause += " INNER JOIN dbo.CULV_StreamCrossingSurvey WITH (NOLOCK) ON dbo.CULVERT.ID=dbo.CULV_StreamCrossingSurvey.CulvertID ";
                        break;
                    // A work order is reached through CULV_WOCulv, so that link table is joined
                    // first unless it is already present.
                    case "culv_workorder":
                        if (!joinClause.Contains(" INNER JOIN " + "CULV_WorkOrder" + " "))
                        {
                            if (!joinClause.Contains(" INNER JOIN " + "CULV_WOCulv" + " "))
                                joinClause += " INNER JOIN " + "CULV_WOCulv" + " WITH (NOLOCK) ON dbo." + "CULVERT" + ".ID=CULV_WOCulv.CulvertID ";
                            joinClause += " INNER JOIN " + "CULV_WorkOrder" + " WITH (NOLOCK) ON CULV_WOCulv.WOItemID=CULV_WorkOrder.ID ";
                        }
                        break;
                    case "culv_streamcrossingerosion":
                        if (!joinClause.Contains(" INNER JOIN dbo.CULV_StreamCrossingSurvey"))
                            joinClause += " INNER JOIN dbo.CULV_StreamCrossingSurvey WITH (NOLOCK) ON dbo.CULVERT.ID=dbo.CULV_StreamCrossingSurvey.CulvertID ";
                        joinClause += " INNER JOIN dbo.CULV_StreamCrossingErosion WITH (NOLOCK) ON dbo.CULV_StreamCrossingSurvey.ID=dbo.CULV_StreamCrossingErosion.SurveyID ";
                        break;
                    case "culv_streamcrossingspan":
                        if (!joinClause.Contains(" INNER JOIN dbo.CULV_StreamCrossingSurvey"))
                            joinClause += " INNER JOIN dbo.CULV_StreamCrossingSurvey WITH (NOLOCK) ON dbo.CULVERT.ID=dbo.CULV_StreamCrossingSurvey.CulvertID ";
                        joinClause += " INNER JOIN dbo.CULV_StreamCrossingSpan WITH (NOLOCK) ON dbo.CULV_StreamCrossingSurvey.ID=dbo.CULV_StreamCrossingSpan.SurveyID ";
                        break;
                    case "fw_fwsegmst":
                        if (!joinClause.Contains(" INNER JOIN dbo.FW_FWSegMst "))
                            joinClause += " INNER JOIN dbo.FW_FWSegMst WITH (NOLOCK) ON dbo.CULVERT.FWSegID=dbo.FW_FWSegMst.ID ";
                        break;
                    // Added without a duplicate check, unlike most cases.
                    case "fw_fwsegirrdata":
                        joinClause += " INNER JOIN dbo.FW_FWSegIRRData WITH (NOLOCK) on dbo.CULVERT.FWSegID=dbo.FW_FWSegIRRData.FWSegID";
                        break;
                    // The road segment is the one whose BMP..EMP range holds the culvert's MP;
                    // traffic is a LEFT JOIN, so segments without traffic rows are kept.
                    case "road_traffic":
                        if (!joinClause.Contains(" INNER JOIN dbo.ROAD_Segment "))
                            joinClause += " INNER JOIN dbo.ROAD_Segment WITH (NOLOCK) ON dbo.CULVERT.FWSegID=dbo.ROAD_Segment.FWSegID AND dbo.CULVERT.MP>=dbo.ROAD_Segment.BMP AND dbo.CULVERT.MP<=dbo.ROAD_Segment.EMP ";
                        joinClause += " LEFT JOIN dbo.ROAD_Traffic WITH (NOLOCK) ON dbo.ROAD_Segment.ID=dbo.ROAD_Traffic.SegmentID ";
                        break;
                    case "zlkfw_fips":
                        if (!joinClause.Contains(" INNER JOIN dbo.ROAD_Segment "))
                            joinClause += " INNER JOIN dbo.ROAD_Segment WITH (NOLOCK) ON dbo.CULVERT.FWSegID=dbo.ROAD_Segment.FWSegID AND dbo.CULVERT.MP>=dbo.ROAD_Segment.BMP AND dbo.CULVERT.MP<=dbo.ROAD_Segment.EMP ";
                        joinClause += " INNER JOIN zlkFW_FIPS WITH (NOLOCK) ON ROAD_Segment.CityTwp=zlkFW_FIPS.FIPSCODE ";
                        break;
                    // LEFT JOIN keeps culverts missing from #SavedFilter, so criteria can test
                    // #SavedFilter.ID for null.
                    case "#savedfilter":
                        joinClause += " LEFT JOIN #SavedFilter ON dbo.CULVERT.ID=#SavedFilter.ID";
                        break;
                    // The base table is already in the FROM clause.
                    case "culvert":
                        //nop
                        break;
                    default:
                        // The BETWEEN here is inclusive, the same test as the >= and <= form
                        // above, and the Contains check matches either form, so ROAD_Segment is
                        // joined once.
                        if (table.EqualsIgnoreCase("road_segment") || RoadFilterTempTables.Contains(table.ToLower()))
                        {
                            if (!joinClause.Contains(" INNER JOIN dbo.ROAD_Segment "))
                                joinClause += " INNER JOIN dbo.ROAD_Segment WITH (NOLOCK) ON dbo.CULVERT.FWSegID=dbo.ROAD_Segment.FWSegID AND dbo.CULVERT.MP BETWEEN dbo.ROAD_Segment.BMP AND dbo.ROAD_Segment.EMP ";
                        }
                        else if (!(table.ToLower().Contains("culvertcustomfields_lk") || joinClause.ToLower().Contains(" join " + table.ToLower() + " ")))
                        {
                            // Any other table, temp tables included, is assumed to carry a
                            // CulvertID column; custom lookup tables are skipped here and joined
                            // in the block below.
                            joinClause += " INNER JOIN " + table + " ON dbo." + "CULVERT" + ".ID = " + table + "." + "CulvertID" + " ";
                        }
                        break;
                }
                // Runs after the switch for any custom lookup table, so CulvertCustomFields is
                // joined before the lookup table that hangs off it.
                if (table.ToLower().Contains("culvertcustomfields_lk"))
                {
                    if (!isCulvertCustomFieldsAdded)
                    {
                        joinClause += " INNER JOIN " + "CulvertCustomFields" + " ON dbo.Culvert.ID=CulvertCustomFields.ID ";
                        isCulvertCustomFieldsAdded = true;
                    }
                    var customFieldsDBSet = (DALRINOR.Entity.Storage.CustomFieldsDBSet)CulvertCustomFieldsApp.DBContext.CulvertCustomFields.CustomFieldHelper.CustomFieldsDBSet;
                    // Picks the first custom lookup column whose name appears in the table name;
                    // First throws InvalidOperationException if none matches.
                    var customColumn = customFieldsDBSet.CustomLookupFields.Keys.First(cc => table.ToLower().Contains(cc.Name.ToLower()));
                    var lookupTableAttribute =
                        customFieldsDBSet.LookupInitializer(customColumn).Table
                        ;
                    // Joins the lookup table's ID to the matching column of CulvertCustomFields,
                    // using the schema and name from the table attribute.
                    joinClause += " INNER JOIN " + lookupTableAttribute.Schema + "." + lookupTableAttribute.Name + " ON " + lookupTableAttribute.Schema + "." + lookupTableAttribute.Name + ".ID=CulvertCustomFields." + customColumn.Name + " ";
                }
            }
            // The base class's joins are appended after all culvert joins.
            return joinClause += base.RetrieveRecords_BuildJoinClause();
        }

        protected override String RetrieveRecords_BuildSelectStatement()
        {
            // DISTINCT is needed because one-to-many joins such as work orders, spans or
            // #CulvActLast rows can repeat a culvert.
            return "SELECT DISTINCT shp.ID, shp.UID ";
        }

        /// <summary>
        /// Fills the base temp tables first, then only those culvert temp tables the criteria list;
        /// names matched by no case are ignored.
        /// </summary>
        protected override void RetrieveRecords_PopulateTempTables(SqlConnection connection)
        {
            base.RetrieveRecords_PopulateTempTables(connection);
            foreach (String tempTable in ListCriteriaTempTables())
            {
                switch (tempTable.ToLower())
                {
					case "#culvrtglast":
						PopulateTempTable_CulvRtgLast(connection);
                        break;
                    case "#culvactlast":
						PopulateTempTable_CulvActLast(connection);
                        break;
                    case "#undefculvertcoverunits":
                        PopulateTempTable_UndefCulvertCoverUnits(connection);
                        break;
                    case "#undefculvertelevationunits":
                        PopulateTempTable_UndefCulvertElevationUnits(connection);
                        break;
                    case "#undefculvertlengthunits":
                        PopulateTempTable_UndefCulvertLengthUnits(connection);
                        break;
                    case "#undefculvertriseunits":
                        PopulateTempTable_UndefCulvertRiseUnits(connection);
                        break;
					case "#undefculvertsizeunits":
                        PopulateTempTable_UndefCulvertSizeUnits(connection);
                        break;
                    case "#undefculvertspanunits":
                        PopulateTempTable_UndefCulvertSpanUnits(connection);
                        break;
                    case "#culvratingcomponents":
                        PopulateTempTable_CulvRatingComponents(connection);
                        break;
					case "#inspection":
						PopulateTempTable_Inspection(connection);
						break;
					case "#inspectiontext":
						PopulateTempTable_InspectionText(connection);
						break;
                }
            }
        }
	}
}
