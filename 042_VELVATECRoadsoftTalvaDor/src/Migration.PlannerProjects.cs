/*
 * Remaps every Planner_Segment row from old route numbers and milepoints to new ones inside the
 * caller's transaction, using the #NewFW_Migr mapping and #NewFW_FW_FWSegMst segment temp tables,
 * which must already exist on the same connection. Rows are first copied into a work table, and
 * any project range that straddles a split point is cut into two pieces in memory and written back
 * through a SqlDataAdapter. A chain of SQL updates then fills in the new begin and end positions
 * and matching segments. Finally the results are written back to Planner_Segment, and rows that
 * could not be placed are deleted.
 */
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.WinForms;
using Microsoft.SqlServer.MessageBox;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.Core;

namespace VELVATEC.Roadsoft.TalvaDor
{
	internal partial class Migration
	{
        #region FW_Segment

        #region Planner Migration

        /// <summary>
        /// The steps must run in this order, because each later UPDATE only fills columns that
        /// earlier steps left at the -1 default.
        /// </summary>
        private void MigratePlannerProjects()
		{
			string methodName = "Migrating Planner Projects";
			try
			{
				// An empty Planner_Segment needs no work, so the method returns before any temp
				// table is created or any status is shown.
				if (!CommonDBUtils.TableHasRows(

					"dbo.Planner_Segment",
					_Transaction)) {	// If no rows exist, done!.
					return;
				}

				this._StatusForm.SetStatus(methodName);
				// The temp table is dropped first so that a second run on the same connection can
				// create it again.
				DropTempTable("#OldFW_PlanProj");

				// Columns starting with o hold the old location and columns starting with n the
				// new one. Every default of -1 marks a value that is not resolved yet, which is
				// why later steps test for values below 1 or above 0.
				string sqlCommand = "CREATE TABLE #OldFW_PlanProj (oID int NOT NULL, oPRNo int NOT NULL DEFAULT(-1), oBmp numeric(6, 3) DEFAULT(-1), oEmp numeric(6, 3) DEFAULT(-1), nBPRNO int DEFAULT(-1), nBFWSeg int DEFAULT(-1), nBmp numeric(6, 3) DEFAULT(-1), nEmp Numeric(6, 3) DEFAULT(-1), nEPRNO int DEFAULT(-1), nEFWSeg int DEFAULT(-1), BPT varchar(40) DEFAULT('-1'), EPT varchar(40) DEFAULT('-1'), bNew bit DEFAULT(0))";
				DAL.Inline.ExecuteNonQuery(_Transaction, sqlCommand);

				// Each existing segment starts with bNew = 0, which marks a row that already
				// exists in Planner_Segment and must be updated rather than inserted.
				sqlCommand = "INSERT INTO #OldFW_PlanProj (oid, oPRNo, obmp, oemp, bNew) SELECT ProjectID, PRNo, BMP, EMP, 0 FROM Planner_Segment";
				DAL.Inline.ExecuteNonQuery(_Transaction, sqlCommand);

				DropTempTable("#OldFW_SplitPlanProjs");

				// A mapping row where exactly one of obpt or oept is null gives one split
				// milepoint: obmp if the begin point is null, otherwise oemp.
				sqlCommand = 
					"SELECT opr, CASE WHEN obpt is null THEN obmp ELSE oemp END as mp INTO #OldFW_SplitPlanProjs " +
                    "FROM #NewFW_Migr WHERE (obpt is null AND oept is not null) OR (oept is null AND obpt is not null)";
				DAL.Inline.ExecuteNonQuery(_Transaction, sqlCommand);

				// The flag is set for every split point read, even one that matches no project, so
				// the adapter runs whenever the split list has any row.
				bool planProjSplit = false;
				sqlCommand = "SELECT DISTINCT oPR, MP FROM #OldFW_SplitPlanProjs ORDER BY oPR, MP";
				using (DataTable prList = DAL.Inline.GetDataTable(_Transaction, sqlCommand))
				{
					// Rows are ordered by begin milepoint so that split points on the same route,
					// which are also ascending, cut the pieces in order.
					sqlCommand = "SELECT oID, oPRNo, obmp, oemp, bNew FROM #OldFW_PlanProj ORDER BY oPRNo, oBMP";
					using (DataTable projList = DAL.Inline.GetDataTable(_Transaction, sqlCommand))
					{
						int index = 0;
						int count = prList.Rows.Count;
						int lastProgress = 0;

						foreach (DataRow splitMileList in prList.Rows)
						{
							int pr = (int)splitMileList["oPR"];
							decimal mp = (decimal)splitMileList["MP"];

							// The filter uses InvariantCulture so decimals are written with a
							// period, and strict comparisons mean that a project ending exactly at
							// mp is not split. Rows added here are included by later Select calls,
							// so a project from 1.000 to 4.000 with splits at 2.000 and 3.000
							// becomes the ranges 1–2, 2–3 and 3–4.
							foreach (DataRow projectList in projList.Select(string.Format(CultureInfo.InvariantCulture, "oPRNo={0} AND oBMP<{1} AND oEMP>{1}", pr, mp)))
							{
								DataRow newRow = projList.NewRow();
								newRow["oid"] = projectList["oid"];
								newRow["oPRNo"] = pr;
								newRow["oBmp"] = mp;
								newRow["oEmp"] = projectList["oEmp"];
								newRow["bNew"] = 1;
								projList.Rows.Add(newRow);

								// The original row keeps its begin milepoint and now ends at the
								// split point, while the new row covers the rest.
								projectList["oEMP"] = mp;

								// Progress is measured per split point over the count of split
								// points, and it is only sent to the form when the whole
								// percentage changes.
								int progress = index * 100 / count;
								if (progress != lastProgress)
								{
									lastProgress = progress;
									_StatusForm.UpdateProgress(lastProgress);
								}
							}
							planProjSplit = true;
							index++;
						}

						if (planProjSplit)
						{
							using (SqlDataAdapter updateAdepter = new SqlDataAdapter())
							{
								// The adapter sends an UPDATE for each row whose oEMP changed and
								// an INSERT for each row added above. The UPDATE matches on the
								// old range still stored in the database, with the new end
								// milepoint used as @mp.
								updateAdepter.UpdateCommand = (SqlCommand)_Transaction.CreateCommand();
								updateAdepter.UpdateCommand.CommandText = "UPDATE #OldFW_PlanProj SET oEMP=@mp WHERE OID=@ID AND oPRNo=@pr AND oBMP<@mp and oEMP>@mp";
								updateAdepter.UpdateCommand.Parameters.Add("@mp", SqlDbType.Decimal).SourceColumn = "oEMP";
								updateAdepter.UpdateCommand.Parameters.Add("@ID", SqlDbType.Int).SourceColumn = "oid";
								updateAdepter.UpdateCommand.Parameters.Add("@pr", SqlDbType.Int).SourceColumn = "oPRNo";

								updateAdepter.InsertCommand = (SqlCommand)_Transaction.CreateCommand();
								updateAdepter.InsertCommand.CommandText = "INSERT INTO #OldFW_PlanProj (oid, oPRNo, obmp, oemp, bNew) " +
									" SELECT @oid, @prno, @bmp, @emp, 1";
								updateAdepter.InsertCommand.Parameters.Add("@oid", SqlDbType.Int).SourceColumn = "oid";
								updateAdepter.InsertCommand.Parameters.Add("@prno", SqlDbType.Int).SourceColumn = "oPRNo";
								updateAdepter.InsertCommand.Parameters.Add("@bmp", SqlDbType.Decimal).SourceColumn = "oBmp";
								updateAdepter.InsertCommand.Parameters.Add("@emp", SqlDbType.Decimal).SourceColumn = "oEmp";
								updateAdepter.InsertCommand.Transaction = _Transaction;

								updateAdepter.Update(projList);
								this._StatusForm.UpdateProgress(0);
							}
						}
					}
				}

				// Non-reversed mappings use linear interpolation. For example, if old 2.000–4.000
				// maps to new 10.000–14.000, then an old begin of 3.000 gives 10 + (1/2)×4 =
				// 12.000. A begin point matches a mapping in [obmp, oemp) and an end point in
				// (obmp, oemp], so an end on a boundary maps into the segment that ends there.
				sqlCommand = "update #OldFW_PlanProj set nbprno = m.npr, " +
					"nbmp = cast(m.nbmp + ((t.obmp - m.obmp) / (m.oemp - m.obmp)) * (m.nemp - m.nbmp) as numeric (6,3)) " +
					"FROM #OldFW_PlanProj t " +
					"INNER JOIN  #NewFW_Migr m " +
					"ON t.oPRNo = m.opr AND t.obmp >= m.obmp AND t.obmp < m.oemp " +
					"WHERE  m.revers <> 1;" + Environment.NewLine +
					"   update #OldFW_PlanProj set neprno = m2.npr, " +
					"nemp = cast(m2.nbmp + ((t.oemp - m2.obmp) / (m2.oemp - m2.obmp)) * (m2.nemp - m2.nbmp) as numeric (6,3)) " +
					"FROM  #OldFW_PlanProj t " +
					"INNER JOIN  #NewFW_Migr m2 " +
					"ON t.oPRNo = m2.opr AND t.oemp > m2.obmp AND t.oemp <= m2.oemp " +
					"WHERE  m2.revers <> 1";

				DAL.Inline.ExecuteNonQuery(_Transaction, sqlCommand);

				// This is a fallback for ranges still unresolved (below 1) against mappings with opr=0.
				// It matches on the new route, and the expression reduces to the old milepoint
				// itself.
				sqlCommand = "UPDATE #OldFW_PlanProj SET nbprno = m.npr, nbmp = CAST(m.nbmp + ((t.obmp - m.nbmp) / (m.nemp - m.nbmp)) * (m.nemp - m.nbmp) as numeric (6,3)) \r\n" +
					"\t   FROM #OldFW_PlanProj t INNER JOIN  #NewFW_Migr m ON t.oPRNo = m.npr AND t.obmp >= m.nbmp AND t.obmp < m.nemp\r\n" +
					"\t   WHERE  m.revers <> 1 AND nbprno<1 AND m.opr=0; \r\n" +
					"\t\t UPDATE #OldFW_PlanProj SET neprno = m2.npr, nemp = CAST(m2.nbmp + ((t.oemp - m2.nbmp) / (m2.nemp - m2.nbmp)) * (m2.nemp - m2.nbmp) as numeric (6,3))\r\n" +
					"\t   FROM  #OldFW_PlanProj t INNER JOIN  #NewFW_Migr m2 ON t.oPRNo = m2.npr AND t.oemp > m2.nbmp AND t.oemp <= m2.nemp\r\n" +
					"\t   WHERE  m2.revers <> 1 AND neprno<1 AND m2.opr=0; ";

				DAL.Inline.ExecuteNonQuery(_Transaction, sqlCommand);

				// For rows still unresolved, mappings with opr = 0 on the new route that fall
				// entirely inside the project's range are grouped per project. The smallest new
				// begin and the largest new end become the project's new limits.
				sqlCommand = @"UPDATE #OldFW_PlanProj set nBPRNO=g.npr, nBMP=g.minbmp
		FROM #OldFW_PlanProj l inner join (
		  SELECT t.oID, m.npr, min(m.nbmp) as minbmp FROM #NewFW_Migr m
			 INNER JOIN #OldFW_PlanProj t ON t.oPRNo = m.npr AND t.obmp <= m.nbmp AND t.oemp >= m.nemp
		  WHERE m.revers <> 1 AND t.nbprno<1 AND m.opr=0 
		  GROUP BY t.oID, m.npr
		  ) g ON l.oID=g.oID; 

	   UPDATE #OldFW_PlanProj set nEPRNO=g.npr, nEMP=g.maxemp
		FROM #OldFW_PlanProj l inner join (
		  SELECT t.oID, m.npr, max(m.nemp) as maxemp FROM #NewFW_Migr m
			 INNER JOIN #OldFW_PlanProj t ON t.oPRNo = m.npr AND t.obmp <= m.nbmp AND t.oemp >= m.nemp
		  WHERE m.revers <> 1 AND t.neprno<1 AND m.opr=0 
		  GROUP BY t.oID, m.npr
		  ) g ON l.oID=g.oID; ";

