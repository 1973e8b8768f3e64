/*
 * Reads WKT text describing a geographic (GEOGCS) or projected (PROJCS) coordinate system and
 * resolves it against the global catalogue lists. getToken is a character-level state machine that
 * advances iPos through srcWKT. Each parseXxx method consumes the tokens of one bracketed section
 * up to its closing ']' and writes into the shared Geogcs and Projcs fields. Sections it does not
 * recognise are skipped by parseUNKNOWN. Parse must run first, because it resets those fields and
 * iPos. After the token loop, the GEOGCS and PROJCS handlers each run a verify step that replaces
 * the parsed values with catalogue entries, or registers new ones with Prepare.
 */
using System;
using System.Linq;
using System.Text;
using SysUtils = LorlaRel.RTL.__Global;

namespace LorlaRel.RENNORIX
{
	/// <summary>
	/// Holds all parsing state in its fields, so one instance parses one text at a time, and each
	/// Parse call overwrites the previous result.
	/// </summary>
	internal class T_Parser
	{
		/// <summary>
		/// Text buffer.
		/// </summary>
		public string srcWKT;

		/// <summary>
		/// Last available uuid.
		/// </summary>
		public int uUid;

		/// <summary>
		/// Position pointer.
		/// </summary>
		public int iPos;

		/// <summary>
		/// Filled while a GEOGCS section is parsed, either at top level or nested in PROJCS. The
		/// PROJCS verify step reads its EPSG and Units.Factor, so the GEOGCS section must be
		/// resolved before that step runs.
		/// </summary>
		public T_Geogcs Geogcs;

		/// <summary>
		/// Filled by parsePROJCS and its sub-handlers. Parameters hold NaN until a PARAMETER
		/// section sets them, which is how the verify step tells given values from absent ones.
		/// </summary>
		public T_Projcs Projcs;

		// qualifier
		internal struct WktParameterName
		{
			/// <summary>
			/// Holds the quoted name of the last PARAMETER entry read; bdf compares it against the
			/// known parameter names.
			/// </summary>
			public string name;
		}

		/// <summary>
		/// Generate new uuid.
		/// </summary>
		public int genEPSG()
		{
			// Pre-increments, so the first call returns uUid + 1; starting from 0 the calls yield
			// 1, 2, 3 and so on.
			this.uUid++;
			int result = this.uUid;
			return result;
		}

		/// <summary>
		/// Get next token from buffer.
		/// </summary>
		public T_Token getToken()
		{
			// Only SubType and Value are set on the return paths; every token kind is decided by
			// the state the machine is in when it stops.
			T_Token result = default(T_Token);
			char ch;
			int state;
			// Collects the characters of a quoted string, a number or a bare word; it is returned
			// through Value when the token ends.
			StringBuilder buffer = new StringBuilder(255);
			try
			{
				// States: 0 skips separators, 1 classifies the first significant character, 2
				// reads a quoted string, 3 reads a number, 4 reads a bare word up to '[' or ']'.
				state = 0;
				// Each pass looks at srcWKT[iPos]. Some transitions change the state without
				// advancing iPos, so the same character is looked at again in the new state.
				while (this.iPos <= srcWKT.Length - 1)
				{
					ch = srcWKT[this.iPos];
					switch (ch)
					{
						// Typographic double quotes count as the straight quote, so text pasted
						// with curly quotes still splits into strings.
						case '“':
						case '”':
							ch = '"';
							break;
					}
					switch (state) // finite state machine 
					{
						case 0: // (*space*)
							{
								switch (ch) // omitting current character 
								{
									// Blanks, commas and line breaks between tokens are consumed
									// without producing a token.
									case ' ':
									case ',':
									case '\n':
									case '\r':
										this.iPos++;
										break;
									default:
										// iPos is not advanced here, so state 1 classifies this
										// same character on the next pass.
										state = 1;
										break;
								}
								break;
							}
						case 1: // (*start final symbol*)
							{
								switch (ch)
								{
									case '0':
									case '1':
									case '2':
									case '3':
									case '4':
									case '5':
									case '6':
									case '7':
									case '8':
									case '9':
										{
											// The digit is left in place, so state 3 appends it;
											// "12.5" therefore reaches the buffer whole.
											state = 3;
											break;
										}
									default:
										switch (ch) // detect, which symbol this start with 
										{
											case '"':
												// The opening quote is consumed and not stored;
												// state 2 collects everything up to the next quote
												// character.
												this.iPos++;
												buffer.Length = 0;
												state = 2;
												break;
											case ']':
												// A ']' seen at token start is consumed and ends the
												// current section, which is what stops every
												// parseXxx loop.
												this.iPos++;
												result.SubType = T_TokenType.EndOfSection;
												return result;
											// A leading sign also begins a number. For "-12.5,"
											// the '-' is kept and appended by state 3, and the
											// token becomes ValFloat -12.5.
											case '+':
											case '-':
											case '0':
											case '1':
											case '2':
											case '3':
											case '4':
											case '5':
											case '6':
											case '7':
											case '8':
											case '9':
												state = 3;
												break;
											default:
												// Any other first character starts a bare word, such
												// as a section keyword before '['.
												state = 4;
												break;
										}
										break;
								}
								break;
							}
						case 2: // (*get string*)
							{
								// A string has no escape handling: the next quote character,
								// straight or curly, ends it, and the closing quote is consumed.
								if (ch == '"')
								{
									this.iPos++;
									result.SubType = T_TokenType.ValString;
									result.Value = buffer.ToString();
									return result;
								}
								else
								{
									this.iPos++;
									buffer.Append(ch);
								}
								break;
							}
						case 3: // (*get numeric*)
							{
								// Digits, signs and '.' are appended; exponent letters are handled
								// in the nested default branch.
								switch (ch) // detect disallowed characters 
								{
									case '+':
									case '-':
									case '.':
									case '0':
									case '1':
									case '2':
									case '3':
									case '4':
									case '5':
									case '6':
									case '7':
									case '8':
									case '9':
										{
											this.iPos++;
											buffer.Append(ch);
											break;
										}
									// A blank inside a number is consumed and not stored, so "1
									// 000," reads as 1000.
									case ' ':
										this.iPos++;
										break;
									default:
										switch (ch)
										{
											case '+':
											case '-':
											case '.':
											case '0':
											case '1':
											case '2':
											case '3':
											case '4':
											case '5':
											case '6':
											case '7':
											case '8':
											case '9':
											// Of this nested list, only 'E' and 'e' can reach
											// here, because the outer switch already took the
											// other characters; this lets "1.5E-3" stay one
											// number.
											case 'E':
											case 'e':
												{
													this.iPos++;
													buffer.Append(ch);
													break;
												}
											default:
												// The terminator is not consumed, so a following ']'
												// still yields EndOfSection on the next call, and
												// the number before it is returned first.
												if (ch == ',' || ch == ')' || ch == ']'
																|| ch == '\n' || ch == '\r')
												{
													result.SubType = T_TokenType.ValFloat;
													try
													{
														// If the collected text does not convert, for
														// example "1..2", the exception is caught and the
														// token is reported as Unknown instead.
														result.Value = SysUtils.DotStrToFloat(buffer.ToString());
													}
													catch (Exception)
													{
														// Value stays unset here, so callers must check
														// SubType before reading Value.
														result.SubType = T_TokenType.Unknown;
													}
													return result;
												}
												else
												{
													// A character that cannot end a number is not
													// consumed, and the token is Unknown.
													// parseGEOGCS_TOWGS84 aborts on it; most other loops
													// ignore it.
													result.SubType = T_TokenType.Unknown;
													return result;
												}
										}
										break;
								}
								break;
							}
						case 4: // detect finite symbols (like "[", "]", parameters)
							{
								switch (ch) // detect disallowed characters 
								{
									// Blanks inside a bare word are dropped, so "AUTHO RITY["
									// still reads as AUTHORITY. A comma, however, is appended like
									// any other character.
									case ' ':
									case '\n':
									case '\r':
										{
											this.iPos++;
											break;
										}
									// The '[' is consumed; the uppercased word before it becomes
									// the section name that the parse methods compare against.
									case '[': // sections standed by section token 
										this.iPos++;
										result.SubType = T_TokenType.Section;
										result.Value = buffer.ToString();
										return result;
									// An unquoted value that ends at ']' is returned as a string.
									// The ']' is left in place, so the next call returns
									// EndOfSection.
									case ']': // sections stading by string token 
										result.SubType = T_TokenType.ValString;
										result.Value = buffer.ToString();
										return result;
									default:
										this.iPos++;
										// Bare words are uppercased, so section names match
										// "AUTHORITY", "DATUM" and so on whatever their case in
										// the text.
										buffer.Append(SysUtils.UpCase(ch));
										break;
								}
								break;
							}
					}
				}
				// Reached when the text runs out inside any state, so an unterminated string or
				// number is dropped and only Eof is returned.
				result.SubType = T_TokenType.Eof;
			}
			finally
			{
				object obj = buffer;
				// Runs on every exit path, including the early returns inside the loop.
				SysUtils.FreeObject(ref obj);
			}
			return result;
		}

