using System.Data;
using System.Runtime.Serialization;
using C1.Win.FlexReport;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Sign;
using Xunit;

namespace Tests.ModulesThree
{
	public class SignReportLayoutTests
	{
		// The sign print with neither inspections nor maintenance (its second and third tables empty)
		// prints portrait, shrinks both subreports to nothing and holds the output to one page.
		[Fact]
		public void SignPrintWithoutInspectionsOrMaintenanceKeepsToOnePage()
		{
			// The engine's constructor reads the user field names from the database; the layout
			// step reads only the options and the data set.
			var engine = (SignReportEngine)FormatterServices.GetUninitializedObject(typeof(SignReportEngine));
			engine.Options = new ReportEngineOptions("PrintSign");
			engine.ReportDataSet = new DataSet();
			for (int i = 0; i < 3; i++)
				engine.ReportDataSet.Tables.Add(new DataTable());
			engine.ReportDataSet.Tables[0].Columns.Add("SignID");
			engine.ReportDataSet.Tables[0].Rows.Add("1");

			var report = new C1FlexReport();
			var inspections = new C1FlexReport();
			var maintenance = new C1FlexReport();
			inspections.Layout.CustomHeight = 5000;
			maintenance.Layout.CustomHeight = 5000;
			report.Sections.Detail.Fields.Add(new Field { Name = "SubSignInsp", Subreport = inspections });
			report.Sections.Detail.Fields.Add(new Field { Name = "SubSignMaint", Subreport = maintenance });

			engine.SetupC1ReportCustomLayout(report);

			Assert.Equal(OrientationEnum.Portrait, report.Layout.Orientation);
			Assert.Equal(0, inspections.Layout.CustomHeight);
			Assert.Equal(0, maintenance.Layout.CustomHeight);
			Assert.Equal(1, report.MaxPages);
		}
	}
}
