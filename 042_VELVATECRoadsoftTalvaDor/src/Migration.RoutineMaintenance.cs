using System;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using DALRINOR.Common.Extensions.PCL;
using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.Core;

namespace VELVATEC.Roadsoft.TalvaDor
{

	internal partial class Migration
	{
		#region Methods, private

		/// <summary>
		/// Migrates the routine maintenance.
		/// </summary>
		private void MigrateRoutineMaintenance()
		{
			string szStep = "Migrating Routine Maintenance";

			try
			{
				if (!CommonDBUtils.TableHasRows("dbo.RoutineMaintenance_Segment", _Transaction))
					return;

				_StatusForm.SetStatus(szStep);

				// Drop table if it already exists
				DropTempTable("#OldFW_RMaint");

				// Create table to hold Old RoutineMaintenance Data
				string szSQL = "CREATE TABLE #OldFW_RMaint (RMaintID int NOT NULL, oPRNo int NOT NULL DEFAULT(-1), oBmp numeric(6, 3) DEFAULT(-1), oEmp numeric(6, 3) DEFAULT(-1), nBPRNO int DEFAULT(-1), nBFWSeg int DEFAULT(-1), nBmp numeric(6, 3) DEFAULT(-1), nEmp Numeric(6, 3) DEFAULT(-1), nEPRNO int DEFAULT(-1), nEFWSeg int DEFAULT(-1), BPT varchar(40) DEFAULT('-1'), EPT varchar(40) DEFAULT('-1'), bNew bit DEFAULT(0))";
				DALUtils.Inline.ExecuteNonQuery(_Transaction, szSQL);

				// Delete duplicate RoutineMaintenance_Segment records because they don't serve any purpose and only cause problems
				szSQL = @"WITH CTE_delete AS
                     (
                         SELECT RMaintID, PRNO, BMP, EMP, rid = ROW_NUMBER() OVER(PARTITION BY RMaintID, PRNo, BMP, EMP ORDER BY(SELECT NULL))
                         FROM [dbo].[RoutineMaintenance_Segment]
                     )
                     DELETE FROM [CTE_delete]
                     WHERE rid > 1; ";
				DALUtils.Inline.ExecuteNonQuery(_Transaction, szSQL);

				// We want to convert Old RoutineMaintenance data so that we use the same domain as the other migration tables.
				// Insert data from RoutineMaintenance_Segment data into temp table to make converting data easier 
				szSQL = "INSERT INTO #OldFW_RMaint (RMaintID, oPRNo, obmp, oemp, bNew) SELECT RMaintID, PRNo, BMP, EMP, 0 FROM RoutineMaintenance_Segment";
				DALUtils.Inline.ExecuteNonQuery(_Transaction, szSQL);


				// Break up the RoutineMaintenance Segments that cross other PR's
				// 1) first drop the temporary table if it exists 
				DropTempTable("#OldFW_SplitRMSegs");
				// 2) Identify the segments from OldFW_RMaint that have endpoints on another segment in the NewFW_Migr table
				//    Place these endpoints on a temp table to be processed
				szSQL = "SELECT DISTINCT migr.opr, CASE WHEN migr.obpt is null THEN migr.obmp ELSE migr.oemp END as mp INTO #OldFW_SplitRMSegs FROM #NewFW_Migr migr INNER JOIN #OldFW_RMaint r ON migr.opr=r.oPRNo WHERE (migr.obpt is null AND migr.oept is not null) OR (migr.oept is null AND migr.obpt is not null)";
				DALUtils.Inline.ExecuteNonQuery(_Transaction, szSQL);

				// Split the RoutineMaintenance Segments into pairs, using the criteria in the query to select what data will be returned  
				bool bProcessAdditionalUpdates = false;
				// 1) We need to split the RoutineMaintenances up at the points determined in the previous query to avoid non-interpretable matches
				// 2) The query below selects the data from the table #OldFW_SplitRMSegs created above.  This data holds the Routine Maintenance pr number and the mp where the segments need to be split
				szSQL = "SELECT DISTINCT oPR, MP FROM #OldFW_SplitRMSegs ORDER BY oPR, MP";
				using (DataTable oSplitTable = DALUtils.Inline.GetDataTable(_Transaction, szSQL))
				{
					// This query returns the RoutineMaintenance Segments that will need to be split
					szSQL = "SELECT RMaintID, oPRNo, obmp, oemp, bNew FROM #OldFW_RMaint ORDER BY oPRNo, oBMP";
					using (DataTable oSplitSegsTable = DALUtils.Inline.GetDataTable(_Transaction, szSQL))
					{
						int iProcessed = 0;
						int iTotalCount = oSplitTable.Rows.Count;
						int iPercentComplete = 0;

						// Process the routine maintenance segments, using the criteria returned in the split table (meaning that OldFW_RMaint.oPRNo = oSplitTable.oPR AND #OldFW_RMaint.oBmp < splitTable.mp and #OldFW_RMaint.oEmp > splitTable.mp
						foreach (DataRow splitSegs in oSplitTable.Rows)
						{
							// Determine the SplitTable and SplitMP values to use for this query
							int iPR = (Int32)splitSegs["oPR"];
							decimal decMP = (decimal)splitSegs["MP"];

							// The same MP is used for both bounds, so only segments strictly
							// containing it are split; a segment that begins or ends exactly at
							// the MP is left whole.
							foreach (DataRow splitRow in oSplitSegsTable.Select(string.Format(CultureInfo.InvariantCulture, "oPRNo={0} AND oBMP<{1} AND oEMP>{1}", iPR, decMP)))
							{
								// make a copy
								DataRow newRow = oSplitSegsTable.NewRow();
								newRow["RMaintID"] = splitRow["RMaintID"];
								newRow["oPRNo"] = iPR;
								newRow["oBmp"] = decMP;
								newRow["oEmp"] = splitRow["oEmp"];
								newRow["bNew"] = 1;

								// Add the new row before modifying the original
								oSplitSegsTable.Rows.Add(newRow);

								// And now modify the original
								splitRow["oEMP"] = decMP;

								// iProcessed counts split points, not split rows, so progress
								// reflects oSplitTable; iTotalCount is never zero here because the
								// loop body only runs when oSplitTable has rows.
								int iPercent = (iProcessed * 100) / iTotalCount;
								if (iPercent != iPercentComplete)
								{
									iPercentComplete = iPercent;
									_StatusForm.UpdateProgress(iPercentComplete);
								}
							}
							bProcessAdditionalUpdates = true;
							iProcessed++;
						}

						if (bProcessAdditionalUpdates)
						{
							using (SqlDataAdapter oSplitSegsAdapter = new SqlDataAdapter())
							{
								oSplitSegsAdapter.UpdateCommand = (SqlCommand)_Transaction.CreateCommand();
								// The update matches the row whose original end still lies beyond
								// the split MP, so it relies on the MP being passed as the new
								// oEMP while the stored row keeps its unsplit end.
								oSplitSegsAdapter.UpdateCommand.CommandText = "UPDATE #OldFW_RMaint SET oEMP=@mp WHERE RMaintID=@ID AND oPRNo=@pr AND oBMP<@mp and oEMP>@mp";
								oSplitSegsAdapter.UpdateCommand.Parameters.Add("@mp", SqlDbType.Decimal).SourceColumn = "oEMP";
								oSplitSegsAdapter.UpdateCommand.Parameters.Add("@ID", SqlDbType.Int).SourceColumn = "RMaintID";
								oSplitSegsAdapter.UpdateCommand.Parameters.Add("@pr", SqlDbType.Int).SourceColumn = "oPRNo";
								oSplitSegsAdapter.InsertCommand = (SqlCommand)_Transaction.CreateCommand();
								oSplitSegsAdapter.InsertCommand.CommandText = "INSERT INTO #OldFW_RMaint (RMaintID, oPRNo, obmp, oemp, bNew)  SELECT @RMaintID, @prno, @bmp, @emp, 1";
								oSplitSegsAdapter.InsertCommand.Parameters.Add("@RMaintID", SqlDbType.Int).SourceColumn = "RMaintID";
								oSplitSegsAdapter.InsertCommand.Parameters.Add("@prno", SqlDbType.Int).SourceColumn = "oPRNo";
								oSplitSegsAdapter.InsertCommand.Parameters.Add("@bmp", SqlDbType.Decimal).SourceColumn = "oBmp";
								oSplitSegsAdapter.InsertCommand.Parameters.Add("@emp", SqlDbType.Decimal).SourceColumn = "oEmp";
								// Only the insert command has its Transaction set explicitly; both
								// commands come from _Transaction.CreateCommand().
								oSplitSegsAdapter.InsertCommand.Transaction = _Transaction;

								// Save the changes to the database
								oSplitSegsAdapter.Update(oSplitSegsTable);
								_StatusForm.UpdateProgress(0);
							}
						}
					}
				}

				// Update nBPR and nEPR values from the NewFW_Migr migration table
				szSQL = "update #OldFW_RMaint set nbprno = m.npr, nbmp = cast(m.nbmp + ((t.obmp - m.obmp) / (m.oemp - m.obmp)) * (m.nemp - m.nbmp) as numeric (6,3)) FROM #OldFW_RMaint t INNER JOIN  #NewFW_Migr m ON t.oPRNo = m.opr AND t.obmp >= m.obmp AND t.obmp < m.oemp WHERE  m.revers <> 1;" + Environment.NewLine +
					"   update #OldFW_RMaint set neprno = m2.npr, nemp = cast(m2.nbmp + ((t.oemp - m2.obmp) / (m2.oemp - m2.obmp)) * (m2.nemp - m2.nbmp) as numeric (6,3)) FROM  #OldFW_RMaint t INNER JOIN  #NewFW_Migr m2 ON t.oPRNo = m2.opr AND t.oemp > m2.obmp AND t.oemp <= m2.oemp WHERE  m2.revers <> 1";

				DALUtils.Inline.ExecuteNonQuery(_Transaction, szSQL);

				// The problem with the section above is that previous correlations might not always be recorded as a nbpr even if the segment occurs in the new FW geodatabase. (for example, see CP90009A.shp, record #769)
				// We need to take care of these cases by restricting our queries to including only PR's with no new nbpr data
				szSQL = @"UPDATE #OldFW_RMaint SET nbprno = m.npr, nbmp = CAST(m.nbmp + ((t.obmp - m.nbmp) / (m.nemp - m.nbmp)) * (m.nemp - m.nbmp) as numeric (6,3)) 
	   FROM #OldFW_RMaint t INNER JOIN  #NewFW_Migr m ON t.oPRNo = m.npr AND t.obmp >= m.nbmp AND t.obmp < m.nemp
	   WHERE  m.revers <> 1 AND nbprno<1 AND m.opr=0; 
		 UPDATE #OldFW_RMaint SET neprno = m2.npr, nemp = CAST(m2.nbmp + ((t.oemp - m2.nbmp) / (m2.nemp - m2.nbmp)) * (m2.nemp - m2.nbmp) as numeric (6,3))
	   FROM  #OldFW_RMaint t INNER JOIN  #NewFW_Migr m2 ON t.oPRNo = m2.npr AND t.oemp > m2.nbmp AND t.oemp <= m2.nemp
	   WHERE  m2.revers <> 1 AND neprno<1 AND m2.opr=0; ";
				DALUtils.Inline.ExecuteNonQuery(_Transaction, szSQL);

				// If the nbprno and/or neprno is still less than one it means that the routine maintenance segments touches a new section of roadway
				// We need to either extend the bmp or emp to encompass the range when it matches multiple records.
				szSQL = @"UPDATE #OldFW_RMaint set nBPRNO=g.npr, nBMP=g.minbmp
		FROM #OldFW_RMaint l inner join (
		  SELECT t.RMaintID, m.npr, min(m.nbmp) as minbmp FROM #NewFW_Migr m
			 INNER JOIN #OldFW_RMaint t ON t.oPRNo = m.npr AND t.obmp <= m.nbmp AND t.oemp >= m.nemp
		  WHERE m.revers <> 1 AND t.nbprno<1 AND m.opr=0 
		  GROUP BY t.RMaintID, m.npr
		  ) g ON l.RMaintID=g.RMaintID; 

	   UPDATE #OldFW_RMaint set nEPRNO=g.npr, nEMP=g.maxemp
		FROM #OldFW_RMaint l inner join (
		  SELECT t.RMaintID, m.npr, max(m.nemp) as maxemp FROM #NewFW_Migr m
			 INNER JOIN #OldFW_RMaint t ON t.oPRNo = m.npr AND t.obmp <= m.nbmp AND t.oemp >= m.nemp
		  WHERE m.revers <> 1 AND t.neprno<1 AND m.opr=0 
		  GROUP BY t.RMaintID, m.npr
		  ) g ON l.RMaintID=g.RMaintID; ";
				DALUtils.Inline.ExecuteNonQuery(_Transaction, szSQL);


