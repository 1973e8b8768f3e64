/*
 * Reads the sign library catalog for pickers and image lists. GetLibraryItems builds inline SQL
 * whose derived table selects the matching codes, optionally capped to the most-used ones. The
 * outer query joins back to SIGN_MUTCD for full rows, which are loaded into a DataTable with fixed
 * column types. GetLibraryImageItems hands the work to a stored procedure. Both methods get
 * connections from the provider given to the constructor.
 */
using System.Data;
using DALRINOR.Common.DB.PCL;
using VELVATEC.Roadsoft.Sign.PCL.OM;
using VELVATEC.Common.DB.DALUtils;
using DALRINOR.Common.DB.PCL.Extensions;
using DALRINOR.Common.DB.PCL.Extensions.DataTable;
using DALRINOR.Common.Extensions.PCL;

namespace VELVATEC.Roadsoft.Sign
{
	public class SignLibraryDAL : DALBase, ISignLibraryDAL
	{
		public SignLibraryDAL( IDBConnectionProvider connectionProvider )
			: base( connectionProvider )
		{

		}

		#region Public Methods

		public DataTable GetLibraryItems( string signType, string searchString, int limitRecords )
		{
			// Columns are declared with types before Load, which fills matching columns by name,
			// so this list has to match the outer SELECT list.
			DataTable table = new DataTable();
			table.Columns.Add( "Code", typeof( string ) );
			table.Columns.Add( "Description", typeof( string ) );
			table.Columns.Add( "SignType", typeof( byte ) );
			table.Columns.Add( "FuncCat", typeof( byte ) );
			table.Columns.Add( "BackgroundColor", typeof( byte ) );
			table.Columns.Add( "LegendColor", typeof( byte ) );
			table.Columns.Add( "AuxColor1", typeof( byte ) );
			table.Columns.Add( "AuxColor2", typeof( byte ) );
			table.Columns.Add( "BoldSymbol", typeof( bool ) );
			table.Columns.Add( "SheetShape", typeof( byte ) );
			table.Columns.Add( "SignImage", typeof( byte[] ) );

			string limitTotalRecords = "";
			string orderByStatement = "";

			// A positive limit turns the derived table into a top-N query ordered by sign count
			// descending, then by code. For example, 20 gives " TOP 20", the 20 most-used codes.
			// Zero or a negative value means no cap and no ORDER BY, since SQL Server rejects
			// ORDER BY in a derived table without TOP.
			if( limitRecords > 0 )
			{
				limitTotalRecords  = " TOP " + limitRecords.ToSafeString();
				orderByStatement = " ORDER BY COUNT(dbo.SIGN.MMUTCD)DESC, mut.Code ";
			}

			string codeSearchStr = string.Empty;
			string descSearchStr = string.Empty;

			// Code matching is by prefix and description matching by substring. For example, "R1"
			// gives "R1%" and "%R1%". A null or empty search leaves both values as '', so the "=
			// ''" branches let every code through.
			if ( !searchString.IsNullOrEmpty() )
			{
				codeSearchStr = searchString + "%";
				descSearchStr = "%" + searchString + "%";
			}

			// The LEFT JOIN to SIGN keeps codes no sign uses, and they count as 0 in the ordering.
			// A sign type of 'ALL' turns off the type filter, and the code and description tests
			// are ORed.
			string sql = "SELECT sm.Code, sm.Description, sm.SignType, sm.FuncCat, sm.BackgroundColor, sm.LegendColor, \r\n" +
							"   sm.AuxColor1, sm.AuxColor2, sm.BoldSymbol, sm.SheetShape, sm.SignImage \r\n" +
							"FROM dbo.SIGN_MUTCD sm INNER JOIN (SELECT " + limitTotalRecords + "  mut.Code as i FROM dbo.SIGN_MUTCD mut \r\n" +
							"   LEFT JOIN dbo.SIGN ON mut.Code=dbo.SIGN.MMUTCD \r\n" +
							"   INNER JOIN dbo.zlkSIGN_SignType on dbo.zlkSIGN_SignType.Code = [SignType] \r\n" +
							"WHERE (dbo.zlkSIGN_SignType.Description = @SignType OR @SignType = 'ALL') \r\n" +
							"   AND ((mut.Code like @CodeSearch OR @CodeSearch = '') OR (mut.Description like @DescSearch OR @DescSearch = '')) \r\n" +
							"GROUP BY mut.Code  \r\n" + orderByStatement + " ) AS Code ON sm.Code=Code.i ";

			// Each call opens its own connection, and the using block disposes it even if Load
			// throws.
			using ( var conn = this.ConnectionProvider.CreateConnection() )
			{
				conn.Open();

				using ( var reader = Inline.GetDataReader( conn, sql,
									   "@SignType", signType,
									   "@CodeSearch", codeSearchStr,
									   "@DescSearch", descSearchStr ) )
				{
					table.Load( reader );
				}

				conn.Close();
			}
			
			return table;
		}

		public DataTable GetLibraryImageItems()
		{
			// The procedure receives @Table = 1.
			int TABLE = 1;

			return Procs.GetDataTable( this.ConnectionProvider, true, "SIGN_MUTCD_GetLibraryImageItems",
										"@Table", TABLE );
		}

		#endregion

		#region Private Methods
		#endregion
	}
}
