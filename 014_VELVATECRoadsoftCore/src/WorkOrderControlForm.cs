/*
 * Shows work orders and their asset detail rows in two check-box grids, with filter, sort and
 * action controls around them, and keeps the map view's active-layer selection events wired to the
 * form. Loading runs in the Shown handler inside a modal progress dialog, and _Loading stays true
 * meanwhile so the grids' value-changed handlers skip their per-row work. Each grid's
 * DataSourceChanged handler hides key columns, sets read-only flags, header text and display order
 * whenever a new source is bound. Check-box edits are committed as soon as a cell turns dirty. A
 * checked work order then drives its detail rows and the check counters. After the detail grid
 * rebinds, rows saved in _SelectedWorkOrderRows and _SelectedWorkOrderDetailRows are matched by
 * key values and checked again.
 */
using DALRINOR.Common.Utils;
using DALRINOR.Common.WinForms;
using DALRINOR.WinForms.Controls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using VELVATEC.Roadsoft.Core.Properties;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Tatuk;

namespace VELVATEC.Roadsoft.Core
{
	public partial class WorkOrderControlForm : RSLDCBaseForm
	{
		/// <summary>
		/// Kept so the form can reach the current view; its active layer's SelectionChanged event
		/// is subscribed in the constructor and moved in CurrentView_ActiveLayerChanged.
		/// </summary>
		private ViewManager _ViewManager;
		private string _AssetType;
		/// <summary>
		/// Keyed by an int and string pair and holding arrays of data rows; nothing in the code
		/// below reads or writes it.
		/// </summary>
		private Dictionary<KeyValuePair<int, string>, DataRow[]> foundChildrenContainer;
		private string _WorkOrderRowFilterString;
		private string _DetailsRowFilterString;
		/// <summary>
		/// Holds the display header texts of sortable work order columns, appended in
		/// _WorkOrderDataGridView_DataSourceChanged and copied into _SortOrderList.
		/// </summary>
		private List<string> _SortColumns = new List<string>();
		private DataTable _AllWorkOrders;
		private DataTable _AllWorkOrderDetails;
		private Dictionary<string, string[]> _ComboboxEntries;
		private Dictionary<string, int> _SelectedWorkOrderAssetTypes;
		/// <summary>
		/// Holds the "All" text; the constructor assigns a separate "All" literal to _AssetType
		/// rather than this field.
		/// </summary>
		private string _ALL = "All";
		/// <summary>
		/// True only while the Shown handler's load is running; both CellValueChanged handlers
		/// check it so that populating the grids does not trigger per-row toggling or counting.
		/// </summary>
		private bool _Loading;
		private bool _ShowingDisabledButtonToolTip;
		/// <summary>
		/// Rows to re-check after the detail grid rebinds; _DetailDataGridView_DataBindingComplete
		/// consumes them and sets the field back to null.
		/// </summary>
		private DataRow[] _SelectedWorkOrderRows;
		/// <summary>
		/// Detail rows to re-check after rebinding, matched in
		/// _DetailDataGridView_DataBindingComplete on work order ID, asset ID, sub asset ID and
		/// asset type, then set to null.
		/// </summary>
		private DataRow[] _SelectedWorkOrderDetailRows;
		private int _VisibleWorkOrderDetails;
		/// <summary>
		/// Running check counts shown in the count labels; the detail count is raised or lowered by
		/// one on each user check change rather than recounted.
		/// </summary>
		private int _CheckedWorkOrders;
		private int _CheckedWorkOrderDetails;
		/// <summary>
		/// Maps bound column names to the header text shown in the work order grid; the check-box
		/// column gets an empty header so only the box shows.
		/// </summary>
		private Dictionary<string, string> columnDictionary = new Dictionary<string, string>()
		{
			{ WorkOrderColumns.UserWorkOrderID.ToString(), "Work Order#" },
			{ WorkOrderColumns.WorkAuthBy.ToString(), "Authorized By" },
			{ WorkOrderColumns.woPriority.ToString(), "Priority" },
			{ WorkOrderColumns.Status.ToString(), "Status" },
			{ WorkOrderColumns.Description.ToString(), "Description" },
			{ WorkOrderColumns.selectedColumn.ToString(), "" },
			{ WorkOrderColumns.EnteredDate.ToString(), "Entered Date" },
			{ WorkOrderColumns.ComplDate.ToString(), "Completed Date" },
			{ WorkOrderColumns.WorkOrderID.ToString(), "Work Order ID" },
			{ WorkOrderColumns.AssignedTo.ToString(), "Assigned To" },
			{ WorkOrderColumns.AssetType.ToString(), "Asset" },
			{ WorkOrderColumns.ShortDesc.ToString(), "Short Description" },
			{WorkOrderColumns.WorkerComments.ToString(), "Worker Comments"  }
		};
		/// <summary>
		/// The grid whose context menu was opened last, recorded in _CheckContextMenuStrip_Opening
		/// so that one shared menu can act on whichever grid was right-clicked.
		/// </summary>
		DataGridView _DGVClickedByContextMenuStrip;

