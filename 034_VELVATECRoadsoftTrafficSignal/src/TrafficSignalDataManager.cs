using DALRINOR.Common;
using DALRINOR.Common.Utils;
using DALRINOR.Entity.Storage;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.WinForms.Controls.MapComponent;
using DALRINOR.WinForms.Controls.MapComponent.LayerObjects;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Runtime.InteropServices.WindowsRuntime;
using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.TrafficSignal.OM;

namespace VELVATEC.Roadsoft.TrafficSignal
{
	#region TrafficSignal Data Manager class
	public class TrafficSignalDataManager : IModuleDataManager, INotifyPropertyChanged, IModuleMiniMapInfo
	{
		#region IModuleMiniMapInfo implementation
		public MiniMapAction[] MiniMapActions { get; } = new MiniMapAction[0];

		public event EventHandler MiniMapCurrentFeatureSelectionFlagChanged;

		public DataTable MiniMapFeatures { get; set; } // this is the features table of features to display on the map filtered by PR

		public List<int> MiniMapFWSegUIDs { get; set; }// this is the segments table of segments that make up that PR

		public int MiniMapCurrentUID { get; set; } //this is the UID of the current segment

		
		/// <summary>
		/// Create a simple datatable just of ID and UID because creating a Linq class requires a primary key.  This datatable should have all features
		/// within this PR.  And from there we can filter on what end to use, etc.
		/// </summary>
		/// <param name="prno"></param>
		/// <returns></returns>
		public DataTable MiniMapGetFeaturesforPRNo(int prno)
		{
			DataTable fetable = new DataTable();
			try
			{
				// Joins map features to signal locations so that only features on the given PR
				// number come back.
				string sqlquery = @"SELECT fea.UID, L.ID, L.PRNo FROM RSUser.TTK_TrafficSignal_FEA fea INNER JOIN dbo.SIGNAL_Location L ON fea.ID=L.ID
                           WHERE L.PRNO = @PRNo";
				fetable = VELVATEC.Common.DB.DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, sqlquery,
								"@PRNo", prno);
			}
			catch (Exception e)
			{
				CommonUtils.DisplayException(e);
			}
			return fetable;
		}

		/// <summary>
		/// This method is called when the minimap is being built.  It is called after we get the MiniMapCurrentFeatureSelectionFlagChanged event.
		/// </summary>
		/// <param name="featureID"></param>
		public void UpdateCurrentFeature(int featureID)
		{
			// Looks up the location for the clicked feature and routes it through the
			// CurrentLocation setter, which refreshes the map data and raises the selection
			// events.
			CurrentLocation = SignalLocation.Create(featureID);
		}

		/// <summary>
		/// When a PRNo change (segment is edited), a full rebuild of the minimap cache will occur
		/// </summary>
		public bool MiniMapRebuildAll { get; set; }
		#endregion

		private SignalLocation _CurrentLocation = null;
		private int _CurrentPRNo;

		public SignalLocation CurrentLocation
		{
			get { return _CurrentLocation; }
			set
			{
				// Setting null is allowed: it clears the selection and still raises both
				// notifications, but leaves the last PR number and UID in place.
				_CurrentLocation = value;
				if (_CurrentLocation != null)
				{
					//Check to see if PRNo of the location changed. If so, update the corresponding datasets for the minimap.
					if (_CurrentPRNo != _CurrentLocation.PRNo || MiniMapRebuildAll)
					{
						MiniMapFWSegUIDs = CoreUtils.GetFWSegUIDsforPRNo(_CurrentLocation.PRNo);
						MiniMapFeatures = MiniMapGetFeaturesforPRNo(_CurrentLocation.PRNo);
					}
					// Must be stored after the comparison above, or the next change of PR would
					// not be seen.
					_CurrentPRNo = _CurrentLocation.PRNo;
					MiniMapCurrentUID = _CurrentLocation.UID;
				}
				OnLocationSelectionChanged();

				OnPropertyChanged("CurrentLocation");
			}
		}





		private Signal _CurrentTrafficSignalData = null;
		public Signal CurrentTrafficSignalData
		{
			get { return _CurrentTrafficSignalData; }
			set
			{
				// Unhooks the old signal first so edits to a signal no longer shown do not raise
				// TrafficSignalDataChanged.
				if (_CurrentTrafficSignalData != null)
				{
					_CurrentTrafficSignalData.PropertyChanged -= new PropertyChangedEventHandler(_CurrentTrafficSignalData_PropertyChanged);
					_CurrentTrafficSignalData.CustomFields.PropertyChanged -= new PropertyChangedEventHandler(CustomFields_PropertyChanged);
				}
				// Kept so subscribers can see which signal was current before the switch.
				Signal prevTrafficSignal = _CurrentTrafficSignalData;

				_CurrentTrafficSignalData = value;
				if (_CurrentTrafficSignalData != null)
				{
					_CurrentTrafficSignalData.PropertyChanged += new PropertyChangedEventHandler(_CurrentTrafficSignalData_PropertyChanged);
					_CurrentTrafficSignalData.CustomFields.PropertyChanged += new PropertyChangedEventHandler(CustomFields_PropertyChanged);
				}
				OnTrafficSignalSelectionChanged(prevTrafficSignal);
			}
		}

