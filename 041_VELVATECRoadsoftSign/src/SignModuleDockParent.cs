/*
 * Hosts the Sign module as a dockable window. A top strip lists the roads (PRs) that have supports
 * selected on the sign map layer, next to the selected supports on the chosen road, and a dock
 * panel below holds the module's child forms. Map-layer selection changes rebuild both lists
 * through a temp-table query. Clicks in either grid push the chosen support into the shared
 * SignDataManager, around which the child forms are built. Child forms are created lazily through
 * property getters whose setters wire and unwire their events, and the dock layout is restored
 * from settings XML on Shown and saved back on closing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Entity.Storage.TSQL;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Common.DB;
using PR = DALRINOR.Roadsoft.Shared.PCL.PR;
using PRDetails = VELVATEC.Roadsoft.Shared.OM.PRDetails;
using View = VELVATEC.Roadsoft.Core.View;
using MapLayer = VELVATEC.Tatuk.MapLayer;
using VELVATEC.Roadsoft.Sign.PCL.OM;
using WeifenLuo.WinFormsUI.Docking;

namespace VELVATEC.Roadsoft.Sign
{
	public partial class SignModuleDockParent : RSLDCBaseDockableForm, IModuleDockParent
	{
		#region Members
		/// <summary>
		/// Road whose supports fill the support grid, and the key used to read _SupportsOnPRs. It
		/// is set from module info, from the road of the map layer's last selected UID, or when a
		/// road found in _SupportsOnPRs is shown.
		/// </summary>
		private PR _CurrentPR;
		private ViewManager _ViewManager;
		private SignModuleSettings _Settings;
		private ModuleInfo _ModuleInfo;
		private View _CurrentView;
		/// <summary>
		/// Sign layer of the current view. Assign it through SignLayer so that its SelectionChanged
		/// and LayerDataUpdated handlers are hooked and unhooked together.
		/// </summary>
		private BuiltinMapLayer _SignLayer;
		/// <summary>
		/// Holds the current support and is passed to every child form when that form is built. It
		/// is created on first need in PopulatePRandSupportLists, GetSelectedSupport or
		/// SetSelectedSupport, so it is null until some support is known.
		/// </summary>
		private SignDataManager _SignDataManager;
		private SignModuleManager _SignModuleManager;

		/// <summary>
		/// Distinct roads with selected supports, in query order. It is bound to the PR grid, so a
		/// list index is also the grid row index.
		/// </summary>
		private BindingList<PR> _PRs;

		/// <summary>
		/// Selected supports per road, rebuilt together with _PRs. Each list is bound to the
		/// support grid when its road is chosen, so changes to its items appear in the grid.
		/// </summary>
		private Dictionary<PR, BindingList<Support>> _SupportsOnPRs;

		//Forms
		private SignModuleForm _SignModuleForm;
		/// <summary>
		/// Like the other form fields below, read through its property so the form is created on
		/// first use with the current _SignDataManager and _ViewManager.
		/// </summary>
		private InspectionForm _InspectionForm;
		private MaintenanceForm _MaintenanceForm;
		private WorkOrderListForm _WorkOrderListForm;
		private SignTraveler _SignTravelerForm;
		private RetroForm _RetroForm;
		private CustomFieldsForm _SupportCustomFieldsForm;
		private CustomFieldsForm _SignCustomFieldsForm;
		private DocsForm _DocsForm;
		private ModuleMinimapForm _MinimapForm;

		/// <summary>
		/// True from the start of Form_Load until Form_Shown's finally block. While it is set,
		/// SetCurrentModuleInfo neither selects a PR nor refreshes the grids, and leaves that work
		/// to Load and Shown.
		/// </summary>
		private bool _Loading;

		/// <summary>
		/// Hush key. Code here that sets _SignDataManager.CurrentSupport itself wraps the set in a
		/// HushHelper with this key, and _SignDataManager_SupportSelectionChanged returns early
		/// while the key is hushed.
		/// </summary>
		public const string IGNORE_SELECTION_CHANGED = "IgnoreSelectionChanged";

		#endregion Members

		#region Public Methods

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="viewManager"></param>
		/// <param name="settings"></param>
		/// <param name="moduleInfo"></param>
		/// <param name="signModuleManager"></param>
		internal SignModuleDockParent(ViewManager viewManager, SignModuleSettings settings, ModuleInfo moduleInfo, SignModuleManager signModuleManager)
		{
			InitializeComponent();
			DALRINOR.DockPanelSuite.ThemeUtils.SetDockPanelGlobalTheme(this);

			// Columns are declared in the designer and bound by DataPropertyName, so automatic
			// column generation is turned off before any DataSource is set.
			this._SelectedSupportDataGridView.AutoGenerateColumns = false;
			this._SelectedPRDataGridView.AutoGenerateColumns = false;

			DALRINOR.WinForms.Controls.Utilities.SetDataGridViewDefaults(this._SelectedPRDataGridView);
			DALRINOR.WinForms.Controls.Utilities.SetDataGridViewDefaults(this._SelectedSupportDataGridView);

			_Settings = settings;
			// Assigning through the property hooks CurrentViewChanged and Disposed and, through
			// CurrentView, attaches to that view's sign layer.
			ViewManager = viewManager;
			_ModuleInfo = moduleInfo;
			_SignModuleManager = signModuleManager;

			//If Readonly, change title
			if (CoreUtils.GlobalUserInfo[RoadsoftModuleType.Sign] == ModulePermissions.ReadOnly)
			{
				Text = "Sign Module (Read Only)";
			}

			// Static subscription, removed in the finally block of
			// SignModuleDockParent_FormClosing.
			Shared.Lookups.LookupTriggers.RefreshLookups += LookupTriggers_RefreshLookups;
		}

		#endregion Public Methods

		#region Private Properties

		/// <summary>
		/// Switching views moves the Disposed handler to the new view and rebinds SignLayer to that
		/// view's sign layer; null detaches both.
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
						SignLayer = null;
					}

					_CurrentView = value;

					if (_CurrentView != null)
					{
						_CurrentView.Disposed += _CurrentView_Disposed;
						// A sign layer that is missing or is not a BuiltinMapLayer yields null
						// here, which leaves SignLayer unhooked.
						SignLayer = _CurrentView.MapLayers[RoadsoftLayerType.Sign] as BuiltinMapLayer;
					}
				}
			}
		}

		/// <summary>
		/// Whenever the layer changes, both layer handlers are removed from the old layer and added
		/// to the new one as a pair.
		/// </summary>
		private BuiltinMapLayer SignLayer
		{
			get { return _SignLayer; }
			set
			{
				if (_SignLayer != value)
				{
					if (_SignLayer != null)
					{
						_SignLayer.SelectionChanged -= _SignLayer_SelectionChanged;
						_SignLayer.LayerDataUpdated -= SignLayer_LayerDataUpdated;
					}

					_SignLayer = value;

					if (_SignLayer != null)
					{
						_SignLayer.SelectionChanged += _SignLayer_SelectionChanged;
						_SignLayer.LayerDataUpdated += SignLayer_LayerDataUpdated;
					}
				}
			}
		}

		/// <summary>
		/// Lazy property. The getter builds the form on first read and stores it through the
		/// setter; assigning null drops it so the next read builds a fresh one, which
		/// ApplyDefaultDockPanelState relies on after disposing.
		/// </summary>
		private DocsForm DocsForm
		{
			get
			{
				if (_DocsForm == null)
				{
					DocsForm = new DocsForm(this._SignDataManager, this._SignModuleManager, this._ViewManager);
				}
				return _DocsForm;
			}
			set
			{
				if (_DocsForm != value)
				{
					_DocsForm = value;
				}
			}
		}

		private InspectionForm InspectionForm
		{
			get
			{
				if (_InspectionForm == null)
				{
					InspectionForm = new InspectionForm(this._SignDataManager, this._ViewManager);
				}
				return _InspectionForm;
			}
			set
			{
				if (_InspectionForm != value)
				{
					_InspectionForm = value;
				}
			}
		}

		private MaintenanceForm MaintenanceForm
		{
			get
			{
				if (_MaintenanceForm == null)
				{
					MaintenanceForm = new MaintenanceForm(this._SignDataManager, this._ViewManager, this);
				}

				return _MaintenanceForm;
			}
			set
			{
				if (_MaintenanceForm != value)
				{
					_MaintenanceForm = value;
				}
			}
		}

		private ModuleMinimapForm MinimapForm
		{
			get
			{
				if (_MinimapForm == null)
				{
					// The minimap receives _SignLayer as it stands at first read, so this getter
					// should be read only after SignLayer has been set.
					ModuleMinimap mmForm = new ModuleMinimap(this._SignDataManager, this._SignDataManager, this._SignModuleManager, this._ViewManager, _SignLayer);
					MinimapForm = new ModuleMinimapForm(mmForm);
				}
				return _MinimapForm;
			}
			set
			{
				if (_MinimapForm != value)
				{
					_MinimapForm = value;
				}
			}
		}

		private RetroForm RetroForm
		{
			get
			{
				if (_RetroForm == null)
				{
					// The form opens read-only unless the user has ReadWrite permission on the
					// Sign module, so ReadOnly and any other level both pass true.
					RetroForm = new RetroForm(_SignDataManager, CoreUtils.GlobalUserInfo[RoadsoftModuleType.Sign] != ModulePermissions.ReadWrite);
				}
				return _RetroForm;
			}
			set
			{
				if (_RetroForm != value)
				{
					_RetroForm = value;
				}
			}
		}

		/// <summary>
		/// Unlike the plain lazy forms, the setter moves four handlers (sign update, point edit and
		/// the two print requests) from the old form to the new one. Disposing and then nulling
		/// through this property therefore also unhooks them.
		/// </summary>
		private SignModuleForm SignModuleForm
		{
			get
			{
				if (_SignModuleForm == null)
				{
					SignModuleForm = new SignModuleForm(this, _SignDataManager, this._ViewManager, _Settings);
				}
				return _SignModuleForm;
			}
			set
			{
				if (_SignModuleForm != value)
				{
					if (_SignModuleForm != null)
					{
						_SignModuleForm.SignUpdatedEvent -= _SignModuleForm_SignUpdated;
						_SignModuleForm.EditPoint -= _SignModuleForm_EditPoint;
						//for printing
						_SignModuleForm.PrintSignRequested -= _SignModuleForm_PrintSignRequested;
						_SignModuleForm.PrintSupportRequested -= _SignModuleForm_PrintSupportRequested;
					}

					_SignModuleForm = value;

					if (_SignModuleForm != null)
					{
						_SignModuleForm.SignUpdatedEvent += _SignModuleForm_SignUpdated;
						_SignModuleForm.EditPoint += _SignModuleForm_EditPoint;
						//for printing
						_SignModuleForm.PrintSignRequested += _SignModuleForm_PrintSignRequested;
						_SignModuleForm.PrintSupportRequested += _SignModuleForm_PrintSupportRequested;
					}
				}
			}
		}

		/// <summary>
		/// The setter rewires AddNewPointEvent and SimpleSelectionChanged. GetSelectedPR and the
		/// support-grid click handler use the _SignTravelerForm field directly, so this form must
		/// already exist when they run.
		/// </summary>
		private SignTraveler SignTravelerForm
		{
			get
			{
				if (_SignTravelerForm == null)
				{
					SignTravelerForm = new SignTraveler(_SignDataManager, _SignLayer, _Settings);
				}
				return _SignTravelerForm;
			}
			set
			{
				if (_SignTravelerForm != value)
				{
					if (_SignTravelerForm != null)
					{
						_SignTravelerForm.AddNewPointEvent -= _SignTraveler_AddNewPointEvent;
						_SignTravelerForm.SimpleSelectionChanged -= _SignTraveler_SimpleSelectionChanged;
					}
					_SignTravelerForm = value;

					if (_SignTravelerForm != null)
					{
						_SignTravelerForm.AddNewPointEvent += _SignTraveler_AddNewPointEvent;
						_SignTravelerForm.SimpleSelectionChanged += _SignTraveler_SimpleSelectionChanged;
					}
				}
			}
		}

		private CustomFieldsForm SignCustomFieldsForm
		{
			get
			{
				if (_SignCustomFieldsForm == null)
				{
					// false creates the sign custom-field form, and SupportCustomFieldsForm passes
					// true for the support one. Both share the CustomFieldsForm type, which
					// matters when the saved dock layout is read back.
					SignCustomFieldsForm = new CustomFieldsForm(this._SignDataManager, false);
				}

				return _SignCustomFieldsForm;
			}
			set
			{
				if (_SignCustomFieldsForm != value)
				{
					_SignCustomFieldsForm = value;
				}
			}
		}

		private CustomFieldsForm SupportCustomFieldsForm
		{
			get
			{
				if (_SupportCustomFieldsForm == null)
				{
					SupportCustomFieldsForm = new CustomFieldsForm(this._SignDataManager, true);
				}

				return _SupportCustomFieldsForm;
			}
			set
			{
				if (_SupportCustomFieldsForm != value)
				{
					_SupportCustomFieldsForm = value;
				}
			}
		}

		/// <summary>
		/// Setting null, as _ViewManager_Disposed and Dispose do, unhooks both handlers and clears
		/// CurrentView, which in turn clears SignLayer.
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

		private WorkOrderListForm WorkOrderListForm
		{
			get
			{
				if (_WorkOrderListForm == null)
				{
					// Same read-only rule as RetroForm. The setter forwards
					// PrintWorkOrderRequested to this form's own event.
					WorkOrderListForm = new WorkOrderListForm(_SignDataManager, CoreUtils.GlobalUserInfo[RoadsoftModuleType.Sign] != ModulePermissions.ReadWrite, _ViewManager);
				}
				return _WorkOrderListForm;
			}
			set
			{
				if (_WorkOrderListForm != value)
				{
					if (_WorkOrderListForm != null)
					{
						_WorkOrderListForm.PrintWorkOrderRequested -= _WorkOrderListForm_PrintWorkOrderRequested;
					}

					_WorkOrderListForm = value;

					if (_WorkOrderListForm != null)
					{
						_WorkOrderListForm.PrintWorkOrderRequested += _WorkOrderListForm_PrintWorkOrderRequested;
					}
				}
			}
		}

		/// <summary>
		/// Reads the field directly, so it expects the sign form to have been created by the dock
		/// layout step in Form_Shown.
		/// </summary>
		public bool NeedsSaveIndicator
		{
			get { return _SignModuleForm.NeedsSaveIndicator; }
		}

		#endregion Private Properties

		#region Event Handlers

		#region Outbound Events
		public event PointEventHandler AddNewPointEvent;
		private void OnAddNewPoint(int PRNo)
		{
			PointEventArgs args = new PointEventArgs(PRNo);

			if (args != null)
			{
				this.AddNewPointEvent(args);
			}
		}

		/// <summary>
		/// EditPointEvent carries a support ID, while AddNewPointEvent carries a road number; both
		/// use PointEventArgs.
		/// </summary>
		public event PointEventHandler EditPointEvent;
		private void OnEditPoint(int supportID)
		{
			PointEventArgs args = new PointEventArgs(supportID);

			if (args != null)
			{
				this.EditPointEvent(args);
			}
		}

		/// <summary>
		/// Raised after lookups are refreshed and after the sign layer's data is updated, so
		/// subscribers can reload.
		/// </summary>
		public event EventHandler RefreshForms;
		private void OnRefreshForms(EventArgs e)
		{
			this.RefreshForms?.Invoke(this, e);
		}

		/// <summary>
		/// print sign handler
		/// </summary>
		public event PrintSignRequestedEventHandler PrintSignRequested;
		/// <summary>
		/// These print methods only relay requests from SignModuleForm and WorkOrderListForm to
		/// this form's subscribers. Copying the delegate into a local first keeps the null check
		/// and the call on the same instance.
		/// </summary>
		private void OnPrintSignRequested(int signID)
		{
			PrintSignRequestedEventHandler handler = PrintSignRequested;
			handler?.Invoke(signID);
		}

		/// <summary>
		/// print support handler
		/// </summary>
		public event PrintSupportRequestedEventHandler PrintSupportRequested;
		private void OnPrintSupportRequested(int supportID, int SignID)
		{
			PrintSupportRequestedEventHandler handler = PrintSupportRequested;
			handler?.Invoke(supportID, SignID);
		}

		public event PrintWorkOrderRequestedEventHandler PrintWorkOrderRequested;
		private void OnPrintWorkOrderRequested(int workOrderID)
		{
			PrintWorkOrderRequestedEventHandler handler = PrintWorkOrderRequested;

			handler?.Invoke(workOrderID);
		}
		#endregion Outbound Events

		#region Inbound Events

		/// <summary>
		/// Reloads the shared lookup tables, then raises RefreshForms. Errors are shown to the user
		/// instead of propagating to the trigger.
		/// </summary>
		private void LookupTriggers_RefreshLookups(object sender, EventArgs e)
		{
			try
			{
				Lookups.RefreshLookups();
				OnRefreshForms(new EventArgs());
			}
			catch (Exception exc)
			{
				CommonUtils.DisplayException(exc, this);
			}
		}

		private void SignLayer_LayerDataUpdated(LayerDataUpdatedEventArgs e)
		{
			OnRefreshForms(EventArgs.Empty);
		}

		//needed to keep this registered until we get the view disposal dealt with
		private void _CurrentView_Disposed(object sender, EventArgs e)
		{
			// SelectionChanged is removed here before CurrentView = null, which clears SignLayer
			// and removes both layer handlers.
			try
			{
				if (_SignLayer != null)
				{
					_SignLayer.SelectionChanged -= _SignLayer_SelectionChanged;
				}
				CurrentView = null;
			}
			catch (Exception exc)
			{
				CommonUtils.DisplayException(exc, this);
			}
		}

		private void SignModuleDockParent_FormClosed(object sender, FormClosedEventArgs e)
		{
			// After the close, the main map forms are asked to show again, and the form then
			// disposes itself, which unhooks the view manager, the layer and the child forms.
			_ViewManager.RequestShowMapForms();

			Dispose(true);
		}

		private void SignModuleDockParent_FormClosing(object sender, FormClosingEventArgs e)
		{
			try
			{
				//before closing this form, check everything otherwise this form gets disposed before 
				//being able to save the changes
				_SignModuleForm.CheckForChanges();

				// The dock panel writes its layout only to a file, so a uniquely named file under
				// the local app data folder carries the XML into a string kept in settings.
				// ApplySavedDockPanelState reads it back on the next Shown.
				string tempFile = CoreUtils.LocalAppDataPath + Path.GetFileName(Path.GetTempFileName());

				try
				{
					//Save Dock panel state.
					_DockPanel.SaveAsXml(tempFile);
					string contents = File.ReadAllText(tempFile);
					_Settings.DockPanelStateXML = contents;
				}
				finally
				{
					// The lookup subscription is removed even if saving the layout fails.
					Shared.Lookups.LookupTriggers.RefreshLookups -= LookupTriggers_RefreshLookups;

					try
					{
						File.Delete(tempFile);
					}
					catch (Exception exc)
					{
						// A failed delete is only traced and does not stop the close.
						Trace.WriteLine($"Swallowed exception ({exc.GetType().Name}) trying to delete temp dockpanel state persistance file: {tempFile} : {exc.ToHumanReadableString()}", nameof(SignModuleDockParent));
					}
				}
			}
			catch (Exception exc)
			{
				// Any failure here, including one from CheckForChanges, is shown, but e.Cancel is
				// not set, so the form still closes.
				CommonUtils.DisplayException(exc, this);
			}
		}

		private void Form_Load(object sender, EventArgs e)
		{
			try
			{
				// _Loading stays true until Form_Shown's finally block, so SetCurrentModuleInfo
				// below only sets the support and _CurrentPR.
				_Loading = true;

				//set up layers
				SignLayer = _ViewManager.CurrentView.MapLayers[RoadsoftLayerType.Sign] as BuiltinMapLayer;

				// The checks and grids below need the sign layer, so a missing layer is raised as
				// an error, which the catch turns into closing the window.
				if (SignLayer == null)
					throw new SignModuleException("Sign layer not loaded in current view!");

				//populate grids
				PopulatePRandSupportLists();
				// PopulatePRandSupportLists replaces _PRs with a new list on each call, so the
				// grid is bound only after the lists have been rebuilt.
				_SelectedPRDataGridView.DataSource = _PRs;

				//select PR
				if (_ModuleInfo != null)
				{
					// Makes the support named by FeatureID current (unless it is 0) and sets
					// _CurrentPR from that support's road. Because _Loading is set, the grid
					// refresh inside SetCurrentModuleInfo is skipped.
					SetCurrentModuleInfo(_ModuleInfo);
					// With no feature ID, fall back to the module info's road number, assigned
					// directly from the int.
					if (_CurrentPR == null && _ModuleInfo.PRNo > 0)
						_CurrentPR = _ModuleInfo.PRNo;

					_SelectedPRDataGridView.ClearSelection();
					// Only the PR row is highlighted here. Loading that road's supports waits for
					// GetSelectedPR in Form_Shown, after the traveler form exists.
					SelectPRinGrid(_CurrentPR);
				}
				else
				{
					//default to first PR (if there are any)
					_SelectedPRDataGridView.Rows[0].Selected = true;
				}
			}
			catch (Exception exc)
			{
				CommonUtils.DisplayException(exc, this);
				//Critical exception so we can't sustain running the module.
				Close();
			}
		}

		private void Form_Shown(object sender, EventArgs e)
		{
			try
			{

				// The saved window state is bound to this form and applied right away, before the
				// dock layout is rebuilt.
				_Settings.ModuleFormState.BindTo(this);
				_Settings.ModuleFormState.Apply(); //we may have missed the shown event before we bound ourselves to it

				// Creates or restores every child form, including the traveler form that
				// GetSelectedPR uses, so it must run before that call.
				ApplySavedDockPanelState();
				//Get the support for the currently selected PR.
				GetSelectedPR();
			}
			catch (Exception exc)
			{
				CommonUtils.DisplayException(exc, this);
			}
			finally
			{
				// Cleared in finally so that a failure during Shown does not leave
				// SetCurrentModuleInfo ignoring PR changes for good.
				this._Loading = false;
			}

		}

		/// <summary>
		/// Selection follows the mouse rather than the grid's own selection events. A click on a
		/// header does nothing, a click on the row already selected does nothing, and any other row
		/// becomes the only selection and has its supports loaded.
		/// </summary>
		private void _SelectedPRDataGridView_MouseDown(object sender, MouseEventArgs e)
		{
			try
			{
				DataGridView.HitTestInfo info;
				info = this._SelectedPRDataGridView.HitTest(e.X, e.Y);

				// Check that mouse isn't over header cells before setting checkmark
				if (info.RowIndex == -1)
				{
					return;
				}

				//If user has selected a new row, update view
				if (_SelectedPRDataGridView.Rows[info.RowIndex].Selected)
					return;

				_SelectedPRDataGridView.ClearSelection();
				_SelectedPRDataGridView.Rows[info.RowIndex].Selected = true;

				GetSelectedPR();
			}
			catch (Exception exc)
			{
				CommonUtils.DisplayException(exc, this);
			}
		}

		/// <summary>
		/// Handles a click on a support row in three ways. A row not yet selected is selected and
		/// pushed to _SignDataManager. Column 0 (the Deselect image) asks whether to drop the
		/// support from the map selection. Any other column of an already selected row flashes its
		/// shape on the map. With no row selected, the click is ignored.
		/// </summary>
		private void _SelectedSupportDataGridView_MouseDown(object sender, MouseEventArgs e)
		{
			try
			{
				//make sure there are rows selected
				if (_SelectedSupportDataGridView.SelectedRows.Count < 1)
				{
					return;
				}

				DataGridView.HitTestInfo info;
				info = this._SelectedSupportDataGridView.HitTest(e.X, e.Y);

				// Check that mouse isn't over header cells before setting checkmark
				if (info.RowIndex == -1)
				{
					return;
				}

				// Get the selection of the stop if it's just on the row
				bool wasSelected = false;

				if (_SelectedSupportDataGridView.Rows[info.RowIndex].Selected)
				{
					wasSelected = true;
				}

				//if the support wasn't selected, select it 
				if (!wasSelected)
				{
					_SelectedSupportDataGridView.ClearSelection();
					_SelectedSupportDataGridView.Rows[info.RowIndex].Selected = true;
					// GetSelectedSupport runs before the Deselect check, so CurrentSupport already
					// refers to the clicked row when it is read below.
					GetSelectedSupport();
				}

				//did the user clik the deselect button?
				if (info.ColumnIndex == 0 && info.RowIndex > -1)
				{
					if (MessageBox.Show(this, "Remove Support from selection?", "Remove Selection", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
					{
						// Captured before deselecting so that the traveler form below is given the
						// ID of the same support.
						int supportID = _SignDataManager.CurrentSupport.ID;
						((MapLayer)this.SignLayer).DeselectShape(_SignDataManager.CurrentSupport.UID);

						//If last shape deselected, update main map
						if (_SelectedSupportDataGridView.SelectedRows.Count < 1)
						{
							((MapLayer)_Settings.ModuleManager.MapLayer).Update();
							return;
						}

						((MapLayer)_SignLayer).Update();
						// Reached only while rows remain selected: the sign layer is redrawn and
						// the traveler form drops the support by its ID.
						_SignTravelerForm.DeselectShape(supportID);
					}
				}
				else
				{
					// A click outside column 0 on a row that was already selected flashes that
					// support's shape on the map.
					if (wasSelected)
					{
						((MapLayer)this.SignLayer).FlashShape(_SignDataManager.CurrentSupport.UID);
					}
				}


			}
			catch (Exception exc)
			{
				CommonUtils.DisplayException(exc, this);
			}

		}
		#endregion Inbound Events

		/// <summary>
		/// Ignored while hushed, that is, while this form is itself setting CurrentSupport.
		/// Otherwise the road of the current support is selected in the PR grid and that road's
		/// supports are reloaded.
		/// </summary>
		private void _SignDataManager_SupportSelectionChanged(object sender, EventArgs e)
		{
			if (HushHelper.IsKeyHushed(IGNORE_SELECTION_CHANGED))
				return;

			SelectPRinGrid(new PR(_SignDataManager.CurrentSupport.PR, _SignDataManager.CurrentSupport.PR.Name));
			// The PR grid allows only one selected row, so SelectedRows[0] is the row just
			// selected.
			PR selectedPR = (PR)_SelectedPRDataGridView.SelectedRows[0].DataBoundItem;
			GetSelectedSupportsOnPR(selectedPR);
		}

		/// <summary>
		/// Rebuilds both lists from the layer's selected UIDs and moves _CurrentPR to the road of
		/// the last selected UID. Then, on the UI thread, it rebinds the PR grid and keeps that
		/// road selected if it is still present, otherwise the first road; with no road left, the
		/// window closes.
		/// </summary>
		private void _SignLayer_SelectionChanged(object sender, EventArgs e)
		{
			PR prevPR;

			try
			{
				//get list of PRs (and list of Supports currently selected)
				PopulatePRandSupportLists();
				UpdateSelectedGrid_OnMapLayerSelectionChanged(sender, e);
				// Taken after UpdateSelectedGrid_OnMapLayerSelectionChanged, so it is the road of
				// the newest selection when that road was found, and otherwise the road shown
				// before.
				prevPR = _CurrentPR;

				//update gui
				this.DoOnUIThread(() =>
				{
					_SelectedPRDataGridView.DataSource = _PRs;
					_SelectedPRDataGridView.ClearSelection();

					//still selected?  highlight it
					if (_PRs.Contains(prevPR))
					{
						SelectPRinGrid(prevPR);
					}
					else if (_PRs.Count > 0)
					{
						//default to first PR (if there are any)
						_SelectedPRDataGridView.Rows[0].Selected = true;
					}
					else
					{
						// With nothing selected, the layer is redrawn and the module window
						// closes; the return skips GetSelectedPR.
						_SignLayer.Update();
						Close(); //Nothing selected, close the form.
						return;
					}
					GetSelectedPR();

				});
			}
			catch (Exception exc)
			{
				CommonUtils.DisplayException(exc, this);
			}
		}

		/// <summary>
		/// Flags the minimap for a full rebuild before the edit request leaves this form with the
		/// current support's ID.
		/// </summary>
		private void _SignModuleForm_EditPoint(object sender, EventArgs e)
		{
			try
			{
				//Need to trigger to redo minimap
				_SignDataManager.MiniMapRebuildAll = true;

				OnEditPoint(_SignDataManager.CurrentSupport.ID);
			}
			catch (Exception exc)
			{
				CommonUtils.DisplayException(exc, this);
			}
		}

		private void _SignModuleForm_PrintSignRequested(int signID)
		{
			OnPrintSignRequested(signID);
		}

		private void _SignModuleForm_PrintSupportRequested(int supportID, int SignID)
		{
			OnPrintSupportRequested(supportID, SignID);
		}

		/// <summary>
		/// Copies the edited MUTCD code and description onto the matching item in the current
		/// road's bound list so the support grid shows them. It then makes the edited support
		/// current under the hush key, so _SignDataManager_SupportSelectionChanged does not
		/// reselect the grids.
		/// </summary>
		private void _SignModuleForm_SignUpdated(UpdateSupportEventArgs e)
		{
			try
			{
				//update the grid
				BindingList<Support> supports;
				// TryGetValue leaves supports null when _CurrentPR has no entry, which skips the
				// copy.
				_SupportsOnPRs.TryGetValue(_CurrentPR, out supports);

				if (supports != null && supports.Contains(e.Support))
				{
					supports[supports.IndexOf(e.Support)].SignsMUTCDcode = e.Support.SignsMUTCDcode;
					supports[supports.IndexOf(e.Support)].SignsMUTCDdescription = e.Support.SignsMUTCDdescription;
				}

				using (new HushHelper(IGNORE_SELECTION_CHANGED))
				{
					_SignDataManager.CurrentSupport = e.Support;
				}
			}
			catch (Exception exc)
			{
				CommonUtils.DisplayException(exc, this);
			}
		}

		private void _SignTraveler_AddNewPointEvent(object sender, EventArgs e)
		{
			try
			{
				//Need to trigger to redo minimap
				_SignDataManager.MiniMapRebuildAll = true;

				// Uses _CurrentPR's number, so a road must already be current.
				OnAddNewPoint(_CurrentPR.PRNo);
			}
			catch (Exception exc)
			{
				CommonUtils.DisplayException(exc, this);
			}
		}

		private void _SignTraveler_SimpleSelectionChanged(object sender, EventArgs e)
		{
			try
			{
				// The event carries no value; each raise flips the stored setting.
				_Settings.SimpleSelection = !_Settings.SimpleSelection;
			}
			catch (Exception exc)
			{
				CommonUtils.DisplayException(exc, this);
			}
		}

		private void _ViewManager_CurrentViewChanged(object sender, EventArgs e)
		{
			try
			{
				// Rebinding CurrentView moves the layer hooks to the new view's sign layer.
				CurrentView = _ViewManager.CurrentView;
			}
			catch (Exception exc)
			{
				CommonUtils.DisplayException(exc, this);
			}
		}

		private void _ViewManager_Disposed(object sender, EventArgs e)
		{
			try
			{
				// Dropping the manager reference unhooks its events and clears the view and the
				// layer.
				ViewManager = null;
			}
			catch (Exception exc)
			{
				CommonUtils.DisplayException(exc, this);
			}
		}

		private void _WorkOrderListForm_PrintWorkOrderRequested(int workOrderID)
		{
			OnPrintWorkOrderRequested(workOrderID);
		}
		#endregion Event Handlers

		#region Private Methods


		/// <summary>
		/// Disposes any existing child forms and builds the default layout. The sign form goes in
		/// the document area; the traveler and minimap dock left, with the docs and both
		/// custom-field forms sharing a pane under the minimap; the inspection, maintenance, work
		/// order and retro forms auto-hide on the right.
		/// </summary>
		private void ApplyDefaultDockPanelState()
		{
			Trace.WriteLine("Applying default Dock Panel state", nameof(SignModuleDockParent));
			// On each of these lines only Dispose is under the if; the null assignment runs either
			// way, so the getters below build new instances with fresh event wiring.
			if (_SignModuleForm != null) _SignModuleForm.Dispose(); SignModuleForm = null;
			if (_MaintenanceForm != null) _MaintenanceForm.Dispose(); MaintenanceForm = null;
			if (_InspectionForm != null) _InspectionForm.Dispose(); InspectionForm = null;
			if (_WorkOrderListForm != null) _WorkOrderListForm.Dispose(); WorkOrderListForm = null;
			if (_SignTravelerForm != null) _SignTravelerForm.Dispose(); SignTravelerForm = null;
			if (_RetroForm != null) _RetroForm.Dispose(); RetroForm = null;
			if (_DocsForm != null) _DocsForm.Dispose(); DocsForm = null;
			if (_SupportCustomFieldsForm != null) _SupportCustomFieldsForm.Dispose(); SupportCustomFieldsForm = null;
			if (_SignCustomFieldsForm != null) _SignCustomFieldsForm.Dispose(); SignCustomFieldsForm = null;
			if (_MinimapForm != null) _MinimapForm.Dispose(); MinimapForm = null;

			SignModuleForm.Show(_DockPanel);
			SignTravelerForm.Show(_DockPanel, DockState.DockLeft);
			MinimapForm.Show(_DockPanel, DockState.DockLeft);
			// DocsForm takes the lower half (0.5) of the minimap's pane, so the minimap must be
			// shown first for that pane to exist.
			DocsForm.Show(MinimapForm.Pane, DockAlignment.Bottom, 0.5d);
			SignCustomFieldsForm.Show(DocsForm.Pane, DocsForm);
			// Each custom-field form is shown as a tab in DocsForm's pane, placed ahead of the
			// content passed as the second argument.
			SupportCustomFieldsForm.Show(DocsForm.Pane, _SignCustomFieldsForm);
			InspectionForm.Show(_DockPanel, DockState.DockRightAutoHide);
			MaintenanceForm.Show(_DockPanel, DockState.DockRightAutoHide);
			WorkOrderListForm.Show(_DockPanel, DockState.DockRightAutoHide);
			RetroForm.Show(_DockPanel, DockState.DockRightAutoHide);
		}

		//Called by the MainForm so that it can verify that all forms have saved their
		//changes before closing.
		public void CheckForChanges()
		{
			SignModuleForm.CheckForChanges();
		}

		/// <summary>
		/// Empty settings XML means no layout was saved, so the default layout is built instead.
		/// </summary>
		private void ApplySavedDockPanelState()
		{
			string contents = _Settings.DockPanelStateXML;
			if (string.IsNullOrEmpty(contents))
			{
				ApplyDefaultDockPanelState();
				return;
			}

			List<Type> loadedFormTypes = new List<Type>();

			// The dock panel calls this once per saved content with that content's persist string,
			// compared here with each form's type name. The returned form is placed where the XML
			// says, and null leaves that entry out. Each match records its type for the
			// completeness check below.
			DeserializeDockContent deserializeCallback = delegate (string persistString)
			{
				if (persistString == typeof(SignModuleForm).ToString())
				{
					loadedFormTypes.Add(typeof(SignModuleForm));
					return SignModuleForm;
				}
				if (persistString == typeof(MaintenanceForm).ToString())
				{
					loadedFormTypes.Add(typeof(MaintenanceForm));
					return MaintenanceForm;
				}
				if (persistString == typeof(InspectionForm).ToString())
				{
					loadedFormTypes.Add(typeof(InspectionForm));
					return InspectionForm;
				}
				if (persistString == typeof(WorkOrderListForm).ToString())
				{
					loadedFormTypes.Add(typeof(WorkOrderListForm));
					return WorkOrderListForm;
				}
				if (persistString == typeof(SignTraveler).ToString())
				{
					loadedFormTypes.Add(typeof(SignTraveler));
					return SignTravelerForm;
				}
				if (persistString == typeof(RetroForm).ToString())
				{
					loadedFormTypes.Add(typeof(RetroForm));
					return RetroForm;
				}
				if (persistString == typeof(DocsForm).ToString())
				{
					loadedFormTypes.Add(typeof(DocsForm));
					return DocsForm;
				}
				if (persistString == typeof(CustomFieldsForm).ToString())
				{
					// Two saved entries share the CustomFieldsForm type name. The first maps to
					// the support form and the second to the sign form, so the saved order decides
					// which form is which.
					if (!loadedFormTypes.Contains(typeof(CustomFieldsForm)))
					{
						loadedFormTypes.Add(typeof(CustomFieldsForm));
						return SupportCustomFieldsForm;
					}
					return SignCustomFieldsForm;
				}
				if (persistString == typeof(ModuleMinimapForm).ToString())
				{
					loadedFormTypes.Add(typeof(ModuleMinimapForm));
					return MinimapForm;
				}
				return null;
			};
			try
			{
				Trace.WriteLine("Applying saved dock panel state.", nameof(SignModuleDockParent));

				using (MemoryStream stream = new MemoryStream())
				{
					// The XML string is written as UTF-16 into a memory stream and rewound,
					// because LoadFromXml reads from a stream.
					using (StreamWriter writer = new StreamWriter(stream, Encoding.Unicode))
					{
						writer.Write(contents);
						writer.Flush();

						stream.Seek(0, SeekOrigin.Begin);
						_DockPanel.LoadFromXml(stream, deserializeCallback);
					}
				}


				//There were issues before when dock panel state was saved, 
				//somehow files were saved without all the required docks.
				//Now we validate that all dock panels were loaded, if not we return to default.
				Type[] formsTypesToLoad = new[] {
					typeof(InspectionForm),
					typeof(MaintenanceForm),
					typeof(WorkOrderListForm),
					typeof(RetroForm),
					typeof(SignTraveler),
					typeof(DocsForm),
					typeof(ModuleMinimapForm),
					typeof(SignModuleForm),
					typeof(CustomFieldsForm)
				};

				// If any expected type never came through the callback, the saved XML is cleared
				// and the default layout is rebuilt, which disposes and replaces the forms already
				// restored. For example, XML holding every form except RetroForm stops this loop
				// at RetroForm.
				foreach (Type type in formsTypesToLoad)
				{
					if (!loadedFormTypes.Contains(type))
					{
						Trace.WriteLine("Reverting DockPanelState to default", nameof(SignModuleDockParent));
						_Settings.DockPanelStateXML = string.Empty;
						ApplyDefaultDockPanelState();
						break;
					}
				}
			}
			catch (Exception exc)
			{
				// A load failure is traced and handled in the same way: the XML is cleared so it
				// is not kept, and the default layout is applied.
				Trace.WriteLine($"Swallowed exception ({exc.GetType().Name}) Loading Saved DockPanelState: {exc.ToHumanReadableString()}", nameof(SignModuleDockParent));
				_Settings.DockPanelStateXML = string.Empty;
				ApplyDefaultDockPanelState();
			}
		}


		/// <summary>
		/// With no PR row selected, the support grid and its label are cleared and CurrentSupport
		/// is set to null under the hush key. Otherwise the traveler map is moved to the selected
		/// road, and that road's supports are loaded into the support grid.
		/// </summary>
		private void GetSelectedPR()
		{
			if (_SelectedPRDataGridView.SelectedRows.Count < 1)
			{
				_SelectedSupportsLabel.Text = "No selected supports";
				_SelectedSupportDataGridView.DataSource = null;
				using (new HushHelper(IGNORE_SELECTION_CHANGED))
				{
					_SignDataManager.CurrentSupport = null;
				}
				return;
			}

			PR pr = (PR)_SelectedPRDataGridView.SelectedRows[0].DataBoundItem;
			PRDetails details = new PRDetails(pr.PRNo, pr.Name);
			// Uses the field, not the lazy property, so the traveler form must already exist, as
			// it does once Form_Shown has applied the dock layout.
			_SignTravelerForm.PopulateMap(details);
			_SelectedSupportsLabel.Text = "Selected Supports on " + pr.Name.ToString();

			GetSelectedSupportsOnPR(pr);
		}

		/// <summary>
		/// Pushes the support grid's selected row into _SignDataManager. On first use it creates
		/// the manager and hooks its selection event; it does nothing when no row is selected.
		/// </summary>
		private void GetSelectedSupport()
		{
			if (_SelectedSupportDataGridView.SelectedRows.Count < 1)
			{
				return;
			}
			Support support = (Support)_SelectedSupportDataGridView.SelectedRows[0].DataBoundItem;

			if (_SignDataManager == null)
			{
				_SignDataManager = new SignDataManager(support, _SignModuleManager);
				_SignDataManager.SupportSelectionChanged += _SignDataManager_SupportSelectionChanged;
			}
			else
			{
				using (new HushHelper(IGNORE_SELECTION_CHANGED))
				{
					_SignDataManager.CurrentSupport = support;
				}
			}
		}

		/// <summary>
		/// Shows the supports for pr. The current support stays selected and scrolled into view
		/// when it belongs to that road; otherwise the first support is selected. A road not in
		/// _SupportsOnPRs changes nothing, not even _CurrentPR.
		/// </summary>
		private void GetSelectedSupportsOnPR(PR pr)
		{
			Support support = null;

			if (_SignDataManager != null && _SignDataManager.CurrentSupport != null)
			{
				support = _SignDataManager.CurrentSupport;
			}

			if (_SupportsOnPRs.ContainsKey(pr))
			{
				_CurrentPR = pr;
				_SelectedSupportDataGridView.DataSource = _SupportsOnPRs[pr];

				//select the first row
				_SelectedSupportDataGridView.ClearSelection();

				if (support != null && _SupportsOnPRs[pr].Contains(support))
				{
					int supportIndex = _SupportsOnPRs[pr].IndexOf(support);
					// The grid is bound to this same list, so the list index is the row index.
					_SelectedSupportDataGridView.Rows[supportIndex].Selected = true;

					if (!_SelectedSupportDataGridView.Rows[supportIndex].Displayed)
					{
						_SelectedSupportDataGridView.FirstDisplayedScrollingRowIndex = _SelectedSupportDataGridView.Rows[supportIndex].Index;
					}
				}
				else if (_SupportsOnPRs[pr].Count > 0)
				{
					_SelectedSupportDataGridView.Rows[0].Selected = true;
				}

				// Runs after the row selection so that CurrentSupport matches the highlighted row.
				// With an empty list, it returns without changing CurrentSupport.
				GetSelectedSupport();
			}
		}

		public void PopulateCustomFieldData()
		{
			SignCustomFieldsForm.PopulateData();
			SupportCustomFieldsForm.PopulateData();
		}

		/// <summary>
		/// Rebuilds _PRs and _SupportsOnPRs from the sign layer's selected UIDs in one database
		/// transaction. The UIDs are inserted into a session temp table, and
		/// dbo.SIGN_ListSelectedSupports is then read on the same transaction, so #foo exists for
		/// that call. Both collections are replaced with new instances, so any grid bound to them
		/// must be rebound.
		/// </summary>
		private void PopulatePRandSupportLists()
		{
			DALBase.ExecuteDbTransaction(delegate (DbTransaction transaction)
			{
				string Sql = "Create Table #foo (Uid [int]) ";
				DALUtils.Inline.ExecuteNonQuery(transaction, Sql);

				//there doesn't appear to be a way to do SqlBulkCopy with a transaction, so we're
				//going to do this way

				using (DbDataAdapter adapter = CoreUtils.GlobalUserInfo.ConnectionInfo.CreateDataAdapter())
				{
					using (DataTable Dt = new DataTable())
					{
						using (DbCommand cmq = transaction.CreateCommand())
						{
							cmq.CommandType = CommandType.Text;
							cmq.CommandText = "SELECT * FROM #foo";
							adapter.SelectCommand = cmq;
						}

						using (DbCommand cmi = transaction.CreateCommand())
						{
							cmi.CommandType = CommandType.Text;
							cmi.CommandText = "INSERT INTO #foo (Uid) VALUES (@uid)";
							cmi.AddParameter("@uid", DbType.Int32).SourceColumn = "Uid";
							adapter.InsertCommand = cmi;
						}

						// Filling from the empty temp table gives Dt its Uid column, so new rows
						// can be added with that schema.
						adapter.Fill(Dt);

						foreach (int uid in this._SignLayer.SelectedUIDs)
						{
							DataRow Dr = Dt.NewRow(); 
							Dr["Uid"] = uid;
							Dt.Rows.Add(Dr);
						}

						// Update sends each added row through the INSERT command. UpdatedRowSource
						// None skips reading values back into Dt, and UpdateBatchSize 0 lets the
						// adapter batch as many inserts as the provider allows.
						adapter.InsertCommand.UpdatedRowSource = UpdateRowSource.None;
						adapter.UpdateBatchSize = 0;
						adapter.Update(Dt);
					}
				}

				_PRs = new BindingList<PR>();
				_SupportsOnPRs = new Dictionary<PR, BindingList<Support>>();

				PR curPR = null;

				BindingList<Support> curSupports = null;

				using (DataTable Dt = DALUtils.Procs.GetDataTable(transaction, "dbo.SIGN_ListSelectedSupports"))
				{
					foreach (DataRow Dr in Dt.Rows)
					{
						int PRNo = (int)Dr["PRNo"];
						string FullName = Dr["FullName"].ToSafeString();
						int supportID = (int)Dr["ID"];

						// curPR and curSupports carry over from row to row: a new PR and list are
						// made only when the road number is not yet in _PRs, and each support is
						// added to the current list. For example, rows (PR 10, support 1), (10,
						// 2), (20, 3) give _PRs [10, 20] with supports 10: [1, 2] and 20: [3].
						if (!_PRs.Contains(PRNo))
						{
							curPR = new PR(PRNo, FullName);
							_PRs.Add(curPR);
						}

						if (!_SupportsOnPRs.ContainsKey(curPR))
						{
							curSupports = new BindingList<Support>();
							_SupportsOnPRs.Add(curPR, curSupports);
						}

						Support support = PCL.OM.Support.Create(supportID);

						// The first support read creates _SignDataManager if none exists yet, and
						// its selection handler is hooked at that point.
						if (_SignDataManager == null)
						{
							_SignDataManager = new SignDataManager(support, _SignModuleManager);
							_SignDataManager.SupportSelectionChanged += _SignDataManager_SupportSelectionChanged;
						}

						curSupports.Add(support);
					}
				}
			}, CoreUtils.GlobalUserInfo.ConnectionInfo);
		}

		/// <summary>
		/// Flags the minimap for a full rebuild when a data manager exists, then makes the support
		/// from info.FeatureID current. Outside loading, it also selects info.PRNo in the PR grid
		/// and reloads that road's supports.
		/// </summary>
		public void SetCurrentModuleInfo(ModuleInfo info)
		{
			//Need to trigger to redo minimap
			if (_SignDataManager != null)
				_SignDataManager.MiniMapRebuildAll = true;

			SetSelectedSupport(info.FeatureID);

			if (info.PRNo > 0 && !_Loading)
			{
				PR pr = info.PRNo;
				SelectPRinGrid(pr);
				GetSelectedPR();
			}
		}

		private void SetSelectedSupport(int supportID)
		{
			// Zero means no feature was given, so the current support and _CurrentPR are left as
			// they are.
			if (supportID == 0)
				return;

			Support support = PCL.OM.Support.Create(supportID);
			SetSelectedSupport(support);
		}

		private void SetSelectedSupport(Support support)
		{
			if (_SignDataManager == null)
			{
				_SignDataManager = new SignDataManager(support, _SignModuleManager);
			}
			else
			{
				using (new HushHelper(IGNORE_SELECTION_CHANGED))
				{
					_SignDataManager.CurrentSupport = null;
					_SignDataManager.CurrentSupport = support;
				}
			}
			// _CurrentPR is rebuilt from the support's road, so it follows the support whichever
			// branch ran.
			_CurrentPR = new PR(_SignDataManager.CurrentSupport.PR, _SignDataManager.CurrentSupport.PR.Name);
		}

		/// <summary>
		/// Highlights pr's row and scrolls it into view when it is off screen. It relies on the PR
		/// grid being bound to _PRs, so the list index is the row index. It does not clear other
		/// selections itself.
		/// </summary>
		private void SelectPRinGrid(PR pr)
		{
			//select the row for their current id
			int row = _PRs.IndexOf(pr);
			_SelectedPRDataGridView.Rows[row].Selected = true;

			if (!_SelectedPRDataGridView.Rows[row].Displayed)
			{
				_SelectedPRDataGridView.FirstDisplayedScrollingRowIndex = _SelectedPRDataGridView.Rows[row].Index;
			}
		}	

		/// <summary>
		/// Moves the support-grid selection to another row (the last one, or the first when the
		/// last was selected) and back again, pushing each row into _SignDataManager. It then
		/// reloads the lists from the database and makes current the entry at the same position in
		/// the current road's new list. For example, with three rows and row 1 selected, it selects
		/// row 2, then row 1 again.
		/// </summary>
		public void RefreshSelectionData()
		{
			//Select a different row so that we can go back and be sure the numbers are correct.
			int currentSelection = 0;
			for (int i = 0; i < _SelectedSupportDataGridView.Rows.Count; i++)
			{
				if (_SelectedSupportDataGridView.Rows[i].Selected)
				{
					currentSelection = i;
					if (i != _SelectedSupportDataGridView.Rows.Count - 1)
					{
						_SelectedSupportDataGridView.ClearSelection();
						_SelectedSupportDataGridView.Rows[_SelectedSupportDataGridView.Rows.Count - 1].Selected = true;

						GetSelectedSupport();
					}
					else
					{
						_SelectedSupportDataGridView.ClearSelection();
						_SelectedSupportDataGridView.Rows[0].Selected = true;
						GetSelectedSupport();

					}
					break;
				}
			}

			_SelectedSupportDataGridView.ClearSelection();
			_SelectedSupportDataGridView.Rows[currentSelection].Selected = true;
			GetSelectedSupport();

			PopulatePRandSupportLists();
			// The entry at this index in the rebuilt list becomes current, and this set is not
			// under the hush key.
			int supportNumber = _SupportsOnPRs[_CurrentPR].IndexOf(_SignDataManager.CurrentSupport);
			_SignDataManager.CurrentSupport = _SupportsOnPRs[_CurrentPR][supportNumber];
		}

		#endregion Private Methods

		/// <summary>
		/// Identifies this dock parent as belonging to the Sign module.
		/// </summary>
		public RoadsoftModuleType Module
		{
			get { return RoadsoftModuleType.Sign; }
		}

		/// <summary>
		/// Records only whether the window is floating or docked as a document; other dock states
		/// leave the setting unchanged. For example, Float stores true, Document stores false, and
		/// DockLeft returns early.
		/// </summary>
		private void Form_DockStateChanged(object sender, EventArgs e)
		{
			IModuleDockParent form = (IModuleDockParent)sender;
			if (form.DockState != DockState.Float && form.DockState != DockState.Document)
			{
				return;
			}

			_Settings.FormStateIsFloating = (form.DockState == DockState.Float);
		}

		/// <summary>
		/// Looks up in SIGN_Support the road of the support behind the last selected UID, and makes
		/// the matching entry in _PRs current. Nothing changes when _PRs is empty, nothing is
		/// selected or no entry matches.
		/// </summary>
		public void UpdateSelectedGrid_OnMapLayerSelectionChanged(object sender, EventArgs e)
		{
			if (_PRs.Count == 0)
				return;

			List<int> selectedUIDs = _SignLayer.SelectedUIDs.ToList();

			if (selectedUIDs.Count > 0)
			{
				string sql = string.Format(@"SELECT PRNo
                            FROM dbo.SIGN_Support
                            WHERE ID = {0}", _SignLayer.GetIDForUID(selectedUIDs.Last()));

				DataTable Dt = DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, sql);

				if (Dt.Rows.Count > 0)
				{
					foreach (PR pr in _PRs)
					{
						if (pr.PRNo == (int)Dt.Rows[0][0])
						{
							_CurrentPR = pr;
							break;
						}

					}
				}
			}
		}

		/// <summary>
		/// These two methods act only when the sign form already exists, so they do not create it.
		/// </summary>
		public void UpdateSignFormSignFieldsVisibility()
		{
			if(_SignModuleForm != null)
				_SignModuleForm.UpdateSignGrid();
		}
		public void UpdateSignFormSupportFieldsVisibility()
		{
			if (_SignModuleForm != null)
				SignModuleForm.UpdateSupportGrid();
		}

		// Added so we clean up environment when window is closed.
		protected override void Dispose(bool disposing)
		{
			// The layer handlers are removed first. Clearing ViewManager then cascades to
			// CurrentView and SignLayer. Each child form is then disposed and nulled through its
			// property in its own try block, so a failure is traced and the remaining forms are
			// still handled.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}

				if (this._SignLayer != null)
				{
					this._SignLayer.SelectionChanged -= _SignLayer_SelectionChanged;
					this.SignLayer.LayerDataUpdated -= SignLayer_LayerDataUpdated;
				}

				//We need to do this so we can remove the view later.. which has been a problem.
				try 
				{
					ViewManager = null;
				}
				catch (Exception ex)
				{ 
					Trace.WriteLine($"Swallowed exception ({ex.GetType().Name}) tryign to set ViewManager to null: {ex.ToHumanReadableString()}", nameof(SignModuleDockParent));
				}

				//unhook from outbound events
				try
				{
					if (_SignDataManager != null)
						_SignDataManager.SupportSelectionChanged -= _SignDataManager_SupportSelectionChanged;
				}
				catch (Exception ex)
				{
					Trace.WriteLine($"Swallowed exception ({ex.GetType().Name}) Unhooking SignDataManager.SupportSelectionChanged: {ex.ToString()}", nameof(SignModuleDockParent));
				}

				try
				{
					if (_DocsForm != null)
						_DocsForm.Dispose();

					DocsForm = null;
				}
				catch (Exception ex)
				{
					Trace.WriteLine($"Swallowed exception ({ex.GetType().Name}) trying to close/dispose the DocsForm: {ex.ToHumanReadableString()}", nameof(SignModuleDockParent));
				}

				try
				{
					if (_InspectionForm != null)
						_InspectionForm.Dispose();
					InspectionForm = null;
				}
				catch (Exception ex)
				{
					Trace.WriteLine($"Swallowed exception ({ex.GetType().Name}) trying to close/dispose the InspectionForm: {ex.ToHumanReadableString()}", nameof(SignModuleDockParent));
				}

				try
				{
					if (_MaintenanceForm != null)
						_MaintenanceForm.Dispose();

					MaintenanceForm = null;
				}
				catch (Exception ex)
				{
					Trace.WriteLine($"Swallowed exception ({ex.GetType().Name}) trying to close/dispose the MaintenanceForm: {ex.ToHumanReadableString()}", nameof(SignModuleDockParent));
				}

				try
				{
					if (_RetroForm != null)
						_RetroForm.Dispose();
					RetroForm = null;
				}
				catch (Exception ex)
				{
					Trace.WriteLine($"Swallowed exception ({ex.GetType().Name}) trying to close/dispose the RetroForm: {ex.ToHumanReadableString()}", nameof(SignModuleDockParent));
				}
				
				try
				{
					if (_SupportCustomFieldsForm != null)
						_SupportCustomFieldsForm.Dispose();
					SupportCustomFieldsForm = null;
				}
				catch (Exception ex)
				{
					Trace.WriteLine($"Swallowed exception ({ex.GetType().Name}) trying to close/dispose the SupportCustomFieldsForm: {ex.ToHumanReadableString()}", nameof(SignModuleDockParent));
				}

				try
				{
					if (_SignCustomFieldsForm != null)
						_SignCustomFieldsForm.Dispose();
					SignCustomFieldsForm = null;
				}
				catch (Exception ex)
				{
					Trace.WriteLine($"Swallowed exception ({ex.GetType().Name}) trying to close/dispose the SignCustomFieldsForm: {ex.ToHumanReadableString()}", nameof(SignModuleDockParent));
				}
				
				try
				{
					if (_SignModuleForm != null)
						_SignModuleForm.Dispose();
					// Going through the setter also removes the four SignModuleForm handlers.
					SignModuleForm = null;
				}
				catch (Exception ex)
				{
					Trace.WriteLine($"Swallowed exception ({ex.GetType().Name}) trying to close/dispose the SignModuleForm: {ex.ToHumanReadableString()}", nameof(SignModuleDockParent));
				}

				try
				{
					if (_SignTravelerForm != null)
						_SignTravelerForm.Dispose();
					SignTravelerForm = null;
				}
				catch (Exception ex)
				{
					Trace.WriteLine($"Swallowed exception ({ex.GetType().Name}) trying to close/dispose the SignTravelerForm: {ex.ToHumanReadableString()}", nameof(SignModuleDockParent));
				}

				try
				{
					if (_MinimapForm != null) _MinimapForm.Dispose();
					MinimapForm = null;
				}
				catch (Exception ex)
				{
					Trace.WriteLine($"Swallowed exception ({ex.GetType().Name}) trying to close/dispose the MinimapForm: {ex.ToHumanReadableString()}", nameof(SignModuleDockParent));
				}

				try
				{
					if (_WorkOrderListForm != null) _WorkOrderListForm.Dispose();
					WorkOrderListForm = null;
				}
				catch (Exception ex)
				{
					Trace.WriteLine($"Swallowed exception ({ex.GetType().Name}) trying to close/dispose the WorkOrderListForm: {ex.ToHumanReadableString()}", nameof(SignModuleDockParent));
				}

			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// These explicit interface members pass DockState and DockStateChanged through to the base
		/// dockable form, so callers holding IModuleDockParent see the same state and event.
		/// </summary>
		DockState IModuleDockParent.DockState
		{
			get { return base.DockState; }
		}

		event EventHandler IModuleDockParent.DockStateChanged
		{
			add { base.DockStateChanged += value; }
			remove { base.DockStateChanged -= value; }
		}
	}
}
