/*
 * Shows the signal device library in a grid and lets the user filter it, pick one entry, and add,
 * edit or delete entries as module permissions allow. The constructor chosen sets the mode. Given
 * a Signal, confirming writes the chosen row's ID, device and category text into it. Given a
 * DeviceCategory and a copy count, confirming fills that category and the copies box is shown;
 * with neither, Form_Shown builds a category from the first row. PopulateGrid reloads the whole
 * table and then runs FilterTheList, which hides rows and picks the current cell, so add, edit and
 * delete all end by reloading the combo and then the grid.
 */
using DALRINOR.Common.ExceptionHandling;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Roadsoft.Shared.PCL;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using VELVATEC.Common.DB.DALUtils;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.TrafficSignal.OM;
using DALRINOR.Common.DB.PCL;
using DALRINOR.WinForms.Controls;


namespace VELVATEC.Roadsoft.TrafficSignal
{
    /// <summary>
    /// Form to display list of Device Categories
    /// </summary>
    class DeviceCategoryListForm : RSLDCBaseForm
    {
        #region Private Variables

        /// <summary>
        /// Set only by the signal constructor; OK writes the chosen device into it, and whether it
        /// is null is how OK tells the two selection modes apart.
        /// </summary>
        private Signal _Signal;
        /// <summary>
        /// Category the grid tries to select on first show and the one OK fills when no signal was
        /// given; null after the parameterless constructor until Form_Shown builds one from the
        /// first row.
        /// </summary>
        private DeviceCategory _DevCat;
        /// <summary>
        /// True when the user lacks update-and-delete rights on the traffic signal module;
        /// Form_Load then disables New, Edit and Delete.
        /// </summary>
        private bool _ReadOnly;
        /// <summary>
        /// Sentinel first entry of the filter combo; FilterTheList compares the selected item with
        /// it to decide that no category restriction applies.
        /// </summary>
        internal const string ALLCATEGORIES = "All Categories";

        #endregion

        #region Public Variables

        /// <summary>
        /// Number of copies the caller reads back after the dialog; zero hides the copies box, and
        /// once the box is edited the handler keeps this at 1 or more, with the box limited to one
        /// character.
        /// </summary>
        public byte _Copies;

        #endregion

        #region Public Constructors

        /// <summary>
        /// Default constructor (silly IDE)
        /// </summary>
        public DeviceCategoryListForm()
        {
            // The controls only exist after this call, so the button images and grid settings
            // below must come after it.
            InitializeComponent();

            this._CancelButton.Image = Shared.Properties.Resources.cancel;
            this._OKButton.Image = Shared.Properties.Resources.accept;
            this._EditButton.Image = Shared.Properties.Resources.edit;
            this._NewButton.Image = Shared.Properties.Resources.add;
            this._DeleteButton.Image = Shared.Properties.Resources.delete;

            // Keeps the grid from creating its own columns from the bound table, so only the
            // designer columns and their order apply, which the fixed cell indices in the handlers
            // depend on.
            _DeviceGrid.AutoGenerateColumns = false;
            _DeviceGrid.RowHeadersVisible = false;

            DALRINOR.WinForms.Controls.Utilities.SetDataGridViewDefaults(this._DeviceGrid);

            _ReadOnly = false;
            // Any permission level other than UpdateDelete makes the form read-only.
            if (CoreUtils.GlobalUserInfo[RoadsoftModuleType.TrafficSignal] != ModulePermissions.UpdateDelete)
                _ReadOnly = true;
        }

        /// <summary>
        /// Constructor used when selecting a signal device category
        /// </summary>
        /// <param name="signal"></param>
        public DeviceCategoryListForm(Signal signal)
            : this()
        {
            _Signal = signal;
            // Starts from the signal's current device ID so Form_Shown can select that row; a copy
            // count of zero keeps the copies box hidden.
            _DevCat = new DeviceCategory(_Signal.DeviceID);
            _Copies = 0;
        }


