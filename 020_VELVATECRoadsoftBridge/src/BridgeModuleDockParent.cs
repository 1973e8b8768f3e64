/*
 * Shows a dockable bridge-module window with two grids above a dock panel: the roads (PRs) that
 * carry the bridges selected on the map's bridge layer, and the selected bridges on the chosen
 * road. Form_Load finds the bridge layer, fills _PRs and _BridgesOnPRs from the database and
 * creates the BridgeDataManager that the lazily built child forms share; Form_Shown restores the
 * saved layout, makes the first PR and bridge selection, and only then listens for data-manager
 * selection changes. From there, a change to the map selection rebuilds both lists, a click on a
 * PR row rebinds the bridge grid, and the chosen bridge becomes the data manager's
 * CurrentBridgeData. A HushHelper key stops this window from reacting to bridge changes it makes
 * itself. On closing, form and dock state are written back to the module settings, and Dispose
 * detaches every handler this window attached.
 */
using DALRINOR.Common.Extensions;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Roadsoft.Shared.PCL;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.Bridge.OM;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.OM;
using VELVATEC.Tatuk;
using WeifenLuo.WinFormsUI.Docking;

namespace VELVATEC.Roadsoft.Bridge
{
	public class BridgeModuleDockParent : RSLDCBaseDockableForm, IModuleDockParent
	{
		public RoadsoftModuleType Module
		{
			get { return RoadsoftModuleType.Bridge; }
		}
		/// <summary>
		/// Hush key used around the window's own CurrentBridgeData writes; while it is held,
		/// _BridgeDataManager_BridgeSelectionChanged returns at once.
		/// </summary>
		public const string IGNORE_SELECTION_CHANGED = "IgnoreSelectionChanged";
		
		#region Fields
		
		private PR _CurrentPR;
		private bool _ReadOnly;
		/// <summary>
		/// True from the start of Form_Load until the finally block of Form_Shown; while it is set,
		/// SetCurrentModuleInfo does not touch the PR grid.
		/// </summary>
		private bool _Loading;
		private BridgeModuleManager _ModuleManager;
		private ViewManager _ViewManager;
		private BridgeModuleSettings _Settings;
		private ModuleInfo _ModuleInfo;
		private BuiltinMapLayer _BridgeLayer;
		private BridgeDataManager _BridgeDataManager;
		/// <summary>
		/// Rebuilt by each PopulatePRandBridgeLists call, holding one entry per road in the order
		/// its first bridge came back from the query; it is the PR grid's DataSource.
		/// </summary>
		private BindingList<PR> _PRs;
		/// <summary>
		/// Bridges grouped by road, keyed by the PR objects held in _PRs; each list is bound
		/// directly as the bridge grid's DataSource, so row indexes equal list indexes.
		/// </summary>
		private Dictionary<PR, List<VELVATEC.Roadsoft.Bridge.OM.Bridge>> _BridgesOnPRs;

		private DocsForm _DocsForm;
		private ModuleMinimapForm _MinimapForm;
		private BridgeDataForm _ModuleForm;
		private BridgeInspectionListForm _InspectionListForm;
		private BridgeMaintenanceListForm _MaintenanceListForm;

        #endregion
        #region Form child objects

