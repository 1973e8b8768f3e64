/*
 * Hosts a point traveler control for moving along a route, drawing that route's culverts as points
 * and keeping map selection and the current culvert record in step. PopulateMap loads the culverts
 * for a route, draws their points and then places the pointer on the current culvert. The
 * DataManager setter subscribes to events on both the data manager and the traveler control, so
 * traveler events reach this form only while a data manager is attached. Selecting or deselecting
 * a traveler point selects or deselects the culvert shape on the map layer, and moving the current
 * point changes the manager's current culvert. A selection change in the manager moves the
 * pointer, while add-point and simple-selection events are raised again to this form's own
 * listeners.
 */
#region Imports

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

using LorlaRel.RENNORIX;

using DALRINOR.Roadsoft.Shared.PCL;

using VELVATEC.Roadsoft.Culvert.OM.PCL;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;

using VELVATEC.Roadsoft.Shared.OM;
using OMPR = DALRINOR.Roadsoft.Shared.PCL.PR; // the route class PRDetails derives from (no part holds it as VELVATEC.Roadsoft.Shared.OM.PR)
using CulvertOM = VELVATEC.Roadsoft.Culvert.OM.PCL.Culvert;

#endregion


namespace VELVATEC.Roadsoft.Culvert
{
	internal class CulvertTraveler : RSLDCBaseDockableForm
	{
		#region Fields 

		private CulvertDataManager _CulvertDataManager;
		/// <summary>
		/// Culverts on the route last given to PopulateMap; this stays null until then, and the
		/// delete handler does nothing while it is null.
		/// </summary>
		private List<CulvertLocation> _CulvertsOnPR;
		private RSMapLayer _RSCulvertLayer;
		private CulvertModuleSettings _Settings;
		
		private IContainer components;
		private TableLayoutPanel _TableLayoutPanel;
		private PointTraveler _PointTraveler;
		
		#endregion

		#region Constructors and setup 

		public CulvertTraveler(CulvertDataManager culvertDataManager, RSMapLayer CulvertLayer, CulvertModuleSettings settings)
		{
			// Must run before DataManager is set, because the setter subscribes to events on
			// _PointTraveler, which is created here.
			InitializeComponent();

			DataManager = culvertDataManager;

			_RSCulvertLayer = CulvertLayer;
			_Settings = settings;

			// Overrides the designer default of true with the module's saved setting.
			_PointTraveler.SimpleSelection = settings.SimpleSelection;
		}

		private CulvertDataManager DataManager
		{
			get { return _CulvertDataManager; }
			set
			{
				// Assigning the instance already held does nothing, so handlers are never
				// subscribed twice; the old instance is unhooked before the new one is hooked, and
				// assigning null detaches everything, as Dispose does.
				if (_CulvertDataManager != value)
				{
					if (_CulvertDataManager != null)
					{
						_CulvertDataManager.CulvertSelectionChanged -= _CulvertDataManager_CulvertSelectionChanged;
						_CulvertDataManager.CulvertDeleted -= _CulvertDataManager_CulvertDeleted;

						_PointTraveler.PointDeselected -= _PointTraveler_DeselectPointEvent;
						_PointTraveler.PointSelected -= _PointTraveler_SelectPointEvent;
						_PointTraveler.CurrentPointChanged -= _PointTraveler_ChangeCurrentPointEvent;
						_PointTraveler.AddNewPoint -= _PointTraveler_AddNewPointEvent;
						_PointTraveler.SimpleSelectionChanged -= _PointTraveler_SimpleSelectionChanged;
						
					}

					_CulvertDataManager = value;

					if (_CulvertDataManager != null)
					{
						_CulvertDataManager.CulvertSelectionChanged += _CulvertDataManager_CulvertSelectionChanged;
						_CulvertDataManager.CulvertDeleted += _CulvertDataManager_CulvertDeleted;

						_PointTraveler.PointDeselected += _PointTraveler_DeselectPointEvent;
						_PointTraveler.PointSelected += _PointTraveler_SelectPointEvent;
						_PointTraveler.CurrentPointChanged += _PointTraveler_ChangeCurrentPointEvent;
						_PointTraveler.AddNewPoint += _PointTraveler_AddNewPointEvent;
						_PointTraveler.SimpleSelectionChanged += _PointTraveler_SimpleSelectionChanged;

					}
				}
			}
		}

		#endregion

		#region Events 

		public event EventHandler AddNewPointEvent;

		private void OnAddNewPoint()
		{
			// Copies the delegate to a local so that a handler removed between the null check and
			// the call cannot leave it null.
			EventHandler handler = AddNewPointEvent;
			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}
			
		public event EventHandler SimpleSelectionChanged;

		private void OnSimpleSelectionChanged()
		{
			EventHandler handler = SimpleSelectionChanged;
			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}

        #endregion

        #region Events Methods 

        private void _CulvertDataManager_CulvertDeleted(object sender, EventArgs e)
        {
			if (_CulvertDataManager.CurrentCulvertData == null || _CulvertsOnPR == null)
                return;

			// Dropping the record from the cached list keeps it from being drawn again by
			// DrawCulverts; its map point is removed separately below.
			_CulvertsOnPR.Remove((CulvertLocation) _CulvertDataManager.CurrentCulvertData);
			// Finds the map shape by the current record's ID, which assumes the
			// record is still current when the delete event is raised.
			DRAROVEL_Shape p = _PointTraveler.PointLayer.FindFirst(_PointTraveler.PointLayer.Extent,"ID = " + ((CulvertLocation) _CulvertDataManager.CurrentCulvertData).ID);
			if (p != null)
			{
				_PointTraveler.PointLayer.Delete(p.Uid);
			}
		}
			
