/*
 * Checks, compacts and reformats text in a small statement language: each statement is a verb name
 * followed by a parenthesised list of numbers, and ';' starts a comment that runs to '\n'.
 * Validate, ToShortForm and ToPrettyForm each walk the text one character at a time through the
 * same state machine kept in _state and _back_state, so a statement left open at the end of one
 * call continues in the next. IsComplete tells whether the parser sits between statements, and
 * Reset puts it back there. Each method keeps its per-call data in a struct passed by ref to
 * static helpers, which reach back through that struct to change the parser's state. flag_loop is
 * shared by Validate and ToPrettyForm and marks FOR and END verbs.
 */
using System ;
namespace Internal {
/// <summary>
///   Parser for the symbol definition syntax.
/// </summary>
internal class LineSymbolParser
{
  /// <summary>
  /// This persists between calls, so multi-line input can be fed one line at a time.
  /// </summary>
  private LineSymbolParserState _state     ;
  /// <summary>
  /// This is the state to resume when a comment ends at '\n' or when the next call starts.
  /// </summary>
  private LineSymbolParserState _back_state;

  // flag which says that previous verb is FOR or END
  private bool flag_loop = false ;

  /// <summary>
  ///   Constructor.
  /// </summary>
  public LineSymbolParser()
  {
    Reset() ;
  }

