/*
 * Connects the sign module to the host application. It builds the module's menus according to the
 * user's permission, opens and tracks the module's forms, and runs the database and map work those
 * menus and forms request. Menu handlers and dock-window events lead into a few workers. Adding or
 * moving a support writes SIGN_Support rows inside a transaction and only then updates the map
 * shape, while validation, shape rebuilding and GPS relocation run behind progress forms. Each
 * tracked form is held in a field that its FormClosed handler clears, so the next request builds a
 * new one. Initialize must run first, because it sets up the custom-field contexts, data access
 * layer, report engine and file store that later calls use, and it queues a startup check for
 * supports without shapes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Common.WinForms;
using DALRINOR.Entity.Storage;
using DALRINOR.Entity.Storage.TSQL;
using DALRINOR.GPS;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;
using DALRINOR.Roadsoft.Shared.PCL.Enums;
using DALRINOR.WinForms.Controls;
using Microsoft.SqlServer.MessageBox;
using LorlaRel.RENNORIX;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Core.Filter;
using VELVATEC.Roadsoft.Core.Reports;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.FileStore;
using VELVATEC.Roadsoft.Shared.Linq;
using VELVATEC.Roadsoft.Shared.OM;
using VELVATEC.Roadsoft.Sign.PCL.OM;
using VELVATEC.Roadsoft.Sign.Properties;
using VELVATEC.Tatuk;
using View = VELVATEC.Roadsoft.Core.View;

namespace VELVATEC.Roadsoft.Sign
{
    /// <summary>
    /// Module manager for signs and supports. ViewManager, ModuleLayer and ReportEngine come from
    /// the base class; this class reads them, and Initialize assigns ReportEngine.
    /// </summary>
    public class SignModuleManager: ModuleManagerBase
    {
        private static class LegacyMenu
        {
            public const int PriorityWeights = 1;
        }

        /// <summary>
        /// The docked module window. It is null whenever the window is closed, and IsModuleOpen and
        /// several handlers test it before using it.
        /// </summary>
        private SignModuleDockParent _SignModuleDockParent;
        /// <summary>
        /// The non-modal library window that Show(object) opens for any argument that is not
        /// exactly a ModuleInfo. Only one is kept at a time, and its FormClosed handler clears this
        /// field.
        /// </summary>
        private SignLibraryForm _SignLibraryForm;
        private SignMultiEditForm _SignMultiEditForm;
        private SupportMultiEditForm _SupportMultiEditForm;
        /// <summary>
        /// Each defaults dialog is built once and reused until its FormClosed handler sets the
        /// field back to null.
        /// </summary>
        private SignDefaultsFormDockParent _SignDefaultsFormDockParent;
        private SupportDefaultsFormDockParent _SupportDefaultsFormDockParent;
        /// <summary>
        /// Store for attached files. It is assigned at the end of Initialize and read by the
        /// Attached Documents menu, so that menu depends on Initialize having run.
        /// </summary>
        private PhotoStoreManager _SignFileManager = null;
        /// <summary>
        /// Set by InitializeSettings. Initialize, the find form and both defaults dialogs read it,
        /// so it must be loaded before any of them runs.
        /// </summary>
        private SignModuleSettings _Settings;

        public override ILookupManager Lookups
        {
            get { return Sign.PCL.OM.Lookups.Instance(); }
        }
        protected override Form FindForm
        {
            get
            {
                // The find form is created lazily. The closed handler below nulls the field, so a
                // closed find form is never handed out again and the next access builds a new one.
                if(_FindForm == null)
                {
                    _FindForm = new FindSignForm((BuiltinMapLayer)base.ModuleLayer, _Settings.FindFeatureFormSettings);
                    // The lambda is stored in finddel so that it can later remove the same
                    // delegate instance it was added as.
                    finddel = (foo, ee) =>
                    {
                        _FindForm.FormClosed -= finddel;
                        _FindForm = null;
                    };
                    _FindForm.FormClosed += this.finddel;
                }

                return _FindForm;
            }
        }

        public override string Name { get { return "Sign Module"; } }
        public override string WorkOrderTableName { get { return "SIGN_WorkOrder"; } }
        public override string WorkOrderActivityTableName { get { return "zlkSIGN_WorkType"; } }
        public override string WorkOrderAssetTableName { get { return "SIGN_WOSuppSign"; } }
        public override string WorkOrderAssetColAssetIDName { get { return "SupportID"; } }
        public override string WorkOrderAssetColSubAssetIDName { get { return "SignID"; } }
        public override string WorkOrderAssetColActivityName { get { return "WorkType"; } }
        public PhotoStoreManager SignFileManager
        {
            get { return _SignFileManager; }
            private set
            {
                if(_SignFileManager != value)
                    _SignFileManager = value;
            }
        }

        public override bool SupportsDataInterface
        {
            get
            {
                return true;
            }
        }

        public override bool SupportsMultiEdit { get { return true; } }

        #region Menu Event Handlers

        /// <summary>
        /// finddel, signdefdel and supdel hold closed-handler lambdas so that each lambda can
        /// unsubscribe itself. A second, separately written lambda would be a different delegate
        /// and could not remove the first.
        /// </summary>
        private FormClosedEventHandler finddel;
        private FormClosedEventHandler signdefdel;
        private FormClosedEventHandler signdel;
        private FormClosedEventHandler supdel;
        private FormClosedEventHandler altsupdel;

        private void _AddSignModuleMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // A support can be added only while the Road or the Sign layer is the active
                // layer.
                if(
                    ViewManager.CurrentView.ActiveLayer.RSLayerType != RoadsoftLayerType.Road &&
                    ViewManager.CurrentView.ActiveLayer.RSLayerType != RoadsoftLayerType.Sign)
                {
                    MessageBox.Show(HostingForm, "To add a Sign, your Active Layer must be the Sign Layer.",
                        "Unable to add Sign", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else
                {
                    // SneakyLoadLayer is called first when ModuleLayer is null. The add flow later
                    // casts ModuleLayer to BuiltinMapLayer and makes it the active layer.
                    if(ModuleLayer == null)
                        SneakyLoadLayer();

                    // This handler and the module window's AddNewPointEvent both end in
                    // AddNewSupport; only the menu path checks the active layer.
                    AddNewSupport();
                }
            }
            catch(Exception exc)
            {
                exc.DisplayException(HostingForm);
            }
        }
        /// <summary>
        /// The form is non-modal and not kept in a field, so each click opens another window.
        /// </summary>
        private void _BlanketGroupManagerMenuItem_Click(object sender, EventArgs e)
        {
            var form = new BlanketGroupManagerForm(ViewManager);
            form.Show();
        }
        private void _ControlGroupManagerMenuItem_Click(object sender, EventArgs e)
        {
            var form = new ControlGroupManagerForm(ViewManager);
            form.Show();
        }
        private void ReportsMenu_Click(object sender, EventArgs e)
        {
            ShowReportsForm();
        }
        private void _ResetModuleDockPanelSettingsMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // The flag tells the base reset whether the module window is currently open.
                ResetDockWindowState(_SignModuleDockParent != null);
            }
            catch(Exception exc)
            {
                exc.DisplayException(HostingForm);
            }
        }
        private void _ResetModuleSettings_Click(object sender, EventArgs e)
        {
            try
            {
                // The base reset receives whether the module window is open, the current settings
                // object and the module type.
                ResetModuleSettings(_SignModuleDockParent != null, Settings, RoadsoftModuleType.Sign);
            }
            catch(Exception exc)
            {
                exc.DisplayException(HostingForm);
            }
        }
        /// <summary>
        /// After confirmation this always rebuilds every support shape, because Partial is false.
        /// </summary>
        private void _RebuildSignShapes_Click(object sender, EventArgs e)
        {
            if(MessageBox.Show(HostingForm, "Rebuild Sign Shapes?", "Rebuild Sign Shapes", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No)
                return;

            RebuildSignShapes(false);
        }
        private void _RelocateUnlocatedSignsMenu_Click(object sender, EventArgs e)
        {
            try
            {
                if(MessageBox.Show(HostingForm, "Relocate all GPS-ed signs?",
                    "Relocate Signs", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No)
                    return;

                // Only supports with bGPS=1 are read. The CAST columns are empty placeholders that
                // relocation fills in. Their order matches the #sign temp table in
                // RelocateUnlocatedSigns, because SqlBulkCopy without column mappings matches
                // columns by position, so reordering either side breaks the copy. RoadName comes
                // from a LEFT JOIN and is null for supports without an alias row.
                string sql = @"SELECT ID, user_x as Latitude, user_y as Longitude, CAST(0 AS int) as PRNo, CAST(0.00 as decimal(6,3)) AS MP,
   CAST(0.00 as decimal(6,3)) AS RefMiles, CAST('' AS varchar(40)) AS PtID, CAST(0 as int) AS FWSegID, pr.Name AS RoadName
FROM dbo.SIGN_Support s LEFT JOIN dbo.ROAD_AliasPR pr ON s.PRNo=pr.PRNo WHERE bGPS=1";
                DataTable table = DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, sql);
                // Returning on an empty table also guarantees that the row total used for the
                // progress percentage in RelocateUnlocatedSigns is above zero.
                if(table.Rows.Count == 0)
                {
                    MessageBox.Show(HostingForm, "No GPS-ed signs found", "Nothing to relocate",
                        MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return;
                }

                // Relocation writes PRNo, FWSegID and MP back into these rows, so every column is
                // made writable first.
                foreach(DataColumn col in table.Columns)
                    col.ReadOnly = false;

                RelocateUnlocatedSigns(table);
            }
            catch(Exception exc)
            {
                exc.DisplayException(HostingForm);
            }
        }
        private void _SignDataValidation_Click(object sender, EventArgs e)
        {
            // Validation itself runs asynchronously in DoDataValidation. This handler returns as
            // soon as the worker has been started.
            if(MessageBox.Show(HostingForm, "Validate Sign Data?", "Sign Data Validation",
                MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No)
            {
                return;
            }

            DoDataValidation();
        }
        private void _SignDefaultsMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // If the field is still set, the existing dialog instance is shown again instead
                // of a new one being built.
                if(_SignDefaultsFormDockParent == null)
                {
                    _SignDefaultsFormDockParent = new SignDefaultsFormDockParent(_Settings);
                    // On close, the open module window (if there is one) updates which sign fields
                    // it shows. The handler then detaches itself and clears the field, so the next
                    // click builds a fresh dialog.
                    signdefdel = (foo, ee) =>
                    {
                        if(_SignModuleDockParent != null)
                            _SignModuleDockParent.UpdateSignFormSignFieldsVisibility();

                        _SignDefaultsFormDockParent.FormClosed -= signdefdel;
                        _SignDefaultsFormDockParent = null;
                    };
                    _SignDefaultsFormDockParent.FormClosed += signdefdel;
                }

                // The dialog is modal, so the closed handler has already run by the time
                // ShowDialog returns.
                _SignDefaultsFormDockParent.ShowDialog(HostingForm);
            }
            catch(Exception exc)
            {
                exc.DisplayException(HostingForm);
            }
        }
        private void _SignImporterMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // The importer is modal and is disposed when the using block ends.
                using(SignImageImporterForm form = new SignImageImporterForm(true))
                    form.ShowDialog(HostingForm);
            }
            catch(Exception exc)
            {
                exc.DisplayException(HostingForm);
            }
        }
        private void _SignLibraryMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // A plain object takes the library branch of Show(object), because only an exact
                // ModuleInfo opens the module window.
                Show(new object());
            }
            catch(Exception exc)
            {
                exc.DisplayException(HostingForm);
            }
        }
        private void _SignLibraryForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Clearing the field makes the next library request build a new window instead of
            // reusing this closed one.
            _SignLibraryForm.FormClosed -= this._SignLibraryForm_FormClosed;
            _SignLibraryForm = null;
        }
        /// <summary>
        /// Raised by the module window. It starts the same add flow as the Add Sign menu, but
        /// without the active-layer check.
        /// </summary>
        private void _SignModuleDockParent_AddNewPointEvent(PointEventArgs e)
        {
            try
            {
                AddNewSupport();
            }
            catch(Exception exc)
            {
                exc.DisplayException(HostingForm);
            }
        }
        private void _SignModuleDockParent_EditPointEvent(PointEventArgs e)
        {
            try
            {
                // Moves the support whose ID the event carries. Any error is shown inside
                // EditSupportLocation, so this catch sees only errors raised outside it.
                EditSupportLocation(e.ID);
            }
            catch(Exception exc)
            {
                exc.DisplayException(HostingForm);
            }
        }
        /// <summary>
        /// Removes every subscription made in Show(object), so the closed window no longer calls
        /// back into this manager. It then clears the field, which makes IsModuleOpen return false.
        /// </summary>
        private void _SignModuleDockParent_FormClosed(object sender, FormClosedEventArgs e)
        {
            _SignModuleDockParent.FormClosed -= this._SignModuleDockParent_FormClosed;
            _SignModuleDockParent.AddNewPointEvent -= this._SignModuleDockParent_AddNewPointEvent;
            _SignModuleDockParent.EditPointEvent -= this._SignModuleDockParent_EditPointEvent;
            _SignModuleDockParent.PrintSignRequested -= this._SignModuleDockParent_PrintSignRequested;
            _SignModuleDockParent.PrintSupportRequested -= this._SignModuleDockParent_PrintSupportRequested;
            _SignModuleDockParent.PrintWorkOrderRequested -= this._SignModuleDockParent_PrintWorkOrderRequested;
            _SignModuleDockParent = null;
        }
        private void _SignModuleDockParent_FormClosing(object sender, FormClosingEventArgs e)
        {
            _SignModuleDockParent.FormClosing -= this._SignModuleDockParent_FormClosing;
        }
        /// <summary>
        /// Report data is generated by the lambda inside the long-process form while that form is
        /// shown modally. hasData is captured by the lambda and read after the dialog closes.
        /// ReportEngine is cast to SignReportEngine, the type Initialize assigns.
        /// </summary>
        private void _SignModuleDockParent_PrintSignRequested(int signID)
        {
            bool hasData = false;
            using(LongProcessRunnerForm form = new LongProcessRunnerForm(() =>
            {
                hasData = ((SignReportEngine)ReportEngine).GeneratePrintSignData(signID);
            }, "Generating report data..."))
            {
                HostingForm.Cursor = Cursors.WaitCursor;
                form.ShowDialog(HostingForm);
                HostingForm.Cursor = Cursors.Default;
            }
            // Report options are set and the viewer is opened only when data was found; otherwise
            // an error box is shown.
            if(hasData)
            {
                // Options are replaced on the shared ReportEngine before the viewer is built,
                // because the viewer is given that same engine.
                ReportEngine.Options = new ReportEngineOptions { ReportID = "PrintSign", IncludeCoverSheet = true };
                using(ReportEngineReportViewerForm form = new ReportEngineReportViewerForm(ReportEngine))
                    form.ShowDialog(HostingForm);
            }
            else
                MessageBox.Show(HostingForm, "No data found for the selected sign.", "Print Sign", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        /// <summary>
        /// Same pattern as printing a sign. Both IDs go to GeneratePrintSupportData, and the
        /// PrintSupport report ID is used.
        /// </summary>
        private void _SignModuleDockParent_PrintSupportRequested(int supportID, int SignID)
        {
            bool hasData = false;
            using(LongProcessRunnerForm form = new LongProcessRunnerForm(() =>
            {
                hasData = ((SignReportEngine)ReportEngine).GeneratePrintSupportData(supportID, SignID);
            }, "Generating report data..."))
            {
                HostingForm.Cursor = Cursors.WaitCursor;
                form.ShowDialog(HostingForm);
                HostingForm.Cursor = Cursors.Default;
            }
            if(hasData)
            {
                ReportEngine.Options = new ReportEngineOptions { ReportID = "PrintSupport", IncludeCoverSheet = true };
                using(ReportEngineReportViewerForm form = new ReportEngineReportViewerForm(ReportEngine))
                    form.ShowDialog(HostingForm);
            }
            else
                MessageBox.Show(HostingForm, "No data found for the selected support.", "Print Support", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        /// <summary>
        /// Same pattern again for a sign work order, using the SignWorkOrder report ID.
        /// </summary>
        private void _SignModuleDockParent_PrintWorkOrderRequested(int workOrderID)
        {
            bool hasData = false;
            using(LongProcessRunnerForm form = new LongProcessRunnerForm(() =>
            {
                hasData = ((SignReportEngine)ReportEngine).GenerateWorkOrderData(workOrderID);
            }, "Generating report data..."))
            {
                HostingForm.Cursor = Cursors.WaitCursor;
                form.ShowDialog(HostingForm);
                HostingForm.Cursor = Cursors.Default;
            }
            if(hasData)
            {
                ReportEngine.Options = new ReportEngineOptions { ReportID = "SignWorkOrder", IncludeCoverSheet = true };
                using(ReportEngineReportViewerForm form = new ReportEngineReportViewerForm(ReportEngine))
                    form.ShowDialog(HostingForm);
            }
            else
                MessageBox.Show(HostingForm, "No data found for the selected sign work order.",
                    "Print Sign Work Order", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        private void _SignMultiEditMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // MultiEdit does its own guarding and error display, so this catch sees only
                // errors raised outside it.
                MultiEdit();
            }
            catch(Exception exc)
            {
                exc.DisplayException(HostingForm);
            }
        }
        private void _SignWeightsMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                using(SignWeightsForm form = new SignWeightsForm())
                    form.ShowDialog(HostingForm);
            }
            catch(Exception exc)
            {
                exc.DisplayException(HostingForm);
            }
        }
        private void _SupportDefaultsMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Uses the same reuse-until-closed pattern as the sign defaults dialog. On close,
                // the open module window updates which support fields it shows.
                if(_SupportDefaultsFormDockParent == null)
                {
                    _SupportDefaultsFormDockParent = new SupportDefaultsFormDockParent(_Settings);
                    supdel = (foo, ee) =>
                    {
                        if(_SignModuleDockParent != null)
                            _SignModuleDockParent.UpdateSignFormSupportFieldsVisibility();

                        _SupportDefaultsFormDockParent.FormClosed -= supdel;
                        _SupportDefaultsFormDockParent = null;
                    };
                    _SupportDefaultsFormDockParent.FormClosed += supdel;
                }

                _SupportDefaultsFormDockParent.ShowDialog(HostingForm);
            }
            catch(Exception exc)
            {
                exc.DisplayException(HostingForm);
            }
        }
        private void _SupportMultiEditMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                SupportMultiEdit();
            }
            catch(Exception exc)
            {
                exc.DisplayException(HostingForm);
            }
        }
        private void _ValidateRetroMeasurements_Click(object sender, EventArgs e)
        {
            if(MessageBox.Show(HostingForm, "Run all sign retro measurements through the validation routine?",
                "Validate Sign Retro Measurements", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No)
            {
                return;
            }
            // Validation runs on the UI thread with true. Show(object) calls the same routine with
            // false when a ModuleInfo carries ValidateMeasurements. The success box is shown once
            // the call returns.
            RetroUtils.ValidateRetroMeasurements(true);
            MessageBox.Show(HostingForm, "Sign Retro Data Measurements were successfully validated.",
                "Validate Sign Retro Measurements", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        private void docsMenu_Click(object sender, EventArgs e)
        {
            try
            {
                // Files are grouped by FSID and the first of each group is kept, so an entry
                // listed several times appears once. For example, FSIDs 5, 5 and 7 give two files.
                // This relies on _SignFileManager, which Initialize sets.
                List<IFileStoreFile> files = _SignFileManager.GetFiles(RoadsoftModuleType.Sign)
                    .GroupBy(q => q.FSID).Select(ret => ret.First()).ToList();
                using(DocAssetInfoForm form =
                    new DocAssetInfoForm(files, _SignFileManager, ViewManager, RoadsoftModuleType.Sign, RoadsoftLayerType.Sign))
                {
                    form.ShowDialog(HostingForm);
                }
            }
            catch(Exception exc)
            {
                exc.DisplayException(HostingForm);
            }
        }
        #endregion

        /// <summary>
        /// Lets the user place a point on the Sign layer through MapPointEdit, stores a new support
        /// and sign for it, then opens the module window on the new support. Errors, including a
        /// SignOMException from the store step, are shown by the outer catch.
        /// </summary>
        private void AddNewSupport()
        {
            bool good;
            string mutcdCode;
            int newID;
            ReferencedPoint newReferenceData;
            LorlaRel.RENNORIX.DRAROVEL_Shape newShape;

            try
            {
                newReferenceData = null;
                newShape = null;
                newID = 0;
                mutcdCode = "";
                good = false;
                // onFinish is handed to AddPoint for when a drag-drop or edit completes. It writes
                // into the same captured locals as the direct call below.
                Action<MapPointEditData> onFinish = ((editData) =>
                {
                    //- drag drop or edit has finished - add the new support
                    AddMapPointEditData(editData, out good, out mutcdCode, out newID,
                        out newReferenceData, out newShape);
                });

                // A null result means the add was cancelled, and nothing is stored.
                MapPointEditData result = MapPointEdit.AddPoint(ViewManager, RoadsoftLayerType.Sign, onFinish);

                if(result == null)
                    return;

                AddMapPointEditData(result, out good, out mutcdCode, out newID,
                        out newReferenceData, out newShape);
                // good is true only after the insert transaction committed and the shape was
                // written. If AddMapPointEditData throws, this block is skipped and the outer
                // catch shows the error.
                if(good)
                {
                    try
                    {
                        //protect
                        ViewManager.CurrentView.ActiveLayer = ModuleLayer;
                        //- now load the information form
                        ModuleInfo info = new ModuleInfo(newID, newReferenceData.PR.PRNo);
                        Show(info);
                    }
                    catch(Exception exc)
                    {
                        //- add/edit has been completed - we don't want the new item to "disappear"
                        good = false;
                        throw new SignOMException("Error saving new Support. Support not saved.", exc);
                    }
                }
            }
            catch(Exception exc)
            {
                exc.DisplayException(HostingForm);
            }
        }
        /// <summary>
        /// Collects sign details for a placed point, inserts the support and its first sign in one
        /// transaction, and then adds the map shape. On return: good is true only after a commit;
        /// mutcdCode is the chosen code or Undefined; newID is the new support ID; newReferenceData
        /// and newShape come from the edit data, with the shape copied.
        /// </summary>
        private void AddMapPointEditData(MapPointEditData data, out bool good, out string mutcdCode, out int newID,
            out ReferencedPoint newReferenceData, out DRAROVEL_Shape newShape)
        {
            //- set return variables to default
            good = false;
            mutcdCode = "";

            //- get data
            double inputLongitude = 0;
            // Both coordinates stay 0 unless the point was GPS-located, and those zeros are what
            // the insert stores.
            double inputLatitude = 0;

            //- instantiate data
            newReferenceData = data.LinearReferenceData;
            newShape = data.NewShape.CreateCopy();
            bool IsGPS = data.IsGPSLocated;
            if(IsGPS)
            {
                inputLongitude = data.GPSLongitude;
                inputLatitude = data.GPSLatitude;
            }

            SignType type = SignType.RedSquare;
            // If the library dialog is cancelled, type stays RedSquare and DoApplyDefault stays
            // false, so SIGN_UpdateSignToDefaults is not called.
            bool DoApplyDefault = false;
            //- now load the edit form to get sign data
            using(SignLibraryForm form = new SignLibraryForm(CoreUtils.GlobalUserInfo[RoadsoftModuleType.Sign], true))
            {
                if(form.ShowDialog() == DialogResult.OK)
                {
                    mutcdCode = form.MUTCD_Selected;
                    type = form.SignType_Selected;
                    DoApplyDefault = true;
                }
            }
            // An empty code, from a cancelled dialog or an empty selection, is stored as
            // Undefined, so the new sign never has an empty MUTCD value.
            if(mutcdCode == string.Empty)
                mutcdCode = "Undefined";

            newID = 0;
            // The connection comes from the object-model DAL's provider, which Initialize
            // replaces. This method therefore needs Initialize to have run.
            using(DbConnection conn = Sign.PCL.OM.DAL.OMDAL.ConnectionProvider.CreateConnection(true))
            {
                conn.Open();
                using(DbTransaction trans = conn.BeginTransaction())
                {
                    try
                    {
                        //- first, save the information
                        List<IDbDataParameter> parms = new List<IDbDataParameter>();

                        // SIGN_InsertSupport returns the new support ID through this output
                        // parameter, which is read after the call.
                        SqlParameter param = new SqlParameter("@ID", SqlDbType.Int);
                        param.Direction = ParameterDirection.Output;
                        parms.Add(param);
                        DALUtils.Procs.ExecuteNonQueryWithOutput(trans, "SIGN_InsertSupport", parms, new object[]
                        {
                            "@PRNo", newReferenceData.PR.PRNo,
                            "@PtID", newReferenceData.PtID,
                            "@FWSegID", newReferenceData.FWSegID,
                            "@MP", newReferenceData.Milepoint,
                            "@RefMiles", newReferenceData.ReferenceMiles,
                            "@RSside", newReferenceData.Side,
                            "@IsGPS", IsGPS,
                            "@LatitudeY", inputLongitude,
                            "@LongitudeX", inputLatitude,
                        });

                        newID = (int)param.Value;

                        // When defaults apply, the Sign_Defaults trigger is disabled inside this
                        // transaction for the sign insert, then re-enabled after
                        // SIGN_UpdateSignToDefaults. When defaults do not apply, the trigger stays
                        // enabled throughout.
                        if(DoApplyDefault)
                            DALUtils.Inline.ExecuteNonQuery(trans, "ALTER TABLE dbo.SIGN DISABLE TRIGGER Sign_Defaults ", null);

                        List<IDbDataParameter> signparms = new List<IDbDataParameter>();

                        SqlParameter signparam = new SqlParameter("@ID", SqlDbType.Int);
                        signparam.Direction = ParameterDirection.Output;
                        signparms.Add(signparam);
                        // The new sign is linked to the support through @SupportID and gets its
                        // own ID through the output parameter.
                        DALUtils.Procs.ExecuteNonQueryWithOutput(trans, "SIGN_InsertSign", signparms, new object[]
                        {
                            "@SupportID", newID,
                            "@MUTCD", mutcdCode
                        });

                        // The new sign's ID is needed only when the defaults procedure is called.
                        int newSignID = (int)signparam.Value;

                        if(DoApplyDefault)
                        {
                            DALUtils.Procs.ExecuteNonQuery(trans, "SIGN_UpdateSignToDefaults", new object[]
                            {
                                "@ID", newSignID,
                                "@SupportID", newID,
                                "@MUTCD", mutcdCode,
                                "@SignType", type
                            });

                            DALUtils.Inline.ExecuteNonQuery(trans, "ALTER TABLE dbo.SIGN ENABLE TRIGGER Sign_Defaults ", null);
                        }

                        // Reaching this line means every statement succeeded. The finally block
                        // commits only in that case.
                        good = true;
                    }
                    catch(Exception exc)
                    {
                        // Rolling back undoes the support insert, the sign insert and any trigger
                        // change together, so a failure here leaves none of them behind.
                        trans.Rollback();
                        throw new SignOMException("Error saving new Support. Support not saved.", exc);
                    }
                    finally
                    {
                        // finally also runs after the catch rethrows, but good is still false
                        // then, so a rolled-back transaction is never committed.
                        if(good)
                            trans.Commit();
                    }
                    conn.Close();
                }
            }

            //- now save shape
            if(good)
                ((BuiltinMapLayer)ModuleLayer).AddOrEditShape(newShape, newID, mutcdCode);
        }
        /// <summary>
        /// Startup check that offers a partial shape rebuild when any support has no feature row.
        /// It waits two seconds first, and it does nothing when ViewManager is missing or a
        /// migration is pending.
        /// </summary>
        private void CheckValidSignShapes()
        {
            Thread.Sleep(TimeSpan.FromSeconds(2.00));

            if(ViewManager == null || ViewManager.MigrationRequired == true)
                return;

            int numInvalid = 0;

            // Returns 1 if at least one SIGN_Support row has no matching ID in
            // RSUser.TTK_Sign_FEA, otherwise 0. The NOLOCK hints read without waiting on locks
            // held by other sessions.
            string sql = @"IF EXISTS (SELECT 1 FROM dbo.SIGN_Support s WITH (NOLOCK)
	                                 LEFT JOIN RSUser.TTK_Sign_FEA fea WITH (NOLOCK) ON s.ID = fea.ID
                                   WHERE fea.ID Is Null)
                              SELECT 1 
                           ELSE 
                              SELECT 0";

            // numInvalid stays 0 when the scalar does not parse as an integer, and that case is
            // treated as nothing to rebuild.
            Int32.TryParse(DALUtils.Inline.GetScalar(CoreUtils.GlobalUserInfo.ConnectionInfo, sql).ToSafeString(), out numInvalid);

            if(numInvalid == 0)
                return;

            ExceptionMessageBox dlg = new ExceptionMessageBox(
                "One or more Sign shapes were found to be invalid. Shapes will be rebuilt." + Environment.NewLine + Environment.NewLine +
                "If this process continues to happen every time Roadsoft is started, please contact Roadsoft Technical Support for further assistance.",
                "Invalid Sign Shapes");
            // The custom buttons are Rebuild Sign Shapes as Button1 (also the default) and Skip as
            // Button2. Only Button1 triggers the partial rebuild.
            dlg.Buttons = ExceptionMessageBoxButtons.Custom;
            dlg.SetButtonText("Rebuild Sign Shapes", "Skip");
            dlg.ShowCheckBox = false;
            dlg.ShowToolBar = false;
            dlg.Symbol = ExceptionMessageBoxSymbol.Warning;
            dlg.DefaultButton = ExceptionMessageBoxDefaultButton.Button1;
            dlg.Show(HostingForm);

            if(dlg.CustomDialogResult == ExceptionMessageBoxDialogResult.Button1)
            {
                RebuildSignShapes(true);
            }
        }
        /// <summary>
        /// Closes the module window and the library window if they are open. Both fields are also
        /// cleared here, besides the clearing done in their FormClosed handlers.
        /// </summary>
        public override void Close()
        {
            if(_SignModuleDockParent != null)
                _SignModuleDockParent.Close();
            _SignModuleDockParent = null;

            if(_SignLibraryForm != null)
                _SignLibraryForm.Close();
            _SignLibraryForm = null;
        }
        /// <summary>
        /// Repairs sign data away from the UI thread. It fixes point-to-intersection references on
        /// SIGN_Support, removes orphaned Sign shapes, and recreates shapes for framework segments
        /// whose support shapes are missing or duplicated. The hosting form is disabled while the
        /// worker runs and is re-enabled on the UI thread in the completion callback.
        /// </summary>
        private void DoDataValidation()
        {
            ProgressHelper helper = new ProgressHelper("Performing Sign Data Validation...", HostingForm.Top, HostingForm);
            bool success = true;
            bool refresh = false;

            try
            {
                //-- fire it off on thread
                MethodInvoker mi = delegate
                {
                    helper.SetMainStatus("Fixing Bad Point to Intersection References...");
                    CoreDBUtils.FixBadPointToIntersectionReferences("SIGN_Support");

                    helper.SetMainStatus("Removing Orphaned Shapes...");
                    // The procedure is given the table name SIGN_Support and the shape name Sign.
                    DALUtils.Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "UTIL_RemoveOrphanedShapes",
                        "@TableName", "SIGN_Support", "@ShapeName", "Sign");

                    helper.SetMainStatus("Checking for missing/duplicate Sign Shapes...");
                    // Both lists hold framework segment IDs.
                    List<int> missingFWSegIDs = SupportDAL.GetFWSegsForMissingSupportShapes();
                    List<int> dupFWSegIDs = SupportDAL.GetFWSegsForDuplicateSupportShapes();

                    //- if there are duplicates, add to the list of shaped to re-create
                    if(dupFWSegIDs.Count > 0)
                    {
                        // Duplicates are merged into the missing list without repeats. For
                        // example, missing {4, 7} and duplicates {7, 9} give {4, 7, 9}, and each
                        // segment is rebuilt once.
                        foreach(int id in dupFWSegIDs)
                        {
                            if(!missingFWSegIDs.Contains(id))
                                missingFWSegIDs.Add(id);
                        }
                    }

                    if(missingFWSegIDs.Count > 0)
                    {
                        //- fire the background work off to create the shapes
                        helper.SetMainStatus("Recreating missing/duplicate Sign Shapes...");
                        // refresh is set only when shapes were recreated, and only then is the
                        // layer reloaded on the UI thread.
                        ShapeCreator.CreateSupportShapes_NoStatus(missingFWSegIDs);
                        success = true;
                        refresh = true;
                    }

                };
                // Runs when the worker ends. EndInvoke rethrows any worker exception; it is kept
                // and shown later on the UI thread.
                AsyncCallback ac = delegate(IAsyncResult ar)
                {
                    Exception workerExc = null;
                    try
                    {
                        mi.EndInvoke(ar);
                    }
                    catch(Exception exc)
                    {
                        success = false;
                        workerExc = exc;
                    }
                    //- enable form again
                    HostingForm.DoOnUIThread_BeginInvoke(delegate
                    {
                        //- clean up
                        HostingForm.Enabled = true;
                        // The progress helper is disposed on the UI thread before any error or
                        // success message is shown.
                        helper.Dispose();
                        if(workerExc != null)
                            workerExc.DisplayException(HostingForm);

                        // Success is cleared when the worker threw, so this message shows only
                        // after the worker completed.
                        if(success)
                        {
                            if(refresh)
                            {
                                //- re-select data in layer - ensures that related abilities function correctly
                                BuiltinMapLayer layer = null;
                                // Inside the HushHelper scope the Sign layer is loaded if the view
                                // lacks it, its saved filter is reapplied when FilterID is above
                                // 0, and it is made visible. Update runs after the scope ends.
                                using(new HushHelper(VELVATEC.Tatuk.MapLayer.UpdateHushSync))
                                {
                                    if(!ViewManager.CurrentView.IsLayerLoaded(RoadsoftLayerType.Sign))
                                    {
                                        View currentView = ViewManager.CurrentView;
                                        layer = View.LoadBuiltInLayer(ref currentView, RoadsoftLayerType.Sign);
                                    }
                                    else
                                        layer = (BuiltinMapLayer)ViewManager.CurrentView.MapLayers[RoadsoftLayerType.Sign];

                                    if(layer.FilterID > 0)
                                        layer.ApplyFilter();
                                    layer.Visible = true;
                                }
                               
                                layer.Update();
                            }
                            MessageBox.Show(HostingForm, "Sign Data was successfully validated.", 
                                "Validate Sign Data", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                    });
                };
                HostingForm.Enabled = false;
                // BeginInvoke on the delegate runs the worker asynchronously and calls ac when it
                // finishes. HostingForm is disabled just before, so the user cannot start other
                // work while it runs.
                mi.BeginInvoke(ac, null);
            }
            catch(Exception exc)
            {
                // Reached only if starting the worker fails. The form is re-enabled and the helper
                // disposed here, because the callback will not run.
                success = false;
                HostingForm.Enabled = true;
                helper.Dispose();
                exc.DisplayException(HostingForm);
            }
        }
        /// <summary>
        /// Lets the user move an existing support on the map, writes the new location to
        /// SIGN_Support in a transaction, then redraws the shape and switches the module window to
        /// the moved support. All errors end in the outer catch and are displayed.
        /// </summary>
        private void EditSupportLocation(int supportID)
        {
            try
            {
                SupportDetails support = new SupportDetails(supportID);
                // The current location is the starting point for EditPoint. FrameworkSegmentID is
                // given for both segment arguments.
                ReferencedPoint oldReferenceData = new ReferencedPoint(support.UID, support.PR, support.RSside,
                     support.PtID, support.ReferenceMiles, support.Milepoint, support.FrameworkSegmentID, support.FrameworkSegmentID,
                     0, 0);

                ReferencedPoint newReferenceData = null;
                DRAROVEL_Shape newShape = null;
                double newLongitude = 0;
                double newLatitude = 0;
                bool newIsGPS = false;

                // The support's stored GPS flag and coordinates are passed through, so EditPoint
                // starts from the same mode the support was saved in.
                MapPointEditData result = MapPointEdit.EditPoint(ViewManager, oldReferenceData, support.GPS,
                    support.Longitude, support.Latitude, RoadsoftLayerType.Sign);

                //- was it completed?
                if(result == null)
                    return;

                newReferenceData = result.LinearReferenceData;
                newShape = result.NewShape.CreateCopy();
                newIsGPS = result.IsGPSLocated;
                if(newIsGPS)
                {
                    newLongitude = result.GPSLongitude;
                    newLatitude = result.GPSLatitude;
                }

                bool good = false;
                //- release and update record/shape - must be in a using block to ensure a proper discard/release of file - !IIS hates locked files!
                using(DbConnection conn = Sign.PCL.OM.DAL.OMDAL.ConnectionProvider.CreateConnection(true))
                {
                    conn.Open();
                    using(DbTransaction trans = conn.BeginTransaction())
                    {
                        try
                        {
                            // One UPDATE rewrites the support's linear reference, side, GPS flag
                            // and coordinates. The coordinates are 0 when the new location is not
                            // GPS-based.
                            DALUtils.Inline.ExecuteNonQuery(trans, @"UPDATE SIGN_Support 
                          SET PRNo=@PRNO, 
                              PtID=@PtID, 
                              FWSegID=@FWSegID, 
                              MP=@MP, 
                              RefMiles=@RefMiles, 
                              RSside=@RSside, 
                              user_X=@Latitude,
                              user_Y=@Longitude,
                              bGPS=@IsGPS
                          WHERE ID=@ID", "@ID", supportID,
                                "@PRNo", newReferenceData.PR.PRNo,
                                "@PtID", newReferenceData.PtID,
                                "@FWSegID", newReferenceData.FWSegID,
                                "@MP", newReferenceData.Milepoint,
                                "@RefMiles", newReferenceData.ReferenceMiles,
                                "@RSside", newReferenceData.Side,
                                "@IsGPS", newIsGPS,
                                "@Longitude", newLongitude, //must be longitude POINT X
                                "@Latitude", newLatitude); //must be latitude POINT Y
                            good = true;
                        }
                        catch(Exception exc)
                        {
                            trans.Rollback();
                            throw new SignOMException("Error adjusting Support. Support adjust not saved.", exc);
                        }
                        finally
                        {
                            // Commits only after the update succeeded; on the rethrow path good is
                            // still false.
                            if(good)
                                trans.Commit();
                        }
                        conn.Close();
                    }
                }

                //- now save shape
                if(good)
                {
                    try
                    {
                        // The shape gets the support's MUTCD codes joined with " / ". For example,
                        // signs X1 and Y2 give "X1 / Y2", and a support with no signs gives an
                        // empty string.
                        string mutcd = string.Join(" / ", support.Signs.Select(s => s.MUTCDCode));
                        LorlaRel.RENNORIX.DRAROVEL_Shape oldShape = ModuleLayer.GetShape(support.UID);
                        ((BuiltinMapLayer)ModuleLayer).AddOrEditShape(newShape, supportID, support.UID, mutcd);
                        ModuleInfo moduleInfo = new ModuleInfo(supportID, newReferenceData.PR.PRNo);
                        // This method runs from the module window's EditPointEvent, so
                        // _SignModuleDockParent is open when it is reached that way.
                        _SignModuleDockParent.SetCurrentModuleInfo(moduleInfo);
                    }
                    catch(Exception exc)
                    {
                        // The database change is already committed at this point. The exception
                        // goes to the outer catch, which displays it.
                        good = false;
                        throw new SignOMException("Error adjusting Support. Support adjust not saved.", exc);
                    }
                }
            }
            catch(Exception exc)
            {
                exc.DisplayException(HostingForm);
            }
        }
        /// <summary>
        /// Builds the module's menu items, keyed by where the host places them. Editor permission
        /// enables the editing items, any permission other than None enables the library and
        /// reports, and the data interface, dashboard and documents items are always enabled. Each
        /// MenuType key is added only once, because Dictionary.Add throws on a repeated key.
        /// </summary>
        protected override Dictionary<MenuType, List<ToolStripItem>> GenerateMenus()
        {
            Dictionary<MenuType, List<ToolStripItem>> menus = new Dictionary<MenuType, List<ToolStripItem>>();
            // The enum values are compared as ints; the result is true for every permission except
            // None.
            bool viewMDUtils = (int)CoreUtils.GlobalUserInfo[RoadsoftModuleType.Sign] != (int)ModulePermissions.None;
            bool isEditor = CoreUtils.GlobalUserInfo[RoadsoftModuleType.Sign] == ModulePermissions.Editor;

            //-- menus
            List<ToolStripItem> toolMenus = new List<ToolStripItem>();

            ClonableToolStripMenuItem addSign = new ClonableToolStripMenuItem(
                "Add Sign", Resources.sign_module, _AddSignModuleMenuItem_Click) { Enabled = isEditor };

            toolMenus.Add(addSign);

            menus.Add(MenuType.MainTool, toolMenus);

            List<ToolStripItem> dbRibbonMenus = new List<ToolStripItem>();

            // The app bar gets a clone rather than the same item, because a WinForms ToolStripItem
            // can belong to only one owner at a time.
            ClonableToolStripMenuItem addSignDB = addSign.Clone();

            dbRibbonMenus.Add(addSignDB);

            menus.Add(MenuType.DBAppBar, dbRibbonMenus);

            //--- data menu
            ClonableToolStripMenuItem dataMenu = new ClonableToolStripMenuItem("Open Sign Data Interface...", CoreResources.DataInterfaceImage,
                (s, e) =>
                {
                    ShowDataInterface();
                });

            ClonableToolStripMenuItem signLibrary = new ClonableToolStripMenuItem(
                "Sign Library...", Resources.library_16x16, _SignLibraryMenuItem_Click) { Enabled = viewMDUtils };

            ClonableToolStripMenuItem signImporter = new ClonableToolStripMenuItem(
                "Import Sign Imagery...", Resources.database_save, _SignImporterMenuItem_Click) { Enabled = isEditor };

            ClonableToolStripMenuItem signMultiEdit = new ClonableToolStripMenuItem(
                "Sign Multi-edit Form...", Resources.sign_multiedit, _SignMultiEditMenuItem_Click) { Enabled = isEditor };

            ClonableToolStripMenuItem signCFMultiEdit = new ClonableToolStripMenuItem(
                "Sign Custom Fields Multi-edit...", Resources.sign_custom_multiedit, (s, e) =>
                {
                    ShowSignCustomFieldsMultiEdit();
                }) { Enabled = isEditor };

            ClonableToolStripMenuItem supportMultiEidt = new ClonableToolStripMenuItem(
                "Support Multi-edit Form...", Resources.support_multiedit, _SupportMultiEditMenuItem_Click) { Enabled = isEditor };

            ClonableToolStripMenuItem supportCFMultiEdit = new ClonableToolStripMenuItem(
                "Support Custom Fields Multi-edit...", Resources.support_custom_multiedit, (s,e) =>
                {
                    ShowSupportCustomFieldsMultiEdit();
                }) { Enabled = isEditor };

            ClonableToolStripMenuItem signDefaults = new ClonableToolStripMenuItem(
                "Sign Defaults...", Resources.page_edit.ToBitmap(), _SignDefaultsMenuItem_Click) { Enabled = isEditor };

            ClonableToolStripMenuItem supportDefaults = new ClonableToolStripMenuItem(
                "Support Defaults...", Resources.brick_edit.ToBitmap(), _SupportDefaultsMenuItem_Click) { Enabled = isEditor };

            ClonableToolStripMenuItem dashboard = new ClonableToolStripMenuItem(
                "Sign Data Dashboard Form...", CoreResources.DashboardImage, (s,e) =>
                {
                    ShowDashboardForm();
                });

            ClonableToolStripMenuItem signDoc = new ClonableToolStripMenuItem(
                "Attached Documents", CoreResources.DocumentsImage, docsMenu_Click);

            var dockSettingsMenu = new ClonableToolStripMenuItem("Reset Sign Module Dock Window Layout...",
                VELVATEC.Roadsoft.Shared.Properties.Resources.arrow_refresh, _ResetModuleDockPanelSettingsMenuItem_Click);

            var moduleSettingsMenu = new ClonableToolStripMenuItem("Reset Sign Module Settings...",
                VELVATEC.Roadsoft.Shared.Properties.Resources.arrow_refresh, _ResetModuleSettings_Click);

            ClonableToolStripMenuItem signDataValidation = new ClonableToolStripMenuItem(
                "Sign Data Validation...", Resources.wrench.ToBitmap(), _SignDataValidation_Click) { Enabled = isEditor };

            ClonableToolStripMenuItem relocateSigns = new ClonableToolStripMenuItem(
                "Relocate GPS-ed signs", Resources.wrench.ToBitmap(), _RelocateUnlocatedSignsMenu_Click) { Enabled = isEditor };

            ClonableToolStripMenuItem rebuildSigns = new ClonableToolStripMenuItem(
                "Rebuild Sign Shapes", Resources.wrench.ToBitmap(), _RebuildSignShapes_Click) { Enabled = isEditor };

            ClonableToolStripMenuItem validateSigns = new ClonableToolStripMenuItem(
                "Validate Retro Measurements...", Resources.wrench.ToBitmap(), _ValidateRetroMeasurements_Click) { Enabled = isEditor };

            ClonableToolStripMenuItem measureCompliance = new ClonableToolStripMenuItem(
                "Retro Blanket Group Manager...", Resources.Blanket.ToBitmap(), _BlanketGroupManagerMenuItem_Click) { Enabled = isEditor };

            ClonableToolStripMenuItem controlsCompliance = new ClonableToolStripMenuItem(
                "Retro Control Group Manager...", Resources.controlgroup.ToBitmap(), _ControlGroupManagerMenuItem_Click) { Enabled = isEditor };

            ClonableToolStripMenuItem weights = new ClonableToolStripMenuItem(
                "Sign Priority Weights...", Resources.anchor.ToBitmap(), _SignWeightsMenuItem_Click) { Enabled = isEditor };

            ClonableToolStripMenuItem workOrderManager = new ClonableToolStripMenuItem(
                "Work Order Manager...", CoreResources.WorkOrderImage) { Enabled = isEditor };
            workOrderManager.Click += (s, e) => { ShowWorkOrderManager(); };

            ClonableToolStripMenuItem generateWorkOrders = new ClonableToolStripMenuItem(
                "Generate Work Orders...", CoreResources.WorkOrderImage) { Enabled = isEditor };
            generateWorkOrders.Click += (s, e) => { ShowDataInterfaceForWorkOrders(); };

            // Child items are passed in display order, with separators between the groups.
            ClonableToolStripMenuItem dataMenuMain = new ClonableToolStripMenuItem("Sign Management",
                Resources.sign_module, dataMenu, signLibrary, signImporter, signMultiEdit, signCFMultiEdit,
                supportMultiEidt, supportCFMultiEdit, signDefaults, supportDefaults, dashboard, new ToolStripSeparator(), weights, new ToolStripSeparator(),
                measureCompliance, controlsCompliance, new ToolStripSeparator(), workOrderManager, new ToolStripSeparator(),
                generateWorkOrders, new ToolStripSeparator(), signDoc);

            List<ToolStripItem> dataMenus = new List<ToolStripItem>();
            dataMenus.Add(dataMenuMain);

            menus.Add(MenuType.Data, dataMenus);

            var validationMenu = new List<ToolStripItem>();
            // The Sign submenu under Utilities holds clones of the four maintenance items.
            var mpUtils = new ClonableToolStripMenuItem("Sign", (System.Drawing.Image)null);
            mpUtils.DropDownItems.Add(signDataValidation.Clone());
            mpUtils.DropDownItems.Add(rebuildSigns.Clone());
            mpUtils.DropDownItems.Add(relocateSigns.Clone());
            mpUtils.DropDownItems.Add(validateSigns.Clone());
            validationMenu.Add(mpUtils);

            menus.Add(MenuType.UtilitiesSub, validationMenu);

            List<ToolStripItem> reportMenus = new List<ToolStripItem>();
            ClonableToolStripMenuItem reportsMenu = new ClonableToolStripMenuItem(
                "Sign Reporting...", Resources.sign_report, ReportsMenu_Click);
            reportMenus.Add(reportsMenu);

            reportsMenu.Enabled = (int)CoreUtils.GlobalUserInfo[RoadsoftModuleType.Sign] != (int)ModulePermissions.None;

            menus.Add(MenuType.Reports, reportMenus);

            // The Windows and Settings menus also receive clones of the reset items.
            List<ToolStripItem> windowMenus = new List<ToolStripItem>();
            windowMenus.Add(dockSettingsMenu.Clone());
            menus.Add(MenuType.Windows, windowMenus);

            menus.Add(MenuType.Settings, new List<ToolStripItem>() { moduleSettingsMenu.Clone() });

            return menus;
        }

        public override RoadsoftModuleType ImplementsModule()
        {
            return RoadsoftModuleType.Sign;
        }
        /// <summary>
        /// Order matters here. Both custom-field apps and their DB contexts are set up before
        /// CheckForCustomFieldUpdates reads them. base.Initialize runs before the data access layer
        /// and report engine are set. The report engine takes _Settings, which must already be
        /// loaded. The shape check is queued as a startup task instead of running here.
        /// </summary>
        public override void Initialize(ViewManager viewManager)
        {
            SupportCustomFieldsApp.Initialize(CoreUtils.GlobalUserInfo.ConnectionInfo);
            new DBContextManager(SupportCustomFieldsApp.DBContext, SQLLanguageService.TSQL);

            SignCustomFieldsApp.Initialize(CoreUtils.GlobalUserInfo.ConnectionInfo);
            new DBContextManager(SignCustomFieldsApp.DBContext, SQLLanguageService.TSQL); 

            // The return value is not used; the check shows its own errors.
            CheckForCustomFieldUpdates();

            base.Initialize(viewManager);
            // The object-model DAL is replaced here. AddMapPointEditData and EditSupportLocation
            // open their connections through it.
            Sign.PCL.OM.DAL.OMDAL = new SignSQLServerDataAccessLayer();
            base.ReportEngine = new SignReportEngine(_Settings.ReportFormSettings);
            base.ViewManager.AddStartupTask(() => { 
                InitializationTask(); 
            });

            SignFileManager = new PhotoStoreManager(CoreUtils.GlobalUserInfo.ConnectionInfo, CoreUtils.GlobalUserInfo);
        }
        /// <summary>
        /// One-time copy of sign and support custom columns into filter fields, plus legend fields
        /// for non-string columns, on the Sign layer. A non-empty SignCustomFields global setting
        /// means it already ran, and the method returns false. The setting is written after the
        /// transaction even when there were no columns. If anything throws, the setting stays
        /// unset, the error is shown and the next start tries again. Returns true only when fields
        /// were written.
        /// </summary>
        private bool CheckForCustomFieldUpdates()
        {
            //- check for migration
            if(!DALUtils.Procs.GetScalar(CoreUtils.GlobalUserInfo.ConnectionInfo, "SETTINGS_GetGlobalSetting", "@newKey", "SignCustomFields").ToSafeString().IsNullOrEmpty())
                return false;

            bool hasUpdate = false;
            try
            {
                List<RSLegendFieldFlatModel> flatModels = new List<RSLegendFieldFlatModel>();
                List<RoadsoftDBSetFilterLegendLabelExtensions.EntityMirrorFilterField> filterField = new List<RoadsoftDBSetFilterLegendLabelExtensions.EntityMirrorFilterField>();
                // A null result skips the copy but still records the setting as done.
                var customColumns = EntityStorageManager.CustomFieldDBContext.CustomColumns.Retrieve();
                if(customColumns != null)
                {
                    //- cache column list so that older column definitions are removed first
                    var supportColumns = customColumns.Where(c => c.Table == "SIGNCustomFields").ToList();
                    var signColumns = customColumns.Where(c => c.Table == "SIGN_SupportCustomFields").ToList();
                    if(supportColumns.Any() || signColumns.Any())
                    {
                        using(var conn = CoreUtils.GlobalUserInfo.ConnectionInfo.CreateConnection(true))
                        {
                            conn.Open();
                            using(var trans = conn.BeginTransaction())
                            {
                                // Columns from table SIGNCustomFields are parsed against the sign
                                // custom-field set with false, and columns from
                                // SIGN_SupportCustomFields against the support set with true.
                                CustomFieldsDBSet signDBSet = (CustomFieldsDBSet)((DBSetInternal<SignCustomFieldsAddOn>)SignCustomFieldsApp.DBContext.SignCustomFields).CustomFieldHelper.CustomFieldsDBSet;
                                CustomFieldsDBSet supportDBSet = (CustomFieldsDBSet)((DBSetInternal<SupportCustomFieldsAddOn>)SupportCustomFieldsApp.DBContext.SupportCustomFields).CustomFieldHelper.CustomFieldsDBSet;
                                //make sure that any source columns that might have dependents are removed first
                                foreach(var column in supportColumns)
                                {
                                    var filterInfo = CustomFieldUtils.ParseFilterField(column, signDBSet, false);
                                    filterField.Add(filterInfo);

                                    // A string column gets a filter field only; every other type
                                    // also gets a legend field.
                                    if(column.CustomType.ImitationType != typeof(string))
                                    {
                                        RSLegendFieldFlatModel model = CustomFieldUtils.ParseLegendFields(column, signDBSet);
                                        flatModels.Add(model);
                                    }
                                }

                                foreach(var column in signColumns)
                                {
                                    var filterInfo = CustomFieldUtils.ParseFilterField(column, supportDBSet, true);
                                    filterField.Add(filterInfo);

                                    if(column.CustomType.ImitationType != typeof(string))
                                    {
                                        RSLegendFieldFlatModel model = CustomFieldUtils.ParseLegendFields(column, supportDBSet);
                                        flatModels.Add(model);
                                    }
                                }

                                // Filter and legend fields are written in the same transaction, so
                                // either both sets are stored or neither is.
                                CustomFieldUtils.CreateFilterFields(filterField, trans);
                                RoadsoftDBSetFilterLegendLabelExtensions.CreateLegendFields(CoreUtils.GlobalUserInfo.ConnectionInfo, flatModels, RoadsoftLayerType.Sign, trans);
                                trans.Commit();
                            }
                            conn.Close();
                            hasUpdate = true;
                        }
                    }
                }


                DALUtils.Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "SETTINGS_ChangeGlobalSetting", "@newKey", "SignCustomFields", "@newValue", 1);

            }
            catch(Exception exc)
            {
                exc.DisplayException(HostingForm);
                return false;
            }

            return hasUpdate;
        }
        /// <summary>
        /// Exceptions from the shape check are only written to the trace, so a failure there never
        /// interrupts startup.
        /// </summary>
        private void InitializationTask()
        {
            try
            {
                //- check to make sure that sign shapes are all valid
                CheckValidSignShapes();
            }
            catch(Exception exc)
            {
                Trace.WriteLine("Swallowed exception (" + exc.GetType().Name + ") Check Sign Shapes ",
                    typeof(SignModuleManager).Name);
            }
        }
        protected override void InstantiateFilterBuilder()
        {
            FilterBuilder = new SignFilterBuilder();
        }
        /// <summary>
        /// Falls back to new default settings when nothing is stored for the Sign module.
        /// Initialize is then called on whichever instance results, with this manager.
        /// </summary>
        protected override void InitializeSettings()
        {
            object obj = ModuleSettingsBase.LoadFromDatabase(RoadsoftModuleType.Sign, typeof(SignModuleSettings));
            if(obj == null)
                _Settings = new SignModuleSettings();
            else
                _Settings = (SignModuleSettings)obj;

            _Settings.Initialize(this, RoadsoftModuleType.Sign);
        }
        /// <summary>
        /// The module counts as open exactly while the dock window field is set, and its FormClosed
        /// handler clears that field.
        /// </summary>
        public override bool IsModuleOpen()
        {
            bool returnValue = false;

            if(_SignModuleDockParent != null)
                returnValue = true;

            return returnValue;
        }
        /// <summary>
        /// Returns true when any framework segment has supports without shapes, or when any
        /// support's PtID and PRNo pair has no FW_Intersection row. A COUNT result that is not an
        /// int is read as 0.
        /// </summary>
        private bool NeedsDataValidation()
        {
            //- look for FWSegs that need shapes to be created
            if(SupportDAL.GetFWSegsForMissingSupportShapes().Count > 0)
                return true;

            //- fix bad igs
            return (DALUtils.Inline.GetScalar(CoreUtils.GlobalUserInfo.ConnectionInfo,
                "SELECT COUNT(*) FROM dbo.SIGN_Support as sup LEFT JOIN dbo.FW_Intersection as int ON sup.PtID=int.PtID AND sup.PRNo=int.PRNo WHERE int.PtID IS NULL"
                ) as int?).GetValueOrDefault() > 0;
        }
        /// <summary>
        /// Rebuilds support shapes behind a modal progress form. With Partial, only the framework
        /// segments holding supports without a feature row are rebuilt; otherwise all shapes are.
        /// Errors are shown inside the work and leave success false. On success, and only if the
        /// module layer is loaded, a soft reload of the main form is requested. Returns whether the
        /// rebuild completed.
        /// </summary>
        private bool RebuildSignShapes(bool Partial)
        {
            bool success = false;
            using(LongProcessRunnerForm status = new LongProcessRunnerForm(() =>
            {
                try
                {
                    if(Partial)
                    {
                        string sql = @"SELECT DISTINCT s.FWSegID FROM dbo.SIGN_Support s
	                        LEFT JOIN RSUser.TTK_Sign_FEA fea ON s.ID = fea.ID
                        WHERE fea.ID Is Null
                        ORDER BY s.FWSegID ";


                        using(DataTable table = DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, sql))
                        {
                            // With no segments to rebuild, the lambda returns before success is
                            // set, so no reload follows and false is returned.
                            if(table.Rows.Count == 0) return;
                            ShapeCreator.CreateSupportShapes_NoStatus(table);
                        }

                    }
                    else
                    {
                        ShapeCreator.CreateSupportShapes_NoStatus();
                    }
                    success = true;
                }
                catch(Exception exc)
                {
                    exc.DisplayException(HostingForm);
                }
            }, "Rebuilding Sign Shapes..."))
            {
                HostingForm.Cursor = Cursors.WaitCursor;
                status.ShowDialog(HostingForm);
                HostingForm.Cursor = Cursors.Default;
                if(success && ModuleLayer != null)
                    ViewManager.RequestMainFormReload(RestartMode.Soft);
            }

            return success;
        }
        /// <summary>
        /// Finds a road location for each GPS support row, drops the rows it cannot locate, and
        /// writes the rest back to SIGN_Support through a temp table. All work runs inside the
        /// status form. A success message and a full shape rebuild follow only when every step
        /// succeeded.
        /// </summary>
        private void RelocateUnlocatedSigns(DataTable table)
        {
            bool allGood = false;


            // statusForm is assigned after the ThreadStart is built but before it runs. The
            // delegate captures the variable, so it sees the assigned form.
            LongProcessStatusForm statusForm = null;
            ThreadStart ts = delegate
            {
                try
                {
                    string statusMessage = String.Empty;
                    // The framework segment layer is added to the viewer so that reference points
                    // can be computed against it. It is disposed when the relocation loop ends.
                    using(BuiltinMapLayer fwLayer = BuiltinMapLayer.Load(RoadsoftLayerType.FrameworkSegment))
                    {
                        fwLayer.AddLayerToViewer(ViewManager.Viewer);

                        //- ReferencedPointGenerator will cache roadnames as it locates stuff
                        List<double> refData = new List<double>();
                        // Thirteen zeros (indices 0 through 12) are passed by ref to every
                        // GetReferencedPoint call, so each call can change them for the next.
                        for(int i = 0; i <= 12; i++)
                        {
                            refData.Add(0);
                        }
                        using(ReferencedPointGenerator refPointGen = new ReferencedPointGenerator(fwLayer))
                        {
                            //- use this to project gps coords into same space as framework layer
                            ProjectionHelper gpsProjection = new ProjectionHelper(ViewManager.Viewer.CS);

                            using(ScratchMapLayer scratchLayer = new ScratchMapLayer(true))
                            {
                                //- now populate with points
                                scratchLayer.AddLayerToViewer(ViewManager.Viewer);
                                // Each row adds one point shape to this scratch layer, so the
                                // reference lookup works on a shape that belongs to a layer.
                                DRAROVEL_LayerVector layer = scratchLayer;

                                int c = 0;
                                int total = table.Rows.Count;
                                statusMessage = "Locating GPS Points...";
                                statusForm.SetStatus(statusMessage);
                                List<DataRow> unlocatedRows = new List<DataRow>();
                                foreach(DataRow row in table.Rows)
                                {
                                    //- while pre-populating a scratch layer with shapes based on lat/lon would be appealing
                                    //- readability-wise, the potential for sign count in the thousands could slow things down
                                    //- so just create points and manipulate the dataset, then bulk insert

                                    int signID = row["ID"].ToValueOrDefault<int>();
                                    double latitude = row["Latitude"].ToValueOrDefault<double>();
                                    double longitude = row["Longitude"].ToValueOrDefault<double>();
                                    string roadName = row["RoadName"].ToSafeString();

                                    //- we need a "map" point from the lat/lon data - need to project it so that it is in same projection
                                    //- note that coordinate longitude/latitude are XY, respectively
                                    DALRINOR.GPS.Coordinate coord = new DALRINOR.GPS.Coordinate(longitude, latitude);
                                    double projX = coord.Longitude;
                                    double projY = coord.Latitude;
                                    // Projection converts the GPS longitude and latitude into
                                    // viewer coordinates, the same space as the framework layer.
                                    gpsProjection.Project(ref projX, ref projY);

                                    DRAROVEL_Point inputPoint = new DALRINOR.GPS.Coordinate(projX, projY).ToDRAROVELPoint();
                                    DRAROVEL_Shape workingShape = layer.CreateShape(DRAROVEL_ShapeType.Point);
                                    workingShape.AddPart();
                                    workingShape.AddPoint(inputPoint);
                                    DRAROVEL_ShapePoint workingPointShape = (DRAROVEL_ShapePoint)layer.AddShape(workingShape);

                                    ReferencedPoint rd = null;
                                    // When a road name is known it is tried first, and the general
                                    // lookup runs only if that fails. An empty name goes straight
                                    // to the general lookup.
                                    bool hasSelectedRoadName = !roadName.IsNullOrEmpty();
                                    if(hasSelectedRoadName)
                                    {
                                        //-- first pass: try to locate maile with road name if it was specified
                                        rd = refPointGen.GetReferencedPoint(workingPointShape, roadName, ref refData);
                                    }
                                    else
                                    {
                                        rd = refPointGen.GetReferencedPoint(workingPointShape, ref refData);
                                    }

                                    //-- fallback: standard process, if first pass failed
                                    if(rd == null && hasSelectedRoadName)
                                        rd = refPointGen.GetReferencedPoint(workingPointShape, ref refData);

                                    // Rows that cannot be located are removed from the table
                                    // after the loop, so they are not written back below.
                                    if(rd != null)
                                    {
                                        row["PRNo"] = rd.PR.PRNo;
                                        row["FWSegID"] = rd.FWSegID;
                                        row["MP"] = rd.Milepoint;
                                    }
                                    else
                                        unlocatedRows.Add(row);
                                    c++;
                                    // The percentage is integer division: after row 3 of 8 it is
                                    // 300 / 8 = 37. total is never 0 because the menu handler
                                    // returns on an empty table.
                                    statusForm.UpdateProgress((c * 100) / total);
                                }
                                // Rows are removed after the loop, because changing table.Rows
                                // while the foreach enumerates it would throw.
                                foreach(DataRow unlocated in unlocatedRows)
                                    table.Rows.Remove(unlocated);
                            }
                        }
                    }

                    statusForm.SetStatusComplete(statusMessage);

                    #region write data back to database
                    statusMessage = "Saving data to the database...";
                    statusForm.SetStatus(statusMessage);

                    // A new connection and transaction are used for the write-back, separate from
                    // the read done by the menu handler.
                    using(DbConnection conn = CoreUtils.GlobalUserInfo.ConnectionInfo.CreateConnection(true))
                    {
                        conn.Open();
                        using(DbTransaction trans = conn.BeginTransaction())
                        {
                            //- create temp table
                            //note: pt ID is the point ID from graphs that sign is closest to.
                            string sql = "CREATE TABLE #sign (ID int NOT NULL PRIMARY KEY, Latitude float, Longitude float, PRNo int, MP decimal(6,3),\r\n   RefMiles decimal(6,3), PtID varchar(40), FWSegID int, RoadName varchar(255))";
                            DALUtils.Inline.ExecuteNonQuery(trans, sql);

                            // The bulk copy shares the transaction, so the temp rows and both
                            // updates commit or fail together. Rows are sent in batches of 500
                            // under a table lock.
                            SqlBulkCopy sbc = new SqlBulkCopy((SqlConnection)trans.Connection, SqlBulkCopyOptions.TableLock, (SqlTransaction)trans)
                            {
                                BatchSize = 500,
                                DestinationTableName = "#sign"
                            };
                            sbc.WriteToServer(table);

                            //-- now populate RefMile and PtID
                            sql = @"UPDATE #sign 
SET RefMiles= 
(SELECT TOP 1 ref.MP - i.MP as RefMP 
FROM FW_Intersection i 
WHERE i.PRNo=ref.PRNo AND i.ptType IN (1,9) 
ORDER BY Abs(ref.mp-i.MP)), 
PtID= 
(SELECT TOP 1 i.PtID 
FROM FW_Intersection i 
WHERE i.PRNo=ref.PRNo AND i.ptType IN (1,9) 
ORDER BY Abs(ref.MP-i.MP)) 
FROM #sign ref;";
                            // For each row, the nearest intersection of type 1 or 9 on the same
                            // PRNo supplies PtID, and RefMiles is the sign's MP minus that
                            // intersection's MP. For example, a sign at 2.500 whose nearest
                            // intersection is at 2.300 gets 0.200. A row with no such intersection
                            // gets null for both.
                            DALUtils.Inline.ExecuteNonQuery(trans, sql);

                            //- finally, update sign support records
                            sql = @"UPDATE s SET s.PRNo=t.PRNo, s.MP=t.MP, s.RefMiles=t.RefMiles, s.PtID=t.PTID, s.FWSegID=t.FWSegID
FROM dbo.SIGN_Support s INNER JOIN #sign t ON s.ID=t.ID";
                            // Only supports still present in #sign are updated, because the join
                            // is INNER.
                            DALUtils.Inline.ExecuteNonQuery(trans, sql);
                            // Commit happens only after all three statements succeed. Any
                            // exception goes to the catch and leaves allGood false.
                            trans.Commit();
                        }
                        conn.Close();
                    }
                    #endregion

                    allGood = true;
                }
                catch(Exception exc)
                {
                    exc.DisplayException(HostingForm);
                }
            };

            statusForm = new LongProcessStatusForm(ts, "Relocating gps-ed signs...");
            HostingForm.Cursor = Cursors.WaitCursor;
            statusForm.ShowDialog(HostingForm);
            HostingForm.Cursor = Cursors.Default;
            // allGood is read after the status dialog closes. When it is true, every support shape
            // is rebuilt so the map matches the new locations.
            if(allGood)
            {
                MessageBox.Show(HostingForm, "Sign location successful. Sign shapes will be rebuilt.", "Relocate Signs Successful", MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk);
                RebuildSignShapes(false);
            }
        }
        public override void SetCurrentModuleInfo(ModuleInfo info)
        {
            //- only if a module
            if(_SignModuleDockParent == null)
                return;

            _SignModuleDockParent.SetCurrentModuleInfo(info);
        }
        public override IModuleSettings Settings
        {
            [DebuggerStepThrough]
            get { return _Settings; }
        }
        public override void Show()
        {
            Show((object)null);
        }
        /// <summary>
        /// Chooses what to do from args. Null opens or activates the module window. An exact
        /// ModuleInfo does the same for that feature, or runs retro validation when ExtraData is
        /// ValidateMeasurements. Any other type, including a ModuleInfo subclass since the type
        /// test is exact, opens the single non-modal library window. SneakyLoadLayer runs first
        /// when ModuleLayer is null.
        /// </summary>
        public override void Show(object args)
        {
            if(ModuleLayer == null)
                SneakyLoadLayer();

            //- what kind of "show" is it?
            ModuleInfo info = null;
            if(args != null)
            {
                if(args.GetType() == typeof(ModuleInfo))
                {
                    //- module info specified: show module
                    //- is it show sign data?
                    info = (ModuleInfo)args;
                    // ExtraData is compared through ToString(), so any object whose string is
                    // ValidateMeasurements takes this branch and no window opens.
                    if(info.ExtraData != null && info.ExtraData.ToString() == "ValidateMeasurements")
                    {
                        RetroUtils.ValidateRetroMeasurements(false);
                        return;
                    }
                }
                else
                {
                    //- show library
                    if(_SignLibraryForm == null)
                    {
                        _SignLibraryForm = new SignLibraryForm(CoreUtils.GlobalUserInfo[RoadsoftModuleType.Sign]);
                        _SignLibraryForm.FormClosed += this._SignLibraryForm_FormClosed;
                    }
                    _SignLibraryForm.Show(HostingForm);
                    //- done here
                    return;
                }
            }

            //- are we creating a new module or switching to existing one?
            if(_SignModuleDockParent == null)
            {
                //- make sure something is selected before opening a new window
                //- have to do this here, because of the pattern used in search results
                if(ViewManager.CurrentView.MapLayers[RoadsoftLayerType.Sign].IsSelectionEmpty)
                {
                    MessageBox.Show(HostingForm, "Please select a sign to view in the Module.",
                        "No selection found.", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                // The validation notice is advisory; the window still opens afterwards.
                if(NeedsDataValidation())
                {
                    MessageBox.Show(HostingForm, "There are some invalid Sign/Support records in the database that can be fixed." +
                        Environment.NewLine + Environment.NewLine +
                        "You can fix data issues using the Sign Data Validation menu option under Help->Support Utilities->Sign.",
                        "Data Validation Needed", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }

                //- no sign module exists yet - create one to show data
                _SignModuleDockParent = new SignModuleDockParent(ViewManager, _Settings, info, this);
                // Every handler attached here is detached in _SignModuleDockParent_FormClosed, and
                // the two lists must stay in step.
                _SignModuleDockParent.FormClosed += this._SignModuleDockParent_FormClosed;
                //- have to ensure to remove these references later
                _SignModuleDockParent.AddNewPointEvent += this._SignModuleDockParent_AddNewPointEvent;
                _SignModuleDockParent.EditPointEvent += this._SignModuleDockParent_EditPointEvent;

                //- reporting
                _SignModuleDockParent.PrintSignRequested += this._SignModuleDockParent_PrintSignRequested;
                _SignModuleDockParent.PrintSupportRequested += this._SignModuleDockParent_PrintSupportRequested;
                _SignModuleDockParent.PrintWorkOrderRequested += this._SignModuleDockParent_PrintWorkOrderRequested;
                ShowForm(_SignModuleDockParent);
            }
            else
            {
                // An existing window keeps its state and switches feature only when info is given.
                if(info != null)
                    _SignModuleDockParent.SetCurrentModuleInfo(info);
                _SignModuleDockParent.Show();
            }
        }

        /// <summary>
        /// Opens the modal library to pick a MUTCD code. With args null the passed value comes back
        /// unchanged. A code of "all", in any letter case, starts the library unfiltered. OK
        /// returns the MUTCD looked up from the selection; cancel returns mutCD.
        /// </summary>
        public VELVATEC.Roadsoft.Sign.PCL.OM.MUTCD Show(VELVATEC.Roadsoft.Sign.PCL.OM.MUTCD mutCD, object args)
        {
            if(ModuleLayer == null)
                SneakyLoadLayer();

            if(args != null)
            {
                string initialMutcd = mutCD.Code;
                if(initialMutcd.ToLower() == "all")
                    initialMutcd = string.Empty;

                using(SignLibraryForm form = new SignLibraryForm(initialMutcd, CoreUtils.GlobalUserInfo[RoadsoftModuleType.Sign], false))
                {
                    if(form.ShowDialog() == DialogResult.OK)
                        return VELVATEC.Roadsoft.Sign.PCL.OM.MUTCD.GetMUTCD(form.MUTCD_Selected);
                }
            }

            return mutCD;
        }

        /// <summary>
        /// Builds a modal multi-edit form over the sign custom fields. Nothing opens when no custom
        /// columns are defined. Errors are shown without an owner form.
        /// </summary>
        public void ShowSignCustomFieldsMultiEdit()
        {
            //-- get fields to edit
            try
            {
                var instance = new SignCustomFieldsAddOn();

                if(!instance.CustomData.CustomColumns.Any())
                {
                    MessageBox.Show("No Sign Custom Fields are defined.", "Undefined", MessageBoxButtons.OK);
                    return;
                }

                // The view model is built from the add-on type and given the instance's custom
                // fields as its properties.
                var model = typeof(SignCustomFieldsAddOn).BuildModelForView(true, "", "Custom Fields");
                model.InstanceProperties = instance.CustomData.CustomFields;
                Form form = new CustomFieldsMultiEditForm(this, model, instance, "Sign");
                form.StartPosition = FormStartPosition.CenterScreen;
                form.ShowDialog();
            }
            catch(Exception exc)
            {
                exc.DisplayException();
            }
        }

        /// <summary>
        /// Support version of the sign custom-field multi-edit, with the same empty-columns check.
        /// </summary>
        public void ShowSupportCustomFieldsMultiEdit()
        {
            //-- get fields to edit
            try
            {
                var instance = new SupportCustomFieldsAddOn();

                if(!instance.CustomData.CustomColumns.Any())
                {
                    MessageBox.Show("No Support Custom Fields are defined.", "Undefined", MessageBoxButtons.OK);
                    return;
                }

                var model = typeof(SupportCustomFieldsAddOn).BuildModelForView(true, "", "Custom Fields");
                model.InstanceProperties = instance.CustomData.CustomFields;
                Form form = new CustomFieldsMultiEditForm(this, model, instance, "Support");
                form.StartPosition = FormStartPosition.CenterScreen;
                form.ShowDialog();
            }
            catch(Exception exc)
            {
                exc.DisplayException();
            }
        }

        /// <summary>
        /// Refuses to run when the active layer has no selection or the open module window has
        /// unsaved changes. After the modal form closes, the module window reloads its selection
        /// data so it shows the edits.
        /// </summary>
        public override void MultiEdit()
        {
            try
            {
                if(ViewManager.CurrentView.ActiveLayer.IsSelectionEmpty)
                {
                    MessageBox.Show(HostingForm, "You must select at least one support for multi-edit.",
                        "No Selection Found", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                if(_SignModuleDockParent != null && _SignModuleDockParent.NeedsSaveIndicator)
                {
                    MessageBox.Show(HostingForm, "You cannot multi-edit with unsaved changes.",
                     "Unsaved Changes", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                using(SignMultiEditForm form = new SignMultiEditForm())
                    form.ShowDialog(HostingForm);

                if(_SignModuleDockParent != null)
                    _SignModuleDockParent.RefreshSelectionData();
            }
            catch(Exception exc)
            {
                exc.DisplayException(HostingForm);
            }
        }
        /// <summary>
        /// Same guards and refresh as MultiEdit, but with the support multi-edit form.
        /// </summary>
        public void SupportMultiEdit()
        {
            try
            {
                if(ViewManager.CurrentView.ActiveLayer.IsSelectionEmpty)
                {
                    MessageBox.Show(HostingForm, "You must select at least one support for multi-edit.",
                        "No Selection Found", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                if(_SignModuleDockParent != null && _SignModuleDockParent.NeedsSaveIndicator)
                {
                    MessageBox.Show(HostingForm, "You cannot multi-edit with unsaved changes.",
                     "Unsaved Changes", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                using(SupportMultiEditForm form = new SupportMultiEditForm())
                    form.ShowDialog(HostingForm);

                if(_SignModuleDockParent != null)
                    _SignModuleDockParent.RefreshSelectionData();
            }
            catch(Exception exc)
            {
                exc.DisplayException(HostingForm);
            }
        }
        /// <summary>
        /// Shows a modal dashboard built from the view manager and the module's report engine. It
        /// is disposed when it closes.
        /// </summary>
        private void ShowDashboardForm()
        {
            //- display data interface
            try
            {
                using(DashboardForm form = new DashboardForm(new SignModuleDashboardInfo(ViewManager, ReportEngine)))
                    form.ShowDialog(HostingForm);
            }
            catch(Exception exc)
            {
                exc.DisplayException(HostingForm);
            }
        }
    }
}
