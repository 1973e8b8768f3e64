/*
 * Keeps one database connection shared by all callers, opened on first use and closed when the
 * last user leaves. A user count guarded by a single-slot semaphore tracks this. Every
 * IncrementConnectionUser must be matched by one DecrementConnectionUser. The Inline and Procs
 * wrappers take the same semaphore around each command, so they must not hold it while calling
 * Increment or Decrement.
 */
using System;
using System.Data.Common;
using System.Diagnostics;
using System.Threading;
using DALRINOR.Common.Extensions.PCL;
using VELVATEC.Common.DB;

namespace VELVATEC.Roadsoft.PointPMark
{
    public static class DALUtilsAsync
    {
        /// <summary>
        /// The initial and maximum count are both one, so this works as a lock that any thread may
        /// release and that the same holder cannot take twice.
        /// </summary>
        public static readonly Semaphore Semaphore = new Semaphore(1,1);
        /// <summary>
        /// Number of callers between Increment and Decrement; it is read and changed only while the
        /// semaphore is held.
        /// </summary>
        static int _CurrentConnectionsInUse = 0;
        private static bool _UsingLTSConnection;
        public static DbConnection _CurrentConnection = null;

        public static DbConnection CurrentConnection
		{
			get
			{
			    return _CurrentConnection;
			}
		}

        #region IConnectionUsing
        /// <summary>
        /// At zero the connection is closed, disposed and nulled, so the next Increment opens a
        /// fresh one. If closing fails, the semaphore is released before the wrapping exception is
        /// thrown.
        /// </summary>
        public static void DecrementConnectionUser()
        {
            Semaphore.WaitOne();
            _CurrentConnectionsInUse--;
            if (_CurrentConnectionsInUse == 0)
            {
                try
                {
                    _CurrentConnection.Close();
                    _CurrentConnection.Dispose();
                    _CurrentConnection = null;
                }
                catch (Exception ex)
                {
                    Semaphore.Release();
                    throw new Exception("Couldn't close and dispose of connnection.", ex);
                }
            }
            Semaphore.Release();
        }

        /// <summary>
        /// Only the first user opens the connection. On failure it waits 100 ms and tries once
        /// more, replacing a null or unopened connection. The count rises only when a connection is
        /// obtained; if the retry also fails, the field is cleared.
        /// </summary>
        public static void IncrementConnectionUser(DALRINOR.Common.DB.PCL.IDBConnectionProvider connectionProvider)
        {
            Semaphore.WaitOne();
            try
            {
                if (_CurrentConnection == null)
                {
                    _CurrentConnection = connectionProvider.CreateConnection(false);
                    _CurrentConnection.Open();
                }
            }
            catch (Exception ex)
            {
                try
                {
                    Console.WriteLine("Swallowed database connection exception and trying again.", typeof(DALUtilsAsync));
                    Thread.Sleep(100);
                    if (_CurrentConnection == null || _CurrentConnection.State != System.Data.ConnectionState.Open)
                    {
                        if (_CurrentConnection != null)
                            _CurrentConnection.Dispose();
                        _CurrentConnection = connectionProvider.CreateConnection(false);
                        _CurrentConnection.Open();
                    }
                    _CurrentConnectionsInUse++;
                    Semaphore.Release();
                    // Returning here keeps the count from being raised a second time below.
                    return;
                }
                catch (Exception exInner)
                {
                    _CurrentConnection = null;
                    Semaphore.Release();
                	throw new Exception("Couldn't create connnection.", exInner);
                }
            }
            _CurrentConnectionsInUse++;
            Semaphore.Release();
        }
        #endregion

        private static readonly DALUtilsInlineAsync _Inline = new DALUtilsInlineAsync();

		public static DALUtilsInlineAsync Inline
		{
			[DebuggerStepThrough]
			get
			{
				return _Inline;
			}
		}
		
		
        private static readonly DALUtilsProcsAsync _Procs = new DALUtilsProcsAsync();

		public static DALUtilsProcsAsync Procs
		{
			[DebuggerStepThrough]
			get
			{
				return _Procs;
			}
		}
		
	}
}
