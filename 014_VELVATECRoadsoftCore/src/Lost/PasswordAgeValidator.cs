using System;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.PCL.Security;

namespace VELVATEC.Roadsoft.Core {
    /// <summary>
    /// The password-age rules of a database whose password rules are on: a password expires after 90 days and
    /// can't be used again within a year. Each new password is kept (hashed as the sign-in checks it, with the
    /// day it was set) in dbo.UserPasswordHistory (UserID, Password, ChangeDate; name chosen: no file shows where
    /// the rules kept it), which the first stored password creates.
    /// </summary>
    public static class PasswordAgeValidator {
        /// <summary>Days a password lasts under the password rules.</summary>
        public const int MaximumAgeDays = 90;

        /// <summary>Months within which a password can't be used again under the password rules.</summary>
        public const int ReuseMonths = 12;

        private const string HistoryTable = "dbo.UserPasswordHistory";

        /// <summary>
        /// Keeps the user's new password for the age rules (called after the password itself is stored).
        /// </summary>
        public static void StoreNewPassword(IDBConnectionProvider connectionProvider, string userName, string newPassword) {
            const string sql =
                "IF OBJECT_ID(N'" + HistoryTable + "', N'U') IS NULL CREATE TABLE " + HistoryTable +
                " (UserID int NOT NULL, Password varchar(254) NOT NULL, ChangeDate datetime NOT NULL);\r\n" +
                "INSERT INTO " + HistoryTable + " (UserID, Password, ChangeDate) SELECT ID, @Password, GETDATE() FROM dbo.UserInfo WHERE UserName=@UserName";
            DALUtils.Inline.ExecuteNonQuery(connectionProvider, sql, "@Password", Security.CreateHashString(userName, newPassword), "@UserName", userName);
        }

        /// <summary>
        /// Whether the user set this password within the last <see cref="ReuseMonths"/> months.
        /// </summary>
        public static bool WasUsedRecently(IDBConnectionProvider connectionProvider, string userName, string password) {
            const string sql =
                "IF OBJECT_ID(N'" + HistoryTable + "', N'U') IS NULL SELECT 0 ELSE " +
                "SELECT COUNT(*) FROM " + HistoryTable + " h INNER JOIN dbo.UserInfo u ON h.UserID=u.ID " +
                "WHERE u.UserName=@UserName AND h.Password=@Password AND h.ChangeDate>DATEADD(month, -@Months, GETDATE())";
            object count = DALUtils.Inline.GetScalar(connectionProvider, sql, "@UserName", userName,
                                                     "@Password", Security.CreateHashString(userName, password), "@Months", ReuseMonths);
            return Convert.ToInt32(count) > 0;
        }

        /// <summary>
        /// Whether the user's password, as last stored under the rules, is older than <see cref="MaximumAgeDays"/>
        /// days. A user with no stored password has not started an age yet: false.
        /// </summary>
        public static bool IsExpired(IDBConnectionProvider connectionProvider, string userName) {
            const string sql =
                "IF OBJECT_ID(N'" + HistoryTable + "', N'U') IS NULL SELECT 0 ELSE " +
                "SELECT CASE WHEN MAX(h.ChangeDate)<DATEADD(day, -@Days, GETDATE()) THEN 1 ELSE 0 END FROM " + HistoryTable +
                " h INNER JOIN dbo.UserInfo u ON h.UserID=u.ID WHERE u.UserName=@UserName";
            object expired = DALUtils.Inline.GetScalar(connectionProvider, sql, "@UserName", userName, "@Days", MaximumAgeDays);
            return !(expired is DBNull) && expired != null && Convert.ToInt32(expired) == 1;
        }
    }
}
