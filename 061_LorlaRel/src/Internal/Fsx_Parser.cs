/*
 * Parses an expression with comparisons, LIKE, IN, BETWEEN, IS [NOT] NULL, AND/OR/NOT, arithmetic,
 * function calls, $-literals and names accepted by isStat into a flat token list, and then
 * evaluates that list against one object at a time. parse scans the text once and dispatches on
 * the current character to the lexical* methods. These append elements to parserStack and register
 * variables, constants, LIKE patterns and function indexes in their tables. execute must follow
 * parse: it fills variable values through OnFieldLookup or OnBindValue/OnExtFun and constant
 * values through OnStatFun, then replays parserStack. During the replay it pushes operands onto
 * stack and hands operators to processFun, which orders them on opStack by their FunctionOrd
 * ordinal and applies them through the *Fun methods. The token list and tables stay in the fields
 * between calls, so one parse serves any number of execute calls.
 */
using DRAROVEL_Object = LorlaRel.RTL.DRAROVEL_Object;
namespace Internal
{
  using System;
  using System.Text;

  using LorlaRel.RENNORIX;

  using Rtl = LorlaRel.RTL.__Global;
  using Rennorix = LorlaRel.RENNORIX.__Global;
  using TVariantRelationship = LorlaRel.RTL.TVariantRelationship;

  /// <summary>
  /// Owns all its lists and stacks and releases them in doDestroy; parse and execute both clear the
  /// shared stacks on entry, and parse also clears the tables, except funcs.
  /// </summary>
  internal class Fsx_Parser : DRAROVEL_Object
  {
      /// <summary>
      /// Name accepted by isStat that waits for the next word, which becomes its constant's
      /// parameter; if an operator or the end of input comes first, the name is pushed as a
      /// variable instead.
      /// </summary>
      private string StatName;
      /// <summary>
      /// Name found in funcs that waits for a following '(' to become a Collection element; any
      /// other word, an operator or the end of input pushes it as a variable instead.
      /// </summary>
      private string FunName;
      /// <summary>
      /// Set by LIKE so that the next string literal is stored as a pattern; parse clears it after
      /// every string literal.
      /// </summary>
      private bool InLike;
      /// <summary>
      /// True where the next token should be an operand (at the start, after an operator, '(' or
      /// ','); lexicalFun uses it to read '+' and '-' as unary. Number and string literals, plain
      /// names and ')' clear it.
      /// </summary>
      private bool ExpectOperand;
      /// <summary>
      /// Source text and read cursor shared by getChar, getNChar and eof; when lexing throws, parse
      /// returns PosTrimExpr as the failing position.
      /// </summary>
      private string TrimExpr;
      private int PosTrimExpr;
      /// <summary>
      /// Flat token list built by parse, starting with a START element, and replayed in order by
      /// execute.
      /// </summary>
      private Fsx_ParserStack parserStack;
      /// <summary>
      /// Variable table; elements keep the index returned by addVar, and doExec reads the value
      /// that execute stored at that index.
      /// </summary>
      private Fsx_VariablesList vars;
      /// <summary>
      /// Constants made from an isStat name and its parameter word; execute asks OnStatFun for each
      /// value.
      /// </summary>
      private Fsx_ConstsList consts;
      /// <summary>
      /// Known function names; parse does not clear this table, so indexes stored in Collection
      /// elements stay valid.
      /// </summary>
      private Fsx_FunctionsList funcs;
      /// <summary>
      /// Patterns registered for string literals that follow LIKE, looked up by index in likeFun.
      /// </summary>
      private Fsx_LikeList likes;
      /// <summary>
      /// Operand stack used while execute runs; each applied operator pushes its result back as a
      /// value, and the top after STOP is the result.
      /// </summary>
      private Fsx_Stack stack;
      /// <summary>
      /// Pending operators, with START at the bottom and LPARENT as a barrier; logicalFun also
      /// checks it to tell the AND of a BETWEEN range from a logical AND.
      /// </summary>
      private Fsx_OperatorStack opStack;
      /// <summary>
      /// Scratch stack used by inFun to reverse the IN list, so that items are tested in written
      /// order.
      /// </summary>
      private Fsx_Stack inStack;
      /// <summary>
      /// Ten-slot argument buffer reused by callFun for every call; the constructor sizes it.
      /// </summary>
      private object[] Args;
      /// <summary>
      /// When set, execute uses it for every variable, passing the shape's Uid (or -1 for a null
      /// object) and the variable name.
      /// </summary>
      internal DRAROVEL_SqlQueryFieldFun OnFieldLookup;
      /// <summary>
      /// Maps a variable name and a cursor to an index; it is given to addVar and, while
      /// OnFieldLookup is unset, called for variables whose index is still negative.
      /// </summary>
      internal DRAROVEL_SqlQueryBindFun OnBindValue;
      /// <summary>
      /// While OnFieldLookup is unset, reads a variable's value from the object, the bound index
      /// and the cursor.
      /// </summary>
      internal DRAROVEL_SqlQueryFieldBindFun OnExtFun;
      /// <summary>
      /// Supplies each constant's value from the stat name and its parameter.
      /// </summary>
      internal DRAROVEL_SqlQueryStatFun OnStatFun;

      /// <summary>
      /// Registers the literal in likes and wraps the returned index as a Pattern element, which
      /// likeFun later resolves.
      /// </summary>
      internal Fsx_Element makeLike(      string _name )
      {
         Fsx_Element result = new Fsx_Element( Fsx_ItemType.Pattern, likes.add( _name ) ) ;
         return result;
      }

      /// <summary>
      /// Registers the name in vars together with OnBindValue and wraps the returned index as a
      /// Variable element; execute fills in its value later.
      /// </summary>
      internal Fsx_Element makeVar(      string _name )
      {
         Fsx_Element result = new Fsx_Element( Fsx_ItemType.Variable, vars.addVar( _name, OnBindValue ) ) ;
         return result;
      }

      /// <summary>
      /// Registers a constant for the pending stat name and the word after it; doExec later reads
      /// its value through the returned index.
      /// </summary>
      internal Fsx_Element makeConst(      string _stat,       string _name )
      {
         Fsx_Element result = new Fsx_Element( Fsx_ItemType.Constant, consts.addConst( _stat, _name ) ) ;
         return result;
      }

      /// <summary>
      /// Wraps the function's index as a Collection element; callFun uses it both to find the
      /// function and as the marker where that call's arguments end.
      /// </summary>
      internal Fsx_Element makeFunction(      string _name )
      {
         Fsx_Element result = new Fsx_Element( Fsx_ItemType.Collection, funcs.indexOf( _name ) ) ;
         return result;
      }

      /// <summary>
      /// Wraps a literal directly; doExec returns it unchanged.
      /// </summary>
      internal Fsx_Element makeVal(      object _val )
      {
         Fsx_Element result = new Fsx_Element( Fsx_ItemType.Value, _val ) ;
         return result;
      }

      /// <summary>
      /// Peeks at the cursor without moving it; callers test eof first, because reading at the end
      /// would index past the string.
      /// </summary>
      internal char getChar()
      {
         char result = TrimExpr[ PosTrimExpr ];
         return result;
      }

      /// <summary>
      /// Returns the current character and moves past it.
      /// </summary>
      internal char getNChar()
      {
         char result = getChar();
         PosTrimExpr++;
         return result;
      }

      /// <summary>
      /// True once the cursor has passed the last index that Rtl.StringLast reports for the text.
      /// </summary>
      internal bool eof()
      {
         bool result = PosTrimExpr > Rtl.StringLast( TrimExpr );
         return result;
      }

