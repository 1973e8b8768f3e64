using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml.Linq;
using LorlaRel.XML;
using Xunit;

namespace Tests.Gis
{
    public class XmlDocumentAndSaxTests
    {
        /// <summary>
        /// Records each start and end with the namespace URI resolved for it.
        /// </summary>
        class UriCollector : DRAROVEL_SAXContentHandler
        {
            public readonly List<string> Events = new List<string>();

            public override void StartElement(string _uri, string _lname, string _qname, IVBSAXAttributes _attribs)
            {
                Events.Add("<" + _qname + " " + _uri);
            }

            public override void EndElement(string _uri, string _lname, string _qname)
            {
                Events.Add("/" + _qname + " " + _uri);
            }
        }

        [Fact]
        public void ElementsGetTheNamespacesTheyDeclare()
        {
            var handler = new UriCollector();
            handler.LoadFromStream(new MemoryStream(Encoding.ASCII.GetBytes(
                "<r xmlns=\"urn:d\"><p:e xmlns:p=\"urn:p\"></p:e><f/><q:g xmlns:q=\"urn:q\"/></r>")));
            // f has no prefix and takes r's default urn:d. p and q stay bound only inside the
            // elements that declare them.
            Assert.Equal(new[] { "<r urn:d", "<p:e urn:p", "/p:e urn:p", "<f urn:d", "/f urn:d",
                                 "<q:g urn:q", "/q:g urn:q", "/r urn:d" }, handler.Events);
        }

        [Fact]
        public void AttributesAreFoundByTheirQualifiedName()
        {
            var atts = new DRAROVEL_SAXAttributes();
            atts.AddAttribute("urn:p", "id", "p:id", "CDATA", "7");
            // Both attributes share the local name id, so only the qualified name tells them
            // apart.
            atts.AddAttribute("", "id", "id", "CDATA", "3");
            Assert.Equal(0, atts.GetIndexFromQName("p:id"));
            Assert.Equal("7", atts.GetValueFromQName("p:id"));
            Assert.Equal("3", atts.GetValueFromQName("id"));
        }

        [Fact]
        public void XmlAssignedAfterAFileIsParsedOnActivation()
        {
            string path = Path.GetTempFileName();
            try
            {
                File.WriteAllText(path, "<old/>");
                var doc = new DRAROVEL_XMLDocument();
                doc.LoadFromFile(path);
                // This is assigned after LoadFromFile, so activation must parse this text rather
                // than the file.
                doc.XML = new LorlaRel.RTL.TStringList { Text = "<new><a/></new>" };
                doc.Active = true;
                Assert.Equal("new", doc.DocumentElement.NodeName);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void ChildValuesReadAndWriteChildElements()
        {
            var doc = new DRAROVEL_XMLDocument();
            doc.LoadFromXML("<a b=\"attr\"><b>one</b><c>two</c></a>");
            var a = doc.DocumentElement;
            Assert.Equal("one", a.get_ChildValues("b"));
            // Index 1 is the second child element, c.
            Assert.Equal("two", a.get_ChildValues(1));
            a.set_ChildValues("c", "three");
            Assert.Equal("three", a.ChildNodes[1].Text);
            // The indexer reads attribute b, not child element b.
            Assert.Equal("attr", a["b"]);
        }

        [Fact]
        public void SavedAttributeValuesAreEscaped()
        {
            var doc = new DRAROVEL_XMLDocument();
            doc.LoadFromXML("<a v=\"x&quot;y&amp;z&lt;w\"/>");
            // Parsing the output checks that the quote, ampersand and less-than were written
            // escaped.
            Assert.Equal("x\"y&z<w", (string)XDocument.Parse(doc.DocumentElement.XML).Root.Attribute("v"));
        }

        [Fact]
        public void CdataIsWrittenAsGiven()
        {
            var stream = new MemoryStream();
            var writer = new DRAROVEL_SAXWriter(stream);
            writer.StartDocument();
            writer.StartElement("", "a", "a", null);
            writer._CDATA("x<y");
            writer.EndElement("", "a", "a");
            writer.EndDocument();
            // The less-than inside the CDATA must come back as text and leave the output
            // well-formed.
            Assert.Equal("x<y", XDocument.Parse(Encoding.UTF8.GetString(stream.ToArray())).Root.Value);

            var doc = new DRAROVEL_XMLDocument();
            doc.LoadFromXML("<a><![CDATA[x<y]]></a>");
            Assert.Equal("x<y", XDocument.Parse(doc.DocumentElement.XML).Root.Value);
        }
    }
}
