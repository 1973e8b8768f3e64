using System;
using System.Collections.Generic;

namespace VELVATEC.Roadsoft.Map {
    /// <summary>
    /// Handles the login form's request for the default passwords of the database login.
    /// </summary>
    public delegate void RequestDefaultPasswordsEventHandler(RequestDefaultPasswordsEventArgs e);

    /// <summary>
    /// Carries the passwords that a handler hands back to the login form: the form tries each of them for the
    /// database login when the stored password does not open the connection.
    /// </summary>
    public class RequestDefaultPasswordsEventArgs : EventArgs {
        public RequestDefaultPasswordsEventArgs() {
            Passwords = new List<string>();
        }

        /// <summary>
        /// The passwords to try, in order; empty when no handler supplies any.
        /// </summary>
        public List<string> Passwords { get; private set; }
    }
}