      /// <summary>
      /// Reads one word-like token: a name in double quotes or brackets, or a bare word. The bare
      /// word is then classified as a keyword, function name, stat name, variable or constant.
      /// </summary>
      internal void lexicalAnalyzer()
      {
         char c ;
         string s ;
         bool found ;
         bool hasPrev ;
         bool hasLast ;
         Fsx_Element prev = null ;
         Fsx_Element last = null ;
         StringBuilder sb = new StringBuilder() ;
         try
         {
           // A plain operand clears the flag; the keyword branches below set it again.
           ExpectOperand = false;
           // The "Name" form takes every character up to the next double quote as a variable name,
           // so a name may contain spaces or operator characters.
           if( getChar()=='"' )
           {
             getNChar() ;
             sb.Length = 0 ;
             c = '\0';
             while( !eof() )
             {
               c = getNChar() ;
               if( c=='"' ) break;
               sb.Append( c ) ;
             }
             // Calls Rtl.Abort when the input ran out before the closing quote (c is then not '"')
             // or when the name is empty, as in "".
             if( ( c!='"' ) || ( sb.Length<=0 ) )
             {
               Rtl.Abort();
             }

             s = sb.ToString() ;
             parserStack.push( makeVar( s ) );
           }
           else if( getChar()=='[' )
           {
             getNChar() ;
             sb.Length = 0 ;
             c = '\0';
             while( !eof() )
             {
               c = getNChar() ;
               if( c==']' ) break;
               sb.Append( c ) ;
             }
             if( ( c!=']' ) || ( sb.Length<=0 ) )
             {
               Rtl.Abort();
             }

             s = sb.ToString() ;
             parserStack.push( makeVar( s ) );
           }
           else
           {
             sb.Length = 0 ;
             // The first character is always taken, which is how a non-ASCII start gets through.
             // After that, an ASCII character outside letters, digits and # $ . @ _ ends the word,
             // while characters of 128 and above are kept. Example: a.b_1=2 yields a.b_1 and stops
             // at '='.
             bool first = true;
             while( !eof() )
             {
               c = getChar() ;
               if( !first && ( c<128 ) &&
                   !( ( c=='#' ) || ( c=='$' ) || ( c=='.' ) || ( c=='@' ) || ( c=='_' ) ||
                      ( ( c>='A' ) && ( c<='Z' ) ) ||
                      ( ( c>='a' ) && ( c<='z' ) ) ||
                      ( ( c>='0' ) && ( c<='9' ) ) ) )
                 break;
               sb.Append( getNChar() ) ;
               first = false;
             }

             s = sb.ToString() ;
             // A pending function name that is not followed by '(' is a plain variable.
             if( !Rtl.IsStringEmpty( FunName ) )
             {
               parserStack.push( makeVar( FunName ) );
               FunName = "" ;
             }

             if( Rtl.CompareText( s, "AND" )==0 )
             {
               parserStack.pushFun( Fsx_FunctionType.AND );
               ExpectOperand = true;
             }
             else if( Rtl.CompareText( s, "OR" )==0 )
             {
               parserStack.pushFun( Fsx_FunctionType.OR );
               ExpectOperand = true;
             }
             else if( Rtl.CompareText( s, "NOT" )==0 )
             {
               // NOT NOT cancels out: when NOT is already the last element it is removed instead
               // of stacking a second one, so NOT NOT x reads as x.
               found = false;
               if( !parserStack.empty() )
               {
                 last = parserStack.top() ;
                 if( ( last.type==Fsx_ItemType.Function ) &&
                     Rtl.VarEqual( last.value, Rennorix.FunctionOrd( Fsx_FunctionType.NOT ) ) )
                 {
                   found = true;
                 }
               }

               if( found )
               {
                 parserStack.pop();
               }
               else
               {
                 parserStack.pushFun( Fsx_FunctionType.NOT );
               }

               ExpectOperand = true;
             }
             else if( Rtl.CompareText( s, "FALSE" )==0 )
             {
               parserStack.push( makeVal( false ) );
               ExpectOperand = true;
             }
             else if( Rtl.CompareText( s, "TRUE" )==0 )
             {
               parserStack.push( makeVal( true ) );
               ExpectOperand = true;
             }
             else if( Rtl.CompareText( s, "LIKE" )==0 )
             {
               // The string literal that follows becomes a pattern; parse resets InLike after that
               // literal.
               parserStack.pushFun( Fsx_FunctionType.SQL_LIKE );
               InLike = true;
               ExpectOperand = true;
             }
             else if( Rtl.CompareText( s, "BETWEEN" )==0 )
             {
               parserStack.pushFun( Fsx_FunctionType.BETWEEN );
               ExpectOperand = true;
             }
             else if( Rtl.CompareText( s, "IN" )==0 )
             {
               parserStack.pushFun( Fsx_FunctionType.SQL_IN );
               ExpectOperand = true;
             }
             else if( Rtl.CompareText( s, "IS" )==0 )
             {
               parserStack.pushFun( Fsx_FunctionType.SQL_IS );
               ExpectOperand = true;
             }
             else if( Rtl.CompareText( s, "NULL" )==0 )
             {
               // NULL looks back at the last two elements to merge IS NULL and IS NOT NULL into
               // single postfix operators. Example: for x IS NOT NULL the list ends [x, SQL_IS,
               // NOT], and both are replaced, giving [x, SQL_IS_NOT_NULL]. Without a preceding IS,
               // as in x = NULL, NULL is pushed as a null value.
               hasPrev = false;
               hasLast = false;
               if( parserStack.Count>=2 )
               {
                 prev = parserStack[ parserStack.Count - 2 ] ;
                 hasPrev = true;
                 last = parserStack[ parserStack.Count - 1 ] ;
                 hasLast = true;
               }
               else if( parserStack.Count>=1 )
               {
                 last = parserStack[ parserStack.Count - 1 ] ;
                 hasLast = true;
               }

               if( hasPrev &&
                   ( prev.type==Fsx_ItemType.Function ) &&
                   Rtl.VarEqual( prev.value, Rennorix.FunctionOrd( Fsx_FunctionType.SQL_IS ) ) &&
                   hasLast &&
                   ( last.type==Fsx_ItemType.Function ) &&
                   Rtl.VarEqual( last.value, Rennorix.FunctionOrd( Fsx_FunctionType.NOT ) ) )
               {
                 parserStack.pop();
                 parserStack.pop();
                 parserStack.pushFun( Fsx_FunctionType.SQL_IS_NOT_NULL );
               }
               else if( hasLast &&
                        ( last.type==Fsx_ItemType.Function ) &&
                        Rtl.VarEqual( last.value, Rennorix.FunctionOrd( Fsx_FunctionType.SQL_IS ) ) )
               {
                 parserStack.pop();
                 parserStack.pushFun( Fsx_FunctionType.SQL_IS_NULL );
               }
               else
               {
                 parserStack.push( makeVal( Rtl.NullVar() ) );
               }

               ExpectOperand = true;
             }
             else if( funcs.exists( s ) )
             {
               FunName = s ;
               ExpectOperand = true;
             }
             else if( Rtl.IsStringEmpty( StatName ) && isStat( s ) )
             {
               StatName = s;
               ExpectOperand = true;
             }
             else
             {
               // With no pending stat name the word is a variable; otherwise it becomes a constant
               // for StatName with the word as parameter, so SUM Price gives a constant (SUM,
               // Price).
               if( Rtl.IsStringEmpty( StatName ) )
               {
                 parserStack.push( makeVar( s ) );
               }
               else
               {
                 parserStack.push( makeConst( StatName, s ) );
                 ExpectOperand = true;
               }

               StatName = "";
             }
           }
         }
         finally
         {
           // Releases the builder on every path, including when lexing stops through an exception.
           object obj = sb ;
           Rtl.FreeObject( ref obj );
           sb = (StringBuilder)obj ;
         }
      }

