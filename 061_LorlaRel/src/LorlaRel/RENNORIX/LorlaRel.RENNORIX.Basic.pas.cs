/*
 * Compiles a small line-decoration script, given as the constructor argument, into a flat array of
 * numeric commands, then replays those commands along a polyline to draw strokes and shapes beside
 * it. The constructor drives the tokenizer (nextChar, prevChar, nextToken) and one parse method
 * per keyword. Each parse method appends its numeric arguments to `commands`, followed by the
 * keyword's own opcode. At draw time DrawLine stores the points, prepareSegments measures them,
 * and execute walks the command array. A cursor kept in fields (distance, offset, posX, posY,
 * posAngle, segmentIndex) is placed by moveAlong. drawPoints collects output for the renderer, and
 * toPixels converts each argument through its unit suffix. All state lives in fields, so parsing
 * must finish before drawing, and prepareSegments must run before execute.
 */
namespace LorlaRel.RENNORIX
{
	using System;
	using LorlaRel.RTL;
	
	public class DRAROVEL_SymbolLineEx : DRAROVEL_SymbolAbstract
	{
		#region DRAROVEL_SymbolLineEx
		
		/// <summary>
		/// Polyline in pixels, set by DrawLine; point i is the end of the segment described by
		/// segments[i].
		/// </summary>
		internal System.Drawing.PointF[]  linePoints;
		internal System.String  script;
		/// <summary>
		/// Index of the next character nextChar will read; it only moves forward except through
		/// prevChar.
		/// </summary>
		internal System.Int32  scriptPos;
		/// <summary>
		/// Result of the last nextToken: 1 for ')', 2 to 11 for keywords, 20 to 26 for numbers by
		/// suffix, 998 for an unrecognized character and 999 for a number followed by a bad
		/// character.
		/// </summary>
		internal System.Int32  tokenType;
		/// <summary>
		/// Numeric value of the last number token, or for type 999 the index of the offending
		/// character.
		/// </summary>
		internal System.Int32  tokenValue;
		/// <summary>
		/// Sum of all segment lengths in pixels; percentages, negative FOR ends and LINE ends are
		/// measured against it.
		/// </summary>
		internal System.Single  totalLength;
		/// <summary>
		/// Entry i holds w, the length of the segment ending at point i, and w2, the distance from
		/// the start to point i-1; entry 0 has both zero.
		/// </summary>
		internal T_LineEntry[]  segments;
		/// <summary>
		/// Compiled program: argument entries (tokens 20 to 26) come first and are followed by the
		/// opcode that consumes them.
		/// </summary>
		internal T_Command[]  commands;
		/// <summary>
		/// Index in commands just after the latest FOR opcode; parseEnd stores it as the END jump
		/// target.
		/// </summary>
		internal System.Int32  loopStart;
		internal System.Single  posX;
		internal System.Single  posY;
		internal System.Single  posAngle;
		/// <summary>
		/// Cursor distance along the line from its first point, in pixels.
		/// </summary>
		internal System.Single  distance;
		/// <summary>
		/// Sideways displacement accumulated by MOVE and used by LINE and DRAW points; FOR restores
		/// it on every pass.
		/// </summary>
		internal System.Single  offset;
		/// <summary>
		/// Distance at which the current FOR loop stops; zero means no loop is active and disables
		/// the clamps in moveAlong and drawLineSegment.
		/// </summary>
		internal System.Single  loopEnd;
		internal System.Single  shapeX;
		internal System.Single  shapeY;
		internal System.Single  shiftX;
		internal System.Single  shiftY;
		/// <summary>
		/// Anchor position and direction captured by startShape so OUTLINE and FILL points stay
		/// fixed while shiftX/shiftY accumulate.
		/// </summary>
		internal System.Single  shapeAngle;
		/// <summary>
		/// Index of the first point of the segment the cursor is on; moveAlong only searches
		/// forward from here when moving ahead.
		/// </summary>
		internal System.Int32  segmentIndex;
		internal System.Drawing.PointF[]  drawPoints;

		/// <inheritdoc/>
		protected internal override System.Int32 getSymSize()
		{
			System.Int32 retValue = 0;
			// Symbol size is FPixelSize rounded to whole pixels.
			retValue = (int)LorlaRel.RTL.__Global.RoundS( FPixelSize ) ;
			return retValue ;
		}

		/// <inheritdoc/>
		protected internal override System.Int32 getRealSymWidth()
		{
			System.Int32 retValue = 0;
			// Width and height are a fixed 1; the constructor copies them into FWidth and FHeight.
			retValue = 1 ;
			return retValue ;
		}

		/// <inheritdoc/>
		protected internal override System.Int32 getRealSymHeight()
		{
			System.Int32 retValue = 0;
			retValue = 1 ;
			return retValue ;
		}


		/// <inheritdoc/>
		protected internal override void doDestroy()
		{
			
			base.doDestroy();
		}

		/// <summary>
		/// Returns the next script character and advances, or '\0' once past the end; nextToken
		/// treats '\0' as end of input.
		/// </summary>
		internal System.Char nextChar()
		{
			System.Char retValue = '\0';
			if ( ( scriptPos ) <= ( LorlaRel.RTL.__Global.StringLast( script ) ) )
			{
				retValue = script[ scriptPos ] ;
				scriptPos ++ ;
			}
			else
			{
				retValue = '\0';
			} 
			return retValue ;
		}

		/// <summary>
		/// Steps back one character so the character that ended a number is read again by the next
		/// nextToken call.
		/// </summary>
		internal void prevChar()
		{
			scriptPos -- ;
		}

