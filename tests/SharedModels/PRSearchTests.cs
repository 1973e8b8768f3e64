using System.Linq;
using DALRINOR.Roadsoft.Shared.TSQL.PCL;
using Xunit;

namespace Tests.SharedModels
{
	public class PRSearchTests
	{
		// Both searches pick their PRs by a parameter, then list each with its name and the jurisdictions and
		// counties of its framework segments (either side), as the control section search lists them.
		[Fact]
		public void PRSearchesListThePRsWithTheirJurisdictions()
		{
			var db = new ScriptedProvider();
			db.Answer.Columns.Add("PRNo", typeof(int));
			db.Answer.Columns.Add("Name", typeof(string));
			db.Answer.Columns.Add("Jurisdiction", typeof(string));
			db.Answer.Columns.Add("County", typeof(string));
			db.Answer.Rows.Add(1234, "US-23", " Ann Arbor (Washtenaw)", "Washtenaw County");
			var dal = new PRDAL(db);

			var byName = dal.SearchByRoadName("US23'");
			var byNumber = dal.SearchByPRNo(1234);

			var nameSearch = db.Commands[0];
			Assert.Contains("INSERT INTO @p SELECT DISTINCT PRNo FROM dbo.ROAD_AliasPR WHERE REPLACE(REPLACE(FullName,'-',''),' ', '') LIKE '%' + @name + '%'", nameSearch.CommandText);
			Assert.Equal("US23'", nameSearch.Parameters["@name"].Value);
			Assert.Contains("f.CityTwpL=own.Code", nameSearch.CommandText);
			Assert.Contains("f.CityTwpR=own.Code", nameSearch.CommandText);
			Assert.Contains("SELECT DISTINCT PRNo FROM dbo.FW_FWSegMst WHERE PRNo=@PRNo", db.Commands[1].CommandText);
			Assert.Equal(1234, db.Commands[1].Parameters["@PRNo"].Value);
			Assert.Equal(new[] { "PRNo", "Name", "Jurisdiction", "County" }, byName.Columns.Cast<System.Data.DataColumn>().Select(c => c.ColumnName));
			Assert.Equal("Washtenaw County", byNumber.Rows[0]["County"]);
		}
	}
}
