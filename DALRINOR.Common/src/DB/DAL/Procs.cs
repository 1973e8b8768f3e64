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
	}
}
