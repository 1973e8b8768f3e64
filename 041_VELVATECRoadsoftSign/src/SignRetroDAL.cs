/*
 * Loads the retro record for one support and sign pair and saves a record back, each through its
 * own stored procedure call on a provider connection.
 */
using System.Data;
using System.Data.Common;
using DALRINOR.Common.DB.PCL;
using VELVATEC.Roadsoft.Sign.PCL.OM;
using VELVATEC.Common.DB.DALUtils;
using DALRINOR.Common.DB.PCL.Extensions;
using DALRINOR.Common.DB.PCL.Extensions.DataTable;

namespace VELVATEC.Roadsoft.Sign
{
	public class SignRetroDAL : DALBase, ISignRetroDAL
	{
		public SignRetroDAL( IDBConnectionProvider connectionProvider )
			: base( connectionProvider )
		{

		}

		#region Public Methods

		public DataTable GetSignRetro( int supportID, int signID )
		{
			return Procs.GetDataTable( this.ConnectionProvider, true, "SIGN_GetSignRetro", 
				"@SupportID", supportID,
				"@SignID", signID );
		}

		/// <summary>
		/// BlanketGroup and ControlGroup must be non-null because their IDs are read here. Each Use
		/// flag is sent along with the year and other values, and the record is identified by
		/// RetroID.
		/// </summary>
		public void Save( SignRetro signRetro )
		{
			Procs.ExecuteNonQuery( this.ConnectionProvider, true, "SIGN_UpdateSignRetro",
				"@ID", signRetro.RetroID, 
				"@BlanketGroupID", signRetro.BlanketGroup.ID,
				"@ControlGroupID", signRetro.ControlGroup.ID,
				"@ESLReplaceYear", signRetro.ESLReplaceYear,
				"@IsControlSign", signRetro.IsControlSign,
				"@OtherField", signRetro.OtherField,
				"@UseBlanket", signRetro.UseBlanketGroup,
				"@UseControl", signRetro.UseControlGroup,
				"@UseESL", signRetro.UseExpectedSignLife,
				"@UseMeasurement", signRetro.UseMeasurement,
				"@UseOther", signRetro.UseOther,
				"@UserReplaceYear", signRetro.UserReplaceYear,
				"@UseVisual", signRetro.UseVisual
				);
		}

		#endregion

		#region Private Methods
		#endregion
	}
}
