namespace DALRINOR.Common.DB.PCL.DALUtils
{
	/// <summary>
	/// Checks and changes the schema of a database.
	/// </summary>
	public interface ISchemaDAL
	{
		bool TableExists(IDBConnectionProvider connectionProvider, string schema, string table);
		void ExecuteSchemaChange(IDBConnectionProvider connectionProvider, string sql);
	}
}

namespace DALRINOR.Common.PCL
{
	/// <summary>
	/// Settings stored per user in the database.
	/// </summary>
	public interface ICTTSettings
	{
		T GetCustomSetting<T>(string key, T def);
		void SetCustomSetting<T>(string key, T value);
	}
}
