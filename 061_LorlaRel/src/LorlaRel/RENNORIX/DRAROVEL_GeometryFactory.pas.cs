/*
 * Converts a point or multipoint shape into text (EWKT/WKT, GML, GeoJSON-style JSON) or into a
 * byte array (EWKB/WKB, GDO, VAR) that is handed back through a ref Object. Each exporter picks
 * its layout by switching on the shape's Dimension, and Unknown is treated like XY. The text, EWKB
 * and GDO exporters read vertices from part 0 with GetPoint when only X and Y are needed and with
 * GetPoint3D when Z or M are needed. Most exporters take the DRAROVEL_Lock.Projection lock and
 * release it in a finally block; the VAR and JSON exporters read the shape without locking. The
 * binary exporters allocate the array once at a precomputed size and append fields through
 * __MEMCPY with a shared offset, so the order of the calls is the byte layout. The shorter
 * overloads only fill in default SRID and version values and forward to the full ones.
 */
using System;
using System.Text;
using System.Data;
using System.Drawing;

using LorlaRel.RTL;
using LorlaRel.RENNORIX;

namespace LorlaRel.RENNORIX {
	/// <summary>
	///	Export a shape to differenct formats as text or byte array.
	/// </summary>
	public partial class DRAROVEL_GeometryFactory
	{
		/// <summary>
		///	Export shape of type point to EWKT format text.
		/// </summary>
		/// <param name="_shp">
		///	shape
		/// </param>
		/// <param name="_srid">
		///	EPSG code of coordinate system of a shape;
		///	for value 0 no SRID is written
		/// </param>
		/// <param name="_ver">
		///	format string version for EWKT 0 or 1;
		///	 - 0 standard version
		///					(introduced in PostGIS 0.9),
		///	 - 1 default MySQL version
		/// </param>
		/// <returns>
		///	ready GIS string
		/// </returns>
		public static string GisExportPointToEWKT(
			DRAROVEL_Shape _shp,
			int _srid,
			int _ver
		) {
			// The result starts empty. It is first the SRID prefix, then becomes a format
			// template, and finally holds the finished text.
			string sl = "" ;
			#region body

				// This digit count is used by every DotFloatToStrPrec call below. It is read once,
				// so all coordinates in one result share the same precision.
				int precision = getDoubleToStringPrecision( ) ;

				// The projection lock is held while vertices are read. The finally block releases
				// it on every exit from the try, including when a read throws.
				_shp.Lock( DRAROVEL_Lock.Projection ) ;
				try
				{
					// An SRID prefix is written only for a positive _srid. Both inner branches
					// write the same number, because the layer's EPSG is used only when it equals
					// _srid. For example, _srid 4326 gives "SRID=4326;".
					if ( _srid > 0 )
						if( _shp.Layer != null && _shp.Layer.CS != null && _shp.Layer.CS.EPSG > 0 && _shp.Layer.CS.EPSG == _srid )
							sl = LorlaRel.RTL.__Global.Format("SRID=%d;", _shp.Layer.CS.EPSG) ;
						else
							sl = LorlaRel.RTL.__Global.Format("SRID=%d;", _srid) ;
					else
						sl = "" ;

	                // Two placeholders are appended after the prefix: the first is the separator
	                // and the second is the dimension letters. The next switch fills both in.
	                sl += "POINT%s%s" ;
					// _ver 0 puts no space before the dimension letters and any other value puts
					// one. For example, an XYZ shape gives "POINTZ" for 0 and "POINT Z" for 1.
					string ss = ( _ver == 0 ) ? "" : " " ;

					// Unknown and XY get two empty strings, so their tag is just "POINT" after any
					// SRID prefix.
					switch( _shp.Dimension )
					{
						case DRAROVEL_DimensionType.Unknown:
						case DRAROVEL_DimensionType.XY:  sl = LorlaRel.RTL.__Global.Format( sl, "" , "" );
							break ;
						case DRAROVEL_DimensionType.XYZ: sl = LorlaRel.RTL.__Global.Format( sl, ss, 'Z' );
							break ;
						case DRAROVEL_DimensionType.XYM: sl = LorlaRel.RTL.__Global.Format( sl, ss, 'M' );
							break ;
						case DRAROVEL_DimensionType.XYZM:sl = LorlaRel.RTL.__Global.Format( sl, ss, "ZM");
							break ;
					}

					// For an empty shape the variable is assigned, not appended to. The result is
					// then exactly the EMPTY literal, and neither the SRID prefix nor the
					// version-dependent spacing is kept.
					switch( _shp.Dimension )
					{
						case DRAROVEL_DimensionType.Unknown:
						case DRAROVEL_DimensionType.XY:
									if( _shp.IsEmpty )
										sl = "POINT EMPTY" ;
									else
                                    {
                                        // GetPoint yields only X and Y, which is all the Unknown
                                        // and XY cases print.
                                        var __lv1 = _shp.GetPoint( 0, 0 ) ;
                                        // Only the first vertex of part 0 is written. For example,
                                        // X=1.5 and Y=2 give "POINT(1.5 2)", with digits from
                                        // getDoubleToStringPrecision.
                                        sl += LorlaRel.RTL.__Global.Format("(%s %s)", LorlaRel.RTL.__Global.DotFloatToStrPrec(__lv1.X,precision), LorlaRel.RTL.__Global.DotFloatToStrPrec(__lv1.Y,precision))     ;
                                    }
						break ;
						case DRAROVEL_DimensionType.XYZ:
									if( _shp.IsEmpty )
										sl = "POINT Z EMPTY" ;
									else
                                    {
                                        // GetPoint3D is needed here because Z is printed. As in
                                        // every branch, only vertex 0 of part 0 is used.
                                        var __lv2 = _shp.GetPoint3D( 0, 0 );
                                        sl += LorlaRel.RTL.__Global.Format("(%s %s %s)", LorlaRel.RTL.__Global.DotFloatToStrPrec(__lv2.X,precision), LorlaRel.RTL.__Global.DotFloatToStrPrec(__lv2.Y,precision), LorlaRel.RTL.__Global.DotFloatToStrPrec(__lv2.Z,precision));
                                    }
										
                        break ;
						case DRAROVEL_DimensionType.XYM:
									if( _shp.IsEmpty )
										sl = "POINT M EMPTY" ;
									else
                                    {
                                        var __lv3 = _shp.GetPoint3D( 0, 0 ) ;
                                        // The third number is the measure, not Z. XYM output
                                        // therefore has as many numbers as XYZ output, and only
                                        // the tag letter tells them apart.
                                        sl += LorlaRel.RTL.__Global.Format("(%s %s %s)", LorlaRel.RTL.__Global.DotFloatToStrPrec(__lv3.X,precision), LorlaRel.RTL.__Global.DotFloatToStrPrec(__lv3.Y,precision), LorlaRel.RTL.__Global.DotFloatToStrPrec(__lv3.M,precision));
                                    }
						break ;
						case DRAROVEL_DimensionType.XYZM:
									if( _shp.IsEmpty )
										sl = "POINT ZM EMPTY" ;
									else
                                    {
                                        var __lv4 = _shp.GetPoint3D( 0, 0 ) ;
                                        // Values are written in X Y Z M order. For example, with
                                        // _ver 1 and no SRID this gives "POINT ZM(1 2 3 4)".
                                        sl += LorlaRel.RTL.__Global.Format("(%s %s %s %s)",
                                                        LorlaRel.RTL.__Global.DotFloatToStrPrec(__lv4.X,precision), LorlaRel.RTL.__Global.DotFloatToStrPrec(__lv4.Y,precision), LorlaRel.RTL.__Global.DotFloatToStrPrec(__lv4.Z,precision), LorlaRel.RTL.__Global.DotFloatToStrPrec(__lv4.M,precision));
                                    }
						                break ;
					}
				}
				finally
				{
					// This pairs with the Lock call above, so the shape is never left locked by
					// this method.
					_shp.Unlock() ;
				}
			#endregion body
			return sl ;
		}

