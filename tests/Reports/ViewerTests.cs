using System.Data;
using System.Drawing;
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
			report.DataSource.Recordset = table;
			report.Sections.Detail.Height = 11520; // 8 inches: a page a row
			report.Sections.Detail.Fields.Add(new Field { Text = "Name", Calculated = true, Width = 3000, Height = 300 });

			using (var viewer = new C1FlexViewer { Size = new Size(900, 2200) })
			{
				viewer.DocumentSource = report;
				Assert.Equal(2, report.PageCount);
				using (var bmp = new Bitmap(900, 2200))
				{
					viewer.DrawToBitmap(bmp, new Rectangle(0, 0, 900, 2200));
					// A letter page is 816 px wide (8.5 in at 96 px) and is centred in the client
					// area.
					int left = (viewer.ClientSize.Width - 816) / 2;
					Assert.Equal(Color.White.ToArgb(), bmp.GetPixel(left + 5, Gap + 5).ToArgb());
					// Look for dark text 1 inch in from the page corner, where the margins end.
					Assert.True(DocumentPagesTests.HasDarkPixel(bmp, left + 96, Gap + 96, 80, 15));
					// Page 2 begins below page 1 (1056 px, 11 in) and a second gap.
					Assert.True(DocumentPagesTests.HasDarkPixel(bmp, left + 96, 2 * Gap + 1056 + 96, 80, 15));
				}
			}
		}
	}
}
