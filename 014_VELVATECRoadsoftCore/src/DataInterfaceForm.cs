/*
 * Shows the assets of one map layer in a grid and lets the user choose which fields appear in it.
 * The fields come from a checkable list whose order can be changed by dragging, and Apply reloads
 * the grid through a stored procedure. That reload is narrowed by the module's filter builder and,
 * when the box is ticked, by the assets that were selected when the form opened. Right-click and
 * double-click build a queue of (ID, SubAssetID) keys, and each queued key is mirrored as 1 in the
 * grid's IsSelected column, which drives the row colours. The queue, the highlighted rows or the
 * whole grid then feed map selection, reports and, in work-order mode, mass work-order creation,
 * each by copying keys into a SQL Server temp table on one open connection; file export writes the
 * whole grid. Load snapshots the filter builder's criteria and closing restores them, so a filter
 * built here lasts only while the form is open unless a saved filter is picked.
 */
using DALRINOR.Common;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Entity.Storage.TSQL;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.WinForms.Controls;
using DALRINOR.Common.WinForms;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.Core.Filter;
using VELVATEC.Roadsoft.Core.Reports;
using VELVATEC.Roadsoft.Shared;
using DB = VELVATEC.Common.DB;

namespace VELVATEC.Roadsoft.Core
{
    public partial class DataInterfaceForm : RSLDCBaseForm
    {
        #region Private Fields
        /// <summary>
        /// When true, Form_Load and Form_Shown return before loading the dataset or the grid; the
        /// NotLoaded property exposes it to callers.
        /// </summary>
        private bool _NotLoading = false;
        private ModuleManagerBase _ModuleManager;
        /// <summary>
        /// Captured in the constructor from the grid's default cell style, so SetDefaultRowColour
        /// can put a row back to its normal look after it leaves the queue.
        /// </summary>
        private Color _DefaultBackColor;
        private Color _DefaultSelectionBackColor;
        /// <summary>
        /// Row colours for queued rows, applied in RowPrePaint whenever a grid row's IsSelected
        /// value is 1.
        /// </summary>
        private Color _QueueBackColor = Color.LightBlue;
        private Color _QueueSelectionBackColor = Color.CadetBlue;
        /// <summary>
        /// Rows with an open work order use this colour in both states, so the highlight does not
        /// hide the warning; it matches the DarkKhaki legend label set in the designer.
        /// </summary>
        private Color _OpenWorkOrderBackColor = Color.DarkKhaki;
        private Color _OpenWorkOrderSelectionBackColor = Color.DarkKhaki;
        /// <summary>
        /// Copy of the "Limit to Original Dataset" checkbox, read by PopulateGridDataTable to
        /// decide whether to join the #Assets temp table.
        /// </summary>
        private bool _LimitedDataset = false;
        /// <summary>
        /// Remembers which source was chosen for map selection, because with QuickLoad the
        /// selection runs later, from ViewerForm_Shown.
        /// </summary>
        private bool _FromHighlighted = false;
        /// <summary>
        /// View over _FieldsDT; the search box sets its RowFilter, and the check, uncheck and drag
        /// handlers edit rows through its Table, so hidden rows are changed as well.
        /// </summary>
        private DataView _FieldsDataView;
        private DataTable _FieldsDT;
        /// <summary>
        /// IDs of the assets selected when the form loaded, from the constructor's table or from
        /// GetDataTableOfSelectedIDs; null or empty means there is nothing to limit to.
        /// </summary>
        private DataTable _OriginalDataTable;

        /// <summary>
        /// Result of the last reload; the grid binds to it, and its IsSelected column holds 1 for
        /// queued rows and 0 for all others.
        /// </summary>
        private DataTable _GridDataTable;
        /// <summary>
        /// The queue, keyed on (ID, SubAssetID) so that Rows.Contains and Rows.Find work on the
        /// pair. It is rebuilt empty after every grid reload.
        /// </summary>
        private DataTable _QueueDataTable;
        private IModuleSettings _UserSettings;
        /// <summary>
        /// Deep copy, made in Form_Load, of the filter builder's criteria. FormClosing puts it back
        /// whenever the criteria string has changed.
        /// </summary>
        private BindingList<FilterCriteria> _OriginalFilterBuilderList;
        private short _OriginalFilterID;
        private string _OriginalCriteriaString;
        private ReportEngine _ReportEngine;
        /// <summary>
        /// Set by AppendYears when a rating-history field is selected; PopulateGridDataTable then
        /// builds the PASER pivot table and queries it in place of the layer view.
        /// </summary>
        private bool _RoadPivot = false;
        /// <summary>
        /// Switches the form into work-order mode: it adds the OpenWO column and the
        /// open-work-order join, swaps the buttons, and blocks queuing of rows that already have an
        /// open work order.
        /// </summary>
        private bool _GenerateWorkOrders = false;

        /// <summary>
        /// Target for the "From Queue" and "From Highlighted" menu items, set just before that menu
        /// is shown.
        /// </summary>
        private SelectionHandler SelectionAction;
        private RSMapLayer _MapLayer;
        #endregion

        #region Constructors
        /// <summary>
        /// Starts the form at 90% of the screen's working area, so a 1080-pixel-high working area
        /// gives a height of 972. The map layer has to be assigned before the caption is built from
        /// its DisplayName.
        /// </summary>
        public DataInterfaceForm(ModuleManagerBase moduleManager, IModuleSettings settings, bool generateWorkOrders = false)
        {
            InitializeComponent();

            _CancelButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.cancel;
            _ApplySelectionButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.accept;
            _ReportButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.report;
            _ExportFileButton.Image = Properties.Resources.ExportFromDatabase_16x16;
            _GenerateWorkOrdersButton.Image = Properties.Resources.ExportFromDatabase_16x16;
            _AdvancedFilterButton.Image = Properties.Resources.database_add;
            _ApplyButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.accept;

            // Both sizes use the working area of the screen that holds this form, which leaves out
            // the taskbar.
            var screenHeight = Screen.GetWorkingArea(this).Height;
            var screenWidth = Screen.GetWorkingArea(this).Width;
            Height = Convert.ToInt32(screenHeight * 0.90);
            Width = Convert.ToInt32(screenWidth * 0.90);

            // The dataset loads in Load, and the slower grid query runs in Shown, so the window is
            // already on screen while it runs.
            Load += Form_Load;
            Shown += Form_Shown;
            _MapLayer = moduleManager.MapLayer;

            Utilities.SetDataGridViewResizableDefaults(_SelectedAssetsDataGridView);
            Utilities.SetDataGridViewDefaults(_FieldsDataGridView);

            _UserSettings = settings;

            // These have to be read before any row style is changed, since SetDefaultRowColour
            // restores exactly these values.
            _DefaultBackColor = _SelectedAssetsDataGridView.DefaultCellStyle.BackColor;
            _DefaultSelectionBackColor = _SelectedAssetsDataGridView.DefaultCellStyle.SelectionBackColor;

            _ModuleManager = moduleManager;
            _ReportEngine = moduleManager.ReportEngine;
            _GenerateWorkOrders = generateWorkOrders;

            // The derived constructor later replaces this caption with its own.
            Text = _MapLayer.DisplayName + " Data Interface";
            if (generateWorkOrders)
            {
                Text = Text + " (Work Order Generation)";
            }
            // In work-order mode, export and report are hidden and the work-order button and
            // open-order legend take their place; otherwise the reverse.
            _ExportFileButton.Visible = !generateWorkOrders;
            _ReportButton.Visible = !generateWorkOrders;
            _GenerateWorkOrdersButton.Visible = generateWorkOrders;
            _OpenWorkOrderLabel.Visible = generateWorkOrders;
        }

        /// <summary>
        /// The form opened on the given assets (a table of their IDs, as the layer's selected IDs)
        /// under the given caption: it starts limited to them instead of the layer's selection.
        /// </summary>
        protected DataInterfaceForm(ModuleManagerBase moduleManager, IModuleSettings settings, DataTable assets, string caption)
            : this(moduleManager, settings)
        {
            _Assets = assets;
            Text = caption;
        }

        /// <summary>
        /// Null when the public constructor is used; Form_Load then falls back to the layer's
        /// current selection.
        /// </summary>
        private readonly DataTable _Assets;
        #endregion