		/// <summary>
		///	Export shape of type point to EWKT format text.
		///	Shortcut for:
		///	<code>
		///	  GisExportPointToEWKT(
		///	     shp, _srid, 1
		///	  )
		///	</code>
		/// </summary>
		/// <param name="_shp">
		///	shape
		/// </param>
		/// <param name="_srid">
		///	EPSG code of coordinate system of a shape;
		///	for value 0 no SRID is written
		/// </param>
		/// <returns>
		///	ready GIS string
		/// </returns>
		public static string GisExportPointToEWKT(
			DRAROVEL_Shape _shp,
			int _srid
		) {
			// Version 1 places a space before the dimension letters.
			string sl = GisExportPointToEWKT( 
		      _shp, _srid, 1 
		   ) ;
			return sl ;
		}

		/// <summary>
		///	Export shape of type point to EWKT format text.
		///	Shortcut for:
		///	<code>
		///	  GisExportPointToEWKT(
		///	     shp, 0, 1
		///	  )
		///	</code>
		/// </summary>
		/// <param name="_shp">
		///	shape
		/// </param>
		/// <returns>
		///	ready GIS string
		/// </returns>
		public static string GisExportPointToEWKT(
			DRAROVEL_Shape _shp
		) {
			// SRID 0 means no "SRID=...;" prefix is written. Version 1 still adds the space and
			// the Z/M letters for shapes that have them.
			string sl = GisExportPointToEWKT( 
		      _shp, 0, 1 
		   ) ;
			return sl ;
		}

		/// <summary>
		///	Export shape of type point to WKT format text.
		///	Shortcut for:
		///	<code>
		///	  GisExportPointToEWKT(
		///	     shp, 0, 1
		///	  )
		///	</code>
		/// </summary>
		/// <param name="_shp">
		///	shape
		/// </param>
		/// <returns>
		///	ready GIS string
		/// </returns>
		public static string GisExportPointToWKT(
			DRAROVEL_Shape _shp
		) {
			// This makes the same call as the one-argument EWKT overload, so its output is
			// identical. Z, M or ZM letters still appear for 3D and measured shapes.
			string sl = GisExportPointToEWKT( 
		      _shp, 0, 1 
		   ) ;
			return sl ;
		}

		/// <summary>
		///	Export shape of type point to GML format text.
		/// </summary>
		/// <param name="_shp">
		///	shape to export
		/// </param>
		/// <returns>
		///	ready GIS string
		/// </returns>
		public static string GisExportPointToGML(
			DRAROVEL_Shape _shp
		) {
			string  sl = "" ;
			#region body
				
				// A null or empty shape yields an empty string rather than an empty GML element,
				// and no lock is taken in that case.
				if(_shp==null)
					return sl;
				
				if( _shp.IsEmpty )
					return sl;

				DRAROVEL_Point3D ptg;
			    int precision = getDoubleToStringPrecision( ) ;
				string bratetor ;
				_shp.Lock( DRAROVEL_Lock.Projection ) ;
				try
				{
					// Vertex 0 of part 0 is read in 3D form for every dimension. The switch below
					// then decides how many of its fields to print.
					ptg = _shp.GetPoint3D( 0, 0 );

					// XYZ prints three numbers and XYZM prints four. The default branch covers
					// Unknown, XY and XYM, and all three print only X and Y, so a measure is never
					// written to GML.
					switch( _shp.Dimension )
					{
						case DRAROVEL_DimensionType.XYZ :
							bratetor = LorlaRel.RTL.__Global.Format( "%s %s %s",
											LorlaRel.RTL.__Global.DotFloatToStrPrec( ptg.X, precision ),
											LorlaRel.RTL.__Global.DotFloatToStrPrec( ptg.Y, precision ),
											LorlaRel.RTL.__Global.DotFloatToStrPrec( ptg.Z, precision )
										  ) ;
										  break ;
						case DRAROVEL_DimensionType.XYZM :
							bratetor = LorlaRel.RTL.__Global.Format( "%s %s %s %s",
											LorlaRel.RTL.__Global.DotFloatToStrPrec( ptg.X, precision ),
											LorlaRel.RTL.__Global.DotFloatToStrPrec( ptg.Y, precision ),
											LorlaRel.RTL.__Global.DotFloatToStrPrec( ptg.Z, precision ),
											LorlaRel.RTL.__Global.DotFloatToStrPrec( ptg.M, precision )
										  ) ;
										  break ;
						default: 
							bratetor = LorlaRel.RTL.__Global.Format("%s %s", LorlaRel.RTL.__Global.DotFloatToStrPrec(ptg.X,precision), LorlaRel.RTL.__Global.DotFloatToStrPrec(ptg.Y,precision)) ;
							break ;
					}

					// The coordinates go space-separated into a single gml:pos. For example, X=1
					// and Y=2 give "<gml:Point><gml:pos>1 2</gml:pos></gml:Point>".
					sl = LorlaRel.RTL.__Global.Format( "<gml:Point><gml:pos>%s</gml:pos></gml:Point>", bratetor ) ;
				}
				finally
				{
					// The lock is released even if GetPoint3D or formatting throws.
					_shp.Unlock() ;
				}
			#endregion body
			return sl ;
		}

