/*
 * Lists projects or routine maintenance records in a grid and links them to the map and the edit
 * dialogs. The constructor sets the mode, which decides labels, multi-select and which actions the
 * Select button and double-click take. The owner must assign ProjectDataView before calling
 * PopulateDataGridView, which binds that view and configures the columns the first time. Check
 * state lives in each row's IsSelected field and is read back by GetSelectedProjects_AsTable. Map
 * actions go through SelectSegments or SelectMultipleSegments, which select and zoom on the active
 * layer and raise SelectionChanged, while completed edits raise DataChanged and re-segment modes
 * raise ResegmentWanted.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

using DALRINOR.Common.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.WinForms.Controls;
using DALRINOR.Roadsoft.Shared.PCL;

using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Road.OM;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Road.Properties;

using VELVATEC.Tatuk;

namespace VELVATEC.Roadsoft.Road
{

	public partial class ProjectGridForm : RSLDCBaseDockableForm
	{
		#region Constructor, Destructor
		internal ProjectGridForm(ViewManager viewManager, ProjectSearchMode formMode)
		{
			InitializeComponent();

			_SelectButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.accept;
			_ViewOnMapButton.Image = Properties.Resources.map_go;

			DALRINOR.WinForms.Controls.Utilities.SetDataGridViewResizableDefaults(_ProjectsDataGridView);

			_FormMode = formMode;

			_ViewManager = viewManager;
			_IsLoaded = false;

			// Select and ReSegment modes remove the right-click menu and force single-row
			// selection, because their actions work on one record; Reports modes keep multi-select
			// so rows can be checked in bulk.
			switch (_FormMode)
			{
				case ProjectSearchMode.ProjectReports:   // project reports: selectable list, no controls
					TabText = "Projects";
					_SelectButton.Text = "View";
					_LabelHint.Text = "Right-click for selection options. Double-click to view/edit project. Click column header to sort.";
					break;
				case ProjectSearchMode.ProjectSelect:    // project select: selectable, can pick single
					_ProjectsDataGridView.ContextMenuStrip = null;
					_ProjectsDataGridView.MultiSelect = false;
					TabText = "Projects";
					_SelectButton.Text = "Open/Edit";
					_LabelHint.Text = "Double-click to Open/Edit project. Click column header to sort.";
					break;
				case ProjectSearchMode.ProjectReSegment: // project reSegment: selectable, pick single
					_ProjectsDataGridView.ContextMenuStrip = null;
					_ProjectsDataGridView.MultiSelect = false;
					TabText = "Projects";
                    _ViewOnMapButton.Visible = false;
                    _SelectButton.Text = "Edit Project Segment Selection";
					_LabelHint.Text = "Double-click to select the project to re-segment to the current map selection. Click column header to sort.";
					break;
				case ProjectSearchMode.RMaintReports:   // routine maintenance reports: selectable list, no controls
					TabText = "Routine Maintenance";
					_SelectButton.Text = "View";
					_LabelHint.Text = "Right-click for selection options. Double-click to view/edit project. Click column header to sort.";
					break;
				case ProjectSearchMode.RMaintSelect:    // routine maintenance select: selectable, can pick single
					_ProjectsDataGridView.ContextMenuStrip = null;
					_ProjectsDataGridView.MultiSelect = false;
					TabText = "Routine Maintenance";
					_SelectButton.Text = "Open/Edit";
					_LabelHint.Text = "Double-click to Open/Edit routine maintenance. Click column header to sort.";
					break;
				case ProjectSearchMode.RMaintReSegment: // routine maintenance reSegment: selectable, pick single
					_ProjectsDataGridView.ContextMenuStrip = null;
					_ProjectsDataGridView.MultiSelect = false;
					TabText = "Routine Maintenance";
					_ViewOnMapButton.Visible = false;
                    _SelectButton.Text = "Edit Routine Maintenance Segment Selection";
					_LabelHint.Text = "Double-click to select the routine maintenance to re-segment to the current map selection. Click column header to sort.";
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// True for the three routine maintenance modes and false for the three project modes.
		/// </summary>
		private bool IsRoutineMaintenance
		{
			get { return (_FormMode == ProjectSearchMode.RMaintReports || _FormMode == ProjectSearchMode.RMaintReSegment || _FormMode == ProjectSearchMode.RMaintSelect); }
		}
		#endregion Constructor, Destructor
		#region Properties

		/// <summary>
		/// Returns 0 when no row is highlighted or the row is not bound to a DataRowView; callers
		/// treat 0 as nothing to act on.
		/// </summary>
		public int SelectedID
		{
			get
			{
				int id = 0;
				if (_ProjectsDataGridView.SelectedRows.Count > 0)
				{
					DataRowView drv = _ProjectsDataGridView.SelectedRows[0].DataBoundItem as DataRowView;
					if (drv != null)
					{
						id = int.Parse(drv["ID"].ToString());
					}
				}
				return id;
			}
		}

		/// <summary>
		/// Must be set before PopulateDataGridView, UpdateRecordLabel, the check/uncheck-all
		/// handlers or GetSelectedProjects_AsTable run, since each dereferences it directly.
		/// </summary>
		public DataView ProjectDataView
		{
			get { return _ProjectDataView; }
			set { _ProjectDataView = value; }
		}

		public string RowFilter
		{
			get { return _RowFilter; }
			set { _RowFilter = value; }
		}
		
		#endregion Properties
		#region Events raised by this form

		public event EventHandler SelectionChanged;
		public void OnSelectionChanged()
		{
			// The delegate is copied to a local first so a handler removed between the null check
			// and the call cannot cause a null invocation.
			EventHandler eh = SelectionChanged;
			if (eh != null)
			{
				eh(this, EventArgs.Empty);
			}
		}

		public event EventHandler DataChanged;
		public void OnDataChanged()
		{
			EventHandler eh = DataChanged;
			if (eh != null)
			{
				eh(this, EventArgs.Empty);
			}
		}

        public event EventHandler ResegmentWanted;
        public void OnResegmentWanted()
        {
            EventHandler eh = ResegmentWanted;
            if (eh != null)
            {
                eh(this, EventArgs.Empty);
            }
        }

		#endregion Events raised by this form
		#region Events handled by this form

		private void Form_Load(object sender, EventArgs e)
		{
			// Without Edit permission on the Road module, the button is disabled in every mode,
			// including re-segment. Double-click honours the same enabled state.
			bool bHasPermissions = (CoreUtils.GlobalUserInfo[RoadsoftModuleType.Road] == ModulePermissions.Edit);
			_SelectButton.Enabled = bHasPermissions;
		}

		private void Form_Shown(object sender, EventArgs e)
		{

		}
	
        private void _CheckAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Iterates the underlying table rather than the view, so rows hidden by the view's
                // filter are checked too.
                foreach (DataRow row in _ProjectDataView.Table.Rows)
                {
                    row["IsSelected"] = true;
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _CheckHighlightedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in _ProjectsDataGridView.SelectedRows)
            {
                // Writing the cell value lets the grid push the change into the bound IsSelected
                // field.
                row.Cells["selectedColumn"].Value = true;
            }
        }

        private void _ProjectsDataGridView_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // RowIndex is -1 for the column header row, so header double-clicks (used for sorting)
            // are ignored.
            if (e.RowIndex >= 0 && _SelectButton.Enabled)
            {
                _SelectButton_Click(null, EventArgs.Empty);
            }
        }

        private void _SelectButton_Click(object sender, EventArgs e)
        {
            try
            {
                int id = SelectedID;
                if (id == 0)
                    return;

                // The scroll position is captured before the edit dialog opens so EnsureVisibleRow
                // can put the grid back where it was after DataChanged handlers refresh it.
                int currentlyVisibleRows = _ProjectsDataGridView.DisplayedRowCount(false),
                    currentFirstDisplayedRowIndex = _ProjectsDataGridView.FirstDisplayedScrollingRowIndex;

                //edit
                if (_FormMode == ProjectSearchMode.ProjectReports || _FormMode == ProjectSearchMode.ProjectSelect)
                {
                    // SelectSegments runs before EditProject because it sets _SegsFilteredOut,
                    // which is passed into the edit dialog.
                    Project p = new Project(id);
                    //validate segs
                    this.SelectSegments(id);

                    if (ProjectAddEditForm.EditProject(_ViewManager, p, _SegsFilteredOut))
                    {
                         OnDataChanged();
                        // ensure selected id visible                

                        this.EnsureVisibleRow(id, currentlyVisibleRows, currentFirstDisplayedRowIndex);
                    }
                }
                else if (_FormMode == ProjectSearchMode.RMaintReports || _FormMode == ProjectSearchMode.RMaintSelect)
                {
                    // The loaded record is handed to SelectSegments so it is not loaded a second
                    // time.
                    RoutineMaintenance rm = RoutineMaintenance.LoadByID(id);
                    //validate segs
                    this.SelectSegments(id, rm);

                    using (RoutineMaintenanceEditForm rmForm = new RoutineMaintenanceEditForm(rm))
                    {
                        if (rmForm.ShowDialog() == DialogResult.OK)
                        {
                            if (rmForm.DataStatus == RoutineMaintenanceEditForm.DATA_STATUS.DATA_EDITED) //save
                                RoutineMaintenance.Save(rm, CoreUtils.GlobalUserInfo.SessionID);
                            else if (rmForm.DataStatus == RoutineMaintenanceEditForm.DATA_STATUS.REMOVE_REQUEST) //remove
                                RoutineMaintenance.DeleteFromDatabase(rm);

		                    // Raised after any OK result, including one where DataStatus is
		                    // neither edited nor remove-requested.
		                    OnDataChanged();
		                    // ensure selected id visible
		                    this.EnsureVisibleRow(id, currentlyVisibleRows, currentFirstDisplayedRowIndex);
                        }
                    }
                }
                else if (_FormMode == ProjectSearchMode.RMaintReSegment || _FormMode == ProjectSearchMode.ProjectReSegment)
                {
                    // Re-segment modes do no editing here; the subscriber handles the
                    // re-segmenting.
                    OnResegmentWanted();                   
                }

            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _UnCheckAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            foreach (DataRow row in _ProjectDataView.Table.Rows)
            {
                row["IsSelected"] = false;
            }
        }

        private void _UnCheckHighlightedProjectsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in _ProjectsDataGridView.SelectedRows)
            {
                row.Cells["selectedColumn"].Value = false;
            }
        }

        private void _ViewOnMapButton_Click(object sender, EventArgs e)
        {
            // In ProjectReports a menu at the cursor offers applying the highlighted project or
            // all checked projects; every other mode applies the highlighted record directly.
            if (_FormMode == ProjectSearchMode.ProjectReports)
            {
                _ViewOnMapContextMenuStrip.Show(Cursor.Position);
            }
            else
            {
                _ViewSelectedOnMapButton_Click(sender, e);
            }
        }

        private void _ViewSelectedOnMapButton_Click(object sender, EventArgs e)
        {
            try
            {
                int id = this.SelectedID;
                if (id == 0)
                    return;

                SelectSegments(id);
            }
            catch (Exception ex)
            {                
                CommonUtils.DisplayException(ex, this);
            }
        }
        private void _ViewMultipleOnMapButton_Click(object sender, EventArgs e)
        {
            try
            {
                SelectMultipleSegments(GetSelectedProjects_AsTable());
            }
            catch (Exception ex)
            {               
                CommonUtils.DisplayException(ex, this);
            }
        }
		#endregion Events handled by this form

		#region Helper Methods
		/// <summary>
		/// Finds the row by comparing each row's ID cell text with the ID's text. If the row lies
		/// within the old window it restores the old first row, otherwise it scrolls to the row.
		/// Example: firstVisible 10 and countVisible 5 keep the scroll at 10 for indexes 10 through
		/// 15, while index 20 scrolls to 20.
		/// </summary>
		private void EnsureVisibleRow(int id, int countVisible, int firstVisible)
		{
			DataGridViewRow rowToCheck = _ProjectsDataGridView.Rows
				.Cast<DataGridViewRow>()
				.Where(r => r.Cells["ID"].Value.ToString().Equals(id.ToSafeString()))
				.FirstOrDefault();

			if (rowToCheck == null)
				return;

			var index = rowToCheck.Index;

			if (index > -1 && index >= 0 && index < _ProjectsDataGridView.RowCount)
			{
				// make either selected or index visible (priority to row index)
				if (index >= firstVisible && index <= (firstVisible + countVisible))
				{
					_ProjectsDataGridView.FirstDisplayedScrollingRowIndex = firstVisible;
				}
				else
				{
					_ProjectsDataGridView.FirstDisplayedScrollingRowIndex = index;
				}
				// The row is highlighted in both cases so SelectedID points at the edited record
				// again.
				_ProjectsDataGridView.Rows[index].Selected = true;
			}
		}
	
		#endregion Helper Methods

		/// <summary>
		/// Reads from ToTable of the view, so only rows passing the current filter are returned
		/// even if hidden rows were checked. Every IsSelected and ID value must unbox to bool and
		/// int.
		/// </summary>
		public DataTable GetSelectedProjects_AsTable()
		{
			var output = new DataTable();
			output.Columns.Add("ID", typeof(int));

			foreach (DataRow row in _ProjectDataView.ToTable().Rows)
			{
				if ((bool)row["IsSelected"])
				{
					output.Rows.Add((int)row["ID"]);
				}
			}
			return output;
		}

		/// <summary>
		/// Every call rebinds the view and refreshes the count; column setup runs only on the first
		/// call, guarded by _IsLoaded.
		/// </summary>
		public void PopulateDataGridView()
		{
			try
			{
				UpdateRecordLabel();
				_ProjectsDataGridView.DataSource = _ProjectDataView;

				if (!_IsLoaded)
				{
					// Set primary key column(s) to invisible
					_ProjectsDataGridView.Columns["ID"].Visible = false;
					_ProjectsDataGridView.AllowUserToResizeColumns = true;
					foreach (DataGridViewColumn col in _ProjectsDataGridView.Columns)
					{
						// These code and date columns are hidden while the display-formatted
						// columns named with spaces stay visible.
						if (col.Name.EqualsIgnoreCase("StatusCode") || col.Name.EqualsIgnoreCase("TreatmentCode") || col.Name.EqualsIgnoreCase("ProjectNum") ||
							col.Name.EqualsIgnoreCase("StartDate") || col.Name.EqualsIgnoreCase("FinishDate") || col.Name.EqualsIgnoreCase("StartYear") || col.Name.EqualsIgnoreCase("FinishYear")
							|| col.Name.EqualsIgnoreCase("SurfSubTypeCode"))
						{
							col.Visible = false;
						}
                        // Only the check box column is editable, and it is shown only in the two
                        // Reports modes where checking has a use.
                        if (col.Name.EqualsIgnoreCase("selectedColumn"))
                        {
                            col.ReadOnly = false;
                            col.Visible =  (_FormMode == ProjectSearchMode.ProjectReports || _FormMode == ProjectSearchMode.RMaintReports);
                            col.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                        }
                        else
                        {
                            col.ReadOnly = true;
                        }

						// "C2" formats as currency with two decimals and "d" as a short date, both
						// using the current culture.
						if (col.Name.EqualsIgnoreCase("Total Costs") || col.Name.EqualsIgnoreCase("Est. Costs"))
						{
							col.DefaultCellStyle.Format = "C2";
							col.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
						}
						else if (col.Name.EqualsIgnoreCase("Start Date") || col.Name.EqualsIgnoreCase("Finish Date"))
						{
							col.DefaultCellStyle.Format = "d";
						}
						if (col.Name.EqualsIgnoreCase("Treatment"))
						{
							// The width is doubled or tripled from its auto-sized value only once,
							// since this block runs on the first population only.
							col.Width = col.Width * 2;
						}
						if (col.Name.EqualsIgnoreCase("Location"))
						{
							col.Width = col.Width * 3;
						}
					}

					_ProjectsDataGridView.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
					// The grid itself is editable so the check box column can change, while every
					// other column stays read-only from the loop above.
					_ProjectsDataGridView.ReadOnly = false;
					_IsLoaded = true;
				}
			}
			catch (Exception ex)
			{
                CommonUtils.DisplayException(ex, this);
			}
		}

		public void UpdateRecordLabel()
		{
			// ToTable copies only rows passing the view's filter, so 12 visible rows give "12
			// Records".
			_CountLabel.Text = _ProjectDataView.ToTable().Rows.Count.ToString() + " Records";
		}

		#region Private Methods
		
		private void SelectSegments(int id, RoutineMaintenance rm)
		{
			// Reset on every call so a previous record's result never carries over.
			_SegsFilteredOut = false;
			IEnumerable<int> values = null;

			// Project modes get UIDs by ID; routine maintenance modes load the record when none
			// was passed.
			if (_FormMode == ProjectSearchMode.ProjectReports || _FormMode == ProjectSearchMode.ProjectSelect || _FormMode == ProjectSearchMode.ProjectReSegment)
			{
				values = Project.GetSegmentUIDs(id);
			}
			else  // routine maintenance
			{
				if (rm == null)
				{
					rm = RoutineMaintenance.LoadByID(id);
				}
				values = rm.Segments.Select(segment => segment.UID);
			}
			_ViewManager.CurrentView.ActiveLayer.SelectShapes(values, true);
			_ViewManager.CurrentView.ActiveLayer.ZoomToSelection();
            // A FilterBuilder ID other than 0 means the layer is filtered, so fewer selected UIDs
            // than requested shows some segments were filtered out; for example 8 UIDs with 6
            // selected sets the flag true.
            if (_ViewManager.CurrentView.ActiveLayer.FilterBuilder.ID != 0)
            {
                _SegsFilteredOut = values.Count() > _ViewManager.CurrentView.ActiveLayer.SelectedUIDs.Count();
            }
			OnSelectionChanged();
		}

		private void SelectMultipleSegments(DataTable ids)
		{
			// An empty table selects nothing and raises no SelectionChanged.
			if (ids.Rows.Count > 0)
			{
				IEnumerable<int> values = Project.GetSegmentUIDs(ids);

				_ViewManager.CurrentView.ActiveLayer.SelectShapes(values, true);
				_ViewManager.CurrentView.ActiveLayer.ZoomToSelection();
				OnSelectionChanged();
			}
		}

		/// <summary>
		/// Passing null makes the routine maintenance path load the record itself.
		/// </summary>
		private void SelectSegments(int id)
		{
			SelectSegments(id, null);
		}
		
		#endregion Private Methods
	}
}
