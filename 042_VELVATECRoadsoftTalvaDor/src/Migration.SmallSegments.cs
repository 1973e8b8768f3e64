/*
 * Merges very short road segments in the temporary #NewFW_ROAD_Segment table into an adjacent
 * segment, then brings other data in line with the merged layout. The 10-foot and 15-foot methods
 * fold a short segment into its left neighbour where one exists, otherwise into its right one, one
 * segment per loop pass, through the shared #Segs work table. The related-table step moves stored
 * milepoints that now fall inside a merged segment to that segment's ends. The sub-table step
 * deletes rows whose segment is gone. Every batch runs on _Transaction, so the # temp tables are
 * those of that connection.
 */
using System.Data.SqlClient;
using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.Core;

namespace VELVATEC.Roadsoft.TalvaDor
{
    partial class Migration
    {
        /// <summary>
        /// #Segs must already exist with its save-ID, delete-ID and new-milepoint columns in that
        /// order, because the INSERT fills it by position and ignores the 'saveID'/'delID' aliases.
        /// The 15-foot method's second batch drops #Segs, so this method has to run before it
        /// unless the table is recreated.
        /// </summary>
        private void MigrateRoadSegments_FixSmallSegments_10Foot()
        {
            // Length in feet is (Emp - Bmp) * 5280 truncated by the INT cast. For example,
            // 1.000–1.002 gives 10.56, cast to 10, so it qualifies, while 1.000–1.003 gives 15.84.
            // Neighbours must share FWSegid and meet at exactly equal milepoints, and a segment
            // with neither neighbour is never picked. The left neighbour's Emp takes the short
            // segment's Emp before the short row is deleted, so 0.500–1.000 plus 1.000–1.002
            // becomes 0.500–1.002. Taking one row per pass recomputes adjacency after each merge.
            // The loop stops when a pass inserts nothing.
            var sql = @"
------------------------------------------------------------------------------------------------------
	-- now do it for 10 foot segs
	DECLARE @GoOn bit=1

	WHILE @GoOn=1
BEGIN
	TRUNCATE TABLE #Segs

	;WITH cte (leftID,thisID,rightID,[LeftLength],[SmallLength],[RightLength],
		PRNo, saveBmp, saveEmp, delBmp, delEmp, rBmp, rEmp)
	AS (SELECT lSeg.id AS [leftID], seg.id AS [thisID], rSeg.id AS [rightID],
			CAST((lSeg.Emp-lSeg.Bmp) * 5280 AS INT) AS [LeftLength],
			CAST((seg.Emp-seg.Bmp) * 5280 AS INT) [SmallLength],
			CAST((rSeg.Emp-rSeg.Bmp) * 5280 AS INT) [RightLength],
			seg.PRNo,
			lseg.Bmp, lSeg.Emp, seg.Bmp, seg.Emp, rSeg.Bmp, rseg.Emp
		FROM #NewFW_ROAD_Segment seg 
			LEFT JOIN #NewFW_ROAD_Segment lSeg ON lSeg.Emp=seg.Bmp AND seg.FWSegid = lSeg.FWSegid
			LEFT JOIN #NewFW_ROAD_Segment rSeg ON rSeg.Bmp=seg.Emp AND seg.FWSegid = rSeg.FWSegid
		WHERE COALESCE(lSeg.id, rSeg.id, NULL) IS NOT NULL
			AND cast(((seg.Emp - seg.Bmp) * 5280) as int) <= 10
		)
		INSERT INTO #Segs
		SELECT top 1 
			COALESCE(leftID, 0) AS 'saveID', COALESCE(thisID, 0) AS 'delID', delEmp
		FROM cte 
		WHERE leftID>0

		UPDATE s SET s.Emp=t.newMp
		FROM #NewFW_ROAD_Segment s INNER JOIN #Segs t ON s.ID=t.SaveID

		DELETE s
		FROM #NewFW_ROAD_Segment s INNER JOIN #Segs t ON s.ID=t.DeleteID

		IF NOT EXISTS(SELECT 1 FROM #Segs)
			SET @GoOn=0
	END";

            DALUtils.Inline.ExecuteNonQuery(_Transaction, sql, 240);

            // Once the first loop ends, no qualifying segment has a left neighbour, so this loop
            // handles the rest. The right neighbour's Bmp is pulled back to the short segment's
            // Bmp, so 1.000–1.001 plus 1.001–1.400 becomes 1.000–1.400.
            sql = @"
            DECLARE @GoOn bit=1

	WHILE @GoOn=1
BEGIN
	TRUNCATE TABLE #Segs

	;WITH cte (leftID,thisID,rightID,[LeftLength],[SmallLength],[RightLength],
		PRNo, saveBmp, saveEmp, delBmp, delEmp, rBmp, rEmp)
	AS (SELECT lSeg.id AS [leftID], seg.id AS [thisID], rSeg.id AS [rightID],
			CAST((lSeg.Emp-lSeg.Bmp) * 5280 AS INT) AS [LeftLength],
			CAST((seg.Emp-seg.Bmp) * 5280 AS INT) [SmallLength],
			CAST((rSeg.Emp-rSeg.Bmp) * 5280 AS INT) [RightLength],
			seg.PRNo,
			lseg.Bmp, lSeg.Emp, seg.Bmp, seg.Emp, rSeg.Bmp, rseg.Emp
		FROM #NewFW_ROAD_Segment seg 
			LEFT JOIN #NewFW_ROAD_Segment lSeg ON lSeg.Emp=seg.Bmp AND seg.FWSegid = lSeg.FWSegid
			LEFT JOIN #NewFW_ROAD_Segment rSeg ON rSeg.Bmp=seg.Emp AND seg.FWSegid = rSeg.FWSegid
		WHERE COALESCE(lSeg.id, rSeg.id, NULL) IS NOT NULL
			AND cast(((seg.Emp - seg.Bmp) * 5280) as int) <= 10
		)
		INSERT INTO #Segs
		SELECT top 1 
			COALESCE(rightID, 0) AS 'saveID', COALESCE(thisID, 0) AS 'delID', delBmp
		FROM cte 
		WHERE rightID>0

		UPDATE s SET s.Bmp=t.newMp
		FROM #NewFW_ROAD_Segment s INNER JOIN #Segs t ON s.ID=t.SaveID

		DELETE s
		FROM #NewFW_ROAD_Segment s INNER JOIN #Segs t ON s.ID=t.DeleteID

		IF NOT EXISTS(SELECT 1 FROM #Segs)
			SET @GoOn=0
	END
";
            DALUtils.Inline.ExecuteNonQuery(_Transaction, sql, 120);

        }

        /// <summary>
        /// Same two loops with the limit raised to 15. This catches truncated lengths of 11 through
        /// 15 feet, plus anything still that short after earlier merges.
        /// </summary>
        private void MigrateRoadSegments_FixSmallSegments_15Foot()
        {
            var sql = @"
            ------------------------------------------------------------------------------------------------------
	-- now do it for 15 foot segs
	DECLARE @GoOn bit=1

	WHILE @GoOn=1
BEGIN
	TRUNCATE TABLE #Segs

	;WITH cte (leftID,thisID,rightID,[LeftLength],[SmallLength],[RightLength],
		PRNo, saveBmp, saveEmp, delBmp, delEmp, rBmp, rEmp)
	AS (SELECT lSeg.id AS [leftID], seg.id AS [thisID], rSeg.id AS [rightID],
			CAST((lSeg.Emp-lSeg.Bmp) * 5280 AS INT) AS [LeftLength],
			CAST((seg.Emp-seg.Bmp) * 5280 AS INT) [SmallLength],
			CAST((rSeg.Emp-rSeg.Bmp) * 5280 AS INT) [RightLength],
			seg.PRNo,
			lseg.Bmp, lSeg.Emp, seg.Bmp, seg.Emp, rSeg.Bmp, rseg.Emp
		FROM #NewFW_ROAD_Segment seg 
			LEFT JOIN #NewFW_ROAD_Segment lSeg ON lSeg.Emp=seg.Bmp AND seg.FWSegid = lSeg.FWSegid
			LEFT JOIN #NewFW_ROAD_Segment rSeg ON rSeg.Bmp=seg.Emp AND seg.FWSegid = rSeg.FWSegid
		WHERE COALESCE(lSeg.id, rSeg.id, NULL) IS NOT NULL
			AND cast(((seg.Emp - seg.Bmp) * 5280) as int) <= 15
		)
		INSERT INTO #Segs
		SELECT top 1 
			COALESCE(leftID, 0) AS 'saveID', COALESCE(thisID, 0) AS 'delID', delEmp
		FROM cte 
		WHERE leftID>0

		UPDATE s SET s.Emp=t.newMp
		FROM #NewFW_ROAD_Segment s INNER JOIN #Segs t ON s.ID=t.SaveID

		DELETE s
		FROM #NewFW_ROAD_Segment s INNER JOIN #Segs t ON s.ID=t.DeleteID

		IF NOT EXISTS(SELECT 1 FROM #Segs)
			SET @GoOn=0
	END";

            DALUtils.Inline.ExecuteNonQuery(_Transaction, sql, 120);


            // Ends by dropping #Segs, so neither small-segment method can run again on this
            // connection until the table is recreated.
            sql = @"
            DECLARE @GoOn bit=1

	WHILE @GoOn=1
BEGIN
	TRUNCATE TABLE #Segs

	;WITH cte (leftID,thisID,rightID,[LeftLength],[SmallLength],[RightLength],
		PRNo, saveBmp, saveEmp, delBmp, delEmp, rBmp, rEmp)
	AS (SELECT lSeg.id AS [leftID], seg.id AS [thisID], rSeg.id AS [rightID],
			CAST((lSeg.Emp-lSeg.Bmp) * 5280 AS INT) AS [LeftLength],
			CAST((seg.Emp-seg.Bmp) * 5280 AS INT) [SmallLength],
			CAST((rSeg.Emp-rSeg.Bmp) * 5280 AS INT) [RightLength],
			seg.PRNo,
			lseg.Bmp, lSeg.Emp, seg.Bmp, seg.Emp, rSeg.Bmp, rseg.Emp
		FROM #NewFW_ROAD_Segment seg 
			LEFT JOIN #NewFW_ROAD_Segment lSeg ON lSeg.Emp=seg.Bmp AND seg.FWSegid = lSeg.FWSegid
			LEFT JOIN #NewFW_ROAD_Segment rSeg ON rSeg.Bmp=seg.Emp AND seg.FWSegid = rSeg.FWSegid
		WHERE COALESCE(lSeg.id, rSeg.id, NULL) IS NOT NULL
			AND cast(((seg.Emp - seg.Bmp) * 5280) as int) <= 15
		)
		INSERT INTO #Segs
		SELECT top 1 
			COALESCE(rightID, 0) AS 'saveID', COALESCE(thisID, 0) AS 'delID', delBmp
		FROM cte 
		WHERE rightID>0

		UPDATE s SET s.Bmp=t.newMp
		FROM #NewFW_ROAD_Segment s INNER JOIN #Segs t ON s.ID=t.SaveID

		DELETE s
		FROM #NewFW_ROAD_Segment s INNER JOIN #Segs t ON s.ID=t.DeleteID

		IF NOT EXISTS(SELECT 1 FROM #Segs)
			SET @GoOn=0
	END

		drop table #segs
";

            DALUtils.Inline.ExecuteNonQuery(_Transaction, sql, 180);
        }

        /// <summary>
        /// Each related table gets the same two steps. First, distinct (PRNo, MP) pairs come from
        /// its Bmp values, and a pair lying strictly inside a road segment with the same PRNo moves
        /// those rows' Bmp to the segment's Bmp. Emp values are then moved to the segment's Emp.
        /// For example, with road segment 0.500–1.002 on PRNo 7, a row starting at 1.000 now starts
        /// at 0.500, and one ending at 1.000 ends at 1.002. Milepoints already on a boundary stay,
        /// since both comparisons are strict.
        /// </summary>
        private void MigrateRoadSegments_FixSmallSegments_RelatedSegs()
        {
            // DISTINCT keeps the insert within the (PRNo, MP) primary key; the DELETE later in the
            // batch empties the table for the Emp step, since a table variable cannot be
            // truncated.
            var sql = @"DECLARE @PRMps TABLE (PRNo INT, MP decimal(6,3), PRIMARY KEY (PRNo, MP))
INSERT INTO @PRMps SELECT DISTINCT PRNo, Bmp from dbo.PROJ_Segment

;with cte AS (
	SELECT t.PRNo, t.MP, s.Bmp
	FROM @PRMPs t INNER JOIN #NewFW_ROAD_Segment s ON t.PRNo=s.PRNo
	WHERE t.MP >s.Bmp AND t.mp <s.Emp)
UPDATE s SET s.Bmp=cte.Bmp
FROM dbo.PROJ_Segment s inner join cte ON s.PRNo=cte.PRNo AND s.BMP=cte.MP

DELETE FROM @PRMps

INSERT INTO @PRMps SELECT DISTINCT PRNo, Emp from dbo.PROJ_Segment

;with cte AS (
	SELECT t.PRNo, t.MP, s.Emp
	FROM @PRMPs t INNER JOIN #NewFW_ROAD_Segment s ON t.PRNo=s.PRNo
	WHERE t.MP >s.Bmp AND t.mp <s.Emp)
UPDATE s SET s.Emp=cte.Emp
FROM dbo.PROJ_Segment s inner join cte ON s.PRNo=cte.PRNo AND s.EMP=cte.MP";

            DALUtils.Inline.ExecuteNonQuery(_Transaction, sql, 180);

            // The dynamic SQL drops whichever primary key sys.key_constraints lists for
            // dbo.FILTER_ManualRoadSegments before its milepoints are moved. This batch uses the
            // temp table #SegsFS, first dropped if it already exists, and truncates it between the
            // Bmp and Emp steps.
            sql = @"
DECLARE @table NVARCHAR(512), @sql NVARCHAR(MAX);

SELECT @table = N'dbo.FILTER_ManualRoadSegments';

SELECT @sql = 'ALTER TABLE ' + @table 
    + ' DROP CONSTRAINT ' + name + ';'
    FROM sys.key_constraints
    WHERE [type] = 'PK'
    AND [parent_object_id] = OBJECT_ID(@table);

EXEC sp_executeSQL @sql;

IF OBJECT_ID('tempdb..#SegsFS') IS NOT NULL DROP TABLE #SegsFS
CREATE TABLE #SegsFS (PRNo INT, MP decimal(6,3), PRIMARY KEY (PRNo, MP))
INSERT INTO #SegsFS SELECT DISTINCT PRNo, Bmp from dbo.FILTER_ManualRoadSegments 

;with cte AS (
	SELECT t.PRNo, t.MP, s.Bmp
	FROM #SegsFS t INNER JOIN #NewFW_ROAD_Segment s ON t.PRNo=s.PRNo
	WHERE t.MP >s.Bmp AND t.mp <s.Emp)
UPDATE s SET s.Bmp=cte.Bmp
FROM dbo.FILTER_ManualRoadSegments s inner join cte ON s.PRNo=cte.PRNo AND s.BMP=cte.MP

Truncate Table #SegsFS;

INSERT INTO #SegsFS SELECT DISTINCT PRNo, Emp from dbo.FILTER_ManualRoadSegments

;with cte AS (
	SELECT t.PRNo, t.MP, s.Emp
	FROM #SegsFS t INNER JOIN #NewFW_ROAD_Segment s ON t.PRNo=s.PRNo
	WHERE t.MP >s.Bmp AND t.mp <s.Emp)
UPDATE s SET s.Emp=cte.Emp
FROM dbo.FILTER_ManualRoadSegments s inner join cte ON s.PRNo=cte.PRNo AND s.EMP=cte.MP";

            DALUtils.Inline.ExecuteNonQuery(_Transaction, sql, 180);


            // Each table gets its own batch with its own @PRMps declaration, as a table variable
            // only lasts for the batch that declares it.
            sql = @"DECLARE @PRMps TABLE (PRNo INT, MP decimal(6,3), PRIMARY KEY (PRNo, MP))
INSERT INTO @PRMps SELECT DISTINCT PRNo, Bmp from dbo.TCOUNT_StationROADSegs

;with cte AS (
	SELECT t.PRNo, t.MP, s.Bmp
	FROM @PRMPs t INNER JOIN #NewFW_ROAD_Segment s ON t.PRNo=s.PRNo
	WHERE t.MP >s.Bmp AND t.mp <s.Emp)
UPDATE s SET s.Bmp=cte.Bmp
FROM dbo.TCOUNT_StationROADSegs s inner join cte ON s.PRNo=cte.PRNo AND s.BMP=cte.MP

DELETE FROM @PRMps

INSERT INTO @PRMps SELECT DISTINCT PRNo, Emp from dbo.TCOUNT_StationROADSegs

;with cte AS (
	SELECT t.PRNo, t.MP, s.Emp
	FROM @PRMPs t INNER JOIN #NewFW_ROAD_Segment s ON t.PRNo=s.PRNo
	WHERE t.MP >s.Bmp AND t.mp <s.Emp)
UPDATE s SET s.Emp=cte.Emp
FROM dbo.TCOUNT_StationROADSegs s inner join cte ON s.PRNo=cte.PRNo AND s.EMP=cte.MP";

            DALUtils.Inline.ExecuteNonQuery(_Transaction, sql, 180);


            // Routine maintenance segments are snapped with the same Bmp-then-Emp steps.
            sql = @"DECLARE @PRMps TABLE (PRNo INT, MP decimal(6,3), PRIMARY KEY (PRNo, MP))
INSERT INTO @PRMps SELECT DISTINCT PRNo, Bmp from dbo.RoutineMaintenance_Segment

;with cte AS (
	SELECT t.PRNo, t.MP, s.Bmp
	FROM @PRMPs t INNER JOIN #NewFW_ROAD_Segment s ON t.PRNo=s.PRNo
	WHERE t.MP >s.Bmp AND t.mp <s.Emp)
UPDATE s SET s.Bmp=cte.Bmp
FROM dbo.RoutineMaintenance_Segment s inner join cte ON s.PRNo=cte.PRNo AND s.BMP=cte.MP

DELETE FROM @PRMps

INSERT INTO @PRMps SELECT DISTINCT PRNo, Emp from dbo.RoutineMaintenance_Segment

;with cte AS (
	SELECT t.PRNo, t.MP, s.Emp
	FROM @PRMPs t INNER JOIN #NewFW_ROAD_Segment s ON t.PRNo=s.PRNo
	WHERE t.MP >s.Bmp AND t.mp <s.Emp)
UPDATE s SET s.Emp=cte.Emp
FROM dbo.RoutineMaintenance_Segment s inner join cte ON s.PRNo=cte.PRNo AND s.EMP=cte.MP";
            DALUtils.Inline.ExecuteNonQuery(_Transaction, sql, 180);

            sql = @"DECLARE @PRMps TABLE (PRNo INT, MP decimal(6,3), PRIMARY KEY (PRNo, MP))
INSERT INTO @PRMps SELECT DISTINCT PRNo, Bmp from dbo.Planner_Segment

;with cte AS (
	SELECT t.PRNo, t.MP, s.Bmp
	FROM @PRMPs t INNER JOIN #NewFW_ROAD_Segment s ON t.PRNo=s.PRNo
	WHERE t.MP >s.Bmp AND t.mp <s.Emp)
UPDATE s SET s.Bmp=cte.Bmp
FROM dbo.Planner_Segment s inner join cte ON s.PRNo=cte.PRNo AND s.BMP=cte.MP

DELETE FROM @PRMps

INSERT INTO @PRMps SELECT DISTINCT PRNo, Emp from dbo.Planner_Segment

;with cte AS (
	SELECT t.PRNo, t.MP, s.Emp
	FROM @PRMPs t INNER JOIN #NewFW_ROAD_Segment s ON t.PRNo=s.PRNo
	WHERE t.MP >s.Bmp AND t.mp <s.Emp)
UPDATE s SET s.Emp=cte.Emp
FROM dbo.Planner_Segment s inner join cte ON s.PRNo=cte.PRNo AND s.EMP=cte.MP";

            DALUtils.Inline.ExecuteNonQuery(_Transaction, sql, 180);



        }

        /// <summary>
        /// Removes rows whose segment the merges deleted. A LEFT JOIN to #NewFW_ROAD_Segment with
        /// s.ID IS NULL finds child rows with no surviving segment; SegmentCustomFields matches on
        /// its own ID, not SegmentID. FS_Features rows of the module named 'Road' are cleared the
        /// same way. That delete comes before the FS_FileStore one, so file-store rows it leaves
        /// without a feature go in the same batch. The last delete removes every unreferenced
        /// file-store row, whatever its module.
        /// </summary>
        private void MigrateRoadSegments_FixSmallSegments_SubTables()
        {
            var sql = @"DELETE a FROM #NewFW_ROAD_AADT a LEFT JOIN #NewFW_ROAD_Segment s ON a.SegmentID=s.ID WHERE s.ID IS NULL;
DELETE a FROM #NewFW_ROAD_Alias a LEFT JOIN #NewFW_ROAD_Segment s ON a.SegmentID=s.ID WHERE s.ID IS NULL;
DELETE a FROM #NewFW_ROAD_ADT a LEFT JOIN #NewFW_ROAD_Segment s ON a.SegmentID=s.ID WHERE s.ID IS NULL;
DELETE a FROM #NewFW_ROAD_CurbGutter a LEFT JOIN #NewFW_ROAD_Segment s ON a.SegmentID=s.ID WHERE s.ID IS NULL;
DELETE a FROM #NewFW_ROAD_GenericFields a LEFT JOIN #NewFW_ROAD_Segment s ON a.SegmentID=s.ID WHERE s.ID IS NULL;
DELETE a FROM #NewFW_ROAD_SegmentCustomFields a LEFT JOIN #NewFW_ROAD_Segment s ON a.ID=s.ID WHERE s.ID IS NULL;
DELETE a FROM #NewFW_ROAD_History a LEFT JOIN #NewFW_ROAD_Segment s ON a.SegmentID=s.ID WHERE s.ID IS NULL;
DELETE a FROM #NewFW_ROAD_IBR a LEFT JOIN #NewFW_ROAD_Segment s ON a.SegmentID=s.ID WHERE s.ID IS NULL;
DELETE a FROM #NewFW_ROAD_IBR_Presets a LEFT JOIN #NewFW_ROAD_Segment s ON a.SegmentID=s.ID WHERE s.ID IS NULL;
DELETE a FROM #NewFW_ROAD_OtherRatings a LEFT JOIN #NewFW_ROAD_Segment s ON a.SegmentID=s.ID WHERE s.ID IS NULL;
DELETE a FROM #NewFW_ROAD_Restriction a LEFT JOIN #NewFW_ROAD_Segment s ON a.SegmentID=s.ID WHERE s.ID IS NULL;
DELETE a FROM #NewFW_ROAD_ScheduledMaintenance a LEFT JOIN #NewFW_ROAD_Segment s ON a.SegmentID=s.ID WHERE s.ID IS NULL;
DELETE a FROM #NewFW_ROAD_Shoulder a LEFT JOIN #NewFW_ROAD_Segment s ON a.SegmentID=s.ID WHERE s.ID IS NULL;
DELETE a FROM #NewFW_ROAD_SurfaceDesign a LEFT JOIN #NewFW_ROAD_Segment s ON a.SegmentID=s.ID WHERE s.ID IS NULL;
DELETE a FROM #NewFW_ROAD_Traffic a LEFT JOIN #NewFW_ROAD_Segment s ON a.SegmentID=s.ID WHERE s.ID IS NULL;
DELETE a FROM dbo.FS_Features a INNER JOIN dbo.zlk_Modules z ON a.ModuleID=z.ID LEFT JOIN #NewFW_ROAD_Segment s ON a.FeatureID=s.ID WHERE z.Name LIKE 'Road' AND s.ID IS NULL;
DELETE fs FROM dbo.FS_FileStore fs LEFT JOIN dbo.FS_Features f ON f.FSID = fs.ID WHERE FeatureID IS NULL AND FSID IS NULL AND ModuleID IS NULL;";
            DALUtils.Inline.ExecuteNonQuery(_Transaction, sql, 180);
        }
    }
}