		/// <summary>
		/// Parse GEOGCS section of WKT.
		/// </summary>
		public void parseGEOGCS()
		{
			T_Token currentToken;
			T_Parser __context = this;
			for (; ; )
			{
				// Each sub-handler consumes its section through the matching ']', so this loop
				// sees only this section's direct children.
				currentToken = __context.getToken();
				if (currentToken.SubType == T_TokenType.ValString)
				{
					// The quoted name of the coordinate system; if more than one string appears,
					// the last one is kept.
					Geogcs.WKT = SysUtils.VarToString(currentToken.Value);
				}
				else if (currentToken.SubType == T_TokenType.Section)
				{
					// Section names arrive uppercased from getToken, so exact comparison with the
					// uppercase keywords is enough.
					if (SysUtils.VarEqual(currentToken.Value, "AUTHORITY"))
					{
						__context.parseGEOGCS_AUTHORITY();
					}
					else if (SysUtils.VarEqual(currentToken.Value, "DATUM"))
					{
						__context.parseGEOGCS_DATUM();
					}
					else if (SysUtils.VarEqual(currentToken.Value, "PRIMEM"))
					{
						__context.parseGEOGCS_PRIMEM();
					}
					else if (SysUtils.VarEqual(currentToken.Value, "UNIT"))
					{
						__context.parseGEOGCS_UNIT();
					}
					else
					{
						__context.parseUNKNOWN();
					}
				}
				else if (currentToken.SubType == T_TokenType.EndOfSection)
				{
					break;
				}
				// Eof ends the loop too, so truncated text leaves whatever fields were already
				// filled.
				if (currentToken.SubType == T_TokenType.Eof) break;
			}

			#region verify

			// When the authority code is found in the catalogue, that entry wins outright, and the
			// units, spheroid, prime meridian and datum keep their parsed values unresolved.
			if (Geogcs.EPSG > 0)
			{
				DRAROVEL_CSGeographicCoordinateSystem csys = __Global.CSGeographicCoordinateSystemList().ByEPSG(Geogcs.EPSG);
				if (csys != null)
				{
					Geogcs.EPSG = csys.EPSG;
					Geogcs.WKT = csys.WKT;
					return;
				}
			}

			// A units code of 0 or below, meaning no AUTHORITY was given, goes straight to the
			// name-and-factor path below.
			DRAROVEL_CSUnits csu;
			if (Geogcs.Units.EPSG > 0)
				csu = __Global.CSUnitsList().ByEPSG(Geogcs.Units.EPSG);
			else
				csu = null;

			if (csu == null)
			{
				// A missing unit name or a non-positive factor falls back to the catalogue entry
				// 9102. Otherwise a new angular unit is registered from the parsed name, code and
				// factor.
				if (SysUtils.IsStringEmpty(Geogcs.Units.WKT) || Geogcs.Units.Factor <= 0)
					csu = __Global.CSUnitsList().ByEPSG(9102);
				else
					csu = __Global.CSUnitsList().Prepare(Geogcs.Units.EPSG, Geogcs.Units.WKT, "", DRAROVEL_CSUnitsType.Angular, Geogcs.Units.Factor);
			}

			// The catalogue entry's factor replaces the parsed one; the PROJCS verify step later
			// multiplies angular parameters by this factor.
			Geogcs.Units.EPSG = csu.EPSG;
			Geogcs.Units.WKT = csu.WKT;
			Geogcs.Units.Factor = csu.Factor;

			// we prefer WKT sphere definition over EPSG
			DRAROVEL_CSEllipsoid csee = __Global.CSEllipsoidList().ByWKT(Geogcs.Spheroid.WKT);
			// The catalogue ellipsoid found by name is kept only if its numbers agree with the
			// parsed ones.
			if (csee != null)
			{
				// For example, catalogue 6378137 against a parsed 6378137.0005 differs by 5e-4,
				// which passes; a difference above 1e-3 in the semi-major axis or 1e-5 in the
				// inverse flattering drops the match.
				if ((SysUtils.Abs(csee.SemiMajor - Geogcs.Spheroid.SemiMajor) > 1e-3) ||
				   (SysUtils.Abs(csee.InverseFlattering - Geogcs.Spheroid.InverseFlattering) > 1e-5))
					csee = null;  //force use of Prepare
			}
			// A name mismatch or a failed tolerance test falls back to the authority code, if one
			// was parsed.
			if (csee == null)
			{
				if (Geogcs.Spheroid.EPSG > 0)
					csee = __Global.CSEllipsoidList().ByEPSG(Geogcs.Spheroid.EPSG);
				else
					csee = null;
			}
			if (csee == null)
			{
				// Without a name or with an impossible axis, verification stops here, so the prime
				// meridian, datum and coordinate system stay unresolved. An inverse flattering of
				// 0 is accepted.
				if (SysUtils.IsStringEmpty(Geogcs.Spheroid.WKT) ||
					Geogcs.Spheroid.SemiMajor <= 0 || Geogcs.Spheroid.InverseFlattering < 0)
					return;
				csee = __Global.CSEllipsoidList().Prepare(Geogcs.Spheroid.EPSG,
													Geogcs.Spheroid.WKT,
													Geogcs.Spheroid.SemiMajor,
													Geogcs.Spheroid.InverseFlattering
													);
			}
			// SemiMajor and InverseFlattering are not copied back; only the code and name are
			// taken from the chosen entry.
			Geogcs.Spheroid.EPSG = csee.EPSG;
			Geogcs.Spheroid.WKT = csee.WKT;

			DRAROVEL_CSPrimeMeridian cspm;
			// A catalogue match by code takes priority; the parsed longitude is then left
			// unconverted.
			if (Geogcs.Primem.EPSG > 0)
				cspm = __Global.CSPrimeMeridianList().ByEPSG(Geogcs.Primem.EPSG);
			else
				cspm = null;
			if (cspm == null)
			{
				// Without a name the method stops, which also leaves the datum and the coordinate
				// system unresolved.
				if (SysUtils.IsStringEmpty(Geogcs.Primem.WKT))
					return;
				// The parsed longitude is treated as degrees and converted to radians before
				// registering, whatever the GEOGCS unit factor is.
				Geogcs.Primem.Longitude = SysUtils.DegToRad(Geogcs.Primem.Longitude);
				cspm = __Global.CSPrimeMeridianList().Prepare(Geogcs.Primem.EPSG, Geogcs.Primem.WKT, Geogcs.Primem.Longitude);
			}
			Geogcs.Primem.EPSG = cspm.EPSG;
			Geogcs.Primem.WKT = cspm.WKT;

			DRAROVEL_CSDatum csd;
			// Same pattern as above: look up by code first, then build from the parsed name.
			if (Geogcs.Datum.EPSG > 0)
				csd = __Global.CSDatumList().ByEPSG(Geogcs.Datum.EPSG);
			else
				csd = null;
			if (csd == null)
			{
				// Building a datum needs a resolved spheroid code, so a spheroid that could not be
				// resolved earlier also ends verification here.
				if (SysUtils.IsStringEmpty(Geogcs.Datum.WKT) || Geogcs.Spheroid.EPSG <= 0)
					return;

				// Any is true only when the last TOWGS84 section produced at least one number. The
				// seven shift values are passed already converted by parseGEOGCS_TOWGS84.
				if (Geogcs.Datum.TOWGS84.Any)
				{
					csd = __Global.CSDatumList().PrepareEx(Geogcs.Datum.EPSG, Geogcs.Datum.WKT,
											 Geogcs.Spheroid.EPSG, 9606,
											 -1, Geogcs.Datum.TOWGS84.A,
											 Geogcs.Datum.TOWGS84.B, Geogcs.Datum.TOWGS84.C, Geogcs.Datum.TOWGS84.D, Geogcs.Datum.TOWGS84.E, Geogcs.Datum.TOWGS84.F,
											 Geogcs.Datum.TOWGS84.G, 0, 0, 0
										);
				}
				else
					csd = __Global.CSDatumList().Prepare(Geogcs.Datum.EPSG, Geogcs.Datum.WKT,
														Geogcs.Spheroid.EPSG, -1
										);
			}
			// The spheroid is overwritten with the datum's own ellipsoid, so a catalogue datum can
			// replace the spheroid chosen above.
			Geogcs.Datum.EPSG = csd.EPSG;
			Geogcs.Datum.WKT = csd.WKT;
			Geogcs.Spheroid.EPSG = csd.Ellipsoid.EPSG;
			Geogcs.Spheroid.WKT = csd.Ellipsoid.WKT;


			// The parsed EPSG, which may be 0 or a code the catalogue did not know, is passed
			// together with the resolved component codes.
			DRAROVEL_CSGeographicCoordinateSystem csgcs = __Global.CSGeographicCoordinateSystemList().Prepare(Geogcs.EPSG,
													  Geogcs.WKT,
													  Geogcs.Datum.EPSG,
													  Geogcs.Primem.EPSG,
													  Geogcs.Units.EPSG);

			// From here on Geogcs.EPSG holds the code chosen by Prepare, which parsePROJCS later
			// uses to decide whether to default the geographic system.
			Geogcs.EPSG = csgcs.EPSG;
			Geogcs.WKT = csgcs.WKT;
			#endregion

		}

