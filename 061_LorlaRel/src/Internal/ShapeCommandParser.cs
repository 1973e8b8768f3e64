/*
 * Checks, shortens and pretty-prints a small language of drawing commands. Each record is a
 * command name followed by a parenthesised list of integer values, and ';' starts a comment that
 * runs to the end of the line. Validate, Compact and Format each walk the text one character at a
 * time through the same set of states. The current state and the comment return state are kept in
 * fields, so a record left open at the end of one call is continued by the next. Reset starts
 * over, and IsComplete tells whether the last call ended between records.
 */
using __Global = LorlaRel.RTL.__Global;
using System;
using System.Text;
using LorlaRel.RTL;
using LorlaRel.RENNORIX;
namespace Internal
{
#pragma warning disable 1591
class ShapeCommandParser
{
	/// <summary>
	/// state persists between calls; savedState holds the state to go back to when a comment ends
	/// at a newline.
	/// </summary>
	private ShapeCommandParserState state ; private   ShapeCommandParserState savedState ;
	/// <summary>
	/// Set when a FOR or END name is read. Validate uses it to accept an empty record such as E(),
	/// and Format uses it to indent commands by two spaces.
	/// </summary>
	private   bool blockMode ;
	public ShapeCommandParser()
	{
avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
		cc6.VTki();
		// Starts between records, so the first non-blank character begins a command name.
		Reset();
	}
	#region FIELDS
	/// <summary>
	/// Per-call scratch for Validate, passed by ref to the helpers: sb gathers the current name or
	/// value token, _err_s and _err_l track the error span, i and c are the position and character,
	/// and res is the result.
	/// </summary>
	internal struct ValidateContext
	{
		public System.Text.StringBuilder sb ;
		public Int32 _err_s ;
		public Int32 i ;
		public Char c ;
		public bool res ;
		public Int32 _err_l ;
		public ShapeCommandParser owner ;
		public string tmp ;
		/// <summary>
		/// False only for COLOR, whose values may not carry a unit letter.
		/// </summary>
		public bool unt ;
		public bool ok ;
		/// <summary>
		/// nov is the expected value count, or a negative code for COLOR (-3) and FOR (-1); cnov
		/// means the count must match exactly; anov counts the values read in the current record.
		/// </summary>
		public Int32 nov ;
		public bool cnov ;
		public Int32 anov ;
	}

