/*
 * Compiles a filter expression into an infix list of items and operators, then evaluates that list
 * against field and statistic values supplied by callbacks. Prepare scans the text one character
 * at a time and hands each token to a parse method. Those methods append names, literals, numbers,
 * macro values and operator codes to compiledList, while the was* flags carry context between
 * tokens: a pending function or statistic name, a preceding LIKE, and whether a sign is unary.
 * Parse fetches a value for every collected field and statistic, replays compiledList through
 * doOperator, which reduces an operator stack and an item stack by precedence using the do*
 * methods, and returns the value left on top. Prepare must run before Parse, and RePrepare drops
 * cached field bindings so the next Parse binds again.
 */
#pragma warning disable 1591

using System;
using System.Text;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// Holds the scanner state, the compiled list and the evaluation stacks; Parse clears only the
    /// two stacks and reads compiledList without changing it, so one Prepare can serve many Parse
    /// calls.
    /// </summary>
    internal class T_SqlParser : DRAROVEL_Object
    {
        /// <summary>
        /// Keeps a statistical name until the next bare word becomes its field; parseOperator and
        /// the end of Prepare emit a still-pending name as a plain field name.
        /// </summary>
        internal string wasStat;		    // was a statistical name
        /// <summary>
        /// Set when a bare word is a known function; parseParenthesis turns it into a function item
        /// only if "(" follows, otherwise a following name, operator or the end of Prepare emits it
        /// as a field name.
        /// </summary>
        internal string wasFunction;		  // was a function name
        /// <summary>
        /// Makes the next quoted literal a LIKE pattern instead of a string value; Prepare clears
        /// it after every literal.
        /// </summary>
        internal bool wasLike;		        // was a LIKE operator
        /// <summary>
        /// Decides whether "+" or "-" is a sign or a binary operator; Prepare starts it as true, so
        /// a leading "-5" is a negation.
        /// </summary>
        internal bool wasOperator;		    // was an operator

        /// <summary>
        /// Set by Prepare; every character reader indexes into it.
        /// </summary>
        internal string queryText;       // queryed text
        /// <summary>
        /// Index of the next unread character, starting at 0; when scanning throws, Prepare returns
        /// this value as the error position.
        /// </summary>
        internal int queryPos;           // current position within the queryText

        /// <summary>
        /// Starts with opBEG; each operator is stored as an item whose value is the operator's
        /// ordinal.
        /// </summary>
        internal T_CompiledList compiledList;   // list of items in the original infix order
        /// <summary>
        /// Each itName item holds an index into this list, whose values Parse refills on every
        /// call.
        /// </summary>
        internal T_FieldList fieldList;         // list of possible fields
        /// <summary>
        /// Each itStat item holds an index into this list, whose values Parse refills on every
        /// call.
        /// </summary>
        internal T_StatList statList;           // list of possible statistics
        /// <summary>
        /// parseName asks it whether a bare word is a function, and each itFunction item holds an
        /// index into it.
        /// </summary>
        internal T_FunctionList functionList;   // list of possible functions
        /// <summary>
        /// Each itLike item holds an index into this list of pattern parsers.
        /// </summary>
        internal T_LikeList likeList;           // list of possible LIKE parsers

        /// <summary>
        /// Holds operands and intermediate results; an opIN marker is also pushed here to separate
        /// an IN list from the tested value below it.
        /// </summary>
        internal T_ItemStack itemStack;         // stack of items used in post-fix calculation
        /// <summary>
        /// Holds pending operators, with opBEG at the bottom and an opOPN for each open parenthesis
        /// or function argument.
        /// </summary>
        internal T_OperatorStack operatorStack; // stack of operators used in post-fix calculation

        /// <summary>
        /// Cleared and refilled on each doIn call.
        /// </summary>
        internal T_ItemStack inStack;           // helper stack of items use in a list

        /// <summary>
        /// Ten slots, sized by the constructor; doFunction resets all ten before each call.
        /// </summary>
        internal object[] fncArgs;           // function arguments

        /// <summary>
        /// When set, Parse reads every field through it by shape uid and field name, and the two
        /// bind callbacks are not used.
        /// </summary>
        internal DRAROVEL_SqlQueryFieldFun getFieldFun;
        /// <summary>
        /// Maps a field name and cursor to a tag that Parse caches per field; it is also passed to
        /// fieldList.Add.
        /// </summary>
        internal DRAROVEL_SqlQueryBindFun getBindFun;
        /// <summary>
        /// Reads a field value from the shape using the cached tag and the cursor, when getFieldFun
        /// is not set.
        /// </summary>
        internal DRAROVEL_SqlQueryFieldBindFun getFieldBindFun;
        /// <summary>
        /// Called by Parse once per statistic with the statistic's field and statistical name.
        /// </summary>
        internal DRAROVEL_SqlQueryStatFun getStatFun;

        /// <summary>
        /// Registers the pattern in likeList and wraps the index Add returns, which doLike uses to
        /// fetch the parser.
        /// </summary>
        internal T_SqlItem makeLike(String _val)
        {
            T_SqlItem result = new T_SqlItem(T_SqlItemType.itLike, likeList.Add(_val));
            return result;
        }
        /// <summary>
        /// Registers the field name together with getBindFun and wraps the returned index, which
        /// resolve uses to read the field's current value.
        /// </summary>
        internal T_SqlItem makeName(String _val)
        {
            T_SqlItem result = new T_SqlItem(T_SqlItemType.itName, fieldList.Add(_val, getBindFun));
            return result;
        }

        /// <summary>
        /// Stores a statistic as its statistical name plus the field it applies to, e.g. ("SUM",
        /// "price") for the text "SUM price".
        /// </summary>
        internal T_SqlItem makeStat(String _name, String _val)
        {
            T_SqlItem result = new T_SqlItem(T_SqlItemType.itStat, statList.Add(_name, _val));
            return result;
        }
        /// <summary>
        /// Wraps the index returned by functionList.Add; doFunction treats an item of this type as
        /// the boundary below a call's arguments.
        /// </summary>
        internal T_SqlItem makeFunction(String _val)
        {
            T_SqlItem result = new T_SqlItem(T_SqlItemType.itFunction, functionList.Add(_val));
            return result;
        }
        /// <summary>
        /// Wraps a constant, which resolve returns unchanged.
        /// </summary>
        internal T_SqlItem makeValue(Object _val)
        {
            T_SqlItem result = new T_SqlItem(T_SqlItemType.itValue, _val);
            return result;
        }
        /// <summary>
        /// No bounds check, so every caller tests eofChar first.
        /// </summary>
        internal Char peekChar()
        {
            Char result = queryText[queryPos];
            return result;
        }
        internal Char getChar()
        {
            Char result = peekChar();
            queryPos++;
            return result;
        }
        /// <summary>
        /// True once queryPos has moved past the index StringLast reports for queryText.
        /// </summary>
        internal Boolean eofChar()
        {
            Boolean result = queryPos > LorlaRel.RTL.__Global.StringLast(queryText);
            return result;
        }
        /// <summary>
        /// Reads a field name in one of three forms, "double quoted", [bracketed] or a bare word,
        /// and only bare words are checked against keywords, function names and statistical names.
        /// So AND alone is the operator, while "AND" in quotes is a field.
        /// </summary>
        internal void parseName()
        {
            Char c;
            StringBuilder sb = new StringBuilder();
            String name;
            T_SqlItem item = null;
            bool isFree;
            T_SqlItem item2 = null;
            sb.Length = 0;
            try
            {
                // A name is an operand, so a "+" or "-" after it is binary; only the LIKE branch
                // below sets this back to true.
                wasOperator = false;
                if (peekChar() == '"')
                {
                    getChar();
                    sb.Length = 0;
                    c = (Char)(0);
                    // The scan stops at the closing quote; if the text ends first, c holds the
                    // last character read instead of the quote and the check below aborts, and an
                    // empty "" aborts as well.
                    while (!eofChar())
                    {
                        c = getChar();
                        if (c == '"') break;
                        sb.Append(c);
                    }
                    if (c != '"' || (sb.Length <= 0)) LorlaRel.RTL.__Global.Abort();
                    name = sb.ToString();
                    compiledList.Add(makeName(name));
                }
                else  if (peekChar() == '[')
                {
                    // Same scan as the quoted form but closed by ']', so [Unit Price] can hold a
                    // space.
                    getChar();
                    sb.Length = 0;
                    c = (Char)(0);
                    while (!eofChar())
                    {
                        c = getChar();
                        if (c ==']') break;
                        sb.Append(c);
                    }
                    if (c != ']' || (sb.Length <= 0)) LorlaRel.RTL.__Global.Abort();
                    name = sb.ToString();
                    compiledList.Add(makeName(name));
                }
                else
                {
                    sb.Length = 0;
                    // isDummy takes the first character into the name unconditionally, since
                    // Prepare already chose this method for it.
                    bool isDummy = true;
                    while (!eofChar())
                    {
                        // The scan stops only at an ASCII character that is not a letter, digit,
                        // '#', '$', '.', '@' or '_'; characters from 0x80 up never stop it.
                        // Example: "price>=10" yields "price".
                        if (!isDummy && peekChar() < '\x80' &&
                            (peekChar() != '#') && (peekChar() != '$') && (peekChar() != '.') &&
                            (peekChar() != '@') && (peekChar() != '_') &&
                            !((peekChar() >= 'A') && (peekChar() <= 'Z')) &&
                            !((peekChar() >= 'a') && (peekChar() <= 'z')) &&
                            !((peekChar() >= '0') && (peekChar() <= '9'))) break;
                        sb.Append(getChar());
                        isDummy = false;
                    }
                    name = sb.ToString();
                    // A function name not followed by "(" is emitted here as a plain field name
                    // before the new word is handled.
                    if (!LorlaRel.RTL.__Global.IsStringEmpty(wasFunction))
                    {
                        compiledList.Add(makeName(wasFunction));
                        wasFunction = "";
                    }
                    if (LorlaRel.RTL.__Global.CompareText(name, "AND") == 0)
                    {
                        compiledList.AddOperator(T_SqlOperator.opAND);
                    }
                    else if (LorlaRel.RTL.__Global.CompareText(name, "OR") == 0)
                    {
                        compiledList.AddOperator(T_SqlOperator.opOR);
                    }
                    else if (LorlaRel.RTL.__Global.CompareText(name, "NOT") == 0)
                    {
                        // Two NOTs in a row cancel: in "NOT NOT x" the second NOT removes the
                        // first opNOT instead of adding another.
                        isFree = false;
                        if (!compiledList.IsEmpty())
                        {
                            item = compiledList.Last();
                            if (item.ItemType == T_SqlItemType.itOperator &&
                                LorlaRel.RTL.__Global.VarEqual(item.Value, __Global.Ord_SqlOperator(T_SqlOperator.opNOT)))
                            {
                                isFree = true;
                            }
                        }
                        if (isFree) compiledList.DeleteLast(); else compiledList.AddOperator(T_SqlOperator.opNOT);
                    }
                    else if (LorlaRel.RTL.__Global.CompareText(name, "FALSE") == 0)
                    {
                        // TRUE and FALSE become boolean value items, which Parse's AND/OR shortcut
                        // can test directly.
                        compiledList.Add(makeValue(false));
                    }
                    else if (LorlaRel.RTL.__Global.CompareText(name, "TRUE") == 0)
                    {
                        compiledList.Add(makeValue(true));
                    }
                    else if (LorlaRel.RTL.__Global.CompareText(name, "LIKE") == 0)
                    {
                        // The flags make the following literal a pattern and let a sign after LIKE
                        // be unary.
                        compiledList.AddOperator(T_SqlOperator.opLIKE);
                        wasLike = true;
                        wasOperator = true;
                    }
                    else if (LorlaRel.RTL.__Global.CompareText(name, "BETWEEN") == 0)
                    {
                        compiledList.AddOperator(T_SqlOperator.opBETWEEN);
                    }
                    else if (LorlaRel.RTL.__Global.CompareText(name, "IN") == 0)
                    {
                        compiledList.AddOperator(T_SqlOperator.opIN);
                    }
                    else if (LorlaRel.RTL.__Global.CompareText(name, "IS") == 0)
                    {
                        // opISTmp is a placeholder that a following NULL replaces; if no NULL
                        // follows, doOperator meets it during Parse and aborts.
                        compiledList.AddOperator(T_SqlOperator.opISTmp);
                    }
                    else if (LorlaRel.RTL.__Global.CompareText(name, "NULL") == 0)
                    {
                        // NULL merges with what precedes it: "IS NOT NULL" leaves opISTmp then
                        // opNOT at the end, which become opISNOTNULL; "IS NULL" leaves opISTmp,
                        // which becomes opISNULL; any other NULL is a null value. item2 is read
                        // only when at least two items exist, and item only when one does.
                        isFree = false;
                        bool f1 = false;
                        if (compiledList.Count >= 2)
                        {
                            item2 = compiledList[compiledList.Count - 2];
                            isFree = true;
                            item = compiledList[compiledList.Count - 1];
                            f1 = true;
                        }
                        else if (compiledList.Count >= 1)
                        {
                            item = compiledList[compiledList.Count - 1];
                            f1 = true;
                        }
                        if (isFree && (item2.ItemType == T_SqlItemType.itOperator) &&
                            LorlaRel.RTL.__Global.VarEqual(item2.Value, __Global.Ord_SqlOperator(T_SqlOperator.opISTmp)) && f1 &&
                            (item.ItemType == T_SqlItemType.itOperator) &&
                            LorlaRel.RTL.__Global.VarEqual(item.Value, __Global.Ord_SqlOperator(T_SqlOperator.opNOT)))
                        {
                            compiledList.DeleteLast();
                            compiledList.DeleteLast();
                            compiledList.AddOperator(T_SqlOperator.opISNOTNULL);
                        }
                        else if (f1 && (item.ItemType == T_SqlItemType.itOperator) && 
                            LorlaRel.RTL.__Global.VarEqual(item.Value, __Global.Ord_SqlOperator(T_SqlOperator.opISTmp)))
                        {
                            compiledList.DeleteLast();
                            compiledList.AddOperator(T_SqlOperator.opISNULL);
                        }
                        else compiledList.Add(makeValue(LorlaRel.RTL.__Global.NullVar()));
                    }
                    else if (functionList.IsFunction(name))
                    {
                        // Stays pending until parseParenthesis sees "(" or something else flushes
                        // it as a field name.
                        wasFunction = name;
                    }
                    else if (LorlaRel.RTL.__Global.IsStringEmpty(wasStat) && isStatistical(name))
                    {
                        // Only one statistical name can be pending, so in "COUNT MAX" the second
                        // word becomes the field of the first.
                        wasStat = name;
                    }

                    else
                    {
                        // With a pending statistic, as in "AVG price", the word becomes that
                        // statistic's field and no separate field item is added.
                        if (LorlaRel.RTL.__Global.IsStringEmpty(wasStat)) compiledList.Add(makeName(name));
                        else compiledList.Add(makeStat(wasStat, name));
                        wasStat = "";
                    }
                }
            }
            finally
            {
                // Frees the builder even when an exception leaves the method.
                object obj = sb;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
            }
        }
        /// <summary>
        /// Turns "$name" macros into constant date and time values at prepare time: date, time and
        /// datetime take their parts from a parenthesised list, while now and today take none.
        /// Names are matched with ==, so case matters, and an unknown name aborts.
        /// </summary>
        internal void parseMacro()
        {

            StringBuilder sb = new StringBuilder();
            try
            {
                // Skips the '$'.
                getChar();
                sb.Length = 0;
                String name;
                Char c;
                Object[] ar = null;
                while (!eofChar())
                {
                    c = getChar();
                    sb.Append(c);
                    // A macro name ends just before "(", ")", "," or a space, or at the end of the text.
                    // Example: "$date(2020,1,2)" reads the name "date".
                    if (!eofChar() && ((peekChar() == '(') || (peekChar() == ' ') ||
                        (peekChar() == ')') || (peekChar() == ','))) break;
                }
                name = sb.ToString();
                // At least one part is required and a fourth part aborts; a missing month or day
                // is 1, so "$date(2021)" passes 2021, 1, 1 to EncodeDate. Parts are converted with
                // VarToInt32 and cast to UInt16.
                if (name == "date")
                {
                    // Array.Resize on a null reference yields an empty array, so without a
                    // parameter list ar.Length stays 0 and the next check aborts.
                    Array.Resize(ref ar, 0);
                    if (!eofChar()) parseMacroParams(ref ar);
                    if (ar.Length < 1) LorlaRel.RTL.__Global.Abort();
                    Int32 yy = 0;
                    Int32 mm = 1;
                    Int32 dd = 1;
                    if (ar.Length > 0) yy = LorlaRel.RTL.__Global.VarToInt32(ar[0]);
                    if (ar.Length > 1) mm = LorlaRel.RTL.__Global.VarToInt32(ar[1]);
                    if (ar.Length > 2) dd = LorlaRel.RTL.__Global.VarToInt32(ar[2]);
                    if (ar.Length > 3) LorlaRel.RTL.__Global.Abort();
                    compiledList.Add(makeValue(LorlaRel.RTL.__Global.EncodeDate((UInt16)yy, (UInt16)mm, (UInt16)dd)));
                }
                else if (name == "time")
                {
                    Array.Resize(ref ar, 0);
                    if (!eofChar()) parseMacroParams(ref ar);
                    if (ar.Length < 1) LorlaRel.RTL.__Global.Abort();
                    Int32 hh = 0;
                    Int32 nn = 0;
                    Int32 ss = 0;
                    Int32 zz = 0;
                    if (ar.Length > 0) hh = LorlaRel.RTL.__Global.VarToInt32(ar[0]);
                    if (ar.Length > 1) nn = LorlaRel.RTL.__Global.VarToInt32(ar[1]);
                    if (ar.Length > 2) ss = LorlaRel.RTL.__Global.VarToInt32(ar[2]);
                    if (ar.Length > 3) zz = LorlaRel.RTL.__Global.VarToInt32(ar[3]);
                    if (ar.Length > 4) LorlaRel.RTL.__Global.Abort();
                    compiledList.Add(makeValue(LorlaRel.RTL.__Global.EncodeTime((UInt16)hh, (UInt16)nn, (UInt16)ss, (UInt16)zz)));
                }
                else if (name == "datetime")
                {
                    Array.Resize(ref ar, 0);
                    if (!eofChar()) parseMacroParams(ref ar);
                    if (ar.Length < 1) LorlaRel.RTL.__Global.Abort();
                    Int32 yy = 0;
                    Int32 mm = 1;
                    Int32 dd = 1;
                    Int32 hh = 0;
                    Int32 nn = 0;
                    Int32 ss = 0;
                    Int32 zz = 0;
                    if (ar.Length > 0) yy = LorlaRel.RTL.__Global.VarToInt32(ar[0]);
                    if (ar.Length > 1) mm = LorlaRel.RTL.__Global.VarToInt32(ar[1]);
                    if (ar.Length > 2) dd = LorlaRel.RTL.__Global.VarToInt32(ar[2]);
                    if (ar.Length > 3) hh = LorlaRel.RTL.__Global.VarToInt32(ar[3]);
                    if (ar.Length > 4) nn = LorlaRel.RTL.__Global.VarToInt32(ar[4]);
                    if (ar.Length > 5) ss = LorlaRel.RTL.__Global.VarToInt32(ar[5]);
                    if (ar.Length > 6) zz = LorlaRel.RTL.__Global.VarToInt32(ar[6]);
                    if (ar.Length > 7) LorlaRel.RTL.__Global.Abort();
                    compiledList.Add(makeValue(
                        LorlaRel.RTL.__Global.EncodeDateTime((UInt16)yy, (UInt16)mm, (UInt16)dd, (UInt16)hh, (UInt16)nn,
                        (UInt16)ss, (UInt16)zz)));
                }
                else if (name == "now") compiledList.Add(makeValue(ccs()));
                else if (name == "today") compiledList.Add(makeValue(ccr()));
                else LorlaRel.RTL.__Global.Abort();
            }
            finally
            {
                object obj = sb;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
            }

        }

        /// <summary>
        /// Reads the parenthesised list after a macro name and splits it into trimmed strings; the
        /// caller converts each part. A first character other than '(' aborts.
        /// </summary>
        internal void parseMacroParams(ref Object[] _ar)
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                Char c;
                String p;
                c = getChar();
                if (c != '(') LorlaRel.RTL.__Global.Abort();
                sb.Length = 0;
                // The first character after "(" is always taken; the scan then stops at the next
                // ')' and consumes it, so "(2020,1,2)" leaves "2020,1,2".
                while (!eofChar())
                {
                    c = getChar();
                    sb.Append(c);
                    if (!eofChar() && (peekChar() == ')'))
                    {
                        getChar();
                        break;
                    }
                }
                p = sb.ToString();
                DRAROVEL_Tokenizer t = new DRAROVEL_Tokenizer();
                try
                {
                    // The array is resized to the token count, replacing the empty array the
                    // caller passed, and each token is trimmed into its slot.
                    t.ExecuteEx(p, ',', '"');
                    Int32 tc = t.Result.Count;
                    Array.Resize(ref _ar, tc);
                    for (int i = 0, tc_ = t.Result.Count - 1; i <= tc_; i++)
                        _ar[i] = LorlaRel.RTL.__Global.Trim(t.Result[i]);
                }
                finally
                {
                    object objT = t;
                    LorlaRel.RTL.__Global.FreeObject(ref objT);
                }
            }
            finally
            {
                object obj = sb;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
            }

        }
        /// <summary>
        /// Reads a number with four states: 0 integer digits, 1 digits after '.', 2 the character
        /// right after 'e' or 'E' (sign or digit), 3 exponent digits. "1.5e-3" passes states 0, 0,
        /// 1, 2, 3, 3 and becomes a double via DotStrToFloat; "42" never leaves state 0 and becomes
        /// an Int64 via StrToInt64. A second '.' ends the number, so "1.2.3" gives 1.2 and then .3.
        /// </summary>
        internal void parseNumber()
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                wasOperator = false;
                String s;
                bool isDouble = false;
                sb.Length = 0;
                try
                {
                    char c;
                    int iMode = 0;
                    bool isEnd = false;
                    while (!eofChar())
                    {
                        c = peekChar();
                        switch (iMode)
                        {
                            case 0:
                                if ((c >= '0') && (c <= '9')) { }
                                else if (c == '.')
                                {
                                    isDouble = true;
                                    iMode = 1;
                                }
                                else if ((c == 'E') || (c == 'e'))
                                {
                                    isDouble = true;
                                    iMode = 2;
                                }
                                else isEnd = true;
                                break;
                            case 1:
                                if ((c >= '0') && (c <= '9')) { }
                                else if ((c == 'E') || (c == 'e'))
                                {
                                    isDouble = true;
                                    iMode = 2;
                                }
                                else isEnd = true;
                                break;
                            case 2:
                                if (((c == '+') || (c == '-')) || ((c >= '0') && (c <= '9'))) iMode = 3;
                                else isEnd = true;
                                break;
                            case 3:
                                if ((c >= '0') && (c <= '9')) { }
                                else isEnd = true;
                                break;
                        } // switch
                        if (isEnd) break;
                        sb.Append(getChar());
                    }
                }
                finally
                {
                    // The conversion sits in a finally block, so it runs even when the scan loop
                    // is left by an exception.
                    s = sb.ToString();
                    if (isDouble) compiledList.Add(makeValue(LorlaRel.RTL.__Global.DotStrToFloat(s)));
                    else compiledList.Add(makeValue(LorlaRel.RTL.__Global.StrToInt64(s)));
                }
            }
            finally
            {
                object obj = sb;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
            }
        }
        /// <summary>
        /// Reads a single-quoted string in which two quotes stand for one, so 'it''s' gives it's.
        /// State 0 copies characters; a quote moves to state 1, where a second quote is copied as a
        /// quote and anything else ends the string.
        /// </summary>
        internal void parseLiteral()
        {
            Char c;
            StringBuilder sb = new StringBuilder();
            try
            {
                wasOperator = false;
                // Skips the opening quote.
                getChar();
                sb.Length = 0;
                String lit;
                int iMode = 0;
                bool isEnd = false;
                while (!eofChar())
                {
                    c = peekChar();
                    switch (iMode)
                    {
                        case 0:
                            if (c == '\'')
                            {
                                iMode = 1;
                                getChar();
                            }
                            else
                            {
                                sb.Append(c);
                                getChar();
                            }
                            break;
                        case 1:
                            if (c == '\'')
                            {
                                sb.Append(c);
                                getChar();
                                iMode = 0;
                            }
                            else isEnd = true;
                            break;
                    }
                    if (isEnd) break;
                }
                // Ending in state 0 means no closing quote was found, so this aborts; '' at the
                // very end of the text ends in state 1 and yields an empty string.
                if (iMode != 1) LorlaRel.RTL.__Global.Abort();
                lit = sb.ToString();
                // After LIKE the text becomes a pattern held in likeList; Prepare resets wasLike
                // right after this call.
                if (wasLike) compiledList.Add(makeLike(lit));
                else compiledList.Add(makeValue(lit));

            }
            finally
            {
                object obj = sb;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
            }
        }
        /// <summary>
        /// Reads one operator character, or two when '&lt;' or '&gt;' is followed by '=' or '&gt;',
        /// and maps the text to an operator code. So "&lt;&gt;" and "&gt;=" are read whole,
        /// "&gt;&gt;" is read whole and then aborts, and "==" gives two opEQ in a row.
        /// </summary>
        internal void parseOperator()
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                Char c;
                String o;
                T_SqlItem lastItem;
                bool isFree;
                try
                {
                    c = getChar();
                    sb.Append(c);
                    if (!eofChar())
                    {
                        if ((c < '\x80') && __Global.InCharSet(c, new string[] { "<", ">" }))
                        {
                            c = peekChar();
                            if (__Global.InCharSet(c, new string[] { "=", ">" })) sb.Append(getChar());
                        }
                    }
                }
                finally
                {
                    o = sb.ToString();
                    // Pending function or statistical names reaching an operator are plain fields,
                    // so "COUNT = 3" compares a field named COUNT.
                    if (!LorlaRel.RTL.__Global.IsStringEmpty(wasFunction))
                    {
                        compiledList.Add(makeName(wasFunction));
                        wasFunction = "";
                    }
                    if (!LorlaRel.RTL.__Global.IsStringEmpty(wasStat))
                    {
                        compiledList.Add(makeName(wasStat));
                        wasStat = "";
                    }
                    if (o == "=") compiledList.AddOperator(T_SqlOperator.opEQ);
                    else if (o == "<>") compiledList.AddOperator(T_SqlOperator.opNE);
                    else if (o == "<") compiledList.AddOperator(T_SqlOperator.opLT);
                    else if (o == "<=") compiledList.AddOperator(T_SqlOperator.opLE);
                    else if (o == ">") compiledList.AddOperator(T_SqlOperator.opGT);
                    else if (o == ">=") compiledList.AddOperator(T_SqlOperator.opGE);
                    else if (o == "+")
                    {
                        // A "+" where an operand is expected is a sign and is dropped.
                        if (wasOperator) { }
                        else compiledList.AddOperator(T_SqlOperator.opADD);
                    }
                    else if (o == "-")
                    {
                        // Where an operand is expected, "-" is a sign: an opUSUB already at the
                        // end is removed, so "--3" leaves just 3, and an opUADD there is replaced
                        // by opUSUB. Otherwise "-" is subtraction.
                        isFree = false;
                        if (wasOperator)
                        {
                            if (!compiledList.IsEmpty())
                            {
                                lastItem = compiledList.Last();
                                if (lastItem.ItemType == T_SqlItemType.itOperator)
                                {
                                    if (LorlaRel.RTL.__Global.VarEqual(lastItem.Value, __Global.Ord_SqlOperator(T_SqlOperator.opUADD)))
                                        compiledList.DeleteLast();
                                    else if (LorlaRel.RTL.__Global.VarEqual(lastItem.Value, __Global.Ord_SqlOperator(T_SqlOperator.opUSUB)))
                                    {
                                        isFree = true;
                                        compiledList.DeleteLast();
                                    }

                                }
                            }
                            if (!isFree) compiledList.AddOperator(T_SqlOperator.opUSUB);
                        }
                        else compiledList.AddOperator(T_SqlOperator.opSUB);
                    }
                    else if (o == "*") compiledList.AddOperator(T_SqlOperator.opMUL);
                    else if (o == "/") compiledList.AddOperator(T_SqlOperator.opDIV);
                    else if (o == "%") compiledList.AddOperator(T_SqlOperator.opMOD);
                    else LorlaRel.RTL.__Global.Abort();
                    // Every operator read here leaves wasOperator true, so in "5 - -3" the second
                    // '-' is a sign: the last item is opSUB, so opUSUB is appended.
                    wasOperator = true;
                }
            }
            finally
            {
                object obj = sb;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
            }
        }
        /// <summary>
        /// "(" turns a pending function name into a function item placed before the opOPN, so
        /// "f(x)" gives the function item, opOPN, x, opCLS; any character but a parenthesis aborts.
        /// </summary>
        internal void parseParenthesis()
        {
            Char c = getChar();
            if (c == '(')
            {
                if (!LorlaRel.RTL.__Global.IsStringEmpty(wasFunction))
                {

                    compiledList.Add(makeFunction(wasFunction));
                    wasFunction = "";
                }
                compiledList.AddOperator(T_SqlOperator.opOPN);
                wasOperator = true;
            }
            else if (c == ')')
            {
                compiledList.AddOperator(T_SqlOperator.opCLS);
                // After ")" an operand is complete, so in "(a) - b" the '-' is subtraction.
                wasOperator = false;
            }

            else LorlaRel.RTL.__Global.Abort();
        }
        /// <summary>
        /// Pops and resolves one operand and pushes its negation as a double; opUSUB is the only
        /// code computed here, any other aborts.
        /// </summary>
        internal void doUnary(T_SqlOperator _op)
        {
            switch (_op)
            {
                case T_SqlOperator.opUSUB:
                    itemStack.PushValue((-LorlaRel.RTL.__Global.VarToDouble(resolve(itemStack.Pop()))));
                    break;
                default:
                    LorlaRel.RTL.__Global.Abort();
                    break;
            }
        }
        /// <summary>
        /// Pops the right operand first, then the left one only if the item below is a name,
        /// statistic or value; otherwise the left side is 0 and that item stays, e.g. an IN marker
        /// or a function item underneath.
        /// </summary>
        internal void doArithmetic(T_SqlOperator _op)
        {
            Object a, b;
            T_SqlItem ai = null;

            b = resolve(itemStack.Pop());
            bool f1;
            if (itemStack.IsEmpty())
                f1 = false; else { ai = itemStack.Top(); f1 = true; }
                if (f1)
                {
                    T_SqlItemType tmpVar = ai.ItemType;
                    if ((tmpVar == T_SqlItemType.itName) || (tmpVar == T_SqlItemType.itStat) ||
                    (tmpVar == T_SqlItemType.itValue)) a = resolve(itemStack.Pop());
                    else a = 0;
                }
                else a = 0;

                T_SqlOperator tmpVar_ = _op;
                switch (tmpVar_)
                {
                    // A string left operand joins both sides as text through VarToString;
                    // otherwise both are converted to doubles and added.
                    case T_SqlOperator.opADD:
                        if (LorlaRel.RTL.__Global.IsVariantString(a))
                        {
                            itemStack.PushValue((LorlaRel.RTL.__Global.VarToString(a) + LorlaRel.RTL.__Global.VarToString(b)));
                        }
                        else itemStack.PushValue((LorlaRel.RTL.__Global.VarToDouble(a) + LorlaRel.RTL.__Global.VarToDouble(b)));
                        break;
                    case T_SqlOperator.opSUB:
                        itemStack.PushValue((LorlaRel.RTL.__Global.VarToDouble(a) - LorlaRel.RTL.__Global.VarToDouble(b)));
                        break;
                    case T_SqlOperator.opMUL:
                        itemStack.PushValue((LorlaRel.RTL.__Global.VarToDouble(a) * LorlaRel.RTL.__Global.VarToDouble(b)));
                        break;
                    case T_SqlOperator.opDIV:
                        // Division is done on doubles, so a zero divisor gives infinity or NaN
                        // instead of an exception.
                        itemStack.PushValue((LorlaRel.RTL.__Global.VarToDouble(a) / LorlaRel.RTL.__Global.VarToDouble(b)));
                        break;
                    case T_SqlOperator.opMOD:
                        // Modulo converts both sides with VarToInt32 and uses integer %, where a
                        // zero divisor throws DivideByZeroException.
                        itemStack.PushValue((LorlaRel.RTL.__Global.VarToInt32(a) % LorlaRel.RTL.__Global.VarToInt32(b)));
                        break;
                    default:
                        LorlaRel.RTL.__Global.Abort();
                        break;
                }
        }
        /// <summary>
        /// Pops the right then the left operand and pushes a boolean. If either has type code 0,
        /// only the codes are compared: EQ is true when both are 0, NE when just one is, and every
        /// ordering test is false.
        /// </summary>
        internal void doCompare(T_SqlOperator _op)
        {
            Object a;
            Object b = resolve(itemStack.Pop());
            a = resolve(itemStack.Pop());
            Double valAsD, arAsD;
            int arvtc = LorlaRel.RTL.__Global.VarType(a);
            int bvtc = LorlaRel.RTL.__Global.VarType(b);
            if ((arvtc == 0) || (bvtc == 0))
            {
                T_SqlOperator tmpVar = _op;
                switch (tmpVar)
                {
                    case T_SqlOperator.opEQ:
                        itemStack.PushValue(arvtc == bvtc);
                        break;
                    case T_SqlOperator.opNE:
                        itemStack.PushValue(!(arvtc == bvtc));
                        break;
                    case T_SqlOperator.opLT:
                        itemStack.PushValue(false);
                        break;
                    case T_SqlOperator.opLE:
                        itemStack.PushValue(false);
                        break;
                    case T_SqlOperator.opGT:
                        itemStack.PushValue(false);
                        break;
                    case T_SqlOperator.opGE:
                        itemStack.PushValue(false);
                        break;
                    default:
                        LorlaRel.RTL.__Global.Abort();
                        break;
                }
            }
            else
            {

                // With differing type codes, a string side is converted to the other side's type
                // with VarAsType. An empty string is converted only when the other side's code is
                // 16, otherwise the result is false, and a failed conversion also pushes false
                // instead of aborting.
                if ((arvtc != bvtc))
                {
                    if (LorlaRel.RTL.__Global.IsVariantString(b))
                    {
                        try
                        {
                            if (!LorlaRel.RTL.__Global.IsStringEmpty(b as string) || (arvtc == 16)) b = LorlaRel.RTL.__Global.VarAsType(b, arvtc);
                            else { itemStack.PushValue(false); return; }
                        }
                        catch (Exception) { itemStack.PushValue(false); return; }
                    }
                    else if (LorlaRel.RTL.__Global.IsVariantString(a))
                    {
                        try
                        {
                            if (!LorlaRel.RTL.__Global.IsStringEmpty(a as string) || (bvtc == 16)) a = LorlaRel.RTL.__Global.VarAsType(a, bvtc);
                            else { itemStack.PushValue(false); return; }
                        }
                        catch (Exception) { itemStack.PushValue(false); return; }
                    }
                }

                // The left operand's VarTypeEx code picks the comparison: codes 4 to 9 and 11 use
                // VarCompareRel, code 10 compares doubles through ccu, codes 2 and 3 compare the
                // texts ignoring case, and any other code aborts.
                switch (LorlaRel.RTL.__Global.VarTypeEx(a))
                {
                    case 4:
                    case 5:
                    case 6:
                    case 7:
                    case 8:
                    case 9:
                    case 11:
                        switch (_op)
                        {
                            case T_SqlOperator.opEQ:
                                itemStack.PushValue((TVariantRelationship.vrEqual == LorlaRel.RTL.__Global.VarCompareRel(a, b)));
                                break;
                            case T_SqlOperator.opNE:
                                itemStack.PushValue((TVariantRelationship.vrEqual != LorlaRel.RTL.__Global.VarCompareRel(a, b)));
                                break;
                            case T_SqlOperator.opLT:
                                itemStack.PushValue((TVariantRelationship.vrLessThan == LorlaRel.RTL.__Global.VarCompareRel(a, b)));
                                break;
                            case T_SqlOperator.opLE:
                                itemStack.PushValue((TVariantRelationship.vrLessThan == LorlaRel.RTL.__Global.VarCompareRel(a, b)) ||
                                    (TVariantRelationship.vrEqual == LorlaRel.RTL.__Global.VarCompareRel(a, b)));
                                break;
                            case T_SqlOperator.opGT:
                                itemStack.PushValue((TVariantRelationship.vrGreaterThan == LorlaRel.RTL.__Global.VarCompareRel(a, b)));
                                break;
                            case T_SqlOperator.opGE:
                                itemStack.PushValue((TVariantRelationship.vrGreaterThan == LorlaRel.RTL.__Global.VarCompareRel(a, b)) ||
                                    (TVariantRelationship.vrEqual == LorlaRel.RTL.__Global.VarCompareRel(a, b)));
                                break;
                            default:
                                LorlaRel.RTL.__Global.Abort();
                                break;
                        }
                        break;
                    case 10:
                        arAsD = LorlaRel.RTL.__Global.VarToDouble(a);
                        valAsD = LorlaRel.RTL.__Global.VarToDouble(b);
                        switch (_op)
                        {
                            case T_SqlOperator.opEQ:
                                // ccu treats values within a relative 1e-12 as equal, so 0.1 + 0.2
                                // = 0.3 holds in this branch even though the doubles differ in the
                                // last bits.
                                itemStack.PushValue((ccu(arAsD, valAsD) == 0));
                                break;
                            case T_SqlOperator.opNE:
                                itemStack.PushValue(!(ccu(arAsD, valAsD) == 0));
                                break;
                            case T_SqlOperator.opLT:
                                itemStack.PushValue((ccu(arAsD, valAsD) < 0));
                                break;
                            case T_SqlOperator.opLE:
                                itemStack.PushValue((ccu(arAsD, valAsD) <= 0));
                                break;
                            case T_SqlOperator.opGT:
                                itemStack.PushValue((ccu(arAsD, valAsD) > 0));
                                break;
                            case T_SqlOperator.opGE:
                                itemStack.PushValue((ccu(arAsD, valAsD) >= 0));
                                break;
                            default:
                                LorlaRel.RTL.__Global.Abort();
                                break;
                        }
                        break;
                    case 2:
                    case 3:
                        switch (_op)
                        {
                            case T_SqlOperator.opEQ:
                                itemStack.PushValue((string.Compare(LorlaRel.RTL.__Global.VarToString(a), LorlaRel.RTL.__Global.VarToString(b), true) == 0));
                                break;
                            case T_SqlOperator.opNE:
                                itemStack.PushValue(!(string.Compare(LorlaRel.RTL.__Global.VarToString(a), LorlaRel.RTL.__Global.VarToString(b), true) == 0));
                                break;
                            case T_SqlOperator.opLT:
                                itemStack.PushValue(string.Compare(LorlaRel.RTL.__Global.VarToString(a), LorlaRel.RTL.__Global.VarToString(b), true) < 0);
                                break;
                            case T_SqlOperator.opLE:
                                itemStack.PushValue((string.Compare(LorlaRel.RTL.__Global.VarToString(a), LorlaRel.RTL.__Global.VarToString(b), true) <= 0));
                                break;
                            case T_SqlOperator.opGT:
                                itemStack.PushValue((string.Compare(LorlaRel.RTL.__Global.VarToString(a), LorlaRel.RTL.__Global.VarToString(b), true) > 0));
                                break;
                            case T_SqlOperator.opGE:
                                itemStack.PushValue((string.Compare(LorlaRel.RTL.__Global.VarToString(a), LorlaRel.RTL.__Global.VarToString(b), true) >= 0));
                                break;
                            default:
                                LorlaRel.RTL.__Global.Abort();
                                break;
                        }
                        break;
                    default:
                        LorlaRel.RTL.__Global.Abort();
                        break;
                }
            }
        }
        /// <summary>
        /// Pops b then a; OR and a plain AND convert both to booleans, and both operands have
        /// already been computed, so there is no short-circuit at this level.
        /// </summary>
        internal void doLogical(T_SqlOperator _op)
        {
            Object a;
            Object b = resolve(itemStack.Pop());
            a = resolve(itemStack.Pop());
            Object la;
            TVariantRelationship aa, ab;
            T_SqlOperator tmpVar = _op;
            switch (tmpVar)
            {
                case T_SqlOperator.opAND:
                    // With opBETWEEN now on top, this AND is the second half of "la BETWEEN a AND
                    // b", and the tested value lies one item further down the item stack.
                    if ((int)operatorStack.Top() != (int)T_SqlOperator.opBETWEEN)
                        itemStack.PushValue(LorlaRel.RTL.__Global.VarToBoolean(a) && LorlaRel.RTL.__Global.VarToBoolean(b));
                    else
                    {
                        // special case (la between a and b)
                        operatorStack.Pop(); // opBETWEEN
                        la = resolve(itemStack.Pop());
                        try
                        {
                            // String bounds are converted to the tested value's type; a failed
                            // conversion pushes false.
                            if (LorlaRel.RTL.__Global.IsVariantString(a)) a = LorlaRel.RTL.__Global.VarAsType(a, LorlaRel.RTL.__Global.VarType(la));
                            if (LorlaRel.RTL.__Global.IsVariantString(b)) b = LorlaRel.RTL.__Global.VarAsType(b, LorlaRel.RTL.__Global.VarType(la));
                        }
                        catch (Exception)
                        {
                            itemStack.PushValue(false);
                            return;
                        }
                        // Both bounds are inclusive: for x BETWEEN 1 AND 5, x = 5 gives aa
                        // less-than and ab equal, so true; x = 6 gives ab greater-than, so false.
                        aa = LorlaRel.RTL.__Global.VarCompareRel(a, la);
                        ab = LorlaRel.RTL.__Global.VarCompareRel(la, b);
                        itemStack.PushValue(((aa == TVariantRelationship.vrLessThan) ||
                            (aa == TVariantRelationship.vrEqual)) &&
                            ((ab == TVariantRelationship.vrLessThan) ||
                           (ab == TVariantRelationship.vrEqual)));
                    }
                    break;
                case T_SqlOperator.opOR:
                    itemStack.PushValue(LorlaRel.RTL.__Global.VarToBoolean(a) || LorlaRel.RTL.__Global.VarToBoolean(b));
                    break;
                default:
                    LorlaRel.RTL.__Global.Abort();
                    break;
            }
        }
        /// <summary>
        /// Pops one operand and pushes the negation of VarToBoolean; any code but opNOT aborts.
        /// </summary>
        internal void doLogicalNot(T_SqlOperator _op)
        {
            Object a = resolve(itemStack.Pop());
            switch (_op)
            {
                case T_SqlOperator.opNOT:
                    itemStack.PushValue(!LorlaRel.RTL.__Global.VarToBoolean(a));
                    break;
                default:
                    LorlaRel.RTL.__Global.Abort();
                    break;
            }
        }
        /// <summary>
        /// Pushes whether the operand is null per VarIsNull; opISNULL and opISNOTNULL are the codes
        /// parseName builds from "IS NULL" and "IS NOT NULL".
        /// </summary>
        internal void doNullable(T_SqlOperator _op)
        {
            Object a = resolve(itemStack.Pop());
            switch (_op)
            {
                case T_SqlOperator.opISNULL:
                    itemStack.PushValue(LorlaRel.RTL.__Global.VarIsNull(a));
                    break;
                case T_SqlOperator.opISNOTNULL:
                    itemStack.PushValue(!LorlaRel.RTL.__Global.VarIsNull(a));
                    break;
                default:
                    LorlaRel.RTL.__Global.Abort();
                    break;
            }
        }
        /// <summary>
        /// The pattern item lies on top, above the tested value, because the literal follows LIKE
        /// in the text; any other item there, as in "name LIKE other", aborts.
        /// </summary>
        internal void doLike(T_SqlOperator _op)
        {
            Object a;
            T_SqlItem likeItem = itemStack.Pop();
            a = resolve(itemStack.Pop());
            T_LikeParser like;
            if (likeItem.ItemType == T_SqlItemType.itLike) like = likeList[(int)(likeItem.Value)];
            else
            {
                like = null;
                LorlaRel.RTL.__Global.Abort();
            }
            switch (_op)
            {
                case T_SqlOperator.opLIKE:
                    itemStack.PushValue(like.Parse(a));
                    break;
                default:
                    LorlaRel.RTL.__Global.Abort();
                    break;
            }
        }

        /// <summary>
        /// Pops arguments until it meets the function item that Parse pushed; they come off last
        /// first, so for f(a, b) fncArgs[0] holds b and fncArgs[1] holds a. Only ten are stored,
        /// but cnt counts every argument and is passed to Calculate.
        /// </summary>
        internal void doFunction(T_SqlOperator _op)
        {
            int cnt;
            T_SqlItem func = itemStack.Pop();
            T_FunctionParser function;
            cnt = 0;
            // Resetting all slots keeps values from an earlier call out of unused positions.
            for (int i = 0, tcnt_ = 10 - 1; i <= tcnt_; i++)
                fncArgs[i] = LorlaRel.RTL.__Global.Unassigned();

            // If the top is already the function item, the call has no arguments and cnt stays 0.
            if (func.ItemType != T_SqlItemType.itFunction)
            {
                fncArgs[cnt] = resolve(func);
                cnt++;
                func = itemStack.Pop();
                // The loop also stops when the stack runs out; the item popped last must then be
                // the function item or the call aborts.
                while (!itemStack.IsEmpty() && !(func.ItemType == T_SqlItemType.itFunction))
                {
                    if (cnt < 10) fncArgs[cnt] = resolve(func);
                    cnt++;
                    func = itemStack.Pop();
                }
            }
            if (func.ItemType == T_SqlItemType.itFunction) function = functionList[(int)(func.Value)];
            else
            {
                function = null;
                LorlaRel.RTL.__Global.Abort();
            }
            switch (_op)
            {
                case T_SqlOperator.opFUNCTION:
                    itemStack.PushValue(function.Calculate(fncArgs, cnt));
                    break;
                default:
                    LorlaRel.RTL.__Global.Abort();
                    break;
            }
        }
        /// <summary>
        /// Pops the list values into inStack until it meets the opIN marker pushed by doOperator,
        /// then pops the tested value b; list values are compared in turn and the first match
        /// pushes true.
        /// </summary>
        internal void doIn()
        {
            inStack.Clear();
            T_SqlItem a;
            while (!itemStack.IsEmpty())
            {
                a = itemStack.Pop();
                if (a.ItemType == T_SqlItemType.itOperator) break;
                inStack.Push(a);
            }
            Object b = resolve(itemStack.Pop());
            Object v;
            bool R1 = false;
            while (!inStack.IsEmpty())
            {
                try
                {
                    v = resolve(inStack.Pop());
                    // A string list value is converted to the tested value's type; otherwise a
                    // string b is converted to the list value's type and that converted b is kept
                    // for the remaining values. Any conversion error makes the whole IN false.
                    if (LorlaRel.RTL.__Global.IsVariantString(v)) v = LorlaRel.RTL.__Global.VarAsType(v, LorlaRel.RTL.__Global.VarType(b));
                    else if (LorlaRel.RTL.__Global.IsVariantString(b)) b = LorlaRel.RTL.__Global.VarAsType(b, LorlaRel.RTL.__Global.VarType(v));
                    if (LorlaRel.RTL.__Global.VarEqual(b, v))
                    {
                        R1 = true;
                        break;
                    }
                }
                catch (Exception)
                {
                    itemStack.PushValue(false);
                    return;
                }
            }
            itemStack.PushValue(R1);
        }
        /// <summary>
        /// Names and statistics hold indexes, so they are looked up in fieldList or statList for
        /// the values Parse stored; e.g. an itName item holding 2 returns fieldList[2].Value. Any
        /// other item returns its own value.
        /// </summary>
        internal Object resolve(T_SqlItem _val)
        {
            Object result;
            if (_val.ItemType == T_SqlItemType.itName) result = fieldList[(Int32)(_val.Value)].Value;
            else if (_val.ItemType == T_SqlItemType.itStat) result = statList[(Int32)(_val.Value)].Value;
            else result = _val.Value;
            return result;
        }
        /// <summary>
        /// Pushes an operand unresolved; the do* methods resolve items when they pop them.
        /// </summary>
        internal void storeItem(T_SqlItem _item)
        {
            itemStack.Push(_item);
        }
        /// <summary>
        /// Applies one operator by ordinal precedence. opBEG and opOPN are always pushed; an
        /// operator whose ordinal is above the top's is pushed to wait; otherwise pending operators
        /// are popped and computed while the top's ordinal is at least the new one's.
        /// </summary>
        internal void doOperator(T_SqlOperator _item)
        {

            if ((_item == T_SqlOperator.opBEG) || (_item ==
                T_SqlOperator.opOPN)) operatorStack.Push(_item);
            else
            {
                if ((__Global.Ord_SqlOperator(operatorStack.Top()) < __Global.Ord_SqlOperator(_item)) &&
                    (_item != T_SqlOperator.opEND))
                {
                    operatorStack.Push(_item); // push the operator
                    // IN also leaves a marker on the item stack so doIn can tell its list from the
                    // tested value below.
                    if (_item == T_SqlOperator.opIN) itemStack.PushOperator(_item);
                    return;
                }
                else // pop and calculate until higher precedence operator is a stack top
                    while ((__Global.Ord_SqlOperator(operatorStack.Top()) >= __Global.Ord_SqlOperator(_item)) ||
                        (_item == T_SqlOperator.opEND))
                    {
                        // opEND keeps this loop running whatever the ordinals, so it unwinds the
                        // whole stack.
                        T_SqlOperator tmpVar = operatorStack.Pop();
                        // Popping opOPN ends the loop; for opCLS this closes the matching
                        // parenthesis or argument.
                        if (tmpVar == T_SqlOperator.opOPN) break;
                        switch (tmpVar)
                        {
                            case T_SqlOperator.opBEG:
                                // Reaching opBEG means the expression is fully reduced; returning
                                // skips the push and the final check below.
                                return;
                            case T_SqlOperator.opAND:
                            case T_SqlOperator.opOR:
                                doLogical(tmpVar);
                                break;
                            case T_SqlOperator.opNOT:
                                doLogicalNot(tmpVar);
                                break;
                            case T_SqlOperator.opISNULL:
                            case T_SqlOperator.opISNOTNULL:
                                doNullable(tmpVar);
                                break;
                            case T_SqlOperator.opEQ:
                            case T_SqlOperator.opNE:
                            case T_SqlOperator.opLT:
                            case T_SqlOperator.opLE:
                            case T_SqlOperator.opGT:
                            case T_SqlOperator.opGE:
                                doCompare(tmpVar);
                                break;
                            case T_SqlOperator.opLIKE:
                                doLike(tmpVar);
                                break;
                            case T_SqlOperator.opIN:
                                doIn();
                                break;
                            case T_SqlOperator.opUADD:
                            case T_SqlOperator.opUSUB:
                                doUnary(tmpVar);
                                break;
                            case T_SqlOperator.opADD:
                            case T_SqlOperator.opSUB:
                            case T_SqlOperator.opMUL:
                            case T_SqlOperator.opMOD:
                            case T_SqlOperator.opDIV:
                                doArithmetic(tmpVar);
                                break;
                            case T_SqlOperator.opFUNCTION:
                                doFunction(tmpVar);
                                break;
                            default:
                                LorlaRel.RTL.__Global.Abort();
                                break;
                        }
                    }
                // ")" is consumed by its matching opOPN and never stored; any other operator is
                // pushed after the reduction.
                if ((_item != T_SqlOperator.opCLS) && (_item != T_SqlOperator.opOPN))
                    operatorStack.Push(_item);
                if (_item == T_SqlOperator.opIN) itemStack.PushOperator(_item);
                // opEND reaches this line only when its loop stopped at an opOPN, i.e. a "("
                // without a matching ")", and the stack then still holds opEND, so this aborts.
                if ((_item == T_SqlOperator.opEND) && !operatorStack.IsEmpty()) LorlaRel.RTL.__Global.Abort();
            }
        }
        /// <summary>
        /// Thirteen names mark statistics; parseName asks this only for bare words that are neither
        /// keywords nor known functions.
        /// </summary>
        internal bool isStatistical(string _name)
        {
            bool result = (LorlaRel.RTL.__Global.CompareText(_name, "COUNT") == 0) ||
          (LorlaRel.RTL.__Global.CompareText(_name, "AVG") == 0) ||
          (LorlaRel.RTL.__Global.CompareText(_name, "COUNTNULL") == 0) ||
          (LorlaRel.RTL.__Global.CompareText(_name, "MAX") == 0) ||
          (LorlaRel.RTL.__Global.CompareText(_name, "MAJORITY") == 0) ||
          (LorlaRel.RTL.__Global.CompareText(_name, "MEDIAN") == 0) ||
          (LorlaRel.RTL.__Global.CompareText(_name, "MIN") == 0) ||
          (LorlaRel.RTL.__Global.CompareText(_name, "MINORITY") == 0) ||
          (LorlaRel.RTL.__Global.CompareText(_name, "RANGE") == 0) ||
          (LorlaRel.RTL.__Global.CompareText(_name, "STDEV") == 0) ||
          (LorlaRel.RTL.__Global.CompareText(_name, "SUM") == 0) ||
          (LorlaRel.RTL.__Global.CompareText(_name, "VARIANCE") == 0) ||
          (LorlaRel.RTL.__Global.CompareText(_name, "VARIETY") == 0);

            return result;
        }
        #region Destruction 


        /// <summary>
        /// Frees the eight lists and stacks the constructor creates, storing back whatever
        /// reference FreeObject leaves, then runs the base cleanup; fncArgs and the callbacks are
        /// not released here.
        /// </summary>
        protected internal override void doDestroy()
        {
            object obj = compiledList;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
            compiledList = (T_CompiledList)obj;
            obj = fieldList;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
            fieldList = (T_FieldList)obj;
            obj = statList;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
            statList = (T_StatList)obj;
            obj = functionList;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
            functionList = (T_FunctionList)obj;
            obj = likeList;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
            likeList = (T_LikeList)obj;
            obj = itemStack;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
            itemStack = (T_ItemStack)obj;
            obj = operatorStack;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
            operatorStack = (T_OperatorStack)obj;
            obj = inStack;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
            inStack = (T_ItemStack)obj;
            base.doDestroy();
        }
        #endregion
        /// <summary>
        /// Builds empty lists and stacks and sizes fncArgs to the ten slots doFunction fills; all
        /// callbacks start null, so Parse fetches no values until the caller sets them.
        /// </summary>
        public T_SqlParser()
        {
            getFieldFun = null;
            getBindFun = null;
            getFieldBindFun = null;
            getStatFun = null;
            compiledList = new T_CompiledList();
            fieldList = new T_FieldList();
            statList = new T_StatList();
            functionList = new T_FunctionList();
            likeList = new T_LikeList();
            itemStack = new T_ItemStack();
            operatorStack = new T_OperatorStack();
            inStack = new T_ItemStack();
            Array.Resize(ref fncArgs, 10);
        }

        /// <summary>
        /// Compiles _text into compiledList and returns -1 on success, or the position reached when
        /// scanning throws. Field, statistic and pattern lists are cleared, while functionList is
        /// kept because parseName looks function names up in it.
        /// </summary>
        public int Prepare(string _text)
        {
            Char c;
            bool[] setAlpha = new bool[128];
            bool[] setCurrency = new bool[128];
            bool[] setDigit = new bool[128];
            bool[] setQuote = new bool[128];
            bool[] setOperator = new bool[128];
            bool[] setParen = new bool[128];
            bool[] setComa = new bool[128];

            int result = -1;
            itemStack.Clear();
            operatorStack.Clear();

            compiledList.Clear();
            fieldList.Clear();
            statList.Clear();
            likeList.Clear();
            queryPos = 0;
            queryText = _text;
            wasStat = "";
            wasFunction = "";
            wasLike = false;
            // A sign at the very start is unary.
            wasOperator = true;

            // Empty text returns -1 before opBEG is added, so the compiled list stays empty.
            if (LorlaRel.RTL.__Global.IsStringEmpty(queryText)) return result;
            compiledList.AddOperator(T_SqlOperator.opBEG);
            try
            {
                // Quotes and '[' join the name set so quoted and bracketed names reach parseName,
                // and '.' joins the digit set so ".5" is a number. No set holds '_', '#', '@',
                // tabs or line breaks, so a token starting with one of them aborts; only spaces
                // are skipped.
                setAlpha = __Global.PrepareCharSet(new string[] { "AZ", "az", "\"", "[" });
                setCurrency = __Global.PrepareCharSet(new string[] { "$" });
                setDigit = __Global.PrepareCharSet(new string[] { "09", "." });
                setQuote = __Global.PrepareCharSet(new string[] { "'" });
                setOperator = __Global.PrepareCharSet(new string[] { "<", ">", "=", "+", "-", "*", "/", "%" });
                setParen = __Global.PrepareCharSet(new string[] { "(", ")" });
                setComa = __Global.PrepareCharSet(new string[] { "," });

                while (!eofChar())
                {
                    c = peekChar();
                    // Characters above 0x7F go straight to the name scanner, so names with
                    // non-ASCII characters work. A comma closes the current argument and opens
                    // the next one, so each argument is fully reduced before the next starts.
                    if (c == ' ') getChar();
                    else if (c > '\x7f') parseName();
                    else if (__Global.InCharSet(c, setAlpha)) parseName();
                    else if (__Global.InCharSet(c, setCurrency)) parseMacro();
                    else if (__Global.InCharSet(c, setDigit)) parseNumber();
                    else if (__Global.InCharSet(c, setQuote))
                    {
                        parseLiteral();
                        wasLike = false;
                    }
                    else if (__Global.InCharSet(c, setOperator)) parseOperator();
                    else if (__Global.InCharSet(c, setParen)) parseParenthesis();
                    else if (__Global.InCharSet(c, setComa))
                    {
                        getChar();
                        compiledList.AddOperator(T_SqlOperator.opCLS);
                        compiledList.AddOperator(T_SqlOperator.opOPN);
                        // A sign at the start of the next argument is unary.
                        wasOperator = true;
                    }
                    else LorlaRel.RTL.__Global.Abort();
                }
                // Names still pending at the end of the text become field names, e.g. a trailing
                // function name with no "(".
                if (!LorlaRel.RTL.__Global.IsStringEmpty(wasFunction))
                {
                    compiledList.Add(makeName(wasFunction));
                    wasFunction = "";
                }
                if (!LorlaRel.RTL.__Global.IsStringEmpty(wasStat))
                {
                    compiledList.Add(makeName(wasStat));
                    wasStat = "";
                }
            }
            catch (Exception)
            {
                // Reports the scan position as the error offset; compiledList keeps whatever was
                // added up to that point.
                result = queryPos;
            }
            return result;
        }

        /// <summary>
        /// Resets every cached field tag to -1, so the next Parse asks getBindFun again for each
        /// field.
        /// </summary>
        public void RePrepare()
        {
            for (int i = 0, tcnt_ = fieldList.Count - 1; i <= tcnt_; i++)
                fieldList.set_Tags(i, -1);
        }

        /// <summary>
        /// Evaluates the prepared expression for one shape and cursor: it fills field and statistic
        /// values through the callbacks, replays compiledList through doOperator and returns the
        /// resolved top of the item stack, or the unassigned value when a fetched value is empty or
        /// nothing remains.
        /// </summary>
        public Object Parse(Object _shape, int _cursor)
        {
            int i;
            T_SqlItem item;
            bool f;
            T_SqlItem top = null;
            bool i1;
            Object val;
            Object result = LorlaRel.RTL.__Global.Unassigned();
            itemStack.Clear();
            operatorStack.Clear();
            for (i = 0; i <= fieldList.Count - 1; i++)
            {
                // A field keeps this null value when neither branch below supplies one.
                val = LorlaRel.RTL.__Global.NullVar();
                if (getFieldFun != null)
                {
                    // The shape is cast to DRAROVEL_Shape for its Uid. Without a shape, -1 is passed
                    // as the uid.
                    if (_shape != null)
                        val = getFieldFun((_shape as DRAROVEL_Shape).Uid, fieldList.get_Names(i));
                    else
                        val = getFieldFun(-1, fieldList.get_Names(i));
                }
                else
                {
                    // The bind tag is looked up once per field and cached in the list; RePrepare
                    // forces a new lookup.
                    if ((fieldList[i].Tag < 0) && (getBindFun != null))
                        fieldList.set_Tags(i, getBindFun(fieldList.get_Names(i), _cursor));
                    // Without getFieldBindFun the null default above stays in place.
                    if (getFieldBindFun != null)
                        val = getFieldBindFun(_shape, fieldList[i].Tag, _cursor);
                }
                // An empty value stops evaluation at once; nothing is computed and the unassigned
                // result is returned.
                if (LorlaRel.RTL.__Global.VarIsEmpty(val)) return result;

                if (fieldList.Count == 0) return result;
                fieldList.set_Values(i, val);
            }
            // Statistics are fetched by field and statistical name, with the same empty-value
            // rule.
            for (i = 0; i <= statList.Count - 1; i++)
            {
                val = LorlaRel.RTL.__Global.NullVar();
                if (getStatFun != null)
                    val = getStatFun(statList.get_Fields(i), statList.get_Names(i));
                if (LorlaRel.RTL.__Global.VarIsEmpty(val)) return result;
                if (statList.Count == 0) return result;
                statList.set_Values(i, val);
            }

            for (i = 0; i <= compiledList.Count - 1; i++)
            {
                item = compiledList[i];
                if (item.ItemType == T_SqlItemType.itOperator)
                {
                    // Short-circuits only while opBEG is the one operator on the stack, so the
                    // left side is already a single value: in "(a = 1) AND (b = 2)" a false left
                    // side returns false before the right side is computed. The top must be a
                    // value item with type code 2.
                    if (operatorStack.Count == 1)
                        if (LorlaRel.RTL.__Global.VarEqual(item.Value, __Global.Ord_SqlOperator(T_SqlOperator.opAND)))
                        {
                            i1 = !itemStack.IsEmpty();
                            if (i1) top = itemStack.Top();
                            if ((i1 && (top.ItemType == T_SqlItemType.itValue) &&
                                 LorlaRel.RTL.__Global.VarType(top.Value) == 2) &&
                                LorlaRel.RTL.__Global.VarEqual(top.Value, false))
                            {
                                result = false;
                                return result;
                            }
                        }
                        else if (LorlaRel.RTL.__Global.VarEqual(item.Value, __Global.Ord_SqlOperator(T_SqlOperator.opOR)))
                        {
                            // The same shortcut for OR returns true once a top-level true stands
                            // on the left.
                            i1 = !itemStack.IsEmpty();
                            if (i1) top = itemStack.Top();
                            if ((i1 && (top.ItemType == T_SqlItemType.itValue) &&
                                 LorlaRel.RTL.__Global.VarType(top.Value) == 2) &&
                                LorlaRel.RTL.__Global.VarEqual(top.Value, true))
                            {
                                result = true;
                                return result;
                            }
                        }
                    // Operator items hold their ordinal, cast back to the enum here.
                    doOperator((T_SqlOperator)(int)item.Value);
                }
                else if (item.ItemType == T_SqlItemType.itFunction)
                {
                    // A function item first settles pending operators as opFUNCTION, then goes on
                    // the item stack, where doFunction finds it beneath its arguments.
                    doOperator(T_SqlOperator.opFUNCTION);
                    storeItem(item);
                }
                else storeItem(item);
            }
            // opEND reduces everything down to opBEG.
            doOperator(T_SqlOperator.opEND);
            f = !itemStack.IsEmpty();
            if (f) result = resolve(itemStack.Top());
            return result;
        }


        #region Static Functions



        /// <summary>
        /// Current local date with the time part cleared; backs $today.
        /// </summary>
        internal static DateTime ccr()
        {
            DateTime result = System.DateTime.Now.Date;
            return result;
        }


        /// <summary>
        /// Current local date and time; backs $now.
        /// </summary>
        internal static DateTime ccs()
        {
            DateTime result = System.DateTime.Now;
            return result;
        }


        /// <summary>
        /// Tolerant equality: the tolerance is 1e-12 times the smaller magnitude, but never below
        /// 1e-12. For 1e6 and 1e6 + 1e-7 it is 1e-6, so they count as equal; for 0 and 1e-13 the
        /// floor of 1e-12 applies and they are equal too.
        /// </summary>
        internal static Boolean cct(Double _a, Double _b)
        {
            Double eps = Math.Max(Math.Min(Math.Abs(_a), Math.Abs(_b)) * 1E-12, 1E-12);
            bool result;
            if (_a > _b) result = _a - _b <= eps; else result = _b - _a <= eps;
            return result;
        }
        /// <summary>
        /// Three-way comparison on top of cct: 0 when near-equal, otherwise -1 or 1; -2 results
        /// when neither &lt; nor &gt; holds without near-equality, which happens when an operand is
        /// NaN.
        /// </summary>
        internal Int32 ccu(Double _a, Double _b)
        {
            Int32 result;
            if (cct(_a, _b)) result = 0;
            else if (_a < _b) result = -1;
            else if (_a > _b) result = 1;
            else result = -2;
            return result;
        }
        #endregion
    }
}