		/// <summary>
		/// Character state machine that returns false at end of input, otherwise true with
		/// tokenType and tokenValue set. For example, "MOVE(10P,-5)" yields MOVE (5), 10 with type
		/// 26, -5 with type 20 and then ')' (1).
		/// </summary>
		internal System.Boolean nextToken()
		{
			System.Boolean retValue = false;
			System.Char ch = '\0';
			System.String word = "";
			System.Int32 state = 0;
			System.Boolean[] numberChars = new System.Boolean[128];
			System.Boolean[] letterChars = new System.Boolean[128];
			
			retValue = false ;
			tokenType = 0 ;
			tokenValue = 0 ;
			state = 0 ;
			// The first character is read before the loop; each state either consumes more
			// characters or leaves ch for the next state to inspect.
			ch = nextChar() ;
			if ( ch == '\0' )
			{
				return retValue ;
			}
			
			// A single leading '&' is skipped before scanning starts.
			if ( ch == '&' )
			{
				ch = nextChar() ;
			}
			
			// Signs count as number characters, so "-5" and "+5" start a number, and a sign inside
			// a number ends it.
			numberChars = __Global.PrepareCharSet(new  System.String[] {"-", "+", "09", }
			) ;
			// Only upper-case letters start a keyword; lower-case letters fall through to state
			// 999 and give type 998.
			letterChars = __Global.PrepareCharSet(new  System.String[] {"AZ", }
			) ;
			while ( ch != '\0' )
			{
				switch ( state )
				{
					// State 0 skips line breaks, spaces and commas, and picks the next state from
					// the first meaningful character.
					case 0 :
						if ( ch == '\r' )
						{
							ch = nextChar() ;
						}
						else
						if ( ch == '\n' )
						{
							ch = nextChar() ;
						}
						else
						if ( ch == ';' )
						{
							// ';' starts a comment that state 1 skips up to the next '\r'.
							state = 1 ;
						}
						else
						if ( ch == ' ' )
						{
							ch = nextChar() ;
						}
						else
						if ( ch == ',' )
						{
							ch = nextChar() ;
						}
						else
						if ( ch == ')' )
						{
							state = 3 ;
						}
						else
						if ( __Global.InCharSet( ch, numberChars ) )
						{
							state = 6 ;
						}
						else
						if ( __Global.InCharSet( ch, letterChars ) )
						{
							state = 9 ;
						}
						else
						{
							state = 999 ;
						} 
						break;
						
					// If the script ends inside a comment, ch becomes '\0', the loop exits and
					// nextToken returns false.
					case 1 :
						ch = nextChar() ;
						if ( ch == '\r' )
						{
							state = 0 ;
						}
						break;
						
					case 3 :
						tokenType = 1 ;
						retValue = true ;
						return retValue ;
						
					// Number state: each pass appends one character and then decides from the
					// following one whether the number goes on or ends.
					case 6 :
						tokenType = 20 ;
						if ( __Global.InCharSet( ch, numberChars ) )
						{
							word += new System.String( ch, 1 ) ;
							ch = nextChar() ;
						}
						
						switch ( ch )
						{
							case '0' :
							case '1' :
							case '2' :
							case '3' :
							case '4' :
							case '5' :
							case '6' :
							case '7' :
							case '8' :
							case '9' :
								break;
								
							// A sign ends the current number and is pushed back so it starts the
							// next one, so "10-5" gives 10 and -5.
							case '+' :
							case '-' :
								prevChar() ;
								tokenValue = LorlaRel.RTL.__Global.StrToInt( word ) ;
								retValue = true ;
								return retValue ;
								
							case ' ' :
								tokenValue = LorlaRel.RTL.__Global.StrToInt( word ) ;
								retValue = true ;
								return retValue ;
								
							case ',' :
								tokenValue = LorlaRel.RTL.__Global.StrToInt( word ) ;
								retValue = true ;
								return retValue ;
								
							// ')' is pushed back so the caller's next nextToken returns it as
							// token 1.
							case ')' :
								tokenValue = LorlaRel.RTL.__Global.StrToInt( word ) ;
								prevChar() ;
								retValue = true ;
								return retValue ;
								
							// A unit suffix is consumed and picks the token type that toPixels
							// later converts with.
							case '%' :
								tokenValue = LorlaRel.RTL.__Global.StrToInt( word ) ;
								tokenType = 21 ;
								retValue = true ;
								return retValue ;
								
							case 'P' :
								tokenValue = LorlaRel.RTL.__Global.StrToInt( word ) ;
								tokenType = 26 ;
								retValue = true ;
								return retValue ;
								
							case 'X' :
								tokenValue = LorlaRel.RTL.__Global.StrToInt( word ) ;
								tokenType = 22 ;
								retValue = true ;
								return retValue ;
								
							case 'T' :
								tokenValue = LorlaRel.RTL.__Global.StrToInt( word ) ;
								tokenType = 23 ;
								retValue = true ;
								return retValue ;
								
							case 'W' :
								tokenValue = LorlaRel.RTL.__Global.StrToInt( word ) ;
								tokenType = 24 ;
								retValue = true ;
								return retValue ;
								
							case 'S' :
								tokenValue = LorlaRel.RTL.__Global.StrToInt( word ) ;
								tokenType = 25 ;
								retValue = true ;
								return retValue ;
								
							// Any other terminator, including end of input, gives type 999 with
							// the index of that character; a number at the very end of the script
							// therefore ends up here.
							default :
								tokenType = 999 ;
								tokenValue = scriptPos - 1 ;
								retValue = true ;
								return retValue ;
						}//switch
						
						break;
						
					// Keyword state collects every character until '(', and the '(' itself is
					// already consumed. If '(' never comes, the loop runs to end of input and
					// nextToken returns false.
					case 9 :
						if ( ch == '(' )
						{
							// Trim drops spaces around the collected word, so "MOVE (" works.
							word = LorlaRel.RTL.__Global.Trim( word ) ;
							state = 2 ;
						}
						else
						{
							word += new System.String( ch, 1 ) ;
							ch = nextChar() ;
						} 
						break;
						
					// Maps each full keyword and its one-letter form to an opcode; any other word
					// raises a syntax exception.
					case 2 :
						if ( word == "GOTO" )
						{
							tokenType = 4 ;
						}
						else
						if ( word == "G" )
						{
							tokenType = 4 ;
						}
						else
						if ( word == "MOVE" )
						{
							tokenType = 5 ;
						}
						else
						if ( word == "M" )
						{
							tokenType = 5 ;
						}
						else
						if ( word == "FOR" )
						{
							tokenType = 2 ;
						}
						else
						if ( word == "F" )
						{
							tokenType = 2 ;
						}
						else
						if ( word == "END" )
						{
							tokenType = 3 ;
						}
						else
						if ( word == "E" )
						{
							tokenType = 3 ;
						}
						else
						if ( word == "DRAW" )
						{
							tokenType = 7 ;
						}
						else
						if ( word == "D" )
						{
							tokenType = 7 ;
						}
						else
						if ( word == "OUTLINE" )
						{
							tokenType = 8 ;
						}
						else
						if ( word == "O" )
						{
							tokenType = 8 ;
						}
						else
						if ( word == "FILL" )
						{
							tokenType = 9 ;
						}
						else
						if ( word == "I" )
						{
							tokenType = 9 ;
						}
						else
						if ( word == "DRAW" )
						{
							tokenType = 7 ;
						}
						else
						if ( word == "D" )
						{
							tokenType = 7 ;
						}
						else
						if ( word == "LINE" )
						{
							tokenType = 6 ;
						}
						else
						if ( word == "L" )
						{
							tokenType = 6 ;
						}
						else
						if ( word == "WIDTH" )
						{
							tokenType = 11 ;
						}
						else
						if ( word == "W" )
						{
							tokenType = 11 ;
						}
						else
						if ( word == "COLOR" )
						{
							tokenType = 10 ;
						}
						else
						if ( word == "C" )
						{
							tokenType = 10 ;
						}
						else
						{
							throw new EGIS_Exception( "999 Syntax %s, line %d", "UNKNOWN TOKEN", scriptPos )   ;
						} 

						retValue = true ;
						return retValue ;

					case 999 :
						tokenType = 998 ;
						retValue = true ;
						return retValue ;
				}//switch
			}
			
			
			return retValue ;
		}

		internal void acceptToken()
		{
		}

		/// <summary>
		/// Appends one command by growing the array by one; the token is stored as a short.
		/// </summary>
		internal void addCommand(  System.Int32 _t, System.Int32 _v  )
		{
			System.Int32 _len = ( commands != null ) ? commands.Length : 0 ;
			System.Array.Resize<T_Command>( ref commands, _len + 1 ) ;
			commands[ _len ].Token = (short)_t ;
			commands[ _len ].Value = _v ;
		}

		/// <summary>
		/// FOR takes at most one argument, the loop length. The ')' also becomes a token-1 entry,
		/// which execute skips because it has no case for it.
		/// </summary>
		internal void parseFor()
		{
			DRAROVEL_SymbolLineEx self = this;
			System.Int32 argCount = 0;
			while ( self.nextToken(  )  )
			{
				switch ( tokenType )
				{
					case 20 :
					case 21 :
					case 22 :
					case 23 :
					case 24 :
					case 25 :
					case 26 :
						self.acceptToken(  ) ;
						argCount ++ ;
						self.addCommand(  tokenType, tokenValue  ) ;
						// continue re-enters the while loop for the next argument; the break after
						// the switch ends it once ')' has been seen.
						continue;

					case 1 :
						self.acceptToken(  ) ;
						self.addCommand(  tokenType, 0  ) ;
						break;

					default :
						self.acceptToken(  ) ;
						throw new EGIS_Exception( "999 Syntax %s, line %d", "UNKNOWN TOKEN", scriptPos )   ;
				}
				break;
			}
			if ( argCount > 1 )
			{
				throw new EGIS_Exception( "999 Syntax %s, line %d", "BAD NUMBER OF ARGUMENTS", scriptPos )   ;
			}
			
			// Without an argument the loop runs for 100 percent of the line.
			if ( argCount == 0 )
			{
				self.addCommand(  21, 100  ) ;
			}
			
			self.addCommand(  2, 0  ) ;
			// Records where the loop body starts, just after the FOR opcode; a second FOR before
			// END overwrites it.
			loopStart = ( commands != null ) ? commands.Length : 0 ;
		}

		/// <summary>
		/// END takes no arguments and stores the loop body start as its value, which execute jumps
		/// back to.
		/// </summary>
		internal void parseEnd()
		{
			DRAROVEL_SymbolLineEx self = this;
			System.Int32 argCount = 0;
			while ( self.nextToken(  )  )
			{
				switch ( tokenType )
				{
					case 20 :
					case 21 :
					case 22 :
					case 23 :
					case 24 :
					case 25 :
					case 26 :
						self.acceptToken(  ) ;
						argCount ++ ;
						self.addCommand(  tokenType, tokenValue  ) ;
						continue;

					case 1 :
						self.acceptToken(  ) ;
						self.addCommand(  tokenType, 0  ) ;
						break;

					default :
						self.acceptToken(  ) ;
						throw new EGIS_Exception( "999 Syntax %s, line %d", "UNKNOWN TOKEN", scriptPos )   ;
				}
				break;
			}
			if ( argCount > 0 )
			{
				throw new EGIS_Exception( "999 Syntax %s, line %d", "BAD NUMBER OF ARGUMENTS", scriptPos )   ;
			}
			
			self.addCommand(  3, loopStart  ) ;
		}

