/*
 * Moves sign supports and traffic count stations from their old route and milepost references onto
 * the new framework held in the #NewFW_ temp tables, all within the shared _Transaction. Each
 * top-level method records in _LayerHasData whether its table has rows, corrects the GPS flag from
 * the coordinates, then runs a manually-referenced step before a GPS step. For signs, both steps
 * share the temp table #OldFW_SUPPORT, which the first step creates and leaves empty for the
 * second. Afterwards each record gets the framework segment whose milepost range holds it,
 * unplaced records are deleted and a stored procedure runs. Any failure is rethrown as a
 * CoreException naming the step.
 */
using System.Linq;

namespace VELVATEC.Roadsoft.TalvaDor {
    internal partial class Migration {
        private void MigrateSigns() {
            string text = "Migrating Signs";
            try {
                // The flag is reset to false whether or not the key exists, so an empty table
                // leaves the layer marked as having no data.
                if (_LayerHasData.ContainsKey(DALRINOR.Roadsoft.Shared.PCL.RoadsoftModuleType.Sign)) {
                    _LayerHasData[DALRINOR.Roadsoft.Shared.PCL.RoadsoftModuleType.Sign] = false;
                } else {
                    _LayerHasData.Add(DALRINOR.Roadsoft.Shared.PCL.RoadsoftModuleType.Sign, false);
                }
                // An empty table returns here before any status is shown, leaving the flag false.
                if (!VELVATEC.Common.DB.CommonDBUtils.TableHasRows("dbo.SIGN_Support", _Transaction)) {
                    return;
                }
                _LayerHasData[DALRINOR.Roadsoft.Shared.PCL.RoadsoftModuleType.Sign] = true;
                _StatusForm.SetStatus(text);
                // A support with a null or zero coordinate counts as not GPS, and the next
                // statement zeroes the coordinates of every non-GPS support.
                string sSql = "UPDATE dbo.SIGN_Support SET bGPS=0 WHERE User_X IS NULL OR User_Y IS NULL OR User_X = 0 OR User_Y = 0";
                VELVATEC.Common.DB.DALUtils.Inline.ExecuteNonQuery(_Transaction, sSql);
                sSql = "UPDATE dbo.SIGN_Support SET User_X=0, User_Y=0 WHERE bGPS=0";
                VELVATEC.Common.DB.DALUtils.Inline.ExecuteNonQuery(_Transaction, sSql);
                // Order matters: the manual step creates #OldFW_SUPPORT and empties it at the end,
                // and the GPS step inserts into that same table.
                MigrateSigns_ManuallyReferenced();
                MigrateSigns_GPSLocated();
                // Resetting to 0 first means a support whose milepost falls in no segment stays 0;
                // the range test includes both BMP and EMP.
                sSql = "UPDATE dbo.SIGN_Support SET FWSegID = 0";
                VELVATEC.Common.DB.DALUtils.Inline.ExecuteNonQuery(_Transaction, sSql);
                sSql = "UPDATE s SET s.FWSegID = fw.ID FROM dbo.SIGN_Support s INNER JOIN #NewFW_FW_FWSegMst fw ON s.PRNo = fw.PRNo AND s.MP >= fw.BMP AND s.MP <= fw.EMP";
                VELVATEC.Common.DB.DALUtils.Inline.ExecuteNonQuery(_Transaction, sSql);
                // Unplaced non-GPS supports are removed here, while GPS supports are removed by
                // the next statement only if the GPS step set their PRNo to 0.
                sSql = "DELETE FROM dbo.SIGN_Support WHERE FWSegID = 0 AND bGPS=0 ";
                VELVATEC.Common.DB.DALUtils.Inline.ExecuteNonQuery(_Transaction, sSql);
                sSql = "DELETE FROM dbo.SIGN_Support WHERE PRNo = 0 ";
                VELVATEC.Common.DB.DALUtils.Inline.ExecuteNonQuery(_Transaction, sSql);
                VELVATEC.Common.DB.DALUtils.Procs.ExecuteNonQuery(_Transaction, "dbo.UTIL_FixRefPtIDsSign");
                _StatusForm.SetStatusComplete(text);
            } catch (System.Exception inner) {
                throw new VELVATEC.Roadsoft.Core.CoreException("An exception was thrown " + text + ".", inner);
            }
        }

