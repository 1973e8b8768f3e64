/*
 * Turns the buttons into modal maintenance dialogs. Each click builds its dialog from
 * Utils.BackupRestorePlugin or Utils.ConnectionInfo, and any exception is shown with
 * CommonUtils.DisplayException instead of being rethrown. The hotfix and delete paths first show a
 * warning whose "don't show again" checkbox is stored in settings. Window state is read from
 * settings on Load and written back on change, but that subscription starts only on Shown.
 * ToggleFormControls sets a busy flag that blocks closing, and the script engine handlers drive
 * the spinner and progress bar.
 */
#region Using Statements

using System;
using System.Diagnostics;
using System.Windows.Forms;
using DALRINOR.Common.Extensions;
using DALRINOR.Common.Utils;
using DALRINOR.DockPanelSuite;
using DALRINOR.Entity.Storage.TSQL;
using Microsoft.SqlServer.MessageBox;
using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.DBManager.Properties;
using Path = System.IO.Path;
using Properties_Resources = VELVATEC.Roadsoft.DBManager.Properties.Resources;

#endregion //Using Statements

namespace VELVATEC.Roadsoft.DBManager
{
    public partial class MainForm : Shared.RSLDCBaseForm
    {
        #region Fields

        /// <summary>
        /// True while ToggleFormControls(false) has disabled the controls; MainForm_FormClosing
        /// reads it to refuse closing.
        /// </summary>
        private Boolean _IsBizzy;
        /// <summary>
        /// Window placement kept in Settings.Default.MainFormState; null until MainForm_Load runs.
        /// </summary>
        private FormState _FormState;

        #endregion //Fields

        #region Constructor

        public MainForm()
        {
            InitializeComponent();

            // Images are set here, after InitializeComponent has created the buttons. The hotfix
            // and upgrade buttons share one image, and so do the server options and diagnostics
            // buttons.
            _ApplyHotfixButton.Image = Properties_Resources.database_lightning;
            _ServerOptionsButton.Image = Properties_Resources.database_gear;

            _BackupDatabaseButton.Image = Properties_Resources.database_save;
            _RestoreDatabaseButton.Image = Properties_Resources.database_refresh;
            _ManageDatabaseButton.Image = Properties_Resources.database_delete;

            _DatabaseDiognositcsButton.Image = Properties_Resources.database_gear;
            _UpgradeDBCompatibilityButton.Image = Properties_Resources.database_lightning;
        }

        #endregion //Constructor

        #region Event Handlers

