#region File opening header
#region Using directives

using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

using DALRINOR.Common.DB.PCL;
using DALRINOR.Roadsoft.Shared.PCL;

using LorlaRel.RENNORIX;

using VELVATEC;
using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Sign.PCL.OM;
using VELVATEC.Roadsoft.Shared.OM;

using MapLayer = VELVATEC.Tatuk.MapLayer;
#endregion
#endregion
namespace VELVATEC.Roadsoft.Sign
{
	#region SignTraveler

	/// <summary>
	/// Docked traveler panel for the sign supports on one PR. It bridges the PointTraveler control,
	/// the sign map layer and the SignDataManager, so a selection made in one is mirrored in the
	/// others.
	/// </summary>
	internal class SignTraveler : RSLDCBaseDockableForm
	{
		#region Private Variables

		private SignDataManager _SignDataManager;
		private DataTable _SupportsOnPR;
		private RSMapLayer _RSSignLayer;
		private SignModuleSettings _Settings;
		#endregion
		#region Properties

		// Accessor for _SignDataManager
		private SignDataManager DataManager
		{
			get => _SignDataManager;
			set
			{
				// Re-assigning the same manager is skipped, so its handlers are never attached
				// twice.
				if (_SignDataManager != value)
				{
					if (_SignDataManager != null)
					{
						// Handlers are detached from the old manager before the swap, so it no
						// longer calls into this panel once replaced or disposed.
						_SignDataManager.SupportSelectionChanged -= _SignDataManager_SupportSelectionChanged;
						_SignDataManager.SupportDeleted -= _SignDataManager_SupportDeleted;
					}

					_SignDataManager = value;

					if (_SignDataManager != null)
					{
						_SignDataManager.SupportSelectionChanged += _SignDataManager_SupportSelectionChanged;
						_SignDataManager.SupportDeleted += _SignDataManager_SupportDeleted;
					}
				}
			}
		}

		#endregion

		#region Constructors

		// Constructor
		public SignTraveler(SignDataManager signDataManager, RSMapLayer signLayer, SignModuleSettings settings)
		{
			InitializeComponent();
			DataManager = signDataManager;
			_RSSignLayer = signLayer;
			_Settings = settings;

			_PointTraveler.PointDeselected += this._PointTraveler_DeselectPointEvent;
			_PointTraveler.PointSelected += _PointTraveler_SelectPointEvent;
			_PointTraveler.CurrentPointChanged += this._PointTraveler_ChangeCurrentPointEvent;
			_PointTraveler.AddNewPoint += _PointTraveler_AddNewPointEvent;
			_PointTraveler.SimpleSelectionChanged += _PointTraveler_SimpleSelectionChanged;
			_PointTraveler.SimpleSelection = settings.SimpleSelection;
		}

		#endregion

		#region Event Handlers

		// Add New Point Event
		public event EventHandler AddNewPointEvent;

		private void OnAddNewPoint()
		{
			AddNewPointEvent?.Invoke(this, EventArgs.Empty);
		}

		// Simple Selection Event
		public event EventHandler SimpleSelectionChanged;