		/// <summary>
		/// GOTO takes exactly one distance argument.
		/// </summary>
		internal void parseGoto()
		{
			DRAROVEL_SymbolLineEx self = this;
			System.Int32 argCount = 0;
			while ( self.nextToken(  )  )
			{
				switch ( tokenType )
				{
					case 20 :
					case 21 :
					case 22 :
					case 23 :
					case 24 :
					case 25 :
					case 26 :
						self.acceptToken(  ) ;
						argCount ++ ;
						self.addCommand(  tokenType, tokenValue  ) ;
						continue;

					case 1 :
						self.acceptToken(  ) ;
						self.addCommand(  tokenType, 0  ) ;
						break;

					default :
						self.acceptToken(  ) ;
						throw new EGIS_Exception( "999 Syntax %s, line %d", "UNKNOWN TOKEN", scriptPos )   ;
				}
				break;
			}
			if ( argCount != 1 )
			{
				throw new EGIS_Exception( "999 Syntax %s, line %d", "BAD NUMBER OF ARGUMENTS", scriptPos )   ;
			}
			
			self.addCommand(  4, 0  ) ;
		}

		/// <summary>
		/// MOVE takes exactly two arguments: distance along the line and sideways offset.
		/// </summary>
		internal void parseMove()
		{
			DRAROVEL_SymbolLineEx self = this;
			System.Int32 argCount = 0;
			while ( self.nextToken(  )  )
			{
				switch ( tokenType )
				{
					case 20 :
					case 21 :
					case 22 :
					case 23 :
					case 24 :
					case 25 :
					case 26 :
						self.acceptToken(  ) ;
						argCount ++ ;
						self.addCommand(  tokenType, tokenValue  ) ;
						continue;

					case 1 :
						self.acceptToken(  ) ;
						self.addCommand(  tokenType, 0  ) ;
						break;

					default :
						self.acceptToken(  ) ;
						throw new EGIS_Exception( "999 Syntax %s, line %d", "UNKNOWN TOKEN", scriptPos )   ;
				}
				break;
			}
			if ( argCount != 2 )
			{
				throw new EGIS_Exception( "999 Syntax %s, line %d", "BAD NUMBER OF ARGUMENTS", scriptPos )   ;
			}
			
			self.addCommand(  5, 0  ) ;
		}

		/// <summary>
		/// LINE takes exactly one argument: the length to draw.
		/// </summary>
		internal void parseLine()
		{
			DRAROVEL_SymbolLineEx self = this;
			System.Int32 argCount = 0;
			while ( self.nextToken(  )  )
			{
				switch ( tokenType )
				{
					case 20 :
					case 21 :
					case 22 :
					case 23 :
					case 24 :
					case 25 :
					case 26 :
						self.acceptToken(  ) ;
						argCount ++ ;
						self.addCommand(  tokenType, tokenValue  ) ;
						continue;

					case 1 :
						self.acceptToken(  ) ;
						self.addCommand(  tokenType, 0  ) ;
						break;

					default :
						self.acceptToken(  ) ;
						throw new EGIS_Exception( "999 Syntax %s, line %d", "UNKNOWN TOKEN", scriptPos )   ;
				}
				break;
			}
			if ( argCount != 1 )
			{
				throw new EGIS_Exception( "999 Syntax %s, line %d", "BAD NUMBER OF ARGUMENTS", scriptPos )   ;
			}
			
			self.addCommand(  6, 0  ) ;
		}

		/// <summary>
		/// DRAW, OUTLINE and FILL take coordinate pairs, so the argument count must be even; zero
		/// passes the check.
		/// </summary>
		internal void parseDraw()
		{
			DRAROVEL_SymbolLineEx self = this;
			System.Int32 argCount = 0;
			while ( self.nextToken(  )  )
			{
				switch ( tokenType )
				{
					case 20 :
					case 21 :
					case 22 :
					case 23 :
					case 24 :
					case 25 :
					case 26 :
						self.acceptToken(  ) ;
						argCount ++ ;
						self.addCommand(  tokenType, tokenValue  ) ;
						continue;

					case 1 :
						self.acceptToken(  ) ;
						self.addCommand(  tokenType, 0  ) ;
						break;

					default :
						self.acceptToken(  ) ;
						throw new EGIS_Exception( "999 Syntax %s, line %d", "UNKNOWN TOKEN", scriptPos )   ;
				}
				break;
			}
			if ( ( argCount % 2 ) != 0 )
			{
				throw new EGIS_Exception( "999 Syntax %s, line %d", "BAD NUMBER OF ARGUMENTS", scriptPos )   ;
			}
			
			self.addCommand(  7, 0  ) ;
		}

		internal void parseOutline()
		{
			DRAROVEL_SymbolLineEx self = this;
			System.Int32 argCount = 0;
			while ( self.nextToken(  )  )
			{
				switch ( tokenType )
				{
					case 20 :
					case 21 :
					case 22 :
					case 23 :
					case 24 :
					case 25 :
					case 26 :
						self.acceptToken(  ) ;
						argCount ++ ;
						self.addCommand(  tokenType, tokenValue  ) ;
						continue;

					case 1 :
						self.acceptToken(  ) ;
						self.addCommand(  tokenType, 0  ) ;
						break;

					default :
						self.acceptToken(  ) ;
						throw new EGIS_Exception( "999 Syntax %s, line %d", "UNKNOWN TOKEN", scriptPos )   ;
				}
				break;
			}
			if ( ( argCount % 2 ) != 0 )
			{
				throw new EGIS_Exception( "999 Syntax %s, line %d", "BAD NUMBER OF ARGUMENTS", scriptPos )   ;
			}
			
			self.addCommand(  8, 0  ) ;
		}

		internal void parseFill()
		{
			DRAROVEL_SymbolLineEx self = this;
			System.Int32 argCount = 0;
			while ( self.nextToken(  )  )
			{
				switch ( tokenType )
				{
					case 20 :
					case 21 :
					case 22 :
					case 23 :
					case 24 :
					case 25 :
					case 26 :
						self.acceptToken(  ) ;
						argCount ++ ;
						self.addCommand(  tokenType, tokenValue  ) ;
						continue;

					case 1 :
						self.acceptToken(  ) ;
						self.addCommand(  tokenType, 0  ) ;
						break;

					default :
						self.acceptToken(  ) ;
						throw new EGIS_Exception( "999 Syntax %s, line %d", "UNKNOWN TOKEN", scriptPos )   ;
				}
				break;
			}
			if ( ( argCount % 2 ) != 0 )
			{
				throw new EGIS_Exception( "999 Syntax %s, line %d", "BAD NUMBER OF ARGUMENTS", scriptPos )   ;
			}
			
			self.addCommand(  9, 0  ) ;
		}

		/// <summary>
		/// COLOR accepts only plain numbers (type 20) and, unlike the other keywords, adds no
		/// command for ')'.
		/// </summary>
		internal void parseColor()
		{
			DRAROVEL_SymbolLineEx self = this;
			System.Int32 argCount = 0;
			while ( self.nextToken(  )  )
			{
				if ( tokenType == 20 )
				{
					self.acceptToken(  ) ;
					argCount ++ ;
					self.addCommand(  tokenType, tokenValue  ) ;
					continue;
				}
				else
				if ( tokenType == 1 )
				{
					self.acceptToken(  ) ;
					break;
				}
				self.acceptToken(  ) ;
				throw new EGIS_Exception( "999 Syntax %s, line %d", "UNKNOWN TOKEN", scriptPos )   ;
			}
			// One argument picks a symbol color, three give red, green and blue.
			if ( argCount != 1                  && argCount != 3 )
			{
				throw new EGIS_Exception( "999 Syntax %s, line %d", "BAD NUMBER OF ARGUMENTS", scriptPos )   ;
			}
			
			self.addCommand(  10, 0  ) ;
		}

