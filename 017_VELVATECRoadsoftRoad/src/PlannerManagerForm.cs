/*
 * Lists saved project plan groups (planners) in a read-only grid. The user can start a new one
 * from a chosen strategy or from a filter, open the selected one, delete it, or narrow the rows by
 * text in a chosen column. Creating and opening both lead to OpenPlanDesign, which fills the
 * shared PlannerDataManager with the planner, its strategy and a starting plan, then shows the
 * design window modally. When that window closes, the data manager is replaced by a fresh
 * instance, so each design session starts with no planner. Create, open and delete finish in
 * RefreshForm, which rebinds the grid from the stored planner list and reapplies the current
 * search.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DALRINOR.Common.Utils;
using C1.Win.C1FlexGrid;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Road.OM.Strategy;
using DALRINOR.Roadsoft.Shared.PCL;
using Shared = VELVATEC.Roadsoft.Shared;
using OM = VELVATEC.Roadsoft.Road.OM;

// DALRINOR Namespaces ---
using DALRINOR.WinForms.Controls;

// Extensions, PCL ---
using DALRINOR.Common.Extensions.PCL;
using Strategy = VELVATEC.Roadsoft.Road.OM.Strategy.Strategy;

namespace VELVATEC.Roadsoft.Road
{
	public class PlannerManagerForm : Shared.RSLDCBaseDockableForm
	{
		private ViewManager _ViewManager;
		/// <summary>
		/// Holds the planner being designed and is handed to the design window; OpenPlanDesign
		/// replaces this instance after each session, so don't keep references to it.
		/// </summary>
		private PlannerDataManager _PlanDataManager;
		/// <summary>
		/// Recreated by the filter path and again inside OpenPlanDesign, where it rebuilds the
		/// base-year table for the strategy being opened.
		/// </summary>
		private StrategyDataManager _StrategyDataManager;
		private StrategyModuleSettings _Settings;
		private RoadModuleManager _RoadModuleManager;

		private IContainer components;
		private TableLayoutPanel _tableLayoutPanel;
		private ToolStrip _ToolStrip;
		private ToolStripButton _NewPlanButton;
		private ToolStripButton _OpenPlanButton;
		private ToolStripButton _DeletePlanButton;
		private DataGridView _PlanListDataGridView;
		private Panel _DividerPanel;
		private SearchTextBox _SearchTextBox;
		private Label label1;
		private ComboBox _SearchCombo;
		private Label Hint_Label;
		private ContextMenuStrip _NewButtonContextMenuStrip;
		private ToolStripMenuItem _StrategyToolStripMenuItem;
		private ToolStripMenuItem _FilterToolStripMenuItem;
		private DataGridViewTextBoxColumn PlannerName;
		private DataGridViewTextBoxColumn StrategyName;
		private DataGridViewTextBoxColumn LastModified;
		private DataGridViewTextBoxColumn Memo;
		private DataGridViewTextBoxColumn PlannerID;
		private DataGridViewTextBoxColumn StrategyID;

		#region Class and Form Initialize / Close / etc.
		//==================================================
		//
		// Class and Form Initialize / Close / etc.
		//
		//==================================================
		internal PlannerManagerForm(RoadModuleManager roadModuleManager, StrategyModuleSettings settings)
		{
			InitializeComponent();

			//Assign image for New Button
			this._NewPlanButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.add;
			this._OpenPlanButton.Image = VELVATEC.Roadsoft.Road.Properties.Resources.openfolderHS;
			this._DeletePlanButton.Image = VELVATEC.Roadsoft.Road.Properties.Resources.delete;
			this._StrategyToolStripMenuItem.Image = VELVATEC.Roadsoft.Road.Properties.Resources.strategy_btn;
			this._FilterToolStripMenuItem.Image = VELVATEC.Roadsoft.Road.Properties.Resources.Apply_Filter;

			Utilities.SetDataGridViewDefaults(this._PlanListDataGridView);

			this._RoadModuleManager = roadModuleManager;
			this._ViewManager = roadModuleManager.ViewManager;
			this._Settings = settings;

			// Assigned before the PlannerDataManager is built on the next line; the width setting
			// from the module settings is passed through.
			VELVATEC.Roadsoft.Road.OM.DAL.OMDAL = new RoadSQLServerDataAccessLayer(settings.UseWidthSetting);

			_PlanDataManager = new PlannerDataManager(this._RoadModuleManager, _Settings);
		}
		
		/// <summary>
		/// Binds the grid, fills the Search By choices and warns when the road layer has a filter
		/// applied; choosing Cancel in that warning closes the form from inside Load.
		/// </summary>
		private void PlannerManagerForm_Load(object sender, EventArgs e)
		{
			try
			{
				Cursor.Current = Cursors.WaitCursor;

				this._PlanListDataGridView.AutoGenerateColumns = false;
				this._PlanListDataGridView.DataSource = this._PlanDataManager.PlanList;
				// The column is looked up by its Name, so renaming LastModified in the designer
				// would make this throw.
				this._PlanListDataGridView.Columns["LastModified"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;

				// FilterThePlanList turns these texts into grid column names by removing spaces,
				// so each must match a column Name after that step; Project Plan Group is the
				// exception and is mapped to PlannerName.
				this._SearchCombo.Items.Add("Project Plan Group");
				this._SearchCombo.Items.Add("Strategy Name");
				this._SearchCombo.Items.Add("Last Modified");
				this._SearchCombo.Items.Add("Memo");
				// Setting the index raises SelectedIndexChanged, which clears the search box.
				this._SearchCombo.SelectedIndex = 0;

				
				// Check for a filter on the road module layer, if so display a warning
				if (_ViewManager.CurrentView.MapLayers.Contains(RoadsoftLayerType.Road))
				{
					BuiltinMapLayer bml = _ViewManager.CurrentView.MapLayers[RoadsoftLayerType.Road] as BuiltinMapLayer;
					// A FilterID above zero is taken to mean a filter is applied to the road
					// layer.
					if (bml.FilterID > 0)
					{
						switch (MessageBox.Show(_ViewManager.HostingForm, "Filter " + bml.FilterName + " is applied to the Road Layer. \r\n\r\n" +
                            "You should clear the filter before continuing with the Project Planner. \r\n\r\n" +
                            "Click 'Yes' to clear the filter, 'No' to continue without clearing the filter, or 'Cancel' to cancel execution of the Project Planner. \r\n\r\n" +
                            "Do you want to clear the filter ?", "Project Planner: Filter Warning", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning))
						{
							case DialogResult.Yes:
								// Clear the filter
								bml.ClearFilter();
								break;
							case DialogResult.No:
								// do nothing - use with the filter on
								break;
							case DialogResult.Cancel:
								this.Close();
								break;
						}						
					}				
				}
			}
			catch (Exception ex)
			{
				ex.DisplayException(this);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion //Class and Form Initialize / Close / etc.

		#region Control EventHandlers
		//==================================================
		//
		// Control EventHandlers
		//
		//==================================================
		private void _FilterToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				// A new manager is passed to the creation dialog, and its Strategy is read after
				// the dialog returns.
				this._StrategyDataManager = new StrategyDataManager(_ViewManager, _Settings);

				bool isFilteringForExisting = false;
				// A null result skips opening and refreshing.
				StrategyCreateData selection = StrategyCreateForm.SetNewSettings(this._RoadModuleManager.MapLayer, _StrategyDataManager, isFilteringForExisting, true);

				if (selection != null)
				{
					// The filter-built strategy carries the default strategy ID when it is opened.
					this._StrategyDataManager.Strategy.StrategyID = Strategy.DEFAULT_STRATEGY_ID;
					OpenPlanDesign(this._StrategyDataManager.Strategy);

					// With model treatments, HiddenTreatments is reset to exactly the entries of
					// HiddenTreatments_Copy.
					if (selection.UseModelTreatments)
					{
						this._StrategyDataManager.UserSettings.HiddenTreatments.Clear();
						foreach (Int32 treatment in this._StrategyDataManager.UserSettings.HiddenTreatments_Copy)
						{
							this._StrategyDataManager.UserSettings.HiddenTreatments.Add(treatment);
						}
					}

					this.RefreshForm();
				}
			}
			catch (Exception ex)
			{
				ex.DisplayException(this);
			}
		}

		private void _StrategyToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				// The using block disposes the dialog, so its DataManager is read inside the
				// block.
				using (PlannerCreateForm form = new PlannerCreateForm(this._RoadModuleManager.MapLayer, this._ViewManager, this._Settings))
				{
					form.ShowDialog();
					if (form.DialogResult == DialogResult.OK && form.DataManager.Strategy != null)
					{
						// A strategy with no plans is refused with a message, and nothing is
						// opened or refreshed.
						if (form.DataManager.Strategy.Plans.Count == 0)
						{
							MessageBox.Show(this, "The selected strategy is empty.\r\n\r\nYou must choose a strategy that contains at least one plan.", "Empty Strategy", MessageBoxButtons.OK, MessageBoxIcon.Error);
							return;
						}

						OpenPlanDesign(form.DataManager.Strategy);
					
						this.RefreshForm();
					}
				}
			}
			catch (Exception ex)
			{
				ex.DisplayException(this);
			}
		}

		private void _DeletePlanButton_Click(object sender, EventArgs e)
		{
			try
			{
				DataGridViewSelectedRowCollection selectedRows = this._PlanListDataGridView.SelectedRows;
				// MultiSelect is off in the designer, so at most one row is selected here.
				if (selectedRows.Count > 0)
				{
					String selectedPlanName = this._PlanListDataGridView[0, this._PlanListDataGridView.CurrentRow.Index].Value.ToString();

					String planPlural = selectedRows.Count == 1 ? "Planner" : "Planners";
					if (MessageBox.Show("Delete " + planPlural + " ?", "Delete", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
					{
						foreach (DataGridViewRow row in this._PlanListDataGridView.SelectedRows)
						{
							var planner = row.DataBoundItem as Planner;

							// Each row is deleted from storage by the PlanID of its bound Planner;
							// the grid is rebound only after all deletes.
							VELVATEC.Roadsoft.Road.OM.Strategy.Planner.Delete(planner.PlanID);
						}
						
						this.RefreshForm();
					}
				}
			}
			catch (Exception ex)
			{
				ex.DisplayException(this.ParentForm);
			}
		}

		private void _NewPlanButton_Click(object sender, EventArgs e)
		{
			try
			{
				// New only shows the menu at the cursor; the Using Strategy and Using Filter items
				// do the actual work.
				this._NewButtonContextMenuStrip.Show(Cursor.Position);
			}
			catch (Exception ex)
			{
				ex.DisplayException(this.ParentForm);
			}
		}

		private void _OpenPlanButton_Click(object sender, EventArgs e)
		{
			try
			{
				DataGridViewSelectedRowCollection selectedRows = this._PlanListDataGridView.SelectedRows;
				// Opening needs exactly one selected row; with none, nothing happens.
				if (selectedRows.Count == 1)
				{
					// get selected Planner
					DataGridViewRow selectedRow = selectedRows[0];

					// Setting Planner first makes OpenPlanDesign treat it as an existing group
					// (NewAndUnsaved false) rather than creating a new one.
					this._PlanDataManager.Planner = (Planner) selectedRow.DataBoundItem;

					//if there is a strategy associated, the load it
					if (this._PlanDataManager.Planner.StrategyID > 0)
					{
						// A positive StrategyID loads the saved strategy; otherwise, for example
						// with StrategyID 0, the filter strategy is fetched by the planner's
						// PlanID.
						OpenPlanDesign(OM.Strategy.Strategy.Load(this._PlanDataManager.Planner.StrategyID));
					}
					else
					{
						// get filter strategy

						OpenPlanDesign(OM.Strategy.Planner.FilterStrategy(this._PlanDataManager.Planner.PlanID));
					}

					this.RefreshForm();
				}
			}
			catch (Exception ex)
			{
				// Clearing Planner after a failure stops the next create from reusing this planner
				// as an existing one.
				this._PlanDataManager.Planner = null;
				ex.DisplayException(this.ParentForm);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// A double-click behaves the same as the Open button.
		/// </summary>
		private void _PlanListDataGridView_DoubleClick(object sender, EventArgs e)
		{
			_OpenPlanButton_Click(sender, e);
		}

		private void _SearchCombo_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				// Switching the Search By column starts with empty search text.
				_SearchTextBox.Text = "";
			}
			catch (Exception ex)
			{
				ex.DisplayException(this);
			}
		}

		private void _SearchTextBox_Search(object sender, EventArgs e)
		{
			try
			{
				FilterThePlanList();
			}
			catch (Exception ex)
			{
				ex.DisplayException(this);
			}
		}

		/// <summary>
		/// Shows a row only if its chosen column contains the search text, compared in lower case;
		/// empty text matches every row, so all rows become visible.
		/// </summary>
		private void FilterThePlanList()
		{
			try
			{
				String columnName = this._SearchCombo.SelectedItem.ToSafeString();

				// The current cell is cleared first because a bound DataGridView throws when asked
				// to hide the row holding the current cell.
				this._PlanListDataGridView.CurrentCell = null;

				// For example, "Strategy Name" becomes "StrategyName", and "Project Plan Group"
				// becomes "ProjectPlanGroup" and is then mapped to "PlannerName".
				columnName = columnName.Replace(" ", "");
				if (columnName.EqualsIgnoreCase("ProjectPlanGroup"))
				{
					columnName = "PlannerName";
				}

				String searchText = _SearchTextBox.Text.ToSafeString().ToLower();
				foreach (DataGridViewRow row in this._PlanListDataGridView.Rows)
				{
					if (row.Cells[columnName].Value.ToSafeString().ToLower().Contains(searchText))
					{
						row.Visible = true;
					}
					else
					{
						row.Visible = false;
					}
				} // end for each
			}
			catch (Exception ex)
			{
				ex.DisplayException(this);
			}
		}
		#endregion //Control EventHandlers

		#region Helper methods

		/// <summary>
		/// The steps must stay in this order. Load fills the planner's strategy, the rebuilt
		/// base-year table seeds the state matrix, and proxy plans are built only when that loaded
		/// strategy has no plans.
		/// </summary>
		private void OpenPlanDesign(VELVATEC.Roadsoft.Road.OM.Strategy.Strategy strategy)
		{
			try
			{
				Cursor.Current = Cursors.WaitCursor;

				// A null Planner marks a new group; a Planner set by the Open path is flagged as
				// already saved.
				if (this._PlanDataManager.Planner == null)
				{
					// just in case we come here and the user has not

					// enter a new name or save so forth, we still want
					// to save it as a new planner
					this._PlanDataManager.Planner = new Planner();
					this._PlanDataManager.Planner.NewAndUnsaved = true;
				}
				else
				{
					this._PlanDataManager.Planner.NewAndUnsaved = false;
				}

				this._PlanDataManager.Planner.Load(strategy, Strategy.LoadType.Full);
				
				this._StrategyDataManager = new StrategyDataManager(_ViewManager, _Settings);
				this._StrategyDataManager.Strategy = strategy;
				DataTable aNewBaseYearBRATETOR;
				// The BRATETOR table is rebuilt at the base year for this strategy and is used to seed
				// the planner's state matrix.
				this._StrategyDataManager.RebuildBRATETORAtBaseYear(out aNewBaseYearBRATETOR);
				// The state matrix is seeded from the table returned through the out parameter, so
				// the rebuild must run first.
				this._PlanDataManager.Planner.InitializeStateMatrix(aNewBaseYearBRATETOR);

				// Check to see if need to build the proxy plans
				if (this._PlanDataManager.Planner.Strategy.Plans.IsEmpty())
				{
					// Build the proxy plans
					this._PlanDataManager.BuildProxyPlans(strategy, false);
				}

				// Set the current plan to the first plan
				Plan currentPlan = this._PlanDataManager.Planner.Strategy.Plans.OrderBy(x => x.Subtype.RoadOM.Description)
					.ThenBy(x => x.Year)
					.ThenBy(x => x.Treatment.MinTrig)
					.ThenBy(x => x.Treatment.MaxTrig)
					.FirstOrDefault();

				// The starting plan is the first after sorting by subtype description, then year,
				// then minimum and maximum trigger; it is null when there are no plans.
				this._PlanDataManager.CurrentPlan = currentPlan;
				// Show the dialog
				using (PlannerDesignDockParent pForm = new PlannerDesignDockParent(_ViewManager, this._PlanDataManager))
				{
					// The cursor is reset before the modal window opens, because this method does
					// not continue until that window closes.
					Cursor.Current = Cursors.Default;
					pForm.ShowDialog(this);

					//dispose of the now null, reset all

					this._PlanDataManager.Planner = null;
					this._PlanDataManager = new PlannerDataManager(this._RoadModuleManager, this._Settings);
					GC.Collect();
				}
			}
			catch (Exception ex)
			{
				// A failure also clears Planner, so the next call treats its planner as new.
				this._PlanDataManager.Planner = null;
				ex.DisplayException(this);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// DataSource is set to null first, so the grid drops the old binding and builds its rows
		/// from the newly fetched list; the search is then reapplied to the new rows.
		/// </summary>
		private void RefreshForm()
		{
			this._PlanListDataGridView.DataSource = null;
			this._PlanListDataGridView.DataSource = VELVATEC.Roadsoft.Road.OM.Strategy.Planner.GetList();
			this._PlanListDataGridView.Refresh();

			FilterThePlanList();
		}
		#endregion Helper methods

		#region Windows Form Designer generated code

		/// <summary>
		/// Designer layout: toolbar and hint in row 0, divider in row 1, the search label, combo
		/// and box in row 2, and the grid filling row 4; the PlannerID and StrategyID columns are
		/// hidden.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PlannerManagerForm));
			this._tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this._ToolStrip = new System.Windows.Forms.ToolStrip();
			this._NewPlanButton = new System.Windows.Forms.ToolStripButton();
			this._OpenPlanButton = new System.Windows.Forms.ToolStripButton();
			this._DeletePlanButton = new System.Windows.Forms.ToolStripButton();
			this._PlanListDataGridView = new System.Windows.Forms.DataGridView();
			this.PlannerName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.StrategyName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.LastModified = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Memo = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.PlannerID = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.StrategyID = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this._DividerPanel = new System.Windows.Forms.Panel();
			this._SearchTextBox = new DALRINOR.WinForms.Controls.SearchTextBox();
			this.label1 = new System.Windows.Forms.Label();
			this._SearchCombo = new System.Windows.Forms.ComboBox();
			this.Hint_Label = new System.Windows.Forms.Label();
			this._NewButtonContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this._StrategyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._FilterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._tableLayoutPanel.SuspendLayout();
			this._ToolStrip.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._PlanListDataGridView)).BeginInit();
			this._NewButtonContextMenuStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// _tableLayoutPanel
			// 
			this._tableLayoutPanel.ColumnCount = 5;
			this._tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 70F));
			this._tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._tableLayoutPanel.Controls.Add(this._ToolStrip, 0, 0);
			this._tableLayoutPanel.Controls.Add(this._PlanListDataGridView, 0, 4);
			this._tableLayoutPanel.Controls.Add(this._DividerPanel, 0, 1);
			this._tableLayoutPanel.Controls.Add(this._SearchTextBox, 3, 2);
			this._tableLayoutPanel.Controls.Add(this.label1, 0, 2);
			this._tableLayoutPanel.Controls.Add(this._SearchCombo, 1, 2);
			this._tableLayoutPanel.Controls.Add(this.Hint_Label, 4, 0);
			this._tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this._tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
			this._tableLayoutPanel.Name = "_tableLayoutPanel";
			this._tableLayoutPanel.RowCount = 5;
			this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._tableLayoutPanel.Size = new System.Drawing.Size(1027, 516);
			this._tableLayoutPanel.TabIndex = 2;
			// 
			// _ToolStrip
			// 
			this._tableLayoutPanel.SetColumnSpan(this._ToolStrip, 3);
			this._ToolStrip.Dock = System.Windows.Forms.DockStyle.None;
			this._ToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this._ToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this._NewPlanButton,
			this._OpenPlanButton,
			this._DeletePlanButton});
			this._ToolStrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
			this._ToolStrip.Location = new System.Drawing.Point(0, 0);
			this._ToolStrip.Name = "_ToolStrip";
			this._ToolStrip.Padding = new System.Windows.Forms.Padding(2, 2, 2, 2);
			this._ToolStrip.Size = new System.Drawing.Size(137, 30);
			this._ToolStrip.TabIndex = 17;
			// 
			// _NewPlanButton
			// 
			this._NewPlanButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._NewPlanButton.Margin = new System.Windows.Forms.Padding(2);
			this._NewPlanButton.Name = "_NewPlanButton";
			this._NewPlanButton.Size = new System.Drawing.Size(35, 22);
			this._NewPlanButton.Text = "New";
			this._NewPlanButton.ToolTipText = "Add new project plan group";
			this._NewPlanButton.Click += new System.EventHandler(this._NewPlanButton_Click);
			// 
			// _OpenPlanButton
			// 
			this._OpenPlanButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._OpenPlanButton.Margin = new System.Windows.Forms.Padding(2);
			this._OpenPlanButton.Name = "_OpenPlanButton";
			this._OpenPlanButton.Size = new System.Drawing.Size(40, 22);
			this._OpenPlanButton.Text = "Open";
			this._OpenPlanButton.ToolTipText = "Open selected project plan group";
			this._OpenPlanButton.Click += new System.EventHandler(this._OpenPlanButton_Click);
			// 
			// _DeletePlanButton
			// 
			this._DeletePlanButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._DeletePlanButton.Name = "_DeletePlanButton";
			this._DeletePlanButton.Padding = new System.Windows.Forms.Padding(2);
			this._DeletePlanButton.Size = new System.Drawing.Size(48, 23);
			this._DeletePlanButton.Text = "Delete";
			this._DeletePlanButton.ToolTipText = "Delete selected project plan group";
			this._DeletePlanButton.Click += new System.EventHandler(this._DeletePlanButton_Click);
			// 
			// _PlanListDataGridView
			// 
			this._PlanListDataGridView.AllowUserToAddRows = false;
			this._PlanListDataGridView.AllowUserToDeleteRows = false;
			this._PlanListDataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
			this._PlanListDataGridView.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
			this._PlanListDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this._PlanListDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
			this.PlannerName,
			this.StrategyName,
			this.LastModified,
			this.Memo,
			this.PlannerID,
			this.StrategyID});
			this._tableLayoutPanel.SetColumnSpan(this._PlanListDataGridView, 5);
			this._PlanListDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
			this._PlanListDataGridView.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
			this._PlanListDataGridView.Location = new System.Drawing.Point(3, 70);
			this._PlanListDataGridView.MultiSelect = false;
			this._PlanListDataGridView.Name = "_PlanListDataGridView";
			this._PlanListDataGridView.ReadOnly = true;
			this._PlanListDataGridView.RowHeadersVisible = false;
			this._PlanListDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this._PlanListDataGridView.Size = new System.Drawing.Size(1021, 443);
			this._PlanListDataGridView.TabIndex = 10;
			this._PlanListDataGridView.DoubleClick += new System.EventHandler(this._PlanListDataGridView_DoubleClick);
			// 
			// PlannerName
			// 
			this.PlannerName.DataPropertyName = "PlanName";
			this.PlannerName.HeaderText = "Project Plan Group";
			this.PlannerName.Name = "PlannerName";
			this.PlannerName.ReadOnly = true;
			this.PlannerName.ToolTipText = "The name of the saved project plan group";
			this.PlannerName.Width = 85;
			// 
			// StrategyName
			// 
			this.StrategyName.DataPropertyName = "StrategyName";
			this.StrategyName.HeaderText = "Strategy/Filter Name";
			this.StrategyName.Name = "StrategyName";
			this.StrategyName.ReadOnly = true;
			this.StrategyName.ToolTipText = "The strategy associated with this project plan group or, if no strategy, the filter used to create this project plan group";
			this.StrategyName.Width = 118;
			// 
			// LastModified
			// 
			this.LastModified.DataPropertyName = "LastModified";
			this.LastModified.HeaderText = "Last Modified";
			this.LastModified.Name = "LastModified";
			this.LastModified.ReadOnly = true;
			this.LastModified.ToolTipText = "The date the project plan group was last updated";
			this.LastModified.Width = 87;
			// 
			// Memo
			// 
			this.Memo.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.Memo.DataPropertyName = "Memo";
			this.Memo.HeaderText = "Project Plan Group Memo";
			this.Memo.Name = "Memo";
			this.Memo.ReadOnly = true;
			this.Memo.ToolTipText = "Notes associated with this project plan group";
			// 
			// PlannerID
			// 
			this.PlannerID.DataPropertyName = "PlannerID";
			this.PlannerID.HeaderText = "PlannerID";
			this.PlannerID.Name = "PlannerID";
			this.PlannerID.ReadOnly = true;
			this.PlannerID.Visible = false;
			this.PlannerID.Width = 79;
			// 
			// StrategyID
			// 
			this.StrategyID.DataPropertyName = "StrategyID";
			this.StrategyID.HeaderText = "StrategyID";
			this.StrategyID.Name = "StrategyID";
			this.StrategyID.ReadOnly = true;
			this.StrategyID.Visible = false;
			this.StrategyID.Width = 82;
			// 
			// _DividerPanel
			// 
			this._DividerPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this._tableLayoutPanel.SetColumnSpan(this._DividerPanel, 5);
			this._DividerPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this._DividerPanel.Location = new System.Drawing.Point(3, 33);
			this._DividerPanel.Name = "_DividerPanel";
			this._DividerPanel.Size = new System.Drawing.Size(1021, 4);
			this._DividerPanel.TabIndex = 0;
			// 
			// _SearchTextBox
			// 
			this._SearchTextBox.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._SearchTextBox.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._tableLayoutPanel.SetColumnSpan(this._SearchTextBox, 2);
			this._SearchTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._SearchTextBox.Location = new System.Drawing.Point(216, 43);
			this._SearchTextBox.MinimumSize = new System.Drawing.Size(100, 21);
			this._SearchTextBox.Name = "_SearchTextBox";
			this._SearchTextBox.SearchPrompt = "Project plan group search: Enter text to search for in the \"Search By:\" column...";
			this._SearchTextBox.Size = new System.Drawing.Size(808, 21);
			this._SearchTextBox.TabIndex = 13;
			this._SearchTextBox.Search += new System.EventHandler(this._SearchTextBox_Search);
			// 
			// label1
			// 
			this.label1.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(3, 47);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(59, 13);
			this.label1.TabIndex = 14;
			this.label1.Text = "Search By:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _SearchCombo
			// 
			this._SearchCombo.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._tableLayoutPanel.SetColumnSpan(this._SearchCombo, 2);
			this._SearchCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._SearchCombo.FormattingEnabled = true;
			this._SearchCombo.Location = new System.Drawing.Point(68, 43);
			this._SearchCombo.Name = "_SearchCombo";
			this._SearchCombo.Size = new System.Drawing.Size(142, 21);
			this._SearchCombo.TabIndex = 15;
			this._SearchCombo.SelectedIndexChanged += new System.EventHandler(this._SearchCombo_SelectedIndexChanged);
			// 
			// Hint_Label
			// 
			this.Hint_Label.AutoSize = true;
			this.Hint_Label.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Hint_Label.Location = new System.Drawing.Point(286, 0);
			this.Hint_Label.Name = "Hint_Label";
			this.Hint_Label.Size = new System.Drawing.Size(738, 30);
			this.Hint_Label.TabIndex = 16;
			this.Hint_Label.Text = "To view or edit a saved project plan group, select it in the list and click Open.\r\nClick the New button to start a new project plan group,";
			this.Hint_Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _NewButtonContextMenuStrip
			// 
			this._NewButtonContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this._StrategyToolStripMenuItem,
			this._FilterToolStripMenuItem});
			this._NewButtonContextMenuStrip.Name = "_DefaultsContextMenuStrip";
			this._NewButtonContextMenuStrip.Size = new System.Drawing.Size(151, 48);
			// 
			// _StrategyToolStripMenuItem
			// 
			this._StrategyToolStripMenuItem.Name = "_StrategyToolStripMenuItem";
			this._StrategyToolStripMenuItem.Size = new System.Drawing.Size(150, 22);
			this._StrategyToolStripMenuItem.Text = "Using Strategy";
			this._StrategyToolStripMenuItem.Click += new System.EventHandler(this._StrategyToolStripMenuItem_Click);
			// 
			// _FilterToolStripMenuItem
			// 
			this._FilterToolStripMenuItem.Name = "_FilterToolStripMenuItem";
			this._FilterToolStripMenuItem.Size = new System.Drawing.Size(150, 22);
			this._FilterToolStripMenuItem.Text = "Using Filter";
			this._FilterToolStripMenuItem.Click += new System.EventHandler(this._FilterToolStripMenuItem_Click);
			// 
			// PlannerManagerForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1027, 516);
			this.Controls.Add(this._tableLayoutPanel);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MinimizeBox = false;
			this.Name = "PlannerManagerForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Project Plan Groups";
			this.Load += new System.EventHandler(this.PlannerManagerForm_Load);
			this._tableLayoutPanel.ResumeLayout(false);
			this._tableLayoutPanel.PerformLayout();
			this._ToolStrip.ResumeLayout(false);
			this._ToolStrip.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._PlanListDataGridView)).EndInit();
			this._NewButtonContextMenuStrip.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
