/*
 * Lists the maintenance records of the currently selected point mark in a docked property grid,
 * and lets the user add, edit and delete them and edit the work-type lookup. Both the form's Load
 * event and the data manager's selection-change event call PopulateData, which rebuilds the grid
 * from the database. Each record's category and properties are keyed by the record's ID, which the
 * grid's button and hyperlink handlers read back to load that record. After each dialog closes or
 * a delete runs, the grid is rebuilt. The read-only flag disables editing and lowers the
 * lookup-edit permissions, and the nested editor supplies the Work Type choices.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;

using VELVATEC.Roadsoft.PointPMark.OM;
using VELVATEC.Roadsoft.Shared;
using DALRINOR.Roadsoft.Shared.PCL;

using VELVATEC.Roadsoft.Shared.Forms;

using DALRINOR.Common.Utils;
using DALRINOR.Common.DB;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions;
using DALRINOR.SmartPropertyGrid;

using VisualHint.SmartPropertyGrid;

namespace VELVATEC.Roadsoft.PointPMark
{
	public partial class MaintenanceForm : RSLDCBaseDockableForm
	{
		/// <summary>
		/// Source of the current point mark and of the selection-change event, which is subscribed
		/// in the constructor and unsubscribed in Dispose.
		/// </summary>
		PointMarkDataManagerBase _PointMarkDataManagerBase;
		/// <summary>
		/// Fixed at construction: it keeps the add button off, disables the grid on load and opens
		/// the lookup editor read-only.
		/// </summary>
		bool _ReadOnly;
		/// <summary>
		/// Holds the records most recently loaded by PopulateData; it is replaced on every rebuild.
		/// </summary>
		IEnumerable<Maintenance> _MaintenanceItems;
		/// <summary>
		/// Copied to the Crew of a new Maintenance in the add handler.
		/// </summary>
		string _Crew;

		/// <summary>
		/// These strings are the grid's help comments for each property row of a record.
		/// </summary>
		const string MNT_PEOPLE_HELP = "Person or people doing the maintenance";
		const string MNT_TYPE_HELP = "Type of maintenance needed";
		const string MNT_MEMO_HELP = "Any additional detail pertaining to the maintenance";
		const string MNT_DEL_HELP = "Delete this maintenance item from the database. This action cannot be undone.";

		public MaintenanceForm(PointMarkDataManagerBase pointMarkDataManagerBase, string crew, bool readOnly)
		{
			InitializeComponent();

			_AddMaintenanceButton.Image = Shared.Properties.Resources.add;
			_SmartPropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithComments);

			_PointMarkDataManagerBase = pointMarkDataManagerBase;
			_Crew = crew;
			_ReadOnly = readOnly;

			// Unsubscribing in Dispose matters because the data manager can outlive this form; an
			// attached handler would keep the form reachable.
			_PointMarkDataManagerBase.PointMarkSelectionChanged += new EventHandler(_PointMarkDataManager_PointMarkSelectionChanged);
			_SmartPropertyGrid.InPlaceCtrlVisible += new VisualHint.SmartPropertyGrid.PropertyGrid.InPlaceCtrlVisibleEventHandler(_SmartPropertyGrid_InPlaceCtrlVisible);
			_SmartPropertyGrid.PropertyButtonClicked += new VisualHint.SmartPropertyGrid.PropertyGrid.PropertyButtonClickedEventHandler(_SmartPropertyGrid_PropertyButtonClicked);
		}

		void _EditLookupsButton_Click(object sender, EventArgs e)
		{
			_EditLookupsContextMenuStrip.Show(Cursor.Position);
		}

		void _AddMaintenanceButton_Click(object sender, EventArgs e)
		{
			try
			{
				if (_PointMarkDataManagerBase.CurrentPointMark == null)
				{
					return;
				}

				// The cast assumes the current point mark is a PointMarkLocation; any other type
				// throws InvalidCastException, which the catch reports.
				var maint = new Maintenance(((PointMarkLocation)_PointMarkDataManagerBase.CurrentPointMark).ID);
				maint.Crew = _Crew;

				// The dialog is modal, so the grid is rebuilt only after the user closes it,
				// whatever the result.
				using (var form = new ActivityForm(ActivityFormLoad.MaintenanceAdd, _PointMarkDataManagerBase.CurrentPointMark))
				{
					form.ShowDialog();
				}

				PopulateData();
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

		void MaintenanceForm_Load(object sender, EventArgs e)
		{
			try
			{
				PopulateData();

				// This runs after PopulateData, which may have enabled the add button, so
				// read-only mode overrides it.
				if (_ReadOnly)
				{
					_SmartPropertyGrid.Enabled = false;
					_AddMaintenanceButton.Enabled = false;
				}

				// Only the StandAlone product hides the lookup button; all other products show it.
				if (_PointMarkDataManagerBase.SoftwareProduct == PointMarkDataManagerBase.SoftwareProductEnum.StandAlone)
				{
					_EditLookupsButton.Visible = false;
				}
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

		void _PointMarkDataManager_PointMarkSelectionChanged(object sender, EventArgs e)
		{
			try
			{
				_SmartPropertyGrid.Clear();
				_SmartPropertyGrid.AppendRootCategory(0, "No Maintenance Found");

				// With no selection the add button stays disabled; otherwise PopulateData rebuilds
				// the grid for the new point mark.
				if (_PointMarkDataManagerBase.CurrentPointMark == null)
				{
					_AddMaintenanceButton.Enabled = false;
					return;
				}

				if (!_ReadOnly)
				{
					_AddMaintenanceButton.Enabled = true;
				}

				PopulateData();
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

		private void _SmartPropertyGrid_HyperLinkPropertyClicked(object sender, PropertyHyperLinkClickedEventArgs e)
		{
			try
			{
				DialogResult result = MessageBox.Show("Delete Maintenance?", "Delete",
				   MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
				if (result != DialogResult.Yes)
					return;

				// PopulateData gives every property of a record the record's ID, so the clicked
				// hyperlink's Id identifies the record to delete.
				int id = e.PropertyEnum.Property.Id;

				// The record is looked up by its own ID together with the current point mark's
				// location ID.
				var maint = Maintenance.GetMaintenance(id, ((PointMarkLocation)_PointMarkDataManagerBase.CurrentPointMark).ID);
				maint.Delete();

				PopulateData();
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

		void _SmartPropertyGrid_InPlaceCtrlVisible(object sender, InPlaceCtrlVisibleEventArgs e)
		{
			try
			{
				// Every in-place button in the grid gets the caption "Edit", because all editable
				// rows use the button feel.
				if (e.InPlaceCtrl is PropInPlaceButton) //set "Edit" text on buttons
				{
					(e.InPlaceCtrl as PropInPlaceButton).ButtonText = "Edit";
				}
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

		void _SmartPropertyGrid_PropertyButtonClicked(object sender, PropertyButtonClickedEventArgs e)
		{
			try
			{
				// The Id is the record ID given to each row in PopulateData, and it is passed to
				// the dialog so the dialog edits that record.
				int id = e.PropertyEnum.Property.Id;
				var maint = Maintenance.GetMaintenance(id, ((PointMarkLocation)_PointMarkDataManagerBase.CurrentPointMark).ID);

				using (var form = new ActivityForm(ActivityFormLoad.MaintenanceEdit, _PointMarkDataManagerBase.CurrentPointMark, id))
				{
					form.ShowDialog();
				}

				PopulateData();
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

		void _SmartPropertyGrid_MouseEnter(object sender, EventArgs e)
		{
			try
			{
				// Re-fits the label column on each mouse entry, because the column width depends
				// on the row labels that are currently shown.
				_SmartPropertyGrid.AdjustLabelColumn();
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

		void _EditWorkTypesToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				//supplied security is based on whether it's read only (editable) or not.
				ModulePermissions permissions = ModulePermissions.ReadWrite;
				// The lookup editor receives ReadOnly when the form is read-only; otherwise it
				// receives ReadWrite.
				if (_ReadOnly)
					permissions = ModulePermissions.ReadOnly;

				EnhancedLookupTableEditForm.ShowDialogSingleModule(Lookups.Instance().ModuleType, Lookups.WorkTypeLookup, permissions);

				// Reloads the work-type values so the Work Type editor lists the changes made in
				// the dialog.
				Lookups.WorkTypeLookup.Refresh();
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

		/// <summary>
		/// Rebuilds the grid from scratch. It disables the add button first and re-enables it only
		/// when a point mark is selected and the form is not read-only.
		/// </summary>
		private void PopulateData()
		{
			_AddMaintenanceButton.Enabled = false;
			_SmartPropertyGrid.Clear();

			if (_PointMarkDataManagerBase.CurrentPointMark == null)
			{
				_SmartPropertyGrid.AppendRootCategory(0, "No Point Mark Selected");
				return;
			}
			else
			{
				if (!_ReadOnly)
				{
					_AddMaintenanceButton.Enabled = true;
				}
			}
			int pointmarkLocationID = ((PointMarkLocation)_PointMarkDataManagerBase.CurrentPointMark).ID;
			_MaintenanceItems = Maintenance.GetMaintenanceList(pointmarkLocationID);

			// An empty list gets a single placeholder category, and no label adjustment is made.
			if (_MaintenanceItems.Count() <= 0)
			{
				_SmartPropertyGrid.AppendRootCategory(0, "No maintanence items entered");
				return;
			}

			foreach (var item in _MaintenanceItems)
			{
				// Each record becomes a root category titled with its work date. The category and
				// each of its rows share the record's ID as their Id.
				var maintEnum = _SmartPropertyGrid.AppendRootCategory(item.ID, item.WorkDate.ToShortDateString());
				// The property name "Crew" binds the row to the Maintenance object's property of
				// that name, and the button feel makes the row's in-place control a button.
				var maintItem = _SmartPropertyGrid.AppendProperty(maintEnum, item.ID, "Crew", item, "Crew", MNT_PEOPLE_HELP);
				maintItem.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");

				// The EditorAttribute makes the grid edit this row with the nested work-type list
				// editor.
				var activityItem = _SmartPropertyGrid.AppendProperty(maintEnum, item.ID, "Work Type", item, "WorkType", MNT_TYPE_HELP, new Attribute[] { new EditorAttribute(typeof(WorkTypeLookupListBoxEditor), typeof(UITypeEditor)) });
				activityItem.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");

				var memoItem =  _SmartPropertyGrid.AppendProperty(maintEnum, item.ID, "Memo", item, "Memo", MNT_MEMO_HELP);
				memoItem.Property.Look = new PropertyMultilineEditLook();
				// The multiline look and a height multiplier of 3 give the memo row three lines of
				// space.
				memoItem.Property.HeightMultiplier = 3;
				memoItem.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");

				// The delete link raises HyperLinkPropertyClicked, which asks for confirmation
				// before deleting.
				_SmartPropertyGrid.AppendHyperLinkProperty(maintEnum, item.ID, "Delete Maintenance...", MNT_DEL_HELP);
			}

			_SmartPropertyGrid.AdjustLabelColumn();
			// Example: if AdjustLabelColumn leaves a ratio of 0.6, it is set to 0.4. If the ratio
			// is 0.5 or less, it is left as it is.
			if (_SmartPropertyGrid.LabelColumnWidthRatio > .5)
			{
				//try to set to a good ratio (.4), then accept different ratio if labels are very wide
				_SmartPropertyGrid.LabelColumnWidthRatio = .4;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}

			try
			{
				// A new delegate over the same method and instance compares equal to the one added
				// in the constructor, so this removes that subscription.
				_PointMarkDataManagerBase.PointMarkSelectionChanged -= new EventHandler(_PointMarkDataManager_PointMarkSelectionChanged);
			}
			catch (Exception e)
			{
				// Any failure while unhooking is traced instead of thrown, so base.Dispose still
				// runs.
				Trace.WriteLine("Swallowed exception (" + e.GetType().Name + ") Unhooking PointMarkSelectionChanged event handler: " + e.ToString(), "MaintenanceForm");
			}

			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.TableLayoutPanel _TableLayoutPanel;
		private System.Windows.Forms.Button _AddMaintenanceButton;
		private VisualHint.SmartPropertyGrid.PropertyGrid _SmartPropertyGrid;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>

		void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MaintenanceForm));
			this._TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this._AddMaintenanceButton = new System.Windows.Forms.Button();
			this._SmartPropertyGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
			this._EditLookupsButton = new System.Windows.Forms.Button();
			this._EditWorkTypesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._EditWorkReasonsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._EditWorkAuthorizationsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._ToolTip = new System.Windows.Forms.ToolTip(this.components);
			this._EditLookupsContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this._TableLayoutPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._SmartPropertyGrid)).BeginInit();
			this._EditLookupsContextMenuStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// _TableLayoutPanel
			// 
			this._TableLayoutPanel.ColumnCount = 3;
			this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._TableLayoutPanel.Controls.Add(this._AddMaintenanceButton, 0, 0);
			this._TableLayoutPanel.Controls.Add(this._SmartPropertyGrid, 0, 1);
			this._TableLayoutPanel.Controls.Add(this._EditLookupsButton, 2, 0);
			this._TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this._TableLayoutPanel.GrowStyle = System.Windows.Forms.TableLayoutPanelGrowStyle.FixedSize;
			this._TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
			this._TableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
			this._TableLayoutPanel.Name = "_TableLayoutPanel";
			this._TableLayoutPanel.RowCount = 2;
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._TableLayoutPanel.Size = new System.Drawing.Size(353, 422);
			this._TableLayoutPanel.TabIndex = 1;
			// 
			// _AddMaintenanceButton
			// 
			this._AddMaintenanceButton.AutoSize = true;
			this._AddMaintenanceButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._AddMaintenanceButton.Location = new System.Drawing.Point(0, 0);
			this._AddMaintenanceButton.Margin = new System.Windows.Forms.Padding(0);
			this._AddMaintenanceButton.Name = "_AddMaintenanceButton";
			this._AddMaintenanceButton.Padding = new System.Windows.Forms.Padding(1);
			this._AddMaintenanceButton.Size = new System.Drawing.Size(119, 25);
			this._AddMaintenanceButton.TabIndex = 0;
			this._AddMaintenanceButton.Text = "Add Maintenance";
			this._AddMaintenanceButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._AddMaintenanceButton.UseVisualStyleBackColor = true;
			this._AddMaintenanceButton.Click += new System.EventHandler(this._AddMaintenanceButton_Click);
			// 
			// _SmartPropertyGrid
			// 
			this._SmartPropertyGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this._TableLayoutPanel.SetColumnSpan(this._SmartPropertyGrid, 3);
			this._SmartPropertyGrid.CommentsHeight = 63;
			this._SmartPropertyGrid.DisabledForeColor = System.Drawing.Color.RoyalBlue;
			this._SmartPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this._SmartPropertyGrid.GridColor = System.Drawing.Color.LightSteelBlue;
			this._SmartPropertyGrid.Location = new System.Drawing.Point(3, 34);
			this._SmartPropertyGrid.Name = "_SmartPropertyGrid";
			this._SmartPropertyGrid.PropertyLabelBackColor = System.Drawing.Color.WhiteSmoke;
			this._SmartPropertyGrid.PropertyValueBackColor = System.Drawing.SystemColors.Window;
			this._SmartPropertyGrid.ReadOnlyForeColor = System.Drawing.SystemColors.GradientActiveCaption;
			this._SmartPropertyGrid.SelectedNotFocusedBackColor = System.Drawing.Color.LightSteelBlue;
			this._SmartPropertyGrid.Size = new System.Drawing.Size(347, 385);
			this._SmartPropertyGrid.TabIndex = 1;
			this._SmartPropertyGrid.Text = "propertyGrid1";
			this._SmartPropertyGrid.ToolTipMode = VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.Both;
			this._SmartPropertyGrid.HyperLinkPropertyClicked += new VisualHint.SmartPropertyGrid.PropertyGrid.HyperLinkPropertyClickedEventHandler(this._SmartPropertyGrid_HyperLinkPropertyClicked);
			this._SmartPropertyGrid.MouseEnter += new System.EventHandler(this._SmartPropertyGrid_MouseEnter);
			// 
			// _EditLookupsButton
			// 
			this._EditLookupsButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._EditLookupsButton.AutoSize = true;
			this._EditLookupsButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._EditLookupsButton.Location = new System.Drawing.Point(292, 4);
			this._EditLookupsButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this._EditLookupsButton.Name = "_EditLookupsButton";
			this._EditLookupsButton.Size = new System.Drawing.Size(58, 23);
			this._EditLookupsButton.TabIndex = 6;
			this._EditLookupsButton.Text = "Lookups";
			this._EditLookupsButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._ToolTip.SetToolTip(this._EditLookupsButton, "Add/Edit Lookup for Work Type, Reason, or Authorization.");
			this._EditLookupsButton.UseVisualStyleBackColor = true;
			this._EditLookupsButton.Click += new System.EventHandler(this._EditLookupsButton_Click);
			// 
			// _EditWorkTypesToolStripMenuItem
			// 
			this._EditWorkTypesToolStripMenuItem.Name = "_EditWorkTypesToolStripMenuItem";
			this._EditWorkTypesToolStripMenuItem.Size = new System.Drawing.Size(32, 19);
			// 
			// _EditWorkReasonsToolStripMenuItem
			// 
			this._EditWorkReasonsToolStripMenuItem.Name = "_EditWorkReasonsToolStripMenuItem";
			this._EditWorkReasonsToolStripMenuItem.Size = new System.Drawing.Size(32, 19);
			// 
			// _EditWorkAuthorizationsToolStripMenuItem
			// 
			this._EditWorkAuthorizationsToolStripMenuItem.Name = "_EditWorkAuthorizationsToolStripMenuItem";
			this._EditWorkAuthorizationsToolStripMenuItem.Size = new System.Drawing.Size(32, 19);
			// 
			// _EditLookupsContextMenuStrip
			// 
			this._EditLookupsContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1});
			this._EditLookupsContextMenuStrip.Name = "EditLookupsContextMenuStrip";
			this._EditLookupsContextMenuStrip.Size = new System.Drawing.Size(194, 48);
			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			this.toolStripMenuItem1.Size = new System.Drawing.Size(193, 22);
			this.toolStripMenuItem1.Text = "Add/Edit Work Types...";
			this.toolStripMenuItem1.Click += new System.EventHandler(this._EditWorkTypesToolStripMenuItem_Click);
			// 
			// MaintenanceForm
			// 
			this.AutoHidePortion = 0.4D;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(353, 422);
			this.CloseButton = false;
			this.CloseButtonVisible = false;
			this.ControlBox = false;
			this.Controls.Add(this._TableLayoutPanel);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MaintenanceForm";
			this.TabText = "Maintenance";
			this.Text = "MaintenanceForm";
			this.Load += new System.EventHandler(this.MaintenanceForm_Load);
			this._TableLayoutPanel.ResumeLayout(false);
			this._TableLayoutPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._SmartPropertyGrid)).EndInit();
			this._EditLookupsContextMenuStrip.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		private Button _EditLookupsButton;
		private ContextMenuStrip _EditLookupsContextMenuStrip;
		private ToolStripMenuItem _EditWorkTypesToolStripMenuItem;
		private ToolStripMenuItem _EditWorkReasonsToolStripMenuItem;
		private ToolStripMenuItem _EditWorkAuthorizationsToolStripMenuItem;
		private ToolTip _ToolTip;
		private ToolStripMenuItem toolStripMenuItem1;

		/// <summary>
		/// Provides the work-type choices for the Work Type row. Each item shows its Description
		/// and maps to its ID, and Count and LookupValues read the shared WorkTypeLookup.
		/// </summary>
		public class WorkTypeLookupListBoxEditor : VELVATEC.Roadsoft.Shared.EnhancedLookup.EnhancedLookupListBoxEditor
		{
			#region implimentation of various abstract items
			override protected string DisplayMember
			{
				get { return "Description"; }
			}

			override protected string ValueMember
			{
				get { return "ID"; }
			}

			override protected int Count
			{
				get { return Lookups.WorkTypeLookup.Count; }
			}

			override protected IEnumerable<DALRINOR.Common.DB.PCL.EnhancedLookupValue> LookupValues
			{
				get { return Lookups.WorkTypeLookup; }
			}

			override protected object SelectedItem
			{
				set
				{
					// The value is cast with `as`, so a value of any other type is stored as null.
					_SelectedItem = value as WorkTypeLookupValue;
				}
				get
				{
					return _SelectedItem;
				}
			}

			override protected void Refresh()
			{
				// Reloads the shared lookup, so the form's own lookup editing also sees the fresh
				// values.
				Lookups.WorkTypeLookup.Refresh();
			}
			#endregion
		}

	}
}
