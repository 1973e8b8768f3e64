/*
 * Lists the signal assets at one location for one work order item in a grid, and lets the user
 * multi-select asset rows and give them one activity chosen in a combo. The constructor fills the
 * grid from a stored procedure before the form loads, and Form_Load fills the activity combo
 * afterwards. Each asset row carries its SignalID in a hidden column, while grouping header rows
 * carry 0, which is how saving tells them apart. Saving sends the selected IDs to a delete
 * procedure, then inserts each one with the chosen activity in the same transaction, and updates
 * the activity cells in place.
 */
using System;
using System.Data;
using System.Drawing;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Linq;

using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.Utils;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.WinForms.Controls;

using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.Core;
using DALRINOR.Entity.Storage.TSQL;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.TrafficSignal.OM;

namespace VELVATEC.Roadsoft.TrafficSignal
{
    public class WorkOrderAssetSelectForm : RSLDCBaseForm
    {
        private int _LocationID;
        private int _WorkOrderID;

        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.TableLayoutPanel _inventoryLayoutPanel;
        private System.Windows.Forms.TableLayoutPanel _cmdLayoutPanel;
        private System.Windows.Forms.Label lblInstructions;

        private System.Windows.Forms.ComboBox _ActivityCombo;
        private System.Windows.Forms.Label label_refresh;

        private System.Windows.Forms.Button _Save;
        private System.Windows.Forms.Button _Close;
        /// <summary>
        /// Rows are added positionally, so values map to Asset, WOactivity, SignalID, LocationID in
        /// that order; the save code addresses the activity cell as index 1.
        /// </summary>
        private System.Windows.Forms.DataGridView _CategoryGrid;
        private System.Windows.Forms.DataGridViewTextBoxColumn Asset;
        private System.Windows.Forms.DataGridViewTextBoxColumn WOactivity;
        /// <summary>
        /// Hidden; holds 0 on header and placeholder rows, so the save loops only act on rows with
        /// a positive value.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn SignalID;
        private System.Windows.Forms.DataGridViewTextBoxColumn LocationID;

        public WorkOrderAssetSelectForm(int locationID, int workorderID)
        {
            InitializeComponent();
            this._Close.Image = Shared.Properties.Resources.cancel;
            this._Save.Image = Shared.Properties.Resources.accept;
            // Keeps the grid to the four designer columns that PopulateCategoryGrid fills by
            // position.
            this._CategoryGrid.AutoGenerateColumns = false;

            Utilities.SetDataGridViewDefaults(_CategoryGrid);

            this._LocationID = locationID;
            this._WorkOrderID = workorderID;
            // Runs before Load, so the grid is filled before the activity combo has a data source.
            PopulateCategoryGrid();
        }

