/*
 * Shows every Waterway from the database in a read-only grid and lets the user add, rename and
 * delete them. It can also import waterways through the Culvert data manager. The private field
 * _Waterway is the shared state: the second constructor can preset it, mouse clicks on the grid
 * set it, and the New and Delete handlers replace or clear it. PopulateGrid reloads the list and
 * either highlights that record or falls back to the first row. Add, delete and import are each
 * followed by PopulateGrid, so the grid is rebuilt from a fresh query rather than patched in
 * place, and callers read the final choice through SelectedWaterway.
 */
using DALRINOR.Common.Utils;
using DALRINOR.Common.WinForms;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using VELVATEC.Roadsoft.Culvert.OM.PCL;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Core;

namespace VELVATEC.Roadsoft.Culvert
{
	/// <summary>
	/// Provides a user interface to Create, Edit, and Delete Waterway records.
	/// </summary>
	internal class WaterwayListForm : RSLDCBaseForm
	{

		#region Member Fields

		/// <summary>
		/// Encapsulates the collection of Waterways managed by this form. In this 
		/// case, this control simple loads all Waterways that have been defined in
		/// the database (it is a reference data table).  Any Culvert dataset
		/// that requires a Waterway mapping must specify one in this list.
		/// </summary>
		/// <remarks>
		/// Must use BindingList object in order to get the two-way links between
		/// grids and the underlying objects.
		/// </remarks>
		BindingList<Waterway> _Waterways;

		/// <summary>
		/// Encapsulates the selected Waterway in the data grid. Available publicly
		/// for use by forms that call this form.
		/// </summary>
		Waterway _Waterway;

		/// <summary>
		/// Table rows for the Import and Delete buttons. InitializeComponent reads these while
		/// placing the buttons, and it runs at the start of the constructor body, so at that point
		/// they hold their initializer values of 2 and 3.
		/// </summary>
		private int _importRow = 2;
		private int _deleteRow = 3;

		/// <summary>
		/// Supplied by the caller and used only by the Import handler.
		/// </summary>
		CulvertDataManager _DataManager = null;

		private IContainer components;
		private FlowLayoutPanel _FlowLayoutPanel;
		private Button _OKButton;
		private Button _CancelButton;
		private Button _EditButton;
		private Button _NewButton;
		private Button _DeleteButton;
		private DataGridView _WaterwayGrid;
		private TableLayoutPanel _TableLayoutPanel;
		private Panel _DividerPanel;
		private DataGridViewTextBoxColumn WaterwayName;
		private DataGridViewTextBoxColumn WaterwayID;
		private Button _ImportButton;
		private ToolTip _ImportButton_ToolTip;
		#endregion

		#region Constructors

		/// <summary>
		/// Default constructor.
		/// </summary>
		public WaterwayListForm(CulvertDataManager dm)
		{
			// Creates the controls and places them in the table before any of the assignments
			// below run.
			InitializeComponent();

			_OKButton.Image = Shared.Properties.Resources.accept;
			_CancelButton.Image = Shared.Properties.Resources.cancel;
			_EditButton.Image = Culvert.Properties.Resources.Doc_Edit;
			_NewButton.Image = Shared.Properties.Resources.add;
			_DeleteButton.Image = Shared.Properties.Resources.delete;
			_ImportButton.Image = Properties.Resources.ImportToDatabase_16x16;

			// The Import button is shown only when the current framework version reports
			// IsRenteno. Otherwise it stays hidden.
			bool isRenteno = CoreDBUtils.CurrentFWVersionInfo.IsRenteno;

			_DataManager = dm;
			
			if (!isRenteno)
			{
				_deleteRow = 2;
			}

			_ImportButton.Visible = isRenteno;

		}

