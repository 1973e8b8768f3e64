/*
 * Moves JALLETEC curve elements and crash records from old route numbers and mileposts to new
 * ones, inside the shared _Transaction and reporting through _StatusForm. Both methods read the
 * #NewFW_Migr temp table, whose rows map an old route range (opr, obmp–oemp, obpt/oept) to a new
 * one (npr, nbmp–nemp, nbpt/nept) and set revers when the direction flips. The curve method splits
 * curves at route breaks in memory, writes the pieces back, then interpolates mileposts and
 * matches segments in #NewFW_FW_FWSegMst. The crash method pins each crash to a segment end point,
 * carries that offset onto the new route, and writes PRNo and MP back by UD10. Failures in either
 * method are rethrown as CoreException with the SQL that was running.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.WinForms;
using VELVATEC.Common.DB;
using VELVATEC.Common.DB.DALUtils;
using VELVATEC.Roadsoft.Core;

namespace VELVATEC.Roadsoft.TalvaDor
{
	#region JALLETEC Migration
	internal partial class Migration
	{
		#region Private Methods
		/// <summary>
		/// Splits JALLETEC curve rows wherever an old route divides into subroutes, then remaps each
		/// piece to new route numbers, mileposts and segments. It runs inside _Transaction and
		/// reads #NewFW_Migr and #NewFW_FW_FWSegMst, so both temp tables must already exist on that
		/// connection.
		/// </summary>
		private void MigrateJALLETECCurves()
		{
			string sActivity = "Migrating JALLETEC Curves";
			// lastSQL is reassigned before each statement, so the CoreException in the catch names
			// the statement in progress; for a failure in DA.Update it holds the insert SQL.
			string lastSQL = string.Empty;
			_StatusForm.SetStatus(sActivity);

			try
			{
				DropTempTable("#OldFW_JalletecCurves");

				// The o-prefixed columns hold the old route and mileposts and the n-prefixed ones
				// the migrated values. The -1 defaults mark a value not yet mapped, which later
				// steps test with > 0 and < 1.
				lastSQL = "CREATE TABLE #OldFW_JalletecCurves (oID int NOT NULL, oPRNo int NOT NULL DEFAULT(-1), oBmp numeric(6, 3) DEFAULT(-1), oEmp numeric(6, 3) DEFAULT(-1), \r\n" +
					"   nBPRNO int DEFAULT(-1), nBFWSeg int DEFAULT(-1), nBmp numeric(6, 3) DEFAULT(-1), nEmp Numeric(6, 3) DEFAULT(-1), nEPRNO int DEFAULT(-1), \r\n" +
					"   nEFWSeg int DEFAULT(-1), BPT varchar(40) DEFAULT('-1'), EPT varchar(40) DEFAULT('-1'), bNew bit DEFAULT(0), CurveID int, CS int, CSDir int, CSBmp int, CSEmp int, PRSplit varchar(5), AlignFeatureType tinyint,\r\n" +
					"   AlignFeatureTypeDescription varchar(50), Radius decimal(8,2), Degree decimal(4,2), CalcLength int, Length int, MaxSuperElev decimal(5,1), SpiralTrans char(1), DeflectionAngle decimal(4,1),\r\n" +
					"   DeflectionDirection varchar(1))";
				DAL.Inline.ExecuteNonQuery(_Transaction, lastSQL, null);

				// Every existing curve element starts with bNew = 0. Pieces created by the split
				// loop get bNew = 1, and the final insert and update statements choose rows by
				// this flag.
				lastSQL = "INSERT INTO #OldFW_JalletecCurves (oid, oPRNo, obmp, oemp, bNew, CurveID, CS, CSDir, CSBmp, CSEmp, PRSplit, AlignFeatureType, AlignFeatureTypeDescription,\r\n" +
					"   Radius, Degree, CalcLength, Length, MaxSuperElev, SpiralTrans, DeflectionAngle, DeflectionDirection) \r\n" +
					"SELECT ID, PRNo, BMP, EMP, 0, CurveID, CS, CSDir, CSBmp, CSEmp, PRSplit, AlignFeatureType, AlignFeatureTypeDescription,\r\n" +
					"   Radius, Degree, CalcLength, Length, MaxSuperElev, SpiralTrans, DeflectionAngle, DeflectionDirection FROM dbo.JALLETECCurveElements";
				DAL.Inline.ExecuteNonQuery(_Transaction, lastSQL, null);

				// split Curves into subroutes
				DropTempTable("#OldFW_SplitJalletecCurves");

				// A split point is a #NewFW_Migr row where exactly one of obpt and oept is null.
				// Its milepost is obmp when the begin point is missing and oemp when the end point
				// is missing.
				lastSQL = "SELECT opr, CASE WHEN obpt is null THEN obmp ELSE oemp END as mp INTO #OldFW_SplitJalletecCurves FROM #NewFW_Migr WHERE (obpt is null AND oept is not null) OR (oept is null AND obpt is not null)";
				DAL.Inline.ExecuteNonQuery(_Transaction, lastSQL, null);
				// New split rows take IDs above the current maximum so they do not clash with
				// existing JALLETECCurveElements IDs. With an empty table, MAX gives NULL, which is
				// read as the default 0.
				int curveID = DAL.Inline.GetScalar(_Transaction, "SELECT MAX(ID) FROM dbo.JALLETECCurveElements").ToValueOrDefault<int>();
				// bUpdates is set for every split row, whether or not a curve spans it, so the
				// adapter runs whenever any split point exists.
				bool bUpdates = false;

				// Sorting by route and then milepost lets a piece cut at one milepost be cut again
				// at a later milepost on the same route.
				lastSQL = "SELECT DISTINCT oPR, MP FROM #OldFW_SplitJalletecCurves ORDER BY oPR, MP";
				using(DataTable splits = DAL.Inline.GetDataTable(_Transaction, lastSQL, null))
				{
					lastSQL = "SELECT oID, oPRNo, obmp, oemp, bNew, CurveID, CS, CSDir, CSBmp, CSEmp, PRSplit, AlignFeatureType, AlignFeatureTypeDescription,\r\n" +
						"   Radius, Degree, CalcLength, Length, MaxSuperElev, SpiralTrans, DeflectionAngle, DeflectionDirection FROM #OldFW_JalletecCurves ORDER BY oPRNo, oBMP";
					// Rows are split in this in-memory copy and then written back to
					// #OldFW_JalletecCurves through the adapter below.
					using(DataTable tempJALLETECCurve = DAL.Inline.GetDataTable(_Transaction, lastSQL, null))
					{
						int dpCount = 0;
						int rowCount = splits.Rows.Count;
						int p = 0;

						foreach(DataRow split in splits.Rows)
						{
							p++;
							// oPR and MP are unboxed directly, so a NULL in either column would
							// throw InvalidCastException.
							int pr = (int)split["oPR"];
							decimal mp = (decimal)split["MP"];

							// Only curves that strictly span mp are split, so a curve that starts
							// or ends exactly at mp is left alone. Select also sees rows added
							// earlier in this loop. For example, a curve 1.0–2.0 with split points
							// 1.2 and 1.5 becomes 1.0–1.2, then 1.2–1.5 and 1.5–2.0.
							foreach(DataRow curve in tempJALLETECCurve.Select(string.Format(CultureInfo.InvariantCulture, "oPRNo={0} AND oBMP<{1} AND oEMP>{1}", pr, mp)))
							{
								DataRow newCurve = tempJALLETECCurve.NewRow();

								//Insert new curve id
								curveID++;
								newCurve["oid"] = curveID;
								//Insert PR
								newCurve["oPRNo"] = pr;
								//Insert current mp, old emp, new Record is True
								newCurve["oBmp"] = mp;
								// The piece runs from mp to the old end and copies every attribute
								// unchanged, so all pieces carry the whole curve's CurveID,
								// Radius, Length and the rest.
								newCurve["oEmp"] = curve["oEmp"];
								newCurve["bNew"] = 1;
								newCurve["CurveID"] = curve["CurveID"];
								newCurve["CS"] = curve["CS"];
								newCurve["CSDir"] = curve["CSDir"];
								newCurve["CSBmp"] = curve["CSBmp"];
								newCurve["CSEmp"] = curve["CSEmp"];
								newCurve["PRSplit"] = curve["PRSplit"];
								newCurve["AlignFeatureType"] = curve["AlignFeatureType"];
								newCurve["AlignFeatureTypeDescription"] = curve["AlignFeatureTypeDescription"];
								newCurve["Radius"] = curve["Radius"];
								newCurve["Degree"] = curve["Degree"];
								newCurve["CalcLength"] = curve["CalcLength"];
								newCurve["Length"] = curve["Length"];
								newCurve["MaxSuperElev"] = curve["MaxSuperElev"];
								newCurve["SpiralTrans"] = curve["SpiralTrans"];
								newCurve["DeflectionAngle"] = curve["DeflectionAngle"];
								newCurve["DeflectionDirection"] = curve["DeflectionDirection"];

								// After the new piece is added, the original row keeps its start
								// and is cut short to end at mp.
								tempJALLETECCurve.Rows.Add(newCurve);
								//Update old curve
								curve["OEMP"] = mp;

								//Update progress bar
								int progress = (p * 100) / rowCount;
								// Progress follows the split index p rather than the curve count,
								// and it is only reported when a curve is actually split. For
								// example, with 8 split rows, p = 3 gives 37.
								if(progress != dpCount)
								{
									dpCount = progress;
									_StatusForm.UpdateProgress(dpCount);
								}
							}

							bUpdates = true;
						}

						if(bUpdates == true)
						{
							using(var DA = new SqlDataAdapter())
							{
								// @mp takes the row's new, shortened oEMP. The condition oBMP<@mp
								// AND oEMP>@mp therefore matches only the temp-table row that
								// still holds the old, longer end.
								DA.UpdateCommand = (SqlCommand)_Transaction.CreateCommand();
								DA.UpdateCommand.CommandText = "UPDATE #OldFW_JalletecCurves SET oEMP=@mp WHERE OID=@ID AND oPRNo=@pr AND oBMP<@mp and oEMP>@mp";
								DA.UpdateCommand.Parameters.Add("@mp", SqlDbType.Decimal).SourceColumn = "oEMP";
								DA.UpdateCommand.Parameters.Add("@ID", SqlDbType.Int).SourceColumn = "oid";
								DA.UpdateCommand.Parameters.Add("@pr", SqlDbType.Int).SourceColumn = "oPRNo";

								// Each piece made in the loop is inserted with bNew fixed at 1 in
								// the SQL, whatever the row holds.
								DA.InsertCommand = (SqlCommand)_Transaction.CreateCommand();

								lastSQL = "INSERT INTO #OldFW_JalletecCurves (oid, oPRNo, obmp, oemp, bNew, CurveID, CS, CSDir, CSBmp, CSEmp, PRSplit, AlignFeatureType, AlignFeatureTypeDescription,\r\n" +
									"   Radius, Degree, CalcLength, Length, MaxSuperElev, SpiralTrans, DeflectionAngle, DeflectionDirection)  \r\n" +
									"SELECT @oid, @prno, @bmp, @emp, 1, @CurveID, @CS, @CSDir, @CSBmp, @CSEmp, @PRSplit, @AlignFeatureType, @AlignFeatureTypeDescription,\r\n" +
									"   @Radius, @Degree, @CalcLength, @Length, @MaxSuperElev, @SpiralTrans, @DeflectionAngle, @DeflectionDirection";
								DA.InsertCommand.CommandText = lastSQL;

								DA.InsertCommand.Parameters.Add("@oid", SqlDbType.Int).SourceColumn = "oid";
								DA.InsertCommand.Parameters.Add("@prno", SqlDbType.Int).SourceColumn = "oPRNo";
								DA.InsertCommand.Parameters.Add("@bmp", SqlDbType.Decimal).SourceColumn = "oBmp";
								DA.InsertCommand.Parameters.Add("@emp", SqlDbType.Decimal).SourceColumn = "oEmp";
								DA.InsertCommand.Parameters.Add("@CurveID", SqlDbType.Int).SourceColumn = "CurveID";
								DA.InsertCommand.Parameters.Add("@CS", SqlDbType.Int).SourceColumn = "CS";
								DA.InsertCommand.Parameters.Add("@CSDir", SqlDbType.Int).SourceColumn = "CSDir";
								DA.InsertCommand.Parameters.Add("@CSBmp", SqlDbType.Int).SourceColumn = "CSBmp";
								DA.InsertCommand.Parameters.Add("@CSEmp", SqlDbType.Int).SourceColumn = "CSEmp";
								DA.InsertCommand.Parameters.Add("@PRSplit", SqlDbType.VarChar).SourceColumn = "PRSplit";
								DA.InsertCommand.Parameters.Add("@AlignFeatureType", SqlDbType.TinyInt).SourceColumn = "AlignFeatureType";
								DA.InsertCommand.Parameters.Add("@AlignFeatureTypeDescription", SqlDbType.VarChar).SourceColumn = "AlignFeatureTypeDescription";
								DA.InsertCommand.Parameters.Add("@Radius", SqlDbType.Decimal).SourceColumn = "Radius";
								DA.InsertCommand.Parameters.Add("@Degree", SqlDbType.Decimal).SourceColumn = "Degree";
								DA.InsertCommand.Parameters.Add("@CalcLength", SqlDbType.Int).SourceColumn = "CalcLength";
								DA.InsertCommand.Parameters.Add("@Length", SqlDbType.Int).SourceColumn = "Length";
								DA.InsertCommand.Parameters.Add("@MaxSuperElev", SqlDbType.Decimal).SourceColumn = "MaxSuperElev";
								DA.InsertCommand.Parameters.Add("@SpiralTrans", SqlDbType.Char).SourceColumn = "SpiralTrans";
								DA.InsertCommand.Parameters.Add("@DeflectionAngle", SqlDbType.Decimal).SourceColumn = "DeflectionAngle";
								DA.InsertCommand.Parameters.Add("@DeflectionDirection", SqlDbType.VarChar).SourceColumn = "DeflectionDirection";
								DA.InsertCommand.Transaction = _Transaction;

								// Rows added in the loop go through InsertCommand and shortened
								// rows through UpdateCommand. No row is removed, so no
								// DeleteCommand is set.
								DA.Update(tempJALLETECCurve);
								_StatusForm.UpdateProgress(0);
							}
						}
					}
				}
				// migrate JALLETEC curves
				lastSQL = "update #OldFW_JalletecCurves set nbprno = m.npr, nbmp = cast(m.nbmp + ((t.obmp - m.obmp) / (m.oemp - m.obmp)) * (m.nemp - m.nbmp) as numeric (6,3)) FROM #OldFW_JalletecCurves t INNER JOIN " +
					" #NewFW_Migr m ON t.oPRNo = m.opr AND t.obmp >= m.obmp AND t.obmp < m.oemp WHERE  m.revers <> 1;\r\n" +
					"   update #OldFW_JalletecCurves set neprno = m2.npr, nemp = cast(m2.nbmp + ((t.oemp - m2.obmp) / (m2.oemp - m2.obmp)) * (m2.nemp - m2.nbmp) as numeric (6,3)) FROM " +
					" #OldFW_JalletecCurves t INNER JOIN  #NewFW_Migr m2 ON t.oPRNo = m2.opr AND t.oemp > m2.obmp AND t.oemp <= m2.oemp WHERE  m2.revers <> 1";
				// This maps non-reversed ranges by linear interpolation. The begin is matched
				// half-open [obmp, oemp) and the end half-closed (obmp, oemp]. For example, with a
				// migration row old 2.0–4.0, new 10.0–11.0 and a curve starting at 3.0: 10 +
				// (1.0/2.0)·1.0 = 10.5.
				DAL.Inline.ExecuteNonQuery(_Transaction, lastSQL, null);

				lastSQL = "update #OldFW_JalletecCurves set neprno = m.npr, nemp = cast(m.nemp - ((t.obmp - m.obmp) / (m.oemp - m.obmp)) * (m.nemp - m.nbmp)as numeric (6,3)) FROM " +
					" #OldFW_JalletecCurves t INNER JOIN  #NewFW_Migr m ON t.oPRNo = m.opr AND t.obmp >= m.obmp AND t.obmp < m.oemp WHERE  m.revers = 1;\r\n" +
					"   update #OldFW_JalletecCurves set nbprno = m2.npr, nbmp = cast(m2.nemp - ((t.oemp - m2.obmp) / (m2.oemp - m2.obmp)) * (m2.nemp - m2.nbmp) as numeric (6,3)) FROM " +
					" #OldFW_JalletecCurves t INNER JOIN  #NewFW_Migr m2 ON t.oPRNo = m2.opr AND t.oemp > m2.obmp AND t.oemp <= m2.oemp WHERE  m2.revers = 1";
				// For reversed ranges, the old begin sets the new end and the old end sets the new
				// begin, measured back from nemp. With the same example reversed, old begin 3.0
				// gives nemp = 11 − 0.5 = 10.5.
				DAL.Inline.ExecuteNonQuery(_Transaction, lastSQL, null);

				//Updates the FW Segment it starts on
				lastSQL = "UPDATE #OldFW_JalletecCurves SET #OldFW_JalletecCurves.nBFWSeg = #NewFW_FW_FWSegMst.ID, " +
					"#OldFW_JalletecCurves.BPT = #NewFW_FW_FWSegMst.BPT" +
					" FROM #OldFW_JalletecCurves INNER JOIN #NewFW_FW_FWSegMst ON #OldFW_JalletecCurves.nBPRNo = #NewFW_FW_FWSegMst.PRNo AND #OldFW_JalletecCurves.nBMP >= #NewFW_FW_FWSegMst.BMP" +
					" AND #OldFW_JalletecCurves.nBMP < #NewFW_FW_FWSegMst.EMP;\r\n" +
					"   UPDATE #OldFW_JalletecCurves SET #OldFW_JalletecCurves.nEFWSeg = #NewFW_FW_FWSegMst.ID, " +
					"#OldFW_JalletecCurves.EPT = #NewFW_FW_FWSegMst.EPT FROM #OldFW_JalletecCurves INNER JOIN #NewFW_FW_FWSegMst ON #OldFW_JalletecCurves.nEPRNo = #NewFW_FW_FWSegMst.PRNo AND #OldFW_JalletecCurves.nEMP > #NewFW_FW_FWSegMst.BMP" +
					" AND #OldFW_JalletecCurves.nEMP <= #NewFW_FW_FWSegMst.EMP";
				// Segments are matched the same way: the begin to [BMP, EMP) to fill nBFWSeg and
				// BPT, and the end to (BMP, EMP] to fill nEFWSeg and EPT. A milepost on no segment
				// keeps -1.
				DAL.Inline.ExecuteNonQuery(_Transaction, lastSQL, null);

				lastSQL = "UPDATE #OldFW_JalletecCurves SET #OldFW_JalletecCurves.nBFWSeg = #NewFW_FW_FWSegMst.ID, " +
					"#OldFW_JalletecCurves.BPT = #NewFW_FW_FWSegMst.BPT FROM #OldFW_JalletecCurves INNER JOIN #NewFW_FW_FWSegMst ON #OldFW_JalletecCurves.nBPRNo" +
					" = #NewFW_FW_FWSegMst.PRNo AND #OldFW_JalletecCurves.nBMP >= #NewFW_FW_FWSegMst.BMP AND #OldFW_JalletecCurves.nBMP < #NewFW_FW_FWSegMst.EMP WHERE" +
					" #OldFW_JalletecCurves.nBFWSeg < 1;\r\n   UPDATE #OldFW_JalletecCurves SET #OldFW_JalletecCurves.nEFWSeg = #NewFW_FW_FWSegMst.ID, #OldFW_JalletecCurves.EPT = #NewFW_FW_FWSegMst.EPT FROM #OldFW_JalletecCurves INNER JOIN #NewFW_FW_FWSegMst" +
					" ON #OldFW_JalletecCurves.nEPRNo = #NewFW_FW_FWSegMst.PRNo AND #OldFW_JalletecCurves.nEMP > #NewFW_FW_FWSegMst.BMP AND #OldFW_JalletecCurves.nEMP <= #NewFW_FW_FWSegMst.EMP WHERE #OldFW_JalletecCurves.nEFWSeg < 1";
				// This repeats both segment matches but touches only rows whose begin or end
				// segment is still below 1.
				DAL.Inline.ExecuteNonQuery(_Transaction, lastSQL, null);

				lastSQL = "INSERT INTO dbo.JALLETECCurveElements (ID, PRNo, BMP, EMP, CurveID, CS, CSDir, CSBmp, CSEmp, PRSplit, AlignFeatureType, AlignFeatureTypeDescription,\r\n" +
					"   Radius, Degree, CalcLength, Length, MaxSuperElev, SpiralTrans, DeflectionAngle, DeflectionDirection) \r\n" +
					"SELECT oid, nBPRNo, nBMP, nEMP, CurveID, CS, CSDir, CSBmp, CSEmp, PRSplit, AlignFeatureType, AlignFeatureTypeDescription,\r\n" +
					"   Radius, Degree, CalcLength, Length, MaxSuperElev, SpiralTrans, DeflectionAngle, DeflectionDirection FROM #OldFW_JalletecCurves\r\n" +
					"WHERE nBFWSeg > 0 AND bNew = 1 ";
				// Only pieces created by splitting are inserted, and only when their begin segment
				// was found. They keep the new IDs given in the loop.
				DAL.Inline.ExecuteNonQuery(_Transaction, lastSQL, null);

				lastSQL = "UPDATE ce SET ce.PRNo = #OldFW_JalletecCurves.nBPRNo, ce.BMP = #OldFW_JalletecCurves.nBmp, ce.EMP = #OldFW_JalletecCurves.nEmp FROM dbo.JALLETECCurveElements ce INNER JOIN #OldFW_JalletecCurves" +
					" ON ce.ID = #OldFW_JalletecCurves.oID WHERE #OldFW_JalletecCurves.oBMP = ce.BMP  AND #OldFW_JalletecCurves.oPRNo = ce.PRNo and #OldFW_JalletecCurves.nEPRNO > 0 AND #OldFW_JalletecCurves.bNew = 0";
				// Original rows are matched by ID and old begin milepost. They get the new begin
				// route and the new begin and end mileposts, but only once an end route was found.
				DAL.Inline.ExecuteNonQuery(_Transaction, lastSQL, null);

				lastSQL = "DELETE #OldFW_JalletecCurves FROM #OldFW_JalletecCurves WHERE (nBFWSeg = nEFWSeg AND nBFWSeg > 0) OR (nBFWSeg > 0 and nEmp > 0)";
				// Rows that were mapped are removed from the temp table, so it then holds only
				// rows without a begin segment or without a positive new end milepost.
				DAL.Inline.ExecuteNonQuery(_Transaction, lastSQL, null);

				lastSQL = "DELETE ce FROM dbo.JALLETECCurveElements ce INNER JOIN #OldFW_JalletecCurves ON ce.ID = #OldFW_JalletecCurves.oID AND ce.PRNo = #OldFW_JalletecCurves.oPRNo AND ce.Bmp = #OldFW_JalletecCurves.oBmp";
				// Live rows still carrying a leftover row's ID, old route and old begin milepost
				// are deleted, removing curves that could not be placed on the new network.
				DAL.Inline.ExecuteNonQuery(_Transaction, lastSQL, null);

				_StatusForm.SetStatusComplete(sActivity);
			}
			catch(Exception e)
			{
				throw new CoreException("An exception was thrown " + sActivity + ": " + lastSQL + ".", e);
			}
		}

		/// <summary>
		/// Moves each crash to the new route by keeping its distance from the nearest end point of
		/// its old segment and re-measuring that distance from the same point on the new route. It
		/// relies on #NewFW_Migr existing on the connection, and its statements must run in the
		/// order written.
		/// </summary>
		private void MigrateJALLETECCrashData()
		{
			string sActivity = "Migrating JALLETEC Crash Data";
			string lastSQL = string.Empty;
			_StatusForm.SetStatus(sActivity);

			try
			{
				// Delete crash data for year 2015 and prior
				lastSQL = string.Format("DELETE FROM dbo.Crash WHERE CrashYear<={0}", 2015);
				DAL.Inline.ExecuteNonQuery(_Transaction, lastSQL, 300);

				// Create a temp crash table
				lastSQL = "CREATE TABLE #crash (UD10 INT NOT NULL PRIMARY KEY, PRNo int, MP decimal(6,3), PtID varchar(40), \r\n\tRefMiles decimal(6,3), FWSegID int, RoadEmp decimal(6,3), RoadBmp decimal(6,3), bChanged bit, \r\n\tnPR int, nPtID varchar(40), bRev bit NOT NULL DEFAULT 0, oldMP decimal(6,3))";
				// UD10 is the key that the results are written back by. oldMP keeps the MP each
				// crash had before migration.
				DAL.Inline.ExecuteNonQuery(_Transaction, lastSQL, 120, null);

				lastSQL = "INSERT INTO #crash (UD10, PRNo, MP, FWSegID, oldMP)\r\nSELECT UD10, PRNo, MP, FWSegID, MP\r\nFROM dbo.Crash\r\nWHERE FWSegID>0";
				// Only crashes tied to a segment (FWSegID > 0) are copied, so every other crash
				// ends with PRNo 0 and MP 0 at the write-back step.
				DAL.Inline.ExecuteNonQuery(_Transaction, lastSQL, 120, null);

				DAL.Inline.ExecuteNonQuery(_Transaction, "CREATE NONCLUSTERED INDEX IX_tmpCrash_FWSegID ON #crash (FWSegID ASC)", 120, null);

				lastSQL = "UPDATE c SET c.PtID=f.EPT, c.RefMiles=c.MP-f.Emp\r\nFROM #crash c INNER JOIN FW_FWSegMst f ON c.FWSegID=f.ID\r\nWHERE (f.Emp+f.Bmp)/2 < c.MP AND c.PtID IS NULL";
				// A crash past its segment's midpoint is measured from the end point, which gives
				// a negative RefMiles. For example, on a segment 1.000–2.000, a crash at 1.8 gets
				// EPT and -0.2.
				DAL.Inline.ExecuteNonQuery(_Transaction, lastSQL, 120, null);

				lastSQL = "UPDATE c SET c.PtID=f.BPT, c.RefMiles=c.MP-f.Bmp\r\nFROM #crash c INNER JOIN FW_FWSegMst f ON c.FWSegID=f.ID\r\nWHERE (f.Emp+f.Bmp)/2 >= c.MP AND c.PtID IS NULL";
				// The rest of the crashes are measured from the begin point, with the midpoint
				// itself included. A crash at 1.2 gets BPT and 0.2, and one at 1.5 gets 0.5. The
				// PtID IS NULL test keeps the first assignment.
				DAL.Inline.ExecuteNonQuery(_Transaction, lastSQL, 120, null);

				lastSQL = "UPDATE c SET c.nPR=migr.nPR \r\nFROM #crash c INNER JOIN #NewFW_Migr migr ON c.PRNo=migr.oPR AND c.PtID=migr.oBPT \r\nWHERE c.RefMiles>=0 AND migr.oPR<>migr.nPR AND migr.revers=0 AND migr.nPR<>0";
				// A non-negative offset is looked up by the old begin point and a negative one by
				// the old end point. nPR stays NULL where the route number is unchanged or the new
				// route is 0.
				DAL.Inline.ExecuteNonQuery(_Transaction, lastSQL, 120, null);

				lastSQL = "UPDATE c SET c.nPR=migr.nPR \r\nFROM #crash c INNER JOIN #NewFW_Migr migr ON c.PRNo=migr.oPR AND c.PtID=migr.oEPT \r\nWHERE c.RefMiles<0 AND migr.oPR<>migr.nPR AND migr.revers=0 AND migr.nPR<>0";
				DAL.Inline.ExecuteNonQuery(_Transaction, lastSQL, 120, null);

				lastSQL = "UPDATE c SET c.nPR=migr.nPR \r\nFROM #crash c INNER JOIN #NewFW_Migr migr ON c.PRNo=migr.oPR AND c.PtID=migr.oBPT \r\nWHERE c.RefMiles>=0 AND migr.oPR<>migr.nPR AND migr.revers=1 AND migr.nPR<>0";
				// These two statements repeat the same lookups for reversed rows. The four updates
				// differ only in the sign test and revers.
				DAL.Inline.ExecuteNonQuery(_Transaction, lastSQL, 120, null);

				lastSQL = "UPDATE c SET c.nPR=migr.nPR \r\nFROM #crash c INNER JOIN #NewFW_Migr migr ON c.PRNo=migr.oPR AND c.PtID=migr.oEPT \r\nWHERE c.RefMiles<0 AND migr.oPR<>migr.nPR AND migr.revers=1 AND migr.nPR<>0";
				DAL.Inline.ExecuteNonQuery(_Transaction, lastSQL, 120, null);

				lastSQL = "UPDATE #crash SET PRNo = [nPR] WHERE [nPR] Is Not Null";
				// This must run before the reversal steps, because they join c.PRNo against
				// migr.nPR.
				DAL.Inline.ExecuteNonQuery(_Transaction, lastSQL, 120, null);

				lastSQL = "UPDATE c SET c.RefMiles=0-c.RefMiles, c.bRev=1 \r\nFROM #crash c INNER JOIN #NewFW_Migr migr ON c.PRNo=migr.nPR AND c.PtID=migr.nEPT \r\nWHERE c.RefMiles>0 AND migr.revers=1";
				// On a reversed route, the old end point becomes a begin-side reference, so a
				// positive offset there is negated and bRev marks it.
				DAL.Inline.ExecuteNonQuery(_Transaction, lastSQL, 120, null);

				lastSQL = "UPDATE c SET c.RefMiles=Abs(c.RefMiles) \r\nFROM #crash c INNER JOIN #NewFW_Migr migr ON c.PRNo=migr.nPR AND c.PtID=migr.nBPT\r\nWHERE c.RefMiles<0 AND migr.revers=1 and c.bRev=0";
				// bRev = 0 stops an offset that was just negated from being turned positive again
				// when the same point is also a reversed row's nBPT.
				DAL.Inline.ExecuteNonQuery(_Transaction, lastSQL, 120, null);

				lastSQL = "UPDATE c SET c.MP=migr.NBMP + c.refmiles \r\nFROM #crash c INNER JOIN #NewFW_Migr migr ON c.PtID = migr.nBPT AND c.PRNo = migr.nPR \r\nWHERE c.RefMiles >= 0";
				// Non-negative offsets are added to the new begin milepost. For example, nBMP 5.0
				// with RefMiles 0.2 gives 5.2.
				DAL.Inline.ExecuteNonQuery(_Transaction, lastSQL, 120, null);

				lastSQL = "UPDATE c SET c.MP=migr.NEMP + c.refmiles \r\nFROM #crash c INNER JOIN #NewFW_Migr migr ON c.PtID=migr.nEPT AND c.PRNo = migr.nPR \r\nWHERE c.RefMiles <= 0";
				// Non-positive offsets are added to the new end milepost: nEMP 6.0 with RefMiles
				// -0.2 gives 5.8. An offset of 0 meets both statements, and this later one wins
				// when both match.
				DAL.Inline.ExecuteNonQuery(_Transaction, lastSQL, 120, null);

				lastSQL = "UPDATE dbo.Crash SET PRNo=0, MP=0;\r\nUPDATE c SET c.PRNo=mc.PRNo, c.MP=mc.MP \r\nFROM dbo.Crash c INNER JOIN #crash mc ON c.UD10=mc.UD10";
				// Every crash is first reset to route 0, milepost 0, and then rows found in #crash
				// get their values back by UD10. A crash in #crash that matched no reference keeps
				// its original MP.
				DAL.Inline.ExecuteNonQuery(_Transaction, lastSQL, 600, null);

				lastSQL = "UPDATE c SET c.FIPS_CODE=z.FIPSCODE \r\nFROM dbo.Crash c INNER JOIN dbo.zlkFW_FIPS z ON c.CountyNo=z.COCODE AND c.City=z.TWPCODE";
				// Crashes with no county and city match in zlkFW_FIPS keep their current
				// FIPS_CODE.
				DAL.Inline.ExecuteNonQuery(_Transaction, lastSQL, 600);
			}
			catch(Exception e)
			{
				throw new CoreException("An exception was thrown " + sActivity + ": " + lastSQL + ".", e);
			}
		}
		#endregion
	}
	#endregion
}
