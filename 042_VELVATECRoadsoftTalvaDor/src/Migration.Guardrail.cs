/*
 * Moves guardrail records in dbo.GRAIL onto a new road reference network, with every statement run
 * on the shared _Transaction. It first clears GPS status on rows missing any coordinate. Next it
 * snaps reference and departure points that are not endpoints of their segment to the nearer
 * endpoint, and moves points that sit on disallowed intersection types to a neighbouring
 * intersection. For non-GPS rows it then maps each old route/point/offset to a new one through
 * #NewFW_Migr, rejects ends outside the new route's milepost range, writes the results back and
 * swaps line sides for reversed routes. Rows that cannot be mapped are copied to
 * dbo.MIGR_GrailsNotMigrated and deleted from GRAIL, both before and after
 * MigrateGuardrails_GPSLocated runs.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using DALRINOR.Common.WinForms;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.Core;

namespace VELVATEC.Roadsoft.TalvaDor {
	internal partial class Migration {

		/// <summary>
		/// Expects the session temp tables #NewFW_Migr, #NewFW_FWMinMaxMP and
		/// #NewFW_FW_Intersection to exist already on the transaction's connection. Any failure is
		/// rethrown as a CoreException whose message includes the status text.
		/// </summary>
		private void MigrateGuardrails() {
			string statusMessage = "Migrating Guardrails";

			try {

				// The flag is reset to false before the row check, so an empty GRAIL table leaves
				// the layer reported as having no data, even when an earlier run set it to true.
				if (_LayerHasData.ContainsKey(RoadsoftModuleType.Guardrail)) {
					_LayerHasData[RoadsoftModuleType.Guardrail] = false;
				}
				else {
					_LayerHasData.Add(RoadsoftModuleType.Guardrail, false);
				}

				// Returning here skips the status update as well as all migration steps.
				if (!CommonDBUtils.TableHasRows("dbo.GRAIL", _Transaction)) return;
				_LayerHasData[RoadsoftModuleType.Guardrail] = true;
				_StatusForm.SetStatus(statusMessage);

				//1.) Mark Guardrails with NULL Lat or Long values as not located by GPS
				string q = "UPDATE dbo.GRAIL SET bGPS=0 WHERE AppLat IS NULL OR [AppLong] IS NULL OR DepLat IS NULL OR [DepLong] IS NULL";
				// Rows with bGPS=0 are the only ones that step 4 remaps by milepost. A single
				// missing coordinate is enough to exclude a row from GPS handling.
				DAL.Inline.ExecuteNonQuery(_Transaction, q);

				//2.) Replace RefPtIDs and DepPtIDs that aren't an end point of their FWSeg with the closest end point
				q =
@"CREATE TABLE #badGrailPtIDs (ID INT NOT NULL PRIMARY KEY, PRNo INT, PtID varchar(40), MP decimal(6,3), FWSegID int, Bmp decimal(6,3), 
	Emp decimal(6,3), Bpt varchar(40), Ept varchar(40), ClosestPtID varchar(40))

INSERT INTO #badGrailPtIDs (ID, PRNo, PtID, MP)
select DISTINCT g.ID, g.RefPRNo, g.RefPtID, g.RefEndMP 
FROM dbo.GRAIL g INNER JOIN dbo.FW_FWSegMst f ON g.RefPRNo=f.PRNo
WHERE g.RefEndMP BETWEEN f.Bmp AND f.Emp AND g.RefPtID NOT IN (f.BPT, f.EPT)

UPDATE t SET t.FWSegID=f.ID, t.Bmp=f.Bmp, t.Emp=f.Emp, t.Bpt=f.BPT, t.Ept=f.EPT 
FROM #badGrailPtIDs t INNER JOIN dbo.FW_FWSegMst f ON t.PRNo=f.PRNo
WHERE t.MP BETWEEN f.Bmp AND f.Emp

UPDATE #badGrailPtIDs SET ClosestPtID=Bpt WHERE (MP-Bmp)<(Emp-MP)
UPDATE #badGrailPtIDs SET ClosestPtID=Ept WHERE ClosestPtID IS NULL

UPDATE g SET RefPtID=t.ClosestPtID
FROM #badGrailPtIDs t INNER JOIN dbo.GRAIL g ON t.ID=g.ID;

TRUNCATE TABLE #badGrailPtIDs;

INSERT INTO #badGrailPtIDs (ID, PRNo, PtID, MP)
select DISTINCT g.ID, g.DepPRNo, g.DepPtID, g.DepEndMP 
FROM dbo.GRAIL g INNER JOIN dbo.FW_FWSegMst f ON g.DepPRNo=f.PRNo
WHERE g.DepEndMP BETWEEN f.Bmp AND f.Emp AND g.DepPtID NOT IN (f.BPT, f.EPT)

UPDATE t SET t.FWSegID=f.ID, t.Bmp=f.Bmp, t.Emp=f.Emp, t.Bpt=f.BPT, t.Ept=f.EPT 
FROM #badGrailPtIDs t INNER JOIN dbo.FW_FWSegMst f ON t.PRNo=f.PRNo
WHERE t.MP BETWEEN f.Bmp AND f.Emp

UPDATE #badGrailPtIDs SET ClosestPtID=Bpt WHERE (MP-Bmp)<(Emp-MP)
UPDATE #badGrailPtIDs SET ClosestPtID=Ept WHERE ClosestPtID IS NULL

UPDATE g SET DepPtID=t.ClosestPtID
FROM #badGrailPtIDs t INNER JOIN dbo.GRAIL g ON t.ID=g.ID

DROP TABLE #badGrailPtIDs";
				// For each end whose milepost lies inside a segment of its route but whose point
				// is neither segment endpoint, the batch picks the nearer endpoint. Example: Bmp
				// 1.000, Emp 2.000, MP 1.400 gives 0.400 < 0.600, so Bpt is chosen. At MP 1.500
				// the distances tie, the first update does not fire and Ept is chosen. The temp
				// table is truncated between the Ref and Dep passes and dropped at the end, and
				// the batch has a 120-second timeout.
				DAL.Inline.ExecuteNonQuery(_Transaction, q, 120);

				//3.) Move RefPtIDs and DepPtIDs on intersections of other point types to a neighboring intersection
				q =
@"SELECT DISTINCT g.ID, g.RefPRNo AS PRNo, g.RefEndMP AS MP, g.RefPtID, i.mp AS BadPtMp
FROM dbo.GRAIL g INNER JOIN dbo.FW_Intersection i ON g.RefPRNo=i.PRNo AND g.RefPtID=i.PtID
WHERE i.ptType NOT IN (1,9) AND i.MP>0
ORDER BY g.RefPRNo, g.RefEndMP";

				// Selects reference points that are intersections whose ptType is outside 1 and 9
				// and whose MP is above 0, and gives each row the bad point's milepost as BadPtMp.
				foreach (DataRow dr in DAL.Inline.GetDataTable(_Transaction, q, 60).Rows) {
					int ID = Convert.ToInt32(dr["ID"]);
					int PRNo = Convert.ToInt32(dr["PRNo"]);
					double MP = Convert.ToDouble(dr["MP"]);
					double BadPtMp = Convert.ToDouble(dr["BadPtMp"]);

					string nextIntersection = string.Empty;
					// When the guardrail end lies before the bad point, the search runs forward
					// from the end's milepost. Otherwise it runs backward. Example: MP 2.100 and
					// BadPtMp 2.300 call GetNextIntersection(PRNo, 2.100).
					if (MP < BadPtMp) {
						nextIntersection = GetNextIntersection(PRNo, MP);
					}
					else {
						nextIntersection = GetPreviousIntersection(PRNo, MP);
					}

					// Each row gets its own parameterized update, so each replacement point comes
					// from the lookup made for that row.
					DAL.Inline.ExecuteNonQuery(_Transaction, "UPDATE dbo.GRAIL SET RefPtID=@ptID WHERE ID=@ID", "@ptID", nextIntersection, "@ID", ID);
				}

				q =
@"SELECT DISTINCT g.ID, g.DepPRNo AS PRNo, g.DepEndMP AS MP, g.DepPtID, i.mp AS BadPtMp
FROM dbo.GRAIL g INNER JOIN dbo.FW_Intersection i ON g.DepPRNo=i.PRNo AND g.DepPtID=i.PtID
WHERE i.ptType NOT IN (1,9) AND i.MP>0
ORDER BY g.DepPRNo, g.DepEndMP";

				// Repeats the same relocation for departure points, using DepPRNo and DepEndMP.
				foreach (DataRow dr in DAL.Inline.GetDataTable(_Transaction, q, 60).Rows) {
					int ID = Convert.ToInt32(dr["ID"]);
					int PRNo = Convert.ToInt32(dr["PRNo"]);
					double MP = Convert.ToDouble(dr["MP"]);
					double BadPtMp = Convert.ToDouble(dr["BadPtMp"]);

					string nextIntersection = string.Empty;
					if (MP < BadPtMp) {
						nextIntersection = GetNextIntersection(PRNo, MP);
					}
					else {
						nextIntersection = GetPreviousIntersection(PRNo, MP);
					}

					DAL.Inline.ExecuteNonQuery(_Transaction, "UPDATE dbo.GRAIL SET DepPtID=@ptID WHERE ID=@ID", "@ptID", nextIntersection, "@ID", ID);
				}

				//4.) Calculate new reference points and mileposts from the NewFW migration tables

				DropTempTable("#NewFW_Grails");

				// Staging table for the remap. RefMiles and DepRefMiles hold the signed offset
				// from the old point. baRev and bdRev default to 0 and are set to 1 when the
				// mapping reverses route direction.
				q =
@"CREATE TABLE #NewFW_Grails (ID int NOT NULL, OldRefPRNo int NOT NULL, NewRefPRNo int, 
                     OldRefPtID varchar(40) NOT NULL, NewRefPtID varchar(40), OldRefEndMp decimal(6, 3) NOT NULL, RefMiles decimal(6,3), NewRefEndMp decimal(6, 3) NULL, NewRefMiles decimal(6,3), 
                     OldDepPRNo int, NewDepPRNo int, OldDepPtID varchar(40) NOT NULL, NewDepPtID varchar(40), OldDepEndMp decimal(6, 3) NOT NULL, DepRefMiles decimal(6,3), NewDepEndMp decimal(6, 3), NewDepRefMiles decimal(6,3), baRev bit NOT NULL DEFAULT(0), bdRev bit NOT NULL DEFAULT(0))";

				DAL.Inline.ExecuteNonQuery(_Transaction, q);

				q =
@"INSERT INTO #NewFW_Grails ( ID, OldRefPRNo, OldRefPtID, OldRefEndMP, OldDepPRNo, OldDepEndMP, OldDepPtID) 
                     SELECT ID, RefPRNo, RefPtID, RefEndMP, DepPRNo, DepEndMP, ISNULL(DepPtID,0) FROM dbo.GRAIL WHERE bGPS=0";

				// Only non-GPS rows are staged. ISNULL on DepPtID keeps a null departure point
				// from breaking the NOT NULL column.
				DAL.Inline.ExecuteNonQuery(_Transaction, q);
				q =
@"UPDATE g set g.RefMiles=g.OldRefEndMp-f.MP
                     FROM #NewFW_Grails g INNER JOIN dbo.FW_Intersection f on g.OldRefPRNo=f.PRNo AND g.OldRefPtID=f.PtID";

				// The offset is the end's milepost minus the reference intersection's milepost, so
				// it is negative when the end lies before the point. Example: end 3.250 with point
				// at 3.000 gives 0.250.
				DAL.Inline.ExecuteNonQuery(_Transaction, q);
				q =
@"UPDATE g set g.DepRefMiles=g.OldDepEndMp-f.MP
                     FROM #NewFW_Grails g INNER JOIN dbo.FW_Intersection f on g.OldDepPRNo=f.PRNo AND g.OldDepPtID=f.PtID";
				DAL.Inline.ExecuteNonQuery(_Transaction, q);

				q =
@"UPDATE g SET g.NewRefPRNo=migr.nPR, g.NewRefPtID=migr.nBPT
                     FROM #NewFW_Grails g INNER JOIN #NewFW_Migr migr ON g.OldRefPRNo=migr.oPR AND g.OldRefPtID=migr.oBPT 
                     WHERE g.RefMiles>=0 AND migr.revers=0 AND migr.nPR<>0;
                     UPDATE g SET g.NewDepPRNo=migr.nPR, g.NewDepPtID=migr.nBPT 
                     FROM #NewFW_Grails g INNER JOIN #NewFW_Migr migr ON g.OldDepPRNo=migr.oPR AND g.OldDepPtID=migr.oBPT 
                     WHERE g.DepRefMiles>=0 AND migr.revers=0 AND migr.nPR<>0";
				// For same-direction mappings, a non-negative offset from the old begin point is
				// carried to the new begin point on the new route. nPR<>0 skips mapping rows that
				// have no new route.
				DAL.Inline.ExecuteNonQuery(_Transaction, q);
				q =
@"UPDATE g SET g.NewRefPRNo=migr.nPR, g.NewRefPtID=migr.nEPT
                     FROM #NewFW_Grails g INNER JOIN #NewFW_Migr migr ON g.OldRefPRNo=migr.oPR AND g.OldRefPtID=migr.oEPT 
                     WHERE g.RefMiles<=0 AND migr.revers=0 AND migr.nPR<>0 AND g.NewRefPRNo IS NULL;
                     UPDATE g SET g.NewDepPRNo=migr.nPR, g.NewDepPtID=migr.nEPT
                     FROM #NewFW_Grails g INNER JOIN #NewFW_Migr migr ON g.OldDepPRNo=migr.oPR AND g.OldDepPtID=migr.oEPT 
                     WHERE g.DepRefMiles<=0 AND migr.revers=0 AND migr.nPR<>0 AND g.NewDepPRNo IS NULL";
				// A non-positive offset from the old end point maps to the new end point. The IS
				// NULL test keeps a zero offset already matched by the previous step from being
				// overwritten.
				DAL.Inline.ExecuteNonQuery(_Transaction, q);
				q =
@"UPDATE g SET g.NewRefPRNo=migr.nPR, g.NewRefPtID=migr.nEPT, g.baRev=1, g.NewRefMiles=0-g.RefMiles
                     FROM #NewFW_Grails g INNER JOIN #NewFW_Migr migr ON g.OldRefPRNo=migr.oPR AND g.OldRefPtID=migr.oBPT 
                     WHERE g.RefMiles>=0 AND migr.revers=1 AND migr.nPR<>0;
                     UPDATE g SET g.NewDepPRNo=migr.nPR, g.NewDepPtID=migr.nEPT, g.bdRev=1, g.NewDepRefMiles=0-g.DepRefMiles 
                     FROM #NewFW_Grails g INNER JOIN #NewFW_Migr migr ON g.OldDepPRNo=migr.oPR AND g.OldDepPtID=migr.oBPT 
                     WHERE g.DepRefMiles>=0 AND migr.revers=1 AND migr.nPR<>0";
				// On reversed routes the old begin point becomes the new end point, and the offset
				// is negated so it points back along the new direction. Example: 0.250 becomes
				// -0.250.
				DAL.Inline.ExecuteNonQuery(_Transaction, q);
				q =
@"UPDATE g SET g.NewRefPRNo=migr.nPR, g.NewRefPtID=migr.nBPT, g.baRev=1, g.NewRefMiles=Abs(g.RefMiles) 
                     FROM #NewFW_Grails g INNER JOIN #NewFW_Migr migr ON g.OldRefPRNo=migr.oPR AND g.OldRefPtID=migr.oEPT 
                     WHERE g.RefMiles<=0 AND migr.revers=1 AND migr.nPR<>0 AND g.NewRefPRNo IS NULL;
                     UPDATE g SET g.NewDepPRNo=migr.nPR, g.NewDepPtID=migr.nBPT, g.bdRev=1, g.NewDepRefMiles=Abs(g.DepRefMiles)
                     FROM #NewFW_Grails g INNER JOIN #NewFW_Migr migr ON g.OldDepPRNo=migr.oPR AND g.OldDepPtID=migr.oEPT 
                     WHERE g.DepRefMiles<=0 AND migr.revers=1 AND migr.nPR<>0 AND g.NewDepPRNo IS NULL";
				// On reversed routes the old end point becomes the new begin point. Abs turns a
				// negative offset such as -0.400 into 0.400.
				DAL.Inline.ExecuteNonQuery(_Transaction, q);
				// Same-direction rows keep their offsets unchanged. The reversed rows already had
				// their new offsets set above.
				DAL.Inline.ExecuteNonQuery(_Transaction,
					@"UPDATE #NewFW_Grails SET NewRefMiles=RefMiles FROM #NewFW_Grails g WHERE g.baRev=0;
                                                            UPDATE #NewFW_Grails SET NewDepRefMiles=DepRefMiles FROM #NewFW_Grails g WHERE g.bdRev=0");
				q =
@"UPDATE g SET g.NewRefEndMp=migr.NBMP + g.NewRefMiles 
                     FROM #NewFW_Grails g INNER JOIN #NewFW_Migr migr ON g.NewRefPtID = migr.nBPT AND g.NewRefPRNo = migr.nPR 
                     WHERE g.NewRefMiles >= 0;
                     UPDATE g SET g.NewRefEndMp=migr.NEMP + g.NewRefMiles 
                     FROM #NewFW_Grails g INNER JOIN #NewFW_Migr migr ON g.NewRefPtID = migr.nEPT AND g.NewRefPRNo = migr.nPR 
                     WHERE g.NewRefMiles <= 0";

				// The new milepost is the segment's begin milepost plus a non-negative offset, or
				// its end milepost plus a non-positive one. Example: NBMP 5.000 + 0.250 = 5.250,
				// and NEMP 8.000 + -0.250 = 7.750.
				DAL.Inline.ExecuteNonQuery(_Transaction, q);
				q =
@"UPDATE g SET g.NewDepEndMp=migr.NBMP + g.NewDepRefMiles 
                     FROM #NewFW_Grails g INNER JOIN #NewFW_Migr migr ON g.NewDepPtID = migr.nBPT AND g.NewDepPRNo = migr.nPR 
                     WHERE g.NewDepRefMiles >= 0;
                     UPDATE g SET g.NewDepEndMp=migr.NEMP + g.NewDepRefMiles 
                     FROM #NewFW_Grails g INNER JOIN #NewFW_Migr migr ON g.NewDepPtID = migr.nEPT AND g.NewDepPRNo = migr.nPR 
                     WHERE g.NewDepRefMiles <= 0";
				// Applies the same milepost calculation to the departure end.
				DAL.Inline.ExecuteNonQuery(_Transaction, q);

				q =
@"UPDATE g SET g.NewRefPRNo=0 
                     FROM #NewFW_Grails g INNER JOIN #NewFW_FWMinMaxMP mm ON (g.NewRefPRNo = mm.PRNo) 
                        INNER JOIN #NewFW_FW_Intersection ints ON g.NewRefPtID = ints.PtID AND g.NewRefPRNo = ints.PRNo 
                     WHERE g.NewRefEndMp > mm.MaxMP;
                     UPDATE g SET g.NewDepPRNo=0 
                     FROM #NewFW_Grails g INNER JOIN #NewFW_FWMinMaxMP mm ON (g.NewDepPRNo = mm.PRNo) 
                        INNER JOIN #NewFW_FW_Intersection ints ON g.NewDepPtID = ints.PtID AND g.NewDepPRNo = ints.PRNo 
                     WHERE g.NewDepEndMp > mm.MaxMP";
				// A new route number of 0 marks an end as not migrated. Here that is applied when
				// the computed milepost exceeds the route's MaxMP, but only for ends whose new
				// point appears in #NewFW_FW_Intersection.
				DAL.Inline.ExecuteNonQuery(_Transaction, q);
				q =
@"UPDATE g SET g.NewRefPRNo=0
                     FROM #NewFW_Grails g INNER JOIN #NewFW_FWMinMaxMP mm ON (g.NewRefPRNo = mm.PRNo) 
                     INNER JOIN #NewFW_FW_Intersection ints ON g.NewRefPtID = ints.PtID AND g.NewRefPRNo = ints.PRNo 
                     WHERE g.NewRefEndMp < mm.MinMP;
                     UPDATE g SET g.NewDepPRNo=0
                     FROM #NewFW_Grails g INNER JOIN #NewFW_FWMinMaxMP mm ON (g.NewDepPRNo = mm.PRNo) 
                     INNER JOIN #NewFW_FW_Intersection ints ON g.NewDepPtID = ints.PtID AND g.NewDepPRNo = ints.PRNo 
                     WHERE g.NewDepEndMp < mm.MinMP";
				// Applies the same rejection when the computed milepost falls below the route's
				// MinMP.
				DAL.Inline.ExecuteNonQuery(_Transaction, q);
				q =
@"UPDATE g SET g.NewRefPRNo=0, g.NewDepPRNo=0
                     FROM #NewFW_Grails g 
                     WHERE g.NewRefPtID Is Null or g.NewDepPtID Is Null ";
				// If either end has no new point, both ends are zeroed, so a guardrail is only
				// written back when both ends mapped.
				DAL.Inline.ExecuteNonQuery(_Transaction, q);
				q =
@"UPDATE g SET g.RefPtID=oldG.NewRefPtID, g.RefPRNo=oldG.NewRefPRNo, g.RefEndMP=oldG.NewRefEndMp, 
                     g.FWSegID=0, g.DepPRNo=oldG.NewDepPRNo, g.DepEndMP=oldG.NewDepEndMp, g.DepPtID=oldG.NewDepPtID
                     FROM dbo.GRAIL g INNER JOIN #NewFW_Grails oldG ON g.ID=oldG.ID
                     WHERE oldg.NewRefPRNo>0 AND oldg.NewDepPRNo>0 ";
				// Only rows with both new route numbers above 0 are rewritten. FWSegID is set to 0
				// on those rows.
				DAL.Inline.ExecuteNonQuery(_Transaction, q);
				q =
@"UPDATE g SET g.GrailLine=3
                     FROM dbo.GRAIL g INNER JOIN #NewFW_Grails oldG ON g.ID=oldG.ID
                     WHERE oldg.NewRefPRNo>0 AND oldg.NewDepPRNo>0 AND oldg.baRev=1 AND g.GrailLine=1";
				DAL.Inline.ExecuteNonQuery(_Transaction, q);
				q =
@"UPDATE g SET g.GrailLine=1
                     FROM dbo.GRAIL g INNER JOIN #NewFW_Grails oldG ON g.ID=oldG.ID
                     WHERE oldg.NewRefPRNo>0 AND oldg.NewDepPRNo>0 AND oldg.baRev=1 AND g.GrailLine=2";
				DAL.Inline.ExecuteNonQuery(_Transaction, q);
				q =
@"UPDATE g SET g.GrailLine=2
                     FROM dbo.GRAIL g 
                     WHERE g.GrailLine=3 ";
				// This final step converts every row in GRAIL with GrailLine 3, not only the
				// staged ones.
				DAL.Inline.ExecuteNonQuery(_Transaction, q);

				//migr_Grails_Not_Migrated
				q =
@"SELECT count(ID) FROM #NewFW_Grails 
                     WHERE ISNULL(NewRefPRNo,0)=0 OR ISNULL(NewDepPRNo,0)=0";
				// A null scalar is treated as a count of zero.
				object commandResult = DAL.Inline.GetScalar(_Transaction, q);

				if (Convert.ToInt32(commandResult==null ? 0 : commandResult) > 0) {
					// The list ensures the holding table is created only once per run through this
					// code path. SELECT INTO with ID=-1 copies GRAIL's column layout and adds
					// empty varchar(255) RoadName and SortName columns without copying any rows.
					if (!_UnmigratedTableList.Contains("dbo.MIGR_GrailsNotMigrated")) {
						_UnmigratedTableList.Add("dbo.MIGR_GrailsNotMigrated");
						q =
@"SELECT ISNULL(ID,0) AS ID, CalcLength, UserID, UserLength, Purpose, TopRailHt, Clearance, PostSpace, LatOffset, DateBuilt, SideOfSt,
                        AppEndtype, DepEndType, bAppFlare, bDepFlare, sDesc, Memo, GrailLine, RefPtID, RefPRNo, RefEndMP, FWSegID, AppLat, AppLong, DepLat, DepLong, DepPRNo, DepEndMP,
                        bGPS, LDCid, LengthUnit, DateInventoried, LateralOffset, OffsetUnit, RailHeight, HeightUnit, HasReflectors, ReflectorCount, DepPtID, GuardrailType, CAST('' AS varchar(255)) AS RoadName, CAST('' AS varchar(255)) AS SortName
                        INTO dbo.MIGR_GrailsNotMigrated FROM dbo.GRAIL WHERE ID=-1";
						DAL.Inline.ExecuteNonQuery(_Transaction, q, 600);
					}

					q =
@"INSERT INTO dbo.MIGR_GrailsNotMigrated
                        SELECT g.ID, g.CalcLength, g.UserID, g.UserLength, g.Purpose, g.TopRailHt, g.Clearance, g.PostSpace, g.LatOffset, g.DateBuilt, g.SideOfSt,
                        g.AppEndtype, g.DepEndType, g.bAppFlare, g.bDepFlare, g.sDesc, g.Memo, g.GrailLine, g.RefPtID, g.RefPRNo, g.RefEndMP, g.FWSegID, g.AppLat, g.AppLong, g.DepLat, g.DepLong, g.DepPRNo, g.DepEndMP,
                        g.bGPS, g.LDCid, g.LengthUnit, g.DateInventoried, g.LateralOffset, g.OffsetUnit, g.RailHeight, g.HeightUnit, g.HasReflectors, g.ReflectorCount, g.DepPtID, g.GuardrailType, '' AS RoadName, '' as SortName
                        FROM dbo.GRAIL g INNER JOIN #NewFW_Grails t ON g.ID=t.ID
                        WHERE ISNULL(t.NewRefPRNo,0)=0 OR ISNULL(t.NewDepPRNo,0)=0";
					// Rows are copied out before the delete below, so the unmigrated data survives
					// in the holding table.
					DAL.Inline.ExecuteNonQuery(_Transaction, q, 600);
					q =
@"UPDATE nMigr set nMigr.RoadName=a.FullName, nMigr.SortName=a.Name 
                        FROM dbo.MIGR_GrailsNotMigrated nMigr INNER JOIN dbo.ROAD_AliasPR a ON nMigr.RefPRNo=a.PRNo INNER JOIN #NewFW_Grails t ON nMigr.ID=t.ID
                        WHERE ISNULL(t.NewRefPRNo,0)=0 OR ISNULL(t.NewDepPRNo,0)=0";
					// Fills road names from ROAD_AliasPR using the old RefPRNo still stored on the
					// copied row.
					DAL.Inline.ExecuteNonQuery(_Transaction, q, 600);
					q =
@"DELETE g FROM dbo.GRAIL g INNER JOIN #NewFW_Grails t on g.ID=t.ID WHERE ISNULL(t.NewRefPRNo,0)=0 OR ISNULL(t.NewDepPRNo,0)=0";
					// Removes the unmigrated guardrails from GRAIL. This must happen after the
					// copy and the name lookup, because both of them join on these rows.
					DAL.Inline.ExecuteNonQuery(_Transaction, q, 600);
				}

				// GPS-located rows are migrated separately. The unmigrated check below then runs
				// again over #NewFW_Grails.
				MigrateGuardrails_GPSLocated();

				//migr_Grails_Not_Migrated
				q =
@"SELECT count(ID) FROM #NewFW_Grails 
                     WHERE ISNULL(NewRefPRNo,0)=0 OR ISNULL(NewDepPRNo,0)=0";
				// Rows deleted in the first pass no longer join with dbo.GRAIL, so the insert
				// below copies only rows still present in GRAIL.
				commandResult = DAL.Inline.GetScalar(_Transaction, q);

				if (Convert.ToInt32(commandResult==null ? 0 : commandResult) > 0) {
					if (!_UnmigratedTableList.Contains("dbo.MIGR_GrailsNotMigrated")) {
						_UnmigratedTableList.Add("dbo.MIGR_GrailsNotMigrated");
						q =
@"SELECT ISNULL(ID,0) AS ID, CalcLength, UserID, UserLength, Purpose, TopRailHt, Clearance, PostSpace, LatOffset, DateBuilt, SideOfSt,
                        AppEndtype, DepEndType, bAppFlare, bDepFlare, sDesc, Memo, GrailLine, RefPtID, RefPRNo, RefEndMP, FWSegID, AppLat, AppLong, DepLat, DepLong, DepPRNo, DepEndMP,
                        bGPS, LDCid, LengthUnit, DateInventoried, LateralOffset, OffsetUnit, RailHeight, HeightUnit, HasReflectors, ReflectorCount, DepPtID, GuardrailType, CAST('' AS varchar(255)) AS RoadName, CAST('' AS varchar(255)) AS SortName
                        INTO dbo.MIGR_GrailsNotMigrated FROM dbo.GRAIL WHERE ID=-1";
						DAL.Inline.ExecuteNonQuery(_Transaction, q, 600);
					}

					q =
@"INSERT INTO dbo.MIGR_GrailsNotMigrated
                        SELECT g.ID, g.CalcLength, g.UserID, g.UserLength, g.Purpose, g.TopRailHt, g.Clearance, g.PostSpace, g.LatOffset, g.DateBuilt, g.SideOfSt,
                        g.AppEndtype, g.DepEndType, g.bAppFlare, g.bDepFlare, g.sDesc, g.Memo, g.GrailLine, g.RefPtID, g.RefPRNo, g.RefEndMP, g.FWSegID, g.AppLat, g.AppLong, g.DepLat, g.DepLong, g.DepPRNo, g.DepEndMP,
                        g.bGPS, g.LDCid, g.LengthUnit, g.DateInventoried, g.LateralOffset, g.OffsetUnit, g.RailHeight, g.HeightUnit, g.HasReflectors, g.ReflectorCount, g.DepPtID, g.GuardrailType, '' AS RoadName, '' as SortName
                        FROM dbo.GRAIL g INNER JOIN #NewFW_Grails t ON g.ID=t.ID
                        WHERE ISNULL(t.NewRefPRNo,0)=0 OR ISNULL(t.NewDepPRNo,0)=0";
					DAL.Inline.ExecuteNonQuery(_Transaction, q, 600);
					q =
@"UPDATE nMigr set nMigr.RoadName=a.FullName, nMigr.SortName=a.Name 
                        FROM dbo.MIGR_GrailsNotMigrated nMigr INNER JOIN dbo.ROAD_AliasPR a ON nMigr.RefPRNo=a.PRNo INNER JOIN #NewFW_Grails t ON nMigr.ID=t.ID
                        WHERE ISNULL(t.NewRefPRNo,0)=0 OR ISNULL(t.NewDepPRNo,0)=0";
					DAL.Inline.ExecuteNonQuery(_Transaction, q, 600);
					q =
@"DELETE g FROM dbo.GRAIL g INNER JOIN #NewFW_Grails t on g.ID=t.ID WHERE ISNULL(t.NewRefPRNo,0)=0 OR ISNULL(t.NewDepPRNo,0)=0";
					DAL.Inline.ExecuteNonQuery(_Transaction, q, 600);
				}
				// Runs only when every step has succeeded. An empty GRAIL table returns earlier
				// and never marks the status complete.
				_StatusForm.SetStatusComplete(statusMessage);
			}
			catch (Exception ex) {
				// The original exception is kept as the inner exception, and the message names the
				// step that was running.
				throw new CoreException("An exception was thrown " + statusMessage + ".", ex);
			}
		}
	}
}
