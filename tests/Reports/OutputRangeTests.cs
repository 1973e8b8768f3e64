using System.Collections.Generic;
using C1.Win.BeldaTor;
using Xunit;

namespace Tests.Reports
{
    public class OutputRangeTests
    {
        static List<int> Pages(IEnumerator<int> e)
        {
            var pages = new List<int>();
            while (e.MoveNext())
                pages.Add(e.Current);
            return pages;
        }

        [Fact]
        public void SpansBeyondTheLastPageAreClampedInCountAndWalk()
        {
            var range = new OutputRange("1-3,15,8-15");
            // Page 15 lies beyond the last page, 10, and is dropped. 8-15 is cut to 8-10, so 3 + 3
            // = 6 pages.
            Assert.Equal(new[] { 1, 2, 3, 8, 9, 10 }, Pages(range.GetEnumerator(1, 10)));
            Assert.Equal(6, range.GetPageCount(1, 10));
            // Only positions 0 to 5 exist, so position 6 gives -1.
            Assert.Equal(-1, range.GetPage(6, 1, 10));
            var inverted = new OutputRange("1-3,15", true);
            // Inverted walks the same clamped set backwards.
            Assert.Equal(new[] { 3, 2, 1 }, Pages(inverted.GetEnumerator(1, 10)));
            Assert.Equal(3, inverted.GetPageCount(1, 10));
        }
    }
}
