using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.ServiceModel;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Common.WinForms;
using DALRINOR.Entity.Storage.TSQL;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Common.DB.DALUtils;
using VELVATEC.Common.DB;

namespace VELVATEC.Roadsoft.TalvaDor
{
    internal static class JALLETECCrashMigration
    {
        //==============================================================================================
        // NOTE: In order for migration to work correctly for JALLETEC, the migration file MUST have the crash's matching control section in the crash file. 
        //    For example, if a crash occurred on a village route along M-15, it would have to have both M-15 and the village route in the crash file if
        //    that crash needs to migrate to M-15.
        //==============================================================================================

        /// <summary>
        /// Migrates data from an old crash year(s) based on an JALLETEC segment migration file.
        /// </summary>
        /// <param name="statusForm">Status form to update with progress.</param>
        /// <param name="files">JALLETEC segment migration file.</param>
        public static void DoMigrationFromJALLETECMigrationFile(LongProcessStatusForm statusForm, string[] files)
        {
            ShapeCreator sc = new ShapeCreator();

            using (SqlConnection conn = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
            {
                conn.Open();
                using (SqlTransaction trans = conn.BeginTransaction())
                {
                    statusForm.SetSubStatus("Pruning old crash year(s)...");
                    // Every step below runs in one transaction, so a failure anywhere rolls back
                    // the whole migration, including this delete.
                    string cmd = string.Format("DELETE FROM dbo.Crash WHERE CrashYear<={0}", 2015);
                    DAL.Inline.ExecuteNonQuery(trans, cmd, 300);

                    cmd = "TRUNCATE TABLE RSUser.TTK_Crash_FEA";
                    DAL.Inline.ExecuteNonQuery(trans, cmd, 300);
                    cmd = "TRUNCATE TABLE RSUser.TTK_Crash_GEO";
                    DAL.Inline.ExecuteNonQuery(trans, cmd, 300);

                    // Clear all crash NO PR MP 
                    statusForm.SetSubStatus("Clearing PR/MP data...");
                    // All location fields are reset, so crashes not found in any migration file
                    // are left with no route.
                    cmd = "UPDATE dbo.Crash SET PRNo=0, MP=0, FWSegID=0, CtrlSec=0, CtrlMP=0, ImportCode=''";
                    DAL.Inline.ExecuteNonQuery(trans, cmd, 300);

                    // create local temp table for this migration file
                    cmd = "CREATE TABLE #migr (ID int NOT NULL PRIMARY KEY, PRNo int, MP decimal(7,3), CS int, CSMP decimal(7,3), FWVer varchar(10))";
                    DAL.Inline.ExecuteNonQuery(trans, cmd, 300);

                    foreach (var file in files)
                    {
                        statusForm.SetSubStatus("Loading migration from file: " + System.IO.Path.GetFileNameWithoutExtension(file));
                        // #migr is emptied for each file, so IDs repeated across files do not
                        // break its primary key.
                        cmd = "TRUNCATE TABLE #migr";
                        DAL.Inline.ExecuteNonQuery(trans, cmd, 300);
                        // load migration file
                        using (TextFileParser mtf = new TextFileParser(file))
                        {
                            mtf.ColumnDelimiter = ',';
                            mtf.FirstRowHasHeader = true;
                            DataTable dt = mtf.GetDataTable();
                            // make sure data types are correct before importing
                            foreach (DataRow dr in dt.Rows)
                            {
                                int x = 0;
                                decimal dx = 0, dy = 0;
                                int y = 0;
                                // Cells that fail to parse become 0, so rows with a bad PRNo are
                                // skipped by the update below.
                                int.TryParse(dr[1].ToSafeString(), out x);
                                decimal.TryParse(dr[2].ToSafeString(), out dx);
                                int.TryParse(dr[3].ToSafeString(), out y);
                                decimal.TryParse(dr[4].ToSafeString(), out dy);
                                dr[1] = x;
                                dr[2] = dx;
                                dr[3] = y;
                                dr[4] = dy;
                            }

                            // The bulk copy must use the same connection and transaction, because
                            // #migr exists only on this session inside the open transaction.
                            using (SqlBulkCopy bc = new SqlBulkCopy(conn, SqlBulkCopyOptions.Default, trans) { DestinationTableName = "#migr", BulkCopyTimeout = 180 }) { bc.WriteToServer(dt); }
                        }

                        statusForm.SetSubStatus("Updating data from file: " + System.IO.Path.GetFileNameWithoutExtension(file));
                        // update crash not based on mp from new migration file and PR has been found
                        cmd = @"UPDATE c SET c.PRNo=m.PRNo, c.MP=m.MP, c.CtrlSec=m.CS, c.CtrlMP=m.CSMP
FROM dbo.Crash c INNER JOIN #migr m ON c.UD10=m.ID
WHERE ISNULL(m.PRNo,0)!=0";
                        DAL.Inline.ExecuteNonQuery(trans, cmd, 300);
                    }

                    statusForm.SetSubStatus("Updating FWSegIDs...");
                    // update crash not based on mp from new migration file and PR has been found
                    cmd = @"UPDATE c SET c.FWSegID = f.ID 
FROM dbo.Crash c INNER JOIN dbo.FW_FWSegMst f ON c.PRNo=f.PRNo
WHERE c.MP>f.Bmp And c.MP<= f.Emp";
                    DAL.Inline.ExecuteNonQuery(trans, cmd, 300);

                    // ----------------------------------------------
                    // Voodoo magic below sets the FWSegID to the value closest to c.MP by default
                    // It's a little weird on off ramp overlaps....

                    // for crash mp's not falling within the bmp/emp of any control sections, give them the lowest nearest bmp
                    // this is the Voodoo part....
                    cmd = @"CREATE TABLE #minmp (PRNo [int] NOT NULL PRIMARY KEY, MinBmp [decimal](6,3) NOT NULL);
INSERT INTO #minmp ( MinBmp, PRNo ) SELECT min(bmp) as minbmp, prno FROM dbo.FW_FWSegMst GROUP BY prno; 
UPDATE c SET c.FWSegID = f.ID 
	FROM dbo.FW_FWSegMst f INNER JOIN dbo.Crash c ON f.PRNo=c.PRNo 
	INNER JOIN #minmp as minmp ON f.PRNo=minmp.PRNo AND f.bmp=minmp.MinBmp 
	WHERE c.FWSegID=0 AND c.MP=minmp.MinBmp";
                    DAL.Inline.ExecuteNonQuery(trans, cmd, 300);

                    // 'E' marks crashes that have a route but got no segment from either pass.
                    cmd = @"UPDATE dbo.CRASH SET ImportCode = 'E' WHERE FWSegID=0 AND PRNo>0";
                    DAL.Inline.ExecuteNonQuery(trans, cmd, 300);

                    statusForm.SetSubStatus("Populating Crash Intersection table...");
                    DAL.Inline.ExecuteNonQuery(trans, "TRUNCATE TABLE dbo.Crash_Intersections", 300);
                    // A new ShapeCreator replaces the one made earlier. That new instance is the
                    // one whose status event is wired up after the commit.
                    sc = new ShapeCreator();
                    sc.PopulateCrashIntersectionTable(trans);
                    trans.Commit();
                }

                conn.Close();
            }


            // Shapes are built only after the commit and outside the transaction, so they read the
            // committed crash data. A failure from here on leaves the migration in place.
            statusForm.SetSubStatus("Creating JALLETEC Curve Shapes...");
            sc.ShapeCreatorStatusUpdated += delegate (object o, ShapeCreatorEventArgs e)
            {
                if (!e.Status.IsNullOrEmpty()) statusForm.SetSubStatus(e.Status);
                statusForm.UpdateProgress(e.PctDone);
            };
            sc.CreateJALLETECCurveShapes();

            // Progress is reset between the curve and crash shape runs, so each one starts from
            // zero.
            statusForm.UpdateProgress(0);

            sc.CreateCrashShapes();

            statusForm.UpdateProgress(0);
        }

        public static void DoMigrationFromFramework(LongProcessStatusForm statusForm, string migrTextFile)
        {
            using (SqlConnection conn = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
            {
                conn.Open();
                using (SqlTransaction trans = conn.BeginTransaction())
                {
                    statusForm.SetSubStatus("Pruning old crash year(s)...");
                    string cmd = string.Format("DELETE FROM dbo.Crash WHERE CrashYear<={0}", 2015);
                    DAL.Inline.ExecuteNonQuery(trans, cmd, 300);

                    statusForm.SetSubStatus("Clearing Crash Shapes...");

                    cmd = @"TRUNCATE TABLE RSUser.TTK_CRASH_FEA;
TRUNCATE TABLE RSUser.TTK_CRASH_GEO;";
                    DAL.Inline.ExecuteNonQuery(trans, cmd, 300);

                    // clear crash shapes from user tables
                    using (DataTable dtUIDs = DAL.Inline.GetDataTable(trans, "SELECT ID FROM dbo.UserInfo"))
                    {
                        statusForm.SetSubStatus("User Shape FEA tables");
                        foreach (DataRow dr in dtUIDs.Rows)
                        {
                            // This runs once for each user row to clear that user's shape tables
                            // within the same transaction.
                            DAL.Procs.ExecuteNonQuery(trans, "dbo.USER_DeleteFEATables", "@UserID", (int)dr[0]);
                        }
                    }

                    statusForm.SetSubStatus("Loading Migration data file...");
                    cmd = @"CREATE TABLE #NewFW_Migr (OPR int NULL, OBMP decimal(6,3) NULL, OEMP decimal(6,3) NULL, OBPT varchar(40) NULL, OEPT varchar(40) NULL, 
   NPR int NULL, NBMP decimal(6,3) NULL, NEMP decimal(6,3) NULL, NBPT varchar(40) NULL, NEPT varchar(40) NULL, REVERS bit NULL, 
   OCOL tinyint NULL, OCOR tinyint NULL, NCOL tinyint NULL, NCOR tinyint NULL);
CREATE CLUSTERED INDEX [IX_migration_OPR] ON #NewFW_Migr (OPR);
CREATE NONCLUSTERED INDEX [IX_migration_OPRMp] ON #NewFW_Migr (OPR, OBMP, OEMP);
CREATE NONCLUSTERED INDEX [IX_migration_NPR] ON #NewFW_Migr (NPR);
CREATE NONCLUSTERED INDEX [IX_migration_NPRMp] ON #NewFW_Migr (NPR, NBMP, NEMP);";
                    DAL.Inline.ExecuteNonQuery(trans, cmd);

                    // Load migration table using BulkImporter
                    new BulkFileImporter().Import(trans, migrTextFile, "#NewFW_Migr");

                    //Begin migration statements
                    statusForm.SetSubStatus("Preparing crash data...");
                    // create temporary #crash table
                    cmd = @"CREATE TABLE #crash (UD10 INT NOT NULL PRIMARY KEY, PRNo int, MP decimal(6,3), PtID varchar(40), 
	RefMiles decimal(6,3), FWSegID int, RoadEmp decimal(6,3), RoadBmp decimal(6,3), bChanged bit, 
	nPR int, nPtID varchar(40), bRev bit NOT NULL DEFAULT 0, oldMP decimal(6,3))";
                    DAL.Inline.ExecuteNonQuery(trans, cmd, 120);

                    // update #crash table to only have crash records that fall into a known control section
                    cmd = @"INSERT INTO #crash (UD10, PRNo, MP, FWSegID, oldMP)
SELECT UD10, PRNo, MP, FWSegID, MP
FROM dbo.Crash
WHERE FWSegID>0";
                    DAL.Inline.ExecuteNonQuery(trans, cmd, 120);
                    DAL.Inline.ExecuteNonQuery(trans, "CREATE NONCLUSTERED INDEX IX_tmpCrash_FWSegID ON #crash (FWSegID ASC)", 120);

                    // calculate reference milepoint (from CS BMP/EMP) for those that reference end measure
                    cmd = @"UPDATE c SET c.PtID=f.EPT, c.RefMiles=c.MP-f.Emp
FROM #crash c INNER JOIN FW_FWSegMst f ON c.FWSegID=f.ID
WHERE (f.Emp+f.Bmp)/2 < c.MP AND c.PtID IS NULL";
                    DAL.Inline.ExecuteNonQuery(trans, cmd, 120);
                    // calculate reference milepoint (from CS BMP/EMP) for those that reference beginning measure
                    cmd = @"UPDATE c SET c.PtID=f.BPT, c.RefMiles=c.MP-f.Bmp
FROM #crash c INNER JOIN FW_FWSegMst f ON c.FWSegID=f.ID
WHERE (f.Emp+f.Bmp)/2 >= c.MP AND c.PtID IS NULL";
                    DAL.Inline.ExecuteNonQuery(trans, cmd, 120);

                    // ---------------
                    // Perform first migration based on mp-ref numbers (not reversed)
                    // ---------------
                    statusForm.SetSubStatus("Migrating data based on linear ref...");
                    // find new PR# for BPT to EPT non reversed
                    cmd = @"UPDATE c SET c.nPR=migr.nPR 
FROM #crash c INNER JOIN #NewFW_Migr migr ON c.PRNo=migr.oPR AND c.PtID=migr.oBPT 
WHERE c.RefMiles>=0 AND migr.oPR<>migr.nPR AND migr.revers=0 AND migr.nPR<>0";
                    // Crashes whose PtID matched the end point carry a negative RefMiles, so this
                    // half of the lookup joins on oEPT instead of oBPT.
                    DAL.Inline.ExecuteNonQuery(trans, cmd, 120);
                    // find new PR# for EPT to BPT non reversed
                    cmd = @"UPDATE c SET c.nPR=migr.nPR 
FROM #crash c INNER JOIN #NewFW_Migr migr ON c.PRNo=migr.oPR AND c.PtID=migr.oEPT 
WHERE c.RefMiles<0 AND migr.oPR<>migr.nPR AND migr.revers=0 AND migr.nPR<>0";
                    DAL.Inline.ExecuteNonQuery(trans, cmd, 120);
                    // find new PR# for BPT to EPT reversed
                    cmd = @"UPDATE c SET c.nPR=migr.nPR 
FROM #crash c INNER JOIN #NewFW_Migr migr ON c.PRNo=migr.oPR AND c.PtID=migr.oBPT 
WHERE c.RefMiles>=0 AND migr.oPR<>migr.nPR AND migr.revers=1 AND migr.nPR<>0";
                    DAL.Inline.ExecuteNonQuery(trans, cmd, 120);
                    // find new PR# for EPT to BPT reversed
                    cmd = @"UPDATE c SET c.nPR=migr.nPR 
FROM #crash c INNER JOIN #NewFW_Migr migr ON c.PRNo=migr.oPR AND c.PtID=migr.oEPT 
WHERE c.RefMiles<0 AND migr.oPR<>migr.nPR AND migr.revers=1 AND migr.nPR<>0";
                    DAL.Inline.ExecuteNonQuery(trans, cmd, 120);
                    // update PR# where new one is found
                    cmd = @"UPDATE #crash SET PRNo = [nPR] WHERE [nPR] Is Not Null";
                    DAL.Inline.ExecuteNonQuery(trans, cmd, 120);
                    // find reverse anchors where new anchor is BPT, reverse mp-ref
                    cmd = @"UPDATE c SET c.RefMiles=0-c.RefMiles, c.bRev=1 
FROM #crash c INNER JOIN #NewFW_Migr migr ON c.PRNo=migr.nPR AND c.PtID=migr.nEPT 
WHERE c.RefMiles>0 AND migr.revers=1";
                    // Only crashes not already flipped above (bRev=0) are made positive here, so a
                    // single crash is never reversed twice.
                    DAL.Inline.ExecuteNonQuery(trans, cmd, 120);
                    // find reverse anchors where new anchor is EPT, reverse mp-ref
                    cmd = @"UPDATE c SET c.RefMiles=Abs(c.RefMiles) 
FROM #crash c INNER JOIN #NewFW_Migr migr ON c.PRNo=migr.nPR AND c.PtID=migr.nBPT
WHERE c.RefMiles<0 AND migr.revers=1 and c.bRev=0";
                    DAL.Inline.ExecuteNonQuery(trans, cmd, 120);

                    // The new MP is the new anchor's milepoint plus the signed offset. Example:
                    // NBMP 4.200 + RefMiles 0.150 gives MP 4.350; NEMP 9.000 + RefMiles -0.250
                    // gives MP 8.750.
                    cmd = @"UPDATE c SET c.MP=migr.NBMP + c.refmiles 
FROM #crash c INNER JOIN #NewFW_Migr migr ON c.PtID = migr.nBPT AND c.PRNo = migr.nPR 
WHERE c.RefMiles >= 0";
                    DAL.Inline.ExecuteNonQuery(trans, cmd, 120);
                    // RefMiles of exactly 0 meets both this update and the previous one, so for
                    // such crashes this one wins because it runs second.
                    cmd = @"UPDATE c SET c.MP=migr.NEMP + c.refmiles 
FROM #crash c INNER JOIN #NewFW_Migr migr ON c.PtID=migr.nEPT AND c.PRNo = migr.nPR 
WHERE c.RefMiles <= 0";
                    DAL.Inline.ExecuteNonQuery(trans, cmd, 120);

                    // ---------------
                    // End migration based on mp-ref numbers
                    // ---------------

                    // clear all crash NO PR MP and update with new PR MP that was just determined
                    statusForm.SetSubStatus("Updating migrated crash PR/MPs...");
                    // Every crash is zeroed first, so any crash with no row in #crash (FWSegID was
                    // 0 before the migration) ends up with PRNo 0 and MP 0.
                    cmd = @"UPDATE dbo.Crash SET PRNo=0, MP=0;
UPDATE c SET c.PRNo=mc.PRNo, c.MP=mc.MP 
FROM dbo.Crash c INNER JOIN #crash mc ON c.UD10=mc.UD10";
                    DAL.Inline.ExecuteNonQuery(trans, cmd, 600);

                    statusForm.SetSubStatus("Updating FIPS...");
                    cmd = @"UPDATE c SET c.FIPS_CODE=z.FIPSCODE 
FROM dbo.Crash c INNER JOIN dbo.zlkFW_FIPS z ON c.CountyNo=z.COCODE AND c.City=z.TWPCODE";
                    DAL.Inline.ExecuteNonQuery(trans, cmd, 600);

                    statusForm.SetSubStatus("Updating FWSegIDs...");
                    // Segments are reassigned from scratch, because the route and MP values have
                    // changed.
                    DAL.Inline.ExecuteNonQuery(trans, "UPDATE dbo.Crash SET FWSegID=0, ImportCode=''", 300);

                    cmd = @"UPDATE c SET c.FWSegID = f.ID 
FROM dbo.Crash c INNER JOIN dbo.FW_FWSegMst f ON c.PRNo=f.PRNo
WHERE c.MP>f.Bmp And c.MP<= f.Emp";
                    DAL.Inline.ExecuteNonQuery(trans, cmd, 300);

                    // ----------------------------------------------
                    // Voodoo magic below sets the FWSegID to the value closest to c.MP by default
                    // It's a little weird on off ramp overlaps....

                    // for crash mp's not falling within the bmp/emp of any control sections, give them the lowest nearest bmp
                    // this is the Voodoo part....
                    cmd = @"CREATE TABLE #minmp (PRNo [int] NOT NULL PRIMARY KEY, MinBmp [decimal](6,3) NOT NULL);
INSERT INTO #minmp ( MinBmp, PRNo ) SELECT min(bmp) as minbmp, prno FROM dbo.FW_FWSegMst GROUP BY prno; 
UPDATE c SET c.FWSegID = f.ID 
	FROM dbo.FW_FWSegMst f INNER JOIN dbo.Crash c ON f.PRNo=c.PRNo 
	INNER JOIN #minmp as minmp ON f.PRNo=minmp.PRNo AND f.bmp=minmp.MinBmp 
	WHERE c.FWSegID=0 AND c.MP=minmp.MinBmp";
                    DAL.Inline.ExecuteNonQuery(trans, cmd, 300);

                    cmd = @"UPDATE dbo.CRASH SET ImportCode = 'E' WHERE FWSegID=0 AND PRNo>0";
                    DAL.Inline.ExecuteNonQuery(trans, cmd, 300);

                    statusForm.SetSubStatus("Populating Crash Intersection table...");
                    DAL.Inline.ExecuteNonQuery(trans, "TRUNCATE TABLE dbo.Crash_Intersections", 300);
                    new ShapeCreator().PopulateCrashIntersectionTable(trans);

                    trans.Commit();
                }

                conn.Close();
            }
        }

