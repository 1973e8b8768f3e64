/*
 * Shows the user accounts in a read-only grid and lets the operator add, edit, delete, reset
 * passwords for, and, behind a debug switch, rebuild per-user feature tables. LoadUsers is the
 * hub: it runs the user query under a modal progress form, wraps the result in a fresh DataView
 * and binds the grid, enabling or disabling the controls by whether the load worked. Each action
 * reads the grid's current DataRowView, opens a dialog or runs database work, then reloads and
 * reselects the row by matching the hidden ID column. Search narrows the shared DataView through
 * RowFilter, and LoadUsers mutes that handler while it clears the search text.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Drawing;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Common.WinForms;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.WinForms.Controls;
using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.Core.Plugins
{
    public partial class UserListForm : RSLDCBaseForm
    {
        #region Private Variables

        /// <summary>
        /// Null until the first load succeeds; each LoadUsers call replaces it, so a RowFilter set
        /// on an earlier view is dropped along with that view.
        /// </summary>
        private DataView _UsersDataView;

        /// <summary>
        /// Only handed on to each UserAddEditForm; this form does not use it otherwise.
        /// </summary>
        private readonly ViewManager _ViewManager;

        #endregion

        #region Constructors

        /// <summary>
        /// Button images are set after InitializeComponent because the designer creates the buttons
        /// without them.
        /// </summary>
        public UserListForm(ViewManager viewManager)
        {
            InitializeComponent();
            _AddButton.Image = VELVATEC.Roadsoft.Core.Plugins.Properties.Resources.user_add;
            _EditButton.Image = VELVATEC.Roadsoft.Core.Plugins.Properties.Resources.user_edit;
            _ResetPasswordButton.Image = VELVATEC.Roadsoft.Core.Plugins.Properties.Resources.table_refresh;
            _DeleteButton.Image = VELVATEC.Roadsoft.Core.Plugins.Properties.Resources.user_delete;
            _RecreateUserFEAButton.Image = VELVATEC.Roadsoft.Core.Plugins.Properties.Resources.wrench;
            _ViewManager = viewManager;

            // With auto-generation off, only the six designer columns appear, bound through their
            // DataPropertyName, even though the handlers read other fields such as Password from
            // the same row.
            _UsersGrid.AutoGenerateColumns = false;
            Utilities.SetDataGridViewDefaults(_UsersGrid);
            // LoadUsers never changes this button's Enabled state, so its visibility here is the
            // only switch on it.
            _RecreateUserFEAButton.Visible = CoreUtils.VELVATECDebug;
        }

        #endregion

        #region Control Events

        /// <summary>
        /// Loading waits for Shown so the progress dialog that LoadUsers opens has this form on
        /// screen as its owner.
        /// </summary>
        private void Form_Shown(object sender, EventArgs e)
        {
            try
            {
                LoadUsers();
            }
            catch (Exception err)
            {
                CommonUtils.DisplayException(err, this);
            }
        }

        private void _AddButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Starts with only the connection info; the add dialog fills it in, and its ID
                // after OK is what locates the new row below.
                RSUserInfo userToAdd = new RSUserInfo(CoreUtils.GlobalUserInfo.ConnectionInfo);

                using (UserAddEditForm userAddEditForm = new UserAddEditForm(userToAdd, _ViewManager))
                {
                    if (userAddEditForm.ShowDialog(this) != DialogResult.OK)
                        return;
                }

                LoadUsers();

                //scroll to new row and set it as current, dont focus, we dont want the whole grid to be
                //highlighted
                int idx = _UsersGrid.FindRowIndex(_colID.Index, userToAdd.ID.ToString());
                // FindRowIndex compares the text of the ID column, hence the ToString. Cells[1] is
                // used because column 0 holds the hidden ID, and DataGridView refuses an invisible
                // cell as CurrentCell.
                if (idx > -1)
                {
                    _UsersGrid.CurrentCell = _UsersGrid.Rows[idx].Cells[1];
                    _UsersGrid.FirstDisplayedScrollingRowIndex = idx;
                }
            }
            catch (Exception err)
            {
                CommonUtils.DisplayException(err, this);
            }
        }

        private void _DeleteButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Both guards return quietly when no row is current or the row is not bound to a
                // DataRowView.
                if (_UsersGrid.CurrentRow == null) return;

                DataRowView row = _UsersGrid.CurrentRow.DataBoundItem as DataRowView;
                if (row == null) return;

                // The prompt text grows with the names present: login jdoe with Jane and Doe gives
                // "jdoe: Jane Doe", with only Doe gives "jdoe: Doe", and with neither stays
                // "jdoe".
                string msg = row["UserName"].ToString();

                string unFirstName = row["FirstName"].ToSafeString();
                string unLastName = row["LastName"].ToSafeString();

                if (!unFirstName.IsNullOrEmpty())
                    msg += ": " + unFirstName + " " + unLastName;
                else if (!unLastName.IsNullOrEmpty())
                    msg += ": " + unLastName;

                // Button2 makes No the default, so pressing Enter does not delete.
                DialogResult dr = MessageBox.Show(this, "Delete User: " + msg + "?", "Delete User",
                                                  MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                                                  MessageBoxDefaultButton.Button2);

                if (dr == DialogResult.No) return;

                // The direct cast needs the ID column to hold an int; anything else throws and is
                // reported by the catch below.
                int idToDelete = (int)row["ID"];
                // The delete and its access-log record share one transaction object, so both run
                // as a single unit of work.
                DALBase.ExecuteDbTransaction(transaction =>
                {
                    RSUserInfo.DeleteUser(transaction, idToDelete);
                    DALUtils.Procs.ExecuteNonQuery(transaction, "dbo.AccessChangeLog_AddDeleteUserRecord", "@UserRemoved", idToDelete, "@CurrentUser", CoreUtils.GlobalUserInfo.ID);
                }, CoreUtils.GlobalUserInfo.ConnectionInfo);

                LoadUsers();
            }
            catch (Exception err)
            {
                CommonUtils.DisplayException(err, this);
            }
        }

        /// <summary>
        /// Also wired to the grid's DoubleClick, so a double-click edits the current row.
        /// </summary>
        private void _EditButton_Click(object sender, EventArgs e)
        {
            try
            {
                if (_UsersGrid.CurrentRow == null) return;

                DataRowView row = _UsersGrid.CurrentRow.DataBoundItem as DataRowView;
                if (row == null) return;

                // Password and isPowerUser come from columns the grid does not show; the bool cast
                // throws on a DBNull, which the catch reports.
                RSUserInfo editUser = new RSUserInfo((int)row["ID"],
                                                       row["UserName"].ToSafeString(),
                                                       row["Password"].ToSafeString(),
                                                       (bool)row["isPowerUser"],
                                                       row["FirstName"].ToSafeString(),
                                                       row["LastName"].ToSafeString(),
                                                       CoreUtils.GlobalUserInfo.ConnectionInfo);

                using (UserAddEditForm userAddEditForm = new UserAddEditForm(editUser, _ViewManager))
                {
                    if (userAddEditForm.ShowDialog(this) != DialogResult.OK)
                        return;
                }

                // ReloadUsers rebinds the grid and puts the edited user back as the current row.
                ReloadUsers(editUser.ID.ToString());

                // The confirmation tooltip disappears after 2000 ms.
                _toolTip.Show("User edit saved to the database.", _EditButton, 2000);

            }
            catch (Exception err)
            {
                CommonUtils.DisplayException(err, this);
            }
        }

        private void _RecreateUserFEAButton_Click(object sender, EventArgs e)
        {
            //1. get user's layers
            //2. for each layer
            //   a. recreate fea table
            //   b. populate user fea table (no deltas)
            //3. DONE.
            try
            {
                // Without a current bound row there is nothing to rebuild, so the handler exits
                // silently.
                if (_UsersGrid.CurrentRow == null) return;

                DataRowView row = _UsersGrid.CurrentRow.DataBoundItem as DataRowView;
                if (row == null) return;

                int userID = int.Parse(row["ID"].ToString());
                // Only layer types recorded in the user's views are looked up; an empty result is
                // read as the user never having logged in.
                string sql = "SELECT vl.LayerType FROM dbo.VIEW_Layers vl INNER JOIN dbo.VIEWS v ON vl.ViewID=v.ID WHERE v.UserID=@UserID AND vl.LayerType!=99";

                DataTable dt = DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, sql, "@UserID", userID);
                if (dt.Rows.Count == 0)
                {
                    MessageBox.Show(this, "User has never logged in...nothing to recreate.", "Recreate User Shapes", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // Declared before the lambda because the worker reports progress through it; the
                // lambda captures the variable itself, so it sees the instance assigned further
                // down.
                LongProcessStatusForm statusForm = null;

                ThreadStart threadStartReference = () =>
                {
                    try
                    {
                        // Layer types not in the list below are skipped. A table is created only
                        // when missing, but every listed layer is repopulated.
                        foreach (DataRow layerRow in dt.Rows)
                        {
                            RoadsoftLayerType type = (RoadsoftLayerType)int.Parse(layerRow["LayerType"].ToString());
                            if (type == RoadsoftLayerType.Bridge ||
                                type == RoadsoftLayerType.Culvert ||
                                type == RoadsoftLayerType.Driveway ||
                                type == RoadsoftLayerType.Guardrail ||
                                type == RoadsoftLayerType.Intersection ||
                                type == RoadsoftLayerType.PointPavementMarking ||
                                type == RoadsoftLayerType.Sidewalk ||
                                type == RoadsoftLayerType.Sign ||
                                type == RoadsoftLayerType.TrafficSignal ||
                                type == RoadsoftLayerType.TrafficCount ||
                                type == RoadsoftLayerType.Crash || type == RoadsoftLayerType.LinearPavementMarking || type == RoadsoftLayerType.Road)
                            {
                                statusForm.SetSubStatus("..." + type.Description);

                                using (BuiltinMapLayer layer = BuiltinMapLayer.Load(type))
                                {
                                    if (!CommonDBUtils.TableExists(CoreUtils.GlobalUserInfo.ConnectionInfo, layer.UserFeatureTableNameForUserID(userID)))
                                        layer.CreateUserFeatureTable(userID);
                                    layer.PopulateUserFeatureTable(userID);
                                }
                            }
                        }
                    }
                    catch (Exception err)
                    {
                        // Errors inside the worker are caught here, so they never reach the outer
                        // catch.
                        CommonUtils.DisplayException(err, this);
                    }
                };

                //completed event not needed
                statusForm = new LongProcessStatusForm(threadStartReference, "Recreating user fea tables...");

                // The wait cursor covers the whole modal run and is reset once the status form
                // closes.
                Cursor = Cursors.WaitCursor;
                statusForm.ShowDialog(this);
                Cursor = Cursors.Default;
            }
            catch (Exception err)
            {
                CommonUtils.DisplayException(err, this);
            }
        }

        private void _ResetPasswordButton_Click(object sender, EventArgs e)
        {
            try
            {
                if (_UsersGrid.CurrentRow == null) return;

                DataRowView row = _UsersGrid.CurrentRow.DataBoundItem as DataRowView;
                if (row == null) return;

                string msg = row["UserName"].ToString();

                string unFirstName = row["FirstName"].ToSafeString();
                string unLastName = row["LastName"].ToSafeString();

                if (!unFirstName.IsNullOrEmpty())
                    msg += ": " + unFirstName + " " + unLastName;
                else if (!unLastName.IsNullOrEmpty())
                    msg += ": " + unLastName;

                // Unlike delete, this prompt keeps the default button, so Enter confirms the
                // reset.
                if (MessageBox.Show(this, "Reset Password for " + msg + "?", "Reset Password",
                                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    return;

                RSUserInfo editUser = new RSUserInfo((int)row["ID"],
                                                        row["UserName"].ToSafeString(),
                                                        row["Password"].ToSafeString(),
                                                        (bool)row["isPowerUser"],
                                                        row["FirstName"].ToSafeString(),
                                                        row["LastName"].ToSafeString(),
                                                        CoreUtils.GlobalUserInfo.ConnectionInfo);

                // The reset and its password-change log record are written through the same
                // transaction.
                DALBase.ExecuteDbTransaction(transaction =>
                {
                    editUser.ResetPassword(transaction);
                    AccessChangeLogWriter.AddPasswordChangeRecord(transaction, CoreUtils.GlobalUserInfo.ID, editUser.ID);
                }, CoreUtils.GlobalUserInfo.ConnectionInfo);

                ReloadUsers(editUser.ID.ToString());

                // The tooltip names the login name as the new password.
                _toolTip.Show(editUser.UserName + "'s password has been reset to '" + editUser.UserName + "'", _ResetPasswordButton, 2000);
            }
            catch (Exception err)
            {
                CommonUtils.DisplayException(err, this);
            }
        }

        private void _SearchTextBox_Search(object sender, EventArgs e)
        {
            try
            {
                // While LoadUsers clears the search text under a HushHelper, this check makes the
                // Search event a no-op, so nothing filters the view mid-reload.
                if (HushHelper.IsKeyHushed(_UsersGrid))
                    return;

                // Input that is blank after trimming clears the filter and shows all rows.
                string filter = _SearchTextBox.Text.Trim();
                if (filter.IsNullOrEmpty())
                {
                    _UsersDataView.RowFilter = string.Empty;
                }
                else
                {
                    // Typing o'b yields the filter UserName LIKE '%o''b%' OR FirstName LIKE
                    // '%o''b%' or LastName LIKE '%o''b%', matching the text anywhere in any of the
                    // three fields.
                    filter = EscapeLikeValue(filter);
                    _UsersDataView.RowFilter = "UserName LIKE '%" + filter + "%' OR FirstName LIKE '%" + filter +
                                               "%' or LastName LIKE '%" + filter + "%'";
                }
            }
            catch (Exception err)
            {
                CommonUtils.DisplayException(err, this);
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Escapes text for a DataView LIKE pattern: quotes are doubled so the string literal stays
        /// closed, and [, ], * and % are each wrapped in brackets so they match literally, for
        /// example 50% becomes 50[%] and a]b becomes a[]]b.
        /// </summary>
        private static string EscapeLikeValue(string value)
        {
            StringBuilder sb = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                if (c == '\'')
                    sb.Append("''");
                else if (c == '[' || c == ']' || c == '*' || c == '%')
                    sb.Append('[').Append(c).Append(']');
                else
                    sb.Append(c);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Unbinding first means the grid shows nothing, rather than the old view, while the query
        /// runs.
        /// </summary>
        private void LoadUsers()
        {
            bool allGood = false;
            _UsersGrid.DataSource = null;

            //load the users
            using (LongProcessRunnerForm loadUsers = new LongProcessRunnerForm(() =>
            {
                try
                {
                    // The query runs inside the runner form's delegate and receives the current
                    // user's ID. On failure the error is shown, allGood stays false and the
                    // previous view object is left in place but unbound.
                    DataTable dt = RSUserInfo.ListUsers(CoreUtils.GlobalUserInfo.ConnectionInfo,
                                                  CoreUtils.GlobalUserInfo.ID);
                    _UsersDataView = new DataView(dt);
                    allGood = true;
                }
                catch (Exception err)
                {
                    CommonUtils.DisplayException(err, this);
                }
            }, "Loading users list..."))
            {
                Cursor = Cursors.WaitCursor;
                loadUsers.ShowDialog(this);
                Cursor = Cursors.Default;
            }

            // Clearing the text would raise Search; the HushHelper scope makes that handler return
            // early, and the new view carries no filter anyway.
            using (new HushHelper(_UsersGrid))
            {
                _SearchTextBox.Text = string.Empty;
            }

            if (allGood)
                _UsersGrid.DataSource = _UsersDataView;

            // A failed load leaves the grid unbound and disables search and the four action
            // buttons, so only closing the form or the debug rebuild button remain.
            _SearchTextBox.Enabled = allGood;
            _UsersGrid.Enabled = allGood;
            _AddButton.Enabled = allGood;
            _EditButton.Enabled = allGood;
            _ResetPasswordButton.Enabled = allGood;
            _DeleteButton.Enabled = allGood;
        }

        /// <summary>
        /// Reloads the list, then makes the row whose ID text equals userID current and scrolls to
        /// it; when no row has that ID, it only reloads.
        /// </summary>
        private void ReloadUsers(string userID)
        {
            LoadUsers();
            int idx = _UsersGrid.FindRowIndex(_colID.Index, userID);
            if (idx > -1)
            {
                _UsersGrid.CurrentCell = _UsersGrid.Rows[idx].Cells[1];
                _UsersGrid.FirstDisplayedScrollingRowIndex = idx;
            }

        }

        #endregion
    }
}
