/*
 * Parses XML text one character at a time and reports what it finds through overridable SAX-style
 * callbacks. Most callbacks are empty here, so a subclass supplies the behaviour; FatalError is
 * the exception and throws. LoadFromFile opens a file and hands it to LoadFromStream, which picks
 * a code page, wraps the stream in a text reader, runs loadFromSource, and wraps any exception
 * with the line and column. loadFromSource drives two state machines over one shared ParserState.
 * The first separates text, tags, comments, CDATA, processing instructions and DOCTYPE. The second
 * splits tag contents into names, prefixes and attribute values in a flat list, and the static do*
 * helpers turn that list into callbacks when each construct closes.
 */
namespace LorlaRel.XML
{
    using System;
    using System.Collections.Generic;
    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;
    using static LorlaRel.RTL.__Global;

    /// <summary>
    /// The base class only parses; subclasses override the empty callbacks to consume events. Error
    /// and IgnorableWarning do nothing here, so problems raised through them, such as a mismatched
    /// end tag or a declaration after the root, are passed over and parsing continues. FatalError
    /// throws, which ends the parse.
    /// </summary>
    public class DRAROVEL_SAXContentHandler : ISAXErrorHandler_ 
    {
        /// <summary>
        /// Created in the constructor and linked back to this handler through oSAX. FatalError and
        /// LoadFromStream read LineNumber and ColumnNumber from it when they build exception
        /// messages.
        /// </summary>
        internal ISAXLocator_ FLocator ;
        internal object oStream ;
        /// <summary>
        /// Exists only while a LoadFromStream call runs. That method's finally block disposes it
        /// and sets it to null, so loadFromSource depends on being called from there.
        /// </summary>
        internal DRAROVEL_TextStreamReader oReader ;
        /// <summary>
        /// Code page chosen by LoadFromStream, either from the declaration reader or UTF-8. It is
        /// applied to the text reader only when the reader reports code page 0.
        /// </summary>
        internal int iCodePage ;
        /// <summary>
        /// loadFromSource resets both counters to 1 for each parse. A lone CR, a lone LF or a CR LF
        /// pair moves to the next line and resets the column; any other character adds one to the
        /// column.
        /// </summary>
        internal int iLine ;
        internal int iColumn ;
        /// <summary>
        /// Set by LoadFromFile and passed into every EGIS_Exception as the source name. A direct
        /// LoadFromStream call keeps whatever an earlier load left here, which is empty on a fresh
        /// instance.
        /// </summary>
        protected internal string sPath ;
        /// <summary>
        /// Cleared at the start of each parse and checked after every character. If a callback sets
        /// it, loadFromSource returns at once and EndDocument is not called.
        /// </summary>
        protected internal bool bBreak ;
        protected internal bool bEncoding ;
        /// <summary>
        /// Picks ReadLine over ReadBuffer when refilling the input. LoadFromStream clears it
        /// whenever bEncoding is on, so reading line by line only applies when encoding discovery
        /// is off.
        /// </summary>
        protected internal bool bReadLineOnly ;
        /// <summary>
        /// Read by doTagOpen. When set, text content is reported untrimmed, but text that is only
        /// whitespace is still dropped.
        /// </summary>
        protected internal bool bPreserveWhiteSpace ;

        /// <summary>
        /// Hands out the locator created in the constructor; the same object is passed to the error
        /// callbacks.
        /// </summary>
        protected internal override ISAXLocator_ fget_Locator() { return FLocator; }

        /// <summary>
        /// Only tab, CR, LF and space count. Any character above space returns false through the
        /// early exit, and any other control character below 0x20 also returns false because no
        /// case matches it.
        /// </summary>
        internal bool isWhiteSpace(char _char)
        {
            bool Result = false;

            if( _char > 0x20 ) return Result;
            switch (_char) {
                case '\t':
                case '\r':
                case '\n':
                case ' ': Result = true;
                    break;
            }
            return Result;
        }
        
