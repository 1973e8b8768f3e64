using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace DALRINOR.Common.DB.PCL.DALUtils
{
	/// <summary>
	/// Runs stored procedures on a connection provider, an open connection or a transaction;
	/// parameters are name and value pairs as for Inline.
	/// </summary>
	public abstract partial class Procs
	{
		/// <summary>Other names of the helpers (DAL.Procs) derive from it to share its members.</summary>
		protected Procs() { }

		private const CommandType Proc = CommandType.StoredProcedure;

		/// <summary>Runs the procedure on a prepared command, adding the pairs to the parameters it already has.</summary>
		public static int ExecuteNonQuery(DbCommand command, string procedureName, params object[] args)
		{
			command.CommandType = Proc;
			command.CommandText = procedureName;
			for (int i = 0; args != null && i + 1 < args.Length; i += 2)
			{
				DbParameter parm = command.CreateParameter();
				parm.ParameterName = (string)args[i];
				parm.Value = args[i + 1] ?? DBNull.Value;
				command.Parameters.Add(parm);
			}

			return command.ExecuteNonQuery();
		}

		public static int ExecuteNonQuery(IDBConnectionProvider provider, string procedureName, params object[] args) =>
			Inline.WithConnection(provider, conn => ExecuteNonQuery(conn, procedureName, args));

		/// <summary>As the provider overload; newConnection is accepted for the callers that pass it, a provider always gives a new connection.</summary>
		public static int ExecuteNonQuery(IDBConnectionProvider provider, bool newConnection, string procedureName, params object[] args) =>
			ExecuteNonQuery(provider, procedureName, args);

		public static int ExecuteNonQuery(DbConnection connection, string procedureName, params object[] args) => Run(connection, null, procedureName, Inline.DefaultTimeout, args, cmd => cmd.ExecuteNonQuery());

		public static int ExecuteNonQuery(DbTransaction transaction, string procedureName, params object[] args) => Run(transaction.Connection, transaction, procedureName, Inline.DefaultTimeout, args, cmd => cmd.ExecuteNonQuery());

		/// <summary>Runs the procedure with output parameters besides the pairs; their values are set when it returns.</summary>
		public static int ExecuteNonQueryWithOutput(IDBConnectionProvider provider, string procedureName, IEnumerable<IDbDataParameter> outputs, params object[] args) =>
			Inline.WithConnection(provider, conn => ExecuteNonQueryWithOutput(conn, null, procedureName, outputs, args));

		public static int ExecuteNonQueryWithOutput(DbConnection connection, string procedureName, IEnumerable<IDbDataParameter> outputs, params object[] args) =>
			ExecuteNonQueryWithOutput(connection, null, procedureName, outputs, args);

		public static int ExecuteNonQueryWithOutput(DbTransaction transaction, string procedureName, IEnumerable<IDbDataParameter> outputs, params object[] args) =>
			ExecuteNonQueryWithOutput(transaction.Connection, transaction, procedureName, outputs, args);

		private static int ExecuteNonQueryWithOutput(DbConnection connection, DbTransaction transaction, string procedureName, IEnumerable<IDbDataParameter> outputs, object[] args) =>
			Run(connection, transaction, procedureName, Inline.DefaultTimeout, args, cmd =>
			{
				foreach (var output in outputs)
				{
					cmd.Parameters.Add(output);
				}

				return cmd.ExecuteNonQuery();
			});

		public static object GetScalar(IDBConnectionProvider provider, string procedureName, params object[] args) =>
			Inline.WithConnection(provider, conn => GetScalar(conn, procedureName, args));

		/// <summary>As the provider overload; newConnection is accepted for the callers that pass it, a provider always gives a new connection.</summary>
		public static object GetScalar(IDBConnectionProvider provider, bool newConnection, string procedureName, params object[] args) =>
			GetScalar(provider, procedureName, args);

		public static object GetScalar(DbConnection connection, string procedureName, params object[] args) => Run(connection, null, procedureName, Inline.DefaultTimeout, args, cmd => cmd.ExecuteScalar());

		public static object GetScalar(DbTransaction transaction, string procedureName, params object[] args) => Run(transaction.Connection, transaction, procedureName, Inline.DefaultTimeout, args, cmd => cmd.ExecuteScalar());

		public static DataTable GetDataTable(IDBConnectionProvider provider, string procedureName, params object[] args) =>
			Inline.WithConnection(provider, conn => GetDataTable(conn, procedureName, args));

		/// <summary>As the provider overload; AlwaysUseFullDB is accepted for the callers that pass it, a provider always gives a connection to its database.</summary>
		public static DataTable GetDataTable(IDBConnectionProvider provider, bool AlwaysUseFullDB, string storedProcName, params object[] inputParameters) =>
			GetDataTable(provider, storedProcName, inputParameters);

		public static DataTable GetDataTable(DbConnection connection, string procedureName, params object[] args) => Inline.Fill(connection, null, procedureName, args, Proc);

		public static DataTable GetDataTable(DbTransaction transaction, string procedureName, params object[] args) => Inline.Fill(transaction.Connection, transaction, procedureName, args, Proc);

		/// <summary>The first row of the result, or null when there is none.</summary>
		public static DataRow GetDataRow(IDBConnectionProvider provider, string procedureName, params object[] args) => Inline.FirstRow(GetDataTable(provider, procedureName, args));

		public static DataRow GetDataRow(DbConnection connection, string procedureName, params object[] args) => Inline.FirstRow(GetDataTable(connection, procedureName, args));

		public static DataRow GetDataRow(DbTransaction transaction, string procedureName, params object[] args) => Inline.FirstRow(GetDataTable(transaction, procedureName, args));

		/// <summary>Reads the first tableCount results into the tables of a data set (Table, Table1, ...).</summary>
		public static DataSet GetDataSet(IDBConnectionProvider provider, string procedureName, int tableCount, params object[] args) =>
			Inline.WithConnection(provider, conn => GetDataSet(conn, procedureName, tableCount, args));

		/// <summary>As the provider overload; newConnection is accepted for the callers that pass it, a provider always gives a new connection.</summary>
		public static DataSet GetDataSet(IDBConnectionProvider provider, bool newConnection, string procedureName, int tableCount, params object[] args) =>
			GetDataSet(provider, procedureName, tableCount, args);

		public static DataSet GetDataSet(DbConnection connection, string procedureName, int tableCount, params object[] args) =>
			Inline.FillSet(connection, null, procedureName, tableCount, args, Proc);

		public static DataSet GetDataSet(DbTransaction transaction, string procedureName, int tableCount, params object[] args) =>
			Inline.FillSet(transaction.Connection, transaction, procedureName, tableCount, args, Proc);

		/// <summary>A reader over the result; the caller disposes it.</summary>
		public static DbDataReader GetDataReader(DbConnection connection, string procedureName, params object[] args) => GetDataReader(connection, procedureName, Inline.DefaultTimeout, args);

		public static DbDataReader GetDataReader(DbConnection connection, string procedureName, int timeout, params object[] args) =>
			Inline.CreateCommand(connection, null, procedureName, timeout, args, Proc).ExecuteReader();

		public static DbDataReader GetDataReader(DbTransaction transaction, string procedureName, params object[] args) => GetDataReader(transaction, procedureName, Inline.DefaultTimeout, args);

		public static DbDataReader GetDataReader(DbTransaction transaction, string procedureName, int timeout, params object[] args) =>
			Inline.CreateCommand(transaction.Connection, transaction, procedureName, timeout, args, Proc).ExecuteReader();

		private static T Run<T>(DbConnection connection, DbTransaction transaction, string procedureName, int timeout, object[] args, Func<DbCommand, T> action)
		{
			using (DbCommand cmd = Inline.CreateCommand(connection, transaction, procedureName, timeout, args, Proc))
			{
				return action(cmd);
			}
		}
	}

	/// <summary>
	/// The SQL helpers under the name DAL (DAL.Inline, DAL.Procs).
	/// </summary>
	public static class DAL
	{
		public abstract class Inline : global::DALRINOR.Common.DB.PCL.DALUtils.Inline { }

		public abstract class Procs : global::DALRINOR.Common.DB.PCL.DALUtils.Procs { }

		/// <summary>The rows that sql reads.</summary>
		public static System.Data.DataTable GetDataTable(IDBConnectionProvider provider, string sql, params object[] args) => Inline.GetDataTable(provider, sql, args);

		/// <summary>The first row that sql reads, or null.</summary>
		public static System.Data.DataRow GetDataRow(IDBConnectionProvider provider, string sql, params object[] args) => Inline.GetDataRow(provider, sql, args);
	}

	/// <summary>
	/// The SQL helpers under the name DatabaseAbstractionLayer.
	/// </summary>
	public abstract class DatabaseAbstractionLayer : Inline { }
}
