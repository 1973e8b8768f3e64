/*
 * Parses a bracketed well-known-text coordinate-system description into the Geogcs and Projcs
 * records. It then resolves each part against the RENNORIX catalogue lists, either finding an
 * existing entry by EPSG code or name or registering a new one with Prepare. Parse resets both
 * records, sets Position to 0 and reads top-level nodes, and NextToken is a small state machine
 * that turns the characters at Position into one token per call. Each ParseXxx method starts just
 * after its keyword and opening bracket have been consumed and loops until its own NodeEnd or Eof,
 * sending known children to sub-parsers and all others to SkipNode. ParseGeogcs and ParseProjcs
 * then write the resolved EPSG codes and WKT strings back into the records.
 */
using System;
using System.Text;

namespace Internal
{
  /// <summary>
  /// Every method shares Text, Position, Geogcs and Projcs. Parse resets Text, Position and most
  /// record fields before reading, so one instance can parse several strings in turn.
  /// </summary>
  internal class WktCsParser
  {
		/// <summary>
		/// Input string, set by Parse and read one character at a time by NextToken.
		/// </summary>
		internal string Text ;
		/// <summary>
		/// Changed only by IncrementCounter; Parse does not reset it.
		/// </summary>
		internal Int32 Counter ;
		/// <summary>
		/// Index in Text of the next unread character. NextToken advances it and every sub-parser
		/// shares it, so the order of calls must follow the nesting of the text.
		/// </summary>
		internal Int32 Position ;
		/// <summary>
		/// Collects GEOGCS fields as they are read; ParseGeogcs replaces the codes and names with
		/// catalogue values once the node ends.
		/// </summary>
		internal nX9 Geogcs ;
		/// <summary>
		/// Collects PROJCS fields; parameter values stay raw until ParseProjcs scales them or fills
		/// in defaults.
		/// </summary>
		internal QXO Projcs ;
		/// <summary>
		/// Pre-increments Counter and returns the new value, so with Counter at 0 the call returns
		/// 1.
		/// </summary>
		public Int32 IncrementCounter (
		)
		{
			Counter++ ;
			Int32 RESULT = Counter ;
			return RESULT ;
		}
		/// <summary>
		/// Returns the next token starting at Position. State 0 skips separators, state 1 picks a
		/// branch from the first character, state 2 collects a quoted string, state 3 a number and
		/// state 4 a bare uppercased word. Example: for DATUM["X",SPHEROID[ successive calls return
		/// Node DATUM, Text X, then Node SPHEROID.
		/// </summary>
		public EXK NextToken (
		)
		{
			EXK RESULT = default(EXK) ;
			char chr = '\0' ;
			Int32 state = 0 ;
			// Holds the characters of one token; it is cleared when a quoted string starts.
			StringBuilder buffer = new StringBuilder(255)  ;
			try{
			state = 0 ;
			// If the text ends before a token is complete, the loop exits and Eof is returned, and
			// any number or bare word still in buffer is dropped.
			while (( Position <= Internal.LorlaRel.RTL.__Global.StringLast(Text) ) )
			{
				chr = Text[Position] ;
				// Typographic double quotes are treated as plain quotes, so text containing curly
				// quotes still splits into tokens.
				if( chr == '\u201C' || chr == '\u201D' )
				chr = '"' ;
				switch( state )
				{
					case (0) :
					{
						switch( chr )
						{
							// Spaces, commas and line breaks between tokens are skipped. A tab is
							// not in this list and so starts a bare word.
							case ' ' :
							case ',' :
							case '\n' :
							case '\r' :
							{
								Position ++ ;
								break ;
							}
							default :
							{
								// Position is not advanced, so the same character is examined
								// again under state 1.
								state = 1 ;
								break ;
							}
						} //switch

						break ;
					}
					case (1) :
					{
						switch( chr )
						{
							// A leading digit starts a number without being consumed; state 3
							// appends it.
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
							{
								state = 3 ;
								break ;
							}
							default :
							{
								switch( chr )
								{
									case '"' :
									{
										Position ++ ;
										buffer.Length = 0 ;
										state = 2 ;
										break ;
									}
									// A closing bracket is consumed and reported as NodeEnd, which
									// ends the loop of the current ParseXxx method.
									case ']' :
									{
										Position ++ ;
										RESULT.piKM = QX2.NodeEnd ;
										return RESULT ;
									}
									default : {
										switch( chr )
										{
											// Signs reach state 3 here. Digits were already caught
											// by the outer switch, so in practice only '-' and '+'
											// match this branch.
											case '-' :
											case '+' :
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
											{
												state = 3 ;
												break ;
											}
											default :
											{
												// Any other character starts a bare word such as a
												// node keyword.
												state = 4 ;
												break ;
											}
										} //switch

										break ;
									}
								} //switch

								break ;
							}
						} //switch

						break ;
					}
					case (2) :
					{
						switch( chr )
						{
							// The closing quote is consumed and the collected text is returned
							// without quotes; an empty pair yields empty text.
							case '"' :
							{
								Position ++ ;
								RESULT.piKM = QX2.Text ;
								RESULT.HiKs = buffer.ToString() ;
								return RESULT ;
							}
							default :
							{
								// Inside quotes every character is kept as is, including brackets
								// and commas.
								Position ++ ;
								buffer.Append( chr) ;
								break ;
							}
						} //switch

						break ;
					}
					case (3) :
					{
						switch( chr )
						{
							// Signs, the point and exponent letters are accepted anywhere in the
							// number; DotStrToFloat decides whether the result is valid.
							case '+' :
							case '-' :
							case '.' :
							case 'E' :
							case 'e' :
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
							{
								Position ++ ;
								buffer.Append( chr) ;
								break ;
							}
							// A space inside a number is skipped and the number continues, so the
							// token ends only at one of the delimiters below.
							case ' ' :
							{
								Position ++ ;
								break ;
							}
							// The delimiter is left unconsumed, so a following ']' is returned as
							// NodeEnd by the next call.
							case ',' :
							case ')' :
							case ']' :
							case '\n' :
							case '\r' :
							{
								RESULT.piKM = QX2.Number ;
								try
								{
									// A conversion failure becomes QX2.Error instead of an
									// exception reaching the caller.
									RESULT.HiKs = Internal.LorlaRel.RTL.__Global.DotStrToFloat(buffer.ToString()) ;
								}catch( Exception )
								{
									RESULT.piKM = QX2.Error ;
								}

								return RESULT ;
							}
							// Any other character, such as a letter or a bracket after digits,
							// yields QX2.Error without being consumed.
							default :
							{
								RESULT.piKM = QX2.Error ;
								return RESULT ;
							}
						} //switch

						break ;
					}
					case (4) :
					{
						switch( chr )
						{
							// Whitespace is skipped, so DATUM [ and DATUM[ both give Node DATUM.
							case ' ' :
							case '\n' :
							case '\r' :
							{
								Position ++ ;
								break ;
							}
							// A bare word followed by an opening bracket is a node keyword, and
							// the bracket is consumed.
							case '[' :
							{
								Position ++ ;
								RESULT.piKM = QX2.Node ;
								RESULT.HiKs = buffer.ToString() ;
								return RESULT ;
							}
							// A bare word directly before ']' is returned as QX2.Text, leaving the
							// bracket for the next call to report as NodeEnd.
							case ']' :
							{
								RESULT.piKM = QX2.Text ;
								RESULT.HiKs = buffer.ToString() ;
								return RESULT ;
							}
							default :
							{
								Position ++ ;
								// Bare words are uppercased, which is why the parsers compare
								// keywords against uppercase literals.
								buffer.Append( Internal.LorlaRel.RTL.__Global.UpCase(chr)) ;
								break ;
							}
						} //switch

						break ;
					}
				} //switch

			} //while
			// Reached only when the text ends before any token is complete.
			RESULT.piKM = QX2.Eof ;
			}
			finally{
				object obj = buffer ;
				Internal.LorlaRel.RTL.__Global.FreeObject( ref obj );
				buffer = (StringBuilder)obj;
			}

			return RESULT ;
		}
		/// <summary>
		/// Reads a GEOGCS body: text becomes the name, known child nodes go to their sub-parsers,
		/// and the loop stops at the node's closing bracket. It then resolves units, ellipsoid,
		/// prime meridian and datum in that order, because the datum needs the ellipsoid code and
		/// the final Prepare needs all three component codes.
		/// </summary>
		public void ParseGeogcs (
		)
		{
			EXK token = default(EXK) ;
			do
			{
				token = NextToken () ;
				// Each Text token overwrites the name, so the last one read wins.
				if( token.piKM == QX2.Text )
				{
					Geogcs.OiKS = Internal.LorlaRel.RTL.__Global.VarToString( token.HiKs ) ;
				}
				else
				if( token.piKM == QX2.Node )
				{
					if( Internal.LorlaRel.RTL.__Global.VarEqual( token.HiKs , "AUTHORITY" ) )
					ParseGeogcsAuthority () ;
					else
					if( Internal.LorlaRel.RTL.__Global.VarEqual( token.HiKs , "DATUM" ) )
					ParseDatum () ;
					else
					if( Internal.LorlaRel.RTL.__Global.VarEqual( token.HiKs , "PRIMEM" ) )
					ParsePrimem () ;
					else
					if( Internal.LorlaRel.RTL.__Global.VarEqual( token.HiKs , "UNIT" ) )
					ParseGeogcsUnit () ;
					else
					SkipNode () ;
				}
				else
				if( token.piKM == QX2.NodeEnd )
				break ;
			}
			while (!( token.piKM == QX2.Eof ));
			Internal.LorlaRel.RENNORIX.DRAROVEL_CSDatum datum = null ;
			Internal.LorlaRel.RENNORIX.DRAROVEL_CSEllipsoid ellipsoid = null ;
			Internal.LorlaRel.RENNORIX.DRAROVEL_CSPrimeMeridian primeMeridian = null ;
			Internal.LorlaRel.RENNORIX.DRAROVEL_CSUnits units = null ;
			Internal.LorlaRel.RENNORIX.DRAROVEL_CSGeographicCoordinateSystem gcs = null ;
			// A positive code that the catalogue holds skips everything below, and the component
			// fields keep their raw parsed values.
			if (( Geogcs.eiK4 > 0 ))
			{
				gcs = Internal.LorlaRel.RENNORIX.__Global.CSGeographicCoordinateSystemList().ByEPSG( Geogcs.eiK4 );
				if (( gcs != null ))
				{
					Geogcs.eiK4 = gcs.EPSG;
					Geogcs.OiKS = gcs.WKT;
					return ;
				}
			}
			if (( Geogcs.NiKY.eiKF > 0 ))
			units = Internal.LorlaRel.RENNORIX.__Global.CSUnitsList().ByEPSG( Geogcs.NiKY.eiKF );
			else
			units = null ;
			// With no catalogued unit, a missing name or a factor of zero or less falls back to
			// EPSG 9102; otherwise a new angular unit is registered from the parsed name and
			// factor.
			if (( units == null ))
			{
				if (( Internal.LorlaRel.RTL.__Global.IsStringEmpty( Geogcs.NiKY.wiKD ) || Geogcs.NiKY.piKr <= 0 ))
				units = Internal.LorlaRel.RENNORIX.__Global.CSUnitsList().ByEPSG( 9102 );
				else
				units = Internal.LorlaRel.RENNORIX.__Global.CSUnitsList().Prepare( Geogcs.NiKY.eiKF, Geogcs.NiKY.wiKD, "", Internal.LorlaRel.RENNORIX.DRAROVEL_CSUnitsType.Angular, Geogcs.NiKY.piKr );
			}
			// From here on, Geogcs.NiKY.piKr holds the catalogue factor, which ParseProjcs uses to
			// scale angular parameters.
			Geogcs.NiKY.eiKF = units.EPSG;
			Geogcs.NiKY.wiKD = units.WKT;
			Geogcs.NiKY.piKr = units.Factor;
			// The ellipsoid is first matched by name and kept only if its axis and inverse
			// flattening agree with the parsed ones. Example: a catalogue semi-major of 6378137
			// against a parsed 6378137.0005 differs by 0.0005, within 0.001, so the match stands;
			// a difference of 0.01 would discard it.
			ellipsoid = Internal.LorlaRel.RENNORIX.__Global.CSEllipsoidList().ByWKT( Geogcs.AiKI.liKR ) ;
			if (( ellipsoid != null ))
			{
				if (( Internal.LorlaRel.RTL.__Global.Abs( ellipsoid.SemiMajor - Geogcs.AiKI.iiK8 ) > 0.001 ||
				      Internal.LorlaRel.RTL.__Global.Abs( ellipsoid.InverseFlattering - Geogcs.AiKI.NiKa ) > 0.00001 ))
				ellipsoid = null ;
			}
			// Only then is the authority code tried.
			if (( ellipsoid == null ))
			{
				if (( Geogcs.AiKI.uiKn > 0 ))
				ellipsoid = Internal.LorlaRel.RENNORIX.__Global.CSEllipsoidList().ByEPSG( Geogcs.AiKI.uiKn );
				else
				ellipsoid = null ;
			}
			if (( ellipsoid == null ))
			{
				// A new ellipsoid needs a name, a positive semi-major axis and a non-negative
				// inverse flattening. Without them the method returns, leaving the prime meridian,
				// datum and GEOGCS code unresolved.
				if (( Internal.LorlaRel.RTL.__Global.IsStringEmpty( Geogcs.AiKI.liKR ) || Geogcs.AiKI.iiK8 <= 0 || Geogcs.AiKI.NiKa < 0 ))
				return ;
				ellipsoid = Internal.LorlaRel.RENNORIX.__Global.CSEllipsoidList().Prepare( Geogcs.AiKI.uiKn, Geogcs.AiKI.liKR, Geogcs.AiKI.iiK8, Geogcs.AiKI.NiKa );
			}
			Geogcs.AiKI.uiKn = ellipsoid.EPSG;
			Geogcs.AiKI.liKR = ellipsoid.WKT;
			if (( Geogcs.siKc.aiKG > 0 ))
			primeMeridian = Internal.LorlaRel.RENNORIX.__Global.CSPrimeMeridianList().ByEPSG( Geogcs.siKc.aiKG );
			else
			primeMeridian = null ;
			// A prime meridian that is not catalogued needs a name. Its longitude is passed
			// through DegToRad before Prepare, and the converted value also stays in
			// Geogcs.siKc.OiKo.
			if (( primeMeridian == null ))
			{
				if (( Internal.LorlaRel.RTL.__Global.IsStringEmpty( Geogcs.siKc.ciKh ) ))
				return ;
				Geogcs.siKc.OiKo = Internal.LorlaRel.RTL.__Global.DegToRad( Geogcs.siKc.OiKo );
				primeMeridian = Internal.LorlaRel.RENNORIX.__Global.CSPrimeMeridianList().Prepare( Geogcs.siKc.aiKG, Geogcs.siKc.ciKh, Geogcs.siKc.OiKo );
			}
			Geogcs.siKc.aiKG = primeMeridian.EPSG;
			Geogcs.siKc.ciKh = primeMeridian.WKT;
			if (( Geogcs.kiKf.YiKu > 0 ))
			datum = Internal.LorlaRel.RENNORIX.__Global.CSDatumList().ByEPSG( Geogcs.kiKf.YiKu );
			else
			datum = null ;
			// A new datum can be registered only with a name and a resolved ellipsoid code.
			if (( datum == null ))
			{
				if (( Internal.LorlaRel.RTL.__Global.IsStringEmpty( Geogcs.kiKf.yiKE ) || Geogcs.AiKI.uiKn <= 0 ))
				return ;
				// When TOWGS84 supplied any numbers, PrepareEx receives its seven values with
				// method code 9606 and three trailing zeros; otherwise Prepare registers the datum
				// without them.
				if (( Geogcs.kiKf.uiKC.WiKH ))
				datum = Internal.LorlaRel.RENNORIX.__Global.CSDatumList().PrepareEx( Geogcs.kiKf.YiKu, Geogcs.kiKf.yiKE, Geogcs.AiKI.uiKn, 9606, -1, Geogcs.kiKf.uiKC.qiKp, Geogcs.kiKf.uiKC.hiK7, Geogcs.kiKf.uiKC.UiKx, Geogcs.kiKf.uiKC.yiKy, Geogcs.kiKf.uiKC.tiKk, Geogcs.kiKf.uiKC.siKq, Geogcs.kiKf.uiKC.RiKw, 0d, 0d, 0d );
				else
				datum = Internal.LorlaRel.RENNORIX.__Global.CSDatumList().Prepare( Geogcs.kiKf.YiKu, Geogcs.kiKf.yiKE, Geogcs.AiKI.uiKn, -1 );
			}
			// The datum's own ellipsoid replaces the one resolved above, since a catalogued datum
			// can carry a different ellipsoid.
			Geogcs.kiKf.YiKu = datum.EPSG;
			Geogcs.kiKf.yiKE = datum.WKT;
			Geogcs.AiKI.uiKn = datum.Ellipsoid.EPSG;
			Geogcs.AiKI.liKR = datum.Ellipsoid.WKT;
			// The GEOGCS is registered from the parsed code and name plus the three resolved
			// component codes.
			gcs = Internal.LorlaRel.RENNORIX.__Global.CSGeographicCoordinateSystemList().Prepare( Geogcs.eiK4, Geogcs.OiKS, Geogcs.kiKf.YiKu, Geogcs.siKc.aiKG, Geogcs.NiKY.eiKF );
			Geogcs.eiK4 = gcs.EPSG;
			Geogcs.OiKS = gcs.WKT;
		}
		/// <summary>
		/// Reads AUTHORITY["EPSG", code] inside a GEOGCS. The code is accepted quoted or bare, and
		/// any other authority name is ignored.
		/// </summary>
		public void ParseGeogcsAuthority (
		)
		{
			EXK token = default(EXK) ;
			do
			{
				token = NextToken () ;
				if( token.piKM == QX2.Text )
				{
					if( Internal.LorlaRel.RTL.__Global.VarEqual( token.HiKs , "EPSG" ) )
					{
						token = NextToken () ;
						if( token.piKM == QX2.Text || token.piKM == QX2.Number )
						Geogcs.eiK4 = Internal.LorlaRel.RTL.__Global.VarToInt32( token.HiKs ) ;
					}
				}
				else
				if( token.piKM == QX2.NodeEnd )
				break ;
			}
			while (!( token.piKM == QX2.Eof ));
		}
		/// <summary>
		/// Reads a DATUM body into Geogcs.kiKf and Geogcs.AiKI. The TOWGS84 flag is cleared first,
		/// so a datum without that node never reuses values from an earlier parse.
		/// </summary>
		public void ParseDatum (
		)
		{
			EXK token = default(EXK) ;
			Geogcs.kiKf.uiKC.WiKH = false ;
			do
			{
				token = NextToken () ;
				if( token.piKM == QX2.Text )
				{
					Geogcs.kiKf.yiKE = Internal.LorlaRel.RTL.__Global.VarToString( token.HiKs ) ;
				}
				else
				if( token.piKM == QX2.Node )
				{
					if( Internal.LorlaRel.RTL.__Global.VarEqual( token.HiKs , "AUTHORITY" ) )
					ParseDatumAuthority () ;
					else
					if( Internal.LorlaRel.RTL.__Global.VarEqual( token.HiKs , "SPHEROID" ) )
					ParseSpheroid () ;
					else
					if( Internal.LorlaRel.RTL.__Global.VarEqual( token.HiKs , "TOWGS84" ) )
					ParseToWgs84 () ;
					else
					SkipNode () ;
				}
				else
				if( token.piKM == QX2.NodeEnd )
				break ;
			}
			while (!( token.piKM == QX2.Eof ));
		}
		/// <summary>
		/// Stores the datum's EPSG code, accepted as text or number.
		/// </summary>
		public void ParseDatumAuthority (
		)
		{
			EXK token = default(EXK) ;
			do
			{
				token = NextToken () ;
				if( token.piKM == QX2.Text )
				{
					if( Internal.LorlaRel.RTL.__Global.VarEqual( token.HiKs , "EPSG" ) )
					{
						token = NextToken () ;
						if( token.piKM == QX2.Text || token.piKM == QX2.Number )
						Geogcs.kiKf.YiKu = Internal.LorlaRel.RTL.__Global.VarToInt32( token.HiKs ) ;
					}
				}
				else
				if( token.piKM == QX2.NodeEnd )
				break ;
			}
			while (!( token.piKM == QX2.Eof ));
		}
		/// <summary>
		/// Resets the axis and inverse flattening to zero, so a spheroid without numbers fails the
		/// checks in ParseGeogcs. A name must be followed by two numbers, or Abort is called.
		/// </summary>
		public void ParseSpheroid (
		)
		{
			EXK token = default(EXK) ;
			Geogcs.AiKI.iiK8 = 0d ;
			Geogcs.AiKI.NiKa = 0d ;
			do
			{
				token = NextToken () ;
				if( token.piKM == QX2.Text )
				{
					Geogcs.AiKI.liKR = Internal.LorlaRel.RTL.__Global.VarToString( token.HiKs ) ;
					token = NextToken () ;
					if( token.piKM == QX2.Number )
					Geogcs.AiKI.iiK8 = Internal.LorlaRel.RTL.__Global.VarToDouble( token.HiKs ) ;
					else
					Internal.LorlaRel.RTL.__Global.Abort() ;
					token = NextToken () ;
					if( token.piKM == QX2.Number )
					Geogcs.AiKI.NiKa = Internal.LorlaRel.RTL.__Global.VarToDouble( token.HiKs ) ;
					else
					Internal.LorlaRel.RTL.__Global.Abort() ;
				}
				else
				if( token.piKM == QX2.Node )
				{
					if( Internal.LorlaRel.RTL.__Global.VarEqual( token.HiKs , "AUTHORITY" ) )
					ParseSpheroidAuthority () ;
					else
					SkipNode () ;
				}
				else
				if( token.piKM == QX2.NodeEnd )
				break ;
			}
			while (!( token.piKM == QX2.Eof ));
		}
		/// <summary>
		/// Stores the ellipsoid's EPSG code, which ParseGeogcs tries when the name match fails.
		/// </summary>
		public void ParseSpheroidAuthority (
		)
		{
			EXK token = default(EXK) ;
			do
			{
				token = NextToken () ;
				if( token.piKM == QX2.Text )
				{
					if( Internal.LorlaRel.RTL.__Global.VarEqual( token.HiKs , "EPSG" ) )
					{
						token = NextToken () ;
						if( token.piKM == QX2.Text || token.piKM == QX2.Number )
						Geogcs.AiKI.uiKn = Internal.LorlaRel.RTL.__Global.VarToInt32( token.HiKs ) ;
					}
				}
				else
				if( token.piKM == QX2.NodeEnd )
				break ;
			}
			while (!( token.piKM == QX2.Eof ));
		}
		/// <summary>
		/// Reads up to seven numbers. The first three are kept as given, the next three are divided
		/// by 3600 and passed to DegToRad, and the seventh is divided by 1,000,000. Example: 1.8 in
		/// the fourth place becomes 0.0005 degrees, about 8.73e-6 after DegToRad, and 4.2 in the
		/// seventh place becomes 4.2e-6.
		/// </summary>
		public void ParseToWgs84 (
		)
		{
			EXK token = default(EXK) ;
			Geogcs.kiKf.uiKC.WiKH = false ;
			Geogcs.kiKf.uiKC.qiKp = 0d ;
			Geogcs.kiKf.uiKC.hiK7 = 0d ;
			Geogcs.kiKf.uiKC.UiKx = 0d ;
			Geogcs.kiKf.uiKC.yiKy = 0d ;
			Geogcs.kiKf.uiKC.tiKk = 0d ;
			Geogcs.kiKf.uiKC.siKq = 0d ;
			Geogcs.kiKf.uiKC.RiKw = 0d ;
			// Counts every number token, including any beyond the seventh, which the switch
			// ignores.
			Int32 count = 0 ;
			do
			{
				token = NextToken () ;
				if( token.piKM == QX2.Number )
				{
					Double value = Internal.LorlaRel.RTL.__Global.VarToDouble( token.HiKs ) ;
					switch( count )
					{
						case (0) :
						{
							Geogcs.kiKf.uiKC.qiKp = value;
							break ;
						}
						case (1) :
						{
							Geogcs.kiKf.uiKC.hiK7 = value;
							break ;
						}
						case (2) :
						{
							Geogcs.kiKf.uiKC.UiKx = value;
							break ;
						}
						case (3) :
						{
							Geogcs.kiKf.uiKC.yiKy = Internal.LorlaRel.RTL.__Global.DegToRad( value / 3600d );
							break ;
						}
						case (4) :
						{
							Geogcs.kiKf.uiKC.tiKk = Internal.LorlaRel.RTL.__Global.DegToRad( value / 3600d );
							break ;
						}
						case (5) :
						{
							Geogcs.kiKf.uiKC.siKq = Internal.LorlaRel.RTL.__Global.DegToRad( value / 3600d );
							break ;
						}
						case (6) :
						{
							Geogcs.kiKf.uiKC.RiKw = value / 1000000d;
							break ;
						}
					} //switch

					count ++ ;
				}
				else
				if( token.piKM == QX2.Error )
				Internal.LorlaRel.RTL.__Global.Abort() ;
				else
				if( token.piKM == QX2.NodeEnd )
				break ;
			}
			while (!( token.piKM == QX2.Eof ));
			// The flag is set only when at least one number was read; it decides between PrepareEx
			// and Prepare in ParseGeogcs.
			Geogcs.kiKf.uiKC.WiKH = count > 0 ;
		}
		/// <summary>
		/// Reads the prime meridian's name and longitude. The longitude is reset first, so an
		/// omitted value becomes 0 rather than a stale one, and a name without a following number
		/// calls Abort.
		/// </summary>
		public void ParsePrimem (
		)
		{
			EXK token = default(EXK) ;
			Geogcs.siKc.OiKo = 0d ;
			do
			{
				token = NextToken () ;
				if( token.piKM == QX2.Text )
				{
					Geogcs.siKc.ciKh = Internal.LorlaRel.RTL.__Global.VarToString( token.HiKs ) ;
					token = NextToken () ;
					if( token.piKM == QX2.Number )
					Geogcs.siKc.OiKo = Internal.LorlaRel.RTL.__Global.VarToDouble( token.HiKs ) ;
					else
					Internal.LorlaRel.RTL.__Global.Abort() ;
				}
				else
				if( token.piKM == QX2.Node )
				{
					if( Internal.LorlaRel.RTL.__Global.VarEqual( token.HiKs , "AUTHORITY" ) )
					ParsePrimemAuthority () ;
					else
					SkipNode () ;
				}
				else
				if( token.piKM == QX2.NodeEnd )
				break ;
			}
			while (!( token.piKM == QX2.Eof ));
		}
		/// <summary>
		/// Stores the prime meridian's EPSG code, accepted as text or number.
		/// </summary>
		public void ParsePrimemAuthority (
		)
		{
			EXK token = default(EXK) ;
			do
			{
				token = NextToken () ;
				if( token.piKM == QX2.Text )
				{
					if( Internal.LorlaRel.RTL.__Global.VarEqual( token.HiKs , "EPSG" ) )
					{
						token = NextToken () ;
						if( token.piKM == QX2.Text || token.piKM == QX2.Number )
						Geogcs.siKc.aiKG = Internal.LorlaRel.RTL.__Global.VarToInt32( token.HiKs ) ;
					}
				}
				else
				if( token.piKM == QX2.NodeEnd )
				break ;
			}
			while (!( token.piKM == QX2.Eof ));
		}
		/// <summary>
		/// Reads the angular unit's name and factor. The factor is reset to 0 first, which makes
		/// ParseGeogcs fall back to its default unit when none is given.
		/// </summary>
		public void ParseGeogcsUnit (
		)
		{
			EXK token = default(EXK) ;
			Geogcs.NiKY.piKr = 0d ;
			do
			{
				token = NextToken () ;
				if( token.piKM == QX2.Text )
				{
					Geogcs.NiKY.wiKD = Internal.LorlaRel.RTL.__Global.VarToString( token.HiKs ) ;
					token = NextToken () ;
					if( token.piKM == QX2.Number )
					Geogcs.NiKY.piKr = Internal.LorlaRel.RTL.__Global.VarToDouble( token.HiKs ) ;
					else
					Internal.LorlaRel.RTL.__Global.Abort() ;
				}
				else
				if( token.piKM == QX2.Node )
				{
					if( Internal.LorlaRel.RTL.__Global.VarEqual( token.HiKs , "AUTHORITY" ) )
					ParseGeogcsUnitAuthority () ;
					else
					SkipNode () ;
				}
				else
				if( token.piKM == QX2.NodeEnd )
				break ;
			}
			while (!( token.piKM == QX2.Eof ));
		}
		/// <summary>
		/// Stores the angular unit's EPSG code, tried before the name and factor in ParseGeogcs.
		/// </summary>
		public void ParseGeogcsUnitAuthority (
		)
		{
			EXK token = default(EXK) ;
			do
			{
				token = NextToken () ;
				if( token.piKM == QX2.Text )
				{
					if( Internal.LorlaRel.RTL.__Global.VarEqual( token.HiKs , "EPSG" ) )
					{
						token = NextToken () ;
						if( token.piKM == QX2.Text || token.piKM == QX2.Number )
						Geogcs.NiKY.eiKF = Internal.LorlaRel.RTL.__Global.VarToInt32( token.HiKs ) ;
					}
				}
				else
				if( token.piKM == QX2.NodeEnd )
				break ;
			}
			while (!( token.piKM == QX2.Eof ));
		}
		/// <summary>
		/// Reads only the horizontal parts of a compound system: a nested PROJCS or GEOGCS fills
		/// the same records as at top level, and every other child node is skipped.
		/// </summary>
		public void ParseCompdcs (
		)
		{
			EXK token = default(EXK) ;
			do
			{
				token = NextToken () ;
				if( token.piKM == QX2.Node )
				{
					if( Internal.LorlaRel.RTL.__Global.VarEqual( token.HiKs , "PROJCS" ) )
					ParseProjcs () ;
					else
					if( Internal.LorlaRel.RTL.__Global.VarEqual( token.HiKs , "GEOGCS" ) )
					ParseGeogcs () ;
					else
					SkipNode () ;
				}
				else
				if( token.piKM == QX2.NodeEnd )
				break ;
			}
			while (!( token.piKM == QX2.Eof ));
		}
		/// <summary>
		/// Reads a PROJCS body, then resolves units, projection method and the base geographic
		/// system before scaling parameters and registering the projected system. Because GEOGCS
		/// may come before or after UNIT in the text, all scaling waits until the whole body has
		/// been read.
		/// </summary>
		public void ParseProjcs (
		)
		{
			EXK token = default(EXK) ;
			do
			{
				token = NextToken () ;
				if( token.piKM == QX2.Text )
				{
					Projcs.niKJ = Internal.LorlaRel.RTL.__Global.VarToString( token.HiKs ) ;
				}
				else
				if( token.piKM == QX2.Node )
				{
					if( Internal.LorlaRel.RTL.__Global.VarEqual( token.HiKs , "AUTHORITY" ) )
					ParseProjcsAuthority () ;
					else
					if( Internal.LorlaRel.RTL.__Global.VarEqual( token.HiKs , "GEOGCS" ) )
					ParseGeogcs () ;
					else
					if( Internal.LorlaRel.RTL.__Global.VarEqual( token.HiKs , "PROJECTION" ) )
					ParseProjection () ;
					else
					if( Internal.LorlaRel.RTL.__Global.VarEqual( token.HiKs , "PARAMETER" ) )
					ParseParameter () ;
					else
					if( Internal.LorlaRel.RTL.__Global.VarEqual( token.HiKs , "UNIT" ) )
					ParseProjcsUnit () ;
					else
					SkipNode () ;
				}
				else
				if( token.piKM == QX2.NodeEnd )
				break ;
			}
			while (!( token.piKM == QX2.Eof ));
			Internal.LorlaRel.RENNORIX.DRAROVEL_CSUnits units = null ;
			Internal.LorlaRel.RENNORIX.DRAROVEL_CSProjAbstract proj = null ;
			Internal.LorlaRel.RENNORIX.DRAROVEL_CSGeographicCoordinateSystem gcs = null ;
			Internal.LorlaRel.RENNORIX.DRAROVEL_CSProjectedCoordinateSystem pcs = null ;
			// A catalogued EPSG code returns at once and leaves the parameters unscaled.
			if (( Projcs.ciKm > 0 ))
			{
				pcs = Internal.LorlaRel.RENNORIX.__Global.CSProjectedCoordinateSystemList().ByEPSG( Projcs.ciKm );
				if (( pcs != null ))
				{
					Projcs.ciKm = pcs.EPSG;
					Projcs.niKJ = pcs.WKT;
					return ;
				}
			}
			if (( Projcs.RiK2.eiKF > 0 ))
			units = Internal.LorlaRel.RENNORIX.__Global.CSUnitsList().ByEPSG( Projcs.RiK2.eiKF );
			else
			units = null ;
			// Works like the angular case in ParseGeogcs, but falls back to EPSG 9001 and
			// registers a linear unit.
			if (( units == null ))
			{
				if (( Internal.LorlaRel.RTL.__Global.IsStringEmpty( Projcs.RiK2.wiKD ) || Projcs.RiK2.piKr <= 0 ))
				units = Internal.LorlaRel.RENNORIX.__Global.CSUnitsList().ByEPSG( 9001 );
				else
				units = Internal.LorlaRel.RENNORIX.__Global.CSUnitsList().Prepare( Projcs.RiK2.eiKF, Projcs.RiK2.wiKD, "", Internal.LorlaRel.RENNORIX.DRAROVEL_CSUnitsType.Linear, Projcs.RiK2.piKr );
			}
			Projcs.RiK2.eiKF = units.EPSG;
			Projcs.RiK2.wiKD = units.WKT;
			Projcs.RiK2.piKr = units.Factor;
			// The authority code is saved here because the name lookup below overwrites
			// Projcs.SiKZ.OiKB.
			Int32 projEpsg = Projcs.SiKZ.OiKB ;
			// The method is looked up by name first. If found, its code and name replace the
			// parsed ones; otherwise the code is set to 0.
			proj = Internal.LorlaRel.RENNORIX.__Global.CSProjList().ByWKT( Projcs.SiKZ.SiK1 ) ;
			if (( proj != null ))
			{
				Projcs.SiKZ.OiKB = proj.EPSG;
				Projcs.SiKZ.SiK1 = proj.WKT;
			}
			else
			Projcs.SiKZ.OiKB = 0 ;
			// An authority code that the name lookup missed or contradicted is looked up next. The
			// exception is the pair 9815 and 810132, where the name result is kept.
			if (( projEpsg > 0 && ( proj == null || projEpsg != proj.EPSG ) ))
			{
				if (!( projEpsg == 9815 && proj != null && proj.EPSG == 810132 ))
				{
					proj = Internal.LorlaRel.RENNORIX.__Global.CSProjList().ByEPSG( projEpsg );
					if (( proj != null ))
					{
						Projcs.SiKZ.OiKB = proj.EPSG;
						Projcs.SiKZ.SiK1 = proj.WKT;
					}
				}
			}
			// Without a projection method nothing else can be resolved, so Projcs keeps its parsed
			// code and name.
			if (( proj == null ))
			return ;
			// If no GEOGCS was given, every Geogcs field is filled from the catalogue entry with
			// EPSG 4326, so the angular factor used below is defined.
			if (( Geogcs.eiK4 <= 0 ))
			{
				gcs = Internal.LorlaRel.RENNORIX.__Global.CSGeographicCoordinateSystemList().ByEPSG( 4326 );
				Geogcs.eiK4 = gcs.EPSG;
				Geogcs.OiKS = gcs.WKT;
				Geogcs.NiKY.eiKF = gcs.Units.EPSG;
				Geogcs.NiKY.wiKD = gcs.Units.WKT;
				Geogcs.NiKY.piKr = gcs.Units.Factor;
				Geogcs.siKc.aiKG = gcs.PrimeMeridian.EPSG;
				Geogcs.siKc.ciKh = gcs.PrimeMeridian.WKT;
				Geogcs.siKc.OiKo = gcs.PrimeMeridian.Longitude;
				Geogcs.AiKI.uiKn = gcs.Datum.Ellipsoid.EPSG;
				Geogcs.AiKI.liKR = gcs.Datum.Ellipsoid.WKT;
				Geogcs.AiKI.iiK8 = gcs.Datum.Ellipsoid.SemiMajor;
				Geogcs.AiKI.NiKa = gcs.Datum.Ellipsoid.InverseFlattering;
				Geogcs.kiKf.YiKu = gcs.Datum.EPSG;
				Geogcs.kiKf.yiKE = gcs.Datum.WKT;
			}
			// Angular parameters given in the text are multiplied by the geographic unit factor
			// and linear ones by the projected unit factor; NaN means not given, and the method's
			// default is used instead. Example: Central_Meridian 15 with a factor of
			// 0.0174532925199433 becomes about 0.2618.
			if (!( Internal.LorlaRel.RTL.__Global.IsNan( Projcs.EiKj.CentralMeridian ) ))
			{
				Projcs.EiKj.CentralMeridian = Projcs.EiKj.CentralMeridian * Geogcs.NiKY.piKr;
			}
			else
			Projcs.EiKj.CentralMeridian = proj.Parameters.CentralMeridian;
			if (!( Internal.LorlaRel.RTL.__Global.IsNan( Projcs.EiKj.LatitudeOfOrigin ) ))
			{
				Projcs.EiKj.LatitudeOfOrigin = Projcs.EiKj.LatitudeOfOrigin * Geogcs.NiKY.piKr;
			}
			else
			Projcs.EiKj.LatitudeOfOrigin = proj.Parameters.LatitudeOfOrigin;
			if (!( Internal.LorlaRel.RTL.__Global.IsNan( Projcs.EiKj.FalseEasting ) ))
			{
				Projcs.EiKj.FalseEasting = Projcs.EiKj.FalseEasting * Projcs.RiK2.piKr;
			}
			else
			Projcs.EiKj.FalseEasting = proj.Parameters.FalseEasting;
			if (!( Internal.LorlaRel.RTL.__Global.IsNan( Projcs.EiKj.FalseNorthing ) ))
			{
				Projcs.EiKj.FalseNorthing = Projcs.EiKj.FalseNorthing * Projcs.RiK2.piKr;
			}
			else
			Projcs.EiKj.FalseNorthing = proj.Parameters.FalseNorthing;
			if (!( Internal.LorlaRel.RTL.__Global.IsNan( Projcs.EiKj.StandardParallel_1 ) ))
			{
				Projcs.EiKj.StandardParallel_1 = Projcs.EiKj.StandardParallel_1 * Geogcs.NiKY.piKr;
			}
			else
			Projcs.EiKj.StandardParallel_1 = proj.Parameters.StandardParallel_1;
			if (!( Internal.LorlaRel.RTL.__Global.IsNan( Projcs.EiKj.StandardParallel_2 ) ))
			{
				Projcs.EiKj.StandardParallel_2 = Projcs.EiKj.StandardParallel_2 * Geogcs.NiKY.piKr;
			}
			else
			Projcs.EiKj.StandardParallel_2 = proj.Parameters.StandardParallel_2;
			if (!( Internal.LorlaRel.RTL.__Global.IsNan( Projcs.EiKj.PseudoStandardParallel_1 ) ))
			{
				Projcs.EiKj.PseudoStandardParallel_1 = Projcs.EiKj.PseudoStandardParallel_1 * Geogcs.NiKY.piKr;
			}
			else
			Projcs.EiKj.PseudoStandardParallel_1 = proj.Parameters.PseudoStandardParallel_1;
			// Zone uses 0 to mean not given. ScaleFactor, XScale and YScale are only defaulted,
			// never scaled.
			if (( Projcs.EiKj.Zone == 0 ))
			Projcs.EiKj.Zone = proj.Parameters.Zone;
			if (( Internal.LorlaRel.RTL.__Global.IsNan( Projcs.EiKj.ScaleFactor ) ))
			Projcs.EiKj.ScaleFactor = proj.Parameters.ScaleFactor;
			if (!( Internal.LorlaRel.RTL.__Global.IsNan( Projcs.EiKj.LongitudeOfCenter ) ))
			{
				Projcs.EiKj.LongitudeOfCenter = Projcs.EiKj.LongitudeOfCenter * Geogcs.NiKY.piKr;
			}
			else
			Projcs.EiKj.LongitudeOfCenter = proj.Parameters.LongitudeOfCenter;
			if (!( Internal.LorlaRel.RTL.__Global.IsNan( Projcs.EiKj.LatitudeOfCenter ) ))
			{
				Projcs.EiKj.LatitudeOfCenter = Projcs.EiKj.LatitudeOfCenter * Geogcs.NiKY.piKr;
			}
			else
			Projcs.EiKj.LatitudeOfCenter = proj.Parameters.LatitudeOfCenter;
			if (!( Internal.LorlaRel.RTL.__Global.IsNan( Projcs.EiKj.Azimuth ) ))
			{
				Projcs.EiKj.Azimuth = Projcs.EiKj.Azimuth * Geogcs.NiKY.piKr;
			}
			else
			Projcs.EiKj.Azimuth = proj.Parameters.Azimuth;
			if (!( Internal.LorlaRel.RTL.__Global.IsNan( Projcs.EiKj.LongitudeOfPoint_1 ) ))
			{
				Projcs.EiKj.LongitudeOfPoint_1 = Projcs.EiKj.LongitudeOfPoint_1 * Geogcs.NiKY.piKr;
			}
			else
			Projcs.EiKj.LongitudeOfPoint_1 = proj.Parameters.LongitudeOfPoint_1;
			if (!( Internal.LorlaRel.RTL.__Global.IsNan( Projcs.EiKj.LatitudeOfPoint_1 ) ))
			{
				Projcs.EiKj.LatitudeOfPoint_1 = Projcs.EiKj.LatitudeOfPoint_1 * Geogcs.NiKY.piKr;
			}
			else
			Projcs.EiKj.LatitudeOfPoint_1 = proj.Parameters.LatitudeOfPoint_1;
			if (!( Internal.LorlaRel.RTL.__Global.IsNan( Projcs.EiKj.LongitudeOfPoint_2 ) ))
			{
				Projcs.EiKj.LongitudeOfPoint_2 = Projcs.EiKj.LongitudeOfPoint_2 * Geogcs.NiKY.piKr;
			}
			else
			Projcs.EiKj.LongitudeOfPoint_2 = proj.Parameters.LongitudeOfPoint_2;
			if (!( Internal.LorlaRel.RTL.__Global.IsNan( Projcs.EiKj.LatitudeOfPoint_2 ) ))
			{
				Projcs.EiKj.LatitudeOfPoint_2 = Projcs.EiKj.LatitudeOfPoint_2 * Geogcs.NiKY.piKr;
			}
			else
			Projcs.EiKj.LatitudeOfPoint_2 = proj.Parameters.LatitudeOfPoint_2;
			if (( Internal.LorlaRel.RTL.__Global.IsNan( Projcs.EiKj.XScale ) ))
			Projcs.EiKj.XScale = proj.Parameters.XScale;
			if (( Internal.LorlaRel.RTL.__Global.IsNan( Projcs.EiKj.YScale ) ))
			Projcs.EiKj.YScale = proj.Parameters.YScale;
			// When no rotation was given and the method code is 9812, the azimuth, already scaled
			// or defaulted above, is used instead of the method's rotation.
			if (!( Internal.LorlaRel.RTL.__Global.IsNan( Projcs.EiKj.XYPlaneRotation ) ))
			{
				Projcs.EiKj.XYPlaneRotation = Projcs.EiKj.XYPlaneRotation * Geogcs.NiKY.piKr;
			}
			else
			if (( Projcs.SiKZ.OiKB == 9812 && !Internal.LorlaRel.RTL.__Global.IsNan( Projcs.EiKj.Azimuth ) ))
			Projcs.EiKj.XYPlaneRotation = Projcs.EiKj.Azimuth;
			else
			Projcs.EiKj.XYPlaneRotation = proj.XYPlaneRotation;
			// If a centre longitude differs from the method default, and the method lacks that
			// parameter but has a central meridian, the value moves to the central meridian and
			// the centre is set to NaN. The next block does the same for centre latitude and
			// latitude of origin.
			if (( !Internal.LorlaRel.RTL.__Global.IsNan( Projcs.EiKj.LongitudeOfCenter ) &&
			      Projcs.EiKj.LongitudeOfCenter != proj.Parameters.LongitudeOfCenter &&
			      !Internal.LorlaRel.RENNORIX.__Global.InCSProjParameterSet( Internal.LorlaRel.RENNORIX.DRAROVEL_CSProjParameter.LongitudeOfCenter, proj.ParametersSet ) &&
			      Internal.LorlaRel.RENNORIX.__Global.InCSProjParameterSet( Internal.LorlaRel.RENNORIX.DRAROVEL_CSProjParameter.CentralMeridian, proj.ParametersSet ) ))
			{
				Projcs.EiKj.CentralMeridian = Projcs.EiKj.LongitudeOfCenter;
				Projcs.EiKj.LongitudeOfCenter = double.NaN ;
			}
			if (( !Internal.LorlaRel.RTL.__Global.IsNan( Projcs.EiKj.LatitudeOfCenter ) &&
			      Projcs.EiKj.LatitudeOfCenter != proj.Parameters.LatitudeOfCenter &&
			      !Internal.LorlaRel.RENNORIX.__Global.InCSProjParameterSet( Internal.LorlaRel.RENNORIX.DRAROVEL_CSProjParameter.LatitudeOfCenter, proj.ParametersSet ) &&
			      Internal.LorlaRel.RENNORIX.__Global.InCSProjParameterSet( Internal.LorlaRel.RENNORIX.DRAROVEL_CSProjParameter.LatitudeOfOrigin, proj.ParametersSet ) ))
			{
				Projcs.EiKj.LatitudeOfOrigin = Projcs.EiKj.LatitudeOfCenter;
				Projcs.EiKj.LatitudeOfCenter = double.NaN ;
			}
			// Geogcs.eiK4 is normally positive by this point; 4326 is passed when it is not.
			if (( Geogcs.eiK4 > 0 ))
			pcs = Internal.LorlaRel.RENNORIX.__Global.CSProjectedCoordinateSystemList().Prepare( Projcs.ciKm, Projcs.niKJ, Geogcs.eiK4, Projcs.RiK2.eiKF, Projcs.SiKZ.OiKB, Projcs.EiKj );
			else
			pcs = Internal.LorlaRel.RENNORIX.__Global.CSProjectedCoordinateSystemList().Prepare( Projcs.ciKm, Projcs.niKJ, 4326, Projcs.RiK2.eiKF, Projcs.SiKZ.OiKB, Projcs.EiKj );
			Projcs.ciKm = pcs.EPSG;
			Projcs.niKJ = pcs.WKT;
		}
		/// <summary>
		/// Stores the projected system's EPSG code, accepted as text or number.
		/// </summary>
		public void ParseProjcsAuthority (
		)
		{
			EXK token = default(EXK) ;
			do
			{
				token = NextToken () ;
				if( token.piKM == QX2.Text )
				{
					if( Internal.LorlaRel.RTL.__Global.VarEqual( token.HiKs , "EPSG" ) )
					{
						token = NextToken () ;
						if( token.piKM == QX2.Text || token.piKM == QX2.Number )
						Projcs.ciKm = Internal.LorlaRel.RTL.__Global.VarToInt32( token.HiKs ) ;
					}
				}
				else
				if( token.piKM == QX2.NodeEnd )
				break ;
			}
			while (!( token.piKM == QX2.Eof ));
		}
		/// <summary>
		/// Reads the method name into Projcs.SiKZ.SiK1; an AUTHORITY child supplies its code.
		/// </summary>
		public void ParseProjection (
		)
		{
			EXK token = default(EXK) ;
			do
			{
				token = NextToken () ;
				if( token.piKM == QX2.Text )
				{
					Projcs.SiKZ.SiK1 = Internal.LorlaRel.RTL.__Global.VarToString( token.HiKs ) ;
				}
				else
				if( token.piKM == QX2.Node )
				{
					if( Internal.LorlaRel.RTL.__Global.VarEqual( token.HiKs , "AUTHORITY" ) )
					ParseProjectionAuthority () ;
					else
					SkipNode () ;
				}
				else
				if( token.piKM == QX2.NodeEnd )
				break ;
			}
			while (!( token.piKM == QX2.Eof ));
		}
		/// <summary>
		/// Stores the method's EPSG code, which ParseProjcs saves before its name lookup.
		/// </summary>
		public void ParseProjectionAuthority (
		)
		{
			EXK token = default(EXK) ;
			do
			{
				token = NextToken () ;
				if( token.piKM == QX2.Text )
				{
					if( Internal.LorlaRel.RTL.__Global.VarEqual( token.HiKs , "EPSG" ) )
					{
						token = NextToken () ;
						if( token.piKM == QX2.Text || token.piKM == QX2.Number )
						Projcs.SiKZ.OiKB = Internal.LorlaRel.RTL.__Global.VarToInt32( token.HiKs ) ;
					}
				}
				else
				if( token.piKM == QX2.NodeEnd )
				break ;
			}
			while (!( token.piKM == QX2.Eof ));
		}
		/// <summary>
		/// Reads one PARAMETER name and number, then stores the raw value in the matching
		/// Projcs.EiKj field after the node ends. Names with no branch are dropped, and a name
		/// without a following number calls Abort.
		/// </summary>
		public void ParseParameter (
		)
		{
			WktCsParser.ParameterName paramName = default(WktCsParser.ParameterName) ;
			EXK token = default(EXK) ;
			Double value = 0d ;
			do
			{
				token = NextToken () ;
				if( token.piKM == QX2.Text )
				{
					paramName.name = Internal.LorlaRel.RTL.__Global.VarToString( token.HiKs ) ;
					token = NextToken () ;
					if( token.piKM == QX2.Number )
					value = Internal.LorlaRel.RTL.__Global.VarToDouble( token.HiKs ) ;
					else
					Internal.LorlaRel.RTL.__Global.Abort() ;
				}
				else
				if( token.piKM == QX2.Node )
				{
					if( Internal.LorlaRel.RTL.__Global.VarEqual( token.HiKs , "AUTHORITY" ) )
					ParseParameterAuthority () ;
					else
					SkipNode () ;
				}
				else
				if( token.piKM == QX2.NodeEnd )
				break ;
			}
			while (!( token.piKM == QX2.Eof ));
			// Several aliases feed one field, such as Rectified_Grid_Angle into XYPlaneRotation
			// and Central_Parallel into LatitudeOfOrigin. Zone is rounded with RoundS and cast to
			// Int32.
			if (( SameName( ref paramName, "Central_Meridian") ))
			Projcs.EiKj.CentralMeridian = value;
			else
			if (( SameName( ref paramName, "Latitude_Of_Origin") ))
			Projcs.EiKj.LatitudeOfOrigin = value;
			else
			if (( SameName( ref paramName, "False_Easting") ))
			Projcs.EiKj.FalseEasting = value;
			else
			if (( SameName( ref paramName, "False_Northing") ))
			Projcs.EiKj.FalseNorthing = value;
			else
			if (( SameName( ref paramName, "Standard_Parallel_1") ))
			Projcs.EiKj.StandardParallel_1 = value;
			else
			if (( SameName( ref paramName, "Standard_Parallel_2") ))
			Projcs.EiKj.StandardParallel_2 = value;
			else
			if (( SameName( ref paramName, "Pseudo_Standard_Parallel_1") ))
			Projcs.EiKj.PseudoStandardParallel_1 = value;
			else
			if (( SameName( ref paramName, "Zone") ))
			Projcs.EiKj.Zone = (Int32)(Internal.LorlaRel.RTL.__Global.RoundS( value ));
			else
			if (( SameName( ref paramName, "Scale_Factor") ))
			Projcs.EiKj.ScaleFactor = value;
			else
			if (( SameName( ref paramName, "Longitude_Of_Center") ))
			Projcs.EiKj.LongitudeOfCenter = value;
			else
			if (( SameName( ref paramName, "Latitude_Of_Center") ))
			Projcs.EiKj.LatitudeOfCenter = value;
			else
			if (( SameName( ref paramName, "Azimuth") ))
			Projcs.EiKj.Azimuth = value;
			else
			if (( SameName( ref paramName, "Longitude_Of_Point_1") ))
			Projcs.EiKj.LongitudeOfPoint_1 = value;
			else
			if (( SameName( ref paramName, "Latitude_Of_Point_1") ))
			Projcs.EiKj.LatitudeOfPoint_1 = value;
			else
			if (( SameName( ref paramName, "Longitude_Of_Point_2") ))
			Projcs.EiKj.LongitudeOfPoint_2 = value;
			else
			if (( SameName( ref paramName, "Latitude_Of_Point_2") ))
			Projcs.EiKj.LatitudeOfPoint_2 = value;
			else
			if (( SameName( ref paramName, "X_Scale") ))
			Projcs.EiKj.XScale = value;
			else
			if (( SameName( ref paramName, "Y_Scale") ))
			Projcs.EiKj.YScale = value;
			else
			if (( SameName( ref paramName, "XY_Plane_Rotation") ))
			Projcs.EiKj.XYPlaneRotation = value;
			else
			if (( SameName( ref paramName, "Rectified_Grid_Angle") ))
			Projcs.EiKj.XYPlaneRotation = value;
			else
			if (( SameName( ref paramName, "Central_Parallel") ))
			Projcs.EiKj.LatitudeOfOrigin = value;
			else
			if (( SameName( ref paramName, "Longitude_Of_1st_Point") ))
			Projcs.EiKj.LongitudeOfPoint_1 = value;
			else
			if (( SameName( ref paramName, "Latitude_Of_1st_Point") ))
			Projcs.EiKj.LatitudeOfPoint_1 = value;
			else
			if (( SameName( ref paramName, "Longitude_Of_2nd_Point") ))
			Projcs.EiKj.LongitudeOfPoint_2 = value;
			else
			if (( SameName( ref paramName, "Latitude_Of_2nd_Point") ))
			Projcs.EiKj.LatitudeOfPoint_2 = value;
		}
		/// <summary>
		/// Consumes a parameter's AUTHORITY node; the code after EPSG is read but not stored.
		/// </summary>
		public void ParseParameterAuthority (
		)
		{
			EXK token = default(EXK) ;
			do
			{
				token = NextToken () ;
				if( token.piKM == QX2.Text )
				{
					if( Internal.LorlaRel.RTL.__Global.VarEqual( token.HiKs , "EPSG" ) )
					{
						token = NextToken () ;
					}
				}
				else
				if( token.piKM == QX2.NodeEnd )
				break ;
			}
			while (!( token.piKM == QX2.Eof ));
		}
		/// <summary>
		/// Reads the linear unit's name and factor. The factor is reset to 0 first, so ParseProjcs
		/// falls back to its default unit when none is given.
		/// </summary>
		public void ParseProjcsUnit (
		)
		{
			EXK token = default(EXK) ;
			Projcs.RiK2.piKr = 0d ;
			do
			{
				token = NextToken () ;
				if( token.piKM == QX2.Text )
				{
					Projcs.RiK2.wiKD = Internal.LorlaRel.RTL.__Global.VarToString( token.HiKs ) ;
					token = NextToken () ;
					if( token.piKM == QX2.Number )
					Projcs.RiK2.piKr = Internal.LorlaRel.RTL.__Global.VarToDouble( token.HiKs ) ;
					else
					Internal.LorlaRel.RTL.__Global.Abort() ;
				}
				else
				if( token.piKM == QX2.Node )
				{
					if( Internal.LorlaRel.RTL.__Global.VarEqual( token.HiKs , "AUTHORITY" ) )
					ParseProjcsUnitAuthority () ;
					else
					SkipNode () ;
				}
				else
				if( token.piKM == QX2.NodeEnd )
				break ;
			}
			while (!( token.piKM == QX2.Eof ));
		}
		/// <summary>
		/// Stores the linear unit's EPSG code, accepted as text or number.
		/// </summary>
		public void ParseProjcsUnitAuthority (
		)
		{
			EXK token = default(EXK) ;
			do
			{
				token = NextToken () ;
				if( token.piKM == QX2.Text )
				{
					if( Internal.LorlaRel.RTL.__Global.VarEqual( token.HiKs , "EPSG" ) )
					{
						token = NextToken () ;
						if( token.piKM == QX2.Text || token.piKM == QX2.Number )
						Projcs.RiK2.eiKF = Internal.LorlaRel.RTL.__Global.VarToInt32( token.HiKs ) ;
					}
				}
				else
				if( token.piKM == QX2.NodeEnd )
				break ;
			}
			while (!( token.piKM == QX2.Eof ));
		}
		/// <summary>
		/// Consumes a node whose opening bracket has already been read, recursing into nested nodes
		/// so that only its own closing bracket ends it. Example: for EXTENSION["a",B["c"]] it
		/// recurses once for B and returns after the final bracket.
		/// </summary>
		public void SkipNode (
		)
		{
			EXK token = default(EXK) ;
			do
			{
				token = NextToken () ;
				if( token.piKM == QX2.Node )
				{
					SkipNode () ;
				}
				else
				if( token.piKM == QX2.NodeEnd )
				break ;
			}
			while (!( token.piKM == QX2.Eof ));
		}
		/// <summary>
		/// Resets both records to -1 codes, empty names, zero factors and NaN parameters, so later
		/// checks can tell omitted values apart. It then reads top-level nodes from the start of a.
		/// </summary>
		public void Parse (
			string a
		)
		{
			EXK token = default(EXK) ;
			Text = a ;
			Geogcs.OiKS = "" ;
			Geogcs.eiK4 = -1 ;
			Geogcs.kiKf.yiKE = "" ;
			Geogcs.kiKf.YiKu = -1 ;
			Geogcs.siKc.ciKh = "" ;
			Geogcs.siKc.aiKG = -1 ;
			Geogcs.siKc.OiKo = 0d ;
			Geogcs.AiKI.liKR = "" ;
			Geogcs.AiKI.uiKn = -1 ;
			Geogcs.AiKI.iiK8 = 0d ;
			Geogcs.AiKI.NiKa = 0d ;
			Geogcs.NiKY.wiKD = "" ;
			Geogcs.NiKY.eiKF = -1 ;
			Geogcs.NiKY.piKr = 0d ;
			Projcs.niKJ = "" ;
			Projcs.ciKm = -1 ;
			Projcs.SiKZ.SiK1 = "" ;
			Projcs.SiKZ.OiKB = -1 ;
			Projcs.EiKj.CentralMeridian = double.NaN ;
			Projcs.EiKj.LatitudeOfOrigin = double.NaN ;
			Projcs.EiKj.FalseEasting = double.NaN ;
			Projcs.EiKj.FalseNorthing = double.NaN ;
			Projcs.EiKj.StandardParallel_1 = double.NaN ;
			Projcs.EiKj.StandardParallel_2 = double.NaN ;
			Projcs.EiKj.PseudoStandardParallel_1 = double.NaN ;
			Projcs.EiKj.Zone = 0;
			Projcs.EiKj.ScaleFactor = double.NaN ;
			Projcs.EiKj.LongitudeOfCenter = double.NaN ;
			Projcs.EiKj.LatitudeOfCenter = double.NaN ;
			Projcs.EiKj.Azimuth = double.NaN ;
			Projcs.EiKj.LongitudeOfPoint_1 = double.NaN ;
			Projcs.EiKj.LatitudeOfPoint_1 = double.NaN ;
			Projcs.EiKj.LongitudeOfPoint_2 = double.NaN ;
			Projcs.EiKj.LatitudeOfPoint_2 = double.NaN ;
			Projcs.EiKj.XScale = double.NaN ;
			Projcs.EiKj.YScale = double.NaN ;
			Projcs.EiKj.XYPlaneRotation = double.NaN ;
			Projcs.RiK2.wiKD = "" ;
			Projcs.RiK2.eiKF = -1 ;
			Projcs.RiK2.piKr = 0d ;
			Position = 0;
			do
			{
				token = NextToken () ;
				// Any top-level token that is not a node ends parsing, including Text, Number,
				// Error, NodeEnd and Eof.
				if( token.piKM != QX2.Node )
				return;
				if( Internal.LorlaRel.RTL.__Global.VarEqual( token.HiKs , "PROJCS" ) )
				ParseProjcs () ;
				else
				if( Internal.LorlaRel.RTL.__Global.VarEqual( token.HiKs , "GEOGCS" ) )
				ParseGeogcs () ;
				else
				if( Internal.LorlaRel.RTL.__Global.VarEqual( token.HiKs , "COMPD_CS" ) )
				ParseCompdcs () ;
				else
				SkipNode () ;
			}
			while (!( token.piKM == QX2.Eof ));
		}
		/// <summary>
		/// True when CompareText returns 0 for the stored parameter name and b.
		/// </summary>
		internal static bool SameName(
			ref WktCsParser.ParameterName a ,
			string b
		)
		{
			bool RESULT = default(bool) ;
			RESULT = Internal.LorlaRel.RTL.__Global.CompareText( a.name, b ) == 0;
			return RESULT;
		}
		public WktCsParser (
		)
		{
			Internal.avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3();
			Internal.mbd.rbKt();
		}
		/// <summary>
		/// Wraps the parameter name that is passed by reference to SameName.
		/// </summary>
		internal struct ParameterName
		{
			public string name;
		}

	}

}
