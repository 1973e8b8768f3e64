using System;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using DALRINOR.Common.DB.PCL.DALUtils;
using DALRINOR.Common.PCL.Security;
using DALRINOR.Entity.Storage.TSQL;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Map.Translation;

namespace VELVATEC.Roadsoft.Map {
    /// <summary>
    /// Signs a Roadsoft user in: opens the SQL Server database named by the connection info and checks the
    /// user's ID and password against dbo.UserInfo.
    /// </summary>
    /// <remarks>
    /// The user stays unsigned (ID -1) until a login succeeds, so closing the form without one ends the program.
    /// When the stored password of the database login does not open the connection, the form raises
    /// <see cref="RequestDefaultPasswords"/> and tries the passwords its handler supplies.
    /// </remarks>
    public class LoginForm : Form {
        #region Fields

        #region Private
        private readonly SqlDBConnectionInfo _ConnectionInfo;
        private readonly RSUserInfo _UserInfo;
        private readonly string _OriginalServer;
        private readonly string _OriginalDatabase;

        private readonly TextBox _UserIDTextBox = new TextBox { Dock = DockStyle.Fill };
        private readonly TextBox _PasswordTextBox = new TextBox { Dock = DockStyle.Fill, UseSystemPasswordChar = true };
        private readonly TextBox _ServerTextBox = new TextBox { Dock = DockStyle.Fill };
        private readonly TextBox _DatabaseTextBox = new TextBox { Dock = DockStyle.Fill };
        private readonly Label _ServerLabel = new Label { AutoSize = true, Anchor = AnchorStyles.Left, Text = "Server:" };
        private readonly Label _ConnectedToLabel = new Label { AutoSize = true, Anchor = AnchorStyles.Left };
        private readonly Label _InvalidConnectionLabel = new Label { AutoSize = true, ForeColor = Color.Firebrick, Visible = false };
        private readonly GroupBox _ServerGroupBox = new GroupBox { Dock = DockStyle.Fill, AutoSize = true, Visible = false };
        private readonly Button _LoginButton = new Button { AutoSize = true };
        private readonly Button _QuitButton = new Button { AutoSize = true };
        private readonly Button _OptionsButton = new Button { AutoSize = true };
        private readonly ToolTip _ToolTip = new ToolTip();
        #endregion

        #endregion

        #region Constructors

        /// <summary>
        /// Constructs the login form for the given database connection and the user to sign in.
        /// </summary>
        public LoginForm(SqlDBConnectionInfo connectionInfo, RSUserInfo userInfo) {
            if (connectionInfo == null)
                throw new ArgumentNullException("connectionInfo");
            if (userInfo == null)
                throw new ArgumentNullException("userInfo");

            _ConnectionInfo = connectionInfo;
            _UserInfo = userInfo;
            _OriginalServer = connectionInfo.Server;
            _OriginalDatabase = connectionInfo.Database;
            // Signed out until a login succeeds (also after a hard restart).
            userInfo.ID = -1;

            InitializeComponent();

            _UserIDTextBox.Text = userInfo.UserName;
            _ServerTextBox.Text = connectionInfo.Server;
            _DatabaseTextBox.Text = connectionInfo.Database;
            UpdateConnectedToLabel();
        }
        #endregion

        #region Properties

        /// <summary>
        /// True when the login created a new database (none is created from this form).
        /// </summary>
        public bool CreatedNewDB { get; private set; }

        /// <summary>
        /// True when the user signed in with the initial password (the user's own ID, as a new or reset user
        /// gets it) or, under the password rules, with one past its age; it must be changed before going on.
        /// </summary>
        public bool PasswordExpired { get; private set; }

        /// <summary>
        /// True when the login went to another server or database than the last one, so the framework data
        /// cached locally for the last one must be cleared.
        /// </summary>
        public bool EmptyFWDataFolder { get; private set; }

        #endregion

        #region Events

        /// <summary>
        /// Raised when the stored password of the database login fails: the handler adds the passwords to try.
        /// </summary>
        public event RequestDefaultPasswordsEventHandler RequestDefaultPasswords;

        #endregion

        #region Methods

        #region Public

