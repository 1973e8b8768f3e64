using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;

using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Entity;
using VELVATEC.Common.DB.DALUtils;
using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.Core
{
  public partial class FactorForm : RSLDCBaseDockableForm
  {
    #region Members

    /// <summary>
    /// The list of factors.
    /// </summary>
    private BindingList<Factor> _ComboFactorsList;

    /// <summary>
    /// The message to display when factor validation fails.
    /// </summary>
    private string _MsgText = "Values must be positive numeric, below 10 with up to 4 decimal positions.";

    //  Allow edit of factors
    private bool _EditMode;
    private string _CopyBtnText;
    private string _FormText;

    #endregion Members

    #region Methods

    public FactorForm(string _ActiveFactorSet)
    {
      InitializeComponent();

      PopulateCombo(_ActiveFactorSet);
    }

    private void _FactorNameComboBox_SelectedIndexChanged(object sender, EventArgs e)
    {
      try
      {
        PopulateGrid();
      }
      catch (Exception exception)
      {
        CommonUtils.DisplayException(exception, this);
      }
    }

    /// <summary>
    /// Edit the factor names and values.
    /// </summary>
    private void _Edit_Click(object sender, EventArgs e)
    {
      if (_EditMode)
      {
        DisplayModeSettings();
        // Cancelling reloads the grid from the Factor object, so unsaved cell edits are thrown
        // away.
        PopulateGrid();
      }
      else
      {
        EditModeSettings();
      }
    }

    private void _Copy_Click(object sender, EventArgs e)
    {
      //  Save changes if in Edit Mode
      if (_EditMode)
      {
        // In edit mode this button is labelled "Save Changes", so the same click saves instead of
        // copying.
        ValidateThenSave();
      }
      else
      {
        // DropDownList style plus a bound list means SelectedItem is a Factor, but it is null when
        // the list is empty.
        Factor _SelectedFactor = (Factor)_FactorNameComboBox.SelectedItem;

        //  Verify
        if (MessageBox.Show(
          this,
          string.Concat("Factor set ''Copy of ", _SelectedFactor.Name, "'' will be created."),
          "Copy The Displayed Factor Set", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == DialogResult.OK)
        {
          DAL.Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "TCOUNT_Factor_CopyID",
            "@ID", _SelectedFactor.ID);

          //  Refresh
          PopulateCombo("Copy of " + _SelectedFactor.Name);
        }
      }
    }

    private void _Delete_Click(object sender, EventArgs e)
    {
      // Only sets with Editable = 1 are counted, so at least one user-defined set always remains.
      // The count is taken before the confirmation prompt and is not checked again after it.
      int _UserDefinedCount = (int)DAL.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo,
        "SELECT Count(*) as Count FROM [TCOUNT_Factor_Name] WHERE Editable = 1", null).Rows[0]["Count"];

      // A count of exactly 1 blocks the delete even when the selected set is the only editable
      // one.
      if (_UserDefinedCount > 1)
      {
        //  Verify
        if (MessageBox.Show(this, "Are you sure you want to delete the selected Factor?",
          "Delete Factor", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
        {
          Factor _SelectedFactor = (Factor)_FactorNameComboBox.SelectedItem;

          DAL.Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "TCOUNT_Factor_DeleteByID",
            "@ID", _SelectedFactor.ID);

          //  Refresh
          PopulateCombo("None");
        }
      }
      else
      {
        MessageBox.Show(this, "Trying to delete the last user defined factor set.",
          "Cannot Delete Factor", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
      }
    }

    private void _Select_Click(object sender, EventArgs e)
    {
      Factor _SelectedFactor = (Factor)_FactorNameComboBox.SelectedItem;

      DAL.Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "TCOUNT_Factor_SetActive",
        "@ID", _SelectedFactor.ID);

      // Setting DialogResult lets a caller that opened this form modally see that a set was made
      // active.
      DialogResult = DialogResult.OK;
      Close();
    }

    /// <summary>
    /// A cell has completed editing and moves on to a new cell.  Check to make sure the it is
    /// in a valid format, set the decimal precision to 4 positions.
    /// </summary>
    private void _FactorDataGridView_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
    {
      if (!_EditMode) { return; }

      try
      {
        //  First column is always grey, 12 Rows
        if (e.ColumnIndex > 0 && e.ColumnIndex < 8 && e.RowIndex > -1 && e.RowIndex < 12)
        {
          //  Current cell
          DataGridViewCell _CurrentCell = _FactorDataGridView[e.ColumnIndex, e.RowIndex];

          //  Edit Mode
          if (_CurrentCell.IsInEditMode)
          {
            //  Invalid Numeric
            if (!_FactorDataGridViewValidate(e.ColumnIndex, e.RowIndex, e.FormattedValue.ToSafeString()))
            {
              // The message is shown but e.Cancel is never set, so the invalid text stays in the
              // cell. ValidateThenSave checks the cells again before anything is written.
              MessageBox.Show(this, _MsgText, "Invalid Numeric", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
          }
        }
      }
      catch (Exception exception)
      {
        CommonUtils.DisplayException(exception, this);
      }
    }

    /// <summary>
    /// Gets the factors for the combobox and populates it.
    /// </summary>
    /// <param name="_SelectedSet">The set of factors to have selected; None or a string.</param>
    private void PopulateCombo(string _SelectedSet)
    {
      //  The the factors data
      _FactorNameComboBox.DataSource = null;

      // Editable sets sort first and then by name, so after a reload the first item is a
      // user-defined set when one exists.
      int[] _FactorIDArray = DAL.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo,
        "SELECT [MonthDayID] FROM [TCOUNT_Factor_Name] Order by Editable desc, Name").
        AsEnumerable().Select(row => Convert.ToInt32(row["MonthDayID"])).ToArray();

      //  Create new factors list
      _ComboFactorsList = new BindingList<Factor>();
      foreach (int _ID in _FactorIDArray)
      {
        Factor _Factor = new Factor(_ID);
        _ComboFactorsList.Add(_Factor);
      }

      //  Set the Text for dropdown selection items
      _FactorNameComboBox.DisplayMember = "Name";
      // Setting DataSource raises SelectedIndexChanged, which fills the grid. The DataSource is
      // cleared first so the old binding does not fire against a half-built list.
      _FactorNameComboBox.DataSource = _ComboFactorsList;

      //  Select the 'New' factor set - displayed in grid
      if (_SelectedSet != "None")
        _FactorNameComboBox.SelectedIndex = _FactorNameComboBox.FindStringExact(_SelectedSet);
    }

    /// <summary>
    /// Displays/Refreshes the grid factor values.
    /// </summary>
    private void PopulateGrid()
    {
      //  Update the factors grid
      _FactorDataGridView.DataSource = null;

      //  Nothing selected
      if (_FactorNameComboBox.DataSource == null) { return; }
      if (_FactorNameComboBox.SelectedItem == null) { return; }

      //  Display the DataTable
      Factor _SelectedFactor = (Factor)_FactorNameComboBox.SelectedItem;
      // The grid stays read-only until EditModeSettings turns editing on.
      _FactorDataGridView.DataSource = _SelectedFactor.AllMonths;
      _FactorDataGridView.ReadOnly = true;

      //  Prevent modifying read only sets
      if (!_SelectedFactor.Editable)
      {
        _Select.Enabled = false;
        _Delete.Enabled = false;
        _Edit.Enabled = false;
      }
      else
      {
        _Select.Enabled = true;
        _Delete.Enabled = true;
        _Edit.Enabled = true;
      }
    }

    /// <summary>
    /// Uses Decimal.TryParse to check for numeric.
    /// </summary>
    /// <param name="value">The string to check if it can be parsed as numeric.</param>
    /// <returns>Is the string numeric or not.</returns>
    private bool IsNumeric(string value)
    {
      decimal outValue = decimal.MinValue;
      //  Try and parse the count as a decimal
      return (decimal.TryParse(value, out outValue));
    }

    /// <summary>
    /// Validates that the numeric entered is 0 - 10 with up to 4 decimal places.
    /// </summary>
    private bool _FactorDataGridViewValidate(int _ColumnIndex, int _RowIndex, string _Factor)
    {
      bool _Valid = true;
      // The range is 0 inclusive to 10 exclusive, so 0 is accepted and 10 is rejected.
      const decimal _MinValue = 0.0000M;

      //  Try to parse this string as decimal
      string _FactorStr = _Factor;
      // A non-numeric string falls back to 0 here so the range test below can run; the IsNumeric
      // check in the condition still marks it invalid.
      decimal _FactorDecVal = IsNumeric(_FactorStr) ? Convert.ToDecimal(_Factor) : 0;
      //    Numeric <0.0000 or >=10
      if (string.IsNullOrEmpty(_Factor) ||
          !IsNumeric(_FactorStr) ||
          _FactorDecVal < _MinValue || _FactorDecVal >= 10)
      {
        _Valid = false;
      }
      //    Valid numeric, truncate if needed
      else
      {
        // Truncates toward zero to four decimals rather than rounding: 1.23456 becomes 1.2345 and
        // 9.99999 becomes 9.9999, which keeps the value under 10. The cell is only rewritten when
        // truncation changed the value.
        decimal _DValue = Math.Truncate(Convert.ToDecimal(_Factor) * 10000) / 10000;
        if (_DValue != Convert.ToDecimal(_Factor))
        {
          _FactorDataGridView[_ColumnIndex, _RowIndex].Value = _DValue;
        }
      }

      return _Valid;
    }

    /// <summary>
    /// Save the changes
    /// </summary>
    private void ValidateThenSave()
    {
      try
      {
        Factor _SelectedFactor = (Factor)_FactorNameComboBox.SelectedItem;
        //  Prevent duplicate name
        int _Count = (int)DAL.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo,
          "SELECT Count(*) as Count FROM [TCOUNT_Factor_Name] WHERE Name = @Name AND MonthDayID != @ID",
          "@Name", _FactorEditName.Text, "@ID", _SelectedFactor.ID).Rows[0]["Count"];
        if (_Count > 0)
        {
          MessageBox.Show(this, "Name already exists, choose another.",
            "Duplicate Name", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }
        else
        {
          // _Count is reused here as the invalid-cell counter after the duplicate check.
          _Count = 0;
          //  Cycle through the months & days SKIPPING the months columns and validating the numerics
          //  First column is always grey, 12 Rows.  
          for (int _ColumnIndex = 1; _ColumnIndex < 8; _ColumnIndex++)
          {
            for (int _RowIndex = 0; _RowIndex < 12; _RowIndex++)
            {
              if (!_FactorDataGridViewValidate(_ColumnIndex, _RowIndex,
                _FactorDataGridView[_ColumnIndex, _RowIndex].Value.ToString())) { _Count++; }
            }
          }

          //  If something is wrong, show a message but do not save
          if (_Count != 0)
          {
            MessageBox.Show(this, _MsgText + "  " + _Count.ToString() + " invalid entries found.",
              "Invalid Numeric", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
          }

          //  No errors, perform update
          if (_Count == 0)
          {
            // The name and the 84 cells are written in separate calls with no transaction, so a
            // failure partway through leaves a partial update.
            DAL.Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "TCOUNT_Factor_NameUpdate",
              "@ID", _SelectedFactor.ID, "@Name", _FactorEditName.Text);

            for (int _ColumnIndex = 1; _ColumnIndex < 8; _ColumnIndex++)
            {
              for (int _RowIndex = 0; _RowIndex < 12; _RowIndex++)
              {
                DAL.Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "TCOUNT_Factor_MonthDayUpdate",
                  "@ID", _SelectedFactor.ID,
                  "@Factor", Convert.ToDecimal(_FactorDataGridView[_ColumnIndex, _RowIndex].Value),
                  "@Month", _RowIndex + 1, "@Day", _ColumnIndex);
              }
            }

            DisplayModeSettings();
            // The list is reloaded by the new name so the renamed set stays selected.
            PopulateCombo(_FactorEditName.Text);
          }
        }
      }
      catch (Exception exception)
      {
        CommonUtils.DisplayException(exception, this);
      }
    }

    /// <summary>
    /// Displays controls associated with the edit of the factors.
    /// </summary>
    private void EditModeSettings()
    {
      try
      {
        _EditMode = true;

        //  Allow name change
        _FactorNameComboBox.Visible = false;
        _FactorEditName.Visible = true;
        _FactorEditName.Text = _FactorNameComboBox.Text;

        //  Allow value change
        _FactorDataGridView.ReadOnly = false;
        // The Month column stays locked while the other columns become editable.
        _FactorDataGridView.Columns["Month"].ReadOnly = true;

        //  Hide select and delete
        _Select.Visible = false;
        _Delete.Visible = false;

        _Edit.Text = "Cancel";
        // The original button and form captions are saved here so DisplayModeSettings can restore
        // them. DisplayModeSettings must run only after this method has run at least once.
        _CopyBtnText = _Copy.Text;
        _Copy.Text = "Save Changes";

        _FormText = this.Text;
        this.Text = "Factor Setup is in EDIT MODE";
      }
      catch (Exception exception) { CommonUtils.DisplayException(exception, this); }
    }

    /// <summary>
    /// Displays controls associated with the display of the counts.
    /// </summary>
    private void DisplayModeSettings()
    {
      try
      {
        _EditMode = false;

        //  Hide name change
        _FactorNameComboBox.Visible = true;
        _FactorEditName.Visible = false;

        //  Do not allow value change
        _FactorDataGridView.ReadOnly = true;

        //  Show hidden controls
        _Select.Visible = true;
        _Delete.Visible = true;

        _Edit.Text = "Edit";
        _Copy.Text = _CopyBtnText;

        this.Text = _FormText;
      }
      catch (Exception exception) { CommonUtils.DisplayException(exception, this); }
    }

    #endregion Methods
  }
}
