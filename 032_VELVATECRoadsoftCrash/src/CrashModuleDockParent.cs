/*
 * Shows the crashes currently selected on the map's crash layer, grouped by road (PR), in a
 * dockable window that also hosts a set of crash detail panes. When the layer selection changes,
 * PopulatePRandCrashLists reads the selected UIDs into a temp table and calls a stored procedure
 * to rebuild _PRs and _CrashesOnPRs. Picking a road fills the crash grid, and picking a crash sets
 * _CrashDataManager.CurrentCrashData, which the panes read. Changes this form makes to the manager
 * are wrapped in a HushHelper on IGNORE_SELECTION_CHANGED, so the manager's own
 * CrashSelectionChanged event does not loop back into the grids. The ViewManager, CurrentView and
 * CrashLayer properties form a chain: each setter moves event subscriptions and resolves the next
 * link. The dock layout is restored from settings on Shown and saved back on FormClosing.
 */
using DALRINOR.ExceptionHandling;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.WinForms.Controls;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Entity.Storage.TSQL;
using VELVATEC.Common.DB.DALUtils;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.OM;
using VELVATEC.Roadsoft.Crash.OM;
using VELVATEC.Tatuk;
using WeifenLuo.WinFormsUI.Docking;
using System.Data.SqlClient;
using System.Data;
using System.ComponentModel;
using System.Threading;
using VELVATEC.Roadsoft.Crash.Properties;
using DALRINOR.Common.Extensions;
using DALRINOR.DockPanelSuite;
using View = VELVATEC.Roadsoft.Core.View;

namespace VELVATEC.Roadsoft.Crash
{
    /// <summary>
    /// Implements IModuleDockParent so the host can ask for the module type and follow the window's
    /// dock state through the interface.
    /// </summary>
    public class CrashModuleDockParent : RSLDCBaseDockableForm, IModuleDockParent
    {
        #region Private Fields

        /// <summary>
        /// Assigned only through the ViewManager property, which moves the CurrentViewChanged and
        /// Disposed handlers together with the reference.
        /// </summary>
        private ViewManager _ViewManager;
        private CrashModuleSettings _Settings;
        private ModuleInfo _ModuleInfo;
        /// <summary>
        /// Held through CurrentView, whose setter also picks the crash map layer out of the view.
        /// </summary>
        private View _CurrentView;
        /// <summary>
        /// Source of SelectedUIDs for PopulatePRandCrashLists and
        /// UpdateSelectedGrid_OnMapLayerSelectionChanged; it is null when no view is attached.
        /// </summary>
        private BuiltinMapLayer _CrashLayer;
        /// <summary>
        /// Created by whichever of PopulatePRandCrashLists, GetSelectedCrash or SetSelectedCrash
        /// runs first. Each lazily created pane receives the manager that exists at the moment the
        /// pane is built.
        /// </summary>
        private CrashDataManager _CrashDataManager;
        private CrashModuleManager _ModuleManager;

        private CrashDetailsForm _CrashDetailsForm;
        private DriverDetailsForm _DriverDtlsForm;
        private CrashInvolvementsForm _CrashInvolvementsForm;
        private RoadDetailsForm _RoadDtlsForm;
        private TravelerForm _TravelerForm;
        private UD10Form _UD10Form;
        private VehicleDetailsForm _VehicleDtlsForm;
        /// <summary>
        /// The road whose crashes were last shown. It is reselected after the lists are rebuilt,
        /// and it is set from a crash by SetSelectedCrash or from the map selection.
        /// </summary>
        private PR _CurrentPR;
        /// <summary>
        /// Rebuilt from scratch on every PopulatePRandCrashLists call, in the order the stored
        /// procedure returns the roads; the PR grid is bound to it, so a row index equals a list
        /// index.
        /// </summary>
        private BindingList<PR> _PRs;
        /// <summary>
        /// One crash list per road in _PRs; the crash grid is rebound to the list for the selected
        /// road.
        /// </summary>
        private Dictionary<PR, BindingList<Crash.OM.Crash>> _CrashesOnPRs;
        
        /// <summary>
        /// True from the start of Load until Shown finishes. While it is set, SetCurrentModuleInfo
        /// leaves road selection to Load.
        /// </summary>
        private bool _Loading = false;
        
        /// <summary>
        /// While a HushHelper with this key is alive, _CrashDataManager_CrashSelectionChanged
        /// returns immediately, so crash changes made here do not re-drive the grids.
        /// </summary>
        public const string IGNORE_SELECTION_CHANGED = "IgnoreSelectionChanged";

		#endregion Private Fields

		#region Constructors

		/// <summary>
		/// Assigning ViewManager through its property subscribes to the view manager and resolves
		/// the current view and crash layer before Load needs the layer's selection.
		/// </summary>
		internal CrashModuleDockParent(CrashModuleManager moduleManager, ViewManager viewManager, CrashModuleSettings settings, ModuleInfo moduleInfo)
		{
			InitializeComponent();
			DALRINOR.DockPanelSuite.ThemeUtils.SetDockPanelGlobalTheme(this);
			this._colDeselect.Image = Resources.check;
			this._PrintButton.Image = Shared.Properties.Resources.printer;
			this._EditLocationButton.Image = Shared.Properties.Resources.edit;
			// Read-only when the global user's permission for the Crash module equals Read; only
			// the title text changes.
			bool readOnly = CoreUtils.GlobalUserInfo[RoadsoftModuleType.Crash] == ModulePermissions.Read;
			_EditLocationButton.Visible = false;

			// Only the columns declared in InitializeComponent appear, bound through their
			// DataPropertyName values.
			_SelectedCrashDataGridView.AutoGenerateColumns = false;
			_SelectedPRDataGridView.AutoGenerateColumns = false;

			Utilities.SetDataGridViewDefaults(_SelectedCrashDataGridView);
			Utilities.SetDataGridViewDefaults(_SelectedPRDataGridView);

			ViewManager = viewManager;
			_Settings = settings;
			_ModuleInfo = moduleInfo;
			_ModuleManager = moduleManager;
			
			//if Read Only, mark the window title
			if (readOnly)
			{
				this.Text = ".Crash Module (Read Only)";
			}

			//Add a handler to resize columns after last user-initiated scroll operation. Need to do this because 
			//the layout code makes it look like there's enough space for all text to be displayed, but the '...' marks unseen text,
			//So we wait until scrolling stops to adjust the column sizes
			_SelectedCrashDataGridView.Scroll += (s, sea) =>
			   {
				   const string eventKey = "Grid_Scroll";
				   if (DALRINOR.Common.DelayedEventHandler.DelayedEvent(this, eventKey, true)) return;
				   DALRINOR.Common.DelayedEventHandler.DelayedEvent(this, eventKey, SynchronizationContext.Current, 500, () =>
					{
						_SelectedCrashDataGridView.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.DisplayedCells);
					}, true);
			   };
		}

		#endregion Constructors

		#region Public Properties

		/// <summary>
		/// Returns the bound Crash of the first selected row. MultiSelect is off, so at most one
		/// row is selected; with no row selected, indexing SelectedRows[0] throws.
		/// </summary>
		public Crash.OM.Crash CurrentlySelectedCrash
		{
			get
			{
				return (Crash.OM.Crash)_SelectedCrashDataGridView.SelectedRows[0].DataBoundItem;
			}
		}

		#endregion Public Properties

		#region Private Properties

		/// <summary>
		/// Creates the pane on first read. The setter moves the ShowEditFormRequested handler from
		/// the old form to the new one, so assigning null unhooks it and the next read builds a
		/// fresh pane. CrashInvolvementsForm, DriverDtlsForm, RoadDtlsForm and VehicleDtlsForm
		/// follow the same pattern.
		/// </summary>
		private CrashDetailsForm CrashDetailsForm
		{
			get
			{
				if (_CrashDetailsForm == null)
				{
					// Goes through the setter rather than the field so the edit handler is
					// attached to the new pane.
					CrashDetailsForm = new CrashDetailsForm(_CrashDataManager, _ViewManager);
				}
				return _CrashDetailsForm;
			}
			set
			{
				if (_CrashDetailsForm != value)
				{
					if (_CrashDetailsForm != null)
					{
						_CrashDetailsForm.ShowEditFormRequested -= ShowEditFormRequested;
					}
					_CrashDetailsForm = value;
					if (_CrashDetailsForm != null)
					{
						_CrashDetailsForm.ShowEditFormRequested += ShowEditFormRequested;
					}
				}
			}
		}

