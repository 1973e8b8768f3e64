/*
 * Lays out and draws a short piece of markup text within a width and height limit. The constructor
 * runs three passes in a fixed order: parseS turns the text into a flat list of WordBuffer items,
 * generateLinesS wraps them into LineBuffer rows, and generateSizeS measures the rows into
 * bounding_box. Draw later paints the rows through rdrawS and drawLineS. Tags change the
 * renderer's CanvasFont while parsing, and each WordBuffer copies that font when it is created, so
 * formatting travels with each word rather than through a separate style list. The renderer's font
 * is saved before parsing and before drawing, and put back afterwards. If the markup parse fails,
 * the whole text is parsed again as plain text.
 */
using System;
using System.Drawing;
using System.Text;
using LorlaRel.RENNORIX;
using LorlaRel.RTL;
using Internal;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// A simple HTML label renderer. 
    /// </summary>
    public class DRAROVEL_HtmlLabel : DRAROVEL_ObjectDisposable
    {
        #region private
        /// <summary>
        /// Size of the laid-out text, measured from (0,0). generateSizeS fills it and BoundingBox
        /// returns it; it stays all zero when no renderer was given.
        /// </summary>
        internal Rectangle bounding_box;
        internal DRAROVEL_RendererAbstract renderer;
        /// <summary>
        /// Rows built by generateLinesS, each a LineBuffer, in top-to-bottom order; rdrawS draws
        /// them by index.
        /// </summary>
        internal TObjectList<Object> lines;
        internal DRAROVEL_LabelAlignment align;
        /// <summary>
        /// Attributes of the tag being read, keyed by upper-cased name. It is cleared at the start
        /// of every parse call and filled by assignAttr before tagDecode runs, so changeFont and
        /// changeColor see only the current tag's attributes.
        /// </summary>
        internal TStringList attributes;
        /// <summary>
        /// Snapshot of the canvas font taken by the latest FONT or FNT tag. The closing tag copies
        /// it back, so only one level of nesting is remembered.
        /// </summary>
        internal DRAROVEL_Font def_font;
        /// <summary>
        /// Canvas font color saved by the latest CLR tag and restored by /CLR.
        /// </summary>
        internal DRAROVEL_Color def_color;
        /// <summary>
        /// Flat token list from the parsers, in text order, including space, row-break and rule
        /// markers; generateLinesS reads it with readNextWordS.
        /// </summary>
        internal TObjectList<Object> words;
        /// <summary>
        /// Set once any word with State 2 has been added. From then on, addWord re-marks the spaces
        /// in front of each State 1 word.
        /// </summary>
        internal bool to_complex;
        /// <summary>
        /// Width limits row wrapping in generateLinesS; Height limits which rows at the bottom are
        /// kept.
        /// </summary>
        internal int Width;
        internal int Height;
        /// <summary>
        /// Width and total height of the measured rows, computed by generateSizeS.
        /// </summary>
        internal int rw;
        internal int rh;

        /// <summary>
        /// Read position in text, shared by successive parse calls: each parseHtmlS or
        /// parseComplexS call continues from here and advances it through incCounter, and parseS
        /// resets it to 0 before each full pass.
        /// </summary>
        internal int count;
        /// <summary>
        /// Set by parseHtmlS when it meets an error state; parseS then falls back to plain-text
        /// parsing.
        /// </summary>
        internal bool parse_failed;
        internal string text;
        /// <summary>
        /// BigCaps and SmallCaps are switched by the UCP and SCP tags. parseHtmlS upper-cases or
        /// lower-cases text characters as they are copied, and BigCaps is checked first.
        /// </summary>
        internal bool BigCaps;
        internal bool SmallCaps;
        /// <summary>
        /// Switched by the NBSP tag. While it is on, parseHtmlS emits spaces as '\x0002', which
        /// WordBuffer turns into a space that addWord never merges or drops.
        /// </summary>
        internal bool RemoveNbsp;

        /// <summary>
        /// Releases the four objects the constructor created, then lets the base class finish its
        /// own cleanup.
        /// </summary>
        protected internal override void doDestroy()
        {
            {
                Object obj_1 = lines; LorlaRel.RTL.__Global.FreeObject(ref obj_1); lines = (TObjectList<Object>)obj_1;
            }

            {
                Object obj_2 = attributes; LorlaRel.RTL.__Global.FreeObject(ref obj_2); attributes = (TStringList)obj_2;
            }

            {
                Object obj_3 = def_font; LorlaRel.RTL.__Global.FreeObject(ref obj_3); def_font = (DRAROVEL_Font)obj_3;
            }

            {
                Object obj_4 = words; LorlaRel.RTL.__Global.FreeObject(ref obj_4); words = (TObjectList<Object>)obj_4;
            }

            base.doDestroy();
        }
        #endregion

        /// <summary>
        /// Create renderer.
        /// </summary>
        /// <param name="_renderer">original renderer</param>
        /// <param name="_text">rendered text</param>        
        /// <param name="_align">label alignment</param>
        /// <param name="_width">maximum width</param>
        /// <param name="_height">maximum height</param>         
        public DRAROVEL_HtmlLabel( DRAROVEL_RendererAbstract _renderer,  string _text,  DRAROVEL_LabelAlignment _align,  int _width,  int _height) 
        {
            renderer = _renderer;
            text = _text;
            align = _align;
            Width= _width;
            Height = _height;
            BigCaps = false;
            SmallCaps = false;
            RemoveNbsp = false;

            lines = new TObjectList<Object>(true);
            attributes = new TStringList();
            def_font = new DRAROVEL_Font();
            words = new TObjectList<Object>(true);
            to_complex = false;
            // Without a renderer nothing can be measured, so the label keeps empty lists and a
            // zero bounding box.
            if (renderer == null)
                return;

            // Tags change renderer.CanvasFont directly during parsing, and wrapping assigns word
            // fonts to it. The caller's font is therefore copied here and restored in finally,
            // even if a pass throws.
            DRAROVEL_Font origfnt = new DRAROVEL_Font();
            origfnt.Assign(renderer.CanvasFont);
            try
            {

                // The passes depend on each other: rows are built from the words, and the size is
                // measured from the rows.
                parseS();

                generateLinesS();
                generateSizeS();

            }
            finally
            {
                renderer.CanvasFont.Assign(origfnt);
                { Object obj_38 = origfnt; LorlaRel.RTL.__Global.FreeObject(ref obj_38); origfnt = (DRAROVEL_Font)obj_38; }
            }
        }

               

        #region private

        /// <summary>
        /// Per-call scratch for parseHtmlS, passed by ref to the static helpers. It holds the
        /// owner, builders for the attribute name and value, the text length l and the current
        /// character c.
        /// </summary>
        internal struct ParseState
        {
            public DRAROVEL_HtmlLabel owner;
            public StringBuilder attr_name;
            public StringBuilder attr_value;
            public int l;
            public Char c;
        };

        /// <summary>
        /// Per-call scratch for parseComplexS: the owner, the text length l and the current
        /// character c.
        /// </summary>
        internal struct ComplexParseState
        {
            public DRAROVEL_HtmlLabel owner;
            public int l;
            public Char c;
        };

        /// <summary>
        /// Carries the drawing origin, the available width w, the row's x offset and the
        /// forced-color choice from rdrawS into drawLineS. i is the row index.
        /// </summary>
        internal struct DrawState
        {
            public bool _force_color;
            public DRAROVEL_HtmlLabel owner;
            public int i;
            public int x;
            public int y;
            public int xoff;
            public int w;
            public DRAROVEL_Color _forced_color;
        };

        /// <summary>
        /// Parse next part of HTML.
        /// </summary>
        /// 
        /// <returns>
        /// true if ok; false if not
        /// </returns>
        internal bool parseHtmlS()
        {
            ParseState a = default(ParseState);
            int state;
            StringBuilder s;
            Boolean result;
            Boolean done;
            int p;
            int mode;
            string v;

            // p holds the __Global.MNo value of the current text word's first character; 0 means
            // no character has been seen yet.
            a.owner = this; s = null; p = 0;   parse_failed = false; result = false;
            state = 1;
            // A null or empty text gives length 0, so the call returns false at once and parseS
            // ends with no words.
            a.l = text == null ? 0 : text.Length;
            attributes.Clear();
            // Returning false ends the do-while loop in parseS. This is the normal end once count
            // has reached the text's length.
            if( count >= a.l) 
                return result;
            allocSB( ref a, ref s);
            allocSB( ref a, ref a.attr_value);            
            allocSB( ref a, ref a.attr_name);            
            // From here on, a.c mirrors text[count]; incCounter keeps the two in step.
            a.c = text[count];

            done = false;
            // Each call emits one text word, entity or tag, although the start state may first
            // emit several space and row-break words. result is set true after every pass that
            // ends with break, so a call returns true when it made progress without an error.
            while( !done && count < a.l)
            {
                switch (state)
                {
                    case /*start*/ 1:
                        // Resetting p makes the MNo comparison start fresh for every word.
                        p = 0;
                        if( a.c == '<')
                        {
                            state = /*tagname*/ 9;
                            incCounter( ref a);
                        }
                        else
                            if( a.c == '&') 
                            {
                                state = /*specialchar*/ 7;
                                incCounter( ref a);
                            }
                            else
                                if( a.c == '\r') 
                                {
                                    // A carriage return becomes a row break. Line feeds, tabs and
                                    // other control characters fall through to the branch below
                                    // and count as spaces.
                                    addWord( "\r");
                                    incCounter( ref a);
                                }
                                else
                                    if( a.c == ' ') 
                                    {
                                        // With the NBSP tag active, spaces become '\x0002' words,
                                        // so a run of spaces keeps one space per character instead
                                        // of collapsing.
                                        if( RemoveNbsp == true)
                                            addWord( "\x0002");
                                        else
                                            addWord( " ");
                                        incCounter( ref a);
                                    }
                                    else
                                        if( a.c < 32) 
                                        {
                                            if( RemoveNbsp == true)
                                                addWord( "\x0002");
                                            else
                                                addWord( " ");
                                            incCounter( ref a);
                                        }
                                        else
                                            state = /*text*/ 4;
                        break;

                    case /*startspaces*/ 2:
                        if( a.c == '\r') 
                        {
                            addWord( "\r");
                            incCounter( ref a);
                        }
                        else
                            if( a.c > 32) 
                                state = /*spaces*/ 3;
                            else
                            {
                                addWord( " ");
                                incCounter( ref a);
                            }
                        break;

                    case /*spaces*/ 3:
                        if( RemoveNbsp == true)
                            addWord( "\x0002");
                        else
                            addWord( " ");
                        gtbackS( ref a, ref s);
                        done = true;
                        continue;

                    case /*text*/ 4:
                        // The character that ends a word is not consumed before moving to state 6,
                        // so the next call starts on that '<', '&', space or control character.
                        if( a.c == '<')
                            state = /*specchar*/ 6;
                        else if( a.c == '>')
                        {
                            // A '>' outside a tag makes the whole text fail as markup, and parseS
                            // falls back to plain-text parsing.
                            state = /*error*/ 15;
                        }
                        else
                            if( a.c == '&') 
                                state = /*specchar*/ 6;
                            else if( a.c == '\r') 
                                state = /*specchar*/ 6;
                            else
                                if( a.c == ' ') 
                                    state = /*specchar*/ 6;
                                else
                                    if( a.c < 32) 
                                        state = /*specchar*/ 6;
                                    else
                                    {
                                        if( a.c != ' ')
                                        {
                                            // A word also ends where __Global.MNo gives a value
                                            // different from that of its first character, so every
                                            // word carries a single State in WordBuffer.
                                            mode = __Global.MNo( a.c);
                                            if( p == 0)
                                                p = mode;
                                            else
                                            {
                                                if( mode != p) 
                                                {
                                                    state = /*specchar*/ 6;
                                                    continue;
                                                }
                                            }
                                        }
                                        // UCP and SCP act on each character as it is copied, so
                                        // the text case changes exactly where the tag appears.
                                        if (BigCaps == true)
                                            s.Append(LorlaRel.RTL.__Global.UpCase(a.c));
                                        else
                                        {
                                            if (SmallCaps == true)
                                                s.Append(LorlaRel.RTL.__Global.LowCase(a.c));
                                            else
                                                s.Append(a.c);
                                        }
                                        incCounter( ref a);
                                    }
                        break;

                    case /*specchar*/ 6:
                        // Emits the collected text and ends the call, leaving count on the
                        // character that stopped the word.
                        addWord( s.ToString());
                        gtbackS( ref a, ref s);
                        done = true;
                        continue;

                    case /*specialchar*/ 7:
                        // Collects the entity name after '&' until ';'; every other character,
                        // including a space, becomes part of the name.
                        if( a.c == ';') 
                            state = /*specend*/ 8;
                        else
                            if( a.c == '<') 
                            {
                                // A '<' before any ';' means no entity. The collected text is
                                // emitted as a literal word with its '&' restored, so "&amp<b>"
                                // yields the word "&amp", and the tag is read by the next call.
                                v = s.ToString();
                                gtbackS( ref a, ref s);
                                s.Append('&');
                                s.Append(v);
                                state = /*specchar*/ 6;
                            }
                            else
                            {
                                s.Append(a.c);
                                incCounter( ref a);
                            }
                        break;

                    case /*specend*/ 8:
                        // Skips the ';'. cDecode returns an empty string for unknown names, and
                        // those are dropped, so "&foo;" leaves nothing in the output.
                        incCounter( ref a);
                        v = cDecode( s.ToString());
                        if( !(LorlaRel.RTL.__Global.IsStringEmpty( v)))
                            addWord( v);
                        gtbackS( ref a, ref s);
                        done = true;
                        continue;

                    case /*tagname*/ 9:
                        // Characters up to '>' or whitespace form the tag name. A second '<'
                        // inside a tag is a parse error.
                        if( a.c == '>')
                            state = /*tagend*/ 10;
                        else
                            if( a.c == '<')
                                state = /*error*/ 15;
                            else
                                if( a.c <= 32) 
                                {
                                    // The first whitespace after the name is consumed here; any
                                    // further whitespace is skipped in state 11.
                                    state = /*attrfind*/ 11;
                                    incCounter( ref a);
                                }
                                else
                                {
                                    s.Append(a.c);
                                    incCounter( ref a);
                                }
                        break;

                    case /*tagend*/ 10:
                        // Skips the '>'. All attributes were stored before this point, so
                        // tagDecode can read them for FONT, FNT and CLR.
                        incCounter( ref a);
                        v = tagDecode( s.ToString());
                        // Only HR, BR, /BR, P and /P produce a word. Other tags change state only
                        // and add nothing.
                        if( !(LorlaRel.RTL.__Global.IsStringEmpty( v)))
                            addWord( v);
                        gtbackS( ref a, ref s);
                        done = true;
                        continue;

                    case /*attrfind*/ 11:
                        // Between attributes: whitespace is skipped, '=' ends the name, '>' ends
                        // the tag, and any other character extends attr_name.
                        if( a.c <= 32)
                            incCounter( ref a);
                        else if( a.c == '>')
                            state = /*tagend*/ 10;
                        else
                            if( a.c == '=') 
                            {
                                state = /*attrstart*/ 12;
                                incCounter( ref a);
                            }
                            else
                            {
                                a.attr_name.Append(a.c); incCounter( ref a);
                            }
                        break;

                    case /*attrstart*/ 12:
                        // A value that starts with a double quote runs to the next quote or '>'.
                        // An unquoted value runs to whitespace or '>', and its first character is
                        // not consumed here, so state 14 copies it.
                        if( a.c == '\"') 
                        {
                            state = /*attr_inquota*/ 13;
                            incCounter( ref a);
                        }
                        else
                            state = /*attr_outquota*/ 14;
                        break;

                    case /*attr_inquota*/ 13:
                        if( a.c == '\"') 
                        {
                            assignAttr( ref a);
                            incCounter( ref a);
                            state = /*attrfind*/ 11;
                        }
                        else
                            if( a.c == '>') 
                            {
                                // A '>' inside a quoted value ends both the value and the tag.
                                assignAttr( ref a);
                                state = /*tagend*/ 10;
                            }
                            else
                            {
                                a.attr_value.Append(a.c); incCounter( ref a);
                            }
                        break;

                    case /*attr_outquota*/ 14:
                        if( a.c <= 32)
                        {
                            // The whitespace is left for state 11 to skip, which then looks for
                            // the next attribute name.
                            assignAttr( ref a);
                            state = /*attrfind*/ 11;
                        }
                        else if( a.c == '>')
                        {
                            assignAttr( ref a);
                            state = /*tagend*/ 10;
                        }
                        else
                        {
                            a.attr_value.Append(a.c); incCounter( ref a);
                        }
                        break;

                    case /*error*/ 15:
                        // The error state stops this call with result false. parseS then discards
                        // everything parsed so far.
                        parse_failed = true;
                        result = false;
                        done = true;
                        continue;
                    default:
                        parse_failed = true;
                        result = false;
                        done = true;
                        continue;
                }

                result = true;
            }

            // Text left over when the input ran out is emitted as a final word. An unfinished
            // entity gets its '&' back in front of it, so "x&amp" at the end of the text comes out
            // as "&" followed by "amp".
            if( s.Length > 0) 
            {
                if (state == 7)
                    addWord(new string('&', 1));
                addWord( s.ToString());
            }

            { Object obj_72 = a.attr_name; LorlaRel.RTL.__Global.FreeObject(ref obj_72); a.attr_name = (StringBuilder)obj_72; }
            { Object obj_73 = a.attr_value; LorlaRel.RTL.__Global.FreeObject(ref obj_73); a.attr_value = (StringBuilder)obj_73; }
            { Object obj_74 = s; LorlaRel.RTL.__Global.FreeObject(ref obj_74); s = (StringBuilder)obj_74; }

        	return result;
        }


        /// <summary>
        /// Parse next part of text as plain text.
        /// </summary>
        /// 
        /// <returns>
        /// true if ok; false if not
        /// </returns>
        internal bool parseComplexS()
        {
            // Plain-text reading used when markup parsing fails. '<', '&' and '>' are ordinary
            // characters here, no tags or entities are decoded, and the case flags are not
            // applied.
            ComplexParseState a = default(ComplexParseState);
            int state;
            StringBuilder s;
            Boolean result;
            Boolean done;

            a.owner = this; s = null;   parse_failed = false; result = false;
            state = 1;
            a.l = text == null ? 0 : text.Length;
            attributes.Clear();
            if( count >= a.l)
                return result;

            allocSB( ref a, ref s);

            a.c = text[count];

            done = false;
            while( !done && count < a.l)
            {
                switch (state)
                {
                    case /*start*/ 1:
                        if( a.c == '\r') 
                        {
                            // Each carriage return becomes its own row-break word, and the start
                            // state keeps looping, so several breaks can be emitted in one call.
                            addWord( "\r");
                            incCounter( ref a);
                        }
                        else
                            if( a.c == ' ') 
                                state = /*startspaces*/ 2;
                            else
                                if( a.c < 32) 
                                {
                                    // A control character at the start becomes a one-space word
                                    // through state 6, which addWord merges with any neighbouring
                                    // spaces.
                                    s.Append(' ');
                                    incCounter( ref a);
                                    state = /*word*/ 6;
                                }
                                else
                                    state = /*text*/ 4;
                        break;

                    case /*startspaces*/ 2:
                        // Emits one " " per space or control character until a printable one.
                        // addWord collapses these into a single space.
                        if( a.c == '\r') 
                        {
                            addWord( "\r");
                            incCounter( ref a);
                        }
                        else
                            if( a.c > 32) 
                                state = /*spaces*/ 3;
                            else
                            {
                                addWord( " ");
                                incCounter( ref a);
                            }
                        break;

                    case /*spaces*/ 3:
                        // Emits one more space, which is merged like the others, and ends the call
                        // on the printable character without consuming it.
                        addWord( " ");
                        gtbackCS( ref a, ref s);
                        done = true;
                        continue;

                    case /*text*/ 4:
                        // A space or '\r' ends the word without being consumed. A control
                        // character inside a word becomes a trailing space of that word, so
                        // "ab\tcd" gives the words "ab " and "cd".
                        if( a.c == '\r') 
                            state = /*word*/ 6;
                        else
                            if( a.c == ' ') 
                                state = /*word*/ 6;
                            else
                                if( a.c < 32) 
                                {
                                    s.Append(' ');
                                    incCounter( ref a);
                                    state = /*word*/ 6;
                                }
                                else
                                {
                                    s.Append(a.c); incCounter( ref a);
                                }
                        break;

                    case /*textspace*/ 5:
                        if( a.c > 32)
                            state = /*word*/ 6;
                        else
                        {
                            s.Append(' ');
                            incCounter( ref a);
                        }
                        break;

                    case /*word*/ 6:
                        addWord( s.ToString());
                        gtbackCS( ref a, ref s);
                        done = true;
                        continue;

                    default:
                        parse_failed = true;
                        result = false;
                        done = true;
                        continue;

                }

                result = true;
            }

            // Text still being collected when the input runs out is emitted as the last word.
            if( s.Length > 0) 
                addWord( s.ToString());

            { Object obj_78 = s; LorlaRel.RTL.__Global.FreeObject(ref obj_78); s = (StringBuilder)obj_78; }

        	return result;
        }

        /// <summary>
        /// Maps an entity name, in any letter case, to its text: AMP gives '&amp;', NBSP gives the
        /// kept-space marker '\x0002', and GT and LT give '&gt;' and '&lt;'. Any other name gives
        /// an empty string.
        /// </summary>
        internal string cDecode(string a)        {
            string result, v;
            result = "";

            v = LorlaRel.RTL.__Global.UpperCase( a);
            if( v == "AMP")
                result = new string('&', 1);
            else if( v == "NBSP")
                result = new string( '\x0002', 1);
            else if( v == "GT")
                result = ">";
            else if( v == "LT")
                result = "<";

        	return result;
        }
        /// <summary>
        /// Applies one tag, compared in upper case, to the parser's state. Style tags set or clear
        /// a single bit of renderer.CanvasFont.Style, FONT/FNT and CLR change the font and color
        /// from the attributes, and UCP, SCP and NBSP switch flags that parseHtmlS reads. Unknown
        /// tags are ignored.
        /// </summary>
        internal string tagDecode(string a)        {
            string result, v;
            result = "";

            v = LorlaRel.RTL.__Global.UpperCase( a);

            if( v == "B")
            {
                // Changing only the Bold bit keeps italic and underline from other open tags. Any
                // closing bold tag clears the bit whatever opened it, so B, STRONG and BOL share
                // one switch.
                renderer.CanvasFont.Style = (DRAROVEL_FontStyle)( (int) (renderer.CanvasFont.Style) | (int) (DRAROVEL_FontStyle.Bold));
            }
            else if( v == "/B")
            {
                renderer.CanvasFont.Style = (DRAROVEL_FontStyle)( (int) (renderer.CanvasFont.Style) & ~((int) (DRAROVEL_FontStyle.Bold)));
            }
            else if( v == "I")
            {
                renderer.CanvasFont.Style = (DRAROVEL_FontStyle)( (int) (renderer.CanvasFont.Style) | (int) (DRAROVEL_FontStyle.Italic));
            }
            else if( v == "/I")
            {
                renderer.CanvasFont.Style = (DRAROVEL_FontStyle)( (int) (renderer.CanvasFont.Style) & ~((int) (DRAROVEL_FontStyle.Italic)));
            }
            else if( v == "U")
                renderer.CanvasFont.Style = (DRAROVEL_FontStyle)( (int) (renderer.CanvasFont.Style) | (int) (DRAROVEL_FontStyle.Underline));
            else if( v == "/U")
            {
                renderer.CanvasFont.Style = (DRAROVEL_FontStyle)( (int) (renderer.CanvasFont.Style) & ~((int) (DRAROVEL_FontStyle.Underline)));
            }
            else if( v == "HR")
                result = new string('\x0001', 1);
            else if( v == "BR")
                result = "\r";
            else if( v == "/BR")
                result = "\r";
            else if( v == "P")
                result = "\r";
            else if( v == "/P")
                result = "\r";
            else if( v == "FONT")
                changeFont();
            else if( v == "/FONT")
                renderer.CanvasFont.Assign(def_font);
            else if( v == "STRONG")
                renderer.CanvasFont.Style = (DRAROVEL_FontStyle)( (int) (renderer.CanvasFont.Style) | (int) (DRAROVEL_FontStyle.Bold));
            else if( v == "/STRONG")
            {
                renderer.CanvasFont.Style = (DRAROVEL_FontStyle)( (int) (renderer.CanvasFont.Style) & ~((int) (DRAROVEL_FontStyle.Bold)));
            }
            else if( v == "FNT")
                changeFont();
            else if( v == "/FNT")
                renderer.CanvasFont.Assign(def_font);
            else if( v == "CLR")
                changeColor();
            else if( v == "/CLR")
                renderer.CanvasFont.Color = def_color;
            else if( v == "UCP")
                BigCaps = true;
            else if( v == "/UCP")
                BigCaps = false;
            else if( v == "SCP")
                SmallCaps = true;
            else if( v == "/SCP")
                SmallCaps = false;
            else if( v == "BOL")
            {
                renderer.CanvasFont.Style = (DRAROVEL_FontStyle)( (int) (renderer.CanvasFont.Style) | (int) (DRAROVEL_FontStyle.Bold));
            }
            else if( v == "/BOL")
            {
                renderer.CanvasFont.Style = (DRAROVEL_FontStyle)( (int) (renderer.CanvasFont.Style) & ~((int) (DRAROVEL_FontStyle.Bold)));
            }
            else if( v == "ITA")
            {
                renderer.CanvasFont.Style = (DRAROVEL_FontStyle)( (int) (renderer.CanvasFont.Style) | (int) (DRAROVEL_FontStyle.Italic));
            }
            else if( v == "/ITA")
            {
                renderer.CanvasFont.Style = (DRAROVEL_FontStyle)( (int) (renderer.CanvasFont.Style) & ~((int) (DRAROVEL_FontStyle.Italic)));
            }
            else if( v == "UND")
                renderer.CanvasFont.Style = (DRAROVEL_FontStyle)( (int) (renderer.CanvasFont.Style) | (int) (DRAROVEL_FontStyle.Underline));
            else if( v == "/UND")
            {
                renderer.CanvasFont.Style = (DRAROVEL_FontStyle)( (int) (renderer.CanvasFont.Style) & ~((int) (DRAROVEL_FontStyle.Underline)));
            }
            else if( v == "NBSP")
                RemoveNbsp = true;
            else if( v == "/NBSP")
                RemoveNbsp = false;

            return result;
        }
        /// <summary>
        /// Appends one token to words and keeps spacing tidy. A space replaces any trailing spaces
        /// and is dropped at the very start or right after a row break, and a row break removes the
        /// spaces before it. For example, the tokens 'a', ' ', ' ', '\r', ' ', 'b' end up as 'a',
        /// '\r', 'b'.
        /// </summary>
        internal void addWord(string word)
        {
            int i;
            if( word == new string(' ' , 1)) 
            {
                for (i = words.Count - 1; i >= 0; i--){
                    if( (words[i] as WordBuffer).isspace) 
                        words.Delete( i);
                    else
                        break;
                };
                if( words.Count > 0)
                    if( !(words[words.Count - 1] as WordBuffer).isnewline) {
                        words.Add(new WordBuffer(renderer, " "));
                    }
            }
            else
                if( word == "\r") 
                {
                   for (i = words.Count - 1; i >= 0; i--){
                        if( (words[i] as WordBuffer).isspace) 
                            words.Delete( i);
                        else
                            break;
                    };
                    words.Add(new WordBuffer(renderer, "\r"));
                }
                else
                {
                    // Words, entity text, rule markers and '\x0002' kept spaces are added as they
                    // are; kept spaces are not isspace, so the trimming above never removes them.
                    words.Add(new WordBuffer(renderer, word));
                }

            // State is fixed by the WordBuffer constructor from the word's first printable
            // character.
            if( words.Count > 0)
                if( (words[words.Count - 1] as WordBuffer).State == 2) 
                    to_complex = true;

            // After any State 2 word has been seen, each new State 1 word re-marks the directly
            // preceding words whose subst is " " as State 1, kept spaces included, so those spaces
            // carry the State of the word that follows them.
            if( to_complex) 
                if( words.Count > 0)
                    if( (words[words.Count - 1] as WordBuffer).State == 1) 
                    {
                   for (i = words.Count - 2; i >= 0; i--){
                            if( ((words[i] as WordBuffer).subst == new string(' ' , 1))) 
                                (words[i] as WordBuffer).State = 1;
                            else
                                break;
                        };
                    }
        }
        /// <summary>
        /// Runs parseHtmlS until it returns false. If it stopped on an error, every word and
        /// attribute collected so far is dropped and the whole text is read again from the start by
        /// parseComplexS, so malformed markup appears as literal text.
        /// </summary>
        internal void parseS()
        {
            {
                count = 0;
                do  { } while( parseHtmlS()); 
            }
            if( parse_failed) 
            {
                attributes.Clear();
                words.Clear();

                {
                count = 0;
                do  { } while( parseComplexS()); 
            }

            }
        }
        /// <summary>
        /// Wraps words into rows no wider than Width using a small state machine. State 1 reads the
        /// next word and chooses the case; state 2 adds the word to the current row; state 3 starts
        /// a new row first; state 4 handles '\r'; state 5 puts an HR rule on its own row. gaddRowS
        /// stacks each new row below the previous one.
        /// </summary>
        internal void generateLinesS()
        {
            DRAROVEL_HtmlLabel.LinesState a =default (DRAROVEL_HtmlLabel.LinesState);
            a.hc = this;
            a.lin = null;
            
            gaddRowS( ref a);

            
            WordBuffer n;
            int state;
            bool done;
                
            state = 0;
            n = null;
        	a.i = 0;
            done = false;
            while( !done){
                switch (state)
                {
                    case 0:
                        
                        state =  1;
                        break;

                    case 1:
                        n = readNextWordS( ref a);
                        if (n == null)
                        {
                            done = true;
                            break;
                        }
                        // Row-break words are never added to a row; they only start a new one.
                        if( n.isnewline) 
                            state =  4;
                        else
                            if( n.linebreak) 
                                state =  5;
                            else
                                if( ( (a.lin.Width + n.xy.X) <= Width) || !a.lin.hasWords()) 
                                    state =  2;
                                else
                                    state =  3;
                        break;

                    case 2:
                        // Shortening must measure with the word's own font, because the canvas
                        // still holds whatever font parsing or an earlier shortened word left on
                        // it.
                        if( (a.lin.countw + n.xy.X) > Width) 
                            renderer.CanvasFont.Assign(n.f_font);
                        // Characters are removed from the end and the rest is remeasured until the
                        // row fits. For example, with Width 50 and an empty row, a 60-pixel word
                        // loses one character at a time until its extent is at most 50; an emptied
                        // word gets width 0, which ends the loop.
                        while( (a.lin.Width + n.xy.X) > Width) 
                        {
                            LorlaRel.RTL.__Global.SetLengthStr ( ref n.subst, ( ( (n.subst == null) ? 0 : n.subst.Length) - 1));
                            if( LorlaRel.RTL.__Global.IsStringEmpty( n.subst))
                                n.xy.X = 0;
                            else
                                n.xy = renderer.CanvasTextExtent( n.subst); 
                        }
                        a.lin.addWord(n);
                        state =  1;
                        break;

                    case 3:
                        // State 3 is reached only when the row already has a word, so a new row is
                        // started below it here.
                        if( !(a.lin.checkIfEmpty())) 
                            gaddRowS( ref a);
                        if( (a.lin.countw + n.xy.X) > Width) 
                            renderer.CanvasFont.Assign(n.f_font);
                        // On the fresh row countw is 0, so the word is shortened only if it is
                        // wider than Width on its own.
                        while( (a.lin.countw + n.xy.X) > Width) 
                        {
                            LorlaRel.RTL.__Global.SetLengthStr ( ref n.subst, ( ( (n.subst == null) ? 0 : n.subst.Length) - 1));
                            n.xy = renderer.CanvasTextExtent( n.subst);
                        }
                        a.lin.addWord(n);
                        state =  1;
                        break;

                    case 4:
                        // A row break closes the current row; the next word starts at the left of
                        // a new row below it.
                        gaddRowS( ref a);
                        state =  1;
                        break;

                    case 5:
                        // The rule gets a row of its own: a row is opened before it and another
                        // after it, so the next word never shares its row.
                        gaddRowS( ref a);
                        a.lin.addWord(n);
                        gaddRowS( ref a);
                        state =  1;
                        break;
                }
            }

            // delete lines which do not fit at the end
            for (a.i = lines.Count - 1; a.i >= 0; a.i--)
            {
                a.lin = lines[a.i] as LineBuffer;
                // Rows are removed from the bottom up while their bottom edge, y + height, lies
                // below Height. The first row that fits stops the loop, and every row above it is
                // kept.
                if ((a.lin.height + a.lin.y) > Height)
                    lines.Delete(a.i);
                else
                    break;
            }

        }
        /// <summary>
        /// Computes rw as the widest row's arrangex plus offsetx, and rh as the sum of row heights.
        /// Left, centre and right alignment measure all rows; any other alignment value measures
        /// only the first row, which matches rdrawS drawing only that row in that case.
        /// </summary>
        internal void generateSizeS()
        {
            rw = 0; rh = 0;

            int i,e,m;	LineBuffer l;
            switch (align)
            {
                case DRAROVEL_LabelAlignment.LeftJustify:
                    e = lines.Count;
                    break;
                case DRAROVEL_LabelAlignment.Center:
                    e = lines.Count;
                    break;
                case DRAROVEL_LabelAlignment.RightJustify:
                    e = lines.Count;
                    break;
                default:
                    e = LorlaRel.RTL.__Global.Min(1, lines.Count);
                    break;
            }

            int i_ = e - 1;
            for (i = 0; i <= i_; i++)
            {
                l = lines[i] as LineBuffer;

                rw = LorlaRel.RTL.__Global.Max(rw, l.arrangex + l.offsetx);

                rh += l.height;
            }

            int m1 = 0;
            // The box uses last-pixel coordinates. Rows 80 and 120 wide and 16 high each give rw
            // 120 and rh 32, and so Rect(0, 0, 119, 31); an empty label gives Rect(0, 0, 0, 0).
            if (rw > 0)
                m = rw - 1;
            else
                m = 0;
            if (rh > 0)
                m1 = rh - 1;
            else
                m1 = 0;

            bounding_box = LorlaRel.RTL.__Global.Rect(0, 0, m, m1);

        }
        /// <summary>
        /// Draws each row at rect's top-left corner, with each row's x offset chosen from its
        /// arrangex and the width of rect, counted with both edges inside (Right - Left + 1).
        /// </summary>
        internal void rdrawS(Rectangle rect, bool forced, DRAROVEL_Color forced_color)
        {
            DrawState a =default (DrawState);
            a._force_color =  forced; a.owner =  this; a._forced_color =  forced_color; 
            a.w =  rect.Right - rect.Left + 1; 
            a.x =  Convert.ToInt32(rect.Left); 
            a.y =  Convert.ToInt32(rect.Top); 
        
            // drawText sets each word's font on the canvas, so the caller's font is copied first
            // and restored in finally.
            DRAROVEL_Font orig_font = new DRAROVEL_Font();
            orig_font.Assign(renderer.CanvasFont);
            try
                
            {
                {
                    int i_ = lines.Count - 1;
                    for (a.i = 0; a.i <= i_; a.i++)
                    {
                        switch (align)
                        {
                            case DRAROVEL_LabelAlignment.LeftJustify:
                                a.xoff =  0;
                                drawLineS(ref a);
                                break;
                            case DRAROVEL_LabelAlignment.Center:
                                // Centring: with w 200 and arrangex 120 the row starts 40 pixels
                                // in. A row wider than rect gets a negative offset and overhangs
                                // on both sides.
                                a.xoff =  (int) LorlaRel.RTL.__Global.RoundS((a.w - (lines[a.i] as LineBuffer).arrangex) / 2d);
                                drawLineS(ref a);
                                break;
                            case DRAROVEL_LabelAlignment.RightJustify:
                                // Right alignment puts the end of the last drawn word against the
                                // right edge: w 200 and arrangex 120 give an offset of 80.
                                a.xoff =  a.w - (lines[a.i] as LineBuffer).arrangex;
                                drawLineS(ref a);
                                break;
                            default:
                                // For any other alignment only the first row is drawn before
                                // returning; the finally block still restores the font.
                                a.xoff =  0;
                                drawLineS(ref a);
                                return;
                        }
                    }
                }
            }
            finally
            {
                renderer.CanvasFont.Assign(orig_font);
                { Object obj_29 = orig_font; LorlaRel.RTL.__Global.FreeObject(ref obj_29); orig_font = (DRAROVEL_Font)obj_29; }
            }
        }
        #endregion

        /// <summary>
        /// Draw HTML with shadow (if set).
        /// </summary>
        /// <param name="_rect">a rectangle area to draw in</param>
        /// <param name="_angle">rotation angle</param>
        /// <param name="_origin">a center of a rotation</param>        
        /// <param name="_shadow_width">shadow width; if 0, shadow is disabled</param>
        /// <param name="_shadow_color">shadow color</param>
        public void Draw(Rectangle _rect, double _angle, Point _origin, int _shadow_width, DRAROVEL_Color _shadow_color)
        {
            // When _angle is not 0, the rotation is set on the renderer before any drawing and
            // cleared in the inner finally, so shadow and text share the same transformation.
            try
            {
                Rectangle rc = _rect;

                if (_angle != 0)
                    renderer.CanvasSetTransformation(_angle, Convert.ToInt32(_origin.X), Convert.ToInt32(_origin.Y));

                try
                {
                    // The shadow draws the label (2 × _shadow_width + 1)² times in _shadow_color,
                    // at every offset in the square around rect including (0,0); width 1 gives 9
                    // copies. The normal text is then drawn on top.
                    if (_shadow_width > 0)
                    {
                        for (int x = -_shadow_width; x <= _shadow_width; x++)
                        {
                            for (int y = -_shadow_width; y <= _shadow_width; y++)
                            {
                                Rectangle rect = LorlaRel.RTL.__Global.Rect(rc.Left + x, rc.Top + y, rc.Right + x, rc.Bottom + y);

                                rdrawS(rect, true, _shadow_color);
                            }
                        }
                    }

                    // forced is false here, so the Black argument is not used and each word keeps
                    // the color of its own font.
                    rdrawS(rc, false, DRAROVEL_Color.Black);
                }
                finally
                {
                    if (_angle != 0)
                        renderer.CanvasClearTransformation();
                }

            }
            finally { }
        }        
        /// <summary>
        /// Get the bounding box area occupied by the label.  
        /// </summary>
        public Rectangle BoundingBox
        {
            get
            {
                return bounding_box;
            }
        }

        //*******************************
        // Procedures and Functions
        //*******************************

        private static void gtbackS(ref ParseState a, ref StringBuilder s)
        {
            {
                // Releases the builder and gives the caller a new empty one, so the next token or
                // attribute starts clean.
                Object obj_11 = s; LorlaRel.RTL.__Global.FreeObject(ref obj_11); s = (StringBuilder)obj_11;
            }

            s = new StringBuilder();
        }

        private static void allocSB(ref ParseState a, ref StringBuilder s)
        {
            // Gives the caller a new, empty builder.
            s = new StringBuilder();
        }

        private static void assignAttr(ref ParseState a)
        {

            // Stores the attribute under its upper-cased name, so NAME, name and Name are the same
            // key for changeFont and changeColor. Both builders are then cleared for the next
            // attribute.
            a.owner.attributes.set_Values(LorlaRel.RTL.__Global.UpperCase(a.attr_name.ToString()), a.attr_value.ToString());
            gtbackS( ref a, ref a.attr_name);
            gtbackS( ref a, ref a.attr_value);
        }

        private static void incCounter(ref ParseState a)
        {

            // Moves to the next character and loads it into a.c. Past the end, a.c becomes '\0',
            // which the parse loops never act on because they stop once count reaches a.l.
            a.owner.count++;
            if (a.owner.count < 0 + a.l)
                a.c = a.owner.text[a.owner.count];
            else 
                a.c = '\0';
        }

        private static void gtbackCS(ref ComplexParseState a, ref System.Text.StringBuilder s)
        {
            {
                Object obj_14 = s; LorlaRel.RTL.__Global.FreeObject(ref obj_14); s = (StringBuilder)obj_14;
            }
            s = new StringBuilder();
        }

        private static void allocSB(ref ComplexParseState a, ref StringBuilder s)
        {
            s = new StringBuilder();
        }

        private static void incCounter(ref ComplexParseState a)
        {
            {
                // Same stepping as the ParseState version: advance count and load the next
                // character, or '\0' past the end.
                a.owner.count = a.owner.count + 1;
                if (a.owner.count < 0 + a.l)
                    a.c = a.owner.text[a.owner.count];
                else
                    a.c = '\0';
            }
        }

        /// <summary>
        /// Saves the current font into def_font first, so /FONT and /FNT can restore it. It then
        /// applies NAME (with single quotes trimmed), SIZE, SCALE and COLOR in that order; a value
        /// that fails to convert is ignored and leaves that property as it was.
        /// </summary>
        private void changeFont()
        {
            def_font.Assign(renderer.CanvasFont);
            string v;
            
            v = attributes.get_Values("NAME");
            if( !LorlaRel.RTL.__Global.IsStringEmpty( v)) 
                try   { renderer.CanvasFont.Name = v.Trim(new Char[] { '\'' }); } catch (System.Exception) { }
        
            v = attributes.get_Values("SIZE");
            if( !LorlaRel.RTL.__Global.IsStringEmpty( v)) 
                try   { renderer.CanvasFont.Size = LorlaRel.RTL.__Global.StrToInt( v); } catch (System.Exception) { }
        
            v = attributes.get_Values("SCALE");
            // SCALE is a percentage of the size in effect after SIZE, so SIZE=20 with SCALE=50
            // gives 10.
            if( !LorlaRel.RTL.__Global.IsStringEmpty( v)) 
                try   { renderer.CanvasFont.Size = renderer.CanvasFont.Size * LorlaRel.RTL.__Global.StrToInt( v) / 100; } catch (System.Exception) { }

            // Color names are matched in any letter case; any other value goes to htmlRGB.
            v = LorlaRel.RTL.__Global.UpperCase(attributes.get_Values("COLOR"));
            if( !LorlaRel.RTL.__Global.IsStringEmpty( v)) 
            {
                if( v == "BLACK")
                    renderer.CanvasFont.Color = DRAROVEL_Color.Black;
                else if(v == "BLUE")
                    renderer.CanvasFont.Color = DRAROVEL_Color.Blue;
                else if(v == "FUCHSIA")
                    renderer.CanvasFont.Color = DRAROVEL_Color.Fuchsia;
                else if(v == "GRAY")
                    renderer.CanvasFont.Color = DRAROVEL_Color.Gray;
                else if(v == "GREEN")
                    renderer.CanvasFont.Color = DRAROVEL_Color.Green;
                else if(v == "LIME")
                    renderer.CanvasFont.Color = DRAROVEL_Color.Lime;
                else if(v == "MAROON")
                    renderer.CanvasFont.Color = DRAROVEL_Color.Maroon;
                else if(v == "NAVY")
                    renderer.CanvasFont.Color = DRAROVEL_Color.Navy;
                else if(v == "OLIVE")
                    renderer.CanvasFont.Color = DRAROVEL_Color.Olive;
                else if(v == "PURPLE")
                    renderer.CanvasFont.Color = DRAROVEL_Color.Purple;
                else if(v == "RED")
                    renderer.CanvasFont.Color = DRAROVEL_Color.Red;
                else if(v == "SILVER")
                    renderer.CanvasFont.Color = DRAROVEL_Color.Silver;
                else if(v == "TEAL")
                    renderer.CanvasFont.Color = DRAROVEL_Color.Teal;
                else if(v == "WHITE")
                    renderer.CanvasFont.Color = DRAROVEL_Color.White;
                else if(v == "YELLOW")
                    renderer.CanvasFont.Color = DRAROVEL_Color.Yellow;
                else
                    renderer.CanvasFont.Color = htmlRGB(v);
            }

        }
        /// <summary>
        /// Reads three two-character pieces at positions 1, 3 and 5 of the value, passes each to
        /// StrToInt with a "$" prefix, and casts the result to a byte. A piece that fails to
        /// convert counts as 0.
        /// </summary>
        internal DRAROVEL_Color htmlRGB(string a)
        {
            byte r;            
            try {r = (byte) LorlaRel.RTL.__Global.StrToInt("$" + LorlaRel.RTL.__Global.Copy( a, 1, 2)); } catch (System.Exception) {r = 0; }
            
            byte g;
            try {g = (byte) LorlaRel.RTL.__Global.StrToInt("$" + LorlaRel.RTL.__Global.Copy( a, 3, 2)); } catch (System.Exception) {g = 0; }
            
            byte b;
            try {b = (byte) LorlaRel.RTL.__Global.StrToInt("$" + LorlaRel.RTL.__Global.Copy( a, 5, 2)); } catch (System.Exception) {b = 0; }

            DRAROVEL_Color result = DRAROVEL_Color.FromRGB(r, g, b);
            return result;
        }
        /// <summary>
        /// Saves the current color for /CLR, then builds a color from the RED, GREEN and BLUE
        /// attributes given as numbers. A missing or invalid one stays 0, so &lt;clr red=255&gt;
        /// gives pure red.
        /// </summary>
        private void changeColor()
        {
            def_color = renderer.CanvasFont.Color;
            string v;
            
            byte r = 0, g = 0, b = 0;
            v = attributes.get_Values("RED");
            if( !LorlaRel.RTL.__Global.IsStringEmpty( v))
                try   { r = (byte) LorlaRel.RTL.__Global.StrToInt( v); } catch (System.Exception) { }
            v = attributes.get_Values("GREEN");
            if( !LorlaRel.RTL.__Global.IsStringEmpty( v))
                try   { g = (byte) LorlaRel.RTL.__Global.StrToInt( v); } catch (System.Exception) { }
            v = attributes.get_Values("BLUE");
            if( !LorlaRel.RTL.__Global.IsStringEmpty( v))
                try   { b = (byte) LorlaRel.RTL.__Global.StrToInt( v); } catch (System.Exception) { }

            renderer.CanvasFont.Color = DRAROVEL_Color.FromRGB(r, g, b);
            
        }
        /// <summary>
        /// Returns words in order, with a.i as the cursor. It returns null once all words have been
        /// read, which ends generateLinesS.
        /// </summary>
        private static WordBuffer readNextWordS(ref DRAROVEL_HtmlLabel.LinesState a)
        {
            WordBuffer result;
            if (a.i < a.hc.words.Count)
            {
                result = a.hc.words[a.i] as WordBuffer;
                a.i = a.i + 1;
            }
            else
                result = null;
        	return result;
        }
        /// <summary>
        /// Starts a row directly below the current one, with y equal to the previous y plus its
        /// height, or 0 for the first row, and makes it the current row.
        /// </summary>
        private static void gaddRowS(ref DRAROVEL_HtmlLabel.LinesState a)
        {
            int y;
            if (a.lin != null) 
                y = a.lin.y + a.lin.height;
            else
                y = 0;

            a.lin = new LineBuffer();
            a.lin.y = y;
            a.hc.lines.Add(a.lin);
        }
        /// <summary>
        /// Forced drawing (shadows) goes through rrdrawS with the forced color; normal drawing uses
        /// each word's own font color.
        /// </summary>
        private static void drawLineS(ref DRAROVEL_HtmlLabel.DrawState a)
        {
            if( a._force_color) 
                (a.owner.lines[a.i] as LineBuffer).rrdrawS(a.x, a.y, a.xoff, a.w, a._forced_color);
            else
                (a.owner.lines[a.i] as LineBuffer).rdrawS(a.x, a.y, a.xoff, a.w);
        }
        #region private

        /// <summary>
        /// Cursor into words (i), the owning label (hc) and the current row (lin), shared by
        /// generateLinesS, readNextWordS and gaddRowS.
        /// </summary>
        internal struct LinesState
        {
            public int i;
            public DRAROVEL_HtmlLabel hc;
            public LineBuffer lin;
        };

        #endregion
    }

    /// <summary>
    /// One word of an HTML label: its text, the font it was written in, its measured size and
    /// its kind. A space (" ") may be merged or dropped, "\r" ends a row, "\x0001" (HR) is a
    /// rule on a row of its own, "\x0002" (NBSP) is a space that is kept. State is 0 for spaces
    /// and markers, 1 for left-to-right text and 2 for right-to-left text (__Global.MNo).
    /// </summary>
    internal class WordBuffer
    {
        internal DRAROVEL_RendererAbstract renderer;
        internal string subst;
        internal DRAROVEL_Font f_font;
        internal Point xy;
        internal bool isspace;
        internal bool isnewline;
        internal bool linebreak;
        internal int State;

        /// <summary>
        /// Copies the canvas font at this moment; this is how formatting set by tags reaches each
        /// word.
        /// </summary>
        internal WordBuffer(DRAROVEL_RendererAbstract _renderer, string _word)
        {
            renderer = _renderer;
            f_font = new DRAROVEL_Font();
            f_font.Assign(_renderer.CanvasFont);

            isspace = _word == " ";
            isnewline = _word == "\r";
            linebreak = _word == "\x0001";
            State = 0;

            // Row breaks and rules keep no text. '\x0002' becomes an ordinary space whose isspace
            // is false, so addWord never merges or drops it.
            if (isnewline || linebreak)
                subst = "";
            else if (_word == "\x0002")
                subst = " ";
            else
            {
                subst = _word;
                // State comes from the first character above ' '. A word made only of spaces and
                // control characters stays at 0.
                if (!isspace)
                    foreach (char c in _word)
                    {
                        if (c <= ' ')
                            continue;
                        State = __Global.MNo(c);
                        break;
                    }
            }

            // Markers and empty words take the height of the font and no width.
            if (LorlaRel.RTL.__Global.IsStringEmpty(subst))
                xy = new Point(0, _renderer.CanvasTextExtent("X").Y);
            else
                xy = _renderer.CanvasTextExtent(subst);
        }
    }

    /// <summary>
    /// One row of an HTML label: its words, its top (y) and height, its width with spaces
    /// (Width), the width of its words (countw) and the width it is aligned by (arrangex, from
    /// the first to the last word that is not a space).
    /// </summary>
    internal class LineBuffer
    {
        internal System.Collections.Generic.List<WordBuffer> words =
            new System.Collections.Generic.List<WordBuffer>();
        internal int y;
        internal int height;
        internal int Width;
        internal int countw;
        internal int arrangex;
        internal int offsetx;

        /// <summary>
        /// True when any word is not a plain " " space; kept spaces, rules and markers count as
        /// words.
        /// </summary>
        internal bool hasWords()
        {
            foreach (WordBuffer w in words)
                if (!w.isspace)
                    return true;
            return false;
        }

        internal bool checkIfEmpty()
        {
            return !hasWords();
        }

        /// <summary>
        /// Keeps the row's totals up to date as each word is added. For the words " "(5), "ab"(20),
        /// " "(5) and "cd"(18), Width is 48, countw is 38 and arrangex is 43, because leading and
        /// trailing spaces are left out of arrangex while inner spaces are kept.
        /// </summary>
        internal void addWord(WordBuffer _word)
        {
            int first, last;

            words.Add(_word);
            Width += _word.xy.X;
            if (!_word.isspace)
                countw += _word.xy.X;
            // The row is as tall as its tallest word; draw aligns every word to this bottom edge.
            if (_word.xy.Y > height)
                height = _word.xy.Y;

            span(out first, out last);
            arrangex = 0;
            for (int i = first; i <= last; i++)
                arrangex += words[i].xy.X;
        }

        // Words drawn: from the first to the last that is not a space.
        private void span(out int _first, out int _last)
        {
            _first = 0;
            while ((_first < words.Count) && words[_first].isspace)
                _first++;
            _last = words.Count - 1;
            // A row of spaces only leaves _last below _first, so the loops over first..last draw
            // and measure nothing.
            while ((_last >= _first) && words[_last].isspace)
                _last--;
        }

        // The drawn words in visual order: runs of right-to-left words (with the spaces between
        // them) are reversed.
        private System.Collections.Generic.List<WordBuffer> visual()
        {
            int first, last, i, j, k;
            var res = new System.Collections.Generic.List<WordBuffer>();

            span(out first, out last);
            for (i = first; i <= last; i++)
                res.Add(words[i]);

            i = 0;
            while (i < res.Count)
            {
                if (res[i].State != 2)
                {
                    i++;
                    continue;
                }
                j = i;
                k = i;
                // From a State 2 word, the run extends over later words until a State 1 word, and
                // k records the run's last State 2 word, so spaces after k stay in place. For
                // States 2, 0, 2, 0, 1 the first three items are reversed.
                while ((j < res.Count) && (res[j].State != 1))
                {
                    if (res[j].State == 2)
                        k = j;
                    j++;
                }
                res.Reverse(i, k - i + 1);
                i = k + 1;
            }
            return res;
        }

        /// <summary>
        /// Words are drawn from _x + _xoff in visual order, each bottom-aligned in the row, with
        /// top equal to _y + y + height minus the word's own height.
        /// </summary>
        private void draw(int _x, int _y, int _xoff, int _w, bool _forced, DRAROVEL_Color _color)
        {
            int cx = _x + _xoff;
            int top;

            foreach (WordBuffer wb in visual())
            {
                top = _y + y + height - wb.xy.Y;
                // A rule spans the full width _w from _x, ignoring alignment, is drawn at the
                // middle of its own height, and does not move cx.
                if (wb.linebreak)
                {
                    drawRule(_x, top + wb.xy.Y / 2, _w, wb, _forced, _color);
                    continue;
                }
                if (wb.xy.X > 0)
                    drawText(cx, top, wb, _forced, _color);
                cx += wb.xy.X;
            }
        }

        private void drawText(int _x, int _y, WordBuffer _wb, bool _forced, DRAROVEL_Color _color)
        {
            // Every word sets its own font on the canvas, which is why rdrawS saves and restores
            // the font. A forced color replaces only the color, so shadows keep each word's style
            // and size.
            _wb.renderer.CanvasFont.Assign(_wb.f_font);
            if (_forced)
                _wb.renderer.CanvasFont.Color = _color;
            // The target rectangle is exactly the measured extent of the word, in last-pixel
            // coordinates.
            _wb.renderer.CanvasDrawText(LorlaRel.RTL.__Global.Rect(_x, _y, _x + _wb.xy.X - 1, _y + _wb.xy.Y - 1),
                                    _wb.subst);
        }

        private void drawRule(int _x, int _y, int _w, WordBuffer _wb, bool _forced, DRAROVEL_Color _color)
        {
            // The rule is a solid one-pixel line in the forced color, or else in the color of the
            // font in effect when HR was read.
            _wb.renderer.CanvasPen.Style = DRAROVEL_PenStyle.Solid;
            _wb.renderer.CanvasPen.Width = 1;
            _wb.renderer.CanvasPen.Color = _forced ? _color : _wb.f_font.Color;
            _wb.renderer.CanvasDrawLine(_x, _y, _x + _w - 1, _y);
        }

        /// <summary>
        /// Normal drawing: colors come from each word's font, so the Black argument is not used.
        /// </summary>
        internal void rdrawS(int _x, int _y, int _xoff, int _w)
        {
            draw(_x, _y, _xoff, _w, false, DRAROVEL_Color.Black);
        }

        internal void rrdrawS(int _x, int _y, int _xoff, int _w, DRAROVEL_Color _color)
        {
            // Shadow drawing: every word and rule uses _color in place of its font color.
            draw(_x, _y, _xoff, _w, true, _color);
        }
    }
}
