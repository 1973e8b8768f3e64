using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.DALUtils;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Entity.Storage;
using DALRINOR.Entity.Storage.SQLite;
using DALRINOR.Entity.Storage.TSQL;
using Tests.SharedModels;
using Xunit;

namespace Tests.EntityStorage
{
	/// <summary>
	/// The table belongs to version 1.9, Lanes to 1.5 and Width to 1.10. The upgrade test depends
	/// on these three versions.
	/// </summary>
	[Table("TestRamp", "dbo"), DBContextUpdate("1.9")]
	public class TestRamp : DatabaseEntity
	{
		[Column("IDCode", SqlDbType.VarChar, 20)]
		public string IDCode { get; set; } = "";

		[Column("Closed", SqlDbType.Bit)]
		public bool Closed { get; set; }

		[Column("Lanes", SqlDbType.Int), DBContextUpdate("1.5")]
		public int Lanes { get; set; }

		[Column("Width", SqlDbType.Int), DBContextUpdate("1.10")]
		public int Width { get; set; }
	}

	[Table("TestRoute", "dbo")]
	public class TestRoute : DatabaseEntity
	{
		[Foreign(CustomEntityRelationshipType.BuiltIn.ONE_TO_MANY_ID_IN_FOREIGN, nameof(Stops), LeafKeyPropertyName = nameof(TestStop.TestRouteID))]
		public List<TestStop> Stops { get; set; } = new List<TestStop>();
	}

	[Table("TestStop", "dbo")]
	public class TestStop : DatabaseEntity
	{
		[Column("TestRouteID", SqlDbType.Int)]
		public int TestRouteID { get; set; }

		[Foreign(CustomEntityRelationshipType.BuiltIn.ONE_TO_MANY_ID_IN_HOST, nameof(Route))]
		public TestRoute Route { get; set; }
	}

	[Collection("EntityStorage")]
	public class DBSetAndInitializerTests
	{
		// A record whose table has a column named like ID... is stored on SQLite, and a column of a stored
		// table is found.
		[Fact]
		public void SQLiteStoresAnIDPrefixedColumnAndFindsAStoredColumn()
		{
			// A random name in the temp folder keeps runs from sharing a database file.
			string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".ldcdb");
			try
			{
				var db = new SQLiteConnectionInfo(file);
				EntityDBInitializer init = EntityDBInitializer.GetOrCreate(typeof(TestRamp), SQLiteLanguageService.Current);
				init.EnsureInitialized();
				Inline.ExecuteNonQuery(db, init.CreateSqlScript);
				EntityStorageManager.Initialize(new CustomFieldDBContext(db, SQLiteLanguageService.Current));

				new DBSet<TestRamp>(db, SQLiteLanguageService.Current).Create(new TestRamp { IDCode = "R-7", Lanes = 2 });

				// The only inserted row is expected to have ID 1.
				Assert.Equal("R-7", Inline.GetScalar(db, "SELECT [IDCode] FROM [dbo.TestRamp] WHERE [ID]=1"));
				Assert.True(init.ColumnExists(db, SQLiteLanguageService.Current, "Lanes"));
			}
			finally
			{
				// Pooled SQLite connections can keep the file open, so the pools are cleared
				// first. Otherwise File.Delete can fail on a locked file.
				System.Data.SQLite.SQLiteConnection.ClearAllPools();
				File.Delete(file);
			}
		}

