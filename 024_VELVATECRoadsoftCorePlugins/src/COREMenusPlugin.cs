/*
 * Supplies the application's core menus as a module plugin. GenerateMenus builds lists of menu
 * items keyed by MenuType. Each item's click handler opens a form, runs a database or map
 * operation, or shows a message owned by HostingForm. The export, import and filter items each
 * share one handler per group, which tells them apart by an integer constant stored in the item's
 * Tag. The LDC and mobile import paths run the same follow-up on the list of affected layers:
 * rebuild absent culvert and sign shapes, run road post-processing, refresh each layer, then
 * request a data-only reload. GenerateMenus and ImportRoadsoftData read _Settings, so
 * InitializeSettings has to run first; KML files written for Google Earth are recorded and deleted
 * in Dispose.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using C1.Win.C1SuperTooltip;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL.Security;
using DALRINOR.Common.Utils;
using DALRINOR.Common.WinForms;
using DALRINOR.Entity.Storage.TSQL;
using DALRINOR.ExceptionHandling.WinForms;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Shared.PCL.Enums;
using DALRINOR.WinForms.Controls;
using Microsoft.SqlServer.MessageBox;
using SmartPropertyGrid;
using LorlaRel.RENNORIX;
using VELVATEC.Common.DB;
using VELVATEC.Common.DB.DALUtils;
using VELVATEC.Roadsoft.Core.Filter;
using VELVATEC.Roadsoft.Core.LDC;
using VELVATEC.Roadsoft.Core.Plugins.Translation;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.Forms;
using VELVATEC.Roadsoft.Shared.OM;
using VELVATEC.Tatuk;

namespace VELVATEC.Roadsoft.Core.Plugins
{
    /// <summary>
    /// Module manager that contributes menus but has no module form of its own: Show, Show(object),
    /// SetCurrentModuleInfo and Close have empty bodies, IsModuleOpen returns false and
    /// ImplementsModule returns RoadsoftModuleType.None. Nearly every click handler wraps its work
    /// in a try block and passes any exception to CommonUtils.DisplayException, so failures are
    /// shown to the user instead of leaving the event.
    /// </summary>
    public class CoreMenusPlugin : ModuleManagerBase
    {
        #region Public Instance Methods

        /// <summary>
        /// P/Invoke declaration for the Shell association query in Shlwapi. googleEarthMenu_Click
        /// calls it twice. The first call passes a null buffer: the required character count is
        /// written to pcchOut and S_FALSE (1) is returned. The second call passes a buffer of that
        /// size and expects S_OK (0).
        /// </summary>
        [DllImport("Shlwapi.dll", CharSet = CharSet.Unicode)]
        public static extern uint AssocQueryString(
            AssocF flags, AssocStr str, string pszAssoc, string pszExtra, [Out] StringBuilder pszOut, ref uint pcchOut);

        #endregion Public Instance Methods        

        #region Public Instance Constructors

        /// <summary>
        /// Creates the list that records KML files written for Google Earth. googleEarthMenu_Click
        /// adds to it without a null check, and Dispose deletes every path still in it.
        /// </summary>
        public CoreMenusPlugin() : base()
        {
            _TemporaryKMLFiles = new List<string>();
        }

        #endregion Public Instance Constructors

        #region Private Instance Constructors

        /// <summary>
        /// Shows the statistics table of a new RoadsoftDataStats in a read-only grid owned by
        /// HostingForm. The statistics are built from the current framework version info and from
        /// user settings loaded afresh on every click, so each click recomputes them. Any failure
        /// while building the table is caught below and displayed.
        /// </summary>
        private void RoadsoftStatsMenu_Click(object sender, EventArgs e)
        {
            try
            {
                int _height = 825; 
                SelectListForm.ShowReadOnlyGrid(
                    new RoadsoftDataStats(ViewManager.CurrentFrameworkVersionInfo, UserSettings.Load()).StatsTable,
                    HostingForm,
                    "Roadsoft Data Statistics",
                    string.Empty,
                    _height
                    );
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, HostingForm);
            }
        }

        /// <summary>
        /// Opens the statistics upload form modally for the current framework version; the using
        /// block disposes the form once its dialog closes.
        /// </summary>
        private void UploadRoadsoftStatsMenu_Click(object sender, EventArgs e)
        {
            try
            {
                using (UploadRoadsoftStatsForm frm = new UploadRoadsoftStatsForm(ViewManager.CurrentFrameworkVersionInfo))
                {
                    frm.ShowDialog(HostingForm);
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, HostingForm);
            }
        }

        /// <summary>
        /// Single handler for every item on the export menu. GenerateMenus stores one of the
        /// ExportMenu constants in each item's Tag, and the switch picks the export path from it. A
        /// sender that is not a ClonableToolStripMenuItem is ignored. A Tag with no matching case
        /// reaches the default branch, whose NotImplementedException is shown by the catch at the
        /// end.
        /// </summary>
        private void ExportMenu_Click(object sender, EventArgs e)
        {
            try
            {
                ClonableToolStripMenuItem _BaseMenuItem = sender as ClonableToolStripMenuItem;
                if (_BaseMenuItem == null)
                {
                    return;
                }

                // Unboxes the Tag set in GenerateMenus; the cast requires the Tag to hold a boxed
                // int, and any other content throws into the catch below.
                int _MenuID = (int)_BaseMenuItem.Tag;

                switch (_MenuID)
                {
                    // The Roadsoft export runs with no extra checks here; GenerateMenus already
                    // disables this item when the database is read-only.
                    case ExportMenu.Roadsoft:
                        {
                            //Do Export
                            ExportRoadsoftDataForm.OpenExportRoadsoftDataForm(ViewManager);

                            break;
                        }
                    case ExportMenu.LDC:
                        {
                            // LDC export requires Renteno databases to be on framework map
                            // version "26"; any other version must be migrated first.
                            if (ViewManager.CurrentDistributionInfo.FrameworkVersionInfo.IsRenteno &&
                                ViewManager.CurrentFrameworkMapVersion != "26")
                            {
                                MessageBox.Show(HostingForm, "A Framework Migration is Required prior to exporting of LDC data.",
                                    "Export to LDC Disabled", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }

                            var collectionMode = LDCUtils.MobileCollectionMode.None;
                            // The RALLANEX question applies only to non-state Renteno
                            // jurisdictions; everyone else exports with mode None.
                            if (ViewManager.CurrentDistributionInfo.FrameworkVersionInfo.IsRenteno &&
                                ViewManager.CurrentFrameworkVersionInfo.JurisdictionType != FWJurisdictionType.State)
                            {
                                var res = MessageBox.Show(HostingForm,
                                    "Are you collecting Road Data for the Transportation Asset Management Council (RALLANEX)?",
                                    "RALLANEX Data Collection?", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

                                // Cancel aborts the whole export. No keeps mode None and
                                // continues, so only Yes changes the collection mode.
                                if (res == DialogResult.Cancel)
                                {
                                    return;
                                }

                                if (res == DialogResult.Yes)
                                {
                                    collectionMode = LDCUtils.MobileCollectionMode.RALLANEX;
                                }
                            }

                            //Do Export
                            if (ViewManager.CurrentFrameworkVersionInfo.JurisdictionType == FWJurisdictionType.State
                                && !CoreDBUtils.IsJALLETECCrashDB)
                            {
                                // For a state jurisdiction that is not the crash database, the
                                // export goes through the PaserQR form, and only when the
                                // ROAD_PaserQR table exists in the user's database. The
                                // collectionMode chosen above is not passed on this path.
                                if (CommonDBUtils.TableExists((IDBConnectionProvider)CoreUtils.GlobalUserInfo.ConnectionInfo,
                                    "ROAD_PaserQR"))
                                {
                                    ExportToLDCPaserQRForm.ExportPaserQR(ViewManager);
                                }
                            }
                            else
                            {
                                // Every other jurisdiction, and state users of the crash database,
                                // export through ExportToLDCForm with the collection mode chosen
                                // above.
                                ExportToLDCForm.ExportToLDC(ViewManager, collectionMode);
                            }
                            break;
                        }
                    case ExportMenu.Mobile:
                        {
                            // Mobile uploads always use the TWiM mode; Renteno only adds the
                            // map-version gate.
                            var collectionMode = LDCUtils.MobileCollectionMode.TWiM;

                            if (ViewManager.CurrentDistributionInfo.FrameworkVersionInfo.IsRenteno)
                            {
                                if (ViewManager.CurrentFrameworkMapVersion != "26")
                                {
                                    MessageBox.Show(HostingForm, "A Framework Migration is Required prior to uploading for mobile.",
                                    "Upload for Mobile Disabled", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    return;
                                }
                                else
                                {
                                    collectionMode = LDCUtils.MobileCollectionMode.TWiM;
                                }
                            }

                            // Non-Renteno distributions skip the map-version gate and reach this
                            // call directly with mode TWiM.
                            ExportToLDCForm.ExportToLDC(ViewManager, collectionMode);
                            break;
                        }
                    case ExportMenu.Layer:
                        {
                            MapLayer _Layer = ViewManager.CurrentView.ActiveLayer;
                            // Only vector layers can be exported as a shapefile; any other layer
                            // type stops here with an error message.
                            if (_Layer.Type != LayerType.Vector)
                            {
                                MessageBox.Show(HostingForm, "Only Vector Layer type can be exported.", "Export to KML",
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }

                            //Do Export
                            ExportShapefileForm.ExportLayerAsShapefile(_Layer, ViewManager);
                            break;
                        }
                    default:
                        {
                            throw new NotImplementedException(_BaseMenuItem.Text + " not yet implemented");
                        }
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, HostingForm);
            }
        }

        /// <summary>
        /// Single handler for the import menu, dispatched on the ImportMenu constant in the item's
        /// Tag. It is async void so that the LDC and mobile paths can await cloud calls. The awaits
        /// sit inside the try block, so exceptions thrown after them are still caught here and
        /// displayed rather than escaping to the message loop.
        /// </summary>
        private async void ImportMenu_Click(object sender, EventArgs e)
        {
            try
            {
                ClonableToolStripMenuItem _BaseMenuItem = sender as ClonableToolStripMenuItem;
                if (_BaseMenuItem == null)
                {
                    return;
                }

                int _MenuID = (int)_BaseMenuItem.Tag;
                switch (_MenuID)
                {
                    case ImportMenu.RoadsoftData:
                        {
                            ImportRoadsoftData();
                            break;
                        }
                    case ImportMenu.LDCData:
                        {
                            // Asks the user for a local LDC file; a null or empty path means the
                            // user backed out, and nothing is imported or prompted.
                            string ldcFile = LDC.ImportLDCForm.GetUserSelectedLDCImportFile(false,ViewManager);

                            if (string.IsNullOrEmpty(ldcFile))
                            {
                                return;
                            }

                            // Backup prompt before any data changes. Cancel aborts. No imports
                            // without a backup. Yes opens the backup form; if that form returns
                            // Cancel, the user is asked whether to import anyway, and No aborts.
                            DialogResult _Result = MessageBox.Show(ViewManager.HostingForm,
                                "It is highly recommended that you perform a Roadsoft Data Backup prior to importing LDC data."
                                + "\n\nDo you wish to do a backup prior to importing?", "Import LDC Data", MessageBoxButtons.YesNoCancel,
                                MessageBoxIcon.Warning);
                            if (_Result == DialogResult.Cancel)
                            {
                                return;
                            }

                            if (_Result == DialogResult.Yes)
                            {
                                _Result = CoreDBUtils.ShowBackupForm(ViewManager.HostingForm);
                                if (_Result == DialogResult.Cancel && MessageBox.Show(ViewManager.HostingForm,
                                    "Backup not completed.  Continue with import anyway?", "Backup not completed",
                                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) ==
                                    DialogResult.No)
                                {
                                    return;
                                }
                            }

                            List<RoadsoftLayerType> _AffectedLayers = new List<RoadsoftLayerType>();
                            // ImportFromLDC returns whether data was imported and adds the type of
                            // each layer it changed to _AffectedLayers. That list drives every
                            // step below, so an import that touched nothing skips straight to the
                            // reload request.
                            bool dataImported = LDCUtils.ImportFromLDC(ldcFile, CoreUtils.GlobalUserInfo.ConnectionInfo,
                                ViewManager.HostingForm, _AffectedLayers, CoreUtils.GlobalUserInfo.UserName);
                            // When data was imported and a cloud container key is set, the
                            // matching export is deleted from cloud storage. The cloud name is the
                            // local file's base name plus .ldc2rs, so LDCtoRS_12.zip gives
                            // LDCtoRS_12.ldc2rs, and it is deleted only when that name is among
                            // the listed exports.
                            if (dataImported && !SharedUtils.AzureContainerKey.IsNullOrEmpty())
                            {
                                //first check for other files ...
                                var availableFiles = await CloudServices.ListAvailableExportsFromLDCToRoadsoft();
                                var importedFilename = Path.GetFileNameWithoutExtension(ldcFile) + ".ldc2rs";
                                if (availableFiles.Keys.Contains(importedFilename))
                                {
                                    CloudServices.DeleteFile(importedFilename);
                                }
                            }

                            // The query is an anti-join: the LEFT JOIN with the IS NULL test
                            // returns the distinct segment IDs of culverts that have no row in
                            // RSUser.TTK_Culvert_FEA, the culverts without a map shape. Shapes are
                            // created only for those segments, and an empty result skips the call.
                            if (_AffectedLayers.Contains(RoadsoftLayerType.Culvert))
                            {
                                //Data was just imported!
                                // We need to call CreateCulvertShapes_NoStatus
                                string _SQLGetSegs = @"SELECT DISTINCT s.FWSegID FROM dbo.Culvert s
	                        LEFT JOIN RSUser.TTK_Culvert_FEA fea ON s.ID = fea.ID
                        WHERE fea.ID Is Null
                        ORDER BY s.FWSegID ";
                                using (DataTable dtSeg = DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, _SQLGetSegs))
                                {
                                    if (dtSeg.Rows.Count > 0)
                                    {
                                        //Segments were found, rebuild the culvert FEA for the segments imported from Mobile
                                        ShapeCreator.CreateCulvertShapes_NoStatus(dtSeg);
                                    }
                                }
                            }

                            // Same anti-join for sign supports against RSUser.TTK_Sign_FEA; only
                            // segments whose supports have no shape row are passed to
                            // CreateSupportShapes_NoStatus.
                            if (_AffectedLayers.Contains(RoadsoftLayerType.Sign))
                            {
                                //Data was just imported!
                                // We need to call CreateSupportShapes_NoStatus
                                string _SQLGetSegs = @"SELECT DISTINCT s.FWSegID FROM dbo.SIGN_Support s
	                        LEFT JOIN RSUser.TTK_Sign_FEA fea ON s.ID = fea.ID
                        WHERE fea.ID Is Null
                        ORDER BY s.FWSegID ";
                                using (
                                    DataTable dtSeg = DALUtils.Inline.GetDataTable(
                                        CoreUtils.GlobalUserInfo.ConnectionInfo, _SQLGetSegs))
                                {
                                    if (dtSeg.Rows.Count > 0)
                                    {
                                        //Segments were found, rebuild the sign FEA for the segments imported from Mobile
                                        ShapeCreator.CreateSupportShapes_NoStatus(dtSeg);
                                    }
                                }
                            }

                            // Road changes run three steps in this order: default-alias
                            // validation, the dbo.ROAD_FixBrick procedure (its scalar result is
                            // not used), then the view's post-import processing with the single
                            // argument "LDC".
                            if (_AffectedLayers.Contains(RoadsoftLayerType.Road))
                            {
                                //We need to validate that the legal systems have default alias (we do it BEFORE fixing bricks)
                                ValidateDataUtils.ValidateDefaultAliases(ViewManager.HostingForm);

                                DALUtils.Procs.GetScalar(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.ROAD_FixBrick");
                                ViewManager.ProcessPostImport(new object[] { "LDC" });
                            }

                            // Refreshes each affected layer in the current view from the new data.
                            // For each one it rebuilds the user feature table and recomputes
                            // conditional visibility data. It then reapplies labels and legend
                            // fields, and reapplies the layer's saved filter when FilterID is not
                            // zero.
                            foreach (RoadsoftLayerType _Layer in _AffectedLayers)
                            {
                                var _LoadedLayer = ViewManager.CurrentView.MapLayers[_Layer] as BuiltinMapLayer;
                                _LoadedLayer.PopulateUserFeatureTable();

                                _LoadedLayer.UpdateConditionalVisibilityData();

                                string _FieldName = _LoadedLayer.VectorParameters.Labels.Field;
                                bool _Visible = _LoadedLayer.VectorParameters.Labels.Visible;
                                // Labels are reapplied only when a label field is named and labels
                                // are already visible; both operands are evaluated because of the
                                // single &, which gives the same result as && here.
                                if (!string.IsNullOrEmpty(_FieldName) & _Visible)
                                {
                                    _LoadedLayer.LabelManager.ApplyLabelFieldDataToLayer(_FieldName);
                                    _LoadedLayer.VectorParameters.Labels.Visible = true;
                                }
                                
                                _LoadedLayer.RSLegendManager.ReapplyLegendFieldsToLayer(_LoadedLayer.UserFeatureTableName);

                                //Re-Apply the filter
                                if (_LoadedLayer.FilterID != 0)
                                {
                                    _LoadedLayer.FilterBuilder.ApplyFilter(SynchronizationContext.Current, _LoadedLayer.FilterID);
                                }
                            }

                            //NOW Show to the user its valid to refresh
                            ViewManager.RequestMainFormReload(RestartMode.DataOnly);
                            break;
                        }
                    case ImportMenu.Mobile:
                        {
                            // Mobile imports come from cloud storage rather than a local file;
                            // ImportFromMobileMenuAsync handles the download, backup prompt and
                            // per-file import.
                            await ImportFromMobileMenuAsync();
                            break;
                        }
                    default:
                        {
                            throw new NotImplementedException(_BaseMenuItem.Text + " not yet implemented");
                        }
                }
            }
            catch (AggregateException ex)
            {
                // An AggregateException is unwrapped so each inner failure gets its own error
                // display; every other exception type falls through to the general handler below.
                foreach (var item in ex.InnerExceptions)
                {
                    CommonUtils.DisplayException(item, HostingForm);
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, HostingForm);
            }
        }

        /// <summary>
        /// Re-downloads framework data for the current framework version as a ManualRefresh load,
        /// owned by HostingForm.
        /// </summary>
        private void DownloadFWDataMenu_Click(object sender, EventArgs e)
        {
            try
            {
                FrameworkLoadForm.GetData(HostingForm, FrameworkLoadType.ManualRefresh, ViewManager.CurrentFrameworkVersionInfo);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, HostingForm);
            }
        }

        /// <summary>
        /// Rebuilds the current database's indexes with administrator credentials, away from the UI
        /// thread. The credential prompt runs first on the UI thread, and a null result ends the
        /// click. The delegate's BeginInvoke then runs the rebuild on a thread-pool thread. The
        /// completion callback also runs off the UI thread and marshals back with DoOnUIThread to
        /// report success and restore the cursor.
        /// </summary>
        private void RebuildIndexesMenu_Click(object sender, EventArgs e)
        {
            SqlDBConnectionInfo _ConnInfo = null;
            try //we try to get privileges first because that's the first failed action
            {
                SqlServerConnectionInfo _AdminCred = SqlServerConnectionInfo.GetAdminCredentials(
                ((SqlServerConnectionInfo) CoreUtils.GlobalUserInfo.ConnectionInfo).Server,
                SynchronizationContext.Current, true);
                if (_AdminCred == null)
                {
                    return;
                }

                // Pairs the administrator credentials with the database name from the user's
                // current connection, so the rebuild targets the database the user is working in.
                _ConnInfo = new SqlDBConnectionInfo(_AdminCred,
                    ((SqlServerConnectionInfo) CoreUtils.GlobalUserInfo.ConnectionInfo).Database);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, HostingForm);
            }

            // Set only when the rebuild returns without an exception. The callback reads it to
            // decide whether to show the success message, so a failed rebuild shows its error but
            // no success message.
            bool _DunDidit = false;
            MethodInvoker methodName = () =>
            {
                try
                {
                    CommonDBUtils.RebuildDatabaseIndexes(_ConnInfo, HostingForm);
                    _DunDidit = true;
                }
                catch (Exception ex)
                {
                    // The work runs on a thread-pool thread, so the error display is marshalled to
                    // the UI thread through DoOnUIThread.
                    HostingForm.DoOnUIThread(() =>
                    {
                        CommonUtils.DisplayException(ex, HostingForm);
                    });
                }
            };
            //Invoke THE WORK method delegate in the worker thread;
            AsyncCallback callBack = ar =>
            {
                try
                {
                    // EndInvoke completes the asynchronous call; exceptions from the rebuild are
                    // already caught inside the delegate, so this normally returns without
                    // throwing.
                    methodName.EndInvoke(ar);
                    HostingForm.DoOnUIThread(() =>
                    {
                        if (_DunDidit)
                        {
                            MessageBox.Show(HostingForm, "Indexes successfully rebuilt.",
                                "Rebuild Database Indexes", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        // The cursor is reset whether or not the rebuild succeeded, because the
                        // callback runs in both cases.
                        Cursor.Current = Cursors.Default;
                    });
                }
                catch (Exception ex)
                {
                    CommonUtils.DisplayException(ex, HostingForm);
                }
            };
            // The wait cursor is set just before the work starts and is cleared only by the
            // callback.
            Cursor.Current = Cursors.WaitCursor;
            methodName.BeginInvoke(callBack, null);
        }

        /// <summary>
        /// Runs the data checks and then default-alias validation while a progress indicator is
        /// shown. The progress helper is disposed when the using block ends, before the completion
        /// message, so the indicator has closed by the time the user sees it. An exception from
        /// either step skips the completion message and is displayed instead.
        /// </summary>
        private void DataValidationMenu_Click(object sender, EventArgs e)
        {
            try
            {
                using (new ProgressHelper("Performing Data Validation", HostingForm.Top, HostingForm))
                {
                    ValidateDataUtils.PerformDataChecks(HostingForm);
                    ValidateDataUtils.ValidateDefaultAliases(HostingForm);
                }

                MessageBox.Show(HostingForm, "Data Validation Complete", "Data Validation", MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, HostingForm);
            }
        }

        /// <summary>
        /// Click target for the Enable Advanced Drainage Module item that PopulateTogglableFeatures
        /// adds; its body is empty.
        /// </summary>
        private void EnableAdvancedDrainageModule_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Turns feature toggling on. The &amp;&amp; chain short-circuits: when toggling is already
        /// on, no prompt appears and nothing changes. Otherwise the password dialog must return OK
        /// and the entered text must equal Crc32.GenerateTodaysPassword("RSadmin"). The flag is
        /// saved to settings, but the togglable items are added only when GenerateMenus builds the
        /// menus, which matches the restart message.
        /// </summary>
        private void FeatureToggleMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                string _UserPW;
                if (!_Settings.FeatureTogglingEnabled &&
                    InputBoxForm.Show("Feature Toggle Password", "Please enter DALRINOR Feature Toggle Password", out _UserPW) ==
                    DialogResult.OK &&
                    Crc32.GenerateTodaysPassword("RSadmin") == _UserPW)
                {
                    _Settings.FeatureTogglingEnabled = true;
                    _Settings.Save();

                    MessageBox.Show("Feature toggling is now enabled, please restart Roadsoft to reflect the configuration changes.");
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, HostingForm);
            }
        }

        /// <summary>
        /// Replaces the stored license info with a license file chosen by the user. The dialog
        /// filter only lists files named FWVersionInfo.FWVER_FILE_NAME. Each of these stops without
        /// saving: cancelling, a path that does not exist, a file that does not compare equal to
        /// the current framework version info, or No at the expiry prompt.
        /// </summary>
        private void UpdateLicenseMenu_Click(object sender, EventArgs e)
        {
            try
            {
                string _NewLicenseFile = string.Empty;
                using (OpenFileDialog _Dialog = new OpenFileDialog())
                {
                    _Dialog.DefaultExt = "ini";
                    _Dialog.FileName = FWVersionInfo.FWVER_FILE_NAME;
                    _Dialog.Filter = "Roadsoft License File (" + FWVersionInfo.FWVER_FILE_NAME + ")|" +
                                     FWVersionInfo.FWVER_FILE_NAME;
                    _Dialog.Title = "Select Roadsoft License File for license info update:";

                    if (_Dialog.ShowDialog(HostingForm) == DialogResult.Cancel)
                    {
                        return;
                    }

                    _NewLicenseFile = _Dialog.FileName;
                }

                if (!_NewLicenseFile.IsNullOrEmpty())
                {
                    if (File.Exists(_NewLicenseFile))
                    {
                        //OK, so we got the file, now check against the expected Distribution
                        FWVersionInfo _NewLicenseVersionInfo = new FWVersionInfo(_NewLicenseFile);
                        // The comparison is made with includeExpiry set. On a mismatch, both
                        // descriptions, expiry included, are shown side by side and nothing is
                        // saved.
                        if (!_NewLicenseVersionInfo.Equals(ViewManager.CurrentFrameworkVersionInfo, includeExpiry: true))
                        {
                            string _Message =
                                string.Format(
                                    "The Roadsoft license file you have selected:\n\t{0}\n\ndoes not match the expected Distribution:\n\t{1}",
                                    _NewLicenseVersionInfo.ToString(includeExpiry: true),
                                    ViewManager.CurrentFrameworkVersionInfo.ToString(includeExpiry: true));
                            MessageBox.Show(HostingForm, _Message, "Update Roadsoft License Info", MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                            return;
                        }

                        //We need to confirm the user if they want the new expiration date
                        string _NewExpiryDateText = _NewLicenseVersionInfo.License.ExpireDate.ToString("d");
                        if (
                            MessageBox.Show(HostingForm, "Update license to expire: " + _NewExpiryDateText + "?",
                                "Update Roadsoft License", MessageBoxButtons.YesNo, MessageBoxIcon.Question) ==
                            DialogResult.No)
                        {
                            return;
                        }

                        //Otherwise, write the new license info!
                        _NewLicenseVersionInfo.Save(CoreUtils.GlobalUserInfo.ConnectionInfo);

                        MessageBox.Show(HostingForm,
                            "License info successfully updated.  Roadsoft must be restarted for changes to take effect.",
                            "Roadsoft License Updated", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, HostingForm);
            }
        }

        /// <summary>
        /// Explains conditional visibility and offers a single toggle. The current state is read
        /// once into _CondVisOn before the dialog opens, and only Button1 continues. The new value
        /// is the inverse of that captured state and is set inside a LongProcessRunnerForm.
        /// UpdateViewerVisibleExtent then runs with the wait cursor still showing, so the map is
        /// redrawn with the new setting.
        /// </summary>
        private void CondVisMenu_Click(object sender, EventArgs e)
        {
            try
            {
                bool _CondVisOn = ViewManager.CurrentView.ConditionalVisibilityOn;

                ExceptionMessageBox _Exb = new ExceptionMessageBox(
                    string.Format(
                        "Conditional Visibility uses Legal System values for features to determine which features will be displayed at a zoom level. For example, when zoomed out to where the whole jurisdiction is in view with Conditional Visibility on, only features on State Trunk (or State Trunk road segments) will be visible.  Zooming in will gradually display more features, based on their Legal System value.{0}{0}Turning Conditional Visiblity off will ensure that all features at all zoom levels are displayed, but will incur a performance hit in drawing.{0}{0}Conditional Visibility is currently {1}."
                        , Environment.NewLine, _CondVisOn ? "On" : "Off"),
                    "Change Conditional Visibility")
                {
                    Buttons = ExceptionMessageBoxButtons.Custom
                };
                // Button1 carries the toggle text, offering the opposite of the current state,
                // e.g. "Turn Cond Vis Off" while it is on; Button2 is Cancel.
                _Exb.SetButtonText(string.Format("Turn Cond Vis {0}", _CondVisOn ? "Off" : "On"), "Cancel");
                _Exb.ShowCheckBox = false;
                _Exb.ShowToolBar = false;
                _Exb.Symbol = ExceptionMessageBoxSymbol.Warning;
                _Exb.DefaultButton = ExceptionMessageBoxDefaultButton.Button1;
                _Exb.Show(HostingForm);

                if (_Exb.CustomDialogResult != ExceptionMessageBoxDialogResult.Button1)
                {
                    return;
                }

                using (LongProcessRunnerForm frm = new LongProcessRunnerForm(() =>
                {
                    ViewManager.CurrentView.ConditionalVisibilityOn = !_CondVisOn;
                }, "Updating Conditional Visibility"))
                {
                    HostingForm.Cursor = Cursors.WaitCursor;
                    frm.ShowDialog(HostingForm);
                    ViewManager.CurrentView.UpdateViewerVisibleExtent(); //insures conditional visiblity works visually
                    HostingForm.Cursor = Cursors.Default;
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, HostingForm);
            }
        }

        /// <summary>
        /// Saves the current map view as a PNG chosen by the user. The map is first rendered to
        /// mapimage.png in the temp folder at a pixel size derived from the extents. CropImage then
        /// trims the white margins and the result is written to the chosen path. Cancelling the
        /// save dialog returns before anything is rendered.
        /// </summary>
        private void SaveMapImageMenu_Click(object sender, EventArgs e)
        {
            string _OutputFile = string.Empty;
            using (SaveFileDialog _Dialog = new SaveFileDialog())
            {
                _Dialog.Filter = @"Map Image|*.png";
                _Dialog.FileName = @"mapimage.png";
                _Dialog.Title = @"Save map to image";
                _Dialog.DefaultExt = "png";

                if (_Dialog.ShowDialog(HostingForm) != DialogResult.OK)
                {
                    return;
                }

                _OutputFile = _Dialog.FileName;
            }

            // The layer and viewer extents are read here, on the UI thread, before the runner form
            // starts; the work lambda only uses these local references.
            DRAROVEL_Extent _LayerExtent = CurrentView.ActiveLayer.Extent;
            var _ViewerExtent = ViewManager.Viewer.VisibleExtent;

            using (
                LongProcessRunnerForm frm = new LongProcessRunnerForm(() =>
                {
                    try
                    {
                        string _OutputFileTemp = Path.Combine(Path.GetTempPath(), "mapimage.png");
                        // The default output is portrait, 2880 wide by 3456 high; a layer extent
                        // wider than it is tall swaps it to 3456 wide by 2880 high.
                        int _Width = 2880;
                        int _Height = 3456;
                        if (_LayerExtent.XMax - _LayerExtent.XMin > _LayerExtent.YMax - _LayerExtent.YMin)
                        {
                            _Height = 2880;
                            _Width = 3456;
                        }
                        // When GisIsContainExtent returns false for the layer and viewer extents,
                        // the size follows the viewer's aspect ratio instead, with the longer side
                        // fixed at 3456 pixels. A viewer extent 2000 wide and 1000 high gives
                        // width 3456 and height 3456 / 2 = 1728. One 1000 wide and 3000 high gives
                        // height 3456 and width 3456 * (1/3) = 1152.
                        if (!DRAROVEL_Utils.GisIsContainExtent(_LayerExtent, _ViewerExtent))
                        {
                            var height = _ViewerExtent.YMax - _ViewerExtent.YMin;
                            var width = _ViewerExtent.XMax - _ViewerExtent.XMin;

                            if (height > width)
                            {
                                _Height = 3456;
                                _Width = (int)(3456 * (width / height));
                            }
                            else
                            {
                                _Width = 3456;
                                _Height = (int)(3456 / (width / height));
                            }
                        }

                        // The viewer export is marshalled to the UI thread, and the temp file it
                        // writes must exist before the bitmap below is opened from it.
                        HostingForm.DoOnUIThread(() =>
                        {
                            ViewManager.Viewer.ExportToImage(_OutputFileTemp, _ViewerExtent, _Width, _Height, 100, 0, 96);
                        }, true);

                        //fix white borders
                        using (Bitmap _Bitmap = new Bitmap(_OutputFileTemp))
                        {
                            // The temp bitmap stays open inside the using block while the cropped
                            // result is saved to the user's path; for an all-white image CropImage
                            // returns this same bitmap, which is then saved as it is.
                            CropImage(_Bitmap).Save(_OutputFile);
                        }
                    }
                    catch (Exception ex)
                    {
                        CommonUtils.DisplayException(ex, HostingForm);
                    }
                }, "Saving map image...")
            )
            {
                HostingForm.Cursor = Cursors.WaitCursor;
                frm.ShowDialog(HostingForm);
                HostingForm.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Trims white margins from a bitmap. It returns a new bitmap holding only the inner
        /// rectangle, or the input bitmap itself when every pixel counts as white. A pixel counts
        /// as white when its red channel is 255; green and blue are not examined. Each edge is
        /// scanned inward one whole row or column at a time with GetPixel, stopping at the first
        /// one that holds a non-white pixel.
        /// </summary>
        private Bitmap CropImage(Bitmap bitmap)
        {
            int width = bitmap.Width;
            int height = bitmap.Height;

            Func<int, bool> allWhiteRow = row =>
            {
                for (int i = 0; i < width; ++i)
                {
                    if (bitmap.GetPixel(i, row).R != 255)
                        return false;
                }
                return true;
            };

            Func<int, bool> allWhiteColumn = col =>
            {
                for (int i = 0; i < height; ++i)
                {
                    if (bitmap.GetPixel(col, i).R != 255)
                        return false;
                }
                return true;
            };

            // leftMost ends at the index of the first column with a non-white pixel. For a
            // 10-pixel-wide image with content in columns 3 to 6, columns 0 to 2 are white and
            // leftMost becomes 3; an all-white image leaves it equal to width.
            int leftMost = 0;

            for (int left = 0; left < width; ++left)
            {
                if (!allWhiteColumn(left))
                    break;
                leftMost = left + 1;
            }

            // rightMost walks down from the last column. In the same example columns 9, 8 and 7
            // are white, so rightMost becomes 6. The loop stops before column 0, so an all-white
            // image leaves rightMost at 0.
            int rightMost = width - 1;
            for (int right = rightMost; right > 0; --right)
            {
                if (!allWhiteColumn(right))
                    break;
                rightMost = right - 1;
            }

            // Rows are scanned from the top in the same way; topMost is the first non-white row,
            // or height for an all-white image.
            int topMost = 0;
            for (int top = 0; top < height; ++top)
            {
                if (!allWhiteRow(top))
                    break;
                topMost = top + 1;
            }

            // The bottom scan mirrors the right-hand one and leaves bottomMost at 0 when every row
            // is white.
            int bottomMost = height - 1;
            for (int bottom = bottomMost; bottom > 0; --bottom)
            {
                if (!allWhiteRow(bottom))
                    break;
                bottomMost = bottom - 1;
            }

            // These four values occur together when every row and column was white, and then the
            // uncropped input is returned.
            if (rightMost == 0 && bottomMost == 0 && leftMost == width && topMost == height)
            {
                return bitmap; // Image is entirely white
            }

            // The bounds are inclusive, hence the +1: columns 3 to 6 give a width of 4.
            var newWidth = rightMost - leftMost + 1;
            var newHeight = bottomMost - topMost + 1;

            // A failure while creating or drawing the cropped bitmap is rethrown with the four
            // bounds in its message, keeping the original exception as the inner exception.
            try
            {
                var cropped = new Bitmap(newWidth, newHeight);
                using (Graphics g = Graphics.FromImage(cropped))
                {
                    // Copies the source rectangle that starts at (leftMost, topMost) onto the new
                    // bitmap's origin at the same size, measured in pixels.
                    g.DrawImage(bitmap, new RectangleF(0, 0, newWidth, newHeight), new RectangleF(leftMost, topMost, newWidth, newHeight), GraphicsUnit.Pixel);
                }
                return cropped;
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("Values are top={0} bottom={1} left={2} right={3}", topMost, bottomMost, leftMost, rightMost), ex);
            }
        }

        /// <summary>
        /// Handler shared by the filter items from GetNetworkMenus and the Clear Selection item of
        /// the map context menu, dispatched on the NetworkMenu constant in the item's Tag. Every
        /// branch acts on the current view's active layer.
        /// </summary>
        private void NetworkMenu_Click(object sender, EventArgs e)
        {
            try
            {
                ClonableToolStripMenuItem _BaseMenuItem = sender as ClonableToolStripMenuItem;
                if (_BaseMenuItem == null)
                {
                    return;
                }

                int _MenuID = (int)_BaseMenuItem.Tag;

                switch (_MenuID)
                {
                    case NetworkMenu.NewNetworkBuilder:
                        // Filter Builder works only on a BuiltinMapLayer; any other active layer
                        // gets an error message instead.
                        if (!(ViewManager.CurrentView.ActiveLayer is BuiltinMapLayer))
                        {
                            MessageBox.Show(HostingForm, "Filter Builder is only available for built-in Map Layers.", "Show Filter Builder", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }

                        ViewManager.ShowFilterBuilder();

                        break;
                    case NetworkMenu.ManageFilters:
                        // For an active layer that is not built-in, Manage Filters returns without
                        // opening anything or showing a message.
                        if (ViewManager.CurrentView.ActiveLayer is BuiltinMapLayer)
                        {
                            using (ManageFiltersForm frm = new ManageFiltersForm(((BuiltinMapLayer)ViewManager.CurrentView.ActiveLayer).FilterBuilder))
                                frm.ShowDialog();
                        }
                        break;
                    case NetworkMenu.ApplyFilterAsSelection:
                        ApplyFilterAsSelection();
                        break;
                    case NetworkMenu.ClearSelection:
                        ((MapLayer)ViewManager.CurrentView.ActiveLayer).ClearSelections();
                        break;
                    case NetworkMenu.SaveSelection:
                        SaveSelectionAsNetwork();
                        break;
                    case NetworkMenu.ApplyFilter:
                        //Check to see if there are any filters for the current layer first!
                        if (ViewManager.CurrentView.ActiveLayer.FilterBuilder == null)
                        {
                            return;
                        }

                        ApplySavedFilter();
                        break;
                    case NetworkMenu.ClearFilter:
                        // Built-in layers clear through their own ClearFilter; any other layer
                        // only has its ScopeFilter reset to an empty string.
                        if (ViewManager.CurrentView.ActiveLayer is BuiltinMapLayer)
                        {
                            //Without this viewmanager.layer isn't being updated!
                            ((BuiltinMapLayer)ViewManager.CurrentView.ActiveLayer).ClearFilter();
                        }
                        else
                        {
                            ((MapLayer)ViewManager.CurrentView.ActiveLayer).ScopeFilter = string.Empty;
                        }
                        break;
                    default:
                        throw new NotImplementedException(_BaseMenuItem.Text + " not implemented");
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, HostingForm);
            }
        }

        /// <summary>
        /// Opens the user list form modally; GenerateMenus enables this item only for power users.
        /// </summary>
        private void AddEditUsersMenu_Click(object sender, EventArgs e)
        {
            try
            {
                using (UserListForm _Filter = new UserListForm(ViewManager))
                {
                    _Filter.ShowDialog(HostingForm);
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, HostingForm);
            }
        }

        /// <summary>
        /// Opens the user change log modally; GenerateMenus enables this item only for power users.
        /// </summary>
        private void ViewUserChangeLog_Click(object sender, EventArgs e)
        {
            try
            {
                using (ViewUserChangeLogForm _Filter = new ViewUserChangeLogForm())
                {
                    _Filter.ShowDialog(HostingForm);
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, HostingForm);
            }
        }

        /// <summary>
        /// Runs the user-requested password change. When a new password comes back and password
        /// rules are on, it is stored through PasswordAgeValidator.StoreNewPassword. A change
        /// record is also written naming the current user both as the changed account and as the
        /// one who made the change. With rules off, or a null or empty result, neither step runs.
        /// </summary>
        private void ChangeMyPasswordMenu_Click(object sender, EventArgs e)
        {
            try
            {
                string _Password = UserPasswordChangeForm.ChangePassword_UserRequested();

                if (!_Password.IsNullOrEmpty() && CoreUtils.GlobalUserInfo.PasswordRulesEnabled)
                {
                    PasswordAgeValidator.StoreNewPassword(CoreUtils.GlobalUserInfo.ConnectionInfo, CoreUtils.GlobalUserInfo.UserName, _Password);
                    AccessChangeLogWriter.AddPasswordChangeRecord(CoreUtils.GlobalUserInfo.ConnectionInfo, CoreUtils.GlobalUserInfo.UserName, CoreUtils.GlobalUserInfo.UserName);
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, HostingForm);
            }
        }

        /// <summary>
        /// Flips the password-rules setting first, then relabels the clicked item from the new
        /// state, so the label always offers the opposite of what is now in force. The sender is
        /// cast without a type check, so it must be the ClonableToolStripMenuItem created in
        /// GenerateMenus.
        /// </summary>
        private void TogglePasswordRules_Click(object sender, EventArgs e)
        {
            try
            {
                CoreUtils.GlobalUserInfo.TogglePasswordRules();

                //Set the label of the menu
                TogglePasswordRulesMenuLabelAndTooltip((ClonableToolStripMenuItem)sender);

                var _Message = string.Empty;
                if (CoreUtils.GlobalUserInfo.PasswordRulesEnabled)
                {
                    _Message = "Password rules have been enabled." +
                                  "\r\n\r\nPassword Rules:" +
                                  "\r\n* Minimum 8 character length" +
                                  "\r\n* Standard Windows Characters" +
                                  "\r\n* Expires every 90 days" +
                                  "\r\n* Cannot reuse for 1 year";
                }
                else
                {
                    _Message = "Password rules have been disabled.";
                }

                MessageBox.Show(HostingForm, _Message, "Password Rules Changed", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, HostingForm);
            }
        }

        /// <summary>
        /// Toggles the database between read-only and read-write. The target state is the inverse
        /// of the user's current flag, and only the move to read-only asks for confirmation, with
        /// Cancel as the default button. The database attribute is written before the in-memory
        /// flag. The menu label is then refreshed from the new flag and a data-only reload is
        /// requested.
        /// </summary>
        private void ToggleReadOnlyMenu_Click(object sender, EventArgs e)
        {
            try
            {
                var _ReadOnly = !CoreUtils.GlobalUserInfo.ReadOnly;

                //Inform we're going to make the DB readonly
                if (_ReadOnly)
                {
                    var _ConfirmationMessage = "This will set the Roadsoft Database as read-only." +
                                 "\r\nThis will prevent any data edits or imports (LDC and Roadsoft)" +
                                 "\r\nuntil the database is marked as read-write again." +
                                 "\r\n\r\nMake sure any users currently logged into Roadsoft exit the program" +
                                 "\r\nbefore setting the database as read-only.";
                    if (MessageBox.Show(HostingForm, _ConfirmationMessage, "Set Database as Read-Only",
                        MessageBoxButtons.OKCancel, MessageBoxIcon.Information, MessageBoxDefaultButton.Button2) ==
                        DialogResult.Cancel)
                        return;
                }

                //First set the database attribute
                DBVersionInfo _DBVersionInfo = DBVersionInfo.Load(CoreUtils.GlobalUserInfo.ConnectionInfo);
                _DBVersionInfo.ReadOnly = _ReadOnly; //First Update the Database to prevent further saves
                CoreUtils.GlobalUserInfo.ReadOnly = _ReadOnly;

                //Set the label of the menu
                ToggleDatabaseReadonlyMenuLabelAndTooltip((ClonableToolStripMenuItem)sender);

                var _Message = "Database set to Read-Only";
                if (!_ReadOnly)
                {
                    _Message = "Database set to Read-Write";
                }

                MessageBox.Show(HostingForm, "Roadsoft will now restart to reflect the updated status.", _Message, MessageBoxButtons.OK, MessageBoxIcon.Information);

                ViewManager.RequestMainFormReload(RestartMode.DataOnly);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, HostingForm);
            }
        }

        /// <summary>
        /// Opens the backup form; its dialog result is not used here.
        /// </summary>
        private void BackupMenu_Click(object sender, EventArgs e)
        {
            try
            {
                CoreDBUtils.ShowBackupForm(ViewManager.HostingForm);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, HostingForm);
            }
        }

        /// <summary>
        /// Builds a framework map correction request from the current view. The request gets the
        /// current map version, a snapshot of the visible extent zipped into a byte array, and the
        /// lat/lon of that extent. On the road layer it also gets a PR number and road name when
        /// every selected row shares one PR. When the add form returns OK, the management form is
        /// opened at once.
        /// </summary>
        private void CreateFrameworkMapChangeRequestMenu_Click(object sender, EventArgs e)
        {
            try
            {
                FWChange _Change = new FWChange(ViewManager.CurrentFrameworkVersionInfo.MapVersion);
                var _BaseImageFileName = _Change.ImageName;
                // The snapshot path is derived from the new request's base image name.
                var _ExportImageFileName = FWChangeUtils.GetNewImageFileNameAndPath(_BaseImageFileName);

                //If we're on the road layer see if we can figure out the road we're displaying
                if (CurrentView.ActiveLayer.RSLayerType == RoadsoftLayerType.Road)
                {
                    // Single-PR detection: the first non-zero PRNo is kept along with its road
                    // name, and any later row with a different PR resets it to 0 and ends the
                    // scan. Rows with PRs 120, 120 store PR 120; rows with 120, 135 store nothing.
                    // A leading row with PR 0 leaves the value at 0, so the next row's PR becomes
                    // the first one.
                    if (CurrentView.ActiveLayer.SelectionInfoDataTable.Rows.Count >= 1)
                    {
                        var _FirstPR = 0;
                        var _RoadName = string.Empty;
                        foreach (DataRow _Row in CurrentView.ActiveLayer.SelectionInfoDataTable.Rows)
                        {
                            // PRNo is parsed with int.Parse, so a non-numeric value throws and is
                            // shown by the catch at the end.
                            var _RowPR = int.Parse(_Row["PRNo"].ToString());

                            if (_FirstPR == 0)
                            {
                                _FirstPR = _RowPR;
                                _RoadName = _Row["RoadName"].ToSafeString();
                            }

                            if (_RowPR != _FirstPR)
                            {
                                _FirstPR = 0; //we'll check all PRs!
                                break;
                            }
                        }
                        if (_FirstPR > 0)
                        {
                            //We found a single PR, we'll store it!
                            _Change.PRNo = _FirstPR;
                            _Change.RoadName = _RoadName;
                        }
                    }
                }

                // The image file must be written here before it is zipped into the request below.
                ViewManager.Viewer.ExportToImage(_ExportImageFileName, ViewManager.Viewer.VisibleExtent);

                _Change.SetLatLon(ViewManager.Viewer.CS, ViewManager.Viewer.VisibleExtent);

                //Convert the Image data
                _Change.Image = FWChangeUtils.GetByteArrayOfZipFileFromImage(_ExportImageFileName);

                //Now prompt for the user and shove it to the database
                var _ShowAddResult = DialogResult.Cancel;
                using (FWChangeAddForm _Form = new FWChangeAddForm(_Change))
                {
                    _ShowAddResult = _Form.ShowDialog(HostingForm);
                }

                // Calls the manage handler directly, which reads neither its sender nor its event
                // arguments.
                if (_ShowAddResult == DialogResult.OK)
                {
                    //Immediately display the management form so the user can edit their comment
                    ManageFrameworkMapChangeRequestMenu_Click(null, EventArgs.Empty);
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, HostingForm);
            }
        }

        /// <summary>
        /// Keeps at most one correction-request list form. The instance is cached in
        /// _FWChangeListForm and the FormClosed handler clears the field. A click after closing
        /// therefore creates a new form, while a click before that calls Show on the cached one.
        /// </summary>
        private void ManageFrameworkMapChangeRequestMenu_Click(object sender, EventArgs e)
        {
            try
            {
                if (_FWChangeListForm == null)
                {
                    _FWChangeListForm = new FWChangeListForm(ViewManager.Viewer, CoreUtils.GlobalUserInfo.ID, CoreUtils.ReleaseVersionString);
                    _FWChangeListForm.FormClosed += (s, ea) =>
                    {
                        _FWChangeListForm = null;
                    };
                }

                _FWChangeListForm.Show(HostingForm);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, HostingForm);
            }
        }

        /// <summary>
        /// This and the three cloud-key handlers below pass HostingForm straight to CloudServices
        /// and have no exception handling of their own.
        /// </summary>
        private void CloudFileStorageCleanupMenu_Click(object sender, EventArgs e)
        {
            CloudServices.CloudFileStorageCleanup(HostingForm);
        }

        private void RequestRoadsoftCloudKey_Click(object sender, EventArgs e)
        {
            CloudServices.RequestRoadsoftCloudKey(HostingForm);
        }

        private void SetRoadsoftCloudKey_Click(object sender, EventArgs e)
        {
            CloudServices.SetRoadsoftCloudKey(HostingForm);
        }

        private void ViewRoadsoftCloudKey_Click(object sender, EventArgs e)
        {
            CloudServices.ViewRoadsoftCloudKey(HostingForm);
        }

        /// <summary>
        /// Opens the photo resizer modally; unlike most handlers here, its errors are displayed
        /// without an owner form.
        /// </summary>
        private void LargePhotoResizer_Click(object sender, EventArgs e)
        {
            try
            {
                using (LargePhotoResizer _LPR = new LargePhotoResizer())
                {
                    _LPR.ShowDialog(HostingForm);
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex);
            }
        }

        /// <summary>
        /// Does nothing when CloudServices.SetupVerification is false; otherwise opens the document
        /// upload form modally.
        /// </summary>
        private void UploadDocsToCloud_Click(object sender, EventArgs e)
        {
            if (!CloudServices.SetupVerification)
            {
                return;
            }

            try
            {
                using (UploadDocsToCloudForm _UD = new UploadDocsToCloudForm())
                {
                    _UD.ShowDialog(HostingForm);
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex);
            }
        }

        /// <summary>
        /// Opens the reminder list modally with the view manager; errors are displayed without an
        /// owner form.
        /// </summary>
        private void AddEditReminders_Click(object sender, EventArgs e)
        {
            try
            {
                using (ReminderListForm frm = new ReminderListForm(ViewManager))
                {
                    frm.ShowDialog(HostingForm);
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex);
            }
        }

        /// <summary>
        /// Opens the lookup table editor for the module behind the active layer's type. When
        /// EnhancedLookupTableEditForm.LookupManagerDictionary has no entry for that module,
        /// TryGetValue leaves the manager null and the user is told there are no custom lookups.
        /// Otherwise the editor opens with the user's permissions for that module, which
        /// ModulePermissionsList must contain.
        /// </summary>
        private void ViewEditEnhancedMenu_Click(object sender, EventArgs e)
        {
            try
            {
                var _Module = SharedUtils.GetModule(CurrentView.ActiveLayer.RSLayerType);

                DALRINOR.Roadsoft.Shared.PCL.ILookupManager _LookupManager;
                EnhancedLookupTableEditForm.LookupManagerDictionary.TryGetValue(_Module, out _LookupManager);
                if (_LookupManager == null)
                {
                    MessageBox.Show(_Module.Description + " contains no custom lookups", "No Lookups Found",
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                EnhancedLookupTableEditForm _EditForm = new EnhancedLookupTableEditForm(_Module,
                    CoreUtils.GlobalUserInfo.ModulePermissionsList[_Module]);
                _EditForm.ShowDialog();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex);
            }
        }

        /// <summary>
        /// This and the next two handlers only construct their viewer form, passing the current
        /// coordinate or the map provider; nothing here shows or disposes the instance.
        /// </summary>
        private void googleStreetViewMenu_Click(object sender, EventArgs e)
        {
            new GoogleStreetViewForm(ViewManager.Coordinate);
        }

        private void bingMapsMenu_Click(object sender, EventArgs e)
        {
            new GoogleBingMapViewerForm(GoogleBingMapViewerForm.MapProvider.Bing);
        }

        private void GoogleMapsInApp_Click(object sender, EventArgs e)
        {
            new GoogleBingMapViewerForm(GoogleBingMapViewerForm.MapProvider.Google);
        }

        /// <summary>
        /// Writes the active layer's selection to a temporary KML file and opens it with the
        /// application the shell associates with .kml. An empty selection stops first with a
        /// warning. The association is checked in three steps: a length query that must return 1, a
        /// string query that must return 0, and a rejection of openwith.exe. Any failed step shows
        /// the same message.
        /// </summary>
        private void googleEarthMenu_Click(object sender, EventArgs e)
        {
            if (((MapLayer)ViewManager.CurrentView.ActiveLayer).IsSelectionEmpty)
            {
                MessageBox.Show(null, Localization.NothingIsSelected, Localization.GoogleIntegration,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            try
            {
                //Make sure there is an application associated with KML files
                uint _Length = 0;
                // Call with a null buffer: a return value of 1 (S_FALSE) means an association
                // exists, and _Length now holds the required buffer size in characters, terminator
                // included.
                if (AssocQueryString(AssocF.None, AssocStr.Executable, ".kml", null, null, ref _Length) != 1)
                {
                    MessageBox.Show(HostingForm, "There appears to be no associated app installed to load kml files.",
                        "Google Earth Not Found", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                StringBuilder _Executable = new StringBuilder((int)_Length);
                // The second call fills _Executable with the path of the associated executable; 0
                // is S_OK.
                if (AssocQueryString(AssocF.None, AssocStr.Executable, ".kml", null, _Executable, ref _Length) != 0)
                {
                    MessageBox.Show(HostingForm, "There appears to be no associated app installed to load kml files.",
                        "Google Earth Not Found", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // An association that resolves to openwith.exe is treated as no usable
                // application, the same as a failed query.
                if (_Executable.ToString().ToLower().Contains("openwith.exe"))
                {
                    MessageBox.Show(HostingForm, "There appears to be no associated app installed to load kml files.",
                        "Google Earth Not Found", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // GetTempFileName creates an empty file with a unique name. Moving it to that name
                // plus .Roadsoft.KML and then deleting it leaves a free, unique path with a KML
                // extension for the export to write.
                string _TempFile = Path.GetTempFileName();
                string _KMLFile = _TempFile + ".Roadsoft.KML";
                File.Move(_TempFile, _KMLFile);
                File.Delete(_KMLFile);

                KMLexport.WriteSelectionToGISFile(ViewManager.CurrentView.ActiveLayer, _KMLFile, FileLayerFormats.KML);
                // If the export wrote no file, the click ends without a message.
                if (!File.Exists(_KMLFile))
                {
                    return;
                }

                // The path is recorded before the viewer starts so that Dispose deletes it later,
                // even if starting the process fails.
                _TemporaryKMLFiles.Add(_KMLFile);

                // Deletes files matching *.~KML in the temp folder that holds the new KML; the
                // .Roadsoft.KML files themselves are left for Dispose.
                foreach (string _OldFile in Directory.GetFiles(Path.GetDirectoryName(_KMLFile), "*.~KML"))
                {
                    File.Delete(_OldFile);
                }

                Trace.WriteLine("Opening G-Earth with " + _KMLFile);
                // Setting FileName to a document starts the shell's associated application, since
                // UseShellExecute defaults to true on .NET Framework. The started process's name
                // is compared to googleearth without regard to case, and any other name triggers
                // the advisory message.
                using (Process _Process = new Process())
                {
                    _Process.StartInfo.FileName = _KMLFile;
                    _Process.Start();
                    if (!_Process.ProcessName.Equals("googleearth", StringComparison.OrdinalIgnoreCase))
                    {
                        MessageBox.Show(null,
                            "It appears your selection was opened in something other than" + Environment.NewLine +
                            "Google Earth. This might be because Google Earth is not" + Environment.NewLine +
                            "installed. You can get Google Earth here:" + Environment.NewLine + Environment.NewLine +
                            "http://earth.google.com/index.html" + Environment.NewLine + Environment.NewLine +
                            "If Goggle Earth is installed, then maybe the .KML extension" + Environment.NewLine +
                            "is not associated with the Google Earth application. Check " + Environment.NewLine +
                            "that Google Earth is the default for opening .KML files",
                            "Google Earth Not Found", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, HostingForm);
            }
        }

        /// <summary>
        /// Exports the active layer as KML through ExportShapefileForm, provided it is a vector
        /// layer; other layer types get an error message.
        /// </summary>
        private void googleSaveAsKMLMenu_Click(object sender, EventArgs e)
        {
            try
            {
                MapLayer _Layer = ViewManager.CurrentView.ActiveLayer;
                if (_Layer.Type != LayerType.Vector)
                {
                    MessageBox.Show(HostingForm, "Only Vector Layer type can be exported.", "Export to KML",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                ExportShapefileForm.ExportLayerAsKML(_Layer, ViewManager);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, HostingForm);
            }
        }

        /// <summary>
        /// Same vector-only check, exporting as a shapefile through the same ExportShapefileForm
        /// call as the export menu's Layer item.
        /// </summary>
        private void SaveAsSHPMenu_Click(object sender, EventArgs e)
        {
            try
            {
                MapLayer _Layer = ViewManager.CurrentView.ActiveLayer;
                if (_Layer.Type != LayerType.Vector)
                {
                    MessageBox.Show(HostingForm, "Only Vector Layer type can be exported.", "Export to KML",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                ExportShapefileForm.ExportLayerAsShapefile(_Layer, ViewManager);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, HostingForm);
            }
        }
        #endregion Private Instance Constructors        

        #region Protected Instance Methods

        /// <summary>
        /// Loads this plugin's settings from the database for the module type ImplementsModule
        /// reports, which is None, or creates defaults when nothing is stored. In both cases
        /// Initialize is then called with this manager and that module type.
        /// </summary>
        protected override void InitializeSettings()
        {
            object _Result = ModuleSettingsBase.LoadFromDatabase(ImplementsModule(), typeof(CoreMenusPluginSettings));
            if (_Result == null)
            {
                Trace.WriteLine("Initializing settings to their default state.", typeof(CoreMenusPlugin).Name);
                _Settings = new CoreMenusPluginSettings();
            }
            else
            {
                Trace.WriteLine("Initializing settings to their saved state.", typeof(CoreMenusPlugin).Name);
                _Settings = (CoreMenusPluginSettings)_Result;
            }

            _Settings.Initialize(this, ImplementsModule());
        }

        /// <summary>
        /// Close has nothing to release; cleanup of temporary files and settings happens in
        /// Dispose.
        /// </summary>
        public override void Close()
        {
        }


        /// <summary>
        /// Adds the togglable feature items under the toggle menu; GenerateMenus calls it only when
        /// toggling is enabled and the user is a power user.
        /// </summary>
        private void PopulateTogglableFeatures(ClonableToolStripMenuItem featureToggleMenuItem)
        {
            featureToggleMenuItem.DropDownItems.Add("Enable Advanced Drainage Module", null, EnableAdvancedDrainageModule_Click);
        }

        /// <summary>
        /// Builds every menu this plugin contributes, keyed by MenuType: Tools, MapFile for export,
        /// RoadFile for import, LDC, MapTools, Network, Map for the right-click menu, and Database.
        /// Each key is added once, since Dictionary.Add throws on a duplicate. Enabled and Visible
        /// states are set here from the user's power-user and read-only flags and from the
        /// jurisdiction type.
        /// </summary>
        protected override Dictionary<MenuType, List<ToolStripItem>> GenerateMenus()
        {
            Dictionary<MenuType, List<ToolStripItem>> Menus = new Dictionary<MenuType, List<ToolStripItem>>();

            //Tools Roadsoft Data Statistics Menu
            List<ToolStripItem> _ToolStatsMenuItems = new List<ToolStripItem>
                                                   {
                                                       new ClonableToolStripMenuItem("View Roadsoft Data Statistics...",
                                                           Properties
                                                               .Resources
                                                               .table_lightning,
                                                           RoadsoftStatsMenu_Click),
                                                       new ClonableToolStripMenuItem("Upload Data Statistics...",
                                                           Properties.Resources
                                                               .email_go,
                                                           UploadRoadsoftStatsMenu_Click)
                                                   };
            Menus.Add(MenuType.Tools, _ToolStatsMenuItems);           

            //Export Menu
            ClonableToolStripMenuItem _ExportMenu = new ClonableToolStripMenuItem("Export for Roadsoft...", null, ExportMenu_Click)
                                                        {
                                                            ToolTipText = "Create a Roadsoft export file containing your data (can be imported into another Roadsoft Database).",
                                                            Tag = ExportMenu.Roadsoft,
                                                            Enabled = !CoreUtils.GlobalUserInfo.ReadOnly
                                                        };

            List<ToolStripItem> _ExportMenuItems = new List<ToolStripItem>();
            _ExportMenuItems.Add(_ExportMenu);

            //Add the Export LDC Menu
            ClonableToolStripMenuItem _ExportMobileMenu = new ClonableToolStripMenuItem("Export for LDC...", null, ExportMenu_Click)
                                                                            {
                                                                                ToolTipText = "Create a RStoLDC.zip file for the LDC to use.",
                                                                                Tag = ExportMenu.LDC,
                                                                                Enabled = !CoreUtils.GlobalUserInfo.ReadOnly
                                                                            };

            // LDC export is offered for non-state jurisdictions, or for state ones whose database
            // has the ROAD_PaserQR table; the condition reduces to that, and each of these
            // jurisdiction checks queries TableExists again.
            if (ViewManager.CurrentFrameworkVersionInfo.JurisdictionType != FWJurisdictionType.State
                || (ViewManager.CurrentFrameworkVersionInfo.JurisdictionType == FWJurisdictionType.State
                    && CommonDBUtils.TableExists((IDBConnectionProvider)CoreUtils.GlobalUserInfo.ConnectionInfo,
                    "ROAD_PaserQR")))
            {
                _ExportMenuItems.Add(_ExportMobileMenu);
            }

            //Add the Upload for Cloud Menu
            ClonableToolStripMenuItem _CloudExportMenu = new ClonableToolStripMenuItem("Upload for Mobile...", null, ExportMenu_Click)
                                                 {
                                                     ToolTipText = "Creates an export to Cloud Services to collect data on your Mobile Device",
                                                     Tag = ExportMenu.Mobile,
                                                     Enabled = !CoreUtils.GlobalUserInfo.ReadOnly
                                                 };
            // Upload for Mobile is offered only to non-state jurisdictions.
            if (ViewManager.CurrentFrameworkVersionInfo.JurisdictionType != FWJurisdictionType.State)
            {
                _ExportMenuItems.Add(_CloudExportMenu);
            }

            //Add the export Selection as Shapefile Layer Menu
            ClonableToolStripMenuItem _ExportLayerMenu = new ClonableToolStripMenuItem("Export Layer to File (Shapefile, KML, CSV, etc)...", null, ExportMenu_Click)
                                                             {
                                                                 ToolTipText = "Export the active layer to an external file format (Shapefile, KML, CSV, etc).",
                                                                 Tag = ExportMenu.Layer
                                                             };
            // Layer export is added for every user and has no read-only restriction.
            _ExportMenuItems.Add(_ExportLayerMenu);

            Menus.Add(MenuType.MapFile, _ExportMenuItems);

            //Import Menu

            ClonableToolStripMenuItem _ImportMenu = new ClonableToolStripMenuItem("Import Roadsoft Data...", null, ImportMenu_Click)
                                                        {Tag = ImportMenu.RoadsoftData};
            // Every import item needs a power user on a database that is not read-only.
            _ImportMenu.Enabled = CoreUtils.GlobalUserInfo.IsPowerUser && !CoreUtils.GlobalUserInfo.ReadOnly;

            ClonableToolStripMenuItem _ImportLDCMenu = new ClonableToolStripMenuItem("Import from LDC (LDCtoRS*.ldc2rs)...", null,
                ImportMenu_Click)
            {
                Tag = ImportMenu.LDCData,
            };
            _ImportLDCMenu.Enabled = CoreUtils.GlobalUserInfo.IsPowerUser && !CoreUtils.GlobalUserInfo.ReadOnly;

            ClonableToolStripMenuItem _ImportMobileMenu = new ClonableToolStripMenuItem("Import from Mobile", null, ImportMenu_Click)
                                                              {Tag = ImportMenu.Mobile};
            _ImportMobileMenu.Enabled = CoreUtils.GlobalUserInfo.IsPowerUser && !CoreUtils.GlobalUserInfo.ReadOnly;

            List<ToolStripItem> _ImportMenuItems = new List<ToolStripItem> {_ImportMenu};

            // The same jurisdiction and ROAD_PaserQR condition as for LDC export decides whether
            // the LDC and mobile import items appear.
            if (ViewManager.CurrentFrameworkVersionInfo.JurisdictionType != FWJurisdictionType.State
                || (ViewManager.CurrentFrameworkVersionInfo.JurisdictionType == FWJurisdictionType.State
                    && CommonDBUtils.TableExists((IDBConnectionProvider)CoreUtils.GlobalUserInfo.ConnectionInfo,
                    "ROAD_PaserQR")))
            {
                _ImportMenuItems.Add(_ImportLDCMenu);
            }
            if (ViewManager.CurrentFrameworkVersionInfo.JurisdictionType != FWJurisdictionType.State
                || (ViewManager.CurrentFrameworkVersionInfo.JurisdictionType == FWJurisdictionType.State
                    && CommonDBUtils.TableExists((IDBConnectionProvider)CoreUtils.GlobalUserInfo.ConnectionInfo,
                    "ROAD_PaserQR")))
            {
                _ImportMenuItems.Add(_ImportMobileMenu);
            }
            Menus.Add(MenuType.RoadFile, _ImportMenuItems);

            if (ViewManager.CurrentFrameworkVersionInfo.JurisdictionType != FWJurisdictionType.State
                || (ViewManager.CurrentFrameworkVersionInfo.JurisdictionType == FWJurisdictionType.State
                    && CommonDBUtils.TableExists((IDBConnectionProvider)CoreUtils.GlobalUserInfo.ConnectionInfo,
                    "ROAD_PaserQR")))
            {
                // The LDC menu gets clones because a ToolStripItem can belong to only one owner at
                // a time; the originals stay in the export and import lists.
                Menus.Add(MenuType.LDC,
                    new List<ToolStripItem>
                                    {
                                        _ExportMobileMenu.Clone(),
                                        _ImportLDCMenu.Clone()
                                    }
                    );
            }

            //Map Toolbox Menu
            List<ToolStripItem> _MapToolsMenuItems = new List<ToolStripItem> { new ToolStripSeparator() };

            // Collects items placed at the start of the Map right-click menu; it receives a
            // reminders clone and a separator below.
            List<ToolStripItem> _RoadsoftCloudMenuItems = new List<ToolStripItem>();
            ClonableToolStripMenuItem _DBMenu = new ClonableToolStripMenuItem(Localization.BackupRoadsoftDatabase + "...", Properties.Resources.database_save, BackupMenu_Click);
            _DBMenu.Enabled = CoreUtils.GlobalUserInfo.IsPowerUser;
            _MapToolsMenuItems.Add(_DBMenu);

            _MapToolsMenuItems.Add(new ToolStripSeparator());

            //Add the users menu
            ClonableToolStripMenuItem _UserChangeOwnPassword = new ClonableToolStripMenuItem(Localization.ChangeMyPassword + "...", Properties.Resources.textfield_key, ChangeMyPasswordMenu_Click);
            ClonableToolStripMenuItem _AddEditUsers = new ClonableToolStripMenuItem(Localization.AddEditRoadsoftUsers + "...", Properties.Resources.user_edit, AddEditUsersMenu_Click);
            _AddEditUsers.Enabled = CoreUtils.GlobalUserInfo.IsPowerUser;
            ClonableToolStripMenuItem _ViewUserChangeLog = new ClonableToolStripMenuItem("View User Change Log...", Properties.Resources.user, ViewUserChangeLog_Click);
            _ViewUserChangeLog.Enabled = CoreUtils.GlobalUserInfo.IsPowerUser;
            // The text is a placeholder that the next call replaces from the read-only flag;
            // non-power users have the item hidden rather than disabled.
            ClonableToolStripMenuItem _ToggleDatabaseReadonly = new ClonableToolStripMenuItem("placeholder to be toggled", null, ToggleReadOnlyMenu_Click);
            ToggleDatabaseReadonlyMenuLabelAndTooltip(_ToggleDatabaseReadonly);
            _ToggleDatabaseReadonly.Visible = CoreUtils.GlobalUserInfo.IsPowerUser;
            _MapToolsMenuItems.Add(_ToggleDatabaseReadonly);

            var _Separator = new ToolStripSeparator();
            _Separator.Visible = CoreUtils.GlobalUserInfo.IsPowerUser;
            _MapToolsMenuItems.Add(_Separator);

            // Same placeholder pattern, labelled from the password-rules flag; non-power users see
            // this item disabled.
            ClonableToolStripMenuItem _TogglePasswordRules = new ClonableToolStripMenuItem("placeholder to be toggled", null, TogglePasswordRules_Click);
            TogglePasswordRulesMenuLabelAndTooltip(_TogglePasswordRules);
            _TogglePasswordRules.Enabled = CoreUtils.GlobalUserInfo.IsPowerUser;
            // Submenu holding the four user items; only Change My Password stays enabled for every
            // user.
            ClonableToolStripMenuItem _UserOptions = new ClonableToolStripMenuItem(Localization.UserOptions, Properties.Resources.user, _UserChangeOwnPassword, _AddEditUsers, _ViewUserChangeLog, _TogglePasswordRules);
            _MapToolsMenuItems.Add(_UserOptions);

            //Add the Lookup table viewer menu
            ClonableToolStripMenuItem _ViewEditEnhancedMenu = new ClonableToolStripMenuItem("View/Edit Lookup Tables...", Properties.Resources.text_list_bullets, ViewEditEnhancedMenu_Click);
            _MapToolsMenuItems.Add(new ToolStripSeparator());
            _MapToolsMenuItems.Add(_ViewEditEnhancedMenu);

            ClonableToolStripMenuItem _LargePhotoResizer = new ClonableToolStripMenuItem("Large Photo Resizer...", Properties.Resources.library_16x16, LargePhotoResizer_Click);
            _MapToolsMenuItems.Add(new ToolStripSeparator());
            _MapToolsMenuItems.Add(_LargePhotoResizer);

            ClonableToolStripMenuItem _AddEditReminders = new ClonableToolStripMenuItem("Add/Edit Reminders...", VELVATEC.Roadsoft.Shared.Properties.Resources.reminder, AddEditReminders_Click);
            _MapToolsMenuItems.Add(new ToolStripSeparator());
            _MapToolsMenuItems.Add(_AddEditReminders);

            // A clone goes to the right-click menu because the original already belongs to the map
            // tools list.
            _RoadsoftCloudMenuItems.Add(_AddEditReminders.Clone());
            _RoadsoftCloudMenuItems.Add(new ToolStripSeparator());

            //Add the Roadsoft Cloud menu
            ClonableToolStripMenuItem _RequestRoadsoftCloudMenu = new ClonableToolStripMenuItem(
                "Request Roadsoft Cloud Key...",
                VELVATEC.Roadsoft.Shared.Properties.Resources.Key_Info,
                RequestRoadsoftCloudKey_Click);
            ClonableToolStripMenuItem _SetRoadsoftCloudMenu = new ClonableToolStripMenuItem(
                "Set Roadsoft Cloud Key...",
                VELVATEC.Roadsoft.Shared.Properties.Resources.Key_Add,
                SetRoadsoftCloudKey_Click);
            ClonableToolStripMenuItem _ViewRoadsoftCloudMenu = new ClonableToolStripMenuItem(
                "View Roadsoft Cloud Key...",
                VELVATEC.Roadsoft.Shared.Properties.Resources.folder_key,
                ViewRoadsoftCloudKey_Click);
            // The view-key item is shown only when a cloud container key is set.
            _ViewRoadsoftCloudMenu.Visible = !SharedUtils.AzureContainerKey.IsNullOrEmpty();

            ClonableToolStripMenuItem _CloudFileStorageCleanup = new ClonableToolStripMenuItem(
                "Cloud File Storage Cleanup...",
                VELVATEC.Roadsoft.Shared.Properties.Resources.weather_clouds,
                CloudFileStorageCleanupMenu_Click);

            ClonableToolStripMenuItem _UploadDocsToCloud = new ClonableToolStripMenuItem(
                "Upload Docs to Cloud...",
                Properties.Resources.upload_for_cloud,
                UploadDocsToCloud_Click);

            ClonableToolStripMenuItem _RoadsoftCloud = new ClonableToolStripMenuItem("Cloud Management", VELVATEC.Roadsoft.Shared.Properties.Resources.weather_clouds,
                _RequestRoadsoftCloudMenu, _SetRoadsoftCloudMenu, _ViewRoadsoftCloudMenu, new ToolStripSeparator(), _CloudFileStorageCleanup, new ToolStripSeparator(), _UploadDocsToCloud);

            _MapToolsMenuItems.Add(new ToolStripSeparator());
            _MapToolsMenuItems.Add(_RoadsoftCloud);

            // The correction request items are added only for Renteno frameworks.
            if (ViewManager.CurrentFrameworkIsRenteno)
            {
                _MapToolsMenuItems.Add(new ToolStripSeparator());
                ClonableToolStripMenuItem _CreateFrameworkMapChangeRequestMenu = new ClonableToolStripMenuItem("Create Framework Map Correction Request...", Properties.Resources.map_add, CreateFrameworkMapChangeRequestMenu_Click);
                _MapToolsMenuItems.Add(_CreateFrameworkMapChangeRequestMenu);
                ClonableToolStripMenuItem _ManageFrameworkMapChangeRequestMenu = new ClonableToolStripMenuItem("Manage/Submit Framework Map Correction Requests...", Properties.Resources.map_edit.ToBitmap(), ManageFrameworkMapChangeRequestMenu_Click);
                _MapToolsMenuItems.Add(_ManageFrameworkMapChangeRequestMenu);
            }

            _MapToolsMenuItems.Add(new ToolStripSeparator());

            // Single-instance GPS locator: the form is cached in _gpsForm and the field is cleared
            // on close. A click while it is still open calls Show on the same form instead of
            // creating another.
            var _PlotLatLonMenu = new ClonableToolStripMenuItem("Plot Lat/Lon Point on Map...", null, (sender, e) =>
            {
                try
                {
                    if (_gpsForm == null)
                    {
                        _gpsForm = new MapGPSPointLocaterForm(ViewManager.Viewer);
                        _gpsForm.FormClosed += (s, ea) =>
                        {
                            _gpsForm = null;
                        };
                        _gpsForm.Show(HostingForm);
                    }
                    else
	                {
                        _gpsForm.Show();
	                }
                }
                catch (Exception ex)
                {
                    CommonUtils.DisplayException(ex, HostingForm);
                }
            });
            _MapToolsMenuItems.Add(_PlotLatLonMenu);

            Menus.Add(MenuType.MapTools, _MapToolsMenuItems);

            //Network Menu
            Menus.Add(MenuType.Network, GetNetworkMenus());

            //Map Header Menu
            ClonableToolStripMenuItem _BingMapsMenu = new ClonableToolStripMenuItem("Open Location in Bing Maps", Properties.Resources.user, bingMapsMenu_Click);
            ClonableToolStripMenuItem _GoogleEarthMenu = new ClonableToolStripMenuItem("Open Selection In Google Earth", Properties.Resources.map, googleEarthMenu_Click);
            ClonableToolStripMenuItem _SaveAsKMLMenu = new ClonableToolStripMenuItem("Save Selection As KML...", Properties.Resources.textfield_key, googleSaveAsKMLMenu_Click);
            ClonableToolStripMenuItem _GoogleMapsMenu = new ClonableToolStripMenuItem("Open Location In Google Maps", Properties.Resources.user_edit, GoogleMapsInApp_Click);
            ClonableToolStripMenuItem _StreetViewMenu = new ClonableToolStripMenuItem("Open Location in Google Street View", Properties.Resources.road_8477, googleStreetViewMenu_Click);
            ClonableToolStripMenuItem _SaveAsSHPMenu = new ClonableToolStripMenuItem("Save Selection as Shapefile...", Properties.Resources.shape_square_go, SaveAsSHPMenu_Click);
            ClonableToolStripMenuItem _GoogleBingMenu = new ClonableToolStripMenuItem("Google/Bing Integration", Properties.Resources.Web,
                _GoogleMapsMenu, _StreetViewMenu, _GoogleEarthMenu, new ToolStripSeparator(), _BingMapsMenu, new ToolStripSeparator(), _SaveAsSHPMenu, _SaveAsKMLMenu);

            var _TopMenu = new List<ToolStripItem>
            {
                new ToolStripSeparator(),
                _GoogleBingMenu
            };

            // Final Map right-click order: the reminders clone and a separator, then the items
            // from GetMapContextMenus, then a separator and the Google/Bing submenu.
            List<ToolStripItem> _GoogleMenus = GetMapContextMenus();
            _GoogleMenus.AddRange(_TopMenu);
            _GoogleMenus.InsertRange(0, _RoadsoftCloudMenuItems);
            Menus.Add(MenuType.Map, _GoogleMenus);           

            //Database Menu
            var dbMenuItems = new List<ToolStripItem>();

            var cityMenu = new ClonableToolStripMenuItem("City", null);
            // Reloads the city layer. It stops when no local distribution info is returned and
            // warns when the shape import returns false. In both remaining cases it then requests
            // a data-only reload.
            var cityReloadMenu = new ClonableToolStripMenuItem("Reload City Layer...", null, (sender, e) =>
            {
                try
                {
                    if (CoreDBUtils.GetLocalDataDistributionInfo(HostingForm, ViewManager.CurrentFrameworkVersionInfo, FrameworkLoadType.ManualRefresh) == null)
                    {
                        return;
                    }

                    if (!new DistributionBuilder(true).ImportJurisdictionFrameworkShapeFile(RoadsoftLayerType.City))
                    {
                        MessageBox.Show(HostingForm, "Unable to reload City Layer", "Reload City Layer Failed", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    ViewManager.RequestMainFormReload(RestartMode.DataOnly);
                }
                catch (Exception ex)
                {
                    CommonUtils.DisplayException(ex, HostingForm);
                }
            });
            cityReloadMenu.Enabled = CoreUtils.GlobalUserInfo.IsPowerUser;
            cityMenu.DropDownItems.Add(cityReloadMenu);
            dbMenuItems.Add(cityMenu);

            var townMenu = new ClonableToolStripMenuItem("Township", null);
            // Works like the city reload; the item is disabled for University jurisdictions as
            // well as for users who are not power users.
            var townReloadMenu = new ClonableToolStripMenuItem("Reload Township Layer...", null, (sender, e) =>
            {
                try
                {
                    if (CoreDBUtils.GetLocalDataDistributionInfo(HostingForm, ViewManager.CurrentFrameworkVersionInfo, FrameworkLoadType.ManualRefresh) == null)
                    {
                        return;
                    }

                    if (!new DistributionBuilder(true).ImportJurisdictionFrameworkShapeFile(RoadsoftLayerType.Township))
                    {
                        MessageBox.Show(HostingForm, "Unable to reload Township Layer", "Reload Township Layer Failed", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    ViewManager.RequestMainFormReload(RestartMode.DataOnly);
                }
                catch (Exception ex)
                {
                    CommonUtils.DisplayException(ex, HostingForm);
                }
            });
            townReloadMenu.Enabled = CoreUtils.GlobalUserInfo.IsPowerUser && ViewManager.CurrentFrameworkVersionInfo.JurisdictionType != FWJurisdictionType.University;
            townMenu.DropDownItems.Add(townReloadMenu);
            dbMenuItems.Add(townMenu);

            if (ViewManager.CurrentFrameworkIsRenteno)
            {
                // Re-download is offered only for Renteno frameworks and only enabled for power
                // users.
                ClonableToolStripMenuItem _MenuItem_DownloadFWData = new ClonableToolStripMenuItem("Re-Download Framework Data...", null, DownloadFWDataMenu_Click);
                _MenuItem_DownloadFWData.Enabled = CoreUtils.GlobalUserInfo.IsPowerUser;
                dbMenuItems.Add(_MenuItem_DownloadFWData);
            }

            //Add the Data Validation menu
            ClonableToolStripMenuItem _DataValidationMenu = new ClonableToolStripMenuItem("Data Validation", null);
            ClonableToolStripMenuItem _DataValidation_PerformValidations = new ClonableToolStripMenuItem("Run Data Validation Checks...", null, DataValidationMenu_Click);
            _DataValidationMenu.DropDownItems.Add(_DataValidation_PerformValidations);
            dbMenuItems.Add(_DataValidation_PerformValidations);

            //Add Unreleased Feature menus
            ClonableToolStripMenuItem _FeatureToggleMenu = new ClonableToolStripMenuItem("Toggle Unreleased Features...", null, FeatureToggleMenuItem_Click);
            // The toggle item is always listed. Its children appear only when toggling is on and
            // the user is a power user, and clicking the item itself prompts for the password only
            // while toggling is off.
            dbMenuItems.Add(_FeatureToggleMenu);
            if (_Settings.FeatureTogglingEnabled && CoreUtils.GlobalUserInfo.IsPowerUser)
            {
                PopulateTogglableFeatures(_FeatureToggleMenu);
            }

            ClonableToolStripMenuItem _RebuildDatabaseIndexesMenu = new ClonableToolStripMenuItem("Rebuild Database Indexes......", null, RebuildIndexesMenu_Click);
            _RebuildDatabaseIndexesMenu.Enabled = CoreUtils.GlobalUserInfo.IsPowerUser;
            dbMenuItems.Add(_RebuildDatabaseIndexesMenu);
            // Resets referenced intersection data for several layer types; enabled only for power
            // users.
            ClonableToolStripMenuItem _ResetReferencedIntersectionDataMenu = new ClonableToolStripMenuItem("Reset Referenced Intersection Data......", null, ResetReferencedIntersectionDataMenuMenu_Click);
            _ResetReferencedIntersectionDataMenu.Enabled = CoreUtils.GlobalUserInfo.IsPowerUser;
            dbMenuItems.Add(_ResetReferencedIntersectionDataMenu);

            Menus.Add(MenuType.Database, dbMenuItems);

            return Menus;
        }

        /// <summary>
        /// Calls ValidateDataUtils.FixIntersectionData for five layer types in turn, then the
        /// guardrail variant with true and with false. An exception stops the remaining calls and
        /// is displayed.
        /// </summary>
        private void ResetReferencedIntersectionDataMenuMenu_Click(object sender, EventArgs e)
        {
            try
            {
                ValidateDataUtils.FixIntersectionData(RoadsoftLayerType.Culvert);
                ValidateDataUtils.FixIntersectionData(RoadsoftLayerType.Driveway);
                ValidateDataUtils.FixIntersectionData(RoadsoftLayerType.PointPavementMarking);
                ValidateDataUtils.FixIntersectionData(RoadsoftLayerType.Sign);
                ValidateDataUtils.FixIntersectionData(RoadsoftLayerType.TrafficCount);
                ValidateDataUtils.FixIntersectionDataForGuardrail(true);
                ValidateDataUtils.FixIntersectionDataForGuardrail(false);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex,HostingForm);
            }
        }

        /// <summary>
        /// Sets the text and tooltip to the action that would switch the current password-rules
        /// state; called when menus are built and after each toggle.
        /// </summary>
        private void TogglePasswordRulesMenuLabelAndTooltip(ClonableToolStripMenuItem menuItem)
        {
            menuItem.Text = CoreUtils.GlobalUserInfo.PasswordRulesEnabled ? "Disable Password Rules" : "Enable Password Rules";

            menuItem.ToolTipText = CoreUtils.GlobalUserInfo.PasswordRulesEnabled
                ? "Disable Password Rules"
                : "Enable Password Rules which requires password to change every 90 days";
        }

        /// <summary>
        /// Sets the text and tooltip to the action that would switch the current read-only state,
        /// e.g. "Set Database Read+Write" while the database is read-only.
        /// </summary>
        private void ToggleDatabaseReadonlyMenuLabelAndTooltip(ClonableToolStripMenuItem menuItem)
        {
            menuItem.Text = CoreUtils.GlobalUserInfo.ReadOnly ? "Set Database Read+Write" : "Set Database Read-Only";

            menuItem.ToolTipText = CoreUtils.GlobalUserInfo.ReadOnly
                ? "Set Database Read+Write"
                : "Set Database Read-Only for all users";
        }

        /// <summary>
        /// Builds the map right-click items. The Filters submenu takes a fresh list from
        /// GetNetworkMenus, so its items are separate instances from those in the Network menu.
        /// </summary>
        private List<ToolStripItem> GetMapContextMenus()
        {

            List<ToolStripItem> RigthClickMenu = new List<ToolStripItem>();

            ClonableToolStripMenuItem _LeftMenuItemClearSelection = new ClonableToolStripMenuItem(Localization.ClearSelection + "...",
                Properties.Resources.ClearSelection,
                NetworkMenu_Click) { Tag = NetworkMenu.ClearSelection };
            RigthClickMenu.Add(_LeftMenuItemClearSelection);

            RigthClickMenu.Add(new ToolStripSeparator());

            var _LeftMenuItemNetworks = new ClonableToolStripMenuItem("Filters", Properties.Resources.Filter, GetNetworkMenus().ToArray());
            RigthClickMenu.Add(_LeftMenuItemNetworks);

            RigthClickMenu.Add(new ToolStripSeparator());

            //Add the Conditional Visiblity Menu
            ClonableToolStripMenuItem _CondVisMenu = new ClonableToolStripMenuItem("Conditional Visiblity...", Properties.Resources.magnify, CondVisMenu_Click);
            RigthClickMenu.Add(_CondVisMenu);

            //Add the Save Map to Image Menu
            ClonableToolStripMenuItem _SaveMapToImageMenu = new ClonableToolStripMenuItem("Save Map to Image...", Properties.Resources.picture_save, SaveMapImageMenu_Click);
            RigthClickMenu.Add(_SaveMapToImageMenu);

            return RigthClickMenu;
        }

        /// <summary>
        /// Creates a new set of filter items on each call. Each item carries a NetworkMenu constant
        /// in its Tag, which NetworkMenu_Click dispatches on.
        /// </summary>
        private List<ToolStripItem> GetNetworkMenus()
        {
            List<ToolStripItem> _NetworkMenuItems = new List<ToolStripItem>();

            ClonableToolStripMenuItem _MenuItemNewFilterBuilder = new ClonableToolStripMenuItem("Filter Builder...", Properties.Resources.Filter,
                NetworkMenu_Click) { Tag = NetworkMenu.NewNetworkBuilder };
            _NetworkMenuItems.Add(_MenuItemNewFilterBuilder);
            ClonableToolStripMenuItem _ManageNetworks = new ClonableToolStripMenuItem("Manage Filters...", Properties.Resources.Filter, NetworkMenu_Click) { Tag = NetworkMenu.ManageFilters };
            _NetworkMenuItems.Add(_ManageNetworks);

            _NetworkMenuItems.Add(new ToolStripSeparator());

            ClonableToolStripMenuItem _MenuItemApplyFilterAsSelection = new ClonableToolStripMenuItem("Apply Saved Filter as Selection...", Properties.Resources.Filter,
                NetworkMenu_Click) { Tag = NetworkMenu.ApplyFilterAsSelection };
            _NetworkMenuItems.Add(_MenuItemApplyFilterAsSelection);
            ClonableToolStripMenuItem _MenuItemSaveSelection = new ClonableToolStripMenuItem("Save Selection as Filter...", Properties.Resources.picture_save, NetworkMenu_Click) { Tag = NetworkMenu.SaveSelection };
            _NetworkMenuItems.Add(_MenuItemSaveSelection);

            _NetworkMenuItems.Add(new ToolStripSeparator());

            ClonableToolStripMenuItem _MenuItemApplyFilter = new ClonableToolStripMenuItem("Apply Saved Filter...", Properties.Resources.Filter,
                NetworkMenu_Click) { Tag = NetworkMenu.ApplyFilter };
            _NetworkMenuItems.Add(_MenuItemApplyFilter);
            ClonableToolStripMenuItem _MenuItemClearFilter = new ClonableToolStripMenuItem("Clear Filter...", Properties.Resources.clear, NetworkMenu_Click) { Tag = NetworkMenu.ClearFilter };
            _NetworkMenuItems.Add(_MenuItemClearFilter);

            return _NetworkMenuItems;
        }

        /// <summary>
        /// None is also the module type under which InitializeSettings loads this plugin's
        /// settings.
        /// </summary>
        public override RoadsoftModuleType ImplementsModule()
        {
            return RoadsoftModuleType.None;
        }

        /// <summary>
        /// Imports every mobile export found in cloud storage. The file list is downloaded while a
        /// progress indicator shows; the helper stays in place across the await and closes when the
        /// using block ends. An empty list ends with a message. Otherwise the same backup prompt as
        /// the LDC import runs once for the whole batch before any file is imported.
        /// </summary>
        private async Task ImportFromMobileMenuAsync()
        {
            List<FileInfo> availableLDCFiles = new List<FileInfo>();
            using (new ProgressHelper("Downloading Mobile data...", Form.ActiveForm))
            {
                availableLDCFiles = await LDC.ImportLDCForm.GetCloudLDCImportFilesAsync(false, ViewManager);
            }
            if (availableLDCFiles.Count == 0)
            {
                MessageBox.Show("No exports from mobile devices were found.");
                return;
            }

            DialogResult _Result = MessageBox.Show(ViewManager.HostingForm,
                "It is highly recommended that you perform a Roadsoft Data Backup prior to importing LDC data." +
                Environment.NewLine + Environment.NewLine + "Do you wish to do a backup prior to importing?",
                "Import LDC Data", MessageBoxButtons.YesNoCancel,
                MessageBoxIcon.Warning);
            if (_Result == DialogResult.Cancel)
            {
                return;
            }

            if (_Result == DialogResult.Yes)
            {
                _Result = CoreDBUtils.ShowBackupForm(ViewManager.HostingForm);
                if (_Result == DialogResult.Cancel && MessageBox.Show(ViewManager.HostingForm,
                    "Backup not completed.  Continue with import anyway?", "Backup not completed",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) ==
                    DialogResult.No)
                {
                    return;
                }
            }

            List<RoadsoftLayerType> _AffectedLayers = new List<RoadsoftLayerType>();
            // Each file is deleted from the cloud right after its import, only when the import
            // succeeded. The affected list keeps growing across
            // files, so later files rebuild earlier layers again.
            foreach (var ldcFile in availableLDCFiles)
            {
                bool fileImported = LDCUtils.ImportFromLDC(ldcFile.FullName, CoreUtils.GlobalUserInfo.ConnectionInfo,
                    ViewManager.HostingForm, _AffectedLayers, CoreUtils.GlobalUserInfo.UserName);
                if (fileImported)
                {
                    // The cloud file is addressed by FileInfo.Name, the file name with its
                    // extension.
                    CloudServices.DeleteFile(ldcFile.Name);
                }

                // The shape rebuild, road steps and layer refresh repeat those of the LDC file
                // import, but here they run inside the loop, once per downloaded file.
                if (_AffectedLayers.Contains(RoadsoftLayerType.Culvert))
                {
                    //Data was just imported!
                    // We need to call CreateCulvertShapes_NoStatus
                    string _SQLGetSegs = @"SELECT DISTINCT s.FWSegID FROM dbo.Culvert s
	                        LEFT JOIN RSUser.TTK_Culvert_FEA fea ON s.ID = fea.ID
                        WHERE fea.ID Is Null
                        ORDER BY s.FWSegID ";
                    using (DataTable dtSeg = DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, _SQLGetSegs))
                    {
                        if (dtSeg.Rows.Count > 0)
                        {
                            //Segments were found, rebuild the culvert FEA for the segments imported from Mobile
                            ShapeCreator.CreateCulvertShapes_NoStatus(dtSeg);
                        }
                    }
                }

                if (_AffectedLayers.Contains(RoadsoftLayerType.Sign))
                {
                    //Data was just imported!
                    // We need to call CreateSupportShapes_NoStatus
                    string _SQLGetSegs = @"SELECT DISTINCT s.FWSegID FROM dbo.SIGN_Support s
	                        LEFT JOIN RSUser.TTK_Sign_FEA fea ON s.ID = fea.ID
                        WHERE fea.ID Is Null
                        ORDER BY s.FWSegID ";
                    using (DataTable dtSeg = DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, _SQLGetSegs))
                    {
                        if (dtSeg.Rows.Count > 0)
                        {
                            //Segments were found, rebuild the sign FEA for the segments imported from Mobile
                            ShapeCreator.CreateSupportShapes_NoStatus(dtSeg);
                        }
                    }
                }

                if (_AffectedLayers.Contains(RoadsoftLayerType.Road))
                {
                    //We need to validate that the legal systems have default alias (we do it BEFORE fixing bricks)
                    ValidateDataUtils.ValidateDefaultAliases(ViewManager.HostingForm);

                    DALUtils.Procs.GetScalar(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.ROAD_FixBrick");
                    object[] ldc = new object[] { "LDC" };
                    ViewManager.ProcessPostImport(ldc);
                }

                foreach (RoadsoftLayerType _Layer in _AffectedLayers)
                {
                    BuiltinMapLayer _LoadedLayer = (BuiltinMapLayer)ViewManager.CurrentView.MapLayers[_Layer];
                    _LoadedLayer.PopulateUserFeatureTable();

                    _LoadedLayer.UpdateConditionalVisibilityData();

                    string fieldName = _LoadedLayer.VectorParameters.Labels.Field;
                    bool visible = _LoadedLayer.VectorParameters.Labels.Visible;
                    if (!string.IsNullOrEmpty(fieldName) & visible)
                    {
                        _LoadedLayer.LabelManager.ApplyLabelFieldDataToLayer(fieldName);
                        _LoadedLayer.VectorParameters.Labels.Visible = true;
                    }

                    _LoadedLayer.RSLegendManager.ReapplyLegendFieldsToLayer(_LoadedLayer.UserFeatureTableName);

                    //Re-Apply the filter
                    if (_LoadedLayer.FilterID != 0)
                    {
                        _LoadedLayer.FilterBuilder.ApplyFilter(SynchronizationContext.Current, _LoadedLayer.FilterID);
                    }
                }
            }
            //NOW Show to the user its valid to refresh
            ViewManager.RequestMainFormReload(RestartMode.DataOnly);
        }

        /// <summary>
        /// Imports a Roadsoft export (.rsz). Steps in order: backup prompt, file selection, a
        /// warning listing other sessions when any exist, and the import itself. On success, road
        /// post-processing, an import history row and a recent-files entry follow. _Result then
        /// selects the follow-up: a background index rebuild and reload on success, or a message
        /// for each failure kind.
        /// </summary>
        private void ImportRoadsoftData()
        {
            // Stays Unknown when something throws before the import; Unknown has no case in the
            // switch below, so nothing more happens. If a step after ImportRSExport throws,
            // _Result keeps the status already returned and the switch still acts on it.
            ImportStatus _Result = ImportStatus.Unknown;
            try
            {
                DialogResult _Res =
                    MessageBox.Show(HostingForm,
                        "It is highly recommended that you perform a Roadsoft Data Backup prior to importing Roadsoft data." +
                        Environment.NewLine + Environment.NewLine + "Do you wish to do a backup prior to importing?",
                        "Import Roadsoft Data", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                if (_Res == DialogResult.Cancel)
                {
                    return;
                }

                if (_Res == DialogResult.Yes)
                {
                    _Res = CoreDBUtils.ShowBackupForm(ViewManager.HostingForm);
                    if (_Res == DialogResult.Cancel &&
                        MessageBox.Show(HostingForm, "Backup not completed.  Continue with import anyway?",
                            "Backup not completed", MessageBoxButtons.YesNo, MessageBoxIcon.Question) ==
                        DialogResult.No)
                    {
                        return;
                    }
                }

                string _ImportFile = string.Empty;
                using (OpenFileDialog _Dialog = new OpenFileDialog())
                {
                    _Dialog.Title = "Browse for Roadsoft Export";
                    _Dialog.Filter = string.Format("Roadsoft Data (*{0})|*{0}", ".rsz");
                    _Dialog.FilterIndex = 1;
                    _Res = _Dialog.ShowDialog(HostingForm);
                    if (_Res == DialogResult.Cancel)
                    {
                        return;
                    }

                    _ImportFile = _Dialog.FileName;
                }

                // The wait cursor set here is cleared in the finally block, which also runs on
                // every early return below.
                HostingForm.Cursor = Cursors.WaitCursor;
                using (DataTable _Users = ViewManager.UserSessionInfo.GetUserSessionsTable())
                {
                    // Any row in the sessions table opens a list of those sessions with Continue
                    // Anyway and Cancel Import buttons; Cancel ends the import.
                    if (_Users.Rows.Count > 0)
                    {
                        string _Usersmessage = "There appears to be at least one other person connected to the same Roadsoft database as you: "
                            + CoreUtils.GlobalUserInfo.ConnectionInfo.ToString() + ".\r\n\r\n"
                            + "They should close Roadsoft before you continue with the data import or unexpected results may occur.";

                        DataTableForm frm = new DataTableForm(new DataTableFormArguments()
                        {
                            DataTable = _Users,
                            OKButtonText = "Continue Anyway",
                            CancelButtonText = "Cancel Import",
                            FormCaption = "Possible Other Users Using Database",
                            Message = _Usersmessage,
                            ShowFormControlButton = false
                        });

                        try
                        {
                            _Res = frm.ShowDialog(HostingForm);
                            if (_Res == DialogResult.Cancel)
                            {
                                return;
                            }
                        }
                        finally
                        {
                            if (frm != null) frm.Dispose();
                        }
                    }
                }

                List<string> _ImportedTables = new List<string>();
                // ImportRSExport reports the outcome and fills _ImportedTables with the data type
                // names it imported; the out argument replaces the empty list created above.
                _Result = ImportExportUtils.ImportRSExport(ViewManager, HostingForm, _ImportFile, out _ImportedTables);
                if (_Result == ImportStatus.Success)
                {
                    //We need to validate that the legal systems have default alias (we do it BEFORE fixing bricks)
                    ValidateDataUtils.ValidateDefaultAliases(HostingForm);

                    // The road follow-up runs only when the name of ExportDataType.Road is among
                    // the imported type names.
                    if (_ImportedTables.Contains(ExportDataType.Road.ToString()))
                    {
                        DALUtils.Procs.GetScalar(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.ROAD_FixBrick");
                        object[] impo = new object[] { "Import" };
                        ViewManager.ProcessPostImport(impo);
                    }
                    DBVersionInfo _VersionInfo = DBVersionInfo.Load(CoreUtils.GlobalUserInfo.ConnectionInfo);

                    // Parameter names and values alternate in the array. @DataType joins the
                    // imported type names with commas, e.g. "Road,Sign", and @LDCData is false for
                    // this kind of import.
                    object[] _Params = new object[]
                    {
                        "@ImportName", _ImportFile,
                        "@DataType", string.Join(",",  _ImportedTables.ToArray()),
                        "@LDCData", false,
                        "@RSUserName", CoreUtils.GlobalUserInfo.UserName
                    };
                    DALUtils.Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo,
                        "dbo.DBImportHistory_Insert", _Params);

                    //Add the file to our recently imported files
                    _Settings.AddRoadsoftImportFileToRecent(_ImportFile);
                }
            }
            catch (Exception exc)
            {
                CommonUtils.DisplayException(exc, HostingForm);
            }
            finally
            {
                HostingForm.Cursor = Cursors.Default;
            }

            switch (_Result)
            {
                case ImportStatus.Success:
                    // On success the indexes are rebuilt with the user's own connection on a
                    // thread-pool thread. A rebuild error is only traced. The callback then shows
                    // the success message and requests a data-only reload on the UI thread.
                    MethodInvoker methodName = () =>
                    {
                        try //rebuild in seperate thread
                        {
                            CommonDBUtils.RebuildDatabaseIndexes(CoreUtils.GlobalUserInfo.ConnectionInfo, HostingForm);
                        }
                        catch (Exception ex)
                        {
                            //silently eat the exception and log it
                            HostingForm.DoOnUIThread(() =>
                            {
                                // DoOnUIThread is used here only to write the trace line.
                                Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") Rebuilding Database Indexes: " + ex.ToString(), typeof(CoreMenusPlugin).Name);
                            });
                        }
                    };
                    //Invoke THE WORK method delegate in the worker thread;
                    AsyncCallback callBack = ar =>
                    {
                        try
                        {
                            methodName.EndInvoke(ar);
                            HostingForm.DoOnUIThread(() =>
                            {
                                MessageBox.Show(HostingForm,
                                    "Roadsoft Data was successfully imported." + Environment.NewLine +
                                    "Roadsoft will now reload the map to reflect the updated data.",
                                    "Roadsoft Import Successful", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                ViewManager.RequestMainFormReload(RestartMode.DataOnly);
                            });
                        }
                        catch (Exception ex)
                        {
                            Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") Rebuilding Database Indexes: " + ex.ToString(), typeof(CoreMenusPlugin).Name);
                        }
                    };
                    methodName.BeginInvoke(callBack, null);
                    break;
                case ImportStatus.Failure_RestoredFromBackup:
                    MessageBox.Show(HostingForm,
                        "The Roadsoft Import failed but data changes were successfully rolled back.",
                        "Import Failed", MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                    // The rolled-back case also requests a data-only reload after its message.
                    ViewManager.RequestMainFormReload(RestartMode.DataOnly);
                    break;
                case ImportStatus.Failure_NoBackupFound:
                    // Environment.FailFast ends the process at once, without running finally
                    // blocks or finalizers, and writes the message to the Windows event log.
                    Environment.FailFast("Roadsoft Import Failed...database needs to be restored or rebuilt as new.");
                    break;
                // Both the size and the age failures show the same older-version message.
                case ImportStatus.Failure_ExportTooBigToRead:
                case ImportStatus.Failure_ExportTooOldToImport:
                    MessageBox.Show(HostingForm,
                        "Unable to Import using selected file.\r\n\r\nThe Roadsoft Export File was created from an older version of Roadsoft.",
                        "Unable to Import", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    break;
                case ImportStatus.Failure_Invalid:
                case ImportStatus.Failure_NotExportable:

                    MessageBox.Show(HostingForm, "Unable to Import using selected file.\r\n\r\nThe File is invalid.",
                        "Unable to Import", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    break;
            }
        }

        public override bool IsModuleOpen()
        {
            return false;
        }

        /// <summary>
        /// Saves the active layer's selection as a filter through SaveManualSelectionForm. A layer
        /// that is not built-in returns without a message. A null FilterBuilder or an empty
        /// selection shows an error. In read-only mode the user is warned and can stop.
        /// </summary>
        private void SaveSelectionAsNetwork()
        {
            RSMapLayer activeLayer = ViewManager.CurrentView.ActiveLayer;

            if (!(activeLayer is BuiltinMapLayer))
                return;

            //Check to see if there are any filters for the current layer first!
            if (activeLayer.FilterBuilder == null)
            {
                MessageBox.Show(HostingForm, "Filter Builder is not available for the current layer.",
                    "Save Selection as Filter",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if (activeLayer.IsSelectionEmpty)
            {
                MessageBox.Show(HostingForm, "You must have at least one item selected.", "Save Selection as Filter",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if (CoreUtils.GlobalUserInfo.ReadOnly)
            {
                var answer = MessageBox.Show("Roadsoft is currently in read-only mode which may cause any filter changes to be lost. Would you like to continue?",
                                             "Roadsoft Read-Only", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                if (answer == DialogResult.No)
                {
                    return;
                }
            }

            //Add it to the manual selections filter id!
            SaveManualSelectionForm.SaveManualSelection(activeLayer.FilterBuilder);
        }

        /// <summary>
        /// Lets the user pick a saved filter and applies it as a selection. A null FilterBuilder,
        /// or an ID of 0 from the picker, ends the call without a message. The selection runs
        /// inside a LongProcessRunnerForm with the wait cursor shown around the dialog, and errors
        /// are displayed from inside the work.
        /// </summary>
        private void ApplyFilterAsSelection()
        {
            //Check to see if there are any filters for the current layer first!
            if (ViewManager.CurrentView.ActiveLayer.FilterBuilder == null)
            {
                return;
            }

            short selectedID = FilterListForm.GetFilterID(
                ViewManager.CurrentView.ActiveLayer.FilterBuilder, HostingForm);

            if (selectedID == 0)
            {
                return;
            }

            using (
                LongProcessRunnerForm frm = new LongProcessRunnerForm(() =>
                {
                    try
                    {
                        ViewManager.CurrentView.ActiveLayer.FilterBuilder.ApplySelection(false, selectedID);
                    }
                    catch (Exception ex)
                    {
                        CommonUtils.DisplayException(ex, HostingForm);
                    }

                }, "Applying Map Selection..."))
            {
                HostingForm.Cursor = Cursors.WaitCursor;
                frm.ShowDialog(HostingForm);
                HostingForm.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Applies a saved filter picked by the user; NetworkMenu_Click checks for a FilterBuilder
        /// before calling this. An ID of 0 from the picker ends the call. The
        /// SynchronizationContext is read here on the UI thread and passed into the lambda, so
        /// ApplyFilter receives the UI context whichever thread runs the work.
        /// </summary>
        private void ApplySavedFilter()
        {
            short selectedID = FilterListForm.GetFilterID(ViewManager.CurrentView.ActiveLayer.FilterBuilder, HostingForm);

            if (selectedID == 0)
            {
                return;
            }

            SynchronizationContext uiContext = SynchronizationContext.Current;
            using (
                LongProcessRunnerForm frm = new LongProcessRunnerForm(() =>
                {
                    ViewManager.CurrentView.ActiveLayer.FilterBuilder.ApplyFilter(uiContext, selectedID);
                }, "Applying Saved Filter..."))
            {
                HostingForm.Cursor = Cursors.WaitCursor;
                frm.ShowDialog(HostingForm);
                HostingForm.Cursor = Cursors.Default;
            }
        }

        public override void SetCurrentModuleInfo(ModuleInfo info)
        {
        }

        /// <summary>
        /// Forwards to Show(object) with null, whose body is empty.
        /// </summary>
        public override void Show()
        {
            Show(null);
        }

        public override void Show(object args)
        {
        }

        /// <summary>
        /// This plugin has no lookup manager, so the property returns null.
        /// </summary>
        public override DALRINOR.Roadsoft.Shared.PCL.ILookupManager Lookups
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Display name of this module manager.
        /// </summary>
        public override string Name
        {
            [DebuggerStepThrough]
            get
            {
                return "Roadsoft Core";
            }
        }

        #endregion Protected Instance Methods

        #region Protected Instance Properties

        /// <summary>
        /// Disposes once: a later call with disposing true returns early, before base.Dispose.
        /// Interlocked.CompareExchange creates the lock object so that only one instance is ever
        /// stored, and the cleanup runs under that lock. IsDisposing is set, OnDisposing runs, and
        /// each recorded KML file is deleted, with errors traced so one failure does not stop the
        /// rest. The list is then cleared and the settings released.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (IsDisposed.Equals(true))
                {
                    return;
                }

                Interlocked.CompareExchange(ref _DisposeLock, new object(), null);
                lock (_DisposeLock)
                {
                    IsDisposing = true;
                    //Call the PreFormClosing method so that all Event classes being managed by this ModuleManager get a chance to do there job because the Framework
                    //will only call IsDisposed() on all ModuleManagers AFTER all remaining open Forms are PreFormClosing()
                    OnDisposing();

                    if (_TemporaryKMLFiles != null)
                    {
                        foreach (string _File in _TemporaryKMLFiles)
                        {
                            try
                            {
                                if (File.Exists(_File))
                                {
                                    File.Delete(_File);
                                }
                            }
                            catch (Exception exc)
                            {
                                Trace.WriteLine("Swallowed exception (" + exc.GetType().Name + ") try to delete " + _File + " : " + exc.ToHumanReadableString(), typeof(CoreMenusPlugin).Name);
                            }
                        }

                        _TemporaryKMLFiles.Clear();
                    }

                    _Settings = null;
                }
            }

            base.Dispose(disposing);
        }
        #endregion Protected Instance Properties

        #region Private Instance Methods
        /// <summary>
        /// Settings and PluginSettings both return _Settings, which is null until
        /// InitializeSettings runs and again after Dispose.
        /// </summary>
        public override IModuleSettings Settings { [DebuggerStepThrough] get { return _Settings; } }

        private CoreMenusPluginSettings PluginSettings { [DebuggerStepThrough] get { return _Settings; } }

        #endregion Private Instance Methods

        #region Private Instance Fields
        /// <summary>
        /// Plugin settings, read by GenerateMenus for feature toggles, by
        /// FeatureToggleMenuItem_Click, and by ImportRoadsoftData for the recent-files list.
        /// </summary>
        private CoreMenusPluginSettings _Settings;
        /// <summary>
        /// Paths of KML files written for Google Earth; googleEarthMenu_Click adds to it and
        /// Dispose deletes and clears it.
        /// </summary>
        private List<string> _TemporaryKMLFiles;
        /// <summary>
        /// Cached correction-request list form; null when none is open, reset by its FormClosed
        /// handler.
        /// </summary>
        private FWChangeListForm _FWChangeListForm;
        /// <summary>
        /// Cached GPS point locator form; null when none is open, reset by its FormClosed handler.
        /// </summary>
        private MapGPSPointLocaterForm _gpsForm;
        #endregion Private Instance Fields

        #region Nested Types

        /// <summary>
        /// Flag values for the flags argument of AssocQueryString, combined with bitwise OR;
        /// Init_ByExeName and Open_ByExeName share 0x2. Only None is passed in this file.
        /// </summary>
        [Flags]
        public enum AssocF
        {
            None = 0,
            Init_NoRemapCLSID = 0x1,
            Init_ByExeName = 0x2,
            Open_ByExeName = 0x2,
            Init_DefaultToStar = 0x4,
            Init_DefaultToFolder = 0x8,
            NoUserSettings = 0x10,
            NoTruncate = 0x20,
            Verify = 0x40,
            RemapRunDll = 0x80,
            NoFixUps = 0x100,
            IgnoreBaseClass = 0x200,
            Init_IgnoreUnknown = 0x400,
            Init_Fixed_ProgId = 0x800,
            Is_Protocol = 0x1000,
            Init_For_File = 0x2000
        }

        /// <summary>
        /// The values are positional from Command = 1, so Executable is 2. The order has to stay as
        /// it is, because the numeric value is what AssocQueryString receives.
        /// </summary>
        public enum AssocStr
        {
            Command = 1,
            Executable,
            FriendlyDocName,
            FriendlyAppName,
            NoOpen,
            ShellNewValue,
            DDECommand,
            DDEIfExec,
            DDEApplication,
            DDETopic,
            InfoTip,
            QuickTip,
            TileInfo,
            ContentType,
            DefaultIcon,
            ShellExtension,
            DropTarget,
            DelegateExecute,
            Supported_Uri_Protocols,
            ProgID,
            AppID,
            AppPublisher,
            AppIconReference,
            Max
        }

        /// <summary>
        /// Tag values for the export items; ExportMenu_Click switches on them, so each value must
        /// be distinct within this class.
        /// </summary>
        private static class ExportMenu
        {
            public const int Roadsoft = 1;
            public const int LDC = 2;
            public const int Layer = 3;
            public const int FrostLaw = 4;
            public const int Mobile = 5;
        }

        /// <summary>
        /// Tag values for the import items; ImportMenu_Click switches on them.
        /// </summary>
        private static class ImportMenu
        {
            public const int RoadsoftData = 1;
            public const int LDCData = 2;
            public const int Mobile = 3;
        }

        /// <summary>
        /// Tag values shared by the Network menu and the map right-click items; they only need to
        /// differ from each other, since NetworkMenu_Click is the only reader.
        /// </summary>
        private static class NetworkMenu
        {
            public const int ApplyFilterAsSelection = 2;
            public const int ClearSelection = 3;
            public const int SaveSelection = 4;
            public const int ApplyFilter = 5;
            public const int ClearFilter = 6;
            public const int NewNetworkBuilder = 7;
            public const int ManageFilters = 8;
        }
        #endregion Nested Types        
    }
}
