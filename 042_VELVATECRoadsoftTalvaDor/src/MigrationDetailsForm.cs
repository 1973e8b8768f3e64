/*
 * Shows a read-only dialog with two tabs: road segments that were not migrated, and PRs that
 * changed between versions. Each tab has a grid filled from a database query, and clicking a row
 * zooms the map to the matching shapes. On Load, both loaders fill their grids and take map layers
 * from the ViewManager's current view. The status label for the selected tab is then calculated,
 * and it is recalculated on every tab switch. Unmigrated-grid clicks are held back by a timer, so
 * a single click zooms and flashes, while a double click also selects the shape.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DALRINOR.Common.DB.PCL;
using VELVATEC.Common.DB;
using DALRINOR.Common.DB.PCL.DALUtils;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.WinForms.Controls;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;
using View = VELVATEC.Roadsoft.Core.View;

namespace VELVATEC.Roadsoft.TalvaDor
{
    public class MigrationDetailsForm : RSLDCBaseForm
    {
        #region Private Fields

        /// <summary>
        /// Supplies the current view, used to find or load layers, and the viewer, which is updated
        /// between each zoom and flash.
        /// </summary>
        private ViewManager _ViewManager;

        /// <summary>
        /// Set only by LoadUnmigratedSegmentsData. It stays null when that method returns early,
        /// which also leaves the grid empty, so no click can reach it.
        /// </summary>
        private BuiltinMapLayer _MigrIssuesMapLayer;
        /// <summary>
        /// Set only by LoadPRChangesData, after the PR grid is bound. It stays null when the PR
        /// table is missing or empty.
        /// </summary>
        private BuiltinMapLayer _RoadMapLayer;

        #endregion

        #region Construction and Initialization

        public MigrationDetailsForm(ViewManager viewManager)
        {
            // Must run first, because the grids and tab control that the handlers below attach to
            // are created here. The click timer already exists because field initializers run
            // before the constructor body.
            InitializeComponent();

            // With the interval equal to the system double-click time, the tick comes only after a
            // second click has had time to arrive.
            _UnmigratedGridClickTimer.Interval = SystemInformation.DoubleClickTime;
            _UnmigratedGridClickTimer.Tick += _UnmigratedGridClickTimer_Tick;

            _GridUnmigrated.SetDataGridViewDefaults();
            _GridUnmigrated.AutoGenerateColumns = false;
            _GridUnmigrated.CellClick += _GridUnmigrated_CellClick;
            _GridUnmigrated.CellDoubleClick += _GridUnmigrated_CellDoubleClick;

            _GridPRChanges.SetDataGridViewDefaults();
            _GridPRChanges.AutoGenerateColumns = false;
            // Grays any row whose Removed value converts to true. Rows not bound to a DataRowView
            // keep their default style.
            _GridPRChanges.RowPrePaint += (s, e) =>
            {
                DataGridViewRow row = _GridPRChanges.Rows[e.RowIndex];
                DataRowView dataRowView = row.DataBoundItem as DataRowView;
                if (dataRowView == null) return;

                if (dataRowView["Removed"].ToValueOrDefault<bool>())
                    row.DefaultCellStyle.BackColor = Color.Gray;
            };
            _GridPRChanges.CellClick += _GridPRChanges_CellClick;

            _ViewManager = viewManager;
            Load += Form_Load;

            // Recalculates the label of the newly shown tab. Exceptions are displayed instead of
            // escaping the event handler.
            _TabControl.SelectedIndexChanged += (s, e) =>
            {
                try
                {
                    UpdateStatusLabelFromCurrentTab();
                }
                catch (Exception exc)
                {
                    exc.DisplayException(this);
                }
            };
        }

        /// <summary>Load data (read only) to show to user.</summary>
        private void Form_Load(object sender, EventArgs e)
        {
            try
            {
                LoadUnmigratedSegmentsData();
                LoadPRChangesData();

                UpdateStatusLabelFromCurrentTab();
            }
            catch (Exception exc)
            {
                exc.DisplayException(this);
            }
        }

        #endregion

        #region PR Changes Tab

        private void _GridPRChanges_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // Clicks on the column header give RowIndex -1 and are ignored.
                if (e.RowIndex < 0) return;
                DataGridViewRow row = _GridPRChanges.Rows[e.RowIndex];
                DataRowView dataRowView = row.DataBoundItem as DataRowView;
                if (dataRowView == null) return;
                int prNo = -1;
                // PRNo is parsed from its string form. A value that does not parse, such as an
                // empty cell, gives no zoom.
                if (!int.TryParse(dataRowView["PRNo"].ToString(), out prNo)) return;
                ZoomToPR(prNo);
            }
            catch(Exception exc)
            {
                exc.DisplayException(this);
            }
        }

        #endregion

        #region Unmigrated Segments Tab

        /// <summary>This is used to prevent double click event from triggering the event too soon.</summary>
        private Timer _UnmigratedGridClickTimer = new Timer();

        /// <summary>
        /// Does not act right away. It records the cell and starts the timer, and the tick decides
        /// between single and double click.
        /// </summary>
        private void _GridUnmigrated_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            _UnmigratedGridCellEventArgs = e;
            _UnmigratedGridClickTimer.Enabled = true;
            _UnmigratedGridClickTimer.Start();
        }

        /// <summary>
        /// Only sets the flag and replaces the stored cell. The pending tick does the work and
        /// clears the flag.
        /// </summary>
        private void _GridUnmigrated_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            _DoubleClick = true;
            _UnmigratedGridCellEventArgs = e;
        }

        /// <summary>
        /// Shared between the click handlers and the tick. It is reset only in the double-click
        /// branch of the tick.
        /// </summary>
        private bool _DoubleClick;
        /// <summary>
        /// The most recent cell clicked or double-clicked, read when the timer ticks.
        /// </summary>
        private DataGridViewCellEventArgs _UnmigratedGridCellEventArgs;

        private void _UnmigratedGridClickTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                // False means no double click came within the interval, so the tick only zooms and
                // flashes the shape.
                if (_DoubleClick == false)
                {
                    // Single click
                    if (_UnmigratedGridCellEventArgs.RowIndex < 0) return;
                    int shapeUID = GetSelectedRowShapeUID(_UnmigratedGridCellEventArgs.RowIndex);
                    if (shapeUID == -1) return; // Don't do anything if we don't find the shape UID

                    ZoomToMigrIssuesShape(shapeUID);
                }
                else
                {
                    // Double click
                    _DoubleClick = false;

                    if (_UnmigratedGridCellEventArgs.RowIndex < 0) return;
                    int shapeUID = GetSelectedRowShapeUID(_UnmigratedGridCellEventArgs.RowIndex);
                    if (shapeUID == -1) return; // Don't do anything if we don't find the shape UID

                    ZoomToMigrIssuesShape(shapeUID);
                    // Selection follows the zoom, so a double click leaves the shape both in view
                    // and selected.
                    _MigrIssuesMapLayer.SelectShape(shapeUID, true);
                }
            }
            catch (Exception exc)
            {
                exc.DisplayException(this);
            }
            finally
            {
                // Stopping here means each click sequence gives one tick, even when a branch
                // returns early or throws.
                _UnmigratedGridClickTimer.Stop();
                _UnmigratedGridClickTimer.Enabled = false;
            }
        }

        /// <summary>
        /// Returns the UID of the row, or -1 when the row is not bound to a DataRowView or its UID
        /// does not parse as an int. Callers treat -1 as nothing to zoom to.
        /// </summary>
        private int GetSelectedRowShapeUID(int rowIndex)
        {
            DataGridViewRow selectedRow = _GridUnmigrated.Rows[rowIndex];
            DataRowView dataRowView = selectedRow.DataBoundItem as DataRowView;
            if (dataRowView == null) return -1;
            int shapeUID = -1;
            if (int.TryParse(dataRowView["UID"].ToString(), out shapeUID)) return shapeUID;
            else return -1;
        }

        #endregion

        #region Grid Data Loading and Status Labelling

        private void LoadPRChangesData()
        {
            // Set before the early returns, so a missing or empty table still shows a zero count
            // and leaves DataSource null.
            _StatusLabelPRChanges.Text = "0 PRs changed";

            string tableName = "dbo.FW_PRChanges";
            if (!CommonDBUtils.TableExists(CoreUtils.GlobalUserInfo.ConnectionInfo, tableName))
                return;
            else
            {
                bool hasRows = CommonDBUtils.TableHasRows(tableName, CoreUtils.GlobalUserInfo.ConnectionInfo);
                if (!hasRows) return;
            }

            // Only rows with Removed=0 are returned. The RowPrePaint handler reads Removed from
            // these same rows.
            string sql = "SELECT * FROM dbo.FW_PRChanges WHERE Removed=0 ORDER BY Removed, PRName, PRNo, FWVer";
            DataTable data = DAL.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, sql);
            _GridPRChanges.DataSource = data;

            // Make sure road layer is loaded
            View view = _ViewManager.CurrentView;
            // Reuses the road layer if it is already loaded, otherwise loads it into the current
            // view. ZoomToPR depends on this layer.
            if (!view.IsLayerLoaded(RoadsoftLayerType.Road))
                _RoadMapLayer = View.LoadBuiltInLayer(ref view, RoadsoftLayerType.Road);
            else
                _RoadMapLayer = view.MapLayers[RoadsoftLayerType.Road] as BuiltinMapLayer;
        }

        /// <summary>Loads the grid with the unmigrated segments data.</summary>
        private void LoadUnmigratedSegmentsData()
        {
            // Set first, so every early return below still leaves a zero count.
            _StatusLabelUnmigrated.Text = "0 unmigrated segments";

            string tableName = "dbo.MIGR_SegmentsNotMigrated";
            if (!CommonDBUtils.TableExists(CoreUtils.GlobalUserInfo.ConnectionInfo, tableName))
                return;
            else
            {
                bool hasRows = CommonDBUtils.TableHasRows(tableName, CoreUtils.GlobalUserInfo.ConnectionInfo);
                if (!hasRows) return;
            }

            // The UID, Bmp and Emp columns of this result are read later by the click handling and
            // by the mileage total.
            string sql = "SELECT * FROM RSUser.TTK_FW_MIGRIssues_FEA ORDER BY FullName, PRNo, Bmp";
            DataTable data = DAL.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, sql);
            _GridUnmigrated.DataSource = data;

            // Make sure migration issues layer is loaded, visible and active
            View view = _ViewManager.CurrentView;
            if (!view.IsLayerLoaded(RoadsoftLayerType.FW_MigrationIssues))
                _MigrIssuesMapLayer = View.LoadBuiltInLayer(ref view, RoadsoftLayerType.FW_MigrationIssues);
            else
                _MigrIssuesMapLayer = view.MapLayers[RoadsoftLayerType.FW_MigrationIssues] as BuiltinMapLayer;
            // The layer is made visible and set as the view's active layer, so the zoom, flash and
            // select calls act on a layer the user can see.
            _MigrIssuesMapLayer.Visible = true;
            view.ActiveLayer = _MigrIssuesMapLayer;
        }

        /// <summary>Updates the Status label based on what tab is open and what data is displayed.</summary>
        private void UpdateStatusLabelFromCurrentTab()
        {
            // Only the label on the selected tab is recalculated. The other tab keeps its earlier
            // text until it is selected.
            if(_TabControl.SelectedTab == _TabPageUnmigrated)
            {
                if (_GridUnmigrated.DataSource == null)
                {
                    _StatusLabelUnmigrated.Text = "0 unmigrated segments";
                }
                else
                {
                    // Calculate total miles
                    int numSegments = 0;
                    decimal totalMilesf = 0;
                    // The cast holds because the loaders only assign a DataTable. A null
                    // DataSource is handled above.
                    foreach (DataRow row in ((DataTable)_GridUnmigrated.DataSource).Rows)
                    {
                        numSegments++;
                        // An empty or non-numeric Bmp or Emp makes decimal.Parse throw, and the
                        // caller shows the exception instead of the label.
                        decimal bmp = decimal.Parse(row["Bmp"].ToString());
                        decimal emp = decimal.Parse(row["Emp"].ToString());
                        // Each row adds Emp minus Bmp. For example, rows (0.000, 1.250) and (2.5,
                        // 3.0) give 2 segments and 1.750 miles.
                        totalMilesf += (emp - bmp);
                    }

                    _StatusLabelUnmigrated.Text = string.Format("{0} unmigrated segments, {1} centerline miles", numSegments, totalMilesf.ToString("0.000"));
                }
            }
            else if(_TabControl.SelectedTab == _TabPagePRChanges)
            {
                if (_GridPRChanges.DataSource == null)
                {
                    _StatusLabelPRChanges.Text = "0 PRs changed";
                }
                else
                {
                    // Count total number of PRs
                    int numPRs = ((DataTable)_GridPRChanges.DataSource).Rows.Count;
                    // Counts the rows returned by the query, which are all Removed=0 rows.
                    _StatusLabelPRChanges.Text = string.Format("{0} changed PRs", numPRs);
                }
            }
        }

        #endregion

        #region View Operations

        /// <summary>
        /// Zooms the migration-issues layer to the shape and updates the viewer before flashing
        /// that shape.
        /// </summary>
        private void ZoomToMigrIssuesShape(int uid)
        {
            _MigrIssuesMapLayer.ZoomTo(uid); 
            _ViewManager.Viewer.Update();
            _MigrIssuesMapLayer.FlashShape(uid, 2, 100);
        }

        private void ZoomToPR(int prNo)
        {
            // Find shapes that match the PR number
            string sql = @"SELECT shp.UID
FROM RSUser.TTK_RptSeg_FEA shp INNER JOIN dbo.ROAD_Segment seg on shp.ID=seg.ID
WHERE seg.PRNo=@PRNo";
            // PRNo is passed as a named parameter instead of being concatenated into the SQL text.
            DataTable data = DAL.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, sql, "@PRNo", prNo);

            // Check if data is empty
            if (data.Rows.Count == 0) return;

            // Get the UIDs
            List<int> uids = new List<int>();
            // Collects the UID of every road shape joined to a segment with this PRNo, so a PR
            // spread over several shapes is zoomed and flashed as one set.
            foreach (DataRow row in data.Rows)
                uids.Add(row["UID"].ToValueOrDefault<int>());

            // Zoom to the roads
            _RoadMapLayer.ZoomTo(uids);
            _ViewManager.Viewer.Update();
            _RoadMapLayer.FlashShapes(uids);
        }

        #endregion

        #region Resources Clean Up

        /// <summary>To dispose of resources held by the component.</summary>
        protected override void Dispose(bool disposing)
        {
            // components is never assigned in InitializeComponent, so the null check keeps this
            // from throwing.
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Stays null in the shown code. Dispose checks for that.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TabControl _TabControl;
        private System.Windows.Forms.TabPage _TabPageUnmigrated;
        private System.Windows.Forms.TableLayoutPanel _TableLayoutPanelUnmigrated;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.DataGridView _GridUnmigrated;
        private System.Windows.Forms.DataGridViewTextBoxColumn _gcolPRNo;
        private System.Windows.Forms.DataGridViewTextBoxColumn _gcolBmp;
        private System.Windows.Forms.DataGridViewTextBoxColumn _gcolEmp;
        private System.Windows.Forms.DataGridViewTextBoxColumn _gcolFullName;
        private System.Windows.Forms.DataGridViewTextBoxColumn _gcolCityTwp;
        private System.Windows.Forms.DataGridViewTextBoxColumn _gcolFromDesc;
        private System.Windows.Forms.DataGridViewTextBoxColumn _gcolToDesc;
        private System.Windows.Forms.DataGridViewTextBoxColumn _gcolSurfaceSubtype;
        private System.Windows.Forms.StatusStrip _StatusStrip;
        private System.Windows.Forms.ToolStripStatusLabel _StatusLabelUnmigrated;
        private System.Windows.Forms.TabPage _TabPagePRChanges;
        private System.Windows.Forms.TableLayoutPanel _TableLayoutPanelPRChanges;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.DataGridView _GridPRChanges;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel _StatusLabelPRChanges;
        private System.Windows.Forms.DataGridViewTextBoxColumn _gcolPRChanges_PRNo;
        private System.Windows.Forms.DataGridViewTextBoxColumn _gcolPRChanges_PRName;
        private System.Windows.Forms.DataGridViewTextBoxColumn _gcolPRChanges_FWVer;
        private System.Windows.Forms.DataGridViewCheckBoxColumn _gcolPRChanges_Removed;

        /// <summary>This is a required method for the designer. DO NOT modify this with the code editor.</summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MigrationDetailsForm));
            this._TabControl = new System.Windows.Forms.TabControl();
            this._TabPageUnmigrated = new System.Windows.Forms.TabPage();
            this._TableLayoutPanelUnmigrated = new System.Windows.Forms.TableLayoutPanel();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this._GridUnmigrated = new System.Windows.Forms.DataGridView();
            this._gcolPRNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._gcolBmp = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._gcolEmp = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._gcolFullName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._gcolCityTwp = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._gcolFromDesc = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._gcolToDesc = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._gcolSurfaceSubtype = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._StatusStrip = new System.Windows.Forms.StatusStrip();
            this._StatusLabelUnmigrated = new System.Windows.Forms.ToolStripStatusLabel();
            this._TabPagePRChanges = new System.Windows.Forms.TabPage();
            this._TableLayoutPanelPRChanges = new System.Windows.Forms.TableLayoutPanel();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this._GridPRChanges = new System.Windows.Forms.DataGridView();
            this._gcolPRChanges_PRNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._gcolPRChanges_PRName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._gcolPRChanges_FWVer = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._gcolPRChanges_Removed = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this._StatusLabelPRChanges = new System.Windows.Forms.ToolStripStatusLabel();
            this._TabControl.SuspendLayout();
            this._TabPageUnmigrated.SuspendLayout();
            this._TableLayoutPanelUnmigrated.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._GridUnmigrated)).BeginInit();
            this._StatusStrip.SuspendLayout();
            this._TabPagePRChanges.SuspendLayout();
            this._TableLayoutPanelPRChanges.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._GridPRChanges)).BeginInit();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _TabControl
            // 
            this._TabControl.Controls.Add(this._TabPageUnmigrated);
            this._TabControl.Controls.Add(this._TabPagePRChanges);
            this._TabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TabControl.Location = new System.Drawing.Point(0, 0);
            this._TabControl.Name = "_TabControl";
            this._TabControl.SelectedIndex = 0;
            this._TabControl.Size = new System.Drawing.Size(1038, 588);
            this._TabControl.TabIndex = 1;
            // 
            // _TabPageUnmigrated
            // 
            this._TabPageUnmigrated.Controls.Add(this._TableLayoutPanelUnmigrated);
            this._TabPageUnmigrated.Location = new System.Drawing.Point(4, 26);
            this._TabPageUnmigrated.Name = "_TabPageUnmigrated";
            this._TabPageUnmigrated.Padding = new System.Windows.Forms.Padding(3);
            this._TabPageUnmigrated.Size = new System.Drawing.Size(1030, 558);
            this._TabPageUnmigrated.TabIndex = 0;
            this._TabPageUnmigrated.Text = "Unmigrated Segments";
            this._TabPageUnmigrated.UseVisualStyleBackColor = true;
            // 
            // _TableLayoutPanelUnmigrated
            // 
            this._TableLayoutPanelUnmigrated.ColumnCount = 1;
            this._TableLayoutPanelUnmigrated.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._TableLayoutPanelUnmigrated.Controls.Add(this.textBox1, 0, 0);
            this._TableLayoutPanelUnmigrated.Controls.Add(this._GridUnmigrated, 0, 1);
            this._TableLayoutPanelUnmigrated.Controls.Add(this._StatusStrip, 0, 2);
            this._TableLayoutPanelUnmigrated.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanelUnmigrated.Location = new System.Drawing.Point(3, 3);
            this._TableLayoutPanelUnmigrated.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._TableLayoutPanelUnmigrated.Name = "_TableLayoutPanelUnmigrated";
            this._TableLayoutPanelUnmigrated.RowCount = 3;
            this._TableLayoutPanelUnmigrated.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanelUnmigrated.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._TableLayoutPanelUnmigrated.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanelUnmigrated.Size = new System.Drawing.Size(1024, 552);
            this._TableLayoutPanelUnmigrated.TabIndex = 1;
            // 
            // textBox1
            // 
            this.textBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox1.Location = new System.Drawing.Point(3, 4);
            this.textBox1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new System.Drawing.Size(1018, 80);
            this.textBox1.TabIndex = 0;
            this.textBox1.TabStop = false;
            this.textBox1.Text = resources.GetString("textBox1.Text");
            // 
            // _GridUnmigrated
            // 
            this._GridUnmigrated.AllowUserToAddRows = false;
            this._GridUnmigrated.AllowUserToDeleteRows = false;
            this._GridUnmigrated.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._GridUnmigrated.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this._gcolPRNo,
            this._gcolBmp,
            this._gcolEmp,
            this._gcolFullName,
            this._gcolCityTwp,
            this._gcolFromDesc,
            this._gcolToDesc,
            this._gcolSurfaceSubtype});
            this._GridUnmigrated.Dock = System.Windows.Forms.DockStyle.Fill;
            this._GridUnmigrated.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this._GridUnmigrated.Location = new System.Drawing.Point(3, 92);
            this._GridUnmigrated.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._GridUnmigrated.Name = "_GridUnmigrated";
            this._GridUnmigrated.ReadOnly = true;
            this._GridUnmigrated.RowHeadersVisible = false;
            this._GridUnmigrated.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._GridUnmigrated.Size = new System.Drawing.Size(1018, 434);
            this._GridUnmigrated.TabIndex = 1;
            // 
            // _gcolPRNo
            // 
            this._gcolPRNo.DataPropertyName = "PRNo";
            this._gcolPRNo.HeaderText = "PRNo";
            this._gcolPRNo.Name = "_gcolPRNo";
            this._gcolPRNo.ReadOnly = true;
            // 
            // _gcolBmp
            // 
            this._gcolBmp.DataPropertyName = "Bmp";
            this._gcolBmp.HeaderText = "Bmp";
            this._gcolBmp.Name = "_gcolBmp";
            this._gcolBmp.ReadOnly = true;
            // 
            // _gcolEmp
            // 
            this._gcolEmp.DataPropertyName = "Emp";
            this._gcolEmp.HeaderText = "Emp";
            this._gcolEmp.Name = "_gcolEmp";
            this._gcolEmp.ReadOnly = true;
            // 
            // _gcolFullName
            // 
            this._gcolFullName.DataPropertyName = "FullName";
            this._gcolFullName.HeaderText = "Road Name";
            this._gcolFullName.Name = "_gcolFullName";
            this._gcolFullName.ReadOnly = true;
            // 
            // _gcolCityTwp
            // 
            this._gcolCityTwp.DataPropertyName = "CityTwp";
            this._gcolCityTwp.HeaderText = "City/Twp";
            this._gcolCityTwp.Name = "_gcolCityTwp";
            this._gcolCityTwp.ReadOnly = true;
            // 
            // _gcolFromDesc
            // 
            this._gcolFromDesc.DataPropertyName = "FromDesc";
            this._gcolFromDesc.HeaderText = "From";
            this._gcolFromDesc.Name = "_gcolFromDesc";
            this._gcolFromDesc.ReadOnly = true;
            // 
            // _gcolToDesc
            // 
            this._gcolToDesc.DataPropertyName = "ToDesc";
            this._gcolToDesc.HeaderText = "To";
            this._gcolToDesc.Name = "_gcolToDesc";
            this._gcolToDesc.ReadOnly = true;
            // 
            // _gcolSurfaceSubtype
            // 
            this._gcolSurfaceSubtype.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this._gcolSurfaceSubtype.DataPropertyName = "SurfaceSubtype";
            this._gcolSurfaceSubtype.HeaderText = "Surface Type";
            this._gcolSurfaceSubtype.Name = "_gcolSurfaceSubtype";
            this._gcolSurfaceSubtype.ReadOnly = true;
            // 
            // _StatusStrip
            // 
            this._StatusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._StatusLabelUnmigrated});
            this._StatusStrip.Location = new System.Drawing.Point(0, 530);
            this._StatusStrip.Name = "_StatusStrip";
            this._StatusStrip.Padding = new System.Windows.Forms.Padding(1, 0, 16, 0);
            this._StatusStrip.Size = new System.Drawing.Size(1024, 22);
            this._StatusStrip.TabIndex = 2;
            this._StatusStrip.Text = "statusStrip1";
            // 
            // _StatusLabelUnmigrated
            // 
            this._StatusLabelUnmigrated.Name = "_StatusLabelUnmigrated";
            this._StatusLabelUnmigrated.Size = new System.Drawing.Size(0, 17);
            // 
            // _TabPagePRChanges
            // 
            this._TabPagePRChanges.Controls.Add(this._TableLayoutPanelPRChanges);
            this._TabPagePRChanges.Location = new System.Drawing.Point(4, 26);
            this._TabPagePRChanges.Name = "_TabPagePRChanges";
            this._TabPagePRChanges.Padding = new System.Windows.Forms.Padding(3);
            this._TabPagePRChanges.Size = new System.Drawing.Size(1030, 558);
            this._TabPagePRChanges.TabIndex = 1;
            this._TabPagePRChanges.Text = "PR Changes";
            this._TabPagePRChanges.UseVisualStyleBackColor = true;
            // 
            // _TableLayoutPanelPRChanges
            // 
            this._TableLayoutPanelPRChanges.ColumnCount = 1;
            this._TableLayoutPanelPRChanges.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._TableLayoutPanelPRChanges.Controls.Add(this.textBox2, 0, 0);
            this._TableLayoutPanelPRChanges.Controls.Add(this._GridPRChanges, 0, 1);
            this._TableLayoutPanelPRChanges.Controls.Add(this.statusStrip1, 0, 2);
            this._TableLayoutPanelPRChanges.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanelPRChanges.Location = new System.Drawing.Point(3, 3);
            this._TableLayoutPanelPRChanges.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._TableLayoutPanelPRChanges.Name = "_TableLayoutPanelPRChanges";
            this._TableLayoutPanelPRChanges.RowCount = 3;
            this._TableLayoutPanelPRChanges.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanelPRChanges.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._TableLayoutPanelPRChanges.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanelPRChanges.Size = new System.Drawing.Size(1024, 552);
            this._TableLayoutPanelPRChanges.TabIndex = 2;
            // 
            // textBox2
            // 
            this.textBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox2.Location = new System.Drawing.Point(3, 4);
            this.textBox2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.textBox2.Multiline = true;
            this.textBox2.Name = "textBox2";
            this.textBox2.ReadOnly = true;
            this.textBox2.Size = new System.Drawing.Size(1018, 80);
            this.textBox2.TabIndex = 0;
            this.textBox2.TabStop = false;
            this.textBox2.Text = "PRs that changed from one centerline version to the next.\r\n\r\nClick to zoom to the" +
    " PR on the map.";
            // 
            // _GridPRChanges
            // 
            this._GridPRChanges.AllowUserToAddRows = false;
            this._GridPRChanges.AllowUserToDeleteRows = false;
            this._GridPRChanges.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._GridPRChanges.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this._gcolPRChanges_PRNo,
            this._gcolPRChanges_PRName,
            this._gcolPRChanges_FWVer,
            this._gcolPRChanges_Removed});
            this._GridPRChanges.Dock = System.Windows.Forms.DockStyle.Fill;
            this._GridPRChanges.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this._GridPRChanges.Location = new System.Drawing.Point(3, 92);
            this._GridPRChanges.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._GridPRChanges.Name = "_GridPRChanges";
            this._GridPRChanges.ReadOnly = true;
            this._GridPRChanges.RowHeadersVisible = false;
            this._GridPRChanges.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._GridPRChanges.Size = new System.Drawing.Size(1018, 434);
            this._GridPRChanges.TabIndex = 1;
            // 
            // _gcolPRChanges_PRNo
            // 
            this._gcolPRChanges_PRNo.DataPropertyName = "PRNo";
            this._gcolPRChanges_PRNo.HeaderText = "PRNo";
            this._gcolPRChanges_PRNo.Name = "_gcolPRChanges_PRNo";
            this._gcolPRChanges_PRNo.ReadOnly = true;
            // 
            // _gcolPRChanges_PRName
            // 
            this._gcolPRChanges_PRName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this._gcolPRChanges_PRName.DataPropertyName = "PRName";
            this._gcolPRChanges_PRName.HeaderText = "PR Name";
            this._gcolPRChanges_PRName.Name = "_gcolPRChanges_PRName";
            this._gcolPRChanges_PRName.ReadOnly = true;
            // 
            // _gcolPRChanges_FWVer
            // 
            this._gcolPRChanges_FWVer.DataPropertyName = "FWVer";
            this._gcolPRChanges_FWVer.HeaderText = "FW Ver";
            this._gcolPRChanges_FWVer.Name = "_gcolPRChanges_FWVer";
            this._gcolPRChanges_FWVer.ReadOnly = true;
            // 
            // _gcolPRChanges_Removed
            // 
            this._gcolPRChanges_Removed.DataPropertyName = "Removed";
            this._gcolPRChanges_Removed.HeaderText = "Removed";
            this._gcolPRChanges_Removed.Name = "_gcolPRChanges_Removed";
            this._gcolPRChanges_Removed.ReadOnly = true;
            this._gcolPRChanges_Removed.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this._gcolPRChanges_Removed.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this._gcolPRChanges_Removed.Visible = false;
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._StatusLabelPRChanges});
            this.statusStrip1.Location = new System.Drawing.Point(0, 530);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Padding = new System.Windows.Forms.Padding(1, 0, 16, 0);
            this.statusStrip1.Size = new System.Drawing.Size(1024, 22);
            this.statusStrip1.TabIndex = 2;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // _StatusLabelPRChanges
            // 
            this._StatusLabelPRChanges.Name = "_StatusLabelPRChanges";
            this._StatusLabelPRChanges.Size = new System.Drawing.Size(0, 17);
            // 
            // MigrationDetailsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1038, 588);
            this.Controls.Add(this._TabControl);
            this.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.Icon = global::VELVATEC.Roadsoft.TalvaDor.Properties.Resources.road_8477;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MinimizeBox = false;
            this.Name = "MigrationDetailsForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Migration Details";
            this._TabControl.ResumeLayout(false);
            this._TabPageUnmigrated.ResumeLayout(false);
            this._TableLayoutPanelUnmigrated.ResumeLayout(false);
            this._TableLayoutPanelUnmigrated.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._GridUnmigrated)).EndInit();
            this._StatusStrip.ResumeLayout(false);
            this._StatusStrip.PerformLayout();
            this._TabPagePRChanges.ResumeLayout(false);
            this._TableLayoutPanelPRChanges.ResumeLayout(false);
            this._TableLayoutPanelPRChanges.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._GridPRChanges)).EndInit();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