        /// <summary>
        /// Runs the whole parse over oReader. Each character first updates the line and column,
        /// then moves the markup state in state.s. When that step sets eol, the same character is
        /// also fed to the tag tokenizer in state.es, which fills state.elst. vs holds the state to
        /// resume after a quoted section, cp the state after a text entity reference, and ecp the
        /// state after an entity reference inside an attribute value.
        /// </summary>
        internal void loadFromSource()
        {
            string  tmp         ;
            char ch             ;
            // True when the previous character was CR, so that the LF of a CR LF pair does not
            // count a second line.
            bool cr = false     ;
            bool eol = false    ;

            // Return state for Quote1 and Quote2: Element, or ProcInst for quotes inside a
            // processing instruction.
            T_saxState vs = 0        ;
            T_saxState cp = 0        ;
            T_saxElementState ecp = 0 ;
            ParserState state = new ParserState() ;

            // ---------------------------------------------------------------------

            int fix603521Count = 0          ;
            // The index starts above the count, which forces a read on the first pass. After each
            // read, fix603521Count holds the last index to consume in tmp, taken from StringLast,
            // and fix603521Int holds the next index.
            int fix603521Int = 1            ;

            // ---------------------------------------------------------------------

            state.clb = this ;
            // Cleared here as well as in the constructor, so a break requested during an earlier
            // parse does not stop this one.
            bBreak = false ;
            // Every buffer and list the static helpers share lives in this one struct. It is
            // created fresh for each parse and released in the finally block below. sb holds text,
            // comment, CDATA and DOCTYPE bodies in turn, because doTagOpen empties it at every
            // '<'.
            state.sb      = new System.Text.StringBuilder();
            state.sb.Capacity = 255                       ;
            state.sbcer   = new System.Text.StringBuilder();
            state.sbcer.Capacity = 255 ;
            state.stack   = new T_saxStack()               ;
            // Flat list the tokenizer fills for the current tag: qualified name, prefix and local
            // name, followed by four entries per attribute.
            state.elst    = new T_saxList( 50 )           ;
            state.esb     = new System.Text.StringBuilder();
            state.esb.Capacity = 255                   ;
            state.esbq    = new System.Text.StringBuilder();
            state.esbq.Capacity = 255                  ;

            try
            {
                // Links the element stack back to this handler before any callback can run.
                state.stack.oSAX = this ;
                // Called before any input is read, so it fires even for an empty stream.
                StartDocument();
                ch = '\0'   ;
                state.s = T_saxState.Outside;
                vs = T_saxState.Outside;
                cp = T_saxState.Outside;
                eol = false ;
                // The first character the tokenizer receives is taken as the start of a tag or
                // instruction name; resetElement restores this state after each tag.
                state.es = T_saxElementState.EPrefix ;
                iColumn = 1 ;
                iLine = 1   ;
                cr = false  ;
                tmp = ""    ;
                for ( ; ; )
                {
                    // Refills tmp once every index up to the stored count has been consumed.
                    if ( fix603521Int > fix603521Count )
                    {
                        if ( oReader.Eof() ) break;
                        // Each read replaces tmp entirely; characters are then taken from it one
                        // at a time by index.
                        if (bReadLineOnly) tmp = oReader.ReadLine() ;
                        else               tmp = oReader.ReadBuffer() ;
                        fix603521Count = StringLast( tmp );
                        // A negative count from StringLast ends the loop the same way Eof does,
                        // and EndDocument then runs.
                        if ( fix603521Count < 0 ) break ;
                        fix603521Int = 0 ;
                    } ;

                    ch = tmp[fix603521Int];
                    fix603521Int++ ;

                    // Updates line and column before the character is interpreted, so an error
                    // raised for this character reports its own position.
                    switch ( ch )
                    {
                        case '\n' :
                            if (! cr )
                            {
                                iColumn = 1     ;
                                iLine ++       ;
                            }
                            cr = false     ;
                            break ;
                        case '\r' :
                            iColumn = 1     ;
                            iLine ++       ;
                            cr = true      ;
                            break   ;
                        default:
                            iColumn = iColumn + 1 ;
                            cr = false     ;
                            break   ;
                    }

                    // Markup state machine; each case decides the next state, and some set eol to
                    // pass the character on to the tokenizer.
                    switch ( state.s )
                    {
                        // Text between tags: '<' closes the text run and starts a tag, '&' starts
                        // an entity reference, and any other character is added to the text
                        // buffer.
                        case T_saxState.Outside :
                            if ( ch == '<')
                            {
                                // Reports the text gathered so far, if any, and moves to Inside.
                                doTagOpen( ref state );
                            }
                            else if ( ch == '&' )
                            {
                                // Saves Outside so that CharEntRef can return to it after the ';'.
                                cp = state.s ;
                                state.s = T_saxState.CharEntRef;
                            }
                            else
                                state.sb.Append( ch );
                            break ;

                        // Collects the entity name in sbcer until ';', then adds the resolved text
                        // to sb. For example, "&lt;" adds "<" to the current text.
                        case T_saxState.CharEntRef :
                            if ( ch == ';' )
                            {
                                state.tmp = resolveCharEntity( ref state );
                                state.sb.Append( state.tmp );        
                                state.s = cp ;
                            }
                            else state.sbcer.Append( ch );
                            break ;

                        // Decides the tag kind from the first character after '<': a closing tag,
                        // a processing instruction, a '!' construct, or an element name.
                        case T_saxState.Inside :
                            switch ( ch )
                            {
                                case '/' :
                                    state.s = T_saxState.ElementEnd;
                                    break ;

                                case '?' :
                                    state.s = T_saxState.ProcInstName;
                                    vs = T_saxState.ProcInst;
                                    break ;

                                case '!' :
                                    state.s = T_saxState.Exclamation ;
                                    break ;
                                
                                default:
                                    // Whitespace directly after '<' is fatal; for example "< a>"
                                    // stops the parse here.
                                    if (isWhiteSpace(ch))
                                    {
                                        raiseFatalError( ref state, "Unexpected character.", 61696 );
                                        return ;
                                    }
                                    // The first name character is sent to the tokenizer through
                                    // eol, and vs is set so that quotes inside this tag return to
                                    // Element.
                                    state.s = T_saxState.ElementName;
                                    vs = T_saxState.Element ;
                                    eol = true  ;
                                    break ;
                            }
                            break ;

                        // A second '?' straight after "<?" goes to the end check, so "<??>" is
                        // accepted with an empty target. Any other character starts the target
                        // name and goes to the tokenizer.
                        case T_saxState.ProcInstName :
                            if (ch == '?' )
                            {
                                state.s = T_saxState.ProcInstEnd;
                            }
                            else
                            {
                                state.s = T_saxState.ProcInst;
                                eol = true ;
                            }
                            break   ;

                        // The body of the instruction is tokenized like element attributes. Quotes
                        // switch to Quote1 or Quote2 so that a '?' inside a quoted value does not
                        // end the instruction.
                        case T_saxState.ProcInst :
                            if (ch == '?' )
                            {
                                state.s = T_saxState.ProcInstEnd;
                            }
                            else if (ch == '"' )
                            {
                                vs = state.s;
                                state.s = T_saxState.Quote1;
                                eol = true ;
                            }
                            else if (ch == '\'')
                            {
                                vs = state.s;
                                state.s = T_saxState.Quote2;
                                eol = true ;
                            }
                            else
                                eol = true ;
                            break   ;

                        // The character after a '?' outside quotes must be '>'. For example, "<?a
                        // b?c?>" is fatal at the 'c'.
                        case T_saxState.ProcInstEnd :
                            if (ch == '>')
                            {
                                doProcInstEnd( ref state );
                            }
                            else
                            {
                                raiseFatalError( ref state, "Unexpected character.", 61696 );
                                return ;
                            }
                            break   ;

                        // Handles the second character after '<'. For "<a>", the '>' arrives here
                        // and starts the element at once; for "<a/>", the '/' arrives here.
                        case T_saxState.ElementName:
                            switch (ch)
                            {
                                case '/' :
                                    state.s = T_saxState.ElementEmptyEnd;
                                    break ;
                                
                                case '>' :
                                    doElementStart( ref state ) ;
                                    break ;

                                default:
                                    state.s = T_saxState.Element;
                                    eol = true ;
                                    break ;
                            }
                            break ;

                        // Inside a start tag, an unquoted '/' always means an empty-element
                        // ending. A slash within quotes, as in b='x/y', never reaches this case
                        // because the Quote states handle it.
                        case T_saxState.Element :
                            switch (ch)
                            {
                                case '/' :
                                    state.s = T_saxState.ElementEmptyEnd;
                                    break ;

                                case '>' :
                                    doElementStart( ref state ) ;
                                    break;

                                // The opening quote is itself passed to the tokenizer, where the
                                // AValue state turns it into AValue1 or AValue2.
                                default:
                                    switch (ch)
                                    {
                                        case '"' :
                                            vs = state.s ;
                                            state.s = T_saxState.Quote1;
                                            eol = true  ;
                                            break ;
                                        
                                        case '\'' :
                                            vs = state.s ;
                                            state.s = T_saxState.Quote2;
                                            eol = true  ;
                                            break ;
                                        
                                        default :                                                     
                                            eol = true  ;
                                            break ;
                                    }
                                    break ;
                            }
                            break ;

                        // Feeds the name of a closing tag to the tokenizer until '>'. The '/'
                        // itself is never fed, and whitespace as in "</a >" moves the tokenizer to
                        // Whitespace, which completes the name.
                        case T_saxState.ElementEnd :
                            if (ch == '>')
                            {
                                doElementEnd( ref state );
                            }
                            else
                                eol = true ;
                            break   ;

                        // After an unquoted '/', only '>' is accepted; "<a/ >" is fatal.
                        case T_saxState.ElementEmptyEnd :
                            if (ch == '>')
                            {
                                doElementEmpty( ref state );
                            }
                            else
                            {
                                raiseFatalError( ref state, "Unexpected character.", 61696 );
                                return ;
                            }
                            break   ;

                        // Every character, including the closing quote, goes to the tokenizer. The
                        // closing quote returns the markup state to the one saved in vs.
                        case T_saxState.Quote1 :
                            if (ch == '"' ) state.s = vs ;
                            eol = true  ;
                            break ;

                        case T_saxState.Quote2 :
                            if (ch == '\'' ) state.s = vs ;
                            eol = true  ;
                            break ;

                        // Only "<!-", "<![" and "<!D" are accepted; anything else, such as
                        // "<!ENTITY", is fatal.
                        case T_saxState.Exclamation :
                            switch (ch)
                            {
                                case '-' :
                                    state.s = T_saxState.Comment1;
                                    break ;

                                case '[' :
                                    state.s = T_saxState.CDATA1;
                                    break ;

                                case 'D' :
                                    state.s = T_saxState.DOCTYPE1;
                                    break ;
                                
                                default:
                                    raiseFatalError( ref state, "Unexpected character.", 61696 );
                                    return ;
                            }
                            break ;

                        // The comment opener must be exactly "<!--".
                        case T_saxState.Comment1 :
                            if ( ch == '-' ) state.s = T_saxState.Comment2 ;
                            else
                            {
                                raiseFatalError( ref state, "Unexpected character.", 61696 );
                                return ;
                            }
                            break   ;

                        // The comment body, including every dash, is kept in sb; doCommentEnd
                        // later drops the last two characters of the buffer.
                        case T_saxState.Comment2 :
                            if (ch == '-') 
                            {
                                state.s = T_saxState.CommentEnd1;
                                state.sb.Append( ch ) ;
                            }
                            else state.sb.Append( ch ) ;
                            break   ;

                        // A single dash followed by another character, as in "a-b", returns to the
                        // body.
                        case T_saxState.CommentEnd1 :
                            if ( ch == '-' ) 
                            {
                                state.s = T_saxState.CommentEnd2;
                                state.sb.Append( ch );
                            }
                            else
                            {
                                state.s = T_saxState.Comment2;
                                state.sb.Append( ch );
                            }
                            break   ;

                        // "--" not followed by '>' is kept as part of the body, and scanning goes
                        // on.
                        case T_saxState.CommentEnd2 :
                            if ( ch == '>' ) 
                            {
                                doCommentEnd( ref state );
                            }
                            else
                            {
                                state.s = T_saxState.Comment2;
                                state.sb.Append( ch );
                            }
                            break   ;

                        // CDATA1 through CDATA6 match "CDATA[" one character per state; any
                        // mismatch is fatal.
                        case T_saxState.CDATA1 :
                            if ( ch == 'C' ) state.s = T_saxState.CDATA2;
                            else
                            {
                                raiseFatalError( ref state, "Unexpected character.", 61696 );
                                return ;
                            }
                            break   ;

                        case T_saxState.CDATA2 :
                            if ( ch == 'D' ) state.s = T_saxState.CDATA3;
                            else
                            {
                                raiseFatalError( ref state, "Unexpected character.", 61696 );
                                return ;
                            }
                            break   ;

                        case T_saxState.CDATA3 :
                            if ( ch == 'A' ) state.s = T_saxState.CDATA4;
                            else
                            {
                                raiseFatalError( ref state, "Unexpected character.", 61696 );
                                return ;
                            }
                            break   ;

                        case T_saxState.CDATA4 :
                            if ( ch == 'T') state.s = T_saxState.CDATA5;
                            else
                            {
                                raiseFatalError( ref state, "Unexpected character.", 61696 );
                                return ;
                            }
                            break   ;

                        case T_saxState.CDATA5 :
                            if ( ch == 'A' ) state.s = T_saxState.CDATA6;
                            else
                            {
                                raiseFatalError( ref state, "Unexpected character.", 61696 );
                                return ;
                            }
                            break   ;

                        case T_saxState.CDATA6 :
                            if ( ch == '[' ) state.s = T_saxState.CDATA7;
                            else
                            {
                                raiseFatalError( ref state, "Unexpected character.", 61696 );
                                return ;
                            }
                            break   ;

                        // CDATA body: every character is kept, and ']' starts checking for the
                        // "]]>" terminator.
                        case T_saxState.CDATA7 :
                            if (ch == ']' ) 
                            {
                                state.s = T_saxState.CDATAEnd1;
                                state.sb.Append( ch ) ;
                            }
                            else state.sb.Append( ch ) ;
                            break   ;

                        case T_saxState.CDATAEnd1 :
                            if ( ch == ']' ) 
                            {
                                state.s = T_saxState.CDATAEnd2;
                                state.sb.Append( ch );
                            }
                            else
                            {
                                state.s = T_saxState.CDATA7;
                                state.sb.Append( ch );
                            }
                            break   ;

                        // Extra ']' characters keep this state, so "]]]>" still ends the section,
                        // with one more ']' kept in the buffer.
                        case T_saxState.CDATAEnd2 :
                            switch (ch)
                            {
                                case '>' :
                                    doCDATAEnd( ref state ) ;
                                    break;
                                
                                case ']' :
                                    state.sb.Append( ch );
                                    break   ;
                                
                                default:
                                    state.s = T_saxState.CDATA7;
                                    state.sb.Append( ch );
                                    break;
                            }
                            break   ;

                        // DOCTYPE1 through DOCTYPE6 match "OCTYPE" after the 'D' seen in
                        // Exclamation; any mismatch is fatal.
                        case T_saxState.DOCTYPE1 :
                            if ( ch == 'O' ) state.s = T_saxState.DOCTYPE2;
                            else
                            {
                                raiseFatalError( ref state, "Unexpected character.", 61696 );
                                return ;
                            }
                            break   ;

                        case T_saxState.DOCTYPE2 :
                            if ( ch == 'C' ) state.s = T_saxState.DOCTYPE3;
                            else
                            {
                                raiseFatalError( ref state, "Unexpected character.", 61696 );
                                return ;
                            }
                            break   ;

                        case T_saxState.DOCTYPE3 :
                            if ( ch == 'T' ) state.s = T_saxState.DOCTYPE4;
                            else
                            {
                                raiseFatalError( ref state, "Unexpected character.", 61696 );
                                return ;
                            }
                            break   ;

                        case T_saxState.DOCTYPE4 :
                            if ( ch == 'Y' ) state.s = T_saxState.DOCTYPE5;
                            else
                            {
                                raiseFatalError( ref state, "Unexpected character.", 61696 );
                                return ;
                            }
                            break   ;

                        case T_saxState.DOCTYPE5 :
                            if ( ch == 'P' ) state.s = T_saxState.DOCTYPE6;
                            else
                            {
                                raiseFatalError( ref state, "Unexpected character.", 61696 );
                                return ;
                            }
                            break   ;

                        case T_saxState.DOCTYPE6 :
                            if ( ch == 'E' ) state.s = T_saxState.DOCTYPE7;
                            else
                            {
                                raiseFatalError( ref state, "Unexpected character.", 61696 );
                                return ;
                            }
                            break   ;

                        // Collects the declaration text. '[' opens an internal subset, inside
                        // which '>' does not end the declaration.
                        case T_saxState.DOCTYPE7 : 
                            if ( ch == '[' ) 
                            {
                                state.sb.Append( ch ) ;
                                state.s = T_saxState.DOCTYPE8;
                            }
                            else if (ch == '>' )
                                    doDocTypeEnd( ref state ) ;
                            else state.sb.Append( ch ) ;
                            break   ;

                        // Inside the brackets every character is collected, and ']' returns to
                        // DOCTYPE7, where the next '>' ends the declaration.
                        case T_saxState.DOCTYPE8 :
                            if ( ch == ']' ) 
                            {
                                state.sb.Append( ch );
                                state.s = T_saxState.DOCTYPE7;
                            }
                            else state.sb.Append( ch ) ;
                            break   ;
                    }

                    // Tag tokenizer. It runs only for characters the markup step marked with eol,
                    // so text, comment, CDATA and DOCTYPE characters never reach it.
                    if ( eol )
                    {
                        switch (state.es)
                        {
                            // Skips whitespace between items. The first other character starts an
                            // attribute name, or a bracketed section if it is '['.
                            case T_saxElementState.Whitespace:
                                if ( ! isWhiteSpace(ch))
                                {
                                    if ( ch == '[' ) state.es = T_saxElementState.DTD ;
                                    else
                                    {
                                        state.es = T_saxElementState.APrefix ;
                                        // A leading 'x' or 'X' may begin an xmlns declaration, so
                                        // letter matching continues in the Axmlns states.
                                        if ( ch == 'x' || ch == 'X' ) state.es = T_saxElementState.Axmlns1 ;
                                        state.esb.Append( ch ) ;
                                    }
                                }
                                break ;

                            // Collects the tag name until ':' or whitespace. A name that ends at
                            // '>' or '/' is finished later by flushName.
                            case T_saxElementState.EPrefix:
                                if ( isWhiteSpace(ch))
                                {
                                    state.es = T_saxElementState.Whitespace ;
                                    state.epref = state.esb.ToString() ;
                                    state.esb.Length = 0    ;
                                    // The buffer was just emptied, so addNames takes its no-prefix
                                    // branch; for "<a b" this adds "a", "" and "a".
                                    addNames( ref state );
                                }
                                else if (ch == ':')
                                {
                                    // The part before ':' becomes the prefix, and the rest of the
                                    // name is collected in EName.
                                    state.es = T_saxElementState.EName ;
                                    state.epref = state.esb.ToString() ;
                                    state.esb.Length = 0    ;
                                }
                                else state.esb.Append( ch ) ;
                                break ;

                            // Collects the local part after the prefix; for example "<p:a " adds
                            // "p:a", "p" and "a".
                            case T_saxElementState.EName:
                                if ( isWhiteSpace(ch))
                                {
                                    state.es= T_saxElementState.Whitespace ;
                                    addNames( ref state );
                                }
                                else
                                    state.esb.Append( ch ) ;
                                break ;

                            // Collects an attribute name that has no prefix so far.
                            case T_saxElementState.APrefix:
                                if ( isWhiteSpace(ch))
                                {
                                    // An attribute with no '=' before whitespace gets its three
                                    // name entries plus an empty value, which keeps the groups of
                                    // four aligned.
                                    state.es= T_saxElementState.Whitespace ;
                                    state.epref = state.esb.ToString() ;
                                    state.esb.Length = 0    ;
                                    addNames( ref state );
                                    state.elst.Add( "" ) ;
                                }
                                else if ( ch == 'x' || ch == 'X' )
                                {
                                    state.esb.Append( ch ) ;
                                    state.es = T_saxElementState.Axmlns1 ;
                                }
                                else if ( ch == '=' )
                                {
                                    // '=' completes the name and its three entries; the value
                                    // comes next in AValue.
                                    state.es = T_saxElementState.AValue ;
                                    state.epref = state.esb.ToString() ;
                                    state.esb.Length = 0    ;
                                    addNames( ref state );
                                }
                                else if (ch == ':')
                                {
                                    // The text so far is the attribute prefix, and the local part
                                    // is collected in AName.
                                    state.es = T_saxElementState.AName ;
                                    state.epref = state.esb.ToString() ;
                                    state.esb.Length = 0    ;
                                }
                                else state.esb.Append( ch ) ;
                                break ;

                            // Axmlns1 through Axmlns4 follow the letters m, l, n and s, in either
                            // case. Whitespace, '=' and ':' are handled as in APrefix.
                            case T_saxElementState.Axmlns1:
                                if ( isWhiteSpace(ch))
                                {
                                    state.es= T_saxElementState.Whitespace ;
                                    state.epref = state.esb.ToString() ;
                                    state.esb.Length = 0    ;
                                    addNames( ref state );
                                    state.elst.Add( "" ) ;
                                }
                                else if ( ch == 'm' || ch == 'M' )
                                {
                                    state.esb.Append( ch ) ;
                                    state.es = T_saxElementState.Axmlns2 ;
                                }
                                else if ( ch == '=' )
                                {
                                    state.es = T_saxElementState.AValue ;
                                    state.epref = state.esb.ToString() ;
                                    state.esb.Length = 0    ;
                                    addNames( ref state );
                                }
                                else if (ch == ':')
                                {
                                    state.es = T_saxElementState.AName ;
                                    state.epref = state.esb.ToString() ;
                                    state.esb.Length = 0    ;
                                }
                                else state.esb.Append( ch ) ;
                                break ;

                            case T_saxElementState.Axmlns2:
                                if ( isWhiteSpace(ch))
                                {
                                    state.es= T_saxElementState.Whitespace ;
                                    state.epref = state.esb.ToString() ;
                                    state.esb.Length = 0    ;
                                    addNames( ref state );
                                    state.elst.Add( "" ) ;
                                }
                                else if ( ch == 'l' || ch == 'L' )
                                {
                                    state.esb.Append( ch ) ;
                                    state.es = T_saxElementState.Axmlns3 ;
                                }
                                else if ( ch == '=' )
                                {
                                    state.es = T_saxElementState.AValue ;
                                    state.epref = state.esb.ToString() ;
                                    state.esb.Length = 0    ;
                                    addNames( ref state );
                                }
                                else if (ch == ':')
                                {
                                    state.es = T_saxElementState.AName ;
                                    state.epref = state.esb.ToString() ;
                                    state.esb.Length = 0    ;
                                }
                                else state.esb.Append( ch ) ;
                                break ;

                            case T_saxElementState.Axmlns3:
                                if ( isWhiteSpace(ch))
                                {
                                    state.es= T_saxElementState.Whitespace ;
                                    state.epref = state.esb.ToString() ;
                                    state.esb.Length = 0    ;
                                    addNames( ref state );
                                    state.elst.Add( "" ) ;
                                }
                                else if ( ch == 'n' || ch == 'N' )
                                {
                                    state.esb.Append( ch ) ;
                                    state.es = T_saxElementState.Axmlns4 ;
                                }
                                else if ( ch == '=' )
                                {
                                    state.es = T_saxElementState.AValue ;
                                    state.epref = state.esb.ToString() ;
                                    state.esb.Length = 0    ;
                                    addNames( ref state );
                                }
                                else if (ch == ':')
                                {
                                    state.es = T_saxElementState.AName ;
                                    state.epref = state.esb.ToString() ;
                                    state.esb.Length = 0    ;
                                }
                                else state.esb.Append( ch ) ;
                                break ;

                            case T_saxElementState.Axmlns4:
                                if ( isWhiteSpace(ch))
                                {
                                    state.es= T_saxElementState.Whitespace ;
                                    state.epref = state.esb.ToString() ;
                                    state.esb.Length = 0    ;
                                    addNames( ref state );
                                    state.elst.Add( "" ) ;
                                }
                                else if ( ch == 's' || ch == 'S' )
                                {
                                    state.esb.Append( ch ) ;
                                    state.es = T_saxElementState.Axmlns5 ;
                                }
                                else if ( ch == '=' )
                                {
                                    state.es = T_saxElementState.AValue ;
                                    state.epref = state.esb.ToString() ;
                                    state.esb.Length = 0    ;
                                    addNames( ref state );
                                }
                                else if (ch == ':')
                                {
                                    state.es = T_saxElementState.AName ;
                                    state.epref = state.esb.ToString() ;
                                    state.esb.Length = 0    ;
                                }
                                else state.esb.Append( ch ) ;
                                break ;

                            // The full name "xmlns" has been read. '=' makes it a default
                            // namespace declaration, ':' a prefixed one, and any other character
                            // turns it back into an ordinary name.
                            case T_saxElementState.Axmlns5:
                                if ( isWhiteSpace(ch))
                                    state.es = T_saxElementState.Whitespace ;
                                else if ( ch == '=' )
                                {
                                    // For xmlns="u", this adds the group "xmlns", "xmlns", ""; the
                                    // value is added by the AValue states. doElementStart reads
                                    // this group as a declaration with an empty prefix.
                                    state.es = T_saxElementState.AValue ;
                                    state.elst.Add(state.esb.ToString() ); 
                                    state.esb.Length = 0      ;
                                    state.elst.Add( state.elst.Strings[state.elst.Count-1] );
                                    state.elst.Add( "" ) ;
                                }
                                else if (ch == ':')
                                {
                                    state.es = T_saxElementState.AName ;
                                    state.epref = state.esb.ToString() ;
                                    state.esb.Length = 0    ;
                                }
                                else 
                                {
                                    // A longer name such as "xmlnsx" is treated as an ordinary
                                    // attribute name.
                                    state.es = T_saxElementState.APrefix ;
                                    state.esb.Append( ch ) ;
                                }
                                break ; 

                            // Collects the local part of a prefixed attribute name, such as "a" in
                            // xmlns:a or in p:a.
                            case T_saxElementState.AName:
                                if (isWhiteSpace(ch))
                                {
                                    state.es= T_saxElementState.Whitespace ;
                                    addNames( ref state );
                                    state.elst.Add( "" ) ;
                                }
                                else if (  ch == '=' )
                                {
                                    state.es = T_saxElementState.AValue ;
                                    // For xmlns:a= this adds "xmlns:a", "xmlns" and "a", which
                                    // doElementStart later reads as a declaration of prefix a.
                                    addNames( ref state );
                                }
                                else state.esb.Append( ch ) ;
                                break;

                            // Decides the kind of value from its first character: double quote,
                            // single quote, or unquoted.
                            case T_saxElementState.AValue:
                                if ( isWhiteSpace(ch))
                                {
                                    state.es = T_saxElementState.Whitespace ;
                                    // Whitespace directly after '=' records an empty value, so in
                                    // "a= b" the b starts a new attribute.
                                    state.elst.Add( "" ) ;
                                }
                                else
                                {
                                    switch ( ch )
                                    {
                                        case '"' :
                                            state.es = T_saxElementState.AValue1 ;
                                            break ;
                                        case '\'' :
                                            state.es = T_saxElementState.AValue2 ;
                                            break;
                                        default :
                                            state.es = T_saxElementState.AValue0 ;
                                            state.esb.Append( ch ) ;
                                            break;
                                    }
                                }
                                break ;

                            // An unquoted value runs until whitespace; if the tag ends first,
                            // flushName adds it.
                            case T_saxElementState.AValue0:
                                if ( isWhiteSpace(ch))
                                {
                                    state.es = T_saxElementState.Whitespace ;
                                    state.elst.Add( state.esb.ToString() ) ;
                                    state.esb.Length = 0    ;
                                }
                                else if ( ch == '&' )
                                {
                                    // Saves the current value state so that ACharEntRef can return
                                    // to it after the ';'.
                                    ecp = state.es ;
                                    state.es = T_saxElementState.ACharEntRef;
                                }
                                else state.esb.Append( ch ) ;
                                break ;

                            // A double-quoted value runs to the next double quote, and entity
                            // references in it are resolved.
                            case T_saxElementState.AValue1:
                                switch (ch)
                                {
                                    case '"' :
                                        // After a closing quote, the value is added and whitespace
                                        // is expected before the next attribute.
                                        state.es = T_saxElementState.RequireWhitespace;
                                        state.elst.Add( state.esb.ToString() ) ;
                                        state.esb.Length = 0 ;
                                        break  ;

                                    case '&' :
                                        ecp = state.es ;
                                        state.es = T_saxElementState.ACharEntRef;
                                        break ;
                        
                                    default:
                                        state.esb.Append( ch );
                                        break   ;
                                }
                                break ;

                            case T_saxElementState.AValue2:
                                if ( ch == '\'' )
                                {
                                    state.es = T_saxElementState.RequireWhitespace;
                                    state.elst.Add( state.esb.ToString() ) ;
                                    state.esb.Length = 0 ;
                                }
                                else if ( ch == '&' )
                                {
                                    ecp = state.es ;
                                    state.es = T_saxElementState.ACharEntRef;
                                }
                                else state.esb.Append( ch ) ;
                                break ;

                            // Other characters are put into the name buffer without leaving this
                            // state.
                            case T_saxElementState.RequireWhitespace:
                                if ( isWhiteSpace(ch))
                                    state.es = T_saxElementState.Whitespace ;
                                else
                                    state.esb.Append( ch ) ;
                                break                ;

                            // Collects an entity name inside an attribute value and adds the
                            // resolved text to the value being built.
                            case T_saxElementState.ACharEntRef :
                                if ( ch == ';' )
                                {
                                    state.tmp = resolveCharEntity( ref state );
                                    state.esb.Append( state.tmp );        
                                    state.es = ecp ;
                                }
                                else state.sbcer.Append( ch ) ;
                                break ;

                            // Collects a bracketed section to ']' and stores it as one group:
                            // three empty name entries followed by the text.
                            case T_saxElementState.DTD :
                                if ( ch == ']' ) 
                                {
                                    state.es = T_saxElementState.RequireWhitespace;
                                    state.elst.Add( "" ) ;
                                    state.elst.Add( "" ) ;
                                    state.elst.Add( "" ) ;
                                    state.elst.Add( state.esb.ToString() ) ;
                                    state.esb.Length = 0 ;
                                }
                                else state.esb.Append( ch ) ;
                                break                ;
                        }
                        // Cleared after every tokenized character, so each markup step has to
                        // request tokenizing again.
                        eol = false ;
                    }
                    // A callback can stop the parse between any two characters by setting bBreak.
                    if ( bBreak ) return;
                }
                // Reached only when the input runs out. Returning after a fatal error or a break
                // skips it.
                EndDocument();
            } 
            finally
            {
                // Each buffer is passed to FreeObject by reference and the result is written back
                // into the struct, whether the parse ended normally, by return or by an exception.
                object t_sbj = state.sbcer;
                FreeObject(ref t_sbj);
                state.sbcer = t_sbj as System.Text.StringBuilder;
                object t_sby = state.sb;
                FreeObject(ref t_sby);
                state.sb = t_sby as System.Text.StringBuilder;
                object t_stackw = state.stack;
                FreeObject(ref t_stackw);
                state.stack = t_stackw as T_saxStack;
                object t_elst = state.elst;
                FreeObject(ref t_elst);
                state.elst = t_elst as T_saxList;
                object t_esb = state.esb;
                FreeObject(ref t_esb);
                state.esb = t_esb as System.Text.StringBuilder;
                object t_esbq = state.esbq;
                FreeObject(ref t_esbq);
                state.esbq = t_esbq as System.Text.StringBuilder;
            }

        }

