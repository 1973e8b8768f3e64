/*
 * Reads work orders, one by ID or all for a support, and saves a work order back through stored
 * procedures on provider connections.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using DALRINOR.Common.DB.PCL;
using VELVATEC.Roadsoft.Sign.PCL.OM;
using VELVATEC.Common.DB.DALUtils;
using DALRINOR.Common.DB.PCL.Extensions;
using DALRINOR.Common.DB.PCL.Extensions.DataTable;

namespace VELVATEC.Roadsoft.Sign
{
	public class WorkOrderDAL : DALBase, IWorkOrderDAL
	{
		public WorkOrderDAL( IDBConnectionProvider connectionProvider )
			: base( connectionProvider )
		{

		}

		#region Public Methods

		public int Create( WorkOrder w )
		{
			throw new NotImplementedException();
		}

		public void CreateAssets( IList<WorkOrderAsset> workOrderAssets,
			int id, int supportID )
		{
			throw new NotImplementedException();
		}

		public void Delete( WorkOrder workOrder )
		{
			throw new NotImplementedException();
		}

		public DataTable GetActiveWorkOrders()
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// Returns the table from SIGN_GetWorkOrder for one work order ID.
		/// </summary>
		public DataTable GetWorkOrder( int id )
		{
			return Procs.GetDataTable( this.ConnectionProvider, true, "SIGN_GetWorkOrder",
				"@ID", id );
		}

		/// <summary>
		/// Lists the work orders attached to one support.
		/// </summary>
		public DataTable GetWorkOrders( int supportID )
		{
			return Procs.GetDataTable( this.ConnectionProvider, true, "SIGN_ListWorkOrders",
				"@SupportID", supportID );
		}

		/// <summary>
		/// Every field is sent on each save, and the row is identified by workOrder.ID.
		/// UserWorkOrderID travels as a separate value alongside ID.
		/// </summary>
		public void Save( WorkOrder workOrder )
		{
			Procs.ExecuteNonQuery( this.ConnectionProvider, true, "SIGN_UpdateWorkOrder",
				"@ID", workOrder.ID,
				"@Status", workOrder.Status,
				"@Priority", workOrder.Priority,
				"@EnteredDate", workOrder.DateEntered,
				"@ComplDate", workOrder.DateCompleted,
				"@ShortDesc", workOrder.DescriptionShort,
				"@Description", workOrder.Description,
				"@WorkAuthBy", workOrder.AuthorizedBy,
				"@AssignedTo", workOrder.AssignedTo,
				"@WorkerComments", workOrder.Comments,
				"@UserWorkOrderID", workOrder.UserWorkOrderID
				);
		}

		#endregion

		#region Private Methods
		#endregion
	}
}
