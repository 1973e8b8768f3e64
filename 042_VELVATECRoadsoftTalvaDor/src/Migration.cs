/*
 * Upgrades a database's framework map data to a target version, driving a modal progress form and
 * recording the outcome in MigrationStatus. MigrateFrameworkData first runs the preparation
 * checks: other user sessions, local framework data, and which built-in layers to reload. It then
 * opens one serializable transaction, marks the database as in migration, and hands a long
 * delegate to LongProcessStatusForm. That delegate runs a fixed sequence of table migrations once
 * per version step inside the transaction, commits, and then builds shapes, reloads the chosen
 * layers and repairs point references outside it. After the form closes, the status decides what
 * happens next: the database is marked OK, a rolled-back warning is shown, or the database is
 * marked with errors and the process ends.
 */
using DALRINOR.Common.DB;
//using DALRINOR.Common.DB.Exceptions;
using DALRINOR.Common.Extensions;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Common.WinForms;
using DALRINOR.Entity.Storage.TSQL;
using DALRINOR.ExceptionHandling.WinForms;
using DALRINOR.Roadsoft.Shared.PCL;
using FuzzySharp;
using FuzzySharp.PreProcess;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.ServiceModel.Syndication;
using System.Threading;
using System.Windows.Forms;
using LorlaRel.RENNORIX;
using VELVATEC.Common.DB;
using VELVATEC.Common.DB.DALUtils;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;
//using VELVATEC.Shared.GIS;

namespace VELVATEC.Roadsoft.TalvaDor
{
    internal partial class Migration
    {
        ViewManager _ViewManager;
        Form _HostingForm;
        FrameworkMigrationStatus _MigrationStatus;
        LongProcessStatusForm _StatusForm;
        /// <summary>
        /// Opened in MigrateFrameworkData before the status form starts the delegate; every
        /// pre-commit migration step and DropOldMigrationTables runs against it, and it is replaced
        /// by a fresh transaction for the final status update.
        /// </summary>
        SqlTransaction _Transaction;
        SqlConnection _Connection;
        /// <summary>
        /// Working folder under the user's temp path; it is emptied after the status form closes,
        /// whatever the outcome.
        /// </summary>
        string _TempFWFolder;
        string _FWZipFile;
        string _BasemapZipFile;
        /// <summary>
        /// Keyed by module type and read only after the commit, to decide which GPS and
        /// shape-creation steps run for each asset layer.
        /// </summary>
        private Dictionary<RoadsoftModuleType, bool> _LayerHasData;
        /// <summary>
        /// Cached table that is reset to null at the start of each version pass and once more after
        /// the loop, so no pass reuses rows built for an earlier version.
        /// </summary>
        private DataTable _FWIntTable;
        private List<string> _UnmigratedTableList = new List<string>();
        private List<RoadsoftLayerType> _BuiltInLayersToReload;
        private DistributionInfo _LocalDistributionInfo;
        private Dictionary<string, MigrationReportEngine.MigrationReportID> _UnmigratedData;
        private bool _ShapeTablesEmptied;
        private bool _NetworkPointReferenceData;
        private bool _NetworkLineReferenceData;
        /// <summary>
        /// Target framework version, fixed in the constructor; the migration loop runs until the
        /// current version reaches it.
        /// </summary>
        private readonly int _ExpectedFWVer;

        public event EventHandler MigrationDetailsFormRequested;

        /// <summary>
        /// Stays Unknown until a run of MigrateFrameworkData has finished; the post-dialog switch
        /// and the success-only follow-up both read the backing field.
        /// </summary>
        public FrameworkMigrationStatus MigrationStatus { get { return _MigrationStatus; } }