		/// <summary>
		/// Parse GEOGCS [ AUTHORITY ] section of WKT.
		/// </summary>
		public void parseGEOGCS_AUTHORITY()
		{
			T_Parser __context = this;
			T_Token currentToken;
			for (; ; )
			{
				// Reads "EPSG" followed by a code in quotes or as a number; other authority names
				// are read and ignored.
				currentToken = __context.getToken();
				if (currentToken.SubType == T_TokenType.ValString)
				{
					if (SysUtils.VarEqual(currentToken.Value, "EPSG"))
					{
						currentToken = __context.getToken();
						if (currentToken.SubType == T_TokenType.ValString || currentToken.SubType == T_TokenType.ValFloat)
						{
							// A code given as the number 4326.0 or the string "4326" both go
							// through VarToInt32.
							Geogcs.EPSG = SysUtils.VarToInt32(currentToken.Value);
						}
					}
				}
				else if (currentToken.SubType == T_TokenType.EndOfSection)
				{
					break;
				}
				if (currentToken.SubType == T_TokenType.Eof) break;
			}
		}

		/// <summary>
		/// Parse GEOGCS [ DATUM ] section of WKT.
		/// </summary>
		public void parseGEOGCS_DATUM()
		{
			T_Token currentToken;
			T_Parser __context = this;
			// Cleared on entry, so a DATUM without TOWGS84 does not inherit shift values from an
			// earlier datum.
			Geogcs.Datum.TOWGS84.Any = false;
			for (; ; )
			{
				// A quoted string anywhere in the section overwrites the datum name, so the last
				// one wins.
				currentToken = __context.getToken();
				if (currentToken.SubType == T_TokenType.ValString)
				{
					Geogcs.Datum.WKT = SysUtils.VarToString(currentToken.Value);
				}
				else if (currentToken.SubType == T_TokenType.Section)
				{
					if (SysUtils.VarEqual(currentToken.Value, "AUTHORITY"))
					{
						__context.parseGEOGCS_DATUM_AUTHORITY();
					}
					else if (SysUtils.VarEqual(currentToken.Value, "SPHEROID"))
					{
						__context.parseGEOGCS_SPHEROID();
					}
					else if (SysUtils.VarEqual(currentToken.Value, "TOWGS84"))
					{
						__context.parseGEOGCS_TOWGS84();
					}
					else
					{
						__context.parseUNKNOWN();
					}
				}
				else if (currentToken.SubType == T_TokenType.EndOfSection)
				{
					break;
				}
				if (currentToken.SubType == T_TokenType.Eof) break;
			}
		}

		/// <summary>
		/// Parse GEOGCS [ DATUM ] [ AUTHORITY ] section of WKT.
		/// </summary>
		public void parseGEOGCS_DATUM_AUTHORITY()
		{
			T_Parser __context = this;
			T_Token currentToken;
			for (; ; )
			{
				currentToken = __context.getToken();
				if (currentToken.SubType == T_TokenType.ValString)
				{
					if (SysUtils.VarEqual(currentToken.Value, "EPSG"))
					{
						currentToken = __context.getToken();
						if (currentToken.SubType == T_TokenType.ValString || currentToken.SubType == T_TokenType.ValFloat)
						{
							Geogcs.Datum.EPSG = SysUtils.VarToInt32(currentToken.Value);
						}
					}
				}
				else if (currentToken.SubType == T_TokenType.EndOfSection)
				{
					break;
				}
				if (currentToken.SubType == T_TokenType.Eof) break;
			}
		}

		/// <summary>
		/// Parse GEOGCS [ DATUM ] [ SPHEROID ] section of WKT.
		/// </summary>
		public void parseGEOGCS_SPHEROID()
		{
			T_Token currentToken;
			T_Parser __context = this;
			// Reset on entry, so a SPHEROID section without numbers leaves 0, which the verify
			// step treats as invalid.
			Geogcs.Spheroid.SemiMajor = 0;
			Geogcs.Spheroid.InverseFlattering = 0;
			for (; ; )
			{
				currentToken = __context.getToken();
				if (currentToken.SubType == T_TokenType.ValString)
				{
					// The name must be followed directly by two numbers, the semi-major axis and
					// then the inverse flattering; anything else aborts.
					Geogcs.Spheroid.WKT = SysUtils.VarToString(currentToken.Value);
					currentToken = __context.getToken();
					if (currentToken.SubType == T_TokenType.ValFloat)
					{
						Geogcs.Spheroid.SemiMajor = SysUtils.VarToDouble(currentToken.Value);
					}
					else
					{
						// Abort ends the whole parse through SysUtils; no partial spheroid
						// recovery is attempted.
						SysUtils.Abort();
					}
					currentToken = __context.getToken();
					if (currentToken.SubType == T_TokenType.ValFloat)
					{
						Geogcs.Spheroid.InverseFlattering = SysUtils.VarToDouble(currentToken.Value);
					}
					else
					{
						SysUtils.Abort();
					}
				}
				else if (currentToken.SubType == T_TokenType.Section)
				{
					if (SysUtils.VarEqual(currentToken.Value, "AUTHORITY"))
					{
						__context.parseGEOGCS_SPHEROID_AUTHORITY();
					}
					else
					{
						__context.parseUNKNOWN();
					}
				}
				else if (currentToken.SubType == T_TokenType.EndOfSection)
				{
					break;
				}
				if (currentToken.SubType == T_TokenType.Eof) break;
			}
		}

