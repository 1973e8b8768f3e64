/*
 * These methods work on the migration's temp segment tables inside the shared _Transaction,
 * reporting each step through _StatusForm. One step copies segments the mapping could not place,
 * and their child rows, into permanent dbo.MIGR_ tables. Another adds placeholder road segments
 * for framework segments that have none, then trims or drops segments that fall outside each PR's
 * milepost range in #NewFW_FWMinMaxMP. A third merges segments of about 5 feet or less into an
 * adjoining segment on the same FWSegID. Failures are rethrown as CoreException with the current
 * sub-status text, except inside the child-table export, where they are only traced.
 */
using System;
using System.Diagnostics;
using VELVATEC.Common.DB;
using DALRINOR.Common;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.WinForms;
using VELVATEC.Roadsoft.TalvaDor;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Core.LDC;
using VELVATEC.Roadsoft.Road;
using System.Linq;


namespace VELVATEC.Roadsoft.TalvaDor
{
    /// <summary>
    /// Migrates an existing FrameWork database to a RoadSoftwin to reflect a state where it is associated with a PASER database instead
    /// of a FrameWork data
    /// </summary>
    internal partial class Migration
    {
        #region Migrate RoadSegments - verify segments

        /// <summary>
        /// Copies segments the mapping left without a usable new location into
        /// dbo.MIGR_SegmentsNotMigrated. The inner join to ROAD_AliasPR keeps only PRs that appear
        /// there. Their child rows are then copied into dbo.MIGR_ROAD_* tables.
        /// </summary>
        private void MigrateRoadSegments_RecordUnmigratedSegments()
        {
            if (_ViewManager.CurrentFrameworkMapVersion != _ExpectedFWVer.ToString()) { return; } // don't bother with this log if we never did the migration,..
            string subStatus = "Recording unmigrated segments";
            string sqlString = string.Empty;

            try
            {
                _StatusForm.SetSubStatus(subStatus);

                // _UnmigratedTableList guards the SELECT INTO, which creates the table and fails
                // if it already exists. The table takes its column layout from this select, so the
                // INSERT below must list the same columns in the same order. The rows copied here
                // are those whose mapped ID is -1, so their ID column holds -1.
                if (!_UnmigratedTableList.Contains("dbo.MIGR_SegmentsNotMigrated"))
                {
                    _UnmigratedTableList.Add("dbo.MIGR_SegmentsNotMigrated");
                    sqlString = "SELECT newSeg.ID,  oldSeg.PRNo, newSeg.oBmp as Bmp, newSeg.oEmp as Emp, oldSeg.Lanes, oldSeg.Width, oldSeg.RightOfWay, \r\n" +
                                "oldSeg.CityTwp, oldSeg.FromDesc, oldSeg.ToDesc, oldSeg.MaintainedBy, oldSeg.SurfaceSubType, oldSeg.BRATETOR, oldSeg.BRATETORYear, \r\n" +
                                "oldSeg.Confidence, oldSeg.CurveFit, oldSeg.RStatus, oldSeg.CurrRating, oldSeg.RALLANEXYear, oldSeg.Memo, oldSeg.FirstSegment \r\n" +
                                "INTO dbo.MIGR_SegmentsNotMigrated \r\n" +
                                "FROM #OldFW_ROAD_Segment oldSeg INNER JOIN #NewFW_MappedSegments newSeg ON oldSeg.ID = newSeg.oID \r\n" +
                                "INNER JOIN ROAD_AliasPR ON oldSeg.PRNo = ROAD_AliasPR.PRNo \r\n" +
                                "WHERE newSeg.ID=-1 ";
                    DALUtils.Inline.ExecuteNonQuery(_Transaction, sqlString);
                }

                // Any failure in this block skips the statements after it and is only traced, so
                // the step still succeeds. A failure creating the table above still fails the
                // whole step.
                try
                {
                    // Appends segments whose mapped begin and end PR numbers are both 0, storing
                    // the old segment ID rather than the mapped one.
                    sqlString = "INSERT INTO dbo.MIGR_SegmentsNotMigrated \r\n" +
                                "SELECT oldSeg.ID,  oldSeg.PRNo, newSeg.oBmp as Bmp, newSeg.oEmp as Emp, oldSeg.Lanes, oldSeg.Width, oldSeg.RightOfWay, \r\n" +
                                "oldSeg.CityTwp, oldSeg.FromDesc, oldSeg.ToDesc, oldSeg.MaintainedBy, oldSeg.SurfaceSubType, oldSeg.BRATETOR, oldSeg.BRATETORYear, \r\n" +
                                "oldSeg.Confidence, oldSeg.CurveFit, oldSeg.RStatus, oldSeg.CurrRating, oldSeg.RALLANEXYear, oldSeg.Memo, oldSeg.FirstSegment \r\n" +
                                "FROM #OldFW_ROAD_Segment oldSeg INNER JOIN #NewFW_MappedSegments newSeg ON oldSeg.ID = newSeg.oID \r\n" +
                                "INNER JOIN ROAD_AliasPR ON oldSeg.PRNo = ROAD_AliasPR.PRNo \r\n" +
                                "WHERE newSeg.nBPRNO = 0 AND newSeg.nEPRNO = 0 ";
                    DALUtils.Inline.ExecuteNonQuery(_Transaction, sqlString);

                    // we might as well export the children now, unless they were migrated
                    sqlString = "SELECT n.ID as NewID, r.* INTO dbo.MIGR_ROAD_AADT FROM ROAD_AADT r INNER JOIN #NewFW_MappedSegments n ON r.SegmentID=n.oID WHERE n.nBPRNO = 0 AND n.nEPRNO = 0 ";
                    // Each export is a SELECT INTO, so it creates its MIGR_ table. It uses the
                    // same nBPRNO/nEPRNO filter as the insert above. NewID puts the mapped ID in
                    // front of the child's own columns.
                    DALUtils.Inline.ExecuteNonQuery(_Transaction, sqlString);
                    sqlString = "SELECT n.ID as NewID, r.* INTO dbo.MIGR_ROAD_ADT FROM dbo.ROAD_ADT r INNER JOIN #NewFW_MappedSegments n ON r.SegmentID=n.oID WHERE n.nBPRNO = 0 AND n.nEPRNO = 0 ";
                    DALUtils.Inline.ExecuteNonQuery(_Transaction, sqlString);
                    sqlString = "SELECT n.ID as NewID, r.* INTO dbo.MIGR_ROAD_Alias FROM dbo.ROAD_Alias r INNER JOIN #NewFW_MappedSegments n ON r.SegmentID=n.oID WHERE n.nBPRNO = 0 AND n.nEPRNO = 0 ";
                    DALUtils.Inline.ExecuteNonQuery(_Transaction, sqlString);
                    sqlString = "SELECT n.ID as NewID, r.* INTO dbo.MIGR_ROAD_CurbGutter FROM dbo.ROAD_CurbGutter r INNER JOIN #NewFW_MappedSegments n ON r.SegmentID=n.oID WHERE n.nBPRNO = 0 AND n.nEPRNO = 0 ";
                    DALUtils.Inline.ExecuteNonQuery(_Transaction, sqlString);
                    sqlString = "SELECT n.ID as NewID, r.* INTO dbo.MIGR_ROAD_GenericFields FROM dbo.ROAD_GenericFields r INNER JOIN #NewFW_MappedSegments n ON r.SegmentID=n.oID WHERE n.nBPRNO = 0 AND n.nEPRNO = 0 ";
                    DALUtils.Inline.ExecuteNonQuery(_Transaction, sqlString);
                    // Custom field rows are matched on their own ID instead of a SegmentID column,
                    // so the ID must equal the old segment ID.
                    sqlString = "SELECT n.ID as NewID, r.* INTO dbo.MIGR_ROAD_SegmentCustomFields FROM dbo.ROAD_SegmentCustomFields r INNER JOIN #NewFW_MappedSegments n ON r.ID=n.oID WHERE n.nBPRNO = 0 AND n.nEPRNO = 0 ";
                    DALUtils.Inline.ExecuteNonQuery(_Transaction, sqlString);
                    sqlString = "SELECT n.ID as NewID, h.* INTO dbo.MIGR_ROAD_History FROM dbo.ROAD_History h INNER JOIN #NewFW_MappedSegments n ON h.SegmentID=n.oID WHERE n.nBPRNO = 0 AND n.nEPRNO = 0  ";
                    DALUtils.Inline.ExecuteNonQuery(_Transaction, sqlString);
                    sqlString = "SELECT n.ID as NewID, r.* INTO dbo.MIGR_ROAD_IBR FROM dbo.ROAD_IBR r INNER JOIN #NewFW_MappedSegments n ON r.SegmentID=n.oID WHERE n.nBPRNO = 0 AND n.nEPRNO = 0 ";
                    DALUtils.Inline.ExecuteNonQuery(_Transaction, sqlString);
                    sqlString = "SELECT n.ID as NewID, r.* INTO dbo.MIGR_ROAD_OtherRatings FROM dbo.ROAD_OtherRatings r INNER JOIN #NewFW_MappedSegments n ON r.SegmentID=n.oID WHERE n.nBPRNO = 0 AND n.nEPRNO = 0 ";
                    DALUtils.Inline.ExecuteNonQuery(_Transaction, sqlString);
                    sqlString = "SELECT n.ID as NewID, r.* INTO dbo.MIGR_ROAD_Restriction FROM dbo.ROAD_Restriction r INNER JOIN #NewFW_MappedSegments n ON r.SegmentID=n.oID WHERE n.nBPRNO = 0 AND n.nEPRNO = 0 ";
                    DALUtils.Inline.ExecuteNonQuery(_Transaction, sqlString);
                    sqlString = "SELECT n.ID as NewID, r.* INTO dbo.MIGR_ROAD_ScheduledMaintenance FROM dbo.ROAD_ScheduledMaintenance r INNER JOIN #NewFW_MappedSegments n ON r.SegmentID=n.oID WHERE n.nBPRNO = 0 AND n.nEPRNO = 0 ";
                    DALUtils.Inline.ExecuteNonQuery(_Transaction, sqlString);
                    sqlString = "SELECT n.ID as NewID, r.* INTO dbo.MIGR_ROAD_Shoulder FROM dbo.ROAD_Shoulder r INNER JOIN #NewFW_MappedSegments n ON r.SegmentID=n.oID WHERE n.nBPRNO = 0 AND n.nEPRNO = 0 ";
                    DALUtils.Inline.ExecuteNonQuery(_Transaction, sqlString);
                    sqlString = "SELECT n.ID as NewID, r.* INTO dbo.MIGR_ROAD_SurfaceDesign FROM dbo.ROAD_SurfaceDesign r INNER JOIN #NewFW_MappedSegments n ON r.SegmentID=n.oID WHERE n.nBPRNO = 0 AND n.nEPRNO = 0 ";
                    DALUtils.Inline.ExecuteNonQuery(_Transaction, sqlString);
                    sqlString = "SELECT n.ID as NewID, r.* INTO dbo.MIGR_ROAD_Traffic FROM dbo.ROAD_Traffic r INNER JOIN #NewFW_MappedSegments n ON r.SegmentID=n.oID WHERE n.nBPRNO = 0 AND n.nEPRNO = 0 ";
                    DALUtils.Inline.ExecuteNonQuery(_Transaction, sqlString);
                }
                catch (Exception ex)
                {
                    System.Diagnostics.Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") Inserting records into dbo.MIGR_SegmentsNotMigrated: " + ex.ToHumanReadableString(), this.GetType().Name);
                }
            }
            catch (Exception ex)
            {
                // subStatus names the step in the message, and the original exception is kept as
                // the inner exception.
                throw new CoreException("An exception was thrown " + subStatus + ".", ex);
            }
        }


