using System.Drawing;
using C1.Win.BeldaTor;
using Xunit;

namespace Tests.Reports
{
	public class DocumentPagesTests
	{
		[Fact]
		public void ParagraphsFlowOntoPagesAndDrawTheirText()
		{
			var doc = new BeldaTor();
			// The printable height is 300 - 20 - 20 = 260.
			doc.PageSettings = new C1PageSettings { Width = 400, Height = 300, LeftMargin = 20, TopMargin = 20, RightMargin = 20, BottomMargin = 20 };
			for (int i = 0; i < 30; i++)
				doc.Body.Children.Add(new RenderParagraph("Line " + i));
			doc.Generate();

			double lineHeight = doc.Pages[0].Fragments[0].Bounds.Height;
			// Lines per page is floor(260 / lineHeight). For example, 14 gives 18 per page and
			// ceiling(30 / 18) = 2 pages.
			int perPage = (int)(260 / lineHeight);
			Assert.Equal((30 + perPage - 1) / perPage, doc.Pages.Count);
			Assert.Equal("Line " + perPage, ((RenderTextFragment)doc.Pages[1].Fragments[0]).GetText());
			// The second page starts again at the top margin.
			Assert.Equal(20, doc.Pages[1].Fragments[0].Bounds.Top);

			using (Bitmap bmp = doc.Pages[0].ToImage(96))
			{
				Assert.Equal(400, bmp.Width);
				Assert.True(HasDarkPixel(bmp, 20, 20, 100, (int)lineHeight));
				// Rows 0 to 18 lie in the top margin and hold no text.
				Assert.False(HasDarkPixel(bmp, 0, 0, 400, 19));
			}
		}

		[Fact]
		public void ImageWiderThanThePageIsScaledDownBelowTheText()
		{
			var doc = new BeldaTor();
			doc.PageSettings = new C1PageSettings { Width = 200, Height = 300, LeftMargin = 0, TopMargin = 0, RightMargin = 0, BottomMargin = 0 };
			doc.Body.Children.Add(new RenderParagraph("Text"));
			using (var image = new Bitmap(400, 100))
			{
				// At 96 dpi the image measures 400 page units, twice the 200-unit page width. It
				// is halved to 100 x 50.
				image.SetResolution(96, 96);
				using (Graphics g = Graphics.FromImage(image))
					g.Clear(Color.Black);
				doc.Body.Children.Add(new RenderImage(image));
				doc.Generate();
				RenderFragment f = doc.Pages[0].Fragments[1];
				Assert.Equal(50, f.Bounds.Height);
				using (Bitmap bmp = doc.Pages[0].ToImage(96))
				{
					int top = (int)f.Bounds.Top;
					// Row top + 45 lies inside the 50-high image; row top + 55 lies below it.
					Assert.Equal(Color.Black.ToArgb(), bmp.GetPixel(190, top + 45).ToArgb());
					Assert.Equal(Color.White.ToArgb(), bmp.GetPixel(100, top + 55).ToArgb());
				}
			}
		}

		/// <summary>
		/// Brightness under 0.5 counts as dark. The box covers x0 to x0 + w - 1 and y0 to y0 + h -
		/// 1.
		/// </summary>
		internal static bool HasDarkPixel(Bitmap bmp, int x0, int y0, int w, int h)
		{
			for (int x = x0; x < x0 + w; x++)
				for (int y = y0; y < y0 + h; y++)
					if (bmp.GetPixel(x, y).GetBrightness() < 0.5f)
						return true;
			return false;
		}
	}
}