      /// <summary>
      /// Reads a $ literal: $date, $time and $datetime take a parenthesised argument list, while
      /// $now and $today take none. The result is pushed as a Value. Names are compared with ==, so
      /// only the lowercase spellings match, and any other name calls Rtl.Abort.
      /// </summary>
      internal void lexicalDate()
      {
         char c ;
         string s ;
         object[] args = null ;
         StringBuilder sb = new StringBuilder() ;
         try
         {
           // Skips the '$'.
           getNChar();
           sb.Length = 0 ;

           // The name ends before '(' or a space, or at the end of the input.
           while( !eof() )
           {
             c = getNChar() ;
             sb.Append( c ) ;
             if( !eof() && ( ( getChar()=='(' ) || ( getChar()==' ' ) ) ) break;
           }

           s = sb.ToString() ;
           if( s=="date" )
           {
             // Starts from an empty list; when nothing follows the name, count stays 0 and the
             // count check below calls Rtl.Abort.
             Array.Resize<object>( ref args, 0 );
             if( !eof() ) lexicalArgs( ref args );
             int count = args==null ? 0 : args.Length ;
             if( count<1 )
             {
               Rtl.Abort();
             }
             // Missing parts take defaults, so one argument gives month 1 and day 1; more than
             // three arguments call Rtl.Abort. Each part is cast to ushort for EncodeDate.
             int year = 0;
             int month = 1;
             int day = 1;
             if( count>0 ) year = Rtl.VarToInt32( args[0] );
             if( count>1 ) month = Rtl.VarToInt32( args[1] );
             if( count>2 ) day = Rtl.VarToInt32( args[2] );
             if( count>3 )
             {
               Rtl.Abort();
             }
             parserStack.push( makeVal( Rtl.EncodeDate( (ushort)year, (ushort)month, (ushort)day ) ) );
           }
           else if( s=="time" )
           {
             Array.Resize<object>( ref args, 0 );
             if( !eof() ) lexicalArgs( ref args );
             int count = args==null ? 0 : args.Length ;
             if( count<1 )
             {
               Rtl.Abort();
             }
             // Missing time parts default to 0, so $time(10,30) gives hour 10, minute 30, second 0
             // and millisecond 0; more than four arguments call Rtl.Abort.
             int hour = 0;
             int minute = 0;
             int second = 0;
             int milisecond = 0;
             if( count>0 ) hour = Rtl.VarToInt32( args[0] );
             if( count>1 ) minute = Rtl.VarToInt32( args[1] );
             if( count>2 ) second = Rtl.VarToInt32( args[2] );
             if( count>3 ) milisecond = Rtl.VarToInt32( args[3] );
             if( count>4 )
             {
               Rtl.Abort();
             }
             parserStack.push( makeVal( Rtl.EncodeTime( (ushort)hour, (ushort)minute, (ushort)second, (ushort)milisecond ) ) );
           }
           else if( s=="datetime" )
           {
             Array.Resize<object>( ref args, 0 );
             if( !eof() ) lexicalArgs( ref args );
             int count = args==null ? 0 : args.Length ;
             if( count<1 )
             {
               Rtl.Abort();
             }
             // Combines the defaults of $date and $time and accepts one to seven arguments.
             int year = 0;
             int month = 1;
             int day = 1;
             int hour = 0;
             int minute = 0;
             int second = 0;
             int milisecond = 0;
             if( count>0 ) year = Rtl.VarToInt32( args[0] );
             if( count>1 ) month = Rtl.VarToInt32( args[1] );
             if( count>2 ) day = Rtl.VarToInt32( args[2] );
             if( count>3 ) hour = Rtl.VarToInt32( args[3] );
             if( count>4 ) minute = Rtl.VarToInt32( args[4] );
             if( count>5 ) second = Rtl.VarToInt32( args[5] );
             if( count>6 ) milisecond = Rtl.VarToInt32( args[6] );
             if( count>7 )
             {
               Rtl.Abort();
             }
             parserStack.push( makeVal( Rtl.EncodeDateTime( (ushort)year, (ushort)month, (ushort)day,
                                                            (ushort)hour, (ushort)minute, (ushort)second,
                                                            (ushort)milisecond ) ) );
           }
           else if( s=="now" )
           {
             // $now and $today read the local clock while parsing, so the value stored in
             // parserStack is the same for every later execute.
             parserStack.push( makeVal( now() ) );
           }
           else if( s=="today" )
           {
             parserStack.push( makeVal( today() ) );
           }
           else
           {
             Rtl.Abort();
           }
         }
         finally
         {
           object obj = sb ;
           Rtl.FreeObject( ref obj );
           sb = (StringBuilder)obj ;
         }
      }

      /// <summary>
      /// Reads the "(...)" at the cursor into _args. DRAROVEL_Tokenizer splits the text on commas,
      /// with '"' as the quote character, and each part is trimmed and left as a string for the
      /// caller to convert.
      /// </summary>
      internal void lexicalArgs(      ref object[] _args )
      {
         char c ;
         string s ;
         int i ;
         int last ;
         object obj ;
         DRAROVEL_Tokenizer tokens ;
         StringBuilder sbArgs = new StringBuilder() ;
         try
         {
           // The cursor must be on '(' at this point.
           c = getNChar();
           if( c!='(' )
           {
             Rtl.Abort();
           }

           sbArgs.Length = 0 ;

           // Collects text up to the next ')' and consumes that ')'; nesting is not tracked, so
           // the first ')' ends the list.
           while( !eof() )
           {
             c = getNChar() ;
             sbArgs.Append( c ) ;
             if( !eof() && ( getChar()==')' ) )
             {
               getNChar();
               break;
             }
           }

           s = sbArgs.ToString() ;

           tokens = new DRAROVEL_Tokenizer() ;
           try
           {
             tokens.ExecuteEx( s, ',', '"' ) ;
             // The array is resized to the token count, so the caller's count equals the number of
             // parts produced.
             Array.Resize<object>( ref _args, tokens.Result.Count ) ;
             last = tokens.Result.Count - 1;
             for( i = 0 ; i <= last ; i++ )
             {
               _args[i] = Rtl.Trim( tokens.Result[i] ) ;
             }
           }
           finally
           {
             obj = tokens ;
             Rtl.FreeObject( ref obj );
             tokens = (DRAROVEL_Tokenizer)obj ;
           }
         }
         finally
         {
           obj = sbArgs ;
           Rtl.FreeObject( ref obj );
           sbArgs = (StringBuilder)obj ;
         }
      }

      /// <summary>
      /// Scans a number with a four-state machine and pushes it as an Int64, or as a float when it
      /// contains '.' or an exponent.
      /// </summary>
      internal void lexicalFloatInteger()
      {
         char c ;
         string s ;
         StringBuilder sb = new StringBuilder() ;
         try
         {
           ExpectOperand = false;
           bool isfloat = false;
           bool stop = false;
           // State 0 reads integer digits, 1 reads fraction digits after '.', 2 follows E or e and
           // needs a sign or digit, and 3 reads exponent digits. The first character that does not
           // fit stops the scan and is left for parse. Example: 1.5e-3 moves 0 to 1 at '.', 1 to 2
           // at 'e' and 2 to 3 at '-', and is read as a float.
           int state = 0;
           sb.Length = 0 ;

           while( !stop && !eof() )
           {
             c = getChar() ;
             switch( state )
             {
               case 0 :
                 if( c=='.' )
                 {
                   isfloat = true;
                   state = 1;
                 }
                 else if( ( c=='E' ) || ( c=='e' ) )
                 {
                   isfloat = true;
                   state = 2;
                 }
                 else if( ( c<'0' ) || ( c>'9' ) )
                 {
                   stop = true;
                 }
                 break;
               case 1 :
                 if( ( c=='E' ) || ( c=='e' ) )
                 {
                   isfloat = true;
                   state = 2;
                 }
                 else if( ( c<'0' ) || ( c>'9' ) )
                 {
                   stop = true;
                 }
                 break;
               case 2 :
                 if( ( c=='+' ) || ( c=='-' ) || ( ( c>='0' ) && ( c<='9' ) ) )
                 {
                   state = 3;
                 }
                 else
                 {
                   stop = true;
                 }
                 break;
               case 3 :
                 if( ( c<'0' ) || ( c>'9' ) )
                 {
                   stop = true;
                 }
                 break;
             }
             if( !stop ) sb.Append( getNChar() ) ;
           }

           s = sb.ToString() ;
           // A pending sign is folded into the literal: UNARY_PLUS is dropped and UNARY_MINUS
           // becomes a leading '-', so -5 is stored as the value -5 rather than as an operator
           // applied at run time.
           if( !parserStack.empty() )
           {
             Fsx_Element last = parserStack.top() ;
             if( last.type==Fsx_ItemType.Function )
             {
               if( Rtl.VarEqual( last.value, Rennorix.FunctionOrd( Fsx_FunctionType.UNARY_PLUS ) ) )
               {
                 parserStack.pop();
               }
               else if( Rtl.VarEqual( last.value, Rennorix.FunctionOrd( Fsx_FunctionType.UNARY_MINUS ) ) )
               {
                 parserStack.pop();
                 s = "-" + s;
               }
             }
           }

           // Floats go through DotStrToFloat and integers through StrToInt64.
           if( isfloat )
           {
             parserStack.push( makeVal( Rtl.DotStrToFloat( s ) ) );
           }
           else
           {
             parserStack.push( makeVal( Rtl.StrToInt64( s ) ) );
           }
         }
         finally
         {
           object obj = sb ;
           Rtl.FreeObject( ref obj );
           sb = (StringBuilder)obj ;
         }
      }