		private IContainer components;
		private Label _WorkOrderNumberLabel;
		private ComboBox _UserWorkOrderIDCombobox;
		private Label _StatusLabel;
		private ComboBox _StatusCombobox;
		private Label _PriorityLabel;
		private ComboBox _PriorityCombobox;
		private TableLayoutPanel _TableLayoutPanelDateFilter;
		private Label _DateEnteredLabel;
		private ComboBox _DateEnteredStartDropdown;
		private ComboBox _DateEnteredStopDropdown;
		private CheckBox _DateEnteredAllCheckbox;
		private Label _AssignedToLabel;
		private ComboBox _AssignedToCombobox;
		private Label _AuthorizedByLabel;
		private ComboBox _AuthorizedByCombobox;
		private Label _AssetTypeLabel;
		private ComboBox _AssetTypeCombobox;
		private Button _ApplyFilterButton;
		private ContextMenuStrip _CheckContextMenuStrip;
		private ToolStripMenuItem _CheckAllToolStripMenuItem;
		private ToolStripMenuItem _UnCheckAllToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripMenuItem _CheckHighlightedToolStripMenuItem;
		private ToolStripMenuItem _UnCheckHighlightedToolStripMenuItem;
		private Button _PrintButton;
		private ToolStripSeparator toolStripSeparator2;
		private DataGridView _DetailDataGridView;
		private Button _ApplyToButton;
		private ToolTip ToolTip;
		private ContextMenuStrip _ApplyWorkOrderToContextMenuStrip;
		private ToolStripMenuItem _FromCriteriaToolStripMenuItem;
		private ToolStripMenuItem _FromSelectionToolStripMenuItem;
		private FlowLayoutPanel _FlowLayoutPanelWorkOrders;
		private FlowLayoutPanel _FlowLayoutPanelAssets;
		private Button _SetActivityButton;
		private Button _RemoveAssetFromWorkOrderButton;
		private Button _CloseWorkOrdersButton;
		private Button _GenerateWorkOrderButton;
		private ContextMenuStrip _NewWorkOrderContextMenuStrip;
		private ToolStripMenuItem _SingleWorkOrderToolStripMenuItem;
		private ToolStripMenuItem _UsingFiltersToolStripMenuItem;
		private Button _SetButton;
		private ContextMenuStrip _SetContextMenuStrip;
		private ToolStripMenuItem _AssignedToToolStripMenuItem;
		private ToolStripMenuItem _AuthorizedByToolStripMenuItem;
		private ToolStripMenuItem _DescriptionToolStripMenuItem;
		private ToolStripMenuItem _PriorityToolStripMenuItem1;
		private ToolStripMenuItem _StatusToolStripMenuItem1;
		private ContextMenuStrip _PrintContextMenuStrip;
		private ToolStripMenuItem fullWorkOrdersToolStripMenuItem;
		private ToolStripMenuItem compactWorkOrdersToolStripMenuItem;
		private DataGridView _WorkOrderDataGridView;
		private Label _Details;
		private ListBox _SortOrderList;
		private Button _MoveListItemUpButton;
		private Button _MoveListItemDownButton;
		private Button _ApplySortButton;
		private Button _DeleteWorkOrderButton;
		private Button _ApplyAsMapSelectionButton;
		private Label _CheckedWorkOrdersLabel;
		private PictureBox pictureBox2;
		private Label _VisibleWorkOrdersLabel;
		private PictureBox pictureBox1;
		private Label _CheckedWorkOrderDetailsLabel;
		private PictureBox pictureBox3;
		private Label _VisibleWorkOrderDetailsLabel;
		private PictureBox pictureBox4;
		private ToolStripMenuItem culvertToolStripMenuItem;
		private Timer ResponsiveUITimer;
		private FlowLayoutPanel flowLayoutPanel1;
		private ToolStripMenuItem guardrailToolStripMenuItem;
		private ToolStripMenuItem signToolStripMenuItem;
		private ToolStripMenuItem trafficSignalToolStripMenuItem;
		private TableLayoutPanel _TableLayoutPanelMain;
		private TableLayoutPanel _TableLayoutPanelFilterSort;
		private Label label2;
		private Label label3;
		private TableLayoutPanel _TableLayoutPanelWorkOrders;
		private Label _WorkOrdersLabel;
		private TableLayoutPanel _TableLayoutPanelAssets;

