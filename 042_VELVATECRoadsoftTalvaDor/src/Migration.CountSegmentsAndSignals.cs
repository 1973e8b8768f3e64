/*
 * Remaps traffic-count station segments and traffic-signal locations from old PR and milepoint
 * references onto a new road framework, running every statement on the shared _Transaction. Both
 * methods read mapping temp tables (#NewFW_Migr, #NewFW_FW_FWSegMst and others) that must already
 * exist on the same connection before they run. The segment step copies station ranges into a temp
 * table, splits them in memory at old mileage breaks and writes them back through a data adapter.
 * It then interpolates new begin and end points, assigns framework segment IDs, rebuilds
 * dbo.TCOUNT_StationROADSegs from contiguous mapped pieces and logs leftovers. The signal step
 * re-anchors each signal's reference point and offset, recomputes and clamps its milepoint, writes
 * it back, deletes signals outside every framework segment and logs the clamped ones.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.WinForms;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.Core;

using System.Data.SqlClient;

namespace VELVATEC.Roadsoft.TalvaDor
{
    internal partial class Migration
    {
        void MigrateTrafficCounts_Segments()
        {
            // Used both as the status text and inside the CoreException message, so renaming it
            // changes what users see in both places.
            var org = "Traffic Count Segments";
            try
            {
                // With no station segments the method returns before touching the status form or
                // creating any temp table.
                if (!CommonDBUtils.TableHasRows("dbo.TCOUNT_StationROADSegs", _Transaction))
                {
                    return;
                }

                _StatusForm.SetSubStatus(org);

                //Cleanup any previous run stuff
                DropTempTable("#OldFW_TCOUNTSegments");

                // The o-columns hold the old PR and milepoints and the n-columns hold the new
                // begin/end PR, milepoint and framework segment. The -1 defaults mark "not mapped
                // yet", which later statements test with nbprno<1 and nBFWSeg/nEFWSeg > 0.
                var sql = "CREATE TABLE #OldFW_TCOUNTSegments (StationID int NOT NULL, oPRNo int NOT NULL DEFAULT(-1), oBmp numeric(6, 3) DEFAULT(-1), oEmp numeric(6, 3) DEFAULT(-1), \r\n   nBPRNO int DEFAULT(-1), nBFWSeg int DEFAULT(-1), nBmp numeric(6, 3) DEFAULT(-1), nEmp Numeric(6, 3) DEFAULT(-1), nEPRNO int DEFAULT(-1), nEFWSeg int DEFAULT(-1), bNew bit DEFAULT(0))";
                DALUtils.Inline.ExecuteNonQuery(_Transaction, sql);

                //Get old PR/Milepoints and insert them into temp table
                sql = "INSERT INTO #OldFW_TCOUNTSegments (StationID, oPRNo, obmp, oemp, bNew) \r\nSELECT DISTINCT f.StationID, f.PRNo, seg.bmp, seg.Emp, 0 \r\nFROM dbo.TCOUNT_StationROADSegs f INNER JOIN dbo.ROAD_Segment seg ON f.PRNo=seg.PRNo \r\nWHERE seg.bmp>=f.Bmp AND seg.emp<=f.Emp";
                // Breaks each station range into the road segments lying wholly inside it on the
                // same PR. For example, station 5 on PR 100 from 0.000 to 2.000, with road
                // segments 0.000-1.200 and 1.200-2.000, yields two rows.
                DALUtils.Inline.ExecuteNonQuery(_Transaction, sql);

                DropTempTable("#OldFW_SplitTCOUNTSegments");

                //Get all segments that need to be added
                sql = "SELECT opr, CASE WHEN obpt is null THEN obmp ELSE oemp END as mp INTO #OldFW_SplitTCOUNTSegments FROM #NewFW_Migr WHERE (obpt is null AND oept is not null) OR (oept is null AND obpt is not null)";
                // A mapping row with exactly one old point missing marks a place where an old
                // segment must be cut. The cut milepoint is obmp when the begin point is null,
                // otherwise oemp.
                DALUtils.Inline.ExecuteNonQuery(_Transaction, sql);

                // Set once any split milepoint exists, even if no segment straddles it, so the
                // adapter pass may run with nothing to send.
                bool bSplits = false;

                sql = "SELECT DISTINCT oPR, MP FROM #OldFW_SplitTCOUNTSegments ORDER BY oPR, MP";
                // dtSplits drives the loop, while dtSegs is edited in memory: shortened rows
                // become Modified and new rows become Added, and the adapter later persists both.
                using (DataTable dtSplits = DALUtils.Inline.GetDataTable(_Transaction, sql))
                {
                    sql = "SELECT StationID, oPRNo, obmp, oemp, bNew FROM #OldFW_TCOUNTSegments ORDER BY oPRNo, oBMP";
                    using (DataTable dtSegs = DALUtils.Inline.GetDataTable(_Transaction, sql))
                    {
                        int cnt = 0;
                        int num = dtSplits.Rows.Count;
                        int val = 0;

                        //Add new segments for old mileage splits
                        foreach (DataRow row in dtSplits.Rows)
                        {
                            // The Select filter is built with invariant formatting so decimals
                            // always use a period. Because split points come in ascending order
                            // and new rows are added to dtSegs, a remainder row can be cut again
                            // by a later point. Example: 0.000-2.000 cut at 1.250 leaves
                            // 0.000-1.250 and adds 1.250-2.000.
                            int pr = (int)row["oPR"];
                            decimal mp = (decimal)row["MP"];

                            //Get all old segs that need to be split
                            foreach (DataRow segRow in dtSegs.Select(FormattableString.Invariant($"oPRNo={pr} AND oBMP<{mp} AND oEMP>{mp}")))
                            {
                                var newRow = dtSegs.NewRow();
                                newRow["StationID"] = segRow["StationID"];
                                newRow["oPRNo"] = pr;
                                newRow["oBmp"] = mp;
                                newRow["oEmp"] = segRow["oEmp"];
                                newRow["bNew"] = 1;
                                dtSegs.Rows.Add(newRow);

                                segRow["oEMP"] = mp;

                                // Progress counts split points, not segments, and cnt only rises
                                // after a point's segments are handled. With num=200 and cnt=50
                                // this gives 25. The bar is refreshed only when the whole percent
                                // changes.
                                int pct = cnt * 100 / num;
                                if (pct != val)
                                {
                                    val = pct;
                                    _StatusForm.UpdateProgress(val);
                                }
                            }

                            bSplits = true;
                            cnt++;
                        }

                        //Add in all the new segments
                        if (bSplits)
                        {
                            // Update sends UpdateCommand for Modified rows and InsertCommand for
                            // Added rows. The update finds the database row by the new oEMP value:
                            // the stored row still has its original end beyond that milepoint, so
                            // "oBMP<@mp and oEMP>@mp" selects the row that was shortened.
                            using (SqlDataAdapter adapter = new SqlDataAdapter())
                            {
                                adapter.UpdateCommand = (SqlCommand)_Transaction.CreateCommand();
                                adapter.UpdateCommand.CommandText = "UPDATE #OldFW_TCOUNTSegments SET oEMP=@mp WHERE StationID=@ID AND oPRNo=@pr AND oBMP<@mp and oEMP>@mp";
                                adapter.UpdateCommand.Parameters.Add("@mp", SqlDbType.Decimal).SourceColumn = "oEMP";
                                adapter.UpdateCommand.Parameters.Add("@ID", SqlDbType.Int).SourceColumn = "StationID";
                                adapter.UpdateCommand.Parameters.Add("@pr", SqlDbType.Int).SourceColumn = "oPRNo";

                                adapter.InsertCommand = (SqlCommand)_Transaction.CreateCommand();
                                adapter.InsertCommand.CommandText = "INSERT INTO #OldFW_TCOUNTSegments (StationID, oPRNo, obmp, oemp, bNew)  SELECT @id, @prno, @bmp, @emp, 1";
                                adapter.InsertCommand.Parameters.Add("@id", SqlDbType.Int).SourceColumn = "StationID";
                                adapter.InsertCommand.Parameters.Add("@prno", SqlDbType.Int).SourceColumn = "oPRNo";
                                adapter.InsertCommand.Parameters.Add("@bmp", SqlDbType.Decimal).SourceColumn = "oBmp";
                                adapter.InsertCommand.Parameters.Add("@emp", SqlDbType.Decimal).SourceColumn = "oEmp";

                                adapter.InsertCommand.Transaction = _Transaction;

                                adapter.Update(dtSegs);

                                // Resets the bar after the split pass so the following steps start
                                // from zero.
                                _StatusForm.UpdateProgress(0);
                            }

                        }
                    }
                }

                //Update all non-reversed MPs
                sql = "UPDATE #OldFW_TCOUNTSegments set nbprno=m.npr, nbmp=CAST(m.nbmp + ((t.obmp - m.obmp) / (m.oemp - m.obmp)) * (m.nemp - m.nbmp) as numeric (6,3)) \r\nFROM #OldFW_TCOUNTSegments t INNER JOIN  #NewFW_Migr m ON t.oPRNo=m.opr AND t.obmp >= m.obmp AND t.obmp < m.oemp \r\nWHERE m.revers <> 1";
                // Linear interpolation of the old begin into the new range. Mapping old
                // 1.000-3.000 to new 10.000-14.000 gives obmp 2.000 → 10 + (1/2)*4 = 12.000. Begin
                // matches the half-open range [obmp, oemp), so a point on a boundary uses the
                // mapping that starts there.
                DALUtils.Inline.ExecuteNonQuery(_Transaction, sql);

                sql = "UPDATE #OldFW_TCOUNTSegments set neprno=m2.npr, nemp=CAST(m2.nbmp + ((t.oemp - m2.obmp) / (m2.oemp - m2.obmp)) * (m2.nemp - m2.nbmp) as numeric (6,3)) \r\nFROM  #OldFW_TCOUNTSegments t INNER JOIN  #NewFW_Migr m2 ON t.oPRNo=m2.opr AND t.oemp > m2.obmp AND t.oemp <= m2.oemp \r\nWHERE  m2.revers <> 1";
                // The end uses (obmp, oemp], so an end point on a boundary uses the mapping that
                // ends there, and a piece never takes its end from the next mapping.
                DALUtils.Inline.ExecuteNonQuery(_Transaction, sql);

                sql = "UPDATE #OldFW_TCOUNTSegments SET nbprno = m.npr, nbmp = CAST(m.nbmp + ((t.obmp - m.nbmp) / (m.nemp - m.nbmp)) * (m.nemp - m.nbmp) as numeric (6,3)) \r\n\t   FROM #OldFW_TCOUNTSegments t INNER JOIN  #NewFW_Migr m ON t.oPRNo = m.npr AND t.obmp >= m.nbmp AND t.obmp < m.nemp\r\n\t   WHERE  m.revers <> 1 AND nbprno<1 AND m.opr=0; \r\n\t\t UPDATE #OldFW_TCOUNTSegments SET neprno = m2.npr, nemp = CAST(m2.nbmp + ((t.oemp - m2.nbmp) / (m2.nemp - m2.nbmp)) * (m2.nemp - m2.nbmp) as numeric (6,3))\r\n\t   FROM  #OldFW_TCOUNTSegments t INNER JOIN  #NewFW_Migr m2 ON t.oPRNo = m2.npr AND t.oemp > m2.nbmp AND t.oemp <= m2.nemp\r\n\t   WHERE  m2.revers <> 1 AND neprno<1 AND m2.opr=0; ";
                // A fallback for rows still unmapped where the mapping has opr=0. It matches the
                // station's PR against the new PR and range. The formula returns the old milepoint
                // unchanged: in range 3-5, obmp 3.5 → 3 + (0.5/2)*2 = 3.5. Only the PR is taken
                // from the mapping.
                DALUtils.Inline.ExecuteNonQuery(_Transaction, sql);

                sql = "UPDATE #OldFW_TCOUNTSegments set nBPRNO=g.npr, nBMP=g.minbmp\r\n\t\tFROM #OldFW_TCOUNTSegments l inner join (\r\n\t\t  SELECT t.StationID, m.npr, min(m.nbmp) as minbmp FROM #NewFW_Migr m\r\n\t\t\t INNER JOIN #OldFW_TCOUNTSegments t ON t.oPRNo = m.npr AND t.obmp <= m.nbmp AND t.oemp >= m.nemp\r\n\t\t  WHERE m.revers <> 1 AND t.nbprno<1 AND m.opr=0 \r\n\t\t  GROUP BY t.StationID, m.npr\r\n\t\t  ) g ON l.StationID=g.StationID; \r\n\r\n\t   UPDATE #OldFW_TCOUNTSegments set nEPRNO=g.npr, nEMP=g.maxemp\r\n\t\tFROM #OldFW_TCOUNTSegments l inner join (\r\n\t\t  SELECT t.StationID, m.npr, max(m.nemp) as maxemp FROM #NewFW_Migr m\r\n\t\t\t INNER JOIN #OldFW_TCOUNTSegments t ON t.oPRNo = m.npr AND t.obmp <= m.nbmp AND t.oemp >= m.nemp\r\n\t\t  WHERE m.revers <> 1 AND t.neprno<1 AND m.opr=0 \r\n\t\t  GROUP BY t.StationID, m.npr\r\n\t\t  ) g ON l.StationID=g.StationID; ";
                // For rows still unmapped, takes the opr=0 mapping ranges lying inside a station
                // piece and uses their smallest nbmp and largest nemp per station and new PR. The
                // result is joined back on StationID alone, so it is applied to each row of that
                // station.
                DALUtils.Inline.ExecuteNonQuery(_Transaction, sql);


                //Update all reversed MPs
                sql = "UPDATE #OldFW_TCOUNTSegments set neprno=m.npr, nemp=CAST(m.nemp - ((t.obmp - m.obmp) / (m.oemp - m.obmp)) * (m.nemp - m.nbmp) as numeric (6,3)) \r\nFROM  #OldFW_TCOUNTSegments t INNER JOIN  #NewFW_Migr m ON t.oPRNo=m.opr AND t.obmp >= m.obmp AND t.obmp < m.oemp \r\nWHERE  m.revers=1";
                // Reversed mappings count from the new end backwards, so the old begin becomes the
                // new end. With old 1.000-3.000 and new 10.000-14.000, obmp 1.500 → 14 - 0.25*4 =
                // 13.000.
                DALUtils.Inline.ExecuteNonQuery(_Transaction, sql);

                sql = "UPDATE #OldFW_TCOUNTSegments set nbprno=m2.npr, nbmp=CAST(m2.nemp - ((t.oemp - m2.obmp) / (m2.oemp - m2.obmp)) * (m2.nemp - m2.nbmp) as numeric (6,3)) \r\nFROM  #OldFW_TCOUNTSegments t INNER JOIN  #NewFW_Migr m2 ON t.oPRNo=m2.opr AND t.oemp > m2.obmp AND t.oemp <= m2.oemp \r\nWHERE  m2.revers=1";
                // The old end likewise becomes the new begin: oemp 2.500 → 14 - 0.75*4 = 11.000.
                DALUtils.Inline.ExecuteNonQuery(_Transaction, sql);

                //Update the FW segment ids
                sql = "UPDATE seg SET seg.nBFWSeg=fw.ID \r\nFROM #OldFW_TCOUNTSegments seg INNER JOIN #NewFW_FW_FWSegMst fw ON seg.nBPRNo=fw.PRNo \r\nWHERE seg.nBMP >= fw.BMP AND seg.nBMP < fw.EMP";
                // Begin points take the framework segment whose [BMP, EMP) holds them, and end
                // points take the one whose (BMP, EMP] holds them, so boundary points fall on the
                // inward side. Rows with no match keep -1.
                DALUtils.Inline.ExecuteNonQuery(_Transaction, sql);

                sql = "UPDATE seg SET seg.nEFWSeg=fw.ID \r\nFROM #OldFW_TCOUNTSegments seg INNER JOIN #NewFW_FW_FWSegMst fw ON seg.nEPRNo=fw.PRNo \r\nWHERE seg.nEMP > fw.BMP AND seg.nEMP <= fw.EMP";
                DALUtils.Inline.ExecuteNonQuery(_Transaction, sql);

                //Empty out traffic count official routes
                EmptyTable("dbo.TCOUNT_StationROADSegs");

                //Add in the new traffic count segments
                DropTempTable("#segs");

                // The key on StationID, PRNo and Bmp makes a duplicate start for the same station
                // and PR fail the insert.
                sql = "CREATE TABLE #segs (StationID int NOT NULL, PRNo int NOT NULL, BMP DECIMAL(6,3), EMP DECIMAL(6,3), PRIMARY KEY (StationID, PRNo, Bmp))";
                DALUtils.Inline.ExecuteNonQuery(_Transaction, sql);

                DropTempTable("#mps");
                DropTempTable("#first");
                DropTempTable("#last");

                sql = "CREATE TABLE #mps (StationID int NOT NULL, PRNo int NOT NULL, bmp decimal(6,3) NOT NULL, emp decimal(6,3), bFirst bit default(0), \r\nbLast bit default(0), PRIMARY KEY (StationID, PRNo, bmp)); \r\nINSERT INTO #mps (StationID, PRNo, BMP, EMP) SELECT StationID, nBPRNo, nBMP, nEMP FROM #OldFW_TCOUNTSegments WHERE nBFWSeg > 0;\r\nUPDATE #mps set #mps.bFirst=1 FROM #mps LEFT JOIN #mps mp2 ON #mps.StationID=mp2.StationID AND #mps.PRNo=mp2.PRNo AND #mps.bmp=mp2.emp WHERE mp2.emp is null;\r\nUPDATE #mps set #mps.bLast=1 FROM #mps LEFT JOIN #mps mp2 ON #mps.StationID=mp2.StationID AND #mps.PRNo=mp2.PRNo AND #mps.emp=mp2.bmp WHERE mp2.bmp is null;\r\ncreate table #first (RNum int, StationID int NOT NULL, PRNo int NOT NULL, bmp decimal(6,3) NOT NULL, PRIMARY KEY (StationID, PRNo, bmp));\r\nINSERT INTO #first SELECT ROW_NUMBER() OVER(PARTITION BY StationID, PRNo ORDER BY Bmp), StationID, PRNo, Bmp FROM #mps WHERE bFirst=1;\r\ncreate table #last (RNum int, StationID int NOT NULL, PRNo int NOT NULL, emp decimal(6,3) NOT NULL)--, PRIMARY KEY (StationID, PRNo, emp));\r\nINSERT INTO #last SELECT ROW_NUMBER() OVER(PARTITION BY StationID, PRNo ORDER BY Emp), StationID, PRNo, Emp FROM #mps WHERE bLast=1;\r\nINSERT INTO #segs (StationID, PRNo, BMP, EMP) \r\nSELECT #first.StationID, #first.PRNo, #first.bmp, #last.emp FROM #first INNER JOIN #last ON #first.StationID=#last.StationID AND #first.PRNo=#last.PRNo AND #first.RNum=#last.RNum;";
                // Only pieces with a begin framework segment are merged. A piece is "first" if no
                // piece of the same station and PR ends at its bmp, and "last" if none begins at
                // its emp. Numbering firsts and lasts by milepoint pairs the k-th run start with
                // the k-th run end. Pieces 0-1, 1-2 and 3-4 give firsts 0 and 3, lasts 2 and 4,
                // and segments 0-2 and 3-4.
                DALUtils.Inline.ExecuteNonQuery(_Transaction, sql);

                sql = "INSERT INTO dbo.TCOUNT_StationROADSegs SELECT * FROM #segs";
                // SELECT * relies on #segs having the same column order as
                // dbo.TCOUNT_StationROADSegs.
                DALUtils.Inline.ExecuteNonQuery(_Transaction, sql);

                DropTempTable("#segs");

                //Get rid of everything that was migrated
                sql = "DELETE #OldFW_TCOUNTSegments FROM #OldFW_TCOUNTSegments WHERE nEFWSeg > 0 AND nBFWSeg > 0";
                // Rows with both framework segments count as migrated. A row with only a begin
                // segment was merged above and still stays here, so it is logged as well.
                DALUtils.Inline.ExecuteNonQuery(_Transaction, sql);

                //Log anything that wasn't migrated
                sql = "SELECT count(oldSeg.StationID) FROM #OldFW_TCOUNTSegments oldSeg";

                object temp = DALUtils.Inline.GetScalar(_Transaction, sql);
                // A null scalar is treated as a count of zero.
                int count = Convert.ToInt32(temp == null ? 0 : temp);
                if (count > 0)
                {
                    // _UnmigratedTableList records which log tables already exist, so each is
                    // created only once and later calls just append to it.
                    if (!_UnmigratedTableList.Contains("dbo.MIGR_TCOUNTSegmentsNotMigrated"))
                    {
                        _UnmigratedTableList.Add("dbo.MIGR_TCOUNTSegmentsNotMigrated");

                        // SELECT INTO with StationID=-1 copies the column layout of the station
                        // segment table, bringing over only rows whose StationID is -1.
                        sql = "SELECT seg.* INTO dbo.MIGR_TCOUNTSegmentsNotMigrated FROM TCOUNT_StationROADSegs seg WHERE seg.StationID=-1";
                        DALUtils.Inline.ExecuteNonQuery(_Transaction, sql);

                        sql = "ALTER TABLE dbo.MIGR_TCOUNTSegmentsNotMigrated ADD RoadName VARCHAR (255), SortName VARCHAR(255), FromDesc VARCHAR (255), ToDesc VARCHAR(255)";
                        DALUtils.Inline.ExecuteNonQuery(_Transaction, sql);
                    }

                    // A positional insert: the old PR and milepoints fill the copied columns,
                    // followed by four empty descriptions filled in below.
                    sql = "INSERT INTO dbo.MIGR_TCOUNTSegmentsNotMigrated SELECT oldSeg.StationID, oldSeg.oPRNo, oldSeg.oBmp, oldSeg.oEmp, '', '', '', '' FROM #OldFW_TCOUNTSegments oldSeg";
                    DALUtils.Inline.ExecuteNonQuery(_Transaction, sql);

                    sql = "UPDATE nMigr SET nMigr.RoadName=a.FullName, nMigr.SortName=a.Name FROM dbo.MIGR_TCOUNTSegmentsNotMigrated nMigr INNER JOIN dbo.ROAD_AliasPR a ON nMigr.PRNo=a.PRNo";
                    // Names come from the alias table by PR. Rows without an alias keep the empty
                    // strings.
                    DALUtils.Inline.ExecuteNonQuery(_Transaction, sql);

                    sql = "UPDATE nMigr SET nMigr.FromDesc=fw.FromDesc FROM dbo.MIGR_TCOUNTSegmentsNotMigrated nMigr INNER JOIN dbo.FW_FWSegMst fw ON nMigr.PRNO=fw.PRNo AND nMigr.bmp=fw.bmp";
                    // Descriptions need an exact milepoint match with a framework segment
                    // boundary; otherwise they stay empty.
                    DALUtils.Inline.ExecuteNonQuery(_Transaction, sql);

                    sql = "UPDATE nMigr SET nMigr.ToDesc=fw.ToDesc FROM dbo.MIGR_TCOUNTSegmentsNotMigrated nMigr INNER JOIN dbo.FW_FWSegMst fw ON nMigr.PRNO=fw.PRNo AND nMigr.emp=fw.emp";
                    DALUtils.Inline.ExecuteNonQuery(_Transaction, sql);
                }
            }
            catch (Exception cur)
            {
                // Any failure is rethrown with the step name, and the original exception is kept
                // as the inner one.
                throw new CoreException("An exception was thrown " + org + ".", cur);
            }
        }

        void MigrateTrafficSignals()
        {
            var org = "Migrating Traffic Signals";
            try
            {
                // The flag is reset to false first, so an empty signal table leaves it false. It
                // becomes true only once rows are known to exist.
                if (_LayerHasData.ContainsKey(RoadsoftModuleType.TrafficSignal))
                {
                    _LayerHasData[RoadsoftModuleType.TrafficSignal] = false;
                }
                else
                {
                    _LayerHasData.Add(RoadsoftModuleType.TrafficSignal, false);
                }

                if (!CommonDBUtils.TableHasRows("dbo.SIGNAL_Location", _Transaction))
                {
                    return;
                }

                _LayerHasData[RoadsoftModuleType.TrafficSignal] = true;

                _StatusForm.SetStatus(org);

                //Cleanup any previous run stuff
                DropTempTable("#OldFW_SIGNAL_Location");

                // PtID is the reference point and RefMiles the signed offset from it. nPR holds
                // the new PR until it is applied. bRev marks offsets already negated, and bChanged
                // with oldMP records clamping.
                var sql = "CREATE TABLE #OldFW_SIGNAL_Location (ID Int, PRNo Int, PtID varchar(40), RefMiles Numeric(6,3), MP Numeric(6,3), RoadEmp Numeric(6,3), RoadBmp Numeric(6,3), bChanged bit, nPR Int, nPtID varchar(40), bRev bit, oldMP decimal(6,3))";
                DALUtils.Inline.ExecuteNonQuery(_Transaction, sql);

                sql = "INSERT INTO #OldFW_SIGNAL_Location ( ID, PRNo, PtID, RefMiles, MP, bRev) SELECT ID, PRNo, PtID, RefMiles, MP, 0 FROM dbo.SIGNAL_Location";
                DALUtils.Inline.ExecuteNonQuery(_Transaction, sql);


                //Update for the beginning point
                sql = "UPDATE ts SET ts.nPR=migr.nPR, ts.PtID=migr.nBPT FROM #OldFW_SIGNAL_Location ts INNER JOIN #NewFW_Migr migr ON ts.PRNo=migr.oPR AND ts.PtID=migr.oBPT WHERE ts.RefMiles>=0 AND migr.oPR<>migr.nPR AND migr.revers=0 AND migr.nPR<>0";
                // A zero or positive offset is measured from the begin point and a negative one
                // from the end point. Only mappings that change the PR to a nonzero new PR apply.
                // PtID is overwritten in place while PRNo stays old, so the joins below still
                // match on the old PR.
                DALUtils.Inline.ExecuteNonQuery(_Transaction, sql);

                //Update for the end point
                sql = "UPDATE ts SET ts.nPR=migr.nPR, ts.PtID=migr.nEPT FROM #OldFW_SIGNAL_Location ts INNER JOIN #NewFW_Migr migr ON ts.PRNo=migr.oPR AND ts.PtID=migr.oEPT WHERE ts.RefMiles<0 AND migr.oPR<>migr.nPR AND migr.revers=0 AND migr.nPR<>0";
                DALUtils.Inline.ExecuteNonQuery(_Transaction, sql);

                //reversed, on the MP and beginning point
                sql = "UPDATE ts SET ts.nPR=migr.nPR, ts.PtID=migr.nEPT FROM #OldFW_SIGNAL_Location ts INNER JOIN #NewFW_Migr migr ON ts.PRNo=migr.oPR AND ts.PtID=migr.oBPT WHERE ts.RefMiles>=0 AND migr.oPR<>migr.nPR AND migr.revers=1 AND migr.nPR<>0";
                // On a reversed mapping the old begin point becomes the new end point, and the
                // next statement turns the old end into the new begin.
                DALUtils.Inline.ExecuteNonQuery(_Transaction, sql);

                sql = "UPDATE ts SET ts.nPR=migr.nPR, ts.PtID=migr.nBPT FROM #OldFW_SIGNAL_Location ts INNER JOIN #NewFW_Migr migr ON ts.PRNo=migr.oPR AND ts.PtID=migr.oEPT WHERE ts.RefMiles<0 AND migr.oPR<>migr.nPR AND migr.revers=1 AND migr.nPR<>0";
                DALUtils.Inline.ExecuteNonQuery(_Transaction, sql);

                sql = "UPDATE #OldFW_SIGNAL_Location SET PRNo = [nPR] WHERE [nPR] IS NOT NULL";
                // The new PR is applied only after all four point updates, because those
                // statements join on the old PRNo.
                DALUtils.Inline.ExecuteNonQuery(_Transaction, sql);

                //Reversed
                sql = "UPDATE ts SET ts.RefMiles=0-ts.RefMiles, bRev=1 FROM #OldFW_SIGNAL_Location ts INNER JOIN #NewFW_Migr migr ON ts.PRNo=migr.nPR AND ts.PtID=migr.nEPT WHERE ts.RefMiles>0 AND migr.revers=1";
                // On reversed mappings, a positive offset from what is now the end point becomes
                // negative, for example 0.300 → -0.300. bRev stops the next statement from turning
                // it back.
                DALUtils.Inline.ExecuteNonQuery(_Transaction, sql);

                sql = "UPDATE ts SET ts.RefMiles=ABS(ts.RefMiles) FROM #OldFW_SIGNAL_Location ts INNER JOIN #NewFW_Migr migr ON ts.PRNo=migr.nPR AND ts.PtID=migr.nBPT WHERE ts.RefMiles<0 AND migr.revers=1 AND bRev=0";
                // Negative offsets from what is now the begin point become positive; the rows
                // negated just above are skipped through bRev.
                DALUtils.Inline.ExecuteNonQuery(_Transaction, sql);

                sql = "UPDATE ts SET ts.MP=NBMP + [refmiles] FROM #OldFW_SIGNAL_Location ts INNER JOIN #NewFW_Migr migr ON ts.PtID=migr.nBPT AND ts.PRNo=migr.nPR WHERE ts.RefMiles >= 0";
                // The milepoint is the new begin plus the offset: nBMP 5.000 and RefMiles 0.250
                // give 5.250.
                DALUtils.Inline.ExecuteNonQuery(_Transaction, sql);

                sql = "UPDATE ts SET ts.MP=NEMP + [refmiles] FROM #OldFW_SIGNAL_Location ts INNER JOIN #NewFW_Migr migr ON ts.PtID=migr.nEPT AND ts.PRNo=migr.nPR WHERE ts.RefMiles <= 0";
                // The milepoint is the new end plus the negative offset: nEMP 8.000 and RefMiles
                // -0.400 give 7.600. A zero offset matches both statements, and this later one
                // sets the final value.
                DALUtils.Inline.ExecuteNonQuery(_Transaction, sql);


                //Cap at the beginning/end points
                sql = "UPDATE ts SET ts.oldMP=ts.MP, ts.refmiles=mm.MaxMP - Int.MP, ts.MP=mm.MaxMP, bChanged=1 FROM #OldFW_SIGNAL_Location ts INNER JOIN #NewFW_FWMinMaxMP mm ON ts.PRno=mm.PRNo INNER JOIN #NewFW_FW_Intersection Int ON ts.PtID=Int.PtID AND ts.PRNo=Int.PRNo WHERE ts.MP > mm.MaxMP";
                // Clamps to the PR's maximum and recomputes the offset from the reference
                // intersection's milepoint. With MaxMP 10.000, intersection 9.800 and MP 10.150,
                // the result is MP 10.000, RefMiles 0.200 and oldMP 10.150.
                DALUtils.Inline.ExecuteNonQuery(_Transaction, sql);

                sql = "UPDATE ts SET ts.oldMP=ts.MP, ts.refmiles=mm.MinMP - Int.MP, ts.MP=mm.MinMP, bChanged=1 FROM #OldFW_SIGNAL_Location ts INNER JOIN #NewFW_FWMinMaxMP mm ON ts.PRno=mm.PRNo INNER JOIN #NewFW_FW_Intersection Int ON ts.PtID=Int.PtID AND ts.PRNo=Int.PRNo WHERE ts.MP < mm.MinMP";
                // The same clamp at the minimum end, where the recomputed offset is MinMP minus
                // the intersection milepoint.
                DALUtils.Inline.ExecuteNonQuery(_Transaction, sql);

                //Now update main table
                sql = "UPDATE ts SET ts.PRno=oldTS.PRNo, ts.PtID=oldTS.PtID, ts.MP=oldTS.MP, ts.RefMiles=oldTS.RefMiles FROM dbo.SIGNAL_Location ts INNER JOIN #OldFW_SIGNAL_Location oldTS ON ts.ID=oldTS.ID";
                // Copies the remapped values back by ID.
                DALUtils.Inline.ExecuteNonQuery(_Transaction, sql);

                sql = "UPDATE dbo.SIGNAL_Location SET FWSegID = 0";
                // Resetting every signal to 0 first means a signal that matches no framework
                // segment below keeps 0 and is deleted.
                DALUtils.Inline.ExecuteNonQuery(_Transaction, sql);

                sql = "UPDATE ts SET ts.FWSegID=fw.ID FROM dbo.SIGNAL_Location ts INNER JOIN #NewFW_FW_FWSegMst fw ON ts.PRNo=fw.PRNo WHERE ts.MP >= fw.BMP AND ts.MP <= fw.EMP";
                // Ranges are closed at both ends, so a signal on a shared boundary matches two
                // segments and receives one of them.
                DALUtils.Inline.ExecuteNonQuery(_Transaction, sql);

                sql = "DELETE FROM SIGNAL_Location WHERE FWSegID =0";
                // Deleted signals are not written to any log table. Only clamped ones are recorded
                // below.
                DALUtils.Inline.ExecuteNonQuery(_Transaction, sql);

                sql = "SELECT count(ID) FROM #OldFW_SIGNAL_Location WHERE bChanged=1";

                object temp = DALUtils.Inline.GetScalar(_Transaction, sql);
                int count = Convert.ToInt32(temp == null ? 0 : temp);
                if (count > 0)
                {
                    if (!_UnmigratedTableList.Contains("dbo.MIGR_ChangedTraffSigs"))
                    {
                        _UnmigratedTableList.Add("dbo.MIGR_ChangedTraffSigs");

                        // SELECT INTO with ID=-1 creates the log table with the ID and oldMP
                        // column types, bringing over only rows whose ID is -1.
                        sql = "Select ID, oldMP INTO dbo.MIGR_ChangedTraffSigs FROM #OldFW_SIGNAL_Location WHERE ID=-1";
                        DALUtils.Inline.ExecuteNonQuery(_Transaction, sql);
                    }

                    sql = "INSERT INTO dbo.MIGR_ChangedTraffSigs SELECT ID, oldMP FROM #OldFW_SIGNAL_Location WHERE bChanged=1";
                    DALUtils.Inline.ExecuteNonQuery(_Transaction, sql);
                }

                // Reached only when signals existed and every statement succeeded. The early
                // return above skips it.
                _StatusForm.SetStatusComplete(org);
            }
            catch (Exception cur)
            {
                throw new CoreException("An exception was thrown " + org + ".", cur);
            }
        }
    }
}