      /// <summary>
      /// Reads a single-quoted literal in which two quotes stand for one.
      /// </summary>
      internal void lexicalString()
      {
         char c ;
         string s ;
         StringBuilder sb = new StringBuilder() ;
         try
         {
           ExpectOperand = false;
           getNChar() ;
           sb.Length = 0 ;
           // State 0 is inside the text. State 1 follows a quote: a second quote appends one ' and
           // returns to state 0, and any other character ends the literal. Example: 'it''s' gives
           // it's.
           int state = 0 ;
           bool stop = false ;
           while( !stop && !eof() )
           {
             c = getChar() ;
             switch( state )
             {
               case 0 :
                 if( c=='\'' )
                 {
                   state = 1;
                   getNChar();
                 }
                 else
                 {
                   sb.Append( c ) ;
                   getNChar();
                 }
                 break ;
               case 1 :
                 if( c=='\'' )
                 {
                   sb.Append( c ) ;
                   getNChar();
                   state = 0;
                 }
                 else
                 {
                   stop = true;
                 }
                 break ;
             }
           }

           // Ending in state 0 means the input ran out without a closing quote.
           if( state!=1 )
           {
             Rtl.Abort();
           }

           s = sb.ToString() ;
           // After LIKE the text is registered as a pattern; otherwise it is a string value.
           if( InLike )
           {
             parserStack.push( makeLike( s ) );
           }
           else
           {
             parserStack.push( makeVal( s ) );
           }
         }
         finally
         {
           object obj = sb ;
           Rtl.FreeObject( ref obj );
           sb = (StringBuilder)obj ;
         }
      }

      /// <summary>
      /// Reads a one- or two-character operator, pushes pending function and stat names as
      /// variables, and pushes the operator.
      /// </summary>
      internal void lexicalFun()
      {
         char c ;
         string s ;
         bool found ;
         Fsx_Element last ;
         StringBuilder sb = new StringBuilder() ;
         try
         {
           c = getNChar();
           sb.Append( c ) ;

           if( !eof() )
           {
             // After '<' or '>', a following '=' or '>' is joined to form <=, <> or >=; '>>' is
             // also read this way and reaches the Rtl.Abort branch below.
             if( ( c<128 ) && Rennorix.InCharSet( c, new string[] { "<", ">" } ) )
             {
               c = getChar() ;
               if( Rennorix.InCharSet( c, new string[] { "=", ">" } ) )
               {
                 sb.Append( getNChar() );
               }
             }
           }

           s = sb.ToString() ;
           // A pending name followed by an operator is a variable, so COUNT = 3 compares a
           // variable named COUNT.
           if( !Rtl.IsStringEmpty( FunName ) )
           {
             parserStack.push( makeVar( FunName ) );
             FunName = "" ;
           }

           if( !Rtl.IsStringEmpty( StatName ) )
           {
             parserStack.push( makeVar( StatName ) );
             StatName = "" ;
           }

           if( s=="=" )
           {
             parserStack.pushFun( Fsx_FunctionType.SQL_EQUAL );
           }
           else if( s=="<>" )
           {
             parserStack.pushFun( Fsx_FunctionType.SQL_NOTEQUAL );
           }
           else if( s=="<" )
           {
             parserStack.pushFun( Fsx_FunctionType.SQL_LOWER );
           }
           else if( s=="<=" )
           {
             parserStack.pushFun( Fsx_FunctionType.SQL_LOWER_EQUAL );
           }
           else if( s==">" )
           {
             parserStack.pushFun( Fsx_FunctionType.SQL_GREATER );
           }
           else if( s==">=" )
           {
             parserStack.pushFun( Fsx_FunctionType.SQL_GREATER_EQUAL );
           }
           else if( s=="+" )
           {
             // Plus is binary only after an operand; a unary plus pushes nothing.
             if( !ExpectOperand ) parserStack.pushFun( Fsx_FunctionType.PLUS );
           }
           else if( s=="-" )
           {
             // A '-' where an operand is expected is unary. It removes a pending UNARY_PLUS,
             // cancels against a pending UNARY_MINUS (so - -x reads as x), or else pushes
             // UNARY_MINUS. Anywhere else '-' is binary MINUS.
             found = false;
             if( ExpectOperand )
             {
               if( !parserStack.empty() )
               {
                 last = parserStack.top() ;
                 if( last.type==Fsx_ItemType.Function )
                 {
                   if( Rtl.VarEqual( last.value, Rennorix.FunctionOrd( Fsx_FunctionType.UNARY_PLUS ) ) )
                   {
                     parserStack.pop();
                   }
                   else if( Rtl.VarEqual( last.value, Rennorix.FunctionOrd( Fsx_FunctionType.UNARY_MINUS ) ) )
                   {
                     found = true;
                     parserStack.pop();
                   }
                 }
               }

               if( !found ) parserStack.pushFun( Fsx_FunctionType.UNARY_MINUS );
             }
             else
             {
               parserStack.pushFun( Fsx_FunctionType.MINUS );
             }
           }
           else if( s=="*" )
           {
             parserStack.pushFun( Fsx_FunctionType.TIMES );
           }
           else if( s=="/" )
           {
             parserStack.pushFun( Fsx_FunctionType.DIVIDE );
           }
           else if( s=="%" )
           {
             parserStack.pushFun( Fsx_FunctionType.MOD );
           }
           else
           {
             Rtl.Abort();
           }
           // Every operator leaves the parser expecting an operand.
           ExpectOperand = true;
         }
         finally
         {
           object obj = sb ;
           Rtl.FreeObject( ref obj );
           sb = (StringBuilder)obj ;
         }
      }

      /// <summary>
      /// When a function name is pending, '(' first pushes its Collection element to mark a call.
      /// ')' clears ExpectOperand because it closes an operand.
      /// </summary>
      internal void lexicalParen()
      {
         char c = getNChar();
         if( c=='(' )
         {
           if( !Rtl.IsStringEmpty( FunName ) )
           {
             parserStack.push( makeFunction( FunName ) );
             FunName = "" ;
           }

           parserStack.pushFun( Fsx_FunctionType.LPARENT );
           ExpectOperand = true;
         }
         else if( c==')' )
         {
           parserStack.pushFun( Fsx_FunctionType.RPARENT );
           ExpectOperand = false;
         }
         else
         {
           Rtl.Abort();
         }
      }

      /// <summary>
      /// Negates the popped operand as a double, so the negation of an integer variable yields a
      /// double.
      /// </summary>
      internal void unaryFun(      Fsx_FunctionType ft )
      {
         if( ft==Fsx_FunctionType.UNARY_MINUS )
         {
           stack.pushValue( -Rtl.VarToDouble( doExec( stack.pop() ) ) );
         }
         else
         {
           Rtl.Abort();
         }
      }