		/// <summary>
		/// Parse GEOGCS [ DATUM ] [ SPHEROID ] [ AUTHORITY ] section of WKT.
		/// </summary>
		public void parseGEOGCS_SPHEROID_AUTHORITY()
		{
			T_Parser __context = this;
			T_Token currentToken;
			for (; ; )
			{
				currentToken = __context.getToken();
				if (currentToken.SubType == T_TokenType.ValString)
				{
					if (SysUtils.VarEqual(currentToken.Value, "EPSG"))
					{
						currentToken = __context.getToken();
						if (currentToken.SubType == T_TokenType.ValString || currentToken.SubType == T_TokenType.ValFloat)
						{
							Geogcs.Spheroid.EPSG = SysUtils.VarToInt32(currentToken.Value);
						}
					}
				}
				else if (currentToken.SubType == T_TokenType.EndOfSection)
				{
					break;
				}
				if (currentToken.SubType == T_TokenType.Eof) break;
			}
		}

		/// <summary>
		/// Parse GEOGCS [ DATUM ] [ TOWGS84 ] section of WKT.
		/// </summary>
		public void parseGEOGCS_TOWGS84()
		{
			T_Token currentToken;
			T_Parser __context = this;
			// All seven values are zeroed first, so a section with fewer numbers leaves the rest
			// at 0.
			Geogcs.Datum.TOWGS84.Any = false;

			Geogcs.Datum.TOWGS84.A = 0;
			Geogcs.Datum.TOWGS84.B = 0;
			Geogcs.Datum.TOWGS84.C = 0;
			Geogcs.Datum.TOWGS84.D = 0;
			Geogcs.Datum.TOWGS84.E = 0;
			Geogcs.Datum.TOWGS84.F = 0;
			Geogcs.Datum.TOWGS84.G = 0;
			// Counts the numbers read; positions 0 to 6 fill A to G, and any later numbers are
			// counted but not stored.
			int i = 0;
			for (; ; )
			{
				currentToken = __context.getToken();
				if (currentToken.SubType == T_TokenType.ValFloat)
				{
					double val = SysUtils.VarToDouble(currentToken.Value);
					switch (i)
					{
						case 0:
							Geogcs.Datum.TOWGS84.A = val;
							break;
						case 1:
							Geogcs.Datum.TOWGS84.B = val;
							break;
						case 2:
							Geogcs.Datum.TOWGS84.C = val;
							break;
						case 3:
							// The rotations D, E and F are read as arc-seconds: 3.6 becomes 3.6 /
							// 3600 = 0.001 degrees, about 1.745e-5 radians.
							Geogcs.Datum.TOWGS84.D = SysUtils.DegToRad(val / 3600);
							break;
						case 4:
							Geogcs.Datum.TOWGS84.E = SysUtils.DegToRad(val / 3600);
							break;
						case 5:
							Geogcs.Datum.TOWGS84.F = SysUtils.DegToRad(val / 3600);
							break;
						case 6:
							// The seventh value is divided by one million, so 2.5 is stored as
							// 2.5e-6.
							Geogcs.Datum.TOWGS84.G = val / 1e6;
							break;
					}
					i++;
				}
				else if (currentToken.SubType == T_TokenType.Unknown)
				{
					SysUtils.Abort();
				}
				else if (currentToken.SubType == T_TokenType.EndOfSection)
				{
					break;
				}
				if (currentToken.SubType == T_TokenType.Eof) break;
			}
			// An empty TOWGS84[] leaves Any false, and the datum is then built without a shift in
			// the GEOGCS verify step.
			Geogcs.Datum.TOWGS84.Any = i > 0;
		}

		/// <summary>
		/// Parse GEOGCS [ PRIMEM ] section of WKT.
		/// </summary>
		public void parseGEOGCS_PRIMEM()
		{
			T_Token currentToken;
			T_Parser __context = this;
			// Reset on entry; the longitude stays in the parsed unit here and is converted only in
			// the verify step.
			Geogcs.Primem.Longitude = 0;
			for (; ; )
			{
				currentToken = __context.getToken();
				if (currentToken.SubType == T_TokenType.ValString)
				{
					Geogcs.Primem.WKT = SysUtils.VarToString(currentToken.Value);
					currentToken = __context.getToken();
					if (currentToken.SubType == T_TokenType.ValFloat)
					{
						// Exactly one number must follow the name; otherwise the parse aborts.
						Geogcs.Primem.Longitude = SysUtils.VarToDouble(currentToken.Value);
					}
					else
					{
						SysUtils.Abort();
					}
				}
				else if (currentToken.SubType == T_TokenType.Section)
				{
					if (SysUtils.VarEqual(currentToken.Value, "AUTHORITY"))
					{
						__context.parseGEOGCS_PRIMEM_AUTHORITY();
					}
					else
					{
						__context.parseUNKNOWN();
					}
				}
				else if (currentToken.SubType == T_TokenType.EndOfSection)
				{
					break;
				}
				if (currentToken.SubType == T_TokenType.Eof) break;
			}
		}

		/// <summary>
		/// Parse GEOGCS [ PRIMEM ] [ AUTHORITY ] section of WKT.
		/// </summary>
		public void parseGEOGCS_PRIMEM_AUTHORITY()
		{
			T_Parser __context = this;
			T_Token currentToken;
			for (; ; )
			{
				currentToken = __context.getToken();
				if (currentToken.SubType == T_TokenType.ValString)
				{
					if (SysUtils.VarEqual(currentToken.Value, "EPSG"))
					{
						currentToken = __context.getToken();
						if (currentToken.SubType == T_TokenType.ValString || currentToken.SubType == T_TokenType.ValFloat)
						{
							Geogcs.Primem.EPSG = SysUtils.VarToInt32(currentToken.Value);
						}
					}
				}
				else if (currentToken.SubType == T_TokenType.EndOfSection)
				{
					break;
				}
				if (currentToken.SubType == T_TokenType.Eof) break;
			}
		}

		/// <summary>
		/// Parse GEOGCS [ UNIT ] section of WKT.
		/// </summary>
		public void parseGEOGCS_UNIT()
		{
			T_Token currentToken;
			T_Parser __context = this;
			// A UNIT without a number keeps factor 0, which makes the verify step fall back to its
			// default unit.
			Geogcs.Units.Factor = 0;
			for (; ; )
			{
				currentToken = __context.getToken();
				if (currentToken.SubType == T_TokenType.ValString)
				{
					Geogcs.Units.WKT = SysUtils.VarToString(currentToken.Value);
					currentToken = __context.getToken();
					if (currentToken.SubType == T_TokenType.ValFloat)
					{
						// This factor is used only if no catalogue unit is found by code.
						Geogcs.Units.Factor = SysUtils.VarToDouble(currentToken.Value);
					}
					else
					{
						SysUtils.Abort();
					}
				}
				else if (currentToken.SubType == T_TokenType.Section)
				{
					if (SysUtils.VarEqual(currentToken.Value, "AUTHORITY"))
					{
						__context.parseGEOGCS_UNIT_AUTHORITY();
					}
					else
					{
						__context.parseUNKNOWN();
					}
				}
				else if (currentToken.SubType == T_TokenType.EndOfSection)
				{
					break;
				}
				if (currentToken.SubType == T_TokenType.Eof) break;
			}
		}

