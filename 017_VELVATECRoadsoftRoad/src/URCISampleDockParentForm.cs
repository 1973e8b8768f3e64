/*
 * Lists the roads that hold the session's selected URCI samples and the samples on the chosen
 * road, and feeds the chosen sample into a data manager shared by two docked panes. On Shown it
 * binds the URCI map layer and fills both lists from a stored procedure keyed on the session. It
 * then selects a road and a sample, and only then creates the segment map pane and the sample
 * pane. Selection changes on the map layer rebuild the lists and reselect a road. HushHelper keyed
 * on the road grid stops that rebuild while the form itself deselects a shape. Closing stores the
 * dock panel layout XML in the module settings, and disposal of the view manager closes the form.
 */
#region Import
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1Chart;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Common.WinForms.BindingLists;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.WinForms.Controls;
using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;
using WeifenLuo.WinFormsUI.Docking;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common;
using VELVATEC.Roadsoft.Road.OM;
using System.Threading;
using Label = System.Windows.Forms.Label;
using PRDetails = VELVATEC.Roadsoft.Shared.OM.PRDetails;
#endregion

namespace VELVATEC.Roadsoft.Road
{
	public class URCISampleDockParentForm : RSLDCBaseDockableForm, IModuleDockParent
	{
		#region Private variables
		/// <summary>
		/// Source of the current view's map layers. Its Disposed event closes and disposes this
		/// form.
		/// </summary>
		ViewManager _ViewManager;
		URCISampleModuleSettings _Settings;
		/// <summary>
		/// Passed in by the caller. When it is neither null nor ModuleInfo.Empty, Form_Shown uses
		/// its FeatureID and PRNo to choose the first sample and road.
		/// </summary>
		ModuleInfo _ModuleInfo;
		/// <summary>
		/// Shared by both docked panes. GetSelectedSample or SetSelectedSample creates it on first
		/// use. If it is still null at the end of Form_Shown, the form closes.
		/// </summary>
		URCISampleDataManager _URCISampleDataManager;
		RSMapLayer _URCILayer;
		PRSortableBindingList _PRList;
		/// <summary>
		/// Rebuilt by PopulatePRandSampleLists. Its keys are the same PR instances held in _PRList,
		/// so lookups need a PR taken from that list.
		/// </summary>
		Dictionary<PR, SortableBindingList<URCISample>> _SamplesOnPRs;
		/// <summary>
		/// Road whose samples are bound to the samples grid; it is the key into _SamplesOnPRs.
		/// </summary>
		PR _CurrentPR;
		URCISampleForm _URCISampleForm;
		URCISegmentSelectionMapForm _URCISegmentForm;
		/// <summary>
		/// Hush key wrapped around the programmatic change of the current sample in
		/// SetSelectedSample.
		/// </summary>
		public const string IGNORE_SELECTION_CHANGED = "IgnoreSelectionChanged";
		/// <summary>
		/// True only while Form_Shown runs. It makes SetCurrentModuleInfo skip road selection,
		/// because Form_Shown selects the road itself after the lists are filled.
		/// </summary>
		bool _Loading;
		const int MINWIDTH = 1000;
		const int MINHEIGHT = 650;

		#endregion
		#region Constructor
		/// <summary>
		/// Grid columns are defined in the designer and bound by DataPropertyName, so
		/// auto-generation is turned off. Read-only permission for this module adds a suffix to the
		/// title.
		/// </summary>
		internal URCISampleDockParentForm(ViewManager viewManager, URCISampleModuleSettings settings, ModuleInfo moduleInfo)
			: base()
		{
			InitializeComponent();
			DALRINOR.DockPanelSuite.ThemeUtils.SetDockPanelGlobalTheme(this);
			Utilities.SetDataGridViewDefaults(_SamplesGrid);
			Utilities.SetDataGridViewDefaults(_PRGrid);
			_SamplesGrid.AutoGenerateColumns = false;
			_PRGrid.AutoGenerateColumns = false;
			_Settings = settings;
			_ModuleInfo = moduleInfo;
			// Assigned through the property so the view manager's Disposed handler is attached.
			this.ViewManager = viewManager;

			if (CoreUtils.GlobalUserInfo[RoadsoftModuleType.URCISample] == ModulePermissions.ReadOnly)
			{
				this.Text += " (Read Only)";
			}
		}
		#endregion

		#region Properties
		/// <summary>
		/// Moves the Disposed and SelectionChanged subscriptions from the old layer to the new one,
		/// so only the current layer drives the form. Assigning the same layer does nothing, and
		/// null detaches the handlers.
		/// </summary>
		RSMapLayer URCILayer
		{
			get { return _URCILayer; }
			set
			{
				if (_URCILayer != value)
				{
					if (URCILayer != null)
					{
						_URCILayer.Disposed -= _URCILayer_Disposed;
						_URCILayer.SelectionChanged -= _URCILayer_SelectionChanged;
					}

					_URCILayer = value;

					if (URCILayer != null)
					{
						_URCILayer.Disposed += _URCILayer_Disposed;
						_URCILayer.SelectionChanged += _URCILayer_SelectionChanged;
					}
				}
			}
		}

