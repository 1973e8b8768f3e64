/*
 * Adds RALLANEX, MIRE, migration, crash and PASER QR menu entries to the host application and does
 * the work behind them: LDC and region exports and imports, culvert uploads to CSS, IRT project
 * submission and import, and framework data migration. GenerateMenus builds the menu lists from
 * the framework, jurisdiction type and user permissions. Most items carry an integer Tag that a
 * switch in RALLANEXMenu_Click, MIREMenu_Click or ExportMenu_Click dispatches on.
 * InitializeSettings and Initialize set up the state the handlers share: _Settings, the report
 * engines, the road filter builder and the migration task. Long jobs run under status dialogs, and
 * UpdatePASERQRSegments and both IRT database steps each wrap their SQL in one SqlTransaction.
 */
using Microsoft.SqlServer.MessageBox;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Common.WinForms;
using DALRINOR.Entity.Storage.TSQL;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Shared.PCL.Enums;
using DALRINOR.WinForms.Controls;
using JALLETEC.GARREVEX.SERVICE;
using LorlaRel.RENNORIX;
using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Core.Filter;
using VELVATEC.Roadsoft.Core.LDC;
using VELVATEC.Roadsoft.Core.Reports;
using VELVATEC.Roadsoft.TalvaDor.CulvertWebService;
using VELVATEC.Roadsoft.TalvaDor.Forms;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Tatuk;
using DALRINOR.Common.Utils;
using View = VELVATEC.Roadsoft.Core.View;
using Convert = System.Convert;

namespace VELVATEC.Roadsoft.TalvaDor
{
    /// <summary>
    /// Reports RoadsoftModuleType.None, shows no module window and does its work through menu
    /// handlers. Its state lives in the cached form fields, the settings object and _IRTExportType,
    /// which links the IRT export menu cases to the WCF transfer.
    /// </summary>
    public class TalvaDorModuleManager : ModuleManagerBase
    {
        /// <summary>
        /// Set by InitializeSettings, either from the database or to defaults. Initialize
        /// dereferences its ReportEngineSettings, so InitializeSettings has to run first or
        /// Initialize throws. Most forms opened here receive this same object.
        /// </summary>
        private TalvaDorModuleSettings _Settings;
        /// <summary>
        /// Built once in Initialize from the settings and handed to both the manual and the
        /// automated asset management plan report forms.
        /// </summary>
        private AMPlanTemplateReportEngine _AMPlanTemplateReportEngine;
        /// <summary>
        /// Tag values of the MIRE menu items, matched by the switch in MIREMenu_Click. A Tag with
        /// no matching case reaches the default branch, which throws NotImplementedException and
        /// shows it to the user.
        /// </summary>
        private static class MIREMenu
        {
            public const int ApplySegmentToLocal = 1;
            public const int ApplySegmentToJALLETEC = 2;
            public const int ApplyIntersectionToLocal = 3;
            public const int ApplyIntersectionToJALLETEC = 4;
            public const int ExportJALLETEC = 5;
        }
        /// <summary>
        /// Tag values of the RALLANEX menu items. RALLANEXMenu_Click casts the Tag to int and
        /// switches on these constants, so each value must stay unique. The two asset management
        /// plan entries carry 12 and 18 but are wired to their own click handlers, so those values
        /// never reach that switch.
        /// </summary>
        private static class RALLANEXMenu
        {
            public const int ExportNetwork = 1;
            public const int ImportFromLDC = 2;
            public const int ExportDataToRegion = 3;
            public const int ImportFromLocal = 4;
            public const int ExportFileToCouncil = 5;
            public const int TreatmentRALLANEXClassMapping = 6;
            public const int ExportCurrentProjectsByLocation = 7;
            public const int ExportPlannedProjectsByLocation = 8;
            public const int ExportBridgeProjects = 9;
            public const int ExportPlannedProjectsByType = 10;
            public const int ImportIRTProjects = 11;
            public const int AssetManagementPlanningReports = 12;
            public const int ExportCulvertData = 13;
            public const int ExportCulvertCollectArea = 14;
            public const int SubmitCulvertsToRALLANEX = 15;
            public const int ExportCRAInvestmentReportingData = 16;
            public const int ExportCulvertsForAMP = 17;
            public const int AssetManagementPlanningAutomatedReports = 18;
        }
        private List<int> _ComWindowHandles = new List<int>();

        /// <summary>
        /// Token passed to the IRT web service with every request.
        /// </summary>
        private const string CGIWCFTOKEN = "<CGI_WCF_TOKEN>";
        /// <summary>
        /// Types of IRT export that confirm if the project is completed or planned.
        /// </summary>
        private enum IRTExportType
        {
            /// <summary>
            /// Unspecified is the state after SendRALLANEXFile meets an unrecognised export type
            /// and after every completed WCF call. RALLANEXTransferExportFileToCSSviaWCF refuses to
            /// run while the field holds it.
            /// </summary>
            [Description("Unspecified")]
            Unspecified,
            [Description("Current")]
            Current,
            [Description("Planned")]
            Planned,
            [Description("Bridge")]
            Bridge
        }

        /// <summary>
        /// Messages and exceptions returned by CSS during WCF file transfer.
        /// </summary>
        private enum CSSWCFTransferException
        {
            /// <summary>
            /// The service's integer reply is cast straight to this enum, so these numbers have to
            /// equal the codes it sends. The values are single bits, but the type has no Flags
            /// attribute, so a combined reply such as 6 still passes the cast and prints as 6 in
            /// the error text.
            /// </summary>
            [Description("File Transferred Successfully")]
            Success = 0,
            [Description("Invalid FIPS Code.")]
            InvalidFIPSCode = 1,
            [Description("Invalid UserID. ")]
            InvalidUserID = 2,
            [Description("UserID not at FIPS. ")]
            UserIDFIPSMismatch = 4,
            [Description("File Processing Error.")]
            FileProcessingError = 8,
            [Description("File Validation Error.")]
            FileValidationError = 16,
            [Description("Invalid File Type.")]
            InvalidFileType = 32,
            [Description("Bridge not owned by.")]
            BridgenotOwnedBy = 64,
            /// <summary>
            /// Starting value of the transfer result before any service call has returned.
            /// </summary>
            [Description("Not yet executed.")]
            NotExecuted = 1024
        }

        /// <summary>
        /// Tag value read by ExportMenu_Click. 4 is its only case; any other tag throws
        /// NotImplementedException there.
        /// </summary>
        private static class ExportMenu
        {
            public const int ExportKMLFile = 4;
        }

        /// <summary>
        /// Chooses which WCF operation the transfer calls. The IRT export menu cases set it before
        /// opening the dates form, and SendRALLANEXFile sets it again from its exportType string.
        /// The transfer resets it to Unspecified once the client is closed after the calls.
        /// </summary>
        private IRTExportType _IRTExportType;
        /// <summary>
        /// One cached modeless form per MIRE review action. Each is created on the first click and
        /// simply shown again on later clicks. Its own FormClosed handler disposes it and sets the
        /// field back to null, so the next click builds a fresh form.
        /// </summary>
        private MIRESegsApplyToLocalForm _MIRESegsLocalForm;
        private MIRESegsApplyToJALLETECForm _MIRESegsJALLETECForm;
        private MIREIntsApplyToLocalForm _MIREIntsLocalForm;
        private MIREIntsApplyToJALLETECForm _MIREIntsJALLETECForm;
        /// <summary>
        /// Uses the same cached modeless pattern as the MIRE forms, managed by
        /// ShowMigrationDetailsForm.
        /// </summary>
        private MigrationDetailsForm _MigrationDetailsForm;
        /// <summary>
        /// Name of a custom column whose name contains PASERQR, read in GenerateMenus.
        /// UpdatePASERQRSegments builds its UPDATE statements from it, so the menu that reaches
        /// that method is only added when a name was found.
        /// </summary>
        private string _PASERQRCustomFieldName;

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
            [DebuggerStepThrough]
            get { return "TalvaDor"; }
        }

        public override IModuleSettings Settings
        {
            get { return _Settings; }
        }

        /// <summary>
        /// Opens the manual asset management plan report form modally with the shared report engine
        /// and the road filter builder. The form is disposed when the dialog returns, and any
        /// exception is shown over the host form instead of leaving the click event.
        /// </summary>
        private void RALLANEXReportsMenu_Click(object sender, EventArgs e)
        {
            try
            {
                using (var report = new ReportForm(_AMPlanTemplateReportEngine, base.FilterBuilder, true))
                {
                    report.ShowDialog(HostingForm);
                }
            }
            catch (Exception exception)
            {
                exception.DisplayException(HostingForm);
            }
        }

        /// <summary>
        /// Same as the manual report handler, except that the automated form also receives the
        /// ViewManager.
        /// </summary>
        private void RALLANEXReportsAutomatedMenu_Click(object sender, EventArgs e)
        {
            try
            {
                using (var report = new RALLANEXAssetManagementPlanAutomatedForm(_AMPlanTemplateReportEngine, base.FilterBuilder, base.ViewManager))
                {
                    report.ShowDialog(HostingForm);
                }
            }
            catch (Exception exception)
            {
                exception.DisplayException(HostingForm);
            }
        }