	#endregion
	#region METHODS
	/// <summary>
	/// Returns false on a syntax error and sets errStart and errLength to the span of the offending
	/// token; the loop stops at the first error and leaves the state field at N_ERROR.
	/// </summary>
	public bool Validate ( string text , ref Int32 errStart , ref Int32 errLength )
	{
		#region Body method Validate

		ShapeCommandParser.ValidateContext ctx = default(ShapeCommandParser.ValidateContext);

		ctx._err_s = errStart;
		ctx._err_l = errLength;

		ctx.owner=this;
		// The outer finally copies the span back to errStart and errLength even if an exception
		// escapes.
		try
		{
			ctx.res = true;
			ctx.anov = 0;
			// blockMode is cleared for each call, and a comment left open by the previous call is
			// treated as ended by the end of that text.
			blockMode = false;
			if (state==ShapeCommandParserState.N_COMMENT) state =savedState;
			ctx.sb =new StringBuilder();
			try
			{
				ctx._err_s = 0;
				ctx._err_l = LorlaRel.RTL.__Global.StringLast (text);
				Int32 stop = LorlaRel.RTL.__Global.StringLast (text);
				#region Body for
				ctx.i = 0;
				// The do-while runs i from 0 through StringLast(text); stop is raised by one so
				// the loop test can be i != stop. When stop is below zero the body is skipped.
				if ( ctx.i <= stop )
				{
					stop++;

					do
					{
						ctx.c=text[ctx.i];
						switch (state)
						{
							// Reading a command name: it may not contain blanks or ')', and '('
							// closes it and looks it up.
							case ShapeCommandParserState.N_INITIAL:
							{
								#region Body case N_INITIAL
								switch (ctx.c)
								{
									case ';':
									{
										EnterComment(ref ctx);
										break;
									}
									case '\r':
									case '\n':
									case '\t':
									case ' ':
									case ')':
									{
										// The span runs from the name's first character up to
										// here; for "G (" that is start 0, length 1.
										SetError(ref ctx);
										break;
									}
									case '(':
									{
										state = ShapeCommandParserState.N_RECORD_NAME;
										CheckCommand(ref ctx);
										break;
									}
									default:
									{
										AppendChar(ref ctx);
										break;
									}
								}
								break;
								#endregion
							}
							case ShapeCommandParserState.N_COMMENT:
							{
								#region Body case N_COMMENT
								if (ctx.c=='\n'){state=savedState;}
								break;
								#endregion
							}
							// First character after '(': anov is reset here so each record counts
							// only its own values.
							case ShapeCommandParserState.N_RECORD_NAME:
							{
								#region Body case N_RECORD_NAME
								ctx.anov=0;

								switch (ctx.c)
								{
									case ';':
									{
										EnterComment(ref ctx);
										break;
									}
									case ')':
									{
										// An empty record is allowed only right after FOR or END,
										// and it ends the record without the count check.
										if (blockMode)
										{
											state=ShapeCommandParserState.N_EOL;
											blockMode=false;
										}
										else
										{
											// sb is empty after the name lookup, so AppendChar
											// moves the error start to this character and the
											// length is then forced to 1.
											AppendChar(ref ctx);
											SetError(ref ctx);
											ctx._err_l = 1;
										}
										break;
									}
									case '?':
									{
										AppendChar(ref ctx);
										SetError(ref ctx);
										ctx._err_l = 1;
										break;
									}
									case '\r':
									case '\n':
									case '\t':
									case ' ':
									{
										state = ShapeCommandParserState.N_PARAM_SEP;
										break;
									}
									default:
									{
										state = ShapeCommandParserState.N_NAME;
										AppendChar(ref ctx);
										break;
									}
								}
								break;
								#endregion
							}
							// Inside a value token. A blank, ',' or ')' ends it, while a sign ends
							// it and starts the next one, so "10-5" gives two values, 10 and -5.
							case ShapeCommandParserState.N_NAME:
							{
								#region Body case N_NAME
								switch (ctx.c)
								{
									case ';':
									{
										EnterComment(ref ctx);
										break;
									}
									case '\r':
									case '\n':
									case '\t':
									case ' ':
									case ',':
									{
										state = ShapeCommandParserState.N_PARAM_SEP;
										CheckValue(ref ctx);
										break;
									}
									case '+':
									case '-':
									{
										CheckValue(ref ctx);
										AppendChar(ref ctx);
										break;
									}
									// A unit letter is kept with its token and ends it; CheckValue
									// strips it after checking unt.
									case 'X':
									case 'T':
									case 'W':
									case 'S':
									case '%':
									case 'P':
									{
										AppendChar(ref ctx);
										state = ShapeCommandParserState.N_PARAM_SEP;
										CheckValue(ref ctx);
										break;
									}
									case ')':
									{
										state = ShapeCommandParserState.N_RECORD_END;
										CheckValue(ref ctx);
										break;
									}
									default:
									{
										AppendChar(ref ctx);
										break;
									}
								}
								break;
								#endregion
							}
							// Between records: blanks are skipped and anything else begins the
							// next command name.
							case ShapeCommandParserState.N_EOL:
							{
								#region Body case N_EOL
								switch (ctx.c)
								{
									case ';':
									{
										EnterComment(ref ctx);
										break;
									}
									case '\r':
									case '\n':
									case '\t':
									case ' ':
									{
										break;
									}
									default:
									{
										state = ShapeCommandParserState.N_INITIAL;
										AppendChar(ref ctx);
										break;
									}
								}
								break;
								#endregion
							}
							// Between values: blanks and commas are skipped, and any other
							// character starts a new token.
							case ShapeCommandParserState.N_PARAM_SEP:
							{
								#region Body case N_PARAM_SEP
								switch (ctx.c)
								{
									case ';':
									{
										EnterComment(ref ctx);
										break;
									}
									case '\r':
									case '\n':
									case '\t':
									case ' ':
									case ',':
									{
										break;
									}
									case ')':
									{
										state = ShapeCommandParserState.N_RECORD_END;
										break;
									}
									default:
									{
										state = ShapeCommandParserState.N_NAME;
										AppendChar(ref ctx);
										break;
									}
								}
								break;
								#endregion
							}
						}

						// Once the record's ')' is read, the value count is checked against the
						// command's rule and the state moves on to between records.
						if (state==ShapeCommandParserState.N_RECORD_END)
						{

							state = ShapeCommandParserState.N_EOL;
							// COLOR takes 1 or 3 values.
							if (ctx.nov==-3)
							{
								if ((ctx.anov!=3)&&(ctx.anov!=1))  SetError(ref ctx);
							}
							else if (ctx.nov==-1)
							{
								// FOR takes 0 or 1 values.
								if ((ctx.anov!=1)&&(ctx.anov!=0))  SetError(ref ctx);
							}
							else if (ctx.cnov)
							{
								// Exact counts: GOTO, LINE and WIDTH take 1, MOVE takes 2 and END
								// takes 0.
								if (ctx.anov!=ctx.nov)  SetError(ref ctx);
							}
							else
							{
								// DRAW, OUTLINE and FILL need at least 2, 4 or 6 values and an
								// even count, so DRAW with 4 values passes and with 3 fails.
								if ((ctx.anov<ctx.nov)||(ctx.anov%2!=0))  SetError(ref ctx);
							}
						}
						else if (state==ShapeCommandParserState.N_ERROR) break;

						ctx.i++ ;
					}
					while ( ctx.i != stop );

				}
				#endregion
				// At the end of the text a bare name with no '(' is an error and a pending value
				// token is checked. Other states are left as they are, so the next call can
				// continue the record.
				if (state!=ShapeCommandParserState.N_ERROR)
				{
					#region Body switch
					switch (state)
					{
						case ShapeCommandParserState.N_INITIAL:
						{
							SetError(ref ctx);
							break;
						}
						case ShapeCommandParserState.N_NAME:
						{
							state = ShapeCommandParserState.N_PARAM_SEP;
							CheckValue(ref ctx);
							break;
						}
					}
					#endregion
				}
			}
			finally {object obj = ctx.sb;__Global.FreeObject(ref obj);ctx.sb=(System.Text.StringBuilder)(obj);}
			return ctx.res;
		}
		finally {errStart=ctx._err_s;errLength=ctx._err_l;}
		#endregion
	}