        #region constructor
        /// <summary>
        /// Only fills in paths, the target version and an empty layer dictionary; no database work
        /// happens until MigrateFrameworkData is called.
        /// </summary>
        internal Migration(ViewManager viewManager)
        {
            if (viewManager == null)
            {
                throw new ArgumentNullException(nameof(viewManager), "Parameter 'viewManager' can not be null.");
            }

            _ViewManager = viewManager;
            _HostingForm = _ViewManager.HostingForm;

            _MigrationStatus = FrameworkMigrationStatus.Unknown;
            _TempFWFolder = Path.Combine(Path.GetTempPath(), "RSFWData");
            _FWZipFile = Path.Combine(SharedUtils.FrameworkDataLocalFolder, DistributionInfo.FWDATA_ZIPFILENAME);
            _BasemapZipFile = Path.Combine(SharedUtils.FrameworkDataLocalFolder, DistributionInfo.BASEMAP_FILENAME);
            _LayerHasData = new Dictionary<RoadsoftModuleType, bool>();
            _ExpectedFWVer = Convert.ToInt32("26");
            // When CoreDBUtils.ForceMigration is set, the forced version replaces the built-in
            // target, so the loop runs until it reaches that value instead.
            if (CoreDBUtils.ForceMigration) _ExpectedFWVer = CoreDBUtils.ForceMigrationVersion;
        }
        #endregion