        /// <summary>
        /// Adds a placeholder road segment for every framework segment that has none, then fits
        /// both new and existing segments into the per-PR MinMP/MaxMP range. ID numbering continues
        /// from the current maximum.
        /// </summary>
        private void MigrateRoadSegments_ValidateSegments()
        {

            string subStatus = "Validating migrated segments";
            _StatusForm.SetSubStatus(subStatus);

            try
            {
                // so we need to create dummy segments for all the ones in FWSegMst which don't have corresponding 
                // segments in Road_Segment.
                DropTempTable("#NewFW_EmptyFWSegs");
                // The left join with seg.ID IS NULL keeps framework segments that no road segment
                // points to through FWSegID. The ID column therefore starts as NULL and is filled
                // in below.
                string sql = "SELECT seg.ID, fwSeg.ID AS FWSegID, fwSeg.PRNo, fwSeg.bmp, fwSeg.Emp INTO #NewFW_EmptyFWSegs " +
                            "FROM #NewFW_FW_FWSegMst fwSeg LEFT OUTER JOIN #NewFW_ROAD_Segment seg ON fwSeg.ID = seg.FWSegID WHERE (seg.ID Is Null);" + Environment.NewLine +
                            "   CREATE INDEX tmpEmptyFWSegsPR ON #NewFW_EmptyFWSegs (PRNo);" + Environment.NewLine +
                            "   CREATE INDEX tmpEmptyFWSegsPRMp ON #NewFW_EmptyFWSegs (PRNo, Bmp, Emp);";
                DALUtils.Inline.ExecuteNonQuery(_Transaction, sql, 240);

                // truncate the bmp/emp ranges to the range of segre
                sql = @"UPDATE fwseg SET fwSeg.bmp = minmax.MinMP FROM #NewFW_EmptyFWSegs fwSeg INNER JOIN #NewFW_FWMinMaxMP minmax ON fwSeg.PRNo = minmax.PRNo WHERE fwSeg.bmp < minmax.MinMP ";
                // Placeholder ranges are clamped to their PR's range. For example, with MinMP 0.5
                // and MaxMP 2.0, a placeholder running 0.2–2.4 becomes 0.5–2.0.
                DALUtils.Inline.ExecuteNonQuery(_Transaction, sql, 240);
                sql = @"UPDATE fwseg SET fwSeg.emp = minmax.MaxMP FROM #NewFW_EmptyFWSegs fwseg INNER JOIN #NewFW_FWMinMaxMP minmax ON fwSeg.PRNo = minmax.PRNo WHERE fwSeg.emp > minmax.MaxMP";
                DALUtils.Inline.ExecuteNonQuery(_Transaction, sql, 240);

                // New IDs follow on from the highest existing segment ID, or from 0 when the table
                // is empty. With a maximum of 500 and three placeholders, they get 501, 502 and
                // 503. All IDs are NULL when ordered, so which placeholder gets which number is
                // not fixed.
                sql = "DECLARE @ID INT;\r\n" +
                        "SET @ID=(SELECT MAX(ID) FROM #NewFW_ROAD_Segment); IF @ID IS NULL SET @ID=0;\r\n" +
                        " \r\n;with cte as\r\n" +
                        "(SELECT ID, (ROW_NUMBER() OVER(ORDER BY ID)) + @ID as rn from #NewFW_EmptyFWSegs)\r\n" +
                        "UPDATE cte SET ID=rn;";
                DALUtils.Inline.ExecuteNonQuery(_Transaction, sql, 240);

                // The values are positional against the column list, so both lists must stay
                // aligned. For example, 'New Seg' lands in Memo, and FromDesc and ToDesc get 0.
                sql = "INSERT INTO #NewFW_ROAD_Segment (ID, PRNo, Bmp, Emp, FromDesc, ToDesc, FWSegID, Lanes, Width, RightOfWay, \r\n" +
                      "   CityTwp, MaintainedBy, SurfaceSubType, BRATETOR, BRATETORYear, Confidence, CurveFit, RStatus, CurrRating, RALLANEXYear, Memo, FirstSegment, \r\n" +
                      "   Act51, NFC, RU_L, RU_R, NHS, DividedDirection, AccessControl, MedianType, FacilityType, GovOwner, MIRESurfaceType, ThruLanes, PriorityScore, PriorityManual) \r\n" +
                      "SELECT ID, PRNo, bmp, emp, 0, 0, FWSegID, 0, 0, 0, 0, 0, 30, 0, 0, 0, 0, 0, 0, 0, 'New Seg', 0, 0, 0, 0, 0, 0, 0, 3, 1, 2, 0, 0, 0, 0, 0\r\n" +
                      "FROM #NewFW_EmptyFWSegs";
                DALUtils.Inline.ExecuteNonQuery(_Transaction, sql, 240);
                // now we need to look pull any segments which fall outside the PR/bmp/emp ranges

                sql = "DELETE #NewFW_ROAD_Segment FROM #NewFW_ROAD_Segment seg INNER JOIN #NewFW_FWMinMaxMP minmax ON seg.PRNo=minmax.PRNo WHERE seg.EMP <= minmax.MinMP and minmax.minmp>0;" + Environment.NewLine +
                      "   DELETE #NewFW_ROAD_Segment FROM #NewFW_ROAD_Segment seg INNER JOIN #NewFW_FWMinMaxMP minmax ON seg.PRNo=minmax.PRNo WHERE seg.BMP >= minmax.MaxMP;";
                // Segments lying wholly outside their PR's range are deleted first, so the
                // clamping below only trims segments that overlap the range. With MinMP 0.5, a
                // segment from 0.2 to 0.5 is removed. The low-end delete applies only when MinMP
                // is above 0.
                DALUtils.Inline.ExecuteNonQuery(_Transaction, sql, 240);
                // Remaining overhangs are trimmed. With MinMP 0.5 and MaxMP 2.0, 0.3–0.8 becomes
                // 0.5–0.8 and 1.9–2.4 becomes 1.9–2.0.
                sql = @"UPDATE seg SET seg.Emp = minmax.MaxMP FROM #NewFW_ROAD_Segment seg INNER JOIN #NewFW_FWMinMaxMP minmax ON seg.PRNo = minmax.PRNo WHERE seg.emp > minmax.MaxMP; " + Environment.NewLine +
                        "   UPDATE seg SET seg.Bmp = minmax.MinMP FROM #NewFW_ROAD_Segment seg INNER JOIN #NewFW_FWMinMaxMP minmax ON seg.PRNo = minmax.PRNo WHERE seg.bmp < minmax.MinMP;";
                DALUtils.Inline.ExecuteNonQuery(_Transaction, sql, 240);
            }

            catch (Exception ex)
            {
                throw new CoreException("An exception was thrown " + subStatus + ".", ex);
            }
        }

