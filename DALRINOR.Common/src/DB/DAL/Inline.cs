using System;
using System.Data;
using System.Data.Common;
namespace DALRINOR.Common.DB.PCL.DAL
{
	using Utils = DALRINOR.Common.DB.PCL.DALUtils.Inline;

	/// <summary>
	/// The same SQL helpers as DALUtils.Inline, under the name the DAL callers use.
	/// </summary>
	public abstract class Inline : Utils
	{
	}
}

namespace DALRINOR.Common.DB.PCL
{
	/// <summary>
	/// Something that works through a connection provider.
	/// </summary>
	public interface IDAL
	{
		IDBConnectionProvider ConnectionProvider { get; }
	}

	/// <summary>
	/// Base of the data-access classes: holds the connection provider they work through.
	/// </summary>
	public abstract class DALBase : IDAL
	{
		protected DALBase(IDBConnectionProvider connectionProvider)
		{
			ConnectionProvider = connectionProvider;
		}

		public IDBConnectionProvider ConnectionProvider { get; }

		/// <summary>
		/// Runs the command on a new connection of the provider: SQL text, or a procedure's name when the type is
		/// StoredProcedure. Returns the rows affected.
		/// </summary>
		public static int ExecuteNonQuery(IDBConnectionProvider connectionProvider, string commandText, CommandType commandType) =>
			commandType == CommandType.StoredProcedure
				? DALUtils.Procs.ExecuteNonQuery(connectionProvider, commandText)
				: DALUtils.Inline.ExecuteNonQuery(connectionProvider, commandText);

		/// <summary>As ExecuteDbTransaction, returning what the work returns.</summary>
		public static T ExecuteDbTransaction<T>(Func<DbTransaction, T> work, IDBConnectionProvider connectionProvider, DbTransaction outerTransaction = null)
		{
			T result = default(T);
			ExecuteDbTransaction(transaction => { result = work(transaction); }, connectionProvider, outerTransaction);
			return result;
		}

		/// <summary>As ExecuteDbTransaction, handing the work four arguments and returning what it returns.</summary>
		public static TResult ExecuteDbTransaction<T1, T2, T3, T4, TResult>(Func<DbTransaction, T1, T2, T3, T4, TResult> work, T1 arg1, T2 arg2, T3 arg3, T4 arg4, IDBConnectionProvider connectionProvider, DbTransaction outerTransaction = null) =>
			ExecuteDbTransaction(transaction => work(transaction, arg1, arg2, arg3, arg4), connectionProvider, outerTransaction);

		/// <summary>
		/// Runs the work inside the caller's transaction when one is given; else in a transaction of its own on
		/// a new connection of the provider, committed when the work ends and rolled back when it throws.
		/// </summary>
		public static void ExecuteDbTransaction(Action<DbTransaction> work, IDBConnectionProvider connectionProvider, DbTransaction outerTransaction = null)
		{
			if (outerTransaction != null)
			{
				work(outerTransaction);
				return;
			}

			using (DbConnection connection = connectionProvider.CreateConnection())
			{
				connection.Open();
				using (DbTransaction transaction = connection.BeginTransaction())
				{
					try
					{
						work(transaction);
						transaction.Commit();
					}
					catch
					{
						transaction.Rollback();
						throw;
					}
				}
			}
		}
	}
}
