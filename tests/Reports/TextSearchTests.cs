using System.Collections.Generic;
using System.Linq;
using C1.Win.Interop;
using System.Threading;
using C1.Win.BeldaTor;
using Xunit;

namespace Tests.Reports
{
	public class TextSearchTests
	{
		/// <summary>
		/// Thirty paragraphs on a 400 x 300 page with 20 px margins run over several pages. Only
		/// paragraph 25 holds the whole word "Needle"; every other one holds "needles".
		/// </summary>
		class ParagraphsSource : BeldaTorSource
		{
			protected override BeldaTor CreateDocument()
			{
				var doc = new BeldaTor();
				doc.PageSettings = new C1PageSettings { Width = 400, Height = 300, LeftMargin = 20, TopMargin = 20, RightMargin = 20, BottomMargin = 20 };
				for (int i = 0; i < 30; i++)
					doc.Body.Children.Add(new RenderParagraph(i == 25 ? "the Needle here" : "Line " + i + " needles"));
				return doc;
			}
		}

		class Highlighter : IC1HighlightingManager
		{
			readonly C1TextSearchManager _manager;

			public Highlighter(C1TextSearchManager manager)
			{
				_manager = manager;
			}

			public IList<C1FragmentHighlight> GetFragmentHighlight(RenderFragment fragment)
			{
				var result = new List<C1FragmentHighlight>();
				_manager.GetFragmentHighligh(result, fragment, new C1HighlightAttrs { BackColor = System.Drawing.Color.Yellow }, new C1HighlightAttrs { BackColor = System.Drawing.Color.Yellow });
				return result;
			}
		}

		[Fact]
		public void WholeWordSearchFindsTheWordsPageAndBox()
		{
			var source = new ParagraphsSource();
			source.Generate();
			using (var manager = new C1TextSearchManager(source))
			using (var done = new ManualResetEventSlim())
			{
				FindActionCompletedEventArgs result = null;
				manager.FindActionCompleted += (s, e) => { result = e; done.Set(); };
				// A whole-word search that ignores case: it must match "Needle" and skip every
				// "needles".
				manager.FindStartAsync(0, SearchScope.WholeDocument, new C1FindTextParams("needle", true, false), false);
				// The result arrives through the event, so wait for it with a 10 s limit instead
				// of hanging.
				Assert.True(done.Wait(10000));

				C1FoundPosition found = result.Position;
				// The match is looked up by its own page index, because paragraph 25 need not be
				// on page 0.
				C1Page page = source.Document.Pages[found.GetPage().PageIndex];
				RenderFragment line = page.Fragments.First(f => ((RenderTextFragment)f).GetText() == "the Needle here");
				Assert.Equal("Needle", found.GetText());
				var range = (C1TextBlockRange)found.GetFragmentRange(line);
				// "Needle" starts at character 4 of "the Needle here".
				Assert.Equal(4, range[0].StartPosition);
				Assert.True(found.GetStart().PageCoords.GetBounds().Left > line.Bounds.Left);
				Assert.Equal(line.Bounds.Top, found.GetEnd().PageCoords.GetBounds().Top);

				// The page draws the match's highlight behind its text.
				var highlighter = new Highlighter(manager);
				Rect box = found.GetStart().PageCoords.GetBounds();
				using (var bmp = new System.Drawing.Bitmap((int)page.PageWidth, (int)page.PageHeight))
				{
					using (var g = System.Drawing.Graphics.FromImage(bmp))
						page.Draw(new C1.Win.BeldaTor.Util.C1Graphics(g), new Point(), null, highlighter, DrawAttrs.Whiten);
					// One pixel inside the match's top left corner must show the highlight colour,
					// not the whitened page.
					Assert.Equal(System.Drawing.Color.Yellow.ToArgb(), bmp.GetPixel((int)box.Left + 1, (int)box.Top + 1).ToArgb());
				}

				// Reset so the wait below sees the second completion, not the first.
				done.Reset();
				manager.FindNextAsync(found, false);
				Assert.True(done.Wait(10000));
				// There is no further whole-word match, so the next find reports a null position.
				Assert.Null(result.Position);
			}
		}
		[Fact]
		public void HitPointsSelectAWordAndTheTextBetweenThem()
		{
			var source = new ParagraphsSource();
			source.Generate();
			C1Page page = source.Document.Pages[0];
			RenderFragment first = page.Fragments[0], second = page.Fragments[1];
			// A point 1 px inside a fragment's top left corner lands on its first character.
			HitTestInfo a = page.HitTest(null, new C1.Win.Interop.Point(first.Bounds.Left + 1, first.Bounds.Top + 1));
			HitTestInfo b = page.HitTest(null, new C1.Win.Interop.Point(second.Bounds.Left + 1, second.Bounds.Top + 1));

			Assert.Equal(PageArea.PageBody, a.PageArea);
			Assert.Equal("Line", source.GetWordDocumentRange(a.TextPosition, null).GetText());
			// The ends are given in reverse order. The text still comes out in document order and
			// includes "L", the character at the later point.
			Assert.Equal("Line 0 needles" + System.Environment.NewLine + "L", source.GetDocumentRange(b.TextPosition, a.TextPosition, null).GetText());
		}
	}
}
