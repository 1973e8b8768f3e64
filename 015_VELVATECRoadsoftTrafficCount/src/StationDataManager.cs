/*
 * Tracks the selected traffic count station and summary count for the traffic count module, and
 * tells listeners when either changes or when station figures are refreshed. Setting
 * CurrentStation first deals with unsaved edits on the outgoing station through a Yes/No dialog.
 * It then stores the new station and raises CurrentFeatureIDChanged, CurrentStationChanged and
 * PropertyChanged, in that order. The Update methods re-raise events without changing the
 * selection, and FeaturesIDfromUIDs maps feature UIDs to station IDs through an inline SQL query
 * on the global user connection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.TrafficCount.OM;


namespace VELVATEC.Roadsoft.TrafficCount
{
    public class StationDataManager : IModuleDataManager, System.ComponentModel.INotifyPropertyChanged
    {
        public const string NO_STATION_SELECTED = "No Traffic Count Station Selected";

        #region Member Variabls

        Station _CurrentStation;
        StationSummaryCount _CurrentCount;
        ViewManager _ViewManager;
        TrafficCountModuleManager _TrafficCountModuleManager;

        #endregion // Member Variables.

        #region Constructors

        public StationDataManager(ViewManager viewManager, TrafficCountModuleManager moduleManager)
        {
            _ViewManager = viewManager;
            _TrafficCountModuleManager = moduleManager;
        }

        #endregion // Constructors

        #region Properties and Events

        public RoadsoftModuleType ModuleType
        {
            get { return RoadsoftModuleType.TrafficCount; }
        }

        public bool AllowManySelections
        {
            get { return true; }
        }

        /// <summary>
        /// Event raised when CurrentStation changes
        /// </summary>
        public event EventHandler CurrentStationChanged;

        /// <summary>
        /// The currently selected Station
        /// </summary>
        public Station CurrentStation
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return _CurrentStation; }
            set
            {
                // Casting both sides to object forces a reference comparison that bypasses any ==
                // overload on Station, so assigning the same instance again does nothing: no
                // prompt and no events.
                if ((object)_CurrentStation != (object)value)
                {
                    // The prompt appears only when an outgoing station exists and reports
                    // DataChanged; clearing the selection with null still prompts for that
                    // station.
                    if ((object)_CurrentStation != null && _CurrentStation.DataChanged)
                    {
                        // Yes saves and No undoes, but either way the switch goes ahead; the
                        // dialog offers no way to cancel the change of selection.
                        if (MessageBox.Show("Save station changes?  (If you say no, changes will be discarded.)", "Unsaved Station Changes", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            _CurrentStation.Save();
                        }
                        else
                        {
                            _CurrentStation.Undo();
                        }
                    }

                    // The field is assigned before any event is raised, so handlers that read
                    // CurrentStation already see the new station.
                    _CurrentStation = value;
                    OnCurrentStationChanged();
                    OnPropertyChanged("CurrentStation");
                }
            }
        }

        /// <summary>
        /// Event raised when CurrentCount changes
        /// </summary>
        public event EventHandler CurrentCountChanged;

        /// <summary>
        /// The currently selected StationSummaryCount
        /// </summary>
        public StationSummaryCount CurrentCount
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return _CurrentCount; }
            set
            {
                // This uses the type's own == rather than the object-cast comparison in
                // CurrentStation, so any equality overload on StationSummaryCount decides whether
                // the events fire.
                if (_CurrentCount != value)
                {
                    _CurrentCount = value;
                    OnCurrentCountChanged();
                    OnPropertyChanged("CurrentCount");
                }
            }
        }

        public ViewManager ViewManager
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return _ViewManager; }
        }

        public IModuleManager ModuleManager
        {
            get { return _TrafficCountModuleManager; }
        }

        #endregion // Properties

        #region OnCurrentxxxChanged

        public int CurrentFeatureID
        {
            // This reads CurrentStation without a null check, so callers should confirm
            // HasSelection first.
            get { return CurrentStation.ID; }
        }

        public event EventHandler CurrentFeatureIDChanged;

        private void OnCurrentStationChanged()
        {
            // CurrentFeatureIDChanged is raised before CurrentStationChanged, so feature-ID
            // listeners run before station listeners.
            if (CurrentFeatureIDChanged != null)
                CurrentFeatureIDChanged(this, EventArgs.Empty);

            if (CurrentStationChanged != null)
                CurrentStationChanged(this, EventArgs.Empty);
        }

        private void OnCurrentCountChanged()
        {
            if (CurrentCountChanged != null)
                CurrentCountChanged(this, EventArgs.Empty);
        }


        public event EventHandler CountDetailsChanged;
        private void OnCountDetailsChanged()
        {
            if (CountDetailsChanged != null)
                CountDetailsChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Event raised when StationADT changes
        /// </summary>
        public event EventHandler StationADTChanged;
        private void OnStationADTChanged()
        {
            if (StationADTChanged != null)
                StationADTChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Event raised when StationAADT changes
        /// </summary>
        public event EventHandler StationAADTChanged;
        private void OnStationAADTChanged()
        {
            if (StationAADTChanged != null)
                StationAADTChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Event raised when StationAWDT changes
        /// </summary>
        public event EventHandler StationAWDTChanged;
        private void OnStationAWDTChanged()
        {
            if (StationAWDTChanged != null)
                StationAWDTChanged(this, EventArgs.Empty);
        }
        #endregion // OnCurrentxxxChanged

        #region Update Methods
        public void UpdateCountDetails()
        {
            OnCountDetailsChanged();
        }

        public void UpdateStation()
        {
            // This re-raises both station events for the same selection without the save prompt
            // and without PropertyChanged, for when the station's contents change but the
            // selection does not.
            OnCurrentStationChanged();
        }

        public void UpdateStationAADT()
        {
            OnStationAADTChanged();
        }

        public void UpdateStationAWDT()
        {
            OnStationAWDTChanged();
        }
        #endregion

        #region HasSelection Method
        /// <summary>
        /// Only the station decides this; a set CurrentCount with no station still returns false.
        /// </summary>
        public bool HasSelection()
        {
            if ((object)_CurrentStation == null)
                return false;

            return true;
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Convert a IEnumerable of station UIDs to a DataTable of Station IDs
        /// </summary>
        /// <param name="UIDs"></param>
        /// <returns></returns>
        public DataTable FeaturesIDfromUIDs(IEnumerable<int> UIDs)
        {
            // The inner join drops any UID whose feature row has no matching TCOUNT_Station row,
            // so the result can hold fewer rows than UIDs were passed in.
            const string query = @"SELECT tc.ID AS 'ID' FROM RSUser.TTK_TrafficCount_FEA fea
	                    INNER JOIN TCOUNT_Station tc ON fea.ID = tc.ID
                        WHERE fea.UID IN ({0})";
            // The UIDs are joined with commas into the IN list, e.g. {4, 9, 12} gives "IN
            // (4,9,12)". An empty sequence returns an empty table without querying.
            string ids = string.Join(",", UIDs);
            if (ids.Length == 0)
            {
                DataTable empty = new DataTable();
                // The empty table is given the same single int ID column the query returns, so
                // callers get one shape either way.
                empty.Columns.Add("ID", typeof(int));
                return empty;
            }
            string exec = string.Format(query, ids);
            // The query runs on the connection held in the global user info, not on anything
            // passed to this manager.
            return DALUtils.Inline.GetDataTable(VELVATEC.Roadsoft.Core.CoreUtils.GlobalUserInfo.ConnectionInfo, exec);
        }

        #endregion //Public Methods

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Marking the backing delegate field NonSerialized keeps subscribers from being pulled
        /// into serialization of this object.
        /// </summary>
        [field:NonSerialized]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// This is virtual so derived classes can add work when a property change is announced; the
        /// handler is raised only when at least one subscriber exists.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
