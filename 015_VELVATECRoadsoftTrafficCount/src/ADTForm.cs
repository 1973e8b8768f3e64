/*
 * Shows the ADT records of the station currently selected in a StationDataManager in a grid, and
 * lets users with Traffic Count write permission add, edit and delete them. The StationDataManager
 * property subscribes to CurrentStationChanged, so the grid is refilled whenever the current
 * station changes, and Dispose sets the property to null to unsubscribe. Rows are marked for
 * deletion by toggling the check cell between the strings "TRUE" and "FALSE" in code, because the
 * grid allows no user editing. After each successful add, edit or delete, the form refills the
 * grid, reloads the station's latest ADT, then calls UpdateStation, in that order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Interfaces;
using DALRINOR.Common.Utils;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.TrafficCount.OM;
using static VELVATEC.Roadsoft.TrafficCount.OM.DAL;
using VELVATEC.Roadsoft.TrafficCount.Properties;
using static VELVATEC.Roadsoft.TrafficCount.Utils;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.WinForms.Controls;


namespace VELVATEC.Roadsoft.TrafficCount
{
    /// <summary>
    /// Form for adding or editing location(station) ADTs.
    /// </summary>
    public class ADTForm : RSLDCBaseDockableForm
    {
        #region ======================= FIELDS/PROPERTIES ============================================

        private StationADT _ADT;

        /// <summary>
        /// Assign through the StationDataManager property rather than this field, so the
        /// CurrentStationChanged handler is attached and detached with it.
        /// </summary>
        private StationDataManager _StationDataManager;
        private ViewManager _ViewManager;

        #endregion


        #region ======================= CONSTRUCTORS =================================================

        internal ADTForm(ViewManager viewManager, StationDataManager stationDataManager)
        {
            InitializeComponent();

            _Add.Image = global::VELVATEC.Roadsoft.Shared.Properties.Resources.add;
            _Edit.Image = global::VELVATEC.Roadsoft.TrafficCount.Properties.Resources.database_edit;
            _Delete.Image = global::VELVATEC.Roadsoft.Shared.Properties.Resources.delete;

            Utilities.SetDataGridViewDefaults(_ADTGridView);

            // Goes through the property setter so this form starts listening for station changes.
            StationDataManager = stationDataManager;
            _ViewManager = viewManager;

            // Passing false suppresses the warning box; without write access all three buttons and
            // the grid are disabled, leaving the form read-only.
            if (!GetWritePermissions(false))
            {
                _Delete.Enabled = false;
                _Edit.Enabled = false;
                _Add.Enabled = false;
                _ADTGridView.Enabled = false;
            }

        }

        /// <summary>
        /// Ignores clicks on the header row (index -1), clicks made while no station is current,
        /// and clicks outside the check column at index 0.
        /// </summary>
        private void _ADTGridView_CellClick(object sender, DataGridViewCellEventArgs e)
        {
                if (e.RowIndex <= -1)
                {
                    return;
                }

                if (StationDataManager.CurrentStation == null)
                {
                    return;
                }

                if (e.ColumnIndex != 0)
                {
                    return;
                }

                try
                {
                DataGridViewCell checkCell = _ADTGridView.Rows[e.RowIndex].Cells[0];
                    // Any value other than "TRUE" becomes "TRUE", which equals the column's
                    // TrueValue, so the box shows as checked; a second click sets it back to
                    // "FALSE".
                    checkCell.Value = checkCell.Value.ToSafeString() == "TRUE" ? "FALSE" : "TRUE";

                }
                catch (Exception ex)
                {
                    CommonUtils.DisplayException(ex, this);
                }
            
        }


        #endregion

        #region ======================= EVENT HANDLERS ===============================================

        /// <summary>
        /// Fills the grid for whatever station is current when the form first loads.
        /// </summary>
        private void AveragesForm_Load(object sender, EventArgs e)
        {
            PopulateGrid();
        }

         private void _Add_Click(object sender, EventArgs e)
                {
                    if (StationDataManager.CurrentStation == null)
                    {
                        return;
                    }

                    // Seeds the dialog with the current station's ID and today's date; the grid,
                    // latest ADT and station are refreshed only when AddADT returns true.
                    if (ADTAddEditForm.AddADT(StationDataManager, new StationADT(StationDataManager.CurrentStation.ID, DateTime.Now.Date, 0, false, -1)))
                    {
                        PopulateGrid();
                        Load_LatestADT();
                        StationDataManager.UpdateStation();
                    }
                }

                private void _Delete_Click(object sender, EventArgs e)
                {
                    if (StationDataManager.CurrentStation == null)
                    {
                        return;
                    }
                    if (ItemsChecked())
                    {
                        var result = MessageBox.Show(this, "Are you sure you wish to delete selected ADT(s)?",
                            "Delete ADT", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        if (result == DialogResult.Yes)
                        {
                            // Deletes the bound StationADT of each checked row; the grid is
                            // rebound only after the loop, because rebinding replaces the rows
                            // being walked.
                            foreach (DataGridViewRow row in _ADTGridView.Rows)
                            {
                                if (row.Cells[0].Value == "TRUE")
                                {
                                    ((StationADT)row.DataBoundItem).Delete();
                                }
                            }

                            PopulateGrid();
                            Load_LatestADT();
                            StationDataManager.UpdateStation();
                        }
                    }
                    else
                    {
                        MessageBox.Show(this, "Please select at least one ADT to delete.","Delete ADT", 
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                        
                }

                /// <summary>
                /// Opens the edit dialog once for each selected row in turn; the refresh runs only
                /// once, after the loop, if any dialog reported a change.
                /// </summary>
                private void _Edit_Click(object sender, EventArgs e)
                {
                    var edited = false;
                    foreach (DataGridViewRow row in _ADTGridView.Rows)
                    {
                        if (row.Selected)
                        {
                            if (ADTAddEditForm.EditADT(StationDataManager, (StationADT)row.DataBoundItem))
                            {
                                edited = true;
                            }

                        }
                    }
                    if (edited)
                    {
                        PopulateGrid();
                        Load_LatestADT();
                        StationDataManager.UpdateStation();
                    }
                } 


        /// <summary>
        /// Runs on CurrentStationChanged; errors are shown to the user instead of escaping the
        /// event.
        /// </summary>
        private void _StationDataManager_StationSelectionChanged(object sender, EventArgs e)
        {
            try
            {
                PopulateGrid();

            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        #endregion

        #region ======================= PRIVATE PROPERTIES ===========================================

        private StationADT ADT
        {
            [DebuggerStepThrough]
            get
            {
                return _ADT;
            }
            set
            {
                if (_ADT != value)
                {
                    _ADT = value;
                }
            }
        }

        private StationDataManager StationDataManager
        {
            [DebuggerStepThrough]
            get
            {
                return _StationDataManager;
            }
            set
            {
                // Comparing references means reassigning the same manager does nothing. Otherwise
                // the handler is removed from the old manager before the field changes, so a
                // replaced manager no longer refreshes this form; assigning null only detaches.
                if (!ReferenceEquals(_StationDataManager, value))
                {
                    if (StationDataManager != null)
                    {
                        _StationDataManager.CurrentStationChanged -= _StationDataManager_StationSelectionChanged;
                    }

                    _StationDataManager = value;

                    if (StationDataManager != null)
                    {
                        _StationDataManager.CurrentStationChanged += _StationDataManager_StationSelectionChanged;
                    }
                }
            }
        }


        #endregion

        #region ======================= PRIVATE METHODS ==============================================

        /// <summary>
        /// Stops at the first row whose check cell holds "TRUE"; an empty grid returns false.
        /// </summary>
        private bool ItemsChecked()
        {
            var itemsChecked = false;
            foreach (DataGridViewRow row in _ADTGridView.Rows)
            {
                if (row.Cells[0].Value == "TRUE")
                {
                    itemsChecked = true;
                    break;
                }
            }

            return itemsChecked;
        }

        /// <summary>
        /// Clearing DataSource before assigning the new list forces a full rebind. The column names
        /// hidden or renamed below must match the bound StationADT properties, since an unknown
        /// name yields no column. With no current station the grid is simply emptied.
        /// </summary>
        private void PopulateGrid()
        {
            if(StationDataManager.CurrentStation != null)
            { 
            _ADTGridView.DataSource = null;

            _ADTGridView.DataSource = StationADT.GetStationADTs(StationDataManager.CurrentStation.ID);
            _ADTGridView.Columns["StationID"].Visible = false;
            _ADTGridView.Columns["CountID"].Visible = false;
            _ADTGridView.Columns["ADT"].Visible = false;
            _ADTGridView.Columns["ADTString"].HeaderText = "ADT";
            _ADTGridView.Refresh();
        }
        else
        {
            _ADTGridView.DataSource = null;
        }
            
        }

        /// <summary>
        /// Requires a current station. Replaces the station's LatestADT with a new object, then
        /// copies ADT and ADTDate from the data layer's latest record for that station, so the
        /// cached value reflects the change just saved.
        /// </summary>
        private void Load_LatestADT()
        {
            StationDataManager.CurrentStation.LatestADT = new StationADT(StationDataManager.CurrentStation.ID, DateTime.Now.Date, 0, true, 0);

            var latest = OM.DAL.OMDAL.StationADTDAL.GetLatestDate(StationDataManager.CurrentStation.ID);

            StationDataManager.CurrentStation.LatestADT.ADT = latest.ADT;
            StationDataManager.CurrentStation.LatestADT.ADTDate = latest.ADTDate;
        }

        /// <summary>
        /// Only an exact ModulePermissions.Write for the TrafficCount module counts as write
        /// access; every other level returns false, with a warning box only when showMessage is
        /// true.
        /// </summary>
        private bool GetWritePermissions(bool showMessage)
        {
            var moduleType = RoadsoftModuleType.TrafficCount;

            if (CoreUtils.GlobalUserInfo[moduleType] != ModulePermissions.Write)
            {
                if (showMessage)
                {
                    MessageBox.Show(
                        "You do not have write permissions for the Traffic Count Layer", "Permission Denied.",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

                return false;
            }

            return true;
        }


        #endregion
        #region ======================= CLEANUP ======================================================

        /// <summary>
        /// Setting StationDataManager to null detaches the event handler, so the manager no longer
        /// holds or calls into this disposed form. An exception there is traced and swallowed so
        /// that the rest of disposal still runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                try
                {
                    StationDataManager = null;
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") trying to set StationDataManager = null: " + ex, typeof(ADTForm).Name);
                }

                DisableControlEventHandlers(this);
            }

            base.Dispose(disposing);
        }





        #endregion

        private System.Windows.Forms.TableLayoutPanel _AveragesLayoutPanel;
        private System.Windows.Forms.FlowLayoutPanel _ButtonLayoutPanel;
        private System.Windows.Forms.Button _Add;
        private System.Windows.Forms.Button _Edit;
        private System.Windows.Forms.Button _Delete;
        private System.Windows.Forms.DataGridView _ADTGridView;
        private System.Windows.Forms.DataGridViewCheckBoxColumn checkColumn;


        #region ======================= AUTO-GENERATED CODE ==========================================

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// The check column's TrueValue is "TRUE", matching the strings the click and delete code
        /// compare against. EditProgrammatically keeps users from editing cells directly, and
        /// FullRowSelect makes the Edit button's selection whole rows.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ADTForm));
            this._AveragesLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._ButtonLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this._Add = new System.Windows.Forms.Button();
            this._Edit = new System.Windows.Forms.Button();
            this._Delete = new System.Windows.Forms.Button();
            this._ADTGridView = new System.Windows.Forms.DataGridView();
            this.checkColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this._AveragesLayoutPanel.SuspendLayout();
            this._ButtonLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._ADTGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // _AveragesLayoutPanel
            // 
            this._AveragesLayoutPanel.ColumnCount = 1;
            this._AveragesLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._AveragesLayoutPanel.Controls.Add(this._ButtonLayoutPanel, 0, 1);
            this._AveragesLayoutPanel.Controls.Add(this._ADTGridView, 0, 0);
            this._AveragesLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._AveragesLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._AveragesLayoutPanel.Name = "_AveragesLayoutPanel";
            this._AveragesLayoutPanel.RowCount = 2;
            this._AveragesLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._AveragesLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this._AveragesLayoutPanel.Size = new System.Drawing.Size(338, 373);
            this._AveragesLayoutPanel.TabIndex = 1;
            // 
            // _ButtonLayoutPanel
            // 
            this._ButtonLayoutPanel.Controls.Add(this._Add);
            this._ButtonLayoutPanel.Controls.Add(this._Edit);
            this._ButtonLayoutPanel.Controls.Add(this._Delete);
            this._ButtonLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._ButtonLayoutPanel.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this._ButtonLayoutPanel.Location = new System.Drawing.Point(3, 336);
            this._ButtonLayoutPanel.Name = "_ButtonLayoutPanel";
            this._ButtonLayoutPanel.Size = new System.Drawing.Size(332, 34);
            this._ButtonLayoutPanel.TabIndex = 0;
            // 
            // _Add
            // 
            this._Add.AutoSize = true;
            this._Add.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._Add.Location = new System.Drawing.Point(273, 3);
            this._Add.Name = "_Add";
            this._Add.Padding = new System.Windows.Forms.Padding(2);
            this._Add.Size = new System.Drawing.Size(56, 27);
            this._Add.TabIndex = 0;
            this._Add.Text = "Add";
            this._Add.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._Add.UseVisualStyleBackColor = true;
            this._Add.Click += new System.EventHandler(this._Add_Click);
            // 
            // _Edit
            // 
            this._Edit.AutoSize = true;
            this._Edit.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._Edit.Location = new System.Drawing.Point(212, 3);
            this._Edit.Name = "_Edit";
            this._Edit.Padding = new System.Windows.Forms.Padding(2);
            this._Edit.Size = new System.Drawing.Size(55, 27);
            this._Edit.TabIndex = 1;
            this._Edit.Text = "Edit";
            this._Edit.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._Edit.UseVisualStyleBackColor = true;
            this._Edit.Click += new System.EventHandler(this._Edit_Click);
            // 
            // _Delete
            // 
            this._Delete.AutoSize = true;
            this._Delete.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._Delete.Location = new System.Drawing.Point(138, 3);
            this._Delete.Name = "_Delete";
            this._Delete.Padding = new System.Windows.Forms.Padding(2);
            this._Delete.Size = new System.Drawing.Size(68, 27);
            this._Delete.TabIndex = 2;
            this._Delete.Text = "Delete";
            this._Delete.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._Delete.UseVisualStyleBackColor = true;
            this._Delete.Click += new System.EventHandler(this._Delete_Click);
            // 
            // _ADTGridView
            // 
            this._ADTGridView.AllowUserToAddRows = false;
            this._ADTGridView.AllowUserToDeleteRows = false;
            this._ADTGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this._ADTGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._ADTGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.checkColumn});
            this._ADTGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._ADTGridView.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this._ADTGridView.Location = new System.Drawing.Point(3, 3);
            this._ADTGridView.Name = "_ADTGridView";
            this._ADTGridView.RowHeadersVisible = false;
            this._ADTGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._ADTGridView.Size = new System.Drawing.Size(332, 327);
            this._ADTGridView.TabIndex = 1;
            this._ADTGridView.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this._ADTGridView_CellClick);
            // 
            // checkColumn
            // 
            this.checkColumn.HeaderText = "";
            this.checkColumn.Name = "checkColumn";
            this.checkColumn.TrueValue = "TRUE";
            this.checkColumn.Width = 5;
            // 
            // ADTForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(338, 373);
            this.Controls.Add(this._AveragesLayoutPanel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ADTForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ADT";
            this.Load += new System.EventHandler(this.AveragesForm_Load);
            this.ToolTipText = "An ADT added here is tied to the station, not a specific set of counts, and is es" +
    "timated.";
            this._AveragesLayoutPanel.ResumeLayout(false);
            this._ButtonLayoutPanel.ResumeLayout(false);
            this._ButtonLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._ADTGridView)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
