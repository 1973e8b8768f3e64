using System;
using System.Data;
using System.Diagnostics;
using System.Reflection;
using System.Threading;

using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.PCL;
using VELVATEC.Common.DB.DALUtils;

namespace VELVATEC.Roadsoft.Core
{
    public class UserSessionInfo : IDisposable
    {
        #region Private Variables

        private IDBConnectionProvider _ConnectionProvider;
        /// <summary>
        /// Captured once at construction and stored in the session row's Workstation column.
        /// </summary>
        private string _WorkstationName;
        private string _WindowsUserID;
        /// <summary>
        /// Supplies the SessionID that keys the row and the user ID. The constructor rejects null,
        /// so it is set from then on.
        /// </summary>
        private IUserInfo _UserInfo;

        #region IDisposible members

        [NonSerialized]
        private bool _Disposed;
        [NonSerialized]
        private bool _IsDisposing;
        /// <summary>
        /// Stays null until the first Dispose(true), which installs it through CompareExchange.
        /// </summary>
        [NonSerialized]
        protected object _DisposeLock;
        /// <summary>
        /// Set once Disposing has been raised, so OnDisposing fires that event at most once per
        /// object.
        /// </summary>
        [NonSerialized]
        private bool _OnDisposingRaised;

        #endregion

        #endregion


        #region Constructors

        public UserSessionInfo(IUserInfo userInfo, IDBConnectionProvider connectionProvider)
        {
            // Both arguments are checked before any field is set or any database work runs.
            if (userInfo == null)
                throw new ArgumentNullException("userInfo", "Parameter 'userInfo' can not be null.");
            if (connectionProvider == null)
                throw new ArgumentNullException("connectionProvider", "Parameter 'connectionProvider' can not be null.");

            _UserInfo = userInfo;
            _WorkstationName = System.Environment.MachineName;
            _WindowsUserID = System.Environment.UserDomainName + "\\" + System.Environment.UserName;

            _ConnectionProvider = connectionProvider;
            // The row is written last, after every field it reads is set. If the write fails the
            // constructor throws, no instance reaches the caller, and there is nothing to dispose.
            AddUserSession();
        }

        #endregion


        #region Private Methods

        private void AddUserSession()
        {
            try
            {
                // Deleting by SessionID first means a reused SessionID replaces its row instead of
                // adding a second one. The INSERT names no columns, so its values must follow the
                // table's column order, with GETDATE() as the row's timestamp.
                string sql = @"DELETE FROM dbo.UserSessions WHERE SessionID=@SessionID;
INSERT INTO dbo.UserSessions SELECT @SessionID, @UserID, @Workstation, @WindowsUserID, GETDATE();
UPDATE dbo.UserInfo SET LastLogin=GETDATE() WHERE ID=@UserID;";
                // Parameters are passed as alternating name and value entries in one object array.
                VELVATEC.Common.DB.DALUtils.DAL.Inline.ExecuteNonQuery(_ConnectionProvider, sql, new object[] { "@SessionID", _UserInfo.SessionID, "@UserID", _UserInfo.ID, "@Workstation", _WorkstationName, "@WindowsUserID", _WindowsUserID });
            }
            catch (Exception ex)
            {
                // Any failure is rethrown wrapped, with the original as InnerException.
                throw new Exception("Exception thrown inserting current user's session info into the UserSessions table", ex);
            }
        }


        public System.Data.DataTable GetUserSessionsTable()
        {
            // Rows for the current user ID are excluded, including that user's sessions on other
            // machines.
            string sql = @"SELECT u.UserName AS 'User Name', s.WindowsUserID AS 'Windows User', s.Workstation AS 'Computer', s.LastLogin AS 'Last Login Date'
FROM dbo.UserSessions s INNER JOIN dbo.UserInfo u ON s.UserID=u.ID
WHERE u.ID <> @excludeID";

            return VELVATEC.Common.DB.DALUtils.DAL.Inline.GetDataTable(_ConnectionProvider, sql, new object[] { "@excludeID", _UserInfo.ID });
        }


        private void RemoveUserSession()
        {
            // Returns without any database call when no user info is held.
            if (_UserInfo == null)
            {
                return;
            }

            string sql = @"DELETE FROM dbo.UserSessions WHERE SessionID=@SessionID";
            VELVATEC.Common.DB.DALUtils.DAL.Inline.ExecuteNonQuery(_ConnectionProvider, sql, new object[] { "@SessionID", _UserInfo.SessionID });
        }

        #endregion


        #region Public Methods

