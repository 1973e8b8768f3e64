using System.Data;
using System.Linq;
using C1.Win.BeldaTor;
using C1.Win.FlexReport;
using Xunit;

namespace Tests.Reports
{
	public class ReportTests
	{
		[Fact]
		public void BindsTheRowsToTheSectionsOnPages()
		{
			var table = new DataTable();
			table.Columns.Add("City");
			table.Columns.Add("Name");
			for (int i = 0; i < 30; i++)
				table.Rows.Add(i < 20 ? "Berlin" : "Paris", "Name" + i);

			var report = new C1FlexReport();
			report.PageSettings = new C1PageSettings { Width = 400, Height = 400, LeftMargin = 20, TopMargin = 20, RightMargin = 20, BottomMargin = 20 };
			report.DataSource.Recordset = table;
			report.Sections.PageHeader.Height = 40;
			report.Sections.PageHeader.Fields.Add(new Field { Text = "Customers", Width = 200, Height = 20 });
			report.Sections.Detail.Height = 20;
			report.Sections.Detail.Fields.Add(new Field { Text = "Name", Calculated = true, Left = 50, Width = 200, Height = 20 });
			var city = new Group { GroupBy = "City" };
			report.Groups.Add(city);
			city.SectionHeader.Height = 20;
			city.SectionHeader.Fields.Add(new Field { Text = "[City]", Calculated = true, Width = 200, Height = 20 });
			report.Generate();

			// 360 high pages: a 40 page header, then 16 bands of 20 (2 group headers + 30 rows = 32 bands)
			Assert.Equal(2, report.PageCount);
			string[] page1 = Texts(report.GetPage(0));
			Assert.Equal(new[] { "Customers", "Berlin", "Name0" }, page1.Take(3));
			Assert.Equal("Name14", page1.Last());
			string[] page2 = Texts(report.GetPage(1));
			Assert.Equal(new[] { "Customers", "Name15" }, page2.Take(2));
			Assert.Equal("Paris", page2[6]);
			Assert.Equal("Name29", page2.Last());
			var name0 = (RenderAreaFragment)report.GetPage(0).Fragments[2];
			Assert.Equal(20 + 40 + 20, name0.Bounds.Top);
			Assert.Equal(50, name0.Children[0].Bounds.Left);
		}

		static string[] Texts(C1Page page)
		{
			return page.Fragments.Cast<RenderAreaFragment>().SelectMany(a => a.Children).Cast<RenderTextFragment>().Select(f => f.GetText()).ToArray();
		}
	}
}