      /// <summary>
      /// Pops the right operand into vA, then pops the left one into vB only if the next element is
      /// a variable, constant or value; otherwise the left side is taken as 0.
      /// </summary>
      internal void arithmeticFun(      Fsx_FunctionType ft )
      {
         object vB ;
         object vA = doExec( stack.pop() );
         Fsx_Element top = null ;
         bool hasTop ;
         if( stack.empty() )
         {
           hasTop = false;
         }
         else
         {
           top = stack.top() ;
           hasTop = true;
         }

         if( hasTop &&
             ( ( top.type==Fsx_ItemType.Variable ) ||
               ( top.type==Fsx_ItemType.Constant ) ||
               ( top.type==Fsx_ItemType.Value ) ) )
         {
           vB = doExec( stack.pop() );
         }
         else
         {
           vB = 0;
         }

         switch( ft )
         {
           case Fsx_FunctionType.PLUS :
             // PLUS concatenates the string forms when the left operand is a string; otherwise
             // both operands are added as doubles.
             if( Rtl.IsVariantString( vB ) )
             {
               stack.pushValue( Rtl.VarToString( vB ) + Rtl.VarToString( vA ) );
             }
             else
             {
               stack.pushValue( Rtl.VarToDouble( vB ) + Rtl.VarToDouble( vA ) );
             }
             break;
           case Fsx_FunctionType.MINUS :
             stack.pushValue( Rtl.VarToDouble( vB ) - Rtl.VarToDouble( vA ) );
             break;
           case Fsx_FunctionType.TIMES :
             stack.pushValue( Rtl.VarToDouble( vB ) * Rtl.VarToDouble( vA ) );
             break;
           case Fsx_FunctionType.DIVIDE :
             stack.pushValue( Rtl.VarToDouble( vB ) / Rtl.VarToDouble( vA ) );
             break;
           case Fsx_FunctionType.MOD :
             // MOD uses Int32 conversions of both operands, while the other operators use doubles,
             // so 7 / 2 gives 3.5.
             stack.pushValue( Rtl.VarToInt32( vB ) % Rtl.VarToInt32( vA ) );
             break;
           default:
             Rtl.Abort();
             break;
         }
      }

      /// <summary>
      /// Pops the right operand (vA), then the left one (vB), and pushes the boolean result. When
      /// either VarType code is 0, only the codes are compared: EQUAL is true only when both are 0,
      /// and every ordering test yields false.
      /// </summary>
      internal void compareFun(      Fsx_FunctionType ft )
      {
         object vA = doExec( stack.pop() );
         object vB = doExec( stack.pop() );
         double tvB ;
         double tvA ;
         int bt = Rtl.VarType( vB );
         int at = Rtl.VarType( vA );

         if( ( bt==0 ) || ( at==0 ) )
         {
           switch( ft )
           {
             case Fsx_FunctionType.SQL_EQUAL :
               stack.pushValue( bt==at );
               break;
             case Fsx_FunctionType.SQL_NOTEQUAL :
               stack.pushValue( !( bt==at ) );
               break;
             case Fsx_FunctionType.SQL_LOWER :
             case Fsx_FunctionType.SQL_LOWER_EQUAL :
             case Fsx_FunctionType.SQL_GREATER :
             case Fsx_FunctionType.SQL_GREATER_EQUAL :
               stack.pushValue( false );
               break;
             default:
               Rtl.Abort();
               break;
           }
           return;
         }

         // When the types differ, only a string operand is converted, and always to the other
         // operand's type. An empty string is converted only when that type is 16; otherwise, and
         // on any conversion failure, the comparison yields false.
         if( bt!=at )
         {
           if( Rtl.IsVariantString( vA ) )
           {
             try
             {
               if( !Rtl.IsStringEmpty( vA as string ) )
               {
                 vA = Rtl.VarAsType( vA, bt );
               }
               else if( bt==16 )
               {
                 vA = Rtl.VarAsType( vA, bt );
               }
               else
               {
                 stack.pushValue( false );
                 return;
               }
             }
             catch( Exception )
             {
               stack.pushValue( false );
               return;
             }
           }
           else if( Rtl.IsVariantString( vB ) )
           {
             try
             {
               if( !Rtl.IsStringEmpty( vB as string ) )
               {
                 vB = Rtl.VarAsType( vB, at );
               }
               else if( at==16 )
               {
                 vB = Rtl.VarAsType( vB, at );
               }
               else
               {
                 stack.pushValue( false );
                 return;
               }
             }
             catch( Exception )
             {
               stack.pushValue( false );
               return;
             }
           }
         }

         // The VarTypeEx code of the left operand, after any conversion above, chooses how to
         // compare; codes 4 to 9 and 11 go through VarCompareRel.
         switch( Rtl.VarTypeEx( vB ) )
         {
           case 4 :
           case 5 :
           case 6 :
           case 7 :
           case 8 :
           case 9 :
           case 11 :
             switch( ft )
             {
               case Fsx_FunctionType.SQL_EQUAL :
                 stack.pushValue( Rtl.VarCompareRel( vB, vA )==TVariantRelationship.vrEqual );
                 break;
               case Fsx_FunctionType.SQL_NOTEQUAL :
                 stack.pushValue( !( Rtl.VarCompareRel( vB, vA )==TVariantRelationship.vrEqual ) );
                 break;
               case Fsx_FunctionType.SQL_LOWER :
                 stack.pushValue( Rtl.VarCompareRel( vB, vA )==TVariantRelationship.vrLessThan );
                 break;
               case Fsx_FunctionType.SQL_LOWER_EQUAL :
                 stack.pushValue( ( Rtl.VarCompareRel( vB, vA )==TVariantRelationship.vrLessThan ) ||
                                  ( Rtl.VarCompareRel( vB, vA )==TVariantRelationship.vrEqual ) );
                 break;
               case Fsx_FunctionType.SQL_GREATER :
                 stack.pushValue( Rtl.VarCompareRel( vB, vA )==TVariantRelationship.vrGreaterThan );
                 break;
               case Fsx_FunctionType.SQL_GREATER_EQUAL :
                 stack.pushValue( ( Rtl.VarCompareRel( vB, vA )==TVariantRelationship.vrGreaterThan ) ||
                                  ( Rtl.VarCompareRel( vB, vA )==TVariantRelationship.vrEqual ) );
                 break;
               default:
                 Rtl.Abort();
                 break;
             }
             break;
           // Code 10 is compared as doubles through compareFloat, so values within its tolerance
           // count as equal.
           case 10 :
             tvB = Rtl.VarToDouble( vB );
             tvA = Rtl.VarToDouble( vA );
             switch( ft )
             {
               case Fsx_FunctionType.SQL_EQUAL :
                 stack.pushValue( compareFloat( tvB, tvA )==0 );
                 break;
               case Fsx_FunctionType.SQL_NOTEQUAL :
                 stack.pushValue( !( compareFloat( tvB, tvA )==0 ) );
                 break;
               case Fsx_FunctionType.SQL_LOWER :
                 stack.pushValue( compareFloat( tvB, tvA ) < 0 );
                 break;
               case Fsx_FunctionType.SQL_LOWER_EQUAL :
                 stack.pushValue( compareFloat( tvB, tvA ) <= 0 );
                 break;
               case Fsx_FunctionType.SQL_GREATER :
                 stack.pushValue( compareFloat( tvB, tvA ) > 0 );
                 break;
               case Fsx_FunctionType.SQL_GREATER_EQUAL :
                 stack.pushValue( compareFloat( tvB, tvA ) >= 0 );
                 break;
               default:
                 Rtl.Abort();
                 break;
             }
             break;
           // Codes 2 and 3 are compared as strings with string.Compare and ignoreCase true, so
           // 'abc' = 'ABC' is true.
           case 2 :
           case 3 :
             switch( ft )
             {
               case Fsx_FunctionType.SQL_EQUAL :
                 stack.pushValue( string.Compare( Rtl.VarToString( vB ), Rtl.VarToString( vA ), true )==0 );
                 break;
               case Fsx_FunctionType.SQL_NOTEQUAL :
                 stack.pushValue( !( string.Compare( Rtl.VarToString( vB ), Rtl.VarToString( vA ), true )==0 ) );
                 break;
               case Fsx_FunctionType.SQL_LOWER :
                 stack.pushValue( string.Compare( Rtl.VarToString( vB ), Rtl.VarToString( vA ), true )<0 );
                 break;
               case Fsx_FunctionType.SQL_LOWER_EQUAL :
                 stack.pushValue( string.Compare( Rtl.VarToString( vB ), Rtl.VarToString( vA ), true )<=0 );
                 break;
               case Fsx_FunctionType.SQL_GREATER :
                 stack.pushValue( string.Compare( Rtl.VarToString( vB ), Rtl.VarToString( vA ), true )>0 );
                 break;
               case Fsx_FunctionType.SQL_GREATER_EQUAL :
                 stack.pushValue( string.Compare( Rtl.VarToString( vB ), Rtl.VarToString( vA ), true )>=0 );
                 break;
               default:
                 Rtl.Abort();
                 break;
             }
             break;
           default:
             Rtl.Abort();
             break;
         }
      }

