using System;
using System.Data;
using System.Linq;
using Tests.SharedModels;
using VELVATEC.Roadsoft.PavementMark.Linear;
using Xunit;

namespace Tests.ModulesOne
{
	/// <summary>The data collection runs of linear pavement markings, on the scripted database.</summary>
	public class LinearMarkCollectionTests
	{
		// The run already stored for today is the current one; no second run is stored.
		[Fact]
		public void CurrentRunIsTodaysStoredRun()
		{
			var runs = new DataTable();
			runs.Columns.Add("ID", typeof(int));
			runs.Columns.Add("CollectionDate", typeof(DateTime));
			runs.Columns.Add("WorkCrew", typeof(string));
			runs.Columns.Add("Notes", typeof(string));
			runs.Rows.Add(7, DateTime.Today, "", "");
			var db = new ScriptedProvider { Answer = runs };

			var run = new DataCollectDAL(db).CurrentOrDefault();

			Assert.Equal(7, run.ID);
			Assert.DoesNotContain(db.Commands, c => c.CommandText.Contains("INSERT"));
		}
	}
}
