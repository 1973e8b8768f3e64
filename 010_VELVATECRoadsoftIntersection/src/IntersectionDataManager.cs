/*
 * Holds the intersection currently selected in the module and tells other parts of the module when
 * it changes. Assigning CurrentIntersectionData does several things: it rebuilds the mini-map
 * fields from the new intersection's legs and its feature row, raises CurrentFeatureIDChanged, and
 * moves the PropertyChanged subscription from the old intersection to the new one. After that,
 * edits to the selected intersection arrive as IntersectionDataChanged. FeaturesIDfromUIDs and
 * MiniMapGetFeaturesforPRNo both read RSUser.TTK_Intersection_FEA over the global user connection,
 * to turn feature UIDs into feature IDs.
 */
using DALRINOR.Common.Utils;
using DALRINOR.Roadsoft.Shared.PCL;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using VELVATEC.Common.DB.DALUtils;
using VELVATEC.Roadsoft.Intersection.OM;
using VELVATEC.Roadsoft.Core;

namespace VELVATEC.Roadsoft.Intersection
{
    public class IntersectionDataManager : System.ComponentModel.INotifyPropertyChanged, IModuleDataManager, IModuleMiniMapInfo
    {
        public static readonly string UNCODED = "Uncoded";

        public static readonly string UNCODEDANDERR = "Uncoded & Errors";

        private Intersection.OM.Intersection _CurrentIntersectionData = null;
        private IntersectionModuleManager _ModuleManager;

        internal const string NO_Intersection_SELECTED = "No Intersection Selected";

        // Implement without so much as a pretense of support
        public MiniMapAction[] MiniMapActions { get; } = new MiniMapAction[0];

        /// <summary>
        /// The intersection is assigned through the property, so the mini-map fields and the
        /// PropertyChanged subscription are set up just as for a later selection. The
        /// CurrentFeatureIDChanged raised here reaches no handlers, because none can be attached to
        /// a new object yet.
        /// </summary>
        public IntersectionDataManager(Intersection.OM.Intersection intersection, IntersectionModuleManager moduleManager)
        {
            CurrentIntersectionData = intersection;
            _ModuleManager = moduleManager;
        }

        [SuppressMessage("Style", "IDE0025")]
        public Intersection.OM.Intersection CurrentIntersectionData
        {
            [DebuggerStepThrough]
            get
            {
                return _CurrentIntersectionData;
            }
            // The order of steps matters: reset the mini-map fields, detach from the old
            // intersection, store the new value, rebuild the mini-map fields, raise the selection
            // event, and only then attach to the new intersection. Because of that last step,
            // property changes made by CurrentFeatureIDChanged handlers while they run are not
            // forwarded as IntersectionDataChanged.
            set
            {
                // Usually if the user is re-selecting from the taskbar in-memory datamanager, it might be equals
                if (_CurrentIntersectionData != value)
                {
                    MiniMapFWSegUIDs = null;
                    MiniMapFeatures = null;
                    MiniMapCurrentUID = -1; // so that we don't break because we can't find it in MiniMapFeatures

                    var valueIsNull = (value == null);
                    var originalVaueIsNull = (_CurrentIntersectionData == null);
                    if (!originalVaueIsNull)
                    {
                        // Detaching here keeps an intersection that is no longer selected from
                        // raising IntersectionDataChanged on this manager.
                        _CurrentIntersectionData.PropertyChanged -= _CurrentIntersectionData_PropertyChanged;
                    }

                    _CurrentIntersectionData = value;

                    if (!valueIsNull)
                    {
                        // One UID per leg, in the order of the Legs collection. For example, legs
                        // with UIDs 14 and 15 give MiniMapFWSegUIDs = [14, 15].
                        var uids = new List<int>();
                        foreach (var leg in _CurrentIntersectionData.Legs)
                        {
                            uids.Add(leg.UID);
                        }
                        MiniMapFWSegUIDs = uids;
                        MiniMapFeatures = MiniMapGetFeaturesforPRNo(_CurrentIntersectionData.UID);
                        MiniMapCurrentUID = _CurrentIntersectionData.UID;
                    }

                    OnIntersectionSelectionChanged();
                    if (!valueIsNull)
                    {
                        _CurrentIntersectionData.PropertyChanged += _CurrentIntersectionData_PropertyChanged;
                    }
                }
            }
        }