				DAL.Inline.ExecuteNonQuery(_Transaction, sqlCommand);

				// Reversed mappings flip the direction: the old begin sets the new end, and the
				// old end sets the new begin. If old 2–4 maps reversed to 10–14, a project from
				// 2.5 to 3.5 becomes 11–13.
				sqlCommand = "update #OldFW_PlanProj set neprno = m.npr, " +
					"nemp = cast(m.nemp - ((t.obmp - m.obmp) / (m.oemp - m.obmp)) * (m.nemp - m.nbmp)as numeric (6,3)) " +
					"FROM  #OldFW_PlanProj t " +
					"INNER JOIN  #NewFW_Migr m " +
					"ON t.oPRNo = m.opr AND t.obmp >= m.obmp AND t.obmp < m.oemp " +
					"WHERE  m.revers = 1;" + Environment.NewLine +
					"   update #OldFW_PlanProj set nbprno = m2.npr, " +
					"nbmp = cast(m2.nemp - ((t.oemp - m2.obmp) / (m2.oemp - m2.obmp)) * (m2.nemp - m2.nbmp) as numeric (6,3)) " +
					"FROM  #OldFW_PlanProj t " +
					"INNER JOIN  #NewFW_Migr m2 " +
					"ON t.oPRNo = m2.opr AND t.oemp > m2.obmp AND t.oemp <= m2.oemp " +
					"WHERE  m2.revers = 1";