  /// <summary>
  ///   Validate symbol definition string.
  /// </summary>
  /// <param name="text">input string</param>
  /// <param name="errorStart">index where error was encountered if any</param>
  /// <param name="errorLength">length of the erroneous part if any</param>
  /// <returns>True if string is valid</returns>
  public bool Validate( string text, ref int errorStart, ref int errorLength)
  {
    // All scanning data lives in st so the static helpers can update it by ref; the outer finally
    // copies the error span back to the caller even if scanning throws.
    ValidateState st ;
    int           last ;

    st = default(ValidateState);
    st._err_s = errorStart;
    st._err_l = errorLength;
    st.parser = this;
    try
    {
      st.res = true;
      st.anov = 0;
      // Validate clears flag_loop on every call. ToPrettyForm uses the same flag for FOR
      // indentation, so a Validate call between formatting calls drops that indentation.
      flag_loop = false;
      // A comment never carries over into a new call; the new text resumes in the state the
      // comment interrupted.
      if (_state == LineSymbolParserState._COMMENT)
        _state = _back_state;
      // After a failed call, the parser restarts between statements instead of staying stuck.
      if (_state == LineSymbolParserState._INVALID)
        _state = LineSymbolParserState._RET;

      st.sb = new System.Text.StringBuilder();

      try
      {
        st._err_s = 0;
        // Until an error narrows it, the span runs from index 0 to the last index of text.
        st._err_l = LorlaRel.RTL.__Global.StringLast(text);
        last = LorlaRel.RTL.__Global.StringLast(text);

        for (st.i = 0; st.i <= last; st.i++)
        {
          st.c = text[st.i];
          // By state: _RET skips whitespace between statements, _NORMAL collects the verb name,
          // _VERB follows '(', _NUMBER collects a number, _COORD sits between numbers, and _END
          // marks a statement that has just closed.
          switch (_state)
          {
            case LineSymbolParserState._NORMAL:
              switch (st.c)
              {
                case ';':
                  startComment(ref st);
                  break;

                case '\r':
                case '\n':
                case '\t':
                case ' ':
                case ')':
                  // A verb name may not contain whitespace or close before '('; "LINE (" fails at
                  // the space with start 0 and length 4.
                  raiseError(ref st);
                  break;

                case '(':
                  _state = LineSymbolParserState._VERB;
                  // checkVerb receives the name collected so far and sets how many numbers this
                  // statement needs.
                  checkVerb(ref st);
                  break;

                default:
                  appendChar(ref st);
                  break;
              }
              break;
            case LineSymbolParserState._COMMENT:
              switch (st.c)
              {
                case '\n':
                  _state = _back_state;
                  break;
              }
              break;
            case LineSymbolParserState._VERB:
              // The number count starts over for each statement.
              st.anov = 0;
              switch (st.c)
              {
                case ';':
                  startComment(ref st);
                  break;

                case ')':
                  // Only FOR and END may close with ')' straight after '('; any other verb gets a
                  // one-character error on the ')'.
                  if (flag_loop)
                  {
                    _state = LineSymbolParserState._RET;
                    flag_loop = false;
                  }
                  else
                  {
                    appendChar(ref st);
                    raiseError(ref st);
                    st._err_l = 1;
                  }
                  break;

                // A '?' as the first argument character is rejected with a one-character span.
                case '?':
                  appendChar(ref st);
                  raiseError(ref st);
                  st._err_l = 1;
                  break;

                case '\r':
                case '\n':
                case '\t':
                case ' ':
                  _state = LineSymbolParserState._COORD;
                  break;

                default:
                  _state = LineSymbolParserState._NUMBER;
                  appendChar(ref st);
                  break;
              }
              break;

            case LineSymbolParserState._NUMBER:
              switch (st.c)
              {
                // A sign ends the number before it and starts a new one, so "10-5" counts as two
                // numbers, 10 and -5.
                case '+':
                case '-':
                  checkNumber(ref st);
                  appendChar(ref st);
                  break;
                case ',':
                case '\r':
                case '\n':
                case '\t':
                case ' ':
                  _state = LineSymbolParserState._COORD;
                  checkNumber(ref st);
                  break;
                case ';':
                  startComment(ref st);
                  break;
                // A unit letter closes the number it follows; "15X" is checked as 15 with unit X,
                // and checkNumber rejects the letter for COLOR.
                case 'X':
                case 'T':
                case 'W':
                case 'S':
                case '%':
                case 'P':
                  appendChar(ref st);
                  _state = LineSymbolParserState._COORD;
                  checkNumber(ref st);
                  break;
                case ')':
                  _state = LineSymbolParserState._END;
                  // The final number is counted before the count check below.
                  checkNumber(ref st);
                  break;
                default:
                  appendChar(ref st);
                  break;
              }
              break;

            case LineSymbolParserState._RET:
              switch (st.c)
              {
                case ';':
                  startComment(ref st);
                  break;

                case '\r':
                case '\n':
                case '\t':
                case ' ':
                  break;

                default:
                  _state = LineSymbolParserState._NORMAL;
                  appendChar(ref st);
                  break;
              }
              break;

            case LineSymbolParserState._COORD:
              switch (st.c)
              {
                case ';':
                  startComment(ref st);
                  break;

                case '\r':
                case '\n':
                case '\t':
                case ' ':
                case ',':
                  break;

                case ')':
                  _state = LineSymbolParserState._END;
                  break;

                default:
                  _state = LineSymbolParserState._NUMBER;
                  appendChar(ref st);
                  break;
              }
              break;
          }

          // When a statement closes, its count is checked. COLOR (-3) takes 1 or 3 numbers and FOR
          // (-1) takes 0 or 1; exact verbs need exactly nov, and the rest need an even count of at
          // least nov. "D(1 2 3)" counts 3 against DRAW's minimum of 2, fails because 3 is odd,
          // and reports start 6 and length 1, the span of "3". The resulting _INVALID state
          // ignores every remaining character.
          if (_state == LineSymbolParserState._END)
          {
            _state = LineSymbolParserState._RET;
            if (st.nov == -3)
            {
              if (st.anov != 3 && st.anov != 1)
                raiseError(ref st);
            }
            else
              if (st.nov == -1)
              {
                if (st.anov != 1 && st.anov != 0)
                  raiseError(ref st);
              }
              else
                if (st.cnov)
                {
                  if (st.anov != st.nov)
                    raiseError(ref st);
                }
                else
                  if (st.anov < st.nov || (st.anov % 2) != 0)
                    raiseError(ref st);
          }
          else
            if (_state == LineSymbolParserState._INVALID)
              break;
        }// for

        // After the last character, a verb name still lacking '(' is an error spanning the name:
        // "LINE" gives start 0 and length 4. A pending number is flushed and counted, leaving the
        // statement open for the next call.
        if (_state != LineSymbolParserState._INVALID)
        {
          switch (_state)
          {
            case LineSymbolParserState._NORMAL:
              raiseError(ref st);
              break;

            case LineSymbolParserState._NUMBER:
              _state = LineSymbolParserState._COORD;
              checkNumber(ref st);
              break;
          }
        }
      }
      finally
      {
        object tmpSb = st.sb; LorlaRel.RTL.__Global.FreeObject(ref tmpSb); st.sb = (System.Text.StringBuilder)tmpSb;
      }
      return st.res;
    }
    finally
    {
      errorStart = st._err_s;
      errorLength = st._err_l;
    }
  }// Validate

