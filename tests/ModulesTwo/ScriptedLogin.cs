using System.Data.Common;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Entity.Storage.TSQL;
using Tests.SharedModels;

namespace Tests.ModulesTwo
{
	/// <summary>The user's login, whose connections are the scripted database's.</summary>
	internal class ScriptedLogin : SqlDBConnectionInfo, IDBConnectionProvider
	{
		private readonly ScriptedProvider _Db;
		public ScriptedLogin(ScriptedProvider db) => _Db = db;
		DbConnection IDBConnectionProvider.CreateConnection() => _Db.CreateConnection();
	}
}
