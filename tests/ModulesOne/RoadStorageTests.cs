using System;
using System.Data.Common;
using System.Linq;
using Tests.SharedModels;
using VELVATEC.Roadsoft.Road;
using VELVATEC.Roadsoft.Road.OM;
using Xunit;

namespace Tests.ModulesOne
{
	public class RoadStorageTests
	{
		private static object Parameter(DbCommand command, string name) => command.Parameters.Cast<DbParameter>().Single(p => p.ParameterName == name).Value;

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
			Assert.Equal(new object[] { 0, 5, new DateTime(2027, 6, 1), 3, (short)7, 2 },
				new[] { "@ID", "@SegmentID", "@ScheduledDate", "@SurfaceSubType", "@TreatmentCode", "@ProjectID" }.Select(n => Parameter(save, n)));
			Assert.Equal(1, item.ID);

			dal.Delete(item);
			DbCommand delete = db.Commands.Last();
			Assert.Contains("ROAD_ScheduledMaintenanceDelete", delete.CommandText);
			Assert.Equal(1, Parameter(delete, "@ID"));
		}
	}
}