  /// <summary>
  ///   Convert symbol definition into its compact form.
  /// </summary>
  /// <param name="text">input string</param>
  /// <returns>compact string</returns>
  public string ToShortForm( string text)
  {
    // Each statement's text from '(' to ')' is kept as typed, argument spacing and comments
    // included, and the verb name is replaced by its one-letter form. Whitespace between
    // statements is dropped, so "MOVE(10 20) DRAW(1 2 3 4)" becomes "M(10 20)D(1 2 3 4)". Nothing
    // is validated, and an unknown verb name is dropped while its arguments stay.
    string result = "";
    #region local vars
    int     i       ;
    int     last    ;
    ShortFormState st ;
    #endregion

    st = default(ShortFormState);
    st.parser = this;

    if (_state == LineSymbolParserState._COMMENT)
      _state = _back_state;

    st.sb = new System.Text.StringBuilder();
    st.sbres = new System.Text.StringBuilder();

    try
    {
      last = LorlaRel.RTL.__Global.StringLast(text);
      for (i = 0; i <= last; i++)
      {
        st.c = text[i];

        // Fewer states are used here: _VERB moves straight to _COORD, and numbers are not
        // inspected.
        switch (_state)
        {
          case LineSymbolParserState._NORMAL:
            switch (st.c)
            {
              case ';':
                shortStartComment(ref st);
                break;

              case '(':
                _state = LineSymbolParserState._VERB;
                shortVerb(ref st);
                break;

              default:
                shortAppendChar(ref st);
                break;
            }
            break;
          case LineSymbolParserState._COMMENT:
            switch (st.c)
            {
              case '\n':
                _state = _back_state;
                break;
            }
            break;
          case LineSymbolParserState._VERB:
            switch (st.c)
            {
              case ';':
                shortStartComment(ref st);
                break;

              case ')':
                _state = LineSymbolParserState._END;
                break;

              default:
                _state = LineSymbolParserState._COORD;
                break;
            }
            break;

          case LineSymbolParserState._RET:
            switch (st.c)
            {
              case ';':
                shortStartComment(ref st);
                break;

              case '\r':
              case '\n':
              case '\t':
              case ' ':
                break;

              default:
                _state = LineSymbolParserState._NORMAL;
                shortAppendChar(ref st);
                break;
            }
            break;

          case LineSymbolParserState._COORD:
            switch (st.c)
            {
              case ';':
                shortStartComment(ref st);
                break;

              case ')':
                _state = LineSymbolParserState._END;
                break;
            }
            break;
        }// switch

        // Characters read while collecting a verb name stay out of the result, and whitespace
        // between statements is dropped; everything else from '(' onward is copied.
        if (_state != LineSymbolParserState._NORMAL)
        {
          if (_state == LineSymbolParserState._RET)
          {
            switch (st.c)
            {
              case '\r':
              case '\n':
              case '\t':
              case ' ':
                break;
              default:
                st.sbres.Append(st.c);
                break;
            }
          }
          else
            st.sbres.Append(st.c);
        }

        // The closing ')' has already been copied; the parser returns to between statements.
        if (_state == LineSymbolParserState._END)
          _state = LineSymbolParserState._RET;
      }// for

      result = st.sbres.ToString();
    }
    finally
    {
      object tmpSbres = st.sbres; LorlaRel.RTL.__Global.FreeObject(ref tmpSbres); st.sbres = (System.Text.StringBuilder)tmpSbres;
      object tmpSb = st.sb; LorlaRel.RTL.__Global.FreeObject(ref tmpSb); st.sb = (System.Text.StringBuilder)tmpSb;
    }
    return result;
  }// ToShortForm

