/*
 * Shows the legs of the selected intersection in a read-only grid inside a dockable form. The form
 * listens for the data manager's CurrentFeatureIDChanged and rebuilds the leg table from scratch
 * on every selection change, which also empties the grid when nothing is selected. Clicking a row
 * raises FlashSegmentOnMinimapRequested with that leg's FWSegID, which is kept as a hidden grid
 * column so it stays readable from the bound row.
 */
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.WinForms.Controls;
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using VELVATEC.Common.DB.DALUtils;
using VELVATEC.Roadsoft.Intersection.OM;
using static VELVATEC.Roadsoft.Intersection.OM.DAL;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Intersection.Properties;
using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.Intersection
{
    public class IntersectionLegsForm : RSLDCBaseDockableForm
    {
        private DataTable _IntersectionLegTable;
        /// <summary>
        /// Creates the table on first read. Once PopulateIntersectionLegList has run, this returns
        /// the table it just built.
        /// </summary>
        public DataTable IntersectionLegTable
        {
            get
            {
                if (_IntersectionLegTable == null)
                {
                    InitializeIntersectionLegTable();
                }
                return _IntersectionLegTable;
            }
        }

        private IntersectionDataManager _DataManager;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.DataGridView _IntersectionDataGridView;

        protected ViewManager _ViewManager;

        /// <summary>
        /// InitializeComponent must come first, because it creates the grid. The leg list is bound
        /// before InitializeDataGridView, because the grid's columns are generated from the bound
        /// table and the look-ups of "CSEmp" and "FWSegID" by name need them to exist.
        /// </summary>
        public IntersectionLegsForm(IntersectionDataManager dataManager, ViewManager viewManager)
        {
            InitializeComponent();

            _DataManager = dataManager;
            _ViewManager = viewManager;

            _DataManager.CurrentFeatureIDChanged += _DataManager_CurrentFeatureIDChanged;

            DALRINOR.WinForms.Controls.Utilities.SetDataGridViewDefaults(_IntersectionDataGridView);

            PopulateIntersectionLegList();
            InitializeDataGridView();
        }

        internal event FlashSegmentOnMinimapRequestedEventHandler FlashSegmentOnMinimapRequested;

        /// <summary>
        /// A failure inside any handler is caught and displayed against this form, so it does not
        /// spread into the grid's click handling.
        /// </summary>
        private void OnFlashSegmentOnMinimapRequested(int id)
        {
            try
            {
                var handler = FlashSegmentOnMinimapRequested;
                if (handler != null)
                {
                    handler(this, new FlashSegmentOnMinimapRequestedEventArgs(id));
                }
            }
            catch (Exception EX)
            {
                CommonUtils.DisplayException(EX, this);
            }
        }


        private void _DataManager_CurrentFeatureIDChanged(object sender, EventArgs e)
        {
            PopulateIntersectionLegList();
        }

        /// <summary>
        /// Reads the current row's FWSegID from the bound DataRowView. Only positive values raise
        /// the flash request, so a value of 0 or a value that cannot be converted does nothing.
        /// </summary>
        private void _IntersectionDataGridView_Click(object sender, EventArgs e)
        {
            try
            {
                DataGridViewRow row = _IntersectionDataGridView.CurrentRow;
                if (row == null)
                {
                    return;
                }

                DataRowView dataRow = row.DataBoundItem as DataRowView;
                if (dataRow == null)
                {
                    return;
                }

                int fwSegID = dataRow["FWSegID"].ToValueOrDefault<int>();
                if (fwSegID > 0)
                {
                    OnFlashSegmentOnMinimapRequested(fwSegID);
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void InitializeDataGridView()
        {
            _IntersectionDataGridView.Columns["CSEmp"].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

            // The column is hidden but stays in the bound table, which the click handler needs in
            // order to read the segment ID.
            _IntersectionDataGridView.Columns["FWSegID"].Visible = false;
            _IntersectionDataGridView.Columns["FWSegID"].DefaultCellStyle.ForeColor = Color.Red;
        }

        private void InitializeIntersectionLegTable()
        {
            DataTable table = new DataTable();
            table.Columns.Add("Dir", typeof(string));
            table.Columns.Add("PRNo", typeof(int));
            table.Columns.Add("Bmp", typeof(decimal));
            table.Columns.Add("Emp", typeof(decimal));
            table.Columns.Add("Name", typeof(string));
            table.Columns.Add("CtrlSec", typeof(int));
            table.Columns.Add("CSBmp", typeof(decimal));
            table.Columns.Add("CSEmp", typeof(decimal));
            table.Columns.Add("FWSegID", typeof(int));

            _IntersectionLegTable = table;
        }

        /// <summary>
        /// A new table is made on each call, so old rows are dropped and the grid is rebound. When
        /// the legs are listed, they are sorted by PRNo and then BMP. For example, (12, 3.1), (12,
        /// 0.5) and (7, 9.0) are listed as 7/9.0, 12/0.5, 12/3.1.
        /// </summary>
        private void PopulateIntersectionLegList()
        {
            try
            {
                InitializeIntersectionLegTable();

                if (_DataManager.CurrentIntersectionData != null)
                {
                    // The direction look-up for the intersection's point is called when any leg's
                    // CardinalDirection is Unknown, before the Dir column reads those values.
                    if (_DataManager.CurrentIntersectionData.Legs.Any(il => il.CardinalDirection == IntLegDirection.Unknown))
                    {
                        OMDAL.Intersection.GetIntLegDirectionsForPoint(_DataManager.CurrentIntersectionData.PointID, _DataManager.CurrentIntersectionData.Legs);
                    }

                    foreach (IntersectionLeg leg in _DataManager.CurrentIntersectionData.Legs.OrderBy(x => x.PRNo).ThenBy(x => x.BMP))
                    {
                        DataRow row = _IntersectionLegTable.NewRow();
                        row["Dir"] = leg.CardinalDirection.ToString();
                        row["PRNo"] = leg.PRNo;
                        row["Bmp"] = leg.BMP;
                        row["Emp"] = leg.EMP;
                        row["Name"] = leg.Name;
                        row["CtrlSec"] = leg.CS;
                        row["CSBmp"] = leg.CSBMP;
                        row["CSEmp"] = leg.CSEMP;
                        row["FWSegID"] = leg.FWSegID;

                        // IntersectionLegTable returns the same table that
                        // InitializeIntersectionLegTable just created, so the row goes into the
                        // table that is bound below.
                        this.IntersectionLegTable.Rows.Add(row);
                    }
                }
                // This binding also runs when there is no selection, which leaves the grid showing
                // an empty table.
                _IntersectionDataGridView.DataSource = IntersectionLegTable;
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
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

        /// <summary>
        /// The grid is set to single full-row selection with read-only cells, so CurrentRow in the
        /// click handler is the one row the user clicked.
        /// </summary>
        private void InitializeComponent()
        {
            this._IntersectionDataGridView = new System.Windows.Forms.DataGridView();
            ((System.ComponentModel.ISupportInitialize)(this._IntersectionDataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // _IntersectionDataGridView
            // 
            this._IntersectionDataGridView.AllowUserToAddRows = false;
            this._IntersectionDataGridView.AllowUserToDeleteRows = false;
            this._IntersectionDataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this._IntersectionDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._IntersectionDataGridView.Location = new System.Drawing.Point(0, 0);
            this._IntersectionDataGridView.MultiSelect = false;
            this._IntersectionDataGridView.Name = "_IntersectionDataGridView";
            this._IntersectionDataGridView.ReadOnly = true;
            this._IntersectionDataGridView.RowHeadersVisible = false;
            this._IntersectionDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._IntersectionDataGridView.Size = new System.Drawing.Size(284, 262);
            this._IntersectionDataGridView.TabIndex = 38;
            this._IntersectionDataGridView.Click += new System.EventHandler(this._IntersectionDataGridView_Click);
            // 
            // IntersectionLegsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.CloseButton = false;
            this.CloseButtonVisible = false;
            this.Controls.Add(this._IntersectionDataGridView);
            this.Icon = Resources.Intersection_icon;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "IntersectionLegsForm";
            this.Text = "Intersection Legs";
            ((System.ComponentModel.ISupportInitialize)(this._IntersectionDataGridView)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