        internal void MigrateFrameworkData()
        {
            string currentFWVerStr = _ViewManager.CurrentFrameworkMapVersion;
            // A false return or an exception from preparation leaves before any connection is
            // opened, so the database is untouched and the status stays Unknown.
            try { if (!PrepareForMigration()) return; } catch (Exception prepEx) { prepEx.DisplayException(_HostingForm); return; }

            // Records which side of the commit a failure came from; the catch block turns this
            // into SucceededRolledBack or Failed.
            bool canBeRolledBack = true;

            // The delegate is only defined here; it runs after the connection and transaction
            // below are opened and the status form is shown, and it relies on _Transaction and
            // _StatusForm already being set.
            ThreadStart processDelegate = delegate
            {
                try
                {
                    ViewManager.MigrationInProgress = true;
                    // Drops the report tables left by any earlier run inside the transaction, so
                    // the migration report only describes this run.
                    DropOldMigrationTables();
                    // Prepare_EnsureFWData has already advanced MapVersion by one, so this value
                    // is the first version this run migrates to.
                    int currentFWVer = int.Parse(_ViewManager.CurrentFrameworkVersionInfo.MapVersion);
                    int targetVer = _ExpectedFWVer;
                    do
                    {
                        //Need to clear out the cached data table
                        _FWIntTable = null;
                        // The title change goes through DoOnUIThread rather than setting the
                        // form's Text directly from inside the delegate.
                        _StatusForm.DoOnUIThread(new MethodInvoker(() =>
                          {
                              _StatusForm.Text = string.Format("Migrating data from FW{0} to FW{1}", currentFWVerStr, currentFWVer);
                          }), false);

                        // Each pass runs temp-table creation, the new framework import and segment
                        // mapping before any per-asset migration, then the asset steps in this
                        // fixed order.
                        CreateTempTables();
                        ImportNewFWData();
                        MapFWSegments();
                        MigrateManualRoadFilters();
                        MigrateProjects();
                        MigrateRoutineMaintenance();
                        MigratePlannerProjects();
                        MigrateTrafficCounts_Segments();
                        MigrateRoadSegments(currentFWVer);
                        MigrateCulverts();
                        MigrateCrashEdits();
                        // Driveways are skipped for State jurisdictions; the post-commit driveway
                        // GPS and shape step uses the same test.
                        if (_ViewManager.CurrentFrameworkVersionInfo.JurisdictionType != FWJurisdictionType.State)
                        {
                            MigrateDriveways();
                        }
                        MigrateGuardrails();
                        MigrateInterchanges();
                        MigrateLinearPMarks();
                        MigratePointPMarks();
                        MigrateSidewalks();
                        MigrateSigns();
                        MigrateTrafficCounts();
                        MigrateTrafficSignals();
                        MigrateNetworkPointReference();
                        MigrateNetworkLineReference();
                        // Interchange influence areas are migrated only for a State jurisdiction
                        // when CoreDBUtils.IsJALLETECCrashDB is true.
                        if (_ViewManager.CurrentFrameworkVersionInfo.JurisdictionType == FWJurisdictionType.State && CoreDBUtils.IsJALLETECCrashDB)
                        {
                            MigrateInterchangeInfluenceAreas();
                        }

                        // Runs after every asset step of the pass, followed by repopulating the
                        // road and interchange data for the new version.
                        EmptyDataTables();
                        PopulateMigratedRoadData();
                        PopulateMigratedInterchangeData();

                        // The post-increment compares the old value. Example: a start at map
                        // version 24 is bumped to 25 by preparation, and the target is 26. In pass
                        // one, 25 >= 26 is false, so the value becomes 26 and MapVersion moves to
                        // 26. In pass two, 26 >= 26 breaks. Because this is a do-while, one pass
                        // always runs even when the current version already meets the target.
                        if (currentFWVer++ >= targetVer) break;
                        currentFWVerStr = _ViewManager.CurrentFrameworkMapVersion;
                        string fromMapVer = _ViewManager.CurrentFrameworkMapVersion;
                        // Advances the stored MapVersion string by one for the next pass and moves
                        // MigrationVersion to the version just migrated from, keeping the pair one
                        // step apart.
                        _ViewManager.CurrentFrameworkVersionInfo.MapVersion = (int.Parse(_ViewManager.CurrentFrameworkVersionInfo.MapVersion) + 1).ToString();
                        _ViewManager.CurrentFrameworkVersionInfo.MapMigrationVersion = fromMapVer;
                    } while (true);
                    //Need to clear out the cached data table
                    _FWIntTable = null;

                    // This is the last step inside the transaction; everything migrated so far
                    // becomes permanent with the commit that follows.
                    LoadNewFrameworkSQLShapes();

                    // The database status flag set before the dialog opened is committed here
                    // together with the migrated data.
                    _Transaction.Commit();
                    // From here on nothing can be rolled back, so any exception not caught by an
                    // inner try ends with the Failed status, which later terminates the process.
                    canBeRolledBack = false;

                    LoadJurisdictionShapes();

                    // Each GPS migration and shape rebuild runs only for layers whose flag is
                    // true, so empty asset layers add no time.
                    if (_LayerHasData[RoadsoftModuleType.Culvert])
                    {
                        MigrateGPSCulverts();
                        CreateCulvertShapes();
                    }
                    if (_ViewManager.CurrentFrameworkVersionInfo.JurisdictionType != FWJurisdictionType.State && _LayerHasData[RoadsoftModuleType.Driveway])
                    {
                        MigrateGPSDriveways();
                        CreateDrivewayShapes();
                    }
                    if (_LayerHasData[RoadsoftModuleType.Guardrail])
                    {
                        MigrateGPSGuardrails();
                        CreateGuardrailShapes();
                    }

                    // Intersections are migrated unconditionally, unlike the flagged layers around
                    // it.
                    MigrateIntersection();

                    if (_LayerHasData[RoadsoftModuleType.LinearPavementMarking]) { CreateLinearPMarkShapes(); }
                    if (_LayerHasData[RoadsoftModuleType.PointPavementMarking])
                    {
                        MigrateGPSPointPMarks();
                        CreatePointPMarkShapes();
                    }
                    if (_LayerHasData[RoadsoftModuleType.Sign])
                    {
                        MigrateGPSSigns();
                        CreateSupportShapes();
                    }
                    if (_LayerHasData[RoadsoftModuleType.Sidewalk]) { CreateSidewalkShapes(); }
                    if (_LayerHasData[RoadsoftModuleType.TrafficCount])
                    {
                        MigrateGPSTrafficCounts();
                        CreateTrafficCountShapes();
                    }
                    if (_LayerHasData[RoadsoftModuleType.TrafficSignal])
                    {
                        CreateTrafficSignalShapes();
                    }
                    // These two flags gate the network reference shape work in the same way that
                    // _LayerHasData gates the asset layers.
                    if (_NetworkPointReferenceData)
                    {
                        MigrateGPSNetworkPointReference();
                        EntityMirrorPointShapeCreator.CreateShapes(CoreUtils.GlobalUserInfo.ConnectionInfo, "Storm_DrainageStructure", 38, _ViewManager.CurrentFrameworkVersionInfo);
                    }
                    if (_NetworkLineReferenceData)
                    {
                        CreateLinearReferencedLineShapes();
                    }
                    // Clears the TTK_RptSeg shape table through the stored procedure before road
                    // shapes are regenerated.
                    DALUtils.Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.FW_DeleteShapeTables", "@ShapeTableName", "TTK_RptSeg");
                    _StatusForm.SetStatus("Creating Road Shapes");
                    RoadShapeCreator rsc = new RoadShapeCreator();
                    rsc.ShapeCreatorStatusUpdated += delegate (object sender, ShapeCreatorEventArgs e)
                    {
                        // A positive percentage is passed through, a negative one resets the bar
                        // to 0, and exactly 0 leaves the bar unchanged.
                        if (e.PctDone > 0) _StatusForm.UpdateProgress(e.PctDone);
                        else if (e.PctDone < 0) _StatusForm.UpdateProgress(0);
                    };
                    rsc.CreateRoadShapes(CoreUtils.GlobalUserInfo.ConnectionInfo);

                    // _BuiltInLayersToReload holds the list as narrowed by the user in
                    // PrepareForMigration.
                    if (_BuiltInLayersToReload.Count > 0)
                    {
                        ReloadBuiltInLayers();
                    }
                    // Bridge and crash reloads each have their own try/catch, so a failure shows
                    // an error but does not change the migration status.
                    if (_BuiltInLayersToReload.Contains(RoadsoftLayerType.Bridge))
                    {
                        try
                        {
                            DistributionFileInfo distInfo = _LocalDistributionInfo.GetDistributionFileInfoForLayer(RoadsoftLayerType.Bridge);
                            // Bridge data is imported only when the distribution file exists at
                            // its full path; otherwise the reload is silently skipped.
                            if (File.Exists(distInfo.FullFileName))
                            {
                                ShapeCreator sc = new ShapeCreator();
                                sc.ShapeCreatorStatusUpdated += delegate (object sender, ShapeCreatorEventArgs e)
                                {
                                    // The sub-status line changes only for non-empty status text,
                                    // but progress is updated on every event.
                                    if (!e.Status.IsNullOrEmpty()) _StatusForm.SetSubStatus(e.Status);
                                    _StatusForm.UpdateProgress(e.PctDone);
                                };
                                _StatusForm.SetStatus("Reloading Bridge Data/Shapes");
                                sc.ImportBridgeData(distInfo);
                                _StatusForm.SetStatusComplete("Reloading Bridge Data/Shapes");
                            }
                        }
                        catch (Exception rblEx)
                        {
                            rblEx.DisplayException(_StatusForm);
                        }
                    }
                    if (_BuiltInLayersToReload.Contains(RoadsoftLayerType.Crash))
                    {
                        try
                        {
                            DistributionFileInfo distInfo = _LocalDistributionInfo.GetDistributionFileInfoForLayer(RoadsoftLayerType.Crash);
                            // Crash data is matched by using the file name as a search pattern in
                            // the top level of the distribution folder; at least one match is
                            // required before the layer is created and imported.
                            if (Directory.GetFiles(_LocalDistributionInfo.Folder, distInfo.FileName, SearchOption.TopDirectoryOnly).Length > 0)
                            {
                                // Creates the database layer first, so that ImportCrashData has a
                                // layer to load into.
                                BuiltinMapLayer.CreateDBLayer(SharedUtils.GetTatukLayerNameForLayer(RoadsoftLayerType.Crash));
                                ShapeCreator sc = new ShapeCreator();
                                sc.ShapeCreatorStatusUpdated += delegate (object sender, ShapeCreatorEventArgs e)
                                {
                                    if (!e.Status.IsNullOrEmpty()) _StatusForm.SetSubStatus(e.Status);
                                    _StatusForm.UpdateProgress(e.PctDone);
                                };
                                _StatusForm.SetStatus("Reloading Crash Data/Shapes");
                                sc.ImportCrashData(distInfo, _StatusForm);
                                // Clears the Crash_Update rows whose UpdateVersionEnum is 1, then
                                // inserts one row of two constant values.
                                string sql = @"DELETE FROM dbo.Crash_Update WHERE UpdateVersionEnum=1;
INSERT INTO dbo.Crash_Update SELECT 0, 1";
                                DALUtils.Inline.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, sql);
                                _StatusForm.SetStatusComplete("Reloading Crash Data/Shapes");
                            }
                        }
                        catch (Exception crashDataEx)
                        {
                            crashDataEx.DisplayException(_StatusForm);
                        }
                    }
                    //Now check for any signs, culverts or traffic signals that no longer sit on top of an intersection
                    try
                    {
                        // Each of the three reference checks has its own try/catch, so a failure
                        // in one is reported and the remaining checks still run.
                        _StatusForm.SetStatus("Checking for bad Sign References...");
                        CoreDBUtils.FixBadPointToIntersectionReferences("SIGN_Support");
                        _StatusForm.SetStatusComplete("Checking for bad Sign References...");
                    }
                    catch (Exception ex)
                    {
                        new Exception("Exception fixing invalid Sign References. You'll need to talk with Roadsoft Tech Support.", ex).DisplayException(_StatusForm);
                    }

                    try
                    {
                        _StatusForm.SetStatus("Checking for bad Culvert References...");
                        CoreDBUtils.FixBadPointToIntersectionReferences("Culvert");
                        _StatusForm.SetStatusComplete("Checking for bad Culvert References...");
                    }
                    catch (Exception ex)
                    {
                        new Exception("Exception fixing invalid Culvert References. You'll need to talk with Roadsoft Tech Support.", ex).DisplayException(_StatusForm);
                    }
                    try
                    {
                        _StatusForm.SetStatus("Checking for bad Traffic Signal References...");
                        CoreDBUtils.FixBadPointToIntersectionReferences("SIGNAL_Location");
                        _StatusForm.SetStatusComplete("Checking for bad Traffic Signal References...");
                    }
                    catch (Exception ex)
                    {
                        new Exception("Exception fixing invalid Traffic Signal References. You'll need to talk with Roadsoft Tech Support.", ex).DisplayException(_StatusForm);
                    }
                    Trace.WriteLine(_StatusForm.StatusList, nameof(Migration));
                    // Rebuild All Database Indexes
                    try { CommonDBUtils.RebuildDatabaseIndexes(CoreUtils.GlobalUserInfo.ConnectionInfo, _StatusForm, 10); } catch (Exception ex) { Trace.WriteLine($"Swallowed exception ({ex.GetType().Name}) Rebuilding db indexes: {ex.ToHumanReadableString()}", nameof(TalvaDorModuleManager)); }
                    // Success is recorded only after every step above, including the non-fatal
                    // ones, has been reached.
                    _MigrationStatus = FrameworkMigrationStatus.Succeeded;
                }
                catch (Exception radsoftMigrationException)
                {
                    // The accumulated status list is traced before the error is shown, so the
                    // steps reached so far are kept in the trace output.
                    Trace.WriteLine(_StatusForm.StatusList, nameof(Migration));
                    radsoftMigrationException.DisplayException(_StatusForm);
                    // A failure before the commit gives SucceededRolledBack, and a failure after
                    // it gives Failed, which later leads to the process ending.
                    if (canBeRolledBack)
                    {
                        _MigrationStatus = FrameworkMigrationStatus.SucceededRolledBack;
                    }
                    else
                    {
                        _MigrationStatus = FrameworkMigrationStatus.Failed;
                    }
                }
            };
            _Connection = new SqlConnection(((SqlServerConnectionInfo)(CoreUtils.GlobalUserInfo.ConnectionInfo)).ADONETDTCSafeConnectionString);
            _Connection.Open();
            // A serializable, named transaction is opened on a dedicated connection; it stays open
            // for the whole pre-commit part of the delegate.
            _Transaction = _Connection.BeginTransaction(IsolationLevel.Serializable, "blockingTransaction");