				DAL.Inline.ExecuteNonQuery(_Transaction, sqlCommand);

				// The new begin point finds its segment in [BMP, EMP) and the new end point in
				// (BMP, EMP]. This also copies the segment's BPT or EPT.
				sqlCommand = "UPDATE #OldFW_PlanProj SET #OldFW_PlanProj.nBFWSeg = #NewFW_FW_FWSegMst.ID, #OldFW_PlanProj.BPT = #NewFW_FW_FWSegMst.BPT " +
					"FROM #OldFW_PlanProj INNER JOIN #NewFW_FW_FWSegMst ON #OldFW_PlanProj.nBPRNo = #NewFW_FW_FWSegMst.PRNo AND #OldFW_PlanProj.nBMP >= #NewFW_FW_FWSegMst.BMP AND #OldFW_PlanProj.nBMP < #NewFW_FW_FWSegMst.EMP;" + Environment.NewLine +
					"   UPDATE #OldFW_PlanProj SET #OldFW_PlanProj.nEFWSeg = #NewFW_FW_FWSegMst.ID, #OldFW_PlanProj.EPT = #NewFW_FW_FWSegMst.EPT " +
					"FROM #OldFW_PlanProj INNER JOIN #NewFW_FW_FWSegMst ON #OldFW_PlanProj.nEPRNo = #NewFW_FW_FWSegMst.PRNo AND #OldFW_PlanProj.nEMP > #NewFW_FW_FWSegMst.BMP AND #OldFW_PlanProj.nEMP <= #NewFW_FW_FWSegMst.EMP";

