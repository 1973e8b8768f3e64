/*
 * Runs VELVATEC.Common.DB.DALUtils.Inline commands on the connection shared through DALUtilsAsync.
 * Each method keeps the same order: IncrementConnectionUser, which may open the connection;
 * WaitOne, so the command has the connection to itself; the call; Release; then
 * DecrementConnectionUser, which may close it. Release must come before Decrement on both the
 * success and the error path, because Increment and Decrement take the same one-slot semaphore.
 * Calling them while holding it would block forever. Any error from the command is rethrown
 * wrapped, with the original kept as the inner exception.
 */
using System;
using System.Data;
using DALRINOR.Common.DB.PCL;

namespace VELVATEC.Roadsoft.PointPMark
{
	public class DALUtilsInlineAsync
	{
        #region ADO.NET
        /// <summary>
        /// Runs the text with no parameters and returns the resulting table.
        /// </summary>
        public System.Data.DataTable GetDataTable(IDBConnectionProvider connectionProvider, string retrieve)
		{
			DALUtilsAsync.IncrementConnectionUser(connectionProvider);
            // Assigned only inside the try; the catch always throws, so the value is set by the
            // time it is returned.
            DataTable retval;
			try
			{
                DALUtilsAsync.Semaphore.WaitOne();
                retval = VELVATEC.Common.DB.DALUtils.Inline.GetDataTable(DALUtilsAsync.CurrentConnection, retrieve);
			}
			catch (Exception exInner)
			{
                DALUtilsAsync.Semaphore.Release();
				DALUtilsAsync.DecrementConnectionUser(); // Purposefully here - this is the other reason for using a semaphore
				throw new Exception("Exception thrown from  " + nameof(VELVATEC.Common.DB.DALUtils), exInner);
			}
			// Releasing first lets Decrement acquire the semaphore itself.
			DALUtilsAsync.Semaphore.Release();
			DALUtilsAsync.DecrementConnectionUser();
            return retval;
		}

		/// <summary>
		/// The objects array is handed to DALUtils unchanged; its layout is whatever that method
		/// expects.
		/// </summary>
		public void ExecuteNonQuery(IDBConnectionProvider connectionProvider, string qry, object[] objects)
		{
			DALUtilsAsync.IncrementConnectionUser(connectionProvider);
			try
			{
                DALUtilsAsync.Semaphore.WaitOne();
                VELVATEC.Common.DB.DALUtils.Inline.ExecuteNonQuery(DALUtilsAsync.CurrentConnection, qry, objects);
			}
			catch (Exception exInner)
			{
                DALUtilsAsync.Semaphore.Release();
				DALUtilsAsync.DecrementConnectionUser(); // Purposefully here - this is the other reason for using a semaphore
				throw new Exception("Exception thrown from  " + nameof(VELVATEC.Common.DB.DALUtils), exInner);
			}
            DALUtilsAsync.Semaphore.Release();
			DALUtilsAsync.DecrementConnectionUser();
		}

		/// <summary>
		/// Returns the object DALUtils produces without converting it.
		/// </summary>
		public object GetScalar(IDBConnectionProvider connectionProvider, string qry, object[] objects)
		{
			DALUtilsAsync.IncrementConnectionUser(connectionProvider);
            object retval;
			try
			{
                DALUtilsAsync.Semaphore.WaitOne();
                retval = VELVATEC.Common.DB.DALUtils.Inline.GetScalar(DALUtilsAsync.CurrentConnection, qry, objects);
			}
			catch (Exception exInner)
			{
                DALUtilsAsync.Semaphore.Release();
				DALUtilsAsync.DecrementConnectionUser(); // Purposefully here - this is the other reason for using a semaphore
				throw new Exception("Exception thrown from  " + nameof(VELVATEC.Common.DB.DALUtils), exInner);
			}
            DALUtilsAsync.Semaphore.Release();
			DALUtilsAsync.DecrementConnectionUser();
            return retval;
		}

        /// <summary>
        /// Parameterless overload of the same command pattern.
        /// </summary>
        public void ExecuteNonQuery(IDBConnectionProvider connectionProvider, string qry)
        {
            DALUtilsAsync.IncrementConnectionUser(connectionProvider);
            try
            {
                DALUtilsAsync.Semaphore.WaitOne();
                VELVATEC.Common.DB.DALUtils.Inline.ExecuteNonQuery(DALUtilsAsync.CurrentConnection, qry);
            }
            catch (Exception exInner)
            {
                DALUtilsAsync.Semaphore.Release();
                DALUtilsAsync.DecrementConnectionUser(); // Purposefully here - this is the other reason for using a semaphore
                throw new Exception("Exception thrown from  " + nameof(VELVATEC.Common.DB.DALUtils), exInner);
            }
            DALUtilsAsync.Semaphore.Release();
            DALUtilsAsync.DecrementConnectionUser();
        }

        public System.Data.DataTable GetDataTable(IDBConnectionProvider connectionProvider, string qry, object[] objects)
		{
			DALUtilsAsync.IncrementConnectionUser(connectionProvider);
            DataTable retval;
			try
			{
                DALUtilsAsync.Semaphore.WaitOne();
                retval = VELVATEC.Common.DB.DALUtils.Inline.GetDataTable(DALUtilsAsync.CurrentConnection, qry, objects);
			}
			catch (Exception exInner)
			{
                DALUtilsAsync.Semaphore.Release();
				DALUtilsAsync.DecrementConnectionUser(); // Purposefully here - this is the other reason for using a semaphore
				throw new Exception("Exception thrown from  " + nameof(VELVATEC.Common.DB.DALUtils), exInner);
			}
			DALUtilsAsync.Semaphore.Release();
			DALUtilsAsync.DecrementConnectionUser();
            return retval;
        }

        /// <summary>
        /// The timeout is a byte, so it can be at most 255 and defaults to 30. Note that DALUtils
        /// takes the timeout before numberOfTables, the reverse of this method's parameter order.
        /// </summary>
        public System.Data.DataSet GetDataSet(IDBConnectionProvider connectionProvider, string qry, int numberOfTables, System.Byte commandTimeout = (System.Byte)30)
        {
            DALUtilsAsync.IncrementConnectionUser(connectionProvider);
            DataSet retval;
            try
            {
                DALUtilsAsync.Semaphore.WaitOne();
                retval = VELVATEC.Common.DB.DALUtils.Inline.GetDataSet(DALUtilsAsync.CurrentConnection, qry, commandTimeout, numberOfTables);
            }
            catch (Exception exInner)
            {
                DALUtilsAsync.Semaphore.Release();
                DALUtilsAsync.DecrementConnectionUser(); // Purposefully here - this is the other reason for using a semaphore
                throw new Exception("Exception thrown from  " + nameof(VELVATEC.Common.DB.DALUtils), exInner);
            }
            DALUtilsAsync.Semaphore.Release();
            DALUtilsAsync.DecrementConnectionUser();
            return retval;
        }

        #endregion
	}
}