		/// <summary>
		/// WIDTH takes exactly one argument and, like COLOR, adds no command for ')'.
		/// </summary>
		internal void parseWidth()
		{
			DRAROVEL_SymbolLineEx self = this;
			System.Int32 argCount = 0;
			while ( self.nextToken(  )  )
			{
				switch ( tokenType )
				{
					case 20 :
					case 21 :
					case 22 :
					case 23 :
					case 24 :
					case 25 :
					case 26 :
						self.acceptToken(  ) ;
						argCount ++ ;
						self.addCommand(  tokenType, tokenValue  ) ;
						continue;

					case 1 :
						self.acceptToken(  ) ;
						break;

					default :
						self.acceptToken(  ) ;
						throw new EGIS_Exception( "999 Syntax %s, line %d", "UNKNOWN TOKEN", scriptPos )   ;
				}
				break;
			}
			if ( argCount != 1 )
			{
				throw new EGIS_Exception( "999 Syntax %s, line %d", "BAD NUMBER OF ARGUMENTS", scriptPos )   ;
			}
			
			self.addCommand(  11, 0  ) ;
		}

		/// <summary>
		/// Measures the first _cnt points into segments and totalLength. For example, (0,0),
		/// (30,40), (30,100) give w values 0, 50 and 60, w2 values 0, 0 and 50, and totalLength
		/// 110.
		/// </summary>
		internal void prepareSegments(  System.Int32 _cnt  )
		{
			System.Int32 _idx = 0;
			System.Drawing.PointF _curr = new System.Drawing.PointF();
			System.Drawing.PointF _prev = new System.Drawing.PointF();
			System.Single _len = 0;
			System.Single _sec = 0;
			System.Single _a = 0;
			System.Single _a2 = 0;
			totalLength = 0 ;
			System.Array.Resize<T_LineEntry>( ref segments, _cnt ) ;
			_a = 0 ;
			_len = 0 ;
			for ( _idx = 0 ; _idx < _cnt ; _idx++ )
			{
				// The first entry has no preceding point, so its length and start distance stay
				// zero.
				if ( _idx == 0 )
				{
					_curr = linePoints[ _idx ] ;
					segments[ _idx ].w = _len ;
					segments[ _idx ].w2 = _len ;
					segments[ _idx ].tp = 0 ;
					segments[ _idx ].secant = 0 ;
					segments[ _idx ].angle = 0 ;
				}
				else
				{
					_prev = _curr ;
					_curr = linePoints[ _idx ] ;
					_len = (float)( LorlaRel.RTL.__Global.Sqrt( LorlaRel.RTL.__Global.Sqr( ( _curr.X - _prev.X )  ) + LorlaRel.RTL.__Global.Sqr( ( _curr.Y - _prev.Y )  )  ) ) ;
					segments[ _idx ].w = _len ;
					// w2 is read before totalLength grows, so it holds the distance from the start
					// to this segment's first point.
					segments[ _idx ].w2 = totalLength ;
					segments[ _idx ].tp = 0 ;
					segments[ _idx ].secant = 0 ;
					segments[ _idx ].angle = 0 ;
					totalLength += _len ;
					// The angle points back from the current point to the previous one, which is
					// opposite to the travel direction. It is stored on entry idx-1, so the angle
					// of segment idx sits one index lower and the last entry keeps 0.
					_a2 = (float)( LorlaRel.RTL.__Global.ArcTan2( ( _prev.Y - _curr.Y )  , ( _prev.X - _curr.X )  ) ) ;
					segments[ _idx - 1 ].angle = _a2 ;
					// From the third point on, tp records the sign of the turn at point idx-1 and
					// secant holds half of the turn angle.
					if ( _idx > 1 )
					{
						_sec = _a - _a2 ;
						if ( _sec < 0 )
						{
							segments[ _idx - 1 ].tp = -1 ;
						}
						else
						if ( _sec > 0 )
						{
							segments[ _idx - 1 ].tp = 1 ;
						}
						else
						{
							segments[ _idx - 1 ].tp = 0 ;
						} 

						segments[ _idx - 1 ].secant = _sec / 2 ;
					}
					
					_a = _a2 ;
				}
			}
		}

		internal void clearPoints()
		{
			System.Array.Resize<System.Drawing.PointF>( ref drawPoints, 0 ) ;
		}

		/// <summary>
		/// Adds a point that lies offset pixels to the side of the cursor, at posAngle plus a
		/// quarter turn, rounded to whole pixels. For a line running toward +X, posAngle is pi and
		/// a positive offset lands at negative Y.
		/// </summary>
		internal void addOffsetPoint()
		{
			System.Int32 _sz = 0;
			System.Drawing.PointF _p = new System.Drawing.PointF();
			double _sin = 0;
			double _cos = 0;
			_sin = 0 ;
			_cos = 0 ;
			_sz = ( drawPoints != null ) ? drawPoints.Length : 0 ;
			System.Array.Resize<System.Drawing.PointF>( ref drawPoints, _sz + 1 ) ;
			LorlaRel.RTL.__Global.SinCos( (float)( posAngle + 3.141592653589793 / 2 ), ref _sin, ref _cos ) ;
			_p.X = (float)LorlaRel.RTL.__Global.RoundS( ( posX + ( _cos * offset )  )  ) ;
			_p.Y = (float)LorlaRel.RTL.__Global.RoundS( ( posY + ( _sin * offset )  )  ) ;
			drawPoints[ _sz ] = _p ;
		}

		/// <summary>
		/// Adds a shape point at the anchor plus the shift vector, turned by shapeAngle+pi, which
		/// is the travel direction. shiftX therefore runs along the line and shiftY across it; for
		/// a line toward +X the shift is added unchanged.
		/// </summary>
		internal void addShapePoint()
		{
			System.Int32 _sz = 0;
			System.Drawing.PointF _p = new System.Drawing.PointF();
			double _sin = 0;
			double _cos = 0;
			_sin = 0 ;
			_cos = 0 ;
			_sz = ( drawPoints != null ) ? drawPoints.Length : 0 ;
			System.Array.Resize<System.Drawing.PointF>( ref drawPoints, _sz + 1 ) ;
			LorlaRel.RTL.__Global.SinCos( (float)( shapeAngle + 3.141592653589793 ), ref _sin, ref _cos ) ;
			_p.X = (float)LorlaRel.RTL.__Global.RoundS( ( shapeX + ( ( shiftX * _cos )  - ( shiftY * _sin )  )  )  ) ;
			_p.Y = (float)LorlaRel.RTL.__Global.RoundS( ( shapeY + ( ( shiftX * _sin )  + ( shiftY * _cos )  )  )  ) ;
			drawPoints[ _sz ] = _p ;
		}

