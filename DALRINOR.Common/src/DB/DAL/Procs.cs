using System.Data.Common;

namespace DALRINOR.Common.DB.PCL.DAL
{
	/// <summary>
	/// The same stored-procedure helpers as DALUtils.Procs, under the name the DAL callers use.
	/// </summary>
	public abstract class Procs : DALUtils.Procs
	{
	}
}

namespace DALRINOR.Common.Extensions.PCL
{
	/// <summary>
	/// Helpers on connections and transactions.
	/// </summary>
	public static class DbExtensions
	{
		/// <summary>A command on the transaction's connection that runs inside the transaction.</summary>
		public static DbCommand CreateCommand(this DbTransaction transaction)
		{
			DbCommand command = transaction.Connection.CreateCommand();
			command.Transaction = transaction;
			return command;
		}

		/// <summary>
		/// A new, not yet opened, connection. ADO.NET commits every command on its own unless the
		/// caller begins a transaction, so the flag (onlyIfExists, as the callers name it) gives the
		/// same plain connection either way.
		/// </summary>
		public static DbConnection CreateConnection(this DALRINOR.Common.DB.PCL.IDBConnectionProvider provider, bool onlyIfExists) => provider.CreateConnection();

		/// <summary>Adds a parameter named name of the given type, with no value yet, to the command.</summary>
		public static DbParameter AddParameter(this DbCommand command, string name, System.Data.DbType type)
		{
			DbParameter parameter = command.CreateParameter();
			parameter.ParameterName = name;
			parameter.DbType = type;
			command.Parameters.Add(parameter);
			return parameter;
		}

		/// <summary>Adds a parameter named name with value (DBNull for null) to the command.</summary>
		public static DbParameter AddParameterWithValue(this DbCommand command, string name, object value)
		{
			DbParameter parameter = command.CreateParameter();
			parameter.ParameterName = name;
			parameter.Value = value ?? System.DBNull.Value;
			command.Parameters.Add(parameter);
			return parameter;
		}
	}
}