        /// <summary>
        /// Runs the small-segment steps in a fixed order. subStatus is updated before each step, so
        /// the CoreException message names the step that failed.
        /// </summary>
        private void MigrateRoadSegments_FixSmallSegments()
        {
            string subStatus = "Fixing Small (<5 ft) Segments";
            try
            {
                _StatusForm.SetSubStatus(subStatus);
                MigrateRoadSegments_FixSmallSegments_5Foot();
                
                subStatus = "Fixing Small (<10 ft) Segments";
                _StatusForm.SetSubStatus(subStatus);
                MigrateRoadSegments_FixSmallSegments_10Foot();
                
                subStatus = "Fixing Small (<15 ft) Segments";
                _StatusForm.SetSubStatus(subStatus);
                MigrateRoadSegments_FixSmallSegments_15Foot();
                
                subStatus = "Fixing Related Segments";
                _StatusForm.SetSubStatus(subStatus);
                MigrateRoadSegments_FixSmallSegments_RelatedSegs();
                
                subStatus = "Fixing Sub tables";
                _StatusForm.SetSubStatus(subStatus);
                MigrateRoadSegments_FixSmallSegments_SubTables();

            }
            catch (Exception ex)
            {
                throw new CoreException("An exception was thrown " + subStatus + ".", ex);
            }
        }

