/*
 * Turns XML text from a stream into SAX-style callbacks on this handler. LoadFromFile opens a file
 * and hands it to LoadFromStream, which chooses a code page, builds the reader that Parse reads
 * from, and rethrows any failure with line and column added. Parse reads one character at a time
 * through a main state machine held in ParserState.s. Inside tags it also passes characters to a
 * second machine in ParserState.es, which splits names, prefixes and values into the entry list
 * elst. On each closing character a static Process method reads that list, looks up namespaces
 * through the tag stack and calls the virtual callbacks, which are empty here except FatalError,
 * which throws.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using LorlaRel.XML;



namespace LorlaRel.RTL.XML
{

    /// <summary>
    /// Represents the base Simple API for XML (SAX) content (document) handler. Event listener
    /// for contents of the logical structure of the document.
    /// including elements, character data, and processing instructions.
    /// </summary>
    public class DRAROVEL_SAXContentHandler : ISAXErrorHandler_

    {


        /// <summary>
        /// Return a pointer to the Locator object that was given the
        /// object by the parser.
        ///
        /// @return Locator object of the parser; <b>null</b> if called before the parser
        /// has been running
        /// </summary>
        protected internal override ISAXLocator_ fget_Locator( )
        {
            // Returns the field the constructor fills with an Internal.ndj linked back to this
            // handler; RaiseError, RaiseFatalError and RaiseWarning pass this same field to the
            // error callbacks.
            return this.locator;
        }
        /// <summary>
        /// Check whether the char is a white space.
        ///
        /// @param _c character to test
        /// @return <b>true</b> if character is white space
        /// </summary>
        internal bool IsWhite( char    _c )
        {
            // Only tab, line feed, carriage return and space count as white. Every character above
            // ' ' returns false at once, so characters such as U+00A0 are not white here.
            bool result = false;
            if ( _c > ' ' ) {
                return result;
            }
            switch ( _c ) {
                case '\t':
                case '\n':
                case '\r':
                case ' ':
                    result = true;
                    break;
                default:
                    break;
            }
            return result;
        }
        /// <summary>
        /// Parse the XML data from the reader.
        /// </summary>
        internal void Parse( )
        {
            // ss carries all parser state so the static Process methods can change it by
            // reference. ee holds the main state to go back to after a quoted value, hstate the
            // state to go back to after an entity in text, and ehstate the tag-machine state to go
            // back to after an entity inside a value.
            ParserState ss;
            string b;
            int l, i;
            char ch;
            Internal.rdC ee, hstate;
            bool bnext, cr;
            Internal.Gd0 eestate, ehstate;
            ss = new ParserState( );
            ss.lf = this;
            ehstate = default( Internal.Gd0 );

            // Cleared at the start of every parse. Parse checks it after each character and
            // returns early, without EndDocument, once it is true.
            bBreak = false;
            ss.sb = new StringBuilder( );
            // Each builder starts with room for 255 characters; this only presets the allocation,
            // and the builders still grow past it.
            ss.sb.Capacity = 255;
            ss.sbcer = new StringBuilder( );
            ss.sbcer.Capacity = 255;
            // ss.stack holds the open elements. Its Count decides whether text between tags is
            // reported and whether a declaration or DOCTYPE has come too late.
            ss.stack = new Internal.FdX( );
            // elst gets the entries for the current tag. The Process methods read them back
            // through DpJ3 as entry 0 the qualified name, 1 its prefix and 2 its local name, then
            // one group of four per attribute: qualified name, prefix, local name and value.
            ss.elst = new Internal.wdt( 50 );
            // esb gathers the name or value currently being read inside a tag; esbq is the scratch
            // builder PushName uses to build "prefix:local".
            ss.esb = new StringBuilder( );
            ss.esb.Capacity = 255;
            ss.esbq = new StringBuilder( );
            ss.esbq.Capacity = 255;
            try {
                // The tag stack gets its link back to this handler through npdc before the first
                // character is read.
                ss.stack.npdc = this;
                // StartDocument is called before the first read, so it fires even for empty input.
                StartDocument();
                  ch = '\0';
                // Both machines start in their initial states: text outside any tag for the main
                // machine, and the first character of a tag name for the tag machine.
                ss.s = Internal.rdC.sICHDECLSTART;
                ee = Internal.rdC.sICHDECLSTART;
                hstate = Internal.rdC.sICHDECLSTART;
                bnext = false;
                ss.es = Internal.Gd0.qABATTRKEYELE;
                // Parse counts lines and columns from 1, overwriting the zeros the constructor
                // set.
                columnNo = 1;
                lineNo = 1;
                cr = false;
                l = 0;
                b = "";
                // Setting i above l makes the first pass of the loop read a buffer before taking
                // any character.
                i = 1;
                while ( true ) {
                    // When i passes l the current buffer is used up. The loop ends at end of file;
                    // otherwise the next buffer comes from ReadXMLHeader while bReadLineOnly is
                    // set, or from ReadBuffer.
                    if ( i > l ) {
                        if ( reader.Eof( ) ) {
                            break;
                        }
                        if ( bReadLineOnly ) {
                            b = reader.ReadXMLHeader( );
                        }
 else {
                            b = reader.ReadBuffer( );
                        }
                        // StringLast is used as the index of the last character, so i runs from 0
                        // to l. An empty buffer gives a negative value and ends the loop just as
                        // end of file does.
                        l = LorlaRel.RTL.__Global.StringLast( b );
                        if ( l < 0 ) {
                            break;
                        }
                        i = 0;
                    }
                    ch = b[i];
                    i ++;
                    switch ( ch ) {
                        case '\n':
                            if ( !cr ) {
                                columnNo = 1;
                                lineNo ++;
                            }
                            cr = false;
                            break;
                        case '\r':
                            columnNo = 1;
                            lineNo ++;
                            cr = true;
                            break;
                        default:
                            columnNo ++;
                            cr = false;
                            break;
                    }
                    // Main machine, one case per rdC state. Each case appends the character to
                    // ss.sb, moves to another state, sets bnext to hand the same character to the
                    // tag machine below, or calls a Process method that reports what was gathered
                    // and sets ss.s back to text.
                    switch ( (int)ss.s ) {
                        case (int)Internal.rdC.sICHDECLSTART:
                            switch ( ch ) {
                                // '<' ends any pending text. ProcessText reports or drops it,
                                // clears ss.sb and switches to sICHDECLKEY, where the next
                                // character names the construct.
                                case '<':
                                    ProcessText( ref ss );
                                    break;
                                // An entity in text: hstate records the state to return to, and
                                // the name is gathered in ss.sbcer until ';'.
                                case '&':
                                    hstate = Internal.rdC.sICHDECLSTART;
                                    ss.s = Internal.rdC.sICHDECLENTITY;
                                    break;
                                default:
                                    ss.sb.Append( ch );
                                    break;
                            }
                            break;
                        case (int)Internal.rdC.sICHDECLENTITY:
                            // At ';' ResolveEntity turns the gathered name into text that joins
                            // the character data. Until ';' arrives, every character, '<'
                            // included, goes into sbcer.
                            if ( ch == ';' ) {
                                ss.tmp = ResolveEntity( ref ss );
                                ss.sb.Append( ss.tmp );
                                ss.s = hstate;
                            }
 else {
                                ss.sbcer.Append( ch );
                            }
                            break;
                        // The character after '<' selects the construct: '/' an end tag, '?' a
                        // declaration or processing instruction, '!' a comment, CDATA or DOCTYPE.
                        // Whitespace is fatal, and anything else starts an element name.
                        case (int)Internal.rdC.sICHDECLKEY:
                            switch ( ch ) {
                                case '/':
                                    ss.s = Internal.rdC.sICHDECLENDELE;
                                    break;
                                case '?':
                                    ss.s = Internal.rdC.sICHDECLQUEST;
                                    ee = Internal.rdC.sICHDECLANY;
                                    break;
                                case '!':
                                    ss.s = Internal.rdC.sICHDECLBANG;
                                    break;
                                default:
                                    // Whitespace right after '<', as in "< a>", stops the parse
                                    // through RaiseFatalError. The return only matters if an
                                    // override of FatalError does not throw, and then EndDocument
                                    // is skipped.
                                    if ( IsWhite( ch ) ) {
                                        RaiseFatalError( ref ss, "Unexpected character.", 61696 );
                                        return;
                                    }
                                    // The first name character goes on through bnext to the tag
                                    // machine, which is in qABATTRKEYELE after the start of Parse
                                    // or after ResetTag.
                                    ss.s = Internal.rdC.sICHDECLELEMENT;
                                    ee = Internal.rdC.sICHDECLATTRKEY;
                                    bnext = true;
                                    break;
                            }
                            break;
                        case (int)Internal.rdC.sICHDECLQUEST:
                            // After "<?", a second '?' goes straight to the end check, so "<??>"
                            // closes with nothing gathered. Any other character starts the target
                            // name in the tag machine.
                            if ( ch == '?' ) {
                                ss.s = Internal.rdC.sICHDECLENDDECL;
                            }
 else {
                                ss.s = Internal.rdC.sICHDECLANY;
                                bnext = true;
                            }
                            break;
                        case (int)Internal.rdC.sICHDECLANY:
                            // Inside "<?...", '?' waits for the closing '>', and a quote switches
                            // to a value state, with ee keeping sICHDECLANY so that the closing
                            // quote returns here. Every character other than '?', quotes included,
                            // is also handed to the tag machine.
                            switch ( ch ) {
                                case '?':
                                    ss.s = Internal.rdC.sICHDECLENDDECL;
                                    break;
                                case '"':
                                    ee = ss.s;
                                    ss.s = Internal.rdC.sICHDECLDBLVALUE;
                                    bnext = true;
                                    break;
                                case '\'':
                                    ee = ss.s;
                                    ss.s = Internal.rdC.sICHDECLSLNVALUE;
                                    bnext = true;
                                    break;
                                default:
                                    bnext = true;
                                    break;
                            }
                            break;
                        case (int)Internal.rdC.sICHDECLENDDECL:
                            // Only '>' may follow the closing '?'; "<?a?b" is a fatal error at
                            // 'b'.
                            if ( ch == '>' ) {
                                ProcessDeclaration( ref ss );
                            }
 else {
                                RaiseFatalError( ref ss, "Unexpected character.", 61696 );
                                return;
                            }
                            break;
                        case (int)Internal.rdC.sICHDECLELEMENT:
                            // sICHDECLELEMENT lasts for one character after the first name
                            // character. '/' and '>' end the tag; anything else is handed on and
                            // moves to sICHDECLATTRKEY, which also handles quotes.
                            switch ( ch ) {
                                case '/':
                                    ss.s = Internal.rdC.sICHDECLEMPTYELE;
                                    break;
                                case '>':
                                    ProcessStartTag( ref ss );
                                    break;
                                default:
                                    ss.s = Internal.rdC.sICHDECLATTRKEY;
                                    bnext = true;
                                    break;
                            }
                            break;
                        case (int)Internal.rdC.sICHDECLATTRKEY:
                            // The rest of a start or empty tag. '/' expects "/>", '>' ends the
                            // start tag, a quote enters a value state with ee set back to this
                            // state, and every other character goes to the tag machine.
                            switch ( ch ) {
                                case '/':
                                    ss.s = Internal.rdC.sICHDECLEMPTYELE;
                                    break;
                                case '>':
                                    ProcessStartTag( ref ss );
                                    break;
                                default:
                                    switch ( ch ) {
                                        case '"':
                                            ee = ss.s;
                                            ss.s = Internal.rdC.sICHDECLDBLVALUE;
                                            bnext = true;
                                            break;
                                        case '\'':
                                            ee = ss.s;
                                            ss.s = Internal.rdC.sICHDECLSLNVALUE;
                                            bnext = true;
                                            break;
                                        default:
                                            bnext = true;
                                            break;
                                    }
                                    break;
                            }
                            break;
                        case (int)Internal.rdC.sICHDECLENDELE:
                            // After "</", every character up to '>' goes to the tag machine to
                            // build the end tag's name.
                            if ( ch == '>' ) {
                                ProcessEndTag( ref ss );
                            }
 else {
                                bnext = true;
                            }
                            break;
                        case (int)Internal.rdC.sICHDECLEMPTYELE:
                            // A '/' inside a tag must be followed directly by '>'; "<a/ >" is
                            // fatal.
                            if ( ch == '>' ) {
                                ProcessEmptyTag( ref ss );
                            }
 else {
                                RaiseFatalError( ref ss, "Unexpected character.", 61696 );
                                return;
                            }
                            break;
                        case (int)Internal.rdC.sICHDECLSLNVALUE:
                            // The quoted value states pass every character to the tag machine,
                            // which stores the value, and on the matching quote they return to the
                            // state saved in ee. The other kind of quote is ordinary text here, so
                            // 'say "hi"' stays one value.
                            if ( ch == '\'' ) {
                                ss.s = ee;
                            }
                            bnext = true;
                            break;
                        case (int)Internal.rdC.sICHDECLDBLVALUE:
                            if ( ch == '"' ) {
                                ss.s = ee;
                            }
                            bnext = true;
                            break;
                        case (int)Internal.rdC.sICHDECLBANG:
                            // After "<!", '-' begins a comment, '[' begins CDATA and 'D' begins
                            // DOCTYPE; only an upper-case 'D' is accepted, and any other character
                            // is fatal.
                            switch ( ch ) {
                                case '-':
                                    ss.s = Internal.rdC.sICHDECLCOMST;
                                    break;
                                case '[':
                                    ss.s = Internal.rdC.sICHDECLCDATASTART;
                                    break;
                                case 'D':
                                    ss.s = Internal.rdC.sICHDECLDOCTYPEELE;
                                    break;
                                default:
                                    RaiseFatalError( ref ss, "Unexpected character.", 61696 );
                                    return;
                            }
                            break;
                        case (int)Internal.rdC.sICHDECLCOMST:
                            // A comment needs "<!--"; "<!-x" is fatal.
                            if ( ch == '-' ) {
                                ss.s = Internal.rdC.sICHDECLCOM;
                            }
 else {
                                RaiseFatalError( ref ss, "Unexpected character.", 61696 );
                                return;
                            }
                            break;
                        case (int)Internal.rdC.sICHDECLCOM:
                            // The comment body goes into ss.sb, which ProcessText emptied at '<'.
                            // Dashes are appended as well, so ProcessComment later cuts the last
                            // two characters.
                            if ( ch == '-' ) {
                                ss.s = Internal.rdC.sICHDECLCOMEND0;
                                ss.sb.Append( ch );
                            }
 else {
                                ss.sb.Append( ch );
                            }
                            break;
                        case (int)Internal.rdC.sICHDECLCOMEND0:
                            // A single '-' without a second one is ordinary comment text, and the
                            // state returns to sICHDECLCOM.
                            if ( ch == '-' ) {
                                ss.s = Internal.rdC.sICHDECLCOMEND1;
                                ss.sb.Append( ch );
                            }
 else {
                                ss.s = Internal.rdC.sICHDECLCOM;
                                ss.sb.Append( ch );
                            }
                            break;
                        case (int)Internal.rdC.sICHDECLCOMEND1:
                            // After "--" only '>' ends the comment. Any other character, a third
                            // '-' included, puts the state back in the body, with the character
                            // kept.
                            if ( ch == '>' ) {
                                ProcessComment( ref ss );
                            }
 else {
                                ss.s = Internal.rdC.sICHDECLCOM;
                                ss.sb.Append( ch );
                            }
                            break;
                        case (int)Internal.rdC.sICHDECLCDATASTART:
                            // "[CDATA[" is matched one fixed, case-sensitive character per state;
                            // any other character at any step is fatal.
                            if ( ch == 'C' ) {
                                ss.s = Internal.rdC.sICHDECLCDATAS;
                            }
 else {
                                RaiseFatalError( ref ss, "Unexpected character.", 61696 );
                                return;
                            }
                            break;
                        case (int)Internal.rdC.sICHDECLCDATAS:
                            if ( ch == 'D' ) {
                                ss.s = Internal.rdC.sICHDECLCDATAR;
                            }
 else {
                                RaiseFatalError( ref ss, "Unexpected character.", 61696 );
                                return;
                            }
                            break;
                        case (int)Internal.rdC.sICHDECLCDATAR:
                            if ( ch == 'A' ) {
                                ss.s = Internal.rdC.sICHDECLCDATAT;
                            }
 else {
                                RaiseFatalError( ref ss, "Unexpected character.", 61696 );
                                return;
                            }
                            break;
                        case (int)Internal.rdC.sICHDECLCDATAT:
                            if ( ch == 'T' ) {
                                ss.s = Internal.rdC.sICHDECLCDATAA;
                            }
 else {
                                RaiseFatalError( ref ss, "Unexpected character.", 61696 );
                                return;
                            }
                            break;
                        case (int)Internal.rdC.sICHDECLCDATAA:
                            if ( ch == 'A' ) {
                                ss.s = Internal.rdC.sICHDECLCDATAB;
                            }
 else {
                                RaiseFatalError( ref ss, "Unexpected character.", 61696 );
                                return;
                            }
                            break;
                        case (int)Internal.rdC.sICHDECLCDATAB:
                            if ( ch == '[' ) {
                                ss.s = Internal.rdC.sICHDECLCDATA;
                            }
 else {
                                RaiseFatalError( ref ss, "Unexpected character.", 61696 );
                                return;
                            }
                            break;
                        case (int)Internal.rdC.sICHDECLCDATA:
                            // The CDATA body goes into ss.sb with every ']' appended too, so
                            // ProcessCData drops the last two characters of the closing "]]".
                            if ( ch == ']' ) {
                                ss.s = Internal.rdC.sICHDECLCDATAE0;
                                ss.sb.Append( ch );
                            }
 else {
                                ss.sb.Append( ch );
                            }
                            break;
                        case (int)Internal.rdC.sICHDECLCDATAE0:
                            if ( ch == ']' ) {
                                ss.s = Internal.rdC.sICHDECLCDATAE1;
                                ss.sb.Append( ch );
                            }
 else {
                                ss.s = Internal.rdC.sICHDECLCDATA;
                                ss.sb.Append( ch );
                            }
                            break;
                        case (int)Internal.rdC.sICHDECLCDATAE1:
                            // After "]]" a further ']' stays in this state and is kept, so
                            // "<![CDATA[x]]]>" yields "x]". '>' ends the section, and any other
                            // character returns to the body.
                            switch ( ch ) {
                                case '>':
                                    ProcessCData( ref ss );
                                    break;
                                case ']':
                                    ss.sb.Append( ch );
                                    break;
                                default:
                                    ss.s = Internal.rdC.sICHDECLCDATA;
                                    ss.sb.Append( ch );
                                    break;
                            }
                            break;
                        case (int)Internal.rdC.sICHDECLDOCTYPEELE:
                            // "DOCTYPE" is matched one upper-case letter per state after the 'D';
                            // any other character is fatal.
                            if ( ch == 'O' ) {
                                ss.s = Internal.rdC.sICHDECLDOCTYPEELE2;
                            }
 else {
                                RaiseFatalError( ref ss, "Unexpected character.", 61696 );
                                return;
                            }
                            break;
                        case (int)Internal.rdC.sICHDECLDOCTYPEELE2:
                            if ( ch == 'C' ) {
                                ss.s = Internal.rdC.sICHDECLDOCTYPEELE3;
                            }
 else {
                                RaiseFatalError( ref ss, "Unexpected character.", 61696 );
                                return;
                            }
                            break;
                        case (int)Internal.rdC.sICHDECLDOCTYPEELE3:
                            if ( ch == 'T' ) {
                                ss.s = Internal.rdC.sICHDECLDOCTYPEELE4;
                            }
 else {
                                RaiseFatalError( ref ss, "Unexpected character.", 61696 );
                                return;
                            }
                            break;
                        case (int)Internal.rdC.sICHDECLDOCTYPEELE4:
                            if ( ch == 'Y' ) {
                                ss.s = Internal.rdC.sICHDECLDOCTYPEELE5;
                            }
 else {
                                RaiseFatalError( ref ss, "Unexpected character.", 61696 );
                                return;
                            }
                            break;
                        case (int)Internal.rdC.sICHDECLDOCTYPEELE5:
                            if ( ch == 'P' ) {
                                ss.s = Internal.rdC.sICHDECLDOCTYPEELE6;
                            }
 else {
                                RaiseFatalError( ref ss, "Unexpected character.", 61696 );
                                return;
                            }
                            break;
                        case (int)Internal.rdC.sICHDECLDOCTYPEELE6:
                            if ( ch == 'E' ) {
                                ss.s = Internal.rdC.sICHDECLDOCTYPEELES;
                            }
 else {
                                RaiseFatalError( ref ss, "Unexpected character.", 61696 );
                                return;
                            }
                            break;
                        case (int)Internal.rdC.sICHDECLDOCTYPEELES:
                            // Everything after "<!DOCTYPE" up to '>' goes into ss.sb. '[' enters
                            // sICHDECLDOCTYPEELESE1, where '>' is kept as text until ']', so
                            // markup inside a bracketed subset does not end the DOCTYPE.
                            switch ( ch ) {
                                case '[':
                                    ss.sb.Append( ch );
                                    ss.s = Internal.rdC.sICHDECLDOCTYPEELESE1;
                                    break;
                                case '>':
                                    ProcessDocType( ref ss );
                                    break;
                                default:
                                    ss.sb.Append( ch );
                                    break;
                            }
                            break;
                        case (int)Internal.rdC.sICHDECLDOCTYPEELESE1:
                            if ( ch == ']' ) {
                                ss.sb.Append( ch );
                                ss.s = Internal.rdC.sICHDECLDOCTYPEELES;
                            }
 else {
                                ss.sb.Append( ch );
                            }
                            break;
                    }
                    // Tag machine. It runs only for characters the main machine flagged with
                    // bnext, and it turns tag content into elst entries through PushName and CpJs
                    // as each name or value finishes. bnext is cleared again after every
                    // character.
                    if ( bnext ) {
                        eestate = ss.es;
                        switch ( (int)eestate ) {
                            // qACCEPT sits between items and skips whitespace. '[' starts a
                            // bracketed item in qgCLOSE; any other character starts an attribute
                            // name in qgSTARTPREF.
                            case (int)Internal.Gd0.qACCEPT:
                                if ( !IsWhite( ch ) ) {
                                    if ( ch == '[' ) {
                                        ss.es = Internal.Gd0.qgCLOSE;
                                    }
 else {
                                        ss.es = Internal.Gd0.qgSTARTPREF;
                                        ss.esb.Append( ch );
                                    }
                                }
                                break;
                            // qABATTRKEYELE reads the tag or target name. Whitespace ends it and
                            // PushName writes its three entries, and ':' makes what came before it
                            // the prefix. Trace "<a:b x="1">": 'a' is gathered, ':' sets epref to
                            // "a", 'b' is gathered in qACCEPTPREF, and the space pushes "a:b",
                            // "a", "b".
                            case (int)Internal.Gd0.qABATTRKEYELE:
                                if ( IsWhite( ch ) ) {
                                    ss.es = Internal.Gd0.qACCEPT;
                                    ss.epref = ss.esb.ToString();
                                    ss.esb.Length = 0;
                                    PushName( ref ss );
                                }
 else {
                                    if ( ch == ':' ) {
                                        ss.es = Internal.Gd0.qACCEPTPREF;
                                        ss.epref = ss.esb.ToString();
                                        ss.esb.Length = 0;
                                    }
 else {
                                        ss.esb.Append( ch );
                                    }
                                }
                                break;
                            case (int)Internal.Gd0.qACCEPTPREF:
                                // After a prefix, whitespace ends the local name, and PushName
                                // joins epref with the gathered text.
                                if ( IsWhite( ch ) ) {
                                    ss.es = Internal.Gd0.qACCEPT;
                                    PushName( ref ss );
                                }
 else {
                                    ss.esb.Append( ch );
                                }
                                break;
                            case (int)Internal.Gd0.qgSTARTPREF:
                                // qgSTARTPREF reads an attribute name. Whitespace ends a name that
                                // has no value and adds an empty value, '=' ends the name and
                                // waits for a value, and ':' marks the prefix. In "<a b c='1'>", b
                                // gets the four entries "b", "", "b", "".
                                if ( IsWhite( ch ) ) {
                                    ss.es = Internal.Gd0.qACCEPT;
                                    ss.epref = ss.esb.ToString();
                                    ss.esb.Length = 0;
                                    PushName( ref ss );
                                    ss.elst.CpJs( "" );
                                }
 else {
                                    // 'x' or 'X' moves into qACCEPTPREF1. States PREF1 to PREF4
                                    // handle whitespace, '=' and ':' exactly as qgSTARTPREF does
                                    // and append every other character, so the collected name is
                                    // the same whichever of these states is active.
                                    if ( ( ch == 'x' ) || ( ch == 'X' ) ) {
                                        ss.esb.Append( ch );
                                        ss.es = Internal.Gd0.qACCEPTPREF1;
                                    }
 else {
                                        if ( ch == '=' ) {
                                            ss.es = Internal.Gd0.qACCEPTEQUAL;
                                            ss.epref = ss.esb.ToString();
                                            ss.esb.Length = 0;
                                            PushName( ref ss );
                                        }
 else {
                                            if ( ch == ':' ) {
                                                ss.es = Internal.Gd0.qOTHER;
                                                ss.epref = ss.esb.ToString();
                                                ss.esb.Length = 0;
                                            }
 else {
                                                ss.esb.Append( ch );
                                            }
                                        }
                                    }
                                }
                                break;
                            case (int)Internal.Gd0.qACCEPTPREF1:
                                if ( IsWhite( ch ) ) {
                                    ss.es = Internal.Gd0.qACCEPT;
                                    ss.epref = ss.esb.ToString();
                                    ss.esb.Length = 0;
                                    PushName( ref ss );
                                    ss.elst.CpJs( "" );
                                }
 else {
                                    if ( ( ch == 'm' ) || ( ch == 'M' ) ) {
                                        ss.esb.Append( ch );
                                        ss.es = Internal.Gd0.qACCEPTPREF2;
                                    }
 else {
                                        if ( ch == '=' ) {
                                            ss.es = Internal.Gd0.qACCEPTEQUAL;
                                            ss.epref = ss.esb.ToString();
                                            ss.esb.Length = 0;
                                            PushName( ref ss );
                                        }
 else {
                                            if ( ch == ':' ) {
                                                ss.es = Internal.Gd0.qOTHER;
                                                ss.epref = ss.esb.ToString();
                                                ss.esb.Length = 0;
                                            }
 else {
                                                ss.esb.Append( ch );
                                            }
                                        }
                                    }
                                }
                                break;
                            case (int)Internal.Gd0.qACCEPTPREF2:
                                if ( IsWhite( ch ) ) {
                                    ss.es = Internal.Gd0.qACCEPT;
                                    ss.epref = ss.esb.ToString();
                                    ss.esb.Length = 0;
                                    PushName( ref ss );
                                    ss.elst.CpJs( "" );
                                }
 else {
                                    if ( ( ch == 'l' ) || ( ch == 'L' ) ) {
                                        ss.esb.Append( ch );
                                        ss.es = Internal.Gd0.qACCEPTPREF3;
                                    }
 else {
                                        if ( ch == '=' ) {
                                            ss.es = Internal.Gd0.qACCEPTEQUAL;
                                            ss.epref = ss.esb.ToString();
                                            ss.esb.Length = 0;
                                            PushName( ref ss );
                                        }
 else {
                                            if ( ch == ':' ) {
                                                ss.es = Internal.Gd0.qOTHER;
                                                ss.epref = ss.esb.ToString();
                                                ss.esb.Length = 0;
                                            }
 else {
                                                ss.esb.Append( ch );
                                            }
                                        }
                                    }
                                }
                                break;
                            case (int)Internal.Gd0.qACCEPTPREF3:
                                if ( IsWhite( ch ) ) {
                                    ss.es = Internal.Gd0.qACCEPT;
                                    ss.epref = ss.esb.ToString();
                                    ss.esb.Length = 0;
                                    PushName( ref ss );
                                    ss.elst.CpJs( "" );
                                }
 else {
                                    if ( ( ch == 'n' ) || ( ch == 'N' ) ) {
                                        ss.esb.Append( ch );
                                        ss.es = Internal.Gd0.qACCEPTPREF4;
                                    }
 else {
                                        if ( ch == '=' ) {
                                            ss.es = Internal.Gd0.qACCEPTEQUAL;
                                            ss.epref = ss.esb.ToString();
                                            ss.esb.Length = 0;
                                            PushName( ref ss );
                                        }
 else {
                                            if ( ch == ':' ) {
                                                ss.es = Internal.Gd0.qOTHER;
                                                ss.epref = ss.esb.ToString();
                                                ss.esb.Length = 0;
                                            }
 else {
                                                ss.esb.Append( ch );
                                            }
                                        }
                                    }
                                }
                                break;
                            case (int)Internal.Gd0.qACCEPTPREF4:
                                if ( IsWhite( ch ) ) {
                                    ss.es = Internal.Gd0.qACCEPT;
                                    ss.epref = ss.esb.ToString();
                                    ss.esb.Length = 0;
                                    PushName( ref ss );
                                    ss.elst.CpJs( "" );
                                }
 else {
                                    if ( ( ch == 's' ) || ( ch == 'S' ) ) {
                                        ss.esb.Append( ch );
                                        ss.es = Internal.Gd0.qACCEPTPREF4;
                                    }
 else {
                                        if ( ch == '=' ) {
                                            ss.es = Internal.Gd0.qACCEPTEQUAL;
                                            ss.epref = ss.esb.ToString();
                                            ss.esb.Length = 0;
                                            PushName( ref ss );
                                        }
 else {
                                            if ( ch == ':' ) {
                                                ss.es = Internal.Gd0.qOTHER;
                                                ss.epref = ss.esb.ToString();
                                                ss.esb.Length = 0;
                                            }
 else {
                                                ss.esb.Append( ch );
                                            }
                                        }
                                    }
                                }
                                break;
                            case (int)Internal.Gd0.qgEQUAL:
                                if ( IsWhite( ch ) ) {
                                    ss.es = Internal.Gd0.qACCEPT;
                                }
 else {
                                    if ( ch == '=' ) {
                                        ss.es = Internal.Gd0.qACCEPTEQUAL;
                                        ss.elst.CpJs( ss.esb.ToString( ) );
                                        ss.esb.Length = 0;
                                        ss.elst.CpJs( ss.elst.DpJ3[ss.elst.ypJm - 1] );
                                        ss.elst.CpJs( "" );
                                    }
 else {
                                        if ( ch == ':' ) {
                                            ss.es = Internal.Gd0.qOTHER;
                                            ss.epref = ss.esb.ToString();
                                            ss.esb.Length = 0;
                                        }
 else {
                                            ss.es = Internal.Gd0.qgSTARTPREF;
                                            ss.esb.Append( ch );
                                        }
                                    }
                                }
                                break;
                            case (int)Internal.Gd0.qOTHER:
                                // qOTHER reads the local part after an attribute prefix.
                                // Whitespace or '=' ends it and PushName writes "prefix:local",
                                // prefix, local; when whitespace ends it, an empty value is added
                                // as well.
                                if ( IsWhite( ch ) ) {
                                    ss.es = Internal.Gd0.qACCEPT;
                                    PushName( ref ss );
                                    ss.elst.CpJs( "" );
                                }
 else {
                                    if ( ch == '=' ) {
                                        ss.es = Internal.Gd0.qACCEPTEQUAL;
                                        PushName( ref ss );
                                    }
 else {
                                        ss.esb.Append( ch );
                                    }
                                }
                                break;
                            case (int)Internal.Gd0.qACCEPTEQUAL:
                                // After '=': a quote opens a quoted value, whitespace gives the
                                // attribute an empty value, and any other character begins an
                                // unquoted value.
                                if ( IsWhite( ch ) ) {
                                    ss.es = Internal.Gd0.qACCEPT;
                                    ss.elst.CpJs( "" );
                                }
 else {
                                    switch ( ch ) {
                                        case '"':
                                            ss.es = Internal.Gd0.qgDValue;
                                            break;
                                        case '\'':
                                            ss.es = Internal.Gd0.qgSValue;
                                            break;
                                        default:
                                            ss.es = Internal.Gd0.qgVALUE;
                                            ss.esb.Append( ch );
                                            break;
                                    }
                                }
                                break;
                            case (int)Internal.Gd0.qgVALUE:
                                // An unquoted value runs to the next whitespace. If '>' or "/>"
                                // comes first, the main machine ends the tag and FlushPending
                                // stores the value. '&' starts an entity, with ehstate remembering
                                // this state.
                                if ( IsWhite( ch ) ) {
                                    ss.es = Internal.Gd0.qACCEPT;
                                    ss.elst.CpJs( ss.esb.ToString( ) );
                                    ss.esb.Length = 0;
                                }
 else {
                                    if ( ch == '&' ) {
                                        ehstate = ss.es;
                                        ss.es = Internal.Gd0.qgVALUEENTITY;
                                    }
 else {
                                        ss.esb.Append( ch );
                                    }
                                }
                                break;
                            case (int)Internal.Gd0.qgDValue:
                                // A double-quoted value ends at '"', which stores the gathered
                                // text and moves to qACCEPTVALUE; the quotes themselves are never
                                // appended. For x="1", the first '"' enters qgDValue, '1' is
                                // appended, and the second '"' stores "1".
                                switch ( ch ) {
                                    case '"':
                                        ss.es = Internal.Gd0.qACCEPTVALUE;
                                        ss.elst.CpJs( ss.esb.ToString( ) );
                                        ss.esb.Length = 0;
                                        break;
                                    case '&':
                                        ehstate = ss.es;
                                        ss.es = Internal.Gd0.qgVALUEENTITY;
                                        break;
                                    default:
                                        ss.esb.Append( ch );
                                        break;
                                }
                                break;
                            case (int)Internal.Gd0.qgSValue:
                                // The single-quoted form works the same way, ending at '\''.
                                if ( ch == '\'' ) {
                                    ss.es = Internal.Gd0.qACCEPTVALUE;
                                    ss.elst.CpJs( ss.esb.ToString( ) );
                                    ss.esb.Length = 0;
                                }
 else {
                                    if ( ch == '&' ) {
                                        ehstate = ss.es;
                                        ss.es = Internal.Gd0.qgVALUEENTITY;
                                    }
 else {
                                        ss.esb.Append( ch );
                                    }
                                }
                                break;
                            case (int)Internal.Gd0.qACCEPTVALUE:
                                // After a closing quote, whitespace returns to qACCEPT. Other
                                // characters are appended to esb without starting a new item.
                                if ( IsWhite( ch ) ) {
                                    ss.es = Internal.Gd0.qACCEPT;
                                }
 else {
                                    ss.esb.Append( ch );
                                }
                                break;
                            case (int)Internal.Gd0.qgVALUEENTITY:
                                // Entity inside a value. The name goes into sbcer until ';', then
                                // the resolved text is appended to the value and ehstate restores
                                // the quoted or unquoted state, so b="a&lt;c" stores "a<c".
                                if ( ch == ';' ) {
                                    ss.tmp = ResolveEntity( ref ss );
                                    ss.esb.Append( ss.tmp );
                                    ss.es = ehstate;
                                }
 else {
                                    ss.sbcer.Append( ch );
                                }
                                break;
                            case (int)Internal.Gd0.qgCLOSE:
                                // A bracketed item ends at ']' and is stored as a full group of
                                // four: three empty name entries, then the bracket content as the
                                // value. This keeps the readers that step by four aligned.
                                if ( ch == ']' ) {
                                    ss.es = Internal.Gd0.qACCEPTVALUE;
                                    ss.elst.CpJs( "" );
                                    ss.elst.CpJs( "" );
                                    ss.elst.CpJs( "" );
                                    ss.elst.CpJs( ss.esb.ToString( ) );
                                    ss.esb.Length = 0;
                                }
 else {
                                    ss.esb.Append( ch );
                                }
                                break;
                        }
                        bnext = false;
                    }
                    // A callback that sets bBreak stops the parse after the current character; the
                    // finally block still releases the working objects.
                    if ( bBreak ) {
                        return;
                    }
                }
                // EndDocument is reached only when the input runs out; the fatal paths and bBreak
                // return before it.
                EndDocument();
            } finally {
                // FreeObject is called on all six working objects whether Parse ends normally,
                // returns early or throws.
                LorlaRel.RTL.__Global.FreeObject( ss.sb );
                LorlaRel.RTL.__Global.FreeObject( ss.sbcer );
                LorlaRel.RTL.__Global.FreeObject( ss.stack );
                LorlaRel.RTL.__Global.FreeObject( ss.elst );
                LorlaRel.RTL.__Global.FreeObject( ss.esb );
                LorlaRel.RTL.__Global.FreeObject( ss.esbq );
            }
        }
        public DRAROVEL_SAXContentHandler( )


        {
            global::Internal.cc6.VTki();
            // The locator is created here and given a link back to this handler through spdO, so
            // it exists before any parse and its LineNumber can be read while an error is handled.
            locator = new Internal.ndj();
            ( locator as Internal.ndj ).spdO = this;
            // Line and column start at 0 here; Parse sets both to 1 when it begins.
            columnNo = 0;
            lineNo = 0;
            sPath = "";
            bBreak = false;
            // With bEncoding on, LoadFromStream detects a code page before parsing. With
            // bPreserveWhiteSpace off, ProcessText reports trimmed text.
            bEncoding = true;
            bReadLineOnly = false;
            bPreserveWhiteSpace = false;
        }
        /// <summary>
        /// Parse XML data from the file.
        ///
        /// @param _path  path to the xml file
        /// </summary>
        public void LoadFromFile( string _path )
        {
            System.IO.Stream strm;
            strm = new LorlaRel.RENNORIX.DRAROVEL_FileStream( _path , 32u ) ;
            try {
                // The path is stored before parsing so every EGIS_Exception raised afterwards
                // carries it. The stream is disposed in the finally block even when parsing
                // throws.
                sPath = _path;
                LoadFromStream( strm );
            } finally {
                {System.IDisposable _dispose = strm as System.IDisposable; if ( _dispose != null ) _dispose.Dispose();}
                strm = null ;
            }
        }
        /// <summary>
        /// Parse XML data from the stream.
        ///
        /// @param _stream  stream containing xml data
        /// </summary>

        public void LoadFromStream( System.IO.Stream _stream )
        {
            long n ;
            Internal.XdS wh ;
            // n remembers where the XML starts, so the stream can be rewound after encoding
            // detection has read from it. This needs a stream that supports both reading and
            // setting Position.
            n = _stream.Position;
            // With bEncoding set, Internal.XdS reads the stream and its DpdX becomes codePage;
            // otherwise a fixed code page is used.
            if ( bEncoding ) {
                wh = new Internal.XdS( );
                try {
                    wh.LoadFromStream( _stream );
                    codePage = wh.DpdX;
                } finally {
                    // On the detection path bReadLineOnly is cleared, so Parse started from here
                    // reads whole buffers with ReadBuffer.
                    bReadLineOnly = false;
                    {System.IDisposable _dispose = wh as System.IDisposable; if ( _dispose != null ) _dispose.Dispose();}
                    wh = null ;
                }
            }
 else {
                codePage = 65001;
            }
            // Rewinding to n makes the parser start from the same position the detection started
            // from.
            _stream.Position = n;
            reader = new LorlaRel.RENNORIX.DRAROVEL_TextStreamReader(_stream);
            try {
              // The chosen code page is applied only if the reader reports CodePage 0; a non-zero
              // value that the reader set for itself is kept.
              if ( reader.CodePage == 0 ) reader.CodePage = codePage;
                try {
                    Parse( );
                } catch( Exception ex ) {
                    throw new LorlaRel.RENNORIX.EGIS_Exception( LorlaRel.RTL.__Global.Format( "Error parsing XML (line %d, column %d) with the message: " , new object[]{ locator.LineNumber, locator.ColumnNumber } ) + ex.Message, sPath, locator.LineNumber )  ;
                }
            } finally {
              {System.IDisposable _dispose = reader as System.IDisposable; if ( _dispose != null ) _dispose.Dispose();}
              // The reader is disposed and cleared after every load, including when Parse throws.
              reader = null ;
            }
        }
        /// <summary>
        /// Replace tabs and line feeds with spaces and drop other control characters.
        ///
        /// @param _str string to be processed
        /// @return processed string
        /// </summary>
        public string RemoveWhitesFast( string _str )
        {
            string result = "" ;
            int p, i, l ;
            char c1 ;
            // The output can never be longer than the input, because each character is either
            // kept, turned into one space, or dropped, so an array of the input length is enough.
            // Null input gives an empty array.
            char[] s = new char[_str != null ? _str.Length : 0];
            p = 0;
            // l is the last index given by StringLast. It is raised by one before the loop so that
            // the do-while stops right after the last character.
            l = LorlaRel.RTL.__Global.StringLast( _str );
            i = 0;
            if ( i <= l ) {
                l ++;
                do {
                    c1 = _str[i];
                    // Characters from ' ' upward are kept. Tab and LF each become one space, and
                    // every other control character, CR included, is dropped, so "a\tb\r\nc"
                    // becomes "a b c".
                    if ( c1 >= ' ' ) {
                        s[p] = c1;
                        p ++;
                    }
 else {
                        if ( ( ( c1 == '\t' ) || ( c1 == '\n' ) ) ) {
                            s[p] = ' ';
                            p ++;
                        }
                    }
                    i ++;
                } while (i != l);
            }
            // Only the first p filled slots make up the result.
            result = new string( s, 0, p );
            return result;
        }
        /// <summary>
        /// Transform common chars into entity reference.
        /// <code>&amp; &lt; &gt; &quot; &apos;</code>
        ///
        /// @param _str string to be processed
        /// @return processed string
        /// </summary>
        public string EscapeText( string _str )
        {
            string result = "" ;
            EscapeData  edta;
            int l, i;
            char ch;
            edta = new EscapeData( );

            edta.sb = new StringBuilder( );
            try {
                // The builder is sized to the input length up front and filled by index;
                // AppendEntity grows it by the entity length minus one, because the entity
                // replaces one character. For example "a<b" grows from length 3 to 6 for "a&lt;b".
                edta.sb.Length = _str != null ? _str.Length : 0;
                // idst is the next write position in the builder. The default branch copies one
                // character there, and AppendEntity writes entity text there.
                edta.idst = 0;
                l = LorlaRel.RTL.__Global.StringLast( _str );
                i = 0;
                if ( i <= l ) {
                    l ++;
                    do {
                        ch = _str[i];
                        // The five characters &, <, >, ' and " are replaced, so "it's" becomes
                        // "it&apos;s". Every other character is copied unchanged.
                        switch ( ch ) {
                            case '&':
                                AppendEntity( ref edta, "&amp;" );
                                break;
                            case '<':
                                AppendEntity( ref edta, "&lt;" );
                                break;
                            case '>':
                                AppendEntity( ref edta, "&gt;" );
                                break;
                            case '\'':
                                AppendEntity( ref edta, "&apos;" );
                                break;
                            case '"':
                                AppendEntity( ref edta, "&quot;" );
                                break;
                            default:
                                edta.sb[edta.idst] = _str[i];
                                edta.idst ++;
                                break;
                        }
                        i ++;
                    } while (i != l);
                }
            } finally {
                // The result is built from the builder in the finally block, and the builder is
                // then released with FreeObject.
                result = edta.sb.ToString();
                LorlaRel.RTL.__Global.FreeObject( edta.sb );
            }
            return result;
        }
        /* DRAROVEL_SAXContentHandler VIRTUAL SECTION */

        /// <summary>
        /// Receive notification of the beginning of a document.
        /// </summary>
        public override void StartDocument() {
            /*intentionally empty block */
        }
        /// <summary>
        /// Receive notification of the end of a document.
        /// </summary>
        public override void EndDocument() {
            /*intentionally empty block */
        }

        /// <summary>
        /// Receive notification of the start of an element.
        ///
        /// @param _uri the namespace URI, or the empty string if the element has no namespace URI or if namespace processing is not being performed
        /// @param _lname the local name, or the empty string if namespace processing is not being performed
        /// @param _qname the qualified name (with prefix), or the empty string if qualified names are not available
        /// @param _attribs the Attributes attached to the element. If there are no attributes, it shall be
        ///                 an empty Attributes object. The value of this object after startElement returns is undefined
        /// </summary>
        public override void StartElement(string _uri, string _lname, string _qname, IVBSAXAttributes _attribs) {
            /*intentionally empty block */
        }

        /// <summary>
        /// Receive notification of the end of an element.
        ///
        /// @param _uri namespace URI
        /// @param _lname local name
        /// @param _qname  qualified name
        /// </summary>
        public override void EndElement(string _uri, string _lname, string _qname) {
            /*intentionally empty block */
        }

        /// <summary>
        /// Receive notification of character data.
        ///
        /// @param chars the characters
        /// </summary>
        public override void Characters(string _chars) {
            /*intentionally empty block */
        }

        /// <summary>
        /// Receive notification of ignorable whitespace in element content.
        ///
        /// @param _chars ignorable characters
        /// </summary>
        public override void IgnorableWhitespace(string _chars) {
            /*intentionally empty block */
        }

        /// <summary>
        /// Begin the scope of a prefix-URI Namespace mapping.
        ///
        /// @param _prefix the Namespace prefix being declared must be an empty string
        ///               for the default element namespace
        /// @param _uri   the Namespace URI the prefix is mapped to
        /// </summary>
        public override void StartPrefixMapping(string _prefix, string _uri) {
            /*intentionally empty block */
        }

        /// <summary>
        /// End the scope of a prefix-URI Namespace mapping.
        /// @param prefix the Namespace prefix being declared must be an empty string
        ///              for the default element namespace
        ///
        /// @param _prefix prefix
        /// </summary>
        public override void EndPrefixMapping(string _prefix) {
            /*intentionally empty block */
        }

        /// <summary>
        /// Receive notification of a processing instruction.
        /// @note Application shall not attempt to resolve any external identifiers
        /// into input sources
        ///
        /// @param _target the processing instruction target
        /// @param _data the processing instruction data, or <b>null</b> if  none was supplied.
        ///              The data does not include any whitespace
        ///              separating it from the target
        /// </summary>
        public override void ProcessingInstruction(string _target, string _data) {
            /*intentionally empty block */
        }

        /// <summary>
        /// Receive notification of a skipped entity.
        ///
        /// @param _name the name of the skipped entity. If it is a parameter entity, the name will begin with '%',
        ///             and if it is the external DTD subset, it will be the string '[dtd]'
        /// </summary>
        public override void SkippedEntity(string _name) {
            /*intentionally empty block */
        }


        /// <summary>
        /// Receive a Locator object for document events.
        ///
        /// @param _locator A locator for all SAX document events.
        /// </summary>
        public override void PutDocumentLocator(ISAXLocator_ _locator) {
            /*intentionally empty block */
        }

        /// <summary>
        /// Receive notification of a recoverable error.
        ///
        /// @param _locator document locator
        /// @param _message exception message
        /// @param _code    exception code
        /// </summary>
        public override void Error(ISAXLocator_ _locator, string _message, int _code) {
            /*intentionally empty block */
        }


        /// <summary>
        /// Report a fatal XML parsing error.
        /// This is the only place where SAX exception is raised.
        /// Throws Exception
        ///
        /// @param _locator document locator
        /// @param _message exception message
        /// @param _code    exception code
        /// </summary>
        public override void FatalError(ISAXLocator_ _locator, string _message, int _code) {
            // FatalError is the only callback that throws by default. LoadFromStream catches that
            // exception and rethrows it with line and column added, so callers see an
            // EGIS_Exception in either case.
            throw new LorlaRel.RENNORIX.EGIS_Exception( _message, sPath, locator.LineNumber)  ;
        }


        /// <summary>
        /// Report an XML parser warning.
        ///
        /// @param _locator document locator
        /// @param _message exception message
        /// @param _code    exception code
        /// </summary>
        public override void IgnorableWarning(ISAXLocator_ _locator, string _message, int _code) {
            /*intentionally empty block */
        }

        /* DRAROVEL_SAXContentHandler VIRTUAL EXTRA SECTION */

        /// <summary>
        /// Receive notification of XML declaration statement.
        ///
        /// @param _ver   XML version
        /// @param _enc   encoding identifier
        /// @param _stndl stand-alone declaration flag
        /// </summary>
        public virtual void _XMLDecl(string _ver, string _enc, string _stndl) {
            /*intentionally empty block */
        }

        /// <summary>
        /// Receive notification of document type declaration statement.
        ///
        /// @param _data contents of declaration statement
        /// </summary>
        public virtual void _DocType(string _data) {
            /*intentionally empty block */
        }

        /// <summary>
        /// Receive notification of XML content.
        ///
        /// @param _chars contents
        /// </summary>
        public virtual void _Content(string _chars) {
            /*intentionally empty block */
        }

        /// <summary>
        /// Receive notification of XML comment.
        ///
        /// @param _chars contents
        /// </summary>
        public virtual void _Comment(string _chars) {
            /*intentionally empty block */
        }

        /// <summary>
        /// Receive notification of XML XML CDATA.
        ///
        /// @param _chars contents
        /// </summary>
        public virtual void _CDATA(string _chars) {
            /*intentionally empty block */
        }