		/// <summary>
		/// Parse GEOGCS [ UNIT ] [ AUTHORITY ] section of WKT.
		/// </summary>
		public void parseGEOGCS_UNIT_AUTHORITY()
		{
			T_Parser __context = this;
			T_Token currentToken;
			for (; ; )
			{
				currentToken = __context.getToken();
				if (currentToken.SubType == T_TokenType.ValString)
				{
					if (SysUtils.VarEqual(currentToken.Value, "EPSG"))
					{
						currentToken = __context.getToken();
						if (currentToken.SubType == T_TokenType.ValString || currentToken.SubType == T_TokenType.ValFloat)
						{
							Geogcs.Units.EPSG = SysUtils.VarToInt32(currentToken.Value);
						}
					}
				}
				else if (currentToken.SubType == T_TokenType.EndOfSection)
				{
					break;
				}
				if (currentToken.SubType == T_TokenType.Eof) break;
			}
		}

		/// <summary>
		/// Parse PROJCS section of WKT.
		/// </summary>
		public void parsePROJCS()
		{
			T_Token currentToken;
			T_Parser __context = this;
			// Same dispatch pattern as parseGEOGCS; a nested GEOGCS fills the shared Geogcs field
			// and runs its own verify before this loop resumes.
			for (; ; )
			{
				currentToken = __context.getToken();
				if (currentToken.SubType == T_TokenType.ValString)
				{
					Projcs.WKT = SysUtils.VarToString(currentToken.Value);
				}
				else if (currentToken.SubType == T_TokenType.Section)
				{
					if (SysUtils.VarEqual(currentToken.Value, "AUTHORITY"))
					{
						__context.parsePROJCS_AUTHORITY();
					}
					else if (SysUtils.VarEqual(currentToken.Value, "GEOGCS"))
					{
						// Because the nested call resolves Geogcs.Units first, the angular
						// parameter scaling below uses the catalogue unit factor.
						__context.parseGEOGCS();
					}
					else if (SysUtils.VarEqual(currentToken.Value, "PROJECTION"))
					{
						__context.parsePROJCS_PROJECTION();
					}
					else if (SysUtils.VarEqual(currentToken.Value, "PARAMETER"))
					{
						__context.parsePROJCS_PARAMETER();
					}
					else if (SysUtils.VarEqual(currentToken.Value, "UNIT"))
					{
						__context.parsePROJCS_UNIT();
					}
					else
					{
						__context.parseUNKNOWN();
					}
				}
				else if (currentToken.SubType == T_TokenType.EndOfSection)
				{
					break;
				}
				if (currentToken.SubType == T_TokenType.Eof) break;
			}

			#region verify

			// A known projected code wins outright and skips all parameter normalisation below, so
			// Projcs.Parameters keep their raw parsed values.
			if (Projcs.EPSG > 0)
			{
				DRAROVEL_CSProjectedCoordinateSystem csys = __Global.CSProjectedCoordinateSystemList().ByEPSG(Projcs.EPSG);
				if (csys != null)
				{
					Projcs.EPSG = csys.EPSG;
					Projcs.WKT = csys.WKT;
					return;
				}
			}

			DRAROVEL_CSUnits csu;
			if (Projcs.Units.EPSG > 0)
				csu = __Global.CSUnitsList().ByEPSG(Projcs.Units.EPSG);
			else
				csu = null;

			if (csu == null)
			{
				// Falls back to the catalogue entry 9001 when the name or a positive factor is
				// missing; otherwise a linear unit is registered.
				if (SysUtils.IsStringEmpty(Projcs.Units.WKT) || Projcs.Units.Factor <= 0)
					csu = __Global.CSUnitsList().ByEPSG(9001);
				else
					csu = __Global.CSUnitsList().Prepare(Projcs.Units.EPSG, Projcs.Units.WKT, "", DRAROVEL_CSUnitsType.Linear, Projcs.Units.Factor);
			}

			Projcs.Units.EPSG = csu.EPSG;
			Projcs.Units.WKT = csu.WKT;
			Projcs.Units.Factor = csu.Factor;

			DRAROVEL_CSProjAbstract csp;
			// The parsed authority code is kept here because Projection.EPSG is overwritten by the
			// name lookup next.
			int iuid = Projcs.Projection.EPSG;
			// The projection name takes precedence; the authority code is tried afterwards only
			// when it disagrees.
			csp = __Global.CSProjList().ByWKT(Projcs.Projection.WKT);
			if (csp != null)
			{
				Projcs.Projection.EPSG = csp.EPSG;
				Projcs.Projection.WKT = csp.WKT;
			}
			else
			{
				// No name match leaves code 0 until the authority lookup below, if any, succeeds.
				Projcs.Projection.EPSG = 0;
			}

			// The authority lookup runs only for a positive code that the name lookup did not
			// already produce.
			if ((iuid > 0) && (csp == null || iuid != csp.EPSG))
			{
				// This one pairing of parsed code 9815 with name-matched entry 810132 keeps the
				// name match instead of switching by code.
				if (iuid == 9815 && csp != null && csp.EPSG == 810132)
				{
					// do nothing
				}
				else
				{
					// csp is replaced even when the lookup fails; a null result then stops
					// verification below, though the name-matched code and name stay in
					// Projection.
					csp = __Global.CSProjList().ByEPSG(iuid);
					if (csp != null)
					{
						Projcs.Projection.EPSG = csp.EPSG;
						Projcs.Projection.WKT = csp.WKT;
					}
				}
			}


			// Without a projection definition, parameters stay raw and no projected system is
			// prepared.
			if (csp == null)
				return;

			// Code 0 means no GEOGCS section was resolved, so every geographic field is filled
			// from catalogue entry 4326, including the unit factor used for scaling below.
			if (Geogcs.EPSG == 0)
			{
				DRAROVEL_CSGeographicCoordinateSystem csg = __Global.CSGeographicCoordinateSystemList().ByEPSG(4326);
				Geogcs.EPSG = csg.EPSG;
				Geogcs.WKT = csg.WKT;
				Geogcs.Units.EPSG = csg.Units.EPSG;
				Geogcs.Units.WKT = csg.Units.WKT;
				Geogcs.Units.Factor = csg.Units.Factor;
				Geogcs.Primem.EPSG = csg.PrimeMeridian.EPSG;
				Geogcs.Primem.WKT = csg.PrimeMeridian.WKT;
				Geogcs.Primem.Longitude = csg.PrimeMeridian.Longitude;
				Geogcs.Spheroid.EPSG = csg.Datum.Ellipsoid.EPSG;
				Geogcs.Spheroid.WKT = csg.Datum.Ellipsoid.WKT;
				Geogcs.Spheroid.SemiMajor = csg.Datum.Ellipsoid.SemiMajor;
				Geogcs.Spheroid.InverseFlattering = csg.Datum.Ellipsoid.InverseFlattering;
				Geogcs.Datum.EPSG = csg.Datum.EPSG;
				Geogcs.Datum.WKT = csg.Datum.WKT;
			}

			// NaN marks an absent parameter, which takes the projection's default. Given angles
			// are scaled by the geographic unit factor: with 0.0174532925199433, a value of 3
			// becomes about 0.05236.
			if (!SysUtils.IsNan(Projcs.Parameters.CentralMeridian))
				Projcs.Parameters.CentralMeridian = Projcs.Parameters.CentralMeridian * Geogcs.Units.Factor;
			else
				Projcs.Parameters.CentralMeridian = csp.Parameters.CentralMeridian;
			if (!SysUtils.IsNan(Projcs.Parameters.LatitudeOfOrigin))
				Projcs.Parameters.LatitudeOfOrigin = Projcs.Parameters.LatitudeOfOrigin * Geogcs.Units.Factor;
			else
				Projcs.Parameters.LatitudeOfOrigin = csp.Parameters.LatitudeOfOrigin;
			// False easting and northing are linear, so they are scaled by the projected unit
			// factor instead of the angular one.
			if (!SysUtils.IsNan(Projcs.Parameters.FalseEasting))
				Projcs.Parameters.FalseEasting = Projcs.Parameters.FalseEasting * Projcs.Units.Factor;
			else
				Projcs.Parameters.FalseEasting = csp.Parameters.FalseEasting;
			if (!SysUtils.IsNan(Projcs.Parameters.FalseNorthing))
				Projcs.Parameters.FalseNorthing = Projcs.Parameters.FalseNorthing * Projcs.Units.Factor;
			else
				Projcs.Parameters.FalseNorthing = csp.Parameters.FalseNorthing;

			if (!SysUtils.IsNan(Projcs.Parameters.StandardParallel_1))
				Projcs.Parameters.StandardParallel_1 = Projcs.Parameters.StandardParallel_1 * Geogcs.Units.Factor;
			else
				Projcs.Parameters.StandardParallel_1 = csp.Parameters.StandardParallel_1;
			if (!SysUtils.IsNan(Projcs.Parameters.StandardParallel_2))
				Projcs.Parameters.StandardParallel_2 = Projcs.Parameters.StandardParallel_2 * Geogcs.Units.Factor;
			else
				Projcs.Parameters.StandardParallel_2 = csp.Parameters.StandardParallel_2;
			if (!SysUtils.IsNan(Projcs.Parameters.PseudoStandardParallel_1))
				Projcs.Parameters.PseudoStandardParallel_1 = Projcs.Parameters.PseudoStandardParallel_1 * Geogcs.Units.Factor;
			else
				Projcs.Parameters.PseudoStandardParallel_1 = csp.Parameters.PseudoStandardParallel_1;

			// Zone has no NaN state, so 0 means absent; an explicit zone 0 is therefore also
			// replaced by the default.
			if (Projcs.Parameters.Zone == 0)
				Projcs.Parameters.Zone = csp.Parameters.Zone;

			// The scale factor is dimensionless, so a given value is kept unscaled.
			if (SysUtils.IsNan(Projcs.Parameters.ScaleFactor))
				Projcs.Parameters.ScaleFactor = csp.Parameters.ScaleFactor;

			if (!SysUtils.IsNan(Projcs.Parameters.LongitudeOfCenter))
				Projcs.Parameters.LongitudeOfCenter = Projcs.Parameters.LongitudeOfCenter * Geogcs.Units.Factor;
			else
				Projcs.Parameters.LongitudeOfCenter = csp.Parameters.LongitudeOfCenter;
			if (!SysUtils.IsNan(Projcs.Parameters.LatitudeOfCenter))
				Projcs.Parameters.LatitudeOfCenter = Projcs.Parameters.LatitudeOfCenter * Geogcs.Units.Factor;
			else
				Projcs.Parameters.LatitudeOfCenter = csp.Parameters.LatitudeOfCenter;
			if (!SysUtils.IsNan(Projcs.Parameters.Azimuth))
				Projcs.Parameters.Azimuth = Projcs.Parameters.Azimuth * Geogcs.Units.Factor;
			else
				Projcs.Parameters.Azimuth = csp.Parameters.Azimuth;

			if (!SysUtils.IsNan(Projcs.Parameters.LongitudeOfPoint_1))
				Projcs.Parameters.LongitudeOfPoint_1 = Projcs.Parameters.LongitudeOfPoint_1 * Geogcs.Units.Factor;
			else
				Projcs.Parameters.LongitudeOfPoint_1 = csp.Parameters.LongitudeOfPoint_1;
			if (!SysUtils.IsNan(Projcs.Parameters.LatitudeOfPoint_1))
				Projcs.Parameters.LatitudeOfPoint_1 = Projcs.Parameters.LatitudeOfPoint_1 * Geogcs.Units.Factor;
			else
				Projcs.Parameters.LatitudeOfPoint_1 = csp.Parameters.LatitudeOfPoint_1;
			if (!SysUtils.IsNan(Projcs.Parameters.LongitudeOfPoint_2))
				Projcs.Parameters.LongitudeOfPoint_2 = Projcs.Parameters.LongitudeOfPoint_2 * Geogcs.Units.Factor;
			else
				Projcs.Parameters.LongitudeOfPoint_2 = csp.Parameters.LongitudeOfPoint_2;
			if (!SysUtils.IsNan(Projcs.Parameters.LatitudeOfPoint_2))
				Projcs.Parameters.LatitudeOfPoint_2 = Projcs.Parameters.LatitudeOfPoint_2 * Geogcs.Units.Factor;
			else
				Projcs.Parameters.LatitudeOfPoint_2 = csp.Parameters.LatitudeOfPoint_2;

			// Like ScaleFactor, the X and Y scales are never multiplied by a unit factor.
			if (SysUtils.IsNan(Projcs.Parameters.XScale))
				Projcs.Parameters.XScale = csp.Parameters.XScale;

			if (SysUtils.IsNan(Projcs.Parameters.YScale))
				Projcs.Parameters.YScale = csp.Parameters.YScale;

			// If the rotation is absent and the projection is 9812, the already scaled azimuth is
			// used. Otherwise the projection's own XYPlaneRotation applies, not its Parameters
			// entry.
			if (!SysUtils.IsNan(Projcs.Parameters.XYPlaneRotation))
				Projcs.Parameters.XYPlaneRotation = Projcs.Parameters.XYPlaneRotation * Geogcs.Units.Factor;
			else if ((Projcs.Projection.EPSG == 9812) &&
					(!SysUtils.IsNan(Projcs.Parameters.Azimuth)))
				Projcs.Parameters.XYPlaneRotation = Projcs.Parameters.Azimuth;
			else
				Projcs.Parameters.XYPlaneRotation = csp.XYPlaneRotation;

			// For projection 9809, a centre given in the text replaces the origin only while the
			// origin still equals the projection default.
			if (Projcs.Projection.EPSG == 9809)
			{
				if (!SysUtils.IsNan(Projcs.Parameters.LongitudeOfCenter))
				{
					if (Projcs.Parameters.CentralMeridian == csp.Parameters.CentralMeridian)
						Projcs.Parameters.CentralMeridian = Projcs.Parameters.LongitudeOfCenter;
				}
				if (!SysUtils.IsNan(Projcs.Parameters.LatitudeOfCenter))
				{
					if (Projcs.Parameters.LatitudeOfOrigin == csp.Parameters.LatitudeOfOrigin)
						Projcs.Parameters.LatitudeOfOrigin = Projcs.Parameters.LatitudeOfCenter;
				}
			}

			DRAROVEL_CSProjectedCoordinateSystem cspc;
			// A non-positive geographic code falls back to 4326; -1 is passed as the projected
			// code in both cases.
			if (Geogcs.EPSG > 0)
				cspc = __Global.CSProjectedCoordinateSystemList().Prepare(-1, Projcs.WKT, Geogcs.EPSG,
																	Projcs.Units.EPSG, Projcs.Projection.EPSG, Projcs.Parameters);
			else
				cspc = __Global.CSProjectedCoordinateSystemList().Prepare(-1, Projcs.WKT, 4326,
																	Projcs.Units.EPSG, Projcs.Projection.EPSG, Projcs.Parameters);

			// The final code and name come from the prepared entry, not from the parsed AUTHORITY.
			Projcs.EPSG = cspc.EPSG;
			Projcs.WKT = cspc.WKT;


			#endregion

		}

