/*
 * Lists the assets tied to a work order on a given support through a stored procedure on a
 * provider connection.
 */
using System;
using System.Data;
using System.Data.Common;
using DALRINOR.Common.DB.PCL;
using VELVATEC.Roadsoft.Sign.PCL.OM;
using VELVATEC.Common.DB.DALUtils;
using DALRINOR.Common.DB.PCL.Extensions;
using DALRINOR.Common.DB.PCL.Extensions.DataTable;

namespace VELVATEC.Roadsoft.Sign
{
	public class WorkOrderAssetDAL : DALBase, IWorkOrderAssetDAL
	{
		public WorkOrderAssetDAL( IDBConnectionProvider connectionProvider )
			: base( connectionProvider )
		{

		}

		#region Public Methods

		public DataTable GetPotentialWorkOrderAssets( int supportID )
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// The lookup needs both IDs. The method takes workOrderID first, but the parameters are
		/// passed by name with SupportID listed first.
		/// </summary>
		public DataTable GetWorkOrderAssets( int workOrderID, int supportID )
		{
			return Procs.GetDataTable( this.ConnectionProvider, true, "SIGN_ListWorkOrderAssets",
				"@SupportID", supportID,
				"@WorkOrderID", workOrderID );
		}

		#endregion

		#region Private Methods
		#endregion
	}
}