        internal static void RecreateCrashShapes(LongProcessStatusForm statusForm)
        {
            ShapeCreator sc = new ShapeCreator();

            sc.ShapeCreatorStatusUpdated += delegate (object o, ShapeCreatorEventArgs e)
            {
                if (!e.Status.IsNullOrEmpty()) statusForm.SetSubStatus(e.Status);
                statusForm.UpdateProgress(e.PctDone);
            };
            sc.CreateCrashShapes();

            statusForm.UpdateProgress(0);
        }

        private static void DropTempTable(SqlTransaction transaction, string table)
        {
            // The table name is inserted as text, so it has to be a plain temp table name.
            DAL.Inline.ExecuteNonQuery(transaction, string.Format("IF (SELECT OBJECT_ID('tempdb..{0}')) IS NOT NULL DROP TABLE {0}", table));
        }

        private static void EmptyTable(SqlTransaction transaction, string tableName)
        {
            string cmd = @"DECLARE @sql nvarchar(max)

	SET @sql = 'TRUNCATE TABLE ' + @tableName

	IF @tableName LIKE '#%'
		EXEC sp_executesql @sql
	ELSE
	BEGIN
		DECLARE @objName varchar(max)
		SET @objName = '' + @tableName + ''

		DECLARE @ID INT 
		SET @ID = OBJECT_ID(@objName) 

		IF @ID IS NOT NULL
		BEGIN
			IF EXISTS(SELECT * FROM sys.foreign_key_columns as fkc WHERE fkc.[parent_object_id] = @ID OR fkc.[referenced_object_id] = @ID) 
			BEGIN 
			   SET @sql = 'WHILE 1=1
							BEGIN
								DELETE TOP(50000) ' + @tableName + 
								';IF @@ROWCOUNT = 0 BREAK;
							END;'					   
			END

			EXEC sp_executesql @sql
		END
	END";


            DAL.Inline.ExecuteNonQuery(transaction, cmd, 600, "@tableName", tableName);
        }
    }
}
