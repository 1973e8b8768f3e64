/*
 * Shows the saved filters from a FilterBuilder in a grid and lets the user narrow, rename,
 * regroup, re-share or delete them. UpdateGrid reloads the saved-filter view and the group and
 * owner lists from the FilterBuilder. Every search, combo or checkbox change rebuilds a RowFilter
 * over that view in FilterTheFilterList. Edit and delete act on all selected rows: ownership and
 * in-use checks run first, then GetXMLString serializes the selected IDs to XML for a stored
 * procedure. Before each such refresh the current group and owner text are stored in _GroupName
 * and _OwnerName, so UpdateGrid can select them again.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Data;
using System.Linq;
using System.Collections.Generic;
using System.Data.SqlClient;
using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.Shared;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Common.WinForms;
using DALRINOR.WinForms.Controls;

namespace VELVATEC.Roadsoft.Core.Filter
{
    public class ManageFiltersForm : RSLDCBaseForm
    {
        #region Private Data

        /// <summary>
        /// Supplies the saved filters, groups and owners, and runs ownership, in-use and load
        /// operations; it is set once in the constructor, and Form_Load skips loading when it is
        /// null.
        /// </summary>
        FilterBuilder _FilterBuilder;
        /// <summary>
        /// The view bound to the grid. UpdateGrid replaces it with a fresh view each time, so any
        /// RowFilter set earlier applies only until the next reload.
        /// </summary>
        DataView _SavedFilters = null;
        /// <summary>
        /// Group text remembered by edit and delete just before UpdateGrid, so the group combo can
        /// be reselected after its DataSource is rebound.
        /// </summary>
        string _GroupName;
        /// <summary>
        /// Owner text remembered the same way as _GroupName, for the owner combo.
        /// </summary>
        string _OwnerName;

        #endregion Private Data

        #region Public Data


        #endregion PublicData

        #region Protected Data


        protected DataView SavedFilters
        {
            [System.Diagnostics.DebuggerStepThrough]
            get 
            {
                return _SavedFilters;
            }
            set
            {
                // Assigns only when the reference differs; the same view instance is left as it
                // is.
                if (_SavedFilters != value)
                {
                    _SavedFilters = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the grid.
        /// </summary>
        /// <value>The grid.</value>
        protected DataGridView Grid
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return _Grid;
            }
            set
            {
                if (_Grid != value)
                {
                    _Grid = value;
                }
            }
        }

        /// <summary>
        /// ID of the grid's current row, not of every selected row; yields 0 when there is no
        /// current row or the row is not bound to a DataRowView.
        /// </summary>
        protected short SelectedFilterID
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                short filterID = 0;
                if (_Grid.CurrentRow != null)
                {
                    DataRowView selectedRowView = _Grid.CurrentRow.DataBoundItem as DataRowView;
                    if (selectedRowView != null)
                    {
                        // The ID column must hold a boxed short; any other type makes this
                        // unboxing cast throw.
                        filterID = (short)selectedRowView["ID"];
                    }
                }
                return filterID;
            }
        }

        /// <summary>
        /// Returns the ComboDesc column of the current row, or an empty string when no bound row is
        /// current.
        /// </summary>
        string SelectedFilterName
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                string name = string.Empty;
                if (_Grid.CurrentRow != null)
                {
                    DataRowView selectedRowView = _Grid.CurrentRow.DataBoundItem as DataRowView;
                    if (selectedRowView != null)
                    {
                        name = selectedRowView["ComboDesc"].ToSafeString();
                    }
                }
                return name;
            }
        }
        #endregion ProtectedData
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="ManageFiltersForm"/> class.
        /// </summary>
        /// <param name="filterBuilder">The calling filter.</param>
        public ManageFiltersForm(FilterBuilder filterBuilder)
            : base()
        {
            InitializeComponent();
            // Buttons start disabled and are enabled only by _Grid_Click once a row is selected.
            _EditButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.edit;
            _DeleteButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.delete;
            _EditButton.Enabled = false;
            _DeleteButton.Enabled = false;

            _FilterBuilder = filterBuilder;
            // With automatic columns off, only the designer columns bound by DataPropertyName
            // appear, whatever extra columns the saved-filter view has.
            _Grid.AutoGenerateColumns = false;
            Utilities.SetDataGridViewDefaults(_Grid);
            // Non-power users never see the checkbox. It stays unchecked, so FilterTheFilterList
            // always limits them to shared filters and their own unshared ones.
            _ShowUnsharedCheckbox.Visible = CoreUtils.GlobalUserInfo.IsPowerUser;

        }
        #endregion Constructor

        #region Private and Protected Methods

        /// <summary>
        /// Handles the SelectedIndexChanged event of the _GroupComboBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void _GroupComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Changing the group, including the change caused when UpdateGrid rebinds the
                // combo, reapplies the full row filter.
                FilterTheFilterList();
            }
            catch (Exception exc)
            {
                DALRINOR.Common.Utils.CommonUtils.DisplayException(exc, this);
            }
        }

        /// <summary>
        /// Handles the MouseClick event of the _Grid control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.MouseEventArgs"/> instance containing the event data.</param>
        void _Grid_Click(object sender, MouseEventArgs e)
        {
            try
            {
                // On a right click, the row under the pointer becomes the only selection and the
                // current cell before the context menu opens. Rename then acts on that row,
                // because it reads SelectedFilterID from the current row.
                if (e.Button == MouseButtons.Right)
                {
                    // HitTest gives a RowIndex of -1 when the point is on a header or empty space,
                    // and the range check below rejects that case.
                    DataGridView.HitTestInfo hit = _Grid.HitTest(e.X, e.Y);
                    _Grid.ClearSelection();
                    if (_Grid.RowCount > hit.RowIndex && hit.RowIndex >= 0)
                    {
                        _Grid.Rows[hit.RowIndex].Selected = true;
                        _Grid.CurrentCell = _Grid[0, hit.RowIndex];
                        _RightCLick_MenuStrip.Show(Cursor.Position);
                    }
                }
                // Runs for left and right clicks alike, so a click that leaves nothing selected
                // disables Edit and Delete again.
                if ((_Grid.CurrentCell == null) || (_Grid.SelectedRows.Count <= 0))
                {
                    _EditButton.Enabled = false;
                    _DeleteButton.Enabled = false;
                }
                else
                {
                    _EditButton.Enabled = true;
                    _DeleteButton.Enabled = true;
                }
            }
            catch (Exception exc)
            {
                DALRINOR.Common.Utils.CommonUtils.DisplayException(exc, this);
            }
        }

        /// <summary>
        /// Handles the Click event of the _renameFilterToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        void _renameFilterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                List<string> notOwned = new List<string>();
                bool ownsThisFilter = false;
                // The ownership check covers the selected rows. When it fails the user is warned,
                // but the rename still goes ahead, and FilterSaveForm is told to save a copy.
                ownsThisFilter = _FilterBuilder.HasFilterOwnership(_Grid.SelectedRows, out notOwned, true);
                if (ownsThisFilter == false)
                {
                    // Not your filter
                    MessageBox.Show("This filter is not yours.  Renaming will save it as a local copy.", "Rename Filter", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                // Loads the current row's filter into the shared FilterBuilder, so FilterSaveForm
                // works on that filter's definition.
                _FilterBuilder.Load(SelectedFilterID);
                using (FilterSaveForm saveForm = new FilterSaveForm(_FilterBuilder, !ownsThisFilter, FilterSaveForm.SaveMode.ManageFilterRenameForm))
                {
                    if (saveForm.ShowDialog() == DialogResult.Cancel)
                    {
                        // A cancelled rename returns without reloading the grid, so the current
                        // view and combo selections stay as they were.
                        return;
                    }
                }
                
                // Reloads from the FilterBuilder so the renamed filter or new copy shows up.
                // _GroupName and _OwnerName are not refreshed here, so UpdateGrid reselects
                // whatever they last held.
                UpdateGrid();
            }
            catch (Exception exception)
            {
                DALRINOR.Common.Utils.CommonUtils.DisplayException(exception, this);
            }
        }
        
        /// <summary>
        /// Handles the Load event of the Form control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        void Form_Load(object sender, EventArgs e)
        {
            try
            {
                if (_FilterBuilder != null)
                {
                    UpdateGrid();
                }
            }
            catch (Exception exception)
            {
                DALRINOR.Common.Utils.CommonUtils.DisplayException(exception, this);
                // A failed first load leaves both buttons disabled, so edit and delete cannot run
                // against a grid that was never bound.
                _EditButton.Enabled = false;
                _DeleteButton.Enabled = false;
            }
        }

        public enum SharedState
        {
            Undefined = -1,
            NotShared = 0,
            Shared = 1,
            Both = 2,
        }

        /// <summary>
        /// Edit-click handler.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void _EditButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Grid double-clicks are also routed here. This guard stops a double-click from
                // editing while no row has been selected by a click.
                if (!_EditButton.Enabled)
                {
                    return;
                }
                // "--1" marks that no row has been read yet. After the loop it holds the one
                // common group, or "[multiple groups]" when the groups differ.
                String savedGroup = "--1";
                ManageFiltersForm.SharedState state = ManageFiltersForm.SharedState.Undefined;
                List<string> notOwned = new List<string>();
                // Editing stops as soon as any selected filter is not owned, and the names in
                // notOwned are listed one per line.
                if (!_FilterBuilder.HasFilterOwnership(_Grid.SelectedRows, out notOwned))
                {
                    MessageBox.Show("The following filter(s) are not owned by you and cannot be edited:  " + Environment.NewLine + string.Join(Environment.NewLine, notOwned.ToArray()), "Cannot Edit", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
                // In read-only mode the user must confirm; answering No cancels the edit before
                // any dialog or database call.
                if (CoreUtils.GlobalUserInfo.ReadOnly && MessageBox.Show(this, "Roadsoft is currently in read-only mode which may cause any filter changes to be lost. Would you like to continue?", "Roadsoft Read-Only", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.No)
                {
                    return;
                }
                foreach (DataGridViewRow row in _Grid.SelectedRows)
                {
                    DataRowView selectedRowView = row.DataBoundItem as DataRowView;
                    if (savedGroup == "--1")
                    {
                        savedGroup = selectedRowView["Group"].ToSafeString();
                    }
                    else
                    {
                        String nextGroup = selectedRowView["Group"].ToSafeString();
                        if (savedGroup != nextGroup)
                        {
                            // Once this is set, later rows also differ from it, so it stays. For
                            // example, groups A, A, B give A, then A, then "[multiple groups]".
                            savedGroup = "[multiple groups]";
                        }
                    }
                    bool rowShared = (bool)selectedRowView["Shared"];
                    // The first row sets Shared or NotShared, and any later row with the other
                    // value turns the state into Both. For example, rows true, false, true give
                    // Shared, then Both, then Both, because Shared differs from Both.
                    if (state == ManageFiltersForm.SharedState.Undefined)
                    {
                        if (rowShared)
                        {
                            state = ManageFiltersForm.SharedState.Shared;
                        }
                        else
                        {
                            state = ManageFiltersForm.SharedState.NotShared;
                        }
                    }
                    else // We have a saved Shared state:
                    {
                        ManageFiltersForm.SharedState nextState = ManageFiltersForm.SharedState.Undefined;
                        if (rowShared)
                        {
                            nextState = ManageFiltersForm.SharedState.Shared;
                        }
                        else
                        {
                            nextState = ManageFiltersForm.SharedState.NotShared;
                        }
                        if (nextState != state)
                        {
                            state = ManageFiltersForm.SharedState.Both;
                        }
                    }
                }
                // The edit dialog starts from the combined group and shared state and returns the
                // values the user chose for all selected rows.
                using (ManageFiltersEditForm editForm = new ManageFiltersEditForm(savedGroup, state))
                {
                    if (editForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        savedGroup = editForm.EditedGroup;
                        state = editForm.EditedSharedState;

                        // Now in case they saved a new group, we want to position the form on that group
                        _GroupName = _GroupComboBox.SelectedItem.ToSafeString();
                        _OwnerName = _OwnerComboBox.SelectedItem.ToSafeString();

                        // One call updates every selected filter. @IDs is the XML list of selected
                        // IDs, and @shared is the enum's integer value.
                        DALUtils.Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.Filter_MultiEdit",
                                                    "@IDs", GetXMLString(),
                                                    "@group", savedGroup,
                                                    "@shared", (int)state);

                        // Reloading happens only after an OK result; the group and owner combos
                        // are then reselected from the values saved just above.
                        UpdateGrid();
                    }
                }
            }
            catch (Exception exception)
            {
                DALRINOR.Common.Utils.CommonUtils.DisplayException(exception, this);
            }
        }

        /// <summary>
        /// Delete-click handler.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void _DeleteButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Does nothing with no selection, so the checks below always see at least one row.
                if (_Grid.SelectedRows.Count == 0)
                {
                    return;
                }
                if (CoreUtils.GlobalUserInfo.ReadOnly && MessageBox.Show(this, "Roadsoft is currently in read-only mode which may cause any filter changes to be lost. Would you like to continue?", "Roadsoft Read-Only", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.No)
                {
                    return;
                }
                // Saved before any database change, so UpdateGrid can return to the same group and
                // owner after the delete.
                _GroupName = _GroupComboBox.SelectedItem.ToSafeString();
                _OwnerName = _OwnerComboBox.SelectedItem.ToSafeString();

                DataTable dt = new DataTable("IDs");
                dt.Columns.Add("ID", typeof(short));
                dt.Columns.Add("InUse", typeof(bool));
                dt.Columns.Add("Name", typeof(string));
                List<string> savedInUseFilterNames = new List<string>();
                bool hasAFilterThatInUse = false;
                bool singleSelectionAndInUse = false;
                DataTable inUseTable = null;
                foreach (DataGridViewRow row in _Grid.SelectedRows)
                {
                    DataRowView rowView = row.DataBoundItem as DataRowView;
                    short savedFilterId = (short)rowView["ID"];
                    string savedFilterName = rowView.Row.Field<string>("Name");
                    // Each selected row is checked separately for use elsewhere, and a repeated
                    // name is recorded only once in savedInUseFilterNames.
                    if (_FilterBuilder.FilterInUse(savedFilterId))
                    {
                        hasAFilterThatInUse = true;
                        if (!savedInUseFilterNames.Contains(savedFilterName))
                        {
                            savedInUseFilterNames.Add(savedFilterName);
                        }
                        // The list of places where a filter is used is fetched only when exactly
                        // one row is selected. It is looked up through SelectedFilterID, which
                        // reads the grid's current row.
                        if (_Grid.SelectedRows.Count == 1)
                        {
                            // Get the table of places where the filter is in use:
                            inUseTable = _FilterBuilder.FilterInUseList(SelectedFilterID);

                            singleSelectionAndInUse = true;
                        }
                    }
                }

                // Now see if you own all the soon to be deleted filters:
                List<string> notOwned = new List<string>();
                bool ownsAllFilters = false;
                ownsAllFilters = _FilterBuilder.HasFilterOwnership(_Grid.SelectedRows, out notOwned);

                // The in-use check takes priority over ownership, so an in-use filter blocks the
                // delete even for its owner and the not-owned list is never shown.
                if (hasAFilterThatInUse)
                {
                    if (singleSelectionAndInUse)
                    {
                        string message = "This filter is being used in another filter, strategy, or " +
                                "project plan and cannot be deleted. The list below will be " +
                                "copied to your clipboard after closing this message:";

    // Shows the in-use table read-only, without an OK button, under the message that announces the
    // clipboard copy.
    DataTableFormArguments args = new DataTableFormArguments()
    {
        DataTable = inUseTable,
        ShowOKButton = false,
        FormCaption = "Filter In Use",
        Message = message,
        ShowFormControlButton = false
    };
    using(DataTableForm dataForm = new DataTableForm(args))
                        {
                            dataForm.ShowDialog(this);
                        }

                        // Copy the table to the clipboard for easier pasting:
                        Clipboard.Clear();
                        // Puts the first column of every in-use row on the clipboard, one value
                        // per line.
                        Clipboard.SetText(String.Join(Environment.NewLine, inUseTable.AsEnumerable().Select(r => r[0].ToSafeString()).ToList()));

                    }
                    else
                    {
                        string message4 = "The following filter(s) are being used by other filters and cannot be deleted:  ";
                        // With several rows selected, only the names of the in-use filters are
                        // listed, without where they are used.
                        SelectListForm.ShowReadOnlyGrid(savedInUseFilterNames, this, "Cannot Delete", message4, 0);
                    }
                }
                else if (!ownsAllFilters)
                {
                    string message3 = "The following filter(s) are not owned by you and cannot be deleted:  ";
                    // Reached only when nothing is in use; the names of the filters the user does
                    // not own are listed and nothing is deleted.
                    SelectListForm.ShowReadOnlyGrid(notOwned, this, "Cannot Delete", message3, 0);
                }
                else
                {
                    // Only after every check passes and the user answers Yes is anything removed;
                    // No leaves the grid and database untouched.
                    if (MessageBox.Show("This action cannot be undone. Do you wish to proceed?", "Delete Filter(s)", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                    {
                        DataSet ds = new DataSet();

                        // We want to stay on the same group we were on before:
                        using (Stream stream = new MemoryStream())
                        {
                            using (StreamWriter writer = new StreamWriter(stream))
                            {
                                string xml = GetXMLString();
                                writer.Write(xml);
                                writer.Flush();
    
                                // The writer leaves the stream at its end. Rewinding is needed so
                                // the schema read, and then the data read, start from the first
                                // byte.
                                stream.Position = 0;

                                // A new DataSet has no tables, so the table structure is first
                                // built from the ID XML, then the stream is rewound for ReadXml.
                                if (ds.Tables.Count == 0)
                                {
                                    ds.ReadXmlSchema(stream);
                                    stream.Position = 0;
                                }

                                ds.ReadXml(stream);

                                // Checks whether any ID about to be deleted is the filter
                                // currently applied to the map layer. Each ID is read back as text
                                // and parsed to short before comparing.
                                if (ds.Tables[0].AsEnumerable().Any(r => short.Parse(r["ID"].ToSafeString()) == _FilterBuilder.MapLayer.FilterID))
                                {
                                    // The map layer's filter is cleared before the delete call, so
                                    // the layer no longer refers to a filter that is about to be
                                    // removed.
                                    _FilterBuilder.MapLayer.ClearFilter();
                                }

                                // Deletes all selected filters in one call, using the same ID XML
                                // that was checked against the map layer.
                                DALUtils.Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.Filter_MultiDelete",
                                                           "@FilterIDXML", xml);

                                UpdateGrid();
                            }
                        }


                    }
                }
            }
            catch (Exception exception)
            {
                DALRINOR.Common.Utils.CommonUtils.DisplayException(exception, this);
            }
        }

        /// <summary>
        /// Handles the SelectedIndexChanged event of the _OwnerComboBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void _OwnerComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // A change made while HushHelper reports the combo hushed is ignored, so no filter
                // is applied for it.
                if (HushHelper.IsKeyHushed(_OwnerComboBox))
                {
                    return;
                }
                FilterTheFilterList();
            }
            catch (Exception exc)
            {
                DALRINOR.Common.Utils.CommonUtils.DisplayException(exc, this);
            }
        }

        /// <summary>
        /// Handles the Search event of the _SearchTextBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void _SearchTextBox_Search(object sender, EventArgs e)
        {
            try
            {
                // The SearchTextBox's Search event reapplies the full row filter, not just the
                // name part.
                FilterTheFilterList();
            }
            catch (Exception exc)
            {
                DALRINOR.Common.Utils.CommonUtils.DisplayException(exc, this);
            }
        }

        /// <summary>
        /// Handles the CheckedChanged event of the _ShowUnsharedCheckbox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void _ShowUnsharedCheckbox_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                FilterTheFilterList();
            }
            catch (Exception exc)
            {
                DALRINOR.Common.Utils.CommonUtils.DisplayException(exc, this);
            }
        }

        /// <summary>
        /// Filters the filter list.
        /// </summary>
        private void FilterTheFilterList()
        {
            // Builds a DataView RowFilter from up to four AND-joined parts: name search, group,
            // owner and sharing. Each text part doubles its single quotes so the value stays
            // inside its literal. For example, search "Bob's", group "Roads", no owner and the box
            // unchecked give Name LIKE '%Bob''s%' AND [Group]='Roads' AND ([Shared]=1 OR
            // ([UserID]=<current ID> AND [Shared]=0)).
            String searchText = _SearchTextBox.Text;
            String groupText = _GroupComboBox.SelectedItem.ToSafeString().Trim();
            String ownerText = _OwnerComboBox.SelectedItem.ToSafeString().Trim();
            String filterText = string.Empty;

            if (!searchText.IsNullOrEmpty())
            {
                filterText = string.Format("Name LIKE '%{0}%'", searchText.Replace("'", "''"));
            }
            if (!groupText.IsNullOrEmpty())
            {
                if (!filterText.IsNullOrEmpty())
                {
                    filterText += " AND ";
                }
                filterText += "[Group]='" + groupText.Replace("'", "''") + "'";
                // Once the view is limited to one group, the Group column would repeat the same
                // value, so it is hidden; clearing the group shows it again.
                _colGroup.Visible = false;
            }
            else
            {
                _colGroup.Visible = true;
            }
            if (!ownerText.IsNullOrEmpty())
            {
                if (!filterText.IsNullOrEmpty())
                {
                    filterText += " AND ";
                }
                filterText += "[UserName]='" + ownerText.Replace("'", "''") + "'";
                // The Owner column follows the same rule: it is hidden while a single owner is
                // chosen.
                _colOwner.Visible = false;
            }
            else
            {
                _colOwner.Visible = true;
            }
            if (!_ShowUnsharedCheckbox.Checked)
            {
                if (!filterText.IsNullOrEmpty())
                {
                    filterText += " AND ";
                }
                // While unchecked, only shared filters and the current user's own unshared filters
                // remain in the view.
                filterText += "([Shared]=1 OR ([UserID]=" + CoreUtils.GlobalUserInfo.ID + " AND [Shared]=0))";
            }

            // An empty string removes all row filtering, which is what happens with no search, no
            // group or owner, and the box checked.
            _SavedFilters.RowFilter = filterText;
        }

        /// <summary>
        /// Determines whether the selected filter is deletable.
        /// </summary>
        bool SelectedFilterIsDeletable()
        {
            // Refuses when the current row's filter is in use elsewhere. Otherwise it asks for
            // confirmation showing the filter's ComboDesc text, and returns true only on Yes.
            if (_FilterBuilder.FilterInUse(SelectedFilterID))
            {
                MessageBox.Show(this, "This filter cannot be deleted." + Environment.NewLine
                                + "It is being used in another filter.", "Delete Filter", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            if (MessageBox.Show(this, "Delete the selected filter:" + Environment.NewLine + Environment.NewLine + SelectedFilterName, "Delete Filter", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Builds a one-column table named IDs holding the ID of every selected row. The table name
        /// becomes the element name of each row in the XML.
        /// </summary>
        private DataTable GetDataTableForXMLString()
        {
            DataTable dt = new DataTable("IDs");
            dt.Columns.Add("ID", typeof(short));

            foreach (DataGridViewRow row in _Grid.SelectedRows)
            {
                DataRowView rowView = row.DataBoundItem as DataRowView;
                dt.Rows.Add((short)rowView["ID"]);
            }

            return dt;
        }

        private String GetXMLString()
        {
            DataTable dt = GetDataTableForXMLString();
            var writer = new StringWriter();
            // IgnoreSchema writes only the data. For example, selected IDs 3 and 8 give a root
            // element containing two IDs elements, with ID values 3 and 8.
            dt.WriteXml(writer, XmlWriteMode.IgnoreSchema);
            return writer.ToString();
        }

        /// <summary>
        /// Order matters: the new view is bound before the combos are rebound. Any
        /// SelectedIndexChanged raised by the rebinds then runs FilterTheFilterList against the new
        /// view rather than the replaced one.
        /// </summary>
        private void UpdateGrid()
        {
            // The power-user flag is passed on, so what the list contains depends on the user's
            // role.
            _SavedFilters = _FilterBuilder.GetSavedFilterList(false, CoreUtils.GlobalUserInfo.IsPowerUser);
            _Grid.DataSource = _SavedFilters;
            _GroupComboBox.DataSource = _FilterBuilder.GetSavedFilterGroupList();
            if (!_GroupName.IsNullOrEmpty())
            {
                // FindString matches the first item whose text starts with the saved name,
                // ignoring case. When nothing matches it returns -1, and setting SelectedIndex to
                // -1 clears the selection.
                int selectionIndex = _GroupComboBox.FindString(_GroupName);
                _GroupComboBox.SelectedIndex = selectionIndex;
            }
            // The owner list is rebound after the group list, and the saved owner name is
            // reselected the same way.
            var owners = _FilterBuilder.GetSavedFilterOwnerNameList();
            _OwnerComboBox.DataSource = owners;
            if (!_OwnerName.IsNullOrEmpty())
            {
                int selectionIndex = _OwnerComboBox.FindString(_OwnerName);
                _OwnerComboBox.SelectedIndex = selectionIndex;
            }

        }

        #endregion Private and Internal Methods

    #region Windows Form Designer generated code
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
        // Only on an explicit dispose are the designer components, such as the context menu,
        // released before the base form cleans up.
        if (disposing)
        {
            if (components != null)
            {
                components.Dispose();
            }
        }
        base.Dispose(disposing);
    }
    #endregion Windows Form Designer generated code


    /// <summary>
    /// Holds the components created in InitializeComponent so that Dispose can release them.
    /// </summary>
    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.TableLayoutPanel _TableLayoutPanel;
    private DALRINOR.WinForms.Controls.SearchTextBox _SearchTextBox;
    private System.Windows.Forms.DataGridView _Grid;
    private System.Windows.Forms.Panel _DividerPanel;
    private System.Windows.Forms.Button _EditButton;
    private System.Windows.Forms.Button _DeleteButton;
    private System.Windows.Forms.Label _LabelGroup;
    private System.Windows.Forms.ComboBox _GroupComboBox;
    private System.Windows.Forms.ToolStripMenuItem renameFilterToolStripMenuItem;
    /// <summary>
    /// The context menu shown by _Grid_Click on a right click over a row; its only item starts the
    /// rename.
    /// </summary>
    private System.Windows.Forms.ContextMenuStrip _RightCLick_MenuStrip;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.ComboBox _OwnerComboBox;
    /// <summary>
    /// Hidden in the constructor for non-power users; its Checked state decides whether
    /// FilterTheFilterList adds the sharing condition.
    /// </summary>
    private System.Windows.Forms.CheckBox _ShowUnsharedCheckbox;
    private System.Windows.Forms.DataGridViewTextBoxColumn _colFilterName;
    /// <summary>
    /// Shown or hidden by FilterTheFilterList depending on whether a group is chosen.
    /// </summary>
    private System.Windows.Forms.DataGridViewTextBoxColumn _colGroup;
    private System.Windows.Forms.DataGridViewCheckBoxColumn _colShared;
    private System.Windows.Forms.DataGridViewCheckBoxColumn _colInUse;
    /// <summary>
    /// Bound to UserName and shown or hidden by FilterTheFilterList depending on whether an owner
    /// is chosen.
    /// </summary>
    private System.Windows.Forms.DataGridViewTextBoxColumn _colOwner;
    private System.Windows.Forms.DataGridViewTextBoxColumn _colDateLastEdited;
    private System.Windows.Forms.DataGridViewTextBoxColumn _colDateLastRun;

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this._TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this._OwnerComboBox = new System.Windows.Forms.ComboBox();
            this._ShowUnsharedCheckbox = new System.Windows.Forms.CheckBox();
            this._LabelGroup = new System.Windows.Forms.Label();
            this._GroupComboBox = new System.Windows.Forms.ComboBox();
            this._Grid = new System.Windows.Forms.DataGridView();
            this._DividerPanel = new System.Windows.Forms.Panel();
            this._EditButton = new System.Windows.Forms.Button();
            this._DeleteButton = new System.Windows.Forms.Button();
            this._SearchTextBox = new DALRINOR.WinForms.Controls.SearchTextBox();
            this._RightCLick_MenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.renameFilterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._colFilterName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._colGroup = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._colShared = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this._colInUse = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this._colOwner = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._colDateLastEdited = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._colDateLastRun = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._TableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._Grid)).BeginInit();
            this._RightCLick_MenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // _TableLayoutPanel
            // 
            this._TableLayoutPanel.AutoSize = true;
            this._TableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._TableLayoutPanel.ColumnCount = 2;
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanel.Controls.Add(this.label1, 0, 2);
            this._TableLayoutPanel.Controls.Add(this._OwnerComboBox, 0, 3);
            this._TableLayoutPanel.Controls.Add(this._ShowUnsharedCheckbox, 0, 4);
            this._TableLayoutPanel.Controls.Add(this._LabelGroup, 0, 0);
            this._TableLayoutPanel.Controls.Add(this._GroupComboBox, 0, 1);
            this._TableLayoutPanel.Controls.Add(this._Grid, 0, 6);
            this._TableLayoutPanel.Controls.Add(this._DividerPanel, 0, 7);
            this._TableLayoutPanel.Controls.Add(this._EditButton, 0, 8);
            this._TableLayoutPanel.Controls.Add(this._DeleteButton, 1, 8);
            this._TableLayoutPanel.Controls.Add(this._SearchTextBox, 0, 5);
            this._TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._TableLayoutPanel.Name = "_TableLayoutPanel";
            this._TableLayoutPanel.RowCount = 9;
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.Size = new System.Drawing.Size(841, 430);
            this._TableLayoutPanel.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 40);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 13);
            this.label1.TabIndex = 11;
            this.label1.Text = "Owner:";
            // 
            // _OwnerComboBox
            // 
            this._OwnerComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this._OwnerComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._OwnerComboBox.FormattingEnabled = true;
            this._OwnerComboBox.Location = new System.Drawing.Point(3, 55);
            this._OwnerComboBox.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._OwnerComboBox.Name = "_OwnerComboBox";
            this._OwnerComboBox.Size = new System.Drawing.Size(759, 21);
            this._OwnerComboBox.TabIndex = 12;
            this._OwnerComboBox.SelectedIndexChanged += new System.EventHandler(this._OwnerComboBox_SelectedIndexChanged);
            // 
            // _ShowUnsharedCheckbox
            // 
            this._ShowUnsharedCheckbox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._ShowUnsharedCheckbox.AutoSize = true;
            this._ShowUnsharedCheckbox.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._ShowUnsharedCheckbox.Location = new System.Drawing.Point(630, 80);
            this._ShowUnsharedCheckbox.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._ShowUnsharedCheckbox.Name = "_ShowUnsharedCheckbox";
            this._ShowUnsharedCheckbox.Size = new System.Drawing.Size(132, 17);
            this._ShowUnsharedCheckbox.TabIndex = 13;
            this._ShowUnsharedCheckbox.Text = "Show Unshared Filters";
            this._ShowUnsharedCheckbox.UseVisualStyleBackColor = true;
            this._ShowUnsharedCheckbox.CheckedChanged += new System.EventHandler(this._ShowUnsharedCheckbox_CheckedChanged);
            // 
            // _LabelGroup
            // 
            this._LabelGroup.AutoSize = true;
            this._LabelGroup.Location = new System.Drawing.Point(3, 0);
            this._LabelGroup.Name = "_LabelGroup";
            this._LabelGroup.Size = new System.Drawing.Size(39, 13);
            this._LabelGroup.TabIndex = 5;
            this._LabelGroup.Text = "Group:";
            // 
            // _GroupComboBox
            // 
            this._GroupComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this._TableLayoutPanel.SetColumnSpan(this._GroupComboBox, 2);
            this._GroupComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._GroupComboBox.FormattingEnabled = true;
            this._GroupComboBox.Location = new System.Drawing.Point(3, 16);
            this._GroupComboBox.Name = "_GroupComboBox";
            this._GroupComboBox.Size = new System.Drawing.Size(835, 21);
            this._GroupComboBox.TabIndex = 6;
            this._GroupComboBox.SelectedIndexChanged += new System.EventHandler(this._GroupComboBox_SelectedIndexChanged);
            // 
            // _Grid
            // 
            this._Grid.AllowUserToAddRows = false;
            this._Grid.AllowUserToDeleteRows = false;
            this._Grid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.DisplayedCells;
            this._Grid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._Grid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this._colFilterName,
            this._colGroup,
            this._colShared,
            this._colInUse,
            this._colOwner,
            this._colDateLastEdited,
            this._colDateLastRun});
            this._TableLayoutPanel.SetColumnSpan(this._Grid, 2);
            this._Grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._Grid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this._Grid.Location = new System.Drawing.Point(3, 128);
            this._Grid.Name = "_Grid";
            this._Grid.ReadOnly = true;
            this._Grid.RowHeadersVisible = false;
            this._Grid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._Grid.Size = new System.Drawing.Size(835, 256);
            this._Grid.TabIndex = 1;
            this._Grid.DoubleClick += new System.EventHandler(this._EditButton_Click);
            this._Grid.MouseClick += new System.Windows.Forms.MouseEventHandler(this._Grid_Click);
            // 
            // _DividerPanel
            // 
            this._DividerPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._DividerPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._TableLayoutPanel.SetColumnSpan(this._DividerPanel, 2);
            this._DividerPanel.Location = new System.Drawing.Point(3, 390);
            this._DividerPanel.Name = "_DividerPanel";
            this._DividerPanel.Size = new System.Drawing.Size(835, 4);
            this._DividerPanel.TabIndex = 2;
            // 
            // _EditButton
            // 
            this._EditButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._EditButton.AutoSize = true;
            this._EditButton.Location = new System.Drawing.Point(692, 400);
            this._EditButton.Name = "_EditButton";
            this._EditButton.Padding = new System.Windows.Forms.Padding(2);
            this._EditButton.Size = new System.Drawing.Size(70, 27);
            this._EditButton.TabIndex = 3;
            this._EditButton.Text = "Edit";
            this._EditButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._EditButton.UseVisualStyleBackColor = true;
            this._EditButton.Click += new System.EventHandler(this._EditButton_Click);
            // 
            // _DeleteButton
            // 
            this._DeleteButton.AutoSize = true;
            this._DeleteButton.Location = new System.Drawing.Point(768, 400);
            this._DeleteButton.Name = "_DeleteButton";
            this._DeleteButton.Padding = new System.Windows.Forms.Padding(2);
            this._DeleteButton.Size = new System.Drawing.Size(70, 27);
            this._DeleteButton.TabIndex = 4;
            this._DeleteButton.Text = "Delete";
            this._DeleteButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._DeleteButton.UseVisualStyleBackColor = true;
            this._DeleteButton.Click += new System.EventHandler(this._DeleteButton_Click);
            // 
            // _SearchTextBox
            // 
            this._SearchTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._TableLayoutPanel.SetColumnSpan(this._SearchTextBox, 2);
            this._SearchTextBox.Font = new System.Drawing.Font("Segoe UI", 10F);
            this._SearchTextBox.Location = new System.Drawing.Point(3, 102);
            this._SearchTextBox.Name = "_SearchTextBox";
            this._SearchTextBox.SearchPrompt = "Search for Filter Name...";
            this._SearchTextBox.Size = new System.Drawing.Size(835, 20);
            this._SearchTextBox.TabIndex = 0;
            this._SearchTextBox.Search += new System.EventHandler(this._SearchTextBox_Search);
            // 
            // _RightCLick_MenuStrip
            // 
            this._RightCLick_MenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.renameFilterToolStripMenuItem});
            this._RightCLick_MenuStrip.Name = "_RightCLick_MenuStrip";
            this._RightCLick_MenuStrip.Size = new System.Drawing.Size(147, 26);
            // 
            // renameFilterToolStripMenuItem
            // 
            this.renameFilterToolStripMenuItem.Name = "renameFilterToolStripMenuItem";
            this.renameFilterToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.renameFilterToolStripMenuItem.Text = "Rename Filter";
            this.renameFilterToolStripMenuItem.Click += new System.EventHandler(this._renameFilterToolStripMenuItem_Click);
            // 
            // _colFilterName
            // 
            this._colFilterName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this._colFilterName.DataPropertyName = "Name";
            this._colFilterName.HeaderText = "Name";
            this._colFilterName.Name = "_colFilterName";
            this._colFilterName.ReadOnly = true;
            // 
            // _colGroup
            // 
            this._colGroup.DataPropertyName = "Group";
            this._colGroup.HeaderText = "Group";
            this._colGroup.Name = "_colGroup";
            this._colGroup.ReadOnly = true;
            this._colGroup.Width = 61;
            // 
            // _colShared
            // 
            this._colShared.DataPropertyName = "Shared";
            this._colShared.HeaderText = "Shared";
            this._colShared.Name = "_colShared";
            this._colShared.ReadOnly = true;
            this._colShared.Width = 47;
            // 
            // _colInUse
            // 
            this._colInUse.DataPropertyName = "InUse";
            this._colInUse.HeaderText = "In Use";
            this._colInUse.Name = "_colInUse";
            this._colInUse.ReadOnly = true;
            this._colInUse.ToolTipText = "Whether the filter is being used by another filter or strategy/plan.";
            this._colInUse.Width = 44;
            // 
            // _colOwner
            // 
            this._colOwner.DataPropertyName = "UserName";
            this._colOwner.HeaderText = "Owner";
            this._colOwner.Name = "_colOwner";
            this._colOwner.ReadOnly = true;
            this._colOwner.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this._colOwner.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this._colOwner.Width = 44;
            // 
            // _colDateLastEdited
            // 
            this._colDateLastEdited.DataPropertyName = "DateLastEdited";
            dataGridViewCellStyle3.Format = "d";
            dataGridViewCellStyle3.NullValue = null;
            this._colDateLastEdited.DefaultCellStyle = dataGridViewCellStyle3;
            this._colDateLastEdited.HeaderText = "Last Edited";
            this._colDateLastEdited.Name = "_colDateLastEdited";
            this._colDateLastEdited.ReadOnly = true;
            this._colDateLastEdited.Width = 85;
            // 
            // _colDateLastRun
            // 
            this._colDateLastRun.DataPropertyName = "DateLastRun";
            dataGridViewCellStyle4.Format = "d";
            dataGridViewCellStyle4.NullValue = null;
            this._colDateLastRun.DefaultCellStyle = dataGridViewCellStyle4;
            this._colDateLastRun.HeaderText = "Last Run";
            this._colDateLastRun.Name = "_colDateLastRun";
            this._colDateLastRun.ReadOnly = true;
            this._colDateLastRun.Width = 75;
            // 
            // ManageFiltersForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(841, 430);
            this.Controls.Add(this._TableLayoutPanel);
            this.Icon = VELVATEC.Roadsoft.Core.Properties.Resources.filter_icon;
            this.MinimizeBox = false;
            this.Name = "ManageFiltersForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Manage Filters";
            this.Load += new System.EventHandler(this.Form_Load);
            this._TableLayoutPanel.ResumeLayout(false);
            this._TableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._Grid)).EndInit();
            this._RightCLick_MenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

    }

    }
}
