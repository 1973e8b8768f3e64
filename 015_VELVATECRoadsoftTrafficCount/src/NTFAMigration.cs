/*
 * Moves an NTFA import CSV of route spans with AADT values forward by one framework version and
 * rewrites the file in place. MigrateNTFAImportForward opens one SQL Server connection and
 * transaction, confirms through Prepare_EnsureFWData that local framework data for the target
 * version exists, then creates session temp tables, bulk-loads the new segment master and the
 * migration mapping from the framework zip, and loads the CSV rows into #NTFAImport. Four
 * migration steps then run in a fixed order over shared temp tables: expand spans against
 * migration rows, split them at migration boundaries, map milepoints onto the new routes, and
 * merge contiguous pieces back into #NTFAImport. The static fields carry the view manager, CSV
 * path and target version info between steps, so Prepare_EnsureFWData must run before
 * ImportNewFWData.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Entity.Storage.TSQL;
using SmartPropertyGrid;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using VELVATEC.Common.DB.DALUtils;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.TrafficCount
{
	/// <summary>
	/// Has no instance state; every member is static and MigrateNTFAImportForward is the only
	/// non-private entry point.
	/// </summary>
	internal class NTFAMigration
	{
		/// <summary>
		/// Set at the start of each MigrateNTFAImportForward call; Prepare_EnsureFWData reads the
		/// current framework version info and the hosting form from it.
		/// </summary>
		private static ViewManager _ViewManager;
		/// <summary>
		/// Built by Prepare_EnsureFWData; its MapVersion, which becomes importVersion + 1, picks
		/// the FWSegMstV and MigrV text files that ImportNewFWData extracts.
		/// </summary>
		private static FWVersionInfo _ExpectedFWVersionInfo;

		/// <summary>
		/// The same path is read by ImportNTFAToTempTable and then deleted and rewritten by
		/// SaveToCSV with the migrated rows.
		/// </summary>
		private static string _NTFAImportCSVPath;

		/// <summary>
		/// Migrate NTFA import when framework to a higher version
		/// </summary>
		public static bool MigrateNTFAImportForward(ViewManager viewManager, int importVersion, int currVersion, string csvPath)
		{
			_ViewManager = viewManager;
			_NTFAImportCSVPath = csvPath;

			// Framework text files are extracted here and deleted again by ImportTextFile once
			// their lines are read.
			var tmpFolder = Path.Combine(Path.GetTempPath(), @"RSFWData");

			// The cast means only SQL Server connections work here, and the SqlBulkCopy calls rely
			// on that too. The # temp tables exist only in this connection's session, so every
			// step is passed this transaction.
			using (DbConnection conn = ((SqlServerConnectionInfo) CoreUtils.GlobalUserInfo.ConnectionInfo).CreateConnection())
			{
				conn.Open();
				var transaction = conn.BeginTransaction();

				// When the framework data for the target version is missing, the user has already
				// been told and the method falls through to return false without touching the CSV.
				if (Prepare_EnsureFWData(importVersion, currVersion))
				{
					// The order matters: temp tables must exist before the framework data and CSV
					// rows are loaded, and the migration steps read both.
					CreateTempTables(transaction);
					ImportNewFWData(tmpFolder, importVersion, currVersion, transaction);
					ImportNTFAToTempTable(_NTFAImportCSVPath, transaction);
					MigrateNTFAImport(transaction);
                    // Stamps every migrated row with the next version, e.g. importVersion 14 gives
                    // FWVersion 15, replacing the per-row value carried through the migration.
                    DAL.Inline.ExecuteNonQuery(transaction, "UPDATE #NTFAImport SET FWVersion=@NewFWV",  new object [] { "@NewFWV", (importVersion + 1) });

                    // Written while the connection is still open, because the migrated rows exist
                    // only in the session's #NTFAImport.
                    SaveToCSV(transaction, _NTFAImportCSVPath);

					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Runs the four steps in order; each reads the temp table the previous one built, and any
		/// failure is wrapped in a CoreException naming this stage.
		/// </summary>
		private static void MigrateNTFAImport(DbTransaction transaction)
        {
            string step = "Migrating NTFA Import";
            try
            {
                MigrateManualRoadFilters_ExpandSegments(transaction);
                MigrateManualRoadFilters_SplitSegments(transaction);
                MigrateManualRoadFilters_MigrateMilepoints(transaction);
                MigrateManualRoadFilters_PopulateMigratedSegments(transaction);
            }
            catch (Exception exc)
            {
                throw new CoreException("An exception was thrown " + step + ".", exc);
            }
        }

        /// <summary>
        /// Builds #OldFW_RoadNetworks, one row per import span that touches the migration mapping,
        /// as the working set for splitting and remapping.
        /// </summary>
        private static void MigrateManualRoadFilters_ExpandSegments(DbTransaction transaction)
        {
            string step = "Expanding segments for migration";
            try
            {
                DropTempTable("#OldFW_RoadNetworks", transaction);
                // o-prefixed columns hold the span on the old route; n-prefixed columns, BPT and
                // EPT receive the new route, milepoints, segment IDs and points later. The -1 and
                // empty defaults mark values not yet mapped.
                string sql = @"CREATE TABLE #OldFW_RoadNetworks (oID int NOT NULL, oPRNo int NOT NULL DEFAULT(-1), oBmp numeric(6, 3) DEFAULT(-1) , oEmp numeric(6, 3) DEFAULT(-1) , 
   nBPRNO int DEFAULT(-1), nBFWSeg int DEFAULT(-1) , nBmp numeric(6, 3) DEFAULT(-1) , nEmp Numeric(6, 3) DEFAULT(-1) , nEPRNO int DEFAULT(-1) , 
   nEFWSeg int DEFAULT(-1) , BPT varchar(40) DEFAULT(''),  EPT varchar(40) DEFAULT(''),  bNew bit DEFAULT(0), AADT int NULL, AADT_Year int NULL, FWVersion int NULL, PRIMARY KEY (oID, oPRNo, oBmp, oEmp)); 
CREATE INDEX tmpRoadNetworks_IX_ID ON #OldFW_RoadNetworks (oID)";

                DAL.Inline.ExecuteNonQuery(transaction, sql, 300);

                // Each import span that overlaps at least one migration row on its route gets one
                // row, keeping the span's own ends; the split step cuts it at migration points.
                sql = @"INSERT INTO #OldFW_RoadNetworks (oid, oPRNo, obmp, oemp, bNew, AADT, AADT_Year, FWVersion) 
SELECT DISTINCT f.FilterID, f.PRNo, f.Bmp, f.Emp, 0, AADT, AADT_Year, FWVersion 
FROM #NTFAImport f INNER JOIN #NewFW_Migr seg ON f.PRNo=seg.OPR 
WHERE seg.OBMP<f.Emp AND seg.OEMP>f.Bmp";

                // Overlap is strict on both sides: span 0.5–2.0 and migration row 1.0–3.0 on the
                // same route match, since 1.0 < 2.0 and 3.0 > 0.5, but a row starting exactly at
                // 2.0 does not. Spans with no overlapping row are not inserted, so they are absent
                // when PopulateMigratedSegments refills #NTFAImport.
                DAL.Inline.ExecuteNonQuery(transaction, sql, 300);
            }
            catch (Exception exc)
            {
                throw new CoreException("An exception was thrown " + step + ".", exc);
            }
        }

        /// <summary>
        /// Cuts each working span at the migration boundaries lying strictly inside it, so every
        /// piece later maps through a single migration row.
        /// </summary>
        private static void MigrateManualRoadFilters_SplitSegments(DbTransaction transaction)
        {
            try
            {
                DropTempTable("#OldFW_SplitRoadNetworks", transaction);
                // Candidate cut points are the start milepoints of migration rows whose OBPT or
                // OEPT differs from OBPT1 or OEPT1. Because (opr, mp) is the primary key, two such
                // rows starting at one milepoint on a route make this insert fail.
                var sql = @"CREATE TABLE #OldFW_SplitRoadNetworks (opr int NOT NULL, mp decimal(6,3) NOT NULL, NumRecs smallint NOT NULL DEFAULT(1), bSplit bit NOT NULL DEFAULT(0), AADT int NULL, AADT_Year int NULL, FWVersion int NULL, PRIMARY KEY (opr, mp)); " + Environment.NewLine
                   + "   INSERT INTO #OldFW_SplitRoadNetworks (opr, mp) SELECT opr, obmp FROM #NewFW_Migr WHERE obpt<>obpt1 OR oept<>oept1";
                DAL.Inline.ExecuteNonQuery(transaction, sql, 300);

                // NumRecs becomes 2 where another such row ends at the same milepoint, so NumRecs
                // > 1 marks a point that both ends one qualifying row and starts the next. Rows
                // ending at 0 are not counted.
                sql = "UPDATE #OldFW_SplitRoadNetworks SET numrecs=numrecs+1 FROM #OldFW_SplitRoadNetworks INNER JOIN #NewFW_Migr migr on #OldFW_SplitRoadNetworks.oPR=migr.oPR And #OldFW_SplitRoadNetworks.MP=migr.oemp WHERE (obpt<>obpt1 Or oept<>oept1) AND oemp>0";
                DAL.Inline.ExecuteNonQuery(transaction, sql, 300);

                // A point becomes a cut only when it lies strictly inside a working span on its
                // route; a point equal to a span end needs no cut.
                sql = "UPDATE #OldFW_SplitRoadNetworks SET bSplit=1 FROM #OldFW_SplitRoadNetworks INNER JOIN #OldFW_RoadNetworks ON #OldFW_SplitRoadNetworks.oPR=#OldFW_RoadNetworks.oPRNo WHERE #OldFW_SplitRoadNetworks.MP>#OldFW_RoadNetworks.oBmp AND #OldFW_SplitRoadNetworks.MP<#OldFW_RoadNetworks.oEmp AND #OldFW_SplitRoadNetworks.NumRecs>1";
                DAL.Inline.ExecuteNonQuery(transaction, sql, 300);

                bool bIsNew = false;

                // The cutting is done in memory on this ordered copy, which is then written back
                // as a whole.
                using (DataTable dtReplace = DAL.Inline.GetDataTable(transaction, "SELECT * FROM #OldFW_RoadNetworks ORDER BY oPRNo, obmp"))
                {
                    using (DataTable dtHosts = DAL.Inline.GetDataTable(transaction, "SELECT DISTINCT oPR, MP FROM #OldFW_SplitRoadNetworks WHERE bSplit=1 ORDER BY oPR, MP"))
                    {
                        int currVal = 0;
                        int maxVals = dtHosts.Rows.Count;
                        int prevVal = 0;

                        // Cut points come in route and milepoint order, and Select also sees rows
                        // added earlier, so each tail is cut again by later points. Span 0.5–2.0
                        // with points 1.0 and 1.5 first becomes 0.5–1.0 plus 1.0–2.0, then 1.0–2.0
                        // becomes 1.0–1.5 plus 1.5–2.0.
                        foreach (DataRow drHost in dtHosts.Rows)
                        {
                            var oPRNo = (int)drHost["oPR"];
                            var oBMP = (decimal)drHost["MP"];

                            foreach (DataRow drReplace in dtReplace.Select($"oPRNo={oPRNo} AND oBMP<{oBMP} and oEMP>{oBMP}"))
                            {
                                // The new tail keeps the span's FilterID, AADT, year and version;
                                // its n-prefixed columns are not set here and are filled by
                                // MigrateMilepoints after the write-back.
                                DataRow drNew = dtReplace.NewRow();
                                drNew["oid"] = drReplace["oid"];
                                drNew["FWVersion"] = drReplace["FWVersion"];      
                                drNew["AADT"] = drReplace["AADT"];
                                drNew["AADT_Year"] = drReplace["AADT_Year"];

                                drNew["oPRNo"] = oPRNo;
                                drNew["obmp"] = oBMP;
                                drNew["oemp"] = drReplace["oEMP"];
                                drNew["bNew"] = true;

                                dtReplace.Rows.Add(drNew);

                                // Shortening the original to end at the cut keeps the pieces
                                // tiling the span with no overlap.
                                drReplace["oEMP"] = oBMP;

                                int percent = currVal * 100 / maxVals;
                                if (percent != prevVal) { prevVal = percent; }
                                bIsNew = true;
                            }
                        }
                    }
                       
                    // dtReplace holds every row, shortened originals and new tails alike, so the
                    // table is emptied and fully reloaded, but only when at least one cut was
                    // made.
                    if (bIsNew)
                    {
                        EmptyTable("#OldFW_RoadNetworks", transaction);
                        // SqlBulkCopy needs the concrete SqlConnection and SqlTransaction of this
                        // session to reach the # table.
                        SqlBulkCopy sbc = new SqlBulkCopy((SqlConnection) transaction.Connection, SqlBulkCopyOptions.Default, (SqlTransaction)transaction);
                        sbc.BatchSize = 500;
                        sbc.DestinationTableName = "#OldFW_RoadNetworks";
                        sbc.WriteToServer(dtReplace);
                    }    
                }           
            }
            catch (Exception)
            {
                throw;
            }
 
        }

        /// <summary>
        /// Maps each piece's old milepoints onto the new route by linear interpolation within the
        /// migration row containing them, then finds the new framework segments at both ends.
        /// </summary>
        private static void MigrateManualRoadFilters_MigrateMilepoints(DbTransaction transaction)
        {
            string step = "Migrating milepoints";
            try
            {
                // Begin points match rows on [OBMP, OEMP) and end points on (OBMP, OEMP]. Forward
                // example: row 1.0–3.0 maps to 10.0–14.0, so begin 1.5 gives 10.0 + (0.5 / 2.0) ×
                // 4.0 = 11.0. Reversed rows swap the ends: begin 1.5 gives nemp 14.0 − 0.25 × 4.0
                // = 13.0, and end 3.0 gives nbmp 14.0 − 1.0 × 4.0 = 10.0, so nBMP < nEMP still
                // holds. Unmatched ends keep −1.
                string sql = @"update #OldFW_RoadNetworks set nbprno = m.npr, nbmp = cast(m.nbmp + ((t.obmp - m.obmp) / (m.oemp - m.obmp)) * (m.nemp - m.nbmp)as numeric (6,3)) FROM #OldFW_RoadNetworks t INNER JOIN  #NewFW_Migr m ON t.oPRNo=m.opr AND t.obmp>=m.obmp AND t.obmp<m.oemp WHERE  m.revers<>1" + Environment.NewLine
                           + "   update #OldFW_RoadNetworks set neprno = m2.npr, nemp = cast(m2.nbmp + ((t.oemp - m2.obmp) / (m2.oemp - m2.obmp)) * (m2.nemp - m2.nbmp) as numeric (6,3)) FROM #OldFW_RoadNetworks t INNER JOIN  #NewFW_Migr m2 ON t.oPRNo=m2.opr AND t.oemp>m2.obmp AND t.oemp<=m2.oemp WHERE  m2.revers<>1" + Environment.NewLine
                           + "   update #OldFW_RoadNetworks set neprno = m.npr, nemp = cast(m.nemp - ((t.obmp - m.obmp) / (m.oemp - m.obmp)) * (m.nemp - m.nbmp)as numeric (6,3)) FROM #OldFW_RoadNetworks t INNER JOIN #NewFW_Migr m ON t.oPRNo=m.opr AND t.obmp>=m.obmp AND t.obmp<m.oemp WHERE  m.revers=1" + Environment.NewLine
                           + "   update #OldFW_RoadNetworks set nbprno = m2.npr, nbmp = cast(m2.nemp - ((t.oemp - m2.obmp) / (m2.oemp - m2.obmp)) * (m2.nemp - m2.nbmp) as numeric (6,3)) FROM #OldFW_RoadNetworks t INNER JOIN #NewFW_Migr m2 ON t.oPRNo=m2.opr AND t.oemp>m2.obmp AND t.oemp<=m2.oemp WHERE  m2.revers=1";
                DAL.Inline.ExecuteNonQuery(transaction, sql, 300);

                // join new FW Segments to #OldFW_RoadNetworks
                sql = "UPDATE #OldFW_RoadNetworks SET #OldFW_RoadNetworks.nBFWSeg=#NewFW_FW_FWSegMst.ID, #OldFW_RoadNetworks.BPT=#NewFW_FW_FWSegMst.BPT FROM #OldFW_RoadNetworks INNER JOIN #NewFW_FW_FWSegMst ON #OldFW_RoadNetworks.nBPRNo=#NewFW_FW_FWSegMst.PRNo  AND #OldFW_RoadNetworks.nBMP >= #NewFW_FW_FWSegMst.BMP AND #OldFW_RoadNetworks.nBMP < #NewFW_FW_FWSegMst.EMP" + Environment.NewLine
                        + "   UPDATE #OldFW_RoadNetworks SET #OldFW_RoadNetworks.nEFWSeg=#NewFW_FW_FWSegMst.ID, #OldFW_RoadNetworks.EPT=#NewFW_FW_FWSegMst.EPT FROM #OldFW_RoadNetworks INNER JOIN #NewFW_FW_FWSegMst ON #OldFW_RoadNetworks.nEPRNo=#NewFW_FW_FWSegMst.PRNo  AND #OldFW_RoadNetworks.nEMP > #NewFW_FW_FWSegMst.BMP AND #OldFW_RoadNetworks.nEMP <= #NewFW_FW_FWSegMst.EMP";
                // Segment lookup uses the same half-open rule: the begin point falls in [BMP, EMP)
                // and the end point in (BMP, EMP], so a piece ending at 12.0 belongs to the
                // segment ending there, not the one starting there. Unmatched pieces keep nBFWSeg
                // −1 and an empty BPT.
                DAL.Inline.ExecuteNonQuery(transaction, sql, 300);
            }
            catch (Exception exc)
            {
                throw new CoreException("An exception was thrown " + step + ".", exc);
            }
        }

        /// <summary>
        /// Rebuilds #NTFAImport from the mapped pieces, merging pieces of one filter that touch end
        /// to start on the same new route back into one span.
        /// </summary>
        private static void MigrateManualRoadFilters_PopulateMigratedSegments(DbTransaction transaction)
        {
            string step = "Populating migrated segments";
            try
            {
                // Emptied first, so after this step every row comes from #fltsegs and spans that
                // were never mapped are gone.
                EmptyTable("#NTFAImport", transaction);
                DropTempTable("#fltsegs", transaction);

                string sql = @"CREATE TABLE #fltsegs (FilterID int NOT NULL, PRNo int NOT NULL, BMP DECIMAL(6,3), EMP DECIMAL(6,3), AADT int NULL, AADT_Year int NULL, FWVersion int NULL, PRIMARY KEY (FilterID, PRNo, Bmp))";
                DAL.Inline.ExecuteNonQuery(transaction, sql);

                DropTempTable("#mps", transaction);
                DropTempTable("#first", transaction);
                DropTempTable("#last", transaction);

                // Only pieces whose begin found a new segment and whose length is positive enter
                // #mps. bFirst marks a piece that no other piece of the same filter and route ends
                // at; bLast marks one that no other piece starts from. Pieces 10.0–11.0, 11.0–12.5
                // and 13.0–14.0 give firsts 10.0 and 13.0 and lasts 12.5 and 14.0; pairing by row
                // number yields 10.0–12.5 and 13.0–14.0, each carrying its first piece's AADT.
                sql = @"CREATE TABLE #mps (FilterID int NOT NULL, PRNo int NOT NULL, bmp decimal(6,3) NOT NULL, emp decimal(6,3), bFirst bit default(0), 
bLast bit default(0), AADT int NULL, AADT_Year int NULL, FWVersion int NULL, PRIMARY KEY (FilterID, PRNo, bmp)); 
INSERT INTO #mps (FilterID, PRNo, BMP, EMP, AADT, AADT_Year, FWVersion) SELECT DISTINCT oid, nBPRNo, nBMP, nEMP, AADT, AADT_Year, FWVersion FROM #OldFW_RoadNetworks WHERE nBFWSeg > 0 AND nBMP<nEMP;
UPDATE #mps set #mps.bFirst=1 FROM #mps LEFT JOIN #mps mp2 ON #mps.FilterID=mp2.FilterID AND #mps.PRNo=mp2.PRNo AND #mps.bmp=mp2.emp WHERE mp2.emp is null;
UPDATE #mps set #mps.bLast=1 FROM #mps LEFT JOIN #mps mp2 ON #mps.FilterID=mp2.FilterID AND #mps.PRNo=mp2.PRNo AND #mps.emp=mp2.bmp WHERE mp2.bmp is null;
create table #first (RNum int, FilterID int NOT NULL, PRNo int NOT NULL, bmp decimal(6,3) NOT NULL, AADT int NULL, AADT_Year int NULL, FWVersion int NULL, PRIMARY KEY (RNum, FilterID, PRNo, bmp));
INSERT INTO #first SELECT ROW_NUMBER() OVER(PARTITION BY FilterID, PRNo ORDER BY Bmp), FilterID, PRNo, Bmp, AADT, AADT_Year, FWVersion FROM #mps WHERE bFirst=1;
create table #last (RNum int, FilterID int NOT NULL, PRNo int NOT NULL, emp decimal(6,3) NOT NULL, AADT int NULL, AADT_Year int NULL, FWVersion int NULL, PRIMARY KEY (RNum, FilterID, PRNo, emp));
INSERT INTO #last SELECT ROW_NUMBER() OVER(PARTITION BY FilterID, PRNo ORDER BY Emp), FilterID, PRNo, Emp, AADT, AADT_Year, FWVersion FROM #mps WHERE bLast=1;
INSERT INTO #fltsegs (FilterID, PRNo, BMP, EMP, AADT, AADT_Year, FWVersion) 
SELECT #first.FilterID, #first.PRNo, #first.bmp, #last.emp, #first.AADT, #first.AADT_Year, #first.FWVersion FROM #first INNER JOIN #last ON #first.FilterID=#last.FilterID AND #first.PRNo=#last.PRNo AND #first.RNum=#last.RNum;";

                DAL.Inline.ExecuteNonQuery(transaction, sql, 300);

                // IDENTITY_INSERT keeps each span's original FilterID; a span whose pieces landed
                // on two new routes comes back as two rows sharing one FilterID.
                sql = @"SET IDENTITY_INSERT #NTFAImport ON
                    INSERT INTO #NTFAImport (FilterID, PRNo, BMP, EMP, AADT, AADT_Year, FWVersion) SELECT FilterID, PRNo, BMP, EMP, AADT, AADT_Year, FWVersion FROM #fltsegs 
                    SET IDENTITY_INSERT #NTFAImport OFF";
                DAL.Inline.ExecuteNonQuery(transaction, sql, 300);
            }
            catch (Exception exc)
            {
                throw new CoreException("An exception was thrown " + step + ".", exc);
            }
        }

        private static void EmptyTable(string tableName, DbTransaction transaction)
        {
            DAL.Procs.ExecuteNonQuery(transaction, "dbo.UTIL_EmptyTable", 600, "@tableName", tableName);
        }

        private static void DropTempTable(string table, DbTransaction transaction)
        {
            // Looking the name up in tempdb drops the table only if this session already has it,
            // so each step can rebuild its tables from scratch.
            DAL.Inline.ExecuteNonQuery(transaction, $"IF (SELECT OBJECT_ID('tempdb..{table}')) IS NOT NULL DROP TABLE {table}");
        }

        private static void SaveToCSV(DbTransaction transaction, string ntfaImportCSVPath)
        {
            // FilterID is not written back, so the rewritten file has the same six data columns
            // the import reads.
            if(File.Exists(ntfaImportCSVPath))
            {
               File.Delete(ntfaImportCSVPath);
            }
            NTFAImportForm.WriteCSVDateTableToCSV(DAL.Inline.GetDataTable(transaction, "SELECT PRNo, BMP, EMP, AADT, AADT_Year, FWVersion FROM #NTFAImport"), ntfaImportCSVPath);
        }

        /// <summary>
        /// Create the temporary tables for the new framework data and the import
        /// </summary>
        private static void CreateTempTables(DbTransaction transaction)
        {
            try
            {
                // The column definitions of these permanent tables are copied to build matching
                // #NewFW_ tables.
                List<string> drNames = new List<string>();
                drNames.Add("FW_FWSegMst");
                drNames.Add("FW_Intersection");
                drNames.Add("ROAD_AliasPR");
                drNames.Add("ROAD_Curvature");
                drNames.Add("FW_FWSegIRRData");

                foreach (string doc in drNames)
                {
                    List<IDbDataParameter> _procParams = new List<IDbDataParameter>();
                    SqlParameter _value = new SqlParameter("@ReturnLine", SqlDbType.VarChar, 1280);
                    _value.Direction = ParameterDirection.Output;
                    _procParams.Add(_value);
                    // The procedure hands back the table's column list as text in the @ReturnLine
                    // output parameter, limited to 1280 characters.
                    DAL.Procs.ExecuteNonQueryWithOutput(transaction, "dbo.UTIL_ListFieldDefinitions", _procParams, "@Table_Name", doc);

                    string newTableColFormat = Convert.ToString(_value.Value);
                    string newTableFormat = string.Format("[#NewFW_{0}]", doc);

                    // For example, FW_FWSegMst yields [#NewFW_FW_FWSegMst], which ImportNewFWData
                    // fills and MigrateMilepoints joins to.
                    DAL.Inline.ExecuteNonQuery(transaction, String.Format("CREATE TABLE {0} ({1})", newTableFormat, newTableColFormat));
                }

                DropTempTable("#NewFW_Migr", transaction);
                // The column order of #NewFW_Migr matters because ImportTextFile fills it by field
                // position; the indexes serve the joins on OPR and old milepoints, and on NPR and
                // new milepoints.
                string sql =
                    "CREATE TABLE #NewFW_Migr (OPR int NULL, OBMP decimal(7, 3) NULL, OEMP decimal(7, 3) NULL, OBPT int NULL, OEPT int NULL, REVERS bit NULL, NPR int NULL, NBMP decimal(7, 3) NULL, NEMP decimal(7, 3) NULL, NBPT int NULL, NEPT int NULL, OBPT1 int NULL, OEPT1 int NULL, NBPT1 int NULL, NEPT1 int NULL, OCO1 int NULL, OCO2 int NULL, OCO3 int NULL, NCO1 int NULL, NCO2 int NULL, NCO3 int NULL);"
                    + Environment.NewLine
                    + "CREATE CLUSTERED INDEX [IX_migration_OPR] ON #NewFW_Migr (OPR);"
           + @"
            CREATE NONCLUSTERED INDEX [IX_migration_OPRMp] ON #NewFW_Migr (OPR, OBMP, OEMP);
            CREATE NONCLUSTERED INDEX [IX_migration_NPR] ON #NewFW_Migr (NPR);
            CREATE NONCLUSTERED INDEX [IX_migration_NPRMp] ON #NewFW_Migr (NPR, NBMP, NEMP);";
                DAL.Inline.ExecuteNonQuery(transaction, sql);


                // The identity FilterID numbers each CSV row from 1 and is the key that follows a
                // span through the splitting and the remerge.
                sql = "CREATE TABLE #NTFAImport (FilterID int NOT NULL IDENTITY(1,1), PRNo int NULL, BMP decimal(7, 3) NULL, EMP decimal(7,3) NULL, AADT int NULL, AADT_Year int NULL, FWVersion int NULL)";
                DAL.Inline.ExecuteNonQuery(transaction, sql);
            }
            catch (Exception exc)
            {
                throw new CoreException("An exception was thrown creating temporary tables.", exc);
            }
        }

        /// <summary>
        /// Exracts a specified file from the FWData and places it in a specified folder
        /// </summary>
        /// <param name="dataFile">Name of the file to extract</param>
        /// <param name="tempFWFolder">Folder to extract the file into</param>
        private static void ExtractFWDataFile(string dataFile, string tempFWFolder)
        {
            // A stale copy is removed first, so the existence check after unzipping proves this
            // extraction produced the file.
            if (File.Exists(Path.Combine(tempFWFolder, dataFile)))
            {
                File.Delete(Path.Combine(tempFWFolder, dataFile));
            }

            List<string> files = new List<string> { dataFile };
            // A shapefile is unusable without its .shx and .dbf companions, so those are cleared
            // and extracted with it.
            if (Path.GetExtension(dataFile).EqualsIgnoreCase(".shp"))
            {
                var name = Path.GetFileNameWithoutExtension(dataFile);
                if (File.Exists(Path.Combine(tempFWFolder, name + ".shx")))
                {
                    File.Delete(Path.Combine(tempFWFolder, name + ".shx"));
                }
                if (File.Exists(Path.Combine(tempFWFolder, name + ".dbf")))
                {
                    File.Delete(Path.Combine(tempFWFolder, name + ".dbf"));
                }

                files.Add(name + ".shx");
                files.Add(name + ".dbf");
            }

            SharedUtils.UnzipFilesFromArchive(Path.Combine(SharedUtils.FrameworkDataLocalFolder, DistributionInfo.FWDATA_ZIPFILENAME), files, tempFWFolder);

            // Thrown when the zip has no entry with that name.
            if (!File.Exists(Path.Combine(tempFWFolder, dataFile)))
            {
                throw new CoreException("FWData File does not contain " + dataFile);
            }
        }

        /// <summary>
        /// Depends on Prepare_EnsureFWData having set _ExpectedFWVersionInfo; with importVersion 14
        /// it loads FWSegMstV15.txt and MigrV15.txt. step is updated before each load so the
        /// wrapped exception names the file being imported.
        /// </summary>
        private static void ImportNewFWData(string tempFWFolder, int importVersion, int currVersion, DbTransaction transaction)
        {
            string step = "Emptying shape tables";
            try
            {
                string title = string.Format("Loading FW{0} Framework Data", _ExpectedFWVersionInfo.MapVersion);
                step = string.Format("Importing FW{0} Framework Segment Master", _ExpectedFWVersionInfo.MapVersion);

                string textFileBase = string.Format("FWSegMstV{0}.txt", _ExpectedFWVersionInfo.MapVersion);
                ExtractFWDataFile(textFileBase, tempFWFolder);

                string textFile;
                textFile = Path.Combine(tempFWFolder,textFileBase);
                ImportTextFile(textFile, "#NewFW_FW_FWSegMst", transaction);

                step = string.Format("Importing FW{0} Migration", _ExpectedFWVersionInfo.MapVersion);
                
                textFileBase = string.Format("MigrV{0}.txt", _ExpectedFWVersionInfo.MapVersion);
                ExtractFWDataFile(textFileBase, tempFWFolder);
                textFile = Path.Combine(tempFWFolder, textFileBase);
                ImportTextFile(textFile, "#NewFW_Migr", transaction);
            }
            catch (Exception exc)
            {
                throw new CoreException("An exception was thrown loading framework data: " + step, exc);
            }
        }

        /// <summary>
        /// Parses the CSV into a DataTable and sends it to #NTFAImport through a table-valued
        /// parameter.
        /// </summary>
        private static void ImportNTFAToTempTable(string csvPath, DbTransaction transaction)
        {
            DataTable dt = NTFAImportForm.BuildEmptyDataTable();
            using (var tfp = new TextFileParser(csvPath))
            {
                tfp.TextFieldType = FieldType.Delimited;
                tfp.ColumnDelimiter = ',';
                tfp.TrimResults = true;
                tfp.SkipEmptyRows = true;

                // The first Read consumes the header row, from which CheckColumns finds the index
                // of each of the six needed columns.
                tfp.Read();

                Tuple<int, int, int, int, int, int> colIndexes;
                NTFAImportForm.CheckColumns(tfp, out colIndexes);
                int minRow = 2; //first row after header is row number 2
                while (tfp.Read())
                {
                    minRow = Math.Min(minRow, tfp.FileRowNumber);
                    string prNoValue = tfp[colIndexes.Item1];
                    string BMPValue = tfp[colIndexes.Item2];
                    string EMPValue = tfp[colIndexes.Item3];
                    string labelValue = tfp[colIndexes.Item4];
                    string yearValue = tfp[colIndexes.Item5];
                    string FWVValue = tfp[colIndexes.Item6];

                    Tuple<int, decimal, decimal, int, short, int> v = null;
                    // Rows that ParseCSVRow rejects are skipped with no error, so they are missing
                    // from the migrated file.
                    if (NTFAImportForm.ParseCSVRow(prNoValue, BMPValue, EMPValue, labelValue, yearValue, FWVValue, out v))
                    {
                        DataRow dr = dt.NewRow();
                        dr.BeginEdit();
                        dr.ItemArray = new object[] { v.Item1, v.Item2, v.Item3, v.Item4, v.Item5, v.Item6 };
                        dr.EndEdit();
                        dt.Rows.Add(dr);
                    }
                }
            }

            // The procedure is dropped before the table type because SQL Server will not drop a
            // type still referenced by a procedure. These DDL statements go through the connection
            // info, not the open transaction.
            string sql = @"IF  EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[dbo].[ImportNTFADataTable]') AND type in (N'P', N'PC'))
                  DROP PROCEDURE [dbo].[ImportNTFADataTable]";
            DAL.Inline.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, sql);
            
            sql = @"IF EXISTS (SELECT * FROM sys.types WHERE is_table_type = 1 AND name = 'NTFAImportTable')
                           DROP TYPE [dbo].[NTFAImportTable]";//dataTableType is a User Defined Type (UDT) that must be created prior to execution of this code's query       
            DAL.Inline.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, sql);

            sql = @"CREATE TYPE [dbo].NTFAImportTable AS TABLE(PRNo int NULL, BMP decimal(7, 3) NULL, EMP decimal(7,3) NULL, AADT int NULL, AADT_Year int NULL, FWVersion int NULL) ";
            DAL.Inline.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, sql);            

            // The procedure resolves #NTFAImport when it runs, in the caller's session. INSERT ...
            // SELECT * with no column list skips the identity FilterID, so the type's six columns
            // fill PRNo through FWVersion by position.
            sql = @"CREATE PROCEDURE [dbo].[ImportNTFADataTable] @aadtTable NTFAImportTable readonly 
                  AS 
                  BEGIN 
                     INSERT INTO #NTFAImport SELECT * FROM @aadtTable
                  END";

            DAL.Inline.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, sql);

            sql = @"[dbo].[ImportNTFADataTable]";
            
            // Run on the transaction's connection, the only session where #NTFAImport exists.
            DAL.Procs.ExecuteNonQuery(transaction, sql, "@aadtTable", dt);

            DAL.Inline.GetDataTable(transaction, "SELECT * FROM #NTFAImport");
        }
        
        /// <summary>
        /// Loads a tab-separated text file into an existing table by column position, filling gaps
        /// from column defaults, then bulk-copies the rows in.
        /// </summary>
        private static void ImportTextFile(string textFile, string tableName, DbTransaction transaction)
        {
            string[] lines = File.ReadAllLines(textFile);
           
            // The file is deleted right after reading; ExtractFWDataFile extracts it again on the
            // next run.
            File.Delete(textFile);

            // WHERE 1=0 returns no rows but gives the column names and types, so this table serves
            // as both row schema and bulk-copy source.
            using (DataTable dataSchema = DAL.Inline.GetDataTable(transaction, string.Format("SELECT * FROM {0} WHERE 1=0", tableName)))
            {
                Dictionary<string, string> defaults = new Dictionary<string, string>();
                string sql = string.Format("select COLUMN_NAME, COLUMN_DEFAULT from INFORMATION_SCHEMA.COLUMNS "
                                            + "where TABLE_SCHEMA = 'dbo' and TABLE_NAME = '{0}' and COLUMN_DEFAULT is not null", tableName);
                // Temp table names in tempdb carry a generated suffix, hence the LIKE prefix
                // match; the trailing USE switches back to the connection's database.
                if (tableName.StartsWith("#"))
                {
                    sql = string.Format("USE tempdb; select COLUMN_NAME, COLUMN_DEFAULT from INFORMATION_SCHEMA.COLUMNS "
                                            + "where TABLE_NAME  LIKE '{0}%' and COLUMN_DEFAULT is not null; USE \"{1}\"", tableName, ((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).Database);
                }
               
                using (DataTable dt = DAL.Inline.GetDataTable(transaction, sql))
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        string str = dr["COLUMN_DEFAULT"].ToString();
                        // Stored defaults such as ((-1)) or ('') become -1 and an empty string.
                        str = str.Replace("(", string.Empty);
                        str = str.Replace(")", string.Empty);
                        str = str.Replace("'", string.Empty);

                        defaults.Add(dr["COLUMN_NAME"].ToString(), str);
                    }
                }

                int prevVal = 0;
                int currVal = 0;
                foreach (string line in lines)
                {
                    currVal++;

                    if (!line.IsNullOrEmpty())
                    {
                        // Fields map to columns by position; a line with more fields than the
                        // table has columns makes Columns[i] throw.
                        string[] vals = line.Split('\t');

                        DataRow dr = dataSchema.NewRow();

                        DateTime dbNull = new DateTime(1900, 1, 1, 0, 0, 0);
                        DateTime dbMax = new DateTime(2079, 6, 6, 11, 59, 59);
                        for (int i = 0; i < vals.Length; i++)
                        {
                            if (!string.IsNullOrEmpty(vals[i]))
                            {
                                // Only the text 1 counts as true; any other non-empty value is
                                // false.
                                if (dataSchema.Columns[i].DataType == typeof(bool))
                                {
                                    dr[i] = (vals[i] == "1") ? true : false;
                                }
                                else if (dataSchema.Columns[i].DataType == typeof(DateTime))
                                {
                                    // Dates before 1900-01-01 or after 2079-06-06 11:59:59, the
                                    // smalldatetime range, are replaced using the nearer bound.
                                    if (DateTime.Compare((DateTime)Convert.ChangeType(vals[i], dataSchema.Columns[i].DataType), dbNull) < 0)
                                    {
                                        dr[i] = dbNull.ToShortTimeString();
                                    }
                                    else if (DateTime.Compare((DateTime)Convert.ChangeType(vals[i], dataSchema.Columns[i].DataType), dbMax) > 0)
                                    {
                                        dr[i] = dbMax.ToShortTimeString();
                                    }
                                    else
                                    {
                                        dr[i] = Convert.ChangeType(vals[i], dataSchema.Columns[i].DataType);
                                    }
                                }
                                else
                                {
                                    dr[i] = Convert.ChangeType(vals[i], dataSchema.Columns[i].DataType);
                                }
                            }
                            else
                            {
                                // An empty field takes the column default only when the column is
                                // non-nullable and has one; otherwise it stays DBNull.
                                DataColumn dc = dataSchema.Columns[i];
                                if (!(dc.AllowDBNull) && defaults.ContainsKey(dc.ColumnName))
                                {
                                    if (dataSchema.Columns[i].DataType == typeof(bool))
                                    {
                                        dr[i] = (defaults[dc.ColumnName] == "1");
                                    }
                                    else
                                    {
                                        dr[i] = Convert.ChangeType(defaults[dc.ColumnName], dataSchema.Columns[i].DataType);
                                    }
                                }
                            }
                        }
                        // Trailing columns the line omits get the default when the column is
                        // non-nullable; with no default, a value type gets its zero value, such as
                        // 0 or false.
                        for (int i = vals.Length; i < dataSchema.Columns.Count; i++)
                        {
                            DataColumn dc = dataSchema.Columns[i];
                            if (!(dc.AllowDBNull))
                            {
                                if (defaults.ContainsKey(dc.ColumnName))
                                {
                                    if (dataSchema.Columns[i].DataType == typeof(bool))
                                    {
                                        dr[i] = (defaults[dc.ColumnName] == "1") ? true : false;
                                    }
                                    else
                                    {
                                        dr[i] = Convert.ChangeType(defaults[dc.ColumnName], dataSchema.Columns[i].DataType);
                                    }
                                } 
                                else
                                {
                                    dr[i] = Activator.CreateInstance(dataSchema.Columns[i].DataType);
                                }
                            }
                        }

                        dataSchema.Rows.Add(dr);
                    }

                    int percent = (currVal * 100 / lines.Length);
                    if (percent != prevVal)
                    {
                        prevVal = percent;
                    }
                }

                // TableLock locks the destination for the copy, which is a session temp table
                // here.
                System.Data.SqlClient.SqlBulkCopy sbc = new System.Data.SqlClient.SqlBulkCopy((SqlConnection)transaction.Connection, SqlBulkCopyOptions.TableLock, (SqlTransaction)transaction);
                sbc.BatchSize = 500;
                sbc.DestinationTableName = tableName;
                sbc.WriteToServer(dataSchema);
            }
        }

        /// <summary>
        /// Checks that local framework data matching the current version exists and turns
        /// _ExpectedFWVersionInfo into the target version description used by the import.
        /// </summary>
        private static bool Prepare_EnsureFWData(int importVersion, int currVersion)
        {
            _ExpectedFWVersionInfo = _ViewManager.CurrentFrameworkVersionInfo.Clone();
            _ExpectedFWVersionInfo.MapVersion = currVersion.ToString();
            _ExpectedFWVersionInfo.MapMigrationVersion = importVersion.ToString();

            DistributionInfo localDataDist = null;
            // Invoke runs the lookup on the hosting form's UI thread and blocks until it finishes,
            // so localDataDist is set once it returns.
            _ViewManager.HostingForm.Invoke(new MethodInvoker(() => { localDataDist = CoreDBUtils.GetLocalDataDistributionInfo(_ViewManager.HostingForm, _ExpectedFWVersionInfo, FrameworkLoadType.Select); }));
            if (localDataDist == null)
            {
                _ViewManager.HostingForm.Invoke(new MethodInvoker(() =>
                {
                    MessageBox.Show(Form.ActiveForm, "New Framework Data Not Found...Unable to migrate at this time.", "Framework Data Not Found", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }));
                return false;
            }

            string oldFW = _ViewManager.CurrentFrameworkMapVersion;
            string oldFWMigr = _ViewManager.CurrentFrameworkMapMigrationVersion;

            // After the lookup the map version becomes the next import version, e.g. importVersion
            // 14 gives 15, and the distribution, license, projection and jurisdiction come from
            // the found distribution.
            _ExpectedFWVersionInfo.MapVersion = (importVersion + 1).ToString();
            _ExpectedFWVersionInfo.MapMigrationVersion = oldFW;
            _ExpectedFWVersionInfo.DistributionVersion = localDataDist.FrameworkVersionInfo.DistributionVersion;
            _ExpectedFWVersionInfo.LicenseString = localDataDist.FrameworkVersionInfo.LicenseString;
            _ExpectedFWVersionInfo.Projection = localDataDist.FrameworkVersionInfo.Projection;
            _ExpectedFWVersionInfo.JurisdictionName = localDataDist.FrameworkVersionInfo.JurisdictionName;
            
            return true;
        }
    }
}
