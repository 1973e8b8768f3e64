/*
 * Migrates pavement-marking data inside one database transaction, reading and rewriting the
 * #NewFW_* temp tables, which must already exist in the session of _Transaction. For linear
 * markings, one step folds consecutive rows of #NewFW_LMarkSegs that share an old segment and a
 * framework segment into one row. Another copies zero-length results into a MIGR table. A third
 * cleans LMARK_LinearSegment and adds filler segments where framework mileage is not covered. For
 * point markings, MigratePointPMarks runs the manually referenced pass and then the GPS pass over
 * the shared #OldFW_PMARK table, assigns framework segments and deletes points that could not be
 * placed. Every step wraps failures in CoreException naming its sub-status, and records created
 * tables in _UnmigratedTableList so each is created only once.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Linq.Expressions;
using DALRINOR.Common.WinForms;
//using DALRINOR.Common.Collections;
using DALRINOR.Common.Extensions;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.DB;
using DALRINOR.Entity;
using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.Forms;
using VELVATEC.Roadsoft.Core;
//using VELVATEC.Roadsoft.Core.Resources;
using VELVATEC.Roadsoft.Road;
using VELVATEC.Roadsoft.Road.OM;
using VELVATEC.Roadsoft.Shared;
//using VELVATEC.Roadsoft.Shared.Resources;
//using DALRINOR.Common.DB.Expressions;
//using DALRINOR.FrameworkMaps;
using DALRINOR.Roadsoft.Shared.PCL;

namespace VELVATEC.Roadsoft.TalvaDor
{
    internal partial class Migration
    {
        /// <summary>
        /// Merges segments that don't need to be in separate segments
        /// </summary>
        private void MigrateLinearPMarks_MergeSegments()
        {
            // The same text is shown on the status form and used in the exception message, so a
            // failure can be traced to this step.
            const string subStatus = "Merging segments";
            this._StatusForm.SetSubStatus(subStatus);

            try
            {
                // Running state: the *BeforeSplit values remember the first row of the current
                // group (same oID and nBFWSeg), and countID counts the rows seen in that group.
                int ID = 0, ID_BeforeSplit = 0, BFWSegForEntry = 0, BFWSegForEntryBeforeSplit = 0, countID = 0, oID = 0,
                    oIDBeforeSplit = 0;
                decimal nEMP = 0;

                // lastProgress starts at 0 so the form is only updated once the integer percent
                // actually moves.
                int progress, lastProgress = 0;
                using (var da = new SqlDataAdapter())
                {
                    // Ordering by oID, nBFWSeg, nBMP makes the rows of each group adjacent and in
                    // milepost order, which the fold below depends on.
                    using (var dt = DALUtils.Inline.GetDataTable(this._Transaction, "SELECT * FROM #NewFW_LMarkSegs ORDER BY oID, nBFWSeg, nBMP", null))
                    {
                        // Only rows that begin and end on the same positive framework segment take
                        // part; rows crossing segments or with nBFWSeg of 0 or less are left
                        // unchanged.
                        var rows = dt.Select("nBFWSeg=nEFWSeg AND nBFWSeg>0");
                        var rowCount = 0;
                        var totalRows = rows.Length;
                        // The rows of one group fold into its first row. For example, rows A (0 to
                        // 1), B (1 to 2) and C (2 to 3) in one group leave A at 0 to 3, with B and
                        // C deleted.
                        foreach (DataRow thisRow in rows)
                        {
                            rowCount++;
                            ID = (int)thisRow["ID"];
                            oID = (int)thisRow["oID"];
                            BFWSegForEntry = (int)thisRow["nBFWSeg"];

                            //this is a new segment so merge it up with the one above it
                            if (oIDBeforeSplit != oID || (BFWSegForEntry != BFWSegForEntryBeforeSplit))
                            {
                                if (countID > 1)
                                {
                                    //previous row was split
                                    dt.Select("ID=" + ID.ToString()).First()["nemp"] = thisRow["nEmp"];
                                    foreach (DataRow removeRow in dt.Select(
                                                                                string.Format(
                                                                                    "NBFWSeg={0} AND oID={1} AND ID={2}",
                                                                                    BFWSegForEntryBeforeSplit,
                                                                                    ID_BeforeSplit, ID)))
                                    {
                                        dt.Rows.Remove(removeRow);
                                    }
                                }
                                // A new group starts here, and this row becomes the row that later
                                // rows of the group are folded into.
                                countID = 1;
                                oIDBeforeSplit = oID;
                                ID_BeforeSplit = ID;
                                BFWSegForEntryBeforeSplit = BFWSegForEntry;
                            }
                            else
                            {
                                nEMP = (decimal)thisRow["nEMP"];

                                // A further row of the same group, so the count rises above 1 and
                                // the fold below applies.
                                countID = countID + 1;
                            }

                            // The group's first row takes this row's nEmp, so its end always moves
                            // to the end of the latest row folded in.
                            if (countID > 1)
                            {
                                //previous row was split
                                dt.Select("ID=" + ID_BeforeSplit.ToString()).First()["nemp"] = thisRow["nEmp"];
                                // The filter matches the current row by its ID within the group,
                                // so only the row just folded is removed.
                                foreach (DataRow removeRow in dt.Select(
                                                                            string.Format(
                                                                                "NBFWSeg={0} AND oID={1} AND ID={2}",
                                                                                BFWSegForEntryBeforeSplit,
                                                                                oIDBeforeSplit, ID)))
                                {
                                    // Delete only marks the row as Deleted; it stays in the table
                                    // until da.Update sends a DELETE for it.
                                    removeRow.Delete();
                                }
                            }

                            // rowCount is at least 1 inside the loop and totalRows is the length
                            // of the array being looped over, so the division never divides by
                            // zero; the result runs from 1 to 100.
                            progress = (rowCount * 100) / totalRows;
                            if (progress != lastProgress)
                            {
                                lastProgress = progress;
                                this._StatusForm.UpdateProgress(lastProgress);
                            }
                        }

                        // Commands come from the migration transaction, so the writes below join
                        // it and are undone with it.
                        da.UpdateCommand = (SqlCommand)this._Transaction.CreateCommand();
                        da.UpdateCommand.CommandText = "UPDATE #NewFW_LMarkSegs SET nemp=@nemp WHERE ID=@ID";
                        da.UpdateCommand.Parameters.Add("@nemp", SqlDbType.Decimal).SourceColumn = "nemp";
                        da.UpdateCommand.Parameters.Add("@ID", SqlDbType.Int).SourceColumn = "ID";
                        da.DeleteCommand = (SqlCommand)this._Transaction.CreateCommand();
                        da.DeleteCommand.CommandText = "DELETE FROM #NewFW_LMarkSegs WHERE ID=@ID";
                        da.DeleteCommand.Parameters.Add("@id", SqlDbType.Int).SourceColumn = "id";
                        // Update sends the UPDATE command for each modified row (the extended
                        // first rows) and the DELETE command for each row marked Deleted.
                        da.Update(dt);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new CoreException("An exception was thrown " + subStatus + ".", ex);
            }
        }

        /// <summary>
        /// Records, in dbo.MIGR_PMARK_LinearNotMigratedNew, the old linear segments and their
        /// marking attributes whose new range has no length. Nothing is done unless the framework
        /// map version matches _ExpectedFWVer.
        /// </summary>
        private void MigrateLinearPMarks_RecordUnmigratedSegments()
        {
            //no changes made to the database for this version
            if (this._ViewManager.CurrentFrameworkMapVersion != _ExpectedFWVer.ToString()) return;

            // Steps run in order: mark empty rows, count them, then copy them.
            const string subStatus = "Recording unmigrated segments";
            try
            {
                this._StatusForm.SetSubStatus(subStatus);

                // A new range whose end is at or before its begin has no length, so both PR
                // numbers are set to 0 to flag it.
                var query = "UPDATE #NewFW_LMarkSegs SET nBPRNO = 0," +
                            "                          nEPRNO = 0 WHERE nEMP<=NBMP";
                DALUtils.Inline.ExecuteNonQuery(this._Transaction, query, null);
                // The count includes every row with both PR numbers at 0, including rows flagged
                // before this method ran, but only those that have a dbo.LMARK_Linear record.
                query = @"SELECT count(newSeg.ID) FROM #NewFW_LMarkSegs newSeg 
                              INNER JOIN dbo.LMARK_Linear l on newSeg.oID=l.Segment
                           WHERE newSeg.nBPRNO = 0 AND newSeg.nEPRNO = 0";
                object count = DALUtils.Inline.GetScalar(this._Transaction, query);
                // SELECT INTO creates the table and fails if it already exists, so the name is
                // checked and added to _UnmigratedTableList before the create. A second call in
                // the same run adds nothing.
                if (Convert.ToInt32((count == null) ? 0 : count) > 0 &&
                   !_UnmigratedTableList.Contains("dbo.MIGR_PMARK_LinearNotMigratedNew"))
                {
                    _UnmigratedTableList.Add("dbo.MIGR_PMARK_LinearNotMigratedNew");
                    query = @"SELECT oldSeg.*, l.MarkType, l.Material, l.Width, l.WidthUnit, l.Offset, l.OffsetUnit, l.OffsetSide, l.Recessed, l.Memo
                          INTO dbo.MIGR_PMARK_LinearNotMigratedNew 
                          FROM #NewFW_LMarkSegs newSeg 
                              INNER JOIN dbo.LMARK_LinearSegment oldSeg ON oldSeg.ID = newSeg.oID 
                              INNER JOIN dbo.LMARK_Linear l on oldSeg.ID=l.Segment
                          WHERE newSeg.nBPRNO = 0 AND newSeg.nEPRNO = 0 ";
                    DALUtils.Inline.ExecuteNonQuery(this._Transaction, query, null);
                }
            }
            catch (Exception ex)
            {
                throw new CoreException("An exception was thrown " + subStatus + ".", ex);
            }
        }
        /// <summary>
        /// Deletes segments with no PR or no length, then fills uncovered framework mileage with
        /// new segments marked Collect=0.
        /// </summary>
        private void MigrateLinearPMarks_ValidateSegments()
        {
            /* Fix two problems created by old master/link splits:
            Outcome:  1. any LMARK_LinearSegment records that have no PR or zero length are removed along with the LMARK_Linear records that refer to them.
                EX. BMP = EMP
            Outcome:  2. any LMARK_LinearSegment records that have a gap in FW Mileage are
                        filled in with a LMARK_Linear record.
                EX. BMP = 0, EMP = 10
                    BMP = 11, EMP = 20
            */
            const string subStatus = "Validating segments";
            // Progress on this step is shown only as sub-status text; no percentage is reported.
            this._StatusForm.SetSubStatus(subStatus);

            try
            {
                // Within each pair, the LMARK_Linear rows are deleted before their segment,
                // because the join that finds them needs the segment row to still exist.
                DALUtils.Inline.ExecuteNonQuery(this._Transaction,
                    "DELETE l FROM dbo.LMARK_Linear l INNER JOIN dbo.LMARK_LinearSegment s ON s.ID = l.Segment WHERE PRNo=0;\r\n" +
                    "DELETE FROM LMARK_LinearSegment WHERE PRNo=0;\r\n" +
                    "DELETE l FROM dbo.LMARK_Linear l INNER JOIN dbo.LMARK_LinearSegment s ON s.ID = l.Segment WHERE Emp<=BMP;\r\n" +
                    "DELETE FROM LMARK_LinearSegment WHERE Emp<=BMP;");

                // Lists framework segments whose summed length differs from the summed length of
                // their linear segments by more than .001 in either direction. The UNION adds
                // framework segments that have no linear segments at all, with a linear mileage of
                // 0.
                var query = 
                        @"SELECT FWSEG.ID, FWSEG.fw AS FWMileage, LSEG.fw AS LinearMileage 
                        FROM (SELECT ID, SUM(EMP-BMP) AS fw FROM #NewFW_FW_FWSegMst fwSeg GROUP BY ID) FWSEG 
                           INNER JOIN (SELECT FWSegID, SUM(EMP-BMP) AS fw FROM LMARK_LinearSegment ls GROUP BY FWSegID) LSEG 
                              ON FWSEG.ID=LSEG.FWSegID AND (LSEG.fw-FWSEG.fw > .001 OR LSEG.fw-FWSEG.fw < -.001)
                        UNION SELECT f.ID, f.EMP-f.BMP, 0 FROM #NewFW_FW_FWSegMst f WHERE f.ID NOT IN(SELECT FWSegID FROM LMARK_LinearSegment)";

                // Both this read and the gap queries below allow a 600-second command timeout.
                var dt = DALUtils.Inline.GetDataTable(this._Transaction, query, 600, null);
                var fwSegIds = new List<int>();
                foreach (DataRow row in dt.Rows)
                {
                    var id = (int)row["ID"];
                    var fwMileage = (decimal)row["FWMileage"];
                    var linearMileage = (decimal)row["LinearMileage"];
                    // Only shortfalls are filled. For example, framework mileage 20 against linear
                    // segments 0 to 10 and 11 to 20 (total 19) is queued, while an excess is left
                    // alone.
                    if (fwMileage > linearMileage)
                    {
                        fwSegIds.Add(id);
                    }
                }
                
                // Each queued framework segment gets up to three kinds of filler: interior gaps, a
                // gap at its start, and a gap at its end.
                foreach (var fwId in fwSegIds)
                {
                    // Interior gaps: starts and ends not strictly inside another segment are each
                    // numbered in order, and each start is paired with the end before it. With 0
                    // to 10 and 11 to 20, start 11 (RN 2) pairs with end 10 (RN 1), and 10 < 11
                    // yields a filler from 10 to 11.
                    query = @"SELECT EMP as NewBMP, BMP as NewEMP
                     FROM (
                             SELECT DISTINCT BMP, ROW_NUMBER() OVER (PARTITION BY FWSegID ORDER BY BMP) RN
                             FROM [LMARK_LinearSegment] T1
                             WHERE
                                 NOT EXISTS (
                                     SELECT T2.*
                                       FROM [LMARK_LinearSegment] T2
	                         WHERE T1.BMP > T2.BMP AND T1.BMP < T2.EMP AND t1.FWSegID=t2.FWSegID     
                                 ) AND t1.FWSegID=@FWSegID
                           ) T1
                         JOIN (
                             SELECT DISTINCT EMP, ROW_NUMBER() OVER (PARTITION BY FWSegID ORDER BY EMP) RN
                             FROM [LMARK_LinearSegment] T1
                             WHERE
                                 NOT EXISTS (
                                     SELECT *
                                       FROM [LMARK_LinearSegment] T2
	                         WHERE T1.EMP > T2.BMP AND T1.EMP < T2.EMP AND t1.FWSegID=t2.FWSegID 
                
                                 ) AND t1.FWSegID=@FWSegID
                           ) T2
                         ON T1.RN - 1 = T2.RN
                     WHERE
                         EMP < BMP ";

                    var fwDt = DALUtils.Inline.GetDataTable(this._Transaction, query, 600, "@FWSegID", fwId);
                    foreach (DataRow row in fwDt.Rows)
                    {
                        var newBmp = (decimal)row["NewBMP"];
                        var newEmp = (decimal)row["NewEMP"];
                        // The filler takes PRNo from the framework segment row, so it lands on the
                        // same PR as the segment it covers.
                        query = @"INSERT INTO dbo.LMARK_LinearSegment (PRNo, FWSegID, Bmp, Emp, Collect)
                       SELECT PRNo, ID, @NewBmp, @NewEmp, 0 FROM #NewFW_FW_FWSegMst WHERE ID=@FWSegID;";
                        DALUtils.Inline.ExecuteNonQuery(this._Transaction, query, "@FWSegID", fwId, "@NewBmp", newBmp, "@NewEmp", newEmp);
                    }

                    // Leading gap: if no linear segment starts exactly at the framework begin, the
                    // filler runs from that begin to the first linear start. For example,
                    // framework 0 to 20 with the first linear start at 2 yields 0 to 2.
                    query = @"SELECT MIN(f.Bmp) as NewBMP, MIN(L.BMP) as NewEmp
                     FROM dbo.LMARK_LinearSegment L
	                     INNER JOIN #NewFW_FW_FWSegMst f ON f.ID=L.FWSegID 
                     WHERE
                         NOT EXISTS (
                             SELECT *
                             FROM dbo.LMARK_LinearSegment L2
		                     WHERE L2.BMP=f.Bmp AND L2.FWSegID=f.ID 
                         ) AND L.FWSegID=@FWSegID ";

                    var fwDt1 = DALUtils.Inline.GetDataTable(this._Transaction, query, 600, "@FWSegID", fwId);
                    foreach (DataRow row in fwDt1.Rows)
                    {
                        // An aggregate without GROUP BY still returns one row when nothing
                        // matches, with NULLs, so the DBNull check skips that case.
                        if (row["NewBMP"] != DBNull.Value)
                        {
                            var newBmp = (decimal)row["NewBMP"];
                            var newEmp = (decimal)row["NewEMP"];
                            query = @"INSERT INTO dbo.LMARK_LinearSegment (PRNo, FWSegID, Bmp, Emp, Collect)
                     SELECT PRNo, ID, @NewBmp, @NewEmp, 0 FROM #NewFW_FW_FWSegMst WHERE ID=@FWSegID;";
                            DALUtils.Inline.ExecuteNonQuery(this._Transaction, query, "@FWSegID", fwId, "@NewBmp", newBmp, "@NewEmp", newEmp);
                        }
                    }


                    // Trailing gap: if no linear segment ends exactly at the framework end, the
                    // filler runs from the last linear end to that end. For example, a last end at
                    // 18 on framework 0 to 20 yields 18 to 20.
                    query = @"SELECT MAX(L.EMP) as NewBMP, MAX(f.Emp) as NewEMP
                     FROM dbo.LMARK_LinearSegment L
	                     INNER JOIN #NewFW_FW_FWSegMst f ON f.ID=L.FWSegID 
                     WHERE
                         NOT EXISTS (
                             SELECT *
                             FROM dbo.LMARK_LinearSegment L2
		                     WHERE L2.EMP=f.Emp AND L2.FWSegID=f.ID 
                         ) AND L.FWSegID=@FWSegID ";

                    var fwDt2 = DALUtils.Inline.GetDataTable(this._Transaction, query, 600, "@FWSegID", fwId);
                    foreach (DataRow row in fwDt2.Rows)
                    {
                        if (row["NewBMP"] != DBNull.Value)
                        {
                            var newBmp = (decimal)row["NewBMP"];
                            var newEmp = (decimal)row["NewEMP"];
                            query = @"INSERT INTO dbo.LMARK_LinearSegment (PRNo, FWSegID, Bmp, Emp, Collect)
                     SELECT PRNo, ID, @NewBmp, @NewEmp, 0 FROM #NewFW_FW_FWSegMst WHERE ID=@FWSegID;";
                            DALUtils.Inline.ExecuteNonQuery(this._Transaction, query, "@FWSegID", fwId, "@NewBmp", newBmp, "@NewEmp", newEmp);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new CoreException("An exception was thrown " + subStatus + ".", ex);
            }
        }

        /// <summary>
        /// Sets _LayerHasData for point markings to false, then to true only if dbo.PMARK_Point has
        /// rows, before running the migration.
        /// </summary>
        private void MigratePointPMarks()
        {
            const string subStatus = "Migrating Point Pavement Markings";
            try
            {
                // The key may already be present from an earlier call, so it is overwritten rather
                // than added twice, which Dictionary.Add would reject.
                if (this._LayerHasData.ContainsKey(RoadsoftModuleType.PointPavementMarking))
                {
                    this._LayerHasData[RoadsoftModuleType.PointPavementMarking] = false;
                }
                else
                {
                    this._LayerHasData.Add(RoadsoftModuleType.PointPavementMarking, false);
                }
                if (!CommonDBUtils.TableHasRows("dbo.PMARK_Point", this._Transaction))
                {
                    return;
                }

                this._LayerHasData[RoadsoftModuleType.PointPavementMarking] = true;
                this._StatusForm.SetStatus(subStatus);

                // Points missing a latitude, a longitude or a GPS flag are treated as manually
                // referenced, so they go through the PR and PtID pass instead of the GPS pass.
                string query = "UPDATE dbo.PMARK_Point SET GPS=0 WHERE Latitude IS NULL OR Longitude IS NULL or GPS IS NULL";
                DALUtils.Inline.ExecuteNonQuery(this._Transaction, query, null);

                // The order matters: the manually referenced pass creates #OldFW_PMARK, and the
                // GPS pass then inserts into it.
                this.MigratePointPMarks_ManuallyReferenced();

                this.MigratePointPMarks_GPSLocated();

                // FWSegID is cleared first, so a point that matches no framework segment below is
                // left at 0 instead of keeping an old value.
                query = "UPDATE dbo.PMARK_Point SET FWSegID = 0";
                DALUtils.Inline.ExecuteNonQuery(this._Transaction, query, null);
                query =
                    "UPDATE c SET c.FWSegID = fw.ID FROM dbo.PMARK_Point c INNER JOIN #NewFW_FW_FWSegMst fw ON c.PRNo = fw.PRNo AND c.MP >= fw.BMP AND c.MP <= fw.EMP";
                DALUtils.Inline.ExecuteNonQuery(this._Transaction, query, null);
                // Only non-GPS points without a segment are deleted here. GPS points that got no
                // new PR have PRNo 0 and are removed by the next statement.
                query = "DELETE FROM dbo.PMARK_Point WHERE FWSegID = 0 AND GPS=0 ";
                DALUtils.Inline.ExecuteNonQuery(this._Transaction, query, null);
                query = "DELETE FROM dbo.PMARK_Point WHERE PRNo = 0 ";
                DALUtils.Inline.ExecuteNonQuery(this._Transaction, query, null);
                DALUtils.Procs.ExecuteNonQuery(this._Transaction, "dbo.UTIL_FixRefPtIDsPointPMark", null);
                this._StatusForm.SetStatusComplete(subStatus);
            }
            catch (Exception ex)
            {
                throw new CoreException("An exception was thrown " + subStatus + ".", ex);
            }
        }
        /// <summary>
        /// Moves GPS=0 points to their new PR, PtID and MP through #NewFW_Migr, clamps them to the
        /// PR's milepost range and logs clamped points in dbo.MIGR_ChangedPtPMarks.
        /// </summary>
        private void MigratePointPMarks_ManuallyReferenced()
        {
            const string subStatus = "Manually Referenced Point Pavement Markings";
            this._StatusForm.SetSubStatus(subStatus);

            try
            {
                // The temp table is dropped first so a repeated run in the same session can create
                // it again.
                this.DropTempTable("#OldFW_PMARK");
                string query = "Create table #OldFW_PMARK (ID Int, PRNo Int, PtID varchar(40), RefMiles Numeric(6,3), MP Numeric(6,3), RoadEmp Numeric(6,3), " +
                               "RoadBmp Numeric(6,3), bChanged bit, nPR Int, nPtID varchar(40), bGPS bit, bRev bit, oldMP decimal(6,3))";
                DALUtils.Inline.ExecuteNonQuery(this._Transaction, query, null);
                query =
                    "INSERT INTO #OldFW_PMARK ( ID, PRNo, PtID, RefMiles, MP, bRev, bGPS ) SELECT PMARK_Point.ID, PMARK_Point.PRNo, PMARK_Point.PtID, PMARK_Point.RefMiles, PMARK_Point.MP, 0, PMARK_Point.GPS " +
                    "FROM PMARK_Point WHERE GPS=0";
                // bRev starts at 0 for these rows; it is used later to keep a sign flip from being
                // undone.
                DALUtils.Inline.ExecuteNonQuery(this._Transaction, query, null);

                //copy crossings at beginning being careful because of road reversals
                query =
                    "UPDATE old set old.nPR=migr.nPR, old.PtID=migr.nBPT " +
                    "FROM #OldFW_PMARK old " +
                    "INNER JOIN #NewFW_Migr migr ON old.PRNo=migr.oPR AND old.PtID=migr.oBPT " +
                    "WHERE old.RefMiles>=0 AND migr.oPR<>migr.nPR " +
                    "AND migr.revers=0 AND migr.nPR<>0";
                // A non-negative RefMiles means the point is measured forward from its reference
                // point, so it is matched on the old begin point. The four updates only touch
                // ranges whose PR changed to a non-zero PR.
                DALUtils.Inline.ExecuteNonQuery(this._Transaction, query, null);

                //copy crossings at end being careful because of road reversals
                query =
                    "UPDATE old set old.nPR=migr.nPR, old.PtID=migr.nEPT " +
                    "FROM #OldFW_PMARK old " +
                    "INNER JOIN #NewFW_Migr migr ON old.PRNo=migr.oPR AND old.PtID=migr.oEPT " +
                    "WHERE old.RefMiles<0 AND migr.oPR<>migr.nPR " +
                    "AND migr.revers=0 AND migr.nPR<>0";
                // A negative RefMiles means the point is measured back from the old end point.
                DALUtils.Inline.ExecuteNonQuery(this._Transaction, query, null);

                //reversed beginning being careful because of road reversals
                query =
                    "UPDATE old set old.nPR=migr.nPR, old.PtID=migr.nEPT " +
                    "FROM #OldFW_PMARK old " +
                    "INNER JOIN #NewFW_Migr migr ON old.PRNo=migr.oPR AND old.PtID=migr.oBPT " +
                    "WHERE old.RefMiles>=0 AND migr.oPR<>migr.nPR " +
                    "AND migr.revers=1 AND migr.nPR<>0";
                // On a reversed range the old begin becomes the new end, so the begin point maps
                // to nEPT.
                DALUtils.Inline.ExecuteNonQuery(this._Transaction, query, null);

                //reversed end being careful because of road reversals
                query = "UPDATE old set old.nPR=migr.nPR, old.PtID=migr.nBPT " +
                        "FROM #OldFW_PMARK old " +
                        "INNER JOIN #NewFW_Migr migr ON old.PRNo=migr.oPR AND old.PtID=migr.oEPT " +
                        "WHERE old.RefMiles<0 AND migr.oPR<>migr.nPR " +
                        "AND migr.revers=1 AND migr.nPR<>0";
                DALUtils.Inline.ExecuteNonQuery(this._Transaction, query, null);

                // nPR stays NULL for points no update matched, and those keep their old PRNo.
                query = "UPDATE #OldFW_PMARK SET PRNo = [nPR] WHERE [nPR] Is Not Null";
                DALUtils.Inline.ExecuteNonQuery(this._Transaction, query, null);

                //handle reversed reference point
                query = "UPDATE old set old.RefMiles=0-[refmiles], bRev = 1 " +
                        "FROM #OldFW_PMARK old " +
                        "INNER JOIN #NewFW_Migr migr ON old.PRNo=migr.nPR AND old.PtID=migr.nEPT " +
                        "WHERE old.RefMiles>0 AND migr.revers=1";
                // After a reversal, forward offsets from the new end point become backward ones.
                // For example, 0.2 becomes -0.2, and bRev marks the row.
                DALUtils.Inline.ExecuteNonQuery(this._Transaction, query, null);
                query = "UPDATE old set old.RefMiles=Abs([RefMiles]) " +
                        "FROM #OldFW_PMARK old " +
                        "INNER JOIN #NewFW_Migr migr ON old.PRNo=migr.nPR AND old.PtID=migr.nBPT " +
                        "WHERE old.RefMiles<0 AND migr.revers=1 and bRev=0";
                // The bRev=0 check keeps rows just negated above from being flipped back when
                // their point is also a reversed begin point.
                DALUtils.Inline.ExecuteNonQuery(this._Transaction, query, null);
                // New MP is the begin milepost plus a forward offset, or the end milepost plus a
                // negative offset. For example, nEMP 5.0 with RefMiles -0.3 gives 4.7.
                query = "UPDATE old SET old.MP = migr.NBMP + old.refmiles FROM #OldFW_PMARK old " +
                        "INNER JOIN #NewFW_Migr migr ON (old.PtID=migr.nBPT) AND (old.PRNo=migr.nPR) " +
                        "WHERE old.RefMiles >= 0";
                DALUtils.Inline.ExecuteNonQuery(this._Transaction, query, null);
                query = "UPDATE old SET old.MP=migr.NEMP + old.refmiles FROM #OldFW_PMARK old " +
                        "INNER JOIN #NewFW_Migr migr ON (old.PtID=migr.nEPT) AND (old.PRNo=migr.nPR) " +
                        "WHERE old.RefMiles <= 0";
                DALUtils.Inline.ExecuteNonQuery(this._Transaction, query, null);
                // Points past the PR's maximum are pulled back to it, and RefMiles is recomputed
                // from the intersection's MP. For example, MaxMP 5.0, MP 5.3 and intersection MP
                // 4.8 give MP 5.0 and RefMiles 0.2, with the old 5.3 kept in oldMP. Only points
                // whose PtID is found in #NewFW_FW_Intersection are clamped.
                query = "UPDATE old SET old.oldMP=old.MP, old.refmiles=mm.MaxMP - Int.MP, old.MP=mm.MaxMP, bChanged=1 " +
                        "FROM #OldFW_PMARK old " +
                        "INNER JOIN #NewFW_FWMinMaxMP mm ON (old.PRno=mm.PRNo) " +
                        "INNER JOIN #NewFW_FW_Intersection Int ON old.PtID=Int.PtID AND old.PRNo=Int.PRNo " +
                        "WHERE old.MP > mm.MaxMP";
                DALUtils.Inline.ExecuteNonQuery(this._Transaction, query, null);
                query = "UPDATE old SET old.oldMP=old.MP, old.refmiles=mm.MinMP - Int.MP, old.MP=mm.MinMP, bChanged=1 " +
                        "FROM #OldFW_PMARK old " +
                        "INNER JOIN #NewFW_FWMinMaxMP mm ON (old.PRno=mm.PRNo) " +
                        "INNER JOIN #NewFW_FW_Intersection Int ON old.PtID=Int.PtID AND old.PRNo=Int.PRNo " +
                        "WHERE old.MP < mm.MinMP";
                DALUtils.Inline.ExecuteNonQuery(this._Transaction, query, null);
                // The new values are written back to dbo.PMARK_Point by ID, including unchanged
                // rows.
                query =
                    "UPDATE newP SET newP.PRno=old.PRNo, newP.PtID=old.PtID, newP.MP=old.MP, newP.RefMiles=old.RefMiles " +
                    "FROM dbo.PMARK_Point newP " +
                    "INNER JOIN #OldFW_PMARK old ON newP.ID=old.ID";
                DALUtils.Inline.ExecuteNonQuery(this._Transaction, query, null);

                query = "SELECT count(ID) FROM #OldFW_PMARK WHERE bChanged = 1";
                object count = DALUtils.Inline.GetScalar(this._Transaction, query);
                if (Convert.ToInt32((count == null) ? 0 : count) > 0)
                {
                    // The table is created once per run through SELECT INTO with a filter meant to
                    // copy only the ID and oldMP columns; the INSERT that follows then fills it,
                    // and later calls only append.
                    if (!this._UnmigratedTableList.Contains("dbo.MIGR_ChangedPtPMarks"))
                    {
                        this._UnmigratedTableList.Add("dbo.MIGR_ChangedPtPMarks");
                        query = "Select ID, oldMP INTO dbo.MIGR_ChangedPtPMarks FROM #OldFW_PMARK WHERE ID=-1";
                        DALUtils.Inline.ExecuteNonQuery(this._Transaction, query, null);
                    }
                    query =
                    "INSERT INTO dbo.MIGR_ChangedPtPMarks SELECT ID, oldMP FROM #OldFW_PMARK WHERE bChanged = 1";
                    DALUtils.Inline.ExecuteNonQuery(this._Transaction, query, null);
                }
            }
            catch (Exception ex)
            {
                throw new CoreException("An exception was thrown " + subStatus + ".", ex);
            }
        }
        /// <summary>
        /// Moves GPS-located points to their new PR by their MP within the old ranges in
        /// #NewFW_Migr. Points that end up with no PR get PRNo 0.
        /// </summary>
        private void MigratePointPMarks_GPSLocated()
        {
            const string subStatus = "GPS Located Point Pavement Marksings";
            this._StatusForm.SetSubStatus(subStatus);

            try
            {
                // Adds GPS=1 rows to the #OldFW_PMARK table created by the manually referenced
                // pass, so that pass must run first.
                var query =
                    "INSERT INTO #OldFW_PMARK (ID, PRNo, PtID, RefMiles, MP, bGPS) " +
                    "SELECT ID, PRNo, PtID, RefMiles, MP, GPS " +
                    "FROM dbo.PMARK_Point WHERE GPS=1";
                DALUtils.Inline.ExecuteNonQuery(this._Transaction, query, null);
                // GPS points are moved to the new PR and keep their distance from the old range's
                // begin, measured back from the new end on a reversed range.
                query =
                    "UPDATE c SET c.nPR=migr.nPR, c.MP=migr.NBMP + (c.MP - migr.oBMP) " +
                    "FROM #OldFW_PMARK c " +
                    "INNER JOIN #NewFW_Migr migr ON c.PRNo=migr.oPR " +
                    "WHERE c.MP>=migr.oBMP AND c.MP<=migr.oEMP AND migr.oPR>0 and migr.revers=0 and bGPS=1";
                DALUtils.Inline.ExecuteNonQuery(this._Transaction, query, null);

                // Example for a reversed range: oBMP 2.0, point 2.5 and NEMP 9.0 give MP 8.5.
                query =
                    "UPDATE c SET c.nPR=migr.nPR, c.MP=migr.NEMP - (c.MP - migr.oBMP) " +
                    "FROM #OldFW_PMARK c " +
                    "INNER JOIN #NewFW_Migr migr ON c.PRNo=migr.oPR " +
                    "WHERE c.MP>=migr.oBMP AND c.MP<=migr.oEMP AND migr.oPR>0 and migr.revers=1 and bGPS=1";
                DALUtils.Inline.ExecuteNonQuery(this._Transaction, query, null);

                    // A point not matched by an old range keeps its current PR if that PR is a new
                    // PR whose new range covers its MP.
                    query =
                    "UPDATE s SET s.nPR=migr.nPR " +
                    "FROM #OldFW_PMARK s " +
                    "INNER JOIN #NewFW_Migr migr ON s.PRNo=migr.nPR " +
                    "WHERE s.MP>=migr.nBMP AND s.MP<=migr.nEMP AND s.bGPS=1 AND (s.nPR Is Null OR s.nPR=0)";

                DALUtils.Inline.ExecuteNonQuery(this._Transaction, query, null);
                query = "UPDATE #OldFW_PMARK SET PRNo = nPR WHERE nPR>0 AND bGPS=1";
                DALUtils.Inline.ExecuteNonQuery(this._Transaction, query, null);
                // PRNo 0 marks the point as unplaced; MigratePointPMarks deletes such points
                // afterwards.
                query = "UPDATE #OldFW_PMARK SET PRNo = 0 WHERE (nPR Is Null OR nPR=0) AND bGPS=1";
                DALUtils.Inline.ExecuteNonQuery(this._Transaction, query, null);
                // PtID and RefMiles are written back as they came in, since this pass only changes
                // PRNo and MP.
                query =
                    "UPDATE c SET c.PRNo = oldC.PRNo, c.PtID = oldC.PtID, c.MP = oldC.MP, c.RefMiles = oldC.RefMiles " +
                    "FROM dbo.PMARK_Point c " +
                    "INNER JOIN #OldFW_PMARK oldC ON c.ID = oldC.ID " +
                    "WHERE oldC.bGPS=1";
                DALUtils.Inline.ExecuteNonQuery(this._Transaction, query, null);
            }
            catch (Exception ex)
            {
                throw new CoreException("An exception was thrown " + subStatus + ".", ex);
            }
        }
    }
}