		private CrashInvolvementsForm CrashInvolvementsForm
		{
			get
			{
				if (_CrashInvolvementsForm == null)
				{
					CrashInvolvementsForm = new CrashInvolvementsForm(_CrashDataManager, _ViewManager);
				}
				return _CrashInvolvementsForm;
			}
			set
			{
				if (_CrashInvolvementsForm != value)
				{
					if (_CrashInvolvementsForm != null)
					{
						_CrashInvolvementsForm.ShowEditFormRequested -= ShowEditFormRequested;
					}
					_CrashInvolvementsForm = value;
					if (_CrashInvolvementsForm != null)
					{
						_CrashInvolvementsForm.ShowEditFormRequested += ShowEditFormRequested;
					}
				}
			}
		}
		/// <summary>
		/// On change, unhooks the old view's Disposed handler and drops its crash layer, then hooks
		/// the new view. The `as` cast leaves CrashLayer null when the view's Crash layer is not a
		/// BuiltinMapLayer.
		/// </summary>
		private View CurrentView
		{
			get { return _CurrentView; }
			set
			{
				if (_CurrentView != value)
				{
					if (_CurrentView != null)
					{
						_CurrentView.Disposed -= _CurrentView_Disposed;
						CrashLayer = null;
					}
					_CurrentView = value;
					if (_CurrentView != null)
					{
						_CurrentView.Disposed += _CurrentView_Disposed;
						CrashLayer = _CurrentView.MapLayers[RoadsoftLayerType.Crash] as BuiltinMapLayer;
					}
				}
			}
		}

		/// <summary>
		/// Keeps _CrashLayer_SelectionChanged attached to whichever layer is current, detaching it
		/// from the previous layer when the layer changes.
		/// </summary>
		private BuiltinMapLayer CrashLayer
		{
			get { return _CrashLayer; }
			set
			{
				if (_CrashLayer != value)
				{
					if (_CrashLayer != null)
					{
						_CrashLayer.SelectionChanged -= _CrashLayer_SelectionChanged;
					}
				}
				_CrashLayer = value;
				if (_CrashLayer != null)
				{
					_CrashLayer.SelectionChanged += _CrashLayer_SelectionChanged;
				}
			}
		}

		private DriverDetailsForm DriverDtlsForm
		{
			get
			{
				if (_DriverDtlsForm == null)
				{
					DriverDtlsForm = new DriverDetailsForm(_CrashDataManager, _ViewManager);
				}
				return _DriverDtlsForm;
			}
			set
			{
				if (_DriverDtlsForm != value)
				{
					if (_DriverDtlsForm != null)
					{
						_DriverDtlsForm.ShowEditFormRequested -= ShowEditFormRequested;
					}
					_DriverDtlsForm = value;
					if (_DriverDtlsForm != null)
					{
						_DriverDtlsForm.ShowEditFormRequested += ShowEditFormRequested;
					}
				}
			}
		}

		private RoadDetailsForm RoadDtlsForm
		{
			get
			{
				if (_RoadDtlsForm == null)
				{
					RoadDtlsForm = new RoadDetailsForm(_CrashDataManager, _ViewManager);
				}
				return _RoadDtlsForm;
			}
			set
			{
				if (_RoadDtlsForm != value)
				{
					if (_RoadDtlsForm != null)
					{
						_RoadDtlsForm.ShowEditFormRequested -= ShowEditFormRequested;
					}
					_RoadDtlsForm = value;
					if (_RoadDtlsForm != null)
					{
						_RoadDtlsForm.ShowEditFormRequested += ShowEditFormRequested;
					}
				}
			}
		}

		/// <summary>
		/// Built with the current crash layer and settings. No edit handler is wired here, so the
		/// setter only stores the value.
		/// </summary>
		private TravelerForm TravelerForm
		{
			get
			{
				if (_TravelerForm == null)
				{
					TravelerForm = new TravelerForm(_CrashDataManager, CrashLayer, _Settings);
				}
				return _TravelerForm;
			}
			set
			{
				if (_TravelerForm != value)
				{
					_TravelerForm = value;
				}
			}
		}

		/// <summary>
		/// Created only when read; that happens for the default layout and for a saved layout under
		/// the Renteno configuration.
		/// </summary>
		private UD10Form UD10Form
		{
			get
			{
				if (_UD10Form == null)
				{
					UD10Form = new UD10Form(_CrashDataManager, _Settings);
				}
				return _UD10Form;
			}
			set
			{
				if (_UD10Form != value)
				{
					_UD10Form = value;
				}
			}
		}

		private VehicleDetailsForm VehicleDtlsForm
		{
			get
			{
				if (_VehicleDtlsForm == null)
				{
					VehicleDtlsForm = new VehicleDetailsForm(_CrashDataManager, _ViewManager);
				}
				return _VehicleDtlsForm;
			}
			set
			{
				if (_VehicleDtlsForm != value)
				{
					if (_VehicleDtlsForm != null)
					{
						_VehicleDtlsForm.ShowEditFormRequested -= ShowEditFormRequested;
					}
					_VehicleDtlsForm = value;
					if (_VehicleDtlsForm != null)
					{
						_VehicleDtlsForm.ShowEditFormRequested += ShowEditFormRequested;
					}
				}
			}
		}
		/// <summary>
		/// Top of the subscription chain. Setting null clears CurrentView, which in turn clears
		/// CrashLayer; setting a manager adopts its CurrentView.
		/// </summary>
		private ViewManager ViewManager
		{
			get { return _ViewManager; }
			set
			{
				if (_ViewManager != value)
				{
					if (_ViewManager != null)
					{
						_ViewManager.CurrentViewChanged -= _ViewManager_CurrentViewChanged;
						_ViewManager.Disposed -= _ViewManager_Disposed;
						CurrentView = null;
					}
					_ViewManager = value;
					if (_ViewManager != null)
					{
						_ViewManager.CurrentViewChanged += _ViewManager_CurrentViewChanged;
						_ViewManager.Disposed += _ViewManager_Disposed;
						CurrentView = _ViewManager.CurrentView;
					}
				}
			}
		}

		#endregion Private Properties

		#region Public Events

		public event PointEventHandler AddNewPointEvent;

		/// <summary>
		/// Raises AddNewPointEvent with a PointEventArgs carrying the road number.
		/// </summary>
		private void OnAddNewPoint(int PRNo)
		{
			var args = new PointEventArgs(PRNo);
			if (args != null)
				AddNewPointEvent(args);
		}

		public event PointEventHandler EditPointEvent;

		/// <summary>
		/// Raises EditPointEvent with the crash ID wrapped in PointEventArgs.
		/// </summary>
		private void OnEditPoint(int crashID)
		{
			var args = new PointEventArgs(crashID);
			if (args != null)
				EditPointEvent(args);
		}

		internal event PrintCrashRequestedEventHandler PrintCrashRequested;

		/// <summary>
		/// Copies the delegate to a local before the null test, so the test and the call see the
		/// same subscriber list; with no subscribers nothing happens.
		/// </summary>
		private void OnPrintCrashRequested(int crashID, bool hasDriver2, bool hasDriver3)
		{
			PrintCrashRequestedEventHandler temp = PrintCrashRequested;
			if (temp != null)
				temp(this, new PrintCrashRequestedEventArgs(crashID, hasDriver2, hasDriver3));
		}

		#endregion Public Events

		#region Private Methods

		/// <summary>
		/// Runs when the manager's crash is changed from outside this form: it selects that crash's
		/// road in the PR grid and reloads the road's crash list, which reselects the crash if it
		/// is listed. SelectPRinGrid throws if the road is not in _PRs.
		/// </summary>
		private void _CrashDataManager_CrashSelectionChanged(object sender, EventArgs e)
		{
			if (HushHelper.IsKeyHushed(IGNORE_SELECTION_CHANGED)) return;

			SelectPRinGrid(_CrashDataManager.CurrentCrashData.PR);
			// Uses the PR bound to the selected row, which is the instance held in _PRs and used
			// as a key in _CrashesOnPRs.
			PR pr = (PR)_SelectedPRDataGridView.SelectedRows[0].DataBoundItem;
			GetSelectedCrashesOnPR(pr);
		}