        private void MigrateSigns_ManuallyReferenced() {
            string subStatus = "Manually Referenced Signs";
            _StatusForm.SetSubStatus(subStatus);
            try {
                // Dropping first keeps CREATE TABLE from failing when the temp table is left over
                // in the session.
                DropTempTable("#OldFW_SUPPORT");
                // nPR holds the mapped route, bChanged and oldMP record supports clamped to the
                // route's milepost range, and bRev marks supports already flipped for a reversed
                // route.
                string sSql = "CREATE TABLE #OldFW_SUPPORT (ID Int, PRNo Int, PtID varchar(40), RefMiles Numeric(6,3), MP Numeric(6,3), RoadEmp Numeric(6,3), RoadBmp Numeric(6,3), bChanged bit, nPR Int, nPtID varchar(40), bGPS bit, RSside SmallInt, bRev bit, oldMP decimal(6,3));" + System.Environment.NewLine + "   CREATE INDEX ix_tmpSupport_PRPt ON #OldFW_SUPPORT (PRNo, PtID);";
                VELVATEC.Common.DB.DALUtils.Inline.ExecuteNonQuery(_Transaction, sSql);
                // Only non-GPS supports are copied, each starting with bRev = 0.
                sSql = "INSERT INTO #OldFW_SUPPORT ( ID, PRNo, PtID, RefMiles, MP, bGPS, RSside, bRev) SELECT ID, PRNo, PtID, RefMiles, MP, bGPS, RSside, 0 FROM dbo.SIGN_Support WHERE bGPS = 0;" + System.Environment.NewLine + "   CREATE INDEX ix_tmpSupport_PR ON #OldFW_SUPPORT (PRNo, PtID);";
                VELVATEC.Common.DB.DALUtils.Inline.ExecuteNonQuery(_Transaction, sSql);
                // These four updates map old route and point to new ones: RefMiles >= 0 is
                // measured from the old begin point and takes nBPT, a negative RefMiles from the
                // old end point and takes nEPT. Only rows whose route changes to a nonzero new
                // route are touched.
                sSql = "UPDATE s SET s.nPR=migr.nPR, s.PtID=migr.nBPT FROM #OldFW_SUPPORT s INNER JOIN #NewFW_Migr migr ON s.PRNo=migr.oPR AND s.PtID=migr.oBPT WHERE s.RefMiles>=0 AND migr.oPR<>migr.nPR AND migr.revers=0 and migr.nPR<>0";
                VELVATEC.Common.DB.DALUtils.Inline.ExecuteNonQuery(_Transaction, sSql);
                sSql = "UPDATE s SET s.nPR=migr.nPR, s.PtID=migr.nEPT FROM #OldFW_SUPPORT s INNER JOIN #NewFW_Migr migr ON s.PRNo=migr.oPR AND s.PtID=migr.oEPT WHERE s.RefMiles<0 AND migr.oPR<>migr.nPR AND migr.revers=0 and migr.nPR<>0";
                VELVATEC.Common.DB.DALUtils.Inline.ExecuteNonQuery(_Transaction, sSql);
                sSql = "UPDATE s SET s.nPR=migr.nPR, s.PtID=migr.nBPT FROM #OldFW_SUPPORT s INNER JOIN #NewFW_Migr migr ON s.PRNo=migr.oPR AND s.PtID=migr.oBPT WHERE s.RefMiles>=0 AND migr.oPR<>migr.nPR AND migr.revers=1 and migr.nPR<>0";
                VELVATEC.Common.DB.DALUtils.Inline.ExecuteNonQuery(_Transaction, sSql);
                sSql = "UPDATE s SET s.nPR=migr.nPR, s.PtID=migr.nEPT FROM #OldFW_SUPPORT s INNER JOIN #NewFW_Migr migr ON s.PRNo=migr.oPR AND s.PtID=migr.oEPT WHERE s.RefMiles<0 AND migr.oPR<>migr.nPR AND migr.revers=1 and migr.nPR<>0";
                VELVATEC.Common.DB.DALUtils.Inline.ExecuteNonQuery(_Transaction, sSql);
                // Supports with no matching migration row keep their original PRNo.
                sSql = "UPDATE #OldFW_SUPPORT SET PRNo = [nPR] WHERE [nPR] Is Not Null";
                VELVATEC.Common.DB.DALUtils.Inline.ExecuteNonQuery(_Transaction, sSql);
                // On reversed routes the offset and roadside change sign, e.g. RefMiles 0.300
                // becomes -0.300 with bRev = 1, and the bRev = 0 test in the next statement keeps
                // that row from being flipped back.
                sSql = "UPDATE s SET s.RefMiles=0-s.RefMiles, s.RSside=RSside*(-1), s.bRev=1 FROM #OldFW_SUPPORT s INNER JOIN #NewFW_Migr migr ON s.PRNo=migr.nPR AND s.PtID=migr.oEPT WHERE s.RefMiles>0 AND migr.revers=1";
                VELVATEC.Common.DB.DALUtils.Inline.ExecuteNonQuery(_Transaction, sSql);
                sSql = "UPDATE s SET s.RefMiles=Abs(s.RefMiles), s.RSside=RSside*(-1), s.bRev=1 FROM #OldFW_SUPPORT s INNER JOIN #NewFW_Migr migr ON s.PRNo=migr.nPR AND s.PtID=migr.nBPT WHERE s.RefMiles<0 AND migr.revers=1 and s.bRev=0";
                VELVATEC.Common.DB.DALUtils.Inline.ExecuteNonQuery(_Transaction, sSql);
                // MP is rebuilt from the reference point's new milepost, e.g. NBMP 2.000 + 0.150 =
                // 2.150; the next statement does NEMP + RefMiles, e.g. 5.000 + (-0.250) = 4.750. A
                // RefMiles of 0 can match both.
                sSql = "UPDATE s SET s.MP=migr.NBMP+s.refmiles FROM #OldFW_SUPPORT s INNER JOIN #NewFW_Migr migr ON s.PRNo=migr.nPR AND s.PtID=migr.nBPT WHERE s.RefMiles>=0";
                VELVATEC.Common.DB.DALUtils.Inline.ExecuteNonQuery(_Transaction, sSql);
                sSql = "UPDATE s SET s.MP=migr.NEMP+s.refmiles FROM #OldFW_SUPPORT s INNER JOIN #NewFW_Migr migr ON s.PRNo=migr.nPR AND s.PtID=migr.nEPT WHERE s.RefMiles<=0";
                VELVATEC.Common.DB.DALUtils.Inline.ExecuteNonQuery(_Transaction, sSql);
                // A support beyond the route's last milepost is moved to MaxMP, keeping the old
                // value in OldMP, and RefMiles is recomputed from its point, e.g. MaxMP 10.000 and
                // point MP 9.600 give RefMiles 0.400. The next statement does the same at MinMP.
                sSql = "UPDATE s SET s.OldMP=s.MP, s.refmiles = mm.MaxMP - ints.MP, s.MP = mm.MaxMP, bChanged = 1   FROM #OldFW_SUPPORT s INNER JOIN #NewFW_FWMinMaxMP mm ON (s.PRno = mm.PRNo) INNER JOIN #NewFW_FW_Intersection ints ON s.PtID = ints.PtID AND s.PRNo = ints.PRNo WHERE s.MP > mm.MaxMP";
                VELVATEC.Common.DB.DALUtils.Inline.ExecuteNonQuery(_Transaction, sSql);
                sSql = "UPDATE s SET s.OldMP=s.MP, s.refmiles = mm.MinMP - Ints.MP, s.MP = mm.MinMP, bChanged = 1 FROM #OldFW_SUPPORT s INNER JOIN #NewFW_FWMinMaxMP mm ON (s.PRno = mm.PRNo) INNER JOIN #NewFW_FW_Intersection Ints ON s.PtID = Ints.PtID AND s.PRNo = Ints.PRNo WHERE s.MP < mm.MinMP";
                VELVATEC.Common.DB.DALUtils.Inline.ExecuteNonQuery(_Transaction, sSql);
                // Supports left with a null PtID after mapping are collected with their route and
                // milepost.
                sSql = "IF (SELECT OBJECT_ID('tempdb..#BadPtIDSupports')) IS NOT NULL DROP TABLE #BadPtIDSupports;\r\nCREATE TABLE #BadPtIDSupports (ID int NOT NULL PRIMARY KEY, PRNo int, mp decimal(6,3));\r\nINSERT INTO #BadPtIDSupports SELECT newS.ID, oldS.PRno, oldS.MP\r\nFROM dbo.SIGN_Support newS INNER JOIN #OldFW_SUPPORT oldS ON newS.ID = oldS.ID\r\nWHERE oldS.PtID IS NULL;";
                VELVATEC.Common.DB.DALUtils.Inline.ExecuteNonQuery(_Transaction, sSql);
                System.Data.DataTable dataTable = VELVATEC.Common.DB.DALUtils.Inline.GetDataTable(_Transaction, "SELECT * FROM #BadPtIDSupports");
                foreach (System.Data.DataRow item in dataTable.Rows) {
                    int supportID = (int)item["ID"];
                    int pr = (int)item["PRNo"];
                    decimal prmp = (decimal)item["mp"];
                    // Picks the type 1 or 9 point on the same route whose milepost is nearest the
                    // support, e.g. points at 3.000 and 3.500 for a support at 3.200 pick 3.000.
                    // On a tie, OrderBy keeps the first row returned; if the route has no such
                    // point, First throws and the error is wrapped below.
                    System.Data.DataRow dataRow = VELVATEC.Common.DB.DALUtils.Inline.GetDataTable(_Transaction, "SELECT PtID, MP, PRNo FROM #NewFW_FW_Intersection WHERE ptType IN (1,9) AND PRNo=@PRNo", "@PRNo", pr).Select().OrderBy((System.Data.DataRow r) => System.Math.Abs(prmp - decimal.Parse(r["MP"].ToString()))).First();
                    string newIntPtID = (string)dataRow["PtID"];
                    decimal newPtMP = (decimal)dataRow["MP"];
                    // The support is referenced from the chosen point, so MP keeps the support's
                    // milepost, while RefMiles holds the distance from the point to it, e.g.
                    // 3.200 - 3.000 = 0.200.
                    decimal newrefmiles = prmp - newPtMP;
                    VELVATEC.Common.DB.DALUtils.Inline.ExecuteNonQuery(_Transaction, "UPDATE #OldFW_SUPPORT SET PtID=@PtID, MP=@MP, RefMiles=@RefMiles WHERE ID = @ID", "@PtID", newIntPtID, "@MP", prmp, "@RefMiles", newrefmiles, "@ID", supportID);
                }
                // Writes the mapped values back to the real table for every non-GPS support copied
                // earlier.
                sSql = "UPDATE newS SET newS.PRno = oldS.PRNo, newS.PtID = oldS.PtID, newS.MP = oldS.MP, newS.RefMiles = oldS.RefMiles, newS.RSside=oldS.RSside \r\nFROM dbo.SIGN_Support newS INNER JOIN #OldFW_SUPPORT oldS ON newS.ID = oldS.ID";
                VELVATEC.Common.DB.DALUtils.Inline.ExecuteNonQuery(_Transaction, sSql);
                sSql = "SELECT count(ID) FROM #OldFW_SUPPORT WHERE bChanged = 1 and bGPS = 0";
                object scalar = VELVATEC.Common.DB.DALUtils.Inline.GetScalar(_Transaction, sSql);
                // A null scalar is treated as a count of 0.
                if (System.Convert.ToInt32((scalar != null) ? scalar : ((object)0)) > 0) {
                    // _UnmigratedTableList makes the table get created only once; SELECT INTO with
                    // ID = -1 creates an empty table with ID and oldMP columns unless a support
                    // has ID -1.
                    if (!_UnmigratedTableList.Contains("dbo.MIGR_ChangedSupports")) {
                        _UnmigratedTableList.Add("dbo.MIGR_ChangedSupports");
                        sSql = "Select ID, oldMP INTO dbo.MIGR_ChangedSupports FROM #OldFW_SUPPORT WHERE ID=-1";
                        VELVATEC.Common.DB.DALUtils.Inline.ExecuteNonQuery(_Transaction, sSql);
                    }
                    sSql = "INSERT INTO dbo.MIGR_ChangedSupports SELECT ID, oldMP FROM #OldFW_SUPPORT WHERE bChanged = 1 and bGPS = 0";
                    VELVATEC.Common.DB.DALUtils.Inline.ExecuteNonQuery(_Transaction, sSql);
                }
                // Rows are cleared but the table is kept, because the GPS step inserts into it
                // next.
                sSql = "DELETE FROM #OldFW_SUPPORT";
                VELVATEC.Common.DB.DALUtils.Inline.ExecuteNonQuery(_Transaction, sSql);
            } catch (System.Exception innerException) {
                throw new VELVATEC.Roadsoft.Core.CoreException("An exception was thrown " + subStatus + ".", innerException);
            }
        }
        private void MigrateSigns_GPSLocated() {
            string subStatus = "GPS Located Signs";
            _StatusForm.SetSubStatus(subStatus);
            try {
                // nPR starts null for these rows, which the later tests on nPR Is Null rely on.
                string sSql = "INSERT INTO #OldFW_SUPPORT ( ID, PRNo, PtID, RefMiles, MP, bGPS, RSside) SELECT ID, PRNo, PtID, RefMiles, MP, bGPS, RSside FROM dbo.SIGN_Support WHERE bGPS = 1";
                VELVATEC.Common.DB.DALUtils.Inline.ExecuteNonQuery(_Transaction, sSql);
                // GPS supports inside an old PR range keep their distance from its begin on the new
                // range, measured back from the new end on reversed ranges, which also flip the roadside.
                sSql = "UPDATE s SET s.nPR=migr.nPR, s.MP=migr.NBMP + (s.MP - migr.oBMP) FROM #OldFW_SUPPORT s INNER JOIN #NewFW_Migr migr ON s.PRNo=migr.oPR WHERE s.MP>=migr.oBMP AND s.MP<=migr.oEMP AND migr.oPR>0 AND migr.revers=0 AND s.bGPS=1";
                VELVATEC.Common.DB.DALUtils.Inline.ExecuteNonQuery(_Transaction, sSql);
                // Example for a reversed route: oBMP 1.000, NEMP 8.000 and MP 1.400 give 8.000 -
                // 0.400 = 7.600.
                sSql = "UPDATE s SET s.nPR=migr.nPR, s.RSside=RSside*(-1), s.MP=migr.NEMP - (s.MP - migr.oBMP) FROM #OldFW_SUPPORT s INNER JOIN #NewFW_Migr migr ON s.PRNo=migr.oPR WHERE s.MP>=migr.oBMP AND s.MP<=migr.oEMP AND migr.oPR>0 AND migr.revers=1 AND s.bGPS=1";
                VELVATEC.Common.DB.DALUtils.Inline.ExecuteNonQuery(_Transaction, sSql);
                // Supports not placed from an old range but already on a new route, with MP inside
                // its new range, keep their milepost and only get nPR set; the reversed case also
                // flips the roadside.
                sSql = "UPDATE s SET s.nPR=migr.nPR FROM #OldFW_SUPPORT s INNER JOIN #NewFW_Migr migr ON s.PRNo=migr.nPR WHERE s.MP>=migr.nBMP AND s.MP<=migr.nEMP AND migr.revers=0 AND s.bGPS=1 AND (s.nPR Is Null OR s.nPR=0)";
                VELVATEC.Common.DB.DALUtils.Inline.ExecuteNonQuery(_Transaction, sSql);
                sSql = "UPDATE s SET s.nPR=migr.nPR, s.RSside=RSside*(-1) FROM #OldFW_SUPPORT s INNER JOIN #NewFW_Migr migr ON s.PRNo=migr.nPR WHERE s.MP>=migr.nBMP AND s.MP<=migr.nEMP AND migr.revers=1 AND s.bGPS=1 AND (s.nPR Is Null OR s.nPR=0)";
                VELVATEC.Common.DB.DALUtils.Inline.ExecuteNonQuery(_Transaction, sSql);
                sSql = "UPDATE #OldFW_SUPPORT SET PRNo = nPR WHERE nPR>0 AND bGPS=1";
                VELVATEC.Common.DB.DALUtils.Inline.ExecuteNonQuery(_Transaction, sSql);
                // Supports placed on no route get PRNo 0, which MigrateSigns then deletes.
                sSql = "UPDATE #OldFW_SUPPORT SET PRNo = 0 WHERE (nPR Is Null OR nPR=0) AND bGPS=1";
                VELVATEC.Common.DB.DALUtils.Inline.ExecuteNonQuery(_Transaction, sSql);
                // Only GPS rows are written back; PtID and RefMiles go back as they were copied
                // in, since no step here changes them.
                sSql = "UPDATE newS SET newS.PRNo = oldS.PRNo, newS.PtID = oldS.PtID, newS.RSside=oldS.RSside, newS.MP = oldS.MP, newS.RefMiles = oldS.RefMiles FROM dbo.SIGN_Support newS INNER JOIN #OldFW_SUPPORT oldS ON newS.ID = oldS.ID WHERE oldS.bGPS=1";
                VELVATEC.Common.DB.DALUtils.Inline.ExecuteNonQuery(_Transaction, sSql);
            } catch (System.Exception innerException) {
                throw new VELVATEC.Roadsoft.Core.CoreException("An exception was thrown " + subStatus + ".", innerException);
            }
        }

