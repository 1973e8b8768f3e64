using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using DALRINOR.Common.DB.PCL;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;
using Xunit;

namespace Tests.RoadsoftCore
{
	public class SegmentSplitTests
	{
		/// <summary>A SQL Server stand-in that records each command with its transaction and answers as the test says.</summary>
		private class SplitDatabase : IDBConnectionProvider
		{
			/// <summary>
			/// Commands are listed in the order they are created, so a test can index them by step.
			/// </summary>
			public List<SplitCommand> Commands { get; } = new List<SplitCommand>();
			public List<SplitTransaction> Transactions { get; } = new List<SplitTransaction>();
			/// <summary>
			/// The defaults answer 1 to scalars and non-queries and no rows to readers; each test
			/// overrides only what it checks.
			/// </summary>
			public Func<SplitCommand, object> Scalar { get; set; } = c => 1;
			public Func<SplitCommand, int> NonQuery { get; set; } = c => 1;
			public Func<SplitCommand, DataTable> Rows { get; set; } = c => new DataTable();
			public string ADONETConnectionString => "scripted";
			public string Database => "scripted";
			public SqlImplementation Implementation => SqlImplementation.SqlServer;
			public ISQLLanguageService LanguageService => DALRINOR.Entity.Storage.TSQL.TsqlLanguageService.Current;
			public DbConnection CreateConnection() => new SplitConnection(this);
		}

		/// <summary>
		/// Open and Close only flip the state. Every transaction begun is recorded so a test can
		/// see whether it was committed or rolled back.
		/// </summary>
		private class SplitConnection : DbConnection
		{
			private readonly SplitDatabase _Db;
			private ConnectionState _State = ConnectionState.Closed;
			public SplitConnection(SplitDatabase db) => _Db = db;
			public override string ConnectionString { get; set; } = "scripted";
			public override string Database => "scripted";
			public override string DataSource => "scripted";
			public override string ServerVersion => "0";
			public override ConnectionState State => _State;
			public override void ChangeDatabase(string databaseName) { }
			public override void Close() => _State = ConnectionState.Closed;
			public override void Open() => _State = ConnectionState.Open;

			protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
			{
				var transaction = new SplitTransaction(this);
				_Db.Transactions.Add(transaction);
				return transaction;
			}

			protected override DbCommand CreateDbCommand()
			{
				// The connection is set so that code reading the command's connection gets this
				// one.
				var command = new SplitCommand(_Db) { Connection = this };
				_Db.Commands.Add(command);
				return command;
			}
		}

		private class SplitTransaction : DbTransaction
		{
			private readonly DbConnection _Connection;
			public SplitTransaction(DbConnection connection) => _Connection = connection;
			public bool Committed { get; private set; }
			public bool RolledBack { get; private set; }
			public override IsolationLevel IsolationLevel => IsolationLevel.ReadCommitted;
			protected override DbConnection DbConnection => _Connection;
			public override void Commit() => Committed = true;
			public override void Rollback() => RolledBack = true;
		}

		/// <summary>
		/// Parameters live in a SqlCommand's collection, so SqlParameter objects are accepted. The
		/// indexer reads a value back by name and throws when no parameter has that name.
		/// </summary>
		private class SplitCommand : DbCommand
		{
			private readonly SplitDatabase _Db;
			private readonly SqlCommand _Parameters = new SqlCommand();
			public SplitCommand(SplitDatabase db) => _Db = db;
			public object this[string name] => _Parameters.Parameters[name].Value;
			public override string CommandText { get; set; }
			public override int CommandTimeout { get; set; }
			public override CommandType CommandType { get; set; }
			public override bool DesignTimeVisible { get; set; }
			public override UpdateRowSource UpdatedRowSource { get; set; }
			protected override DbConnection DbConnection { get; set; }
			protected override DbTransaction DbTransaction { get; set; }
			/// <summary>
			/// The transaction is exposed so a test can check which transaction a command ran in.
			/// </summary>
			public DbTransaction InTransaction => DbTransaction;
			protected override DbParameterCollection DbParameterCollection => _Parameters.Parameters;
			public override void Cancel() { }
			public override void Prepare() { }
			public override int ExecuteNonQuery() => _Db.NonQuery(this);
			public override object ExecuteScalar() => _Db.Scalar(this);
			protected override DbParameter CreateDbParameter() => new SqlParameter();
			/// <summary>
			/// An empty table reads as a reader with no rows.
			/// </summary>
			protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) => _Db.Rows(this).CreateDataReader();
		}

