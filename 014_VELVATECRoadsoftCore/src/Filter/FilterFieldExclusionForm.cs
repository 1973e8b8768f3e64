/*
 * Lets the user move filter fields and whole display groups between included and excluded lists
 * for the filter builder's map layer, and saves the exclusions when Apply is clicked. Form_Load
 * reads the stored exclusions and the builder's fields into four BindingLists bound to two grids
 * and two list boxes, so every change to a list shows on screen at once. The arrow buttons, and
 * double-clicks on the grids and list boxes, all route through the helper methods, which insert
 * each moved item before the first entry that sorts after it. Excluding a group also excludes its
 * included fields, while returning a field or a group also returns its group to the included list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Common;
using VELVATEC.Roadsoft.Shared;
using DALRINOR.Common.Utils;

namespace VELVATEC.Roadsoft.Core.Filter
{
    /// <summary>
    /// Form for editing available filter fields.
    /// </summary>
    internal partial class FilterFieldExclusionForm : RSLDCBaseForm
    {
        /// <summary>
        /// Supplies the field list and the map layer whose type keys the stored exclusions.
        /// </summary>
        private FilterBuilder _FilterBuilder;
        /// <summary>
        /// The four lists are created in Form_Load and are null until then; each is the data source
        /// of one grid or list box.
        /// </summary>
        private BindingList<FilterField> _IncludedFields;
        private BindingList<FilterField> _ExcludedFields;
        private BindingList<string> _IncludedGroups;
        private BindingList<string> _ExcludedGroups;

        public FilterFieldExclusionForm(FilterBuilder filterBuilder)
        {
            InitializeComponent();

            _AddFieldButton.Image = Properties.Resources.Arrow1_Right;
            _RemoveFieldButton.Image = Properties.Resources.Arrow1_Left;
            _AddGroupButton.Image = Properties.Resources.Arrow1_Right;
            _RemoveGroupButton.Image = Properties.Resources.Arrow1_Left;
            _ApplyButton.Image = Shared.Properties.Resources.accept;
            _CancelButton.Image = Shared.Properties.Resources.cancel;
            _FilterBuilder = filterBuilder;

            // Turned off so only the designer's Field and Group columns, bound to Description and
            // DisplayGroup, are shown.
            _GridExcluded.AutoGenerateColumns = false;
            _GridIncluded.AutoGenerateColumns = false;

            // DisplayedCells auto-sizing measures only the rows on screen, so columns are sized
            // again after scrolling. The resize runs through DelayedEventHandler with a 500 delay
            // on the current synchronization context, and is skipped when the first call returns
            // true.
            _GridIncluded.Scroll += (s, sea) =>
            {
                string key = "Grid_Scroll";
                if (DelayedEventHandler.DelayedEvent(this, key, true))
                    return;
                DelayedEventHandler.DelayedEvent(this, key, SynchronizationContext.Current, 500, () =>
                {
                    _GridIncluded.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.DisplayedCells);
                });
            };
            _GridExcluded.Scroll += (s, sea) =>
            {
                string key = "Grid_Scroll";
                if (DelayedEventHandler.DelayedEvent(this, key))
                    return;
                DelayedEventHandler.DelayedEvent(this, key, SynchronizationContext.Current, 500, () =>
                {
                    _GridExcluded.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.DisplayedCells);
                });
            };
        }

        #region TableLayoutPanel_Buttons

        private void _AddFieldButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Each selected row's bound FilterField is moved into the excluded list.
                foreach (DataGridViewRow row in _GridIncluded.SelectedRows)
                {
                    AddFieldToExcluded((FilterField)row.DataBoundItem);
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _AddGroupButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Selected items are copied first because AddGroupToExcluded removes them from
                // _IncludedGroups, the list box's data source, which changes SelectedItems.
                List<string> selectedItems = new List<string>();
                foreach (object selectedItem in _ListBoxIncluded.SelectedItems)
                    selectedItems.Add(selectedItem.ToString());
                foreach (string grp in selectedItems)
                    AddGroupToExcluded(grp);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _ApplyButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Stores the excluded groups and fields under the layer type cast to int. Cancel
                // has no handler and saves nothing, because the designer gives it
                // DialogResult.Cancel.
                CoreUtils.FilterBuilderSettings.SetExclusions((int)_FilterBuilder.MapLayer.RSLayerType, _ExcludedGroups.ToList(), _ExcludedFields.ToList());
                this.DialogResult = DialogResult.OK;
                this.Close();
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
                // Stored exclusions are read first, because the included lists below are built by
                // leaving out what they contain.
                _ExcludedGroups = new BindingList<string>(CoreUtils.FilterBuilderSettings.GetExcludedDisplayGroups(_FilterBuilder.MapLayer.RSLayerType));
                _ExcludedFields = new BindingList<FilterField>(CoreUtils.FilterBuilderSettings.GetExcludedFilterFields(_FilterBuilder.MapLayer.RSLayerType));
                // Alias fields never appear in either grid. The included list starts out ordered
                // by Description and then by DisplayGroup.
                _IncludedFields = new BindingList<FilterField>(_FilterBuilder.FilterFields
                    .Where(ff => ff.Type != FilterFieldType.Alias && !_ExcludedGroups.Contains(ff.DisplayGroup) && !_ExcludedFields.Contains(ff))
                    .OrderBy(ff => ff.Description)
                    .ThenBy(ff => ff.DisplayGroup)
                    .ToList());
                _GridIncluded.DataSource = _IncludedFields;
                _GridExcluded.DataSource = _ExcludedFields;

                // Groups are taken only from included fields, so a group whose fields are all
                // excluded individually does not appear in the included groups.
                _IncludedGroups = new BindingList<string>(_IncludedFields
                    .Where(ff => !_ExcludedGroups.Contains(ff.DisplayGroup))
                    .Select(ff => ff.DisplayGroup)
                    .Distinct()
                    .OrderBy(ff => ff)
                    .ToList());
                _ListBoxIncluded.DataSource = _IncludedGroups;
                _ListBoxExcluded.DataSource = _ExcludedGroups;
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
                // After a load failure, the tabs and Apply are disabled so the half-built lists
                // can be neither edited nor saved.
                _ApplyButton.Enabled = false;
                _TabControl.Enabled = false;
            }
        }

        private void _RemoveFieldButton_Click(object sender, EventArgs e)
        {
            try
            {
                foreach (DataGridViewRow row in _GridExcluded.SelectedRows)
                {
                    FilterField field = (FilterField)row.DataBoundItem;
                    // Returning a single field also returns its group, so a group never stays
                    // excluded while one of its fields is included.
                    RemoveGroupFromExcluded(field.DisplayGroup);
                    RemoveFieldFromExcluded(field);
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _RemoveGroupButton_Click(object sender, EventArgs e)
        {
            try
            {
                List<string> selectedItems = new List<string>();
                foreach (object selectedItem in _ListBoxExcluded.SelectedItems)
                    selectedItems.Add(selectedItem.ToString());
                foreach (string grp in selectedItems)
                {
                    RemoveGroupFromExcluded(grp);
                    // The matching fields are copied with ToList because RemoveFieldFromExcluded
                    // changes _ExcludedFields during the loop.
                    foreach (FilterField field in _ExcludedFields.Where(ff => ff.DisplayGroup == grp).ToList())
                        RemoveFieldFromExcluded(field);
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        #endregion TableLayoutPanel_Buttons

        #region Helpers

        /// <summary>
        /// Inserts by Name using culture-aware string.CompareTo. For example, with excluded names A
        /// and C, adding B places it at index 1, and adding D appends it at the end.
        /// </summary>
        private void AddFieldToExcluded(FilterField field)
        {
            _IncludedFields.Remove(field);
            int i = 0;
            foreach (FilterField ff in _ExcludedFields)
            {
                if (field.Name.CompareTo(ff.Name) < 0)
                {
                    _ExcludedFields.Insert(i, field);
                    return;
                }
                i++;
            }
            _ExcludedFields.Add(field);
        }

        private void AddGroupToExcluded(string grp)
        {
            // Removing a group that is not listed has no effect, so this also works for groups
            // that were never in the list.
            _IncludedGroups.Remove(grp);
            // Also find all fields from included groups and move them to excluded.
            foreach (FilterField field in _IncludedFields.Where(ff => ff.DisplayGroup == grp).ToList())
                AddFieldToExcluded(field);
            int i = 0;
            foreach (string gg in _ExcludedGroups)
            {
                // The field moves above happen before this insert. A group is inserted before the
                // first excluded group that sorts equal to or after it.
                if (grp.CompareTo(gg) < 1)
                {
                    _ExcludedGroups.Insert(i, grp);
                    return;
                }
                i++;
            }
            _ExcludedGroups.Add(grp);
        }

        private void AddGroupToIncluded(string grp)
        {
            // Removing first keeps the group from being listed twice if it is already present; it
            // is then inserted before the first group that sorts after it.
            _IncludedGroups.Remove(grp);
            int i = 0;
            foreach (string gg in _IncludedGroups)
            {
                if (grp.CompareTo(gg) < 0)
                {
                    _IncludedGroups.Insert(i, grp);
                    return;
                }
                i++;
            }
            _IncludedGroups.Add(grp);
        }

        private void RemoveFieldFromExcluded(FilterField field)
        {
            // Puts the field back into the included grid by Name order, the same way
            // AddFieldToExcluded inserts into the excluded grid.
            _ExcludedFields.Remove(field);
            int i = 0;
            foreach (FilterField ff in _IncludedFields)
            {
                if (field.Name.CompareTo(ff.Name) < 0)
                {
                    _IncludedFields.Insert(i, field);
                    return;
                }
                i++;
            }
            _IncludedFields.Add(field);
        }

        private void RemoveGroupFromExcluded(string grp)
        {
            // This check lets callers pass any group. The move to the included groups happens only
            // when the group was actually excluded.
            if (_ExcludedGroups.Contains(grp))
            {
                _ExcludedGroups.Remove(grp);
                AddGroupToIncluded(grp);
            }
        }
        #endregion Helpers
    }
}
