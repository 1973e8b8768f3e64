/*
 * Moves project extents in dbo.PROJ_Segment from old route numbers and milepoints onto the new
 * framework described by the #NewFW_Migr mapping and #NewFW_FW_FWSegMst segment tables, which must
 * already exist on the session. MigrateProjects expands each project into the road segments it
 * covers in #OldFW_Project, splits pieces at break points, maps their ends by linear
 * interpolation, attaches framework segment IDs and rewrites PROJ_Segment as merged contiguous
 * extents. MigrateProjects_FixOrphanedSegs then re-merges those extents with segments tied to
 * projects through ROAD_History. MigrateProjects_RecordUnmigratedProjects reads the still-present
 * #OldFW_Project to log pieces that could not be mapped; all SQL runs on the shared _Transaction.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using DALRINOR.Common.WinForms;
using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.Core;
//using DALRINOR.Roadsoft.Shared.PCL.Migration;
using DALRINOR.Common.Extensions.PCL;
using VELVATEC.Common.DB.DALUtils;
namespace VELVATEC.Roadsoft.TalvaDor
{
	partial class Migration
	{
		#region Private methods

		/// <summary>
		/// Runs the whole project migration. It returns without touching anything when PROJ_Segment
		/// is empty, and it wraps any failure in a CoreException that carries the status message.
		/// </summary>
		private void MigrateProjects()
		{
			string sMessage = "Migrating Projects";
			try
			{
				// The early return also skips both helper methods, so no status is shown and no
				// temp tables are created.
				if(!CommonDBUtils.TableHasRows("dbo.PROJ_Segment", _Transaction))
					return;

				_StatusForm.SetStatus(sMessage);

				// Temp tables live for the whole session, so any leftover copy is dropped before
				// CREATE TABLE would fail on it.
				DropTempTable("#OldFW_Project");

				#region Migrate Destinations
				// Columns starting with o hold the old referencing and columns starting with n
				// hold the new one. The -1 and '-1' defaults mark an end as unmapped, which later
				// statements test with "<1". numeric(6,3) holds milepoints up to 999.999.
				string sSql = "CREATE TABLE #OldFW_Project (oID int NOT NULL, oPRNo int NOT NULL DEFAULT(-1), oBmp numeric(6, 3) DEFAULT(-1), oEmp numeric(6, 3) DEFAULT(-1), nBPRNO int DEFAULT(-1), nBFWSeg int DEFAULT(-1), nBmp numeric(6, 3) DEFAULT(-1), nEmp Numeric(6, 3) DEFAULT(-1), nEPRNO int DEFAULT(-1), nEFWSeg int DEFAULT(-1), BPT varchar(40) DEFAULT('-1'), EPT varchar(40) DEFAULT('-1'), bNew bit DEFAULT(0))";
				Inline.ExecuteNonQuery(_Transaction, sSql);

				//HACK! Some customers' Project_Segments tables have duplicate records for a Project/PR-number/BMP/EMP combination,
				//which causes the destinations migration to recursively generate duplicate segments--n*n in the number of duplicates.
				//(This bug resulted in, for example, a 200-segment project becoming a 200,000,000-segment project!)
				//Here's a hack to get around it by eliminating duplicates.
				sSql = @"WITH CTE_delete AS
                     (
                         SELECT ProjectID, PRNO, BMP, EMP, rid = ROW_NUMBER() OVER(PARTITION BY ProjectID, PRNo, BMP, EMP ORDER BY(SELECT NULL))
                         FROM [dbo].[PROJ_Segment]
                     )
                     DELETE FROM [CTE_delete]
                     WHERE rid > 1; ";
				Inline.ExecuteNonQuery(_Transaction, sSql);


				//Initially copy-in given projects:
				sSql = "INSERT INTO #OldFW_Project (oid, oPRNo, obmp, oemp, bNew) \r\n" +
					   "SELECT DISTINCT f.ProjectID, f.PRNo, seg.bmp, seg.Emp, 0 \r\n" +
					   "FROM dbo.PROJ_Segment f INNER JOIN dbo.ROAD_Segment seg ON f.PRNo=seg.PRNo \r\n" +
					   "WHERE seg.bmp>=f.Bmp AND seg.emp<=f.Emp";
				// Only road segments lying wholly inside a project extent are copied. For example,
				// a project on PR 5 from 1.000 to 3.000 over segments 0–1.5, 1.5–2.5 and 2.5–4
				// yields just the 1.5–2.5 piece.
				Inline.ExecuteNonQuery(_Transaction, sSql, 300);

				//determine project endpoints and split the projects.

				//
				//First up in this monstrocity: split projects if their end is not containted.
				//
				DropTempTable("#OldFW_SplitProjects");
				// For a mapping row where exactly one of obpt and oept is null, the break point is
				// its obmp when obpt is null and its oemp otherwise. Project pieces are cut there
				// so that each piece falls within one side of the break.
				sSql = "SELECT DISTINCT opr, CASE WHEN obpt is null THEN obmp ELSE oemp END as mp INTO #OldFW_SplitProjects FROM #NewFW_Migr WHERE (obpt is null AND oept is not null) OR (oept is null AND obpt is not null)";
				Inline.ExecuteNonQuery(_Transaction, sSql);
				
			    // This flag is set after every break point, whether or not any piece straddled it.
			    // The adapter write-back therefore runs whenever oprdt has any row.
			    bool splithappened = false;
				sSql = "SELECT DISTINCT oPR, MP FROM #OldFW_SplitProjects ORDER BY oPR, MP";
				using (DataTable oprdt = Inline.GetDataTable(_Transaction, sSql))
				{
					// Split-off rows are appended to dt in memory, and DataTable.Select also
					// returns added rows, so later points can split them again. For example, piece
					// 1.0–3.0 with points 1.5 and 2.5 becomes 1.0–1.5 plus new 1.5–3.0, and then
					// the second point cuts that new row into 1.5–2.5 and 2.5–3.0.
					sSql = "SELECT oID, oPRNo, obmp, oemp, bNew FROM #OldFW_Project ORDER BY oPRNo, oBMP";
					using (DataTable dt = Inline.GetDataTable(_Transaction, sSql))
					{
						int iRow = 0;
						int iTotal = oprdt.Rows.Count;
						int iProgress = 0;
						foreach (DataRow drPR in oprdt.Rows)
						{
							int iPRNo = (int)drPR["oPR"];
							decimal iMP = (decimal)drPR["MP"];
							// The filter is built by string formatting, so MP is rendered with the
							// invariant culture's decimal separator; oBMP < MP < oEMP picks only
							// pieces that strictly straddle the point, so a point equal to an
							// existing end never splits and rerunning after a split finds nothing
							// new.
							foreach (DataRow dr in dt.Select(string.Format(CultureInfo.InvariantCulture, "oPRNo={0} AND oBMP<{1} AND oEMP>{1}", iPRNo, iMP)))
							{
								DataRow newdr = dt.NewRow();
								newdr["oid"] = dr["oid"];
								newdr["oPRNo"] = iPRNo;
								newdr["oBmp"] = iMP;
								newdr["oEmp"] = dr["oEmp"];
								newdr["bNew"] = 1;

								dt.Rows.Add(newdr);

								//now actually correct ones we already have in the table.
								dr["oEMP"] = iMP;

								// The percentage counts break points handled, not pieces split,
								// and uses integer division: row 3 of 7 gives 42. The form is only
								// updated when the value changes.
								int iPercent = iRow* 100 / iTotal;
								if (iPercent != iProgress)
								{
									iProgress = iPercent;
									_StatusForm.UpdateProgress(iProgress);
								}
							}
							splithappened = true;
							iRow++;
						}
						
						if (splithappened)
						{
							// Pieces shortened in memory are Modified and go through
							// UpdateCommand, while appended pieces are Added and go through
							// InsertCommand. Unchanged rows are not sent.
							using (SqlDataAdapter da = new SqlDataAdapter())
							{
								da.UpdateCommand = (SqlCommand)_Transaction.CreateCommand();
								// In the database the original row still has its old end, so
								// "oBMP<@mp and oEMP>@mp" finds it, with @mp being the new end.
								// For example, a stored 1.0–3.0 row split at 1.5 matches and
								// becomes 1.0–1.5.
								da.UpdateCommand.CommandText = "UPDATE #OldFW_Project SET oEMP=@mp WHERE OID=@ID AND oPRNo=@pr AND oBMP<@mp and oEMP>@mp";
								da.UpdateCommand.Parameters.Add("@mp", SqlDbType.Decimal).SourceColumn = "oEMP";
								da.UpdateCommand.Parameters.Add("@ID", SqlDbType.Int).SourceColumn = "oid";
								da.UpdateCommand.Parameters.Add("@pr", SqlDbType.Int).SourceColumn = "oPRNo";

								da.InsertCommand = (SqlCommand)_Transaction.CreateCommand();
								// bNew is written as the literal 1 rather than taken from the row.
								da.InsertCommand.CommandText = "INSERT INTO #OldFW_Project (oid, oPRNo, obmp, oemp, bNew) " +
									" SELECT @oid, @prno, @bmp, @emp, 1";
								da.InsertCommand.Parameters.Add("@oid", SqlDbType.Int).SourceColumn = "oid";
								da.InsertCommand.Parameters.Add("@prno", SqlDbType.Int).SourceColumn = "oPRNo";
								da.InsertCommand.Parameters.Add("@bmp", SqlDbType.Decimal).SourceColumn = "oBmp";
								da.InsertCommand.Parameters.Add("@emp", SqlDbType.Decimal).SourceColumn = "oEmp";
								da.InsertCommand.Transaction = _Transaction;

								da.Update(dt);
								// Resets the progress bar after the write-back.
								_StatusForm.UpdateProgress(0);
							}
						}
					}
				}
				//now the begining of the road.
				sSql = "update #OldFW_Project set nbprno = m.npr, nbmp = cast(m.nbmp + ((t.obmp - m.obmp) / (m.oemp - m.obmp)) * (m.nemp - m.nbmp) as numeric (6,3)) "+
					"FROM #OldFW_Project t INNER JOIN  #NewFW_Migr m ON t.oPRNo = m.opr AND t.obmp >= m.obmp AND t.obmp < m.oemp " +
					"WHERE  m.revers <> 1;\r\n" +
				   "   update #OldFW_Project set neprno = m2.npr, nemp = cast(m2.nbmp + ((t.oemp - m2.obmp) / (m2.oemp - m2.obmp)) * (m2.nemp - m2.nbmp) as numeric (6,3)) "+
					"FROM  #OldFW_Project t INNER JOIN  #NewFW_Migr m2 ON t.oPRNo = m2.opr AND t.oemp > m2.obmp AND t.oemp <= m2.oemp " +
					"WHERE  m2.revers <> 1";
				// For mapping rows that are not reversed, each end is interpolated linearly. For
				// example, with old 2.000–4.000 mapped to new 10.000–11.000, a begin at 3.000
				// gives 10 + (1/2)·1 = 10.500. Begins match [obmp, oemp) and ends match (obmp,
				// oemp], so an end lying exactly on a boundary uses the row it closes.
				Inline.ExecuteNonQuery(_Transaction, sSql);


				//For segments that were added as realignment, not as extension, use different PR numbers.
				sSql = @"UPDATE #OldFW_Project SET nbprno = m.npr, nbmp = CAST(m.nbmp + ((t.obmp - m.nbmp) / (m.nemp - m.nbmp)) * (m.nemp - m.nbmp) as numeric (6,3)) 
	   FROM #OldFW_Project t INNER JOIN  #NewFW_Migr m ON t.oPRNo = m.npr AND t.obmp >= m.nbmp AND t.obmp < m.nemp
	   WHERE  m.revers <> 1 AND nbprno<1 AND m.opr=0; 
		 UPDATE #OldFW_Project SET neprno = m2.npr, nemp = CAST(m2.nbmp + ((t.oemp - m2.nbmp) / (m2.nemp - m2.nbmp)) * (m2.nemp - m2.nbmp) as numeric (6,3))
	   FROM  #OldFW_Project t INNER JOIN  #NewFW_Migr m2 ON t.oPRNo = m2.npr AND t.oemp > m2.nbmp AND t.oemp <= m2.nemp
	   WHERE  m2.revers <> 1 AND neprno<1 AND m2.opr=0; ";
				// Mapping rows with opr=0 have no old route and are matched on the new route
				// number instead. Only ends still holding the sentinel are filled. The factor
				// cancels out, so the result is the piece's own milepoint: 4 +
				// (4.2−4)/(nemp−4)·(nemp−4) = 4.2.
				Inline.ExecuteNonQuery(_Transaction, sSql);

				//here is where the 101-102 fork gets screwed up:
				sSql = "UPDATE #OldFW_Project set nBPRNO=g.npr, nBMP=g.minbmp\r\n" +
					"FROM #OldFW_Project l inner join (\r\n" +
					"  SELECT t.oID, m.npr, min(m.nbmp) as minbmp FROM #NewFW_Migr m\r\n" +
					"	 INNER JOIN #OldFW_Project t ON t.oPRNo = m.npr AND t.obmp <= m.nbmp AND t.oemp >= m.nemp\r\n" +
					"  WHERE m.revers <> 1 AND t.nbprno<1 AND m.opr=0 \r\n" +
					"  GROUP BY t.oID, m.npr\r\n" +
					"  ) g ON l.oID=g.oID; \r\n\r\n" +
				   "   UPDATE #OldFW_Project set nEPRNO=g.npr, nEMP=g.maxemp\r\n" +
					"FROM #OldFW_Project l inner join (\r\n" +
					"  SELECT t.oID, m.npr, max(m.nemp) as maxemp FROM #NewFW_Migr m\r\n" +
					"	 INNER JOIN #OldFW_Project t ON t.oPRNo = m.npr AND t.obmp <= m.nbmp AND t.oemp >= m.nemp\r\n" +
					"  WHERE m.revers <> 1 AND t.neprno<1 AND m.opr=0 \r\n" +
					"  GROUP BY t.oID, m.npr\r\n" +
					"  ) g ON l.oID=g.oID; ";
				// Among the opr=0 rows that lie wholly inside a still-unmapped piece, the begin
				// takes their smallest nbmp and the end takes their largest nemp. These are
				// grouped per project ID and new route number.
				Inline.ExecuteNonQuery(_Transaction, sSql);


				//NOW do the same for fork identifications in reverse order (with mirror updates).
				sSql = "update #OldFW_Project set neprno = m.npr, nemp = cast(m.nemp - ((t.obmp - m.obmp) / (m.oemp - m.obmp)) * (m.nemp - m.nbmp)as numeric (6,3)) "+
					"FROM  #OldFW_Project t INNER JOIN  #NewFW_Migr m ON t.oPRNo = m.opr AND t.obmp >= m.obmp AND t.obmp < m.oemp " +
					"WHERE  m.revers = 1;\r\n" +
				   "   update #OldFW_Project set nbprno = m2.npr, nbmp = cast(m2.nemp - ((t.oemp - m2.obmp) / (m2.oemp - m2.obmp)) * (m2.nemp - m2.nbmp) as numeric (6,3)) " +
					"FROM  #OldFW_Project t INNER JOIN  #NewFW_Migr m2 ON t.oPRNo = m2.opr AND t.oemp > m2.obmp AND t.oemp <= m2.oemp " +
					"WHERE  m2.revers = 1";
				// Reversed rows run against the new route's direction, so the old begin sets the
				// new end and the old end sets the new begin, both counting back from nemp. For
				// example, with old 2–4 mapped to new 10–11 reversed, piece 3–4 gets nemp 11−0.5 =
				// 10.5 and nbmp 11−1 = 10.0. These updates run last, so they overwrite earlier
				// values for matching pieces.
				Inline.ExecuteNonQuery(_Transaction, sSql);

				//Match projects to completed segments and update #OldFW_Project with begin and end BPT/EPTs and Project_Segment
		 		//NEW Way: Use each project's begin and end markers to determine BPT and EPT:
				sSql = "UPDATE #OldFW_Project SET #OldFW_Project.nBFWSeg = #NewFW_FW_FWSegMst.ID, #OldFW_Project.BPT = #NewFW_FW_FWSegMst.BPT " +
					"FROM #OldFW_Project INNER JOIN #NewFW_FW_FWSegMst ON #OldFW_Project.nBPRNo = #NewFW_FW_FWSegMst.PRNo " +
					"AND #OldFW_Project.nBMP >= #NewFW_FW_FWSegMst.BMP AND #OldFW_Project.nBMP < #NewFW_FW_FWSegMst.EMP;\r\n" +
				   "   UPDATE #OldFW_Project SET #OldFW_Project.nEFWSeg = #NewFW_FW_FWSegMst.ID, #OldFW_Project.EPT = #NewFW_FW_FWSegMst.EPT " +
					"FROM #OldFW_Project INNER JOIN #NewFW_FW_FWSegMst ON #OldFW_Project.nEPRNo = #NewFW_FW_FWSegMst.PRNo " +
					"AND #OldFW_Project.nEMP > #NewFW_FW_FWSegMst.BMP AND #OldFW_Project.nEMP <= #NewFW_FW_FWSegMst.EMP";
				// Finds the framework segment holding each mapped end, using [BMP, EMP) for the
				// begin and (BMP, EMP] for the end. Pieces with no match keep ID -1 and point
				// '-1', and that is what MigrateProjects_RecordUnmigratedProjects later counts.
				Inline.ExecuteNonQuery(_Transaction, sSql);

				sSql = "UPDATE #OldFW_Project SET #OldFW_Project.nBFWSeg = #NewFW_FW_FWSegMst.ID, #OldFW_Project.BPT = #NewFW_FW_FWSegMst.BPT " +
					"FROM #OldFW_Project INNER JOIN #NewFW_FW_FWSegMst ON #OldFW_Project.nBPRNo = #NewFW_FW_FWSegMst.PRNo " +
					"AND #OldFW_Project.nBMP >= #NewFW_FW_FWSegMst.BMP AND #OldFW_Project.nBMP < #NewFW_FW_FWSegMst.EMP WHERE #OldFW_Project.nBFWSeg < 1;\r\n" +
				   "   UPDATE #OldFW_Project SET #OldFW_Project.nEFWSeg = #NewFW_FW_FWSegMst.ID, #OldFW_Project.EPT = #NewFW_FW_FWSegMst.EPT " +
					"FROM #OldFW_Project INNER JOIN #NewFW_FW_FWSegMst ON #OldFW_Project.nEPRNo = #NewFW_FW_FWSegMst.PRNo " +
					"AND #OldFW_Project.nEMP > #NewFW_FW_FWSegMst.BMP AND #OldFW_Project.nEMP <= #NewFW_FW_FWSegMst.EMP WHERE #OldFW_Project.nEFWSeg < 1";
				// Runs the same lookups again, restricted to pieces whose segment ID is still
				// unmatched.
				Inline.ExecuteNonQuery(_Transaction, sSql);
				
				// PROJ_Segment is cleared only after every read of it above and is rebuilt below.
				EmptyTable("dbo.PROJ_Segment");

				DropTempTable("#fltsegs");
				// The key rejects two extents of one project and route that start at the same
				// milepoint. Such an insert throws, and the error ends up in the CoreException.
				sSql = "CREATE TABLE #fltsegs (ProjectID int NOT NULL, PRNo int NOT NULL, BMP DECIMAL(6,3), EMP DECIMAL(6,3), PRIMARY KEY (ProjectID, PRNo, Bmp))";
				Inline.ExecuteNonQuery(_Transaction, sSql);

				//merge the contiguous pieces of each project into single extents
				DropTempTable("#mps");
				DropTempTable("#first");
				DropTempTable("#last");
				// A piece is marked first when no other piece of the same project and route ends
				// at its bmp, and last when none begins at its emp. Numbering firsts by bmp and
				// lasts by emp pairs the nth run start with the nth run end: pieces 1–2, 2–3 and
				// 5–6 give 1–3 and 5–6. Only pieces with a begin segment found and positive length
				// are merged, keyed by the begin route number.
				sSql = "CREATE TABLE #mps (ProjectID int NOT NULL, PRNo int NOT NULL, bmp decimal(6,3) NOT NULL, emp decimal(6,3), bFirst bit default(0), \r\n" +
					"bLast bit default(0), PRIMARY KEY (ProjectID, PRNo, bmp)); \r\n" +
					"INSERT INTO #mps (ProjectID, PRNo, BMP, EMP) SELECT DISTINCT oid, nBPRNo, nBMP, nEMP FROM #OldFW_Project WHERE nBFWSeg > 0 AND nBMP<nEMP;\r\n" +
					"UPDATE #mps set #mps.bFirst=1 FROM #mps LEFT JOIN #mps mp2 ON #mps.ProjectID=mp2.ProjectID AND #mps.PRNo=mp2.PRNo AND #mps.bmp=mp2.emp WHERE mp2.emp is null;\r\n" +
					"UPDATE #mps set #mps.bLast=1 FROM #mps LEFT JOIN #mps mp2 ON #mps.ProjectID=mp2.ProjectID AND #mps.PRNo=mp2.PRNo AND #mps.emp=mp2.bmp WHERE mp2.bmp is null;\r\n" +
					"create table #first (RNum int, ProjectID int NOT NULL, PRNo int NOT NULL, bmp decimal(6,3) NOT NULL, PRIMARY KEY (RNum, ProjectID, PRNo, bmp));\r\n" +
					"INSERT INTO #first SELECT ROW_NUMBER() OVER(PARTITION BY ProjectID, PRNo ORDER BY Bmp), ProjectID, PRNo, Bmp FROM #mps WHERE bFirst=1;\r\n" +
					"create table #last (RNum int, ProjectID int NOT NULL, PRNo int NOT NULL, emp decimal(6,3) NOT NULL, PRIMARY KEY (RNum, ProjectID, PRNo, emp));\r\n" +
					"INSERT INTO #last SELECT ROW_NUMBER() OVER(PARTITION BY ProjectID, PRNo ORDER BY Emp), ProjectID, PRNo, Emp FROM #mps WHERE bLast=1;\r\n" +
					"INSERT INTO #fltsegs (ProjectID, PRNo, BMP, EMP) \r\n" +
					"SELECT #first.ProjectID, #first.PRNo, #first.bmp, #last.emp FROM #first INNER JOIN #last ON #first.ProjectID=#last.ProjectID AND #first.PRNo=#last.PRNo AND #first.RNum=#last.RNum;";
				Inline.ExecuteNonQuery(_Transaction, sSql, 300);

				sSql = "INSERT INTO PROJ_Segment (ProjectID, PRNo, BMP, EMP) \r\n" +
					"               SELECT * FROM #fltsegs ";
				// SELECT * relies on #fltsegs keeping the column order ProjectID, PRNo, BMP, EMP.
				Inline.ExecuteNonQuery(_Transaction, sSql);

				// FixOrphanedSegs must follow the rebuild because it reads the new PROJ_Segment,
				// and RecordUnmigrated needs #OldFW_Project, which is still present.
				MigrateProjects_FixOrphanedSegs();
				MigrateProjects_RecordUnmigratedProjects();

				_StatusForm.SetStatusComplete(sMessage);

				#endregion //"Migrate Destinations"
			}
			catch (Exception ex)
			{
				// The message reads "An exception was thrown Migrating Projects.", and the
				// original exception is kept as the inner one.
				throw new CoreException("An exception was thrown " + sMessage + ".", ex);
			}
		}

		/// <summary>
		/// Rebuilds PROJ_Segment in a single batch. It expands the current extents into the road
		/// segments they cover, adds segments whose ROAD_History rows name a positive ProjectID and
		/// are not already listed, and merges contiguous runs with the same first/last pairing.
		/// Only projects that exist in PROJECT are written back. The #mps, #first and #last tables
		/// left by MigrateProjects are still on the session, which is why each is dropped before
		/// being recreated.
		/// </summary>
		private void MigrateProjects_FixOrphanedSegs()
		{
			string sSql = @"
IF (SELECT OBJECT_ID('tempdb..#ProjSegs')) IS NOT NULL DROP TABLE #ProjSegs;
CREATE TABLE #ProjSegs (ProjectID int, PRNo int, Bmp decimal(7,3), Emp decimal(7,3), PRIMARY KEY (ProjectID, PRNo, Bmp))

INSERT INTO #ProjSegs 
SELECT DISTINCT f.ProjectID, f.PRNo, seg.bmp, seg.Emp
FROM dbo.PROJ_Segment f INNER JOIN dbo.ROAD_Segment seg ON f.PRNo=seg.PRNo 
WHERE seg.bmp>=f.Bmp AND seg.emp<=f.Emp

IF (SELECT OBJECT_ID('tempdb..#HistSegs')) IS NOT NULL DROP TABLE #HistSegs;
CREATE TABLE #HistSegs (ProjectID int, PRNo int, Bmp decimal(7,3), Emp decimal(7,3), PRIMARY KEY (ProjectID, PRNo, Bmp))

INSERT INTO #HistSegs
SELECT DISTINCT h.ProjectID, seg.PRNo, seg.Bmp, seg.Emp
FROM dbo.ROAD_History h INNER JOIN dbo.ROAD_Segment seg ON h.SegmentID=seg.ID
WHERE ISNULL(h.ProjectID,0)>0

INSERT INTO #ProjSegs
SELECT hSeg.*
FROM #HistSegs hSeg LEFT JOIN #ProjSegs pSeg ON hSeg.ProjectID=pSeg.ProjectID 
	AND hseg.PRNo=pseg.PRNo AND hSeg.Bmp=pseg.Bmp AND hSeg.Emp=pSeg.Emp
WHERE pSeg.ProjectID is null

IF (SELECT OBJECT_ID('tempdb..#mps')) IS NOT NULL DROP TABLE #mps;
CREATE TABLE #mps (ProjectID int NOT NULL, PRNo int NOT NULL, bmp decimal(6,3) NOT NULL, emp decimal(6,3), bFirst bit default(0), 
bLast bit default(0), PRIMARY KEY (ProjectID, PRNo, bmp)); 
INSERT INTO #mps (ProjectID, PRNo, BMP, EMP) SELECT * FROM #ProjSegs WHERE BMP<EMP;
UPDATE #mps set #mps.bFirst=1 FROM #mps LEFT JOIN #mps mp2 ON #mps.ProjectID=mp2.ProjectID AND #mps.PRNo=mp2.PRNo AND #mps.bmp=mp2.emp WHERE mp2.emp is null;
UPDATE #mps set #mps.bLast=1 FROM #mps LEFT JOIN #mps mp2 ON #mps.ProjectID=mp2.ProjectID AND #mps.PRNo=mp2.PRNo AND #mps.emp=mp2.bmp WHERE mp2.bmp is null;
IF (SELECT OBJECT_ID('tempdb..#first')) IS NOT NULL DROP TABLE #first;
create table #first (RNum int, ProjectID int NOT NULL, PRNo int NOT NULL, bmp decimal(6,3) NOT NULL, PRIMARY KEY (RNum, ProjectID, PRNo, bmp));
INSERT INTO #first SELECT ROW_NUMBER() OVER(PARTITION BY ProjectID, PRNo ORDER BY Bmp), ProjectID, PRNo, Bmp FROM #mps WHERE bFirst=1;
IF (SELECT OBJECT_ID('tempdb..#last')) IS NOT NULL DROP TABLE #last;
create table #last (RNum int, ProjectID int NOT NULL, PRNo int NOT NULL, emp decimal(6,3) NOT NULL, PRIMARY KEY (RNum, ProjectID, PRNo, emp));
INSERT INTO #last SELECT ROW_NUMBER() OVER(PARTITION BY ProjectID, PRNo ORDER BY Emp), ProjectID, PRNo, Emp FROM #mps WHERE bLast=1;

IF (SELECT OBJECT_ID('tempdb..#MergedSegs')) IS NOT NULL DROP TABLE #MergedSegs;
CREATE TABLE #MergedSegs (ProjectID int, PRNo int, Bmp decimal(7,3), Emp decimal(7,3), PRIMARY KEY (ProjectID, PRNo, Bmp))

INSERT INTO #MergedSegs (ProjectID, PRNo, BMP, EMP) 
SELECT #first.ProjectID, #first.PRNo, #first.bmp, #last.emp FROM #first INNER JOIN #last ON #first.ProjectID=#last.ProjectID AND #first.PRNo=#last.PRNo AND #first.RNum=#last.RNum;

TRUNCATE TABLE dbo.PROJ_Segment

INSERT INTO dbo.PROJ_Segment
SELECT DISTINCT mSegs.* FROM #MergedSegs mSegs INNER JOIN dbo.PROJECT p ON mSegs.ProjectID=p.ID 

DROP TABLE #ProjSegs
DROP TABLE #HistSegs
DROP TABLE #mps
DROP TABLE #first
DROP TABLE #last
DROP TABLE #MergedSegs";
			// The whole batch, including the final temp-table drops, runs as one command on the
			// transaction.
			Inline.ExecuteNonQuery(_Transaction, sSql);
		}

		/// <summary>
		/// When any piece failed to map, this copies the Project columns together with the old
		/// route and milepoints into dbo.MIGR_ProjectNotMigrated. It then fills in road names from
		/// ROAD_AliasPR.
		/// </summary>
		private void MigrateProjects_RecordUnmigratedProjects()
		{
			string sMessage = "Recording unmigrated projects";
			try
			{
				_StatusForm.SetSubStatus(sMessage);

				// Counts pieces whose begin segment stayed unmatched or that collapsed to zero or negative
				// length.
				string sSql = "SELECT count(oID) FROM #OldFW_Project WHERE nBFWSeg<1 OR nBMP>=nEMP";
				object countval = Inline.GetScalar(_Transaction, sSql);
				if(Convert.ToInt32(countval ?? 0) > 0)
				{
					// The list makes sure the table is created only once per migration run.
					if(!_UnmigratedTableList.Contains("dbo.MIGR_ProjectNotMigrated"))
					{
						_UnmigratedTableList.Add("dbo.MIGR_ProjectNotMigrated");
						// SELECT INTO builds the table with Project's columns, the old PRNo, BMP
						// and EMP, and four varchar(255) text columns. The Project.ID=-1 filter
						// keeps rows out unless a project has that ID.
						sSql = "SELECT Project.*, #OldFW_Project.oBMP as BMP, #OldFW_Project.oPRNo AS PRNo, #OldFW_Project.oEmp AS EMP, \r\nCAST('' AS varchar(255)) as RoadName, CAST('' AS varchar(255)) as SortName, CAST('' AS varchar(255)) as FromDesc, CAST('' AS varchar(255)) as ToDesc\r\nINTO dbo.MIGR_ProjectNotMigrated \r\nFROM #OldFW_Project INNER JOIN Project ON #OldFW_Project.oID = Project.ID WHERE Project.ID=-1";
						Inline.ExecuteNonQuery(_Transaction, sSql);
					}

					// One row is inserted per failed piece, so a project with several failed
					// pieces appears several times. FromDesc and ToDesc stay empty.
					sSql = "INSERT INTO dbo.MIGR_ProjectNotMigrated \r\nSELECT Project.*, #OldFW_Project.oBMP as BMP, #OldFW_Project.oPRNo AS PRNo, #OldFW_Project.oEmp AS EMP, '' AS RoadName, '' AS SortName, '' AS FromDesc, '' as ToDesc \r\nFROM #OldFW_Project INNER JOIN Project ON #OldFW_Project.oID = Project.ID \r\nWHERE nBFWSeg<1 OR nBMP>=nEMP";
					Inline.ExecuteNonQuery(_Transaction, sSql);

					// The join on the old route number updates every row in the table, including
					// rows added by earlier calls.
					sSql = "UPDATE dbo.MIGR_ProjectNotMigrated set dbo.MIGR_ProjectNotMigrated.RoadName = ROAD_AliasPR.FullName, dbo.MIGR_ProjectNotMigrated.SortName = ROAD_AliasPR.Name \r\nFROM dbo.MIGR_ProjectNotMigrated \r\nINNER JOIN ROAD_AliasPR ON dbo.MIGR_ProjectNotMigrated.PRNo = ROAD_AliasPR.PRNo ";
					Inline.ExecuteNonQuery(_Transaction, sSql);
				}
			}
			catch(Exception ex)
			{
				// Errors are wrapped with this step's message and keep the original exception as
				// the inner one.
				throw new CoreException("An exception was thrown " + sMessage + ".", ex);
			}
		}
		#endregion //Private methods
	}
}