		/// <summary>
		/// Header text map for the detail grid. It also covers hidden key columns such as AssetID
		/// and Lat, whose headers are set even though they are not visible.
		/// </summary>
		private Dictionary<string, string> detailColumnDictionary = new Dictionary<string, string>()
		{
			{ WorkOrderDetailColumns.UserWorkOrderID.ToString(), "Work Order#" },
			{ WorkOrderDetailColumns.Activity.ToString(), "Activity" },
			{ WorkOrderDetailColumns.WorkOrderID.ToString(), "Work Order ID" },
			{ WorkOrderDetailColumns.Type.ToString(), "Asset Details" },
			{ WorkOrderDetailColumns.RoadName.ToString(), "Road Name" },
			{ WorkOrderDetailColumns.selectedColumn.ToString(), "" },
			{ WorkOrderDetailColumns.PRNo.ToString(), "PRNo" },
			{ WorkOrderDetailColumns.SubAssetID.ToString(), "Sub Asset ID" },
			{ WorkOrderDetailColumns.AssetID.ToString(), "Asset ID" },
			{ WorkOrderDetailColumns.IsParentSelected.ToString(), "IsParentSelected" },
			{ WorkOrderDetailColumns.Description.ToString(), "Description" },
			{ WorkOrderDetailColumns.AssetType.ToString(), "Asset" },
			{ WorkOrderDetailColumns.Long.ToString(), "Longitude" },
			{ WorkOrderDetailColumns.Lat.ToString(), "Latitude" },
			{ WorkOrderDetailColumns.RefInt.ToString(), "Reference Intersection" },

		};
		/// <summary>
		/// Column names taken from enum member names. Some come from WorkOrderColumns and some from
		/// WorkOrderDetailColumns, and both grids look columns up by these strings, so the two
		/// enums must keep matching member names for shared columns.
		/// </summary>
		private readonly string ColActivity = WorkOrderDetailColumns.Activity.ToString();
		private readonly string ColAssetID = WorkOrderDetailColumns.AssetID.ToString();
		private readonly string ColAssetType = WorkOrderColumns.AssetType.ToString();
		private readonly string ColAssignedTo = WorkOrderColumns.AssignedTo.ToString();
		private readonly string ColDescription = WorkOrderColumns.Description.ToString();
		private readonly string ColComplDate = WorkOrderColumns.ComplDate.ToString();
		private readonly string ColEnteredDate = WorkOrderColumns.EnteredDate.ToString();
		private readonly string ColIsParentSelected = WorkOrderDetailColumns.IsParentSelected.ToString();
		private readonly string ColPRNo = WorkOrderDetailColumns.PRNo.ToString();
		private readonly string ColRoadName = WorkOrderDetailColumns.RoadName.ToString();
		private readonly string ColselectedColumn = WorkOrderDetailColumns.selectedColumn.ToString();
		private readonly string ColShortDesc = WorkOrderColumns.ShortDesc.ToString();
		private readonly string ColStatus = WorkOrderColumns.Status.ToString();
		private readonly string ColSubAssetID = WorkOrderDetailColumns.SubAssetID.ToString();
		/// <summary>
		/// Resolves to the same name as ColAssetType, since both use WorkOrderColumns.AssetType.
		/// </summary>
		private readonly string ColType = WorkOrderColumns.AssetType.ToString();
		private readonly string ColUserWorkOrderID = WorkOrderDetailColumns.UserWorkOrderID.ToString();
		private readonly string ColwoPriority = WorkOrderColumns.woPriority.ToString();
		private readonly string ColWorkAuthBy = WorkOrderColumns.WorkAuthBy.ToString();
		private readonly string ColWorkerComments = WorkOrderColumns.WorkerComments.ToString();
		private readonly string ColWorkOrderID = WorkOrderColumns.WorkOrderID.ToString();
		private readonly string ColLong = WorkOrderDetailColumns.Long.ToString();
		private readonly string ColLat = WorkOrderDetailColumns.Lat.ToString();
		private readonly string ColRefInt = WorkOrderDetailColumns.RefInt.ToString();

