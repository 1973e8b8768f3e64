using System;
using System.Data;
using System.Data.Common;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.PCL.Security;
using DALRINOR.Entity.Storage.TSQL;

namespace VELVATEC.Roadsoft.Core {
    public partial class RSUserInfo {
        /// <summary>
        /// A new user (ID -1, not yet stored) of the given database.
        /// </summary>
        public RSUserInfo(SqlDBConnectionInfo connectionInfo) {
            ConnectionInfo = connectionInfo;
        }

        /// <summary>
        /// True when another user (any ID but <paramref name="excludeID"/>) has this user name.
        /// </summary>
        public static bool Exists(string userName, int excludeID, SqlDBConnectionInfo connectionInfo) {
            object count = DALUtils.Inline.GetScalar(connectionInfo, "SELECT COUNT(*) FROM dbo.UserInfo WHERE UserName=@UserName AND ID<>@ID",
                                                     "@UserName", userName, "@ID", excludeID);
            return Convert.ToInt32(count) > 0;
        }

        /// <summary>
        /// The users of dbo.UserInfo but the signed-in one (<paramref name="currentUserID"/>), by user name.
        /// (Leaving the signed-in user out is a guess from the argument; the list's last-login column is
        /// not among dbo.UserInfo's known columns and stays empty.)
        /// </summary>
        public static DataTable ListUsers(SqlDBConnectionInfo connectionInfo, int currentUserID) {
            return DALUtils.Inline.GetDataTable(connectionInfo,
                "SELECT ID, UserName, Password, CAST(ISNULL(IsPowerUser,0) AS bit) AS isPowerUser, FirstName, LastName FROM dbo.UserInfo WHERE ID<>@ID ORDER BY UserName",
                "@ID", currentUserID);
        }

        /// <summary>
        /// Deletes the user's row from dbo.UserInfo, within the caller's transaction.
        /// </summary>
        public static void DeleteUser(DbTransaction transaction, int id) {
            DALUtils.Inline.ExecuteNonQuery(transaction, "DELETE FROM dbo.UserInfo WHERE ID=@ID", "@ID", id);
        }

        /// <summary>
        /// Stores the user's row in dbo.UserInfo: a new user (ID -1) is inserted and gets its ID, an
        /// existing one is updated. Where the module permissions are stored no file tells; they are not written.
        /// </summary>
        public void Save(DbTransaction transaction) {
            if (ID == -1) {
                object id = DALUtils.Inline.GetScalar(transaction,
                    "INSERT INTO dbo.UserInfo (UserName, Password, FirstName, LastName, IsPowerUser) VALUES (@UserName, @Password, @FirstName, @LastName, @IsPowerUser); SELECT CAST(SCOPE_IDENTITY() AS int)",
                    "@UserName", UserName, "@Password", Password, "@FirstName", FirstName, "@LastName", LastName, "@IsPowerUser", IsPowerUser);
                ID = Convert.ToInt32(id);
            }
            else {
                DALUtils.Inline.ExecuteNonQuery(transaction,
                    "UPDATE dbo.UserInfo SET UserName=@UserName, FirstName=@FirstName, LastName=@LastName, IsPowerUser=@IsPowerUser WHERE ID=@ID",
                    "@UserName", UserName, "@FirstName", FirstName, "@LastName", LastName, "@IsPowerUser", IsPowerUser, "@ID", ID);
            }
        }

        /// <summary>
        /// Resets the user's password to the user name (hashed as the sign-in checks it).
        /// </summary>
        public void ResetPassword(DbTransaction transaction) {
            Password = Security.CreateHashString(UserName, UserName);
            ResetPassword(Password, transaction);
        }

        /// <summary>
        /// The GlobalSettings key (SETTINGS_GetGlobalSetting/SETTINGS_ChangeGlobalSetting) of the database's password
        /// rules; "1" when they are on. Name chosen: no file shows where the setting was stored.
        /// </summary>
        public const string PasswordRulesSettingKey = "PasswordRules";

        /// <summary>
        /// Whether the database's password rules are on (its global setting <see cref="PasswordRulesSettingKey"/>).
        /// </summary>
        public static bool ReadPasswordRulesEnabled(IDBConnectionProvider connectionInfo) {
            object value = DALUtils.Procs.GetScalar(connectionInfo, "SETTINGS_GetGlobalSetting", "@newKey", PasswordRulesSettingKey);
            return value != null && !(value is DBNull) && (value.ToString() == "1" || value.ToString().Equals("True", StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Turns the database's password rules on or off, for every user of the database.
        /// </summary>
        public void TogglePasswordRules() {
            bool enabled = !PasswordRulesEnabled;
            DALUtils.Procs.ExecuteNonQuery(ConnectionInfo, "SETTINGS_ChangeGlobalSetting", "@newKey", PasswordRulesSettingKey, "@newValue", enabled ? 1 : 0);
            PasswordRulesEnabled = enabled;
        }
    }
}
