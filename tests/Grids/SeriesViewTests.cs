using Xunit;

namespace Tests.Grids
{
    public class SeriesViewTests
    {
        // A handler of the series collection's change sees the series just added in its view.
        [Fact]
        public void ChangeHandlerSeesTheAddedSeries()
        {
            var collection = new SeriesCollection();
            Assert.Empty(collection.SeriesView);
            int seen = -1;
            collection.CollectionChanged += (s, e) => seen = collection.SeriesView.Count;

            collection.Add(new C1.Win.Chart.Series());

            Assert.Equal(1, seen);
        }
    }
}