		/// <summary>
		///	Export shape of type point to EWKB format.
		/// </summary>
		/// <param name="_shp">
		///	shape
		/// </param>
		/// <param name="_srid">
		///	EPSG code of coordinate system of a shape;
		///	for value 0 no SRID is written
		/// </param>
		/// <param name="_ewkb">
		/// </param>
		public static void GisExportPointToEWKB(
			DRAROVEL_Shape _shp,
			int _srid,
			ref Object _ewkb
		) {
			#region body

				// size is the byte length of the output array, cs is the SRID to write (only
				// positive values are written), and cst is the 32-bit geometry type word.
				UInt32 size;
				int cs;
				UInt32 cst;
				// This one-byte buffer holds the byte-order flag, which is the first byte copied
				// into the output.
				byte[] la = new byte[1] ;

				_shp.Lock( DRAROVEL_Lock.Projection ) ;
				try
				{
					// Either branch yields the value of _srid, because the layer's EPSG is taken
					// only when it equals _srid.
					if( _shp.Layer != null && _shp.Layer.CS != null && _shp.Layer.CS.EPSG > 0 && _shp.Layer.CS.EPSG == _srid )
					    cs = _shp.Layer.CS.EPSG ;
					else
					    cs = _srid ;

					// 1 is the WKB byte-order flag for little-endian (NDR) data. The later
					// BitConverter.GetBytes calls produce bytes in the machine's own order.
					la[0] = 01 ;

						// This switch chooses the type word and the total size. With an SRID,
						// point type 1 carries the EWKB high-bit flags: 0x80000000 for Z,
						// 0x40000000 for M, and both for ZM. Without an SRID, the ISO codes 1001,
						// 2001 and 3001 are used. The header is 9 bytes (order byte, type, SRID)
						// or 5 bytes (no SRID), and the sizes the shape reports for its parts and
						// points are added to it.
						switch( _shp.Dimension )
						{
							case DRAROVEL_DimensionType.XYZ:
								if( cs > 0 ) {
									cst = 0x80000001 ;
									size = (UInt32)(  9 + _shp.PartsSize + _shp.PointsSize + _shp.PointsZSize ) ;
								}
								else {
									cst = 1001 ;
									size = (UInt32)(  5 + _shp.PartsSize + _shp.PointsSize + _shp.PointsZSize ) ;
								}
							break ;
							case DRAROVEL_DimensionType.XYM:
								if( cs > 0 ) {
									cst = 0x40000001 ;
									size = (UInt32)(  9 + _shp.PartsSize + _shp.PointsSize + _shp.PointsMSize ) ;
								}
								else {
									cst = 2001 ;
									size = (UInt32)(  5 + _shp.PartsSize + _shp.PointsSize + _shp.PointsMSize ) ;
								}
							break ;
							case DRAROVEL_DimensionType.XYZM:
								if( cs > 0 ) {
									cst = 0xC0000001 ;
									size = (UInt32)(  9 + _shp.PartsSize + _shp.PointsSize + _shp.PointsZSize + _shp.PointsMSize ) ;
								}
								else {
									cst =  3001 ;
									size = (UInt32)(  5 + _shp.PartsSize + _shp.PointsSize + _shp.PointsZSize + _shp.PointsMSize ) ;
								}
							break ;
							default:
								// Unknown and XY use plain type 1 in both cases; only the header
								// length depends on cs.
								cst = 1 ;
								if( cs > 0 )
									size = (UInt32)(  9 + _shp.PartsSize + _shp.PointsSize ) ;
								else
									size = (UInt32)(  5 + _shp.PartsSize + _shp.PointsSize ) ;
							break ;
						}

					// The bounds 0 to size-1 give exactly size elements. The array is then read
					// back as byte[] so it can be written into.
					_ewkb = LorlaRel.RTL.__Global.VarArrayCreate( new int[2] { 0, (int)(size - 1) }, 5 ) ;

					byte[] arr = _ewkb as byte[] ;
					// This running write offset is shared by every __MEMCPY call below, so the
					// order of those calls defines the byte layout.
					int moveArr = 0;
					__MEMCPY( ref arr, ref moveArr, la, 1 );

					// The SRID flag is OR-ed in only here, after the size has been chosen, and the
					// SRID follows the type word as 4 bytes. For example, a 2D point with SRID
					// 4326 gets type 0x20000001 followed by 4326.
					if( cs > 0 ) {
						cst |= 0x20000000 ;
						__MEMCPY( ref arr, ref moveArr, BitConverter.GetBytes(cst), 4 );
						__MEMCPY( ref arr, ref moveArr, BitConverter.GetBytes(cs ), 4 );
					}
					else {
						__MEMCPY( ref arr, ref moveArr, BitConverter.GetBytes(cst), 4 );
					}

					// For an empty shape only the header is written, and the rest of the allocated
					// array is left as it was created. The finally block still unlocks.
					if( _shp.IsEmpty ) return ;

					// The default branch handles Unknown and XY with two 8-byte doubles. The other
					// branches read GetPoint3D and add Z, M or both, in X Y Z M order.
					switch( _shp.Dimension )
					{
						default:
							var __lv1 = _shp.GetPoint( 0, 0 ) ;
							__MEMCPY( ref arr, ref moveArr, BitConverter.GetBytes(__lv1.X), 8 );
							__MEMCPY( ref arr, ref moveArr, BitConverter.GetBytes(__lv1.Y), 8 ) ;
						break ;
						case DRAROVEL_DimensionType.XYZ:
							var __lv2 = _shp.GetPoint3D( 0, 0 ) ;
							__MEMCPY( ref arr, ref moveArr, BitConverter.GetBytes(__lv2.X), 8 );
							__MEMCPY( ref arr, ref moveArr, BitConverter.GetBytes(__lv2.Y), 8 );
							__MEMCPY( ref arr, ref moveArr, BitConverter.GetBytes(__lv2.Z), 8 );
						break ;
						case DRAROVEL_DimensionType.XYM:
							var __lv3 = _shp.GetPoint3D( 0, 0 ) ;
							__MEMCPY( ref arr, ref moveArr, BitConverter.GetBytes(__lv3.X), 8 );
							__MEMCPY( ref arr, ref moveArr, BitConverter.GetBytes(__lv3.Y), 8 );
							__MEMCPY( ref arr, ref moveArr, BitConverter.GetBytes(__lv3.M), 8 );
						break ;
						case DRAROVEL_DimensionType.XYZM:
							var __lv4 = _shp.GetPoint3D( 0, 0 ) ;
							__MEMCPY( ref arr, ref moveArr, BitConverter.GetBytes(__lv4.X), 8 );
							__MEMCPY( ref arr, ref moveArr, BitConverter.GetBytes(__lv4.Y), 8 );
							__MEMCPY( ref arr, ref moveArr, BitConverter.GetBytes(__lv4.Z), 8 );
							__MEMCPY( ref arr, ref moveArr, BitConverter.GetBytes(__lv4.M), 8 );
						break ;
					}
				}
				finally
				{
					// This unlock runs on every exit from the try, including the early return for
					// an empty shape.
					_shp.Unlock() ;
				}

			#endregion body
		}

