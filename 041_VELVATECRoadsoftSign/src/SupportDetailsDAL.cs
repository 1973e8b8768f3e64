/*
 * Loads one support's detail row by ID and writes edited details back through stored procedures,
 * using connections from the provider.
 */
using System;
using System.Data;
using DALRINOR.Common.DB.PCL;
using VELVATEC.Roadsoft.Sign.PCL.OM;
using VELVATEC.Common.DB.DALUtils;
using DALRINOR.Common.DB.PCL.Extensions;
using DALRINOR.Common.DB.PCL.Extensions.DataTable;


namespace VELVATEC.Roadsoft.Sign
{
	public class SupportDetailsDAL : DALBase, ISupportDetailsDAL
	{
		public SupportDetailsDAL( IDBConnectionProvider connectionProvider )
			: base( connectionProvider )
		{

		}

		#region Public Methods

		public DataTable GetSupportDetails( int supportID )
		{
			return Procs.GetDataTable( this.ConnectionProvider, true, "SIGN_GetSupportDetails",
				"@ID", supportID );
		}

		public void Save( SupportDetails supportDetails )
		{
			// The record to update is picked by supportDetails.ID. LocaleType, Type, Material and
			// BaseType must be non-null since their IDs are read. The second argument is false
			// here, whereas the other provider-based calls pass true.
			Procs.ExecuteNonQuery( this.ConnectionProvider, false, "SIGN_UpdateSupport",
				"@ID", supportDetails.ID,
				"@LatOffset", supportDetails.LatOffset,
				"@sDesc", supportDetails.Description,
				"@LocaleType", supportDetails.LocaleType.ID,
				"@SideOfSt", supportDetails.SideOfStreet,
				"@Type", supportDetails.Type.ID,
				"@Material", supportDetails.Material.ID,
				"@BaseType", supportDetails.BaseType.ID,
				"@NumLegs", supportDetails.NumberOfLegs,
				"@iLength", supportDetails.Length,
				"@LengthUnit", supportDetails.LengthUnit,
				"@sSize", supportDetails.Size,
                "@Memo", supportDetails.Memo,
                "@PayCode", supportDetails.PayCode,
				"@Status", supportDetails.Status,
				"@LogJobNum", supportDetails.LogJobNumber
				);
		}

		public void UpdateForNewSign( int supportID )
		{
			throw new NotImplementedException();
		}

		#endregion

		#region Private Methods
		#endregion
	}
}
