using System.Reflection;
using C1.Win.C1Chart3D;
using Xunit;

namespace Tests.Charts
{
    public class Chart3DPointSeriesTests
    {
        private const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        [Fact]
        public void ReplacedSeriesKeepsAllOfItsNewPoints()
        {
            var ds = new Chart3DDataSetPoint();
            ds.AddSeries(new[] { new Chart3DPoint(1, 1, 1), new Chart3DPoint(2, 2, 2) });
            var points = new[] { new Chart3DPoint(7, 0, 0), new Chart3DPoint(8, 0, 0), new Chart3DPoint(9, 0, 0) };
            typeof(Chart3DDataSetPoint).GetMethod("ReplaceSeriesPoints", AnyInstance).Invoke(ds, new object[] { 0, points });
            Assert.Equal(9.0, ds.MaxX);
        }

        [Fact]
        public void ClearedSeriesLeaveNoPointsBehind()
        {
            var ds = new Chart3DDataSetPoint();
            ds.AddSeries(new[] { new Chart3DPoint(1, 1, 1), new Chart3DPoint(2, 2, 2) });
            ds.SeriesCollection.Clear();
            var points = (System.Array)typeof(Chart3DDataSet).GetField("PointArray", AnyInstance).GetValue(ds);
            Assert.Empty(points);
        }
    }
}
