/*
 * Keeps an in-memory list of routine maintenance kinds bound to a grid and records add, edit and
 * delete actions until the Save button writes them to storage. Load fills the binding list from
 * KindInformation.GetAllKinds. Add and Edit go through RoutineMaintenanceKindEditForm, which is
 * given the other kinds' names. Each action puts the kind in one of three pending lists and sets a
 * matching modified flag. Save first runs the pending deletes, then saves each new or modified row
 * without cell error text, and closes with OK only if no row was skipped. Delete is refused while
 * any routine maintenance activity still uses the kind.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

using DALRINOR.Common.Utils;
using DALRINOR.WinForms.Controls;

using VELVATEC.Constants;
using VELVATEC.Roadsoft.Shared.Appearance;
using VELVATEC.Roadsoft.Shared.Forms;
using VELVATEC.Roadsoft.Shared.Utils;

using KindInformation = VELVATEC.Roadsoft.Road.OM.RoutineMaintenance.KindInformation;

namespace VELVATEC.Roadsoft.Road.Forms
{
	public class RoutineMaintenanceKindForm : ModifiableForm
	{
		#region Enums
		/// <summary>
		/// The values are distinct bits, so each kind of pending change can be set and cleared on
		/// its own through SetModified and UnSetModified.
		/// </summary>
		[Flags]
		private enum MODIFICATION_ID
		{
			MODIFICATION_ID__NEW_KIND		= 1,
			MODIFICATION_ID__EDITED_KIND	= 2,
			MODIFICATION_ID__DELETED_KIND	= 4
		}
		/// <summary>
		/// Grid column positions as laid out by the designer; IsValid_Cell chooses between the name
		/// and description checks by comparing a column index with NAME.
		/// </summary>
		private enum KIND_COLUMNID
		{
			NAME = 0,
			DESCRIPTION = 1
		}
		#endregion

		/// <summary>
		/// Data source of the grid. Because the grid is bound straight to this list and users
		/// cannot add rows, a row index equals the kind's index here.
		/// </summary>
		private BindingList<KindInformation> _kinds;
		/// <summary>
		/// Kinds created in this session and not yet saved; Save removes each one once it is
		/// written.
		/// </summary>
		private List<KindInformation> _newKinds = new List<KindInformation>();
		/// <summary>
		/// Kinds already removed from the grid whose database delete waits for Save.
		/// </summary>
		private List<KindInformation> _kindsToDelete = new List<KindInformation>();
		/// <summary>
		/// Existing kinds edited in this session; Save writes a kind only while it is listed here
		/// or in _newKinds.
		/// </summary>
		private List<KindInformation> _kindsModified = new List<KindInformation>();

		#region Form Designer Fields
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.TableLayoutPanel FormLayoutPanel;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
		private System.Windows.Forms.Button _SaveButton;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TableLayoutPanel BothGridLayoutTableLayout;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
		private System.Windows.Forms.DataGridView _KindDataGridView;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
		private System.Windows.Forms.Button _AddKindButton;
		private System.Windows.Forms.Button _EditKindButton;
		private System.Windows.Forms.Button _DeleteKindButton;
		private System.Windows.Forms.DataGridViewTextBoxColumn NameColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
		#endregion

		#region Form Designer Events
		public RoutineMaintenanceKindForm()
		{
			InitializeComponent();

			_SaveButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.accept;
			_AddKindButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.add;
			_EditKindButton.Image = Road.Properties.Resources.table_edit;
			_DeleteKindButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.delete;

			Utilities.SetDataGridViewDefaults(_KindDataGridView);

			AddToUpdateUponModified(_SaveButton);
		}
		private void _AddKindButton_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The edit form gets every current name so it can judge uniqueness; a null result
				// means the user backed out and nothing changes.
				KindInformation kind = RoutineMaintenanceKindEditForm.AddNewActivityType(_kinds.Select(name => name.Name));
				if (kind == null) // cancelled out
				{
					return;
				}

				_kinds.Add(kind);
				_newKinds.Add(kind);
				
				// The new row is selected by its list index, which works only because the grid
				// rows mirror _kinds one to one.
				_KindDataGridView.ClearSelection();
				_KindDataGridView.Rows[_kinds.IndexOf(kind)].Selected = true;

				SetModified((int)MODIFICATION_ID.MODIFICATION_ID__NEW_KIND);
			}
			catch (System.Exception exception)
			{
				CommonUtils.DisplayException(exception, this);
			}
		}
		private void _CancelButton_Click(object sender, System.EventArgs e)
		{
			Close(System.Windows.Forms.DialogResult.Cancel);
		}
		/// <summary>
		/// Sets the validated cell's ErrorText to an empty string, so a row that passes through
		/// here reports no error to the HasCellErrorText check in Save.
		/// </summary>
		private void DataGridView_CellValidating(object sender, System.Windows.Forms.DataGridViewCellValidatingEventArgs eventArguments)
		{
			System.Console.WriteLine("DataGridView_CellValidating");

			System.Windows.Forms.DataGridView gridView = sender as System.Windows.Forms.DataGridView;
			if (gridView == null)
			{
				return;
			}

			string errors = "";
			gridView.Rows[eventArguments.RowIndex].Cells[eventArguments.ColumnIndex].ErrorText = errors;
		}
		private void _DeleteKindButton_Click(object sender, System.EventArgs e)
		{
			try
			{
				// No current row means there is nothing to delete; otherwise the row index picks
				// the kind straight from _kinds.
				KindInformation kind = _KindDataGridView.CurrentRow != null ? _kinds[_KindDataGridView.CurrentRow.Index] : null;
				if (kind == null)
				{
					return;
				}

				// Verify that no routine maintenance activities are using this kind
				bool kindWillBeOrphaned = false;
				// Every routine maintenance activity is scanned, and the first one using this kind
				// is enough to refuse the delete.
				foreach( Road.OM.RoutineMaintenance activity in Road.OM.RoutineMaintenance.GetAllRoutineMaintenance() )
				{
					if(activity.Kind.Equals(kind))
					{
						kindWillBeOrphaned = true;
						break;
					}
				}

				if(kindWillBeOrphaned)
				{
					System.Windows.Forms.MessageBox.Show( "Kind '" + kind.Name + "' cannot be deleted because Routine Maintenance activities are using this Activity Type",
						"Delete Activity Type",
						System.Windows.Forms.MessageBoxButtons.OK,
						System.Windows.Forms.MessageBoxIcon.Warning);	
					return;
				}


				// The kind leaves the grid at once, but its database delete waits for Save;
				// dropping it from _kindsModified stops Save from writing it back.
				_kinds.Remove(kind);

				_kindsModified.Remove(kind);
				_kindsToDelete.Add(kind);

				// Makes the grid refresh every row from the list after the removal.
				_kinds.ResetBindings();

				SetModified((int)MODIFICATION_ID.MODIFICATION_ID__DELETED_KIND);
			}
			catch (System.Exception exception)
			{
				CommonUtils.DisplayException(exception, this);
			}
		}
		private void _EditKindButton_Click(object sender, System.EventArgs e)
		{
			try
			{
				KindInformation kind = _KindDataGridView.CurrentRow != null ? _kinds[_KindDataGridView.CurrentRow.Index] : null;
				if (kind == null)
				{
					return;
				}

				// Names equal to the kind's own are left out so that keeping the name unchanged is
				// not reported as a clash; the kind is edited in place, and true means the changes
				// were accepted.
				if (RoutineMaintenanceKindEditForm.EditActivityType(_kinds.Select(name => name.Name).Where(name => name.CompareTo(kind.Name) != 0), kind))
				{
					_kindsModified.Add(kind);

					SetModified((int)MODIFICATION_ID.MODIFICATION_ID__EDITED_KIND);
				}
			}
			catch (System.Exception exception)
			{
				CommonUtils.DisplayException(exception, this);
			}
		}
		private void _KindDataGridView_CellValueChanged(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
		{
			// A negative row index is a header cell, which has no kind behind it.
			if (e.RowIndex >= 0)
			{
				KindInformation kind = _kinds[e.RowIndex];
				_kindsModified.Add(kind);
				SetModified((int)MODIFICATION_ID.MODIFICATION_ID__EDITED_KIND);
			}
		}
		/// <summary>
		/// Only enables the buttons, which start disabled in the designer; nothing here disables
		/// them again.
		/// </summary>
		private void _KindDataGridView_SelectionChanged(object sender, System.EventArgs e)
		{
			if (_KindDataGridView.SelectedRows.Count > 0)
			{
				_DeleteKindButton.Enabled = true;
				_EditKindButton.Enabled = true;
			}
		}
		private void RoutineMaintenanceKindForm_Load(object sender, System.EventArgs e)
		{
			// Without this the grid would add columns for other properties; only the two designer
			// columns bound to Name and Description are shown.
			_KindDataGridView.AutoGenerateColumns = false;

			_kinds = new BindingList<KindInformation>(KindInformation.GetAllKinds().ToList());
			_KindDataGridView.DataSource = _kinds;
		}
		private void _SaveButton_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Delete all kinds to delete
				foreach (KindInformation kind in _kindsToDelete)
				{
					KindInformation.Delete(kind);
				}

				// Deletes run and are cleared before any save, so a later row error does not make
				// a second Save repeat them.
				_kindsToDelete.Clear();
				UnSetModified((int)MODIFICATION_ID.MODIFICATION_ID__DELETED_KIND);

				var errors = false;
				var rowIndex = 0;

				// Save each kind
				foreach (KindInformation kind in _kinds)
				{
					// Force a validation of the modified row
					_KindDataGridView.ForceRowValidation(rowIndex);

					// Every row is validated, but only rows still pending as new or modified are
					// written; unchanged rows are skipped.
					if (_kindsModified.Contains(kind)|| _newKinds.Contains(kind))
					{
						if (!_KindDataGridView.Rows[rowIndex].HasCellErrorText())
						{
							kind.Save();

							// A saved row leaves both pending lists, so after fixing errors a
							// second Save writes only the rows that were skipped.
							_kindsModified.Remove(kind);
							_newKinds.Remove(kind);
						}
						else
						{
							errors = true;
						}
					}

					rowIndex++;
				}

				// If any row was skipped the form stays open with its other modified flags still
				// set; otherwise every flag is cleared and the dialog closes with OK.
				if (errors)
				{
					System.Windows.Forms.MessageBox.Show("Rows with errors were not saved");
				}
				else
				{
					ClearModified();

					Close(System.Windows.Forms.DialogResult.OK);
				}
			}
			catch (System.Exception exception)
			{
				CommonUtils.DisplayException(exception, this);
			}
		}
		#endregion

		#region Initial State / Database Reference Query Methods
		/// <summary>
		/// For the Name column the row index is passed so the row's own name is skipped in the
		/// uniqueness check; for any other grid -1 matches no position, so every name counts.
		/// Returns true when the message is empty.
		/// </summary>
		private bool IsValid_Cell(System.Windows.Forms.DataGridView gridView, int columnIndex, int rowIndex, out string errorMessage)
		{
			System.Console.WriteLine("DataGridView_CellValidating");

			// Validating a specific cell
			if (columnIndex == (int)KIND_COLUMNID.NAME)
			{
				string newFormattedValue = gridView[columnIndex, rowIndex].EditedFormattedValue.ToString();

				int kindCode = (gridView == _KindDataGridView ? rowIndex : -1);
				IsValid_Name(newFormattedValue, kindCode, out errorMessage);
			}
			else
			{
				string newFormattedValue = gridView[columnIndex, rowIndex].EditedFormattedValue.ToString();
				IsValid_Description(newFormattedValue, out errorMessage);
			}

			return (errorMessage.Length == 0);
		}
		/// <summary>
		/// Whitespace counts as blank: "  " trims to length 0 and fails.
		/// </summary>
		private bool IsValid_Description(string description, out string errorMessage)
		{
			errorMessage = "";

			// Verify that a description is provided
			if (description.Trim().Length <= 0)
				errorMessage = "This field cannot be left blank when saving Routine Maintence Activity Type";

			return (errorMessage.Length == 0);
		}
		/// <summary>
		/// ignoreColumn is compared with a position in _kinds. For example, with names ["A","B"],
		/// checking "B" with 1 passes and with -1 fails. Equals is case-sensitive, so "b" does not
		/// clash with "B".
		/// </summary>
		private bool IsValid_Name(string name, int ignoreColumn, out string errorMessage)
		{
			errorMessage = "";

			// Verify that a name is provided
			if (name.Trim().Length <= 0)
				errorMessage = "This field cannot be left blank when saving Routine Maintenance Activity Type";
			else
			{
				// Verify that the name is not similar to another in the list
				int columnIndex = 0;
				foreach (KindInformation kind in _kinds)
				{
					if (columnIndex != ignoreColumn && kind.Name.Equals(name))
					{
						errorMessage = "Name must be unique";
						break;
					}

					columnIndex++;
				}
			}

			return (errorMessage.Length == 0);			
		}
		#endregion

		#region Form Designer Code
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// The designer layout wires a double-click on the grid to the edit handler, and Edit and
		/// Delete start disabled until a row is selected.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RoutineMaintenanceKindForm));
			this.FormLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
			this._SaveButton = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.BothGridLayoutTableLayout = new System.Windows.Forms.TableLayoutPanel();
			this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
			this._KindDataGridView = new System.Windows.Forms.DataGridView();
			this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
			this._AddKindButton = new System.Windows.Forms.Button();
			this._EditKindButton = new System.Windows.Forms.Button();
			this._DeleteKindButton = new System.Windows.Forms.Button();
			this.NameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.FormLayoutPanel.SuspendLayout();
			this.flowLayoutPanel1.SuspendLayout();
			this.BothGridLayoutTableLayout.SuspendLayout();
			this.tableLayoutPanel3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._KindDataGridView)).BeginInit();
			this.flowLayoutPanel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// FormLayoutPanel
			// 
			this.FormLayoutPanel.ColumnCount = 1;
			this.FormLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.FormLayoutPanel.Controls.Add(this.flowLayoutPanel1, 0, 2);
			this.FormLayoutPanel.Controls.Add(this.label1, 0, 0);
			this.FormLayoutPanel.Controls.Add(this.BothGridLayoutTableLayout, 0, 1);
			this.FormLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.FormLayoutPanel.Location = new System.Drawing.Point(0, 0);
			this.FormLayoutPanel.Name = "FormLayoutPanel";
			this.FormLayoutPanel.RowCount = 3;
			this.FormLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.FormLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.FormLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.FormLayoutPanel.Size = new System.Drawing.Size(733, 319);
			this.FormLayoutPanel.TabIndex = 0;
			// 
			// flowLayoutPanel1
			// 
			this.flowLayoutPanel1.Controls.Add(this._SaveButton);
			this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
			this.flowLayoutPanel1.Location = new System.Drawing.Point(3, 281);
			this.flowLayoutPanel1.Name = "flowLayoutPanel1";
			this.flowLayoutPanel1.Size = new System.Drawing.Size(727, 35);
			this.flowLayoutPanel1.TabIndex = 0;
			// 
			// _SaveButton
			// 
			this._SaveButton.Location = new System.Drawing.Point(654, 3);
			this._SaveButton.Name = "_SaveButton";
			this._SaveButton.Size = new System.Drawing.Size(70, 29);
			this._SaveButton.TabIndex = 1;
			this._SaveButton.Text = "Close";
			this._SaveButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._SaveButton.UseVisualStyleBackColor = true;
			this._SaveButton.Click += new System.EventHandler(this._SaveButton_Click);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label1.Location = new System.Drawing.Point(3, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(727, 22);
			this.label1.TabIndex = 1;
			this.label1.Text = "Edit/Create Routine Maintenance Activity Type that will be selectable when creating Routine Maintenance";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// BothGridLayoutTableLayout
			// 
			this.BothGridLayoutTableLayout.ColumnCount = 1;
			this.BothGridLayoutTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.BothGridLayoutTableLayout.Controls.Add(this.tableLayoutPanel3, 0, 0);
			this.BothGridLayoutTableLayout.Dock = System.Windows.Forms.DockStyle.Fill;
			this.BothGridLayoutTableLayout.Location = new System.Drawing.Point(3, 25);
			this.BothGridLayoutTableLayout.Name = "BothGridLayoutTableLayout";
			this.BothGridLayoutTableLayout.RowCount = 1;
			this.BothGridLayoutTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.BothGridLayoutTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.BothGridLayoutTableLayout.Size = new System.Drawing.Size(727, 250);
			this.BothGridLayoutTableLayout.TabIndex = 2;
			// 
			// tableLayoutPanel3
			// 
			this.tableLayoutPanel3.ColumnCount = 2;
			this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 90F));
			this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10F));
			this.tableLayoutPanel3.Controls.Add(this._KindDataGridView, 0, 0);
			this.tableLayoutPanel3.Controls.Add(this.flowLayoutPanel2, 1, 0);
			this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel3.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel3.Margin = new System.Windows.Forms.Padding(0);
			this.tableLayoutPanel3.Name = "tableLayoutPanel3";
			this.tableLayoutPanel3.RowCount = 1;
			this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLayoutPanel3.Size = new System.Drawing.Size(727, 250);
			this.tableLayoutPanel3.TabIndex = 11;
			// 
			// _KindDataGridView
			// 
			this._KindDataGridView.AllowUserToAddRows = false;
			this._KindDataGridView.AllowUserToResizeRows = false;
			this._KindDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this._KindDataGridView.ColumnHeadersVisible = false;
			this._KindDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
				this.NameColumn,
				this.Column2});
			this._KindDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
			this._KindDataGridView.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
			this._KindDataGridView.Location = new System.Drawing.Point(3, 3);
			this._KindDataGridView.Name = "_KindDataGridView";
			this._KindDataGridView.RowHeadersVisible = false;
			this._KindDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this._KindDataGridView.Size = new System.Drawing.Size(648, 244);
			this._KindDataGridView.TabIndex = 16;
			this._KindDataGridView.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.DataGridView_CellValidating);
			this._KindDataGridView.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this._KindDataGridView_CellValueChanged);
			this._KindDataGridView.SelectionChanged += new System.EventHandler(this._KindDataGridView_SelectionChanged);
			this._KindDataGridView.DoubleClick += new System.EventHandler(this._EditKindButton_Click);
			// 
			// flowLayoutPanel2
			// 
			this.flowLayoutPanel2.Controls.Add(this._AddKindButton);
			this.flowLayoutPanel2.Controls.Add(this._EditKindButton);
			this.flowLayoutPanel2.Controls.Add(this._DeleteKindButton);
			this.flowLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.flowLayoutPanel2.Location = new System.Drawing.Point(654, 0);
			this.flowLayoutPanel2.Margin = new System.Windows.Forms.Padding(0);
			this.flowLayoutPanel2.Name = "flowLayoutPanel2";
			this.flowLayoutPanel2.Size = new System.Drawing.Size(73, 250);
			this.flowLayoutPanel2.TabIndex = 17;
			// 
			// _AddKindButton
			// 
			this._AddKindButton.Dock = System.Windows.Forms.DockStyle.Bottom;
			this._AddKindButton.Location = new System.Drawing.Point(3, 3);
			this._AddKindButton.Name = "_AddKindButton";
			this._AddKindButton.Size = new System.Drawing.Size(67, 29);
			this._AddKindButton.TabIndex = 19;
			this._AddKindButton.Text = "Add";
			this._AddKindButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._AddKindButton.UseVisualStyleBackColor = true;
			this._AddKindButton.Click += new System.EventHandler(this._AddKindButton_Click);
			// 
			// _EditKindButton
			// 
			this._EditKindButton.Dock = System.Windows.Forms.DockStyle.Top;
			this._EditKindButton.Enabled = false;
			this._EditKindButton.Location = new System.Drawing.Point(3, 38);
			this._EditKindButton.Name = "_EditKindButton";
			this._EditKindButton.Size = new System.Drawing.Size(67, 29);
			this._EditKindButton.TabIndex = 20;
			this._EditKindButton.Text = "Edit";
			this._EditKindButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._EditKindButton.UseVisualStyleBackColor = true;
			this._EditKindButton.Click += new System.EventHandler(this._EditKindButton_Click);
			// 
			// _DeleteKindButton
			// 
			this._DeleteKindButton.Dock = System.Windows.Forms.DockStyle.Top;
			this._DeleteKindButton.Enabled = false;
			this._DeleteKindButton.Location = new System.Drawing.Point(3, 73);
			this._DeleteKindButton.Name = "_DeleteKindButton";
			this._DeleteKindButton.Size = new System.Drawing.Size(67, 29);
			this._DeleteKindButton.TabIndex = 21;
			this._DeleteKindButton.Text = "Delete";
			this._DeleteKindButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._DeleteKindButton.UseVisualStyleBackColor = true;
			this._DeleteKindButton.Click += new System.EventHandler(this._DeleteKindButton_Click);
			// 
			// NameColumn
			// 
			this.NameColumn.DataPropertyName = "Name";
			this.NameColumn.HeaderText = "Name";
			this.NameColumn.Name = "NameColumn";
			this.NameColumn.Width = 150;
			// 
			// Column2
			// 
			this.Column2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.Column2.DataPropertyName = "Description";
			this.Column2.HeaderText = "Description";
			this.Column2.Name = "Column2";
			// 
			// RoutineMaintenanceKindForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(733, 319);
			this.Controls.Add(this.FormLayoutPanel);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "RoutineMaintenanceKindForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Routine Maintenance Activity Type Editor";
			this.Load += new System.EventHandler(this.RoutineMaintenanceKindForm_Load);
			this.FormLayoutPanel.ResumeLayout(false);
			this.FormLayoutPanel.PerformLayout();
			this.flowLayoutPanel1.ResumeLayout(false);
			this.BothGridLayoutTableLayout.ResumeLayout(false);
			this.tableLayoutPanel3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._KindDataGridView)).EndInit();
			this.flowLayoutPanel2.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
