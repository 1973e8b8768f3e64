using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace DALRINOR.Common.WinForms
{
    /// <summary>
    /// The grid of a <see cref="SelectListForm"/>, handed to the caller before and after its data is
    /// bound. A handler that sets up the grid itself sets Handled, and the form's read-only set-up is
    /// skipped.
    /// </summary>
    public class GridFormInitializeEventArgs : EventArgs
    {
        public GridFormInitializeEventArgs(DataGridView grid, bool gridDataBound)
        {
            Grid = grid;
            GridDataBound = gridDataBound;
        }

        public DataGridView Grid { get; }

        /// <summary>Whether the grid's columns from the data exist yet.</summary>
        public bool GridDataBound { get; }

        public bool Handled { get; set; }
    }

    public delegate void GridFormInitializeEventHandler(GridFormInitializeEventArgs e);

    /// <summary>
    /// Shows a message over a grid of rows: read only, for choosing one row, or editable (the edits go
    /// into the shown table). OK closes with DialogResult.OK, Cancel with DialogResult.Cancel.
    /// </summary>
    public class SelectListForm : Form
    {
        private readonly DataGridView _Grid;
        private readonly GridFormInitializeEventHandler _Initializer;

        private SelectListForm(object dataSource, string caption, string message, bool showCancel, GridFormInitializeEventHandler initializer, int height)
        {
            _Initializer = initializer;
            Text = caption;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(560, height > 0 ? height : 400);

            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 1, RowCount = 3, Padding = new Padding(8) };
            layout.RowStyles.Add(new RowStyle());
            layout.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            layout.RowStyles.Add(new RowStyle());
            layout.Controls.Add(new Label { Text = message ?? string.Empty, AutoSize = true, MaximumSize = new Size(540, 0) }, 0, 0);
            _Grid = new DataGridView
            {
                Dock = DockStyle.Fill,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells,
                RowHeadersVisible = false
            };
            layout.Controls.Add(_Grid, 0, 1);
            var buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, Dock = DockStyle.Fill, AutoSize = true };
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            if (showCancel)
            {
                var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
                buttons.Controls.Add(cancel);
                CancelButton = cancel;
            }
            else
            {
                CancelButton = ok;
            }
            buttons.Controls.Add(ok);
            AcceptButton = ok;
            layout.Controls.Add(buttons, 0, 2);
            Controls.Add(layout);

            Initialize(false);
            _Grid.DataBindingComplete += (sender, e) => Initialize(true);
            _Grid.DataSource = dataSource;
        }

        /// <summary>The row that is current in the grid, or null.</summary>
        public DataRow SelectedRow
        {
            get
            {
                var view = _Grid.CurrentRow?.DataBoundItem as DataRowView;
                return view?.Row;
            }
        }

        private void Initialize(bool dataBound)
        {
            var e = new GridFormInitializeEventArgs(_Grid, dataBound);
            _Initializer?.Invoke(e);
            if (!e.Handled)
            {
                _Grid.ReadOnly = true;
                _Grid.MultiSelect = false;
                _Grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            }
        }

        /// <summary>
        /// A list that is not a table (such as names) is shown as a table of one column.
        /// </summary>
        private static object ToDataSource(object source)
        {
            if (source is DataTable || source == null || !(source is IEnumerable) || source is string)
            {
                return source;
            }
            var table = new DataTable();
            table.Columns.Add("Name");
            foreach (var item in (IEnumerable)source)
            {
                table.Rows.Add(Convert.ToString(item));
            }
            return table;
        }

        /// <summary>Shows the rows, read only, with an OK button; a height of 0 keeps the default size.</summary>
        public static void ShowReadOnlyGrid(object source, IWin32Window owner, string caption, string message, int height)
        {
            using (var form = new SelectListForm(ToDataSource(source), caption, message, false, null, height))
            {
                form.ShowDialog(owner);
            }
        }

        /// <summary>A window that shows the rows read only; the caller shows and disposes it.</summary>
        public static SelectListForm GetReadOnlyGrid(object source, string caption, string message)
        {
            return new SelectListForm(ToDataSource(source), caption, message, false, null, 0);
        }

        /// <summary>
        /// Shows the table for editing (the initializer makes the columns editable); the edits stay in the
        /// table whatever the result.
        /// </summary>
        public static DialogResult ShowEditableGrid(DataTable table, IWin32Window owner, string caption, string message, GridFormInitializeEventHandler initializer)
        {
            using (var form = new SelectListForm(table, caption, message, true, initializer, 0))
            {
                return form.ShowDialog(owner);
            }
        }

        /// <summary>The row the user chose with OK, or null when cancelled or no row was current.</summary>
        public static DataRow GetUserSelection(DataTable table, IWin32Window owner, string caption, string message)
        {
            using (var form = new SelectListForm(table, caption, message, true, null, 0))
            {
                return form.ShowDialog(owner) == DialogResult.OK ? form.SelectedRow : null;
            }
        }
    }
}
