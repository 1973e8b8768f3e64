using System.Data;
using System.Data.Common;

namespace DALRINOR.Common.DB.PCL.DALUtils
{
	public abstract partial class Procs
	{
		/// <summary>
		/// Runs a stored procedure on an open connection with the given command timeout (seconds) and reads every
		/// result into the tables of a data set (Table, Table1, ...); a database error is tried again until
		/// <paramref name="attemptCount"/> attempts were made, and the last one is thrown. args are name/value pairs.
		/// </summary>
		public static DataSet GetDataSet(DbConnection connection, string procedureName, int attemptCount, int commandTimeout, params object[] args)
		{
			for (int attempt = 1; ; attempt++)
			{
				try
				{
					using (DbCommand cmd = Inline.CreateCommand(connection, null, procedureName, commandTimeout, args, Proc))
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
				catch (DbException) when (attempt < attemptCount)
				{
				}
			}
		}
	}
}
