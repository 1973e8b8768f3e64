using System;
using LorlaRel.RENNORIX;
using Xunit;

namespace Tests.Gis
{
    public class ShapeTests
    {
        /// <summary>
        /// Builds a one-part arc from x,y pairs, so xy must have an even length.
        /// </summary>
        static DRAROVEL_ShapeArc Arc(DRAROVEL_DimensionType dim, params double[] xy)
        {
            var arc = new DRAROVEL_ShapeArc(null, null, false, -1, null, dim);
            arc.AddPart();
            for (int i = 0; i < xy.Length; i += 2)
                arc.AddPoint(__Global.GisPoint(xy[i], xy[i + 1]));
            return arc;
        }

        [Fact]
        public void NearestLineFromAPointEndsAtThatPoint()
        {
            var point = new DRAROVEL_ShapePoint();
            point.AddPart();
            point.AddPoint(__Global.GisPoint(5, 3));
            var arc = Arc(DRAROVEL_DimensionType.XY, 0, 0, 10, 0);
            var line = new DRAROVEL_Line();
            // For (5,3) above the segment (0,0)–(10,0), the distance is 3 and the line runs from
            // the foot (5,0) to the point.
            Assert.Equal(3.0, point.Distance2Shape(arc, ref line), 6);
            Assert.Equal(new[] { 5.0, 0, 5, 3 }, new[] { line.A.X, line.A.Y, line.B.X, line.B.Y });
        }

        [Fact]
        public void AnArcWithoutLoopsKeepsItsPoints()
        {
            var arc = Arc(DRAROVEL_DimensionType.XY, 0, 0, 10, 0, 10, 10);
            // The three points never cross, so all of them remain in part 0.
            var res = new DRAROVEL_Topology().FindAndDeleteLoops(arc, true);
            Assert.Equal(3, res.GetPartSize(0));
        }

        [Fact]
        public void ZAndMOfAStoredPointAreRead()
        {
            // XYZM is used so the arc keeps both Z and M for the read-back.
            var arc = new DRAROVEL_ShapeArc(null, null, false, -1, null, DRAROVEL_DimensionType.XYZM);
            arc.AddPart();
            var p = new DRAROVEL_Point3D { X = 1, Y = 2, Z = 30, M = 4 };
            arc.AddPoint3D(p);
            double x = 0, y = 0, z = 0, m = 0;
            arc.GetPoint3DEx(0, 0, ref x, ref y, ref z, ref m);
            Assert.Equal(new[] { 1.0, 2, 30, 4 }, new[] { x, y, z, m });
        }
    }
}