		/// <summary>
		///	Export shape of type point to EWKB format.
		/// </summary>
		/// <param name="_shp">
		///	shape
		/// </param>
		/// <param name="_ewkb">
		/// </param>
		public static void GisExportPointToEWKB(
			DRAROVEL_Shape _shp,
			ref Object _ewkb
		) {
			// The layer's EPSG is used as the SRID when the shape has a layer with a coordinate
			// system; otherwise 0 is passed. The full overload writes the SRID only if that value
			// is positive.
			if( _shp!= null && _shp.Layer != null && _shp.Layer.CS != null )
					GisExportPointToEWKB( _shp, _shp.Layer.CS.EPSG, ref _ewkb) ;
				else
					GisExportPointToEWKB( _shp, 0,                  ref _ewkb) ;
			
		}

		/// <summary>
		///	Export shape of type point to WKB format.
		/// </summary>
		/// <param name="_shp">
		///	shape
		/// </param>
		/// <param name="_wkb">
		/// </param>
		public static void GisExportPointToWKB(
			DRAROVEL_Shape _shp,
			ref Object _wkb
		) {
			// SRID 0 selects the 5-byte header and the ISO type codes.
			GisExportPointToEWKB( _shp, 0, ref _wkb ) ;
		}

		/// <summary>
		///	Export shape of type point to GDO format.
		/// </summary>
		/// <param name="_shp">
		///	shape
		/// </param>
		/// <param name="_gdo">
		/// </param>
		public static void GisExportPointToGDO(
			DRAROVEL_Shape _shp,
			ref Object _gdo
		) {
			#region body
				// A null or empty shape returns without assigning _gdo, so the caller's value is
				// kept.
				if( _shp==null)
					return;

				if( _shp.IsEmpty )
					return ;

				_shp.Lock( DRAROVEL_Lock.Projection ) ;
				try
				{
					// The record is 40 bytes: four 4-byte header words (16 bytes) plus three
					// 8-byte doubles (24 bytes).
					UInt32 size = 40 ;

					_gdo = LorlaRel.RTL.__Global.VarArrayCreate( new int[2] { 0, (int)(size - 1) }, 5 ) ;
					byte[] arr = _gdo as byte[] ;
					int moveArr = 0;

					UInt32 ds;

					// Four fixed 32-bit words form the record header. They are written as given
					// and do not depend on the shape.
					ds = 265486272;
					__MEMCPY( ref arr, ref moveArr, BitConverter.GetBytes( ds ), 4 );

					ds = 298814652;
					__MEMCPY( ref arr, ref moveArr, BitConverter.GetBytes( ds ), 4 );

					ds = 581291;
					__MEMCPY( ref arr, ref moveArr, BitConverter.GetBytes( ds ), 4 );

					ds = 1773601078;
					__MEMCPY( ref arr, ref moveArr, BitConverter.GetBytes( ds ), 4 );

					// Exactly three doubles follow the header. XYM writes X Y M. XYZ and XYZM
					// write X Y Z, so an XYZM measure is not stored. Unknown and XY write X, Y and
					// then 0.0 in the third slot.
					switch( _shp.Dimension )
					{
						case DRAROVEL_DimensionType.XYZ:
						case DRAROVEL_DimensionType.XYM:
						case DRAROVEL_DimensionType.XYZM:
						  {
							  DRAROVEL_Point3D _pnt = _shp.GetPoint3D( 0, 0 ) ;
							  if( _shp.Dimension == DRAROVEL_DimensionType.XYM )
							  {
								__MEMCPY( ref arr, ref moveArr, BitConverter.GetBytes( (double)( _pnt.X ) ), 8 );
								__MEMCPY( ref arr, ref moveArr, BitConverter.GetBytes( (double)( _pnt.Y ) ), 8 );
								__MEMCPY( ref arr, ref moveArr, BitConverter.GetBytes( (double)( _pnt.M ) ), 8 );
							  }
							  else
							  {
								 __MEMCPY( ref arr, ref moveArr, BitConverter.GetBytes( (double)( _pnt.X ) ), 8 );
								 __MEMCPY( ref arr, ref moveArr, BitConverter.GetBytes( (double)( _pnt.Y ) ), 8 );
								 __MEMCPY( ref arr, ref moveArr, BitConverter.GetBytes( (double)( _pnt.Z ) ), 8 );
							  }
						  }
						  break;
						  default:
							   DRAROVEL_Point __pnt = _shp.GetPoint( 0, 0 ) ;
								__MEMCPY( ref arr, ref moveArr, BitConverter.GetBytes( __pnt.X ), 8 ); __MEMCPY( ref arr, ref moveArr, BitConverter.GetBytes( __pnt.Y ), 8 );
								__MEMCPY( ref arr, ref moveArr, BitConverter.GetBytes( (double)( 0 ) ), 8 );
							break;
					}

				}
				finally
				{
					_shp.Unlock() ;
				}
			#endregion body
		}

		/// <summary>
		///	Export shape of type point to VAR format.
		/// </summary>
		/// <param name="_shp">
		///	shape
		/// </param>
		/// <param name="_var">
		/// </param>
		public static void GisExportPointToVAR(
			DRAROVEL_Shape _shp,
			ref Object _var
		) {
			#region body
				// An empty shape returns without assigning _var. There is no null check or lock
				// here, so _shp must be non-null.
				if ( _shp.IsEmpty )
					return ;

				
                // The byte count starts from GeometrySize and grows by the Z and M sizes the shape
                // reports. XYZ also adds PointsMSize, which matches the 0.0 measure slot written
                // below.
                int sz = _shp.GeometrySize;

				switch ( _shp.Dimension )
				{
					 case DRAROVEL_DimensionType.XYZ:
					 case DRAROVEL_DimensionType.XYZM:
						 sz = sz + _shp.PointsZSize + _shp.PointsMSize;
						 break;
					default:
							if (_shp.Dimension == DRAROVEL_DimensionType.XYM)
								sz = sz + _shp.PointsMSize;
						break;
				}

				// The upper bound is sz itself, so the array has sz + 1 elements.
				_var = LorlaRel.RTL.__Global.VarArrayCreate(new int[2] { 0, ( int)sz }, 5);

				byte[] arr = _var as byte[];
				int moveArr = 0;
                double __val;
				try
				{
					// The shape's raw point buffer is copied first, PointsSize bytes starting at
					// offset 0.
					__MEMCPY( ref arr, ref moveArr, _shp.Points, (uint)_shp.PointsSize );

					// Next comes the Z value of vertex 0 of part 0, for XYZ and XYZM only.
					switch ( _shp.Dimension )
					{
						case DRAROVEL_DimensionType.XYZ :
						case DRAROVEL_DimensionType.XYZM:
							__val = _shp.GetPoint3D( 0, 0 ).Z ;
							__MEMCPY( ref arr, ref moveArr, BitConverter.GetBytes( __val ), 8 );
						break ;
					}

					// Then comes the M value for XYM and XYZM. XYZ has no measure and gets 0.0 in
					// that slot, so every shape with Z ends with a Z double followed by an M
					// double. For example, an XYZ point yields its point bytes, then Z, then 0.0.
					switch ( _shp.Dimension )
					{
						case DRAROVEL_DimensionType.XYM  :
						case DRAROVEL_DimensionType.XYZM :
							__val = _shp.GetPoint3D( 0, 0 ).M ;
							__MEMCPY( ref arr, ref moveArr, BitConverter.GetBytes( __val ), 8 );
						break ;
						default                      :
							switch ( _shp.Dimension )
							{
								case DRAROVEL_DimensionType.XYZ :
								case DRAROVEL_DimensionType.XYZM:
									__val = 0.0 ;
									__MEMCPY( ref arr, ref moveArr, BitConverter.GetBytes( __val ), 8 );
								break ;
							}
						break ;
					}
				}
				finally
				{
				}
			#endregion body
		}

