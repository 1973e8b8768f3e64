using System;
using System.IO;
using System.Linq;
using System.Text;
using C1.Win.SolteVex.RplReader;
using C1.Win.SolteVex.RplReader.Recs;
using Xunit;

namespace Tests.Reports
{
    public class RplReaderTests
    {
        static void End(BinaryWriter w) { w.Write((byte)0xFE); w.Write(0L); w.Write((byte)0xFF); }

        static MemoryStream Stream(string prefix, bool pageLayout = true)
        {
            var ms = new MemoryStream();
            var w = new BinaryWriter(ms, Encoding.Unicode);
            w.Write(prefix); w.Write((byte)10); w.Write((byte)6); w.Write(0);
            w.Write((byte)0); w.Write((byte)2);
            w.Write((byte)15); w.Write("Sales"); w.Write((byte)0xFF);   // report properties
            w.Write((byte)0x13);   // page
            if (pageLayout) { w.Write((byte)0x03); w.Write((byte)0x11); w.Write(210f); w.Write((byte)0xFF); }   // its layout
            w.Write((byte)0x15); w.Write((byte)0x14); w.Write((byte)0x06);   // section, body area, body
            w.Write((byte)0x07); w.Write((byte)0x0F); w.Write((byte)0x00);   // text box, its shared properties
            w.Write((byte)0x00); w.Write("tb1"); w.Write((byte)0x1B); w.Write("Hello"); w.Write((byte)0xFF); w.Write((byte)0xFF);
            End(w);
            w.Write((byte)0x10); w.Write(0L); w.Write(1); w.Write((byte)0x11);   // measurements of the body's items
            w.Write(1f); w.Write(2f); w.Write(50f); w.Write(10f); w.Write(0); w.Write((byte)0); w.Write(0L);
            End(w); End(w); End(w); End(w);   // body, body area, section, page
            w.Write((byte)0x12);
            w.Flush(); ms.Position = 0;
            return ms;
        }

        [Fact]
        public void ReadsPageWithTextBox()
        {
            using (var reader = new C1.Win.SolteVex.RplReader.RplReader(Stream("RPLIF"), null))
            {
                var page = Assert.IsType<PageContent_10_6>(reader.ReadPage());
                var body = (BodyElement)((BodyAreaElement)page.Sections.Single().Children.Single()).Children.Single();
                var info = body.GetChildInfo(RplRec.c_RichTextBox);
                Assert.Equal("Hello", ((RichTextBox)info.Child).Value);
                Assert.Equal(50f, info.Measurement.Width);
                Assert.True(reader.ReportItems.TryGetValue("tb1", out var item) && item == info.Child);
                Assert.Null(reader.ReadPage());
            }
        }

        [Fact]
        public void ReadsPageThatStartsWithItsSection()
        {
            using (var reader = new C1.Win.SolteVex.RplReader.RplReader(Stream("RPLIF", false), null))
            {
                var page = Assert.IsType<PageContent_10_6>(reader.ReadPage());
                Assert.Null(page.PageLayoutStart);
                Assert.Single(page.Sections);
                Assert.True(reader.ReportItems.TryGetValue("tb1", out _));
                Assert.Null(reader.ReadPage());
            }
        }

        [Fact]
        public void RejectsWrongPrefix()
        {
            Assert.Throws<RplParsingException>(() => new C1.Win.SolteVex.RplReader.RplReader(Stream("RPLXX"), null));
        }

        // A stream that the reader refused stays the caller's: collecting the dropped reader does
        // not close it.
        [Fact]
        public void RefusedStreamStaysOpenAfterTheReaderIsCollected()
        {
            var stream = Stream("RPLXX");
            Refuse(stream);
            GC.Collect();
            GC.WaitForPendingFinalizers();
            stream.Position = 0;
            Assert.Equal(10, stream.ReadByte());   // the prefix's length: five characters of two bytes
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static void Refuse(Stream stream)
        {
            Assert.Throws<RplParsingException>(() => new C1.Win.SolteVex.RplReader.RplReader(stream, null));
        }
    }
}