		/// <summary>
		/// Constructor with pre-selected Waterway.
		/// </summary>
		/// <param name="waterway">Waterway to preselect in grid.</param>
		public WaterwayListForm(Waterway waterway, CulvertDataManager dm)
			: this(dm)
		{
			// Set before Load fires, so the first PopulateGrid call highlights and scrolls to this
			// record instead of taking the first row.
			_Waterway = waterway;
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// Returns the Waterway that has been selected in the grid.
		/// </summary>
		public Waterway SelectedWaterway
		{
			// Can be null when nothing was preset and the grid loads with no rows.
			get { return _Waterway; }
		}

		#endregion

		#region Event Handlers

		private void _DeleteButton_Click(object sender, EventArgs e)
		{
			try
			{
				// An ID of zero or less counts as no selection, so only saved records can be
				// deleted.
				if ((_Waterway != null) && (_Waterway.ID > 0))
				{
					if (MessageBox.Show(this, "Delete the selected Waterway:\n\n" + _Waterway.Name + "?", "Delete Waterway?", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
					{
						// The usage check runs after the user confirms, so an in-use record first
						// shows the confirmation and then the refusal.
						if (Waterway.InUse(_Waterway.ID))
						{
							MessageBox.Show(this, "This Waterway is currently in use and unable to be deleted.", "Delete Waterway", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
							return;
						}

						Waterway.Delete(_Waterway.ID);
						// Clearing the field makes PopulateGrid select the first remaining row
						// instead of looking up the deleted record.
						_Waterway = null;
						PopulateGrid();	// re-populate the grid
					}
				}
				else
				{
					// they didn't specify one
					MessageBox.Show(this, "Select a waterway to delete.", "Delete Waterway", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

		/// <summary>
		/// Allow the user to edit a waterway name.
		/// </summary>
		private void _EditButton_Click(object sender, EventArgs e)
		{
			try
			{
				if ((_Waterway != null) && (_Waterway.ID > 0))
				{

					string s = _Waterway.Name;

					// Runs inside the input box on each attempt to accept. Blank or
					// whitespace-only text, or more than 50 characters after trimming, sets Cancel
					// with a message: for example 51 letters is refused and 50 passes.
					InputBoxValidatingHandler validDel = args =>
						{
							if (string.IsNullOrEmpty(args.Text.Trim()))
							{
								args.Cancel = true;
								args.Message = "Must specify a waterway name.";
							}
							else
							{
								if (args.Text.Trim().Length > 50)
								{
									args.Cancel = true;
									args.Message = "Waterway Name cannot be longer than 50 characters.";
								}
							}
						};

					if (InputBoxForm.Show("Specify Waterway Name", "Please specify a new name for the Waterway.", s, validDel, out s) == DialogResult.Cancel)
					{
						// nothing to do
						return;
					}

					// Second guard after the dialog returns, repeating the blank test on the
					// returned text.
					if (string.IsNullOrEmpty(s.Trim()))
					{
						MessageBox.Show(this, "Waterway Name cannot be empty.", "Edit Waterway", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						return;
					}

					// Unlike the add path, the record's own ID is passed along with the new name.
					if (Waterway.IsDuplicate(s, _Waterway.ID))
					{
						MessageBox.Show(this, "A waterway already exists with this name.", "Duplicate Waterway", MessageBoxButtons.OK, MessageBoxIcon.Hand);
						return;
					}

					// Only the object and its stored row change here; the grid is not reloaded
					// afterwards.
					_Waterway.Name = s;
					_Waterway.Save();
				}
				else
				{
					// they didn't specify one
					MessageBox.Show(this, "Select a Waterway to edit.", "Edit Waterway", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

		/// <summary>
		/// The first population happens at Load, after either constructor has set _Waterway.
		/// </summary>
		private void Form_Load(object sender, EventArgs e)
		{
			PopulateGrid();
		}

		/// <summary>
		/// Allow user to add a new waterway.
		/// </summary>
		private void _NewButton_Click(object sender, EventArgs e)
		{
			try
			{
				string s = string.Empty;

				// must not be empty and must not exceed 50 characters
				InputBoxValidatingHandler validAdd = args =>
				{
					if (string.IsNullOrEmpty(args.Text.Trim()))
					{
						args.Cancel = true;
						args.Message = "Must specify a waterway name.";
					}
					else
					{
						if (args.Text.Trim().Length > 50)
						{
							args.Cancel = true;
							args.Message = "Waterway Name cannot be longer than 50 characters.";
						}
					}
				};

				// This overload takes no starting text, so the box opens empty.
				if (InputBoxForm.Show("Specify Waterway Name", "Please specify a name for the new Waterway.", validAdd, out s) == DialogResult.Cancel)
				{
					// nothing to do
					return;
				}

				if (string.IsNullOrEmpty(s.Trim()))
				{
					MessageBox.Show(this, "Waterway Name cannot be empty.", "Add Waterway", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return;
				}

				if (Waterway.IsDuplicate(s))
				{
					MessageBox.Show(this, "A waterway already exists with this name.", "Duplicate Waterway", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					return;
				}

				Waterway waterway = new Waterway(s);

				waterway.Save();
				// The saved object becomes the selection, so the reload below highlights and
				// scrolls to it.
				_Waterway = waterway;

				PopulateGrid();
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

		private void _ImportButton_Click(object sender, EventArgs e)
		{

			try
			{
				// Loads waterways through the data manager, then rebuilds the grid from the
				// database so the imported rows appear.
				_DataManager.LoadWaterways();
				PopulateGrid();
				string toolTipText = "Import From Hydrography Layer Complete";
				int toolTipTime = 3000; //3 seconds

				// ShowAlways lets the tooltip appear even when the form is not the active window;
				// the 3000 ms duration hides it again.
				_ImportButton_ToolTip.ShowAlways = true;
				_ImportButton_ToolTip.Show(toolTipText, _ImportButton,toolTipTime);

			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}



		}

		private void _OKButton_Click(object sender, EventArgs e)
		{
			// OK and Cancel are both hidden by the designer. OK sets the result here, while Cancel
			// relies on its DialogResult property and on the form's CancelButton, which Escape
			// triggers.
			DialogResult = DialogResult.OK;
			Close();
		}


		private void _WaterwayListDataGridView_MouseDown(object sender, MouseEventArgs e)
		{
			try
			{
				// With no selected row there is nothing to track, so the click is ignored.
				if (_WaterwayGrid.SelectedRows.Count < 1)
				{
					return;
				}

				DataGridView.HitTestInfo hit = _WaterwayGrid.HitTest(e.X, e.Y);

				// determine if this is actually on a waterway
				// if it isn't ignore.
				if (hit.RowIndex == -1)
				{
					return;
				}

				// Select this Waterway
				_WaterwayGrid.ClearSelection();
				// Selection is forced to the clicked row on mouse down, so _Waterway matches that
				// row before a double-click reaches the Edit handler.
				_WaterwayGrid.Rows[hit.RowIndex].Selected = true;

				// Update the field with the selected Waterway
				DataGridViewRow row = _WaterwayGrid.SelectedRows[0];
				_Waterway = (Waterway)row.DataBoundItem;
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Loads the data from DAL objects into the bound list.
		/// </summary>
		private void PopulateGrid()
		{
			// re-load all of the Waterways from the database and populate the control
			_Waterways = new BindingList<Waterway>(Waterway.GetWaterways());
			// Assigning a new list as the data source rebuilds every row and drops the previous
			// selection.
			_WaterwayGrid.DataSource = _Waterways;

			// set the initially selected option
			if (_Waterway != null)
			{
				// clear any existing selection
				_WaterwayGrid.ClearSelection();
				// The row is found with IndexOf on the freshly loaded list, so the match depends
				// on how Waterway's Equals compares instances.
				int index = _Waterways.IndexOf(_Waterway);
				_WaterwayGrid.Rows[index].Selected = true;

				// make sure it fits into the display!
				if (!_WaterwayGrid.Rows[index].Displayed)
				{
					// Scrolls so the selected row becomes the first visible row when it lies
					// outside the visible area.
					_WaterwayGrid.FirstDisplayedScrollingRowIndex = _WaterwayGrid.Rows[index].Index;
				}
			}
			else if (_WaterwayGrid.Rows.Count > 0)
			{
				// With no preset selection, the first row's object becomes the selection.
				_Waterway = (Waterway)_WaterwayGrid.Rows[0].DataBoundItem;
			}


		}

		#endregion

		#region Designer

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			// Disposes only the designer component container; the controls are released by the
			// base form.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Lays out a seven-row table. The grid spans rows 0 to 4 of the first column, New and Edit
		/// sit in rows 0 and 1 of the second column, and row 4 stretches to take spare height. The
		/// hidden divider and the OK and Cancel buttons use rows 5 and 6, and double-clicking the
		/// grid is wired to the Edit handler.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(WaterwayListForm));
			this._FlowLayoutPanel = new FlowLayoutPanel();
			this._OKButton = new Button();
			this._CancelButton = new Button();
			this._EditButton = new Button();
			this._NewButton = new Button();
			this._DeleteButton = new Button();
			this._WaterwayGrid = new DataGridView();
			this.WaterwayName = new DataGridViewTextBoxColumn();
			this.WaterwayID = new DataGridViewTextBoxColumn();
			this._TableLayoutPanel = new TableLayoutPanel();
			this._DividerPanel = new Panel();
			this._ImportButton = new Button();
			this._ImportButton_ToolTip = new ToolTip();
			((ISupportInitialize)(this._WaterwayGrid)).BeginInit();
			this._TableLayoutPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// _FlowLayoutPanel
			// 
			this._FlowLayoutPanel.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right)));
			this._FlowLayoutPanel.FlowDirection = FlowDirection.RightToLeft;
			this._FlowLayoutPanel.Location = new Point(1, 237);
			this._FlowLayoutPanel.Name = "_FlowLayoutPanel";
			this._FlowLayoutPanel.Size = new Size(451, 32);
			this._FlowLayoutPanel.TabIndex = 3;
			this._FlowLayoutPanel.WrapContents = false;
			// 
			// _OKButton
			// 
			this._OKButton.Anchor = AnchorStyles.Right;
			this._OKButton.Location = new Point(311, 242);
			this._OKButton.Margin = new Padding(1, 3, 1, 3);
			this._OKButton.Name = "_OKButton";
			this._OKButton.Size = new Size(71, 26);
			this._OKButton.TabIndex = 31;
			this._OKButton.Text = "&OK";
			this._OKButton.TextAlign = ContentAlignment.MiddleRight;
			this._OKButton.TextImageRelation = TextImageRelation.ImageBeforeText;
			this._OKButton.UseVisualStyleBackColor = true;
			this._OKButton.Visible = false;
			this._OKButton.Click += new EventHandler(this._OKButton_Click);
			// 
			// _CancelButton
			// 
			this._CancelButton.Anchor = AnchorStyles.Right;
			this._CancelButton.DialogResult = DialogResult.Cancel;
			this._CancelButton.Location = new Point(384, 242);
			this._CancelButton.Margin = new Padding(1, 3, 1, 3);
			this._CancelButton.Name = "_CancelButton";
			this._CancelButton.Size = new Size(71, 26);
			this._CancelButton.TabIndex = 32;
			this._CancelButton.Text = "&Cancel";
			this._CancelButton.TextAlign = ContentAlignment.MiddleRight;
			this._CancelButton.TextImageRelation = TextImageRelation.ImageBeforeText;
			this._CancelButton.UseVisualStyleBackColor = true;
			this._CancelButton.Visible = false;
			// 
			// _EditButton
			// 
			this._EditButton.Anchor = AnchorStyles.Right;
			this._EditButton.Location = new Point(384, 35);
			this._EditButton.Margin = new Padding(1, 3, 1, 3);
			this._EditButton.Name = "_EditButton";
			this._EditButton.Size = new Size(71, 26);
			this._EditButton.TabIndex = 33;
			this._EditButton.Text = "&Edit";
			this._EditButton.TextAlign = ContentAlignment.MiddleRight;
			this._EditButton.TextImageRelation = TextImageRelation.ImageBeforeText;
			this._EditButton.UseVisualStyleBackColor = true;
			this._EditButton.Click += new EventHandler(this._EditButton_Click);
			// 
			// _NewButton
			// 
			this._NewButton.Anchor = AnchorStyles.Right;
			this._NewButton.Location = new Point(384, 3);
			this._NewButton.Margin = new Padding(1, 3, 1, 3);
			this._NewButton.Name = "_NewButton";
			this._NewButton.Size = new Size(71, 26);
			this._NewButton.TabIndex = 34;
			this._NewButton.Text = "&New";
			this._NewButton.TextAlign = ContentAlignment.MiddleRight;
			this._NewButton.TextImageRelation = TextImageRelation.ImageBeforeText;
			this._NewButton.UseVisualStyleBackColor = true;
			this._NewButton.Click += new EventHandler(this._NewButton_Click);
			// 
			// _DeleteButton
			// 
			this._DeleteButton.Anchor = AnchorStyles.Right;
			this._DeleteButton.Location = new Point(384, 96);
			this._DeleteButton.Margin = new Padding(1, 3, 1, 3);
			this._DeleteButton.Name = "_DeleteButton";
			this._DeleteButton.Size = new Size(71, 26);
			this._DeleteButton.TabIndex = 35;
			this._DeleteButton.Text = "&Delete";
			this._DeleteButton.TextAlign = ContentAlignment.MiddleRight;
			this._DeleteButton.TextImageRelation = TextImageRelation.ImageBeforeText;
			this._DeleteButton.UseVisualStyleBackColor = true;
			this._DeleteButton.Click += new EventHandler(this._DeleteButton_Click);
			// 
			// _ImportButton
			// 
			this._ImportButton.Anchor = AnchorStyles.Right;
			this._ImportButton.Location = new Point(384, 67);
			this._ImportButton.Margin = new Padding(1, 3, 1, 3);
			this._ImportButton.Name = "_ImportButton";
			this._ImportButton.Size = new Size(71, 26);
			this._ImportButton.TabIndex = 37;
			this._ImportButton.Text = "&Import";
			this._ImportButton.TextAlign = ContentAlignment.MiddleRight;
			this._ImportButton.TextImageRelation = TextImageRelation.ImageBeforeText;
			this._ImportButton.UseVisualStyleBackColor = true;
			this._ImportButton.Click += new EventHandler(this._ImportButton_Click);
			// 
			// _WaterwayGrid
			// 
			this._WaterwayGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
			this._WaterwayGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this._WaterwayGrid.Columns.AddRange(new DataGridViewColumn[] {
				this.WaterwayName,
				this.WaterwayID});
			this._WaterwayGrid.Dock = DockStyle.Fill;
			this._WaterwayGrid.Location = new Point(3, 3);
			this._WaterwayGrid.MultiSelect = false;
			this._WaterwayGrid.Name = "_WaterwayGrid";
			this._WaterwayGrid.ReadOnly = true;
			this._WaterwayGrid.RowHeadersVisible = false;
			this._WaterwayGrid.RowHeadersWidth = 21;
			this._TableLayoutPanel.SetRowSpan(this._WaterwayGrid, 5);
			this._WaterwayGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			this._WaterwayGrid.Size = new Size(377, 223);
			this._WaterwayGrid.TabIndex = 4;
			this._WaterwayGrid.DoubleClick += new EventHandler(this._EditButton_Click);
			this._WaterwayGrid.MouseDown += new MouseEventHandler(this._WaterwayListDataGridView_MouseDown);
			// 
			// WaterwayName
			// 
			this.WaterwayName.DataPropertyName = "Name";
			this.WaterwayName.HeaderText = "Name";
			this.WaterwayName.Name = "WaterwayName";
			this.WaterwayName.ReadOnly = true;
			// 
			// WaterwayID
			// 
			this.WaterwayID.DataPropertyName = "ID";
			this.WaterwayID.HeaderText = "ID";
			this.WaterwayID.Name = "WaterwayID";
			this.WaterwayID.ReadOnly = true;
			this.WaterwayID.Visible = false;
			// 
			// _TableLayoutPanel
			// 
			this._TableLayoutPanel.ColumnCount = 2;
			this._TableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			this._TableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
			this._TableLayoutPanel.Controls.Add(this._ImportButton, 0, _importRow);
			this._TableLayoutPanel.Controls.Add(this._OKButton, 0, 6);
			this._TableLayoutPanel.Controls.Add(this._WaterwayGrid, 0, 0);
			this._TableLayoutPanel.Controls.Add(this._CancelButton, 1, 6);
			this._TableLayoutPanel.Controls.Add(this._NewButton, 1, 0);
			this._TableLayoutPanel.Controls.Add(this._EditButton, 1, 1);
			this._TableLayoutPanel.Controls.Add(this._DividerPanel, 0, 5);
			this._TableLayoutPanel.Controls.Add(this._DeleteButton, 1, _deleteRow);
			this._TableLayoutPanel.Dock = DockStyle.Fill;
			this._TableLayoutPanel.Location = new Point(0, 0);
			this._TableLayoutPanel.Name = "_TableLayoutPanel";
			this._TableLayoutPanel.RowCount = 7;
			this._TableLayoutPanel.RowStyles.Add(new RowStyle());
			this._TableLayoutPanel.RowStyles.Add(new RowStyle());
			this._TableLayoutPanel.RowStyles.Add(new RowStyle());
			this._TableLayoutPanel.RowStyles.Add(new RowStyle());
			this._TableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
			this._TableLayoutPanel.RowStyles.Add(new RowStyle());
			this._TableLayoutPanel.RowStyles.Add(new RowStyle());
			this._TableLayoutPanel.Size = new Size(456, 271);
			this._TableLayoutPanel.TabIndex = 5;
			// 
			// _DividerPanel
			// 
			this._DividerPanel.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
			this._DividerPanel.BorderStyle = BorderStyle.Fixed3D;
			this._TableLayoutPanel.SetColumnSpan(this._DividerPanel, 2);
			this._DividerPanel.Location = new Point(3, 232);
			this._DividerPanel.Name = "_DividerPanel";
			this._DividerPanel.Size = new Size(450, 4);
			this._DividerPanel.TabIndex = 36;
			this._DividerPanel.Visible = false;
			// 
			// WaterwayListForm
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this._CancelButton;
			this.ClientSize = new Size(456, 271);
			this.Controls.Add(this._TableLayoutPanel);
			this.Controls.Add(this._FlowLayoutPanel);
			this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "WaterwayListForm";
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Waterways";
			this.Load += new EventHandler(this.Form_Load);
			((ISupportInitialize)(this._WaterwayGrid)).EndInit();
			this._TableLayoutPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
