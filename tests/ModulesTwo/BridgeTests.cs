using System.Runtime.Serialization;
using VELVATEC.Roadsoft.Bridge;
using VELVATEC.Roadsoft.Core;
using Xunit;

namespace Tests.ModulesTwo
{
	public class BridgeTests
	{
		// The print-screen report takes its inspection subreports from the bridge table (0) of
		// GeneratePrintScreenData and only its roads subreport from the roads table (1); other reports
		// bind no subreports. (The engine's constructor reads the report list from the server, so the
		// engine is made without it.)
		[Fact]
		public void PrintScreenSubreportsReadTheirTables()
		{
			var engine = (BridgeReportEngine)FormatterServices.GetUninitializedObject(typeof(BridgeReportEngine));
			engine.Options = new ReportEngineOptions { ReportID = "PrintScreen" };
			var indexes = engine.SubreportDataSourceIndexes;
			Assert.Equal(8, indexes.Count);
			Assert.Equal(1, indexes["SubRoads"]);
			Assert.All(new[] { "SubInsp", "SubInspDeck", "SubInspCulv", "SubInspSub", "SubInspSuper", "SubInspApproach", "SubInspMisc" },
				name => Assert.Equal(0, indexes[name]));

			engine.Options.ReportID = "InvDetails";
			Assert.Empty(engine.SubreportDataSourceIndexes);
		}
	}
}
