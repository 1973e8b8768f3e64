/*
 * Builds and rewrites the linear pavement-marking segments of a road network migration, and stages
 * temp tables for interchange elements, all through one shared transaction so the session temp
 * tables (#OldFW_..., #NewFW_...) stay visible between calls. MigrateLinearPMarks drives the work:
 * it prunes unused segments, copies every remaining segment into #NewFW_LMarkSegs, and calls the
 * split, milepoint-mapping, second-split, merge and unmigrated-recording steps in that order. It
 * then writes the results back to dbo.LMARK_LinearSegment, dbo.LMARK_Linear and
 * dbo.LMARK_Inspection. The shown helpers read #NewFW_Migr and #NewFW_FW_FWSegMst, which must
 * already exist, and hand work to each other through #NewFW_LMarkSegs. Each step wraps a failure
 * in a CoreException that names the step.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Globalization;
using DALRINOR.Common.WinForms;
using System.Linq;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Roadsoft.Road;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.WinForms.Controls;
using DALRINOR.ExceptionHandling.WinForms;
using VELVATEC.Common.DB.DALUtils;
//using DALRINOR.Roadsoft.Shared.PCL.Misc;
//using VELVATEC.Roadsoft.Core.Data;
using DALRINOR.Entity.Storage.TSQL;

namespace VELVATEC.Roadsoft.TalvaDor
{
    partial class Migration
    {
        #region Interchanges
        /// <summary>
        /// Stages interchange data as temp tables: a copy of dbo.Interchanges, copies of the
        /// segment and ramp element rows whose FWSegID exists in dbo.FW_FWSegMst, and one combined
        /// #OldFW_Elements list. It reads #NewFW_MappedFWSegs, which has to be created earlier in
        /// the same session, to pair each old element with its new FW segment, PR number and
        /// milepoints.
        /// </summary>
        private void MigrateInterchanges_CreateTempTables()
        {
            // Each SELECT ... INTO creates its target table and fails if that table already exists
            // in the session, so every staging table is dropped first; this also lets the method
            // run again on the same connection.
            this.DropTempTable("#OldFW_Interchanges");
            string strSQL = "SELECT Interchanges.* INTO [#OldFW_Interchanges] FROM dbo.Interchanges";
            Inline.ExecuteNonQuery(_Transaction, strSQL);

            this.DropTempTable("#OldFW_Interchange_Elements_Segments");
            strSQL = @"SELECT intx.* INTO [#OldFW_Interchange_Elements_Segments] FROM dbo.Interchange_Elements_Segments intx " +
         "INNER JOIN dbo.FW_FWSegMst ON intx.FWSegID=dbo.FW_FWSegMst.ID";
            Inline.ExecuteNonQuery(_Transaction, strSQL);

            this.DropTempTable("#OldFW_Interchange_Elements_Ramps");
            strSQL = @"SELECT intx.* INTO [#OldFW_Interchange_Elements_Ramps] FROM dbo.Interchange_Elements_Ramps intx " +
               "INNER JOIN dbo.FW_FWSegMst ON intx.FWSegID=dbo.FW_FWSegMst.ID";

            Inline.ExecuteNonQuery(_Transaction, strSQL);

            this.DropTempTable("#OldFW_Elements");
            // Segment and ramp elements share one column layout here so later joins can treat them
            // alike; both inserts keep only elements whose FWSegID still exists in
            // dbo.FW_FWSegMst.
            strSQL = "CREATE TABLE #OldFW_Elements (ID int NOT NULL, FWSegID int NOT NULL, PRNo int NOT NULL, Bmp decimal(6, 3) NOT NULL, Emp decimal(6, 3) NOT NULL, ICN nchar(9) NOT NULL)";
            Inline.ExecuteNonQuery(_Transaction, strSQL);

            strSQL = "INSERT INTO #OldFW_Elements (ID, FWSegID, PRNo, Bmp, Emp, ICN) SELECT intx.ID, intx.FWSegID, intx.PRNo, intx.Bmp, intx.Emp, intx.ICN FROM dbo.Interchange_Elements_Segments intx " +
                      " INNER JOIN dbo.FW_FWSegMst ON intx.FWSegID=dbo.FW_FWSegMst.ID";
            Inline.ExecuteNonQuery(_Transaction, strSQL);
            strSQL = "INSERT INTO #OldFW_Elements (ID, FWSegID, PRNo, Bmp, Emp, ICN) SELECT intx.ID, intx.FWSegID, intx.PRNo, intx.Bmp, intx.Emp, intx.ICN FROM dbo.Interchange_Elements_Ramps intx " +
                " INNER JOIN dbo.FW_FWSegMst ON intx.FWSegID=dbo.FW_FWSegMst.ID";
            Inline.ExecuteNonQuery(_Transaction, strSQL);

            this.DropTempTable("#NewFW_MappedElements");
            // Columns with DEFAULT(-1) or '-1' hold not-yet-computed new locations; the insert
            // below fills only the ID, ICN, old and new segment, PR numbers and milepoints.
            strSQL = "CREATE TABLE #NewFW_MappedElements (ID int NOT NULL, NewRptSegID int DEFAULT(-1), ICN nchar(9) NOT NULL, " +
                        "OldPRNo int NOT NULL, NewPRNo int DEFAULT(-1), NewPRBpt varchar(40) DEFAULT('-1'), NewPREpt varchar(40) DEFAULT('-1'), " +
                        "OldFWSegID int NOT NULL, NewFWSegID int DEFAULT(-1), NewFWSegIDBpt varchar(40) DEFAULT('-1'), NewFWSegIDEpt varchar(40) DEFAULT('-1'), " +
                        "OldFWSegBmp decimal(6, 3) NOT NULL, OldFWSegEmp decimal(6, 3) NOT NULL, NewFWSegBmp decimal(6, 3) DEFAULT(-1), NewFWSegEmp decimal(6, 3) DEFAULT(-1), " +
                        "OldBpt varchar(40) DEFAULT('-1'), OldEpt varchar(40) DEFAULT('-1'), " +
                        "bBptReversed Bit, bEptReversed Bit)";
            Inline.ExecuteNonQuery(_Transaction, strSQL);

            // Because this is an inner join, an element with no row in #NewFW_MappedFWSegs gets no
            // mapped row, and an old segment mapped to several new segments yields one mapped row
            // per pairing.
            strSQL = "INSERT INTO #NewFW_MappedElements (ID, ICN, OldFWSegID, NewFWSegID, OldPRNo, NewPRNo, OldFWSegBmp, OldFWSegEmp, NewFWSegBmp, NewFWSegEmp) " +
                     "SELECT oldE.ID, oldE.ICN, map.OldFWSegID, map.NewFWSegID, oldE.PRNo, map.NewPRNo, oldE.Bmp AS OldFWSegBmp, oldE.Emp AS OldFWSegEmp, " +
                     "map.NewBmp, map.NewEmp FROM #NewFW_MappedFWSegs map INNER JOIN #OldFW_Elements oldE ON map.OldFWSegID=oldE.FWSegID ORDER BY oldE.PRNo, oldE.Bmp";
            Inline.ExecuteNonQuery(_Transaction, strSQL);

            this.DropTempTable("#NewFW_Elements");

            //Need the spatially mapped new fid
            strSQL = "SELECT OldFWSegID, NewFWSegID, ICN INTO #NewFW_Elements FROM #NewFW_MappedElements";
            // Captures the old-to-new FW segment pairing per ICN before the mapped table is
            // emptied further down.
            Inline.ExecuteNonQuery(_Transaction, strSQL);

            // Clear out interchange elements that weren't new elements (i.e. their fwsegid hasn't
            // changed... these will be "reported segments" anything referencing those
            // segments should be left alone)
            strSQL = "DELETE #OldFW_Elements FROM #OldFW_Elements INNER JOIN #NewFW_MappedElements ON #OldFW_Elements.ID = #NewFW_MappedElements.ID";
            // After this delete, #OldFW_Elements holds only the elements that received no row in
            // #NewFW_MappedElements.
            Inline.ExecuteNonQuery(_Transaction, strSQL);

            // Clear out mapped elements since we moved the new elements with matching fids over
            strSQL = "TRUNCATE TABLE #NewFW_MappedElements";
            // TRUNCATE empties the rows but keeps the table definition, so later steps in the
            // session can refill it with the same columns.
            Inline.ExecuteNonQuery(_Transaction, strSQL);
        }
        #endregion

        #region Linear Marks
        /// <summary>
        /// Runs the whole linear pavement-marking migration. Call order matters: segments are split
        /// at migration points before milepoints are mapped, and the second split works on the
        /// mapped nBPRNo/nEPRNo values. Once the temp table is final, new pieces (rows whose ID
        /// differs from oID) are inserted as real segments and receive copies of their parent's
        /// marks before the parent rows are moved or deleted.
        /// </summary>
        private void MigrateLinearPMarks()
        {
            string stepDescription = "Migrating Linear PMarks";
            try
            {
                // The flag is set before any database work, so it stays true even if a later step
                // throws.
                _LayerHasData[RoadsoftModuleType.LinearPavementMarking] = true;
                _StatusForm.SetStatus(stepDescription);

                Procs.ExecuteNonQuery(_Transaction, "LMARK_FixGaps", null);

                // Keeps only segments on an FW segment that carries at least one linear mark or at
                // least one inspection; the LEFT JOIN ... IS NULL deletes every other
                // dbo.LMARK_LinearSegment row. UNION drops duplicate FWSegIDs between the two
                // sources, which the PRIMARY KEY on the table variable requires.
                string sql = "DECLARE @FWSegs TABLE (FWSegID int NOT NULL PRIMARY KEY);\r\n" +
                            "-- First, the ones that have LMarks\r\n" +
                            "INSERT INTO @FWSegs SELECT DISTINCT s.FWSegID FROM dbo.LMARK_LinearSegment s INNER JOIN dbo.LMARK_Linear l ON s.ID=l.Segment\r\n" +
                             "UNION SELECT FWSegID FROM dbo.LMARK_Inspection;\r\n" +
                            "DELETE s FROM dbo.LMARK_LinearSegment s LEFT JOIN @FWSegs p ON s.FWSegID=p.FWSegID WHERE p.FWSegID IS NULL;";

                Inline.ExecuteNonQuery(_Transaction, sql);

                this.DropTempTable("#NewFW_LMarkSegs");
                // In the working table, o* columns hold the old PR and milepoints, n* columns the
                // mapped ones, and nBFWSeg/nEFWSeg the new FW segments that contain the begin and
                // end points. Every n* column starts at -1 so unmatched rows stay recognizable;
                // the indexes serve the PR and milepoint range lookups made by the helper steps.
                sql = "CREATE TABLE #NewFW_LMarkSegs (ID int NOT NULL IDENTITY(1,1), oID int NULL, oPRNo int NOT NULL, NewPRNo int DEFAULT(-1), \r\n" +
                        "nBPRNO int DEFAULT(-1), nEPRNO int DEFAULT(-1), OldFWSegID int NULL, NewFWSegID int DEFAULT(-1), nBFWSeg int DEFAULT(-1), \r\n" +
                        "nEFWSeg int DEFAULT(-1), oBMP decimal(6,3) NOT NULL, oEMP decimal(6,3) NOT NULL, nBMP decimal(6, 3) DEFAULT(-1), nEMP decimal(6, 3) DEFAULT(-1));\r\n" +
                    "   CREATE INDEX ix_tmpMappedSegs_oPR ON #NewFW_LMarkSegs (oPRNo);\r\n" +
                    "   CREATE INDEX ix_tmpMappedSegs_oPRMp ON #NewFW_LMarkSegs (oPRNo, oBMP, oEMP);\r\n" +
                    "   CREATE INDEX ix_tmpMappedSegs_nPR ON #NewFW_LMarkSegs (nBPRNo);\r\n" +
                    "   CREATE INDEX ix_tmpMappedSegs_nPRMp ON #NewFW_LMarkSegs (nBPRNo, nBMP, nEMP);";
                Inline.ExecuteNonQuery(_Transaction, sql);

                // Seeding ID with the existing segment ID makes ID=oID for every original row.
                // Rows added later by the split steps get identity values above the largest seeded
                // ID, so ID<>oID marks a new piece for the rest of the migration.
                sql = "SET IDENTITY_INSERT #NewFW_LMarkSegs ON;" + Environment.NewLine +
                    "   INSERT INTO #NewFW_LMarkSegs (ID, oID, OldFWSegID, oPRNo, oBMP, oEMP) SELECT DISTINCT ID, ID, FWSegID, PRNo, Bmp, Emp FROM dbo.LMARK_LinearSegment;" +
                    "   SET IDENTITY_INSERT #NewFW_LMarkSegs OFF;";
                Inline.ExecuteNonQuery(_Transaction, sql);

                // Order is required: the first split works on old milepoints, milepoint mapping
                // then fills the n* columns for all pieces, and the second split needs those n*
                // values.
                MigrateLinearPMarks_SplitSegments();
                MigrateLinearPMarks_MigrateMilepoints();
                MigrateLinearPMarks_SplitSegmentsOnNonMigrPts();

                // Merge back any split milepoints that should obviously not be split back together
                MigrateLinearPMarks_MergeSegments();

                MigrateLinearPMarks_RecordUnmigratedSegments();

                //Move the split segments into the queue to protect for the replaced segments to be retroactively impacted				
                sql = "SET IDENTITY_INSERT dbo.LMARK_LinearSegment ON;" + Environment.NewLine +
                    "INSERT INTO dbo.LMARK_LinearSegment (ID, PRNo, FWSegID, Bmp, Emp, Collect) SELECT ID, nBPRNO, nBFWSeg, nBMP, nEMP, 0 FROM #NewFW_LMarkSegs WHERE ID<>OID;" + Environment.NewLine +
                    "SET IDENTITY_INSERT dbo.LMARK_LinearSegment OFF;";

                // New pieces keep their temp-table ID under IDENTITY_INSERT, which lets the next
                // statement link each copied mark to its piece through newSeg.ID; location comes
                // from the begin columns nBPRNO, nBFWSeg, nBMP and nEMP, with Collect set to 0.
                Inline.ExecuteNonQuery(_Transaction, sql);

                // Each mark on an original segment is duplicated onto every new piece split from
                // it (joined by oID); the original marks stay on the parent segment, which is
                // moved or removed below.
                sql = "INSERT INTO dbo.LMARK_Linear (Segment, MarkType, Material, Width, WidthUnit, Offset, OffsetUnit, OffsetSide, Memo, LtoROffset, Recessed) " +
                    "SELECT newSeg.ID, l.MarkType, l.Material, l.Width, l.WidthUnit, l.Offset, l.OffsetUnit, l.OffsetSide, l.Memo, l.LtoROffset, l.Recessed FROM dbo.LMARK_Linear l " +
                    "INNER JOIN #NewFW_LMarkSegs newSeg ON l.Segment=newSeg.oID WHERE newSeg.ID<>newSeg.OID;";

                Inline.ExecuteNonQuery(_Transaction, sql);

                //Remove any segments that weren't fully matched
                sql = "DELETE l FROM dbo.LMARK_Linear l INNER JOIN dbo.LMARK_LinearSegment s ON s.ID = l.Segment INNER JOIN #NewFW_LMarkSegs n ON s.ID=n.oID \r\n" +
                    "WHERE n.nBPRNO = 0 AND n.nEPRNO = 0;\r\n" +
                    "DELETE s FROM dbo.LMARK_LinearSegment s INNER JOIN #NewFW_LMarkSegs newS ON s.ID=newS.oID WHERE newS.nBPRNO = 0 AND newS.nEPRNO = 0; \r\n" +
                    "DELETE l FROM dbo.LMARK_Linear l INNER JOIN dbo.LMARK_LinearSegment s ON s.ID = l.Segment \r\n" +
                    "WHERE s.Emp<=s.BMP;\r\n" +
                    "DELETE FROM dbo.LMARK_LinearSegment WHERE Emp<=Bmp";
                // This may take a while
                Inline.ExecuteNonQuery(_Transaction, sql, 600);

                //Update the old segments to fall entirely within a single milepoint
                sql = "UPDATE s SET s.PRNo=newSeg.nBPRNO, s.FWSegID=newSeg.nBFWSeg, s.Bmp=newSeg.nBMP, s.Emp=newSeg.nEMP FROM dbo.LMARK_LinearSegment s INNER JOIN #NewFW_LMarkSegs newSeg ON s.ID=newSeg.ID WHERE nBFWSeg=nEFWSeg AND nBFWSeg>0;";

                // A segment moves only when its begin and end landed in the same positive new FW
                // segment; for example, nBFWSeg=nEFWSeg=17 qualifies, while -1 (no match) or
                // differing begin and end segments leave the row at its old location.
                Inline.ExecuteNonQuery(_Transaction, sql);


                // We need to be sure that we have LINSEGs covering the entire extent of every FW segment. If we don't, then we
                // are going to pretend there is part of the pm-mst dbf that is missing, because pm-mst, in theory, has a record
                // for every pmark on every segment in the network.
                // The linear marks migration above ignores parts of the segment that have no linear marks. So we are fixing
                // that here.
                sql = "INSERT INTO dbo.LMARK_LinearSegment (PRNo, FWSegID, Bmp, Emp, Collect) SELECT f.PRNo, f.ID, f.Bmp, f.Emp, 0 FROM #NewFW_FW_FWSegMst f LEFT JOIN dbo.LMARK_LinearSegment s ON f.ID=s.FWSegID WHERE s.FWSegID IS NULL;";
                // For example, a new FW segment with PRNo 100, Bmp 0.000 and Emp 1.250 that has no
                // linear segment gets one row spanning 0.000 to 1.250.
                Inline.ExecuteNonQuery(_Transaction, sql);

                MigrateLinearPMarks_ValidateSegments();

                // Move inspection dates which are inside a single segment
                sql = "UPDATE i SET i.FWSegID=s.nBFWSeg FROM dbo.LMARK_Inspection i INNER JOIN #NewFW_LMarkSegs s ON i.FWSegID=s.oldFWSegID " +
                         "WHERE s.nBFWSeg=s.nEFWSeg AND s.nBFWSeg>0;";
                // The join is on the old FW segment, so an inspection moves when a temp row from
                // that segment mapped wholly into one new segment; nBFWSeg>0 stops rows that found
                // no new segment (-1) from redirecting it.
                Inline.ExecuteNonQuery(_Transaction, sql);

                // Copy inspection dates which are in multiple segments
                sql = "INSERT INTO dbo.LMARK_Inspection (InspectionDate, FWSegID, Condition, Inspector, NightInspection, WorkPriority, Memo) " +
                     "SELECT i.InspectionDate, s.nEFWSeg, i.Condition, i.Inspector, i.NightInspection, i.WorkPriority, i.Memo FROM dbo.LMARK_Inspection i INNER JOIN #NewFW_LMarkSegs s ON i.FWSegID=s.oldFWSegID " +
                     "WHERE s.nBFWSeg<>s.nEFWSeg AND s.nEFWSeg>0;";
                // Copies go to the end segment nEFWSeg while the source inspection keeps its
                // FWSegID here, so one inspection row is added for each matching temp row that
                // spans two new segments.
                Inline.ExecuteNonQuery(_Transaction, sql);


                // Lengths are recomputed only for segments with a GPS coordinate equal to 0.
                // CalculatedLength is the milepoint span and UserLength is that span times 5280
                // feet per mile; for example, Bmp 1.250 and Emp 1.750 give 0.500 and 2640.
                sql = "UPDATE dbo.LMARK_LinearSegment SET CalculatedLength=EMP-BMP, CalculatedLengthUnit=4, UserLength=(EMP-BMP)*5280, UserLengthUnit=2 WHERE BGPSX=0 OR BGPSY=0 OR EGPSX=0 OR EGPSY=0";
                Inline.ExecuteNonQuery(_Transaction, sql);

                // Now, set the FromDesc field in the LMARK_LinearSegment to be the prospective Fw_FromDesc + " - " + Fw_ToDesc. Note that, because we don't have ToDesc for jumped
                // into segments (because those segments don't actually exist in the prospective RN yet) you'll see a desc of ' - ' in the segment, which is just fine.
                sql = "UPDATE LMARK_LinearSegment " +
                     "SET LMARK_LinearSegment.FromDesc=fw.FromDesc + ' - ' + fw.ToDesc " +
                     "FROM LMARK_LinearSegment " +
                     "   INNER JOIN #NewFW_FW_FWSegMst fw ON LMARK_LinearSegment.PRNo=fw.PRNo " +
                     "WHERE LMARK_LinearSegment.FWSegID=fw.ID";
                // The update needs both PRNo and FWSegID to match a row of #NewFW_FW_FWSegMst;
                // segments with no match keep their FromDesc.
                Inline.ExecuteNonQuery(_Transaction, sql, 600);

                _StatusForm.SetStatusComplete(stepDescription);
            }
            catch (Exception ex)
            {
                // Any failure is rethrown as a CoreException that carries the step text, with the
                // original exception as its inner exception.
                throw new CoreException("An exception was thrown " + stepDescription + ".", ex);
            }
        }

        /// <summary>
        /// Splits each old segment at every migration break point that falls strictly inside it,
        /// working in memory on a DataTable copy of #NewFW_LMarkSegs and writing the changes back
        /// with a SqlDataAdapter. Points are handled per PR in ascending milepoint order, so a
        /// segment cut twice is cut first at the lower point and then, through the newly added tail
        /// row, at the higher one.
        /// </summary>
        private void MigrateLinearPMarks_SplitSegments()
        {
            string stepDescription = "splitting Linear Marks";
            try
            {
                string strSQL;
                // split the ones that have FWSegments in them that are currently in H2

                // first figure out which segments we need to split
                strSQL =
                    "SELECT DISTINCT migr.opr, migr.obmp as mp FROM #newFW_Migr migr INNER JOIN #NewFW_LMarkSegs ON migr.opr=#NewFW_LMarkSegs.oPRNo ORDER BY migr.opr, mp";
                bool bNeedToUpdate = false;

                // Break points are the distinct begin milepoints of #newFW_Migr rows on PRs that
                // have linear segments, sorted by PR and milepoint.
                using (DataTable oSegsNeedingSplit = Inline.GetDataTable(_Transaction, strSQL))
                {
                    // this should get every segment
                    strSQL = "SELECT * FROM #NewFW_LMarkSegs ORDER BY oPRNo, oBMP";
                    // Both tables stay in memory for the whole loop; the second one receives split
                    // rows as they are added and is the table pushed back to the database.
                    using (DataTable oTempMappedFWSegs = Inline.GetDataTable(_Transaction, strSQL))
                    {
                        int i = 0;
                        int recordCount = oSegsNeedingSplit.Rows.Count;
                        int intPercentage = 0;

                        // With no break points there is nothing to split, so the method returns
                        // before touching the status form.
                        if (recordCount == 0)
                        {
                            return;
                        }

                        _StatusForm.SetSubStatus(stepDescription);

                        foreach (DataRow oRow in oSegsNeedingSplit.Rows)
                        {
                            i++;

                            int iPR = (int)oRow["oPR"];
                            decimal dMP = (decimal)oRow["MP"];

                            // Now search for segments which need to be split within this FW_SegMst record
                            DataRow[] oExistingSegments = oTempMappedFWSegs.Select(string.Format(CultureInfo.InvariantCulture, "oPRNo={0} AND oBMP<{1} AND oEMP>{1}", iPR, dMP));
                            foreach (DataRow oSeg in oExistingSegments)
                            {
                                // The "dMP" variable is the milepoint where the previous segments needed to be split in the
                                // migrated FW Network database

                                // split off the blind segment which starts at the dMP we calculated above and ends at the end of the
                                // existing RS Segment
                                DataRow oNewRow = oTempMappedFWSegs.NewRow();
                                // The tail piece keeps the parent's oid so it can be traced back
                                // and given the parent's marks; its ID stays unset here and is
                                // assigned by the identity column on insert.
                                oNewRow["oid"] = oSeg["oid"];
                                oNewRow["oPRNo"] = iPR;
                                oNewRow["obmp"] = dMP;
                                oNewRow["oemp"] = oSeg["oEMP"];
                                oTempMappedFWSegs.Rows.Add(oNewRow);

                                // update the old record to truncate the dMP
                                oSeg["oEMP"] = dMP;

                                // The percentage is based on the break-point counter i, so with 40
                                // points the 10th gives 25; progress is reported only when the
                                // integer value changes.
                                int tmpPercentage = (i * 100) / recordCount;

                                if (tmpPercentage != intPercentage)
                                {
                                    intPercentage = tmpPercentage;
                                    _StatusForm.UpdateProgress(intPercentage);
                                }
                                bNeedToUpdate = true;
                            }
                        }

                        // The adapter routes modified rows to UpdateCommand and added rows to
                        // InsertCommand; unchanged rows send nothing.
                        if (bNeedToUpdate)
                        {
                            using (SqlDataAdapter DA = new SqlDataAdapter())
                            {
                                DA.UpdateCommand = (SqlCommand)_Transaction.CreateCommand();
                                DA.UpdateCommand.CommandText = "UPDATE #NewFW_LMarkSegs SET oEMP=@mp WHERE ID=@ID";
                                DA.UpdateCommand.Parameters.Add("@mp", SqlDbType.Decimal).SourceColumn = "oEMP";
                                DA.UpdateCommand.Parameters.Add("@ID", SqlDbType.Int).SourceColumn = "ID";

                                DA.InsertCommand = (SqlCommand)_Transaction.CreateCommand();
                                // The insert leaves ID out so the temp table's identity assigns a
                                // new value, which gives every tail piece ID<>oID.
                                DA.InsertCommand.CommandText = "INSERT INTO #NewFW_LMarkSegs (oid, oPRNo, obmp, oemp) SELECT @oid, @prno, @bmp, @emp";
                                DA.InsertCommand.Parameters.Add("@oid", SqlDbType.Int).SourceColumn = "oid";
                                DA.InsertCommand.Parameters.Add("@prno", SqlDbType.Int).SourceColumn = "oPRNo";
                                DA.InsertCommand.Parameters.Add("@bmp", SqlDbType.Decimal).SourceColumn = "oBmp";
                                DA.InsertCommand.Parameters.Add("@emp", SqlDbType.Decimal).SourceColumn = "oEmp";
                                DA.InsertCommand.Transaction = _Transaction;

                                DA.Update(oTempMappedFWSegs);
                            }
                            _StatusForm.UpdateProgress(0);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new CoreException("An exception was thrown " + stepDescription + ".", ex);
            }
        }

        /// <summary>
        /// Maps each row's old PR/milepoint range onto the new network by linear interpolation
        /// inside the #NewFW_Migr range that contains each end, then finds the new FW segment that
        /// holds each mapped end. A begin point matches the half-open range obmp&lt;=x&lt;oemp and
        /// an end point matches obmp&lt;x&lt;=oemp, so a boundary point goes to a different range
        /// for each end. Rows with no containing range keep -1.
        /// </summary>
        private void MigrateLinearPMarks_MigrateMilepoints()
        {
            string stepDescription = "Migrating milepoints";
            _StatusForm.SetSubStatus(stepDescription);

            try
            {
                // For forward ranges, new = nbmp + (old - obmp)/(oemp - obmp) * (nemp - nbmp),
                // cast to numeric(6,3); for example, a range old 2.000-4.000 mapped to new
                // 10.000-11.000 sends obmp 3.000 to 10.500.
                string strSQL =
                    "UPDATE #NewFW_LMarkSegs SET nbprno = m.npr, nbmp = CAST(m.nbmp + ((t.obmp - m.obmp) / (m.oemp - m.obmp)) * (m.nemp - m.nbmp) as numeric (6,3)) " +
                    "FROM  #NewFW_LMarkSegs t INNER JOIN  #NewFW_Migr m " +
                    "ON t.oPRNo = m.opr AND t.obmp >= m.obmp AND t.obmp < m.oemp WHERE  m.revers <> 1;" + Environment.NewLine +
                    "   UPDATE #NewFW_LMarkSegs SET neprno = m2.npr, nemp = CAST(m2.nbmp + ((t.oemp - m2.obmp) / (m2.oemp - m2.obmp)) * (m2.nemp - m2.nbmp) as numeric (6,3)) " +
                    "FROM  #NewFW_LMarkSegs t INNER JOIN  #NewFW_Migr m2 " +
                    "ON t.oPRNo = m2.opr AND t.oemp > m2.obmp AND t.oemp <= m2.oemp WHERE  m2.revers <> 1;";

                Inline.ExecuteNonQuery(_Transaction, strSQL);

                // Reversed ranges (revers = 1) swap ends: the old begin sets the new end and the
                // old end sets the new begin, both measured back from nemp. With the same
                // 2.000-4.000 to 10.000-11.000 range, old 3.000-4.000 becomes new 10.000-10.500.
                strSQL = "UPDATE #NewFW_LMarkSegs SET neprno = m.npr," +
                                                        "nemp = CAST(m.nemp - ((t.obmp - m.obmp) / (m.oemp - m.obmp)) * (m.nemp - m.nbmp)" +
                                                            "as numeric (6,3)) " +
                                               "FROM  #NewFW_LMarkSegs t INNER JOIN  #NewFW_Migr m " +
                                                   "ON t.oPRNo = m.opr AND t.obmp >= m.obmp AND t.obmp < m.oemp WHERE  m.revers = 1; " + Environment.NewLine +
                     "   UPDATE #NewFW_LMarkSegs SET nbprno = m2.npr, nbmp = CAST(m2.nemp - ((t.oemp - m2.obmp) / (m2.oemp - m2.obmp)) * (m2.nemp - m2.nbmp) " +
                                        "as numeric (6,3)) " +
                     "FROM  #NewFW_LMarkSegs t INNER JOIN  #NewFW_Migr m2 ON t.oPRNo = m2.opr AND t.oemp > m2.obmp AND t.oemp <= m2.oemp WHERE  m2.revers = 1;";

                Inline.ExecuteNonQuery(_Transaction, strSQL);

                // The same half-open rule applies to new FW segments: nBMP falls in [BMP, EMP) and
                // nEMP in (BMP, EMP], so a piece ending exactly at 1.250 belongs to the segment
                // that ends at 1.250, not to the next one.
                strSQL = "UPDATE #NewFW_LMarkSegs SET #NewFW_LMarkSegs.nBFWSeg = #NewFW_FW_FWSegMst.ID " +
                                        "FROM #NewFW_LMarkSegs INNER JOIN #NewFW_FW_FWSegMst " +
                                            "ON #NewFW_LMarkSegs.nBPRNo = #NewFW_FW_FWSegMst.PRNo AND #NewFW_LMarkSegs.nBMP >= #NewFW_FW_FWSegMst.BMP AND #NewFW_LMarkSegs.nBMP < #NewFW_FW_FWSegMst.EMP;" + Environment.NewLine +
                     "   UPDATE #NewFW_LMarkSegs SET #NewFW_LMarkSegs.nEFWSeg = #NewFW_FW_FWSegMst.ID " +
                     "FROM #NewFW_LMarkSegs INNER JOIN #NewFW_FW_FWSegMst " +
                         "ON #NewFW_LMarkSegs.nEPRNo = #NewFW_FW_FWSegMst.PRNo AND #NewFW_LMarkSegs.nEMP > #NewFW_FW_FWSegMst.BMP AND #NewFW_LMarkSegs.nEMP <= #NewFW_FW_FWSegMst.EMP;";

                Inline.ExecuteNonQuery(_Transaction, strSQL);

                // Drops rows whose mapped span is empty or inverted while both ends found a new FW
                // segment; rows with an unmatched end (-1) are kept for later steps.
                strSQL = "DELETE #NewFW_LMarkSegs FROM #NewFW_LMarkSegs WHERE nBMP >= nEMP and nEFWSeg > 0 and nBFWSeg > 0";
                Inline.ExecuteNonQuery(_Transaction, strSQL);
            }
            catch (Exception ex)
            {
                throw new CoreException("An exception was thrown " + stepDescription + ".", ex);
            }
        }

        /// <summary>
        /// Breaks each row whose begin and end map to the same new PR but to different new FW
        /// segments into one row per overlapped FW segment, again in memory with a DataTable and a
        /// SqlDataAdapter. Afterwards, FW segment IDs are looked up again for every row still below
        /// 1.
        /// </summary>
        private void MigrateLinearPMarks_SplitSegmentsOnNonMigrPts()
        {
            string stepDescription = "splitting Linear Marks on non-migratable points";
            _StatusForm.SetSubStatus(stepDescription);

            try
            {
                // where nBPRNo = nEPRNo and nBFWSeg <> nEFWSeg and nBFWSeg != 0
                // get all the linear segments that had multiple destination segments - and were thus not migrated properly.
                // this query does NOT get segments that migrated directly off the ends of existing network because those
                // were are also unmigrated
                string strSQL =
                    "SELECT seg.*, fwSeg.BMP as FWSegBMP, fwSeg.EMP as FWSegEMP, fwSeg.PRNo FROM #NewFW_LMarkSegs seg " +
                        "INNER JOIN #NewFW_FW_FWSegMst fwSeg ON seg.nBPRNo = fwSeg.PRNo " +
                        "WHERE ((nBPRNo = nEPRNo) AND (nBFWSeg <> nEFWSeg) AND (nBFWSeg > 0)) AND ((seg.nBmp < fwSeg.EMP) AND (seg.nEmp > fwSeg.BMP)) " +
                        "ORDER BY seg.ID, fwSeg.PRNo, fwSeg.BMP";

                // The query returns one row per overlapped FW segment, grouped by seg.ID and
                // ordered by FW segment BMP, so curID/prevID tell the first overlap of each
                // segment from the later ones.
                int curID = 0;
                int prevID = 0;

                using (DataTable oSegs = Inline.GetDataTable(_Transaction, strSQL))
                {
                    using (DataTable dtMatchedSegment = Inline.GetDataTable(_Transaction, "SELECT * FROM #NewFW_LMarkSegs"))
                    {
                        int i = 0;
                        int recordCount = oSegs.Rows.Count;
                        int intPercentage = 0;

                        foreach (DataRow oRow in oSegs.Rows)
                        {
                            i++;
                            curID = (int)oRow["ID"];
                            if (curID != prevID)
                            {
                                // we already have a row in this table with this id for the last segment- update it (start location is totally correct, though)
                                DataRow match0 = dtMatchedSegment.Select("ID=" + curID.ToString()).First();
                                // On the first overlap, the existing row keeps its begin and is
                                // cut at the end of the first FW segment; both FW segment IDs go
                                // back to -1 so the lookup at the end fills them. For example,
                                // nBmp 0.500 to nEmp 2.500 over FW segments 0-1, 1-2 and 2-3 keeps
                                // 0.500-1.000 here.
                                match0["nemp"] = oRow["FWSegEmp"];
                                match0["nBFWSeg"] = -1;
                                match0["nEFWSeg"] = -1;
                                prevID = curID;
                            }
                            else
                            {
                                // we need to create a new row in the table
                                decimal newEMP = 0;

                                // Later overlaps become new rows from the FW segment's BMP to the
                                // lower of the original nEMP and the FW segment's EMP, so the
                                // example adds 1.000-2.000 and 2.000-2.500. oRow still holds the
                                // query's original nEMP, which the update above does not change.
                                decimal origEMP = (decimal)oRow["nEMP"];
                                decimal fwSegEMP = (decimal)oRow["FWSegEMP"];

                                if (origEMP < fwSegEMP)
                                    newEMP = origEMP;
                                else
                                    newEMP = fwSegEMP;

                                DataRow dr = dtMatchedSegment.NewRow();
                                dr["oid"] = oRow["oid"];
                                dr["nBPRNo"] = oRow["PRNo"];
                                dr["nbmp"] = oRow["FWSegBMP"];
                                dr["nEPRNo"] = oRow["PRNo"];
                                dr["nemp"] = newEMP;
                                // Old PR and milepoints are set to -1 on these rows, so they carry
                                // no old location and link to the parent only through oid.
                                dr["oprno"] = -1;
                                dr["obmp"] = -1;
                                dr["oemp"] = -1;
                                dtMatchedSegment.Rows.Add(dr);
                            }

                            // recordCount is above zero here because the loop body runs only when
                            // rows exist, so the division cannot be by zero.
                            int tmpPercentage = (i * 100) / recordCount;
                            if (tmpPercentage != intPercentage)
                            {
                                intPercentage = tmpPercentage;
                                _StatusForm.UpdateProgress(intPercentage);
                            }
                        }

                        // Updated first-overlap rows are written back with their new nemp and
                        // reset FW segment IDs; inserted rows get their ID from the identity
                        // column and take the -1 defaults for nBFWSeg and nEFWSeg.
                        using (SqlDataAdapter dataAdapter = new SqlDataAdapter())
                        {
                            dataAdapter.UpdateCommand = (SqlCommand)_Transaction.CreateCommand();
                            dataAdapter.UpdateCommand.CommandText =
                                                        "UPDATE #NewFW_LMarkSegs SET nemp=@nemp, nBFWSeg=@nBFWSeg, nEFWSeg=@nEFWSeg WHERE ID=@ID";
                            dataAdapter.UpdateCommand.Parameters.Add("@nemp", SqlDbType.Decimal).SourceColumn = "nemp";
                            dataAdapter.UpdateCommand.Parameters.Add("@nBFWSeg", SqlDbType.Int).SourceColumn = "nBFWSeg";
                            dataAdapter.UpdateCommand.Parameters.Add("@nEFWSeg", SqlDbType.Int).SourceColumn = "nEFWSeg";
                            dataAdapter.UpdateCommand.Parameters.Add("@ID", SqlDbType.Int).SourceColumn = "ID";

                            dataAdapter.InsertCommand = (SqlCommand)_Transaction.CreateCommand();
                            dataAdapter.InsertCommand.CommandText =
                                "INSERT INTO #NewFW_LMarkSegs (oid, nBPRNo, nbmp, nEPRNo, nemp, obmp, oemp, oprno) SELECT @oid, @nBPRNo, @nbmp, @nEPRNo, @nemp, -1,-1,-1";
                            dataAdapter.InsertCommand.Parameters.Add("@oid", SqlDbType.Int).SourceColumn = "oid";
                            dataAdapter.InsertCommand.Parameters.Add("@nBPRNo", SqlDbType.Int).SourceColumn = "nBPRNo";
                            dataAdapter.InsertCommand.Parameters.Add("@nbmp", SqlDbType.Decimal).SourceColumn = "nbmp";
                            dataAdapter.InsertCommand.Parameters.Add("@nEPRNo", SqlDbType.Int).SourceColumn = "nEPRNo";
                            dataAdapter.InsertCommand.Parameters.Add("@nemp", SqlDbType.Decimal).SourceColumn = "nemp";
                            dataAdapter.InsertCommand.Transaction = _Transaction;

                            dataAdapter.Update(dtMatchedSegment);
                        }
                    }
                }

                // Only rows with nBFWSeg or nEFWSeg below 1 are looked up, which covers the reset
                // rows, the inserted ones and any left unmatched earlier; rows that already hold a
                // valid FW segment are not touched.
                strSQL = "UPDATE #NewFW_LMarkSegs SET #NewFW_LMarkSegs.nBFWSeg = #NewFW_FW_FWSegMst.ID " +
                                            "FROM #NewFW_LMarkSegs INNER JOIN #NewFW_FW_FWSegMst " +
                                                "ON #NewFW_LMarkSegs.nBPRNo = #NewFW_FW_FWSegMst.PRNo AND #NewFW_LMarkSegs.nBMP >= #NewFW_FW_FWSegMst.BMP AND " +
                                                    "#NewFW_LMarkSegs.nBMP < #NewFW_FW_FWSegMst.EMP WHERE #NewFW_LMarkSegs.nBFWSeg < 1;" + Environment.NewLine +
                         "   UPDATE #NewFW_LMarkSegs SET #NewFW_LMarkSegs.nEFWSeg = #NewFW_FW_FWSegMst.ID " +
                         "FROM #NewFW_LMarkSegs INNER JOIN #NewFW_FW_FWSegMst " +
                             "ON #NewFW_LMarkSegs.nEPRNo = #NewFW_FW_FWSegMst.PRNo AND #NewFW_LMarkSegs.nEMP > #NewFW_FW_FWSegMst.BMP AND " +
                                    "#NewFW_LMarkSegs.nEMP <= #NewFW_FW_FWSegMst.EMP WHERE #NewFW_LMarkSegs.nEFWSeg < 1;";

                Inline.ExecuteNonQuery(_Transaction, strSQL);

                // Resets the progress bar for the next step.
                _StatusForm.UpdateProgress(0);
            }
            catch (Exception ex)
            {
                throw new CoreException("An exception was thrown " + stepDescription + ".", ex);
            }
        }
        #endregion
    }
}
