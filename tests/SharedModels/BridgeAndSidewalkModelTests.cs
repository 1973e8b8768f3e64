using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Entity.Storage;
using DALRINOR.Entity.Storage.TSQL;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Sidewalk.OM.PCL;
using DALRINOR.Roadsoft.Sidewalk.TSQL.PCL;
using VELVATEC.Roadsoft.Bridge.OM;
using Xunit;
using SharedDAL = DALRINOR.Roadsoft.Shared.PCL.SharedDAL;
using SharedTsqlDAL = DALRINOR.Roadsoft.Shared.TSQL.PCL.DAL;

namespace Tests.SharedModels
{
	public class BridgeAndSidewalkModelTests
	{
		/// <summary>
		/// This class serves as both the OM layer and its bridge DAL, so Bridge returns itself. The
		/// transaction is ignored and the same rows are always given.
		/// </summary>
		private sealed class BridgeList : IBridgeOMDataAccessLayer, IBridgeDAL
		{
			public DataTable Rows;
			public IDBConnectionProvider ConnectionProvider { get; set; }
			public IBridgeDAL Bridge => this;
			public IBridgeInspectionDAL BridgeInspection => null;
			public IBridgeMaintenanceDAL BridgeMaintenance => null;
			/// <summary>
			/// The first row is returned whatever ID is asked for.
			/// </summary>
			public DataRow GetBridgeData(int id) => Rows.Rows[0];
			public DataTable GetSelectedBridgeList(SqlTransaction trans) => Rows;
			public void SaveMemo(VELVATEC.Roadsoft.Bridge.OM.Bridge bridge, string memo) { }
		}

		// A bridge whose structure-flared column was never filled in loads with the others, not flared.
		[Fact]
		public void SelectedBridgesLoadWhenStructureFlaredIsEmpty()
		{
			var db = new ScriptedProvider();
			// Lookup reads answer with this one code 0 row.
			db.Answer.Columns.Add("Code", typeof(int));
			db.Answer.Columns.Add("description", typeof(string));
			db.Answer.Rows.Add(0, "Unknown");
			var rows = new DataTable();
			// Every column is typed object, so both DBNull and any value fit.
			foreach (string column in ("ID FWSegID UID StructureNumber StructureID ApproachSpans BridgeMedian DeckArea DeckMembrane " +
				"DeckProtection DeckType DeckWearingSurface DeckWidth Design DesignApproach DesignLoad Facility HistoricalSignificance " +
				"IntersectingFeature InventoryRating InventoryRatingMethod Latitude Longitude Location MaterialApproach MaterialMain Memo MP " +
				"NavigationControl NavClearanceVertical NavClearanceVerticalLiftBridge NavClearanceHorizontal OperatingRatingFed " +
				"OperatingRatingFedMethod OperatingRatingState OperatingRatingStateMethod Owner Posting PostType PRNo RoadName RailType " +
				"RoadWidth ADT ADTYear TruckPct ApproachWidth ApproachSurfType DetourLength HorizontalClearanceLeft HorizontalClearanceRight " +
				"ServiceType ServiceTypeUnder Skew Spans SteelType StructureFlared StructureLength WidthCurbSWLeft WidthCurbSWRight YearBuilt " +
				"YearOverlay YearPainted YearReconstructed BetweenRoads").Split(' '))
				rows.Columns.Add(column, typeof(object));
			// Each row starts all DBNull; only the fields under test are set.
			rows.Rows.Add(rows.NewRow().ItemArray.Select(_ => (object)System.DBNull.Value).ToArray());
			rows.Rows[0]["ID"] = 4;
			rows.Rows[0]["StructureNumber"] = 1201;
			rows.Rows[0]["StructureFlared"] = true;
			// The second row leaves StructureFlared as DBNull, which must load as false.
			rows.Rows.Add(rows.NewRow().ItemArray.Select(_ => (object)System.DBNull.Value).ToArray());
			rows.Rows[1]["ID"] = 5;
			rows.Rows[1]["StructureNumber"] = 1202;
			// This is a static hook, left set after the test.
			VELVATEC.Roadsoft.Bridge.OM.DAL.OMDAL = new BridgeList { ConnectionProvider = db, Rows = rows };

			var bridges = VELVATEC.Roadsoft.Bridge.OM.Bridge.GetSelectedBridges(null);

			Assert.Equal(new[] { 1201, 1202 }, bridges.Select(b => b.StructureNumber));
			Assert.Equal(new[] { true, false }, bridges.Select(b => b.StructureFlared));
		}

		// The sidewalk models on a database that answers the lookups with one "no activity needed" row and
		// every other query with no rows.
		private static ScriptedProvider SidewalkDatabase()
		{
			var db = new ScriptedProvider();
			// Storage and both DALs are set before the lookups are reset, so that the reset
			// rereads them from this database.
			EntityStorageManager.Initialize(new CustomFieldDBContext(db, TsqlLanguageService.Current));
			SharedDAL.OM = new SharedTsqlDAL(db, null);
			App.Application = new SidewalkTests.SidewalkTestApp { OM = new SidewalkTSQLDAL(db) };
			db.Answer.Columns.Add("Code", typeof(int));
			db.Answer.Columns.Add("Description", typeof(string));
			db.Answer.Columns.Add("Abbreviation", typeof(string));
			db.Answer.Rows.Add(0, "No Activity Needed", "None");
			// Queries on "zlk" tables get the one-row Answer, and all others get no rows.
			db.AnswerFor = sql => sql.Contains("zlk") ? null : new DataTable();
			// Lookups cached by an earlier test are dropped so they are read again here.
			DALRINOR.Roadsoft.Sidewalk.OM.PCL.Lookups.ResetLookups();
			// The layer and module types are read from the database once per process: the sidewalk's rows.
			if (RoadsoftLayerType.Modules.GetByID(19) == null)
				RoadsoftLayerType.Modules.Add(new RoadsoftLayerType { ID = 19, Name = "Sidewalk", LegacyName = "Sidewalk" });
			if (!RoadsoftModuleType.Modules.Any(m => m.LayerID == 19))
				RoadsoftModuleType.Modules.Add(new RoadsoftModuleType { ID = 19, Name = "Sidewalk", LayerID = 19 });
			return db;
		}

		// An inspection saved inside the caller's transaction writes its proposed activities in that
		// transaction too, so a rollback takes them back with the inspection.
		[Fact]
		public void InspectionSavedInATransactionWritesItsActivitiesInIt()
		{
			var db = SidewalkDatabase();
			var inspection = new Inspection().DefaultModel(12);
			var transaction = new OpenTransaction(new ScriptedConnection(db));
			// Commands from building the default model are dropped, so only those from Save are
			// checked.
			db.Commands.Clear();

			inspection.Save(transaction);

			var activityCommands = db.Commands.Where(c => c.CommandText.Contains("Sidewalk_InspectionActivity")).ToList();
			Assert.Contains(activityCommands, c => c.CommandText.Contains("INSERT"));
			Assert.All(activityCommands, c => Assert.Same(transaction, c.Transaction));
		}

		// A PR number that matches no road leaves the sidewalk on no road, and it can be set again.
		[Fact]
		public void SidewalkOnAnUnknownPrNumberIsOnNoRoad()
		{
			SidewalkDatabase();
			var sidewalk = new SidewalkModel();

			// Road queries answer with no rows, so this number matches no road.
			sidewalk.AltPRNo = 4711;

			Assert.Equal(PR.NULL_PRNo, sidewalk.AltPRNo);
			// Setting a value again after the reset must not throw.
			sidewalk.AltPRNo = 4712;
		}
	}
}