      internal void logicalFun(      Fsx_FunctionType ft )
      {
         object vA = doExec( stack.pop() );
         object vB = doExec( stack.pop() );
         object v ;
         TVariantRelationship rel1 ;
         TVariantRelationship rel2 ;
         switch( ft )
         {
           case Fsx_FunctionType.AND :
             // When BETWEEN sits under this AND on opStack, the AND closes x BETWEEN lo AND hi: vB
             // is lo, vA is hi and the next stack element is x.
             if( opStack.top()!=Fsx_FunctionType.BETWEEN )
             {
               stack.pushValue( Rtl.VarToBoolean( vB ) && Rtl.VarToBoolean( vA ) );
             }
             else
             {
               // Removes BETWEEN so that it is not applied again; string bounds are converted to
               // x's type, and a failed conversion yields false.
               opStack.pop();
               v = doExec( stack.pop() );
               try
               {
                 if( Rtl.IsVariantString( vB ) ) vB = Rtl.VarAsType( vB, Rtl.VarType( v ) );
                 if( Rtl.IsVariantString( vA ) ) vA = Rtl.VarAsType( vA, Rtl.VarType( v ) );
               }
               catch( Exception )
               {
                 stack.pushValue( false );
                 break;
               }
               // The range is inclusive on both ends. Example: for 5 BETWEEN 1 AND 5, rel1 is
               // vrLessThan and rel2 is vrEqual, so the result is true.
               rel1 = Rtl.VarCompareRel( vB, v );
               rel2 = Rtl.VarCompareRel( v, vA );
               stack.pushValue( ( ( rel1==TVariantRelationship.vrLessThan ) || ( rel1==TVariantRelationship.vrEqual ) ) &&
                                ( ( rel2==TVariantRelationship.vrLessThan ) || ( rel2==TVariantRelationship.vrEqual ) ) );
             }
             break;
           case Fsx_FunctionType.OR :
             // Both operands were already evaluated when popped; the conditional only chooses the
             // result.
             stack.pushValue( Rtl.VarToBoolean( vB ) ? true : Rtl.VarToBoolean( vA ) );
             break;
           default:
             Rtl.Abort();
             break;
         }
      }

      /// <summary>
      /// Logical negation through VarToBoolean of the single popped operand.
      /// </summary>
      internal void notFun(      Fsx_FunctionType ft )
      {
         object v = doExec( stack.pop() );
         if( ft==Fsx_FunctionType.NOT )
         {
           stack.pushValue( !Rtl.VarToBoolean( v ) );
         }
         else
         {
           Rtl.Abort();
         }
      }

      /// <summary>
      /// Postfix test of the single popped operand with VarIsNull.
      /// </summary>
      internal void nullFun(      Fsx_FunctionType ft )
      {
         object v = doExec( stack.pop() );
         switch( ft )
         {
           case Fsx_FunctionType.SQL_IS_NULL :
             stack.pushValue( Rtl.VarIsNull( v ) );
             break;
           case Fsx_FunctionType.SQL_IS_NOT_NULL :
             stack.pushValue( !Rtl.VarIsNull( v ) );
             break;
           default:
             Rtl.Abort();
             break;
         }
      }

      /// <summary>
      /// The pattern is popped first as the right operand and must be a Pattern element, that is,
      /// the string literal after LIKE; the match itself is done by Fsx_LikePattern.match.
      /// </summary>
      internal void likeFun(      Fsx_FunctionType ft )
      {
         Fsx_Element pattern = stack.pop();
         object v = doExec( stack.pop() );
         Fsx_LikePattern like ;
         if( pattern.type==Fsx_ItemType.Pattern )
         {
           like = likes[ (int)pattern.value ] ;
         }
         else
         {
           like = null ;
           Rtl.Abort();
         }

         if( ft==Fsx_FunctionType.SQL_LIKE )
         {
           stack.pushValue( like.match( v ) );
         }
         else
         {
           Rtl.Abort();
         }
      }

      /// <summary>
      /// Pops arguments down to the Collection element placed before '('. Arguments come off the
      /// stack last first, so f(a, b) gives Args[0] = b, Args[1] = a and count 2. Only ten are
      /// stored, though count keeps counting beyond that.
      /// </summary>
      internal void callFun(      Fsx_FunctionType ft )
      {
         Fsx_Element element = stack.pop();
         Fsx_Function fc ;
         int i ;
         int count ;

         // Clears all ten slots so that values left from an earlier call are not passed on.
         for( i = 0 ; i <= 9 ; i++ )
         {
           Args[i] = Rtl.Unassigned() ;
         }

         count = 0;
         if( element.type!=Fsx_ItemType.Collection )
         {
           Args[count] = doExec( element ) ;
           count++;
           element = stack.pop();
           while( !stack.empty() && ( element.type!=Fsx_ItemType.Collection ) )
           {
             if( count<10 )
             {
               Args[count] = doExec( element ) ;
             }
             count++;
             element = stack.pop();
           }
         }

         // f() gets here with the Collection element on top and count 0.
         if( element.type==Fsx_ItemType.Collection )
         {
           fc = funcs[ (int)element.value ];
         }
         else
         {
           fc = null;
           Rtl.Abort();
         }

         if( ft==Fsx_FunctionType.CALL )
         {
           stack.pushValue( fc.execute( Args, count ) );
         }
         else
         {
           Rtl.Abort();
         }
      }

      /// <summary>
      /// For x IN (a, b, c) the stack holds x, the marker pushed by processFun, then a, b and c.
      /// Popping down to the marker puts c, b, a into inStack, so they come back out as a, b, c; x
      /// is popped next.
      /// </summary>
      internal void inFun()
      {
         Fsx_Element element ;
         object vA ;
         object vB ;
         bool found = false;

         inStack.clear();
         while( !stack.empty() )
         {
           element = stack.pop();
           if( element.type==Fsx_ItemType.Function ) break;
           inStack.push( element );
         }

         vB = doExec( stack.pop() );
         while( !inStack.empty() )
         {
           try
           {
             vA = doExec( inStack.pop() );
             // A string on either side is converted to the other side's type, and vB keeps its
             // converted form for the remaining items. A failed conversion makes the whole test
             // false.
             if( Rtl.IsVariantString( vA ) )
             {
               vA = Rtl.VarAsType( vA, Rtl.VarType( vB ) );
             }
             else if( Rtl.IsVariantString( vB ) )
             {
               vB = Rtl.VarAsType( vB, Rtl.VarType( vA ) );
             }

             // Stops at the first item equal to x.
             if( Rtl.VarEqual( vB, vA ) )
             {
               found = true;
               break;
             }
           }
           catch( Exception )
           {
             stack.pushValue( false );
             return;
           }
         }
         stack.pushValue( found );
      }

      /// <summary>
      /// Variables and constants are looked up in their tables by the stored index, so they return
      /// the values execute filled in; every other element returns its stored value.
      /// </summary>
      internal object doExec(      Fsx_Element _element )
      {
         object result ;
         if( _element.type==Fsx_ItemType.Variable )
         {
           result = vars[ (int)_element.value ].value;
         }
         else if( _element.type==Fsx_ItemType.Constant )
         {
           result = consts[ (int)_element.value ].value;
         }
         else
         {
           result = _element.value;
         }
         return result;
      }

      internal void pushElement(      Fsx_Element _element )
      {
         stack.push( _element );
      }