#region Private Declarations

        /// <summary>
        /// Working state for EscapeText, passed by reference to AppendEntity so that idst advances
        /// in the caller's copy of this struct.
        /// </summary>
        internal struct EscapeData {
            public System.Text.StringBuilder sb ;
            public int idst ;
        }

        /// <summary>
        /// All parse state in one struct, shared by the static Process methods. Every method takes
        /// it by ref, because a copy would leave Parse holding stale states and strings.
        /// </summary>
        internal struct ParserState {
            /// <summary>
            /// lf is the handler whose callbacks the static methods call.
            /// </summary>
            public LorlaRel.RTL.XML.DRAROVEL_SAXContentHandler lf ;
            public System.Text.StringBuilder esb ;
            public Internal.wdt elst ;
            public string epref ;
            public System.Text.StringBuilder esbq ;
            /// <summary>
            /// es is the tag machine's state and s the main machine's state; the two advance side
            /// by side on every character that has bnext set.
            /// </summary>
            public Internal.Gd0 es ;
            public Internal.rdC s ;
            public Internal.FdX stack ;
            public System.Text.StringBuilder sb ;
            /// <summary>
            /// tmp, slnm, svlu, suri and sqnm are scratch values that the Process methods overwrite
            /// on each call.
            /// </summary>
            public string tmp ;
            public string slnm ;
            public string svlu ;
            /// <summary>
            /// atts holds the attributes of the tag being reported and is released after its
            /// StartElement call.
            /// </summary>
            public LorlaRel.RTL.XML.DRAROVEL_SAXAttributes atts ;
            public string suri ;
            public string sqnm ;
            /// <summary>
            /// sbcer gathers an entity name between '&amp;' and ';'; cer receives the number parsed
            /// from a '#' entity.
            /// </summary>
            public System.Text.StringBuilder sbcer ;
            public int cer ;
        } // END struct ParserState