		private void OnSimpleSelectionChanged()
		{
			SimpleSelectionChanged?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// Has the Add New Point event fire. Right click on the traveler point.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _PointTraveler_AddNewPointEvent(object sender, EventArgs e)
		{
			// Only FullAccess may add a support. Any lower permission shows a warning and
			// AddNewPointEvent is not raised.
			if (CoreUtils.GlobalUserInfo[RoadsoftModuleType.Sign] != ModulePermissions.FullAccess)
			{
				MessageBox.Show("You do not have write permissions for the Sign Layer", "Permission Denied.",
								MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			OnAddNewPoint();
		}

		/// <summary>
		/// Changes the values in the form to reflect the record associated with the current point.
		/// </summary>
		/// <param name="e"></param>
		private void _PointTraveler_ChangeCurrentPointEvent(PointEventArgs e)
		{
			// The Support is built from the point's ID. Setting CurrentSupport then raises
			// SupportSelectionChanged, which redraws the pointer.
			var support = new Support(e.ID);
			_SignDataManager.CurrentSupport = support;
		}

		/// <summary>
		/// Selects the shape on the map.
		/// </summary>
		/// <param name="e"></param>
		private void _PointTraveler_SelectPointEvent(PointEventArgs e)
		{
			var support = new Support(e.ID);
			// The map shape is looked up by the support's UID, not by the point ID carried in the
			// event.
			_RSSignLayer.SelectShape(support.UID);
			_RSSignLayer.Update();
		}

        /// <summary>
        /// Occurs when the simple selection checkbox is changed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _PointTraveler_SimpleSelectionChanged(object sender, EventArgs e)
		{
			OnSimpleSelectionChanged();
		}

		/// <summary>
		///  Deselects the map point etc.
		/// </summary>
		/// <param name="e"></param>
		private void _PointTraveler_DeselectPointEvent(PointEventArgs e)
		{
			var support = new Support(e.ID);
			_RSSignLayer.DeselectShape(support.UID);
			_RSSignLayer.Update();
		}

		/// <summary>
		/// Deletes the corresponding point if there are no longer support records associated with it.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _SignDataManager_SupportDeleted(object sender, EventArgs e)
		{
			var supportDataManager = sender as SignDataManager;

			if (supportDataManager == null)
			{
				return;
			}

			// Rows are only marked Deleted here, not removed, so the loop does not change the
			// collection it is walking. Rows.Count still includes marked rows until AcceptChanges
			// is called.
			foreach (DataRow row in _SupportsOnPR.Rows)
			{
				if (row.RowState != DataRowState.Deleted && (int)row["ID"] == supportDataManager.CurrentSupport.ID)
				{
					row.Delete();
				}
			}

			// The support's traveler point is removed once no current rows remain for it.
			if (_SupportsOnPR.Select("ID = " + supportDataManager.CurrentSupport.ID).Length == 0)
			{
				// Points are matched by an "ID = n" filter over the whole layer extent. The first
				// match wins.
				var shape = _PointTraveler.PointLayer.FindFirst(_PointTraveler.PointLayer.Extent, "ID = " + supportDataManager.CurrentSupport.ID.ToString());
				_PointTraveler.PointLayer.Delete(shape.Uid);
			}
		}

		/// <summary>
		/// Handles the event when the current selection changes in the Support Data Manager,
		/// calling the PointTraveler's DrawPointer.
		/// </summary>
		/// <param name="sender">The source that raised the event.</param>
		/// <param name="e">Event argument.</param>
		private void _SignDataManager_SupportSelectionChanged(object sender, System.EventArgs e)
		{
			// A null CurrentSupport clears the pointer. A support with no point on the layer
			// leaves the pointer unchanged.
			if (_SignDataManager.CurrentSupport != null)
			{
				var shape = _PointTraveler.PointLayer.FindFirst(_PointTraveler.PointLayer.Extent, "ID = " + _SignDataManager.CurrentSupport.ID.ToString());

				if (shape != null)
				{
					_PointTraveler.DrawPointer(shape, _SignDataManager.CurrentSupport.ID);
				}
			}
			else
			{
				_PointTraveler.ClearPointer();
			}

			// Runs on both paths so that the pointer change is painted.
			_PointTraveler.Map.Update();
		}

		#endregion
		#region Public Methods
		/// <summary>
		/// Populates the map with the point layer.
		/// </summary>
		/// <param name="pr">Selected PRDetails row.</param>
		public void PopulateMap(PRDetails pr)
		{
			// The traveler is populated before the support table is queried, so DrawSigns draws
			// onto the layer for this PR.
			_PointTraveler.PopulateMap(pr, _RSSignLayer);

			// Each row carries the map UID and the support ID, along with side, archive flag and
			// MP, which DrawSigns needs. The PR number is passed as a parameter.
			var query = "SELECT fea.UID, s.ID, s.RSside, s.ArchiveInd, s.MP FROM RSUser.TTK_Sign_FEA fea INNER JOIN dbo.SIGN_Support s ON fea.ID=s.ID WHERE s.PRNO = @PRNo";
			//Get the points associated with this PR.
			_SupportsOnPR = DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, query, "@PRNo", pr.PRNo);

			DrawSigns();
		}
		/// <summary>
		/// Deselects a single shape on the map layer.
		/// </summary>
		/// <param name="id">Support ID.</param>
		public void DeselectShape(int id)
		{
			// Only the scratch layer's selection is cleared. The sign map layer keeps its own
			// selection.
			var shape = _PointTraveler.PointLayer.FindFirst(_PointTraveler.PointLayer.Extent, "ID = " + id.ToString());
			if (shape != null)
			{
				_PointTraveler.PointLayerScratch.DeselectShape(shape);
			}
		}
		/// <summary>
		/// Draw's all shapes based on the parameter values passed down.
		/// </summary>
		private void DrawSigns()
		{
			// One point is drawn per support. Map.Update runs once after the loop rather than once
			// for each point.
			foreach(DataRow row in _SupportsOnPR.Rows)
			{
				var uid = (int)row["UID"];
				var id = row["ID"].ToString();
				var side = (short)row["RSside"];
				// RSside is scaled by 1500. For example, side 1 gives 1500 and side 2 gives 3000,
				// which DrawPoint reads as left and right.
				side = (short)(side * 1500); //DrawPoint needs two values here, 1500 for Left and 3000 for Right, use 2000 for Middle.
				
				var archived = (bool)row["ArchiveInd"];
				var mp = (decimal)row["MP"];

				if(archived)
				{
					// Archived supports are drawn with the middle value 2000 regardless of side,
					// so they get their own colour.
					side = (short)(2000); //Draw seperate color for archived signs (default is green.
				}

				_PointTraveler.DrawPoint(uid, id, mp, side);
			}
			_PointTraveler.Map.Update();
		}
		#endregion

		protected override void Dispose(bool disposing)
		{
			// The PointTraveler handlers are detached on every Dispose call, including
			// finalizer-path calls where disposing is false.
			if (_PointTraveler != null)
			{
				_PointTraveler.PointDeselected -= _PointTraveler_DeselectPointEvent;
				_PointTraveler.PointSelected -= _PointTraveler_SelectPointEvent;
				_PointTraveler.CurrentPointChanged -= _PointTraveler_ChangeCurrentPointEvent;
				_PointTraveler.AddNewPoint -= _PointTraveler_AddNewPointEvent;
				_PointTraveler.SimpleSelectionChanged -= _PointTraveler_SimpleSelectionChanged;
			}

			if (disposing)
			{
				if (components != null)
					components.Dispose();

				// Setting the property to null runs the setter, which unsubscribes from the
				// manager. Any exception is traced and swallowed so that base.Dispose still runs.
				try { if (_SignDataManager != null) { DataManager = null; } }
				catch (Exception unhandledEx)
				{
					System.Diagnostics.Trace.WriteLine($"Swallowed exception ({unhandledEx.GetType().Name}) setting DataManager=null: {unhandledEx}", typeof(SignTraveler).Name);
				}
			}

			base.Dispose(disposing);
		}
		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SignTraveler));
			_TableLayoutPanel = new TableLayoutPanel();
			_PointTraveler = new PointTraveler();
			_TableLayoutPanel.SuspendLayout();
			SuspendLayout();
			// 
			// _TableLayoutPanel
			// 
			_TableLayoutPanel.ColumnCount = 1;
			_TableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			_TableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
			_TableLayoutPanel.Controls.Add(_PointTraveler, 0, 0);
			_TableLayoutPanel.Dock = DockStyle.Fill;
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
			// SignTraveler
			// 
			AutoHidePortion = 0.45D;
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new System.Drawing.Size(284, 568);
			CloseButton = false;
			CloseButtonVisible = false;
			Controls.Add(_TableLayoutPanel);
			DockAreas = WeifenLuo.WinFormsUI.Docking.DockAreas.Float | WeifenLuo.WinFormsUI.Docking.DockAreas.DockLeft | WeifenLuo.WinFormsUI.Docking.DockAreas.DockRight;
			HideOnClose = true;
			Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
			Name = "SignTraveler";
			TabText = "Traveler";
			Text = "Traveler";
			_TableLayoutPanel.ResumeLayout(false);
			ResumeLayout(false);
		}

		private System.ComponentModel.IContainer components;
		private TableLayoutPanel _TableLayoutPanel;
		private PointTraveler _PointTraveler;
		#endregion
	}

	#endregion
}