      /// <summary>
      /// FunctionOrd of each Fsx_FunctionType serves as precedence. START and LPARENT are always
      /// pushed.
      /// </summary>
      internal void processFun(      Fsx_FunctionType ft )
      {
         Fsx_FunctionType op ;
         if( ( ft==Fsx_FunctionType.START ) || ( ft==Fsx_FunctionType.LPARENT ) )
         {
           opStack.push( ft );
           return;
         }

         // An operator whose ordinal is above the pending top waits on opStack. SQL_IN also pushes
         // a marker onto the operand stack, so inFun can find where its list starts.
         if( ( Rennorix.FunctionOrd( opStack.top() ) < Rennorix.FunctionOrd( ft ) ) && ( ft!=Fsx_FunctionType.STOP ) )
         {
           opStack.push( ft );
           if( ft==Fsx_FunctionType.SQL_IN )
           {
             stack.pushFun( ft );
           }
           return;
         }

         // Otherwise pending operators whose ordinal is at least ft's are applied, top first, and
         // STOP applies everything. Equal ordinals are applied first, so a - b - c is computed as
         // (a - b) - c. Popping LPARENT ends the loop and consumes it, which is how ')' closes its
         // group.
         while( ( Rennorix.FunctionOrd( opStack.top() ) >= Rennorix.FunctionOrd( ft ) ) || ( ft==Fsx_FunctionType.STOP ) )
         {
           op = opStack.pop();
           if( op==Fsx_FunctionType.LPARENT ) break;

           switch( op )
           {
             case Fsx_FunctionType.AND :
             case Fsx_FunctionType.OR :
               logicalFun( op );
               break;
             case Fsx_FunctionType.NOT :
               notFun( op );
               break;
             case Fsx_FunctionType.SQL_EQUAL :
             case Fsx_FunctionType.SQL_NOTEQUAL :
             case Fsx_FunctionType.SQL_LOWER :
             case Fsx_FunctionType.SQL_LOWER_EQUAL :
             case Fsx_FunctionType.SQL_GREATER :
             case Fsx_FunctionType.SQL_GREATER_EQUAL :
               compareFun( op );
               break;
             case Fsx_FunctionType.SQL_LIKE :
               likeFun( op );
               break;
             case Fsx_FunctionType.UNARY_PLUS :
             case Fsx_FunctionType.UNARY_MINUS :
               unaryFun( op );
               break;
             case Fsx_FunctionType.PLUS :
             case Fsx_FunctionType.MINUS :
             case Fsx_FunctionType.TIMES :
             case Fsx_FunctionType.DIVIDE :
             case Fsx_FunctionType.MOD :
               arithmeticFun( op );
               break;
             case Fsx_FunctionType.SQL_IN :
               inFun();
               break;
             case Fsx_FunctionType.SQL_IS_NULL :
             case Fsx_FunctionType.SQL_IS_NOT_NULL :
               nullFun( op );
               break;
             case Fsx_FunctionType.CALL :
               callFun( op );
               break;
             // Popping START returns at once and leaves opStack without it, skipping the push and
             // check below.
             case Fsx_FunctionType.START :
               return;
             default:
               Rtl.Abort();
               break;
           }
         }

         // The incoming operator now waits; ')' is dropped after closing its group.
         if( ( ft!=Fsx_FunctionType.RPARENT ) && ( ft!=Fsx_FunctionType.LPARENT ) )
         {
           opStack.push( ft );
         }

         // With STOP, the loop ends here only after stopping at an LPARENT, so an unclosed '('
         // leads to Rtl.Abort.
         if( ( ft==Fsx_FunctionType.STOP ) && !opStack.empty() )
         {
           Rtl.Abort();
         }
      }

      /// <summary>
      /// Names that open a stat constant in lexicalAnalyzer.
      /// </summary>
      internal bool isStat(      string _name )
      {
         bool result = ( Rtl.CompareText( _name, "COUNT"     )==0 ) ||
                       ( Rtl.CompareText( _name, "AVG"       )==0 ) ||
                       ( Rtl.CompareText( _name, "COUNTNULL" )==0 ) ||
                       ( Rtl.CompareText( _name, "MAX"       )==0 ) ||
                       ( Rtl.CompareText( _name, "MAJORITY"  )==0 ) ||
                       ( Rtl.CompareText( _name, "MEDIAN"    )==0 ) ||
                       ( Rtl.CompareText( _name, "MIN"       )==0 ) ||
                       ( Rtl.CompareText( _name, "MINORITY"  )==0 ) ||
                       ( Rtl.CompareText( _name, "RANGE"     )==0 ) ||
                       ( Rtl.CompareText( _name, "STDEV"     )==0 ) ||
                       ( Rtl.CompareText( _name, "SUM"       )==0 ) ||
                       ( Rtl.CompareText( _name, "VARIANCE"  )==0 ) ||
                       ( Rtl.CompareText( _name, "VARIETY"   )==0 ) ;
         return result;
      }

    /// <summary>
    ///   Perform object destruction.
    /// </summary>
    protected internal override void doDestroy()
    {
      // Frees each owned list and stack through Rtl.FreeObject and stores back what it returns;
      // Args and the callbacks are left as they are.
      object obj ;
      obj = parserStack ; Rtl.FreeObject( ref obj ); parserStack = (Fsx_ParserStack)obj ;
      obj = vars ; Rtl.FreeObject( ref obj ); vars = (Fsx_VariablesList)obj ;
      obj = consts ; Rtl.FreeObject( ref obj ); consts = (Fsx_ConstsList)obj ;
      obj = funcs ; Rtl.FreeObject( ref obj ); funcs = (Fsx_FunctionsList)obj ;
      obj = likes ; Rtl.FreeObject( ref obj ); likes = (Fsx_LikeList)obj ;
      obj = stack ; Rtl.FreeObject( ref obj ); stack = (Fsx_Stack)obj ;
      obj = opStack ; Rtl.FreeObject( ref obj ); opStack = (Fsx_OperatorStack)obj ;
      obj = inStack ; Rtl.FreeObject( ref obj ); inStack = (Fsx_Stack)obj ;

      base.doDestroy() ;
    }

      /// <summary>
      ///   Constructor.
      /// </summary>
      public Fsx_Parser()
      {
        // Fsx_Globals.Init runs before any list is built, and Args receives the ten slots that
        // callFun fills.
        Fsx_Globals.Init();
        OnFieldLookup = null;
        OnBindValue = null;
        OnExtFun = null;
        OnStatFun = null;
        parserStack = new Fsx_ParserStack() ;
        vars = new Fsx_VariablesList() ;
        consts = new Fsx_ConstsList() ;
        funcs = new Fsx_FunctionsList() ;
        likes = new Fsx_LikeList() ;
        stack = new Fsx_Stack() ;
        opStack = new Fsx_OperatorStack() ;
        inStack = new Fsx_Stack() ;
        int M0 = 10;
        Array.Resize<object>( ref Args, M0 );
      }

      /// <summary>
      /// Returns -1 on success and also for an empty expression, which leaves parserStack empty.
      /// When lexing throws, it returns the cursor position where it stopped.
      /// </summary>
      public int parse(      string expr )
      {
         int result = -1;
         char c ;
         bool[] alpha ;
         bool[] dollar ;
         bool[] numbe ;
         bool[] apost ;
         bool[] Fsym ;
         bool[] paren ;
         bool[] comma ;
         stack.clear();
         opStack.clear();
         parserStack.clear();
         vars.clear();
         consts.clear();
         likes.Clear();
         PosTrimExpr = 0;
         TrimExpr = expr;
         StatName = "";
         FunName = "";
         InLike = false;
         ExpectOperand = true;
         if( Rtl.IsStringEmpty( TrimExpr ) )
         {
           return result;
         }

         // START is the bottom marker that execute needs on opStack before any operator arrives.
         parserStack.pushFun( Fsx_FunctionType.START );
         try
         {
           alpha = Rennorix.PrepareCharSet( new string[] { "AZ", "az", "\"", "[" } );
           dollar = Rennorix.PrepareCharSet( new string[] { "$" } );
           numbe = Rennorix.PrepareCharSet( new string[] { "09", "." } );
           apost = Rennorix.PrepareCharSet( new string[] { "'" } );
           Fsym = Rennorix.PrepareCharSet( new string[] { "<", ">", "=", "+", "-", "*", "/", "%" } );
           paren = Rennorix.PrepareCharSet( new string[] { "(", ")" } );
           comma = Rennorix.PrepareCharSet( new string[] { "," } );
           // Each branch's lexer consumes its own token. Characters above 127 start a word just as
           // letters do, digits and '.' start a number, and '$' starts a date literal. A comma
           // only sets ExpectOperand, because arguments and IN items are separated by stack layout
           // rather than by a token. Any other character, such as a tab or a leading '_', calls
           // Rtl.Abort.
           while( !eof() )
           {
             c = getChar() ;
             if( c==' ' )
             {
               getNChar() ;
             }
             else if( c>127 )
             {
               lexicalAnalyzer();
             }
             else if( Rennorix.InCharSet( c, alpha ) )
             {
               lexicalAnalyzer();
             }
             else if( Rennorix.InCharSet( c, dollar ) )
             {
               lexicalDate();
             }
             else if( Rennorix.InCharSet( c, numbe ) )
             {
               lexicalFloatInteger();
             }
             else if( Rennorix.InCharSet( c, apost ) )
             {
               lexicalString();
               // InLike applies only to the string right after LIKE.
               InLike = false;
             }
             else if( Rennorix.InCharSet( c, Fsym ) )
             {
               lexicalFun();
             }
             else if( Rennorix.InCharSet( c, paren ) )
             {
               lexicalParen();
             }
             else if( Rennorix.InCharSet( c, comma ) )
             {
               getNChar();
               ExpectOperand = true;
             }
             else
             {
               Rtl.Abort();
             }
           }

           // Names still pending at the end become variables, so an expression that is just COUNT
           // reads a variable named COUNT.
           if( !Rtl.IsStringEmpty( FunName ) )
           {
             parserStack.push( makeVar( FunName ) );
             FunName = "" ;
           }

           if( !Rtl.IsStringEmpty( StatName ) )
           {
             parserStack.push( makeVar( StatName ) );
             StatName = "" ;
           }
         }
         catch( Exception )
         {
           result = PosTrimExpr;
         }
         return result;
      }