				// For segments where the domain flipped in the migration, assign the routine maintenance accordingly
				szSQL = "update #OldFW_RMaint set neprno = m.npr, nemp = cast(m.nemp - ((t.obmp - m.obmp) / (m.oemp - m.obmp)) * (m.nemp - m.nbmp)as numeric (6,3)) FROM  #OldFW_RMaint t INNER JOIN  #NewFW_Migr m ON t.oPRNo = m.opr AND t.obmp >= m.obmp AND t.obmp < m.oemp WHERE  m.revers = 1;" + Environment.NewLine +
					"   update #OldFW_RMaint set nbprno = m2.npr, nbmp = cast(m2.nemp - ((t.oemp - m2.obmp) / (m2.oemp - m2.obmp)) * (m2.nemp - m2.nbmp) as numeric (6,3)) FROM  #OldFW_RMaint t INNER JOIN  #NewFW_Migr m2 ON t.oPRNo = m2.opr AND t.oemp > m2.obmp AND t.oemp <= m2.oemp WHERE  m2.revers = 1";
				DALUtils.Inline.ExecuteNonQuery(_Transaction, szSQL);

				// Update FWSeg values
				szSQL = "UPDATE #OldFW_RMaint SET #OldFW_RMaint.nBFWSeg = #NewFW_FW_FWSegMst.ID, #OldFW_RMaint.BPT = #NewFW_FW_FWSegMst.BPT FROM #OldFW_RMaint INNER JOIN #NewFW_FW_FWSegMst ON #OldFW_RMaint.nBPRNo = #NewFW_FW_FWSegMst.PRNo AND #OldFW_RMaint.nBMP >= #NewFW_FW_FWSegMst.BMP AND #OldFW_RMaint.nBMP < #NewFW_FW_FWSegMst.EMP;" + Environment.NewLine +
					"   UPDATE #OldFW_RMaint SET #OldFW_RMaint.nEFWSeg = #NewFW_FW_FWSegMst.ID, #OldFW_RMaint.EPT = #NewFW_FW_FWSegMst.EPT FROM #OldFW_RMaint INNER JOIN #NewFW_FW_FWSegMst ON #OldFW_RMaint.nEPRNo = #NewFW_FW_FWSegMst.PRNo AND #OldFW_RMaint.nEMP > #NewFW_FW_FWSegMst.BMP AND #OldFW_RMaint.nEMP <= #NewFW_FW_FWSegMst.EMP";
				DALUtils.Inline.ExecuteNonQuery(_Transaction, szSQL);


