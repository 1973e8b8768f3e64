using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DALRINOR.Common.DB.PCL.DALUtils;
using DALRINOR.Entity.Storage.TSQL;

namespace VELVATEC.Common.DB
{
    /// <summary>
    /// What the database maintenance forms share: the login to a SQL Server (server, and a user with password or,
    /// with no user, Windows authentication), the list of the server's databases that the program calls its own,
    /// an action button and a log. Every failure (no server, a server that can't be reached, refused SQL) ends in
    /// a message box with the server's own message.
    /// </summary>
    public abstract class DatabaseFormBase : Form
    {
        private readonly TextBox _ServerBox = new TextBox { Dock = DockStyle.Fill };
        private readonly TextBox _UserBox = new TextBox { Dock = DockStyle.Fill };
        private readonly TextBox _PasswordBox = new TextBox { Dock = DockStyle.Fill, UseSystemPasswordChar = true };
        private readonly Button _ConnectButton = new Button { Text = "Connect", AutoSize = true };
        private readonly Predicate<string> _IsValidDB;

        protected readonly ComboBox DatabaseBox = new ComboBox { Dock = DockStyle.Fill, DropDownStyle = ComboBoxStyle.DropDown };
        protected readonly TableLayoutPanel Layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 3, Padding = new Padding(8), AutoSize = true };
        protected readonly Button ActionButton = new Button { AutoSize = true };
        protected readonly TextBox LogBox = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Height = 120 };

        /// <param name="title">The caption.</param>
        /// <param name="actionText">The text of the action button.</param>
        /// <param name="isValidDB">Which databases (by connection string) are listed; null lists all.</param>
        /// <param name="withDatabase">Whether the form works on one database of the server.</param>
        protected DatabaseFormBase(string title, string actionText, Predicate<string> isValidDB, bool withDatabase = true)
        {
            _IsValidDB = isValidDB;
            Text = title;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(520, 360);

            Layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            Layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            Layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            AddRow("Server:", _ServerBox, _ConnectButton);
            AddRow("User (empty: Windows login):", _UserBox, null);
            AddRow("Password:", _PasswordBox, null);
            if (withDatabase)
            {
                AddRow("Database:", DatabaseBox, null);
            }
            Controls.Add(Layout);

            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            var close = new Button { Text = "Close", DialogResult = DialogResult.Cancel, AutoSize = true };
            ActionButton.Text = actionText;
            buttons.Controls.Add(close);
            buttons.Controls.Add(ActionButton);
            Controls.Add(buttons);
            CancelButton = close;

            _ConnectButton.Click += (sender, e) => Run("Connecting", ListDatabases);
            ActionButton.Click += (sender, e) => Run(actionText, DoAction);
        }

        public string Server { get => _ServerBox.Text.Trim(); set => _ServerBox.Text = value; }

        /// <summary>Fills server, user, password and database from a login.</summary>
        protected void SetLogin(SqlServerConnectionInfo login)
        {
            Server = login.Server;
            _UserBox.Text = login.UseWindowsAuthentication ? string.Empty : login.Username;
            _PasswordBox.Text = login.UseWindowsAuthentication ? string.Empty : login.Password;
            DatabaseName = login.Database;
        }

        public string DatabaseName { get => DatabaseBox.Text.Trim(); set => DatabaseBox.Text = value; }

        /// <summary>Adds a labelled row (with an optional button) to the form's layout.</summary>
        protected void AddRow(string label, Control control, Control extra)
        {
            int row = Layout.RowCount++;
            Layout.RowStyles.Add(new RowStyle());
            Layout.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left }, 0, row);
            Layout.Controls.Add(control, 1, row);
            if (extra != null)
            {
                Layout.Controls.Add(extra, 2, row);
            }
        }

        /// <summary>Adds the log as the last row.</summary>
        protected void AddLog()
        {
            int row = Layout.RowCount++;
            Layout.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            Layout.Controls.Add(LogBox, 0, row);
            Layout.SetColumnSpan(LogBox, 3);
        }

        /// <summary>The login to the server's master database; refused when no server is given.</summary>
        public SqlServerConnectionInfo ServerLogin
        {
            get
            {
                if (string.IsNullOrEmpty(Server))
                {
                    throw new InvalidOperationException("No SQL Server is given: type the name of the server first.");
                }

                var login = new SqlServerConnectionInfo(Server, "master", _UserBox.Text.Trim(), _PasswordBox.Text);
                login.UseWindowsAuthentication = string.IsNullOrEmpty(login.Username);
                return login;
            }
        }

        /// <summary>The login to the chosen database; refused when none is chosen.</summary>
        protected SqlDBConnectionInfo DatabaseLogin
        {
            get
            {
                SqlServerConnectionInfo server = ServerLogin;
                if (string.IsNullOrEmpty(DatabaseName))
                {
                    throw new InvalidOperationException("No database is chosen.");
                }

                return new SqlDBConnectionInfo(server, DatabaseName);
            }
        }

        /// <summary>Lists the server's user databases that pass the program's check.</summary>
        protected virtual void ListDatabases()
        {
            SqlServerConnectionInfo login = ServerLogin;
            var names = new List<string>();
            using (DataTable table = Inline.GetDataTable(login, "SELECT name FROM sys.databases WHERE database_id > 4 ORDER BY name"))
            {
                foreach (DataRow row in table.Rows)
                {
                    string name = row["name"].ToString();
                    if (_IsValidDB == null || _IsValidDB(new SqlDBConnectionInfo(login, name).ADONETConnectionString))
                    {
                        names.Add(name);
                    }
                }
            }

            DatabaseBox.Items.Clear();
            DatabaseBox.Items.AddRange(names.ToArray());
            if (names.Count > 0 && string.IsNullOrEmpty(DatabaseName))
            {
                DatabaseBox.SelectedIndex = 0;
            }

            Log($"{names.Count} database(s) on {login.Server}.");
        }

        /// <summary>The form's own work, run by its action button.</summary>
        protected abstract void DoAction();

        protected void Log(string line)
        {
            LogBox.AppendText(line + Environment.NewLine);
        }

        /// <summary>Runs a step with the wait cursor; a failure is logged and shown in a message box.</summary>
        protected void Run(string step, Action action)
        {
            Cursor = Cursors.WaitCursor;
            try
            {
                action();
            }
            catch (Exception ex)
            {
                Log(step + " failed: " + ex.Message);
                MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }
    }
}