		/// <summary>
		/// The :this call runs the private constructor first, which sets _AssetType to "All", and
		/// this body then replaces that default with the caller's value.
		/// </summary>
		public WorkOrderControlForm( ViewManager viewManager, string assetType )
			: this( viewManager )
		{
			_AssetType = assetType;
		}

		/// <summary>
		/// Builds the controls and button images and subscribes to the view's events; no data is
		/// loaded here, only in the Shown handler.
		/// </summary>
		private WorkOrderControlForm( ViewManager viewManager )
		{
			InitializeComponent();

			_ApplyFilterButton.Image = Resources.import;
			_SetButton.Image = Resources.page_white_gear;
			_PrintButton.Image = global::VELVATEC.Roadsoft.Shared.Properties.Resources.printer;
			_ApplyToButton.Image = Resources.page_white_add;
			_GenerateWorkOrderButton.Image = Resources.page_white_add1;
			_CloseWorkOrdersButton.Image = Resources.page_white_star;
			_DeleteWorkOrderButton.Image = Resources.page_white_delete;
			_SetActivityButton.Image = Resources.page_white_gear;
			_ApplyAsMapSelectionButton.Image = Resources.map_add;
			_RemoveAssetFromWorkOrderButton.Image = Resources.page_white_delete;
			_ApplySortButton.Image = Resources.import;
			_MoveListItemUpButton.Image = Resources.UpArrowDarkGreen16x16;
			_MoveListItemDownButton.Image = Resources.DownArrowDarkGreen16x16;
			Utilities.SetDataGridViewResizableDefaults( _WorkOrderDataGridView );
			Utilities.SetDataGridViewResizableDefaults( _DetailDataGridView );
			_ViewManager = viewManager;
			// Subscribes to the layer that is active right now; CurrentView_ActiveLayerChanged
			// moves this subscription whenever another layer becomes active.
			_ViewManager.CurrentView.ActiveLayer.SelectionChanged += ActiveLayer_SelectionChanged;
			_ViewManager.CurrentView.ActiveLayerChanged += CurrentView_ActiveLayerChanged;
			_AssetType = "All";
		}

		private void _WorkOrderControlForm_Shown( object sender, EventArgs e )
		{
			CenterToParent();
			// allGood becomes true only if SetupForm returns without throwing; an exception is
			// displayed, and after the dialog closes the form closes itself.
			bool allGood = false;
			_Loading = true;
			// SetupForm is handed to LongProcessRunnerForm as its work and runs while that dialog
			// is shown modally over this form, with the "Loading Work Orders..." caption.
			using ( var loader = new LongProcessRunnerForm( () => {
				try {
					SetupForm();
					allGood = true;
				}
				catch ( Exception exc ) {
					CommonUtils.DisplayException( exc, this );
				}
			}, "Loading Work Orders..." ) ) {
				Cursor = Cursors.WaitCursor;
				loader.ShowDialog( this );
				Cursor = Cursors.Default;
			}
			// Cleared only after the dialog returns, so any cell value changes raised during setup
			// are ignored by the CellValueChanged handlers.
			_Loading = false;
			if ( !allGood ) {
				Close();
			}
		}

