/*
 * Turns SAX parse events for an SVG document into calls on Owner, so that Owner builds the drawing
 * while the XML is read. StartElement sends each supported element to its Do method, EndElement
 * closes what the start opened, and Characters collects text content. Owner.DefsDepth and
 * Owner.IsText hold the state shared across these callbacks. Nothing is forwarded while DefsDepth
 * is above zero. The handler keeps no state of its own, so one Owner sees one event stream in
 * document order.
 */
using System;
using System.CodeDom;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Text;
using System.Security.AccessControl;
using LorlaRel.RTL;

namespace Internal
{
    internal class TSVGHandler
        : LorlaRel.XML.DRAROVEL_SAXContentHandler
    {
        /// <summary>
        /// Target of every callback; it holds the shared DefsDepth, IsText and TextBuffer state
        /// that the three handlers read and change.
        /// </summary>
        internal LT2 Owner ;

        public TSVGHandler(
            LT2              _owner
        )
        {
            Owner = _owner ;
        }

        public override void StartElement(
            String           _uri,
            String           _localName,
            String           _qName,
            LorlaRel.XML.IVBSAXAttributes _attribs
        )
        {
            base.StartElement( _uri, _localName, _qName, _attribs ) ;

            // The counter rises before the zero test below, so the defs element itself and
            // everything nested in it are skipped; for example, with <defs><g/></defs> the depth
            // is 1 at the g start and end, and drops back to 0 at the defs end.
            if ( _localName == "defs" )
                Owner.DefsDepth = Owner.DefsDepth + 1 ;

            // skip written during pre-scan
            if ( Owner.DefsDepth == 0 ) {
                if ( _localName == "svg" )
                        Owner.DoSVG         ( _attribs ) ;
                else
                if ( _localName == "g" ) {
                    // A group is opened here but left open, because its children must be drawn
                    // inside it; the matching CloseContext comes from EndElement for g.
                    Owner.OpenGroup        (          ) ;
                        Owner.DoGroup         ( _attribs ) ;
                }
                else
                if ( _localName == "rect" ) {
                    // Each shape opens its own context, draws, and closes it at once, so the shape
                    // has no effect on the state of later siblings.
                    Owner.OpenGroup        (          ) ;
                        Owner.DoRect         ( _attribs ) ;
                        Owner.CloseContext     (          ) ;
                }
                else
                if ( _localName == "circle" ) {
                    Owner.OpenGroup        (          ) ;
                        Owner.DoCircle         ( _attribs ) ;
                        Owner.CloseContext     (          ) ;
                }
                else
                if ( _localName == "ellipse" ) {
                    Owner.OpenGroup        (          ) ;
                        Owner.DoEllipse         ( _attribs ) ;
                        Owner.CloseContext     (          ) ;
                }
                else
                if ( _localName == "line" ) {
                    Owner.OpenGroup        (          ) ;
                        Owner.DoLine         ( _attribs ) ;
                        Owner.CloseContext     (          ) ;
                }
                else
                if ( _localName == "polyline" ) {
                    Owner.OpenGroup        (          ) ;
                        Owner.DoPolyline         ( _attribs ) ;
                        Owner.CloseContext     (          ) ;
                }
                else
                if ( _localName == "polygon" ) {
                    Owner.OpenGroup        (          ) ;
                        Owner.DoPolygon         ( _attribs ) ;
                        Owner.CloseContext     (          ) ;
                }
                else
                if ( _localName == "path" ) {
                    Owner.OpenGroup        (          ) ;
                        Owner.DoPath         ( _attribs ) ;
                        Owner.CloseContext     (          ) ;
                }
                else
                if ( _localName == "text" ) {
                    // Set before DoText so that Characters starts copying content into
                    // Owner.TextBuffer; EndElement for text clears it again.
                    Owner.IsText = true ;
                    Owner.OpenGroup        (          ) ;
                        Owner.DoText         ( _attribs ) ;
                }
                else
                if ( _localName == "tspan" ) {
                        // A tspan only calls DoText; unlike text, it does not call OpenGroup first, and
                        // EndElement does nothing when it closes.
                        Owner.DoText         ( _attribs ) ;
                }
            }
        }

        public override void EndElement(
            String           _uri,
            String           _localName,
            String           _qName
        )
        {
            base.EndElement( _uri, _localName, _qName ) ;

            // EndElement reacts to svg and text regardless of the defs counter. Only the start
            // handling and the closing of g are filtered by it.
            if      ( _localName == "g" ) {
                // Checking the depth here keeps opens and closes balanced: a g inside defs opened
                // nothing, so its end must close nothing.
                if ( Owner.DefsDepth == 0 )
                    Owner.CloseContext      (          ) ;
            }
            else
            if      ( _localName == "svg" )
                    Owner.Finish      (          ) ;
            else
            if      ( _localName == "defs" )
                    Owner.DefsDepth = Owner.DefsDepth - 1 ;
            else
            if      ( _localName == "text" && Owner.IsText ) {
                    // Buffered text is written only when the text element ends, after all its
                    // tspan and character content has been collected, and before its group is
                    // closed.
                    Owner.WritePath( 3 ) ;
                    Owner.CloseContext     (          ) ;
                    Owner.IsText = false ;
            }
        }

        public override void Characters(
            String           _chars
        )
        {
            base.Characters      ( _chars ) ;

            if ( Owner.IsText ) {
                    // The cleaned copy only decides whether the chunk has content; a chunk that is
                    // whitespace only writes nothing.
                    string        str = LorlaRel.RTL.__Global.Trim( RemoveWhitesFast( _chars ) ) ;
                    if ( !LorlaRel.RTL.__Global.IsStringEmpty( str ) ) {
                        // The bytes come from the untouched _chars, not from str, so a chunk with
                        // real text keeps its surrounding whitespace in the buffer.
                        byte[]       bytes = System.Text.Encoding.UTF8.GetBytes( _chars ) ;
                            Owner.TextBuffer.WriteBuffer
                                     ( bytes, bytes.Length );
                    }
            }
        }

        public override void FatalError(
            LorlaRel.XML.ISAXLocator_   _locator,
            String          _messages,
            int             _code
        )
        {
            // An error with an empty message raises nothing and parsing is left to go on;
            // otherwise the exception carries the resource message, sPath and the locator's line
            // number.
            if ( !LorlaRel.RTL.__Global.IsStringEmpty( _messages ) ) {
                    throw new LorlaRel.RENNORIX.EGIS_Exception(
                        LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_ERR_TXTFILESTRUCT ) + "; " + _messages,
                        sPath,
                        _locator.LineNumber
                    );
            }
        }
    }
} // namespace Internal
