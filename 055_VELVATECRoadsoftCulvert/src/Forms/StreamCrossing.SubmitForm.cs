/*
 * Shows stream crossing surveys in a checkbox grid and lets the user pick which ones to submit.
 * The grid is bound through a BindingSource to the CulvertModuleManager's StreamCrossingSurveys
 * table, which the constructor builds first. Picking a saved filter in the combo box loads that
 * filter, retrieves its records and passes them to FindSurveys; "No Filter" passes a null table
 * instead. The filter link can load the culvert map layer, open the filter builder and then
 * reselect the returned filter by name. Submit removes every unchecked row and closes with
 * DialogResult.OK, so the grid ends up holding only the chosen surveys.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Xml.Serialization;

using DALRINOR.Common.Utils;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Common.DB.PCL;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Tatuk;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Core.Filter;
using System.Drawing;

namespace VELVATEC.Roadsoft.Culvert.Forms
{
    public class StreamCrossingSubmitForm : RSLDCBaseForm
    {
        /// <summary>
        /// Saved culvert filters. The view's k-th row is listed in the combo box at index k+1,
        /// after "No Filter".
        /// </summary>
        private DataView _SavedFilters;
        private ViewManager _ViewManager;
        private CulvertModuleManager _CulvertModuleManager;
        private string _FilterName;
        private CulvertFilterBuilder _CulvertFilterBuilder;
        /// <summary>
        /// ID of the chosen saved filter, or -1 when "No Filter" is selected.
        /// </summary>
        private Int16 _FilterID;
        /// <summary>
        /// State of the Select All/Select None toggle, flipped on each click.
        /// </summary>
        private bool _Check;
        private int _NumberOfSurveys;

        private System.ComponentModel.IContainer components;

        public StreamCrossingSubmitForm(ViewManager viewManager, CulvertModuleManager cman)
        {
            InitializeComponent();

            this._SubmitButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.accept;
            _ViewManager = viewManager;
            _CulvertModuleManager = cman;
            _CulvertFilterBuilder = (CulvertFilterBuilder)_CulvertModuleManager.FilterBuilder;

            // The survey table must exist before it is bound below, and the SurveyID and CulvertID
            // columns hidden next come from it.
            _CulvertModuleManager.BuildSurveysTable();

            _BindingSource.DataSource = _CulvertModuleManager.StreamCrossingSurveys;
            _SurveysDataGridView.DataSource = _BindingSource;

            _SurveysDataGridView.Columns["SurveyID"].Visible = false;
            _SurveysDataGridView.Columns["CulvertID"].Visible = false;

            // _NumberOfSurveys is still zero here; the real count is written once PopulateDataGrid
            // runs.
            _SurveysFoundLabel.Text = _NumberOfSurveys.ToString() + " Surveys Found";

            PopulateCombobox();
            // Moving the selection from none to index 0 raises SelectedIndexChanged, which runs an
            // unfiltered PopulateDataGrid.
            _SavedFiltersComboBox.SelectedIndex = 0;
        }

        private void _SavedFiltersComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (_SavedFiltersComboBox.SelectedIndex > 0)
                {
                    _FilterName = _SavedFiltersComboBox.SelectedItem.ToString();

                    // Index 0 is "No Filter", so combo index n maps to saved-filter row n-1. For
                    // example, index 2 reads the ID from Rows[1].
                    _FilterID = (Int16)_SavedFilters.Table.Rows[(int)(_SavedFiltersComboBox.SelectedIndex - 1)].Field<Int16>("ID");
                }
                else
                {
                    _FilterName = string.Empty;
                    _FilterID = -1;
                }


                PopulateDataGrid(_FilterName, _FilterID);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        //Force combobox to scroll with the list only when dropped down.
        private void _SavedFiltersComboBox_MouseWheel(object sender, MouseEventArgs e)
        {
            // A wheel turn over the closed box would otherwise change SelectedIndex and trigger a
            // full survey reload.
            if (!((ComboBox)sender).DroppedDown)
            {
                ((HandledMouseEventArgs)e).Handled = true;
            }
        }

        private void _SelectAllButton_Click(object sender, EventArgs e)
        {
            checkAll();
        }

        private void _SubmitButton_Click(object sender, EventArgs e)
        {
            bool flag = false;
            foreach (DataGridViewRow row in _SurveysDataGridView.Rows)
            {
                // Column 0 is the checkbox column; one checked row is enough to allow submission.
                if ((bool)((DataGridViewCheckBoxCell)row.Cells[0]).Value == true)
                    flag = true;
            }

            if (flag == false)
            {
                string mes = "Choose at least one survey to submit.";
                MessageBox.Show(this, mes, "Choose survey(s)", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // Walk backwards so that removing a row does not shift rows not yet visited. Going
            // forward from 0 would skip the row after each removal.
            for (int i = _SurveysDataGridView.Rows.Count - 1; i >= 0; i--)
            {
                DataGridViewRow row = _SurveysDataGridView.Rows[i];

                if ((bool)row.Cells[0].Value == false)
                    _SurveysDataGridView.Rows.Remove(row);
            }

            // Assigning DialogResult closes the modal form, with the grid now holding only the
            // checked surveys.
            DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        private void _FilterHyperLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // The filter builder works on the culvert map layer, so the layer is loaded into
                // the current view if it is missing. This happens only when the layer's table
                // exists in the database.
                if (!_ViewManager.CurrentView.MapLayers.Contains(RoadsoftLayerType.Culvert))
                {
                    if (!SqlMapLayer.LayerExists(CoreUtils.GlobalUserInfo.ConnectionInfo, SharedUtils.GetTatukLayerNameForLayer(RoadsoftLayerType.Culvert)))
                    {
                        string mes = "Culvert layer does not exist in the database.";
                        MessageBox.Show(this, mes, "Culvert Layer Does Not Exist", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }
                    VELVATEC.Roadsoft.Core.View currentView = _ViewManager.CurrentView;
                    VELVATEC.Roadsoft.Core.View.LoadBuiltInLayer(ref currentView, RoadsoftLayerType.Culvert);
                }

                Int16 id = 0;
                string n = string.Empty;

                if (!FilterBuilderForm.GetFilterIDAndName(_ViewManager.CurrentView.MapLayers[RoadsoftLayerType.Culvert], out id, out n))
                {
                    return; //user cancelled
                }
                // Rebuild the list so filters saved in the builder appear, with "No Filter" again
                // at index 0.
                _SavedFiltersComboBox.Items.Clear();
                PopulateCombobox();

                if (n != string.Empty && n != null)
                {
                    // Selecting the returned name fires SelectedIndexChanged, which loads that
                    // filter and reloads the grid.
                    _SavedFiltersComboBox.SelectedIndex = _SavedFiltersComboBox.FindStringExact(n);
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void PopulateCombobox()
        {
            try
            {
                _SavedFilters = _CulvertFilterBuilder.GetSavedFilterList();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }

            // The placeholder goes first so saved filters start at index 1, which is the offset
            // SelectedIndexChanged subtracts.
            _SavedFiltersComboBox.Items.Add("No Filter");

            foreach (DataRowView row in _SavedFilters)
            {
                _SavedFiltersComboBox.Items.Add(row.Row["ComboDesc"].ToString());          
            }
        }

        private void PopulateDataGrid(string filterName, Int16 filterIndex)
        {       
            // Controls stay disabled under a wait cursor while the search runs, so no second
            // filter change or submit can start midway.
            Cursor.Current = Cursors.WaitCursor;
            ToggleControls(false);

            //This conditional implementation builds a filter based on a users saved filter choices. 
            if (filterName.Equals(String.Empty) || filterIndex == -1)
            {
                // No filter is selected, so FindSurveys receives a null table.
                DataTable tbl = null;
                _CulvertModuleManager.FindSurveys(tbl);
            }
            else
            {
                // Load the saved filter definition by its ID, fetch the records it matches and
                // pass that table to FindSurveys.
                _CulvertFilterBuilder.Load(filterIndex);
                DataTable tbl = _CulvertFilterBuilder.RetrieveRecords();
                _CulvertModuleManager.FindSurveys(tbl);
            }
                        
            // Column settings are reapplied after each search, so users cannot edit the survey
            // details shown.
            _SurveysDataGridView.Columns["SurveyDate"].ReadOnly = true;
            _SurveysDataGridView.Columns["PRNo"].ReadOnly = true;
            _SurveysDataGridView.Columns["RoadName"].ReadOnly = true;
            _SurveysDataGridView.Columns["Milepoint"].ReadOnly = true;
            _SurveysDataGridView.Columns["WaterwayName"].ReadOnly = true;
            _SurveysDataGridView.Columns["SurveyID"].Visible = false;
            _SurveysDataGridView.Columns["CulvertID"].Visible = false;

            // AllowUserToAddRows is false, so Rows.Count includes no blank new-row entry and
            // equals the number of surveys listed.
            _NumberOfSurveys = _SurveysDataGridView.Rows.Count;
            _SurveysFoundLabel.Text = _NumberOfSurveys.ToString() + " Surveys Found";
          
            ToggleControls(true);
            Cursor.Current = Cursors.Default;
        }

        private void checkAll()
        {
            // The first click checks every row and relabels the button "Select None"; the next
            // click unchecks every row and restores "Select All".
            _Check = !_Check;

            foreach (DataGridViewRow row in _SurveysDataGridView.Rows)
            {
                DataGridViewCheckBoxCell c = (DataGridViewCheckBoxCell)row.Cells[0];

                if (_Check == true)
                {
                    c.Value = true;
                    _SelectAllButton.Text = "Select None";
                }
                else
                {
                    c.Value = false;
                    _SelectAllButton.Text = "Select All";
                }
            }
        }

        /// <summary>
        /// Enables or disables every interactive control together, around the survey search.
        /// </summary>
        private void ToggleControls(bool enabled)
        {
            _SurveysDataGridView.Enabled = enabled;
            _SubmitButton.Enabled = enabled;
            _SavedFiltersComboBox.Enabled = enabled;
            _FilterHyperLink.Enabled = enabled;
            _SelectAllButton.Enabled = enabled;
        }

        #region Windows Form Designer generated code
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out a five-column table. The grid spans all columns in the first row, and the fixed
        /// 30-pixel second row holds the combo box, filter link, count label, Select All and Submit
        /// in that order. The label's column takes the spare width.
        /// </summary>
        private void InitializeComponent()
        {
            this._SavedFiltersComboBox = new System.Windows.Forms.ComboBox();
            this._SurveysDataGridView = new System.Windows.Forms.DataGridView();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this._SubmitButton = new System.Windows.Forms.Button();
            this._SelectAllButton = new System.Windows.Forms.Button();
            this._SurveysFoundLabel = new System.Windows.Forms.Label();
            this._FilterHyperLink = new System.Windows.Forms.LinkLabel();
            ((System.ComponentModel.ISupportInitialize)(this._SurveysDataGridView)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _SavedFiltersComboBox
            // 
            this._SavedFiltersComboBox.FormattingEnabled = true;
            this._SavedFiltersComboBox.Location = new System.Drawing.Point(3, 406);
            this._SavedFiltersComboBox.Name = "_SavedFiltersComboBox";
            this._SavedFiltersComboBox.Size = new System.Drawing.Size(211, 21);
            this._SavedFiltersComboBox.TabIndex = 1;
            this._SavedFiltersComboBox.SelectedIndexChanged += new System.EventHandler(this._SavedFiltersComboBox_SelectedIndexChanged);
            this._SavedFiltersComboBox.MouseWheel += new System.Windows.Forms.MouseEventHandler(this._SavedFiltersComboBox_MouseWheel);
            // 
            // _SurveysDataGridView
            // 
            this._SurveysDataGridView.AllowUserToAddRows = false;
            this._SurveysDataGridView.AllowUserToDeleteRows = false;
            this._SurveysDataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this._SurveysDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.tableLayoutPanel1.SetColumnSpan(this._SurveysDataGridView, 5);
            this._SurveysDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._SurveysDataGridView.Location = new System.Drawing.Point(3, 3);
            this._SurveysDataGridView.Name = "_SurveysDataGridView";
            this._SurveysDataGridView.RowHeadersVisible = false;
            this._SurveysDataGridView.Size = new System.Drawing.Size(576, 397);
            this._SurveysDataGridView.TabIndex = 0;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 5;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this._SavedFiltersComboBox, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this._SurveysDataGridView, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this._SubmitButton, 4, 1);
            this.tableLayoutPanel1.Controls.Add(this._SelectAllButton, 3, 1);
            this.tableLayoutPanel1.Controls.Add(this._SurveysFoundLabel, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this._FilterHyperLink, 1, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(582, 433);
            this.tableLayoutPanel1.TabIndex = 3;
            // 
            // _SubmitButton
            // 
            this._SubmitButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._SubmitButton.AutoSize = true;
            this._SubmitButton.Location = new System.Drawing.Point(514, 406);
            this._SubmitButton.Name = "_SubmitButton";
            this._SubmitButton.Size = new System.Drawing.Size(65, 23);
            this._SubmitButton.TabIndex = 3;
            this._SubmitButton.Text = "Submit";
            this._SubmitButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._SubmitButton.UseVisualStyleBackColor = true;
            this._SubmitButton.Click += new System.EventHandler(this._SubmitButton_Click);
            // 
            // _SelectAllButton
            // 
            this._SelectAllButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._SelectAllButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._SelectAllButton.Location = new System.Drawing.Point(447, 406);
            this._SelectAllButton.Name = "_SelectAllButton";
            this._SelectAllButton.Size = new System.Drawing.Size(61, 23);
            this._SelectAllButton.TabIndex = 2;
            this._SelectAllButton.Text = "Select All";
            this._SelectAllButton.UseVisualStyleBackColor = true;
            this._SelectAllButton.Click += new System.EventHandler(this._SelectAllButton_Click);
            // 
            // _SurveysFoundLabel
            // 
            this._SurveysFoundLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left)));
            this._SurveysFoundLabel.AutoSize = true;
            this._SurveysFoundLabel.Location = new System.Drawing.Point(328, 411);
            this._SurveysFoundLabel.Name = "_SurveysFoundLabel";
            this._SurveysFoundLabel.Size = new System.Drawing.Size(35, 13);
            this._SurveysFoundLabel.TabIndex = 5;
            this._SurveysFoundLabel.Text = "label1";
            this._SurveysFoundLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // _FilterHyperLink
            // 
            this._FilterHyperLink.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left)));
            this._FilterHyperLink.AutoSize = true;
            this._FilterHyperLink.Location = new System.Drawing.Point(220, 411);
            this._FilterHyperLink.Name = "_FilterHyperLink";
            this._FilterHyperLink.Size = new System.Drawing.Size(102, 13);
            this._FilterHyperLink.TabIndex = 4;
            this._FilterHyperLink.TabStop = true;
            this._FilterHyperLink.Text = "Open Filter Builder...";
            this._FilterHyperLink.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._FilterHyperLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._FilterHyperLink_LinkClicked);
            // 
            // StreamCrossingSubmitForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(582, 433);
            this.Controls.Add(this.tableLayoutPanel1);
            this.MinimizeBox = false;
            this.Name = "StreamCrossingSubmitForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Send Stream Crossing Survey(s)";
            ((System.ComponentModel.ISupportInitialize)(this._SurveysDataGridView)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Connects the grid to the survey table assigned in the constructor.
        /// </summary>
        private BindingSource _BindingSource = new BindingSource();

        private ComboBox _SavedFiltersComboBox;
        private DataGridView _SurveysDataGridView;
        private TableLayoutPanel tableLayoutPanel1;
        private Button _SelectAllButton;
        private Button _SubmitButton;
        private Label _SurveysFoundLabel;
        private LinkLabel _FilterHyperLink;
    }
}
