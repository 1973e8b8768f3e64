using System.Data;
using System.Data.Common;

namespace DALRINOR.Common.DB.PCL.DALUtils
{
	public abstract partial class Procs
	{
		/// <summary>
		/// Runs a stored procedure (or SQL text, as <paramref name="type"/> says) on an open connection and reads every
		/// result into the tables of a data set; args are name/value pairs.
		/// </summary>
		public static DataSet GetDataSet(DbConnection connection, string procedureName, CommandType type, params object[] args) =>
			Inline.GetDataSet(connection, procedureName, type, args);
	}
}