		/// <summary>
		///	Export shape of type point to JSON format.
		/// </summary>
		/// <param name="_shp">
		///	shape to export
		/// </param>
		/// <returns>
		///	ready GIS string
		/// </returns>
		public static string GisExportPointToJSON(
			  DRAROVEL_Shape _shp 
		)
		{
			string sl = "" ;
			#region body

				// A null shape gives an empty string. There is no IsEmpty check and no lock, so
				// the vertex is read directly.
				if (_shp==null)
					return sl;

				DRAROVEL_Point3D ptg;
			    int precision = getDoubleToStringPrecision( ) ;

				// Vertex 0 of part 0 in 3D form serves every branch, including XY, which prints
				// only X and Y from it.
				ptg = _shp.GetPoint3D( 0, 0 );

				// This builds a GeoJSON-style Point object. XYM puts the measure in the third
				// coordinate position without marking it as M. For example, X 1, Y 2, M 5 gives
				// [1,2,5].
				switch ( _shp.Dimension )
				{
                    case DRAROVEL_DimensionType.Unknown:
                    case DRAROVEL_DimensionType.XY:
						sl = LorlaRel.RTL.__Global.Format( "{\"type\":\"Point\",\"coordinates\":[%s,%s]}",
						                        LorlaRel.RTL.__Global.DotFloatToStrPrec( ptg.X, precision ),
						                        LorlaRel.RTL.__Global.DotFloatToStrPrec( ptg.Y, precision )
											 ) ;
					break ;
					case DRAROVEL_DimensionType.XYZ:
						sl = LorlaRel.RTL.__Global.Format("{\"type\":\"Point\",\"coordinates\":[%s,%s,%s]}",
						                         LorlaRel.RTL.__Global.DotFloatToStrPrec(ptg.X, precision),
						                         LorlaRel.RTL.__Global.DotFloatToStrPrec(ptg.Y, precision),
						                         LorlaRel.RTL.__Global.DotFloatToStrPrec(ptg.Z, precision));
					break ;
					case DRAROVEL_DimensionType.XYM:
						sl = LorlaRel.RTL.__Global.Format("{\"type\":\"Point\",\"coordinates\":[%s,%s,%s]}",
							                      LorlaRel.RTL.__Global.DotFloatToStrPrec(ptg.X, precision),
							                      LorlaRel.RTL.__Global.DotFloatToStrPrec(ptg.Y, precision),
							                      LorlaRel.RTL.__Global.DotFloatToStrPrec(ptg.M, precision));
					break ;
					case DRAROVEL_DimensionType.XYZM:
						sl = LorlaRel.RTL.__Global.Format("{\"type\":\"Point\",\"coordinates\":[%s,%s,%s,%s]}",
							                      LorlaRel.RTL.__Global.DotFloatToStrPrec(ptg.X, precision),
							                      LorlaRel.RTL.__Global.DotFloatToStrPrec(ptg.Y, precision),
							                      LorlaRel.RTL.__Global.DotFloatToStrPrec(ptg.Z, precision),
							                      LorlaRel.RTL.__Global.DotFloatToStrPrec(ptg.M, precision));
						break;
				}
			#endregion body
			return sl ;
		}

