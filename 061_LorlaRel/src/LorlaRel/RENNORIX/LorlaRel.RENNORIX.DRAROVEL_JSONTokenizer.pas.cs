/*
 * Builds a tree of DRAROVEL_JSONObject values from JSON text by feeding it one character at a time
 * through a state machine. Each nesting level has its own slot in a fixed 41-entry stack that
 * holds its current and saved states, the value being built and any pending field name. A nested
 * value gets a fresh level above its parent. When it finishes, it is handed down through the
 * context's obj field, and the same character is dispatched again on the parent. The file also
 * defines a name/value item with a small byte-sum hash, and a wrapper that forwards LAS
 * point-reading calls to a reader created in Open, so Open must come before any other call.
 */
using System;
using System.Text;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// All parse state lives in instance fields, so one tokenizer handles one text at a time.
    /// pushChar is static and reaches that state through the context's md field.
    /// </summary>
    public class DRAROVEL_JSONTokenizer : DRAROVEL_ObjectDisposable
    {
        /// <summary>
        /// Scratch buffer shared by every token kind: string and field-name text, number
        /// characters, literal letters and comment text. Each state that starts a token clears it
        /// by setting Length to 0.
        /// </summary>
        internal StringBuilder     sb_JSON;
        /// <summary>
        /// Index of the stack slot whose state handles the next character. It rises when a nested
        /// value starts and falls in tsFinish, and the checks in tsArray and tsObjectValue keep it
        /// within 0..40.
        /// </summary>
        internal int               current_level;
        /// <summary>
        /// Stays 0 while the number read so far has only digits and signs, so it is parsed as an
        /// int. It becomes 1 on '.', 'e' or 'E', so the number is parsed as a double.
        /// </summary>
        internal int               number_sign;
        /// <summary>
        /// Counts characters consumed by tsNull and tsBoolean, and hex digits read by
        /// tsEscapeUnicode; it is zeroed when each of these begins.
        /// </summary>
        internal int               char_offset;
        internal ushort            ucs_char;
        /// <summary>
        /// Parse sets it to 0 and adds one for each character it hands to pushChar.
        /// </summary>
        internal int               depth;
        /// <summary>
        /// The quote that opened the current string or field name. Only the same character closes
        /// it, so in 'say "hi"' the double quotes are kept as text.
        /// </summary>
        internal char              quote_char;
        /// <summary>
        /// One token per nesting level, with slot 0 holding the root value. Each slot keeps its own
        /// curState, lastState, value under construction, parent and pending field name.
        /// </summary>
        internal DRAROVEL_JSONToken[]  stack;
        /// <summary>
        /// Progress callback raised from Parse every 100 characters; it may set its ref flag to
        /// stop parsing early.
        /// </summary>
        internal DRAROVEL_JSONProgressEvent read_event ;

        /// <summary>
        /// Returns one slot to its starting condition: skip whitespace, then begin a new value in
        /// tsStart. It is used when a nested level is entered or left, and by Reset.
        /// </summary>
        protected internal void ResetLevel(int _depth)
        {
            this.stack[_depth].curState = DRAROVEL_JSONTokenerState.tsEatws;
            this.stack[_depth].lastState = DRAROVEL_JSONTokenerState.tsStart;
            this.stack[_depth].currentObj = null;
            this.stack[_depth].fieldName = "";
            this.stack[_depth].obj = null;
            this.stack[_depth].parentObj = null;
        }

        /// <summary>
        /// Levels are reset before the scratch buffer is freed. FreeObject takes an object by ref,
        /// so the builder goes through an object local and is cast back with as, which yields null
        /// if FreeObject cleared the local.
        /// </summary>
        protected internal override void doDestroy()
        {
            Reset();
            object sb_obj = sb_JSON;
            RTL.__Global.FreeObject( ref sb_obj ) ;
            sb_JSON = sb_obj as StringBuilder;
            base.doDestroy();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public DRAROVEL_JSONTokenizer()
            : base()
        {
            // 41 slots cover index 0 for the root plus nested levels up to index 40, matching the
            // current_level >= 40 limit in pushChar.
            stack = new DRAROVEL_JSONToken[41];
            sb_JSON = new System.Text.StringBuilder();
            // current_level is still 0 here, so only slot 0 is initialised.
            Reset();
        }

        /// <summary>
        /// Parse.
        /// </summary>
        /// <param name="_str">string</param>
        public DRAROVEL_JSONObject Parse(String _str)
        {
            DRAROVEL_JSONObject currentObj;
            // The context carries the tokenizer, the current character and the object a finished
            // nested level passes to its parent. It is passed by ref so that hand-off is visible
            // to the parent's handler within the same chain of pushChar calls.
            TokenerContext _ctx = new TokenerContext();
            _ctx.md = this;
            _ctx.obj = null;

            // Null or empty input yields null without touching the tokenizer state.
            if (System.String.IsNullOrEmpty( _str )) {
                currentObj = _ctx.obj;
                return currentObj;
            }

            // The finally block reads the result even when an exception leaves the loop; the
            // exception still propagates.
            try {
                bool _stop = false;
                this.depth = 0;
                int idx = 0;
                int _len;
                // The loop reads indexes 0 through _len inclusive, ending once idx passes _len.
                _len = RTL.__Global.StringLast( _str );
                try {
                    while (true)
                    {
                        if (this.depth == -1)
                            break;
                        _ctx.c = _str[idx];
                        // Every character goes through pushChar once from here. Inside, it may be
                        // dispatched again after state changes.
                        DRAROVEL_JSONTokenizer.pushChar(ref _ctx);
                        idx++;
                        this.depth++;
                        // Reports after every 100th character, e.g. at idx 100 and 200. A
                        // 250-character text gives two reports and no final one.
                        if (((idx % 100) == 0) && (read_event != null)) //100 chars per block
                            read_event(this, idx, _len, ref _stop);
                        // Stops after the last character or when the progress handler set _stop.
                        // In both cases the finally block still picks up the result.
                        if ((idx > _len) || _stop)
                            break;
                    }
                }
                catch (System.Exception) {
                    // Any exception raised while feeding characters is replaced by an
                    // EGIS_Exception carrying idx, the index of the character being processed.
                    throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_UNSUPPORTED_PARSING), "", idx);
                }
            }
            finally {
                // The result is read from the level active at the end. For a complete document
                // that is level 0, holding the root; if input ends inside a nested value, the
                // value under construction at that deeper level is returned instead. A root number
                // needs a following character such as a space to be built, so '42' alone leaves
                // currentObj null.
                currentObj = this.stack[current_level].currentObj;
            }
            return currentObj;
        }

        /// <summary>
        /// Walks from the active level down to 0, so every slot used by an unfinished parse is
        /// cleared. Parse itself does not call this, so a reused tokenizer starts from whatever
        /// states the previous parse left.
        /// </summary>
        public void Reset()
        {
            int i;
            for (i = current_level; i >= 0; i--)
                this.ResetLevel(i);
            current_level = 0;
        }

        /// <summary>
        /// Exposes read_event; assign it before Parse to receive progress calls.
        /// </summary>
        public DRAROVEL_JSONProgressEvent ProgressEvent
        {
            get { 
                return read_event; 
            }
            set { 
                read_event = value; 
            }
        }
        /// <summary>
        /// Hex char to int.
        /// </summary>
        /// <param name="_ctx">tokenizer context</param>
        /// <param name="_chr">input character</param>
        /// <returns>byte</returns>
        internal static byte hexToByte(ref TokenerContext _ctx, char _chr)
        {
            byte res;
            // Digits map by subtracting '0'. Letters use their low three bits plus 9, which serves
            // both cases: 'a' (97) and 'A' (65) give 1+9 = 10, and 'f' (102) gives 6+9 = 15. The
            // only caller passes 0-9, a-f or A-F.
            if (_chr <= 57)
                res = (byte)((_chr - 48));
            else
                res = (byte)((_chr & 7) + 9);
            return res;
        }

        /// <summary>
        /// Push a character upon the tokener state.
        /// </summary>
        /// <param name="_ctx">tokenizer context with input character</param>
        internal static void pushChar(ref TokenerContext _ctx)
        {
            // Outputs for the Val calls in tsNumber; _err is written but not examined.
            int _val1 = 0;
            double _val2 = 0;
            int _err = 0;

            // Dispatches on the state of the active level only. Several branches change state and
            // call pushChar again with the same character, so one ',' can close a number, end a
            // nested level and then be read as a separator by the parent.
            switch (_ctx.md.stack[_ctx.md.current_level].curState)
            {
                case DRAROVEL_JSONTokenerState.tsEatws:
                    // Whitespace, including backspace and form feed, is skipped wherever the level
                    // is in tsEatws.
                    if ((_ctx.c == ' ') || (_ctx.c == '\x8') || (_ctx.c == '\x9') || (_ctx.c == '\xa') ||
                        (_ctx.c == '\xc') || (_ctx.c == '\xd'))
                        break;
                    // A slash outside a string starts a comment. lastState is left alone so that,
                    // after the comment, the level resumes what it expected before.
                    if (_ctx.c == '/')
                    {
                        _ctx.md.sb_JSON.Length = 0;
                        _ctx.md.sb_JSON.Append(_ctx.c); // c
                        _ctx.md.stack[_ctx.md.current_level].curState = DRAROVEL_JSONTokenerState.tsCommentStart;
                    }
                    else
                    {
                        // The first non-blank character goes to the state saved in lastState, e.g.
                        // tsObjectSep after an object member or tsFinish after a complete value.
                        _ctx.md.stack[_ctx.md.current_level].curState = _ctx.md.stack[_ctx.md.current_level].lastState;
                        DRAROVEL_JSONTokenizer.pushChar(ref _ctx);
                    }
                    break;
                case DRAROVEL_JSONTokenerState.tsStart:
                    // Either quote can open a string; the quote itself is not stored.
                    if ((_ctx.c == '\"') || (_ctx.c == '\''))
                    {
                        // serialized string
                        _ctx.md.stack[_ctx.md.current_level].curState = DRAROVEL_JSONTokenerState.tsString;
                        _ctx.md.sb_JSON.Length = 0;
                        _ctx.md.quote_char = _ctx.c;
                    }
                    else if ((_ctx.c == '-') || ((_ctx.c >= 48) && (_ctx.c <= 57)))
                    {
                        // number
                        _ctx.md.stack[_ctx.md.current_level].curState = DRAROVEL_JSONTokenerState.tsNumber;
                        _ctx.md.sb_JSON.Length = 0;
                        _ctx.md.number_sign = 0;
                        // The first digit or minus sign is dispatched again so that tsNumber
                        // appends it.
                        DRAROVEL_JSONTokenizer.pushChar(ref _ctx);
                    }
                    else if (_ctx.c == '{')
                    {
                        // serialized object
                        _ctx.md.stack[_ctx.md.current_level].curState = DRAROVEL_JSONTokenerState.tsEatws;
                        _ctx.md.stack[_ctx.md.current_level].lastState = DRAROVEL_JSONTokenerState.tsObjectFieldStart;
                        // The object is created at once and members are added to it as their
                        // values finish; the brace itself is consumed.
                        _ctx.md.stack[_ctx.md.current_level].currentObj = new DRAROVEL_JSONObject(DRAROVEL_JSONType.Object);
                    }
                    else if (_ctx.c == '[')
                    {
                        // serialized array
                        _ctx.md.stack[_ctx.md.current_level].curState = DRAROVEL_JSONTokenerState.tsEatws;
                        _ctx.md.stack[_ctx.md.current_level].lastState = DRAROVEL_JSONTokenerState.tsArray;
                        // The array is created at once and tsArrayAdd appends each finished
                        // element to it.
                        _ctx.md.stack[_ctx.md.current_level].currentObj = new DRAROVEL_JSONObject(DRAROVEL_JSONType.Array);
                    }
                    else if ((_ctx.c == 'N') || (_ctx.c == 'n'))
                    {
                        // const NULL
                        _ctx.md.stack[_ctx.md.current_level].curState = DRAROVEL_JSONTokenerState.tsNull;
                        _ctx.md.sb_JSON.Length = 0;
                        _ctx.md.char_offset = 0;
                        // The first letter is dispatched again so that tsNull collects it. The
                        // match that follows checks lowercase letters only.
                        DRAROVEL_JSONTokenizer.pushChar(ref _ctx);
                    }
                    else if ((_ctx.c == 'T') || (_ctx.c == 't') || (_ctx.c == 'F') || (_ctx.c == 'f'))
                    {
                        // const BOOLEAN
                        _ctx.md.stack[_ctx.md.current_level].curState = DRAROVEL_JSONTokenerState.tsBoolean;
                        _ctx.md.sb_JSON.Length = 0;
                        _ctx.md.char_offset = 0;
                        // The first letter is dispatched again so that tsBoolean collects it; only
                        // lowercase 'true' and 'false' are matched there.
                        DRAROVEL_JSONTokenizer.pushChar(ref _ctx);
                    }
                    // otherwise it is a parse error
                    break;
                case DRAROVEL_JSONTokenerState.tsFinish:
                    // At the root a finished value stays in tsFinish, so any characters after the
                    // root value are ignored.
                    if ((_ctx.md.current_level == 0))
                        break;

                    // The finished value goes to the parent through the context, this level is
                    // cleared, and the same character is dispatched on the parent. Levels are only
                    // entered from tsArray and tsObjectValue, so the parent is always in
                    // tsArrayAdd or tsObjectValueAdd.
                    _ctx.obj = _ctx.md.stack[_ctx.md.current_level].currentObj;
                    _ctx.md.ResetLevel(_ctx.md.current_level);
                    _ctx.md.current_level--;
                    DRAROVEL_JSONTokenizer.pushChar(ref _ctx);
                    break;

                case DRAROVEL_JSONTokenerState.tsNull:
                    _ctx.md.sb_JSON.Append(_ctx.c);
                    _ctx.md.char_offset++;
                    // Fires once the first four collected characters spell null. The char_offset
                    // == 4 test makes it fire on exactly the fourth character; later characters
                    // would still match the prefix but with a higher count.
                    if ((_ctx.md.sb_JSON.Length >= 4) && ('n' == _ctx.md.sb_JSON[0]) && ('u' == _ctx.md.sb_JSON[1]) &&
                        ('l' == _ctx.md.sb_JSON[2]) && ('l' == _ctx.md.sb_JSON[3]))
                    {
                        if ((_ctx.md.char_offset == 4))
                        {
                            // A null literal is stored as a null reference, which the parent adds
                            // as a null element or member.
                            _ctx.md.stack[_ctx.md.current_level].currentObj = null;
                            _ctx.md.stack[_ctx.md.current_level].lastState = DRAROVEL_JSONTokenerState.tsFinish;
                            _ctx.md.stack[_ctx.md.current_level].curState = DRAROVEL_JSONTokenerState.tsEatws;

                            // The fourth letter is dispatched again: tsEatws passes it to
                            // tsFinish, which at a nested level hands the value to the parent.
                            DRAROVEL_JSONTokenizer.pushChar(ref _ctx);
                        }
                    }
                    break;
                case DRAROVEL_JSONTokenerState.tsCommentStart:
                    // After '/', a '*' opens a block comment and a second '/' opens a line
                    // comment.
                    if ((_ctx.c == '*'))
                        _ctx.md.stack[_ctx.md.current_level].curState = DRAROVEL_JSONTokenerState.tsComment; // comment opening
                    else if ((_ctx.c == '/'))
                        _ctx.md.stack[_ctx.md.current_level].curState = DRAROVEL_JSONTokenerState.tsCommentEol;
                    else
                        break;
                    _ctx.md.sb_JSON.Append(_ctx.c);
                    break;
                case DRAROVEL_JSONTokenerState.tsComment:
                    // A star may end the block, so tsCommentEnd decides on the next character.
                    if ((_ctx.c == '*'))
                        _ctx.md.stack[_ctx.md.current_level].curState = DRAROVEL_JSONTokenerState.tsCommentEnd;
                    _ctx.md.sb_JSON.Append(_ctx.c);
                    break;
                case DRAROVEL_JSONTokenerState.tsCommentEol:
                    // A line comment ends only at line feed; a lone carriage return does not end
                    // it.
                    if ((_ctx.c == '\xa'))
                    {
                        _ctx.md.stack[_ctx.md.current_level].curState = DRAROVEL_JSONTokenerState.tsEatws;
                    }
                    else
                    {
                        _ctx.md.sb_JSON.Append(_ctx.c);
                    }
                    break;
                case DRAROVEL_JSONTokenerState.tsCommentEnd:
                    _ctx.md.sb_JSON.Append(_ctx.c);
                    // A '/' right after the star closes the block; any other character returns to
                    // the comment body.
                    if ((_ctx.c == '/'))
                    {
                        _ctx.md.stack[_ctx.md.current_level].curState = DRAROVEL_JSONTokenerState.tsEatws;
                    }
                    else
                    {
                        _ctx.md.stack[_ctx.md.current_level].curState =
                              DRAROVEL_JSONTokenerState.tsComment;
                    }
                    break;

                case DRAROVEL_JSONTokenerState.tsString:
                    // The closing quote builds the string value from the buffer. The next
                    // non-blank character then reaches tsFinish.
                    if ((_ctx.c == _ctx.md.quote_char))
                    {
                        _ctx.md.stack[_ctx.md.current_level].currentObj =
                              new DRAROVEL_JSONObject(_ctx.md.sb_JSON.ToString());
                        _ctx.md.stack[_ctx.md.current_level].lastState =
                              DRAROVEL_JSONTokenerState.tsFinish;
                        _ctx.md.stack[_ctx.md.current_level].curState =
                              DRAROVEL_JSONTokenerState.tsEatws;
                    }
                    else if ((_ctx.c == (char)0x5c))
                    {
                        // Saving tsString makes the escape decoder return to the string
                        // afterwards.
                        _ctx.md.stack[_ctx.md.current_level].lastState =
                              DRAROVEL_JSONTokenerState.tsString;
                        _ctx.md.stack[_ctx.md.current_level].curState =
                              DRAROVEL_JSONTokenerState.tsStringEscape;
                    }
                    else
                    {
                        _ctx.md.sb_JSON.Append(_ctx.c);
                    }
                    break;

                case DRAROVEL_JSONTokenerState.tsStringEscape:
                    // These escapes append their own character.
                    if ((_ctx.c == '\"') || (_ctx.c == '\\') || (_ctx.c == '/'))
                    {
                        _ctx.md.sb_JSON.Append(_ctx.c);
                        _ctx.md.stack[_ctx.md.current_level].curState = _ctx.md.stack[_ctx.md.current_level].lastState;
                    }
                    else if ((_ctx.c == 'b') || (_ctx.c == 'n') || (_ctx.c == 'r') || (_ctx.c == 't') || (_ctx.c == 'f'))
                    {
                        // Control escapes map to their characters: \b backspace, \n line feed, \r
                        // carriage return, \t tab, \f form feed.
                        if (_ctx.c == 'b')
                            _ctx.md.sb_JSON.Append('\x8');
                        else if (_ctx.c == 'n')
                            _ctx.md.sb_JSON.Append('\xa');
                        else if (_ctx.c == 'r')
                            _ctx.md.sb_JSON.Append('\xd');
                        else if (_ctx.c == 't')
                            _ctx.md.sb_JSON.Append('\x9');
                        else if (_ctx.c == 'f')
                            _ctx.md.sb_JSON.Append('\xc');
                        _ctx.md.stack[_ctx.md.current_level].curState = _ctx.md.stack[_ctx.md.current_level].lastState;
                    }
                    else if (_ctx.c == 'u')
                    {
                        _ctx.md.ucs_char = 0;
                        _ctx.md.char_offset = 0;
                        _ctx.md.stack[_ctx.md.current_level].curState = DRAROVEL_JSONTokenerState.tsEscapeUnicode;
                    }
                    break;
                case DRAROVEL_JSONTokenerState.tsEscapeUnicode:
                    if ((_ctx.c < 235) &&
                        (((_ctx.c >= 48) && (_ctx.c <= 57)) || ((_ctx.c >= 97) && (_ctx.c <= 102)) ||
                         ((_ctx.c >= 65) && (_ctx.c <= 70))))
                    {
                        _ctx.md.ucs_char = (ushort)(_ctx.md.ucs_char + (DRAROVEL_JSONTokenizer.hexToByte(ref _ctx, _ctx.c) << ((3 - _ctx.md.char_offset) * 4)));
                        _ctx.md.char_offset++;
                        // After the fourth digit a single UTF-16 unit is appended, and control
                        // returns to the string or field state saved in lastState.
                        if ((_ctx.md.char_offset == 4))
                        {
                            _ctx.md.sb_JSON.Append((char)_ctx.md.ucs_char);
                            _ctx.md.stack[_ctx.md.current_level].curState = _ctx.md.stack[_ctx.md.current_level].lastState;
                            return;
                        }
                    }
                    break;
                case DRAROVEL_JSONTokenerState.tsBoolean:
                    _ctx.md.sb_JSON.Append(_ctx.c); // c
                    _ctx.md.char_offset++;

                    // 'true' is recognised on its fourth character and 'false' on its fifth.
                    // char_offset keeps each from firing again while longer text still starts with
                    // the word.
                    if ((_ctx.md.sb_JSON.Length >= 4) && ('t' == _ctx.md.sb_JSON[0]) && ('r' == _ctx.md.sb_JSON[1]) &&
                        ('u' == _ctx.md.sb_JSON[2]) && ('e' == _ctx.md.sb_JSON[3]))
                    {
                        if ((_ctx.md.char_offset == 4))
                        {
                            // The final letter is dispatched again below, as for null, so a nested
                            // level hands the value to its parent.
                            _ctx.md.stack[_ctx.md.current_level].currentObj = new DRAROVEL_JSONObject(true);
                            _ctx.md.stack[_ctx.md.current_level].lastState = DRAROVEL_JSONTokenerState.tsFinish;
                            _ctx.md.stack[_ctx.md.current_level].curState = DRAROVEL_JSONTokenerState.tsEatws;

                            DRAROVEL_JSONTokenizer.pushChar(ref _ctx);
                        }
                    }
                    else if ((_ctx.md.sb_JSON.Length >= 5) && ('f' == _ctx.md.sb_JSON[0]) && ('a' == _ctx.md.sb_JSON[1]) &&
                             ('l' == _ctx.md.sb_JSON[2]) && ('s' == _ctx.md.sb_JSON[3]) && ('e' == _ctx.md.sb_JSON[4]))
                    {
                        if ((_ctx.md.char_offset == 5))
                        {
                            _ctx.md.stack[_ctx.md.current_level].currentObj = new DRAROVEL_JSONObject(false);
                            _ctx.md.stack[_ctx.md.current_level].lastState = DRAROVEL_JSONTokenerState.tsFinish;
                            _ctx.md.stack[_ctx.md.current_level].curState = DRAROVEL_JSONTokenerState.tsEatws;

                            DRAROVEL_JSONTokenizer.pushChar(ref _ctx);
                        }
                    }
                    break;

                case DRAROVEL_JSONTokenerState.tsNumber:
                    // Digits, '.', signs and exponent letters are collected without checking their
                    // order. Val converts the text only when some other character arrives.
                    if (((((((_ctx.c >= 48) && (_ctx.c <= 57))) || (_ctx.c == '.')) || (_ctx.c == '+')) || (_ctx.c == '-'))
                            || (((_ctx.c == 'e') || (_ctx.c == 'E'))))
                    {
                        _ctx.md.sb_JSON.Append(_ctx.c);
                        if (((_ctx.c == '.') || (_ctx.c == 'e') || (_ctx.c == 'E')))
                        {
                            _ctx.md.number_sign = 1;
                        }
                    }
                    else
                    {
                        // number_sign 0 gives an int, so '12' becomes 12; '1.5' or '2e3' set it to
                        // 1 and are read as double.
                        if ((_ctx.md.number_sign == 0))
                        {
                            LorlaRel.RTL.__Global.Val(_ctx.md.sb_JSON.ToString(), ref _val1, ref _err);
                            _ctx.md.stack[_ctx.md.current_level].currentObj = new DRAROVEL_JSONObject(_val1);
                        }
                        else
                        {
                            LorlaRel.RTL.__Global.Val(_ctx.md.sb_JSON.ToString(), ref _val2, ref _err);
                            _ctx.md.stack[_ctx.md.current_level].currentObj = new DRAROVEL_JSONObject( _val2);
                        }

                        _ctx.md.stack[_ctx.md.current_level].lastState = DRAROVEL_JSONTokenerState.tsFinish;
                        _ctx.md.stack[_ctx.md.current_level].curState = DRAROVEL_JSONTokenerState.tsEatws;
                        // The character that ended the number is dispatched again, so a following
                        // ',' or ']' is handled by the parent.
                        DRAROVEL_JSONTokenizer.pushChar(ref _ctx);
                    }
                    break;

                case DRAROVEL_JSONTokenerState.tsArray:
                    // A ']' right after '[', or after a ',', closes the array.
                    if ((_ctx.c == (char)0x5d))
                    {
                        _ctx.md.stack[_ctx.md.current_level].lastState = DRAROVEL_JSONTokenerState.tsFinish;
                        _ctx.md.stack[_ctx.md.current_level].curState = DRAROVEL_JSONTokenerState.tsEatws;
                    }
                    else
                    {
                        // Nesting past level 40 is refused: the character is dropped and the level
                        // stays in tsArray.
                        if ((_ctx.md.current_level >= 40))
                            break;
                        _ctx.md.stack[_ctx.md.current_level].curState = DRAROVEL_JSONTokenerState.tsArrayAdd;

                        // Pass the character through to the new state
                        // without advancing to the next character.
                        _ctx.md.current_level++;
                        // The child level starts at tsEatws with tsStart saved, and the current
                        // character is dispatched there to begin the element.
                        _ctx.md.ResetLevel(_ctx.md.current_level);
                        DRAROVEL_JSONTokenizer.pushChar(ref _ctx);
                    }
                    break;

                case DRAROVEL_JSONTokenerState.tsArrayAdd:
                    // Reached when the child's tsFinish dispatches again, with the element in
                    // _ctx.obj; null literals are added as null.
                    _ctx.md.stack[_ctx.md.current_level].currentObj.AsArray.Add(_ctx.obj);

                    _ctx.md.stack[_ctx.md.current_level].lastState =
                          DRAROVEL_JSONTokenerState.tsArraySep;
                    _ctx.md.stack[_ctx.md.current_level].curState =
                          DRAROVEL_JSONTokenerState.tsEatws;
                    // The same character goes on to tsArraySep, e.g. the ',' or ']' that ended a
                    // number.
                    DRAROVEL_JSONTokenizer.pushChar(ref _ctx);
                    break;
                case DRAROVEL_JSONTokenerState.tsArraySep:
                    // Only ']' and ',' are acted on; other characters are ignored while waiting
                    // for a separator.
                    if ((_ctx.c == (char)0x5d))
                    {
                        _ctx.md.stack[_ctx.md.current_level].lastState
                              = DRAROVEL_JSONTokenerState.tsFinish;
                        _ctx.md.stack[_ctx.md.current_level].curState
                              = DRAROVEL_JSONTokenerState.tsEatws;
                    }
                    else if ((_ctx.c == (char)0x2c))
                    {
                        _ctx.md.stack[_ctx.md.current_level].lastState
                              = DRAROVEL_JSONTokenerState.tsArray;
                        _ctx.md.stack[_ctx.md.current_level].curState
                              = DRAROVEL_JSONTokenerState.tsEatws;
                    }
                    break;

                case DRAROVEL_JSONTokenerState.tsObjectFieldStart:
                    // A '}' here closes an empty object or, after ',', one with a trailing comma.
                    if ((_ctx.c == '}'))
                    {
                        _ctx.md.stack[_ctx.md.current_level].lastState = DRAROVEL_JSONTokenerState.tsFinish;
                        _ctx.md.stack[_ctx.md.current_level].curState = DRAROVEL_JSONTokenerState.tsEatws;
                        break;
                    }
                    // Field names must be quoted to be started here; other characters are ignored.
                    if (((_ctx.c == '\"') || (_ctx.c == '\'')))
                    {
                        _ctx.md.quote_char = _ctx.c;
                        _ctx.md.sb_JSON.Length = 0;
                        _ctx.md.stack[_ctx.md.current_level].curState = DRAROVEL_JSONTokenerState.tsObjectField;
                    }
                    break;
                case DRAROVEL_JSONTokenerState.tsObjectField:
                    // With the name complete, a ':' is expected next, and whitespace may come
                    // before it.
                    if ((_ctx.c == _ctx.md.quote_char))
                    {
                        _ctx.md.stack[_ctx.md.current_level].fieldName = _ctx.md.sb_JSON.ToString();
                        _ctx.md.stack[_ctx.md.current_level].lastState = DRAROVEL_JSONTokenerState.tsObjectFieldEnd;
                        _ctx.md.stack[_ctx.md.current_level].curState = DRAROVEL_JSONTokenerState.tsEatws;
                    }
                    else if ((_ctx.c == (char)0x5c))
                    {
                        // Escapes in names use the same decoder and return here through lastState.
                        _ctx.md.stack[_ctx.md.current_level].lastState = DRAROVEL_JSONTokenerState.tsObjectField;
                        _ctx.md.stack[_ctx.md.current_level].curState = DRAROVEL_JSONTokenerState.tsStringEscape;
                    }
                    else
                    {
                        _ctx.md.sb_JSON.Append(_ctx.c);
                    }
                    break;

                case DRAROVEL_JSONTokenerState.tsObjectUnquotedField:
                    // Ends an unquoted name at ':' or NUL and dispatches the character again, so
                    // tsObjectFieldEnd consumes the ':'.
                    if (((_ctx.c == ':')
                                || (_ctx.c == '\0')))
                    {
                        _ctx.md.stack[_ctx.md.current_level].fieldName = _ctx.md.sb_JSON.ToString();
                        _ctx.md.stack[_ctx.md.current_level].lastState
                              = DRAROVEL_JSONTokenerState.tsObjectFieldEnd;
                        _ctx.md.stack[_ctx.md.current_level].curState
                              = DRAROVEL_JSONTokenerState.tsEatws;
                        // Pass the character through to the next state
                        // without advancing.
                        DRAROVEL_JSONTokenizer.pushChar(ref _ctx);
                    }
                    else if ((_ctx.c == (char)0x5c))
                    {
                        _ctx.md.stack[_ctx.md.current_level].lastState = DRAROVEL_JSONTokenerState.tsObjectUnquotedField;
                        _ctx.md.stack[_ctx.md.current_level].curState = DRAROVEL_JSONTokenerState.tsStringEscape;
                    }
                    else
                    {
                        _ctx.md.sb_JSON.Append(_ctx.c);
                    }
                    break;
                case DRAROVEL_JSONTokenerState.tsObjectFieldEnd:
                    // Only ':' moves on to the value; other characters are ignored until it
                    // arrives.
                    if ((_ctx.c == ':'))
                    {
                        _ctx.md.stack[_ctx.md.current_level].lastState = DRAROVEL_JSONTokenerState.tsObjectValue;
                        _ctx.md.stack[_ctx.md.current_level].curState = DRAROVEL_JSONTokenerState.tsEatws;
                    }
                    break;

                case DRAROVEL_JSONTokenerState.tsObjectValue:
                    // Same depth limit as for arrays: past level 40 the character is dropped.
                    if ((_ctx.md.current_level >= 40))
                        break;
                    _ctx.md.stack[_ctx.md.current_level].curState = DRAROVEL_JSONTokenerState.tsObjectValueAdd;

                    // Pass the character through to the new state without
                    // advancing to the next character.
                    _ctx.md.current_level++;
                    _ctx.md.ResetLevel(_ctx.md.current_level);
                    // The first character of the value is dispatched on the new child level.
                    DRAROVEL_JSONTokenizer.pushChar(ref _ctx);
                    break;

                case DRAROVEL_JSONTokenerState.tsObjectValueAdd:
                    // fieldName stayed on this level while the value was parsed one level up. It
                    // is cleared once the member is added.
                    _ctx.md.stack[_ctx.md.current_level].currentObj.AsObject.Add(
                            _ctx.md.stack[_ctx.md.current_level].fieldName, _ctx.obj);
                    _ctx.md.stack[_ctx.md.current_level].fieldName = "";

                    _ctx.md.stack[_ctx.md.current_level].lastState
                          = DRAROVEL_JSONTokenerState.tsObjectSep;
                    _ctx.md.stack[_ctx.md.current_level].curState
                          = DRAROVEL_JSONTokenerState.tsEatws;

                    // Pass the character through to the next state
                    // without advancing.
                    DRAROVEL_JSONTokenizer.pushChar(ref _ctx);
                    break;

                case DRAROVEL_JSONTokenerState.tsObjectSep:
                    // '}' finishes the object; ',' expects another quoted field name.
                    if ((_ctx.c == '}'))
                    {
                        _ctx.md.stack[_ctx.md.current_level].lastState
                              = DRAROVEL_JSONTokenerState.tsFinish;
                        _ctx.md.stack[_ctx.md.current_level].curState
                              = DRAROVEL_JSONTokenerState.tsEatws;
                    }
                    else if ((_ctx.c == ','))
                    {
                        _ctx.md.stack[_ctx.md.current_level].lastState
                              = DRAROVEL_JSONTokenerState.tsObjectFieldStart;
                        _ctx.md.stack[_ctx.md.current_level].curState
                              = DRAROVEL_JSONTokenerState.tsEatws;
                    }
                    break;
            }
        }

        /// <summary>
        /// A structure to keep everything a bit cleaner.
        /// </summary>
        internal struct TokenerContext
        {
            /// <summary>
            /// A parenting class.
            /// </summary>
            public DRAROVEL_JSONTokenizer md;
            /// <summary>
            /// Current character.
            /// </summary>
            public char c;
            /// <summary>
            /// Current object.
            /// </summary>
            public DRAROVEL_JSONObject obj;
        }
    }

    /// <summary>
    /// JSONItem class for JSON objects.
    /// </summary>
    public class DRAROVEL_JSONItem : DRAROVEL_Object
    {
        /// <summary>
        /// Neighbour links, which this class never sets itself.
        /// </summary>
        internal DRAROVEL_JSONItem next;
        internal DRAROVEL_JSONItem prev;
        internal int k;
        /// <summary>
        /// Hash of first_name, computed once in the constructor. Name has no setter, so the hash
        /// stays in step with the name.
        /// </summary>
        internal uint hash;
        internal string first_name;
        /// <summary>
        /// The value paired with the name; Ptr and Value both expose this same field.
        /// </summary>
        internal DRAROVEL_JSONObject second_obj;

        protected internal override void doDestroy()
        {
            // Only base cleanup runs; second_obj and the neighbour links are not freed here.
            base.doDestroy();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="_name">item name</param>
        /// <param name="_obj">item JSON object</param>
        public DRAROVEL_JSONItem(string _name, DRAROVEL_JSONObject _obj)
            : base()
        {
            first_name = _name;
            second_obj = _obj;
            hash = Hash(first_name);
        }

        /// <summary>
        /// Compute item hash
        /// </summary>
        /// <param name="_key">item name</param>
        /// <returns>hash</returns>
        public static uint Hash(string _key)
        {
            uint rtv;
            uint hash;
            int i, l;

            hash = 0;
            // Null or empty keys hash to 0.
            if (!RTL.__Global.IsStringEmpty(_key))
            {
                l = RTL.__Global.StringLast(_key);
                for (i = 0; i <= l; i++)
                {
                    // Each character adds the low byte of (code XOR running hash). For 'ab', 'a'
                    // gives 0+97 = 97, then 98 XOR 97 = 3 gives 100. Different keys can share a
                    // hash.
                    hash = hash + ((((uint)_key[i]) ^ hash) & 0xff);
                }
            }
            rtv = hash;
            return rtv;
        }

        /// <summary>
        /// Gets name of item.
        /// </summary>
        public string Name
        {
            get { return first_name; }
        }

        /// <summary>
        /// Reference to item.
        /// </summary>
        public DRAROVEL_JSONObject Ptr
        {
            get { return second_obj; }
        }

        /// <summary>
        /// Gets or sets value stored in JSON element.
        /// </summary>
        public DRAROVEL_JSONObject Value
        {
            get { return second_obj; }
            // Replaces the value only; name and hash are unaffected.
            set { second_obj = value; }
        }
    }

    /// <summary>
    /// File handling.
    /// </summary>
    public class DRAROVEL_FileLAS : DRAROVEL_ObjectDisposable
    {
        /// <summary>
        /// Path handed to the reader when Open creates it.
        /// </summary>
        internal string name;
        /// <summary>
        /// Holds the TLAS_Reader once Open runs; it is typed as object and cast in every call.
        /// Before Open it is null, so each forwarding method would throw NullReferenceException.
        /// </summary>
        internal object fl;

        protected internal override void doDestroy()
        {
            // Frees the reader through FreeObject.
            RTL.__Global.FreeObject(ref fl);
            base.doDestroy();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="_path">path to file</param>
        public DRAROVEL_FileLAS(string _path)
            : base()
        {
            name = _path;
            fl = null;
        }

        /// <summary>
        /// Opens a LAS file. Must be closed after use.
        /// </summary>
        /// <returns>true if opened</returns>
        public bool Open()
        {
            // The reader is created on the first Open and reused afterwards, so later calls reopen
            // the same instance.
            if (fl == null)
                fl = new TLAS_Reader(name);
            return ((TLAS_Reader)fl).Open();
        }

        /// <summary>
        /// Moves cursor to first point.
        /// </summary>
        /// <param name="_cursor">cursor number (0-3) </param>
        /// <param name="_extent">extent for operations </param>
        public void MoveFirst(int _cursor, DRAROVEL_Extent _extent)
        {
            ((TLAS_Reader)fl).MoveFirst(_cursor, _extent);
        }

        /// <summary>
        /// Moves cursor to next point
        /// </summary>
        /// <param name="_cursor">cursor number (0-3) </param>
        /// <returns>true if moved</returns>
        public bool MoveNext(int _cursor)
        {
            // Result comes straight from the reader for the given cursor.
            return ((TLAS_Reader)fl).MoveNext(_cursor);
        }

        /// <summary>
        /// Get point from cursor position.
        /// </summary>
        /// <param name="_cursor">cursor number (0-3) </param>
        /// <returns>point at cursor position</returns>
        public DRAROVEL_Point3D GetPoint( int _cursor )
        {
            return ((TLAS_Reader)fl).GetPoint(_cursor);
        }

        /// <summary>
        /// Position cursor to specific point (slow).
        /// </summary>
        /// <param name="_cursor">cursor number (0-3)</param>
        /// <param name="_uid">point index</param>
        /// <returns>true if success</returns>
        public bool LocatePoint(int _cursor, Int64 _uid)
        {
            return ((TLAS_Reader)fl).LocatePoint(_cursor, _uid);
        }

        /// <summary>
        /// LAS Extent.
        /// </summary>
        /// <returns>Extent</returns>
        public DRAROVEL_Extent3D Extent()
        {
            return ((TLAS_Reader)fl).GetExtent();
        }
        
        /// <summary>
        /// Coordinate system of file.
        /// </summary>
        /// <returns>CS</returns>
        public DRAROVEL_CSCoordinateSystem CS()
        {
            return ((TLAS_Reader)fl).GetCS();
        }

        /// <summary>
        /// Checks end of File.
        /// </summary>
        /// <param name="_cursor">cursor used to read points</param>
        /// <returns>true if end of file</returns>
        public bool Eof(int _cursor)
        {
            return ((TLAS_Reader)fl).GetEof(_cursor);
        }

        /// <summary>
        /// Open (or re-open) cursor
        /// </summary>
        /// <param name="_cursor">cursor number (0-3)</param>
        public void CursorOpen(int _cursor)
        {
            ((TLAS_Reader)fl).CursorOpen(_cursor);
        }

        /// <summary>
        /// Close cursor.
        /// </summary>
        /// <param name="_cursor">cursor number (0-3)</param>
        public void CursorClose(int _cursor)
        {
            ((TLAS_Reader)fl).CursorClose(_cursor);
        }

        /// <summary>
        /// Retrieves header information.
        /// </summary>
        /// <returns>information</returns>
        public string GetInfo()
        {
            return ((TLAS_Reader)fl).GetInfo();
        }

        /// <summary>
        /// Checks if the point has color
        /// </summary>
        /// <returns>true if point has color</returns>
        public bool HasPointColor()
        {
            return ((TLAS_Reader)fl).HasPointColor();
        }

        /// <summary>
        /// Retrieves point information.
        /// </summary>
        /// <param name="_cursor">cursor number (0-3)</param>
        /// <returns>point information</returns>
        public string GetPointInfo(int _cursor)
        {
            return ((TLAS_Reader)fl).GetPointInfo(_cursor);
        }

        /// <summary>
        /// Gets point count.
        /// </summary>        
        /// <returns>point count</returns>
        public int GetPointsCount()
        {
            return ((TLAS_Reader)fl).GetPointsCount();
        }

        /// <summary>
        /// Gets point index.
        /// </summary>
        /// <param name="_cursor">cursor number (0-3)</param>
        /// <returns>point index</returns>
        public Int64 GetPointIndex(int _cursor)
        {
            return ((TLAS_Reader)fl).GetPointIndex(_cursor);
        }

        /// <summary>
        /// Retrieves color.
        /// </summary>
        /// <param name="_cursor">cursor number (0-3)</param>
        /// <returns>point color</returns>
        public UInt32 GetPointColor(int _cursor)
        {
            return ((TLAS_Reader)fl).GetPointColor(_cursor);
        }

        /// <summary>
        /// Retrieved classification.
        /// </summary>
        /// <param name="_cursor">cursor number (0-3)</param>
        /// <returns>point classification</returns>
        public UInt32 GetPointClassification(int _cursor)
        {
            return ((TLAS_Reader)fl).GetPointClassification(_cursor);
        }

        /// <summary>
        /// Point intencity.
        /// </summary>
        /// <param name="_cursor">cursor number (0-3)</param>
        /// <returns>point intencity</returns>
        public UInt16 GetPointIntensity(int _cursor)
        {
            return ((TLAS_Reader)fl).GetPointIntensity(_cursor);
        }

        /// <summary>
        /// Point return number.
        /// </summary>
        /// <param name="_cursor">cursor number (0-3)</param>
        /// <returns>return number</returns>        
        public byte GetPointReturnNumber(int _cursor)
        {
            return ((TLAS_Reader)fl).GetPointReturnNumber(_cursor);
        }

        /// <summary>
        /// Number of point returns.
        /// </summary>
        /// <param name="_cursor">cursor number (0-3)</param>
        /// <returns>number of returns</returns>
        public byte GetPointNumberOfReturns(int _cursor)
        {
            return ((TLAS_Reader)fl).GetPointNumberOfReturns(_cursor);
        }

        /// <summary>
        /// Point scan direction flag.
        /// </summary>
        /// <param name="_cursor">cursor number (0-3)</param>
        /// <returns>scan direction: 0 - left->right, 1 - right->left</returns>
        public byte GetPointScanDirectionFlag(int _cursor)
        {
            return ((TLAS_Reader)fl).GetPointScanDirectionFlag(_cursor);
        }

        /// <summary>
        /// Point edge of flight line.
        /// </summary>
        /// <param name="_cursor">cursor number (0-3)</param>
        /// <returns>0/1</returns>
        public byte GetPointEdgeOfFlightLine(int _cursor)
        {
            return ((TLAS_Reader)fl).GetPointEdgeOfFlightLine(_cursor);
        }

        /// <summary>
        /// Point Scan Angle (-90 .. 90 degree).
        /// </summary>
        /// <param name="_cursor">cursor number </param>
        /// <returns> value (-90..90)</returns>
        public Int16 GetPointScanAngleRank(int _cursor)
        {
            return ((TLAS_Reader)fl).GetPointScanAngleRank(_cursor);
        }

        /// <summary>
        /// Point GPS time.
        /// </summary>
        /// <param name="_cursor">cursor number (0-3)</param>
        /// <returns>point gps time</returns>
        public double GetPointGPSTime(int _cursor)
        {
            return ((TLAS_Reader)fl).GetPointGPSTime(_cursor);
        }

        /// <summary>
        /// Forwards to the reader like the other per-cursor getters.
        /// </summary>
        public byte GetPointClassificationFlag(int _cursor)
        {
            return ((TLAS_Reader)fl).GetPointClassificationFlag(_cursor);
        }

        public Byte GetPointScannerChannel(int _cursor)
        {
            return ((TLAS_Reader)fl).GetPointScannerChannel(_cursor);
        }

        /// <summary>
        /// Always returns false, without consulting the file or the reader.
        /// </summary>
        public bool PreRecognize()
        {
            return false;
        }

        /// <summary>
        /// Gets path to file.
        /// </summary>
        public string Path
        {
            // Returns the path exactly as passed to the constructor.
            get { return name; }
        }

    }

} // end of LorlaRel.RENNORIX namespace