	/// <summary>
	/// Rewrites the text with every known command name shortened to one letter and whitespace
	/// between records removed; record contents and comments are copied as they are. It does not
	/// validate, and a name that matches no command writes nothing, leaving only its parenthesised
	/// part.
	/// </summary>
	public string Compact ( string text )
	{
		#region Body method Compact

		ShapeCommandParser.CompactContext ctx = default(ShapeCommandParser.CompactContext);
		// prev holds the state after the previous character and is used to keep the newline that
		// closes a comment.
		ShapeCommandParserState prev = ShapeCommandParserState.N_EOL;
		string result;

		ctx.owner = this;
		
		result="";
		if (state==ShapeCommandParserState.N_COMMENT) state =savedState;
		ctx.sb =new StringBuilder();
		ctx.sbres =new StringBuilder();
		try
		{
			Int32 stop = LorlaRel.RTL.__Global.StringLast (text);

			Int32 i;
			i=0;
			#region Body for
 			if ( i <= stop )
			{
				stop++;
							  
				do
				{
					ctx.c=text[i];
					switch (state)
					{
						case ShapeCommandParserState.N_INITIAL:
						{
							#region Body case N_INITIAL
							switch (ctx.c)
							{
								case ';':
								{
									EnterComment(ref ctx);
									break;
								}
								case '(':
								{
									state = ShapeCommandParserState.N_RECORD_NAME;
									// The name gathered in sb goes out as its one-letter form
									// before the '(' is appended below.
									CompactCommand(ref ctx);
									break;
								}
								default:
								{
									AppendChar(ref ctx);
									break;
								}
							}
							break;

							#endregion
						}
						case ShapeCommandParserState.N_COMMENT:
						{
							#region Body case N_COMMENT
							if (ctx.c=='\n'){state=savedState;}
							break;

							#endregion
						}
						// Inside a record Compact only tracks where the record ends; every
						// character, blanks included, is copied by the default branch below.
						case ShapeCommandParserState.N_RECORD_NAME:
						{
							#region Body case N_RECORD_NAME
							switch (ctx.c)
							{
								case ';':
								{
									EnterComment(ref ctx);
									break;
								}
								case ')':
								{
									state = ShapeCommandParserState.N_RECORD_END;
									break;
								}
								default:
								{
									state = ShapeCommandParserState.N_PARAM_SEP;
									break;
								}
							}
							break;

							#endregion
						}
						case ShapeCommandParserState.N_NAME:
						{
							#region Body case N_NAME
							break;

							#endregion
						}
						case ShapeCommandParserState.N_EOL:
						{
							#region Body case N_EOL
							switch (ctx.c)
							{
								case ';':
								{
									EnterComment(ref ctx);
									break;
								}
								case '\r':
								case '\n':
								case '\t':
								case ' ':
								{
									break;
								}
								default:
								{
									state=ShapeCommandParserState.N_INITIAL;
									AppendChar(ref ctx);
									break;
								}
							}
							break;

							#endregion
						}
						case ShapeCommandParserState.N_PARAM_SEP:
						{
							#region Body case N_PARAM_SEP
							switch (ctx.c)
							{
								case ';':
								{
									EnterComment(ref ctx);
									break;
								}
								case ')':
								{
									state=ShapeCommandParserState.N_RECORD_END;
									break;
								}
								default:
								{
									break;
								}
							}
							break;

							#endregion
						}
					}

					#region Body switch
					switch (state)
					{
						case ShapeCommandParserState.N_INITIAL:
						{
							break;
						}

						// Whitespace between records is dropped, except the newline that ends a
						// comment. Comment text is still appended by the default branch.
						case ShapeCommandParserState.N_EOL:
						{
							if ( ctx.c != '\r' && ctx.c != '\n' && ctx.c != '\t' &&
															 ctx.c != ' ' || prev==ShapeCommandParserState.N_COMMENT )
															  ctx.sbres.Append ( ctx.c );
							break;
						}
						default:
						{
							ctx.sbres.Append ( ctx.c );
							break;
						}
					}

					#endregion

					// N_RECORD_END lasts for one character, so the ')' has already been copied
					// when the state moves on.
					if (state==ShapeCommandParserState.N_RECORD_END)state =ShapeCommandParserState.N_EOL;
					prev=state;

					i ++ ;
				}
				while ( i != stop );

 			}
			// For "DRAW( 1 2 )  MOVE(3 4)" the result is "D( 1 2 )M(3 4)".
			result =ctx.sbres.ToString();
			#endregion
		}
		finally {object obj = ctx.sbres;__Global.FreeObject(ref obj);ctx.sbres=(System.Text.StringBuilder)(obj);object obj2 = ctx.sb;__Global.FreeObject(ref obj2);ctx.sb=(System.Text.StringBuilder)(obj2);}
		return result;
		#endregion
	}

