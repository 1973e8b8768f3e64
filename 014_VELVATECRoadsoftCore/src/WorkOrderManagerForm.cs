/*
 * Lists the work order asset rows for one map layer's module, lets the user filter, sort and check
 * those rows, and then runs bulk database actions on the checked ones. When the form is shown,
 * SetupWorkOrders loads every row through a stored procedure into _AllWorkOrders and binds it to
 * the grid. The DataSourceChanged handler then lays out the columns from saved user settings and
 * rebuilds the filter property grid. After that, ApplyFilter and ApplySort turn the grid's values
 * and the sort list into the DataView's RowFilter and Sort strings. Each bulk action opens a new
 * SQL connection, copies the checked, visible rows into a #SelectedWorkOrders temp table, and runs
 * a procedure or query on that same connection. ResetFormData then saves the checked rows,
 * reloads, and lets DataBindingComplete check matching rows again, while widths, column order,
 * sort and filter values are written back to UserSettings as they change.
 */
#region Using directives

using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Entity.Storage.TSQL;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.SmartPropertyGrid;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using VELVATEC.Common.DB.DALUtils;
using VELVATEC.Roadsoft.Shared;

#endregion Using directives

namespace VELVATEC.Roadsoft.Core
{
    public class WorkOrderManagerForm : RSLDCBaseForm
    {
        /// <summary>
        /// Hush key for checkbox changes made by code. The check and uncheck menu handlers open it
        /// around their loops, and _WorkOrderDataGridView_CellValueChanged returns at once while it
        /// is hushed. The count of checked rows is then recomputed once after the loop, not once
        /// per row.
        /// </summary>
        private const string HUSH_HELPER = "SHHHH";
        /// <summary>
        /// Hush key held while DataSourceChanged applies saved widths to the columns. While it is
        /// held, _WorkOrderDataGridView_ColumnWidthChanged returns early, so those programmatic
        /// widths are not written back to UserSettings one column at a time.
        /// </summary>
        private const string DRAWING_COLUMN_WIDTH = "DRAWING_COLUMN_WIDTH";

        /// <summary>
        /// Supplies the map layer, the view manager, and the table and column names that are passed
        /// as stored procedure parameters. Almost every handler below reads it.
        /// </summary>
        private ModuleManagerBase _ModuleManager;

        //****All work orders from DB************
        private DataTable _AllWorkOrders;
        /// <summary>
        /// DataView RowFilter expression built fresh by each ApplyFilter call. An empty string
        /// means no rows are filtered out.
        /// </summary>
        private string _WorkOrderRowFilterString = string.Empty;

        //*******Options loaded from settings****
        private UserSettings _UserSettings;

        /// <summary>
        /// Holds the form's window state, which the Shown handler binds and applies. ApplyFilter
        /// saves it together with UserSettings.
        /// </summary>
        private IModuleSettings _ModuleSettings;

        //****Columns to order by****************
        private List<string> _SortColumns = new List<string>();

        //****Combobox values for filter********
        private Dictionary<string, string[]> _ComboboxEntries;

        //****Grid column layout*****************
        private Dictionary<string, int> _ColumnOrder;
        /// <summary>
        /// Maps column name to width. It is seeded from UserSettings in the constructor and
        /// replaced with a full snapshot on every user resize. DataSourceChanged applies each entry
        /// it finds to the matching column.
        /// </summary>
        private Dictionary<string, int> _ColumnWidth;

        //****Column user display value mapping**
        private Dictionary<string, string> columnDictionary = new Dictionary<string, string>
        {
            {WorkOrderColumns.UserWorkOrderID.ToString(), "Work Order#"},
            {WorkOrderColumns.WorkAuthBy.ToString(), "Authorized By"},
            {WorkOrderColumns.woPriority.ToString(), "Priority"},
            {WorkOrderColumns.Status.ToString(), "Status"},
            {WorkOrderColumns.Description.ToString(), "Description"},
            {WorkOrderColumns.selectedColumn.ToString(), ""},
            {WorkOrderColumns.EnteredDate.ToString(), "Entered Date"},
            {WorkOrderColumns.ComplDate.ToString(), "Completed Date"},
            {WorkOrderColumns.WorkOrderID.ToString(), "Work Order ID"},
            {WorkOrderColumns.AssignedTo.ToString(), "Assigned To"},
            {WorkOrderColumns.AssetType.ToString(), "Asset Type"},
            {WorkOrderColumns.ShortDesc.ToString(), "Short Description"},
            {WorkOrderColumns.WorkerComments.ToString(), "Worker Comments"},
            {WorkOrderColumns.Activity.ToString(), "Activity"},
            {WorkOrderColumns.RoadName.ToString(), "Road Name"},
            {WorkOrderColumns.PRNo.ToString(), "PRNo"},
            {WorkOrderColumns.SubAssetID.ToString(), "Sub Asset ID"},
            {WorkOrderColumns.AssetID.ToString(), "Asset ID"},
            {WorkOrderColumns.Long.ToString(), "Longitude"},
            {WorkOrderColumns.Lat.ToString(), "Latitude"},
            {WorkOrderColumns.RefInt.ToString(), "Reference"},
        };

        /// <summary>
        /// Column names from WorkOrderColumns, cached as strings. They must match the field names
        /// that GetAllWorkOrders requests, because the grid columns are generated from the returned
        /// DataTable and looked up by these names.
        /// </summary>
        private readonly string ColActivity = WorkOrderColumns.Activity.ToString();
        private readonly string ColAssetID = WorkOrderColumns.AssetID.ToString();
        private readonly string ColAssetType = WorkOrderColumns.AssetType.ToString();
        private readonly string ColAssignedTo = WorkOrderColumns.AssignedTo.ToString();
        private readonly string ColDescription = WorkOrderColumns.Description.ToString();
        private readonly string ColEnteredDate = WorkOrderColumns.EnteredDate.ToString();
        private readonly string ColCompletedDate = WorkOrderColumns.ComplDate.ToString();
        private readonly string ColPRNo = WorkOrderColumns.PRNo.ToString();
        private readonly string ColRoadName = WorkOrderColumns.RoadName.ToString();

        /// <summary>
        /// Name of the boolean checkbox column. It is the only column left editable, and every
        /// "checked" test in this form reads its cell value with a bool cast.
        /// </summary>
        private readonly string ColselectedColumn = WorkOrderColumns.selectedColumn.ToString();
        private readonly string ColShortDesc = WorkOrderColumns.ShortDesc.ToString();
        private readonly string ColStatus = WorkOrderColumns.Status.ToString();
        private readonly string ColSubAssetID = WorkOrderColumns.SubAssetID.ToString();
        private readonly string ColUserWorkOrderID = WorkOrderColumns.UserWorkOrderID.ToString();
        private readonly string ColwoPriority = WorkOrderColumns.woPriority.ToString();
        private readonly string ColWorkAuthBy = WorkOrderColumns.WorkAuthBy.ToString();
        private readonly string ColWorkerComments = WorkOrderColumns.WorkerComments.ToString();
        private readonly string ColWorkOrderID = WorkOrderColumns.WorkOrderID.ToString();
        private readonly string ColLong = WorkOrderColumns.Long.ToString();
        private readonly string ColLat = WorkOrderColumns.Lat.ToString();
        private readonly string ColRefInt = WorkOrderColumns.RefInt.ToString();

        //****For performance*********************
        private bool _Loading;

        /// <summary>
        /// DataRows that were checked before a reload. SaveSelectionState fills it, and
        /// DataBindingComplete uses it once and then clears it.
        /// </summary>
        private DataRow[] _SelectedWorkOrderRows;
        /// <summary>
        /// Number of checked, visible rows, kept current by UpdateUsableOptionsAndCheckCounts. When
        /// it is zero, the set-attribute, set-activity and map-selection actions stop with a
        /// message before touching the database.
        /// </summary>
        private int _CheckedWorkOrders;

        //****Control Handling*********************
        private DataGridView _DGVClickedByContextMenuStrip;

        #region Designer Fields

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ContextMenuStrip _CheckContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem _CheckAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _UnCheckAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem _CheckHighlightedToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _UnCheckHighlightedToolStripMenuItem;
        private System.Windows.Forms.Button _PrintButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolTip ToolTip;
        private System.Windows.Forms.FlowLayoutPanel _FlowLayoutPanelWorkOrders;
        private System.Windows.Forms.Button _CloseWorkOrdersButton;
        private System.Windows.Forms.Button _GenerateWorkOrderButton;
        private System.Windows.Forms.Button _SetButton;
        private System.Windows.Forms.ContextMenuStrip _SetContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem _AssignedToToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _AuthorizedByToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _DescriptionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _PriorityToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem _StatusToolStripMenuItem1;
        private System.Windows.Forms.ContextMenuStrip _PrintContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem fullWorkOrdersToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem compactWorkOrdersToolStripMenuItem;
        private System.Windows.Forms.DataGridView _WorkOrderDataGridView;
        private System.Windows.Forms.ListBox _SortOrderList;
        private System.Windows.Forms.Button _MoveListItemUpButton;
        private System.Windows.Forms.Button _MoveListItemDownButton;
        private System.Windows.Forms.Button _ApplySortButton;
        private System.Windows.Forms.Button _DeleteWorkOrderButton;
        /// <summary>
        /// Interval of 500 ms. While running, it blinks the Apply Filter button to show that filter
        /// values have changed but are not yet applied.
        /// </summary>
        private System.Windows.Forms.Timer _ResponsiveUITimer;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel _TableLayoutPanelMain;
        private System.Windows.Forms.TableLayoutPanel _TableLayoutPanelFilterSort;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TableLayoutPanel _TableLayoutPanelWorkOrders;
        private System.Windows.Forms.Label _WorkOrdersLabel;
        private VisualHint.SmartPropertyGrid.PropertyGrid _FilterSmartPropertyGrid;
        private System.Windows.Forms.Button _ApplyButton;
        private System.Windows.Forms.Button _ApplyAsMapSelectionButton;
        private System.Windows.Forms.ToolStripMenuItem _ActivityToolStripMenuItem;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
        private System.Windows.Forms.Button _RefreshButton;
        private System.Windows.Forms.Button _VisibleWorkOrdersLabel;
        private System.Windows.Forms.Button _CheckedWorkOrdersLabel;

        #endregion Designer Fields

        #region Work Order Controls and Form Methods

        public WorkOrderManagerForm(ModuleManagerBase moduleManager, UserSettings settings, IModuleSettings moduleSettings)
        {
            InitializeComponent();

            //image assignments
            _SetButton.Image = Properties.Resources.page_white_gear;
            _PrintButton.Image = Shared.Properties.Resources.printer;
            _GenerateWorkOrderButton.Image = Properties.Resources.page_white_add1;
            _CloseWorkOrdersButton.Image = Properties.Resources.page_white_star;
            _DeleteWorkOrderButton.Image = Properties.Resources.page_white_delete;
            _ApplyAsMapSelectionButton.Image = Properties.Resources.map_add;
            _ApplySortButton.Image = Properties.Resources.import;
            _MoveListItemUpButton.Image = Properties.Resources.UpArrowDarkGreen16x16;
            _MoveListItemDownButton.Image = Properties.Resources.DownArrowDarkGreen16x16;
            _ApplyButton.Image = Properties.Resources.Filter2HS;
            _RefreshButton.Image = Properties.Resources.database_refresh;

            DALRINOR.WinForms.Controls.Utilities.SetDataGridViewResizableDefaults(_WorkOrderDataGridView);

            _FilterSmartPropertyGrid.SetStyle(DALRINOR.SmartPropertyGrid.SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithoutComments);

            _UserSettings = settings;
            _ModuleSettings = moduleSettings;
            _ModuleManager = moduleManager;

            // Saved widths are read once here. DataSourceChanged applies them on every rebind, and
            // ColumnWidthChanged replaces this dictionary whenever the user resizes a column.
            _ColumnWidth = _UserSettings.WorkOrderManagerForm_ColumnWidth;

            _WorkOrdersLabel.Text = _ModuleManager.MapLayer.DisplayName + " Work Orders";

            Text = _ModuleManager.MapLayer.DisplayName + " Work Order Manager";

            // Sign layers relabel the delete button as Remove. _DeleteWorkOrderButton_Click
            // compares the button text and uses the permanent-delete wording only while the text
            // is still Delete.
            if (_ModuleManager.MapLayer.RSLayerType.Name == RoadsoftLayerType.Sign.ToString())
            {
                _DeleteWorkOrderButton.Text = "Remove";
            }

            // Generating and printing are offered only for modules that report
            // DataInterfaceCapable; the buttons stay hidden otherwise.
            _GenerateWorkOrderButton.Visible = _ModuleManager.DataInterfaceCapable;
            _PrintButton.Visible = _ModuleManager.DataInterfaceCapable;
        }

        private void _WorkOrderManagerForm_Shown(object sender, EventArgs e)
        {
            // The saved window state is bound and applied before loading starts, so the form
            // already has its saved size and position while the long load runs.
            _ModuleSettings.ModuleFormState.BindTo(this);
            _ModuleSettings.ModuleFormState.Apply();

            var allGood = false;
            // _Loading makes CellValueChanged ignore the cell events raised while the grid is
            // being filled during this first load.
            _Loading = true;

            // SetupWorkOrders runs inside a modal progress form. allGood becomes true only if it
            // finishes without throwing, and any exception is displayed inside the lambda rather
            // than passed out.
            using (var longProcess = new DALRINOR.Common.WinForms.LongProcessRunnerForm(() =>
             {
                 try
                 {
                     SetupWorkOrders();
                     allGood = true;
                 }
                 catch (Exception ex)
                 {
                     ex.DisplayException(this);
                 }
             }, "Loading Work Orders..."))
            {
                Cursor = Cursors.WaitCursor;
                longProcess.ShowDialog(this);
                Cursor = Cursors.Default;
            }

            _Loading = false;
            // A failed load closes the form instead of leaving it open with an empty or half-built
            // grid.
            if (!allGood)
            {
                Close();
            }

            // Filter grid events raised during loading may have started the blink timer. It is
            // stopped here so the Apply button does not blink for filters that were just applied.
            _ResponsiveUITimer.Enabled = false;
        }