		private void CustomFields_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Only the dirty flag of custom fields counts as a data change; other custom-field
			// notifications are ignored.
			if (e.PropertyName.Equals("IsDirty"))
			{
				OnTrafficSignalDataChanged();
			}
		}

		public int CurrentFeatureID
		{
			get
			{
				if (CurrentTrafficSignalData == null)
				{
					// -1 means no signal is selected; otherwise the ID returned is the signal's
					// location ID.
					return -1;
				}
				return CurrentTrafficSignalData.LocationID;
			}
		}

		public IModuleManager ModuleManager
		{
			get { return _moduleManager; }
		}

		public RoadsoftModuleType ModuleType
		{
			get { return RoadsoftModuleType.TrafficSignal; }
		}

		public bool AllowManySelections
		{
			get { return true; }
		}

		void _CurrentTrafficSignalData_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Selection toggles are not data edits, so they do not mark the signal as changed.
			if (e.PropertyName == "Selected")
			{
				return;
			}
			OnTrafficSignalDataChanged();
		}


		#region selection changed stuff
		public event EventHandler CurrentFeatureIDChanged;
		public event EventHandler LocationSelectionChanged;
		void OnLocationSelectionChanged()
		{
			if (CurrentFeatureIDChanged != null)
			{
				// Raised for both location and signal changes, so one selection can fire it twice.
				CurrentFeatureIDChanged(this, EventArgs.Empty);
			}
			if (LocationSelectionChanged != null)
			{
				LocationSelectionChanged(this, EventArgs.Empty);
			}
		}


		public delegate void CurrentTrafficSignalChangedEventHandler(Signal previousTrafficSignal);
		public event CurrentTrafficSignalChangedEventHandler TrafficSignalSelectionChanged;
		void OnTrafficSignalSelectionChanged(Signal prevTrafficSignal)
		{
			if (CurrentFeatureIDChanged != null)
			{
				CurrentFeatureIDChanged(this, EventArgs.Empty);
			}
			if (TrafficSignalSelectionChanged != null)
			{
				TrafficSignalSelectionChanged(prevTrafficSignal);
			}
		}

		public event EventHandler TrafficSignalDeleted;
		void OnTrafficSignalDeleted()
		{
			if (TrafficSignalDeleted != null)
			{
				TrafficSignalDeleted(this, EventArgs.Empty);
			}
		}
		             
		public event EventHandler TrafficSignalDataChanged;
		void OnTrafficSignalDataChanged()
		{
			if (TrafficSignalDataChanged != null)
			{
				TrafficSignalDataChanged(this, EventArgs.Empty);
			}
		}
		#endregion

		#region constants
		internal const string NO_TRAFFICSIGNAL_SELECTED = "No Traffic Signal Selected";
		internal const string NO_INSPECTIONS = "No inspections";
		internal const string NO_WORKORDERS = "No work orders entered";
		#endregion

		public TrafficSignalDataManager(SignalLocation location, TrafficSignalModuleManager signalModuleManager)
		{
			// Runs the full setter, so building the manager queries the minimap data and raises
			// events before _moduleManager is assigned.
			CurrentLocation = location;
			_moduleManager = signalModuleManager;
		}

		internal int DeleteTrafficSignal()
		{
			int ret = 0;
			if (_CurrentTrafficSignalData == null)
			{
				return ret;
			}
			// Per the check below, a result of zero or less clears the selection and raises
			// TrafficSignalDeleted; a positive result leaves the signal selected.
			ret = _CurrentTrafficSignalData.DeleteSignal();
			if (ret <= 0)
			{
				CurrentTrafficSignalData = null;
				OnTrafficSignalDeleted();
			}
			return ret;
		}

		internal void DeleteTrafficSignalLocation()
		{
			if (_CurrentTrafficSignalData == null)
			{
				return;
			}
			_CurrentTrafficSignalData.DeleteLocation();
			// The signal is cleared before the location, so subscribers get the signal selection
			// event first and the location event second.
			CurrentTrafficSignalData = null;
			CurrentLocation = null;
			OnTrafficSignalDeleted();
		}



		#region INotifyPropertyChanged Members

		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;
		protected virtual void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}
		#endregion

        #region IModuleDataManager Members -- used to register selectable objects

		/// <summary>
		/// This function is called to correlate the map feature UIDs to the FEA IDs.  It also allows filtering the ID list on certain criteria if necessary.
		/// </summary>
		/// <param name="UIDs"></param>
		/// <returns></returns>
        public DataTable FeaturesIDfromUIDs(IEnumerable<int> UIDs)
        {
            // UIDs are joined straight into the IN list; an empty sequence gives "IN ()", which
            // SQL Server rejects.
            string sqlquery = @"SELECT ID AS 'ID' FROM RSUser.TTK_TrafficSignal_FEA fea
                        WHERE fea.UID IN (" + string.Join(",", UIDs) + ")";
            DataTable dt = VELVATEC.Common.DB.DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo
				,sqlquery);
            return dt;
        }

		/// <summary>
		/// Determine if we have a selected item or not.
		/// </summary>
		/// <returns></returns>
		public bool HasSelection()
        {
            // Selection here means a location; a location with no current signal still counts as a
            // selection.
            if (_CurrentLocation == null)
            {
				return false;
            }
			return true;
        }
		private TrafficSignalModuleManager _moduleManager;

		#endregion
	}
	#endregion
}
