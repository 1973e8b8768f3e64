/*
 * Hosts the intersection module as a dockable window that keeps a grid of the intersections
 * selected on the map's intersection layer in step with an IntersectionDataManager, and arranges
 * four child dock forms around that grid. The ViewManager and CurrentView setters decide which map
 * layer the window listens to. Each SelectionChanged from that layer rebuilds the grid, makes the
 * last selected map feature current, and then highlights its row. Child forms are created lazily
 * by their property getters, so setting one to null and reading it again rebuilds it. Load must
 * run before Shown, because Shown creates the child forms from the data manager that Load
 * supplies. Closing saves the dock layout and the settings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using DALRINOR.Common.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.WinForms.Controls;
using Common = DALRINOR.Common;
using Components = DALRINOR.WinForms.Controls;
using Tatuk = VELVATEC.Tatuk;
using PCL = DALRINOR.Roadsoft.Shared.PCL;
using Shared = DALRINOR.Roadsoft.Shared.PCL;
using WeifenLuo.WinFormsUI.Docking;
using VELVATEC.Roadsoft.Shared;
using System.IO;
using System.Reflection;
using VELVATEC.Roadsoft.Core;
using System.Data;
using VELVATEC.Roadsoft.Intersection.Properties;

namespace VELVATEC.Roadsoft.Intersection
{
	/// <summary>
	/// Implements IModuleDockParent on the shared dockable form base; its DockAreas allow only
	/// floating or document placement.
	/// </summary>
	public class IntersectionModuleDockParent : RSLDCBaseDockableForm, IModuleDockParent
	{
		private IntersectionModuleManager _ModuleManager;
		private ViewManager _ViewManager;
		private IntersectionModuleSettings _Settings;
		private ModuleInfo _ModuleInfo;
		private Core.View _CurrentView;
		private BuiltinMapLayer _MapLayer;
		private IntersectionDataManager _DataManager;
		private IntersectionModuleForm _ModuleForm;
		private IntersectionLegsForm _LegsForm;
		private ModuleMinimapForm _MinimapForm;
		private DocsForm _DocsForm;
		/// <summary>
		/// Rebuilt from scratch by PopulateIntersectionList on each map selection change; grid row
		/// N shows item N of this list, which GetSelectedIntersection relies on when it selects
		/// rows by list index.
		/// </summary>
		private BindingList<OM.Intersection> _SelectedIntersections;
		/// <summary>
		/// Set true in Load and cleared in the finally block of Form_Shown, marking the span in
		/// which the window is being built.
		/// </summary>
		private bool _Loading = false;
		/// <summary>
		/// Key passed to HushHelper when GetSelectedIntersection pushes the grid's choice into the
		/// data manager.
		/// </summary>
		public const string IGNORE_SELECTION_CHANGED = "IgnoreSelectionChanged";

		#region Constructors

		internal IntersectionModuleDockParent(IntersectionModuleManager moduleManager, ViewManager viewManager, IntersectionModuleSettings settings, ModuleInfo moduleInfo)
		{
			// InitializeComponent must run first so the grid and dock panels exist before the
			// theme, defaults and column settings below touch them.
			InitializeComponent();
			DALRINOR.DockPanelSuite.ThemeUtils.SetDockPanelGlobalTheme(this);
			// Keeps the grid to the four designer columns bound by DataPropertyName; otherwise
			// binding would add a column for every public property of OM.Intersection.
			_SelectedIntersectionDataGridView.AutoGenerateColumns = false;
			
			Utilities.SetDataGridViewDefaults(_SelectedIntersectionDataGridView);

			_ModuleManager = moduleManager;
			_Settings = settings;
			// Assigned through the property rather than the field, so the PropertyChanged and
			// Disposed handlers are attached and CurrentView, with its intersection map layer, is
			// picked up at once.
			ViewManager = viewManager;
            _ModuleInfo = moduleInfo;
			if (CoreUtils.GlobalUserInfo[RoadsoftModuleType.Intersection] == ModulePermissions.ReadOnly)
				this.Text = "Intersection Module (Read Only)";
		}

		#endregion Constructors

		#region IModule Methods

		private DocsForm DocsForm
		{
			get
			{
				// The first read, or the first read after ApplyDefaultDockPanelState sets the form
				// to null, builds a new DocsForm from whatever data manager exists at that moment.
				if (_DocsForm == null)
					DocsForm = new DocsForm(_DataManager, _ModuleManager, _ViewManager);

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

		private ModuleMinimapForm MinimapForm
		{
			get
			{
				if (_MinimapForm == null)
				{
					// The minimap receives the intersection map layer held right now; reading this
					// getter before CurrentView or Load has set _MapLayer passes null.
					var minimap = new IntersectionModuleMinimap(_DataManager, _DataManager, _ModuleManager, _ViewManager, _MapLayer);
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

		private IntersectionModuleForm ModuleForm
		{
			get
			{
				if (_ModuleForm == null)
				{
					ModuleForm = new IntersectionModuleForm(_DataManager, _ViewManager);
				}

				return _ModuleForm;
			}
			set
			{
				if (_ModuleForm != value)
				{
				    // The old form's PrintRequested is unhooked before it is replaced, so a
				    // disposed form no longer reaches ModuleForm_PrintRequested; the new form is
				    // hooked after the field changes.
				    if (_ModuleForm != null)
				    {
				        ModuleForm.PrintRequested -= this.ModuleForm_PrintRequested;
				    }
                    _ModuleForm = value;
                    if (_ModuleForm != null)
                    {
                        ModuleForm.PrintRequested += this.ModuleForm_PrintRequested;
                    }
                    
				}
			}
		}

		private IntersectionLegsForm LegsForm
		{
			get
			{
				if (_LegsForm == null)
				{
					LegsForm = new IntersectionLegsForm(_DataManager, _ViewManager);
				}

				return _LegsForm;
			}
			set
			{
				if (_LegsForm != value)
				{
				    // Keeps exactly one flash-request subscription, on the current legs form only.
				    if (_LegsForm != null)
				    {
				        _LegsForm.FlashSegmentOnMinimapRequested -= this._LegsForm_FlashSegmentOnMinimapRequested;
				    }
                    _LegsForm = value;
                    if (_LegsForm != null)
                    {
                        _LegsForm.FlashSegmentOnMinimapRequested += this._LegsForm_FlashSegmentOnMinimapRequested;
                    }
				}
			}
		}

		private ViewManager ViewManager
		{
			get { return _ViewManager; }
			set
			{
				if (_ViewManager != value)
				{
					// Detaching the old manager also clears CurrentView, which in turn unhooks the
					// old map layer's SelectionChanged.
					if (_ViewManager != null)
					{
						_ViewManager.PropertyChanged -= this._ViewManager_PropertyChanged;
						_ViewManager.Disposed -= this._ViewManager_Disposed;
						CurrentView = null;
					}

					_ViewManager = value;

					if (_ViewManager != null)
					{
						_ViewManager.PropertyChanged += this._ViewManager_PropertyChanged;
						_ViewManager.Disposed += this._ViewManager_Disposed;
						// Takes the new manager's current view immediately instead of waiting for
						// its next CurrentView PropertyChanged.
						CurrentView = _ViewManager.CurrentView;
					}
				}
			}
		}

		private Core.View CurrentView
		{
			get { return _CurrentView; }
			set
			{
				if (_CurrentView != value)
				{
					if (_CurrentView != null)
					{
						_CurrentView.Disposed -= this._CurrentView_Disposed;
						// The map layer reference belongs to the view, so it is dropped whenever
						// the view changes or goes away.
						if (_MapLayer != null) { _MapLayer.SelectionChanged -= _IntersectionLayer_SelectionChanged; }
						_MapLayer = null;
					}

					_CurrentView = value;

					if (_CurrentView != null)
					{
						_CurrentView.Disposed += this._CurrentView_Disposed;
						// If the view has no intersection layer, or that layer is not a
						// BuiltinMapLayer, the cast yields null and no selection handler is
						// attached.
						_MapLayer = _CurrentView.MapLayers[RoadsoftLayerType.Intersection] as BuiltinMapLayer;
						if (_MapLayer != null) { _MapLayer.SelectionChanged += _IntersectionLayer_SelectionChanged; }
					}
				}
			}
		}

		internal event PrintIntersectionRequestedEventHandler PrintRequested;
		private void OnPrintRequested()
		{
			try
			{
				// Copying the delegate to a local means a handler removed between the null check
				// and the call cannot cause a NullReferenceException.
				var result = PrintRequested;
				if (result != null)
				{
					// The event carries the current intersection data plus the minimap exported as
					// a byte array; reading MinimapForm here creates the minimap if it does not
					// exist yet.
					result(this, new PrintIntersectionRequestedEventArgs(_DataManager.CurrentIntersectionData, MinimapForm.ExportMapImageToByteArray()));
				}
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
				CurrentView = null;
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

		private void _ViewManager_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			try
			{
				// Only CurrentView changes matter; the name is compared ignoring case, so
				// "currentView" also matches.
				if (e.PropertyName.Equals("CurrentView", StringComparison.OrdinalIgnoreCase))
				{
					CurrentView = _ViewManager.CurrentView;
				}
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

		#endregion IModule Methods

		#region IModuleDockParent methods

		public RoadsoftModuleType Module
		{
			get { return RoadsoftModuleType.Intersection; }
		}

		#region Intersection Layer Methods

		/// <summary>
		/// Updates _SelectedIntersectionDataGridView when contents of layer changes
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _IntersectionLayer_SelectionChanged(object sender, EventArgs e)
		{
			// Order matters: the grid list is rebuilt first because both following calls search
			// _SelectedIntersections, and the current intersection is chosen from the map before
			// its row is highlighted.
			try
			{
				PopulateIntersectionList();

				UpdateSelectedGrid_OnMapLayerSelectionChanged(sender, e);

				GetSelectedIntersection(false);
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		} 

		#endregion Intersection Layer Methods

		#endregion IModuleDockParent methods

		#region Form Methods

		#region Form and Intersection Data Manager Methods

		private void _IntersectionDataManager_IntersectionSelectionChanged(object sender, EventArgs e)
		{

        }

		private void IntersectionModuleDockParent_Load(object sender, EventArgs e)
		{
			try
			{
				_Loading = true;
				// A current view without an intersection layer is fatal here: the exception below
				// is caught, shown to the user, and the window closes.
				_MapLayer = _ViewManager.CurrentView.MapLayers[DALRINOR.Roadsoft.Shared.PCL.RoadsoftLayerType.Intersection] as BuiltinMapLayer;
				if (_MapLayer == null)
				{
					throw new Exception("Intersection layer not loaded in current view!");
				}
				// Removing before adding keeps a single subscription even if the CurrentView
				// setter already attached the same handler.
				_MapLayer.SelectionChanged -= _IntersectionLayer_SelectionChanged;
				_MapLayer.SelectionChanged += _IntersectionLayer_SelectionChanged;

				PopulateIntersectionList();
				// Created after the list so that Shown, which builds the child forms, has a data
				// manager; the null argument leaves no intersection current yet.
				if (_DataManager is null) { _DataManager = new IntersectionDataManager(null, _ModuleManager); }
            }
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
				this.Close();
			}
		}

		private void Form_Shown(object sender, EventArgs e)
		{
			try
			{ 
				// Saved window state is bound and applied before the child forms are laid out.
				_Settings.ModuleFormState.BindTo(this);
                _Settings.ModuleFormState.Apply();

                ApplySavedDockPanelState();
                // Opens the docs pane, which ApplyDefaultDockPanelState placed as an auto-hide
                // pane on the right.
                _DockPanel.ActiveAutoHideContent = this.DocsForm;
                // false keeps the data manager's current intersection and only highlights its row
                // if that intersection is in the grid.
                GetSelectedIntersection(false);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
			}
			finally
			{
				// Placed in finally so the flag clears even when the layout fails.
				_Loading = false;
			}
		}

		private void IntersectionModuleDockParent_FormClosing(object sender, FormClosingEventArgs e)
		{
			try
			{
				// The dock panel writes its layout to a file, so the layout goes to a uniquely
				// named file under the local app data path and its text is read back into the
				// settings.
				string tempFileName = Core.CoreUtils.LocalAppDataPath + System.IO.Path.GetFileName(System.IO.Path.GetTempFileName());
                try
                {
                    _DockPanel.SaveAsXml(tempFileName);
                    string state = File.ReadAllText(tempFileName);
                    _Settings.DockPanelStateXML = state;
                }
				finally
				{
					// Runs even if saving failed; a failed delete is only traced, so it never
					// blocks closing.
					try { System.IO.File.Delete(tempFileName); }
					catch (Exception ex)
					{
						Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") trying to delete temp dockpanel state persistance file: " + tempFileName + " : " + ex.ToHumanReadableString(), typeof(IntersectionModuleDockParent).Name);
					}
					if (_DataManager != null)
					{
						_DataManager.CurrentFeatureIDChanged -= _IntersectionDataManager_IntersectionSelectionChanged;
					}
                    // Also inside the finally block, so settings are saved even when the dock
                    // layout could not be captured.
                    DisposeDataAndSaveSettings();
                }
            }
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

		#endregion Form and Intersection Data Manager Methods

		#region Dock Panel Forms

		private void _LegsForm_FlashSegmentOnMinimapRequested(object sender, FlashSegmentOnMinimapRequestedEventArgs e)
		{
			// Links the legs form to the minimap: the segment ID from the request is flashed on
			// the minimap.
			MinimapForm.FlashSegmentShape(e.ID);
		}

        private void ModuleForm_PrintRequested(object sender, PrintIntersectionRequestedEventArgs e)
        {
            try
            {
                // The incoming arguments are discarded; OnPrintRequested builds new ones that add
                // the minimap image.
                OnPrintRequested();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex,this);
            }
        }

        #endregion Dock Panel Forms

        #region Selected Intersection Grid Methods

        private void _SelectedIntersectionDataGridView_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                // if no row is selected, do nothing
                if (_SelectedIntersectionDataGridView.SelectedRows.Count < 1) { return; }

                // Hit-test at the click point; RowIndex is -1 for headers and for empty space
                // below the rows.
                var dgvHitTestInformation = _SelectedIntersectionDataGridView.HitTest(e.X, e.Y);

                // if (MouseOverRow == -1), mouse is not over a row, do nothing
                if (dgvHitTestInformation.RowIndex == -1) { return; }

                // Does the mouse click indicate the same row/segment as the currently selected row/segment?
                bool clickedSelectedRow = false;
                // With MultiSelect off, at most one row is selected, so this is true only when the
                // click lands on the row that is already selected.
                if (_SelectedIntersectionDataGridView.Rows[dgvHitTestInformation.RowIndex].Selected) { clickedSelectedRow = true; }

                // Clicked on new row, select new ID
                if (!clickedSelectedRow)
                {
                    _SelectedIntersectionDataGridView.ClearSelection();
                    _SelectedIntersectionDataGridView.Rows[dgvHitTestInformation.RowIndex].Selected = true;
                    // true makes GetSelectedIntersection take the intersection from the clicked
                    // row instead of the data manager's current one.
                    GetSelectedIntersection(true);
                }

                // The mouse is clicked on the row that is currently selected, which in this case, flash it!
                if (clickedSelectedRow)
                {
                    // A second click on the selected row flashes that intersection on the map by
                    // its UID instead of reselecting it.
                    _MapLayer.FlashShape(_DataManager.CurrentIntersectionData.UID);
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }
		#endregion Selected Intersection Grid Methods

		#region events
		private void _ViewManager_Disposed(object sender, EventArgs e)
		{
			try
			{
				// Setting the property to null unhooks both manager events and clears the view and
				// its map layer.
				ViewManager = null;
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

		#endregion events

		#region Form Helper Methods

		private void ApplyDefaultDockPanelState()
		{
			Trace.WriteLine("Applying default Dock Panel state", typeof(IntersectionModuleDockParent).Name);
            //dispose of current open forms and set to null so they will open at default state
		    if (_LegsForm != null) { _LegsForm.Dispose(); }
            // Each form is disposed and its property set to null; the getters below then create
            // fresh instances, so the layout starts from these positions every time.
            LegsForm = null;

			if (_ModuleForm != null) { _ModuleForm.Dispose(); }
            ModuleForm = null;

			if (_MinimapForm != null) { _MinimapForm.Dispose(); }
            MinimapForm = null;

			if (_DocsForm != null) { _DocsForm.Dispose(); }
            DocsForm = null;

            // The module form fills the main panel as a document, the minimap takes the left
            // portion (DockLeftPortion 0.4), the legs form goes into the separate legs panel
            // beside the grid, and the docs form becomes an auto-hide pane on the right.
            ModuleForm.Show(_DockPanel);
            MinimapForm.Show(_DockPanel, DockState.DockLeft);   
            LegsForm.Show(_DockPanelLegs);
            DocsForm.Show(_DockPanel, DockState.DockRightAutoHide);
		}

		private void ApplySavedDockPanelState()
		{
            // Delegates to the default layout, so each show starts from the arrangement built
            // there.
            ApplyDefaultDockPanelState();
          
		}

		private void DisposeDataAndSaveSettings()
		{
			// Drops only this form's reference to the data manager; Save then persists the
			// settings, including the dock XML captured in FormClosing.
			_DataManager = null;
		    _Settings.Save();
		}

        /// <summary>
        /// Selects the row of the current intersection in the grid, or makes the intersection of the selected row current.
        /// </summary>
        /// <param name="userClickedGrid">Whether user clicked grid</param>
        private void GetSelectedIntersection(bool userClickedGrid)
        {
            // If grid is empty, no intersection is selected, return
            if (_SelectedIntersectionDataGridView.SelectedRows.Count < 1) return;

            // If user did not select a new intersection in the grid
            OM.Intersection intersection = null;
            // When the user clicked the grid, the data manager's current intersection is ignored
            // and the clicked row wins.
            if (_DataManager != null &&_DataManager.CurrentIntersectionData != null && !userClickedGrid)
            {
                intersection = _DataManager.CurrentIntersectionData;
            }
                

            // highlight current row
            if (intersection != null && _SelectedIntersections.Contains(intersection))
            {
                var index = _SelectedIntersections.IndexOf(intersection);
                // Example: with grid list [A, B, C] and B current, index is 1; row 1 is selected
                // and, if it is scrolled out of view, becomes the first displayed row.
                _SelectedIntersectionDataGridView.Rows[index].Selected = true;
                if (!_SelectedIntersectionDataGridView.Rows[index].Displayed)
                {
                    _SelectedIntersectionDataGridView.FirstDisplayedScrollingRowIndex = _SelectedIntersectionDataGridView.Rows[index].Index;
                }
            }
            else
            {
                // Reached on a user click, or when the current intersection is absent from the
                // list; the selected row's bound item becomes the choice.
                intersection = (OM.Intersection)_SelectedIntersectionDataGridView.SelectedRows[0].DataBoundItem;
            }

            // do we need to reset current datamanager? because it might change when the maplayerselection changes or when we click on the grid
            if (_DataManager == null) { _DataManager = new IntersectionDataManager(intersection, _ModuleManager); }
            else
            {
                // The assignment runs inside a HushHelper scope keyed by IGNORE_SELECTION_CHANGED,
                // which is disposed as soon as the statement ends.
                using (new HushHelper(IGNORE_SELECTION_CHANGED))
                    _DataManager.CurrentIntersectionData = intersection;
            }
        }

        /// <summary>
        /// Populate _SelectedIntersectionDataGridView, a datagridview with list of selected intersections in Map
        /// </summary>
        private void PopulateIntersectionList()
        {
            // get unique list of IDs for selected intersections
            var SelectedIntIDs = _MapLayer.SelectionInfoDataTable.AsEnumerable()
               .Select(row => row.Field<int>("ID"))
               .Distinct().ToArray();

            // convert to list of intersections
            var selectedIntersections = new BindingList<OM.Intersection>();
            // IDs are de-duplicated first, so a selection table with IDs 5, 5, 9 loads only
            // intersections 5 and 9, each through its own LoadIntersectionData call.
            foreach (int intId in SelectedIntIDs)
            {
                selectedIntersections.Add(OM.Intersection.LoadIntersectionData(intId));
            }

            // bind to list
            _SelectedIntersections = selectedIntersections;
            if (_SelectedIntersections.Count < 1)
            {
                // An empty selection unbinds the grid, leaving no rows and no selected row, so
                // GetSelectedIntersection returns early.
                _SelectedIntersectionDataGridView.DataSource = null;
            }
            else _SelectedIntersectionDataGridView.DataSource = _SelectedIntersections;
        }

        #endregion Form Helper Methods

        #endregion Form Methods
        
        #region Dock State events

        private void Form_DockStateChanged(object sender, EventArgs e)
		{
			// The cast expects the sender to implement IModuleDockParent; any other sender throws
			// InvalidCastException.
			var form = (IModuleDockParent) sender;
			// Only Float and Document change the stored flag; docked, hidden and auto-hide states
			// leave the last value as it was.
			if (form.DockState != DockState.Float && form.DockState != DockState.Document) { return; }
			_Settings.FormStateIsFloating = (form.DockState == DockState.Float);
		}
		#endregion Dock State events

		/// <summary>
		/// Updates the current intersection when selection in the Intersection MapLayer changes
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void UpdateSelectedGrid_OnMapLayerSelectionChanged(object sender, EventArgs e)
		{
			// Depends on PopulateIntersectionList having run first, as it does in the map layer
			// handler.
			if (_SelectedIntersections.Count == 0) { return; } // there are no items in the grid, do nothing

			
			// Example: map selection UIDs [12, 40] make the list item whose UID is 40 current; if
			// no item matches, the current intersection stays unchanged.
			List<int> selectedRoadIDs = _MapLayer.SelectedUIDs.ToList();

			if (selectedRoadIDs.Count > 0)
			{
				// select last roadID in selectedRoadIDs
				foreach (OM.Intersection item in _SelectedIntersections)
				{
					if (item.UID == selectedRoadIDs.Last())
					{
						// Unlike GetSelectedIntersection, this assignment is not wrapped in
						// HushHelper, and it requires a non-null _DataManager.
						_DataManager.CurrentIntersectionData = item; 
						break;
					}
				}
			}
		}

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                // The map layer handler is removed first, so no selection event reaches the form
                // while it is being torn down.
                if (_MapLayer != null)
                {
	                _MapLayer.SelectionChanged -= _IntersectionLayer_SelectionChanged;
                }

                // Clearing ViewManager cascades to CurrentView, which unhooks the view and layer
                // events.
                try { ViewManager = null; }
                catch (Exception ex)
                {
                    Trace.WriteLine($"Swallowed exception ({ex.GetType().Name}) trying to set ViewManager to null: {ex.ToHumanReadableString()}", GetType().Name);
                }

                try
                {
                    if (_DataManager != null)
                    {
                        _DataManager.CurrentFeatureIDChanged -= _IntersectionDataManager_IntersectionSelectionChanged;
                    }

                }
                catch (Exception ex)
                {
                    Trace.WriteLine($"Swallowed exception ({ex.GetType().Name}) Unhooking IntersectionDataManager.CurrentFeatureIDChanged: {ex.ToString()}", GetType().Name);
                }

                // Each child form is disposed in its own try block, so one failure is traced
                // without stopping the others or base.Dispose.
                try
                {
                    if (_ModuleForm != null) { _ModuleForm.Dispose(); }
                    ModuleForm = null;
                }
                catch (Exception ex)
                {
                    Trace.WriteLine($"Swallowed exception ({ex.GetType().Name}) trying to close/dispose the IntersectionModuleForm: {ex.ToHumanReadableString()}", GetType().Name);
                }

                try
                {
                    if (_LegsForm != null) { _LegsForm.Dispose(); }
                    LegsForm = null;
                }
                catch (Exception ex)
                {
                    Trace.WriteLine($"Swallowed exception ({ex.GetType().Name}) trying to close/dispose the IntersectionLegsForm: {ex.ToHumanReadableString()}", GetType().Name);
                }

                try
                {
                    if (_MinimapForm != null) { _MinimapForm.Dispose(); }
                    MinimapForm = null;
                }
                catch (Exception ex)
                {
                    Trace.WriteLine($"Swallowed exception ({ex.GetType().Name}) trying to close/dispose the MinimapForm: {ex.ToHumanReadableString()}", GetType().Name);
                }
                
            }
            // The base always runs, whether disposing is true or false.
            base.Dispose(disposing);
        }
        #endregion Dispose

		#region Designer

		private IContainer components = null;
		private DockPanel _DockPanel;
		private TableLayoutPanel _TableLayoutPanel;
		private Label _SelectedLabel;
		private DataGridView _SelectedIntersectionDataGridView;
		private DockPanel _DockPanelLegs;
		private Label _IntersectionLegsLabel;
		private DataGridViewTextBoxColumn _gColIntName;
		private DataGridViewTextBoxColumn _gColPtID;
		private DataGridViewTextBoxColumn _gColGeometry;
		private DataGridViewTextBoxColumn _gColTrafficControl;

		/// <summary>
		/// Layout: a table docked at the top, 177 px high, holds the selected-intersection grid in
		/// a fixed 500 px column with the legs dock panel beside it; _DockPanel fills the rest of
		/// the window below, and both dock panels get matching skins.
		/// </summary>
		private void InitializeComponent()
		{
			DockPanelSkin dockPanelSkin1 = new DockPanelSkin();
			AutoHideStripSkin autoHideStripSkin1 = new AutoHideStripSkin();
			DockPanelGradient dockPanelGradient1 = new DockPanelGradient();
			TabGradient tabGradient1 = new TabGradient();
			DockPaneStripSkin dockPaneStripSkin1 = new DockPaneStripSkin();
			DockPaneStripGradient dockPaneStripGradient1 = new DockPaneStripGradient();
			TabGradient tabGradient2 = new TabGradient();
			DockPanelGradient dockPanelGradient2 = new DockPanelGradient();
			TabGradient tabGradient3 = new TabGradient();
			DockPaneStripToolWindowGradient dockPaneStripToolWindowGradient1 = new DockPaneStripToolWindowGradient();
			TabGradient tabGradient4 = new TabGradient();
			TabGradient tabGradient5 = new TabGradient();
			DockPanelGradient dockPanelGradient3 = new DockPanelGradient();
			TabGradient tabGradient6 = new TabGradient();
			TabGradient tabGradient7 = new TabGradient();
			DockPanelSkin dockPanelSkin2 = new DockPanelSkin();
			AutoHideStripSkin autoHideStripSkin2 = new AutoHideStripSkin();
			DockPanelGradient dockPanelGradient4 = new DockPanelGradient();
			TabGradient tabGradient8 = new TabGradient();
			DockPaneStripSkin dockPaneStripSkin2 = new DockPaneStripSkin();
			DockPaneStripGradient dockPaneStripGradient2 = new DockPaneStripGradient();
			TabGradient tabGradient9 = new TabGradient();
			DockPanelGradient dockPanelGradient5 = new DockPanelGradient();
			TabGradient tabGradient10 = new TabGradient();
			DockPaneStripToolWindowGradient dockPaneStripToolWindowGradient2 = new DockPaneStripToolWindowGradient();
			TabGradient tabGradient11 = new TabGradient();
			TabGradient tabGradient12 = new TabGradient();
			DockPanelGradient dockPanelGradient6 = new DockPanelGradient();
			TabGradient tabGradient13 = new TabGradient();
			TabGradient tabGradient14 = new TabGradient();
			DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
			this._DockPanel = new DockPanel();
			this._TableLayoutPanel = new TableLayoutPanel();
			this._IntersectionLegsLabel = new Label();
			this._DockPanelLegs = new DockPanel();
			this._SelectedLabel = new Label();
			this._SelectedIntersectionDataGridView = new DataGridView();
			this._gColIntName = new DataGridViewTextBoxColumn();
			this._gColPtID = new DataGridViewTextBoxColumn();
			this._gColGeometry = new DataGridViewTextBoxColumn();
			this._gColTrafficControl = new DataGridViewTextBoxColumn();
			this._TableLayoutPanel.SuspendLayout();
			((ISupportInitialize)this._SelectedIntersectionDataGridView).BeginInit();
			this.SuspendLayout();
			// 
			// _DockPanel
			// 
			this._DockPanel.Dock = DockStyle.Fill;
			this._DockPanel.DockBackColor = System.Drawing.SystemColors.Control;
			this._DockPanel.DockLeftPortion = 0.4;
			this._DockPanel.DocumentStyle = DocumentStyle.DockingSdi;
			this._DockPanel.Location = new System.Drawing.Point(0, 177);
			this._DockPanel.Name = "_DockPanel";
			this._DockPanel.Size = new System.Drawing.Size(759, 410);
			dockPanelGradient1.EndColor = System.Drawing.SystemColors.ControlLight;
			dockPanelGradient1.StartColor = System.Drawing.SystemColors.ControlLight;
			autoHideStripSkin1.DockStripGradient = dockPanelGradient1;
			tabGradient1.EndColor = System.Drawing.SystemColors.Control;
			tabGradient1.StartColor = System.Drawing.SystemColors.Control;
			tabGradient1.TextColor = System.Drawing.SystemColors.ControlDarkDark;
			autoHideStripSkin1.TabGradient = tabGradient1;
			autoHideStripSkin1.TextFont = new System.Drawing.Font("Segoe UI", 9F);
			dockPanelSkin1.AutoHideStripSkin = autoHideStripSkin1;
			tabGradient2.EndColor = System.Drawing.SystemColors.ControlLightLight;
			tabGradient2.StartColor = System.Drawing.SystemColors.ControlLightLight;
			tabGradient2.TextColor = System.Drawing.SystemColors.ControlText;
			dockPaneStripGradient1.ActiveTabGradient = tabGradient2;
			dockPanelGradient2.EndColor = System.Drawing.SystemColors.Control;
			dockPanelGradient2.StartColor = System.Drawing.SystemColors.Control;
			dockPaneStripGradient1.DockStripGradient = dockPanelGradient2;
			tabGradient3.EndColor = System.Drawing.SystemColors.ControlLight;
			tabGradient3.StartColor = System.Drawing.SystemColors.ControlLight;
			tabGradient3.TextColor = System.Drawing.SystemColors.ControlText;
			dockPaneStripGradient1.InactiveTabGradient = tabGradient3;
			dockPaneStripSkin1.DocumentGradient = dockPaneStripGradient1;
			dockPaneStripSkin1.TextFont = new System.Drawing.Font("Segoe UI", 9F);
			tabGradient4.EndColor = System.Drawing.SystemColors.ActiveCaption;
			tabGradient4.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			tabGradient4.StartColor = System.Drawing.SystemColors.GradientActiveCaption;
			tabGradient4.TextColor = System.Drawing.SystemColors.ActiveCaptionText;
			dockPaneStripToolWindowGradient1.ActiveCaptionGradient = tabGradient4;
			tabGradient5.EndColor = System.Drawing.SystemColors.Control;
			tabGradient5.StartColor = System.Drawing.SystemColors.Control;
			tabGradient5.TextColor = System.Drawing.SystemColors.ControlText;
			dockPaneStripToolWindowGradient1.ActiveTabGradient = tabGradient5;
			dockPanelGradient3.EndColor = System.Drawing.SystemColors.ControlLight;
			dockPanelGradient3.StartColor = System.Drawing.SystemColors.ControlLight;
			dockPaneStripToolWindowGradient1.DockStripGradient = dockPanelGradient3;
			tabGradient6.EndColor = System.Drawing.SystemColors.GradientInactiveCaption;
			tabGradient6.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			tabGradient6.StartColor = System.Drawing.SystemColors.GradientInactiveCaption;
			tabGradient6.TextColor = System.Drawing.SystemColors.ControlText;
			dockPaneStripToolWindowGradient1.InactiveCaptionGradient = tabGradient6;
			tabGradient7.EndColor = System.Drawing.Color.Transparent;
			tabGradient7.StartColor = System.Drawing.Color.Transparent;
			tabGradient7.TextColor = System.Drawing.SystemColors.ControlDarkDark;
			dockPaneStripToolWindowGradient1.InactiveTabGradient = tabGradient7;
			dockPaneStripSkin1.ToolWindowGradient = dockPaneStripToolWindowGradient1;
			dockPanelSkin1.DockPaneStripSkin = dockPaneStripSkin1;
			this._DockPanel.TabIndex = 28;
			// 
			// _TableLayoutPanel
			// 
			this._TableLayoutPanel.ColumnCount = 2;
			this._TableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 500F));
			this._TableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
			this._TableLayoutPanel.Controls.Add(this._IntersectionLegsLabel, 1, 0);
			this._TableLayoutPanel.Controls.Add(this._DockPanelLegs, 1, 1);
			this._TableLayoutPanel.Controls.Add(this._SelectedLabel, 0, 0);
			this._TableLayoutPanel.Controls.Add(this._SelectedIntersectionDataGridView, 0, 1);
			this._TableLayoutPanel.Dock = DockStyle.Top;
			this._TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
			this._TableLayoutPanel.Name = "_TableLayoutPanel";
			this._TableLayoutPanel.RowCount = 3;
			this._TableLayoutPanel.RowStyles.Add(new RowStyle());
			this._TableLayoutPanel.RowStyles.Add(new RowStyle());
			this._TableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
			this._TableLayoutPanel.Size = new System.Drawing.Size(759, 177);
			this._TableLayoutPanel.TabIndex = 29;
			// 
			// _IntersectionLegsLabel
			// 
			this._IntersectionLegsLabel.Anchor = AnchorStyles.Left;
			this._IntersectionLegsLabel.AutoSize = true;
			this._IntersectionLegsLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._IntersectionLegsLabel.Location = new System.Drawing.Point(500, 0);
			this._IntersectionLegsLabel.Margin = new Padding(0);
			this._IntersectionLegsLabel.Name = "_IntersectionLegsLabel";
			this._IntersectionLegsLabel.Size = new System.Drawing.Size(105, 13);
			this._IntersectionLegsLabel.TabIndex = 35;
			this._IntersectionLegsLabel.Text = "Intersection Legs";
			this._IntersectionLegsLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// _DockPanelLegs
			// 
			this._DockPanelLegs.Dock = DockStyle.Fill;
			this._DockPanelLegs.DockBackColor = System.Drawing.SystemColors.Control;
			this._DockPanelLegs.DockLeftPortion = 0.4;
			this._DockPanelLegs.DocumentStyle = DocumentStyle.DockingSdi;
			this._DockPanelLegs.Location = new System.Drawing.Point(503, 16);
			this._DockPanelLegs.Name = "_DockPanelLegs";
			this._DockPanelLegs.Size = new System.Drawing.Size(338, 160);
			dockPanelGradient4.EndColor = System.Drawing.SystemColors.ControlLight;
			dockPanelGradient4.StartColor = System.Drawing.SystemColors.ControlLight;
			autoHideStripSkin2.DockStripGradient = dockPanelGradient4;
			tabGradient8.EndColor = System.Drawing.SystemColors.Control;
			tabGradient8.StartColor = System.Drawing.SystemColors.Control;
			tabGradient8.TextColor = System.Drawing.SystemColors.ControlDarkDark;
			autoHideStripSkin2.TabGradient = tabGradient8;
			autoHideStripSkin2.TextFont = new System.Drawing.Font("Segoe UI", 9F);
			dockPanelSkin2.AutoHideStripSkin = autoHideStripSkin2;
			tabGradient9.EndColor = System.Drawing.SystemColors.ControlLightLight;
			tabGradient9.StartColor = System.Drawing.SystemColors.ControlLightLight;
			tabGradient9.TextColor = System.Drawing.SystemColors.ControlText;
			dockPaneStripGradient2.ActiveTabGradient = tabGradient9;
			dockPanelGradient5.EndColor = System.Drawing.SystemColors.Control;
			dockPanelGradient5.StartColor = System.Drawing.SystemColors.Control;
			dockPaneStripGradient2.DockStripGradient = dockPanelGradient5;
			tabGradient10.EndColor = System.Drawing.SystemColors.ControlLight;
			tabGradient10.StartColor = System.Drawing.SystemColors.ControlLight;
			tabGradient10.TextColor = System.Drawing.SystemColors.ControlText;
			dockPaneStripGradient2.InactiveTabGradient = tabGradient10;
			dockPaneStripSkin2.DocumentGradient = dockPaneStripGradient2;
			dockPaneStripSkin2.TextFont = new System.Drawing.Font("Segoe UI", 9F);
			tabGradient11.EndColor = System.Drawing.SystemColors.ActiveCaption;
			tabGradient11.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			tabGradient11.StartColor = System.Drawing.SystemColors.GradientActiveCaption;
			tabGradient11.TextColor = System.Drawing.SystemColors.ActiveCaptionText;
			dockPaneStripToolWindowGradient2.ActiveCaptionGradient = tabGradient11;
			tabGradient12.EndColor = System.Drawing.SystemColors.Control;
			tabGradient12.StartColor = System.Drawing.SystemColors.Control;
			tabGradient12.TextColor = System.Drawing.SystemColors.ControlText;
			dockPaneStripToolWindowGradient2.ActiveTabGradient = tabGradient12;
			dockPanelGradient6.EndColor = System.Drawing.SystemColors.ControlLight;
			dockPanelGradient6.StartColor = System.Drawing.SystemColors.ControlLight;
			dockPaneStripToolWindowGradient2.DockStripGradient = dockPanelGradient6;
			tabGradient13.EndColor = System.Drawing.SystemColors.GradientInactiveCaption;
			tabGradient13.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			tabGradient13.StartColor = System.Drawing.SystemColors.GradientInactiveCaption;
			tabGradient13.TextColor = System.Drawing.SystemColors.ControlText;
			dockPaneStripToolWindowGradient2.InactiveCaptionGradient = tabGradient13;
			tabGradient14.EndColor = System.Drawing.Color.Transparent;
			tabGradient14.StartColor = System.Drawing.Color.Transparent;
			tabGradient14.TextColor = System.Drawing.SystemColors.ControlDarkDark;
			dockPaneStripToolWindowGradient2.InactiveTabGradient = tabGradient14;
			dockPaneStripSkin2.ToolWindowGradient = dockPaneStripToolWindowGradient2;
			dockPanelSkin2.DockPaneStripSkin = dockPaneStripSkin2;
			this._DockPanelLegs.TabIndex = 34;
			// 
			// _SelectedLabel
			// 
			this._SelectedLabel.Anchor = AnchorStyles.Left;
			this._SelectedLabel.AutoSize = true;
			this._SelectedLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._SelectedLabel.Location = new System.Drawing.Point(0, 0);
			this._SelectedLabel.Margin = new Padding(0);
			this._SelectedLabel.Name = "_SelectedLabel";
			this._SelectedLabel.Size = new System.Drawing.Size(134, 13);
			this._SelectedLabel.TabIndex = 33;
			this._SelectedLabel.Text = "Selected Intersections";
			this._SelectedLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// _SelectedIntersectionDataGridView
			// 
			this._SelectedIntersectionDataGridView.AllowUserToAddRows = false;
			this._SelectedIntersectionDataGridView.AllowUserToDeleteRows = false;
			this._SelectedIntersectionDataGridView.AllowUserToResizeRows = false;
			this._SelectedIntersectionDataGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
			dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle1.WrapMode = DataGridViewTriState.False;
			this._SelectedIntersectionDataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
			this._SelectedIntersectionDataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this._SelectedIntersectionDataGridView.Columns.AddRange(new DataGridViewColumn[] {
				this._gColIntName,
				this._gColPtID,
				this._gColGeometry,
				this._gColTrafficControl});
			this._SelectedIntersectionDataGridView.Dock = DockStyle.Fill;
			this._SelectedIntersectionDataGridView.Location = new System.Drawing.Point(3, 16);
			this._SelectedIntersectionDataGridView.MultiSelect = false;
			this._SelectedIntersectionDataGridView.Name = "_SelectedIntersectionDataGridView";
			this._SelectedIntersectionDataGridView.ReadOnly = true;
			this._SelectedIntersectionDataGridView.RowHeadersWidth = 21;
			this._SelectedIntersectionDataGridView.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
			this._SelectedIntersectionDataGridView.RowTemplate.Height = 21;
			this._SelectedIntersectionDataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			this._SelectedIntersectionDataGridView.Size = new System.Drawing.Size(494, 160);
			this._SelectedIntersectionDataGridView.TabIndex = 26;
			this._SelectedIntersectionDataGridView.MouseDown += new MouseEventHandler(this._SelectedIntersectionDataGridView_MouseDown);
			// 
			// _gColIntName
			// 
			this._gColIntName.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			this._gColIntName.DataPropertyName = "Name";
			this._gColIntName.FillWeight = 37.11362F;
			this._gColIntName.HeaderText = "Intersection Name";
			this._gColIntName.Name = "_gColIntName";
			this._gColIntName.ReadOnly = true;
			// 
			// _gColPtID
			// 
			this._gColPtID.DataPropertyName = "PointID";
			this._gColPtID.HeaderText = "Pt ID";
			this._gColPtID.Name = "_gColPtID";
			this._gColPtID.ReadOnly = true;
			this._gColPtID.Width = 56;
			// 
			// _gColGeometry
			// 
			this._gColGeometry.DataPropertyName = "Geometry";
			this._gColGeometry.HeaderText = "Type";
			this._gColGeometry.Name = "_gColGeometry";
			this._gColGeometry.ReadOnly = true;
			this._gColGeometry.Width = 56;
			// 
			// _gColTrafficControl
			// 
			this._gColTrafficControl.DataPropertyName = "TrafficControl";
			this._gColTrafficControl.FillWeight = 161.3635F;
			this._gColTrafficControl.HeaderText = "Traffic Control";
			this._gColTrafficControl.Name = "_gColTrafficControl";
			this._gColTrafficControl.ReadOnly = true;
			this._gColTrafficControl.Resizable = DataGridViewTriState.False;
			this._gColTrafficControl.Width = 98;
			// 
			// IntersectionModuleDockParent
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(759, 587);
			this.Controls.Add(this._DockPanel);
			this.Controls.Add(this._TableLayoutPanel);
			this.DockAreas = DockAreas.Float | DockAreas.Document;
			this.Icon = Resources.Intersection_icon;
			this.Name = "IntersectionModuleDockParent";
			this.ShowHint = DockState.Document;
			this.Text = "Intersection Module";
			this.Load += new EventHandler(this.IntersectionModuleDockParent_Load);
			this.Shown += new EventHandler(this.Form_Shown);
			this._TableLayoutPanel.ResumeLayout(false);
			this._TableLayoutPanel.PerformLayout();
			((ISupportInitialize)this._SelectedIntersectionDataGridView).EndInit();
			this.ResumeLayout(false);
		}

		#endregion Designer

    }
}