		void CurrentView_ActiveLayerChanged( object sender, ActiveLayerChangedEventArgs<RSMapLayer> e )
		{
			try {
				// Unsubscribing from the previous layer before subscribing to the new one keeps
				// the handler attached only to the currently active layer, so it is not called for
				// old layers.
				e.PreviousActiveLayer.SelectionChanged -= ActiveLayer_SelectionChanged;
				e.ActiveLayer.SelectionChanged += ActiveLayer_SelectionChanged;
			}
			catch ( Exception exc ) {
				// Shown without an owner window, unlike the other handlers in this form, which
				// pass this.
				CommonUtils.DisplayException( exc );
			}
		}

		private void ActiveLayer_SelectionChanged( object sender, EventArgs e )
		{
		}

		/// <summary>
		/// Runs whenever the work order grid gets a new data source and rebuilds the column setup,
		/// the sort list and the filter comboboxes from _AllWorkOrders.
		/// </summary>
		private void _WorkOrderDataGridView_DataSourceChanged( object sender, EventArgs e )
		{
			try {
				foreach ( DataGridViewColumn column in _WorkOrderDataGridView.Columns ) {
					if ( column.HeaderText.Equals( ColWorkOrderID, StringComparison.OrdinalIgnoreCase )
					  || column.HeaderText.Equals( ColPRNo, StringComparison.OrdinalIgnoreCase ) ) {
						column.DefaultCellStyle.ForeColor = Color.Red;
						column.Visible = false;
					}
					// Only the check-box column stays editable; every other column is read-only
					// even though the grid itself is set editable further down.
					if ( column.Name.Equals( ColselectedColumn, StringComparison.OrdinalIgnoreCase ) ) {
						column.ReadOnly = false;
					}
					else {
						column.ReadOnly = true;
					}

					// When a column name is missing from columnDictionary, text stays null and
					// that null is assigned as the header.
					columnDictionary.TryGetValue( column.Name, out string text );
					column.HeaderText = text;

					if ( column.Visible ) {
						if ( column.Name == ColStatus || column.Name == ColwoPriority || column.Name == ColWorkAuthBy || column.Name == ColWorkOrderID
						  || column.Name == ColAssignedTo || column.Name == ColComplDate || column.Name == ColEnteredDate || column.Name == ColAssetType ) {
							// Stores the display header (for example "Entered Date"), not the
							// column name, so the sort list shows user-facing text.
							_SortColumns.Add( column.HeaderText );
							continue;
						}
					}
					if ( column.Name == ColselectedColumn ) {
						column.Width = 30;
					}
				}
				// The "d" format shows dates in the short date pattern of the current culture,
				// without a time part.
				_WorkOrderDataGridView.Columns[ColEnteredDate].DefaultCellStyle.Format = "d";
				_WorkOrderDataGridView.Columns[ColComplDate].DefaultCellStyle.Format = "d";
				// EditOnKeystrokeOrF2 keeps a plain click from starting edit mode in text cells,
				// while check boxes still toggle through CellContentClick.
				_WorkOrderDataGridView.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
				_WorkOrderDataGridView.ReadOnly = false;
				//sorting for selection combos
				_SortOrderList.Items.Clear();
				// Items are cleared first so the list holds only what _SortColumns has at this
				// point.
				_SortOrderList.Items.AddRange( _SortColumns.ToArray() );
				SetupComboboxes( _AllWorkOrders );
				// making columns order more logical for user
				_WorkOrderDataGridView.Columns[ColselectedColumn].DisplayIndex = 0;
				_WorkOrderDataGridView.Columns[ColAssetType].DisplayIndex = 1;
				_WorkOrderDataGridView.Columns[ColShortDesc].DisplayIndex = 2;
				_WorkOrderDataGridView.Columns[ColUserWorkOrderID].DisplayIndex = 3;
				_WorkOrderDataGridView.Columns[ColAssignedTo].DisplayIndex = 4;
				_WorkOrderDataGridView.Columns[ColWorkAuthBy].DisplayIndex = 5;
				_WorkOrderDataGridView.Columns[ColStatus].DisplayIndex = 6;
				_WorkOrderDataGridView.Columns[ColwoPriority].DisplayIndex = 7;
				_WorkOrderDataGridView.Columns[ColEnteredDate].DisplayIndex = 8;
				_WorkOrderDataGridView.Columns[ColComplDate].DisplayIndex = 9;
				_WorkOrderDataGridView.Columns[ColDescription].DisplayIndex = 10;
				_WorkOrderDataGridView.Columns[ColWorkerComments].DisplayIndex = 11;
				_WorkOrderDataGridView.Columns[ColWorkOrderID].DisplayIndex = 12;
			}
			catch ( Exception exc ) {
				CommonUtils.DisplayException( exc, this );
			}
		}

