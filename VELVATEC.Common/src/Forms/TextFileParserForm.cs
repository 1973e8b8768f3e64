using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace VELVATEC.Common.Forms
{
    /// <summary>
    /// One field to read from a delimited text file: its name (ColumnName), whether it may be missing (Optional),
    /// its type, and the file column the user gave it (TextFileColumnIndex, -1 for none).
    /// </summary>
    public class TextFileParserColumnMapping
    {
        /// <summary>
        /// A null type reads the field as string.
        /// </summary>
        public TextFileParserColumnMapping(string columnName, bool optional, Type dataType)
        {
            ColumnName = columnName;
            Optional = optional;
            DataType = dataType ?? typeof(string);
        }

        public string ColumnName { get; }
        public bool Optional { get; }
        public Type DataType { get; }
        /// <summary>
        /// Accept writes the user's choice here, and the next pairing form starts from it.
        /// </summary>
        public int TextFileColumnIndex { get; set; } = -1;
    }

    /// <summary>
    /// Lets the user pair the columns of a comma separated text file with the fields a caller needs, then reads the
    /// file into a table with one column per field, in the order of the mappings.
    /// </summary>
    public class TextFileParserForm : Form
    {
        private readonly BindingList<TextFileParserColumnMapping> _Mappings;
        private readonly List<string[]> _Lines;
        private readonly CheckBox _HeaderBox = new CheckBox { Text = "The first line holds the column names", AutoSize = true, Dock = DockStyle.Fill };
        private readonly DataGridView _Grid = new DataGridView
        {
            Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false,
            AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill
        };
        private readonly DataGridViewComboBoxColumn _FileColumn = new DataGridViewComboBoxColumn { HeaderText = "File column", DisplayMember = "Value", ValueMember = "Key" };

        private TextFileParserForm(string title, BindingList<TextFileParserColumnMapping> mappings, List<string[]> lines)
        {
            _Mappings = mappings;
            _Lines = lines;
            Text = title;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(460, 420);

            _Grid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "Field", ReadOnly = true });
            _Grid.Columns.Add(new DataGridViewCheckBoxColumn { HeaderText = "Optional", ReadOnly = true, FillWeight = 40 });
            _Grid.Columns.Add(_FileColumn);
            // Ticked when any cell of the first line equals a field name, trimmed and ignoring
            // case. For example, the line "Name, date" with the field "Date" ticks it.
            _HeaderBox.Checked = lines.Count > 0 && lines[0].Any(cell => mappings.Any(m => string.Equals(m.ColumnName, cell.Trim(), StringComparison.OrdinalIgnoreCase)));
            // The choice names and guesses depend on the header setting. The rebuild clears the
            // grid, so only the indices saved by an earlier Accept survive it.
            _HeaderBox.CheckedChanged += (s, e) => FillChoices();

            var ok = new Button { Text = "OK" };
            // OK has no DialogResult of its own, so Accept can keep the form open while a required
            // field is unpaired.
            ok.Click += (s, e) => Accept();
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, Dock = DockStyle.Fill, AutoSize = true };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 1, RowCount = 3, Padding = new Padding(8) };
            layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            layout.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            layout.Controls.Add(_HeaderBox, 0, 0);
            layout.Controls.Add(_Grid, 0, 1);
            layout.Controls.Add(buttons, 0, 2);
            Controls.Add(layout);
            AcceptButton = ok;
            CancelButton = cancel;
            FillChoices();
        }

        /// <summary>
        /// Shows the pairing form for the file and, when the user accepts, returns its rows (the header line left out)
        /// as a table whose columns are the mappings' fields; a value that does not convert to its field's type, or an
        /// unpaired optional field, is DBNull. Returns null when the user cancels.
        /// </summary>
        public static DataTable ParseTextFile(string fileName, BindingList<TextFileParserColumnMapping> mappings, IWin32Window owner, string title)
        {
            // Blank and whitespace-only lines are dropped before header detection and reading.
            var lines = File.ReadAllLines(fileName).Where(l => l.Trim().Length > 0).Select(SplitLine).ToList();
            using (var form = new TextFileParserForm(title, mappings, lines))
            {
                if (form.ShowDialog(owner) != DialogResult.OK)
                {
                    return null;
                }
                return Read(lines.Skip(form._HeaderBox.Checked ? 1 : 0), mappings);
            }
        }

        private void FillChoices()
        {
            // The widest line sets the number of choices. Lines of 3 and 5 cells offer 5 columns
            // plus "(none)".
            int count = _Lines.Count == 0 ? 0 : _Lines.Max(l => l.Length);
            // "(none)" sits at index 0, so a choice's list index is its key plus 1.
            var choices = new List<KeyValuePair<int, string>> { new KeyValuePair<int, string>(-1, "(none)") };
            for (int i = 0; i < count; i++)
            {
                var name = _HeaderBox.Checked && i < _Lines[0].Length ? _Lines[0][i].Trim() : "Column " + (i + 1);
                choices.Add(new KeyValuePair<int, string>(i, name));
            }
            _FileColumn.DataSource = choices;
            _Grid.Rows.Clear();
            for (int m = 0; m < _Mappings.Count; m++)
            {
                var mapping = _Mappings[m];
                int guess = mapping.TextFileColumnIndex >= 0 && mapping.TextFileColumnIndex < count ? mapping.TextFileColumnIndex
                    : choices.FindIndex(c => c.Key >= 0 && string.Equals(c.Value, mapping.ColumnName, StringComparison.OrdinalIgnoreCase)) - 1;
                // Without a header row, an unpaired field falls back to its position: field m
                // takes column m.
                if (guess < 0 && !_HeaderBox.Checked && m < count) guess = m;
                // A negative guess is stored as -1, the key of "(none)".
                _Grid.Rows.Add(mapping.ColumnName, mapping.Optional, guess < 0 ? -1 : guess);
            }
        }

        private void Accept()
        {
            // Grid rows are in mapping order, so row i holds mapping i's choice.
            var missing = _Mappings.Where((m, i) => !m.Optional && (int)_Grid.Rows[i].Cells[2].Value < 0).Select(m => m.ColumnName).ToList();
            if (missing.Count > 0)
            {
                MessageBox.Show(this, "Choose a file column for: " + string.Join(", ", missing), Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            for (int i = 0; i < _Mappings.Count; i++)
            {
                // The indices are written back only after every required field is paired.
                _Mappings[i].TextFileColumnIndex = (int)_Grid.Rows[i].Cells[2].Value;
            }
            DialogResult = DialogResult.OK;
        }

        private static DataTable Read(IEnumerable<string[]> rows, IList<TextFileParserColumnMapping> mappings)
        {
            var table = new DataTable();
            foreach (var mapping in mappings)
            {
                table.Columns.Add(mapping.ColumnName, mapping.DataType);
            }
            foreach (var cells in rows)
            {
                var values = new object[mappings.Count];
                for (int i = 0; i < mappings.Count; i++)
                {
                    int index = mappings[i].TextFileColumnIndex;
                    // An unpaired field, or a cell past the end of a short line, is DBNull.
                    values[i] = index >= 0 && index < cells.Length ? Convert(cells[index].Trim(), mappings[i].DataType) : DBNull.Value;
                }
                table.Rows.Add(values);
            }
            return table;
        }

        private static object Convert(string text, Type type)
        {
            // Strings are kept as they are, even when empty. Any other type turns an empty cell
            // into DBNull.
            if (type == typeof(string)) return text;
            if (text.Length == 0) return DBNull.Value;
            try
            {
                // Numbers and dates parse in the user's culture. Under a comma-decimal culture
                // "1,5" is 1.5, and in the file it must be quoted to stay one cell.
                return System.Convert.ChangeType(text, type, CultureInfo.CurrentCulture);
            }
            catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is OverflowException)
            {
                return DBNull.Value;
            }
        }

        /// <summary>Splits a comma separated line; a field in double quotes may hold commas and doubled quotes.</summary>
        private static string[] SplitLine(string line)
        {
            // Example: a,"b,""c""",d gives a | b,"c" | d. The quotes are dropped, and cells are
            // trimmed later in Read.
            var cells = new List<string>();
            var cell = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < line.Length; i++)
            {
                char c = line[i];
                if (quoted)
                {
                    // A quote inside a quoted field ends quoting unless the next character is also
                    // a quote. A quote in the middle of a field starts quoting there.
                    if (c == '"' && i + 1 < line.Length && line[i + 1] == '"') { cell.Append('"'); i++; }
                    else if (c == '"') quoted = false;
                    else cell.Append(c);
                }
                else if (c == '"') quoted = true;
                else if (c == ',') { cells.Add(cell.ToString()); cell.Clear(); }
                else cell.Append(c);
            }
            // The last cell is always added. A trailing comma therefore yields a final empty cell,
            // and an unclosed quote runs to the end of the line.
            cells.Add(cell.ToString());
            return cells.ToArray();
        }
    }
}