        /// <summary>
        /// Line and column stay 0 until a parse starts. The defaults are encoding discovery on,
        /// buffered reading, and trimmed text content.
        /// </summary>
        public DRAROVEL_SAXContentHandler()  
            : base()
        {
            iColumn = 0         ;
            iLine =  0          ;
            sPath = ""          ;
            bBreak = false      ;
            bEncoding = true    ; // enables xml enconding discovery
            bReadLineOnly = false ;
            bPreserveWhiteSpace = false;
            // The locator is linked back to this handler, so the position it reports belongs to
            // this parser.
            FLocator = new T_saxLocator() ;
            ((T_saxLocator)FLocator).oSAX = this;
        }

        /// <summary>
        /// Records the path for error messages and parses the file. The file stream is disposed
        /// even when parsing throws.
        /// </summary>
        public void LoadFromFile(string _path)
        {
            DRAROVEL_FileStream oFIn = new DRAROVEL_FileStream(_path, 0x20u /* read, deny write */) ;
            try {
                sPath = _path;
                LoadFromStream( oFIn );
            }
            finally
            {
                oFIn.Dispose();
            }

        }

        /// <summary>
        /// The stream must support reading and setting Position. It is read twice: once by the
        /// declaration reader, then again from the same start by the parser. The caller keeps
        /// ownership of the stream.
        /// </summary>
        public void LoadFromStream( System.IO.Stream _stream )
        {
            // Saved so that the parser starts from the same point the declaration reader started
            // from.
            var position = _stream.Position;

            if (bEncoding) 
            {
                // Reads the stream to find the declared encoding, and its Encoding value becomes
                // the code page. The reader is freed in the finally block even if it throws.
                T_saxDeclReader dr = new T_saxDeclReader();
                try
                {
                    dr.LoadFromStream( _stream) ;
                    iCodePage = dr.Encoding;
                }
                finally
                {
                    bReadLineOnly = false;
                    LorlaRel.RTL.__Global.FreeObject(ref dr);
                }
            }
            else 
                iCodePage = System.Text.Encoding.UTF8.CodePage ;

            // Moves back to where the declaration reader began, so the XML declaration itself is
            // parsed as a processing instruction.
            _stream.Position = position;

            oReader = new DRAROVEL_TextStreamReader(_stream) ;
            try {
                // The code page found above is used only when the text reader reports 0.
                if ( oReader.CodePage == 0 )
                    oReader.CodePage = iCodePage;
            
                try {
                    loadFromSource();
                }
                catch (System.Exception exl) {
                  // Every exception from the parse, including the EGIS_Exception that FatalError
                  // throws, is wrapped again with the line and column taken from the locator.
                  throw new EGIS_Exception(Format( "Error parsing XML (line %d, column %d) with the message: ",
                      new object[] { FLocator.LineNumber, FLocator.ColumnNumber } ) +
                      exl.Message, sPath, FLocator.LineNumber);
                }
            }
            finally
            {
                // Only the reader is disposed here; the stream passed in is left to the caller,
                // and LoadFromFile disposes its own.
                oReader.Dispose();
                oReader = null;
            }

        }

