using System.Data;
using System.Data.Common;
using DALRINOR.Common.DB.PCL;
using VELVATEC.Roadsoft.PointPMark;
using Xunit;

namespace Tests.ModulesOne
{
	public class PointPMarkTests
	{
		private class CountingProvider : IDBConnectionProvider
		{
			public int Created;
			public string ADONETConnectionString => "counting";
			public string Database => "counting";
			public SqlImplementation Implementation => SqlImplementation.SqlServer;
			public ISQLLanguageService LanguageService => null;
			public DbConnection CreateConnection()
			{
				Created++;
				return new PlainConnection();
			}
		}

		private class PlainConnection : DbConnection
		{
			private ConnectionState _State = ConnectionState.Closed;
			public override string ConnectionString { get; set; } = "counting";
			public override string Database => "counting";
			public override string DataSource => "counting";
			public override string ServerVersion => "0";
			public override ConnectionState State => _State;
			public override void ChangeDatabase(string databaseName) { }
			public override void Close() => _State = ConnectionState.Closed;
			public override void Open() => _State = ConnectionState.Open;
			protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) => throw new System.NotSupportedException();
			protected override DbCommand CreateDbCommand() => throw new System.NotSupportedException();
		}

		[Fact]
		public void SharedConnectionOpensForTheFirstUserAndClosesAfterTheLast()
		{
			var provider = new CountingProvider();

			DALUtilsAsync.IncrementConnectionUser(provider);
			DbConnection shared = DALUtilsAsync.CurrentConnection;
			DALUtilsAsync.IncrementConnectionUser(provider);

			Assert.Equal(1, provider.Created);
			Assert.Same(shared, DALUtilsAsync.CurrentConnection);
			Assert.Equal(ConnectionState.Open, shared.State);

			DALUtilsAsync.DecrementConnectionUser();
			Assert.Equal(ConnectionState.Open, shared.State);

			DALUtilsAsync.DecrementConnectionUser();
			Assert.Equal(ConnectionState.Closed, shared.State);
			Assert.Null(DALUtilsAsync.CurrentConnection);
		}
	}
}
