// Stand-in for Microsoft.ExceptionMessageBox: a message dialog (text or an exception's messages) with standard or
// custom buttons and an optional check box.
using System;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace Microsoft.SqlServer.MessageBox
{
    public enum ExceptionMessageBoxButtons { OK, OKCancel, AbortRetryIgnore, YesNoCancel, YesNo, RetryCancel, Custom }

    public enum ExceptionMessageBoxSymbol { None, Hand, Question, Exclamation, Asterisk, Stop, Error, Warning, Information }

    public enum ExceptionMessageBoxDefaultButton { Button1, Button2, Button3, Button4, Button5 }

    public enum ExceptionMessageBoxDialogResult { None, Button1, Button2, Button3, Button4, Button5 }

    public class ExceptionMessageBox
    {
        private string[] _ButtonTexts = new string[0];

        public ExceptionMessageBox() { }

        public ExceptionMessageBox(Exception exception)
        {
            Message = exception;
            Caption = "Error";
            Symbol = ExceptionMessageBoxSymbol.Error;
        }

        public ExceptionMessageBox(Exception exception, ExceptionMessageBoxButtons buttons, ExceptionMessageBoxSymbol symbol) : this(exception)
        {
            Buttons = buttons;
            Symbol = symbol;
        }

        public ExceptionMessageBox(string text) : this(text, string.Empty) { }

        public ExceptionMessageBox(string text, string caption) : this(text, caption, ExceptionMessageBoxButtons.OK) { }

        public ExceptionMessageBox(string text, string caption, ExceptionMessageBoxButtons buttons)
            : this(text, caption, buttons, ExceptionMessageBoxSymbol.None) { }

        public ExceptionMessageBox(string text, string caption, ExceptionMessageBoxButtons buttons, ExceptionMessageBoxSymbol symbol)
            : this(text, caption, buttons, symbol, ExceptionMessageBoxDefaultButton.Button1) { }

        public ExceptionMessageBox(string text, string caption, ExceptionMessageBoxButtons buttons, ExceptionMessageBoxSymbol symbol,
            ExceptionMessageBoxDefaultButton defaultButton)
        {
            Text = text;
            Caption = caption;
            Buttons = buttons;
            Symbol = symbol;
            DefaultButton = defaultButton;
        }

        /// <summary>The exception whose messages (outer to inner) are shown.</summary>
        public Exception Message { get; set; }
        public string Text { get; set; }
        public string Caption { get; set; }
        public ExceptionMessageBoxButtons Buttons { get; set; }
        public ExceptionMessageBoxSymbol Symbol { get; set; }
        public ExceptionMessageBoxDefaultButton DefaultButton { get; set; }
        public bool ShowToolBar { get; set; }
        public bool ShowCheckBox { get; set; }
        public string CheckBoxText { get; set; }
        public bool IsCheckBoxChecked { get; set; }

        /// <summary>Which custom button closed the box (Buttons = Custom).</summary>
        public ExceptionMessageBoxDialogResult CustomDialogResult { get; private set; }

        /// <summary>The texts of the custom buttons, first to last (at most five).</summary>
        public void SetButtonText(params string[] texts)
        {
            _ButtonTexts = texts.Take(5).ToArray();
        }

        /// <summary>
        /// Symbol and ShowToolBar are read nowhere here, so no icon and no toolbar are drawn,
        /// whereas the library's box shows the symbol's icon and, when asked, a toolbar.
        /// </summary>
        public DialogResult Show(IWin32Window owner)
        {
            var buttons = ButtonsToShow();
            using (var form = new Form
            {
                Text = Caption ?? string.Empty,
                FormBorderStyle = FormBorderStyle.FixedDialog,
                StartPosition = owner == null ? FormStartPosition.CenterScreen : FormStartPosition.CenterParent,
                MinimizeBox = false,
                MaximizeBox = false,
                ShowInTaskbar = false,
                AutoSize = true,
                AutoSizeMode = AutoSizeMode.GrowAndShrink
            })
            {
                var layout = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true, Dock = DockStyle.Fill, Padding = new Padding(10) };
                layout.Controls.Add(new Label { Text = FullText(), AutoSize = true, MaximumSize = new Size(500, 0) });
                var check = new CheckBox { Text = CheckBoxText ?? string.Empty, AutoSize = true, Checked = IsCheckBoxChecked, Visible = ShowCheckBox };
                layout.Controls.Add(check);
                var row = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Anchor = AnchorStyles.Right };
                var custom = ExceptionMessageBoxDialogResult.None;
                for (int i = buttons.Length - 1; i >= 0; i--)
                {
                    int index = i;
                    var button = new Button { Text = buttons[i].Item1, DialogResult = buttons[i].Item2, AutoSize = true };
                    button.Click += (s, e) => custom = (ExceptionMessageBoxDialogResult)(index + 1);
                    row.Controls.Add(button);
                    if (index == (int)DefaultButton) form.AcceptButton = button;
                }
                layout.Controls.Add(row);
                form.Controls.Add(layout);

                var result = owner == null ? form.ShowDialog() : form.ShowDialog(owner);
                IsCheckBoxChecked = check.Checked;
                CustomDialogResult = custom;
                return result;
            }
        }

        private string FullText()
        {
            if (Message == null) return Text ?? string.Empty;
            var sb = new StringBuilder(Text ?? string.Empty);
            for (var ex = Message; ex != null; ex = ex.InnerException)
            {
                if (sb.Length > 0) sb.AppendLine();
                sb.Append(ex.Message);
            }
            return sb.ToString();
        }

        private Tuple<string, DialogResult>[] ButtonsToShow()
        {
            Tuple<string, DialogResult> B(string text, DialogResult result) => Tuple.Create(text, result);
            switch (Buttons)
            {
                case ExceptionMessageBoxButtons.OKCancel: return new[] { B("OK", DialogResult.OK), B("Cancel", DialogResult.Cancel) };
                case ExceptionMessageBoxButtons.AbortRetryIgnore: return new[] { B("Abort", DialogResult.Abort), B("Retry", DialogResult.Retry), B("Ignore", DialogResult.Ignore) };
                case ExceptionMessageBoxButtons.YesNoCancel: return new[] { B("Yes", DialogResult.Yes), B("No", DialogResult.No), B("Cancel", DialogResult.Cancel) };
                case ExceptionMessageBoxButtons.YesNo: return new[] { B("Yes", DialogResult.Yes), B("No", DialogResult.No) };
                case ExceptionMessageBoxButtons.RetryCancel: return new[] { B("Retry", DialogResult.Retry), B("Cancel", DialogResult.Cancel) };
                case ExceptionMessageBoxButtons.Custom: return _ButtonTexts.Select(t => B(t, DialogResult.OK)).ToArray();
                default: return new[] { B("OK", DialogResult.OK) };
            }
        }
    }
}