        private void _Close_Click(Object sender, System.EventArgs e)
        {
            try
            {
                this.Close(); //close the form
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }
        private void _Save_Click(Object sender, System.EventArgs e)
        {
            try
            {
                SaveWorkOrderAssets();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Without a ValueMember the combo's SelectedValue is the lookup item itself, which
        /// SaveWorkOrderAssets casts back to ActivityLookupValue.
        /// </summary>
        private void Form_Load(Object sender, EventArgs e)
        {
            try
            {
                this._ActivityCombo.DataSource = Lookups.ActivityLookup.ToArray().OrderBy(lv => lv.Description).ToArray();
                // Selects the first activity by description order, not by ID.
                this._ActivityCombo.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Walks the procedure's rows in the order returned and writes a header row before a run of
        /// device rows. A new header starts when CatDescr differs from the last header, or when the
        /// row is a pole or span and a device row has already been written, so each pole or span
        /// gets its own header.
        /// </summary>
        public void PopulateCategoryGrid()
        {
            _CategoryGrid.Rows.Clear();
            int TempSignalid = 0;
            string TempDescription = "";
            using (DataTable data = DALUtils.Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo,
                "SIGNAL_GetSignalListByLocation",
                "@LocationID", _LocationID,
                "@WOItemID", _WorkOrderID))
            {
                if (data.Rows.Count > 0)
                {
                    // The first header is written before the loop, and TempDescription is primed
                    // with its CatDescr. Because TempSignalid is still 0, the loop does not repeat
                    // that header for the first row.
                    var fRow = data.Rows[0];
                    string catdetail = fRow["CatDescr"].ToString();
                    if (fRow["CatDescr"].ToString().ToLower().IndexOf("pole") != -1)
                    {
                        catdetail = fRow["CatDescr"].ToString() + " " + fRow["Hierarchy"].ToString();
                    } //end if pole
                    _CategoryGrid.Rows.Add(catdetail, "", 0, _LocationID);
                    _CategoryGrid.Rows[_CategoryGrid.RowCount - 1].DefaultCellStyle.BackColor = Color.Silver;

                    TempDescription = fRow["CatDescr"].ToString();

                    foreach (DataRow row in data.Rows)
                    {
                        // TempSignalid is 0 only until the first device row is written, so the
                        // pole and span checks only split headers after that point.
                        if ((TempDescription != row["CatDescr"].ToSafeString()) ||
                            (row["CatDescr"].ToSafeString().ToLower().IndexOf("pole") != -1 && TempSignalid != 0) ||
                            (row["CatDescr"].ToSafeString().ToLower().IndexOf("span") != -1 && TempSignalid != 0))
                        {
                            string detail = row["CatDescr"].ToString();
                            if (row["CatDescr"].ToString().ToLower().IndexOf("pole") != -1)
                            {
                                detail = row["CatDescr"].ToString() + " " + row["Hierarchy"].ToString();
                            } //end if pole
                            // Span headers name their poles. For example, CatDescr "Span", Pole1 3
                            // and Pole2 0 gives "Span on Pole 3", and Pole2 5 would add " - Pole
                            // 5".
                            if (row["CatDescr"].ToString().ToLower().IndexOf("span") != -1)
                            {
                                detail = row["CatDescr"].ToString();
                                // int.Parse needs Pole1 and Pole2 to hold integer text on span
                                // rows.
                                if (int.Parse(row["Pole1"].ToString()) > 0)
                                {
                                    detail = detail + " on Pole " + row["Pole1"].ToString();
                                }
                                if (int.Parse(row["Pole2"].ToString()) > 0)
                                {
                                    detail = detail + " - Pole " + int.Parse(row["Pole2"].ToString()).ToString();
                                }
                            } //end if span

                            // Pole, span and Hierarchy "250" headers are silver with a blank
                            // activity. Other headers are white and show CatDescr in the activity
                            // column.
                            if (row["CatDescr"].ToString().ToLower().IndexOf("pole") != -1 || row["CatDescr"].ToString().ToLower().IndexOf("span") != -1
                                || row["Hierarchy"].ToString() == "250")
                            {
                                _CategoryGrid.Rows.Add(detail, "", 0, _LocationID);
                                _CategoryGrid.Rows[_CategoryGrid.RowCount - 1].DefaultCellStyle.BackColor = Color.Silver;
                            }
                            else
                            {
                                _CategoryGrid.Rows.Add(detail, row["CatDescr"].ToSafeString(), 0, _LocationID);
                                _CategoryGrid.Rows[_CategoryGrid.RowCount - 1].DefaultCellStyle.BackColor = Color.White;
                            }
                            TempDescription = row["CatDescr"].ToString();
                        }
                        TempSignalid = int.Parse(row["SignalID"].ToString());
                        // The device row under the current header. The cast requires the SignalID
                        // column to hold an int.
                        _CategoryGrid.Rows.Add(row["DevDescr"].ToString(), row["WorkOrderActivity"].ToSafeString(),
                            (int)row["SignalID"], _LocationID);

                    } //end for loop
                }
                else
                {
                    // The placeholder has SignalID 0, so selecting it and saving does nothing.
                    _CategoryGrid.Rows.Add("No Signals", "", 0, _LocationID);
                    _CategoryGrid.Rows[_CategoryGrid.RowCount - 1].DefaultCellStyle.BackColor = Color.Silver;
                } //end of if row count
            }
        }

        /// <summary>
        /// Selections are read from the grid's Selected flags, so header rows picked in a
        /// multi-select are ignored by the SignalID check.
        /// </summary>
        public void SaveWorkOrderAssets()
        {
            SqlConnection saveConn = null;
            SqlTransaction saveTran = null;
            try
            {
                // For example, selected signals 12 and 40 give "12,40".
                String depIDList = "";

                foreach (DataGridViewRow row in _CategoryGrid.Rows)
                {
                    if ((_CategoryGrid.Rows[row.Index].Selected) && ((int)row.Cells["SignalID"].Value > 0))
                    {
                        if (depIDList == "")
                        {
                            depIDList = row.Cells["SignalID"].Value.ToSafeString();
                        } else {
                            depIDList = depIDList + "," + row.Cells["SignalID"].Value.ToSafeString();
                        }
                    }
                }

                // The connection and transaction exist only when at least one asset row is
                // selected. The insert loop below runs only for such rows, so it never reaches a
                // null connection.
                if (depIDList.Length > 0)
                {
                    saveConn = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString);
                    saveConn.Open();
                    saveTran = saveConn.BeginTransaction();
                    using (SqlCommand cmd = saveConn.CreateCommand())
                    {
                        cmd.Transaction = saveTran;
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.CommandText = "SIGNAL_WorkOrderAssetsDelete";
                        cmd.Parameters.Add("@WOItemID", DbType.Int32).Value = this._WorkOrderID;
                        cmd.Parameters.Add("@LocationID", DbType.Int32).Value = this._LocationID;
                        // The whole comma-separated list goes in one character parameter.
                        cmd.Parameters.Add("@SignalsToDelete", SqlDbType.Char).Value = depIDList;
                        cmd.ExecuteNonQuery();
                    }
                }

                // Read once so every inserted row gets the same activity.
                Int16 thisActivity = (short)((ActivityLookupValue)this._ActivityCombo.SelectedValue).ID; 
                //if thisActivity is 0, then don't bother saving
                foreach (DataGridViewRow row in this._CategoryGrid.Rows)
                {
                    if ((_CategoryGrid.Rows[row.Index].Selected) && ((int)row.Cells["SignalID"].Value > 0))
                    {
                        if (thisActivity != 0)
                        {
                            // Each insert shares the delete's connection and transaction, so a
                            // failure partway rolls back the delete and the earlier inserts.
                            using (SqlCommand cmd = saveConn.CreateCommand())
                            {
                                cmd.Transaction = saveTran;
                                cmd.CommandType = CommandType.StoredProcedure;
                                cmd.CommandText = "SIGNAL_WorkOrderAssetInsert";
                                cmd.Parameters.Add("@WOItemID", DbType.Int32).Value = this._WorkOrderID;
                                cmd.Parameters.Add("@LocationID", DbType.Int32).Value = this._LocationID;
                                cmd.Parameters.Add("@SignalID", DbType.Int32).Value = (int)row.Cells["SignalID"].Value;
                                cmd.Parameters.Add("@Activity", DbType.Int16).Value = thisActivity;
                                cmd.ExecuteNonQuery();
                            }

                            // The grid is updated in place after each successful insert rather
                            // than reloaded.
                            _CategoryGrid.Rows[row.Index].Cells[1].Value = this._ActivityCombo.SelectedItem.ToSafeString();
                        } else
                        {
                            // With activity 0, no insert runs, but the delete above still commits,
                            // and the cell is blanked to match.
                            _CategoryGrid.Rows[row.Index].Cells[1].Value = "";
                        }
                    }
                }
                // Null when nothing was selected, in which case nothing was sent to the database.
                if (saveTran != null)
                {
                    saveTran.Commit();
                }
            }
            catch (Exception ex)
            {
                // The transaction stays uncommitted, and grid cells already updated before the
                // failure keep their new text.
                CommonUtils.DisplayException(ex, this);
            }
            finally
            {
                // An uncommitted transaction is rolled back when disposed.
                if (saveTran != null)
                {
                    saveTran.Dispose();
                }
                if (saveConn != null)
                {
                    saveConn.Dispose();
                }
            }
        }

        /// <summary>
        /// Releases the designer component container before the base form disposes.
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
        /// Lays out four rows: the instruction label, the activity label and combo, the grid
        /// spanning both columns, and the Save and Close buttons. The column order in AddRange
        /// fixes the cell indexes used by Rows.Add.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle value = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(WorkOrderAssetSelectForm));
            this._inventoryLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._CategoryGrid = new System.Windows.Forms.DataGridView();
            this.Asset = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.WOactivity = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SignalID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.LocationID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.label_refresh = new System.Windows.Forms.Label();
            this._ActivityCombo = new System.Windows.Forms.ComboBox();
            this._cmdLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._Close = new System.Windows.Forms.Button();
            this._Save = new System.Windows.Forms.Button();
            this.lblInstructions = new System.Windows.Forms.Label();
            this._inventoryLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._CategoryGrid)).BeginInit();
            this._cmdLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _inventoryLayoutPanel
            // 
            this._inventoryLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._inventoryLayoutPanel.ColumnCount = 2;
            this._inventoryLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._inventoryLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 255F));
            this._inventoryLayoutPanel.Controls.Add(this._CategoryGrid, 0, 2);
            this._inventoryLayoutPanel.Controls.Add(this.label_refresh, 0, 1);
            this._inventoryLayoutPanel.Controls.Add(this._ActivityCombo, 1, 1);
            this._inventoryLayoutPanel.Controls.Add(this._cmdLayoutPanel, 0, 3);
            this._inventoryLayoutPanel.Controls.Add(this.lblInstructions, 0, 0);
            this._inventoryLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._inventoryLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._inventoryLayoutPanel.Name = "_inventoryLayoutPanel";
            this._inventoryLayoutPanel.RowCount = 4;
            this._inventoryLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this._inventoryLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this._inventoryLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._inventoryLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this._inventoryLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this._inventoryLayoutPanel.Size = new System.Drawing.Size(375, 535);
            this._inventoryLayoutPanel.TabIndex = 5;
            // 
            // _CategoryGrid
            // 
            this._CategoryGrid.AllowUserToAddRows = false;
            this._CategoryGrid.AllowUserToDeleteRows = false;
            this._CategoryGrid.AllowUserToResizeColumns = false;
            this._CategoryGrid.AllowUserToResizeRows = false;
            this._CategoryGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this._CategoryGrid.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCells;
            this._CategoryGrid.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Sunken;
            value.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            value.BackColor = System.Drawing.SystemColors.Control;
            value.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            value.ForeColor = System.Drawing.SystemColors.WindowText;
            value.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            value.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            value.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this._CategoryGrid.ColumnHeadersDefaultCellStyle = value;
            this._CategoryGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._CategoryGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Asset,
            this.WOactivity,
            this.SignalID,
            this.LocationID});
            this._inventoryLayoutPanel.SetColumnSpan(this._CategoryGrid, 2);
            this._CategoryGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._CategoryGrid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnKeystroke;
            this._CategoryGrid.Location = new System.Drawing.Point(3, 60);
            this._CategoryGrid.Name = "_CategoryGrid";
            this._CategoryGrid.ReadOnly = true;
            this._CategoryGrid.RowHeadersVisible = false;
            this._CategoryGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._CategoryGrid.Size = new System.Drawing.Size(369, 432);
            this._CategoryGrid.TabIndex = 38;
            // 
            // Asset
            // 
            this.Asset.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Asset.DataPropertyName = "Asset";
            this.Asset.HeaderText = "Asset";
            this.Asset.MinimumWidth = 180;
            this.Asset.Name = "Asset";
            this.Asset.ReadOnly = true;
            this.Asset.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // WOactivity
            // 
            this.WOactivity.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.WOactivity.DataPropertyName = "WOactivity";
            this.WOactivity.HeaderText = "Work Order Activity";
            this.WOactivity.MinimumWidth = 140;
            this.WOactivity.Name = "WOactivity";
            this.WOactivity.ReadOnly = true;
            this.WOactivity.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // SignalID
            // 
            this.SignalID.DataPropertyName = "SignalID";
            this.SignalID.HeaderText = "SignalID";
            this.SignalID.Name = "SignalID";
            this.SignalID.ReadOnly = true;
            this.SignalID.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.SignalID.Visible = false;
            this.SignalID.Width = 53;
            // 
            // LocationID
            // 
            this.LocationID.DataPropertyName = "LocationID";
            this.LocationID.HeaderText = "LocationID";
            this.LocationID.Name = "LocationID";
            this.LocationID.ReadOnly = true;
            this.LocationID.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.LocationID.Visible = false;
            this.LocationID.Width = 65;
            // 
            // label_refresh
            // 
            this.label_refresh.AutoSize = true;
            this.label_refresh.Dock = System.Windows.Forms.DockStyle.Right;
            this.label_refresh.Location = new System.Drawing.Point(73, 29);
            this.label_refresh.Name = "label_refresh";
            this.label_refresh.Size = new System.Drawing.Size(44, 28);
            this.label_refresh.TabIndex = 37;
            this.label_refresh.Text = "Activity:";
            this.label_refresh.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _ActivityCombo
            // 
            this._ActivityCombo.Dock = System.Windows.Forms.DockStyle.Left;
            this._ActivityCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._ActivityCombo.FormattingEnabled = true;
            this._ActivityCombo.Location = new System.Drawing.Point(123, 32);
            this._ActivityCombo.Name = "_ActivityCombo";
            this._ActivityCombo.Size = new System.Drawing.Size(170, 21);
            this._ActivityCombo.TabIndex = 35;
            // 
            // _cmdLayoutPanel
            // 
            this._cmdLayoutPanel.AutoSize = true;
            this._cmdLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._cmdLayoutPanel.ColumnCount = 5;
            this._inventoryLayoutPanel.SetColumnSpan(this._cmdLayoutPanel, 2);
            this._cmdLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._cmdLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._cmdLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._cmdLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._cmdLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._cmdLayoutPanel.Controls.Add(this._Close, 1, 0);
            this._cmdLayoutPanel.Controls.Add(this._Save, 0, 0);
            this._cmdLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._cmdLayoutPanel.Location = new System.Drawing.Point(1, 496);
            this._cmdLayoutPanel.Margin = new System.Windows.Forms.Padding(1);
            this._cmdLayoutPanel.Name = "_cmdLayoutPanel";
            this._cmdLayoutPanel.RowCount = 1;
            this._cmdLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._cmdLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 38F));
            this._cmdLayoutPanel.Size = new System.Drawing.Size(373, 38);
            this._cmdLayoutPanel.TabIndex = 3;
            // 
            // _Close
            // 
            this._Close.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._Close.AutoSize = true;
            this._Close.Location = new System.Drawing.Point(303, 3);
            this._Close.Margin = new System.Windows.Forms.Padding(1, 3, 1, 3);
            this._Close.Name = "_Close";
            this._Close.Padding = new System.Windows.Forms.Padding(1);
            this._Close.Size = new System.Drawing.Size(69, 32);
            this._Close.TabIndex = 29;
            this._Close.Text = "&Close";
            this._Close.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._Close.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._Close.UseVisualStyleBackColor = true;
            this._Close.Click += new System.EventHandler(this._Close_Click);
            // 
            // _Save
            // 
            this._Save.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._Save.AutoSize = true;
            this._Save.Location = new System.Drawing.Point(232, 3);
            this._Save.Margin = new System.Windows.Forms.Padding(1, 3, 1, 3);
            this._Save.Name = "_Save";
            this._Save.Padding = new System.Windows.Forms.Padding(1);
            this._Save.Size = new System.Drawing.Size(69, 32);
            this._Save.TabIndex = 28;
            this._Save.Text = "&Save";
            this._Save.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._Save.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._Save.UseVisualStyleBackColor = true;
            this._Save.Click += new System.EventHandler(this._Save_Click);
            // 
            // lblInstructions
            // 
            this.lblInstructions.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this._inventoryLayoutPanel.SetColumnSpan(this.lblInstructions, 2);
            this.lblInstructions.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblInstructions.Location = new System.Drawing.Point(30, 0);
            this.lblInstructions.Name = "lblInstructions";
            this.lblInstructions.Size = new System.Drawing.Size(315, 15);
            this.lblInstructions.TabIndex = 33;
            this.lblInstructions.Text = "Multi-row Select Assets to Save for Selected Activity";
            // 
            // WorkOrderAssetSelectForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(375, 535);
            this.Controls.Add(this._inventoryLayoutPanel);
            this.Icon = ((System.Drawing.Icon)(componentResourceManager.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WorkOrderAssetSelectForm";
            this.Text = "Add Assets to Work Order";
            this.Load += new System.EventHandler(this.Form_Load);
            this._inventoryLayoutPanel.ResumeLayout(false);
            this._inventoryLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._CategoryGrid)).EndInit();
            this._cmdLayoutPanel.ResumeLayout(false);
            this._cmdLayoutPanel.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