				DAL.Inline.ExecuteNonQuery(_Transaction, sqlCommand);

				// This pass repeats the same lookup, but only for rows whose segment is still at
				// the -1 default.
				sqlCommand = "UPDATE #OldFW_PlanProj SET #OldFW_PlanProj.nBFWSeg = #NewFW_FW_FWSegMst.ID, #OldFW_PlanProj.BPT = #NewFW_FW_FWSegMst.BPT " +
					"FROM #OldFW_PlanProj INNER JOIN #NewFW_FW_FWSegMst ON #OldFW_PlanProj.nBPRNo = #NewFW_FW_FWSegMst.PRNo AND #OldFW_PlanProj.nBMP >= #NewFW_FW_FWSegMst.BMP AND #OldFW_PlanProj.nBMP < #NewFW_FW_FWSegMst.EMP WHERE #OldFW_PlanProj.nBFWSeg < 1;" + Environment.NewLine +
					"   UPDATE #OldFW_PlanProj SET #OldFW_PlanProj.nEFWSeg = #NewFW_FW_FWSegMst.ID, #OldFW_PlanProj.EPT = #NewFW_FW_FWSegMst.EPT " +
					"FROM #OldFW_PlanProj INNER JOIN #NewFW_FW_FWSegMst ON #OldFW_PlanProj.nEPRNo = #NewFW_FW_FWSegMst.PRNo AND #OldFW_PlanProj.nEMP > #NewFW_FW_FWSegMst.BMP AND #OldFW_PlanProj.nEMP <= #NewFW_FW_FWSegMst.EMP WHERE #OldFW_PlanProj.nEFWSeg < 1";