		/// <summary>
		/// Parse PROJCS [AUTHORITY] section of WKT.
		/// </summary>
		public void parsePROJCS_AUTHORITY()
		{
			T_Parser __context = this;
			T_Token currentToken;
			for (; ; )
			{
				currentToken = __context.getToken();
				if (currentToken.SubType == T_TokenType.ValString)
				{
					if (SysUtils.VarEqual(currentToken.Value, "EPSG"))
					{
						// The token after "EPSG" must be a string or number; any other kind leaves
						// Projcs.EPSG unchanged.
						currentToken = __context.getToken();
						if (currentToken.SubType == T_TokenType.ValString || currentToken.SubType == T_TokenType.ValFloat)
						{
							Projcs.EPSG = SysUtils.VarToInt32(currentToken.Value);
						}
					}
				}
				else if (currentToken.SubType == T_TokenType.EndOfSection)
				{
					break;
				}
				if (currentToken.SubType == T_TokenType.Eof) break;
			}
		}

		/// <summary>
		/// Parse PROJCS [PROJECTION] section of WKT.
		/// </summary>
		public void parsePROJCS_PROJECTION()
		{
			T_Token currentToken;
			T_Parser __context = this;
			for (; ; )
			{
				currentToken = __context.getToken();
				if (currentToken.SubType == T_TokenType.ValString)
				{
					Projcs.Projection.WKT = SysUtils.VarToString(currentToken.Value);
				}
				else if (currentToken.SubType == T_TokenType.Section)
				{
					if (SysUtils.VarEqual(currentToken.Value, "AUTHORITY"))
					{
						__context.parsePROJCS_PROJECTION_AUTHORITY();
					}
					else
					{
						__context.parseUNKNOWN();
					}
				}
				else if (currentToken.SubType == T_TokenType.EndOfSection)
				{
					break;
				}
				if (currentToken.SubType == T_TokenType.Eof) break;
			}
		}