	/// <summary>
	/// Rewrites the text with full command names, one record per line, and commands between FOR and
	/// END indented by two spaces; record contents and comments are copied as they are. For F(3)M(1
	/// 2)E() it gives three lines: FOR(3), "  MOVE(1 2)" and END().
	/// </summary>
	public string Format ( string text )
	{
		#region Body method Format

		ShapeCommandParser.FormatContext ctx = default(ShapeCommandParser.FormatContext);
		ShapeCommandParserState prev = ShapeCommandParserState.N_EOL;
		string result;

		ctx.owner = this;
		
		result="";
		// blockMode is not cleared here, so indentation carries over from earlier Format calls
		// until END, Validate or Reset clears it.
		if (state==ShapeCommandParserState.N_COMMENT) state =savedState;
		ctx.sb =new StringBuilder();
		ctx.sbres =new StringBuilder();
		try
		{
			Int32 stop = LorlaRel.RTL.__Global.StringLast (text);

			Int32 i;
			i=0;
			#region Body for
 			if ( i <= stop )
			{
				stop++;
							  
				do
				{
					ctx.c=text[i];
					switch (state)
					{
						case ShapeCommandParserState.N_INITIAL:
						{
							#region Body case N_INITIAL
							switch (ctx.c)
							{
								case ';':
								{
									EnterComment(ref ctx);
									break;
								}
								case '(':
								{
									state = ShapeCommandParserState.N_RECORD_NAME;
									FormatCommand(ref ctx);
									break;
								}
								default:
								{
									AppendChar(ref ctx);
									break;
								}
							}
							break;

							#endregion
						}
						case ShapeCommandParserState.N_COMMENT:
						{
							#region Body case N_COMMENT
							if (ctx.c=='\n'){state=savedState;}
							break;

							#endregion
						}
						case ShapeCommandParserState.N_RECORD_NAME:
						{
							#region Body case N_RECORD_NAME
							switch (ctx.c)
							{
								case ';':
								{
									EnterComment(ref ctx);
									break;
								}
								case ')':
								{
									state = ShapeCommandParserState.N_RECORD_END;
									break;
								}
								default:
								{
									state = ShapeCommandParserState.N_PARAM_SEP;
									break;
								}
							}
							break;

							#endregion
						}
						case ShapeCommandParserState.N_NAME:
						{
							#region Body case N_NAME
							break;

							#endregion
						}
						case ShapeCommandParserState.N_EOL:
						{
							#region Body case N_EOL
							switch (ctx.c)
							{
								case ';':
								{
									EnterComment(ref ctx);
									break;
								}
								case '\r':
								case '\n':
								case '\t':
								case ' ':
								{
									break;
								}
								// '&' between records is skipped like a blank and never reaches
								// the output.
								case '&':
								{
									break;
								}
								default:
								{
									state=ShapeCommandParserState.N_INITIAL;
									AppendChar(ref ctx);
									break;
								}
							}
							break;

							#endregion
						}
						case ShapeCommandParserState.N_PARAM_SEP:
						{
							#region Body case N_PARAM_SEP
							switch (ctx.c)
							{
								case ';':
								{
									EnterComment(ref ctx);
									break;
								}
								case ')':
								{
									state=ShapeCommandParserState.N_RECORD_END;
									break;
								}
								default:
								{
									break;
								}
							}
							break;

							#endregion
						}
					}

					// Characters between records are not copied, except the newline that ends a
					// comment. Name characters reach the output through FormatCommand, so only the
					// '(' onward is appended here.
					if (((state!=ShapeCommandParserState.N_INITIAL)&&(state!=ShapeCommandParserState.N_EOL))||(prev==ShapeCommandParserState.N_COMMENT)) ctx.sbres.Append ( ctx.c );
					prev=state;
					// The line break is added after the ')' itself has been appended above.
					if (state==ShapeCommandParserState.N_RECORD_END)
					{
						ctx.sbres.Append ( "\r\n" );
						state=ShapeCommandParserState.N_EOL;
					}

					i ++ ;
				}
				while ( i != stop );

 			}
			result =ctx.sbres.ToString();
			#endregion
		}
		finally {object obj = ctx.sbres;__Global.FreeObject(ref obj);ctx.sbres=(System.Text.StringBuilder)(obj);object obj2 = ctx.sb;__Global.FreeObject(ref obj2);ctx.sb=(System.Text.StringBuilder)(obj2);}
		return result;
		#endregion
	}