        /// <summary>
        /// Returns a copy with control characters handled as follows: tab and LF become a space,
        /// and the rest, including CR, are dropped. For example, "a\r\nb" becomes "a b". The result
        /// is never longer than the input, so the array is sized to the input length.
        /// </summary>
        public string RemoveWhitesFast( string _str )
        {
            var resArr = new char[ _str != null ? _str.Length : 0 ];
            int i, j;

            j = 0;
            // StringLast supplies the last index to visit, and the do-while runs from index 0 up
            // to it.
            int fix603521Count = StringLast( _str );
            i = 0;
            if ( i <= fix603521Count )
            {
                int fix603521Int = fix603521Count + 1;
                do
                {
                    char c = _str[i];
                    // Characters from space upward are kept unchanged; the branch below handles
                    // the control characters.
                    if ( c >= 0x20  )
                    {
                        resArr[j] = c;
                        ++j;
                    } else
                    if ( c == '\t' || c == '\n' ) 
                    {
                        resArr[j] = ' ' ;
                        ++j;
                    }
                    ++i;
                }
                while ( i != fix603521Int ) ;
            }
            return new string( resArr, 0, j );

        }

        /// <summary>
        /// Replaces the five characters &amp;, &lt;, &gt;, apostrophe and double quote with entity
        /// references. For example, "a&lt;b" becomes "a&amp;lt;b". The builder is used as a
        /// fixed-size array written by index, not by Append.
        /// </summary>
        public string EscapeText( string _str )
        {
            var esc = new EscapeState();
            esc.sb = new System.Text.StringBuilder();
            String Result        ;
            int i                ;
            char ch              ;

            try{
                // Sized to the input length first, so that every copied character has a slot;
                // appendEscaped grows the length only by the extra characters each entity adds.
                esc.sb.Length =  _str != null ? _str.Length : 0;
                // Write position in the builder; it can run ahead of i once entities have been
                // written.
                esc.idst = 0       ;

                int fix603521Count = StringLast( _str );
                i = 0;
                 
                if ( i <= fix603521Count )
                {
                    int fix603521Int = fix603521Count + 1 ;
                    do
                    {
                        ch = _str[i] ;
                        switch (ch)
                        {
                            case '&' :
                                appendEscaped( ref esc, "&amp;" );
                                break ;
                            
                            case '<' :
                                appendEscaped( ref esc, "&lt;" );
                                break ;

                            case '>' :
                                appendEscaped( ref esc, "&gt;" );
                                break ;

                            case '\'' :
                                appendEscaped( ref esc, "&apos;" );
                                break ;

                            case '"' :
                                appendEscaped( ref esc, "&quot;" );
                                break ;

                            default:
                                // A plain character goes into the next free slot, which is idst,
                                // not i.
                                esc.sb[esc.idst] = _str[i] ;
                                esc.idst ++ ;
                                break   ;
                        }
                        ++i;
                    }
                    while ( i != fix603521Int ) ;
                }
                // Taken before the builder is passed to FreeObject in the finally block.
                Result = esc.sb.ToString();
            }
            finally 
            {
                object t__temp = esc.sb;
                FreeObject(ref t__temp);
                esc.sb = t__temp as System.Text.StringBuilder;
            }

            return Result;
        }

