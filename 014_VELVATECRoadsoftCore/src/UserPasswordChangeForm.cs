/*
 * A modal dialog that collects a new password, checks it against the signed-in user held in
 * CoreUtils.GlobalUserInfo, and saves its hash. The static ChangePassword entry points build the
 * form, show it, and return the hash, or an empty string on Cancel. The OK handler runs the checks
 * in order, stops at the first failure with a warning, and on success hashes, saves and closes.
 * The handler records the hash in _NewHashedPassword, and ChangePassword reads it back after
 * ShowDialog returns.
 */
using System;
using System.Data.Common;
using System.Drawing;
using System.Windows.Forms;
using DALRINOR.Common.PCL.Security;
using DALRINOR.Common.Utils;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.Properties;

namespace VELVATEC.Roadsoft.Core
{
    /// <summary>
    /// Form for asking the user to change their RS password.
    /// </summary>
    public partial class UserPasswordChangeForm : RSLDCBaseForm
    {
        #region - Private fields

        /// <summary>
        /// Set once in the constructor; decides both whether an empty current password is rejected
        /// and whether it is compared with the stored one.
        /// </summary>
        private readonly bool _RequireCurrentPassword;
        /// <summary>
        /// Set only on the OK path, before the save; ChangePassword reads it after the dialog
        /// closes.
        /// </summary>
        private string _NewHashedPassword;

        #endregion


        #region - Public methods

        /// <summary>
        /// Static method of creating the form.
        /// </summary>
        /// <returns>Hashed new password.  If empty string, then user cancelled...</returns>
        public static string ChangePassword()
        {
            // Passes false for requireCurrentPassword, so the current-password row is hidden, and
            // false for userRequested, so the forced-change notice is shown.
            return ChangePassword(false, false);
        }

        /// <summary>
        /// Static method of creating the form.
        /// Use When User Requests Password Change.
        /// </summary>
        /// <returns>Hashed new password.  If empty string, then user cancelled...</returns>
        public static string ChangePassword_UserRequested()
        {
            // Differs from ChangePassword only in userRequested being true, which leaves the rules
            // text without the forced-change notice.
            return ChangePassword(false, true);
        }

        private static string ChangePassword(bool requireCurrentPassword, bool userRequested)
        {
            //ask for new password
            var password = CoreUtils.GlobalUserInfo.Password;
            var form = new UserPasswordChangeForm(requireCurrentPassword, userRequested);

            // ShowDialog blocks until the form closes, with the active form as owner; any result
            // other than Cancel is taken as success.
            var res = form.ShowDialog(Form.ActiveForm);
            if (res == DialogResult.Cancel) {
                return string.Empty;
            }

            //user pressed OK, we have a new password
            return form._NewHashedPassword;
        }

        #endregion


        #region - Constructor

        private UserPasswordChangeForm(bool requireCurrentPassword, bool userRequested)
        {
            InitializeComponent();

            this._CancelButton.Image = Resources.cancel;
            this._OKButton.Image = Resources.accept;

            //show or hide password stuff
            if (!requireCurrentPassword) {
                _LabelCurrentPassword.Visible = false;
                _CurrentPasswordTextBox.Visible = false;
            }

            //keep track of booleans
            this._RequireCurrentPassword = requireCurrentPassword;

            //show or hide password rules label
            this._PasswordRulesLabel.Visible = CoreUtils.GlobalUserInfo.PasswordRulesEnabled;

            // Runs after visibility is set, so the notice is prepended even when the rules label
            // is hidden.
            if (!userRequested)
                this._PasswordRulesLabel.Text = "The administrator or a power user has enabled the \r\nPassword Rules feature. You must change your \r\npassword before continuing.\r\n\r\n" + this._PasswordRulesLabel.Text;
        }

        #endregion


        #region - Event Handlers

        private void _CancelButton_Click(object sender, EventArgs e)
        {
            //close without setting value
            this.DialogResult = DialogResult.Cancel;
            Close();
        }