        private void _WorkOrderDataGridView_DataSourceChanged(object sender, EventArgs e)
        {
            try
            {
                // With no saved sort, the default sort list is built in the column loop below from
                // the visible key columns, in grid column order. Otherwise the saved list is used
                // as it stands.
                var loadDefault = false;
                if (_UserSettings.WorkOrderManagerForm_Sort == null
                    || !_UserSettings.WorkOrderManagerForm_Sort.Any())
                {
                    loadDefault = true;
                }
                else
                {
                    _SortColumns = _UserSettings.WorkOrderManagerForm_Sort;
                }

                // Widths set inside this scope are not saved back, because ColumnWidthChanged
                // returns while DRAWING_COLUMN_WIDTH is hushed.
                using (new HushHelper(DRAWING_COLUMN_WIDTH))
                {
                    foreach (DataGridViewColumn c in _WorkOrderDataGridView.Columns)
                    {
                        // HeaderText is compared here before it is replaced further down, while it
                        // still holds the generated column name. This hides Latitude and
                        // Longitude, and because they are hidden they never join the default sort
                        // list.
                        if (c.HeaderText.Equals(ColLat, StringComparison.OrdinalIgnoreCase)
                            || c.HeaderText.Equals(ColLong, StringComparison.OrdinalIgnoreCase))
                        {
                            c.DefaultCellStyle.ForeColor = Color.Red;
                            c.Visible = false;
                        }

                        // Only the checkbox column stays editable. The grid as a whole is made
                        // editable after this loop, so that per-column ReadOnly is what stops
                        // edits to the data columns.
                        if (c.Name.Equals(ColselectedColumn, StringComparison.OrdinalIgnoreCase))
                        {
                            c.ReadOnly = false;
                        }
                        else
                        {
                            c.ReadOnly = true;
                        }

                        // A column with no entry in columnDictionary gets a null header text.
                        columnDictionary.TryGetValue(c.Name, out var headerText);
                        c.HeaderText = headerText;

                        // Sort entries are header texts, for example "Status" or "Entered Date",
                        // not column names. ApplySort maps them back to column names through
                        // columnDictionary.
                        if (c.Visible == true)
                        {
                            if (c.Name == ColStatus
                                || c.Name == ColwoPriority
                                || c.Name == ColWorkAuthBy
                                || c.Name == ColUserWorkOrderID
                                || c.Name == ColAssignedTo
                                || c.Name == ColCompletedDate
                                || c.Name == ColEnteredDate
                                || c.Name == ColAssetType
                                )
                            {
                                if (loadDefault)
                                {
                                    _SortColumns.Add(c.HeaderText);
                                }
                            }
                        }

                        // reset column widths
                        if (c.Name == ColselectedColumn)
                        {
                            // The checkbox column always gets a width of 30. Every other column
                            // takes its saved width only if _ColumnWidth has an entry for its
                            // name.
                            c.Width = 30;
                        }
                        else if (_ColumnWidth != null && _ColumnWidth.ContainsKey(c.Name))
                        {
                            c.Width = _ColumnWidth[c.Name];
                        }
                    }
                }

                // The format "d" shows the entered and completed dates as short dates, without the
                // time.
                _WorkOrderDataGridView.Columns[ColEnteredDate].DefaultCellStyle.Format = "d";
                _WorkOrderDataGridView.Columns[ColCompletedDate].DefaultCellStyle.Format = "d";

                // Editing starts on a keystroke or F2. Checkbox clicks are committed straight away
                // by CurrentCellDirtyStateChanged.
                _WorkOrderDataGridView.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
                _WorkOrderDataGridView.ReadOnly = false;

                // The sort list and the filter grid are rebuilt on every rebind.
                // PopulateFilterGrid reads _AllWorkOrders, which SetupWorkOrders loads before
                // setting DataSource.
                _SortOrderList.Items.Clear();
                _SortOrderList.Items.AddRange(_SortColumns.ToArray());
                PopulateFilterGrid();

                var counter = 0;
                // Without a saved order, a default order is built with positions 0 to 16, checkbox
                // column first. Latitude and Longitude are not listed and stay where the grid
                // generated them.
                if (_UserSettings.WorkOrderManagerForm_ColumnOrder == null ||
                    !_UserSettings.WorkOrderManagerForm_ColumnOrder.Any())
                {
                    _ColumnOrder = new SerializableDictionary<string, int>();
                    _ColumnOrder.Add(ColselectedColumn, counter);
                    counter++;

                    _ColumnOrder.Add(ColAssetType, counter);
                    counter++;

                    _ColumnOrder.Add(ColActivity, counter);
                    counter++;

                    _ColumnOrder.Add(ColUserWorkOrderID, counter);
                    counter++;
                    _ColumnOrder.Add(ColPRNo, counter);
                    counter++;
                    _ColumnOrder.Add(ColRoadName, counter);
                    counter++;

                    _ColumnOrder.Add(ColRefInt, counter);
                    counter++;

                    _ColumnOrder.Add(ColStatus, counter);
                    counter++;
                    _ColumnOrder.Add(ColAssignedTo, counter);
                    counter++;
                    _ColumnOrder.Add(ColWorkAuthBy, counter);
                    counter++;
                    _ColumnOrder.Add(ColwoPriority, counter);
                    counter++;
                    _ColumnOrder.Add(ColEnteredDate, counter);
                    counter++;
                    _ColumnOrder.Add(ColCompletedDate, counter);
                    counter++;
                    _ColumnOrder.Add(ColShortDesc, counter);
                    counter++;
                    _ColumnOrder.Add(ColDescription, counter);
                    counter++;
                    _ColumnOrder.Add(ColWorkerComments, counter);
                    counter++;
                    _ColumnOrder.Add(ColWorkOrderID, counter);
                    counter++;
                }
                else
                {
                    _ColumnOrder = _UserSettings.WorkOrderManagerForm_ColumnOrder;
                }

                // Columns are sorted by their stored position and given display indexes 0, 1, 2
                // and so on, so gaps in saved values do not matter. For example, saved {A:5, B:2}
                // gives B index 0 and A index 1.
                var sortedColumns =
                    _ColumnOrder
                        .OrderBy(kp => kp.Value)
                        .Select(kp => kp.Key)
                        .ToList();

                counter = 0;
                foreach (var col in sortedColumns)
                {
                    _WorkOrderDataGridView.Columns[col].DisplayIndex = counter;
                    counter++;
                }

                // Freezing the checkbox column, which is first in the default order, keeps it in
                // view while the user scrolls sideways.
                _WorkOrderDataGridView.Columns[ColselectedColumn].Frozen = true;
                // The order in use is stored on the settings object here. It is written to storage
                // by the next Save call, for example in ApplyFilter or in a later header drag.
                _UserSettings.WorkOrderManagerForm_ColumnOrder = _ColumnOrder;
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        private void _WorkOrderDataGridView_CellMouseUp(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Only header clicks (RowIndex -1) are handled. After the user drags a header to
            // reorder columns, every column's DisplayIndex is captured and saved as a whole new
            // map.
            if (e.RowIndex != -1)
            {
                return;
            }

            _ColumnOrder = new SerializableDictionary<string, int>();
            foreach (DataGridViewColumn c in _WorkOrderDataGridView.Columns)
            {
                _ColumnOrder.Add(c.Name, c.DisplayIndex);
            }

            _UserSettings.WorkOrderManagerForm_ColumnOrder = _ColumnOrder;
            _UserSettings.Save();
        }

        private void _WorkOrderDataGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // The bulk check and uncheck handlers hush this key, so this handler does not recount
            // once for each row they change.
            if (DALRINOR.Common.PCL.HushHelper.IsKeyHushed(HUSH_HELPER))
            {
                return;
            }

            try
            {
                // Ignored during the first load, and header cells (RowIndex -1) are skipped. Every
                // real user change to a checkbox recounts the checked rows and repaints the grid.
                if (!_Loading)
                {
                    if (e.RowIndex == -1)
                    {
                        return;
                    }

                    var row = (((DataGridView)sender).Rows[e.RowIndex].DataBoundItem as DataRowView).Row;
                    UpdateUsableOptionsAndCheckCounts();
                    _WorkOrderDataGridView.Invalidate();
                }
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        private void _WorkOrderDataGridView_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            if (DALRINOR.Common.PCL.HushHelper.IsKeyHushed(DRAWING_COLUMN_WIDTH))
            {
                return;
            }

            // The whole width map is rebuilt from every column, so one resize saves the widths of
            // all columns, not only the one that changed.
            _ColumnWidth = new SerializableDictionary<string, int>();
            foreach (DataGridViewColumn c in _WorkOrderDataGridView.Columns)
            {
                _ColumnWidth.Add(c.Name, c.Width);
            }

            _UserSettings.WorkOrderManagerForm_ColumnWidth = _ColumnWidth;
            _UserSettings.Save();
        }

        private void _WorkOrderDataGridView_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            // A checkbox edit stays pending until the cell loses focus. Committing as soon as the
            // cell is dirty makes CellValueChanged fire on the click itself, which keeps the
            // checked count current.
            if (_WorkOrderDataGridView.IsCurrentCellDirty)
            {
                _WorkOrderDataGridView.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        private void _WorkOrderDataGridView_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            // Nothing is restored unless ResetFormData has saved a selection first. An ordinary
            // first bind or a Refresh click leaves the checkboxes as the data supplied them.
            if (_SelectedWorkOrderRows == null)
            {
                return;
            }

            var newSelectedWorkOrders = new List<DataGridViewRow>();
            var newSelectedWorkOrdersAssets = new List<List<DataGridViewRow>>();
            // Each saved row is matched to the new grid rows by WorkOrderID, AssetID and
            // SubAssetID, compared as strings. A saved asset that no longer exists, for example
            // after a removal, matches nothing and is simply skipped.
            foreach (var selectedRow in _SelectedWorkOrderRows)
            {
                newSelectedWorkOrders = _WorkOrderDataGridView.Rows
                    .Cast<DataGridViewRow>()
                    .Where(
                        newRow => newRow.Cells[ColWorkOrderID].Value.ToString() ==
                                  selectedRow[ColWorkOrderID].ToString() &&
                                  newRow.Cells[ColAssetID].Value.ToString() == selectedRow[ColAssetID].ToString() &&
                                  newRow.Cells[ColSubAssetID].Value.ToString() ==
                                  selectedRow[ColSubAssetID].ToString())
                    .ToList();
                newSelectedWorkOrdersAssets.Add(newSelectedWorkOrders);
            }

            // Cleared before the rows are checked again, so later binding completions do not
            // restore this same selection a second time.
            _SelectedWorkOrderRows = null;
            foreach (var SelectedWorkOrder in newSelectedWorkOrdersAssets)
            {
                foreach (var asset in SelectedWorkOrder)
                {
                    // When the cell is already true, it is first set to false. That way the last
                    // assignment always changes the value from false to true.
                    var needToSetToFalse = false;
                    if ((bool)asset.Cells[ColselectedColumn].Value)
                    {
                        needToSetToFalse = true;
                    }

                    if (needToSetToFalse)
                    {
                        asset.Cells[ColselectedColumn].Value = false;
                    }

                    asset.Cells[ColselectedColumn].Value = true;
                }
            }

            newSelectedWorkOrders.Clear();
            newSelectedWorkOrdersAssets.Clear();
        }

        #endregion Work Order Controls and Form Methods

        #region DataGridView selection Methods

        private void _CheckContextMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            try
            {
                var cms = (ContextMenuStrip)sender;
                // Records which grid opened the menu, so that the four check and uncheck items act
                // on that grid's rows.
                _DGVClickedByContextMenuStrip = (DataGridView)cms.SourceControl;
            }
            catch (System.Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        private void _CheckAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Cells are set inside the HUSH_HELPER scope, so CellValueChanged skips its
                // per-row recount and a single recount follows. The rows are copied to an array
                // before the loop changes the values the filter reads.
                using (new DALRINOR.Common.PCL.HushHelper(HUSH_HELPER))
                {
                    foreach (var row in _DGVClickedByContextMenuStrip.Rows.Cast<DataGridViewRow>()
                        .Where(r => !(bool)r.Cells[ColselectedColumn].Value).ToArray())
                    {
                        row.Cells[ColselectedColumn].Value = true;
                    }
                }

                UpdateUsableOptionsAndCheckCounts();
            }
            catch (System.Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        private void _UnCheckAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            sender = null;
            e = null;
            try
            {
                // Same pattern as Check All, but it changes only rows that are currently checked,
                // then recounts once.
                using (new DALRINOR.Common.PCL.HushHelper(HUSH_HELPER))
                {
                    foreach (var row in _DGVClickedByContextMenuStrip.Rows.Cast<DataGridViewRow>()
                        .Where(r => (bool)r.Cells[ColselectedColumn].Value).ToArray())
                    {
                        row.Cells[ColselectedColumn].Value = false;
                    }
                }

                UpdateUsableOptionsAndCheckCounts();
            }
            catch (System.Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        private void _CheckHighlightedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Changes only the rows highlighted in the grid's selection. The grid uses
                // full-row select, so clicking anywhere in a row highlights the whole row.
                using (new DALRINOR.Common.PCL.HushHelper(HUSH_HELPER))
                {
                    foreach (var row in _DGVClickedByContextMenuStrip.SelectedRows)
                    {
                        ((DataGridViewRow)row).Cells[ColselectedColumn].Value = true;
                    }
                }

                UpdateUsableOptionsAndCheckCounts();
            }
            catch (System.Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        private void _UnCheckHighlightedRowsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Mirror of Check Highlighted: it clears the checkbox of each highlighted row
                // inside the hush scope, then recounts once.
                using (new DALRINOR.Common.PCL.HushHelper(HUSH_HELPER))
                {
                    foreach (var row in _DGVClickedByContextMenuStrip.SelectedRows)
                    {
                        ((DataGridViewRow)row).Cells[ColselectedColumn].Value = false;
                    }
                }

                UpdateUsableOptionsAndCheckCounts();
            }
            catch (System.Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        #endregion DataGridView selection Methods

        #region Work Order Control Click Methods

        private void _NewWorkOrderButton_Click(object sender, EventArgs e)
        {
            try
            {
                // New work orders are made in the Data Interface form, not here. This handler does
                // not reload the grid afterwards; Refresh does that.
                if (MessageBox.Show("Would you like to generate work orders using the Data Interface form?", "Generate Work Orders", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    _ModuleManager.ShowDataInterfaceForWorkOrders();
                }
            }
            catch (System.Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        private void _SetButton_Click(object sender, EventArgs e)
        {
            try
            {
                // The Set menu opens at the mouse position. Each of its items ends in
                // SetWorkOrderAttribute, or in the separate activity handler.
                _SetContextMenuStrip.Show(Cursor.Position);
            }
            catch (System.Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        private void _AssignedToToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                var colString = _ModuleManager.WorkOrderColAssignedTo;

                // The choices offered are the distinct Assigned To values that PopulateFilterGrid
                // collected from the loaded rows. The DropDown style also lets the user type a new
                // name, which is stored in a varchar(50) temp column.
                _ComboboxEntries.TryGetValue(ColAssignedTo, out var args);

                var dialogTitle = "Set Work Order Assignment";
                var listName = "Assignees";
                var style = ComboBoxStyle.DropDown;
                var colType = "[varchar] (50)";
                var isLookup = false;
                SetWorkOrderAttribute(colString, dialogTitle, listName, style, args, colType, isLookup);
            }
            catch (System.Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        private void _AuthorizedByToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                var colString = _ModuleManager.WorkOrderColAuthorizedBy;
                var dialogTitle = "Set Work Order Authorization";
                var listName = "Authorizers";
                // Like Assigned To, the choices are the distinct Authorized By values already in
                // the data, and free text is allowed.
                _ComboboxEntries.TryGetValue(ColWorkAuthBy, out var args);
                var style = ComboBoxStyle.DropDown;
                var colType = "[varchar] (50)";
                const bool isLookup = false;

                SetWorkOrderAttribute(colString, dialogTitle, listName, style, args, colType, isLookup);
            }
            catch (System.Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        private void _DescriptionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // PopulateFilterGrid never adds a Description key to _ComboboxEntries, so args is
                // null here. The chosen text travels through a temp column of type text.
                _ComboboxEntries.TryGetValue(ColDescription, out var args);
                var colString = _ModuleManager.WorkOrderColDescription;
                var dialogTitle = "Set Work Order Description";
                var listName = "Description";
                var style = ComboBoxStyle.DropDown;
                var colType = "text";
                const bool isLookup = false;

                SetWorkOrderAttribute(colString, dialogTitle, listName, style, args, colType, isLookup);
            }
            catch (System.Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        private void _StatusToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // For lookup attributes, args carries the lookup table name instead of a list of
                // values. DropDownList forces a pick from that table, and the chosen value is
                // stored through an int temp column.
                string[] args = { "zlkWO_Status" };
                var colString = _ModuleManager.WorkOrderColStatus;
                var dialogTitle = "Set Work Order Status";
                var listName = "Status";
                var style = ComboBoxStyle.DropDownList;
                var colType = "int";
                const bool isLookup = true;

                SetWorkOrderAttribute(colString, dialogTitle, listName, style, args, colType, isLookup);
            }
            catch (System.Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        private void _PriorityToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Same lookup pattern as Status, with the priority lookup table as the list source
                // and an int temp column.
                string[] args = { "zlkWO_Priority" };
                var colString = _ModuleManager.WorkOrderColPriority;
                var dialogTitle = "Set Work Order Priority";
                var listName = "Priority";
                var style = ComboBoxStyle.DropDownList;
                var colType = "int";
                const bool isLookup = true;

                SetWorkOrderAttribute(colString, dialogTitle, listName, style, args, colType, isLookup);
            }
            catch (System.Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        private void _PrintButton_Click(object sender, EventArgs e)
        {
            try
            {
                // The print menu opens at the mouse position and offers the full or the compact
                // report.
                _PrintContextMenuStrip.Show(Cursor.Position);
            }
            catch (System.Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        private void _PrintCompactWorkOrdersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // The temp table filled below exists only in this connection's session. That is
                // why every print helper receives this same open connection instead of opening its
                // own.
                using (var connection =
                    new System.Data.SqlClient.SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo)
                        .ADONETConnectionString))
                {
                    connection.Open();

                    // The Value column is not used for printing, so 0 is passed. A false result
                    // means no row was both checked and visible.
                    if (!AddSelectedWorkOrdersToTempTable(connection, 0))
                    {
                        MessageBox.Show(this, "Please select Work Order(s) to Print.", "Select Work Order",
                            MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }

                    var type = _ModuleManager.MapLayer.RSLayerType.Name;
                    if (type.Contains(RoadsoftLayerType.Culvert.ToString()))
                    {
                        SendSelectedCulvertsToCompactPrintPreviewForm(connection);
                    }
                    if (type.Contains(RoadsoftLayerType.Guardrail.ToString()))
                    {
                        SendSelectedGuardrailsToCompactPrintPreviewForm(connection);
                    }
                    if (type.Contains(RoadsoftLayerType.Sidewalk.ToSafeString()))
                    {
                        SendSelectedSidewalksToCompactPrintPreviewForm(connection);
                    }

                    // Sign is tested with exact equality, because a Contains test would also match
                    // TrafficSignal, which contains the text Sign.
                    if (type == RoadsoftLayerType.Sign.ToString())
                    {
                        SendSelectedSignsToCompactPrintPreviewForm(connection);
                    }
                    if (type.Contains(RoadsoftLayerType.TrafficSignal.ToString()))
                    {
                        SendSelectedSignalsToCompactPrintPreviewForm(connection);
                    }
                }
            }
            catch (System.Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        private void _PrintFullWorkOrdersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                using (var connection =
                    new System.Data.SqlClient.SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo)
                        .ADONETConnectionString))
                {
                    connection.Open();

                    if (!AddSelectedWorkOrdersToTempTable(connection, 0))
                    {
                        MessageBox.Show(this, "Please select Work Order(s) to Print.", "Select Work Order",
                            MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }

                    // The layer type name picks the report family in the same way as compact
                    // printing. The exact Sign comparison keeps TrafficSignal layers from also
                    // printing the sign report.
                    var type = _ModuleManager.MapLayer.RSLayerType.Name;
                    if (type.Contains(RoadsoftLayerType.Culvert.ToString()))
                    {
                        SendSelectedCulvertsToFullPrintPreviewForm(connection);
                    }
                    if (type.Contains(RoadsoftLayerType.Guardrail.ToString()))
                    {
                        SendSelectedGuardrailsToFullPrintPreviewForm(connection);
                    }
                    if (type.Contains(RoadsoftLayerType.Sidewalk.ToString()))
                    {
                        SendSelectedSidewalksToFullPrintPreviewForm(connection);
                    }
                    if (type == RoadsoftLayerType.Sign.ToString())
                    {
                        SendSelectedSignsToFullPrintPreviewForm(connection);
                    }
                    if (type.Contains(RoadsoftLayerType.TrafficSignal.ToString()))
                    {
                        SendSelectedSignalsToFullPrintPreviewForm(connection);
                    }
                }
            }
            catch (System.Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        private void _SetActivityButton_Click(object sender, EventArgs e)
        {
            try
            {
                // The count is checked before the dialog opens, so the user is not asked for an
                // activity when nothing is checked.
                if (_CheckedWorkOrders == 0)
                {
                    MessageBox.Show(this, "No Selections Made. Please select Work Order(s) to Update.",
                        "Select Work Order", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                using (var connection =
                    new System.Data.SqlClient.SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo)
                        .ADONETConnectionString))
                {
                    connection.Open();
                    var args = new List<object>();

                    // The module's activity table name is the list source. A drop-down list forces
                    // the user to pick one of its entries.
                    string[] comboList = { _ModuleManager.WorkOrderActivityTableName };
                    var dialogTitle = "Set Activity";
                    var listName = "Activities";
                    var style = ComboBoxStyle.DropDownList;
                    const bool isLookup = true;

                    using (var winform = new WorkOrderControlSetAttributeForm(_ModuleManager.ViewManager, comboList, dialogTitle, listName, style, isLookup, false))
                    {
                        winform.StartPosition = FormStartPosition.CenterParent;
                        var result = winform.ShowDialog(this);

                        if (result != DialogResult.OK)
                        {
                            return;
                        }

                        // SelectedValue is parsed as an int, and a failed parse leaves val at 0.
                        // The chosen id reaches the procedure through the Value column of every
                        // temp-table row.
                        int.TryParse(winform.SelectedValue, out var val);

                        // The temp table is filled only after the dialog returns OK. Cancelling
                        // therefore returns before any row is inserted.
                        if (!AddSelectedWorkOrdersToTempTable(connection, val))
                        {
                            MessageBox.Show(this, "Please select Work Order(s) to Update.", "Select Work Order",
                                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }

                        // The procedure receives the module's asset table and its column names as
                        // parameters, next to the rows already placed in #SelectedWorkOrders on
                        // this connection.
                        args.Add("@WorkOrderAssetTableName");
                        args.Add(_ModuleManager.WorkOrderAssetTableName);
                        args.Add("@ActivityColumn");
                        args.Add(_ModuleManager.WorkOrderAssetColActivityName);

                        args.Add("@WorkOrderIDName");
                        args.Add(_ModuleManager.WorkOrderAssetColIDName);
                        args.Add("@WorkOrderAssetIDName");
                        args.Add(_ModuleManager.WorkOrderAssetColAssetIDName);
                        args.Add("@WorkOrderSubAssetIDName");
                        args.Add(_ModuleManager.WorkOrderAssetColSubAssetIDName);
                    }

                    DAL.Procs.ExecuteNonQuery(connection, "WorkOrderControl_UpdateDetail", args.ToArray());
                    connection.Close();
                }

                // Reloads through ResetFormData, which keeps the same assets checked after the
                // data is fetched again.
                ResetFormData();
            }
            catch (System.Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        /// <summary>
        /// Sign and Culvert layers use a close dialog that also collects maintenance details, which
        /// are passed as extra procedure parameters. Other layers pass only the completion date.
        /// </summary>
        private void _CloseWorkOrdersButton_Click(object sender, EventArgs e)
        {
            try
            {
                // MaxValue is only a starting value. Every dialog branch either returns on cancel
                // or overwrites it before it is added to args.
                var completionDate = DateTime.MaxValue;
                var maintenanceAuthorization = "";
                var maintenanceReason = "";

                using (var connection =
                    new System.Data.SqlClient.SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo)
                        .ADONETConnectionString))
                {
                    connection.Open();

                    var args = new List<object>();

                    // The selection is copied before any dialog is shown. Cancelling the dialog
                    // below returns without calling WorkOrderControl_BulkClose.
                    if (!AddSelectedWorkOrdersToTempTable(connection, 0))
                    {
                        MessageBox.Show(this, "Please select Work Order(s) to Close.", "Select Work Order",
                            MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }

                    args.Add("@WorkOrderTableName");
                    args.Add(_ModuleManager.WorkOrderTableName);
                    args.Add("@CompletionDateColumnName");
                    args.Add(_ModuleManager.WorkOrderColCompletionDate);
                    args.Add("@StatusColumnName");
                    args.Add(_ModuleManager.WorkOrderColStatus);

                    // Sign adds the completion date and the reason. Culvert adds the date, the
                    // authorization and the reason. Every other layer uses the parameterless
                    // dialog and adds only the date.
                    if (_ModuleManager.MapLayer.RSLayerType == RoadsoftLayerType.Sign)
                    {
                        using (var closeOrderDiag = new WorkOrderControlCloseForm(_ModuleManager.ViewManager, RoadsoftLayerType.Sign.ToString()))
                        {
                            var result = closeOrderDiag.ShowDialog(this);

                            if (DialogResult.OK != result)
                            {
                                return;
                            }

                            completionDate = closeOrderDiag.CompletionDate;
                            maintenanceAuthorization = closeOrderDiag.MaintenanceAuthorization;
                            maintenanceReason = closeOrderDiag.MaintenanceReason;
                        }

                        args.Add("@CompletionDate");
                        args.Add(completionDate);
                        args.Add("@MaintenanceReason");
                        args.Add(maintenanceReason);
                    }
                    else if (_ModuleManager.MapLayer.RSLayerType == RoadsoftLayerType.Culvert)
                    {
                        using (var closeOrderDiag = new WorkOrderControlCloseForm(_ModuleManager.ViewManager, RoadsoftLayerType.Culvert.ToString()))
                        {
                            var result = closeOrderDiag.ShowDialog(this);

                            if (DialogResult.OK != result)
                            {
                                return;
                            }

                            completionDate = closeOrderDiag.CompletionDate;
                            maintenanceAuthorization = closeOrderDiag.MaintenanceAuthorization;
                            maintenanceReason = closeOrderDiag.MaintenanceReason;

                            args.Add("@CompletionDate");
                            args.Add(completionDate);
                            args.Add("@MaintenanceAuthorization");
                            args.Add(maintenanceAuthorization);
                            args.Add("@MaintenanceReason");
                            args.Add(maintenanceReason);
                        }
                    }
                    else
                    {
                        using (var closeOrderDiag = new WorkOrderControlCloseForm())
                        {
                            var result = closeOrderDiag.ShowDialog(this);

                            if (DialogResult.OK != result)
                            {
                                return;
                            }

                            completionDate = closeOrderDiag.CompletionDate;

                            args.Add("@CompletionDate");
                            args.Add(completionDate);
                        }
                    }

                    DAL.Procs.ExecuteNonQuery(connection, "WorkOrderControl_BulkClose", args.ToArray());
                }
                // Reloads while keeping the checked rows, so the completed work orders stay
                // checked when their status changes.
                ResetFormData();
            }
            catch (System.Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        private void _MoveListItemUpButton_Click(object sender, EventArgs e)
        {
            try
            {
                var selectedIdx = _SortOrderList.SelectedIndex;
                var selectedItem = _SortOrderList.SelectedItem;

                if (selectedItem == null)
                {
                    return;
                }

                // The top item cannot move up. Any other item is removed, reinserted one place
                // higher and selected again. The new order takes effect only when Apply Sort is
                // clicked.
                if (selectedIdx > 0)
                {
                    _SortOrderList.Items.Remove(selectedItem);
                    _SortOrderList.Items.Insert(selectedIdx - 1, selectedItem);
                    _SortOrderList.SetSelected(selectedIdx - 1, true);
                }
            }
            catch (System.Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        private void _MoveListItemDownButton_Click(object sender, EventArgs e)
        {
            try
            {
                var selectedIdx = _SortOrderList.SelectedIndex;
                var selectedItem = _SortOrderList.SelectedItem;

                if (selectedItem == null)
                {
                    return;
                }

                // Same as moving up, but limited by the last index: the bottom item stays where it
                // is.
                if (selectedIdx < _SortOrderList.Items.Count - 1)
                {
                    _SortOrderList.Items.Remove(selectedItem);
                    _SortOrderList.Items.Insert(selectedIdx + 1, selectedItem);
                    _SortOrderList.SetSelected(selectedIdx + 1, true);
                }
            }
            catch (System.Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        private void _ApplyFilterButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Filtering can hide checked rows, and the count includes only visible rows, so
                // the count is recomputed right after filtering.
                ApplyFilter();
                UpdateUsableOptionsAndCheckCounts();
            }
            catch (System.Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        private void _ApplySortButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Turns the current order of the sort list box into the DataView's Sort string.
                ApplySort();
            }
            catch (System.Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        private void _DeleteWorkOrderButton_Click(object sender, EventArgs e)
        {
            try
            {
                using (var connection =
                    new System.Data.SqlClient.SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo)
                        .ADONETConnectionString))
                {
                    connection.Open();

                    // Rows are copied before the confirmation, so a No answer returns without
                    // calling the procedure.
                    if (!AddSelectedWorkOrdersToTempTable(connection, 0))
                    {
                        MessageBox.Show(this, "Please select Work Order(s) Asset(s) for removal.", "Select Work Order",
                            MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }

                    var msg =
                        "Are you sure you want to remove assets from selected work orders? \r\n\r\n Please Note: If no assets (eg. support and signs) remain for a work order, the work order will be deleted.";
                    var title = "Remove from Work Orders?";
                    // On Sign layers the constructor renamed this button Remove. Its text
                    // therefore decides between the removal wording and the permanent-delete
                    // wording.
                    if (_DeleteWorkOrderButton.Text == "Delete")
                    {
                        msg = "Are you sure that you want to forever delete selected work order(s) from the database?";
                        title = "Delete Work Order(s)?";
                    }

                    if (MessageBox.Show(this, msg, title, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) !=
                        System.Windows.Forms.DialogResult.Yes)
                    {
                        return;
                    }

                    // WorkOrderControl_RemoveDetails gets both table names and the key column
                    // names. The rows to act on come from the temp table on this connection.
                    var args = new List<object>();
                    args.Add("@WorkOrderTableName");
                    args.Add(_ModuleManager.WorkOrderTableName);
                    args.Add("@WorkOrderAssetTableName");
                    args.Add(_ModuleManager.WorkOrderAssetTableName);

                    args.Add("@WorkOrderIDName");
                    args.Add(_ModuleManager.WorkOrderAssetColIDName);
                    args.Add("@WorkOrderAssetIDName");
                    args.Add(_ModuleManager.WorkOrderAssetColAssetIDName);
                    args.Add("@WorkOrderSubAssetIDName");
                    args.Add(_ModuleManager.WorkOrderAssetColSubAssetIDName);

                    DAL.Procs.ExecuteNonQuery(connection, "WorkOrderControl_RemoveDetails", args.ToArray());
                }
                ResetFormData();
            }
            catch (System.Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        private void _ApplyAsMapSelectionButton_Click(object sender, EventArgs e)
        {
            try
            {
                if (_CheckedWorkOrders == 0)
                {
                    MessageBox.Show(this, "No selections made. Please select work order asset(s) to view on map.",
                        "Select Work Order Assets", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                // The module's layer is made active first, because the shape selection below is
                // applied to whichever layer is active.
                if (_ModuleManager.ViewManager.CurrentView.ActiveLayer != _ModuleManager.MapLayer)
                {
                    _ModuleManager.ViewManager.CurrentView.ActiveLayer = _ModuleManager.MapLayer;
                }

                using (var connection =
                    new System.Data.SqlClient.SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo)
                        .ADONETConnectionString))
                {
                    connection.Open();

                    // The return value is ignored here, because _CheckedWorkOrders was tested
                    // above with the same checked-and-visible rule.
                    AddSelectedWorkOrdersToTempTable(connection, 0);

                    // Joins the temp table's AssetID to the ID column of the layer's RSUser.<layer
                    // name>_FEA table to get shape UIDs. Distinct drops repeats when several
                    // checked rows point at one asset, for example several sub-assets of the same
                    // asset.
                    var sqlStr =
                        "SELECT UID FROM #SelectedWorkOrders INNER JOIN RSUser." + _ModuleManager.MapLayer.Name +
                        "_FEA fea ON fea.ID = AssetID";

                    var UIDs = new int[] { };
                    UIDs = DAL.Inline.GetDataTable(connection, sqlStr)
                        .Rows.Cast<DataRow>()
                        .Select(row => (int)row["UID"])
                        .Distinct()
                        .ToArray();

                    // The collected UIDs are selected on the active layer, and the map view then
                    // zooms to that selection.
                    _ModuleManager.ViewManager.CurrentView.ActiveLayer.SelectShapes(UIDs, true);
                    _ModuleManager.ViewManager.CurrentView.ZoomToSelection();
                }
            }
            catch (System.Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        private void _RefreshButton_Click(object sender, EventArgs e)
        {
            // Reloads without calling SaveSelectionState, so checked rows are not restored
            // afterwards, unlike after ResetFormData.
            SetupWorkOrders();
        }

        #endregion Work Order Control Click Methods

        #region Filter Events

        private void ShowDisabledControlToolTipFlowLayout_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                // A disabled child shows no tooltip on its own, so the panel finds the control
                // under the pointer and shows that control's tooltip text itself, 12 pixels below
                // its centre. Moving onto empty panel space hides the tooltip.
                var c = ((FlowLayoutPanel)sender).GetChildAtPoint(e.Location, GetChildAtPointSkip.Transparent);

                if (c != null)
                {
                    var message = ToolTip.GetToolTip(c);
                    ToolTip.ShowAlways = true;
                    ToolTip.Show(message, c, c.Width / 2, c.Height / 2 + 12);
                }
                else if (c == null)
                {
                    ToolTip.ShowAlways = false;
                    ToolTip.Hide(this);
                }
            }
            catch (System.Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        private void DirtyEditorBlink_Tick(object sender, EventArgs e)
        {
            // Each tick switches the Apply button between DodgerBlue and the menu colour.
            // ApplyFilter restores the menu colour with visual-style drawing and stops the timer.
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

        private void _FilterSmartPropertyGrid_PropertyChanged(object sender, VisualHint.SmartPropertyGrid.PropertyChangedEventArgs e)
        {
            // Any change to a filter value starts the blink timer until the filter is applied.
            _ResponsiveUITimer.Enabled = true;
        }

        private void _FilterSmartPropertyGrid_PropertyEnabled(object sender, VisualHint.SmartPropertyGrid.PropertyEnabledEventArgs e)
        {
            // Enabling or disabling a filter property also counts as an unapplied change and
            // starts the blink timer.
            _ResponsiveUITimer.Enabled = true;
        }

        #endregion Filter Events

        #region Helper Methods

        #region Property Grid Handling

        /// <summary>
        /// Property ids for the filter grid. ApplyFilter finds each filter property again by these
        /// values. All of them are negative, so they differ from the root category id 0.
        /// </summary>
        private enum Fields
        {
            Status = -1,
            WorkOrderNumber = -2,
            Priority = -3,
            DateEntered = -4,
            DateEnteredFrom = -5,
            DateEnteredTo = -6,
            AssignedTo = -7,
            AuthorizedBy = -8,
            DateCompletedFrom = -9,
            DateCompletedTo = -10,
            StatusOpen = -11,
            StatusOnHold = -12,
            StatusCompleted = -13,
            PriorityNormal = -14,
            PriorityUrgent = -15,
            PriorityHigh = -16,
            PriorityLow = -17,
            SignOrSupportsOnly = -18,
        }

        /// <summary>
        /// Status filter choices. ApplyFilter puts each member's description text, such as On Hold,
        /// into the IN list it compares with the Status column.
        /// </summary>
        [TypeConverter(typeof(EnumDescriptionTypeConverter<StatusWorkOrder>))]
        private enum StatusWorkOrder
        {
            Open, [Description("On Hold")] OnHold, Completed
        }

        /// <summary>
        /// Priority choices, in the order the filter grid lists them and ApplyFilter builds its IN
        /// list for the woPriority column.
        /// </summary>
        private enum PriorityWorkOrder
        {
            Normal, Urgent, High, Low
        }

        /// <summary>
        /// Limits a Sign layer's rows by SubAssetID in ApplyFilter. OnlySupports keeps SubAssetID 0
        /// and OnlySigns keeps values above 0.
        /// </summary>
        [TypeConverter(typeof(EnumDescriptionTypeConverter<SignsOrSupports>))]
        private enum SignsOrSupports
        {
            [Description("Only Supports")] OnlySupports, [Description("Only Signs")] OnlySigns
        }

        /// <summary>
        /// Names of the columns that GetAllWorkOrders requests. Each member's ToString is used as a
        /// grid column name and as a key of columnDictionary, so renaming a member changes all
        /// three.
        /// </summary>
        private enum WorkOrderColumns
        {
            UserWorkOrderID,
            Status,
            woPriority,
            EnteredDate,
            ComplDate,
            Description,
            WorkAuthBy,
            AssignedTo,
            selectedColumn,
            WorkOrderID,
            AssetType,
            ShortDesc,
            WorkerComments,
            Activity,
            RoadName,
            PRNo,
            SubAssetID,
            AssetID,
            Long,
            Lat,
            RefInt,
        }

        private void PopulateFilterGrid()
        {
            // Runs on every rebind. Clearing first stops properties from being added twice, and
            // each filter starts from its saved UserSettings value.
            _FilterSmartPropertyGrid.Clear();
            var category = _FilterSmartPropertyGrid.AppendRootCategory(0, "Filters");

            // _ComboboxEntries is rebuilt here with the distinct Status, Priority, Assigned To and
            // Authorized By values of the loaded rows. The Set menu handlers later read it as
            // dialog choices.
            _ComboboxEntries = new Dictionary<string, string[]>();
            var prop = new VisualHint.SmartPropertyGrid.PropertyEnumerator();
            var array = GetUniqueArrayOfColumn<string>(_AllWorkOrders, ColStatus);
            _ComboboxEntries.Add(ColStatus, array);
            var sub = _FilterSmartPropertyGrid.AppendSubCategory(category, (int)Fields.Status, "Status");
            foreach (StatusWorkOrder val in Enum.GetValues(typeof(StatusWorkOrder)))
            {
                // Open is the default, and the switch swaps in the property id and saved flag for
                // the other members.
                var field = Fields.StatusOpen;
                var setting = _UserSettings.WorkOrderManagerForm_StatusOpen;

                switch (val)
                {
                    case StatusWorkOrder.OnHold:
                        field = Fields.StatusOnHold;
                        setting = _UserSettings.WorkOrderManagerForm_StatusOnHold;
                        break;

                    case StatusWorkOrder.Completed:
                        field = Fields.StatusCompleted;
                        setting = _UserSettings.WorkOrderManagerForm_StatusCompleted;
                        break;
                }

                prop = _FilterSmartPropertyGrid.AppendManagedProperty(sub, (int)field, "", typeof(bool), setting, "");
                prop.Property.Feel = _FilterSmartPropertyGrid.GetRegisteredFeel("checkbox");
                prop.Property.Look = new VisualHint.SmartPropertyGrid.PropertyCheckboxLook();
                // Both displayed values show the status text, but the second one has a trailing
                // space, so the two strings are not equal.
                prop.Property.Value.ResetDisplayedValues(new[] { val.GetDescription(), val.GetDescription() + " " });
            }

            array = GetUniqueArrayOfColumn<string>(_AllWorkOrders, ColwoPriority);
            _ComboboxEntries.Add(ColwoPriority, array);
            sub = _FilterSmartPropertyGrid.AppendSubCategory(category, (int)Fields.Priority, "Priority");
            foreach (PriorityWorkOrder val in Enum.GetValues(typeof(PriorityWorkOrder)))
            {
                var field = Fields.PriorityNormal;
                var setting = _UserSettings.WorkOrderManagerForm_PriorityNormal;

                switch (val)
                {
                    case PriorityWorkOrder.Urgent:
                        field = Fields.PriorityUrgent;
                        setting = _UserSettings.WorkOrderManagerForm_PriorityUrgent;
                        break;

                    case PriorityWorkOrder.High:
                        field = Fields.PriorityHigh;
                        setting = _UserSettings.WorkOrderManagerForm_PriorityHigh;
                        break;

                    case PriorityWorkOrder.Low:
                        field = Fields.PriorityLow;
                        setting = _UserSettings.WorkOrderManagerForm_PriorityLow;
                        break;
                }

                prop = _FilterSmartPropertyGrid.AppendManagedProperty(sub, (int)field, "", typeof(bool), setting, "");
                prop.Property.Feel = _FilterSmartPropertyGrid.GetRegisteredFeel("checkbox");
                prop.Property.Look = new VisualHint.SmartPropertyGrid.PropertyCheckboxLook();
                prop.Property.Value.ResetDisplayedValues(new[] { val.GetDescription(), val.GetDescription() + " " });
            }

            // Each date filter is created with SetManuallyDisabled set and is then enabled from
            // its saved _OnOff flag. ApplyFilter adds a clause only when
            // GetManuallyDisabledVariable reports true for that property.
            sub = _FilterSmartPropertyGrid.AppendSubCategory(category, (int)Fields.DateEntered, "Date Entered");
            prop = _FilterSmartPropertyGrid.AppendManagedProperty(sub, (int)Fields.DateEnteredFrom, "From Date", typeof(DateTime), _UserSettings.WorkOrderManagerForm_EnteredDateFrom, "");
            _FilterSmartPropertyGrid.SetManuallyDisabled(prop, true);
            _FilterSmartPropertyGrid.EnableProperty(prop, _UserSettings.WorkOrderManagerForm_EnteredDateFrom_OnOff);

            prop = _FilterSmartPropertyGrid.AppendManagedProperty(sub, (int)Fields.DateEnteredTo, "To Date", typeof(DateTime), _UserSettings.WorkOrderManagerForm_EnteredDateTo, "");
            _FilterSmartPropertyGrid.SetManuallyDisabled(prop, true);
            _FilterSmartPropertyGrid.EnableProperty(prop, _UserSettings.WorkOrderManagerForm_EnteredDateTo_OnOff);

            sub = _FilterSmartPropertyGrid.AppendSubCategory(category, (int)Fields.DateEntered, "Date Completed");
            prop = _FilterSmartPropertyGrid.AppendManagedProperty(sub, (int)Fields.DateCompletedFrom, "From Date", typeof(DateTime), _UserSettings.WorkOrderManagerForm_CompletedDateFrom, "");
            _FilterSmartPropertyGrid.SetManuallyDisabled(prop, true);
            _FilterSmartPropertyGrid.EnableProperty(prop, _UserSettings.WorkOrderManagerForm_CompletedDateFrom_OnOff);

            prop = _FilterSmartPropertyGrid.AppendManagedProperty(sub, (int)Fields.DateCompletedTo, "To Date", typeof(DateTime), _UserSettings.WorkOrderManagerForm_CompletedDateTo, "");
            _FilterSmartPropertyGrid.SetManuallyDisabled(prop, true);
            _FilterSmartPropertyGrid.EnableProperty(prop, _UserSettings.WorkOrderManagerForm_CompletedDateTo_OnOff);

            array = GetUniqueArrayOfColumn<string>(_AllWorkOrders, ColAssignedTo);
            _ComboboxEntries.Add(ColAssignedTo, array);

            // The distinct Assigned To values are offered as choices. Unlike the other filters,
            // EnableProperty is called only to disable the property when its _OnOff flag is false.
            prop = _FilterSmartPropertyGrid.AppendManagedProperty(category, (int)Fields.AssignedTo, "Assigned To", typeof(string), _UserSettings.WorkOrderManagerForm_AssignedTo, "", new VisualHint.SmartPropertyGrid.PropertyValueDisplayedAsAttribute(array));
            _FilterSmartPropertyGrid.SetManuallyDisabled(prop, true);
            if (!_UserSettings.WorkOrderManagerForm_AssignedTo_OnOff)
            {
                _FilterSmartPropertyGrid.EnableProperty(prop, false);
            }

            array = GetUniqueArrayOfColumn<string>(_AllWorkOrders, ColWorkAuthBy);
            _ComboboxEntries.Add(ColWorkAuthBy, array);

            prop = _FilterSmartPropertyGrid.AppendManagedProperty(category, (int)Fields.AuthorizedBy, "Authorized By", typeof(string), _UserSettings.WorkOrderManagerForm_AuthorizedBy, "", new VisualHint.SmartPropertyGrid.PropertyValueDisplayedAsAttribute(array));
            _FilterSmartPropertyGrid.SetManuallyDisabled(prop, true);
            _FilterSmartPropertyGrid.EnableProperty(prop, _UserSettings.WorkOrderManagerForm_AuthorizedBy_OnOff);

            prop = _FilterSmartPropertyGrid.AppendManagedProperty(category, (int)Fields.WorkOrderNumber, "Work Order #", typeof(string), _UserSettings.WorkOrderManagerForm_WorkOrderNumber, "");
            _FilterSmartPropertyGrid.SetManuallyDisabled(prop, true);
            _FilterSmartPropertyGrid.EnableProperty(prop, _UserSettings.WorkOrderManagerForm_WorkOrderNumber_OnOff);

            // The Limit To filter exists only on Sign layers, matching the Sign-only check in
            // ApplyFilter. The saved int is cast back to SignsOrSupports for display.
            if (_ModuleManager.MapLayer.RSLayerType.Name == RoadsoftLayerType.Sign.ToString())
            {
                prop = _FilterSmartPropertyGrid.AppendManagedProperty(category, (int)Fields.SignOrSupportsOnly, "Limit To", typeof(SignsOrSupports), (SignsOrSupports)_UserSettings.WorkOrderManagerForm_SignsOrSupports, "");
                _FilterSmartPropertyGrid.SetManuallyDisabled(prop, true);
                _FilterSmartPropertyGrid.EnableProperty(prop, _UserSettings.WorkOrderManagerForm_SignsOrSupports_OnOff);
            }

            // Expands every category and resizes the label column so the rebuilt filters are all
            // visible.
            _FilterSmartPropertyGrid.ExpandAllProperties(true);
            _FilterSmartPropertyGrid.AdjustLabelColumn();
            _FilterSmartPropertyGrid.Refresh();
        }

        #endregion Property Grid Handling

        private void ResetFormData()
        {
            // Order matters. Checked rows are saved before SetupWorkOrders rebinds the grid, and
            // DataBindingComplete checks them again from _SelectedWorkOrderRows.
            SaveSelectionState();
            SetupWorkOrders();
            _WorkOrderDataGridView.Invalidate();
        }

        private DataTable GetAllWorkOrders()
        {
            // orderBy, where and join are passed empty. All sorting and filtering happens
            // afterwards in the DataView, not in the query.
            var orderBy = "";
            var fields = @" v.UserWorkOrderID, v.WorkOrderID, v.Status, v.woPriority, v.EnteredDate, v.ComplDate, v.AssignedTo, 
			                  v.WorkAuthBy, v.Description, v.selectedColumn, v.ShortDesc, v.WorkerComments, v.AssetType, v.AssetID, v.SubAssetID, 
                           v.Activity, v.PRNo, v.RoadName, v.RefInt, v.Long, v.Lat";

            var where = "";
            var join = "";

            var layerName = $"{_ModuleManager.MapLayer.RSLayerType}";
            layerName = layerName.Replace(" ", ""); // layer names don't contain spaces, and the proc won't work if they do

            var dataTable = DAL.Procs.GetDataTable(
                CoreUtils.GlobalUserInfo.ConnectionInfo,
                "dbo.WorkOrderManager_GetDataTable",
                9000,
                "@layerName",
                layerName,
                "@fieldNames",
                fields,
                "@orderby",
                orderBy,
                "@where",
                where,
                "@join",
                join);
            // The checkbox column is made writable so the grid's checkbox edits can be stored in
            // the DataTable.
            dataTable.Columns[ColselectedColumn].ReadOnly = false;
            return dataTable;
        }

        private void SaveSelectionState()
        {
            // Keeps references to the DataRows of checked, visible rows. DataBindingComplete later
            // reads their WorkOrderID, AssetID and SubAssetID to find the same assets in the new
            // data.
            _SelectedWorkOrderRows = _WorkOrderDataGridView.Rows.Cast<DataGridViewRow>()
                .Where(r => (bool)r.Cells[ColselectedColumn].Value && r.Visible).Select(
                    r => (r.DataBoundItem as DataRowView).Row).ToArray();
        }

        private void SetupWorkOrders()
        {
            _SortColumns.Clear(); // wipe out sort columns if setup work orders called again (via refresh)

            this.DoOnUIThread(() =>
            {
                _VisibleWorkOrdersLabel.Text = "0 rows (0 work orders)";
                _CheckedWorkOrdersLabel.Text = "0 selected";
            }, true);

            // Reset to match the zeroed labels. The next user check or filter apply recomputes it
            // from the grid.
            _CheckedWorkOrders = 0;
            _AllWorkOrders = GetAllWorkOrders();
            this.DoOnUIThread(() =>
            {
                // Setting DataSource fires DataSourceChanged, which lays out the columns and
                // rebuilds the filter grid and the sort list. ApplyFilter and ApplySort must come
                // after it, because they read that grid and that list.
                _WorkOrderDataGridView.DataSource = (DataTable)_AllWorkOrders;
                ApplyFilter();
                ApplySort();
                _WorkOrderDataGridView.AutoGenerateColumns = false;
                var visibleCols = _WorkOrderDataGridView.Columns.Cast<DataGridViewColumn>()
                    .Count(c => c.Visible);
            }, false);

            _ResponsiveUITimer.Enabled = false;
        }

        private string[] GetUniqueArrayOfColumn<T1>(DataTable workOrders, string column)
        {
            // Values are trimmed before Distinct, so " Crew A" and "Crew A " end up as one entry,
            // "Crew A".
            return workOrders
                .AsEnumerable()
                .Select(x => x.Field<T1>(column).ToSafeString().Trim())
                .Distinct()
                .ToArray();
        }

        private void ApplyFilter()
        {
            // Points the check and uncheck menu target at the main grid, so those items have a
            // grid to act on even before the menu's Opening handler has run.
            _DGVClickedByContextMenuStrip = _WorkOrderDataGridView;
            _WorkOrderRowFilterString = "";

            // *******BEGIN STATUS FILTER SETTING**************
            var prop = new VisualHint.SmartPropertyGrid.PropertyEnumerator();
            var strings = string.Empty;
            var boolVal = false;

            // Checked statuses form an IN list. For example, Open and On Hold checked give "Status
            // IN ('Open','On Hold') ". With none checked, no status clause is added and every
            // status is shown. Each flag is also saved to settings.
            foreach (StatusWorkOrder val in Enum.GetValues(typeof(StatusWorkOrder)))
            {
                var field = Fields.StatusOpen;
                switch (val)
                {
                    case StatusWorkOrder.OnHold:
                        field = Fields.StatusOnHold;
                        break;

                    case StatusWorkOrder.Completed:
                        field = Fields.StatusCompleted;
                        break;
                }

                var id = (int)field;

                prop = _FilterSmartPropertyGrid.FindProperty(id);

                boolVal = false;
                // A property with no value counts as unchecked.
                if (prop.Property.Value != null)
                {
                    boolVal = (bool)prop.Property.Value.GetValue();
                }

                if (boolVal)
                {
                    if (strings == string.Empty)
                    {
                        strings = "('" + val.GetDescription() + "'";
                    }
                    else
                    {
                        strings = strings + ",'" + val.GetDescription() + "'";
                    }
                }

                switch (val)
                {
                    case StatusWorkOrder.Open:
                        _UserSettings.WorkOrderManagerForm_StatusOpen = boolVal;
                        break;

                    case StatusWorkOrder.OnHold:
                        _UserSettings.WorkOrderManagerForm_StatusOnHold = boolVal;
                        break;

                    case StatusWorkOrder.Completed:
                        _UserSettings.WorkOrderManagerForm_StatusCompleted = boolVal;
                        break;
                }
            }

            if (strings != string.Empty)
            {
                _WorkOrderRowFilterString = _WorkOrderRowFilterString + ColStatus + " IN " + strings + ") ";
            }

            // reset so now we can handle Priorities
            strings = string.Empty;
            boolVal = false;

            // Priorities follow the same steps as statuses. For example, only Urgent checked gives
            // "woPriority IN ('Urgent') ".
            foreach (PriorityWorkOrder val in Enum.GetValues(typeof(PriorityWorkOrder)))
            {
                var field = Fields.PriorityNormal;
                switch (val)
                {
                    case PriorityWorkOrder.Urgent:
                        field = Fields.PriorityUrgent;
                        break;

                    case PriorityWorkOrder.High:
                        field = Fields.PriorityHigh;
                        break;

                    case PriorityWorkOrder.Low:
                        field = Fields.PriorityLow;
                        break;
                }

                var id = (int)field;

                prop = _FilterSmartPropertyGrid.FindProperty(id);

                boolVal = false;
                if (prop.Property.Value != null)
                {
                    boolVal = (bool)prop.Property.Value.GetValue();
                }

                if (boolVal)
                {
                    if (strings == string.Empty)
                    {
                        strings = "('" + val.GetDescription() + "'";
                    }
                    else
                    {
                        strings = strings + ",'" + val.GetDescription() + "'";
                    }
                }

                switch (val)
                {
                    case PriorityWorkOrder.Normal:
                        _UserSettings.WorkOrderManagerForm_PriorityNormal = boolVal;
                        break;

                    case PriorityWorkOrder.Urgent:
                        _UserSettings.WorkOrderManagerForm_PriorityUrgent = boolVal;
                        break;

                    case PriorityWorkOrder.High:
                        _UserSettings.WorkOrderManagerForm_PriorityHigh = boolVal;
                        break;

                    case PriorityWorkOrder.Low:
                        _UserSettings.WorkOrderManagerForm_PriorityLow = boolVal;
                        break;
                }
            }

            if (strings != string.Empty)
            {
                // A clause is prefixed with AND only when an earlier clause already exists, so the
                // expression never starts with AND.
                if (_WorkOrderRowFilterString != "") // if already started...
                {
                    _WorkOrderRowFilterString += " AND ";
                }
                _WorkOrderRowFilterString = _WorkOrderRowFilterString + ColwoPriority + " IN " + strings + ") ";
            }
            // *******END STATUS, PRIORITY FILTER SETTING**************

            // *******BEGIN OTHER INFO FILTER SETTING**************

            // assigned to

            prop = _FilterSmartPropertyGrid.FindProperty((int)Fields.AssignedTo);
            // Text filters become DataView LIKE patterns, with * on both sides and single quotes
            // doubled. For example, Shop 'A' gives AssignedTo LIKE '*Shop ''A''*'. An empty value
            // gives LIKE '' and matches only empty text.
            if (prop.Property.GetManuallyDisabledVariable())
            {
                if (_WorkOrderRowFilterString != "")
                {
                    _WorkOrderRowFilterString += " AND ";
                }

                var val = prop.Property.Value.GetValue().ToSafeString();
                var wildCard = "";
                if (val != "")
                {
                    wildCard = "*";
                }

                _WorkOrderRowFilterString = _WorkOrderRowFilterString + ColAssignedTo + " LIKE '" + wildCard + val.Replace("'", "''") + wildCard + "' ";
                _UserSettings.WorkOrderManagerForm_AssignedTo_OnOff = true;
                _UserSettings.WorkOrderManagerForm_AssignedTo = val;
            }
            else
            {
                _UserSettings.WorkOrderManagerForm_AssignedTo_OnOff = false;
            }

            // authorized by

            prop = _FilterSmartPropertyGrid.FindProperty((int)Fields.AuthorizedBy);
            // Same LIKE pattern as Assigned To, applied to the WorkAuthBy column, with its own
            // _OnOff flag and saved value.
            if (prop.Property.GetManuallyDisabledVariable())
            {
                if (_WorkOrderRowFilterString != "")
                {
                    _WorkOrderRowFilterString += " AND ";
                }

                var val = prop.Property.Value.GetValue().ToSafeString();
                var wildCard = "";
                if (val != "")
                {
                    wildCard = "*";
                }

                _WorkOrderRowFilterString = _WorkOrderRowFilterString + ColWorkAuthBy + " LIKE '" + wildCard + val.Replace("'", "''") + wildCard + "' ";
                _UserSettings.WorkOrderManagerForm_AuthorizedBy_OnOff = true;
                _UserSettings.WorkOrderManagerForm_AuthorizedBy = val;
            }
            else
            {
                _UserSettings.WorkOrderManagerForm_AuthorizedBy_OnOff = false;
            }

            // work order number
            prop = _FilterSmartPropertyGrid.FindProperty((int)Fields.WorkOrderNumber);
            // Same LIKE pattern, matched against the user-facing UserWorkOrderID column rather
            // than the internal WorkOrderID.
            if (prop.Property.GetManuallyDisabledVariable())
            {
                if (_WorkOrderRowFilterString != "")
                {
                    _WorkOrderRowFilterString += " AND ";
                }

                var val = prop.Property.Value.GetValue().ToSafeString();
                string wildCard = "";
                if (val != "")
                {
                    wildCard = "*";
                }

                _WorkOrderRowFilterString = _WorkOrderRowFilterString + ColUserWorkOrderID + " LIKE '" + wildCard + val.Replace("'", "''") + wildCard + "' ";
                _UserSettings.WorkOrderManagerForm_WorkOrderNumber_OnOff = true;
                _UserSettings.WorkOrderManagerForm_WorkOrderNumber = val;
            }
            else
            {
                _UserSettings.WorkOrderManagerForm_WorkOrderNumber_OnOff = false;
            }

            // entered date from
            prop = _FilterSmartPropertyGrid.FindProperty((int)Fields.DateEnteredFrom);
            // Date bounds are inclusive. Each is written as a quoted yyyy-MM-dd literal and
            // compared with EnteredDate or ComplDate.
            if (prop.Property.GetManuallyDisabledVariable())
            {
                if (_WorkOrderRowFilterString != "")
                {
                    _WorkOrderRowFilterString += " AND ";
                }

                var val = (DateTime)prop.Property.Value.GetValue();
                _WorkOrderRowFilterString = _WorkOrderRowFilterString + ColEnteredDate + " >= '" + val.ToString("yyyy-MM-dd") + "' ";
                _UserSettings.WorkOrderManagerForm_EnteredDateFrom_OnOff = true;
                _UserSettings.WorkOrderManagerForm_EnteredDateFrom = val;
            }
            else
            {
                _UserSettings.WorkOrderManagerForm_EnteredDateFrom_OnOff = false;
            }

            // entered date to
            prop = _FilterSmartPropertyGrid.FindProperty((int)Fields.DateEnteredTo);
            if (prop.Property.GetManuallyDisabledVariable())
            {
                if (_WorkOrderRowFilterString != "")
                {
                    _WorkOrderRowFilterString += " AND ";
                }

                var val = (DateTime)prop.Property.Value.GetValue();
                _WorkOrderRowFilterString = _WorkOrderRowFilterString + ColEnteredDate + " <= '" + val.ToString("yyyy-MM-dd") + "' ";
                _UserSettings.WorkOrderManagerForm_EnteredDateTo_OnOff = true;
                _UserSettings.WorkOrderManagerForm_EnteredDateTo = val;
            }
            else
            {
                _UserSettings.WorkOrderManagerForm_EnteredDateTo_OnOff = false;
            }

            // completed date from
            prop =
                _FilterSmartPropertyGrid.FindProperty((int)Fields.DateCompletedFrom);
            if (prop.Property.GetManuallyDisabledVariable())
            {
                if (_WorkOrderRowFilterString != "")
                {
                    _WorkOrderRowFilterString += " AND ";
                }

                var val = (DateTime)prop.Property.Value.GetValue();
                _WorkOrderRowFilterString = _WorkOrderRowFilterString + ColCompletedDate + " >= '" + val.ToString("yyyy-MM-dd") + "' ";
                _UserSettings.WorkOrderManagerForm_CompletedDateFrom_OnOff = true;
                _UserSettings.WorkOrderManagerForm_CompletedDateFrom = val;
            }
            else
            {
                _UserSettings.WorkOrderManagerForm_CompletedDateFrom_OnOff = false;
            }

            // completed date to
            prop = _FilterSmartPropertyGrid.FindProperty((int)Fields.DateCompletedTo);
            if (prop.Property.GetManuallyDisabledVariable())
            {
                if (_WorkOrderRowFilterString != "")
                {
                    _WorkOrderRowFilterString += " AND ";
                }

                var val = (DateTime)prop.Property.Value.GetValue();
                _WorkOrderRowFilterString = _WorkOrderRowFilterString + ColCompletedDate + " <= '" + val.ToString("yyyy-MM-dd") + "' ";
                _UserSettings.WorkOrderManagerForm_CompletedDateTo_OnOff = true;
                _UserSettings.WorkOrderManagerForm_CompletedDateTo = val;
            }
            else
            {
                _UserSettings.WorkOrderManagerForm_CompletedDateTo_OnOff = false;
            }

            // Only Sign layers have this property, so the lookup is guarded by the same layer
            // check that PopulateFilterGrid uses.
            if (_ModuleManager.MapLayer.RSLayerType.Name == RoadsoftLayerType.Sign.ToString())
            {
                prop = _FilterSmartPropertyGrid.FindProperty((int)Fields.SignOrSupportsOnly);
                if (prop.Property.GetManuallyDisabledVariable())
                {
                    if (_WorkOrderRowFilterString != "")
                    {
                        _WorkOrderRowFilterString += " AND ";
                    }

                    // The default " > -1 " keeps every row whatever its SubAssetID.
                    var sOrS = " > -1 ";
                    SignsOrSupports val = (SignsOrSupports)prop.Property.Value.GetValue();
                    if (val == SignsOrSupports.OnlySupports)
                    {
                        sOrS = " = 0 ";
                    }
                    else if (val == SignsOrSupports.OnlySigns)
                    {
                        sOrS = " > 0 ";
                    }
                    _WorkOrderRowFilterString = _WorkOrderRowFilterString + " SubAssetID " + sOrS;
                    _UserSettings.WorkOrderManagerForm_SignsOrSupports_OnOff = true;
                    _UserSettings.WorkOrderManagerForm_SignsOrSupports = (int)val;
                }
                else
                {
                    _UserSettings.WorkOrderManagerForm_SignsOrSupports_OnOff = false;
                }
            }

            // Setting RowFilter narrows the DataView that the grid shows. The Apply button is
            // returned to its normal colour because the filters are now applied.
            _AllWorkOrders.DefaultView.RowFilter = _WorkOrderRowFilterString;
            _ApplyButton.BackColor = SystemColors.Menu;
            _ApplyButton.UseVisualStyleBackColor = true;
            var visibleRowsCount = _WorkOrderDataGridView.Rows.Cast<DataGridViewRow>()
                .Where(row => row.Visible)
                .Count();

            var countOfVisibleRows = visibleRowsCount;

            // Work orders are counted by distinct WorkOrderID among visible rows. For example, 5
            // visible asset rows across 2 work orders show "5 rows (2 work orders)", and a count
            // of exactly one uses the singular form.
            var countOfVisibleWorkOrders = _WorkOrderDataGridView.Rows.Cast<DataGridViewRow>()
                .Where(row => row.Visible)
                .Select(x => x.Cells[ColWorkOrderID].Value.ToString()).Distinct().Count();

            string countOfVisibleRowsLabel = countOfVisibleRows.ToString() + " rows";
            if (countOfVisibleRows == 1)
            {
                countOfVisibleRowsLabel = "1 row";
            }
            if (countOfVisibleWorkOrders == 1)
            {
                countOfVisibleRowsLabel += " (1 work order)";
            }
            else
            {
                countOfVisibleRowsLabel = countOfVisibleRowsLabel + " (" + countOfVisibleWorkOrders.ToString() + " work orders)";
            }

            _VisibleWorkOrdersLabel.Text = countOfVisibleRowsLabel;

            // Every apply saves both settings objects. This also writes the column order stored
            // during the last DataSourceChanged.
            _UserSettings.Save();
            _ModuleSettings.Save();

            _ResponsiveUITimer.Enabled = false;
        }

        private void ApplySort()
        {
            var sortString = "";
            foreach (string str in _SortOrderList.Items)
            {
                if (sortString != "")
                {
                    sortString += ", ";
                }

                // The list holds header texts. Single maps each one back to its column name, and
                // it throws if a text matches no entry in columnDictionary or more than one.
                var colName = columnDictionary.Single(n => n.Value == str).Key;
                // Date columns and UserWorkOrderID sort descending, and everything else ascending.
                // For example, Status then Entered Date gives "Status ASC, EnteredDate DESC".
                if (colName.Contains("Date") || colName == "UserWorkOrderID")
                {
                    sortString = sortString + colName + " DESC";
                }
                else
                {
                    sortString = sortString + colName + " ASC";
                }
            }

            _AllWorkOrders.DefaultView.Sort = sortString;
            // Stores _SortColumns, the list filled in DataSourceChanged, not the current order of
            // the list box.
            _UserSettings.WorkOrderManagerForm_Sort = _SortColumns;
        }

        private void UpdateWorkOrderColumn(string column, string val, string colType)
        {
            using (var connection =
                new System.Data.SqlClient.SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo)
                    .ADONETConnectionString))
            {
                connection.Open();

                // The Value column uses the colType given by the caller, such as "[varchar] (50)"
                // or "int". The string value is converted to that type by SQL Server on insert.
                var createTempTable = "Create Table #SelectedWorkOrders (ID [int], Value " + colType + ") ";
                var anySelected = false;
                var args = new List<string>();

                DAL.Inline.ExecuteNonQuery(connection, createTempTable);

                // One row is inserted per checked, visible grid row, keyed by WorkOrderID. Several
                // asset rows of one work order therefore insert the same ID more than once.
                foreach (DataGridViewRow row in _WorkOrderDataGridView.Rows)
                {
                    var rowArgs = new List<object>();
                    if (row.Visible && (bool)row.Cells[ColselectedColumn].Value)
                    {
                        var wO = row.Cells[ColWorkOrderID].Value.ToSafeString();

                        var sqlStr = @"INSERT INTO dbo.#SelectedWorkOrders (ID, Value) 
                                       VALUES (@ID,@Value) ";

                        rowArgs.Add("@ID");
                        rowArgs.Add(wO);
                        rowArgs.Add("@Value");
                        rowArgs.Add(val);

                        DAL.Inline.ExecuteNonQuery(connection, sqlStr, rowArgs.ToArray());

                        anySelected = true;
                    }
                }

                if (!anySelected)
                {
                    MessageBox.Show(this, "Please select Work Order(s) to Update.", "Select Work Order",
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                    return;
                }

                // The procedure receives the column name and the work order table name. It runs on
                // this connection, where the temp table exists.
                if (anySelected)
                {
                    args.Add("Column");
                    args.Add(column);
                    args.Add("@WorkOrderTableName");
                    args.Add(_ModuleManager.WorkOrderTableName);

                    DAL.Procs.ExecuteNonQuery(connection, "WorkOrderControl_Update", args.ToArray());
                }

                connection.Close();
            }
            // Reached only when something was updated, because the no-selection branch returns
            // before this point.
            ResetFormData();
        }

        private void SetWorkOrderAttribute(string colString, string dialogTitle, string listName, ComboBoxStyle style, string[] args, string colType, bool isLookup)
        {
            // Tested before the dialog opens, so the user is never asked for a value when no row
            // is checked.
            if (_CheckedWorkOrders == 0)
            {
                MessageBox.Show(this, "No Selections Made. Please select Work Order(s) to Update.", "Select Work Order",
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            using (var winform =
                new WorkOrderControlSetAttributeForm(_ModuleManager.ViewManager, args, dialogTitle, listName, style, isLookup, false))
            {
                winform.StartPosition = FormStartPosition.CenterParent;
                var result = winform.ShowDialog(this);

                if (DialogResult.OK != result)
                {
                    return;
                }

                // SelectedValue is passed on as text. UpdateWorkOrderColumn writes it and then
                // reloads the form.
                var val = winform.SelectedValue;

                UpdateWorkOrderColumn(colString, val.ToSafeString(), colType);
            }
        }

        private bool AddSelectedWorkOrdersToTempTable(System.Data.SqlClient.SqlConnection connection, int val)
        {
            // The temp table is created even when nothing is checked. A second call on the same
            // connection would try to create it again, so each caller opens a new connection.
            var sqlStr = "CREATE TABLE #SelectedWorkOrders " +
                         "(WorkOrderID int, AssetID int, SubAssID int, Value int) ";
            var anySelected = false;
            DAL.Inline.ExecuteNonQuery(connection, sqlStr);

            foreach (DataGridViewRow row in _WorkOrderDataGridView.Rows.Cast<DataGridViewRow>()
                .Where(r => (bool)r.Cells[ColselectedColumn].Value && r.Visible).ToArray())
            {
                if (row.Visible && (bool)row.Cells[ColselectedColumn].Value)
                {
                    var wO = row.Cells[ColWorkOrderID].Value.ToSafeString();
                    var aID = row.Cells[ColAssetID].Value.ToSafeString();
                    var saID = row.Cells[ColSubAssetID].Value.ToString();

                    var insertSql = @"INSERT INTO dbo.#SelectedWorkOrders (WorkOrderID, AssetID, SubAssID, Value) 
                                       VALUES (@WorkOrderID, @AssetID, @SubAssetID, @Value) ";

                    var args = new List<object>();
                    args.Add("@WorkOrderID");
                    args.Add(wO);
                    args.Add("@AssetID");
                    args.Add(aID);
                    args.Add("@SubAssetID");
                    args.Add(saID);
                    args.Add("@Value");
                    // val fills the Value column of every inserted row. It is the chosen activity
                    // id for Set Activity, and 0 for the callers that do not use it.
                    args.Add(val);

                    DAL.Inline.ExecuteNonQuery(connection, insertSql, args.ToArray());
                    anySelected = true;
                }
            }

            // True if at least one row was inserted, which the callers use to show their own
            // "please select" message.
            return anySelected;
        }

        private void UpdateUsableOptionsAndCheckCounts()
        {
            // Counts only rows that are both checked and visible. A row hidden by the filter is
            // not counted, even if its checkbox is still set.
            _CheckedWorkOrders = _WorkOrderDataGridView.Rows.Cast<DataGridViewRow>()
                .Where(x => (bool)x.Cells[ColselectedColumn].Value && x.Visible)
                .Count();

            _CheckedWorkOrdersLabel.Text = _CheckedWorkOrders.ToString() + " selected";
        }

        private void SendSelectedSidewalksToFullPrintPreviewForm(System.Data.SqlClient.SqlConnection connection)
        {
            string[] theType = { RoadsoftLayerType.Sidewalk.ToString(), RoadsoftLayerType.Sidewalk.ToString() };
            DataSet theDataSet = null;

            // The count argument matches the number of report table names listed below (one here).
            // The layer type name is passed twice as parameters.
            theDataSet = DAL.Procs.GetDataSet(connection, "WorkOrderControl_PrintFull", 1, theType);

            // The report file is taken from CoreUtils.ReportsPath. The table name passed second to
            // ReportPreviewForm is also the first entry of dataTables.
            var rptFile = System.IO.Path.Combine(CoreUtils.ReportsPath, "Sidewalk.flxr");
            string[] dataTables = { "SidewalkWorkOrder" };

            using (var reportPreview = new ReportPreviewForm(rptFile, "SidewalkWorkOrder", theDataSet,
                null, dataTables))
            {
                reportPreview.ShowDialog(this);
            }
        }

        private void SendSelectedCulvertsToFullPrintPreviewForm(System.Data.SqlClient.SqlConnection connection)
        {
            string[] theType = { RoadsoftLayerType.Culvert.ToString(), RoadsoftLayerType.Culvert.ToString() };
            DataSet theDataSet = null;

            // Same call as the sidewalk report, with one result table named CulvertWorkOrder.
            theDataSet = DAL.Procs.GetDataSet(connection, "WorkOrderControl_PrintFull", 1, theType);
            var rptFile = System.IO.Path.Combine(CoreUtils.ReportsPath, "Culvert.flxr");
            string[] dataTables = { "CulvertWorkOrder" };

            using (ReportPreviewForm reportPreview = new ReportPreviewForm(rptFile, "CulvertWorkOrder", theDataSet, null,
                dataTables))
            {
                reportPreview.ShowDialog(this);
            }
        }

        private void SendSelectedGuardrailsToFullPrintPreviewForm(System.Data.SqlClient.SqlConnection connection)
        {
            string[] theType = { RoadsoftLayerType.Guardrail.ToString(), RoadsoftLayerType.Guardrail.ToString() };
            DataSet theDataSet = null;

            // The guardrail report is read from Grail.flxr and fed one result table.
            theDataSet = DAL.Procs.GetDataSet(connection, "WorkOrderControl_PrintFull", 1, theType);
            var rptFile = System.IO.Path.Combine(CoreUtils.ReportsPath, "Grail.flxr");
            string[] dataTables = { "GuardrailWorkOrder" };

            using (var reportPreview = new ReportPreviewForm(rptFile, "GuardrailWorkOrder", theDataSet,
                null, dataTables))
            {
                reportPreview.ShowDialog(this);
            }
        }

        private void SendSelectedSignsToFullPrintPreviewForm(System.Data.SqlClient.SqlConnection connection)
        {
            string[] theType = { RoadsoftLayerType.Sign.ToString(), RoadsoftLayerType.Sign.ToString() };
            DataSet theDataSet = null;

            // Four result tables go to the four names in dataTables, which feed the sign report
            // and its sub-reports.
            theDataSet = DAL.Procs.GetDataSet(connection, "WorkOrderControl_PrintFull", 4, theType);

            var rptFile = System.IO.Path.Combine(CoreUtils.ReportsPath, "Sign.flxr");
            string[] dataTables =
                { "SignWorkOrder", "subSuppLoc", "subSuppDetails", "subSignDetails" };

            using (var reportPreview = new ReportPreviewForm(rptFile, "SignWorkOrder", theDataSet,
                null, dataTables))
            {
                reportPreview.ShowDialog(this);
            }
        }

        private void SendSelectedSignalsToFullPrintPreviewForm(System.Data.SqlClient.SqlConnection connection)
        {
            string[] theType = { RoadsoftLayerType.TrafficSignal.ToString(), RoadsoftLayerType.TrafficSignal.ToString() };
            DataSet theDataSet = null;

            // Three result tables, matching the three names in dataTables: the main signal table
            // and two detail tables.
            theDataSet = DAL.Procs.GetDataSet(connection, "WorkOrderControl_PrintFull", 3, theType);
            var rptFile = System.IO.Path.Combine(CoreUtils.ReportsPath, "TrafficSignal.flxr");
            string[] dataTables = { "SignalWorkOrder", "subLocationDetails", "subSignalDetails" };

            using (var reportPreview = new ReportPreviewForm(rptFile, "SignalWorkOrder", theDataSet,
                null, dataTables))
            {
                reportPreview.ShowDialog(this);
            }
        }

        private void SendSelectedCulvertsToCompactPrintPreviewForm(System.Data.SqlClient.SqlConnection connection)
        {
            string[] theType = { RoadsoftLayerType.Culvert.ToString(), RoadsoftLayerType.Culvert.ToString() };
            DataSet theDataSet = null;

            // The compact culvert report takes two result tables, the compact work order table and
            // WorkOrderDetails.
            theDataSet = DAL.Procs.GetDataSet(connection, "WorkOrderControl_PrintCompact", 2, theType);
            var rptFile = System.IO.Path.Combine(CoreUtils.ReportsPath, "Culvert.flxr");
            string[] dataTables = { "CulvertWorkOrderCompact", "WorkOrderDetails" };

            using (var reportPreview = new ReportPreviewForm(rptFile, "CulvertWorkOrderCompact", theDataSet,
                null, dataTables))
            {
                reportPreview.ShowDialog(this);
            }
        }

        private void SendSelectedGuardrailsToCompactPrintPreviewForm(System.Data.SqlClient.SqlConnection connection)
        {
            string[] theType = { RoadsoftLayerType.Guardrail.ToString(), RoadsoftLayerType.Guardrail.ToString() };
            DataSet theDataSet = null;

            // The compact guardrail report takes three result tables, adding WorkOrderMtrl after
            // the details table.
            theDataSet = DAL.Procs.GetDataSet(connection, "WorkOrderControl_PrintCompact", 3, theType);
            var rptFile = System.IO.Path.Combine(CoreUtils.ReportsPath, "Grail.flxr");
            string[] dataTables = { "GuardrailWorkOrderCompact", "WorkOrderDetails", "WorkOrderMtrl" };

            using (var reportPreview = new ReportPreviewForm(rptFile, "GuardrailWorkOrderCompact", theDataSet,
                null, dataTables))
            {
                reportPreview.ShowDialog(this);
            }
        }

        private void SendSelectedSidewalksToCompactPrintPreviewForm(System.Data.SqlClient.SqlConnection connection)
        {
            string[] theType = { RoadsoftLayerType.Sidewalk.ToString(), RoadsoftLayerType.Sidewalk.ToString() };
            DataSet theDataSet = null;

            // The compact sidewalk report takes two result tables, like the compact culvert
            // report.
            theDataSet = DAL.Procs.GetDataSet(connection, "WorkOrderControl_PrintCompact", 2, theType);
            var rptFile = System.IO.Path.Combine(CoreUtils.ReportsPath, "Sidewalk.flxr");
            string[] dataTables = { "SidewalkWorkOrderCompact", "WorkOrderDetails" };

            using (var reportPreview = new ReportPreviewForm(rptFile, "SidewalkWorkOrderCompact", theDataSet,
                null, dataTables))
            {
                reportPreview.ShowDialog(this);
            }
        }

        private void SendSelectedSignsToCompactPrintPreviewForm(System.Data.SqlClient.SqlConnection connection)
        {
            string[] theType = { RoadsoftLayerType.Sign.ToString(), RoadsoftLayerType.Sign.ToString() };
            DataSet theDataSet = null;

            // The compact sign report takes two tables, while the full sign report takes four.
            theDataSet = DAL.Procs.GetDataSet(connection, "WorkOrderControl_PrintCompact", 2, theType);
            var rptFile = System.IO.Path.Combine(CoreUtils.ReportsPath, "Sign.flxr");
            string[] dataTables = { "SignWorkOrderCompact", "WorkOrderDetails" };

            using (var reportPreview = new ReportPreviewForm(rptFile, "SignWorkOrderCompact", theDataSet,
                null, dataTables))
            {
                reportPreview.ShowDialog(this);
            }
        }

        private void SendSelectedSignalsToCompactPrintPreviewForm(System.Data.SqlClient.SqlConnection connection)
        {
            string[] theType = { RoadsoftLayerType.TrafficSignal.ToString(), RoadsoftLayerType.TrafficSignal.ToString() };
            DataSet theDataSet = null;

            // The compact signal report takes two tables, while the full signal report takes
            // three.
            theDataSet = DAL.Procs.GetDataSet(connection, "WorkOrderControl_PrintCompact", 2, theType);
            var rptFile = System.IO.Path.Combine(CoreUtils.ReportsPath, "TrafficSignal.flxr");
            string[] dataTables = { "SignalWorkOrderCompact", "WorkOrderDetails" };

            using (var reportPreview = new ReportPreviewForm(rptFile, "SignalWorkOrderCompact", theDataSet,
                null, dataTables))
            {
                reportPreview.ShowDialog(this);
            }
        }

        #endregion Helper Methods

        private void WorkOrderManagerForm_KeyUp(object sender, KeyEventArgs e)
        {
            // KeyPreview is on, so Escape closes the form from any control unless that control has
            // already marked the key as handled.
            if (!e.Handled)
            {
                if (e.KeyCode == Keys.Escape)
                {
                    Close();
                }
            }
        }

        private void WorkOrderManagerForm_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            // The components container owns the context menus, the tooltip and the blink timer, so
            // disposing it releases them all.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer-built layout. It wires every handler above, attaches the checkbox context menu
        /// to the grid, sets the blink timer to 500 ms and turns on KeyPreview for the Escape
        /// handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WorkOrderManagerForm));
            this._WorkOrderDataGridView = new System.Windows.Forms.DataGridView();
            this._CheckContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._CheckAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._UnCheckAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this._CheckHighlightedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._UnCheckHighlightedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this._FlowLayoutPanelWorkOrders = new System.Windows.Forms.FlowLayoutPanel();
            this._SetButton = new System.Windows.Forms.Button();
            this._SetContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._ActivityToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._AssignedToToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._AuthorizedByToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._DescriptionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._PriorityToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this._StatusToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this._PrintButton = new System.Windows.Forms.Button();
            this._PrintContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.fullWorkOrdersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.compactWorkOrdersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._GenerateWorkOrderButton = new System.Windows.Forms.Button();
            this._CloseWorkOrdersButton = new System.Windows.Forms.Button();
            this._DeleteWorkOrderButton = new System.Windows.Forms.Button();
            this._ApplyAsMapSelectionButton = new System.Windows.Forms.Button();
            this.ToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this._ApplySortButton = new System.Windows.Forms.Button();
            this._MoveListItemUpButton = new System.Windows.Forms.Button();
            this._MoveListItemDownButton = new System.Windows.Forms.Button();
            this._SortOrderList = new System.Windows.Forms.ListBox();
            this._ResponsiveUITimer = new System.Windows.Forms.Timer(this.components);
            this._TableLayoutPanelMain = new System.Windows.Forms.TableLayoutPanel();
            this._TableLayoutPanelFilterSort = new System.Windows.Forms.TableLayoutPanel();
            this._ApplyButton = new System.Windows.Forms.Button();
            this._FilterSmartPropertyGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
            this.label3 = new System.Windows.Forms.Label();
            this._RefreshButton = new System.Windows.Forms.Button();
            this._TableLayoutPanelWorkOrders = new System.Windows.Forms.TableLayoutPanel();
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this._WorkOrdersLabel = new System.Windows.Forms.Label();
            this._VisibleWorkOrdersLabel = new System.Windows.Forms.Button();
            this._CheckedWorkOrdersLabel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this._WorkOrderDataGridView)).BeginInit();
            this._CheckContextMenuStrip.SuspendLayout();
            this._FlowLayoutPanelWorkOrders.SuspendLayout();
            this._SetContextMenuStrip.SuspendLayout();
            this._PrintContextMenuStrip.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this._TableLayoutPanelMain.SuspendLayout();
            this._TableLayoutPanelFilterSort.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._FilterSmartPropertyGrid)).BeginInit();
            this._TableLayoutPanelWorkOrders.SuspendLayout();
            this.flowLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            //
            // _WorkOrderDataGridView
            //
            this._WorkOrderDataGridView.AllowUserToAddRows = false;
            this._WorkOrderDataGridView.AllowUserToDeleteRows = false;
            this._WorkOrderDataGridView.AllowUserToOrderColumns = true;
            this._WorkOrderDataGridView.AllowUserToResizeRows = false;
            this._WorkOrderDataGridView.BackgroundColor = System.Drawing.SystemColors.ControlLight;
            this._TableLayoutPanelWorkOrders.SetColumnSpan(this._WorkOrderDataGridView, 2);
            this._WorkOrderDataGridView.ContextMenuStrip = this._CheckContextMenuStrip;
            this._WorkOrderDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._WorkOrderDataGridView.Location = new System.Drawing.Point(0, 16);
            this._WorkOrderDataGridView.Margin = new System.Windows.Forms.Padding(0);
            this._WorkOrderDataGridView.Name = "_WorkOrderDataGridView";
            this._WorkOrderDataGridView.RowHeadersVisible = false;
            this._WorkOrderDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._WorkOrderDataGridView.Size = new System.Drawing.Size(1018, 809);
            this._WorkOrderDataGridView.TabIndex = 0;
            this._WorkOrderDataGridView.VirtualMode = true;
            this._WorkOrderDataGridView.DataSourceChanged += new System.EventHandler(this._WorkOrderDataGridView_DataSourceChanged);
            this._WorkOrderDataGridView.CellMouseUp += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this._WorkOrderDataGridView_CellMouseUp);
            this._WorkOrderDataGridView.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this._WorkOrderDataGridView_CellValueChanged);
            this._WorkOrderDataGridView.ColumnWidthChanged += new System.Windows.Forms.DataGridViewColumnEventHandler(this._WorkOrderDataGridView_ColumnWidthChanged);
            this._WorkOrderDataGridView.CurrentCellDirtyStateChanged += new System.EventHandler(this._WorkOrderDataGridView_CurrentCellDirtyStateChanged);
            this._WorkOrderDataGridView.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this._WorkOrderDataGridView_DataBindingComplete);
            //
            // _CheckContextMenuStrip
            //
            this._CheckContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._CheckAllToolStripMenuItem,
            this._UnCheckAllToolStripMenuItem,
            this.toolStripSeparator1,
            this._CheckHighlightedToolStripMenuItem,
            this._UnCheckHighlightedToolStripMenuItem,
            this.toolStripSeparator2});
            this._CheckContextMenuStrip.Name = "_RightCLick_MenuStrip";
            this._CheckContextMenuStrip.Size = new System.Drawing.Size(187, 104);
            this._CheckContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this._CheckContextMenuStrip_Opening);
            //
            // _CheckAllToolStripMenuItem
            //
            this._CheckAllToolStripMenuItem.Name = "_CheckAllToolStripMenuItem";
            this._CheckAllToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            this._CheckAllToolStripMenuItem.Text = "Check All";
            this._CheckAllToolStripMenuItem.Click += new System.EventHandler(this._CheckAllToolStripMenuItem_Click);
            //
            // _UnCheckAllToolStripMenuItem
            //
            this._UnCheckAllToolStripMenuItem.Name = "_UnCheckAllToolStripMenuItem";
            this._UnCheckAllToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            this._UnCheckAllToolStripMenuItem.Text = "Uncheck All";
            this._UnCheckAllToolStripMenuItem.Click += new System.EventHandler(this._UnCheckAllToolStripMenuItem_Click);
            //
            // toolStripSeparator1
            //
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(183, 6);
            //
            // _CheckHighlightedToolStripMenuItem
            //
            this._CheckHighlightedToolStripMenuItem.Name = "_CheckHighlightedToolStripMenuItem";
            this._CheckHighlightedToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            this._CheckHighlightedToolStripMenuItem.Text = "Check Highlighted";
            this._CheckHighlightedToolStripMenuItem.Click += new System.EventHandler(this._CheckHighlightedToolStripMenuItem_Click);
            //
            // _UnCheckHighlightedToolStripMenuItem
            //
            this._UnCheckHighlightedToolStripMenuItem.Name = "_UnCheckHighlightedToolStripMenuItem";
            this._UnCheckHighlightedToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            this._UnCheckHighlightedToolStripMenuItem.Text = "Uncheck Highlighted";
            this._UnCheckHighlightedToolStripMenuItem.Click += new System.EventHandler(this._UnCheckHighlightedRowsToolStripMenuItem_Click);
            //
            // toolStripSeparator2
            //
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(183, 6);
            //
            // _FlowLayoutPanelWorkOrders
            //
            this._FlowLayoutPanelWorkOrders.AutoSize = true;
            this._FlowLayoutPanelWorkOrders.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._FlowLayoutPanelWorkOrders.Controls.Add(this._SetButton);
            this._FlowLayoutPanelWorkOrders.Controls.Add(this._PrintButton);
            this._FlowLayoutPanelWorkOrders.Controls.Add(this._GenerateWorkOrderButton);
            this._FlowLayoutPanelWorkOrders.Controls.Add(this._CloseWorkOrdersButton);
            this._FlowLayoutPanelWorkOrders.Controls.Add(this._DeleteWorkOrderButton);
            this._FlowLayoutPanelWorkOrders.Controls.Add(this._ApplyAsMapSelectionButton);
            this._FlowLayoutPanelWorkOrders.Dock = System.Windows.Forms.DockStyle.Fill;
            this._FlowLayoutPanelWorkOrders.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this._FlowLayoutPanelWorkOrders.Location = new System.Drawing.Point(250, 825);
            this._FlowLayoutPanelWorkOrders.Margin = new System.Windows.Forms.Padding(0);
            this._FlowLayoutPanelWorkOrders.Name = "_FlowLayoutPanelWorkOrders";
            this._FlowLayoutPanelWorkOrders.Size = new System.Drawing.Size(768, 54);
            this._FlowLayoutPanelWorkOrders.TabIndex = 15;
            this._FlowLayoutPanelWorkOrders.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ShowDisabledControlToolTipFlowLayout_MouseMove);
            //
            // _SetButton
            //
            this._SetButton.AutoSize = true;
            this._SetButton.ContextMenuStrip = this._SetContextMenuStrip;
            this._SetButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this._SetButton.Location = new System.Drawing.Point(678, 4);
            this._SetButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._SetButton.Name = "_SetButton";
            this._SetButton.Size = new System.Drawing.Size(87, 35);
            this._SetButton.TabIndex = 20;
            this._SetButton.Text = "Set";
            this._SetButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._SetButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.ToolTip.SetToolTip(this._SetButton, "Set work order value for selected work orders");
            this._SetButton.UseVisualStyleBackColor = true;
            this._SetButton.Click += new System.EventHandler(this._SetButton_Click);
            //
            // _SetContextMenuStrip
            //
            this._SetContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._ActivityToolStripMenuItem,
            this._AssignedToToolStripMenuItem,
            this._AuthorizedByToolStripMenuItem,
            this._DescriptionToolStripMenuItem,
            this._PriorityToolStripMenuItem1,
            this._StatusToolStripMenuItem1});
            this._SetContextMenuStrip.Name = "_SetContextMenuStrip";
            this._SetContextMenuStrip.Size = new System.Drawing.Size(149, 136);
            //
            // _ActivityToolStripMenuItem
            //
            this._ActivityToolStripMenuItem.Name = "_ActivityToolStripMenuItem";
            this._ActivityToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this._ActivityToolStripMenuItem.Text = "Activity";
            this._ActivityToolStripMenuItem.Click += new System.EventHandler(this._SetActivityButton_Click);
            //
            // _AssignedToToolStripMenuItem
            //
            this._AssignedToToolStripMenuItem.Name = "_AssignedToToolStripMenuItem";
            this._AssignedToToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this._AssignedToToolStripMenuItem.Text = "Assigned To";
            this._AssignedToToolStripMenuItem.Click += new System.EventHandler(this._AssignedToToolStripMenuItem_Click);
            //
            // _AuthorizedByToolStripMenuItem
            //
            this._AuthorizedByToolStripMenuItem.Name = "_AuthorizedByToolStripMenuItem";
            this._AuthorizedByToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this._AuthorizedByToolStripMenuItem.Text = "Authorized By";
            this._AuthorizedByToolStripMenuItem.Click += new System.EventHandler(this._AuthorizedByToolStripMenuItem_Click);
            //
            // _DescriptionToolStripMenuItem
            //
            this._DescriptionToolStripMenuItem.Name = "_DescriptionToolStripMenuItem";
            this._DescriptionToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this._DescriptionToolStripMenuItem.Text = "Description";
            this._DescriptionToolStripMenuItem.Click += new System.EventHandler(this._DescriptionToolStripMenuItem_Click);
            //
            // _PriorityToolStripMenuItem1
            //
            this._PriorityToolStripMenuItem1.Name = "_PriorityToolStripMenuItem1";
            this._PriorityToolStripMenuItem1.Size = new System.Drawing.Size(148, 22);
            this._PriorityToolStripMenuItem1.Text = "Priority";
            this._PriorityToolStripMenuItem1.Click += new System.EventHandler(this._PriorityToolStripMenuItem_Click);
            //
            // _StatusToolStripMenuItem1
            //
            this._StatusToolStripMenuItem1.Name = "_StatusToolStripMenuItem1";
            this._StatusToolStripMenuItem1.Size = new System.Drawing.Size(148, 22);
            this._StatusToolStripMenuItem1.Text = "Status";
            this._StatusToolStripMenuItem1.Click += new System.EventHandler(this._StatusToolStripMenuItem_Click);
            //
            // _PrintButton
            //
            this._PrintButton.Anchor = System.Windows.Forms.AnchorStyles.None;
            this._PrintButton.AutoSize = true;
            this._PrintButton.ContextMenuStrip = this._PrintContextMenuStrip;
            this._PrintButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this._PrintButton.Location = new System.Drawing.Point(585, 4);
            this._PrintButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._PrintButton.Name = "_PrintButton";
            this._PrintButton.Size = new System.Drawing.Size(87, 35);
            this._PrintButton.TabIndex = 11;
            this._PrintButton.Text = "Print";
            this._PrintButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._PrintButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._PrintButton.UseVisualStyleBackColor = true;
            this._PrintButton.Click += new System.EventHandler(this._PrintButton_Click);
            //
            // _PrintContextMenuStrip
            //
            this._PrintContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fullWorkOrdersToolStripMenuItem,
            this.compactWorkOrdersToolStripMenuItem});
            this._PrintContextMenuStrip.Name = "_PrintContextMenuStrip";
            this._PrintContextMenuStrip.Size = new System.Drawing.Size(193, 48);
            //
            // fullWorkOrdersToolStripMenuItem
            //
            this.fullWorkOrdersToolStripMenuItem.Name = "fullWorkOrdersToolStripMenuItem";
            this.fullWorkOrdersToolStripMenuItem.Size = new System.Drawing.Size(192, 22);
            this.fullWorkOrdersToolStripMenuItem.Text = "Full Work Orders";
            this.fullWorkOrdersToolStripMenuItem.Click += new System.EventHandler(this._PrintFullWorkOrdersToolStripMenuItem_Click);
            //
            // compactWorkOrdersToolStripMenuItem
            //
            this.compactWorkOrdersToolStripMenuItem.Name = "compactWorkOrdersToolStripMenuItem";
            this.compactWorkOrdersToolStripMenuItem.Size = new System.Drawing.Size(192, 22);
            this.compactWorkOrdersToolStripMenuItem.Text = "Compact Work Orders";
            this.compactWorkOrdersToolStripMenuItem.Click += new System.EventHandler(this._PrintCompactWorkOrdersToolStripMenuItem_Click);
            //
            // _GenerateWorkOrderButton
            //
            this._GenerateWorkOrderButton.AutoSize = true;
            this._GenerateWorkOrderButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this._GenerateWorkOrderButton.Location = new System.Drawing.Point(457, 4);
            this._GenerateWorkOrderButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._GenerateWorkOrderButton.Name = "_GenerateWorkOrderButton";
            this._GenerateWorkOrderButton.Size = new System.Drawing.Size(122, 35);
            this._GenerateWorkOrderButton.TabIndex = 19;
            this._GenerateWorkOrderButton.Text = "Generate New";
            this._GenerateWorkOrderButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._GenerateWorkOrderButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.ToolTip.SetToolTip(this._GenerateWorkOrderButton, "Create new work order(s)");
            this._GenerateWorkOrderButton.UseVisualStyleBackColor = true;
            this._GenerateWorkOrderButton.Click += new System.EventHandler(this._NewWorkOrderButton_Click);
            //
            // _CloseWorkOrdersButton
            //
            this._CloseWorkOrdersButton.AutoSize = true;
            this._CloseWorkOrdersButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this._CloseWorkOrdersButton.Location = new System.Drawing.Point(357, 4);
            this._CloseWorkOrdersButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._CloseWorkOrdersButton.Name = "_CloseWorkOrdersButton";
            this._CloseWorkOrdersButton.Size = new System.Drawing.Size(94, 35);
            this._CloseWorkOrdersButton.TabIndex = 18;
            this._CloseWorkOrdersButton.Text = "Complete";
            this._CloseWorkOrdersButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._CloseWorkOrdersButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.ToolTip.SetToolTip(this._CloseWorkOrdersButton, "Complete selected work order(s)");
            this._CloseWorkOrdersButton.UseVisualStyleBackColor = true;
            this._CloseWorkOrdersButton.Click += new System.EventHandler(this._CloseWorkOrdersButton_Click);
            //
            // _DeleteWorkOrderButton
            //
            this._DeleteWorkOrderButton.AutoSize = true;
            this._DeleteWorkOrderButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DeleteWorkOrderButton.Location = new System.Drawing.Point(264, 4);
            this._DeleteWorkOrderButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._DeleteWorkOrderButton.Name = "_DeleteWorkOrderButton";
            this._DeleteWorkOrderButton.Size = new System.Drawing.Size(87, 35);
            this._DeleteWorkOrderButton.TabIndex = 21;
            this._DeleteWorkOrderButton.Text = "Delete";
            this._DeleteWorkOrderButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._DeleteWorkOrderButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._DeleteWorkOrderButton.UseVisualStyleBackColor = true;
            this._DeleteWorkOrderButton.Click += new System.EventHandler(this._DeleteWorkOrderButton_Click);
            //
            // _ApplyAsMapSelectionButton
            //
            this._ApplyAsMapSelectionButton.AutoSize = true;
            this._ApplyAsMapSelectionButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this._ApplyAsMapSelectionButton.Location = new System.Drawing.Point(80, 4);
            this._ApplyAsMapSelectionButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._ApplyAsMapSelectionButton.Name = "_ApplyAsMapSelectionButton";
            this._ApplyAsMapSelectionButton.Size = new System.Drawing.Size(178, 35);
            this._ApplyAsMapSelectionButton.TabIndex = 29;
            this._ApplyAsMapSelectionButton.Text = "Apply As Map Selection";
            this._ApplyAsMapSelectionButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._ApplyAsMapSelectionButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.ToolTip.SetToolTip(this._ApplyAsMapSelectionButton, "Set the checked assets in the details grid as the map selection. (does not remove active filters)");
            this._ApplyAsMapSelectionButton.UseVisualStyleBackColor = true;
            this._ApplyAsMapSelectionButton.Click += new System.EventHandler(this._ApplyAsMapSelectionButton_Click);
            //
            // flowLayoutPanel1
            //
            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel1.Controls.Add(this._ApplySortButton);
            this.flowLayoutPanel1.Controls.Add(this._MoveListItemUpButton);
            this.flowLayoutPanel1.Controls.Add(this._MoveListItemDownButton);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(241, 554);
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(69, 277);
            this.flowLayoutPanel1.TabIndex = 30;
            //
            // _ApplySortButton
            //
            this._ApplySortButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this._ApplySortButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this._ApplySortButton.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this._ApplySortButton.Location = new System.Drawing.Point(3, 4);
            this._ApplySortButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._ApplySortButton.Name = "_ApplySortButton";
            this._ApplySortButton.Size = new System.Drawing.Size(63, 73);
            this._ApplySortButton.TabIndex = 10;
            this._ApplySortButton.Text = "Apply Sort";
            this._ApplySortButton.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this._ApplySortButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this._ApplySortButton.UseVisualStyleBackColor = true;
            this._ApplySortButton.Click += new System.EventHandler(this._ApplySortButton_Click);
            //
            // _MoveListItemUpButton
            //
            this._MoveListItemUpButton.Location = new System.Drawing.Point(3, 81);
            this._MoveListItemUpButton.Margin = new System.Windows.Forms.Padding(3, 0, 3, 4);
            this._MoveListItemUpButton.Name = "_MoveListItemUpButton";
            this._MoveListItemUpButton.Size = new System.Drawing.Size(63, 34);
            this._MoveListItemUpButton.TabIndex = 0;
            this._MoveListItemUpButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._MoveListItemUpButton.UseVisualStyleBackColor = true;
            this._MoveListItemUpButton.Click += new System.EventHandler(this._MoveListItemUpButton_Click);
            //
            // _MoveListItemDownButton
            //
            this._MoveListItemDownButton.Location = new System.Drawing.Point(3, 123);
            this._MoveListItemDownButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._MoveListItemDownButton.Name = "_MoveListItemDownButton";
            this._MoveListItemDownButton.Size = new System.Drawing.Size(63, 34);
            this._MoveListItemDownButton.TabIndex = 1;
            this._MoveListItemDownButton.UseVisualStyleBackColor = true;
            this._MoveListItemDownButton.Click += new System.EventHandler(this._MoveListItemDownButton_Click);
            //
            // _SortOrderList
            //
            this._SortOrderList.Dock = System.Windows.Forms.DockStyle.Fill;
            this._SortOrderList.FormattingEnabled = true;
            this._SortOrderList.IntegralHeight = false;
            this._SortOrderList.ItemHeight = 17;
            this._SortOrderList.Location = new System.Drawing.Point(3, 554);
            this._SortOrderList.Margin = new System.Windows.Forms.Padding(3, 0, 3, 4);
            this._SortOrderList.Name = "_SortOrderList";
            this._SortOrderList.Size = new System.Drawing.Size(235, 273);
            this._SortOrderList.TabIndex = 0;
            //
            // _ResponsiveUITimer
            //
            this._ResponsiveUITimer.Interval = 500;
            this._ResponsiveUITimer.Tick += new System.EventHandler(this.DirtyEditorBlink_Tick);
            //
            // _TableLayoutPanelMain
            //
            this._TableLayoutPanelMain.ColumnCount = 2;
            this._TableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanelMain.Controls.Add(this._TableLayoutPanelFilterSort, 0, 0);
            this._TableLayoutPanelMain.Controls.Add(this._TableLayoutPanelWorkOrders, 1, 0);
            this._TableLayoutPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanelMain.Location = new System.Drawing.Point(0, 0);
            this._TableLayoutPanelMain.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._TableLayoutPanelMain.Name = "_TableLayoutPanelMain";
            this._TableLayoutPanelMain.RowCount = 2;
            this._TableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._TableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._TableLayoutPanelMain.Size = new System.Drawing.Size(1340, 887);
            this._TableLayoutPanelMain.TabIndex = 19;
            //
            // _TableLayoutPanelFilterSort
            //
            this._TableLayoutPanelFilterSort.AutoSize = true;
            this._TableLayoutPanelFilterSort.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._TableLayoutPanelFilterSort.ColumnCount = 2;
            this._TableLayoutPanelFilterSort.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanelFilterSort.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanelFilterSort.Controls.Add(this._ApplyButton, 0, 0);
            this._TableLayoutPanelFilterSort.Controls.Add(this._FilterSmartPropertyGrid, 0, 1);
            this._TableLayoutPanelFilterSort.Controls.Add(this.flowLayoutPanel1, 1, 17);
            this._TableLayoutPanelFilterSort.Controls.Add(this._SortOrderList, 0, 17);
            this._TableLayoutPanelFilterSort.Controls.Add(this.label3, 0, 16);
            this._TableLayoutPanelFilterSort.Controls.Add(this._RefreshButton, 1, 0);
            this._TableLayoutPanelFilterSort.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanelFilterSort.Location = new System.Drawing.Point(3, 4);
            this._TableLayoutPanelFilterSort.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._TableLayoutPanelFilterSort.Name = "_TableLayoutPanelFilterSort";
            this._TableLayoutPanelFilterSort.RowCount = 19;
            this._TableLayoutPanelMain.SetRowSpan(this._TableLayoutPanelFilterSort, 2);
            this._TableLayoutPanelFilterSort.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanelFilterSort.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanelFilterSort.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanelFilterSort.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanelFilterSort.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanelFilterSort.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanelFilterSort.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanelFilterSort.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanelFilterSort.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanelFilterSort.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanelFilterSort.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanelFilterSort.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanelFilterSort.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanelFilterSort.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanelFilterSort.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanelFilterSort.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanelFilterSort.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanelFilterSort.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanelFilterSort.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanelFilterSort.Size = new System.Drawing.Size(310, 879);
            this._TableLayoutPanelFilterSort.TabIndex = 0;
            //
            // _ApplyButton
            //
            this._ApplyButton.Location = new System.Drawing.Point(1, 4);
            this._ApplyButton.Margin = new System.Windows.Forms.Padding(1, 4, 1, 4);
            this._ApplyButton.Name = "_ApplyButton";
            this._ApplyButton.Size = new System.Drawing.Size(106, 43);
            this._ApplyButton.TabIndex = 40;
            this._ApplyButton.Text = "&Apply Filter";
            this._ApplyButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this._ApplyButton.UseVisualStyleBackColor = true;
            this._ApplyButton.Click += new System.EventHandler(this._ApplyFilterButton_Click);
            //
            // _FilterSmartPropertyGrid
            //
            this._FilterSmartPropertyGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._TableLayoutPanelFilterSort.SetColumnSpan(this._FilterSmartPropertyGrid, 2);
            this._FilterSmartPropertyGrid.DisabledForeColor = System.Drawing.Color.RoyalBlue;
            this._FilterSmartPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._FilterSmartPropertyGrid.DoubleClickCycleMode = default(VisualHint.SmartPropertyGrid.PropertyGrid.DoubleClickCycleModes);
            this._FilterSmartPropertyGrid.GridColor = System.Drawing.Color.LightSteelBlue;
            this._FilterSmartPropertyGrid.LabelColumnWidthRatio = 0.33D;
            this._FilterSmartPropertyGrid.Location = new System.Drawing.Point(3, 55);
            this._FilterSmartPropertyGrid.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._FilterSmartPropertyGrid.Name = "_FilterSmartPropertyGrid";
            this._FilterSmartPropertyGrid.NavigationKeyMode = VisualHint.SmartPropertyGrid.PropertyGrid.NavigationKeyModes.TabKey;
            this._FilterSmartPropertyGrid.PropertyLabelBackColor = System.Drawing.Color.WhiteSmoke;
            this._FilterSmartPropertyGrid.PropertyValueBackColor = System.Drawing.SystemColors.Window;
            this._FilterSmartPropertyGrid.ReadOnlyForeColor = System.Drawing.SystemColors.GradientActiveCaption;
            this._FilterSmartPropertyGrid.SelectedNotFocusedBackColor = System.Drawing.Color.LightSteelBlue;
            this._FilterSmartPropertyGrid.Size = new System.Drawing.Size(304, 469);
            this._FilterSmartPropertyGrid.TabIndex = 37;
            this._FilterSmartPropertyGrid.Text = "propertyGrid1";
            this._FilterSmartPropertyGrid.ToolTipMode = VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.ToolTipsOnLabels | VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.ToolTipsOnValues;
            this._FilterSmartPropertyGrid.PropertyChanged += new VisualHint.SmartPropertyGrid.PropertyGrid.PropertyChangedEventHandler(this._FilterSmartPropertyGrid_PropertyChanged);
            this._FilterSmartPropertyGrid.PropertyEnabled += new VisualHint.SmartPropertyGrid.PropertyGrid.PropertyEnabledEventHandler(this._FilterSmartPropertyGrid_PropertyEnabled);
            //
            // label3
            //
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(5, 538);
            this.label3.Margin = new System.Windows.Forms.Padding(5, 10, 3, 3);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(65, 13);
            this.label3.TabIndex = 9;
            this.label3.Text = "Sort Order";
            //
            // _RefreshButton
            //
            this._RefreshButton.DialogResult = System.Windows.Forms.DialogResult.Retry;
            this._RefreshButton.Location = new System.Drawing.Point(242, 4);
            this._RefreshButton.Margin = new System.Windows.Forms.Padding(1, 4, 1, 4);
            this._RefreshButton.Name = "_RefreshButton";
            this._RefreshButton.Size = new System.Drawing.Size(65, 43);
            this._RefreshButton.TabIndex = 41;
            this._RefreshButton.Text = "&Refresh";
            this._RefreshButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this._RefreshButton.UseVisualStyleBackColor = true;
            this._RefreshButton.Click += new System.EventHandler(this._RefreshButton_Click);
            //
            // _TableLayoutPanelWorkOrders
            //
            this._TableLayoutPanelWorkOrders.ColumnCount = 2;
            this._TableLayoutPanelWorkOrders.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 250F));
            this._TableLayoutPanelWorkOrders.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanelWorkOrders.Controls.Add(this.flowLayoutPanel2, 0, 2);
            this._TableLayoutPanelWorkOrders.Controls.Add(this._WorkOrderDataGridView, 0, 1);
            this._TableLayoutPanelWorkOrders.Controls.Add(this._WorkOrdersLabel, 0, 0);
            this._TableLayoutPanelWorkOrders.Controls.Add(this._FlowLayoutPanelWorkOrders, 1, 2);
            this._TableLayoutPanelWorkOrders.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanelWorkOrders.Location = new System.Drawing.Point(319, 4);
            this._TableLayoutPanelWorkOrders.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._TableLayoutPanelWorkOrders.Name = "_TableLayoutPanelWorkOrders";
            this._TableLayoutPanelWorkOrders.RowCount = 3;
            this._TableLayoutPanelMain.SetRowSpan(this._TableLayoutPanelWorkOrders, 2);
            this._TableLayoutPanelWorkOrders.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanelWorkOrders.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanelWorkOrders.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanelWorkOrders.Size = new System.Drawing.Size(1018, 879);
            this._TableLayoutPanelWorkOrders.TabIndex = 1;
            //
            // flowLayoutPanel2
            //
            this.flowLayoutPanel2.AutoSize = true;
            this.flowLayoutPanel2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel2.Controls.Add(this._VisibleWorkOrdersLabel);
            this.flowLayoutPanel2.Controls.Add(this._CheckedWorkOrdersLabel);
            this.flowLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel2.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanel2.Location = new System.Drawing.Point(0, 825);
            this.flowLayoutPanel2.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            this.flowLayoutPanel2.Size = new System.Drawing.Size(250, 54);
            this.flowLayoutPanel2.TabIndex = 16;
            //
            // _WorkOrdersLabel
            //
            this._WorkOrdersLabel.AutoSize = true;
            this._TableLayoutPanelWorkOrders.SetColumnSpan(this._WorkOrdersLabel, 2);
            this._WorkOrdersLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._WorkOrdersLabel.Location = new System.Drawing.Point(5, 0);
            this._WorkOrdersLabel.Margin = new System.Windows.Forms.Padding(5, 0, 3, 3);
            this._WorkOrdersLabel.Name = "_WorkOrdersLabel";
            this._WorkOrdersLabel.Size = new System.Drawing.Size(78, 13);
            this._WorkOrdersLabel.TabIndex = 1;
            this._WorkOrdersLabel.Text = "Work Orders";
            //
            // _VisibleWorkOrdersLabel
            //
            this._VisibleWorkOrdersLabel.AutoSize = true;
            this._VisibleWorkOrdersLabel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._VisibleWorkOrdersLabel.FlatAppearance.BorderSize = 0;
            this._VisibleWorkOrdersLabel.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.Control;
            this._VisibleWorkOrdersLabel.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.Control;
            this._VisibleWorkOrdersLabel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._VisibleWorkOrdersLabel.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._VisibleWorkOrdersLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this._VisibleWorkOrdersLabel.Image = ((System.Drawing.Image)(resources.GetObject("_VisibleWorkOrdersLabel.Image")));
            this._VisibleWorkOrdersLabel.Location = new System.Drawing.Point(3, 0);
            this._VisibleWorkOrdersLabel.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this._VisibleWorkOrdersLabel.Name = "_VisibleWorkOrdersLabel";
            this._VisibleWorkOrdersLabel.Size = new System.Drawing.Size(195, 27);
            this._VisibleWorkOrdersLabel.TabIndex = 33;
            this._VisibleWorkOrdersLabel.Text = "999 rows (999 work orders)";
            this._VisibleWorkOrdersLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._VisibleWorkOrdersLabel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.ToolTip.SetToolTip(this._VisibleWorkOrdersLabel, "Complete selected work order(s)");
            this._VisibleWorkOrdersLabel.UseVisualStyleBackColor = true;
            //
            // _CheckedWorkOrdersLabel
            //
            this._CheckedWorkOrdersLabel.AutoSize = true;
            this._CheckedWorkOrdersLabel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._CheckedWorkOrdersLabel.FlatAppearance.BorderSize = 0;
            this._CheckedWorkOrdersLabel.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.Control;
            this._CheckedWorkOrdersLabel.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.Control;
            this._CheckedWorkOrdersLabel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._CheckedWorkOrdersLabel.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._CheckedWorkOrdersLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this._CheckedWorkOrdersLabel.Image = ((System.Drawing.Image)(resources.GetObject("_CheckedWorkOrdersLabel.Image")));
            this._CheckedWorkOrdersLabel.Location = new System.Drawing.Point(3, 27);
            this._CheckedWorkOrdersLabel.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this._CheckedWorkOrdersLabel.Name = "_CheckedWorkOrdersLabel";
            this._CheckedWorkOrdersLabel.Size = new System.Drawing.Size(107, 27);
            this._CheckedWorkOrdersLabel.TabIndex = 34;
            this._CheckedWorkOrdersLabel.Text = "999 selected";
            this._CheckedWorkOrdersLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._CheckedWorkOrdersLabel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.ToolTip.SetToolTip(this._CheckedWorkOrdersLabel, "Complete selected work order(s)");
            this._CheckedWorkOrdersLabel.UseVisualStyleBackColor = true;
            //
            // WorkOrderManagerForm
            //
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.BackColor = System.Drawing.SystemColors.Menu;
            this.ClientSize = new System.Drawing.Size(1340, 887);
            this.Controls.Add(this._TableLayoutPanelMain);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.KeyPreview = true;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "WorkOrderManagerForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Work Order Manager";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.WorkOrderManagerForm_FormClosing);
            this.Shown += new System.EventHandler(this._WorkOrderManagerForm_Shown);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.WorkOrderManagerForm_KeyUp);
            ((System.ComponentModel.ISupportInitialize)(this._WorkOrderDataGridView)).EndInit();
            this._CheckContextMenuStrip.ResumeLayout(false);
            this._FlowLayoutPanelWorkOrders.ResumeLayout(false);
            this._FlowLayoutPanelWorkOrders.PerformLayout();
            this._SetContextMenuStrip.ResumeLayout(false);
            this._PrintContextMenuStrip.ResumeLayout(false);
            this.flowLayoutPanel1.ResumeLayout(false);
            this._TableLayoutPanelMain.ResumeLayout(false);
            this._TableLayoutPanelMain.PerformLayout();
            this._TableLayoutPanelFilterSort.ResumeLayout(false);
            this._TableLayoutPanelFilterSort.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._FilterSmartPropertyGrid)).EndInit();
            this._TableLayoutPanelWorkOrders.ResumeLayout(false);
            this._TableLayoutPanelWorkOrders.PerformLayout();
            this.flowLayoutPanel2.ResumeLayout(false);
            this.flowLayoutPanel2.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion Windows Form Designer generated code
    }
}