        public static DataTable DuplicateLoginsTable(IUserInfo userInfo, IDBConnectionProvider connectionProvider)
        {
            if (userInfo == null)
                throw new ArgumentNullException("userInfo", "Parameter 'userInfo' can not be null.");
            if (connectionProvider == null)
                throw new ArgumentNullException("connectionProvider", "Parameter 'connectionProvider' can not be null.");

            string workstation = System.Environment.MachineName;
            string windowsUserID = System.Environment.UserDomainName + "\\" + System.Environment.UserName;

            // DATEDIFF(day, now, LastLogin) is negative for past rows. A row from three days ago
            // gives -3 and is deleted, while one from two days ago gives -2 and is kept.
            string sql = @"DELETE FROM dbo.UserSessions WHERE DATEDIFF(day,getdate(),LastLogin) < -2;
DELETE FROM dbo.UserSessions WHERE SessionID=@SessionID;";
            VELVATEC.Common.DB.DALUtils.DAL.Inline.ExecuteNonQuery(connectionProvider, sql, new object[] { "@SessionID", userInfo.SessionID });

            // Either the workstation or the Windows account must differ from this process's values.
            // A row on another machine under the same Windows account is therefore reported as
            // a duplicate.
            sql = "SELECT Workstation AS Computer, WindowsUserID AS WindowsUser FROM dbo.UserSessions WHERE UserID=@UserID AND (Workstation<>@Workstation OR WindowsUserID<>@WindowsUserID)";
            // Returns an empty table when every remaining row for the user has this machine and
            // this account.
            return VELVATEC.Common.DB.DALUtils.DAL.Inline.GetDataTable(connectionProvider, sql, new object[] { "@UserID", userInfo.ID, "@Workstation", workstation, "@WindowsUserID", windowsUserID });
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Occurs after this object has been disposed.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler Disposed;

        /// <summary>
        /// Occurs when this object is about to be disposed.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler Disposing;

        /// <summary>
        /// Gets whether this object has been disposed or not.
        /// </summary>
        /// <remarks>
        /// <b>IsDisposed</b> returns <b>true</b> if this object has been
        /// disposed; otherwise it returns <b>false</b>.
        /// Calling any method on a disposed component will throw an
        /// <see cref="System.ObjectDisposedException"/>.
        /// </remarks>
        [System.ComponentModel.Browsable(false)]
        public bool IsDisposed
        {
            get
            {
                return _Disposed;
            }
        }

        /// <summary>
        /// Gets whether this object is in the process of being disposed.
        /// </summary>
        /// <remarks>
        /// <b>IsDisposed</b> returns <b>true</b> if this object is in the process of being disposed;
        /// otherwise it returns <b>false</b>.
        /// </remarks>
        [System.ComponentModel.Browsable(false)]
        public bool IsDisposing
        {
            [DebuggerStepThrough]
            get { return _IsDisposing; }
            [DebuggerStepThrough]
            protected set { _IsDisposing = value; }
        }

        /// <summary>
        /// Releases all resources used by the <see cref="UserSessionInfo"/>.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        void IDisposable.Dispose()
        {
            // Forwards to the public Dispose so both entry points share one path.
            Dispose();
        }

        protected virtual void Dispose(bool disposing)
        {
            // Only disposing == true does anything. A call with false returns without touching the
            // database.
            if (disposing)
            {
                // A repeat call after completion returns here without raising events or deleting
                // again.
                if (_Disposed == true)
                {
                    return;
                }

                // CompareExchange installs a new object only while the field is still null, so
                // concurrent first callers lock the same object.
                Interlocked.CompareExchange(ref _DisposeLock, new object(), null);
                lock (_DisposeLock)
                {
                    _IsDisposing = true;
                    OnDisposing();

                    try
                    {
                        // Delete failures are traced and swallowed, so Dispose still marks the
                        // object disposed and raises Disposed.
                        RemoveUserSession();
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") removing " + "current user from the UserSessions table: " + ex.ToString(), MethodInfo.GetCurrentMethod().DeclaringType.Name);
                    }

                    _Disposed = true;
                    _IsDisposing = false;
                    // Raised only after _Disposed is true and IsDisposing is false again, still
                    // inside the lock.
                    OnDisposed();
                }
            }
        }

        /// <summary>
        /// Raises the <see cref="Disposed"/> event.
        /// </summary>
        protected virtual void OnDisposed()
        {
            // Copying the delegate to a local before the null check keeps a handler removed on
            // another thread from causing a call through null.
            EventHandler disposed = this.Disposed;
            if (disposed != null)
            {
                disposed(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Raises the <see cref="Disposing"/> event.
        /// </summary>
        protected virtual void OnDisposing()
        {
            if (_OnDisposingRaised)
            {
                return;
            }

            EventHandler disposing = this.Disposing;
            if (disposing != null)
            {
                disposing(this, EventArgs.Empty);
            }
            _OnDisposingRaised = true;
        }

        #endregion
    }
}
