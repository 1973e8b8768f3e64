/*
 * Serves one module's shape data to a mini map. The generic manager keeps the current feature ID
 * and raises events when it changes. It passes feature and segment queries on to the gap-filling
 * interface, the shape DB set and the map layer. Node-referenced layers also get Adjust, Split and
 * Delete mini map actions, and clicking one of them only raises the matching event for subscribers
 * to handle. A small static class forwards the plugin manager to GenericRoadsoftModuleUtils.
 */
using System;
using System.Data;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;
using System.Collections.Generic;
using DALRINOR.Common;
using DALRINOR.NetStandardBridges;

namespace VELVATEC.Roadsoft.Core.EntityMirroring
{
    /// <summary>
    /// A non-generic abstract base, so the manager can be held and used without knowing the entity
    /// type argument.
    /// </summary>
    public abstract class EntityMirrorRoadsoftDataManager : IModuleDataManager, IModuleMiniMapInfo
    {
        //Events
        public abstract event EventHandler CurrentFeatureIDChanged;

        public abstract bool AllowManySelections { get; }
        public abstract bool HasSelection();
        public abstract int CurrentFeatureID { get; }
        public abstract DataTable FeaturesIDfromUIDs(IEnumerable<int> uids);
        public abstract event EventHandler MiniMapCurrentFeatureSelectionFlagChanged;

        public abstract List<int> MiniMapFWSegUIDs { get; }

        public abstract int MiniMapCurrentUID { get; }
        public abstract void UpdateCurrentFeature(int featureID);

        public abstract bool MiniMapRebuildAll { get; set; }

        public abstract DataTable MiniMapFeatures { get; }
        public abstract MiniMapAction[] MiniMapActions { get; }

        public abstract DataTable MiniMapGetFeaturesforPRNo(int prno);
        public abstract RoadsoftModuleType ModuleType { get; }
    }