        /// <summary>
        /// Checks the entered user ID and password and, when they are valid, signs the user in and closes the form.
        /// </summary>
        public void AttemptLogin() {
            string userName = _UserIDTextBox.Text.Trim();
            string password = _PasswordTextBox.Text;

            if (string.IsNullOrEmpty(userName)) {
                MessageBox.Show(this, Localization.UserIDRequired, Localization.LoginFailure, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                _UserIDTextBox.Focus();
                return;
            }
            if (string.IsNullOrEmpty(password)) {
                MessageBox.Show(this, Localization.PasswordRequired, Localization.LoginFailure, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                _PasswordTextBox.Focus();
                return;
            }

            Cursor = Cursors.WaitCursor;
            ToggleControls(false);
            try {
                _ConnectionInfo.Server = _ServerTextBox.Text.Trim();
                _ConnectionInfo.Database = _DatabaseTextBox.Text.Trim();
                UpdateConnectedToLabel();

                if (!Connect()) {
                    _InvalidConnectionLabel.Visible = true;
                    _ServerGroupBox.Visible = true;
                    _ServerLabel.Text = Localization.LoginFormServerLabelInvalid;
                    MessageBox.Show(this, Localization.LoginFormInvalidConnectionWarning, Localization.UnableToConnect, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                _InvalidConnectionLabel.Visible = false;

                DataRow user = GetUserRow(userName);
                string storedHash = user == null ? null : user["Password"] as string;
                if (storedHash == null || !storedHash.Equals(Security.CreateHashString(userName, password), StringComparison.OrdinalIgnoreCase)) {
                    MessageBox.Show(this, Localization.InvalidLogin, Localization.LoginFailure, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    _PasswordTextBox.SelectAll();
                    _PasswordTextBox.Focus();
                    return;
                }

                _UserInfo.UserName = (string)user["UserName"];
                _UserInfo.Password = password;
                _UserInfo.FirstName = ReadString(user, "FirstName");
                _UserInfo.LastName = ReadString(user, "LastName");
                _UserInfo.IsPowerUser = user.Table.Columns.Contains("IsPowerUser") && user["IsPowerUser"] != DBNull.Value && Convert.ToBoolean(user["IsPowerUser"]);
                _UserInfo.ConnectionInfo = _ConnectionInfo;
                _UserInfo.SessionID = Guid.NewGuid();
                _UserInfo.ID = Convert.ToInt32(user["ID"]);
                _UserInfo.PasswordRulesEnabled = RSUserInfo.ReadPasswordRulesEnabled(_ConnectionInfo);
                CoreUtils.GlobalUserInfo = _UserInfo;

                // Under the password rules a password also expires with its age.
                PasswordExpired = password.Equals(_UserInfo.UserName, StringComparison.OrdinalIgnoreCase)
                                  || (_UserInfo.PasswordRulesEnabled && PasswordAgeValidator.IsExpired(_ConnectionInfo, _UserInfo.UserName));
                EmptyFWDataFolder = !string.Equals(_OriginalServer, _ConnectionInfo.Server, StringComparison.OrdinalIgnoreCase)
                                    || !string.Equals(_OriginalDatabase, _ConnectionInfo.Database, StringComparison.OrdinalIgnoreCase);

                Trace.WriteLine("User " + _UserInfo.UserName + " signed in to " + _ConnectionInfo, typeof(LoginForm).Name);
                Close();
            }
            catch (Exception ex) {
                DALRINOR.Common.Utils.CommonUtils.DisplayException(ex, this);
            }
            finally {
                if (!IsDisposed) {
                    ToggleControls(true);
                    Cursor = Cursors.Default;
                }
            }
        }
        #endregion

        #region Private

        /// <summary>
        /// Opens the connection with the stored password, else with each password that the
        /// <see cref="RequestDefaultPasswords"/> handler supplies; a password that works is kept.
        /// </summary>
        private bool Connect() {
            if (_ConnectionInfo.TestConnection())
                return true;

            var e = new RequestDefaultPasswordsEventArgs();
            RequestDefaultPasswords?.Invoke(e);

            string failedPassword = _ConnectionInfo.Password;
            foreach (string candidate in e.Passwords) {
                if (string.IsNullOrEmpty(candidate) || candidate == failedPassword)
                    continue;

                _ConnectionInfo.Password = candidate;
                if (_ConnectionInfo.TestConnection())
                    return true;
            }

            _ConnectionInfo.Password = failedPassword;
            return false;
        }

        private DataRow GetUserRow(string userName) {
            using (DataTable users = Inline.GetDataTable(_ConnectionInfo, "SELECT * FROM dbo.UserInfo WHERE UserName=@UserName", "@UserName", userName)) {
                return users.Rows.Count == 0 ? null : users.Rows[0];
            }
        }

        private static string ReadString(DataRow row, string column) {
            return row.Table.Columns.Contains(column) && row[column] != DBNull.Value ? row[column].ToString() : string.Empty;
        }

        private void ToggleControls(bool enabled) {
            _LoginButton.Enabled = enabled;
            _OptionsButton.Enabled = enabled;
            _UserIDTextBox.Enabled = enabled;
            _PasswordTextBox.Enabled = enabled;
            _ServerGroupBox.Enabled = enabled;
        }

        private void UpdateConnectedToLabel() {
            _ConnectedToLabel.Text = Localization.ConnectedTo + " " + _ConnectionInfo.Server + "." + _ConnectionInfo.Database;
        }

        private void InitializeComponent() {
            Text = Localization.LoginFormCaption;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MinimizeBox = false;
            MaximizeBox = false;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;

            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, AutoSize = true, ColumnCount = 2, RowCount = 6, Padding = new Padding(8) };
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 240F));

            layout.Controls.Add(new Label { Text = Localization.UserID, AutoSize = true, Anchor = AnchorStyles.Left }, 0, 0);
            layout.Controls.Add(_UserIDTextBox, 1, 0);
            layout.Controls.Add(new Label { Text = Localization.Password, AutoSize = true, Anchor = AnchorStyles.Left }, 0, 1);
            layout.Controls.Add(_PasswordTextBox, 1, 1);

            layout.Controls.Add(_ConnectedToLabel, 0, 2);
            layout.SetColumnSpan(_ConnectedToLabel, 2);

            _InvalidConnectionLabel.Text = Localization.LoginFormInvalidConnectionWarningLabel;
            _InvalidConnectionLabel.MaximumSize = new Size(360, 0);
            layout.Controls.Add(_InvalidConnectionLabel, 0, 3);
            layout.SetColumnSpan(_InvalidConnectionLabel, 2);

            _ServerGroupBox.Text = Localization.ChangeServerDatabase;
            var serverLayout = new TableLayoutPanel { Dock = DockStyle.Fill, AutoSize = true, ColumnCount = 2, RowCount = 2 };
            serverLayout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            serverLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            serverLayout.Controls.Add(_ServerLabel, 0, 0);
            serverLayout.Controls.Add(_ServerTextBox, 1, 0);
            serverLayout.Controls.Add(new Label { Text = "Database:", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 1);
            serverLayout.Controls.Add(_DatabaseTextBox, 1, 1);
            _ServerGroupBox.Controls.Add(serverLayout);
            layout.Controls.Add(_ServerGroupBox, 0, 4);
            layout.SetColumnSpan(_ServerGroupBox, 2);

            _LoginButton.Text = Localization.Login;
            _QuitButton.Text = Localization.Quit;
            _OptionsButton.Text = Localization.Options;
            _ToolTip.SetToolTip(_OptionsButton, Localization.LoginFormOptionsButtonTooltip);
            _LoginButton.Click += (sender, e) => AttemptLogin();
            _QuitButton.Click += (sender, e) => Close();
            _OptionsButton.Click += (sender, e) => _ServerGroupBox.Visible = !_ServerGroupBox.Visible;

            var buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, Dock = DockStyle.Fill, AutoSize = true };
            buttons.Controls.Add(_QuitButton);
            buttons.Controls.Add(_LoginButton);
            buttons.Controls.Add(_OptionsButton);
            layout.Controls.Add(buttons, 0, 5);
            layout.SetColumnSpan(buttons, 2);

            Controls.Add(layout);
            AcceptButton = _LoginButton;
            CancelButton = _QuitButton;
        }
        #endregion

        #endregion
    }
}