#endregion Private Declarations
        /// <summary>
        /// Expand SAX Error
        ///
        /// @param _a  parser data
        /// @param _b  message
        /// @param _c  code
        /// </summary>
        internal static void RaiseError( ref ParserState _a, string _b, int _c )
        {
            // Error is empty by default, so recoverable problems such as a mismatched end tag are
            // ignored and parsing goes on unless a subclass overrides it.
            _a.lf.Error( _a.lf.locator, _b, _c );
        }
        /// <summary>
        /// Expand SAX Fatal Error
        ///
        /// @param _a  parser data
        /// @param _b  message
        /// @param _c  code
        /// </summary>
        internal static void RaiseFatalError( ref ParserState _a, string _b, int _c )
        {
            // FatalError throws by default, so the caller's return after this call is reached only
            // if an override does not throw.
            _a.lf.FatalError( _a.lf.locator, _b, _c );
        }
        /// <summary>
        /// Expand SAX Warning
        ///
        /// @param _a  parser data
        /// @param _b  message
        /// @param _c  code
        /// </summary>
        internal static void RaiseWarning( ref ParserState _a, string _b, int _c )
        {
          // IgnorableWarning is empty by default.
          _a.lf.IgnorableWarning( _a.lf.locator, _b, _c );
        }
        /// <summary>
        /// Processing what was accepted.
        ///
        /// @param _a parser data
        /// </summary>
        internal static void PushName( ref ParserState _a )
        {
            // With nothing gathered after the prefix, epref alone is the name, and the entries are
            // name, empty prefix, name. Otherwise esb holds the local part and the entries are
            // "prefix:local", prefix, local; epref "a" with esb "b" gives "a:b", "a", "b". Both
            // builders end empty.
            if ( _a.esb.Length == 0 ) {
                _a.elst.CpJs( _a.epref );
                _a.elst.CpJs( "" );
                _a.elst.CpJs( _a.epref );
            }
 else {
                string s;
                s = _a.esb.ToString();
                _a.esb.Length = 0;
                _a.esbq.Append( _a.epref );
                _a.esbq.Append( ':' );
                _a.esbq.Append( s );
                _a.elst.CpJs( _a.esbq.ToString() );
                _a.esbq.Length = 0;
                _a.elst.CpJs( _a.epref );
                _a.elst.CpJs( s );
            }
        }
        /// <summary>
        /// Processing what was accepted.
        ///
        /// @param _a parser data
        /// </summary>
        internal static void FlushPending( ref ParserState _a )
        {
            // Called when a tag closes, to finish whatever item the tag machine was partway
            // through, so a name or value cut off by '>', "/>" or "?>" still gets its entries.
            // "<a>" arrives here in qABATTRKEYELE with "a" gathered and yields "a", "", "a". In
            // qACCEPT or qACCEPTVALUE nothing is added.
            switch ( (int)_a.es ) {
                case (int)Internal.Gd0.qABATTRKEYELE:
                    _a.epref = _a.esb.ToString();
                    _a.esb.Length = 0;
                    PushName( ref _a );
                    break;
                case (int)Internal.Gd0.qACCEPTPREF:
                    PushName( ref _a );
                    break;
                case (int)Internal.Gd0.qgSTARTPREF:
                    _a.epref = _a.esb.ToString();
                    _a.esb.Length = 0;
                    PushName( ref _a );
                    // An attribute name ended by the tag's end with no '=' gets an empty value, so
                    // its group is still four entries long.
                    _a.elst.CpJs( "" );
                    break;
                case (int)Internal.Gd0.qOTHER:
                    PushName( ref _a );
                    _a.elst.CpJs( "" );
                    break;
                case (int)Internal.Gd0.qACCEPTPREF1:
                case (int)Internal.Gd0.qACCEPTPREF2:
                case (int)Internal.Gd0.qACCEPTPREF3:
                case (int)Internal.Gd0.qACCEPTPREF4:
                    _a.epref = _a.esb.ToString();
                    _a.esb.Length = 0;
                    PushName( ref _a );
                    _a.elst.CpJs( "" );
                    break;
                case (int)Internal.Gd0.qACCEPTEQUAL:
                    // '=' with no value before the tag ends stores the gathered text, which is
                    // empty at that point, as the value.
                    _a.elst.CpJs( _a.esb.ToString() );
                    _a.esb.Length = 0;
                    break;
                case (int)Internal.Gd0.qgVALUE:
                    _a.elst.CpJs( _a.esb.ToString() );
                    _a.esb.Length = 0;
                    break;
                case (int)Internal.Gd0.qgDValue:
                    // A quoted value still open here is stored as the gathered text taken from
                    // offset 1 through __Global.Copy.
                    _a.elst.CpJs( LorlaRel.RTL.__Global.Copy( _a.esb.ToString() , 1 , _a.esb.Length-1 ) );
                    break;
                case (int)Internal.Gd0.qgSValue:
                    _a.elst.CpJs( LorlaRel.RTL.__Global.Copy( _a.esb.ToString() , 1 , _a.esb.Length-1 ) );
                    break;
            }
        }
        /// <summary>
        /// Reset the tag parsing state.
        ///
        /// @param _a parser data
        /// </summary>
        internal static void ResetTag( ref ParserState _a )
        {
            // Prepares for the next tag. bpJg is called on the entry list, both builders are
            // emptied, and the tag machine returns to qABATTRKEYELE for the next name.
            _a.elst.bpJg();
            _a.esb.Length = 0;
            _a.esbq.Length = 0;
            _a.es = Internal.Gd0.qABATTRKEYELE;
        }
        /// <summary>
        /// Process text.
        ///
        /// @param _a parser data
        /// </summary>
        internal static void ProcessText( ref ParserState _a )
        {
            // The state moves to sICHDECLKEY first, because this runs on '<' and the next
            // character names the construct.
            _a.s = Internal.rdC.sICHDECLKEY;
            // Text outside any open element, such as whitespace before the root or after it
            // closes, is dropped without a callback.
            if ( _a.stack.Count == 0 ) {
                __Global.saxSBClear( _a.sb );
                return;
            }
            // Whitespace-only text is never reported, even with bPreserveWhiteSpace set. Otherwise
            // that flag chooses between the untrimmed and the trimmed text, and Characters and
            // _Content receive the same string.
            _a.tmp = LorlaRel.RTL.__Global.Trim( _a.sb.ToString() );
            if ( ( _a.tmp != null ? _a.tmp.Length : 0 ) > 0 ) {
                if ( _a.lf.bPreserveWhiteSpace ) {
                    _a.tmp = _a.sb.ToString();
                    _a.lf.Characters( _a.tmp );
                    _a.lf._Content( _a.tmp );
                }
 else {
                    _a.lf.Characters( _a.tmp );
                    _a.lf._Content( _a.tmp );
                }
            }
            // ss.sb is emptied here, and the comment, CDATA and DOCTYPE states rely on this to
            // start gathering from nothing.
            __Global.saxSBClear( _a.sb );
        }
        /// <summary>
        /// Process ?...?.
        ///
        /// @param _a parser data
        /// </summary>
        internal static void ProcessDeclaration( ref ParserState _a )
        {
            bool sa ;
            string sver, senc;
            int ii;
            // Reached on "?>". The main state goes back to text before the entries are read.
            _a.s = Internal.rdC.sICHDECLSTART;
            // FlushPending runs first, so a last attribute or a bare target such as "<?pi?>" is
            // already in elst.
            FlushPending( ref _a );
            _a.slnm = _a.elst.DpJ3[0];
            // The target "xml" makes this the XML declaration; any other target is a processing
            // instruction.
            if ( LorlaRel.RTL.__Global.CompareText( _a.slnm , "xml" ) == 0 ) {
                // A declaration after the root has opened is reported through RaiseError, which is
                // silent by default, and is still passed on.
                if ( _a.stack.Count > 0 ) {
                    RaiseError( ref _a, "XML declaration must appear before the root element." , 61697 );
                }
                // Defaults for missing pseudo-attributes: version "1.0", encoding "UTF-8",
                // standalone yes.
                sver = "1.0";
                senc = "UTF-8";
                sa = true;
                // Attribute groups start at entry 3 and take four entries each, with the name at
                // ii and the value at ii+3. For "<?xml version="1.0"?>" the entries are xml, "",
                // xml, version, "", version, 1.0, so one pass sets sver to "1.0".
                ii = 3;
                while ( ii < _a.elst.ypJm-1 ) {
                    _a.slnm = _a.elst.DpJ3[ii];
                    if ( LorlaRel.RTL.__Global.CompareText( _a.slnm , "version" ) == 0 ) {
                        sver = _a.elst.DpJ3[ii+3];
                    }
 else {
                        if ( LorlaRel.RTL.__Global.CompareText( _a.slnm , "encoding" ) == 0 ) {
                            senc = _a.elst.DpJ3[ii+3];
                        }
 else {
                            if ( LorlaRel.RTL.__Global.CompareText( _a.slnm , "standalone" ) == 0 ) {
                                // Any standalone value other than "yes" counts as "no";
                                // pseudo-attributes with other names are skipped.
                                if ( LorlaRel.RTL.__Global.CompareText( _a.elst.DpJ3[ii+3] , "yes" ) == 0 ) {
                                    sa = true;
                                }
 else {
                                    sa = false;
                                }
                            }
                        }
                    }
                    ii += 4;
                }
                if ( sa ) {
                    _a.lf._XMLDecl( sver, senc, "yes" );
                }
 else {
                    _a.lf._XMLDecl( sver, senc, "no" );
                }
            }
 else {
                // For any other target, the data is what UpJU returns, taken from offset 4 to the
                // end through __Global.Copy, and it is passed along with the target name.
                _a.tmp = _a.elst.UpJU();
                _a.svlu = LorlaRel.RTL.__Global.Copy( _a.tmp , 4 , ( _a.tmp != null ? _a.tmp.Length : 0 ) - 4 );
                _a.lf.ProcessingInstruction( _a.slnm , _a.svlu );
            }
            // ResetTag clears the entry list and the tag machine so the next tag starts fresh.
            ResetTag( ref _a );
        }
        /// <summary>
        /// Process element.
        ///
        /// @param _a parser data
        /// </summary>
        internal static void ProcessStartTag( ref ParserState _a )
        {
            System.Collections.Generic.List<Internal.Md1 > tha ;
            Internal.Md1 ym ;
            int ii;
            // Reached on the '>' of a start tag. The state returns to text, and any pending name
            // or value is flushed before the entries are read.
            _a.s = Internal.rdC.sICHDECLSTART;
            FlushPending( ref _a );
            _a.atts = new DRAROVEL_SAXAttributes(  );
            try {
                // tha collects this element's namespace declarations. For each one, SpJ8 gets the
                // element's qualified name, OpJB the declared prefix ("" for a plain xmlns) and
                // ppJi the URI value.
                tha = new System.Collections.Generic.List<Internal.Md1 >( );
                ii = 3;
                while ( ii < _a.elst.ypJm-1 ) {
                    // An attribute whose prefix or whole name is "xmlns" is collected as a
                    // namespace declaration for this element.
                    if ( ( LorlaRel.RTL.__Global.CompareText( _a.elst.DpJ3[ii+1] , "xmlns" ) == 0 ) || ( LorlaRel.RTL.__Global.CompareText( _a.elst.DpJ3[ii] , "xmlns" ) == 0 ) ) {
                        ym = new Internal.Md1();
                        // A plain xmlns attribute has an empty prefix entry. "xmlns:p" has prefix
                        // xmlns and local name p, so p becomes the declared prefix.
                        if ( ( _a.elst.DpJ3[ii+1] != null ? _a.elst.DpJ3[ii+1].Length : 0 ) == 0 ) {
                            ym.SpJ8 = _a.elst.DpJ3[0];
                            ym.OpJB = "";
                            ym.ppJi = _a.elst.DpJ3[ii+3];
                            tha.Add( ym );
                        }
 else {
                            ym.SpJ8 = _a.elst.DpJ3[0];
                            ym.OpJB = _a.elst.DpJ3[ii+2];
                            ym.ppJi = _a.elst.DpJ3[ii+3];
                            tha.Add( ym );
                        }
                    }
                    // Every attribute, namespace declarations included, is added with type "CDATA"
                    // and a URI looked up from its prefix through the stack's npdp.
                    _a.suri = _a.stack.npdp( _a.elst.DpJ3[ii+1] );
                    _a.slnm = _a.elst.DpJ3[ii+2];
                    _a.sqnm = _a.elst.DpJ3[ii];
                    _a.svlu = _a.elst.DpJ3[ii+3];
                    _a.atts.AddAttribute( _a.suri , _a.slnm , _a.sqnm , "CDATA" , _a.svlu );
                    ii += 4;
                }
                // The element's own URI is looked up through npdp before this element's
                // declarations are handed to the stack below.
                _a.suri = _a.stack.npdp( _a.elst.DpJ3[1] );
                _a.slnm = _a.elst.DpJ3[2];
                _a.sqnm = _a.elst.DpJ3[0];
                // StartElement is called before StartPrefixMapping for this element's prefixes.
                _a.lf.StartElement( _a.suri , _a.slnm , _a.sqnm , _a.atts );
                // The element name goes onto the tag stack through SpJK, or through wpJz together
                // with its declarations when it has any.
                if ( ( tha != null ? tha.Count : 0 ) == 0 ) {
                    _a.stack.SpJK( _a.elst.DpJ3[0] );
                }
 else {
                    _a.stack.wpJz( _a.elst.DpJ3[0], tha );
                    if ( tha != null )
                    for( int k = 0; k < tha.Count; k++) {
                        // StartPrefixMapping is called only for declarations with a non-empty
                        // prefix; a plain xmlns produces no call.
                        if ( String.Compare( tha[k].OpJB, "" ) != 0 ) {
                            ym = tha[k];
                            _a.lf.StartPrefixMapping( ym.OpJB, ym.ppJi );
                        }
                    }
                }
            } finally {
                // atts is released through FreeObject even when a callback throws. The call takes
                // the reference by ref, and the returned reference is written back.
                object tmpObj0 = _a.atts;
                LorlaRel.RTL.__Global.FreeObject( ref tmpObj0 );
                _a.atts = (DRAROVEL_SAXAttributes)tmpObj0 ;
            }
            ResetTag( ref _a );
        }
        /// <summary>
        /// Process </...
        ///
        /// @param _a parser data
        /// </summary>
        internal static void ProcessEndTag( ref ParserState _a )
        {
            // Reached on the '>' of "</name>". The state returns to text and any pending name is
            // flushed.
            _a.s = Internal.rdC.sICHDECLSTART;
            FlushPending( ref _a );
            // The end tag name is compared with the value jpdq gives, which the error message
            // presents as the last start tag. On a match spdb is called and EndElement reports the
            // end.
            if ( LorlaRel.RTL.__Global.CompareText( _a.elst.DpJ3[0] , _a.stack.jpdq() ) == 0 ) {
                _a.stack.spdb();
                // The URI lookup runs after spdb has been called.
                _a.suri = _a.stack.npdp( _a.elst.DpJ3[1] );
                _a.slnm = _a.elst.DpJ3[2];
                _a.sqnm = _a.elst.DpJ3[0];
                _a.lf.EndElement( _a.suri , _a.slnm , _a.sqnm );
            }
 else {
                // A mismatch such as "<a></b>" goes to RaiseError, which is silent by default.
                // EndElement is not called; Epd5 receives the end tag's name and parsing
                // continues.
                RaiseError( ref _a, LorlaRel.RTL.__Global.Format( "End tag </%s> does not match the last start tag <%s>." , new object[]{ _a.elst.DpJ3[0], _a.stack.jpdq() } ), 61699);
                _a.stack.Epd5( _a.elst.DpJ3[0] );
            }
            ResetTag( ref _a );
        }
        /// <summary>
        /// Process empty element.
        ///
        /// @param _a parser data
        /// </summary>
        internal static void ProcessEmptyTag( ref ParserState _a )
        {
            // Reached on "/>". The element is reported as StartElement followed at once by
            // EndElement with the same names.
            _a.s = Internal.rdC.sICHDECLSTART;
            FlushPending( ref _a );
            _a.atts = new DRAROVEL_SAXAttributes(  );
            try {
                // Here xmlns attributes are added only as ordinary attributes. Nothing is
                // collected for them, no StartPrefixMapping is called, and the stack is used only
                // for URI lookups.
                for ( int ii = 3; ii < _a.elst.ypJm-1; ii += 4 ) {
                    _a.suri = _a.stack.npdp( _a.elst.DpJ3[ii+1] );
                    _a.slnm = _a.elst.DpJ3[ii+2];
                    _a.sqnm = _a.elst.DpJ3[ii];
                    _a.svlu = _a.elst.DpJ3[ii+3];
                    _a.atts.AddAttribute( _a.suri , _a.slnm , _a.sqnm , "CDATA" , _a.svlu );
                }
                _a.suri = _a.stack.npdp( _a.elst.DpJ3[1] );
                _a.slnm = _a.elst.DpJ3[2];
                _a.sqnm = _a.elst.DpJ3[0];
                _a.lf.StartElement( _a.suri , _a.slnm , _a.sqnm , _a.atts );
                _a.lf.EndElement( _a.suri , _a.slnm , _a.sqnm );
            } finally {
                object tmpObj1 = _a.atts;
                LorlaRel.RTL.__Global.FreeObject( ref tmpObj1 );
                _a.atts = (DRAROVEL_SAXAttributes)tmpObj1 ;
            }
            ResetTag( ref _a );
        }
        /// <summary>
        /// Process comment.
        ///
        /// @param _a parser data
        /// </summary>
        internal static void ProcessComment( ref ParserState _a )
        {
            // Reached on "-->". There is no FlushPending or ResetTag, because comment text never
            // reaches the tag machine.
            _a.s = Internal.rdC.sICHDECLSTART;
            _a.tmp = _a.sb.ToString();
            // ss.sb ends with the two dashes of "--", so all but its last two characters are kept
            // and then trimmed. "<!-- hi -->" gathers " hi --" and reports "hi"; "<!---->" gathers
            // "--" and reports nothing.
            _a.svlu = LorlaRel.RTL.__Global.Trim( LorlaRel.RTL.__Global.Copy( _a.tmp , 0 , _a.tmp.Length-2 ) );
            if ( ( _a.svlu != null ? _a.svlu.Length : 0 ) > 0 ) {
                _a.lf._Comment( _a.svlu );
            }
            __Global.saxSBClear( _a.sb );
        }
        /// <summary>
        /// Process CDATA.
        ///
        /// @param _a parser data
        /// </summary>
        internal static void ProcessCData( ref ParserState _a )
        {
            _a.s = Internal.rdC.sICHDECLSTART;
            _a.tmp = _a.sb.ToString();
            // Same cut as for comments: the trailing "]]" is dropped and the text trimmed.
            // Whitespace-only CDATA is therefore not reported, and reported CDATA loses leading
            // and trailing whitespace. Characters and _CDATA receive the same string.
            _a.svlu = LorlaRel.RTL.__Global.Trim( LorlaRel.RTL.__Global.Copy( _a.tmp , 0 , _a.tmp.Length-2 ) );
            if ( ( _a.svlu != null ? _a.svlu.Length : 0 ) > 0 ) {
                _a.lf.Characters( _a.svlu );
                _a.lf._CDATA( _a.svlu );
            }
            __Global.saxSBClear( _a.sb );
        }
        /// <summary>
        /// Process !DOCTYPE...
        ///
        /// @param _a parser data
        /// </summary>
        internal static void ProcessDocType( ref ParserState _a )
        {
            _a.s = Internal.rdC.sICHDECLSTART;
            // A DOCTYPE after the root has opened is reported through RaiseError and is still
            // passed to _DocType.
            if ( _a.stack.Count > 0 ) {
                RaiseError( ref _a, "Document type declaration must appear before the root element." , 61698 );
            }
            // The text after "<!DOCTYPE", including any bracketed subset, is trimmed and passed
            // on, so "<!DOCTYPE root>" gives "root".
            _a.tmp = LorlaRel.RTL.__Global.Trim( _a.sb.ToString() );
            _a.lf._DocType( _a.tmp );
            __Global.saxSBClear( _a.sb );
        }
        /// <summary>
        /// &...;
        ///
        /// @param _a parser data
        /// @return processed string
        /// </summary>
        internal static string ResolveEntity( ref ParserState _a )
        {
            string result = "" ;
            string s;
            // The gathered name is read and sbcer is emptied at once, so the next entity starts
            // with an empty buffer.
            _a.tmp = _a.sbcer.ToString();
            _a.sbcer.Length = 0;
            // The five predefined names match without regard to case, so "&AMP;" also gives "&".
            if ( LorlaRel.RTL.__Global.CompareText( _a.tmp , "quot" ) == 0 ) {
              result = new string('\"',1);
            }
 else {
                if ( LorlaRel.RTL.__Global.CompareText( _a.tmp , "amp" ) == 0 ) {
                    result = new string('&',1);
                }
 else {
                    if ( LorlaRel.RTL.__Global.CompareText( _a.tmp , "apos" ) == 0 ) {
                        result = new string('\'',1);
                    }
 else {
                        if ( LorlaRel.RTL.__Global.CompareText( _a.tmp , "lt" ) == 0 ) {
                            result = new string('<',1);
                        }
 else {
                            if ( LorlaRel.RTL.__Global.CompareText( _a.tmp , "gt" ) == 0 ) {
                                result = new string('>',1);
                            }
 else {
                                // Names that start with '#' are numeric. An empty name, from "&;",
                                // makes tmp[0] throw here, and LoadFromStream rethrows that as its
                                // parse error.
                                if ( _a.tmp[0] == '#' ) {
                                    s = LorlaRel.RTL.__Global.Copy( _a.tmp , 1 , _a.tmp.Length-1 );
                                    // The digits after '#' go through TryStrToInt, and the value
                                    // becomes one character, "#65" giving 'A'. The (short) cast
                                    // keeps the low 16 bits in an unchecked context, so "#65601"
                                    // also gives 'A'.
                                    if ( LorlaRel.RTL.__Global.TryStrToInt( s, out _a.cer ) ) {
                                      result = new string((char)(short)_a.cer,1);
                                    }
 else {
                                        // A number that does not parse goes to RaiseError. Like an
                                        // unknown name in the final else, it comes back as '$',
                                        // the name and ';', so "&foo;" becomes "$foo;".
                                        RaiseError( ref _a, "Wrong character entity reference." , 61701 );
                                      result = "$" + _a.tmp + ";";
                                    }
                                }
 else {
                                  result = "$" + _a.tmp + ";";
                                }
                            }
                        }
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Add entity to processed text.
        ///
        /// @param _a    parser data
        /// @param _str string to be processed
        /// </summary>
        internal static void AppendEntity( ref EscapeData _a, string _str )
        {
            int l, i;
            // The builder already holds one slot for the character being replaced, so it grows by
            // the entity length minus one; "&amp;" adds 4 slots.
            _a.sb.Length = _a.sb.Length + ( _str != null ? _str.Length : 0 ) - 1;
            // The entity text is copied one character at a time from idst onward, leaving idst
            // just past it. In "a<b", '<' writes "&lt;" at positions 1 to 4 and idst becomes 5,
            // where 'b' then goes.
            l = LorlaRel.RTL.__Global.StringLast( _str );
            i = 0;
            if ( i <= l ) {
                l ++;
                do {
                    _a.sb[_a.idst] = _str[i];
                    _a.idst ++;
                    i ++;
                } while (i != l);
            }
        }

#region Private Declarations

        /// <summary>
        /// Locator
        /// </summary>
        internal ISAXLocator_ locator;
        /// <summary>
        /// Tag stack.
        /// </summary>
        internal object tagStack;
        /// <summary>
        /// Source XML file stream.
        /// </summary>
        internal RENNORIX.DRAROVEL_TextStreamReader reader;
        /// <summary>
        /// XML encoding.
        /// </summary>
        internal int codePage;
        /// <summary>
        /// Actual line
        /// </summary>
        internal int lineNo;
        /// <summary>
        /// Actual column
        /// </summary>
        internal int columnNo;
        /// <summary>
        /// sPath is the path given to LoadFromFile, or "" from the constructor; it goes into every
        /// EGIS_Exception. LoadFromStream on its own does not change it.
        /// </summary>
        protected internal string sPath ;
        /// <summary>
        /// Reset by Parse and checked after each character; setting it true from a callback ends
        /// Parse early without EndDocument.
        /// </summary>
        protected internal bool bBreak ;
        /// <summary>
        /// Turns on code page detection in LoadFromStream; true after construction.
        /// </summary>
        protected internal bool bEncoding ;
        /// <summary>
        /// Makes Parse read through ReadXMLHeader instead of ReadBuffer. LoadFromStream clears it
        /// when detection runs.
        /// </summary>
        protected internal bool bReadLineOnly ;
        /// <summary>
        /// Makes ProcessText report the untrimmed text, as long as that text is not whitespace
        /// only.
        /// </summary>
        protected internal bool bPreserveWhiteSpace ;
#endregion Private Declarations
    } // END class DRAROVEL_SAXContentHandler
} // END namespace LorlaRel.RTL.XML