    public class EntityMirrorRoadsoftDataManager<T> : EntityMirrorRoadsoftDataManager
        where T : BaseModel<T>, IMirrorableShapeEntity, new()
    {
        private readonly RoadsoftShapeDBSet<T> _DBSet;

        private readonly BuiltinMapLayer _MapLayer;

        private readonly IModuleGapFillingInterface<T> _ModuleInterface;

        /// <summary>
        /// Starts as an empty array, so Point, Linear and Polyline layers offer no mini map
        /// actions. The constructor can replace it because a get-only auto-property may be assigned
        /// in a constructor.
        /// </summary>
        public override MiniMapAction[] MiniMapActions { get; } = new MiniMapAction[0];

        public EntityMirrorRoadsoftDataManager(RoadsoftShapeDBSet<T> shapeDBSet,
            BuiltinMapLayer mapLayer,
            IModuleGapFillingInterface<T> gapFiller)
        {
            _ModuleInterface = gapFiller;
            _DBSet = shapeDBSet;
            _MapLayer = mapLayer;
            // Only Node, Point, Linear and Polyline layers are accepted. None, Intersection,
            // Preset and any other value throw ArgumentOutOfRangeException, so the manager cannot
            // be built for those layers.
            switch (_DBSet.ShapeLayer.LinearReferenceType)
            {
                case LinearReferenceType.None:
                    throw new ArgumentOutOfRangeException();
                case LinearReferenceType.Node:
                    // Each description joins a verb with the layer type name, for example "Split
                    // the " plus the name. Each callback is the private method of the same name.
                    MiniMapActions = new[]
                    {
                        new MiniMapAction(null, "Adjust", "Adjust the " + _DBSet.RoadsoftLayerType.Name, Adjust),
                        new MiniMapAction(null, "Split", "Split the " + _DBSet.RoadsoftLayerType.Name, Split),
                        new MiniMapAction(null, "Delete", "Delete the " + _DBSet.RoadsoftLayerType.Name, Delete),
                    };
                    break;
                case LinearReferenceType.Point:
                case LinearReferenceType.Linear:
                case LinearReferenceType.Polyline:
                    break;
                case LinearReferenceType.Intersection:
                    throw new ArgumentOutOfRangeException();
                case LinearReferenceType.Preset:
                    throw new ArgumentOutOfRangeException();
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// occurs when the delete mini map control is clicked
        /// </summary>
        public event EventHandler MiniMapDeleteClicked;

        /// <summary>
        /// occurs when the split mini map control is clicked
        /// </summary>
        public event EventHandler MiniMapSplitClicked;

        /// <summary>
        /// occurs when the adjust mini map control is clicked
        /// </summary>
        public event EventHandler MiniMapAdjustClicked;

        /// <summary>
        /// Delete, Split and Adjust are the callbacks given to the mini map actions. Each one only
        /// raises its event, so any real work is done by subscribers.
        /// </summary>
        void Delete()
        {
            this.OnMiniMapDeleteClicked();
        }

        void Split()
        {
            this.OnMiniMapSplitClicked();
        }

        void Adjust()
        {
            this.OnMiniMapAdjustClicked();
        }

        public override RoadsoftModuleType ModuleType => _DBSet.RoadsoftModuleType;

        public BuiltinMapLayer MapLayer => _MapLayer;

        public override event EventHandler CurrentFeatureIDChanged;

        public override bool AllowManySelections => true;

        /// <summary>
        /// return false if {CurrentFeatureID == -1}
        /// </summary>
        /// <returns></returns>
        public override bool HasSelection()
        {
            // -1 is the no-selection sentinel and the starting value of _CurrentFeatureID, so a
            // new manager reports no selection until UpdateCurrentFeature is called.
            return CurrentFeatureID != -1;
        }

        /// <summary>
        /// the featureID in mapsource table of the current feature in the generic module, -1 if there is none
        /// </summary>
        public override int CurrentFeatureID => _CurrentFeatureID;

        /// <summary>
        /// The linked RoadsoftShapeDBSet
        /// </summary>
        public RoadsoftShapeDBSet<T> DBSet => _DBSet;

        /// <summary>
        /// occurs when the current selection flag for mini map services is changed
        /// </summary>
        public override event EventHandler MiniMapCurrentFeatureSelectionFlagChanged;

        /// <summary>
        /// Stores the ID without comparing it to the old one, so both events fire even when nothing
        /// changed. CurrentFeatureIDChanged is raised before the selection-flag event, and passing
        /// -1 clears the selection.
        /// </summary>
        public override void UpdateCurrentFeature(int featureID)
        {
            _CurrentFeatureID = featureID;
            this.OnCurrentFeatureIDChanged();
            this.OnMiniMapCurrentFeatureSelectionFlagChanged();
        }

        /// <summary>
        /// the PR number used during the last rebuild, new value triggers rebuilds
        /// </summary>
        public int LastBuildPRNo
        {
            get => this._BuildPRNo;
            set
            {
                // Writing the same number again does nothing. The backing field starts at 0, so a
                // first value of 0 does not set the rebuild flag. Nothing in this class clears
                // MiniMapRebuildAll, so whoever rebuilds must reset it.
                if (_BuildPRNo != value)
                {
                    this.MiniMapRebuildAll = true;
                    this._BuildPRNo = value;
                }
            }
        }

        /// <summary>
        /// true if minimap features need to be rebuilt (i.e. PRNo changed)
        /// </summary>
        public override bool MiniMapRebuildAll { get; set; }

        protected virtual void OnCurrentFeatureIDChanged()
        {
            // The null-conditional call means nothing happens when there are no subscribers; the
            // other raisers work the same way.
            this.CurrentFeatureIDChanged?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void OnMiniMapCurrentFeatureSelectionFlagChanged()
        {
            this.MiniMapCurrentFeatureSelectionFlagChanged?.Invoke(this, EventArgs.Empty);
        }
        /// <summary>
        /// Worked out again on every read: the PR number comes from the current module selection,
        /// and the gap-filling interface is then asked for that PR's features.
        /// </summary>
        public override DataTable MiniMapFeatures => _ModuleInterface.GetFeaturesForPRNo(GetPRNo());

        int _CurrentFeatureID = -1;

        private int _BuildPRNo;

        /// <summary>
        /// Unlike MiniMapFeatures, this takes an explicit PR number and reads the DB set's
        /// selection-info raw table, not the gap-filling interface.
        /// </summary>
        public override DataTable MiniMapGetFeaturesforPRNo(int prno)=>this.DBSet.RetrieveSelectionInfoRawTable(prno);
        public override int MiniMapCurrentUID => _ModuleInterface.CurrentModuleSelectionUID;
        /// <summary>
        /// Also worked out on every read, for the same PR number that MiniMapFeatures uses.
        /// </summary>
        public override List<int> MiniMapFWSegUIDs => CoreUtils.GetFWSegUIDsforPRNo(GetPRNo());

        /// <summary>
        /// Shared by MiniMapFeatures and MiniMapFWSegUIDs, so both describe the PR picked from the
        /// layer's linear reference type and the current module selection.
        /// </summary>
        int GetPRNo() => EntityMirrorHelpers.GetPRNo(
            DBSet.ShapeLayer.LinearReferenceType,
            _ModuleInterface.CurrentModuleSelection
            );

        /// <summary>
        /// The map layer maps UIDs to feature IDs and returns them as a table.
        /// </summary>
        public override DataTable FeaturesIDfromUIDs(IEnumerable<int> uids)
        {
            return _MapLayer.GetIDsForUIDs(uids);
        }

        protected virtual void OnMiniMapDeleteClicked()
        {
            this.MiniMapDeleteClicked?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void OnMiniMapSplitClicked()
        {
            this.MiniMapSplitClicked?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void OnMiniMapAdjustClicked()
        {
            this.MiniMapAdjustClicked?.Invoke(this, EventArgs.Empty);
        }
    }

    public static class GenericModuleUtilities
    {
        /// <summary>
        /// Both get and set go straight through to GenericRoadsoftModuleUtils.PluginManager, so the
        /// two names always share one value.
        /// </summary>
        public static IPluginManager PluginManager
        {
            get => GenericRoadsoftModuleUtils.PluginManager;
            set => GenericRoadsoftModuleUtils.PluginManager = value;
        }
    }
}
