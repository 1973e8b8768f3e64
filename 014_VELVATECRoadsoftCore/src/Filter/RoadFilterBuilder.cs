/*
 * Builds the road-segment side of the filter engine by overriding FilterBuilder hooks. Before
 * records are retrieved, RetrieveRecords_PopulateTempTables creates a session temp table for each
 * temp table named by the current criteria. RetrieveRecords_BuildJoinClause then joins those
 * tables, plus other criteria tables, onto dbo.ROAD_Segment, and the FROM, SELECT and GROUP BY
 * overrides add the rest of the query, which yields one row per segment with its mileage. Once
 * built, a temp table stays on the connection and later calls reuse it. Save and
 * SaveMapSelectionAsFilter keep FILTER_ManualRoadSegments in step with the saved filter ID, and
 * the caption members report segment counts and centerline miles.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.CustomFields;
using DALRINOR.Common.DB.PCL.DALUtils;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Entity.Storage;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Common.DB;

namespace VELVATEC.Roadsoft.Core.Filter
{
    /// <summary>
    /// The temp tables here are keyed by SegmentID, but several of them, such as the curb,
    /// shoulder, county, history and URCI tables, can hold more than one row per segment. Joining
    /// one of those repeats a segment's row. The SELECT statement divides the summed mileage by the
    /// row count to undo that repetition.
    /// </summary>
    public class RoadFilterBuilder : FilterBuilder
    {
        public RoadFilterBuilder() : base(RoadsoftLayerType.Road, "zlkFILTERFields_Road") { }

        /// <summary>
        /// Runs a new count-and-sum query each time it is read; nothing is cached. It reflects
        /// every row in dbo.ROAD_Segment, whatever criteria are set.
        /// </summary>
        public override string RetrievedRecordsCaptionForNoCriteria
        {
            get
            {
                var count = 0;
                decimal mileage = 0;
                // COUNT and SUM without GROUP BY give one row. WITH (NOLOCK) reads without shared
                // locks, so the totals can include uncommitted changes made by other sessions.
                using (DataTable dtCountAndMileage = DAL.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "SELECT COUNT(ID) as ct, SUM(Emp-Bmp) as mlg FROM dbo.ROAD_Segment WITH (NOLOCK)"))
                {
                    // With no rows, count and mileage both stay 0.
                    if (dtCountAndMileage.Rows.Count > 0)
                    {
                        var countAndMiles = dtCountAndMileage.Rows[0];
                        // Both values pass through ToSafeString and TryParse, so a value that does
                        // not parse leaves count or mileage at 0 instead of throwing.
                        Int32.TryParse(countAndMiles["ct"].ToSafeString(), out count);
                        Decimal.TryParse(countAndMiles["mlg"].ToSafeString(), out mileage);
                    }
                }

                // Mileage uses the decimal's default formatting, so 1200 segments totalling
                // 845.312 miles read "1200 Segments/845.312 centerline Miles [unfiltered]".
                return $"{count} Segments/{mileage} centerline Miles [unfiltered]";
            }
        }
        /// <summary>
        /// Builds one row per segment holding its latest base rating, or 0 for a segment that has
        /// no row in ROAD_LatestBaseRating_VIEW.
        /// </summary>
        void PopulateTempTable_BaseRatings(SqlConnection connection)
        {

            // Every private PopulateTempTable_ method has this guard. A temp table lives for the
            // whole connection session, so a table that already exists is reused as it is and is
            // not refreshed with newer data.
            if (!CommonDBUtils.TempTableExists(connection, "#BaseRatings"))
            {
                string sql = "CREATE TABLE #BaseRatings (SegmentID INTEGER NOT NULL PRIMARY KEY, BaseRating TINYINT NOT NULL)";
                DAL.Inline.ExecuteNonQuery(connection, sql);

                // The second SELECT adds a 0 row only for segments the view lacks. A LEFT JOIN on
                // #BaseRatings therefore finds a value for every segment, and a criterion on 0 can
                // match unrated segments.
                sql = "INSERT INTO #BaseRatings (SegmentID, BaseRating) SELECT SegmentID, BaseCond FROM ROAD_LatestBaseRating_VIEW WITH (NOLOCK) " +
                        "UNION SELECT s.ID, 0 FROM ROAD_Segment s WITH (NOLOCK) " +
                        "LEFT JOIN ROAD_LatestBaseRating_VIEW v WITH (NOLOCK) ON v.SegmentID=s.ID WHERE v.SegmentID IS NULL";
                DAL.Inline.ExecuteNonQuery(connection, sql);
            }
        }

        /// <summary>
        /// Lists each county on either side of a segment, taken from the FW_FWSegMst row that the
        /// segment's FWSegID points to.
        /// </summary>
        void PopulateTempTable_County(SqlConnection connection)
        {
            if (!CommonDBUtils.TempTableExists(connection, "#County"))
            {
                string sql = "CREATE TABLE #County (SegmentID INTEGER NOT NULL, County SMALLINT NOT NULL, PRIMARY KEY (SegmentID, County))";
                DAL.Inline.ExecuteNonQuery(connection, sql);
                // UNION removes duplicate pairs, which keeps the composite primary key valid.
                // CountyL 5 and CountyR 5 give one row (ID, 5), while 5 and 7 give two rows. A
                // segment with no FW_FWSegMst match gets no row.
                sql = "INSERT INTO #County SELECT s.ID, f.CountyL AS County FROM dbo.ROAD_Segment s WITH (NOLOCK) " +
                        "INNER JOIN dbo.FW_FWSegMst f WITH (NOLOCK) ON s.FWSegID=f.ID " +
                        "UNION SELECT s.ID, f.CountyR AS County FROM dbo.ROAD_Segment s WITH (NOLOCK) " +
                        "INNER JOIN dbo.FW_FWSegMst f WITH (NOLOCK) ON s.FWSegID=f.ID";
                DAL.Inline.ExecuteNonQuery(connection, sql);
            }
        }

        /// <summary>
        /// Holds IBR data for segments that have ROAD_IBR rows, then adds a zero-filled row for
        /// each unpaved segment that has none.
        /// </summary>
        void PopulateTempTable_IBR(SqlConnection connection)
        {
            if (!CommonDBUtils.TempTableExists(connection, "#IBR"))
            {
                // The Latest* columns come from ROAD_LatestIBRRating_VIEW. The unprefixed columns
                // come from ROAD_IBR, and IBRRating is recomputed from the three component ratings
                // by dbo.ROAD_IBR_Calculate_Rating.
                string sql = @"CREATE TABLE #IBR (
                              SegmentID INTEGER NOT NULL,
                              LatestWidthRating TINYINT, 
	                           LatestDrainageRating TINYINT,
                              LatestStructureRating TINYINT, 
                              LatestRatingDate smalldatetime,
	                           LatestRatingYear SMALLINT,
                              LatestIBRRating TINYINT, 
	                           WidthRating TINYINT,
                              DrainageRating TINYINT,
	                           StructureRating TINYINT,
                              RatingDate smalldatetime,
                              RatingYear SMALLINT, 
	                           IBRRating TINYINT,
                              Memo VARCHAR(Max), 
	                           EditedBy VARCHAR(Max),
                              StructurePreset TINYINT)";

                DAL.Inline.ExecuteNonQuery(connection, sql);

                // The ;WITH CTE is preceded by a semicolon because T-SQL requires the statement
                // before a WITH to be terminated. The string.Join call inlines the two SurfTypeID
                // enum values as a comma-separated integer list for the IN clause.
                sql = $@"INSERT INTO #IBR
select i.SegmentID, vl.WidthRating AS LatestWidthRating, vl.DrainageRating AS LatestDrainageRating, 
	vl.StructureRating AS LatestStructureRating, vl.RSMDate AS LatestRatingDate, YEAR(vl.RSMDate) AS LatestRatingYear, 
	vl.IBRRating AS LatestIBRRating, i.WidthRating, i.DrainageRating, i.StructureRating, i.RatingDate, 
	YEAR(i.RatingDate) AS RatingYear, dbo.ROAD_IBR_Calculate_Rating(i.WidthRating, i.DrainageRating, i.StructureRating) AS IBRRating,
	i.Memo, i.EditedBy, IBRPre.StructureRating AS StructurePreset
from dbo.ROAD_LatestIBRRating_VIEW vl INNER JOIN dbo.ROAD_IBR i ON vl.SegmentID=i.SegmentID
	LEFT JOIN dbo.ROAD_IBR_Presets IBRPre ON IBRPre.SegmentID = i.SegmentID
ORDER BY i.SegmentID;
-- Now Add all unpaved road segments that have no IBR data
;with unpavedSegs AS (
	SELECT ID FROM dbo.ROAD_Segment seg INNER JOIN dbo.ROAD_zlk_SurfaceSubType sst ON seg.SurfaceSubType=sst.Code
	WHERE SurfTypeID IN ({string.Join(",", new[] { (int)SurfTypeID.SoilAggregate, (int)SurfTypeID.SoilNaturalGravel })}))
INSERT INTO #IBR
SELECT unpavedSegs.ID AS SegmentID, 0 AS LatestWidthRating, 0 AS LatestDrainageRating, 0 AS LatestStructureRating,
	'1900-01-01' AS LatestRatingDate, 0 AS LatestRatingYear, 0 as LatestIBRRating, 0 AS WidthRating,
	0 AS DrainageRating, 0 AS StructureRating, '1900-01-01' AS RatingDate, 0 AS RatingYear, 0 AS IBRRating,
	'' AS Memo, '' AS EditedBy, 0 AS StructurePreset
FROM unpavedSegs LEFT JOIN dbo.ROAD_IBR ibr ON unpavedSegs.ID=ibr.SegmentID WHERE IBR.SegmentID IS NULL";
                // The second INSERT matches only segments whose surface subtype maps to one of
                // those two surface types and that have no ROAD_IBR row. It fills them with zeros,
                // empty strings and a fixed placeholder date.
                DAL.Inline.ExecuteNonQuery(connection, sql);
            }
        }

        /// <summary>
        /// Lists the distinct curb configurations on a segment's left and right sides. Segments
        /// with no ROAD_CurbGutter row get a single 0 row.
        /// </summary>
        void PopulateTempTable_CurbGutterConfig(SqlConnection connection)
        {
            if (!CommonDBUtils.TempTableExists(connection, "#CurbGutterConfig"))
            {
                string sql = "CREATE TABLE #CurbGutterConfig (SegmentID Integer NOT NULL, CurbGutterConfig TinyInt NOT NULL, PRIMARY KEY (SegmentID, CurbGutterConfig))";
                DAL.Inline.ExecuteNonQuery(connection, sql);
                // With ConfigurationL 2 and ConfigurationR 3 the segment gets two rows, and with 2
                // and 2 it gets one. UNION's de-duplication is what keeps the (SegmentID,
                // CurbGutterConfig) primary key from being violated.
                sql = "INSERT INTO #CurbGutterConfig SELECT SegmentID, ConfigurationL AS CurbConfig FROM dbo.ROAD_CurbGutter WITH (NOLOCK) " +
                    "UNION SELECT SegmentID, ConfigurationR AS CurbConfig FROM dbo.ROAD_CurbGutter WITH (NOLOCK) " +
                    "UNION SELECT s.ID, 0 FROM dbo.ROAD_Segment s WITH (NOLOCK) LEFT OUTER JOIN dbo.ROAD_CurbGutter c WITH (NOLOCK) ON c.SegmentID=s.ID WHERE c.SegmentID Is Null ";
                DAL.Inline.ExecuteNonQuery(connection, sql);
            }
        }

        /// <summary>
        /// Same left/right UNION pattern as #CurbGutterConfig, applied to RevealL and RevealR, with
        /// a 0 row for segments that have no curb data.
        /// </summary>
        void PopulateTempTable_CurbGutterReveal(SqlConnection connection)
        {
            if (!CommonDBUtils.TempTableExists(connection, "#CurbGutterReveal"))
            {
                string sql = "CREATE TABLE #CurbGutterReveal (SegmentID Integer NOT NULL, CurbReveal TinyInt NOT NULL, PRIMARY KEY (SegmentID, CurbReveal))";
                DAL.Inline.ExecuteNonQuery(connection, sql);
                sql = "INSERT INTO #CurbGutterReveal SELECT SegmentID, RevealL AS CurbRvl FROM dbo.ROAD_CurbGutter WITH (NOLOCK) " +
                "UNION SELECT SegmentID, RevealR AS CurbRvl FROM dbo.ROAD_CurbGutter WITH (NOLOCK) " +
                "UNION SELECT s.ID, 0 FROM dbo.ROAD_Segment s WITH (NOLOCK) LEFT OUTER JOIN dbo.ROAD_CurbGutter c WITH (NOLOCK) ON c.SegmentID=s.ID WHERE c.SegmentID Is Null";
                DAL.Inline.ExecuteNonQuery(connection, sql);
            }
        }

        /// <summary>
        /// Same left/right UNION pattern applied to RatingL and RatingR, with a 0 row for segments
        /// that have no curb data.
        /// </summary>
        void PopulateTempTable_CurbGutterRtg(SqlConnection connection)
        {
            if (!CommonDBUtils.TempTableExists(connection, "#CurbGutterRtg"))
            {
                string sql = "CREATE TABLE #CurbGutterRtg (SegmentID Integer NOT NULL, CurbGutterRtg TinyInt NOT NULL, PRIMARY KEY (SegmentID, CurbGutterRtg))";
                DAL.Inline.ExecuteNonQuery(connection, sql);
                sql = "INSERT INTO #CurbGutterRtg SELECT SegmentID, RatingL AS CurbRating FROM dbo.ROAD_CurbGutter WITH (NOLOCK) " +
                "UNION SELECT SegmentID, RatingR AS CurbRating FROM dbo.ROAD_CurbGutter WITH (NOLOCK) " +
                "UNION SELECT s.ID, 0 FROM dbo.ROAD_Segment s WITH (NOLOCK) LEFT OUTER JOIN dbo.ROAD_CurbGutter c WITH (NOLOCK) ON c.SegmentID=s.ID WHERE c.SegmentID Is Null";
                DAL.Inline.ExecuteNonQuery(connection, sql);
            }
        }

        /// <summary>
        /// Unlike the other curb tables, this one adds no 0 row, so only segments that have a
        /// ROAD_CurbGutter row appear in it.
        /// </summary>
        void PopulateTempTable_CurbGutterRtgYr(SqlConnection connection)
        {
            if (!CommonDBUtils.TempTableExists(connection, "#CurbGutterRtgYr"))
            {
                string sql = "CREATE TABLE #CurbGutterRtgYr (SegmentID Integer NOT NULL, CurbGutterRtgYr smallint, PRIMARY KEY (SegmentID, CurbGutterRtgYr))";
                DAL.Inline.ExecuteNonQuery(connection, sql);
                sql = "INSERT INTO #CurbGutterRtgYr SELECT SegmentID, RatingYearL AS CurbRtgYr FROM dbo.ROAD_CurbGutter WITH (NOLOCK) " +
                "UNION SELECT SegmentID, RatingYearR AS CurbRtgYr FROM dbo.ROAD_CurbGutter WITH (NOLOCK)";
                DAL.Inline.ExecuteNonQuery(connection, sql);
            }
        }

        /// <summary>
        /// Same left/right UNION pattern applied to TypeL and TypeR, with a 0 row for segments that
        /// have no curb data.
        /// </summary>
        void PopulateTempTable_CurbGutterType(SqlConnection connection)
        {
            if (!CommonDBUtils.TempTableExists(connection, "#CurbGutterType"))
            {
                string sql = "CREATE TABLE #CurbGutterType (SegmentID INTEGER NOT NULL, CurbGutterType TINYINT NOT NULL, PRIMARY KEY (SegmentID, CurbGutterType))";
                DAL.Inline.ExecuteNonQuery(connection, sql);
                sql = "INSERT INTO #CurbGutterType SELECT SegmentID, TypeL AS CurbType FROM dbo.ROAD_CurbGutter WITH (NOLOCK) " +
                "UNION SELECT SegmentID, TypeR AS CurbType FROM dbo.ROAD_CurbGutter WITH (NOLOCK) " +
                "UNION SELECT s.ID, 0 FROM dbo.ROAD_Segment s WITH (NOLOCK) LEFT OUTER JOIN dbo.ROAD_CurbGutter c WITH (NOLOCK) ON c.SegmentID=s.ID WHERE c.SegmentID Is Null";
                DAL.Inline.ExecuteNonQuery(connection, sql);
            }
        }

        /// <summary>
        /// Like #CurbGutterRtgYr, this holds rows only for segments present in ROAD_CurbGutter, one
        /// per distinct left/right year built.
        /// </summary>
        void PopulateTempTable_CurbGutterYrBuilt(SqlConnection connection)
        {
            if (!CommonDBUtils.TempTableExists(connection, "#CurbGutterYrBuilt"))
            {
                string sql = "CREATE TABLE #CurbGutterYrBuilt (SegmentID Integer NOT NULL, CurbGutterYrBuilt SmallInt NOT NULL, PRIMARY KEY (SegmentID, CurbGutterYrBuilt))";
                DAL.Inline.ExecuteNonQuery(connection, sql);
                sql = "INSERT INTO #CurbGutterYrBuilt SELECT SegmentID, YearBuiltL AS CurbYrBuilt FROM dbo.ROAD_CurbGutter WITH (NOLOCK) " +
                "UNION SELECT SegmentID, YearBuiltR AS CurbYrBuilt FROM dbo.ROAD_CurbGutter WITH (NOLOCK)";
                DAL.Inline.ExecuteNonQuery(connection, sql);
            }
        }

        /// <summary>
        /// Holds CurrRating only for segments that ROAD_PavedUnpaved_VIEW marks as paved. Unpaved
        /// segments have no row here.
        /// </summary>
        void PopulateTempTable_CurrentRating(SqlConnection connection)
        {
            if (!CommonDBUtils.TempTableExists(connection, "#CurrentRating"))
            {
                string sql = "CREATE TABLE #CurrentRating (SegmentID INTEGER NOT NULL, CurrRating SMALLINT NULL)";
                DAL.Inline.ExecuteNonQuery(connection, sql);
                // The CTE restricts rows to paved segments. The index is created in the same
                // batch, after the rows are loaded.
                sql = $@";with pavedSegs AS (SELECT ID FROM dbo.ROAD_PavedUnpaved_VIEW WHERE Paved={(int)Paved.paved})
INSERT INTO #CurrentRating 
SELECT s.ID,  s.CurrRating
FROM dbo.ROAD_Segment s INNER JOIN pavedSegs ON s.ID=pavedSegs.ID;
CREATE INDEX IX_tmpCurrRating on #CurrentRating (SegmentID)";
                DAL.Inline.ExecuteNonQuery(connection, sql);
            }
        }

        /// <summary>
        /// Same pattern as #BaseRatings, applied to the latest drain condition. DISTINCT and UNION
        /// together keep the (SegmentID, DrainRating) key unique.
        /// </summary>
        void PopulateTempTable_DrainRatings(SqlConnection connection)
        {
            if (!CommonDBUtils.TempTableExists(connection, "#DrainRatings"))
            {
                string sql = "CREATE TABLE #DrainRatings (SegmentID INTEGER NOT NULL, DrainRating TINYINT NOT NULL ,PRIMARY KEY  CLUSTERED ([SegmentID] ASC, [DrainRating] ASC))";
                DAL.Inline.ExecuteNonQuery(connection, sql);

                sql = "INSERT INTO #DrainRatings (SegmentID, DrainRating) SELECT distinct SegmentID, DrainCond FROM ROAD_LatestDrainRating_VIEW WITH (NOLOCK) " +
                        "UNION SELECT s.ID, 0 FROM ROAD_Segment s WITH (NOLOCK) LEFT JOIN ROAD_LatestDrainRating_VIEW v WITH (NOLOCK) ON v.SegmentID=s.ID WHERE v.SegmentID IS NULL";
                DAL.Inline.ExecuteNonQuery(connection, sql);
            }
        }

        /// <summary>
        /// #Generic1 through #Generic4 follow one pattern: one row per segment, with 0 substituted
        /// when the segment has no ROAD_GenericFields row or the field is NULL.
        /// </summary>
        void PopulateTempTable_Generic1(SqlConnection connection)
        {
            if (!CommonDBUtils.TempTableExists(connection, "#Generic1"))
            {
                string sql = "CREATE TABLE #Generic1 (SegmentID INTEGER NOT NULL, Generic1 SMALLINT NOT NULL)";
                DAL.Inline.ExecuteNonQuery(connection, sql);
                sql = "INSERT INTO #Generic1 SELECT s.ID,  IsNull(g.Generic1, 0) FROM dbo.ROAD_Segment s WITH (NOLOCK) LEFT JOIN dbo.ROAD_GenericFields g WITH (NOLOCK) on g.SegmentID=s.ID";
                DAL.Inline.ExecuteNonQuery(connection, sql);
            }
        }

        void PopulateTempTable_Generic2(SqlConnection connection)
        {
            if (!CommonDBUtils.TempTableExists(connection, "#Generic2"))
            {
                string sql = "CREATE TABLE #Generic2 (SegmentID INTEGER NOT NULL, Generic2 SMALLINT NOT NULL)";
                DAL.Inline.ExecuteNonQuery(connection, sql);
                sql = "INSERT INTO #Generic2 SELECT s.ID,  IsNull(g.Generic2, 0) FROM dbo.ROAD_Segment s WITH (NOLOCK) LEFT JOIN dbo.ROAD_GenericFields g WITH (NOLOCK) on g.SegmentID=s.ID";
                DAL.Inline.ExecuteNonQuery(connection, sql);
            }
        }

        void PopulateTempTable_Generic3(SqlConnection connection)
        {
            if (!CommonDBUtils.TempTableExists(connection, "#Generic3"))
            {
                string sql = "CREATE TABLE #Generic3 (SegmentID INTEGER NOT NULL, Generic3 SMALLINT NOT NULL)";
                DAL.Inline.ExecuteNonQuery(connection, sql);
                sql = "INSERT INTO #Generic3 SELECT s.ID,  IsNull(g.Generic3, 0) FROM dbo.ROAD_Segment s WITH (NOLOCK) LEFT JOIN dbo.ROAD_GenericFields g WITH (NOLOCK) on g.SegmentID=s.ID";
                DAL.Inline.ExecuteNonQuery(connection, sql);
            }
        }

        void PopulateTempTable_Generic4(SqlConnection connection)
        {
            if (!CommonDBUtils.TempTableExists(connection, "#Generic4"))
            {
                string sql = "CREATE TABLE #Generic4 (SegmentID INTEGER NOT NULL, Generic4 SMALLINT NOT NULL)";
                DAL.Inline.ExecuteNonQuery(connection, sql);
                sql = "INSERT INTO #Generic4 SELECT s.ID,  IsNull(g.Generic4, 0) FROM dbo.ROAD_Segment s WITH (NOLOCK) LEFT JOIN dbo.ROAD_GenericFields g WITH (NOLOCK) on g.SegmentID=s.ID";
                DAL.Inline.ExecuteNonQuery(connection, sql);
            }
        }

        /// <summary>
        /// Gives every segment exactly one row. The CASE turns a view value of 1 into 1 and
        /// anything else, including the NULL from a missing view row, into 0.
        /// </summary>
        void PopulateTempTable_HasDocs(SqlConnection connection)
        {
            if (!CommonDBUtils.TempTableExists(connection, "#HasDocs"))
            {
                string sql = "CREATE TABLE #HasDocs (SegmentID INTEGER NOT NULL, HasDocs BIT NOT NULL)";
                DAL.Inline.ExecuteNonQuery(connection, sql);
                sql = @"INSERT INTO #HasDocs 
SELECT s.ID, CASE v.HasDocs WHEN 1 THEN 1 ELSE 0 END 
FROM dbo.ROAD_Segment s LEFT JOIN dbo.ROAD_HasDocAttachments_VIEW v ON s.ID=v.SegmentID;
CREATE INDEX IX_tmpHasDocs on #HasDocs (SegmentID)";
                DAL.Inline.ExecuteNonQuery(connection, sql);
            }
        }

        /// <summary>
        /// Holds one row per ROAD_History record of each paved segment. A paved segment with no
        /// history still gets one row, with Rating 0, EditedBy empty and Purpose 0.
        /// </summary>
        void PopulateTempTable_History(SqlConnection connection)
        {
            if (!CommonDBUtils.TempTableExists(connection, "#History"))
            {
                string sql = "CREATE TABLE #History (SegmentID INTEGER NOT NULL, RSMDate varchar(10) NULL, Rating SMALLINT NOT NULL, EditedBy varchar(255) NULL, Purpose tinyint NULL)";
                DAL.Inline.ExecuteNonQuery(connection, sql);
                // CONVERT style 126 is ISO 8601. Cutting it to varchar(10) keeps only the
                // yyyy-mm-dd date part, so dates compare correctly as text.
                sql = $@";with pavedSegs AS (SELECT ID FROM dbo.ROAD_PavedUnpaved_VIEW WHERE Paved={(int)Paved.paved})
INSERT INTO #History 
SELECT s.ID,  IsNull(CONVERT(varchar(10), h.RSMDate, 126),NULL) AS RSMDate, IsNull(h.Rating,0) AS Rating,
	ISNULL(h.EditedBy,'') AS EditedBy, ISNULL(h.Purpose,0) AS Purpose
FROM dbo.ROAD_Segment s INNER JOIN pavedSegs ON s.ID=pavedSegs.ID 
	LEFT JOIN dbo.ROAD_History h WITH (NOLOCK) on h.SegmentID=s.ID;  
CREATE INDEX IX_tmpHistory on #History (SegmentID)";
                DAL.Inline.ExecuteNonQuery(connection, sql);
            }
        }

        /// <summary>
        /// Holds one row per paved segment with its latest surface rating. Missing values become 0
        /// or an empty string, except RSMDate, which stays NULL.
        /// </summary>
        void PopulateTempTable_LatestRating(SqlConnection connection)
        {
            if (!CommonDBUtils.TempTableExists(connection, "#LatestRating"))
            {
                string sql = @"CREATE TABLE #LatestRating (SegmentID INTEGER NOT NULL PRIMARY KEY, RSMDate varchar(10) NULL, RatingYear smallint NULL, 
   SurfCond SMALLINT NULL, EditedBy varchar(255) NULL, PurposeCode tinyint NULL)";
                DAL.Inline.ExecuteNonQuery(connection, sql);

                // SurfCond goes into the SurfCond column, and the view's Purpose value goes into
                // PurposeCode, matched by position in the INSERT.
                sql = $@";with pavedSegs AS (SELECT ID FROM dbo.ROAD_PavedUnpaved_VIEW WHERE Paved={(int)Paved.paved})
INSERT INTO #LatestRating 
SELECT s.ID,  IsNull(CONVERT(varchar(10), v.RSMDate, 126),NULL) AS RSMDate, isnull(v.RatingYear,0), IsNull(v.SurfCond,0),
   ISNULL(v.EditedBy,'') AS EditedBy, ISNULL(v.Purpose,0) AS Purpose
FROM dbo.ROAD_Segment s INNER JOIN pavedSegs ON s.ID=pavedSegs.ID 
	LEFT JOIN ROAD_LatestSurfaceRating_VIEW v WITH (NOLOCK) ON s.ID=v.SegmentID;";
                DAL.Inline.ExecuteNonQuery(connection, sql);
            }
        }

        /// <summary>
        /// Gives every segment one row from a LEFT JOIN. The date, year and code are all NULL when
        /// the view has no treatment for the segment.
        /// </summary>
        void PopulateTempTable_LatestTreatment(SqlConnection connection)
        {
            if (!CommonDBUtils.TempTableExists(connection, "#LatestTreatment"))
            {
                string sql = "CREATE TABLE #LatestTreatment (SegmentID INTEGER NOT NULL PRIMARY KEY, LastTreatmentDate varchar(10) NULL, TreatmentYear smallint NULL, TreatmentCode SMALLINT NULL)";
                DAL.Inline.ExecuteNonQuery(connection, sql);

                sql = "INSERT INTO #LatestTreatment (SegmentID, LastTreatmentDate, TreatmentYear, TreatmentCode) SELECT DISTINCT s.ID, CONVERT(varchar(10), v.LastTreatmentDate,126), v.TreatmentYear, v.TreatmentCode From dbo.ROAD_Segment s WITH (NOLOCK) LEFT JOIN dbo.ROAD_LatestTreatment_VIEW v WITH (NOLOCK) ON s.ID=v.SegmentID";
                DAL.Inline.ExecuteNonQuery(connection, sql);
            }
        }


        /// <summary>
        /// Holds the latest URCI sample per segment from URCI_LatestSample_View. Only segments with
        /// a sample get a row.
        /// </summary>
        void PopulateTempTable_LatestURCI(SqlConnection connection)
        {
            if (!CommonDBUtils.TempTableExists(connection, "#LatestURCI"))
            {
                string sql = @"CREATE TABLE #LatestURCI (SegmentID INTEGER NOT NULL, SampleID int, Inspector varchar(255), InspectionDate smalldatetime, TotalDeductValue smallint, qValue smallint,
                        URCI smallint, Remarks varchar(max), AvgURCI smallint)";
                DAL.Inline.ExecuteNonQuery(connection, sql);

                sql = @"INSERT INTO #LatestURCI
                SELECT sv.SegmentID, sv.SampleID, sv.Inspector, sv.InspectionDate, sv.TotalDeductValue, sv.qValue, sv.URCI, sv.Remarks, sv.AvgURCI
                FROM dbo.URCI_LatestSample_View sv WITH (NOLOCK)
                CREATE INDEX IX_tmpLatestURCI on #LatestURCI (SegmentID);";
                DAL.Inline.ExecuteNonQuery(connection, sql);
            }
        }

        /// <summary>
        /// Copies the distress rows of the samples that appear in URCI_LatestSample_View. The join
        /// clause links this table to #LatestURCI on SampleID, so #LatestURCI must also exist.
        /// </summary>
        void PopulateTempTable_LatestURCIData(SqlConnection connection)
        {
            if (!CommonDBUtils.TempTableExists(connection, "#LatestURCIData"))
            {
                string sql = @"CREATE TABLE #LatestURCIData (SampleID int, DistressType smallint, Severity varchar(1), Quantity numeric(6,1), Density numeric(6,1), DeductValue smallint)";
                DAL.Inline.ExecuteNonQuery(connection, sql);

                sql = @"INSERT INTO #LatestURCIData
                SELECT d.SampleID, d.DistressType, d.Severity, d.Quantity, d.Density, d.DeductValue
                FROM dbo.URCI_SampleData d WITH (NOLOCK)
                  INNER JOIN dbo.URCI_LatestSample_View v WITH (NOLOCK) ON v.SampleID=d.SampleID
                CREATE INDEX IX_tmpLatestURCIData on #LatestURCIData (SampleID);";
                DAL.Inline.ExecuteNonQuery(connection, sql);
            }
        }

        /// <summary>
        /// Holds one row per segment with a bit flag for each attribute where the segment disagrees
        /// with its FW_FWSegMst counterpart.
        /// </summary>
        void PopulateTempTable_MIREDiffs(SqlConnection connection)
        {
            if (!CommonDBUtils.TempTableExists(connection, "#MIREDiffs"))
            {
                // Every flag defaults to 0, so the seeding INSERT below needs to supply only
                // SegmentID.
                string sql = "CREATE TABLE #MIREDiffs (SegmentID INT NOT NULL, MIRESurfTypeDiff bit DEFAULT (0), MIREThroughLanesDiff bit DEFAULT (0)," +
                    "\r\n\tMIREMedianTypeDiff bit DEFAULT (0), MIREFacilityTypeDiff bit DEFAULT (0), MIREOwnershipDiff bit DEFAULT (0)," +
                    "\r\n\tMIRETravelDirectionDiff bit DEFAULT (0), MIREAccessControlDiff bit DEFAULT (0), MIRELanesThruLanesDiff bit DEFAULT (0), MIREIsPavedDiff bit DEFAULT (0));";
                DAL.Inline.ExecuteNonQuery(connection, sql);
                // Each UPDATE raises one flag. Because != with a NULL on either side is not true,
                // a NULL value or a segment with no FW_FWSegMst match leaves its flag at 0.
                // MIRELanesThruLanesDiff compares two ROAD_Segment columns with each other.
                // MIREIsPavedDiff skips FW rows whose MDOTMIREIsPaved is 99.
                sql = @"INSERT INTO #MIREDiffs (SegmentID) SELECT ID FROM dbo.ROAD_Segment;

UPDATE md SET md.MIRESurfTypeDiff=1
FROM #MIREDiffs md INNER JOIN dbo.ROAD_Segment s ON md.SegmentID=s.ID
	INNER JOIN dbo.FW_FWSegMst f ON s.FWSegID=f.ID
WHERE s.MIRESurfaceType!=f.MDOTMIRESurfaceType;

UPDATE md SET md.MIREThroughLanesDiff=1
FROM #MIREDiffs md INNER JOIN dbo.ROAD_Segment s ON md.SegmentID=s.ID
	INNER JOIN dbo.FW_FWSegMst f ON s.FWSegID=f.ID
WHERE s.ThruLanes!=f.MDOTMIREThroughLanes;

UPDATE md SET md.MIREMedianTypeDiff=1
FROM #MIREDiffs md INNER JOIN dbo.ROAD_Segment s ON md.SegmentID=s.ID
	INNER JOIN dbo.FW_FWSegMst f ON s.FWSegID=f.ID
WHERE s.MedianType!=f.MDOTMIREMedianType;

UPDATE md SET md.MIREFacilityTypeDiff=1
FROM #MIREDiffs md INNER JOIN dbo.ROAD_Segment s ON md.SegmentID=s.ID
	INNER JOIN dbo.FW_FWSegMst f ON s.FWSegID=f.ID
WHERE s.FacilityType!=f.MDOTMIREFacilityType;

UPDATE md SET md.MIREOwnershipDiff=1
FROM #MIREDiffs md INNER JOIN dbo.ROAD_Segment s ON md.SegmentID=s.ID
	INNER JOIN dbo.FW_FWSegMst f ON s.FWSegID=f.ID
WHERE s.GovOwner!=f.MDOTMIREOwnership;

UPDATE md SET md.MIRETravelDirectionDiff=1
FROM #MIREDiffs md INNER JOIN dbo.ROAD_Segment s ON md.SegmentID=s.ID
	INNER JOIN dbo.FW_FWSegMst f ON s.FWSegID=f.ID
WHERE s.DividedDirection!=f.MDOTMIRETravelDirection;

UPDATE md SET md.MIREAccessControlDiff=1
FROM #MIREDiffs md INNER JOIN dbo.ROAD_Segment s ON md.SegmentID=s.ID
	INNER JOIN dbo.FW_FWSegMst f ON s.FWSegID=f.ID
WHERE s.AccessControl!=f.MDOTMIREAccessControl;

UPDATE md SET md.MIRELanesThruLanesDiff=1
FROM #MIREDiffs md INNER JOIN dbo.ROAD_Segment s ON md.SegmentID=s.ID
WHERE s.Lanes!=s.ThruLanes;

UPDATE md SET md.MIREIsPavedDiff=1
FROM #MIREDiffs md INNER JOIN ROAD_Segment s ON md.SegmentID=s.ID
	INNER JOIN dbo.FW_FWSegMst f ON s.FWSegID=f.ID
	INNER JOIN dbo.ROAD_PavedUnpaved_VIEW v ON md.SegmentID=v.ID
WHERE f.MDOTMIREIsPaved!=CAST(v.Paved AS tinyint) AND f.MDOTMIREIsPaved!=99;

CREATE INDEX IX_tmpMIREDiffs on #MIREDiffs (SegmentID)";
                DAL.Inline.ExecuteNonQuery(connection, sql);
            }
        }

        /// <summary>
        /// Holds a single owner code per segment, chosen by three UNIONed branches.
        /// </summary>
        void PopulateTempTable_OwnerAgency(SqlConnection connection)
        {
            if (!CommonDBUtils.TempTableExists(connection, "#OwnerAgency"))
            {
                string sql = "CREATE TABLE #OwnerAgency (SegmentID INTEGER NOT NULL PRIMARY KEY, OwnerAgency int)";
                DAL.Inline.ExecuteNonQuery(connection, sql);

                // A segment with Act51=1 gets -1. Otherwise it gets OwnerFips when that is
                // non-zero and OwnerCo when OwnerFips is 0 or NULL. For example, OwnerFips 0 with
                // OwnerCo 33 gives 33.
                sql = "INSERT INTO #OwnerAgency \r\n" +
                "SELECT ID, -1 FROM dbo.ROAD_Segment WHERE Act51=1\r\n" +
                "UNION SELECT s.ID, f.OwnerFips FROM dbo.ROAD_Segment s INNER JOIN dbo.FW_FWSegMst f ON s.FWSegID=f.ID WHERE ISNULL(f.OwnerFips,0)!=0 AND Act51!=1\r\n" +
                "UNION SELECT s.ID, f.OwnerCo FROM dbo.ROAD_Segment s INNER JOIN dbo.FW_FWSegMst f ON s.FWSegID=f.ID WHERE ISNULL(f.OwnerFips,0)=0 AND Act51!=1";
                DAL.Inline.ExecuteNonQuery(connection, sql);
            }
        }

        /// <summary>
        /// Holds one row per project whose segment range on the same PRNo contains the road
        /// segment.
        /// </summary>
        void PopulateTempTable_Project(SqlConnection connection)
        {
            if (!CommonDBUtils.TempTableExists(connection, "#Project"))
            {
                string sql = "CREATE TABLE #Project (SegmentID INTEGER NOT NULL, SubTypeID int, ActivityID int, ProjectNum varchar(50), Location varchar(120), Description varchar(255), StartDate smalldatetime, FinishDate smalldatetime, SourceFund varchar(255), Status smallint, EstimCosts bigint, TotalCosts bigint, Memo varchar(max), IsReactionary bit, HasWarranty bit)";
                DAL.Inline.ExecuteNonQuery(connection, sql);

                // Containment is full, not overlap. With a project range of 1.0–3.0, a segment at
                // 1.5–2.0 is included, while 2.5–3.5 is not, even though the two ranges overlap.
                sql = "INSERT INTO #Project SELECT s.ID, p.SubTypeID, p.ActivityID, p.ProjectNum, p.Location, p.Description, p.StartDate, p.FinishDate, p.SourceFund, p.Status, p.EstimCosts, p.TotalCosts, p.Memo, p.IsReactionary, p.HasWarranty FROM dbo.ROAD_Segment s WITH (NOLOCK) INNER JOIN dbo.PROJ_Segment pseg WITH (NOLOCK) ON s.PRNo=pseg.PRNo INNER JOIN dbo.PROJECT p WITH (NOLOCK) ON pseg.ProjectID=p.ID WHERE s.BMP>=pseg.BMP AND s.EMP<=pseg.EMP; CREATE INDEX IX_tmpProject on #Project (SegmentID)";
                DAL.Inline.ExecuteNonQuery(connection, sql);
            }
        }

        /// <summary>
        /// Uses the same full-containment rule as #Project, against RoutineMaintenance_Segment and
        /// RoutineMaintenance_scheduled.
        /// </summary>
        void PopulateTempTable_RoutineMaintenance(SqlConnection connection)
        {
            if (!CommonDBUtils.TempTableExists(connection, "#RMaint"))
            {
                string sql = "CREATE TABLE #RMaint (SegmentID INTEGER NOT NULL,  Kind int,  Location varchar(120), Description varchar(255), StartDate smalldatetime, FinishDate smalldatetime, SourceFund varchar(255), Status smallint, EstimatedCosts bigint, TotalCosts bigint, Memo varchar(max))";
                DAL.Inline.ExecuteNonQuery(connection, sql);

                sql = "INSERT INTO #RMaint SELECT s.ID,  p.Kind,  p.Location, p.Description, p.StartDate, p.FinishDate, p.SourceFund, p.Status, p.EstimatedCosts, p.TotalCosts, p.Memo FROM dbo.ROAD_Segment s WITH (NOLOCK) INNER JOIN dbo.RoutineMaintenance_Segment pseg WITH (NOLOCK) ON s.PRNo=pseg.PRNo INNER JOIN dbo.RoutineMaintenance_scheduled p WITH (NOLOCK) ON pseg.RMaintID=p.ID WHERE s.BMP>=pseg.BMP AND s.EMP<=pseg.EMP; CREATE INDEX IX_tmpRMaint on #RMaint (SegmentID)";
                DAL.Inline.ExecuteNonQuery(connection, sql);
            }
        }

        /// <summary>
        /// Same pattern as #DrainRatings, applied to the latest ride condition, with a 0 row for
        /// segments the view lacks.
        /// </summary>
        void PopulateTempTable_RideRatings(SqlConnection connection)
        {
            if (!CommonDBUtils.TempTableExists(connection, "#RideRatings"))
            {
                string sql = "CREATE TABLE #RideRatings (SegmentID INTEGER NOT NULL, RideRating TINYINT NOT NULL ,PRIMARY KEY  CLUSTERED ([SegmentID] ASC, [RideRating] ASC))";
                DAL.Inline.ExecuteNonQuery(connection, sql);

                sql = "INSERT INTO #RideRatings (SegmentID, RideRating) SELECT distinct SegmentID, RideCond FROM ROAD_LatestRideRating_VIEW WITH (NOLOCK) " +
                        "UNION SELECT s.ID, 0 FROM ROAD_Segment s WITH (NOLOCK) LEFT JOIN ROAD_LatestRideRating_VIEW v WITH (NOLOCK) ON v.SegmentID=s.ID WHERE v.SegmentID IS NULL";
                DAL.Inline.ExecuteNonQuery(connection, sql);
            }
        }

        /// <summary>
        /// Hands the base overload a separate RoadFilterBuilder that shares this instance's
        /// CustomFieldsDBSet, together with the segment table name. The using block disposes that
        /// helper once the base call returns.
        /// </summary>
        protected override void PopulateTempTable_SavedFilter(SqlConnection connection, bool equals, List<short> filterIDs)
        {
            using (var rfb = new RoadFilterBuilder { CustomFieldsDBSet = CustomFieldsDBSet })
            {
                PopulateTempTable_SavedFilter(connection, equals, filterIDs, rfb, "dbo.ROAD_Segment");
            }
        }
		
        /// <summary>
        /// Collects the distinct types across the four shoulder positions. Segments with no
        /// ROAD_Shoulder row get a single 0 row.
        /// </summary>
        void PopulateTempTable_ShoulderType(SqlConnection connection)
        {
            if (!CommonDBUtils.TempTableExists(connection, "#ShoulderType"))
            {
                string sql = "CREATE TABLE #ShoulderType (SegmentID INTEGER NOT NULL, ShoulderType TINYINT NOT NULL, PRIMARY KEY (SegmentID, ShoulderType))";
                DAL.Inline.ExecuteNonQuery(connection, sql);
                // If TypeL1 and TypeR1 are 3 and TypeL2 and TypeR2 are 0, UNION leaves two rows, 0
                // and 3. That de-duplication is required by the composite primary key.
                sql = "INSERT INTO #ShoulderType SELECT SegmentID, TypeL1 AS ShoulderType FROM dbo.ROAD_Shoulder WITH (NOLOCK) " +
                    "UNION SELECT SegmentID, TypeL2 AS ShoulderType FROM dbo.ROAD_Shoulder WITH (NOLOCK) " +
                    "UNION SELECT SegmentID, TypeR1 AS ShoulderType FROM dbo.ROAD_Shoulder WITH (NOLOCK) " +
                    "UNION SELECT SegmentID, TypeR2 AS ShoulderType FROM dbo.ROAD_Shoulder WITH (NOLOCK) " +
                    "UNION SELECT s.ID, 0 FROM dbo.ROAD_Segment s WITH (NOLOCK) LEFT OUTER JOIN dbo.ROAD_Shoulder sh WITH (NOLOCK) ON sh.SegmentID=s.ID WHERE sh.SegmentID Is Null";
                DAL.Inline.ExecuteNonQuery(connection, sql);
            }
        }

        /// <summary>
        /// Same four-position UNION as #ShoulderType. Widths of 8, 8, 4 and 4 give two rows, 4.00
        /// and 8.00.
        /// </summary>
        void PopulateTempTable_ShoulderWidth(SqlConnection connection)
        {
            if (!CommonDBUtils.TempTableExists(connection, "#ShoulderWidth"))
            {
                string sql = "CREATE TABLE #ShoulderWidth (SegmentID INTEGER NOT NULL, ShoulderWidth Decimal(5,2) NOT NULL, PRIMARY KEY (SegmentID, ShoulderWidth))";
                DAL.Inline.ExecuteNonQuery(connection, sql);
                sql = "INSERT INTO #ShoulderWidth SELECT SegmentID, WidthL1 AS ShoulderWidth FROM dbo.ROAD_Shoulder WITH (NOLOCK) " +
                "UNION SELECT SegmentID, WidthL2 AS ShoulderWidth FROM dbo.ROAD_Shoulder WITH (NOLOCK) " +
                "UNION SELECT SegmentID, WidthR1 AS ShoulderWidth FROM dbo.ROAD_Shoulder WITH (NOLOCK) " +
                "UNION SELECT SegmentID, WidthR2 AS ShoulderWidth FROM dbo.ROAD_Shoulder WITH (NOLOCK) " +
                "UNION SELECT s.ID, 0 FROM dbo.ROAD_Segment s WITH (NOLOCK) LEFT OUTER JOIN dbo.ROAD_Shoulder sh WITH (NOLOCK) ON sh.SegmentID=s.ID WHERE sh.SegmentID Is Null";
                DAL.Inline.ExecuteNonQuery(connection, sql);
            }
        }

        /// <summary>
        /// Copies ROAD_SurfaceDesign and then pads it with a default row for each segment that has
        /// no design.
        /// </summary>
        void PopulateTempTable_SurfaceDesign(SqlConnection connection)
        {
            if (!CommonDBUtils.TempTableExists(connection, "#SurfaceDesign"))
            {
                string sql = "SELECT * INTO #SurfaceDesign FROM ROAD_SurfaceDesign WITH (NOLOCK); ALTER TABLE #SurfaceDesign ADD CONSTRAINT PK_tmpSurfaceDesign PRIMARY KEY CLUSTERED (SegmentID)"; //select into gets all the table attributes
                DAL.Inline.ExecuteNonQuery(connection, sql);

                // The value list is positional, so it must match the column count and order of
                // ROAD_SurfaceDesign exactly. Adding or reordering a column there makes this
                // INSERT fail.
                sql = "INSERT INTO #SurfaceDesign SELECT s.ID,'',0,-1,'',-1,0,'',-1,0,0,0,-1,0,0,-1,0,0,0,0,0,0,0,0,-1,-1,'','','' FROM dbo.ROAD_Segment s WITH (NOLOCK) LEFT OUTER JOIN dbo.ROAD_SurfaceDesign sd WITH (NOLOCK) ON sd.SegmentID=s.ID WHERE sd.SegmentID Is Null";
                DAL.Inline.ExecuteNonQuery(connection, sql);
            }
        }

        /// <summary>
        /// Holds one row per treatment event whose activity type is above 0. Segments with no such
        /// event get one row with a NULL date and zeros.
        /// </summary>
        void PopulateTempTable_TreatmentHistory(SqlConnection connection)
        {
            if (!CommonDBUtils.TempTableExists(connection, "#TreatmentHistory"))
            {
                string sql = "CREATE TABLE #TreatmentHistory (SegmentID INTEGER NOT NULL, TreatmentDate varchar(10) NULL, TreatmentYear smallint NULL, TreatmentCode SMALLINT NULL);";
                DAL.Inline.ExecuteNonQuery(connection, sql);

                // The second INSERT reads #TreatmentHistory itself to find the segments that are
                // missing, so it must run after the first INSERT in the same batch.
                sql = "INSERT INTO #TreatmentHistory SELECT SegmentID, CONVERT(varchar(10),RSMDate,126), YEAR(RSMDate), Treatment FROM dbo.ROAD_History h WITH (NOLOCK) JOIN ROAD_zlk_Treatment t ON h.Treatment = t.ActivityID WHERE t.ActivityType > 0 " +
                        "INSERT INTO #TreatmentHistory SELECT s.ID, NULL, 0, 0 FROM dbo.ROAD_Segment s WITH (NOLOCK) LEFT JOIN #TreatmentHistory ON s.ID=#TreatmentHistory.SegmentID WHERE #TreatmentHistory.SegmentID IS NULL " +
                        "CREATE INDEX IX_tmpTreatmentHistory on #TreatmentHistory (SegmentID) ";
                DAL.Inline.ExecuteNonQuery(connection, sql);
            }
        }

        /// <summary>
        /// Unlike #LatestURCI, this takes every sample from URCI_SampleSegments_View, so a segment
        /// can have several rows.
        /// </summary>
        void PopulateTempTable_URCI(SqlConnection connection)
        {
            if (!CommonDBUtils.TempTableExists(connection, "#URCI"))
            {
                string sql = @"CREATE TABLE #URCI (SegmentID INTEGER NOT NULL, SampleID int, Inspector varchar(255), InspectionDate smalldatetime, TotalDeductValue smallint, qValue smallint,
                        URCI smallint, Remarks varchar(max), AvgURCI smallint)";
                DAL.Inline.ExecuteNonQuery(connection, sql);

                sql = @"INSERT INTO #URCI
                SELECT sv.SegmentID, sv.SampleID, sv.Inspector, sv.InspectionDate, sv.TotalDeductValue, sv.qValue, sv.URCI, sv.Remarks, sv.AvgURCI
                FROM dbo.URCI_SampleSegments_View sv WITH (NOLOCK)
                CREATE INDEX IX_tmpURCI on #URCI (SegmentID);";
                DAL.Inline.ExecuteNonQuery(connection, sql);
            }
        }

        /// <summary>
        /// Copies all sample distress data, not just the latest. The join clause reaches this table
        /// through #URCI.SampleID.
        /// </summary>
        void PopulateTempTable_URCIData(SqlConnection connection)
        {
            if (!CommonDBUtils.TempTableExists(connection, "#URCIData"))
            {
                string sql = @"CREATE TABLE #URCIData (SampleID int, DistressType smallint, Severity varchar(1), Quantity numeric(6,1), Density numeric(6,1), DeductValue smallint)";
                DAL.Inline.ExecuteNonQuery(connection, sql);

                sql = @"INSERT INTO #URCIData
                SELECT SampleID, DistressType, Severity, Quantity, Density, DeductValue
                FROM dbo.URCI_SampleData WITH (NOLOCK)
                CREATE INDEX IX_tmpURCIData on #URCIData (SampleID);";
                DAL.Inline.ExecuteNonQuery(connection, sql);
            }
        }

        /// <summary>
        /// Gives one row per segment, with YLR NULL when the view has no value for it.
        /// </summary>
        void PopulateTempTable_YLR(SqlConnection connection)
        {
            if (!CommonDBUtils.TempTableExists(connection, "#YLR"))
            {
                string sql = "CREATE TABLE #YLR (SegmentID INTEGER NOT NULL PRIMARY KEY, YLR SMALLINT NULL)";
                DAL.Inline.ExecuteNonQuery(connection, sql);

                sql = "INSERT INTO #YLR (SegmentID, YLR) SELECT s.ID, v.YLR FROM dbo.ROAD_Segment s WITH (NOLOCK) LEFT JOIN dbo.ROAD_YearLastResurfaced_VIEW v WITH (NOLOCK) ON s.ID=v.SegmentID";
                DAL.Inline.ExecuteNonQuery(connection, sql);
            }
        }

        /// <summary>
        /// The inner join to RSUser.TTK_RptSeg_FEA limits results to segments that have a row
        /// there, and supplies the shp alias used by SELECT and GROUP BY.
        /// </summary>
        protected override string RetrieveRecords_BuildFromStatement()
        {
            return "FROM dbo.ROAD_Segment WITH (NOLOCK) INNER JOIN RSUser.TTK_RptSeg_FEA shp WITH (NOLOCK) ON dbo.ROAD_Segment.ID=shp.ID";
        }

        /// <summary>
        /// Grouping by shp.ID folds the repeated rows from multi-row joins back into a single row
        /// per segment.
        /// </summary>
        protected override string RetrieveRecords_BuildGroupByStatement()
        {
            return "GROUP BY shp.ID, shp.UID";
        }

        /// <summary>
        /// Builds the join text by appending to the base class's joins. Each table from
        /// ListCriteriaTables is matched case-insensitively and gets one JOIN fragment.
        /// </summary>
        protected override string RetrieveRecords_BuildJoinClause()
        {
            var joinStatement = string.Empty;
            // The base joins are added first so that the duplicate checks below can see them too.
            joinStatement += base.RetrieveRecords_BuildJoinClause();

            foreach (var table in ListCriteriaTables())
            {
                // FW_FW* and the lookup tables are INNER JOINs, so segments with no matching row
                // drop out. Most temp tables are LEFT JOINs, which keep segments even when the
                // temp table has no row for them.
                switch (table.ToLower())
                {
                    case "fw_fwsegirrdata":
                        joinStatement += " INNER JOIN dbo.FW_FWSegIRRData WITH (NOLOCK) on dbo.ROAD_Segment.FWSegID=dbo.FW_FWSegIRRData.FWSegID";
                        break;
                    case "fw_fwsegmst":
                        joinStatement += " INNER JOIN dbo.FW_FWSegMst WITH (NOLOCK) ON dbo.ROAD_Segment.FWSegID=dbo.FW_FWSegMst.ID";
                        break;
                    case "project":
                        throw new NotImplementedException("Project is not yet ready for prime time.");
                    case "road_scheduledmaintenance":
                        joinStatement += " LEFT JOIN dbo.ROAD_ScheduledMaintenance WITH (NOLOCK) ON dbo.ROAD_Segment.ID=dbo.ROAD_ScheduledMaintenance.SegmentID";
                        break;
                    case "road_traffic":
                        joinStatement += " LEFT JOIN dbo.ROAD_Traffic WITH (NOLOCK) ON dbo.ROAD_Segment.ID=dbo.ROAD_Traffic.SegmentID";
                        break;
                    case "road_zlk_surfacesubtype":
                        joinStatement += " INNER JOIN dbo.ROAD_zlk_SurfaceSubType WITH (NOLOCK) ON dbo.ROAD_Segment.SurfaceSubType=dbo.ROAD_zlk_SurfaceSubType.Code";
                        break;
                    case "zlkfw_fips":
                        joinStatement += " INNER JOIN zlkFW_FIPS WITH (NOLOCK) ON ROAD_Segment.CityTwp=zlkFW_FIPS.FIPSCODE";
                        break;
                    case "#baseratings":
                        joinStatement += " LEFT JOIN #BaseRatings ON dbo.ROAD_Segment.ID=#BaseRatings.SegmentID";
                        break;
                    case "#curbgutterconfig":
                        joinStatement += " LEFT JOIN #CurbGutterConfig ON dbo.ROAD_Segment.ID=#CurbGutterConfig.SegmentID";
                        break;
                    case "#curbgutterreveal":
                        joinStatement += " LEFT JOIN #CurbGutterReveal ON dbo.ROAD_Segment.ID=#CurbGutterReveal.SegmentID";
                        break;
                    case "#curbgutterrtg":
                        joinStatement += " LEFT JOIN #CurbGutterRtg ON dbo.ROAD_Segment.ID=#CurbGutterRtg.SegmentID";
                        break;
                    case "#curbgutterrtgyr":
                        joinStatement += " LEFT JOIN #CurbGutterRtgYr ON dbo.ROAD_Segment.ID=#CurbGutterRtgYr.SegmentID";
                        break;
                    case "#curbguttertype":
                        joinStatement += " LEFT JOIN #CurbGutterType ON dbo.ROAD_Segment.ID=#CurbGutterType.SegmentID";
                        break;
                    case "#curbgutteryrbuilt":
                        joinStatement += " LEFT JOIN #CurbGutterYrBuilt ON dbo.ROAD_Segment.ID=#CurbGutterYrBuilt.SegmentID";
                        break;
                    case "#drainratings":
                        joinStatement += " LEFT JOIN #DrainRatings ON dbo.ROAD_Segment.ID=#DrainRatings.SegmentID";
                        break;
                    case "#generic1":
                        joinStatement += " LEFT JOIN #Generic1 ON dbo.ROAD_Segment.ID=#Generic1.SegmentID";
                        break;
                    case "#generic2":
                        joinStatement += " LEFT JOIN #Generic2 ON dbo.ROAD_Segment.ID=#Generic2.SegmentID";
                        break;
                    case "#generic3":
                        joinStatement += " LEFT JOIN #Generic3 ON dbo.ROAD_Segment.ID=#Generic3.SegmentID";
                        break;
                    case "#generic4":
                        joinStatement += " LEFT JOIN #Generic4 ON dbo.ROAD_Segment.ID=#Generic4.SegmentID";
                        break;
                    case "#ibr":
                        joinStatement += " LEFT JOIN #IBR ON dbo.ROAD_Segment.ID=#IBR.SegmentID";
                        break;
                    case "#latestrating":
                        joinStatement += " LEFT JOIN #LatestRating ON dbo.ROAD_Segment.ID=#LatestRating.SegmentID";
                        break;
                    case "#latesttreatment":
                        joinStatement += " LEFT JOIN #LatestTreatment ON dbo.ROAD_Segment.ID=#LatestTreatment.SegmentID";
                        break;
                    case "#rideratings":
                        joinStatement += " LEFT JOIN #RideRatings ON dbo.ROAD_Segment.ID=#RideRatings.SegmentID";
                        break;
                    // #SavedFilter is keyed by ID, not SegmentID, unlike the other temp tables.
                    case "#savedfilter":
                        joinStatement += " LEFT JOIN #SavedFilter ON dbo.ROAD_Segment.ID=#SavedFilter.ID";
                        break;
                    case "#shouldertype":
                        joinStatement += " LEFT JOIN #ShoulderType ON dbo.ROAD_Segment.ID=#ShoulderType.SegmentID";
                        break;
                    case "#shoulderwidth":
                        joinStatement += " LEFT JOIN #ShoulderWidth ON dbo.ROAD_Segment.ID=#ShoulderWidth.SegmentID";
                        break;
                    case "#surfacedesign":
                        joinStatement += " LEFT JOIN #SurfaceDesign ON dbo.ROAD_Segment.ID=#SurfaceDesign.SegmentID";
                        break;
                    case "#urci":
                        // The trailing space in the search text matters. Without it, " INNER JOIN
                        // #URCIData" would also match " INNER JOIN #URCI", and #URCI would never
                        // be joined.
                        if (!joinStatement.Contains(" INNER JOIN #URCI "))
                            joinStatement += " INNER JOIN #URCI ON dbo.ROAD_Segment.ID=#URCI.SegmentID";
                        break;
                    case "#urcidata":
                        if (!joinStatement.Contains(" INNER JOIN #URCI "))
                            joinStatement += " INNER JOIN #URCI ON dbo.ROAD_Segment.ID=#URCI.SegmentID";
                        // #URCIData joins only through #URCI.SampleID, so #URCI is added first if
                        // it is not already in the statement. Its rows are populated together with
                        // it in RetrieveRecords_PopulateTempTables.
                        joinStatement += " INNER JOIN #URCIData ON #URCIData.SampleID=#URCI.SampleID";
                        break;
                    case "#latesturci":
                        if (!joinStatement.Contains(" INNER JOIN #LatestURCI "))
                            joinStatement += " INNER JOIN #LatestURCI ON dbo.ROAD_Segment.ID=#LatestURCI.SegmentID";
                        break;
                    case "#latesturcidata":
                        if (!joinStatement.Contains(" INNER JOIN #LatestURCI "))
                            joinStatement += " INNER JOIN #LatestURCI ON dbo.ROAD_Segment.ID=#LatestURCI.SegmentID";
                        joinStatement += " INNER JOIN #LatestURCIData ON #LatestURCIData.SampleID=#LatestURCI.SampleID";
                        break;
                    case "road_pavedunpaved_view":
                        // The search is lower-cased and space-padded, which stops this view from
                        // being joined twice when the base joins or an earlier table already added
                        // it.
                        if (!joinStatement.ToLower().Contains(" join " + table.ToLower() + " "))
                            joinStatement += " LEFT JOIN " + table + " ON dbo.ROAD_Segment.ID = " + table + ".ID ";
                        break;
                    case "road_segmentcustomfields":
                        // The check uses the exact casing this method writes for this join, so the
                        // custom-fields table is joined only once even when the lookup branch
                        // below has added it.
                        if (!joinStatement.Contains(" INNER JOIN dbo.ROAD_SegmentCustomFields "))
                            joinStatement += " INNER JOIN dbo.ROAD_SegmentCustomFields ON dbo.ROAD_Segment.ID=dbo.Road_SegmentCustomFields.ID ";
                        break;
                    // dbo.ROAD_Segment is already the FROM table, so it needs no join.
                    case "road_segment":
                        break;
                    default:
                        // Any other table, including temp tables not listed above such as #County,
                        // #History or #YLR, is INNER JOINed on SegmentID. Segments without a row
                        // in that table therefore drop out of the results. Custom lookup tables
                        // are skipped here and handled below.
                        if (!table.ToLower().Contains("road_segmentcustomfields_lk") && !joinStatement.ToLower().Contains(" join " + table.ToLower() + " "))
                            joinStatement += " INNER JOIN " + table + " ON dbo.ROAD_Segment.ID = " + table + ".SegmentID ";
                        break;
                }
                // Custom lookup tables are reached through ROAD_SegmentCustomFields. That join is
                // ensured first, and then the lookup's own table is joined on its ID.
                if (table.ToLower().Contains("road_segmentcustomfields_lk"))
                {
                    if (!joinStatement.ToLower().Contains("inner join dbo.road_segmentcustomfields on"))
                        joinStatement += " INNER JOIN dbo.ROAD_SegmentCustomFields ON dbo.ROAD_Segment.ID=dbo.ROAD_SegmentCustomFields.ID ";
                    // Picks the first custom lookup column, in the dictionary's enumeration order,
                    // whose name appears in the table name. If none matches, First throws
                    // InvalidOperationException.
                    ICustomColumn lookupColumn = CustomFieldsDBSet.CustomLookupFields.Keys.First(cc => table.ToLower().Contains(cc.Name.ToLower()));
                    var lookupInitializer = CustomFieldsDBSet.LookupInitializer(lookupColumn) ;
                    var tableAtt = lookupInitializer.Table;
                    // The schema and table name come from the lookup initializer's Table metadata,
                    // and the join key is the custom-field column named after the lookup.
                    joinStatement += $" INNER JOIN {tableAtt.Schema}.{tableAtt.Name} ON {tableAtt.Schema}.{tableAtt.Name}.ID=dbo.ROAD_SegmentCustomFields.{lookupColumn.Name} ";
                }
            }

            return joinStatement;
        }

        /// <summary>
        /// Each group joins one segment to rows repeated by multi-row joins, so dividing by the
        /// count restores the segment's length. For example, Bmp 1.2 and Emp 1.7 joined to two
        /// #ShoulderType rows give SUM 1.0 and Count 2, so Mileage is 0.5.
        /// </summary>
        protected override string RetrieveRecords_BuildSelectStatement()
        {
            return "SELECT shp.ID, shp.UID, SUM(dbo.ROAD_Segment.Emp-dbo.ROAD_Segment.Bmp) / Count(shp.ID) AS Mileage";
        }

        /// <summary>
        /// Must run on the same connection, before the query is built and executed, because the
        /// join clause refers to these session temp tables.
        /// </summary>
        protected override void RetrieveRecords_PopulateTempTables(SqlConnection connection)
        {
            // The base population runs first. Each listed name is then matched case-insensitively,
            // and names with no case here are ignored.
            base.RetrieveRecords_PopulateTempTables(connection);
            foreach (var tempTableName in ListCriteriaTempTables())
            {
                switch (tempTableName.ToLower())
                {
                    case "#baseratings":
                        PopulateTempTable_BaseRatings(connection);
                        break;
                    case "#county":
                        PopulateTempTable_County(connection);
                        break;
                    case "#curbgutterconfig":
                        PopulateTempTable_CurbGutterConfig(connection);
                        break;
                    case "#curbgutterreveal":
                        PopulateTempTable_CurbGutterReveal(connection);
                        break;
                    case "#curbgutterrtg":
                        PopulateTempTable_CurbGutterRtg(connection);
                        break;
                    case "#curbgutterrtgyr":
                        PopulateTempTable_CurbGutterRtgYr(connection);
                        break;
                    case "#curbguttertype":
                        PopulateTempTable_CurbGutterType(connection);
                        break;
                    case "#curbgutteryrbuilt":
                        PopulateTempTable_CurbGutterYrBuilt(connection);
                        break;
                    case "#drainratings":
                        PopulateTempTable_DrainRatings(connection);
                        break;
                    case "#generic1":
                        PopulateTempTable_Generic1(connection);
                        break;
                    case "#generic2":
                        PopulateTempTable_Generic2(connection);
                        break;
                    case "#generic3":
                        PopulateTempTable_Generic3(connection);
                        break;
                    case "#generic4":
                        PopulateTempTable_Generic4(connection);
                        break;
                    case "#history":
                        PopulateTempTable_History(connection);
                        break;
                    case "#ibr":
                        PopulateTempTable_IBR(connection);
                        break;
                    case "#latestrating":
                        PopulateTempTable_LatestRating(connection);
                        break;
                    case "#latesttreatment":
                        PopulateTempTable_LatestTreatment(connection);
                        break;
                    case "#project":
                        PopulateTempTable_Project(connection);
                        break;
                    case "#rideratings":
                        PopulateTempTable_RideRatings(connection);
                        break;
                    case "#rmaint":
                        PopulateTempTable_RoutineMaintenance(connection);
                        break;
                    case "#shouldertype":
                        PopulateTempTable_ShoulderType(connection);
                        break;
                    case "#shoulderwidth":
                        PopulateTempTable_ShoulderWidth(connection);
                        break;
                    case "#surfacedesign":
                        PopulateTempTable_SurfaceDesign(connection);
                        break;
                    case "#treatmenthistory":
                        PopulateTempTable_TreatmentHistory(connection);
                        break;
                    case "#urci":
                        PopulateTempTable_URCI(connection);
                        break;
                    // #URCIData is joined only through #URCI, so #URCI is built first. The same
                    // holds for #LatestURCIData and #LatestURCI below.
                    case "#urcidata":
                        PopulateTempTable_URCI(connection);
                        PopulateTempTable_URCIData(connection);
                        break;
                    case "#latesturci":
                        PopulateTempTable_LatestURCI(connection);
                        break;
                    case "#latesturcidata":
                        PopulateTempTable_LatestURCI(connection);
                        PopulateTempTable_LatestURCIData(connection);
                        break;
                    case "#ylr":
                        PopulateTempTable_YLR(connection);
                        break;
                    case "#hasdocs":
                        PopulateTempTable_HasDocs(connection);
                        break;
                    case "#currentrating":
                        PopulateTempTable_CurrentRating(connection);
                        break;
                    case "#mirediffs":
                        PopulateTempTable_MIREDiffs(connection);
                        break;
                    case "#owneragency":
                        PopulateTempTable_OwnerAgency(connection);
                        break;
                }
            }
        }

        /// <summary>
        /// Runs the base save and the copy of manual segments inside one
        /// DALBase.ExecuteDbTransaction call, passing outerTransaction through so the caller can
        /// enlist both in its own transaction.
        /// </summary>
        public override void Save(string name, string description, bool shared, int id, string group, DbTransaction outerTransaction = null)
        {
            DALBase.ExecuteDbTransaction(transaction =>
            {
                // ID is captured before the base save because base.Save can assign a new ID.
                // Comparing the old and new values is how a save under a new ID is detected.
                var oldFilterID = ID;
                base.Save(name, description, shared, id, group, transaction);
                // if this is a new filter with a road number criterion, copy the manual segments
                if (oldFilterID != ID && oldFilterID > 0)
                {
                    // The copy happens only when the criteria include the Road_PRNO field. It runs
                    // on the same transaction as base.Save and copies the old filter's rows to the
                    // new ID.
                    if (CriteriaList.Any(fc => fc.Field.ID == (int)ComparisonFields.Road_PRNO) && oldFilterID > 0)
                        DAL.Inline.ExecuteNonQuery(transaction, @"INSERT INTO [dbo].[FILTER_ManualRoadSegments] (FilterID, PRNo, Bmp, Emp) 
                                       (SELECT @NewFilterID, PRNo, Bmp, Emp FROM [dbo].[FILTER_ManualRoadSegments] 
                                       WHERE FilterID=@OldFilterID)",
                            "@NewFilterID", ID, "@OldFilterID", oldFilterID);
                }
            }, CoreUtils.GlobalUserInfo.ConnectionInfo, outerTransaction);
        }

        /// <summary>
        /// Saves the filter first, because the two stored procedures below use the ID that the save
        /// sets.
        /// </summary>
        public override void SaveMapSelectionAsFilter(string filterName, string group, bool filterShared, short saveAsFilterID)
        {
            SaveMapSelectionAsFilter_Save(filterName, group, filterShared, saveAsFilterID, new List<string>());
            // Deleting the filter's manual segments before saving them again from the user's
            // session means repeated saves replace the stored rows instead of adding to them.
            // These calls use the global connection info rather than a shared transaction.
            DAL.Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.FILTER_DeleteManualRoadSEGS", "@ID", ID);
            DAL.Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.FILTER_SaveManualRoadSEGS", "@ID", ID, "@UserSessionID", CoreUtils.GlobalUserInfo.GetSessionIDString());
        }

        /// <summary>
        /// Derives the caption from RetrievedRecords, which must already hold the rows returned by
        /// the retrieval query.
        /// </summary>
        protected override void UpdateRetrievedRecordsCaption()
        {
            var retrievedRecordsCount = RetrievedRecords.Rows.Count;
            if (retrievedRecordsCount > 0)
            {
                // The cast unboxes each Mileage value, so the column must hold decimal values,
                // which SUM of the milepoint difference supplies.
                var retrievedRecordsTotalMileage = RetrievedRecords.AsEnumerable().Sum(r => (decimal)r["Mileage"]);
                // "0.000" fixes three decimals. For example, three rows of 0.5, 1.25 and 0.1 give
                // "3 segments found (1.850 centerline miles)".
                RetrievedRecordsCaption = $"{retrievedRecordsCount} segments found ({retrievedRecordsTotalMileage.ToString("0.000")} centerline miles)";
            }
            else
                RetrievedRecordsCaption = "No Records for criteria found.";
        }
    }
}