		/// <summary>
		///	Export shape of type multipoint to EWKT format text.
		/// </summary>
		/// <param name="_shp">
		///	shape
		/// </param>
		/// <param name="_srid">
		///	EPSG code of coordinate system of a shape;
		///	for value 0 no SRID is written
		/// </param>
		/// <param name="_ver">
		///	format string version for EWKT 0 or 1;
		///	 - 0 standard version
		///					(introduced in PostGIS 0.9),
		///	 - 1 default MySQL version
		/// </param>
		/// <returns>
		///	ready GIS string
		/// </returns>
		public static string GisExportMultiPointToEWKT(
			DRAROVEL_Shape _shp,
			int _srid,
			int _ver
		) {
			string sl = "" ;
			#region body

				// A null shape gives an empty string without taking the lock.
				if( _shp==null)
					return sl;

				int precision = getDoubleToStringPrecision( ) ;

				_shp.Lock( DRAROVEL_Lock.Projection ) ;
				try
				{
					// The SRID prefix follows the same rule as the point exporter: it is written
					// only for a positive _srid, and the number written always equals _srid.
					if( _srid > 0 )
						if( _shp.Layer != null && _shp.Layer.CS != null && _shp.Layer.CS.EPSG > 0 && _shp.Layer.CS.EPSG == _srid )
							sl = LorlaRel.RTL.__Global.Format("SRID=%d;", _shp.Layer.CS.EPSG) ;
						else
							sl = LorlaRel.RTL.__Global.Format("SRID=%d;", _srid) ;
					else
						sl = "" ;

	                sl += "MULTIPOINT%s%s" ;
					// The separator rule matches the point exporter. For example, XYM gives
					// "MULTIPOINTM" for _ver 0 and "MULTIPOINT M" for any other value.
					string ss = ( _ver == 0 ) ? "" : " " ;

					switch( _shp.Dimension )
					{
						case DRAROVEL_DimensionType.Unknown:
						case DRAROVEL_DimensionType.XY:  sl = LorlaRel.RTL.__Global.Format( sl, "" , "" );
							break ;
						case DRAROVEL_DimensionType.XYZ: sl = LorlaRel.RTL.__Global.Format( sl, ss, 'Z' );
							break ;
						case DRAROVEL_DimensionType.XYM: sl = LorlaRel.RTL.__Global.Format( sl, ss, 'M' );
							break ;
						case DRAROVEL_DimensionType.XYZM:sl = LorlaRel.RTL.__Global.Format( sl, ss, "ZM");
							break ;
					}

					// Here EMPTY is appended, so the prefix and tag are kept, as in
					// "SRID=4326;MULTIPOINT Z EMPTY". Returning inside the try still runs the
					// finally block, which unlocks the shape.
					if( _shp.IsEmpty )
					{
						sl += " EMPTY" ;
						return sl ;
					}

                    sl += "(";

					// This is the index of the last vertex of part 0. Every vertex of that part is
					// listed, and no other part is read.
					int ssz = _shp.GetPartSize( 0 ) - 1;

					// Each vertex is written as bare space-separated numbers with no parentheses
					// of its own. A comma goes between vertices but not after the last one, so two
					// XY vertices give "MULTIPOINT(1 2,3 4)".
					for( int i = 0; i<=ssz; i++ ) {
						switch( _shp.Dimension )
						{
							case DRAROVEL_DimensionType.Unknown:
							case DRAROVEL_DimensionType.XY:
								var __lv1 = _shp.GetPoint( 0, i ) ;
								sl += LorlaRel.RTL.__Global.Format("%s %s",                    LorlaRel.RTL.__Global.DotFloatToStrPrec(__lv1.X,precision), LorlaRel.RTL.__Global.DotFloatToStrPrec(__lv1.Y,precision)); 
							break ;
							case DRAROVEL_DimensionType.XYZ:
								var __lv2 = _shp.GetPoint3D( 0, i ) ;
								sl += LorlaRel.RTL.__Global.Format("%s %s %s",                 LorlaRel.RTL.__Global.DotFloatToStrPrec(__lv2.X,precision), LorlaRel.RTL.__Global.DotFloatToStrPrec(__lv2.Y,precision), LorlaRel.RTL.__Global.DotFloatToStrPrec(__lv2.Z,precision)); 
							break ;
							case DRAROVEL_DimensionType.XYM:
								// For XYM the measure takes the third slot, as in the point
								// exporter.
								var __lv3 = _shp.GetPoint3D( 0, i ) ;
								sl += LorlaRel.RTL.__Global.Format("%s %s %s",                 LorlaRel.RTL.__Global.DotFloatToStrPrec(__lv3.X,precision), LorlaRel.RTL.__Global.DotFloatToStrPrec(__lv3.Y,precision), LorlaRel.RTL.__Global.DotFloatToStrPrec(__lv3.M,precision)); 
							break ;
							case DRAROVEL_DimensionType.XYZM:
								var __lv4 = _shp.GetPoint3D( 0, i ) ;
								sl += LorlaRel.RTL.__Global.Format("%s %s %s %s",              LorlaRel.RTL.__Global.DotFloatToStrPrec(__lv4.X,precision), LorlaRel.RTL.__Global.DotFloatToStrPrec(__lv4.Y,precision), LorlaRel.RTL.__Global.DotFloatToStrPrec(__lv4.Z,precision), LorlaRel.RTL.__Global.DotFloatToStrPrec(__lv4.M,precision)); 
							break ;
						}
						if(i!= ssz)
							sl += ","; 
					}
					sl += ")";
				}
				finally
				{
					_shp.Unlock() ;
				}

			#endregion body
			return sl ;
		}

		/// <summary>
		///	Export shape of type multipoint to EWKT format text.
		///	Shortcut for:
		///	<code>
		///	  GisExportMultiPointToEWKT(
		///	     shp, _srid, 1
		///	  )
		///	</code>
		/// </summary>
		/// <param name="_shp">
		///	shape
		/// </param>
		/// <param name="_srid">
		///	EPSG code of coordinate system of a shape;
		///	for value 0 no SRID is written
		/// </param>
		/// <returns>
		///	ready GIS string
		/// </returns>
		public static string GisExportMultiPointToEWKT(
			DRAROVEL_Shape _shp,
			int _srid
		) {
			string sl = GisExportMultiPointToEWKT( 
		      _shp, _srid, 1 
		   ) ;
			return sl ;
		}

		/// <summary>
		///	Export shape of type multipoint to EWKT format text.
		///	Shortcut for:
		///	<code>
		///	  GisExportMultiPointToEWKT(
		///	     shp, 0, 1
		///	  )
		///	</code>
		/// </summary>
		/// <param name="_shp">
		///	shape
		/// </param>
		/// <returns>
		///	ready GIS string
		/// </returns>
		public static string GisExportMultiPointToEWKT(
			DRAROVEL_Shape _shp
		) {
			string sl = GisExportMultiPointToEWKT( 
		      _shp, 0, 1 
		   ) ;
			return sl ;
		}

		/// <summary>
		///	Export shape of type multipoint to WKT format text.
		///	Shortcut for:
		///	<code>
		///	  GisExportMultiPointToEWKT(
		///	     shp, 0, 1
		///	  )
		///	</code>
		/// </summary>
		/// <param name="_shp">
		///	shape
		/// </param>
		/// <returns>
		///	ready GIS string
		/// </returns>
		public static string GisExportMultiPointToWKT(
			DRAROVEL_Shape _shp
		) {
			string sl = GisExportMultiPointToEWKT( 
		      _shp, 0, 1 
		   ) ;
			return sl ;
		}

		/// <summary>
		///	Export shape of type multipoint to GML format text.
		/// </summary>
		/// <param name="_shp">
		///	shape
		/// </param>
		/// <returns>
		///	ready GIS string
		/// </returns>
		public static string GisExportMultiPointToGML(
			DRAROVEL_Shape _shp
		) {
			string sl = "" ;
			#region body

				// A null shape gives an empty string.
				if(_shp==null)
					 return sl;

				// An empty shape also gives an empty string, not an empty MultiPoint element.
				if( _shp.IsEmpty )
					return sl ;
			
				DRAROVEL_Point ptg;
				int ssz;
			    int precision = getDoubleToStringPrecision( ) ;

				_shp.Lock( DRAROVEL_Lock.Projection ) ;
				try
				{
					// This is the index of the last vertex of part 0; the loop runs from 0 up to
					// and including it.
					ssz = _shp.GetPartSize( 0 ) - 1;
					
					sl = "<gml:MultiPoint><gml:pointMembers>";

					// Each vertex becomes its own gml:Point inside gml:pointMembers. GetPoint
					// yields only X and Y, so Z and M are never written, whatever the Dimension.
					for (int i = 0; i <=ssz;i++ )
					{
						ptg = _shp.GetPoint( 0, i );
						sl += LorlaRel.RTL.__Global.Format("<gml:Point><gml:pos>%s %s</gml:pos></gml:Point>", LorlaRel.RTL.__Global.DotFloatToStrPrec(ptg.X, precision), LorlaRel.RTL.__Global.DotFloatToStrPrec(ptg.Y, precision));
					}

					sl = sl + "</gml:pointMembers></gml:MultiPoint>";
				}
				finally
				{
					_shp.Unlock() ;
				}

			#endregion body
			return sl ;
		}

