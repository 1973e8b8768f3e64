using System.Drawing;
using LorlaRel.RENNORIX;
using Xunit;

namespace Tests.Gis
{
    public class GeometryFactoryAndGridTests
    {
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void CircleThroughARightAngledCornerIsFound(bool in3D)
        {
            // The first two points share Y and the first and third share X.
            double radius = 0, start = 0, stop = 0;
            bool ok;
            double cx, cy;
            if (in3D)
            {
                DRAROVEL_Point3D center = __Global.GisPoint3D(0, 0, 0);
                ok = DRAROVEL_GeometryFactory.GisCircleFrom3Points3D(__Global.GisPoint3D(0, 0, 0), __Global.GisPoint3D(1, 0, 0),
                    __Global.GisPoint3D(0, 1, 0), ref center, ref radius, ref start, ref stop);
                cx = center.X;
                cy = center.Y;
            }
            else
            {
                DRAROVEL_Point center = __Global.GisPoint(0, 0);
                ok = DRAROVEL_GeometryFactory.GisCircleFrom3Points(__Global.GisPoint(0, 0), __Global.GisPoint(1, 0),
                    __Global.GisPoint(0, 1), ref center, ref radius, ref start, ref stop);
                cx = center.X;
                cy = center.Y;
            }
            Assert.True(ok);
            Assert.Equal(0.5, cx, 9);
            Assert.Equal(0.5, cy, 9);
            Assert.Equal(System.Math.Sqrt(0.5), radius, 9);
        }

        [Fact]
        public void CopyRectKeepsColumnsAndRowsOfAWideGrid()
        {
            // Four columns of two rows, read from a source of five columns of three rows.
            var grid = new DRAROVEL_GridClass(4, 2);
            var source = new float[5][];
            for (int x = 0; x < 5; x++)
            {
                source[x] = new float[3];
                for (int y = 0; y < 3; y++)
                    source[x][y] = 10 * x + y;
            }
            grid.CopyRect(new Rectangle(0, 0, 4, 2), source, new Rectangle(0, 0, 4, 2));
            Assert.Equal(31f, grid.Grid[3][1]);
            Assert.Equal(20f, grid.Grid[2][0]);
        }
    }
}
