using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace DALRINOR.Common.WinForms
{
    /// <summary>What a <see cref="DataTableForm"/> shows: a message, a table, and the texts of its buttons.</summary>
    public class DataTableFormArguments
    {
        public DataTable DataTable { get; set; }
        public string FormCaption { get; set; } = string.Empty;
        public string Message { get; set; } = string.Empty;
        public bool ShowOKButton { get; set; } = true;
        public string OKButtonText { get; set; } = "OK";
        public string CancelButtonText { get; set; } = "Close";

        /// <summary>Whether the window shows its control box (close button) in the caption.</summary>
        public bool ShowFormControlButton { get; set; } = true;
    }

    /// <summary>
    /// Shows a message over a read-only grid of a table. OK closes with DialogResult.OK, the other
    /// button (and the caption's close button) with DialogResult.Cancel.
    /// </summary>
    public class DataTableForm : Form
    {
        public DataTableForm(DataTableFormArguments args)
        {
            if (args == null) throw new ArgumentNullException("args");
            Text = args.FormCaption;
            // With the control box hidden there is no caption close button, so the window closes
            // through its buttons or Esc.
            ControlBox = args.ShowFormControlButton;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(560, 360);

            // There are three rows: the message at its own height, the grid taking all the
            // remaining space, and the buttons at their own height.
            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 1, RowCount = 3, Padding = new Padding(8) };
            layout.RowStyles.Add(new RowStyle());
            layout.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            layout.RowStyles.Add(new RowStyle());
            // A maximum width of 540 with height 0 makes long messages wrap at 540 pixels and grow
            // downward.
            layout.Controls.Add(new Label { Text = args.Message ?? string.Empty, AutoSize = true, MaximumSize = new Size(540, 0) }, 0, 0);
            // A null DataTable just shows an empty grid.
            var grid = new DataGridView
            {
                Dock = DockStyle.Fill,
                ReadOnly = true,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells,
                RowHeadersVisible = false,
                DataSource = args.DataTable
            };
            layout.Controls.Add(grid, 0, 1);
            // Right-to-left flow puts the first added button at the far right, so Cancel sits
            // right and OK to its left.
            var buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, Dock = DockStyle.Fill, AutoSize = true };
            var cancel = new Button { Text = args.CancelButtonText, DialogResult = DialogResult.Cancel, AutoSize = true };
            buttons.Controls.Add(cancel);
            // Esc triggers Cancel. Without the OK button there is no AcceptButton, so Enter does
            // not close the window.
            CancelButton = cancel;
            if (args.ShowOKButton)
            {
                var ok = new Button { Text = args.OKButtonText, DialogResult = DialogResult.OK, AutoSize = true };
                buttons.Controls.Add(ok);
                AcceptButton = ok;
            }
            layout.Controls.Add(buttons, 0, 2);
            Controls.Add(layout);
        }
    }
}
