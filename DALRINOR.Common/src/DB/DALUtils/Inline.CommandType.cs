using System.Data;
using System.Data.Common;

namespace DALRINOR.Common.DB.PCL.DALUtils
{
	public abstract partial class Inline
	{
		/// <summary>
		/// Runs SQL text or a stored procedure (as <paramref name="type"/> says) and reads every result into the
		/// tables of a data set (Table, Table1, ...); args are name/value pairs.
		/// </summary>
		public static DataSet GetDataSet(IDBConnectionProvider provider, string sql, CommandType type, params object[] args) =>
			WithConnection(provider, conn => GetDataSet(conn, sql, type, args));

		public static DataSet GetDataSet(DbConnection connection, string sql, CommandType type, params object[] args)
		{
			using (DbCommand cmd = CreateCommand(connection, null, sql, DefaultTimeout, args, type))
			using (DbDataReader reader = cmd.ExecuteReader())
			{
				var set = new DataSet();
				while (!reader.IsClosed)
				{
					var table = new DataTable(set.Tables.Count == 0 ? "Table" : "Table" + set.Tables.Count);
					table.Load(reader);
					set.Tables.Add(table);
				}
				return set;
			}
		}
	}
}