				// There might be cases where the segment is slightly short/long so the metadata will not be correctly retrieved from the segments above
				// run the query again, and only modify records where the FWSegment is still unknown.  If we execute the same query twice, it will likely
				// return the data for the next closest segment, which could be modified.
				szSQL = "UPDATE #OldFW_RMaint SET #OldFW_RMaint.nBFWSeg = #NewFW_FW_FWSegMst.ID, #OldFW_RMaint.BPT = #NewFW_FW_FWSegMst.BPT FROM #OldFW_RMaint INNER JOIN #NewFW_FW_FWSegMst ON #OldFW_RMaint.nBPRNo = #NewFW_FW_FWSegMst.PRNo AND #OldFW_RMaint.nBMP >= #NewFW_FW_FWSegMst.BMP AND #OldFW_RMaint.nBMP < #NewFW_FW_FWSegMst.EMP WHERE #OldFW_RMaint.nBFWSeg < 1;" + Environment.NewLine +
					"   UPDATE #OldFW_RMaint SET #OldFW_RMaint.nEFWSeg = #NewFW_FW_FWSegMst.ID, #OldFW_RMaint.EPT = #NewFW_FW_FWSegMst.EPT FROM #OldFW_RMaint INNER JOIN #NewFW_FW_FWSegMst ON #OldFW_RMaint.nEPRNo = #NewFW_FW_FWSegMst.PRNo AND #OldFW_RMaint.nEMP > #NewFW_FW_FWSegMst.BMP AND #OldFW_RMaint.nEMP <= #NewFW_FW_FWSegMst.EMP WHERE #OldFW_RMaint.nEFWSeg < 1";
				DALUtils.Inline.ExecuteNonQuery(_Transaction, szSQL);