		/// <summary>
		///	Export shape of type multipoint to EWKB format.
		/// </summary>
		/// <param name="_shp">
		///	shape
		/// </param>
		/// <param name="_srid">
		///	EPSG code of coordinate system of a shape;
		///	for value 0 no SRID is written
		/// </param>
		/// <param name="_ewkb">
		/// </param>
		public static void GisExportMultiPointToEWKB(
			DRAROVEL_Shape _shp,
			int _srid,
			ref Object _ewkb
		) {
			#region body
				// A null shape returns with _ewkb unassigned.
				if( _shp == null )
					  return;

				_shp.Lock( DRAROVEL_Lock.Projection ) ;
				try
				{
					byte[] la = new byte[1] ;
					UInt32 size ;
	                int cs ; 
	                UInt32 cst ; 

					if( _shp.Layer != null && _shp.Layer.CS != null && _shp.Layer.CS.EPSG > 0 && _shp.Layer.CS.EPSG == _srid )
					    cs = _shp.Layer.CS.EPSG ;
					else
					    cs = _srid ;
					
					// This is the vertex count of part 0. It feeds the size calculation and is
					// also written as the 4-byte point count in the header.
					UInt32 sz = (UInt32)_shp.GetPartSize( 0 );

					// Type 4 is multipoint, and the Z/M flags and ISO codes follow the point
					// exporter's scheme. The header is 13 bytes with an SRID (order byte, type,
					// SRID, count) or 9 without. Each member adds 5 bytes for its own order byte
					// and type plus 8 per coordinate: 21 for two coordinates, 29 for three, 37 for
					// four. For example, 3 XY points with no SRID take 9 + 3*21 = 72 bytes.
					switch( _shp.Dimension )
					{
						case DRAROVEL_DimensionType.XYZ:
							if( cs > 0 ) {
								cst =  (UInt32)0x80000004 ;
								size = (UInt32)( 13 + sz * 29 ) ;
							}
							else {
								cst = 1004 ;
								size = (UInt32)(  9 + sz * 29 ) ;
							}
						break ;
						case DRAROVEL_DimensionType.XYM:
							if( cs > 0 ) {
								cst = (UInt32)0x40000004 ;
								size = (UInt32)( 13 + sz * 29 ) ;
							}
							else {
								cst = 2004 ;
								size = (UInt32)(  9 + sz * 29 ) ;
							}
						break ;
						case DRAROVEL_DimensionType.XYZM:
							if( cs > 0 ) {
								cst = (UInt32)0xC0000004 ;
								size = (UInt32)( 13 + sz * 37 ) ;
							}
							else {
								cst = 3004 ;
								size = (UInt32)(  9 + sz * 37 ) ;
							}
						break ;
						default:
							cst = 4;
							if( cs > 0)
								size = (UInt32)( 13 + sz * 21 ) ;
							else
								size = (UInt32)(  9 + sz * 21 ) ;
						break ;
					}

					_ewkb = LorlaRel.RTL.__Global.VarArrayCreate( new int[2] { 0, (int)(size - 1) }, 5 ) ;

					byte[] arr = _ewkb as byte[] ;
					int moveArr = 0;
					
					la[0] =  01;
					__MEMCPY( ref arr, ref moveArr, la, 1 );

					// Only the outer type word carries the 0x20000000 flag and is followed by the
					// SRID. The count follows in both layouts.
					if( cs > 0 ) {
						cst |= 0x20000000 ;
						__MEMCPY( ref arr, ref moveArr, BitConverter.GetBytes(cst), 4 );
						__MEMCPY( ref arr, ref moveArr, BitConverter.GetBytes(cs ), 4 );
						__MEMCPY( ref arr, ref moveArr, BitConverter.GetBytes(sz ), 4 );
					}
					else {
						__MEMCPY( ref arr, ref moveArr, BitConverter.GetBytes(cst), 4 );
						__MEMCPY( ref arr, ref moveArr, BitConverter.GetBytes(sz ), 4 );
					}

					// For an empty shape only the header, including its count, is written before
					// the finally block unlocks.
					if( _shp.IsEmpty ) return ;

					for( UInt32 i=0; i<=sz-1; i++ ) {

						// Each member is a complete point record with its own order byte and type
						// word. With a positive cs the member types get the Z/M flags but never
						// the SRID flag; otherwise they use the ISO codes. Unknown and XY use 1
						// either way.
						if( cs > 0 ) {
							switch( _shp.Dimension ) {
								case DRAROVEL_DimensionType.XYZ  : cst = (UInt32)0x80000001 ; break ;
								case DRAROVEL_DimensionType.XYM  : cst = (UInt32)0x40000001 ; break ;
								case DRAROVEL_DimensionType.XYZM : cst = (UInt32)0xC0000001 ; break ;
								default                      : cst = 1 ;                  break ;
							}
						}
						else {
							switch( _shp.Dimension ) {
								case DRAROVEL_DimensionType.XYZ  : cst = 1001 ; break ;
								case DRAROVEL_DimensionType.XYM  : cst = 2001 ; break ;
								case DRAROVEL_DimensionType.XYZM : cst = 3001 ; break ;
								default                      : cst = 1 ;    break ;
							}
						}

						__MEMCPY( ref arr, ref moveArr, la, 1 );
						__MEMCPY( ref arr, ref moveArr, BitConverter.GetBytes(cst), 4 );

						// Member coordinates follow the point exporter: two doubles for Unknown
						// and XY, then Z, M or both in X Y Z M order.
						switch( _shp.Dimension )
						{
							default:
								var __lv1 = _shp.GetPoint( 0, (int)i ) ;
								__MEMCPY( ref arr, ref moveArr, BitConverter.GetBytes(__lv1.X), 8 );
								__MEMCPY( ref arr, ref moveArr, BitConverter.GetBytes(__lv1.Y), 8 );
							break ;
							case DRAROVEL_DimensionType.XYZ:
								var __lv2 = _shp.GetPoint3D( 0, (int)i ) ;
								__MEMCPY( ref arr, ref moveArr, BitConverter.GetBytes(__lv2.X), 8 );
								__MEMCPY( ref arr, ref moveArr, BitConverter.GetBytes(__lv2.Y), 8 );
								__MEMCPY( ref arr, ref moveArr, BitConverter.GetBytes(__lv2.Z), 8 );
							break ;
							case DRAROVEL_DimensionType.XYM:
								var __lv3 = _shp.GetPoint3D( 0, (int)i ) ;
								__MEMCPY( ref arr, ref moveArr, BitConverter.GetBytes(__lv3.X), 8 );
								__MEMCPY( ref arr, ref moveArr, BitConverter.GetBytes(__lv3.Y), 8 );
								__MEMCPY( ref arr, ref moveArr, BitConverter.GetBytes(__lv3.M), 8 );
							break ;
							case DRAROVEL_DimensionType.XYZM:
								var __lv4 = _shp.GetPoint3D( 0, (int)i ) ;
								__MEMCPY( ref arr, ref moveArr, BitConverter.GetBytes(__lv4.X), 8 );
								__MEMCPY( ref arr, ref moveArr, BitConverter.GetBytes(__lv4.Y), 8 );
								__MEMCPY( ref arr, ref moveArr, BitConverter.GetBytes(__lv4.Z), 8 );
								__MEMCPY( ref arr, ref moveArr, BitConverter.GetBytes(__lv4.M), 8 );
							break ;
						}

					}
				}
				finally
				{
					_shp.Unlock() ;
				}
			#endregion body
		}