        /// <summary>
        /// Merges segments of 5 feet or less into a segment that touches them on the same FWSegID.
        /// A left neighbour ends exactly at this segment's Bmp, and a right neighbour begins
        /// exactly at its Emp. Segments with no neighbour are never touched.
        /// </summary>
        private void MigrateRoadSegments_FixSmallSegments_5Foot()
        {
            // The index covers the FWSegID and milepost columns the neighbour joins use. #Segs
            // pairs the segment to keep (SaveID, unique) with the segment to delete and the
            // milepost the kept one must stretch to.
            string sql = "-- Need an index on our temp table to help speed things up\r\n" +
        "CREATE NONCLUSTERED INDEX ix_NewFW_ROAD_Segment ON #NewFW_ROAD_Segment (FWSegID ASC, Bmp ASC, Emp ASC);\r\n" +
        "CREATE TABLE #Segs (SaveID int NOT NULL PRIMARY KEY, DeleteID int, newMp decimal(6,3))";
            DALUtils.Inline.ExecuteNonQuery(_Transaction, sql, 240);

            // First pass handles small segments with only a left neighbour: that neighbour's Emp
            // is moved to the small segment's Emp, then the small one is deleted. Length in feet
            // is truncated to an integer. A segment from 1.000 to 1.001 gives 5.28, which becomes
            // 5 and qualifies; 1.000 to 1.002 gives 10.56, which becomes 10 and does not.
            sql = @"
	DECLARE @PRNo int;
	DECLARE @OriginalBMP decimal(6,3);
	DECLARE @OriginalEMP decimal(6,3);
   DECLARE @IDToDelete int;

	;WITH cte (leftID,thisID,rightID,[LeftLength],[SmallLength],[RightLength],
		PRNo, saveBmp, saveEmp, delBmp, delEmp, rBmp, rEmp)
	AS (SELECT lSeg.id AS [leftID], seg.id AS [thisID], rSeg.id AS [rightID],
			CAST((lSeg.Emp-lSeg.Bmp) * 5280 AS INT) AS [LeftLength],
			CAST((seg.Emp-seg.Bmp) * 5280 AS INT) [SmallLength],
			CAST((rSeg.Emp-rSeg.Bmp) * 5280 AS INT) [RightLength],
			seg.PRNo,
			lseg.Bmp, lSeg.Emp, seg.Bmp, seg.Emp, rSeg.Bmp, rseg.Emp
		FROM #NewFW_ROAD_Segment seg LEFT JOIN #NewFW_ROAD_Segment lSeg ON lSeg.Emp=seg.Bmp AND seg.FWSegid = lSeg.FWSegid
			LEFT JOIN #NewFW_ROAD_Segment rSeg ON rSeg.Bmp=seg.Emp AND seg.FWSegid = rSeg.FWSegid
		WHERE COALESCE(lSeg.id, rSeg.id, NULL) IS NOT NULL
			AND cast(((seg.Emp - seg.Bmp) * 5280) as int) <= 5
		)
		INSERT INTO #Segs
		SELECT 
			COALESCE(leftID, 0) AS 'saveID', COALESCE(thisID, 0) AS 'delID', delEmp
		FROM cte 
			WHERE COALESCE(leftID, 0)>0 AND COALESCE(rightID,0)=0

		UPDATE s SET s.Emp=t.newMp
		FROM #NewFW_ROAD_Segment s INNER JOIN #Segs t ON s.ID=t.SaveID

		DELETE s
		FROM #NewFW_ROAD_Segment s INNER JOIN #Segs t ON s.ID=t.DeleteID
		
		TRUNCATE TABLE #Segs";
            DALUtils.Inline.ExecuteNonQuery(_Transaction, sql, 120);

            // Second pass handles small segments with only a right neighbour: that neighbour's Bmp
            // is moved back to the small segment's Bmp, then the small one is deleted. #Segs is
            // not cleared here; the next batch truncates it first.
            sql = @"
            ; WITH cte (leftID,thisID,rightID,[LeftLength],[SmallLength],[RightLength],
		PRNo, saveBmp, saveEmp, delBmp, delEmp, rBmp, rEmp)
	AS (SELECT lSeg.id AS [leftID], seg.id AS [thisID], rSeg.id AS [rightID],
			CAST((lSeg.Emp-lSeg.Bmp) * 5280 AS INT) AS [LeftLength],
			CAST((seg.Emp-seg.Bmp) * 5280 AS INT) [SmallLength],
			CAST((rSeg.Emp-rSeg.Bmp) * 5280 AS INT) [RightLength],
			seg.PRNo,
			lseg.Bmp, lSeg.Emp, seg.Bmp, seg.Emp, rSeg.Bmp, rseg.Emp
		FROM #NewFW_ROAD_Segment seg LEFT JOIN #NewFW_ROAD_Segment lSeg ON lSeg.Emp=seg.Bmp AND seg.FWSegid = lSeg.FWSegid
			LEFT JOIN #NewFW_ROAD_Segment rSeg ON rSeg.Bmp=seg.Emp AND seg.FWSegid = rSeg.FWSegid
		WHERE COALESCE(lSeg.id, rSeg.id, NULL) IS NOT NULL
			AND cast(((seg.Emp - seg.Bmp) * 5280) as int) <= 5
		)
		INSERT INTO #Segs
		SELECT 
			COALESCE(rightID, 0) AS 'saveID', COALESCE(thisID, 0) AS 'delID', delBmp
		FROM cte 
			WHERE COALESCE(rightID, 0)>0 and COALESCE(leftID, 0)=0
		

		UPDATE s SET s.Bmp=t.newMp
		FROM #NewFW_ROAD_Segment s INNER JOIN #Segs t ON s.ID=t.SaveID

		DELETE s
		FROM #NewFW_ROAD_Segment s INNER JOIN #Segs t ON s.ID=t.DeleteID";
            DALUtils.Inline.ExecuteNonQuery(_Transaction, sql, 120);

            // Third pass lines up every small segment that has a right neighbour. It then drops
            // any pair involving an ID that appears more than once among the left and this IDs of
            // small segments. Example: A, B (3 ft), C (4 ft), D in a row gives the list A, B, B,
            // C. B is a duplicate, so only "keep D, delete C" runs, and B is left for the loop
            // below.
            sql = @"
            --------------------------------------------------------------------------------------
		TRUNCATE TABLE #Segs

	;WITH cte (leftID,thisID,rightID,[LeftLength],[SmallLength],[RightLength],
		PRNo, saveBmp, saveEmp, delBmp, delEmp, rBmp, rEmp)
	AS (SELECT lSeg.id AS [leftID], seg.id AS [thisID], rSeg.id AS [rightID],
			CAST((lSeg.Emp-lSeg.Bmp) * 5280 AS INT) AS [LeftLength],
			CAST((seg.Emp-seg.Bmp) * 5280 AS INT) [SmallLength],
			CAST((rSeg.Emp-rSeg.Bmp) * 5280 AS INT) [RightLength],
			seg.PRNo,
			lseg.Bmp, lSeg.Emp, seg.Bmp, seg.Emp, rSeg.Bmp, rseg.Emp
		FROM #NewFW_ROAD_Segment seg LEFT JOIN #NewFW_ROAD_Segment lSeg ON lSeg.Emp=seg.Bmp AND seg.FWSegid = lSeg.FWSegid
			LEFT JOIN #NewFW_ROAD_Segment rSeg ON rSeg.Bmp=seg.Emp AND seg.FWSegid = rSeg.FWSegid
		WHERE COALESCE(lSeg.id, rSeg.id, NULL) IS NOT NULL
			AND cast(((seg.Emp - seg.Bmp) * 5280) as int) <= 5
		)
		INSERT INTO #Segs
		SELECT 
			COALESCE(rightID, 0) AS 'saveID', COALESCE(thisID, 0) AS 'delID', delBmp
		FROM cte 

			WHERE COALESCE(rightID, 0)>0

	DECLARE @dupecheck table (ID int)

	;WITH cte (leftID,thisID,rightID,LeftBmp, LeftEmp, thisBmp, thisEmp, rightBmp, rightEmp, PRNo)
	AS (SELECT lSeg.id AS [leftID], seg.id AS [thisID], rSeg.id AS [rightID],
			lseg.Bmp, lseg.Emp, seg.Bmp, seg.Emp, rSeg.Bmp, rseg.Emp, seg.PRNo
		FROM #NewFW_ROAD_Segment seg LEFT JOIN #NewFW_ROAD_Segment lSeg ON lSeg.Emp=seg.Bmp AND seg.FWSegid = lSeg.FWSegid
			LEFT JOIN #NewFW_ROAD_Segment rSeg ON rSeg.Bmp=seg.Emp AND seg.FWSegid = rSeg.FWSegid
		WHERE COALESCE(lSeg.id, rSeg.id, NULL) IS NOT NULL
			AND cast(((seg.Emp - seg.Bmp) * 5280) as int) <=5
		)
		INSERT INTO @dupecheck
		SELECT leftid AS ID FROM CTE UNION ALL SELECT thisID as ID FROM cte

		DECLARE @dupes table (ID int not null primary key)
		INSERT INTO @dupes
		SELECT ID FROM @dupecheck group by ID having count(*)>1

		DELETE s FROM #Segs s INNER JOIN @dupes d ON s.DeleteID=d.ID
		DELETE s FROM #Segs s INNER JOIN @dupes d ON s.SaveID=d.ID

		UPDATE s SET s.Bmp=t.newMp
		FROM #NewFW_ROAD_Segment s INNER JOIN #Segs t ON s.ID=t.SaveID

		DELETE s
		FROM #NewFW_ROAD_Segment s INNER JOIN #Segs t ON s.ID=t.DeleteID";
            DALUtils.Inline.ExecuteNonQuery(_Transaction, sql, 120);

            // Whatever is left is merged one segment at a time into its left neighbour, until a
            // pass finds none. TOP 1 has no ORDER BY, so which segment goes first is arbitrary. A
            // segment with no left neighbour is left as it is. Each loop that finds a row deletes
            // one segment, so the loop ends.
            sql = @"
            --------------------------------------------------------------------------------------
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
			AND cast(((seg.Emp - seg.Bmp) * 5280) as int) <= 5
		)
		INSERT INTO #Segs
		SELECT top 1 
			COALESCE(leftID, 0) AS 'saveID', COALESCE(thisID, 0) AS 'delID', delEmp
		FROM cte 
			WHERE COALESCE(leftID, 0)>0

		UPDATE s SET s.Emp=t.newMp
		FROM #NewFW_ROAD_Segment s INNER JOIN #Segs t ON s.ID=t.SaveID

		DELETE s
		FROM #NewFW_ROAD_Segment s INNER JOIN #Segs t ON s.ID=t.DeleteID

		IF NOT EXISTS(SELECT 1 FROM #Segs)
			SET @GoOn=0
	END";
            // Each pass of the loop recomputes neighbours from the table as it stands. A left
            // neighbour that was just extended can therefore absorb the next small segment after
            // it. The lengths of the merged results are not checked again.
            DALUtils.Inline.ExecuteNonQuery(_Transaction, sql, 240);
        }
        #endregion
    }
}
