using System.Linq;
using DALRINOR.Entity.Storage;
using DALRINOR.Entity.Storage.TSQL;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Stormwater.OM.PCL;
using Xunit;
using SharedTsqlDAL = DALRINOR.Roadsoft.Shared.TSQL.PCL.DAL;

namespace Tests.SharedModels
{
	public class StormwaterTests
	{
		[Fact]
		public void FlowDirectionListGivesTheStoredValuesAndDescriptions()
		{
			var db = new ScriptedProvider();
			EntityStorageManager.Initialize(new CustomFieldDBContext(db, TsqlLanguageService.Current));
			// The scripted IDs 0 and 2 must come back as stored, gap included, in row order.
			db.Answer.Columns.Add("ID", typeof(int));
			db.Answer.Columns.Add("Description", typeof(string));
			db.Answer.Columns.Add("Abbreviation", typeof(string));
			db.Answer.Rows.Add(0, "Outlet", "Out");
			db.Answer.Rows.Add(2, "Equalizer", "Eq");
			SharedDAL.OM = new SharedTsqlDAL(db, null);

			var directions = new FlowDirectionLookupValue().Values.Cast<FlowDirectionLookupValue>().ToList();

			Assert.Equal(new[] { 0, 2 }, directions.Select(v => v.ID));
			Assert.Equal(new[] { "Outlet", "Equalizer" }, directions.Select(v => v.Description));
			// The last command sent must read the zShared FlowDirection table.
			Assert.Contains("[zShared].[FlowDirection]", db.Commands.Last().CommandText);
		}
	}
}