		private void _WorkOrderDataGridView_CellContentClick( object sender, DataGridViewCellEventArgs e )
		{
			try {
				// Committing inside the content click pushes the check-box value into the bound
				// row at once, so CellValueChanged fires without waiting for the cell to lose
				// focus.
				_WorkOrderDataGridView.CommitEdit( DataGridViewDataErrorContexts.Commit );
			}
			catch ( Exception exc ) {
				CommonUtils.DisplayException( exc, this );
			}
		}

		private void _WorkOrderDataGridView_CellValueChanged( object sender, DataGridViewCellEventArgs e )
		{
			try {
				if ( _Loading == false ) {
					DataGridView dgv = (DataGridView)sender;
					DataRow row = ( dgv.Rows[e.RowIndex].DataBoundItem as DataRowView ).Row;
					// Passes the work order row and its new check state on, so its detail rows
					// follow the work order's check, and then refreshes options and counts for
					// that row.
					ToggleDetailRows( row, (bool)row[ColselectedColumn] );
					UpdateUsableOptionsAndCheckCounts( row );
					_WorkOrderDataGridView.Invalidate();
				}
			}
			catch ( Exception exc ) {
				CommonUtils.DisplayException( exc, this );
			}
		}

		private void _WorkOrderDataGridView_CurrentCellDirtyStateChanged( object sender, EventArgs e )
		{
			// Committing as soon as the cell is dirty makes a check-box click raise
			// CellValueChanged at once instead of when the user leaves the cell.
			if ( _WorkOrderDataGridView.IsCurrentCellDirty ) {
				_WorkOrderDataGridView.CommitEdit( DataGridViewDataErrorContexts.Commit );
			}
		}

		private void WorkOrderControlForm_MouseMove( object sender, MouseEventArgs e )
		{
			try {
				// GetChildAtPoint finds only direct children of the form under the cursor, so a
				// control nested inside a panel reports the panel.
				Control activeControl = GetChildAtPoint( e.Location );
				if ( activeControl != null ) {
					string text = ToolTip.GetToolTip( _ApplyToButton );
					ToolTip.ShowAlways = true;
					// The tooltip always shows _ApplyToButton's text and is placed relative to
					// that button, offset by half the hovered control's size; a hovered 100×40
					// panel gives an offset of (50, 20).
					ToolTip.Show( text, _ApplyToButton, activeControl.Width / 2, activeControl.Height / 2 );
				}
			}
			catch ( Exception exc ) {
				CommonUtils.DisplayException( exc, this );
			}
		}

