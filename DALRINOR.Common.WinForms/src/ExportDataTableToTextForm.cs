using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace DALRINOR.Common.WinForms
{
    /// <summary>
    /// Writes a table to a delimited text file: the user picks the delimiter, whether the column names
    /// head the file, and the file (named after the given base name).
    /// </summary>
    public class ExportDataTableToTextForm : Form
    {
        private readonly DataTable _Table;
        private readonly string _BaseFileName;
        private readonly RadioButton _CommaRadio = new RadioButton { Text = "Comma (.csv)", Checked = true, AutoSize = true };
        private readonly RadioButton _TabRadio = new RadioButton { Text = "Tab (.txt)", AutoSize = true };
        private readonly CheckBox _HeaderCheckBox = new CheckBox { Text = "Column names in the first line", Checked = true, AutoSize = true };

        public ExportDataTableToTextForm(DataTable table) : this(table, null)
        {
        }

        public ExportDataTableToTextForm(DataTable table, string baseFileName)
        {
            _Table = table;
            // With no base name the table's name is used. "Export" is used only when there is no
            // table.
            _BaseFileName = string.IsNullOrEmpty(baseFileName) ? (table?.TableName ?? "Export") : baseFileName;
            Text = "Export to Text";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(300, 150);

            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 1, RowCount = 4, Padding = new Padding(8) };
            layout.Controls.Add(_CommaRadio, 0, 0);
            layout.Controls.Add(_TabRadio, 0, 1);
            layout.Controls.Add(_HeaderCheckBox, 0, 2);
            var export = new Button { Text = "Export..." };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            export.Click += (s, e) => Export();
            var buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, Dock = DockStyle.Fill, AutoSize = true };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(export);
            layout.Controls.Add(buttons, 0, 3);
            Controls.Add(layout);
            // The Export button has no DialogResult, so clicking it does not close the form.
            // Export sets DialogResult itself once the file is written.
            AcceptButton = export;
            CancelButton = cancel;
        }

        private void Export()
        {
            // With no table nothing happens and the form stays open.
            if (_Table == null)
                return;

            bool comma = _CommaRadio.Checked;
            using (var dialog = new SaveFileDialog())
            {
                dialog.Filter = comma ? "CSV files (*.csv)|*.csv|All files (*.*)|*.*" : "Text files (*.txt)|*.txt|All files (*.*)|*.*";
                dialog.FileName = _BaseFileName + (comma ? ".csv" : ".txt");
                // Cancelling the save dialog leaves this form open for another choice.
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;

                try
                {
                    Cursor = Cursors.WaitCursor;
                    string delimiter = comma ? "," : "\t";
                    // An existing file is overwritten. Encoding.UTF8 writes a byte order mark
                    // first.
                    using (var writer = new StreamWriter(dialog.FileName, false, Encoding.UTF8))
                    {
                        if (_HeaderCheckBox.Checked)
                            writer.WriteLine(string.Join(delimiter, _Table.Columns.Cast<DataColumn>().Select(c => Quote(c.ColumnName, comma))));

                        foreach (DataRow row in _Table.Rows)
                        {
                            // Deleted rows are skipped because reading ItemArray of a deleted row
                            // throws.
                            if (row.RowState == DataRowState.Deleted)
                                continue;

                            // DBNull becomes an empty field. Other values go through
                            // Convert.ToString in the current culture.
                            writer.WriteLine(string.Join(delimiter, row.ItemArray.Select(v => Quote(v == DBNull.Value ? string.Empty : Convert.ToString(v), comma))));
                        }
                    }
                }
                finally
                {
                    Cursor = Cursors.Default;
                }
            }

            // This line is reached only if writing succeeded; an exception propagates after the
            // cursor is reset.
            DialogResult = DialogResult.OK;
        }

        private static string Quote(string value, bool comma)
        {
            value = value ?? string.Empty;
            // Tab files have no quoting, so tabs and line breaks become spaces. This keeps one
            // record per line and a fixed column count.
            if (!comma)
                return value.Replace('\t', ' ').Replace("\r", " ").Replace("\n", " ");

            // Only fields containing a comma, quote or line break are quoted, with inner quotes
            // doubled. For example, a"b,c is written as "a""b,c".
            return value.IndexOfAny(new[] { ',', '"', '\r', '\n' }) >= 0 ? "\"" + value.Replace("\"", "\"\"") + "\"" : value;
        }
    }
}