  /// <summary>
  ///   Convert symbol definition into pretty formatted form with full verbs.
  /// </summary>
  /// <param name="text">input string</param>
  /// <returns>formatted string</returns>
  public string ToPrettyForm( string text)
  {
    // Each statement is written as its full verb name, its text from '(' to ')' as typed, and
    // "\r\n". Statements between FOR and END are indented two spaces; flag_loop is not reset here,
    // so indentation carries across calls. "F(3)L(5)E()" gives "FOR(3)\r\n  LINE(5)\r\nEND()\r\n".
    string result = "";
    #region local vars
    int     i       ;
    int     last    ;
    PrettyFormState st ;
    #endregion

    st = default(PrettyFormState);
    st.parser = this;

    if (_state == LineSymbolParserState._COMMENT)
      _state = _back_state;

    st.sb = new System.Text.StringBuilder();
    st.sbres = new System.Text.StringBuilder();

    try
    {
      last = LorlaRel.RTL.__Global.StringLast(text);
      for (i = 0; i <= last; i++)
      {
        st.c = text[i];

        switch (_state)
        {
          case LineSymbolParserState._NORMAL:
            switch (st.c)
            {
              case ';':
                prettyStartComment(ref st);
                break;

              case '(':
                _state = LineSymbolParserState._VERB;
                prettyVerb(ref st);
                break;

              default:
                prettyAppendChar(ref st);
                break;
            }
            break;
          case LineSymbolParserState._COMMENT:
            switch (st.c)
            {
              case '\n':
                _state = _back_state;
                break;
            }
            break;
          case LineSymbolParserState._VERB:
            switch (st.c)
            {
              case ';':
                prettyStartComment(ref st);
                break;

              case ')':
                _state = LineSymbolParserState._END;
                break;

              default:
                _state = LineSymbolParserState._COORD;
                break;
            }
            break;

          case LineSymbolParserState._RET:
            switch (st.c)
            {
              case ';':
                prettyStartComment(ref st);
                break;

              case '\r':
              case '\n':
              case '\t':
              case ' ':
              // A '&' between statements is dropped along with whitespace.
              case '&':
                break;

              default:
                _state = LineSymbolParserState._NORMAL;
                prettyAppendChar(ref st);
                break;
            }
            break;

          case LineSymbolParserState._COORD:
            switch (st.c)
            {
              case ';':
                prettyStartComment(ref st);
                break;

              case ')':
                _state = LineSymbolParserState._END;
                break;
            }
            break;
        }// switch

        // Characters in _NORMAL build the verb name and those left in _RET are separators, so
        // neither is copied; the closing ')' is copied before the line break.
        if ((_state != LineSymbolParserState._NORMAL) && (_state != LineSymbolParserState._RET))
          st.sbres.Append(st.c);
        if (_state == LineSymbolParserState._END)
        {
          st.sbres.Append("\r\n");
          _state = LineSymbolParserState._RET;
        }
      }// for

      result = st.sbres.ToString();
    }
    finally
    {
      object tmpSbres = st.sbres; LorlaRel.RTL.__Global.FreeObject(ref tmpSbres); st.sbres = (System.Text.StringBuilder)tmpSbres;
      object tmpSb = st.sb; LorlaRel.RTL.__Global.FreeObject(ref tmpSb); st.sb = (System.Text.StringBuilder)tmpSb;
    }
    return result;
  }// ToPrettyForm


  /// <summary>
  ///   True if parser stands between statements.
  /// </summary>
  /// <returns>True if complete</returns>
  public bool IsComplete()
  {
    // A comment that began between statements still counts as complete, because it ends back in
    // _RET.
    bool result = ((_state == LineSymbolParserState._RET) || ((_state == LineSymbolParserState._COMMENT) && (_back_state == LineSymbolParserState._RET)));
    return result;
  }// IsComplete

  /// <summary>
  ///   Reset internal status.
  /// </summary>
  public void Reset()
  {
    // Any partly read statement is abandoned, and FOR/END tracking is cleared.
    _state = LineSymbolParserState._RET;
    _back_state = LineSymbolParserState._RET;
    flag_loop = false;
  }// Reset

#region procedures and functions

  #region Validate

  internal static void appendChar( ref LineSymbolParser.ValidateState a)
  {
    // The first character of a token records its index, so a later error spans from the token's
    // start to the current index.
    if (a.sb.Length == 0)
      a._err_s = a.i;

    a.sb.Append(a.c);
  }

  internal static void raiseError( ref LineSymbolParser.ValidateState a)
  {
    a.res = false;
    // The error length runs from the token's start to the current index, so a token starting at 2
    // that fails at 5 gives length 3. Switching to _INVALID stops the scan.
    a._err_l = a.i - a._err_s;
    a.parser._state = LineSymbolParserState._INVALID;
  }

