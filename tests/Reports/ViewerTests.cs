using System.Data;
using System.Drawing;
using C1.Win.BeldaTor;
using C1.Win.FlexReport;
using C1.Win.FlexViewer;
using Xunit;

namespace Tests.Reports
{
	public class ViewerTests
	{
		const int Gap = 10; // the viewer's space around pages

		[Fact]
		public void ShowsEveryPageOfTheReport()
		{
			var table = new DataTable();
			table.Columns.Add("Name");
			table.Rows.Add("First");
			table.Rows.Add("Second");
			var report = new C1FlexReport();
			report.PageSettings = new C1PageSettings { Width = 300, Height = 200, LeftMargin = 20, TopMargin = 20, RightMargin = 20, BottomMargin = 20 };
			report.DataSource.Recordset = table;
			report.Sections.Detail.Height = 150;
			report.Sections.Detail.Fields.Add(new Field { Text = "Name", Calculated = true, Width = 200, Height = 20 });

			using (var viewer = new C1FlexViewer { Size = new Size(400, 600) })
			{
				viewer.DocumentSource = report;
				Assert.Equal(2, report.PageCount);
				using (var bmp = new Bitmap(400, 600))
				{
					viewer.DrawToBitmap(bmp, new Rectangle(0, 0, 400, 600));
					int left = (viewer.ClientSize.Width - 300) / 2;
					Assert.Equal(Color.White.ToArgb(), bmp.GetPixel(left + 5, Gap + 5).ToArgb());
					Assert.True(DocumentPagesTests.HasDarkPixel(bmp, left + 20, Gap + 20, 80, 15));
					Assert.True(DocumentPagesTests.HasDarkPixel(bmp, left + 20, 2 * Gap + 200 + 20, 80, 15));
				}
			}
		}
	}
}
