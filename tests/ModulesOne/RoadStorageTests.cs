using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using Tests.SharedModels;
using VELVATEC.Roadsoft.Road;
using VELVATEC.Roadsoft.Road.OM;
using VELVATEC.Roadsoft.Road.Strategies;
using Xunit;

namespace Tests.ModulesOne
{
	public class RoadStorageTests
	{
		/// <summary>
		/// Single throws when the name is missing or repeated, which fails the test.
		/// </summary>
		private static object Parameter(DbCommand command, string name) => command.Parameters.Cast<DbParameter>().Single(p => p.ParameterName == name).Value;

		/// <summary>The road OM's data layer with only the curve detail storage, on the scripted database.</summary>
		private class CurveDetailStorage : IRoadOMDataAccessLayer
		{
			private readonly ScriptedProvider _Db;
			public CurveDetailStorage(ScriptedProvider db) => _Db = db;
			public IOtherRatingDAL OtherRating => null;
			public DALRINOR.Common.DB.PCL.IDBConnectionProvider ConnectionProvider => _Db;
			public IProjectDAL Project => null;
			public ISegmentDAL Segment => null;
			public ICurveDAL Curve => null;
			/// <summary>
			/// Each read gives a new CurveDetailDAL, and every one works on the same scripted
			/// database as the curve.
			/// </summary>
			public ICurveDetailDAL CurveDetail => new CurveDetailDAL(_Db);
			public IAliasDAL Alias => null;
			public IURCISampleDAL URCISample => null;
			public IURCISampleDataDAL URCISampleData => null;
			public IRoutineMaintenanceDAL RoutineMaintenance => null;
			public IIBRDAL IBR => null;
			public IIBRPresetDAL IBRPreset => null;
			public IADTDAL ADT => null;
			public ILDCRatingDAL LDCRating => null;
			public ISurfaceSubtypeDAL SurfaceSubtype => null;
			public ITreatmentDAL Treatment => null;
			public IScheduledMaintenanceDAL ScheduledMaintenance => null;
			public IHistoryDAL History => null;
			public VELVATEC.Roadsoft.Road.OM.Strategy.IStrategyDALs Strategy => null;
		}

		// A new curve takes the ID after the highest stored one, curve 30 included, so no stored curve is
		// written over.
		[Fact]
		public void NewCurveTakesTheIDAfterEveryStoredCurve()
		{
			var stored = new DataTable();
			stored.Columns.Add("ID", typeof(short));
			stored.Columns.Add("Description", typeof(string));
			// The IDs are shorts, as stored. The highest is 30, so the new curve must get 31.
			stored.Rows.Add((short)29, "Asphalt");
			stored.Rows.Add((short)30, "Concrete");
			var db = new ScriptedProvider { Answer = stored };
			// This is static and shared across tests. It must be set before Save runs.
			DAL.OMDAL = new CurveDetailStorage(db);
			// DEFAULT_CURVE_ID marks the curve as new, so Save has to give it an ID.
			var curve = new Curve { ID = CurveDAL.DEFAULT_CURVE_ID, Description = "Gravel", CurveModel = 1, CurveDetail = new CurveDetail() };
			curve.ModelCurvePopt.Add(new double[] { 1, 12, 4 });

			new CurveDAL(db).Save(curve);

			DbCommand update = db.Commands.Single(c => c.CommandText.Contains("ROAD_Curve_Update"));
			// 30 + 1 = 31. It goes out as a short in the parameter and is also written back into
			// the curve.
			Assert.Equal((short)31, Parameter(update, "@id"));
			Assert.Equal((short)31, curve.ID);
		}