		[Fact]
		public void RoadSegmentSplitRunsItsProcedureInACommittedTransactionAndGivesTheNewSegment()
		{
			// The scalar answer is what SplitSegment returns as the new segment's ID.
			var db = new SplitDatabase { Scalar = c => 42 };

			var newID = SharedUtils.SplitSegment(db, 7, 1.25, "Split at Main St");

			Assert.Equal(42, newID);
			var split = Assert.Single(db.Commands);
			Assert.Equal(CommandType.StoredProcedure, split.CommandType);
			Assert.Equal("dbo.ROAD_SegmentSplit", split.CommandText);
			Assert.Equal(7, split["@ID"]);
			Assert.Equal(1.25, split["@MP"]);
			Assert.Equal("Split at Main St", split["@SplitDescription"]);
			var transaction = Assert.Single(db.Transactions);
			Assert.Same(transaction, split.InTransaction);
			Assert.True(transaction.Committed);
		}

		[Fact]
		public void RoadSegmentSplitThatFailsIsRolledBackAndReported()
		{
			// The failure is raised inside the transaction. SplitSegment rethrows it as
			// RSSharedException with the original exception as the inner one.
			var db = new SplitDatabase { Scalar = c => throw new InvalidOperationException("no segment 7") };

			var ex = Assert.Throws<RSSharedException>(() => SharedUtils.SplitSegment(db, 7, 1.25, "x"));

			Assert.Equal("no segment 7", ex.InnerException.Message);
			var transaction = Assert.Single(db.Transactions);
			Assert.False(transaction.Committed);
			Assert.True(transaction.RolledBack);
		}

		[Fact]
		public void SidewalkSplitCutsTheSidewalkAtTheSplitAndCopiesTheRestInFeet()
		{
			var db = new SplitDatabase { Scalar = c => 88 };

			// Segment 5 runs from 1.0 to 1.5 and is split at 1.2 on framework segment 9.
			var newID = SharedUtils.SplitSideWalkSegment(db, 5, 1.0, 1.5, 1.2, 9);

			Assert.Equal(88, newID);
			Assert.Equal(2, db.Commands.Count);
			var cut = db.Commands[0];
			Assert.StartsWith("UPDATE dbo.Sidewalk SET EMP=@MP, Length=@NewLength", cut.CommandText);
			// Mileposts go in as decimals and lengths as whole feet: (1.2 - 1.0) x 5280 = 1056.
			Assert.Equal(new object[] { 5, 9, 1.2m, 1056 }, new[] { cut["@ID"], cut["@FWSegID"], cut["@MP"], cut["@NewLength"] });
			var copy = db.Commands[1];
			Assert.Equal("dbo.Sidewalk_CopySidewalk", copy.CommandText);
			// The rest, from 1.2 to 1.5, is (1.5 - 1.2) x 5280 = 1584 feet.
			Assert.Equal(new object[] { 5, 1.2m, 1.5m, 1584 }, new[] { copy["@ID"], copy["@NewBMP"], copy["@NewEMP"], copy["@NewLength"] });
			Assert.True(Assert.Single(db.Transactions).Committed);
		}