		[Fact]
		public void FiltersOnACapturedSearchTextAnIdArrayAndANegatedFlag()
		{
			var provider = new RecordingProvider();
			EntityStorageManager.Initialize(new CustomFieldDBContext(provider, TsqlLanguageService.Current));
			var ramps = new DBSet<TestRamp>(provider, TsqlLanguageService.Current);
			string text = "R-";
			int[] lanes = { 2, 3 };
			// Commands recorded during setup are dropped, so indexes 0 to 2 below are the three
			// queries in order.
			provider.Commands.Clear();

			// text and lanes are captured locals, so they must reach the SQL as parameters. Each
			// query numbers its parameters from @w0.
			List<TestRamp> found = ramps.Where(r => r.IDCode.Contains(text));
			found = ramps.Where(r => lanes.Contains(r.Lanes));
			// The negation becomes "[Closed] <> @w0" with true as the value, not a comparison with
			// false.
			found = ramps.Where(r => !r.Closed);

			var selects = provider.Commands.Where(c => c.CommandText.StartsWith("SELECT [dbo].[TestRamp].*")).ToList();
			Assert.Contains("[IDCode] LIKE '%' + @w0 + '%'", selects[0].CommandText);
			Assert.Equal("R-", selects[0].Parameters["@w0"].Value);
			Assert.Contains("[Lanes] IN (@w0, @w1)", selects[1].CommandText);
			Assert.Contains("[Closed] <> @w0", selects[2].CommandText);
			Assert.Equal(true, selects[2].Parameters["@w0"].Value);
		}

		// An upgrade from 1.8 to 1.10 creates the table (1.9) before it adds the 1.10 column, and does not add
		// again the column of 1.5.
		[Fact]
		public void UpgradeOfSetsRunsOnlyNewerChangesInVersionOrder()
		{
			var provider = new RecordingProvider();
			EntityStorageManager.Initialize(new CustomFieldDBContext(provider, TsqlLanguageService.Current));
			var manager = new DBContextManager("Ramps", TsqlLanguageService.Current, new DBSet<TestRamp>(provider, TsqlLanguageService.Current));
			// Cleared so that Commands[0] is the first upgrade statement.
			provider.Commands.Clear();

			// From 1.8 to 1.10, the 1.5 column is older than the start and is skipped, while 1.9
			// and 1.10 run. Versions compare numerically, so 1.10 comes after 1.9, unlike in a
			// string sort.
			manager.EnsureDBContextUpdated(new System.Version(1, 8), new System.Version(1, 10),
				new OpenTransaction(provider.CreateConnection()), out List<DBContextUpdate> updates);

			// Sorted by System.Version so the check does not depend on the order the updates come
			// back in.
			Assert.Equal(new[] { "1.9", "1.10" }, updates.Select(u => u.UpdateAttribute.Version).OrderBy(v => new System.Version(v)));
			Assert.Contains("CREATE TABLE [dbo].[TestRamp]", provider.Commands[0].CommandText);
			Assert.Contains("ADD [Width]", provider.Commands[1].CommandText);
		}

		// Two entities that refer to each other are each walked once from the first.
		[Fact]
		public void WalkOverRelationshipsEndsAtAnEntityAlreadyOnThePath()
		{
			EntityDBInitializer init = EntityDBInitializer.GetOrCreate(typeof(TestRoute), TsqlLanguageService.Current);
			var walked = new List<System.Type>();

			// The callback returns the state unchanged and only records the visit order. TestStop
			// refers back to TestRoute, which is already on the path.
			init.ForInheritanceChainAndForeignRelationships<object>((entity, relationship, state) => { walked.Add(entity.Type); return state; }, null);

			Assert.Equal(new[] { typeof(TestRoute), typeof(TestStop) }, walked);
		}

		public class Segment
		{
			public int? Lanes { get; set; }
		}

		// A record without a value is left out of an enabled range instead of failing the filter.
		[Fact]
		public void RangeLeavesOutARecordWithoutAValue()
		{
			var builder = EntityCriteriaBuilder<object>.Initialize(new Segment());
			var lanes = builder.CriteriaItems.Single();
			lanes.IsEnabled = true;
			lanes.MinValue = 2;
			lanes.MaxValue = 3;
			var applicator = new EntityCriteriaApplicator<object>();
			applicator.ApplyCriteria(builder);

			// The first Segment has no Lanes value (null).
			var kept = applicator.FilterItems(new[] { new Segment(), new Segment { Lanes = 3 } });

			Assert.Equal(new int?[] { 3 }, kept.Select(s => s.Lanes));
		}
	}
}