		/// <summary>
		/// Moves the cursor by _dist along the line and adds _start to the sideways offset, then
		/// finds the segment that holds the new distance and interpolates posX/posY. For example,
		/// with the points above at distance 80, segment 2 matches (80 &lt; 50+60), 30 of 60 gives
		/// (30,70), and segmentIndex becomes 1.
		/// </summary>
		internal void moveAlong(  System.Single _dist, System.Single _start  )
		{
			System.Int32 _cnt = 0;
			System.Int32 _last = 0;
			System.Drawing.PointF _p1 = new System.Drawing.PointF();
			System.Drawing.PointF _p2 = new System.Drawing.PointF();
			System.Single _w = 0;
			System.Single _cdist = 0;
			distance += _dist ;
			offset += _start ;
			// Inside a FOR loop the cursor never passes loopEnd, and reaching it clears the
			// sideways offset.
			if ( ( loopEnd > 0 )                   && ( distance >= loopEnd )  )
			{
				distance = loopEnd ;
				offset = 0 ;
			}
			
			if ( _dist >= 0 )
			{
				// The forward search starts at the cursor's current segment, so segmentIndex must
				// not be ahead of the new distance; GOTO resets it to 0 first.
				_last = ( ( segments != null ) ? segments.Length : 0 ) - 1 ;
				_cnt = segmentIndex + 1 ;
				while ( _cnt <= _last )
				{
					_p1 = linePoints[ _cnt - 1 ] ;
					_p2 = linePoints[ _cnt ] ;
					_w = segments[ _cnt ].w ;
					_cdist = segments[ _cnt ].w2 ;
					if ( distance < _cdist + _w )
					{
						_cdist = distance - _cdist ;
						// A zero-length segment leaves posX/posY where they were, but the angle
						// and segment index still update.
						if ( _w > 0 )
						{
							posX = _cdist / _w * ( _p2.X - _p1.X )  + _p1.X ;
							posY = _cdist / _w * ( _p2.Y - _p1.Y )  + _p1.Y ;
						}
						
						posAngle = segments[ _cnt - 1 ].angle ;
						segmentIndex = _cnt - 1 ;
						break;
					}
					else
					{
						// Past the end of the last segment the cursor is clamped to the last
						// point.
						if ( _cnt == _last )
						{
							posX = _p2.X ;
							posY = _p2.Y ;
							posAngle = segments[ _cnt - 1 ].angle ;
							segmentIndex = _cnt - 1 ;
							break;
						}
					}
					
					_cnt = _cnt + 1 ;
				}
			}
			else
			{
				// A negative move walks back from the current segment until one starts at or
				// before the new distance, clamping to the first point.
				_cnt = segmentIndex + 1 ;
				while ( _cnt >= 1 )
				{
					_p1 = linePoints[ _cnt - 1 ] ;
					_p2 = linePoints[ _cnt ] ;
					_w = segments[ _cnt ].w ;
					_cdist = segments[ _cnt ].w2 ;
					if ( distance >= _cdist )
					{
						_cdist = distance - _cdist ;
						if ( _w > 0 )
						{
							posX = _cdist / _w * ( _p2.X - _p1.X )  + _p1.X ;
							posY = _cdist / _w * ( _p2.Y - _p1.Y )  + _p1.Y ;
						}
						
						posAngle = segments[ _cnt - 1 ].angle ;
						segmentIndex = _cnt - 1 ;
						break;
					}
					else
					if ( _cnt == 1 )
					{
						posX = _p1.X ;
						posY = _p1.Y ;
						posAngle = segments[ _cnt - 1 ].angle ;
						segmentIndex = _cnt - 1 ;
						break;
					}
					
					_cnt = _cnt - 1 ;
				}
			}
		}

		internal void shiftBy(  System.Single _sx, System.Single _sy  )
		{
			shiftX += _sx ;
			shiftY += _sy ;
		}

		internal void startShape()
		{
			shapeAngle = posAngle ;
			shapeX = posX ;
			shapeY = posY ;
			shiftX = 0 ;
			shiftY = 0 ;
		}

		/// <summary>
		/// Shifts are cumulative, so each OUTLINE or FILL pair is relative to the previous shape
		/// point.
		/// </summary>
		internal void addShapeOffset(  System.Single _offsetX, System.Single _offsetY  )
		{
			DRAROVEL_SymbolLineEx self = this;
			self.shiftBy(  _offsetX, _offsetY  ) ;
			self.addShapePoint(  ) ;
		}

		/// <summary>
		/// Cursor moves made here persist, so DRAW leaves the cursor at its last point.
		/// </summary>
		internal void moveAndAddPoint(  System.Single _dist, System.Single _start  )
		{
			DRAROVEL_SymbolLineEx self = this;
			self.moveAlong(  _dist, _start  ) ;
			self.addOffsetPoint(  ) ;
		}

		/// <summary>
		/// Interprets commands against the prepared line. Argument entries pile up in _args until
		/// an opcode uses them, and every opcode clears them again.
		/// </summary>
		internal void execute()
		{
			var self    = this ;
			var _rd     = new TRenderContext( ) ;
			_rd.owner   = this ;
			T_Command[] _args = null;
			System.Int32 _idx = 0;
			System.Int32 _pcnt = 0;
			System.Int32 _len = 0;
			T_Command _entry = new T_Command();
			// Lines shorter than one pixel, including single-point lines, draw nothing.
			if ( totalLength < 1 )
			{
				return;
			}
			
			_rd.rnd = FRenderer as DRAROVEL_RendererAbstract ;
			segmentIndex = 0 ;
			_idx = 0 ;
			_pcnt = 0 ;
			distance = 0 ;
			offset = 0 ;
			loopEnd = 0 ;
			System.Single _val1 = 0;
			System.Single _val2 = 0;
			System.Single _loopDist = 0;
			System.Single _loopOffset = 0;
			_rd.rnd.CanvasPen.Color = FColor1 ;
			// This width is replaced by the FPixelSize-based width a few steps below.
			_rd.rnd.CanvasPen.Width = 1 ;
			_rd.rnd.CanvasBrush.Color = FColor1 ;
			_rd.rnd.CanvasBrush.Style = DRAROVEL_BrushStyle.Solid ;
			_rd.rnd.CanvasPen.Width = (int)LorlaRel.RTL.__Global.RoundS( FPixelSize ) ;
			_rd.rnd.CanvasPen.LineCap = DRAROVEL_LineCap.Flat ;
			_rd.rnd.CanvasPen.LineJoin = DRAROVEL_LineJoin.Round ;
			_rd.rnd.CanvasPen.Style = DRAROVEL_PenStyle.Solid ;
			// A zero move places the cursor on the first point and sets its angle.
			self.moveAlong(  0, 0  ) ;
			// Entries with token 1 (from ')') match no case and are stepped over.
			while ( _idx < ( ( commands != null ) ? commands.Length : 0 ) )
			{
				_entry = commands[ _idx ] ;
				switch ( _entry.Token )
				{
					case 20 :
					case 21 :
					case 22 :
					case 23 :
					case 24 :
					case 25 :
					case 26 :
						_pcnt ++ ;
						_len = ( _args != null ) ? _args.Length : 0 ;
						System.Array.Resize<T_Command>( ref _args, _len + 1 ) ;
						_args[ _len ] = _entry ;
						break;
						
					case 2 :
						// A negative loop end counts back from the end of the line; for example,
						// -20 on a 110-pixel line gives 90.
						loopEnd = toPixels( ref _rd, _args[ 0 ] ) ;
						if ( loopEnd < 0 )
						{
							loopEnd = LorlaRel.RTL.__Global.RoundS( totalLength + loopEnd ) ;
						}
						
						// The distance and offset at the loop start are saved; the offset is
						// restored on each pass and the distance is used to detect a pass that
						// made no progress.
						_loopDist = distance ;
						_loopOffset = offset ;
						System.Array.Resize<T_Command>( ref _args, 0 ) ;
						_pcnt = 0 ;
						break;
						
					case 3 :
						// A pass that did not advance the cursor ends the whole execute, not just
						// the loop, so the loop cannot spin forever.
						if ( distance <= _loopDist )
						{
							return;
						}
						
						_loopDist = distance ;
						offset = _loopOffset ;
						if ( distance < loopEnd )
						{
							// Jumps to the first command after FOR; continue skips the index
							// increment so that command runs next.
							_idx = _entry.Value ;
							continue;
						}
						
						// Clearing loopEnd turns off the loop clamps for the commands that follow.
						loopEnd = 0 ;
						break;
						
					// GOTO is an absolute position: distance, offset and segment are reset before
					// moving forward from the start.
					case 4 :
						distance = 0 ;
						offset = 0 ;
						segmentIndex = 0 ;
						_val1 = toPixels( ref _rd, _args[ 0 ] ) ;
						self.moveAlong(  _val1, 0  ) ;
						System.Array.Resize<T_Command>( ref _args, 0 ) ;
						_pcnt = 0 ;
						break;
						
					case 5 :
						_val1 = toPixels( ref _rd, _args[ 0 ] ) ;
						_val2 = toPixels( ref _rd, _args[ 1 ] ) ;
						self.moveAlong(  _val1, _val2  ) ;
						System.Array.Resize<T_Command>( ref _args, 0 ) ;
						_pcnt = 0 ;
						break;
						
					// LINE draws along the line from the cursor, displaced sideways by the current
					// offset.
					case 6 :
						self.clearPoints(  ) ;
						self.drawLineSegment(  toPixels( ref _rd, _args[ 0 ] ), offset  ) ;
						System.Array.Resize<T_Command>( ref _args, 0 ) ;
						_pcnt = 0 ;
						break;
						
					case 7 :
						self.clearPoints(  ) ;
						// The polyline starts at the cursor. Each (along, sideways) pair then
						// advances the real cursor and adds a point.
						self.moveAndAddPoint(  0, 0  ) ;
						for ( var _pi = 0 ; _pi <= _pcnt - 1 ; _pi++ )
						{
							if ( ( _pi % 2 ) == 0 )
							{
								_val1 = toPixels( ref _rd, _args[ _pi ] ) ;
							}
							else
							{
								_val2 = toPixels( ref _rd, _args[ _pi ] ) ;
								self.moveAndAddPoint(  _val1, _val2  ) ;
							} 
						}
						
						_rd.rnd.CanvasDrawPolyLine(  drawPoints  ) ;
						System.Array.Resize<T_Command>( ref _args, 0 ) ;
						_pcnt = 0 ;
						break;
						
					case 8 :
						self.clearPoints(  ) ;
						// OUTLINE anchors at the cursor; its first pair is the shift to the first
						// vertex and the later pairs are relative steps. The cursor itself does
						// not move.
						self.startShape(  ) ;
						_val1 = toPixels( ref _rd, _args[ 0 ] ) ;
						_val2 = toPixels( ref _rd, _args[ 1 ] ) ;
						self.shiftBy(  _val1, _val2  ) ;
						self.addShapeOffset(  0, 0  ) ;
						for ( var _pi = 2 ; _pi <= _pcnt - 1 ; _pi++ )
						{
							if ( ( _pi % 2 ) == 0 )
							{
								_val1 = toPixels( ref _rd, _args[ _pi ] ) ;
							}
							else
							{
								_val2 = toPixels( ref _rd, _args[ _pi ] ) ;
								self.addShapeOffset(  _val1, _val2  ) ;
							} 
						}
						
						_rd.rnd.CanvasDrawPolyLine(  drawPoints  ) ;
						System.Array.Resize<T_Command>( ref _args, 0 ) ;
						_pcnt = 0 ;
						break;
						
					// FILL builds its points in the same way as OUTLINE but draws a filled
					// polygon.
					case 9 :
						self.clearPoints(  ) ;
						self.startShape(  ) ;
						_val1 = toPixels( ref _rd, _args[ 0 ] ) ;
						_val2 = toPixels( ref _rd, _args[ 1 ] ) ;
						self.shiftBy(  _val1, _val2  ) ;
						self.addShapeOffset(  0, 0  ) ;
						for ( var _pi = 2 ; _pi <= _pcnt - 1 ; _pi++ )
						{
							if ( ( _pi % 2 ) == 0 )
							{
								_val1 = toPixels( ref _rd, _args[ _pi ] ) ;
							}
							else
							{
								_val2 = toPixels( ref _rd, _args[ _pi ] ) ;
								self.addShapeOffset(  _val1, _val2  ) ;
							} 
						}
						
						_rd.rnd.CanvasDrawPolygon(  drawPoints  ) ;
						System.Array.Resize<T_Command>( ref _args, 0 ) ;
						_pcnt = 0 ;
						break;
						
					case 10 :
						if ( _pcnt == 3 )
						{
							_rd.rnd.CanvasPen.Color = DRAROVEL_Color.FromRGB( (byte)_args[ 0 ].Value, (byte)_args[ 1 ].Value, (byte)_args[ 2 ].Value )    ;
							_rd.rnd.CanvasBrush.Color = DRAROVEL_Color.FromRGB( (byte)_args[ 0 ].Value, (byte)_args[ 1 ].Value, (byte)_args[ 2 ].Value )     ;
						}
						else
						if ( _pcnt == 1 )
						{
							// With one argument, 0 selects FColor1 and any other value selects
							// FColor2.
							if ( _args[ 0 ].Value == 0 )
							{
								_rd.rnd.CanvasPen.Color = FColor1 ;
								_rd.rnd.CanvasBrush.Color = FColor1 ;
							}
							else
							{
								_rd.rnd.CanvasPen.Color = FColor2 ;
								_rd.rnd.CanvasBrush.Color = FColor2 ;
							} 
						}
						
						System.Array.Resize<T_Command>( ref _args, 0 ) ;
						_pcnt = 0 ;
						break;
						
					case 11 :
						_rd.rnd.CanvasPen.Width = (int)LorlaRel.RTL.__Global.RoundS( toPixels( ref _rd, _args[ 0 ] ) ) ;
						// A nonzero width that rounds to 0 pixels is raised to 1 so the stroke
						// stays visible.
						if ( ( _rd.rnd.CanvasPen.Width == 0 )                             && ( _args[ 0 ].Value != 0 )  )
						{
							_rd.rnd.CanvasPen.Width = 1 ;
						}
						
						System.Array.Resize<T_Command>( ref _args, 0 ) ;
						_pcnt = 0 ;
						break;
				}//switch
				
				_idx = _idx + 1 ;
			}
		}

