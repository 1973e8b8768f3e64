using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;

using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Bridge.OM;


namespace VELVATEC.Roadsoft.Bridge
{
    /// <summary>
    /// Manages and maintains all data associated with the Bridge module. Such a data could be information relevant to
    /// the current selection or the current map layer. This class is generally built to allow easier access to commonly accessed
    /// data rather than accessing the data from the database each time.
    /// </summary>
    public class BridgeDataManager : INotifyPropertyChanged, IModuleDataManager, IModuleMiniMapInfo 
    {
        /// <summary>
        /// Indicates that there is no bridge record selected
        /// </summary>
        internal const string NO_BRIDGE_SELECTED = "No Bridge Selected";

        internal const string NO_PROPOSED_IMPROVEMENTS = "No proposed improvements";

        #region Local Variables

        /// <summary>The <c>ViewManager</c> object for accessing current views.</summary>
        private ViewManager _ViewManager;
        /// <summary>The <c>ModuleManager</c> object reference.</summary>
        private BridgeModuleManager _BridgeModuleManager;

        /// <summary>The <c>Bridge_Data</c> object representing the current bridge.</summary>
        private OM.Bridge _CurrentBridge;

        /// <summary>The current <c>BridgeMapLayer</c> object.</summary>
        private BuiltinMapLayer _BridgeMapLayer;
        /// <summary>The current <c>View</c> object.</summary>
        private View _CurrentView;

        private int _CurrentPRNo;               //CR 2016-02 for Non-Select Adjacent Feature rendering on mouse hover
        #endregion

        #region MiniMapActions

        //this class doesn't use the miniMap behaviour, but interface implementation is required.
        public MiniMapAction[] MiniMapActions { get; } = new MiniMapAction[] { };

        #endregion

        #region Creation, Construction, & Destruction

        /// <summary>
        /// Initializes a new instance of the BridgeDataManager class.
        /// </summary>
        /// <param name="viewManager"><c>ViewManager</c> object used to load data for the current view</param>
        public BridgeDataManager(ViewManager viewManager, BridgeModuleManager bridgeModuleManager)
        {
            // The module manager is set first because assigning ViewManager can raise selection
            // events whose handlers may read ModuleManager.
            _BridgeModuleManager = bridgeModuleManager;
            ViewManager = viewManager;
        }

        #endregion

        #region Properties
        public IModuleManager ModuleManager => _BridgeModuleManager;

