/*
 * Builds filter criteria against a FilterBuilder and shows the records they select. The user picks
 * a field from a grid that is narrowed by a group combo and a search box, then picks an operator,
 * then enters values in a text box, list box or combo, or through a lookup dialog.
 * UpdateCriteriaValues sets _CurrentFilterField and _ValueEntryType, and AddCriteria later reads
 * them to build and add a criteria. Each criteria change reruns RetrieveRecords, which updates the
 * results caption and the criteria text. Initialize must run before any handler, because every
 * handler dereferences _FilterBuilder. Saved filters are opened, saved and deleted through
 * FilterListForm and FilterSaveForm.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Common.WinForms;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.WinForms.Controls;
using VELVATEC.Roadsoft.Core.Properties;

namespace VELVATEC.Roadsoft.Core.Filter
{
  public partial class FilterBuilderControl : UserControl
  {
    /// <summary>
    /// Selects which input AddCriteria reads values from. Dialog has no control of its own:
    /// UpdateCriteriaValues sets it after the combo or list box has already been shown, and
    /// AddCriteria then ignores those inputs and opens the field's lookup dialog.
    /// </summary>
    enum ValueEntryType
    {
      TextBox,
      ListBox,
      ComboBox,
      Dialog
    }

    /// <summary>
    /// Set by Initialize. It holds the field catalogue, the criteria list bound to _CriteriaGrid,
    /// and the retrieved records.
    /// </summary>
    FilterBuilder _FilterBuilder;
    /// <summary>
    /// Set by UpdateCriteriaValues and reset to null by LoadFilterFields. While it is null,
    /// AddCriteria does nothing.
    /// </summary>
    FilterField _CurrentFilterField;
    ValueEntryType _ValueEntryType;
    /// <summary>
    /// One-shot flag set by a plain left click on a criteria row. The next LoadFilterFields call
    /// matches the whole description instead of a substring, then resets the flag to false.
    /// </summary>
    bool _ExactSearch;

    /// <summary>
    /// Modifier state for the criteria grid. KeyDown records it and KeyUp clears both keys, so
    /// releasing either key clears both. Only the mouse handlers read these fields.
    /// </summary>
    bool _shiftKey;
    bool _ctrlKey;

    const int FIELD_COL = 0;

    /// <summary>
    /// Gives code outside this control access to the designer-built context menu of the criteria
    /// grid.
    /// </summary>
    public ContextMenuStrip CriteriaContextMenu
    {
      get { return _CriteriaContextMenu; }
    }


    /// <summary>
    /// The toolbar and Add button images are assigned after InitializeComponent has created the
    /// buttons. AutoGenerateColumns is turned off so the grids show only the designer columns,
    /// which bind through DataPropertyName when a list of FilterField or FilterCriteria is
    /// assigned.
    /// </summary>
    public FilterBuilderControl()
    {
      InitializeComponent();

      _OpenButton.Image = Resources.openfolderHS;
      _SaveButton.Image = Resources.database_save;
      _SaveAsButton.Image = Resources.disk_multiple;
      _DeleteButton.Image = global::VELVATEC.Roadsoft.Shared.Properties.Resources.delete; 
      _ClearButton.Image = Resources.clear;
      _AddCriteriaButton.Image = global::VELVATEC.Roadsoft.Shared.Properties.Resources.add; 

      _FieldGrid.AutoGenerateColumns = false;
      _CriteriaGrid.AutoGenerateColumns = false;
    }

    /// <summary>
    /// The Add button and a double-click on the value list box both call this handler. Errors are
    /// shown to the user instead of being thrown on.
    /// </summary>
    void _AddCriteriaButton_Click(object sender, EventArgs e)
    {
      try
      {
        AddCriteria();
      }
      catch (Exception ex)
      {
        CommonUtils.DisplayException(ex, ParentForm);
      }
    }

    /// <summary>
    /// Runs only after the user confirms. It empties the builder, then blanks the field search
    /// text.
    /// </summary>
    void _ClearButton_Click(object sender, EventArgs e)
    {
      try
      {
        if (MessageBox.Show(this, @"Clear all criteria from the Filter Builder?", "Clear Criteria",
          MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
          return;

        ClearFilter();
        _SearchTextBox.Text = String.Empty;
      }
      catch (Exception ex)
      {
        CommonUtils.DisplayException(ex, ParentForm);
      }
    }

    /// <summary>
    /// Enables the menu items to match what is under the grid. With no criteria, all items are off.
    /// With criteria but no current row, only Clear All is on. With a bound row, Edit is on only
    /// for non-Lgl criteria that have more than one value, the same conditions EditCriteria
    /// enforces. If no rows are selected, all three items are turned off even when criteria exist.
    /// </summary>
    void _CriteriaContextMenu_Opening(object sender, CancelEventArgs e)
    {
      if (!_FilterBuilder.HasCriteria)
      {
        _EditCriteriaMenuItem.Enabled = false;
        _DeleteCriteriaMenuItem.Enabled = false;
        _ClearAllCriteriaMenuItem.Enabled = false;
      }
      else if (_CriteriaGrid.CurrentRow == null)
      {
        _EditCriteriaMenuItem.Enabled = false;
        _DeleteCriteriaMenuItem.Enabled = false;
        _ClearAllCriteriaMenuItem.Enabled = true;
      }
      else
      {
        // If the current row is not bound to a FilterCriteria, the method returns early, and Clear
        // All keeps whatever state it had before.
        var criteria = _CriteriaGrid.CurrentRow.DataBoundItem as FilterCriteria;
        if (criteria == null)
        {
          _EditCriteriaMenuItem.Enabled = false;
          _DeleteCriteriaMenuItem.Enabled = false;
          return;
        }

        _EditCriteriaMenuItem.Enabled = criteria.Field.Type != FilterFieldType.Lgl && criteria.Values.Count > 1; //Optional, Conditional
        _DeleteCriteriaMenuItem.Enabled = true;
        _ClearAllCriteriaMenuItem.Enabled = true;

        if (_CriteriaGrid.SelectedRows.Count == 0)
        {
          _EditCriteriaMenuItem.Enabled = false;
          _DeleteCriteriaMenuItem.Enabled = false;
          _ClearAllCriteriaMenuItem.Enabled = false;
        }
      }
    }

    void _CriteriaGrid_KeyDown(object sender, KeyEventArgs e)
    {
      _shiftKey = e.Shift;
      _ctrlKey = e.Control;
      e.Handled = true;
    }

    void _CriteriaGrid_KeyUp(object sender, KeyEventArgs e)
    {
      _shiftKey = false;
      _ctrlKey = false;
      e.Handled = true;
    }

    /// <summary>
    /// HitTest gives row -1 for headers and empty space, so those clicks, and any index beyond the
    /// rows, are ignored before the button is dispatched.
    /// </summary>
    void _CriteriaGrid_MouseDown(object sender, MouseEventArgs e)
    {
      try
      {
        DataGridView.HitTestInfo hti = _CriteriaGrid.HitTest(e.X, e.Y);

        if (hti.RowIndex < 0 || hti.RowIndex >= _CriteriaGrid.Rows.Count) return;

        if (e.Button == MouseButtons.Right) _CriteriaGrid_RightClick(hti);
        if (e.Button == MouseButtons.Left) _CriteriaGrid_LeftClick(hti);
      }
      catch (Exception ex)
      {
        CommonUtils.DisplayException(ex, ParentForm);
      }
    }

    /// <summary>
    /// A plain left click, with neither Shift nor Ctrl held, sets the exact-search flag and puts
    /// the criteria's FieldName in the search box. LoadFilterFields can then narrow the field grid
    /// to fields whose Description equals that name, ignoring case.
    /// </summary>
    void _CriteriaGrid_LeftClick(DataGridView.HitTestInfo hti)
    {
      if (_shiftKey || _ctrlKey) return;

      var criteria = _CriteriaGrid.Rows[hti.RowIndex].DataBoundItem as FilterCriteria;
      if (criteria == null) return;

      _ExactSearch = true;
      _SearchTextBox.Text = criteria.FieldName;
    }

    /// <summary>
    /// Applies click-style selection rules to right clicks so the context menu acts on the intended
    /// rows. Shift selects the range between the current row and the clicked row. Ctrl+Shift clears
    /// the selection first and then toggles that range, so only the range ends up selected. Ctrl
    /// alone flips the clicked row. A plain right click on an unselected row selects only that row.
    /// A plain right click on a selected row leaves the selection as it is.
    /// </summary>
    void _CriteriaGrid_RightClick(DataGridView.HitTestInfo hti)
    {
      if (_CriteriaGrid.Rows[hti.RowIndex].Selected)
      {
        if (_shiftKey)
        {
          if (_ctrlKey)
          {
            // Worked range: with the current row at 2 and a click on row 5, from is 2 and
            // totalRows is 5 - 2 + 1 = 4, so rows 2, 3, 4 and 5 are affected. Clicking above the
            // current row gives the same range, because Min and Max order the two ends.
            int from = Math.Min(hti.RowIndex, _CriteriaGrid.CurrentRow.Index);
            int totalRows = Math.Max(hti.RowIndex, _CriteriaGrid.CurrentRow.Index) - from + 1;

            _CriteriaGrid.ClearSelection();
            Enumerable.Range(from, totalRows).ToList().ForEach(i => _CriteriaGrid.Rows[i].Selected = !_CriteriaGrid.Rows[i].Selected);
          }
          else
          {
            int from = Math.Min(hti.RowIndex, _CriteriaGrid.CurrentRow.Index);
            int totalRows = Math.Max(hti.RowIndex, _CriteriaGrid.CurrentRow.Index) - from + 1;

            Enumerable.Range(from, totalRows).ToList().ForEach(i => _CriteriaGrid.Rows[i].Selected = true);
          }
        }
        else if (_ctrlKey)
          _CriteriaGrid.Rows[hti.RowIndex].Selected = false;
      }
      else
      {
        if (_shiftKey)
        {
          if (_ctrlKey)
          {
            int from = Math.Min(hti.RowIndex, _CriteriaGrid.CurrentRow.Index);
            int totalRows = Math.Max(hti.RowIndex, _CriteriaGrid.CurrentRow.Index) - from + 1;

            _CriteriaGrid.ClearSelection();
            Enumerable.Range(from, totalRows).ToList().ForEach(i => _CriteriaGrid.Rows[i].Selected = !_CriteriaGrid.Rows[i].Selected);
          }
          else
          {
            int from = Math.Min(hti.RowIndex, _CriteriaGrid.CurrentRow.Index);
            int totalRows = Math.Max(hti.RowIndex, _CriteriaGrid.CurrentRow.Index) - from + 1;

            Enumerable.Range(from, totalRows).ToList().ForEach(i => _CriteriaGrid.Rows[i].Selected = true);
          }
        }
        else if (_ctrlKey)
          _CriteriaGrid.Rows[hti.RowIndex].Selected = true;
        else
        {
          _CriteriaGrid.ClearSelection();
          _CriteriaGrid.Rows[hti.RowIndex].Selected = true;
        }

        // The search box is updated only when the clicked row was not already selected.
        // Right-clicking inside an existing selection does not change the field grid.
        var criteria = _CriteriaGrid.Rows[hti.RowIndex].DataBoundItem as FilterCriteria;
        if (criteria == null) return;

        _SearchTextBox.Text = criteria.FieldName;
      }
    }

    /// <summary>
    /// Colours each row by its criteria group: group 2 uses the Info colours, group 3 light gray
    /// and group 4 light green. Group 1 and any other value return before the style is touched. The
    /// style is set on the row's own DefaultCellStyle.
    /// </summary>
    void _CriteriaGrid_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
    {
      try
      {
        var criteria = _CriteriaGrid.Rows[e.RowIndex].DataBoundItem as FilterCriteria;
        if (criteria == null || criteria.CriteriaGroup == 1)
          return;

        DataGridViewCellStyle rowStyle = _CriteriaGrid.Rows[e.RowIndex].DefaultCellStyle;
        switch (criteria.CriteriaGroup)
        {
          case 2:
            rowStyle.BackColor = SystemColors.Info;
            rowStyle.ForeColor = SystemColors.InfoText;
            break;

          case 3:
            rowStyle.BackColor = Color.LightGray;
            break;

          case 4:
            rowStyle.BackColor = Color.LightGreen;
            break;
        }
      }
      catch (Exception ex)
      {
        // Painting failures are only written to trace output, so drawing the grid never opens an
        // error dialog.
        System.Diagnostics.Trace.WriteLine(@"Swallowed exception (" + ex.GetType().Name + @") doing CriteriaGrid_RowPostPaint: " + ex.ToHumanReadableString(), typeof(FilterBuilderControl).Name);
      }
    }

    void _CustomizeFieldListMenuItem_Click(object sender, EventArgs e)
    {
      try
      {
        // Reloading happens only when the exclusion form returns OK. Groups are loaded before
        // fields because LoadFilterFields reads the group combo's SelectedIndex, which
        // LoadFilterFieldGroups resets to the "All Field Groups" entry.
        using (var form = new FilterFieldExclusionForm(_FilterBuilder))
        {
          if (form.ShowDialog(this) != DialogResult.OK)
            return;

          LoadFilterFieldGroups();
          LoadFilterFields();
        }
      }
      catch (Exception ex)
      {
        CommonUtils.DisplayException(ex, ParentForm);
      }
    }

    void _DeleteButton_Click(object sender, EventArgs e)
    {
      try
      {
        if (CoreUtils.GlobalUserInfo.ReadOnly &&
          MessageBox.Show(this, @"Roadsoft is currently in read-only mode which may cause any filter changes to be lost. Would you like to continue?", @"Roadsoft Read-Only", MessageBoxButtons.YesNo,
          MessageBoxIcon.Warning) == DialogResult.No)
          return;

        // A return of 0 means no filter was deleted, and nothing further happens.
        short filterID = FilterListForm.DeleteFilter(_FilterBuilder, this);
        if (filterID == 0) return;

        // This comparison runs before the builder's DeleteFilter call, so it checks the builder's
        // ID as it was before the deletion.
        bool deletedLoadedFilter = _FilterBuilder.ID == filterID;
        _FilterBuilder.DeleteFilter(filterID);
        // If the deleted filter is the one loaded in the builder, the editor is reset so
        // it doesn't show criteria for a filter that no longer exists.
        if (deletedLoadedFilter)
          ClearFilter();
      }
      catch (Exception ex)
      {
        CommonUtils.DisplayException(ex, ParentForm);
      }
    }

    void _DeleteCriteriaMenuItem_Click(object sender, EventArgs e)
    {
      try
      {
        // Deletes each selected row's criteria in turn. Each DeleteCriteria call retrieves records
        // again, so removing three rows runs three retrievals. The loop stops at the first row
        // that is not bound to a FilterCriteria.
        if (!_FilterBuilder.HasCriteria || _CriteriaGrid.CurrentRow == null) return;

        foreach (DataGridViewRow row in _CriteriaGrid.SelectedRows)
        {
          var criteria = row.DataBoundItem as FilterCriteria;
          if (criteria == null) return;

          DeleteCriteria(criteria);
        }
      }
      catch (Exception ex)
      {
        CommonUtils.DisplayException(ex, ParentForm);
      }
    }

    void _EditCriteriaMenuItem_Click(object sender, EventArgs e)
    {
      try
      {
        if (!_FilterBuilder.HasCriteria || _CriteriaGrid.CurrentRow == null) return;

        // Edits only the current row, even when several rows are selected.
        var criteria = _CriteriaGrid.CurrentRow.DataBoundItem as FilterCriteria;
        if (criteria == null) return;

        EditCriteria(criteria);
      }
      catch (Exception ex)
      {
        CommonUtils.DisplayException(ex, ParentForm);
      }
    }

    void _FieldGrid_SelectionChanged(object sender, EventArgs e)
    {
      // While HushHelper has hushed the field grid, selection changes do not rebuild the operator
      // and value inputs.
      if (HushHelper.IsKeyHushed(_FieldGrid))
      {
        return;
      }

      try
      {
        UpdateCriteriaValues();
      }
      catch (Exception ex)
      {
        CommonUtils.DisplayException(ex, ParentForm);
      }
    }

    void _GroupComboBox_SelectedIndexChanged(object sender, EventArgs e)
    {
      try
      {
        // LoadFilterFieldGroups hushes the combo while it replaces the DataSource, so rebinding
        // does not trigger a second field reload here.
        if (HushHelper.IsKeyHushed(_GroupComboBox))
        {
          return;
        }
        LoadFilterFields();
      }
      catch (Exception ex)
      {
        CommonUtils.DisplayException(ex, ParentForm);
      }
    }

    /// <summary>
    /// Operators whose text contains EMPTY in any case take no value, so the text box is cleared
    /// and disabled. With a list of strings as DataSource and no ValueMember, SelectedValue is the
    /// operator string itself.
    /// </summary>
    void _OperatorListBox_SelectedIndexChanged(object sender, EventArgs e)
    {
      try
      {
        if (_OperatorListBox.SelectedValue == null)
          return;

        if (_OperatorListBox.SelectedValue.ToString().ToUpper().Contains("EMPTY"))
        {
          _ValueTextBox.Enabled = false;
          _ValueTextBox.Text = null;
        }
        else
          _ValueTextBox.Enabled = true;
      }
      catch (Exception ex)
      {
        CommonUtils.DisplayException(ex, ParentForm);
      }
    }

    void _OpenButton_Click(object sender, EventArgs e)
    {
      try
      {
        // A return of 0 means no filter was chosen.
        short filterID = FilterListForm.GetFilterID(_FilterBuilder, this);
        if (filterID == 0) return;
        LoadSavedFilter(filterID);
      }
      catch (Exception ex)
      {
        CommonUtils.DisplayException(ex, ParentForm);
      }
    }

    void _SaveButton_Click(object sender, EventArgs e)
    {
      try
      {
        // Save() checks for criteria again and may ask the read-only question again. These checks
        // only stop the action before Save() runs.
        if (!_FilterBuilder.HasCriteria)
        {
          MessageBox.Show(this, @"You must define criteria before you can save a filter.", @"Save Filter",
          MessageBoxButtons.OK, MessageBoxIcon.Stop);
          return;
        }

        if (CoreUtils.GlobalUserInfo.ReadOnly &&
          MessageBox.Show(this, @"Roadsoft is currently in read-only mode which may cause any filter changes to be lost. Would you like to continue?", @"Roadsoft Read-Only", MessageBoxButtons.YesNo,
          MessageBoxIcon.Warning) == DialogResult.No)
          return;

        Save();
      }
      catch (Exception ex)
      {
        CommonUtils.DisplayException(ex, ParentForm);
      }
    }

    void _SaveAsButton_Click(object sender, EventArgs e)
    {
      try
      {
        if (!_FilterBuilder.HasCriteria)
        {
          MessageBox.Show(this, @"You must define criteria before you can save a filter.", @"Save Filter",
            MessageBoxButtons.OK, MessageBoxIcon.Stop);
          return;
        }

        // Forces save-as regardless of the loaded filter's ID or read-only state.
        Save(true);
      }
      catch (Exception ex)
      {
        CommonUtils.DisplayException(ex, ParentForm);
      }
    }

    void _SaveAsMenuItem_Click(object sender, EventArgs e)
    {
      try
      {
        if (CoreUtils.GlobalUserInfo.ReadOnly &&
          MessageBox.Show(this, @"Roadsoft is currently in read-only mode which may cause any filter changes to be lost. Would you like to continue?", @"Roadsoft Read-Only", MessageBoxButtons.YesNo,
          MessageBoxIcon.Warning) == DialogResult.No)
          return;

        Save(true);
      }
      catch (Exception ex)
      {
        CommonUtils.DisplayException(ex, ParentForm);
      }
    }

    void _SaveMenuItem_Click(object sender, EventArgs e)
    {
      try
      {
        Save();
      }
      catch (Exception ex)
      {
        CommonUtils.DisplayException(ex, ParentForm);
      }
    }

    void _SearchTextBox_Search(object sender, EventArgs e)
    {
      try
      {
        // Returns without touching any child control once disposal has begun.
        if (Disposing || IsDisposed)
          return;

        // LoadFilterFields sets _CurrentFilterField to null, so the value inputs are rebuilt only
        // when the new grid has a current row.
        LoadFilterFields();
        if (_FieldGrid.CurrentRow != null)
          UpdateCriteriaValues();
      }
      catch (Exception ex)
      {
        CommonUtils.DisplayException(ex, ParentForm);
      }
    }

    void _SQLTextBox_Click(object sender, EventArgs e)
    {
      try
      {
        // Clicking the SQL text copies it to the clipboard. Any exception from the clipboard call
        // is traced rather than shown.
        Clipboard.SetText(_SQLTextBox.Text);
      }
      catch (Exception ex)
      {
        System.Diagnostics.Trace.WriteLine(@"Swallowed exception (" + ex.GetType().Name + @") Copying SQLTextBox text to clipboard: " + ex.ToHumanReadableString(), typeof(FilterBuilderControl).Name);
      }
    }

    #region Methods

    /// <summary>
    /// The group number comes from the up-down control (1 to 4) through its text form, for example
    /// a value of 3 gives "3", which parses to byte 3. Validation is skipped for Dialog entry
    /// because the dialog supplies its own values. Each input type then fills parallel lists of
    /// display values and stored values, and these are passed to CriteriaAdd together.
    /// </summary>
    void AddCriteria()
    {
      if (_CurrentFilterField == null)
        return;

      string op = _OperatorListBox.SelectedItem.ToString();
      byte criteriaGroup = byte.Parse(_GroupUpDown.Value.ToString());
      if (_ValueEntryType != ValueEntryType.Dialog && !AddCriteria_ValidEntry(op, criteriaGroup))
        return;

      var displayValues = new List<String>();
      var storedValues = new List<String>();
      var value = String.Empty;

      switch (_ValueEntryType)
      {
        case ValueEntryType.TextBox:
          value = _ValueTextBox.Text.Trim();
          // The format check is skipped for EMPTY operators, which store an empty string.
          // Otherwise the text must parse for the field's format. For example, "12.5" passes for a
          // Numeric field but fails int.TryParse for a Whole field, which shows a message and adds
          // nothing.
          if (!op.ToUpper().Contains("EMPTY"))
          switch (_CurrentFilterField.Format)
          {
            case FilterFieldFormat.Date:
              DateTime tempDateForTextBox;
              if (!DateTime.TryParse(value, out tempDateForTextBox))
              {
                MessageBox.Show(this, @"Entry must be a valid date.", @"Invalid Criteria Value",
                MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
              }
              break;

            case FilterFieldFormat.Numeric:
              decimal tempNumericForTextBox = 0;
              if (!decimal.TryParse(value, out tempNumericForTextBox))
              {
                MessageBox.Show(this, @"Entry must be a valid number.", @"Invalid Criteria Value",
                MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
              }
              break;

            case FilterFieldFormat.Whole:
              int tempWholeForTextBox = 0;
              if (!int.TryParse(value, out tempWholeForTextBox))
              {
                MessageBox.Show(this, @"Entry must be a valid whole number between 0 and " + int.MaxValue + @".", @"Invalid Criteria Value",
                MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
              }
              break;
          }

          if (op.ToUpper().Contains("EMPTY"))
            value = "";

          displayValues.Add(value);
          storedValues.Add(value);
          break;

        case ValueEntryType.ListBox:
          // Each selected lookup row stores its first column as the ID. When the field has more
          // than one column, the second column is displayed. For example, a row (7, "Paved")
          // displays "Paved" and stores "7". With a single column, "7" is both displayed and
          // stored.
          foreach (object selectedValue in _ValueListBox.SelectedItems)
          {
            var lookupRowView = selectedValue as DataRowView;
            if (lookupRowView == null)
            {
              throw new InvalidOperationException(@"Add Criteria Exception trying to load the values from the listbox.");
            }
            string lookupID = lookupRowView[0].ToString();

            if (_CurrentFilterField.Columns > 1) //LookupData can have 2+columns, but the display is fixed to [1]
              value = lookupRowView[1].ToString();
            else
              value = lookupID;

            displayValues.Add(value);
            storedValues.Add(lookupID);
          }
          break;

        case ValueEntryType.ComboBox:
          // For multi-column lookups, the display value is column 1 of the selected row, while the
          // stored value is always the combo's trimmed text. Free text with no selected row is
          // accepted only when the field allows multiple values and is not limited to the list;
          // otherwise it throws.
          if (_CurrentFilterField.Columns > 1)
          {
            var lookupRowView = _ValueComboBox.SelectedItem as DataRowView;
            if (lookupRowView == null)
            {
              if (_CurrentFilterField.AllowMultipleValues && !_CurrentFilterField.LimitToList)
                displayValues.Add(_ValueComboBox.Text.Trim());
              else
                throw new InvalidOperationException(@"Add Criteria Exception trying to load the values from the listbox.");
            }
            else
            {
              string lookupID = lookupRowView[1].ToString(); //Overriding the ValueMember in the Combobox does nothing -- Display is fixed at LookupData[1]
              displayValues.Add(lookupID);
            }

            storedValues.Add(_ValueComboBox.Text.Trim());
          }
          else
          {
            // Single-column combos are validated against the field's format in the same way as the
            // text box, but here no operator is exempt.
            value = _ValueComboBox.Text.Trim();
            switch (_CurrentFilterField.Format)
            {
              case FilterFieldFormat.Date:
                DateTime tempDateForCombo;
                if (!DateTime.TryParse(value, out tempDateForCombo))
                {
                  MessageBox.Show(this, @"Entry must be a valid date.", @"Invalid Criteria Value",
                  MessageBoxButtons.OK, MessageBoxIcon.Stop);
                  return;
                }
                break;

              case FilterFieldFormat.Numeric:
                decimal tempNumericForCombo = 0;
                if (!decimal.TryParse(value, out tempNumericForCombo))
                {
                  MessageBox.Show(this, @"Entry must be a valid number.", @"Invalid Criteria Value",
                  MessageBoxButtons.OK, MessageBoxIcon.Stop);
                  return;
                }
                break;

              case FilterFieldFormat.Whole:
                int tempWholeForCombo = 0;
                if (!int.TryParse(value, out tempWholeForCombo))
                {
                  MessageBox.Show(this, @"Entry must be a valid whole number between 0 and " + int.MaxValue + @".", @"Invalid Criteria Value",
                  MessageBoxButtons.OK, MessageBoxIcon.Stop);
                  return;
                }
                break;
            }

            displayValues.Add(value);
            storedValues.Add(value);
          }
          break;

        case ValueEntryType.Dialog:
          // The lookup dialog returns two tab-separated strings: index 0 holds display values and
          // index 1 holds stored values. For example, "A\tB" becomes ["A","B"]. A null or empty
          // result means the dialog was cancelled, and nothing is added.
          var retrievedValues = _FilterBuilder.ShowDialogForFilterFieldLookup(_CurrentFilterField);
          if (retrievedValues == null || retrievedValues.Count == 0)
            return;

          displayValues = retrievedValues[0].Split('\t').ToList();
          storedValues = retrievedValues[1].Split('\t').ToList();
          break;
      }

      // Any criteria change makes the saved-filter label outdated, so it is blanked before records
      // are retrieved again.
      _FilterBuilder.CriteriaAdd(_CurrentFilterField, op, displayValues, storedValues, criteriaGroup);
      _SavedNetworkLabel.Text = String.Empty;
      RetrieveRecords();
    }

    /// <summary>
    /// Returns false when the active input is empty, or when the user declines to replace an
    /// existing entry. A text-box entry with a non-EMPTY operator on a single-value field returns
    /// true early and skips the replace and conflict prompts below.
    /// </summary>
    bool AddCriteria_ValidEntry(string op, byte criteriaGroup)
    {
      switch (_ValueEntryType)
      {
        case ValueEntryType.TextBox:
          if (!op.ToUpper().Contains("EMPTY"))
          {
            if (_ValueTextBox.Text.Trim().IsNullOrEmpty()) return false;
            if (!_CurrentFilterField.AllowMultipleValues) return true;
          }

          break;

        case ValueEntryType.ListBox:
          if (_ValueListBox.SelectedItems.Count == 0) return false;
          break;

        case ValueEntryType.ComboBox:
          if (_ValueComboBox.Text.Trim().IsNullOrEmpty()) return false;
          break;
      }

      // Only criteria on the same field ID and in the same group count. The same field in group 2
      // does not affect an entry for group 1.
      var criteriaOnThisField = _FilterBuilder.CriteriaList.Where(c => c.Field.ID == _CurrentFilterField.ID && c.CriteriaGroup == criteriaGroup).ToList();

      // A single-value field that already has criteria in this group asks to replace it.
      // Otherwise, Single and NdNd fields ask only when a criteria with the same operator already
      // exists.
      if ((!_CurrentFilterField.AllowMultipleValues) && criteriaOnThisField.Count > 0)
      {
        if (MessageBox.Show(this, @"Multiple values are not allowed for this Field." + Environment.NewLine + @"Replace current value?", @"Replace Criteria", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) return false;
      }
      else if (_CurrentFilterField.Type == FilterFieldType.Single || _CurrentFilterField.Type == FilterFieldType.NdNd)
      {
        if ((criteriaOnThisField.Count > 0) && (criteriaOnThisField.Where(c => c.Operator == op).FirstOrDefault() != null))
          if (MessageBox.Show(this, "Replace current value?", @"Replace Criteria", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) return false;
      }

      if (criteriaOnThisField.Count > 0)
      {
        // This conflict check treats only an operator exactly equal to EMPTY (in any case) as
        // empty, whereas other checks in this control use Contains on "EMPTY".
        bool containsEmptyCheck = op.ToUpper() == "EMPTY";
        foreach (var otherCriteria in criteriaOnThisField)
          containsEmptyCheck |= otherCriteria.Operator.ToUpper() == "EMPTY";

        if (containsEmptyCheck)
        {
          string prompt = @"Conflicting criteria for this Field." + Environment.NewLine + @"Replace current value?";
          string caption = @"Replace Criteria";
          if (MessageBox.Show(this, prompt, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            return false;
        }
      }

      return true;
    }

    /// <summary>
    /// UpdateSaveButtonDisplay runs after the builder is cleared, so the Save button reflects the
    /// emptied builder. The results caption returns to the no-criteria text.
    /// </summary>
    public void ClearFilter()
    {
      _FilterBuilder.Clear();
      UpdateSaveButtonDisplay();
      _ResultsLabel.Text = _FilterBuilder.RetrievedRecordsCaptionForNoCriteria;
      _CriteriaTextBox.Text = String.Empty;
      _SavedNetworkLabel.Text = String.Empty;
    }

    void DeleteCriteria(FilterCriteria criteria)
    {
      _FilterBuilder.CriteriaRemove(criteria);
      _SavedNetworkLabel.Text = String.Empty;
      RetrieveRecords();
    }

    /// <summary>
    /// The guards match the menu enabling rules: Lgl fields and criteria with one value or none are
    /// refused. The edit form changes the criteria object in place. If every value is removed, the
    /// criteria is dropped. The grid is then refreshed, the builder is marked as changed, and
    /// records are retrieved again.
    /// </summary>
    void EditCriteria(FilterCriteria criteria)
    {
      if (criteria.Field.Type == FilterFieldType.Lgl)
      {
        MessageBox.Show(this, @"This item cannot be edited.", @"Edit Criteria", MessageBoxButtons.OK, MessageBoxIcon.Stop);
        return;
      }

      if (criteria.Values.Count <= 1)
      {
        MessageBox.Show(this, @"The purpose of edit is to remove one or more items from the values list." + Environment.NewLine +
        Environment.NewLine + @"This criteria has only one item so it cannot be edited.", @"Edit Criteria", MessageBoxButtons.OK, MessageBoxIcon.Stop);
        return;
      }

      if (CriteriaEditForm.EditCriteria(criteria, this))
      {
        if (criteria.Values.Count == 0)
          _FilterBuilder.CriteriaRemove(criteria);

        _SavedNetworkLabel.Text = String.Empty;
        _CriteriaGrid.Refresh();
        _FilterBuilder.DataChanged = true;
        RetrieveRecords();
      }
    }

    public void Initialize(FilterBuilder filterBuilder, bool dontClearCriteriaOnLoad)
    {
      try
      {
        _GroupUpDown.Margin = new Padding(3); //Fix for UAT#756
        // The builder is assigned before the group and field loads because both read it.
        _FilterBuilder = filterBuilder;
        LoadFilterFieldGroups();
        LoadFilterFields();
        _ResultsLabel.Text = _FilterBuilder.RetrievedRecordsCaptionForNoCriteria;
        _SavedNetworkLabel.Text = String.Empty;

        _CriteriaGrid.DataSource = _FilterBuilder.CriteriaList;

        // By default, existing criteria are discarded, and the map layer's saved filter is loaded
        // when its FilterID is non-zero. With dontClearCriteriaOnLoad, the criteria are kept and
        // shown as text, and the results label is hidden.
        if (!dontClearCriteriaOnLoad)
        {
          _FilterBuilder.Clear();
          if (_FilterBuilder.MapLayer != null && _FilterBuilder.MapLayer.FilterID != 0)
            LoadSavedFilter(_FilterBuilder.MapLayer.FilterID);
        }
        else
        {
          _ResultsLabel.Visible = false;
          _CriteriaTextBox.Text = _FilterBuilder.CriteriaString;
        }

        // The SQL tab is removed, so _SQLTextBox and its click-to-copy handler are not reachable
        // through the tabs.
        _TabControl.TabPages.Remove(_TabPageSQL);
      }
      catch (Exception ex)
      {
        CommonUtils.DisplayException(ex, ParentForm);
      }
    }

    public void Initialize(FilterBuilder filterBuilder)
    {
      Initialize(filterBuilder, false);
    }

    void LoadFilterFieldGroups()
    {
      // Lists the distinct display groups of non-Lgl fields that the settings do not exclude for
      // this layer type. "All Field Groups" is inserted at index 0, and LoadFilterFields treats
      // index 0 as "all".
      List<String> excludedGroups = CoreUtils.FilterBuilderSettings.GetExcludedDisplayGroups(_FilterBuilder.MapLayer.RSLayerType);
      List<String> groups = _FilterBuilder.FilterFields.Where(ff => ff.Type != FilterFieldType.Lgl && !excludedGroups.Contains(ff.DisplayGroup)).Select(ff => ff.DisplayGroup).Distinct().ToList();
      groups.Insert(0, "All Field Groups");

      using (new HushHelper(_GroupComboBox))
      {
        _GroupComboBox.DataSource = groups;
        _GroupComboBox.SelectedItem = @"All Field Groups";
      }
    }

    void LoadFilterFields()
    {
      // The grid is unbound and the current field is cleared first, so no stale field can be added
      // while the list is rebuilt.
      _FieldGrid.DataSource = null;
      _CurrentFilterField = null;

      string searchText = _SearchTextBox.Text.ToSafeString();
      var excludedGroups = CoreUtils.FilterBuilderSettings.GetExcludedDisplayGroups(_FilterBuilder.MapLayer.RSLayerType);
      var excludedFields = CoreUtils.FilterBuilderSettings.GetExcludedFilterFields(_FilterBuilder.MapLayer.RSLayerType);

      List<FilterField> fields = null;
      List<FilterField> filteredFields = null;

      if (_GroupComboBox.SelectedIndex == 0)
      {
        // In the all-groups view, fields whose description starts with "ROAD:" are sorted
        // separately and appended after the rest. For example, "Lanes", "ROAD: Name" and "Surface"
        // are listed as Lanes, Surface, ROAD: Name. Only this view shows the Group column.
        fields = _FilterBuilder.FilterFields.Where(ff => ff.Type != FilterFieldType.Lgl && !excludedGroups.Contains(ff.DisplayGroup) && !excludedFields.Contains(ff) && !ff.Description.ToUpper().StartsWith("ROAD:")).OrderBy(ff => ff.Description).ThenBy(ff => ff.DisplayGroup).Concat(
                 _FilterBuilder.FilterFields.Where(ff => ff.Type != FilterFieldType.Lgl && !excludedGroups.Contains(ff.DisplayGroup) && !excludedFields.Contains(ff) &&  ff.Description.ToUpper().StartsWith("ROAD:")).OrderBy(ff => ff.Description).ThenBy(ff => ff.DisplayGroup)
               ).ToList();
        _FieldGrid.Columns[_ColGroup.Index].Visible = true;
      }
      else
      {
        string displayGroup = _GroupComboBox.SelectedItem.ToString();
        fields = _FilterBuilder.FilterFields.Where(ff => ff.Type != FilterFieldType.Lgl && ff.DisplayGroup == displayGroup && !excludedGroups.Contains(ff.DisplayGroup) && !excludedFields.Contains(ff)).OrderBy(ff => ff.Description).ToList(); ;
        _FieldGrid.Columns[_ColGroup.Index].Visible = false;
      }

      // No search text lists every field. Exact mode matches the whole description ignoring case
      // and then clears the flag. Otherwise a case-insensitive substring match is used.
      if (searchText.IsNullOrEmpty())
      {
        filteredFields = fields;
      }
      else if (_ExactSearch)
      {
        filteredFields = fields.Where(ff => ff.Description.ToLower().EqualsIgnoreCase(searchText)).ToList();
        _ExactSearch = false;
      }
      else
      {
        filteredFields = fields.Where(ff => ff.Description.ToLower().Contains(searchText.ToLower())).ToList();
      }

      _FieldGrid.DataSource = filteredFields;
    }

    /// <summary>
    /// UpdateCriteriaValues must set _ValueEntryType before calling this method, because it decides
    /// which control gets the lookup table. Both controls are unbound first, so a field with no
    /// lookup data leaves both of them empty. The table's first column is used as DisplayMember.
    /// </summary>
    void LoadLookupData()
    {
      _ValueComboBox.DataSource = null;
      _ValueListBox.DataSource = null;

      var lookupData = _CurrentFilterField.GetLookupData();
      if (lookupData == null)
        return;

      string fieldName = lookupData.Columns[0].ColumnName;

      if (_ValueEntryType == ValueEntryType.ListBox)
      {
        _ValueListBox.DisplayMember = fieldName;
        _ValueListBox.DataSource = lookupData;
      }
      else
      {
        _ValueComboBox.DisplayMember = fieldName;
        _ValueComboBox.DataSource = lookupData;
      }
    }

    /// <summary>
    /// Loading a saved filter refreshes the Save button, shows the filter's name in the label, and
    /// retrieves its records.
    /// </summary>
    public void LoadSavedFilter(short filterID)
    {
      _FilterBuilder.Load(filterID);
      UpdateSaveButtonDisplay();
      UpdateSavedNetworkLabel();
      RetrieveRecords();
    }

    void RetrieveRecords()
    {
      // The builder's retrieval is passed as a ThreadStart to a LongProcessRunnerForm shown
      // modally. The placeholder caption and empty criteria text appear first. The real caption
      // and criteria string are filled in after the dialog closes.
      using (var form = new LongProcessRunnerForm(new System.Threading.ThreadStart(() => _FilterBuilder.RetrieveRecords()), @"Retrieving filtered records..."))
      {
        _ResultsLabel.Text = _FilterBuilder.RetrievedRecordsCaptionForNoCriteria;
        _CriteriaTextBox.Text = String.Empty;
        Cursor = Cursors.WaitCursor;
        form.ShowDialog(this);
        Cursor = Cursors.Default;
        _ResultsLabel.Text = _FilterBuilder.RetrievedRecordsCaption;
        _CriteriaTextBox.Text = _FilterBuilder.CriteriaString;
      }
    }

    public bool Save()
    {
      // A new filter (ID 0) or a read-only filter cannot be overwritten, so either case becomes
      // save-as.
      bool saveAs = (_FilterBuilder.ID == 0 || _FilterBuilder.ReadOnly);
      return Save(saveAs);
    }

    bool Save(bool saveAs)
    {
      if (!_FilterBuilder.HasCriteria)
      {
        MessageBox.Show(this, @"You must define criteria before you can save a filter.", @"Save Filter",
        MessageBoxButtons.OK, MessageBoxIcon.Stop);
        return false;
      }

      // Record counts come from the last retrieval, so saving a filter that matches nothing needs
      // the user's confirmation.
      if (_FilterBuilder.RetrievedRecords.Rows.Count == 0 &&
        MessageBox.Show(this, @"Your filter returns no results. Continue?", @"No Results", MessageBoxButtons.YesNo,
        MessageBoxIcon.Warning) == DialogResult.No)
        return false;

      if (CoreUtils.GlobalUserInfo.ReadOnly &&
        MessageBox.Show(this, @"Roadsoft is currently in read-only mode which may cause any filter changes to be lost. Would you like to continue?", @"Roadsoft Read-Only", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
        return false;

      // The description is replaced with the generated criteria text when the filter is new, its
      // description is blank, this is a save-as, or the description still contains the generated
      // marker text.
      if ((_FilterBuilder.ID == 0 || _FilterBuilder.Description.IsNullOrEmpty()) || (saveAs) || (_FilterBuilder.Description.Contains(@"=== filter criteria ===")))
        _FilterBuilder.Description = _FilterBuilder.CriteriaStringForDescription;

      using (var filterSaveForm = new FilterSaveForm(_FilterBuilder, saveAs))
      {
        if (filterSaveForm.ShowDialog(this) == DialogResult.Cancel)
          return false;
      }

      // After the save form closes with anything other than Cancel, the filter is reloaded by the
      // builder's ID. The button and label are then refreshed from that reloaded state.
      _FilterBuilder.Load(_FilterBuilder.ID);

      UpdateSaveButtonDisplay();
      UpdateSavedNetworkLabel();
      return true;
    }

    void UpdateCriteriaValues()
    {
      // Rebuilds the operator and value inputs for the selected field. Parent fields use the text
      // box. Fields with multiple values limited to a list use the multi-select list box. All
      // other fields use the combo, which becomes a fixed DropDownList for single-value fields and
      // an editable DropDown otherwise. The style is reset to DropDown on every call, so each
      // field starts from the same state.
      DataGridViewRow row = _FieldGrid.CurrentRow;
      if (row == null)
        return;

      var filterField = row.DataBoundItem as FilterField;
      if (filterField == null)
        return;

      _CurrentFilterField = filterField;

      _OperatorListBox.DataSource = _CurrentFilterField.Operators;
      // The first operator is preselected, so AddCriteria always has an operator once a field with
      // operators is chosen.
      _OperatorListBox.SelectedIndex = 0;
      _ValueComboBox.DropDownStyle = ComboBoxStyle.DropDown;

      if (_CurrentFilterField.Type == FilterFieldType.Parent)
      {
        _ValueEntryType = ValueEntryType.TextBox;
      }
      else if (_CurrentFilterField.AllowMultipleValues &&
        _CurrentFilterField.LimitToList)
      {
        _ValueEntryType = ValueEntryType.ListBox;
      }
      else
      {
        _ValueEntryType = ValueEntryType.ComboBox;
        if (!_CurrentFilterField.AllowMultipleValues)
          _ValueComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
      }

      switch (_ValueEntryType)
      {
        case ValueEntryType.TextBox:
          _ValueComboBox.Visible = false;
          _ValueListBox.Visible = false;
          _ValueTextBox.Text = String.Empty;
          _ValueTextBox.Visible = true;
          break;

        default:
          _ValueTextBox.Visible = false;
          LoadLookupData();
          _ValueComboBox.Visible = _ValueEntryType == ValueEntryType.ComboBox;
          _ValueListBox.Visible = _ValueEntryType == ValueEntryType.ListBox;
          // Dialog is set after the lookup data is loaded and the visibility is decided. The combo
          // or list box stays visible, but AddCriteria uses the dialog instead.
          if (_CurrentFilterField.RequiresDialog)
            _ValueEntryType = ValueEntryType.Dialog;
          break;
      }
    }

    void UpdateSavedNetworkLabel()
    {
      _SavedNetworkLabel.Text = "Saved Filter: " + _FilterBuilder.Name;
    }

    /// <summary>
    /// The designer never adds _SaveButton to the toolbar, so it appears only through this method.
    /// It is inserted at index 1, right after Open, when the loaded filter is saved, writable and
    /// has criteria. In any other case it is removed.
    /// </summary>
    void UpdateSaveButtonDisplay()
    {
      if (_FilterBuilder.ReadOnly || !_FilterBuilder.HasCriteria || _FilterBuilder.ID == 0)
      {
        if (_ToolStrip.Items.Contains(_SaveButton))
          _ToolStrip.Items.Remove(_SaveButton);
      }
      else
      {
        if (!_ToolStrip.Items.Contains(_SaveButton))
          _ToolStrip.Items.Insert(1, _SaveButton);
      }
    }

    #endregion


    protected override void OnFontChanged(EventArgs e)
    {
      base.OnFontChanged(e);
      // Passes the new font on to every child control, not only those that inherit it.
      Utilities.SetFontForAllControls(this, Font);
    }
  }
}
