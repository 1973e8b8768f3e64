using System;

using LorlaRel.RTL;
using static LorlaRel.RTL.__Global;

using LorlaRel.RENNORIX;

#pragma warning disable CS1591
#nullable enable

namespace LorlaRel.RENNORIX
{
	/// <summary>
	/// Coordinate system factory. Create a coordinate system based on given WKT string.
	/// </summary>
	public class DRAROVEL_CSFactory
	{
		/// <summary>
		/// Get the coordinate system based on WKT string.
		/// </summary>
		/// <param name="_wkt">
		/// WKT string
		/// </param>
		/// <returns>
		/// DRAROVEL_CSCoordinateSystem object
		/// </returns>
		public static DRAROVEL_CSCoordinateSystem ByWKT(
			String _wkt
		)
		{
			String report = null;
			DRAROVEL_CSCoordinateSystem res = null;

			ParseDefinition( _wkt, ref res, ref report );

			return res;
		}

		/// <summary>
		/// Get Authority string sample: 'EPSG:4326'.
		/// </summary>
		/// <param name="_wkt">
		/// WKT string
		/// </param>
		/// <returns>
		/// Authority string or empty string if there was no authority for a given WKT
		/// </returns>
		public static String Authority(
			String _wkt
		)
		{
			DRAROVEL_CSCoordinateSystem res = null;
			String report = null;

			ParseDefinition( _wkt, ref res, ref report );

			return report;
		}

		/// <summary>
		/// Get the coordinate system basing on EPSG number.
		/// </summary>
		/// <param name="_epsg">
		/// EPSG number
		/// </param>
		/// <returns>
		/// DRAROVEL_CSCoordinateSystem object
		/// </returns>
		public static DRAROVEL_CSCoordinateSystem ByEPSG(
			Int32 _epsg
		)
		{
			DRAROVEL_CSCoordinateSystem res;

			res = null;

			// Code 0 maps straight to the unknown system without searching either list.
			if ( _epsg == 0 )
				res = __Global.CSUnknownCoordinateSystem() ;

			if ( res == null )
				res = __Global.CSProjectedCoordinateSystemList().ByEPSG( _epsg );

			if ( res == null )
				res = __Global.CSGeographicCoordinateSystemList().ByEPSG( _epsg );

			if ( res == null )
				res = __Global.CSUnknownCoordinateSystem() ;

			return res;
		}

		/// <summary>
		/// Get the coordinate system based on WKT file.
		/// </summary>
		/// <param name="_path">
		/// WKT file path
		/// </param>
		/// <returns>
		/// DRAROVEL_CSCoordinateSystem object
		/// </returns>
		public static DRAROVEL_CSCoordinateSystem ByWKTFile(
			String _path
		)
		{
			// Starts as the unknown system so a missing file still returns a usable object.
			TStringList wkt  ;
			DRAROVEL_CSCoordinateSystem res;

			res = __Global.CSUnknownCoordinateSystem() ;
			wkt  = new TStringList();
			try
			{
				if ( __Global.SafeFileExists( _path ) )
				{
					wkt.LoadFromFile( _path );

					res = ByWKT( wkt.Text );
				}
			}
			finally
			{
				object obj = wkt ;
				FreeObject( ref obj ) ;
			}
			return res;
		}