        private void _OKButton_Click(object sender, EventArgs e)
        {
            // Hashing, saving through ResetPassword and storing the plain password in
            // GlobalUserInfo happen in that order, so if ResetPassword throws, the in-memory
            // password stays the old one while _NewHashedPassword already holds the new hash.
            try {
                //get user input
                string currentPassword = _CurrentPasswordTextBox.Text.Trim();
                // Trim removes leading and trailing spaces, so "  abc  " is checked and saved as
                // "abc".
                string newPassword = _NewPasswordTextBox.Text.Trim();
                string confirmPassword = _PasswordConfirmTextBox.Text.Trim();

                //validate input
                if (_RequireCurrentPassword && currentPassword.Length == 0) {
                    MessageBox.Show(this, @"Current Password is required.", @"Change Password", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    _CurrentPasswordTextBox.Focus();
                    return;
                }
                if (newPassword.Length == 0) {
                    MessageBox.Show(this, @"New Password is required.", @"Change Password", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    _NewPasswordTextBox.Focus();
                    return;
                }
                if (confirmPassword.Length == 0) {
                    MessageBox.Show(this, @"Password Confirm is required.", @"Change Password", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    _PasswordConfirmTextBox.Focus();
                    return;
                }
                // Matching ignores case, so "Secret1" and "secret1" count as equal here and in the
                // checks below.
                if (!newPassword.Equals(confirmPassword, StringComparison.OrdinalIgnoreCase)) {
                    MessageBox.Show(this, @"Password and Password Confirm do not match.", @"Change Password", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    _PasswordConfirmTextBox.Focus();
                    return;
                }
                // Compares the new password with the plain password held in GlobalUserInfo, not
                // with a hash.
                if (newPassword.Equals(CoreUtils.GlobalUserInfo.Password, StringComparison.OrdinalIgnoreCase)) {
                    MessageBox.Show(this, @"Password must be different from the current password.", @"Change Password", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    _NewPasswordTextBox.Focus();
                    return;
                }
                if (newPassword.Equals(CoreUtils.GlobalUserInfo.UserName, StringComparison.OrdinalIgnoreCase)) {
                    MessageBox.Show(this, @"Password must be different from your User ID.", @"Change Password", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    _NewPasswordTextBox.Focus();
                    return;
                }
                if (_RequireCurrentPassword) {
                    // The current password is checked only when the form was built to require it.
                    if (!currentPassword.Equals(CoreUtils.GlobalUserInfo.Password, StringComparison.OrdinalIgnoreCase)) {
                        MessageBox.Show(this, @"Incorrect Current Password entered.", @"Change Password", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        _CurrentPasswordTextBox.Focus();
                        return;
                    }
                }

                //check if password rules are enabled and if the new password follows those rules
                string failedReason;
                // The rule check runs only after every local check has passed, and its failure
                // text is shown to the user unchanged.
                if (!CoreUtils.GlobalUserInfo.ValidateNewCredential(CoreUtils.GlobalUserInfo.UserName, newPassword, out failedReason)) {
                    MessageBox.Show(this, failedReason, "Change Password", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    _CurrentPasswordTextBox.Focus();
                    return;
                }

                //disable controls
                ToggleFormControls(false);

                //get new hashed password
                _NewHashedPassword = Security.CreateHashString(CoreUtils.GlobalUserInfo.UserName, newPassword);

                //save new hashed password to db
                CoreUtils.GlobalUserInfo.ResetPassword(_NewHashedPassword, null);

                //save new password to singleton
                CoreUtils.GlobalUserInfo.Password = newPassword;

                //close
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex) {
                // The form stays open after an error so the user can try again; the finally block
                // re-enables the controls either way.
                CommonUtils.DisplayException(ex, this);
            }
            finally {
                //enable form buttons
                ToggleFormControls(true);
            }
        }

        /// <summary>
        /// Selects the whole text on entry so typing replaces it; the cast yields null for any
        /// sender that is not a TextBox.
        /// </summary>
        private void _PasswordTextBoxes_Enter(object sender, EventArgs e)
        {
            var box = sender as TextBox;
            if (null == box) return;
            box.SelectAll();
        }
        #endregion


        #region - Private methods

        /// <summary>
        /// Called with false during the save and with true from the finally block, so the inputs
        /// and both buttons are never left disabled.
        /// </summary>
        private void ToggleFormControls(bool enabled)
        {
            this._CurrentPasswordTextBox.Enabled = enabled;
            this._NewPasswordTextBox.Enabled = enabled;
            this._PasswordConfirmTextBox.Enabled = enabled;
            this._OKButton.Enabled = enabled;
            this._CancelButton.Enabled = enabled;
        }

        #endregion
    }
}
