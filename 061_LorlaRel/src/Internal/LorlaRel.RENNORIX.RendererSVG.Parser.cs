/*
 * Turns SAX parse events into drawing calls on the RendererSVG owner, which holds all the shared
 * state: the defs nesting depth, the text flag and the text buffer. Anything nested inside defs is
 * skipped by counting depth. A shape element opens a group, draws and closes it at once. A g group
 * stays open until its end tag. A text element keeps its group open and gathers character data
 * until its end tag finishes it. Every event first calls the base handler.
 */
using System;

namespace Internal
{
    internal class SVGParserContentHandler : LorlaRel.XML.DRAROVEL_SAXContentHandler
    {
        /// <summary>
        /// Receives every callback; each handler method dereferences it without a null check.
        /// </summary>
        private RendererSVG owner;

        public override void StartElement(string namespaceURI, string localName, string qName, LorlaRel.XML.IVBSAXAttributes atts)
        {
            base.StartElement(namespaceURI, localName, qName, atts);
            // The count is raised before the depth test below, so the defs element itself is
            // skipped too. At top level one defs start makes the depth 1.
            if (localName == "defs")
            {
                this.owner.DefsDepth = this.owner.DefsDepth + 1;
            }
            if (this.owner.DefsDepth == 0)
            {
                if (localName == "svg")
                {
                    // Only the start of svg is handled here, with no group opened; its end tag
                    // calls Finish.
                    this.owner.DoSVG(atts);
                }
                else if (localName == "g")
                {
                    this.owner.OpenGroup();
                    // No CloseContext follows here: the group stays open so nested elements fall
                    // inside it, and EndElement closes it.
                    this.owner.DoGroup(atts);
                }
                else if (localName == "rect")
                {
                    this.owner.OpenGroup();
                    this.owner.DoRect(atts);
                    this.owner.CloseContext();
                }
                else if (localName == "circle")
                {
                    this.owner.OpenGroup();
                    this.owner.DoCircle(atts);
                    this.owner.CloseContext();
                }
                else if (localName == "ellipse")
                {
                    this.owner.OpenGroup();
                    this.owner.DoEllipse(atts);
                    this.owner.CloseContext();
                }
                else if (localName == "line")
                {
                    this.owner.OpenGroup();
                    this.owner.DoLine(atts);
                    this.owner.CloseContext();
                }
                else if (localName == "polyline")
                {
                    this.owner.OpenGroup();
                    this.owner.DoPolyline(atts);
                    this.owner.CloseContext();
                }
                else if (localName == "polygon")
                {
                    this.owner.OpenGroup();
                    this.owner.DoPolygon(atts);
                    this.owner.CloseContext();
                }
                else if (localName == "path")
                {
                    this.owner.OpenGroup();
                    this.owner.DoPath(atts);
                    this.owner.CloseContext();
                }
                else if (localName == "text")
                {
                    // Set before the group opens so that Characters routes text into TextBuffer
                    // until the matching end tag clears it.
                    this.owner.IsText = true;
                    this.owner.OpenGroup();
                    this.owner.DoText(atts);
                }
                else if (localName == "tspan")
                {
                    // No group is opened, so a tspan's attributes apply within the enclosing
                    // text's context.
                    this.owner.DoText(atts);
                }
            }
        }

        public override void EndElement(string namespaceURI, string localName, string qName)
        {
            base.EndElement(namespaceURI, localName, qName);
            // The g test comes first and needs depth 0, matching StartElement, which opened a
            // group only at depth 0. An end tag for svg calls Finish whatever the depth.
            if (localName == "g" && this.owner.DefsDepth == 0)
            {
                this.owner.CloseContext();
            }
            else if (localName == "svg")
            {
                this.owner.Finish();
            }
            else if (localName == "defs")
            {
                this.owner.DefsDepth = this.owner.DefsDepth - 1;
            }
            else if (localName == "text" && this.owner.IsText)
            {
                // Text is set up only after all of its character data has been buffered, and the
                // group is closed afterwards. IsText is cleared last.
                this.owner.SetupText(3);
                this.owner.CloseContext();
                this.owner.IsText = false;
            }
        }

        public override void Characters(string chars)
        {
            base.Characters(chars);
            if (this.owner.IsText)
            {
                byte[] bytes;
                // Used only to skip chunks that are whitespace alone. The bytes written below come
                // from the untrimmed chars.
                string trimmed = LorlaRel.RTL.__Global.Trim(this.RemoveWhitesFast(chars));
                if (!LorlaRel.RTL.__Global.IsStringEmpty(trimmed))
                {
                    bytes = System.Text.Encoding.UTF8.GetBytes(chars);
                    LorlaRel.RENNORIX.DRAROVEL_MemoryStream textBuffer = this.owner.TextBuffer;
                    // Length stays 0 when GetBytes gives null, so nothing is written.
                    int length = 0;
                    if (bytes != null)
                    {
                        length = bytes.Length;
                    }
                    textBuffer.WriteBuffer(bytes, length);
                }
            }
        }

        public override void FatalError(LorlaRel.XML.ISAXLocator_ locator, string message, int hResult)
        {
            // With an empty message nothing is thrown and the error is ignored.
            if (!LorlaRel.RTL.__Global.IsStringEmpty(message))
            {
                string str = string.Concat(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_ERR_TXTFILESTRUCT), "; ");
                // The error text is the resource message, then "; ", then the parser message. The
                // locator's line number goes into the exception.
                throw new LorlaRel.RENNORIX.EGIS_Exception(string.Concat(str, message), sPath, locator.LineNumber);
            }
        }

        public SVGParserContentHandler(RendererSVG owner)
        {
            this.owner = owner;
        }
    }
}
