using System.Data;
using DALRINOR.Common.DB.PCL;
using VELVATEC.Common.DB.DALUtils;
using VELVATEC.Roadsoft.Sign.PCL.OM;

namespace VELVATEC.Roadsoft.Sign
{
	/// <summary>
	/// Reads the codes of the sign library (SIGN_MUTCD, the table the library DAL reads).
	/// </summary>
	public class MUTCDDAL : DALBase, IMUTCDDAL
	{
		public MUTCDDAL( IDBConnectionProvider connectionProvider )
			: base( connectionProvider )
		{

		}

		public DataTable GetMUTCDs()
		{
			return Inline.GetDataTable( this.ConnectionProvider, "SELECT sm.Code, sm.Description FROM dbo.SIGN_MUTCD sm ORDER BY sm.Code" );
		}

		public DataTable GetMUTCD( string mutcd )
		{
			return Inline.GetDataTable( this.ConnectionProvider, "SELECT sm.Code, sm.Description FROM dbo.SIGN_MUTCD sm WHERE sm.Code = @MUTCD",
				"@MUTCD", mutcd );
		}
	}
}
