using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Reflection;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Roadsoft.Shared.PCL;
using Tests.SharedModels;
using VELVATEC.Roadsoft.Core.Filter;
using VELVATEC.Roadsoft.PointPMark;
using Xunit;

namespace Tests.ModulesOne
{
	public class PointPMarkTests
	{
		/// <summary>
		/// Counts the connections it makes, so a test can prove two users share one. Its
		/// connections open and close without a server.
		/// </summary>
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

		/// <summary>Its first connection cannot open (the server is briefly out of reach); later ones can.</summary>
		private class FlakyProvider : IDBConnectionProvider
		{
			public int Created;
			public string ADONETConnectionString => "flaky";
			public string Database => "flaky";
			public SqlImplementation Implementation => SqlImplementation.SqlServer;
			public ISQLLanguageService LanguageService => null;
			public DbConnection CreateConnection()
			{
				Created++;
				// Only the first connection is unreachable. Created counts every attempt, so the
				// retry gets a PlainConnection that opens.
				return Created == 1 ? new UnreachableConnection() : new PlainConnection();
			}
		}

		/// <summary>
		/// Only Open differs from PlainConnection: it throws, as a server out of reach would.
		/// </summary>
		private class UnreachableConnection : PlainConnection
		{
			public override void Open() => throw new System.InvalidOperationException("server not reachable");
		}

		/// <summary>
		/// Tracks only its open or closed state. Commands and transactions throw
		/// NotSupportedException, so a test that uses it must run no SQL.
		/// </summary>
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
			// Both users join before either leaves. The second must reuse the first one's
			// connection, so Created stays 1.
			DALUtilsAsync.IncrementConnectionUser(provider);

			Assert.Equal(1, provider.Created);
			Assert.Same(shared, DALUtilsAsync.CurrentConnection);
			Assert.Equal(ConnectionState.Open, shared.State);

			// One user is left, so the connection stays open. Only the last decrement closes it
			// and clears CurrentConnection.
			DALUtilsAsync.DecrementConnectionUser();
			Assert.Equal(ConnectionState.Open, shared.State);

			DALUtilsAsync.DecrementConnectionUser();
			Assert.Equal(ConnectionState.Closed, shared.State);
			Assert.Null(DALUtilsAsync.CurrentConnection);
		}

		// When the first attempt to open fails, the retry opens a connection, so the first user
		// works on an open one.
		[Fact]
		public void AFailedFirstOpenIsRetriedWithAnOpenConnection()
		{
			var provider = new FlakyProvider();

			DALUtilsAsync.IncrementConnectionUser(provider);
			// The state is read before the decrement, because the decrement closes and clears the
			// shared connection.
			ConnectionState state = DALUtilsAsync.CurrentConnection.State;
			DALUtilsAsync.DecrementConnectionUser();

			Assert.Equal(ConnectionState.Open, state);
			Assert.Null(DALUtilsAsync.CurrentConnection);
		}

		// A filter on a saved filter and on maintenance joins both tables, each join its own words.
		[Fact]
		public void ASavedFilterJoinStandsApartFromTheMaintenanceJoin()
		{
			// This is static state that every test in the process shares. It is set before the
			// builder is made.
			SharedDAL.OM = new DALRINOR.Roadsoft.Shared.TSQL.PCL.DAL(new ScriptedProvider(), null);
			// The layer types are read from the database once per process: the point marking's row as its table holds it.
			const int layer = 14;
			// The layer list lives for the whole process. Layer 14 is added only when no earlier
			// test has put it there.
			if (RoadsoftLayerType.Modules.GetByID(layer) == null)
				RoadsoftLayerType.Modules.Add(new RoadsoftLayerType { ID = layer, Name = "PointPavementMarking" });
			// Passing true makes a renamed type fail here at once, instead of returning null.
			Type builderType = typeof(DALUtilsAsync).Assembly.GetType("VELVATEC.Roadsoft.PointPMark.PointPavementMarkingFilterBuilder", true);
			var filter = (FilterBuilder)Activator.CreateInstance(builderType);
			var saved = new FilterField(1, "ID", "#SavedFilter", "Saved Filter", FilterFieldType.ClassType, FilterFieldFormat.Whole, 1, false, true, "=,<>", "", "", false);
			var crew = new FilterField(2, "Crew", "PMARK_Maintenance", "Crew", FilterFieldType.ClassType, FilterFieldFormat.Text, 1, false, true, "=,<>", "", "", false);
			filter.CriteriaAdd(saved, "=", new List<string> { "3" }, new List<string> { "3" }, 1);
			filter.CriteriaAdd(crew, "=", new List<string> { "North" }, new List<string> { "North" }, 1);

			string join = (string)builderType.GetMethod("RetrieveRecords_BuildJoinClause", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(filter, null);

			// The join is split on spaces so each check matches a whole word: the saved filter's
			// condition is one word and the maintenance table another.
			Assert.Contains("dbo.PMARK_Point.ID=#SavedFilter.ID", join.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
			Assert.Contains("dbo.PMARK_Maintenance", join.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
		}
	}
}
