/*
 * Loads the user change log from the database into a grid and lets the user filter, preview and
 * export it. The constructor fills _ChangeLogTable from a stored procedure, wraps it in a DataView
 * behind a BindingSource bound to the grid, and lists each column in the field combo box. Choosing
 * a field fills the value combo box with that column's distinct values; choosing a value sets a
 * LIKE filter on the binding source. Preview reports only the filtered rows, while export is given
 * the whole table.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Common.WinForms;
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;
using VELVATEC.Common.DB.DALUtils;
using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.Core.Plugins
{
    public partial class ViewUserChangeLogForm : RSLDCBaseForm
    {
        DataTable _ChangeLogTable;
        BindingSource _BindingSource;
        DataView _DataView;


        public ViewUserChangeLogForm()
        {

            InitializeComponent();
            DALRINOR.WinForms.Controls.Utilities.SetDataGridViewDefaults(this._ChangeLogDataGridView);
            // Created before the try so the column loop below has a table even if loading throws;
            // a failed load leaves it empty and the field list blank.
            _ChangeLogTable = new DataTable();
            _BindingSource = new BindingSource();
            try
            {
                PopulateDataTable();


                // Binding comes after PopulateDataTable because that call replaces _ChangeLogTable
                // with a new table object.
                _DataView = _ChangeLogTable.AsDataView();
                _BindingSource.DataSource = _DataView;
                _ChangeLogDataGridView.DataSource = _BindingSource;
            }
            catch (Exception ex)
            {
                DALRINOR.Common.Utils.CommonUtils.DisplayException(ex, this);
            }


            foreach (DataColumn column in _ChangeLogTable.Columns)
            {
                _FieldComboBox.Items.Add(column.ColumnName.ToString());
            }
        }

        private void ViewUserChangeLogForm_Shown(object sender, EventArgs e)
        {
        }

        private void _PreviewButton_Click(object sender, EventArgs e)
        {
            string path = Path.Combine(CoreUtils.ReportsPath, "UserChangeLog.flxr");
            string reportName = "UserChangeLogReport";
            DataSet dsPreview = new DataSet();
            DataSet dsDoc = null;
            string[] strarreportname = new string[] { reportName };

            // The binding source's filter is applied to the table's DefaultView just long enough
            // for ToTable to copy the matching rows, then cleared again.
            this._ChangeLogTable.DefaultView.RowFilter = _BindingSource.Filter;
            DataTable filteredTable = this._ChangeLogTable.DefaultView.ToTable();
            this._ChangeLogTable.DefaultView.RowFilter = string.Empty;
            
            dsPreview.Tables.Add(filteredTable);
            using (ReportPreviewForm frmRPT = new ReportPreviewForm(path, reportName, dsPreview, dsDoc, strarreportname)) frmRPT.ShowDialog(this);
        }

        private void _ExportButton_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                var baseName = "RSUserChangeLogExport";
                // The export form gets the full table, not only the rows that pass the current
                // filter.
                using (ExportDataTableToTextForm frm = new ExportDataTableToTextForm(_ChangeLogTable, baseName)) frm.ShowDialog(this);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }


        }

        private void _ClearFilterButton_Click(object sender, EventArgs e)
        {
            _BindingSource.RemoveFilter();
        }

        private void _FieldComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The value handler is detached while the combo box's DataSource is replaced, so the
            // new list cannot set a filter midway; it is attached again at the end.
            _ValueComboBox.SelectedIndexChanged -= _ValueComboBox_SelectedIndexChanged;

            string selectedField = ((ComboBox)sender).SelectedItem.ToString();
            DataTable fieldValues = new DataTable();
            // ToTable with true returns distinct values; because the binding source passes its
            // filter down to this view, only rows passing the current filter contribute.
            fieldValues = _DataView.ToTable(true, new string[] { selectedField });
            _ValueComboBox.DataSource = fieldValues;
            _ValueComboBox.ValueMember = selectedField;

            _ValueComboBox.SelectedIndexChanged += _ValueComboBox_SelectedIndexChanged;
        }

        private void _ValueComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            var escapedValue = new StringBuilder();
            // Wildcards and brackets are wrapped in brackets so LIKE matches them literally, and
            // single quotes are doubled to stay inside the string literal: "50%" becomes "50[%]",
            // "O'Neil" becomes "O''Neil".
            foreach (char c in _ValueComboBox.Text)
            {
                if (c == '*' || c == '%' || c == '[' || c == ']')
                    escapedValue.Append('[').Append(c).Append(']');
                else if (c == '\'')
                    escapedValue.Append("''");
                else
                    escapedValue.Append(c);
            }
            // Converting to string lets numeric and date columns match by substring: field
            // "UserName" with text "bob" gives "Convert(UserName, 'System.String') LIKE '%bob%'".
            _BindingSource.Filter = string.Format("Convert({0}, 'System.String') LIKE '%{1}%'", _FieldComboBox.Text, escapedValue);

        }


        private void PopulateDataTable()
        {
            this._ChangeLogTable = VELVATEC.Common.DB.DALUtils.Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.AccessChangeLog_ViewLog");
        }



    }
}