	public bool IsComplete (  )
	{

		#region Body method IsComplete

		bool result;

		// The && binds tighter than ||, so the savedState test applies only to the comment case: a
		// comment that began between records still counts as complete.
		return (result= (state==ShapeCommandParserState.N_EOL)||(state==ShapeCommandParserState.N_COMMENT)&&(savedState==ShapeCommandParserState.N_EOL)) ;
		#endregion
	}

	/// <summary>
	/// Returns to the between-records state and clears blockMode; the constructor calls this too.
	/// </summary>
	public void Reset (  )
	{
		#region Body method Reset
		state =ShapeCommandParserState.N_EOL;
		savedState =ShapeCommandParserState.N_EOL;
		blockMode = false;
		#endregion
	}

	internal static void AppendChar ( ref ShapeCommandParser.ValidateContext ctx )
	{
		#region Body method AppendChar

		// The first character of a token records its index as the error start, so later SetError
		// calls measure from there.
		if (ctx.sb .Length==0)  ctx._err_s = ctx.i;
		ctx.sb.Append(ctx.c);
		#endregion
	}

	internal static void SetError ( ref ShapeCommandParser.ValidateContext ctx )
	{
		#region Body method SetError

		ctx.res = false;
		// The length runs from the token start up to the current character, not including it. For
		// "XYZ(" the unknown name gives start 0 and length 3.
		ctx._err_l = ctx.i-ctx._err_s;
		ctx.owner.state =ShapeCommandParserState.N_ERROR;
		#endregion
	}

	internal static void EnterComment ( ref ShapeCommandParser.ValidateContext ctx )
	{
		#region Body method EnterComment

		// Remembers the current state so the N_COMMENT case can return to it at the next newline.
		ctx.owner.savedState =ctx.owner.state;
		ctx.owner.state =ShapeCommandParserState.N_COMMENT;
		#endregion
	}