		/// <summary>
		/// Draws a stretch of the line starting at the cursor and advances distance by its length.
		/// _brk is the length, or if negative, how far before the end to stop; _side is the
		/// sideways offset of the stroke.
		/// </summary>
		internal void drawLineSegment(  System.Single _brk, System.Single _side  )
		{
			DRAROVEL_RendererAbstract rnd;
			System.Drawing.PointF[] _buf = null;
			System.Drawing.PointF[] _outbuf = null;
			// Nothing is drawn for a zero length or a cursor outside the line.
			if ( ( _brk == 0 )                   || ( distance > totalLength )                   || ( distance < 0 )  )
			{
				return;
			}
			
			System.Single _seglen = 0;
			System.Single _ddx = 0;
			System.Single _ddy = 0;
			System.Single _dlen = 0;
			System.Single _walked = 0;
			System.Single _ax = 0;
			System.Single _ay = 0;
			System.Single _bx = 0;
			System.Single _by = 0;
			System.Single _t = 0;
			System.Int32 _cnt = 0;
			System.Int32 _cnt1 = 0;
			System.Int32 _cnt2 = 0;
			System.Int32 _pcnt = 0;
			System.Int32 _end = 0;
			System.Int32 _sgn = 0;
			System.Int32 _step = 0;
			System.Int32 _shift = 0;
			System.Int32 _segcnt = ( segments != null ) ? segments.Length : 0;
			_cnt = segmentIndex + 1 ;
			if ( _cnt == 0 )
			{
				_cnt = 1 ;
			}
			
			if ( _brk > 0 )
			{
				_dlen = _brk ;
			}
			else
			{
				// For example, on a 110-pixel line with distance 20 and _brk -10, the stretch is
				// 80 pixels long and ends at 100.
				_dlen = totalLength + _brk - distance ;
			} 

			if ( loopEnd > 0 )
			{
				if ( _dlen > loopEnd - distance )
				{
					_dlen = loopEnd - distance ;
				}
				
				// When the loop has no room left, distance jumps to loopEnd so the following END
				// finishes the loop.
				if ( _dlen < 1e-7 )
				{
					distance = loopEnd ;
					return;
				}
			}
			
			_step = 1 ;
			_shift = 0 ;
			if ( ( _cnt >= _segcnt )                   || ( _cnt < 0 )  )
			{
				return;
			}
			
			// The start point is interpolated inside the cursor's segment; for example, distance
			// 20 on (0,0)-(30,40) gives (12,16).
			_ddx = linePoints[ _cnt ].X - linePoints[ _cnt - 1 ].X ;
			_ddy = linePoints[ _cnt ].Y - linePoints[ _cnt - 1 ].Y ;
			_seglen = segments[ _cnt ].w ;
			if ( _seglen < 1e-14 )
			{
				_walked = 0 ;
				_ddx = 0 ;
				_ddy = 0 ;
			}
			else
			{
				_walked = distance - segments[ _cnt ].w2 ;
				_ddx = _walked * _ddx / _seglen ;
				_ddy = _walked * _ddy / _seglen ;
			} 

			_ddx = linePoints[ _cnt - 1 ].X + _ddx ;
			_ddy = linePoints[ _cnt - 1 ].Y + _ddy ;
			// One slot per line point is enough, because the start point, the inner vertices and
			// the end point never exceed that count.
			System.Array.Resize<System.Drawing.PointF>( ref _buf, _segcnt ) ;
			_buf[ 0 ].X = (float)LorlaRel.RTL.__Global.RoundS( _ddx ) ;
			_buf[ 0 ].Y = (float)LorlaRel.RTL.__Global.RoundS( _ddy ) ;
			_pcnt = 1 ;
			if ( _step > 0 )
			{
				// _walked starts at minus the part of the current segment already behind the
				// cursor, so adding whole segment lengths measures the distance from the cursor.
				_walked = - _walked ;
			}
			else
			{
				_walked = _walked - segments[ _cnt ].w ;
				_cnt += _step ;
			} 

			while ( ( _cnt < _segcnt )                   && ( _cnt >= 0 )  )
			{
				_walked += segments[ _cnt + _shift ].w ;
				// Vertices are copied while they lie within the stretch. For the example, the
				// first segment brings _walked to 30, so (30,40) is copied; the next one reaches
				// 90, which is over 50, so _walked goes back to 30.
				if ( LorlaRel.RTL.__Global.Abs( _walked ) > _dlen )
				{
					if ( _pcnt == 1 )
					{
						_walked = 0 ;
					}
					else
					{
						_walked = _walked - segments[ _cnt + _shift ].w ;
					} 
					break;
				}
				
				_buf[ _pcnt ].X = linePoints[ _cnt ].X ;
				_buf[ _pcnt ].Y = linePoints[ _cnt ].Y ;
				_cnt += _step ;
				_pcnt ++ ;
				// segmentIndex advances with each vertex passed, keeping moveAlong's forward
				// search valid.
				segmentIndex ++ ;
			}
			
			if ( ( LorlaRel.RTL.__Global.Abs( _walked ) <= _dlen )                   && ( _cnt < _segcnt )                   && ( _cnt >= 0 )  )
			{
				_ddx = linePoints[ _cnt ].X - linePoints[ _cnt - _step ].X ;
				_ddy = linePoints[ _cnt ].Y - linePoints[ _cnt - _step ].Y ;
				_seglen = segments[ _cnt + _shift ].w ;
				if ( _seglen > 1e-14 )
				{
					// The end point lies the remaining length beyond the last buffered point; in
					// the example, 20 pixels from (30,40) toward (30,100) gives (30,60), and
					// distance becomes 70.
					_ddx = ( _dlen - _walked ) * _ddx / _seglen ;
					_ddy = ( _dlen - _walked ) * _ddy / _seglen ;
					_ddx = _buf[ _pcnt - 1 ].X + _ddx ;
					_ddy = _buf[ _pcnt - 1 ].Y + _ddy ;
					_buf[ _pcnt ].X = (float)LorlaRel.RTL.__Global.RoundS( _ddx ) ;
					_buf[ _pcnt ].Y = (float)LorlaRel.RTL.__Global.RoundS( _ddy ) ;
					_cnt += _step ;
					_pcnt ++ ;
				}
			}
			
			distance += _dlen ;
			// Within 0.1 pixel of the end, the cursor snaps to the end and onto the last segment.
			if ( distance > totalLength - 0.1 )
			{
				distance = totalLength ;
				segmentIndex = _segcnt - 2 ;
			}
			
			if ( _side == 0 )
			{
				drawPoints = _buf ;
				_end = _pcnt ;
			}
			else
			{
				// Each sub-segment yields two offset points, so there are two slots for each of
				// the _pcnt-1 sub-segments.
				System.Array.Resize<System.Drawing.PointF>( ref _outbuf, 2 * ( _pcnt - 2 ) + 2 ) ;
				_end = _pcnt ;
				_cnt1 = 0 ;
				_cnt2 = 1 ;
				_pcnt = 0 ;
				while ( _cnt2 < _end )
				{
					_ddx = _buf[ _cnt2 ].X - _buf[ _cnt1 ].X ;
					_ddy = _buf[ _cnt2 ].Y - _buf[ _cnt1 ].Y ;
					_seglen = (float)( LorlaRel.RTL.__Global.Sqrt( _ddx * _ddx + _ddy * _ddy ) ) ;
					// Sub-segments that round to zero length are skipped: the end index moves on
					// while the start stays.
					if ( _seglen < 1e-14 )
					{
						_cnt2 ++ ;
					}
					else
					{
						// The unit direction times _side is turned a quarter turn to (dy, -dx);
						// for example, (0,0)-(10,0) with side 3 becomes (0,-3)-(10,-3).
						_ddx = _side * _ddx / _seglen ;
						_ddy = _side * _ddy / _seglen ;
						_walked = _ddx ;
						_ddx = _ddy ;
						_ddy = - _walked ;
						_outbuf[ _pcnt ].X = _buf[ _cnt1 ].X + LorlaRel.RTL.__Global.RoundS( _ddx ) ;
						_outbuf[ _pcnt ].Y = _buf[ _cnt1 ].Y + LorlaRel.RTL.__Global.RoundS( _ddy ) ;
						_pcnt ++ ;
						_outbuf[ _pcnt ].X = _buf[ _cnt2 ].X + LorlaRel.RTL.__Global.RoundS( _ddx ) ;
						_outbuf[ _pcnt ].Y = _buf[ _cnt2 ].Y + LorlaRel.RTL.__Global.RoundS( _ddy ) ;
						_pcnt ++ ;
						_cnt1 = _cnt2 ;
						_cnt2 ++ ;
					} 
				}
				
				if ( _pcnt < 2 )
				{
					return;
				}
				
				System.Array.Resize<System.Drawing.PointF>( ref drawPoints, _pcnt ) ;
				drawPoints[ 0 ].X = _outbuf[ 0 ].X ;
				drawPoints[ 0 ].Y = _outbuf[ 0 ].Y ;
				_end = 1 ;
				_cnt1 = 0 ;
				_cnt2 = 2 ;
				// Joins each offset segment to the next: t is where the second segment's line
				// crosses the first, as a fraction along the first.
				while ( _cnt2 < ( _pcnt - 1 ) )
				{
					_ax = _outbuf[ _cnt1 + 1 ].X - _outbuf[ _cnt1 ].X ;
					_ay = _outbuf[ _cnt1 + 1 ].Y - _outbuf[ _cnt1 ].Y ;
					_bx = _outbuf[ _cnt2 + 1 ].X - _outbuf[ _cnt2 ].X ;
					_by = _outbuf[ _cnt2 + 1 ].Y - _outbuf[ _cnt2 ].Y ;
					_t = _ax * _by - _ay * _bx ;
					if ( _t >= 0 )
					{
						_sgn = 1 ;
					}
					else
					{
						_sgn = -1 ;
					} 
					// Parallel segments get t = -1, so they are treated like joins with t below 0,
					// which add no point.
					if ( LorlaRel.RTL.__Global.Abs( _t ) < 1e-14 )
					{
						_t = - 1 ;
					}
					else
					{
						_t = ( _outbuf[ _cnt2 ].X * _by - _outbuf[ _cnt2 ].Y * _bx - _outbuf[ _cnt1 ].X * _by + _outbuf[ _cnt1 ].Y * _bx ) / _t ;
					} 

					if ( _t < 0 )
					{
						_cnt1 = _cnt2 ;
						_cnt2 += 2 ;
					}
					else
					{
						// A crossing inside the first segment is used directly as the join point.
						if ( _t < 1 )
						{
							drawPoints[ _end ] = new System.Drawing.PointF( (float)LorlaRel.RTL.__Global.RoundS( _outbuf[ _cnt1 ].X + _t * _ax ), (float)LorlaRel.RTL.__Global.RoundS( _outbuf[ _cnt1 ].Y + _t * _ay ) ) ;
							_end ++ ;
						}
						else
						{
							_ddx = _outbuf[ _cnt1 + 1 ].X - _outbuf[ _cnt1 ].X ;
							_ddy = _outbuf[ _cnt1 + 1 ].Y - _outbuf[ _cnt1 ].Y ;
							_seglen = (float)( LorlaRel.RTL.__Global.Sqrt( _ddx * _ddx + _ddy * _ddy ) ) ;
							_ddx = _side * _ddx / _seglen ;
							_ddy = _side * _ddy / _seglen ;
							// If the crossing lies more than |side|*sqrt(2) past the first
							// segment's end, the corner is cut. Both segment ends are moved by
							// side/sqrt(2) along their own directions, signed by the turn, and
							// both are added instead of the far crossing.
							if ( ( _t - 1d ) * _seglen > LorlaRel.RTL.__Global.Abs( (double)_side ) * 1.414213 )
							{
								_ddx = (float)( _ddx / 1.414213 ) ;
								_ddy = (float)( _ddy / 1.414213 ) ;
								_outbuf[ _cnt1 + 1 ].X = _outbuf[ _cnt1 + 1 ].X + _sgn * LorlaRel.RTL.__Global.RoundS( _ddx ) ;
								_outbuf[ _cnt1 + 1 ].Y = _outbuf[ _cnt1 + 1 ].Y + _sgn * LorlaRel.RTL.__Global.RoundS( _ddy ) ;
								drawPoints[ _end ].X = _outbuf[ _cnt1 + 1 ].X ;
								drawPoints[ _end ].Y = _outbuf[ _cnt1 + 1 ].Y ;
								_end ++ ;
								_ddx = _outbuf[ _cnt2 ].X - _outbuf[ _cnt2 + 1 ].X ;
								_ddy = _outbuf[ _cnt2 ].Y - _outbuf[ _cnt2 + 1 ].Y ;
								_seglen = (float)( LorlaRel.RTL.__Global.Sqrt( _ddx * _ddx + _ddy * _ddy ) ) ;
								_ddx = (float)( _side * _ddx / ( _seglen * 1.414213 ) ) ;
								_ddy = (float)( _side * _ddy / ( _seglen * 1.414213 ) ) ;
								_outbuf[ _cnt2 ].X = _outbuf[ _cnt2 ].X + _sgn * LorlaRel.RTL.__Global.RoundS( _ddx ) ;
								_outbuf[ _cnt2 ].Y = _outbuf[ _cnt2 ].Y + _sgn * LorlaRel.RTL.__Global.RoundS( _ddy ) ;
								drawPoints[ _end ].X = _outbuf[ _cnt2 ].X ;
								drawPoints[ _end ].Y = _outbuf[ _cnt2 ].Y ;
								_end ++ ;
							}
							else
							{
								drawPoints[ _end ] = new System.Drawing.PointF( (float)LorlaRel.RTL.__Global.RoundS( _outbuf[ _cnt1 ].X + _t * _ax ), (float)LorlaRel.RTL.__Global.RoundS( _outbuf[ _cnt1 ].Y + _t * _ay ) ) ;
								_end ++ ;
							} 
						} 

						_cnt1 = _cnt2 ;
						_cnt2 += 2 ;
					} 
				}
				
				// The last offset point ends the polyline.
				drawPoints[ _end ].X = _outbuf[ _pcnt - 1 ].X ;
				drawPoints[ _end ].Y = _outbuf[ _pcnt - 1 ].Y ;
				_end ++ ;
			} 

			// The cursor position takes the last drawn point, which is on the offset side when
			// _side is not zero.
			posX = drawPoints[ _end - 1 ].X ;
			posY = drawPoints[ _end - 1 ].Y ;
			System.Array.Resize<System.Drawing.PointF>( ref drawPoints, _end ) ;
			rnd = FRenderer as DRAROVEL_RendererAbstract ;
			rnd.CanvasDrawPolyLine(  drawPoints  ) ;
		}