        /// <summary>
        /// Handles the KML export item. A sender that is not a ClonableToolStripMenuItem is
        /// ignored, and the Tag must be a boxed int or the cast fails and is displayed. Only a
        /// vector active layer is exported; any other layer type gets a stop message and nothing is
        /// written.
        /// </summary>
        private void ExportMenu_Click(object sender, EventArgs e)
        {
            try
            {
                var item = sender as ClonableToolStripMenuItem;
                if (null == item) return;

                switch ((int)item.Tag)
                {
                    case ExportMenu.ExportKMLFile:
                        MapLayer layer = ViewManager.CurrentView.ActiveLayer;
                        if (layer.Type != LayerType.VectorLayer)
                        {
                            MessageBox.Show(HostingForm, "Only Vector Layer type can be exported.",
                                "Export to KML", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                            return;
                        }
                        ExportShapefileForm.ExportLayerAsKML(layer, ViewManager);
                        break;
                    default:
                    {
                        throw new NotImplementedException(item.Text + " not yet implemented");
                    }
                }
            }
            catch (Exception exception)
            {
                exception.DisplayException(HostingForm);
            }
        }

        /// <summary>
        /// Dispatches MIRE menu clicks by Tag. Every branch first calls
        /// MIREMenuCheckMigrationRequired and does nothing while ViewManager.MigrationRequired is
        /// set. The review branches open or re-show a cached modeless form, while the export branch
        /// runs a modal dialog.
        /// </summary>
        private void MIREMenu_Click(object sender, EventArgs e)
        {
            try
            {
                var item = sender as ClonableToolStripMenuItem;
                if (item == null)
                    return;

                switch ((int)item.Tag)
                {
                    case MIREMenu.ApplySegmentToLocal:
                        if (MIREMenuCheckMigrationRequired()) return;
                        if (null == _MIRESegsLocalForm)
                        {
                            // The road entry is fetched with an as cast, so a layer there that is
                            // not a BuiltinMapLayer arrives as null. It becomes the view's active
                            // layer before the form receives it.
                            var mapLayer = ViewManager.CurrentView.MapLayers[RoadsoftLayerType.Road] as BuiltinMapLayer;
                            ViewManager.CurrentView.ActiveLayer = mapLayer;
                            _MIRESegsLocalForm = new MIRESegsApplyToLocalForm(_Settings, mapLayer);
                            // Closing the form disposes it and clears the field, so the null check
                            // above recreates the form instead of showing a disposed one.
                            _MIRESegsLocalForm.FormClosed += (s, fcea) =>
                                                             {
                                                                 _MIRESegsLocalForm.Dispose();
                                                                 _MIRESegsLocalForm = null;
                                                             };
                        }
                        _MIRESegsLocalForm.Show(HostingForm);
                        break;
                    case MIREMenu.ApplySegmentToJALLETEC:
                        if (MIREMenuCheckMigrationRequired()) return;
                        if (null == _MIRESegsJALLETECForm)
                        {
                            var mapLayer = ViewManager.CurrentView.MapLayers[RoadsoftLayerType.Road] as BuiltinMapLayer;
                            ViewManager.CurrentView.ActiveLayer = mapLayer;
                            _MIRESegsJALLETECForm = new MIRESegsApplyToJALLETECForm(_Settings, mapLayer);
                            _MIRESegsJALLETECForm.FormClosed += (s, fcea) =>
                                                            {
                                                                _MIRESegsJALLETECForm.Dispose();
                                                                _MIRESegsJALLETECForm = null;
                                                            };
                        }
                        _MIRESegsJALLETECForm.Show(HostingForm);
                        break;
                    case MIREMenu.ApplyIntersectionToLocal:
                        if (MIREMenuCheckMigrationRequired()) return;
                        if (null == _MIREIntsLocalForm)
                        {
                            // A false result from CoreUtils.LoadIntersectionLayer ends the click
                            // before any form is created.
                            if (!CoreUtils.LoadIntersectionLayer(ViewManager))
                                return;

                            var view = ViewManager.CurrentView;
                            BuiltinMapLayer intLayer = null;
                            // LoadBuiltInLayer takes the view by ref, hence the local copy. If the
                            // intersection layer is already loaded it is looked up instead. Either
                            // way it is made visible and active before the form receives it.
                            if (!view.IsLayerLoaded(RoadsoftLayerType.Intersection))
                            {
                                intLayer = View.LoadBuiltInLayer(ref view, RoadsoftLayerType.Intersection);
                            }
                            else
                            {
                                intLayer = ViewManager.CurrentView.MapLayers[RoadsoftLayerType.Intersection] as BuiltinMapLayer;
                            }
                            intLayer.Visible = true;
                            view.ActiveLayer = intLayer;
                            _MIREIntsLocalForm = new MIREIntsApplyToLocalForm(_Settings, intLayer);
                            _MIREIntsLocalForm.FormClosed += (s, fcea) =>
                                                             {
                                                                 _MIREIntsLocalForm.Dispose();
                                                                 _MIREIntsLocalForm = null;
                                                             };
                        }
                        _MIREIntsLocalForm.Show(HostingForm);
                        break;
                    case MIREMenu.ApplyIntersectionToJALLETEC:
                        if (MIREMenuCheckMigrationRequired()) return;
                        if (null == _MIREIntsJALLETECForm)
                        {
                            // Follows the same layer steps as the local intersection case, only
                            // ending in the JALLETEC form and its own cached field.
                            if (!CoreUtils.LoadIntersectionLayer(ViewManager))
                                return;

                            var view = ViewManager.CurrentView;
                            BuiltinMapLayer intLayer = null;
                            if (!view.IsLayerLoaded(RoadsoftLayerType.Intersection))
                            {
                                intLayer = View.LoadBuiltInLayer(ref view, RoadsoftLayerType.Intersection);
                            }
                            else
                            {
                                intLayer = ViewManager.CurrentView.MapLayers[RoadsoftLayerType.Intersection] as BuiltinMapLayer;
                            }
                            intLayer.Visible = true;
                            view.ActiveLayer = intLayer;
                            _MIREIntsJALLETECForm = new MIREIntsApplyToJALLETECForm(_Settings, intLayer);
                            _MIREIntsJALLETECForm.FormClosed += (s, fcea) =>
                                                            {
                                                                _MIREIntsJALLETECForm.Dispose();
                                                                _MIREIntsJALLETECForm = null;
                                                            };
                        }
                        _MIREIntsJALLETECForm.Show(HostingForm);
                        break;
                    // This branch opens a modal dialog, unlike the review branches above, which
                    // leave their forms open modelessly.
                    case MIREMenu.ExportJALLETEC:
                        if (MIREMenuCheckMigrationRequired()) return;
                        ExportMIREDataToFileGeodatabase();
                        break;
                    default:
                        throw new NotImplementedException(item.Text + " not implemented");
                }
            }
            catch (Exception exception)
            {
                PortableUtils.DisplayException(exception, HostingForm);
            }
        }

        /// <summary>
        /// Returns ViewManager.MigrationRequired and shows a stop message when it is true, and
        /// callers return as soon as it does. DoMigration sets that flag when it offers a migration
        /// to a power user.
        /// </summary>
        private bool MIREMenuCheckMigrationRequired()
        {
            var migrationRequired = ViewManager.MigrationRequired;
            if (migrationRequired)
            {
                MessageBox.Show(HostingForm, "MIRE Functions are not available because a framework migration is pending.",
                    "Framework Migration Pending", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }

            return migrationRequired;
        }

        /// <summary>
        /// Dispatches RALLANEX menu clicks by the item's int Tag. The LDC, region and council
        /// branches first run ValidateDataUtils.IsValidSegmentLengths and stop with a message on a
        /// total length mismatch. The IRT export branches run the same check through
        /// CheckRoadsValidForTAMCIRTExport. Exceptions from any branch, including the
        /// NotImplementedException thrown by the default and ImportIRTProjects cases, are shown
        /// over the host form.
        /// </summary>
        private void RALLANEXMenu_Click(object sender, EventArgs e)
        {
            try
            {
                ClonableToolStripMenuItem item = sender as ClonableToolStripMenuItem;
                if (null == item) return;
                int tag = (int)item.Tag;

                switch (tag)
                {
                    case RALLANEXMenu.TreatmentRALLANEXClassMapping:
                        using (var form = new Forms.RALLANEXValidateTreatmentType())
                        {
                            form.ShowDialog(HostingForm);
                        }
                        break;

                    case RALLANEXMenu.ExportNetwork:

                        // Only a Renteno framework whose map version string is not exactly "26" is
                        // blocked here; a non-Renteno framework passes this check. The same 26 is
                        // the target version DoMigration uses when no forced version is set.
                        if (ViewManager.CurrentDistributionInfo.FrameworkVersionInfo.IsRenteno && ViewManager.CurrentFrameworkMapVersion != "26")
                        {
                            MessageBox.Show(HostingForm,
                                "A Framework Migration is Required prior to exporting of LDC data.",
                                "Export to LDC Disabled", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                        if (!ValidateDataUtils.IsValidSegmentLengths())
                        {
                            string msg = "There is a total length mismatch in one or more road segments, cannot export data.\r\n\r\n\r\n" +
                                         "Contact Roadsoft technical support for assistance.";
                            MessageBox.Show(HostingForm, msg, "Segment Length Mismatch", MessageBoxButtons.OK,
                                MessageBoxIcon.Stop);
                            return;
                        }
                        ExportToLDCForm.ExportToLDC(ViewManager, LDCUtils.MobileCollectionMode.RALLANEX);
                        break;

                    case RALLANEXMenu.ImportFromLDC:

                        if (!ValidateDataUtils.IsValidSegmentLengths())
                        {
                            string msg = "There is a total length mismatch in one or more road segments, cannot export data.\r\n\r\n\r\n" +
                                         "Contact Roadsoft technical support for assistance.";
                            MessageBox.Show(HostingForm, msg, "Segment Length Mismatch", MessageBoxButtons.OK,
                                MessageBoxIcon.Stop);
                            return;
                        }
                        // ImportFromLocal calls the same picker with true. An empty or null path
                        // ends the branch with nothing imported.
                        var fileResults = ImportLDCForm.GetUserSelectedLDCImportFile(false, ViewManager);
                        if (string.IsNullOrEmpty(fileResults)) return;

                        // Three-way backup prompt. Cancel stops, No goes straight to the import,
                        // and Yes opens the backup form. If that backup is cancelled, the import
                        // continues only after a second Yes. The ImportFromLocal branch and
                        // IRT_ImportIRTProjects repeat this sequence.
                        var backupResult = MessageBox.Show(ViewManager.HostingForm,
                                      "It is highly recommended that you perform a Roadsoft Data Backup prior " +
                                      "to importing LDC data.\n\nDo you wish to do a backup prior to importing?",
                                      "Import LDC Data",
                                      MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                        if (backupResult == DialogResult.Cancel) return;
                        if (backupResult == DialogResult.Yes)
                        {
                            backupResult = CoreDBUtils.ShowBackupForm(ViewManager.HostingForm);
                            if (backupResult == DialogResult.Cancel && MessageBox.Show(ViewManager.HostingForm,
                                "Backup not completed.  Continue with import anyway?", "Backup not completed",
                                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) return;
                        };

                        // The empty list is handed to ImportFromLDC and read afterwards. Only if
                        // it then contains Road does the code validate default aliases, run
                        // ROAD_FixBrick, do post-import processing with "LDC" and request a soft
                        // reload of the main form.
                        List<RoadsoftLayerType> layersInUse = new List<RoadsoftLayerType>();
                        LDCUtils.ImportFromLDC(fileResults, CoreUtils.GlobalUserInfo.ConnectionInfo, ViewManager.HostingForm, layersInUse, CoreUtils.GlobalUserInfo.UserName);
                        if (layersInUse.Contains(RoadsoftLayerType.Road))
                        {
                            ValidateDataUtils.ValidateDefaultAliases(ViewManager.HostingForm);

                            DAL.Procs.GetScalar(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.ROAD_FixBrick", null);
                            var post = new object[] { "LDC" };
                            ViewManager.ProcessPostImport(post);
                            ViewManager.RequestMainFormReload(RestartMode.Soft);
                        }

                        break;

                    case RALLANEXMenu.ExportDataToRegion:
                        if (!ValidateDataUtils.IsValidSegmentLengths())
                        {
                            string msg = "There is a total length mismatch in one or more road segments, cannot export data.\r\n\r\n\r\n" +
                                         "Contact Roadsoft technical support for assistance.";
                            MessageBox.Show(HostingForm, msg, "Segment Length Mismatch", MessageBoxButtons.OK,
                                MessageBoxIcon.Stop);
                            return;
                        }
                        ExportToRegionForm.ExportToRegion(ViewManager);
                        break;
                    case RALLANEXMenu.ImportFromLocal:
                        if (!ValidateDataUtils.IsValidSegmentLengths())
                        {
                            string msg = "There is a total length mismatch in one or more road segments, cannot export data.\r\n\r\n\r\n" +
                                         "Contact Roadsoft technical support for assistance.";
                            MessageBox.Show(HostingForm, msg, "Segment Length Mismatch", MessageBoxButtons.OK,
                                MessageBoxIcon.Stop);
                            return;
                        }
                        var fileResult = ImportLDCForm.GetUserSelectedLDCImportFile(true, ViewManager);
                        if (string.IsNullOrEmpty(fileResult)) return;

                        var backupResult1 = MessageBox.Show(ViewManager.HostingForm,
                                      "It is highly recommended that you perform a Roadsoft Data Backup prior " +
                                      "to importing LDC data.\n\nDo you wish to do a backup prior to importing?",
                                      "Import LDC Data",
                                      MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                        if (backupResult1 == DialogResult.Cancel) return;
                        if (backupResult1 == DialogResult.Yes)
                        {
                            backupResult1 = CoreDBUtils.ShowBackupForm(ViewManager.HostingForm);
                            if (backupResult1 == DialogResult.Cancel && MessageBox.Show(ViewManager.HostingForm,
                                "Backup not completed.  Continue with import anyway?", "Backup not completed",
                                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) return;
                        };

                        var layersInUse1 = new List<RoadsoftLayerType>();
                        // Uses the same import with two extra boolean arguments. The follow-up for
                        // the Road layer matches the LDC branch step for step.
                        LDCUtils.ImportFromLDC(fileResult, CoreUtils.GlobalUserInfo.ConnectionInfo, ViewManager.HostingForm, true, false, layersInUse1, CoreUtils.GlobalUserInfo.UserName);
                        if (layersInUse1.Contains(RoadsoftLayerType.Road))
                        {
                            ValidateDataUtils.ValidateDefaultAliases(ViewManager.HostingForm);

                            DAL.Procs.GetScalar(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.ROAD_FixBrick", null);
                            var post = new object[] { "LDC" };
                            ViewManager.ProcessPostImport(post);
                            ViewManager.RequestMainFormReload(RestartMode.Soft);
                        }
                        break;

                    case RALLANEXMenu.ExportFileToCouncil:
                        if (!ValidateDataUtils.IsValidSegmentLengths())
                        {
                            string msg = "There is a total length mismatch in one or more road segments, cannot export data.\r\n\r\n\r\n" +
                                         "Contact Roadsoft technical support for assistance.";
                            MessageBox.Show(HostingForm, msg, "Segment Length Mismatch", MessageBoxButtons.OK,
                                MessageBoxIcon.Stop);
                            return;
                        }
                        ExportShapefileForm.ExportRALLANEXFileForCouncil(ViewManager.CurrentView.MapLayers[RoadsoftLayerType.Road] as BuiltinMapLayer, ViewManager);
                        break;

                    case RALLANEXMenu.ExportCurrentProjectsByLocation:
                        // The three IRT export cases differ only in the type stored in
                        // _IRTExportType and the label passed to RALLANEXExportDatesForm. Each
                        // form also receives this manager and the settings.
                        if (!CheckRoadsValidForTAMCIRTExport()) return;

                        _IRTExportType = IRTExportType.Current;

                        using (var form = new Forms.RALLANEXExportDatesForm(ViewManager, _Settings, "Current", this))
                        {
                            form.ShowDialog(HostingForm);
                        }
                        break;

                    case RALLANEXMenu.ExportPlannedProjectsByLocation:
                        if (!CheckRoadsValidForTAMCIRTExport()) return;

                        _IRTExportType = IRTExportType.Planned;

                        using (var form = new Forms.RALLANEXExportDatesForm(ViewManager, _Settings, "Planned", this))
                        {
                            form.ShowDialog(HostingForm);
                        }
                        break;

                    case RALLANEXMenu.ExportBridgeProjects:
                        if (!CheckRoadsValidForTAMCIRTExport()) return;

                        _IRTExportType = IRTExportType.Bridge;

                        using (var form = new Forms.RALLANEXExportDatesForm(ViewManager, _Settings, "Bridge", this))
                        {
                            form.ShowDialog(HostingForm);
                        }
                        break;

                    case RALLANEXMenu.ImportIRTProjects:
                        throw new NotImplementedException(item.Text + " is not currently available ");

                    case RALLANEXMenu.ExportCulvertData:
                        // The Culvert layer is looked up by name. A null table from
                        // GetUploadCulvertDataForCSS ends the branch quietly and an empty one
                        // shows a warning. Otherwise the user confirms the row count before
                        // ParseAndUploadCulvertDataToCSS runs.
                        DataTable culvertData = ExportShapefileForm.GetUploadCulvertDataForCSS(ViewManager.CurrentView.MapLayers["Culvert"] as BuiltinMapLayer, ViewManager);
                        if (culvertData == null)
                        {
                            return;
                        }

                        if (culvertData.Rows.Count == 0)
                        {
                            MessageBox.Show(HostingForm, "No Culverts found to upload.", "Upload to CSS", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }

                        string szUploadCulvertConfirm = string.Format("Info for {0} culverts will be uploaded to CSS. Continue?", culvertData.Rows.Count);
                        if (MessageBox.Show(HostingForm, szUploadCulvertConfirm, "Upload to CSS?", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
                        {
                            return;
                        }

                        ParseAndUploadCulvertDataToCSS(culvertData);
                        break;

                    case RALLANEXMenu.ExportCulvertCollectArea:
                        BuiltinMapLayer roadsMapLayer = ViewManager.CurrentView.MapLayers[RoadsoftLayerType.Road] as BuiltinMapLayer; 
                        // The collection area is whatever road segments are selected on the map; a
                        // count of zero stops the branch with a warning.
                        if(roadsMapLayer.SelectedUIDs.Count() <= 0)
                        {
                            MessageBox.Show(HostingForm, "You MUST first select the Collection Area on the map.", "Collection Area not Selected", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                        DataTable collectData = ExportShapefileForm.GetUploadCulvertCollectionRoadDataForCSS(roadsMapLayer, ViewManager);
                        if (collectData == null)
                        {
                            return;
                        }

                        // Miles are summed as Emp minus Bmp per row, so rows 0.000–1.250 and
                        // 2.000–2.500 give 1.750, shown as "1.750". Both columns must hold
                        // decimals for the casts. DataTable column lookup falls back to a
                        // case-insensitive match, so Emp/Bmp here and EMP/BMP in the upload method
                        // reach the same columns.
                        decimal totalMiles = collectData.AsEnumerable().Sum((r) => { return (decimal)r["Emp"] - (decimal)r["Bmp"]; });
                        string szUploadCulvertCollectConfirm = string.Format("Info for the culvert collection road network ({0} segments - {1} miles) will be uploaded to CSS. Continue?", collectData.Rows.Count, totalMiles.ToString("0.000"));
                        if (MessageBox.Show(HostingForm, szUploadCulvertCollectConfirm, "Upload to CSS?", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
                        {
                            return;
                        }

                        ParseAndUploadCulvertCollectDataToCSS(collectData);
                        break;

                    // SubmitCulvertsToRALLANEX is async void, so this case breaks as soon as that
                    // method reaches its first await. Errors after that point are handled inside
                    // the method, not by this try block.
                    case RALLANEXMenu.SubmitCulvertsToRALLANEX:
                        SubmitCulvertsToRALLANEX();
                        break;

                    case RALLANEXMenu.ExportCRAInvestmentReportingData:
                        using (var form = new CRAInvestmentReportingDataForm())
                        {
                            form.ShowDialog(HostingForm);
                        }
                        break;

                    case RALLANEXMenu.ExportCulvertsForAMP:
                        // Any row in dbo.CULVERT enables the export. A zero count stops with an
                        // error before the form opens.
                        var hasCulvert = DAL.Inline.GetScalar(CoreUtils.GlobalUserInfo.ConnectionInfo,
                            "SELECT COUNT(*) FROM dbo.CULVERT").ToValueOrDefault<int>();
                        if (hasCulvert == 0)
                        {
                            MessageBox.Show(HostingForm, "No culvert data available to export.", "Export Culverts for AMP",
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                        using (var form = new CulvertAMPDataExportForm())
                        {
                            form.ShowDialog(HostingForm);
                        }
                        break;

                    default:
                        throw new NotImplementedException(item.Text + " not yet implemented");
                }
            }
            catch (Exception exception)
            {
                exception.DisplayException(HostingForm);
            }
        }

        /// <summary>
        /// Runs the same segment length check as the other branches, but with its own caption and
        /// an error icon. It returns false so the caller can return; true means the export may
        /// proceed.
        /// </summary>
        private bool CheckRoadsValidForTAMCIRTExport()
        {
            if (!ValidateDataUtils.IsValidSegmentLengths())
            {
                string msg = "There is a total length mismatch in one or more road segments, cannot export data." + Environment.NewLine + Environment.NewLine +
                             "Contact Roadsoft technical support for assistance.";
                MessageBox.Show(HostingForm, msg, "Export Data to IRT", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }

        public override void Close()
        {
        }

        /// <summary>
        /// Builds the host's menu lists keyed by MenuType. The blocks below use the keys Tools and
        /// AdminTools, then CrashTools, then Utilities. Since those keys are all different, any
        /// combination of blocks can run without a duplicate key exception from Dictionary.Add.
        /// </summary>
        protected override Dictionary<MenuType, List<ToolStripItem>> GenerateMenus()
        {
            var menus = new Dictionary<MenuType, List<ToolStripItem>>();

            bool isJALLETECCrash = false;
            bool isStateCrash = ViewManager.CurrentFrameworkVersionInfo.JurisdictionType == FWJurisdictionType.StateCrash;
            // For a Renteno framework, Tools and AdminTools are added unless the jurisdiction is
            // StateCrash with the JALLETEC crash database. That combination gets the CrashTools
            // list below instead, whether or not the framework is Renteno.
            if (ViewManager.CurrentFrameworkIsRenteno)
            {
                if (!isStateCrash || isJALLETECCrash || (isStateCrash && !CoreDBUtils.IsJALLETECCrashDB))
                {
                    var roadToolsMenu = GenerateRALLANEXMenus();
                    roadToolsMenu.AddRange(GenerateMIREMenus());
                    menus.Add(MenuType.Tools, roadToolsMenu);

                    var migrationMenuItem = new ClonableToolStripMenuItem("Migration Summary...", null, MigrationMenu_Click);
                    var adminToolsMenu = new List<ToolStripItem> {migrationMenuItem};

                    var migrationDetailsMenuItem = new ClonableToolStripMenuItem("View Migration Details...", null, MigrationDetailsMenu_Click);
                    adminToolsMenu.Add(migrationDetailsMenuItem);
                    adminToolsMenu.Add(new ToolStripSeparator());
                    menus.Add(MenuType.AdminTools, adminToolsMenu);
                }
            }

            if (isStateCrash && CoreDBUtils.IsJALLETECCrashDB)
            {
                var miCrashMigration = new ClonableToolStripMenuItem("Crash Migration");
                var crashMigrationFW = new ClonableToolStripMenuItem("Migrate Crash Data using Framework...", null, migrateCrashMenuFW_Click);
                var crashShapes = new ClonableToolStripMenuItem("Recreate Crash Shapes...", null, recreateCrashShapesMenu_Click);
                var jalletecCurveShapes = new ClonableToolStripMenuItem("Recreate JALLETEC Curve Shapes...", null,
                    recreateJALLETECCurveShapesMenu_Click);
                miCrashMigration.DropDownItems.Add(crashMigrationFW);
                miCrashMigration.DropDownItems.Add(crashShapes);
                miCrashMigration.DropDownItems.Add(jalletecCurveShapes);
                var roadToolsMenu = new List<ToolStripItem> {miCrashMigration};
                roadToolsMenu.AddRange(GenerateMIREMenus());
                menus.Add(MenuType.CrashTools, roadToolsMenu);
            }

            if (isStateCrash && !CoreDBUtils.IsJALLETECCrashDB)
            {
                // A StateCrash jurisdiction without the JALLETEC crash database gets the PASER QR
                // update entry, but only when a custom column name containing PASERQR exists. The
                // name is kept for UpdatePASERQRSegments.
                _PASERQRCustomFieldName = DAL.Inline.GetScalar(CoreUtils.GlobalUserInfo.ConnectionInfo,
                    "SELECT Name FROM CustomFields.CustomColumn WHERE Name LIKE '%PASERQR%'", null).ToSafeString();
                if (!_PASERQRCustomFieldName.IsNullOrEmpty())
                {
                    var updatePASERQRSegsMenu = new ClonableToolStripMenuItem("Update PASER QR Segments from Shapefile...", null,
                        updatePASERQRSegsMenu_Click);
                    var updatePASERQRMenuItems = new List<ToolStripItem>
                    {
                        new ToolStripSeparator(),
                        updatePASERQRSegsMenu
                    };
                    menus.Add(MenuType.Utilities, updatePASERQRMenuItems);
                }
            }

            return menus;
        }

        /// <summary>
        /// Asks for a .shp file and passes its path to UpdatePASERQRSegments; cancelling the dialog
        /// changes nothing.
        /// </summary>
        private void updatePASERQRSegsMenu_Click(object sender, EventArgs e)
        {
            try
            {
                string shapeFile;
                using (var dlg = new OpenFileDialog())
                {
                    dlg.Title = "Select shapefile continaing PR, Bmp, Emp for QR Segs";
                    dlg.Filter = "Shapefile (*.shp)|*.shp";
                    if (dlg.ShowDialog(HostingForm) == DialogResult.Cancel) return;
                    shapeFile = dlg.FileName;
                }
                UpdatePASERQRSegments(shapeFile);
            }
            catch (Exception ex)
            {
                ex.DisplayException(HostingForm);
            }
        }

        /// <summary>
        /// Sets the PASER QR custom column of every road segment to 0, then to 1 where the segment
        /// overlaps any PR/Bmp/Emp range read from the shapefile. Reading, bulk loading and both
        /// updates run inside the LongProcessStatusForm delegate. allGood becomes true only after
        /// the commit and decides whether the success message appears.
        /// </summary>
        private void UpdatePASERQRSegments(string shapeFile)
        {
            var dt = new DataTable();
            dt.Columns.Add("PR", typeof(int));
            dt.Columns.Add("Bmp", typeof(decimal));
            dt.Columns.Add("Emp", typeof(decimal));
            bool allGood = false;
            string prField = string.Empty;

            var loader = new LongProcessStatusForm(() =>
            {
                try
                {
                    using (var mapLayer = FileMapLayer.Load(shapeFile))
                    {
                        foreach (DRAROVEL_ShapeArc shape in mapLayer.Loop())
                        {
                            // A Bmp or Emp that fails to parse stays 0. Both are rounded to three
                            // decimals to match the DECIMAL(6,3) columns of #qrSegs, so 1.23456
                            // becomes 1.235. Values above 999.999 do not fit that type.
                            double bmp = 0, emp = 0;
                            double.TryParse(shape.GetField("Bmp").ToString(), out bmp);
                            double.TryParse(shape.GetField("Emp").ToString(), out emp);
                            bmp = Math.Round(bmp, 3);
                            emp = Math.Round(emp, 3);
                            var row = dt.NewRow();
                            // The PR field name is chosen from the first shape only: PR if that
                            // shape has the field, otherwise PRNo. Every later shape is read with
                            // the same name.
                            if (string.IsNullOrEmpty(prField))
                            {
                                prField = (shape.GetField("PR") != null) ? "PR" : "PRNo";
                            }
                            row["PR"] = shape.GetField(prField);
                            row["Bmp"] = bmp;
                            row["Emp"] = emp;
                            dt.Rows.Add(row);
                        }

                        // A local temporary table such as #qrSegs exists only in the session that
                        // created it. That is why the create, bulk copy and both updates all share
                        // this one connection and its transaction.
                        using (var connection = new SqlConnection(CoreUtils.GlobalUserInfo.ConnectionInfo.ADONETConnectionString))
                        {
                            connection.Open();
                            using (var transaction = connection.BeginTransaction())
                            {
                                var sql = "CREATE TABLE #qrSegs (PR int NOT NULL, Bmp DECIMAL(6,3) NOT NULL, Emp DECIMAL(6,3) NOT NULL)";
                                DAL.Inline.ExecuteNonQuery(transaction, sql);
                                sql = "CREATE CLUSTERED Index idxQrSegs ON #qrSegs (PR, Bmp)";
                                DAL.Inline.ExecuteNonQuery(transaction, sql);

                                // SqlBulkCopy receives the open transaction because SqlClient
                                // rejects commands on a connection with a pending local
                                // transaction unless they are enlisted in it.
                                var bulkCopy = new SqlBulkCopy(connection, SqlBulkCopyOptions.Default, transaction)
                                {
                                    DestinationTableName = "#qrSegs"
                                };
                                bulkCopy.WriteToServer(dt);

                                // Doubling any closing bracket keeps the custom column name a
                                // single bracketed identifier; a name A]B becomes [A]]B].
                                var columnName = "[" + _PASERQRCustomFieldName.Replace("]", "]]") + "]";
                                // Every flag is reset first, so segments that no longer overlap
                                // any QR range lose an earlier 1.
                                sql = "UPDATE dbo.ROAD_SegmentCustomFields SET " + columnName + "=0";
                                DAL.Inline.ExecuteNonQuery(transaction, sql, 60);
                                // A segment and a QR range match only when each starts before the
                                // other ends. Segment 1.000–2.000 matches range 1.500–3.000, while
                                // range 2.000–3.000 only touches it and does not match.
                                sql = "UPDATE cf SET " + columnName + @"=1
FROM dbo.ROAD_SegmentCustomFields cf INNER JOIN dbo.ROAD_Segment s ON cf.ID=s.ID
   INNER JOIN #qrSegs q ON s.PRNo=q.PR AND s.emp>q.Bmp AND s.Bmp<q.Emp";
                                DAL.Inline.ExecuteNonQuery(transaction, sql, 60);

                                // Nothing is visible to other sessions until this commit. An
                                // exception before it leaves the transaction to be rolled back
                                // when it is disposed, and allGood stays false.
                                transaction.Commit();
                            }
                            connection.Close();
                        }
                    }
                    allGood = true;
                }
                catch (Exception ex)
                {
                    ex.DisplayException(HostingForm);
                }
            }, "Loading shape data...");
            HostingForm.Cursor = Cursors.WaitCursor;
            loader.ShowDialog(HostingForm);
            HostingForm.Cursor = Cursors.Default;
            if (allGood)
                MessageBox.Show(HostingForm, "QR Segments Successfully updated. Restart Roadsoft to complete update.",
                    "QR Segments Updated", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// statusForm is declared before the lambda and assigned after it. This works because the
        /// lambda captures the variable itself, so it sees the form once that form runs the
        /// delegate. ShapeCreator progress events are forwarded as sub-status text and percent, and
        /// the bar is set back to 0 after completion.
        /// </summary>
        private void recreateJALLETECCurveShapesMenu_Click(object sender, EventArgs e)
        {
            LongProcessStatusForm statusForm = null;
            ThreadStart method = () =>
            {
                try
                {
                    var shaper = new ShapeCreator();
                    statusForm.SetStatus("Creating JALLETEC Curve Shapes");
                    shaper.ShapeCreatorStatusUpdated += (o, ea) =>
                    {
                        if (!ea.Status.IsNullOrEmpty())
                        {
                            statusForm.SetSubStatus(ea.Status);
                        }
                        statusForm.UpdateProgress(ea.PctDone);
                    };
                    shaper.CreateJALLETECCurveShapes();
                    statusForm.SetStatusComplete("Creating JALLETEC Curve Shapes");
                    statusForm.UpdateProgress(0);
                }
                catch (Exception ex)
                {
                    ex.DisplayException(HostingForm);
                }
            };
            statusForm = new LongProcessStatusForm(method, "Generating JALLETEC Curve Shapes...");
            HostingForm.Cursor = Cursors.WaitCursor;
            statusForm.ShowDialog(HostingForm);
            HostingForm.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Migrates crash data from every .txt file directly in a chosen folder; subfolders are not
        /// searched. A cancelled dialog or empty folder path ends early, and a folder without text
        /// files shows an error. The restart notice appears only when the migration call returned
        /// without throwing.
        /// </summary>
        private void migrateCrashMenuJALLETEC_Click(object sender, EventArgs e)
        {
            var result = MessageBox.Show(HostingForm, "Migrate Crash Data?", "Migrate Crash", MessageBoxButtons.OKCancel);
            if (result != DialogResult.OK) return;
            string folder = string.Empty;
            result = FolderBrowserDialogHelper.ShowDialog(HostingForm, "Select the folder containing the JALLETEC crash migration text files", ref folder);
            if (result != DialogResult.OK || string.IsNullOrEmpty(folder)) return;
            var files = Directory.GetFiles(folder, "*.txt");
            if (files.Length == 0)
            {
                MessageBox.Show(HostingForm, "No text files found in selected folder.", "Migrate Crash Data", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            bool allGood = false;
            LongProcessStatusForm statusForm = null;
            ThreadStart method = () =>
            {
                try
                {
                    JALLETECCrashMigration.DoMigrationFromJALLETECMigrationFile(statusForm, files);
                    allGood = true;
                }
                catch (Exception ex)
                {
                    ex.DisplayException(HostingForm);
                }
            };
            statusForm = new LongProcessStatusForm(method, "Migrating Crash Data...");
            HostingForm.Cursor = Cursors.WaitCursor;
            statusForm.ShowDialog(HostingForm);
            HostingForm.Cursor = Cursors.Default;
            if (allGood)
                MessageBox.Show(HostingForm, "Crash migration complete. You will need to restart Roadsoft to see the crashes on the map.",
                    "Migration Complete", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Crash data comes from the framework data archive. The entry named MigrV plus the current
        /// framework map version plus .txt (MigrV26.txt for version 26) is unzipped into an
        /// RSFWData folder under the temp path and passed to DoMigrationFromFramework. Success ends
        /// with a prompt to restart and back up before crash shapes are created.
        /// </summary>
        private void migrateCrashMenuFW_Click(object sender, EventArgs e)
        {
            var result = MessageBox.Show(HostingForm, "Migrate Crash Data?", "Migrate Crash", MessageBoxButtons.OKCancel);
            if (result != DialogResult.OK) return;
            LongProcessStatusForm statusForm = null;

            bool allGood = false;
            ThreadStart method = () =>
            {
                try
                {
                    var fwName = "MigrV" + ViewManager.CurrentFrameworkMapVersion + ".txt";
                    var tempFolder = Path.Combine(Path.GetTempPath(), "RSFWData");
                    SharedUtils.UnzipFileFromArchive(Path.Combine(SharedUtils.FrameworkDataLocalFolder,DistributionInfo.FWDATA_ZIPFILENAME), fwName, tempFolder);
                    JALLETECCrashMigration.DoMigrationFromFramework(statusForm, Path.Combine(tempFolder, fwName));
                    allGood = true;
                }
                catch (Exception ex)
                {
                    ex.DisplayException(HostingForm);
                }
            };
            statusForm = new LongProcessStatusForm(method, "Migrating Crash Data...");
            HostingForm.Cursor = Cursors.WaitCursor;
            statusForm.ShowDialog(HostingForm);
            HostingForm.Cursor = Cursors.Default;
            if (allGood)
                MessageBox.Show(HostingForm,
                    "At this point, it's probably a good idea to restart Roadsoft and make an interim backup. Then come back and create shapes for crash.",
                    "Take a breather", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Asks for confirmation, then rebuilds crash shapes under a status form. Errors are
        /// displayed from inside the delegate.
        /// </summary>
        private void recreateCrashShapesMenu_Click(object sender, EventArgs e)
        {
            var result = MessageBox.Show(HostingForm, "Recreate Crash Shapes?", "Create Crash Shapes", MessageBoxButtons.OKCancel);
            if (result != DialogResult.OK) return;
            LongProcessStatusForm statusForm = null;

            bool allGood = false;
            ThreadStart method = () =>
            {
                try
                {
                    JALLETECCrashMigration.RecreateCrashShapes(statusForm);
                    allGood = true;
                }
                catch (Exception ex)
                {
                    ex.DisplayException(HostingForm);
                }
            };
            statusForm = new LongProcessStatusForm(method, "Creating Crash Shapes...");
            HostingForm.Cursor = Cursors.WaitCursor;
            statusForm.ShowDialog(HostingForm);
            HostingForm.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Opens the summary with afterMigration false, so it shows even when the after-migration
        /// summary setting is off.
        /// </summary>
        private void MigrationMenu_Click(object sender, EventArgs e)
        {
            try
            {
                ShowMigrationSummary();
            }
            catch (Exception exception)
            {
                exception.DisplayException(HostingForm);
            }
        }

        /// <summary>
        /// Any exception from the table checks or the details form is displayed over the host form.
        /// </summary>
        private void MigrationDetailsMenu_Click(object sender, EventArgs e)
        {
            try
            {
                ShowMigrationDetailsForm();
            }
            catch (Exception exception)
            {
                exception.DisplayException(HostingForm);
            }
        }

        /// <summary>
        /// Builds one MIRE parent item. Both import items route to MIREMenu_Click and are disabled
        /// for read-only users. The export-and-submit item is added only for the county, city,
        /// town, non-maintained and contracted-elsewhere types listed; StateCrash and any other
        /// type get just the two imports. The type is read from CoreDBUtils.CurrentFWVersionInfo,
        /// not from the ViewManager.
        /// </summary>
        private List<ToolStripItem> GenerateMIREMenus()
        {
            var menuItems = new List<ToolStripItem>();

            // MIRE Exports

            var roadUserInfo = CoreUtils.GlobalUserInfo[RoadsoftModuleType.Road];

            var mireExportMenuItem = new ClonableToolStripMenuItem("MIRE");

            // This item carries the ApplySegmentToLocal tag, so MIREMenu_Click opens
            // MIRESegsApplyToLocalForm for it.
            var mireApplySegJALLETECMenuItem = new ClonableToolStripMenuItem("Import MIRE Road Segment Data from JALLETEC...", null, MIREMenu_Click)
            {
                Tag = MIREMenu.ApplySegmentToLocal,
                ToolTipText = "Review MIRE Road Segment Data from JALLETEC that differs from local data and selectively apply to local data.",
                Enabled = !CoreUtils.GlobalUserInfo.ReadOnly
            };
            mireExportMenuItem.DropDownItems.Add(mireApplySegJALLETECMenuItem);

            // Likewise, the ApplyIntersectionToLocal tag sends this item to
            // MIREIntsApplyToLocalForm.
            var mireApplyIntJALLETECMenuItem = new ClonableToolStripMenuItem("Import MIRE Intersection Data from JALLETEC...", null, MIREMenu_Click)
            {
                Tag = MIREMenu.ApplyIntersectionToLocal,
                ToolTipText = "Review MIRE Intersection Data from JALLETEC that differs from local data and selectively apply to local data.",
                Enabled = !CoreUtils.GlobalUserInfo.ReadOnly
            };
            mireExportMenuItem.DropDownItems.Add(mireApplyIntJALLETECMenuItem);

            switch (CoreDBUtils.CurrentFWVersionInfo.JurisdictionType)
            {
                case FWJurisdictionType.County:
                case FWJurisdictionType.County_RALLANEX:
                case FWJurisdictionType.CityTown:
                case FWJurisdictionType.City:
                case FWJurisdictionType.JALLETEC_NonMaintained:
                case FWJurisdictionType.CountyContractedElissewhere:
                    mireExportMenuItem.DropDownItems.Add(new ToolStripSeparator());
                    var mireExportJALLETECMenuItem = new ClonableToolStripMenuItem("Export and Submit Updated MIRE Data to JALLETEC...", null, MIREMenu_Click)
                    {
                        Tag = MIREMenu.ExportJALLETEC,
                        ToolTipText = "Export and submit MIRE data that has been updated from Local to JALLETEC.",
                        Enabled = !CoreUtils.GlobalUserInfo.ReadOnly
                    };
                    mireExportMenuItem.DropDownItems.Add(mireExportJALLETECMenuItem);
                    break;
                case FWJurisdictionType.StateCrash:
                    break;
                default:
                    break;
            }
            menuItems.Add(mireExportMenuItem);
            return menuItems;
        }

        /// <summary>
        /// roadWrite requires Editable permission on the Road module. The Network and Region
        /// exports check only that the user is not read-only. The road import, treatment export and
        /// class mapping items need both roadWrite and a writable user. The council export, the two
        /// report items, the CRA export and the culvert AMP export set no Enabled value.
        /// </summary>
        private List<ToolStripItem> GenerateRALLANEXMenus()
        {
            var menuItems = new List<ToolStripItem>();
            bool roadWrite = CoreUtils.GlobalUserInfo[RoadsoftModuleType.Road] == ModulePermissions.Editable;

            var rallanexExportMenuItem = new ClonableToolStripMenuItem("RALLANEX");

            var rallanexExportMenuItem1 = new ClonableToolStripMenuItem("&1 - (County/City Does This) Export Network for LDC...", null, RALLANEXMenu_Click)
            {
                Tag = RALLANEXMenu.ExportNetwork,
                ToolTipText = "Creates an LDC export (LDCZ) for RALLANEX collection. This option works the same as exporting from LDC after selecting YES on the RALLANEX Collection window.",
                Enabled = !CoreUtils.GlobalUserInfo.ReadOnly
            };
            rallanexExportMenuItem.DropDownItems.Add(rallanexExportMenuItem1);

            var rallanexExportMenuItem2 = new ClonableToolStripMenuItem("&2 - (County/City Does This) Import RALLANEX Data from LDC...", null, RALLANEXMenu_Click)
            {
                Tag = RALLANEXMenu.ImportFromLDC,
                ToolTipText = "Brings in data from an LDC export. This can be done multiple times and works the same as importing an LDC export (LDC2RS) through File -> Import.",
                Enabled = roadWrite && !CoreUtils.GlobalUserInfo.ReadOnly
            };
            rallanexExportMenuItem2.ToolTipText = "Import data collected for RALLANEX from LDC (repeatable)";
            rallanexExportMenuItem.DropDownItems.Add(rallanexExportMenuItem2);

            rallanexExportMenuItem.DropDownItems.Add(new ToolStripSeparator());

            var rallanexExportMenuItem3 = new ClonableToolStripMenuItem("&3 - (County/City Does This) Export RALLANEX Data to Region...", null, RALLANEXMenu_Click)
            {
                Tag = RALLANEXMenu.ExportDataToRegion,
                ToolTipText = "Exports a .tamz file that can be sent to the Region for import into their database. Note: Data imported this way cannot be overwritten by re-importing another export.",
                Enabled = !CoreUtils.GlobalUserInfo.ReadOnly
            };
            rallanexExportMenuItem.DropDownItems.Add(rallanexExportMenuItem3);

            rallanexExportMenuItem.DropDownItems.Add(new ToolStripSeparator());

            var rallanexExportMenuItem4 = new ClonableToolStripMenuItem("&4 - (Region Does This) Import RALLANEX Data from County/City...", null, RALLANEXMenu_Click)
            {
                Tag = RALLANEXMenu.ImportFromLocal,
                ToolTipText = "Imports .tamz exports from cities and counties. Note: Data imported this way cannot be overwritten by re-importing another export.",
                Enabled = roadWrite && !CoreUtils.GlobalUserInfo.ReadOnly
            };
            rallanexExportMenuItem.DropDownItems.Add(rallanexExportMenuItem4);

            var rallanexExportMenuItem5 = new ClonableToolStripMenuItem("&5 - (Region Does This) Export RALLANEX File to Council (Individual County Files)...", null, RALLANEXMenu_Click)
            {
                Tag = RALLANEXMenu.ExportFileToCouncil,
                ToolTipText = "Exports data for upload to the IRT website. Exports include an XML file and GPS data for each county."
            };
            rallanexExportMenuItem.DropDownItems.Add(rallanexExportMenuItem5);

            rallanexExportMenuItem.DropDownItems.Add(new ToolStripSeparator());

            var rallanexExportMenuItem7 = new ClonableToolStripMenuItem("Export Road &Completed Treatments by Location (Completed Fiscal Year)",
                null, RALLANEXMenu_Click)
            {
                Tag = RALLANEXMenu.ExportCurrentProjectsByLocation,
                Enabled = roadWrite && !CoreUtils.GlobalUserInfo.ReadOnly
            };
            rallanexExportMenuItem.DropDownItems.Add(rallanexExportMenuItem7);

            var rallanexExportMenuItem8 = new ClonableToolStripMenuItem("Export Road &Planned/Scheduled Treatments by Location (Next 3 Fiscal Years)",
                null, RALLANEXMenu_Click)
            {
                Tag = RALLANEXMenu.ExportPlannedProjectsByLocation,
                Enabled = roadWrite && !CoreUtils.GlobalUserInfo.ReadOnly
            };
            rallanexExportMenuItem.DropDownItems.Add(rallanexExportMenuItem8);

            var rallanexExportMenuItem9 = new ClonableToolStripMenuItem("Export &Bridge Completed and Planned Treatments by Location (Completed and Next 3 Fiscal Years)",
                null, RALLANEXMenu_Click)
            {
                Tag = RALLANEXMenu.ExportBridgeProjects,
                Enabled = roadWrite && !CoreUtils.GlobalUserInfo.ReadOnly
            };
            rallanexExportMenuItem.DropDownItems.Add(rallanexExportMenuItem9);

            var rallanexExportMenuItem6 = new ClonableToolStripMenuItem("Check Road Treatments RALLANEX Classification Mapping...", null, RALLANEXMenu_Click)
            {
                Tag = RALLANEXMenu.TreatmentRALLANEXClassMapping,
                Enabled = roadWrite && !CoreUtils.GlobalUserInfo.ReadOnly
            };
            rallanexExportMenuItem.DropDownItems.Add(rallanexExportMenuItem6);

            rallanexExportMenuItem.DropDownItems.Add(new ToolStripSeparator());

            // Culvert submission is offered only for City, County and JALLETEC jurisdictions and
            // needs Editable culvert permission. jurisdictionType comes from the distribution's
            // framework info, the same source the CRA check below reads directly.
            bool culvertWrite = CoreUtils.GlobalUserInfo[RoadsoftModuleType.Culvert] == ModulePermissions.Editable;
            FWJurisdictionType jurisdictionType = ViewManager.CurrentDistributionInfo.FrameworkVersionInfo.JurisdictionType;
            if(jurisdictionType == FWJurisdictionType.City || jurisdictionType == FWJurisdictionType.County || jurisdictionType == FWJurisdictionType.JALLETEC)
            {
                var submitCulvertToRALLANEXMenuItem = new ClonableToolStripMenuItem("Submit Culvert Inventory/Inspections to RALLANEX...", Properties.Resources.UploadForMobile_16x16, RALLANEXMenu_Click)
                {
                    Tag = RALLANEXMenu.SubmitCulvertsToRALLANEX,
                    Enabled = culvertWrite && !CoreUtils.GlobalUserInfo.ReadOnly
                };
                rallanexExportMenuItem.DropDownItems.Add(submitCulvertToRALLANEXMenuItem);

                rallanexExportMenuItem.DropDownItems.Add(new ToolStripSeparator());
            }


            var rallanexExportMenuItem12 = new ClonableToolStripMenuItem("Asset Management Plan Reporting (manual)...", null, RALLANEXReportsMenu_Click)
            {
                Tag = RALLANEXMenu.AssetManagementPlanningReports,
                ToolTipText = "Run the RALLANEX Asset Management Template reports manually"
            };
            rallanexExportMenuItem.DropDownItems.Add(rallanexExportMenuItem12);

            var autoRALLANEXMenu = new ClonableToolStripMenuItem("Asset Management Plan Reporting (automated)...", null, RALLANEXReportsAutomatedMenu_Click)
            {
                Tag = RALLANEXMenu.AssetManagementPlanningAutomatedReports,
                ToolTipText = "Run the RALLANEX Asset Management Template reports automated"
            };
            rallanexExportMenuItem.DropDownItems.Add(autoRALLANEXMenu);


            // The CRA investment export is added for County jurisdictions only.
            if (ViewManager.CurrentDistributionInfo.FrameworkVersionInfo.JurisdictionType == FWJurisdictionType.County)
            {
                var rallanexExportMenuItem15 = new ClonableToolStripMenuItem("Export CRA Investment Reporting Data...", Properties.Resources.Export, RALLANEXMenu_Click)
                {
                    Tag = RALLANEXMenu.ExportCRAInvestmentReportingData
                };
                rallanexExportMenuItem.DropDownItems.Add(rallanexExportMenuItem15);
            }


            // Every jurisdiction except StateCrash gets the culvert AMP export; the handler still
            // refuses when dbo.CULVERT is empty.
            if (jurisdictionType != FWJurisdictionType.StateCrash)
            {
                var rallanexCulvertExportMenuItem16 = new ClonableToolStripMenuItem("Export Data for Culvert Asset Management Plan...", Properties.Resources.Export, RALLANEXMenu_Click)
                {
                    Tag = RALLANEXMenu.ExportCulvertsForAMP                    
                };
                rallanexExportMenuItem.DropDownItems.Add(rallanexCulvertExportMenuItem16);

            }

            menuItems.Add(rallanexExportMenuItem);
            return menuItems;
        }

        /// <summary>
        /// Opens the Current dates form directly. It skips the segment length check and does not
        /// set _IRTExportType; SendRALLANEXFile sets that field from its own exportType argument.
        /// </summary>
        private void testRALLANEXExportForm_Click(object sender, EventArgs e)
        {
            using (var form = new Forms.RALLANEXExportDatesForm(ViewManager, _Settings, "Current", this))
            {
                form.ShowDialog(HostingForm);
            }
        }

        private void testPlannedRALLANEXExportForm_Click(object sender, EventArgs e)
        {
            using (var form = new Forms.RALLANEXExportDatesForm(ViewManager, _Settings, "Planned", this))
            {
                form.ShowDialog(HostingForm);
            }
        }

        private void testBridgeRALLANEXExportForm_Click(object sender, EventArgs e)
        {
            using (var form = new Forms.RALLANEXExportDatesForm(ViewManager, _Settings, "Bridge", this))
            {
                form.ShowDialog(HostingForm);
            }
        }

        /// <summary>
        /// Builds a single KML export item whose ExportKMLFile tag sends its click to the KML case
        /// of ExportMenu_Click.
        /// </summary>
        private List<ToolStripItem> GenerateKMLFileExportMenus()
        {
            var menuItems = new List<ToolStripItem>();
            var roadUserInfo = CoreUtils.GlobalUserInfo[RoadsoftModuleType.Road];

            var rallanexKMLItem = new ClonableToolStripMenuItem("&Export Selection As KML...", VELVATEC.Roadsoft.Shared.Properties.Resources.map_go, ExportMenu_Click);
            rallanexKMLItem.Tag = ExportMenu.ExportKMLFile;
            rallanexKMLItem.ToolTipText = "Create a KML map file representing your current selection.";
            menuItems.Add(rallanexKMLItem);

            return menuItems;
        }

        /// <summary>
        /// Turns each culvert row into a Culvert_Data record and sends all of them in one
        /// CulvertData object through the CSS SOAP client. The parsing and the call run in the
        /// status form's delegate. uploadResult and allGood carry the outcome out, and the result
        /// message appears only when the delegate reached its end.
        /// </summary>
        private void ParseAndUploadCulvertDataToCSS(DataTable culvertDT)
        {
            LongProcessStatusForm statusForm = null;
            CulvertUploadResult uploadResult = null;
            bool allGood = false;
            string fipscode = string.Empty;

            // Threaded operation to parse list and post to CSS
            ThreadStart method = () =>
            {
                statusForm.SetSubStatus("Parsing culvert data list");
                var culvertList = new List<Culvert_Data>();
                foreach (DataRow row in culvertDT.Rows)
                {
                    int result = 0;
                    double dblNum = 0;
                    // Overwritten on every row, so the jurisdiction sent is the last row's FIPSCO
                    // unless the override below replaces it.
                    fipscode = row["FIPSCO"].ToSafeString();
                    var ct = new Culvert_Data();
                    // Required fields use Parse, so a missing or malformed value throws and leaves
                    // the delegate before allGood is set. Optional measurements use TryParse and
                    // keep the record's default when a value does not parse.
                    ct.RoadSoftID = int.Parse(row["RoadsoftID"].ToString());
                    ct.InventoryID = row["InventoryID"].ToString();
                    if (double.TryParse(row["Latitude"].ToSafeString(), out dblNum))
                    {
                        ct.Latitude = dblNum;
                    }
                    if (double.TryParse(row["Longitude"].ToSafeString(), out dblNum))
                    {
                        ct.Longitude = dblNum;
                    }
                    ct.PRName = row["PRName"].ToSafeString();
                    ct.PRNo = int.Parse(row["PRNo"].ToString());
                    ct.Milepoint = double.Parse(row["Milepoint"].ToString());
                    ct.RefMiles = double.Parse(row["RefMiles"].ToString());
                    ct.IntName = row["IntName"].ToSafeString();
                    ct.MatlType = row["MatlType"].ToSafeString();
                    ct.Shape = row["Shape"].ToSafeString();
                    if (double.TryParse(row["SkewAngle"].ToSafeString(), out dblNum))
                    {
                        ct.SkewAngle = dblNum;
                    }
                    if (double.TryParse(row["Length"].ToSafeString(), out dblNum))
                    {
                        ct.Length = dblNum;
                    }
                    ct.LengthUnit = int.Parse(row["LengthUnit"].ToSafeString());
                    if (double.TryParse(row["Width"].ToSafeString(), out dblNum))
                    {
                        ct.Width = dblNum;
                    }
                    ct.WidthUnit = int.Parse(row["WidthUnit"].ToSafeString());
                    if (double.TryParse(row["HeightDiam"].ToSafeString(), out dblNum))
                    {
                        ct.HeigthDiam = dblNum;
                    }
                    ct.HeigthUnit = int.Parse(row["HeightUnit"].ToSafeString());
                    if (double.TryParse(row["DepCovr"].ToSafeString(), out dblNum))
                    {
                        ct.DepCovr = dblNum;
                    }
                    ct.DepCovrUnit = int.Parse(row["DepCovrUnt"].ToSafeString());

                    // An unreadable rating date leaves the fixed sentinel parsed here. TryParse
                    // reuses noData as its out variable and overwrites it on failure, but
                    // RatingDate was already assigned, so the sentinel survives.
                    DateTime noData = Convert.ToDateTime("1900-01-01T00:00:00-00:00");
                    ct.RatingDate = noData;
                    if (DateTime.TryParse(row["RatingDate"].ToSafeString(), out noData))
                    {
                        ct.RatingDate = noData;
                    }

                    if (int.TryParse(row["Rating"].ToSafeString(), out result))
                    {
                        ct.Rating = result;
                    }
                    ct.RatingMemo = row["RatingMemo"].ToSafeString();
                    ct.RoadSurf = row["RoadSurf"].ToSafeString();
                    ct.RoadSurfType = row["RdSurfType"].ToSafeString();
                    ct.NumCulvs = int.Parse(row["NumCulvs"].ToSafeString());
                    ct.UserCvrtNo = row["UserCvrtNo"].ToSafeString();
                    if (double.TryParse(row["Rise"].ToSafeString(), out dblNum))
                    {
                        ct.Rise = dblNum;
                    }
                    ct.RiseUnit = int.Parse(row["RiseUnit"].ToSafeString());
                    if (double.TryParse(row["Span"].ToSafeString(), out dblNum))
                    {
                        ct.Span = dblNum;
                    }
                    ct.SpanUnit = int.Parse(row["SpanUnit"].ToSafeString());
                    ct.Framework = int.Parse(row["Framework"].ToSafeString());
                    culvertList.Add(ct);
                }
                var transferObject = new CulvertData();
                transferObject.CulvertRecords = culvertList.ToArray();

                statusForm.SetSubStatus("Uploading to CSS");

                // Here we will override the fipscode with the framework jurisdiction code.
                FWJurisdictionType jurisType = ViewManager.CurrentFrameworkVersionInfo.JurisdictionType;
                // City and JALLETEC frameworks send the framework jurisdiction code; other types
                // keep the FIPSCO of the last row.
                if(jurisType == FWJurisdictionType.City || jurisType == FWJurisdictionType.JALLETEC)
                {
                    fipscode = ViewManager.CurrentFrameworkJurisdictionCode.ToString();
                }

                transferObject.JurisdictionFips = fipscode;
                // Constructed with an endpoint configuration name, so the binding and address come
                // from the application configuration entry BasicHttpBinding_IService. The upload
                // call is synchronous.
                var soapClient = new ServiceClient("BasicHttpBinding_IService");
                uploadResult = soapClient.UploadCulverts(transferObject);
                allGood = true;
            };

            statusForm = new LongProcessStatusForm(method, "Uploading Culvert Data to CSS");
            
            HostingForm.Cursor = Cursors.WaitCursor;
            statusForm.ShowDialog(HostingForm);
            HostingForm.Cursor = Cursors.Default;

            if (allGood)
            {
                string result = string.Empty;
                try
                {
                    // A count above zero reports success with that count, and zero reports
                    // failure; both append the service's Message. A null result, or an exception
                    // while building the text, leaves the string empty, and the generic failure
                    // text is shown instead.
                    if (uploadResult != null)
                    {
                        if (uploadResult.NumberRecordsUploaded > 0)
                        {
                            result = uploadResult.NumberRecordsUploaded.ToString() + " culverts successfully uploaded to CSS.";
                        }
                        else
                        {
                            result = "Upload to CSS has failed:";
                        }
                        result = result + Environment.NewLine + Environment.NewLine + uploadResult.Message;
                    }
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") building upload message from Culvert CSS Web service: " + ex.ToHumanReadableString(), typeof(TalvaDorModuleManager).Name);
                }
                if (result.IsNullOrEmpty()) result = "Upload unsuccessful. Unable to determine from CSS webservice what went wrong.";

                var emBox = new ExceptionMessageBox(result, "Upload to CSS");
                emBox.Buttons = ExceptionMessageBoxButtons.OK;
                emBox.ShowCheckBox = false;
                emBox.Symbol = ExceptionMessageBoxSymbol.Information;
                emBox.Show(HostingForm);
            }
        }

        /// <summary>
        /// Sends the selected collection area as LRSSegments through the same CSS client, one
        /// Culvert_CollectionArea_Data per road row. Every field is read with Parse, so one
        /// malformed row abandons the delegate and no result message is shown.
        /// </summary>
        private void ParseAndUploadCulvertCollectDataToCSS(DataTable culvertDT)
        {
            LongProcessStatusForm statusForm = null;
            CollectionAreaResult uploadResult = null;
            bool allGood = false;
            string fipscode = string.Empty;

            // Threaded operation to parse list and post to CSS
            ThreadStart method = () =>
            {
                statusForm.SetSubStatus("Parsing culvert collection (road) data list");
                var collectionList = new List<Culvert_CollectionArea_Data>();
                foreach (DataRow row in culvertDT.Rows)
                {
                    Culvert_CollectionArea_Data collectArea = new Culvert_CollectionArea_Data();
                    collectArea.RoadsoftID = int.Parse(row["RoadsoftID"].ToString());
                    collectArea.ColctYear = int.Parse(row["ColctYear"].ToString());
                    collectArea.PRNo = int.Parse(row["PRNo"].ToString());
                    collectArea.BMP = double.Parse(row["BMP"].ToString());
                    collectArea.EMP = double.Parse(row["EMP"].ToString());
                    collectArea.PRName = row["PRName"].ToSafeString();
                    collectArea.Framework = int.Parse(row["Framework"].ToSafeString());
                    collectionList.Add(collectArea);
                }
                var transferObject = new LRSSegments();
                transferObject.CollectionSegments = collectionList.ToArray();

                statusForm.SetSubStatus("Uploading to CSS");

                var soapClient = new ServiceClient("BasicHttpBinding_IService");
                uploadResult = soapClient.UploadCulvertSegments(transferObject);
                allGood = true;
            };

            statusForm = new LongProcessStatusForm(method, "Uploading Culvert Collection (road) Data to CSS");

            HostingForm.Cursor = Cursors.WaitCursor;
            statusForm.ShowDialog(HostingForm);
            HostingForm.Cursor = Cursors.Default;

            if (allGood)
            {
                string result = string.Empty;
                try
                {
                    if (uploadResult != null)
                    {
                        if (uploadResult.NumberRecordsUploaded > 0)
                        {
                            result = "Road segments successfully uploaded to CSS.";
                        }
                        else
                        {
                            result = "Upload to CSS has failed:";
                        }
                        result = result + Environment.NewLine + Environment.NewLine + uploadResult.Message;
                    }
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") building upload message from Culvert CSS Web service: " + ex.ToHumanReadableString(), typeof(TalvaDorModuleManager).Name);
                }
                if (result.IsNullOrEmpty()) result = "Upload unsuccessful. Unable to determine from CSS webservice what went wrong.";

                var emBox = new ExceptionMessageBox(result, "Upload to CSS");
                emBox.Buttons = ExceptionMessageBoxButtons.OK;
                emBox.ShowCheckBox = false;
                emBox.Symbol = ExceptionMessageBoxSymbol.Information;
                emBox.Show(HostingForm);
            }
        }

        /// <summary>
        /// Runs the MIRE file geodatabase export dialog modally with the ViewManager and the module
        /// settings.
        /// </summary>
        private void ExportMIREDataToFileGeodatabase()
        {
            using (var dlg = new MIREExportToFileGeodatabaseForm(ViewManager, _Settings))
            {
                dlg.ShowDialog(HostingForm);
            }
        }

        /// <summary>
        /// Writes the active layer's selection to a KML file. If a selection-info limit is set and
        /// the number of selected UIDs differs from the rows in the selection info table, the user
        /// is warned that some items will not be written and may stop.
        /// </summary>
        private void ExportSelectionAsKML()
        {
            try
            {
                if (ViewManager.CurrentView.ActiveLayer.SelectionInfoLimit > 0 && ViewManager.CurrentView.ActiveLayer.SelectedUIDs.Count() != ViewManager.CurrentView.ActiveLayer.SelectionInfoDataTable.Rows.Count)
                {
                    if (System.Windows.Forms.MessageBox.Show(null, "The number of selected items (" + ViewManager.CurrentView.ActiveLayer.SelectedUIDs.Count() + ") does not match the" + Environment.NewLine + "number of items shown in selection information (" + ViewManager.CurrentView.ActiveLayer.SelectionInfoLimit + ")" + Environment.NewLine + "Some selected items will not be written as KML" + Environment.NewLine + System.Environment.NewLine + "To fix this, increase the limit of items shown" + Environment.NewLine + "in the selection information" + Environment.NewLine + "" + Environment.NewLine + "Do you wish to continue?", "Selection information", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No) return;
                }

                using (System.Windows.Forms.SaveFileDialog dlg = new System.Windows.Forms.SaveFileDialog())
                {
                    dlg.Filter = "KML files (*.kml)|*.kml";
                    dlg.Title = "Select Location to Save KML File";
                    dlg.AddExtension = true;
                    if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.Cancel) return;
                    string fileName = dlg.FileName;

                    //Before proceeding, make sure we cleanup previously created KML files
                    System.IO.File.Delete(fileName);

                    // File.Delete does nothing when the file is absent, so a first export is
                    // unaffected. Afterwards, every file with the .~KML extension in the same
                    // folder is deleted.
                    KMLexport.WriteSelectionToGISFile(ViewManager.CurrentView.ActiveLayer, fileName, FileLayerFormats.KML);

                    string[] filesToDelete = System.IO.Directory.GetFiles(System.IO.Path.GetDirectoryName(fileName), "*.~KML");
                    foreach (var file in filesToDelete)
                        System.IO.File.Delete(file);
                }
            }
            catch (Exception ex)
            {
                ex.DisplayException(HostingForm);
            }
        }

        /// <summary>
        /// None is also the key InitializeSettings uses to load this manager's settings from the
        /// database.
        /// </summary>
        public override RoadsoftModuleType ImplementsModule()
        {
            return RoadsoftModuleType.None;
        }

        /// <summary>
        /// base.Initialize must run first because everything below reads base.ViewManager. For a
        /// Renteno framework in any jurisdiction other than StateCrash, DoMigration becomes the
        /// ViewManager's migration task and a startup task shows the migration summary. The
        /// migration report engine, the asset plan engine and the road filter builder are created
        /// after that.
        /// </summary>
        public override void Initialize(ViewManager viewManager)
        {
            base.Initialize(viewManager);

            const bool perform151Migration = false;
            if (base.ViewManager.CurrentFrameworkIsRenteno)
            {
                if (base.ViewManager.CurrentFrameworkVersionInfo.JurisdictionType != FWJurisdictionType.StateCrash || (perform151Migration))
                {
                    base.ViewManager.MigrationTask = () =>
                    {
                        DoMigration();
                    };
                    base.ViewManager.AddStartupTask(() =>
                    {
                        ShowMigrationSummary(true);
                    });
                }
            }

            base.ReportEngine = new MigrationReportEngine(null);
            _AMPlanTemplateReportEngine = new AMPlanTemplateReportEngine(_Settings.ReportEngineSettings);
            base.FilterBuilder = new RoadFilterBuilder();
            BuiltinMapLayer layer = null;
            // LoadBuiltInLayer takes the view by ref, hence the local copy. An already loaded road
            // layer is looked up instead, and the filter builder is bound to whichever layer
            // results.
            if (!base.ViewManager.CurrentView.IsLayerLoaded(RoadsoftLayerType.Road))
            {
                View view = base.ViewManager.CurrentView;
                layer = View.LoadBuiltInLayer(ref view, RoadsoftLayerType.Road);
            }
            else
            {
                layer = base.ViewManager.CurrentView.MapLayers[RoadsoftLayerType.Road] as BuiltinMapLayer;
            }
            base.FilterBuilder.SetMapLayer(layer);
        }

        protected override void InitializeSettings()
        {
            // Settings are loaded by module type and settings class. A null result falls back to a
            // new default object. Either way the settings are then initialized with this manager
            // and the module type.
            object settings = ModuleSettingsBase.LoadFromDatabase(ImplementsModule(), typeof(TalvaDorModuleSettings));
            if (settings == null)
            {
                Trace.WriteLine("Initializing settings to their default state.", typeof(TalvaDorModuleManager).Name);
                _Settings = new TalvaDorModuleSettings();
            }
            else
            {
                Trace.WriteLine("Initializing settings to their saved state.", typeof(TalvaDorModuleManager).Name);
                _Settings = (TalvaDorModuleSettings)settings;
            }
            _Settings.Initialize(this, ImplementsModule());
        }

        public override bool IsModuleOpen()
        {
            return false;
        }

        /// <summary>
        /// Decides whether to offer a framework migration. The target is 26 unless
        /// CoreDBUtils.ForceMigration supplies another version. A version below 24 only gets a
        /// contact-support notice, and one at or above the target does nothing. Otherwise invalid
        /// segment lengths, or a user who is not a power user, stop with a notice; only then is
        /// MigrationRequired set and the backup/migrate dialog shown.
        /// </summary>
        private void DoMigration()
        {
            var details = string.Empty;
            int intendedFWVersion = Convert.ToInt32("26");

            if (CoreDBUtils.ForceMigration)
            {
                intendedFWVersion = CoreDBUtils.ForceMigrationVersion;
            }

            // int.Parse throws on a non-numeric framework version. With the default target,
            // version 23 gets the notice, 25 goes on to the checks below and 26 does nothing.
            if (int.Parse(base.ViewManager.CurrentFrameworkMapVersion) < int.Parse("24"))
            {
                System.Windows.Forms.MessageBox.Show(HostingForm,
                    $"A Framework Migration is expected.\r\nYour current Framework is version {base.ViewManager.CurrentFrameworkMapVersion}\r\nThe new Framework is version {intendedFWVersion}.\r\n\r\nUnfortunately, Framework Version prior to v{"24"} cannot be automatically migrated. \r\n\r\nPlease contact tech support for further assistance. \r\nSome features of Roadsoft may be disabled until your data is migrated by tech support.",
                    "Multiple Migrations Required", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            if (int.Parse(base.ViewManager.CurrentFrameworkMapVersion) < intendedFWVersion)
            {
                if (!ValidateDataUtils.IsValidSegmentLengths())
                {
                    System.Windows.Forms.MessageBox.Show(HostingForm,
                        $"A Framework Migration is expected.\r\nYour current Framework is version {base.ViewManager.CurrentFrameworkMapVersion}.\r\nThe new Framework is version {intendedFWVersion}.\r\n\r\nHowever, invalid data has been found in one or more Segment Tables. This is NOT normal, and a Framework \r\nMigration cannot occur until this is resolved.\r\n\r\nPlease contact tech support for further assistance. \r\nSome features of Roadsoft may be disabled until a migration is performed.",
                        "Invalid Segments", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                var poweUser = CoreUtils.GlobalUserInfo.IsPowerUser;
                if (!poweUser)
                {
                    System.Windows.Forms.MessageBox.Show(HostingForm,
                        $"A Framework Migration is expected.\r\nYour current Framework is version {base.ViewManager.CurrentFrameworkMapVersion}.\r\nThe new Framework is version {intendedFWVersion}.\r\n\r\nA User with Administrative Rights (power user) must perform this migration.\r\n\r\nSome features of Roadsoft may be disabled until a migration is performed.",
                        "Framework Migration Expected", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // Set before the dialog, so MIRE menu actions are refused from here on even if the
                // user cancels the migration.
                base.ViewManager.MigrationRequired = true;

                details =
                    $"A Framework Migration is expected.\r\nYour current Framework is version {base.ViewManager.CurrentFrameworkMapVersion}.\r\nThe new Framework is version {intendedFWVersion}.\r\n\r\n" +
                    "It is strongly suggested you perform this migration.";

                details += Environment.NewLine + Environment.NewLine;
                details += "IMPORTANT NOTE: If you currently have LDC data that has not been imported back into Roadsoft" +
                           ", CANCEL THE MIGRATION and import the LDC data prior to migrating. Migrating data will make any LDC data obsolete.";

                details += Environment.NewLine + Environment.NewLine;
                details +=
                    "It is highly recommended that you perform a Roadsoft Data Backup prior " +
                    "to migrating Framework data. If the migration and rollback fails, you will need to restore to the most recent backup" +
                    Environment.NewLine + Environment.NewLine +
                    "     Choose 'Backup Then Migrate' to perform a backup prior to migrating data." +
                    Environment.NewLine +
                    "     Choose 'Just Migrate Data' to continue with migration if you already have a backup." +
                    Environment.NewLine +
                    "     Choose 'Cancel Migration' to cancel the migration process." + Environment.NewLine +
                    Environment.NewLine + "If you choose not to migrate at this time, some features of Roadsoft may be disabled.";

                var emBox = new ExceptionMessageBox(details, "Backup/Migrate Data");
                emBox.Buttons = ExceptionMessageBoxButtons.Custom;
                emBox.SetButtonText("Backup Then Migrate", "Just Migrate Data", "Cancel Migration");
                emBox.ShowCheckBox = false;
                emBox.ShowToolBar = false;
                emBox.Symbol = ExceptionMessageBoxSymbol.Question;
                emBox.DefaultButton = ExceptionMessageBoxDefaultButton.Button1;
                emBox.Show(HostingForm);

                bool cancelMigration = false;
                // Button1 runs the backup form first and treats a cancelled backup as a cancel
                // unless the user agrees to continue. Button2 matches no case and goes straight on
                // to the migration. Button3 cancels.
                switch (emBox.CustomDialogResult)
                {
                    case ExceptionMessageBoxDialogResult.Button3: //cancel migration
                        cancelMigration = true;
                        break;
                    case ExceptionMessageBoxDialogResult.Button1:
                        DialogResult result = CoreDBUtils.ShowBackupForm(base.ViewManager.HostingForm);
                        if (result == DialogResult.Cancel && MessageBox.Show(HostingForm,
                            "Backup not completed.  Continue with migration anyway?", "Backup not completed",
                            MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                        {
                            cancelMigration = true;
                        }
                        break;
                }
                if (cancelMigration)
                {
                    // Cancels are counted in _Settings. A stored count of four or less is
                    // incremented and the method returns at once. Above four, nothing is
                    // incremented and a blocking wait of count minus four minutes runs before
                    // returning, so a count of 5 waits one minute.
                    int migrationCancelCount = _Settings.MigrationFW15CancelCount;
                    if (migrationCancelCount > 4)
                    {
                        ThreadStart sleepMethod = () =>
                        {
                            Thread.Sleep(TimeSpan.FromMinutes(migrationCancelCount - 4));
                        };

                        using (var sleep = new LongProcessRunnerForm(sleepMethod, 
                            "Canceling Migration...This delay will continue to extend longer each time a cancellation is chosen."))
                        {
                            HostingForm.Cursor = Cursors.WaitCursor;
                            sleep.ShowDialog(HostingForm);
                            HostingForm.Cursor = Cursors.Default;
                        }
                    }
                    else
                    {
                        _Settings.MigrationFW15CancelCount = migrationCancelCount + 1;
                    }
                    return;
                }

                // The Migration object's details request opens the migration summary, and the
                // summary's own request in turn opens the details form.
                var migration = new Migration(base.ViewManager);
                migration.MigrationDetailsFormRequested += (o, e) =>
                {
                    ShowMigrationSummary();
                };
                migration.MigrateFrameworkData();
            }
        }

        public override void SetCurrentModuleInfo(VELVATEC.Roadsoft.Core.ModuleInfo info)
        {
        }

        public override void Show()
        {
            Show(null);
        }

        public override void Show(object args)
        {
        }

        /// <summary>
        /// When called as the post-migration startup task, the summary is skipped if
        /// ValidateDataUtils.ShowMigrationSummary is off; menu calls pass false and always show it.
        /// The modal form receives the result of MIUtils.CheckForUnmigratedData and can open the
        /// details form.
        /// </summary>
        private void ShowMigrationSummary(bool afterMigration)
        {
            if (afterMigration && !ValidateDataUtils.ShowMigrationSummary) return;

            using (var form = new MigrationSummaryForm(MIUtils.CheckForUnmigratedData(), base.ReportEngine, base.ViewManager))
            {
                form.MigrationDetailsFormRequested += (o, e) =>
                {
                    ShowMigrationDetailsForm();
                };
                form.ShowDialog(HostingForm);
            }
        }

        private void ShowMigrationSummary()
        {
            ShowMigrationSummary(false);
        }

        /// <summary>
        /// The details form opens only when there is something to show. That means rows in
        /// dbo.MIGR_SegmentsNotMigrated, whose existence is checked first, or rows in
        /// dbo.FW_PRChanges, which is read without that check. Otherwise an information message is
        /// shown.
        /// </summary>
        private void ShowMigrationDetailsForm()
        {
            if ((CommonDBUtils.TableExists(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.MIGR_SegmentsNotMigrated") &&
                 CommonDBUtils.TableHasRows(@"dbo.MIGR_SegmentsNotMigrated", CoreUtils.GlobalUserInfo.ConnectionInfo)) ||
                (CommonDBUtils.TableHasRows(@"dbo.FW_PRChanges", CoreUtils.GlobalUserInfo.ConnectionInfo)))
            {
                if (null == _MigrationDetailsForm)
                {
                    _MigrationDetailsForm = new MigrationDetailsForm(base.ViewManager);
                    _MigrationDetailsForm.FormClosed += (o, e) =>
                    {
                        _MigrationDetailsForm.Dispose();
                        _MigrationDetailsForm = null;
                    };
                }
                _MigrationDetailsForm.Show(HostingForm);
            }
            else
            {
                MessageBox.Show(HostingForm, "No unmigrated segments or PR Changes to view.",
                    "Migration Details", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Because the method is async void, the caller resumes at the first await, so this method
        /// must catch its own exceptions. The progress helper stays up only while the culvert table
        /// loads. A null or empty table ends with an error; otherwise the submission form opens
        /// modally with the table and settings.
        /// </summary>
        private async void SubmitCulvertsToRALLANEX()
        {
            try
            {
                DataTable dtCulvert = new DataTable();
                using (new ProgressHelper("Loading Culvert Data...", HostingForm))
                {
                    dtCulvert = await RALLANEXCulvertSubmission.GetCulvertDataTable();
                }
                
                if (dtCulvert == null || dtCulvert.Rows.Count == 0)
                {
                    MessageBox.Show(HostingForm, "No Culvert data to submit", "Submit Culvert Data", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                using (var submitForm = new RALLANEXCulvertSubmissionForm(ViewManager, dtCulvert, _Settings))
                {
                    submitForm.ShowDialog(HostingForm);
                    return;
                }
            }
            catch (Exception ex)
            {
                ex.DisplayException(HostingForm);
            }
        }

        /// <summary>
        /// Public entry point for sending an IRT export file. exportType maps case-insensitively to
        /// _IRTExportType; any other text gives Unspecified, which makes the transfer throw
        /// ArgumentException out of this method. After a successful upload, Yes opens the IRT site
        /// and a failed launch is reported. After a failed upload, Yes opens the site for a manual
        /// upload and No shows a final warning.
        /// </summary>
        public void SendRALLANEXFile(string fileName, string exportType)
        {
            // Set some flags first.
            if (exportType.EqualsIgnoreCase("Current"))
            {
                _IRTExportType = IRTExportType.Current;
            }
            else if (exportType.EqualsIgnoreCase("Planned"))
            {
                _IRTExportType = IRTExportType.Planned;
            }
            else if (exportType.EqualsIgnoreCase("Bridge"))
            {
                _IRTExportType = IRTExportType.Bridge;
            }
            else
            {
                _IRTExportType = IRTExportType.Unspecified;
            }


            // The type is stored even for an empty file name, which then returns without any
            // transfer or message.
            if (string.IsNullOrEmpty(fileName)) return;

            bool success = false;
            // result starts as None, so the Yes branches below run only when a dialog inside
            // DoOnUIThread has set it.
            DialogResult result = DialogResult.None;

            Trace.WriteLine("RALLANEX Export: Starting the WFC Transfer");
            var webServiceUsed = string.Empty;
            webServiceUsed = RALLANEXTransferExportFileToCSSviaWCF(fileName, out success);

            if (success)
            {
                Trace.WriteLine("RALLANEX Export: Completed transfer to CSS");
                this.HostingForm.DoOnUIThread(() =>
                {
                    try
                    {
                        result = MessageBox.Show(HostingForm, "Your project data has been successfully submitted to RALLANEX." + Environment.NewLine + Environment.NewLine + "If you have finished submitting all your road and bridge projects" + Environment.NewLine + "you must still visit the IRT website and mark your status as completed." + Environment.NewLine + Environment.NewLine + "Would you like to visit the IRT website now?" + Environment.NewLine + Environment.NewLine + "(" + webServiceUsed + ")", "File transferred", MessageBoxButtons.YesNo);
                    }
                    catch (Exception ex)
                    {
                        ex.DisplayException(HostingForm);
                    }
                });
                if (result.Equals(DialogResult.Yes))
                {
                    Trace.WriteLine("RALLANEX Export: Attempting to open the IRT in a browser");
                    RALLANEXTransferExportFileToCSSviaIRT(out success);
                    if (!success)
                    {
                        Trace.WriteLine("RALLANEX Export: Configured browser could not be found.");
                        this.HostingForm.DoOnUIThread(() =>
                        {
                            try
                            {
                                MessageBox.Show(HostingForm, "Roadsoft was unable to find a web browser on your computer" + Environment.NewLine + "You must figure out how to access the IRT website and mark" + Environment.NewLine + "your status as completed. https://www.renteno.gov/rallanex/", "Error", MessageBoxButtons.OK);
                            }
                            catch (Exception ex)
                            {
                                ex.DisplayException(HostingForm);
                            }
                        });
                    }
                }
            }
            else
            {
                this.HostingForm.DoOnUIThread(() =>
                {
                    try
                    {
                        result = MessageBox.Show(HostingForm, "Your export did not transfer correctly into the IRT server database." + Environment.NewLine + "There are a couple things you can check, then try the submitting again" + Environment.NewLine + Environment.NewLine + "1) Have you obtained a userid and password from the IRT website?" + Environment.NewLine + "2) Is your IRT userid configured with the correct jurisdiction on the IRT website" + Environment.NewLine + "3) Is your computer connected to the internet? Can you browse the web?" + Environment.NewLine + Environment.NewLine + "4) Did you complete the required fields (lanes, life expectancy, project id) and do the treatment mapping?" + Environment.NewLine + "If these things look OK and you still get this message you can try uploading your project data from the IRT website." + Environment.NewLine + Environment.NewLine + "Would you like to try uploading your project in the IRT website directly?" + Environment.NewLine + Environment.NewLine + "*** This is the file you must upload:" + Environment.NewLine + fileName + Environment.NewLine + Environment.NewLine + webServiceUsed, "File Transfer Error", MessageBoxButtons.YesNo);
                    }
                    catch (Exception ex)
                    {
                        ex.DisplayException(HostingForm);
                    }
                });
                if (result.Equals(DialogResult.Yes))
                {
                    Trace.WriteLine("RALLANEX Export going to attempt to open the IRT in a web browser");
                    RALLANEXTransferExportFileToCSSviaIRT(out success);
                }
                else
                {
                    this.HostingForm.DoOnUIThread(() =>
                    {
                        try
                        {
                            MessageBox.Show(HostingForm, string.Format("WARNING:  Your RALLANEX project data has not been submitted successfully. " + Environment.NewLine + Environment.NewLine + "Unfortunately DTMB can no longer accept e-mailed export files." + Environment.NewLine + "To be considered complete all files will have to be either uploaded through Roadsoft or uploaded manually to the IRT web site.") + Environment.NewLine + Environment.NewLine + webServiceUsed, "IRT Submission Failed", MessageBoxButtons.OK);
                        }
                        catch (Exception ex)
                        {
                            ex.DisplayException(HostingForm);
                        }
                    });
                }
            }
        }

        /// <summary>
        /// Uploads the export file to the CSS transfer service. Argument problems throw before any
        /// prompt. Cancelling the confirmation returns an empty string with success false. Network
        /// and service errors are caught and traced and also leave success false, so only a Success
        /// reply sets it true.
        /// </summary>
        private string RALLANEXTransferExportFileToCSSviaWCF(string fileName, out bool success)
        {
            success = false;
            if ((this._IRTExportType != IRTExportType.Current) && (this._IRTExportType != IRTExportType.Planned) && (this._IRTExportType != IRTExportType.Bridge))
            {
                throw new ArgumentException("IRT Export type must be current planned or bridge.", "_IRTExportType");
            }
            if (string.IsNullOrEmpty(fileName))
            {
                throw new ArgumentNullException("path");
            }
            if (!File.Exists(fileName))
            {
                throw new FileNotFoundException("The RALLANEX export file was not found where it should have been.", fileName);
            }
            string USERID = "Roadsoft";
            DialogResult doMe = DialogResult.Cancel;
            String promptMessage = "You are about to submit data to the IRT." + Environment.NewLine + Environment.NewLine +
            "Are you sure you want to do this?" + Environment.NewLine + Environment.NewLine +
            "When you have finished all your submissions you must logon to" + Environment.NewLine +
            "the IRT website and mark your submission status as completed.";
            // The topmost owner form keeps the confirmation above other windows; it is never shown
            // itself and is disposed right after the prompt.
            using (var fuzz = new Form { TopMost = true, StartPosition = FormStartPosition.CenterScreen })
            {
                doMe = MessageBox.Show(fuzz, promptMessage, "Ready to Submit", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
            }
            if (doMe == DialogResult.Cancel)
            {
                return string.Empty;
            }
            Trace.WriteLine("RALLANEX Export: Setting up WCF client");
            string remoteAddress = "http://www.syterix.state.mi.us/ws_garrevex/rssendfiles.svc";
            string webServiceUsed = string.Empty;
            try
            {
                // Ten-minute timeouts leave room to send the whole file as one buffered message.
                // MaxReceivedMessageSize and the reader quotas limit the reply the client accepts,
                // not the file it sends.
                var binding = new BasicHttpBinding()
                {
                    Name = "LargeFile",
                    CloseTimeout = TimeSpan.FromMinutes(10),
                    OpenTimeout = TimeSpan.FromMinutes(10),
                    ReceiveTimeout = TimeSpan.FromMinutes(10),
                    SendTimeout = TimeSpan.FromMinutes(10),
                    AllowCookies = false,
                    BypassProxyOnLocal = false,
                    HostNameComparisonMode = HostNameComparisonMode.StrongWildcard,
                    MaxBufferSize = 65536,
                    MaxBufferPoolSize = 524288,
                    MaxReceivedMessageSize = 65536,
                    MessageEncoding = WSMessageEncoding.Text,
                    TextEncoding = System.Text.Encoding.UTF8,
                    TransferMode = TransferMode.Buffered,
                    UseDefaultWebProxy = true,
                    ReaderQuotas =
                    {
                        MaxDepth = 32,
                        MaxStringContentLength = 8192,
                        MaxArrayLength = 16384,
                        MaxBytesPerRead = 4096,
                        MaxNameTableCharCount = 16384
                    },
                    Security =
                    {
                        Mode = BasicHttpSecurityMode.None,
                        Transport =
                        {
                            ClientCredentialType = HttpClientCredentialType.None,
                            ProxyCredentialType = HttpProxyCredentialType.None,
                            Realm = ""
                        },
                        Message =
                        {
                            ClientCredentialType = BasicHttpMessageCredentialType.UserName,
                            AlgorithmSuite = System.ServiceModel.Security.SecurityAlgorithmSuite.Default
                        }
                    }
                };
                var endpointAddress = new EndpointAddress(remoteAddress);
                using (var client = new RSSendFilesClient(binding, endpointAddress))
                {
                    // userLocation is the jurisdiction code padded to five digits, so 123 becomes
                    // 00123. The file bytes are read once here and reused by every call below.
                    var parms = new telbelix.syterix.state.mi.us.ws_rsRallanexFileTransfer.SendFile()
                    {
                        fileName = Path.GetFileName(fileName),
                        transferFile = File.ReadAllBytes(fileName),
                        fileComments = string.Empty,
                        fileType = string.Empty,
                        userLocation = ViewManager.CurrentFrameworkJurisdictionCode.ToString("00000"),
                        userId = USERID
                    };
                    Trace.WriteLine("RALLANEX Export: Opening WCF client to CSS");
                    Trace.WriteLine("Endpoint URL is " + remoteAddress);
                    try
                    {
                        CSSWCFTransferException resultsXML = CSSWCFTransferException.NotExecuted;
                        client.Open();
                        // Current and Planned exports go to sendRoadTreatments with an empty
                        // comment, Bridge to sendBridgeTreatments with a fixed comment. Both send
                        // the file name, txt as the type, the token constant and the file bytes.
                        if ((this._IRTExportType == IRTExportType.Current) || (this._IRTExportType == IRTExportType.Planned))
                        {
                            resultsXML = (CSSWCFTransferException)client.sendRoadTreatments(parms.userId,
                                ViewManager.CurrentFrameworkJurisdictionCode.ToString("00000"),
                                Path.GetFileName(fileName), "txt", string.Empty, CGIWCFTOKEN, parms.transferFile);
                        }
                        else if (this._IRTExportType == IRTExportType.Bridge)
                        {
                            resultsXML = (CSSWCFTransferException)client.sendBridgeTreatments(parms.userId,
                                  ViewManager.CurrentFrameworkJurisdictionCode.ToString("00000"),
                                  Path.GetFileName(fileName), "txt", "no comment", CGIWCFTOKEN, parms.transferFile);
                        }
                        else
                        {
                            throw new ArgumentException("IRT Export type must be current planned or bridge and this should never happen.", "_IRTExportType");
                        }
                        // An InvalidFIPSCode reply triggers one retry of the same operation with
                        // the unpadded code, so 00123 is resent as 123. The retry's reply replaces
                        // the first one.
                        if (resultsXML == CSSWCFTransferException.InvalidFIPSCode)
                        {
                            parms.userLocation = ViewManager.CurrentFrameworkJurisdictionCode.ToString();
                            if (this._IRTExportType == IRTExportType.Bridge)
                                resultsXML = (CSSWCFTransferException)client.sendBridgeTreatments(parms.userId,
                                  parms.userLocation,
                                  Path.GetFileName(fileName), "txt", "no comment", CGIWCFTOKEN, parms.transferFile);
                            else
                            resultsXML = (CSSWCFTransferException)client.sendRoadTreatments(parms.userId,
                              parms.userLocation,
                              Path.GetFileName(fileName), "txt", string.Empty, CGIWCFTOKEN, parms.transferFile);
                        }
                        client.Close();
                        this._IRTExportType = IRTExportType.Unspecified;
                        // The export type was reset just before this check, so it is cleared on
                        // failure replies too. Any reply other than Success becomes an exception
                        // that the catch below traces, leaving success false.
                        if (resultsXML != CSSWCFTransferException.Success)
                        {
                            throw new ArgumentException("CSS Returned " + resultsXML.ToString());
                        }
                        success = true;
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine("RALLANEX Export: Export was ready to go but caught exception (" + ex.GetType().Name + "). " + Environment.NewLine + "when the WCF client was opened" + ex.ToString());
                        success = false;
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine("RALLANEX Export: We have the export from COM but (" + ex.GetType().Name + "). " + Environment.NewLine + "occured setting up the WCF transfer. " + ex.ToString());
                success = false;
            }
            return webServiceUsed;
        }

        /// <summary>
        /// Alternative to the WCF upload. It tells the user to upload the named file on the IRT
        /// website and opens the site on Yes; whether the browser started is not reported.
        /// </summary>
        public void OpenIRTwebsite(string fileName, string exportType)
        {
            try
            {
                if (MessageBox.Show(HostingForm, "Project exports are not currently web-transferred" +
                        " from Roadsoft into the IRT. Instead, you must upload them" +
                        " directly into the IRT.  "+
                        "\n\n  Go to the IRT website to upload your " + exportType + " data now?"+
                        Environment.NewLine + Environment.NewLine + Environment.NewLine +
                        "*** Upload this file:" + Environment.NewLine + fileName + Environment.NewLine + Environment.NewLine, 
                        "Upload File To IRT Website", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    var success = false;
                    Trace.WriteLine("RALLANEX Export going to attempt to open the IRT in a web browser");
                    RALLANEXTransferExportFileToCSSviaIRT(out success);
                }
            }
            catch (Exception ex)
            {
                ex.DisplayException(HostingForm);
            }
        }

        /// <summary>
        /// Starts a process with the site address as its file name. success is true only when Start
        /// returns without throwing, and any exception is traced, not shown.
        /// </summary>
        private void RALLANEXTransferExportFileToCSSviaIRT(out bool success)
        {
            // Opens the IRT website in the default browser.
            success = false;
            var iexplore = new Process();
            try
            {
                iexplore.StartInfo.FileName = "https://www.renteno.gov/mic/rallanex";
                iexplore.Start();
                success = true;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine("RALLANEX Export: We couldn't even open the IRT website because (" + ex.GetType().Name + "). " + Environment.NewLine + " was thrown. " + ex.ToString());
                success = false;
            }  
        }


        /// <summary>
        /// Imports the road treatment projects of a chosen jurisdiction from the IRT service,
        /// loads them into the database and updates the segments and their history.
        /// </summary>
        public void IRT_ImportIRTProjects()
        {
            //show the backup form if the option is selected
            var backupResult = System.Windows.Forms.MessageBox.Show(ViewManager.HostingForm, "It is highly recommended that you perform a Roadsoft Data Backup prior to importing IRT activities." + Environment.NewLine + Environment.NewLine + "Perform Backup Now?", "Import IRT activities.", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
            // Same backup prompt sequence as the LDC imports: Cancel stops, and a cancelled backup
            // needs a second Yes to go on.
            if (backupResult == DialogResult.Cancel) return;
            if (backupResult == DialogResult.Yes)
            {
                backupResult = CoreDBUtils.ShowBackupForm(ViewManager.HostingForm);
                if (backupResult == DialogResult.Cancel && System.Windows.Forms.MessageBox.Show(ViewManager.HostingForm, "Backup not completed.  Continue with IRT activities import anyway?", "Backup not completed", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) return;
            };

            string details = String.Empty;
            try
            {
                // A code of 0 means the user backed out of the jurisdiction choice, and the import
                // ends without a message.
                int fipsco = GetJurisdictionToRequestOfIRT();
                if (fipsco != 0)
                {
                    using (var helper = new ProgressHelper("Loading IRT projects to Roadsoft", ViewManager.ViewerForm.Top))
                    {
                        helper.SetSubStatus("Downloading projects from IRT", 10);
                        JALLETEC.GARREVEX.SERVICE.Treatment[] irtDataList;
                        // details holds the service address once the download succeeds and is
                        // added to the finish, no-data and failure messages.
                        details = GetIRTDataFromIRT(fipsco, out irtDataList);

                        // With at least one treatment the steps run in order. Rows are staged,
                        // ROAD_IRTImport_MapData runs, unusable rows are shown, and OK there runs
                        // ROAD_IRTImport_CleanData. The loadable rows are shown next, and segments
                        // are split and updated. Cancel at either review returns, and the staged
                        // table keeps its rows.
                        if (irtDataList != null && irtDataList.Count<JALLETEC.GARREVEX.SERVICE.Treatment>() > 0)
                        {
                            helper.SetSubStatus("Loading IRT projects into database", 30);
                            IRT_LoadDatabaseTable(irtDataList);
                            Trace.WriteLine("ROAD_IRTImport_MapData", typeof(TalvaDorModuleManager).Name);
                            helper.SetSubStatus("Mapping project data to treatments", 50);
                            //Map  IRT Roadway Characteristic Information to Roadsoft (Derived data, in this case), and insert into "staging" table
                            DAL.Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "ROAD_IRTImport_MapData");

                            //Some IRT Projects may be unusable.  Let user know, ask them to go fix this in the IRT and come back.
                            if (DisplayUnusableIRTProjectData() == System.Windows.Forms.DialogResult.OK)
                            {
                                Trace.WriteLine("ROAD_IRTImport_CleanData", typeof(TalvaDorModuleManager).Name);
                                //cleanup (delete) the unusable project data
                                DAL.Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "ROAD_IRTImport_CleanData", null);

                                if (DisplayLoadableIRTProjectData() == System.Windows.Forms.DialogResult.OK)
                                {
                                    helper.SetSubStatus("Splitting and updating segments", 60);
                                    IRT_SplitAndUpdateSegments(helper);
                                }
                                else
                                    return; // cancel button was pressed.
                            }
                            else
                                return; //cancel button was pressed.

                            helper.Hide();
                            System.Windows.Forms.MessageBox.Show(HostingForm, "IRT activities have been successfully imported." + Environment.NewLine + Environment.NewLine + details,
                                "Finished", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else
                        {
                            helper.Hide();
                            System.Windows.Forms.MessageBox.Show(HostingForm, "IRT successfully accessed but no projects were returned." + Environment.NewLine + Environment.NewLine + details,
                                "No data:", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                            return;
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                // Any failure in these steps, including the staging and segment work, is rethrown
                // as TalvaDorModuleException with details, which is still empty if the download
                // itself failed.
                throw new TalvaDorModuleException("Failed to extract data from the IRT website '" +
                                                          Environment.NewLine + Environment.NewLine + details, exc);
            }
        }


        /// <summary>
        /// Returns the single FIPS code the user checks in an editable grid of ownership
        /// jurisdictions, or 0 when the user backs out. The query runs again on every pass, so
        /// earlier checks are cleared when the user has to choose again.
        /// </summary>
        private int GetJurisdictionToRequestOfIRT()
        {
            string sqlString = @"SELECT CAST(0 AS BIT) AS 'Load Projects?', zlk.[Description] AS 'Jurisdiction Name', zlk.[Code] AS 'FIPSCO'
                                    FROM [dbo].[zlkROAD_Ownership] zlk
                                   WHERE zlk.[Code] != 0
                                   ORDER BY zlk.[County], zlk.[Description]";

            List<int> furus = null;
            while (furus == null || furus.Count() != 1)
            {
                using (var userList = DAL.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, sqlString))
                {
                    userList.Columns["Load Projects?"].ReadOnly = false;
                    userList.Columns["Jurisdiction Name"].ReadOnly = true;
                    userList.Columns["FIPSCO"].ReadOnly = true;
                    // This is how we will initialize the grid to what we want it to do.
                    GridFormInitializeEventHandler grid = (GridFormInitializeEventArgs e) =>
                    {
                        var gridEvent = e.Grid;
                        gridEvent.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
                        gridEvent.ReadOnly = false; //overall grid ReadOnly should be set to FALSE
                        if (e.GridDataBound)
                        {
                            gridEvent.Columns["Load Projects?"].ReadOnly = false;
                            gridEvent.Columns["Jurisdiction Name"].ReadOnly = true;
                            gridEvent.Columns["FIPSCO"].ReadOnly = true;
                            gridEvent.Columns["FIPSCO"].Visible = false;
                        }

                        e.Handled = true; //if we don't set handled is true, then all kinds of other stuff will go on afterward and overwrite what we just did.

                        return;
                    };
                    // rowsCount is taken before the whole-jurisdiction row is appended. The scope
                    // confirmation below therefore applies only when that row was added, which
                    // happens whenever the query did not return exactly one row, zero included.
                    var rowsCount = userList.Rows.Count;
                    if (userList.Rows.Count != 1)
                    {
                        var userRow = userList.NewRow();
                        userRow["Load Projects?"] = false;
                        userRow["Jurisdiction Name"] = "All of " + ViewManager.CurrentFrameworkJurisdictionName;
                        userRow["FIPSCO"] = ViewManager.CurrentFrameworkJurisdictionCode;
                        userList.Rows.Add(userRow);
                    }
                    if (SelectListForm.ShowEditableGrid(userList, HostingForm, "Choose Jurisdictions", "Choose one jurisdiction to request project data for from the IRT.", grid) != DialogResult.Cancel)
                    {
                        // The casts assume the check column holds bool and FIPSCO holds int.
                        // Checking two rows gives a count of 2; the warning then offers OK to
                        // choose again or Cancel to return 0.
                        furus = userList.AsEnumerable().Where(row => ((bool)row["Load Projects?"])).Select(row => (int)row["FIPSCO"]).ToList();

                        if (furus.Count() != 1)
                        {
                            if (System.Windows.Forms.MessageBox.Show(HostingForm, "Please choose only one jurisdiction at a time.",
                                "Wrong number chosen", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == DialogResult.Cancel)
                                return 0;
                        }

                        else if (rowsCount != 1 && furus[0] == ViewManager.CurrentFrameworkJurisdictionCode)
                        {
                            if (System.Windows.Forms.MessageBox.Show(HostingForm,
                                   "Do you really want to load IRT projects for *all* of your jurisdiction?" + Environment.NewLine + Environment.NewLine
                                   + "Say no if you want to limit your projects to only political entities within your jurisdiction."
                                   + Environment.NewLine + Environment.NewLine + "We really hope you made a backup.",
                                   "Choose Scope of Projects.", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                                return 0;
                        }
                    }
                    else
                        return 0;
                }
            }

            return furus[0];
        }

        /// <summary>
        /// Downloads the road treatments for one FIPS code with the shared token and returns the
        /// service address for messages. The reply limit is 2^22 bytes, 4,194,304, far above the
        /// transfer client's. Only WebException is caught and rethrown as a new WebException with a
        /// fixed message; other errors propagate unchanged.
        /// </summary>
        private string GetIRTDataFromIRT(int fipsco, out JALLETEC.GARREVEX.SERVICE.Treatment[] treatment)
        {
            string address = "http://www.syterix.state.mi.us/ws_garrevex/syterix.svc";
            string result = string.Empty;
            try
            {
                var binding = new BasicHttpBinding()
                {
                    Name = "BasicHttpBinding_Imcgi",
                    Security = {Mode = BasicHttpSecurityMode.None},
                    CloseTimeout = TimeSpan.FromMinutes(10),
                    OpenTimeout = TimeSpan.FromMinutes(10),
                    ReceiveTimeout = TimeSpan.FromMinutes(10),
                    SendTimeout = TimeSpan.FromMinutes(10),
                    AllowCookies = false,
                    BypassProxyOnLocal = false,
                    HostNameComparisonMode = HostNameComparisonMode.StrongWildcard,
                    MaxBufferPoolSize = 524288,
                    MaxReceivedMessageSize = (long)Math.Pow(2,22),
                    MessageEncoding = WSMessageEncoding.Text,
                    TextEncoding = System.Text.Encoding.UTF8,
                    UseDefaultWebProxy = true,
                };
                var endpointAddress = new EndpointAddress(address);
                var endPointClient = new ImcgiClient(binding, endpointAddress);
                treatment = endPointClient.getRoadTreatments(fipsco.ToSafeString(), CGIWCFTOKEN);
                endPointClient.Close();
            }
            catch (System.Net.WebException webEx)
            {
                throw new System.Net.WebException("Attempt to access the IRT website failed unexpecedly", webEx.InnerException, webEx.Status, webEx.Response);
            }
            return address;
        }

        /// <summary>
        /// Returns the distinct treatment years in ROAD_IRTImport in ascending order.
        /// RS_TreatmentYear is not among the columns IRT_LoadDatabaseTable inserts, and the int
        /// cast fails on a null year. The query runs on its own connection, not the caller's
        /// transaction.
        /// </summary>
        private List<int> GetYearsImported()
        {
            var yearsInIRT = new List<int>();
            string sqlYears = @"select distinct RS_TreatmentYear from ROAD_IRTImport order by RS_TreatmentYear";
            using (DataTable Years = DAL.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, sqlYears, null))
            {
                foreach (DataRow row in Years.Rows)
                {
                    var year = (int)row["RS_TreatmentYear"];
                    yearsInIRT.Add(year);
                }
            }
            return yearsInIRT;
        }

        /// <summary>
        /// Replaces the contents of ROAD_IRTImport with one row per segment of each downloaded
        /// treatment, inside one transaction. Segments whose digits-only version differs from the
        /// current framework map version, or whose project is planned, go into a separate table.
        /// That table is shown after the commit instead of being inserted.
        /// </summary>
        private void IRT_LoadDatabaseTable(JALLETEC.GARREVEX.SERVICE.Treatment[] irtDataList)
        {
            const string sqlSelect = @"SELECT Project_Classification, SurfaceTypeAfter, Improvement_Type, Treatment_Date, Jurisdiction,
                                              FWVersion, Planned, Lanes, Bmp, Emp, PR FROM dbo.ROAD_IRTImport";

            const string sqlInsert = @"INSERT INTO dbo.ROAD_IRTImport
                                      (Project_Classification, SurfaceTypeAfter, Improvement_Type, Treatment_Date, Jurisdiction, FWVersion, Planned, Lanes, Bmp, Emp, PR)
                                       VALUES (@Project_Classification, @SurfaceTypeAfter, @Improvement_Type, @Treatment_Date, @Jurisdiction, @FWVersion, @Planned, @Lanes, @Bmp, @Emp, @PR);";

            bool atLeastOneInPlanningZone = false;
            var dtSelect = new DataTable();
            using (System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection(CoreUtils.GlobalUserInfo.ConnectionInfo.ADONETConnectionString))
            {
                conn.Open();
                using (System.Data.SqlClient.SqlTransaction transaction = conn.BeginTransaction())
                {
                    try
                    {
                        // TRUNCATE runs inside the transaction, so a failed load rolls back to the
                        // previously staged rows.
                        DAL.Inline.ExecuteNonQuery(transaction, "TRUNCATE TABLE dbo.ROAD_IRTImport", null);

                        using (var selectCmd = transaction.CreateCommand())
                        {
                            selectCmd.CommandType = CommandType.Text;
                            selectCmd.CommandText = sqlSelect;

                            using (var insertCmd = transaction.CreateCommand())
                            {
                                insertCmd.CommandType = CommandType.Text;
                                insertCmd.CommandText = sqlInsert;

                                //since we are only inserting, we don't actually need
                                //to even define any parameters as source columns
                                //this is the correct way to define them however :)
                                insertCmd.AddParameter("@Project_Classification", DbType.String).SourceColumn = "Project_Classification";
                                insertCmd.AddParameter("@SurfaceTypeAfter", DbType.String).SourceColumn = "SurfaceTypeAfter";
                                insertCmd.AddParameter("@Improvement_Type", DbType.String).SourceColumn = "Improvement_Type";
                                insertCmd.AddParameter("@Treatment_Date", DbType.DateTime).SourceColumn = "Treatment_Date";
                                insertCmd.AddParameter("@Jurisdiction", DbType.Int32).SourceColumn = "Jurisdiction";
                                insertCmd.AddParameter("@FWVersion", DbType.String).SourceColumn = "FWVersion";
                                insertCmd.AddParameter("@Planned", DbType.Boolean).SourceColumn = "Planned";
                                insertCmd.AddParameter("@Lanes", DbType.Int32).SourceColumn = "Lanes";
                                insertCmd.AddParameter("@Bmp", DbType.Decimal).SourceColumn = "Bmp";
                                insertCmd.AddParameter("@Emp", DbType.Decimal).SourceColumn = "Emp";
                                insertCmd.AddParameter("@PR", DbType.Int32).SourceColumn = "PR";

                                using (var adapter = CoreUtils.GlobalUserInfo.ConnectionInfo.CreateDataAdapter())
                                {
                                    adapter.SelectCommand = selectCmd;
                                    adapter.InsertCommand = insertCmd;

                                    //You have to set this so that if 2 or more rows come in, we dont check to see
                                    // if the update worked on the first row for the other rows. causes stuck query in sql.
                                    adapter.InsertCommand.UpdatedRowSource = UpdateRowSource.None;
                                    //this the the batch size -- zero will auto detect the best setting
                                    adapter.UpdateBatchSize = 0;

                                    using (var table = new DataTable())
                                    {
                                        // The select fills an empty table only to get the column
                                        // schema. New rows added to it are what the adapter
                                        // inserts.
                                        adapter.Fill(table);

                                        // dtSelect gets the same columns but is never given to the
                                        // adapter, so rows added to it are only displayed.
                                        dtSelect = table.Clone();

                                        int numberOfProjectsPosted = 0;
                                        foreach (var theProject in irtDataList)
                                        {
                                            foreach (Segment seg in theProject.Segments)
                                            {
                                                var regex = new Regex("\\D");
                                                // Non-digits are stripped from the segment version
                                                // before the comparison, so FW 26 becomes 26 and
                                                // matches map version 26, while 25 does not.
                                                var updateNotPlanningZoneApplicable = regex.Replace(seg.Version.ToSafeString(), "").Equals(ViewManager.CurrentFrameworkMapVersion, StringComparison.OrdinalIgnoreCase);
                                                DataRow newTable;
                                                // Planned is compared as text with TRUE in any
                                                // letter case. Planned rows are diverted even when
                                                // the version matches.
                                                if (updateNotPlanningZoneApplicable && !theProject.Planned.ToSafeString().EqualsIgnoreCase("TRUE"))
                                                {
                                                    newTable = table.NewRow();
                                                }
                                                else
                                                {
                                                    atLeastOneInPlanningZone = true;
                                                    newTable = dtSelect.NewRow();
                                                }
                                                

                                                newTable["Project_Classification"] = theProject.Project_Classification.ToSafeString();
                                                newTable["SurfaceTypeAfter"] = theProject.SurfaceTypeAfter.ToSafeString();
                                                newTable["Improvement_Type"] = theProject.Improvement_Type.ToSafeString();
                                                newTable["Treatment_Date"] = theProject.Treatment_Date.ToSafeString();
                                                // Values are stored as strings and converted by the
                                                // typed columns. Non-numeric jurisdiction, lanes,
                                                // Bmp and Emp fall back to "0", while PR and the
                                                // treatment date are stored without such a check.
                                                newTable["Jurisdiction"] = theProject.Jurisdiction.IsNumeric<int>() ? theProject.Jurisdiction.ToSafeString() : "0";
                                                newTable["FWVersion"] = seg.Version.ToSafeString();
                                                newTable["Planned"] = theProject.Planned.ToSafeString();
                                                newTable["Lanes"] = seg.Lanes.IsNumeric<int>() ? seg.Lanes.ToSafeString() : "0";
                                                newTable["Bmp"] = seg.BMP.IsNumeric<decimal>() ? seg.BMP.ToSafeString() : "0";
                                                newTable["Emp"] = seg.EMP.IsNumeric<decimal>() ? seg.EMP.ToSafeString() : "0";
                                                newTable["PR"] = seg.PR.ToSafeString();
                                                if (updateNotPlanningZoneApplicable && !theProject.Planned.ToSafeString().EqualsIgnoreCase("TRUE"))
                                                {
                                                    table.Rows.Add(newTable);
                                                }
                                                else
                                                {
                                                    dtSelect.Rows.Add(newTable);
                                                }

                                                //some people have very large IRT data sets. we need to commit changes once every
                                                //thousand records or so to prevent "database locks that cause inserts to never stop" - 
                                                // we dont know why
                                                numberOfProjectsPosted++;
                                                if (numberOfProjectsPosted % 1000 == 0)
                                                {
                                                    adapter.Update(table);
                                                };
                                            }
                                        }
                                        // so that all the changes will be uploaded
                                        adapter.Update(table);
                                        Trace.WriteLine("Total " + numberOfProjectsPosted.ToString() + " inserted into ROAD_IRTImport.", typeof(TalvaDorModuleManager).Name);
                                    };
                                }
                            }
                            transaction.Commit();
                        }
                    }
                    catch (Exception exc)
                    {
                        // On failure the transaction is rolled back and the error is rethrown as
                        // TalvaDorModuleException, so the diverted-rows dialog below is not
                        // reached.
                        try
                        {
                            transaction.Rollback();
                        }
                        catch (Exception rexc)
                        {
                            throw new TalvaDorModuleException("Exception occured while trying to rollback transaction after failing to extract IRT data from transfer object: ", rexc);
                        }
                        throw new TalvaDorModuleException("Exception occured while filling database tables from transfer object: ", exc);
                    }
                }
                conn.Close();
            }
            // The diverted rows are shown only after the connection is closed. The dialog's result
            // is not used.
            if (atLeastOneInPlanningZone)
            {
                DisplayIRTProjectDataFromPreviousFramework(dtSelect);
            }
        }

        /// <summary>
        /// Lists staged rows that will not load and returns the grid's dialog result, or OK without
        /// a dialog when none qualify. A row is listed when its surface type is missing (null,
        /// empty or the text NULL), or its classification matches no lookup abbreviation with or
        /// without an M prefix. It is also listed when it is planned, its PR is missing or absent
        /// from ROAD_Segment, Bmp is not below Emp, or RS_ActivityID is null.
        /// </summary>
        private DialogResult DisplayUnusableIRTProjectData()
        {
            // AND binds tighter than OR, so a row is listed for its classification only when both
            // lookup tests fail. The leading 1=0 lets every condition start with OR.
            const string sqlSelect = @"SELECT * FROM ROAD_IRTImport WHERE 1=0
                                        OR (SurfaceTypeAfter = 'NULL' or SurfaceTypeAfter is null or SurfaceTypeAfter = '')
                                        OR Project_Classification not IN (select Abbreviation from zlkROAD_RALLANEXProjClass) and 'M' + Project_Classification not in (select Abbreviation from zlkROAD_RALLANEXProjClass)
                                        OR (Planned = 'TRUE')
                                        OR pr is null
                                        OR pr not IN (select distinct prno from ROAD_Segment)
                                        OR Bmp >= Emp
                                        OR RS_ActivityID is null
                                        UNION select * from ROAD_IRTImport WHERE exists (SELECT 'x' FROM ROAD_IRTImport irt INNER join ROAD_IRTImport irt2 on irt.PR=irt2.PR  WHERE irt.PR IN (SELECT zzz.PR FROM ROAD_IRTImport zzz group by zzz.PR having COUNT(*) > 1) AND irt.Bmp > irt2.bmp AND irt.Bmp < irt2.emp AND irt.Emp > irt2.bmp AND irt.Emp < irt2.emp AND irt.RS_TreatmentYear=irt2.RS_TreatmentYear AND irt.PR=ROAD_IRTImport.PR  AND irt.Bmp=ROAD_IRTImport.Bmp and irt.Emp=ROAD_IRTImport.Emp AND irt.RS_TreatmentYear=ROAD_IRTImport.RS_TreatmentYear) ORDER BY PR, BMP, Treatment_Date";
            // The UNION adds rows lying strictly inside another row with the same PR and treatment
            // year. For example, 1.5–2.5 inside 1.0–3.0 is listed and the outer row is not; ranges
            // that share an endpoint are not caught.
            using (DataTable unusableTable = DAL.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, sqlSelect))
            {
                var grid = new GridFormInitializeEventHandler((e) =>
                {
                    var gridEvent = e.Grid;
                    gridEvent.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
                    gridEvent.ReadOnly = true;
                    e.Handled = true;
                });
                if (unusableTable.Rows.Count > 0)
                {
                    return SelectListForm.ShowEditableGrid(unusableTable, HostingForm, "NOT LOADING:  Unusable project data", "NOT LOADING:  These IRT project data are not usable because either the surface type is missing " + Environment.NewLine + "the work is undefined, location information is missing or the PRNo is not in this jurisdiction. " + Environment.NewLine + "Right click to copy, or press cancel to forget the whole thing.", grid);
                }
                else
                    return DialogResult.OK;
            }
        }

        /// <summary>
        /// Shows every row left in ROAD_IRTImport after the clean-up step as the last confirmation.
        /// OK starts the segment changes; any other result stops the import.
        /// </summary>
        private DialogResult DisplayLoadableIRTProjectData()
        {
            const string sqlSelect = @"SELECT * FROM ROAD_IRTImport";
            using (DataTable loadableTable = DAL.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, sqlSelect))
            {
                var grid = new GridFormInitializeEventHandler((e) =>
                {
                    var gridEvent = e.Grid;
                    gridEvent.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
                    gridEvent.ReadOnly = true;
                    e.Handled = true;
                });

                return SelectListForm.ShowEditableGrid(loadableTable, HostingForm, "LOADING:  IRT project data", "LOADING:  These are the IRT projects that are about to be loaded into your Roadsoft." + Environment.NewLine + "This the last chance to cancel this process. Right click to copy.", grid);
            }
        }

        /// <summary>
        /// Shows the rows that IRT_LoadDatabaseTable diverted; an empty table returns OK without a
        /// dialog.
        /// </summary>
        private DialogResult DisplayIRTProjectDataFromPreviousFramework(DataTable oldFWProjs)
        {
            var grid = new GridFormInitializeEventHandler((e) =>
            {
                var gridEvent = e.Grid;
                gridEvent.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
                gridEvent.ReadOnly = true;
                e.Handled = true;
            });

            if (oldFWProjs.Rows.Count > 0)
            {
                return SelectListForm.ShowEditableGrid(oldFWProjs, HostingForm, "NOT LOADING:  Framework Mismatch/Planned", "NOT LOADING:  These projects are from a different framework or are marked as planned.  They cannot be loaded and will be ignored.", grid);
            }
            else
                return System.Windows.Forms.DialogResult.OK;
        }

        /// <summary>
        /// Applies the staged projects to road segments in one transaction. It splits segments from
        /// ROAD_IRTPossible_Splits, then for each treatment year fills in surface sub type and
        /// lanes and adds ROAD_History rows for covered segments. After the commit it validates
        /// aliases, runs post-import processing, rebuilds the listed road shapes and database
        /// indexes, and requests a soft reload.
        /// </summary>
        private void IRT_SplitAndUpdateSegments(DALRINOR.Common.WinForms.ProgressHelper helper)
        {
            List<int> segmentsUpdated = null;
            List<int> segmentsSplit = new List<int>();

            using (System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection(CoreUtils.GlobalUserInfo.ConnectionInfo.ADONETConnectionString))
            {
                conn.Open();
                using (System.Data.SqlClient.SqlTransaction transaction = conn.BeginTransaction())
                {
                    try
                    {
                        helper.SetSubStatus("Splitting Segments", 65);
                        // Splitting runs before the updates, which only match segments lying
                        // wholly inside a project range. A project 1.0–3.0 on a PR covers a
                        // segment 1.0–2.0 but not one at 0.5–2.0.
                        TAMCIRTSplitSegments(transaction, segmentsSplit);

                        List<int> yearsInIRT = GetYearsImported();
                        var progress = 65;
                        foreach (var year in yearsInIRT)
                        {
                            progress++;
                            helper.SetSubStatus("Updating Segments for year: " + year.ToSafeString(), progress);
                            // Only a SurfaceSubType of 30 and a Lanes of 0 are replaced from the
                            // project; other values stay. Years run in ascending order, so once an
                            // earlier year writes a surface value other than 30 or a nonzero lane
                            // count, later years keep it.
                            string sqlUpdate = @"UPDATE ROAD_Segment
                                                    SET SurfaceSubType = CASE WHEN RS.SurfaceSubType <> 30 THEN RS.SurfaceSubType ELSE IRT.RS_SurfType END,
                                                        Lanes = CASE WHEN RS.Lanes <> 0 then RS.Lanes ELSE IRT.Lanes END
                                                  FROM ROAD_Segment RS
                                                 INNER JOIN ROAD_IRTImport IRT on IRT.PR=RS.PRNo
                                                   and IRT.Bmp<=RS.Bmp and IRT.Emp>=RS.Emp
                                                 where IRT.RS_TreatmentYear= " + year.ToSafeString();
                            segmentsSplit.AddRange(DAL.Inline.GetDataTable(transaction, sqlUpdate).AsEnumerable().Select(row => (int)row["ID"]).Distinct().ToList());
                            // Adds one ROAD_History row for each covered segment and each distinct
                            // set of project values in that year. Rating comes from the lookup's
                            // Reset column and is null when no treatment lookup row matches the
                            // activity. OUTPUT returns the segment IDs.
                            string sqlHistory = @"INSERT INTO ROAD_History (SegmentID,RSMDate,SurfaceSubType,Rating,Treatment,EditedBy,Purpose,IncludeInCurve,Memo,ProjectID)
                                                    OUTPUT inserted.SegmentID AS 'ID'
                                                SELECT DISTINCT seg.ID, irt.Treatment_Date, irt.RS_SurfType, zlk.Reset, irt.RS_ActivityID, 'RS IRT Projects', 0, 1, '', null
                                                FROM ROAD_Segment seg
                                                INNER JOIN  ROAD_IRTImport irt ON seg.PRNo=irt.PR AND seg.BMP>=irt.BMP AND seg.EMP<=irt.EMP
                                                LEFT JOIN ROAD_zlk_Treatment zlk ON zlk.ActivityID = irt.RS_ActivityID
                                                WHERE irt.RS_TreatmentYear = " + year.ToSafeString();
                            segmentsSplit.AddRange(DAL.Inline.GetDataTable(transaction, sqlHistory).AsEnumerable().Select(row => (int)row["ID"]).Distinct().ToList());
                        }
                        // The status never drops below 80 here; three years reach 68 and show 80.
                        helper.SetSubStatus("Splitting Segments", progress > 80 ? progress : 80);
                        // The shapes to rebuild are read inside the transaction, so the list
                        // reflects the splits and updates made above.
                        segmentsUpdated = SharedUtils.GetListOfSegmentShapesToRebuild(transaction);
                        // The commit comes before alias validation, post-import processing and
                        // shape rebuilding. None of those steps is given the transaction, so they
                        // need the changes already committed.
                        transaction.Commit();
                        ValidateDataUtils.ValidateDefaultAliases(ViewManager.HostingForm);
                        helper.SetSubStatus("Rebuilding BRATETOR. This may take while.", 65);
                        var post = new object[] { "LDC" };
                        ViewManager.ProcessPostImport(post);

                    }
                    catch (Exception exc)
                    {
                        try
                        {
                            transaction.Rollback();
                        }
                        catch (Exception rexc)
                        {
                            throw new TalvaDorModuleException("Exception occured(" + rexc.GetType().Name + ") trying to rollback transaction after failing to update split segments with IRT data " + rexc);
                        }
                        throw new TalvaDorModuleException("Exception occured while spliting segments on project data.", exc);
                    }
                }
                var rdShapeCreator = new RoadShapeCreator();
                // Progress above zero drives the main bar and a negative value hides it; zero
                // changes nothing.
                rdShapeCreator.ShapeCreatorStatusUpdated += delegate(object sender, ShapeCreatorEventArgs ea)
                {
                    if (ea.PctDone > 0) helper.SetMainStatus(ea.PctDone);
                    else if (ea.PctDone < 0) helper.HideMainProgress();
                };
                rdShapeCreator.CreateRoadShapes(CoreUtils.GlobalUserInfo.ConnectionInfo, segmentsUpdated);
                conn.Close();
                CommonDBUtils.RebuildDatabaseIndexes(CoreUtils.GlobalUserInfo.ConnectionInfo, ViewManager.HostingForm);

                ViewManager.RequestMainFormReload(RestartMode.Soft);
            }
        }

        /// <summary>
        /// Repeats split passes until AttemptSplits completes a pass without meeting the same PR
        /// twice. The possible-splits list is read again after each interrupted pass because the
        /// earlier split changed that PR's segments. The loop ends only when a fresh list holds no
        /// PR more than once, an empty list included.
        /// </summary>
        private void TAMCIRTSplitSegments(SqlTransaction transaction, List<int> segmentsSplit)
        {
            var poss = DAL.Inline.GetDataTable(transaction, "ROAD_IRTPossible_Splits", null);
            while (!AttemptSplits(transaction, poss, segmentsSplit))
            {
                poss.Clear();
                poss = DAL.Inline.GetDataTable(transaction, "ROAD_IRTPossible_Splits", null);
            }
        }

        /// <summary>
        /// Splits at most one segment per PR in a pass, at the row's MP. If PR 100 has splits at
        /// 1.2 and 3.4, the pass splits at 1.2 and returns false on reaching 3.4; rows after that
        /// one wait for the next pass. true means every row was split.
        /// </summary>
        private bool AttemptSplits(SqlTransaction transaction, DataTable datatable, List<int> segmentsSplit)
        {
            List<int> workedOnSegPRs = new List<int>();
            foreach (DataRow row in datatable.Rows)
            {
                if (!workedOnSegPRs.Contains(row.Field<int>("PRNo")))
                {
                    SharedUtils.SplitSegment(transaction, row.Field<int>("ID"), Convert.ToDouble(row.Field<decimal>("MP")), "IRT Split");
                    workedOnSegPRs.Add(row.Field<int>("PRNo"));

                }
                else
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Managed disposal runs once. It returns early when already disposed or when disposal is
        /// under way, which also covers a Dispose called again from inside OnDisposing.
        /// CompareExchange creates the lock object only if none exists, so racing callers share one
        /// lock. base.Dispose runs for both managed and unmanaged calls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (IsDisposed == true || IsDisposing == true) return;
                Interlocked.CompareExchange(ref _DisposeLock, new object(), null);
                lock (_DisposeLock)
                {
                    IsDisposing = true;
                    OnDisposing();
                    IsDisposing = false;
                }
            }
            base.Dispose(disposing);
        }
    }
}