	/// <summary>
	/// Looks up the name gathered in sb, accepting the full word or its one-letter form (FILL's is
	/// I); string == makes the match case-sensitive. It sets the count rule for the record and
	/// clears sb for the values. An unknown name is an error spanning the name.
	/// </summary>
	internal static void CheckCommand ( ref ShapeCommandParser.ValidateContext ctx )
	{
		#region Body method CheckCommand

		ctx.tmp = ctx.sb.ToString();
		ctx.sb.Clear();
		// Units are allowed unless COLOR below turns them off.
		ctx.unt = true;
		ctx.ok = false;
		ctx.ok = (ctx.tmp=="GOTO") ? true : ctx.ok;
		ctx.ok = (ctx.tmp=="G") ? true : ctx.ok;
		if (ctx.ok)
		{
			ctx.nov = 1;
			ctx.cnov = true;
			return;
		}
		ctx.ok = (ctx.tmp=="MOVE") ? true : ctx.ok;
		ctx.ok = (ctx.tmp=="M") ? true : ctx.ok;
		if (ctx.ok)
		{
			ctx.nov = 2;
			ctx.cnov = true;
			return;
		}
		ctx.ok = (ctx.tmp=="FOR") ? true : ctx.ok;
		ctx.ok = (ctx.tmp=="F") ? true : ctx.ok;
		if (ctx.ok)
		{
			ctx.nov = -1;
			ctx.cnov = false;
			// FOR and END also set blockMode, which lets Validate accept their empty record.
			ctx.owner.blockMode=true;
			return;
		}
		ctx.ok = (ctx.tmp=="END") ? true : ctx.ok;
		ctx.ok = (ctx.tmp=="E") ? true : ctx.ok;
		if (ctx.ok)
		{
			ctx.nov = 0;
			ctx.cnov = true;
			ctx.owner.blockMode=true;
			return;
		}
		ctx.ok = (ctx.tmp=="DRAW") ? true : ctx.ok;
		ctx.ok = (ctx.tmp=="D") ? true : ctx.ok;
		if (ctx.ok)
		{
			ctx.nov = 2;
			ctx.cnov = false;
			return;
		}
		ctx.ok = (ctx.tmp=="LINE") ? true : ctx.ok;
		ctx.ok = (ctx.tmp=="L") ? true : ctx.ok;
		if (ctx.ok)
		{
			ctx.nov = 1;
			ctx.cnov = true;
			return;
		}
		ctx.ok = (ctx.tmp=="OUTLINE") ? true : ctx.ok;
		ctx.ok = (ctx.tmp=="O") ? true : ctx.ok;
		if (ctx.ok)
		{
			ctx.nov = 4;
			ctx.cnov = false;
			return;
		}
		ctx.ok = (ctx.tmp=="FILL") ? true : ctx.ok;
		ctx.ok = (ctx.tmp=="I") ? true : ctx.ok;
		if (ctx.ok)
		{
			ctx.nov = 6;
			ctx.cnov = false;
			return;
		}
		ctx.ok = (ctx.tmp=="WIDTH") ? true : ctx.ok;
		ctx.ok = (ctx.tmp=="W") ? true : ctx.ok;
		if (ctx.ok)
		{
			ctx.nov = 1;
			ctx.cnov = true;
			return;
		}
		ctx.ok = (ctx.tmp=="COLOR") ? true : ctx.ok;
		ctx.ok = (ctx.tmp=="C") ? true : ctx.ok;
		if (ctx.ok)
		{
			ctx.nov = -3;
			ctx.cnov = false;
			ctx.unt = false;
			return;
		}
		if (!ctx.ok)  SetError(ref ctx);

		#endregion
	}

	/// <summary>
	/// Checks the token gathered in sb as one value. It must start with a digit or sign and end
	/// with a digit or, when unt allows, a unit letter, and the part before the unit must parse as
	/// an integer. An empty sb returns without counting anything.
	/// </summary>
	internal static void CheckValue ( ref ShapeCommandParser.ValidateContext ctx )
	{
		#region Body method CheckValue

		Char dig;
		Int32 len;
		Int32 value;
		bool noDigit;

		if (ctx.sb.Length==0) {
			return;
		}
		ctx.tmp=ctx.sb.ToString();
		ctx.sb.Clear();
		dig = ctx.tmp[0];
		ctx.ok = false;
		// 48 to 57 are the character codes of '0' to '9'.
		if ( (dig>=48 && dig<=57) || dig == '+' || dig == '-' ) {
			ctx.ok = true;
		}
		if (!ctx.ok)  {
			SetError(ref ctx);
			return;
		}
		// The last character decides whether a unit letter is present. For "12X" it is 'X', len
		// drops from 3 to 2, and "12" is parsed.
		dig = ctx.tmp[LorlaRel.RTL.__Global.StringLast( (ctx.tmp))];
		noDigit = false;
		ctx.ok = false;
		len = ctx.tmp.Length;
		if ( (dig>=48 && dig<=57) ) {
			ctx.ok = true;
		} else {
			switch ( (dig) ) {
				case 'X':
				case 'T':
				case 'W':
				case 'S':
				case '%':
				case 'P': {
					noDigit = true; //convert unit
					ctx.ok = ctx.unt;
					len--;
					
				break;}
				default: {
					
				break;}
			}
		}
		if (!ctx.ok)  {
			SetError(ref ctx);
			// Widens the span by one so the rejected unit letter is included.
			if (noDigit)  ctx._err_l = ctx._err_l+1;
			return;
		}
		ctx.tmp = LorlaRel.RTL.__Global.Copy(ctx.tmp,0,len);
		if (!LorlaRel.RTL.__Global.TryStrToInt((ctx.tmp),out value))  SetError(ref ctx);
		// The value is counted even if parsing failed; SetError has already moved the state to
		// N_ERROR, which stops the loop before the count is checked.
		ctx.anov = ctx.anov+1;
		#endregion
	}

