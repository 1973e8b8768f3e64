/*
 * Moves sidewalk records onto a new road network inside one transaction. MigrateSidewalks copies
 * dbo.Sidewalk into the #OldFW_Sidewalk temp table and calls MigrateSidewalks_SplitSegments to cut
 * rows at old split points. It then maps old route and milepost positions to new ones through
 * #NewFW_Migr, picks new segments from #NewFW_FW_FWSegMst, and calls
 * MigrateSidewalks_SplitSegmentsOnNonMigrPts to cut rows that span several new segments. Rows that
 * resolve to one new segment are written back, with originals updated and pieces inserted with
 * copied attributes. The rest are copied to dbo.MIGR_SidewalkNotMigrated and deleted; both helpers
 * rely on the temp-table columns created here.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.WinForms;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Common.DB;
using VELVATEC.Common.DB.DALUtils;
using VELVATEC.Roadsoft.Core;

namespace VELVATEC.Roadsoft.TalvaDor
{
    internal partial class Migration
    {
        /// <summary>
        /// Runs a fixed sequence of SQL batches on _Transaction in which each step reads temp-table
        /// columns filled by earlier ones, so the steps cannot be reordered. Any failure is
        /// rethrown as a CoreException whose message includes the status text.
        /// </summary>
        void MigrateSidewalks()
        {
            string strStatus = "Migrating Sidewalks";
            string strSQL;

            try
            {
                // The layer flag is reset to false first, so an empty Sidewalk table leaves it
                // false on the early return. ContainsKey keeps Add from throwing on a key that is
                // already present.
                if (_LayerHasData.ContainsKey(RoadsoftModuleType.Sidewalk))
                {
                    _LayerHasData[RoadsoftModuleType.Sidewalk] = false;
                }
                else
                {
                    _LayerHasData.Add(RoadsoftModuleType.Sidewalk, false);
                }

                if (!(CommonDBUtils.TableHasRows("dbo.Sidewalk", _Transaction)))
                {
                    return;
                }
                _LayerHasData[RoadsoftModuleType.Sidewalk] = true;

                _StatusForm.SetStatus(strStatus);

                // Recalculate the mileposts from the segment and the offsets
                strSQL = "UPDATE s SET s.BMP=f.Bmp+s.BPTOffset, s.EMP=f.Emp-s.EPTOffset" + Environment.NewLine +
                @"FROM dbo.Sidewalk s INNER JOIN dbo.FW_FWSegMst f ON s.FWSegID=f.ID;" + Environment.NewLine +
                              Environment.NewLine +
                              @"-- Just in case we got really small segs, let's just reset" + Environment.NewLine +
                              @"UPDATE s SET s.BMP=f.Bmp" + Environment.NewLine +
                              @"FROM dbo.Sidewalk s INNER JOIN dbo.FW_FWSegMst f ON s.FWSegID=f.ID" + Environment.NewLine +
                              @"WHERE s.Emp-s.Bmp<=0.02 AND s.BMP>f.Bmp;" + Environment.NewLine +
                              Environment.NewLine +
                              @"UPDATE s SET s.EMP=f.Emp" + Environment.NewLine +
                              @"FROM dbo.Sidewalk s INNER JOIN dbo.FW_FWSegMst f ON s.FWSegID=f.ID" + Environment.NewLine +
                              @"WHERE s.Emp-s.Bmp<=0.02 AND s.EMP<f.Emp;";

                // The three statements run in order as one batch. The second and third test
                // Emp-Bmp after the first has recomputed both, and the third sees any BMP already
                // reset by the second. Example: segment 3.000–3.010 with offsets 0.004 and 0.004
                // gives 3.004–3.006; the span 0.002 is under 0.02, so BMP snaps to 3.000 and EMP
                // to 3.010.
                DAL.Inline.ExecuteNonQuery(_Transaction, strSQL);

                DropTempTable(@"#OldFW_Sidewalk");
                // Every mapped column defaults to -1, so a value still at -1 after the later
                // updates marks a begin or end that matched no new range or segment. The later
                // filters on nBFWSeg > 0 depend on this.
                strSQL = @"CREATE TABLE #OldFW_Sidewalk (ID int  NOT NULL," +
                                @"oID int NOT NULL, oPRNo int NOT NULL DEFAULT(-1), oBmp numeric(6, 3) DEFAULT(-1), oEmp numeric(6, 3) DEFAULT(-1), Side int, nBPRNO int DEFAULT(-1), nBFWSeg int DEFAULT(-1), nBmp numeric(6, 3) DEFAULT(-1), nEmp Numeric(6, 3) DEFAULT(-1), nEPRNO int DEFAULT(-1), nEFWSeg int DEFAULT(-1), " +
                                @"BPT varchar(40) DEFAULT('-1'), EPT varchar(40) DEFAULT('-1'), BPTOffset numeric(6, 3) DEFAULT(-1), EPTOffset numeric(6, 3) DEFAULT(-1), bNew bit DEFAULT(0))";
                DAL.Inline.ExecuteNonQuery(_Transaction, strSQL);

                // Each existing sidewalk enters with ID equal to oID and bNew = 0. Pieces created
                // later get fresh IDs but keep oID pointing at their source sidewalk, which is how
                // attributes, obstructions and custom fields are copied to them.
                strSQL = @"INSERT INTO #OldFW_Sidewalk (id, oid, oPRNo, obmp, oemp, side, bNew) " +
                                       @"SELECT ID, ID, PRNo, BMP, EMP, Side, 0 " +
                            @"FROM dbo.Sidewalk";
                DAL.Inline.ExecuteNonQuery(_Transaction, strSQL, 600);

                DropTempTable(@"#OldFW_SplitSidewalks");
                // Takes split positions from #NewFW_Migr rows where exactly one of obpt and oept
                // is null: obmp when obpt is null, otherwise oemp. Duplicates are removed when the
                // helper reads this table with DISTINCT.
                strSQL = @"SELECT opr, CASE WHEN obpt is null THEN obmp ELSE oemp END as mp INTO #OldFW_SplitSidewalks " +
                            @"FROM #NewFW_Migr " +
                            @"WHERE (obpt is null AND oept is not null) OR (oept is null AND obpt is not null)";
                DAL.Inline.ExecuteNonQuery(_Transaction, strSQL, 600);

                // Handling split sidewalk segments
                // This function breaks up old sidewalks at the point in which they touch a BPT/EPT
                // The new segments that are generated are appended onto the #OldFW_Sidewalk table and denoted as new via a bool (bNew)
                MigrateSidewalks_SplitSegments();

                // Maps each begin milepost by linear interpolation inside the non-reversed
                // #NewFW_Migr range that contains it. Example: old 1.000–2.000 mapped to new
                // 5.000–5.500 with obmp 1.400 gives 5.000 + 0.4 × 0.5 = 5.200. Begins match [obmp,
                // oemp) and ends match (obmp, oemp], so a point on a range boundary maps with the
                // following range as a begin and with the preceding range as an end.
                strSQL = @"UPDATE #OldFW_Sidewalk " +
                            @"set nbprno = m.npr, " +
                            @"nbmp = cast(m.nbmp + ((t.obmp - m.obmp) / (m.oemp - m.obmp)) * (m.nemp - m.nbmp)as numeric (6,3)) " +
                            @"FROM  #OldFW_Sidewalk t INNER JOIN  #NewFW_Migr m ON t.oPRNo = m.opr " +
                            @"AND t.obmp >= m.obmp AND t.obmp < m.oemp WHERE  m.revers <> 1";
                DAL.Inline.ExecuteNonQuery(_Transaction, strSQL, 600);

                // Same interpolation for the end point; a row whose end lies in no range keeps -1
                // in nEPRNo and nEmp.
                strSQL = @"update #OldFW_Sidewalk " +
                            @"set neprno=m2.npr, " +
                            @"nemp=cast(m2.nbmp + ((t.oemp - m2.obmp) / (m2.oemp - m2.obmp)) * (m2.nemp - m2.nbmp) as numeric (6,3)) " +
                            @"FROM  #OldFW_Sidewalk t INNER JOIN  #NewFW_Migr m2 ON t.oPRNo=m2.opr " +
                            @"AND t.oemp > m2.obmp AND t.oemp <= m2.oemp WHERE  m2.revers <> 1";
                DAL.Inline.ExecuteNonQuery(_Transaction, strSQL, 600);

                // In a reversed range the direction flips, so the old begin becomes the new end,
                // measured back from m.nemp. Side is negated only in this statement, so it flips
                // once per row. Example: the same range reversed with obmp 1.400 gives nemp 5.500
                // − 0.200 = 5.300.
                strSQL = @"update #OldFW_Sidewalk " +
                            @"set neprno=m.npr, " +
                            @"nemp=cast(m.nemp - ((t.obmp - m.obmp) / (m.oemp - m.obmp)) * (m.nemp - m.nbmp)as numeric (6,3)), " +
                            @"Side=Side * (-1) " +
                            @"FROM  #OldFW_Sidewalk t INNER JOIN  #NewFW_Migr m ON t.oPRNo=m.opr " +
                            @"AND t.obmp >= m.obmp AND t.obmp < m.oemp WHERE  m.revers=1";
                DAL.Inline.ExecuteNonQuery(_Transaction, strSQL, 600);

                // The old end becomes the new begin in reversed ranges. Side is left as is because
                // the previous statement already flipped it.
                strSQL = @"update #OldFW_Sidewalk " +
                            @"set nbprno=m2.npr, " +
                            @"nbmp=cast(m2.nemp - ((t.oemp - m2.obmp) / (m2.oemp - m2.obmp)) * (m2.nemp - m2.nbmp) as numeric (6,3)) " +
                            @"FROM  #OldFW_Sidewalk t INNER JOIN  #NewFW_Migr m2 ON t.oPRNo=m2.opr " +
                            @"AND t.oemp > m2.obmp AND t.oemp <= m2.oemp WHERE  m2.revers=1";
                DAL.Inline.ExecuteNonQuery(_Transaction, strSQL, 600);

                // Finds the new segment whose half-open span [BMP, EMP) holds the new begin and
                // stores the offset into it. Example: segment 5.100–5.400 and nBMP 5.200 give
                // BPTOffset 0.100.
                strSQL = @"UPDATE oldS SET oldS.nBFWSeg=fw.ID, oldS.BPT=fw.BPT, oldS.BPTOffset=oldS.nBMP - fw.BMP " +
                            @"FROM #OldFW_Sidewalk oldS INNER JOIN #NewFW_FW_FWSegMst fw ON oldS.nBPRNo=fw.PRNo " +
                            @"AND oldS.nBMP >= fw.BMP AND oldS.nBMP < fw.EMP";
                DAL.Inline.ExecuteNonQuery(_Transaction, strSQL, 600);

                // Ends match (BMP, EMP], so a sidewalk ending exactly at a segment end stays on
                // that segment. EPTOffset is measured back from the segment end, e.g. 5.400 −
                // 5.300 = 0.100.
                strSQL = @"UPDATE oldS SET oldS.nEFWSeg=fw.ID, oldS.EPT=fw.EPT, oldS.EPTOffset=fw.EMP - oldS.nEMP " +
                            @"FROM #OldFW_Sidewalk oldS INNER JOIN #NewFW_FW_FWSegMst fw ON oldS.nEPRNo=fw.PRNo " +
                            @"AND oldS.nEMP > fw.BMP AND oldS.nEMP <= fw.EMP";
                DAL.Inline.ExecuteNonQuery(_Transaction, strSQL, 600);

                // Handling split sidewalk segments
                // This function breaks up new sidewalk segments at the point in which they touch a new segment
                MigrateSidewalks_SplitSegmentsOnNonMigrPts();

                // insert new sidewalks into table. We do this for the new sidewalks only b/c we are only inserting new sidewalks
                // For existing sidewalks we will be doing an update
                strSQL = @"SET IDENTITY_INSERT Sidewalk ON;" + Environment.NewLine +
                            @"   INSERT INTO Sidewalk (ID, PRNo, FWSegID, BPT, EPT, BPTOffset, EPTOffset, BMP, EMP, " +
                            @"Side) " +
                            @"SELECT id, nBPRNo, nBFWseg, BPT, EPT, BPTOffset, EPTOffset, nBMP, nEMP, Side FROM #OldFW_Sidewalk " +
                            @"WHERE nBFWSeg = nEFWSeg AND nBFWSeg > 0 AND bNew=1;" + Environment.NewLine +
                            @"   SET IDENTITY_INSERT Sidewalk OFF;";

                // IDENTITY_INSERT lets pieces keep the IDs assigned in the temp table, so the
                // attribute, memo, obstruction and custom-field copies below can join on s.ID =
                // oldS.ID. Only pieces lying wholly in one matched new segment are inserted.
                DAL.Inline.ExecuteNonQuery(_Transaction, strSQL, 600);

                // Update the values in this table using the new SW table
                strSQL = @"UPDATE s " +
                            @"SET s.MaterialID=SW2.MaterialID, s.SideOfStreetID=SW2.SideOfStreetID, s.RelationToStreetID=SW2.RelationToStreetID, s.ConditionID=SW2.ConditionID, s.ConditionYear=SW2.ConditionYear, s.StartCurbRampID=SW2.StartCurbRampID, s.EndCurbRampID=SW2.EndCurbRampID, s.Length=SW2.Length, s.Width=SW2.Width, s.WidthUnits=SW2.WidthUnits, s.Thickness=SW2.Thickness, s.ThicknessUnits=SW2.ThicknessUnits, s.HeightAboveCurb=SW2.HeightAboveCurb, s.HeightAboveCurbUnits=SW2.HeightAboveCurbUnits, s.NumSlabs=SW2.NumSlabs, s.DateInstalled=SW2.DateInstalled, s.ParkwayWidth=SW2.ParkwayWidth, s.ParkwayWidthUnits=SW2.ParkwayWidthUnits, s.Contractor=SW2.Contractor, s.Permit=SW2.Permit, s.DateInspected=SW2.DateInspected, s.Inspector=SW2.Inspector " +
                            @"FROM dbo.Sidewalk s INNER JOIN #OldFW_Sidewalk olds ON s.ID=oldS.ID INNER JOIN Sidewalk SW2 ON oldS.oID=SW2.ID " +
                            @"WHERE nBFWSeg=nEFWSeg AND nBFWSeg > 0 AND bNew=1";
                // Attributes are read from the source row found through oID. The Length copied
                // here is overwritten by the recalculation below.
                DAL.Inline.ExecuteNonQuery(_Transaction, strSQL, 600);

                // Memo has nvarchar(max) which means we could exceed 4k
                strSQL = @"UPDATE s " +
                            @"SET s.Memo=SW2.Memo " +
                            @"FROM dbo.Sidewalk s INNER JOIN #OldFW_Sidewalk oldS ON s.ID=oldS.ID INNER JOIN dbo.Sidewalk SW2 ON oldS.oID=SW2.ID " +
                            @"WHERE nBFWSeg=nEFWSeg AND nBFWSeg > 0 AND bNew=1";
                DAL.Inline.ExecuteNonQuery(_Transaction, strSQL, 600);

                // Update the existing sidewalks with the new pr and mp values
                strSQL = @"UPDATE s SET s.PRNo=oldS.nBPRNo, s.FWSegID=oldS.nBFWSeg, s.BPT=oldS.BPT, s.EPT=oldS.EPT, " +
                            @"s.BMP=oldS.nBmp, s.EMP=oldS.nEmp, s.EPTOffset=oldS.EPTOffset, s.BPTOffset=oldS.BPTOffset, s.Side=oldS.Side " +
                            @"FROM dbo.Sidewalk s INNER JOIN #OldFW_Sidewalk oldS ON s.ID=oldS.ID " +
                            @"WHERE oldS.nBFWSeg=oldS.nEFWSeg AND oldS.nBFWSeg > 0 AND oldS.bNew=0";
                // Originals keep their IDs, so only location columns change. Originals that span
                // segments or did not map stay untouched here and go to the not-migrated handling
                // below.
                DAL.Inline.ExecuteNonQuery(_Transaction, strSQL, 600);

                strSQL = @"UPDATE s SET s.Length=(s.EMP-s.BMP) * 5280
                  FROM dbo.Sidewalk s";
                // Recomputes Length for every sidewalk from its milepost span times 5280, e.g.
                // 0.250 × 5280 = 1320.
                DAL.Inline.ExecuteNonQuery(_Transaction, strSQL, 600);

                // Adding obstruction joins
                strSQL = @"INSERT INTO dbo.Sidewalk_Obstruction (SidewalkID, ObstructionID) 
                   SELECT olds.ID, o.ObstructionID FROM #OldFW_Sidewalk olds INNER JOIN Sidewalk_Obstruction o ON oldS.oID=o.SidewalkID
                   WHERE bNew=1 AND olds.nBFWSeg = olds.nEFWSeg AND olds.nBFWSeg > 0";
                // Gives each inserted piece every obstruction link of its source sidewalk. It uses
                // the same filter as the insert, so links only point at rows that exist.
                DAL.Inline.ExecuteNonQuery(_Transaction, strSQL, 600);

                // Builds the custom-field column list at run time: FOR XML PATH joins every column
                // name with a leading comma, and Stuff removes the first eight characters. The
                // remainder is appended directly after "Guid" in both the insert list and the
                // select list, so it must begin with a comma. This covers every bNew row, not just
                // migrated pieces; rows for pieces that fail to migrate are removed by the
                // custom-field delete further down.
                strSQL = @"DECLARE @SQL nvarchar(max);
                  DECLARE @fieldList varchar(max);
                  SET @fieldList = ''
                  select @fieldList = Stuff(( SELECT ',' + COLUMN_NAME from INFORMATION_SCHEMA.COLUMNS where TABLE_NAME = 'SidewalkCustomFields' 
	                        FOR XML PATH('')), 1, 8, '');

                  SET @SQL='INSERT INTO SidewalkCustomFields (ID, Guid' + @fieldList + ')
                  SELECT olr.ID, cf.Guid' + @fieldList + ' FROM #OldFW_Sidewalk olr 
                     INNER JOIN SidewalkCustomFields cf ON olr.oID=cf.ID
                  WHERE olr.bNew=1 ; '
                  EXECUTE sp_executesql @SQL ";
                DAL.Inline.ExecuteNonQuery(_Transaction, strSQL);

                // Delete the values that were migrated in the 1st block
                strSQL = @"DELETE FROM #OldFW_Sidewalk WHERE nBFWSeg = nEFWSeg AND nBFWSeg > 0";
                // After this delete, the temp table holds only rows that did not resolve to a
                // single new segment, and the rest of the method treats those as not migrated.
                DAL.Inline.ExecuteNonQuery(_Transaction, strSQL, 600);

                strSQL = @"SELECT count(s.ID) FROM #OldFW_Sidewalk oldS INNER JOIN dbo.Sidewalk s ON oldS.ID=s.ID";
                // Unmigrated pieces were never inserted into dbo.Sidewalk, and their IDs lie above
                // every existing ID, so this join counts unmigrated original sidewalks.
                var varTest = (DAL.Inline.GetScalar(_Transaction, strSQL));
                // A null scalar counts as zero.
                if (Convert.ToInt32((varTest == null) ? 0 : varTest) > 0)
                {
                    // The table is created only when its name is not yet in _UnmigratedTableList;
                    // otherwise rows are appended to the existing table.
                    if (!(_UnmigratedTableList.Contains("dbo.MIGR_SidewalkNotMigrated")))
                    {
                        _UnmigratedTableList.Add("dbo.MIGR_SidewalkNotMigrated");
                        // SELECT INTO copies the Sidewalk column layout and takes only rows with
                        // ID -1. Wrapping ID in ISNULL drops the identity property, so explicit
                        // IDs can be inserted. The four trailing text columns are filled after the
                        // insert.
                        strSQL = @"SELECT ISNULL(ID,0) AS ID, MaterialID, SideOfStreetID, RelationToStreetID, ConditionID, ConditionYear, StartCurbRampID, EndCurbRampID, Length, 
   Width, WidthUnits, Thickness, ThicknessUnits, HeightAboveCurb, HeightAboveCurbUnits, NumSlabs, DateInstalled, ParkwayWidth, ParkwayWidthUnits, Contractor, 
   Permit, DateInspected, Inspector, Memo, Side, PRNo, FWSegID, BPT, EPT, BPTOffset, EPTOffset, BMP, EMP, OwnerMaintainerID, StartRampComplianceID, EndRampComplianceID, LDCid, 
   CAST('' AS VARCHAR(255)) AS RoadName, CAST('' AS VARCHAR(255)) AS SortName, CAST('' AS VARCHAR(255)) AS FromDesc, CAST('' AS VARCHAR(255)) AS ToDesc
INTO dbo.MIGR_SidewalkNotMigrated FROM dbo.Sidewalk WHERE ID=-1";
                        DAL.Inline.ExecuteNonQuery(_Transaction, strSQL, 600);
                    }

                    // s.* is inserted by position, so the column order of dbo.Sidewalk has to line
                    // up with the column list used to create this table, followed by the four
                    // blank text columns.
                    strSQL = @"INSERT INTO dbo.MIGR_SidewalkNotMigrated SELECT s.*, '' AS RoadName, '' AS SortName, '' AS FromDesc, '' AS ToDesc 
FROM #OldFW_Sidewalk oldS INNER JOIN dbo.Sidewalk s ON oldS.ID=s.ID";
                    DAL.Inline.ExecuteNonQuery(_Transaction, strSQL, 600);

                    strSQL = @"UPDATE nMigr set nMigr.RoadName=a.FullName, nMigr.SortName=a.Name FROM dbo.MIGR_SidewalkNotMigrated nMigr INNER JOIN dbo.ROAD_AliasPR a ON nMigr.PRNo=a.PRNo";
                    DAL.Inline.ExecuteNonQuery(_Transaction, strSQL, 600);
                    // FWSegID on these rows was never updated, so the From and To descriptions
                    // come from the same segment table used for the first milepost recalculation.
                    strSQL = @"UPDATE nMigr SET nMigr.FromDesc=fw.FromDesc, nMigr.ToDesc=fw.ToDesc FROM dbo.MIGR_SidewalkNotMigrated nMigr INNER JOIN dbo.FW_FWSegMst fw ON nMigr.FWSegID=fw.ID";
                    DAL.Inline.ExecuteNonQuery(_Transaction, strSQL, 600);
                }

                // Removes custom fields for every leftover ID before the sidewalks themselves are
                // deleted. This includes unmigrated originals and pieces whose custom-field rows
                // were added above.
                strSQL = @"DELETE s FROM dbo.SidewalkCustomFields s INNER JOIN #OldFW_Sidewalk oldS ON s.ID=oldS.ID";
                DAL.Inline.ExecuteNonQuery(_Transaction, strSQL, 600);

                strSQL = @"DELETE s FROM dbo.Sidewalk s INNER JOIN #OldFW_Sidewalk oldS ON s.ID=oldS.ID";
                // Deletes the unmigrated originals; their data remains in
                // dbo.MIGR_SidewalkNotMigrated.
                DAL.Inline.ExecuteNonQuery(_Transaction, strSQL, 600);

                _StatusForm.SetStatusComplete(strStatus);
            }
            catch (Exception exc)
            {
                throw new CoreException("An exception was thrown " + strStatus + ".", exc);
            }
        }

        /// <summary>
        /// Cuts temp-table rows at each point in #OldFW_SplitSidewalks. The work is done in memory
        /// on DataTables and written back through a SqlDataAdapter: shortened originals get a
        /// smaller oEMP, and each new piece is inserted with bNew = 1. It must run before the
        /// interpolation updates, because pieces carry only old positions.
        /// </summary>
        void MigrateSidewalks_SplitSegments()
        {
            string strSubStatus = "splitting sidewalks";
            _StatusForm.SetSubStatus(strSubStatus);

            try
            {
                int nSWIDMax = 0;
                using (var sqlAdapter = new SqlDataAdapter())
                {
                    // Get the full list of sidewalks that we are migrating
                    using (var dtSidewalks = DAL.Inline.GetDataTable(_Transaction, "SELECT * FROM #OldFW_Sidewalk ORDER BY oPRNo, obmp"))
                    {
                        // Get the list of distinct split points which we will use to split the segments
                        using (var splitPoints = DAL.Inline.GetDataTable(_Transaction, "SELECT DISTINCT oPR, MP FROM #OldFW_SplitSidewalks ORDER BY oPR, MP"))
                        {
                            int nStatus = 0;
                            int nTotal = splitPoints.Rows.Count; int nProgress = 0;
                            // Returning here skips the adapter write; nothing has changed yet, so
                            // nothing is lost.
                            if (nTotal == 0) return; // no split points, nothing to split

                            _StatusForm.SetSubStatus(strSubStatus);

                            // get the next max id so that we have a unique ID value to jumpstart dataset increment
                            nSWIDMax = (int)(DAL.Inline.GetScalar(_Transaction, "SELECT MAX(ID) FROM #OldFW_Sidewalk"));
                            // New IDs start one above the largest temp-table ID, which is the
                            // largest existing sidewalk ID. The caller returns early when the
                            // table is empty, so MAX(ID) is not null here.
                            nSWIDMax += 1;

                            foreach (DataRow drCurrentSplitPt in splitPoints.Rows)
                            {
                                nStatus++;

                                // Get the split point
                                int curPR = (int)(drCurrentSplitPt["oPR"]);
                                decimal curMP = (decimal)(drCurrentSplitPt["MP"]);
                                // Selects rows on the same old route that strictly contain the
                                // point; a row that starts or ends exactly on it is not split.
                                // Pieces are added to the same DataTable and points come in
                                // milepost order, so a later point splits the newest tail piece.
                                // Example: 1.000–2.000 with points 1.300 and 1.700 becomes
                                // 1.000–1.300, 1.300–1.700 and 1.700–2.000.
                                // FormattableString.Invariant keeps a period as the decimal mark
                                // in the filter under any culture.
                                foreach (DataRow drSW in dtSidewalks.Select(FormattableString.Invariant($"oPRNo={curPR} AND oBMP<{curMP} and oEMP>{curMP}")))
                                {
                                    var newSW = dtSidewalks.NewRow();

                                    newSW["id"] = nSWIDMax;
                                    nSWIDMax++;

                                    // The piece keeps the source oID, so its attributes later come
                                    // from the original sidewalk.
                                    newSW["oid"] = drSW["oid"];
                                    newSW["oPRNo"] = curPR;
                                    newSW["obmp"] = curMP;
                                    newSW["oemp"] = drSW["oEMP"];
                                    newSW["Side"] = drSW["Side"];

                                    dtSidewalks.Rows.Add(newSW);
                                    drSW["oEMP"] = curMP; // must be AFTER the add

                                    // Progress is the share of split points processed. It is
                                    // reported only when the whole percentage changes and only
                                    // when a split happens.
                                    int nCurrentStatus = (nStatus * 100 / nTotal);
                                    if (nCurrentStatus != nProgress)
                                    {
                                        nProgress = nCurrentStatus;
                                        _StatusForm.UpdateProgress(nProgress);
                                    }
                                }
                            }
                        }
                        // Save the new/old records back
                        sqlAdapter.UpdateCommand = (SqlCommand)DbExtensions.CreateCommand(_Transaction);
                        // The adapter sends UPDATE for rows whose oEMP was shortened and INSERT
                        // for added rows; unchanged rows send nothing. Inserts write only the
                        // listed columns, so each piece keeps the -1 defaults in its mapped
                        // columns until the interpolation updates fill them.
                        sqlAdapter.UpdateCommand.CommandText = @"UPDATE #OldFW_Sidewalk SET oEMP=@oemp WHERE ID=@ID";
                        sqlAdapter.UpdateCommand.Parameters.Add("@oemp", SqlDbType.Decimal).SourceColumn = "oemp";
                        sqlAdapter.UpdateCommand.Parameters.Add("@ID", SqlDbType.Int).SourceColumn = "ID";

                        sqlAdapter.InsertCommand = (SqlCommand)DbExtensions.CreateCommand(_Transaction);
                        sqlAdapter.InsertCommand.CommandText = "INSERT INTO #OldFW_Sidewalk (ID, oid, oPRNo, obmp, oemp, Side, bNew) " +
                                                           "SELECT @id, @oid, @oPRNo, @obmp, @oemp, @Side, 1";

                        sqlAdapter.InsertCommand.Parameters.Add("@id", SqlDbType.Int).SourceColumn = "id";
                        sqlAdapter.InsertCommand.Parameters.Add("@oid", SqlDbType.Int).SourceColumn = "oid";
                        sqlAdapter.InsertCommand.Parameters.Add("@oPRNo", SqlDbType.Int).SourceColumn = "oPRNo";
                        sqlAdapter.InsertCommand.Parameters.Add("@obmp", SqlDbType.Decimal).SourceColumn = "obmp";
                        sqlAdapter.InsertCommand.Parameters.Add("@oemp", SqlDbType.Decimal).SourceColumn = "oemp";
                        sqlAdapter.InsertCommand.Parameters.Add("@Side", SqlDbType.SmallInt).SourceColumn = "Side";

                        sqlAdapter.InsertCommand.Transaction = _Transaction;
                        sqlAdapter.Update(dtSidewalks);
                    }
                }
            }
            catch (Exception exc)
            {
                throw new CoreException("An exception was thrown " + strSubStatus + ".", exc);
            }
        }

        /// <summary>
        /// Cuts rows whose mapped begin and end lie on the same new route but in different new
        /// segments, so that each piece fits one segment. It then reassigns segment IDs, BPT, EPT
        /// and offsets for every row whose segment ID is below 1.
        /// </summary>
        void MigrateSidewalks_SplitSegmentsOnNonMigrPts()
        {
            string strSubStatus = "splitting Sidewalks on non-migratable points";
            _StatusForm.SetSubStatus(strSubStatus);
            try
            {
                // Returns one row per overlapping new segment for each such sidewalk, ordered by
                // sidewalk ID and segment begin, so the first row for each ID is the segment where
                // that sidewalk begins.
                string strSQL = @"SELECT oldS.*, fw.BMP as FWBMP, fw.EMP as FWEMP, fw.PRNo " +
                                @"FROM #OldFW_Sidewalk oldS INNER JOIN #NewFW_FW_FWSegMst fw ON oldS.nBPRNo=fw.PRNo " +
                                @"WHERE ((nBPRNo=nEPRNo) AND " +
                                @"(nBFWSeg <> nEFWSeg) AND (nBFWSeg > 0)) " +
                                @"AND ((oldS.nBmp < fw.EMP) AND (oldS.nEmp > fw.BMP)) " +
                                @"ORDER BY oldS.ID, " +
                                @"PRNo, fw.BMP";
                // nLastInnerLoop holds the last sidewalk ID seen, which is how the first row of
                // each group is detected.
                int nThisID = 0, nLastInnerLoop = 0, nSWIDMax = 0;
                using (var sqlAdapter = new SqlDataAdapter())
                {
                    using (var dtSW = DAL.Inline.GetDataTable(_Transaction, strSQL))
                    {
                        using (var dtOldSW = DAL.Inline.GetDataTable(_Transaction, @"SELECT * FROM #OldFW_Sidewalk"))
                        {
                            int nStatus = 0, nLastStatus = 0, nTotal = dtSW.Rows.Count;
                            if (nTotal == 0) return;

                            //get the next max id so that we have a unique ID value to jumpstart dataset increment
                            nSWIDMax = (int)(DAL.Inline.GetScalar(_Transaction, "SELECT MAX(ID) FROM #OldFW_Sidewalk"));
                            nSWIDMax += 1;
                            foreach (DataRow drCurrSW in dtSW.Rows)
                            {
                                nStatus++;

                                nThisID = (int)(drCurrSW["ID"]);

                                // For the first row of a group, the existing row is cut at the end
                                // of its first segment and both segment IDs are set to -1, so the
                                // re-update below assigns them again. Each later row adds a piece
                                // from that segment's start to the smaller of the sidewalk end and
                                // the segment end. Example: 0.500–1.800 over segments 0–1.000,
                                // 1.000–1.500 and 1.500–2.000 gives 0.500–1.000, 1.000–1.500 and
                                // 1.500–1.800.
                                if (nThisID != nLastInnerLoop)
                                {
                                    // dtSW rows come from the same temp table, so an ID from dtSW
                                    // is present in dtOldSW.
                                    var rowDSW = dtOldSW.Select($"ID={nThisID}").First();
                                    rowDSW["nemp"] = drCurrSW["FWEmp"];
                                    rowDSW["nBFWSeg"] = -1;
                                    rowDSW["nEFWSeg"] = -1;
                                    nLastInnerLoop = nThisID;
                                }
                                else
                                {
                                    decimal nCompEmp = 0;

                                    // nEMP is read from the query row, which still holds the uncut
                                    // end, so the sidewalk's true end bounds the last piece.
                                    decimal curEmp = (decimal)(drCurrSW["nEMP"]);
                                    decimal fwEmp = (decimal)(drCurrSW["FWEMP"]);
                                    if (curEmp < fwEmp)
                                        nCompEmp = curEmp;
                                    else
                                        nCompEmp = fwEmp;

                                    // Pieces are inserted without segment IDs, BPT, EPT or
                                    // offsets, so they keep the -1 defaults that the re-update
                                    // selects on.
                                    var newSW = dtOldSW.NewRow();

                                    newSW["id"] = nSWIDMax;
                                    nSWIDMax++;

                                    newSW["oid"] = drCurrSW["oid"];
                                    newSW["nBPRNo"] = drCurrSW["PRNo"];
                                    newSW["nbmp"] = drCurrSW["FWBMP"];
                                    newSW["nEPRNo"] = drCurrSW["PRNo"];
                                    newSW["nemp"] = nCompEmp;
                                    newSW["Side"] = drCurrSW["Side"];
                                    newSW["oPRNo"] = drCurrSW["oPRNo"];

                                    dtOldSW.Rows.Add(newSW);
                                }

                                // Progress is reported per query row, only when the whole
                                // percentage changes.
                                var nCurrentStatus = nStatus * 100 / nTotal;
                                if (nCurrentStatus != nLastStatus)
                                {
                                    nLastStatus = nCurrentStatus;
                                    _StatusForm.UpdateProgress(nLastStatus);
                                }
                            }

                            // Cut originals are written back with the new nemp and the -1 segment
                            // IDs; added rows become bNew = 1 inserts.
                            sqlAdapter.UpdateCommand = (SqlCommand)DbExtensions.CreateCommand(_Transaction);
                            sqlAdapter.UpdateCommand.CommandText = @"UPDATE #OldFW_Sidewalk SET nemp=@nemp, nBFWSeg=@nBFWSeg, nEFWSeg=@nEFWSeg WHERE ID=@ID";
                            sqlAdapter.UpdateCommand.Parameters.Add("@nemp", SqlDbType.Decimal).SourceColumn = "nemp";
                            sqlAdapter.UpdateCommand.Parameters.Add("@nBFWSeg", SqlDbType.Int).SourceColumn = "nBFWSeg";
                            sqlAdapter.UpdateCommand.Parameters.Add("@nEFWSeg", SqlDbType.Int).SourceColumn = "nEFWSeg";
                            sqlAdapter.UpdateCommand.Parameters.Add("@ID", SqlDbType.Int).SourceColumn = "ID";

                            sqlAdapter.InsertCommand = (SqlCommand)DbExtensions.CreateCommand(_Transaction);
                            sqlAdapter.InsertCommand.CommandText = @"INSERT INTO #OldFW_Sidewalk (ID, oid, nBPRNo, nbmp, nEPRNo, nemp, Side, bNew) " +
                                                                "SELECT @id, @oid, @nBPRNo, @nbmp, @nEPRNo, @nemp, @Side, 1";

                            sqlAdapter.InsertCommand.Parameters.Add("@id", SqlDbType.Int).SourceColumn = "id";
                            sqlAdapter.InsertCommand.Parameters.Add("@oid", SqlDbType.Int).SourceColumn = "oid";
                            sqlAdapter.InsertCommand.Parameters.Add("@nBPRNo", SqlDbType.Int).SourceColumn = "nBPRNo";
                            sqlAdapter.InsertCommand.Parameters.Add("@nbmp", SqlDbType.Decimal).SourceColumn = "nbmp";
                            sqlAdapter.InsertCommand.Parameters.Add("@nEPRNo", SqlDbType.Int).SourceColumn = "nEPRNo";
                            sqlAdapter.InsertCommand.Parameters.Add("@nemp", SqlDbType.Decimal).SourceColumn = "nemp";
                            sqlAdapter.InsertCommand.Parameters.Add("@Side", SqlDbType.SmallInt).SourceColumn = "Side";

                            sqlAdapter.InsertCommand.Transaction = _Transaction;
                            sqlAdapter.Update(dtOldSW);
                        }
                    }
                }

                //RE-UPDATE after split
                //This is a re-calculation of where we joined on nbmp,nbpr->FW, nemp,nepr->FW (for the new/SPLIT SW records) and
                //also recalculates the dynamically positioned BPT/EPT
                strSQL = @"UPDATE oldS SET oldS.nBFWSeg=fw.ID, oldS.BPT=fw.BPT, oldS.BPTOffset=oldS.nBMP - fw.BMP " +
                         @"FROM #OldFW_Sidewalk oldS INNER JOIN #NewFW_FW_FWSegMst fw ON oldS.nBPRNo=fw.PRNo " +
                         @"AND oldS.nBMP >= fw.BMP AND oldS.nBMP < fw.EMP WHERE oldS.nBFWSeg < 1;" + Environment.NewLine +
                         @"   UPDATE oldS SET oldS.nEFWSeg=fw.ID, oldS.EPT=fw.EPT, oldS.EPTOffset=fw.EMP - oldS.nEMP " +
                         @"FROM #OldFW_Sidewalk oldS INNER JOIN #NewFW_FW_FWSegMst fw ON oldS.nEPRNo=fw.PRNo " +
                         @"AND oldS.nEMP > fw.BMP AND oldS.nEMP <= fw.EMP WHERE oldS.nEFWSeg < 1;";
                // Only rows with a segment ID below 1 are touched: cut originals, new pieces, and
                // rows that matched no segment earlier. The boundaries are half-open as before.
                // Example: piece 1.000–1.500 has both ends on the middle segment, with offsets 0
                // and 0.
                DAL.Inline.ExecuteNonQuery(_Transaction, strSQL);

                // Clears the progress bar after the pass.
                _StatusForm.UpdateProgress(0);
            }
            catch (Exception exc)
            {
                throw new CoreException("An exception was thrown " + strSubStatus + ".", exc);
            }
        }
    }
}