		private void _DetailDataGridView_DataSourceChanged( object sender, EventArgs e )
		{
			try {
				foreach ( DataGridViewColumn column in _DetailDataGridView.Columns ) {
					if ( column.HeaderText.Equals( ColWorkOrderID, StringComparison.OrdinalIgnoreCase )
					  || column.HeaderText.Equals( ColAssetID, StringComparison.OrdinalIgnoreCase )
					  || column.HeaderText.Equals( ColSubAssetID, StringComparison.OrdinalIgnoreCase )
					  || column.HeaderText.Equals( ColPRNo, StringComparison.OrdinalIgnoreCase )
					  || column.HeaderText.Equals( ColLat, StringComparison.OrdinalIgnoreCase )
					  || column.HeaderText.Equals( ColLong, StringComparison.OrdinalIgnoreCase )
					  || column.HeaderText.Equals( ColIsParentSelected, StringComparison.OrdinalIgnoreCase ) ) {
						column.DefaultCellStyle.ForeColor = Color.Red;
						column.Visible = false;
					}
					if ( column.Name.Equals( ColselectedColumn, StringComparison.OrdinalIgnoreCase )
						|| column.Name.Equals( ColIsParentSelected, StringComparison.OrdinalIgnoreCase ) ) {
						column.ReadOnly = false;
					}
					else {
						column.ReadOnly = true;
					}
					// explicitly setting the header text
					detailColumnDictionary.TryGetValue( column.Name, out string text );
					column.HeaderText = text;
					// The check-box column's header is forced to empty here even though the
					// dictionary already maps it to an empty string.
					if ( column.Visible && column.Name == ColselectedColumn ) {
						column.HeaderText = "";
						column.Width = 30;
					}
				}
				_DetailDataGridView.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
				_DetailDataGridView.ReadOnly = false;
				// making columns order more logical for user
				int displayOrder = 0;
				_DetailDataGridView.Columns[ColselectedColumn].DisplayIndex = displayOrder++;
				_DetailDataGridView.Columns[ColAssetType].DisplayIndex = displayOrder++;
				_DetailDataGridView.Columns[ColUserWorkOrderID].DisplayIndex = displayOrder++;
				_DetailDataGridView.Columns[ColActivity].DisplayIndex = displayOrder++;
				// ColType is the same name as ColAssetType, so this moves that column again and it
				// ends at index 4 instead of 1.
				_DetailDataGridView.Columns[ColType].DisplayIndex = displayOrder++;
				_DetailDataGridView.Columns[ColRoadName].DisplayIndex = displayOrder++;
				_DetailDataGridView.Columns[ColRefInt].DisplayIndex = displayOrder++;
				_DetailDataGridView.Columns[ColDescription].DisplayIndex = displayOrder++;
				_DetailDataGridView.Columns[ColLong].DisplayIndex = displayOrder++;
				_DetailDataGridView.Columns[ColLat].DisplayIndex = displayOrder++;
				_DetailDataGridView.Columns[ColIsParentSelected].DisplayIndex = displayOrder++;
			}
			catch ( Exception exc ) {
				CommonUtils.DisplayException( exc, this );
			}
		}

		private void _DetailDataGridView_CellContentClick( object sender, DataGridViewCellEventArgs e )
		{
			try {
				_DetailDataGridView.CommitEdit( DataGridViewDataErrorContexts.Commit );
			}
			catch ( Exception exc ) {
				CommonUtils.DisplayException( exc, this );
			}
		}

		private void _DetailDataGridView_CellValueChanged( object sender, DataGridViewCellEventArgs e )
		{
			try {
				// Counts move by one per user change: checking a row goes from 5 to 6, unchecking
				// from 6 to 5. While loading, the count is left alone but the label is still
				// refreshed.
				if ( _Loading == false ) {
					DataGridView dgv = (DataGridView)sender;
					DataRow row = ( dgv.Rows[e.RowIndex].DataBoundItem as DataRowView ).Row;
					if ( (bool)row[ColselectedColumn] == true ) {
						_CheckedWorkOrderDetails++;
					}
					else {
						_CheckedWorkOrderDetails--;
					}
				}
				_CheckedWorkOrderDetailsLabel.Text = _CheckedWorkOrderDetails.ToString();
				_DetailDataGridView.Invalidate();
			}
			catch ( Exception exc ) {
				CommonUtils.DisplayException( exc, this );
			}
		}