	/// <summary>
	/// The Compact and Format helpers below only gather characters and write output; they keep no
	/// error span.
	/// </summary>
	internal static void AppendChar ( ref ShapeCommandParser.CompactContext ctx )
	{
		#region Body method AppendChar

		ctx.sb.Append(ctx.c);
		#endregion
	}

	internal static void EnterComment ( ref ShapeCommandParser.CompactContext ctx )
	{
		#region Body method EnterComment

		ctx.owner.savedState =ctx.owner.state;
		ctx.owner.state =ShapeCommandParserState.N_COMMENT;
		#endregion
	}

	/// <summary>
	/// Appends the one-letter form of a known full or short name to the output; an unknown name
	/// appends nothing.
	/// </summary>
	internal static void CompactCommand ( ref ShapeCommandParser.CompactContext ctx )
	{
		#region Body method CompactCommand

		ctx.tmp = ctx.sb.ToString();
		ctx.sb.Clear();
		ctx.ok = false;
		ctx.ok = (ctx.tmp=="GOTO") ? true : ctx.ok;
		ctx.ok = (ctx.tmp=="G") ? true : ctx.ok;
		if (ctx.ok)
		{
			ctx.sbres.Append("G");
			return;
		}
		ctx.ok = (ctx.tmp=="MOVE") ? true : ctx.ok;
		ctx.ok = (ctx.tmp=="M") ? true : ctx.ok;
		if (ctx.ok)
		{
			ctx.sbres.Append("M");
			return;
		}
		ctx.ok = (ctx.tmp=="FOR") ? true : ctx.ok;
		ctx.ok = (ctx.tmp=="F") ? true : ctx.ok;
		if (ctx.ok)
		{
			ctx.sbres.Append("F");
			return;
		}
		ctx.ok = (ctx.tmp=="END") ? true : ctx.ok;
		ctx.ok = (ctx.tmp=="E") ? true : ctx.ok;
		if (ctx.ok)
		{
			ctx.sbres.Append("E");
			return;
		}
		ctx.ok = (ctx.tmp=="DRAW") ? true : ctx.ok;
		ctx.ok = (ctx.tmp=="D") ? true : ctx.ok;
		if (ctx.ok)
		{
			ctx.sbres.Append("D");
			return;
		}
		ctx.ok = (ctx.tmp=="LINE") ? true : ctx.ok;
		ctx.ok = (ctx.tmp=="L") ? true : ctx.ok;
		if (ctx.ok)
		{
			ctx.sbres.Append("L");
			return;
		}
		ctx.ok = (ctx.tmp=="OUTLINE") ? true : ctx.ok;
		ctx.ok = (ctx.tmp=="O") ? true : ctx.ok;
		if (ctx.ok)
		{
			ctx.sbres.Append("O");
			return;
		}
		ctx.ok = (ctx.tmp=="FILL") ? true : ctx.ok;
		ctx.ok = (ctx.tmp=="I") ? true : ctx.ok;
		if (ctx.ok)
		{
			ctx.sbres.Append("I");
			return;
		}
		ctx.ok = (ctx.tmp=="WIDTH") ? true : ctx.ok;
		ctx.ok = (ctx.tmp=="W") ? true : ctx.ok;
		if (ctx.ok)
		{
			ctx.sbres.Append("W");
			return;
		}
		ctx.ok = (ctx.tmp=="COLOR") ? true : ctx.ok;
		ctx.ok = (ctx.tmp=="C") ? true : ctx.ok;
		if (ctx.ok)
		{
			ctx.sbres.Append("C");
			return;
		}

		#endregion
	}

	internal static void AppendChar ( ref ShapeCommandParser.FormatContext ctx )
	{
		#region Body method AppendChar

		ctx.sb.Append(ctx.c);
		#endregion
	}

