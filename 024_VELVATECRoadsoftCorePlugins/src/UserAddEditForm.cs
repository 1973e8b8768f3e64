/*
 * Edits one user record, treated as new when its ID is -1. Text boxes and a check box are bound to
 * the RSUserInfo, and a permissions grid is rebuilt from its per-module permissions. The
 * constructor snapshots the login, name and power-user values, and the first grid build snapshots
 * the permissions; those snapshots decide what SaveUser logs. Save validates the login, then runs
 * SaveUser in a database transaction, which saves the user, writes change-log rows and closes the
 * form. HushHelper scopes wrap changes made in code, and the grid and check box handlers return
 * early while their control is hushed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Common.PCL.Security;
using DALRINOR.Common.Utils;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.SmartPropertyGrid;
using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.Core.Plugins.Properties;
using VELVATEC.Roadsoft.Shared;
using VisualHint.SmartPropertyGrid;

namespace VELVATEC.Roadsoft.Core.Plugins
{
	/// <summary>
	/// Form/screen for adding and/or updating Roadsoft users.
	/// </summary>
	/// <remarks>
	/// If adding a Roadsoft user, pass a <see cref="RSUserInfo"/> whose ID is -1. Otherwise,
	/// if editing an existing user, pass the <see cref="RSUserInfo"/> of the user to be edited.
	/// </remarks>
	public partial class UserAddEditForm : RSLDCBaseForm
	{
		#region Fields

		/// <summary>
		/// Set once in the constructor; in SaveUser it chooses between writing a single new-user
		/// log record and comparing every field against the originals.
		/// </summary>
		private bool _AddingNewUser;
		private bool _OriginalIsPowerUser;
		private string _OriginalUserName;
		private string _OriginalFirstName;
		private string _OriginalLastName;
		/// <summary>
		/// Null until PopulatePermissionsGrid first runs, then holds only the modules shown in the
		/// grid; its keys are the set that the bulk menu items and the power-user handler overwrite
		/// and that SaveUser_CheckForChangedPerms compares.
		/// </summary>
		private Dictionary<RoadsoftModuleType, ModulePermissions> _OriginalUserPerms;

		#endregion // Fields

		#region Properties

		private RSUserInfo _UserInfo;

		/// <summary>
		/// Used here only to check which modules have a loaded plugin, so that only those appear in
		/// the grid.
		/// </summary>
		private ViewManager _ViewManager;

		#endregion // Properties

		#region Constructors

		/// <summary>
		/// Creates the form for adding or editing the given user.
		/// </summary>
		/// <param name="userInfo"></param>
		/// <param name="viewManager"></param>
		public UserAddEditForm(RSUserInfo userInfo, ViewManager viewManager)
		{
			InitializeComponent();

			_CancelButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.cancel;
			_SaveButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.accept;

			this._UserInfo = userInfo;
			this._ViewManager = viewManager;

			// Snapshotted before Form_Shown adds the bindings, because the bindings write every
			// edit straight back into _UserInfo and these fields are then the only record of the
			// loaded values.
			_OriginalUserName = this._UserInfo.UserName;
			_OriginalIsPowerUser = this._UserInfo.IsPowerUser;
			_OriginalFirstName = this._UserInfo.FirstName;
			_OriginalLastName = this._UserInfo.LastName;
			_AddingNewUser = this._UserInfo.ID == -1;

			_PermsGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithoutComments);
		}

		#endregion // Constructors

		#region Event Handlers

		private void Form_Shown(object sender, EventArgs e)
		{
			try
			{
				if (_UserInfo.ID == -1)
				{
					this.Icon = Resources.user_add_icon;
					this.Text = "Add Roadsoft User";
				}
				else
				{
					this.Icon = Resources.user_edit_icon;
					this.Text = "Edit Roadsoft User";
				}

				// OnPropertyChanged pushes each keystroke into _UserInfo, so SaveUser reads
				// _UserInfo rather than the text boxes.
				_LoginIDTextBox.DataBindings.Add("Text", _UserInfo, "UserName", false, DataSourceUpdateMode.OnPropertyChanged);
				_FirstNameTextBox.DataBindings.Add("Text", _UserInfo, "FirstName", false, DataSourceUpdateMode.OnPropertyChanged);
				_LastNameTextBox.DataBindings.Add("Text", _UserInfo, "LastName", false, DataSourceUpdateMode.OnPropertyChanged);

				// Binding sets Checked from the stored flag; the hush keeps
				// _PowerUserCheckBox_CheckedChanged from taking that as a user action, which would
				// overwrite the permissions while _OriginalUserPerms is still null.
				using (new HushHelper(_PowerUserCheckBox))
				{
					_PowerUserCheckBox.DataBindings.Add("Checked", _UserInfo, "isPowerUser", false, DataSourceUpdateMode.OnPropertyChanged);
				}

				PopulatePermissionsGrid();
			}
			catch (Exception ex)
			{
				// After a load failure every input and Save are disabled, so a partly loaded user
				// cannot be saved, while Cancel still closes the form.
				CommonUtils.DisplayException(ex, this);

				_LoginIDTextBox.Enabled = false;
				_FirstNameTextBox.Enabled = false;
				_LastNameTextBox.Enabled = false;
				_PowerUserCheckBox.Enabled = false;
				_PermsGrid.Enabled = false;
				_SaveButton.Enabled = false;
			}
		}

		/// <summary>
		/// Only modules in _OriginalUserPerms (the ones shown) are set; the grid is then rebuilt so
		/// it shows the new values.
		/// </summary>
		private void _MenuNoAccess_Click(object sender, EventArgs e)
		{
			try
			{
				foreach (RoadsoftModuleType rmt in _OriginalUserPerms.Keys)
				{
					_UserInfo[rmt] = ModulePermissions.None;
				}
				PopulatePermissionsGrid();
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

		private void _MenuReadOnly_Click(object sender, EventArgs e)
		{
			try
			{
				foreach (RoadsoftModuleType rmt in _OriginalUserPerms.Keys)
				{
					_UserInfo[rmt] = ModulePermissions.ReadOnly;
				}
				PopulatePermissionsGrid();
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

		private void _MenuReadWrite_Click(object sender, EventArgs e)
		{
			try
			{
				foreach (RoadsoftModuleType rmt in _OriginalUserPerms.Keys)
				{
					_UserInfo[rmt] = ModulePermissions.Full;
				}
				PopulatePermissionsGrid();
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

		private void _PermsGrid_PropertyChanged(object sender, VisualHint.SmartPropertyGrid.PropertyChangedEventArgs e)
		{
			try
			{
				// PopulatePermissionsGrid hushes the grid while it appends properties, so building
				// the grid does not write values back into _UserInfo.
				if (HushHelper.IsKeyHushed(_PermsGrid))
				{
					return;
				}

				// The property is matched to a module by Name, first exactly and then with all
				// spaces removed from both sides, so a property named "AB" matches a module named
				// "A B"; a property with no match is ignored.
				RoadsoftModuleType rmt = RoadsoftModuleType.Modules.FirstOrDefault(rmt1 => rmt1.Name == e.PropertyEnum.Property.Name);
				if (rmt == null)
				{
					rmt = RoadsoftModuleType.Modules.FirstOrDefault(rmt1 => rmt1.Name.Replace(" ", "") == e.PropertyEnum.Property.Name.Replace(" ", ""));
				}
				if (rmt == null)
				{
					return;
				}
				// The cast holds because each grid property was created with
				// typeof(ModulePermissions).
				this._UserInfo[rmt] = (ModulePermissions)e.PropertyEnum.Property.Value.GetValue();
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

		/// <summary>
		/// Runs the same way on check and on uncheck: every shown module is set to Full and the
		/// grid is rebuilt.
		/// </summary>
		private void _PowerUserCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			if (HushHelper.IsKeyHushed(_PowerUserCheckBox)) return;
			try
			{
				foreach (RoadsoftModuleType rmt in _OriginalUserPerms.Keys)
				{
					_UserInfo[rmt] = ModulePermissions.Full;
				}
				PopulatePermissionsGrid();
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

		private void _SaveButton_Click(object sender, EventArgs e)
		{
			try
			{
				// Trimming first makes a login of only spaces fail the required check below.
				_UserInfo.UserName = _UserInfo.UserName.Trim();

				if (_UserInfo.UserName.IsNullOrEmpty())
				{
					MessageBox.Show(this, "Login ID is required", "Save Roadsoft User", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					_LoginIDTextBox.Focus();
					return;
				}
				// The duplicate query runs only when the login differs from the original ignoring
				// case, so a case-only rename of an existing user skips it.
				if (!_OriginalUserName.EqualsIgnoreCase(_UserInfo.UserName) && RSUserInfo.Exists(_UserInfo.UserName, _UserInfo.ID, CoreUtils.GlobalUserInfo.ConnectionInfo))
				{
					MessageBox.Show(this, "A user with this Login ID already exists.", "Save Roadsoft User", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}

				if (_AddingNewUser)
				{
					// The initial password is the hash of the login ID passed as both arguments;
					// SaveUser's message tells the user the password equals the login ID.
					_UserInfo.Password = Security.CreateHashString(_UserInfo.UserName, _UserInfo.UserName);
				}

				// Any exception from SaveUser is caught below, so the form stays open with the
				// entered values.
				DALBase.ExecuteDbTransaction(SaveUser, CoreUtils.GlobalUserInfo.ConnectionInfo, null);
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}
		#endregion // Event Handlers

		#region Methods

		private void PopulatePermissionsGrid()
		{
			using (new HushHelper(_PermsGrid))
			{
				_PermsGrid.Clear();

				PropertyEnumerator global = _PermsGrid.AppendRootCategory(0, "Module Permissions");

				Dictionary<RoadsoftModuleType, ModulePermissions> perms = _UserInfo.ModulePermissionsList;
				// Created once and kept across rebuilds, so later bulk edits do not replace the
				// values recorded at first display.
				if (_OriginalUserPerms == null)
				{
					_OriginalUserPerms = new Dictionary<RoadsoftModuleType, ModulePermissions>();
				}

				// Modules in this list never appear in the grid and never enter
				// _OriginalUserPerms, so their permissions are not bulk-edited or logged here.
				List<RoadsoftModuleType> hideModule = new List<RoadsoftModuleType>()
				{
					RoadsoftModuleType.Unspecified, RoadsoftModuleType.None, RoadsoftModuleType.MapMarkup,
					RoadsoftModuleType.Project, RoadsoftModuleType.Utility, RoadsoftModuleType.Generic,
					RoadsoftModuleType.GenericMaster, RoadsoftModuleType.Photolog, RoadsoftModuleType.PhotologMaster,
					RoadsoftModuleType.URCISample
				};

				foreach (KeyValuePair<RoadsoftModuleType, ModulePermissions> kvp in perms)
				{
					RoadsoftModuleType rmt = kvp.Key;

					if (hideModule.Contains(rmt))
					{
						continue;
					}

					if (_ViewManager.LoadedPluginsInfo.Exists(rmt))
					{
						string label = rmt.Description;

						// The label shown is the module's Description, and the starting value is
						// the user's current permission.
						_PermsGrid.AppendManagedProperty(global, 2, label, typeof(ModulePermissions),
														 _UserInfo[rmt], string.Empty);

						// The first value seen wins: if a module loaded as ReadOnly and "No
						// access" is then chosen, _UserInfo holds None while the original stays
						// ReadOnly, so the change is logged on save.
						if (!_OriginalUserPerms.ContainsKey(rmt))
						{
							_OriginalUserPerms.Add(rmt, _UserInfo[rmt]);
						}
					}
				}

				_PermsGrid.AdjustLabelColumn();
			}
		}

		/// <summary>
		/// Saves this Roadsoft user to the database and logs changes to the user.
		/// </summary>
		/// <remarks>
		/// <para>
		/// If all saves are successful, closes the form with a result of
		/// <see cref="DialogResult.OK"/> if adding a new user or if changes were made to
		/// an existing user, or <see cref="DialogResult.Cancel"/> if no changes were made to an existing user.
		/// </para>
		/// <para>
		/// If any saves are not successful, shows an appropriate message and does not close the form.
		/// </para>
		/// </remarks>
		private void SaveUser(DbTransaction transaction)
		{
			bool hasChanges = false;
			bool loginChg = false;

			// The user is saved before any change-log procedure runs, and all of them share the
			// one transaction.
			_UserInfo.Save(transaction);

			if (_AddingNewUser)
			{
				DALUtils.Procs.ExecuteNonQuery(transaction, "dbo.AccessChangeLog_AddNewUserRecord", "@NewUser", _UserInfo.ID, "@CurrentUser",
											   CoreUtils.GlobalUserInfo.ID);
			}
			else
			{
				// A login change both logs the rename and resets the password; loginChg makes the
				// message below tell the user about it.
				if (!_OriginalUserName.EqualsIgnoreCase(_UserInfo.UserName))
				{
					hasChanges = true;
					DALUtils.Procs.ExecuteNonQuery(transaction, "dbo.AccessChangeLog_AddUserNameChangeRecord", "@EditedUser", _UserInfo.ID,
												   "@CurrentUser", CoreUtils.GlobalUserInfo.ID, "@NewName", _UserInfo.UserName, "@PrevName",
												   _OriginalUserName);
					_UserInfo.ResetPassword(transaction);
					loginChg = true;
				}

				if (_OriginalIsPowerUser != _UserInfo.IsPowerUser)
				{
					hasChanges = true;
					// Both statuses are sent as bool strings, "True" or "False".
					DALUtils.Procs.ExecuteNonQuery(transaction, "dbo.AccessChangeLog_AddPowerUserStatusChangeRecord", "@EditedUser",
												   _UserInfo.ID, "@CurrentUser", CoreUtils.GlobalUserInfo.ID, "@NewStatus",
												   _UserInfo.IsPowerUser.ToString(), "@PrevStatus", _OriginalIsPowerUser.ToString());
				}

				string newPerms;
				string originalPerms;
				if (SaveUser_CheckForChangedPerms(out newPerms, out originalPerms))
				{
					hasChanges = true;

					DALUtils.Procs.ExecuteNonQuery(transaction, "dbo.AccessChangeLog_AddPermChangeRecord", "@CurrentUser",
												   CoreUtils.GlobalUserInfo.ID, "@UserChanged", _UserInfo.ID, "@changed", newPerms, "@previous",
												   originalPerms);
				}

				// A first or last name change counts as a change for the dialog result but writes
				// no log record.
				if (!_OriginalFirstName.EqualsIgnoreCase(_UserInfo.FirstName) || !_OriginalLastName.EqualsIgnoreCase(_UserInfo.LastName))
				{
					hasChanges = true;
				}
			}

			if (_AddingNewUser)
			{
				MessageBox.Show(this, "User: " + _UserInfo.UserName + " was added with Password: " + _UserInfo.UserName + ".",
								"Add New Roadsoft User", MessageBoxButtons.OK, MessageBoxIcon.Information);
				DialogResult = DialogResult.OK;
			}
			else
			{
				if (loginChg)
				{
					MessageBox.Show(this,
									"Because of a change to the User Name, the user's Password has been reset to: " + _UserInfo.UserName + ".",
									"Roadsoft User Password Reset", MessageBoxButtons.OK, MessageBoxIcon.Information);
				}

				// An existing user with no detected change closes with Cancel rather than OK.
				DialogResult = hasChanges ? DialogResult.OK : DialogResult.Cancel;
			}
			Close();
		}

		/// <summary>
		/// Compares the the original set of permissions (see <see cref="_OriginalUserPerms"/>) to the current user's set of permissions.
		/// If there are differences, sets <paramref name="changedPermsXML"/> to the differences in an XML encoded string and sets <paramref name="originalPermsXML"/>
		/// to an XML encoded string representing the original permissions. Returns true if there were differences. 
		/// </summary>
		/// <param name="changedPermsXML"></param>
		/// <param name="originalPermsXML"></param>
		/// <returns>True if there are differences, false if not.</returns>
		private bool SaveUser_CheckForChangedPerms(out string changedPermsXML, out string originalPermsXML)
		{
			bool hasChanges = false;
			changedPermsXML = string.Empty;
			originalPermsXML = string.Empty;

			// Both tables have Module and Rights columns; the table names become the XML element
			// names that WriteXml produces.
			DataTable dt_new = new DataTable() { TableName = "UserPermissionChanges" };
			dt_new.Columns.Add("Module");
			dt_new.Columns.Add("Rights");

			DataTable dt_old = new DataTable() { TableName = "Previous" };
			dt_old.Columns.Add("Module");
			dt_old.Columns.Add("Rights");

			// Every tracked module is written to the previous table, but only modules whose value
			// differs go into the changed table; with three tracked modules and one changed, the
			// previous table has three rows, the changed table has one, and the method returns
			// true.
			foreach (RoadsoftModuleType rmt in _OriginalUserPerms.Keys)
			{
				DataRow dr_old = dt_old.NewRow();
				dr_old["Module"] = (int)rmt;
				dr_old["Rights"] = _OriginalUserPerms[rmt];
				dt_old.Rows.Add(dr_old);

				if (_OriginalUserPerms[rmt] != _UserInfo[rmt])
				{
					hasChanges = true;

					DataRow dr_new = dt_new.NewRow();
					dr_new["Module"] = (int)rmt;
					dr_new["Rights"] = _UserInfo[rmt];
					dt_new.Rows.Add(dr_new);
				}
			}

			// The changed XML is produced even when no row differs; the caller only uses it when
			// the method returns true.
			using (TextWriter writer = new StringWriter())
			{
				dt_new.WriteXml(writer);
				changedPermsXML = writer.ToString();
			}

			using (TextWriter writer = new StringWriter())
			{
				dt_old.WriteXml(writer);
				originalPermsXML = writer.ToString();
			}
			Console.WriteLine(@"Has Changes: " + hasChanges);

			return hasChanges;
		}

		#endregion // Methods
	}
}
