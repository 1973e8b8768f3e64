using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace DALRINOR.Common.DB.PCL.DALUtils
{
	/// <summary>
	/// Runs SQL text on a connection provider, an open connection or a transaction. Values go as
	/// parameters: args lists name and value pairs ("@ID", 5, "@Name", "x", ...); a single list
	/// argument holding such pairs is read the same way, and null means no parameters.
	/// </summary>
	public static class Inline
	{
		/// <summary>Seconds a command may run when the caller gives no timeout.</summary>
		public const int DefaultTimeout = 30;

		public static int ExecuteNonQuery(IDBConnectionProvider provider, string sql, params object[] args) => ExecuteNonQuery(provider, sql, DefaultTimeout, args);

		public static int ExecuteNonQuery(IDBConnectionProvider provider, string sql, int timeout, params object[] args) =>
			WithConnection(provider, conn => ExecuteNonQuery(conn, sql, timeout, args));

		public static int ExecuteNonQuery(DbConnection connection, string sql, params object[] args) => ExecuteNonQuery(connection, sql, DefaultTimeout, args);

		public static int ExecuteNonQuery(DbConnection connection, string sql, int timeout, params object[] args)
		{
			using (DbCommand cmd = CreateCommand(connection, null, sql, timeout, args))
			{
				return cmd.ExecuteNonQuery();
			}
		}

		public static int ExecuteNonQuery(DbTransaction transaction, string sql, params object[] args) => ExecuteNonQuery(transaction, sql, DefaultTimeout, args);

		public static int ExecuteNonQuery(DbTransaction transaction, string sql, int timeout, params object[] args)
		{
			using (DbCommand cmd = CreateCommand(transaction.Connection, transaction, sql, timeout, args))
			{
				return cmd.ExecuteNonQuery();
			}
		}

		public static object GetScalar(IDBConnectionProvider provider, string sql, params object[] args) =>
			WithConnection(provider, conn => GetScalar(conn, sql, args));

		public static object GetScalar(DbConnection connection, string sql, params object[] args)
		{
			using (DbCommand cmd = CreateCommand(connection, null, sql, DefaultTimeout, args))
			{
				return cmd.ExecuteScalar();
			}
		}

		public static object GetScalar(DbTransaction transaction, string sql, params object[] args)
		{
			using (DbCommand cmd = CreateCommand(transaction.Connection, transaction, sql, DefaultTimeout, args))
			{
				return cmd.ExecuteScalar();
			}
		}

		/// <summary>Reads the result into a table on a connection of its own.</summary>
		public static DataTable GetDataTable(IDBConnectionProvider provider, string sql, params object[] args) =>
			WithConnection(provider, conn => GetDataTable(conn, sql, args));

		/// <summary>
		/// Reads the result into a table on a connection of its own; newConnection is accepted for
		/// the callers that pass it, a provider always gives a new connection.
		/// </summary>
		public static DataTable GetDataTable(IDBConnectionProvider provider, bool newConnection, string sql, params object[] args) =>
			GetDataTable(provider, sql, args);

		public static DataTable GetDataTable(DbConnection connection, string sql, params object[] args) => Fill(connection, null, sql, args);

		public static DataTable GetDataTable(DbTransaction transaction, string sql, params object[] args) => Fill(transaction.Connection, transaction, sql, args);

		/// <summary>The first row of the result, or null when there is none.</summary>
		public static DataRow GetDataRow(IDBConnectionProvider provider, string sql, params object[] args) => FirstRow(GetDataTable(provider, sql, args));

		public static DataRow GetDataRow(DbTransaction transaction, string sql, params object[] args) => FirstRow(GetDataTable(transaction, sql, args));

		private static DataRow FirstRow(DataTable table) => table.Rows.Count > 0 ? table.Rows[0] : null;

		private static DataTable Fill(DbConnection connection, DbTransaction transaction, string sql, object[] args)
		{
			using (DbCommand cmd = CreateCommand(connection, transaction, sql, DefaultTimeout, args))
			using (DbDataReader reader = cmd.ExecuteReader())
			{
				var table = new DataTable();
				table.Load(reader);
				return table;
			}
		}

		private static T WithConnection<T>(IDBConnectionProvider provider, Func<DbConnection, T> action)
		{
			using (DbConnection conn = provider.CreateConnection())
			{
				conn.Open();
				return action(conn);
			}
		}

		private static DbCommand CreateCommand(DbConnection connection, DbTransaction transaction, string sql, int timeout, object[] args)
		{
			if (connection.State != ConnectionState.Open)
			{
				connection.Open();
			}

			DbCommand cmd = connection.CreateCommand();
			cmd.CommandText = sql;
			cmd.CommandTimeout = timeout;
			cmd.Transaction = transaction;

			List<object> pairs = Flatten(args);
			if (pairs.Count % 2 != 0)
			{
				throw new ArgumentException("Parameters must be given as name and value pairs.", nameof(args));
			}

			for (int i = 0; i < pairs.Count; i += 2)
			{
				DbParameter parm = cmd.CreateParameter();
				parm.ParameterName = (string)pairs[i];
				parm.Value = pairs[i + 1] ?? DBNull.Value;
				cmd.Parameters.Add(parm);
			}

			return cmd;
		}

		private static List<object> Flatten(object[] args)
		{
			var pairs = new List<object>();
			if (args == null)
			{
				return pairs;
			}

			// A single list (for example a WhereExpression's Arguments) carries the pairs itself.
			if (args.Length == 1 && args[0] is IEnumerable list && !(args[0] is string))
			{
				foreach (object item in list)
				{
					pairs.Add(item);
				}

				return pairs;
			}

			pairs.AddRange(args);
			return pairs;
		}
	}
}
