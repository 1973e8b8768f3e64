/*
 * A Windows Forms tool that lists road segments no longer than a chosen length and lets the user
 * delete one and merge it into its left or right neighbour. When the form is shown,
 * LoadShortSegmentsList calls a stored procedure with the maximum length and binds the result
 * through a DataView. ApplyFilterToSegmentList then narrows that view by ownership and road name
 * and reselects the first row. LoadSegmentDetailsList copies the selected row's neighbour IDs and
 * UIDs into fields and loads the three segments' details. The merge buttons and the map menu items
 * read those fields or the current grid rows, and after each merge the list is reloaded and
 * refiltered.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using DALRINOR.Common;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.WinForms.Controls;
using C1.Win.C1SuperTooltip;
using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.Road
{
    /// <summary>
    /// Needs a RoadMapLayer to merge segments and to select or zoom shapes on the map; the
    /// jurisdiction type only picks the starting ownership filter.
    /// </summary>
    public class SmallSegmentToolForm : RSLDCBaseForm
    {
        RoadMapLayer _Roadlayer;
        DataView _ShortSegmentsDataView;
        DataTable _SegmentDetailsDataTable;
        System.ComponentModel.IContainer components;

        /// <summary>
        /// IDs and UIDs of the selected short segment and its left and right neighbours, copied
        /// from the current list row. IDs feed the details procedure and the merge buttons' enabled
        /// state, and UIDs are passed to the map merge. Zero means no segment or no neighbour.
        /// </summary>
        int _leftID, _thisID, _rightID, _leftUID, _thisUID, _rightUID;
        TableLayoutPanel tableLayoutPanel1;
        TableLayoutPanel tableLayoutPanel2;
        Button _MergeRightButton;
        Button _MergeLeftButton;
        NumericUpDown _MaxLengthUpDown;
        ToolTip _ToolTip;
        private Label lblUnit;
        private Label lblLen;
        private TableLayoutPanel tableLayoutPanel3;
        private DataGridView _SegmentDetailsDGV;
        private DataGridView _ShortSegmentsDGV;
        private DataGridViewTextBoxColumn _colLeftLength;
        private DataGridViewTextBoxColumn _colSmallLength;
        private DataGridViewTextBoxColumn _colRightLength;
        private DataGridViewTextBoxColumn _colPRNo;
        private DataGridViewTextBoxColumn _colRoadName;
        private DataGridViewTextBoxColumn _colFromDesc;
        private DataGridViewTextBoxColumn _colToDesc;
        private DataGridViewTextBoxColumn _colCityTwp;
        private DataGridViewTextBoxColumn _colAct51;
        private TableLayoutPanel _TableLayoutPanelFilter;
        private SearchTextBox _SearchTextBox;
        private Label _LabelRoadOwnership;
        private ComboBox _RoadOwnershipComboBox;
        private Label _RecordCountLabel;
        private ContextMenuStrip _ContextMenuSegment;
        private ToolStripMenuItem _ZoomToSegmentMenuItem;
        private ToolStripMenuItem _SelectCurrentSegmentMenuItem;
        private ContextMenuStrip _ContextMenuDetails;
        private ToolStripMenuItem _ZoomToSegmentMenuItemDetails;
        private ToolStripMenuItem _SelectCurrentSegmentMenuItemDetails;
        private C1SuperTooltip _SuperTooltip;

        /// <summary>
        /// These strings are the combo box items and are also the case labels in
        /// ApplyFilterToSegmentList, so any text change must be made in both places at once.
        /// </summary>
        public const string ALLROADS = "All Roads";
        public const string CITYROADS = "City Roads";
        public const string COUNTYROADS = "County Roads";
        public const string STATEROADS = "State Roads";
        FWJurisdictionType _JType;

        /// <summary>
        /// Used only by the public constructor below; it builds the controls and sets images, and
        /// stops the list grid from generating columns because its columns are declared in
        /// InitializeComponent.
        /// </summary>
        SmallSegmentToolForm()
            : base()
        {
            InitializeComponent();

            _MergeRightButton.Image = Properties.Resources.Arrow1_Right;
            _MergeLeftButton.Image = Properties.Resources.Arrow1_Left;
            _ZoomToSegmentMenuItemDetails.Image = Shared.Properties.Resources.zoom_fit;
            _SelectCurrentSegmentMenuItemDetails.Image = Shared.Properties.Resources.segment16;
            _ZoomToSegmentMenuItem.Image = Shared.Properties.Resources.zoom_fit;
            _SelectCurrentSegmentMenuItem.Image = Shared.Properties.Resources.segment16;
            _ShortSegmentsDGV.AutoGenerateColumns = false;
            _SegmentDetailsDGV.SetDataGridViewDefaults();
            _ShortSegmentsDGV.SetDataGridViewDefaults();
        }

        public SmallSegmentToolForm(RoadMapLayer roadlayer, FWJurisdictionType jurisdictionType)
            : this()
        {
            // A null layer is rejected at once because every merge and map action calls into it.
            _Roadlayer = roadlayer ?? throw new ArgumentException($"{nameof(roadlayer)} cannot be null.", nameof(roadlayer));
            _JType = jurisdictionType;
        }

        /// <summary>
        /// Only sets up the ownership combo box; the segment data is loaded later in Form_Shown.
        /// </summary>
        void Form_Load(object sender, EventArgs e)
        {
            _ShortSegmentsDGV.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            _SegmentDetailsDGV.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            SetIDFieldsToZero();

            var roadownershipoptions = new List<string>
            {
                ALLROADS,
                CITYROADS,
                COUNTYROADS,
                STATEROADS
            };

            // Hushing the combo box makes its SelectedIndexChanged handler return early, so
            // setting DataSource and SelectedItem does not run the filter before the DataView
            // exists.
            using (new HushHelper(_RoadOwnershipComboBox))
            {
                _RoadOwnershipComboBox.DataSource = roadownershipoptions;

                // Jurisdiction types with no case keep the combo box's default item, which is the
                // first one, All Roads.
                switch (_JType)
                {
                    case FWJurisdictionType.None:
                    case FWJurisdictionType.OS:
                    case FWJurisdictionType.Psp:
                    case FWJurisdictionType.Ssp:
                        _RoadOwnershipComboBox.SelectedItem = STATEROADS;
                        break;
                    case FWJurisdictionType.CountyReg:
                    case FWJurisdictionType.County:
                    case FWJurisdictionType.Federal:
                        _RoadOwnershipComboBox.SelectedItem = COUNTYROADS;
                        break;
                    case FWJurisdictionType.City:
                        _RoadOwnershipComboBox.SelectedItem = CITYROADS;
                        break;
                    default:
                        break;
                }
            }
        }

        void Form_Shown(object sender, EventArgs e)
        {
            try
            {
                // The form is hushed during the first load, so the max-length handler, which
                // checks IsKeyHushed(this), ignores any change that occurs meanwhile.
                using (new HushHelper(this))
                {
                    LoadShortSegmentsList();
                    ApplyFilterToSegmentList();
                }
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        private void _ShortSegmentsDGV_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // The old details table is unbound and disposed before a new one is loaded, so the
                // grid never shows a disposed table.
                if (_SegmentDetailsDataTable != null)
                {
                    _SegmentDetailsDGV.DataSource = null;
                    _SegmentDetailsDataTable.Dispose();
                }

                int index = e.RowIndex;

                // Header clicks give RowIndex -1, and those are ignored.
                if (index > -1 && index < _ShortSegmentsDGV.RowCount)
                {
                    LoadSegmentDetailsList(index);
                }
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        void _MergeLeftButton_Click(object sender, EventArgs e)
        {
            // A UID of zero means no left neighbour was loaded, or the list is empty, so the
            // buttons are disabled rather than calling the layer.
            if (_leftUID == 0 || _SegmentDetailsDGV.Rows.Count == 0)
            {
                _MergeLeftButton.Enabled = false;
                _MergeRightButton.Enabled = false;
                return;
            }

            try
            {
                ToggleControls(false);

                // The IDs are captured before the reload because LoadShortSegmentsList overwrites
                // the fields with whichever row is selected next.
                var x = _thisID;
                var y = _leftID;

                // The first argument is true for the left merge and false for the right one, and
                // the short segment's UID comes before its neighbour's.
                _Roadlayer.DeleteSegmentAndShape(true, _thisUID, _leftUID);
                LoadShortSegmentsList();
                ApplyFilterToSegmentList();

                ToggleControls(true);
                // If the layer throws, the catch shows the error and ToggleControls(true) is never
                // reached, so the controls stay disabled.
                SetStatusToolTip($"Short Segment Merged{Environment.NewLine}Short:{x} Left:{y}.", _MergeLeftButton, 0, 0, 2000);
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        void _MergeRightButton_Click(object sender, EventArgs e)
        {
            if (_rightUID == 0 || _SegmentDetailsDGV.Rows.Count == 0)
            {
                _MergeLeftButton.Enabled = false;
                _MergeRightButton.Enabled = false;
                return;
            }

            try
            {
                ToggleControls(false);

                var x = _thisID;
                var y = _rightID;

                _Roadlayer.DeleteSegmentAndShape(false, _thisUID, _rightUID);
                LoadShortSegmentsList();
                ApplyFilterToSegmentList();

                ToggleControls(true);
                SetStatusToolTip($"Short Segment Merged{Environment.NewLine}Short:{x} Right:{y}.", _MergeRightButton, 0, 0, 2000);
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        void _MaxLengthUpDown_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                // The handler is skipped while Form_Shown hushes the form.
                if (HushHelper.IsKeyHushed(this))
                {
                    return;
                }

                _MergeLeftButton.Enabled = false;
                _MergeRightButton.Enabled = false;

                var KEY = "Length_ValueChanging";

                // The reload is not run directly. Unless DelayedEvent reports that this key is
                // already handled, a reload is scheduled 500 ms later under the key, and the merge
                // buttons stay disabled until it runs.
                if (!DelayedEventHandler.DelayedEvent(this, KEY, true))
                {
                    DelayedEventHandler.DelayedEvent(this, KEY, SynchronizationContext.Current, 500, () =>
                    {
                        try
                        {
                            // The delayed action can run after the form has closed, so it stops
                            // when the form is disposed or being disposed.
                            if (this.Disposing || this.IsDisposed)
                            {
                                return;
                            }

                            ToggleControls(false);
                            LoadShortSegmentsList();
                            ApplyFilterToSegmentList();
                            ToggleControls(true);
                        }
                        catch (Exception ex)
                        {
                            ex.DisplayException(this);
                        }
                    }, true);
                }
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        private void _RoadOwnershipComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (HushHelper.IsKeyHushed(_RoadOwnershipComboBox))
                {
                    return;
                }

                ApplyFilterToSegmentList();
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
                ApplyFilterToSegmentList();
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        private void _SelectCurrentSegmentMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                var shapeuids = GetSelectedSegmentShapeUIDs(sender as ToolStripMenuItem);

                if (shapeuids.Count == 0)
                {
                    return;
                }

                _Roadlayer.SelectShapes(shapeuids, true);
                _Roadlayer.ZoomToSelection(20);
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        private void _ZoomToSegmentMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                var shapeuids = GetSelectedSegmentShapeUIDs(sender as ToolStripMenuItem);

                if (shapeuids.Count == 0)
                {
                    return;
                }

                _Roadlayer.ZoomTo(shapeuids, 20);
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        /// <summary>
        /// Builds a DataView RowFilter from the ownership choice and the search text, updates the
        /// count label, and reselects the first visible row. For example, County Roads with the
        /// search text O'Brien gives Act51Code IN (2,3) AND RoadName LIKE '%O''Brien%', and the
        /// label reads "12 segments (filtered)" when 12 rows match.
        /// </summary>
        void ApplyFilterToSegmentList()
        {
            _RecordCountLabel.Text = string.Empty;

            var filter = string.Empty;
            string roadFilter = _RoadOwnershipComboBox.SelectedItem.ToString();

            switch (roadFilter)
            {
                case CITYROADS:
                    filter = "Act51Code IN (4,5)";
                    break;
                case COUNTYROADS:
                    filter = "Act51Code IN (2,3)";
                    break;
                case STATEROADS:
                    filter = "Act51Code = 1";
                    break;
                default:
                    break;
            }

            if (!_SearchTextBox.Text.IsNullOrEmpty())
            {
                if (!filter.IsNullOrEmpty())
                {
                    filter += " AND ";
                }
                // Single quotes are doubled so that the search text stays inside the filter's
                // string literal.
                filter += "RoadName LIKE '%" + _SearchTextBox.Text.Replace("'", "''") + "%'";
            }
            var filtered = filter.IsNullOrEmpty() ? string.Empty : " (filtered)";

            _ShortSegmentsDataView.RowFilter = filter;
            _RecordCountLabel.Text = $"{_ShortSegmentsDataView.Count} segments{filtered}";

            // Reselects the first row left by the filter, so the details and neighbour IDs match
            // what is on screen.
            _ShortSegmentsDGV.ClearSelection();

            if (_ShortSegmentsDGV.Rows.Count > 0)
            {
                _ShortSegmentsDGV.CurrentCell = _ShortSegmentsDGV.Rows[0].Cells[0];
                _ShortSegmentsDGV.Rows[0].Selected = true;
                LoadSegmentDetailsList(0);
            }
            else
            {
                // With no rows left, the IDs are cleared and the details grid is unbound, so a
                // merge cannot act on a segment that is no longer shown.
                SetIDFieldsToZero();
                _MergeLeftButton.Enabled = false;
                _MergeRightButton.Enabled = false;

                if (_SegmentDetailsDataTable != null)
                {
                    _SegmentDetailsDGV.DataSource = null;
                    _SegmentDetailsDataTable.Dispose();
                }
            }
        }

        /// <summary>
        /// Returns map shape UIDs for the row under the menu's grid. Items tagged SEGMENT read the
        /// three UIDs from the short segment list, and the other items read the single UID of the
        /// current details row. The result is empty when there is no current row or the row is not
        /// a DataRowView, and callers skip the map call in that case.
        /// </summary>
        List<int> GetSelectedSegmentShapeUIDs(ToolStripMenuItem sender)
        {
            var segmentkeys = new List<string>();
            var shapefeatureuids = new List<int>();
            DataGridView dgv = null;

            if (sender.Tag == (object)"SEGMENT")
            {
                dgv = _ShortSegmentsDGV;
                segmentkeys = new List<string> { "leftUID", "thisUID", "rightUID" };
            }
            else
            {
                dgv = _SegmentDetailsDGV;
                segmentkeys = new List<string> { "UID" };
            }

            if (dgv.CurrentRow == null)
            {
                return shapefeatureuids;  
            }

            if (!(dgv.CurrentRow.DataBoundItem is DataRowView currentRowView))
            {
                return shapefeatureuids;
            }

            foreach (string key in segmentkeys)
            {
                // A missing or null value becomes the int default, so the list can contain zeros;
                // an edge segment, for example, yields a zero leftUID.
                shapefeatureuids.Add(currentRowView[key].ToValueOrDefault<int>());
            }

            return shapefeatureuids;
        }

        /// <summary>
        /// Reads the list grid's current row instead of the row index it is passed. It stores the
        /// six neighbour fields, loads the details for the three IDs, and then re-enables the
        /// controls so that the merge buttons reflect which neighbours exist.
        /// </summary>
        void LoadSegmentDetailsList(int rowindex)
        {
            if (this.Disposing || this.IsDisposed)
            {
                return;
            }

            if (_ShortSegmentsDGV.CurrentRow == null)
            {
                _ShortSegmentsDGV.CurrentCell = _ShortSegmentsDGV.Rows[0].Cells[0];
            }

            // Rows not bound to a DataView are skipped, and the fields keep their previous values.
            if (!(_ShortSegmentsDGV.CurrentRow.DataBoundItem is DataRowView currentRowView))
            {
                return;
            }

            _leftID = currentRowView["leftID"].ToValueOrDefault<int>();
            _thisID = currentRowView["thisID"].ToValueOrDefault<int>();
            _rightID = currentRowView["rightID"].ToValueOrDefault<int>();

            _leftUID = currentRowView["leftUID"].ToValueOrDefault<int>();
            _thisUID = currentRowView["thisUID"].ToValueOrDefault<int>();
            _rightUID = currentRowView["rightUID"].ToValueOrDefault<int>();

            // OK calling a synchronous stored proc here since the amount of data will be small.
            _SegmentDetailsDataTable = DALUtils.Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.UTIL_SSGetSegmentDetails", new object[]
            {
                "@leftID", _leftID,
                "@thisID", _thisID,
                "@rightID", _rightID
            });

            _SegmentDetailsDGV.DataSource = _SegmentDetailsDataTable;
            // Index and UID are hidden here but stay in the bound table, where
            // GetSelectedSegmentShapeUIDs reads UID.
            _SegmentDetailsDGV.Columns["Index"].Visible = false;
            _SegmentDetailsDGV.Columns["UID"].Visible = false;

            ToggleControls(true);
        }

        /// <summary>
        /// Disposes the previous view before requerying, then rebinds and selects the first
        /// displayed row, or clears everything when the procedure returns no rows.
        /// </summary>
        void LoadShortSegmentsList()
        {
            if (_ShortSegmentsDataView != null)
            {
                _ShortSegmentsDGV.DataSource = null;
                _ShortSegmentsDataView.Dispose();
            }

            // The spinner runs from 5 to 1000 in steps of 20, in feet according to its label, so
            // the cast keeps its whole value.
            var maxLength = (int)_MaxLengthUpDown.Value;

            // NOTE - OK calling a synchronous stored proc here since the amount of data is small and the user needs it ASAP.

            var dt = DALUtils.Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.UTIL_SSGetSmallSegments", new object[]
            {
                "@maxlength", maxLength
            });

            _ShortSegmentsDataView = new DataView(dt);
            _ShortSegmentsDGV.DataSource = _ShortSegmentsDataView;
            _ShortSegmentsDGV.ClearSelection();

            if (_ShortSegmentsDGV.Rows.Count > 0)
            {
                // The selection goes to the first row scrolled into view rather than always row 0,
                // and the details and IDs follow that row.
                var index = _ShortSegmentsDGV.FirstDisplayedScrollingRowIndex;
                _ShortSegmentsDGV.Rows[index].Selected = true;
                LoadSegmentDetailsList(index);
            }
            else
            {
                SetIDFieldsToZero();
                _MergeLeftButton.Enabled = false;
                _MergeRightButton.Enabled = false;

                if (_SegmentDetailsDataTable != null)
                {
                    _SegmentDetailsDGV.DataSource = null;
                    _SegmentDetailsDataTable.Dispose();
                }
            }
        }

        /// <summary>
        /// Each overload shows the text near the given control and writes it to the trace under the
        /// form's name. The shorter overloads use a fixed 1250 ms.
        /// </summary>
        void SetStatusToolTip(string text, IWin32Window window, int x, int y, int duration)
        {
            _ToolTip.Show(text, window, x, y, duration);
            Trace.WriteLine(text, this.Name);
        }

        void SetStatusToolTip(string text, IWin32Window window, int x, int y)
        {
            _ToolTip.Show(text, window, x, y, 1250);
            Trace.WriteLine(text, this.Name);
        }

        void SetStatusToolTip(string text, IWin32Window window)
        {
            _ToolTip.Show(text, window, 1250);
            Trace.WriteLine(text, this.Name);
        }

        /// <summary>
        /// Zero marks the absence of a segment, and the merge handlers and ToggleControls test for
        /// it.
        /// </summary>
        void SetIDFieldsToZero()
        {
            _leftID = 0;
            _thisID = 0;
            _rightID = 0;
            _leftUID = 0;
            _thisUID = 0;
            _rightUID = 0;
        }

        /// <summary>
        /// Input is enabled only when asked and only when the user has Full permission on the Road
        /// module; otherwise the grids, the spinner and both merge buttons are disabled. When input
        /// is enabled, each merge button further depends on its neighbour ID being nonzero.
        /// </summary>
        void ToggleControls(bool enableInput)
        {
            if (this.Disposing || this.IsDisposed)
            {
                return;
            }

            var enable = enableInput && CoreUtils.GlobalUserInfo[RoadsoftModuleType.Road] == ModulePermissions.Full;

            _MergeLeftButton.Enabled = enable;
            _MergeRightButton.Enabled = enable;

            _ShortSegmentsDGV.Enabled = enable;
            _SegmentDetailsDGV.Enabled = enable;
            _MaxLengthUpDown.Enabled = enable;

            if (enable)
            {
                _MergeLeftButton.Enabled = _leftID != 0;
                _MergeRightButton.Enabled = _rightID != 0;
            }
        }


        /// <summary>
        /// components owns the tooltips and context menus created in InitializeComponent, so they
        /// are released with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: the filter row, the short segment list, the details grid, then the
        /// merge buttons and the length spinner. It also sets the SEGMENT and DETAILS tags that
        /// GetSelectedSegmentShapeUIDs checks, and the spinner's default of 150.
        /// </summary>
        void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SmallSegmentToolForm));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this._MergeRightButton = new System.Windows.Forms.Button();
            this._MergeLeftButton = new System.Windows.Forms.Button();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.lblLen = new System.Windows.Forms.Label();
            this._MaxLengthUpDown = new System.Windows.Forms.NumericUpDown();
            this.lblUnit = new System.Windows.Forms.Label();
            this._SegmentDetailsDGV = new System.Windows.Forms.DataGridView();
            this._ContextMenuDetails = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._ZoomToSegmentMenuItemDetails = new System.Windows.Forms.ToolStripMenuItem();
            this._SelectCurrentSegmentMenuItemDetails = new System.Windows.Forms.ToolStripMenuItem();
            this._ShortSegmentsDGV = new System.Windows.Forms.DataGridView();
            this._colLeftLength = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._colSmallLength = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._colRightLength = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._colPRNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._colRoadName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._colFromDesc = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._colToDesc = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._colCityTwp = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._colAct51 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._ContextMenuSegment = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._ZoomToSegmentMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._SelectCurrentSegmentMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._TableLayoutPanelFilter = new System.Windows.Forms.TableLayoutPanel();
            this._SearchTextBox = new DALRINOR.WinForms.Controls.SearchTextBox();
            this._LabelRoadOwnership = new System.Windows.Forms.Label();
            this._RoadOwnershipComboBox = new System.Windows.Forms.ComboBox();
            this._RecordCountLabel = new System.Windows.Forms.Label();
            this._ToolTip = new System.Windows.Forms.ToolTip(this.components);
            this._SuperTooltip = new C1.Win.C1SuperTooltip.C1SuperTooltip(this.components);
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._MaxLengthUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._SegmentDetailsDGV)).BeginInit();
            this._ContextMenuDetails.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._ShortSegmentsDGV)).BeginInit();
            this._ContextMenuSegment.SuspendLayout();
            this._TableLayoutPanelFilter.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 80F));
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this._SegmentDetailsDGV, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this._ShortSegmentsDGV, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this._TableLayoutPanelFilter, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 5;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 75F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(1138, 670);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.AutoSize = true;
            this.tableLayoutPanel2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel2.BackColor = System.Drawing.SystemColors.ControlDark;
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel1.SetColumnSpan(this.tableLayoutPanel2, 2);
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 53.87524F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 46.12476F));
            this.tableLayoutPanel2.Controls.Add(this._MergeRightButton, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this._MergeLeftButton, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.tableLayoutPanel3, 0, 1);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(3, 553);
            this.tableLayoutPanel2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 2;
            this.tableLayoutPanel1.SetRowSpan(this.tableLayoutPanel2, 2);
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.Size = new System.Drawing.Size(1132, 113);
            this.tableLayoutPanel2.TabIndex = 0;
            // 
            // _MergeRightButton
            // 
            this._MergeRightButton.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._MergeRightButton.AutoSize = true;
            this._MergeRightButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._MergeRightButton.Location = new System.Drawing.Point(612, 4);
            this._MergeRightButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._MergeRightButton.Name = "_MergeRightButton";
            this._MergeRightButton.Size = new System.Drawing.Size(241, 54);
            this._MergeRightButton.TabIndex = 0;
            this._MergeRightButton.Text = "Delete and Merge into Right";
            this._MergeRightButton.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this._SuperTooltip.SetToolTip(this._MergeRightButton, resources.GetString("_MergeRightButton.ToolTip"));
            this._MergeRightButton.UseVisualStyleBackColor = true;
            this._MergeRightButton.Click += new System.EventHandler(this._MergeRightButton_Click);
            // 
            // _MergeLeftButton
            // 
            this._MergeLeftButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._MergeLeftButton.AutoSize = true;
            this._MergeLeftButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._MergeLeftButton.Location = new System.Drawing.Point(374, 4);
            this._MergeLeftButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._MergeLeftButton.Name = "_MergeLeftButton";
            this._MergeLeftButton.Size = new System.Drawing.Size(232, 54);
            this._MergeLeftButton.TabIndex = 1;
            this._MergeLeftButton.Text = "Delete and Merge into Left";
            this._MergeLeftButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._SuperTooltip.SetToolTip(this._MergeLeftButton, resources.GetString("_MergeLeftButton.ToolTip"));
            this._MergeLeftButton.UseVisualStyleBackColor = true;
            this._MergeLeftButton.Click += new System.EventHandler(this._MergeLeftButton_Click);
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.BackColor = System.Drawing.SystemColors.Control;
            this.tableLayoutPanel3.ColumnCount = 3;
            this.tableLayoutPanel2.SetColumnSpan(this.tableLayoutPanel3, 2);
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 52.819F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel3.Controls.Add(this.lblLen, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this._MaxLengthUpDown, 1, 0);
            this.tableLayoutPanel3.Controls.Add(this.lblUnit, 2, 0);
            this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel3.Location = new System.Drawing.Point(3, 67);
            this.tableLayoutPanel3.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 1;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(1126, 42);
            this.tableLayoutPanel3.TabIndex = 2;
            // 
            // lblLen
            // 
            this.lblLen.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblLen.AutoSize = true;
            this.lblLen.Location = new System.Drawing.Point(433, 11);
            this.lblLen.Name = "lblLen";
            this.lblLen.Size = new System.Drawing.Size(212, 19);
            this.lblLen.TabIndex = 8;
            this.lblLen.Text = "Maximum Short Segment Length";
            // 
            // _MaxLengthUpDown
            // 
            this._MaxLengthUpDown.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._MaxLengthUpDown.Increment = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this._MaxLengthUpDown.Location = new System.Drawing.Point(651, 8);
            this._MaxLengthUpDown.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._MaxLengthUpDown.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this._MaxLengthUpDown.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this._MaxLengthUpDown.Name = "_MaxLengthUpDown";
            this._MaxLengthUpDown.Size = new System.Drawing.Size(63, 25);
            this._MaxLengthUpDown.TabIndex = 6;
            this._SuperTooltip.SetToolTip(this._MaxLengthUpDown, "Small segment maximum length.");
            this._MaxLengthUpDown.Value = new decimal(new int[] {
            150,
            0,
            0,
            0});
            this._MaxLengthUpDown.ValueChanged += new System.EventHandler(this._MaxLengthUpDown_ValueChanged);
            // 
            // lblUnit
            // 
            this.lblUnit.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblUnit.AutoSize = true;
            this.lblUnit.Location = new System.Drawing.Point(720, 11);
            this.lblUnit.Name = "lblUnit";
            this.lblUnit.Size = new System.Drawing.Size(35, 19);
            this.lblUnit.TabIndex = 7;
            this.lblUnit.Text = "Feet";
            // 
            // _SegmentDetailsDGV
            // 
            this._SegmentDetailsDGV.AllowUserToAddRows = false;
            this._SegmentDetailsDGV.AllowUserToDeleteRows = false;
            this._SegmentDetailsDGV.AllowUserToResizeColumns = false;
            this._SegmentDetailsDGV.AllowUserToResizeRows = false;
            this._SegmentDetailsDGV.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.DisplayedCells;
            this._SegmentDetailsDGV.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCells;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Segoe UI", 10F);
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this._SegmentDetailsDGV.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this._SegmentDetailsDGV.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.tableLayoutPanel1.SetColumnSpan(this._SegmentDetailsDGV, 2);
            this._SegmentDetailsDGV.ContextMenuStrip = this._ContextMenuDetails;
            this._SegmentDetailsDGV.Dock = System.Windows.Forms.DockStyle.Fill;
            this._SegmentDetailsDGV.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this._SegmentDetailsDGV.Location = new System.Drawing.Point(3, 431);
            this._SegmentDetailsDGV.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._SegmentDetailsDGV.Name = "_SegmentDetailsDGV";
            this._SegmentDetailsDGV.ReadOnly = true;
            this._SegmentDetailsDGV.Size = new System.Drawing.Size(1132, 114);
            this._SegmentDetailsDGV.TabIndex = 3;
            this._SegmentDetailsDGV.Tag = "";
            this._SuperTooltip.SetToolTip(this._SegmentDetailsDGV, "Right-click for map options");
            // 
            // _ContextMenuDetails
            // 
            this._ContextMenuDetails.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._ZoomToSegmentMenuItemDetails,
            this._SelectCurrentSegmentMenuItemDetails});
            this._ContextMenuDetails.Name = "_ContextMenu";
            this._ContextMenuDetails.Size = new System.Drawing.Size(258, 48);
            // 
            // _ZoomToSegmentMenuItemDetails
            // 
            this._ZoomToSegmentMenuItemDetails.Name = "_ZoomToSegmentMenuItemDetails";
            this._ZoomToSegmentMenuItemDetails.Size = new System.Drawing.Size(257, 22);
            this._ZoomToSegmentMenuItemDetails.Tag = "DETAILS";
            this._ZoomToSegmentMenuItemDetails.Text = "Zoom to Current Segment on Map";
            this._ZoomToSegmentMenuItemDetails.Click += new System.EventHandler(this._ZoomToSegmentMenuItem_Click);
            // 
            // _SelectCurrentSegmentMenuItemDetails
            // 
            this._SelectCurrentSegmentMenuItemDetails.Name = "_SelectCurrentSegmentMenuItemDetails";
            this._SelectCurrentSegmentMenuItemDetails.Size = new System.Drawing.Size(257, 22);
            this._SelectCurrentSegmentMenuItemDetails.Tag = "DETAILS";
            this._SelectCurrentSegmentMenuItemDetails.Text = "Select Current Segment on Map";
            this._SelectCurrentSegmentMenuItemDetails.Click += new System.EventHandler(this._SelectCurrentSegmentMenuItem_Click);
            // 
            // _ShortSegmentsDGV
            // 
            this._ShortSegmentsDGV.AllowUserToAddRows = false;
            this._ShortSegmentsDGV.AllowUserToDeleteRows = false;
            this._ShortSegmentsDGV.AllowUserToResizeColumns = false;
            this._ShortSegmentsDGV.AllowUserToResizeRows = false;
            this._ShortSegmentsDGV.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.DisplayedCells;
            this._ShortSegmentsDGV.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCells;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Segoe UI", 10F);
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this._ShortSegmentsDGV.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this._ShortSegmentsDGV.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._ShortSegmentsDGV.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this._colLeftLength,
            this._colSmallLength,
            this._colRightLength,
            this._colPRNo,
            this._colRoadName,
            this._colFromDesc,
            this._colToDesc,
            this._colCityTwp,
            this._colAct51});
            this.tableLayoutPanel1.SetColumnSpan(this._ShortSegmentsDGV, 2);
            this._ShortSegmentsDGV.ContextMenuStrip = this._ContextMenuSegment;
            this._ShortSegmentsDGV.Dock = System.Windows.Forms.DockStyle.Fill;
            this._ShortSegmentsDGV.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this._ShortSegmentsDGV.Location = new System.Drawing.Point(3, 63);
            this._ShortSegmentsDGV.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._ShortSegmentsDGV.MultiSelect = false;
            this._ShortSegmentsDGV.Name = "_ShortSegmentsDGV";
            this._ShortSegmentsDGV.ReadOnly = true;
            this._ShortSegmentsDGV.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._ShortSegmentsDGV.Size = new System.Drawing.Size(1132, 360);
            this._ShortSegmentsDGV.TabIndex = 5;
            this._SuperTooltip.SetToolTip(this._ShortSegmentsDGV, "Right-click for map options");
            this._ShortSegmentsDGV.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this._ShortSegmentsDGV_CellClick);
            // 
            // _colLeftLength
            // 
            this._colLeftLength.DataPropertyName = "LeftLength";
            this._colLeftLength.HeaderText = "Length (Left)";
            this._colLeftLength.Name = "_colLeftLength";
            this._colLeftLength.ReadOnly = true;
            this._colLeftLength.Width = 112;
            // 
            // _colSmallLength
            // 
            this._colSmallLength.DataPropertyName = "SmallLength";
            this._colSmallLength.HeaderText = "Length";
            this._colSmallLength.Name = "_colSmallLength";
            this._colSmallLength.ReadOnly = true;
            this._colSmallLength.Width = 77;
            // 
            // _colRightLength
            // 
            this._colRightLength.DataPropertyName = "RightLength";
            this._colRightLength.HeaderText = "Length (Right)";
            this._colRightLength.Name = "_colRightLength";
            this._colRightLength.ReadOnly = true;
            this._colRightLength.Width = 121;
            // 
            // _colPRNo
            // 
            this._colPRNo.DataPropertyName = "PRNo";
            this._colPRNo.HeaderText = "PRNo";
            this._colPRNo.Name = "_colPRNo";
            this._colPRNo.ReadOnly = true;
            this._colPRNo.Width = 68;
            // 
            // _colRoadName
            // 
            this._colRoadName.DataPropertyName = "RoadName";
            this._colRoadName.HeaderText = "Road Name";
            this._colRoadName.Name = "_colRoadName";
            this._colRoadName.ReadOnly = true;
            this._colRoadName.Width = 105;
            // 
            // _colFromDesc
            // 
            this._colFromDesc.DataPropertyName = "FromDesc";
            this._colFromDesc.HeaderText = "From";
            this._colFromDesc.Name = "_colFromDesc";
            this._colFromDesc.ReadOnly = true;
            this._colFromDesc.Width = 66;
            // 
            // _colToDesc
            // 
            this._colToDesc.DataPropertyName = "ToDesc";
            this._colToDesc.HeaderText = "To";
            this._colToDesc.Name = "_colToDesc";
            this._colToDesc.ReadOnly = true;
            this._colToDesc.Width = 48;
            // 
            // _colCityTwp
            // 
            this._colCityTwp.DataPropertyName = "CityTwp";
            this._colCityTwp.HeaderText = "City/Twp";
            this._colCityTwp.Name = "_colCityTwp";
            this._colCityTwp.ReadOnly = true;
            this._colCityTwp.Width = 87;
            // 
            // _colAct51
            // 
            this._colAct51.DataPropertyName = "Act51";
            this._colAct51.HeaderText = "Legal System";
            this._colAct51.Name = "_colAct51";
            this._colAct51.ReadOnly = true;
            this._colAct51.Width = 114;
            // 
            // _ContextMenuSegment
            // 
            this._ContextMenuSegment.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._ZoomToSegmentMenuItem,
            this._SelectCurrentSegmentMenuItem});
            this._ContextMenuSegment.Name = "_ContextMenuSegment";
            this._ContextMenuSegment.Size = new System.Drawing.Size(263, 48);
            // 
            // _ZoomToSegmentMenuItem
            // 
            this._ZoomToSegmentMenuItem.Name = "_ZoomToSegmentMenuItem";
            this._ZoomToSegmentMenuItem.Size = new System.Drawing.Size(262, 22);
            this._ZoomToSegmentMenuItem.Tag = "SEGMENT";
            this._ZoomToSegmentMenuItem.Text = "Zoom to Current Segments on Map";
            this._ZoomToSegmentMenuItem.Click += new System.EventHandler(this._ZoomToSegmentMenuItem_Click);
            // 
            // _SelectCurrentSegmentMenuItem
            // 
            this._SelectCurrentSegmentMenuItem.Name = "_SelectCurrentSegmentMenuItem";
            this._SelectCurrentSegmentMenuItem.Size = new System.Drawing.Size(262, 22);
            this._SelectCurrentSegmentMenuItem.Tag = "SEGMENT";
            this._SelectCurrentSegmentMenuItem.Text = "Select Current Segments on Map";
            this._SelectCurrentSegmentMenuItem.Click += new System.EventHandler(this._SelectCurrentSegmentMenuItem_Click);
            // 
            // _TableLayoutPanelFilter
            // 
            this._TableLayoutPanelFilter.AutoSize = true;
            this._TableLayoutPanelFilter.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._TableLayoutPanelFilter.ColumnCount = 3;
            this.tableLayoutPanel1.SetColumnSpan(this._TableLayoutPanelFilter, 2);
            this._TableLayoutPanelFilter.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanelFilter.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanelFilter.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._TableLayoutPanelFilter.Controls.Add(this._SearchTextBox, 1, 1);
            this._TableLayoutPanelFilter.Controls.Add(this._LabelRoadOwnership, 0, 0);
            this._TableLayoutPanelFilter.Controls.Add(this._RoadOwnershipComboBox, 0, 1);
            this._TableLayoutPanelFilter.Controls.Add(this._RecordCountLabel, 2, 1);
            this._TableLayoutPanelFilter.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanelFilter.Location = new System.Drawing.Point(3, 3);
            this._TableLayoutPanelFilter.Name = "_TableLayoutPanelFilter";
            this._TableLayoutPanelFilter.RowCount = 2;
            this._TableLayoutPanelFilter.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanelFilter.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._TableLayoutPanelFilter.Size = new System.Drawing.Size(1132, 53);
            this._TableLayoutPanelFilter.TabIndex = 6;
            // 
            // _SearchTextBox
            // 
            this._SearchTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this._SearchTextBox.Font = new System.Drawing.Font("Segoe UI", 10F);
            this._SearchTextBox.Location = new System.Drawing.Point(216, 23);
            this._SearchTextBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._SearchTextBox.Name = "_SearchTextBox";
            this._SearchTextBox.SearchPrompt = "Find Road Name";
            this._SearchTextBox.Size = new System.Drawing.Size(297, 26);
            this._SearchTextBox.TabIndex = 39;
            this._SearchTextBox.Search += new System.EventHandler(this._SearchTextBox_Search);
            // 
            // _LabelRoadOwnership
            // 
            this._LabelRoadOwnership.AutoSize = true;
            this._LabelRoadOwnership.Location = new System.Drawing.Point(3, 0);
            this._LabelRoadOwnership.Name = "_LabelRoadOwnership";
            this._LabelRoadOwnership.Size = new System.Drawing.Size(113, 19);
            this._LabelRoadOwnership.TabIndex = 0;
            this._LabelRoadOwnership.Text = "Road Ownership:";
            // 
            // _RoadOwnershipComboBox
            // 
            this._RoadOwnershipComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._RoadOwnershipComboBox.FormattingEnabled = true;
            this._RoadOwnershipComboBox.Location = new System.Drawing.Point(3, 22);
            this._RoadOwnershipComboBox.Name = "_RoadOwnershipComboBox";
            this._RoadOwnershipComboBox.Size = new System.Drawing.Size(207, 25);
            this._RoadOwnershipComboBox.TabIndex = 1;
            this._RoadOwnershipComboBox.SelectedIndexChanged += new System.EventHandler(this._RoadOwnershipComboBox_SelectedIndexChanged);
            // 
            // _RecordCountLabel
            // 
            this._RecordCountLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._RecordCountLabel.AutoSize = true;
            this._RecordCountLabel.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._RecordCountLabel.Location = new System.Drawing.Point(519, 34);
            this._RecordCountLabel.Name = "_RecordCountLabel";
            this._RecordCountLabel.Padding = new System.Windows.Forms.Padding(3);
            this._RecordCountLabel.Size = new System.Drawing.Size(6, 19);
            this._RecordCountLabel.TabIndex = 40;
            // 
            // _SuperTooltip
            // 
            this._SuperTooltip.Font = new System.Drawing.Font("Tahoma", 8F);
            this._SuperTooltip.RightToLeft = System.Windows.Forms.RightToLeft.Inherit;
            // 
            // SmallSegmentToolForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1138, 670);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MinimizeBox = false;
            this.Name = "SmallSegmentToolForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Small Segment Tool";
            this.Load += new System.EventHandler(this.Form_Load);
            this.Shown += new System.EventHandler(this.Form_Shown);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._MaxLengthUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._SegmentDetailsDGV)).EndInit();
            this._ContextMenuDetails.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._ShortSegmentsDGV)).EndInit();
            this._ContextMenuSegment.ResumeLayout(false);
            this._TableLayoutPanelFilter.ResumeLayout(false);
            this._TableLayoutPanelFilter.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
