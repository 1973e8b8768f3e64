/*
   Parser methods.
*/
using System;
using System.Text;

using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
    #region T_elsParser
    /// <summary>
    /// Character-driven state machine for a small command language of the form NAME(values), where
    /// ';' starts a comment that runs to '\n'. Parse checks syntax and value counts, Compactify
    /// shortens command names to one letter, and Expand writes full names with one command per
    /// line. All three read and advance the same State, Previous and Loop fields, so a text can be
    /// fed in several calls, and a list left open at the end of one call continues in the next.
    /// </summary>
    internal class T_elsParser
    {
        #region Variables
        /// <summary>
        /// Current scanner state, judged by use. IgnoreOut is between commands, Command is inside a
        /// name, Open follows '(', Value is inside a number and IgnoreIn is between values. Close
        /// is set on ')' and turned back into IgnoreOut within the same character step, and Error
        /// ends Parse's scan.
        /// </summary>
        internal T_elsParserState State;
        /// <summary>
        /// State to return to when a comment ends on '\n', or when the next call starts inside a
        /// comment. It is set only by EnterComment and Reset.
        /// </summary>
        internal T_elsParserState Previous;
        /// <summary>
        /// In Parse, FOR and END set it so that an empty "()" is accepted right after them; it is
        /// cleared when a list closes or a call starts between commands. In Expand, it is true
        /// between FOR and END and makes AppendCommand indent.
        /// </summary>
        internal Boolean Loop;
        /// <summary>
        /// Value-count rules, unit flag and value count of the current argument list, kept so a
        /// list can continue in the next call.
        /// </summary>
        private Int32 nov;
        /// <summary>
        /// True when the list must hold exactly nov values; false when nov is a minimum and the
        /// count must also be even. A nov of -1 or -3 is checked by its own rule whatever this flag
        /// holds.
        /// </summary>
        private Boolean cnov;
        /// <summary>
        /// Whether a value may end in one of the unit letters X, T, W, S, % or P; ParseCommand
        /// clears it only for COLOR.
        /// </summary>
        private Boolean unt;
        /// <summary>
        /// Number of values counted in the current list. It is reset while in the Open state and
        /// compared with nov when the list closes.
        /// </summary>
        private Int32 anov;
        #endregion

        #region Types
        /// <summary>
        /// Working copy of the persistent list fields plus the scan position, current character,
        /// result and error span. It is passed by ref so the helpers all update one struct, and
        /// Parse writes the fields back in its outer finally block.
        /// </summary>
        private struct ParseContext
        {
            /// <summary>
            /// Text of the token being collected, either a command name or a value.
            /// </summary>
            public StringBuilder sb;
            /// <summary>
            /// Start index of the current token, set by AppendChar when the builder is empty and
            /// used as the start of an error span.
            /// </summary>
            public int err_s;
            public int i;
            public char c;
            public Boolean res;
            /// <summary>
            /// Length of the error span; RaiseError sets it to i - err_s and some callers widen it
            /// afterwards.
            /// </summary>
            public int err_l;
            public Boolean unt;
            public Int32 nov;
            public Boolean cnov;
            public Int32 anov;
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Starts between commands with Loop cleared, the same as Reset.
        /// </summary>
        public T_elsParser()
        {
            Reset();
        }
        #endregion

        #region Public

        /// <summary>
        /// Scans _str one character at a time and returns false at the first syntax or count error,
        /// leaving State at Error and breaking off the scan. On an error, _err_s is the start index
        /// of the offending token and _err_l its length. State and the list fields are kept between
        /// calls, so a list may span several calls.
        /// </summary>
        public bool Parse(String _str, ref int _err_s, ref int _err_l)
        {
            ParseContext ctx;
            int last;
            object obj;

            ctx = new ParseContext();
            // Restore the rules and count of a list left open by the previous call; the outer
            // finally writes them back even if a helper throws.
            ctx.nov = nov;
            ctx.cnov = cnov;
            ctx.unt = unt;
            ctx.err_s = _err_s;
            ctx.err_l = _err_l;
            try {
                ctx.res = true;
                ctx.anov = anov;
                // A call that starts between commands drops any Loop left from before. Loop
                // survives into this call only when the previous call ended inside a list.
                if (State == T_elsParserState.IgnoreOut)
                    Loop = false;
                // A comment never carries into the next call: the end of each call acts as the
                // '\n' that would end it.
                if (State == T_elsParserState.Comment)
                    State = Previous;
                ctx.sb = new StringBuilder();
                try {
                    // Defaults before any token is seen: the span starts at 0, and its length is
                    // the value StringLast returns, which is also the last index scanned below.
                    ctx.err_s = 0;
                    ctx.err_l = LorlaRel.RTL.__Global.StringLast(_str);
                    last = LorlaRel.RTL.__Global.StringLast(_str);
                    // Walks every character up to and including the last index; the loop also
                    // stops early once State becomes Error.
                    for (ctx.i = 0; ctx.i <= last; ctx.i++)
                    {
                        ctx.c = _str[ctx.i];
                        switch ( State ) {
                        case T_elsParserState.Command:
                            {
                            // Inside a command name, '(' ends the name. Whitespace or ')' is an
                            // error, because a name must be followed directly by '('.
                            switch (ctx.c) {
                                case ';':
                                    {
                                        EnterComment();
                                    }
                                    break;

                                case '\r':
                                case '\n':
                                case '\t':
                                case ' ':
                                case ')':
                                    {
                                        RaiseError(ref ctx);
                                    }
                                    break;

                                case '(':
                                    {
                                        // State moves to Open before ParseCommand, so an unknown
                                        // name, which sets Error inside ParseCommand, is not
                                        // overwritten. For example, "FOO(" gives err_s 0 and err_l
                                        // 3.
                                        State = T_elsParserState.Open;
                                        ParseCommand(ref ctx);
                                    }
                                    break;

                                default:
                                    {
                                        AppendChar(ref ctx);
                                    }
                                    break;

                            }
                            }
                            break;

                        // Characters inside a comment are skipped until '\n' restores the saved
                        // state.
                        case T_elsParserState.Comment:
                            {
                                switch (ctx.c) {
                                    case '\n':
                                        {
                                            State = Previous;
                                        }
                                        break;

                                }
                            }
                            break;

                        case T_elsParserState.Open:
                            {
                                // Each character seen in the Open state restarts the value count,
                                // including after a comment placed right after '('.
                                ctx.anov = 0;
                                switch (ctx.c) {
                                    case ';':
                                        {
                                            EnterComment();
                                        }
                                        break;

                                    case ')':
                                        {
                                            // An empty "()" is accepted only when FOR or END has
                                            // set Loop. It goes straight to IgnoreOut and so skips
                                            // the count check below.
                                            if (Loop)
                                            {
                                                State = T_elsParserState.IgnoreOut;
                                                Loop = false;
                                            }
                                            else
                                            {
                                                // ParseCommand cleared the builder, so AppendChar
                                                // starts a token at this ')'. The span therefore
                                                // begins here and is then forced to length 1.
                                                AppendChar(ref ctx);
                                                RaiseError(ref ctx);
                                                ctx.err_l = 1;
                                            }
                                        }
                                        break;

                                    // '?' directly after '(' is rejected in every case, with a
                                    // one-character span on the '?'.
                                    case '?':
                                        {
                                            AppendChar(ref ctx);
                                            RaiseError(ref ctx);
                                            ctx.err_l = 1;
                                        }
                                        break;

                                    case '\r':
                                    case '\n':
                                    case '\t':
                                    case ' ':
                                        {
                                            // Whitespace after '(' moves to IgnoreIn, which then
                                            // waits for the first value or ')'.
                                            State = T_elsParserState.IgnoreIn;
                                        }
                                        break;

                                    default:
                                        {
                                            // Any other character begins the first value;
                                            // ParseValue checks its form when the value ends.
                                            State = T_elsParserState.Value;
                                            AppendChar(ref ctx);
                                        }
                                        break;

                                }
                            }
                            break;

                        case T_elsParserState.Value:
                            {
                                // Inside a value, separators and ')' end it, a sign ends it and
                                // starts a new one, and a unit letter ends it with the letter
                                // included.
                                switch (ctx.c) {
                                    case ';':
                                        {
                                            EnterComment();
                                        }
                                        break;

                                    case '\r':
                                    case '\n':
                                    case '\t':
                                    case ' ':
                                    case ',':
                                        {
                                            // State changes before ParseValue so that an error
                                            // raised there is not replaced by IgnoreIn. The
                                            // separator at i is not part of the token, so "12a"
                                            // starting at index 3, with the space at 6, gives
                                            // err_l 3.
                                            State = T_elsParserState.IgnoreIn;
                                            ParseValue(ref ctx);
                                        }
                                        break;

                                    // A sign both ends the current value and starts the next, so
                                    // "3-4" is read as the two values 3 and -4.
                                    case '+':
                                    case '-':
                                        {
                                            ParseValue(ref ctx);
                                            AppendChar(ref ctx);
                                        }
                                        break;

                                    // The unit letter is appended first so ParseValue sees it as
                                    // the last character and strips it. Whatever follows starts a
                                    // new value, so "10X20" gives 10X and 20.
                                    case 'X':
                                    case 'T':
                                    case 'W':
                                    case 'S':
                                    case '%':
                                    case 'P':
                                        {
                                            AppendChar(ref ctx);
                                            State = T_elsParserState.IgnoreIn;
                                            ParseValue(ref ctx);
                                        }
                                        break;

                                    case ')':
                                        {
                                            // Close is set before ParseValue, so a bad last value
                                            // leaves State at Error and the count check below is
                                            // skipped.
                                            State = T_elsParserState.Close;
                                            ParseValue(ref ctx);
                                        }
                                        break;

                                    default:
                                        {
                                            AppendChar(ref ctx);
                                        }
                                        break;

                                }
                            }
                            break;

                        // Between commands, whitespace is skipped and any other character starts a
                        // command name.
                        case T_elsParserState.IgnoreOut:
                            {
                                switch (ctx.c) {
                                    case ';':
                                        {
                                            EnterComment();
                                        }
                                        break;

                                    case '\r':
                                    case '\n':
                                    case '\t':
                                    case ' ':
                                        {
                                        }
                                        break;

                                    default:
                                        {
                                            State = T_elsParserState.Command;
                                            AppendChar(ref ctx);
                                        }
                                        break;

                                }
                            }
                            break;

                        // Between values, separators are skipped, ')' closes the list and anything
                        // else starts the next value.
                        case T_elsParserState.IgnoreIn:
                            {
                                switch (ctx.c) {
                                    case ';':
                                        {
                                            EnterComment();
                                        }
                                        break;

                                    case '\r':
                                    case '\n':
                                    case '\t':
                                    case ' ':
                                    case ',':
                                        {
                                        }
                                        break;

                                    case ')':
                                        {
                                            State = T_elsParserState.Close;
                                        }
                                        break;

                                    default:
                                        {
                                            State = T_elsParserState.Value;
                                            AppendChar(ref ctx);
                                        }
                                        break;

                                }
                            }
                            break;

                        }
                        // List finished: the number of values is checked against the rules
                        // ParseCommand set. COLOR (-3) takes 1 or 3 values, FOR (-1) takes 0 or 1,
                        // and MOVE (2, exact) takes exactly 2. DRAW (2, not exact) takes 2, 4, 6
                        // and so on, so "D(1 2 3)" fails on its odd count.
                        if (State == T_elsParserState.Close)
                        {
                            State = T_elsParserState.IgnoreOut;
                            Loop = false;
                            if (ctx.nov==-3)
                            {
                                if ((ctx.anov!=3) && (ctx.anov!=1))
                                    RaiseError(ref ctx);
                            }
                            else
                            {
                                if (ctx.nov==-1)
                                {
                                    if ((ctx.anov!=1) && (ctx.anov!=0))
                                        RaiseError(ref ctx);
                                }
                                else
                                {
                                    if (ctx.cnov)
                                    {
                                        if (ctx.anov!=ctx.nov)
                                            RaiseError(ref ctx);
                                    }
                                    else
                                    {
                                        if (ctx.anov<ctx.nov || (ctx.anov%2)!=0)
                                            RaiseError(ref ctx);
                                    }
                                }
                            }
                        }
                        else
                        if (State == T_elsParserState.Error)
                            break ;
                    }
                    // End of this call's text. A command name must meet its '(' within the same
                    // call, and a value cannot continue into the next call, so a pending value is
                    // ended here; an open list itself may continue.
                    if (State != T_elsParserState.Error)
                    {
                        switch(State) {
                            case T_elsParserState.Command:
                                {
                                    // After the loop, i is one past the last index, so the input
                                    // "MOVE" alone gives err_s 0 and err_l 4.
                                    RaiseError(ref ctx);
                                }
                                break;

                            case T_elsParserState.Value:
                                {
                                    State = T_elsParserState.IgnoreIn;
                                    ParseValue(ref ctx);
                                }
                                break;

                        }
                    }
                }
                finally {
                    // FreeObject takes a ref object, so the builder goes through an object local
                    // and the result is cast back.
                    obj = ctx.sb;
                    LorlaRel.RTL.__Global.FreeObject(ref obj);
                    ctx.sb = (StringBuilder)obj;
                }
                // The outer finally still runs after this return and publishes the context to the
                // fields and ref parameters.
                return ctx.res;
            }
            finally {
                // Written back whether the scan succeeded, failed or threw, so the next call
                // resumes the same list.
                nov = ctx.nov;
                cnov = ctx.cnov;
                unt = ctx.unt;
                anov = ctx.anov;
                _err_s = ctx.err_s;
                _err_l = ctx.err_l;
            }
        }

        /// <summary>
        /// Returns _str with command names cut to one letter, and with whitespace and comments
        /// between commands dropped. Text from '(' to ')' is copied unchanged, comments inside it
        /// included. No checking is done, and the same State and Previous that Parse uses are
        /// advanced. For example, "GOTO(5) ; go\nDRAW(1 2 3 4)" becomes "G(5)D(1 2 3 4)".
        /// </summary>
        public String Compactify(String _str)
        {
            StringBuilder sb;
            StringBuilder sbres;
            String res;
            int i ;
            int last;
            char c;
            object obj;

            res = "";
            // As in Parse, a comment left open by the previous call ends at the start of this one.
            if (State == T_elsParserState.Comment)
                State = Previous;
            sb = new StringBuilder();
            sbres = new StringBuilder();
            try {
                last = LorlaRel.RTL.__Global.StringLast(_str);
                for(i=0;i<=last;i++)
                {
                    c = _str[i];
                    switch ( State ) {
                    // Name characters are held in sb and reach the output only through
                    // CompactCommand when '(' arrives. An unrecognised name writes nothing, while
                    // its "(...)" is still copied.
                    case T_elsParserState.Command:
                        {
                        switch (c) {
                            case '(':
                                {
                                    State = T_elsParserState.Open;
                                    // State is set to Open first, so the check below copies the
                                    // '(' right after the short name.
                                    CompactCommand(sb, sbres);
                                }
                                break;

                            case ';':
                                {
                                    EnterComment();
                                }
                                break;

                            default:
                                {
                                    sb.Append(c);
                                }
                                break;

                        }
                        }
                        break;

                    case T_elsParserState.Comment:
                        {
                            switch (c) {
                                case '\n':
                                    {
                                        State = Previous;
                                    }
                                    break;

                            }
                        }
                        break;

                    // Only the first character after '(' is examined here; it moves to IgnoreIn or
                    // Close, and IgnoreIn then copies everything until ')'.
                    case T_elsParserState.Open:
                        {
                            switch (c) {
                                case ';':
                                    {
                                        EnterComment();
                                    }
                                    break;

                                case ')':
                                    {
                                        State = T_elsParserState.Close;
                                    }
                                    break;

                                default:
                                    {
                                        State = T_elsParserState.IgnoreIn;
                                    }
                                    break;

                            }
                        }
                        break;

                    // This scan never sets Value, so this case only leaves the state unchanged.
                    case T_elsParserState.Value:
                        {
                        }
                        break;

                    case T_elsParserState.IgnoreOut:
                        {
                            switch (c) {
                                case ';':
                                    {
                                        EnterComment();
                                    }
                                    break;

                                case '\r':
                                case '\n':
                                case '\t':
                                case ' ':
                                    {
                                    }
                                    break;

                                default:
                                    {
                                        State = T_elsParserState.Command;
                                        sb.Append(c);
                                    }
                                    break;

                            }
                        }
                        break;

                    case T_elsParserState.IgnoreIn:
                        {
                            switch (c) {
                                case ';':
                                    {
                                        EnterComment();
                                    }
                                    break;

                                case ')':
                                    {
                                        State = T_elsParserState.Close;
                                    }
                                    break;

                            }
                        }
                        break;

                    }
                    // Command-name characters are written out only through CompactCommand. Other
                    // characters pass through, except whitespace and comments between commands.
                    if (State!=T_elsParserState.Command && !(State==T_elsParserState.Comment && Previous==T_elsParserState.IgnoreOut))
                    {
                        // Between commands, whitespace is not copied, including the '\n' that ends
                        // a comment opened between commands.
                        if (State==T_elsParserState.IgnoreOut)
                        {
                            if (c=='\r' || c=='\n' || c=='\t' || c==' ')
                            {}
                            else
                                sbres.Append(c);
                        }
                        else
                            sbres.Append(c);
                    }
                    // Close lasts for one character: the ')' is copied above, and then scanning
                    // returns to between commands.
                    if (State==T_elsParserState.Close)
                        State = T_elsParserState.IgnoreOut;
                }
                res = sbres.ToString();
            }
            finally
            {
                // Both builders are handed to FreeObject whether or not the scan threw.
                obj = sbres;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
                sbres = (StringBuilder)obj;
                obj = sb;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
                sb = (StringBuilder)obj;
            }
            return res;
        }

        /// <summary>
        /// Returns _str with each command name written in full and each ')' that ends a list
        /// followed by "\r\n". Commands between FOR and END are indented by two spaces. Whitespace,
        /// '&amp;' and comments between commands are dropped, and list text is copied unchanged.
        /// For example, "F(3)M(1 2)E()" becomes "FOR(3)\r\n  MOVE(1 2)\r\nEND()\r\n".
        /// </summary>
        public String Expand(String _str)
        {
            StringBuilder sb;
            StringBuilder sbres;
            String res;
            int i ;
            int last;
            char c;
            object obj;

            res = "";
            if (State == T_elsParserState.Comment)
                State = Previous;
            sb = new StringBuilder();
            sbres = new StringBuilder();
            try {
                last = LorlaRel.RTL.__Global.StringLast(_str);
                for(i=0;i<=last;i++)
                {
                    c = _str[i];
                    switch ( State ) {
                    case T_elsParserState.Command:
                        {
                        switch (c) {
                            case '(':
                                {
                                    State = T_elsParserState.Open;
                                    ExpandCommand(sb, sbres);
                                }
                                break;

                            case ';':
                                {
                                    EnterComment();
                                }
                                break;

                            default:
                                {
                                    sb.Append(c);
                                }
                                break;

                        }
                        }
                        break;

                    case T_elsParserState.Comment:
                        {
                        switch (c) {
                                case '\n':
                                    {
                                        State = Previous;
                                    }
                                    break;

                            }
                        }
                        break;

                    case T_elsParserState.Open:
                        {
                            switch (c) {
                                case ';':
                                    {
                                        EnterComment();
                                    }
                                    break;

                                case ')':
                                    {
                                        State = T_elsParserState.Close;
                                    }
                                    break;

                                default:
                                    {
                                        State = T_elsParserState.IgnoreIn;
                                    }
                                    break;

                            }
                        }
                        break;

                    case T_elsParserState.Value:
                        {
                        }
                        break;

                    case T_elsParserState.IgnoreOut:
                        {
                            switch (c) {
                                case ';':
                                    {
                                        EnterComment();
                                    }
                                    break;

                                case '\r':
                                case '\n':
                                case '\t':
                                case ' ':
                                // '&' is skipped like whitespace here; in Parse and Compactify it
                                // would start a command name.
                                case '&':
                                    {
                                    }
                                    break;

                                default:
                                    {
                                        State = T_elsParserState.Command;
                                        sb.Append(c);
                                    }
                                    break;

                            }
                        }
                        break;

                    case T_elsParserState.IgnoreIn:
                        {
                            switch (c) {
                                case ';':
                                    {
                                        EnterComment();
                                    }
                                    break;

                                case ')':
                                    {
                                        State = T_elsParserState.Close;
                                    }
                                    break;

                            }
                        }
                        break;

                    }
                    // The output leaves out name characters, which ExpandCommand writes,
                    // everything between commands, and comments opened between commands. The '('
                    // is copied because State is already Open.
                    if ((State!=T_elsParserState.Command) && (State!=T_elsParserState.IgnoreOut) && !(State==T_elsParserState.Comment && Previous==T_elsParserState.IgnoreOut))
                    {
                        sbres.Append(c);
                    }
                    // Each list end gets its own line break, so the next command starts on a new
                    // line.
                    if (State==T_elsParserState.Close)
                    {
                        sbres.Append("\r\n");
                        State = T_elsParserState.IgnoreOut;
                    }
                }
                res = sbres.ToString();
            }
            finally
            {
                obj = sbres;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
                sbres = (StringBuilder)obj;
                obj = sb;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
                sb = (StringBuilder)obj;
            }
            return res;
        }

        /// <summary>
        /// True when the text so far ends between commands, including inside a comment that began
        /// between commands. False inside a name or a list, or after an error.
        /// </summary>
        public bool IsClosed()
        {
            return (State==T_elsParserState.IgnoreOut) || (State==T_elsParserState.Comment && Previous==T_elsParserState.IgnoreOut);
        }
        #endregion

        #region Private
        /// <summary>
        /// Places the scanner between commands and clears Loop. nov, cnov, unt and anov are left as
        /// they are, since ParseCommand and the Open state set them again for each recognised
        /// command.
        /// </summary>
        public void Reset()
        {
            State = T_elsParserState.IgnoreOut;
            Previous = T_elsParserState.IgnoreOut;
            Loop = false;
        }

        /// <summary>
        /// Saves the current state so that the '\n' ending the comment, or the next call, can
        /// return to it. Comments do not nest, because the Comment state ignores ';'.
        /// </summary>
        private void EnterComment()
        {
            Previous = State;
            State = T_elsParserState.Comment;
        }

        /// <summary>
        /// The first character of a token records its index as the start of any error span.
        /// </summary>
        private void AppendChar(ref ParseContext ctx)
        {
            if (ctx.sb.Length == 0)
                ctx.err_s = ctx.i;
            ctx.sb.Append(ctx.c);
        }

        /// <summary>
        /// Marks the call as failed and measures the span from the token start to the current
        /// index, not counting the current character. Callers widen the span where the offending
        /// character belongs to the token.
        /// </summary>
        private void RaiseError(ref ParseContext ctx)
        {
            ctx.res = false;
            ctx.err_l = ctx.i - ctx.err_s;
            State = T_elsParserState.Error;
        }

        /// <summary>
        /// Looks up the collected name, full or one-letter, and sets the rules for the list that
        /// follows. GOTO, LINE and WIDTH take exactly 1 value, MOVE exactly 2 and END none, and FOR
        /// takes 0 or 1 (nov -1). DRAW, OUTLINE and FILL take at least 2, 4 and 6 values in an even
        /// count, and COLOR takes 1 or 3 without units (nov -3). Names are compared
        /// case-sensitively.
        /// </summary>
        private void ParseCommand(ref ParseContext ctx)
        {
            String tmp;
            Boolean ok;

            tmp = ctx.sb.ToString();
            ctx.sb.Clear();
            // Units are allowed by default and turned off only by COLOR.
            ctx.unt = true;
            ok = false;
            // ok stays true once any alias matches; each else-branch tries the next pair of names.
            ok = tmp == "GOTO" ? true : ok;
            ok = tmp == "G" ? true : ok;
            if (ok) {
                ctx.nov =  1;
                ctx.cnov = true;
            }
            else {
                ok = tmp == "MOVE" ? true : ok;
                ok = tmp == "M" ? true : ok;
                if (ok) {
                    ctx.nov =  2;
                    ctx.cnov = true;
                }
                else {
                    ok = tmp == "FOR" ? true : ok;
                    ok = tmp == "F" ? true : ok;
                    if (ok) {
                        ctx.nov = -1;
                        ctx.cnov = false;
                        // FOR and END set Loop so that a ')' as the next character closes an empty
                        // list; see the Open state in Parse.
                        Loop = true;
                    }
                    else {
                        ok = tmp == "END" ? true : ok;
                        ok = tmp == "E" ? true : ok;
                        if (ok) {
                            ctx.nov =  0;
                            ctx.cnov = true;
                            Loop = true;
                        }
                        else {
                            ok = tmp == "DRAW" ? true : ok;
                            ok = tmp == "D" ? true : ok;
                            if (ok) {
                                ctx.nov =  2;
                                ctx.cnov = false;
                            }
                            else {
                                ok = tmp == "LINE" ? true : ok;
                                ok = tmp == "L" ? true : ok;
                                if (ok) {
                                    ctx.nov =  1;
                                    ctx.cnov = true;
                                }
                                else {
                                    ok = tmp == "OUTLINE" ? true : ok;
                                    ok = tmp == "O" ? true : ok;
                                    if (ok) {
                                        ctx.nov =  4;
                                        ctx.cnov = false;
                                    }
                                    else {
                                        ok = tmp == "FILL" ? true : ok;
                                        ok = tmp == "I" ? true : ok;
                                        if (ok) {
                                            ctx.nov =  6;
                                            ctx.cnov = false;
                                        }
                                        else {
                                            ok = tmp == "WIDTH" ? true : ok;
                                            ok = tmp == "W" ? true : ok;
                                            if (ok) {
                                                ctx.nov =  1;
                                                ctx.cnov = true;
                                            }
                                            else {
                                                ok = tmp == "COLOR" ? true : ok;
                                                ok = tmp == "C" ? true : ok;
                                                if (ok) {
                                                    ctx.nov = -3;
                                                    ctx.cnov = false;
                                                    ctx.unt = false;
                                                }
                                                else {
                                                    // Unknown name: State becomes Error, and the span
                                                    // covers the whole name, because err_s is its first
                                                    // index and i is at the '('.
                                                    RaiseError(ref ctx);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Ends the collected token, checks that it is an optional sign, digits and an optional
        /// unit letter, and counts it in anov. An empty builder is not a value and is skipped.
        /// </summary>
        private void ParseValue(ref ParseContext ctx)
        {
            String tmp;
            char c;
            Boolean ok;
            Boolean dbl;
            Int32 len;
            int val;

            if (ctx.sb.Length == 0)
                return;
            tmp = ctx.sb.ToString();
            ctx.sb.Clear();
            // The first character must be a digit or a sign; a token starting with any other
            // character fails here.
            c = tmp[0];
            ok = false;
            if ((c >= '0' && c <= '9') || c == '+' || c == '-')
                ok = true;
            if (!ok)
            {
                RaiseError(ref ctx);
                return;
            }
            // The last character decides the ending: a digit, or a unit letter when the command
            // allows units. The unit is cut off before conversion, so "10X" becomes "10".
            c = tmp[LorlaRel.RTL.__Global.StringLast(tmp)];
            dbl = false;
            ok = false;
            len = tmp==null?0:tmp.Length ;
            if (c >= '0' && c <= '9')
                ok = true;
            else
            if (c == 'X' || c == 'T' || c == 'W' || c == 'S' || c == '%' || c == 'P')
            {
                dbl = true;
                ok = ctx.unt;
                len--;
            }
            if (!ok)
            {
                RaiseError(ref ctx);
                // For a unit ending, the letter was appended at the current index, so the span is
                // widened by one to include it. Under COLOR, "5X" starting at index 2 gives err_l
                // 2.
                if (dbl)
                    ctx.err_l = ctx.err_l + 1;
                return;
            }
            tmp = LorlaRel.RTL.__Global.Copy(tmp, 0, len);
            // The remaining text must convert with TryStrToInt; the converted value is not kept,
            // only counted.
            if (!LorlaRel.RTL.__Global.TryStrToInt(tmp, out val))
                RaiseError(ref ctx);
            ctx.anov = ctx.anov + 1;
        }

        /// <summary>
        /// Writes the one-letter form of a recognised name, full or short, to sbres and clears the
        /// name buffer; unrecognised names add nothing.
        /// </summary>
        private void CompactCommand(StringBuilder sb, StringBuilder sbres)
        {
            String tmp;
            Boolean ok;

            tmp = sb.ToString();
            sb.Clear();
            ok = false;
            ok = tmp == "GOTO" ? true : ok;
            ok = tmp == "G" ? true : ok;
            if (ok) {
                sbres.Append("G");
            }
            else {
                ok = tmp == "MOVE" ? true : ok;
                ok = tmp == "M" ? true : ok;
                if (ok) {
                    sbres.Append("M");
                }
                else {
                    ok = tmp == "FOR" ? true : ok;
                    ok = tmp == "F" ? true : ok;
                    if (ok) {
                        sbres.Append("F");
                    }
                    else {
                        ok = tmp == "END" ? true : ok;
                        ok = tmp == "E" ? true : ok;
                        if (ok) {
                            sbres.Append("E");
                        }
                        else {
                            ok = tmp == "DRAW" ? true : ok;
                            ok = tmp == "D" ? true : ok;
                            if (ok) {
                                sbres.Append("D");
                            }
                            else {
                                ok = tmp == "LINE" ? true : ok;
                                ok = tmp == "L" ? true : ok;
                                if (ok) {
                                    sbres.Append("L");
                                }
                                else {
                                    ok = tmp == "OUTLINE" ? true : ok;
                                    ok = tmp == "O" ? true : ok;
                                    if (ok) {
                                        sbres.Append("O");
                                    }
                                    else {
                                        ok = tmp == "FILL" ? true : ok;
                                        ok = tmp == "I" ? true : ok;
                                        if (ok) {
                                            sbres.Append("I");
                                        }
                                        else {
                                            ok = tmp == "WIDTH" ? true : ok;
                                            ok = tmp == "W" ? true : ok;
                                            if (ok) {
                                                sbres.Append("W");
                                            }
                                            else {
                                                ok = tmp == "COLOR" ? true : ok;
                                                ok = tmp == "C" ? true : ok;
                                                if (ok) {
                                                    sbres.Append("C");
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Names written while inside a FOR block get two spaces of indent.
        /// </summary>
        private void AppendCommand(StringBuilder sbres, String _s)
        {
            if (Loop)
                sbres.Append("  ");
            sbres.Append(_s);
        }

        /// <summary>
        /// Writes the full form of a recognised name through AppendCommand and tracks FOR and END
        /// blocks in Loop.
        /// </summary>
        private void ExpandCommand(StringBuilder sb, StringBuilder sbres)
        {
            String tmp;
            Boolean ok;

            tmp = sb.ToString();
            sb.Clear();
            ok = false;
            ok = tmp == "GOTO" ? true : ok;
            ok = tmp == "G" ? true : ok;
            if (ok) {
                AppendCommand(sbres, "GOTO");
            }
            else {
                ok = tmp == "MOVE" ? true : ok;
                ok = tmp == "M" ? true : ok;
                if (ok) {
                    AppendCommand(sbres, "MOVE");
                }
                else {
                    ok = tmp == "FOR" ? true : ok;
                    ok = tmp == "F" ? true : ok;
                    if (ok) {
                        // Loop is set after FOR is written and cleared before END is written, so
                        // FOR and END stay unindented while the commands between them are
                        // indented.
                        AppendCommand(sbres, "FOR");
                        Loop = true;
                    }
                    else {
                        ok = tmp == "END" ? true : ok;
                        ok = tmp == "E" ? true : ok;
                        if (ok) {
                            Loop = false;
                            AppendCommand(sbres, "END");
                        }
                        else {
                            ok = tmp == "DRAW" ? true : ok;
                            ok = tmp == "D" ? true : ok;
                            if (ok) {
                                AppendCommand(sbres, "DRAW");
                            }
                            else {
                                ok = tmp == "LINE" ? true : ok;
                                ok = tmp == "L" ? true : ok;
                                if (ok) {
                                    AppendCommand(sbres, "LINE");
                                }
                                else {
                                    ok = tmp == "OUTLINE" ? true : ok;
                                    ok = tmp == "O" ? true : ok;
                                    if (ok) {
                                        AppendCommand(sbres, "OUTLINE");
                                    }
                                    else {
                                        ok = tmp == "FILL" ? true : ok;
                                        ok = tmp == "I" ? true : ok;
                                        if (ok) {
                                            AppendCommand(sbres, "FILL");
                                        }
                                        else {
                                            ok = tmp == "WIDTH" ? true : ok;
                                            ok = tmp == "W" ? true : ok;
                                            if (ok) {
                                                AppendCommand(sbres, "WIDTH");
                                            }
                                            else {
                                                ok = tmp == "COLOR" ? true : ok;
                                                ok = tmp == "C" ? true : ok;
                                                if (ok) {
                                                    AppendCommand(sbres, "COLOR");
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion
    }
    #endregion
}