		/// <summary>
		/// The selection event may arrive off the UI thread, so all grid work is marshalled through
		/// DoOnUIThread. The order matters: the lists are rebuilt, the grid is rebound and cleared,
		/// _CurrentPR is chosen from the map selection, and then that road (or the first one) is
		/// selected before GetSelectedPR fills the crash grid.
		/// </summary>
		private void _CrashLayer_SelectionChanged(object sender, EventArgs e)
		{
			try
			{
				this.DoOnUIThread(delegate
				{
					PopulatePRandCrashLists();
                    
					_SelectedPRDataGridView.DataSource = _PRs;
					_SelectedPRDataGridView.ClearSelection();
					UpdateSelectedGrid_OnMapLayerSelectionChanged(sender, e);
					// Still the previous _CurrentPR if
					// UpdateSelectedGrid_OnMapLayerSelectionChanged found no matching road; if
					// that road is gone, the first row is used instead.
					var pr = _CurrentPR;
					if (_PRs.Contains(pr))
					{
						SelectPRinGrid(pr);
					}
					else if (_PRs.Count > 0)
					{
						_SelectedPRDataGridView.Rows[0].Selected = true;
					}
					// With an empty road list no row is selected, so GetSelectedPR clears the
					// crash grid and the manager's current crash.
					GetSelectedPR();
				});
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

		private void _CurrentView_Disposed(object sender, EventArgs e)
		{
			try
			{
				// Clearing the property unhooks the disposed view and drops its crash layer
				// subscription.
				CurrentView = null;
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

		private void _EditLocationButton_Click(object sender, EventArgs e)
		{
		}

		private void CrashModuleDockParent_FormClosed(object sender, FormClosedEventArgs e)
		{
			this._ViewManager.RequestShowMapForms();
		}

		/// <summary>
		/// SaveAsXml writes to a file, so the layout goes through a temporary file whose text is
		/// stored in settings. The file is deleted in the finally block, where a failed delete is
		/// only traced.
		/// </summary>
		private void CrashModuleDockParent_FormClosing(object sender, FormClosingEventArgs e)
		{
			try
			{
				// Only the file name from GetTempFileName is reused. It is joined to
				// LocalAppDataPath by plain concatenation, so that path must already end with a
				// separator.
				var tempFile = CoreUtils.LocalAppDataPath + Path.GetFileName(Path.GetTempFileName());
				try
				{
					this._DockPanel.SaveAsXml(tempFile);
					var xml = File.ReadAllText(tempFile);
					_Settings.DockPanelStateXML = xml;
				}
				finally
				{
					try
					{
						File.Delete(tempFile);
					}
					catch (Exception ex)
					{
						System.Diagnostics.Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") trying to delete temp dockpanel state persistance file: " + tempFile + " : " + ex.ToHumanReadableString(), typeof(CrashModuleDockParent).Name);
					}
				}
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

		/// <summary>
		/// Builds the road and crash lists from the layer's current selection and binds the road
		/// grid. With module info, the crash and _CurrentPR come from it and that road is selected.
		/// Without module info, the first road is selected, but only when the crash grid already
		/// has rows. Any error is shown and the window is closed.
		/// </summary>
		private void CrashModuleDockParent_Load(object sender, EventArgs e)
		{
			try
			{
				_Loading = true;
				PopulatePRandCrashLists(); 
				_SelectedPRDataGridView.DataSource = _PRs;
				if (_ModuleInfo != null)
				{
					SetCurrentModuleInfo(_ModuleInfo);
					_SelectedPRDataGridView.ClearSelection();
					// SetCurrentModuleInfo skipped road selection because _Loading is set. If
					// _CurrentPR is not in _PRs, IndexOf returns -1 and Rows[-1] throws, which
					// closes the window.
					SelectPRinGrid(_CurrentPR);
				}
				else if (_SelectedCrashDataGridView.RowCount > 0)
				{
					this._SelectedPRDataGridView.Rows[0].Selected = true;
				}
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
				Close();
			}
		}

		/// <summary>
		/// Restores form state and the dock layout, which creates the panes. Only then does
		/// GetSelectedPR run, because it uses _TravelerForm. The manager subscription comes last so
		/// setup steps do not trigger it, and _Loading is cleared even on error.
		/// </summary>
		private void CrashModuleDockParent_Shown(object sender, EventArgs e)
		{
			try
			{
				_Settings.ModuleFormState.BindTo(this);
				_Settings.ModuleFormState.Apply();

				ApplySavedDockPanelState();
				GetSelectedPR();
				_CrashDataManager.CrashSelectionChanged += _CrashDataManager_CrashSelectionChanged;
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
			finally
			{
				this._Loading = false;
			}
		}

		/// <summary>
		/// A hit on the header or empty area (RowIndex -1), or on an already selected row, changes
		/// nothing. Because loading is driven from MouseDown, rows selected in code by
		/// SelectPRinGrid do not reload the crash list.
		/// </summary>
		private void _SelectedPRDataGridView_MouseDown(object sender, MouseEventArgs e)
		{
			try
			{
				var hti = _SelectedPRDataGridView.HitTest(e.X, e.Y);
				if (hti.RowIndex == -1)
					return;
                var row = _SelectedPRDataGridView.Rows[hti.RowIndex];
                if (row.Selected)
                    return;
                _SelectedPRDataGridView.ClearSelection();
                row.Selected = true;
                GetSelectedPR();
            }
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

		/// <summary>
		/// Does nothing until the grid has a selection. A click on an unselected row selects it and
		/// pushes it to the manager. Column 0 is the deselect image column: after confirmation, the
		/// crash is removed from the map layer by UID and from the traveler pane by ID. Any other
		/// column on an already selected row flashes the crash on the map.
		/// </summary>
		private void _SelectedCrashDataGridView_MouseDown(object sender, MouseEventArgs e)
		{
			try
			{
				if (_SelectedCrashDataGridView.SelectedRows.Count < 1)
					return;
				var hti = this._SelectedCrashDataGridView.HitTest(e.X, e.Y);
				if (hti.RowIndex == -1)
					return;

				// Records whether the row was already selected before this click, so the first
				// click only selects and a second click flashes.
				bool selected = false;
				if (_SelectedCrashDataGridView.Rows[hti.RowIndex].Selected)
				{
					selected = true;
				}
				if (!selected)
				{
					_SelectedCrashDataGridView.ClearSelection();
					_SelectedCrashDataGridView.Rows[hti.RowIndex].Selected = true;
					GetSelectedCrash();
				}

				if (hti.ColumnIndex == 0 && hti.RowIndex > -1)
				{
					// remove selected record from map selection
					if (MessageBox.Show(this, "Remove Crash from selection?", "Remove Selection",
							MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
					{
						this.CrashLayer.DeselectShape(_CrashDataManager.CurrentCrashData.UID);
						_TravelerForm.DeselectShape(_CrashDataManager.CurrentCrashData.ID);
					}
				}
				else if (selected)
				{
					//select crash on map
					CrashLayer.FlashShape(_CrashDataManager.CurrentCrashData.UID);
				}
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

		private void _SelectedCrashDataGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
			try
			{
				// The indexes follow the column order given to AddRange, where 5 is _colCtrlSec
				// and 7 is _colDrinking. Only bool values become "Yes" or "No"; other values keep
				// default formatting.
				if (e.ColumnIndex == 5 || e.ColumnIndex == 7)
				{
					if (e.Value is bool)
					{
						var isTrue = (bool)e.Value;
						e.Value = isTrue ? "Yes" : "No";
						e.FormattingApplied = true;
					}
				}
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

		/// <summary>
		/// Every pane's edit request ends here and only shows a notice; no edit form is opened.
		/// </summary>
		private void ShowEditFormRequested(object sender, ShowEditFormRequestedEventArgs e)
		{
			try
			{
				MessageBox.Show(this, "Edit Crash Data is currently unavailable.", "Edit Crash", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

		private void _LocationDtlsForm_EditPoint(object sender, EventArgs e)
		{
			try
			{
				// Forwards the manager's current crash ID to EditPointEvent subscribers.
				OnEditPoint(_CrashDataManager.CurrentCrashData.ID);
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

		private void _PrintButton_Click(object sender, EventArgs e)
		{
			// Counts motor and non-motor vehicles together. For example, NoOfVeh 2 and NoOfNMVeh 1
			// give 3, so both flags are true, while 1 and 0 give 1 and both flags are false.
			bool hasVeh2 = _CrashDataManager.CurrentCrashData.NoOfVeh + _CrashDataManager.CurrentCrashData.NoOfNMVeh > 1;
			bool hasVeh3 = _CrashDataManager.CurrentCrashData.NoOfVeh + _CrashDataManager.CurrentCrashData.NoOfNMVeh > 2;
			OnPrintCrashRequested(_CrashDataManager.CurrentCrashData.ID, hasVeh2, hasVeh3);
		}

		private void _AddReminderButton_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Without a manager there is no current crash, so no dialog opens.
				if (_CrashDataManager == null) return;
				using (var reminderAdd = new ReminderAddForm(ViewManager, _CrashDataManager.CurrentCrashData.ID))
				{
					reminderAdd.ShowDialog();
				}
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

		private void _ViewManager_CurrentViewChanged(object sender, EventArgs e)
		{
			try
			{
				// Re-resolving CurrentView also moves the crash layer subscription to the new
				// view.
				CurrentView = _ViewManager.CurrentView;
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

		private void _ViewManager_Disposed(object sender, EventArgs e)
		{
			try
			{
				// Clearing the property unhooks the manager and, through the chain, the view and
				// crash layer.
				ViewManager = null;
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

		/// <summary>
		/// Disposes every existing pane and nulls it through its setter, which unhooks the edit
		/// handlers. The lazy getters then build fresh panes: the traveler pane is docked left and
		/// the others open as documents.
		/// </summary>
		private void ApplyDefaultDockPanelState()
		{
			Trace.WriteLine("Applying default Dock Panel state", typeof(CrashModuleDockParent).Name);
			if (_DriverDtlsForm != null)
				_DriverDtlsForm.Dispose();
			DriverDtlsForm = null;

			if (_CrashDetailsForm != null)
				_CrashDetailsForm.Dispose();
			CrashDetailsForm = null;

			if (_RoadDtlsForm != null)
				_RoadDtlsForm.Dispose();
			RoadDtlsForm = null;

			if (_CrashInvolvementsForm != null)
				_CrashInvolvementsForm.Dispose();
			CrashInvolvementsForm = null;

			if (_TravelerForm != null)
				_TravelerForm.Dispose();
			TravelerForm = null;

			if (_VehicleDtlsForm != null)
				_VehicleDtlsForm.Dispose();
			VehicleDtlsForm = null;

			if (_UD10Form != null)
			{
				_UD10Form.Dispose();
			}
			UD10Form = null;

			TravelerForm.Show(_DockPanel, DockState.DockLeft);
			CrashDetailsForm.Show(_DockPanel, DockState.Document);
			CrashInvolvementsForm.Show(_DockPanel, DockState.Document);
			RoadDtlsForm.Show(_DockPanel, DockState.Document);
			DriverDtlsForm.Show(_DockPanel, DockState.Document);
			VehicleDtlsForm.Show(_DockPanel, DockState.Document);
			// The UD10 pane exists only in the Renteno configuration, matching the deserializer
			// and the required-pane list.
			if (CoreDBUtils.CurrentFWVersionInfo.IsRenteno)
			{
				UD10Form.Show(_DockPanel, DockState.Document);
			}
			// Called after all document panes are added, so the crash details pane ends up as the
			// active document.
			CrashDetailsForm.Show();
		}
		 
		/// <summary>
		/// An empty saved layout goes straight to the default. Otherwise the XML is replayed
		/// through LoadFromXml, and the deserializer records which pane types it returned. If any
		/// required pane type is missing, or loading throws, the saved XML is cleared and the
		/// default layout is applied.
		/// </summary>
		private void ApplySavedDockPanelState()
		{
			var savedDockPanelState = _Settings.DockPanelStateXML;
			if (string.IsNullOrEmpty(savedDockPanelState))
			{
				ApplyDefaultDockPanelState();
				return;
			}

			// Filled by the deserializer below and compared against requiredForms once loading
			// finishes.
			var loadedFormTypes = new List<Type>();
			// Maps each persisted pane name to its lazily created form and records which types
			// came back. Unknown names, and the UD10 pane outside Renteno, return null, which
			// makes LoadFromXml throw; the catch below then falls back to the default layout.
			DeserializeDockContent deserializeDockContent = delegate(string persistString)
			{
				if (persistString == typeof(CrashDetailsForm).ToString())
				{
					loadedFormTypes.Add(typeof(CrashDetailsForm));
					return CrashDetailsForm;
				}
				if (persistString == typeof(RoadDetailsForm).ToString())
				{
					loadedFormTypes.Add(typeof(RoadDetailsForm));
					return RoadDtlsForm;
				}
				if (persistString == typeof(DriverDetailsForm).ToString())
				{
					loadedFormTypes.Add(typeof(DriverDetailsForm));
					return DriverDtlsForm;
				}
				if (persistString == typeof(VehicleDetailsForm).ToString())
				{
					loadedFormTypes.Add(typeof(VehicleDetailsForm));
					return VehicleDtlsForm;
				}
				if (persistString == typeof(TravelerForm).ToString())
				{
					loadedFormTypes.Add(typeof(TravelerForm));
					return TravelerForm;
				}
				if (persistString == typeof(CrashInvolvementsForm).ToString())
				{
					loadedFormTypes.Add(typeof(CrashInvolvementsForm));
					return CrashInvolvementsForm;
				}
				if (persistString == typeof(UD10Form).ToString() && CoreDBUtils.CurrentFWVersionInfo.IsRenteno)
				{
					loadedFormTypes.Add(typeof(UD10Form));
					return UD10Form;
				}
				return null;
			};

			try
			{
				Trace.WriteLine("Applying saved dock panel state.", typeof(CrashModuleDockParent).Name);
				// ReSharper disable once AssignNullToNotNullAttribute
				if (!String.IsNullOrEmpty(savedDockPanelState))
				{
					//MSDN: If stream has incorrect data format, exceptions of TargetInvocationException or 
					//		FormatException will be raised. Whereas if the deserialization for persistString is not returned(null) 
					//		correctly from DeserializeContent, this exception will be raised. 
					//		You may need to use a try-catch statement to solve issues
					using (var ms = new MemoryStream())
					{
						// The text is written as UTF-16 into memory and the stream is rewound, so
						// LoadFromXml reads it from the start.
						using (StreamWriter sw = new StreamWriter(ms, System.Text.Encoding.Unicode))
						{
							sw.Write(savedDockPanelState);
							sw.Flush();
							ms.Seek(0, SeekOrigin.Begin);
							this._DockPanel.LoadFromXml(ms, deserializeDockContent);
						}
					}
				}


				var requiredForms = new List<Type> { typeof(CrashDetailsForm), typeof(RoadDetailsForm),
					typeof(DriverDetailsForm), typeof(VehicleDetailsForm), typeof(TravelerForm), typeof(CrashInvolvementsForm) };
				// The UD10 pane is required only under Renteno, mirroring the deserializer and the
				// default layout.
				if (CoreDBUtils.CurrentFWVersionInfo.IsRenteno)
					requiredForms.Add(typeof(UD10Form));

				foreach (Type formType in requiredForms)
				{
					// Stops at the first missing pane type, so the default layout is applied at
					// most once.
					if (loadedFormTypes.Contains(formType)) continue;
					Trace.WriteLine("Reverting DockPanelState to default", typeof(CrashModuleDockParent).Name);
					// Clearing the saved XML makes the next restore start from the default until
					// FormClosing saves a new layout.
					_Settings.DockPanelStateXML = string.Empty;
					ApplyDefaultDockPanelState();
					break;
				}
			}
			catch (Exception ex)
			{
				Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") Loading Saved DockPanelState: " +
								ex.ToHumanReadableString(), typeof(CrashModuleDockParent).Name);
				_Settings.DockPanelStateXML = string.Empty;
				ApplyDefaultDockPanelState();
			}
		}

		/// <summary>
		/// Does nothing without a selected row. Otherwise it makes the selected crash the manager's
		/// current crash, creating the manager if none exists. The assignment is hushed so the
		/// manager's change event does not come back into the grids.
		/// </summary>
		private void GetSelectedCrash()
		{
			if (_SelectedCrashDataGridView.SelectedRows.Count < 1)
			{
				return;
			}

			var selCrash = (Crash.OM.Crash)(_SelectedCrashDataGridView.SelectedRows[0].DataBoundItem);
			if (_CrashDataManager == null)
			{
				_CrashDataManager = new CrashDataManager(selCrash);
			}
			else
			{
				using (new HushHelper(IGNORE_SELECTION_CHANGED))
				{
					_CrashDataManager.CurrentCrashData = selCrash;
				}
			}
		}


		/// <summary>
		/// With no road selected, it clears the label, the crash grid and the manager's current
		/// crash; that branch expects _CrashDataManager to exist. Otherwise it sends the road to
		/// the traveler pane's map, retitles the label and fills the crash grid.
		/// </summary>
		private void GetSelectedPR()
		{
			if (_SelectedPRDataGridView.SelectedRows.Count < 1)
			{
				_SelectedCrashLabel.Text = "No selected crashes";
				_SelectedCrashDataGridView.DataSource = null;
				using (new HushHelper(IGNORE_SELECTION_CHANGED))
				{
					_CrashDataManager.CurrentCrashData = null;
				}
				return;
			}
			var prRow = (PR)_SelectedPRDataGridView.SelectedRows[0].DataBoundItem;
			var prDt = new PRDetails(prRow.PRNo, prRow.Name);
			_TravelerForm.PopulateMap(prDt);
			_SelectedCrashLabel.Text = "Selected Crashes on " + prRow.Name;
			GetSelectedCrashesOnPR(prRow);
		}

		/// <summary>
		/// Remembers the manager's current crash before rebinding. If the road has a crash list,
		/// the grid shows it and reselects that crash when the list contains it, scrolling it into
		/// view; otherwise the first row is selected. A road missing from the dictionary leaves the
		/// grid and _CurrentPR untouched.
		/// </summary>
		private void GetSelectedCrashesOnPR(PR pr)
		{
			Crash.OM.Crash crash = null;
			if (_CrashDataManager != null && _CrashDataManager.CurrentCrashData != null)
			{
				crash = _CrashDataManager.CurrentCrashData;
			}
			if (_CrashesOnPRs.ContainsKey(pr))
			{
				_CurrentPR = pr;
				_SelectedCrashDataGridView.DataSource = _CrashesOnPRs[pr];
				_SelectedCrashDataGridView.ClearSelection();
				// Contains and IndexOf use Crash equality, because the list holds the instances
				// built by PopulatePRandCrashLists and not the manager's own object.
				if (crash != null && _CrashesOnPRs[pr].Contains(crash))
				{
					var index = _CrashesOnPRs[pr].IndexOf(crash);
					_SelectedCrashDataGridView.Rows[index].Selected = true;
					//ensure the selected row is scrolled to when the grid is updated
					if (!_SelectedCrashDataGridView.Rows[index].Displayed)
					{
						_SelectedCrashDataGridView.FirstDisplayedScrollingRowIndex =
							   _SelectedCrashDataGridView.Rows[index].Index;
					}
				}
				else if (_CrashesOnPRs[pr].Count > 0)
				{
					_SelectedCrashDataGridView.Rows[0].Selected = true;
				}
				// With an empty list no row is selected and GetSelectedCrash returns early, so the
				// manager keeps its previous crash.
				GetSelectedCrash();
			}
		}

		/// <summary>
		/// Uses one connection and transaction, so the session temp table #foo created here is
		/// visible to the stored procedure. It fills #foo with the layer's selected UIDs and reads
		/// back one row per crash with its road. A road is added the first time its PRNo appears,
		/// and each crash goes into the list last created.
		/// </summary>
		private void PopulatePRandCrashLists()
		{
			using (SqlConnection conn = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
			{
				conn.Open();
				using (SqlTransaction tran = conn.BeginTransaction())
				{
					//Need to create an ID table to pass in selected crashes
					string idTableSQL = "IF (SELECT OBJECT_ID('tempdb..#foo')) is not null DROP TABLE #foo; " +
							 "Create TABLE #foo (UID int NOT NULL PRIMARY KEY)"; //creates the temprorary table
					// Drops any leftover #foo in this session before creating it, so the create
					// cannot fail on an existing table.
					DAL.Inline.ExecuteNonQuery(tran, idTableSQL);

					//Need to populate id table with the selected crash UIDs
					SqlBulkCopy bcp = new SqlBulkCopy(conn, SqlBulkCopyOptions.Default, tran);
					bcp.DestinationTableName = "#foo";
					using (DataTable dt = new DataTable())
					{
						// With no ColumnMappings, SqlBulkCopy maps by position, so this single
						// column fills the UID column of #foo.
						dt.Columns.Add(new DataColumn("Uid", typeof(int)));
						foreach (int uid in _CrashLayer.SelectedUIDs)
						{
							DataRow row = dt.NewRow();
							row["Uid"] = uid;
							dt.Rows.Add(row);
						}
						bcp.WriteToServer(dt);
					}

					//Need to call the CRASH_ListSelectedCrashes stored procedure and return the results
					_PRs = new BindingList<PR>();
					_CrashesOnPRs = new Dictionary<PR, BindingList<Crash.OM.Crash>>();
					PR pr = null;
					BindingList<Crash.OM.Crash> crashDR = null;
					using (DataTable results = DAL.Procs.GetDataTable(tran, "dbo.CRASH_ListSelectedCrashes"))
					{
						foreach (DataRow dr in results.Rows)
						{
							int prNo = (int)dr["PRNo"];
							string prName = dr["FullName"].ToSafeString();
							int id = (int)dr["ID"];
							//create the PR bindinglist for this row
							if (!_PRs.Contains((PR)prNo))
							{
								pr = new PR(prNo, prName);
								this._PRs.Add(pr);
							}
							if (!_CrashesOnPRs.ContainsKey(pr))
							{
								crashDR = new BindingList<Crash.OM.Crash>();
								_CrashesOnPRs.Add(pr, crashDR);
							}
							Crash.OM.Crash crash = new Crash.OM.Crash(id);
							// The first crash read becomes the manager's starting crash when no
							// manager exists yet.
							if (_CrashDataManager == null)
							{
								_CrashDataManager = new CrashDataManager(crash);
							}
							crashDR.Add(crash);
						}
					}
				}
				conn.Close();
			}
		}

		/// <summary>
		/// Points the module at a crash and road from outside. A FeatureID of 0 keeps the current
		/// crash. The road is selected and its crash list filled only when PRNo is positive and
		/// Load is not running, and the road must be present in _PRs.
		/// </summary>
		public void SetCurrentModuleInfo(ModuleInfo info)
		{
			SetSelectedCrash(info.FeatureID);
			if (info.PRNo > 0 && !_Loading)
			{
				var pr = (PR)info.PRNo;
				SelectPRinGrid(pr);
				//The above call selects the PR in the grid, the below call fills the crash list for it
				GetSelectedPR();
			}
		}

		private void SetSelectedCrash(int crashID)
		{
			// A zero ID means no crash was given, so the manager keeps its current crash.
			if (crashID == 0) return;
			var crash = new Crash.OM.Crash(crashID);
			SetSelectedCrash(crash);
		}

		/// <summary>
		/// Hushes the manager update like GetSelectedCrash does. It then takes _CurrentPR from the
		/// crash, which is the road Load selects afterwards.
		/// </summary>
		private void SetSelectedCrash(Crash.OM.Crash crash)
		{
			if (_CrashDataManager == null)
			{
				_CrashDataManager = new CrashDataManager(crash);
			}
			else
			{
				using (new HushHelper(IGNORE_SELECTION_CHANGED))
				{
					_CrashDataManager.CurrentCrashData = crash;
				}
			}

			this._CurrentPR = _CrashDataManager.CurrentCrashData.PR;
		}
		 
		/// <summary>
		/// Finds the row through _PRs because the grid is bound to that list, so the indexes match.
		/// A road not in the list gives -1, and indexing Rows with -1 throws.
		/// </summary>
		private void SelectPRinGrid(PR pr)
		{
		   var index = _PRs.IndexOf(pr);
			this._SelectedPRDataGridView.Rows[index].Selected = true;
			//ensure the selected row is scrolled to when the grid is updated
			if (!this._SelectedPRDataGridView.Rows[index].Displayed)
			{
				this._SelectedPRDataGridView.FirstDisplayedScrollingRowIndex =
					this._SelectedPRDataGridView.Rows[index].Index;
			}
		}

		#endregion Private Methods

		#region Public Methods

		#endregion Public Methods

		#region IModuleDockParent Implementation

		public RoadsoftModuleType Module
		{
			get { return RoadsoftModuleType.Crash; }
		}

		/// <summary>
		/// Explicit implementation that exposes the form's own DockState to the host through the
		/// interface.
		/// </summary>
		DockState IModuleDockParent.DockState
		{
			get { return this.DockState; }

		}

		/// <summary>
		/// Forwards subscriptions on the interface event to the form's own DockStateChanged.
		/// </summary>
		event EventHandler IModuleDockParent.DockStateChanged
		{
			add { this.DockStateChanged += value; }
			remove { this.DockStateChanged -= value; }
		}

		/// <summary>
		/// Only Float and Document update the setting: Float stores true and Document stores false.
		/// Docked-side or hidden states leave the last value in place.
		/// </summary>
		private void CrashModuleDockParent_DockStateChanged(object sender, EventArgs e)
		{
			IModuleDockParent moduleDockParent = (IModuleDockParent)sender;
			if (moduleDockParent.DockState != DockState.Float && moduleDockParent.DockState != DockState.Document) return;
			_Settings.FormStateIsFloating = moduleDockParent.DockState == DockState.Float;
		}

		/// <summary>
		/// Sets _CurrentPR to the road of the last UID in the layer's selection, looked up through
		/// the crash table by ID. It does nothing when there are no roads or no selected UIDs, and
		/// it leaves _CurrentPR unchanged when the road is not in _PRs.
		/// </summary>
		public void UpdateSelectedGrid_OnMapLayerSelectionChanged(object sender, EventArgs e)
		{
			if (_PRs.Count == 0)
				return;
			var selRecords = _CrashLayer.SelectedUIDs.ToList();
			if (selRecords.Count > 0)
			{
				// Generate sql.
				string sql =
					string.Format(@"SELECT PRNo
                            FROM dbo.Crash
                            WHERE ID = {0}", _CrashLayer.GetIDForUID(selRecords.Last()));


				DataTable dtPR = DAL.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, sql);
				if (dtPR.Rows.Count > 0)
				{
					foreach (var pr in _PRs)
					{
						if (pr.PRNo == (int)dtPR.Rows[0][0])
						{
							this._CurrentPR = pr;
							break;
						}
					}
				}
			}
		}
	
		#endregion IModuleDockParent Implementation

		#region IDisposable Implementation (CrashModuleDockParent is derived from DockContent which is derived from Form but Form is IDisposable)

		/// <summary>
		/// Unhooks the manager, clears the view manager chain, then disposes each pane and nulls it
		/// through its setter. Every step has its own try block, so one failure is traced without
		/// stopping the rest.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null) components.Dispose();
				try
				{
					if (_CrashDataManager != null)
					{
						_CrashDataManager.CrashSelectionChanged -= _CrashDataManager_CrashSelectionChanged;
					}
				}
				catch (Exception ex)
				{
					Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") Unhooking CrashDataManager.CrashSelectionChanged: " + ex, typeof(CrashModuleDockParent).Name);
				}
				try
				{
					ViewManager = null;
				}
				catch (Exception ex)
				{
					Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") setting ViewManager to null: " + ex.ToHumanReadableString(), typeof(CrashModuleDockParent).Name);
				}
				try
				{
					if (_DriverDtlsForm != null)
						_DriverDtlsForm.Dispose();
					DriverDtlsForm = null;
				}
				catch (Exception ex)
				{
					Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") trying to close/dispose the DriverDetailsForm: " + ex.ToHumanReadableString(), typeof(CrashModuleDockParent).Name);
				}
				try
				{
					if (_CrashDetailsForm != null)
						_CrashDetailsForm.Dispose();
					CrashDetailsForm = null;
				}
				catch (Exception ex)
				{
					Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") trying to close/dispose the _CrashDetailsForm: " + ex.ToHumanReadableString(), typeof(CrashModuleDockParent).Name);
				}
				try
				{
					if (_RoadDtlsForm != null)
						_RoadDtlsForm.Dispose();
					RoadDtlsForm = null;
				}
				catch (Exception ex)
				{
					Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") trying to close/dispose the RoadDetailsForm: " + ex.ToHumanReadableString(), typeof(CrashModuleDockParent).Name);
				}
				try
				{
					if (_TravelerForm != null)
						_TravelerForm.Dispose();
					TravelerForm = null;
				}
				catch (Exception ex)
				{
					Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") trying to close/dispose the TravelerForm: " + ex.ToHumanReadableString(), typeof(CrashModuleDockParent).Name);
				}
				try
				{
					if (_VehicleDtlsForm != null)
						_VehicleDtlsForm.Dispose();
					VehicleDtlsForm = null;
				}
				catch (Exception ex)
				{
					Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") trying to close/dispose the VehicleDetailsForm: " + ex.ToHumanReadableString(), typeof(CrashModuleDockParent).Name);
				}
				try
				{
					if (_CrashInvolvementsForm != null)
						_CrashInvolvementsForm.Dispose();
					CrashInvolvementsForm = null;
				}
				catch (Exception ex)
				{
					Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") trying to close/dispose the _CrashInvolvementsForm: " + ex.ToHumanReadableString(), typeof(CrashModuleDockParent).Name);
				}
				try
				{
					if (_UD10Form != null)
					{
						_UD10Form.Dispose();
					}
					UD10Form = null;
				}
				catch (Exception ex)
				{
					Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") trying to close/dispose the _UD10Form: " + ex.ToHumanReadableString(), typeof(CrashModuleDockParent).Name);
				}
			}
			base.Dispose(disposing);
		}

		private TableLayoutPanel _CrashTableLayoutPanel;
		private System.ComponentModel.IContainer components;
		private Label _SelectedCrashLabel;
		private Label _SelectedPRsLabel;
		private DataGridView _SelectedPRDataGridView;
		private DataGridView _SelectedCrashDataGridView;
		private DockPanel _DockPanel;
		private Button _PrintButton;
		private Button _AddReminderButton;
		private DataGridViewTextBoxColumn PRNo;
		private DataGridViewTextBoxColumn RoadName;
		/// <summary>
		/// Column 0 of the crash grid. Its check image is set in the constructor, and a click on it
		/// offers to remove that crash from the map selection.
		/// </summary>
		private DataGridViewImageColumn _colDeselect;
		private DataGridViewTextBoxColumn _colMilepoint;
		private DataGridViewTextBoxColumn _colCrashDate;
		private DataGridViewTextBoxColumn _colCrashType;
		private DataGridViewTextBoxColumn _colCrashSever;
		private DataGridViewTextBoxColumn _colCtrlSec;
		private DataGridViewTextBoxColumn _colCtrlMP;
		private DataGridViewTextBoxColumn _colDrinking;
		private DataGridViewTextBoxColumn _colWeekday;
		private DataGridViewTextBoxColumn _colID;
		private DataGridViewTextBoxColumn _colUID;
		private Button _EditLocationButton;

		#endregion IDisposable Implementation

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle5 = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle6 = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle7 = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle8 = new DataGridViewCellStyle();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CrashModuleDockParent));
			this._CrashTableLayoutPanel = new TableLayoutPanel();
			this._DockPanel = new DockPanel();
			this._SelectedCrashLabel = new Label();
			this._SelectedPRsLabel = new Label();
			this._SelectedPRDataGridView = new DataGridView();
			this.PRNo = new DataGridViewTextBoxColumn();
			this.RoadName = new DataGridViewTextBoxColumn();
			this._SelectedCrashDataGridView = new DataGridView();
			this._colDeselect = new DataGridViewImageColumn();
			this._colMilepoint = new DataGridViewTextBoxColumn();
			this._colCrashDate = new DataGridViewTextBoxColumn();
			this._colCrashType = new DataGridViewTextBoxColumn();
			this._colCrashSever = new DataGridViewTextBoxColumn();
			this._colCtrlSec = new DataGridViewTextBoxColumn();
			this._colCtrlMP = new DataGridViewTextBoxColumn();
			this._colDrinking = new DataGridViewTextBoxColumn();
			this._colWeekday = new DataGridViewTextBoxColumn();
			this._colID = new DataGridViewTextBoxColumn();
			this._colUID = new DataGridViewTextBoxColumn();
			this._PrintButton = new Button();
			this._AddReminderButton = new Button();
			this._EditLocationButton = new Button();
			this._CrashTableLayoutPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._SelectedPRDataGridView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._SelectedCrashDataGridView)).BeginInit();
			this.SuspendLayout();
			// 
			// _CrashTableLayoutPanel
			// 
			this._CrashTableLayoutPanel.ColumnCount = 3;
			this._CrashTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Percent, 35F));
			this._CrashTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Percent, 65F));
			this._CrashTableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
			this._CrashTableLayoutPanel.Controls.Add(this._DockPanel, 0, 2);
			this._CrashTableLayoutPanel.Controls.Add(this._SelectedCrashLabel, 1, 0);
			this._CrashTableLayoutPanel.Controls.Add(this._SelectedPRsLabel, 0, 0);
			this._CrashTableLayoutPanel.Controls.Add(this._SelectedPRDataGridView, 0, 1);
			this._CrashTableLayoutPanel.Controls.Add(this._SelectedCrashDataGridView, 1, 1);
			this._CrashTableLayoutPanel.Controls.Add(this._PrintButton, 2, 3);
			this._CrashTableLayoutPanel.Controls.Add(this._AddReminderButton, 1, 3);
			this._CrashTableLayoutPanel.Controls.Add(this._EditLocationButton, 0, 3);
			this._CrashTableLayoutPanel.Dock = DockStyle.Fill;
			this._CrashTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
			this._CrashTableLayoutPanel.Margin = new Padding(3, 4, 3, 4);
			this._CrashTableLayoutPanel.Name = "_CrashTableLayoutPanel";
			this._CrashTableLayoutPanel.RowCount = 4;
			this._CrashTableLayoutPanel.RowStyles.Add(new RowStyle());
			this._CrashTableLayoutPanel.RowStyles.Add(new RowStyle());
			this._CrashTableLayoutPanel.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._CrashTableLayoutPanel.RowStyles.Add(new RowStyle());
			this._CrashTableLayoutPanel.Size = new System.Drawing.Size(1057, 833);
			this._CrashTableLayoutPanel.TabIndex = 28;
			// 
			// _DockPanel
			// 
			this._CrashTableLayoutPanel.SetColumnSpan(this._DockPanel, 3);
			this._DockPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this._DockPanel.DockBackColor = System.Drawing.SystemColors.Control;
			this._DockPanel.DockLeftPortion = 0.3D;
			this._DockPanel.DockRightPortion = 0.3D;
			this._DockPanel.DocumentStyle = WeifenLuo.WinFormsUI.Docking.DocumentStyle.DockingSdi;
			this._DockPanel.Location = new System.Drawing.Point(3, 221);
			this._DockPanel.Margin = new Padding(3, 4, 3, 4);
			this._DockPanel.Name = "_DockPanel";
			this._DockPanel.Size = new System.Drawing.Size(1051, 565);
			this._DockPanel.TabIndex = 29;
			// 
			// _SelectedCrashLabel
			// 
			this._SelectedCrashLabel.Anchor = AnchorStyles.Left;
			this._SelectedCrashLabel.AutoSize = true;
			this._SelectedCrashLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._SelectedCrashLabel.Location = new System.Drawing.Point(349, 0);
			this._SelectedCrashLabel.Margin = new Padding(0);
			this._SelectedCrashLabel.Name = "_SelectedCrashLabel";
			this._SelectedCrashLabel.Size = new System.Drawing.Size(145, 13);
			this._SelectedCrashLabel.TabIndex = 33;
			this._SelectedCrashLabel.Text = "Selected Crashes on PR";
			this._SelectedCrashLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// _SelectedPRsLabel
			// 
			this._SelectedPRsLabel.Anchor = AnchorStyles.Left;
			this._SelectedPRsLabel.AutoSize = true;
			this._SelectedPRsLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._SelectedPRsLabel.Location = new System.Drawing.Point(0, 0);
			this._SelectedPRsLabel.Margin = new Padding(0);
			this._SelectedPRsLabel.Name = "_SelectedPRsLabel";
			this._SelectedPRsLabel.Size = new System.Drawing.Size(173, 13);
			this._SelectedPRsLabel.TabIndex = 32;
			this._SelectedPRsLabel.Text = "Roads with Selected Crashes";
			this._SelectedPRsLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// _SelectedPRDataGridView
			// 
			this._SelectedPRDataGridView.AllowUserToAddRows = false;
			this._SelectedPRDataGridView.AllowUserToDeleteRows = false;
			this._SelectedPRDataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this._SelectedPRDataGridView.Columns.AddRange(new DataGridViewColumn[] {
            this.PRNo,
            this.RoadName});
			this._SelectedPRDataGridView.Dock = DockStyle.Fill;
			this._SelectedPRDataGridView.Location = new System.Drawing.Point(3, 17);
			this._SelectedPRDataGridView.Margin = new Padding(3, 4, 3, 4);
			this._SelectedPRDataGridView.MultiSelect = false;
			this._SelectedPRDataGridView.Name = "_SelectedPRDataGridView";
			this._SelectedPRDataGridView.ReadOnly = true;
			this._SelectedPRDataGridView.RowHeadersVisible = false;
			this._SelectedPRDataGridView.RowHeadersWidth = 35;
			this._SelectedPRDataGridView.ScrollBars = ScrollBars.Vertical;
			this._SelectedPRDataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			this._SelectedPRDataGridView.ShowEditingIcon = false;
			this._SelectedPRDataGridView.Size = new System.Drawing.Size(343, 196);
			this._SelectedPRDataGridView.TabIndex = 30;
			this._SelectedPRDataGridView.MouseDown += new MouseEventHandler(this._SelectedPRDataGridView_MouseDown);
			// 
			// PRNo
			// 
			this.PRNo.DataPropertyName = "PRNo";
			this.PRNo.HeaderText = "PRNo";
			this.PRNo.Name = "PRNo";
			this.PRNo.ReadOnly = true;
			this.PRNo.Width = 65;
			// 
			// RoadName
			// 
			this.RoadName.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			this.RoadName.DataPropertyName = "Name";
			this.RoadName.HeaderText = "Road Name";
			this.RoadName.Name = "RoadName";
			this.RoadName.ReadOnly = true;
			// 
			// _SelectedCrashDataGridView
			// 
			this._SelectedCrashDataGridView.AllowUserToAddRows = false;
			this._SelectedCrashDataGridView.AllowUserToDeleteRows = false;
			this._SelectedCrashDataGridView.AllowUserToResizeRows = false;
			this._SelectedCrashDataGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.DisplayedCells;
			dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.BottomLeft;
			dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle1.Font = new System.Drawing.Font("Segoe UI", 10F);
			dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle1.WrapMode = DataGridViewTriState.False;
			this._SelectedCrashDataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
			this._SelectedCrashDataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this._SelectedCrashDataGridView.Columns.AddRange(new DataGridViewColumn[] {
            this._colDeselect,
            this._colMilepoint,
            this._colCrashDate,
            this._colCrashType,
            this._colCrashSever,
            this._colCtrlSec,
            this._colCtrlMP,
            this._colDrinking,
            this._colWeekday,
            this._colID,
            this._colUID});
			this._CrashTableLayoutPanel.SetColumnSpan(this._SelectedCrashDataGridView, 2);
			this._SelectedCrashDataGridView.Dock = DockStyle.Fill;
			this._SelectedCrashDataGridView.Location = new System.Drawing.Point(352, 17);
			this._SelectedCrashDataGridView.Margin = new Padding(3, 4, 3, 4);
			this._SelectedCrashDataGridView.MultiSelect = false;
			this._SelectedCrashDataGridView.Name = "_SelectedCrashDataGridView";
			this._SelectedCrashDataGridView.ReadOnly = true;
			this._SelectedCrashDataGridView.RowHeadersWidth = 21;
			this._SelectedCrashDataGridView.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
			this._SelectedCrashDataGridView.RowTemplate.Height = 21;
			this._SelectedCrashDataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			this._SelectedCrashDataGridView.Size = new System.Drawing.Size(702, 196);
			this._SelectedCrashDataGridView.TabIndex = 26;
			this._SelectedCrashDataGridView.CellFormatting += new DataGridViewCellFormattingEventHandler(this._SelectedCrashDataGridView_CellFormatting);
			this._SelectedCrashDataGridView.MouseDown += new MouseEventHandler(this._SelectedCrashDataGridView_MouseDown);
			// 
			// _colDeselect
			// 
			this._colDeselect.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
			this._colDeselect.HeaderText = "";
			this._colDeselect.Name = "_colDeselect";
			this._colDeselect.ReadOnly = true;
			this._colDeselect.Resizable = DataGridViewTriState.False;
			this._colDeselect.SortMode = DataGridViewColumnSortMode.Automatic;
			this._colDeselect.Width = 19;
			// 
			// _colMilepoint
			// 
			this._colMilepoint.DataPropertyName = "Milepoint";
			dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
			this._colMilepoint.DefaultCellStyle = dataGridViewCellStyle2;
			this._colMilepoint.FillWeight = 95F;
			this._colMilepoint.HeaderText = "Milepoint";
			this._colMilepoint.Name = "_colMilepoint";
			this._colMilepoint.ReadOnly = true;
			this._colMilepoint.Width = 92;
			// 
			// _colCrashDate
			// 
			this._colCrashDate.DataPropertyName = "CrashDate";
			dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleCenter;
			this._colCrashDate.DefaultCellStyle = dataGridViewCellStyle3;
			this._colCrashDate.HeaderText = "Crash Date";
			this._colCrashDate.Name = "_colCrashDate";
			this._colCrashDate.ReadOnly = true;
			this._colCrashDate.Resizable = DataGridViewTriState.True;
			this._colCrashDate.SortMode = DataGridViewColumnSortMode.NotSortable;
			this._colCrashDate.Width = 83;
			// 
			// _colCrashType
			// 
			this._colCrashType.DataPropertyName = "CrashType";
			this._colCrashType.HeaderText = "Crash Type";
			this._colCrashType.Name = "_colCrashType";
			this._colCrashType.ReadOnly = true;
			this._colCrashType.Width = 101;
			// 
			// _colCrashSever
			// 
			this._colCrashSever.DataPropertyName = "CrashSever";
			this._colCrashSever.HeaderText = "Severity";
			this._colCrashSever.Name = "_colCrashSever";
			this._colCrashSever.ReadOnly = true;
			this._colCrashSever.Width = 82;
			// 
			// _colCtrlSec
			// 
			this._colCtrlSec.DataPropertyName = "CtrlSec";
			dataGridViewCellStyle4.Alignment = DataGridViewContentAlignment.MiddleLeft;
			this._colCtrlSec.DefaultCellStyle = dataGridViewCellStyle4;
			this._colCtrlSec.HeaderText = "Control Section";
			this._colCtrlSec.Name = "_colCtrlSec";
			this._colCtrlSec.ReadOnly = true;
			this._colCtrlSec.Width = 128;
			// 
			// _colCtrlMP
			// 
			this._colCtrlMP.DataPropertyName = "CtrlMP";
			dataGridViewCellStyle5.Alignment = DataGridViewContentAlignment.MiddleLeft;
			this._colCtrlMP.DefaultCellStyle = dataGridViewCellStyle5;
			this._colCtrlMP.FillWeight = 95F;
			this._colCtrlMP.HeaderText = "CS MP";
			this._colCtrlMP.Name = "_colCtrlMP";
			this._colCtrlMP.ReadOnly = true;
			this._colCtrlMP.Width = 75;
			// 
			// _colDrinking
			// 
			this._colDrinking.DataPropertyName = "Drinking";
			dataGridViewCellStyle6.NullValue = null;
			this._colDrinking.DefaultCellStyle = dataGridViewCellStyle6;
			this._colDrinking.HeaderText = "Drinking";
			this._colDrinking.Name = "_colDrinking";
			this._colDrinking.ReadOnly = true;
			this._colDrinking.Width = 86;
			// 
			// _colWeekday
			// 
			this._colWeekday.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			this._colWeekday.DataPropertyName = "Weekday";
			this._colWeekday.HeaderText = "Weekday";
			this._colWeekday.Name = "_colWeekday";
			this._colWeekday.ReadOnly = true;
			// 
			// _colID
			// 
			this._colID.DataPropertyName = "ID";
			dataGridViewCellStyle7.ForeColor = System.Drawing.Color.Red;
			this._colID.DefaultCellStyle = dataGridViewCellStyle7;
			this._colID.HeaderText = "ID";
			this._colID.Name = "_colID";
			this._colID.ReadOnly = true;
			this._colID.Visible = false;
			this._colID.Width = 43;
			// 
			// _colUID
			// 
			this._colUID.DataPropertyName = "UID";
			dataGridViewCellStyle8.ForeColor = System.Drawing.Color.Red;
			this._colUID.DefaultCellStyle = dataGridViewCellStyle8;
			this._colUID.HeaderText = "UID";
			this._colUID.Name = "_colUID";
			this._colUID.ReadOnly = true;
			this._colUID.Visible = false;
			this._colUID.Width = 51;
			// 
			// _PrintButton
			// 
			this._PrintButton.Anchor = AnchorStyles.Right;
			this._PrintButton.AutoSize = true;
			this._PrintButton.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this._PrintButton.Location = new System.Drawing.Point(1002, 794);
			this._PrintButton.Margin = new Padding(3, 4, 3, 4);
			this._PrintButton.Name = "_PrintButton";
			this._PrintButton.Padding = new Padding(2, 3, 2, 3);
			this._PrintButton.Size = new System.Drawing.Size(52, 35);
			this._PrintButton.TabIndex = 34;
			this._PrintButton.Text = "Print";
			this._PrintButton.TextImageRelation = TextImageRelation.ImageBeforeText;
			this._PrintButton.UseVisualStyleBackColor = true;
			this._PrintButton.Click += new EventHandler(this._PrintButton_Click);
			// 
			// _AddReminderButton
			// 
			this._AddReminderButton.Anchor = AnchorStyles.Right;
			this._AddReminderButton.AutoSize = true;
			this._AddReminderButton.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this._AddReminderButton.Image = ((System.Drawing.Image)(resources.GetObject("_AddReminderButton.Image")));
			this._AddReminderButton.Location = new System.Drawing.Point(869, 794);
			this._AddReminderButton.Margin = new Padding(3, 4, 3, 4);
			this._AddReminderButton.Name = "_AddReminderButton";
			this._AddReminderButton.Padding = new Padding(2, 3, 2, 3);
			this._AddReminderButton.Size = new System.Drawing.Size(126, 35);
			this._AddReminderButton.TabIndex = 34;
			this._AddReminderButton.Text = "Add Reminder";
			this._AddReminderButton.TextImageRelation = TextImageRelation.ImageBeforeText;
			this._AddReminderButton.UseVisualStyleBackColor = true;
			this._AddReminderButton.Click += new EventHandler(this._AddReminderButton_Click);
			// 
			// _EditLocationButton
			// 
			this._EditLocationButton.Anchor = AnchorStyles.Left;
			this._EditLocationButton.AutoSize = true;
			this._EditLocationButton.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this._EditLocationButton.Location = new System.Drawing.Point(3, 794);
			this._EditLocationButton.Margin = new Padding(3, 4, 3, 4);
			this._EditLocationButton.Name = "_EditLocationButton";
			this._EditLocationButton.Padding = new Padding(2, 3, 2, 3);
			this._EditLocationButton.Size = new System.Drawing.Size(102, 35);
			this._EditLocationButton.TabIndex = 35;
			this._EditLocationButton.Text = "Edit Location";
			this._EditLocationButton.TextImageRelation = TextImageRelation.ImageBeforeText;
			this._EditLocationButton.UseVisualStyleBackColor = true;
			this._EditLocationButton.Click += new EventHandler(this._EditLocationButton_Click);
			// 
			// CrashModuleDockParent
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1057, 833);
			this.Controls.Add(this._CrashTableLayoutPanel);
			this.Font = new System.Drawing.Font("Segoe UI", 10F);
			this.Icon = Resources.Crash_32x32_icon;
			this.Margin = new Padding(3, 4, 3, 4);
			this.Name = "CrashModuleDockParent";
			this.Text = "Crash Module";
			this.DockStateChanged += new EventHandler(this.CrashModuleDockParent_DockStateChanged);
			this.FormClosing += new FormClosingEventHandler(this.CrashModuleDockParent_FormClosing);
			this.FormClosed += new FormClosedEventHandler(this.CrashModuleDockParent_FormClosed);
			this.Load += new EventHandler(this.CrashModuleDockParent_Load);
			this.Shown += new EventHandler(this.CrashModuleDockParent_Shown);
			this._CrashTableLayoutPanel.ResumeLayout(false);
			this._CrashTableLayoutPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._SelectedPRDataGridView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._SelectedCrashDataGridView)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
