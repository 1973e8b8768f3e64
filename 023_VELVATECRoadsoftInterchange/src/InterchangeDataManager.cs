/*
 * Holds which interchange the module currently has selected and drives the road map for it.
 * Changing CurrentInterchange raises CurrentFeatureIDChanged, InterchangeSelectionChanged and
 * PropertyChanged, in that order. The map actions check that the Road plugin and layer are present
 * and make that layer visible and active. They then get shape UIDs, from the stored procedure for
 * a whole interchange or from the element for one element, and select, zoom or flash those shapes.
 * Selections that are empty or incomplete are reported to the user in message boxes. Dispose
 * raises Disposing and Disposed once each and drops the view manager reference, so the map methods
 * cannot be used afterwards.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;

using DALRINOR.Entity.Storage.TSQL;
using VELVATEC.Roadsoft.Core;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Tatuk;

namespace VELVATEC.Roadsoft.Interchange
{
	/// <summary>
	/// Manages view data context related to Interchange module.
	/// </summary>
	public partial class InterchangeDataManager : IModuleDataManager, INotifyPropertyChanged, IDisposable
	{
		/// <summary>
		/// Changed only through the CurrentInterchange setter, so every change raises the selection
		/// events.
		/// </summary>
		private Interchange _CurrentInterchange;

		private ViewManager _ViewManager;
		public InterchangeModuleManager _ModuleManager;
		#region Constructor

		public InterchangeDataManager(ViewManager viewManager, InterchangeModuleManager moduleManager)
		{
			_ViewManager = viewManager;
			_ModuleManager = moduleManager;
		}

		#endregion //Constructor

		#region Events

		public bool AllowManySelections {

			get { return false; }
		}
		public event CancelEventHandler QueryCancelChangeCurrentInterchange;

		/// <summary>
		/// All handlers share one CancelEventArgs, so the Cancel value left by the last handler
		/// decides. With no handlers, the change is allowed.
		/// </summary>
		private bool OnQueryCancelChangeCurrentInterchange()
		{
			if (QueryCancelChangeCurrentInterchange != null)
			{
				CancelEventArgs e = new CancelEventArgs();
				QueryCancelChangeCurrentInterchange(this, e);
				return e.Cancel;
			}

			return false;
		}

		#endregion //Events

		#region Data

		public Interchange CurrentInterchange
		{
			[DebuggerStepThrough]
			get { return _CurrentInterchange; }
			private set
			{
				// The != operator compares ICNs. Assigning a new Interchange with the same ICN
				// therefore does nothing: the old instance and its cached details stay, and no
				// events are raised.
				if (_CurrentInterchange != value)
				{
					_CurrentInterchange = value;
					OnInterchangeSelectionChanged();
					OnPropertyChanged("CurrentInterchange");
				}
			}
		}

		public ViewManager ViewManager
		{
			[DebuggerStepThrough]
			get { return _ViewManager; }
		}

		/// <summary>
		/// SetCurrentInterchangeByICN does not call this, so a caller that wants handlers to be
		/// able to veto must call it first.
		/// </summary>
		internal bool CanChangeCurrentInterchange()
		{
			return !OnQueryCancelChangeCurrentInterchange();
		}

		private void DoFilterCheck(IWin32Window owner, ICollection<int> interchangeUIDs, IEnumerable<int> selectedUIDs)
		{
			// Only the counts are compared, not the UIDs themselves. For example, 12 expected and
			// 10 selected shows the message, while 12 and 12 shows nothing.
			if (selectedUIDs.Count() != interchangeUIDs.Count)
			{
				string msg = string.Empty;
				BuiltinMapLayer roadLayer = (BuiltinMapLayer)_ViewManager.CurrentView.MapLayers[RoadsoftLayerType.Road];

				// A non-zero FilterID is taken to mean that a road layer filter is applied, and
				// the message then names that filter.
				if (roadLayer.FilterID != 0)
				{
					msg = string.Format("Expected {0} shapes, but found only {1}. This most likely means that your applied road layer filter, '{2}', is filtering out segments intented for selection. {3}{3}If this is not the case, please contact technical support.",
						interchangeUIDs.Count, selectedUIDs.Count(), roadLayer.FilterName, Environment.NewLine);
				}
				else
				{
					msg = string.Format("Expected {0} shapes, but found only {1}. No filter appears to be applied to the road layer.{2}{2}Please contact technical support.", interchangeUIDs.Count, selectedUIDs.Count(), Environment.NewLine);
				}

				MessageBox.Show(owner, msg, "FYI: Selection Mismatch Occured", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}

		/// <summary>
		/// Flashes only the element's own shapes. If any of them is off screen, the map first zooms
		/// to the whole interchange so the element is shown in context.
		/// </summary>
		internal void FlashElementOnMap(IWin32Window owner, ElementBase element)
		{
			if (!IsRoadLayerReady(owner)) return;

			List<int> uids = GetInterchangeUIDs(owner, element, true);

			if (uids.Count <= 0) return; //no reason to continue

			RSMapLayer roadLayer = _ViewManager.CurrentView.MapLayers[RoadsoftLayerType.Road];

			if (!TatukUtils.AllUidsVisible(roadLayer, uids, false))
			{
				// This runs the full interchange query, which can show its own message box if it
				// finds no UIDs.
				List<int> allUids = GetInterchangeUIDs(owner, element.Interchange.ICN);
				TatukUtils.ZoomTo(roadLayer, allUids, 25);
			}

			roadLayer.FlashShapes(uids);
		}

		/// <summary>
		/// Builds a county label from the first row of the interchange listing. It throws when no
		/// row comes back.
		/// </summary>
		private string GetInterchangeCountyName(string icn)
		{
			string county = string.Empty;

			using (SqlConnection connection = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
			{
				connection.Open();

				using (SqlCommand command = connection.CreateCommand())
				{
					command.CommandType = System.Data.CommandType.StoredProcedure;
					command.CommandText = "INTCHG_ListInterchanges";

					//PARAMETERS
					command.Parameters.AddWithValue("@ICN", icn);

					using (SqlDataReader reader = command.ExecuteReader())
					{
						if (!reader.Read()) throw new InterchangeException("Unable to query additional details of ICN#" + icn);

						county = reader["CountyName"].ToString();

						// A DBNull CountyName converts to an empty string, so a missing name falls
						// back to the number. For example, County 7 gives "county #7", and a name
						// gives the name followed by " county".
						if (string.IsNullOrEmpty(county))
						{
							county = "county #" + (int)reader["County"];
						}
						else
						{
							county = county + " county";
						}
					}
				}

				connection.Close();
			}

			return county;
		}

		/// <summary>
		/// Queries interchange uids for the interchange based on the criteria provided.
		/// </summary>
		/// <param name="limitToElement">If TRUE, it uses the rest of paramenters to limit search elements laying within the boundaries of the element. If FALSE, it uses icn to query all interchange elements only.</param>
		private List<int> GetInterchangeUIDs(IWin32Window owner, string icn, int prno, decimal bmp, decimal emp, bool limitToElement)
		{
			List<int> uids = new List<int>();

			using (SqlConnection connection = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
			{
				connection.Open();

				using (SqlCommand command = connection.CreateCommand())
				{
					command.CommandType = System.Data.CommandType.StoredProcedure;
					command.CommandText = "INTCHG_GetInterchangeUIDs";

					//PARAMETERS
					command.Parameters.AddWithValue("@ICN", icn);
					// The element bounds are sent only when limitToElement is true. The overload
					// that passes -1 values sets it to false, so those values never reach the
					// procedure.
					if (limitToElement)
					{
						command.Parameters.AddWithValue("@PRNo", prno);
						command.Parameters.AddWithValue("@bmp", bmp);
						command.Parameters.AddWithValue("@emp", emp);
					}

					using (SqlDataReader reader = command.ExecuteReader())
					{
						while (reader.Read())
						{
							int uid = (int)reader["UID"];
							uids.Add(uid);
						}
					}
				}

				connection.Close();
			}

			// An empty result is explained to the user here, before returning. Callers check for
			// an empty list and stop without showing a message of their own.
			if (uids.Count <= 0)
			{
				string county = GetInterchangeCountyName(icn);
				string msg = string.Format("Interchange #{0} is located in " + county + " while your current Roadsoft distribution is for '{1}'", icn, this._ViewManager.CurrentDistributionInfo.FrameworkVersionInfo.ToPrettyString());
				MessageBox.Show(owner, msg, "Unable To Select Interchange:", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}

			return uids;
		}
		private List<int> GetInterchangeUIDs(IWin32Window owner, string icn)
		{
			return GetInterchangeUIDs(owner, icn, -1, -1, -1, false);
		}

		/// <summary>
		/// Returns the element's own UID list and does not query the database.
		/// </summary>
		private List<int> GetInterchangeUIDs(IWin32Window owner, ElementBase element, bool limitToElementOnly)
		{
			return element.UIDs;
		}

		/// <summary>
		/// Besides checking, this changes the view: it makes the road layer visible and sets it as
		/// the active layer before any selecting or flashing.
		/// </summary>
		private bool IsRoadLayerReady(IWin32Window owner)
		{
			if (!_ViewManager.LoadedPluginsInfo.Exists(RoadsoftLayerType.Road))
			{
				string msg = "In order to flash elements on the map, you must have the Road module plugin loaded.";
				MessageBox.Show(owner, msg, "Road Module Plugin Not Found:", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}

			if (!_ViewManager.CurrentView.MapLayers.Contains(RoadsoftLayerType.Road))
			{
				string msg = "In order to flash elements on the map, you must have the Road layer loaded into your view.";
				MessageBox.Show(owner, msg, "Road Layer Not Loaded", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}

			RSMapLayer roadLayer = _ViewManager.CurrentView.MapLayers[RoadsoftLayerType.Road];

			if (!roadLayer.Visible) roadLayer.Visible = true;

			if (_ViewManager.CurrentView.ActiveLayer != roadLayer) _ViewManager.CurrentView.ActiveLayer = roadLayer;

			return true;
		}

		#endregion //Data

		#region Map

		internal void SetCurrentInterchangeByICN(string icn)
		{
			// The UNDEFINED_ICN sentinel clears the selection instead of creating an interchange.
			if (icn.Equals(UNDEFINED_ICN))
			{
				CurrentInterchange = null; //release old current interchange
				return;
			}

			Interchange newInterchange = new Interchange(icn);
			CurrentInterchange = newInterchange; //release old current interchange and assign new one
		}

		/// <summary>
		/// Selects every shape of the interchange, zooms only when something was actually selected,
		/// and then warns if fewer shapes were selected than the query returned.
		/// </summary>
		internal void SelectInterchangeOnMap(IWin32Window owner, string icn)
		{
			if (!IsRoadLayerReady(owner)) return;

			List<int> uids = GetInterchangeUIDs(owner, icn);

			if (uids.Count <= 0) return; //no reason to continue

			RSMapLayer roadLayer = _ViewManager.CurrentView.MapLayers[RoadsoftLayerType.Road];

			roadLayer.SelectShapes(uids, true);

			if (!roadLayer.IsSelectionEmpty) roadLayer.ZoomToSelection(25);

			DoFilterCheck(owner, uids, roadLayer.SelectedUIDs);
		}

		#endregion // Map

		#region INotifyPropertyChanged Members

		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}

		#endregion // INotifyPropertyChanged Members

		#region IDisposable

		[field: NonSerialized]
		public event EventHandler Disposed;

		[field: NonSerialized]
		public event EventHandler Disposing;

		public event EventHandler InterchangeSelectionChanged;

		public event EventHandler CurrentFeatureIDChanged;

		private void OnInterchangeSelectionChanged()
		{
			// CurrentFeatureIDChanged is raised first. When the selection has just been cleared,
			// its handlers should check HasSelection before they read CurrentFeatureID.
			CurrentFeatureIDChanged?.Invoke(this, EventArgs.Empty);
			InterchangeSelectionChanged?.Invoke(this, EventArgs.Empty);
		}

		#region Components

		[NonSerialized]
		private bool _Disposed;

		[NonSerialized]
		private bool _IsDisposing;

		[NonSerialized]
		private object _DisposeLock;

		[NonSerialized]
		private bool _OnDisposingRaised;

		#endregion //Components

		#region Properties

		[Browsable(false)]
		public bool IsDisposed
		{
			get { return _Disposed; }
		}

		[Browsable(false)]
		public bool IsDisposing
		{
			[DebuggerStepThrough]
			get { return _IsDisposing; }
			[DebuggerStepThrough]
			protected set { _IsDisposing = value; }
		}

		#endregion //Properties

		#region Methods

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		void IDisposable.Dispose()
		{
			Dispose();
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				// A second Dispose call returns here, so the events are not raised again.
				if (object.Equals(_Disposed, true))
					return;

				// Creates the lock object only once: CompareExchange sets it only while it is
				// still null, so concurrent callers get the same object.
				System.Threading.Interlocked.CompareExchange(ref _DisposeLock, new Object(), null);
				lock (_DisposeLock)
				{
					_IsDisposing = true;

					OnDisposing();

					//close and release managers
					_ViewManager = null;

					_Disposed = true;
					_IsDisposing = false;

					OnDisposed();
				}
			}
		}

		protected virtual void OnDisposed()
		{
			Disposed?.Invoke(this, EventArgs.Empty);
		}

		protected virtual void OnDisposing()
		{
			// The flag makes sure Disposing is raised at most once for this instance.
			if (_OnDisposingRaised) return;

			Disposing?.Invoke(this, EventArgs.Empty);
			_OnDisposingRaised = true;
		}

		#endregion //Methods

		#endregion //IDisposable

		#region IModuleDataManager Members

		public RoadsoftModuleType ModuleType
		{
			get { return RoadsoftModuleType.Interchange; }
		}

		public int CurrentFeatureID
		{
			// Requires a current interchange (see HasSelection). The first read also triggers the
			// lazy details query, which can throw InterchangeException.
			get { return _CurrentInterchange.Details.fsID; }
		}

		public bool HasSelection()
		{
			return (_CurrentInterchange != null);
		}

		/// <summary>
		/// The interchange has no map layer of its own (its shapes are road segments), so map UIDs
		/// do not name interchanges.
		/// </summary>
		DataTable IModuleDataManager.FeaturesIDfromUIDs(IEnumerable<int> UIDs)
		{
			throw new NotSupportedException();
		}

		#endregion

		public static readonly string UNDEFINED_ICN = string.Empty;
	}
}
