using System;
using System.Data.Common;
using DALRINOR.Common.DB.PCL;

namespace VELVATEC.Roadsoft.Core {
    /// <summary>
    /// Writes the records of the user access change log (dbo.AccessChangeLog_* procedures) that more than one
    /// screen writes.
    /// </summary>
    public static class AccessChangeLogWriter {
        /// <summary>
        /// Records that the current user changed (or reset) the password of the edited user.
        /// </summary>
        public static void AddPasswordChangeRecord(DbTransaction transaction, int currentUserID, int editedUserID) {
            DALUtils.Procs.ExecuteNonQuery(transaction, "dbo.AccessChangeLog_AddPasswordChangeRecord", "@EditedUser", editedUserID, "@CurrentUser", currentUserID);
        }

        /// <summary>
        /// As the transaction overload, with the two users given by their login names.
        /// </summary>
        public static void AddPasswordChangeRecord(IDBConnectionProvider connectionProvider, string currentUserName, string editedUserName) {
            DALBase.ExecuteDbTransaction(transaction =>
                AddPasswordChangeRecord(transaction, GetUserID(transaction, currentUserName), GetUserID(transaction, editedUserName)), connectionProvider);
        }

        private static int GetUserID(DbTransaction transaction, string userName) {
            object id = DALUtils.Inline.GetScalar(transaction, "SELECT ID FROM dbo.UserInfo WHERE UserName=@UserName", "@UserName", userName);
            if (id == null || id == DBNull.Value)
                throw new CoreException("No Roadsoft user has the login ID '" + userName + "'.");

            return Convert.ToInt32(id);
        }
    }
}
