/*
 * Shows the driveways along one road segment in a dockable point traveler and keeps that view, the
 * driveway map layer and a shared data manager in step. PopulateMap loads the road into the point
 * traveler, fetches the segment's driveway locations, draws each one as an offset line and then
 * places a pointer at the current driveway. Select and deselect events from the point traveler are
 * turned into shape selection on the driveway layer. Current-point changes set the manager's
 * current driveway, and the manager's "CurrentDriveway" change notifications redraw the pointer.
 * Requests to add a point are passed on only for users with read-write permission.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System;
using System.Collections.Generic;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.OM;
using DALRINOR.Roadsoft.Shared.PCL;

namespace VELVATEC.Roadsoft.Driveway
{
	/// <summary>
	/// Driveway Traveler Dockable Form
	/// </summary>
	class DrivewayTraveler : RSLDCBaseDockableForm
	{
		#region Class Members
		#region Properties
		private DrivewayDataManager DataManager
		{
			get { return _DrivewayDataManager; }
			// The old manager's handlers are removed before the new one's are added, so a replaced
			// manager no longer drives this form. Assigning the same instance does nothing, which
			// avoids subscribing twice. Assigning null only detaches, and Dispose relies on that.
			set
			{
				if (_DrivewayDataManager != value)
				{
					if (_DrivewayDataManager != null)
					{
						_DrivewayDataManager.DrivewayDeleted -= _DrivewayDataManager_DrivewayDeleted;
						_DrivewayDataManager.PropertyChanged -= _DrivewayDataManager_PropertyChanged;
					}
					_DrivewayDataManager = value;
					if (_DrivewayDataManager != null)
					{
						_DrivewayDataManager.DrivewayDeleted += _DrivewayDataManager_DrivewayDeleted;
						_DrivewayDataManager.PropertyChanged += _DrivewayDataManager_PropertyChanged;
					}
				}
			}
		}
		#endregion

		#region Members
		private DrivewayDataManager _DrivewayDataManager;
		/// <summary>
		/// Filled by PopulateMap. DrawDriveways iterates it, and a deletion removes the current
		/// driveway from it.
		/// </summary>
		private List<VELVATEC.Roadsoft.Driveway.OM.DrivewayLocation> _DrivewaysOnPR;
		private RSMapLayer _RSDrivewayLayer;
		private DrivewayModuleSettings _Settings;
		private System.ComponentModel.IContainer components;
		private TableLayoutPanel _TableLayoutPanel;
		private Core.PointTraveler _PointTraveler;
		#endregion
		#endregion

		#region Constructors
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="dataManager">manager model for traveler</param>
		/// <param name="DrivewayLayer">map layer to draw drivewayss on</param>
		/// <param name="settings">module settings</param>
		public DrivewayTraveler(DrivewayDataManager dataManager, RSMapLayer DrivewayLayer, DrivewayModuleSettings settings)
		{
			InitializeComponent();
			// This goes through the property rather than the field so that the manager's events
			// are hooked.
			DataManager = dataManager;
			_RSDrivewayLayer = DrivewayLayer;
			_Settings = settings;
			_PointTraveler.PointDeselected += _PointTraveler_DeselectPointEvent;
			_PointTraveler.PointSelected += _PointTraveler_SelectPointEvent;
			_PointTraveler.CurrentPointChanged += _PointTraveler_ChangeCurrentPointEvent;
			_PointTraveler.AddNewPoint += _PointTraveler_AddNewPointEvent;
			_PointTraveler.SimpleSelectionChanged += _PointTraveler_SimpleSelectionChanged;
		}
        #endregion

        #region Events

        /// <summary>
        /// new point event
        /// </summary>
        public event EventHandler AddNewPointEvent;
		private void OnAddNewPoint()
		{
			if (AddNewPointEvent != null)
			{
				AddNewPointEvent(this, EventArgs.Empty);
			}
		}

		public event EventHandler SimpleSelectionChanged;
		private void OnSimpleSelectionChanged()
		{
			if (SimpleSelectionChanged != null)
			{
				SimpleSelectionChanged(this, EventArgs.Empty);
			}
		}
		#endregion

		#region Handlers
		private void _DrivewayDataManager_DrivewayDeleted(object sender, System.EventArgs e)
		{
			if (_DrivewayDataManager.CurrentDriveway == null)
				return;
			// Only the deleted driveway's point is looked up, with an "ID = n" filter over the
			// whole layer extent. If no point matches, the layer is left unchanged.
			_DrivewaysOnPR.Remove(_DrivewayDataManager.CurrentDriveway);
			// The deleted driveway's own point is removed; other driveways on the route keep theirs.
			var sign = _PointTraveler.PointLayer.FindFirst(_PointTraveler.PointLayer.Extent, "ID = " + _DrivewayDataManager.CurrentDriveway.ID);
			if (sign != null)
			{
				_PointTraveler.PointLayer.Delete(sign.Uid);
			}
		}
		private void _PointTraveler_AddNewPointEvent(object sender, System.EventArgs e)
		{
			// Any permission other than ReadWrite shows a warning and returns, so AddNewPointEvent
			// is not raised.
			if (CoreUtils.GlobalUserInfo[DALRINOR.Roadsoft.Shared.PCL.RoadsoftModuleType.Driveway] != ModulePermissions.ReadWrite)
			{
				MessageBox.Show("You do not have write permissions for the Driveway Layer", "Permission Denied.",
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			OnAddNewPoint();
		}

		private void _PointTraveler_ChangeCurrentPointEvent(PointEventArgs e)
		{
			// A Driveway is built from the point's ID and made current. When the manager reports
			// this as a "CurrentDriveway" change, the pointer is redrawn.
			var d = new VELVATEC.Roadsoft.Driveway.OM.Driveway(e.ID);
			_DrivewayDataManager.CurrentDriveway = d;
		}
		private void _PointTraveler_SelectPointEvent(PointEventArgs e)
		{
			var driveway = new VELVATEC.Roadsoft.Driveway.OM.Driveway(e.ID);
			// The point traveler reports an ID, but the map layer selects by UID, so the Driveway
			// is built to get that UID. Update then redraws the layer.
			_RSDrivewayLayer.SelectShape(driveway.UID);
			_RSDrivewayLayer.Update();
		}
		private void _PointTraveler_SimpleSelectionChanged(object sender, System.EventArgs e)
		{
			OnSimpleSelectionChanged();
		}
		private void _PointTraveler_DeselectPointEvent(PointEventArgs e)
		{
			var driveway = new VELVATEC.Roadsoft.Driveway.OM.Driveway(e.ID);
			_RSDrivewayLayer.DeselectShape(driveway.UID);
			_RSDrivewayLayer.Update();
		}
		private void _DrivewayDataManager_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Changes to any other property are ignored.
			if(e.PropertyName != "CurrentDriveway")
				return;

			DrawPointerToCurrentDriveway();

		}
        #endregion

        #region Methods

        /// <summary>
        /// Traveler Populate Map
        /// </summary>
        /// <param name="pr">pr to select</param>
        public void PopulateMap(PRDetails pr)
		{
			// The point traveler is loaded first because DrawDriveways draws onto it.
			_PointTraveler.PopulateMap(pr, _RSDrivewayLayer);
			_DrivewaysOnPR = VELVATEC.Roadsoft.Driveway.OM.DrivewayLocation.GetDrivewayLocations(pr.PRNo);
			DrawDriveways();
		}

		//deselect point layer point
		public void DeselectShape(int id)
		{
			// The scratch layer is searched on the main point layer's "ID = n" match. If there is
			// no match, nothing is deselected.
			var found = _PointTraveler.PointLayer.FindFirst(_PointTraveler.PointLayer.Extent, "ID = " + id);
			if (found != null)
			{
				_PointTraveler.PointLayerScratch.DeselectShape(found);
			}
		}
		private void DrawPointerToCurrentDriveway()
		{
			// With a current driveway, the pointer is drawn only if its point is found. With none,
			// the pointer is cleared. The map is updated in both cases.
			if (_DrivewayDataManager.CurrentDriveway != null)
			{
				var shape = _PointTraveler.PointLayer.FindFirst(_PointTraveler.PointLayer.Extent, "ID = " + _DrivewayDataManager.CurrentDriveway.ID);
				if (shape != null)
				{
					_PointTraveler.DrawPointer(shape, _DrivewayDataManager.CurrentDriveway.ID);
				}
			}
			else
			{
				_PointTraveler.ClearPointer();
			}
			_PointTraveler.Map.Update();
		}
		private void DrawDriveways()
		{

			foreach (var driveway in _DrivewaysOnPR)
			{
				// Any negative RSside gives -1, and zero or a positive value gives 1. Multiplying
				// by 4000 puts the line on one side or the other: a side of -2 gives -4000 and a
				// side of 0 gives 4000.
				short offset = ((int)driveway.RSside < 0 ? (short)-1 : (short)1);
				offset *= 4000;

				_PointTraveler.DrawLine(driveway.UID, driveway.ID.ToString(), driveway.Milepoint, offset);
			}
			// This runs after every line is drawn, so the pointer can find the current driveway's
			// point.
			DrawPointerToCurrentDriveway();
		}
		#endregion
		#region IDisposable Members

		/// <summary>
		/// dispose of form
		/// </summary>
		/// <param name="disposing">disposing objects</param>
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
					if (_DrivewayDataManager != null)
					{
						// this will unhook any property changed or routed events attached to the event manager
						DataManager = null;
					}
				}
				catch (Exception ex)
				{
					System.Diagnostics.Trace.WriteLine(String.Format(
						"Swallowed exception ({0}) setting DataManager=null: {1}",
						ex.GetType().Name, ex.ToString()), this.GetType().Name);
				}
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// InitializeComponent
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DrivewayTraveler));
            _TableLayoutPanel = new TableLayoutPanel();
            _PointTraveler = new Core.PointTraveler();
            _TableLayoutPanel.SuspendLayout();
            SuspendLayout();
            // 
            // _TableLayoutPanel
            // 
            _TableLayoutPanel.ColumnCount = 1;
            _TableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            _TableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            _TableLayoutPanel.Controls.Add(_PointTraveler, 0, 0);
            _TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            _TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            _TableLayoutPanel.Name = "_TableLayoutPanel";
            _TableLayoutPanel.RowCount = 1;
            _TableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            _TableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 462F));
            _TableLayoutPanel.Size = new System.Drawing.Size(284, 568);
            _TableLayoutPanel.TabIndex = 0;
            // 
            // _PointTraveler
            // 
            _PointTraveler.CurrentPR = null;
            _PointTraveler.Dock = DockStyle.Fill;
            _PointTraveler.Location = new System.Drawing.Point(0, 0);
            _PointTraveler.Margin = new Padding(0);
            _PointTraveler.Name = "_PointTraveler";
            _PointTraveler.RoadLayer = null;
            _PointTraveler.SimpleSelection = true;
            _PointTraveler.Size = new System.Drawing.Size(284, 568);
            _PointTraveler.TabIndex = 1;
            // 
            // DrivewayTraveler
            // 
            this.AutoHidePortion = 0.45;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 568);
            this.CloseButton = false;
            this.CloseButtonVisible = false;
            this.Controls.Add(this._TableLayoutPanel);
            this.DockAreas = ((WeifenLuo.WinFormsUI.Docking.DockAreas)((WeifenLuo.WinFormsUI.Docking.DockAreas.Float | WeifenLuo.WinFormsUI.Docking.DockAreas.DockLeft) 
            | WeifenLuo.WinFormsUI.Docking.DockAreas.DockRight));
            this.HideOnClose = true;
            this.Icon = Properties.Resources.DrivewayIcon16;
            this.Name = "SignTraveler";
            this.TabText = "Traveler";
            this.Text = "Traveler";
            _TableLayoutPanel.ResumeLayout(false);
            ResumeLayout(false);
		}
		#endregion
	}
}