        /// <summary>
        /// Each child-form getter builds its form on first read from the shared _BridgeDataManager,
        /// which is only set in Form_Load, so the forms must not be read before then.
        /// </summary>
        private DocsForm DocsForm
		{
			get 
			{
				if (_DocsForm == null)
					DocsForm = new DocsForm(_BridgeDataManager, _ModuleManager, _ViewManager);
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

		private BridgeInspectionListForm InspectionForm
		{
			get
			{
				if (_InspectionListForm == null)
					InspectionForm = new BridgeInspectionListForm(_BridgeDataManager);
				return _InspectionListForm; 
			}
			set
			{
                if (_InspectionListForm != value)
                {
                    _InspectionListForm = value;
                }
			}
		}

		private BridgeMaintenanceListForm MaintenanceForm
		{
			get
			{
				if (_MaintenanceListForm == null)
					MaintenanceForm = new BridgeMaintenanceListForm(_BridgeDataManager);
				return _MaintenanceListForm;
			}
			set
			{
                if (_MaintenanceListForm != value)
                {
                    _MaintenanceListForm = value;
                }
			}
		}
		private ModuleMinimapForm MinimapForm
		{
			get
			{
				if (_MinimapForm == null)
				{
					ModuleMinimap minimap =
							 new ModuleMinimap(_BridgeDataManager, _BridgeDataManager, _ModuleManager, _ViewManager, _BridgeLayer);
					MinimapForm = new ModuleMinimapForm(minimap);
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
		private BridgeDataForm ModuleForm
		{
			get
			{
				if (_ModuleForm == null)
					ModuleForm = new BridgeDataForm(_BridgeDataManager, _ReadOnly);
				return _ModuleForm;
			}
			// Swapping the form moves the PrintBridgeRequested subscription from the old instance
			// to the new one, so assigning null (as Dispose and ApplyDefaultDockPanelState do)
			// detaches it.
			set
			{
				if (_ModuleForm != value)
				{
					if (_ModuleForm != null)
					{
						_ModuleForm.PrintBridgeRequested -= this._BridgeForm_PrintBridgeRequested;
					}
					_ModuleForm = value;
					if (_ModuleForm != null)
					{
						_ModuleForm.PrintBridgeRequested += this._BridgeForm_PrintBridgeRequested;
					}
				}
			}
		}

        #endregion

        #region Properties

        /// <summary>
        /// Tracks the view manager's Disposed event so this window drops its reference when the
        /// view manager goes away; the setter attaches to the new instance and detaches from the
        /// old one.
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
						_ViewManager.Disposed -= this._ViewManager_Disposed;
                    }

					_ViewManager = value;

					if (_ViewManager != null)
					{
						_ViewManager.Disposed += this._ViewManager_Disposed;
                    }
				}
			}
		}

		public void SetCurrentModuleInfo(ModuleInfo info)
		{
			//shut off mini map office reporting 
			if (_BridgeDataManager != null)
			{
				// Skipped while the data manager does not exist yet.
				_BridgeDataManager.MiniMapRebuildAll = true;
			}

			// A FeatureID of 0 leaves the current bridge unchanged; otherwise the bridge is looked
			// up in _BridgesOnPRs under a PR built from PRNo, and _CurrentPR is set from it.
			this.SetSelectedBridge(info.PRNo, info.FeatureID);
			
				// Only a positive PRNo outside loading moves the grid; Form_Load does its own grid
				// selection afterwards.
				if(info.PRNo > 0 && !this._Loading)
				{
					PR prInfo = (PR)info.PRNo;
					SelectPRinGrid(prInfo);
					GetSelectedPR();
				}
        }

		#endregion

		/// <summary>
		/// Only stores collaborators and wires events; the map layer, lists and data manager do not
		/// exist until Form_Load runs.
		/// </summary>
		internal BridgeModuleDockParent(BridgeModuleManager moduleManager, ViewManager viewManager, BridgeModuleSettings settings, ModuleInfo moduleInfo)
		{
			InitializeComponent();
			DALRINOR.DockPanelSuite.ThemeUtils.SetDockPanelGlobalTheme(this);

			_ModuleManager = moduleManager;

			_SelectedBridgeDataGridView.AutoGenerateColumns	= false;

			_SelectedPRDataGridView.AutoGenerateColumns		= false;

			_Settings = settings;

			// This sets up the ViewManager
			this.ViewManager = viewManager;

			_ModuleInfo = moduleInfo;

			// Always true here, so every BridgeDataForm this window builds is created read-only.
			_ReadOnly = true;

			this.Load += new EventHandler(this.Form_Load);
			this.Shown	+= new EventHandler(this.Form_Shown);

			// The lambda reads _ViewManager when the form closes, not when it is built.
			this.FormClosed	+= (o,e)	=>
				{
					_ViewManager.RequestShowMapForms(); // show any map forms that we may have hidden
				};

			this.FormClosing					+= new FormClosingEventHandler(this.Form_FormClosing);
			_SelectedPRDataGridView.MouseDown		+= new MouseEventHandler(_SelectedPRDataGridView_MouseDown);
			_SelectedBridgeDataGridView.MouseDown	+= new MouseEventHandler(_SelectedBridgeDataGridView_MouseDown);
		}

		#region Events

		public event PrintBridgeRequestedEventHandler PrintBridgeRequested;

		private void OnPrintBridgeRequested(int structureNumber)
		{
			// The delegate is copied to a local first so a handler removed between the null check
			// and the call cannot leave a null to invoke.
			PrintBridgeRequestedEventHandler handler = PrintBridgeRequested;
			if (handler != null)
				handler(structureNumber);
		}

		private void _BridgeForm_PrintBridgeRequested(int structureNumber)
		{
			OnPrintBridgeRequested(structureNumber);
		}

		/// <summary>
		/// Re-syncs the bridge grid when the data manager's current bridge changes from somewhere
		/// other than this window, selecting and scrolling to that bridge if it lies on _CurrentPR.
		/// </summary>
		private void _BridgeDataManager_BridgeSelectionChanged(object sender, EventArgs e)
		{
			if (HushHelper.IsKeyHushed(IGNORE_SELECTION_CHANGED))
				return;

			// The grid object itself also serves as a hush key, alongside the string key.
			if (HushHelper.IsKeyHushed(this._SelectedBridgeDataGridView))
				return;

			if( ((BridgeDataManager)sender).CurrentBridgeData == null)
			{
				return;
            }

			if (this._CurrentPR == null)
			{
				return;
			}

	
				if(this._BridgesOnPRs.ContainsKey(this._CurrentPR))
				{
					// Clearing DataSource first makes the grid bind the list afresh rather than
					// receive the reference it already holds.
					this._SelectedBridgeDataGridView.DataSource = null;
					this._SelectedBridgeDataGridView.DataSource = this._BridgesOnPRs[this._CurrentPR];
					
					this._SelectedBridgeDataGridView.ClearSelection();

					// A bridge on another road leaves the grid with no selected row.
					if(this._BridgeDataManager.CurrentBridgeData != null && _BridgesOnPRs[this._CurrentPR].Contains(this._BridgeDataManager.CurrentBridgeData))
					{
						int index = _BridgesOnPRs[this._CurrentPR].IndexOf(this._BridgeDataManager.CurrentBridgeData);
						this._SelectedBridgeDataGridView.Rows[index].Selected = true;
						if (!_SelectedBridgeDataGridView.Rows[index].Displayed)
						{
							var scroller = _SelectedBridgeDataGridView.Rows[index];
							_SelectedBridgeDataGridView.FirstDisplayedScrollingRowIndex = scroller.Index;
						}
					}
				}
			
		}

		/// <summary>
		/// Get the currently selected PR from the Bridge layer and use it to find the 
		/// correct PR in PR list / and the Bridges on that PR. This uses the logic from
		/// ModuleManagerBase.GetCurrentPR, but has to create a new instance of logic, because
		/// there are two underlying data models, but only one show at any time so there is fork of code
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _BridgeLayer_SelectionChanged(object sender, EventArgs e)
		{
			// Runs whenever the map selection changes: rebuild the lists, let
			// UpdateSelectedGrid_OnMapLayerSelectionChanged set _CurrentPR to the road of the last
			// selected UID, then rebind and reselect on the UI thread.
			try
			{			
				PopulatePRandBridgeLists();

				//we send it to the main app too here, like other modules do
				this.UpdateSelectedGrid_OnMapLayerSelectionChanged(sender, e);

				// Captured before the UI-thread work so the lambda uses the PR chosen by the
				// update above.
				var pr = this._CurrentPR;

				// Clear if no selected PRs

				this.DoOnUIThread(() =>
				{
					// The new _PRs list is bound to the grid here, so rows line up with the
					// freshly rebuilt lists.
					this._SelectedPRDataGridView.DataSource = this._PRs;

					this._SelectedPRDataGridView.ClearSelection();
					if (_PRs.Contains(pr))
					{
						this.SelectPRinGrid(pr);
                    }
                    else 
					{
						// When the current road is gone from the list, the top road is taken
						// instead; when no roads remain the window closes, since nothing is left
						// to show.
						if (_PRs.Count > 0)
						{
							this._SelectedPRDataGridView.Rows[0].Selected = true;
						}
						else
						{
							this.Close();
							return;
						}
					}

					GetSelectedPR();
				}, false);
			}
			catch (Exception ex)
			{
				ex.DisplayException(this);
			}
		}

		/// <summary>
		/// Clicking an unselected row makes its bridge current; clicking column 0 (the image
		/// column) asks whether to drop the current bridge from the map selection; clicking any
		/// other cell of a row that is already selected flashes that bridge on the map.
		/// </summary>
		private void _SelectedBridgeDataGridView_MouseDown(object sender, MouseEventArgs e)
		{
			try
			{
				// Nothing happens while no bridge row is selected, even if the click lands on a
				// row.
				if (_SelectedBridgeDataGridView.SelectedRows.Count < 1)
					return;

				DataGridView.HitTestInfo hit = _SelectedBridgeDataGridView.HitTest(e.X, e.Y);
				if (hit.RowIndex == -1)
					return;

				// Read before the selection changes so that the first click on a row only selects
				// it and does not also flash it.
				bool alreadySelected = _SelectedBridgeDataGridView.Rows[hit.RowIndex].Selected;

				if (!alreadySelected)
				{
					_SelectedBridgeDataGridView.ClearSelection();
					_SelectedBridgeDataGridView.Rows[hit.RowIndex].Selected = true;
					GetSelectedBridge();
				}

				// First column removes the bridge from the map selection
				if (hit.ColumnIndex == 0 && hit.RowIndex > -1)
				{
					// Removal acts on CurrentBridgeData, which the lines above have just made the
					// clicked bridge.
					if (MessageBox.Show(this, "Remove Bridge from selection?", "Remove Selection", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
					{
						_BridgeLayer.DeselectShape(_BridgeDataManager.CurrentBridgeData.UID);
						// With no bridge row left selected, the module manager's map layer is
						// redrawn instead of the bridge layer.
						if (_SelectedBridgeDataGridView.SelectedRows.Count < 1)
						{
							((ModuleManagerBase)_Settings.ModuleManager).MapLayer.Update();
							return;
						}
						_BridgeLayer.Update();
					}
				}
				else if (alreadySelected)
				{
					_BridgeLayer.FlashShape(_BridgeDataManager.CurrentBridgeData.UID);
				}
			}
			catch (Exception ex)
			{
				ex.DisplayException(this);
			}
		}

		/// <summary>
		/// Selecting a different PR row rebinds the bridge grid through GetSelectedPR; clicks on
		/// the row already selected or outside any row are ignored.
		/// </summary>
		private void _SelectedPRDataGridView_MouseDown(object sender, MouseEventArgs e)
		{
			try
			{
				DataGridView.HitTestInfo hit = _SelectedPRDataGridView.HitTest(e.X, e.Y);
				if (hit.RowIndex == -1)
					return;

				if (_SelectedPRDataGridView.Rows[hit.RowIndex].Selected)
					return;

				_SelectedPRDataGridView.ClearSelection();
				_SelectedPRDataGridView.Rows[hit.RowIndex].Selected = true;
				GetSelectedPR();
			}
			catch (Exception ex)
			{
				ex.DisplayException(this);
			}
		}

		/// <summary>
		/// Setting the property to null also detaches this handler from the disposed instance.
		/// </summary>
		private void _ViewManager_Disposed(object sender, EventArgs e)
		{
			try
			{
				this.ViewManager = null;
			}
			catch (Exception ex)
			{
				ex.DisplayException(this);
			}
		}

        #endregion

        #region Form overrides

        /// <summary>
        /// Dispose our resources.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
		{
			// Each unhook has its own try block, so a failure in one is traced and the rest still
			// run before base.Dispose.
			try
			{
				// Clear any events pointed at me
				if (_BridgeDataManager != null)
				{
					this._BridgeDataManager.BridgeSelectionChanged -= this._BridgeDataManager_BridgeSelectionChanged;
				}
			}
			catch (Exception ex)
			{
				Trace.WriteLine(String.Format("Swallowed exception ({0}) unloading BridgeDataManager: {1}", ex.GetType().Name, ex), this.GetType().Name);
            }
			
			try
			{
				if (this._ViewManager != null)
				{
					this.ViewManager = null;
				}
			}
			catch (Exception ex)
			{
				Trace.WriteLine(String.Format("Swallowed exception ({0}) unloading ViewManager: {1}", ex.GetType().Name, ex), this.GetType().Name);
            }

			// A newly built delegate over the same method and target removes the handler Form_Load
			// attached.
			if (this._BridgeLayer != null)
			{
				this._BridgeLayer.SelectionChanged -= new EventHandler(_BridgeLayer_SelectionChanged);
            }

			try
			{
				// Assigning through the properties rather than the fields runs their setters,
				// which detach ModuleForm's print event.
				if (this._ModuleForm != null)
				{
					this.ModuleForm = null;
				}
			}
			catch (Exception ex)
			{
				Trace.WriteLine(String.Format("Swallowed exception ({0}) unloading ModuleForm: {1}", ex.GetType().Name, ex), this.GetType().Name);
            }
			
			try
			{
				if (this._MaintenanceListForm != null)
				{
					this.MaintenanceForm = null;
				}
			}
			catch (Exception ex)
			{
				Trace.WriteLine(String.Format("Swallowed exception ({0}) unloading MaintenanceForm: {1}", ex.GetType().Name, ex), this.GetType().Name);
            }

			try
			{
				if (this._InspectionListForm != null)
				{
					this.InspectionForm = null;
				}
			}
			catch (Exception ex)
			{
				Trace.WriteLine(String.Format("Swallowed exception ({0}) unloading InspectionForm: {1}", ex.GetType().Name, ex), this.GetType().Name);
            }

			try
			{
				if (this._MinimapForm != null)
				{
					this.MinimapForm = null;
				}
			}
			catch (Exception ex)
			{
				Trace.WriteLine(String.Format("Swallowed exception ({0}) unloading MinimapForm: {1}", ex.GetType().Name, ex), this.GetType().Name);
            }
			
			if (disposing)
			{
				if (this.components != null)
				{
					this.components.Dispose();
                }
            }
			
			base.Dispose(disposing);
		}

		/// <summary>
		/// Saves the form's placement and the dock layout into _Settings, where Form_Shown and
		/// ApplySavedDockPanelState read them back the next time the window opens.
		/// </summary>
		private void Form_FormClosing(object sender, FormClosingEventArgs e)
		{
			try
			{
				// Unbind the Form State.  This writes State out so we can pick on it later
				this._Settings.ModuleFormState.BindTo(null);

				// Persist the DockPanel state.  (It's not completely readable, but it is persistable)
				// The file IO here doesn't seem to be 100% reliable, so write with an exception handler
				string    tempFile	= CoreUtils.LocalAppDataPath + Path.GetFileName(Path.GetTempFileName());
				// The DockPanel saves its layout to a file, so the XML round-trips through a file
				// under the local app-data path and is then stored as a string.
				try
				{
					this._DockPanel.SaveAsXml(tempFile);
					string    dockPanelXML  = File.ReadAllText(tempFile);
					this._Settings.DockPanelStateXML = dockPanelXML;
					
				}
				finally
				{
					// The file is deleted even when saving or reading fails; a failed delete is
					// only traced.
					try
					{
						// Remove the temporary file
						File.Delete(tempFile);
					}
					catch (Exception fileDeleteException)
					{
						Trace.WriteLine("Swallowed exception (" + fileDeleteException.GetType().Name + ") trying to delete temp dockpanel state persistance file: " + tempFile + " : " + fileDeleteException.ToHumanReadableString(), this.GetType().Name);
					}
				}
			}
			catch (Exception ex)
			{
				ex.DisplayException(this);
			}
		}

        /// <summary>
        /// Setup our form after load.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Form_Load(object sender, EventArgs e)
		{
			// Any failure here, including a current view with no bridge layer, is shown to the
			// user and closes the window.
			try
			{
				this._Loading = true;
				// Bridge layer.
				this._BridgeLayer = this._ViewManager.CurrentView.MapLayers[RoadsoftLayerType.Bridge] as BuiltinMapLayer;
				if (this._BridgeLayer == null)
				{
					throw new BridgeModuleException("Bridge layer not loaded in current view!");
                }

				// Attached before the lists are filled, so later map selection changes rebuild
				// them.
				this._BridgeLayer.SelectionChanged += new EventHandler(_BridgeLayer_SelectionChanged);

				//populate the Datagrid

				PopulatePRandBridgeLists();

				// Bridge data manager.
				this._BridgeDataManager = new BridgeDataManager(this._ViewManager, this._ModuleManager);

				// Binds the list that PopulatePRandBridgeLists just created; SetCurrentModuleInfo
				// below looks bridges up in _BridgesOnPRs, so the lists must be filled first.
				this._SelectedPRDataGridView.DataSource = _PRs;

				if (_ModuleInfo != null)
				{
					// With _Loading still true, this sets the current bridge and _CurrentPR (when a
					// feature is given) but leaves grid selection to the lines below.
					this.SetCurrentModuleInfo(_ModuleInfo);
					this._SelectedPRDataGridView.ClearSelection();
					if (this._CurrentPR != null)
					{
						this.SelectPRinGrid(this._CurrentPR);
					}
					else if (this._PRs.Count > 0)
					{
						this._SelectedPRDataGridView.Rows[0].Selected = true;
					}
				}
				else if (this._SelectedBridgeDataGridView.RowCount > 0)
				{
					this._SelectedPRDataGridView.Rows[0].Selected = true;
				}
			}
			catch (Exception ex)
			{
				ex.DisplayException(this);
				this.Close();
			}
		}

		/// <summary>
		/// Show form.
		/// </summary>
		private void Form_Shown(object sender, EventArgs e)
		{
			// Order matters: the layout must be applied before GetSelectedPR, and the data-manager
			// handler is attached last so the initial selection made here does not come back into
			// it.
			try
			{
				// Bind the Form State.  This automagically sets it to where it last was; for the world to see.
				this._Settings.ModuleFormState.BindTo(this);
				this._Settings.ModuleFormState.Apply();

				// Builds the child forms through the lazy properties, which by now have a data
				// manager.
				this.ApplySavedDockPanelState();

				this.GetSelectedPR();
				
				this._BridgeDataManager.BridgeSelectionChanged += new EventHandler(this._BridgeDataManager_BridgeSelectionChanged);
			}
			catch (Exception ex)
			{
				ex.DisplayException(this);
			}
			finally
			{
				// Clears the loading flag even when showing fails, so later module-info calls can
				// move the grid.
				this._Loading = false;
            }
		}
		
        #endregion

        #region DockPanel


        /// <summary>
        /// Throws away any existing child forms and docks fresh ones in the default layout.
        /// </summary>
        private void ApplyDefaultDockPanelState()
		{
			Trace.WriteLine("Applying default Dock Panel state", this.GetType().Name);

			// Each form is disposed and its field cleared so the getters below build new
			// instances; clearing ModuleForm also detaches its print event.
			if (_ModuleForm != null)
			{
				_ModuleForm.Dispose();
				ModuleForm = null;
			}
			if(_InspectionListForm != null)
			{
				_InspectionListForm.Dispose();
				InspectionForm = null;
			}
			if(_MaintenanceListForm != null)
			{
				_MaintenanceListForm.Dispose();
				MaintenanceForm = null;
			}
            if (_MinimapForm != null)
			{
				_MinimapForm.Dispose();
				MinimapForm = null;
			}
			if(_DocsForm != null)
			{
				_DocsForm.Dispose();
				DocsForm = null;
            }


            //show them in proper order after reload (first shown goes on right so this is right to left if
            //they use default location
            InspectionForm.Show(_DockPanel, DockState.DockRight);
			MaintenanceForm.Show(_DockPanel, DockState.DockRight);
			ModuleForm.Show(_DockPanel);
			MinimapForm.Show(_DockPanel, DockState.DockLeftAutoHide);
			DocsForm.Show(_DockPanel, DockState.DockRightAutoHide);
			



			// pick an initial form to display - most important form to user
			InspectionForm.Show();

		}

		/// <summary>
		/// Load previously saved dockpanel state if it loads a XML file,
		/// picks up the known form types by their Class FullNames and 
		/// creates a new instance of that form.
		/// </summary>
		private void ApplySavedDockPanelState()
		{
			// The saved layout is used only if all five known child forms appear in it; a missing
			// form or any exception clears the stored XML and falls back to the default layout.
			string    dockPanelXML  = this._Settings.DockPanelStateXML;

			// If none was persisted, then it's new.  Show the default forms and get on with it.
			if (String.IsNullOrEmpty(dockPanelXML))
			{
				this.ApplyDefaultDockPanelState();
				return;
			}

			// Need an  output param in the closure.
			List<Type> loadedFormTypes = new List<Type>();

			// This closure is called once for each top-level DockContent object found in 
			// D-Panel Xml Structure.  The xml is searched looking for Class FullNames that represent
			// the preservable forms, and when one is found, an instance of that type is created.
			// If for some reason one of the well-known types was not in the stored xml, we revert to
			// the default.
			DeserializeDockContent deserializeDelegate = (persistString) =>
			{
				// Persist strings are compared with each type's full name; each match records the
				// type and returns the shared lazy instance, so each form exists at most once.
				if (persistString == typeof(BridgeInspectionListForm).ToString())
				{
					loadedFormTypes.Add(typeof(BridgeInspectionListForm));
					return this.InspectionForm;
				}
				if (persistString == typeof(BridgeMaintenanceListForm).ToString())
				{
					loadedFormTypes.Add(typeof(BridgeMaintenanceListForm));
					return this.MaintenanceForm;
				}
				if (persistString == typeof(BridgeDataForm).ToString())
				{
					loadedFormTypes.Add(typeof(BridgeDataForm));
					return this.ModuleForm;
				}
				if (persistString == typeof(ModuleMinimapForm).ToString())
				{
					loadedFormTypes.Add(typeof(ModuleMinimapForm));
					return this.MinimapForm;
				}
				if (persistString == typeof(DocsForm).ToString())
				{
					loadedFormTypes.Add(typeof(DocsForm));
					return this.DocsForm;
				}

				// Unknown entries return null to LoadFromXml.
				return null;
			};

			// Apply the saved state.

			try
			{
				Trace.WriteLine("Applying saved dock panel state.", this.GetType().Name);
				// The stored string is written into memory as UTF-16 and the stream is rewound, so
				// LoadFromXml reads from the start.
				using (MemoryStream stream = new MemoryStream())
				using (StreamWriter sw = new StreamWriter(stream, Encoding.Unicode))
				{
					sw.Write(dockPanelXML);
					sw.Flush();

					stream.Seek(0,SeekOrigin.Begin);
			
					this._DockPanel.LoadFromXml(stream, deserializeDelegate);
				}

				// If one of the well-known forms is not present in the stored report, assume
				// that it's data is corrupt (or an old version), apply the default layout, and bail.
				Type[] knownTypes =
				{
					typeof (BridgeInspectionListForm),
					typeof (BridgeMaintenanceListForm),
					typeof (BridgeDataForm),
					typeof (ModuleMinimapForm),
					typeof (DocsForm),
				};

				// For example, if the saved XML lists only four of the five forms, the loop finds
				// the missing type, clears the setting and rebuilds the default layout, which also
				// disposes the four forms just loaded.
				foreach (Type t in knownTypes)
				{
					if (!loadedFormTypes.Contains(t))
					{
						Trace.WriteLine("Reverting DockPanelState to default", this.GetType().Name);
						this._Settings.DockPanelStateXML = string.Empty;
						this.ApplyDefaultDockPanelState();
						break;
                    }
                }
            }
			catch (Exception ex)
			{
				Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") Loading Saved DockPanelState: " + ex.ToHumanReadableString(), this.GetType().Name);
				this._Settings.DockPanelStateXML = string.Empty;
				this.ApplyDefaultDockPanelState();
			}
		}

        #endregion DockPanel

		#region Helper methods
		/// <summary>
		/// Set the selected bridge on the data manager.  The SelectionChanged event will 
		/// be fired - which will update the grids etc.
		/// </summary>
		private void GetSelectedBridge()
		{
			// With MultiSelect off, SelectedRows[0] is the single selected bridge.
			if (_SelectedBridgeDataGridView.SelectedRows.Count < 1)
			{
				return;
			}

			VELVATEC.Roadsoft.Bridge.OM.Bridge bridge = (VELVATEC.Roadsoft.Bridge.OM.Bridge)this._SelectedBridgeDataGridView.SelectedRows[0].DataBoundItem;

			// If current is NULL, then this is the on from a PR switch.  Don't hush the event.
			if (this._BridgeDataManager.CurrentBridgeData == null)
			{
				this._BridgeDataManager.CurrentBridgeData = bridge;
				return;
            }

			// If there is a current selection, and we are switching to a DIFFERENT one, it's user action
			// in the same data display set, so let the user action event handler fire and manage what it 
			// can.
			using (new HushHelper(IGNORE_SELECTION_CHANGED))
			{
				this._BridgeDataManager.CurrentBridgeData = bridge;
            }
		}
		/// <summary>
		/// Selects bridge given a PR and sets the selected bridge in the _BridgesOnPR list
		/// </summary>
		/// <param name="pr"></param>
		private void GetSelectedBridgesOnPR(PR pr)
		{
            //store off currently selected bridge were about to change it to the first bridge on new PR
            VELVATEC.Roadsoft.Bridge.OM.Bridge previouslySelectedBridge = null;
            // Remembered before the grid is rebound so the same bridge can stay selected if it
            // also lies on the new road.
            if (_BridgeDataManager != null && _BridgeDataManager.CurrentBridgeData != null)
			{
				previouslySelectedBridge = _BridgeDataManager.CurrentBridgeData;
			}

			// A PR missing from _BridgesOnPRs leaves _CurrentPR and the bridge grid unchanged.
			if(_BridgesOnPRs.ContainsKey(pr))
			{
				this._CurrentPR = pr;
				this._SelectedBridgeDataGridView.DataSource = _BridgesOnPRs[pr];
				this._SelectedBridgeDataGridView.ClearSelection();
				if (previouslySelectedBridge != null && _BridgesOnPRs[pr].Contains(previouslySelectedBridge))
				{
					int index = _BridgesOnPRs[pr].IndexOf(previouslySelectedBridge);
					this._SelectedBridgeDataGridView.Rows[index].Selected = true;
					if (!_SelectedBridgeDataGridView.Rows[index].Displayed)
					{
						var scroller = _SelectedBridgeDataGridView.Rows[index];
						this._SelectedBridgeDataGridView.FirstDisplayedScrollingRowIndex = scroller.Index;
					}
				}
				else // select top
				{ 
					// An empty list leaves no row selected, and GetSelectedBridge below then does
					// nothing.
					if(_BridgesOnPRs[pr].Count > 0)
					{
						this._SelectedBridgeDataGridView.Rows[0].Selected = true;
					}
				}


				// Pushes the grid's selection to the data manager, hushed or not as
				// GetSelectedBridge decides.
				this.GetSelectedBridge();
			}
		}
		/// <summary>
		/// Event handler for clicking on a PR record in the PR list 
		/// gather list of bridges on PR and populate the sub list bridgegridview
		/// </summary>
		private void GetSelectedPR()
		{
			// With no road selected, the bridge grid is emptied and the current bridge is cleared
			// under the hush key so this window does not react to its own change.
			if(_SelectedPRDataGridView.SelectedRows.Count < 1)
			{
				this._SelectedBridgeLabel.Text = "No selected Bridges";
				this._SelectedBridgeDataGridView.DataSource = null;
				using (new HushHelper(IGNORE_SELECTION_CHANGED))
				{
					_BridgeDataManager.CurrentBridgeData = null;
				}
					
				return;
			}
			// The label takes its text from the road's Name.
			PR pr = (PR)this._SelectedPRDataGridView.SelectedRows[0].DataBoundItem;
			this._SelectedBridgeLabel.Text = "Selected Bridges on " + pr.Name.ToString();
			this.GetSelectedBridgesOnPR(pr);
		}


		/// <summary>
		/// Query selected bridges to retrieve the PRS to populate the PR and sub bridge lists
		/// </summary>
		private void PopulatePRandBridgeLists()
		{
			// get the selected bridge uids from the bridge map layer.
			using (SqlConnection conn = new SqlConnection(CoreUtils.GlobalUserInfo.ConnectionInfo.ADONETConnectionString))
			{
				// The selected bridge UIDs are bulk-copied into the temp table #foo, and
				// GetSelectedBridges then runs in the same transaction on the same connection,
				// where that session's temp table is visible.
				conn.Open();
				using (SqlTransaction tr = conn.BeginTransaction())
				{
					const string createTemp = @"Create Table #foo (Uid [int]) ";
					DALUtils.Inline.ExecuteNonQuery(tr,createTemp);

					DataTable dt = new DataTable();
					dt.Columns.Add("UID", typeof (int));
					
					// An empty map selection copies no rows, which leaves both lists empty.
					foreach (int uid in this._BridgeLayer.SelectedUIDs)
					{
						DataRow dr = dt.NewRow();
						dr["UID"] = uid;
						dt.Rows.Add(dr);
					}

					SqlBulkCopy bc	= new SqlBulkCopy(conn, SqlBulkCopyOptions.Default, tr)
					                  	{
					                  		DestinationTableName = "#foo"
					                  	};

					bc.WriteToServer(dt);

					
					List<VELVATEC.Roadsoft.Bridge.OM.Bridge> selBridges = VELVATEC.Roadsoft.Bridge.OM.Bridge.GetSelectedBridges(tr);


					// make sure we start with empty lists
					this._PRs				= new BindingList<PR>();
					// Fresh instances, so grids still bound to the previous lists are not affected
					// until they are rebound.
					this._BridgesOnPRs		= new Dictionary<PR, List<VELVATEC.Roadsoft.Bridge.OM.Bridge>>();

					// populate PR list / key of BridgesOnPR list
					PR currPR = null;
					// Each bridge is appended to currPR, the road most recently added, so grouping
					// assumes the rows come back grouped by road; for example, roads 5, 5, 7 give
					// _PRs [5, 7] and lists of 2 and 1 bridges.
					foreach (VELVATEC.Roadsoft.Bridge.OM.Bridge prInfo in selBridges)
					{
						if (!this._PRs.Contains((PR)prInfo.PRNo))
						{
							currPR = new PR(prInfo.PR.PRNo, prInfo.PR.Name);
							this._PRs.Add(currPR);
						}
						if (!this._BridgesOnPRs.ContainsKey(currPR))
						{
							this._BridgesOnPRs.Add(currPR, new List<VELVATEC.Roadsoft.Bridge.OM.Bridge>());
						}
						this._BridgesOnPRs[currPR].Add(prInfo);
					}
				}
				conn.Close();
			}
		}

		/// <summary>
		/// Sets current bridge given bridge
		/// </summary>
		/// <param name="prNo"></param>
		/// <param name="BridgeID"></param>
		private void SetSelectedBridge(int prNo, int BridgeID)
		{
            // invalid bridge id, can't do anything
            if (BridgeID == 0)
			{
				return;
            }

            // The lookup uses a PR built from the number; First throws if no bridge on that road
            // has the given ID.
            VELVATEC.Roadsoft.Bridge.OM.Bridge bridge = _BridgesOnPRs[(PR)prNo].Where(b => b.ID== BridgeID).First();
											
            this.SetSelectedBridge(bridge);
        }

		/// <summary>
		/// Sets the selected bridge and the _CurrentPR data elements 
		/// </summary>
		/// <param name="bridge"></param>
		private void SetSelectedBridge(VELVATEC.Roadsoft.Bridge.OM.Bridge bridge)
		{
            this._BridgeDataManager.CurrentBridgeData = bridge;
            // _CurrentPR is a new PR built from the bridge's road number and name, not the
            // instance held in _PRs.
            this._CurrentPR	= new PR((int)_BridgeDataManager.CurrentBridgeData.PR, _BridgeDataManager.CurrentBridgeData.PR.Name);
        }

        /// <summary>
        /// Select a PR in the list of PRS from bridge data
        /// </summary>
        /// <param name="pr"></param>
        private void SelectPRinGrid(PR pr)
		{
			// IndexOf returns -1 for a PR not in the list; then no row is selected.
			int row = this._PRs.IndexOf(pr);
			if (row < 0)
			{
				return;
			}
			// MultiSelect is off, so selecting this row replaces any earlier selection.
			this._SelectedPRDataGridView.Rows[row].Selected = true;

			// Scrolls only when the row is out of view, putting it at the top.
			if (!_SelectedPRDataGridView.Rows[row].Displayed)
			{
				var scroller = _SelectedPRDataGridView.Rows[row];
				_SelectedPRDataGridView.FirstDisplayedScrollingRowIndex = scroller.Index;
			}
		}

		/// <summary>
		/// Send office info onto the main form when a bridge point is selected.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void UpdateSelectedGrid_OnMapLayerSelectionChanged(object sender, EventArgs e)
		{
			// Anything selected (Just put the first one).
			if (_PRs.Count == 0)
				return;
			


			// Only the last UID in the layer's selection decides the current road: its ID is
			// looked up and its PRNo read from dbo.Bridge.
			var bridges = _BridgeLayer.SelectedUIDs.ToList();
			if (bridges.Count > 0)
			{
				const string qry = @"SELECT PRNo
                            FROM dbo.Bridge
                            WHERE ID = {0}";
				int bridgeId = _BridgeLayer.GetIDForUID(bridges.Last());
				DataTable dt = DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, string.Format(qry, bridgeId));
				if (dt.Rows.Count > 0)
				{
					//lets find the PR in the pr list
					foreach (PR tmpPr in _PRs)
					{
						// If that road is not in _PRs, _CurrentPR is left as it was.
						if (tmpPr.PRNo == (int)dt.Rows[0][0]) //colname is PRNO
						{
							_CurrentPR = tmpPr;
							return;
						}
					}
				}
			}
		}



        #endregion

		#region Designer

		private IContainer components;
		private TableLayoutPanel tableLayoutPanel1;
		private DockPanel _DockPanel;
		private Label _SelectedPRSLabels;
		private DataGridView _SelectedPRDataGridView;
		private DataGridViewTextBoxColumn PRNo;
		private DataGridViewTextBoxColumn RoadName;
		private Label _SelectedBridgeLabel;
		private DataGridView _SelectedBridgeDataGridView;
		private DataGridViewImageColumn CheckBox;
		private DataGridViewTextBoxColumn _colMilepoint;
		private DataGridViewTextBoxColumn colBetweenRoads;
		private DataGridViewTextBoxColumn colStructureNumber;
		private DataGridViewTextBoxColumn colDesign;
		private DataGridViewTextBoxColumn colIntFea;

		/// <summary>
		/// Lays out a two-column table: labels in row 0, the PR grid (31.8% wide) and bridge grid
		/// in row 1, and the dock panel spanning both columns and filling the rest; grid columns
		/// bind by DataPropertyName, and AutoGenerateColumns is turned off in the constructor so
		/// only these appear; image column 0 is the remove-from-selection column, and milepoints
		/// show three decimals, so 1.5 becomes 1.500.
		/// </summary>
		private void InitializeComponent()
		{
			DataGridViewCellStyle headerStyle = new DataGridViewCellStyle();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(BridgeModuleDockParent));
			DataGridViewCellStyle milepointStyle = new DataGridViewCellStyle();
			this.tableLayoutPanel1 = new TableLayoutPanel();
			this._DockPanel = new DockPanel();
			this._SelectedPRSLabels = new Label();
			this._SelectedPRDataGridView = new DataGridView();
			this.PRNo = new DataGridViewTextBoxColumn();
			this.RoadName = new DataGridViewTextBoxColumn();
			this._SelectedBridgeLabel = new Label();
			this._SelectedBridgeDataGridView = new DataGridView();
			this.CheckBox = new DataGridViewImageColumn();
			this._colMilepoint = new DataGridViewTextBoxColumn();
			this.colBetweenRoads = new DataGridViewTextBoxColumn();
			this.colStructureNumber = new DataGridViewTextBoxColumn();
			this.colDesign = new DataGridViewTextBoxColumn();
			this.colIntFea = new DataGridViewTextBoxColumn();
			this.tableLayoutPanel1.SuspendLayout();
			((ISupportInitialize)(this._SelectedPRDataGridView)).BeginInit();
			((ISupportInitialize)(this._SelectedBridgeDataGridView)).BeginInit();
			this.SuspendLayout();
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.ColumnCount = 2;
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 31.7757F));
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 68.2243F));
			this.tableLayoutPanel1.Controls.Add(this._DockPanel, 0, 2);
			this.tableLayoutPanel1.Controls.Add(this._SelectedPRSLabels, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this._SelectedPRDataGridView, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this._SelectedBridgeLabel, 1, 0);
			this.tableLayoutPanel1.Controls.Add(this._SelectedBridgeDataGridView, 1, 1);
			this.tableLayoutPanel1.Dock = DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel1.Margin = new Padding(0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 3;
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(927, 472);
			this.tableLayoutPanel1.TabIndex = 4;
			// 
			// _DockPanel
			// 
			this.tableLayoutPanel1.SetColumnSpan(this._DockPanel, 2);
			this._DockPanel.Dock = DockStyle.Fill;
			this._DockPanel.DockBackColor = System.Drawing.SystemColors.Control;
			this._DockPanel.DockRightPortion = 0.33D;
			this._DockPanel.DocumentStyle = DocumentStyle.DockingSdi;
			this._DockPanel.Location = new System.Drawing.Point(3, 161);
			this._DockPanel.Name = "_DockPanel";
			this._DockPanel.ShowDocumentIcon = true;
			this._DockPanel.Size = new System.Drawing.Size(921, 308);
			this._DockPanel.TabIndex = 4;
			// 
			// _SelectedPRSLabels
			// 
			this._SelectedPRSLabels.AutoSize = true;
			this._SelectedPRSLabels.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._SelectedPRSLabels.Location = new System.Drawing.Point(3, 0);
			this._SelectedPRSLabels.Name = "_SelectedPRSLabels";
			this._SelectedPRSLabels.Size = new System.Drawing.Size(170, 13);
			this._SelectedPRSLabels.TabIndex = 31;
			this._SelectedPRSLabels.Text = "Roads with Selected Bridges";
			// 
			// _SelectedPRDataGridView
			// 
			this._SelectedPRDataGridView.AllowUserToAddRows = false;
			this._SelectedPRDataGridView.AllowUserToDeleteRows = false;
			this._SelectedPRDataGridView.AllowUserToResizeColumns = false;
			this._SelectedPRDataGridView.AllowUserToResizeRows = false;
			this._SelectedPRDataGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
			this._SelectedPRDataGridView.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
			this._SelectedPRDataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this._SelectedPRDataGridView.Columns.AddRange(new DataGridViewColumn[] {
			this.PRNo,
			this.RoadName});
			this._SelectedPRDataGridView.Dock = DockStyle.Fill;
			this._SelectedPRDataGridView.Location = new System.Drawing.Point(3, 16);
			this._SelectedPRDataGridView.MultiSelect = false;
			this._SelectedPRDataGridView.Name = "_SelectedPRDataGridView";
			this._SelectedPRDataGridView.ReadOnly = true;
			this._SelectedPRDataGridView.RowHeadersVisible = false;
			this._SelectedPRDataGridView.RowHeadersWidth = 35;
			this._SelectedPRDataGridView.ScrollBars = ScrollBars.Vertical;
			this._SelectedPRDataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			this._SelectedPRDataGridView.ShowEditingIcon = false;
			this._SelectedPRDataGridView.Size = new System.Drawing.Size(288, 139);
			this._SelectedPRDataGridView.TabIndex = 30;
			// 
			// PRNo
			// 
			this.PRNo.DataPropertyName = "PRNo";
			this.PRNo.HeaderText = "PRNo";
			this.PRNo.Name = "PRNo";
			this.PRNo.ReadOnly = true;
			this.PRNo.Width = 61;
			// 
			// RoadName
			// 
			this.RoadName.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			this.RoadName.DataPropertyName = "Name";
			this.RoadName.HeaderText = "Road Name";
			this.RoadName.Name = "RoadName";
			this.RoadName.ReadOnly = true;
			// 
			// _SelectedBridgeLabel
			// 
			this._SelectedBridgeLabel.AutoSize = true;
			this._SelectedBridgeLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._SelectedBridgeLabel.Location = new System.Drawing.Point(297, 0);
			this._SelectedBridgeLabel.Name = "_SelectedBridgeLabel";
			this._SelectedBridgeLabel.Size = new System.Drawing.Size(142, 13);
			this._SelectedBridgeLabel.TabIndex = 2;
			this._SelectedBridgeLabel.Text = "Selected Bridges on PR";
			// 
			// _SelectedBridgeDataGridView
			// 
			this._SelectedBridgeDataGridView.AllowUserToAddRows = false;
			this._SelectedBridgeDataGridView.AllowUserToDeleteRows = false;
			this._SelectedBridgeDataGridView.AllowUserToResizeColumns = false;
			this._SelectedBridgeDataGridView.AllowUserToResizeRows = false;
			this._SelectedBridgeDataGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
			this._SelectedBridgeDataGridView.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
			headerStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
			headerStyle.BackColor = System.Drawing.SystemColors.Control;
			headerStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			headerStyle.ForeColor = System.Drawing.SystemColors.WindowText;
			headerStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			headerStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			headerStyle.WrapMode = DataGridViewTriState.False;
			this._SelectedBridgeDataGridView.ColumnHeadersDefaultCellStyle = headerStyle;
			this._SelectedBridgeDataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this._SelectedBridgeDataGridView.Columns.AddRange(new DataGridViewColumn[] {
			this.CheckBox,
			this._colMilepoint,
			this.colBetweenRoads,
			this.colStructureNumber,
			this.colDesign,
			this.colIntFea});
			this._SelectedBridgeDataGridView.Dock = DockStyle.Fill;
			this._SelectedBridgeDataGridView.Location = new System.Drawing.Point(297, 16);
			this._SelectedBridgeDataGridView.MultiSelect = false;
			this._SelectedBridgeDataGridView.Name = "_SelectedBridgeDataGridView";
			this._SelectedBridgeDataGridView.ReadOnly = true;
			this._SelectedBridgeDataGridView.RowHeadersWidth = 21;
			this._SelectedBridgeDataGridView.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
			this._SelectedBridgeDataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			this._SelectedBridgeDataGridView.Size = new System.Drawing.Size(627, 139);
			this._SelectedBridgeDataGridView.TabIndex = 26;
			// 
			// CheckBox
			// 
			this.CheckBox.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
			this.CheckBox.HeaderText = "";
			this.CheckBox.Image = ((System.Drawing.Image)(resources.GetObject("CheckBox.Image")));
			this.CheckBox.Name = "CheckBox";
			this.CheckBox.ReadOnly = true;
			this.CheckBox.Width = 21;
			// 
			// _colMilepoint
			// 
			this._colMilepoint.DataPropertyName = "MP";
			milepointStyle.Format = "0.000";
			this._colMilepoint.DefaultCellStyle = milepointStyle;
			this._colMilepoint.HeaderText = "MP";
			this._colMilepoint.Name = "_colMilepoint";
			this._colMilepoint.ReadOnly = true;
			this._colMilepoint.Width = 48;
			// 
			// colBetweenRoads
			// 
			this.colBetweenRoads.DataPropertyName = "BetweenRoads";
			this.colBetweenRoads.HeaderText = "Between Roads";
			this.colBetweenRoads.Name = "colBetweenRoads";
			this.colBetweenRoads.ReadOnly = true;
			this.colBetweenRoads.Width = 108;
			// 
			// colStructureNumber
			// 
			this.colStructureNumber.DataPropertyName = "StructureNumber";
			this.colStructureNumber.HeaderText = "STR #";
			this.colStructureNumber.MinimumWidth = 10;
			this.colStructureNumber.Name = "colStructureNumber";
			this.colStructureNumber.ReadOnly = true;
			this.colStructureNumber.Width = 64;
			// 
			// colDesign
			// 
			this.colDesign.DataPropertyName = "Design";
			this.colDesign.HeaderText = "Design";
			this.colDesign.Name = "colDesign";
			this.colDesign.ReadOnly = true;
			this.colDesign.Width = 65;
			// 
			// colIntFea
			// 
			this.colIntFea.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			this.colIntFea.DataPropertyName = "IntersectingFeature";
			this.colIntFea.HeaderText = "Intersecting Feature";
			this.colIntFea.MinimumWidth = 10;
			this.colIntFea.Name = "colIntFea";
			this.colIntFea.ReadOnly = true;
			// 
			// BridgeModuleDockParent
			// 
			this.AllowDrop = true;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(927, 472);
			this.Controls.Add(this.tableLayoutPanel1);
			this.DoubleBuffered = true;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "BridgeModuleDockParent";
			this.Text = "Bridge Module";
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			((ISupportInitialize)(this._SelectedPRDataGridView)).EndInit();
			((ISupportInitialize)(this._SelectedBridgeDataGridView)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion
    }
}