      /// <summary>
      /// Resets every variable's bound index to -1, so the next execute calls OnBindValue for each
      /// of them again.
      /// </summary>
      public void clearList()
      {
         int i ;
         int last = vars.Count - 1;
         for( i = 0 ; i <= last ; i++ )
         {
           vars.setIndex( i, -1 );
         }
      }

      /// <summary>
      /// Evaluates the parsed list for one object and cursor. It returns the final value, an early
      /// false or true from the short-circuits below, or Unassigned when a callback returns an
      /// empty value or the operand stack ends up empty.
      /// </summary>
      public object execute(      object _obj,       int _cursor )
      {
         int i ;
         int last ;
         object v ;
         Fsx_Element element ;
         Fsx_Element top = null ;
         bool hasTop ;
         object result = Rtl.Unassigned();

         stack.clear();
         opStack.clear();

         // Fills every variable before evaluation starts; OnFieldLookup takes priority over
         // OnBindValue and OnExtFun.
         last = vars.Count - 1;
         for( i = 0 ; i <= last ; i++ )
         {
           v = Rtl.NullVar() ;
           if( OnFieldLookup != null )
           {
             // A non-null _obj must be a DRAROVEL_Shape here, because its Uid is read through an
             // as-cast.
             if( _obj != null )
             {
               v = OnFieldLookup( ( _obj as DRAROVEL_Shape ).Uid, vars.getName( i ) );
             }
             else
             {
               v = OnFieldLookup( -1, vars.getName( i ) );
             }
           }
           else
           {
             // Binds the name to an index only once; the index stays cached in vars until
             // clearList or the next parse.
             if( ( vars[i].idx < 0 ) && ( OnBindValue != null ) )
             {
               vars.setIndex( i, OnBindValue( vars.getName( i ), _cursor ) );
             }
             if( OnExtFun != null )
             {
               v = OnExtFun( _obj, vars[i].idx, _cursor );
             }
           }

           // An empty value from a callback ends evaluation with Unassigned; without a callback v
           // stays null, which does not count as empty.
           if( Rtl.VarIsEmpty( v ) )
           {
             return result;
           }

           if( vars.Count == 0 )
           {
             return result;
           }

           vars.setValue( i, v );
         }

         // Fills every constant through OnStatFun, under the same rule for empty values.
         last = consts.Count - 1;
         for( i = 0 ; i <= last ; i++ )
         {
           v = Rtl.NullVar() ;
           if( OnStatFun != null )
           {
             v = OnStatFun( consts.getName( i ), consts.getParam( i ) );
           }

           if( Rtl.VarIsEmpty( v ) )
           {
             return result;
           }

           if( consts.Count == 0 )
           {
             return result;
           }

           consts.setValue( i, v );
         }

         // Replays the token list: operators go to processFun and operands onto the operand stack.
         last = parserStack.Count - 1;
         for( i = 0 ; i <= last ; i++ )
         {
           element = parserStack[i] ;
           if( element.type==Fsx_ItemType.Function )
           {
             // Top-level short-circuit: when only START is pending and the left side is already a
             // Value with type code 2, AND with false returns false and OR with true returns true
             // without evaluating the rest. A bare variable on top never triggers this, because
             // its element type is Variable.
             if( opStack.Count == 1 )
             {
               if( Rtl.VarEqual( element.value, Rennorix.FunctionOrd( Fsx_FunctionType.AND ) ) )
               {
                 hasTop = !stack.empty();
                 if( hasTop )
                 {
                   top = stack.top();
                 }
                 if( hasTop && ( top.type==Fsx_ItemType.Value ) &&
                     ( Rtl.VarType( top.value )==2 ) &&
                     Rtl.VarEqual( top.value, false ) )
                 {
                   result = false;
                   return result;
                 }
               }
               else if( Rtl.VarEqual( element.value, Rennorix.FunctionOrd( Fsx_FunctionType.OR ) ) )
               {
                 hasTop = !stack.empty();
                 if( hasTop )
                 {
                   top = stack.top();
                 }
                 if( hasTop && ( top.type==Fsx_ItemType.Value ) &&
                     ( Rtl.VarType( top.value )==2 ) &&
                     Rtl.VarEqual( top.value, true ) )
                 {
                   result = true;
                   return result;
                 }
               }
             }
             // Function elements store their ordinal, which is cast back to the enum here.
             processFun( (Fsx_FunctionType)(int)element.value );
           }
           else if( element.type==Fsx_ItemType.Collection )
           {
             // CALL is scheduled before its Collection marker is pushed, so the call is applied
             // only after its argument group and ')' have been reduced.
             processFun( Fsx_FunctionType.CALL );
             pushElement( element );
           }
           else
           {
             pushElement( element );
           }
         }

         // STOP applies everything left. The top goes through doExec, so an expression of just
         // Price returns that variable's value.
         processFun( Fsx_FunctionType.STOP );
         if( !stack.empty() )
         {
           result = doExec( stack.top() );
         }
         return result;
      }

      /// <summary>
      /// Local date with the time part set to midnight.
      /// </summary>
      internal static DateTime today()
      {
         DateTime result = DateTime.Now.Date;
         return result;
      }

      /// <summary>
      /// Local date and time.
      /// </summary>
      internal static DateTime now()
      {
         DateTime result = DateTime.Now;
         return result;
      }

      /// <summary>
      /// The tolerance is relative to the smaller magnitude, with a floor of 1e-12. Examples: 1e6
      /// and 1e6 + 1e-7 give eps 1e-6 and count as equal; 0 and 1e-13 give eps 1e-12 and also count
      /// as equal; 1 and 1.001 differ by 0.001, which exceeds 1e-12.
      /// </summary>
      internal static bool sameFloat(      double _a,       double _b )
      {
         double eps = Math.Max( Math.Min( Rtl.Abs( _a ), Rtl.Abs( _b ) ) * 1e-12, 1e-12 );
         bool result ;
         if( _a > _b )
         {
           result = _a - _b <= eps;
         }
         else
         {
           result = _b - _a <= eps;
         }
         return result;
      }

      /// <summary>
      /// Returns 0 within sameFloat's tolerance and -1 or 1 by order. It returns -2 when no ordered
      /// test holds, as when either value is NaN.
      /// </summary>
      internal int compareFloat(      double _a,       double _b )
      {
         int result ;
         if( sameFloat( _a, _b ) )
         {
           result = 0;
         }
         else if( _a < _b )
         {
           result = -1;
         }
         else if( _a > _b )
         {
           result = 1;
         }
         else
         {
           result = -2;
         }
         return result;
      }
  }
}
