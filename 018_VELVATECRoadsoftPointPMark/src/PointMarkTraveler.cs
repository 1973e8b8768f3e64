/*
 * A dockable form that hosts a PointTraveler control and keeps it in step with a point-mark data
 * manager and the main point-mark map layer. When the manager's current mark changes, the
 * traveler's pointer moves; when a mark is deleted, its shape is dropped from the traveler. When
 * the traveler selects, deselects or changes its current point, the map layer's selection or the
 * manager's current mark changes to match. PopulateMap must run before any deletion arrives,
 * because the delete handler removes from the list it loads. Add-point requests pass a
 * write-permission check before being raised again to this form's own subscribers.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using VELVATEC.Roadsoft.Core;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.PointPMark.OM;
using VELVATEC.Roadsoft.Shared.OM;
using LorlaRel.RENNORIX;

namespace VELVATEC.Roadsoft.PointPMark
{
	/// <summary>
	/// This is the class for the Point Mark Traveler
	/// </summary>
	internal class PointMarkTraveler : RSLDCBaseDockableForm
	{
		#region Private Variables

		private PointMarkDataManager _DataManager;
		/// <summary>
		/// Marks on the currently shown route; null until PopulateMap first runs.
		/// </summary>
		private System.Collections.Generic.List<PointMarkLocation> _PointMarksOnPR;
		private RSMapLayer _RSPointMarkLayer;
		private double _ZoomLevel;
		private PointPavementMarkingModuleSettings _Settings;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private TableLayoutPanel _TableLayoutPanel;
		private PointTraveler _PointTraveler;
		#endregion

		#region Public Variables

		#endregion

		#region Properties

		#endregion

		#region Public Methods

		public PointMarkTraveler(PointMarkDataManager dataManager, RSMapLayer pointMarkLayer, PointPavementMarkingModuleSettings settings)
		{
			// Must come first: it creates _PointTraveler, whose events are subscribed below and
			// would otherwise throw a NullReferenceException.
			InitializeComponent();
			this._DataManager = dataManager;
			_RSPointMarkLayer = pointMarkLayer;
			_Settings = settings;
			_DataManager.PointMarkSelectionChanged += new EventHandler(_PointMarkDataManager_PointMarkSelectionChanged);
            _DataManager.PointMarkDeleted += new EventHandler(_PointMarkDataManager_PointMarkDeleted);
			_PointTraveler.PointDeselected +=new PointEventHandler(_PointTraveler_DeselectPointEvent);
			_PointTraveler.PointSelected += new PointEventHandler(_PointTraveler_SelectPointEvent);
			_PointTraveler.CurrentPointChanged +=new PointEventHandler(_PointTraveler_ChangeCurrentPointEvent);
			_PointTraveler.AddNewPoint += new EventHandler(_PointTraveler_AddNewPointEvent);
			_PointTraveler.SimpleSelectionChanged += new EventHandler(_PointTraveler_SimpleSelectionChanged);
		}

		public event EventHandler AddNewPointEvent;
		private void OnAddNewPoint()
		{
			// Copying the delegate to a local keeps a handler removed on another thread between
			// the check and the call from causing a null invocation.
			var handler = AddNewPointEvent;
			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}

		public event EventHandler SimpleSelectionChanged;
		private void OnSimpleSelectionChanged()
		{
			var handler = SimpleSelectionChanged;
			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}

		#endregion

		#region Event Handlers

		/// <summary>
		/// The deleted mark is taken to be the manager's current mark; if none is current, nothing
		/// is removed from the list or the layer.
		/// </summary>
		private void _PointMarkDataManager_PointMarkDeleted(object sender, EventArgs e)
		{
			//remove the point mark from the collection and the map
			if (_DataManager.CurrentPointMark == null)
				return;

			_PointMarksOnPR.Remove(_DataManager.CurrentPointMark);
			//remove the point from the map
			var shape = _PointTraveler.PointLayer.FindFirst(_PointTraveler.PointLayer.Extent, "ID = " + _DataManager.CurrentPointMark.ID.ToString());
			if (shape != null)
			{
				// The deleted marking's own shape is removed from the traveler layer; other
				// markings on the route keep theirs.
				_PointTraveler.PointLayer.Delete(shape.Uid);
			}
		}

		private void _PointTraveler_AddNewPointEvent(object sender, EventArgs e)
		{
			// Only the writable permission gets through; any other value shows a warning, and no
			// add event is raised.
			if(CoreUtils.GlobalUserInfo[RoadsoftModuleType.PointPavementMarking] != ModulePermissions.writable)
			{
				MessageBox.Show("You do not have write permissions for the Point Mark Layer", "Permission Denied.", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			OnAddNewPoint();
			// Redraws the form after subscribers have handled the add.
			Refresh();
		}

		private void _PointTraveler_ChangeCurrentPointEvent(PointEventArgs e)
		{
			// The traveler reports only an ID, so a new PointMark is built from it and made the
			// manager's current mark.
			var pointMark = new PointMark(e.ID);
			_DataManager.CurrentPointMark = pointMark;
		}

		private void _PointTraveler_SelectPointEvent(PointEventArgs e)
		{
			// The ID is turned into a PointMarkLocation to get the UID that the main map layer
			// uses to identify shapes.
			var pointMarkLocation = new PointMarkLocation(e.ID);
			_RSPointMarkLayer.SelectShape(pointMarkLocation.UID);
			_RSPointMarkLayer.Update();
		}

		private void _PointTraveler_SimpleSelectionChanged(object sender, EventArgs e)
		{
			OnSimpleSelectionChanged();
		}

		private void _PointTraveler_DeselectPointEvent(PointEventArgs e)
		{
			var pointMarkLocation = new PointMarkLocation(e.ID);
			_RSPointMarkLayer.DeselectShape(pointMarkLocation.UID);
			_RSPointMarkLayer.Update();
		}

		private void _PointMarkDataManager_PointMarkSelectionChanged(object sender, EventArgs e)
		{
			if (_DataManager.CurrentPointMark != null)
			{
				// Uses the same ID filter as the delete handler; the pointer is drawn only when a
				// matching shape exists, and a null current mark clears it.
				var shape = _PointTraveler.PointLayer.FindFirst(_PointTraveler.PointLayer.Extent, "ID = " + _DataManager.CurrentPointMark.ID.ToString());
				if (shape != null)
				{
					_PointTraveler.DrawPointer(shape, _DataManager.CurrentPointMark.ID);
				}
			}
			else
			{
				_PointTraveler.ClearPointer();
			}

			// Refreshes the traveler map in both branches.
			_PointTraveler.Map.Update();
		}
		#endregion

		#region Private 

		/// <summary>
		/// resets the point layer and repopulates it
		/// </summary>
		/// <param name="pr"></param>
		public void PopulateMap(PRDetails pr)
		{
			// The traveler is populated first, then the mark list is reloaded and drawn on top of
			// it.
			_PointTraveler.PopulateMap(pr, _RSPointMarkLayer);

			//reload the point marks on the PR into the collection
			_PointMarksOnPR = PointMarkLocation.GetPointMarks(pr.PRNo);

			DrawPointMarks();
		}


		public void DeselectShape(int id)
		{
			// The shape is found in PointLayer by ID but deselected in PointLayerScratch; nothing
			// happens if no shape has that ID.
			var shape = _PointTraveler.PointLayer.FindFirst(_PointTraveler.PointLayer.Extent, "ID = " + id.ToString());
			if(shape != null)
			{
				_PointTraveler.PointLayerScratch.DeselectShape(shape);
				_PointTraveler.Refresh();
				_PointTraveler.Map.Update();
			}
		}

		private void DrawPointMarks()
		{
			foreach (var pointMark in _PointMarksOnPR)
			{
				// Every mark is drawn with shape type 0.
				short shapeType = 0;
				_PointTraveler.DrawPoint(pointMark.UID, pointMark.ID.ToString(), pointMark.Milepoint, shapeType);
			}
			_PointTraveler.Map.Update();
		}

		#endregion

		#region Cleanup

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Each group of event unhooks below sits in its own try block. A failure in one is
			// traced and does not skip the other or base.Dispose.
			if (components != null)
			{
				components.Dispose();
			}

			try
			{
				if (_DataManager != null)
				{
					// Subtracting a new delegate for the same method and instance removes the
					// original subscription, because delegates compare by target and method.
					_DataManager.PointMarkSelectionChanged -= new EventHandler(_PointMarkDataManager_PointMarkSelectionChanged);
					// ReSharper disable once DelegateSubtraction
					_DataManager.PointMarkDeleted -= new EventHandler(_PointMarkDataManager_PointMarkDeleted);
					// Clearing the field makes a repeated Dispose skip this block.
					_DataManager = null;
				}
			}
			catch (Exception ex)
			{
				System.Diagnostics.Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") Unhooking _DataManager events: " + ex, typeof(PointMarkTraveler).Name);
			}

			try
			{
				if (_PointTraveler != null)
				{
					_PointTraveler.PointDeselected -= new PointEventHandler(_PointTraveler_DeselectPointEvent);
					_PointTraveler.PointSelected -= new PointEventHandler(_PointTraveler_SelectPointEvent);
					_PointTraveler.CurrentPointChanged -= new PointEventHandler(_PointTraveler_ChangeCurrentPointEvent);
					// ReSharper disable once DelegateSubtraction
					_PointTraveler.AddNewPoint -= new EventHandler(_PointTraveler_AddNewPointEvent);
					// ReSharper disable once DelegateSubtraction
					_PointTraveler.SimpleSelectionChanged -= new EventHandler(_PointTraveler_SimpleSelectionChanged);
					// Clearing the field makes a repeated Dispose skip the unhooking.
					_PointTraveler = null;
				}
			}
			catch (Exception ex)
			{
				System.Diagnostics.Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") Unhooking _PointTraveler events: " + ex, typeof(PointMarkTraveler).Name);
			}

			// Always reached, because both unhook blocks swallow their exceptions.
			base.Dispose(disposing);
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this._TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this._PointTraveler = new VELVATEC.Roadsoft.Core.PointTraveler();
			this._TableLayoutPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// _TableLayoutPanel
			// 
			this._TableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._TableLayoutPanel.ColumnCount = 1;
			this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this._TableLayoutPanel.Controls.Add(this._PointTraveler, 0, 0);
			this._TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this._TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
			this._TableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
			this._TableLayoutPanel.Name = "_TableLayoutPanel";
			this._TableLayoutPanel.RowCount = 1;
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 568F));
			this._TableLayoutPanel.Size = new System.Drawing.Size(284, 392);
			this._TableLayoutPanel.TabIndex = 0;
			// 
			// _PointTraveler
			// 
			this._PointTraveler.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._PointTraveler.CurrentPR = null;
			this._PointTraveler.Dock = System.Windows.Forms.DockStyle.Fill;
			this._PointTraveler.Location = new System.Drawing.Point(0, 0);
			this._PointTraveler.Margin = new System.Windows.Forms.Padding(0);
			this._PointTraveler.Name = "_PointTraveler";
			this._PointTraveler.RoadLayer = null;
			this._PointTraveler.SimpleSelection = true;
			this._PointTraveler.Size = new System.Drawing.Size(284, 392);
			this._PointTraveler.TabIndex = 2;
			// 
			// PointMarkTraveler
			// 
			this.AutoHidePortion = 0.45D;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(284, 392);
			this.CloseButton = false;
			this.CloseButtonVisible = false;
			this.Controls.Add(this._TableLayoutPanel);
			this.DockAreas = WeifenLuo.WinFormsUI.Docking.DockAreas.Float | WeifenLuo.WinFormsUI.Docking.DockAreas.DockLeft | WeifenLuo.WinFormsUI.Docking.DockAreas.DockRight;
			this.HideOnClose = true;
			this.Name = "PointMarkTraveler";
			this.TabText = "Traveler";
			this.Text = "Traveler";
			this.Icon = Properties.Resources.point_icon;
			this._TableLayoutPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion
	}
}