        /// <summary>
        /// Called by loadFromSource before the first read.
        /// </summary>
        public override void StartDocument()
        {
            
        }


        /// <summary>
        /// Not called when a fatal error or bBreak ends the parse early.
        /// </summary>
        public override void EndDocument()
        {
            
        }


        /// <summary>
        /// Called for both normal and empty elements. Every attribute is reported with type
        /// "CDATA". doElementStart and doElementEmpty pass the attributes object to FreeObject
        /// right after this call returns.
        /// </summary>
        public override void StartElement(string _uri, string _lname, string _qname, IVBSAXAttributes _attribs)
        {
            
        }


        /// <summary>
        /// Called by doElementEnd only when the closing name matches the open element, and by
        /// doElementEmpty right after StartElement.
        /// </summary>
        public override void EndElement(string _uri, string _lname, string _qname)
        {
            
        }


        /// <summary>
        /// Receives text content from doTagOpen and CDATA bodies from doCDATAEnd. Both are trimmed,
        /// except that text keeps its whitespace when bPreserveWhiteSpace is set, and text that is
        /// only whitespace is not reported.
        /// </summary>
        public override void Characters( string _chars )
        {
            
        }


        public override void IgnorableWhitespace( string _chars )
        {
            
        }


        /// <summary>
        /// doElementStart calls this after StartElement, only for declarations with a non-empty
        /// prefix. An empty element's declarations do not trigger it.
        /// </summary>
        public override void StartPrefixMapping( string _prefix, string _uri )
        {
            
        }


