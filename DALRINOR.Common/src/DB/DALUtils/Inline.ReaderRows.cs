using System;
using System.Data;
using System.Data.Common;

namespace DALRINOR.Common.DB.PCL.DALUtils
{
	public abstract partial class Inline
	{
		/// <summary>Runs the action on each record of the result while the reader is on it, on a connection of its own.</summary>
		public static void ForDataRows(IDBConnectionProvider provider, string sql, Action<IDataReader> action, params object[] args) =>
			WithConnection(provider, conn =>
			{
				using (DbCommand cmd = CreateCommand(conn, null, sql, DefaultTimeout, args))
				using (DbDataReader reader = cmd.ExecuteReader())
				{
					while (reader.Read())
					{
						action(reader);
					}
				}
				return 0;
			});
	}
}
