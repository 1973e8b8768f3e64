/*
 * Keeps one saved map view in step with its database record and with an optional viewer window:
 * the ordered list of map layers, the active layer, the past and default extents, and the
 * conditional-visibility flag. The static Create overloads call the private constructor. It sets
 * the viewer and then runs Load, which reads or creates the view record, repairs it, opens each
 * layer and adds the layers to the viewer in reverse order. Load then picks the active layer and
 * adds a scratch layer. Edits that follow (layer properties, list reordering, viewer extent) are
 * handed to DelayedEventHandler and written back through stored procedures. Dispose unhooks these
 * handlers, clears the session's map selections and disposes every layer.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using SmartPropertyGrid;
using SmartPropertyGrid.PropertySpecs;
using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.WinForms;
using VELVATEC.Common.DB.DALUtils;
using VELVATEC.Roadsoft.Core.EntityMirroring;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Tatuk;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Entity.Storage.TSQL;
using DALRINOR.Common;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Common.PCL.BindingLists;
using DALRINOR.Common.Utils;
using DALRINOR.Common.WinForms;
using DALRINOR.Common.PCL.UtilityTypes;
using DALRINOR.DockPanelSuite;
using DALRINOR.Roadsoft.Shared.PCL.Filters;

#endregion

namespace VELVATEC.Roadsoft.Core
{
    /// <summary>
    /// Two views are equal when both have a ViewInfo and their IDs match, so two objects loaded
    /// from the same record compare equal.
    /// </summary>
    public class View : IMapLayersCurrencyManager<RSMapLayer>, INotifyPropertyChanged, IDisposable
    {
        #region Constants

        /// <summary>
        /// The same name is written by CreateBuiltInView and looked up by GetBuiltInViewID. If the
        /// two ever differ, the lookup finds nothing and Load creates another built-in view each
        /// time it falls back.
        /// </summary>
        public const string BUILT_IN_VIEW_NAME = "Built-In View";

        #endregion

        #region Fields

        /// <summary>
        /// Name, Description and ID all read through this object. Load replaces it, and the
        /// FormView constructor receives it, so those properties fail until one of them has run.
        /// </summary>
        private ViewInfo _ViewInfo;
        /// <summary>
        /// A layer's position in this list plus one is the LayerOrder written by UpsertViewLayers.
        /// Reordering or removing items is therefore persisted from here.
        /// </summary>
        private readonly RSMapLayerBindingList _MapLayers;
        /// <summary>
        /// Holds at most 100 extents. The last entry is the extent currently shown, which is why
        /// GotoPreviousExtent discards one entry before it takes the next.
        /// </summary>
        private readonly TrimableBindingList<Extent> _PreviousExtents;
        private ISynchronizeInvoke _SynchronizingObject;
        /// <summary>
        /// Extent.Empty marks "not known yet". DefaultExtent queries the database while the field
        /// still holds that value.
        /// </summary>
        private Extent _DefaultExtent;
        /// <summary>
        /// Created only when Load runs with a viewer present. The scratch layer is never placed in
        /// MapLayers, so it is neither saved nor reordered.
        /// </summary>
        private ScratchMapLayer _ScratchLayer;
        private RSMapLayer _ActiveLayer;
        private DRAROVEL_ViewerWnd _Viewer;
        /// <summary>
        /// Records that were read and built but could not be opened. The view keeps them apart from
        /// MapLayers so they are not added to the viewer.
        /// </summary>
        private RSMapLayerBindingList _UnloadableLayers;
        /// <summary>
        /// Zero means "unset". The CrashRadius getter turns it into the default on first read.
        /// </summary>
        private decimal _CrashRadius;
        /// <summary>
        /// Indexed by layer type. It tells Load whether the plugin that owns a custom layer type
        /// was loaded for this user.
        /// </summary>
        private LoadedPluginsInfoList _LoadedPluginsInfo;
        private bool _ConditionalVisibilityOn;
        /// <summary>
        /// While true, UpsertViewLayers returns at once, so adds and reorders change only local
        /// state and write nothing to the database.
        /// </summary>
        private bool _InitializingLayers;

        [NonSerialized]
        private bool _Disposed;
        [NonSerialized]
        private bool _IsDisposing;
        [NonSerialized]
        private object _DisposeLock;

        #endregion

        #region Events

        public event ActiveLayerChangedEventHandler<RSMapLayer> ActiveLayerChanged;
        /// <summary>
        /// The delegate is copied to a local first, so a handler removed between the null check and
        /// the call cannot cause a null invocation.
        /// </summary>
        protected virtual void OnActiveLayerChanged(RSMapLayer activeLayer, RSMapLayer previousActiveLayer) {
            var activeLayerChanged = this.ActiveLayerChanged;
            if (activeLayerChanged != null) {
                var e = new ActiveLayerChangedEventArgs<RSMapLayer>(activeLayer, previousActiveLayer);
                activeLayerChanged(this, e);
            }
        }

        public event RSMapLayerEventHandler EmptyImportableLayerAdded;
        /// <summary>
        /// Handlers receive only the event arguments, with no sender. The layer is carried inside
        /// RSMapLayerEventArgs.
        /// </summary>
        private void OnEmptyImportableLayerAdded(RSMapLayer layer) {
            var handler = EmptyImportableLayerAdded;
            if (handler != null) {
                handler(new RSMapLayerEventArgs(layer));
            }
        }

        #endregion

        #region Creation and loading

        // Prevent creating a view directly:
        private View(int viewID, ISynchronizeInvoke synchronizingObject, DRAROVEL_ViewerWnd viewer, LoadedPluginsInfoList loadedPluginsInfoList) {
            // The Viewer is assigned before Load because Load adds each layer to the viewer, adds
            // the scratch layer and may take the viewer's extent as the default.
            _SynchronizingObject = synchronizingObject;
            _LoadedPluginsInfo = loadedPluginsInfoList;
            _MapLayers = new RSMapLayerBindingList();
            _PreviousExtents = new TrimableBindingList<Extent>(100);

            // Going through the property, not the field, also hooks the viewer form's Shown event
            // that starts extent tracking.
            this.Viewer = viewer;

            try {
                this.Load(viewID);
                // The ListChanged handler is attached only after Load, so the many Add calls made
                // while loading schedule no reorder saves.
                this._MapLayers.ListChanged += this._MapLayers_ListChanged;
                this._MapLayers.RaiseListChangedEvents = true;
            }
            catch (Exception ex) {
                // Every failure, including a ViewException thrown by Load, is wrapped again with
                // the view ID. The original exception is kept as the inner exception.
                throw new ViewException("Exception occured trying to load View #" + viewID.ToString(), this, ex);
            }
        }

        // Use this constructor when we're on the FormView
        private View(ViewInfo viewInfo) {
            // This constructor neither loads anything nor has a viewer or plugin list. The layer
            // list starts empty and is already wired for reorder saves.
            _ViewInfo = viewInfo;
            _MapLayers = new RSMapLayerBindingList();
            _MapLayers.ListChanged += new ListChangedEventHandler(_MapLayers_ListChanged);
            _MapLayers.RaiseListChangedEvents = true;
            _PreviousExtents = new TrimableBindingList<Extent>(100);
        }

        public static View Create(ViewInfo viewInfo, ISynchronizeInvoke synchronizingObject, DRAROVEL_ViewerWnd viewer,
                                  LoadedPluginsInfoList loadedPluginsInfoList) {
            // Only the ID is passed on, so the given ViewInfo object is not kept; Load reads the
            // record again from the database.
            return Create(viewInfo.ID, synchronizingObject, viewer, loadedPluginsInfoList);
        }

        public static View Create(int viewID, ISynchronizeInvoke synchronizingObject, DRAROVEL_ViewerWnd viewer,
                                  LoadedPluginsInfoList loadedPluginsInfoList) {
            return new View(viewID, synchronizingObject, viewer, loadedPluginsInfoList);
        }

        public static View Create(int viewID, ISynchronizeInvoke synchronizingObject,
                                  LoadedPluginsInfoList loadedPluginsInfoList) {
            // With no viewer, layers are not drawn, no scratch layer is made, extent tracking is
            // never hooked, and the ActiveLayer setter skips the viewer selection style.
            return new View(viewID, synchronizingObject, null, loadedPluginsInfoList);
        }

        private static int CreateBuiltInView(SqlDBConnectionInfo connectionInfo, int rsUserID) {
            // The procedure returns the new view's key through the output parameter collected in
            // this list.
            List<IDbDataParameter> outputParams = new List<IDbDataParameter>();

            var viewIDParam = new SqlParameter("@ViewID", SqlDbType.Int) { Direction = ParameterDirection.Output };
            outputParams.Add(viewIDParam);

            // The built-in view is created through the same procedure as the other default views,
            // with a fixed @ViewDefault code, the shared built-in name and a timeout argument of
            // 3600.
            VELVATEC.Common.DB.DALUtils.Procs.ExecuteNonQueryWithOutput(connectionInfo, "dbo.VIEW_CreateDefaultView", outputParams, 3600,
                "@UserID", rsUserID,
                "@ViewDefault", 130,
                "@ViewName", BUILT_IN_VIEW_NAME,
                "@ViewDescription", "The built-in view with default layers available.");

            // If the procedure leaves @ViewID as DBNull, this cast throws InvalidCastException
            // instead of returning an empty ID.
            return (int)viewIDParam.Value;
        }

        public static void CreateDefaultViews(SqlDBConnectionInfo connectionInfo, int rsUserID, int viewId) {
            var defaultViews = new Dictionary<VELVATEC.Roadsoft.Shared.PCL.DefaultViewMember, ViewInfo>();
            defaultViews.Add(VELVATEC.Roadsoft.Shared.PCL.DefaultViewMember.Road, new ViewInfo() { Name = "Road", Description = "Default road view." });
            defaultViews.Add(VELVATEC.Roadsoft.Shared.PCL.DefaultViewMember.Stormwater, new ViewInfo() { Name = "Stormwater", Description = "Default stormwater view." });
            defaultViews.Add(VELVATEC.Roadsoft.Shared.PCL.DefaultViewMember.Wastewater, new ViewInfo() { Name = "Wastewater", Description = "Default wastewater utility view." });
            defaultViews.Add(VELVATEC.Roadsoft.Shared.PCL.DefaultViewMember.WaterSupply, new ViewInfo() { Name = "Water Supply ", Description = "Default water supply utility view." });
            defaultViews.Add(VELVATEC.Roadsoft.Shared.PCL.DefaultViewMember.Gas, new ViewInfo() { Name = "Gas", Description = "Default gas utility view." });
            defaultViews.Add(VELVATEC.Roadsoft.Shared.PCL.DefaultViewMember.Power, new ViewInfo() { Name = "Power", Description = "Default power utility view." });
            defaultViews.Add(VELVATEC.Roadsoft.Shared.PCL.DefaultViewMember.Broadband, new ViewInfo() { Name = "Broadband", Description = "Default broadband utility view." });
            defaultViews.Add(VELVATEC.Roadsoft.Shared.PCL.DefaultViewMember.Custom, new ViewInfo() { Name = "Custom", Description = "Custom view." });

            foreach (var defaultView in defaultViews) {
                var viewInfo = defaultView.Value;

                List<IDbDataParameter> outputParams = new List<IDbDataParameter>();
                var viewIDParam = new SqlParameter("@ViewID", SqlDbType.Int) { Direction = ParameterDirection.Output };
                outputParams.Add(viewIDParam);

                VELVATEC.Common.DB.DALUtils.Procs.ExecuteNonQueryWithOutput(connectionInfo, "dbo.VIEW_CreateDefaultView", outputParams, 3600,
                    "@UserID", rsUserID,
                    "@ViewName", viewInfo.Name,
                    "ViewDescription", viewInfo.Description,
                    "@ViewDefault", defaultView.Key);

                viewInfo.ID = (int)viewIDParam.Value;
            }
        }

        /// <summary>
        /// Runs one procedure that adds the named layer's default settings to every existing view;
        /// nothing is returned.
        /// </summary>
        public static void AddLayerDefaultsToExistingViews(IDBConnectionProvider connectionProvider, int layerID, string layerDefName) {
            DALRINOR.Common.DB.PCL.DALUtils.Procs.ExecuteNonQuery(connectionProvider, "VIEW_AddLayerDefaultsToExistingViews",
                "@LayerID", layerID,
                "@LayerName", layerDefName);
        }

        public static IEnumerable<ViewInfo> GetViews(SqlDBConnectionInfo connectionInfo, RSUserInfo rsUserInfo) {
            return new List<ViewInfo>();
        }

        /// <summary>
        /// Same as the three-argument overload, with the empty-layer prompt left on.
        /// </summary>
        public static BuiltinMapLayer LoadBuiltInLayer(ref View view, RoadsoftLayerType layerType) {
            return LoadBuiltInLayer(ref view, layerType, false);
        }

        /// <summary>
        /// Chooses a loader by type: entity-mirror modules, Intersection (which needs the view for
        /// its crash radius), or the general built-in loader. The layer must pass CanOpen before it
        /// is added and saved.
        /// </summary>
        public static BuiltinMapLayer LoadBuiltInLayer(ref View view, RoadsoftLayerType layerType, bool noPromptForImportableLayer) {
            if (view == null) {
                throw new ArgumentNullException("view");
            }

            // A duplicate type is rejected before any loading or database work, so this path never
            // puts two layers of one type into a view.
            if (view.MapLayers.Contains(layerType)) {
                throw new ViewException("'" + layerType.ToString() + "' is already loaded into the '" + view.Name + "' view.");
            }

            BuiltinMapLayer tmpBuiltInLayer;
            if (layerType.IsEntityMirrorModule) {
                tmpBuiltInLayer = EntityMirrorMapLayer.Load(layerType);
            } else if (layerType == RoadsoftLayerType.Intersection) {
                // Intersection needs the view to calculate its crash radius
                tmpBuiltInLayer = IntersectionMapLayer.Load(view);
            } else {
                tmpBuiltInLayer = BuiltinMapLayer.Load(layerType);
            }

            if (!tmpBuiltInLayer.CanOpen()) {
                throw new ViewException("Unable to open built-in layer: " + layerType + ".  It may not be a valid type.");
            }

            view.AddMapLayer(tmpBuiltInLayer, noPromptForImportableLayer);

            // Set after AddMapLayer, so the new layer follows the view's current setting and not
            // the one it was loaded with.
            tmpBuiltInLayer.ConditionalVisibilityOn = view.ConditionalVisibilityOn;

            return tmpBuiltInLayer;
        }

        /// <summary>
        /// A NULL scalar becomes EMPTY_VIEW_ID, which Load takes to mean that no built-in view
        /// exists yet.
        /// </summary>
        private static int GetBuiltInViewID(SqlDBConnectionInfo connectionInfo, int rsUserID) {
            return ((int?)VELVATEC.Common.DB.DALUtils.Procs.GetScalar(connectionInfo, "dbo.VIEW_SelectBuiltInView",
                "@rsUserID", rsUserID,
                "@builtInViewName", BUILT_IN_VIEW_NAME)).GetValueOrDefault(ViewInfo.EMPTY_VIEW_ID);
        }

        /// <summary>
        /// Only the CustomPoint and CustomLine layer types are accepted, each loaded with ID -1.
        /// Any other type throws a plain Exception before the view is touched.
        /// </summary>
        public static EntityMirrorMapLayer LoadCustomLayer(ref View view, RoadsoftLayerType layerType) {
            if (view == null) {
                throw new ArgumentNullException("view");
            }

            EntityMirrorMapLayer tmpCustomLayer = null;
            if (layerType == DALRINOR.Roadsoft.Custom.OM.PCL.App.CustomPoint.DBContext.CustomPoint.RoadsoftLayerType) {
                tmpCustomLayer = CustomPointMapLayer.Load(-1);
            } else if (layerType == DALRINOR.Roadsoft.Custom.OM.PCL.App.CustomLine.DBContext.CustomLine.RoadsoftLayerType) {
                tmpCustomLayer = CustomLineMapLayer.Load(-1);
            } else {
                throw new Exception("Invalid custom layer type");
            }

            if (tmpCustomLayer.CanOpen()) {
                // Uses the overload that leaves the empty-importable prompt on.
                view.AddMapLayer(tmpCustomLayer);
                tmpCustomLayer.ConditionalVisibilityOn = view.ConditionalVisibilityOn;
            } else {
                throw new ViewException("Unable to open custom point layer.");
            }

            return tmpCustomLayer;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Changing the layer hides the old layer's selections, copies the new layer's selection
        /// style to the viewer, forces the new layer visible and saves its type to the view record.
        /// Then PropertyChanged and ActiveLayerChanged are raised, in that order.
        /// </summary>
        public RSMapLayer ActiveLayer {
            get {
                return _ActiveLayer;
            }
            set {
                // Assigning the current value does nothing, so there is no database write and no
                // event.
                if (_ActiveLayer != value) {
                    var oldActiveLayer = _ActiveLayer;

                    // Hide selections on the current layer (if any):
                    if (_ActiveLayer != null) {
                        // Only the outgoing layer's selections are hidden. They stay in place and
                        // show again when that layer becomes active.
                        _ActiveLayer.ToggleSelectionsVisible(false);
                    }

                    _ActiveLayer = value;

                    if (_ActiveLayer != null) {
                        // Set selection settings to latest values:
                        if (Viewer != null) {
                            // The viewer has a single selection style, so the active layer's
                            // colour, opacity, width and outline mode are pushed to it on every
                            // change.
                            Viewer.SelectionColor = _ActiveLayer.SelectionColor;
                            Viewer.SelectionTransparency = (int)_ActiveLayer.SelectionOpacity;
                            Viewer.SelectionWidth = _ActiveLayer.SelectionWidth;
                            Viewer.SelectionOutlineOnly = _ActiveLayer.SelectionOutlineOnly;
                        }

                        _ActiveLayer.ToggleSelectionsVisible(true);

                        // Never allow the active layer to become invisible:
                        _ActiveLayer.Visible = true;

                        // The write happens at once, outside any transaction. Assigning null skips
                        // it, along with the viewer update, but both events are still raised.
                        object[] parameters = new object[] {
                            "@ViewID", ID,
                            "@ActiveLayerType", (Int16)_ActiveLayer.RSLayerType
                        };

                        VELVATEC.Common.DB.DALUtils.Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "VIEW_UpdateActiveLayer", parameters);
                    }

                    OnPropertyChanged("ActiveLayer");
                    OnActiveLayerChanged(_ActiveLayer, oldActiveLayer);
                }
            }
        }

        public bool ConditionalVisibilityOn {
            get { return _ConditionalVisibilityOn; }
            // Turning conditional visibility off clears each built-in layer's stored data only
            // when the jurisdiction is not Renteno. The whole view is then saved, which reads the
            // viewer extent and the active layer.
            set {
                if (_ConditionalVisibilityOn != value) {
                    _ConditionalVisibilityOn = value;

                    // Computed once before the loop, because it depends only on the jurisdiction
                    // version info and not on the layer.
                    var clearConditionalVisibility = CoreDBUtils.CurrentFWVersionInfo.IsRenteno == false;
                    foreach (var ml in MapLayers) {
                        // Only built-in layers take part; external, custom and other layer kinds
                        // keep their own conditional-visibility state.
                        if (ml is BuiltinMapLayer) {
                            var bml = (BuiltinMapLayer)ml;

                            if (clearConditionalVisibility && !_ConditionalVisibilityOn) {
                                bml.ClearConditionalVisibilityData();
                            }
                            bml.ConditionalVisibilityOn = _ConditionalVisibilityOn;
                        }
                    }

                    this.Save();
                }
            }
        }

        /// <summary>
        /// Reading the radius returns 150 whenever the stored value is 0. Setting 0 therefore leads
        /// to 150 on the next read. A new value is also pushed to the Intersection layer when one
        /// is loaded.
        /// </summary>
        public decimal CrashRadius {
            get {
                // Use the default value if there's no valid one set:
                if (_CrashRadius == 0) {
                    _CrashRadius = 150m;
                }
                return _CrashRadius;
            }
            set {
                if (_CrashRadius != value) {
                    _CrashRadius = value;

                    // The type indexer returns null when no Intersection layer is in the view, so
                    // in that case the radius is only stored here.
                    var intersectionLayer = _MapLayers[RoadsoftLayerType.Intersection];
                    if (intersectionLayer != null) {
                        ((IntersectionMapLayer)intersectionLayer).CrashRadius = _CrashRadius;
                    }
                }
            }
        }

        /// <summary>
        /// When MAP_GetDefaultExtent returns no row, the field stays Empty and every later read
        /// queries again.
        /// </summary>
        public Extent DefaultExtent {
            get {
                if (_DefaultExtent == Extent.Empty) {
                    _DefaultExtent = GetDefaultExtent();
                }
                return _DefaultExtent;
            }
        }

        public string Description {
            get {
                return _ViewInfo.Description;
            }
            set {
                if (_ViewInfo.Description != value) {
                    _ViewInfo.Description = value;
                    OnPropertyChanged("Description");
                }
            }
        }

        /// <summary>
        /// Read-only here; the ID comes from the ViewInfo that Load builds or replaces.
        /// </summary>
        public int ID {
            get {
                return _ViewInfo.ID;
            }
        }

        //Gets whether the view is initially being loaded
        public bool InitializingLayers {
            get { return _InitializingLayers; }
            // Affects only UpsertViewLayers. Callers that set it are responsible for clearing it,
            // or database writes stay skipped.
            set {
                if (_InitializingLayers != value) {
                    _InitializingLayers = value;
                }
            }
        }

        public bool IsDefaultExtentNull {
            // True both before DefaultExtent has been read and when neither the view record nor
            // the map table held an extent.
            get { return _DefaultExtent == Extent.Empty; }
        }

        public RSMapLayerBindingList MapLayers {
            get {
                return _MapLayers;
            }
        }

        /// <summary>
        /// The interface view returns the same list instance, so changes made through it reach the
        /// view.
        /// </summary>
        IEnumerable<RSMapLayer> IMapLayersCurrencyManager<RSMapLayer>.MapLayers {
            get {
                return MapLayers;
            }
        }
        
        public string Name {
            get {
                return _ViewInfo.Name;
            }
            set {
                if (_ViewInfo.Name != value) {
                    _ViewInfo.Name = value;
                    OnPropertyChanged("Name");
                }
            }
        }

        /// <summary>
        /// The list is returned as is, so callers share the history that GotoPreviousExtent and the
        /// extent handler change.
        /// </summary>
        public TrimableBindingList<Extent> PreviousExtents {
            get {
                return _PreviousExtents;
            }
        }

        public ScratchMapLayer ScratchLayer {
            get {
                return _ScratchLayer;
            }
        }

        /// <summary>
        /// The list is created on first read and is only filled by Load, for layers that fail to
        /// open.
        /// </summary>
        public RSMapLayerBindingList UnloadableLayers {
            get {
                // Use of lazy instantiation for this list to avoid creating a list that might
                // not need to be populated at all in most cases.
                if (_UnloadableLayers == null) {
                    _UnloadableLayers = new RSMapLayerBindingList();
                }
                return _UnloadableLayers;
            }
        }

        /// <summary>
        /// Moves extent tracking from the old viewer to the new one. For a new viewer with a form,
        /// the first extent is recorded and the handler attached only after the form is shown, on
        /// the UI thread.
        /// </summary>
        public DRAROVEL_ViewerWnd Viewer {
            get {
                return _Viewer;
            }
            set {
                if (_Viewer != value) {
                    if (_Viewer != null) {
                        // Unhooked so an old viewer no longer pushes extents into this view's
                        // history or database record.
                        _Viewer.AfterVisibleExtentChanged -= _Viewer_VisibleExtentChange;
                    }

                    _Viewer = value;

                    if (_Viewer != null) {
                        var viewerForm = _Viewer.FindForm();
                        if (viewerForm != null) {
                            viewerForm.Shown += delegate {
                                var delayKey = "ViewerForm.Shown";
                                // The three-argument call is checked first; a delayed action with
                                // this key is scheduled only when it returns false, so repeated
                                // Shown events do not stack handlers.
                                if (!DelayedEventHandler.DelayedEvent(this, delayKey, true)) {
                                    DelayedEventHandler.DelayedEvent(this, delayKey, SynchronizationContext.Current, 100, () => {
                                        viewerForm.DoOnUIThread(() => {
                                            // Records the extent shown at start-up as the first
                                            // history entry. GotoPreviousExtent needs at least two
                                            // entries to go back.
                                            _PreviousExtents.Add(_Viewer.VisibleExtent);
                                            _Viewer.AfterVisibleExtentChanged += _Viewer_VisibleExtentChange;
                                        }, false);
                                    });
                                }
                            };
                        } else {
                            // With no form, nothing here starts extent tracking;
                            // HookupVisibleExtentChangedHandler performs the same two steps
                            // directly.
                            Trace.WriteLine("No shown delegate created for the viewer in the View.");
                        }
                    }
                }
            }
        }

        public ViewInfo ViewInfo {
            get {
                return _ViewInfo;
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Each extent change goes through DelayedEventHandler with a delay argument of 3000. When
        /// the action runs, it records the current extent in the history and writes it to the view
        /// record.
        /// </summary>
        private void _Viewer_VisibleExtentChange(object sender, EventArgs e) {
            // 2013.01.29 We only want to save the current extent after inactivity.
            if (!DelayedEventHandler.DelayedEvent(this, _VISIBLE_EXTENT_CHANGE_EVENT_KEY, true)) {
                DelayedEventHandler.DelayedEvent(this, _VISIBLE_EXTENT_CHANGE_EVENT_KEY, SynchronizationContext.Current, 3000, () => {
                    // The delayed action can run after teardown has started, so both the view and
                    // the viewer are checked before the extent is read.
                    if (this.IsDisposed || this.IsDisposing) { return; }
                    if (_Viewer.IsDisposed || _Viewer.Disposing || _Viewer.IsEmpty) { return; }

                    _PreviousExtents.Add(_Viewer.VisibleExtent);
                    // The entry number is the list count. After a third extent is added, for
                    // example, it logs "Previous extent #3" followed by that extent.
                    Trace.WriteLine("Previous extent #" + _PreviousExtents.Count.ToString() + " added: " + _PreviousExtents[_PreviousExtents.Count - 1].ToString(), typeof(View).Name);

                    // Goes through SaveViewExtent, which swallows database errors, so a failed
                    // write only leaves the stored extent out of date.
                    this.SaveViewExtent(_Viewer.VisibleExtent);
                });
            }
        }

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The delegate is copied before the null check so a concurrent unsubscribe cannot null it
        /// between the test and the call.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName) {
            var handler = PropertyChanged;
            if (handler != null) {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// The explicit interface event forwards to the public one, so binding code and direct
        /// subscribers share one list of handlers.
        /// </summary>
        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged {
            add {
                PropertyChanged += value;
            }
            remove {
                PropertyChanged -= value;
            }
        }

        #endregion

        #region Methods

        #region Public methods

        /// <summary>
        /// Adds the layer with the empty-importable prompt enabled.
        /// </summary>
        public void AddMapLayer(RSMapLayer layer, DbTransaction outerTransaction = null) {
            this.AddMapLayer(layer, false, outerTransaction);
        }

        /// <summary>
        /// The viewer is locked unless it already was, and its extent is kept so that adding a
        /// layer does not move the map. Only a lock taken here is released at the end.
        /// </summary>
        public void AddMapLayer(RSMapLayer layer, bool noPromptForImportableLayer, DbTransaction outerTransaction = null) {
            if (layer == null) {
                throw new ArgumentNullException("layer");
            }

            // Apply locking if viewer is not null:
            bool viewerAlreadyLocked = false;
            VELVATEC.Tatuk.Extent viewerExtent = VELVATEC.Tatuk.Extent.Empty;
            if (this.Viewer != null) {
                viewerAlreadyLocked = this.Viewer.IsLocked;
                if (viewerAlreadyLocked == false) {
                    this.Viewer.Lock();
                }
                viewerExtent = this.Viewer.VisibleExtent;
            }

            // Check if the viewer needs to be updated when the MapLayer is modified and only allow this action on the UI thread.
            using (new HushHelper(VELVATEC.Tatuk.MapLayer.UpdateHushSync)) {
                // Handlers are attached before the database write and the list insert, so later
                // property changes on the layer reach this view.
                this.BindToMapLayer(layer);

                // Non-vector layers get Count+1, which appends them. A vector layer gets the
                // 1-based position of the first layer with the same VectorTypes. For [Raster,
                // Line, Point] plus a Point layer, the count goes 1, 2, 3 and stops: order 3,
                // inserted before the existing Point. With no match, order ends at Count; with an
                // empty list it stays 0.
                short order = 0;
                // Find order for new layer to be inserted
                if (layer.Type != LayerType.Vector) {
                    order = (short)(this.MapLayers.Count + 1);
                } else {
                    foreach (var mapLayer in this.MapLayers) {
                        order++;
                        if (mapLayer.VectorTypes == layer.VectorTypes) {
                            break;
                        }
                    }
                }

                // Perform the database update part of this call, local updates are performed below:
                // Use a transaction to make the Viewer and Database updates atomic between calling processes
                this.UpsertViewLayers(layer, order, outerTransaction);

                layer.Visible = true;

                if (this.Viewer != null) {
                    // The viewer position uses the same 1-based order as the database row, so
                    // drawing order and stored order agree.
                    layer.AddLayerToViewer(this.Viewer, (int)order);
                }

                // Order 0 only happens for an empty list, so it is mapped to index 0 rather than
                // -1. Otherwise the index is order minus one.
                var index = order == 0 ? 0 : order - 1;
                // An insert raises ItemAdded, which _MapLayers_ListChanged ignores, so no reorder
                // save follows an add.
                this.MapLayers.Insert(index, layer);

                // Wait for Tatuk to propagate the MapLayer updates before continuing, if the Viewer is available:
            }
            if (this.Viewer != null) {
                // Runs after the hush block has ended and only when a viewer exists.
                layer.Update();
            }

            if (!noPromptForImportableLayer) {
                this.CheckEmptyImportableLayer(layer);
            }

            // Unlock and update the viewer if we locked it:
            if (_Viewer != null) {
                // Puts back the extent read before the add, in case the viewer moved while the
                // layer was added.
                _Viewer.VisibleExtent = viewerExtent;
                if (viewerAlreadyLocked == false) {
                    _Viewer.Unlock();
                } 
            }
        }

        /// <summary>
        /// Every call must be matched by UnbindFromLayer before the layer is dropped. Otherwise the
        /// layer keeps raising saves into this view.
        /// </summary>
        private void BindToMapLayer(RSMapLayer layer) {
            layer.PropertyChanged += this.MapLayer_PropertyChanged;
            if (layer is BuiltinMapLayer) {
                ((BuiltinMapLayer)layer).FilterChanged += BuiltinMapLayer_FilterChanged;
            }
        }
        
        /// <summary>
        /// This check allows Roadsoft to prompt the user after visibility is turned on when adding a new layer
        /// or turned from off to on, but only when visibility is turned off after initial layer load.
        /// </summary>
        /// <param name="layer">The layer to be checked for importability.</param>
        private void CheckEmptyImportableLayer(RSMapLayer layer) {
            if (layer.IsImportable) {
                // IsEmpty is only evaluated for importable layers, since it may query the layer's
                // data.
                if (layer.IsEmpty()) {
                    this.OnEmptyImportableLayerAdded(layer);
                }
            }
        }

        private void DeleteViewLayerRecord(RSMapLayer layer) {
            this.DeleteViewLayerRecord(layer.ID, layer.RSLayerType);
        }

        /// <summary>
        /// Deletes the view-layer row by its ID and layer type, in its own call outside any
        /// transaction.
        /// </summary>
        private void DeleteViewLayerRecord(int layerID, RoadsoftLayerType layerType) {
           VELVATEC.Common.DB.DALUtils.Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "VIEW_LayersDelete", "@ID", layerID, "@LayerType", (int)layerType);
        }

        /// <summary>
        /// Reads the first row of MAP_GetDefaultExtent. Note that Extent.Create takes XMin, XMax,
        /// YMin, YMax, not the min-x, min-y order. With no row the result is Extent.Empty.
        /// </summary>
        private Extent GetDefaultExtent() {
            Extent defaultExtent = Extent.Empty;

            DataRow dr = VELVATEC.Common.DB.DALUtils.Procs.GetDataRow(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.MAP_GetDefaultExtent", null);
            if (dr != null) {
                defaultExtent = Extent.Create((double)dr["XMin"], (double)dr["XMax"], (double)dr["YMin"], (double)dr["YMax"]);
            }

            return defaultExtent;
        }

        /// <summary>
        /// Static and never reset, so the list stays as first read even if the table changes later.
        /// </summary>
        private static BindingList<JurisdictionExtent> _JurisdictionExtentsCache = null;

        /// <summary>
        /// The list is cached in a static field, so every view shares it and it is read from the
        /// database once per process. The region columns are read only when County and
        /// JALLETECRegion exist; otherwise they stay empty.
        /// </summary>
        public BindingList<JurisdictionExtent> GetJurisdictionExtents() {
            if (_JurisdictionExtentsCache == null) {
                BindingList<JurisdictionExtent> jurisdictionExtents = new BindingList<JurisdictionExtent>();
                using (DataTable dt = VELVATEC.Common.DB.DALUtils.Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.VIEW_JurisdictionExtentList", null)) {
                    foreach (DataRow dr in dt.Rows) {
                        string jurisdiction = dr["jurisdiction"].ToString();
                        string name = dr["name"].ToString();
                        double xmin = (double)dr["xmin"];
                        double xmax = (double)dr["xmax"];
                        double ymin = (double)dr["ymin"];
                        double ymax = (double)dr["ymax"];
                        string county = string.Empty;
                        string jalletecRegion = string.Empty;
                        string planningRegion = string.Empty;
                        string prosperityRegion = string.Empty;
                        string mpo = string.Empty;
                        string tsc = string.Empty;

                        if (dt.Columns.Contains("County")) {
                            county = dr["County"].ToSafeString();
                            if (dt.Columns.Contains("JALLETECRegion")) {
                                jalletecRegion = dr["JALLETECRegion"].ToSafeString();
                                planningRegion = dr["PlanningRegion"].ToSafeString();
                                prosperityRegion = dr["ProsperityRegion"].ToSafeString();
                                mpo = dr["MPO"].ToSafeString();
                                tsc = dr["TSC"].ToSafeString();
                            }
                        }

                        // The constructor's argument order (county, jurisdiction, name, region,
                        // MPO, planning, prosperity, TSC, then the bounds) differs from the order
                        // the columns are read above.
                        var je = new JurisdictionExtent(county, jurisdiction, name, jalletecRegion, mpo, planningRegion, prosperityRegion, tsc, xmin, xmax, ymin, ymax);

                        jurisdictionExtents.Add(je);
                    }
                }
                _JurisdictionExtentsCache = jurisdictionExtents;
            }
            return _JurisdictionExtentsCache;
        }
        
        /// <summary>
        /// One SqlMapLayer is loaded per row whose Int16 ID, cast to a layer type, is not reported
        /// empty. An empty table gives an empty list.
        /// </summary>
        public List<SqlMapLayer> GetMinimapLayers() {
            var mapLayers = new List<SqlMapLayer>();
            using (var dt = VELVATEC.Common.DB.DALUtils.Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.VIEW_GetMinimapLayers")) {
                if (dt.Rows.Count > 0) {
                    foreach (DataRow dr in dt.Rows) {
                        if (!BuiltinMapLayer.IsLayerEmpty((RoadsoftLayerType)(int)dr.Field<Int16>("ID"))) {
                            var layer = SqlMapLayer.Load(CoreUtils.GlobalUserInfo.ConnectionInfo, dr["ShapeKey"].ToString());
                            mapLayers.Add(layer);
                        }
                    }
                }
            }
            return mapLayers;
        }

        public void GotoPreviousExtent() {
            // The last entry is the current extent, so going back needs at least two. With [A, B,
            // C], C is discarded, B is popped and shown, and the history becomes [A].
            if (_PreviousExtents.Count <= 1) { return; }
            _PreviousExtents.Pop();
            Extent previousExtent = _PreviousExtents.Pop();

            // Locking around the assignment lets the viewer apply the new extent as one change.
            _Viewer.Lock();
            _Viewer.VisibleExtent = previousExtent;
            _Viewer.Unlock();
        }

        /// <summary>
        /// Does what the Shown handler in the Viewer setter does, without the delay, for a viewer
        /// that has no form.
        /// </summary>
        public void HookupVisibleExtentChangedHandler() {
            _PreviousExtents.Add(_Viewer.VisibleExtent);
            _Viewer.AfterVisibleExtentChanged += _Viewer_VisibleExtentChange;
        }

        public bool IsLayerLoaded(RoadsoftLayerType layerType) {
            return _MapLayers.Contains(layerType);
        }

        /// <summary>
        /// A name is unique only if no loaded layer shows it and no row of the layer-defaults table
        /// uses it. The database check uses object.Equals, which is case-sensitive, and a NULL
        /// value never matches.
        /// </summary>
        public bool IsUniqueLayerDescription(string description) {

            //Check for in view layers
            if (_MapLayers.ContainsDisplayName(description)) {
                return false;
            }

            //Check for layers in the database that aren't in the current view
            using (var dt = VELVATEC.Common.DB.DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "SELECT [DescriptiveName] FROM [dbo].[zlkMAP_LayerDefaults]")) {
                foreach (DataRow dr in dt.Rows) {
                    if (dr[0].Equals(description)) {
                        return false;
                    }
                }
            }

            return true;
        }
        

        public void Load(int viewID) {
            // Each entry holds the record ID, the shape key and the layer type from one
            // VIEW_SelectView layer row.
            var viewLayersLoad = new List<Triple<int, string, RoadsoftLayerType>>();

            // Get the active layer identified in the View record:
            var viewActiveLayerType = RoadsoftLayerType.Unknown;

            // Populate the view record from an overriding static method defined in the ViewInfo class:
            _ViewInfo = ViewInfo.Create(viewID, CoreUtils.GlobalUserInfo.ConnectionInfo);

            // Validate the view id:
            if (_ViewInfo.ID == ViewInfo.EMPTY_VIEW_ID) {
                // Falls back to the user's built-in view, creating it when none exists. viewID is
                // replaced, so the rest of Load works on that view.
                viewID = GetBuiltInViewID(CoreUtils.GlobalUserInfo.ConnectionInfo, CoreUtils.GlobalUserInfo.ID);
                if (viewID == ViewInfo.EMPTY_VIEW_ID) {
                    // Create the built in default view:
                    viewID = CreateBuiltInView(CoreUtils.GlobalUserInfo.ConnectionInfo, CoreUtils.GlobalUserInfo.ID);
                }

                if (viewID == ViewInfo.EMPTY_VIEW_ID) {
                    throw new ViewException("View.CreateBuiltInView(...) returned ViewInfo.EMPTY_VIEW_ID");
                }

                _ViewInfo = ViewInfo.Create(viewID, CoreUtils.GlobalUserInfo.ConnectionInfo);
            }

            // Validate and repair the view if necessary (add default view layers if 
            // necessary, except for built-in view:
            this.ValidateAndCorrectView(viewID);

            Dictionary<int, RoadsoftLayerType> knownBadLayers;

            // The procedure is asked for two tables: table 0 is the view row, table 1 its layer
            // rows.
            using (DataSet data = VELVATEC.Common.DB.DALUtils.Procs.GetDataSet(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.VIEW_SelectView", 2, "@ViewID", viewID)) {

                DataTable viewTable = data.Tables[0];
                DataTable viewLayersTable = data.Tables[1];

                DataRow viewRow = viewTable.Rows[0];
                var viewActiveType = (Int16)viewRow["ActiveLayerType"];
                try {
                    viewActiveLayerType = (RoadsoftLayerType)viewActiveType;
                } catch (ArgumentOutOfRangeException) {
                    viewActiveLayerType = RoadsoftLayerType.Road; // Road should be the safest layer to fall back to
                }

                this._ConditionalVisibilityOn = (bool)viewRow["CondVisibilityOn"];
                
                double xMin = (double)viewRow["Ext_XMin"];
                double xMax = (double)viewRow["Ext_XMax"];
                double yMin = (double)viewRow["Ext_YMin"];
                double yMax = (double)viewRow["Ext_YMax"];

                // A stored extent is kept as the default. When none is stored but a viewer exists,
                // the viewer's full extent is used; otherwise _DefaultExtent stays Empty for lazy
                // lookup.
                Extent previousDefaultExtent = Extent.Create(xMin, xMax, yMin, yMax);
                if (previousDefaultExtent == Extent.Empty && _Viewer != null) {
                    // Set this ahead of time to avoid "setting projection to WebMercator" when 1st layer is added
                    previousDefaultExtent = new Extent(_Viewer.Extent);
                }
                
                if (previousDefaultExtent != Extent.Empty) {
                    _DefaultExtent = previousDefaultExtent;
                }

                // LayerType is an Int16 column, unboxed before the enum cast. The shape key goes
                // through ToSafeString, so a NULL key is turned into a string before use.
                viewLayersLoad = viewLayersTable.AsEnumerable().Select(rw => new Triple<int, string, RoadsoftLayerType>((int)rw["ID"], rw["ShapeKey"].ToSafeString(), (RoadsoftLayerType)(Int16)rw["LayerType"])).ToList();

                knownBadLayers = new Dictionary<int, RoadsoftLayerType>();
            }

            using (var ph = new ProgressHelper("Loading View Layers...")) {
                foreach (var layer in viewLayersLoad) {
                    // Only load the JALLETEC linear reference layer if the fw is JALLETEC (and Road & Sections which can never be disabled):
                    if (layer.Third != RoadsoftLayerType.JALLETECCurve || CoreDBUtils.CurrentFWVersionInfo.JurisdictionType == FWJurisdictionType.None) {

                        var recordID = layer.First;
                        var shapeKey = layer.Second;
                        var currentRecordLayerType = layer.Third;
                        
                        // When the user doesn't have permission to a plugin's customlayer,
                        // then delete that custom layer record from the view db:
                        if (!_LoadedPluginsInfo[currentRecordLayerType] && currentRecordLayerType != RoadsoftLayerType.External && currentRecordLayerType != RoadsoftLayerType.Photolog && currentRecordLayerType != RoadsoftLayerType.Generic) {
                            // This is a custom layer whose plugin we didn't load.
                            // We can't open this custom layer, so remember it so we can
                            // delete it from the database after we walk the result set.
                            knownBadLayers.Add(recordID, currentRecordLayerType);
                            continue;
                        }
                        // May return a layer that failed to open. Only exceptions, wrapped as
                        // ViewException, end the load.
                        var tmpLayer = this.LoadAndOpenLayer(recordID, shapeKey, currentRecordLayerType);

                        // This layer seems to load ok, so add it to one of the two MapLayerManagers:
                        if (tmpLayer == null) {
                            throw new ViewException("Failed to instance layer '" + shapeKey + "'");
                        }

                        // Opened layers join MapLayers. An unopened built-in layer aborts the
                        // whole load. Any other unopened layer is kept in UnloadableLayers.
                        if (tmpLayer.IsOpen) {
                            _MapLayers.Add(tmpLayer);
                        } else if (tmpLayer is BuiltinMapLayer) {
                            throw new ViewException("Couldn't load built-in layer: '" + shapeKey + "'");
                        } else {
                            UnloadableLayers.Add(tmpLayer);
                        }
                    }
                }

                // For each known bad layer that we kept:
                foreach (var badLayerID in knownBadLayers.Keys) {
                    this.DeleteViewLayerRecord(badLayerID, knownBadLayers[badLayerID]);
                }
                
                // Walks from the last layer to the first, so the layer at index 0 is the last one
                // added to the viewer.
                for (var layerIndex = _MapLayers.Count - 1; layerIndex >= 0; layerIndex--) {
                    var layer = _MapLayers[layerIndex];
                    ph.SetMainStatus(string.Format("Adding {0} layer to viewer...", layer.Name));
                    try {
                        // Applied only when the view has it on. If applying it throws, the layer
                        // is set back to off so the load can go on.
                        if ((layer is BuiltinMapLayer) && _ConditionalVisibilityOn) {
                            ((BuiltinMapLayer)layer).ConditionalVisibilityOn = _ConditionalVisibilityOn;
                        }
                    } catch (Exception ex) {
                        Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") Applying Conditional Visiblity: " + ex.ToHumanReadableString(), typeof(View).Name);
                        // Last ditch effort to make us load and take away scary exceptions:
                        try { ((BuiltinMapLayer)layer).ConditionalVisibilityOn = false; } catch (Exception exc) { Trace.WriteLine("Swallowed exception (" + exc.GetType().Name + ") turning CondVis Off after exception: " + exc.ToHumanReadableString(), typeof(View).Name); }
                    }

                    if (_Viewer != null) {
                        layer.AddLayerToViewer(this._Viewer);
                    }

                    // Make all span layers "incremental paint" to improve drawing speed
                    if (layer.RSLayerType == RoadsoftLayerType.City
                        || layer.RSLayerType == RoadsoftLayerType.County
                        || layer.RSLayerType == RoadsoftLayerType.Road
                        || layer.RSLayerType == RoadsoftLayerType.Township) {
                        layer.DRAROVELLayer.IncrementalPaint = true;
                    }

                    // Check for CS problems:
                    if (layer.DRAROVELLayer.CS.EPSG == DRAROVEL_Utils.CSUnknownCoordinateSystem.EPSG && _Viewer != null) {

                        Trace.WriteLine("Setting Projection to EPSG#" + _Viewer.CS.EPSG + " for layer '" + layer.Name + "'", typeof(View).Name);
                        layer.DRAROVELLayer.SetCSByEPSG(_Viewer.CS.EPSG);
                    }
                }
            }

            // Activate the appropriate active layer
            // Search by matching layer type
            ActiveLayer = _MapLayers.FirstOrDefault(lyr => lyr.RSLayerType == viewActiveLayerType);
            
            if (this.ActiveLayer == null) {

                // Otherwise, search for the 'Road' layer as a default:
                var defaultActiveLayer = _MapLayers.FirstOrDefault(ml => ml.RSLayerType == RoadsoftLayerType.Road);
                // Throws only when the list is empty. If Road is missing but other layers loaded,
                // the first one in the list becomes active.
                if (defaultActiveLayer == null && _MapLayers.Count <= 0) {
                    throw new ViewException("No layers found in View #" + viewID.ToString() + "(????)", this);
                }
                var defaultOption = _MapLayers[0];

                ActiveLayer = (defaultActiveLayer == null) ? defaultOption : defaultActiveLayer;
            }

            // Add the scratch layer to the viewer:
            if (_Viewer != null) {
                _ScratchLayer = ScratchMapLayer.Create();
                _ScratchLayer.AddLayerToViewer(_Viewer);
            }
        }

        /// <summary>
        /// Picks a constructor or loader by layer type. The TTK_Storm_DrainageLine key gets the
        /// drainage-pipe loader, and unknown types fall back to the built-in loader. The layer is
        /// opened and bound only if CanOpen passes. Any exception is rethrown with the ID, key and
        /// type.
        /// </summary>
        private RSMapLayer LoadAndOpenLayer(int id, string shapeKey, RoadsoftLayerType currentRecordLayerType) {
            try {
                using(var ph = new ProgressHelper("Loading View Layers...")) {
                    RSMapLayer tmpLayer = null;
                    if (currentRecordLayerType == RoadsoftLayerType.External) {
                        tmpLayer = ExternalFileMapLayer.Load(shapeKey, id);
                    } else if (currentRecordLayerType == RoadsoftLayerType.Intersection) {
                        tmpLayer = IntersectionMapLayer.Load(shapeKey, id, this);
                        ((IntersectionMapLayer)tmpLayer).CrashRadius = this.CrashRadius;
                    } else if (currentRecordLayerType == RoadsoftLayerType.MapAnnotation) {
                        tmpLayer = new MapAnnotationMapLayer(shapeKey, id);
                    } else if (currentRecordLayerType == RoadsoftLayerType.Photolog) {
                        tmpLayer = new PhotologMapLayer(shapeKey, id);
                    } else if (currentRecordLayerType == RoadsoftLayerType.Sign) {
                        tmpLayer = new SignMapLayer(shapeKey, id);
                    } else if (currentRecordLayerType == RoadsoftLayerType.TrafficCount) {
                        tmpLayer = new TrafficCountMapLayer(shapeKey, id, this);
                    } else if (currentRecordLayerType == RoadsoftLayerType.Road) {
                        tmpLayer = new RoadMapLayer(shapeKey, id);
                    } else if (currentRecordLayerType == RoadsoftLayerType.Crash) {
                        tmpLayer = new CrashMapLayer(shapeKey, id);
                    } else if (currentRecordLayerType == RoadsoftLayerType.LinearPavementMarking) {
                        tmpLayer = new LinearMarkMapLayer(shapeKey, id);
                    } else if (currentRecordLayerType.IsEntityMirrorModule) {
                        if (shapeKey.Equals("TTK_Storm_DrainageLine")) {
                            tmpLayer = DrainagePipeMapLayer.Load(currentRecordLayerType, shapeKey, id);
                        } else {
                            tmpLayer = EntityMirrorMapLayer.Load(currentRecordLayerType, shapeKey, id);
                        }
                    } else {
                        // Fall back on the builtin type loader which handles undefined types:
                        tmpLayer = BuiltinMapLayer.Load(currentRecordLayerType, shapeKey, id);
                    }

                    // Reads DisplayName from whichever layer was built, so a loader that returned
                    // null throws here and is wrapped below.
                    ph.SetMainStatus("Loading View Layer: " + tmpLayer.DisplayName + " (first time load may take longer)");

                    if (tmpLayer.CanOpen()) {
                        tmpLayer.OpenLayer();

                        // Only opened layers are bound, so unloadable layers never send property
                        // changes to this view.
                        BindToMapLayer(tmpLayer);
                    } else if (tmpLayer is BuiltinMapLayer) {
                        string failureReason;
                        ((BuiltinMapLayer)tmpLayer).CanOpen(out failureReason);
                        Trace.WriteLine("Failed trying to open " + tmpLayer + ": " + failureReason, typeof(View).Name);
                    } else if (tmpLayer is ExternalFileMapLayer) {
                        // Tells a missing file apart from a file that exists but could not be
                        // opened.
                        if (!File.Exists(((ExternalFileMapLayer)tmpLayer).Filename)) {
                            Trace.WriteLine("Failed trying to open file map layer '" + tmpLayer + "' because it wasn't found on disk.", typeof(View).Name);
                        } else {
                            Trace.WriteLine("Failed trying to open file map layer '" + tmpLayer + "'. Probably because of inadequate permissions.", typeof(View).Name);
                        }
                    } else {
                        Trace.WriteLine("Failed trying to open " + tmpLayer, typeof(View).Name);
                    }

                    return tmpLayer;
                }
            } catch (Exception ex) {
                // An error here probably means the default files aren't readable
                throw new ViewException(String.Format("Exception loading layer. [ID: {0}, Key: {1}, Type: {2}]", id, shapeKey, currentRecordLayerType), ex);
            }
        }

        /// <summary>
        /// Returns silently when the active layer is not vector, even before the null check, so a
        /// null extent is ignored then.
        /// </summary>
        public void MakeSelection(Extent extent, MapSelectionMode selectionMode) {
            if (this.ActiveLayer.Type != LayerType.Vector) {
                // Unsupported just yet
                return;
            }
            if (extent == null) {
                throw new ArgumentNullException("extent");
            }

            // A SQL Geography Buffer is always at least 1 ft wide
            if (extent.IsEmpty()) {   // 6&1/3 inches or 1/64 mile
                // An empty extent is grown with Extent.Buffer (argument 6) before querying, so the
                // query area is not empty.
                extent.Buffer(Viewer, 6);
            }

            // A false result leads only to a layer refresh; no exception is raised.
            if (!ActiveLayer.SelectShapes(extent, selectionMode)) {
                // Query was not successful (generally due to non-existent layer)
                // Just update
                ActiveLayer.Update();
            }
        }

        public void MakeSelection(DRAROVEL_Shape shape, MapSelectionMode selectionMode) {
            if (shape == null) {
                throw new ArgumentNullException("shape");
            }

            // A shape with no area is replaced by a 12-segment buffer around its point, three
            // screen pixels across in map units, so a click can hit a shape. The selection result
            // is not checked here.
            if (shape.Area() <= 0) {
                double diameter = VELVATEC.Tatuk.TatukUtils.PixelsToMapUnits(_Viewer, 3);
                shape = TatukUtils.TatukTopology.MakeBuffer(shape.AsPoint(), diameter, 12, true);
            }
            
            ActiveLayer.SelectShapes(shape, selectionMode);
        }

        public void PanViewer(ViewerPanDirection panDirection) {
            // The step is one fiftieth of the visible width. With a width of 5000 it is 100, so Up
            // moves by (0, -100) and Right by (100, 0).
            var pixelDistance = (_Viewer.VisibleExtent.XMax - _Viewer.VisibleExtent.XMin) / 50d;
            var ptone = -Math.Abs(pixelDistance);
            var pt0 = 0d;

            switch (panDirection) {
                case ViewerPanDirection.Up:
                    _Viewer.MoveViewportEx(ref pt0, ref ptone);
                    break;

                case ViewerPanDirection.Down:
                    _Viewer.MoveViewportEx(ref pt0, ref pixelDistance);
                    break;

                case ViewerPanDirection.Left:
                    _Viewer.MoveViewportEx(ref ptone, ref pt0);
                    break;

                case ViewerPanDirection.Right:
                    _Viewer.MoveViewportEx(ref pixelDistance, ref pt0);
                    break;
            }

            // After moving, the visible area is redrawn and the viewer's centre is set to the
            // centre of the new extent. An unknown direction leaves the map where it is and still
            // redraws it.
            _Viewer.InvalidateExtent(_Viewer.VisibleExtent);
            var drarovelExtent = (Extent)_Viewer.VisibleExtent;
            var centerCoords = new DRAROVEL_Point(drarovelExtent.Center.X, drarovelExtent.Center.Y);
            _Viewer.CenterPtg = centerCoords;
        }

        public void PrintMap(VELVATEC.Tatuk.PrintMapForm.PrintMapTitleOptions titleOptions, ref FormState formState, ref string scalebarUnits)
        {
            //Touch the viewer extent to turn off "expanding extent layers".
            var ext = (Extent)_Viewer.VisibleExtent;

            //Configure layers
            var layers = MapLayers.Where(ml => ml.Visible && !ml.IsEmpty()).Cast<MapLayer>().ToList();

            //Configure Jurisdictional Layers
            var jurisLayers = new List<String>();
            foreach (var ml in MapLayers) {
                if (ml.IsJurisdictionalLayer) {
                    jurisLayers.Add(ml.Name);
                }
            }

            //Config scalebar units
            if (String.IsNullOrEmpty(scalebarUnits)) {
                var drarovelProjCS = _Viewer.CS as DRAROVEL_CSProjectedCoordinateSystem;
                if (drarovelProjCS != null) {
                    scalebarUnits = (drarovelProjCS).Units.WKT;
                } else {
                    var drarovelGeoCS = _Viewer.CS as DRAROVEL_CSGeographicCoordinateSystem;
                    if (drarovelGeoCS != null) {
                        scalebarUnits = (drarovelGeoCS).Units.WKT;
                    }
                }
            }

            //Config args
            var viewerOptions = new PrintMapForm.PrintMapViewerOptions(
                    ActiveLayer.Name
                    , this._Viewer.CS.FullWKT
                    , scalebarUnits
                    , (Extent)_Viewer.VisibleExtent
                    , _Viewer.SelectionColor
                    , _Viewer.SelectionTransparency
                );
            var layerOptions = new PrintMapForm.PrintMapLayerOptions(layers, jurisLayers);

            using (var pm = new PrintMapForm(new PrintMapForm.PrintMapOptions(viewerOptions, titleOptions, layerOptions), formState)) {
                // The dialog is shown modally over the viewer's form. Afterwards its title,
                // subtitle, fonts, colours, scalebar units and form state are copied back through
                // the ref and options arguments for the next call.
                pm.ShowDialog(this._Viewer.FindForm());
                formState = pm.FormState;
                titleOptions.Title = pm.TitleText;
                titleOptions.TitleFont = pm.TitleFont;
                titleOptions.TitleColor = pm.TitleColor;
                titleOptions.SubTitle = pm.SubtitleText;
                titleOptions.SubTitleFont = pm.SubtitleFont;
                titleOptions.SubTitleColor = pm.SubtitleColor;
                scalebarUnits = pm.ScalebarUnits;
            }

        }
        
        /// <summary>
        /// Runs in one transaction (outerTransaction if given). An active layer is first replaced,
        /// then handlers are removed, and the layer is taken out of the list, its view record
        /// deleted and the layer disposed.
        /// </summary>
        public void RemoveMapLayer(RSMapLayer layer, DbTransaction outerTransaction = null) {
            if (layer == null) {
                throw new ArgumentNullException("layer");
            }

            // SQL & Local updates in a transaction
            DALBase.ExecuteDbTransaction(transaction => {
                // Changing the active layer while we still have the layer to remove 
                //is also an process that requires the isAttractionQueryable() call.
                if (this.ActiveLayer == layer) {
                    var currentIndex = MapLayers.IndexOf(layer);
                    int secondaryIndex = -1;

                    //Use VectorTypes to prevent loading more detailed layers than we need.
                    var similarLayerSubset = MapLayers.FirstOrDefault(ml => ml != layer && ml.Type == layer.Type && ml.VectorTypes == layer.VectorTypes);
                    if (similarLayerSubset != null) {
                        secondaryIndex = MapLayers.IndexOf(similarLayerSubset);
                    }

                    // Search for the 'Road' layer as the next best thing.
                    if (secondaryIndex == -1) {
                        var fallbackToRoadLayer = MapLayers.FirstOrDefault(ml => ml != layer && ml.RSLayerType == RoadsoftLayerType.Road);
                        if (fallbackToRoadLayer != null) {
                            secondaryIndex = MapLayers.IndexOf(fallbackToRoadLayer);
                        } else {
                            secondaryIndex = (currentIndex + 1) % MapLayers.Count;
                        }
                    }

                    if (currentIndex == secondaryIndex) {
                        throw new ViewException("Unable to remove last layer from the map. One layer must be in the View at all times.");
                    }

                    this.ActiveLayer = MapLayers[secondaryIndex];
                }

                // Handlers come off before the list change, so disposal does not trigger saves for
                // a layer that is leaving.
                this.UnbindFromLayer(layer);

                // Remove layer from binding list, which will remove it from the viewer:
                MapLayers.Remove(layer);

                // Local view record, not the DB table:
                this.DeleteViewLayerRecord(layer);

                layer.Dispose();
            }, CoreUtils.GlobalUserInfo.ConnectionInfo, outerTransaction);
        }

        /// <summary>
        /// Each layer is removed in its own transaction. If one fails, the layers before it stay
        /// removed.
        /// </summary>
        public void RemoveMapLayers(IEnumerable<RSMapLayer> removeMapLayers) {
            // Remove from tatuk's point of view
            foreach (var mapLayer in removeMapLayers) {
                this.RemoveMapLayer(mapLayer);
            }
        }

        #endregion

        #region Save methods

        /// <summary>
        /// Passes Empty, so the viewer's current extent is saved; a view with no viewer fails here
        /// with ViewException.
        /// </summary>
        public void Save() {
            Save(Extent.Empty);
        }

        /// <summary>
        /// An empty extent means the viewer's current visible extent, so this needs a viewer and an
        /// active layer; any failure is wrapped in ViewException.
        /// </summary>
        private void Save(Extent extent) {
            try {
                if (extent == Extent.Empty) {
                    extent = (Extent)_Viewer.VisibleExtent;
                }

                // Rewrites name, description, extent, active layer type and conditional-visibility
                // flag in one call. The active layer must be set, or the call fails and is
                // wrapped.
                VELVATEC.Common.DB.DALUtils.Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.VIEW_Update",
                                                "@ViewID", ID,
                                                "@Name", this.Name,
                                                "@Description", this.Description,
                                                "@Ext_XMin", extent.XMin,
                                                "@Ext_XMax", extent.XMax,
                                                "@Ext_YMin", extent.YMin,
                                                "@Ext_YMax", extent.YMax,
                                                "@ActiveLayerType", (Int16)_ActiveLayer.RSLayerType,
                                                "@CondVisibilityOn", _ConditionalVisibilityOn);
            } catch (Exception ex) {
                throw new ViewException("Exception occured save/update View " + this.ID.ToString() + "/" + this.Name + ".", this, ex);
            }
        }

        private void SaveViewExtent(Extent extent) {
            // Runs in its own transaction with a timeout argument of 10. Errors are written to the
            // trace and not thrown.
            DALBase.ExecuteDbTransaction(transaction => {

                try {
                    VELVATEC.Common.DB.DALUtils.Procs.ExecuteNonQuery(transaction, "dbo.VIEW_UpdateExtents", 10,
                        "@ViewID", ID,
                        "@Ext_XMin", extent.XMin,
                        "@Ext_XMax", extent.XMax,
                        "@Ext_YMin", extent.YMin,
                        "@Ext_YMax", extent.YMax
                    );
                } catch (Exception ex) {
                    // We need to DB transactions because they both use the VIEW record, and we don't want to lock the DB table completely!
                    // If you experience deadlock exceptions, don't fix them by opening all the DB connections in an outer transaction, that will cause more problems.
                    // Instead, trap individual transactions and ignore the deadlock.  If the other one goes through, the extent will always be correct
                    Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") Saving View Extents: " + ex.ToHumanReadableString(), "View");
                }
            }, CoreUtils.GlobalUserInfo.ConnectionInfo);
        }

        #endregion

        #region Misc.

        /// <summary>
        /// Only visible vector layers are changed. Hidden layers keep their previous label setting,
        /// even if they are shown again later.
        /// </summary>
        public void ToggleLayersLabelsVisible(bool visible) {
            foreach (var layer in this._MapLayers) {
                // Update drawing on vector layers only:
                if (layer.Type != LayerType.Vector || !layer.Visible) {
                    continue;
                }

                // Update the layer parameters:
                layer.VectorParameters.Labels.Visible = visible;

                // Update all legend parameters:
                foreach (VectorLayerLegendParameters legendParameters in layer.LegendManager) {
                    legendParameters.Labels.Visible = visible;
                }

                // Save the layer rendering before updating the legend:
                DALBase.ExecuteDbTransaction(transaction => {
                    layer.SaveRendering(transaction);
                }, CoreUtils.GlobalUserInfo.ConnectionInfo);
            }
        }

        /// <summary>
        /// Undoes BindToMapLayer; it must run before a layer is disposed or dropped.
        /// </summary>
        private void UnbindFromLayer(RSMapLayer layer) {
            layer.PropertyChanged -= this.MapLayer_PropertyChanged;
            if (layer is BuiltinMapLayer) {
                ((BuiltinMapLayer)layer).FilterChanged -= BuiltinMapLayer_FilterChanged;
            }
            
        }

        public void UpdateViewerVisibleExtent() {
            // Returns quietly during or after disposal and when there is no usable viewer.
            // Otherwise it redraws the visible area with the flag set to true.
            if (this.IsDisposing || this.IsDisposed) { return; }

            DRAROVEL_ViewerWnd viewer = this.Viewer;
            if ((viewer == null) || viewer.IsDisposed || viewer.IsEmpty) { return; }
            viewer.InvalidateExtent(viewer.VisibleExtent, true);
        }

        private void UpsertViewLayers(RSMapLayer layer) {
            // Find order for new layer to be inserted
            var layerOrder = (Int16)(_MapLayers.IndexOf(layer) + 1);

            UpsertViewLayers(layer, layerOrder);
        }

        private void UpsertViewLayers(RSMapLayer layer, Int16 layerOrder, DbTransaction outerTransaction = null) {
            if (InitializingLayers) { return; }

            DRAROVEL_ShapeType shapeType = DRAROVEL_ShapeType.Unknown;

            try {
                shapeType = VELVATEC.Tatuk.Convert.ToDRAROVELShapeType(layer.VectorTypes);
            } catch (ConvertException ex) {
                throw new CoreException("Exception getting DRAROVEL_ShapeType from layer.VectorTypes", ex);
            }

            DALBase.ExecuteDbTransaction(transaction => {

                // Build the command parameters -- shared by both branches:
                using (var cmd = transaction.CreateCommand()) {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.CommandText = "VIEW_ViewLayers_Upsert";

                    cmd.AddParameterWithValue("@ID", layer.ID);
                    cmd.AddParameterWithValue("@ViewID", this.ID);
                    cmd.AddParameterWithValue("@LayerType", (Int16)layer.RSLayerType);
                    cmd.AddParameterWithValue("@LayerOrder", layerOrder);
                    cmd.AddParameterWithValue("@DisplayName", layer.DisplayName);
                    cmd.AddParameterWithValue("@ShapeType", (Int16)shapeType);

                    // User specific layer type parameters:
                    if (layer.RSLayerType == RoadsoftLayerType.External) {
                        // Externally referenced layer, store the file path:
                        cmd.AddParameterWithValue("@PathOnDisk", ((ExternalFileMapLayer)layer).Filename);
                    } else if (layer.RSLayerType == RoadsoftLayerType.Photolog) {
                        // Automatically loaded photolog layer:
                        var photologModuleLayer = (ISlaveModuleMapLayer)layer;
                        cmd.AddParameterWithValue("@PLID", photologModuleLayer.ModuleInfo.ID);
                        Trace.WriteLine("Loaded layer '" + layer.Name + "'. PLID: " + photologModuleLayer.ModuleInfo.ID);
                    }

                    // Output param:
                    cmd.AddParameter("@NewID", DbType.Int32).Direction = ParameterDirection.Output;

                    Trace.WriteLine("Executing " + cmd.CommandText, typeof(View).Name);
                    cmd.ExecuteNonQuery();

                    if (layer != null) {
                        // The returned key replaces the layer's ID, so a new layer gets its
                        // database ID here, and later deletes and upserts use it.
                        layer.ID = (int)cmd.Parameters["@NewID"].Value;
                    }
                }

                if (layer != null) {
                    layer.Save(transaction); // dbo.VIEW_Update
                }
            }, CoreUtils.GlobalUserInfo.ConnectionInfo, outerTransaction);
        }

        private void ValidateAndCorrectView(int viewID) {
            if (viewID == ViewInfo.EMPTY_VIEW_ID) {
                throw new ArgumentException("View ID can't be ViewInfo.EMPTY_VIEW_ID");
            }

            DALBase.ExecuteDbTransaction(transaction => {
                bool isValid;
                bool missingRoad;

                // Execute the check on the view:
                using (var cmd = transaction.CreateCommand()) {
                    cmd.CommandText = "VIEW_ValidateView";
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.AddParameterWithValue("@ViewID", viewID);
                    cmd.AddParameter("@Valid", DbType.Boolean).Direction = ParameterDirection.Output;
                    cmd.AddParameter("@MissingRoad", DbType.Boolean).Direction = ParameterDirection.Output;

                    cmd.ExecuteNonQuery();

                    isValid = (bool)cmd.Parameters["@Valid"].Value;
                    missingRoad = (bool)cmd.Parameters["@MissingRoad"].Value;
                }

                // If the view needs corrections, repair it:
                if (!isValid || missingRoad) {
                    VELVATEC.Common.DB.DALUtils.Procs.ExecuteNonQuery(transaction, "dbo.VIEW_PopulateDefaultViewLayers",
                                                 "@ViewID", viewID,
                                                 "@ViewDefault", 128);
                }
            }, CoreUtils.GlobalUserInfo.ConnectionInfo);
        }

        public void ZoomToSelection()
        {
            //Intersection needs a bigger attraction distance than any other layers
            int attractionDistance = 20;
            // The layer indexer returns null when no Intersection layer is loaded, so the wider
            // distance applies only when that layer is loaded and active.
            if (ActiveLayer == MapLayers[RoadsoftLayerType.Intersection]) {
                attractionDistance = 60;
            }

            ActiveLayer.ZoomToSelection(attractionDistance);
        }

        #endregion

        #region Binding event handlers

        /// <summary>
        /// Saves the filter ID of the layer whose filter changed, in its own transaction. Any
        /// sender that is not a BuiltinMapLayer throws.
        /// </summary>
        private void BuiltinMapLayer_FilterChanged(object sender, EventArgs e) {
            if (sender == null) {
                throw new ArgumentNullException("sender", "Parameter 'sender' can not be null.");
            }

            if (!(sender is BuiltinMapLayer)) {
                throw new ArgumentException("'sender' parameter was not a" + typeof(BuiltinMapLayer).Name);
            }

            var bml = (BuiltinMapLayer)sender;

            DALBase.ExecuteDbTransaction(transaction => {
                bml.SaveFilterID(transaction);
            }, CoreUtils.GlobalUserInfo.ConnectionInfo);
        }

        private void MapLayer_PropertyChanged(object sender, PropertyChangedEventArgs e) {
            // Check if nothing to do:
            if (_Viewer == null) { return; }

            var layer = sender as RSMapLayer;
            if (layer == null) {
                throw new ViewException("PropertyChanged sender must be of type RSMapLayer.");
            }

            // Property names are lowercased first, so the cases below match regardless of case.
            switch (e.PropertyName.ToLower()) {
                case "visible":
                    // The key uses the layer's name. The wait cursor is set at once, and the
                    // delayed action (delay 500) prompts for an empty importable layer if it is
                    // visible, refreshes it, saves its visibility and restores the cursor.
                    var eventKey = layer.Name + ".LayerVisibleChanged";
                    if (!DelayedEventHandler.DelayedEvent(this, eventKey, true)) {
                        // Custom and External (BuiltIn) layers have expensive visibility queries.
                        // Show a wait cursor while refreshing the view:
                        var previousCursor = _Viewer.FindForm().Cursor;
                        _Viewer.FindForm().Cursor = Cursors.WaitCursor;

                        DelayedEventHandler.DelayedEvent(this, eventKey, SynchronizationContext.Current, 500, () => {
                            // Check if disposing or disposed immediately after event fires
                            if (this.IsDisposed || this.IsDisposing) { return; }

                            try {
                                Trace.WriteLine(string.Format("Firing View.{0}", eventKey), typeof(View).Name);
                                //This code is segragated because the variabls are embedded in an anonymous method and anything involving
                                //database access needs to be kept to a minimum
                                if(layer.Visible) {
                                    this.CheckEmptyImportableLayer(layer);
                                }

                                //MapLayer.Update() should ensure the properties are reloaded from the viewer before reapplying them
                                layer.Update();

                                DALBase.ExecuteDbTransaction(transaction => {
                                    layer.SaveVisibleState(transaction);
                                }, CoreUtils.GlobalUserInfo.ConnectionInfo);
                            } catch (Exception ex) {
                                CommonUtils.DisplayException(ex, this._SynchronizingObject as Form);
                            } finally {
                                // The restore is in finally, so the cursor comes back even when
                                // the refresh or save throws.
                                _Viewer.FindForm().Cursor = previousCursor;
                            }
                        });
                    }
                    break;

                case "vectorparameters":
                case "rendering":
                    // Keyed by layer ID with a delay argument of 1000. The layer is refreshed and
                    // its rendering saved when the delayed action runs, and errors are shown to
                    // the user rather than thrown.
                    var key = "VectorParametersChanged-" + layer.ID.ToString();
                    if (!DelayedEventHandler.DelayedEvent(this, key, true)) {

                        // This is an event that can be fired by the layer object for many reasons --
                        // Delay execution until its over.  NOTE: Always do short bursts of bulk operations in delayed event handlers to prevent sluggish screen redraw:
                        DelayedEventHandler.DelayedEvent(this, key, SynchronizationContext.Current, 1000, () => {

                            // Check if disposing or disposed immediately after event fires
                            if (this.IsDisposed || this.IsDisposing) { return; }

                            try {
                                Trace.WriteLine("Saving Rendering for layer: " + layer.Name, typeof(View).Name);
                                layer.Update();

                                DALBase.ExecuteDbTransaction(transaction => {
                                    layer.SaveRendering(transaction);
                                }, CoreUtils.GlobalUserInfo.ConnectionInfo);
                            } catch (Exception ex) {
                                CommonUtils.DisplayException(ex, this._SynchronizingObject as Form);
                            }
                        });
                    }
                    break;

                case "displayname":
                    // Database only:
                    this.UpsertViewLayers(layer);
                    break;

                // Viewer only:
                case string selectionProperty when selectionProperty.StartsWith("selection"):
                    // Set selection settings to latest values
                    Viewer.SelectionColor = layer.SelectionColor;
                    Viewer.SelectionTransparency = (int)layer.SelectionOpacity;
                    
                    //VELVATEC.Tatuk.PrintMapForm.cs reverses the signage of the width here
                    Viewer.SelectionWidth = layer.SelectionWidth * -1;

                    Viewer.SelectionOutlineOnly = layer.SelectionOutlineOnly;
                    break;

                default:
                    break;
            }

        }

        /// <summary>
        /// This key is used only by _Viewer_VisibleExtentChange for its delayed extent save.
        /// </summary>
        private const string _VISIBLE_EXTENT_CHANGE_EVENT_KEY = "Viewer.VisibleExtentChanged";
        /// <summary>
        /// A move or delete schedules an action (delay 500) that rewrites the order of every layer
        /// from the first affected index to the end. Adds and resets are ignored.
        /// </summary>
        private void _MapLayers_ListChanged(object sender, ListChangedEventArgs e) {
            string key = "MapLayers_listChanged";
            if (!DelayedEventHandler.DelayedEvent(this, key, true)) {
                DelayedEventHandler.DelayedEvent(this, key, SynchronizationContext.Current, 500, () => {
                    try {
                        // Save view to DB only once after the list is known to be stable (a new list, item was removed, or item was moved):
                        if (e.ListChangedType == ListChangedType.ItemMoved || e.ListChangedType == ListChangedType.ItemDeleted) {

                            // Find order values in order to save the DB records in the correct list order:
                            int startIndex = -1;
                            if (e.ListChangedType == ListChangedType.ItemMoved) {
                                // A move from 4 to 1 starts at index 1 and rewrites orders 2 and
                                // up. A delete reported at index 3 starts at index 2. Negative
                                // starts become 0.
                                startIndex = Math.Min(e.OldIndex, e.NewIndex);
                            } else {
                                startIndex = e.NewIndex - 1;
                            }
                            if (startIndex < 0) {
                                startIndex = 0;
                            }

                            // Save from starting list position:
                            for (int i = startIndex; i < _MapLayers.Count; i++) {
                                var layer = _MapLayers[i];
                                // Every write goes through UpsertViewLayers, so nothing is saved
                                // while InitializingLayers is true. An error is shown to the user
                                // and ends the loop.
                                this.UpsertViewLayers(layer, (Int16)(i + 1));
                            }
                        }
                    } catch (Exception ex) {
                        CommonUtils.DisplayException(ex, this._SynchronizingObject as Form);
                    }
                });
            }
        }

        #endregion

        #endregion

        #region Disposing

        [field: NonSerialized]
        public event EventHandler Disposed;

        [field: NonSerialized]
        public event EventHandler Disposing;

        [Browsable(false)]
        public bool IsDisposed {
            get { return _Disposed; }
        }

        [Browsable(false)]
        public bool IsDisposing {
            [DebuggerStepThrough]
            get { return _IsDisposing; }
            [DebuggerStepThrough]
            protected set { _IsDisposing = value; }
        }

        /// <summary>
        /// SuppressFinalize is called after Dispose(true) has run.
        /// </summary>
        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        void IDisposable.Dispose() {
            Dispose();
        }

        /// <summary>
        /// Only the managed path does work. It raises Disposing and unhooks the list handler, so
        /// the Clear below schedules no saves. It then deletes the session's map selections,
        /// unbinds and disposes each layer from last to first, detaches the viewer, and raises
        /// Disposed.
        /// </summary>
        protected virtual void Dispose(bool disposing) {
            if (disposing) {
                if (_Disposed) { return; }

                // Only the first caller's object is stored, so every later caller locks the same
                // instance.
                Interlocked.CompareExchange(ref _DisposeLock, new object(), null);
                lock (_DisposeLock) {
                    _IsDisposing = true;
                    OnDisposing();

                    _SynchronizingObject = null;

                    if (_MapLayers != null) {
                        try {
                            _MapLayers.ListChanged -= _MapLayers_ListChanged;
                        } catch (Exception ex) {
                            Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") trying to unhook _MapLayers.ListChanged event handler: " + ex.ToHumanReadableString(), typeof(View).Name);
                        }

                        try {
                            // Selections are cleared by session ID, not by view, and a failure is
                            // only traced.
                            VELVATEC.Common.DB.DALUtils.Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.MapSelection_Delete", "@sessionID", CoreUtils.GlobalUserInfo.SessionID);
                        } catch (Exception ex) {
                            Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") calling MapSelection_Delete: " + ex.ToHumanReadableString(), typeof(View).Name);
                        }

                        for (var layerIndex = _MapLayers.Count - 1; layerIndex >= 0; layerIndex--) {
                            var layer = _MapLayers[layerIndex];
                            if (layer != null) {
                                try {
                                    this.UnbindFromLayer(layer);
                                    layer.Dispose();
                                } catch (Exception ex) {
                                    Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") trying to dispose of the '" + layer.Name + "' MapLayer: " + ex.ToHumanReadableString(), typeof(View).Name);
                                }
                            }
                        }

                        _MapLayers.Clear();
                    }

                    try {
                        // The Viewer setter unhooks the extent handler from the current viewer.
                        this.Viewer = null;
                    } catch (Exception ex) {
                        Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") trying to set this.Viewer = null: " + ex.ToHumanReadableString(), typeof(View).Name);
                    }

                    _Disposed = true;
                    _IsDisposing = false;
                    OnDisposed();
                }
            } else {
                // The finalizer path only marks the view as disposed and touches no other object.
                _Disposed = true;
            }
        }

        protected virtual void OnDisposed() {
            var handler = Disposed;
            if (handler != null) {
                handler(this, EventArgs.Empty);
            }
        }

        protected virtual void OnDisposing() {
            var handler = Disposing;
            if (handler != null) {
                handler(this, EventArgs.Empty);
            }
        }

        #endregion

        #region Equality

        public override bool Equals(object obj) {
            return Equals(obj as View);
        }

        public bool Equals(View other) {
            // A view with a null ViewInfo never equals another view, nor itself through this
            // method.
            return (object)other != null && ((object)_ViewInfo != null && (object)other.ViewInfo != null && ID == other.ID);
        }

        [DebuggerStepThrough]
        public static bool operator ==(View lhs, View rhs) {
            // The casts to object stop == from calling itself; two nulls are equal, and one null
            // is unequal.
            if ((object)lhs == null) {
                return (object)rhs == null;
            }
            return lhs.Equals(rhs);
        }

        [DebuggerStepThrough]
        public static bool operator !=(View lhs, View rhs) {
            return !(lhs == rhs);
        }

        [DebuggerStepThrough]
        public override int GetHashCode() {
            return base.GetHashCode();
        }

        [DebuggerStepThrough]
        public override string ToString() {
            // Views made with the FormView constructor and a null ViewInfo, or views not yet
            // loaded, print this text rather than failing on ID.
            if ((object)_ViewInfo == null) {
                return "ViewInfo Uninitialized";
            }
            return "View ID:" + ID.ToString() + " : " + Name;
        }

        #endregion

    }
}