  internal static void startComment( ref LineSymbolParser.ValidateState a)
  {
    // This remembers the interrupted state so '\n' can resume it; a comment inside an argument
    // list therefore keeps the statement open.
    a.parser._back_state = a.parser._state;
    a.parser._state = LineSymbolParserState._COMMENT;
  }

  internal static void checkVerb( ref LineSymbolParser.ValidateState a)
  {
    // Each verb has a long name and a one-letter name. nov is the count rule: positive with cnov
    // set means exactly that many numbers, positive without cnov means an even count of at least
    // that many, -1 means 0 or 1, and -3 means 1 or 3. unt allows unit suffixes and is cleared
    // only for COLOR. An unknown name raises an error spanning it, so "XYZ(" gives length 3.
    a.tmp = a.sb.ToString();
    a.sb.Clear();
    a.unt = true;
    a.ok = false;

    // GOTO
    a.ok = a.tmp == "GOTO" ? true : a.ok;
    a.ok = a.tmp == "G" ? true : a.ok;

    if (a.ok)
    {
      a.nov = 1;
      a.cnov = true;
      return;
    }


    // MOVE
    a.ok = a.tmp == "MOVE" ? true : a.ok;
    a.ok = a.tmp == "M" ? true : a.ok;

    if (a.ok)
    {
      a.nov = 2;
      a.cnov = true;
      return;
    }

    // FOR
    a.ok = a.tmp == "FOR" ? true : a.ok;
    a.ok = a.tmp == "F" ? true : a.ok;

    if (a.ok)
    {
      a.nov = -1;
      a.cnov = false;
      // FOR and END set flag_loop, which lets an empty "()" close the statement.
      a.parser.flag_loop = true;
      return;
    }

    // END
    a.ok = a.tmp == "END" ? true : a.ok;
    a.ok = a.tmp == "E" ? true : a.ok;

    if (a.ok)
    {
      a.nov = 0;
      a.cnov = true;
      a.parser.flag_loop = true;
      return;
    }

    // DRAW
    a.ok = a.tmp == "DRAW" ? true : a.ok;
    a.ok = a.tmp == "D" ? true : a.ok;

    if (a.ok)
    {
      a.nov = 2;
      a.cnov = false;
      return;
    }

    // LINE
    a.ok = a.tmp == "LINE" ? true : a.ok;
    a.ok = a.tmp == "L" ? true : a.ok;

    if (a.ok)
    {
      a.nov = 1;
      a.cnov = true;
      return;
    }

    // OUTLINE
    a.ok = a.tmp == "OUTLINE" ? true : a.ok;
    a.ok = a.tmp == "O" ? true : a.ok;

    if (a.ok)
    {
      a.nov = 4;
      a.cnov = false;
      return;
    }

    // FILL
    a.ok = a.tmp == "FILL" ? true : a.ok;
    // FILL's one-letter name is "I", because FOR already uses "F".
    a.ok = a.tmp == "I" ? true : a.ok;
    if (a.ok)
    {
      a.nov = 6;
      a.cnov = false;
      return;
    }

    // WIDTH
    a.ok = a.tmp == "WIDTH" ? true : a.ok;
    a.ok = a.tmp == "W" ? true : a.ok;

    if (a.ok)
    {
      a.nov = 1;
      a.cnov = true;
      return;
    }

    // COLOR
    a.ok = a.tmp == "COLOR" ? true : a.ok;
    a.ok = a.tmp == "C" ? true : a.ok;

    if (a.ok)
    {
      a.nov = -3;
      a.cnov = false;
      a.unt = false;
      return;
    }

    if (!a.ok)
      raiseError(ref a);

  }