        /// <summary>
        /// Constructor used when selecting a signal campus sign
        /// </summary>
        /// <param name="devcat">The category to show as selected in the grid</param>
        /// <param name="copies">The number of copies to add to the campus site</param>
        public DeviceCategoryListForm(DeviceCategory devcat, byte copies)
            : this()
        {
            // The caller's object is filled in place by OK, so the caller reads the choice back
            // from it.
            _DevCat = devcat;
            _Copies = copies;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Cancel the selection of the device category and close the form
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _CancelButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Delete the selected device category
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _DeleteButton_Click(object sender, EventArgs e)
        {
            try
            {
                // No current row, for instance when the filter hid every row, stops here with a
                // warning.
                if (this._DeviceGrid.CurrentRow == null)
                {
                    MessageBox.Show(this, "Select a type of signal to delete.", "Delete Signal Type", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // Cell 1 is the signal description; the row whose description is Undefined may
                // never be deleted.
                if (this._DeviceGrid.Rows[this._DeviceGrid.CurrentRow.Index].Cells[1].Value.ToString() == "Undefined")
                {
                    MessageBox.Show(this, "Undefined entry must stay.", "Cannot Delete Undefined", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // Cell 3 is the category description, compared without case; deleting a pole entry
                // is refused when the pole query returns one row or none, so at least one pole
                // category remains for assigning signals.
                if (this._DeviceGrid.Rows[this._DeviceGrid.CurrentRow.Index].Cells[3].Value.ToString().ToLower() == "pole")
                {
                    // get count of how many pole categories currently exist
                    using (DataTable dtCategoryDescr = DAL.Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "SIGNAL_GetCategoryDescr_Pole"))
                    { 
                    if (dtCategoryDescr.Rows.Count <= 1)
                    {
                        MessageBox.Show(this, "Must have a Pole category to assign signals.", "Cannot Delete Last Pole Category", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    }

                    // if we have more than 1 pole category, it is safe to delete this one, unless it is inUse
                }


                // The confirmation shows the signal description and the category of the row about
                // to be removed.
                if (MessageBox.Show(this, "Delete the selected Signal Type:\n\n" +
                                                this._DeviceGrid.Rows[this._DeviceGrid.CurrentRow.Index].Cells[1].Value +
                                                    "\n" +
                                                this._DeviceGrid.Rows[this._DeviceGrid.CurrentRow.Index].Cells[3].Value,
                                  "Delete Signal Type?", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                {
                    // The using block disposes the connection even when the procedure throws and
                    // the inner catch rethrows.
                    using(var connection = OM.DAL.OMDAL.ConnectionProvider.CreateConnection(true))
                    {
                        connection.Open();
                    try
                    {

                        List<IDbDataParameter> outParameters = new List<IDbDataParameter>();
                        // The stored procedure reports through this bit output whether it removed
                        // the row; the form does no usage check of its own.
                        SqlParameter @IsDeleted = new SqlParameter("@IsDeleted", SqlDbType.Bit);
                        @IsDeleted.Direction = ParameterDirection.Output;
                            outParameters.Add(@IsDeleted);

                        // Cell 8 holds the device ID, passed as @Code.
                        Procs.ExecuteNonQueryWithOutput(connection, "zlkSIGNAL_Device_Delete", outParameters,
                                                                new object[] {
                                                        "@Code", this._DeviceGrid.Rows[this._DeviceGrid.CurrentRow.Index].Cells[8].Value 
                                });

                            // Read only after the call returns; false means the procedure kept the
                            // row because it is in use.
                            bool _IsDeleted = (bool)@IsDeleted.Value;
                        connection.Close();
                        if (!_IsDeleted)
                        {
                            MessageBox.Show(this, "This signal type is currently in use and unable to be deleted.", "Delete Failed", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                        }
                        // Both the filter list and the grid are reloaded whether or not the row
                        // was removed; -1 lets FilterTheList select the first visible row, and the
                        // combo reload resets the filter to All Categories.
                        LoadSearchCombo();
                        PopulateGrid(-1);

                    }
                    catch (Exception ex)
                    {
                        // Wraps any failure in a module exception; the outer catch then shows it
                        // to the user, so nothing propagates out of the click handler.
                        throw new TrafficSignalOMException("Failed deleting traffic signal type from the database.", ex);
                    }
                }
                }

            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        /// <summary>
        /// Edit the selected device category
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _EditButton_Click(object sender, EventArgs e)
        {
            try
            {
                if (this._DeviceGrid.CurrentRow == null)
                {
                    MessageBox.Show(this, "Select a type of signal to edit.", "Edit Signal Type", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // The Undefined row cannot be edited either.
                if (this._DeviceGrid.Rows[this._DeviceGrid.CurrentRow.Index].Cells[1].Value.ToString() == "Undefined")
                {
                    MessageBox.Show(this, "Undefined entry must stay.", "Cannot Change Undefined", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // Editing a pole entry is blocked under the same one-or-fewer pole rows test used
                // by delete, with the same message.
                if (this._DeviceGrid.Rows[this._DeviceGrid.CurrentRow.Index].Cells[3].Value.ToString().ToLower() == "pole")
                {
                    // get count of how many pole categories currently exist
                    using (DataTable dtCategoryDescr = DAL.Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "SIGNAL_GetCategoryDescr_Pole"))
                    { 
                    if (dtCategoryDescr.Rows.Count <= 1)
                    {
                        MessageBox.Show(this, "Must have a Pole category to assign signals.", "Cannot Delete Last Pole Category", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }
                }

                // Cell 8 must hold a boxed short, since an unboxing cast to short fails for any
                // other boxed type such as int.
                short code = (short)this._DeviceGrid.Rows[this._DeviceGrid.CurrentRow.Index].Cells[8].Value;
                // The row index is kept so the grid reselects the same position after the reload,
                // e.g. editing row 4 reselects row 4 if that row is still visible.
                int index = this._DeviceGrid.CurrentRow.Index;

                // ActivityForm does the editing and saving; this form only reloads afterwards,
                // whatever result the dialog returned.
                using (ActivityForm EditForm = new ActivityForm(ActivityFormLoad.DeviceEdit, code))
                {
                    EditForm.ShowDialog(this);
                }

                LoadSearchCombo();

                PopulateGrid(index);

            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        /// <summary>
        /// Create a new device category
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _NewButton_Click(object sender, EventArgs e)
        {
            try
            {
                // The new entry form is seeded with the current category's device ID.
                using (ActivityForm NewForm = new ActivityForm(ActivityFormLoad.DeviceAdd, _DevCat.DeviceID))
                {
                    NewForm.ShowDialog(this);
                }
                LoadSearchCombo();

                PopulateGrid(-1);
                // After the reload, selection moves to the row with the largest code in the device
                // table.
                SetGridPosition();
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }
        
        /// <summary>
        /// Confirm the selection of the device category and close the form
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _OKButton_Click(object sender, EventArgs e)
        {
            try
            {
                // With no current row OK does nothing and the form stays open.
                if (this._DeviceGrid.CurrentRow == null)
                    return;

                // No signal means campus mode, where every column of the row is copied into the
                // category object.
                if (_Signal == null)
                {   // selecting campus site category
                    _DevCat.DeviceID = (short)this._DeviceGrid.Rows[this._DeviceGrid.CurrentRow.Index].Cells[8].Value;
                    _DevCat.Device = this._DeviceGrid.Rows[this._DeviceGrid.CurrentRow.Index].Cells[1].Value.ToString();
                    _DevCat.Category = this._DeviceGrid.Rows[this._DeviceGrid.CurrentRow.Index].Cells[3].Value.ToString();
                    _DevCat.CatAbbrev = this._DeviceGrid.Rows[this._DeviceGrid.CurrentRow.Index].Cells[4].Value.ToString();
                    _DevCat.DevAbbrev = this._DeviceGrid.Rows[this._DeviceGrid.CurrentRow.Index].Cells[2].Value.ToString();
                    // Cells 5 to 7 are the checkbox flags and must hold bools for these casts.
                    _DevCat.LensApplies = (bool)this._DeviceGrid.Rows[this._DeviceGrid.CurrentRow.Index].Cells[5].Value;
                    _DevCat.DirFacesApplies = (bool)this._DeviceGrid.Rows[this._DeviceGrid.CurrentRow.Index].Cells[6].Value;
                    _DevCat.TimingApplies = (bool)this._DeviceGrid.Rows[this._DeviceGrid.CurrentRow.Index].Cells[7].Value;
                }
                else
                {   // selecting traffic signal category
                    // Signal mode stores only the device ID and the two description texts.
                    _Signal.DeviceID = (short)this._DeviceGrid.Rows[this._DeviceGrid.CurrentRow.Index].Cells[8].Value;
                    _Signal.DeviceDescr = this._DeviceGrid.Rows[this._DeviceGrid.CurrentRow.Index].Cells[1].Value.ToString();
                    _Signal.CategoryDescr = this._DeviceGrid.Rows[this._DeviceGrid.CurrentRow.Index].Cells[3].Value.ToString();
                }
                // Closes without setting DialogResult; the choice travels back through the objects
                // filled above.
                Close();
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        /// <summary>
        /// Sort device category table by column that was clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _DeviceGrid_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                // A header click re-runs the filter with -1, which reselects the first visible row
                // by its index.
                FilterTheList(-1);
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        /// <summary>
        /// Fires when we load this form, fill device category combo box with all device categories
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Form_Load(object sender, EventArgs e)
        {
            // The combo is filled before the grid has any rows; the SelectedIndexChanged this
            // raises filters an empty grid, and the grid itself is filled in Form_Shown.
            LoadSearchCombo();

            //make side to apply copies invisible if not adding new sign with number of copies
            if (_Copies == 0)
            {
                // A zero copy count means the caller adds no copies, so the box and its label are
                // hidden and the box disabled.
                lblCopies.Visible = false;
                textboxCopies.Visible = false;
                textboxCopies.Enabled = false;
            }

            if (_DevCat == null)
            {   // if we don't have a current category make sure we are starting the user out on the OK button being disabled.
                // Only the parameterless constructor leaves the category null here, and in that
                // mode OK starts disabled.
                _OKButton.Enabled = false;
            }

            //disable the New, Edit, and Delete buttons if user doesn't have correct permissions
            if (_ReadOnly) 
            {
                _NewButton.Enabled = false;
                _EditButton.Enabled = false;
                _DeleteButton.Enabled = false;
            }
        }

        private void Form_Shown(object sender, EventArgs e)
        {
            try
            {
                // The grid is loaded here rather than in Load, and FilterTheList then selects the
                // first visible row.
                PopulateGrid(-1);

                if (_DevCat == null)
                {
                    // With no category given, the first row's device ID seeds one; a value that
                    // does not parse leaves ID 0.
                    short deviceID = 0;
                    short.TryParse(_DeviceGrid.Rows[0].Cells[8].Value.ToString(), out deviceID);
                    _DevCat = new DeviceCategory(deviceID);
                }

                // find the row in the grid that we are looking for
                for (int i = 0; (i < _DeviceGrid.Rows.Count) && (_DevCat != null) && (_DevCat.DeviceID > 0); i++)
                {
                    // Looks for the row whose device ID matches the category; the search is
                    // skipped when that ID is 0 or less.
                    if ((short)_DeviceGrid.Rows[i].Cells[8].Value == _DevCat.DeviceID)
                    {
                        _DeviceGrid.CurrentCell = _DeviceGrid.Rows[i].Cells[1];
                        // Setting i to the last index makes the loop's i++ end it after the first
                        // match.
                        i = _DeviceGrid.Rows.Count - 1;
                    }
                }

                // Falls back to the first row when nothing ended up current.
                if (_DeviceGrid.RowCount > 0 && _DeviceGrid.CurrentCell == null)
                    _DeviceGrid.CurrentCell = _DeviceGrid.Rows[0].Cells[1];
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        /// <summary>
        /// Fires when the selected index in the combo box changes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _SearchCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Each change of category re-filters and selects the first visible row.
                FilterTheList(-1);
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        /// <summary>
        /// Fires when the text in the search text box changes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _SearchTextBox_Search(object sender, EventArgs e)
        {
            try
            {
                // Each search event re-filters with the new text against the signal descriptions.
                FilterTheList(-1);
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        /// <summary>
        /// Fires when the copies text changes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textboxCopies_TextChanged(object sender, EventArgs e)
        {
            // An empty box counts as one copy but is left empty so the user can type a new digit.
            if (this.textboxCopies.Text.Length == 0)
            {
                _Copies = 1;
                return;
            }

            int n = 0;

            // The box takes one character, so n is 0 to 9 when typed; a non-digit fails TryParse
            // and also gives 0.
            Int32.TryParse(this.textboxCopies.Text.ToString(), out n);
            if (n == 0)
            {
                _Copies = 1;
                // A 0 or a non-digit is replaced with 1; setting Text raises this handler again,
                // which then parses 1.
                this.textboxCopies.Text = "1";
                return;
            }
            else
                _Copies = (byte)n;
        }

        /// <summary>
        /// Filter the device category grid based on the search combo box
        /// and the search text if there is any.
        /// </summary>
        /// <param name="setToRow"></param>
        private void FilterTheList(int setToRow)
        {
            try
            {
                string category = _SearchCombo.SelectedItem.ToSafeString();
                string search = _SearchTextBox.Text.ToSafeString().ToLower();

                // Clearing the current cell first lets rows be hidden, since a data-bound grid
                // will not hide the row at its current position.
                _DeviceGrid.CurrentCell = null;
                foreach (DataGridViewRow row in _DeviceGrid.Rows)
                {
                    // Every row starts hidden and is shown only by one of the rules below; when
                    // setToRow came in as -1 it takes the index of the first row shown.
                    row.Visible = false;

                    // With All Categories and no search text every row is shown.
                    if ((category == ALLCATEGORIES) && (search.Length == 0))
                    {   // all categories, insert all the devices in the grid
                        row.Visible = true;
                        if (setToRow == -1)
                            setToRow = row.Index;
                    }

                    // Category match on cell 3 without case; search text then narrows by signal
                    // description in cell 1, e.g. category Pole with search ped keeps pole rows
                    // whose description contains ped.
                    if (row.Cells[3].Value.ToSafeString().ToLower().Equals(category.ToLower()))
                    {   // found a device in the correct category, if there is no search text, put in the grid
                        if (search.Length > 0)
                        {
                            if (row.Cells[1].Value.ToSafeString().ToLower().Contains(search))
                            {
                                row.Visible = true;
                                if (setToRow == -1)
                                    setToRow = row.Index;
                            }
                        }
                        else
                        {
                            row.Visible = true;
                            if (setToRow == -1)
                                setToRow = row.Index;
                        }
                    }
                    else if (category == ALLCATEGORIES)
                    {   // we have all the categories, insert all the devices in the grid when no search text else check for search text and insert those
                        // matching the search text
                        if ((search.Length > 0) && row.Cells[1].Value.ToSafeString().ToLower().Contains(search))
                        {
                            // With All Categories and search text, a row is shown when its
                            // description contains the text, whatever its category.
                            row.Visible = true;
                            if (setToRow == -1)
                                setToRow = row.Index;
                        }
                    }
                }

                // Still -1 here means no row matched, so nothing is selected.
                if (setToRow == -1)
                    return;

                // A caller-given index, such as the edited row, is selected only if that row is
                // still visible; any exception raised here is shown by the catch below.
                if ((_DeviceGrid.RowCount > 0) && (_DeviceGrid.Rows[setToRow].Cells[1].Visible))
                {
                    _DeviceGrid.CurrentCell = _DeviceGrid.Rows[setToRow].Cells[1];
                }
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Set the current cell to the most recently added device category
        /// </summary>
        public void SetGridPosition()
        {
            // Takes the largest code in the device table directly from the database, independent
            // of the filter.
            short code = Convert.ToInt16(DAL.Inline.GetScalar(CoreUtils.GlobalUserInfo.ConnectionInfo, "Select Max(code) from zlkSIGNAL_Device"));

            // The condition code > 0 skips the search when no positive code exists; on a match the
            // row is selected only if the filter left it visible, and setting i ends the loop.
            for (int i = 0; i <= (_DeviceGrid.Rows.Count - 1) && (code > 0); i++)
            {
                if ((short)_DeviceGrid.Rows[i].Cells[8].Value == code)
                {
                    if (_DeviceGrid.Rows[i].Cells[1].Visible)
                        _DeviceGrid.CurrentCell = _DeviceGrid.Rows[i].Cells[1];
                    i = _DeviceGrid.Rows.Count - 1;
                }
            }
        }

        /// <summary>
        /// Load all the device categories into the combo box
        /// </summary>
        private void LoadSearchCombo()
        {
            try
            {
                // Clearing and re-adding keeps the list in step with categories added or removed
                // by the edit dialogs.
                if (_SearchCombo.Items.Count > 0)
                    _SearchCombo.Items.Clear();

                // The sentinel is index 0, so SelectedIndex 0 below resets the filter to all
                // categories and, coming from -1 after the clear, raises SelectedIndexChanged,
                // which re-filters the grid.
                _SearchCombo.Items.Add(ALLCATEGORIES);
                // load up search combo box
                foreach (DataRow dr in DAL.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "SELECT distinct CatDescription FROM zlkSIGNAL_Device Where CatDescription<>'Undefined' ORDER BY CatDescription").Rows)
                {
                    // The query leaves out Undefined, so that row can be seen only under All
                    // Categories.
                    _SearchCombo.Items.Add(dr["CatDescription"].ToSafeString());
                }

                _SearchCombo.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        /// <summary>
        /// Populate the device category grid
        /// </summary>
        /// <param name="setToRow"></param>
        private void PopulateGrid(int setToRow)
        {
            // Detaching first drops the old binding before the new table is bound, and
            // FilterTheList then applies visibility and selection to the fresh rows.
            _DeviceGrid.DataSource = null;

            DataTable dtGridInfo = null;

            // The whole list is fetched again on each call; filtering happens only inside the
            // grid.
            dtGridInfo = DAL.Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "zlkSIGNAL_Device_List");
            
            _DeviceGrid.DataSource = dtGridInfo;

            FilterTheList(setToRow);
        }

        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.Button _CancelButton;
        private System.Windows.Forms.Button _OKButton;
        private System.Windows.Forms.Button _EditButton;
        private System.Windows.Forms.Button _NewButton;
        private System.Windows.Forms.Button _DeleteButton;
        /// <summary>
        /// The cell indices used by the handlers follow the order in which InitializeComponent adds
        /// the columns; reordering them there changes what each index reads.
        /// </summary>
        private System.Windows.Forms.DataGridView _DeviceGrid;
        private System.Windows.Forms.TableLayoutPanel _TableLayoutPanel;
        private System.Windows.Forms.Label label_search;
        private System.Windows.Forms.ComboBox _SearchCombo;
        private SearchTextBox _SearchTextBox;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn6;
        private System.Windows.Forms.Label lblCopies;
        private System.Windows.Forms.TextBox textboxCopies;
        /// <summary>
        /// Column 0, hidden, and read by no handler.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn Instances;
        private System.Windows.Forms.DataGridViewTextBoxColumn SignalDescription;
        private System.Windows.Forms.DataGridViewTextBoxColumn SignalAbbreviation;
        private System.Windows.Forms.DataGridViewTextBoxColumn CategoryDescription;
        private System.Windows.Forms.DataGridViewTextBoxColumn CategoryAbbreviation;
        private System.Windows.Forms.DataGridViewCheckBoxColumn LensApplies;
        private System.Windows.Forms.DataGridViewCheckBoxColumn DirFacesApplies;
        private System.Windows.Forms.DataGridViewCheckBoxColumn TimingApplies;
        /// <summary>
        /// Column 8, hidden; the handlers cast its value to short.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn DeviceID;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Designer components are disposed only on an explicit Dispose, not when called from a
            // finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DeviceCategoryListForm));
            this._CancelButton = new System.Windows.Forms.Button();
            this._OKButton = new System.Windows.Forms.Button();
            this._EditButton = new System.Windows.Forms.Button();
            this._NewButton = new System.Windows.Forms.Button();
            this._DeleteButton = new System.Windows.Forms.Button();
            this._DeviceGrid = new System.Windows.Forms.DataGridView();
            this.Instances = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SignalDescription = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SignalAbbreviation = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CategoryDescription = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CategoryAbbreviation = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.LensApplies = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.DirFacesApplies = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.TimingApplies = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.DeviceID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._SearchTextBox = new SearchTextBox();
            this._SearchCombo = new System.Windows.Forms.ComboBox();
            this.label_search = new System.Windows.Forms.Label();
            this.textboxCopies = new System.Windows.Forms.TextBox();
            this.lblCopies = new System.Windows.Forms.Label();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this._DeviceGrid)).BeginInit();
            this._TableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _CancelButton
            // 
            this._CancelButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._CancelButton.AutoSize = true;
            this._CancelButton.Location = new System.Drawing.Point(816, 519);
            this._CancelButton.Margin = new System.Windows.Forms.Padding(1, 3, 1, 3);
            this._CancelButton.Name = "_CancelButton";
            this._CancelButton.Padding = new System.Windows.Forms.Padding(1);
            this._CancelButton.Size = new System.Drawing.Size(69, 28);
            this._CancelButton.TabIndex = 10;
            this._CancelButton.Text = "&Cancel";
            this._CancelButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._CancelButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._CancelButton.UseVisualStyleBackColor = true;
            this._CancelButton.Click += new System.EventHandler(this._CancelButton_Click);
            // 
            // _OKButton
            // 
            this._OKButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._OKButton.AutoSize = true;
            this._OKButton.Location = new System.Drawing.Point(740, 519);
            this._OKButton.Margin = new System.Windows.Forms.Padding(1, 3, 1, 3);
            this._OKButton.Name = "_OKButton";
            this._OKButton.Padding = new System.Windows.Forms.Padding(1);
            this._OKButton.Size = new System.Drawing.Size(74, 28);
            this._OKButton.TabIndex = 9;
            this._OKButton.Text = "&Confirm";
            this._OKButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._OKButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._OKButton.UseVisualStyleBackColor = true;
            this._OKButton.Click += new System.EventHandler(this._OKButton_Click);
            // 
            // _EditButton
            // 
            this._EditButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._EditButton.AutoSize = true;
            this._EditButton.Location = new System.Drawing.Point(887, 64);
            this._EditButton.Margin = new System.Windows.Forms.Padding(1, 3, 1, 3);
            this._EditButton.Name = "_EditButton";
            this._EditButton.Padding = new System.Windows.Forms.Padding(1);
            this._EditButton.Size = new System.Drawing.Size(69, 28);
            this._EditButton.TabIndex = 5;
            this._EditButton.Text = "&Edit";
            this._EditButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._EditButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._EditButton.UseVisualStyleBackColor = true;
            this._EditButton.Click += new System.EventHandler(this._EditButton_Click);
            // 
            // _NewButton
            // 
            this._NewButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._NewButton.AutoSize = true;
            this._NewButton.Location = new System.Drawing.Point(887, 30);
            this._NewButton.Margin = new System.Windows.Forms.Padding(1, 3, 1, 3);
            this._NewButton.Name = "_NewButton";
            this._NewButton.Padding = new System.Windows.Forms.Padding(1);
            this._NewButton.Size = new System.Drawing.Size(69, 28);
            this._NewButton.TabIndex = 4;
            this._NewButton.Text = "&New";
            this._NewButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._NewButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._NewButton.UseVisualStyleBackColor = true;
            this._NewButton.Click += new System.EventHandler(this._NewButton_Click);
            // 
            // _DeleteButton
            // 
            this._DeleteButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._DeleteButton.AutoSize = true;
            this._DeleteButton.Location = new System.Drawing.Point(887, 98);
            this._DeleteButton.Margin = new System.Windows.Forms.Padding(1, 3, 1, 3);
            this._DeleteButton.Name = "_DeleteButton";
            this._DeleteButton.Padding = new System.Windows.Forms.Padding(1);
            this._DeleteButton.Size = new System.Drawing.Size(69, 28);
            this._DeleteButton.TabIndex = 6;
            this._DeleteButton.Text = "&Delete";
            this._DeleteButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._DeleteButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._DeleteButton.UseVisualStyleBackColor = true;
            this._DeleteButton.Click += new System.EventHandler(this._DeleteButton_Click);
            // 
            // _DeviceGrid
            // 
            this._DeviceGrid.AllowUserToAddRows = false;
            this._DeviceGrid.AllowUserToDeleteRows = false;
            this._DeviceGrid.AllowUserToResizeRows = false;
            this._DeviceGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.DisplayedCells;
            this._DeviceGrid.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCells;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this._DeviceGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this._DeviceGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Instances,
            this.SignalDescription,
            this.SignalAbbreviation,
            this.CategoryDescription,
            this.CategoryAbbreviation,
            this.LensApplies,
            this.DirFacesApplies,
            this.TimingApplies,
            this.DeviceID});
            this._TableLayoutPanel.SetColumnSpan(this._DeviceGrid, 7);
            this._DeviceGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._DeviceGrid.Location = new System.Drawing.Point(3, 30);
            this._DeviceGrid.MultiSelect = false;
            this._DeviceGrid.Name = "_DeviceGrid";
            this._DeviceGrid.ReadOnly = true;
            this._DeviceGrid.RowHeadersWidth = 21;
            this._TableLayoutPanel.SetRowSpan(this._DeviceGrid, 4);
            this._DeviceGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._DeviceGrid.Size = new System.Drawing.Size(880, 483);
            this._DeviceGrid.TabIndex = 3;
            this._DeviceGrid.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this._DeviceGrid_ColumnHeaderMouseClick);
            // 
            // Instances
            // 
            this.Instances.DataPropertyName = "Instances";
            this.Instances.Frozen = true;
            this.Instances.HeaderText = "Instances";
            this.Instances.Name = "Instances";
            this.Instances.ReadOnly = true;
            this.Instances.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Instances.Visible = false;
            this.Instances.Width = 78;
            // 
            // SignalDescription
            // 
            this.SignalDescription.DataPropertyName = "SignalDescription";
            this.SignalDescription.HeaderText = "Signal Description";
            this.SignalDescription.Name = "SignalDescription";
            this.SignalDescription.ReadOnly = true;
            this.SignalDescription.Width = 117;
            // 
            // SignalAbbreviation
            // 
            this.SignalAbbreviation.DataPropertyName = "SignalAbbreviation";
            this.SignalAbbreviation.HeaderText = "Signal Abbreviation";
            this.SignalAbbreviation.Name = "SignalAbbreviation";
            this.SignalAbbreviation.ReadOnly = true;
            this.SignalAbbreviation.Width = 123;
            // 
            // CategoryDescription
            // 
            this.CategoryDescription.DataPropertyName = "CategoryDescription";
            this.CategoryDescription.HeaderText = "Category Description";
            this.CategoryDescription.Name = "CategoryDescription";
            this.CategoryDescription.ReadOnly = true;
            this.CategoryDescription.Width = 130;
            // 
            // CategoryAbbreviation
            // 
            this.CategoryAbbreviation.DataPropertyName = "CategoryAbbreviation";
            this.CategoryAbbreviation.HeaderText = "Category Abbreviation";
            this.CategoryAbbreviation.Name = "CategoryAbbreviation";
            this.CategoryAbbreviation.ReadOnly = true;
            this.CategoryAbbreviation.Width = 136;
            // 
            // LensApplies
            // 
            this.LensApplies.DataPropertyName = "LensApplies";
            this.LensApplies.HeaderText = "Lens Applies";
            this.LensApplies.Name = "LensApplies";
            this.LensApplies.ReadOnly = true;
            this.LensApplies.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.LensApplies.Width = 73;
            // 
            // DirFacesApplies
            // 
            this.DirFacesApplies.DataPropertyName = "DirFacesApplies";
            this.DirFacesApplies.HeaderText = "Direction Faces Applies";
            this.DirFacesApplies.Name = "DirFacesApplies";
            this.DirFacesApplies.ReadOnly = true;
            this.DirFacesApplies.Width = 124;
            // 
            // TimingApplies
            // 
            this.TimingApplies.DataPropertyName = "TimingApplies";
            this.TimingApplies.FalseValue = "";
            this.TimingApplies.HeaderText = "Timing Applies";
            this.TimingApplies.Name = "TimingApplies";
            this.TimingApplies.ReadOnly = true;
            this.TimingApplies.TrueValue = "";
            this.TimingApplies.Width = 81;
            // 
            // DeviceID
            // 
            this.DeviceID.DataPropertyName = "DeviceID";
            this.DeviceID.HeaderText = "DeviceID";
            this.DeviceID.Name = "DeviceID";
            this.DeviceID.ReadOnly = true;
            this.DeviceID.Visible = false;
            this.DeviceID.Width = 77;
            // 
            // _TableLayoutPanel
            // 
            this._TableLayoutPanel.ColumnCount = 8;
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanel.Controls.Add(this._SearchTextBox, 2, 0);
            this._TableLayoutPanel.Controls.Add(this._SearchCombo, 1, 0);
            this._TableLayoutPanel.Controls.Add(this.label_search, 0, 0);
            this._TableLayoutPanel.Controls.Add(this._OKButton, 5, 5);
            this._TableLayoutPanel.Controls.Add(this._CancelButton, 6, 5);
            this._TableLayoutPanel.Controls.Add(this._DeviceGrid, 0, 1);
            this._TableLayoutPanel.Controls.Add(this._NewButton, 7, 1);
            this._TableLayoutPanel.Controls.Add(this._EditButton, 7, 2);
            this._TableLayoutPanel.Controls.Add(this._DeleteButton, 7, 3);
            this._TableLayoutPanel.Controls.Add(this.textboxCopies, 4, 5);
            this._TableLayoutPanel.Controls.Add(this.lblCopies, 3, 5);
            this._TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._TableLayoutPanel.Name = "_TableLayoutPanel";
            this._TableLayoutPanel.RowCount = 6;
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.Size = new System.Drawing.Size(957, 550);
            this._TableLayoutPanel.TabIndex = 0;
            // 
            // _SearchTextBox
            // 
            this._SearchTextBox.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._SearchTextBox.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._TableLayoutPanel.SetColumnSpan(this._SearchTextBox, 3);
            this._SearchTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._SearchTextBox.Location = new System.Drawing.Point(238, 3);
            this._SearchTextBox.MinimumSize = new System.Drawing.Size(100, 21);
            this._SearchTextBox.Name = "_SearchTextBox";
            this._SearchTextBox.SearchPrompt = "Search By Signal Description";
            this._SearchTextBox.Size = new System.Drawing.Size(492, 21);
            this._SearchTextBox.TabIndex = 2;
            this._SearchTextBox.Search += new System.EventHandler(this._SearchTextBox_Search);
            // 
            // _SearchCombo
            // 
            this._SearchCombo.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._SearchCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._SearchCombo.FormattingEnabled = true;
            this._SearchCombo.Location = new System.Drawing.Point(86, 3);
            this._SearchCombo.Name = "_SearchCombo";
            this._SearchCombo.Size = new System.Drawing.Size(146, 21);
            this._SearchCombo.TabIndex = 1;
            this._SearchCombo.SelectedIndexChanged += new System.EventHandler(this._SearchCombo_SelectedIndexChanged);
            // 
            // label_search
            // 
            this.label_search.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label_search.AutoSize = true;
            this.label_search.Location = new System.Drawing.Point(3, 7);
            this.label_search.Name = "label_search";
            this.label_search.Size = new System.Drawing.Size(77, 13);
            this.label_search.TabIndex = 0;
            this.label_search.Text = "Category Filter:";
            this.label_search.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textboxCopies
            // 
            this.textboxCopies.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.textboxCopies.Location = new System.Drawing.Point(697, 523);
            this.textboxCopies.Margin = new System.Windows.Forms.Padding(3, 3, 20, 3);
            this.textboxCopies.MaxLength = 1;
            this.textboxCopies.Name = "textboxCopies";
            this.textboxCopies.Size = new System.Drawing.Size(22, 20);
            this.textboxCopies.TabIndex = 8;
            this.textboxCopies.Text = "1";
            this.textboxCopies.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.textboxCopies.TextChanged += new System.EventHandler(this.textboxCopies_TextChanged);
            // 
            // lblCopies
            // 
            this.lblCopies.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblCopies.AutoSize = true;
            this.lblCopies.Location = new System.Drawing.Point(640, 526);
            this.lblCopies.Name = "lblCopies";
            this.lblCopies.Size = new System.Drawing.Size(51, 13);
            this.lblCopies.TabIndex = 7;
            this.lblCopies.Text = "# to Add:";
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.DataPropertyName = "Instances";
            this.dataGridViewTextBoxColumn1.Frozen = true;
            this.dataGridViewTextBoxColumn1.HeaderText = "Instances";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewTextBoxColumn1.Width = 78;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn2.DataPropertyName = "SignalDescription";
            this.dataGridViewTextBoxColumn2.Frozen = true;
            this.dataGridViewTextBoxColumn2.HeaderText = "Signal Description";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.DataPropertyName = "SignalAbbreviation";
            this.dataGridViewTextBoxColumn3.HeaderText = "Signal Abbreviation";
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.ReadOnly = true;
            this.dataGridViewTextBoxColumn3.Width = 123;
            // 
            // dataGridViewTextBoxColumn4
            // 
            this.dataGridViewTextBoxColumn4.DataPropertyName = "CategoryDescription";
            this.dataGridViewTextBoxColumn4.HeaderText = "Category Description";
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            this.dataGridViewTextBoxColumn4.ReadOnly = true;
            this.dataGridViewTextBoxColumn4.Width = 130;
            // 
            // dataGridViewTextBoxColumn5
            // 
            this.dataGridViewTextBoxColumn5.DataPropertyName = "CategoryAbbreviation";
            this.dataGridViewTextBoxColumn5.HeaderText = "Category Abbreviation";
            this.dataGridViewTextBoxColumn5.Name = "dataGridViewTextBoxColumn5";
            this.dataGridViewTextBoxColumn5.ReadOnly = true;
            this.dataGridViewTextBoxColumn5.Width = 136;
            // 
            // dataGridViewTextBoxColumn6
            // 
            this.dataGridViewTextBoxColumn6.DataPropertyName = "DeviceID";
            this.dataGridViewTextBoxColumn6.HeaderText = "DeviceID";
            this.dataGridViewTextBoxColumn6.Name = "dataGridViewTextBoxColumn6";
            this.dataGridViewTextBoxColumn6.ReadOnly = true;
            this.dataGridViewTextBoxColumn6.Visible = false;
            this.dataGridViewTextBoxColumn6.Width = 77;
            // 
            // DeviceCategoryListForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(957, 550);
            this.Controls.Add(this._TableLayoutPanel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(380, 200);
            this.Name = "DeviceCategoryListForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Signal Library";
            this.Load += new System.EventHandler(this.Form_Load);
            this.Shown += new System.EventHandler(this.Form_Shown);
            ((System.ComponentModel.ISupportInitialize)(this._DeviceGrid)).EndInit();
            this._TableLayoutPanel.ResumeLayout(false);
            this._TableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