            DBVersionInfo dbInfo = DBVersionInfo.Load(CoreUtils.GlobalUserInfo.ConnectionInfo, _Transaction);
            // The in-migration status is written inside the same transaction, so it becomes
            // permanent only with the data commit in the delegate.
            dbInfo.UpdateRoadsoftDBStatus(_Transaction, RoadsoftDBStatus.FrameworkInMigration);

            // The map viewers are closed before the dialog starts so that nothing redraws from
            // tables while they are being rewritten.
            if (_ViewManager.Viewer != null) _ViewManager.Viewer.Close();
            if (_ViewManager.MiniMapViewer != null) _ViewManager.MiniMapViewer.Close();

            _StatusForm = new LongProcessStatusForm(processDelegate, "Starting Framework Data Migration");
            // ShowDialog blocks until the status form closes, which is why _MigrationStatus can be
            // read directly afterwards.
            _StatusForm.ShowDialog(_HostingForm);

            // Temp files are removed in every outcome, and a failure to empty the folder is only
            // traced.
            try { SharedUtils.EmptyFolder(_TempFWFolder); } catch (Exception ex) { Trace.WriteLine($"Swallowed exception ({ex.GetType().Name}) emptying temp folder: {ex.ToHumanReadableString()}", nameof(Migration)); }

