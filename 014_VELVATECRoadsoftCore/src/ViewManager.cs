/*
 * Coordinates the main map viewer. It owns the current View and its map layers, the three
 * rubberband selection tools, the map interaction mode and the mouse-driven coordinate readout,
 * and it turns UI requests into events that the hosting form handles. The constructor sets the
 * viewer first, which hooks its mouse events, then sets the projection from the framework version
 * info, then assigns CurrentView, which builds the circle and lasso rubberbands before SetMapMode
 * enables one of them. A mode change takes two steps: setting MapMode only raises MapModeChanging,
 * and MapModeCanChange stores the value and reconfigures the viewer and rubberbands. Requests for
 * modules, reports, finds, reloads and post-import work are relayed as events without further
 * handling here, and Dispose unhooks form, viewer, view and rubberband handlers under a lock.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using DALRINOR.AzureStorage;
using DALRINOR.Common;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Exceptions;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Common.WinForms;
using DALRINOR.Common.WinForms.Rubberband;
using DALRINOR.Entity;
using DALRINOR.ExceptionHandling.WinForms;
using DALRINOR.MapComponent;
using DALRINOR.Roadsoft.Shared.PCL;
using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.WinForms;
using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Core.DAL;
using VELVATEC.Roadsoft.Core.EntityMirroring;
using VELVATEC.Roadsoft.Core.Filter;
using VELVATEC.Roadsoft.Core.Properties;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.FileStore;
using VELVATEC.Tatuk;
using VELVATEC.Tatuk.Edit;
using WeifenLuo.WinFormsUI.Docking;
using ModuleIDs = VELVATEC.Roadsoft.Core.EntityMirroring.Plugins.ModuleIDs;

namespace VELVATEC.Roadsoft.Core
{
    /// <summary>
    /// Sealed, so the private Dispose(bool) has no derived overrides. Coordinate, CoordinateChanged
    /// and related members serve ICoordinateProvider, IncludeEntityMirrorPlugin serves
    /// IEntityMirrorPluginLoader, and PropertyChanged is raised only by the setters that call
    /// OnPropertyChanged.
    /// </summary>
    public sealed class ViewManager : ICoordinateProvider, IEntityMirrorPluginLoader, IDisposable, INotifyPropertyChanged
    {
        #region Nested Types
        /// <summary>
        /// Carries the RestartMode passed to RequestMainFormReload to subscribers of
        /// MainFormReloadRequest.
        /// </summary>
        public class ReloadRequestEventArgs : EventArgs
        {
            public RestartMode Mode { get; set; }
        }

        /// <summary>
        /// Carries the proposed mode to MapModeChanging subscribers, after the MapMode setter has
        /// applied its road-layer substitution; the value is read-only once built.
        /// </summary>
        public class MapModeChangingEventArgs : EventArgs
        {
            public MapModeChangingEventArgs(MapMode value)
            {
                this.MapMode = value;
            }

            public virtual MapMode MapMode { get; }
        }

        /// <summary>
        /// Unlike the other handler types here, this one has no sender parameter; subscribers
        /// receive only the args.
        /// </summary>
        public delegate void ReloadRequestEventHandler(ReloadRequestEventArgs mode);

        public delegate void MapModeChangingEventHandler(object sender, MapModeChangingEventArgs e);
        #endregion

        #region Public Events

        /// <summary>
        /// Raised from the CurrentView setter after PropertyChanged, each time a different view is
        /// stored, including null.
        /// </summary>
        public event EventHandler CurrentViewChanged;

        private void OnCurrentViewChanged()
        {
            CurrentViewChanged?.Invoke(this, EventArgs.Empty);
        }

        public event ReloadRequestEventHandler MainFormReloadRequest;

        /// <summary>
        /// The args object is only built when at least one subscriber exists.
        /// </summary>
        private void OnMainFormReloadRequest(RestartMode mode)
        {
            if (MainFormReloadRequest != null)
            {
                var args = new ReloadRequestEventArgs { Mode = mode };
                MainFormReloadRequest(args);
            }
        }

        /// <summary>
        /// Raised by RequestShowMapForms with this manager as sender and empty args.
        /// </summary>
        public event EventHandler ShowMapFormsEventHandler;

        private void OnShowMapFormRequest()
        {
            ShowMapFormsEventHandler?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Raised by RequestFind with ModuleInfo.Empty; the manager itself opens nothing.
        /// </summary>
        public event ModuleFindRequestEventHandler FindRequested;

        private void OnModuleFindRequested(RoadsoftModuleType module, ModuleInfo moduleInfo)
        {
            FindRequested?.Invoke(module, moduleInfo);
        }

        /// <summary>
        ///     Occurs when a module form is requested.
        /// </summary>
        public event ModuleRequestEventHandler ModuleRequested;

        /// <summary>
        /// Only RequestModule calls this, after it has rejected a null requestor or moduleInfo.
        /// </summary>
        private void OnModuleRequested(object requestor, RoadsoftModuleType module, ModuleInfo moduleInfo)
        {
            ModuleRequested?.Invoke(requestor, module, moduleInfo);

        }

        public event ProcessPostImportEventHandler PostImportProcessingRequested;

        /// <summary>
        /// Reached from ProcessPostImport; the parameter array is forwarded unchanged and not
        /// checked.
        /// </summary>
        private void OnPostImportProcessingRequested(object[] parms)
        {
            PostImportProcessingRequested?.Invoke(parms);

        }

        public event ReportRequestedEventHandler ReportRequested;

        /// <summary>
        /// Reached from RequestReport; module, report ID and arguments are forwarded unchanged and
        /// not checked for null.
        /// </summary>
        private void OnReportRequested(RoadsoftModuleType module, string reportID, object[] args)
        {
            ReportRequested?.Invoke(module, reportID, args);
        }

        public event EventHandler InterchangeLoadRequested;

        /// <summary>
        /// RequestInterchangeLoad passes this manager as owner and a fresh empty EventArgs.
        /// </summary>
        private void OnInterchangeLoadRequested(object owner, EventArgs e)
        {
            InterchangeLoadRequested?.Invoke(owner, e);
        }

        /// <summary>
        /// Raised by the MapMode setter in place of storing the mode; a subscriber completes the
        /// change by calling MapModeCanChange.
        /// </summary>
        private void OnMapModeChanging(MapMode value)
        {
            MapModeChanging?.Invoke(this, new MapModeChangingEventArgs(value));
        }

        public event MapModeChangingEventHandler MapModeChanging;
        #endregion

        #region Methods
        /// <summary>
        /// The order of steps matters. Viewer is set first, so the mouse handlers are hooked and
        /// the CurrentView setter can build the circle and lasso rubberbands on it. The rectangle
        /// rubberband is created next, and only then SetMapMode runs, because it touches all three
        /// rubberbands.
        /// </summary>
        public ViewManager(Form invoker, DRAROVEL_ViewerWnd viewer, LoadedPluginsInfoList loadedPluginsInfoList, string referenceDistanceUnits, UserSessionInfo userSessionInfo)
        {
            // Goes through the Viewer setter, which hooks MouseMove, MouseDown and the MouseWheel
            // of the viewer's form; no view exists yet, so nothing is handed to a view here.
            Viewer = viewer;

            _ReferenceDistanceUnits = referenceDistanceUnits;
            _LoadedPluginsInfoList = loadedPluginsInfoList;

            _Invoker = invoker;
            // KeyPreview makes the form receive key events before the focused control, so
            // _Invoker_KeyDown sees the A, S and D shortcuts wherever focus is.
            _Invoker.KeyPreview = true;
            _Invoker.KeyDown += _Invoker_KeyDown;

            _UserSessionInfo = userSessionInfo;

            // Captured on the constructing thread; when that is the UI thread, this is the
            // WinForms context exposed through UIContext.
            _UIContext = SynchronizationContext.Current;

            _CurrentDistributionInfo = new DistributionInfo();
            // Publishes this manager's framework version info statically through CoreDBUtils,
            // where the Azure helper below reads its jurisdiction code.
            CoreDBUtils.CurrentFWVersionInfo = _CurrentDistributionInfo.FrameworkVersionInfo;

            AzureStorageDocsHelper.Initialize(SharedUtils.AzureContainerKey,
                CoreDBUtils.CurrentFWVersionInfo.JurisdictionCode);

            // Projection text that parses as a whole number is used as an EPSG code, so "4326"
            // calls SetCSByEPSG(4326); any other text is passed as WKT. An empty projection skips
            // all of this. Any exception is traced and swallowed, so a bad projection never stops
            // construction.
            try
            {
                if (!string.IsNullOrEmpty(_CurrentDistributionInfo.FrameworkVersionInfo.Projection))
                {
                    int epsg = 0;
                    if (int.TryParse(_CurrentDistributionInfo.FrameworkVersionInfo.Projection, out epsg))
                    {
                        Trace.WriteLine("Setting Viewer Projection to EPSG: " + epsg, GetType().Name);
                        Viewer.SetCSByEPSG(epsg);
                    }
                    else
                    {
                        Trace.WriteLine("Setting Viewer Projection to: " + _CurrentDistributionInfo.FrameworkVersionInfo.Projection, GetType().Name);
                        Viewer.SetCSByWKT(_CurrentDistributionInfo.FrameworkVersionInfo.Projection);
                    }

                    // This fallback runs only when neither EPSG nor WKT gave a known system. It
                    // tries the first .prj file returned from the local framework data folder;
                    // with no folder or no .prj files, the viewer keeps the unknown system.
                    if (Viewer.CS.EPSG == DRAROVEL_Utils.CSUnknownCoordinateSystem.EPSG)
                    {
                        string fwDataDir = SharedUtils.FrameworkDataLocalFolder;
                        if (Directory.Exists(fwDataDir))
                        {
                            string[] prjFiles = Directory.GetFiles(fwDataDir, "*.prj");

                            if (prjFiles != null && prjFiles.Length > 0)
                            {
                                Trace.WriteLine("Setting Viewer Projection to data from file: " + prjFiles[0], GetType().Name);
                                Viewer.SetCSByWKTFile(prjFiles[0]);
                            }
                        }
                    }
                    
                    Trace.WriteLine("Viewer Projection has been set to: " + Environment.NewLine + Viewer.CS.PrettyWKT, GetType().Name);
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine("Swallowed exception (" + e.GetType().Name + ") Setting the viewer's Projection: " + e.ToHumanReadableString(), GetType().Name);
            }

            // Assigning through the setter hooks the view's Disposed and layer events and creates
            // the circle and lasso rubberbands on its ScratchLayer.
            CurrentView = View.Create(CoreUtils.GlobalUserInfo.CurrentViewInfo, invoker, viewer, LoadedPluginsInfo);

            _MapRectangleRubberband = new MapRectangleRubberband(viewer);
            _MapRectangleRubberband.Finished += _MapRubberband_Finished;

            // _MapMode already holds SelectPointRectangle from its initializer, so this puts the
            // viewer in Select mode with only the rectangle rubberband enabled.
            SetMapMode(Core.MapMode.SelectPointRectangle);

            // Sets a static data access layer that is shared through DALShared.
            DALShared.OMDAL = new SharedSQLServerDataAccessLayer();

            _SelectionHandler = new ModuleSelectionHandler();

            // Handles map selections requested from elsewhere. It looks up the layer for the
            // requested type, makes it the active layer and highlights the shape unless the layer
            // belongs to an entity-mirror module. It then either moves the already open module to
            // the asset or shows the module on it. Nothing happens when the view has no built-in
            // layer of that type, and any exception is shown to the user rather than thrown.
            _SelectionHandler.SelectionRequested += (object sender, MapSelectionChangedEventArgs args) =>
            {
                try
                {
                    BuiltinMapLayer layer = (CurrentView.MapLayers[args.LayerType] as BuiltinMapLayer);

                    RoadsoftModuleType moduleType = args.LayerType.GetModuleForLayer();

                    if (layer != null)
                    {
                        CurrentView.ActiveLayer = layer;

                        if (!layer.RSLayerType.IsEntityMirrorModule)
                        {
                            // The asset ID is turned into text and mapped to the layer's shape UID
                            // before the shape is selected.
                            int uid = layer.GetUIDForID(args.ModuleAssetID.ToString());
                            layer.SelectShape(uid);
                        }

                        //Setup from the FindRequested handler does not work for the selection handler use case
                        //because the module hasn't been opened yet so we just default to a base ModuleInfo object
                        ModuleInfo moduleInfo = new ModuleInfo(args.ModuleAssetID);
                        var mod = GenericModuleUtilities.PluginManager.GetModule(moduleType);
                        // An open module just switches to the new record; a closed one is opened
                        // on it.
                        if (mod.IsModuleOpen())
                        {
                            mod.SetCurrentModuleInfo(moduleInfo);
                        }
                        else
                        {
                            mod.Show(moduleInfo);
                        }
                        
                    }
                }
                catch (Exception e)
                {
                    CommonUtils.DisplayException(e);
                }
            };

            // Registers the handler statically, so other code reaches it through SelectionHandler.
            SelectionHandler.ModSelectionHandler = (IModuleSelectionHandler)_SelectionHandler;
            
        }

        /// <summary>
        /// The plugin is always added to the loaded list. Layer work happens only when the
        /// framework is not a region and the layer type ID is below 1000: ID 42 gets a layer, while
        /// ID 1000 is only recorded. The layer is loaded into the current view only if it is
        /// missing, so repeated calls add no duplicate. Defaults are added to existing views
        /// whether or not a current view exists.
        /// </summary>
        public void IncludeEntityMirrorPlugin(LoadedPluginInfo loadedPlugin, IEntityMirrorRoadsoftModuleManager emModManager, IDBConnectionProvider connectionInfo)
        {
            LoadedPluginsInfo.Add(loadedPlugin);

            if (!CurrentFrameworkVersionInfo.IsRegion && emModManager.RSLayerType.ID < 1000)
            {
                if (CurrentView != null)
                {
                    // A local is passed because a property can't be passed by ref; a replacement
                    // written to cv is not stored back into CurrentView.
                    View cv = CurrentView;

                    if (!CurrentView.MapLayers.Contains(emModManager.RSLayerType))
                    {
                        View.LoadBuiltInLayer(ref cv, emModManager.RSLayerType);
                    }
                }

                View.AddLayerDefaultsToExistingViews(connectionInfo, (int)emModManager.RSLayerType, emModManager.RSLayerType.Name);
            }
        }

        public void ProcessPostImport(object[] parms)
        {
            OnPostImportProcessingRequested(parms);
        }

        /// <summary>
        /// Backing field; assign through CurrentView so event hooks and rubberbands stay in step
        /// with the view.
        /// </summary>
        private View _CurrentView;
        private Form _Invoker = null;
        /// <summary>
        /// Written only by MapModeCanChange and Dispose; the MapMode setter compares against it but
        /// leaves the change to MapModeChanging subscribers.
        /// </summary>
        private MapMode _MapMode = MapMode.SelectPointRectangle;
        private DRAROVEL_ViewerWnd _Viewer = null;
        private DRAROVEL_ViewerWnd _MiniMapViewer = null;
        /// <summary>
        /// When true, a finished rubberband adds to the current selection unless Alt is held.
        /// </summary>
        private bool _StickySelectionMode = false;
        private CircleRubberband _CircleRubberband = null;
        private LassoRubberband _LassoRubberband = null;
        private MapRectangleRubberband _MapRectangleRubberband = null;
        private SynchronizationContext _UIContext;
        private DistributionInfo _CurrentDistributionInfo;
        /// <summary>
        /// Set to true by UpdateSelectionFromLegacySyncTable and UpdateSelectionForBasemapLayer.
        /// </summary>
        private bool _STFU = false;
        private string _LastBackupRestorePath = null;
        private string _ReferenceDistanceUnits;
        private LoadedPluginsInfoList _LoadedPluginsInfoList;
        private PhotoStoreManager _PhotoStoreManager;
        /// <summary>
        /// Static, so shared by every instance; RunStartupTasks skips the startup tasks while
        /// MigrationInProgress is set.
        /// </summary>
        public static bool MigrationInProgress = false;
        public static bool MigrationFailed = false;
        private bool _MigrationRequired = false;
        /// <summary>
        /// Null until AddStartupTask or StartupTaskList first creates it.
        /// </summary>
        private List<Action> _StartupTasks;
        private Action _MigrationTask;

        private bool _QuickLoad = false;
        private bool _InitializingLayers = false;

        /// <summary>
        /// Static: each new manager overwrites the value that every instance returns from
        /// UserSessionInfo.
        /// </summary>
        private static UserSessionInfo _UserSessionInfo = null;

        [NonSerialized()] private ModuleSelectionHandler _SelectionHandler;

        /// <summary>
        /// Add a Task to be executed on Startup.
        /// </summary>
        /// <param name="task"></param>
        public void AddStartupTask(Action task)
        {
            // Lazy creation matches StartupTaskList, so tasks added either way land in the same
            // list. Duplicate tasks are kept and run once per entry.
            if (_StartupTasks == null)
            {
                _StartupTasks = new List<Action>();
            }

            _StartupTasks.Add(task);
        }

        private void BindToMapLayer(RSMapLayer layer)
        {
            // CurrentView_MapLayer_Disposing removes this subscription again, so a layer that
            // disposes on its own leaves no handler behind.
            layer.Disposing += CurrentView_MapLayer_Disposing;
        }

        public void ImportDistributionLayer(RSMapLayer mapLayer)
        {
            // A layer not yet on the viewer is imported later, when it raises AddedToViewer; the
            // sender is cast back to the layer.
            if (!mapLayer.IsOnViewer)
            {
                mapLayer.AddedToViewer += (sender, e) => ImportDistributionLayer((RSMapLayer)sender);
                return;
            }

            // Saved so the finally block restores it on an early return or an escaping exception.
            Cursor gotOld = HostingForm.Cursor;
            try
            {
                // Null means there is no usable local copy of the basemap distribution; the user
                // is warned and nothing is imported.
                DistributionInfo distInfo = CoreDBUtils.GetLocalDataDistributionInfo(HostingForm, CurrentFrameworkVersionInfo, FrameworkLoadType.Basemap);

                if (distInfo == null)
                {
                    MessageBox.Show(HostingForm, "Unable to import '" + mapLayer.DisplayName + "' without a valid local copy of your Framework map/distribution.", "Notice:", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                DistributionFileInfo shapesInfo = distInfo.GetDistributionFileInfoForLayer(mapLayer.RSLayerType);

                if (shapesInfo == null)
                {
                    // Propagates to the caller; only the cursor is restored on the way out.
                    throw new CoreException("No distribution files found for the '" + mapLayer.RSLayerType.ToString() + "' layer.");
                }

                HostingForm.Cursor = Cursors.WaitCursor;

                using (ProgressHelper phelper = new ProgressHelper("Loading Shapes to '" + mapLayer.RSLayerType.ToString() + "' layer...", HostingForm))
                {
                    phelper.SetMainStatus(ProgressHelper.NO_PROGRESS);
                    shapesInfo.ImportShapeFileToDatabase(_Viewer, mapLayer);

                    // Intersection layers need extra setup after their shapes load. The SQL adds a
                    // Label column to the feature table when it is missing and updates the layer's
                    // ShapeType row. Then the layer refills its user feature table and conditional
                    // visibility data. The direct cast throws InvalidCastException if the layer is
                    // not a BuiltinMapLayer.
                    if (mapLayer.RSLayerType == RoadsoftLayerType.Intersection)
                    {
                        // create label column
                        String cmdStr = "IF NOT EXISTS (SELECT * FROM Information_SCHEMA.columns WHERE Table_name='TTK_Intersection_FEA' AND column_name='Label')\r\n" +
                        "\tALTER TABLE RSUser.TTK_Intersection_FEA ADD Label varchar(254) NULL;\r\n" +
                        "UPDATE RSUser.ttkGISLayerSQL SET ShapeType=2 WHERE Name='TTK_Intersection';";
                        VELVATEC.Common.DB.DALUtils.Inline.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, cmdStr, null);
                        BuiltinMapLayer bml = (BuiltinMapLayer)mapLayer;

                        bml.PopulateUserFeatureTable();
                        bml.UpdateConditionalVisibilityData();

                    }
                }

            }
            finally
            {
                HostingForm.Cursor = gotOld;
            }
        }

        /// <summary>
        /// Only additions are handled: the new layer's Disposing event is bound. Removals need
        /// nothing here, because each layer unbinds itself when it disposes. Errors are shown
        /// against the invoking form.
        /// </summary>
        private void CurrentView_MapLayers_ListChanged(object sender, System.ComponentModel.ListChangedEventArgs e)
        {
            try
            {
                if (e.ListChangedType == ListChangedType.ItemAdded)
                {
                    RSMapLayer mapLayer = _CurrentView.MapLayers[e.NewIndex];
                    System.Diagnostics.Trace.WriteLine("ViewManager.CurrentView_MapLayers_ListChanged, adding: " + mapLayer.ToString(), GetType().Name);
                    BindToMapLayer(mapLayer);
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, _Invoker);
            }
        }

        /// <summary>
        /// Clearing through the setter unhooks this view's events and disposes its circle and lasso
        /// rubberbands when the view goes away on its own.
        /// </summary>
        private void _CurrentView_Disposed(object sender, EventArgs e)
        {
            CurrentView = null;
        }

        private void CurrentView_MapLayer_Disposing(object sender, EventArgs e)
        {
            try
            {
                RSMapLayer layer = (RSMapLayer)sender;
                System.Diagnostics.Trace.WriteLine("ViewManager.CurrentView_MapLayer_Disposing: " + layer.ToString(), GetType().Name);
                UnbindFromMapLayer(layer);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, _Invoker);
            }
        }

        /// <summary>
        /// Picks the viewer mode and rubberband from the stored _MapMode, so the field must hold
        /// the new mode before this runs, as MapModeCanChange arranges; the argument appears only
        /// in the error message. All rubberbands are disabled first, so at most one stays enabled.
        /// For example, SelectCircle gives Select mode with only the circle rubberband on, while
        /// Pan gives Drag mode with none on.
        /// </summary>
        private void SetMapMode(MapMode value)
        {
            _MapRectangleRubberband.Enabled = false;
            _CircleRubberband.Enabled = false;
            _LassoRubberband.Enabled = false;

            switch (_MapMode)
            {
                case Core.MapMode.SelectPointRectangle:
                // Attribute selection also uses the rectangle rubberband.
                case Core.MapMode.SelectByAttribute:
                    _Viewer.Mode = DRAROVEL_ViewerMode.Select;
                    _MapRectangleRubberband.Enabled = true;
                    break;
                case Core.MapMode.SelectCircle:
                    _Viewer.Mode = DRAROVEL_ViewerMode.Select;
                    _CircleRubberband.Enabled = true;
                    break;
                case Core.MapMode.SelectLasso:
                    _Viewer.Mode = DRAROVEL_ViewerMode.Select;
                    _LassoRubberband.Enabled = true;
                    break;
                // Polygon selection and SingleSelect enable no rubberband, so no Finished event
                // comes from a rubberband in these modes.
                case Core.MapMode.SelectPolygon:
                    _Viewer.Mode = DRAROVEL_ViewerMode.Select;
                    break;
                case Core.MapMode.Pan:
                    _Viewer.Mode = DRAROVEL_ViewerMode.Drag;
                    break;
                case Core.MapMode.SingleSelect:
                    _Viewer.Mode = DRAROVEL_ViewerMode.Select;
                    break;
                case Core.MapMode.Zoom:
                    _Viewer.Mode = DRAROVEL_ViewerMode.Zoom;
                    break;
                case Core.MapMode.ZoomEx:
                    _Viewer.Mode = DRAROVEL_ViewerMode.ZoomEx;
                    break;
                // Editing and measuring both put the viewer in its Edit mode.
                case Core.MapMode.Edit:
                case Core.MapMode.MeasureTool:
                    _Viewer.Mode = DRAROVEL_ViewerMode.Edit;
                    break;
                default:
                    // A mode not listed throws before the viewer mode changes, leaving all
                    // rubberbands disabled.
                    throw new NotImplementedException("Unknown/Unhandled MapMode enumeration value: '" + value.ToString() + "'");
            }
        }

        /// <summary>
        /// Opens the filter builder form & applies current results for layer if accepted.
        /// </summary>
        /// <param name="mapLayer"></param>
        public void ShowFilterBuilder(BuiltinMapLayer mapLayer)
        {
            // A layer without a filter builder gets an error box instead of the form.
            if (mapLayer.FilterBuilder == null)
            {
                MessageBox.Show(_Invoker, "No Filter Builder available for layer: " + mapLayer.DisplayName, "Show Filter Builder", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            FilterBuilderForm.ShowFilterBuilder(mapLayer, _Invoker);

            // Once the form has closed, a builder whose ID is still 0 is cleared.
            if (mapLayer.FilterBuilder.ID == 0)
                mapLayer.FilterBuilder.Clear();
        }

        public void ShowFilterBuilder()
        {
            // Direct cast: throws InvalidCastException when the active layer is not a
            // BuiltinMapLayer.
            ShowFilterBuilder((BuiltinMapLayer)_CurrentView.ActiveLayer);
        }

        private void UnbindFromMapLayer(RSMapLayer layer)
        {
            layer.Disposing -= CurrentView_MapLayer_Disposing;
        }

        public void UpdateSelectionFromLegacySyncTable(RoadsoftLayerType layerType)
        {
            // The as-cast yields null for a missing or non-built-in layer, and the method then
            // returns without changes.
            BuiltinMapLayer mapLayer = (_CurrentView.MapLayers[layerType] as BuiltinMapLayer);

            if (mapLayer == null)
                return;

            _STFU = true;
            mapLayer.UpdateFromLegacySyncTable();
        }

        public void UpdateSelectionForBasemapLayer(RoadsoftLayerType layerType)
        {
            // Takes the same steps as UpdateSelectionFromLegacySyncTable.
            BuiltinMapLayer mapLayer = (_CurrentView.MapLayers[layerType] as BuiltinMapLayer);

            if (mapLayer == null)
                return;

            _STFU = true;
            mapLayer.UpdateFromLegacySyncTable();
        }

        public void RequestMainFormReload(RestartMode mode)
        {
            OnMainFormReloadRequest(mode);
        }

        public void RequestShowMapForms()
        {
            OnShowMapFormRequest();
        }

        /// <summary>
        /// Method call to request a Find window for Miles or Inventory.
        /// </summary>
        /// <param name="module">Requested module type</param>
        public void RequestFind(RoadsoftModuleType module)
        {
            // ModuleInfo.Empty requests the module without a specific record.
            OnModuleFindRequested(module, ModuleInfo.Empty);
        }

        /// <summary>
        /// Method call to request a specified module form.
        /// </summary>
        /// <param name="requestor">
        /// An object to identify the form/control/class/etc requesting the module form. The div/form that
        /// will hold the requested form will use this object to determine if it's allowable to
        /// select/highlight itself after requesting a module form. For example, if this object is a MapForm
        /// then the form will not select it's self when the module starts up. If the object is anything
        /// else, the form will select it's self.
        /// </param>
        /// <param name="module">Requested module type</param>
        /// <exception cref="ArgumentNullException"></exception>
        public void RequestModule(object requestor, RoadsoftModuleType module)
        {
            // Passes ModuleInfo.Empty, so only the requestor can trigger the null check below.
            RequestModule(requestor, module, ModuleInfo.Empty);
        }

        /// <summary>
        /// Method call to request a specified module form.
        /// </summary>
        /// <param name="requestor">
        /// An object to identify the form/control/class/etc requesting the module form. The div/form that
        /// will hold the requested form will use this object to determine if it's allowable to
        /// select/highlight itself after requesting a module form. For example, if this object is a MapForm
        /// then the form will not select it's self when the module starts up. If the object is anything
        /// else, the form will select it's self.
        /// </param>
        /// <param name="module">Requested module type</param>
        /// <param name="moduleInfo">Module info object specified to select an individual module</param>
        /// <exception cref="ArgumentNullException"></exception>
        public void RequestModule(object requestor, RoadsoftModuleType module, ModuleInfo moduleInfo)
        {
            // The null checks run here, so ModuleRequested handlers never receive a null requestor
            // or module info.
            if (requestor == null)
            {
                throw new ArgumentNullException("requestor", "Parameter 'requestor' can not be null.");
            }

            if (moduleInfo == null)
            {
                throw new ArgumentNullException("moduleInfo", "Parameter 'moduleInfo' can not be null.");
            }

            OnModuleRequested(requestor, module, moduleInfo);
        }

        public void RequestReport(RoadsoftModuleType module, string reportID, object[] args)
        {
            OnReportRequested(module, reportID, args);
        }

        public void RequestInterchangeLoad()
        {
            OnInterchangeLoadRequested(this, new EventArgs());
        }

        public void RunStartupTasks()
        {
            // The migration task runs first. While MigrationInProgress stays set, the startup
            // tasks are skipped. The flag is cleared on every call, so a later call runs them. The
            // loop reads StartupTaskList, which creates the list lazily, so it also works when no
            // task was added.
            if (_MigrationTask != null)
            {
                _MigrationTask();
            }

            if (!MigrationInProgress)
            {
                foreach (Action task in StartupTaskList)
                {
                    task();
                }
            }

            MigrationInProgress = false;
        }

        /// <summary>
        /// The variable named shift is true only when Shift and Control are held together; that
        /// combination, or Alt, makes the key ignored. Otherwise A selects by attribute on road or
        /// linear-mark layers and by point or rectangle on others, S pans, and D switches to
        /// ZoomEx. Each goes through the MapMode setter, so MapModeChanging subscribers decide
        /// whether the change happens.
        /// </summary>
        private void _Invoker_KeyDown(object sender, KeyEventArgs e)
        {
            bool shift = (Control.ModifierKeys & (Keys.Shift | Keys.Control)) == (Keys.Shift | Keys.Control);
            bool alt = (Control.ModifierKeys & (Keys.Alt)) == (Keys.Alt);

            if (shift || alt)
                return;

            if (e.KeyCode == Keys.A)
            {
                if (CurrentView.ActiveLayer is RoadMapLayer || CurrentView.ActiveLayer is LinearMarkMapLayer)
                {
                    MapMode = Core.MapMode.SelectByAttribute;
                }
                else
                {
                    MapMode = Core.MapMode.SelectPointRectangle;
                }
            }
            else
            if (e.KeyCode == Keys.S)
            {
                MapMode = Core.MapMode.Pan;
            }
            else
            if (e.KeyCode == Keys.D)
            {
                MapMode = Core.MapMode.ZoomEx;
            }
        }

        /// <summary>
        /// Turns a finished rubberband gesture into a selection on the current view. Control or
        /// Shift, or sticky mode without Alt, adds to the selection; Alt alone removes; otherwise
        /// the selection is replaced. With sticky mode and Alt the result is REMOVE_FROM, but with
        /// sticky mode, Shift and Alt it is ADD_TO, because the first test wins.
        /// </summary>
        private void _MapRubberband_Finished(object sender, EventArgs e)
        {
            try
            {
                bool ctrl = (Control.ModifierKeys & Keys.Control) == Keys.Control ||
                            (Control.ModifierKeys & Keys.Shift) == Keys.Shift;
                bool alt = (Control.ModifierKeys & Keys.Alt) == Keys.Alt;
                MapSelectionMode msm = MapSelectionMode.SELECT;
                if (ctrl || (_StickySelectionMode && !alt))
                {
                    msm = MapSelectionMode.ADD_TO;
                }
                else if (alt)
                {
                    msm = MapSelectionMode.REMOVE_FROM;
                }

                if (sender == _MapRectangleRubberband)
                {
                    // The rectangle is in screen pixels and is converted to map units first;
                    // circle and lasso shapes are passed as recorded.
                    Extent ext = Extent.Create(Viewer.ScreenToMapRect(_MapRectangleRubberband.MapRectangle));
                    _CurrentView.MakeSelection(ext, msm);
                }
                else if (sender == _CircleRubberband)
                {
                    _CurrentView.MakeSelection(_CircleRubberband.LastCircle, msm);
                }
                else if (sender == _LassoRubberband)
                {
                    _CurrentView.MakeSelection(_LassoRubberband.LastLasso, msm);
                }
                else
                {
                    // Any other sender is reported to the user by the catch below.
                    throw (new NotImplementedException("An unknown rubberband has finished it's work."));
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, _Invoker);
            }
        }

        /// <summary>
        /// Throttles coordinate updates from mouse movement under one key. When the first
        /// DelayedEvent call returns true, nothing new is scheduled; otherwise a delayed callback
        /// with a value of 500 is registered, which stores the pointer position and raises
        /// CoordinateChanged. The callback does nothing once the manager is disposing or disposed.
        /// It captures these event args, so it reports the position of the move that scheduled it.
        /// </summary>
        private void _Viewer_MouseMove(object sender, MouseEventArgs e)
        {
            string key = $"SetCoord_FromMouseMove";

            if (DelayedEventHandler.DelayedEvent(this, key, true))
            {
                //do nothing
            }
            else
            {
                DelayedEventHandler.DelayedEvent(this, key, SynchronizationContext.Current, 500,
                    delegate
                    {
                        if (IsDisposing || IsDisposed)
                        {
                            //Do nothing.
                            return;
                        }

                        SetScreenCoordinate(e.X, e.Y);

                    }, true);
            }
        }

        private void _Viewer_MouseDown(object sender, MouseEventArgs e)
        {
            // A right-click aborts any pending delayed update under the same key and sets the
            // coordinate at once, so the reported point matches the click.
            if (e.Button == MouseButtons.Right)
            {
                string key = $"SetCoord_FromMouseMove";
                DelayedEventHandler.AbortDelayedEvent(this, key, false);

                SetScreenCoordinate(e.X, e.Y);
            }
        }

        /// <summary>
        /// Wheel down zooms by 0.8 and wheel up by 1.25 around the pointer; since 0.8 × 1.25 = 1,
        /// one step each way returns to the starting scale. An empty viewer is not zoomed, and
        /// errors are traced and swallowed.
        /// </summary>
        private void _Viewer_MouseWheel(object sender, MouseEventArgs e)
        {
            try
            {
                if (!_Viewer.IsEmpty)
                {
                    double factor = (e.Delta < 0 ? 0.8 : 1.25);
                    _Viewer.ZoomBy(factor, e.X, e.Y);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") responding to Map MouseWheel: " + ex.ToHumanReadableString(), GetType().Name);
            }
        }

        #endregion

        #region Public Properties

        public DALRINOR.Roadsoft.Shared.PCL.EntityMirrorMapLayerList EntityMirrorMapLayerList
        {
            get
            {
                // Builds a new list on every read from the current view's layers that implement
                // IEntityMirrorMapLayer.
                return new DALRINOR.Roadsoft.Shared.PCL.EntityMirrorMapLayerList(this.CurrentView.MapLayers.OfType<IEntityMirrorMapLayer>());
            }
        }

        public PhotoStoreManager FilePhotoStoreManager
        {
            get { return _PhotoStoreManager; }
        }

        public DistributionInfo CurrentDistributionInfo
        {
            get { return _CurrentDistributionInfo; }
        }

        public bool CurrentFrameworkIsRenteno
        {
            // This and the framework properties below read straight from the FrameworkVersionInfo
            // held in _CurrentDistributionInfo.
            get { return _CurrentDistributionInfo.FrameworkVersionInfo.IsRenteno; }
        }

        public int CurrentFrameworkJurisdictionCode
        {
            get { return _CurrentDistributionInfo.FrameworkVersionInfo.JurisdictionCode; }
        }

        public string CurrentFrameworkJurisdictionName
        {
            get { return _CurrentDistributionInfo.FrameworkVersionInfo.JurisdictionName; }
        }

        public string CurrentFrameworkMapVersion
        {
            get { return _CurrentDistributionInfo.FrameworkVersionInfo.MapVersion; }
            set
            {
                // Writes into the same version info object that CurrentFrameworkVersionInfo
                // returns.
                _CurrentDistributionInfo.FrameworkVersionInfo.MapVersion = value;
            }
        }

        public string CurrentFrameworkMapMigrationVersion
        {
            get { return _CurrentDistributionInfo.FrameworkVersionInfo.MapMigrationVersion; }
            set
            {
                _CurrentDistributionInfo.FrameworkVersionInfo.MapMigrationVersion = value;
            }
        }

        public FWVersionInfo CurrentFrameworkVersionInfo
        {
            get { return _CurrentDistributionInfo.FrameworkVersionInfo; }
        }

        public DRAROVEL_Shape CurrentShape
        {
            get { return _CurrentShape; }
            set
            {
                if (_CurrentShape != value)
                {
                    _CurrentShape = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the CurrentView.
        /// </summary>
        /// <value>
        ///     The CurrentView value.
        /// </value>
        public View CurrentView
        {
            get { return _CurrentView; }
            // Switching views unhooks the old view's Disposed, list and layer events and disposes
            // its circle and lasso rubberbands. It then hooks the new view's events and builds
            // fresh circle and lasso rubberbands for the left button. The rectangle rubberband
            // belongs to the viewer and is kept. PropertyChanged and then CurrentViewChanged fire
            // for every real change, including a change to null.
            set
            {
                if (_CurrentView != value)
                {
                    if (_CurrentView != null)
                    {
                        _CurrentView.Disposed -= _CurrentView_Disposed;
                        _CurrentView.MapLayers.ListChanged -= CurrentView_MapLayers_ListChanged;
                        foreach (RSMapLayer layer in _CurrentView.MapLayers)
                        {
                            UnbindFromMapLayer(layer);
                        }

                        if (_CircleRubberband != null)
                        {
                            _CircleRubberband.Dispose();
                            _CircleRubberband.Finished -= _MapRubberband_Finished;
                        }

                        if (_LassoRubberband != null)
                        {
                            _LassoRubberband.Dispose();
                            _LassoRubberband.Finished -= _MapRubberband_Finished;
                        }
                    }

                    _CurrentView = value;

                    if (_CurrentView != null)
                    {
                        _CurrentView.Disposed += _CurrentView_Disposed; //automatically set us to null if you're dispoed (e.g. FormWindows)
                        _CurrentView.MapLayers.ListChanged += CurrentView_MapLayers_ListChanged;
                        foreach (RSMapLayer layer in _CurrentView.MapLayers)
                        {
                            BindToMapLayer(layer);
                        }

                        // The rubberbands draw on the new view's scratch layer and use the current
                        // _Viewer, so Viewer must already be set.
                        _CircleRubberband = new CircleRubberband(_Viewer, _CurrentView.ScratchLayer, MouseButtons.Left);
                        _CircleRubberband.Finished += _MapRubberband_Finished;
                        _LassoRubberband = new LassoRubberband(_Viewer, _CurrentView.ScratchLayer, MouseButtons.Left);
                        _LassoRubberband.Finished += _MapRubberband_Finished;
                    }

                    OnPropertyChanged("CurrentView");
                    OnCurrentViewChanged();
                }
            }
        }

        public Form HostingForm
        {
            get { return _Invoker; }
        }

        public DockPanel HostFormDockPanel
        {
            get
            {
                // Null when the viewer's form is not a DockContent or there is no viewer.
                DockContent content = ViewerForm as DockContent;

                if (content != null)
                    return content.DockPanel;

                return null;
            }
        }

        /// <summary>
        /// Get/Set property to indicate that the viewer manager is loading layers.
        /// </summary>
        public bool InitializingLayers
        {
            get { return _InitializingLayers; }
            set
            {
                // Changing the value pushes it to the current view, so a view must exist whenever
                // the value changes.
                if (_InitializingLayers != value)
                {
                    _InitializingLayers = value;
                    _CurrentView.InitializingLayers = value;
                }
            }
        }

        public string LastBackupRestorePath
        {
            get { return _LastBackupRestorePath; }
            set
            {
                if (_LastBackupRestorePath != value)
                {
                    _LastBackupRestorePath = value;
                    OnPropertyChanged("LastBackupRestorePath");
                }
            }
        }

        /// <summary>
        /// Check if installed Framework license has expired.
        /// </summary>
        public bool LicenseIsExpired
        {
            get { return _CurrentDistributionInfo.FrameworkVersionInfo.License.IsExpired; }
        }

        public DateTime LicenseExpireDate
        {
            get { return _CurrentDistributionInfo.FrameworkVersionInfo.License.ExpireDate; }
        }

        /// <summary>
        ///     List of all loaded plugins.
        /// </summary>
        public LoadedPluginsInfoList LoadedPluginsInfo
        {
            get { return _LoadedPluginsInfoList; }
        }

        public MapMode MapMode
        {
            get
            {
                return _MapMode;
            }
            set
            {
                // The setter never stores the mode. It adjusts the value and raises
                // MapModeChanging, and the stored mode changes only when MapModeCanChange is
                // called. With a RoadMapLayer active, circle, lasso and polygon selection become
                // SelectByAttribute, so SelectLasso on a road layer is announced as
                // SelectByAttribute. An unchanged value raises nothing.
                if (_MapMode != value)
                {
                    if (CurrentView != null && CurrentView.ActiveLayer != null && CurrentView.ActiveLayer is RoadMapLayer)
                    {
                        if ((value == Core.MapMode.SelectCircle) || (value == Core.MapMode.SelectLasso) || (value == Core.MapMode.SelectPolygon))
                        {
                            value = Core.MapMode.SelectByAttribute;
                        }
                    }

                    OnMapModeChanging(value);                 
                }
            }
        }

        /// <summary>
        /// Completes a mode change: it stores the value, reconfigures the viewer and rubberbands
        /// from it, then raises PropertyChanged for MapMode. There is no comparison with the
        /// current mode, so the same value reapplies the setup.
        /// </summary>
        public void MapModeCanChange(MapMode value)
        {
            _MapMode = value;
            SetMapMode(value);
            OnPropertyChanged("MapMode");
        }

        public bool MigrationRequired
        {
            get { return _MigrationRequired; }
            set
            {
                if (_MigrationRequired != value)
                {
                    _MigrationRequired = value;
                }
            }
        }

        public Action MigrationTask
        {
            // Run first by RunStartupTasks on each call; null means there is no migration step.
            get { return _MigrationTask; }
            set { _MigrationTask = value; }
        }

        public DRAROVEL_ViewerWnd MiniMapViewer
        {
            get { return _MiniMapViewer; }
            set { _MiniMapViewer = value; }
        }

        public bool QuickLoad
        {
            get { return _QuickLoad; }
            set
            {
                if (_QuickLoad != value)
                {
                    _QuickLoad = value;
                }
            }
        }

        public string ReferenceDistanceUnits
        {
            get { return _ReferenceDistanceUnits; }
            set
            {
                if (_ReferenceDistanceUnits != value)
                {
                    _ReferenceDistanceUnits = value;
                    OnPropertyChanged("ReferenceDistanceUnits");
                }
            }
        }

        /// <summary>
        /// Expose a List of Setup Tasks so other modules can add to the queue.
        /// </summary>
        public List<Action> StartupTaskList
        {
            get
            {
                // Lazy creation shares the list with AddStartupTask, so callers may add to the
                // returned list directly.
                if (_StartupTasks == null)
                {
                    _StartupTasks = new List<Action>();
                }

                return _StartupTasks;
            }
        }

        public bool StickySelectionMode
        {
            get
            {
                return _StickySelectionMode;
            }
            set
            {
                if (_StickySelectionMode != value)
                {
                    _StickySelectionMode = value;
                    OnPropertyChanged("StickySelectionMode");
                }
            }
        }

        public SynchronizationContext UIContext
        {
            get { return _UIContext; }
        }

        public UserSessionInfo UserSessionInfo
        {
            get { return _UserSessionInfo; }
        }

        public DRAROVEL_ViewerWnd Viewer
        {
            get { return _Viewer; }
            set
            {
                // Moving to another viewer unhooks the mouse handlers from the old viewer and its
                // form, hooks them on the new viewer and hands it to the current view. The wheel
                // handler goes on the form that contains the viewer at this moment, so a viewer
                // not yet on a form gets no wheel zoom from this setter. Setting null unhooks and
                // leaves the view's viewer as it was.
                if (_Viewer != value)
                {
                    if (_Viewer != null)
                    {
                        _Viewer.MouseMove -= _Viewer_MouseMove;
                        _Viewer.MouseDown -= _Viewer_MouseDown;

                        Form vf = _Viewer.FindForm();
                        if (vf != null)
                        {
                            vf.MouseWheel -= _Viewer_MouseWheel;
                        }
                    }

                    _Viewer = value;

                    if (_Viewer != null)
                    {
                        _Viewer.MouseMove += _Viewer_MouseMove;
                        _Viewer.MouseDown += _Viewer_MouseDown;

                        Form vf = _Viewer.FindForm();
                        if (vf != null)
                        {
                            vf.MouseWheel += _Viewer_MouseWheel;
                        }

                        if (_CurrentView != null)
                        {
                            _CurrentView.Viewer = _Viewer;
                        }
                    }

                    OnPropertyChanged("Viewer");
                }
            }
        }

        public Form ViewerForm
        {
            get
            {
                // Looks up the containing form on each read; the result is null with no viewer or
                // when the viewer is on no form.
                if (_Viewer != null)
                    return _Viewer.FindForm();

                return null;
            }
        }

        #endregion // Public Properties

        #region ICoordinateProvider Implementation

        private VELVATECPoint _ViewerWGSCoordinate = VELVATECPoint.Empty;

        public event CoordinateChangedEventHandler CoordinateChanged;

        /// <summary>
        /// Reads Coordinate when raised, so handlers get WGS84 degrees for the latest stored
        /// pointer position.
        /// </summary>
        private void OnCoordinateChanged()
        {
            var handler = CoordinateChanged;
            if (handler == null)
            {
                return;
            }

            handler(this, Coordinate);
        }

        public VELVATECPoint Coordinate
        {
            // Converts the stored pointer position from map units to WGS84. ToWGS yields radians
            // here, as the multiplication by RADIANS_TO_DEGREES shows, so 0.5 becomes about 28.65
            // degrees. An unknown coordinate system returns VELVATECPoint.Empty unchanged.
            get
            {
                var mapPoint = CoordinateInMapUnits;
                if (mapPoint.Equals(VELVATECPoint.Empty))
                {
                    return mapPoint;
                }
                var wgsPoint = (VELVATECPoint)Viewer.CS.ToWGS((DRAROVEL_Point)mapPoint);
                wgsPoint.X *= TatukUtils.RADIANS_TO_DEGREES;
                wgsPoint.Y *= TatukUtils.RADIANS_TO_DEGREES;

                return wgsPoint;
            }
        }

        public VELVATECPoint CenterCoordinate
        {
            // Same conversion as Coordinate, applied to the viewer's center, but without the
            // unknown-system check.
            get
            {
                VELVATECPoint centerPoint = (VELVATECPoint)Viewer.CS.ToWGS(Viewer.Center);
                centerPoint.X *= TatukUtils.RADIANS_TO_DEGREES;
                centerPoint.Y *= TatukUtils.RADIANS_TO_DEGREES;

                return centerPoint;
            }
        }
        public VELVATECPoint CoordinateInMapUnits
        {
            get
            {
                // The unknown system is recognized by its text "UNKNOWN" in any case; otherwise
                // the stored screen position is converted by the viewer.
                if (Viewer.CS.ToString().Equals("UNKNOWN", StringComparison.OrdinalIgnoreCase))
                {
                    return VELVATECPoint.Empty;
                }
                var point = new Point(_ViewerMouseX, _ViewerMouseY);
                return (VELVATECPoint)Viewer.ScreenToMap(point);
            }
        }

        public DRAROVEL_CSUnits CoordinateUnits
        {
            // The cast holds because CoordinateSystem always returns the WGS84 geographic system.
            get { return ((DRAROVEL_CSGeographicCoordinateSystem)CoordinateSystem).Units; }
        }

        public DRAROVEL_CSCoordinateSystem CoordinateSystem
        {
            get { return TatukUtils.WGS84CoordinateSystem; }
        }

        /// <summary>
        /// Both the delayed mouse-move callback and the right-click path come here; the event fires
        /// straight away.
        /// </summary>
        private void SetScreenCoordinate(int x, int y)
        {
            _ViewerMouseX = x;
            _ViewerMouseY = y;
            OnCoordinateChanged();
        }

        #endregion

        #region Older ICoordinateProvider implementation
        /// <summary>
        /// Last stored screen position in pixels; 0,0 until the first update.
        /// </summary>
        private int _ViewerMouseX = 0;
        private int _ViewerMouseY = 0;
        #endregion
        #region INotifyPropertyChanged Implementation
        [field: NonSerialized()] public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            // The delegate is copied first, so a handler removed between the check and the call
            // can't cause a null reference.
            PropertyChangedEventHandler handler = PropertyChanged;

            handler?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
        #region IDisposable Implementation
        [field: NonSerialized()] public event EventHandler Disposed;
        [field: NonSerialized()] public event EventHandler Disposing;
        private DRAROVEL_Shape _CurrentShape;

        /// <summary>
        /// Gets whether the object has been disposed
        /// </summary>
        /// <value>True if the object has been disposed, otherwise, false.</value>
        [System.ComponentModel.Browsable(false)]
        public bool IsDisposed
        {
            get { return _Disposed; }
        }

        /// <summary>
        /// Gets whether the object is disposing
        /// </summary>
        /// <value>True if the object is disposing, otherwise, false.</value>
        [System.ComponentModel.Browsable(false)]
        public bool IsDisposing
        {
            get { return _IsDisposing; }
            private set { _IsDisposing = value; }
        }

        [NonSerialized()] private bool _Disposed;
        [NonSerialized()] private bool _IsDisposing;
        [NonSerialized()] private object _DisposeLock;

        private void OnDisposed()
        {
            EventHandler handler = Disposed;

            handler?.Invoke(this, EventArgs.Empty);
        }

        private void OnDisposing()
        {
            EventHandler handler = Disposing;

            handler?.Invoke(this, EventArgs.Empty);
        }

        // Implement IDisposable.
        // Do not make this method virtual.
        // A derived class should not be able to override this method.
        public void Dispose()
        {
            Dispose(true);
            // Take yourself off the Finalization queue 
            // to prevent finalization code for this object
            // from executing a second time.
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Explicit interface member that forwards to the public Dispose.
        /// </summary>
        void IDisposable.Dispose()
        {
            Dispose();
        }

        /// <summary>
        /// Only the disposing path does work, and a second call returns early once _Disposed is
        /// set. Teardown runs in order: the Disposing event, the key handler, the viewer mouse
        /// handlers, the current view (cleared, then disposed), the three rubberbands, and finally
        /// the Disposed event. Each step traces and swallows its own errors, so one failure doesn't
        /// stop the rest.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (IsDisposed.Equals(true))
                {
                    //Already disposed; do nothing.
                    return;
                }
                // CompareExchange installs a new lock object only when none exists, so callers
                // disposing at the same time lock the same object.
                Interlocked.CompareExchange(ref _DisposeLock, new Object(), null);
                lock (_DisposeLock)
                {
                    IsDisposing = true;
                    OnDisposing();

                    if (_Invoker != null)
                    {
                        try
                        {
                            _Invoker.KeyDown -= _Invoker_KeyDown;
                        }
                        catch (Exception e)
                        {
                            Trace.WriteLine("Swallowed exception (" + e.GetType().Name + ") unhooking KeyDown event handler from _Invoker: " + e.ToHumanReadableString(), GetType().Name);
                        }
                    }

                    _Invoker = null;
                    _MapMode = MapMode.SelectPointRectangle;
                    // Going through the setter unhooks the mouse and wheel handlers from the
                    // viewer and its form.
                    Viewer = null;

                    if (_CurrentView != null)
                    {
                        // The view is kept in a local, so it can still be disposed after
                        // CurrentView is cleared; clearing first unhooks its Disposed handler, so
                        // disposing it doesn't call back into the setter.
                        View cv = CurrentView;
                        try
                        {
                            CurrentView = null;
                        }
                        catch (Exception e)
                        {
                            Trace.WriteLine("Swallowed exception (" + e.GetType().Name + ") setting this.CurrentView = null: " + e.ToHumanReadableString(), GetType().Name);
                        }

                        try
                        {
                            cv.Dispose();
                        }
                        catch (Exception e)
                        {
                            Trace.WriteLine("Swallowed exception (" + e.GetType().Name + ") during CurrentView.Dispose(): " + e.ToHumanReadableString(), GetType().Name);
                        }
                        cv = null;
                    }

                    _CurrentView = null;

                    if (_MapRectangleRubberband != null)
                    {
                        try
                        {
                            _MapRectangleRubberband.Finished -= _MapRubberband_Finished;
                        }
                        catch (Exception e)
                        {
                            Trace.WriteLine("Swallowed exception (" + e.GetType().Name + ") unhooking Finished event handler from _MapRectangleRubberband: " + e.ToHumanReadableString(), GetType().Name);
                        }

                        try
                        {
                            _MapRectangleRubberband.Dispose();
                        }
                        catch (Exception e)
                        {
                            Trace.WriteLine("Swallowed exception (" + e.GetType().Name + ") during _MapRectangleRubberband.Dispose(): " + e.ToHumanReadableString(), GetType().Name);
                        }
                    }
                    _MapRectangleRubberband = null;

                    if (_CircleRubberband != null)
                    {
                        try
                        {
                            _CircleRubberband.Finished -= _MapRubberband_Finished;
                        }
                        catch (Exception e)
                        {
                            Trace.WriteLine("Swallowed exception (" + e.GetType().Name + ") unhooking Finished event handler from _CircleRubberband: " + e.ToHumanReadableString(), GetType().Name);
                        }

                        try
                        {
                            _CircleRubberband.Dispose();
                        }
                        catch (Exception e)
                        {
                            Trace.WriteLine("Swallowed exception (" + e.GetType().Name + ") during _CircleRubberband.Dispose(): " + e.ToHumanReadableString(), GetType().Name);
                        }
                    }
                    _CircleRubberband = null;

                    if (_LassoRubberband != null)
                    {
                        try
                        {
                            _LassoRubberband.Finished -= _MapRubberband_Finished;
                        }
                        catch (Exception e)
                        {
                            Trace.WriteLine("Swallowed exeception (" + e.GetType().Name + "} unhooking Finished event handler from _LassoRubberband: " + e.ToHumanReadableString(), GetType().Name);
                        }

                        try
                        {
                            _LassoRubberband.Dispose();
                        }
                        catch (Exception e)
                        {
                            Trace.WriteLine("Swallowed exception (" + e.GetType().Name + ") during _LassoRubberband.Dispose(): " + e.ToHumanReadableString(), GetType().Name);
                        }
                    }
                    _LassoRubberband = null;

                    Viewer = null;
                    _Viewer = null;

                    // _Disposed is set before Disposed fires, so handlers see IsDisposed as true
                    // and IsDisposing as false.
                    _Disposed = true;

                    IsDisposing = false;
                    OnDisposed();
                }
            }
        }
        #endregion
    }
}