        private void _ApplyHotfixButton_Click(object sender, EventArgs e)
        {
            try
            {
                // The warning is skipped once the user has ticked its checkbox in an earlier
                // session.
                if (!Properties.Settings.Default.HideHotfixWarning)
                {
                    var msgBox = new ExceptionMessageBox(
                        "This utility is for applying a database hotfix(or 'patch') " +
                        "and should only be performed under the direct instruction of Technical Support. " +
                        "It must be used with caution." + Environment.NewLine + Environment.NewLine +
                        "Continue?", "PLEASE NOTE:", ExceptionMessageBoxButtons.YesNo,
                        ExceptionMessageBoxSymbol.Warning, ExceptionMessageBoxDefaultButton.Button2)
                        {
                            ShowToolBar = false,
                            ShowCheckBox = true,
                            CheckBoxText = "Don't show this message again."
                        };
                    DialogResult result = msgBox.Show(this);
                    // The checkbox state is saved whatever the answer, so ticking it and answering
                    // No still hides the warning next time.
                    Properties.Settings.Default.HideHotfixWarning = msgBox.IsCheckBoxChecked;
                    Properties.Settings.Default.Save();

                    // The box offers only Yes or No and defaults to No (Button2), so only an
                    // explicit Yes reaches the hotfix dialog.
                    if (result == DialogResult.No)
                        return;
                }

                // A direct cast: if the plugin is not a DBBackupRestorePlugin it throws
                // InvalidCastException, which the catch below displays.
                using (var hotfix = new HotfixForm(((DBBackupRestorePlugin)Utils.BackupRestorePlugin).IsValidDB))
                    hotfix.ShowDialog(this);
            }
            catch (Exception ex)
            {
                // Errors are reported in a dialog owned by this form and not rethrown, so the form
                // stays open.
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _BackupDatabaseButton_Click(object sender, EventArgs e)
        {
            try
            {
                using (var form = new DatabaseBackupForm(Utils.BackupRestorePlugin))
                    form.ShowDialog(this);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancelling here keeps the window open while a long operation has the controls
            // disabled.
            if (_IsBizzy)
                e.Cancel = true;
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            // With no saved state a fresh FormState is bound to the form. Otherwise the saved one
            // is bound and applied, restoring the earlier placement.
            _FormState = Settings.Default.MainFormState;
            if (_FormState == null)
                _FormState = new FormState(this);
            else
            {
                _FormState.BindTo(this);
                _FormState.Apply();
            }
        }

        private void MainForm_Shown(object sender, EventArgs e)
        {
            // Subscribing only after Shown means PropertyChanged events raised during Load,
            // including those from Apply, are not written back.
            _FormState.PropertyChanged += _FormState_PropertyChanged;
            BringToFront();
            Focus();
        }

        private void _FormState_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            try
            {
                // Only assigns the setting; nothing here calls Save, so persisting it is left to
                // other code.
                Settings.Default.MainFormState = _FormState;
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _ManageDatabaseButton_Click(object sender, EventArgs e)
        {
            try
            {
                if (!Properties.Settings.Default.HideDeleteWarning)
                {
                    var msgBox = new ExceptionMessageBox(
                        "This utility is for deleting a Roadsoft Database and must be used with caution." + Environment.NewLine +
                        Environment.NewLine + "Continue?", "PLEASE NOTE:",
                        ExceptionMessageBoxButtons.YesNo, ExceptionMessageBoxSymbol.Warning,
                        ExceptionMessageBoxDefaultButton.Button2)
                        {
                            ShowToolBar = false,
                            ShowCheckBox = true,
                            CheckBoxText = "Don't show this message again."
                        };
                    DialogResult result = msgBox.Show(this);
                    Properties.Settings.Default.HideDeleteWarning = msgBox.IsCheckBoxChecked;
                    Properties.Settings.Default.Save();

                    if (result == DialogResult.No)
                        return;
                }

                // Same cast as the hotfix path; a plugin of another type throws and is displayed
                // by the catch.
                using (var form = new DatabaseDeleteForm(((DBBackupRestorePlugin)Utils.BackupRestorePlugin).IsValidDB))
                    form.ShowDialog(this);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _RestoreDatabaseButton_Click(object sender, EventArgs e)
        {
            try
            {
                // The same instance is handed to the restore dialog, and its Server and Database
                // are read after OK, so values the dialog sets on it feed the launch arguments.
                var connInfo = new SqlDBConnectionInfo();

                using (var form = new DatabaseRestoreForm(connInfo, Utils.BackupRestorePlugin, true))
                {
                    if (form.ShowDialog(this) == DialogResult.OK)
                    {
                        if (MessageBox.Show(this, "Do you want to start Roadsoft connected to the restored database?", "Successful Restore",
                            MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                            return;

                        var path = Path.Combine(Application.StartupPath, "VELVATEC.Roadsoft.Map.exe");
                        // Server "HOST\SQL" and database "RS" give "/server:[HOST\SQL]
                        // /database:RS"; the server name is bracketed, the database is not.
                        var arguments = $"/server:[{connInfo.Server}] /database:{connInfo.Database}";
                        // Disposing the returned Process only releases the handle and leaves the
                        // started program running; this form then closes.
                        using (Process.Start(new ProcessStartInfo(path, arguments)))
                            Close();
                    }
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void scriptEngine_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            // Progress may be reported off the UI thread, so control updates are marshalled to it.
            this.DoOnUIThread(() =>
            {
                _ProgressSpinner.Text = $"Executing: {e.UserState.ToString()}";
                // A ProgressBar throws ArgumentOutOfRangeException for values outside Minimum to
                // Maximum, which default to 0 and 100.
                _ProgressBar.Value = e.ProgressPercentage;
                Refresh();
            });
        }

        /// <summary>
        /// Resets the cursor and the spinner text and re-enables the controls, which also clears
        /// the busy flag, before the error is shown.
        /// </summary>
        private void scriptEngine_AsyncException(object sender, Exception ex)
        {
            Cursor = Cursors.Default;
            _ProgressSpinner.Text = String.Empty;
            ToggleFormControls(true);

            CommonUtils.DisplayException(ex, this);
        }

        private void _ServerOptionsButton_Click(object sender, EventArgs e)
        {
            try
            {
                using (var form = new ServerOptionsForm())
                    form.ShowDialog(this);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _UpgradeDBCompatibilityButton_Click(object sender, EventArgs e)
        {
            try
            {
                using (var up = new DatabaseUpgradeForm(((DBBackupRestorePlugin)Utils.BackupRestorePlugin).IsValidDB))
                    up.ShowDialog(this);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _DatabaseDiognositcsButton_Click(object sender, EventArgs e)
        {
            try
            {
                using (var form = new DatabaseDiagnosticsForm((SqlServerConnectionInfo)Utils.ConnectionInfo))
                    form.ShowDialog(this);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        #endregion //Event Handlers

        #region Methods

        /// <summary>
        /// Disables or enables the backup, restore, delete and server options buttons together and
        /// shows the spinner while they are disabled; the hotfix, diagnostics and upgrade buttons
        /// are left as they are.
        /// </summary>
        private void ToggleFormControls(Boolean enable)
        {
            this.DoOnUIThread(() =>
            {
                Cursor = enable ? Cursors.Default : Cursors.WaitCursor;

                _BackupDatabaseButton.Enabled = enable;
                _RestoreDatabaseButton.Enabled = enable;
                _ManageDatabaseButton.Enabled = enable;
                _ServerOptionsButton.Enabled = enable;
                _ProgressSpinner.Visible = !enable;

                // Busy is always the inverse of enable, so FormClosing is blocked exactly while
                // these controls are disabled.
                _IsBizzy = !enable;
            });
        }

        #endregion //Methods
    }
}
