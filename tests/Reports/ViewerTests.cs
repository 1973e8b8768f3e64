using System.Drawing;
using C1.Win.BeldaTor;
using C1.Win.FlexViewer;
using Xunit;

namespace Tests.Reports
{
	public class ViewerTests
	{
		class TextSource : BeldaTorSource
		{
			protected override BeldaTor CreateDocument()
			{
				var doc = new BeldaTor();
				doc.PageSettings = new C1PageSettings { Width = 300, Height = 200, LeftMargin = 20, TopMargin = 20, RightMargin = 20, BottomMargin = 20 };
				doc.Body.Children.Add(new RenderSection());
				doc.Body.Children.Add(new RenderParagraph("First page"));
				var second = new RenderSection();
				second.Children.Add(new RenderParagraph("Second page"));
				doc.Body.Children.Add(second);
				return doc;
			}
		}

		const int Gap = 10; // the viewer's space around pages

		[Fact]
		public void ShowsEveryPageOfTheSource()
		{
			using (var viewer = new C1FlexViewer { Size = new Size(400, 600) })
			{
				viewer.DocumentSource = new TextSource();
				Assert.Equal(2, viewer.DocumentSource.PageCount);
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
