using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Common;
using System.Linq;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Entity.Storage.TSQL;
using DALRINOR.Roadsoft.Shared.PCL;

namespace VELVATEC.Roadsoft.Core {
    /// <summary>
    /// A Roadsoft user (a row of dbo.UserInfo) with the login of this session: the database
    /// connection, the session ID and the permissions on each module. Changing a value raises
    /// PropertyChanged, so a program can keep its settings in step.
    /// </summary>
    public partial class RSUserInfo : IUserInfo, INotifyPropertyChanged {
        private int _ID = -1;
        private string _UserName = string.Empty;
        private string _Password = string.Empty;
        private string _FirstName = string.Empty;
        private string _LastName = string.Empty;
        private bool _IsPowerUser;
        private bool _ReadOnly;
        private Dictionary<RoadsoftModuleType, ModulePermissions> _ModulePermissionsList = new Dictionary<RoadsoftModuleType, ModulePermissions>();

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// A user not yet signed in: ID -1, no name.
        /// </summary>
        public RSUserInfo() { }

        public RSUserInfo(int id, string userName, string password, bool isPowerUser, string firstName, string lastName, SqlDBConnectionInfo connectionInfo) {
            _ID = id;
            _UserName = userName ?? string.Empty;
            _Password = password ?? string.Empty;
            _IsPowerUser = isPowerUser;
            _FirstName = firstName ?? string.Empty;
            _LastName = lastName ?? string.Empty;
            ConnectionInfo = connectionInfo;
        }

        /// <summary>
        /// The key of the user's row in dbo.UserInfo; -1 for a user not yet stored.
        /// </summary>
        public int ID {
            get { return _ID; }
            set { SetField(ref _ID, value, "ID"); }
        }

        public string UserName {
            get { return _UserName; }
            set { SetField(ref _UserName, value ?? string.Empty, "UserName"); }
        }

        public string Password {
            get { return _Password; }
            set { SetField(ref _Password, value ?? string.Empty, "Password"); }
        }

        public string FirstName {
            get { return _FirstName; }
            set { SetField(ref _FirstName, value ?? string.Empty, "FirstName"); }
        }

        public string LastName {
            get { return _LastName; }
            set { SetField(ref _LastName, value ?? string.Empty, "LastName"); }
        }

        public bool IsPowerUser {
            get { return _IsPowerUser; }
            set { SetField(ref _IsPowerUser, value, "IsPowerUser"); }
        }

        /// <summary>
        /// True when this session may only read the database.
        /// </summary>
        public bool ReadOnly {
            get { return _ReadOnly; }
            set { SetField(ref _ReadOnly, value, "ReadOnly"); }
        }

        /// <summary>
        /// Whether new passwords must follow the database's password rules.
        /// </summary>
        public bool PasswordRulesEnabled { get; set; }

        /// <summary>
        /// The connection to the Roadsoft database that this user signed in to.
        /// </summary>
        public SqlDBConnectionInfo ConnectionInfo { get; set; }

        /// <summary>
        /// The session of this sign-in (the key of its row in dbo.UserSessions).
        /// </summary>
        public Guid SessionID { get; set; }

        /// <summary>
        /// The user's permissions on each module.
        /// </summary>
        public Dictionary<RoadsoftModuleType, ModulePermissions> ModulePermissionsList {
            get { return _ModulePermissionsList; }
            set { _ModulePermissionsList = value ?? new Dictionary<RoadsoftModuleType, ModulePermissions>(); }
        }

        /// <summary>
        /// The user's permissions on the module; None for a module not in the list.
        /// </summary>
        public ModulePermissions this[RoadsoftModuleType module] {
            get {
                ModulePermissions permissions;
                if (module == null || !_ModulePermissionsList.TryGetValue(module, out permissions))
                    return ModulePermissions.None;

                return permissions;
            }
            set { _ModulePermissionsList[module] = value; }
        }

        /// <summary>
        /// The session ID as the stored procedures take it.
        /// </summary>
        public string GetSessionIDString() {
            return SessionID.ToString();
        }

        /// <summary>
        /// Stores the hashed password as the user's password in dbo.UserInfo (in the transaction
        /// when one is given).
        /// </summary>
        public void ResetPassword(string hashedPassword, DbTransaction transaction) {
            const string sql = "UPDATE dbo.UserInfo SET Password=@Password WHERE ID=@ID";

            if (transaction != null)
                DALUtils.Inline.ExecuteNonQuery(transaction, sql, "@Password", hashedPassword, "@ID", ID);
            else
                DALUtils.Inline.ExecuteNonQuery(ConnectionInfo, sql, "@Password", hashedPassword, "@ID", ID);
        }

        /// <summary>
        /// The shortest password the password rules allow.
        /// </summary>
        public const int MinimumPasswordLength = 8;

        /// <summary>
        /// Checks a new user name and password against the password rules (as the password change form shows
        /// them): at least 8 characters, standard Windows characters only (letters, digits, keyboard symbols and
        /// the space) and not used by the user within the last year. With the rules off any credential passes.
        /// </summary>
        public bool ValidateNewCredential(string userName, string password, out string failedReason) {
            failedReason = null;
            if (!PasswordRulesEnabled)
                return true;

            password = password ?? string.Empty;
            if (password.Length < MinimumPasswordLength)
                failedReason = "Password must be at least " + MinimumPasswordLength + " characters long.";
            else if (password.Any(c => c < ' ' || c > '~'))
                failedReason = "Password may only hold standard Windows characters (letters, digits, keyboard symbols and spaces).";
            else if (PasswordAgeValidator.WasUsedRecently(ConnectionInfo, userName, password))
                failedReason = "Password cannot be reused within 1 year.";

            return failedReason == null;
        }

        public override string ToString() {
            return UserName;
        }

        private void SetField<T>(ref T field, T value, string propertyName) {
            if (EqualityComparer<T>.Default.Equals(field, value))
                return;

            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
