using System;
using System.Drawing;
using System.Windows.Forms;

namespace DALRINOR.Common.WinForms
{
    /// <summary>The text typed into an input box; a validating handler sets Cancel (and a Message) to refuse it.</summary>
    public class InputBoxValidatingArgs : EventArgs
    {
        public InputBoxValidatingArgs(string text)
        {
            Text = text;
        }

        public string Text { get; }
        public bool Cancel { get; set; }
        public string Message { get; set; }
    }

    public delegate void InputBoxValidatingHandler(InputBoxValidatingArgs e);

    /// <summary>
    /// Asks for one line of text. With a validating handler, OK is refused (and the handler's message shown)
    /// until the handler accepts the text.
    /// </summary>
    public class InputBoxForm : Form
    {
        private readonly TextBox _TextBox = new TextBox { Dock = DockStyle.Fill };
        private readonly Label _ErrorLabel = new Label { AutoSize = true, ForeColor = Color.Firebrick };
        private readonly InputBoxValidatingHandler _Validator;

        public InputBoxForm(string title, string prompt, string defaultResponse, InputBoxValidatingHandler validator)
        {
            _Validator = validator;
            Text = title;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(380, 130);

            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 1, RowCount = 4, Padding = new Padding(8) };
            layout.Controls.Add(new Label { Text = prompt ?? string.Empty, AutoSize = true, MaximumSize = new Size(360, 0) }, 0, 0);
            layout.Controls.Add(_TextBox, 0, 1);
            layout.Controls.Add(_ErrorLabel, 0, 2);
            var ok = new Button { Text = "OK" };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            ok.Click += (s, e) => Accept();
            var buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, Dock = DockStyle.Fill, AutoSize = true };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            layout.Controls.Add(buttons, 0, 3);
            Controls.Add(layout);
            AcceptButton = ok;
            CancelButton = cancel;
            _TextBox.Text = defaultResponse ?? string.Empty;
        }

        public string Response => _TextBox.Text;

        private void Accept()
        {
            var args = new InputBoxValidatingArgs(_TextBox.Text);
            _Validator?.Invoke(args);
            if (args.Cancel)
            {
                _ErrorLabel.Text = args.Message ?? string.Empty;
                _TextBox.Focus();
                return;
            }

            DialogResult = DialogResult.OK;
        }

        public static DialogResult Show(string title, string prompt, out string response) =>
            Show(title, prompt, string.Empty, null, null, out response);

        public static DialogResult Show(string title, string prompt, InputBoxValidatingHandler validator, out string response) =>
            Show(title, prompt, string.Empty, validator, null, out response);

        public static DialogResult Show(string title, string prompt, InputBoxValidatingHandler validator, IWin32Window owner, out string response) =>
            Show(title, prompt, string.Empty, validator, owner, out response);

        public static DialogResult Show(string title, string prompt, string defaultResponse, InputBoxValidatingHandler validator, out string response) =>
            Show(title, prompt, defaultResponse, validator, null, out response);

        /// <summary>Shows the box with defaultResponse filled in; on OK response holds the text typed, on Cancel it is left as it was.</summary>
        public static DialogResult Show(string title, string prompt, string defaultResponse, ref string response)
        {
            string typed;
            var result = Show(title, prompt, defaultResponse, null, null, out typed);
            if (result == DialogResult.OK)
                response = typed;
            return result;
        }

        /// <summary>
        /// Shows the box at location (centred on the owner when it is Point.Empty). What the last flag did when
        /// set no file shows (the one caller, the LDC export's display name, passes false): set, it raises.
        /// </summary>
        public static DialogResult Show(string title, string prompt, string defaultResponse, InputBoxValidatingHandler validator, IWin32Window owner,
            Point location, out string response, bool lastFlag)
        {
            if (lastFlag)
                throw new NotSupportedException("InputBoxForm.Show: what its last flag did is in no file (its only caller passes false).");
            using (var form = new InputBoxForm(title, prompt, defaultResponse, validator))
            {
                if (!location.IsEmpty)
                {
                    form.StartPosition = FormStartPosition.Manual;
                    form.Location = location;
                }
                var result = owner == null ? form.ShowDialog() : form.ShowDialog(owner);
                response = result == DialogResult.OK ? form.Response : defaultResponse;
                return result;
            }
        }

        /// <summary>Shows the box; on OK response holds the text typed, on Cancel the default response.</summary>
        public static DialogResult Show(string title, string prompt, string defaultResponse, InputBoxValidatingHandler validator, IWin32Window owner, out string response)
        {
            using (var form = new InputBoxForm(title, prompt, defaultResponse, validator))
            {
                var result = owner == null ? form.ShowDialog() : form.ShowDialog(owner);
                response = result == DialogResult.OK ? form.Response : defaultResponse;
                return result;
            }
        }
    }
}
