/*
 * Holds the driveway currently selected in the module and tells listeners when it changes or is
 * deleted. Assigning CurrentDriveway reloads the mini-map data only when the route number (PRNo)
 * differs from the previous one or MiniMapRebuildAll is set. That data is the framework segment
 * UIDs and the driveway feature rows on the route. The setter then records the PRNo and feature
 * UID and raises the selection and property events. UpdateCurrentFeature and DeleteCurrentDriveway
 * both work through this state, and deletion also removes the deleted driveway's row from
 * MiniMapFeatures.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Utils;

using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Driveway.OM;
using VELVATEC.Roadsoft.Shared.PCL;

namespace VELVATEC.Roadsoft.Driveway
{
    public class DrivewayDataManager : System.ComponentModel.INotifyPropertyChanged, DALRINOR.Roadsoft.Shared.PCL.IModuleDataManager, DALRINOR.Roadsoft.Shared.PCL.IModuleMiniMapInfo
    {
        public IModuleManager ModuleManager
        {
            get { return _DrivewayModuleManager; }
        }

        /// <summary>
        /// The constructor writes this field directly, so the initial driveway raises no events and
        /// loads no mini-map data.
        /// </summary>
        private Driveway.OM.Driveway _CurrentDriveway;

        ///The driveway is expected to be provided by the module manager and ready to go.
        public Driveway.OM.Driveway CurrentDriveway
        {
            get { return _CurrentDriveway; }
            set
            {
                _CurrentDriveway = value;

                if (_CurrentDriveway != null)
                {
                    // _CurrentPRNo starts at 0, so the first assigned driveway with a nonzero PRNo
                    // triggers a load. For example, assigning driveways on PRNo 12, then 12 again,
                    // then 15 reloads only for the first and third assignments.
                    if ((_CurrentPRNo != _CurrentDriveway.PRNo) || this.MiniMapRebuildAll)
                    {
                        // Segment UIDs are loaded before the feature rows, and both are tied to
                        // the new driveway's PRNo.
                        this.MiniMapFWSegUIDs = CoreUtils.GetFWSegUIDsforPRNo(_CurrentDriveway.PRNo);
                        this.MiniMapFeatures = this.MiniMapGetFeaturesforPRNo(_CurrentDriveway.PRNo);
                        
                    }
                    // Recorded after any reload, so the next assignment compares against this
                    // driveway's route.
                    _CurrentPRNo = _CurrentDriveway.PRNo;
                    this.MiniMapCurrentUID = _CurrentDriveway.UID;
                }

                // Runs even when null is assigned. CurrentFeatureIDChanged fires, then
                // DrivewaySelectionChanged, and then PropertyChanged.
                OnDrivewaySelectionChanged();
                OnPropertyChanged("CurrentDriveway");
            }
        }

        public int CurrentFeatureID
        {
            // Throws NullReferenceException when nothing is selected. Callers can check
            // HasSelection first.
            get { return this.CurrentDriveway.ID; }
        }

        public bool AllowManySelections
        {
            get { return true; }
        }

        public DALRINOR.Roadsoft.Shared.PCL.RoadsoftModuleType ModuleType
        {
            get { return DALRINOR.Roadsoft.Shared.PCL.RoadsoftModuleType.Driveway; }
        }

        private DrivewayModuleManager _DrivewayModuleManager;
        internal const string NO_DRIVEWAY_SELECTED = "No Driveway Selected";

        public bool UseDefaults
        {
            // The value lives in the module manager's DrivewayDefaultSettings. The setter raises
            // PropertyChanged only when the value actually changes.
            get { return _DrivewayModuleManager.DrivewayDefaultSettings.UseDrivewayDefaults; }
            set
            {
                if (this._DrivewayModuleManager.DrivewayDefaultSettings.UseDrivewayDefaults != value)
                {
                    this._DrivewayModuleManager.DrivewayDefaultSettings.UseDrivewayDefaults = value;
                    this.OnPropertyChanged("UseDefaults");
                }
            }
        }

        public DrivewayDataManager(VELVATEC.Roadsoft.Driveway.OM.Driveway driveway, DrivewayModuleManager drivewayModuleManager)
        {
            // Neither the mini-map fields nor _CurrentPRNo are set here. They stay empty or zero
            // until CurrentDriveway is assigned.
            _CurrentDriveway = driveway;
            _DrivewayModuleManager = drivewayModuleManager;
        }

        public event EventHandler CurrentFeatureIDChanged;

        public event EventHandler DrivewaySelectionChanged;

        public event EventHandler ShapeSelectionChanged;

        private void OnDrivewaySelectionChanged()
        {
            // The handler is copied to a local first, so a listener unsubscribing between the null
            // check and the call cannot cause a null invocation.
            EventHandler temp = CurrentFeatureIDChanged;
            if (temp != null)
                temp(this, EventArgs.Empty);

            temp = DrivewaySelectionChanged;
            if (temp != null)
                temp(this, EventArgs.Empty);
        }

        public event EventHandler DrivewayDeleted;

        private void OnDrivewayDeleted()
        {
            EventHandler temp = DrivewayDeleted;
            if (temp != null)
                temp(this, EventArgs.Empty);
        }

        protected virtual void OnShapeSelectionChanged()
        {
            if (ShapeSelectionChanged != null)
                ShapeSelectionChanged(this, EventArgs.Empty);
        }

        internal void DeleteCurrentDriveway()
        {
            //varify that something is selected
            if (this._CurrentDriveway == null)
                return;

            // The record is deleted before listeners are told, and _CurrentDriveway is not cleared
            // afterwards, so its ID is still readable during the event.
            _CurrentDriveway.Delete();

            //let subscribers know
            OnDrivewayDeleted();

            //search current table for selected row
            if (this.MiniMapFeatures == null)
                return;
            // Matches on the int ID column that MiniMapGetFeaturesforPRNo selects. Only the first
            // matching row is removed.
            foreach (System.Data.DataRow row in this.MiniMapFeatures.Rows)
            {
                // Returning right after Remove avoids changing the Rows collection again while it
                // is being enumerated.
                if ((int)row["ID"] == _CurrentDriveway.ID)
                {
                    MiniMapFeatures.Rows.Remove(row);
                    return;
                }
            }            
        }

        /// Used to determine if a driveway is selected
        public bool HasSelection()
        {
            // True exactly when a driveway object is held, whether or not it has been deleted.
            if (_CurrentDriveway == null)
                return false;
            else
                return true;
        }

        public System.Data.DataTable FeaturesIDfromUIDs(IEnumerable<int> UIDs)
        {
            // The UIDs are ints joined with commas. For example, {4, 9} produces "IN (4,9)".
            string sql = @"SELECT ID AS 'ID' FROM RSUser.TTK_Driveway_FEA fea
                        WHERE fea.UID IN (" + string.Join(",", UIDs) + ")";

            // Runs against the global user connection rather than a connection provider held by
            // this class.
            return DALRINOR.Common.DB.PCL.DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, sql);
        }


        #region Interface implemenations

        [field: NonSerialized]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Local copy for the same reason as in OnDrivewaySelectionChanged.
            System.ComponentModel.PropertyChangedEventHandler handlePropertyChanged = PropertyChanged;
            if (handlePropertyChanged != null)
                handlePropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        #endregion
        #region Mini Map

        public System.Data.DataTable MiniMapFeatures { get; set; }

        public List<int> MiniMapFWSegUIDs { get; set; }

        public int MiniMapCurrentUID { get; set; }
        /// <summary>
        /// Last PRNo seen by the CurrentDriveway setter. It stays 0 until a driveway is assigned.
        /// </summary>
        int _CurrentPRNo;

        public System.Data.DataTable MiniMapGetFeaturesforPRNo(int prno)
        {
            // Starts as an empty table, so when the query fails, the caller still gets a non-null,
            // empty result.
            var dt = new System.Data.DataTable();

            try
            {
                var sql = @"SELECT fea.UID, s.ID, s.PRNo FROM RSUser.TTK_Driveway_FEA fea INNER JOIN dbo.Driveway s ON fea.ID=s.ID
                           WHERE s.PRNO = @PRNo";
                dt = VELVATEC.Common.DB.DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, sql, "@PRNo", prno);
            }
            catch (Exception ex)
            {
                // The error is shown to the user and not rethrown. The setter then stores the
                // empty table.
                CommonUtils.DisplayException(ex);
            }

            return dt;
        }

        /// <summary>
        /// An empty array, so this module offers no mini-map actions.
        /// </summary>
        public DALRINOR.Roadsoft.Shared.PCL.MiniMapAction[] MiniMapActions { get; } = new DALRINOR.Roadsoft.Shared.PCL.MiniMapAction[0];

        public void UpdateCurrentFeature(int featureID)
        {
            // Assigning through the property setter, rather than the field, brings the mini-map
            // refresh and all change events.
            this.CurrentDriveway = new Driveway.OM.Driveway(featureID);
        }

        protected virtual void OnMiniMapCurrentFeatureSelectionFlagChanged()
        {
            if (this.MiniMapCurrentFeatureSelectionFlagChanged != null)
                MiniMapCurrentFeatureSelectionFlagChanged(this, EventArgs.Empty);
        }

        public event EventHandler MiniMapCurrentFeatureSelectionFlagChanged;
        #endregion
        #region IModuleMiniMapInfo Members

        /// <summary>
        /// Read by the CurrentDriveway setter to force a reload. This class never resets it.
        /// </summary>
        public bool MiniMapRebuildAll { get; set; }
        #endregion
    }
}