		/// <summary>
		/// Parse PROJCS [PROJECTION][ AUTHORITY] section of WKT.
		/// </summary>
		public void parsePROJCS_PROJECTION_AUTHORITY()
		{
			T_Parser __context = this;
			T_Token currentToken;
			for (; ; )
			{
				currentToken = __context.getToken();
				if (currentToken.SubType == T_TokenType.ValString)
				{
					if (SysUtils.VarEqual(currentToken.Value, "EPSG"))
					{
						currentToken = __context.getToken();
						if (currentToken.SubType == T_TokenType.ValString || (currentToken.SubType == T_TokenType.ValFloat))
						{
							Projcs.Projection.EPSG = SysUtils.VarToInt32(currentToken.Value);
						}
					}
				}
				else if (currentToken.SubType == T_TokenType.EndOfSection)
				{
					break;
				}
				if (currentToken.SubType == T_TokenType.Eof) break;
			}
		}

		/// <summary>
		/// Parse PROJCS [PARAMETER] section of WKT.
		/// </summary>
		public void parsePROJCS_PARAMETER()
		{
			T_Token currentToken;
			double val;

			// Collects the name of this PARAMETER entry; the value is kept separately in val.
			var tmq = default(WktParameterName);

			T_Parser __context = this;
			// A PARAMETER without a number stores 0 under its name.
			val = 0;
			for (; ; )
			{
				currentToken = __context.getToken();
				// Only the last name and value pair in the section is kept and applied after the
				// loop.
				if (currentToken.SubType == T_TokenType.ValString)
				{
					tmq.name = SysUtils.VarToString(currentToken.Value);
					currentToken = __context.getToken();
					if (currentToken.SubType == T_TokenType.ValFloat)
					{
						val = SysUtils.VarToDouble(currentToken.Value);
					}
					else
					{
						SysUtils.Abort();
					}
				}
				else if (currentToken.SubType == T_TokenType.Section)
				{
					if (SysUtils.VarEqual(currentToken.Value, "AUTHORITY"))
					{
						__context.parsePROJCS_PARAMETER_AUTHORITY();
					}
					else
					{
						__context.parseUNKNOWN();
					}
				}
				else if (currentToken.SubType == T_TokenType.EndOfSection)
				{
					break;
				}
				if (currentToken.SubType == T_TokenType.Eof) break;
			}
			// The chain checks names in order and stops at the first match; an unlisted name is
			// ignored.
			if (bdf(ref tmq, "Central_Meridian"))
			{
				Projcs.Parameters.CentralMeridian = val;
			}
			else if (bdf(ref tmq, "Latitude_Of_Origin"))
			{
				Projcs.Parameters.LatitudeOfOrigin = val;
			}
			else if (bdf(ref tmq, "False_Easting"))
			{
				Projcs.Parameters.FalseEasting = val;
			}
			else if (bdf(ref tmq, "False_Northing"))
			{
				Projcs.Parameters.FalseNorthing = val;
			}
			else if (bdf(ref tmq, "Standard_Parallel_1"))
			{
				Projcs.Parameters.StandardParallel_1 = val;
			}
			else if (bdf(ref tmq, "Standard_Parallel_2"))
			{
				Projcs.Parameters.StandardParallel_2 = val;
			}
			else if (bdf(ref tmq, "Pseudo_Standard_Parallel_1"))
			{
				Projcs.Parameters.PseudoStandardParallel_1 = val;
			}
			else if (bdf(ref tmq, "Zone"))
			{
				// Zone is an integer, so the value is rounded with RoundS; 31.0 becomes 31.
				Projcs.Parameters.Zone = (int)SysUtils.RoundS(val);
			}
			else if (bdf(ref tmq, "Scale_Factor"))
			{
				Projcs.Parameters.ScaleFactor = val;
			}
			else if (bdf(ref tmq, "Longitude_Of_Center"))
			{
				Projcs.Parameters.LongitudeOfCenter = val;
			}
			else if (bdf(ref tmq, "Latitude_Of_Center"))
			{
				Projcs.Parameters.LatitudeOfCenter = val;
			}
			else if (bdf(ref tmq, "Azimuth"))
			{
				Projcs.Parameters.Azimuth = val;
			}
			else if (bdf(ref tmq, "Longitude_Of_Point_1"))
			{
				Projcs.Parameters.LongitudeOfPoint_1 = val;
			}
			else if (bdf(ref tmq, "Latitude_Of_Point_1"))
			{
				Projcs.Parameters.LatitudeOfPoint_1 = val;
			}
			else if (bdf(ref tmq, "Longitude_Of_Point_2"))
			{
				Projcs.Parameters.LongitudeOfPoint_2 = val;
			}
			else if (bdf(ref tmq, "Latitude_Of_Point_2"))
			{
				Projcs.Parameters.LatitudeOfPoint_2 = val;
			}
			else if (bdf(ref tmq, "X_Scale"))
			{
				Projcs.Parameters.XScale = val;
			}
			else if (bdf(ref tmq, "Y_Scale"))
			{
				Projcs.Parameters.YScale = val;
			}
			else if (bdf(ref tmq, "XY_Plane_Rotation"))
			{
				Projcs.Parameters.XYPlaneRotation = val;
			}
			else if (bdf(ref tmq, "Rectified_Grid_Angle"))
			{
				// Rectified_Grid_Angle is stored as XYPlaneRotation as well. The last such
				// parameter in the text wins.
				Projcs.Parameters.XYPlaneRotation = val;
			}
			else if (bdf(ref tmq, "Central_Parallel"))
			{
				Projcs.Parameters.LatitudeOfOrigin = val;
			}
			else if (bdf(ref tmq, "Longitude_Of_1st_Point"))
			{
				Projcs.Parameters.LongitudeOfPoint_1 = val;
			}
			else if (bdf(ref tmq, "Latitude_Of_1st_Point"))
			{
				Projcs.Parameters.LatitudeOfPoint_1 = val;
			}
			else if (bdf(ref tmq, "Longitude_Of_2nd_Point"))
			{
				Projcs.Parameters.LongitudeOfPoint_2 = val;
			}
			else if (bdf(ref tmq, "Latitude_Of_2nd_Point"))
			{
				Projcs.Parameters.LatitudeOfPoint_2 = val;
			}
			else if (bdf(ref tmq, "Auxiliary_Sphere_Type"))
			{
				// not used
			}
		}


