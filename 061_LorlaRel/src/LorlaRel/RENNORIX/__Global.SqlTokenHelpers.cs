using System;
using System.Linq;
using System.Text;
using System.Drawing;
using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
    public static partial class __Global
    {

        /// <summary>
        /// The bar height is the value scaled by _size relative to minmax and rounded. For example
        /// value 5, minmax 10 and _size 40 give height 20. Bars start at pt_start.X and are spaced
        /// bar_width + bar_gap apart, so with width 10 and gap 4 bar 2 starts 28 pixels right of
        /// pt_start. They grow upward from pt_start.Y.
        /// </summary>
        internal static void DrawBarAsPolygon(ref __Global.MN frame, int valueIndex, int barIndex) { int height, left, right, bottom, top; System.Drawing.Point[] points = null; height = (int)LorlaRel.RTL.__Global.RoundS(frame._values[valueIndex] / frame.minmax * frame._size); left = frame.pt_start.X + barIndex * (frame.bar_width + frame.bar_gap); bottom = frame.pt_start.Y; right = left + frame.bar_width; top = bottom - height; System.Array.Resize<System.Drawing.Point>(ref points, 4); points[0] = LorlaRel.RTL.__Global.Point(left, top); points[1] = LorlaRel.RTL.__Global.Point(right, top); points[2] = LorlaRel.RTL.__Global.Point(right, bottom); points[3] = LorlaRel.RTL.__Global.Point(left, bottom); frame._canvas.CanvasDrawPolygon(points); }
        /// <summary>
        /// Same geometry as the polygon variant, drawn as one rectangle from the top edge down to
        /// pt_start.Y.
        /// </summary>
        internal static void DrawBarAsRectangle(ref __Global.IndexedChartDrawState frame, int valueIndex, int barIndex) { int height = (int)LorlaRel.RTL.__Global.RoundS(frame._values[frame.i] / frame.minmax * frame._size); int left = frame.pt_start.X + barIndex * (frame.bar_width + frame.bar_gap); int right; int bottom = frame.pt_start.Y; right = left + frame.bar_width; int top = bottom - height; frame._canvas.CanvasDrawRectangle(LorlaRel.RTL.__Global.Rect(left, top, right, bottom)); }
        /// <summary>
        /// A name is valid in one of three forms: it starts with a double quote and is the same
        /// text up to the next double quote, it starts with '[' and is the same text up to the next
        /// ']', or every character is ASCII and belongs to the set of allowed name characters. The
        /// first character must already be in frame.c.
        /// </summary>
        internal static bool IsValidFieldName(ref __Global.Su frame) { int i, last; bool result; if (frame.c == '"') { frame.tmp = new string(frame.c, 1); last = LorlaRel.RTL.__Global.StringLast(frame.tmpname); i = 1; if (i <= last) { last++; do { frame.c = frame.tmpname[i]; frame.tmp = frame.tmp + new string(frame.c, 1); if (frame.c == '"') { break; } i++; } while (i != last); } result = frame.tmp == frame.tmpname; return result; } else if (frame.c == '[') { frame.tmp = new string(frame.c, 1); last = LorlaRel.RTL.__Global.StringLast(frame.tmpname); i = 1; if (i <= last) { last++; do { frame.c = frame.tmpname[i]; frame.tmp = frame.tmp + new string(frame.c, 1); if (frame.c == ']') { break; } i++; } while (i != last); } result = frame.tmp == frame.tmpname; return result; } last = LorlaRel.RTL.__Global.StringLast(frame.tmpname); i = 0; if (i <= last) { last++; do { frame.c = frame.tmpname[i]; if (!(frame.c <= 127) || !InCharSet(frame.c, new string[] { new string('.', 1), "AZ", "az", GDF_RELDEFREC, new string('_', 1), new string('@', 1), new string('$', 1), new string('#', 1) })) { result = false; return result; } i++; } while (i != last); } result = true; return result; }
        internal static void ReplaceAppend(ref __Global.SqlTokenReplaceState frame, string text) { frame.res.Append(text); }
        /// <summary>
        /// The scanner is at the end once query_pos has passed the last index of _command. Peek and
        /// Next must not be called at the end.
        /// </summary>
        internal static bool ReplaceIsEnd(ref __Global.SqlTokenReplaceState frame) { bool result = frame.query_pos > LorlaRel.RTL.__Global.StringLast(frame._command); return result; }
        internal static char ReplacePeek(ref __Global.SqlTokenReplaceState frame) { char result = frame._command[frame.query_pos]; return result; }
        internal static char ReplaceNext(ref __Global.SqlTokenReplaceState frame) { char result = ReplacePeek(ref frame); frame.query_pos = frame.query_pos + 1; return result; }
        internal static void ReplaceCopyChar(ref __Global.SqlTokenReplaceState frame) { ReplaceAppend(ref frame, new string(ReplaceNext(ref frame), 1)); }

        internal static void ReplaceIdentifier(ref __Global.SqlTokenReplaceState frame)
        {
            char chr; System.Text.StringBuilder name = new System.Text.StringBuilder();
            try
            {
                // A quoted name runs to the closing quote, or to the end of the text when the
                // quote is never closed.
                if (ReplacePeek(ref frame) == '"')
                {
                    ReplaceAppend(ref frame, new string(ReplaceNext(ref frame), 1));
                    // When no fourth separator exists, the length constant is used in place of a
                    // measured length.
                    while (!ReplaceIsEnd(ref frame))
                    {
                        chr = ReplaceNext(ref frame); ReplaceAppend(ref frame, new string(chr, 1));
                        if (chr == '"')
                        {
                            break;
                        }
                    }
                }
                else if (ReplacePeek(ref frame) == '[')
                {
                    ReplaceAppend(ref frame, new string(ReplaceNext(ref frame), 1));
                    while (!ReplaceIsEnd(ref frame))
                    {
                        chr = ReplaceNext(ref frame); ReplaceAppend(ref frame, new string(chr, 1));
                        if (chr == ']')
                        {
                            break;
                        }
                    }
                }
                else
                {
                    string token; bool first = true;
                    while (!ReplaceIsEnd(ref frame))
                    {
                        // The first character is always taken, whatever it is, so the scan
                        // advances at least one character. Characters at or above 128 never end a
                        // name, so non-ASCII letters stay inside it.
                        if (!first && ReplacePeek(ref frame) < 128 && !InCharSet(ReplacePeek(ref frame), new string[] { new string('.', 1), "AZ", "az", GDF_RELDEFREC, new string('_', 1), new string('@', 1), new string('$', 1), new string('#', 1) }))
                        {
                            break;
                        }
                        name.Append(ReplaceNext(ref frame)); first = false;
                    }
                    token = name.ToString();
                    // Only a bare name that equals the source token, ignoring case, is replaced;
                    // quoted or bracketed names are always copied unchanged.
                    if (LorlaRel.RTL.__Global.CompareText(token, frame._token_src) == 0)
                    {
                        ReplaceAppend(ref frame, frame._token_dst);
                    }
                    else
                    {
                        ReplaceAppend(ref frame, token);
                    }
                }
            }
            finally
            {
                object obj = name;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
                name = (System.Text.StringBuilder)obj;
            }
        }

        /// <summary>
        /// Copies a number made of digits, an optional fraction and an optional exponent, stopping
        /// at the first character that does not fit. For example "1.5e-3x" copies "1.5e-3" and
        /// leaves "x".
        /// </summary>
        internal static void ReplaceNumber(ref __Global.SqlTokenReplaceState frame)
        {
            char chr; int state = 0;
            while (!ReplaceIsEnd(ref frame))
            {
                chr = ReplacePeek(ref frame);
                switch (state)
                {
                    case 0:
                        if (chr >= 48 && chr <= 57)
                        {
                        }
                        else if (chr == '.')
                        {
                            state = 1;
                        }
                        else if (chr == 'E' || chr == 'e')
                        {
                            state = 2;
                        }
                        else
                        {
                            return;
                        }
                        break;
                    case 1:
                        if (chr >= 48 && chr <= 57)
                        {
                        }
                        else if (chr == 'E' || chr == 'e')
                        {
                            state = 2;
                        }
                        else
                        {
                            return;
                        }
                        break;
                    // After 'e' exactly one sign or digit is required; anything else ends the
                    // number before it.
                    case 2:
                        if ((chr == '+' || chr == '-') || (chr >= 48 && chr <= 57))
                            state = 3;
                        else
                            return;
                        break;
                    case 3:
                        if (chr >= 48 && chr <= 57)
                        {
                        }
                        else
                        {
                            return;
                        }
                        break;
                }
                ReplaceAppend(ref frame, new string(ReplaceNext(ref frame), 1));
            }
        }

        /// <summary>
        /// Copies a single-quoted literal including both quotes; a doubled quote is kept as two
        /// characters and the literal continues.
        /// </summary>
        internal static void ReplaceString(ref __Global.SqlTokenReplaceState frame)
        {
            ReplaceAppend(ref frame, new string(ReplaceNext(ref frame), 1));
            while (!ReplaceIsEnd(ref frame))
            {
                char chr = ReplaceNext(ref frame);
                ReplaceAppend(ref frame, new string(chr, 1));
                if (chr == '\'')
                {
                    if (!ReplaceIsEnd(ref frame) && ReplacePeek(ref frame) == '\'')
                    {
                        ReplaceAppend(ref frame, new string(ReplaceNext(ref frame), 1));
                        continue;
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Copies a run of operator characters such as "&lt;=" or "&lt;&gt;" as one piece.
        /// </summary>
        internal static void ReplaceOperator(ref __Global.SqlTokenReplaceState frame)
        {
            System.Text.StringBuilder op = new System.Text.StringBuilder();
            try
            {
                while (!ReplaceIsEnd(ref frame))
                {
                    char chr = ReplacePeek(ref frame);
                    if (!(chr <= 127) || !InCharSet(chr, new string[] { new string('<', 1), new string('>', 1), new string('=', 1), new string('+', 1), new string('-', 1), new string('*', 1), new string('/', 1) } ))
                    {
                        break;
                    }
                    op.Append(ReplaceNext(ref frame));
                    if (op.Length == 1 && frame.c == '=')
                    {
                        break;
                    }
                }
                ReplaceAppend(ref frame, op.ToString());
            }
            finally
            {
                object obj = op;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
                op = (System.Text.StringBuilder)obj;
            }
        }

        internal static void ReplaceCopySymbol(ref __Global.SqlTokenReplaceState frame) { ReplaceAppend(ref frame, new string(ReplaceNext(ref frame), 1)); }
        internal static void MacroAppend(ref __Global.R8 frame, string text) { frame.res.Append(text); }
        internal static bool MacroIsEnd(ref __Global.R8 frame) { bool result = frame.query_pos > LorlaRel.RTL.__Global.StringLast(frame._command); return result; }
        internal static char MacroPeek(ref __Global.R8 frame) { char result = frame._command[frame.query_pos]; return result; }
        internal static char MacroNext(ref __Global.R8 frame) { char result = MacroPeek(ref frame); frame.query_pos = frame.query_pos + 1; return result; }
        internal static void MacroCopyChar(ref __Global.R8 frame) { MacroAppend(ref frame, new string(MacroNext(ref frame), 1)); }

        internal static void MacroIdentifier(ref __Global.R8 frame)
        {
            char chr;
            if (MacroPeek(ref frame) == '"')
            {
                MacroAppend(ref frame, new string(MacroNext(ref frame), 1));
                while (!MacroIsEnd(ref frame))
                {
                    chr = MacroNext(ref frame); MacroAppend(ref frame, new string(chr, 1));
                    if (chr == '"')
                    {
                        break;
                    }
                }
            }
            else if (MacroPeek(ref frame) == '[')
            {
                MacroAppend(ref frame, new string(MacroNext(ref frame), 1));
                while (!MacroIsEnd(ref frame))
                {
                    chr = MacroNext(ref frame); MacroAppend(ref frame, new string(chr, 1));
                    if (chr == ']')
                    {
                        break;
                    }
                }
            }
            else
            {
                bool first = true;
                while (!MacroIsEnd(ref frame))
                {
                    if (!first && MacroPeek(ref frame) < 128 && !InCharSet(MacroPeek(ref frame), new string[] { new string('.', 1), "AZ", "az", GDF_RELDEFREC, new string('_', 1), new string('@', 1), new string('$', 1), new string('#', 1) }))
                    {
                        break;
                    }
                    MacroAppend(ref frame, new string(MacroNext(ref frame), 1)); first = false;
                }
            }
        }

        internal static void MacroParseArguments(ref __Global.R8 frame, ref object[] args)
        {
            string text; char chr = MacroNext(ref frame); if (chr != '(')
            {
                LorlaRel.RTL.__Global.Abort();
            }
            text = "";
            while (!MacroIsEnd(ref frame))
            {
                // The character before the closing ')' is taken together with its predecessors, so
                // "(2020,5,1)" yields the text "2020,5,1" without the parentheses. The ')' itself
                // is consumed and never appended.
                chr = MacroNext(ref frame); text += new string(chr, 1);
                if (!MacroIsEnd(ref frame) && MacroPeek(ref frame) == ')')
                {
                    MacroNext(ref frame); break;
                }
            }
            var tokenizer = new DRAROVEL_Tokenizer();
            try
            {
                // Arguments are split on commas, and a comma inside double quotes stays part of
                // its argument.
                tokenizer.ExecuteEx(text, ',', '"');
                // Each argument is trimmed and stored as a string; the callers convert them to
                // numbers later. With no tokens, args ends up empty.
                int i; int count = tokenizer.Result.Count; System.Array.Resize<object>(ref args, count); count = tokenizer.Result.Count - 1; i = 0; if (i <= count) { count++; do { args[i] = LorlaRel.RTL.__Global.Trim(tokenizer.Result[i]); i++; } while(i != count); };
            }
            finally
            {
                object obj = tokenizer;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
                tokenizer = (DRAROVEL_Tokenizer)obj;
            }
        }

        internal static void MacroFunction(ref __Global.R8 frame)
        {
            string name; char chr; object[] args = null;
            // Skips the character that introduced the macro before the name is read.
            MacroNext(ref frame);
            name = "";
            while (!MacroIsEnd(ref frame))
            {
                chr = MacroNext(ref frame); name += new string(chr, 1);
                // The name ends before a '(' or a space, so "date (2020)" and "date(2020)" give
                // the same name. The name match below is case sensitive.
                if (!MacroIsEnd(ref frame) && (MacroPeek(ref frame) == '(' || MacroPeek(ref frame) == ' '))
                {
                    break;
                }
            }
            if (name == "date")
            {
                string format;
                // A user format stored under "$date" in the option list overrides the ISO-like
                // default.
                format = frame._lst.get_Values("$date");
                if (LorlaRel.RTL.__Global.IsStringEmpty(format))
                {
                    format = "yyyy-MM-dd";
                }
                System.Array.Resize<object>(ref args, 0);
                if (!MacroIsEnd(ref frame))
                {
                    MacroParseArguments(ref frame, ref args);
                }
                // A bare "date" with no argument list, or with an empty one, returns here and
                // appends nothing.
                int count = args != null ? args.Length : 0;
                if (count < 1)
                {
                    return;
                }
                // Missing parts default to month 1 and day 1, so "date(2021)" gives the first of
                // January of that year.
                frame.year = 0; frame.month = 1;
                frame.day = 1;
                if (count > 0)
                {
                    frame.year = LorlaRel.RTL.__Global.VarToInt32(args[0]);
                }
                if (count > 1)
                {
                    frame.month = LorlaRel.RTL.__Global.VarToInt32(args[1]);
                }
                if (count > 2)
                {
                    frame.day = LorlaRel.RTL.__Global.VarToInt32(args[2]);
                }
                // More than three arguments appends nothing for this macro.
                if (count > 3)
                {
                    return;
                }
                // A date that cannot be encoded or formatted, such as month 13, is swallowed and
                // appends nothing rather than failing the whole expansion.
                try
                {
                    MacroAppend(ref frame, DRAROVEL_StringFormat.Format(format, (object)LorlaRel.RTL.__Global.EncodeDate((ushort)frame.year, (ushort)frame.month, (ushort)frame.day)));
                }
                catch (Exception)
                {
                }
            }
            else if (name == GIS_RTR_OSM_FIELD_TIME)
            {
                string format;
                format = frame._lst.get_Values("$time");
                if (LorlaRel.RTL.__Global.IsStringEmpty(format))
                {
                    format = "HH:mm:ss.fff";
                }
                System.Array.Resize<object>(ref args, 0);
                if (!MacroIsEnd(ref frame))
                {
                    MacroParseArguments(ref frame, ref args);
                }
                int count = args != null ? args.Length : 0;
                if (count < 1)
                {
                    return;
                }
                // Missing time parts default to zero, so "time(7)" gives 07:00:00.000 with the
                // default format.
                frame.hour = 0; frame.minutes = 0; frame.seconds = 0; frame.miliseconds = 0;
                if (count > 0)
                {
                    frame.hour = LorlaRel.RTL.__Global.VarToInt32(args[0]);
                }
                if (count > 1)
                {
                    frame.minutes = LorlaRel.RTL.__Global.VarToInt32(args[1]);
                }
                if (count > 2)
                {
                    frame.seconds = LorlaRel.RTL.__Global.VarToInt32(args[2]);
                }
                if (count > 3)
                {
                    frame.miliseconds = LorlaRel.RTL.__Global.VarToInt32(args[3]);
                }
                // More than four arguments appends nothing for this macro.
                if (count > 4)
                {
                    return;
                }
                // An invalid time such as hour 25 is swallowed and appends nothing.
                try
                {
                    MacroAppend(ref frame, DRAROVEL_StringFormat.Format(format, (object)LorlaRel.RTL.__Global.EncodeTime((ushort)frame.hour, (ushort)frame.minutes, (ushort)frame.seconds, (ushort)frame.miliseconds)));
                }
                catch (Exception)
                {
                }
            }
            else if (name == "datetime")
            {
                string format;
                format = frame._lst.get_Values("$datetime");
                if (LorlaRel.RTL.__Global.IsStringEmpty(format))
                {
                    format = "yyyy-MM-dd HH:mm:ss.fff";
                }
                System.Array.Resize<object>(ref args, 0);
                if (!MacroIsEnd(ref frame))
                {
                    MacroParseArguments(ref frame, ref args);
                }
                int count = args != null ? args.Length : 0;
                if (count < 1)
                {
                    return;
                }
                // Date parts default to January 1 and time parts to zero, so "datetime(2021,3)"
                // gives 2021-03-01 00:00:00.000.
                frame.year = 0; frame.month = 1; frame.day = 1; frame.hour = 0; frame.minutes = 0; frame.seconds = 0; frame.miliseconds = 0;
                if (count > 0)
                {
                    frame.year = LorlaRel.RTL.__Global.VarToInt32(args[0]);
                }
                if (count > 1)
                {
                    frame.month = LorlaRel.RTL.__Global.VarToInt32(args[1]);
                }
                if (count > 2)
                {
                    frame.day = LorlaRel.RTL.__Global.VarToInt32(args[2]);
                }
                if (count > 3)
                {
                    frame.hour = LorlaRel.RTL.__Global.VarToInt32(args[3]);
                }
                if (count > 4)
                {
                    frame.minutes = LorlaRel.RTL.__Global.VarToInt32(args[4]);
                }
                if (count > 5)
                {
                    frame.seconds = LorlaRel.RTL.__Global.VarToInt32(args[5]);
                }
                if (count > 6)
                {
                    frame.miliseconds = LorlaRel.RTL.__Global.VarToInt32(args[6]);
                }
                // More than seven arguments appends nothing for this macro.
                if (count > 7)
                {
                    return;
                }
                // An invalid combination of parts is swallowed and appends nothing.
                try
                {
                    MacroAppend(ref frame, DRAROVEL_StringFormat.Format(format, (object)LorlaRel.RTL.__Global.EncodeDateTime((ushort)frame.year, (ushort)frame.month, (ushort)frame.day, (ushort)frame.hour, (ushort)frame.minutes, (ushort)frame.seconds, (ushort)frame.miliseconds)));
                }
                catch (Exception)
                {
                }
            }
            else if (name == "now")
            {
                string format;
                // "now" shares the "$datetime" format key with "datetime", and "today" shares
                // "$date" with "date".
                format = frame._lst.get_Values("$datetime");
                if (LorlaRel.RTL.__Global.IsStringEmpty(format))
                {
                    format = "yyyy-MM-dd HH:mm:ss.fff";
                }
                // "now" and "today" take no arguments; any following text is left for the caller
                // to scan.
                MacroAppend(ref frame, DRAROVEL_StringFormat.Format(format, (object)MacroNow(ref frame)));
            }
            else if (name == "today")
            {
                string format;
                format = frame._lst.get_Values("$date");
                if (LorlaRel.RTL.__Global.IsStringEmpty(format))
                {
                    format = "yyyy-MM-dd";
                }
                MacroAppend(ref frame, DRAROVEL_StringFormat.Format(format, (object)MacroToday(ref frame)));
            }
            else
            {
                // An unknown macro name aborts the expansion.
                LorlaRel.RTL.__Global.Abort();
            }
        }

        /// <summary>
        /// Local time, truncated to midnight.
        /// </summary>
        internal static System.DateTime MacroToday(ref __Global.R8 frame) { System.DateTime result = System.DateTime.Now.Date; return result; }
        /// <summary>
        /// Local time including the time of day.
        /// </summary>
        internal static System.DateTime MacroNow(ref __Global.R8 frame) { System.DateTime result = System.DateTime.Now; return result; }

        internal static void MacroNumber(ref __Global.R8 frame)
        {
            char chr; int state = 0;
            while (!MacroIsEnd(ref frame))
            {
                chr = MacroPeek(ref frame);
                switch (state)
                {
                    case 0:
                        if (chr >= 48 && chr <= 57)
                        {
                        }
                        else if (chr == '.')
                        {
                            state = 1;
                        }
                        else if (chr == 'E' || chr == 'e')
                        {
                            state = 2;
                        }
                        else
                        {
                            return;
                        }
                        break;
                    case 1:
                        if (chr >= 48 && chr <= 57)
                        {
                        }
                        else if (chr == 'E' || chr == 'e')
                        {
                            state = 2;
                        }
                        else
                        {
                            return;
                        }
                        break;
                    case 2:
                        if ((chr == '+' || chr == '-') || (chr >= 48 && chr <= 57))
                            state = 3;
                        else
                            return;
                        break;
                    case 3:
                        if (chr >= 48 && chr <= 57)
                        {
                        }
                        else
                        {
                            return;
                        }
                        break;
                }
                MacroAppend(ref frame, new string(MacroNext(ref frame), 1));
            }
        }

        internal static void MacroString(ref __Global.R8 frame)
        {
            MacroAppend(ref frame, new string(MacroNext(ref frame), 1));
            while (!MacroIsEnd(ref frame))
            {
                char chr = MacroNext(ref frame);
                MacroAppend(ref frame, new string(chr, 1));
                if (chr == '\'')
                {
                    if (!MacroIsEnd(ref frame) && MacroPeek(ref frame) == '\'')
                    {
                        MacroAppend(ref frame, new string(MacroNext(ref frame), 1));
                        continue;
                    }
                    break;
                }
            }
        }

        internal static void MacroOperator(ref __Global.R8 frame)
        {
            System.Text.StringBuilder op = new System.Text.StringBuilder();
            try
            {
                while (!MacroIsEnd(ref frame))
                {
                    char chr = MacroPeek(ref frame);
                    if (!(chr <= 127) || !InCharSet(chr, new string[] { new string('<', 1), new string('>', 1), new string('=', 1), new string('+', 1), new string('-', 1), new string('*', 1), new string('/', 1) } ))
                    {
                        break;
                    }
                    op.Append(MacroNext(ref frame));
                    if (op.Length == 1 && frame.c == '=')
                    {
                        break;
                    }
                }
                MacroAppend(ref frame, op.ToString());
            }
            finally
            {
                object obj = op;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
                op = (System.Text.StringBuilder)obj;
            }
        }

        internal static void MacroCopySymbol(ref __Global.R8 frame) { MacroAppend(ref frame, new string(MacroNext(ref frame), 1)); }
        internal static void SearchAppend(ref __Global.SqlTokenSearchState frame, string text) { }
        internal static bool SearchIsEnd(ref __Global.SqlTokenSearchState frame) { bool result = frame.query_pos > LorlaRel.RTL.__Global.StringLast(frame._command); return result; }
        internal static char SearchPeek(ref __Global.SqlTokenSearchState frame) { char result = frame._command[frame.query_pos]; return result; }
        internal static char SearchNext(ref __Global.SqlTokenSearchState frame) { char result = SearchPeek(ref frame); frame.query_pos = frame.query_pos + 1; return result; }
        internal static void SearchCopyChar(ref __Global.SqlTokenSearchState frame) { SearchAppend(ref frame, new string(SearchNext(ref frame), 1)); }

        /// <summary>
        /// Quoted and bracketed names are skipped without matching; only bare names are compared
        /// with the search list.
        /// </summary>
        internal static void SearchIdentifier(ref __Global.SqlTokenSearchState frame)
        {
            char chr; System.Text.StringBuilder name = new System.Text.StringBuilder();
            try
            {
                if (SearchPeek(ref frame) == '"')
                {
                    SearchAppend(ref frame, new string(SearchNext(ref frame), 1));
                    while (!SearchIsEnd(ref frame))
                    {
                        chr = SearchNext(ref frame); SearchAppend(ref frame, new string(chr, 1));
                        if (chr == '"')
                        {
                            break;
                        }
                    }
                }
                else if (SearchPeek(ref frame) == '[')
                {
                    SearchAppend(ref frame, new string(SearchNext(ref frame), 1));
                    while (!SearchIsEnd(ref frame))
                    {
                        chr = SearchNext(ref frame); SearchAppend(ref frame, new string(chr, 1));
                        if (chr == ']')
                        {
                            break;
                        }
                    }
                }
                else
                {
                    string token; bool first = true;
                    while (!SearchIsEnd(ref frame))
                    {
                        if (!first && SearchPeek(ref frame) < 128 && !InCharSet(SearchPeek(ref frame), new string[] { new string('.', 1), "AZ", "az", GDF_RELDEFREC, new string('_', 1), new string('@', 1), new string('$', 1), new string('#', 1) }))
                        {
                            break;
                        }
                        name.Append(SearchNext(ref frame)); first = false;
                    }
                    token = name.ToString();
                    // Stops at the first list entry equal to the token, ignoring case. Once
                    // frame.res is true it stays true, so a match from an earlier token is never
                    // cleared by a later one.
                    int i; int last = frame.lst.Count - 1; i = 0; if (i <= last) { last++; do { frame.res = !frame.res ? LorlaRel.RTL.__Global.CompareText(token, frame.lst[i]) == 0 : true; if (frame.res) { return; } i++; } while(i != last); };
                }
            }
            finally
            {
                object obj = name;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
                name = (System.Text.StringBuilder)obj;
            }
        }

        internal static void SearchNumber(ref __Global.SqlTokenSearchState frame)
        {
            char chr; int state = 0;
            while (!SearchIsEnd(ref frame))
            {
                chr = SearchPeek(ref frame);
                switch (state)
                {
                    case 0:
                        if (chr >= 48 && chr <= 57)
                        {
                        }
                        else if (chr == '.')
                        {
                            state = 1;
                        }
                        else if (chr == 'E' || chr == 'e')
                        {
                            state = 2;
                        }
                        else
                        {
                            return;
                        }
                        break;
                    case 1:
                        if (chr >= 48 && chr <= 57)
                        {
                        }
                        else if (chr == 'E' || chr == 'e')
                        {
                            state = 2;
                        }
                        else
                        {
                            return;
                        }
                        break;
                    case 2:
                        if ((chr == '+' || chr == '-') || (chr >= 48 && chr <= 57))
                            state = 3;
                        else
                            return;
                        break;
                    case 3:
                        if (chr >= 48 && chr <= 57)
                        {
                        }
                        else
                        {
                            return;
                        }
                        break;
                }
                SearchAppend(ref frame, new string(SearchNext(ref frame), 1));
            }
        }

        internal static void SearchString(ref __Global.SqlTokenSearchState frame)
        {
            SearchAppend(ref frame, new string(SearchNext(ref frame), 1));
            while (!SearchIsEnd(ref frame))
            {
                char chr = SearchNext(ref frame);
                SearchAppend(ref frame, new string(chr, 1));
                if (chr == '\'')
                {
                    // A doubled quote inside a string is an escaped quote and does not end the
                    // literal.
                    if (!SearchIsEnd(ref frame) && SearchPeek(ref frame) == '\'')
                    {
                        SearchNext(ref frame);
                    }
                    else
                    {
                        break;
                    }
                }
            }
        }

        internal static void SearchOperator(ref __Global.SqlTokenSearchState frame)
        {
            System.Text.StringBuilder op = new System.Text.StringBuilder();
            try
            {
                while (!SearchIsEnd(ref frame))
                {
                    char chr = SearchPeek(ref frame);
                    if (!(chr <= 127) || !InCharSet(chr, new string[] { new string('<', 1), new string('>', 1), new string('=', 1), new string('+', 1), new string('-', 1), new string('*', 1), new string('/', 1) } ))
                    {
                        break;
                    }
                    op.Append(SearchNext(ref frame));
                    if (op.Length == 1 && frame.c == '=')
                    {
                        break;
                    }
                }
                SearchAppend(ref frame, op.ToString());
            }
            finally
            {
                object obj = op;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
                op = (System.Text.StringBuilder)obj;
            }
        }

        internal static void SearchCopySymbol(ref __Global.SqlTokenSearchState frame) { SearchAppend(ref frame, new string(SearchNext(ref frame), 1)); }
        internal static bool IsExtension(ref __Global.SqlPathExtension frame, string ext) { bool result = LorlaRel.RTL.__Global.CompareText(frame.ext, ext) == 0; return result; }
        internal static bool IsDialect(ref __Global.T9 frame, string dialect) { bool result = LorlaRel.RTL.__Global.CompareText(frame._dialect, dialect) == 0; return result; }
        /// <summary>
        /// True only when the text occurs at position zero of the content, compared without regard
        /// to case.
        /// </summary>
        internal static bool ContentStartsWith(ref __Global.Vn frame, string text) { bool result = LorlaRel.RTL.__Global.Pos(LorlaRel.RTL.__Global.UpperCase(text), LorlaRel.RTL.__Global.UpperCase(frame._content)) == 0; return result; }
        internal static bool ContentContains(ref __Global.Vn frame, string text) { bool result = LorlaRel.RTL.__Global.Pos(LorlaRel.RTL.__Global.UpperCase(text), LorlaRel.RTL.__Global.UpperCase(frame._content)) >= 0; return result; }
        /// <summary>
        /// Returns the number unpadded; for a single digit the leading '0' is written straight to
        /// frame.sb before the caller appends the result, so 7 becomes "07" there.
        /// </summary>
        internal static string PadTwoDigits(ref __Global.QA frame, int value) { string result = LorlaRel.RTL.__Global.IntToStr(value); string text = result; int length; if (result != null) { length = text.Length; } else { length = 0; } if (length == 1) { frame.sb.Append('0'); } return result; }
        /// <summary>
        /// Moves the state on once the index reaches j plus length, that is, after the last
        /// character of a fixed-width part.
        /// </summary>
        internal static void AppendDateChar(ref __Global.Mp frame, int length) { frame.sb.Append(frame._str[frame.i]); if (frame.i == frame.j + 0 + length) { frame.stt = frame.stt + 1; } }
        /// <summary>
        /// The part collected in frame.sb must end with the given separator; then its number is
        /// stored, the buffer cleared and the state advanced. A non-number or a wrong separator
        /// returns false. At the last character, anything except 'Z' also returns false.
        /// </summary>
        internal static bool ReadDatePart(ref __Global.Mp frame, char separator, ref ushort value) { bool result = false; if (frame.i != frame.last || frame._str[frame.i] == 'Z') { if (frame._str[frame.i] == separator) { if (LorlaRel.RTL.__Global.TryStrToInt(frame.sb.ToString(), out frame.v)) { value = (ushort)frame.v; frame.sb.Length = 0; frame.stt = frame.stt + 1; } else { return result; } } else { return result; } result = true; } return result; }
        /// <summary>
        /// Rewrites the foreign separator into the platform one, so on Windows "a/b" becomes "a\b"
        /// and elsewhere "a\b" becomes "a/b".
        /// </summary>
        internal static string NormalizeDirSeparators(string path) { string result; if (GisEnvironmentInfo().DirSep == '\\') { result = LorlaRel.RTL.__Global.StringReplace(path, new string('/', 1), new string(GisEnvironmentInfo().DirSep, 1), DefReplaceFlags(new LorlaRel.RTL.TReplaceFlag[] { LorlaRel.RTL.TReplaceFlag.rfReplaceAll })); } else { result = LorlaRel.RTL.__Global.StringReplace(path, new string('\\', 1), new string(GisEnvironmentInfo().DirSep, 1), DefReplaceFlags(new LorlaRel.RTL.TReplaceFlag[] { LorlaRel.RTL.TReplaceFlag.rfReplaceAll })); } return result; }
    }
}
