using DALRINOR.Common.DB.PCL;

namespace DALRINOR.Entity.Storage.TSQL
{
	/// <summary>
	/// The stored records of one entity type on SQL Server: a record set whose statements are written in T-SQL.
	/// </summary>
	public class GenericTSQLDAL<T> : DBSetInternal<T> where T : IEntityModel, new()
	{
		public GenericTSQLDAL(IDBConnectionProvider connectionProvider)
			: base(connectionProvider, TsqlLanguageService.Current) { }
	}
}
