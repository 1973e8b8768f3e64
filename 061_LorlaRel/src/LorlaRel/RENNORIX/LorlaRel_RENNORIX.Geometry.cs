/*
 * Turns binary WKB and text WKT/EWKT geometry into shape objects by walking a cursor through the
 * input. On the binary side, readGeometry splits the type code into a dimension and a kind, builds
 * the matching shape and hands it to a reader for that kind; collection readers peek at each
 * member's header and rewind before dispatching, so the called reader reads that header again. On
 * the text side, every routine advances the shared WktReaderState position (ipos) and mostly
 * leaves it just past any trailing whitespace. Curved parts in text are turned into straight
 * segments by sampling points along each three-point arc. Shapes are filled through AddPart,
 * AddPoint and AddPoint3D, so part boundaries depend on when each reader calls AddPart.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    ///   Serialization and deserialization of WKB and WKT.
    /// </summary>
    public partial class DRAROVEL_GeometryFactory
    {
			#region .WKB

				#region WkbReaderState

				/// <summary>
				/// Reads a WKB circular string: byte order, type, point count, then all points into
				/// a 2D or 3D list chosen by wkb.wkbdim. Consecutive arcs share an endpoint, so
				/// triples start at even indexes; with 7 points the arcs are (0,1,2), (2,3,4) and
				/// (4,5,6). With fewer than 3 points no arc is built. A new part is opened only
				/// when addPart is true, otherwise the arcs extend the shape's current part.
				/// </summary>
				internal static void readCircularString( ref DRAROVEL_GeometryFactory.WkbReaderState wkb, DRAROVEL_Shape shape, bool addPart )
				{
					int  idx, count ;
					DRAROVEL_Point
					p1, p2, p3 ;
					List<DRAROVEL_Point> points = new List<DRAROVEL_Point>() ;

					DRAROVEL_Point3D
					q1, q2, q3 ;
					List<DRAROVEL_Point3D> points3D = new List<DRAROVEL_Point3D>() ;

					// Each nested WKB geometry carries its own byte-order flag, so wkb.le is
					// refreshed before the type and any later number are read.
					wkb.le = ( GisWkbReadByte( ref wkb ) == 1 ) ;
					GisWkbReadDetailed( ref wkb ) ;

					if ( addPart )
					{
						shape.AddPart();
					}

					count = ((int)( GisWkbReadUInt32( ref wkb ) )) ;

					for ( idx = 0 ; idx < count ; idx++ )
					{
						if ( wkb.wkbdim == 0 )
						{
							points.Add( GisWkbRead2D( ref wkb ) ) ;
						}
						else
						{
							points3D.Add( GisWkbRead3D( ref wkb ) ) ;
						}
					}

					// The loop bound count - 2 keeps idx + 2 inside the list; for count 3 it runs
					// once with idx 0.
					for ( idx = 0 ; idx < count - 2 ; idx += 2 )
					{
						if ( wkb.wkbdim == 0 )
						{
							p1 = points[ idx ] ;
							p2 = points[ idx + 1 ] ;
							p3 = points[ idx + 2 ] ;
							GisWkbBuildCircularString( ref wkb, p1, p2, p3, shape ) ;
						}
						else
						{
							q1 = points3D[ idx ] ;
							q2 = points3D[ idx + 1 ] ;
							q3 = points3D[ idx + 2 ] ;
							GisWkbBuildCircularString3D( ref wkb, q1, q2, q3, shape ) ;
						}
					}
				}

				///------------------------------------------------------------------------------

				internal static void readCompoundCurve( ref DRAROVEL_GeometryFactory.WkbReaderState wkb, DRAROVEL_Shape shape, bool addPart )
				{
					int  idx, count ;

					wkb.le = ( GisWkbReadByte( ref wkb ) == 1 ) ;
					GisWkbReadDetailed( ref wkb ) ;

					if ( addPart )
					{
						shape.AddPart();
					}

					count = ((int)( GisWkbReadUInt32( ref wkb ) )) ;

					for ( idx = 0 ; idx < count ; idx++ )
					{
						// Peeks at the member's header to learn its type, which GisWkbReadDetailed
						// leaves in wkb.wkbtype.
						wkb.le = ( GisWkbReadByte( ref wkb ) == 1 ) ;
						GisWkbReadDetailed( ref wkb ) ;
						// Steps back five bytes, one byte-order byte plus a 32-bit type, so the
						// member reader starts at the member's own header and reads it again.
						wkb.vr_off = wkb.vr_off - 5 ;

						if (
							( wkb.wkbtype == 2u    ) ||
							( wkb.wkbtype == 1002u ) ||
							( wkb.wkbtype == 2002u ) ||
							( wkb.wkbtype == 3002u )
						)
						{
							GisWkbReadArray( ref wkb, shape, addPart ) ;
						}
						else if (
							( wkb.wkbtype == 8u    ) ||
							( wkb.wkbtype == 1008u ) ||
							( wkb.wkbtype == 2008u ) ||
							( wkb.wkbtype == 3008u )
						)
						{
							readCircularString( ref wkb, shape, addPart ) ;
						}
					}
				}

				///------------------------------------------------------------------------------

				internal static void readCurveCollection( ref DRAROVEL_GeometryFactory.WkbReaderState wkb, DRAROVEL_Shape shape, bool addPart )
				{
					int  idx, count ;

					wkb.le = ( GisWkbReadByte( ref wkb ) == 1 ) ;
					GisWkbReadDetailed( ref wkb ) ;

					count = ((int)( GisWkbReadUInt32( ref wkb ) )) ;

					for ( idx = 0 ; idx < count ; idx++ )
					{
						if ( addPart )
						{
							shape.AddPart();
						}

						wkb.le = ( GisWkbReadByte( ref wkb ) == 1 ) ;
						GisWkbReadDetailed( ref wkb ) ;
						wkb.vr_off = wkb.vr_off - 5 ;

						if (
							( wkb.wkbtype == 2u    ) ||
							( wkb.wkbtype == 1002u ) ||
							( wkb.wkbtype == 2002u ) ||
							( wkb.wkbtype == 3002u )
						)
						{
							GisWkbReadArray( ref wkb, shape, false ) ;
						}
						else if (
							( wkb.wkbtype == 8u    ) ||
							( wkb.wkbtype == 1008u ) ||
							( wkb.wkbtype == 2008u ) ||
							( wkb.wkbtype == 3008u )
						)
						{
							readCircularString( ref wkb, shape, false ) ;
						}
						else if (
							( wkb.wkbtype == 9u    ) ||
							( wkb.wkbtype == 1009u ) ||
							( wkb.wkbtype == 2009u ) ||
							( wkb.wkbtype == 3009u )
						)
						{
							readCompoundCurve( ref wkb, shape, false ) ;
						}
					}
				}

				///------------------------------------------------------------------------------

				internal static void readMultiSurface( ref DRAROVEL_GeometryFactory.WkbReaderState wkb, DRAROVEL_Shape shape )
				{
					int  idx, count ;

					wkb.le = ( GisWkbReadByte( ref wkb ) == 1 ) ;
					GisWkbReadDetailed( ref wkb ) ;

					count = ((int)( GisWkbReadUInt32( ref wkb ) )) ;

					for ( idx = 0 ; idx < count ; idx++ )
					{
						wkb.le = ( GisWkbReadByte( ref wkb ) == 1 ) ;
						GisWkbReadDetailed( ref wkb ) ;
						wkb.vr_off = wkb.vr_off - 5 ;

						if (
							( wkb.wkbtype == 3u    ) ||
							( wkb.wkbtype == 1003u ) ||
							( wkb.wkbtype == 2003u ) ||
							( wkb.wkbtype == 3003u )
						)
						{
							GisWkbReadArrayOrientation( ref wkb, shape ) ;
						}
						else if (
							( wkb.wkbtype == 10u   ) ||
							( wkb.wkbtype == 1010u ) ||
							( wkb.wkbtype == 2010u ) ||
							( wkb.wkbtype == 3010u )
						)
						{
							readCurveCollection( ref wkb, shape, true ) ;
						}
					}
				}

				///------------------------------------------------------------------------------

				internal static void readPolyhedralSurface( ref DRAROVEL_GeometryFactory.WkbReaderState wkb, DRAROVEL_Shape shape )
				{
					int  idx, count ;

					wkb.le = ( GisWkbReadByte( ref wkb ) == 1 ) ;
					GisWkbReadDetailed( ref wkb ) ;

					count = ((int)( GisWkbReadUInt32( ref wkb ) )) ;

					for ( idx = 0 ; idx < count ; idx++ )
					{
						GisWkbReadArrayOrientation( ref wkb, shape );
					}
				}

				///------------------------------------------------------------------------------

				internal static void readTriangle( ref DRAROVEL_GeometryFactory.WkbReaderState wkb, DRAROVEL_Shape shape, bool addPart )
				{
					int  pointIdx, ringIdx, ringCount, pointCount ;

					wkb.le = ( GisWkbReadByte( ref wkb ) == 1 ) ;
					GisWkbReadDetailed( ref wkb ) ;

					ringCount = ((int)( GisWkbReadUInt32( ref wkb ) )) ;

					for ( ringIdx = 0 ; ringIdx < ringCount ; ringIdx++ )
					{
						if ( addPart )
						{
							shape.AddPart() ;
						}

						pointCount = ((int)( GisWkbReadUInt32( ref wkb ) )) ;

						for ( pointIdx = 0 ; pointIdx < pointCount ; pointIdx++ )
						{
							if ( wkb.wkbdim == 0 )
							{
								shape.AddPoint( GisWkbRead2D( ref wkb ) ) ;
							}
							else
							{
								shape.AddPoint3D( GisWkbRead3D( ref wkb ) ) ;
							}
						}
					}
				}

				///------------------------------------------------------------------------------

				internal static void readTin( ref DRAROVEL_GeometryFactory.WkbReaderState wkb, DRAROVEL_Shape shape )
				{
					int  idx, count ;

					wkb.le = ( GisWkbReadByte( ref wkb ) == 1 ) ;
					GisWkbReadDetailed( ref wkb ) ;

					count = ((int)( GisWkbReadUInt32( ref wkb ) )) ;

					for ( idx = 0 ; idx < count ; idx++ )
					{
						readTriangle( ref wkb, shape, true ) ;
					}
				}

				///------------------------------------------------------------------------------

				internal static DRAROVEL_DimensionType dimensionFromCode( ref DRAROVEL_GeometryFactory.WkbReaderState wkb, int code )
				{
					DRAROVEL_DimensionType res ;

					switch ( code )
					{
						case 1 :
							res = DRAROVEL_DimensionType.XYZ ;
							break ;
						case 2 :
							res = DRAROVEL_DimensionType.XYM ;
							break ;
						case 3 :
							res = DRAROVEL_DimensionType.XYZM ;
							break ;
						default :
							res = DRAROVEL_DimensionType.XY ;
							break ;
					}

					return res ;
				}

				///------------------------------------------------------------------------------

				internal static DRAROVEL_Shape readGeometry( ref DRAROVEL_GeometryFactory.WkbReaderState wkb )
				{
					DRAROVEL_Shape shp ;
					int
					idx, count ;
					uint kind ;

					wkb.wkbdim = ((int)( wkb.wkbtype / 1000u )) ;

					if ( wkb.wkbdim <= 3 )
					{
						kind = wkb.wkbtype % 1000u ;
					}
					else
					{
						// A thousands digit above 3 is not a known dimension, so kind is forced to
						// 0 and the switch falls to the error branch.
						kind = 0u ;
					}

					switch ( kind )
					{
						case 1 :
							shp = new DRAROVEL_ShapePoint( wkb._source, wkb._ptr, wkb._mapped, wkb._uid, wkb._layer, dimensionFromCode( ref wkb, wkb.wkbdim ) );
							shp.Lock( DRAROVEL_Lock.Internal );
							GisWkbRead2D( ref wkb, shp ) ;
							shp.Unlock() ;
							break;
						case 2 :
							shp = new DRAROVEL_ShapeArc( wkb._source, wkb._ptr, wkb._mapped, wkb._uid, wkb._layer, dimensionFromCode( ref wkb, wkb.wkbdim ) );
							shp.Lock( DRAROVEL_Lock.Internal );
							GisWkbReadArray( ref wkb, shp, true ) ;
							shp.Unlock() ;
							break;
						case 3 :
							shp = new DRAROVEL_ShapePolygon( wkb._source, wkb._ptr, wkb._mapped, wkb._uid, wkb._layer, dimensionFromCode( ref wkb, wkb.wkbdim ) );
							shp.Lock( DRAROVEL_Lock.Internal );
							GisWkbReadArrayOrientation( ref wkb, shp ) ;
							shp.Unlock() ;
							break;
						case 4 :
							shp = new DRAROVEL_ShapeMultiPoint( wkb._source, wkb._ptr, wkb._mapped, wkb._uid, wkb._layer, dimensionFromCode( ref wkb, wkb.wkbdim ) );
							shp.Lock( DRAROVEL_Lock.Internal );
							GisWkbReadMultiPoint( ref wkb, shp ) ;
							shp.Unlock() ;
							break;
						case 5 :
							shp = new DRAROVEL_ShapeArc( wkb._source, wkb._ptr, wkb._mapped, wkb._uid, wkb._layer, dimensionFromCode( ref wkb, wkb.wkbdim ) );
							shp.Lock( DRAROVEL_Lock.Internal );
							GisWkbReadMultiLineString( ref wkb, shp ) ;
							shp.Unlock() ;
							break;
						case 6 :
							shp = new DRAROVEL_ShapePolygon( wkb._source, wkb._ptr, wkb._mapped, wkb._uid, wkb._layer, dimensionFromCode( ref wkb, wkb.wkbdim ) );
							shp.Lock( DRAROVEL_Lock.Internal );
							GisWkbReadMultiPolygon( ref wkb, shp ) ;
							shp.Unlock() ;
							break;
						case 7 :
							// A geometry collection holds shapes of mixed kinds, so each member is
							// built by a recursive readGeometry call after its header is peeked
							// and rewound, and is added to the complex shape.
							shp = new DRAROVEL_ShapeComplex( wkb._source, wkb._ptr, wkb._mapped, wkb._uid, wkb._layer, dimensionFromCode( ref wkb, wkb.wkbdim ) );
							shp.Lock( DRAROVEL_Lock.Internal );
							wkb.le = ( GisWkbReadByte( ref wkb ) == 1 ) ;
							GisWkbReadDetailed( ref wkb ) ;

							count = ((int)( GisWkbReadUInt32( ref wkb ) )) ;

							for ( idx = 0 ; idx < count ; idx++ )
							{
								wkb.le = ( GisWkbReadByte( ref wkb ) == 1 ) ;
								GisWkbReadDetailed( ref wkb ) ;
								wkb.vr_off = wkb.vr_off - 5 ;

								( shp as DRAROVEL_ShapeComplex ).AddShape( readGeometry( ref wkb ) ) ;
							}
							shp.Unlock() ;
							break;
						case 8 :
							shp = new DRAROVEL_ShapeArc( wkb._source, wkb._ptr, wkb._mapped, wkb._uid, wkb._layer, dimensionFromCode( ref wkb, wkb.wkbdim ) );
							shp.Lock( DRAROVEL_Lock.Internal );
							readCircularString( ref wkb, shp, true ) ;
							shp.Unlock() ;
							break;
						case 9 :
							shp = new DRAROVEL_ShapeArc( wkb._source, wkb._ptr, wkb._mapped, wkb._uid, wkb._layer, dimensionFromCode( ref wkb, wkb.wkbdim ) );
							shp.Lock( DRAROVEL_Lock.Internal );
							// A compound curve is one continuous line, so a single part is opened
							// here and the members are read with addPart false to append to it.
							shp.AddPart() ;
							readCompoundCurve( ref wkb, shp, false ) ;
							shp.Unlock() ;
							break;
						case 10 :
							shp = new DRAROVEL_ShapePolygon( wkb._source, wkb._ptr, wkb._mapped, wkb._uid, wkb._layer, dimensionFromCode( ref wkb, wkb.wkbdim ) );
							shp.Lock( DRAROVEL_Lock.Internal );
							readCurveCollection( ref wkb, shp, true ) ;
							shp.Unlock() ;
							break;
						case 11 :
							shp = new DRAROVEL_ShapeArc( wkb._source, wkb._ptr, wkb._mapped, wkb._uid, wkb._layer, dimensionFromCode( ref wkb, wkb.wkbdim ) );
							shp.Lock( DRAROVEL_Lock.Internal );
							readCurveCollection( ref wkb, shp, true ) ;
							shp.Unlock() ;
							break;
						case 12 :
							shp = new DRAROVEL_ShapePolygon( wkb._source, wkb._ptr, wkb._mapped, wkb._uid, wkb._layer, dimensionFromCode( ref wkb, wkb.wkbdim ) );
							shp.Lock( DRAROVEL_Lock.Internal );
							readMultiSurface( ref wkb, shp ) ;
							shp.Unlock() ;
							break;
						case 15 :
							shp = new DRAROVEL_ShapePolygon( wkb._source, wkb._ptr, wkb._mapped, wkb._uid, wkb._layer, dimensionFromCode( ref wkb, wkb.wkbdim ) );
							shp.Lock( DRAROVEL_Lock.Internal );
							readPolyhedralSurface( ref wkb, shp ) ;
							shp.Unlock() ;
							break;
						case 16 :
							shp = new DRAROVEL_ShapePolygon( wkb._source, wkb._ptr, wkb._mapped, wkb._uid, wkb._layer, dimensionFromCode( ref wkb, wkb.wkbdim ) );
							shp.Lock( DRAROVEL_Lock.Internal );
							readTin( ref wkb, shp ) ;
							shp.Unlock() ;
							break;
						case 17 :
							shp = new DRAROVEL_ShapePolygon( wkb._source, wkb._ptr, wkb._mapped, wkb._uid, wkb._layer, dimensionFromCode( ref wkb, wkb.wkbdim ) );
							shp.Lock( DRAROVEL_Lock.Internal );
							readTriangle( ref wkb, shp, true ) ;
							shp.Unlock() ;
							break;
						default :
							// The message differs only by whether the input was marked as extended
							// WKB; both carry the type code as the error value.
							if ( wkb.ewkb )
							{
								throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_UNSUPPORTEDEWKB ), "", ((int)( wkb.wkbtype )) );
							}
							else
							{
								throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_UNSUPPORTEDWKB ), "", ((int)( wkb.wkbtype )) );
							}
					}

					return shp;
				}

				#endregion WkbReaderState

			#endregion .WKB
			#region .WKT

				#region WktReaderState

				/// <summary>
				/// Advances past spaces, tabs, line breaks and semicolons; treating ';' as blank
				/// lets EWKT such as "SRID=4326;POINT(1 2)" move straight from the SRID to the
				/// geometry name. Stops at the first other character or at the end of input.
				/// </summary>
				internal static void skipWhitespace( ref DRAROVEL_GeometryFactory.WktReaderState wkt )
				{
					char ch ;

					while ( wkt.ipos < wkt.ilen )
					{
						ch = wkt._ewkt[ wkt.ipos ] ;

						if ( ( ch != ' ' ) && ( ch != '\t' ) && ( ch != '\n' ) && ( ch != '\r' ) && ( ch != ';' ) )
						{
							break ;
						}

						wkt.ipos = wkt.ipos + 1 ;
					}
				}

				///------------------------------------------------------------------------------

				internal static string readWord( ref DRAROVEL_GeometryFactory.WktReaderState wkt )
				{
					skipWhitespace( ref wkt );
					char ch ;
					string word;

					word = "";
					while ( wkt.ipos <= wkt.ilen )
					{
						ch = wkt._ewkt[ wkt.ipos ] ;

						if ( ( ch == '(' ) || ( ch == ' ' ) || ( ch == '\t' ) || ( ch == '\n' ) ||
							 ( ch == '\r' ) || ( ch == '=' ) || ( ch == ',' ) )
						{
							break ;
						}

						word += new string(LorlaRel.RTL.__Global.UpCase( ch ), 1);

						wkt.ipos = wkt.ipos + 1 ;
					}

					skipWhitespace( ref wkt ) ;

					return word;
				}

				///------------------------------------------------------------------------------

				internal static void readName( ref DRAROVEL_GeometryFactory.WktReaderState wkt )
				{
					string word;

					// Cleared on every call so an EMPTY seen in an earlier geometry does not carry
					// over to this one.
					wkt.bempty = false ;

					wkt.sname = readWord( ref wkt );

					if ( wkt.ipos > LorlaRel.RTL.__Global.StringLast( wkt._ewkt ) )
					{
						LorlaRel.RTL.__Global.Abort();
					}

					switch ( wkt._ewkt[ wkt.ipos ] )
					{
						case '=' :
							wkt.ipos = wkt.ipos + 1 ;
							break;
						case '(' :
							break ;
						default :
							word = readWord( ref wkt ) ;

							if ( word == "EMPTY" )
							{
								wkt.bempty = true ;
							}
							else if (
								( word == new string('Z', 1) ) ||
								( word == new string('M', 1) ) ||
								( word == "ZM" )
							)
							{
								wkt.sname = wkt.sname + word ;
								// After the suffix, a following '(' makes readWord return an empty
								// string without moving, so only an EMPTY keyword changes anything
								// here.
								word = readWord( ref wkt ) ;

								if ( word == "EMPTY" )
								{
									wkt.bempty = true ;
								}
							}
							break ;
					}
				}

				///------------------------------------------------------------------------------

				internal static void openBracket( ref DRAROVEL_GeometryFactory.WktReaderState wkt )
				{
					if ( wkt._ewkt[ wkt.ipos ] != '(' )
					{
						LorlaRel.RTL.__Global.Abort();
					}

					wkt.ipos = wkt.ipos + 1 ;
					skipWhitespace( ref wkt ) ;
				}

				///------------------------------------------------------------------------------

				internal static double readNumber( ref DRAROVEL_GeometryFactory.WktReaderState wkt )
				{
					string txt;
					char
					ch;

					txt = "";
					while ( wkt.ipos < wkt.ilen )
					{
						ch = wkt._ewkt[ wkt.ipos ] ;

						if ( ( ch == ')' ) || ( ch == ' ' ) || ( ch == '\t' ) || ( ch == '\r' ) ||
							 ( ch == '\n' ) || ( ch == ',' ) || ( ch == ';' ) )
						{
							break ;
						}

						txt += new string(ch, 1);

						wkt.ipos = wkt.ipos + 1 ;
					}

					double result = LorlaRel.RTL.__Global.DotStrToFloat( txt );
					skipWhitespace( ref wkt ) ;

					return result;
				}

				///------------------------------------------------------------------------------

				internal static void readHeader( ref DRAROVEL_GeometryFactory.WktReaderState wkt, ref int srid )
				{
					readName( ref wkt);
					if ( wkt.sname == "SRID" )
					{
						wkt.ewkt = true ;
						skipWhitespace( ref wkt );
						srid = ((int)( LorlaRel.RTL.__Global.TruncS( readNumber( ref wkt ) ) )) ;
						skipWhitespace( ref wkt );
						readName( ref wkt);
					}
				}

				///------------------------------------------------------------------------------

				internal static DRAROVEL_Point3DList readCoordinates( ref DRAROVEL_GeometryFactory.WktReaderState wkt )
				{
					DRAROVEL_Point3DList res ;
					double
					x, y, z, m ;
					bool[] separators = new bool[128] ;

					res = new DRAROVEL_Point3DList();

					openBracket( ref wkt) ;

					// The set marks ',' and ')' as tuple ends, so the tests below tell an extra
					// ordinate from the end of a tuple.
					separators = __Global.PrepareCharSet( new string[] { new string(',', 1) , new string(')', 1) } ) ;

					while ( wkt.ipos < wkt.ilen )
					{
						x = readNumber( ref wkt ); // X
						y = readNumber( ref wkt ); // Y
						z = 0d ; // Z
						m = 0d ; // M

						if ( !__Global.InCharSet( wkt._ewkt[ wkt.ipos ], separators ) )
						{
							z = readNumber( ref wkt ); // Z
						}

						if ( !__Global.InCharSet( wkt._ewkt[ wkt.ipos ], separators ) )
						{
							m = readNumber( ref wkt ); // M
						}

						res.Add( __Global.GisPoint3D( x, y, z, m ) );

						if ( wkt._ewkt[ wkt.ipos ] == ')' )
						{
							wkt.ipos = wkt.ipos + 1 ;

							skipWhitespace( ref wkt ) ;

							break;
						}

						// Steps over the ',' between tuples.
						wkt.ipos = wkt.ipos + 1 ;

						skipWhitespace( ref wkt ) ;
					}

					return res;
				}

				///------------------------------------------------------------------------------

				internal static DRAROVEL_Point3DList arcToPoints( ref DRAROVEL_GeometryFactory.WktReaderState wkt, DRAROVEL_Point3D ptStart, DRAROVEL_Point3D ptMid, DRAROVEL_Point3D ptEnd, DRAROVEL_Point3D center, double radius, int segments )
				{
					double
					angStart, angMid, angEnd, sweep, step, ang ;
					int  steps, idx ;
					double
					sinA = 0d, cosA = 0d ;
					DRAROVEL_Point3DList res ;

					res = new DRAROVEL_Point3DList();

					if ( radius < 0d )
					{
						res.Add( ptStart ) ;
						res.Add( ptMid ) ;
						return res;
					}

					// ArcTan2 angles lie in the range -pi to pi, so an arc that crosses the
					// negative x axis shows up as a jump between the three angles.
					angStart = LorlaRel.RTL.__Global.ArcTan2( ( ptStart.Y - center.Y ), ( ptStart.X - center.X ) ) ;
					angMid   = LorlaRel.RTL.__Global.ArcTan2( ( ptMid.Y   - center.Y ), ( ptMid.X   - center.X ) ) ;
					angEnd   = LorlaRel.RTL.__Global.ArcTan2( ( ptEnd.Y   - center.Y ), ( ptEnd.X   - center.X ) ) ;

					if (
						( LorlaRel.RTL.__Global.Abs( ptStart.X - ptEnd.X ) < 1e-08 ) &&
						( LorlaRel.RTL.__Global.Abs( ptStart.Y - ptEnd.Y ) < 1e-08 )
					)
					{
						sweep = 2d * Math.PI ;
					}
					else if (
						( angStart > angMid ) && ( angMid > angEnd )
					)
					{
						sweep = ( angEnd - angStart ) ;
					}
					else if (
						( angStart < angMid ) && ( angMid < angEnd )
					)
					{
						sweep = ( angEnd - angStart ) ;
					}
					else if (
						( ( angStart < angMid ) && ( angStart > angEnd ) ) ||
						( ( angMid < angEnd ) && ( angStart > angEnd ) )
					)
					{
						sweep = ( ( angEnd - angStart ) + ( 2d * Math.PI ) ) ;
					}
					else if (
						( ( angStart > angMid ) && ( angStart < angEnd ) ) ||
						( ( angMid > angEnd ) && ( angStart < angEnd ) )
					)
					{
						sweep = ( ( angEnd - angStart ) - ( 2d * Math.PI ) ) ;
					}
					else
					{
						sweep = 0d ;
					}

					// The minus one leaves room for ptEnd, which is added separately after the
					// loop.
					steps = LorlaRel.RTL.__Global.FloorS( LorlaRel.RTL.__Global.Abs( sweep * segments / ( 0.5d * Math.PI ) ) ) - 1 ;

					// The angular step is a quarter turn divided by the segment count, and at
					// least 4 is used as the divisor; a negative sweep turns the step clockwise.
					step = ( ( 0.5d * Math.PI ) / LorlaRel.RTL.__Global.Max( 4, segments ) ) ;
					if ( sweep < 0d )
						step *= -1d ;

					ang = angStart ;

					res.Add( ptStart ) ;

					for ( idx = 0 ; idx < steps ; idx++ )
					{
						ang += step ;

						// Keeps a rising angle inside the ArcTan2 range by wrapping it once it
						// passes pi.
						if ( ( step > 0d ) && ( ang > Math.PI ) )
						{
							ang -= ( 2d * Math.PI ) ;
						}

						if ( ( step < 0d ) && ( ang < -( Math.PI ) ) )
						{
							ang -= ( 2d * Math.PI ) ;
						}

						LorlaRel.RTL.__Global.SinCos( ang, ref sinA, ref cosA ) ;
						// Sampled points are given Z 0; only the two end points keep the Z and M
						// values that were read.
						res.Add( __Global.GisPoint3D( center.X + radius * cosA, center.Y + radius * sinA, 0d ) ) ;
					}

					res.Add( ptEnd );

					return res;
				}

				///------------------------------------------------------------------------------

				internal static DRAROVEL_Point3DList arcFrom3Points( ref DRAROVEL_GeometryFactory.WktReaderState wkt, DRAROVEL_Point3D ptStart, DRAROVEL_Point3D ptMid, DRAROVEL_Point3D ptEnd )
				{
					DRAROVEL_Point3DList result;
					DRAROVEL_Point3D
					center  ;
					double  radius, startAngle, stopAngle ;

					center = new DRAROVEL_Point3D() ;
					radius = 0d ;
					startAngle = 0d ;
					stopAngle = 0d ;

					if ( GisArcFrom3Points3D( ptStart, ptMid, ptEnd, ref center, ref radius, ref startAngle, ref stopAngle ) )
					{
						result = arcToPoints( ref wkt, ptStart, ptMid, ptEnd, center, radius, 32 );
					}
					else
					{
						result = new DRAROVEL_Point3DList();
						result.Add( ptStart );
						result.Add( ptEnd );
					}

					return result;
				}

				///------------------------------------------------------------------------------

				internal static DRAROVEL_Point3DList readCircularPoints( ref DRAROVEL_GeometryFactory.WktReaderState wkt )
				{
					DRAROVEL_Point3DList pts, arc ;
					int  idx, arcIdx ;
					DRAROVEL_Point3DList res = new DRAROVEL_Point3DList();
					object obj ;

					pts = readCoordinates( ref wkt );
					try
					{
						for ( idx = 0 ; idx < pts.Count - 2 ; idx += 2 )
						{
							arc = arcFrom3Points( ref wkt, pts[ idx ], pts[ idx + 1 ], pts[ idx + 2 ] ) ;
							try
							{
								for ( arcIdx = 0 ; arcIdx < arc.Count ; arcIdx += 1 )
								{
									res.Add( arc[ arcIdx ] );
								}
							}
							finally
							{
								obj = arc ;
								LorlaRel.RTL.__Global.FreeObject( ref obj );
							}
						}
					}
					finally
					{
						obj = pts ;
						LorlaRel.RTL.__Global.FreeObject( ref obj );
					}

					return res;
				}

				///------------------------------------------------------------------------------

				internal static void parseCircularString( ref DRAROVEL_GeometryFactory.WktReaderState wkt, DRAROVEL_Shape shape )
				{
					DRAROVEL_Point3DList pts ;
					int  idx ;

					if ( wkt.bempty )
					{
						return ;
					}

					pts = readCircularPoints( ref wkt ) ;
					try
					{
						for ( idx = 0 ; idx < pts.Count ; idx += 1 )
						{
							shape.AddPoint3D( pts[ idx ] );
						}
					}
					finally
					{
						object obj = pts ;
						LorlaRel.RTL.__Global.FreeObject( ref obj );
					}
				}

				///------------------------------------------------------------------------------

				internal static LorlaRel.RTL.TObjectList<object> readCompoundParts( ref DRAROVEL_GeometryFactory.WktReaderState wkt )
				{
					DRAROVEL_Point3DList pts ;
					LorlaRel.RTL.TObjectList<object> parts = new LorlaRel.RTL.TObjectList<object>();

					openBracket( ref wkt ) ;
					while ( wkt.ipos < wkt.ilen )
					{
						if ( wkt._ewkt[ wkt.ipos ] == '(' )
						{
							pts = readCoordinates( ref wkt ) ;
							parts.Add( pts );
						}
						else
						{
							readName( ref wkt );
							if ( wkt.sname == "CIRCULARSTRING" )
							{
								pts = readCircularPoints( ref wkt ) ;
								parts.Add( pts );
							}
						}

						if ( wkt._ewkt[ wkt.ipos ] == ')' )
						{
							wkt.ipos = wkt.ipos + 1 ;

							skipWhitespace( ref wkt ) ;

							break;
						}

						wkt.ipos = wkt.ipos + 1 ;

						skipWhitespace( ref wkt ) ;
					}

					return parts;
				}

				///------------------------------------------------------------------------------

				internal static void parseCompoundCurve( ref DRAROVEL_GeometryFactory.WktReaderState wkt, DRAROVEL_Shape shape )
				{
					LorlaRel.RTL.TObjectList<object> parts ;
					int  partIdx, pointIdx ;

					if ( wkt.bempty )
					{
						return ;
					}

					parts = readCompoundParts( ref wkt ) ;
					try
					{
						for ( partIdx = 0 ; partIdx < parts.Count ; partIdx += 1 )
						{
							for ( pointIdx = 0 ; pointIdx < (parts[ partIdx ] as DRAROVEL_Point3DList).Count ; pointIdx += 1 )
							{
								shape.AddPoint3D( (parts[ partIdx ] as DRAROVEL_Point3DList)[ pointIdx ] );
							}
						}
					}
					finally
					{
						object obj = parts ;
						LorlaRel.RTL.__Global.FreeObject( ref obj );
					}
				}

				///------------------------------------------------------------------------------

				internal static void parseCurvePolygon( ref DRAROVEL_GeometryFactory.WktReaderState wkt, DRAROVEL_Shape shape )
				{
					DRAROVEL_Point3DList pts ;
					LorlaRel.RTL.TObjectList<object> parts ;
					int  partIdx, pointIdx ;
					object obj ;

					if ( wkt.bempty )
					{
						return ;
					}

					openBracket( ref wkt ) ;
					while ( wkt.ipos < wkt.ilen )
					{
						if ( wkt._ewkt[ wkt.ipos ] == '(' )
						{
							pts = readCoordinates( ref wkt ) ;
							try
							{
								shape.AddPart();

								for ( pointIdx = 0 ; pointIdx < pts.Count ; pointIdx += 1 )
								{
									shape.AddPoint3D( pts[ pointIdx ] );
								}
							}
							finally
							{
								obj = pts ;
								LorlaRel.RTL.__Global.FreeObject( ref obj );
							}
						}
						else
						{
							readName( ref wkt );

							if ( wkt.sname == "CIRCULARSTRING" )
							{
								pts = readCircularPoints( ref wkt ) ;
								try
								{
									shape.AddPart();
									for ( pointIdx = 0 ; pointIdx < pts.Count ; pointIdx += 1 )
									{
										shape.AddPoint3D( pts[ pointIdx ] );
									}
								}
								finally
								{
									obj = pts ;
									LorlaRel.RTL.__Global.FreeObject( ref obj );
								}
							}
							else if ( wkt.sname == "COMPOUNDCURVE" )
							{
								parts = readCompoundParts( ref wkt ) ;
								try
								{
									shape.AddPart();
									for ( partIdx = 0 ; partIdx < parts.Count ; partIdx += 1 )
									{
										for ( pointIdx = 0 ; pointIdx < (parts[ partIdx ] as DRAROVEL_Point3DList).Count ; pointIdx += 1 )
										{
											shape.AddPoint3D( (parts[ partIdx ] as DRAROVEL_Point3DList)[ pointIdx ] );
										}
									}
								}
								finally
								{
									obj = parts ;
									LorlaRel.RTL.__Global.FreeObject( ref obj );
								}
							}
							else if ( wkt.sname == "CURVEPOLYGON" )
							{
								parseCurvePolygon( ref wkt, shape ) ;
								wkt.ipos = wkt.ipos + 1 ;
							}
						}

						if ( wkt._ewkt[ wkt.ipos ] == ')' )
						{
							wkt.ipos = wkt.ipos + 1 ;

							skipWhitespace( ref wkt ) ;

							break;
						}

						wkt.ipos = wkt.ipos + 1 ;

						skipWhitespace( ref wkt ) ;
					}
				}

				///------------------------------------------------------------------------------

				internal static void parsePoint( ref DRAROVEL_GeometryFactory.WktReaderState wkt, ref DRAROVEL_Shape shape )
				{
					double
					x, y, z, m ;
					DRAROVEL_DimensionType dim ;

					x = readNumber( ref wkt );
					y = readNumber( ref wkt );

					switch ( shape.Dimension )
					{
						case DRAROVEL_DimensionType.Unknown :
							z = 0d ;
							m = 0d ;
							dim = DRAROVEL_DimensionType.XY ;

							if ( ( wkt._ewkt[ wkt.ipos ] != ')' ) && ( wkt._ewkt[ wkt.ipos ] != ',' ) )
							{
								z = readNumber( ref wkt );
								dim = DRAROVEL_DimensionType.XYZ ;
								if ( ( wkt._ewkt[ wkt.ipos ] != ')' ) && ( wkt._ewkt[ wkt.ipos ] != ',' ) )
								{
									m = readNumber( ref wkt );
									dim = DRAROVEL_DimensionType.XYZM ;
								}
							}

							// Recreating with the inferred dimension lets later points in the same
							// list take the fixed-dimension branches below.
							shape.Recreate( null, null, false, -1, null, dim ) ;
							if ( shape.GetNumParts() <= 0 )
							{
								shape.AddPart();
							}

							switch ( dim )
							{
								case DRAROVEL_DimensionType.XY :
									shape.AddPoint( __Global.GisPoint( x, y ) ) ;
									break;
								case DRAROVEL_DimensionType.XYZ :
									shape.AddPoint3D( __Global.GisPoint3D( x, y, z ) ) ;
									break;
								case DRAROVEL_DimensionType.XYZM :
									shape.AddPoint3D( __Global.GisPoint3D( x, y, z, m ) ) ;
									break;
							}
							break ;
						case DRAROVEL_DimensionType.XY :
							shape.AddPoint( __Global.GisPoint( x, y ) ) ;
							break;
						case DRAROVEL_DimensionType.XYM :
							m = readNumber( ref wkt );
							shape.AddPoint3D( __Global.GisPoint3D( x, y, 0d, m ) ) ;
							break;
						case DRAROVEL_DimensionType.XYZ :
							z = readNumber( ref wkt );
							shape.AddPoint3D( __Global.GisPoint3D( x, y, z ) ) ;
							break;
						case DRAROVEL_DimensionType.XYZM :
							z = readNumber( ref wkt );
							m = readNumber( ref wkt );
							shape.AddPoint3D( __Global.GisPoint3D( x, y, z, m ) );
							break ;
					}
				}

				///------------------------------------------------------------------------------

				internal static void parsePointList( ref DRAROVEL_GeometryFactory.WktReaderState wkt, ref DRAROVEL_Shape shape )
				{
					bool first ;

					if ( wkt.bempty )
					{
						return ;
					}

					first = true ;

					openBracket( ref wkt );
					while ( wkt.ipos < wkt.ilen )
					{
						if ( first )
						{
							shape.AddPart() ;
							first = false ;
						}

						parsePoint( ref wkt, ref shape );

						if ( wkt._ewkt[ wkt.ipos ] == ')' )
						{
							wkt.ipos = wkt.ipos + 1 ;

							skipWhitespace( ref wkt );

							break;
						}

						wkt.ipos = wkt.ipos + 1 ;

						skipWhitespace( ref wkt );
					}
				}

				///------------------------------------------------------------------------------

				internal static void parsePartList( ref DRAROVEL_GeometryFactory.WktReaderState wkt, ref DRAROVEL_Shape shape )
				{
					if ( wkt.bempty )
					{
						return;
					}

					openBracket( ref wkt ) ;
					while ( wkt.ipos < wkt.ilen )
					{
						parsePointList( ref wkt, ref shape ) ;
						if ( wkt._ewkt[ wkt.ipos ] == ')' )
						{
							wkt.ipos = wkt.ipos + 1 ;
							skipWhitespace( ref wkt );
							break;
						}

						// Steps over the ',' separating one point list from the next.
						wkt.ipos = wkt.ipos + 1 ;
						skipWhitespace( ref wkt );
					}
				}

				#endregion WktReaderState

			#endregion .WKT
	}
}
