using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Xunit;

namespace Tests.Gis
{
    public class SaxWriterTests
    {
        [Fact]
        public void WrittenXmlParsesBackWithEscapedValuesAndEmptyElements()
        {
            var stream = new MemoryStream();
            var writer = new LorlaRel.XML.DRAROVEL_SAXWriter(stream);
            var atts = new LorlaRel.XML.DRAROVEL_SAXAttributes();
            // The value holds <, & and double quotes, all of which must be escaped inside a quoted
            // attribute.
            atts.AddAttribute("", "name", "name", "CDATA", "a<b&\"c\"");

            writer.StartDocument();
            writer.StartElement("", "root", "root", atts);
            // With nothing between start and end, the element must be written self-closing, which
            // XElement.IsEmpty tells apart from an open and close tag pair.
            writer.StartElement("", "empty", "empty", null);
            writer.EndElement("", "empty", "empty");
            writer.StartElement("", "text", "text", null);
            writer.Characters("x<y&z");
            writer.EndElement("", "text", "text");
            writer.EndElement("", "root", "root");
            writer.EndDocument();

            // The output is decoded as UTF-8 and parsed back, so any unescaped character makes
            // Parse throw.
            var xml = Encoding.UTF8.GetString(stream.ToArray());
            var root = XDocument.Parse(xml).Root;
            Assert.Equal("a<b&\"c\"", (string)root.Attribute("name"));
            Assert.Equal(new[] { "empty", "text" }, root.Elements().Select(e => e.Name.LocalName));
            Assert.True(root.Element("empty").IsEmpty);
            Assert.Equal("x<y&z", root.Element("text").Value);
        }
    }
}
