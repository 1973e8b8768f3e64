using System.Data;
using System.Data.Common;
using Utils = DALRINOR.Common.DB.PCL.DALUtils.Inline;

namespace DALRINOR.Common.DB.PCL.DAL
{
	/// <summary>
	/// The same SQL helpers as DALUtils.Inline, under the name the DAL callers use.
	/// </summary>
	public static class Inline
	{
		public static int ExecuteNonQuery(IDBConnectionProvider provider, string sql, params object[] args) => Utils.ExecuteNonQuery(provider, sql, args);
		public static int ExecuteNonQuery(IDBConnectionProvider provider, string sql, int timeout, params object[] args) => Utils.ExecuteNonQuery(provider, sql, timeout, args);
		public static int ExecuteNonQuery(DbConnection connection, string sql, params object[] args) => Utils.ExecuteNonQuery(connection, sql, args);
		public static int ExecuteNonQuery(DbConnection connection, string sql, int timeout, params object[] args) => Utils.ExecuteNonQuery(connection, sql, timeout, args);
		public static int ExecuteNonQuery(DbTransaction transaction, string sql, params object[] args) => Utils.ExecuteNonQuery(transaction, sql, args);
		public static int ExecuteNonQuery(DbTransaction transaction, string sql, int timeout, params object[] args) => Utils.ExecuteNonQuery(transaction, sql, timeout, args);
		public static object GetScalar(IDBConnectionProvider provider, string sql, params object[] args) => Utils.GetScalar(provider, sql, args);
		public static object GetScalar(DbConnection connection, string sql, params object[] args) => Utils.GetScalar(connection, sql, args);
		public static object GetScalar(DbTransaction transaction, string sql, params object[] args) => Utils.GetScalar(transaction, sql, args);
		public static DataTable GetDataTable(IDBConnectionProvider provider, string sql, params object[] args) => Utils.GetDataTable(provider, sql, args);
		public static DataTable GetDataTable(IDBConnectionProvider provider, bool newConnection, string sql, params object[] args) => Utils.GetDataTable(provider, newConnection, sql, args);
		public static DataTable GetDataTable(DbConnection connection, string sql, params object[] args) => Utils.GetDataTable(connection, sql, args);
		public static DataTable GetDataTable(DbTransaction transaction, string sql, params object[] args) => Utils.GetDataTable(transaction, sql, args);
		public static DataRow GetDataRow(IDBConnectionProvider provider, string sql, params object[] args) => Utils.GetDataRow(provider, sql, args);
		public static DataRow GetDataRow(DbTransaction transaction, string sql, params object[] args) => Utils.GetDataRow(transaction, sql, args);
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
	}
}
