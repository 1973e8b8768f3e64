/*
 * Shows the signs in one retro blanket group and lets the user check rows, add or remove signs,
 * select them on the map, and create, edit or delete groups. Picking a group in the combo box sets
 * _RetroBlanketGroup and calls PopulateSignsInGroupDataTable. That method loads the group's rows
 * into _SignsInGroupDataTable, adds an IsSelected flag set to true on every row, and binds the
 * table to the grid. Binding raises DataSourceChanged, which hides the ID columns and leaves only
 * the checkbox editable. The check, uncheck, Apply Selection and Remove actions all read or write
 * IsSelected in that shared table, and each returns early while no table is loaded. Group add,
 * edit and delete go through RetroBlanketGroup and then rebuild the combo list with
 * PopulateBlanketList.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.WinForms.Controls;
using VELVATEC.Common.DB.DALUtils;
using VELVATEC.Common.DB.PropertyControls;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Forms;
using VELVATEC.Roadsoft.Sign.PCL.OM;
using VELVATEC.Roadsoft.Sign.Properties;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Tatuk;

namespace VELVATEC.Roadsoft.Sign
{
	public class BlanketGroupManagerForm : RSLDCBaseForm
	{
		/// <summary>
		/// The group chosen in the combo box. It is null until one is picked and is set back to
		/// null after a successful delete.
		/// </summary>
		private RetroBlanketGroup _RetroBlanketGroup;
		private ViewManager _ViewManager;
		/// <summary>
		/// Session ID taken from the global user info and handed to RetroGroupSelectForm when signs
		/// are added.
		/// </summary>
		private Guid _SessionID;
		/// <summary>
		/// Rebuilt on every group load and shared by the grid and the check, remove and apply
		/// handlers. It is null until the first load.
		/// </summary>
		private DataTable _SignsInGroupDataTable;
		private IContainer components;
		private Label label2;
		private ToolStrip _GroupToolStrip;
		private ToolStripButton _GroupAddToolStripButton;
		private ToolStripButton _GroupDeleteToolStripButton;
		private ToolStripButton _GroupEditToolStripButton;
		private Label label1;
		private ComboBox _BlanketGroupSelectionComboBox;
		private DataGridView _SignsInGroupDataGridView;
		private DataGridViewCheckBoxColumn selectedColumn;
		private ContextMenuStrip _CheckContextMenuStrip;
		private ToolStripMenuItem _CheckAllToolStripMenuItem;
		private ToolStripMenuItem _UnCheckAllToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripMenuItem _CheckHighlightedToolStripMenuItem;
		private ToolStripMenuItem _UnCheckHighlightedSupportsToolStripMenuItem;
		private Label _NumberOfSignsLabel;
		private FlowLayoutPanel flowLayoutPanel1;
		private Button _RemoveButton;
		private Button _AddButton;
		private Button _ApplySelectionButton;
		private ContextMenuStrip _AddSignsContextMenuStrip;
		private ToolStripMenuItem FromCriteriaToolStripMenuItem;
		private ToolStripMenuItem _FromSelectionToolStripMenuItem;
		private ToolTip _ToolTip;

		public BlanketGroupManagerForm(ViewManager viewManager)
		{
			InitializeComponent();
			_GroupAddToolStripButton.Image = Resources.chart_organisation_add;
			_GroupDeleteToolStripButton.Image = Resources.chart_organisation_delete;
			_GroupEditToolStripButton.Image = Resources.chart_organisation_edit;
			_RemoveButton.Image = global::VELVATEC.Roadsoft.Shared.Properties.Resources.delete;
			_AddButton.Image = global::VELVATEC.Roadsoft.Shared.Properties.Resources.add;
			_ApplySelectionButton.Image = global::VELVATEC.Roadsoft.Shared.Properties.Resources.accept; 
			DALRINOR.WinForms.Controls.Utilities.SetDataGridViewDefaults(_SignsInGroupDataGridView);

			_ViewManager = viewManager;
			// The cast assumes the global user info is an RSUserInfo.
			_SessionID = ((RSUserInfo)CoreUtils.GlobalUserInfo).SessionID;

			// Fills the list without selecting anything, so the grid stays empty until the user
			// picks a group.
			PopulateBlanketList();
		}

		private void _BlanketGroupSelectionComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			_RetroBlanketGroup = (RetroBlanketGroup)_BlanketGroupSelectionComboBox.SelectedItem;
			// Each new selection replaces the current group and reloads the grid from the
			// database.
			PopulateSignsInGroupDataTable();
		}

		private void _SignsInGroupDataGridView_DataSourceChanged(object sender, EventArgs e)
		{
			if (_SignsInGroupDataGridView.Columns.Count <= 0)
			{
				return;
			}
			try
			{
				foreach (DataGridViewColumn column in _SignsInGroupDataGridView.Columns)
				{
					// Columns are matched by header text, ignoring case, so renaming a result
					// column in the stored procedure would make it visible again.
					if (column.HeaderText.Equals("SupportID", StringComparison.OrdinalIgnoreCase)
						|| column.HeaderText.Equals("BlanketGroupID", StringComparison.OrdinalIgnoreCase)
						|| column.HeaderText.Equals("UID", StringComparison.OrdinalIgnoreCase)
						|| column.HeaderText.Equals("SignID", StringComparison.OrdinalIgnoreCase))
					{
						column.DefaultCellStyle.ForeColor = System.Drawing.Color.Red;
						column.Visible = false;
					}
					if (column.HeaderText.Equals("ControlGroupID", StringComparison.OrdinalIgnoreCase)
						|| column.HeaderText.Equals("ControlSign", StringComparison.OrdinalIgnoreCase)
						|| column.HeaderText.Equals("RetroID", StringComparison.OrdinalIgnoreCase))
					{
						column.Visible = false;
					}
					// Only the checkbox column stays editable; every bound data column is made
					// read-only.
					if (column.Name.Equals("selectedColumn", StringComparison.OrdinalIgnoreCase))
					{
						column.ReadOnly = false;
					}
					else
					{
						column.ReadOnly = true;
					}

				}
				_SignsInGroupDataGridView.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.DisplayedCells);
				_SignsInGroupDataGridView.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
				// The grid itself must not be read-only, or the per-column ReadOnly settings above
				// could not leave the checkbox editable.
				_SignsInGroupDataGridView.ReadOnly = false;
			}
			catch (Exception exc)
			{
				CommonUtils.DisplayException(exc, this);
			}
		}

		private void _CheckAllToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (_SignsInGroupDataTable == null)
			{
				return;
			}
			// Writes the table directly, so every loaded row is checked, not only the visible
			// ones, and the bound checkbox column shows the change.
			foreach (DataRow row in _SignsInGroupDataTable.Rows)
			{
				row["IsSelected"] = true;
			}
		}

		private void _CheckHighlightedToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (_SignsInGroupDataTable == null)
			{ return; }

			// Works on the highlighted grid rows, which are whole rows in full-row selection mode.
			// Setting the bound checkbox cell writes through to IsSelected.
			foreach (DataGridViewRow dgvRow in _SignsInGroupDataGridView.SelectedRows)
			{
				dgvRow.Cells["selectedColumn"].Value = true;
			}
		}

		private void _UnCheckAllToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (_SignsInGroupDataTable == null)
			{
				return;
			}
			foreach (DataRow row in _SignsInGroupDataTable.Rows)
			{
				row["IsSelected"] = false;
			}
		}

		private void _UnCheckHighlightedSignsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (_SignsInGroupDataTable == null)
			{ return; }

			foreach (DataGridViewRow dgvRow in _SignsInGroupDataGridView.SelectedRows)
			{
				dgvRow.Cells["selectedColumn"].Value = false;
			}
		}

		private void _SignsInGroupDataGridView_MouseClick(object sender, MouseEventArgs e)
		{
			if (e.Button != MouseButtons.Right)
			{
				return;
			}
			
			// A right-click anywhere on the grid opens the check menu at the cursor's screen
			// position.
			_CheckContextMenuStrip.Show(Cursor.Position);
		}

		private void _SignsInGroupDataGridView_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			if (_SignsInGroupDataTable != null && _SignsInGroupDataTable.Rows.Count > 0 && e.RowIndex >= 0)
			{
				// The row is taken from the grid row's bound item, so it matches the clicked row
				// whether or not the grid is sorted.
				Support support = new Support(int.Parse(((DataRowView)_SignsInGroupDataGridView.Rows[e.RowIndex].DataBoundItem).Row["SupportID"].ToString()));
				var ModuleInfo = new ModuleInfo(support.ID, support.PRNo);

				// The map is only changed, and the Sign module only requested, when the sign layer
				// is the active layer; otherwise the double-click does nothing.
				if (_ViewManager.CurrentView.ActiveLayer.RSLayerType == RoadsoftLayerType.Sign)
				{
					((MapLayer)_ViewManager.CurrentView.ActiveLayer).ClearSelections();
					((MapLayer)_ViewManager.CurrentView.ActiveLayer).SelectShape(support.UID);
					_ViewManager.RequestModule(this, RoadsoftModuleType.Sign, ModuleInfo);
				}
			}
		}

		/// <summary>
		/// Applying the checked-ness of your DataGridView to the map.
		/// </summary>
		private void _applySelectionToolStrip_Click(object sender, EventArgs e)
		{
			if (_SignsInGroupDataTable == null)
			{ return; }
			List<int> selectedItems = new List<int>();
			foreach (DataRow row in _SignsInGroupDataTable.Rows)
			{
				// The cast holds because PopulateSignsInGroupDataTable sets IsSelected on every
				// row.
				if ((bool)row["IsSelected"])
				{
					int uid = int.Parse(row["UID"].ToString());
					// Duplicate UIDs are dropped so each is passed once. For example, checked rows
					// with UIDs 7, 7 and 9 give [7, 9].
					if (!selectedItems.Contains(uid))
					{
						selectedItems.Add(uid);
					}
				}
			}
			if (selectedItems.Count > 0)
			{
				// Looks up the sign layer by type, so this works whichever layer is active.
				var signLayer = (MapLayer)_ViewManager.CurrentView.MapLayers[RoadsoftLayerType.Sign];
				signLayer.SelectShapes(selectedItems, true);
				signLayer.ZoomToSelection(50);
			}
			else
			{
				MessageBox.Show(this, "Please select Sign(s) to Apply to the Map.", "Select Sign", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}

		private void _fromCriteriaToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (_RetroBlanketGroup == null)
			{
				MessageBox.Show(this, "Please select a Group.", "Select Group", MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}

			var mapLayer = (BuiltinMapLayer)_ViewManager.CurrentView.MapLayers[RoadsoftLayerType.Sign];
			// The filter builder runs first, and the check below reads whatever selection it
			// leaves on the sign layer.
			_ViewManager.ShowFilterBuilder(mapLayer);

			if (mapLayer.SelectedUIDs.Count() == 0)
			{
				MessageBox.Show(this, "You must have at least one Sign selected on the map.", "Add Signs to Group", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			// The select form receives the group and session. The grid is reloaded only when that
			// form returns OK.
			using (var form = new RetroGroupSelectForm(_RetroBlanketGroup, _SessionID, RetroGroupType.Blanket))
			{
				if (form.ShowDialog(this) == DialogResult.OK)
				{
					PopulateSignsInGroupDataTable();
				}
			}
		}

		private void _RemoveToolStripButton_Click(object sender, EventArgs e)
		{
			if (_RetroBlanketGroup == null)
			{
				MessageBox.Show(this, "Please select a Group.", "Select Group", MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}

			if (_SignsInGroupDataTable == null)
			{ return; }

			if (MessageBox.Show("Remove the checked signs from Group?", "Remove Signs?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
			{
				return;
			}
			foreach (DataRow row in _SignsInGroupDataTable.Rows)
			{
				// Each checked row is removed by its RetroID in its own transaction, so a failure
				// on one row is shown and the loop goes on with the rest.
				if ((bool)row["IsSelected"])
				{
					int retroID = (int)row["RetroID"];
					RemoveSelectedSignsFromGroup(retroID);
				}
			}
			// Reloading makes the grid reflect what the database now holds, including rows whose
			// removal failed.
			PopulateSignsInGroupDataTable();
		}

		private void fromSelectionToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (_RetroBlanketGroup == null)
			{
				MessageBox.Show(this, "Please select a Group.", "Select Group", MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}

			// Same as From Criteria but without the filter builder, so it relies on the map's
			// current sign selection.
			var mapLayer = (BuiltinMapLayer)_ViewManager.CurrentView.MapLayers[RoadsoftLayerType.Sign];
			if (mapLayer.SelectedUIDs.Count() == 0)
			{
				MessageBox.Show(this, "You must have at least one Sign selected on the map.", "Add Signs to Group", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			using (var form = new RetroGroupSelectForm(_RetroBlanketGroup, _SessionID, RetroGroupType.Blanket))
			{
				if (form.ShowDialog(this) == DialogResult.OK)
				{
					PopulateSignsInGroupDataTable();
				}
			}
		}

		private void _AddButton_Click(object sender, EventArgs e)
		{
			// The Add button only opens the menu; the menu items do the work.
			_AddSignsContextMenuStrip.Show(Cursor.Position);
		}

		private void _GroupEditToolStripButton_Click(object sender, EventArgs e)
		{
			if (_RetroBlanketGroup == null)
			{
				MessageBox.Show(this, "Please select a Group to edit.", "Select Group", MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}

			// BeginEdit is called before the edit form opens. The dialog result is ignored, and
			// the list is rebuilt either way so a changed description shows.
			_RetroBlanketGroup.BeginEdit();
			var form = new RetroGroupForm(RetroGroupFormLoad.BlanketEdit, _RetroBlanketGroup);
			form.ShowDialog();
			_BlanketGroupSelectionComboBox.SelectedText = _RetroBlanketGroup.Description;
			PopulateBlanketList();
		}

		private void _GroupAddToolStripButton_Click(object sender, EventArgs e)
		{
			using (var form = new RetroGroupForm(RetroGroupFormLoad.BlanketAdd))
			{
				if (form.ShowDialog(this) == DialogResult.OK)
				{
					if (form.BlanketGroup != null)
					{
						_RetroBlanketGroup = form.BlanketGroup;
						// Rebuilding the list creates new group objects, which is why the new
						// group is looked up by ID on the next line. Setting SelectedItem raises
						// SelectedIndexChanged, which loads the new group's signs.
						PopulateBlanketList();
						// SelectedItem is given the list's RetroBlanketGroup object with the new
						// group's ID.
						_BlanketGroupSelectionComboBox.SelectedItem = _BlanketGroupSelectionComboBox.Items.Cast<RetroBlanketGroup>().FirstOrDefault(g => g.ID == _RetroBlanketGroup.ID);
					}
				}
			}
		}

		private void _GroupDeleteToolStripButton_Click(object sender, EventArgs e)
		{
			// Groups with ID 0 or less count as not selected, matching the filter in
			// PopulateBlanketList.
			if (_RetroBlanketGroup != null && _RetroBlanketGroup.ID > 0)
			{
				// A group that IsGroupUsed reports as in use is refused before the user is asked
				// to confirm.
				if (_RetroBlanketGroup.IsGroupUsed())
				{
					MessageBox.Show("This Retro Blanket Group is currently in use and unable to be deleted.", "Delete Failed", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
				if (MessageBox.Show(this, "Delete the selected Retro Blanket Group:\n\n" + _RetroBlanketGroup.Description,
					"Delete Blanket Group?", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
				{
					if (_RetroBlanketGroup.Delete())
					{
						_RetroBlanketGroup = null;
						PopulateBlanketList();
					}
				}
			}
			else
			{
				MessageBox.Show(this, "Select a Blanket group to delete.", "Delete Blanket Group", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/**
		 * Private Methods
		 */

		private void RemoveSelectedSignsFromGroup(int retroID)
		{
			// Runs one stored procedure call per RetroID in its own transaction. A SqlException is
			// shown to the user and swallowed, so the caller keeps going.
			try
			{
				DALBase.ExecuteDbTransaction(transaction =>
				{
					Procs.ExecuteNonQuery(transaction, "SIGN_RemoveSignFromBlanketGroup", "@RetroID", retroID);
				}, CoreUtils.GlobalUserInfo.ConnectionInfo);
			}
			catch (System.Data.SqlClient.SqlException sqlException)
			{
				CommonUtils.DisplayException(sqlException, this);
			}
		}

		private void PopulateSignsInGroupDataTable()
		{
			// Needs _RetroBlanketGroup to be set, because its ID is read inside the transaction.
			DALBase.ExecuteDbTransaction(transaction =>
			{
				using (var cmd = transaction.CreateCommand())
				{
					cmd.CommandText = "SIGN_ListSignsGroupManager";
					cmd.CommandType = CommandType.StoredProcedure;
					cmd.AddParameterWithValue("@GroupID", _RetroBlanketGroup.ID);
					cmd.AddParameterWithValue("@IsBlanket", true);

					_SignsInGroupDataTable = new DataTable();
					_SignsInGroupDataTable.Load(cmd.ExecuteReader());
				}

				// IsSelected is added after Load, so it is not a database column and every row
				// starts checked.
				_SignsInGroupDataTable.Columns.Add("IsSelected", typeof(bool));
				foreach (DataRow row in _SignsInGroupDataTable.Rows)
				{
					row["IsSelected"] = true;
				}
				// SignID becomes the key, so a result with duplicate SignIDs makes this assignment
				// throw.
				_SignsInGroupDataTable.PrimaryKey = new DataColumn[] { _SignsInGroupDataTable.Columns["SignID"] };
			}, CoreUtils.GlobalUserInfo.ConnectionInfo);
			// Binding happens after the transaction ends and raises DataSourceChanged, which sets
			// up the columns.
			_SignsInGroupDataGridView.DataSource = _SignsInGroupDataTable;
			// Counts all loaded rows, checked or not. For example, 12 rows give "12 Signs in
			// Group".
			_NumberOfSignsLabel.Text = _SignsInGroupDataTable.Rows.Count.ToString() + " Signs in Group";
		}

		private void PopulateBlanketList()
		{
			// Clearing first prevents groups from being listed twice when the list is rebuilt
			// after an add, edit or delete.
			_BlanketGroupSelectionComboBox.Items.Clear();
			_BlanketGroupSelectionComboBox.DisplayMember = "Description";
			_BlanketGroupSelectionComboBox.ValueMember = "ID";
			foreach (var group in RetroBlanketGroup.GetRetroBlanketGroups())
			{
				// Entries with ID 0 or below are never listed.
				if (group.ID > 0)
				{
					_BlanketGroupSelectionComboBox.Items.Add(group);
				}
			}
		}



		/**
		 * Dispose
		 */

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				// Disposing components also disposes the two context menus and the tooltip, which
				// were created with that container.
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds and wires the controls. selectedColumn is the only column declared here; its
		/// DataPropertyName binds it to IsSelected, so the table's flag appears in it once the
		/// table is bound. Its FalseValue and TrueValue are strings. The "UnCheck Highlighted
		/// Supports" item is wired to _UnCheckHighlightedSignsToolStripMenuItem_Click.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BlanketGroupManagerForm));
			
            components = new System.ComponentModel.Container();
			this.label2 = new System.Windows.Forms.Label();
            this._GroupToolStrip = new System.Windows.Forms.ToolStrip();
            this._GroupAddToolStripButton = new System.Windows.Forms.ToolStripButton();
            this._GroupDeleteToolStripButton = new System.Windows.Forms.ToolStripButton();
            this._GroupEditToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.label1 = new System.Windows.Forms.Label();
            this._BlanketGroupSelectionComboBox = new System.Windows.Forms.ComboBox();
            this._SignsInGroupDataGridView = new System.Windows.Forms.DataGridView();
            this.selectedColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this._CheckContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._CheckAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._UnCheckAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this._CheckHighlightedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._UnCheckHighlightedSupportsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._NumberOfSignsLabel = new System.Windows.Forms.Label();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this._RemoveButton = new System.Windows.Forms.Button();
            this._AddButton = new System.Windows.Forms.Button();
            this._ApplySelectionButton = new System.Windows.Forms.Button();
            this._AddSignsContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.FromCriteriaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._FromSelectionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._ToolTip = new System.Windows.Forms.ToolTip(this.components);
            this._GroupToolStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._SignsInGroupDataGridView)).BeginInit();
            this._CheckContextMenuStrip.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this._AddSignsContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(2, 37);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(94, 13);
            this.label2.TabIndex = 17;
            this.label2.Text = "Signs in Group:";
            // 
            // _GroupToolStrip
            // 
            this._GroupToolStrip.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._GroupToolStrip.Dock = System.Windows.Forms.DockStyle.None;
            this._GroupToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this._GroupToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._GroupAddToolStripButton,
            this._GroupDeleteToolStripButton,
            this._GroupEditToolStripButton});
            this._GroupToolStrip.Location = new System.Drawing.Point(791, 6);
            this._GroupToolStrip.Name = "_GroupToolStrip";
            this._GroupToolStrip.Size = new System.Drawing.Size(72, 25);
            this._GroupToolStrip.TabIndex = 16;
            // 
            // _GroupAddToolStripButton
            // 
            this._GroupAddToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._GroupAddToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._GroupAddToolStripButton.Name = "_GroupAddToolStripButton";
            this._GroupAddToolStripButton.Size = new System.Drawing.Size(23, 22);
            this._GroupAddToolStripButton.Text = "toolStripButton1";
            this._GroupAddToolStripButton.ToolTipText = "Create a new Blanket Group";
            this._GroupAddToolStripButton.Click += new System.EventHandler(this._GroupAddToolStripButton_Click);
            // 
            // _GroupDeleteToolStripButton
            // 
            this._GroupDeleteToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._GroupDeleteToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._GroupDeleteToolStripButton.Name = "_GroupDeleteToolStripButton";
            this._GroupDeleteToolStripButton.Size = new System.Drawing.Size(23, 22);
            this._GroupDeleteToolStripButton.Text = "toolStripButton2";
            this._GroupDeleteToolStripButton.ToolTipText = "Delete the Current Blanket Group";
            this._GroupDeleteToolStripButton.Click += new System.EventHandler(this._GroupDeleteToolStripButton_Click);
            // 
            // _GroupEditToolStripButton
            // 
            this._GroupEditToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._GroupEditToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._GroupEditToolStripButton.Name = "_GroupEditToolStripButton";
            this._GroupEditToolStripButton.Size = new System.Drawing.Size(23, 22);
            this._GroupEditToolStripButton.Text = "toolStripButton3";
            this._GroupEditToolStripButton.ToolTipText = "Edit the current Blanket Group information";
            this._GroupEditToolStripButton.Click += new System.EventHandler(this._GroupEditToolStripButton_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(2, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(92, 13);
            this.label1.TabIndex = 13;
            this.label1.Text = "Blanket Group:";
            // 
            // _BlanketGroupSelectionComboBox
            // 
            this._BlanketGroupSelectionComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._BlanketGroupSelectionComboBox.FormattingEnabled = true;
            this._BlanketGroupSelectionComboBox.Location = new System.Drawing.Point(95, 6);
            this._BlanketGroupSelectionComboBox.Name = "_BlanketGroupSelectionComboBox";
            this._BlanketGroupSelectionComboBox.Size = new System.Drawing.Size(693, 21);
            this._BlanketGroupSelectionComboBox.TabIndex = 12;
            this._BlanketGroupSelectionComboBox.SelectedIndexChanged += new System.EventHandler(this._BlanketGroupSelectionComboBox_SelectedIndexChanged);
            // 
            // _SignsInGroupDataGridView
            // 
            this._SignsInGroupDataGridView.AllowUserToAddRows = false;
            this._SignsInGroupDataGridView.AllowUserToDeleteRows = false;
            this._SignsInGroupDataGridView.AllowUserToResizeRows = false;
            this._SignsInGroupDataGridView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._SignsInGroupDataGridView.ColumnHeadersHeight = 21;
            this._SignsInGroupDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.selectedColumn});
            this._SignsInGroupDataGridView.Location = new System.Drawing.Point(5, 53);
            this._SignsInGroupDataGridView.Name = "_SignsInGroupDataGridView";
            this._SignsInGroupDataGridView.RowHeadersVisible = false;
            this._SignsInGroupDataGridView.RowHeadersWidth = 21;
            this._SignsInGroupDataGridView.RowTemplate.Height = 21;
            this._SignsInGroupDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._SignsInGroupDataGridView.Size = new System.Drawing.Size(858, 434);
            this._SignsInGroupDataGridView.TabIndex = 27;
            this._SignsInGroupDataGridView.DataSourceChanged += new System.EventHandler(this._SignsInGroupDataGridView_DataSourceChanged);
            this._SignsInGroupDataGridView.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this._SignsInGroupDataGridView_CellDoubleClick);
            this._SignsInGroupDataGridView.MouseClick += new System.Windows.Forms.MouseEventHandler(this._SignsInGroupDataGridView_MouseClick);
            // 
            // selectedColumn
            // 
            this.selectedColumn.DataPropertyName = "IsSelected";
            this.selectedColumn.FalseValue = "false";
            this.selectedColumn.Frozen = true;
            this.selectedColumn.HeaderText = "";
            this.selectedColumn.Name = "selectedColumn";
            this.selectedColumn.TrueValue = "true";
            this.selectedColumn.Width = 20;
            // 
            // _CheckContextMenuStrip
            // 
            this._CheckContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._CheckAllToolStripMenuItem,
            this._UnCheckAllToolStripMenuItem,
            this.toolStripSeparator1,
            this._CheckHighlightedToolStripMenuItem,
            this._UnCheckHighlightedSupportsToolStripMenuItem});
            this._CheckContextMenuStrip.Name = "_CheckContextMenuStrip";
            this._CheckContextMenuStrip.Size = new System.Drawing.Size(239, 98);
            // 
            // _CheckAllToolStripMenuItem
            // 
            this._CheckAllToolStripMenuItem.Name = "_CheckAllToolStripMenuItem";
            this._CheckAllToolStripMenuItem.Size = new System.Drawing.Size(238, 22);
            this._CheckAllToolStripMenuItem.Text = "Check All";
            this._CheckAllToolStripMenuItem.Click += new System.EventHandler(this._CheckAllToolStripMenuItem_Click);
            // 
            // _UnCheckAllToolStripMenuItem
            // 
            this._UnCheckAllToolStripMenuItem.Name = "_UnCheckAllToolStripMenuItem";
            this._UnCheckAllToolStripMenuItem.Size = new System.Drawing.Size(238, 22);
            this._UnCheckAllToolStripMenuItem.Text = "UnCheck All";
            this._UnCheckAllToolStripMenuItem.Click += new System.EventHandler(this._UnCheckAllToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(235, 6);
            // 
            // _CheckHighlightedToolStripMenuItem
            // 
            this._CheckHighlightedToolStripMenuItem.Name = "_CheckHighlightedToolStripMenuItem";
            this._CheckHighlightedToolStripMenuItem.Size = new System.Drawing.Size(238, 22);
            this._CheckHighlightedToolStripMenuItem.Text = "Check Highlighted Supports";
            this._CheckHighlightedToolStripMenuItem.Click += new System.EventHandler(this._CheckHighlightedToolStripMenuItem_Click);
            // 
            // _UnCheckHighlightedSupportsToolStripMenuItem
            // 
            this._UnCheckHighlightedSupportsToolStripMenuItem.Name = "_UnCheckHighlightedSupportsToolStripMenuItem";
            this._UnCheckHighlightedSupportsToolStripMenuItem.Size = new System.Drawing.Size(238, 22);
            this._UnCheckHighlightedSupportsToolStripMenuItem.Text = "UnCheck Highlighted Supports";
            this._UnCheckHighlightedSupportsToolStripMenuItem.Click += new System.EventHandler(this._UnCheckHighlightedSignsToolStripMenuItem_Click);
            // 
            // _NumberOfSignsLabel
            // 
            this._NumberOfSignsLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._NumberOfSignsLabel.AutoSize = true;
            this._NumberOfSignsLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._NumberOfSignsLabel.Location = new System.Drawing.Point(2, 490);
            this._NumberOfSignsLabel.Name = "_NumberOfSignsLabel";
            this._NumberOfSignsLabel.Size = new System.Drawing.Size(101, 13);
            this._NumberOfSignsLabel.TabIndex = 29;
            this._NumberOfSignsLabel.Text = "0 Signs in Group";
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.flowLayoutPanel1.Controls.Add(this._RemoveButton);
            this.flowLayoutPanel1.Controls.Add(this._AddButton);
            this.flowLayoutPanel1.Controls.Add(this._ApplySelectionButton);
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(392, 493);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(471, 31);
            this.flowLayoutPanel1.TabIndex = 30;
            this.flowLayoutPanel1.TabStop = true;
            // 
            // _RemoveButton
            // 
            this._RemoveButton.AutoSize = true;
            this._RemoveButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._RemoveButton.Location = new System.Drawing.Point(395, 3);
            this._RemoveButton.Name = "_RemoveButton";
            this._RemoveButton.Size = new System.Drawing.Size(73, 25);
            this._RemoveButton.TabIndex = 31;
            this._RemoveButton.Text = "Remove";
            this._RemoveButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._RemoveButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._ToolTip.SetToolTip(this._RemoveButton, "Remove checked signs from the Group");
            this._RemoveButton.UseVisualStyleBackColor = true;
            this._RemoveButton.Click += new System.EventHandler(this._RemoveToolStripButton_Click);
            // 
            // _AddButton
            // 
            this._AddButton.AutoSize = true;
            this._AddButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._AddButton.Location = new System.Drawing.Point(308, 3);
            this._AddButton.Name = "_AddButton";
            this._AddButton.Size = new System.Drawing.Size(81, 25);
            this._AddButton.TabIndex = 32;
            this._AddButton.Text = "Add Signs";
            this._AddButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._AddButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._ToolTip.SetToolTip(this._AddButton, "Add additional signs to the Group");
            this._AddButton.UseVisualStyleBackColor = true;
            this._AddButton.Click += new System.EventHandler(this._AddButton_Click);
            // 
            // _ApplySelectionButton
            // 
            this._ApplySelectionButton.AutoSize = true;
            this._ApplySelectionButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._ApplySelectionButton.Location = new System.Drawing.Point(196, 3);
            this._ApplySelectionButton.Name = "_ApplySelectionButton";
            this._ApplySelectionButton.Size = new System.Drawing.Size(106, 25);
            this._ApplySelectionButton.TabIndex = 33;
            this._ApplySelectionButton.Text = "Apply Selection";
            this._ApplySelectionButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._ApplySelectionButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._ToolTip.SetToolTip(this._ApplySelectionButton, "Apply checked signs as a selection on the map");
            this._ApplySelectionButton.UseVisualStyleBackColor = true;
            this._ApplySelectionButton.Click += new System.EventHandler(this._applySelectionToolStrip_Click);
            // 
            // _AddSignsContextMenuStrip
            // 
            this._AddSignsContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.FromCriteriaToolStripMenuItem,
            this._FromSelectionToolStripMenuItem});
            this._AddSignsContextMenuStrip.Name = "_CheckContextMenuStrip";
            this._AddSignsContextMenuStrip.Size = new System.Drawing.Size(154, 48);
            // 
            // FromCriteriaToolStripMenuItem
            // 
            this.FromCriteriaToolStripMenuItem.Name = "FromCriteriaToolStripMenuItem";
            this.FromCriteriaToolStripMenuItem.Size = new System.Drawing.Size(153, 22);
            this.FromCriteriaToolStripMenuItem.Text = "From Criteria";
            this.FromCriteriaToolStripMenuItem.Click += new System.EventHandler(this._fromCriteriaToolStripMenuItem_Click);
            // 
            // _FromSelectionToolStripMenuItem
            // 
            this._FromSelectionToolStripMenuItem.Name = "_FromSelectionToolStripMenuItem";
            this._FromSelectionToolStripMenuItem.Size = new System.Drawing.Size(153, 22);
            this._FromSelectionToolStripMenuItem.Text = "From Selection";
            this._FromSelectionToolStripMenuItem.Click += new System.EventHandler(this.fromSelectionToolStripMenuItem_Click);
            // 
            // BlanketGroupManagerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(870, 529);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this._NumberOfSignsLabel);
            this.Controls.Add(this._SignsInGroupDataGridView);
            this.Controls.Add(this.label2);
            this.Controls.Add(this._GroupToolStrip);
            this.Controls.Add(this.label1);
            this.Controls.Add(this._BlanketGroupSelectionComboBox);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "BlanketGroupManagerForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Retro Blanket Group Manager";
            this._GroupToolStrip.ResumeLayout(false);
            this._GroupToolStrip.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._SignsInGroupDataGridView)).EndInit();
            this._CheckContextMenuStrip.ResumeLayout(false);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this._AddSignsContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
    }
}