            switch (_MigrationStatus)
            {
                case FrameworkMigrationStatus.Succeeded:
                    // The migration transaction was already committed, so a new one is started to
                    // mark the database OK and to save the advanced version info, which this file
                    // saves only on this path.
                    _Transaction = _Connection.BeginTransaction();
                    dbInfo.UpdateRoadsoftDBStatus(_Transaction, RoadsoftDBStatus.OK);
                    _ViewManager.CurrentFrameworkVersionInfo.Save(_Transaction);
                    _Transaction.Commit();
                    break;
                case FrameworkMigrationStatus.SucceededRolledBack:
                    // After a rolled-back run, data validation is switched off before the
                    // application reloads.
                    ValidateDataUtils.SkipValidation = true;
                    MessageBox.Show(_HostingForm,
                                    "The Framework Migration failed but data changes were successfully rolled back.",
                                    "Migration Failed", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    break;
                case FrameworkMigrationStatus.Failed:
                    {
                        // SqlTransaction clears Connection once it has been committed or rolled
                        // back; since Failed only arises after the commit, a new transaction is
                        // normally started here.
                        if (_Transaction.Connection == null)
                        {
                            _Transaction = _Connection.BeginTransaction();
                        }

                        dbInfo.UpdateRoadsoftDBStatus(_Transaction, RoadsoftDBStatus.HadMigrationErrors);
                        _Transaction.Commit();

                        MessageBox.Show(_HostingForm,
                                        "The Framework Migration failed...database needs to be restored..",
                                        "Migration Failed", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        ViewManager.MigrationFailed = true;
                        // Environment.FailFast ends the process immediately, so the break and the
                        // code below it are never reached on this path.
                        Environment.FailFast("Roadsoft Migration Failed...database needs to be restored.");
                        break;
                    }
            }
            _Connection.Close();
            if (_MigrationStatus == FrameworkMigrationStatus.Succeeded)
            {
                // Only a successful run checks for unmigrated data; its count decides both the
                // report note in the message and whether the migration summary is shown.
                _UnmigratedData = MIUtils.CheckForUnmigratedData();
                string reportLink = string.Empty;

                // With no unmigrated data, reportLink stays empty and the message goes straight
                // from the success line to the statistics question.
                if (_UnmigratedData.Count > 0)
                {
                    reportLink = @"=============================================
One or more data types did not migrate completely or was changed.
To view any data that did not migrate completely or was changed,
choose Migration Summary from the Asset Management menu.
=============================================

";
                }
                string message = $@"Framework Migration was successful.

{reportLink}To get a better idea on how Roadsoft is being utilized,
the Roadsoft development team would like some basic data statistics.

Would you like to upload your Roadsoft Data Statistics now?";
                using (UploadRoadsoftStatsForm uploadRoadsoftStatsForm = new UploadRoadsoftStatsForm(_ViewManager.CurrentFrameworkVersionInfo, "Migration Successful. Upload DB Statistics?", message))
                {
                    uploadRoadsoftStatsForm.ShowDialog(_HostingForm);
                }

                ValidateDataUtils.ValidateDefaultAliases(_HostingForm, true);
                _ViewManager.ProcessPostImport(new object[] { "Migration" });
                ValidateDataUtils.ShowMigrationSummary = _UnmigratedData.Count > 0;
            }
            // Every path that does not end in FailFast, including the rolled-back one, requests a
            // full restart of the main form.
            _ViewManager.RequestMainFormReload(RestartMode.FullRestart);
        }

        #region private methods

        /// <summary>
        /// Runs the checks in order and stops at the first refusal; false aborts the migration
        /// before any database work has been done.
        /// </summary>
        private bool PrepareForMigration()
        {
            if (!Prepare_CheckForOtherUsers()) return false;
            if (!Prepare_EnsureFWData()) return false;
            _BuiltInLayersToReload = GetLayersToReload();
            if (_BuiltInLayersToReload.Count > 0)
            {
                // The user can narrow the list of layers in the dialog; any result other than OK
                // cancels the whole migration.
                using (ReloadBuiltInLayersForm rblf = new ReloadBuiltInLayersForm(_BuiltInLayersToReload))
                {
                    if (rblf.ShowDialog(_HostingForm) != DialogResult.OK)
                    {
                        return false;
                    }
                    _BuiltInLayersToReload = rblf.BuiltInLayersToReload;
                }
            }

            return true;
        }

        /// <summary>
        /// Zero session rows lets the migration continue silently; otherwise the sessions are
        /// shown, and only a Cancel result aborts.
        /// </summary>
        private bool Prepare_CheckForOtherUsers()
        {
            using (DataTable dt = _ViewManager.UserSessionInfo.GetUserSessionsTable())
            {
                if (dt.Rows.Count > 0)
                {
                    string message = string.Format(System.Globalization.CultureInfo.InvariantCulture, "There appears to be at least one other person connected to the same Roadsoft database as you: {0}." + Environment.NewLine + Environment.NewLine + "They should close Roadsoft before you continue with the migration.", CoreUtils.GlobalUserInfo.ConnectionInfo.ToString());
                    DataTableFormArguments args = new DataTableFormArguments() { DataTable = dt, OKButtonText = "Continue Anyway", CancelButtonText = "Cancel Import", FormCaption = "Possible Other Users Using Database", Message = message, ShowFormControlButton = false };
                    using (var frm = new DataTableForm(args))
                    {
                        if (frm.ShowDialog(_HostingForm) == DialogResult.Cancel)
                        {
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Looks up local data using a clone set to the target version, so a failed lookup leaves
        /// the live version info untouched.
        /// </summary>
        private bool Prepare_EnsureFWData()
        {
            //Make a copy of the current fw version and set the mapversion to the value being migrated to
            FWVersionInfo fwVersionInfo = _ViewManager.CurrentFrameworkVersionInfo.Clone();
            fwVersionInfo.MapVersion = _ExpectedFWVer.ToString();
            fwVersionInfo.MapMigrationVersion = "24";

            //Look in the current Roadsoft folder to see if the appropriate FW data files are present
            _LocalDistributionInfo = CoreDBUtils.GetLocalDataDistributionInfo(_ViewManager.HostingForm, fwVersionInfo, FrameworkLoadType.Prepare);
            if (_LocalDistributionInfo == null)
            {
                MessageBox.Show(_HostingForm, "New Framework Data Not Found...Unable to migrate at this time.", "Framework Data Not Found", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            //Make sure the migration properties are updated,
            // they need to always stay one mapversion behind what the map version is migrating to
            string fromMapVer = _ViewManager.CurrentFrameworkMapVersion;
            // The value read here is discarded.
            _ = _ViewManager.CurrentFrameworkMapMigrationVersion;
            // A map version of 17 jumps to 20, and any other value goes up by one; for example, 25
            // becomes 26.
            int newMapVer = int.Parse(_ViewManager.CurrentFrameworkVersionInfo.MapVersion);
            if (newMapVer == 17)
                newMapVer = 20;
            else
                newMapVer++;
            // These changes go to the live version info before any transaction is opened; the
            // migration loop reads them back as its starting version.
            _ViewManager.CurrentFrameworkVersionInfo.MapVersion = newMapVer.ToString();
            _ViewManager.CurrentFrameworkVersionInfo.MapMigrationVersion = fromMapVer;

            //get the new distribution version, license string, projection string, jurisdiction name
            _ViewManager.CurrentFrameworkVersionInfo.DistributionVersion = _LocalDistributionInfo.FrameworkVersionInfo.DistributionVersion;
            _ViewManager.CurrentFrameworkVersionInfo.LicenseString = _LocalDistributionInfo.FrameworkVersionInfo.LicenseString;
            _ViewManager.CurrentFrameworkVersionInfo.Projection = _LocalDistributionInfo.FrameworkVersionInfo.Projection;
            _ViewManager.CurrentFrameworkVersionInfo.JurisdictionName = _LocalDistributionInfo.FrameworkVersionInfo.JurisdictionName;

            return true;
        }

        /// <summary>
        /// Every drop runs on _Transaction, so a rollback before the commit restores the report
        /// tables from the previous run.
        /// </summary>
        private void DropOldMigrationTables()
        {
            CommonDBUtils.DropTable(_Transaction, "dbo.MIGR_SegmentsNotMigrated");
            CommonDBUtils.DropTable(_Transaction, "dbo.MIGR_ProjectNotMigrated");
            CommonDBUtils.DropTable(_Transaction, "dbo.MIGR_ROAD_AADT");
            CommonDBUtils.DropTable(_Transaction, "dbo.MIGR_ROAD_ADT");
            CommonDBUtils.DropTable(_Transaction, "dbo.MIGR_ROAD_Alias");
            CommonDBUtils.DropTable(_Transaction, "dbo.MIGR_ROAD_CurbGutter");
            CommonDBUtils.DropTable(_Transaction, "dbo.MIGR_ROAD_GenericFields");
            CommonDBUtils.DropTable(_Transaction, "dbo.MIGR_ROAD_SegmentCustomFields");
            CommonDBUtils.DropTable(_Transaction, "dbo.MIGR_ROAD_History");
            CommonDBUtils.DropTable(_Transaction, "dbo.MIGR_ROAD_IBR");
            CommonDBUtils.DropTable(_Transaction, "dbo.MIGR_ROAD_OtherRatings");
            CommonDBUtils.DropTable(_Transaction, "dbo.MIGR_ROAD_Restriction");
            CommonDBUtils.DropTable(_Transaction, "dbo.MIGR_ROAD_ScheduledMaintenance");
            CommonDBUtils.DropTable(_Transaction, "dbo.MIGR_ROAD_Shoulder");
            CommonDBUtils.DropTable(_Transaction, "dbo.MIGR_ROAD_SurfaceDesign");
            CommonDBUtils.DropTable(_Transaction, "dbo.MIGR_ROAD_Traffic");
            CommonDBUtils.DropTable(_Transaction, "dbo.MIGR_ChangedCulverts");
            CommonDBUtils.DropTable(_Transaction, "dbo.MIGR_DrivewaysNotMigrated");
            CommonDBUtils.DropTable(_Transaction, "dbo.MIGR_ChangedSupports");
            CommonDBUtils.DropTable(_Transaction, "dbo.MIGR_ChangedPtPMarks");
            CommonDBUtils.DropTable(_Transaction, "dbo.MIGR_PMARK_LinearNotMigratedNew");
            CommonDBUtils.DropTable(_Transaction, "dbo.MIGR_SidewalkNotMigrated");
            CommonDBUtils.DropTable(_Transaction, "dbo.MIGR_TCOUNTSegmentsNotMigrated");
            CommonDBUtils.DropTable(_Transaction, "dbo.MIGR_ChangedTrafficCounts");
            CommonDBUtils.DropTable(_Transaction, "dbo.MIGR_ChangedTraffSigs");
            CommonDBUtils.DropTable(_Transaction, "dbo.MIGR_GrailsNotMigrated");
            CommonDBUtils.DropTable(_Transaction, "dbo.MIGR_InvSegsNotMigrated");
            CommonDBUtils.DropTable(_Transaction, "dbo.MIGR_SurfSegsNotMigrated");
            CommonDBUtils.DropTable(_Transaction, "dbo.MIGR_RatingSegsNotMigrated");
            CommonDBUtils.DropTable(_Transaction, "dbo.MIGR_RoadNetworksNotMigrated");
            CommonDBUtils.DropTable(_Transaction, "dbo.MIGR_TCOUNTSegmentNotMigrated");
            // The issues shape table is cleared through the same procedure used for TTK_RptSeg,
            // but here inside the transaction.
            DALUtils.Procs.ExecuteNonQuery(_Transaction, "dbo.FW_DeleteShapeTables", "@ShapeTableName", "TTK_FW_MIGRIssues");
        }
        #endregion
    }
}
