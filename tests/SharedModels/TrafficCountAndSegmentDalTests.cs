using System;
using System.Linq;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Roadsoft.Shared.TSQL.PCL;
using VELVATEC.Roadsoft.TrafficCount.OM;
using Xunit;
using TrafficCountDAL = VELVATEC.Roadsoft.TrafficCount.OM.DAL;

namespace Tests.SharedModels
{
	public class TrafficCountAndSegmentDalTests
	{
		private sealed class TrafficCountOM : ITrafficCountOMDataAccessLayer
		{
			public IDBConnectionProvider ConnectionProvider { get; set; }
			public IStationDAL Station => null;
			public IStationAADTDAL StationAADTDAL => null;
			public IStationADTDAL StationADTDAL => null;
			public IStationAWDTDAL StationAWDTDAL => null;
			public IStationDetailCountDAL StationDetailCountDAL => null;
			public IStationSummaryCountDAL StationSummaryCountDAL => null;
			public IVehicleClassDAL VehicleClassDAL => null;
			public bool IsMobile => false;
		}

		// An average whose year is changed in the edit dialog is written to the row of the year it was loaded with.
		[Fact]
		public void AverageEditThatChangesTheYearUpdatesTheRowItBeganWith()
		{
			var db = new ScriptedProvider();
			var before = TrafficCountDAL.OMDAL;
			TrafficCountDAL.OMDAL = new TrafficCountOM { ConnectionProvider = db };
			try
			{
				var aadt = new StationAADT(7, 2020, 100, 0m, new DateTime(1900, 1, 1), "Count");
				aadt.BeginEdit();
				Assert.False(aadt.IsDirty());
				aadt.AADTYear = 2021;
				aadt.AADT = 150;
				Assert.True(aadt.IsDirty());
				aadt.EndEdit();

				var awdt = new StationAWDT(7, 2020, 90);
				awdt.BeginEdit();
				awdt.AWDTYear = 2021;
				awdt.EndEdit();

				Assert.Equal(new[] { "TCOUNT_AADTUpdate", "TCOUNT_AWDTUpdate" }, db.Commands.Select(c => c.CommandText));
				Assert.All(db.Commands, c => Assert.Equal(2020, c.Parameters["@Year"].Value));
				Assert.Equal(150, db.Commands[0].Parameters["@AADT"].Value);
			}
			finally
			{
				TrafficCountDAL.OMDAL = before;
			}
		}

		// A segment id with no segment row and no default alias gives no segment and a nameless alias.
		[Fact]
		public void SegmentWithoutRowsGivesNoSegmentAndANamelessAlias()
		{
			var db = new ScriptedProvider();

			Assert.Null(new FrameworkSegmentDAL(db).Retrive(943343));
			Assert.Null(new FWSegmentAliasDAL(db).Retrive(943343).Name);
		}
	}
}
