using System.Data;
using System.Data.Common;

namespace DALRINOR.Common.DB.PCL.DALUtils
{
	public abstract partial class Procs
	{
		/// <summary>As Inline.GetDataSet of a provider: runs the procedure (or text, as <paramref name="type"/> says) on a new connection.</summary>
		public static DataSet GetDataSet(IDBConnectionProvider provider, string procedureName, CommandType type, params object[] args) =>
			Inline.GetDataSet(provider, procedureName, type, args);

		/// <summary>
		/// Runs a stored procedure on an open connection inside a transaction of the given isolation level
		/// (the report procedures read with ReadUncommitted) and reads every result into the tables of a data
		/// set; args are name/value pairs. The transaction is committed once the results are read.
		/// </summary>
		public static DataSet GetDataSet(DbConnection connection, string procedureName, IsolationLevel isolationLevel, params object[] args)
		{
			if (connection.State != ConnectionState.Open)
			{
				connection.Open();
			}

			using (DbTransaction transaction = connection.BeginTransaction(isolationLevel))
			using (DbCommand cmd = Inline.CreateCommand(connection, transaction, procedureName, Inline.DefaultTimeout, args, Proc))
			{
				var set = new DataSet();
				using (DbDataReader reader = cmd.ExecuteReader())
				{
					while (!reader.IsClosed)
					{
						var table = new DataTable(set.Tables.Count == 0 ? "Table" : "Table" + set.Tables.Count);
						table.Load(reader);
						set.Tables.Add(table);
					}
				}
				transaction.Commit();
				return set;
			}
		}
	}
}