		private void _DetailDataGridView_CurrentCellDirtyStateChanged( object sender, EventArgs e )
		{
			if ( _DetailDataGridView.IsCurrentCellDirty ) {
				_DetailDataGridView.CommitEdit( DataGridViewDataErrorContexts.Commit );
			}
		}

		/// <summary>
		/// Re-checks the rows remembered before a rebind: first the saved work order rows in the
		/// work order grid, then the saved detail rows in the detail grid. It does nothing unless
		/// both saved arrays are set.
		/// </summary>
		private void _DetailDataGridView_DataBindingComplete( object sender, DataGridViewBindingCompleteEventArgs e )
		{
			if ( _SelectedWorkOrderDetailRows == null ) {
				return;
			}
			if ( _SelectedWorkOrderRows == null ) {
				return;
			}
			List<DataGridViewRow> foundRows = new List<DataGridViewRow>();
			List<List<DataGridViewRow>> foundRowsContainer = new List<List<DataGridViewRow>>();
			foreach ( DataRow row in _SelectedWorkOrderRows ) {
				// Matches on work order ID plus asset type, because a work order ID alone can
				// appear under more than one asset type.
				foundRows = _WorkOrderDataGridView.Rows.Cast<DataGridViewRow>()
					.Where( newRow => newRow.Cells[ColWorkOrderID].Value.ToString() == row[ColWorkOrderID].ToString()
						&& newRow.Cells[ColAssetType].Value.ToString() == row[ColAssetType].ToString()
					).ToList();
				foundRowsContainer.Add( foundRows );
			}
			// Cleared right after matching so the restore is applied only once, not on later
			// bindings.
			_SelectedWorkOrderRows = null;
			foreach ( List<DataGridViewRow> dgvRow in foundRowsContainer ) {
				foreach ( DataGridViewRow row in dgvRow ) {
					bool toggle = false;
					// A row that is already checked is set to false first, so the final assignment
					// is a real change from false to true and the work order's check handling runs
					// again for it.
					if ( (bool)row.Cells[ColselectedColumn].Value ) {
						toggle = true;
					}
					if ( toggle ) {
						row.Cells[ColselectedColumn].Value = false;
					}
					row.Cells[ColselectedColumn].Value = true;
				}
			}
			foundRows.Clear();
			foundRowsContainer.Clear();
			// Detail rows need all four keys, since one work order can hold several assets and sub
			// assets of different types.
			foreach ( DataRow row in _SelectedWorkOrderDetailRows ) {
				foundRows = _DetailDataGridView.Rows.Cast<DataGridViewRow>()
					.Where( newRow =>
						newRow.Cells[ColWorkOrderID].Value.ToString() == row[ColWorkOrderID].ToString()
						&& newRow.Cells[ColAssetID].Value.ToString() == row[ColAssetID].ToString()
						&& newRow.Cells[ColSubAssetID].Value.ToString() == row[ColSubAssetID].ToString()
						&& newRow.Cells[ColAssetType].Value.ToString() == row[ColAssetType].ToString()
					)
					.ToList();
				foundRowsContainer.Add( foundRows );
			}
			_SelectedWorkOrderDetailRows = null;
			foreach ( List<DataGridViewRow> dgvRow in foundRowsContainer ) {
				// These are set true directly with no prior reset, and each change goes through
				// _DetailDataGridView_CellValueChanged, which adds to the detail count when
				// loading is off.
				dgvRow.ForEach( row => row.Cells[ColselectedColumn].Value = true );
			}
		}

		private void _CheckContextMenuStrip_Opening( object sender, CancelEventArgs e )
		{
			try {
				ContextMenuStrip cms = (ContextMenuStrip)sender;
				// SourceControl is the control the menu was opened from; the cast assumes this
				// menu is attached only to DataGridViews, and any other control would throw and be
				// reported.
				_DGVClickedByContextMenuStrip = (DataGridView)cms.SourceControl;
			}
			catch ( Exception exc ) {
				CommonUtils.DisplayException( exc, this );
			}
		}

	}
}