		/// <summary>
		/// Parse PROJCS [PARAMETER][AUTHORITY] section of WKT.
		/// </summary>
		public void parsePROJCS_PARAMETER_AUTHORITY()
		{
			T_Parser __context = this;
			T_Token currentToken;
			for (; ; )
			{
				currentToken = __context.getToken();
				if (currentToken.SubType == T_TokenType.ValString)
				{
					if (SysUtils.VarEqual(currentToken.Value, "EPSG"))
					{
						currentToken = __context.getToken();
						// The code after "EPSG" is read but not stored, so the tokens are consumed
						// up to ']' and nothing else changes.
						if (currentToken.SubType == T_TokenType.ValString || currentToken.SubType == T_TokenType.ValFloat)
						{
						}
					}
				}
				else if (currentToken.SubType == T_TokenType.EndOfSection)
				{
					break;
				}
				if (currentToken.SubType == T_TokenType.Eof) break;
			}
		}

		/// <summary>
		/// Parse PROJCS [UNIT] section of WKT.
		/// </summary>
		public void parsePROJCS_UNIT()
		{
			T_Token currentToken;
			T_Parser __context = this;
			// Reset on entry; a UNIT without a number keeps 0, and the verify step then falls back
			// to its default unit.
			Projcs.Units.Factor = 0;
			for (; ; )
			{
				currentToken = __context.getToken();
				if (currentToken.SubType == T_TokenType.ValString)
				{
					Projcs.Units.WKT = SysUtils.VarToString(currentToken.Value);
					currentToken = __context.getToken();
					if (currentToken.SubType == T_TokenType.ValFloat)
					{
						Projcs.Units.Factor = SysUtils.VarToDouble(currentToken.Value);
					}
					else
					{
						SysUtils.Abort();
					}
				}
				else if (currentToken.SubType == T_TokenType.Section)
				{
					if (SysUtils.VarEqual(currentToken.Value, "AUTHORITY"))
					{
						__context.parsePROJCS_UNIT_AUTHORITY();
					}
					else
					{
						__context.parseUNKNOWN();
					}
				}
				else if (currentToken.SubType == T_TokenType.EndOfSection)
				{
					break;
				}
				if (currentToken.SubType == T_TokenType.Eof) break;
			}
		}

		/// <summary>
		/// Parse PROJCS [UNIT][AUTHORITY] section of WKT.
		/// </summary>
		public void parsePROJCS_UNIT_AUTHORITY()
		{
			T_Parser __context = this;
			T_Token currentToken;
			for (; ; )
			{
				currentToken = __context.getToken();
				if (currentToken.SubType == T_TokenType.ValString)
				{
					if (SysUtils.VarEqual(currentToken.Value, "EPSG"))
					{
						currentToken = __context.getToken();
						if (currentToken.SubType == T_TokenType.ValString || (currentToken.SubType == T_TokenType.ValFloat))
						{
							Projcs.Units.EPSG = SysUtils.VarToInt32(currentToken.Value);
						}
					}
				}
				else if (currentToken.SubType == T_TokenType.EndOfSection)
				{
					break;
				}
				if (currentToken.SubType == T_TokenType.Eof) break;
			}
		}

		/// <summary>
		/// Parse UNKNOWN section of WKT.
		/// </summary>
		public void parseUNKNOWN()
		{
			T_Token currentToken;
			T_Parser __context = this;
			// Consumes tokens until the ']' that closes the current section, discarding all
			// values.
			for (; ; )
			{
				currentToken = __context.getToken();
				if (currentToken.SubType == T_TokenType.ValString)
				{
				}
				else if (currentToken.SubType == T_TokenType.Section)
				{
					// A nested section is skipped by recursion, so its ']' does not end the outer
					// one.
					__context.parseUNKNOWN();
				}
				else if (currentToken.SubType == T_TokenType.EndOfSection)
				{
					break;
				}
				if (currentToken.SubType == T_TokenType.Eof) break;
			}
		}

		/// <summary>
		/// Parse tokens.
		/// </summary>
		public void Parse(string _wkt)
		{
			T_Token currentToken;

			T_Parser __context = this;
			// The same parser is reused between calls; every field that the handlers read is reset
			// below before parsing.
			srcWKT = _wkt;
			Geogcs.WKT = "";
			Geogcs.EPSG = 0;
			Geogcs.Datum.WKT = "";
			Geogcs.Datum.EPSG = 0;
			Geogcs.Primem.WKT = "";
			Geogcs.Primem.EPSG = 0;
			Geogcs.Primem.Longitude = 0;
			Geogcs.Spheroid.WKT = "";
			Geogcs.Spheroid.EPSG = 0;
			Geogcs.Spheroid.SemiMajor = 0;
			Geogcs.Spheroid.InverseFlattering = 0;
			Geogcs.Units.WKT = "";
			Geogcs.Units.EPSG = 0;
			Geogcs.Units.Factor = 0;

			Projcs.WKT = "";
			Projcs.EPSG = 0;
			Projcs.Projection.WKT = "";
			Projcs.Projection.EPSG = 0;

			// NaN means "not given"; parsePROJCS fills each NaN parameter from the projection's
			// defaults.
			Projcs.Parameters.CentralMeridian = double.NaN;
			Projcs.Parameters.LatitudeOfOrigin = double.NaN;
			Projcs.Parameters.FalseEasting = double.NaN;
			Projcs.Parameters.FalseNorthing = double.NaN;
			Projcs.Parameters.StandardParallel_1 = double.NaN;
			Projcs.Parameters.StandardParallel_2 = double.NaN;
			Projcs.Parameters.PseudoStandardParallel_1 = double.NaN;
			// Zone has no NaN, so 0 stands for absent here.
			Projcs.Parameters.Zone = 0;
			Projcs.Parameters.ScaleFactor = double.NaN;
			Projcs.Parameters.LongitudeOfCenter = double.NaN;
			Projcs.Parameters.LatitudeOfCenter = double.NaN;
			Projcs.Parameters.Azimuth = double.NaN;
			Projcs.Parameters.LongitudeOfPoint_1 = double.NaN;
			Projcs.Parameters.LatitudeOfPoint_1 = double.NaN;
			Projcs.Parameters.LongitudeOfPoint_2 = double.NaN;
			Projcs.Parameters.LatitudeOfPoint_2 = double.NaN;
			Projcs.Parameters.XScale = double.NaN;
			Projcs.Parameters.YScale = double.NaN;
			Projcs.Parameters.XYPlaneRotation = double.NaN;

			Projcs.Units.WKT = "";
			Projcs.Units.EPSG = 0;
			Projcs.Units.Factor = 0;

			// Tokenising restarts at the first character of the new text.
			iPos = 0;
			for (; ; )
			{
				currentToken = __context.getToken();
				// The text must open with a section; anything else, including a leading string or
				// Eof, ends parsing at once.
				if (currentToken.SubType != T_TokenType.Section)
				{
					return;
				}
				// More than one top-level section is read in turn, each overwriting the shared
				// fields for its kind.
				if (SysUtils.VarEqual(currentToken.Value, "PROJCS"))
				{
					__context.parsePROJCS();
				}
				else if (SysUtils.VarEqual(currentToken.Value, "GEOGCS"))
				{
					__context.parseGEOGCS();
				}
				else
				{
					__context.parseUNKNOWN();
				}
				if (currentToken.SubType == T_TokenType.Eof) break;
			}
		}

		public static bool bdf(ref WktParameterName a, string _txt)
		{
			// A parameter matches when CompareText reports 0; the quoted name is not uppercased by
			// getToken.
			bool result = SysUtils.CompareText(a.name, _txt) == 0;
			return result;
		}
	}

}
