using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using LorlaRel.RENNORIX;
using Xunit;

namespace Tests.Gis
{
    public class PdfLayerTests
    {
        static string Write(string caption)
        {
            var stream = new MemoryStream();
            var pdf = new DRAROVEL_Pdf(stream);
            pdf.AddPage(200, 100);
            pdf.AddLayer("roads", caption);
            pdf.Close();
            return Encoding.ASCII.GetString(stream.ToArray());
        }

        // The trailer's /Size is one more than the highest object number the document writes.
        [Fact]
        public void TrailerSizeIsOneMoreThanTheHighestObjectNumber()
        {
            string text = Write("Roads");
            int highest = Regex.Matches(text, @"(?m)^(\d+) 0 obj").Cast<Match>().Max(m => int.Parse(m.Groups[1].Value));
            Assert.Contains("/Size " + (highest + 1), text);
        }

        // A caption with an unbalanced parenthesis or a backslash stays one PDF literal string.
        [Theory]
        [InlineData("Zone C)", @"/Name (Zone C\))")]
        [InlineData(@"A\B", @"/Name (A\\B)")]
        public void ALayerCaptionIsEscapedInItsName(string caption, string expected)
        {
            Assert.Contains(expected, Write(caption));
        }
    }
}