		/// <summary>
		///	Export shape of type multipoint to EWKB format.
		/// </summary>
		/// <param name="_shp">
		///	shape
		/// </param>
		/// <param name="_ewkb">
		/// </param>
		public static void GisExportMultiPointToEWKB(
			DRAROVEL_Shape _shp,
			ref Object _ewkb
		) {
			// The SRID is chosen as in the point wrapper: the layer's EPSG when a coordinate
			// system is attached, else 0.
			if( _shp!= null && _shp.Layer != null && _shp.Layer.CS != null )
					GisExportMultiPointToEWKB( _shp, _shp.Layer.CS.EPSG, ref _ewkb) ;
				else
					GisExportMultiPointToEWKB( _shp, 0,                  ref _ewkb) ;
			
		}

		/// <summary>
		///	Export shape of type multipoint to WKB format.
		/// </summary>
		/// <param name="_shp">
		///	shape
		/// </param>
		/// <param name="_wkb">
		/// </param>
		public static void GisExportMultiPointToWKB(
			DRAROVEL_Shape _shp,
			ref Object _wkb
		) {
			// SRID 0 selects the 9-byte header and ISO type codes for the collection and every
			// member.
			GisExportMultiPointToEWKB( _shp, 0, ref _wkb ) ;
		}

		/// <summary>
		///	Export shape of type multipoint to GDO format.
		/// </summary>
		/// <param name="_shp">
		///	shape
		/// </param>
		/// <param name="_gdo">
		/// </param>
		public static void GisExportMultiPointToGDO(
			DRAROVEL_Shape _shp,
			ref Object _gdo
		) {
			#region body
				// A null shape returns with _gdo unassigned.
				if( _shp == null )
					  return;
			
				// An empty shape also returns without assigning _gdo, so no zero-count record is
				// produced.
				if( _shp.IsEmpty )
					return ;

				_shp.Lock( DRAROVEL_Lock.Projection ) ;
				try
				{
					UInt32 sz = (UInt32)_shp.GetPartSize( 0 );

						  // The layout is a 20-byte header (four fixed words plus the point count)
						  // and 44 bytes per point: a 4-byte length word of 40 followed by a
						  // 40-byte point record. For example, 2 points take 20 + 88 = 108 bytes.
						  UInt32 size = 20 + sz * 44 ;

						  _gdo = LorlaRel.RTL.__Global.VarArrayCreate( new int[2] { 0, (int)(size - 1) }, 5 ) ;
						  byte[] arr = _gdo as byte[] ;
						  int moveArr = 0;

						  UInt32 ds;

						  // This is the collection header. Its first word differs from the first
						  // word of a point record, and the other three are the same as in
						  // GisExportPointToGDO.
						  ds = 265486278;
						  __MEMCPY( ref arr, ref moveArr, BitConverter.GetBytes( ds ), 4 );
						  ds = 298814652;
						  __MEMCPY( ref arr, ref moveArr, BitConverter.GetBytes( ds ), 4 );
						  ds = 581291;
						  __MEMCPY( ref arr, ref moveArr, BitConverter.GetBytes( ds ), 4 );
						  ds = 1773601078;
						  __MEMCPY( ref arr, ref moveArr, BitConverter.GetBytes( ds ), 4 );
						  // The fifth header word is the number of member points in part 0.
						  ds = sz;
						  __MEMCPY( ref arr, ref moveArr, BitConverter.GetBytes( ds ), 4 );

						  // Each member is written as its length, 40, followed by the same 40-byte
						  // record GisExportPointToGDO produces for a single point.
						  for( UInt32 i=0; i<=sz-1; i++ ) {
							  ds = 40;
							  __MEMCPY( ref arr, ref moveArr, BitConverter.GetBytes( ds ), 4 );
							  ds = 265486272;
							  __MEMCPY( ref arr, ref moveArr, BitConverter.GetBytes( ds ), 4 );
							  ds = 298814652;
							  __MEMCPY( ref arr, ref moveArr, BitConverter.GetBytes( ds ), 4 );
							  ds = 581291;
							  __MEMCPY( ref arr, ref moveArr, BitConverter.GetBytes( ds ), 4 );
							  ds = 1773601078;
							  __MEMCPY( ref arr, ref moveArr, BitConverter.GetBytes( ds ), 4 );

							  // The third double follows the point exporter's rule: M for XYM, Z
							  // for XYZ and XYZM, and 0.0 for Unknown and XY.
							  switch( _shp.Dimension ) {
								  case DRAROVEL_DimensionType.XYZ :
								  case DRAROVEL_DimensionType.XYM :
								  case DRAROVEL_DimensionType.XYZM:
									  DRAROVEL_Point3D _pnt = _shp.GetPoint3D( 0, (int)i ) ;
									  if( _shp.Dimension == DRAROVEL_DimensionType.XYM )
									  {
										__MEMCPY( ref arr, ref moveArr, BitConverter.GetBytes( (double)( _pnt.X ) ), 8 );
										__MEMCPY( ref arr, ref moveArr, BitConverter.GetBytes( (double)( _pnt.Y ) ), 8 );
										__MEMCPY( ref arr, ref moveArr, BitConverter.GetBytes( (double)( _pnt.M ) ), 8 );
									  }
									  else
									  {
										 __MEMCPY( ref arr, ref moveArr, BitConverter.GetBytes( (double)( _pnt.X ) ), 8 );
										 __MEMCPY( ref arr, ref moveArr, BitConverter.GetBytes( (double)( _pnt.Y ) ), 8 );
										 __MEMCPY( ref arr, ref moveArr, BitConverter.GetBytes( (double)( _pnt.Z ) ), 8 );
									  }

								  break ;
								  default:
									   DRAROVEL_Point __pnt = _shp.GetPoint( 0, (int)i );
										__MEMCPY( ref arr, ref moveArr, BitConverter.GetBytes( __pnt.X ), 8 ); __MEMCPY( ref arr, ref moveArr, BitConverter.GetBytes( __pnt.Y ), 8 );
										__MEMCPY( ref arr, ref moveArr, BitConverter.GetBytes( (double)( 0 ) ), 8 );
								break;
							  }

						  }
				}
				finally
				{
					// The lock is released whether the loop completes or a vertex read throws.
					_shp.Unlock() ;
				}
			#endregion body
		}
	}
}