		/// <summary>
		/// Drawing entry point: uses the first _cnt points of _drawbuf. Measuring has to happen
		/// before execute because execute reads totalLength and segments.
		/// </summary>
		protected internal void DrawLine(  System.Drawing.PointF[] _drawbuf, System.Int32 _cnt  )
		{
			var self = this ;
			linePoints     = _drawbuf ;
			self.prepareSegments(  _cnt  ) ;
			self.execute(  ) ;
		}


		/// <summary>
		/// _name is the script text, which is compiled here in full. Loose numbers, ')' and
		/// type-999 tokens at the top level are skipped, any keyword hands over to its parse
		/// method, and any other token, such as 998, raises a syntax exception.
		/// </summary>
		public DRAROVEL_SymbolLineEx(String _name) : base( _name)
		{
			global::Internal.cc6.VTki();
			script = _name;
			scriptPos = 0;
			while ( nextToken( ) )
			{
				switch ( tokenType )
				{
					case 20: 
					case 21: 
					case 22: 
					case 23: 
					case 24: 
					case 25: 
					case 26: 
					{
						acceptToken();
						break;
					}
					case 1: 
					{
						acceptToken();
						break;
					}
					case 2: 
					{
						acceptToken();
						parseFor();
						break;
					}
					case 3: 
					{
						acceptToken();
						parseEnd();
						break;
					}
					case 4: 
					{
						acceptToken();
						parseGoto();
						break;
					}
					case 5: 
					{
						acceptToken();
						parseMove();
						break;
					}
					case 6: 
					{
						acceptToken();
						parseLine();
						break;
					}
					case 7: 
					{
						acceptToken();
						parseDraw();
						break;
					}
					case 8: 
					{
						acceptToken();
						parseOutline();
						break;
					}
					case 9: 
					{
						acceptToken();
						parseFill();
						break;
					}
					case 10: 
					{
						acceptToken();
						parseColor();
						break;
					}
					case 11: 
					{
						acceptToken();
						parseWidth();
						break;
					}
					case 999: 
					{
						acceptToken();
						break;
					}
					
					default: 
					{
						acceptToken();
						throw new EGIS_Exception("999 Syntax %s, line %d", "UNKNOWN TOKEN" , scriptPos);
					}
				}
			}//while
			
			FWidth = getRealSymWidth();
			FHeight = getRealSymHeight();
			
		}
		/// <inheritdoc/>
		override public void Draw(int _x,int _y){
			
		}
		/// <summary>
		/// Turns a numeric argument into pixels by its unit suffix: none and X are scaled by 15
		/// before twips-to-pixels, T is taken as twips, % is a share of the whole line length, W is
		/// tenths of FPixelSize, S is a size scaled by PPI, P is raw pixels. For example 50% of a
		/// 200-pixel line is 100.
		/// </summary>
		internal static float toPixels( ref DRAROVEL_SymbolLineEx.TRenderContext _rd, T_Command _entry )
			{
			System.Single retValue = 0;
			switch ( _entry.Token )
			{
				case 20 :
				case 22 :
					// Rounding and conversion work on the absolute value and the sign is applied
					// afterwards, so -2 becomes minus the pixels for 30 twips.
					retValue = ( _rd.owner.FRenderer as DRAROVEL_RendererAbstract ).TwipsToPixels( (int)LorlaRel.RTL.__Global.Abs( LorlaRel.RTL.__Global.RoundS( 15.0 * _entry.Value ) ) ) * LorlaRel.RTL.__Global.Sign( _entry.Value ) ;
					break;

				case 21 :
					// For example, -10 percent of a 110-pixel line gives -11.
					retValue = (float)(_rd.owner.totalLength * _entry.Value / 100) ;
					break;

				case 23 :
					retValue = (float)(( _rd.owner.FRenderer as DRAROVEL_RendererAbstract ).TwipsToPixels( LorlaRel.RTL.__Global.Abs( _entry.Value ) ) * LorlaRel.RTL.__Global.Sign( _entry.Value )) ;
					break;

				case 24 :
					// For example, 5 with FPixelSize 4 gives 2 pixels.
					retValue = (float)(LorlaRel.RTL.__Global.Abs( _entry.Value ) * _rd.owner.FPixelSize / 10.0 * LorlaRel.RTL.__Global.Sign( _entry.Value )) ;
					break;

				case 25 :
					// At 96 PPI with FPixelSize 2, both Max factors are 1 and 20 gives 2. With
					// FPixelSize 6, the factors are sqrt(4) = 2 and 3, so 20 gives 12.
					retValue = (float)(LorlaRel.RTL.__Global.Abs( _entry.Value ) * LorlaRel.RTL.__Global.Sqrt( LorlaRel.RTL.__Global.Max( 1.0, _rd.owner.FPixelSize * 96.0 / _rd.rnd.PPI - 2.0 ) ) * LorlaRel.RTL.__Global.Max( 1.0, _rd.owner.FPixelSize / 2.0 * 96.0 / _rd.rnd.PPI ) * _rd.rnd.PPI / 96.0 * LorlaRel.RTL.__Global.Sign( _entry.Value ) / 10.0) ;
					break;
					
				case 26 :
					retValue = _entry.Value ;
					break;

			}//switch
			
			// Tokens without a case, such as ')', convert to 0.
			return retValue ;
		}

		#region for .NET
		/// <summary>
		/// Pairs the symbol with its renderer so the static toPixels can read totalLength,
		/// FPixelSize, PPI and twip conversion; execute fills both fields before converting
		/// anything.
		/// </summary>
		internal struct TRenderContext
		{
			public DRAROVEL_SymbolLineEx owner;
			public DRAROVEL_RendererAbstract rnd;
		}
		#endregion //.NET
		#endregion //DRAROVEL_SymbolLineEx
	}
}