        public override void EndPrefixMapping( string _prefix )
        {
            
        }


        /// <summary>
        /// Receives every instruction except the one named "xml", which goes to _XMLDecl instead.
        /// </summary>
        public override void ProcessingInstruction( string _target, string _data )
        {
            
        }


        public override void SkippedEntity( string _name )
        {
            
        }


        public override void PutDocumentLocator( ISAXLocator_ _locator )
        {
            
        }


        /// <summary>
        /// The default does nothing, so after a mismatched end tag, a misplaced declaration or a
        /// bad numeric entity, parsing simply goes on.
        /// </summary>
        public override void Error(ISAXLocator_ _locator, string _message, int _code)
        {
            
        }


        /// <summary>
        /// Throws with the current line, ending the parse. If an override returns instead, the
        /// callers in loadFromSource return right after it, and EndDocument is skipped.
        /// </summary>
        public override void FatalError(ISAXLocator_ _locator, string _message, int _code)
        {
            throw new EGIS_Exception(_message, sPath, FLocator.LineNumber );
        }


        public override void IgnorableWarning(ISAXLocator_ _locator, string _message, int _code)
        {
            
        }

        // really empty
        public virtual void _XMLDecl( string _ver, string _enc, string _stndl )
        {
            
        }
        /// <summary>
        /// Receives the trimmed text after "DOCTYPE" from doDocTypeEnd, including any bracketed
        /// subset.
        /// </summary>
        public virtual void _DocType( string _data )
        {
            
        }
        /// <summary>
        /// Called by doTagOpen alongside Characters with the same string.
        /// </summary>
        public virtual void _Content( string _chars )
        {
            
        }
        /// <summary>
        /// Called by doCommentEnd with the trimmed body, only when that body is not empty.
        /// </summary>
        public virtual void _Comment( string _chars )
        {
            
        }
        /// <summary>
        /// Called by doCDATAEnd after Characters, with the same trimmed, non-empty body.
        /// </summary>
        public virtual void _CDATA( string _chars )
        {
            
        }

        /// <summary>
        /// A struct that the static helpers receive by ref, so their changes reach the single
        /// instance in loadFromSource. Passing it by value would lose every update.
        /// </summary>
        public struct ParserState
        {
            /// <summary>
            /// The handler that receives callbacks; raise* and do* reach the parser's locator and
            /// flags through it.
            /// </summary>
            public DRAROVEL_SAXContentHandler clb              ;
            /// <summary>
            /// Builds the current name or attribute value in the tokenizer and is emptied whenever
            /// a token is stored.
            /// </summary>
            public System.Text.StringBuilder esb           ;
            public T_saxList elst          ;
            /// <summary>
            /// The pending prefix, or the whole name when there is no colon; addNames reads it.
            /// </summary>
            public string epref     ;
            /// <summary>
            /// Scratch buffer used only by addNames to build "prefix:local".
            /// </summary>
            public System.Text.StringBuilder esbq          ;
            public T_saxElementState es    ;
            public T_saxState s            ;
            /// <summary>
            /// Open elements, pushed by doElementStart and popped by doElementEnd. Its Count tells
            /// whether parsing is inside the root, which decides whether text is reported and
            /// whether declarations are misplaced.
            /// </summary>
            public T_saxStack stack        ;
            /// <summary>
            /// Holds the current text run, or the body of a comment, CDATA section or DOCTYPE,
            /// until the matching do* helper reads and clears it.
            /// </summary>
            public System.Text.StringBuilder sb            ;
            /// <summary>
            /// Scratch string shared by several helpers; its value is only meaningful right after
            /// the helper that set it.
            /// </summary>
            public string tmp       ;
            public string slnm      ;
            public string svlu      ;
            public DRAROVEL_SAXAttributes atts ;
            public string suri      ;
            public string sqnm      ;
                                                     // characted entity reference
            public System.Text.StringBuilder sbcer         ;   
            /// <summary>
            /// Target of the numeric parse in resolveCharEntity.
            /// </summary>
            public int cer                                 ;
        };

        /// <summary>
        /// State for EscapeText: the output builder plus the next index to write.
        /// </summary>
        public struct EscapeState
        {
            public System.Text.StringBuilder sb            ;
            public int idst                                ;
        };

        /// <summary>
        /// Sends a non-fatal error through the handler's Error, with its own locator.
        /// </summary>
        public static void raiseError(ref ParserState _state,
                         string _s, int _c)
        {
            _state.clb.Error( _state.clb.FLocator, _s, _c) ;
        }

        
        /// <summary>
        /// Sends a fatal error through FatalError, which throws unless overridden.
        /// </summary>
        public static void raiseFatalError(ref ParserState _state,
                         string _s, int _c)
        {
            _state.clb.FatalError( _state.clb.FLocator, _s, _c) ;
        }

        /// <summary>
        /// Sends a warning through IgnorableWarning; nothing in this file calls it.
        /// </summary>
        public static void raiseWarning(ref ParserState _state,
                         string _s, int _c)
        {
            _state.clb.IgnorableWarning( _state.clb.FLocator, _s, _c);
        }

        /// <summary>
        /// Adds the three name entries for one name: qualified name, prefix and local name. If esb
        /// is empty, the name had no colon and is in epref, so "a" yields "a", "", "a". Otherwise
        /// "p" plus "x" yields "p:x", "p", "x". Both buffers are emptied afterward.
        /// </summary>
        public static void addNames(ref ParserState _state)
        {
            if ( _state.esb.Length == 0 ) 
            {
                _state.elst.Add( _state.epref );
                _state.elst.Add( "") ;
                _state.elst.Add( _state.epref ) ;
            } else
            {
                var vString = _state.esb.ToString() ;
                __Global.saxSBClear( _state.esb );
                _state.esbq.Append( _state.epref );
                _state.esbq.Append( ':' );
                _state.esbq.Append ( vString );
                _state.elst.Add( _state.esbq.ToString() );
                __Global.saxSBClear( _state.esbq ) ;
                _state.elst.Add( _state.epref );
                _state.elst.Add( vString );

            }
        }

        /// <summary>
        /// Completes whatever token the tokenizer is in the middle of when a tag ends at '&gt;',
        /// '/' or '?'. That way "&lt;a&gt;" still gets its name entries and a trailing attribute
        /// gets its value. States that have already stored everything, such as Whitespace and
        /// RequireWhitespace, add nothing.
        /// </summary>
        public static void flushName(ref ParserState _state)
        {
            switch ( _state.es )
            {
                // A tag name that ended directly at '>', such as "<a>", is stored here.
                case T_saxElementState.EPrefix :
                    _state.epref = _state.esb.ToString();
                    __Global.saxSBClear( _state.esb );
                    addNames(ref _state);
                    break;

                case T_saxElementState.EName:
                    addNames(ref _state );
                    break;

                // A trailing attribute with no value, as in "<a b>", gets its names plus an empty
                // value.
                case T_saxElementState.APrefix:
                    _state.epref = _state.esb.ToString();
                    __Global.saxSBClear( _state.esb );
                    addNames(ref _state);
                    _state.elst.Add( "" ) ;
                    break;

                case T_saxElementState.AName:
                    addNames(ref _state);
                    _state.elst.Add( "" ) ;
                    break;

                case T_saxElementState.Axmlns1:
                case T_saxElementState.Axmlns2:
                case T_saxElementState.Axmlns3:
                case T_saxElementState.Axmlns4:
                    _state.epref = _state.esb.ToString();
                    __Global.saxSBClear( _state.esb );
                    addNames(ref _state);
                    _state.elst.Add( "" ) ;
                    break;

                case T_saxElementState.AValue:
                    _state.elst.Add( _state.esb.ToString()  );
                    __Global.saxSBClear( _state.esb ) ;
                    break;

                // A trailing unquoted value, as in "<a b=c>", is stored here.
                case T_saxElementState.AValue0:
                    _state.elst.Add( _state.esb.ToString()  );
                    __Global.saxSBClear( _state.esb ) ;
                    break;

                case T_saxElementState.AValue1:
                    _state.elst.Add( Copy( _state.esb.ToString(), 1, _state.esb.Length-1 ) );
                    break;

                case T_saxElementState.AValue2:
                    _state.elst.Add( Copy( _state.esb.ToString(), 1, _state.esb.Length-1 ) );
                    break;
            }
        }