	internal static void EnterComment ( ref ShapeCommandParser.FormatContext ctx )
	{
		#region Body method EnterComment

		ctx.owner.savedState =ctx.owner.state;
		ctx.owner.state =ShapeCommandParserState.N_COMMENT;
		#endregion
	}

	internal static void WriteCommand ( ref ShapeCommandParser.FormatContext ctx , string name )
	{
		#region Body method WriteCommand

		// Indents by two spaces while blockMode is set.
		if (ctx.owner.blockMode)  ctx.sbres.Append("  ");
		ctx.sbres.Append(name);
		#endregion
	}

	/// <summary>
	/// Expands a full or short name to its full form. FOR turns indentation on after writing itself
	/// and END turns it off before writing, so both stay at the outer level.
	/// </summary>
	internal static void FormatCommand ( ref ShapeCommandParser.FormatContext ctx )
	{
		#region Body method FormatCommand

		ctx.tmp = ctx.sb.ToString();
		ctx.sb.Clear();
		ctx.ok = false;
		ctx.ok = (ctx.tmp=="GOTO") ? true : ctx.ok;
		ctx.ok = (ctx.tmp=="G") ? true : ctx.ok;
		if (ctx.ok)
		{
			WriteCommand(ref ctx ,"GOTO");
			return;
		}
		ctx.ok = (ctx.tmp=="MOVE") ? true : ctx.ok;
		ctx.ok = (ctx.tmp=="M") ? true : ctx.ok;
		if (ctx.ok)
		{
			WriteCommand(ref ctx ,"MOVE");
			return;
		}
		ctx.ok = (ctx.tmp=="FOR") ? true : ctx.ok;
		ctx.ok = (ctx.tmp=="F") ? true : ctx.ok;
		if (ctx.ok)
		{
			WriteCommand(ref ctx ,"FOR");
			ctx.owner.blockMode=true;
			return;
		}
		ctx.ok = (ctx.tmp=="END") ? true : ctx.ok;
		ctx.ok = (ctx.tmp=="E") ? true : ctx.ok;
		if (ctx.ok)
		{
			ctx.owner.blockMode=false;
			WriteCommand(ref ctx ,"END");
			return;
		}
		ctx.ok = (ctx.tmp=="DRAW") ? true : ctx.ok;
		ctx.ok = (ctx.tmp=="D") ? true : ctx.ok;
		if (ctx.ok)
		{
			WriteCommand(ref ctx ,"DRAW");
			return;
		}
		ctx.ok = (ctx.tmp=="LINE") ? true : ctx.ok;
		ctx.ok = (ctx.tmp=="L") ? true : ctx.ok;
		if (ctx.ok)
		{
			WriteCommand(ref ctx ,"LINE");
			return;
		}
		ctx.ok = (ctx.tmp=="OUTLINE") ? true : ctx.ok;
		ctx.ok = (ctx.tmp=="O") ? true : ctx.ok;
		if (ctx.ok)
		{
			WriteCommand(ref ctx ,"OUTLINE");
			return;
		}
		ctx.ok = (ctx.tmp=="FILL") ? true : ctx.ok;
		ctx.ok = (ctx.tmp=="I") ? true : ctx.ok;
		if (ctx.ok)
		{
			WriteCommand(ref ctx ,"FILL");
			return;
		}
		ctx.ok = (ctx.tmp=="WIDTH") ? true : ctx.ok;
		ctx.ok = (ctx.tmp=="W") ? true : ctx.ok;
		if (ctx.ok)
		{
			WriteCommand(ref ctx ,"WIDTH");
			return;
		}
		ctx.ok = (ctx.tmp=="COLOR") ? true : ctx.ok;
		ctx.ok = (ctx.tmp=="C") ? true : ctx.ok;
		if (ctx.ok)
		{
			WriteCommand(ref ctx ,"COLOR");
			return;
		}

		#endregion
	}
	/// <summary>
	/// Per-call scratch for Format: sb gathers the command name and sbres builds the output.
	/// </summary>
	internal struct FormatContext
	{
		public System.Text.StringBuilder sb ;
		public Char c ;
		public ShapeCommandParser owner ;
		public System.Text.StringBuilder sbres ;
		public string tmp ;
		public bool ok ;
	}
	/// <summary>
	/// Per-call scratch for Compact, with the same roles as FormatContext.
	/// </summary>
	internal struct CompactContext
	{
		public System.Text.StringBuilder sb ;
		public Char c ;
		public ShapeCommandParser owner ;
		public string tmp ;
		public bool ok ;
		public System.Text.StringBuilder sbres ;
	}
	#endregion
}
#pragma warning restore 1591
}//namespace Internal