  internal static void checkNumber( ref LineSymbolParser.ValidateState a)
  {
    // An empty buffer is ignored and not counted.
    if (a.sb.Length == 0)
      return;

    a.tmp = a.sb.ToString();
    a.sb.Clear();

    // A number must start with a digit or a sign.
    char ch = a.tmp[0];

    a.ok = false;
    if ((ch >= '0' && ch <= '9') ||
        ch == '+' || ch == '-')
    {
      a.ok = true;
    }

    if (!a.ok)
    {
      raiseError(ref a);
      return;
    }

    int _l, _i = 0;

    ch = a.tmp[LorlaRel.RTL.__Global.StringLast(a.tmp)];

    bool unts = false;
    _l = LorlaRel.RTL.__Global.Length(a.tmp); a.ok = false;
    // It must end with a digit, or with X, T, W, S, % or P when units are allowed. A unit shortens
    // the length so the copy parsed below leaves it out.
    if (ch >= '0' && ch <= '9')
    {
      a.ok = true;
    }
    else
    if (ch == 'X' || ch == 'T' || ch == 'W' ||
        ch == 'S' || ch == '%' || ch == 'P')
    {
      unts = true;
      a.ok = a.unt;
      _l--;
    }

    if (!a.ok)
    {
      raiseError(ref a);
      if (unts)
        a._err_l += 1;
      return;
    }

    a.tmp = LorlaRel.RTL.__Global.Copy(a.tmp, 0, _l);
    // Values that are not whole numbers fail here: "1.5" passes the first- and last-character
    // tests but not the parse.
    if (!LorlaRel.RTL.__Global.TryStrToInt(a.tmp, out _i))
      raiseError(ref a);

    // This count is compared against nov when the statement closes.
    a.anov++;
  }
#endregion

  #region ToShortForm
  internal static void shortAppendChar( ref LineSymbolParser.ShortFormState a)
  {
    a.sb.Append(a.c);
  }

  internal static void shortStartComment( ref LineSymbolParser.ShortFormState a)
  {
    a.parser._back_state = a.parser._state;
    a.parser._state = LineSymbolParserState._COMMENT;
  }

  internal static void shortVerb( ref LineSymbolParser.ShortFormState a)
  {
    // The one-letter form of the collected name is appended to the result; an unknown name adds
    // nothing and raises no error.
    a.tmp = a.sb.ToString();
    a.sb.Clear();

    a.ok = false;

    // GOTO
    a.ok = a.tmp == "GOTO" ? true : a.ok;
    a.ok = a.tmp == "G" ? true : a.ok;

    if (a.ok)
    {
      a.sbres.Append("G");
      return;
    }

    // MOVE
    a.ok = a.tmp == "MOVE" ? true : a.ok;
    a.ok = a.tmp == "M" ? true : a.ok;

    if (a.ok)
    {
      a.sbres.Append("M");
      return;
    }

    // FOR
    a.ok = a.tmp == "FOR" ? true : a.ok;
    a.ok = a.tmp == "F" ? true : a.ok;

    if (a.ok)
    {
      a.sbres.Append("F");
      return;
    }

    // END
    a.ok = a.tmp == "END" ? true : a.ok;
    a.ok = a.tmp == "E" ? true : a.ok;

    if (a.ok)
    {
      a.sbres.Append("E");
      return;
    }

    // DRAW
    a.ok = a.tmp == "DRAW" ? true : a.ok;
    a.ok = a.tmp == "D" ? true : a.ok;

    if (a.ok)
    {
      a.sbres.Append("D");
      return;
    }

    // LINE
    a.ok = a.tmp == "LINE" ? true : a.ok;
    a.ok = a.tmp == "L" ? true : a.ok;

    if (a.ok)
    {
      a.sbres.Append("L");
      return;
    }

    // OUTLINE
    a.ok = a.tmp == "OUTLINE" ? true : a.ok;
    a.ok = a.tmp == "O" ? true : a.ok;

    if (a.ok)
    {
      a.sbres.Append("O");
      return;
    }


    // FILL
    a.ok = a.tmp == "FILL" ? true : a.ok;
    a.ok = a.tmp == "I" ? true : a.ok;

    if (a.ok)
    {
      a.sbres.Append("I");
      return;
    }

    // WIDTH
    a.ok = a.tmp == "WIDTH" ? true : a.ok;
    a.ok = a.tmp == "W" ? true : a.ok;

    if (a.ok)
    {
      a.sbres.Append("W");
      return;
    }

    // COLOR
    a.ok = a.tmp == "COLOR" ? true : a.ok;
    a.ok = a.tmp == "C" ? true : a.ok;

    if (a.ok)
    {
      a.sbres.Append("C");
      return;
    }
  }
  #endregion
  #region ToPrettyForm
  internal static void prettyAppendChar( ref LineSymbolParser.PrettyFormState a)
  {
    a.sb.Append(a.c);
  }

  internal static void prettyStartComment( ref LineSymbolParser.PrettyFormState a)
  {
    a.parser._back_state = a.parser._state;
    a.parser._state = LineSymbolParserState._COMMENT;
  }

