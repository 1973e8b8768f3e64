/*
 * Reads and saves support default values through stored procedures. No ID is passed, so each call
 * reads or writes the defaults as a whole rather than one support's record.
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
	public class SupportDefaultDAL : DALBase, ISupportDefaultDAL
	{
		public SupportDefaultDAL( IDBConnectionProvider connectionProvider )
			: base( connectionProvider )
		{

		}

		#region Public Methods

		public DataTable GetSupportDefault()
		{
			return Procs.GetDataTable( this.ConnectionProvider, true, "SIGN_GetSupportDefaults" );
		}

		public void Save( SupportDefault supportDefault )
		{
			// LocaleType, Type, Material and BaseType must be non-null because only their IDs are
			// sent. The parameter set matches SupportDetailsDAL.Save, minus @ID and plus
			// @fUseDefaults.
			Procs.ExecuteNonQuery( this.ConnectionProvider, true, "SIGN_UpdateSupportDefaults",
				"@LatOffset", supportDefault.LatOffset,
				"@sDesc", supportDefault.Description,
				"@LocaleType", supportDefault.LocaleType.ID,
				"@SideOfSt", supportDefault.SideOfStreet,
				"@Type", supportDefault.Type.ID,
				"@Material", supportDefault.Material.ID,
				"@BaseType", supportDefault.BaseType.ID,
				"@NumLegs", supportDefault.NumberOfLegs,
				"@iLength", supportDefault.Length,
				"@LengthUnit", supportDefault.LengthUnit,
				"@sSize", supportDefault.Size,
				"@Memo", supportDefault.Memo,
				"@fUseDefaults", supportDefault.UseDefaults,
				"@PayCode", supportDefault.PayCode,
				"@Status", supportDefault.Status,
				"@LogJobNum", supportDefault.LogJobNumber
				);
		}

		#endregion

		#region Private Methods
		#endregion
	}
}