		private void _PointTraveler_AddNewPointEvent(object sender, EventArgs e)
		{
			// Any permission other than Write blocks the add with a warning, and AddNewPointEvent
			// is not raised.
			if (CoreUtils.GlobalUserInfo[RoadsoftModuleType.Culvert] != ModulePermissions.Write)
			{
				MessageBox.Show("You do not have write permissions for the Culvert Layer", "Permission Denied.",
								MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			OnAddNewPoint();
			Refresh();
		}

		private void _PointTraveler_ChangeCurrentPointEvent(PointEventArgs e)
		{
			// The point ID alone is enough to build the culvert object that becomes the manager's
			// current record.
			CulvertOM p = new CulvertOM(e.ID);

			_CulvertDataManager.CurrentCulvertData = p;
		}

		private void _PointTraveler_SelectPointEvent(PointEventArgs e)
		{
			CulvertLocation p = new CulvertLocation(e.ID);

			// A CulvertLocation built from the point ID supplies the map shape UID, and Update
			// redraws the layer so the selection shows.
			_RSCulvertLayer.SelectShape(p.UID);
			_RSCulvertLayer.Update();

		}

		private void _PointTraveler_SimpleSelectionChanged(object sender, EventArgs e)
		{
			OnSimpleSelectionChanged();
		}


		private void _PointTraveler_DeselectPointEvent(PointEventArgs e)
		{
			CulvertLocation p = new CulvertLocation(e.ID);

			_RSCulvertLayer.DeselectShape(p.UID);
			_RSCulvertLayer.Update();
		}



		private void _CulvertDataManager_CulvertSelectionChanged(object sender, EventArgs e)
		{
			DrawCulvertSelectionPointer();
		}



		#endregion

		#region Populating the map 

		public void PopulateMap(PRDetails pr)
        {
			// The traveler is populated first, then the culverts are loaded by route number,
			// drawn, and finally the pointer is placed, because its lookup searches points that
			// DrawCulverts has just drawn.
			_PointTraveler.PopulateMap(pr, _RSCulvertLayer);

			_CulvertsOnPR = CulvertLocation.GetCulverts(((OMPR) pr).PRNo);

			DrawCulverts();
			DrawCulvertSelectionPointer();

		}



		public void DeselectShape(int id)
		{
			// Searches the whole layer extent with a filter built from the ID, for example "ID =
			// 42" for id 42; when nothing matches, nothing changes and nothing is redrawn.
			DRAROVEL_Shape s = _PointTraveler.PointLayer.FindFirst(_PointTraveler.PointLayer.Extent,"ID = " + id);
			if (s != null)
			{
				_PointTraveler.PointLayerScratch.DeselectShape(s);
				_PointTraveler.Refresh();
				_PointTraveler.Map.Update();

			}
		}


		/// <summary>
		/// Draw the Culvert on the PR being traveled by the Traveler.
		/// </summary>
		private void DrawCulverts()
		{
			foreach (CulvertLocation p in _CulvertsOnPR)
			{
				// Each point is keyed by its map UID, labelled with its ID as text and placed at
				// its milepoint; the last argument is passed as 0.
				_PointTraveler.DrawPoint(p.UID, p.ID.ToString(),p.Milepoint,0);
			}

			_PointTraveler.Map.Update();
		}

		/// <summary>
		/// Position the point traveler pointer on the culvert currently being edited
		/// </summary>
		private void DrawCulvertSelectionPointer()
		{
			// With no current culvert the pointer is cleared; when the current culvert has no
			// point on this route, the pointer is left where it was. The map is updated in both
			// cases.
			if (_CulvertDataManager.CurrentCulvertData != null)
			{
				// Only way to make it work by checking ID
				DRAROVEL_Shape p = _PointTraveler.PointLayer.FindFirst(_PointTraveler.PointLayer.Extent, "ID = " + ((CulvertLocation) _CulvertDataManager.CurrentCulvertData).ID);
				if (p != null)
				{
					_PointTraveler.DrawPointer(p, ((CulvertLocation) _CulvertDataManager.CurrentCulvertData).ID);
				}
				
			}
			else
			{
				_PointTraveler.ClearPointer();
			}

			_PointTraveler.Map.Update();
		}

		#endregion

		#region Cleanup 
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}

				// Setting DataManager to null unhooks every handler, so the manager stops holding
				// references to this form. Any exception is written to debug output and swallowed,
				// so base.Dispose still runs.
				try
				{
					if (_CulvertDataManager != null)
					{
						DataManager = null;
					}
				}
				catch (Exception e)
				{
					Debug.WriteLine("Swallowed exception (" + e.GetType().Name + ") Unhooking _CulvertDataManager events: " + e.ToString(), typeof(CulvertTraveler).Name);
				}
			}

			base.Dispose(disposing);
		}
		#endregion

		#region Component Designer generated code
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
			// CulvertTraveler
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
			this.Name = "CulvertTraveler";
			this.TabText = "Traveler";
			this.Text = "Culvert Traveler";
			this._TableLayoutPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
    }
}
