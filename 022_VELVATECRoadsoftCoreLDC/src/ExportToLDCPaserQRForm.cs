/*
 * Shows a modal dialog that asks for a folder, then builds one compressed LDC export per county
 * holding road data and PASER QR ratings. ExportPaserQR opens the form. The Export click validates
 * the folder into _FinalPath, then ExportData loops over counties. For each county it calls
 * CreateDatabase, which fills a new SQLite file through PopulateRoad and PopulatePaserQRTable, and
 * then ZipExport. _LiteConnectionInfo is shared state: CreateDatabase sets it for each county, and
 * the populate methods write through it, so they must run after it. The folder is saved to recent
 * paths only when ExportData returns true.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Data.SQLite;
using System.Data.SqlClient;
using DALRINOR.Entity.Storage.SQLite;
using DALRINOR.Entity.Storage.TSQL;
using DALRINOR.Common.DB.PCL;
// Named as Common:: below, since inside VELVATEC.Roadsoft a plain Common is the namespace VELVATEC.Common.
using Common = DALRINOR.Common;
using DALRINOR.Common.WinForms;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Core;

namespace VELVATEC.Roadsoft.Core.LDC
{
    public partial class ExportToLDCPaserQRForm : RSLDCBaseForm
    {

        #region PRIVATE VARIABLES
        /// <summary>
        /// Two SQLite statements run together. The first creates the ROAD_PaserQR table that
        /// PopulatePaserQRTable fills. The second registers that table in zlkExportTables with a
        /// WHERE clause limiting exported rows to segments whose ROAD_Segment row has Status=3 or
        /// IsUpdated=1. Its columns line up with those selected in PopulatePaserQRTable, including
        /// IsNew.
        /// </summary>
        const string TABLE_ROAD_PASERQR =
        @"CREATE TABLE ROAD_PaserQR (
                                           SegmentID int NOT NULL,
                                           RatingDate SmallDateTime NOT NULL,
                                           Rating SMALLINT,
                                           Rater varchar(50),
                                           Latitude FLOAT,
                                           Longitude FLOAT,
						 Comments TEXT,
                                           IsNew Bit);
                                       INSERT INTO zlkExportTables
                                       VALUES (20,'ROAD_PaserQR','Road',
                                             ' WHERE SegmentID IN (SELECT SegmentID FROM ROAD_Segment WHERE Status=3 OR IsUpdated=1)');";


        #region Private Fields

        /// <summary>
        /// Supplies the dialog owner plus the framework version, distribution and projection info
        /// read during the export.
        /// </summary>
        private ViewManager _ViewManager;
        /// <summary>
        /// Loaded once per form; it supplies the recent-path list and receives the folder after a
        /// successful export.
        /// </summary>
        private UserSettings _UserSettings;

        // to store the LDC connection information for the generated LDC file...
        private SQLiteConnectionInfo _LiteConnectionInfo;
        // to store the final export path location
        private string _FinalPath;

        #endregion Private Fields

        #endregion PRIVATE VARIABLES

        #region PUBLIC METHODS

        /// <summary>
        /// Operates the export from view manager.
        /// </summary>
        /// <param name="viewManager">The view manager.</param>
        public static void ExportPaserQR(ViewManager viewManager)
        {
            // ShowDialog does not dispose the form, so the using block releases it once the dialog
            // closes.
            using (ExportToLDCPaserQRForm f = new ExportToLDCPaserQRForm(viewManager))
            {
                // Blocks until the user closes the dialog, with the hosting form as owner.
                f.ShowDialog(viewManager.HostingForm);
            }
        }

        #endregion PUBLIC METHODS
        #region EVENT HANDLERS

        /// <summary>
        /// Initializes a new instance of the <see cref="ExportToLDCPaserQRForm"/> class.
        /// </summary>
        private ExportToLDCPaserQRForm(ViewManager viewManager)
        {
            // Button images are assigned here, after InitializeComponent, because the designer
            // code leaves them unset.
            this.InitializeComponent();

            this._CancelButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.cancel;
            this._BrowseFolderButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.folder_find;
            this._ExportButton.Image = VELVATEC.Roadsoft.Core.LDC.Properties.Resources.ExportFromDatabase_16x16;

            // Kept for CreateDatabase and PopulateRoad, which read version and projection info
            // from it.
            this._ViewManager = viewManager;
            this._UserSettings = UserSettings.Load();
            // Binding the combo to the recent paths lets earlier export folders be picked from its
            // drop-down.
            this._PathComboBox.DataSource = this._UserSettings.RecentExportPaths;
        }

        /// <summary>
        /// Handles the Click event of the _BrowseFolderButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void _BrowseFolderButton_Click(object sender, EventArgs e)
        {
            try
            {
                string selectedPath = string.Empty;
                using (FolderBrowserDialog flDialog = new FolderBrowserDialog())
                {
                    flDialog.Description = "Select a folder to save the Export to:";
                    // The browser starts at the folder typed in the combo, or at the user's
                    // personal documents folder when the combo is empty.
                    string path = this._PathComboBox.Text;
                    if (string.IsNullOrEmpty(path))
                    {
                        path = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                    }
                    flDialog.SelectedPath = path;
                    flDialog.ShowNewFolderButton = true;
                    // Cancelling leaves the combo text unchanged.
                    if (flDialog.ShowDialog(this) == DialogResult.Cancel)
                    {
                        return;
                    }
                    selectedPath = flDialog.SelectedPath;
                }
                // An empty selection is ignored in the same way as a cancel.
                if (string.IsNullOrEmpty(selectedPath))
                {
                    return;
                }
                this._PathComboBox.Text = selectedPath;
            }
            catch (Exception ex)
            {
                // Errors are shown to the user rather than thrown out of the click handler.
                Common::Utils.CommonUtils.DisplayException(ex, this);
            }
        }


        /// <summary>
        /// Handles the Click event of the _CancelButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void _CancelButton_Click(object sender, EventArgs e)
        {
            // Sets Cancel explicitly before closing; the designer also assigns Cancel to this
            // button's DialogResult.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Handles the Click event of the _ExportButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void _ExportButton_Click(object sender, EventArgs e)
        {
            // Validation fills _FinalPath, which ZipExport later writes into, so it must run
            // before ExportData.
            if (this.ValidateExportToPath() == false)
            {
                return;
            }
            // OK, call for export creation to start
            if (this.ExportData() == true)
            {
                // save the path selection...
                this._UserSettings.AddRecentExportPath(this._FinalPath);

                // Reached only when ExportData returns true; otherwise the form stays open so the
                // user can try again.
                MessageBox.Show(this, "Export created in: " + this._FinalPath, "Export Created", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                this.Close();
            }
        }
        #endregion EVENT HANDLERS

        #region PRIVATE METHODS

        /// <summary>
        /// Creates an empty database.
        /// </summary>
        /// <returns></returns>
        private bool CreateDatabase(DataCollectConfiguration config)
        {
            try
            {
                // The county's description and ID become the jurisdiction name and code stored in
                // the new file.
                string jurisdictionName = config.County.Description;
                int jurisdictionCode = config.County.ID;

                // connect to database...
                using (new ProgressHelper("Populating " + jurisdictionName + " County Data for LDC..."))
                {
                    // make sure it creates the file and won't append    
                    if (!LDCUtils.CreateLDCDatabase(config.DBNameMinusExtension, CoreUtils.GlobalUserInfo.ConnectionInfo, this._ViewManager.CurrentFrameworkVersionInfo, false, LDCUtils.MobileCollectionMode.ONLINE_AND_OFFLINE, false,
                        jurisdictionCode, jurisdictionName, false, false, out this._LiteConnectionInfo))
                    {
                        // A false result from CreateLDCDatabase ends this county without an
                        // exception. Its out parameter fills _LiteConnectionInfo, which every
                        // later step here writes through.
                        return false;
                    }

                    // set DB Name and DBStagingPath
                    config.DBName = config.DBNameMinusExtension + ".ldcdb";
                    // This staging folder is what ZipExport compresses into the county's .ldcz
                    // file.
                    config.DBStagingPath = SharedUtils.CreateTempDirectoryForLDCImportsAndExports(SharedUtils.LDCImportExportStep.Export, true);
                    // Create common tables for DC
                    LDCUtils.CreateCommonTables(this._LiteConnectionInfo);

                    // Create road tables for DC
                    LDCUtils.CreateModuleDBTables(this._LiteConnectionInfo, DALRINOR.Roadsoft.Shared.PCL.RoadsoftModuleType.Road);

                    LDCUtils.CreateModuleDBViews(this._LiteConnectionInfo, DALRINOR.Roadsoft.Shared.PCL.RoadsoftModuleType.Road);

                    // Created after the road module tables and before PopulateRoad, which inserts
                    // the PASER QR rows into it.
                    LDCUtils.CreateDBTable(this._LiteConnectionInfo, TABLE_ROAD_PASERQR, "ROAD_PaserQR");

                    // update DBVersion table with jurisdiction code.
                    string sql = "UPDATE DBVersion SET JurisdictionCode=" + jurisdictionCode + ", JurisdictionType=4 ; " +
                                 "UPDATE FW_VersionInfo SET JurisdictionCode=" + jurisdictionCode + ", JurisdictionType=4, JurisdictionName=@JurisdictionName;";

                    // A separate short-lived connection is used only for the jurisdiction update,
                    // after all tables exist.
                    using (SQLiteConnection connUpdate = new SQLiteConnection(this._LiteConnectionInfo.ADONETConnectionString))
                    {
                        connUpdate.Open();
                        using (SQLiteCommand cmd = connUpdate.CreateCommand())
                        {
                            cmd.CommandType = System.Data.CommandType.Text;
                            cmd.CommandText = sql;
                            // The jurisdiction code is concatenated as an integer, while the name
                            // goes through a parameter; a null name is stored as an empty string.
                            cmd.Parameters.AddWithValue("@JurisdictionName", jurisdictionName ?? string.Empty);
                            cmd.ExecuteNonQuery();
                        }
                        connUpdate.Close();
                    };

                    // Populate road tables
                    if (!this.PopulateRoad(config))
                    {
                        // A false result from PopulateRoad stops this county without running the
                        // remaining steps.
                        return false;
                    }

                    LDCUtils.PopulateLayerDefaults(this._LiteConnectionInfo, CoreUtils.GlobalUserInfo.ConnectionInfo);

                    // Server, database and password come from casting the global connection info
                    // to SqlServerConnectionInfo; any other type throws, and the catch below wraps
                    // it.
                    LDCUtils.PopulateRoadsoftSpecsTable(this._LiteConnectionInfo, CoreUtils.GlobalUserInfo.ConnectionInfo, true,
                                                      ((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).Server,
                                                      ((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).Database,
                                                      ((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).Password,
                                                      CoreUtils.GlobalUserInfo.UserName, CoreUtils.GlobalUserInfo.Password);

                    // Common views are created last, after all data has been loaded.
                    LDCUtils.CreateCommonViews(this._LiteConnectionInfo);
                }
            }
            catch (Exception ex)
            {
                // Every failure is rethrown wrapped; ExportData catches it, shows it and stops the
                // loop.
                throw new CoreLDCException("An exception occurred while creating the LDC Database file.", ex);
            }
            return true;
        }

        /// <summary>
        /// Call to start exporting the data into an sqllite LDC database
        /// </summary>
        /// <returns></returns>
        private bool ExportData()
        {
            bool success = false;
            List<CountyLookupValue> counties = CountyLookupValue.GetCounties();
            using (ProgressHelper prg = new ProgressHelper("Creating Data Collection Export...", this.Bottom))
            {
                string stagingRoot = SharedUtils.CreateTempDirectoryForLDCImportsAndExports(SharedUtils.LDCImportExportStep.Export);
                // Loop through counties
                int i = 1;
                // Each county becomes its own database and its own zip file.
                foreach (CountyLookupValue c in counties)
                {
                    // skip fake/blank county
                    if (c.ID <= 0)
                    {
                        // IDs of zero or less are skipped without advancing i.
                        continue;
                    }
                    try
                    {
                        DataCollectConfiguration config = new DataCollectConfiguration();
                        config.County = c;
                        // 82 total RS counties + statewide (remove this) = 83 counties
                        int mainPercent = (i * 100) / 83;
                        // i counts processed counties from 1, so the first gives 100/83 = 1
                        // percent, the 41st gives 4100/83 = 49, and the 83rd gives 100.
                        prg.SetSubStatus(c.Description + " County", mainPercent);

                        DateTime curTime = DateTime.Now;
                        // The name is built from the county description with spaces removed, then
                        // year, month, day, hour and minute. The 0# format pads single digits, so
                        // a month of 7 becomes "07".
                        config.DBNameMinusExtension = string.Format("RStoLDC_{0}_{1}_{2:0#}_{3:0#}_{4:0#}_{5:0#}", c.Description.Replace(" ", string.Empty), curTime.Year, curTime.Month, curTime.Day, curTime.Hour, curTime.Minute);

                        config.DBNameMinusExtension += "_PaserQR";
                        string subDir = Path.GetFileNameWithoutExtension(Path.Combine(stagingRoot, config.DBNameMinusExtension + ".ldcz"));

                        // False stops the whole loop, and ExportData then returns false.
                        success = this.CreateDatabase(config);
                        if (!success)
                        {
                            break;
                        }
                        prg.SetMainStatus("Compressing Data...", 100);
                        // Zip errors are shown inside ZipExport and do not stop the loop.
                        this.ZipExport(config);
                        i++;
                    }
                    catch (Exception ex)
                    {
                        // Exceptions from CreateDatabase are shown here and end the export at this
                        // county.
                        Common::Utils.CommonUtils.DisplayException(ex, this);
                        success = false;
                        break;
                    }
                }
            }

            // Also false when no county has a positive ID, because success starts as false.
            return success;
        }

        /// <summary>
        /// Loads the PASER QR rating table
        /// </summary>
        /// <param name="liteConnectionInfo"></param>
        /// <param name="rsConnection"></param>
        private void PopulatePaserQRTable(SQLiteConnectionInfo liteConnectionInfo, SqlConnection rsConnection)
        {

            // The join with #Filter limits rows to the segments PopulateRoad selected. A temp
            // table is visible only on the connection that created it, so rsConnection must be
            // that same open connection. Every row is exported with IsNew set to 0.
            string sql = @"SELECT SegmentID, RatingDate, Rating, Rater, Latitude, Longitude, Comments, 0 as IsNew 
                        FROM ROAD_PaserQR qr INNER JOIN #Filter f ON qr.SegmentID=f.ID ";

            using (System.Data.DataTable sqlTable = DALUtils.Inline.GetDataTable(rsConnection, sql))
            {
                using (SQLiteConnection oConnection = new SQLiteConnection(liteConnectionInfo.ADONETConnectionString))
                {
                    oConnection.Open();
                    // All rows are inserted inside one SQLite transaction.
                    using (SQLiteTransaction liteTrans = oConnection.BeginTransaction())
                    {
                        try
                        {
                            LDCUtils.InsertDataToDatabase(sqlTable, "ROAD_PaserQR", liteTrans, false, false);
                        }
                        catch (Exception ex)
                        {
                            // Rolling back leaves no partial rows in the table before the wrapped
                            // exception is thrown.
                            liteTrans.Rollback();
                            throw new RSSharedException("Paser QR History data not exported.", ex);
                        }
                        // Commit is reached only when the insert did not throw.
                        liteTrans.Commit();
                    }
                    oConnection.Close();
                }
            }
        }
        /// <summary>
        /// Populates road tables
        /// </summary>
        private bool PopulateRoad(DataCollectConfiguration config)
        {
            try
            {
                using (System.Data.SqlClient.SqlConnection oConnection = new System.Data.SqlClient.SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
                {
                    oConnection.Open();
                    // Drops any #Filter already present in this session so that the CREATE below
                    // does not fail.
                    DALUtils.Inline.ExecuteNonQuery(oConnection, "if (SELECT OBJECT_ID('tempdb..#Filter') ) is not null drop table #Filter", null);
                    // The primary key on ID matches the DISTINCT in the insert below, so each
                    // segment ID is listed once.
                    DALUtils.Inline.ExecuteNonQuery(oConnection, "CREATE TABLE #Filter (ID integer NOT NULL PRIMARY KEY)");

                    // Selects segments whose custom-field flag column equals 1 and whose framework
                    // segment has the county on either its left or right side.
                    string sql = @"INSERT INTO #Filter SELECT Distinct shp.ID FROM dbo.ROAD_Segment seg WITH (NOLOCK)  
                    INNER JOIN RSUser.TTK_RptSeg_FEA shp WITH(NOLOCK) ON seg.ID = shp.ID  
                    INNER JOIN dbo.ROAD_SegmentCustomFields cf ON seg.ID = cf.ID  
                    INNER JOIN dbo.FW_FWSegMst fw ON seg.FWSegID = fw.ID 
                    WHERE (cf.PASERQRSegment637867329142815430 = 1) AND(fw.CountyL = @CountyCode OR fw.CountyR = @CountyCode) ";
                    // The county ID is bound as @CountyCode.
                    DALUtils.Inline.ExecuteNonQuery(oConnection, sql, 300, "@CountyCode", config.County.ID);

                    // Runs while this connection is still open, so the #Filter table it joins
                    // against still exists.
                    PopulatePaserQRTable(this._LiteConnectionInfo, oConnection);

                    // Receives the same open connection. A false result ends this county without
                    // an exception.
                    if (!LDCUtils.PopulateRoadTablesAndShapes(this._LiteConnectionInfo, CoreUtils.GlobalUserInfo.ConnectionInfo, this._ViewManager.CurrentDistributionInfo.FrameworkVersionInfo.Projection, false, oConnection))
                    {
                        return false;
                    }
                    oConnection.Close();
                }
            }
            catch (Exception ex)
            {
                // Wrapped and rethrown; CreateDatabase wraps it again for ExportData.
                throw new CoreLDCException("An exception occurred while populating Road Data.", ex);
            }
            return true;
        }

        /// <summary>
        /// Validates the export to path, creates the target dir if need be
        /// </summary>
        /// <returns></returns>
        private bool ValidateExportToPath()
        {
            // The trimmed text is stored even when validation fails; ExportData runs only after it
            // passes.
            this._FinalPath = this._PathComboBox.Text.Trim();
            if (string.IsNullOrEmpty(this._FinalPath))
            {
                MessageBox.Show(this, "You must enter/select a valid path to export to.", "Export PASER QR", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            try
            {
                // A missing folder is created only after the user agrees; answering No cancels the
                // export.
                if (!Directory.Exists(this._FinalPath))
                {
                    if (MessageBox.Show(this, "Selected path does not exist.  Create it?", "Export PASER QR", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    {
                        return false;
                    }
                    Directory.CreateDirectory(this._FinalPath);
                }
            }
            catch (Exception ex)
            {
                // Errors from creating the folder are shown and treated as a failed validation.
                Common::Utils.CommonUtils.DisplayException(ex, this);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Zips the export.
        /// </summary>
        /// <returns></returns>
        private void ZipExport(DataCollectConfiguration config)
        {
            try
            {
                ICSharpCode.SharpZipLib.Zip.FastZip zipUtil = new ICSharpCode.SharpZipLib.Zip.FastZip();
                string outputFileName = Path.Combine(this._FinalPath, config.DBNameMinusExtension + ".ldcz");
                // With recursion on and a null filter, every file under the staging folder goes
                // into a .ldcz file named after the database, placed in _FinalPath.
                zipUtil.CreateZip(outputFileName, config.DBStagingPath, true, null);
            }
            catch (Exception ex)
            {
                // Errors are shown but not rethrown, so ExportData carries on, and the export can
                // still be reported as created.
                Common::Utils.CommonUtils.DisplayException(ex);
            }
        }


        #endregion PRIVATE METHODS

    }
}
