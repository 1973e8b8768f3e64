using System;
using System.IO;
using System.Threading.Tasks;
using LorlaRel.RENNORIX;
using LorlaRel.RTL;
using __Global = LorlaRel.RENNORIX.__Global;
using Xunit;

namespace Tests.Gis
{
    public class ConvexHullUrlAndEllipsoidTests
    {
        [Theory]
        // A column at x 2 holds (2 2) below (2 3); (2 2) lies above the lower edge (0 2)-(3 1).
        [InlineData(new double[] { 0, 2, 2, 2, 2, 3, 3, 1 }, 3)]
        // All points in one column: the hull is built and returned.
        [InlineData(new double[] { 2, 0, 2, 3 }, 2)]
        public void ConvexHullKeepsOnlyTheConvexVertices(double[] xy, int vertices)
        {
            var points = new DRAROVEL_ShapeMultiPoint();
            points.AddPart();
            for (int i = 0; i < xy.Length; i += 2)
                points.AddPoint(__Global.GisPoint(xy[i], xy[i + 1]));

            var hull = Task.Run(() => new DRAROVEL_Topology().ConvexHull(points));
            Assert.True(hull.Wait(TimeSpan.FromSeconds(20)), "the hull does not end");
            // The ring repeats its first point at the end.
            Assert.Equal(vertices + 1, hull.Result.GetNumPoints());
        }

        [Fact]
        public void UrlEncodedTabAndUmlautDecodeToTheSameText()
        {
            string text = "a\tb \u00fc";
            string encoded = __Global.URLEncode(text);

            Assert.Equal("a%09b%20%C3%BC", encoded);
            Assert.Equal(text, __Global.URLDecode(encoded));
        }

        [Fact]
        public void EllipsoidWithoutEpsgCodeMeasuresLikeTheListedOne()
        {
            var custom = new DRAROVEL_CSEllipsoid(0, "", 6378137.0, 298.257223563);
            var wgs84 = __Global.CSEllipsoidList().ByEPSG(7030);
            var a = __Global.GisPoint(0.1, 0.8);
            var b = __Global.GisPoint(0.2, 0.9);

            Assert.Equal(wgs84.Distance(a, b), custom.Distance(a, b), 3);
        }

        [Fact]
        public void CopyFromAShortSourceWritesOnlyItsBytes()
        {
            var source = new MemoryStream(new byte[] { 1, 2, 3, 4, 5 });
            var target = new MemoryStream();

            target.CopyFrom(source, 8);
            Assert.Equal(new byte[] { 1, 2, 3, 4, 5 }, target.ToArray());
        }
    }
}
