using System.ComponentModel;
using C1.Win.BeldaTor;
using C1.Win.ImportServices.ReportExecution4;
using Rect = C1.Win.Interop.Rect;
using Xunit;

namespace Tests.Reports
{
    public class LinkTargetTests
    {
        [Fact]
        public void EncodedHyperlinkTargetsParseBack()
        {
            var page = new C1LinkTargetPage(new SSRSOpenReportAction(new SSRSSessionReportLocation("http://host/ReportServer", "s-1")), 3, new Rect(1, 2.5, 30, 40));
            var bookmark = new C1LinkTarget(new SSRSSortAction("Sort1", SortDirectionEnum.Descending), "top");
            foreach (C1LinkTargetBase target in new C1LinkTargetBase[] { page, bookmark, new C1LinkTargetFile("a.pdf", "print") })
            {
                string s = target.Encode();
                // Every encoded target carries the "CA:" prefix.
                Assert.StartsWith("CA:", s);
                // Parsing gives an equal target, so equality is by value.
                Assert.Equal(target, C1LinkTargetBase.Parse(s));
            }
            // A page target without an action differs from one with an action, so the action
            // counts in equality.
            Assert.NotEqual<C1LinkTargetBase>(page, C1LinkTargetBase.Parse(new C1LinkTargetPage(null, 3, new Rect(1, 2.5, 30, 40)).Encode()));
            // This "CA:" string parses to null rather than throwing.
            Assert.Null(C1LinkTargetBase.Parse("CA:bm90IHhtbA=="));
        }

        [Fact]
        public void CornerRadiusConvertsToAndFromText()
        {
            var converter = TypeDescriptor.GetConverter(typeof(CornerRadius));
            var cr = (CornerRadius)converter.ConvertFrom("4,2");
            // Two numbers set AllX and AllY; All stays null.
            Assert.Equal(new double?[] { null, 4, 2 }, new[] { cr.All, cr.AllX, cr.AllY });
            Assert.Equal("4,2", converter.ConvertToInvariantString(cr));
            // Eight distinct values, so a swapped corner would show; BottomLeftX is the fifth.
            var odd = new CornerRadius(1, 2, 3, 4, 5, 6, 7, 8);
            Assert.Equal(5, ((CornerRadius)converter.ConvertFrom(odd.ToString())).BottomLeftX);
        }
    }
}
