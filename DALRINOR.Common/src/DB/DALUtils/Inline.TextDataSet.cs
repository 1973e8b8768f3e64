using System.Data;
using System.Data.Common;

namespace DALRINOR.Common.DB.PCL.DALUtils
{
	public abstract partial class Inline
	{
		/// <summary>Runs SQL text without parameters and reads every result into the tables of a data set.</summary>
		public static DataSet GetDataSet(DbConnection connection, string sql) =>
			GetDataSet(connection, sql, CommandType.Text);
	}
}