				DAL.Inline.ExecuteNonQuery(_Transaction, sqlCommand);

				// Split pieces are inserted only if their new begin point found a segment.
				sqlCommand = @"INSERT INTO Planner_Segment (ProjectID, PRNo, BMP, EMP) SELECT oid, nBPRNo, nBMP, nEMP FROM #OldFW_PlanProj WHERE nBFWSeg > 0 AND bNew = 1 ";
				DAL.Inline.ExecuteNonQuery(_Transaction, sqlCommand);

				// Original rows are found by project ID, old route and old begin milepoint.
				// Splitting never changes oBMP, so these still match the stored rows.
				sqlCommand = @"UPDATE Planner_Segment SET Planner_Segment.PRNo = #OldFW_PlanProj.nBPRNo, Planner_Segment.BMP = #OldFW_PlanProj.nBmp, Planner_Segment.EMP = #OldFW_PlanProj.nEmp FROM Planner_Segment INNER JOIN #OldFW_PlanProj ON Planner_Segment.ProjectID = #OldFW_PlanProj.oID WHERE #OldFW_PlanProj.oBMP = Planner_Segment.BMP  AND #OldFW_PlanProj.oPRNo = Planner_Segment.PRNo and #OldFW_PlanProj.nEPRNO > 0 AND #OldFW_PlanProj.bNew = 0";
				DAL.Inline.ExecuteNonQuery(_Transaction, sqlCommand);

				// Rows placed successfully are removed, so whatever remains in the work table is
				// treated as a range that could not be placed.
				sqlCommand = @"DELETE #OldFW_PlanProj FROM #OldFW_PlanProj WHERE (nBFWSeg = nEFWSeg AND nBFWSeg > 0) OR (nBFWSeg > 0 and nEmp > 0)";
				DAL.Inline.ExecuteNonQuery(_Transaction, sqlCommand);

				// Planner_Segment rows that still have the old project ID, route and begin
				// milepoint of an unplaced range are deleted.
				sqlCommand = @"DELETE Planner_Segment FROM Planner_Segment INNER JOIN #OldFW_PlanProj ON Planner_Segment.ProjectID = #OldFW_PlanProj.oID AND Planner_Segment.PRNo = #OldFW_PlanProj.oPRNo AND Planner_Segment.Bmp = #OldFW_PlanProj.oBmp";
				DAL.Inline.ExecuteNonQuery(_Transaction, sqlCommand);

				_StatusForm.SetStatusComplete(methodName);
			}
			catch (Exception ex)
			{
				// Any failure is wrapped with the step name and thrown again, so the completed
				// status is never set for this step.
				throw new CoreException("An exception was thrown " + methodName + ".", ex);
			}
		}

		#endregion

		#endregion
	}
}