		internal static void ParseDefinition(
			String    _wkt,
			ref DRAROVEL_CSCoordinateSystem _res,
			ref String _report
		)
		{
			_res = null;
			_report = "";
			T_Parser parser ;
			Int32 epsg = 0 ;
			try {
			parser = new T_Parser();
			try
			{
				String s = Trim( _wkt );
				if (IsStringEmpty(_wkt))
				{
					_res = __Global.CSUnknownCoordinateSystem();
					return;
				}

				String us = UpperCase(s);
				if (Pos("EPSG:"  , us) == 0)
				{
					try
					{
						// Pos returns 0 only when the prefix starts the string, so this copies up
						// to 8 characters after the 5-character "EPSG:" prefix; "EPSG:4326" yields
						// 4326.
						epsg = StrToInt(Copy(s, 5, 8));

						_res = DRAROVEL_CSFactory.ByEPSG(epsg);

						// Codes from 1 up to 6999999 report as "EPSG:", codes of 7000000 and above
						// as "TMP:", and 0 (the unknown system) leaves the report empty.
						if ((_res.EPSG>0) && (_res.EPSG < 7000000))
							_report = "EPSG:" + IntToStr(epsg);
						else
							if (_res.EPSG >= 7000000)
								_report = "TMP:" + IntToStr(epsg);
					}
					catch (Exception)
					{
					}
				}
				else
				   if (Pos("EPSGA:"  , us) == 0)
				{
					try
					{
						// Skips the 6-character "EPSGA:" prefix; the rest is handled exactly like
						// the "EPSG:" branch.
						epsg = StrToInt(Copy(s, 6, 8));

						_res = DRAROVEL_CSFactory.ByEPSG(epsg);
						if ((_res.EPSG>0) && (_res.EPSG < 7000000))
							_report = "EPSG:" + IntToStr(epsg);
						else
							if (_res.EPSG >= 7000000)
								_report = "TMP:" + IntToStr(epsg);
					}
					catch (Exception)
					{
					}
				}
				else
					if (Pos("AUTO:", us) == 0)
				{
					try
					{
						__Global.Og(us, ref _res, ref _report);
					}
					catch (Exception)
					{
					}
				}
				else
				if ((Pos("URN:OGC:DEF:CRS:", us) == 0) || (Pos("URN:X-OGC:DEF:CRS:", us) == 0) || (Pos("URN:OPENGIS:DEF:CRS:", us) == 0))
				{
					try
					{
						__Global.TU(us, ref _res, ref _report);
					}
					catch (Exception)
					{
					}
				}
				else if (Pos("HTTP://", us) == 0)
				{
					Int32 id = Pos("HTTP://WWW.OPENGIS.NET/GML/SRS/EPSG.XML#", us);
					if (id == 0)
					{
						// The prefix is 40 characters long, so "...EPSG.XML#4326" becomes
						// "EPSG:4326" and is parsed again through the EPSG branch. The recursive
						// call resets both outputs first.
						ParseDefinition("EPSG:" + Copy(us, 40, us.Length-40), ref _res, ref _report);
					}
					else
					{
						id = Pos("HTTP://WWW.OPENGIS.NET/DEF/CRS/EPSG/0/", us);
						if (id == 0)
						{
							// The prefix is 38 characters long, so ".../EPSG/0/4326" is rewritten
							// to "EPSG:4326".
							ParseDefinition("EPSG:" + Copy(us, 38, us.Length-38), ref _res, ref _report);
						}
						else
						{
							try
							{
								__Global.Q0(s, ref _res, ref _report);
							}
							catch (Exception)
							{
							}
						}
					}
				}

				// Only text that none of the prefixed forms resolved reaches the WKT lookup; a
				// failed EPSG parse above leaves _res null and falls through to here.
				if (_res == null)
				{
				
					if ( _res == null ) 
						_res = __Global.CSProjectedCoordinateSystemList().ByWKT( s ); 
							
					if ( _res == null ) 
						_res = __Global.CSGeographicCoordinateSystemList().ByWKT( s ); 
							
					if ( _res == null ) 
					{ 
						parser.Parse( s ); 

						// A positive projected code takes priority; a geographic code is used only
						// when the parsed text has no projected part (empty WKT).
						if (parser.Projcs.EPSG > 0)
							_res = __Global.CSProjectedCoordinateSystemList().ByEPSG( parser.Projcs.EPSG );
						else
							if (IsStringEmpty(parser.Projcs.WKT))
								_res = __Global.CSGeographicCoordinateSystemList().ByEPSG( parser.Geogcs.EPSG ); 
					} 
							
					if ( _res != null ) 
					{
						if ((_res.EPSG>0) && (_res.EPSG < 7000000))
							_report = "EPSG:" + IntToStr(_res.EPSG);
						else
							if (_res.EPSG >= 7000000)
								_report = "TMP:" + IntToStr(_res.EPSG);
					}
				}

				// Unmatched input yields the unknown system rather than null.
				if ( _res == null ) 
					_res = __Global.CSUnknownCoordinateSystem() ;
			}
			finally
			{
				object obj = parser ;
				FreeObject( ref obj ) ;
			}
			} catch (System.Exception) {
				_res = __Global.CSUnknownCoordinateSystem() ;
			}
		}
	}
}
