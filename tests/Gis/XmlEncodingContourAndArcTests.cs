using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Xunit;

namespace Tests.Gis
{
    public class XmlEncodingContourAndArcTests
    {
        static readonly Assembly kernel = typeof(LorlaRel.RENNORIX.__Global).Assembly;

        class TextCollector : LorlaRel.XML.DRAROVEL_SAXContentHandler
        {
            public readonly StringBuilder Text = new StringBuilder();

            public override void Characters(string _chars)
            {
                // Character data may arrive in several calls, so the pieces are appended.
                Text.Append(_chars);
            }
        }

        [Fact]
        public void XmlDeclaredAsWindows1252ReadsItsEuroSign()
        {
            // Byte 0x80 is the euro sign in Windows-1252 and is not valid UTF-8 on its own, so
            // only the declared encoding yields U+20AC.
            var bytes = Encoding.ASCII.GetBytes("<?xml version=\"1.0\" encoding=\"Windows-1252\"?><a>1")
                .Concat(new byte[] { 0x80 }).Concat(Encoding.ASCII.GetBytes("</a>")).ToArray();
            var handler = new TextCollector();
            handler.LoadFromStream(new MemoryStream(bytes));
            Assert.Equal("1\u20AC", handler.Text.ToString());
        }

        [Fact]
        public void ContourSegmentsAreFoundByTheXOfTheirLastNode()
        {
            Type levelType = kernel.GetType("Internal.ContourLevel", true);
            Type segmentType = kernel.GetType("Internal.ContourSegment", true);
            object level = Activator.CreateInstance(levelType, 5.0);
            foreach (double x in new[] { 1.0, 3.0, 2.0 })
            {
                object segment = Activator.CreateInstance(segmentType, 5.0);
                segmentType.GetMethod("AddSegment").Invoke(segment, new object[] { 0.0, x, x, x, false });
                levelType.GetMethod("AddContour").Invoke(level, new[] { segment });
            }
            // Segments were added with x 1, 3, 2. The expected 1 is where x = 2 falls when they
            // are sorted by x. Its place in insertion order would be 2.
            Assert.Equal(1, levelType.GetMethod("FindContour").Invoke(level, new object[] { 2.0, 2.0 }));
        }

        [Fact]
        public void AnArcThroughZeroHasTheAreaOfTheSameArcTurned()
        {
            Type arcType = kernel.GetType("Internal.CircularArc", true);
            MethodInfo setUp = arcType.GetMethod("SetUp");
            PropertyInfo area = arcType.GetProperty("Area");
            var center = LorlaRel.RENNORIX.__Global.GisPoint(0, 0);
            object wrapping = Activator.CreateInstance(arcType);
            // 7π/4 to π/4 crosses zero and spans π/2, the same radius and span as π/4 to 3π/4
            // below.
            setUp.Invoke(wrapping, new object[] { 2.0, center, 7 * Math.PI / 4, Math.PI / 4, false });
            object turned = Activator.CreateInstance(arcType);
            setUp.Invoke(turned, new object[] { 2.0, center, Math.PI / 4, 3 * Math.PI / 4, false });
            Assert.Equal((double)area.GetValue(turned), (double)area.GetValue(wrapping), 9);
        }
    }
}