        /// <summary>
        /// Prepares for the next tag by emptying the list and name buffers and moving the tokenizer
        /// back to reading a name.
        /// </summary>
        public static void resetElement(ref ParserState _state)
        {
            _state.elst.Clear();
            __Global.saxSBClear( _state.esb );
            __Global.saxSBClear( _state.esbq ) ;
            _state.es = T_saxElementState.EPrefix;
        }

        /// <summary>
        /// Called at every '&lt;' outside markup. It reports the text gathered since the previous
        /// tag and then empties sb, so the following comment, CDATA or DOCTYPE starts with an empty
        /// buffer.
        /// </summary>
        public static void doTagOpen(ref ParserState _state)
        {
            _state.s = T_saxState.Inside ;
            // Text before the root element or after it closes is dropped, because nothing is on
            // the stack.
            if ( _state.stack.Count == 0 )
            {
                __Global.saxSBClear( _state.sb ) ;
                return ;
            }
            _state.tmp = _state.sb.ToString();
            _state.tmp = Trim(_state.tmp);
            int fix603521Int;
            var now = _state.tmp ;
            if (now != null) fix603521Int = now.Length;
            else fix603521Int = 0;
            // Text that trims to nothing is never reported, even when whitespace is preserved.
            if ( fix603521Int > 0 )
            {
                // With preservation on, the untrimmed buffer is reported; otherwise the trimmed
                // copy already in tmp is reported.
                if ( _state.clb.bPreserveWhiteSpace == true )
                {
                    _state.tmp = _state.sb.ToString();
                    _state.clb.Characters( _state.tmp );
                    _state.clb._Content( _state.tmp );
                }
                else
                {
                    _state.clb.Characters( _state.tmp );
                    _state.clb._Content( _state.tmp );
                }
            }
            __Global.saxSBClear( _state.sb );
        }

        /// <summary>
        /// Completes the instruction's tokens. A target that compares equal to "xml" becomes an XML
        /// declaration; any other target is reported as a processing instruction.
        /// </summary>
        public static void doProcInstEnd(ref ParserState _state)
        {
            _state.s = T_saxState.Outside;
            flushName(ref _state);
            _state.slnm = _state.elst.Strings[0];
            if ( CompareText( _state.slnm, "xml" ) == 0 ) 
            {
                // Reported through raiseError only, so by default the declaration is still
                // processed.
                if ( _state.stack.Count > 0 ) raiseError(ref _state, "XML declaration must appear before the root element.", 61697);
                // Defaults used for any pseudo-attribute the declaration leaves out.
                String sVersion = "1.0";
                String sEncoding = "UTF-8";
                bool bDeclStandalone = true;
                // Reads the attribute groups of four that follow the three name entries: index i
                // holds the name and i+3 the value. For example, with one attribute the list has 7
                // entries, so i takes only the value 3.
                for( int i = 3; i < _state.elst.Count-1; i = i + 4 )
                {
                    _state.slnm = _state.elst.Strings[i] ;
                    if ( CompareText( _state.slnm, "version" ) == 0 ) 
                    sVersion = _state.elst.Strings[i + 3] ;
                    else 
                    if ( CompareText( _state.slnm, "encoding" ) == 0 ) 
                    sEncoding = _state.elst.Strings[i + 3]; 
                    else 
                    if ( CompareText( _state.slnm, "standalone" ) == 0) 
                    {
                        // Any standalone value other than "yes" counts as "no".
                        if ( CompareText( _state.elst.Strings[i + 3], "yes" ) == 0 ) 
                        bDeclStandalone = true;
                        else // no
                        bDeclStandalone = false;                       
                    }
                }
                if ( bDeclStandalone ) _state.clb._XMLDecl( sVersion, sEncoding, "yes")  ; 
                else _state.clb._XMLDecl( sVersion, sEncoding, "no")  ; 
            }
            else
            {
                 // The instruction data is taken from the list's string form, starting at offset
                 // 4, through Copy.
                 _state.tmp = _state.elst.ToString()  ;
                 _state.svlu = Copy(_state.tmp, 4, ( _state.tmp != null ? _state.tmp.Length : 0 ) - 4 ) ;
                 _state.clb.ProcessingInstruction( _state.slnm, _state.svlu) ;
            }
            resetElement(ref _state);
        }

        /// <summary>
        /// Builds the attributes and records the namespace declarations on this tag. It then
        /// reports the element, pushes it with its declarations, and announces prefixed mappings.
        /// Attribute prefixes are resolved before the push, so declarations on the same tag do not
        /// apply to its attributes.
        /// </summary>
        public static void doElementStart(ref ParserState _state)
        {
            _state.s = T_saxState.Outside;
            flushName(ref _state);
            _state.atts = new DRAROVEL_SAXAttributes();
            try
            {
                List<T_saxNamespaceDef> DefsNS = new List<T_saxNamespaceDef>() ;
                T_saxNamespaceDef NSNS            ;
                for( int i = 3; i<  _state.elst.Count - 1; i = i + 4) 
                {
                    // A group whose prefix entry is "xmlns" is a namespace declaration. It is
                    // still added as an ordinary attribute further down.
                    if ( CompareText( _state.elst.Strings[i + 1], "xmlns" ) == 0 ) 
                    {
                        NSNS = new T_saxNamespaceDef(); 
                        string prefixName = _state.elst.Strings[i + 1] ;
                        if ( ( prefixName != null ? prefixName.Length : 0 ) == 0 ) 
                        {
                            NSNS.Element = _state.elst.Strings[0] ;
                            NSNS.Prefix = "" ;
                            NSNS.URI = _state.elst.Strings[i + 3] ;
                            DefsNS.Add( NSNS );
                        }
                        else
                        {
                            // Covers both forms. For xmlns="u" the local entry is "", giving
                            // prefix ""; for xmlns:a="u" it is "a".
                            NSNS.Element = _state.elst.Strings[0] ;
                            NSNS.Prefix = _state.elst.Strings[i + 2] ;
                            NSNS.URI = _state.elst.Strings[i + 3] ;
                            DefsNS.Add( NSNS );
                        }

                    }
                    // Resolved through the stack as it was before this element, so a declaration
                    // on this same tag does not reach its attributes.
                    _state.suri = _state.stack.ResolvePrefix(_state.elst.Strings[i + 1]) ;
                    _state.slnm = _state.elst.Strings[i + 2] ;
                    _state.sqnm = _state.elst.Strings[i] ;
                    _state.svlu = _state.elst.Strings[i + 3] ;
                    _state.atts.AddAttribute( _state.suri, _state.slnm, _state.sqnm, "CDATA", _state.svlu) ;
                }
                // The element's own prefix is resolved first through the stack, then replaced by
                // any matching declaration on this tag. For example, <x:e xmlns:x="u"> gets "u",
                // and an unprefixed element takes the URI from its own xmlns="u".
                _state.suri = _state.stack.ResolvePrefix(_state.elst.Strings[1]) ;
                for (int k = 0; k < DefsNS.Count; k++ )
                    if ( CompareText( DefsNS[k].Prefix, _state.elst.Strings[1] ) == 0 ) _state.suri = DefsNS[k].URI ;
                _state.slnm = _state.elst.Strings[2] ;
                _state.sqnm = _state.elst.Strings[0] ;

                // Called before the push and before StartPrefixMapping, so the element is not yet
                // on the stack while this runs.
                _state.clb.StartElement( _state.suri, _state.slnm, _state.sqnm, _state.atts) ;

                {
                    List<T_saxNamespaceDef> fix603521List = DefsNS;
                    int fix603521Count;
                    if ( fix603521List != null ) fix603521Count = fix603521List.Count;
                    else fix603521Count = 0;
                    // The element name is always pushed, with its declarations when there are any,
                    // so that doElementEnd finds it as LastIn.
                    if ( fix603521Count == 0 ) 
                    _state.stack.Push( _state.elst.Strings[0] );   
                    else 
                    {
                        _state.stack.Push( _state.elst.Strings[0], DefsNS );
                        {
                            var fix603521Arr = DefsNS;
                            if ( fix603521Arr != null )
                            for (int i = 0; i < fix603521Arr.Count; i++ ) 
                            if ( DefsNS[i].Prefix != "" ) 
                            {
                                NSNS = DefsNS[i];
                                // Only prefixed declarations are announced; a default declaration
                                // is recorded on the stack but not passed to StartPrefixMapping.
                                _state.clb.StartPrefixMapping( NSNS.Prefix, NSNS.URI ) ;
                            }
                        }
                    }
                }
            }
            finally
            {
                // The attributes object is passed to FreeObject even if a callback throws.
                object t_att = _state.atts;
                FreeObject(ref t_att);
                _state.atts = t_att as DRAROVEL_SAXAttributes;
            }
            // Runs only when nothing above threw, so the tokenizer is ready for the next tag.
            resetElement(ref _state);

        }

