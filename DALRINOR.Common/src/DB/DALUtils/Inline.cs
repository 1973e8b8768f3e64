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
	public abstract partial class Inline
	{
		/// <summary>Other names of the helpers (DAL.Inline) derive from it to share its members.</summary>
		protected Inline() { }

		/// <summary>Seconds a command may run when the caller gives no timeout.</summary>
		public const int DefaultTimeout = 30;

		public static int ExecuteNonQuery(IDBConnectionProvider provider, string sql, params object[] args) => ExecuteNonQuery(provider, sql, DefaultTimeout, args);

		public static int ExecuteNonQuery(IDBConnectionProvider provider, string sql, int timeout, params object[] args) =>
			WithConnection(provider, conn => ExecuteNonQuery(conn, sql, timeout, args));

		/// <summary>As the provider overload; newConnection is accepted for the callers that pass it, a provider always gives a new connection.</summary>
		public static int ExecuteNonQuery(IDBConnectionProvider provider, bool newConnection, string sql, params object[] args) =>
			ExecuteNonQuery(provider, sql, args);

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

		/// <summary>The rows that sql reads on the command's connection, inside its transaction if it has one.</summary>
		public static DataTable GetDataTable(DbCommand command, string sql, params object[] args) => Fill(command.Connection, command.Transaction, sql, args);

		/// <summary>The first row of the result, or null when there is none.</summary>
		public static DataRow GetDataRow(IDBConnectionProvider provider, string sql, params object[] args) => FirstRow(GetDataTable(provider, sql, args));

		public static DataRow GetDataRow(DbTransaction transaction, string sql, params object[] args) => FirstRow(GetDataTable(transaction, sql, args));

		/// <summary>Reads the first tableCount results into the tables of a data set (Table, Table1, ...).</summary>
		public static DataSet GetDataSet(IDBConnectionProvider provider, string sql, int tableCount, params object[] args) =>
			WithConnection(provider, conn => GetDataSet(conn, sql, tableCount, args));

		public static DataSet GetDataSet(DbConnection connection, string sql, int tableCount, params object[] args) =>
			FillSet(connection, null, sql, tableCount, args, CommandType.Text);

		public static DataSet GetDataSet(DbTransaction transaction, string sql, int tableCount, params object[] args) =>
			FillSet(transaction.Connection, transaction, sql, tableCount, args, CommandType.Text);

		/// <summary>A reader over the result; the caller disposes it.</summary>
		public static DbDataReader GetDataReader(DbConnection connection, string sql, params object[] args) => GetDataReader(connection, sql, DefaultTimeout, args);

		public static DbDataReader GetDataReader(DbConnection connection, string sql, int timeout, params object[] args) =>
			CreateCommand(connection, null, sql, timeout, args).ExecuteReader();

		public static DbDataReader GetDataReader(DbTransaction transaction, string sql, params object[] args) => GetDataReader(transaction, sql, DefaultTimeout, args);

		public static DbDataReader GetDataReader(DbTransaction transaction, string sql, int timeout, params object[] args) =>
			CreateCommand(transaction.Connection, transaction, sql, timeout, args).ExecuteReader();

		/// <summary>Runs the action on each row of the result.</summary>
		public static void ForDataRows(IDBConnectionProvider provider, string sql, Action<DataRow> action, params object[] args)
		{
			foreach (DataRow row in GetDataTable(provider, sql, args).Rows)
			{
				action(row);
			}
		}

		internal static DataRow FirstRow(DataTable table) => table.Rows.Count > 0 ? table.Rows[0] : null;

		internal static DataTable Fill(DbConnection connection, DbTransaction transaction, string sql, object[] args, CommandType type = CommandType.Text)
		{
			using (DbCommand cmd = CreateCommand(connection, transaction, sql, DefaultTimeout, args, type))
			using (DbDataReader reader = cmd.ExecuteReader())
			{
				var table = new DataTable();
				table.Load(reader);
				return table;
			}
		}

		internal static DataSet FillSet(DbConnection connection, DbTransaction transaction, string sql, int tableCount, object[] args, CommandType type)
		{
			using (DbCommand cmd = CreateCommand(connection, transaction, sql, DefaultTimeout, args, type))
			using (DbDataReader reader = cmd.ExecuteReader())
			{
				var set = new DataSet();
				var names = new string[Math.Max(tableCount, 1)];
				for (int i = 0; i < names.Length; i++)
				{
					names[i] = i == 0 ? "Table" : "Table" + i;
				}

				set.Load(reader, LoadOption.OverwriteChanges, names);
				return set;
			}
		}

		internal static T WithConnection<T>(IDBConnectionProvider provider, Func<DbConnection, T> action)
		{
			using (DbConnection conn = provider.CreateConnection())
			{
				conn.Open();
				return action(conn);
			}
		}

		internal static DbCommand CreateCommand(DbConnection connection, DbTransaction transaction, string sql, int timeout, object[] args,
			CommandType type = CommandType.Text)
		{
			if (connection.State != ConnectionState.Open)
			{
				connection.Open();
			}

			DbCommand cmd = connection.CreateCommand();
			cmd.CommandText = sql;
			cmd.CommandType = type;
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
