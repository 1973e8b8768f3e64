/*
 * Moves road data to a new framework version inside one SQL transaction, working through session
 * temp tables that exist only on `_Transaction`'s connection. CreateTempTables builds the
 * `#NewFW_` tables and takes snapshots of user aliases and dirty road segments. ImportNewFWData
 * empties the shape tables once, then extracts each versioned text file into `_TempFWFolder` and
 * imports it into its temp or lookup table. MapFWSegments trims migration rows and pairs old and
 * new segments. MigrateManualRoadFilters re-expresses each saved filter range on the new
 * framework. Each step reads tables made by the steps before it, so they must run in that order;
 * failures are rethrown as CoreException.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;

using DALRINOR.Common;
using VELVATEC.Common.DB;
using VELVATEC.Common.DB.DALUtils;
//using VELVATEC.Roadsoft.Utils;
using VELVATEC.Roadsoft.Core;
using DALRINOR.Common.WinForms;
using DALRINOR.Roadsoft.Shared.PCL;
using ICSharpCode.SharpZipLib.Zip;

namespace VELVATEC.Roadsoft.TalvaDor
{
    /// <summary>Performs the framework migration actions.</summary>
    partial class Migration
    {
        /// <summary>Creates temporary tables to use during migration.</summary>
        void CreateTempTables()
        {
            // The status form shows progress for each step; `SetStatus` starts a step and
            // `SetSubStatus` reports work inside it.
            _StatusForm.SetStatus("Creating working tables");
            try
            {
                // Each name here becomes a temp table with the same columns, named
                // `[#NewFW_<name>]`; for example FW_FWSegMst gives `[#NewFW_FW_FWSegMst]`, which
                // the later import and mapping steps use by that exact name.
                List<string> objs = new List<string>();
                objs.Add("FW_FWSegMst");
                objs.Add("FW_Intersection");
                objs.Add("ROAD_AliasPR");
                objs.Add("ROAD_Curvature");
                objs.Add("FW_FWSegIRRData");
                objs.Add("FW_MIRE");

                foreach (string obj in objs)
                {
                    List<IDbDataParameter> oParams = new List<IDbDataParameter>();

                    // Receives the column definition text from the procedure; the output buffer
                    // holds at most 1280 characters.
                    SqlParameter oParamFields = new SqlParameter("@ReturnLine", SqlDbType.VarChar, 1280);
                    oParamFields.Direction = ParameterDirection.Output;

                    oParams.Add(oParamFields);

                    // Runs the procedure with `@Table_Name` set to the current table name, passing
                    // the output parameter in `oParams`.
                    Procs.ExecuteNonQueryWithOutput(_Transaction, "dbo.UTIL_ListFieldDefinitions", oParams, "@Table_Name", obj);

                    // The returned text is placed as-is between the parentheses of CREATE TABLE,
                    // so it must be a complete comma-separated column list.
                    string fields = oParamFields.Value.ToString();

                    string sNT_Name = string.Format("[#NewFW_{0}]", obj);

                    // Dropping first lets this method run again in the same session without an
                    // "object already exists" error.
                    this.DropTempTable(sNT_Name);

                    Inline.ExecuteNonQuery(_Transaction, "CREATE TABLE " + sNT_Name + " (" + fields + ")");
                }

                this.DropTempTable("#NewFW_Migr");
                // `#NewFW_Migr` holds migration rows that pair an old PR and its begin and end
                // milepoints and points (O columns) with a new PR and its milepoints and points (N
                // columns), plus a REVERS flag. The indexes on PR plus milepoints serve the range
                // joins in MapFWSegments and MigrateManualRoadFilters_MigrateMilepoints.
                string s = @"CREATE TABLE #NewFW_Migr (OPR int NULL, OBMP decimal(6,3) NULL, OEMP decimal(6,3) NULL, OBPT varchar(40) NULL, OEPT varchar(40) NULL, NPR int NULL, NBMP decimal(6,3) NULL, NEMP decimal(6,3) NULL, NBPT varchar(40) NULL, NEPT varchar(40) NULL, REVERS bit NULL, OCOL tinyint NULL, OCOR tinyint NULL, NCOL tinyint NULL, NCOR tinyint NULL);" + System.Environment.NewLine +
                @"CREATE CLUSTERED INDEX [IX_migration_OPR] ON #NewFW_Migr (OPR);
            CREATE NONCLUSTERED INDEX [IX_migration_OPRMp] ON #NewFW_Migr (OPR, OBMP, OEMP);
            CREATE NONCLUSTERED INDEX [IX_migration_NPR] ON #NewFW_Migr (NPR);
            CREATE NONCLUSTERED INDEX [IX_migration_NPRMp] ON #NewFW_Migr (NPR, NBMP, NEMP);";
                Inline.ExecuteNonQuery(_Transaction, s);

                this.DropTempTable("#NewFW_Alias");
                // This alias table is defined inline rather than copied from a permanent table,
                // and receives the AliasFWSeg file.
                s = @"CREATE TABLE #NewFW_Alias ([FWSegID] [int] NOT NULL, [ID] [int] NOT NULL,[PDir] [varchar] (2) NULL, [Name] [varchar] (30) NULL,[Type] [varchar] (4)NULL,[SDir] [varchar] (2) NULL, [FullName] [varchar] (255) NULL,[IsDefault] [bit] NOT NULL,[UserDefined] [Bit], [SearchName] [varchar](255) NULL)";
                Inline.ExecuteNonQuery(_Transaction, s);

                this.DropTempTable("#UserRoad_AliasPR");
                // SELECT INTO creates `#UserRoad_AliasPR` with the columns of ROAD_AliasPR and
                // copies only the rows flagged UserDefined=1.
                s = @"SELECT * INTO [#UserRoad_AliasPR] FROM dbo.ROAD_AliasPR WHERE UserDefined=1";
                Inline.ExecuteNonQuery(_Transaction, s);


                this.DropTempTable("#DirtySegs");
                this.DropTempTable("#OldFW_ROAD_Segment");
                // One batch fills `#DirtySegs` from the procedure's result set, copies the
                // matching ROAD_Segment rows into `#OldFW_ROAD_Segment`, keys that copy on ID, and
                // drops the helper table. A duplicate ID from the procedure would fail
                // `#DirtySegs`' primary key. The batch gets a 120-second timeout.
                s = @"CREATE TABLE #DirtySegs (ID INT NOT NULL PRIMARY KEY); " + Environment.NewLine +
               @"INSERT INTO #DirtySegs EXEC dbo.ROAD_GetDirtySegIDs; 
               SELECT rs.* INTO #OldFW_ROAD_Segment FROM dbo.ROAD_Segment RS INNER JOIN #DirtySegs s ON rs.ID=s.ID;
               ALTER TABLE #OldFW_ROAD_Segment ADD CONSTRAINT PK_tmpOldFW_RS PRIMARY KEY CLUSTERED (ID);
               DROP TABLE #DirtySegs;";

                Inline.ExecuteNonQuery(_Transaction, s, 120);

            }
            catch (Exception ex)
            {
                // Any failure in the steps above surfaces as a single CoreException that keeps the
                // original as its inner exception.
                throw new CoreException("An exception was thrown creating temporary tables.", ex);
            }
        }

        /// <summary>Imports new framework data, including mapping data, into the temporary tables.</summary>
        private void ImportNewFWData()
        {
            // `actionName` is reassigned before each step, so the catch message names the step
            // that failed.
            string actionName = "Emptying shape tables";
            try
            {
                string taskName, fileType;

                #region "Empty shape tables"
                // The flag lets shape tables be emptied once per Migration instance, even if this
                // method runs again; it is set only after every table in the list has been
                // processed.
                if (!_ShapeTablesEmptied)
                {
                    actionName = "Emptying shape tables";
                    _StatusForm.SetStatus(actionName);
                    string sTable = string.Empty;

                    List<string> tables = new List<string>(new string[]
                    {
                        "TTK_Bridge", "TTK_FWSeg", "TTK_FW_Hydro", "TTK_FW_HydroPoly", "TTK_FW_Misc", "TTK_FW_Road",
                        "TTK_FW_Rail", "TTK_FW_River", "TTK_FW_School", "TTK_City", "TTK_Township", "TTK_County"
                    });
                    // Crash shapes are emptied only for jurisdictions that are not statewide,
                    // which makes 13 tables instead of 12.
                    if (_ViewManager.CurrentFrameworkVersionInfo.JurisdictionType != FWJurisdictionType.Statewide)
                    {
                        tables.Add("TTK_Crash");
                    }
                    int i = 0, iPerc = 0, iCount = tables.Count;
                    foreach (string tbl in tables)
                    {
                        sTable = tbl;
                        i++;
                        // Shows the name without its prefix, so "TTK_FW_Hydro" is displayed as
                        // "FW_Hydro".
                        _StatusForm.SetSubStatus(sTable.Replace("TTK_", string.Empty));
                        //delete the existing rows in the shape tables                    
                        Procs.ExecuteNonQuery(_Transaction, "dbo.FW_DeleteShapeTables", 120, "@ShapeTableName", sTable);

                        // Integer percent of tables done. With 12 tables, the 5th gives 500/12 =
                        // 41; progress is sent only when this value changes.
                        int perc = ((i * 100) / iCount);
                        if (perc != iPerc)
                        {
                            iPerc = perc;
                            _StatusForm.UpdateProgress(iPerc);
                        }

                    }
                    // Resets the bar so the next step starts from zero.
                    _StatusForm.UpdateProgress(0);
                    _StatusForm.SetStatusComplete(actionName);
                    _ShapeTablesEmptied = true;
                }
                #endregion

                #region "Load framework data into temp tables"

                // The framework map version string forms part of every versioned file name below.
                string catName = string.Format("Loading FW{0} Framework Data", _ViewManager.CurrentFrameworkMapVersion);

                _StatusForm.SetStatus(catName);

                #region "Framework"


                actionName = string.Format("Importing FW{0} Framework Segment Master", _ViewManager.CurrentFrameworkMapVersion);
                _StatusForm.SetSubStatus(actionName);

                // Each import follows the same sequence: extract the named file, read it from
                // `_TempFWFolder`, load it into its temp table, then delete the extracted file.
                // With version 7, this name is "FWSegMstV7.txt".
                fileType = string.Format("FWSegMstV{0}.txt", _ViewManager.CurrentFrameworkMapVersion);

                this.ExtractFWDataFile(fileType);

                taskName = Path.Combine(_TempFWFolder, fileType);

                this.ImportTextFile(taskName, "#NewFW_FW_FWSegMst");

                // Deleting right after the import means each of these files is removed before the
                // next one is extracted.
                System.IO.File.Delete(taskName);


                actionName = string.Format("Importing FW{0} Intersection", _ViewManager.CurrentFrameworkMapVersion);
                _StatusForm.SetSubStatus(actionName);

                fileType = string.Format("IntersectionV{0}.txt", _ViewManager.CurrentFrameworkMapVersion);

                this.ExtractFWDataFile(fileType);

                taskName = Path.Combine(_TempFWFolder, fileType);

                this.ImportTextFile(taskName, "#NewFW_FW_Intersection");

                System.IO.File.Delete(taskName);

                actionName = string.Format("Importing FW{0} PR Alias", _ViewManager.CurrentFrameworkMapVersion);
                _StatusForm.SetSubStatus(actionName);

                fileType = string.Format("AliasPRV{0}.txt", _ViewManager.CurrentFrameworkMapVersion);

                this.ExtractFWDataFile(fileType);

                taskName = Path.Combine(_TempFWFolder, fileType);

                this.ImportTextFile(taskName, "#NewFW_ROAD_AliasPR");

                System.IO.File.Delete(taskName);

                actionName = string.Format("Importing FW{0} FWSeg Alias", _ViewManager.CurrentFrameworkMapVersion);
                _StatusForm.SetSubStatus(actionName);

                fileType = string.Format("AliasFWSegV{0}.txt", _ViewManager.CurrentFrameworkMapVersion);

                this.ExtractFWDataFile(fileType);

                taskName = Path.Combine(_TempFWFolder, fileType);

                this.ImportTextFile(taskName, "#NewFW_Alias");

                System.IO.File.Delete(taskName);


                actionName = string.Format("Importing FW{0} Migration", _ViewManager.CurrentFrameworkMapVersion);
                _StatusForm.SetSubStatus(actionName);

                fileType = string.Format("MigrV{0}.txt", _ViewManager.CurrentFrameworkMapVersion);

                this.ExtractFWDataFile(fileType);

                taskName = Path.Combine(_TempFWFolder, fileType);

                this.ImportTextFile(taskName, "#NewFW_Migr");

                System.IO.File.Delete(taskName);

                // The versions are compared as strings. Curvature, MIRE and PR changes are loaded
                // only when the current map version equals `_ExpectedFWVer`.
                if (_ViewManager.CurrentFrameworkMapVersion == _ExpectedFWVer.ToString())
                {
                    actionName = string.Format("Importing FW{0} Road Curvature", _ViewManager.CurrentFrameworkMapVersion);
                    _StatusForm.SetSubStatus(actionName);

                    fileType = string.Format("CurvatureV{0}.txt", _ViewManager.CurrentFrameworkMapVersion);

                    this.ExtractFWDataFile(fileType);

                    taskName = Path.Combine(_TempFWFolder, fileType);

                    this.ImportTextFile(taskName, "#NewFW_ROAD_Curvature");

                    System.IO.File.Delete(taskName);

                    actionName = string.Format("Importing FW{0} MIRE", _ViewManager.CurrentFrameworkMapVersion);
                    _StatusForm.SetSubStatus(actionName);

                    fileType = string.Format("FWMIREV{0}.txt", _ViewManager.CurrentFrameworkMapVersion);

                    this.ExtractFWDataFile(fileType);

                    taskName = Path.Combine(_TempFWFolder, fileType);

                    this.ImportTextFile(taskName, "#NewFW_FW_MIRE");

                    System.IO.File.Delete(taskName);

                    actionName = string.Format("Importing FW{0} PR Changes Info", _ViewManager.CurrentFrameworkMapVersion);
                    _StatusForm.SetSubStatus(actionName);

                    fileType = "PRChangesV" + _ViewManager.CurrentFrameworkMapVersion + ".txt";

                    this.ExtractFWDataFile(fileType);

                    taskName = Path.Combine(_TempFWFolder, fileType);

                    // FW_PRChanges is a permanent table: its rows are cleared and reloaded
                    // directly inside the transaction instead of being staged in a temp table.
                    this.EmptyTable("FW_PRChanges");

                    this.ImportTextFile(taskName, "FW_PRChanges");
                }



                actionName = string.Format("Importing FW{0} FIPS Lookup Info", _ViewManager.CurrentFrameworkMapVersion);
                _StatusForm.SetSubStatus(actionName);

                // The FIPS lookup file name carries no version suffix, and it is loaded on every
                // run whatever the version.
                fileType = "zlkFW_FIPS.txt";

                this.ExtractFWDataFile(fileType);

                taskName = Path.Combine(_TempFWFolder, fileType);

                // zlkFW_FIPS is a permanent table; emptying it first means the file fully replaces
                // its contents.
                this.EmptyTable("zlkFW_FIPS");

                this.ImportTextFile(taskName, "zlkFW_FIPS");


                #endregion
                _StatusForm.SetStatusComplete(catName);

                #endregion

            }
            catch (Exception ex)
            {
                // The message appends `actionName`, naming the file or table step that was
                // running.
                throw new CoreException("An exception was thrown loading framework data: " + actionName, ex);
            }
        }

        /// <summary>Maps old framework segments to new framework segments.</summary>
        private void MapFWSegments()
        {

            #region "Map oldFW segments to newFW segments"
            string actionName = "Mapping Framework Segments";
            _StatusForm.SetStatus(actionName);
            try
            {
                // Builds one row per new PR holding the lowest begin and highest end milepoint
                // among its new segments, for example PR 100 spanning 0.000 to 8.400.
                string s = "IF (SELECT OBJECT_ID('tempdb..#NewFW_FWMinMaxMP')) IS NOT NULL DROP TABLE #NewFW_FWMinMaxMP;" +
                    @"
CREATE TABLE #NewFW_FWMinMaxMP (PRNo int NOT NULL, MinMP decimal(7,3) NOT NULL, MaxMP decimal(7,3) NOT NULL, PRIMARY KEY (PRNo, MinMP, MaxMP)); 
INSERT INTO #NewFW_FWMinMaxMP SELECT PRNo, MIN(Bmp), MAX(Emp) FROM #NewFW_FW_FWSegMst GROUP BY PRNo";
                Inline.ExecuteNonQuery(_Transaction, s);

                // Deletes migration rows whose new range ends at or before the PR's first new
                // milepoint, but only where that minimum is above zero. With MinMP 1.200, a row
                // with NEMP 1.000 is removed; when MinMP is 0, this rule removes nothing.
                s = @"DELETE migr FROM #NewFW_Migr migr INNER JOIN #NewFW_FWMinMaxMP minmax ON migr.NPR=minmax.PRNo 
WHERE migr.NEMP <= minmax.MinMP and minmax.minmp>0";
                Inline.ExecuteNonQuery(_Transaction, s);

                // Deletes migration rows that start at or beyond the PR's last new milepoint; with
                // MaxMP 5.000, a row with NBMP 5.000 is removed.
                s = @"DELETE migr FROM #NewFW_Migr migr INNER JOIN #NewFW_FWMinMaxMP minmax ON migr.NPR=minmax.PRNo 
WHERE migr.NBMP >= minmax.MaxMP";
                Inline.ExecuteNonQuery(_Transaction, s);

                // The mapping table links new segment IDs and milepoints to old ones, with indexes
                // for lookups by new PR, old PR range and old segment ID.
                s = @"IF (SELECT OBJECT_ID('tempdb..#NewFW_MappedFWSegs')) IS NOT NULL DROP TABLE #NewFW_MappedFWSegs
CREATE TABLE #NewFW_MappedFWSegs (NewPRNo int NOT NULL, NewFWSegID int, NewBmp decimal(7,3), NewEmp decimal(7,3), OldPRNo int NOT NULL, OldFWSegID int NOT NULL, 
OldBmp decimal(7,3) NOT NULL, OldEmp decimal(7,3) NOT NULL); 
CREATE INDEX MappedFWSegs_IX_NewPR ON #NewFW_MappedFWSegs (NewPRNo); 
CREATE INDEX MappedFWSegs_IX_OldPR ON #NewFW_MappedFWSegs (OldPRNo, OldBmp, OldEmp); 
CREATE INDEX MappedFWSegs_IX_OldFWSegID ON #NewFW_MappedFWSegs (OldFWSegID);";
                Inline.ExecuteNonQuery(_Transaction, s, 300);

                // An old and a new segment are paired when they share PR number and both begin and
                // end point labels. One old segment can pair with several new rows if several
                // match.
                s = @"INSERT INTO #NewFW_MappedFWSegs SELECT newFw.PRNo, newFw.ID, newFw.Bmp, newFw.Emp, oldFw.PRNo, oldFw.ID, oldFw.Bmp, oldFw.Emp 
FROM #NewFW_FW_FWSegMst newFw INNER JOIN dbo.FW_FWSegMst oldFw ON newFw.PRNo=oldFw.PRNo AND newFw.BPT=oldFw.BPT AND newFw.EPT=oldFw.EPT";
                Inline.ExecuteNonQuery(_Transaction, s, 300);

                // Keeps a pair only if its old begin milepoint appears as some OBMP, and its old
                // end milepoint as some OEMP, on the same old PR in `#NewFW_Migr`. Lacking either
                // removes the pair.
                s = @"DELETE f FROM #NewFW_MappedFWSegs f LEFT JOIN #NewFW_Migr migr ON f.OldBmp=migr.OBMP AND f.OldPRNo=migr.OPR WHERE migr.OBMP IS NULL;
DELETE f FROM #NewFW_MappedFWSegs f LEFT JOIN #NewFW_Migr migr ON f.OldEmp=migr.OEMP AND f.OldPRNo=migr.OPR WHERE migr.OEMP IS NULL;";
                Inline.ExecuteNonQuery(_Transaction, s, 300);

                _StatusForm.SetStatusComplete(actionName);
            }
            catch (Exception ex)
            {
                throw new CoreException("An exception was thrown.", ex);
            }
            #endregion

        }

        /// <summary>Migrates the manually-saved road filters using the temporary conversion tables.</summary>
        private void MigrateManualRoadFilters()
        {
            string actionName = "Migrating Manually Saved Road Filters";
            try
            {
                // With no saved filter rows there is nothing to migrate, so the method returns
                // without touching the status form.
                if (!CommonDBUtils.TableHasRows("dbo.FILTER_ManualRoadSegments", _Transaction))
                {
                    return;
                }
                _StatusForm.SetStatus(actionName);

                // The four steps share `#OldFW_RoadNetworks`: expand creates and fills it, split
                // cuts its rows, migrate fills its new-side columns, and populate reads those to
                // rebuild the filters.
                this.MigrateManualRoadFilters_ExpandSegments();
                this.MigrateManualRoadFilters_SplitSegments();
                this.MigrateManualRoadFilters_MigrateMilepoints();
                this.MigrateManualRoadFilters_PopulateMigratedSegments();

                _StatusForm.SetStatusComplete(actionName);
            }
            catch (Exception ex)
            {
                throw new CoreException("An exception was thrown " + actionName + ".", ex);
            }
        }

        /// <summary>Expands any old segments to include all segments that touch the region, some of which may stick out past the end region. Called by MigrateManualRoadFilters.</summary>
        private void MigrateManualRoadFilters_ExpandSegments()
        {
            string actionName = "Expanding segments for migration";
            try
            {
                _StatusForm.SetSubStatus(actionName);
                this.DropTempTable("#OldFW_RoadNetworks");

                // Columns starting with o hold the old location and those starting with n the new
                // one; -1 defaults mark values not yet found. The key (oID, oPRNo, oBmp, oEmp)
                // allows one row per filter and old piece.
                string s = @"CREATE TABLE #OldFW_RoadNetworks ( oID int NOT NULL, oPRNo int NOT NULL DEFAULT(-1), oBmp numeric(6, 3) DEFAULT(-1) , oEmp numeric(6, 3) DEFAULT(-1) , 
   nBPRNO int DEFAULT(-1), nBFWSeg int DEFAULT(-1) , nBmp numeric(6, 3) DEFAULT(-1) , nEmp Numeric(6, 3) DEFAULT(-1) , nEPRNO int DEFAULT(-1) , 
   nEFWSeg int DEFAULT(-1) , BPT varchar(40) DEFAULT('-1'),  EPT varchar(40) DEFAULT('-1'),  bNew bit DEFAULT(0), PRIMARY KEY (oID, oPRNo, oBmp, oEmp)); 
CREATE INDEX tmpRoadNetworks_IX_ID ON #OldFW_RoadNetworks (oID)";
                Inline.ExecuteNonQuery(_Transaction, s, 300);

                // Every old road segment overlapping a saved filter range is copied, one
                // row per filter and segment. All new-side columns keep their -1 defaults until
                // milepoints are migrated.
                s = @"INSERT INTO #OldFW_RoadNetworks (oid, oPRNo, obmp, oemp, bNew) 
SELECT DISTINCT f.FilterID, f.PRNo, seg.bmp, seg.Emp, 0 
FROM dbo.FILTER_ManualRoadSegments f INNER JOIN dbo.ROAD_Segment seg ON f.PRNo=seg.PRNo 
WHERE seg.bmp<f.Emp AND seg.emp>f.Bmp";
                // The strict comparisons skip segments that merely touch a filter end. For filter
                // 1.000–2.000, segment 2.000–3.000 is left out, while 1.500–2.500 is copied whole
                // with its full milepoints.
                Inline.ExecuteNonQuery(_Transaction, s, 300);
            }
            catch (Exception ex)
            {
                throw new CoreException("An exception was thrown " + actionName + ".", ex);
            }
        }

        /// <summary>Splits any old segments along new segment breaks. Called by MigrateManualRoadFilters.</summary>
        private void MigrateManualRoadFilters_SplitSegments()
        {
            string actionName = "Splitting segments";
            try
            {
                _StatusForm.SetSubStatus(actionName);
                this.DropTempTable("#OldFW_SplitRoadNetworks");
                // Break points are old milepoints where a migration row has exactly one null point
                // label: OBMP when the begin point is null, otherwise OEMP. DISTINCT together with
                // the key (opr, mp) keeps each point once.
                string s = @"CREATE TABLE #OldFW_SplitRoadNetworks (opr int NOT NULL, mp decimal(6,3) NOT NULL, NumRecs smallint NOT NULL DEFAULT(1), bSplit bit NOT NULL DEFAULT(0), PRIMARY KEY (opr, mp)); " + Environment.NewLine +
                    @"   INSERT INTO #OldFW_SplitRoadNetworks (opr, mp) SELECT DISTINCT opr, CASE WHEN obpt is null THEN obmp ELSE oemp END    FROM #NewFW_Migr    WHERE (obpt is null AND oept is not null) OR (oept is null AND obpt is not null)";

                Inline.ExecuteNonQuery(_Transaction, s, 300);


                bool bRecsAdded = false;
                // Both tables are loaded into memory; splitting happens in the DataTable, and the
                // result is then written back to SQL.
                using (DataTable tbl = Inline.GetDataTable(_Transaction, "SELECT * FROM #OldFW_RoadNetworks ORDER BY oPRNo, obmp"))
                {
                    using (DataTable tbl2 = Inline.GetDataTable(_Transaction, "SELECT DISTINCT oPR, MP FROM #OldFW_SplitRoadNetworks ORDER BY oPR, MP"))
                    {
                        int i = 0, iCount = tbl2.Rows.Count;
                        int iPerc = 0;


                        foreach (DataRow r in tbl2.Rows)
                        {
                            i++;
                            int oPR = (int)r["oPR"];
                            decimal md = (decimal)r["MP"];
                            // Invariant culture keeps the decimal point as "." in the filter
                            // expression. A row matches only if the break lies strictly inside it:
                            // row 1.000–3.000 with break 2.000 is shortened to 1.000–2.000, and a
                            // new row 2.000–3.000 is added. Select also sees rows added earlier,
                            // so a later break at 2.500 cuts that new row again.
                            foreach (DataRow r2 in tbl.Select(string.Format(CultureInfo.InvariantCulture, "oPRNo={0} AND oBMP<{1} and oEMP>{1}", oPR, md)))
                            {
                                DataRow newr2 = tbl.NewRow();
                                newr2["oid"] = r2["oid"];
                                newr2["oPRNo"] = oPR;
                                newr2["obmp"] = md;
                                newr2["oemp"] = r2["oEMP"];
                                newr2["bNew"] = true;
                                tbl.Rows.Add(newr2);
                                r2["oEMP"] = md;

                                // Percent is counted over break points, not rows, and is sent only
                                // when a split happens and the value has changed.
                                int perc = ((i * 100) / iCount);
                                if (perc != iPerc)
                                {
                                    iPerc = perc;
                                    _StatusForm.UpdateProgress(iPerc);
                                }

                                bRecsAdded = true;
                            }
                        }
                    }

                    // With no splits, the SQL table already matches the in-memory rows and is left
                    // unchanged.
                    if (bRecsAdded)
                    {
                        // The table is emptied and then reloaded with every in-memory row,
                        // shortened originals and added pieces alike. Their differing oBmp values
                        // keep the primary key unique.
                        this.EmptyTable("#OldFW_RoadNetworks");

                        // The bulk copy runs inside `_Transaction`, which it needs to see the
                        // session's temp table. Without KeepNulls, column defaults fill the nulls
                        // in the added rows.
                        SqlBulkCopy bulkCopy = new SqlBulkCopy(_Transaction.Connection, SqlBulkCopyOptions.Default, _Transaction);

                        bulkCopy.BatchSize = 500;

                        bulkCopy.DestinationTableName = "#OldFW_RoadNetworks";
                        bulkCopy.WriteToServer(tbl);
                    }
                }
            }
            catch (Exception ex)
            {
                // The message includes the status list so far, showing how far the migration got
                // before the failure.
                throw new CoreException(string.Format("An exception was thrown {0}.{1}{2}{1}", actionName, System.Environment.NewLine, _StatusForm.StatusList), ex);
            }
        }

        /// <summary>Migrates milepoints from old segment values to new segment values. Called by MigrateManualRoadFilters.</summary>
        private void MigrateManualRoadFilters_MigrateMilepoints()
        {
            string actionName = "Migrating milepoints";
            try
            {
                _StatusForm.SetSubStatus(actionName);
                // Maps old milepoints to new ones by linear interpolation within the matching
                // migration row. Begins match a half-open range [OBMP, OEMP) and ends match (OBMP,
                // OEMP], so OBMP<OEMP always holds and the division is never by zero. Example: a
                // row mapping old 1.000–3.000 to new 10.000–14.000 sends old begin 2.000 to 10 +
                // (1/2)·4 = 12.000. With REVERS=1 the same point is measured from NEMP instead (14
                // − 2 = 12.000) and becomes the new end, while the old end 3.000 becomes new begin
                // 10.000. Rows with no match keep -1.
                string s = @"update #OldFW_RoadNetworks set nbprno = m.npr, nbmp = cast(m.nbmp + ((t.obmp - m.obmp) / (m.oemp - m.obmp)) * (m.nemp - m.nbmp)as numeric (6,3)) FROM #OldFW_RoadNetworks t INNER JOIN  #NewFW_Migr m ON t.oPRNo=m.opr AND t.obmp>=m.obmp AND t.obmp<m.oemp WHERE  m.revers<>1" + System.Environment.NewLine +
                    "   update #OldFW_RoadNetworks set neprno = m2.npr, nemp = cast(m2.nbmp + ((t.oemp - m2.obmp) / (m2.oemp - m2.obmp)) * (m2.nemp - m2.nbmp) as numeric (6,3)) FROM #OldFW_RoadNetworks t INNER JOIN  #NewFW_Migr m2 ON t.oPRNo=m2.opr AND t.oemp>m2.obmp AND t.oemp<=m2.oemp WHERE  m2.revers<>1" + System.Environment.NewLine +
                    "   update #OldFW_RoadNetworks set neprno = m.npr, nemp = cast(m.nemp - ((t.obmp - m.obmp) / (m.oemp - m.obmp)) * (m.nemp - m.nbmp)as numeric (6,3)) FROM #OldFW_RoadNetworks t INNER JOIN #NewFW_Migr m ON t.oPRNo=m.opr AND t.obmp>=m.obmp AND t.obmp<m.oemp WHERE  m.revers=1" + System.Environment.NewLine +
                    "   update #OldFW_RoadNetworks set nbprno = m2.npr, nbmp = cast(m2.nemp - ((t.oemp - m2.obmp) / (m2.oemp - m2.obmp)) * (m2.nemp - m2.nbmp) as numeric (6,3)) FROM #OldFW_RoadNetworks t INNER JOIN #NewFW_Migr m2 ON t.oPRNo=m2.opr AND t.oemp>m2.obmp AND t.oemp<=m2.oemp WHERE  m2.revers=1";
                Inline.ExecuteNonQuery(_Transaction, s, 300);

                // Finds the new segment holding each new milepoint and records its ID with its
                // begin or end point label. Begins use [BMP, EMP) and ends use (BMP, EMP], so a
                // milepoint on a boundary attaches to the segment on the inside of the range.
                s = @"UPDATE #OldFW_RoadNetworks SET #OldFW_RoadNetworks.nBFWSeg=#NewFW_FW_FWSegMst.ID, #OldFW_RoadNetworks.BPT=#NewFW_FW_FWSegMst.BPT FROM #OldFW_RoadNetworks INNER JOIN #NewFW_FW_FWSegMst ON #OldFW_RoadNetworks.nBPRNo=#NewFW_FW_FWSegMst.PRNo  AND #OldFW_RoadNetworks.nBMP >= #NewFW_FW_FWSegMst.BMP AND #OldFW_RoadNetworks.nBMP < #NewFW_FW_FWSegMst.EMP" + System.Environment.NewLine +
                    "   UPDATE #OldFW_RoadNetworks SET #OldFW_RoadNetworks.nEFWSeg=#NewFW_FW_FWSegMst.ID, #OldFW_RoadNetworks.EPT=#NewFW_FW_FWSegMst.EPT FROM #OldFW_RoadNetworks INNER JOIN #NewFW_FW_FWSegMst ON #OldFW_RoadNetworks.nEPRNo=#NewFW_FW_FWSegMst.PRNo  AND #OldFW_RoadNetworks.nEMP > #NewFW_FW_FWSegMst.BMP AND #OldFW_RoadNetworks.nEMP <= #NewFW_FW_FWSegMst.EMP";
                Inline.ExecuteNonQuery(_Transaction, s, 300);
            }
            catch (Exception ex)
            {
                throw new CoreException("An exception was thrown " + actionName + ".", ex);
            }
        }

        /// <summary>Populates the final road filters table. Called by MigrateManualRoadFilters.</summary>
        private void MigrateManualRoadFilters_PopulateMigratedSegments()
        {
            string actionName = "Populating migrated segments";
            try
            {
                // The permanent filter table is cleared and then rebuilt from the temp tables, all
                // within the transaction.
                this.EmptyTable("dbo.FILTER_ManualRoadSegments");
                this.DropTempTable("#fltsegs");
                // `#fltsegs` collects the merged ranges; its key allows only one range per filter,
                // PR and begin milepoint.
                string s = "CREATE TABLE #fltsegs (FilterID int NOT NULL, PRNo int NOT NULL, BMP DECIMAL(6,3), EMP DECIMAL(6,3), PRIMARY KEY (FilterID, PRNo, Bmp))";
                Inline.ExecuteNonQuery(_Transaction, s);

                _StatusForm.SetSubStatus(actionName);
                this.DropTempTable("#mps");
                this.DropTempTable("#first");
                this.DropTempTable("#last");
                // `#mps` keeps pieces that found a begin segment and have positive length. bFirst
                // marks pieces that no other piece ends at, and bLast marks those that no piece
                // starts at. The nth first is then paired with the nth last in milepoint order to
                // merge adjacent pieces. Example: 1.0–2.0, 2.0–3.0 and 5.0–6.0 give firsts 1.0 and
                // 5.0 and lasts 3.0 and 6.0, so the ranges become 1.0–3.0 and 5.0–6.0.
                s = @"CREATE TABLE #mps (FilterID int NOT NULL, PRNo int NOT NULL, bmp decimal(6,3) NOT NULL, emp decimal(6,3), bFirst bit default(0), 
bLast bit default(0), PRIMARY KEY (FilterID, PRNo, bmp)); 
INSERT INTO #mps (FilterID, PRNo, BMP, EMP) SELECT DISTINCT oid, nBPRNo, nBMP, nEMP FROM #OldFW_RoadNetworks WHERE nBFWSeg > 0 AND nBMP<nEMP;
UPDATE #mps set #mps.bFirst=1 FROM #mps LEFT JOIN #mps mp2 ON #mps.FilterID=mp2.FilterID AND #mps.PRNo=mp2.PRNo AND #mps.bmp=mp2.emp WHERE mp2.emp is null;
UPDATE #mps set #mps.bLast=1 FROM #mps LEFT JOIN #mps mp2 ON #mps.FilterID=mp2.FilterID AND #mps.PRNo=mp2.PRNo AND #mps.emp=mp2.bmp WHERE mp2.bmp is null;
create table #first (RNum int, FilterID int NOT NULL, PRNo int NOT NULL, bmp decimal(6,3) NOT NULL, PRIMARY KEY (RNum, FilterID, PRNo, bmp));
INSERT INTO #first SELECT ROW_NUMBER() OVER(PARTITION BY FilterID, PRNo ORDER BY Bmp), FilterID, PRNo, Bmp FROM #mps WHERE bFirst=1;
create table #last (RNum int, FilterID int NOT NULL, PRNo int NOT NULL, emp decimal(6,3) NOT NULL, PRIMARY KEY (RNum, FilterID, PRNo, emp));
INSERT INTO #last SELECT ROW_NUMBER() OVER(PARTITION BY FilterID, PRNo ORDER BY Emp), FilterID, PRNo, Emp FROM #mps WHERE bLast=1;
INSERT INTO #fltsegs (FilterID, PRNo, BMP, EMP) 
SELECT #first.FilterID, #first.PRNo, #first.bmp, #last.emp FROM #first INNER JOIN #last ON #first.FilterID=#last.FilterID AND #first.PRNo=#last.PRNo AND #first.RNum=#last.RNum;";
                Inline.ExecuteNonQuery(_Transaction, s, 300);

                // SELECT * inserts by column position, so `#fltsegs`' column order must match
                // FILTER_ManualRoadSegments.
                s = @"INSERT INTO dbo.FILTER_ManualRoadSegments SELECT * FROM #fltsegs";
                Inline.ExecuteNonQuery(_Transaction, s, 300);
            }
            catch (Exception ex)
            {
                // Wraps failures of both the table setup and the population, naming this step in
                // the message.
                throw new CoreException("An exception was thrown " + actionName + ".", ex);
            }
        }
    }
}
