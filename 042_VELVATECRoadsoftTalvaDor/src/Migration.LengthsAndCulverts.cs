/*
 * Migrates road segments and culverts onto a new framework network inside the one SQL transaction
 * `_Transaction`, working against `#NewFW_...` temp tables that must already exist in that
 * session. The segment-length step compares, route by route, the total length of road segments
 * with the total length of framework segments. For routes whose totals differ, it builds rows that
 * fill the gaps before, between and after the existing road segments, then bulk-copies them,
 * renumbers them and inserts them. The culvert step first records whether the `CULVERT` table
 * holds any rows, then runs the manually referenced pass, which creates `#OldFW_CULVERT`, before
 * the GPS pass, which appends to it. It then re-links culverts to framework segments, deletes
 * culverts with no place on the network and runs a stored procedure. Each method rethrows any
 * failure as a `CoreException` naming its task.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Linq;

using VELVATEC.Common.DB;
using DALRINOR.Common.WinForms;
using VELVATEC.Roadsoft.Core;
using DALRINOR.Roadsoft.Shared.PCL;

namespace VELVATEC.Roadsoft.TalvaDor
{
   partial class Migration

   {
      /// <summary>
      /// Reads `#NewFW_ROAD_Segment`, `#NewFW_FW_FWSegMst` and `#NewFW_FWMinMaxMP`, and adds rows
      /// only to `#NewFW_ROAD_Segment`. Existing segments are left unchanged. For example, if route
      /// 5 has road segments totalling 2.000 but framework segments totalling 3.000, it gets filler
      /// segments.
      /// </summary>
      private void MigrateRoadSegments_FixSegmentLengths()
      {
         string taskDescription = "Fixing Segment Lengths";
         _StatusForm.SetSubStatus(taskDescription);
         try
         {
            //get all road lengths
            DropTempTable("#RoadLengths");
            // Length is the sum of Emp minus Bmp per route, so overlapping or gapped segments only
            // show up as a different total. A route present in only one of the two tables drops
            // out of the inner join below and is not touched.
            string sql = "CREATE TABLE #RoadLengths (PRNo int NOT NULL PRIMARY KEY, Length decimal(7,3));" + Environment.NewLine +
                "   INSERT INTO #RoadLengths SELECT PRNo, SUM(Emp-Bmp) FROM #NewFW_ROAD_Segment GROUP BY PRNo;";
            DALUtils.Inline.ExecuteNonQuery(_Transaction, sql, 240);

            //get all fw lengths
            DropTempTable("#FWLengths");
            sql = "CREATE TABLE #FWLengths (PRNo int NOT NULL PRIMARY KEY, Length decimal(7,3));" + Environment.NewLine +
                "   INSERT INTO #FWLengths SELECT PRNo, SUM(Emp-Bmp) FROM #NewFW_FW_FWSegMst GROUP BY PRNo;";
            DALUtils.Inline.ExecuteNonQuery(_Transaction, sql, 240);

            //check if road exists in both tables but not the same length, if not nothing to do here
            sql = "SELECT fw.PRNo FROM #FWLengths fw INNER JOIN #RoadLengths road ON fw.PRNo=road.PRNo WHERE fw.Length<>road.Length";
            // Holds one row per route whose road total and framework total are both present but
            // unequal.
            using (DataTable dtAllBadPRs = DALUtils.Inline.GetDataTable(_Transaction, sql, 240)) 
            {
               // With no mismatched routes the method leaves here, before the final progress
               // reset.
               if (dtAllBadPRs.Rows.Count == 0) return;

               //these are the bad lengths, gather all info about them
               sql = "SELECT seg.ID, seg.FWSegID, seg.PRNo, seg.Bmp, seg.Emp, minmax.MinMP, minmax.MaxMP, #NewFW_FW_FWSegMst.bmp AS FWSegBmp, #NewFW_FW_FWSegMst.emp AS FWSegEmp " +
                   "FROM #NewFW_ROAD_Segment seg INNER JOIN #NewFW_FWMinMaxMP minmax ON seg.PRNo = minmax.PRNo AND seg.bmp >= minmax.MinMP AND seg.emp <= minmax.MaxMP " +
                   "INNER JOIN #NewFW_FW_FWSegMst ON seg.FWSegID = #NewFW_FW_FWSegMst.ID ORDER BY seg.PRNo, seg.bmp";
               // Only road segments lying fully inside their route's framework min/max range are
               // loaded. The bmp ordering per route is what lets the main loop walk the gaps from
               // start to end.
               using (DataTable dtSegs = DALUtils.Inline.GetDataTable(_Transaction, sql, 240))
               {
                  //first fix up any road segments that hang over the ends of the FW network
                  foreach (DataRow dr in dtSegs.Rows)
                  {
                     // Clamps each framework segment's ends to the route range in memory only;
                     // nothing is written back. For example, FWSegBmp 0.000 with MinMP 0.250
                     // becomes 0.250, so a split point never falls outside the route.
                     if ((decimal)dr["FWSegBmp"] < (decimal)dr["MinMP"]) dr["FWSegBmp"] = dr["MinMP"];
                     if ((decimal)dr["FWSegEmp"] > (decimal)dr["MaxMP"]) dr["FWSegEmp"] = dr["MaxMP"];
                  }

                  //now create the missing segments
                  using (DataTable dtNewSegs = new DataTable())
                  {
                     // The columns are in the same order as `#NewFW_NewSegment`, because the bulk
                     // copy below has no column mappings and pairs columns by position.
                     dtNewSegs.Columns.Add(new DataColumn("ID", typeof(int)));
                     dtNewSegs.Columns.Add(new DataColumn("PRNo", typeof(int)));
                     dtNewSegs.Columns.Add(new DataColumn("FWSegID", typeof(int)));
                     dtNewSegs.Columns.Add(new DataColumn("Bmp", typeof(decimal)));
                     dtNewSegs.Columns.Add(new DataColumn("Emp", typeof(decimal)));

                     //main loop
                     int FWSegIDCnt = 0;
                     // This count is at least one because of the early return, so the percentage
                     // below never divides by zero.
                     int recordCount = dtAllBadPRs.Rows.Count;
                     int progress = 0;

                     foreach (DataRow drPR in dtAllBadPRs.Rows)
                     {
                        FWSegIDCnt++;

                        // Needs at least one in-range road segment for the route; if there is
                        // none, indexing `allSegs[0]` throws and the catch rewraps the error.
                        int iPR = (int)drPR["PRNo"];
                        DataRow[] allSegs = dtSegs.Select("PRNo=" + iPR.ToString());

                        int iFWSegID = 0;
                        // `dNext` is where the next segment should start (the previous Emp),
                        // `iFWSegID` is the previous segment's framework segment, and `dMax` is
                        // the route's MaxMP.
                        decimal dNext = 0;
                        decimal dMax = 0;

                        DataRow drNew = null;

                        //handle first seg, which lines up properly with the FW Seg, may still need a start though
                        decimal thisBmp = (decimal)allSegs[0]["Bmp"];
                        decimal fwMin = (decimal)allSegs[0]["MinMP"];

                        // Leading gap: with MinMP 0.000 and a first Bmp of 0.400, a row from 0.000
                        // to 0.400 is added on the first segment's framework segment.
                        if (thisBmp != fwMin)
                        {
                           //add a start that is missing
                           drNew = dtNewSegs.NewRow();
                           drNew["ID"] = 0;
                           drNew["PRNo"] = iPR;
                           drNew["FWSegID"] = allSegs[0]["FWSegID"];
                           drNew["Bmp"] = fwMin;
                           drNew["Emp"] = thisBmp;
                           dtNewSegs.Rows.Add(drNew);
                        }

                        iFWSegID = (int)allSegs[0]["FWSegID"];
                        // Starting `dNext` at the first Bmp means the loop's first pass never sees
                        // a gap before the first segment.
                        dNext = (decimal)allSegs[0]["Bmp"];

                        //main loop here
                        foreach (DataRow drSeg in allSegs)
                        {
                           thisBmp = (decimal)drSeg["Bmp"];
                           decimal fw_bmp = (decimal)drSeg["FWSegBmp"];

                           // A gap exists when this segment starts past the previous Emp; touching
                           // or overlapping segments add nothing.
                           if (thisBmp > dNext)
                           {
                              //missing this whole section
                              if (iFWSegID != (int)drSeg["FWSegID"])
                              {
                                 // The gap crosses a framework boundary, so it is split at this
                                 // framework segment's clamped start. For example, previous Emp
                                 // 1.000 on A and this Bmp 1.600 on B, with B starting at 1.200,
                                 // gives 1.000–1.200 on A.
                                 if (dNext < fw_bmp)
                                 {
                                    //this is between FW Seg so handled separately, handle those first
                                    drNew = dtNewSegs.NewRow();
                                    drNew["ID"] = 0;
                                    drNew["PRNo"] = iPR;
                                    drNew["FWSegID"] = iFWSegID;
                                    drNew["Bmp"] = dNext;
                                    drNew["Emp"] = fw_bmp;

                                    dtNewSegs.Rows.Add(drNew);
                                 }

                                 //add current seg 
                                 if (thisBmp > fw_bmp)
                                 {
                                    drNew = dtNewSegs.NewRow();
                                    drNew["ID"] = 0;
                                    drNew["PRNo"] = iPR;
                                    drNew["FWSegID"] = drSeg["FWSegID"];
                                    drNew["Bmp"] = fw_bmp;
                                    drNew["Emp"] = thisBmp;

                                    dtNewSegs.Rows.Add(drNew);
                                 }
                              }
                              else
                              {
                                 // Same framework segment on both sides, so the whole gap becomes
                                 // one row, e.g. 2.000–2.300.
                                 drNew = dtNewSegs.NewRow();
                                 drNew["ID"] = 0;
                                 drNew["PRNo"] = iPR;
                                 drNew["FWSegID"] = drSeg["FWSegID"];
                                 drNew["Bmp"] = dNext;
                                 drNew["Emp"] = thisBmp;

                                 dtNewSegs.Rows.Add(drNew);
                              }
                           }

                           // Advances the state even when no gap was found, so the next segment is
                           // compared with this one's end.
                           dNext = (decimal)drSeg["Emp"];
                           iFWSegID = (int)drSeg["FWSegID"];
                           // The column is named `MaxMP` in the query; the `DataRow` name lookup
                           // falls back to a case-insensitive match. Every row of a route carries
                           // the same MaxMP.
                           dMax = (decimal)drSeg["MaxMp"];
                        }

                        //handle last seg
                        //missing last section
                        if (dMax != dNext)
                        {
                           // Trailing gap: a last Emp of 2.800 with MaxMP 3.000 adds a row from
                           // 2.800 to 3.000 on the last framework segment seen.
                           drNew = dtNewSegs.NewRow();
                           drNew["ID"] = 0;
                           drNew["PRNo"] = iPR;
                           drNew["FWSegID"] = iFWSegID;
                           drNew["Bmp"] = dNext;
                           drNew["Emp"] = dMax;
                           dtNewSegs.Rows.Add(drNew);
                        }

                        //now show progress
                        int percentC = (FWSegIDCnt * 100) / recordCount;

                        // Integer percent of routes done, e.g. 1 of 3 gives 33; the form is only
                        // updated when the whole percent changes.
                        if (percentC != progress)
                        {
                           progress = percentC;
                           _StatusForm.UpdateProgress(progress);
                        }
                     }

                     //dump the table into a temp table and fix the ID's
                     DropTempTable("#NewFW_NewSegment");
                     // Each ID is still the placeholder 0 at this point; the statement below
                     // assigns the real IDs.
                     sql = "CREATE TABLE #NewFW_NewSegment (ID int NOT NULL, PRNo INT NOT NULL, FWSegID int NOT NULL, Bmp decimal(6,3), Emp decimal(6,3))";
                     DALUtils.Inline.ExecuteNonQuery(_Transaction, sql, 240);

                     // Writes the in-memory rows inside the same transaction with a table lock, in
                     // batches of 500 rows.
                     new SqlBulkCopy(_Transaction.Connection, SqlBulkCopyOptions.TableLock, _Transaction) { DestinationTableName = "#NewFW_NewSegment", BatchSize = 500 }.WriteToServer(dtNewSegs);

                     // Numbers the new rows after the highest existing segment ID, or after 0 if
                     // there are none. For example, a maximum of 1200 and three new rows gives
                     // 1201, 1202 and 1203. Updating through the CTE writes the numbers back to
                     // the temp table.
                     sql = "DECLARE @ID INT;\r\nSET @ID=(SELECT MAX(ID) FROM #NewFW_ROAD_Segment); IF @ID IS NULL SET @ID=0;\r\n " +
                         "\r\n;with cte as\r\n(SELECT ID, (ROW_NUMBER() OVER(ORDER BY ID)) + @ID as rn from #NewFW_NewSegment)\r\nUPDATE cte SET ID=rn;";
                     DALUtils.Inline.ExecuteNonQuery(_Transaction, sql, 240);

                     //we have our new records, have we done everything correctly and added everything correctly?... fingers crossed
                     sql = "INSERT INTO #NewFW_ROAD_Segment (ID, PRNo, Bmp, Emp, FromDesc, ToDesc, FWSegID, Lanes, Width, RightOfWay, \r\n   CityTwp, MaintainedBy, SurfaceSubType, BRATETOR, BRATETORYear, Confidence, CurveFit, RStatus, CurrRating, RALLANEXYear, Memo, FirstSegment, Act51, NFC, \r\n   RU_L, RU_R, NHS, DividedDirection, AccessControl, MedianType, FacilityType, GovOwner, MIRESurfaceType, ThruLanes, PriorityScore, PriorityManual) " +
                         "\r\nSELECT ID, PRNo, bmp, emp, 0, 0, FWSegID, 0, 0, 0, 0, 0, 30, 0, 0, 0, 0, 0, 0, 0, 'New Seg', 0, 0, 0, 0, 0, 0, 0, 3, 1, 2, 0, 0, 0, 0, 0 " +
                         "\r\nFROM #NewFW_NewSegment ";
                     // Every other column gets a fixed constant, and Memo is set to 'New Seg',
                     // which tells these rows apart from migrated ones.
                     DALUtils.Inline.ExecuteNonQuery(_Transaction, sql, 240);
                  }
               }
            }
            // Clears the progress bar once the filler segments are in.
            _StatusForm.UpdateProgress(0);
         }
         catch (Exception e)
         {
            // Wraps any failure with the task name; the transaction itself is handled by the
            // caller.
            throw new CoreException("An exception was thrown " + taskDescription + ".", e);
         }
      }

      /// <summary>
      /// Sets this module's entry in `_LayerHasData` to false, and to true only when `dbo.CULVERT`
      /// has rows. The manually referenced pass must run before the GPS pass, because it creates
      /// the `#OldFW_CULVERT` temp table that the GPS pass appends to.
      /// </summary>
      private void MigrateCulverts()
      {
         string taskDescription = "Migrating Culverts";

         try
         {
            //key doesn't exist yet set it to false
            if (_LayerHasData.ContainsKey(RoadsoftModuleType.Culvert))
            {
               _LayerHasData[RoadsoftModuleType.Culvert] = false;
            }
            else
            {
               _LayerHasData.Add(RoadsoftModuleType.Culvert, false);
            }

            //stop here if there isn't any culvert
            if (!CommonDBUtils.TableHasRows("dbo.CULVERT", _Transaction)) return;

            //we do have culverts so it goes through the main migration loop again
            _LayerHasData[RoadsoftModuleType.Culvert] = true;

            // Set only after the emptiness check, so an empty table shows no status.
            _StatusForm.SetStatus(taskDescription);
            
            //getting rid of obsolete flag
            string sql = "UPDATE dbo.CULVERT SET bGPS=0 WHERE ISNULL(Latitude,0)=0 OR ISNULL(Longitude,0)=0 OR bGPS IS NULL";
            // A missing or zero latitude or longitude sends the culvert down the manually
            // referenced path, which only picks rows with bGPS = 0.
            DALUtils.Inline.ExecuteNonQuery(_Transaction, sql);

            // Order matters: this pass drops and recreates `#OldFW_CULVERT`, and the next pass
            // inserts into it.
            MigrateCulverts_ManuallyReferenced();
            MigrateCulverts_GPSLocated();

            //reset the FW Reference IDs
            sql = "UPDATE dbo.CULVERT SET FWSegID = 0";
            // Clears every link first, so a culvert that matches no new framework segment keeps 0
            // rather than a stale ID.
            DALUtils.Inline.ExecuteNonQuery(_Transaction, sql);

            sql = "UPDATE c SET c.FWSegID = fw.ID FROM dbo.CULVERT c INNER JOIN #NewFW_FW_FWSegMst fw ON c.PRNo = fw.PRNo AND c.MP >= fw.BMP AND c.MP <= fw.EMP";
            // Links each culvert to the framework segment on its route whose inclusive Bmp–Emp
            // range contains its MP.
            DALUtils.Inline.ExecuteNonQuery(_Transaction, sql);

            //kick out any culverts not on the FW
            sql = "DELETE FROM dbo.CULVERT WHERE FWSegID = 0 AND bGPS=0 ";
            // Manually referenced culverts that fall on no framework segment are deleted; GPS
            // culverts are kept even without a link.
            DALUtils.Inline.ExecuteNonQuery(_Transaction, sql);

            sql = "DELETE FROM dbo.CULVERT WHERE PRNo = 0 ";
            // Removes culverts the GPS pass could not place, which it set to route 0.
            DALUtils.Inline.ExecuteNonQuery(_Transaction, sql);

            //do RefPt above after new intersection table is in so MP etc. will be correct 
            DALUtils.Procs.ExecuteNonQuery(_Transaction, "dbo.UTIL_FixRefPtIDsCulvert");

            // The stored procedure call above runs after the new intersection table is in place,
            // so reference points resolve against the migrated milepoints.
            _StatusForm.SetStatusComplete(taskDescription);
         }
         catch (Exception e)
         {
            throw new CoreException("An exception was thrown " + taskDescription + ".", e);
         }
      }

      /// <summary>
      /// Copies the bGPS = 0 culverts into `#OldFW_CULVERT` and remaps their route and reference
      /// point through `#NewFW_Migr`. It then recomputes MP from the reference point plus RefMiles,
      /// clamps MP to the route range, repairs missing reference points and writes the results back
      /// to `dbo.CULVERT`. Culverts that were clamped are logged to `dbo.MIGR_ChangedCulverts`.
      /// </summary>
      private void MigrateCulverts_ManuallyReferenced()
      {
         string taskDescription = "Manually Referenced Culverts";
         _StatusForm.SetSubStatus(taskDescription);

         try
         {
            DropTempTable("#OldFW_CULVERT");

            // oldMP keeps the pre-migration milepoint for the change log. nPR and bChanged stay
            // NULL until an update sets them.
            string sql = "CREATE TABLE #OldFW_CULVERT (ID Int NOT NULL PRIMARY KEY, PRNo Int, PtID VarChar(40), RefMiles Numeric(6,3), MP Numeric(6,3), \r\nRoadEmp Numeric(6,3), RoadBmp Numeric(6,3), bChanged bit, nPR Int, nPtID VarChar(40), bGPS bit, bRev bit, oldMP decimal(6,3));\r\n   CREATE INDEX idx_tmpCulvert_PRPtID ON #OldFW_CULVERT (PRNo, PtID);";
            DALUtils.Inline.ExecuteNonQuery(_Transaction, sql);

            sql = "INSERT INTO #OldFW_CULVERT ( ID, PRNo, PtID, RefMiles, MP, bGPS, bRev, oldMP) " +
                "\r\nSELECT CULVERT.ID, CULVERT.PRNo, CULVERT.PtID, CULVERT.RefMiles, CULVERT.MP, CULVERT.bGPS, 0 , MP" +
                "\r\nFROM dbo.CULVERT WHERE bGPS=0";
            // bRev starts at 0 so the reversal steps can tell which RefMiles they have already
            // flipped.
            DALUtils.Inline.ExecuteNonQuery(_Transaction, sql);


            // The sign of RefMiles selects the reference point: values of zero or more are
            // measured from the old begin point, negative values from the old end point. On an
            // unreversed mapping the begin point maps to the new begin point. These remaps apply
            // only when the route number changes and the new route is non-zero.
            sql = "UPDATE c SET c.nPR=migr.nPR, c.PTID=migr.nBPT " +
                "\r\nFROM #OldFW_CULVERT c INNER JOIN #NewFW_Migr migr ON c.PRNo=migr.oPR AND c.PtID=migr.oBPT " +
                "\r\nWHERE c.RefMiles>=0 AND migr.oPR<>migr.nPR AND migr.revers=0 AND migr.nPR<>0";
            DALUtils.Inline.ExecuteNonQuery(_Transaction, sql);

            sql = "UPDATE c SET c.nPR=migr.nPR, c.PTID=migr.nEPT  " +
                "\r\nFROM #OldFW_CULVERT c INNER JOIN #NewFW_Migr migr ON c.PRNo=migr.oPR AND c.PtID=migr.oEPT " +
                "\r\nWHERE c.RefMiles<0 AND migr.oPR<>migr.nPR AND migr.revers=0 AND migr.nPR<>0";
            DALUtils.Inline.ExecuteNonQuery(_Transaction, sql);

            // On a reversed mapping the ends swap: the old begin point maps to the new end point,
            // and the old end point maps to the new begin point.
            sql = "UPDATE c SET c.nPR=migr.nPR, c.PTID=migr.nEPT  " +
                "\r\nFROM #OldFW_CULVERT c INNER JOIN #NewFW_Migr migr ON c.PRNo=migr.oPR AND c.PtID=migr.oBPT " +
                "\r\nWHERE c.RefMiles>=0 AND migr.oPR<>migr.nPR AND migr.revers=1 AND migr.nPR<>0";
            DALUtils.Inline.ExecuteNonQuery(_Transaction, sql);

            sql = "UPDATE c SET c.nPR=migr.nPR, c.PTID=migr.nBPT  " +
                "\r\nFROM #OldFW_CULVERT c INNER JOIN #NewFW_Migr migr ON c.PRNo=migr.oPR AND c.PtID=migr.oEPT " +
                "\r\nWHERE c.RefMiles<0 AND migr.oPR<>migr.nPR AND migr.revers=1 AND migr.nPR<>0";
            DALUtils.Inline.ExecuteNonQuery(_Transaction, sql);

            // Culverts with no remap keep their PRNo and PtID.
            sql = "UPDATE #OldFW_CULVERT SET PRNo = [nPR] WHERE [nPR] Is Not Null";
            DALUtils.Inline.ExecuteNonQuery(_Transaction, sql);

            // A positive offset that now hangs off the new end point of a reversed range must
            // point backwards, so 0.200 becomes -0.200. bRev marks the row so the next step does
            // not flip it back.
            sql = "UPDATE c SET c.RefMiles=0-c.RefMiles, c.bRev=1 " +
                "\r\nFROM #OldFW_CULVERT c INNER JOIN #NewFW_Migr migr ON c.PRNo=migr.nPR AND c.PtID=migr.nEPT " +
                "\r\nWHERE c.RefMiles>0 AND migr.revers=1";
            DALUtils.Inline.ExecuteNonQuery(_Transaction, sql);

            // A negative offset now on the new begin point of a reversed range becomes positive.
            // The bRev = 0 filter skips rows negated just above.
            sql = "UPDATE c SET c.RefMiles=Abs(c.RefMiles) " +
                "\r\nFROM #OldFW_CULVERT c INNER JOIN #NewFW_Migr migr ON c.PRNo=migr.nPR AND c.PtID=migr.nBPT" +
                "\r\nWHERE c.RefMiles<0 AND migr.revers=1 and c.bRev=0";
            DALUtils.Inline.ExecuteNonQuery(_Transaction, sql);

            // For example, a new begin MP of 2.000 plus RefMiles 0.300 gives MP 2.300.
            sql = "UPDATE c SET c.MP=migr.NBMP + c.refmiles " +
                "\r\nFROM #OldFW_CULVERT c INNER JOIN #NewFW_Migr migr ON c.PtID = migr.nBPT AND c.PRNo = migr.nPR " +
                "\r\nWHERE c.RefMiles >= 0";
            DALUtils.Inline.ExecuteNonQuery(_Transaction, sql);

            // Negative offsets count back from the new end MP. A RefMiles of exactly 0 matches
            // both this and the previous update, and this one runs last.
            sql = "UPDATE c SET c.MP=migr.NEMP + c.refmiles " +
                "\r\nFROM #OldFW_CULVERT c INNER JOIN #NewFW_Migr migr ON c.PtID=migr.nEPT AND c.PRNo = migr.nPR " +
                "\r\nWHERE c.RefMiles <= 0";
            DALUtils.Inline.ExecuteNonQuery(_Transaction, sql);

            // Clamps past the route end. For example, MaxMP 5.000 with the point at 4.800 sets MP
            // to 5.000 and RefMiles to 0.200, and flags the row as changed.
            sql = "UPDATE c SET c.refmiles=mm.MaxMP - ints.MP, c.MP = mm.MaxMP, bChanged = 1 " +
                "\r\nFROM #OldFW_CULVERT c INNER JOIN #NewFW_FWMinMaxMP mm ON (c.PRno = mm.PRNo) " +
                "\r\n   INNER JOIN #NewFW_FW_Intersection ints ON c.PtID = ints.PtID AND c.PRNo = ints.PRNo " +
                "\r\nWHERE c.MP > mm.MaxMP";
            DALUtils.Inline.ExecuteNonQuery(_Transaction, sql);

            // Same clamp at the route start, which gives a negative or zero RefMiles from the
            // reference point.
            sql = "UPDATE c SET c.refmiles = mm.MinMP - ints.MP, c.MP = mm.MinMP, bChanged = 1 " +
                "\r\nFROM #OldFW_CULVERT c INNER JOIN #NewFW_FWMinMaxMP mm ON (c.PRNo = mm.PRNo) " +
                "\r\nINNER JOIN #NewFW_FW_Intersection ints ON c.PtID = ints.PtID AND c.PRNo = ints.PRNo " +
                "\r\nWHERE c.MP < mm.MinMP";
            DALUtils.Inline.ExecuteNonQuery(_Transaction, sql);

            //it is possible that old PtID's no longer exist, need to find those and utilize the PtID table to correct them
            sql = "IF (SELECT OBJECT_ID('tempdb..#BadPtIDCulverts')) IS NOT NULL DROP TABLE #BadPtIDCulverts;\r\nCREATE TABLE #BadPtIDCulverts (ID int NOT NULL PRIMARY KEY, PRNo int, mp decimal(6,3));\r\n" +
                "INSERT INTO #BadPtIDCulverts SELECT newS.ID, oldS.PRno, oldS.MP\r\nFROM dbo.CULVERT newS INNER JOIN #OldFW_CULVERT oldS ON newS.ID = oldS.ID\r\nWHERE oldS.PtID IS NULL;";
            // Collects culverts whose PtID became NULL during the remap, together with their
            // current MP, so each can be given the nearest surviving point.
            DALUtils.Inline.ExecuteNonQuery(_Transaction, sql);

            // Runs one query and one update per affected culvert.
            foreach (DataRow dr in DALUtils.Inline.GetDataTable(_Transaction, "SELECT * FROM #BadPtIDCulverts").Rows)
            {
               int iID = (int)dr["ID"];
               int iPr = (int)dr["PRNo"];
               decimal dMP = (decimal)dr["mp"];

               //get the closest PtID to fix this
               DataTable dtPtIDs = DALUtils.Inline.GetDataTable(_Transaction, "SELECT PtID, MP, PRNo FROM #NewFW_FW_Intersection WHERE ptType IN (1,9) AND PRNo=@PRNo", "@PRNo", iPr);
               // Picks the candidate nearest by absolute milepoint distance; `First` throws if the
               // route has no candidates. For example, MP 3.100 with points at 3.000 and 3.500
               // picks 3.000.
               DataRow drFixPtID = dtPtIDs.Select().OrderBy(r => Math.Abs(dMP - Decimal.Parse(r["MP"].ToString()))).First();
               string sNewPtID = (string)drFixPtID["PtID"];
               decimal dNewMP = (decimal)drFixPtID["MP"];
               decimal refmile = dMP - dNewMP;
               // MP stays as it was; only PtID and RefMiles (0.100 in that example) are rewritten.
               DALUtils.Inline.ExecuteNonQuery(_Transaction,"UPDATE #OldFW_CULVERT SET PtID=@PtID, MP=@MP, RefMiles=@RefMiles WHERE ID = @ID",
                   "@PtID", sNewPtID, "@MP", dMP, "@RefMiles", refmile, "@ID", iID);
            }

            // Writes the remapped route, point, milepoint and offset of every manually referenced
            // culvert back to the real table.
            sql = "UPDATE c SET c.PRNo=mc.PRNo, c.PtID=mc.PtID, c.MP=mc.MP, c.RefMiles=mc.RefMiles " +
                "\r\nFROM dbo.CULVERT c INNER JOIN #OldFW_CULVERT mc ON c.ID=mc.ID";
            DALUtils.Inline.ExecuteNonQuery(_Transaction, sql);

            sql = "SELECT count(ID) FROM #OldFW_CULVERT WHERE bChanged = 1 and bGPS = 0";
            var servder2 = DALUtils.Inline.GetScalar(_Transaction, sql);

            // A NULL scalar counts as zero changed culverts.
            if (Convert.ToInt32(servder2 ?? 0) > 0)
            {
               // The log table is created only once per run, and recording it in
               // `_UnmigratedTableList` blocks a second SELECT INTO.
               if (!_UnmigratedTableList.Contains("dbo.MIGR_ChangedCulverts"))
               {
                  _UnmigratedTableList.Add("dbo.MIGR_ChangedCulverts");

                  // Copies only the ID and oldMP column shape; the ID = -1 filter keeps rows out
                  // unless a culvert has that ID.
                  sql = "SELECT ID, oldMP INTO dbo.MIGR_ChangedCulverts FROM #OldFW_CULVERT WHERE ID=-1";
                  DALUtils.Inline.ExecuteNonQuery(_Transaction, sql);
               }

               sql = "INSERT INTO dbo.MIGR_ChangedCulverts Select ID, oldMP FROM #OldFW_CULVERT WHERE bChanged = 1 and bGPS = 0";
               DALUtils.Inline.ExecuteNonQuery(_Transaction, sql);
            }

            // Trims the temp table before the GPS pass appends to it; rows whose bChanged is still
            // NULL do not match this filter.
            sql = "DELETE FROM #OldFW_CULVERT WHERE bChanged=0";
            DALUtils.Inline.ExecuteNonQuery(_Transaction, sql);
         }
         catch (Exception e)
         {
            throw new CoreException("An exception was thrown " + taskDescription + ".", e);
         }
      }

      /// <summary>
      /// Moves GPS culverts using the route mapping. Their milepoint keeps its distance from the
      /// start of the old range, measured back from the new end on a reversed range.
      /// </summary>
      private void MigrateCulverts_GPSLocated()
      {
         string taskDescription = "GPS Located Culverts";
         _StatusForm.SetSubStatus(taskDescription);

         try
         {
            // Appends the GPS culverts to the table the manual pass left behind; the two sets are
            // disjoint because they differ in bGPS.
            string sql = "INSERT INTO #OldFW_CULVERT (ID, PRNo, PtID, RefMiles, MP, bGPS) SELECT ID, PRNo, PtID, RefMiles, MP, bGPS FROM dbo.CULVERT WHERE bGPS=1";
            DALUtils.Inline.ExecuteNonQuery(_Transaction, sql);

            //NOTE: this will migrate to the closest road, which may not actually be the right road.  I left out the distance qualifier for speed.
            sql = "UPDATE c SET c.nPR=migr.nPR, c.MP=migr.NBMP + (c.MP - migr.oBMP) " +
                "\r\nFROM #OldFW_CULVERT c INNER JOIN #NewFW_Migr migr ON c.PRNo=migr.oPR " +
                "\r\nWHERE c.MP>=migr.oBMP AND c.MP<=migr.oEMP AND migr.oPR>0 and migr.revers=0 and bGPS=1";
            // Keeps the offset from the old begin: with oBMP 1.000, MP 1.400 and NBMP 6.000, the
            // new MP is 6.400. Only mapping rows with a positive old route take part.
            DALUtils.Inline.ExecuteNonQuery(_Transaction, sql);

            sql = "UPDATE c SET c.nPR=migr.nPR, c.MP=migr.NEMP - (c.MP - migr.oBMP) " +
                "\r\nFROM #OldFW_CULVERT c INNER JOIN #NewFW_Migr migr ON c.PRNo=migr.oPR " +
                "\r\nWHERE c.MP>=migr.oBMP AND c.MP<=migr.oEMP AND migr.oPR>0 and migr.revers=1 and bGPS=1";
            // On a reversed range the same offset is counted back from the new end, so NEMP 8.000
            // minus 0.400 gives 7.600.
            DALUtils.Inline.ExecuteNonQuery(_Transaction, sql);

            //now lets do some lone lookups to see if we can fix the undefined ones
            sql = "UPDATE s SET s.nPR=migr.nPR FROM #OldFW_CULVERT s INNER JOIN #NewFW_Migr migr ON s.PRNo=migr.nPR WHERE s.MP>=migr.nBMP AND s.MP<=migr.nEMP AND s.bGPS=1 AND (s.nPR Is Null OR s.nPR=0)";
            // An unmatched culvert whose PRNo is already a new route number containing its MP
            // keeps that route.
            DALUtils.Inline.ExecuteNonQuery(_Transaction, sql);

            sql = "UPDATE #OldFW_CULVERT SET PRNo = nPR WHERE nPR>0 AND bGPS=1";
            DALUtils.Inline.ExecuteNonQuery(_Transaction, sql);

            sql = "UPDATE #OldFW_CULVERT SET PRNo = 0 WHERE (nPR Is Null OR nPR=0) AND bGPS=1";
            // Route 0 marks culverts that could not be placed; the caller deletes them after the
            // framework links are rebuilt.
            DALUtils.Inline.ExecuteNonQuery(_Transaction, sql);

            sql = "UPDATE c SET c.PRNo = oldC.PRNo, c.PtID = oldC.PtID, c.MP = oldC.MP, c.RefMiles = oldC.RefMiles FROM dbo.CULVERT c INNER JOIN #OldFW_CULVERT oldC ON c.ID = oldC.ID WHERE oldC.bGPS=1";
            // Only GPS rows are written back, so the manual pass's results are not overwritten.
            DALUtils.Inline.ExecuteNonQuery(_Transaction, sql);
         }
         catch (Exception e)
         {
            // Wraps failures with this subtask's name, nested inside the caller's own
            // `CoreException`.
            throw new CoreException("An exception was thrown " + taskDescription + ".", e);
         }
      }
   }
}
