/*
 * Converts between geographic coordinates in radians and GEOREF grid text. ProjectedTxt shifts
 * longitude and latitude into positive ranges and splits each into a 15-degree band letter, a
 * whole-degree letter and minute digits. UnprojectedTxt parses four letters and an even run of
 * digits back into radians. Both map letters through georefLetter and georefLetterIndex, which are
 * inverses over 0 to 23. On an exception, both set FError to 100 and return a sentinel instead of
 * throwing. The nested MetaClass singleton builds instances from an EPSG code and WKT.
 */
using System;


using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
	/// <summary>GEOREF projection.</summary>
	///<remarks><para>Implementation notes:</para>
	///<list type="bullet">
	///    <item>subtype: DRAROVEL_CSProjType.Grid</item>
	///    <item>revertible: yes</item>
	///    <item>distortion: no requirements</item>
	///    <item>projection: DRAROVEL_CSProjGEOREF(DRAROVEL_CSProjMethod.<see cref="F:LorlaRel.RENNORIX.DRAROVEL_CSProjMethod.GEOREF"/>)</item>
	///    <item>param 0: N/A</item>
	///    <item>param 1: N/A</item>
	///    <item>param 2: N/A</item>
	///    <item>param 3: N/A</item>
	///    <item>param 4: N/A</item>
	///    <item>param 5: N/A</item>
	///    <item>param 6: N/A</item>
	///    <item>param 7: N/A</item>
	///    <item>param 8: N/A</item>
	///    <item>param 9: N/A</item>
	///    <item>Scale reduction: N/A</item>
	///    <item>X offset: N/A</item>
	///    <item>Y offset: N/A</item>
	///</list>
	///<para>EPSG coordinate operation code(s): 9691</para>
	///</remarks>
	public class DRAROVEL_CSProjGEOREF : DRAROVEL_CSProjGridAbstract
	{
		#region toolset

		/// <inheritdoc/>
		protected internal override void datumChanged()
		{
			base.datumChanged();
		}
		#endregion toolset

		#region constructors

			/// <summary>
			/// Constructor.
			/// </summary>
			/// <param name="_epsg">EPSG
			///  to create object from</param>
			/// <param name="_wkt">WKT
			///  to create object from</param>
			public DRAROVEL_CSProjGEOREF( int _epsg, string    _wkt   )
										: base ( _epsg, _wkt )
		{
			FSubtype                 = DRAROVEL_CSProjType.Grid;
			FParametersSet           = 0;
			FIsPureCylindrical         = false;
			FIsRevertible              = true;
			FIsEllipsoid               = true;
			FIsSpheroid                = true;
			FIsGrid                    = true;

			FDescription               = "";
			// Runs after the flags above are set, so the datum-dependent state is derived for a
			// fully configured grid projection.
			datumChanged();
		}


		#endregion constructors

		#region Cloneable Members

			/// <inheritdoc/>
			public override DRAROVEL_CSProjAbstract CreateCopy()
			{
				DRAROVEL_CSProjGEOREF prj;

				prj    = this ;

				// The copy is built only from EPSG and WKT through the constructor, rather than by
				// copying fields of this object.
				return new DRAROVEL_CSProjGEOREF( prj.EPSG, prj.WKT);
			}

		#endregion Cloneable Members

		#region Routines

				/// <inheritdoc/>
				public override string ProjectedTxt ( DRAROVEL_Point _coords )
				{
					// Precision 5 keeps every digit, down to thousandths of a minute.
					return ProjectedTxt( _coords, 5 );
				}

				/// <inheritdoc/>
				public override string ProjectedTxt (DRAROVEL_Point  _coords,
																		     int        _prec )
				{
					double lon;
					int globalX, minutesX;
					string  secondsX;
					double lat;
					int globalY, minutesY;
					string  secondsY;
					string result;

					int prec = _prec;

					// Precision counts digits per coordinate and is clamped to 0..5, because the
					// minute strings below hold exactly five digits.
					if ( prec < 0 ) prec = 0;
					if ( prec > 5 ) prec = 5;

					try
					{

						// Shifting by 180 and 90 makes both values non-negative: longitude
						// -180..180 becomes 0..360 and latitude -90..90 becomes 0..180.
						lon     = LorlaRel.RTL.__Global.RadToDeg( adjustLongitude(_coords.X) ) + 180.0;
						lat     = LorlaRel.RTL.__Global.RadToDeg( _coords.Y ) +  90.0;
						lon     = (LorlaRel.RTL.__Global.TruncS(lon*100000.0))/100000.0 ;
						// Truncating to five decimals keeps Frac(value)*60000 at or below 59999.4,
						// so the rounded minute value never reaches six digits.
						lat     = (LorlaRel.RTL.__Global.TruncS(lat*100000.0))/100000.0;

						//correction
						if (LorlaRel.RTL.__Global.Abs(lat - 180) < 1e-7 )
							lat = 180.0 - 1.0/60/1000 ;
						// Exactly 360 longitude would give band 24, which has no letter and aborts
						// in georefLetter. Exactly 180 latitude would give a band past the last
						// latitude letter. Each is nudged down by one thousandth of a minute so it
						// stays in the last band.
						if (LorlaRel.RTL.__Global.Abs(lon - 360) < 1e-7 )
							lon = 360.0 - 1.0/60/1000 ;

						if ( ( lon < 0 ) || ( lon > 360 ) )
							LorlaRel.RTL.__Global.Abort();

						if ( ( lat < 0 ) || ( lat > 360 ) )
							LorlaRel.RTL.__Global.Abort();

						// The band is the 15-degree zone and minutesX is the whole degree inside
						// it. Example: 10.5°E becomes 190.5, so the band is 12 ('N') and the
						// degree is 10 ('L').
						globalX    =  (int)LorlaRel.RTL.__Global.TruncS( lon/15.0 ) ;
						minutesX   =  (int)LorlaRel.RTL.__Global.TruncS( (lon - globalX*15)  ) ;
						// The fraction of a degree, expressed in thousandths of a minute, is
						// padded to five digits. Example: a fraction of 0.5 gives 30000.
						secondsX   =  LorlaRel.RTL.__Global.Format("%.5d",
												new object[] {LorlaRel.RTL.__Global.RoundS(LorlaRel.RTL.__Global.Frac(lon)*60*1000)} ) ;

						globalY    =  (int)LorlaRel.RTL.__Global.TruncS( lat/15.0 ) ;
						minutesY   =  (int)LorlaRel.RTL.__Global.TruncS( (lat - globalY*15)  ) ;
						secondsY   =  LorlaRel.RTL.__Global.Format("%.5d",
											new object[]{ LorlaRel.RTL.__Global.RoundS(LorlaRel.RTL.__Global.Frac(lat)*60*1000)} );

						// The order is lon band, lat band, lon degree, lat degree, then the first
						// prec minute digits of each. Example: 10.5°E 45.25°N with prec 2 gives
						// "NKLA3015".
						result = georefLetter( globalX ) + georefLetter( globalY )+
								 georefLetter( minutesX ) + georefLetter( minutesY ) +
								 LorlaRel.RTL.__Global.Copy(secondsX,0,prec) +
								 LorlaRel.RTL.__Global.Copy(secondsY,0,prec) ;
					}
					catch (System.Exception)
					{
						// Failures that throw, including an empty result path, end here with "?"
						// and error code 100.
						result = new string( '?', 1);
						this.FError = 100 ;
					}

					return result;
				}


				/// <inheritdoc/>
				public override DRAROVEL_Point UnprojectedTxt ( string _coords )
				{
					DRAROVEL_Point result    = new DRAROVEL_Point();
					bool[] decN           = new bool[128];
					bool[] charN          = new bool[128];

					int startidx, k;
					string s1, s2;
					double step;

					char znak;

					try
					{
						// Only ASCII digits and letters count. Letters are upper-cased when
						// collected, so lowercase input is accepted.
						decN = __Global.PrepareCharSet( new string[] {"09"} );
						charN = __Global.PrepareCharSet( new string[] {"az","AZ"} );

						//sky reference finding
						s1 ="";
						// The first loop gathers letters, skips spaces and stops at the first
						// other character. It leaves startidx on that character and znak holding
						// it. An empty string throws on the first index and ends in the catch
						// block.
						startidx = 0;

						do
						{
							znak = _coords[ startidx ];

							if ( __Global.InCharSet( znak, charN ) )
							{
								s1 += new string( LorlaRel.RTL.__Global.UpCase( znak ), 1) ;
							}
							else
							{
								if( znak != ' ')
									break;
							}
						}
						while( startidx++ <
							   LorlaRel.RTL.__Global.StringLast(_coords) );

						// Exactly four letters are required: lon band, lat band, lon degree and
						// lat degree.
						if ( ( s1 == null ? 0 : s1.Length ) != 4)
							LorlaRel.RTL.__Global.Abort();

						//string reference
						s2 ="";
						// This loop is entered only while the last read character is a digit or
						// space, so digits directly after the letters are re-read from startidx.
						// Spaces between digits are dropped.
						while
						(
							(startidx <=
							 LorlaRel.RTL.__Global.StringLast(_coords)) &&
							(
								(__Global.InCharSet( znak, decN ) ||
								(znak==' '))
							)
						)
						{
							znak = _coords[ startidx ];

						if ( __Global.InCharSet( znak, decN ) )
							{
								s2 += new string(znak, 1) ;
							}
							else
							{
								if( znak != ' ')
									break;
							}
						startidx++;
						}

						k    = ( s2 == null ? 0 : s2.Length ) ;

						// The digits must split evenly into a longitude half and a latitude half.
						if ( ( s2 == null ? 0 : s2.Length ) % 2 != 0)
							LorlaRel.RTL.__Global.Abort();

						k    = k/2;

						// Anything other than spaces after the digit run aborts the parse.
						if ((startidx-1) <=
							 LorlaRel.RTL.__Global.StringLast(_coords))
							for ( int i = startidx;
								 i <= LorlaRel.RTL.__Global.StringLast(_coords); i++ )
							{
								znak = _coords[ i ];
								if ( znak != ' ')
									LorlaRel.RTL.__Global.Abort();
							}

						// k digits per coordinate give a step in degrees. k=1 means tens of
						// minutes (1/6°), k=2 whole minutes, and so on down to k=5 for thousandths
						// of a minute. More than five digits per coordinate aborts.
						switch (k)
						{
							case 0:
								step = 1;
								break;
							case 1:
								step    =     1.0/60.0/1000.0*10000;
								break;
							case 2:
								step    =     1.0/60.0/1000.0*1000;
								break;
							case 3:
								step    =     1.0/60.0/1000.0*100;
								break;
							case 4:
								step    =     1.0/60.0/1000.0*10;
								break;
							case 5:
								step    =     1.0/60.0/1000.0;
								break;

							default :
								step    =     0;
								LorlaRel.RTL.__Global.Abort();
								break;
						}

						// Example: "NKLA3015" gives k=2, so X = 30/60 = 0.5° and Y = 15/60 =
						// 0.25°, both converted to radians.
						if ( k > 0 )
						{
							result.X   =
								LorlaRel.RTL.__Global.DegToRad( LorlaRel.RTL.__Global.StrToInt ( s2.Substring(0, k) ) *
								step ) ;
							result.Y   =
								LorlaRel.RTL.__Global.DegToRad( LorlaRel.RTL.__Global.StrToInt (
									s2.Substring(k, k) )*
									step ) ;
						}
						else
						{
							result.X   =  0 ;
							result.Y   =  0 ;
						}

						//sky reference checking
						result.X    = result.X+
										LorlaRel.RTL.__Global.DegToRad( georefLetterIndex( s1[0] )*15-180.0 ) +
										LorlaRel.RTL.__Global.DegToRad( georefLetterIndex( s1[2] ) ) ;
						// Band and degree letters are added back, reversing the +180/+90 shift.
						// For "NKLA", X gets 12*15-180 + 10 = 10° and Y gets 9*15-90 + 0 = 45°,
						// giving 10.5° and 45.25° in total.
						result.Y    = result.Y+
										LorlaRel.RTL.__Global.DegToRad( georefLetterIndex( s1[1] )*15-90.0 ) +
										LorlaRel.RTL.__Global.DegToRad( georefLetterIndex( s1[3] ) ) ;
					}
					catch (System.Exception)
					{
						// 1.7e308 in both coordinates marks a failed parse, together with error
						// code 100.
						result.X = 1.7e308;
						result.Y = 1.7e308;
						this.FError = 100 ;
					}

					return result;
				}

				/// <inheritdoc/>
				public override DRAROVEL_CSProjAbstract.MetaClass GetMetaClass()
				{
          return DRAROVEL_CSProjGEOREF.MetaClass.Instance;
				}

				/// <summary>
				/// GEOREF char code;
				/// </summary>
				internal static string georefLetter( int metrS )
				{
					string result;
					switch ( metrS + 1)
					{
						case 1 : result = new string('A', 1) ;
							break;
						case 2 : result = new string('B', 1) ;
							break;
						case 3 : result = new string('C', 1) ;
							break;
						case 4 : result = new string('D', 1) ;
							break;
						case 5 : result = new string('E', 1) ;
							break;
						case 6 : result = new string('F', 1) ;
							break;
						case 7 : result = new string('G', 1) ;
							break;
						case 8 : result = new string('H', 1) ;
							break;
						case 9 : result = new string('J', 1) ;
							break;
						case 10 : result = new string('K', 1) ;
							break;
						case 11 : result = new string('L', 1) ;
							break;
						case 12 : result = new string('M', 1) ;
							break;
						case 13 : result = new string('N', 1) ;
							break;
						case 14 : result = new string('P', 1) ;
							break;
						case 15 : result = new string('Q', 1) ;
							break;
						case 16 : result = new string('R', 1) ;
							break;
						case 17 : result = new string('S', 1) ;
							break;
						case 18 : result = new string('T', 1) ;
							break;
						case 19 : result = new string('U', 1) ;
							break;
						case 20 : result = new string('V', 1) ;
							break;
						case 21 : result = new string('W', 1) ;
							break;
						case 22 : result = new string('X', 1) ;
							break;
						case 23 : result = new string('Y', 1) ;
							break;
						case 24 : result = new string('Z', 1) ;
							break;
						default : result = new string('A', 1) ;
							LorlaRel.RTL.__Global.Abort();
							break;
					}
					return result;
				}

				/// <summary>
				/// GEOREF char code;
				/// </summary>
				internal static int georefLetterIndex( char charS )
				{
					int result;
					switch ( charS )
					{
						case 'A' : result = 1 ;
							break;
						case 'B' : result = 2 ;
							break;
						case 'C' : result = 3 ;
							break;
						case 'D' : result = 4 ;
							break;
						case 'E' : result = 5 ;
							break;
						case 'F' : result = 6 ;
							break;
						case 'G' : result = 7 ;
							break;
						case 'H' : result = 8 ;
							break;
						case 'J' : result = 9 ;
							break;
						case 'K' : result = 10 ;
							break;
						case 'L' : result = 11 ;
							break;
						case 'M' : result = 12 ;
							break;
						case 'N' : result = 13 ;
							break;
						case 'P' : result = 14 ;
							break;
						case 'Q' : result = 15 ;
							break;
						case 'R' : result = 16 ;
							break;
						case 'S' : result = 17 ;
							break;
						case 'T' : result = 18 ;
							break;
						case 'U' : result = 19 ;
							break;
						case 'V' : result = 20 ;
							break;
						case 'W' : result = 21 ;
							break;
						case 'X' : result = 22 ;
							break;
						case 'Y' : result = 23 ;
							break;
						case 'Z' : result = 24 ;
							break;
						default :  result = 1 ;
							LorlaRel.RTL.__Global.Abort();
							break;

					}
					// This is the inverse of georefLetter, returning 0..23. Unknown characters,
					// including I, O and lowercase letters, reach Abort.
					return result -1;
				}

			#endregion Routines

		#region MetaClass

		  /// <summary>
			/// Class for DRAROVEL_CSProjGEOREF
			/// </summary>
			public new class MetaClass : DRAROVEL_CSProjGridAbstract.MetaClass
			{
				/// <summary>
				/// A single shared instance serves as the factory and type descriptor for this
				/// projection.
				/// </summary>
				public static new readonly DRAROVEL_CSProjGEOREF.MetaClass Instance = new DRAROVEL_CSProjGEOREF.MetaClass();
				protected internal MetaClass() {}

				///<inheritdoc />
				public override System.Type ActualType()
				{
					return typeof(DRAROVEL_CSProjGEOREF);
				 }

				///<inheritdoc />
				public override object @new(int _epsg, string _wkt)
				{
					return new DRAROVEL_CSProjGEOREF(_epsg, _wkt);
				}
			}

		#endregion MetaClass

	}
}

//==================================== end of file ============================
