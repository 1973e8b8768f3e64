using System.IO;
using System.Linq;
using LorlaRel.RENNORIX;
using Xunit;

namespace Tests.Gis
{
    public class BufferedStreamAndTwkbTests
    {
        /// <summary>
        /// Adds a new part to the shape and fills it from x,y pairs, so xy must have an even
        /// length.
        /// </summary>
        static T Ring<T>(T shp, params double[] xy) where T : DRAROVEL_Shape
        {
            shp.AddPart();
            for (int i = 0; i < xy.Length; i += 2)
                shp.AddPoint(__Global.GisPoint(xy[i], xy[i + 1]));
            return shp;
        }

        static DRAROVEL_ShapePolygon Square(double x, double y)
        {
            // A unit square with its lower-left corner at (x, y), with points in order (x,y),
            // (x+1,y), (x+1,y+1), (x,y+1).
            return Ring(new DRAROVEL_ShapePolygon(null, null, false, -1, null, DRAROVEL_DimensionType.XY),
                        x, y, x + 1, y, x + 1, y + 1, x, y + 1);
        }

        [Theory]
        [InlineData(1)]
        [InlineData(32768)]
        public void BufferedReadLandsAtTheOffset(int count)
        {
            var data = Enumerable.Range(1, count).Select(i => (byte)i).ToArray();
            var stream = new DRAROVEL_BufferedStream(new MemoryStream(data));
            // Two spare bytes at the front: the read must start writing at offset 2 and leave them
            // zero.
            var buf = new byte[count + 2];
            Assert.Equal(count, stream.Read(buf, 2, count));
            Assert.Equal(new byte[] { 0, 0 }.Concat(data), buf);
        }

        [Fact]
        public void BufferedWriteTakesItsBytesFromTheOffset()
        {
            var inner = new MemoryStream();
            var stream = new DRAROVEL_BufferedStream(inner);
            // Only the two bytes from offset 2 are written. The inner stream is checked after a
            // Position change, by which time they must have reached it.
            stream.Write(new byte[] { 0, 0, 5, 6 }, 2, 2);
            stream.Position = 0;
            Assert.Equal(new byte[] { 5, 6 }, inner.ToArray());
        }

        [Fact]
        public void BufferedWriteAfterAReadGoesToTheReadPosition()
        {
            var inner = new MemoryStream(new byte[] { 1, 2, 3, 4, 5, 6 });
            var stream = new DRAROVEL_BufferedStream(inner);
            // After reading two bytes, the write lands at position 2, replacing the 3 and leaving
            // the position at 3.
            stream.Read(new byte[2], 0, 2);
            stream.Write(new byte[] { 9 }, 0, 1);
            Assert.Equal(3, stream.Position);
            stream.Position = 0;
            Assert.Equal(new byte[] { 1, 2, 9, 4, 5, 6 }, inner.ToArray());
        }

        [Fact]
        public void BufferedSetLengthCutsPendingWritesAndSize()
        {
            var inner = new MemoryStream();
            var stream = new DRAROVEL_BufferedStream(inner);
            stream.Write(new byte[] { 1, 2, 3, 4 }, 0, 4);
            // The cut also applies to bytes still held in the buffer, so only 1 and 2 remain.
            stream.SetLength(2);
            Assert.Equal(2, stream.Size);
            stream.Position = 0;
            Assert.Equal(new byte[] { 1, 2 }, inner.ToArray());
        }

        [Fact]
        public void NegativeInt32InTenBytesDecodes()
        {
            var reader = new DRAROVEL_VarIntReader();
            // A negative 32-bit value takes ten bytes here, and the reader must consume all ten.
            var enc = new byte[] { 0x80, 0xF8, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0x01 };
            reader.initBuffer(enc, (uint)enc.Length);
            Assert.Equal(-1024, reader.readVarInt32());
            Assert.Equal(10, reader.Position);
        }

        [Fact]
        public void TwkbOnePartPolygonAfterAMultipolygonIsWrittenAlone()
        {
            var collection = new DRAROVEL_ShapeComplex(DRAROVEL_DimensionType.XY);
            // The first polygon has two parts (a square and a triangle), so a multipart polygon
            // precedes a one-part one.
            collection.AddShape(Ring(Square(0, 0), 5, 5, 6, 5, 6, 6));
            collection.AddShape(Square(10, 10));

            var writer = new DRAROVEL_TwkbWriter();
            var alone = writer.Write(Square(10, 10));
            var all = writer.Write(collection);
            // The second member must encode exactly like the same square written alone, so nothing
            // from the first shape carries over.
            Assert.Equal(alone, all.Skip(all.Length - alone.Length));
        }

        [Fact]
        public void TwkbMultipatchHasItsRings()
        {
            var patch = Ring(new DRAROVEL_ShapeMultiPatch(null, null, false, -1, null, DRAROVEL_DimensionType.XY),
                             0, 0, 1, 0, 1, 1);
            var bytes = new DRAROVEL_TwkbWriter().Write(patch);
            // header (type and precision, metadata), then one ring of the patch's points
            Assert.Equal(new byte[] { 1, (byte)patch.GetPartSize(0) }, bytes.Skip(2).Take(2));
        }

        [Fact]
        public void ComplexInsideTheExtentKeepsItsSubShapes()
        {
            var square = Square(0, 0);
            var complex = new DRAROVEL_ShapeComplex(DRAROVEL_DimensionType.XY);
            complex.AddShape(square);
            // The complex lies fully inside the extent. The result holds copies, while the
            // original square keeps the complex as its parent.
            var res = (DRAROVEL_ShapeComplex)complex.GetIntersection(__Global.GisExtent(-5, -5, 5, 5), true);
            Assert.Same(complex, square.ParentShape);
            Assert.NotSame(square, res.GetShape(0));
            Assert.Equal(square.GetNumPoints(), res.GetShape(0).GetNumPoints());
        }
    }
}
