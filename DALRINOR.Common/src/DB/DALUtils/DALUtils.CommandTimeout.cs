using System.Data;
using System.Data.Common;

namespace DALRINOR.Common.DB.PCL.DALUtils
{
	/// <summary>
	/// The forms of the helpers that take the command timeout in seconds before the name/value pairs, as the
	/// framework migration and the MIRE exports call them.
	/// </summary>
	public abstract partial class Inline
	{
		/// <summary>
		/// The timeout is the command timeout in seconds. The remaining arguments are the
		/// name/value pairs of the parameters.
		/// </summary>
		public static DataTable GetDataTable(IDBConnectionProvider provider, string sql, int timeout, params object[] args) =>
			WithConnection(provider, conn => FillWithTimeout(conn, null, sql, timeout, args, CommandType.Text));

		/// <summary>
		/// The command runs on the transaction's connection and inside the transaction. The caller
		/// keeps ownership of both.
		/// </summary>
		public static DataTable GetDataTable(DbTransaction transaction, string sql, int timeout, params object[] args) =>
			FillWithTimeout(transaction.Connection, transaction, sql, timeout, args, CommandType.Text);

		public static object GetScalar(IDBConnectionProvider provider, string sql, int timeout, params object[] args) =>
			WithConnection(provider, conn =>
			{
				using (DbCommand cmd = CreateCommand(conn, null, sql, timeout, args))
				{
					return cmd.ExecuteScalar();
				}
			});

		internal static DataTable FillWithTimeout(DbConnection connection, DbTransaction transaction, string sql, int timeout, object[] args, CommandType type)
		{
			// The reader is loaded in full before the reader and the command are disposed, so the
			// returned table doesn't depend on either.
			using (DbCommand cmd = CreateCommand(connection, transaction, sql, timeout, args, type))
			using (DbDataReader reader = cmd.ExecuteReader())
			{
				var table = new DataTable();
				table.Load(reader);
				return table;
			}
		}
	}

	public abstract partial class Procs
	{
		public static int ExecuteNonQuery(IDBConnectionProvider provider, string procedureName, int timeout, params object[] args) =>
			Inline.WithConnection(provider, conn => Run(conn, null, procedureName, timeout, args, cmd => cmd.ExecuteNonQuery()));

		public static int ExecuteNonQuery(DbTransaction transaction, string procedureName, int timeout, params object[] args) =>
			Run(transaction.Connection, transaction, procedureName, timeout, args, cmd => cmd.ExecuteNonQuery());

		/// <summary>
		/// The procedure name goes through the same fill as inline text, with Proc as its command
		/// type.
		/// </summary>
		public static DataTable GetDataTable(IDBConnectionProvider provider, string procedureName, int timeout, params object[] args) =>
			Inline.WithConnection(provider, conn => Inline.FillWithTimeout(conn, null, procedureName, timeout, args, Proc));
	}
}