		/// <summary>
		/// Null when no list is bound or no row is selected. Otherwise it is the first selected
		/// row's item; MultiSelect is off, so at most one row is selected.
		/// </summary>
		URCISample SelectedSample
		{
			get
			{
				if (_SamplesGrid.DataSource == null)
				{
					return null;
				}

				if (_SamplesGrid.SelectedRows.Count < 1)
				{
					return null;
				}

				return (URCISample)_SamplesGrid.SelectedRows[0].DataBoundItem;
			}
		}

		#endregion

		#region Protected Properties
		/// <summary>
		/// Replacing the view manager detaches its Disposed handler and clears URCILayer, since
		/// that layer came from the old manager's view.
		/// </summary>
		private ViewManager ViewManager
		{
			get
			{
				return _ViewManager;
			}
			set
			{
				if (_ViewManager != value)
				{
					if (_ViewManager != null)
					{
						_ViewManager.Disposed -= _ViewManager_Disposed;
						URCILayer = null;
					}

					_ViewManager = value;

					if (_ViewManager != null)
					{
						_ViewManager.Disposed += _ViewManager_Disposed;
					}
				}
			}
		}
		#endregion

		#region Event Handlers
		/// <summary>
		/// DockPanel saves its layout to a file, so the layout is written to a temp-named file
		/// under local app data and read back into the settings. The file is deleted in finally; a
		/// failed delete is only traced.
		/// </summary>
		private void URCISampleDockParentForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			try
			{
				//Persist the dock panel state and the form size.  This is stored in a user setting (as XML)
				var tempFilePath = Path.Combine(CoreUtils.LocalAppDataPath, Path.GetFileName(Path.GetTempFileName()));
				try
				{
					_DockPanel.SaveAsXml(tempFilePath);
					var persistanceString = File.ReadAllText(tempFilePath);
					_Settings.DockPanelStateXML = persistanceString;
				}
				finally
				{
					try
					{
						File.Delete(tempFilePath);
					}
					catch (Exception ex)
					{
						//swallow
						Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") trying to delete temp dockpanel state persistance file: " + tempFilePath + " : " + ex.ToHumanReadableString(), typeof(URCISampleDockParentForm).Name);
					}
				}
			}
			catch (Exception exc)
			{
				CommonUtils.DisplayException(exc, this);
			}
		}

		private void Form_Load(object sender, EventArgs e)
		{

		}



		private void Form_Shown(object sender, EventArgs e)
		{
			try
			{
				_Loading = true;

				//Ensure the form is laid-out (this also will cause the layout to be recalculated applying any changes to form-size/position) - this is normally done in 'Control.OnLoad', but the timing is too early before docking is complete
				PerformLayout();

				// Throws when the current view has no URCI sample layer; the catch below shows the
				// error.
				URCILayer = _ViewManager.CurrentView.MapLayers[RoadsoftLayerType.URCISample];

				if (URCILayer == null)
				{
					throw new RoadModuleException("URCI Sample layer not loaded in current view!");
				}
				// The lists must exist before any selection, because SelectPRinGrid and
				// SelectSampleInGrid index into them.
				PopulatePRandSampleLists();
				if (_ModuleInfo != null && _ModuleInfo != ModuleInfo.Empty)
				{
					// _Loading is true, so SetCurrentModuleInfo only sets the sample and
					// _CurrentPR here. The road row is selected on the next lines.
					SetCurrentModuleInfo(_ModuleInfo);
					_PRGrid.ClearSelection();
					SelectPRinGrid(_CurrentPR);
				}
				else
				{
					// With no module info, the first road row is selected, if there is one.
					if (_PRGrid.Rows.Count > 0)
					{
						_PRGrid.Rows[0].Selected = true;
					}
				}
				if (_PRGrid.SelectedRows.Count > 0)
				{
					// Binds the samples of the selected road and selects one, which creates the
					// data manager if it does not exist yet.
					GetSelectedPR();
				}
				if (_URCISampleDataManager == null)
				{
					// No selected sample gives no data manager for the panes, so the user is told,
					// as the module manager does, and the form closes.
					MessageBox.Show(this, "Please select a URCI Sample to view in the module.", "No Selection Found", MessageBoxButtons.OK, MessageBoxIcon.Information);
					Close();
					return;
				}
				// Both panes receive the same data manager, so a sample change made through it
				// reaches both.
				_URCISegmentForm = new URCISegmentSelectionMapForm(_ViewManager, _URCISampleDataManager);
				_URCISampleForm = new URCISampleForm(_URCISampleDataManager);
				ApplyDockPanelState();
				_URCISampleForm.Show();
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
			finally
			{
				_Loading = false;
			}
		}

		/// <summary>
		/// Clicks outside any row (RowIndex -1) and clicks on the already selected row do nothing.
		/// Any other row becomes the only selection, and its samples are loaded.
		/// </summary>
		private void _PRGrid_MouseDown(object sender, MouseEventArgs e)
		{
			try
			{
				var hit = _PRGrid.HitTest(e.X, e.Y);

				if (hit.RowIndex == -1)
				{
					return;
				}

				//row already selected
				if (_PRGrid.Rows[hit.RowIndex].Selected)
				{
					return;
				}

				_PRGrid.ClearSelection();
				_PRGrid.Rows[hit.RowIndex].Selected = true;
				GetSelectedPR();
			}
			catch (Exception exc)
			{
				CommonUtils.DisplayException(exc, this);
			}
		}

		/// <summary>
		/// Drops the subscriptions of a layer that has been disposed.
		/// </summary>
		void _URCILayer_Disposed(object sender, EventArgs e)
		{
			URCILayer = null;
		}

		void _URCILayer_SelectionChanged(object sender, EventArgs e)
		{
			// Hushed while _SamplesGrid_MouseDown deselects a shape, so that deselection does not
			// rebuild the lists in the middle of the click.
			if (HushHelper.IsKeyHushed(_PRGrid))
			{
				return;
			}

			try
			{
				// Remembers the road of the current sample so it can be reselected after the
				// rebuild.
				var oldCurrentPR = _URCISampleDataManager.CurrentSample != null ? _URCISampleDataManager.CurrentSample.PR : null;
				_CurrentPR = null; //required to get around PRSortableBindingList.Contains ignoring PR.Length
				PopulatePRandSampleLists();
				UpdateSelectedGrid_OnMapLayerSelectionChanged(sender, e);
				// Keeps the old road if it still has selected samples; otherwise the first road
				// row is chosen.
				if (oldCurrentPR != null && _PRList.Contains((int)oldCurrentPR))
				{
					SelectPRinGrid(oldCurrentPR);
				}
				else if (_PRList.Count > 0 && _PRGrid.Rows.Count > 0)
				{
					_PRGrid.Rows[0].Selected = true;
				}

				GetSelectedPR();
			}
			catch (Exception exc)
			{
				CommonUtils.DisplayException(exc, this);
			}
		}

		/// <summary>
		/// A click on the already selected row flashes that sample's shape on the map. A click on
		/// another row makes that row's sample current. A click in column 0, the Selected checkbox,
		/// then asks whether to remove the sample from the map selection.
		/// </summary>
		private void _SamplesGrid_MouseDown(object sender, MouseEventArgs e)
		{
			try
			{
				if (_SamplesGrid.SelectedRows.Count < 1)
				{
					return;
				}

				var hit = _SamplesGrid.HitTest(e.X, e.Y);

				if (hit.RowIndex == -1)
				{
					return;
				}

				var handled = false;

				//row already selected
				if (_SamplesGrid.Rows[hit.RowIndex].Selected)
				{
					_URCILayer.FlashShape(_URCISampleDataManager.CurrentSample.UID);
					handled = true;
				}

				if (!handled)
				{
					_SamplesGrid.ClearSelection();
					_SamplesGrid.Rows[hit.RowIndex].Selected = true;
					GetSelectedSample();
				}

				if (hit.ColumnIndex == 0 && hit.RowIndex > -1)
				{
					//ask to de-select this segment
					if (MessageBox.Show(this, "Remove Sample from selection?", "Remove Selection", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
					{
						// The hush keeps _URCILayer_SelectionChanged from rebuilding the lists
						// while the shape is deselected and the layer updates.
						using (new HushHelper(_PRGrid))
						{
							_URCILayer.DeselectShape(_URCISampleDataManager.CurrentSample.UID);
							_URCILayer.Update();
							_URCISampleDataManager.CurrentSample.Selected = false;
						}
					}
				}
			}
			catch (Exception exc)
			{
				CommonUtils.DisplayException(exc, this);
			}
		}

		/// <summary>
		/// With its view manager gone, the form has no map to work on, so it closes and disposes
		/// itself.
		/// </summary>
		void _ViewManager_Disposed(object sender, EventArgs e)
		{
			try
			{
				this.Close();
				this.Dispose();
			}
			catch (Exception exc)
			{
				CommonUtils.DisplayException(exc, this);
			}
		}
		#endregion

		#region Private Methods

		private void ApplyDockPanelState()
		{
			// Nothing is added to this list, so both panes are always shown. The segment map pane
			// fills the dock panel, and the sample pane docks to its right, taking 0.4 of that
			// pane.
			var loadedForms = new List<Type>();

			//Ensure that all dock-panel content is created to display in default view when there is no stored dock panel state
			if (!loadedForms.Contains(typeof(URCISegmentSelectionMapForm)))
			{
				_URCISegmentForm.Show(_DockPanel);
			}

			if (!loadedForms.Contains(typeof(URCISampleForm)))
			{
				_URCISampleForm.Show(_URCISegmentForm.Pane, DockAlignment.Right, 0.4); 
			}
		}

		private void FlashSelectedSample()
		{
			const string FlashTag = "FlashShape";
			//we need to delay the effect of duration, otherwise flash will appear to not occur
			if (!DelayedEventHandler.DelayedEvent(this, FlashTag))
			{
				DelayedEventHandler.DelayedEvent(this, FlashTag, SynchronizationContext.Current, 100, () => { _URCILayer.FlashShape(SelectedSample.UID); });
			}
		}

		/// <summary>
		/// Needs a selected road row, because it reads SelectedRows[0]. It sets the samples label
		/// and binds that road's samples.
		/// </summary>
		void GetSelectedPR()
		{
			var selRow = _PRGrid.SelectedRows[0];

			_CurrentPR = (PR)selRow.DataBoundItem;
			PRDetails prDetails = new PRDetails((int)_CurrentPR.PRNo, (string)_CurrentPR.Name);
			_SegmentsLabel.Text = "Selected Samples on " + _CurrentPR.Name.ToString();
			LoadSamplesGridForCurrentPR();
		}

		/// <summary>
		/// Does nothing without a selected sample row. The first call creates the data manager;
		/// later calls only change its CurrentSample.
		/// </summary>
		void GetSelectedSample()
		{
			if (_SamplesGrid.SelectedRows.Count < 1)
			{
				return;
			}
			var selRow = _SamplesGrid.SelectedRows[0];
			var seg = (URCISample)selRow.DataBoundItem;

			if (_URCISampleDataManager == null)
			{
				_URCISampleDataManager = new URCISampleDataManager(ViewManager, seg);
			}
			else
			{
				_URCISampleDataManager.CurrentSample = seg;
			}
		}
		/// <summary>
		/// Keeps the current sample if there is one; otherwise it picks the first sample flagged
		/// Selected. Example: with a sample on road A current and road B chosen, that sample is not
		/// in B's list, so SelectSampleInGrid selects B's row 0, which then becomes current. A road
		/// with no entry in _SamplesOnPRs leaves the grid as it was.
		/// </summary>
		void LoadSamplesGridForCurrentPR()
		{
			URCISample oldSelSample = null;

			//get current
			if (_URCISampleDataManager != null)
			{
				if (_URCISampleDataManager.CurrentSample != null)
				{
					oldSelSample = _URCISampleDataManager.CurrentSample;
				}
			}

			if (_SamplesOnPRs.ContainsKey(_CurrentPR))
			{
				_SamplesGrid.DataSource = _SamplesOnPRs[_CurrentPR];
				_SamplesGrid.ClearSelection();
				if (oldSelSample == null)
				{
					//pick one
					oldSelSample = _SamplesOnPRs[_CurrentPR].Where(seg => seg.Selected).FirstOrDefault();
				}
				SelectSampleInGrid(oldSelSample);
				GetSelectedSample();
			}
		}

		/// <summary>
		/// Rebuilds both collections from the session's selected samples, each marked Selected. A
		/// road is added only when its PRNo is new, and each sample is filed under lastPR, the road
		/// added most recently. Example: rows with PRNo 5, 5, 7 give roads 5 and 7, with two
		/// samples on 5 and one on 7.
		/// </summary>
		void PopulatePRandSampleLists()
		{
			_PRList = new PRSortableBindingList();
			_SamplesOnPRs = new Dictionary<PR, SortableBindingList<URCISample>>();

			// Unbinds both grids so neither shows the collections being replaced.
			_PRGrid.DataSource = null;
			_SamplesGrid.DataSource = null;

			using (var dt = DALUtils.Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "URCI_GetSelectedSampleInfo", "@SessionID", CoreUtils.GlobalUserInfo.SessionID))
			{
				PR lastPR = null;

				foreach (DataRow row in dt.Rows)
				{
					var newSample = new URCISample((int)row["ID"], (int)row["PRNo"], (decimal)row["Bmp"], (decimal)row["Emp"], (DateTime)row["InspectionDate"], row["PRName"].ToSafeString(), (int)row["UID"], (short)row["TotalDeductValue"], (short)row["qValue"], (Int16)row["URCI"], row["Rating"].ToSafeString(), true);

					if (!_PRList.Contains(newSample.PR.PRNo))
					{
						lastPR = new PR(newSample.PR.PRNo, newSample.PR.Name);
						_PRList.Add(lastPR);
					}

					if (!_SamplesOnPRs.ContainsKey(lastPR))
					{
						_SamplesOnPRs.Add(lastPR, new SortableBindingList<URCISample>());
					}

					_SamplesOnPRs[lastPR].Add(newSample);
				}
			}
			// Only the road grid is rebound; the samples grid stays unbound until
			// LoadSamplesGridForCurrentPR runs.
			_PRGrid.DataSource = _PRList;
		}

		/// <summary>
		/// FeatureID chooses the current sample, and a positive PRNo also selects and loads that
		/// road unless Form_Shown is still running.
		/// </summary>
		public void SetCurrentModuleInfo(ModuleInfo info)
		{
			_ModuleInfo = info;
			SetSelectedSample(info.FeatureID);

			if (info.PRNo > 0 && !_Loading)
			{
				// Explicit conversion from the road number to a PR.
				PR pr = (PR)info.PRNo;
				SelectPRinGrid(pr);
				GetSelectedPR();
			}
		}

		/// <summary>
		/// Uses the road's position in _PRList as its grid row and scrolls that row into view when
		/// it is hidden. With no rows or a null road, nothing happens.
		/// </summary>
		void SelectPRinGrid(PR pr)
		{
			if (_PRGrid.Rows.Count > 0 && pr != null)
			{
				var index = _PRList.IndexOf(pr);
				_PRGrid.Rows[index].Selected = true;
				if (!_PRGrid.Rows[index].Displayed) _PRGrid.FirstDisplayedScrollingRowIndex = _PRGrid.Rows[index].Index;
			}
		}

		/// <summary>
		/// A null sample, or one not on the current road, falls back to the first row, if there is
		/// one.
		/// </summary>
		void SelectSampleInGrid(URCISample sample)
		{
			if (_SamplesOnPRs[_CurrentPR].Contains(sample) && sample != null)
			{
				var index = _SamplesOnPRs[_CurrentPR].IndexOf(sample);
				_SamplesGrid.Rows[index].Selected = true;

				if (!_SamplesGrid.Rows[index].Displayed)
				{
					_SamplesGrid.FirstDisplayedScrollingRowIndex = index;
				}
			}
			else if (_SamplesGrid.Rows.Count > 0)
			{
				_SamplesGrid.Rows[0].Selected = true;
			}
		}

		private void SetSelectedSample(int sampleID)
		{
			var newSample = new URCISample(sampleID);

			if (newSample == null)
			{
				return;
			}

			if (_URCISampleDataManager == null)
			{
				_URCISampleDataManager = new URCISampleDataManager(_ViewManager, newSample);
			}
			else
			{
				// Hushed under IGNORE_SELECTION_CHANGED while the current sample is replaced.
				using (new HushHelper(IGNORE_SELECTION_CHANGED))
				{
					_URCISampleDataManager.CurrentSample = newSample;
				}
			}

			// The current road follows the new sample's road.
			_CurrentPR = _URCISampleDataManager.CurrentSample.PR;
		}
		#endregion
		#region IModuleDockParent Members

		public RoadsoftModuleType Module
		{
			get { return RoadsoftModuleType.URCISample; }
		}

		/// <summary>
		/// Passes the base docking state and event through to the module interface.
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
		#endregion

		/// <summary>
		/// Does nothing when there are no roads or no selected shapes. It looks up the road of the
		/// sample behind the last selected UID and sets _CurrentPR to the matching instance from
		/// _PRList, so dictionary lookups match. The grids are left untouched.
		/// </summary>
		public void UpdateSelectedGrid_OnMapLayerSelectionChanged(object sender, EventArgs e)
		{
			if (_PRList.Count == 0) return;
			var selIDs = _URCILayer.SelectedUIDs.ToList();
			if (selIDs.Count > 0)
			{
				string newPR = @"SELECT PRNo
                            FROM dbo.URCI_Sample
                            WHERE ID = @ID";

				var bothMaps = DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, newPR, "@ID", _URCILayer.GetIDForUID(selIDs.Last()));
				if (bothMaps.Rows.Count > 0)
				{
					var row = bothMaps.Rows[0];
					foreach (PR p in _PRList)
					{
						if (p.PRNo == (int)row[0])
						{
							_CurrentPR = p;
							return;
						}
					}
				}
			}
		}

		#region Dispose + InitializeComponent

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}

				try
				{
					// Clearing ViewManager detaches the view manager and layer handlers; any
					// exception is only traced.
					ViewManager = null;
				}
				catch (Exception ex)
				{
					Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") setting ViewManager=null: " + ex.ToHumanReadableString(), typeof(URCISampleDockParentForm).Name);
				}
			}

			base.Dispose(disposing);
		}

		private System.ComponentModel.IContainer components = null;
		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn6;
		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn7;
		private SplitContainer _SelectionSplitContainer;
		private TableLayoutPanel _TableLayoutPanelPRs;
		private Label _PRLabel;
		private DataGridView _PRGrid;
		private DataGridViewTextBoxColumn PrNo;
		private DataGridViewTextBoxColumn RdName;
		private TableLayoutPanel _TableLayoutPanelSegments;
		private DataGridView _SamplesGrid;
		private Label _SegmentsLabel;
		private DockPanel _DockPanel;
		private DataGridViewCheckBoxColumn Selected;
		private DataGridViewTextBoxColumn BMP;
		private DataGridViewTextBoxColumn EMP;
		private DataGridViewTextBoxColumn InspectionDate;
		private DataGridViewTextBoxColumn URCI;
		private DataGridViewTextBoxColumn Rating;
		private DataGridViewTextBoxColumn UID;

		/// <summary>
		/// Places the split container with the road grid and samples grid above the dock panel that
		/// hosts both panes. The samples grid columns bind to URCISample properties by
		/// DataPropertyName.
		/// </summary>
		private void InitializeComponent()
		{
			WeifenLuo.WinFormsUI.Docking.DockPanelSkin dockPanelSkin1 = new WeifenLuo.WinFormsUI.Docking.DockPanelSkin();
			WeifenLuo.WinFormsUI.Docking.AutoHideStripSkin autoHideStripSkin1 = new WeifenLuo.WinFormsUI.Docking.AutoHideStripSkin();
			WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient1 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
			WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient1 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
			WeifenLuo.WinFormsUI.Docking.DockPaneStripSkin dockPaneStripSkin1 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripSkin();
			WeifenLuo.WinFormsUI.Docking.DockPaneStripGradient dockPaneStripGradient1 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripGradient();
			WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient2 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
			WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient2 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
			WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient3 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
			WeifenLuo.WinFormsUI.Docking.DockPaneStripToolWindowGradient dockPaneStripToolWindowGradient1 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripToolWindowGradient();
			WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient4 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
			WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient5 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
			WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient3 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
			WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient6 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
			WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient7 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
			this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn7 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this._SelectionSplitContainer = new System.Windows.Forms.SplitContainer();
			this._TableLayoutPanelPRs = new System.Windows.Forms.TableLayoutPanel();
			this._PRLabel = new System.Windows.Forms.Label();
			this._PRGrid = new System.Windows.Forms.DataGridView();
			this.PrNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.RdName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this._TableLayoutPanelSegments = new System.Windows.Forms.TableLayoutPanel();
			this._SamplesGrid = new System.Windows.Forms.DataGridView();
			this._SegmentsLabel = new System.Windows.Forms.Label();
			this._DockPanel = new WeifenLuo.WinFormsUI.Docking.DockPanel();
			this.Selected = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.BMP = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.EMP = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.InspectionDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.URCI = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Rating = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.UID = new System.Windows.Forms.DataGridViewTextBoxColumn();
			((System.ComponentModel.ISupportInitialize)(this._SelectionSplitContainer)).BeginInit();
			this._SelectionSplitContainer.Panel1.SuspendLayout();
			this._SelectionSplitContainer.Panel2.SuspendLayout();
			this._SelectionSplitContainer.SuspendLayout();
			this._TableLayoutPanelPRs.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._PRGrid)).BeginInit();
			this._TableLayoutPanelSegments.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._SamplesGrid)).BeginInit();
			this.SuspendLayout();
			// 
			// dataGridViewTextBoxColumn1
			// 
			this.dataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			this.dataGridViewTextBoxColumn1.DataPropertyName = "PRNo";
			this.dataGridViewTextBoxColumn1.HeaderText = "PR No";
			this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
			this.dataGridViewTextBoxColumn1.ReadOnly = true;
			this.dataGridViewTextBoxColumn1.Width = 65;
			// 
			// dataGridViewTextBoxColumn2
			// 
			this.dataGridViewTextBoxColumn2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.dataGridViewTextBoxColumn2.DataPropertyName = "Name";
			this.dataGridViewTextBoxColumn2.HeaderText = "RoadName";
			this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
			this.dataGridViewTextBoxColumn2.ReadOnly = true;
			// 
			// dataGridViewTextBoxColumn3
			// 
			this.dataGridViewTextBoxColumn3.DataPropertyName = "MilePoint";
			this.dataGridViewTextBoxColumn3.HeaderText = "Milepoint";
			this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
			this.dataGridViewTextBoxColumn3.ReadOnly = true;
			// 
			// dataGridViewTextBoxColumn4
			// 
			this.dataGridViewTextBoxColumn4.DataPropertyName = "CounterType";
			this.dataGridViewTextBoxColumn4.HeaderText = "Counter Type";
			this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
			this.dataGridViewTextBoxColumn4.ReadOnly = true;
			// 
			// dataGridViewTextBoxColumn5
			// 
			this.dataGridViewTextBoxColumn5.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.dataGridViewTextBoxColumn5.DataPropertyName = "CountDate";
			this.dataGridViewTextBoxColumn5.HeaderText = "Counter Date";
			this.dataGridViewTextBoxColumn5.Name = "dataGridViewTextBoxColumn5";
			this.dataGridViewTextBoxColumn5.ReadOnly = true;
			// 
			// dataGridViewTextBoxColumn6
			// 
			this.dataGridViewTextBoxColumn6.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.dataGridViewTextBoxColumn6.DataPropertyName = "Memo";
			this.dataGridViewTextBoxColumn6.HeaderText = "Memo";
			this.dataGridViewTextBoxColumn6.Name = "dataGridViewTextBoxColumn6";
			this.dataGridViewTextBoxColumn6.ReadOnly = true;
			this.dataGridViewTextBoxColumn6.Visible = false;
			// 
			// dataGridViewTextBoxColumn7
			// 
			this.dataGridViewTextBoxColumn7.DataPropertyName = "ID";
			this.dataGridViewTextBoxColumn7.HeaderText = "ID";
			this.dataGridViewTextBoxColumn7.Name = "dataGridViewTextBoxColumn7";
			this.dataGridViewTextBoxColumn7.Visible = false;
			// 
			// _SelectionSplitContainer
			// 
			this._SelectionSplitContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
			this._SelectionSplitContainer.Location = new System.Drawing.Point(3, 1);
			this._SelectionSplitContainer.Name = "_SelectionSplitContainer";
			// 
			// _SelectionSplitContainer.Panel1
			// 
			this._SelectionSplitContainer.Panel1.Controls.Add(this._TableLayoutPanelPRs);
			// 
			// _SelectionSplitContainer.Panel2
			// 
			this._SelectionSplitContainer.Panel2.Controls.Add(this._TableLayoutPanelSegments);
			this._SelectionSplitContainer.Size = new System.Drawing.Size(978, 148);
			this._SelectionSplitContainer.SplitterDistance = 278;
			this._SelectionSplitContainer.TabIndex = 5;
			// 
			// _TableLayoutPanelPRs
			// 
			this._TableLayoutPanelPRs.ColumnCount = 1;
			this._TableLayoutPanelPRs.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._TableLayoutPanelPRs.Controls.Add(this._PRLabel, 0, 0);
			this._TableLayoutPanelPRs.Controls.Add(this._PRGrid, 0, 1);
			this._TableLayoutPanelPRs.Dock = System.Windows.Forms.DockStyle.Fill;
			this._TableLayoutPanelPRs.Location = new System.Drawing.Point(0, 0);
			this._TableLayoutPanelPRs.Name = "_TableLayoutPanelPRs";
			this._TableLayoutPanelPRs.RowCount = 2;
			this._TableLayoutPanelPRs.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 17F));
			this._TableLayoutPanelPRs.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._TableLayoutPanelPRs.Size = new System.Drawing.Size(278, 148);
			this._TableLayoutPanelPRs.TabIndex = 0;
			// 
			// _PRLabel
			// 
			this._PRLabel.AutoSize = true;
			this._PRLabel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this._PRLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._PRLabel.Location = new System.Drawing.Point(3, 4);
			this._PRLabel.Name = "_PRLabel";
			this._PRLabel.Size = new System.Drawing.Size(272, 13);
			this._PRLabel.TabIndex = 2;
			this._PRLabel.Text = "Roads with Selected Samples";
			this._PRLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// _PRGrid
			// 
			this._PRGrid.AllowUserToAddRows = false;
			this._PRGrid.AllowUserToDeleteRows = false;
			this._PRGrid.AllowUserToResizeRows = false;
			this._PRGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.DisplayedCells;
			this._PRGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this._PRGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.PrNo,
            this.RdName});
			this._PRGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this._PRGrid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
			this._PRGrid.Location = new System.Drawing.Point(3, 20);
			this._PRGrid.MultiSelect = false;
			this._PRGrid.Name = "_PRGrid";
			this._PRGrid.ReadOnly = true;
			this._PRGrid.RowHeadersVisible = false;
			this._PRGrid.RowHeadersWidth = 35;
			this._PRGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this._PRGrid.Size = new System.Drawing.Size(272, 125);
			this._PRGrid.TabIndex = 0;
			this._PRGrid.MouseDown += new System.Windows.Forms.MouseEventHandler(this._PRGrid_MouseDown);
			// 
			// PrNo
			// 
			this.PrNo.DataPropertyName = "PRNo";
			this.PrNo.HeaderText = "PR No";
			this.PrNo.Name = "PrNo";
			this.PrNo.ReadOnly = true;
			this.PrNo.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
			this.PrNo.Width = 64;
			// 
			// RdName
			// 
			this.RdName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.RdName.DataPropertyName = "Name";
			this.RdName.HeaderText = "Road Name";
			this.RdName.Name = "RdName";
			this.RdName.ReadOnly = true;
			// 
			// _TableLayoutPanelSegments
			// 
			this._TableLayoutPanelSegments.ColumnCount = 1;
			this._TableLayoutPanelSegments.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._TableLayoutPanelSegments.Controls.Add(this._SamplesGrid, 0, 1);
			this._TableLayoutPanelSegments.Controls.Add(this._SegmentsLabel, 0, 0);
			this._TableLayoutPanelSegments.Dock = System.Windows.Forms.DockStyle.Fill;
			this._TableLayoutPanelSegments.Location = new System.Drawing.Point(0, 0);
			this._TableLayoutPanelSegments.Name = "_TableLayoutPanelSegments";
			this._TableLayoutPanelSegments.RowCount = 2;
			this._TableLayoutPanelSegments.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 17F));
			this._TableLayoutPanelSegments.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._TableLayoutPanelSegments.Size = new System.Drawing.Size(696, 148);
			this._TableLayoutPanelSegments.TabIndex = 0;
			// 
			// _SamplesGrid
			// 
			this._SamplesGrid.AllowUserToAddRows = false;
			this._SamplesGrid.AllowUserToDeleteRows = false;
			this._SamplesGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
			this._SamplesGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this._SamplesGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Selected,
            this.BMP,
            this.EMP,
            this.InspectionDate,
            this.URCI,
            this.Rating,
            this.UID});
			this._SamplesGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this._SamplesGrid.Location = new System.Drawing.Point(3, 20);
			this._SamplesGrid.MultiSelect = false;
			this._SamplesGrid.Name = "_SamplesGrid";
			this._SamplesGrid.RowHeadersVisible = false;
			this._SamplesGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this._SamplesGrid.ShowEditingIcon = false;
			this._SamplesGrid.Size = new System.Drawing.Size(690, 125);
			this._SamplesGrid.TabIndex = 1;
			this._SamplesGrid.MouseDown += new System.Windows.Forms.MouseEventHandler(this._SamplesGrid_MouseDown);
			// 
			// _SegmentsLabel
			// 
			this._SegmentsLabel.AutoSize = true;
			this._SegmentsLabel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this._SegmentsLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._SegmentsLabel.Location = new System.Drawing.Point(3, 4);
			this._SegmentsLabel.Name = "_SegmentsLabel";
			this._SegmentsLabel.Size = new System.Drawing.Size(690, 13);
			this._SegmentsLabel.TabIndex = 3;
			this._SegmentsLabel.Text = "Selected Samples on PR";
			this._SegmentsLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// _DockPanel
			// 
			this._DockPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._DockPanel.DockBackColor = System.Drawing.SystemColors.Control;
			this._DockPanel.DocumentStyle = WeifenLuo.WinFormsUI.Docking.DocumentStyle.DockingSdi;
			this._DockPanel.Location = new System.Drawing.Point(3, 152);
			this._DockPanel.Name = "_DockPanel";
			this._DockPanel.Size = new System.Drawing.Size(978, 572);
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
			this._DockPanel.TabIndex = 6;
			// 
			// Selected
			// 
			this.Selected.DataPropertyName = "Selected";
			this.Selected.HeaderText = "Selected";
			this.Selected.Name = "Selected";
			this.Selected.Width = 55;
			// 
			// BMP
			// 
			this.BMP.DataPropertyName = "BMP";
			this.BMP.HeaderText = "BMP";
			this.BMP.Name = "BMP";
			this.BMP.ReadOnly = true;
			this.BMP.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.BMP.Width = 36;
			// 
			// EMP
			// 
			this.EMP.DataPropertyName = "EMP";
			this.EMP.HeaderText = "EMP";
			this.EMP.Name = "EMP";
			this.EMP.ReadOnly = true;
			this.EMP.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.EMP.Width = 36;
			// 
			// InspectionDate
			// 
			this.InspectionDate.DataPropertyName = "InspectionDate";
			this.InspectionDate.HeaderText = "Date";
			this.InspectionDate.Name = "InspectionDate";
			this.InspectionDate.ReadOnly = true;
			this.InspectionDate.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.InspectionDate.Width = 36;
			// 
			// URCI
			// 
			this.URCI.DataPropertyName = "URCI";
			this.URCI.HeaderText = "URCI";
			this.URCI.Name = "URCI";
			this.URCI.ReadOnly = true;
			this.URCI.Width = 58;
			// 
			// Rating
			// 
			this.Rating.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.Rating.DataPropertyName = "RatingDescription";
			this.Rating.HeaderText = "Rating";
			this.Rating.Name = "Rating";
			this.Rating.ReadOnly = true;
			// 
			// UID
			// 
			this.UID.DataPropertyName = "UID";
			this.UID.HeaderText = "UID";
			this.UID.Name = "UID";
			this.UID.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.UID.Visible = false;
			this.UID.Width = 32;
			// 
			// URCISampleDockParentForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(984, 724);
			this.Controls.Add(this._DockPanel);
			this.Controls.Add(this._SelectionSplitContainer);
			this.DockAreas = ((WeifenLuo.WinFormsUI.Docking.DockAreas)((WeifenLuo.WinFormsUI.Docking.DockAreas.Float | WeifenLuo.WinFormsUI.Docking.DockAreas.Document)));
			this.Icon = global::VELVATEC.Roadsoft.Road.Properties.Resources.road_icon;
			this.Name = "URCISampleDockParentForm";
			this.Text = "URCI Sample Module";
			this.ToolTipText = "You can click-drag this tab to \'tear\' it out and position it wherever you would l" +
    "ike on your screen.\"";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.URCISampleDockParentForm_FormClosing);
			this.Load += new System.EventHandler(this.Form_Load);
			this.Shown += new System.EventHandler(this.Form_Shown);
			this._SelectionSplitContainer.Panel1.ResumeLayout(false);
			this._SelectionSplitContainer.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._SelectionSplitContainer)).EndInit();
			this._SelectionSplitContainer.ResumeLayout(false);
			this._TableLayoutPanelPRs.ResumeLayout(false);
			this._TableLayoutPanelPRs.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._PRGrid)).EndInit();
			this._TableLayoutPanelSegments.ResumeLayout(false);
			this._TableLayoutPanelSegments.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._SamplesGrid)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion
	}
}
