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
			// The first 30 rows are Berlin and the last 10 Paris, already in city order, so
			// grouping by City gives exactly two groups.
			for (int i = 0; i < 40; i++)
				table.Rows.Add(i < 30 ? "Berlin" : "Paris", "Name" + i);

			var report = new C1FlexReport();
			report.DataSource.Recordset = table;
			report.Sections.PageHeader.Height = 720;
			report.Sections.PageHeader.Fields.Add(new Field { Name = "Title", Width = 3000, Height = 300 });
			report.Sections.Detail.Height = 360;
			report.Sections.Detail.Fields.Add(new Field { Text = "Name", Calculated = true, Left = 750, Width = 3000, Height = 300 });
			var city = new Group { GroupBy = "City" };
			report.Groups.Add(city);
			city.SectionHeader.Height = 360;
			city.SectionHeader.Fields.Add(new Field { Text = "[City]", Calculated = true, Width = 3000, Height = 300 });
			((Field)report.Fields["title"]).Text = "Customers";
			report.Generate();

			// letter pages with 1 inch margins leave 864 px (1/96"): a 48 px page header, then 34 bands of 24 px
			Assert.Equal(2, report.PageCount);
			string[] page1 = Texts(report.GetPage(0));
			Assert.Equal(new[] { "Customers", "Berlin", "Name0" }, page1.Take(3));
			// Page 1 holds 35 texts: the title, Berlin, Name0 to Name29, Paris, Name30 and Name31,
			// so Skip(32) leaves the last three.
			Assert.Equal(new[] { "Paris", "Name30", "Name31" }, page1.Skip(32));
			string[] page2 = Texts(report.GetPage(1));
			Assert.Equal(new[] { "Customers", "Name32" }, page2.Take(2));
			Assert.Equal("Name39", page2.Last());
			// Fragment 2 is the first detail band, after the page header and the Berlin header.
			var name0 = (RenderAreaFragment)report.GetPage(0).Fragments[2];
			// 1 inch top margin, then the 720 twip page header (48 px) and the 360 twip Berlin
			// header (24 px).
			Assert.Equal(96 + 48 + 24, name0.Bounds.Top);
			// Left = 750 twips is 50 px, measured inside the band.
			Assert.Equal(50, name0.Children[0].Bounds.Left);
		}

		static string[] Texts(C1Page page)
		{
			return page.Fragments.Cast<RenderAreaFragment>().SelectMany(a => a.Children).Cast<RenderTextFragment>().Select(f => f.GetText()).ToArray();
		}
	}
}
