/*
 * Moves interchange influence area segments from the old mainline reference system onto the new
 * segmental one, inside the caller's _Transaction. Rows are copied into a temp table, cut in
 * memory at split points taken from #NewFW_Migr, and written back through a SqlDataAdapter. SQL
 * then maps old PR and milepoints to new ones by linear interpolation, finds the new segments
 * holding each end, inserts split-off pieces, rewrites originals and deletes rows that did not
 * resolve. #NewFW_Migr and #NewFW_FW_FWSegMst must already exist on the same connection before
 * this runs.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Diagnostics.CodeAnalysis;
using System.Data.Sql;
using System.Data.Common;
using System.Globalization;
using System.Windows.Forms;
using System.Drawing.Printing;
//using DALRINOR.Common.InputOutput.StreamMapper;
//using DALRINOR.Common.Mapping;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.WinForms;
using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Road;
//using VELVATEC.Roadsoft.Road.Specifications;
//using VELVATEC.Roadsoft.Storage;

namespace VELVATEC.Roadsoft.TalvaDor
{
	partial class Migration
	{
		private void MigrateInterchangeInfluenceAreas()
		{
			string Status = "Migrating Interchange Influence Areas";
			string Opr = string.Empty;
			_StatusForm.SetStatus(Status);
			try
			{
				// Dropping first lets the method run again on the same connection without the
				// CREATE failing. Defaults of -1 mark new-system columns as not yet resolved;
				// later steps test for values above 0.
				DropTempTable("#OldFW_IntInflArea");
				string sqlcreate = "CREATE TABLE #OldFW_IntInflArea (oID int NOT NULL, oPRNo int NOT NULL DEFAULT(-1), oBmp numeric(6, 3) DEFAULT(-1), oEmp numeric(6, 3) DEFAULT(-1), ICN varchar(9), nBPRNO int DEFAULT(-1), nBFWSeg int DEFAULT(-1), nBmp numeric(6, 3) DEFAULT(-1), nEmp Numeric(6, 3) DEFAULT(-1), nEPRNO int DEFAULT(-1), nEFWSeg int DEFAULT(-1), BPT varchar(40) DEFAULT('-1'), EPT varchar(40) DEFAULT('-1'), bNew bit DEFAULT(0))";
				DALUtils.Inline.ExecuteNonQuery(_Transaction, sqlcreate, null);
				// Every copied row starts with bNew = 0, marking it as an original that can be
				// updated in place.
				string sqlinsert = "INSERT INTO #OldFW_IntInflArea (oid, oPRNo, obmp, oemp, ICN, bNew) SELECT ID, PR, BMP, EMP, ICN, 0 FROM dbo.Interchange_Influence_Area_Segments";
				DALUtils.Inline.ExecuteNonQuery(_Transaction, sqlinsert, null);

				DropTempTable("#OldFW_SplitIntInflAreas");
				// A split point is a #NewFW_Migr row where exactly one of obpt and oept is null;
				// mp is obmp when obpt is null, otherwise oemp.
				string sqladd = "SELECT opr, CASE WHEN obpt is null THEN obmp ELSE oemp END as mp INTO #OldFW_SplitIntInflAreas FROM #NewFW_Migr WHERE (obpt is null AND oept is not null) OR (oept is null AND obpt is not null)";
				DALUtils.Inline.ExecuteNonQuery(_Transaction, sqladd, null);

				bool newadded = false;
				// DISTINCT keeps a split point that occurs twice from being processed twice.
				sqladd = "SELECT DISTINCT oPR, MP FROM #OldFW_SplitIntInflAreas ORDER BY oPR, MP";
				using (DataTable sbldtbl = DALUtils.Inline.GetDataTable(_Transaction, sqladd, null))
				{
					sqladd = "SELECT oID, oPRNo, obmp, oemp, ICN, bNew FROM #OldFW_IntInflArea ORDER BY oPRNo, oBMP";
					using (DataTable segtbl = DALUtils.Inline.GetDataTable(_Transaction, sqladd, null))
					{
						int rowindex = 0;
						int totalrows = sbldtbl.Rows.Count;
						int lastprog = 0;
						foreach (DataRow sblrow in sbldtbl.Rows)
						{
							int prno = (int)sblrow["oPR"];
							decimal mp = (decimal)sblrow["MP"];
							// Strict inequalities pick only segments that straddle mp, so one
							// starting or ending exactly at mp stays whole. InvariantCulture keeps
							// a '.' decimal point in the filter on any locale. Added rows are in
							// segtbl too, so 1.000–3.000 with mp 2.000 then 2.500 becomes
							// 1.000–2.000, 2.000–2.500 and 2.500–3.000.
							DataRow[] igsrows = segtbl.Select("oPRNo=" + prno + " AND oBMP<" + mp.ToString(CultureInfo.InvariantCulture) + " AND oEMP>" + mp.ToString(CultureInfo.InvariantCulture));
							foreach (DataRow igsrow in igsrows)
							{
								// The new piece keeps the original oid and runs from mp to the old
								// end; the original is then cut to end at mp, so the pieces cover
								// the same span without overlap.
								DataRow newrow = segtbl.NewRow();
								newrow["oid"] = igsrow["oid"];
								newrow["oPRNo"] = prno;
								newrow["oBmp"] = mp;
								newrow["oEmp"] = igsrow["oEmp"];
								newrow["bNew"] = 1;
								newrow["ICN"] = igsrow["ICN"];
								segtbl.Rows.Add(newrow);
								igsrow["oEMP"] = mp;
								// Progress is the share of split points done, e.g. row 3 of 12
								// gives 25; it is reported only when a straddling segment is found
								// and the percentage changed.
								int thisprog = rowindex * 100 / totalrows;
								if (thisprog != lastprog)
								{
									lastprog = thisprog;
									_StatusForm.UpdateProgress(lastprog);
								}
							}
							// Set once any split point exists, even if nothing straddled it.
							newadded = true;
							rowindex++;
						}
						if (newadded)
						{
							using (SqlDataAdapter Adapter = new SqlDataAdapter())
							{
								Adapter.UpdateCommand = (SqlCommand)_Transaction.CreateCommand();
								// Modified originals reach this command; @mp carries the trimmed
								// end, and the WHERE finds the temp row with that oid still
								// spanning past it.
								Adapter.UpdateCommand.CommandText = "UPDATE #OldFW_IntInflArea SET oEMP=@mp WHERE OID=@ID AND oPRNo=@pr AND oBMP<@mp and oEMP>@mp";
								Adapter.UpdateCommand.Parameters.Add("@mp", SqlDbType.Decimal).SourceColumn = "oEMP";
								Adapter.UpdateCommand.Parameters.Add("@ID", SqlDbType.Int).SourceColumn = "oid";
								Adapter.UpdateCommand.Parameters.Add("@pr", SqlDbType.Int).SourceColumn = "oPRNo";
								Adapter.InsertCommand = (SqlCommand)_Transaction.CreateCommand();
								// Added pieces are inserted with bNew = 1 so later steps insert
								// them into the real table rather than update it.
								Adapter.InsertCommand.CommandText = "INSERT INTO #OldFW_IntInflArea (oid, oPRNo, obmp, oemp, ICN, bNew) " +
									" SELECT @oid, @prno, @bmp, @emp, @ICN, 1";
								Adapter.InsertCommand.Parameters.Add("@oid", SqlDbType.Int).SourceColumn = "oid";
								Adapter.InsertCommand.Parameters.Add("@prno", SqlDbType.Int).SourceColumn = "oPRNo";
								Adapter.InsertCommand.Parameters.Add("@bmp", SqlDbType.Decimal).SourceColumn = "oBmp";
								Adapter.InsertCommand.Parameters.Add("@emp", SqlDbType.Decimal).SourceColumn = "oEmp";
								Adapter.InsertCommand.Parameters.Add("@ICN", SqlDbType.VarChar).SourceColumn = "ICN";
								Adapter.InsertCommand.Transaction = _Transaction;
								Adapter.Update(segtbl);
								_StatusForm.UpdateProgress(0);
							}
						}
					}
				}

				//convert region-based mainline references to new segmental reference system
				sqladd = "update #OldFW_IntInflArea set nbprno = m.npr, nbmp = cast(m.nbmp + ((t.obmp - m.obmp) / (m.oemp - m.obmp)) * (m.nemp - m.nbmp) as numeric (6,3)) " +
					 "FROM #OldFW_IntInflArea t INNER JOIN  #NewFW_Migr m ON t.oPRNo = m.opr " +
					 "AND t.obmp >= m.obmp AND t.obmp < m.oemp WHERE  m.revers <> 1;" + Environment.NewLine +
					 "   update #OldFW_IntInflArea set neprno = m2.npr, nemp = cast(m2.nbmp + ((t.oemp - m2.obmp) / " +
					 "(m2.oemp - m2.obmp)) * (m2.nemp - m2.nbmp) as numeric (6,3)) FROM  #OldFW_IntInflArea t INNER JOIN  #NewFW_Migr m2 ON t.oPRNo = m2.opr " +
					 "AND t.oemp > m2.obmp AND t.oemp <= m2.oemp WHERE  m2.revers <> 1";
				// For non-reversed sections, the old milepoint's fraction along the old section is
				// applied to the new one: old 10–20 mapped to new 0–5 with obmp 14 gives 0 + 0.4 ×
				// 5 = 2.000. Begins match on [obmp, oemp) and ends on (obmp, oemp], so a boundary
				// point picks one section.
				DALUtils.Inline.ExecuteNonQuery(_Transaction, sqladd, null);
				sqladd = "update #OldFW_IntInflArea set neprno = m.npr, nemp = cast(m.nemp - ((t.obmp - m.obmp) / (m.oemp - m.obmp)) * (m.nemp - m.nbmp)as numeric (6,3)) " +
					"FROM  #OldFW_IntInflArea t INNER JOIN  #NewFW_Migr m ON t.oPRNo = m.opr" +
					" AND t.obmp >= m.obmp AND t.obmp < m.oemp WHERE  m.revers = 1;" + Environment.NewLine +
					"   update #OldFW_IntInflArea set nbprno = m2.npr, nbmp = cast(m2.nemp - ((t.oemp - m2.obmp) / (m2.oemp - m2.obmp)) * (m2.nemp - m2.nbmp) as numeric (6,3))" +
					" FROM  #OldFW_IntInflArea t INNER JOIN  #NewFW_Migr m2 ON t.oPRNo = m2.opr" +
					" AND t.oemp > m2.obmp AND t.oemp <= m2.oemp WHERE  m2.revers = 1";
				// Reversed sections run the other way, so the old begin sets the new end. With old
				// 10–20 to new 0–5 and a row 14–18, nemp = 5 − 0.4 × 5 = 3.000 and nbmp = 5 − 0.8
				// × 5 = 1.000.
				DALUtils.Inline.ExecuteNonQuery(_Transaction, sqladd, null);

				//now assign each one to the appropriate Driveable Surface PR segment..the priority is Beginning BMP
				sqladd = "UPDATE #OldFW_IntInflArea SET #OldFW_IntInflArea.nBFWSeg = #NewFW_FW_FWSegMst.ID, #OldFW_IntInflArea.BPT = #NewFW_FW_FWSegMst.BPT FROM #OldFW_IntInflArea INNER JOIN #NewFW_FW_FWSegMst ON #OldFW_IntInflArea.nBPRNo = #NewFW_FW_FWSegMst.PRNo AND #OldFW_IntInflArea.nBMP >= #NewFW_FW_FWSegMst.BMP AND #OldFW_IntInflArea.nBMP < #NewFW_FW_FWSegMst.EMP;" + Environment.NewLine +
					"   UPDATE #OldFW_IntInflArea SET #OldFW_IntInflArea.nEFWSeg = #NewFW_FW_FWSegMst.ID, #OldFW_IntInflArea.EPT = #NewFW_FW_FWSegMst.EPT FROM #OldFW_IntInflArea INNER JOIN #NewFW_FW_FWSegMst ON #OldFW_IntInflArea.nEPRNo = #NewFW_FW_FWSegMst.PRNo AND #OldFW_IntInflArea.nEMP > #NewFW_FW_FWSegMst.BMP AND #OldFW_IntInflArea.nEMP <= #NewFW_FW_FWSegMst.EMP";
				// Each end is placed in the new segment whose range contains it, the begin in
				// [BMP, EMP) and the end in (BMP, EMP], also taking that segment's BPT or EPT.
				DALUtils.Inline.ExecuteNonQuery(_Transaction, sqladd, null);
				sqladd = "UPDATE #OldFW_IntInflArea SET #OldFW_IntInflArea.nBFWSeg = #NewFW_FW_FWSegMst.ID, #OldFW_IntInflArea.BPT = #NewFW_FW_FWSegMst.BPT FROM #OldFW_IntInflArea INNER JOIN #NewFW_FW_FWSegMst ON #OldFW_IntInflArea.nBPRNo = #NewFW_FW_FWSegMst.PRNo AND #OldFW_IntInflArea.nBMP >= #NewFW_FW_FWSegMst.BMP AND #OldFW_IntInflArea.nBMP < #NewFW_FW_FWSegMst.EMP " +
					"WHERE #OldFW_IntInflArea.nBFWSeg < 1;" + Environment.NewLine +
					"   UPDATE #OldFW_IntInflArea SET #OldFW_IntInflArea.nEFWSeg = #NewFW_FW_FWSegMst.ID, #OldFW_IntInflArea.EPT = #NewFW_FW_FWSegMst.EPT FROM #OldFW_IntInflArea INNER JOIN #NewFW_FW_FWSegMst ON #OldFW_IntInflArea.nEPRNo = #NewFW_FW_FWSegMst.PRNo AND #OldFW_IntInflArea.nEMP > #NewFW_FW_FWSegMst.BMP AND #OldFW_IntInflArea.nEMP <= #NewFW_FW_FWSegMst.EMP " +
					"WHERE #OldFW_IntInflArea.nEFWSeg < 1";
				// Repeats the same joins only for rows whose segment is still below 1, leaving
				// assigned rows as they are.
				DALUtils.Inline.ExecuteNonQuery(_Transaction, sqladd, null);

				//Warning.........trimming section endpoints points removes them from the old allocation_area_segments
				//and then the delete causes those items to be logically undeletable.  I fixed this by adding a bNew flag and making
				//all edits and inserts
				sqladd = "INSERT INTO dbo.Interchange_Influence_Area_Segments (PR, BMP, EMP, ICN) SELECT nBPRNo, nBMP, nEMP, ICN FROM #OldFW_IntInflArea WHERE nBFWSeg > 0 AND bNew = 1 ";
				// Only split-off pieces whose begin landed in a new segment are inserted.
				DALUtils.Inline.ExecuteNonQuery(_Transaction, sqladd, null);
				// Originals are matched by ID plus old PR and BMP and updated only when both new
				// PR values are set; bNew = 0 keeps pieces sharing the oid from overwriting the
				// original.
				sqladd = "UPDATE ias SET ias.PR = #OldFW_IntInflArea.nBPRNo, ias.BMP = #OldFW_IntInflArea.nBmp, ias.EMP = #OldFW_IntInflArea.nEmp FROM dbo.Interchange_Influence_Area_Segments ias " +
					"INNER JOIN #OldFW_IntInflArea ON ias.ID = #OldFW_IntInflArea.oID WHERE #OldFW_IntInflArea.oBMP = ias.BMP " +
					" AND #OldFW_IntInflArea.oPRNo = ias.PR " +
					"and #OldFW_IntInflArea.nBPRNO > 0 and #OldFW_IntInflArea.nEPRNO > 0 AND #OldFW_IntInflArea.bNew = 0";//added this to make sure segments actually split and weren't old segs
				DALUtils.Inline.ExecuteNonQuery(_Transaction, sqladd, null);
				// Removes rows counted as resolved, leaving the rest for the delete below.
				sqladd = "DELETE #OldFW_IntInflArea FROM #OldFW_IntInflArea WHERE (nBFWSeg = nEFWSeg AND nBFWSeg > 0) OR (nBFWSeg > 0 and nEmp > 0)";
				DALUtils.Inline.ExecuteNonQuery(_Transaction, sqladd, null);
				// Remaining temp rows delete real rows with the same ID, PR and BMP; rows
				// rewritten above now carry new values, so they match only when those equal the
				// old ones.
				sqladd = "DELETE ias FROM dbo.Interchange_Influence_Area_Segments ias INNER JOIN #OldFW_IntInflArea ON ias.ID = #OldFW_IntInflArea.oID AND ias.PR = #OldFW_IntInflArea.oPRNo AND ias.Bmp = #OldFW_IntInflArea.oBmp";
				DALUtils.Inline.ExecuteNonQuery(_Transaction, sqladd, null);

				_StatusForm.SetStatusComplete(Status);
			}
			catch (Exception ex)
			{
				// Any failure is rethrown as a CoreException naming the status text and keeping
				// the original exception as inner.
				throw new CoreException("An exception was thrown " + Status + ": " + Opr + ".", ex);
			}
		}
	}
}
