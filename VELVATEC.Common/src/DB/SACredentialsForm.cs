using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace VELVATEC.Common.DB
{
    /// <summary>
    /// Asks for the credentials of a database administrator (sa or an equivalent login), for changes that the
    /// user's own login may not make.
    /// </summary>
    public class SACredentialsForm : Form
    {
        private readonly TextBox _UserBox = new TextBox { Dock = DockStyle.Fill };
        private readonly TextBox _PasswordBox = new TextBox { Dock = DockStyle.Fill, UseSystemPasswordChar = true };

        public SACredentialsForm(string prompt, string username)
        {
            Text = "Administrator Credentials";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(380, 150);

            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 4, Padding = new Padding(8) };
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            // A maximum width of 360 with height 0 wraps a long prompt inside the 380-wide client
            // area (364 after the 8-pixel padding on each side).
            var message = new Label { Text = prompt ?? string.Empty, AutoSize = true, MaximumSize = new Size(360, 0) };
            layout.Controls.Add(message, 0, 0);
            layout.SetColumnSpan(message, 2);
            layout.Controls.Add(new Label { Text = "User name:", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 1);
            layout.Controls.Add(_UserBox, 1, 1);
            layout.Controls.Add(new Label { Text = "Password:", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 2);
            layout.Controls.Add(_PasswordBox, 1, 2);
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            // Right to left: Cancel is added first, so it sits rightmost and OK sits to its left.
            var buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, Dock = DockStyle.Fill, AutoSize = true };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            layout.Controls.Add(buttons, 0, 3);
            layout.SetColumnSpan(buttons, 2);
            Controls.Add(layout);
            // Enter accepts and Escape cancels.
            AcceptButton = ok;
            CancelButton = cancel;
            // A null user name shows as an empty box.
            _UserBox.Text = username ?? string.Empty;
        }

        public string Username => _UserBox.Text;
        public string Password => _PasswordBox.Text;

        /// <summary>
        /// Same as the full overload with tryVELVATECPasswords false.
        /// </summary>
        public static bool GetCredentials(ref string username, ref string password, SynchronizationContext context, string prompt) =>
            GetCredentials(ref username, ref password, context, prompt, false);

        /// <summary>
        /// Shows the prompt (on the given UI context, when there is one) and hands back what the user typed;
        /// false when the user cancels. tryVELVATECPasswords asks to try the maker's own administrator passwords
        /// first: none are held here, so the user is always asked.
        /// </summary>
        public static bool GetCredentials(ref string username, ref string password, SynchronizationContext context, string prompt, bool tryVELVATECPasswords)
        {
            // Local copies, because a lambda can't capture ref parameters. The caller's values are
            // written back only at the end, and only if the user accepts.
            string user = username, pass = password;
            bool accepted = false;
            SendOrPostCallback show = state =>
            {
                using (var form = new SACredentialsForm(prompt, user))
                {
                    if (form.ShowDialog(Form.ActiveForm) == DialogResult.OK)
                    {
                        user = form.Username;
                        pass = form.Password;
                        accepted = true;
                    }
                }
            };

            // Send blocks until the prompt has run on the UI thread, so accepted, user and pass
            // are set once it returns. On that context already, or without one, the prompt runs
            // directly.
            if (context != null && context != SynchronizationContext.Current)
            {
                context.Send(show, null);
            }
            else
            {
                show(null);
            }

            // On cancel both ref arguments keep what the caller passed.
            if (accepted)
            {
                username = user;
                password = pass;
            }

            return accepted;
        }
    }
}
