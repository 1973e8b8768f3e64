/*
 * A dialog where the user picks a surface type and, optionally, a saved filter, then runs a
 * database pass that produces suggested years-at-rating figures. Run opens its own SQL connection
 * inside a LongProcessRunnerForm. On that connection it builds the filter temp table when a filter
 * was chosen, calls CURVE_GatheringRatings, deletes unwanted rows from ROAD_Hist_CurveGen2, and
 * then groups the remaining rows by rating into CurveSuggestions. The dialog closes with OK only
 * when the suggestions have a positive mileage total, and callers then read CurveSuggestions and
 * SurfaceType.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Core.Filter;
using DALRINOR.Common.Utils;
using VELVATEC.Roadsoft.Shared;
using System.Collections.Generic;
using System.Data.Common;
using VELVATEC.Common.DB.DALUtils;
using DALRINOR.Common.WinForms;
using System.Windows.Forms.Design;
using DALRINOR.Entity.Storage.TSQL;

namespace VELVATEC.Roadsoft.Road
{
    public class GatheringDefaultCurveFromDataForm : RSLDCBaseForm
    {

        private VELVATEC.Roadsoft.Core.Filter.FilterBuilder _FilterBuilder;
        private VELVATEC.Roadsoft.Core.ViewManager _ViewManager;
        /// <summary>
        /// Stays zero until the filter button returns a choice; any value above zero makes Run
        /// build the filter temp table.
        /// </summary>
        private short _FilterID;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TableLayoutPanel _TableLayoutPanel;
        private System.Windows.Forms.TextBox _FilterNameTextBox;
        private System.Windows.Forms.Button _Cancel;
        private System.Windows.Forms.Button _Run;
        private System.Windows.Forms.Button _SelectFilterButton;
        private System.Windows.Forms.Label _SurfaceTypeLabel;
        private System.Windows.Forms.ComboBox _SurfaceTypeComboBox;

        /// <summary>
        /// Filled by the work that Run starts and stays null until that query has run.
        /// </summary>
        private DataTable _CurveSuggestions;
        public DataTable CurveSuggestions
        {
            get
            {
                return _CurveSuggestions;
            }
        }

        /// <summary>
        /// Set from the combo text in Run before the ID is checked.
        /// </summary>
        public string SurfaceType { get; set; }

        /// <summary>
        /// Button images are assigned after InitializeComponent because that call creates the
        /// buttons.
        /// </summary>
        internal GatheringDefaultCurveFromDataForm(ViewManager viewManager, VELVATEC.Roadsoft.Core.Filter.FilterBuilder filterBuilder)
        {
            this.InitializeComponent();
            _SelectFilterButton.Image = global::VELVATEC.Roadsoft.Road.Properties.Resources.Apply_Filter;
            _Cancel.Image = global::VELVATEC.Roadsoft.Shared.Properties.Resources.cancel;
            _Run.Image = global::VELVATEC.Roadsoft.Road.Properties.Resources.apply;

            _FilterBuilder = filterBuilder;
            _ViewManager = viewManager;
        }

        private void GatheringDefaultCurveFromDataForm_Load(object sender, EventArgs e)
        {
            try
            {
                // Each entry pairs the text the combo shows with the surface type ID that Run
                // sends to the procedure.
                Dictionary<string, int> keyValuePairs = new Dictionary<string, int>()
                {
                    {"Asphalt", 35 },
                    {"Concrete", 37 },
                    {"Seal Coat", 34 },
                };
                // Wrapping the dictionary in a BindingSource lets the combo bind to its
                // KeyValuePair items, so "Key" and "Value" work as member names.
                _SurfaceTypeComboBox.DataSource = new BindingSource(keyValuePairs, null);
                _SurfaceTypeComboBox.DisplayMember = "Key";
                _SurfaceTypeComboBox.ValueMember = "Value";
                _SurfaceTypeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
                _SurfaceTypeComboBox.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
                // If the list can't be set up, Run is disabled so it can't read a missing
                // selection.
                _Run.Enabled = false;
                return;
            }
        }

        private void _Cancel_Click(object sender, EventArgs e)
        {
            try
            {
                DialogResult = DialogResult.Cancel;
                Close();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }



        private void _Run_Click(object sender, EventArgs e)
        {
            try
            {
                // SelectedValue holds the int from the chosen pair, for example 35 for "Asphalt".
                int surfaceTypeID = (int)_SurfaceTypeComboBox.SelectedValue;
                SurfaceType = _SurfaceTypeComboBox.Text;
                // The bounds 34 to 37 cover every value in the dictionary.
                if (surfaceTypeID < 34 || surfaceTypeID > 37)
                {
                    MessageBox.Show("Please choose a surface type.", "Invalid Surface Type", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // The lambda captures this flag, sets it only after the filter table is built, and
                // passes it to the procedure as @isFiltered.
                bool isFiltered = false;

                using (var t = new LongProcessRunnerForm(() =>
                {
                    // The filter step, the procedure, the pruning deletes and the final query all
                    // share this one connection, so session-scoped objects that the filter step
                    // creates stay visible to the later steps.
                    using (var connection = new System.Data.SqlClient.SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
                    {                   

                        connection.Open();
                        if (_FilterID > 0)
                        {
                            _ViewManager.CurrentView.MapLayers[DALRINOR.Roadsoft.Shared.PCL.RoadsoftLayerType.Road].FilterBuilder.CreateFilterTempTable(connection, _FilterID);
                            isFiltered = true;
                        }

                        using (DataTable rn = VELVATEC.Common.DB.DALUtils.Procs.GetDataTable(connection, "CURVE_GatheringRatings", 900, "@surfaceTypeID", surfaceTypeID, "@isFiltered", isFiltered))
                        {
                            // Holds the rn2 of the last row that caused a delete, starting at 0.
                            int rn2prev = 0;
                            foreach (DataRow row in rn.AsEnumerable())
                            {
                                // TryParse leaves 0 when the value is null or not a number, so
                                // such a row is compared as rn 0.
                                int.TryParse(row["rn"].ToString(), out int rnValue);
                                int.TryParse(row["rn2"].ToString(), out int rn2Value);
                                // A row is skipped when its rn is one or two below the saved rn2.
                                // Example: with rn=5 and rn2=7 and a saved value of 0, the row
                                // deletes rows with rn 6 or 5 whose rn2 is not 7, and the saved
                                // value becomes 7. A next row with rn=6 or rn=5 is then skipped.
                                if (rnValue != rn2prev - 1 && rnValue != rn2prev - 2)
                                {
                                    int rnMinus1 = rn2Value - 1;
                                    int rnMinus2 = rn2Value - 2;
                                    string sql = "DELETE FROM ROAD_Hist_CurveGen2 " +
                                                 "WHERE rn IN (" + rnMinus1.ToString() + "," + rnMinus2.ToString() + ") " +
                                                 "AND rn2 <> " + rn2Value.ToString();
                                    VELVATEC.Common.DB.DALUtils.Inline.ExecuteNonQuery(connection, sql);
                                    rn2prev = rn2Value;
                                }
                            }
                        }

                        // The CTE totals YearsAtRtg2 per segment and rating and multiplies that
                        // total by Miles. The outer query divides the summed weighted miles by the
                        // summed miles for each rating, which gives a mileage-weighted mean,
                        // highest rating first. Example: 2 miles at 3 years and 1 mile at 6 years
                        // gives (6+6)/3 = 4.00. Because of the RIGHT JOIN, rating codes above zero
                        // that have no history still appear, with null Miles.
                        string sqlCurveSuggestions = "WITH CTE AS(\r\n\t\t                           SELECT SurfTypeID, SegmentID2, Miles, Code as Rating, Sum(YearsAtRtg2) AS SumYearsAtRtg, Sum(YearsAtRtg2) * Miles As WeightedMiles \r\n\t\t                           FROM ROAD_Hist_CurveGen2 c\r\n\t\t\t\t\t\t\t\t            RIGHT JOIN zlkROAD_SurfaceRating rtg ON c.Rating=rtg.Code\r\n                                 WHERE rtg.Code>0\r\n\t\t                           GROUP BY SegmentID2, SurfTypeID, Miles, Code\r\n\t                           )\r\n\t                           SELECT Rating, CAST((SUM(WeightedMiles) / Sum(Miles)) AS decimal(4,2)) AS 'Years At Rating', SUM(Miles) AS Miles\r\n\t\t                           FROM CTE\r\n\t\t                           GROUP BY Rating\r\n\t\t                           ORDER BY Rating DESC ";

                        _CurveSuggestions = VELVATEC.Common.DB.DALUtils.Inline.GetDataTable(connection, sqlCurveSuggestions, (object[])null);
                        connection.Close();

                    }
                }, "Calculating Curve Suggestions..."))
                {
                    // The wait cursor covers the modal progress dialog while the work runs.
                    _ViewManager.HostingForm.Cursor = Cursors.WaitCursor;
                    t.ShowDialog(_ViewManager.HostingForm);
                    _ViewManager.HostingForm.Cursor = Cursors.Default;
                }
                // Null Miles, as on ratings with no history, count as zero, so a zero total means
                // no history row matched.
                var sumMiles = _CurveSuggestions.AsEnumerable().Sum(row => row.Field<decimal?>("Miles") ?? 0);

                if (sumMiles > 0)
                {
                    // Setting DialogResult on a modal form ends it, and callers check for OK.
                    DialogResult = DialogResult.OK;
                    Close();
                }
                else
                {
                    MessageBox.Show(this, "No curve suggestions are found.", "No Curve Suggestions Found", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void GatheringDefaultCurveFromDataForm_FormClosed(object sender, FormClosedEventArgs e)
        {
        }

        private void _SelectFilterButton_Click(object sender, EventArgs e)
        {
            try
            {
                short lastID;
                string lastName;
                // The filter ID and name change only when the picker reports a choice; a cancelled
                // pick keeps the earlier filter.
                if (FilterListForm.GetFilterIDAndName(_FilterBuilder, out lastID, out lastName))
                {
                    _FilterID = lastID;
                    _FilterNameTextBox.Text = lastName;
                }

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
        /// Lays out three rows in seven columns: the surface type in row 0, the filter name
        /// spanning four columns beside the picker button in row 1, and Run and Cancel at the right
        /// of row 2. The fourth column takes the spare width.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GatheringDefaultCurveFromDataForm));
            this._TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._SurfaceTypeComboBox = new System.Windows.Forms.ComboBox();
            this._SurfaceTypeLabel = new System.Windows.Forms.Label();
            this._SelectFilterButton = new System.Windows.Forms.Button();
            this._FilterNameTextBox = new System.Windows.Forms.TextBox();
            this._Cancel = new System.Windows.Forms.Button();
            this._Run = new System.Windows.Forms.Button();
            this._TableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _TableLayoutPanel
            // 
            this._TableLayoutPanel.AutoSize = true;
            this._TableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._TableLayoutPanel.ColumnCount = 7;
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanel.Controls.Add(this._SurfaceTypeComboBox, 1, 0);
            this._TableLayoutPanel.Controls.Add(this._SurfaceTypeLabel, 0, 0);
            this._TableLayoutPanel.Controls.Add(this._SelectFilterButton, 4, 1);
            this._TableLayoutPanel.Controls.Add(this._FilterNameTextBox, 0, 1);
            this._TableLayoutPanel.Controls.Add(this._Cancel, 6, 2);
            this._TableLayoutPanel.Controls.Add(this._Run, 5, 2);
            this._TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._TableLayoutPanel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._TableLayoutPanel.Name = "_TableLayoutPanel";
            this._TableLayoutPanel.RowCount = 3;
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.Size = new System.Drawing.Size(598, 109);
            this._TableLayoutPanel.TabIndex = 8;
            // 
            // _SurfaceTypeComboBox
            // 
            this._SurfaceTypeComboBox.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._SurfaceTypeComboBox.FormattingEnabled = true;
            this._SurfaceTypeComboBox.Location = new System.Drawing.Point(77, 5);
            this._SurfaceTypeComboBox.Name = "_SurfaceTypeComboBox";
            this._SurfaceTypeComboBox.Size = new System.Drawing.Size(95, 21);
            this._SurfaceTypeComboBox.TabIndex = 0;
            // 
            // _SurfaceTypeLabel
            // 
            this._SurfaceTypeLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._SurfaceTypeLabel.AutoSize = true;
            this._SurfaceTypeLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._SurfaceTypeLabel.Location = new System.Drawing.Point(3, 10);
            this._SurfaceTypeLabel.Name = "_SurfaceTypeLabel";
            this._SurfaceTypeLabel.Size = new System.Drawing.Size(304, 13);
            this._SurfaceTypeLabel.TabIndex = 17;
            this._SurfaceTypeLabel.Text = "Surface Type:";
            this._SurfaceTypeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _SelectFilterButton
            // 
            this._SelectFilterButton.AutoSize = true;
            this._SelectFilterButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._SelectFilterButton.Location = new System.Drawing.Point(415, 37);
            this._SelectFilterButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._SelectFilterButton.Name = "_SelectFilterButton";
            this._SelectFilterButton.Padding = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this._SelectFilterButton.Size = new System.Drawing.Size(10, 12);
            this._SelectFilterButton.TabIndex = 14;
            this._SelectFilterButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._SelectFilterButton.UseVisualStyleBackColor = true;
            this._SelectFilterButton.Click += new System.EventHandler(this._SelectFilterButton_Click);
            // 
            // _FilterNameTextBox
            // 
            this._FilterNameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._TableLayoutPanel.SetColumnSpan(this._FilterNameTextBox, 4);
            this._FilterNameTextBox.Location = new System.Drawing.Point(3, 37);
            this._FilterNameTextBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._FilterNameTextBox.Name = "_FilterNameTextBox";
            this._FilterNameTextBox.ReadOnly = true;
            this._FilterNameTextBox.Size = new System.Drawing.Size(406, 25);
            this._FilterNameTextBox.TabIndex = 13;
            this._FilterNameTextBox.Text = "{Select filter} -->";
            // 
            // _Cancel
            // 
            this._Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._Cancel.AutoSize = true;
            this._Cancel.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._Cancel.Location = new System.Drawing.Point(516, 70);
            this._Cancel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._Cancel.Name = "_Cancel";
            this._Cancel.Padding = new System.Windows.Forms.Padding(1);
            this._Cancel.Size = new System.Drawing.Size(79, 31);
            this._Cancel.TabIndex = 3;
            this._Cancel.Text = "Cancel";
            this._Cancel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._Cancel.UseVisualStyleBackColor = true;
            this._Cancel.Click += new System.EventHandler(this._Cancel_Click);
            // 
            // _Run
            // 
            this._Run.AutoSize = true;
            this._Run.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._Run.Location = new System.Drawing.Point(431, 70);
            this._Run.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._Run.Name = "_Run";
            this._Run.Padding = new System.Windows.Forms.Padding(1);
            this._Run.Size = new System.Drawing.Size(79, 31);
            this._Run.TabIndex = 2;
            this._Run.Text = "Run";
            this._Run.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._Run.UseVisualStyleBackColor = true;
            this._Run.Click += new System.EventHandler(this._Run_Click);
            // 
            // GatheringDefaultCurveFromDataForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(598, 109);
            this.Controls.Add(this._TableLayoutPanel);
            this.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.Icon = global::VELVATEC.Roadsoft.Road.Properties.Resources.detCurve;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GatheringDefaultCurveFromDataForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Default Curve Suggestions From Data";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.GatheringDefaultCurveFromDataForm_FormClosed);
            this.Load += new System.EventHandler(this.GatheringDefaultCurveFromDataForm_Load);
            this._TableLayoutPanel.ResumeLayout(false);
            this._TableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
