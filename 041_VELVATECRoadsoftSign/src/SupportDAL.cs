/*
 * Manages support records. Instance methods call stored procedures through the provider. The two
 * static diagnostics instead run inline SQL against the global user connection, which lets them
 * run without an instance. Delete wraps its procedure in its own transaction. GetLastInspectionID
 * and UpdateLastInspectionID take the caller's transaction so they can join a larger unit of work.
 */
using System;
using System.Data;
using System.Data.Common;
using DALRINOR.Common.DB.PCL;
using VELVATEC.Roadsoft.Sign.PCL.OM;
using VELVATEC.Common.DB.DALUtils;
using DALRINOR.Common.DB.PCL.Extensions;
using DALRINOR.Common.DB.PCL.Extensions.DataTable;
using VELVATEC.Roadsoft.Core;
using System.Collections.Generic;
using VELVATEC.Common.DB;

namespace VELVATEC.Roadsoft.Sign
{
	public class SupportDAL : DALBase, ISupportDAL
	{
		public SupportDAL( IDBConnectionProvider connectionProvider )
			: base( connectionProvider )
		{

		}

		#region Public Methods
		// Diagnostic function to track down FEAs with duplicated signs.
		public static List<int> GetFWSegsForDuplicateSupportShapes()
		{
			// Finds segments whose supports have an FEA ID that occurs more than once. DISTINCT
			// lists each segment only once.
			List<int> segIds = new List<int>();
			string sql = "SELECT DISTINCT s.FWSegID FROM [SIGN_Support] s \r\n" +
						 "                     INNER JOIN RSUser.TTK_Sign_FEA fea ON fea.ID = s.ID\r\n" +
						 "                     INNER JOIN (SELECT ID, COUNT(*) as ct FROM RSUser.TTK_Sign_FEA GROUP BY ID HAVING COUNT(*)>1) AS dupe on fea.ID=dupe.ID";
			// Connects through CoreUtils.GlobalUserInfo rather than this.ConnectionProvider, since
			// the method is static and has no provider.
			using (DataTable dt = DAL.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, sql, null))
			{
				foreach(DataRow row in dt.Rows)
				{
					// The cast assumes FWSegID is a non-null int; a DBNull value would throw
					// InvalidCastException.
					int FWSegID = (int)row["FWSegID"];
					segIds.Add(FWSegID);
				}
			}
			return segIds;
		}
		// Diagnostic function to track down FEAs with lost signs.
		public static List<int> GetFWSegsForMissingSupportShapes()
		{
			List<int> segIds = new List<int>();
			// Lists segments of unarchived supports (ArchiveInd=0) that have no matching FEA row.
			string sql = "SELECT DISTINCT s.FWSegID FROM [SIGN_Support] s \r\n" +
						 "                        LEFT JOIN RSUser.TTK_Sign_FEA fea ON fea.ID = s.ID WHERE fea.ID is null and s.ArchiveInd=0";
			using (DataTable dt = DAL.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, sql, null))
			{
				foreach (DataRow row in dt.Rows)
				{
					int FWSegID = (int)row["FWSegID"];
					segIds.Add(FWSegID);
				}
			}
			return segIds;
		}
		public void ReorderSigns( int supportID )
		{
			Procs.ExecuteNonQuery( this.ConnectionProvider, true, "SIGN_UpdateOrdering", 
				"@SupportID", supportID );
		}
		/// <summary>
		/// The transaction commits only after the procedure succeeds. On any exception it rolls
		/// back and rethrows as SignModuleException, with the support ID in the message and the
		/// original error as the inner exception.
		/// </summary>
		public void Delete( int supportID )
		{
			using ( DbConnection conn = this.ConnectionProvider.CreateConnection() )
			{
				conn.Open();

				using ( DbTransaction transaction = conn.BeginTransaction() )
				{
					try
					{
						Procs.ExecuteNonQuery( transaction, "SIGN_DeleteSupport", 
							"@SupportID", supportID );

						transaction.Commit();
					}
					catch(Exception e)
					{
						transaction.Rollback();
						throw new SignModuleException( "Failed deleting support #" + supportID.ToString(), e );
					}
				}

				conn.Close();
			}
		}

		public void Archive( int supportID )
		{
			Procs.ExecuteNonQuery( this.ConnectionProvider, true, "SIGN_ArchiveSupport",
				"@SupportID", supportID );
		}

		/// <summary>
		/// Runs on the caller's transaction, so the caller owns the connection, the commit and the
		/// rollback.
		/// </summary>
		public DataTable GetLastInspectionID( int supportID, DbTransaction transaction )
		{
			return Procs.GetDataTable( transaction, "SIGN_Inspection_Get_LastInspecIDForSupport",
				"@SupportID", supportID );
		}

		/// <summary>
		/// Calls the same procedure as SignLibraryItemDAL.GetMaxFunctionalCategory, with the same
		/// rule that a null or non-short result gives 0.
		/// </summary>
		public short GetMaxFunctionCategory( int supportID )
		{
			return ( Procs.GetScalar( this.ConnectionProvider, true, "SIGN_CategoryWt_Get_MaxFuncCat",
				"@SupportID", supportID ) as short? ).GetValueOrDefault();
		}

		public DataTable GetSupport( int supportID )
		{
			return Procs.GetDataTable( this.ConnectionProvider, true, "SIGN_GetSupport",
					"@ID", supportID );
		}

		public DataTable GetSupports( int prno )
		{
			return Procs.GetDataTable( this.ConnectionProvider, true, "SIGN_ListSupports",
				"@PRNo", prno );
		}

		public void UnArchive( int supportID )
		{
			Procs.ExecuteNonQuery( this.ConnectionProvider, true, "SIGN_UnArchiveSupport",
					"@SupportID", supportID );
		}

		/// <summary>
		/// Parameter order is inspection ID first, then support ID. This runs inside the caller's
		/// transaction.
		/// </summary>
		public void UpdateLastInspectionID( int inspectionID, int supportID, DbTransaction transaction )
		{
			Procs.ExecuteNonQuery( transaction, "SIGN_Support_Update_LastInspID",
					"@LastInspID", inspectionID, "@SupportID", supportID );
		}

		#endregion

		#region Private Methods
		#endregion
	}
}
