using System;
using DALRINOR.Common.DB.PCL;

namespace VELVATEC.Roadsoft.Core {
    /// <summary>
    /// The password-age rules of a database whose password rules are on.
    /// </summary>
    public static class PasswordAgeValidator {
        /// <summary>
        /// Keeps the user's new password for the age rules (called after the password itself is stored). Where and
        /// how the rules keep it is lost.
        /// </summary>
        public static void StoreNewPassword(IDBConnectionProvider connectionProvider, string userName, string newPassword) {
            throw new NotSupportedException("PasswordAgeValidator.StoreNewPassword: the password-age rules are lost.");
        }
    }
}
