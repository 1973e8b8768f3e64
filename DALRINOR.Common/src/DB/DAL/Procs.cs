using System;
using System.Data;
using System.Data.Common;

namespace DALRINOR.Common.DB.PCL.DAL
{
	/// <summary>
	/// Runs stored procedures; parameters are name and value pairs as for Inline.
	/// </summary>
	public static class Procs
	{
		/// <summary>Runs the procedure on a prepared command, adding the pairs to the parameters it already has.</summary>
		public static int ExecuteNonQuery(DbCommand command, string procedureName, params object[] args)
		{
			command.CommandType = CommandType.StoredProcedure;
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
	}
}

namespace DALRINOR.Common.DB.PCL
{
	/// <summary>
	/// Helpers on connections and transactions.
	/// </summary>
	public static class DbTransactionExtensions
	{
		/// <summary>A command on the transaction's connection that runs inside the transaction.</summary>
		public static DbCommand CreateCommand(this DbTransaction transaction)
		{
			DbCommand command = transaction.Connection.CreateCommand();
			command.Transaction = transaction;
			return command;
		}
	}
}
