using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Text;
using LorlaRel.RENNORIX;
using Xunit;

namespace Tests.Gis
{
    public class PdfWriterTests
    {
        // The kernel's PDF writer (the PDF printer writes through it) lays out the page tree with the page's size and
        // keeps what a canvas draws in the page's deflated content stream, in PDF units (y up from the page's foot).
        [Fact]
        public void APageKeepsItsSizeAndTheRectangleDrawnOnIt()
        {
            var stream = new MemoryStream();
            var pdf = new DRAROVEL_Pdf(stream);
            DRAROVEL_PdfCanvas canvas = pdf.AddPage(200, 100).AddCanvas("Shapes");
            canvas.AddRect(new RectangleF(10, 20, 30, 40));
            canvas.Stroke();
            pdf.Close();

            string text = Encoding.ASCII.GetString(stream.ToArray());
            Assert.StartsWith("%PDF-1.7", text);
            Assert.Contains("/Type /Pages /Kids[\n3 0 R \n] /Count 1", text);
            Assert.Contains("/MediaBox[0 0 200 100]", text);

            int start = text.IndexOf("stream\n") + "stream\n".Length;
            byte[] all = stream.ToArray();
            // The content is a zlib stream: two header bytes, then deflate data.
            using (var inflate = new DeflateStream(new MemoryStream(all, start + 2, all.Length - start - 2), CompressionMode.Decompress))
            using (var reader = new StreamReader(inflate, Encoding.ASCII))
                Assert.Contains("10 -60 30 40 re\nS", reader.ReadToEnd());
        }
    }
}
