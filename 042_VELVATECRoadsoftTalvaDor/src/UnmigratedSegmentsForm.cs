/*
 * Lists road segments from a migration-issues table in a read-only grid, totals their length in a
 * status line, and links each row to a shape on a built-in map layer. Form_Load fills the grid and
 * finds or loads that layer into _MapLayer, which the click handlers need afterwards. A timer
 * tells single clicks from double clicks: CellClick stores the event and starts the timer,
 * CellDoubleClick sets a flag, and Tick zooms, and on a double click also selects the shape.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Utils;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;
using System;
using System.Data;
using System.Windows.Forms;
using DALRINOR.WinForms.Controls;
using System.ComponentModel;
using System.Collections.Generic;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Tatuk;
using View = VELVATEC.Roadsoft.Core.View;

namespace VELVATEC.Roadsoft.TalvaDor
{
    public class UnmigratedSegmentsForm : RSLDCBaseForm
    {
        /// <summary>
        /// One-shot delay that holds back click handling until a possible double click has had time
        /// to arrive.
        /// </summary>
        private Timer _ClickTimer = new Timer();
        private ViewManager _ViewManager;
        private BuiltinMapLayer _MapLayer;
        /// <summary>
        /// Set by the double-click handler, then read and cleared by the Tick handler.
        /// </summary>
        bool _DoubleClick;
        /// <summary>
        /// Most recent cell event, read later by the Tick handler to find the clicked row.
        /// </summary>
        DataGridViewCellEventArgs _dgvCellEventArgs;

        private IContainer components;
        private TableLayoutPanel _TableLayoutPanel;
        private TextBox textBox1;
        private DataGridView _Grid;
        private DataGridViewTextBoxColumn _gcolPRNo;
        private DataGridViewTextBoxColumn _gcolBmp;
        private DataGridViewTextBoxColumn _gcolEmp;
        private DataGridViewTextBoxColumn _gcolFullName;
        private DataGridViewTextBoxColumn _gcolCityTwp;
        private DataGridViewTextBoxColumn _gcolFromDesc;
        private DataGridViewTextBoxColumn _gcolToDesc;
        private DataGridViewTextBoxColumn _gcolSurfaceSubtype;
        private StatusStrip _StatusStrip;
        private ToolStripStatusLabel _StatusLabel;

        public UnmigratedSegmentsForm(ViewManager viewManager)
          : base()
        {
            InitializeComponent();
            // Matching the system double-click time means a second click in that window sets the
            // flag before Tick runs.
            _ClickTimer.Interval = SystemInformation.DoubleClickTime;
            _ClickTimer.Tick += new EventHandler(_ClickTimer_Tick);

            Utilities.SetDataGridViewDefaults(_Grid);
            _Grid.AutoGenerateColumns = false;

            _ViewManager = viewManager;

            // Database and map work waits for Load.
            this.Load += new EventHandler(Form_Load);

            // Replaces the designer's text, so it must run after InitializeComponent.
            textBox1.Text = "All or a part of these Road segments did not migrate from the previous framework version. Some of the data could not be transferred. \r\n\r\nClick to zoom to the segment. \r\nDouble-click to select it on the map.";
        }
               
        private void Form_Load(object sender, EventArgs e)
        {
            try
            {
                // Columns bind by DataPropertyName because AutoGenerateColumns is off. Columns not
                // bound, such as UID, stay in the table for GetSelectedRowShapeUID without being
                // shown.
                DataTable dt = DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo,
                    "SELECT * FROM RSUser.TTK_FW_MIGRIssues_FEA ORDER BY FullName, PRNo, Bmp");

                _Grid.DataSource = dt;

                // Create / Load the builtin layer.
                View v = _ViewManager.CurrentView;
                // Reuses the layer when the view already has it. Otherwise it is loaded through
                // ref v, which the call may replace.
                if (!v.IsLayerLoaded(RoadsoftLayerType.FW_MigrationIssues))
                {
                    _MapLayer = View.LoadBuiltInLayer(ref v, RoadsoftLayerType.FW_MigrationIssues);
                }
                else
                {
                    _MapLayer = v.MapLayers[RoadsoftLayerType.FW_MigrationIssues] as BuiltinMapLayer;
                }
                _MapLayer.Visible = true;
                v.ActiveLayer = _MapLayer;

                int numSeg = 0;
                decimal len = 0;
                foreach (DataRow row in dt.Rows)
                {
                    numSeg++;
                    // Each row adds Emp minus Bmp. For example, Bmp 1.250 and Emp 2.000 add 0.750.
                    // An empty value fails to parse and jumps to the catch.
                    decimal bmp = decimal.Parse(row["Bmp"].ToString());
                    decimal emp = decimal.Parse(row["Emp"].ToString());
                    len += emp - bmp;
                }
                _StatusLabel.Text = string.Format("{0} unmigrated segments, {1} centerline miles",
                    numSeg, len.ToString("0.000"));
            }
            catch (Exception ex)
            {
                // A failed query, layer load or parse is shown to the user, and the status label
                // is left unchanged.
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _ClickTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                // Stopping here makes the timer fire once per click sequence.
                _ClickTimer.Stop();
                _ClickTimer.Enabled = false;
                if (!_DoubleClick)
                {
                    // single click event processing here
                    if (_dgvCellEventArgs.RowIndex < 0) return;
                    int uid = GetSelectedRowShapeUID(_dgvCellEventArgs.RowIndex);
                    // -1 means the row is not bound or has no integer UID.
                    if (uid == -1) return;
                    ZoomToShape(uid);

                }
                else // Double click event here
                {
                    // reset double click flag
                    _DoubleClick = false;

                    // double click event processing here
                    if (_dgvCellEventArgs.RowIndex < 0) return;
                    int uid = GetSelectedRowShapeUID(_dgvCellEventArgs.RowIndex);
                    if (uid == -1) return;
                    ZoomToShape(uid);
                    // A double click does the same zoom and then also selects the shape on the
                    // layer.
                    _MapLayer.SelectShape(uid, true);
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _Grid_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            _dgvCellEventArgs = e;
            _ClickTimer.Enabled = true;
            //start the timer
            _ClickTimer.Start();
        }
        private void _Grid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            //set the flag to indicate a double click
            _DoubleClick = true;
            _dgvCellEventArgs = e;
        }

        private int GetSelectedRowShapeUID(int rowIndex)
        {
            // Rows bound to a DataTable expose a DataRowView. Anything else returns -1.
            DataRowView rv = _Grid.Rows[rowIndex].DataBoundItem as DataRowView;
            if (rv == null) return -1;

            int uid = -1;
            if (int.TryParse(rv["UID"].ToString(), out uid))
            {
                return uid;
            }
            return -1;

        }
        private void ZoomToShape(int uid)
        {
            // Redraws the viewer after zooming and before flashing the shape.
            _MapLayer.ZoomTo(uid, 20);
            _ViewManager.Viewer.Update();
            _MapLayer.FlashShape(uid, 2, 100);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out three stacked rows, in order the help text, the grid and the status strip, and
        /// wires the grid's click handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this._TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this._Grid = new System.Windows.Forms.DataGridView();
            this._gcolPRNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._gcolBmp = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._gcolEmp = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._gcolFullName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._gcolCityTwp = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._gcolFromDesc = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._gcolToDesc = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._gcolSurfaceSubtype = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._StatusStrip = new System.Windows.Forms.StatusStrip();
            this._StatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this._TableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._Grid)).BeginInit();
            this._StatusStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // _TableLayoutPanel
            // 
            this._TableLayoutPanel.ColumnCount = 1;
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._TableLayoutPanel.Controls.Add(this.textBox1, 0, 0);
            this._TableLayoutPanel.Controls.Add(this._Grid, 0, 1);
            this._TableLayoutPanel.Controls.Add(this._StatusStrip, 0, 2);
            this._TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._TableLayoutPanel.Name = "_TableLayoutPanel";
            this._TableLayoutPanel.RowCount = 3;
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.Size = new System.Drawing.Size(890, 450);
            this._TableLayoutPanel.TabIndex = 0;
            // 
            // textBox1
            // 
            this.textBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox1.Location = new System.Drawing.Point(3, 3);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new System.Drawing.Size(884, 62);
            this.textBox1.TabIndex = 0;
            this.textBox1.TabStop = false;
            this.textBox1.Text = "Road segments that did not migrate from the previous framework version. The data " +
    "could not be transferred. \r\nClick to zoom to the segment. Double-click to select" +
    " it on the map.";
            // 
            // _Grid
            // 
            this._Grid.AllowUserToAddRows = false;
            this._Grid.AllowUserToDeleteRows = false;
            this._Grid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._Grid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this._gcolPRNo,
            this._gcolBmp,
            this._gcolEmp,
            this._gcolFullName,
            this._gcolCityTwp,
            this._gcolFromDesc,
            this._gcolToDesc,
            this._gcolSurfaceSubtype});
            this._Grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._Grid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this._Grid.Location = new System.Drawing.Point(3, 71);
            this._Grid.Name = "_Grid";
            this._Grid.ReadOnly = true;
            this._Grid.RowHeadersVisible = false;
            this._Grid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._Grid.Size = new System.Drawing.Size(884, 354);
            this._Grid.TabIndex = 1;
            this._Grid.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this._Grid_CellClick);
            this._Grid.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this._Grid_CellDoubleClick);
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
            this._StatusLabel});
            this._StatusStrip.Location = new System.Drawing.Point(0, 428);
            this._StatusStrip.Name = "_StatusStrip";
            this._StatusStrip.Size = new System.Drawing.Size(890, 22);
            this._StatusStrip.TabIndex = 2;
            this._StatusStrip.Text = "statusStrip1";
            // 
            // _StatusLabel
            // 
            this._StatusLabel.Name = "_StatusLabel";
            this._StatusLabel.Size = new System.Drawing.Size(0, 17);
            // 
            // UnmigratedSegmentsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(890, 450);
            this.Controls.Add(this._TableLayoutPanel);
            this.Icon = global::VELVATEC.Roadsoft.TalvaDor.Properties.Resources.road_8477;
            this.MinimizeBox = false;
            this.Name = "UnmigratedSegmentsForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Unmigrated Road Segments";
            this._TableLayoutPanel.ResumeLayout(false);
            this._TableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._Grid)).EndInit();
            this._StatusStrip.ResumeLayout(false);
            this._StatusStrip.PerformLayout();
            this.ResumeLayout(false);

        }

    }
}
