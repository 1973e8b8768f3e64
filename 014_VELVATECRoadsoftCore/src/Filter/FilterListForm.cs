/*
 * Shows the saved filters from a FilterBuilder in a grid bound to a DataView, and returns the ID
 * (and optionally the name) of the row the user picks. The static entry points build the form in
 * Select or Delete mode, show it modally and read the current grid row after it closes. Form_Load
 * fills _SavedFilters and the group and owner combos. From then on, every change to the search
 * box, a combo or the unshared checkbox calls FilterTheFilterList, which rebuilds the view's
 * RowFilter. In Delete mode, OK closes the form only after SelectedFilterIsDeletable passes its
 * ownership, in-use and confirmation checks.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using DALRINOR.Common.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.WinForms.Controls;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared.Properties;
using DALRINOR.Common;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.WinForms;
using VELVATEC.Roadsoft;

namespace VELVATEC.Roadsoft.Core.Filter
{
    public partial class FilterListForm : RSLDCBaseForm
    {
        /// <summary>
        /// Passed to GetSavedFilterList in Form_Load; it has no other effect here.
        /// </summary>
        private bool _ExcludeCurrentFilter;
        private FilterBuilder _FilterBuilder;
        /// <summary>
        /// Data source of the grid; FilterTheFilterList replaces its RowFilter each time. It stays
        /// null when _FilterBuilder is null, because Form_Load then skips loading.
        /// </summary>
        private DataView _SavedFilters;
        /// <summary>
        /// Fixed at construction; Delete changes the caption and adds the deletion checks in
        /// _OKButton_Click.
        /// </summary>
        private FilterListForm.FormMode _FormMode;

        protected DataGridView Grid
        {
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
        protected DataView SavedFilters
        {
            get
            {
                return _SavedFilters;
            }
            set
            {
                if (_SavedFilters != value)
                {
                    _SavedFilters = value;
                }
            }
        }
        protected bool SearchTextBoxVisible
        {
            get
            {
                return _SearchTextBox.Visible;
            }
            set
            {
                _SearchTextBox.Visible = value;
            }
        }
        /// <summary>
        /// Reads the "ID" column of the current row's DataRowView and unboxes it as short, so the
        /// column must hold Int16 values or the cast throws. Returns 0 when there is no current row
        /// or it is not a DataRowView; the OK handler treats 0 as "nothing selected".
        /// </summary>
        protected short SelectedFilterID
        {
            get
            {
                short selectedFilterID = 0;

                if (_Grid.CurrentRow != null)
                {
                    DataRowView rowView = _Grid.CurrentRow.DataBoundItem as DataRowView;

                    if (rowView != null)
                    {
                        selectedFilterID = (short)rowView["ID"];
                    }
                }

                return selectedFilterID;
            }
        }
        /// <summary>
        /// Takes the "ComboDesc" column rather than "Name", so the returned text can differ from
        /// what the grid's Name column shows. It is empty when no row is current.
        /// </summary>
        private string SelectedFilterName
        {
            get
            {
                string selectedFilterName = string.Empty;

                if (_Grid.CurrentRow != null)
                {
                    DataRowView rowView = _Grid.CurrentRow.DataBoundItem as DataRowView;
                     
                    if (rowView != null)
                    {
                        selectedFilterName = rowView["ComboDesc"].ToSafeString();
                    }
                }

                return selectedFilterName;
            }
        }
        // Constructor
        // <param name="filterBuilder">The current filter</param>
        private FilterListForm(FilterBuilder filterBuilder, FilterListForm.FormMode formMode, bool excludeCurrentFilter) : this()
        {
            _FilterBuilder = filterBuilder;
            _FormMode = formMode;
            _ExcludeCurrentFilter = excludeCurrentFilter;

            // Select mode keeps the designer caption; only Delete mode overrides it.
            if(_FormMode == FilterListForm.FormMode.Delete)
            {
                this.Text = "Delete Saved Filter";
            }
        }
        // Empty constructor
        private FilterListForm()
        {
            // Runs first for every public path through this() chaining, so the controls exist
            // before the chained constructors set mode fields.
            InitializeComponent();

            _OKButton.Image = Resources.accept;
            _CancelButton.Image = Resources.cancel;

            // With auto-generation off, only the designer columns appear, each bound through its
            // DataPropertyName. Single selection keeps Grid.SelectedRows to one row for the
            // ownership check.
            _Grid.AutoGenerateColumns = false;
            _Grid.MultiSelect = false;

            Utilities.SetDataGridViewDefaults(_Grid);

            // Only power users see the checkbox; for everyone else it stays unchecked, so
            // FilterTheFilterList always adds the shared-or-own clause.
            _ShowUnsharedCheckbox.Visible = CoreUtils.GlobalUserInfo.IsPowerUser;
        }
         /// <summary>
         /// Defaults excludeCurrentFilter to false.
         /// </summary>
         private FilterListForm(FilterBuilder filterBuilder, FilterListForm.FormMode formMode) : this(filterBuilder, formMode, false)
        {
        }
         /// <summary>Constructor. Presents a dialog allowing the user to select a saved filter.</summary>
        /// <param name="filterBuilder">Instance of the FilterBuilder</param>
        /// <param name="excludeCurrentFilter">A flag to prevent the user's current filter setup from display in the filter list.</param>
         protected FilterListForm(FilterBuilder filterBuilder, bool excludeCurrentFilter) : this(filterBuilder, FilterListForm.FormMode.Select, excludeCurrentFilter)
        {
        }
         /// <param name="filterBuilder">Instance of the FilterBuilder</param>
        protected FilterListForm(FilterBuilder filterBuilder) : this(filterBuilder, FilterListForm.FormMode.Select)
        {
        }
        /// <summary>Opens the form for deleting a saved filter.</summary>
        /// <param name="filterBuilder">Instance of the FilterBuilder</param>
        /// <returns>The ID of the filter to delete, or 0 if cancelled</returns>
        public static short DeleteFilter(FilterBuilder filterBuilder, IWin32Window parentForm)
        {
            // Pressing Cancel, pressing Escape (the form's CancelButton) or using the window close
            // box yields DialogResult.Cancel, which returns 0. Otherwise the dialog was closed by
            // _OKButton_Click, which requires a nonzero ID.
            using(FilterListForm f = new FilterListForm(filterBuilder, FilterListForm.FormMode.Delete))
            {
                if(f.ShowDialog(parentForm) == DialogResult.Cancel)
                {
                    return 0;
                }

                return f.SelectedFilterID;
            }
        }
        /// <summary>
        /// Same flow as DeleteFilter but in Select mode, with no deletion checks.
        /// </summary>
        public static short GetFilterID(FilterBuilder filterBuilder, IWin32Window parentForm)
        {
            using(FilterListForm f = new FilterListForm(filterBuilder))
            {
                if(f.ShowDialog(parentForm) == DialogResult.Cancel)
                {
                    return 0;
                }

                return f.SelectedFilterID;
            }
        }
        /// <summary>Returns the selected Filter ID as well as its description (not saving the filter in the database)</summary>
        public static bool GetFilterIDAndName(IWin32Window parentWindow, FilterBuilder filterBuilder, bool excludeCurrentFilter, out short selectedFilterID, out string selectedFilterName)
        {
            using (FilterListForm f = new FilterListForm(filterBuilder, excludeCurrentFilter))
            {
                // The out parameters are assigned before the dialog so the cancel path has values;
                // -1 and an empty name mark cancellation here, unlike the 0 returned by the
                // single-value methods.
                selectedFilterID = -1;
                selectedFilterName = string.Empty;

                if (f.ShowDialog(parentWindow) == DialogResult.Cancel)
                {
                    return false;
                }

                selectedFilterID = f.SelectedFilterID;
                selectedFilterName = f.SelectedFilterName;
                return true;
            }
        }
        public static bool GetFilterIDAndName(IWin32Window parentWindow, FilterBuilder filterBuilder, out short selectedFilterID, out string selectedFilterName)
        {
            return GetFilterIDAndName(parentWindow, filterBuilder, false, out selectedFilterID, out selectedFilterName);
        }

        public static bool GetFilterIDAndName(FilterBuilder filterBuilder, bool excludeCurrentFilter, out short selectedFilterID, out string selectedFilterName)
        {
            // A null owner window lets ShowDialog pick its default owner.
            return GetFilterIDAndName(null, filterBuilder, excludeCurrentFilter, out selectedFilterID, out selectedFilterName);
        }
        public static bool GetFilterIDAndName(FilterBuilder filterBuilder, out short selectedFilterID, out string selectedFilterName)
        {
            return GetFilterIDAndName(null, filterBuilder, out selectedFilterID, out selectedFilterName);
        }

        private void _Grid_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                // Cleared first so that no current row, or a row without a DataRowView, leaves the
                // description empty rather than stale.
                _DescriptionTextBox.Text = string.Empty;

                if(_Grid.CurrentRow == null)
                {
                    return;
                }

                DataRowView rowView = _Grid.CurrentRow.DataBoundItem as DataRowView;

                if(rowView != null)
                {
                    _DescriptionTextBox.Text = rowView["Description"].ToSafeString();
                }
            }
            catch(Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }
        private void _GroupComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Ignores the SelectedIndexChanged raised while Form_Load binds the combo's data
                // source inside a HushHelper, so binding alone does not rebuild the row filter.
                if (HushHelper.IsKeyHushed(_GroupComboBox))
                {
                    return;
                }

                FilterTheFilterList();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }
        private void Form_Load(object sender, EventArgs e)
        {
            try
            {
                // With no builder, nothing is bound and _SavedFilters stays null.
                if(_FilterBuilder != null)
                {
                    // Saved filter(s)
                    _SavedFilters = _FilterBuilder.GetSavedFilterList(_ExcludeCurrentFilter, CoreUtils.GlobalUserInfo.IsPowerUser);
                    _Grid.DataSource = _SavedFilters;

                    // Filter Group(s)
                    List<string> savedFilterGroupList = _FilterBuilder.GetSavedFilterGroupList();
                    using (new HushHelper(_GroupComboBox))
                    {
                        _GroupComboBox.DataSource = savedFilterGroupList;
                    }

                    string lastSavedFilterGroup = CoreUtils.FilterBuilderSettings.LastSavedFilterGroup.ToSafeString();

                    // The remembered group is restored only if it is still in the list. This
                    // assignment is outside the hush, so it filters at once, before the owner
                    // combo is bound.
                    if(!lastSavedFilterGroup.IsNullOrEmpty() && savedFilterGroupList.Contains(lastSavedFilterGroup))
                    {
                        _GroupComboBox.SelectedItem = lastSavedFilterGroup;
                    }

                    // Saved Filter Owner(s)
                    List<string> savedFilterOwnerNameList = _FilterBuilder.GetSavedFilterOwnerNameList();
                    using (new HushHelper(_OwnerComboBox))
                    {
                        _OwnerComboBox.DataSource = savedFilterOwnerNameList;
                    }

                    // Applies every criterion again now that both combos are bound.
                    FilterTheFilterList();
                }
            }
            catch(Exception ex)
            {
                CommonUtils.DisplayException(ex, this);

                // After a load failure, OK is disabled so the button cannot return a half-loaded
                // selection.
                _OKButton.Enabled = false;
            }
        }
        private void _OKButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Also reached from a grid double-click. Without a current row the click does
                // nothing, and the dialog stays open.
                if(this.SelectedFilterID == 0)
                {
                    return;
                }
                if(_FormMode == FilterListForm.FormMode.Delete)
                {
                    if(SelectedFilterIsDeletable() == false)
                    {
                        return;
                    }
                }

                // Setting DialogResult on a modal form already ends ShowDialog; the static callers
                // then read SelectedFilterID from the still-undisposed form.
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch(Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }
        private void _OwnerComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if(HushHelper.IsKeyHushed(_OwnerComboBox))
                {
                    return;
                }

                this.FilterTheFilterList();
            }
            catch(Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }
        private void _SearchTextBox_Search(object sender, EventArgs e)
        {
            try
            {
                this.FilterTheFilterList();
            }
            catch(Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }
        private void _ShowUnsharedCheckbox_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                FilterTheFilterList();
            }
            catch(Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }
        /// <summary>
        /// Builds a DataView RowFilter by joining the active criteria with AND. For example, search
        /// 50%, group Bridges, no owner, checkbox unchecked and user ID 7 give: Name LIKE '%50[%]%'
        /// AND [Group]='Bridges' AND ([Shared]=1 OR ([UserID]=7 AND [Shared]=0)). An empty filter
        /// string shows every loaded row.
        /// </summary>
        private void FilterTheFilterList()
        {
            string searchPhrase = this._SearchTextBox.Text;
            // Both selections are trimmed, so an item that is empty or whitespace means "no
            // restriction" for that criterion.
            string groupName = _GroupComboBox.SelectedItem.ToSafeString().Trim();
            string ownerName = _OwnerComboBox.SelectedItem.ToSafeString().Trim();

            string filter = string.Empty;

            if(!searchPhrase.IsNullOrEmpty())
            {
                filter = string.Format("Name LIKE '%{0}%'", EscapeLikeValue(searchPhrase));
            }

            if(!groupName.IsNullOrEmpty())
            {
                if(!filter.IsNullOrEmpty())
                {
                    filter += " AND ";
                }

                // Single quotes are doubled so A'B becomes 'A''B' inside the expression literal.
                // The Group column is hidden because every remaining row would show the same
                // value.
                filter += "[Group]='" + groupName.Replace("'", "''") + "'";
                _colGroup.Visible = false;
            }
            else
            {
                _colGroup.Visible = true;
            }

            if(!ownerName.IsNullOrEmpty())
            {
                if(!filter.IsNullOrEmpty())
                {
                    filter += " AND ";
                }

                // The owner combo matches on UserName, the column the Owner grid column displays.
                filter += "[UserName]='" + ownerName.Replace("'", "''") + "'";
                _colOwner.Visible = false;
            }
            else
            {
                _colOwner.Visible = true;
            }

            // Unchecked shows all shared filters plus the current user's own unshared ones;
            // checked drops the clause and shows every row the builder loaded.
            if (!_ShowUnsharedCheckbox.Checked)
            {
                if (!filter.IsNullOrEmpty())
                {
                    filter += " AND ";
                }

                // Only show unshared filters for the current user
                filter += string.Format("([Shared]=1 OR ([UserID]={0} AND [Shared]=0))", CoreUtils.GlobalUserInfo.ID);
            }

            _SavedFilters.RowFilter = filter;

            // Stored even when empty, so clearing the group here also clears what Form_Load
            // restores next time.
            CoreUtils.FilterBuilderSettings.LastSavedFilterGroup = groupName;
        }
        /// <summary>
        /// Wraps the DataColumn LIKE wildcards * and %, and the bracket characters, in brackets so
        /// they match literally, and doubles quotes for the string literal. For example, a*b'c
        /// becomes a[*]b''c.
        /// </summary>
        private static string EscapeLikeValue(string value)
        {
            StringBuilder escaped = new StringBuilder();
            foreach (char ch in value)
            {
                if (ch == '*' || ch == '%' || ch == '[' || ch == ']')
                {
                    escaped.Append('[').Append(ch).Append(']');
                }
                else if (ch == '\'')
                {
                    escaped.Append("''");
                }
                else
                {
                    escaped.Append(ch);
                }
            }
            return escaped.ToString();
        }
        /// <summary>
        /// Runs three checks in order: ownership, then use elsewhere, then user confirmation. Each
        /// failure shows its own message and returns false, which keeps the dialog open for another
        /// choice.
        /// </summary>
        private bool SelectedFilterIsDeletable()
        {
            List<string> notOwnedFilterList;
            if(!_FilterBuilder.HasFilterOwnership(Grid.SelectedRows, out notOwnedFilterList))
            {
                string msg = "This filter is not owned by you and cannot be deleted.";
                MessageBox.Show(this, msg, "Cannot Delete", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            if(_FilterBuilder.FilterInUse(this.SelectedFilterID))
            {
                // The in-use rows are fetched only after FilterInUse reports a use, and are shown
                // in a read-only viewer with no OK button.
                DataTable filterInUse = _FilterBuilder.FilterInUseList(this.SelectedFilterID);
                string msg = "This filter is being used in another filter, strategy, or project plan and cannot be deleted. " +
                    "The list below will be copied to your clipboard after closing this message:";

                DataTableFormArguments args = new DataTableFormArguments();
                args.DataTable = filterInUse;
                args.ShowOKButton = false;
                args.FormCaption = "Filter In Use";
                args.Message = msg;
                args.ShowFormControlButton = false;

                using(DataTableForm frm = new DataTableForm(args))
                {
                    frm.ShowDialog(this);
                }

                // After the viewer closes, the clipboard receives the first column of each in-use
                // row, one per line.
                Clipboard.Clear();
                Clipboard.SetText(String.Join(Environment.NewLine, filterInUse.AsEnumerable().Select(r => r[0].ToSafeString()).ToList()));

                return false;
            }

            // The confirmation quotes the ComboDesc value from SelectedFilterName; answering No
            // returns false.
            string confirmMsg = "Delete the selected filter:" + Environment.NewLine + Environment.NewLine + this.SelectedFilterName;
            if(MessageBox.Show(this, confirmMsg, "Delete Filter", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Select drives the loading dialog; Delete adds the checks in SelectedFilterIsDeletable.
        /// </summary>
        private enum FormMode
        {
            Select, Delete  
        }
    }
}