        #region ControlEvents
        /// <summary>
        /// Fixed order: show the filter text, build the report menu, snapshot the filter builder so
        /// closing can restore it, load and bind the field list, and only then decide the original
        /// dataset. Any exception is shown to the user and the form stays open.
        /// </summary>
        private void Form_Load(object sender, EventArgs e)
        {
            try
            {
                SetCriteriaText();
                PopulateReportContextMenu();
                // Each criterion is cloned, so later edits to the filter builder's objects cannot
                // change this snapshot.
                _OriginalFilterBuilderList = new BindingList<FilterCriteria>();
                foreach (FilterCriteria filter in _ModuleManager.FilterBuilder.CriteriaList)
                {
                    _OriginalFilterBuilderList.Add(filter.Clone());
                }
                _OriginalFilterID = _ModuleManager.FilterBuilder.ID;
                _OriginalCriteriaString = _ModuleManager.FilterBuilder.CriteriaString;
                
                // The field table has to exist before PopulateExportFields binds it, and before
                // the first grid query reads the selected fields in CreateFieldnames.
                PopulateDataTableOfFields();
                PopulateExportFields();

                // The timer stays off until a field change or a click on the checkbox marks the
                // grid as out of date; from then on, every 500 ms tick toggles the Apply button's
                // colour.
                _ResponsiveUITimer.Tick += DirtyEditorBlink_Tick;
                _ResponsiveUITimer.Enabled = false;

                //Always reset this, Prevents having ToolKit/Sign data in Road exports
                _RoadPivot = false;

                // Everything after this point loads data for the grid, so nothing is loaded when
                // _NotLoading is set.
                if (_NotLoading)
                {
                    return;
                }

                // Assets passed to the constructor take priority over the layer's current map
                // selection.
                _OriginalDataTable = _Assets ?? GetDataTableOfSelectedIDs();
                
                if (_OriginalDataTable != null && _OriginalDataTable.Rows.Count > 0)
                {
                    _LimitedCheckbox.Visible = true;
                    // Setting Checked raises CheckedChanged, which sets _LimitedDataset and starts
                    // the blink timer. The next line turns the timer off again, because the first
                    // load already uses this setting.
                    _LimitedCheckbox.Checked = true;
                    _ResponsiveUITimer.Enabled = false;
                }
                else
                {
                    // When no assets were selected at open, the option is hidden and
                    // _LimitedDataset stays false, so the grid shows every asset the filter
                    // allows.
                    _LimitedCheckbox.Visible = false;
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Runs after Form_Load. It restores the saved size and position, then runs the first grid
        /// query and binds the result.
        /// </summary>
        private void Form_Shown(object sender, EventArgs e)
        {
            try
            {
                // The saved window state is bound and applied here, after the constructor's 90%
                // sizing, so a saved size replaces that default.
                _UserSettings.ModuleFormState.BindTo(this);
                _UserSettings.ModuleFormState.Apply();

                if (_NotLoading)
                {
                    return;
                }

                // The table has to be filled before it is bound; the binding raises
                // DataSourceChanged, which hides the key columns.
                PopulateGridDataTable();
                _SelectedAssetsDataGridView.DataSource = _GridDataTable;
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Apply button: reloads the grid with the current fields, filter and limit, then stops the
        /// blink.
        /// </summary>
        private void _UpdateButton_Click(object sender, EventArgs e)
        {
            try
            {
                ApplyChanges();                
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Opens the filter builder. Any result other than Cancel drops the original-dataset limit
        /// and reloads the grid under the new criteria.
        /// </summary>
        private void _AdvancedFilterButton_Click(object sender, EventArgs e)
        {
            try
            {
                short filterId;
                BindingList<FilterCriteria> newFilterBuilderList = new BindingList<FilterCriteria>();
                string newCriteriaString;

                // The out values are used below even when the dialog is cancelled.
                if (FilterBuilderForm.GetUnsavedFilterBuilder(_ModuleManager.MapLayer, this, true, out filterId, out newFilterBuilderList, out newCriteriaString) != DialogResult.Cancel)
                {
                    _LimitedCheckbox.Checked = false;
                    SetCriteriaText();
                    ApplyChanges();
                }

                // If a saved filter with a different ID was chosen, it becomes the new snapshot,
                // so FormClosing keeps it rather than restoring the old criteria.
                if(filterId > 0 && filterId != _OriginalFilterID)
                {
                    _OriginalFilterID = filterId;
                    _OriginalFilterBuilderList = newFilterBuilderList;
                    _OriginalCriteriaString = newCriteriaString;
                }

            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _CancelButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Each tick swaps the Apply button between DodgerBlue and the menu colour to show that
        /// there are unapplied changes. Visual styles have to be turned off, or the button would
        /// ignore the custom BackColor.
        /// </summary>
        private void DirtyEditorBlink_Tick(object sender, EventArgs e)
        {
            if (_ApplyButton.BackColor == SystemColors.Menu)
            {
                _ApplyButton.UseVisualStyleBackColor = false;
                _ApplyButton.BackColor = Color.DodgerBlue;
            }
            else
            {
                _ApplyButton.BackColor = SystemColors.Menu;
                _ApplyButton.UseVisualStyleBackColor = true;
            }
        }

        #region DataGridView Specific

        #region Fields

        /// <summary>
        /// A right-click anywhere on the field list opens the check and uncheck menu at the cursor.
        /// </summary>
        private void _FieldsDataGridView_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.Button != MouseButtons.Right) { return; }
                _CheckContextMenuStrip.Show(Cursor.Position);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        #endregion

        #region Selected

        /// <summary>
        /// Runs on every rebind. The ID, SubAssetID and IsSelected columns are kept in the table
        /// for the queue and row-colour logic, but are hidden from the user.
        /// </summary>
        private void _SelectedAssetsDataGridView_DataSourceChanged(object sender, EventArgs e)
        {
            if (_SelectedAssetsDataGridView.Columns.Count <= 0) { return; }
            try
            {
                foreach (DataGridViewColumn column in _SelectedAssetsDataGridView.Columns)
                {
                    if (column.HeaderText.Equals("ID", StringComparison.OrdinalIgnoreCase) ||
                        column.HeaderText.Equals("SubAssetID", StringComparison.OrdinalIgnoreCase) ||
                        column.HeaderText.Equals("IsSelected", StringComparison.OrdinalIgnoreCase))
                    {
                        column.DefaultCellStyle.ForeColor = Color.Red;
                        column.Visible = false;
                    }
                }

                // Cells can only be edited on a keystroke or F2, so a double-click toggles the
                // queue without starting an edit.
                _SelectedAssetsDataGridView.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        #endregion

        #region Context Menus
        /// <summary>
        /// Checks every field in the underlying table, including rows the search filter hides at
        /// the moment.
        /// </summary>
        private void _CheckAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                foreach (DataRow row in _FieldsDataView.Table.Rows)
                {
                    row["IsSelected"] = true;
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Matches each highlighted grid row to its table row by name, ignoring case, and stops at
        /// the first match, so one highlighted row checks exactly one field.
        /// </summary>
        private void _CheckHighlightedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                foreach (DataGridViewRow supportRow in _FieldsDataGridView.SelectedRows)
                {
                    var supportID = supportRow.Cells["fieldname"].Value.ToString();
                    for (int r = 0; r < _FieldsDataView.Table.Rows.Count; r++)
                    {
                        var mapDataRow = _FieldsDataView.Table.Rows[r];
                        // The grid column was renamed "fieldname" in PopulateExportFields, but the
                        // table column is still "Field Name".
                        if (supportID.ToLower() == mapDataRow["Field Name"].ToString().ToLower())
                        {
                            mapDataRow["IsSelected"] = true;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Unchecks every field in the underlying table, including rows the search filter hides.
        /// </summary>
        private void _UnCheckAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                foreach (DataRow row in _FieldsDataView.Table.Rows)
                {
                    row["IsSelected"] = false;
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Mirror of the check-highlighted handler that sets IsSelected to false.
        /// </summary>
        private void _UnCheckHighlightedSupportsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                foreach (DataGridViewRow supportRow in _FieldsDataGridView.SelectedRows)
                {
                    var supportID = supportRow.Cells["fieldname"].Value.ToString();
                    for (int r = 0; r < _FieldsDataView.Table.Rows.Count; r++)
                    {
                        var mapDataRow = _FieldsDataView.Table.Rows[r];
                        if (supportID.ToLower() == mapDataRow["Field Name"].ToString().ToLower())
                        {
                            mapDataRow["IsSelected"] = false;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }
        #endregion

        #endregion

        #region Queue Specific

        /// <summary>
        /// A right-click on an asset cell opens the queue menu. The clicked row is remembered so
        /// that single-row add and remove act on it, not on the current selection.
        /// </summary>
        private void _SelectedAssetsDataGridView_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                if (e.Button != MouseButtons.Right) { return; }
                // The row index is stored in the menu's Tag; the add and remove handlers cast it
                // back to int when fewer than two rows are highlighted.
                _QueueContextMenuStrip.Tag = e.RowIndex;
                _QueueContextMenuStrip.Show(Cursor.Position);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }
        /// <summary>
        /// A double-click toggles the row's queue membership: it adds the key when it is absent and
        /// removes it when present. Header clicks (row -1) and, in work-order mode, rows with an
        /// open work order are ignored.
        /// </summary>
        private void _SelectedAssetsDataGridView_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (e.RowIndex < 0) { return; }

                var row = _SelectedAssetsDataGridView.Rows[e.RowIndex];
                // Outside work-order mode this check is always false, so every row can be queued.
                if (!OpenWorkOrderExists(row))
                {
                    var id = (int)(row.Cells["ID"].Value);
                    var subAssetId = (int)(row.Cells["SubAssetID"].Value);

                    var rowData = new object[] { id, subAssetId };
                    // The lookup uses the queue's two-column primary key; the values have to be in
                    // (ID, SubAssetID) order.
                    if (!_QueueDataTable.Rows.Contains(rowData))
                    {
                        AddIDToQueue(id, subAssetId);
                    }
                    else
                    {
                        RemoveIDFromQueue(id, subAssetId);
                    }
                    // Label grammar: 1 gives "1 Asset in Queue", while 0 or 2 give "0 Assets" and
                    // "2 Assets". The same pattern is repeated after every change to the queue.
                    _RecordCountInQueueLabel.Text = _QueueDataTable.Rows.Count.ToSafeString() + " Assets in Queue";
                    if (_QueueDataTable.Rows.Count == 1)
                    {
                        _RecordCountInQueueLabel.Text = _QueueDataTable.Rows.Count.ToSafeString() + " Asset in Queue";
                    }
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }
        /// <summary>
        /// Picks each row's colours just before it is painted, from the IsSelected flag, so changes
        /// to the queue show on the next repaint without restyling rows by hand.
        /// </summary>
        private void _SelectedAssetsDataGridView_RowPrePaint(object sender, DataGridViewRowPrePaintEventArgs e)
        {
            try
            {
                if (e.RowIndex < 0) { return; }

                var row = _SelectedAssetsDataGridView.Rows[e.RowIndex];
                // The flag is cast straight to int, which relies on the stored procedure returning
                // IsSelected as an integer column.
                if ((int)(row.Cells["IsSelected"].Value) == 1)
                {
                    SetQueueRowColour(row);
                }
                else
                {
                    SetDefaultRowColour(row);
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }
        #endregion

        #region Export Fields Specific
        /// <summary>
        /// Finishes a row drag in the field list by renumbering SortOrder so that the dragged field
        /// takes the target's position. Fields in between shift by one place and the numbers stay
        /// contiguous. The grid is sorted on that column, so the rows reorder to match.
        /// </summary>
        private void _FieldsDataGridView_DragDrop(object sender, DragEventArgs e)
        {
            try
            {
                Point clientPoint = _FieldsDataGridView.PointToClient(new Point(e.X, e.Y));
                // HitTest returns -1 when the drop is not over a row, and then nothing changes.
                _RowIndexOfItemUnderMouseToDrop = _FieldsDataGridView.HitTest(clientPoint.X, clientPoint.Y).RowIndex;

                if (_RowIndexOfItemUnderMouseToDrop != -1)
                {
                    var row = _FieldsDataGridView.Rows[_RowIndexOfItemUnderMouseToDrop];
                    _SortOrderOfItemUnderMouseToDrop = (int)(row.Cells["sortorder"].Value);

                    if (e.Effect == DragDropEffects.Move)
                    {
                        var droppedItem = (e.Data.GetData(typeof(DataGridViewRow)) as DataGridViewRow).Cells["fieldname"].Value.ToString();

                        // A drop onto the same position leaves the order unchanged.
                        if (_SortOrderOfItemUnderMouseToDrop != _SortOrderFromMouseDown)
                        {
                            // Moving up, for example from 5 to 2: the dragged row becomes 2, and
                            // rows 2, 3 and 4 become 3, 4 and 5.
                            if (_SortOrderOfItemUnderMouseToDrop < _SortOrderFromMouseDown)
                            {
                                for (int r = 0; r < _FieldsDataView.Table.Rows.Count; r++)
                                {
                                    var droppedData = _FieldsDataView.Table.Rows[r];
                                    if ((int)droppedData["sortorder"] == _SortOrderFromMouseDown)
                                        droppedData["sortorder"] = _SortOrderOfItemUnderMouseToDrop;
                                    else if ((int)droppedData["sortorder"] >= _SortOrderOfItemUnderMouseToDrop && (int)droppedData["sortorder"] < _SortOrderFromMouseDown)
                                        droppedData["sortorder"] = (int)droppedData["sortorder"] + 1;
                                }
                            }
                            else
                            {
                                // Moving down, for example from 2 to 5: the dragged row becomes 5,
                                // and rows 3, 4 and 5 become 2, 3 and 4.
                                for (int r = 0; r < _FieldsDataView.Table.Rows.Count; r++)
                                {
                                    var droppedData = _FieldsDataView.Table.Rows[r];
                                    if ((int)droppedData["sortorder"] == _SortOrderFromMouseDown)
                                        droppedData["sortorder"] = _SortOrderOfItemUnderMouseToDrop;
                                    else if ((int)droppedData["sortorder"] > _SortOrderFromMouseDown && (int)droppedData["sortorder"] <= _SortOrderOfItemUnderMouseToDrop)
                                        droppedData["sortorder"] = (int)droppedData["sortorder"] - 1;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Always allows a move, and scrolls the list one row at a time while the cursor is near
        /// its top edge (within 40 pixels) or its bottom edge (within 10 pixels). This lets the
        /// user drag a field to rows that are off screen.
        /// </summary>
        private void _FieldsDataGridView_DragOver(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Move;

            // e.Y is in screen coordinates, so the grid's edges are converted to screen
            // coordinates through the form before the comparison.
            if (e.Y <= this.PointToScreen(new Point(_FieldsDataGridView.Location.X, _FieldsDataGridView.Location.Y)).Y + 40 && _FieldsDataGridView.FirstDisplayedScrollingRowIndex > 0)
                _FieldsDataGridView.FirstDisplayedScrollingRowIndex--;

            // This edge is the grid's bottom-right corner converted the same way; scrolling down
            // continues while the cursor stays within 10 pixels above that edge.
            if (e.Y >= this.PointToScreen(new Point(_FieldsDataGridView.Location.X + _FieldsDataGridView.Width, _FieldsDataGridView.Location.Y + _FieldsDataGridView.Height)).Y - 10)
                _FieldsDataGridView.FirstDisplayedScrollingRowIndex++;
        }

        /// <summary>
        /// A drag only starts once the left button moves outside the box set up on mouse down, so
        /// plain clicks and checkbox toggles do not start one.
        /// </summary>
        private void _FieldsDataGridView_MouseMove(object sender, MouseEventArgs e)
        {
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left && this.dragBoxFromMouseDown != Rectangle.Empty && !this.dragBoxFromMouseDown.Contains(e.X, e.Y))
            {
                _FieldsDataGridView.DoDragDrop(_FieldsDataGridView.Rows[_RowIndexFromMouseDown], DragDropEffects.Move);
            }
        }

        /// <summary>
        /// Drag state shared by MouseDown, MouseMove and DragDrop: where the drag began and the row
        /// under the drop.
        /// </summary>
        private Rectangle dragBoxFromMouseDown;
        private int _SortOrderFromMouseDown;
        private int _RowIndexFromMouseDown;
        private int _SortOrderOfItemUnderMouseToDrop;
        private int _RowIndexOfItemUnderMouseToDrop;

        /// <summary>
        /// Records the pressed row and its SortOrder as the drag source. A press outside any row
        /// clears the drag box, so MouseMove will not start a drag.
        /// </summary>
        private void _FieldsDataGridView_MouseDown(object sender, MouseEventArgs e)
        {
            _RowIndexFromMouseDown = _FieldsDataGridView.HitTest(e.X, e.Y).RowIndex;
            if (_RowIndexFromMouseDown != -1)
            {
                var row = _FieldsDataGridView.Rows[_RowIndexFromMouseDown];
                _SortOrderFromMouseDown = (int)(row.Cells["sortorder"].Value);

                Size dragSize = SystemInformation.DragSize;
                // The box is centred on the click and has the system drag size, which gives the
                // usual dead zone before a drag begins.
                dragBoxFromMouseDown = new Rectangle(new Point(e.X - (dragSize.Width / 2), e.Y - (dragSize.Height / 2)), dragSize);
            }
            else
                dragBoxFromMouseDown = Rectangle.Empty;

            // Any press on the field list starts the Apply blink, because checking a field or
            // reordering fields both change the query that the next Apply runs.
            _ResponsiveUITimer.Enabled = true;
        }
        #endregion

        #region Queue ContextMenu
        /// <summary>
        /// Clearing creates a new empty queue table and resets every IsSelected flag in the grid.
        /// </summary>
        private void _ClearQueueToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                CreateQueueDataTable();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// With several rows highlighted, each one is added unless it has an open work order or is
        /// already queued. With one or no row highlighted, the right-clicked row stored in the
        /// menu's Tag is added instead.
        /// </summary>
        private void _AddQueueToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                object[] rowData = null;

                if (_SelectedAssetsDataGridView.SelectedRows.Count > 1)
                {
                    // Inserting each row at index 0 reverses the order in which SelectedRows
                    // enumerates, so the keys reach the queue in the opposite order.
                    List<DataGridViewRow> sortedList = new List<DataGridViewRow>();
                    foreach (DataGridViewRow row in _SelectedAssetsDataGridView.SelectedRows)
                    {
                        sortedList.Insert(0, row);
                    }

                    foreach (DataGridViewRow r in sortedList)
                    {
                        if (!OpenWorkOrderExists(r)) 
                        {
                            var id = (int)r.Cells["ID"].Value;
                            var subAssetId = (int)r.Cells["SubAssetID"].Value;
                            rowData = new object[] { id, subAssetId };
                            if (!_QueueDataTable.Rows.Contains(rowData))
                            {
                                AddIDToQueue(id, subAssetId);
                            }
                        }
                    }
                }
                else
                {
                    // This branch uses the right-clicked row, not the highlighted one, and
                    // AddIDToQueue ignores the key if it is already queued.
                    var row = _SelectedAssetsDataGridView.Rows[(int)_QueueContextMenuStrip.Tag];
                    if (!OpenWorkOrderExists(row))
                    {
                        var id = (int)row.Cells["ID"].Value;
                        var subAssetId = (int)row.Cells["SubAssetID"].Value;
                        AddIDToQueue(id, subAssetId);
                    }
                }
                _RecordCountInQueueLabel.Text = _QueueDataTable.Rows.Count.ToSafeString() + " Assets in Queue";
                if (_QueueDataTable.Rows.Count == 1)
                {
                    _RecordCountInQueueLabel.Text = _QueueDataTable.Rows.Count.ToSafeString() + " Asset in Queue";
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Removes the highlighted rows from the queue when more than one is highlighted; otherwise
        /// it removes the right-clicked row stored in Tag. Keys that are not queued are skipped.
        /// </summary>
        private void _RemoveQueueToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (_SelectedAssetsDataGridView.SelectedRows.Count > 1)
                {
                    foreach (DataGridViewRow row in _SelectedAssetsDataGridView.SelectedRows)
                    {
                        var id = (int)row.Cells["ID"].Value;
                        var subAssetId = (int)row.Cells["SubAssetID"].Value;
                        var rowData = new object[] { id, subAssetId };
                        if (_QueueDataTable.Rows.Contains(rowData))
                        {
                            // The filter string is built from int values, so it can only match
                            // this pair of keys; the matching grid row has its IsSelected flag
                            // cleared as well.
                            foreach (DataRow r in _QueueDataTable.Select("ID=" + id + " AND SubAssetID=" + subAssetId))
                                _QueueDataTable.Rows.Remove(r);

                            _GridDataTable.Select("ID=" + id + " AND SubAssetID=" + subAssetId)[0]["IsSelected"] = 0;
                        }

                    }
                }
                else
                {
                    // Same rule as add: with at most one row highlighted, the row that was
                    // right-clicked is used.
                    var id = (int)_SelectedAssetsDataGridView.Rows[(int)_QueueContextMenuStrip.Tag].Cells["ID"].Value;
                    var subAssetId = (int)_SelectedAssetsDataGridView.Rows[(int)_QueueContextMenuStrip.Tag].Cells["SubAssetID"].Value;
                    RemoveIDFromQueue(id, subAssetId);
                }
                _RecordCountInQueueLabel.Text = _QueueDataTable.Rows.Count.ToSafeString() + " Assets in Queue";
                if (_QueueDataTable.Rows.Count == 1)
                {
                    _RecordCountInQueueLabel.Text = _QueueDataTable.Rows.Count.ToSafeString() + " Asset in Queue";
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }
        #endregion

        #region Apply Selection Context Menu
        /// <summary>
        /// With an empty queue, the highlighted rows go straight to the map. Otherwise a menu asks
        /// whether to use the queue or the highlighted rows.
        /// </summary>
        private void _ApplySelectionButton_Click(object sender, EventArgs e)
        {
            try
            {
                // SelectionAction has to be set before the menu opens, because the menu items only
                // invoke it.
                if (_QueueDataTable.Rows.Count > 0)
                {
                    SelectionAction = _ApplySelection;
                    _ApplySelectionContextMenuStrip.Show(Cursor.Position);
                }
                else
                {
                    _ApplySelection(ListSource.Highlighted);
                }
              

            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }
        #endregion

        #region Generate Work Order
        /// <summary>
        /// Creates one work order for each queued asset, after a confirmation and a choice of
        /// activity. With an empty queue, it only asks the user to add assets by right-click.
        /// </summary>
        private void _GenerateWorkOrdersButton_Click(object sender, EventArgs e)
        {
            try
            {
                if (_QueueDataTable.Rows.Count > 0)
                {
                    if (MessageBox.Show(_QueueDataTable.Rows.Count + " asset(s) in queue. Create work order for each asset in the queue? ", "Create Work Order(s)?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    {
                        return;
                    }
                    // The connection stays open for the whole block because
                    // #WorkOrderControlSelectedIDs is a session temp table. It has to exist on the
                    // same connection when the procedure runs.
                    using (SqlConnection conn = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
                    {
                        conn.Open();
                        // The table is created once per click; the keys are inserted one row at a
                        // time below.
                        string sqlCreateTempTable = "CREATE TABLE #WorkOrderControlSelectedIDs (AssetID [int], SubAssetID [int])";
                        DB.DALUtils.Inline.ExecuteNonQuery(conn, sqlCreateTempTable);
                                               

                        // Rows whose IsSelected is 1 are exactly the queued rows, because
                        // AddIDToQueue and RemoveIDFromQueue keep that flag in step with the
                        // queue.
                        foreach (DataRow row in _GridDataTable.Rows)
                        {
                            if ((int)row["IsSelected"] == 1)
                            {
                                string sql = "INSERT INTO #WorkOrderControlSelectedIDs (AssetID, SubAssetID) VALUES(@AssetID, @SubAssetID)";
                                DB.DALUtils.Inline.ExecuteNonQuery(conn, sql, "@AssetID", row["ID"], "@SubAssetID", row["SubAssetID"]);
                            }
                        }                       
                        
                        // The dialog lists the module's work-order activity table as a required
                        // drop-down. Cancelling it returns before any work order is created.
                        using (WorkOrderControlSetAttributeForm attributeForm = new WorkOrderControlSetAttributeForm(_ModuleManager.ViewManager, tableNames: new[] { _ModuleManager.WorkOrderActivityTableName },
                                                                                                                                                labelText: "Select Activity", pluralLabelText: "Activities",
                                                                                                                                                dropDownStyle: ComboBoxStyle.DropDownList, addMandatoryComboBoxItem: true, canAdd: true))
                        {
                            DialogResult res = attributeForm.ShowDialog(this);
                            if (DialogResult.OK != res)
                            {
                                //Do not proceed any further cancel button was clicked in the asset form
                                return;
                            }

                            // Arguments are name and value pairs, passed in order: the chosen
                            // activity, then the module's work-order table and column names, which
                            // the procedure reads from its parameters.
                            List<object> arguments = new List<object>();
                            arguments.Add("@WorkType");
                            arguments.Add(attributeForm.SelectedValue);

                            arguments.Add("@WorkOrderTableName");
                            arguments.Add(_ModuleManager.WorkOrderTableName);

                            arguments.Add("@WorkOrderAssetTableName");
                            arguments.Add(_ModuleManager.WorkOrderAssetTableName);

                            arguments.Add("@ActivityColumn");
                            arguments.Add(_ModuleManager.WorkOrderAssetColActivityName);

                            arguments.Add("@WorkOrderIDName");
                            arguments.Add(_ModuleManager.WorkOrderAssetColIDName);

                            arguments.Add("@WorkOrderAssetIDName");
                            arguments.Add(_ModuleManager.WorkOrderAssetColAssetIDName);

                            arguments.Add("@WorkOrderSubAssetIDName");
                            arguments.Add(_ModuleManager.WorkOrderAssetColSubAssetIDName);

                            arguments.Add("@WorkOrderColCompletionDate");
                            arguments.Add(_ModuleManager.WorkOrderColCompletionDate);

                            arguments.Add("@WorkOrderColEnteredDate");
                            arguments.Add(_ModuleManager.WorkOrderColEnteredDate);

                            arguments.Add("@WorkOrderColPriority");
                            arguments.Add(_ModuleManager.WorkOrderColPriority);

                            arguments.Add("@WorkOrderColStatus");
                            arguments.Add(_ModuleManager.WorkOrderColStatus);

                            arguments.Add("@WorkOrderColShortDescription");
                            arguments.Add(_ModuleManager.WorkOrderColShortDescription);                            

                            // Runs on the connection that holds the temp table of asset keys.
                            DB.DALUtils.Procs.ExecuteNonQuery(conn, "WorkOrderControl_GenerateMassWorkOrders", arguments.ToArray());


                                // If the Work Order Manager is not open, the user is offered to
                                // open it; if it is already open, a plain success message is
                                // shown.
                                if (_ModuleManager.WorkOrderManagerForm == null)
                                {
                                    string message = "";
                                    message = "";
                                    if (MessageBox.Show("Work Order(s) created.\r\n\r\nWould you like to open the Work Order Manager form?" + message, "Work Order(s) Created", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                                    {
                                        _ModuleManager.ShowWorkOrderManager();
                                    }
                                }


                                else
                                {
                                    MessageBox.Show("Work Order(s) created successfully.", "Work Order(s) Created", MessageBoxButtons.OK);
                                }
                            // The form closes after a successful run. Returning after a cancelled
                            // activity dialog skips this, so the form stays open.
                            Close();
                        }
                        }
                    }
                else
                {
                    // An empty queue reaches this message, and no connection is opened.
                    MessageBox.Show(this, "Please add Asset(s) to the queue (right click) for the creation of the work order(s).", "Add Asset to Queue", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }
        #endregion

        #region ApplySelectionContextMenu
        /// <summary>
        /// These menu items do nothing when SelectionAction was never set.
        /// </summary>
        private void _FromQueueToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SelectionAction?.Invoke(ListSource.Queue);
        }

        private void _FromHighlightedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SelectionAction?.Invoke(ListSource.Highlighted);
        }
        #endregion

        #region Filter Criteria
        /// <summary>
        /// Only stores the choice and starts the Apply blink; the grid is reloaded with the new
        /// limit on the next Apply.
        /// </summary>
        private void _LimitedCheckbox_CheckedChanged(object sender, EventArgs e)
        {
            _LimitedDataset = _LimitedCheckbox.Checked;
            _ResponsiveUITimer.Enabled = true;
        }
        #endregion
        #endregion

        #region Generic
        /// <summary>
        /// Restores the filter builder's criteria saved in Form_Load, unless
        /// _AdvancedFilterButton_Click replaced that snapshot with a saved filter. Either way, the
        /// module's filter ends up as it was or as the saved choice.
        /// </summary>
        private void DataInterfaceForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (_ModuleManager.FilterBuilder.CriteriaString != _OriginalCriteriaString)
            {
                _ModuleManager.FilterBuilder.ReplaceCriteriaList(_OriginalFilterBuilderList);
            }
        }

        #region ReportSpecific

        /// <summary>
        /// Opens the report menu built by PopulateReportContextMenu at the cursor.
        /// </summary>
        private void _ReportButton_Click(object sender, EventArgs e)
        {
            _SelectReportContextMenuStrip.Show(Cursor.Position);
        }

        /// <summary>
        /// Each report menu item carries its ReportInfo in Tag. These options are set first;
        /// SetReportDataFromGrid replaces them once the report data has been generated.
        /// </summary>
        private void ReportClicked(object sender, EventArgs e)
        {
            var reportInfo = (ReportInfo)(((ToolStripMenuItem)sender).Tag);

            _ReportEngine.Options = new ReportEngineOptions
            {
                ReportID = reportInfo.ID,
                Header = reportInfo.Title,
                IncludeCoverSheet = true
            };

            // Filtering is allowed here; SetReportDataFromGrid later sets AllowsFilter from the
            // report's own AllowFilter value.
            _ReportEngine.Options.AllowsFilter = true;
            SetReportDataFromGrid(reportInfo);

        }

        #endregion

        #region Filter Specific
        /// <summary>
        /// Filters the field list by name or description as the user searches; empty or all-space
        /// text removes the filter.
        /// </summary>
        private void _SearchTextBox_Search(object sender, EventArgs e)
        {
            try
            {
                var searchText = _SearchTextBox.Text.Trim();
                if (searchText.IsNullOrEmpty())
                {
                    _FieldsDataView.RowFilter = string.Empty;
                    return;
                }

                // Single quotes are doubled so the text stays inside the RowFilter string literal:
                // O'Neil becomes O''Neil. The % on both sides makes it a contains match.
                var filterText = searchText.Replace("'", "''");
                _FieldsDataView.RowFilter = "[Field Name] LIKE '%" + filterText + "%' OR [Field Description] LIKE '%" + filterText + "%'";
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }
        #endregion

        #region Report
        private void _UseEntireGridToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (_SelectedAssetsDataGridView.Rows.Count == 0)
            {
                MessageBox.Show(this, "No data found in grid.", "No Data for Report", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }



        }
        #endregion

        #region Queue Specific
        private void _UseQueueToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (_QueueDataTable.Rows.Count == 0)
            {
                MessageBox.Show(this, "No data found in queue.", "No Data for Report", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }


        }
        #endregion

        #region Export
        /// <summary>
        /// Opens the file-type menu; each item passes its format to ExportData.
        /// </summary>
        private void _ExportFileButton_Click(object sender, EventArgs e)
        {
            _ExportFileContextMenuStrip.Show(Cursor.Position);
        }

        /// <summary>
        /// Each format handler only forwards its ExternalExportFileType to ExportData, which
        /// exports the whole grid whatever that type is.
        /// </summary>
        private void _ShapefileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ExportData(ExternalExportFileType.Shapefile);
        }

        private void _DBFFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ExportData(ExternalExportFileType.DBF);
        }

        private void _CSVFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ExportData(ExternalExportFileType.CSV);
        }

        private void _KMLFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ExportData(ExternalExportFileType.KML);
        }

        private void _TextFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ExportData(ExternalExportFileType.TXT);
        }

        private void _XMLFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ExportData(ExternalExportFileType.XML);
        }
        #endregion
        #endregion

        #region Tables
        /// <summary>
        /// True when the form skipped loading its data.
        /// </summary>
        public bool NotLoaded
        {
            get { return _NotLoading; }
        }

        /// <summary>
        /// Subscribed by _ApplySelection when the view manager uses QuickLoad, so the selection is
        /// applied once the map viewer is on screen.
        /// </summary>
        private void ViewerForm_Shown(object sender, EventArgs e)
        {
            ApplySelection(_FromHighlighted);
        }

        /// <summary>
        /// Adds one column for each history year, counting back from the current year. For years =
        /// 3 in year Y it appends ", pt.Year0 AS PASERY, pt.Year1 AS PASER(Y-1), pt.Year2 AS
        /// PASER(Y-2)". The YearN names match the pivot columns that PopulateGridDataTable builds.
        /// </summary>
        private string AppendYears(string fieldNames, int years)
        {
            //This effectively toggles the use of this table. We only want one pivot table ever.
            int year = DateTime.Now.Year;
            // Year0 is the current year because the pivot labels each rating 'Year' plus the
            // current year minus the rating's year.
            for (int i=0; i < years;i++)
            {
                fieldNames = fieldNames + ", pt." + "Year" + i + " AS " + "PASER" + year;
                year--;
            }
            // Marks that the next query needs the pivot table; CreateFieldnames clears this flag
            // at the start of each build.
            _RoadPivot = true;
            return fieldNames;
        }

        /// <summary>
        /// Reloads the data, rebinds the grid and clears the out-of-date indication.
        /// </summary>
        private void ApplyChanges()
        {
            PopulateGridDataTable();
            // Setting the data source to null first forces a full rebind with new columns and
            // raises DataSourceChanged, even though _GridDataTable is a new table each time.
            _SelectedAssetsDataGridView.DataSource = null;
            _SelectedAssetsDataGridView.DataSource = _GridDataTable;
            // Stopping the timer can leave the button in its blue state, so the colour is reset
            // straight after.
            _ResponsiveUITimer.Enabled = false;
            _ApplyButton.BackColor = SystemColors.Menu;
        }

        /// <summary>
        /// Records which source to use and applies it to the map at once. With QuickLoad the map
        /// forms are requested first and the selection is applied when the viewer is shown.
        /// </summary>
        private void _ApplySelection(ListSource listSource)
        {
            try
            {
                if (listSource == ListSource.Queue)
                {
                    _FromHighlighted = false;
                }
                else if (listSource == ListSource.Highlighted)
                {
                    _FromHighlighted = true;
                }

                // With QuickLoad the map viewer may not be loaded yet, so the selection is delayed
                // until its Shown event.
                if (_ModuleManager.ViewManager.QuickLoad)
                {
                    _ModuleManager.ViewManager.RequestShowMapForms();
                    _ModuleManager.ViewManager.ViewerForm.Shown += ViewerForm_Shown;
                }
                else
                {
                    ApplySelection(_FromHighlighted);
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex);
            }
        }

        /// <summary>
        /// The composite key stops duplicates, so adding an asset that is already queued does
        /// nothing. The grid row with the same keys is flagged for queue colouring; that row has to
        /// exist in _GridDataTable, or indexing [0] throws to the caller's handler.
        /// </summary>
        private void AddIDToQueue(int assetID, int subAssetID)
        {
            var rowData = new object[] { assetID, subAssetID };
            if (!_QueueDataTable.Rows.Contains(rowData))
            {
                _QueueDataTable.Rows.Add(new object[] { assetID, subAssetID });
                // The filter string is built from two ints, so it matches only this (ID,
                // SubAssetID) pair.
                _GridDataTable.Select("ID=" + assetID + " AND SubAssetID=" + subAssetID)[0]["IsSelected"] = 1;
            }
        }
        /// <summary>
        /// Removes the key found through the primary key and clears the grid row's flag. A key that
        /// is not queued is ignored.
        /// </summary>
        private void RemoveIDFromQueue(int assetID, int subAssetID)
        {
            var rowData = new object[] { assetID, subAssetID };
            if (_QueueDataTable.Rows.Contains(rowData))
            {
                _QueueDataTable.Rows.Remove(_QueueDataTable.Rows.Find(rowData));

                _GridDataTable.Select("ID=" + assetID + " AND SubAssetID=" + subAssetID)[0]["IsSelected"] = 0;
            }
        }

        /// <summary>
        /// Queue colours are never applied over a row with an open work order; such a row keeps the
        /// colours it already had.
        /// </summary>
        private void SetQueueRowColour(DataGridViewRow r)
        {
            if (!OpenWorkOrderExists(r))
            {
                r.DefaultCellStyle.BackColor = _QueueBackColor;
                r.DefaultCellStyle.SelectionBackColor = _QueueSelectionBackColor;
            }
        }

        /// <summary>
        /// Rows that are not queued show the open-work-order colour when one exists, and the
        /// captured default colours otherwise.
        /// </summary>
        private void SetDefaultRowColour(DataGridViewRow r)
        {
            if (OpenWorkOrderExists(r))
            {
                r.DefaultCellStyle.BackColor = _OpenWorkOrderBackColor;
                r.DefaultCellStyle.SelectionBackColor = _OpenWorkOrderSelectionBackColor;
            }
            else
            {
                r.DefaultCellStyle.BackColor = _DefaultBackColor;
                r.DefaultCellStyle.SelectionBackColor = _DefaultSelectionBackColor;
            }
        }

        /// <summary>
        /// Selects the chosen assets on the map and zooms to them: the highlighted grid rows when
        /// highlighted is true, otherwise the queue. The layer is first made the active layer, so
        /// the selection lands on it.
        /// </summary>
        private void ApplySelection(bool highlighted)
        {
            try
            {
                // SelectShapes is later called on the active layer, so the layer is switched first
                // when needed.
                if (_ModuleManager.ViewManager.CurrentView.ActiveLayer != _ModuleManager.MapLayer)
                {
                    _ModuleManager.ViewManager.CurrentView.ActiveLayer = _ModuleManager.MapLayer;
                }

                //build datatable of selected ids
                DataTable selectedDT = new DataTable();
                selectedDT.Columns.Add("ID", typeof(int));
                selectedDT.Columns.Add("SubAssetID", typeof(int));
                selectedDT.PrimaryKey = new DataColumn[] { selectedDT.Columns["ID"], selectedDT.Columns["SubAssetID"] };

                // Only the highlighted path builds this table; the queue path copies
                // _QueueDataTable as it is.
                if (highlighted)
                {
                    foreach (DataGridViewRow row in _SelectedAssetsDataGridView.SelectedRows)
                    {
                        int roadSoftID = (int)row.Cells["ID"].Value;
                        int subAssetID = (int)row.Cells["SubAssetID"].Value;
                        selectedDT.Rows.Add(new object[] { roadSoftID, subAssetID });
                    }
                }


                // The database work and the map update run inside a LongProcessRunnerForm, shown
                // as a modal dialog with a progress caption.
                using (LongProcessRunnerForm runner = new LongProcessRunnerForm(delegate ()
                {
                    // When the chosen source is empty, no connection is opened, the map is left as
                    // it is, and the dialog still opens and closes.
                    if ((highlighted) && (selectedDT.Rows.Count > 0) || ((_QueueDataTable.Rows.Count > 0) && !highlighted))
                    {
                        using (SqlConnection sqlConn = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
                        {
                            sqlConn.Open();

                            using (SqlTransaction transaction = sqlConn.BeginTransaction())
                            {
                                // #sms is dropped first if it already exists, and its composite
                                // key rejects duplicate pairs. Both sources already have that key,
                                // so the bulk copy should not hit duplicates.
                                string sqlCreateTempTable = @"IF (SELECT OBJECT_ID('tempdb..#sms')) is not null DROP TABLE #sms; Create TABLE #sms (ID int NOT NULL, SubAssetID int NOT NULL,  PRIMARY KEY (ID, SubAssetID))";
                                DB.DALUtils.Inline.ExecuteNonQuery(transaction, sqlCreateTempTable);

                                // No column mappings are given, so columns are copied by position;
                                // both source tables list ID first and SubAssetID second, like
                                // #sms.
                                SqlBulkCopy sqlCopy = new SqlBulkCopy(sqlConn, SqlBulkCopyOptions.Default, transaction);

                                string tableName = _ModuleManager.MapLayer.Name;

                                //build datatable of assetids
                                sqlCopy.DestinationTableName = "#sms";
                                // The keys are joined to the layer's RSUser feature table to turn
                                // asset IDs into shape UIDs. An asset with several SubAssetIDs,
                                // such as several signs, yields the same UID more than once.
                                sqlCreateTempTable = @"SELECT fea.UID FROM #sms q INNER JOIN RSUser." + tableName + "_FEA fea ON fea.ID = q.ID";

                                if (highlighted)
                                {
                                    sqlCopy.WriteToServer(selectedDT);
                                }
                                else
                                {
                                    sqlCopy.WriteToServer(_QueueDataTable);
                                }

                                int[] uids = null;
                                // Distinct removes those repeated UIDs. The 900 is the command
                                // timeout.
                                uids = DB.DALUtils.Inline.GetDataTable(transaction, sqlCreateTempTable, 900).Rows.Cast<DataRow>().Select(row => (int)row["UID"]).Distinct().ToArray();

                                // Both calls run inside the runner's delegate, so the map changes
                                // while the progress dialog is open.
                                _ModuleManager.ViewManager.CurrentView.ActiveLayer.SelectShapes(uids, true);
                                _ModuleManager.ViewManager.CurrentView.ZoomToSelection();
                            }
                        }
                    }

                }, "Applying selection to map..."))
                {
                    // The wait cursor covers the modal run, and the default cursor comes back when
                    // the dialog closes.
                    Cursor = Cursors.WaitCursor;
                    runner.ShowDialog(this);
                    Cursor = Cursors.Default;
                }



            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Copies the queue, or the whole grid when the queue is empty, into a #Filter temp table.
        /// It then generates the report data on that connection and shows the report when rows come
        /// back. HasCriteriaFromInterface is always reset when the method ends.
        /// </summary>
        private void SetReportDataFromGrid(ReportInfo reportInfo)
        {
            bool entireGrid = false;
            try
            {
                // An empty queue means the report covers every row currently in the grid.
                if (_QueueDataTable.Rows.Count == 0)
                {
                    entireGrid = true;
                }

                // With nothing in the grid and nothing queued, the user is told and no connection
                // is opened.
                if (_GridDataTable.Rows.Count == 0 && _QueueDataTable.Rows.Count == 0)
                {
                    MessageBox.Show("No Data found in grid.", "Data not found");
                    return;
                }

                //build datatable of selected ids
                DataTable gridDT = new DataTable();
                gridDT.Columns.Add("ID", typeof(int));
                gridDT.Columns.Add("SubAssetID", typeof(int));
                gridDT.PrimaryKey = new DataColumn[] { gridDT.Columns["ID"], gridDT.Columns["SubAssetID"] };
                // All grid keys are copied into a keyed table, so the bulk copy sends only ID and
                // SubAssetID in that order.
                if (entireGrid)
                {
                    foreach (DataRow row in _GridDataTable.Rows)
                    {
                        int roadSoftID = (int)row["ID"];
                        int subAssetID = (int)row["SubAssetID"];
                        gridDT.Rows.Add(new object[] { roadSoftID, subAssetID });
                    }
                }


                // Exceptions inside the runner are shown there and leave allGood false, so the
                // report viewer is never opened on a failed run.
                var allGood = false;
                using (LongProcessRunnerForm runner = new LongProcessRunnerForm(delegate ()
                {
                    try
                    {

                        // The check repeats, inside the delegate, the earlier guarantee that at
                        // least one source has rows.
                        if (gridDT.Rows.Count > 0 || _QueueDataTable.Rows.Count > 0)
                        {
                            using (SqlConnection sqlConn = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
                            {
                                sqlConn.Open();

                                // #Filter is created on this connection, so it exists only for
                                // this session; report generation uses the same open connection.
                                string sqlCreateTempTable = @"IF (SELECT OBJECT_ID('tempdb..#Filter')) is not null DROP TABLE #Filter; Create TABLE #Filter (ID int NOT NULL, SubAssetID int NOT NULL,  PRIMARY KEY (ID, SubAssetID))";
                                DB.DALUtils.Inline.ExecuteNonQuery(sqlConn, sqlCreateTempTable);

                                // Copies by column position, into the same two-column layout as
                                // #Filter.
                                SqlBulkCopy sqlCopy = new SqlBulkCopy(sqlConn);

                                sqlCopy.DestinationTableName = "#Filter";

                                if (entireGrid)
                                {
                                    sqlCopy.WriteToServer(gridDT);
                                }
                                else
                                {
                                    sqlCopy.WriteToServer(_QueueDataTable);
                                }


                                //Generate the report data
                                _ReportEngine.GenerateReportDataFromInterface(ref reportInfo, sqlConn);

                                // Once the data is generated, the options are rebuilt from the
                                // ReportInfo that generation may have updated through ref,
                                // including its override ID.
                                _ReportEngine.Options = new ReportEngineOptions(reportInfo.ID,
                                        reportInfo.Title,
                                        true,
                                        reportInfo.OverrideID);

                                _ReportEngine.Options.AllowsFilter = reportInfo.AllowFilter;
                                // The user's own heading, subheading and footer are used only when
                                // the report is set to use them and they exist.
                                if (reportInfo.UseDefinedHeadings && reportInfo.UserDefinedHeadingsAvailable)
                                {
                                    _ReportEngine.Options.Header = reportInfo.UserHeading;
                                    _ReportEngine.Options.Subheader = reportInfo.UserSubHeading;
                                    _ReportEngine.Options.Footer = reportInfo.UserFooter;
                                }
                            }
                        }

                        allGood = true;
                    }
                    catch (Exception ex)
                    {
                        CommonUtils.DisplayException(ex, this);
                    }

                }, "Preparing report data..."))
                {
                    Cursor = Cursors.WaitCursor;
                    runner.ShowDialog(this);
                    Cursor = Cursors.Default;

                    // Back on the form thread after the dialog closes; a failure shown in the
                    // runner ends here.
                    if (!allGood)
                        return;

                    // The filter builder is told that the report data is narrowed by this form,
                    // either by the original-dataset limit or by the queue.
                    if (_LimitedCheckbox.Checked || !entireGrid)
                    {
                        _ModuleManager.FilterBuilder.HasCriteriaFromInterface = true;
                    }

                    // The viewer opens only when rows were generated. The message below covers the
                    // empty case.
                    if (_ReportEngine.ReportDataTable == null) { return; }
                    if (_ReportEngine.ReportDataTable.Rows.Count > 0)
                    {
                        using (ReportEngineReportViewerForm reportViewer = new ReportEngineReportViewerForm(_ReportEngine, _ModuleManager.FilterBuilder))
                        {
                            reportViewer.ShowDialog(this);
                        }
                    }

                }

                // Reached when generation succeeded but returned no rows.
                if (_ReportEngine.ReportDataTable.Rows.Count == 0)
                {
                    MessageBox.Show("No data found for selected report.", "Report Data Not Found");
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
            finally
            {
                // The flag applies only while the report is being produced, and finally clears it
                // even after an error or an early return.
                _ModuleManager.FilterBuilder.HasCriteriaFromInterface = false;
            }

        }

        private string BuildSortBy()
        {
            string sortBy = "";

            return sortBy;
        }

        /// <summary>
        /// Joins non-empty parts into " WHERE (a OR b) "; as a side effect it refreshes the
        /// criteria box, so every grid reload shows the current filter text.
        /// </summary>
        private string BuildWhereClause()
        {
            string whereClause = "";

            List<string> whereList = new List<string>();

            bool firstConfiguration = string.IsNullOrEmpty(whereClause);
            int top = 0;

            for (int currentIndex = 0; currentIndex < whereList.Count; currentIndex++)
            {
                if (!string.IsNullOrEmpty(whereList[currentIndex]))
                {
                    if (firstConfiguration)
                    {
                        whereClause = whereClause + " WHERE (";
                        firstConfiguration = false;
                    }
                    else
                    {
                        if (top == 0)
                        {
                            whereClause = whereClause + " AND (";
                        }
                    }

                    if (top == 0)
                    {
                        whereClause = whereClause + whereList[currentIndex];
                    }
                    else
                    {
                        if (top > 0)
                        {
                            whereClause = whereClause + " OR " + whereList[currentIndex];
                        }
                    }

                    top = top + 1;
                }
            }

            if (top > 0)
            {
                whereClause = whereClause + ") ";
            }

            SetCriteriaText();

            return whereClause;
        }

        /// <summary>
        /// The read-only criteria box shows the filter builder's current criteria string under a
        /// "Filter:" heading.
        /// </summary>
        private void SetCriteriaText()
        {
            _CriteriaTextBox.Text = "Filter:\r\n\r\n" + _ModuleManager.FilterBuilder.CriteriaString;
        }

        private string CreateFieldnames()
        {
            string fieldNames = "";
            // Reset here so the pivot is only built when this pass selects a rating-history field;
            // AppendYears sets it again.
            _RoadPivot = false;
            if (_GenerateWorkOrders)
            {
                // Work-order mode adds an OpenWO column holding 'Yes' when the open-work-order
                // join in PopulateGridDataTable found the asset, and 'No' when the join found
                // nothing.
                fieldNames = " ,CASE WHEN owo." + _ModuleManager.WorkOrderAssetColAssetIDName +" IS Null THEN 'No' ELSE 'Yes' END as 'OpenWO' ";
            }
            var yearsDone = false;
            var subAssetIDDone = false;
            // Generic fields are aliased from their description with all spaces removed. An alias
            // longer than 10 characters is cut to 9 and given a suffix: "Road Generic Field"
            // becomes "RoadGenericField" (16 characters) and then "RoadGener1".
            Action<DataRow, string, string> DoSearch = (row, field, str) =>
            {
                var desc = row["Field Description"].ToString().Replace(" ", "");
                // Descriptions of 10 characters or fewer keep their full text and get no suffix.
                if (desc.Length > 10)
                {
                    desc = desc.Substring(0, 9) + str;
                }
                fieldNames += ", v." + field + " AS [" + desc + "]";
            };
            // Works on _FieldsDT directly, so the search filter on the view has no effect on which
            // fields are queried.
            var arr = _FieldsDT.Select().OrderBy(u => u["SortOrder"]).ToArray();
            foreach (DataRow row in arr)
            {
                if ((bool)row["IsSelected"])
                {
                    string fieldName = row["Field Name"].ToSafeString();
                    switch (fieldName)
                    {
                        // The first rating-history field in sort order wins: once years are added,
                        // a later 5- or 10-year field is skipped.
                        case "10YrRtgHst":
                            {
                                if (!yearsDone)
                                {
                                    fieldNames = AppendYears(fieldNames, 10);
                                }
                                yearsDone = true;
                                break;
                            }
                        case "5YrRtgHist":
                            {
                                if (!yearsDone)
                                {
                                    fieldNames = AppendYears(fieldNames, 5);
                                }
                                yearsDone = true;
                                break;
                            }
                        case "RdGeneric1":
                        case "Generic1":
                            DoSearch(row, fieldName, "1");
                            break;
                        case "RdGeneric2":
                        case "Generic2":
                            DoSearch(row, fieldName, "2");
                            break;
                        case "RdGeneric3":
                        case "Generic3":
                            DoSearch(row, fieldName, "3");
                            break;
                        case "RdGeneric4":
                        case "Generic4":
                            DoSearch(row, fieldName, "4");
                            break;
                        // Every other field is read from the layer view as a bracketed column with
                        // its own name.
                        default:
                            {
                                fieldNames = fieldNames + ", v.[" + fieldName + "]";
                                break;
                            }
                    }
                }
            }

            // For the Sign layer each row is one sign, with RSSignID as its SubAssetID; every
            // other layer uses 0, so keys are (ID, 0).
            if (_MapLayer.RSLayerType.ToString() == "Sign")
            {
                fieldNames += ", v.[RSSignID] as SubAssetID ";
                subAssetIDDone = true;
            }
            if (!subAssetIDDone)
            {
                fieldNames += ", 0 as SubAssetID";
            }
            return fieldNames;
        }

        /// <summary>
        /// Starts an empty queue with an (ID, SubAssetID) primary key, resets its label and clears
        /// the queue flag on every grid row. It runs after each grid reload and on Clear Queue.
        /// </summary>
        private void CreateQueueDataTable()
        {
            _QueueDataTable = new DataTable();
            _QueueDataTable.Columns.Add("ID", typeof(int));
            _QueueDataTable.Columns.Add("SubAssetID", typeof(int));
            // Rows.Contains and Rows.Find in the queue handlers need this key, and the key also
            // stops a pair from being queued twice.
            _QueueDataTable.PrimaryKey = new DataColumn[] { _QueueDataTable.Columns["ID"], _QueueDataTable.Columns["SubAssetID"] };
            _RecordCountInQueueLabel.Text = "0 Assets in Queue";
            // The grid cells write through to the bound table, so this also resets IsSelected in
            // the DataTable that RowPrePaint and work-order creation read.
            foreach (DataGridViewRow row in _SelectedAssetsDataGridView.Rows)
            {
                if ((int)row.Cells["IsSelected"].Value == 1)
                {
                    row.Cells["IsSelected"].Value = 0;
                }
            }
        }

        /// <summary>
        /// Exports the whole current grid in the chosen format, without the internal IsSelected
        /// queue flag; the queue does not narrow the export.
        /// </summary>
        private void ExportData(ExternalExportFileType fileType)
        {
            List<string> removeFields = new List<string>();
            removeFields.Add("IsSelected");

            CoreUtils.ExportData(_ModuleManager, this, fileType, _MapLayer.Name, _GridDataTable,
                fileName => { }, removeFields.ToArray());
        }

        /// <summary>
        /// Always false outside work-order mode, where the grid has no OpenWO column. In work-order
        /// mode the cell is compared with "yes" ignoring case, and a null cell counts as no.
        /// </summary>
        private bool OpenWorkOrderExists(DataGridViewRow r)
        {
            if(!_GenerateWorkOrders){ return false; }
            return r.Cells["OpenWo"].Value.ToSafeString().ToLower().Equals("yes".ToLower());
        }

        /// <summary>
        /// Loads the current user's field list for this layer into a table with typed columns, then
        /// wraps it in the view that the field grid and the search box use.
        /// </summary>
        private void PopulateDataTableOfFields()
        {
            _FieldsDT = new DataTable();
            _FieldsDT.Columns.Add("UserID", typeof(int));
            _FieldsDT.Columns.Add("IsSelected", typeof(bool));
            _FieldsDT.Columns.Add("Field Name", typeof(string));
            _FieldsDT.Columns.Add("Field Description", typeof(string));
            _FieldsDT.Columns.Add("SortOrder", typeof(int));           

            using (SqlConnection sqlConn = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
            {
                sqlConn.Open();

                // The procedure receives the user ID, the layer type name and 0 for @isRALLANEX.
                // Load adds its rows to the columns defined above.
                using (DbDataReader reader = DB.DALUtils.Procs.GetDataReader(sqlConn, "dbo.SHAPEFILE_ExportGetUserFields",
                                                                            "@userID", CoreUtils.GlobalUserInfo.ID,
                                                                            "@layerName", _MapLayer.RSLayerType.ToString(),
                                                                            "@isRALLANEX", 0))
                {
                    _FieldsDT.Load(reader);                    
                }

                sqlConn.Close();
            }

            // A new view is made on every call, so any earlier search filter is dropped.
            _FieldsDataView = new DataView(_FieldsDT);
        }

        /// <summary>
        /// Binds the field list and renames its columns to the lowercase names that the check, drag
        /// and sort handlers look up. Only the checkbox, name and description are shown.
        /// </summary>
        private void PopulateExportFields()
        {
            _FieldsDataGridView.DataSource = _FieldsDataView;
            // Columns are matched by header text ignoring case; a column that is missing is simply
            // left as it is.
            foreach (DataGridViewColumn column in _FieldsDataGridView.Columns)
            {
                if (column.HeaderText.Equals("UserID", StringComparison.OrdinalIgnoreCase))
                {
                    column.Name = "userid";
                    column.Visible = false;
                    column.ValueType = typeof(int);
                }

                if (column.HeaderText.Equals("IsSelected", StringComparison.OrdinalIgnoreCase))
                {
                    column.Name = "isselected";
                    column.Visible = true;
                    // The checkbox column gets an empty header so it shows as a narrow tick
                    // column.
                    column.HeaderText = "";
                    column.ValueType = typeof(bool);
                }

                if (column.HeaderText.Equals("Field Name", StringComparison.OrdinalIgnoreCase))
                {
                    column.Name = "fieldname";
                    column.ReadOnly = true;
                }

                if (column.HeaderText.Equals("Field Description", StringComparison.OrdinalIgnoreCase))
                {
                    column.Name = "fielddesc";
                    column.ReadOnly = true;
                    column.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                }

                if (column.HeaderText.Equals("SortOrder", StringComparison.OrdinalIgnoreCase))
                {
                    column.Name = "sortorder";
                    column.ValueType = typeof(int);
                    column.Visible = false;
                    column.ReadOnly = true;
                }

                if (column.HeaderText.Equals("UserSortOrder", StringComparison.OrdinalIgnoreCase))
                {
                    column.Name = "usersortorder";
                    column.ValueType = typeof(int);
                    column.Visible = false;
                    column.ReadOnly = true;
                }

            }

            // The field grid is sorted ascending on sortorder, the order in which CreateFieldnames
            // emits the columns.
            _FieldsDataGridView.Sort(_FieldsDataGridView.Columns["sortorder"], ListSortDirection.Ascending);

            _FieldsDataGridView.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
            // The whole grid is set editable so the checkboxes can be toggled; name, description
            // and sort order stay read-only column by column.
            _FieldsDataGridView.ReadOnly = false;
        }
         
        /// <summary>
        /// Saves the user's field choices, then builds the grid query: the column list, plus joins
        /// to filter temp tables and, in work-order mode, to open work orders. It runs the
        /// procedure and resets the queue, since the old keys may no longer be in the new rows.
        /// </summary>
        private void PopulateGridDataTable()
        {
            var orderBy = BuildSortBy();
            var fieldNames = CreateFieldnames();
            var where = BuildWhereClause();
            var filterJoin = "";
            var ExtraJoin = "";                       

            // The user's field choices are written to the database before the query runs.
            SaveUserData();

            using (new ProgressHelper("Populating Data Grid...", this))
            {
                using (SqlConnection sqlConn = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
                {
                    sqlConn.Open();

                    // CreateFilterTempTable runs on this connection, before the transaction opens,
                    // so that #Filter is visible to the procedure called below on the same
                    // session.
                    if (_ModuleManager.FilterBuilder.HasCriteria)
                    {
                        _ModuleManager.FilterBuilder.CreateFilterTempTable(sqlConn);
                        filterJoin += "  INNER JOIN #Filter f ON v.RoadsoftID=f.ID ";
                    }

                    using (SqlTransaction transaction = sqlConn.BeginTransaction())
                    {
                        // Only when the box is ticked and assets were selected at open. The IDs go
                        // into #Assets and an inner join keeps only those assets.
                        if (_OriginalDataTable != null && _OriginalDataTable.Rows.Count > 0 && _LimitedDataset)
                        {
                            var sqlCreateTempTable = @"IF (SELECT OBJECT_ID('tempdb..#Assets')) is not null DROP TABLE #Assets; Create TABLE #Assets (ID int NOT NULL PRIMARY KEY)";
                            DB.DALUtils.Inline.ExecuteNonQuery(transaction, sqlCreateTempTable);
                            SqlBulkCopy sqlCopy = new SqlBulkCopy(sqlConn, SqlBulkCopyOptions.Default, transaction)
                            {
                                DestinationTableName = "#Assets"
                            };

                            // Bulk copy maps by position, so the first column of the original
                            // table fills #Assets.ID.
                            sqlCopy.WriteToServer(_OriginalDataTable);

                            filterJoin += " INNER JOIN #Assets c ON v.RoadsoftID=c.ID ";
                        }

                        var layerName = _MapLayer.RSLayerType.ToString();
                        // The pivot gives one PASER value per segment for each of the last ten
                        // years, so the years that AppendYears named can be read as columns.
                        if (_RoadPivot)
                        {
                            layerName = "#PivotView";
                            var sqlCreateRoadPivot = @";WITH cte AS ( SELECT * FROM 
		( 
		SELECT seg.ID As RoadSoftID,
			'Year' + cast(YEAR(GetDate()) - YEAR([lhist].[RSMDate]) as varchar(4)) AS 'Year', 
			lhist.Rating AS 'PASER'
		FROM ROAD_Segment seg
			LEFT OUTER JOIN ROAD_LatestSurfaceRating_VIEW surfrat ON seg.ID = surfrat.SegmentID 
			LEFT JOIN ROAD_LatestRatingInYear_VIEW lhist ON lhist.SegmentID=Seg.ID
		WHERE surfrat.SegmentID IS NOT NULL --Added this back
		) AS st 
	PIVOT ( MAX([PASER]) FOR [Year] IN ([Year0],[Year1],[Year2],[Year3],[Year4],[Year5],[Year6],[Year7],[Year8],[Year9]) ) AS pt )
	SELECT * INTO #PivotTable FROM cte;";
                            DB.DALUtils.Inline.ExecuteNonQuery(transaction, sqlCreateRoadPivot, 120);
                        }

                        // The join finds assets with at least one work order whose status is 0 or
                        // 1. DISTINCT keeps an asset with several such orders from appearing more
                        // than once.
                        if (_GenerateWorkOrders)
                        {

                            ExtraJoin += " LEFT JOIN ( SELECT DISTINCT woa." + _ModuleManager.WorkOrderAssetColAssetIDName + " FROM " + _ModuleManager.WorkOrderAssetTableName + " woa                INNER JOIN " + _ModuleManager.WorkOrderTableName + " wo ON wo.ID = " + _ModuleManager.WorkOrderAssetColIDName + "             WHERE wo." + _ModuleManager.WorkOrderColStatus + " IN (0,1) ) owo    ON v.RoadsoftID=owo." + _ModuleManager.WorkOrderAssetColAssetIDName + " ";
                        }

                        // The procedure receives the layer or pivot name, the column list, sort,
                        // where and join fragments, with a 180-second timeout.
                        _GridDataTable = DB.DALUtils.Procs.GetDataTable(transaction, "dbo.DataInterface_GetDataTable", 180, "@layerName", layerName, "@fieldNames",
                                                                         fieldNames, "@orderby", orderBy, "@where", where, "@join", filterJoin + ExtraJoin);
                        transaction.Commit();
                        // The grid's IsSelected column is made writable so the queue handlers can
                        // set it to 1 or 0.
                        _GridDataTable.Columns["IsSelected"].ReadOnly = false;
                    }
                    // Every reload empties the queue and resets both count labels.
                    CreateQueueDataTable();
                    // Same grammar as the queue label: "1 Asset", otherwise "N Assets".
                    _RecordCountLabel.Text = _GridDataTable.Rows.Count.ToSafeString() + " Assets";
                    if (_GridDataTable.Rows.Count == 1)
                    {
                        _RecordCountLabel.Text = _GridDataTable.Rows.Count.ToSafeString() + " Asset";
                    }
                    _RecordCountInQueueLabel.Text = _QueueDataTable.Rows.Count.ToSafeString() + " Assets in Queue";
                    if(_QueueDataTable.Rows.Count == 1)
                    {
                        _RecordCountInQueueLabel.Text = _QueueDataTable.Rows.Count.ToSafeString() + " Asset in Queue";
                    }
                }
            }
        }

        /// <summary>
        /// Builds one submenu for each report display group, holding that group's reports that
        /// allow filtering. The CSV, LogJob and Retro reports are left out, and empty groups are
        /// not added.
        /// </summary>
        private void PopulateReportContextMenu()
        {
            foreach (String group in _ReportEngine.DisplayGroupList)
            {
                ToolStripMenuItem groupMenu = new ToolStripMenuItem(group);
                foreach (ReportInfo report in _ReportEngine.ReportInfoList)
                {
                    // A report is listed only when it allows filtering, its name has no "CSV", its
                    // ID contains neither "LogJob" nor "Retro", and it belongs to the current
                    // group.
                    if (report.AllowFilter && !report.Name.Contains("CSV") && !report.ID.Contains("LogJob") && !report.ID.Contains("Retro") && report.DisplayGroup == group)
                    {
                        ToolStripMenuItem menuItem = new ToolStripMenuItem(report.Name, null, ReportClicked);
                        menuItem.Tag = report;
                        groupMenu.DropDownItems.Add(menuItem);
                    }
                }

                if (groupMenu.DropDownItems.Count > 0)
                {
                    _SelectReportContextMenuStrip.Items.Add(groupMenu);
                }
            }

            // With no eligible reports, the report button is hidden.
            if (_SelectReportContextMenuStrip.Items.Count == 0)
            {
                _ReportButton.Visible = false;
            }
        }

        /// <summary>
        /// Gets the layer's selected IDs for the current session from the grid procedure. For
        /// entity-mirror layers other than Sidewalk it returns null, and Form_Load then hides the
        /// limit checkbox.
        /// </summary>
        private DataTable GetDataTableOfSelectedIDs()
        {
            var layerName = "";
            var layerType = _MapLayer.RSLayerType;
            layerName = layerType.ToString();
            var feaTableName = (_MapLayer as BuiltinMapLayer).UserFeatureTableName;

            List<object> parms = new List<object> { "@layerName", layerName, "@sessionID", CoreUtils.GlobalUserInfo.SessionID };
            // Sidewalk is the one entity-mirror layer that still uses the selected-ID procedure.
            if (!layerType.IsEntityMirrorModule || layerType == RoadsoftLayerType.Sidewalk)
            {
                return DB.DALUtils.Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.DataInterface_GetSelectedIDs", 900, parms.ToArray());
            }
            return null;
        }

        /// <summary>
        /// Replaces the user's saved field list for this layer: it deletes the user's rows, then
        /// bulk-inserts the current checked state, names and sort order. Errors are shown and then
        /// swallowed, so the grid load that follows still runs.
        /// </summary>
        private void SaveUserData()
        {
            try
            {
                var userFieldsTableName = "LYR_Export_" + _MapLayer.RSLayerType.ToString() + "_User";
                // The delete is run on its own, before the bulk copy opens its connection.
                DB.DALUtils.Inline.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "DELETE FROM " + userFieldsTableName + " WHERE UserID=@UserID", "@UserID", CoreUtils.GlobalUserInfo.ID);
                using (SqlBulkCopy bulkData = new SqlBulkCopy(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
                {
                    bulkData.ColumnMappings.Add("IsSelected", "IsSelected");
                    // Field Name fills both FieldName and UserFieldName.
                    bulkData.ColumnMappings.Add("Field Name", "FieldName");
                    bulkData.ColumnMappings.Add("Field Name", "UserFieldName");
                    bulkData.ColumnMappings.Add("Field Description", "Description");
                    bulkData.ColumnMappings.Add("UserID", "UserID");
                    bulkData.ColumnMappings.Add("SortOrder", "SortOrder");
                    bulkData.BulkCopyTimeout = 600;
                    bulkData.DestinationTableName = userFieldsTableName;
                    // Copies the full table, including rows the search filter hides.
                    bulkData.WriteToServer(_FieldsDataView.Table);
                }
                // The module settings are saved along with the field list.
                _UserSettings.Save();

            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }
        #endregion


        #region Private Enums
        /// <summary>
        /// Which rows map selection uses: the queued keys or the highlighted grid rows.
        /// </summary>
        private enum ListSource
        {
            Queue,
            Highlighted
        }

        /// <summary>
        /// Signature of SelectionAction, called by the apply-selection menu items with the chosen
        /// source.
        /// </summary>
        private delegate void SelectionHandler(ListSource listSource);
        #endregion

    }
}
