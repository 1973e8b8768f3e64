/*
 * Lets the user drop values from a filter criteria in a modal dialog. Form_Load lists each display
 * value as a checked row, clicks in the first column flip that flag, and OK removes every
 * unchecked position from both the criteria's Values and DisplayValues. The criteria object is
 * edited in place, and rows match those lists by index.
 */
using System;
using System.Data;
using System.Windows.Forms;

using DALRINOR.Common.Utils;

using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Core.Properties;

namespace VELVATEC.Roadsoft.Core.Filter {
  public partial class CriteriaEditForm : RSLDCBaseForm {
    private FilterCriteria _Criteria;

    private DataTable _ValuesTable;

    private CriteriaEditForm(FilterCriteria criteria) {
      InitializeComponent();
      _OKButton.Image     = VELVATEC.Roadsoft.Shared.Properties.Resources.accept;
      _CancelButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.cancel;
      // Keeps only the designer columns, which bind to the table's Include and Value fields by
      // name.
      _ValuesGrid.AutoGenerateColumns = false;
      _Criteria           = criteria;
    }

    /// <summary>
    /// Returns false only when the dialog ends with Cancel; any other result counts as edited.
    /// </summary>
    public static bool EditCriteria(FilterCriteria criteria, IWin32Window dialogOwner) {
      using (CriteriaEditForm myDialog = new CriteriaEditForm(criteria)) {
        DialogResult result = myDialog.ShowDialog(dialogOwner);
        if (result == DialogResult.Cancel) return false;
      }
      return true;
    }

    private void Form_Load(object sender, EventArgs e) {
      try {
        _ValuesTable = new DataTable();
        _ValuesTable.Columns.Add(new DataColumn("Include", typeof(bool)));
        _ValuesTable.Columns.Add(new DataColumn("Value", typeof(string)));
        foreach (string value in _Criteria.DisplayValues) {
          DataRow row = _ValuesTable.NewRow();
          row["Include"] = true;
          row["Value"] = value;
          _ValuesTable.Rows.Add(row);
        }
        _ValuesGrid.DataSource = _ValuesTable;
      } catch (Exception x) {
        CommonUtils.DisplayException(x, this);
        // Without a usable table, OK is disabled so the criteria stay unchanged.
        _OKButton.Enabled   = false;
        _ValuesGrid.Enabled = false;
      }
    }

    private void _OKButton_Click(object sender, EventArgs e) {
      try {
        // Walks backwards so each RemoveAt leaves lower indexes valid: with rows 1 and 3 of 4
        // unchecked, removing 3 first keeps 1 on the same value.
        for (int row = _ValuesTable.Rows.Count-1; row >= 0; row--) {
           if (!(bool)_ValuesTable.Rows[row]["Include"]) {
             _Criteria.Values.RemoveAt(row);
             _Criteria.DisplayValues.RemoveAt(row);
           }
        }
        this.DialogResult = DialogResult.OK;
        this.Close();
      } catch (Exception x) {
        CommonUtils.DisplayException(x, this);
      }
    }

    private void _ValuesGrid_CellClick(object sender, DataGridViewCellEventArgs e) {
      try {
        // The grid only edits programmatically, so the checkbox is toggled here; RowIndex -1 is
        // the header row.
        if (e.ColumnIndex == 0 && e.RowIndex >= 0) {
          DataRowView rowView = _ValuesGrid.Rows[e.RowIndex].DataBoundItem as DataRowView;
          if (rowView != null) {
            rowView["Include"] = !(bool)rowView["Include"];
          }
        }
      } catch (Exception x) {
        CommonUtils.DisplayException(x, this);
      }
    }
  }
}