		[Fact]
		public void SidewalkSplitOfASidewalkNotOnTheFrameworkSegmentSplitsNothing()
		{
			// The UPDATE affects no row, so the copy is never run, 0 is returned and the
			// transaction is rolled back.
			var db = new SplitDatabase { NonQuery = c => 0 };

			Assert.Equal(0, SharedUtils.SplitSideWalkSegment(db, 5, 1.0, 1.5, 1.2, 9));

			Assert.Single(db.Commands);
			Assert.True(Assert.Single(db.Transactions).RolledBack);
		}

		[Fact]
		public void RoadShapesAreReadOncePerFrameworkSegmentBeforeTheMapLayersAreOpened()
		{
			var db = new SplitDatabase();

			// the map layers are kernel objects, which the licence check refuses in this build
			Assert.ThrowsAny<Exception>(() => new RoadShapeCreator().CreateRoadShapes(db, new[] { 3, 3, 4 }));

			// IDs 3, 3, 4 give reads for 3 and 4 only, in that order, so a repeated framework
			// segment is read once.
			var reads = db.Commands.Where(c => c.CommandText.Contains("FROM dbo.ROAD_Segment s INNER JOIN RSUser.TTK_FWSeg_FEA shp ON s.FWSegID=shp.ID")).ToList();
			Assert.Equal(new object[] { 3, 4 }, reads.Select(c => c["@FWSegID"]).ToArray());
		}

		[Fact]
		public void PointShapesOfAnAssetTableWithoutUnshapedReferencesAreLeftAlone()
		{
			var db = new SplitDatabase();

			// The read answers with no rows, so there is nothing to shape and no further command
			// follows.
			EntityMirrorPointShapeCreator.CreateShapes(db, "Storm_DrainageStructure", 38, null);

			var read = Assert.Single(db.Commands);
			Assert.Contains("FROM Network.PointReference s", read.CommandText);
			Assert.Contains("LEFT JOIN RSUser.[TTK_Storm_DrainageStructure_FEA] aShp", read.CommandText);
			Assert.Equal(38, read["@LayerTypeID"]);
		}

		[Fact]
		public void SplitDialogTakesTheSplitOnlyStrictlyBetweenBmpAndEmp()
		{
			// no shape: the dialog without its map (a kernel object)
			using (var form = new SegmentSplitForm(null, 1.0, 2.0, 1.5, "Split", 1.0, false, null, null))
			{
				var distance = (NumericUpDown)form.Controls.Find("_DistanceUpDown", true).Single();
				var feet = (CheckBox)form.Controls.Find("_FeetCheckBox", true).Single();
				var ok = form.Controls.Find("_OkButton", true).Single();
				// Starting distance is split minus BMP in miles: 1.5 - 1.0 = 0.5.
				Assert.Equal(0.5m, distance.Value);
				Assert.Equal(1.5, form.SplitMP);

				feet.Checked = true;
				// 1320 feet is 0.25 miles, giving 1.0 + 0.25 = 1.25.
				distance.Value = 1320;
				Assert.Equal(1.25, form.SplitMP);
				Assert.True(ok.Enabled);
				Assert.True(form.ReferenceIsFeet);

				// 5280 feet reaches EMP 2.0, which is not strictly inside, so SplitMP reads -1 and
				// OK is disabled.
				distance.Value = 5280;
				Assert.Equal(-1, form.SplitMP);
				Assert.False(ok.Enabled);
			}

			// Here the split milepost is entered directly, and the description is trimmed when
			// read.
			using (var form = new SegmentSplitForm(null, 1.0, 2.0, 1.5, "Split", string.Empty, true, null, null))
			{
				var mp = (NumericUpDown)form.Controls.Find("_SplitMPUpDown", true).Single();
				mp.Value = 1.75m;
				form.Controls.Find("_DescriptionTextBox", true).Single().Text = " Main St ";
				Assert.Equal(1.75, form.SplitMP);
				Assert.Equal("Main St", form.Description);
				// 1.0 equals BMP, so the split is refused.
				mp.Value = 1.0m;
				Assert.False(form.Controls.Find("_OkButton", true).Single().Enabled);
			}
		}
	}
}
