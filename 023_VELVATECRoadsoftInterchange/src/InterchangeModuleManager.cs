/*
 * Runs the interchange module inside the host application: it builds the module's data, view,
 * settings and (conditionally) tools menus, opens a single dock-parent form on demand, and routes
 * menu clicks to export, attached-document, reset and print actions. Before the form is shown, the
 * interchange tables are filled by a stored procedure if dbo.Interchanges is empty, and the module
 * layer is loaded if needed. Zip import first checks the archive's shape and its .info content,
 * then bulk-loads each .txt entry inside one SQL transaction that is committed only after every
 * entry succeeds. The dock-parent field is the shared state: non-null means the module is open,
 * and it is cleared when that form closes or when Close runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Common.WinForms;
using DALRINOR.WinForms.Controls;
using DALRINOR.Common.PCL;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Entity.Storage.TSQL;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Core.MapUtilities.Geometries;
using VELVATEC.Roadsoft.Shared;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Shared.PCL.Enums;
using VELVATEC.Common;
using VELVATEC.Roadsoft.Shared.FileStore;
using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.Core.Reports;
using ICSharpCode.SharpZipLib.Zip;

namespace VELVATEC.Roadsoft.Interchange
{
    public class InterchangeModuleManager : ModuleManagerBase
    {
        /// <summary>
        /// This module supplies no lookup manager, so callers get null here.
        /// </summary>
        public override ILookupManager Lookups
        {
            get { return null; }
        }
        public override bool RentenoOnly
        {
            get { return true; }
        }

        public override string Name
        {
            get { return "Interchange Module (manager)"; }
        }

        /// <summary>
        /// Attached in Initialize; it fills the interchange tables only when they are empty,
        /// because PopulateInterchangeData checks first.
        /// </summary>
        private void ViewManager_InterchangeLoadRequested(object sender, EventArgs e)
        {
            PopulateInterchangeData();
        }

        private void ImportInterchangeInfluenceAreas_Click(object sender, EventArgs e)
        {
            ImportInterchangeInfluenceAreas.ImportInfluenceAreas(this);
        }

        private void docsMenu_Click(object sender, EventArgs e)
        {
            try
            {
                // Grouping by FSID and keeping the first of each group means a stored file linked
                // to several records is listed once in the dialog.
                var files = ((FileStoreManager)FileManager).GetFiles(ModuleType).GroupBy(q => q.FSID).Select(ret => ret.First()).ToList();
                // FileManager is cast to FileStoreManager; if another implementation is assigned,
                // the cast throws and the catch below displays it.
                using (var frm = new DocAssetInfoForm(files, (FileStoreManager)FileManager, ViewManager, ImplementsModule(), RoadsoftLayerType.Road))
                {
                    frm.ShowDialog(HostingForm);
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, HostingForm);
            }
        }

        private void _EditInterchangeModuleMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // In quick-load mode the map forms are requested before the module form is shown.
                if(ViewManager.QuickLoad) { ViewManager.RequestShowMapForms(); }
                Show();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, HostingForm);
            }
        }

        private void _ExportInterchangeToCSVModuleMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // The wait cursor is put back in the finally block, so it is restored even when
                // the query or the dialog throws.
                Cursor.Current = Cursors.WaitCursor;
                // INTCHG_ExportToCSV gets a 3600-second timeout and a null @ICN argument; the
                // DataTable stays alive only until the export dialog closes.
                using (var dataTable = DALUtils.Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "INTCHG_ExportToCSV", 3600, new object[] { "@ICN", null }))
                {
                    // Only a base name is passed; the export form receives no extension.
                    var defaultFilenameExtensionLess = "RSInterchangesExport";

                    using (var frm = new ExportDataTableToTextForm(dataTable, defaultFilenameExtensionLess))
                    {
                        frm.ShowDialog(HostingForm);
                    }
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, HostingForm);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        private void _ImportInterchangeDataMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Archive validation failures are reported inside ImportInterchangeData with a
                // message box; exceptions from the import itself arrive here and are shown.
                ImportInterchangeData();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, HostingForm);
            }
        }

        private void _InterchangeModuleDockParent_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Both subscriptions made in Show are removed and the field is cleared, so
            // IsModuleOpen turns false and the next Show builds a new form.
            _InterchangeModuleDockParent.FormClosed -= _InterchangeModuleDockParent_FormClosed;
            _InterchangeModuleDockParent.PrintInterchangeRequested -= _InterchangeModuleDockParent_PrintInterchangeRequested;
            _InterchangeModuleDockParent = null;
        }

        private void _InterchangeModuleDockParent_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only this handler is detached here; the form reference is kept until FormClosed
            // runs.
            _InterchangeModuleDockParent.FormClosing -= _InterchangeModuleDockParent_FormClosing;
        }

        private void _ResetModuleDockPanelSettingsMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // The argument tells the reset whether the module form is currently open.
                ResetDockWindowState(_InterchangeModuleDockParent != null);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, HostingForm);
            }
        }

        private void _ResetModuleSettings_Click(object sender, EventArgs e)
        {
            try
            {
                ResetModuleSettings(_InterchangeModuleDockParent != null, Settings, RoadsoftModuleType.Interchange);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, HostingForm);
            }
        }

        /// <summary>
        /// Raised by the dock form with the ICN of the interchange to print.
        /// </summary>
        private void _InterchangeModuleDockParent_PrintInterchangeRequested(string ICN)
        {
            var hasData = false;
            // The report data is generated while the LongProcessRunnerForm is showing; hasData is
            // set inside the lambda and is read only after the dialog returns.
            using (var frm = new LongProcessRunnerForm(() =>
            {
                hasData = ((InterchangeReportEngine)ReportEngine).GeneratePrintScreenData(ICN);
            },
            "Generating report data..."))
            {
                HostingForm.Cursor = Cursors.WaitCursor;
                frm.ShowDialog(HostingForm);
                HostingForm.Cursor = Cursors.Default;
            }

            // GeneratePrintScreenData returning false produces a message instead of an empty
            // report viewer.
            if (hasData)
            {
                // Options are replaced on each print, and the ReportID picks the report that the
                // viewer renders.
                ReportEngine.Options = new ReportEngineOptions() { ReportID = "IntChgPrintScreen" };

                using (var frmReportEngineViewer = new ReportEngineReportViewerForm(ReportEngine))
                {
                    frmReportEngineViewer.ShowDialog(HostingForm);
                }
            }
            else
            {
                MessageBox.Show(HostingForm,
                    "No data found for the selected interchange.",
                    "Print Interchange", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Flow: pick a zip, validate it, import every entry in one transaction, then report
        /// success. Any failure after validation is wrapped in an InterchangeException and thrown
        /// to the menu handler, which skips the success message.
        /// </summary>
        private void ImportInterchangeData()
        {

            var ofd = new OpenFileDialog
            {
                DefaultExt = "zip",
                Filter = @"Zip Files (*.zip)|*.zip|All Files (*.*)|*.*",
                Multiselect = false
            };

            // Cancelling the dialog returns without any message.
            if (ofd.ShowDialog(HostingForm) == DialogResult.Cancel) { return; }

            var zipArchiveFile = ofd.FileName;
            
            // Validation runs before a connection is opened, so a rejected file never reaches the
            // database.
            if (!IsValidDataArchiveFile(zipArchiveFile))
            {
                MessageBox.Show(HostingForm,
                    @"'" + zipArchiveFile + @"' doesn't appear to be a valid interchange data zip file.",
                    "Invalid File:", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            try
            {
                using (var ph = new ProgressHelper("Importing Interchange Data"))
                {

                    // The connection string comes from casting the global connection info to
                    // SqlServerConnectionInfo.
                    using (var connection = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
                    {

                        connection.Open();

                        // Every entry shares this transaction, so either all .txt files load or,
                        // after a rollback, none do.
                        using (SqlTransaction transaction = connection.BeginTransaction())
                        {

                            // Declared outside the inner try so the catch can name the entry being
                            // imported when the failure happened.
                            string zipEntryName = string.Empty;
                            try
                            {

                                using (var archive = new ZipFile(zipArchiveFile))
                                {

                                    var numEntries = archive.Count;
                                    long processedEntries = 0;

                                    // Entries are processed in archive order; .info entries are
                                    // counted toward progress but ImportArchiveFile ignores them.
                                    foreach (ZipEntry zippedFile in archive)
                                    {
                                        processedEntries++;

                                        zipEntryName = zippedFile.Name;

                                        ImportArchiveFile(transaction, archive, zippedFile, ph);

                                        // Update Progress:
                                        var pctDone = (int)(100.0 * ((double)processedEntries / (double)numEntries));
                                        // pctDone is computed after each entry; with the five
                                        // entries validation requires, it steps 20, 40, 60, 80,
                                        // 100.
                                        ph.SetMainStatus(pctDone);

                                    }


                                }


                                // Reached only if every entry imported without an exception.
                                transaction.Commit();
                            }
                            catch (Exception ex)
                            {
                                try
                                {
                                    // A failing rollback is traced and swallowed so that the
                                    // original import exception is the one that gets wrapped and
                                    // thrown.
                                    transaction.Rollback();
                                }
                                catch (Exception rbex)
                                {
                                    System.Diagnostics.Trace.WriteLine("Swallowed exception (" + rbex.GetType().Name + ") trying to rollback transaction after failed Interchange module data import: " + rbex.ToString(), typeof(InterchangeModuleManager).Name);
                                }

                                // The outer catch wraps this again with the archive path, so the
                                // shown exception chain reads archive, then entry, then cause.
                                throw new InterchangeException("Failed to import data from archive-file '" + zipEntryName + "'", ex);
                            }

                        } //End Transaction

                        connection.Close();

                    } // End connection

                } // End ProgressHelper
              
            }
            catch (Exception ex)
            {
                // This also wraps errors from opening the connection or the ProgressHelper; the
                // success message below is then skipped.
                throw new InterchangeException("Error occured importing data from interchange data archive '" + zipArchiveFile + "'", ex);
            }

            MessageBox.Show (HostingForm, "Interchange Data Imported", "Finished", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

        }

        /// <summary>
        /// Only entries with a .txt extension (any case) are imported; anything else is passed over
        /// silently. The entry is read into a string, written to a temp file named after the entry,
        /// bulk-loaded with its base name passed to the importer, and then deleted.
        /// </summary>
        private static void ImportArchiveFile(SqlTransaction transaction, ZipFile zipArchive, ZipEntry zippedFile, ProgressHelper helper)
        {
            if (Path.GetExtension(zippedFile.Name).Equals(".txt", StringComparison.OrdinalIgnoreCase))
            {
                string zipEntryContents = string.Empty;
                using (var ms = new MemoryStream())
                {
                    // Copy zipEntry to MemoryStream:
                    using (zipArchive.GetInputStream(zippedFile))
                    {
                        var buffer = new byte[4096]; // 4K is optimum
                        // SharpZipLib copies the entry's decompressed bytes into the MemoryStream
                        // through the 4 KB buffer.
                        ICSharpCode.SharpZipLib.Core.StreamUtils.Copy(zipArchive.GetInputStream(zippedFile), ms, buffer);
                    }

                    // The stream must be rewound after the copy, or ReadToEnd would return an
                    // empty string.
                    ms.Seek(0, SeekOrigin.Begin);
                    // StreamReader uses its default encoding here, and File.WriteAllText later
                    // writes the text back as UTF-8.
                    using (StreamReader sr = new StreamReader(ms))
                    {
                        zipEntryContents = sr.ReadToEnd();
                    }

                    // Write file to FileSystem
                    var fileNameLessExt = Path.GetFileNameWithoutExtension(zippedFile.Name);
                    // A fixed folder under the user's temp path, shared by every import.
                    var tempPath = Path.GetFullPath(Path.Combine(Path.GetTempPath(), "RoadsoftInterchangeImport"));
                    // GetFullPath resolves any ".." segments in the entry name before the
                    // containment check.
                    var filePathName = Path.GetFullPath(Path.Combine(tempPath, zippedFile.Name));

                    // The trailing separator stops a sibling folder such as
                    // RoadsoftInterchangeImportX from passing StartsWith. Example: an entry named
                    // "..\a.txt" resolves to the temp root itself, fails the check and throws,
                    // which rolls the import back.
                    var tempPathPrefix = tempPath.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
                    if (!filePathName.StartsWith(tempPathPrefix, StringComparison.OrdinalIgnoreCase))
                        throw new InvalidDataException("Archive entry '" + zippedFile.Name + "' does not resolve to a path inside the import folder.");

                    // The folder is created on first use.
                    if (!Directory.Exists(tempPath))
                        Directory.CreateDirectory(tempPath);

                    File.WriteAllText(filePathName, zipEntryContents);

                    // Import File
                    var importer = new BulkFileImporter();
                    // Each importer status event moves the sub-progress bar for the current entry.
                    importer.BulkFileImporterStatusUpdated += ((sender, e) =>
                    {
                        helper.SetSubStatus("Loading data...", e.PctDone);
                    });
                    // An exception here propagates to ImportInterchangeData, which rolls back the
                    // whole transaction.
                    importer.Import(transaction, filePathName, fileNameLessExt);

                    // Delete temp file
                    File.Delete(filePathName);

                    // The sub-progress is hidden after each successful entry, ready for the next
                    // one.
                    helper.HideSubProgress();
                }
            }
        }

        /// <summary>
        /// Any query failure is traced and treated as "no data", so callers never see the
        /// exception.
        /// </summary>
        private bool InterchangeDataExists()
        {
            try
            {
                // COUNT(*) covers the whole table; one or more rows means data exists.
                var count = DALUtils.Inline.GetScalar(CoreUtils.GlobalUserInfo.ConnectionInfo, "SELECT COUNT(*) FROM dbo.Interchanges", null).ToValueOrDefault<int>();
                return count > 0;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") Trying to determine if Interchange Data Exists: " + ex.ToHumanReadableString(), typeof(InterchangeModuleManager).Name);
                return false;
            }
        }

        /// <summary>
        /// Returns false instead of throwing for a missing file or an archive of the wrong shape,
        /// and throws only for a null path. A file that SharpZipLib cannot open as a zip throws
        /// from the constructor, and the menu handler's catch displays that exception.
        /// </summary>
        private bool IsValidDataArchiveFile(string file)
        {
            if (file == null)
                throw new ArgumentNullException("file", "Parameter 'file' can not be null.");

            if (!File.Exists(file))
                return false;

            using (var archive = new ZipFile(file))
            {

                // Checks:
                if (archive.Count != 5)
                { return false; } // We expect exactly 5 files!

                foreach (ZipEntry zippedFile in archive)
                {
                    // Directory entries fail validation at once.
                    if (!zippedFile.IsFile)
                    { return false; } // We don't expect any Entries at our level to be Directories


                    var fileExt = Path.GetExtension(zippedFile.Name);
                    // Only .txt and .info extensions pass, compared case-insensitively.
                    if (!fileExt.Equals(".txt", StringComparison.OrdinalIgnoreCase) && !fileExt.Equals(".info", StringComparison.OrdinalIgnoreCase))
                    { return false; } // We expect files to be either .txt or .info

                    // The whole text of a .info entry must equal a fixed string exactly;
                    // string.Equals is ordinal, so extra whitespace or a trailing newline fails.
                    if (fileExt.Equals(".info", StringComparison.OrdinalIgnoreCase))
                    {
 
                        using (var ms = new MemoryStream())
                        {
                            // Copy zipEntry to MemoryStream:
                            using (archive.GetInputStream(zippedFile))
                            {
                                var buffer = new byte[4096]; // 4K is optimum
                                ICSharpCode.SharpZipLib.Core.StreamUtils.Copy(archive.GetInputStream(zippedFile), ms, buffer);
                            }

                            // Check contents of .info file for secret:
                            ms.Seek(0, SeekOrigin.Begin);
                            using (StreamReader sr = new StreamReader(ms))
                            {
                                string text = sr.ReadToEnd();
                                System.Diagnostics.Trace.WriteLine("Interchange import info-file read.");
                                if (!text.Equals("αυτό είναι ένα μυστικό"))
                                {
                                    return false;
                                }
                            }
                        } // end using memory strem
                    }
                }


            }

            // Reached only when there are exactly five entries and each one passed. No .info entry
            // is required, so five .txt files also pass.
            return true;
        }

        /// <summary>
        /// Called from the view manager's load request and from Show. Errors are shown to the user
        /// and not rethrown, so Show goes on to its own emptiness check.
        /// </summary>
        public void PopulateInterchangeData()
        {
            try
            {
                if (InterchangeDataExists()) { return; }

                // Runs only when dbo.Interchanges is empty, takes no parameters and has a
                // 300-second timeout.
                DALUtils.Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.INTCHG_PopulateInterchangeTables", 300, null);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, HostingForm);
            }
        }

        public override void Close()
        {
            if (this._InterchangeModuleDockParent != null)
            {
                // The using block disposes the form once Close returns; the FormClosed handler may
                // already have cleared the field, so it is set to null again below in either case.
                using (var hpdh = _InterchangeModuleDockParent)
                {
                    hpdh.Close();
                }
            }
            _InterchangeModuleDockParent = null;
        }

        /// <summary>
        /// Builds the menus keyed by MenuType. Edit and export are enabled only with ReadWrite
        /// permission on the interchange module.
        /// </summary>
        protected override Dictionary<MenuType, List<ToolStripItem>> GenerateMenus()
        {
            var menuList = new Dictionary<MenuType, List<ToolStripItem>>();

            var userModulePermissions = CoreUtils.GlobalUserInfo[RoadsoftModuleType.Interchange];
            var hasEditRights = CoreUtils.GlobalUserInfo[RoadsoftModuleType.Interchange] == ModulePermissions.ReadWrite;

            #region Data Menu

            var dataMenuItems = new List<ToolStripItem>();

            var _EditInterchangeModuleMenuItem = new ClonableToolStripMenuItem(
    "Edit Interchanges...", Properties.Resources.edit_page_purple, _EditInterchangeModuleMenuItem_Click) { Enabled = hasEditRights };

            var _ExportInterchangeToCSVModuleMenuItem = new ClonableToolStripMenuItem(
                "Export Interchanges to CSV...", Properties.Resources.table_go, _ExportInterchangeToCSVModuleMenuItem_Click) { Enabled = hasEditRights };

            // Attached documents also require ReadWrite permission, and a user who is not
            // read-only.
            var docsMenu = new ClonableToolStripMenuItem("Attached Documents", CoreResources.DocumentsImage, docsMenu_Click) { Enabled = CoreUtils.GlobalUserInfo[ImplementsModule()] == ModulePermissions.ReadWrite && !CoreUtils.GlobalUserInfo.ReadOnly };

            var interchangeMgrMenu = new ClonableToolStripMenuItem(
                "Interchange Management", Properties.Resources.arrow_branch,
                new ToolStripItem[] { _EditInterchangeModuleMenuItem, _ExportInterchangeToCSVModuleMenuItem,
                    new ToolStripSeparator(), docsMenu});

            dataMenuItems.Add(interchangeMgrMenu);

            menuList.Add(MenuType.DataMenu, dataMenuItems);

            #endregion //Data menu

            #region View Menu

            // The dock-layout reset goes to the View menu; the settings reset is placed in the
            // Settings menu as a clone below.
            var _ResetModuleDockPanelSettingsMenuItem = new ClonableToolStripMenuItem(
                "Reset Interchange Module Dock Window Layout...", VELVATEC.Roadsoft.Shared.Properties.Resources.arrow_refresh, _ResetModuleDockPanelSettingsMenuItem_Click);

            var _ResetModuleSettings = new ClonableToolStripMenuItem(
                "Reset Interchange Module Settings...", VELVATEC.Roadsoft.Shared.Properties.Resources.arrow_refresh, _ResetModuleSettings_Click);

            var viewMenuItems = new List<ToolStripItem>();
            viewMenuItems.Add(_ResetModuleDockPanelSettingsMenuItem);

            menuList.Add(MenuType.ViewMenu, viewMenuItems);

            #endregion //View Menu

            #region Settings Menu

            menuList.Add(MenuType.SettingsMenu, new List<ToolStripItem>() { (ToolStripItem)_ResetModuleSettings.Clone() });

            #endregion //Settings menu

            // The Tools menu exists only for state-level frameworks when the CoreDBUtils database
            // check passes.
            if (ViewManager.CurrentFrameworkVersionInfo.JurisdictionType == FWJurisdictionType.State && CoreDBUtils.IsJALLETECCrashDB)
            {
                #region Tools Menu

                var toolsList = new List<ToolStripItem>();

                var importInfluenceAreas = new ClonableToolStripMenuItem(
                    "Import Interchange Influence Areas...",
                    null, ImportInterchangeInfluenceAreas_Click);
                toolsList.Add(importInfluenceAreas);

                // Enabled only when the current user's ID is 1.
                importInfluenceAreas.Enabled = CoreUtils.GlobalUserInfo.ID == 1;

                menuList.Add(MenuType.ToolsMenu, toolsList);

                #endregion
            }

            return menuList;
        }

        public override RoadsoftModuleType ImplementsModule()
        {
            return RoadsoftModuleType.Interchange;
        }

        public override void Initialize(ViewManager viewManager)
        {
            // The base initialization runs first; the report engine below reads _Settings, which
            // InitializeSettings assigns.
            base.Initialize(viewManager);

            viewManager.InterchangeLoadRequested += new EventHandler(ViewManager_InterchangeLoadRequested);

            ReportEngine = new InterchangeReportEngine(_Settings.ReportFormSettings);
        }

        protected override void InitializeSettings()
        {
            // A null result means nothing is saved, so defaults are used; either way the settings
            // are then bound to this manager.
            var savedSettings = ModuleSettingsBase.LoadFromDatabase(RoadsoftModuleType.Interchange, typeof(InterchangeModuleSettings));

            if (savedSettings == null)
            {
                System.Diagnostics.Trace.WriteLine("Initializing settings to their default state.", typeof(InterchangeModuleManager).Name);
                _Settings = new InterchangeModuleSettings();
            }
            else
            {
                System.Diagnostics.Trace.WriteLine("Initializing settings to their saved state.", typeof(InterchangeModuleManager).Name);
                _Settings = (InterchangeModuleSettings)savedSettings;
            }

            this._Settings.Initialize(this, RoadsoftModuleType.Interchange);

        }
        /// <summary>
        /// The module counts as open exactly while the dock form exists.
        /// </summary>
        public override bool IsModuleOpen()
        {
            return this._InterchangeModuleDockParent != null;
        }
        public override void SetCurrentModuleInfo(ModuleInfo info)
        {
            // Ignored while the module is closed.
            if (this._InterchangeModuleDockParent == null)
                return;

            _InterchangeModuleDockParent.SetCurrentModuleInfo(info);
        }

        InterchangeModuleSettings _Settings;
        public override IModuleSettings Settings
        {
            get { return _Settings; }
        }
        public override void Show()
        {
            Show(null);
        }

        /// <summary>
        /// Fills the data if needed and stops with a message if the tables are still empty. It then
        /// loads the layer if absent, and either builds the single dock form or reuses the existing
        /// one.
        /// </summary>
        public override void Show(object args)
        {
            PopulateInterchangeData();

            if (!InterchangeDataExists())
            {
                MessageBox.Show(HostingForm, "No Interchange data exist for your jurisidiction.", "Interchange Data Not Found", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            if (this.ModuleLayer == null)
                this.SneakyLoadLayer();

            ModuleInfo info = null;
            if (args != null)
            {
                // Only an exact ModuleInfo type is used; any other argument, including a subclass,
                // is ignored.
                if (args.GetType() == typeof(ModuleInfo))
                {
                    info = (ModuleInfo)args;
                }
            }

            // One dock form per manager: the form is built only when none exists, and its handlers
            // are attached once here.
            if (this._InterchangeModuleDockParent == null)
            {
                this._InterchangeModuleDockParent = new InterchangeModuleDockParent(this, this.ViewManager, this._Settings, info);


                this._InterchangeModuleDockParent.FormClosed += new FormClosedEventHandler(_InterchangeModuleDockParent_FormClosed);
                this._InterchangeModuleDockParent.PrintInterchangeRequested += new PrintInterchangeRequestedEventHandler(_InterchangeModuleDockParent_PrintInterchangeRequested);
                ShowForm(this._InterchangeModuleDockParent, true);
            }
            else
            {
                // An existing form gets new module info only when some was passed; otherwise it is
                // just shown again.
                if (info != null)
                {
                    _InterchangeModuleDockParent.SetCurrentModuleInfo(info);
                }

                this._InterchangeModuleDockParent.Show();
            }
        }

        private InterchangeModuleDockParent _InterchangeModuleDockParent;
    }
}