        /// <summary>
        /// Gets or sets the <c>ViewManager</c> object reference.
        /// </summary>
        public ViewManager ViewManager
        {
            get { return _ViewManager; }
            private set
            {
                // Re-assigning the same manager does nothing, so handlers are never subscribed
                // twice.
                if (_ViewManager != value)
                {
                    if (_ViewManager != null)
                    {
                        // The old manager is unhooked before the view and layer are cleared, so
                        // its view changes cannot reach this object during teardown.
                        _ViewManager.CurrentViewChanged -= _ViewManager_CurrentViewChanged;

                        // Clear out the layer
                        CurrentView = null;
                        // Redundant once CurrentView is null, but it leaves the layer cleared even
                        // if the view was already null.
                        BridgeMapLayer = null;
                        // Clearing the bridge raises the selection events, so listeners see an
                        // empty selection before the new manager is attached.
                        CurrentBridgeData = null;
                    }
                    _ViewManager = value;
                    if (_ViewManager != null)
                    {
                        _ViewManager.CurrentViewChanged += _ViewManager_CurrentViewChanged;
                        // Picks up the manager's view right away rather than waiting for its next
                        // CurrentViewChanged.
                        CurrentView = _ViewManager.CurrentView;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the <c>View</c> object for the current view.
        /// </summary>
        private View CurrentView
        {
            get { return _CurrentView; }
            set
            {
                // Only a real change rewires handlers; this keeps MapLayers subscribed at most
                // once.
                if (_CurrentView != value)
                {
                    if (_CurrentView != null)
                    {
                        // Unsubscribe from the old view's layer list before dropping the layer,
                        // otherwise later layer edits in that view would still change
                        // BridgeMapLayer here.
                        _CurrentView.MapLayers.ListChanged -= MapLayers_ListChanged;
                        BridgeMapLayer = null;
                    }

                    _CurrentView = value;

                    if (_CurrentView != null)
                    {
                        _CurrentView.MapLayers.ListChanged += MapLayers_ListChanged;
                        // The cast gives null when the view has no bridge layer or the layer is
                        // not a BuiltinMapLayer; the layer is then picked up later by
                        // MapLayers_ListChanged.
                        BridgeMapLayer = (_CurrentView.MapLayers[RoadsoftLayerType.Bridge] as BuiltinMapLayer);
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets a reference to the current <c>BridgeMapLayer</c> object.
        /// </summary>
        public BuiltinMapLayer BridgeMapLayer
        {
            get { return _BridgeMapLayer; }
            private set
            {
                // Same-value assignment is ignored so SelectionChanged and LayerDataUpdated stay
                // subscribed exactly once.
                if (_BridgeMapLayer != value)
                {
                    if (_BridgeMapLayer != null)
                    {
                        _BridgeMapLayer.SelectionChanged -= BridgeMapLayer_SelectionChanged;
                        _BridgeMapLayer.LayerDataUpdated -= BridgeMapLayer_LayerDataUpdated;
                    }

                    _BridgeMapLayer = value;

                    if (_BridgeMapLayer != null)
                    {
                        _BridgeMapLayer.SelectionChanged += BridgeMapLayer_SelectionChanged;
                        _BridgeMapLayer.LayerDataUpdated += BridgeMapLayer_LayerDataUpdated;
                    }

                }
            }
        }

        /// <summary>
        /// Throws NullReferenceException when nothing is selected; check HasSelection first.
        /// </summary>
        public int CurrentFeatureID { get { return this.CurrentBridgeData.StructureNumber; } }

        /// <summary>
        /// Gets or sets in-memory reference to the current selected <c>Bridge_Data</c> object.
        /// </summary>
        public OM.Bridge CurrentBridgeData
        {
            get { return _CurrentBridge; }
            set
            {
                // The field is stored before the checks below, so every path, including null, ends
                // in the change notifications.
                _CurrentBridge = value;
                if (_CurrentBridge != null)
                {
                    //get a list of the FWSegUIDs and features for minimap, if the PRNo is changed or the overall mini map flag is set
                    if (_CurrentPRNo != _CurrentBridge.PRNo || MiniMapRebuildAll)
                    {
                        this.MiniMapFWSegUIDs = CoreUtils.GetFWSegUIDsforPRNo(_CurrentBridge.PRNo);
                        this.MiniMapFeatures = this.MiniMapGetFeaturesforPRNo(_CurrentBridge.PRNo);
                    }
                    // Updated after the compare so the next selection tests against this bridge's
                    // PRNo; a null selection keeps the last PRNo.
                    _CurrentPRNo = _CurrentBridge.PRNo;
                    // Left unchanged when the selection is cleared, so it still holds the last
                    // bridge's UID.
                    MiniMapCurrentUID = _CurrentBridge.UID;

                }

                // Raised even when the same bridge is assigned again.
                OnBridgeSelectionChanged();
                OnPropertyChanged("CurrentBridgeData");
            }
        }

        public bool AllowManySelections
        {
            get { return true; }
        }

        public RoadsoftModuleType ModuleType { get { return RoadsoftModuleType.Bridge; } }

        #endregion

        #region Events
        public event EventHandler BridgeSelectionChanged;

        /// <summary>
        /// Event that indicated that the selected feature has changed.
        /// </summary>
        public event EventHandler CurrentFeatureIDChanged;
        #endregion

        #region Protected Methods

        /// <summary>
        /// Informs interested parties that the map layer selection has changed.
        /// </summary>
        private void OnBridgeSelectionChanged()
        {
            // Each handler is copied to a local so a concurrent unsubscribe cannot null it between
            // the check and the call. CurrentFeatureIDChanged always fires before
            // BridgeSelectionChanged.
            EventHandler tmpEvent = CurrentFeatureIDChanged;
            if (tmpEvent != null)
                tmpEvent(this, EventArgs.Empty);

            tmpEvent = BridgeSelectionChanged;
            if (tmpEvent != null)
                tmpEvent(this, EventArgs.Empty);
        }
        #endregion

        #region Private-Event Handlers

        private void MapLayers_ListChanged(object sender, ListChangedEventArgs e)
        {
            try
            {
                // On delete, e.NewIndex points at a slot that is gone, so the list is checked by
                // layer type instead of by index.
                if (e.ListChangedType == ListChangedType.ItemDeleted)
                {
                    // Bridge layer was deleted
                    if (CurrentView.MapLayers.Contains(RoadsoftLayerType.Bridge) == false)
                        BridgeMapLayer = null;
                }
                else if (e.ListChangedType == ListChangedType.ItemAdded &&
                         BridgeMapLayer == null && CurrentView.MapLayers[e.NewIndex].RSLayerType == RoadsoftLayerType.Bridge)
                {
                    BridgeMapLayer = CurrentView.MapLayers[e.NewIndex] as BuiltinMapLayer;
                }
            }
            catch (Exception ex)
            {
                // Handler exceptions are shown to the user and not rethrown, so a fault here
                // cannot break the raising collection.
                CommonUtils.DisplayException(ex, (ViewManager != null) ? ViewManager.HostingForm : null);
            }
        }

        private void BridgeMapLayer_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                OnBridgeSelectionChanged();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, (ViewManager != null) ? ViewManager.HostingForm : null);
            }
        }

        private void BridgeMapLayer_LayerDataUpdated(LayerDataUpdatedEventArgs e)
        {
        }

        private void _ViewManager_CurrentViewChanged(object sender, EventArgs e)
        {
            try
            {
                // Reads the view from the sender, which is the manager this object subscribed to.
                CurrentView = ((ViewManager)sender).CurrentView;
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, (ViewManager != null) ? ViewManager.HostingForm : null);
            }
        }
        #endregion

        public bool HasSelection()
        {
            if (_CurrentBridge == null)
                return false;
            return true;
        }

        #region public FeatureID from UID methods

        public DataTable FeaturesIDfromUIDs(IEnumerable<int> UIDs)
        {
            string query = "SELECT b.STRU AS 'ID' FROM RSUser.TTK_Bridge_FEA fea\r\n\t"
                + "                    INNER JOIN dbo.Bridge b ON fea.ID = b.ID\r\n"
                + "                        WHERE fea.UID IN (" + string.Join(",", UIDs) + ")";
            return DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, query);
        }
        #endregion


        #region MINIMAP Handling
        /// <summary>
        /// Boolean flag indicating if the minimap data should be rebuilt from the SQL again
        /// </summary>
        public bool MiniMapRebuildAll { get; set; }

        /// <summary>
        /// The FWSegmentUIDS of the selected features
        /// </summary>
        public List<int> MiniMapFWSegUIDs { get; set; }

        /// <summary>
        /// The current feature UID
        /// </summary>
        public int MiniMapCurrentUID { get; set; }

        /// <summary>
        /// A datatable of all the Features indexed by UID, includes the FWSegIDS so that the FWSegs can also be plotted
        /// </summary>
        public DataTable MiniMapFeatures { get; set; }

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        public event EventHandler MiniMapCurrentFeatureSelectionFlagChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;

            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// not used
        /// </summary>
        /// <param name="featureID"></param>
        public void UpdateCurrentFeature(int featureID)
        {
            // Part of the interface; callers get NotSupportedException.
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Gets all the features for the current Project PR Number
        /// </summary>
        /// <returns></returns>
        public DataTable MiniMapGetFeaturesforPRNo(int prno)
        {

            // Starts empty so a failed query still hands back a usable, column-less table instead
            // of null.
            DataTable dtReturn = new DataTable();

            try
            {
                string sqlQuery = "SELECT fea.UID, b.ID, b.PRNo FROM RSUser.TTK_Bridge_FEA fea" +
                " INNER JOIN dbo.Bridge b ON fea.ID=b.ID" +
                "\r\n                           WHERE b.PRNO = @PRNo";

                dtReturn = DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, sqlQuery, "@PRNo", prno);
            }
            catch (Exception ex)
            {
                // Errors are shown without an owner form and swallowed, so the caller gets the
                // empty table.
                CommonUtils.DisplayException(ex);
            }

            return dtReturn;
        }

        #endregion
    }
}
