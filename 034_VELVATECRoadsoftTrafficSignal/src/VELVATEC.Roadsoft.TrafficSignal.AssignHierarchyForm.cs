/*
 * Lists the signals at one location that a stored procedure returns as not yet assigned, lets the
 * user tick an Include box on each row, and on Save writes a hierarchy number for every ticked
 * signal. The constructor stores the pole or span mode and the signal, sets the heading and binds
 * the grid through LoadTable. The Shown handler then ticks and scrolls to the current signal's
 * row. Save derives the number from the heading text and runs one update procedure per ticked row.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Drawing;
using System.Windows.Forms;
using DALRINOR.Common;
using DALRINOR.Common.Utils;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.WinForms.Controls;
using VELVATEC.Common.DB.DALUtils;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.TrafficSignal;
using VELVATEC.Roadsoft.TrafficSignal.OM;

namespace VELVATEC.Roadsoft.TrafficSignal;
public class AssignHierarchyForm : RSLDCBaseForm {
	private Signal _Signal;

	private bool _IsNoPole;

	private string _PoleSpan;

	/// <summary>
	/// Both markers are seven characters long, which is why Save compares a seven-character slice
	/// of the heading against them.
	/// </summary>
	internal const string NOPOLE = "No Pole";
	internal const string NOSPAN = "No Span";

	private IContainer? components;
	private TableLayoutPanel tableLayoutPanel1;
	private FlowLayoutPanel flowLayoutPanel1;
	private Button _CancelButton;
	private Button _SaveButton;
	private DataGridView _DataGridView;
	private ContextMenuStrip _ContextMenuStrip;
	private ToolStripMenuItem _CheckAllMenuItem;
	private ToolStripMenuItem _UncheckAllMenuItem;
	private ToolStripSeparator toolStripSeparator1;
	private ToolStripMenuItem _CheckHighlightedMenuItem;
	private ToolStripMenuItem _UncheckHighlightedMenuItem;
	private Label AssignToHeading;
	private DataGridViewCheckBoxColumn Include;
	private DataGridViewTextBoxColumn SignalType;
	private DataGridViewTextBoxColumn Category;
	private DataGridViewTextBoxColumn Memo;
	private DataGridViewTextBoxColumn ModelNo;
	private DataGridViewTextBoxColumn Manufacturer;
	private DataGridViewTextBoxColumn DateIntoOpr;
	private DataGridViewTextBoxColumn SignalID;
	private DataGridViewTextBoxColumn LocationID;

	public AssignHierarchyForm(string polespan, string assignTo, Signal signal) {
		InitializeComponent();
		_CancelButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.cancel;
		_SaveButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.accept;
		_DataGridView.AutoGenerateColumns = false;
		_PoleSpan = polespan;
		_Signal = signal;
		AssignToHeading.Text = "Assign To:  " + assignTo;
		// Either marker sets the flag that LoadTable passes to the procedure, and it changes the
		// caption from its designer default.
		if (assignTo == NOPOLE || assignTo == NOSPAN) {
			_IsNoPole = true;
			Text = "Assigned Signals";
		} else {
			_IsNoPole = false;
		}

		_DataGridView.DataSource = LoadTable(_Signal.LocationID, _IsNoPole);
	}

	private void AssignHierarchyForm_Shown(object sender, System.EventArgs e) {
		try {
			if (_DataGridView.Rows.Count > 0) {
				foreach (DataGridViewRow row in _DataGridView.Rows) {
					// The SignalID cell is cast straight to int, so a null or non-integer value
					// throws, and the catch below reports it.
					if ((int)row.Cells["SignalID"].Value == _Signal.ID) {
						_DataGridView.Rows[row.Index].Selected = true;
						_DataGridView.FirstDisplayedScrollingRowIndex = row.Index;
						_DataGridView.Rows[row.Index].Cells[0].Value = true;
					}
				}

				// This clears only the first row's highlight; if the current signal sits in row 0,
				// it stays ticked but loses its highlight.
				_DataGridView.Rows[0].Selected = false;
			}
		} catch (Exception exception) {
			CommonUtils.DisplayException(exception, this);
		}
	}

	private void _CheckAllMenuItem_Click(object sender, System.EventArgs e) {
		try {
			if (_DataGridView.RowCount == 0) {
				return;
			}

			// Moving the current cell to the read-only column 1 ends any pending edit of an
			// Include checkbox, so the values set below are not overwritten by that edit.
			_DataGridView.CurrentCell = _DataGridView.Rows[_DataGridView.CurrentRow.Index].Cells[1];
			foreach (DataGridViewRow row in _DataGridView.Rows) {
				row.Cells["Include"].Value = true;
			}
		} catch (Exception exception) {
			CommonUtils.DisplayException(exception, this);
		}
	}

	private void _UncheckAllMenuItem_Click(object sender, System.EventArgs e) {
		try {
			if (_DataGridView.RowCount == 0) {
				return;
			}

			_DataGridView.CurrentCell = _DataGridView.Rows[_DataGridView.CurrentRow.Index].Cells[1];
			foreach (DataGridViewRow row in _DataGridView.Rows) {
				row.Cells["Include"].Value = false;
			}
		} catch (Exception exception) {
			CommonUtils.DisplayException(exception, this);
		}
	}

	private void _CheckHighlightedMenuItem_Click(object sender, System.EventArgs e) {
		try {
			foreach (DataGridViewRow selectedRow in _DataGridView.SelectedRows) {
				selectedRow.Cells["Include"].Value = true;
			}
		} catch (Exception exception) {
			CommonUtils.DisplayException(exception, this);
		}
	}

	private void _UncheckHighlightedMenuItem_Click(object sender, System.EventArgs e) {
		try {
			foreach (DataGridViewRow selectedRow in _DataGridView.SelectedRows) {
				selectedRow.Cells["Include"].Value = false;
			}
		} catch (Exception exception) {
			CommonUtils.DisplayException(exception, this);
		}
	}

	private void _CancelButton_Click(object sender, System.EventArgs e) {
		Close();
	}

	private void _SaveButton_Click(object sender, System.EventArgs e) {
		try {
			if (_DataGridView.Rows.Count > 0) {
				int num;
				string text;
				// The heading text is "Assign To:  " plus the assignTo value, and that prefix is
				// 12 characters, so index 12 is where assignTo starts. Substring throws if
				// assignTo is shorter than the slice it takes.
				if (AssignToHeading.Text.Substring(12, 7) == NOPOLE || AssignToHeading.Text.Substring(12, 7) == NOSPAN) {
					text = NOPOLE;
				} else {
					text = AssignToHeading.Text.Substring(12, 8);
				}

				if (text == NOPOLE) {
					num = 250;
				} else if (byte.TryParse(text.Substring(5, 2), out var result) && result != 0) {
					num = result;
					if (_PoleSpan == "span") {
						num += 100;
					}
				} else {
					num = 250;
				}

				foreach (DataGridViewRow item in _DataGridView.Rows) {
					// A null Include cell counts as unticked. Index 7 is the hidden SignalID
					// column; user reordering changes only DisplayIndex, not this index.
					if (item.Cells[0].Value != null && (bool)item.Cells[0].Value) {
						int num2 = (int)item.Cells[7].Value;
						using DbConnection dbConnection = VELVATEC.Roadsoft.TrafficSignal.OM.DAL.OMDAL.ConnectionProvider.CreateConnection(onlyIfExists: true);
						dbConnection.Open();
						// Each ticked row opens its own connection and is updated separately, so
						// an exception partway through leaves the earlier rows already written.
						DAL.Procs.ExecuteNonQuery(dbConnection, "SIGNAL_Heirarchy_Update", "@SignalID", num2, "@Hierarchy", num);
						dbConnection.Close();
					}
				}
			}

			// The form closes after Save even when the grid is empty.
			Close();
		} catch (Exception exception) {
			CommonUtils.DisplayException(exception, this);
		}
	}

	private DataTable LoadTable(int LocationID, bool IsNoPole) {
		// The pole or span mode comes from the _PoleSpan field, not from a parameter.
		return DAL.Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "SIGNAL_GetNotAssignedList", "@PoleOrSpan", _PoleSpan, "@LocationID", LocationID, "@IsNoPoleorNoSpan", IsNoPole);
	}

	protected override void Dispose(bool disposing) {
		if (disposing && components != null) {
			components.Dispose();
		}

		base.Dispose(disposing);
	}

	/// <summary>
	/// The column order in AddRange fixes the indexes that Save uses. The Include style's NullValue
	/// of false makes unbound checkboxes display as unticked.
	/// </summary>
	private void InitializeComponent() {
		components = new Container();
		DataGridViewCellStyle dataGridViewCellStyle = new DataGridViewCellStyle();
		ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(AssignHierarchyForm));
		tableLayoutPanel1 = new TableLayoutPanel();
		flowLayoutPanel1 = new FlowLayoutPanel();
		_CancelButton = new Button();
		_SaveButton = new Button();
		_DataGridView = new DataGridView();
		Include = new DataGridViewCheckBoxColumn();
		SignalType = new DataGridViewTextBoxColumn();
		Category = new DataGridViewTextBoxColumn();
		Memo = new DataGridViewTextBoxColumn();
		ModelNo = new DataGridViewTextBoxColumn();
		Manufacturer = new DataGridViewTextBoxColumn();
		DateIntoOpr = new DataGridViewTextBoxColumn();
		SignalID = new DataGridViewTextBoxColumn();
		LocationID = new DataGridViewTextBoxColumn();
		_ContextMenuStrip = new ContextMenuStrip(components);
		_CheckAllMenuItem = new ToolStripMenuItem();
		_UncheckAllMenuItem = new ToolStripMenuItem();
		toolStripSeparator1 = new ToolStripSeparator();
		_CheckHighlightedMenuItem = new ToolStripMenuItem();
		_UncheckHighlightedMenuItem = new ToolStripMenuItem();
		AssignToHeading = new Label();
		tableLayoutPanel1.SuspendLayout();
		flowLayoutPanel1.SuspendLayout();
		((ISupportInitialize)_DataGridView).BeginInit();
		_ContextMenuStrip.SuspendLayout();
		SuspendLayout();
		tableLayoutPanel1.ColumnCount = 3;
		tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 95f));
		tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
		tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 176f));
		tableLayoutPanel1.Controls.Add(flowLayoutPanel1, 2, 2);
		tableLayoutPanel1.Controls.Add(_DataGridView, 0, 1);
		tableLayoutPanel1.Controls.Add(AssignToHeading, 0, 0);
		tableLayoutPanel1.Dock = DockStyle.Fill;
		tableLayoutPanel1.Location = new Point(0, 0);
		tableLayoutPanel1.Name = "tableLayoutPanel1";
		tableLayoutPanel1.RowCount = 3;
		tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 25f));
		tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
		tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 35f));
		tableLayoutPanel1.Size = new Size(869, 550);
		tableLayoutPanel1.TabIndex = 3;
		flowLayoutPanel1.Controls.Add(_CancelButton);
		flowLayoutPanel1.Controls.Add(_SaveButton);
		flowLayoutPanel1.Dock = DockStyle.Fill;
		flowLayoutPanel1.FlowDirection = FlowDirection.RightToLeft;
		flowLayoutPanel1.Location = new Point(696, 518);
		flowLayoutPanel1.Name = "flowLayoutPanel1";
		flowLayoutPanel1.Size = new Size(170, 29);
		flowLayoutPanel1.TabIndex = 6;
		_CancelButton.ImageAlign = ContentAlignment.MiddleLeft;
		_CancelButton.Location = new Point(89, 3);
		_CancelButton.Name = "_CancelButton";
		_CancelButton.Size = new Size(78, 27);
		_CancelButton.TabIndex = 2;
		_CancelButton.Text = "Cancel";
		_CancelButton.UseVisualStyleBackColor = true;
		_CancelButton.Click += _CancelButton_Click;
		_SaveButton.ImageAlign = ContentAlignment.MiddleLeft;
		_SaveButton.Location = new Point(8, 3);
		_SaveButton.Name = "_SaveButton";
		_SaveButton.Size = new Size(75, 27);
		_SaveButton.TabIndex = 1;
		_SaveButton.Text = "Save";
		_SaveButton.UseVisualStyleBackColor = true;
		_SaveButton.Click += _SaveButton_Click;
		_DataGridView.AllowUserToAddRows = false;
		_DataGridView.AllowUserToDeleteRows = false;
		_DataGridView.AllowUserToOrderColumns = true;
		_DataGridView.AllowUserToResizeRows = false;
		_DataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
		_DataGridView.Columns.AddRange(new DataGridViewColumn[9] { Include, SignalType, Category, Memo, ModelNo, Manufacturer, DateIntoOpr, SignalID, LocationID });
		tableLayoutPanel1.SetColumnSpan(_DataGridView, 3);
		_DataGridView.ContextMenuStrip = _ContextMenuStrip;
		_DataGridView.Dock = DockStyle.Fill;
		_DataGridView.Location = new Point(3, 28);
		_DataGridView.Name = "_DataGridView";
		_DataGridView.RowHeadersVisible = false;
		_DataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
		_DataGridView.Size = new Size(863, 484);
		_DataGridView.TabIndex = 0;
		Include.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
		Include.DataPropertyName = "Include";
		dataGridViewCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
		dataGridViewCellStyle.BackColor = Color.White;
		dataGridViewCellStyle.NullValue = false;
		Include.DefaultCellStyle = dataGridViewCellStyle;
		Include.Frozen = true;
		Include.HeaderText = "Include";
		Include.Name = "Include";
		Include.Resizable = DataGridViewTriState.False;
		Include.ToolTipText = "Check to assign a hierarchy";
		Include.Width = 48;
		SignalType.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
		SignalType.DataPropertyName = "SignalType";
		SignalType.Frozen = true;
		SignalType.HeaderText = "Signal Type";
		SignalType.Name = "SignalType";
		SignalType.ReadOnly = true;
		SignalType.Width = 81;
		Category.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
		Category.DataPropertyName = "Category";
		Category.Frozen = true;
		Category.HeaderText = "Category";
		Category.Name = "Category";
		Category.ReadOnly = true;
		Category.Width = 74;
		Memo.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
		Memo.DataPropertyName = "Memo";
		Memo.HeaderText = "Memo";
		Memo.Name = "Memo";
		Memo.ReadOnly = true;
		Memo.Width = 61;
		ModelNo.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
		ModelNo.DataPropertyName = "ModelNo";
		ModelNo.HeaderText = "Model No";
		ModelNo.Name = "ModelNo";
		ModelNo.ReadOnly = true;
		ModelNo.Width = 72;
		Manufacturer.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
		Manufacturer.DataPropertyName = "Manufacturer";
		Manufacturer.HeaderText = "Manufacturer";
		Manufacturer.Name = "Manufacturer";
		Manufacturer.ReadOnly = true;
		Manufacturer.Width = 95;
		DateIntoOpr.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
		DateIntoOpr.DataPropertyName = "DateIntoOpr";
		DateIntoOpr.HeaderText = "Date Into Operation";
		DateIntoOpr.Name = "DateIntoOpr";
		DateIntoOpr.ReadOnly = true;
		DateIntoOpr.Width = 114;
		SignalID.DataPropertyName = "SignalID";
		SignalID.HeaderText = "SignalID";
		SignalID.Name = "SignalID";
		SignalID.ReadOnly = true;
		SignalID.SortMode = DataGridViewColumnSortMode.NotSortable;
		SignalID.Visible = false;
		LocationID.DataPropertyName = "LocationID";
		LocationID.HeaderText = "LocationID";
		LocationID.Name = "LocationID";
		LocationID.ReadOnly = true;
		LocationID.SortMode = DataGridViewColumnSortMode.NotSortable;
		LocationID.Visible = false;
		_ContextMenuStrip.ImageScalingSize = new Size(20, 20);
		_ContextMenuStrip.Items.AddRange(new ToolStripItem[5] { _CheckAllMenuItem, _UncheckAllMenuItem, toolStripSeparator1, _CheckHighlightedMenuItem, _UncheckHighlightedMenuItem });
		_ContextMenuStrip.Name = "_ContextMenuStrip";
		_ContextMenuStrip.Size = new Size(181, 98);
		_CheckAllMenuItem.Name = "_CheckAllMenuItem";
		_CheckAllMenuItem.Size = new Size(180, 22);
		_CheckAllMenuItem.Text = "Include All";
		_CheckAllMenuItem.Click += _CheckAllMenuItem_Click;
		_UncheckAllMenuItem.Name = "_UncheckAllMenuItem";
		_UncheckAllMenuItem.Size = new Size(180, 22);
		_UncheckAllMenuItem.Text = "Exclude All";
		_UncheckAllMenuItem.Click += _UncheckAllMenuItem_Click;
		toolStripSeparator1.Name = "toolStripSeparator1";
		toolStripSeparator1.Size = new Size(177, 6);
		_CheckHighlightedMenuItem.Name = "_CheckHighlightedMenuItem";
		_CheckHighlightedMenuItem.Size = new Size(180, 22);
		_CheckHighlightedMenuItem.Text = "Include Highlighted";
		_CheckHighlightedMenuItem.Click += _CheckHighlightedMenuItem_Click;
		_UncheckHighlightedMenuItem.Name = "_UncheckHighlightedMenuItem";
		_UncheckHighlightedMenuItem.Size = new Size(180, 22);
		_UncheckHighlightedMenuItem.Text = "Exclude Highlighted";
		_UncheckHighlightedMenuItem.Click += _UncheckHighlightedMenuItem_Click;
		AssignToHeading.BackColor = SystemColors.Info;
		tableLayoutPanel1.SetColumnSpan(AssignToHeading, 3);
		AssignToHeading.Dock = DockStyle.Fill;
		AssignToHeading.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
		AssignToHeading.Location = new Point(2, 0);
		AssignToHeading.Margin = new Padding(2, 0, 2, 0);
		AssignToHeading.Name = "AssignToHeading";
		AssignToHeading.Size = new Size(865, 25);
		AssignToHeading.TabIndex = 7;
		AssignToHeading.Text = "Assign To Value";
		AssignToHeading.TextAlign = ContentAlignment.MiddleLeft;
		base.AutoScaleDimensions = new SizeF(6f, 13f);
		base.AutoScaleMode = AutoScaleMode.Font;
		base.ClientSize = new Size(869, 550);
		base.Controls.Add(tableLayoutPanel1);
		base.Icon = (Icon)componentResourceManager.GetObject("$this.Icon");
		base.MaximizeBox = false;
		base.MinimizeBox = false;
		base.Name = "AssignHierarchyForm";
		Text = "Unassigned Signals";
		base.Shown += AssignHierarchyForm_Shown;
		tableLayoutPanel1.ResumeLayout(performLayout: false);
		flowLayoutPanel1.ResumeLayout(performLayout: false);
		((ISupportInitialize)_DataGridView).EndInit();
		_ContextMenuStrip.ResumeLayout(performLayout: false);
		ResumeLayout(performLayout: false);
	}
}
