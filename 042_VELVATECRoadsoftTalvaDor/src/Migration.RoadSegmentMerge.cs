/*
 * Runs three steps of the road segment migration inside the shared `_Transaction`, working on `#`
 * temp tables. The first step takes mapped segments that start and end on the same PR but cross FW
 * segment boundaries. It cuts them into pieces that line up with the FW segments, then re-resolves
 * the begin and end FW segment IDs from the measures. The second step collapses consecutive rows
 * of the same old segment that sit in one FW segment into a single row, by extending the end
 * measure and deleting the rest. The third step copies the old road data into the `#NewFW_`
 * staging tables for every mapped row whose begin and end FW segment are equal and positive, keyed
 * by the new mapped ID. Each step reports progress to `_StatusForm` and wraps any failure in a
 * `CoreException` that carries its status text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.Core;
using DALRINOR.Common.Extensions.PCL;

namespace VELVATEC.Roadsoft.TalvaDor
{
    partial class Migration
    {
        /// <summary>
        /// Splits mapped segments at road data we couldn't migrate. Must call only after mapping new road attributes.
        /// </summary>
        void MigrateRoadSegments_SplitSegmentsOnNonMigrPts()
        {
            // The status text is shown as the sub-status and reused in the exception message, so a
            // failure names the step that threw.
            string status = "Splitting segments on non-migratable points";
            _StatusForm.SetSubStatus(status);

            try
            {
                // Returns one row per pair of a mapped segment and an FW segment that overlaps it
                // on the same PR. The segments qualify only if they begin and end on one PR, have
                // a positive begin FW segment, and have begin and end FW segments that differ. The
                // overlap test is nBmp < EMP and nEmp > BMP. Example: segment 0.0–2.5 on PR 7,
                // with FW segments 0–1, 1–2 and 2–3, yields three rows. Ordering by ID and then
                // BMP makes the first row for each ID the lowest FW segment.
                string qry = @"SELECT seg.*, fwSeg.BMP as FWSegBMP, fwSeg.EMP as FWSegEMP, fwSeg.PRNo " +
                               "FROM #NewFW_MappedSegments seg INNER JOIN #NewFW_FW_FWSegMst fwSeg " +
                               "ON seg.nBPRNo = fwSeg.PRNo " +
                               "WHERE ((nBPRNo = nEPRNo) " +
                               "AND (nBFWSeg <> nEFWSeg) AND (nBFWSeg > 0)) " +
                               "AND ((seg.nBmp < fwSeg.EMP) AND (seg.nEmp > fwSeg.BMP)) " +
                               "ORDER BY seg.ID, fwSeg.PRNo, fwSeg.BMP";
                // prevID holds the ID of the segment handled last, so the loop can tell the first
                // overlap row of a segment from its later ones.
                int prevID = 0;
                int curID = 0;

                // `first` holds the overlap rows to walk. `split` holds the whole mapping table,
                // which is edited in memory and written back by the adapter below.
                using (DataTable first = DALUtils.Inline.GetDataTable(_Transaction, qry))
                {
                    // Loading every mapping row lets `Select` by ID find the existing row to
                    // change. Rows added to this table get the Added state, so the adapter inserts
                    // them.
                    using (DataTable split = DALUtils.Inline.GetDataTable(_Transaction, "SELECT * FROM #NewFW_MappedSegments"))
                    {
                        int i = 0;
                        int iCount = first.Rows.Count;
                        int prevProg = 0;
                        foreach (DataRow row in first.Rows)
                        {
                            i += 1;
                            curID = (int)row["ID"];
                            // The first overlap row of a segment trims the existing mapping row to
                            // end at its first FW segment's end; in the example 0.0–2.5 becomes
                            // 0.0–1.0. Its FW segment IDs are set to -1, so the UPDATE at the end
                            // of the method resolves them again.
                            if (curID != prevID)
                            {
                                // Each of these three `Select` calls finds the same single row by
                                // ID; `First` throws if none is found, which the catch reports.
                                split.Select("ID=" + curID.ToString()).First()["nemp"] = row["FWSegEmp"];
                                split.Select("ID=" + curID.ToString()).First()["nBFWSeg"] = -1;
                                split.Select("ID=" + curID.ToString()).First()["nEFWSeg"] = -1;

                                prevID = curID;
                            }
                            else
                            {
                                decimal newEmp = new decimal();
                                // A later piece ends at the lesser of the segment's own end and
                                // the FW segment's end, so the last piece does not run past the
                                // original segment. In the example, FW 1–2 gives 2.0 and FW 2–3
                                // gives 2.5.
                                if ((decimal)row["nEMP"] < (decimal)row["FWSegEMP"])
                                {
                                    newEmp = (decimal)row["nEMP"];
                                }
                                else
                                {
                                    newEmp = (decimal)row["FWSegEMP"];
                                }

                                //split into a new segment alligned with FW segment
                                DataRow drNew = split.NewRow();
                                // The new piece keeps the old segment's oid, so the data-copy step
                                // gives it that segment's road data. It starts at the FW segment's
                                // BMP, for example 1.0 for FW 1–2, and its ID is left for the
                                // INSERT to omit.
                                drNew["oid"] = row["oid"];
                                drNew["nBPRNo"] = row["PRNo"];
                                drNew["nbmp"] = row["FWSegBMP"];
                                drNew["nEPRNo"] = row["PRNo"];
                                drNew["nemp"] = newEmp;
                                // Old PR and measures of -1 mark the row as a derived piece; the
                                // INSERT command writes the same literals.
                                drNew["oprno"] = -1;
                                drNew["obmp"] = -1;
                                drNew["oemp"] = -1;

                                split.Rows.Add(drNew);
                            }

                            // Integer percentage of overlap rows done. For example, i = 3 of 7
                            // gives 42. The form is only updated when the whole percent changes.
                            int prg = ((i * 100) / iCount);
                            if (prg != prevProg)
                            {
                                prevProg = prg;
                                _StatusForm.UpdateProgress(prevProg);
                            }
                        }

                        // `Update` sends rows in the Modified state through UpdateCommand and rows
                        // in the Added state through InsertCommand; rows that are unchanged are
                        // not sent.
                        using (SqlDataAdapter hold = new SqlDataAdapter())
                        {
                            //set up the hold adapter with the necessary commands
                            hold.UpdateCommand = (SqlCommand)_Transaction.CreateCommand();
                            // Only nemp and the two FW segment IDs are written, since they are the
                            // only columns the loop changes on existing rows.
                            hold.UpdateCommand.CommandText = "UPDATE #NewFW_MappedSegments SET nemp=@nemp, nBFWSeg=@nBFWSeg, nEFWSeg=@nEFWSeg WHERE ID=@ID";
                            hold.UpdateCommand.Parameters.Add("@nemp", SqlDbType.Decimal).SourceColumn = "nemp";
                            hold.UpdateCommand.Parameters.Add("@nBFWSeg", SqlDbType.Int).SourceColumn = "nBFWSeg";
                            hold.UpdateCommand.Parameters.Add("@nEFWSeg", SqlDbType.Int).SourceColumn = "nEFWSeg";
                            hold.UpdateCommand.Parameters.Add("@ID", SqlDbType.Int).SourceColumn = "ID";

                            hold.InsertCommand = (SqlCommand)_Transaction.CreateCommand();
                            // The column list leaves out ID, so the new row's ID is not supplied
                            // from the DataTable.
                            hold.InsertCommand.CommandText = "INSERT INTO #NewFW_MappedSegments (oid, nBPRNo, nbmp, nEPRNo, nemp, obmp, oemp, oprno) " +
                                                            "SELECT @oid, @nBPRNo, @nbmp, @nEPRNo, @nemp, -1,-1,-1";
                            hold.InsertCommand.Parameters.Add("@oid", SqlDbType.Int).SourceColumn = "oid";
                            hold.InsertCommand.Parameters.Add("@nBPRNo", SqlDbType.Int).SourceColumn = "nBPRNo";
                            hold.InsertCommand.Parameters.Add("@nbmp", SqlDbType.Decimal).SourceColumn = "nbmp";
                            hold.InsertCommand.Parameters.Add("@nEPRNo", SqlDbType.Int).SourceColumn = "nEPRNo";
                            hold.InsertCommand.Parameters.Add("@nemp", SqlDbType.Decimal).SourceColumn = "nemp";

                            hold.InsertCommand.Transaction = _Transaction;

                            // Writing back must come before the UPDATE below, so that the inserted
                            // pieces are in the table when their FW segment IDs are resolved.
                            hold.Update(split);
                        }
                    }
                }

                //update the mapping table with the new fw segment IDs
                qry = @"UPDATE #NewFW_MappedSegments SET #NewFW_MappedSegments.nBFWSeg = #NewFW_FW_FWSegMst.ID " +
                        "FROM #NewFW_MappedSegments INNER JOIN #NewFW_FW_FWSegMst ON #NewFW_MappedSegments.nBPRNo = #NewFW_FW_FWSegMst.PRNo " +
                        "AND #NewFW_MappedSegments.nBMP >= #NewFW_FW_FWSegMst.BMP AND #NewFW_MappedSegments.nBMP < #NewFW_FW_FWSegMst.EMP " +
                        "WHERE #NewFW_MappedSegments.nBFWSeg < 1;" + Environment.NewLine +
                        "   UPDATE #NewFW_MappedSegments SET #NewFW_MappedSegments.nEFWSeg = #NewFW_FW_FWSegMst.ID " +
                        "FROM #NewFW_MappedSegments INNER JOIN #NewFW_FW_FWSegMst ON #NewFW_MappedSegments.nEPRNo = #NewFW_FW_FWSegMst.PRNo " +
                        "AND #NewFW_MappedSegments.nEMP > #NewFW_FW_FWSegMst.BMP AND #NewFW_MappedSegments.nEMP <= #NewFW_FW_FWSegMst.EMP " +
                        "WHERE #NewFW_MappedSegments.nEFWSeg < 1;";

                // The first statement gives every row with nBFWSeg < 1, including the -1 rows set
                // above, the FW segment whose [BMP, EMP) holds nBMP. The second statement gives
                // every row with nEFWSeg < 1 the FW segment whose (BMP, EMP] holds nEMP. The piece
                // 1.0–2.0 therefore gets FW 1–2 at both ends, so later steps treat it as lying
                // wholly in one FW segment. A measure outside every FW segment on its PR leaves
                // the ID below 1.
                DALUtils.Inline.ExecuteNonQuery(_Transaction, qry);

                // Resets the progress bar for the next step.
                _StatusForm.UpdateProgress(0);
            }
            catch (Exception ee)
            {
                // Wraps the error with the step name; the original exception is kept as the inner
                // exception.
                throw new CoreException("An exception was thrown " + status + ".",ee);
            }
        }



        /// <summary>
        /// Merges mapped segments that are mapped to the same FW segment. Must call only after splitting segments on non-migratable points.
        /// </summary>
        void MigrateRoadSegments_MergeSegments()
        {
            // The status text is shown as the sub-status and reused in the exception message.
            string status = "Merging segments";
            _StatusForm.SetSubStatus(status);

            try
            {
                // The `change` adapter writes the extended end measures and the deletions back to
                // the mapping table.
                using (SqlDataAdapter change = new SqlDataAdapter())
                {
                    // A group is a run of rows with the same oID and begin FW segment. prevOID and
                    // prevBFW identify the current group, prevID is the held row that is kept and
                    // extended, and count is the number of rows seen in the group.
                    int curID = 0;
                    int prevID = 0;
                    int prevBFW = 0;
                    int curBFW = 0;
                    int count = 0;
                    int oid = 0;
                    int prevOID = 0;

                    // Ordering by oID, nBFWSeg and nBMP puts the rows of one old segment on one FW
                    // segment next to each other, in measure order.
                    using (DataTable dt = DALUtils.Inline.GetDataTable(_Transaction, "SELECT * FROM #NewFW_MappedSegments ORDER BY oID, nBFWSeg, nBMP"))
                    {
                        // Only rows that lie wholly in one resolved FW segment take part; other
                        // rows are left unchanged.
                        DataRow[] a = dt.Select("nBFWSeg=nEFWSeg AND nBFWSeg>0");
                        int i = 0;
                        int iCount = a.Length;
                        int prevProg = 0;
                        foreach (DataRow dr in a)
                        {
                            i += 1;
                            curID = (int)dr["ID"];
                            oid = (int)dr["oID"];

                            curBFW = (int)dr["nBFWSeg"];

                            // A change of oID or FW segment starts a new group.
                            if (oid != prevOID || curBFW != prevBFW)
                            {

                                //update the count with the largest end measure so far
                                if (count > 1)
                                {
                                    dt.Select("ID=" + curID.ToString()).First()["nemp"] = dr["nEmp"];

                                    foreach (DataRow d in dt.Select(String.Format("NBFWSeg={0} AND oID={1} AND ID={2}", prevBFW, prevID, curID)))
                                    {
                                        dt.Rows.Remove(d);
                                    }
                                }

                                // The first row of a new group becomes the held row that later
                                // rows of the group extend.
                                count = 1;
                                prevOID = oid;
                                prevID = curID;
                                prevBFW = curBFW;
                            }
                            else
                            {
                                decimal emp = (decimal)dr["nEMP"];

                                // Another row in the same group; the count going above 1 triggers
                                // the merge below.
                                count += 1;
                            }

                            //update the end point of the previous segment being held if the count is larger than 1
                            if (count > 1)
                            {
                                // Extends the held row to end where the current row ends. Example:
                                // rows 10 (0.0–0.4) and 11 (0.4–0.9) share oID and FW segment, so
                                // row 10 becomes 0.0–0.9.
                                dt.Select("ID=" + prevID.ToString()).First()["nemp"] = dr["nEmp"];

                                // This finds the current row only if it still matches the held
                                // group by FW segment and oID. `Delete` marks it Deleted, so the
                                // adapter issues a DELETE for it; in the example, row 11 is
                                // removed.
                                foreach(DataRow d in dt.Select(String.Format("NBFWSeg={0} AND oID={1} AND ID={2}", prevBFW, prevOID, curID)))
                                {
                                    d.Delete();
                                }
                            }

                            // With no qualifying rows the loop body never runs, so iCount is never
                            // used as a divisor when it is zero.
                            int prg = ((i * 100) / iCount);
                            if (prg != prevProg)
                            {
                                prevProg = prg;
                                _StatusForm.UpdateProgress(prevProg);
                            }
                        }



                        //set up the change adapter with the necessary commands
                        change.UpdateCommand = (SqlCommand)_Transaction.CreateCommand();
                        // Extended rows only change nemp, so that is the only column written.
                        change.UpdateCommand.CommandText = "UPDATE #NewFW_MappedSegments SET nemp=@nemp WHERE ID=@ID";
                        change.UpdateCommand.Parameters.Add("@nemp", SqlDbType.Decimal).SourceColumn = "nemp";
                        change.UpdateCommand.Parameters.Add("@ID", SqlDbType.Int).SourceColumn = "ID";

                        change.DeleteCommand = (SqlCommand)_Transaction.CreateCommand();
                        // Rows marked Deleted are removed from the mapping table by ID.
                        change.DeleteCommand.CommandText = "DELETE FROM #NewFW_MappedSegments WHERE ID=@ID";
                        change.DeleteCommand.Parameters.Add("@id", SqlDbType.Int).SourceColumn = "id";

                        //update the table
                        change.Update(dt);
                    }
                }
            }
            catch (Exception ee)
            {
                throw new CoreException("An exception was thrown " + status + ".", ee);
            }
        }



        /// <summary>
        /// Copies each old segment's attributes and child records to every mapped row whose begin
        /// and end FW segment are equal and positive; all other mapped rows get no data. Rows are
        /// matched to old data through oID and rewritten under the new mapped ID.
        /// </summary>
        void MigrateRoadSegments_MigrateRoadData()
        {
            string status = "Migrating road data";
            // subStatus names the table being copied, so the exception message tells which insert
            // failed.
            string subStatus = string.Empty;
            _StatusForm.SetSubStatus(status);

            try
            {
                // Progress goes up by 6 after each table: 6 at the start, then 12 through 90 over
                // the fourteen inserts, and 100 after the surface design insert.
                int progress = 6;
                _StatusForm.UpdateProgress(progress);

                subStatus = "ROAD_Segment";
                // The new segment row takes its ID, FW segment, PR and measures from the mapping
                // row, and every other attribute from the old segment. An old segment split into
                // three pieces therefore gives three rows with the same attributes.
                string qry = @"INSERT INTO #NewFW_ROAD_Segment (ID, FWSegID, PRNo, bmp, emp, Lanes, Width, RightOfWay, CityTwp, FromDesc, ToDesc, MaintainedBy,
                              SurfaceSubType, BRATETOR, BRATETORYear, Confidence, CurveFit, RStatus, CurrRating, RALLANEXYear, Memo, FirstSegment, Act51, NFC, RU_L, RU_R, NHS, UserInvID,
                              DividedDirection, AccessControl, MedianType, FacilityType, GovOwner, MIRESurfaceType, ThruLanes, PriorityScore, PriorityManual)
                            SELECT newSeg.ID, newSeg.nBFWSeg, newSeg.nBPRNO, newSeg.nBMP, newSeg.nEMP, 
                            oldSeg.Lanes, oldSeg.Width, oldSeg.RightOfWay, oldSeg.CityTwp, oldSeg.FromDesc, oldSeg.ToDesc, oldSeg.MaintainedBy,
                            oldSeg.SurfaceSubType, oldSeg.BRATETOR, oldSeg.BRATETORYear, oldSeg.Confidence, oldSeg.CurveFit, oldSeg.RStatus, oldSeg.CurrRating, oldSeg.RALLANEXYear, 
                            oldSeg.Memo, oldSeg.FirstSegment,oldSeg.Act51, oldSeg.NFC, oldSeg.RU_L, oldSeg.RU_R, oldSeg.NHS, oldSeg.UserInvID,
                            oldSeg.DividedDirection, oldSeg.AccessControl, oldSeg.MedianType, oldSeg.FacilityType, oldSeg.GovOwner, oldSeg.MIRESurfaceType,
                            oldSeg.ThruLanes, oldSeg.PriorityScore, oldSeg.PriorityManual
                            FROM #OldFW_ROAD_Segment oldSeg 
                            INNER JOIN #NewFW_MappedSegments newSeg
                            ON oldSeg.ID = newSeg.oID
                            WHERE newSeg.nBFWSeg = newSeg.nEFWSeg AND newSeg.nBFWSeg > 0";

                DALUtils.Inline.ExecuteNonQuery(_Transaction, qry);

                progress += 6;
                _StatusForm.UpdateProgress(progress);

                subStatus = "ROAD_AADT";
                // Child rows are joined on SegmentID = oID and written under n.ID, so each one is
                // copied once for every mapped piece of its old segment. The inserts without a
                // column list depend on the staging table's column order matching the SELECT.
                qry = @"INSERT INTO #NewFW_ROAD_AADT SELECT n.ID, r.AADT, r.AADT_Year, r.Source 
                        FROM ROAD_AADT r INNER JOIN #NewFW_MappedSegments n 
                            ON r.SegmentID=n.oID
                            WHERE n.nBFWSeg = n.nEFWSeg AND n.nBFWSeg > 0";

                DALUtils.Inline.ExecuteNonQuery(_Transaction, qry);

                progress += 6;
                _StatusForm.UpdateProgress(progress);

                subStatus = "ROAD_ADT";
                qry = @"INSERT INTO #NewFW_ROAD_ADT (SegmentID, ADT, ADT_Date, Actual) SELECT n.ID, r.ADT, r.ADT_Date, r.Actual FROM dbo.ROAD_ADT r 
                        INNER JOIN #NewFW_MappedSegments n 
                            ON r.SegmentID=n.oID
                            WHERE n.nBFWSeg = n.nEFWSeg AND n.nBFWSeg > 0";

                DALUtils.Inline.ExecuteNonQuery(_Transaction, qry);

                progress += 6;
                _StatusForm.UpdateProgress(progress);

                subStatus = "ROAD_Alias";
                qry = @"INSERT INTO #NewFW_ROAD_Alias SELECT n.ID, r.ID, r.PDir, r.Name, r.Type, r.SDir, r.FullName, r.IsDefault, 
                        r.UserDefined, r.SearchName FROM dbo.ROAD_Alias r INNER JOIN #NewFW_MappedSegments n ON r.SegmentID=n.oID
                        WHERE n.nBFWSeg = n.nEFWSeg AND n.nBFWSeg > 0";

                DALUtils.Inline.ExecuteNonQuery(_Transaction, qry);

                progress += 6;
                _StatusForm.UpdateProgress(progress);

                subStatus = "ROAD_CurbGutter";
                qry = @"INSERT INTO #NewFW_ROAD_CurbGutter SELECT n.ID, r.TypeL, r.RatingL, r.RatingYearL, r.ConfigurationL, r.YearBuiltL,
                      r.RevealL, r.TypeR, r.RatingR, r.RatingYearR, r.ConfigurationR, r.YearBuiltR, r.RevealR
                      FROM dbo.ROAD_CurbGutter r INNER JOIN #NewFW_MappedSegments n ON r.SegmentID=n.oID
                      WHERE n.nBFWSeg = n.nEFWSeg AND n.nBFWSeg > 0";

                DALUtils.Inline.ExecuteNonQuery(_Transaction, qry);

                progress += 6;
                _StatusForm.UpdateProgress(progress);

                subStatus = "ROAD_GenericFields";
                qry = @"INSERT INTO #NewFW_ROAD_GenericFields SELECT n.ID, r.Generic1, r.Generic2, r.Generic3, r.Generic4 
                        FROM dbo.ROAD_GenericFields r INNER JOIN #NewFW_MappedSegments n ON r.SegmentID=n.oID
                        WHERE n.nBFWSeg = n.nEFWSeg AND n.nBFWSeg > 0";

                DALUtils.Inline.ExecuteNonQuery(_Transaction, qry);

                progress += 6;
                _StatusForm.UpdateProgress(progress);

                subStatus = "ROAD_SegmentCustomFields";
                //find SegmentCustomFields columns
                string coms = VELVATEC.Common.DB.CommonDBUtils.GetCSVTableFields(_Transaction, "ROAD_SegmentCustomFields", true);
                // ID and Guid are supplied explicitly, so they are removed from the list. The rest
                // is appended straight after Guid, which relies on it beginning with a comma. If
                // the table has only those two columns, just ID and Guid are copied.
                coms = coms.Replace("[ID],[Guid]", string.Empty);

                // Custom fields are keyed by the segment ID itself, so the join uses r.ID rather
                // than a SegmentID column.
                qry = @"INSERT INTO #NewFW_ROAD_SegmentCustomFields (ID,Guid" + coms + ") SELECT n.ID, r.Guid" + coms +
                        " FROM dbo.ROAD_SegmentCustomFields r INNER JOIN #NewFW_MappedSegments n ON r.ID=n.oID" +
                        " WHERE n.nBFWSeg = n.nEFWSeg AND n.nBFWSeg > 0";

                DALUtils.Inline.ExecuteNonQuery(_Transaction, qry);

                progress += 6;
                _StatusForm.UpdateProgress(progress);

                subStatus = "ROAD_History";
                qry = @"INSERT INTO #NewFW_ROAD_History (SegmentID, RSMDate, SurfaceSubType, Rating, Treatment, EditedBy, Purpose, IncludeInCurve, 
                        Memo, ProjectID, RegionCrew, JALLETECCrew) SELECT n.ID, h.RSMDate, h.SurfaceSubType, h.Rating, h.Treatment, h.EditedBy, h.Purpose, 
                        h.IncludeInCurve, h.Memo, h.ProjectID, h.RegionCrew, h.JALLETECCrew FROM dbo.ROAD_History h
                        INNER JOIN #NewFW_MappedSegments n ON h.SegmentID=n.oID
                        WHERE n.nBFWSeg = n.nEFWSeg AND n.nBFWSeg > 0 ";

                DALUtils.Inline.ExecuteNonQuery(_Transaction, qry);

                progress += 6;
                _StatusForm.UpdateProgress(progress);

                subStatus = "ROAD_IBR";
                // The UPDATE changes the live dbo.ROAD_IBR rows within the transaction. Any null
                // EditedBy becomes 'Admin' before the rows are copied, so the staging insert never
                // receives a null there.
                qry = @"--Before inserting, make sure EditedBy isn't null
UPDATE dbo.ROAD_IBR SET EditedBy='Admin' WHERE EditedBy IS NULL;
INSERT INTO #NewFW_ROAD_IBR (SegmentID, RatingDate, WidthRating, DrainageRating, StructureRating, EditedBy, Memo, RegionCrew, 
                        JALLETECCrew) 
SELECT n.ID, r.RatingDate, r.WidthRating, r.DrainageRating, r.StructureRating, r.EditedBy, r.Memo, r.RegionCrew, r.JALLETECCrew 
FROM dbo.ROAD_IBR r INNER JOIN #NewFW_MappedSegments n ON r.SegmentID=n.oID 
WHERE n.nBFWSeg = n.nEFWSeg AND n.nBFWSeg > 0";

                DALUtils.Inline.ExecuteNonQuery(_Transaction, qry);

                progress += 6;
                _StatusForm.UpdateProgress(progress);

                subStatus = "ROAD_IBR_Presets";
                qry = @"INSERT INTO #NewFW_ROAD_IBR_Presets (SegmentID, RatingDate, StructureRating, EditedBy) SELECT n.ID, r.RatingDate, 
                        r.StructureRating, r.EditedBy FROM dbo.ROAD_IBR_Presets r INNER JOIN #NewFW_MappedSegments n ON r.SegmentID=n.oID
                        WHERE n.nBFWSeg = n.nEFWSeg AND n.nBFWSeg > 0";

                DALUtils.Inline.ExecuteNonQuery(_Transaction, qry);

                progress += 6;
                _StatusForm.UpdateProgress(progress);

                subStatus = "ROAD_OtherRatings";
                qry = @"INSERT INTO #NewFW_ROAD_OtherRatings (SegmentID, RatingDate, BaseRating, DrainRating, RideRating) SELECT n.ID, r.RatingDate, 
                        r.BaseRating, r.DrainRating, r.RideRating FROM dbo.ROAD_OtherRatings r INNER JOIN #NewFW_MappedSegments n ON r.SegmentID=n.oID
                        WHERE n.nBFWSeg = n.nEFWSeg AND n.nBFWSeg > 0";

                DALUtils.Inline.ExecuteNonQuery(_Transaction, qry);

                progress += 6;
                _StatusForm.UpdateProgress(progress);

                subStatus = "ROAD_Restriction";
                qry = @"INSERT INTO #NewFW_ROAD_Restriction SELECT n.ID, r.RestrictType, r.RestrictMemo 
                        FROM dbo.ROAD_Restriction r INNER JOIN #NewFW_MappedSegments n ON r.SegmentID=n.oID
                        WHERE n.nBFWSeg = n.nEFWSeg AND n.nBFWSeg > 0";

                DALUtils.Inline.ExecuteNonQuery(_Transaction, qry);

                progress += 6;
                _StatusForm.UpdateProgress(progress);

                subStatus = "ROAD_ScheduledMaintenance";
                qry = @"INSERT INTO #NewFW_ROAD_ScheduledMaintenance (SegmentID, ScheduledDate, SurfaceSubType, Treatment, ProjectID, Memo) SELECT n.ID, 
                        r.ScheduledDate, r.SurfaceSubType, r.Treatment, r.ProjectID, r.Memo FROM dbo.ROAD_ScheduledMaintenance r 
                        INNER JOIN #NewFW_MappedSegments n ON r.SegmentID=n.oID
                        WHERE n.nBFWSeg = n.nEFWSeg AND n.nBFWSeg > 0";

                DALUtils.Inline.ExecuteNonQuery(_Transaction, qry);

                progress += 6;
                _StatusForm.UpdateProgress(progress);

                subStatus = "ROAD_Shoulder";
                qry = @"INSERT INTO #NewFW_ROAD_Shoulder SELECT n.ID, r.TypeL1, r.TypeR1, r.WidthL1, r.WidthR1, r.TypeL2, r.TypeR2, r.WidthL2, 
                        r.WidthR2 FROM dbo.ROAD_Shoulder r INNER JOIN #NewFW_MappedSegments n ON r.SegmentID=n.oID
                        WHERE n.nBFWSeg = n.nEFWSeg AND n.nBFWSeg > 0";

                DALUtils.Inline.ExecuteNonQuery(_Transaction, qry);

                progress += 6;
                _StatusForm.UpdateProgress(progress);

                subStatus = "ROAD_SurfaceDesign";
                qry = @"INSERT INTO #NewFW_ROAD_SurfaceDesign SELECT n.ID, r.SurfaceSpecificationNotes, r.BaseMaterial, 
                        r.SurfaceThickness, r.BaseSpecificationNotes, r.BaseThickness,  r.SubBaseMaterial, r.SubBaseSpecificationNotes, 
                        r.SubBaseThickness,  r.SurfaceSpecification, r.WearingACType, r.IntermediateSpecification, r.IntermediateThickness, 
                        r.IntermediateACType, r.LevelingSpecification,  r.LevelingThickness, r.LevelingACType, r.BaseSpecification, 
                        r.BaseTreatment, r.SubBaseSpecification, r.SubBaseTreatment,  r.SubgradeSoilSystem, r.SubgradeGroupClass, 
                        r.SubgradeTreatment, r.TotalStructuralNo, r.ESAL, r.SurfaceGeotextile, r.BaseGeotextile, r.SubBaseGeotextile 
                        FROM dbo.ROAD_SurfaceDesign r INNER JOIN #NewFW_MappedSegments n ON r.SegmentID=n.oID
                        WHERE n.nBFWSeg = n.nEFWSeg AND n.nBFWSeg > 0";

                DALUtils.Inline.ExecuteNonQuery(_Transaction, qry);

                // The bar is set to 100 before the traffic insert, and reset to 0 once it
                // finishes.
                _StatusForm.UpdateProgress(100);

                subStatus = "ROAD_Traffic";
                qry = @"INSERT INTO #NewFW_ROAD_Traffic SELECT n.ID, r.TrafVol, r.TrafVol_Est, r.TrafVolDesign, r.Commercial FROM dbo.ROAD_Traffic r
                        INNER JOIN #NewFW_MappedSegments n ON r.SegmentID=n.oID
                        WHERE n.nBFWSeg = n.nEFWSeg AND n.nBFWSeg > 0";
                DALUtils.Inline.ExecuteNonQuery(_Transaction, qry);

                _StatusForm.UpdateProgress(0);
            }
            catch (Exception ee)
            {
                // The message includes both the step and the table that was being copied when the
                // error occurred.
                throw new CoreException("An exception was thrown " + status + ": " + subStatus + ".", ee);
            }
        }
    }
}