		// A scheduled maintenance item is stored with the columns of the segment's rows and takes the ID the
		// procedure returns; it is deleted by that ID.
		[Fact]
		public void ScheduledMaintenanceSavesItsColumnsAndDeletesByID()
		{
			var db = new ScriptedProvider();
			var dal = new ScheduledMaintenanceDAL(db);
			var item = new ScheduledMaintenance(5)
			{
				ScheduledDate = new DateTime(2027, 6, 1),
				SurfaceSubType = new SurfaceSubtype { ID = 3 },
				Treatment = new Treatment("Overlay", "", 3, 5, 10, 0, 0, 0, false, "", "", 0, 0, 0, 0, 0, 0, false) { ID = 7 },
				ProjectID = 2
			};

			dal.Save(item);
			DbCommand save = db.Commands.Single();
			Assert.Contains("ROAD_ScheduledMaintenanceCreateUpdate", save.CommandText);
			// Boxed values are compared with their types: the treatment code must be a short 7,
			// and the others ints. @ID is 0 for the unsaved item, and 5 is the segment given to
			// the constructor.
			Assert.Equal(new object[] { 0, 5, new DateTime(2027, 6, 1), 3, (short)7, 2 },
				new[] { "@ID", "@SegmentID", "@ScheduledDate", "@SurfaceSubType", "@TreatmentCode", "@ProjectID" }.Select(n => Parameter(save, n)));
			Assert.Equal(1, item.ID);

			dal.Delete(item);
			// The save's command is still in the list, so the delete is the last one, not the only
			// one.
			DbCommand delete = db.Commands.Last();
			Assert.Contains("ROAD_ScheduledMaintenanceDelete", delete.CommandText);
			Assert.Equal(1, Parameter(delete, "@ID"));
		}

		// A stored strategy read by ID or by name is saved already, whether it was optimized or not.
		[Fact]
		public void StoredOptimizedStrategyLoadsAsSaved()
		{
			var row = new DataTable();
			foreach (var column in new (string, Type)[] { ("StrategyID", typeof(int)), ("StrategyName", typeof(string)), ("FilterID", typeof(short)),
				("FilterName", typeof(string)), ("Memo", typeof(string)), ("Years", typeof(int)), ("BaseYear", typeof(int)), ("Inflation", typeof(decimal)),
				("DateRun", typeof(DateTime)), ("Optimized", typeof(bool)), ("Projects", typeof(bool)) })
				row.Columns.Add(column.Item1, column.Item2);
			// Optimized is true, which checks that an optimized row still loads as saved.
			row.Rows.Add(8, "Five year", (short)2, "County roads", "", 5, 2026, 2.5m, new DateTime(2026, 3, 1), true, false);
			// The same one-row answer serves both the load by ID and the load by name.
			var dal = new StrategyDAL(new ScriptedProvider { Answer = row });

			var byID = dal.Load(8);
			var byName = dal.Load("Five year");

			Assert.Equal(8, byID.StrategyID);
			Assert.True(byID.Optimized);
			Assert.False(byID.NewAndUnsaved);
			Assert.Equal(8, byName.StrategyID);
			Assert.False(byName.NewAndUnsaved);
		}

		// A planner project left with no segments is deleted with its road-project link, the link first.
		[Fact]
		public void EmptiedPlannerProjectIsDeletedWithItsLink()
		{
			var db = new ScriptedProvider();
			// PlannerDAL is made by name, with the scripted provider as its constructor argument.
			var dal = (VELVATEC.Roadsoft.Road.OM.Strategy.IPlannerDAL)Activator.CreateInstance(
				typeof(StrategyDAL).Assembly.GetType("VELVATEC.Roadsoft.Road.Strategies.PlannerDAL", true), db);
			var project = new VELVATEC.Roadsoft.Road.OM.Strategy.Planner.Project(1, 12, 2027, 3, 7, 40, 0);

			dal.Save_PlannerProject(new List<VELVATEC.Roadsoft.Road.OM.Strategy.Planner.Project> { project }, 1, false);

			var deletes = db.Commands.Select(c => c.CommandText).ToList();
			int link = deletes.FindIndex(sql => sql.Contains("Planner_Project_Link"));
			// The trailing space keeps this from matching Planner_Project_Link.
			int row = deletes.FindIndex(sql => sql.Contains("DELETE dbo.Planner_Project "));
			// If either delete is missing, FindIndex gives -1 and this fails. So both must run,
			// the link first.
			Assert.True(link >= 0 && link < row);
			Assert.Equal(12, Parameter(db.Commands[link], "@ProjectID"));
			// A deleted project's ID is left at -1.
			Assert.Equal(-1, project.ProjectID);
		}
	}
}