        private void MigrateTrafficCounts() {
            string text = "Migrating Traffic Count Stations";
            try {
                // Same flag handling as for signs: reset to false, set true only after rows are
                // found.
                if (_LayerHasData.ContainsKey(DALRINOR.Roadsoft.Shared.PCL.RoadsoftModuleType.TrafficCount)) {
                    _LayerHasData[DALRINOR.Roadsoft.Shared.PCL.RoadsoftModuleType.TrafficCount] = false;
                } else {
                    _LayerHasData.Add(DALRINOR.Roadsoft.Shared.PCL.RoadsoftModuleType.TrafficCount, false);
                }
                if (!VELVATEC.Common.DB.CommonDBUtils.TableHasRows("dbo.TCOUNT_Station", _Transaction)) {
                    return;
                }
                _LayerHasData[DALRINOR.Roadsoft.Shared.PCL.RoadsoftModuleType.TrafficCount] = true;
                _StatusForm.SetStatus(text);
                // A station with a null or zero latitude or longitude is treated as not GPS.
                string sSql = "UPDATE dbo.TCOUNT_Station SET GPSLocation=0 WHERE ISNULL(Latitude,0)=0 OR ISNULL(Longitude,0)=0";
                VELVATEC.Common.DB.DALUtils.Inline.ExecuteNonQuery(_Transaction, sSql);
                MigrateTrafficCounts_ManuallyReferenced();
                MigrateTrafficCounts_GPSLocated();
                sSql = "UPDATE dbo.TCOUNT_Station SET FWSegID = 0";
                VELVATEC.Common.DB.DALUtils.Inline.ExecuteNonQuery(_Transaction, sSql);
                sSql = "UPDATE tc SET tc.FWSegID=fw.ID FROM dbo.TCOUNT_Station tc INNER JOIN #NewFW_FW_FWSegMst fw ON tc.PRNo=fw.PRNo WHERE tc.MP >= fw.BMP AND tc.MP <= fw.EMP";
                VELVATEC.Common.DB.DALUtils.Inline.ExecuteNonQuery(_Transaction, sSql);
                // Unlike signs, every station outside all segments is deleted, GPS-located or not.
                sSql = "DELETE FROM dbo.TCOUNT_Station WHERE FWSegID = 0";
                VELVATEC.Common.DB.DALUtils.Inline.ExecuteNonQuery(_Transaction, sSql);
                VELVATEC.Common.DB.DALUtils.Procs.ExecuteNonQuery(_Transaction, "dbo.UTIL_FixRefPtIDsTrafficCount");
                _StatusForm.SetStatusComplete(text);
            } catch (System.Exception innerException) {
                // Wraps any failure with the step name; the inner exception is kept.
                throw new VELVATEC.Roadsoft.Core.CoreException("An exception was thrown " + text + ".", innerException);
            }
        }
    }
}