				// In some cases where an additional pair of bmps have been added, we need to insert them as well
				szSQL = @"INSERT INTO dbo.RoutineMaintenance_Segment (RMaintID, PRNo, BMP, EMP) SELECT RMaintID, nBPRNo, nBMP, nEMP FROM #OldFW_RMaint WHERE nBFWSeg > 0 AND bNew = 1 ";
				DALUtils.Inline.ExecuteNonQuery(_Transaction, szSQL);

				// Update the old data 
				szSQL = @"UPDATE rSeg SET rSeg.PRNo = #OldFW_RMaint.nBPRNo, rSeg.BMP = #OldFW_RMaint.nBmp, rSeg.EMP = #OldFW_RMaint.nEmp FROM RoutineMaintenance_Segment rSeg INNER JOIN #OldFW_RMaint ON rSeg.RMaintID = #OldFW_RMaint.RMaintID WHERE #OldFW_RMaint.oBMP = rSeg.BMP  AND #OldFW_RMaint.oPRNo = rSeg.PRNo and #OldFW_RMaint.nEPRNO > 0 AND #OldFW_RMaint.bNew = 0";
				DALUtils.Inline.ExecuteNonQuery(_Transaction, szSQL);

				// We don't need to worry about records that have the same new FW Segment ID
				// Delete those records to speed up queries
				szSQL = @"DELETE #OldFW_RMaint FROM #OldFW_RMaint WHERE (nBFWSeg = nEFWSeg AND nBFWSeg > 0) OR (nBFWSeg > 0 and nEmp > 0)";
				DALUtils.Inline.ExecuteNonQuery(_Transaction, szSQL);

				// We know that the routine maintenance segment couldn't be interpolated to the new route, so getting rid of this data will prevent any potential invalid calibrations from occurring.
				szSQL = @"DELETE rSeg FROM dbo.RoutineMaintenance_Segment rSeg INNER JOIN #OldFW_RMaint ON rSeg.RMaintID = #OldFW_RMaint.RMaintID AND rSeg.PRNo = #OldFW_RMaint.oPRNo AND rSeg.Bmp = #OldFW_RMaint.oBmp";
				DALUtils.Inline.ExecuteNonQuery(_Transaction, szSQL);

				_StatusForm.SetStatusComplete(szStep);
			}
			catch (Exception ex)
			{
				// The step name is added so the failing migration stage appears in the message;
				// the original exception is kept as the inner exception.
				throw new CoreException("An exception was thrown " + szStep + ".", ex);
			}
		}
		#endregion
	}
}
