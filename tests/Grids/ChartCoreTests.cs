using C1.Chart;
using Xunit;

namespace Tests.Grids
{
    public class ChartCoreTests
    {
        [Fact]
        public void SimpleMovingAverageStartsAtThePeriodsLastPoint()
        {
            var calc = new MovingAverageCalculator { Type = MovingAverageType.Simple, Period = 3 };

            calc.Calculate(null, new double[] { 1, 2, 3, 4 });

            // The windows 1,2,3 and 2,3,4 average 2 and 3. With null x, each x is the 0-based
            // index of its window's last point, 2 and 3.
            Assert.Equal(new double[] { 2, 3 }, calc.XVals);
            Assert.Equal(new double[] { 2, 3 }, calc.YVals);
        }

        [Fact]
        public void HitTestDistanceToARectangleUsesTheNearestCornerOrSide()
        {
            var rect = new _Rect(0, 0, 10, 10);

            // The nearest corner is (10, 10), so the distance is √(3² + 4²) = 5.
            Assert.Equal(5.0, MathUtils.Distance(rect, new _Point(13, 14)), 9);
            Assert.Equal(2.0, MathUtils.Distance(rect, new _Point(5, -2)), 9);
            Assert.Equal(0.0, MathUtils.Distance(rect, new _Point(4, 6)), 9);
        }
    }
}
