/*
 * Runs stored-procedure non-queries through VELVATEC.Common.DB.DALUtils.Procs on the shared
 * DALUtilsAsync connection. It uses the same Increment, WaitOne, call, Release, Decrement order as
 * the inline wrappers, so no caller asks for the one-slot semaphore while already holding it.
 */
using System;
using DALRINOR.Common.DB.PCL;

namespace VELVATEC.Roadsoft.PointPMark
{
	public class DALUtilsProcsAsync
	{
        
		#region ADO.NET
		public void ExecuteNonQuery(IDBConnectionProvider connectionProvider, string qry, object[] objects)
		{
			DALUtilsAsync.IncrementConnectionUser(connectionProvider);
			try
			{
                DALUtilsAsync.Semaphore.WaitOne();
                VELVATEC.Common.DB.DALUtils.Procs.ExecuteNonQuery(DALUtilsAsync.CurrentConnection, qry, objects);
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
		#endregion

	}
}
