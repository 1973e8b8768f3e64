using System.Data;
using System.Data.Common;

namespace DALRINOR.Common.DB.PCL.DALUtils
{
	public abstract partial class Inline
	{
		/// <summary>As GetDataTable(transaction, sql, args), with the command timeout in seconds (the framework migration's long queries give one).</summary>
		public static DataTable GetDataTable(DbTransaction transaction, string sql, int timeout, params object[] args)
		{
			using (DbCommand cmd = CreateCommand(transaction.Connection, transaction, sql, timeout, args, CommandType.Text))
			using (DbDataReader reader = cmd.ExecuteReader())
			{
				var table = new DataTable();
				table.Load(reader);
				return table;
			}
		}
	}
}