        /// <summary>
        /// Handles a closing tag. Only the name was tokenized, so elst holds just the three name
        /// entries.
        /// </summary>
        public static void doElementEnd(ref ParserState _state)
        {
            _state.s = T_saxState.Outside;
            flushName(ref _state);
            // The closing name must match the top of the stack. The prefix is resolved before
            // Pop, so the element's own definitions are still in scope at that point.
            if ( CompareText( _state.elst.Strings[0], _state.stack.LastIn ) == 0 ) 
            {
                _state.suri = _state.stack.ResolvePrefix( _state.elst.Strings[1] );
                _state.stack.Pop();
                _state.slnm = _state.elst.Strings[2];
                _state.sqnm = _state.elst.Strings[0];
                _state.clb.EndElement( _state.suri, _state.slnm, _state.sqnm );
            }
            else
            {
                // Reported through raiseError, which does nothing by default, and then the stack
                // is adjusted with ForcePop so parsing can go on.
                raiseError(ref _state, 
                    Format( "End tag </%s> does not match the last start tag <%s>.",
                            new object[] { _state.elst.Strings[0], _state.stack.LastIn } ) ,
                    61699 ) ;
                _state.stack.ForcePop( _state.elst.Strings[0] );
            }
            resetElement(ref _state);

        }

        /// <summary>
        /// Handles "&lt;name .../&gt;". It reports the start and end at once and never pushes onto
        /// the stack, so later elements do not see its namespace declarations.
        /// </summary>
        public static void doElementEmpty(ref ParserState _state)
        {
            _state.s = T_saxState.Outside;
            flushName(ref _state);
            _state.atts = new DRAROVEL_SAXAttributes() ;
            try
            {
                for( int i = 3; i < _state.elst.Count - 1; i = i + 4 ) 
                {
                    _state.suri = _state.stack.ResolvePrefix(_state.elst.Strings[i + 1]) ;
                    _state.slnm = _state.elst.Strings[i + 2] ;
                    _state.sqnm = _state.elst.Strings[i] ;
                    _state.svlu = _state.elst.Strings[i + 3] ;
                    _state.atts.AddAttribute( _state.suri, _state.slnm, _state.sqnm, "CDATA", _state.svlu) ;
                }

                _state.suri = _state.stack.ResolvePrefix(_state.elst.Strings[1]) ;
                // Looks for a declaration on this tag whose local entry equals the element's
                // prefix. For example, in <x:e xmlns:x="u"/> the element gets "u", and xmlns="u"
                // applies to an unprefixed element because both are empty.
                for( int i = 3; i < _state.elst.Count - 1; i = i + 4 )
                    if ( CompareText( _state.elst.Strings[i + 1], "xmlns" ) == 0 && CompareText( _state.elst.Strings[i + 2], _state.elst.Strings[1] ) == 0 ) _state.suri = _state.elst.Strings[i + 3] ;
                _state.slnm = _state.elst.Strings[2] ;
                _state.sqnm = _state.elst.Strings[0] ;

                // The same names and attributes go to both calls, and no prefix mappings are
                // reported.
                _state.clb.StartElement( _state.suri, _state.slnm, _state.sqnm, _state.atts) ;
                _state.clb.EndElement( _state.suri, _state.slnm, _state.sqnm) ;
            }
            finally
            {
                object t_att = _state.atts ;
                FreeObject( ref t_att ) ;
                _state.atts = t_att as DRAROVEL_SAXAttributes ;
            } 
            resetElement(ref _state);

        }

        /// <summary>
        /// sb holds the comment body followed by the two closing dashes. For example, "&lt;!-- hi
        /// --&gt;" leaves " hi --", so Copy with a count of length minus 2 gives " hi ", which Trim
        /// turns into "hi".
        /// </summary>
        public static void doCommentEnd(ref ParserState _state)
        {
            _state.s = T_saxState.Outside;
            _state.tmp = _state.sb.ToString();
            _state.svlu = Trim( Copy( _state.tmp, 0, ( _state.tmp != null ? _state.tmp.Length : 0 ) - 2  ));
            int fix603521Int ;
            var now = _state.svlu ;
            if (now != null) fix603521Int = now.Length;
            else fix603521Int = 0;  
            if ( fix603521Int > 0 )
            {
                _state.clb._Comment( _state.svlu );
            }
            __Global.saxSBClear( _state.sb ) ;

        }

        /// <summary>
        /// sb holds the section body followed by the two closing brackets. For example,
        /// "&lt;![CDATA[ x ]]&gt;" leaves " x ]]", which becomes "x" after the count cut and Trim.
        /// </summary>
        public static void doCDATAEnd(ref ParserState _state)
        {
            _state.s = T_saxState.Outside ;
            _state.tmp = _state.sb.ToString();
            _state.svlu = Trim( 
                Copy( _state.tmp, 0, ( _state.tmp != null ? _state.tmp.Length : 0 ) - 2 )
            );
            int fix603521Int;
            var now = _state.svlu ;
            if (now != null) fix603521Int = now.Length;
            else fix603521Int = 0;  
            if ( fix603521Int > 0 )
            {
                _state.clb.Characters( _state.svlu );
                _state.clb._CDATA( _state.svlu );
            }
            __Global.saxSBClear( _state.sb ) ;
        }

        /// <summary>
        /// sb holds everything after "DOCTYPE" up to the final '&gt;'. For example, "&lt;!DOCTYPE
        /// html&gt;" leaves " html", which is reported as "html".
        /// </summary>
        public static void doDocTypeEnd(ref ParserState _state)
        {
            _state.s = T_saxState.Outside;
            // A DOCTYPE inside the root is reported through raiseError and is still passed to
            // _DocType.
            if ( _state.stack.Count > 0) 
            {
                raiseError(ref _state, 
                    "Document type declaration must appear before the root element.", 
                    61698 );
            }
            _state.tmp = Trim( _state.sb.ToString() ) ;
            _state.clb._DocType( _state.tmp );
            __Global.saxSBClear( _state.sb );
        }

        /// <summary>
        /// Turns the name collected in sbcer into its text and empties sbcer for the next
        /// reference. The five predefined names are compared with CompareText. A name starting with
        /// '#' is parsed as a number and becomes one UTF-16 character. Any other name comes back as
        /// "$" + name + ";".
        /// </summary>
        public static string resolveCharEntity(ref ParserState _state)
        {
            string Result;

            _state.tmp = _state.sbcer.ToString() ;
            __Global.saxSBClear( _state.sbcer ) ;
            if ( CompareText( _state.tmp, "quot" ) == 0 ) Result = "\"" ; 
            else if ( CompareText( _state.tmp, "amp" ) == 0 ) Result = "&" ; 
            else if ( CompareText( _state.tmp, "apos" ) == 0 ) Result = "'" ; 
            else if ( CompareText( _state.tmp, "lt" ) == 0 ) Result = "<" ; 
            else if ( CompareText( _state.tmp, "gt" ) == 0 ) Result = ">" ; 
            else if ( _state.tmp[0] == '#' ) 
            {
                // The number text follows the '#'; for example, "#65" gives "65".
                var t = Copy(_state.tmp, 1, ( _state.tmp != null ? _state.tmp.Length : 0 ) - 1 ) ;
                // On success the value is cast to a single char, so "&#65;" yields "A".
                if (TryStrToInt(t, out _state.cer) )
                    Result = new string( (char)_state.cer, 1 );
                else
                {
                    raiseError(ref _state, "Wrong character entity reference.", 61701 );
                    // When the number cannot be parsed, the same "$" form as for unknown names is
                    // returned after the error is raised.
                    Result = "$" + _state.tmp + ";" ;
                }
            } else Result = "$" + _state.tmp + ";" ;

            return Result;
        }

        /// <summary>
        /// Writes _txt starting at index idst and moves idst past it, so EscapeText's next plain
        /// character lands right after the entity.
        /// </summary>
        public static void appendEscaped(ref EscapeState _state, string _txt)
        {
            // Grows the buffer by one less than the entity length, because the source character
            // being replaced already had one slot reserved when EscapeText set the length to the
            // input length. Example: for "a&b" the length starts at 3; "&amp;" adds 5 - 1 = 4,
            // giving 7 for "a&amp;b".
            _state.sb.Length =  _state.sb.Length + ( _txt != null ? _txt.Length : 0) - 1 ;

            // StringLast gives the last index of _txt, and the loop copies every character from 0
            // up to it into consecutive slots.
            int fix603521Count = StringLast( _txt );
            int fix603521I = 0 ;
            if ( fix603521I <= fix603521Count )
            {
                int fix603521Int;
                fix603521Int = fix603521Count + 1 ;
                do
                {
                    _state.sb[_state.idst] = _txt[fix603521I] ;
                    _state.idst = _state.idst + 1  ;          
                    ++fix603521I;
                }
                while (! (fix603521I == fix603521Int ) );
            }
        }
    }
}
