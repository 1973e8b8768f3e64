/*
 * Moves crash edit records and driveway records from old route numbers and mileposts onto the new
 * road network, using the mapping table #NewFW_Migr and the new segment table #NewFW_FW_FWSegMst
 * inside the shared _Transaction. Each pass copies rows into a temp holding table, rewrites the
 * route, reference point and milepost there through ordered SQL updates, and then writes them back
 * to the source table. Afterwards each row gets a segment ID by milepost range, and rows that land
 * on no segment are removed. MigrateDriveways runs the manually referenced pass before the GPS
 * pass, because the GPS pass appends to the #OldFW_Driveway table that the first pass creates.
 * Driveways that cannot be placed are copied into dbo.MIGR_DrivewaysNotMigrated, and any failure
 * is wrapped in a CoreException that names the step.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.WinForms;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Common;
using VELVATEC.Common.DB.DALUtils;
using VELVATEC.Common.DB.DataModificationObjects;
using VELVATEC.Common.DB.IdentityModificationObjects;
using VELVATEC.Common.DB.MySQL;
using VELVATEC.Common.Interfaces;
using VELVATEC.Roadsoft.Core;
//using VELVATEC.Roadsoft.Log;
//using VELVATEC.Roadsoft.Plugin;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Common.DB;
//using VELVATEC.Roadsoft.Utils;


namespace VELVATEC.Roadsoft.TalvaDor
{
	#region Renteno Pavement Cover Migration

	partial class Migration
	{
		#region Renteno Pavement Cover Migration

		/// <summary>
		/// Only crash edits with CrashYear 2016 or later are copied into the holding table. Older
		/// rows keep their old route and milepost and survive only if those still fall inside a new
		/// segment.
		/// </summary>
		private void MigrateCrashEdits()
		{
			const string SegmentType = "Migrating Crash Edits";
			try
			{
				// Returns quietly when the table is absent or empty, so no status line is shown
				// for this step.
				if (!CommonDBUtils.TableExists(_Transaction, @"CRASH_Edited"))
					return;
				if (!CommonDBUtils.TableHasRows("CRASH_Edited", _Transaction))
					return;

				_StatusForm.SetStatus(SegmentType);
				DropTempTable("#OldFW_CRASH_Edited");

				string sql = "CREATE TABLE #OldFW_CRASH_Edited" +
							" (ID Int, PRNo Int, PtID varchar(40) NULL, RefMiles Numeric(6,3)" +
							", MP Numeric(6,3), RoadEmp Numeric(6,3), RoadBmp Numeric(6,3)" +
							", bChanged bit, nPR Int, nPtID varchar(40), bRev bit)";
				DAL.Inline.ExecuteNonQuery(_Transaction, sql);

				// RefMiles starts at -999 to mark rows that have no offset yet, and bRev starts at
				// 0. PtID is left null so that the next query picks up every copied row.
				sql = "INSERT INTO #OldFW_CRASH_Edited ( ID, PRNo, MP, RefMiles, bRev) " +
						"SELECT ID, PRNo, MP, -999, 0 FROM CRASH_Edited WHERE CrashYear>=@MinCrashYear";
				DAL.Inline.ExecuteNonQuery(_Transaction, sql, "@MinCrashYear", 2016);

				// Ordering by route and milepost lets consecutive rows at the same spot share one
				// lookup; for example, three crashes on PR 12 at MP 0.450 cause a single
				// GetNearestIntersection call.
				sql = "SELECT * FROM #OldFW_CRASH_Edited WHERE PtID Is Null ORDER BY PRNo, MP";
				using (DataTable dt = DAL.Inline.GetDataTable(_Transaction, sql))
				{
					// With these start values the first row gets a lookup unless it has route 0 at
					// milepost -1, in which case its PtID is set to the empty string.
					int nPR = 0; double dMP = -1;
					string ptID = "";
					decimal disPt;
					foreach (DataRow row in dt.Rows)
					{
						if ((int)row["PRNo"] != nPR || double.Parse(row["MP"].ToString()) != dMP)
						{
							nPR = (int)row["PRNo"];
							dMP = double.Parse(row["MP"].ToString());
							// Only the point ID is used; the distance and the third out value are
							// discarded.
							GetNearestIntersection(nPR, dMP, out disPt, out ptID, out _);
						}
						row["PtID"] = ptID;
					}
					// The rows changed above are written back to the temp table through this
					// UpdateCommand, keyed by ID and run in the same transaction.
					using (SqlDataAdapter sda = new SqlDataAdapter())
					{
						sda.UpdateCommand = (SqlCommand)_Transaction.CreateCommand();
						sda.UpdateCommand.CommandText = @"UPDATE #OldFW_CRASH_Edited SET PtID=@PtID WHERE ID=@ID";
						sda.UpdateCommand.Parameters.Add("@PtID", SqlDbType.VarChar, 40).SourceColumn = "PtID";
						sda.UpdateCommand.Parameters.Add("@ID", SqlDbType.Int).SourceColumn = "ID";
						sda.Update(dt);
					}
				}


				// The offset is measured from the old begin milepost of the mapping piece whose
				// begin point is the crash's nearest intersection; for example, MP 2.300 with oBMP
				// 2.000 gives 0.300.
				sql = "UPDATE c SET c.RefMiles=c.MP-migr.oBMP" +
					" FROM #OldFW_CRASH_Edited c" +
					" INNER JOIN #NewFW_Migr migr ON c.PRNo=migr.oPR AND c.PtID=migr.oBPT";
				DAL.Inline.ExecuteNonQuery(_Transaction, sql);

				// Rows still at -999 are measured from the old end point instead, which gives a
				// negative or zero offset; for example, MP 2.300 with oEMP 2.500 gives -0.200.
				// Rows that match neither point keep -999.
				sql = "UPDATE c SET c.RefMiles=c.MP-migr.oEMP" +
					" FROM #OldFW_CRASH_Edited c" +
					" INNER JOIN #NewFW_Migr migr ON c.PRNo=migr.oPR AND c.PtID=migr.oEPT" +
					" WHERE RefMiles=-999";
				DAL.Inline.ExecuteNonQuery(_Transaction, sql);


				// These four passes set the new route only where the old route changes and the new
				// route is nonzero. Nonnegative offsets are matched through the begin point and
				// negative offsets through the end point.
				sql = "UPDATE c SET c.nPR=migr.nPR" +
					" FROM #OldFW_CRASH_Edited c" +
					" INNER JOIN #NewFW_Migr migr ON c.PRNo=migr.oPR AND c.PtID=migr.oBPT" +
					" WHERE c.RefMiles>=0 AND migr.oPR<>migr.nPR AND migr.revers=0 AND migr.nPR<>0";
				DAL.Inline.ExecuteNonQuery(_Transaction, sql);

				sql = "UPDATE c SET c.nPR=migr.nPR" +
					" FROM #OldFW_CRASH_Edited c" +
					" INNER JOIN #NewFW_Migr migr ON c.PRNo=migr.oPR AND c.PtID=migr.oEPT" +
					" WHERE c.RefMiles<0 AND migr.oPR<>migr.nPR AND migr.revers=0 AND migr.nPR<>0";
				DAL.Inline.ExecuteNonQuery(_Transaction, sql);


				sql = "UPDATE c SET c.nPR=migr.nPR" +
					" FROM #OldFW_CRASH_Edited c" +
					" INNER JOIN #NewFW_Migr migr ON c.PRNo=migr.oPR AND c.PtID=migr.oBPT" +
					" WHERE c.RefMiles>=0 AND migr.oPR<>migr.nPR AND migr.revers=1 AND migr.nPR<>0";
				DAL.Inline.ExecuteNonQuery(_Transaction, sql);

				sql = "UPDATE c SET c.nPR=migr.nPR" +
					" FROM #OldFW_CRASH_Edited c" +
					" INNER JOIN #NewFW_Migr migr ON c.PRNo=migr.oPR AND c.PtID=migr.oEPT" +
					" WHERE c.RefMiles<0 AND migr.oPR<>migr.nPR AND migr.revers=1 AND migr.nPR<>0";
				DAL.Inline.ExecuteNonQuery(_Transaction, sql);

				// Rows whose route did not change, or that matched no mapping row, keep nPR null
				// and so keep their PRNo.
				sql = "UPDATE #OldFW_CRASH_Edited SET PRNo = [nPR] WHERE [nPR] Is Not Null";
				DAL.Inline.ExecuteNonQuery(_Transaction, sql);


				// On a reversed piece, a positive offset from the begin becomes a negative offset
				// from the new end; for example, 0.300 becomes -0.300. bRev records that the row
				// was flipped.
				sql = "UPDATE c SET c.RefMiles=0-c.RefMiles, bRev=1" +
					" FROM #OldFW_CRASH_Edited c" +
					" INNER JOIN #NewFW_Migr migr ON c.PRNo=migr.oPR AND c.PtID=migr.nEPT" +
					" WHERE c.RefMiles>0 AND migr.revers=1";
				DAL.Inline.ExecuteNonQuery(_Transaction, sql);

				// The bRev=0 test keeps rows flipped by the previous step from flipping back; for
				// example, -0.200 becomes 0.200.
				sql = "UPDATE c SET c.RefMiles=ABS(c.RefMiles)" +
					" FROM #OldFW_CRASH_Edited c" +
					" INNER JOIN #NewFW_Migr migr ON c.PRNo=migr.oPR AND c.PtID=migr.nBPT" +
					" WHERE c.RefMiles<0 AND migr.revers=1 and bRev=0";
				DAL.Inline.ExecuteNonQuery(_Transaction, sql);

				// A nonnegative offset is added to the new begin milepost; for example, NBMP 5.000
				// plus 0.300 gives 5.300. A zero offset also matches the next query, which runs
				// second and so sets the final value.
				sql = "UPDATE c SET c.MP=NBMP + [refmiles] FROM #OldFW_CRASH_Edited c" +
					" INNER JOIN #NewFW_Migr migr ON c.PtID=migr.nBPT AND c.PRNo=migr.nPR WHERE c.RefMiles >= 0";
				DAL.Inline.ExecuteNonQuery(_Transaction, sql);

				// A negative offset is added to the new end milepost; for example, NEMP 6.000 plus
				// -0.200 gives 5.800.
				sql = "UPDATE c SET c.MP=NEMP + [refmiles] FROM #OldFW_CRASH_Edited c" +
					" INNER JOIN #NewFW_Migr migr ON c.PtID=migr.nEPT AND c.PRNo=migr.nPR WHERE c.RefMiles <= 0";
				DAL.Inline.ExecuteNonQuery(_Transaction, sql);

				//update source
				sql = "UPDATE c SET c.PRno=oc.PRNo, c.MP=oc.MP FROM CRASH_Edited c INNER JOIN #OldFW_CRASH_Edited oc ON c.ID=oc.ID";
				DAL.Inline.ExecuteNonQuery(_Transaction, sql);

				// Every FWSegID is reset first, so the delete below removes each row that no new
				// segment range contains, the rows that were not migrated included.
				sql = "UPDATE CRASH_Edited SET FWSegID=0";
				DAL.Inline.ExecuteNonQuery(_Transaction, sql);

				// The milepost range test includes both ends of a segment.
				sql = "UPDATE c SET c.FWSegID=fw.ID FROM CRASH_Edited c" +
					" INNER JOIN #NewFW_FW_FWSegMst fw ON c.PRNo=fw.PRNo" +
					" WHERE c.MP >= fw.BMP AND c.MP <= fw.EMP";
				DAL.Inline.ExecuteNonQuery(_Transaction, sql);

				sql = "DELETE FROM CRASH_Edited WHERE FWSegID=0";
				DAL.Inline.ExecuteNonQuery(_Transaction, sql);
				_StatusForm.SetStatusComplete(SegmentType);
			}
			catch (Exception ex)
			{
				// Wraps any failure in a CoreException that names the step and keeps the original
				// exception as the inner exception.
				throw new CoreException("An exception was thrown " + SegmentType + ".", ex);
			}

		}

		/// <summary>
		/// Records in _LayerHasData whether the driveway layer has rows. It then migrates manual
		/// and GPS driveways in that order, reassigns segments, and removes the driveways that
		/// could not be placed.
		/// </summary>
		private void MigrateDriveways()
		{
			const string sLayer = "Migrating Driveways";
			try
			{
				//set default value to false
				if (_LayerHasData.ContainsKey(RoadsoftModuleType.Driveway))
					_LayerHasData[RoadsoftModuleType.Driveway] = false;
				else
					_LayerHasData.Add(RoadsoftModuleType.Driveway, false);


				// The layer flag was already set to false above, so an empty table leaves it false
				// and skips the rest.
				if (!CommonDBUtils.TableHasRows("dbo.Driveway", _Transaction)) //no rows
					return;

				_LayerHasData[RoadsoftModuleType.Driveway] = true;
				_StatusForm.SetStatus(sLayer);

				// Driveways missing either coordinate are treated as manually referenced, so the
				// manual pass picks them up.
				string sql = "UPDATE dbo.Driveway SET bGPS=0 WHERE Lat IS NULL OR [Long] IS NULL";
				DAL.Inline.ExecuteNonQuery(_Transaction, sql);
				// Order matters: the manual pass creates #OldFW_Driveway and empties it when it
				// ends, and the GPS pass then inserts into it.
				MigrateDriveways_ManuallyReferenced();
				MigrateDriveways_GPSLocated();
				sql = "UPDATE dbo.Driveway SET FWSegID = 0";
				DAL.Inline.ExecuteNonQuery(_Transaction, sql);
				sql = "UPDATE d SET d.FWSegID=fw.ID FROM dbo.Driveway d INNER JOIN #NewFW_FW_FWSegMst fw" +
					" ON d.PRNo=fw.PRNo AND d.MP >= fw.BMP AND d.MP <= fw.EMP";
				DAL.Inline.ExecuteNonQuery(_Transaction, sql);
				// Only non-GPS rows are deleted for having no segment. GPS rows that could not be
				// placed have PRNo 0 and are removed by the next delete, after the GPS pass has
				// copied them to the unmigrated table.
				sql = "DELETE FROM dbo.Driveway WHERE FWSegID = 0 AND bGPS=0 ";
				DAL.Inline.ExecuteNonQuery(_Transaction, sql);
				sql = "DELETE FROM dbo.Driveway WHERE PRNo = 0 ";
				DAL.Inline.ExecuteNonQuery(_Transaction, sql);
				_StatusForm.SetStatusComplete(sLayer);

			}
			catch (Exception ex)
			{
				throw new CoreException("An exception was thrown " + sLayer + ".", ex);
			}

		}

		/// <summary>
		/// Moves driveways that are placed by a reference point and an offset. Rows that end up on
		/// no new segment are copied to dbo.MIGR_DrivewaysNotMigrated and then deleted from
		/// dbo.Driveway.
		/// </summary>
		private void MigrateDriveways_ManuallyReferenced()
		{
			const string type = "Manually Referenced Driveways";
			_StatusForm.SetSubStatus(type);

			try
			{
				//create holding table
				DropTempTable("#OldFW_Driveway");

				string sql = "CREATE TABLE #OldFW_Driveway (ID Int, PRNo Int, PtID varchar(40), RefMiles Numeric(6,3)" +
					", MP Numeric(6,3), FWSegID Int, RoadEmp Numeric(6,3), RoadBmp Numeric(6,3), bChanged bit, nPR Int" +
					", nPtID varchar(40), bGPS bit, RSside SmallInt, bRev bit, oldMP decimal(6,3))";
				DAL.Inline.ExecuteNonQuery(_Transaction, sql);

				sql = "INSERT INTO #OldFW_Driveway ( ID, PRNo, PtID, RefMiles, MP, bGPS, RSside, bRev ) " +
					"SELECT Driveway.ID, Driveway.PRNo, Driveway.PtID, Driveway.RefMiles, Driveway.MP, Driveway.bGPS, Driveway.RSside, 0 " +
					"FROM dbo.Driveway WHERE bGPS=0";
				DAL.Inline.ExecuteNonQuery(_Transaction, sql);

				// Unlike the crash pass, these updates change the reference point together with
				// the route. On reversed pieces the old begin point maps to the new end point and
				// the old end point maps to the new begin point, and the later updates flip the
				// offset to match.
				sql = "UPDATE oldD SET oldD.nPR=migr.nPR, oldD.PtID=migr.nBPT FROM #OldFW_Driveway oldD" +
					" INNER JOIN #NewFW_Migr migr ON oldD.PRNo=migr.oPR AND oldD.PtID=migr.oBPT" +
					" WHERE oldD.RefMiles>=0 AND migr.oPR<>migr.nPR AND migr.revers=0 AND migr.nPR<>0";
				DAL.Inline.ExecuteNonQuery(_Transaction, sql);

				sql = "UPDATE oldD SET oldD.nPR=migr.nPR, oldD.PtID=migr.nEPT FROM #OldFW_Driveway oldD" +
					" INNER JOIN #NewFW_Migr migr ON oldD.PRNo=migr.oPR AND oldD.PtID=migr.oEPT" +
					" WHERE oldD.RefMiles<0 AND migr.oPR<>migr.nPR AND migr.revers=0 AND migr.nPR<>0";
				DAL.Inline.ExecuteNonQuery(_Transaction, sql);

				sql = "UPDATE oldD SET oldD.nPR=migr.nPR, oldD.PtID=migr.nEPT FROM #OldFW_Driveway oldD" +
					" INNER JOIN #NewFW_Migr migr ON oldD.PRNo=migr.oPR AND oldD.PtID=migr.oBPT" +
					" WHERE oldD.RefMiles>=0 AND migr.oPR<>migr.nPR AND migr.revers=1 AND migr.nPR<>0";
				DAL.Inline.ExecuteNonQuery(_Transaction, sql);

				sql = "UPDATE oldD SET oldD.nPR=migr.nPR, oldD.PtID=migr.nBPT FROM #OldFW_Driveway oldD" +
					" INNER JOIN #NewFW_Migr migr ON oldD.PRNo=migr.oPR AND oldD.PtID=migr.oEPT" +
					" WHERE oldD.RefMiles<0 AND migr.oPR<>migr.nPR AND migr.revers=1 AND migr.nPR<>0";
				DAL.Inline.ExecuteNonQuery(_Transaction, sql);

				sql = "UPDATE #OldFW_Driveway SET PRNo = [nPR] WHERE [nPR] IS NOT NULL";
				DAL.Inline.ExecuteNonQuery(_Transaction, sql);

				// These joins use nPR because PRNo now holds the new route. Flipping a row also
				// negates RSside, so the driveway stays on the same physical side of the road.
				sql = "UPDATE oldD SET oldD.RefMiles=0-refmiles, oldD.RSside=RSSide*(-1), bRev=1 FROM #OldFW_Driveway oldD" +
					" INNER JOIN #NewFW_Migr migr ON oldD.PRNo=migr.nPR AND oldD.PtID=migr.nEPT" +
					" WHERE oldD.RefMiles>0 AND migr.revers=1";
				DAL.Inline.ExecuteNonQuery(_Transaction, sql);

				// The bRev=0 test excludes rows flipped by the previous update, so each row flips
				// only once.
				sql = "UPDATE oldD SET oldD.RefMiles=ABS(refmiles)" +
					", oldD.RSside=RSSide*(-1), bRev=1" +
					" FROM #OldFW_Driveway oldD" +
					" INNER JOIN #NewFW_Migr migr ON oldD.PRNo=migr.nPR AND oldD.PtID=migr.nBPT" +
					" WHERE oldD.RefMiles<0 AND migr.revers=1 and bRev=0";
				DAL.Inline.ExecuteNonQuery(_Transaction, sql);

				// The new milepost is the new begin milepost plus a nonnegative offset, or the new
				// end milepost plus a nonpositive offset.
				sql = "UPDATE oldD SET oldD.MP = NBMP + [refmiles] FROM #OldFW_Driveway oldD" +
					" INNER JOIN #NewFW_Migr migr ON (oldD.PtID = migr.nBPT) AND (oldD.PRNo = migr.nPR)" +
					" WHERE oldD.RefMiles >= 0";
				DAL.Inline.ExecuteNonQuery(_Transaction, sql);

				sql = "Update oldD SET oldD.MP = NEMP + [refmiles] FROM #OldFW_Driveway oldD" +
					" INNER JOIN #NewFW_Migr migr ON (oldD.PtID = migr.nEPT) AND (oldD.PRNo = migr.nPR)" +
					" WHERE oldD.RefMiles <= 0";
				DAL.Inline.ExecuteNonQuery(_Transaction, sql);

				// A milepost past the route's maximum is clamped to that maximum, and RefMiles is
				// recomputed from the reference intersection's milepost. For example, MaxMP 3.000
				// with the intersection at 2.800 gives MP 3.000 and RefMiles 0.200. The prior
				// milepost is kept in oldMP.
				sql = "UPDATE oldD SET oldD.oldMP=oldD.MP, oldD.refmiles = mm.MaxMP - Int.MP, oldD.MP = mm.MaxMP, bChanged = 1 FROM #OldFW_Driveway oldD" +
					" INNER JOIN #NewFW_FWMinMaxMP mm ON (oldD.PRno = mm.PRNo)" +
					" INNER JOIN #NewFW_FW_Intersection Int ON oldD.PtID = Int.PtID AND oldD.PRNo = Int.PRNo" +
					" WHERE oldD.MP > mm.MaxMP ";
				DAL.Inline.ExecuteNonQuery(_Transaction, sql);

				// The same clamp is applied at the low end of the route, using the route's minimum
				// milepost.
				sql = "UPDATE oldD SET oldD.oldMP=oldD.MP, oldD.refmiles = mm.MinMP - Int.MP, oldD.MP = mm.MinMP, bChanged = 1 FROM #OldFW_Driveway oldD" +
					" INNER JOIN #NewFW_FWMinMaxMP mm ON (oldD.PRNo = mm.PRNo)" +
					" INNER JOIN #NewFW_FW_Intersection Int ON oldD.PtID = Int.PtID AND oldD.PRNo = Int.PRNo" +
					" WHERE oldD.MP < mm.MinMP";
				DAL.Inline.ExecuteNonQuery(_Transaction, sql);

				sql = "UPDATE Driveway SET Driveway.FWSegID = 0";
				DAL.Inline.ExecuteNonQuery(_Transaction, sql);

				// The range test includes both ends of a segment; rows that match no segment keep
				// FWSegID null.
				sql = "UPDATE oldD SET oldD.FWSegID=fw.ID FROM #OldFW_Driveway oldD" +
					" INNER JOIN #NewFW_FW_FWSegMst fw ON oldD.PRNo=fw.PRNo AND oldD.MP >= fw.BMP AND oldD.MP <= fw.EMP";
				DAL.Inline.ExecuteNonQuery(_Transaction, sql);

				// Only driveways placed on a segment are written back; the others keep their old
				// values until the delete below.
				sql = "UPDATE d SET d.PRNo=oldD.PRNo, d.PtID=oldD.PtID, d.RSside=oldD.RSside, d.MP=oldD.MP, d.RefMiles=oldD.RefMiles, d.FWSegID=oldD.FWSegID" +
					" FROM dbo.Driveway d INNER JOIN #OldFW_Driveway oldD ON d.ID=oldD.ID WHERE oldD.FWsegID <> 0";
				DAL.Inline.ExecuteNonQuery(_Transaction, sql);

				sql = "SELECT count(d.ID) FROM dbo.Driveway d INNER JOIN #OldFW_Driveway oldD ON d.ID = oldD.ID WHERE oldD.FWsegID=0";
				object scalar = DAL.Inline.GetScalar(_Transaction, sql, new object[0]);
				// A null count is treated as zero.
				if (Convert.ToInt32((scalar ?? 0)) > 0)
				{
					//create unmigrated table if necessary
					if (!_UnmigratedTableList.Contains("dbo.MIGR_DrivewaysNotMigrated"))
					{
						_UnmigratedTableList.Add("dbo.MIGR_DrivewaysNotMigrated");
						// SELECT INTO with ID=-1 creates an empty table that has the driveway
						// columns plus two varchar(255) name columns. The name in
						// _UnmigratedTableList stops the GPS pass from creating it again.
						sql = "SELECT *, CAST('' AS varchar(255)) AS RoadName, CAST('' AS varchar(255)) AS SortName" +
							" INTO dbo.MIGR_DrivewaysNotMigrated FROM dbo.Driveway WHERE ID=-1\r\n" +
							"UNION ALL SELECT *, CAST('' AS varchar(255)) AS RoadName, CAST('' AS varchar(255)) AS SortName" +
							" FROM dbo.Driveway WHERE ID=-1;";
						DAL.Inline.ExecuteNonQuery(_Transaction, sql);
					}

					sql = "INSERT INTO dbo.MIGR_DrivewaysNotMigrated SELECT d.*, '' AS RoadName, '' as SortName \r\n" +
						"FROM dbo.Driveway d INNER JOIN #OldFW_Driveway oldD ON d.ID = oldD.ID \r\n" +
						"WHERE oldD.FWsegID=0";
					DAL.Inline.ExecuteNonQuery(_Transaction, sql);

					// Fills the road names for every row in the table whose route has an alias,
					// the rows inserted earlier included.
					sql = "UPDATE nmigr set nmigr.RoadName = a.FullName, nmigr.SortName = a.Name \r\n" +
						"FROM dbo.MIGR_DrivewaysNotMigrated nmigr INNER JOIN dbo.ROAD_AliasPR a ON nmigr.PRNo=a.PRNo";
					DAL.Inline.ExecuteNonQuery(_Transaction, sql);
				}

				// Unplaced driveways are deleted only after they have been copied to the
				// unmigrated table.
				sql = "DELETE d FROM dbo.Driveway d INNER JOIN #OldFW_Driveway oldD ON d.ID=oldD.ID WHERE oldD.FWsegID=0";
				DAL.Inline.ExecuteNonQuery(_Transaction, sql);
				// Rows are cleared but the table is kept, because the GPS pass reuses it.
				sql = "DELETE FROM #OldFW_Driveway";
				DAL.Inline.ExecuteNonQuery(_Transaction, sql);
			}
			catch (Exception ex)
			{
				throw new CoreException("An exception was thrown " + type + ".", ex);
			}
		}

		/// <summary>
		/// Moves driveways that have GPS coordinates by milepost range rather than by reference
		/// point. Rows that fall in no range get PRNo 0 and are set aside for MigrateDriveways to
		/// delete.
		/// </summary>
		private void MigrateDriveways_GPSLocated()
		{
			const string type = "GPS Located Driveways";
			_StatusForm.SetSubStatus(type);

			try
			{

				// bRev and nPR stay null here, so the route tests below can tell which rows have
				// not been placed yet.
				string sql = "INSERT INTO #OldFW_Driveway ( ID, PRNo, PtID, RefMiles, MP, bGPS, RSside ) " +
					"SELECT ID, PRNo, PtID, RefMiles, MP, bGPS, RSside FROM dbo.Driveway WHERE bGPS=1";
				DAL.Inline.ExecuteNonQuery(_Transaction, sql);

				// A GPS driveway found within an old route range keeps its distance from the begin
				// of that range on its new route piece. For example, NBMP 1.000 and 0.200 give MP 1.200.
				sql = "UPDATE oldD SET oldD.nPR=migr.nPR, oldD.MP=migr.NBMP + (oldD.MP - migr.oBMP) FROM #OldFW_Driveway oldD" +
					" INNER JOIN #NewFW_Migr migr ON oldD.PRNo=migr.oPR" +
					" WHERE oldD.MP>=migr.oBMP AND oldD.MP<=migr.oEMP AND migr.revers=0";
				DAL.Inline.ExecuteNonQuery(_Transaction, sql);

				// On reversed pieces the distance is measured back from the new end, and the side
				// of the road flips as well.
				sql = "UPDATE oldD SET oldD.nPR=migr.nPR, oldD.RSside=RSside*(-1), oldD.MP=migr.NEMP - (oldD.MP - migr.oBMP) FROM #OldFW_Driveway oldD" +
					" INNER JOIN #NewFW_Migr migr ON oldD.PRNo=migr.oPR" +
					" WHERE oldD.MP>=migr.oBMP AND oldD.MP<=migr.oEMP AND migr.revers=1";
				DAL.Inline.ExecuteNonQuery(_Transaction, sql);

				// Rows that fall in no old range but whose route already equals a new route in the
				// mapping, and whose milepost lies within its new range, count as placed. The
				// reversed case also flips the side of the road.
				sql = "UPDATE s SET s.nPR=migr.nPR" +
					" FROM #OldFW_Driveway s" +
					" INNER JOIN #NewFW_Migr migr ON s.PRNo=migr.nPR" +
					" WHERE s.MP>=migr.nBMP AND s.MP<=migr.nEMP AND migr.revers=0" +
					" AND s.bGPS=1 AND (s.nPR Is Null OR s.nPR=0)";
				DAL.Inline.ExecuteNonQuery(_Transaction, sql);

				sql = "UPDATE s SET s.nPR=migr.nPR, s.RSside=RSside*(-1) FROM #OldFW_Driveway s" +
					" INNER JOIN #NewFW_Migr migr ON s.PRNo=migr.nPR" +
					" WHERE s.MP>=migr.nBMP AND s.MP<=migr.nEMP AND migr.revers=1" +
					" AND s.bGPS=1 AND (s.nPR Is Null OR s.nPR=0)";
				DAL.Inline.ExecuteNonQuery(_Transaction, sql);

				sql = "UPDATE #OldFW_Driveway SET PRNo = nPR WHERE nPR>0 AND bGPS=1";
				DAL.Inline.ExecuteNonQuery(_Transaction, sql);

				// Route 0 marks a GPS driveway that could not be placed; MigrateDriveways deletes
				// these rows after they are copied below.
				sql = "UPDATE #OldFW_Driveway SET PRNo = 0 WHERE (nPR Is Null OR nPR=0) AND bGPS=1";
				DAL.Inline.ExecuteNonQuery(_Transaction, sql);


				// Counts the unplaced GPS driveways. If there are any, they are copied to
				// dbo.MIGR_DrivewaysNotMigrated, which is created here only if the manual pass did
				// not already create it.
				sql = "SELECT count(d.ID) FROM dbo.Driveway d INNER JOIN #OldFW_Driveway oldD ON d.ID = oldD.ID WHERE oldD.PRNo = 0";
				object scalar = DAL.Inline.GetScalar(_Transaction, sql, new object[0]);
				if (Convert.ToInt32((scalar ?? 0)) > 0)
				{
					//create unmigrated table if necessary
					if (!_UnmigratedTableList.Contains("dbo.MIGR_DrivewaysNotMigrated"))
					{
						_UnmigratedTableList.Add("dbo.MIGR_DrivewaysNotMigrated");
						sql = "SELECT *, CAST('' AS varchar(255)) AS RoadName, CAST('' AS varchar(255)) AS SortName" +
							" INTO dbo.MIGR_DrivewaysNotMigrated FROM dbo.Driveway WHERE ID=-1\r\n" +
							" UNION ALL SELECT *, CAST('' AS varchar(255)) AS RoadName, CAST('' AS varchar(255)) AS SortName" +
							" FROM dbo.Driveway WHERE ID=-1;";
						DAL.Inline.ExecuteNonQuery(_Transaction, sql);
					}

					sql = "INSERT INTO dbo.MIGR_DrivewaysNotMigrated SELECT d.*, '' AS RoadName, '' as SortName" +
						" FROM dbo.Driveway d INNER JOIN #OldFW_Driveway oldD ON d.ID = oldD.ID WHERE oldD.PRNo = 0";
					DAL.Inline.ExecuteNonQuery(_Transaction, sql);

					sql = "UPDATE nmigr set nmigr.RoadName = a.FullName, nmigr.SortName = a.Name" +
						" FROM dbo.MIGR_DrivewaysNotMigrated nmigr INNER JOIN dbo.ROAD_AliasPR a ON nmigr.PRNo=a.PRNo";
					DAL.Inline.ExecuteNonQuery(_Transaction, sql);
				}

				//update source
				sql = "UPDATE d SET d.PRNo=oldD.PRNo, d.PtID=oldD.PtID, d.RSside=oldD.RSside, d.MP=oldD.MP, d.RefMiles=oldD.RefMiles" +
					" FROM dbo.Driveway d INNER JOIN #OldFW_Driveway oldD ON d.ID=oldD.ID";
				DAL.Inline.ExecuteNonQuery(_Transaction, sql);

			}
			catch (Exception ex)
			{
				// Wraps any failure in a CoreException that names this pass.
				throw new CoreException("An exception was thrown " + type + ".", ex);
			}

		}

        #endregion Renteno Pavement Cover Migration


    }
	#endregion
}