        /// <summary>
        /// Any property change on the selected intersection is forwarded as
        /// IntersectionDataChanged, whatever its property name.
        /// </summary>
        private void _CurrentIntersectionData_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            OnIntersectionDataChanged();
        }

        public event EventHandler IntersectionDataChanged;
        private void OnIntersectionDataChanged()
        {
            EventHandler handler = IntersectionDataChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// There is no null check on the selection, so callers should test HasSelection first.
        /// </summary>
        public int CurrentFeatureID
        {
            get
            {
                return CurrentIntersectionData.ID;
            }
        }

        public IModuleManager ModuleManager
        {
            get
            {
                return _ModuleManager;
            }
        }

        public bool AllowManySelections
        {
            get
            {
                return true;
            }
        }

        public event EventHandler CurrentFeatureIDChanged;
        private void OnIntersectionSelectionChanged()
        {
            EventHandler handler = CurrentFeatureIDChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// The UIDs are joined with commas straight into the IN list. For example, { 4, 9 } becomes
        /// "WHERE fea.UID IN (4,9)". The result is one ID column.
        /// </summary>
        public DataTable FeaturesIDfromUIDs(IEnumerable<int> UIDs)
        {
            string sql = @"SELECT ID AS 'ID' FROM RSUser.TTK_Intersection_FEA fea
                        WHERE fea.UID IN (" + string.Join(",", UIDs) + ")";
            return DAL.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, sql);
        }

        public bool HasSelection()
        {
            if (_CurrentIntersectionData == null)
            {
                return false;
            }
            return true;
        }

        #region INotifyPropertyChanged Members

        [field: NonSerialized]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// The explicit interface event forwards add and remove to the public PropertyChanged.
        /// Subscribers that go through the interface and those that use the class therefore share
        /// one invocation list, and OnPropertyChanged reaches both.
        /// </summary>
        event System.ComponentModel.PropertyChangedEventHandler System.ComponentModel.INotifyPropertyChanged.PropertyChanged
        {
            add
            {
                PropertyChanged += value;
            }
            remove
            {
                PropertyChanged -= value;
            }
        }

        #endregion

        #region IModuleMiniMapInfo Members

        public event EventHandler MiniMapCurrentFeatureSelectionFlagChanged;
        public DataTable MiniMapFeatures { get; set; }
        public List<int> MiniMapFWSegUIDs { get; set; }

        public int MiniMapCurrentUID { get; set; }

        /// <summary>
        /// Returns the feature row for one UID, with a constant 0 in the PRNo column. If the query
        /// throws, the exception is displayed and the empty DataTable created at the start is
        /// returned, so callers get a table with no columns instead of null.
        /// </summary>
        public DataTable MiniMapGetFeaturesforPRNo(int uid)
        {
            DataTable dt = new DataTable();
            try
            {
                string strsql;
                strsql = "SELECT fea.UID, fea.ID, 0 as PRNo FROM RSUser.TTK_Intersection_FEA fea WHERE fea.UID=@UID";
                dt = DAL.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, strsql, "@UID", uid);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex);
            }

            return dt;
        }

        public void UpdateCurrentFeature(int featureID)
        {
            throw new NotImplementedException();
        }

        public bool MiniMapRebuildAll { get; set; } = false;

        /// <summary>
        /// A fixed value that marks this manager as belonging to the Intersection module.
        /// </summary>
        public RoadsoftModuleType ModuleType {
            get {
                return RoadsoftModuleType.Intersection;
            }
        }

        #endregion
    }
}
