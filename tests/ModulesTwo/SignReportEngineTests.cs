using System.Collections.Generic;
using System.Data;
using System.Reflection;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Roadsoft.Core.Reports;
using VELVATEC.Roadsoft.Sign;
using Xunit;

namespace Tests.ModulesTwo
{
	public class SignReportEngineTests
	{
		// A generic field that was never given a label (NULL in SIGN_GenericRef) is offered with an empty label;
		// the sign reports still open.
		[Fact]
		public void UnlabelledGenericFieldDoesNotStopTheReports()
		{
			var db = SignLookupTests.Connect();
			// The layer types are read from the database once per process: the sign's and traffic count's rows as
			// their table holds them (the report list compares with both).
			if (RoadsoftLayerType.Modules.GetByID(20) == null)
				RoadsoftLayerType.Modules.Add(new RoadsoftLayerType { ID = 20, Name = "Sign", LegacyName = "Sign" });
			if (RoadsoftLayerType.Modules.GetByID(27) == null)
				RoadsoftLayerType.Modules.Add(new RoadsoftLayerType { ID = 27, Name = "TrafficCount", LegacyName = "TrafficCount" });
			var labels = new DataTable();
			foreach (var column in new[] { "SignGen1", "SignGen2", "SignGen3", "SignGen4", "SuppGen1", "SuppGen2", "SuppGen3", "SuppGen4" })
				labels.Columns.Add(column);
			labels.Rows.Add("Post ID", null, "Owner", "Crew", "Base", "Depth", null, "Bolt");
			db.AnswerFor = sql => sql.Contains("SIGN_GenericRef") ? labels : null;

			var engine = new SignReportEngine(new ReportEngineSettings());

			var items = typeof(SignReportEngine).GetProperty("UserDefinedSignItems", BindingFlags.Instance | BindingFlags.NonPublic);
			Assert.Equal(new[] { "Post ID", "", "Owner", "Crew" }, (List<string>)items.GetValue(engine));
			items = typeof(SignReportEngine).GetProperty("UserDefinedSuppItems", BindingFlags.Instance | BindingFlags.NonPublic);
			Assert.Equal(new[] { "Base", "Depth", "", "Bolt" }, (List<string>)items.GetValue(engine));
		}
	}
}