  internal static void prettyAppend( ref LineSymbolParser.PrettyFormState a, string b)
  {
    // The indent depends on flag_loop at the moment of the call, which is why prettyVerb prints
    // FOR before setting the flag and clears it before printing END.
    if (a.parser.flag_loop)
      a.sbres.Append("  ");
    a.sbres.Append(b);
  }

  internal static void prettyVerb( ref LineSymbolParser.PrettyFormState a)
  {
    // The collected name is matched against the same long and one-letter names as checkVerb and
    // written out in its long form.
    a.tmp = a.sb.ToString();
    a.sb.Clear();

    a.ok = false;

    // GOTO
    a.ok = a.tmp == "GOTO" ? true : a.ok;
    a.ok = a.tmp == "G" ? true : a.ok;

    if (a.ok)
    {
      prettyAppend(ref a, "GOTO");
      return;
    }

    // MOVE
    a.ok = a.tmp == "MOVE" ? true : a.ok;
    a.ok = a.tmp == "M" ? true : a.ok;

    if (a.ok)
    {
      prettyAppend(ref a, "MOVE");
      return;
    }

    // FOR
    a.ok = a.tmp == "FOR" ? true : a.ok;
    a.ok = a.tmp == "F" ? true : a.ok;

    if (a.ok)
    {
      prettyAppend(ref a, "FOR");
      a.parser.flag_loop = true;
      return;
    }

    // END
    a.ok = a.tmp == "END" ? true : a.ok;
    a.ok = a.tmp == "E" ? true : a.ok;

    if (a.ok)
    {
      a.parser.flag_loop = false;
      prettyAppend(ref a, "END");
      return;
    }

    // DRAW
    a.ok = a.tmp == "DRAW" ? true : a.ok;
    a.ok = a.tmp == "D" ? true : a.ok;

    if (a.ok)
    {
      prettyAppend(ref a, "DRAW");
      return;
    }

    // LINE
    a.ok = a.tmp == "LINE" ? true : a.ok;
    a.ok = a.tmp == "L" ? true : a.ok;

    if (a.ok)
    {
      prettyAppend(ref a, "LINE");
      return;
    }

    // OUTLINE
    a.ok = a.tmp == "OUTLINE" ? true : a.ok;
    a.ok = a.tmp == "O" ? true : a.ok;

    if (a.ok)
    {
      prettyAppend(ref a, "OUTLINE");
      return;
    }

    // FILL
    a.ok = a.tmp == "FILL" ? true : a.ok;
    a.ok = a.tmp == "I" ? true : a.ok;

    if (a.ok)
    {
      prettyAppend(ref a, "FILL");
      return;
    }


    // WIDTH
    a.ok = a.tmp == "WIDTH" ? true : a.ok;
    a.ok = a.tmp == "W" ? true : a.ok;

    if (a.ok)
    {
      prettyAppend(ref a, "WIDTH");
      return;
    }

    // COLOR
    a.ok = a.tmp == "COLOR" ? true : a.ok;
    a.ok = a.tmp == "C" ? true : a.ok;

    if (a.ok)
    {
      prettyAppend(ref a, "COLOR");
      return;
    }
  }

#endregion
#endregion
/// <summary>
/// This is scan data for one Validate call, passed by ref so helper updates reach the loop. sb is
/// the current token and _err_s/_err_l the error span. nov and cnov hold the count rule from
/// checkVerb, anov holds the numbers counted so far, and unt says whether unit suffixes are
/// allowed.
/// </summary>
internal struct ValidateState
{
  public System.Text.StringBuilder sb;
  public int _err_s;
  public int i;
  public char c;
  public bool res;
  public int _err_l;
  public LineSymbolParser parser;

  public string tmp;
  public bool unt;
  public bool ok;
  public int nov;
  public bool cnov;
  public int anov;
}

/// <summary>
/// sb holds the verb name being read and sbres the compact output.
/// </summary>
internal struct ShortFormState
{
  public System.Text.StringBuilder sb;
  public char c;
  public LineSymbolParser parser;

  public string tmp;
  public bool ok;

  public System.Text.StringBuilder sbres;
}

/// <summary>
/// sb holds the verb name being read and sbres the formatted output.
/// </summary>
internal struct PrettyFormState
{
  public System.Text.StringBuilder sb;
  public char c;
  public LineSymbolParser parser;

  public System.Text.StringBuilder sbres;
  public string tmp;
  public bool ok;
}

}// end of class
}// namespace
