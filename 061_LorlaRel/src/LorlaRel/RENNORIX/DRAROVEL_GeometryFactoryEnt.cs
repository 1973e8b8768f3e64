/*
 * Converts between internal shape objects and two external spatial encodings. The first is a
 * binary cell: an SRID, version and flag header, then point, figure and shape tables, and an
 * optional segment table. The second is an element-info record with a flat coordinate array.
 * Reading fills a T_SqlReader with table offsets and counts, then dispatches on the root shape's
 * type byte to per-type readers that fill locked shapes. Writing first counts points, figures and
 * shapes with countShape to size the buffer, then fills it with writeShape while T_SqlWriter
 * tracks the next free slots. Polygon export depends on detectPolygonParts, which groups rings
 * into outer rings and the holes that follow them.
 */
namespace LorlaRel.RENNORIX {

  using System ;
  using System.Collections.Generic ;
  using System.Windows ;

  /// <summary>
  ///   Factory class for internal Shape geometries used for Entities
  ///   (Sql Server.Geometry/Graphpy and Oracle.Geometry)
  /// </summary>
  public class DRAROVEL_GeometryFactoryEnt {

    /// <summary>
    /// Decodes a binary cell into a shape. The header holds a 4-byte SRID at 0, which is read and
    /// discarded, a version byte at 4 (only 1 or 2 accepted) and a flags byte at 5. In the flags,
    /// bit 1 marks Z, bit 2 marks M, bit 8 a lone point and bit 16 a lone two-point segment;
    /// otherwise counts and tables follow. Malformed sizes throw EGIS_Exception, and a zero point,
    /// figure or shape count returns null. _reverse swaps the two stored coordinates into Y and X.
    /// </summary>
    internal static DRAROVEL_Shape parseSqlBuffer( byte[] _buf,
                                               int    _size,
                                               bool   _reverse
                                             ) {
      T_SqlReader rd ;
      DRAROVEL_Shape  res ;
      byte        flags ;
      byte        stype ;
      int         version ;
      int         pos ;

      rd = new T_SqlReader() ;
      rd._buf     = _buf ;
      rd._reverse = _reverse ;
      res = null ;
      // Ten bytes is the smallest header that still holds a point count: SRID (4), version (1),
      // flags (1) and a 4-byte count.
      if( _size < 10 ) {
        throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_GEOMETRY ), "", 0 ) ;
      }
      readInt32( ref rd, 0 ) ; // SRID
      version = readByte( ref rd, 4 ) ;
      if(!(( version == 1 )||( version == 2 ))) {
        throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_GEOMETRY ), "", 0 ) ;
      }
      flags = readByte( ref rd, 5 ) ;
      // is3d is set when either Z or M is present, so every reader switches to AddPoint3D and
      // readPoint3D for either extra value.
      rd.hasz = ( flags & 1 ) == 1 ;
      rd.hasm = ( flags & 2 ) == 2 ;
      rd.is3d = ( rd.hasz )||( rd.hasm ) ;
      // On read, pointsize covers only the two stored coordinates (8 bytes each). Z and M values
      // live in separate arrays after all points, reached through zvaluepos and mvaluepos.
      rd.pointsize = 16 ;
      if(( rd.hasz )&&( rd.hasm )) {
        rd.dim = DRAROVEL_DimensionType.XYZM ;
      } else if(( rd.hasz )&&(!( rd.hasm ))) {
        rd.dim = DRAROVEL_DimensionType.XYZ ;
      } else if(!( rd.hasz )&&( rd.hasm )) {
        rd.dim = DRAROVEL_DimensionType.XYM ;
      } else {
        rd.dim = DRAROVEL_DimensionType.XY ;
      }

      // The lone-point form has no count or tables: the point's 16 bytes start at offset 6,
      // followed by its Z and then its M. Example with Z and M: XY at 6, Z at 22, M at 30.
      if( ( flags & 8 ) == 8 ) {
        // single point
        rd.pointpos  = 6 ;
        rd.zvaluepos = rd.pointpos + rd.pointsize ;
        rd.mvaluepos = rd.zvaluepos ;
        if( rd.hasz ) {
          rd.mvaluepos += 8 ;
        }
        if( _size < 6 + rd.pointsize - 1 ) {
          throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_GEOMETRY ), "", 0 ) ;
        }
        // Each shape is filled while holding an Internal lock. The finally block releases the lock
        // even when a read throws on a short buffer.
        res = new DRAROVEL_ShapePoint( null, null, false, -1, null, rd.dim ) ;
        try {
          res.Lock( DRAROVEL_Lock.Internal ) ;
          res.AddPart() ;
          if( rd.is3d ) {
            res.AddPoint3D( readPoint3D( ref rd, 0 ) ) ;
          } else {
            res.AddPoint( readPoint( ref rd, 0 ) ) ;
          }
        }
        finally {
          res.Unlock() ;
        }
      } else if( ( flags & 16 ) == 16 ) {
        // single line segment
        rd.pointpos  = 6 ;
        // Two points at 6 and 22, then two Z values starting at 38, then M values. mvaluepos moves
        // past the Z array by 16 only when Z values are present. Example with Z and M: Z at 38 and
        // 46, M at 54 and 62.
        rd.zvaluepos = rd.pointpos + 2 * rd.pointsize ;
        rd.mvaluepos = rd.zvaluepos ;
        if( rd.hasz ) {
          rd.mvaluepos += 16 ;
        }
        if( _size < 6 + 2 * rd.pointsize - 1 ) {
          throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_GEOMETRY ), "", 0 ) ;
        }
        res = new DRAROVEL_ShapeArc( null, null, false, -1, null, rd.dim ) ;
        try {
          res.Lock( DRAROVEL_Lock.Internal ) ;
          res.AddPart() ;
          if( rd.is3d ) {
            res.AddPoint3D( readPoint3D( ref rd, 0 ) ) ;
            res.AddPoint3D( readPoint3D( ref rd, 1 ) ) ;
          } else {
            res.AddPoint( readPoint( ref rd, 0 ) ) ;
            res.AddPoint( readPoint( ref rd, 1 ) ) ;
          }
        }
        finally {
          res.Unlock() ;
        }
      } else {
        // The general layout holds a 4-byte point count at 6 and points from 10, then the Z array,
        // then the M array. Next come a 4-byte figure count, 5-byte figure entries, a 4-byte shape
        // count and 9-byte shape entries. For version 2 a segment count and one byte per segment
        // follow.
        rd.numpoints = (int)readUInt32( ref rd, 6 ) ;
        if( rd.numpoints <= 0 ) {
          return res ;
        }
        rd.pointpos = 10 ;
        // The sum is computed in long so that a huge count from a corrupt buffer cannot overflow
        // int. Example: 3 XY points need 10 + 3 * 16 = 58 bytes; with Z as well, 10 + 3 * 24 = 82.
        if( (long)rd.pointpos +
            (long)rd.numpoints * ( rd.pointsize + ( rd.hasz ? 8 : 0 ) + ( rd.hasm ? 8 : 0 ) ) > _size ) {
          throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_GEOMETRY ), "", 0 ) ;
        }
        // Walks past the point, Z and M arrays in order. Example with 3 points and Z only:
        // zvaluepos = 10 + 48 = 58 and mvaluepos = 58 + 24 = 82, so the figure count sits at 82.
        pos = rd.pointpos ;
        pos += rd.pointsize * rd.numpoints ;
        rd.zvaluepos = pos ;
        if( rd.hasz ) {
          pos += 8 * rd.numpoints ;
        }
        rd.mvaluepos = pos ;
        if( rd.hasm ) {
          pos += 8 * rd.numpoints ;
        }
        // figurepos points just past the figure count, so the count itself is read at figurepos -
        // 4. In the example above, figurepos is 86.
        rd.figurepos = pos + 4 ;
        if( _size < rd.figurepos ) {
          throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_GEOMETRY ), "", 0 ) ;
        }
        rd.numfigures = (int)readUInt32( ref rd, rd.figurepos - 4 ) ;
        if( rd.numfigures <= 0 ) {
          return res ;
        }
        // Each figure entry is one attribute byte plus a 4-byte first-point index, and a 4-byte
        // shape count follows the entries. The sum is done in long for the same overflow reason.
        if( (long)rd.figurepos + 5L * rd.numfigures + 4 > _size ) {
          throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_GEOMETRY ), "", 0 ) ;
        }
        // shapepos likewise points just past the shape count. Continuing the example, one figure
        // at 86 gives shapepos = 86 + 5 + 4 = 95.
        rd.shapepos = rd.figurepos + 5 * rd.numfigures + 4 ;
        if( _size < rd.shapepos ) {
          throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_GEOMETRY ), "", 0 ) ;
        }
        rd.numshapes = (int)readUInt32( ref rd, rd.shapepos - 4 ) ;
        // Shape entries are 9 bytes each: parent index (4), first figure index (4) and type byte
        // (1).
        if( _size < (long)rd.shapepos + 9L * rd.numshapes - 1 ) {
          throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_GEOMETRY ), "", 0 ) ;
        }
        if( rd.numshapes <= 0 ) {
          return res ;
        }
        // Only readCompoundCurve uses the segment table. Its isegment cursor lives in the shared
        // reader, so successive compound curves consume segments in table order. When the buffer
        // ends at segpos, numseg stays 0, as it does for version 1, and compound curves then add
        // no points.
        if( version == 2 ) {
          rd.isegment = 0 ;
          rd.segpos   = rd.shapepos + 9 * rd.numshapes + 4 ;
          if( _size > rd.segpos ) {
            rd.numseg = (int)readUInt32( ref rd, rd.segpos - 4 ) ;
          } else {
            rd.numseg = 0 ;
          }
        }
        // Shape 0 is the root and must carry parent -1. Every other shape is found by scanning
        // later entries for a matching parent index.
        if( shapeParent( ref rd, 0 ) != -1 ) {
          throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_GEOMETRY ), "", 0 ) ;
        }
        // The root type byte chooses the reader. Each reader receives shape index 0 and looks up
        // its own figures or children from there.
        stype = shapeType( ref rd, 0 ) ;
        switch( stype ) {
          case 1 :  // Point
            res = readPointShape( ref rd, 0 ) ;
            break ;
          case 2 :  // LineString
            res = readLineString( ref rd, 0, -1 ) ;
            break ;
          case 3 :  // Polygon
            res = readPolygon( ref rd, 0 ) ;
            break ;
          case 4 :  // MultiPoint
            res = readMultiPoint( ref rd, 0 ) ;
            break ;
          case 5 :  // MultiLineString
            res = readMultiLineString( ref rd, 0 ) ;
            break ;
          case 6 :  // MultiPolygon
            res = readMultiPolygon( ref rd, 0 ) ;
            break ;
          case 7 :  // GeometryCollection
            res = readCollection( ref rd, 0 ) ;
            break ;
          case 8 :  // CircularString
            res = readCircularString( ref rd, 0, -1 ) ;
            break ;
          case 9 :  // CompoundCurve
            res = readCompoundCurve( ref rd, 0, -1 ) ;
            break ;
          case 10 : // CurvePolygon
            res = readCurvePolygon( ref rd, 0 ) ;
            break ;
          case 11 : // FullGlobe
            res = readFullGlobe( ref rd, 0 ) ;
            break ;
          // An unknown root type throws and passes the type value along with the error.
          default :
            throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_UNSUPPORTEDWKT ), "", (int)stype ) ;
        }
      }
      return res ;
    }

    /// <summary>
    /// Encodes a shape into a new byte array returned through _mso, in two passes: countShape sizes
    /// the tables, then writeShape fills them. A lone point or a lone two-point arc uses the short
    /// form with flag 8 or 16 and no tables. The version byte written is always 1, so no segment
    /// table is produced. Flag bit 4 is set in all three forms.
    /// </summary>
    internal static void exportSqlBuffer( DRAROVEL_Shape _shp,
                                          int        _srid,
                                          bool       _reverse,
                                          ref object _mso
                                        ) {
      T_SqlWriter  wr ;
      int          size ;
      int          pointsize ;
      int          srid ;
      DRAROVEL_Point3D point ;
      byte[]       arr ;

      wr = new T_SqlWriter() ;
      wr._reverse = _reverse ;
      wr.props = 0 ;
      srid = _srid ;
      // Here pointsize is the full per-point storage including Z and M, and it is used only to
      // size the buffer. The writers still place XY in 16-byte slots and Z and M in trailing
      // arrays. Unknown dimensions fall back to the XY size with no Z or M flags.
      switch( _shp.Dimension ) {
        case DRAROVEL_DimensionType.XY :
          pointsize = 16 ;
          break ;
        case DRAROVEL_DimensionType.XYZ :
          pointsize = 24 ;
          wr.props = (byte)( wr.props | 1 ) ;
          break ;
        case DRAROVEL_DimensionType.XYM :
          pointsize = 24 ;
          wr.props = (byte)( wr.props | 2 ) ;
          break ;
        case DRAROVEL_DimensionType.XYZM :
          pointsize = 32 ;
          wr.props = (byte)( wr.props | 1 | 2 ) ;
          break ;
        default :
          pointsize = 16 ;
          break ;
      }
      wr.ipoint     = 0 ;
      wr.numpoints  = 0 ;
      wr.ifigure    = 0 ;
      wr.numfigures = 0 ;
      wr.ishape     = 0 ;
      wr.numshapes  = 0 ;
      wr.shapepos   = 0 ;
      // countShape counts only child entries; the increment after it adds the root's own entry.
      // Example: a two-part polyline counts 2 figures, its points and 2 child shapes, then 1 more
      // for the root, so numshapes is 3.
      countShape( ref wr, _shp ) ;
      wr.numshapes++ ;

      // The short forms are chosen from both the counted points and the shape type. Example sizes:
      // an XY point needs 6 + 16 = 22 bytes, and an XYZ segment needs 6 + 2 * 24 = 54.
      if( ( wr.numpoints == 1 ) && ( _shp.ShapeType == DRAROVEL_ShapeType.Point ) ) {
        wr.props = (byte)( wr.props | 8 | 4 ) ;
        wr.pointpos = 6 ;
        size = wr.pointpos + pointsize ;
      }
      else if( ( wr.numpoints == 2 ) && ( _shp.ShapeType == DRAROVEL_ShapeType.Arc ) ) {
        wr.props = (byte)( wr.props | 16 | 4 ) ;
        wr.pointpos = 6 ;
        size = wr.pointpos + pointsize * 2 ;
      }
      else {
        // Example: an XY polygon with one 5-point ring gives figurepos = 10 + 80 + 4 = 94,
        // shapepos = 94 + 5 + 4 = 103 and size = 103 + 9 = 112.
        wr.pointpos  = 10 ;
        wr.figurepos = wr.pointpos + pointsize * wr.numpoints + 4 ;
        wr.shapepos  = wr.figurepos + 5 * wr.numfigures + 4 ;
        size = wr.shapepos + 9 * wr.numshapes ;
      }
      // The buffer is sized once. Later writes stay inside it only while writeShape emits exactly
      // the points, figures and shapes that countShape counted.
      wr.buffer = new DRAROVEL_Bytes( size ) ;
      try {
        if( ( wr.numpoints == 1 ) && ( _shp.ShapeType == DRAROVEL_ShapeType.Point ) ) {
          wr.buffer.WriteInt32( 0, srid ) ;
          wr.buffer.WriteByte( 4, 1 ) ; //version
          wr.buffer.WriteByte( 5, wr.props ) ; //flags

          point = _shp.GetPoint3D( 0, 0 ) ;
          // In reverse mode X goes to the second slot and Y to the first, which mirrors readPoint.
          if( wr._reverse ) {
            writeSecond( ref wr, 0, point.X ) ;
            writeFirst( ref wr, 0, point.Y ) ;
          }
          else {
            writeFirst( ref wr, 0, point.X ) ;
            writeSecond( ref wr, 0, point.Y ) ;
          }
          writeZM( ref wr, 0, point.Z, point.M ) ;
        }
        else if( ( wr.numpoints == 2 ) && ( _shp.ShapeType == DRAROVEL_ShapeType.Arc ) ) {
          wr.buffer.WriteInt32( 0, srid ) ;
          wr.buffer.WriteByte( 4, 1 ) ; //version
          wr.buffer.WriteByte( 5, wr.props ) ; //flags

          point = _shp.GetPoint3D( 0, 0 ) ;
          if( wr._reverse ) {
            writeSecond( ref wr, 0, point.X ) ;
            writeFirst( ref wr, 0, point.Y ) ;
          }
          else {
            writeFirst( ref wr, 0, point.X ) ;
            writeSecond( ref wr, 0, point.Y ) ;
          }
          writeZM( ref wr, 0, point.Z, point.M ) ;
          point = _shp.GetPoint3D( 0, 1 ) ;
          if( wr._reverse ) {
            writeSecond( ref wr, 1, point.X ) ;
            writeFirst( ref wr, 1, point.Y ) ;
          }
          else {
            writeFirst( ref wr, 1, point.X ) ;
            writeSecond( ref wr, 1, point.Y ) ;
          }
          writeZM( ref wr, 1, point.Z, point.M ) ;
        }
        else {
          wr.props = (byte)( wr.props | 4 ) ;
          wr.buffer.WriteInt32( 0, srid ) ;
          wr.buffer.WriteByte( 4, 1 ) ; //version
          wr.buffer.WriteByte( 5, wr.props ) ; //flags

          // point count
          wr.buffer.WriteInt32( wr.pointpos - 4, wr.numpoints ) ;
          // figure count
          wr.buffer.WriteInt32( wr.figurepos - 4, wr.numfigures ) ;
          // shape count
          wr.buffer.WriteInt32( wr.shapepos - 4, wr.numshapes ) ;

          // The root is written with parent uint.MaxValue, which becomes -1 when writeShape casts
          // it to int. This matches the root check in parseSqlBuffer.
          writeShape( ref wr, _shp, uint.MaxValue ) ;
        }
        // The output array is created through VarArrayCreate with bounds 0 to size - 1, then
        // viewed as byte[] so the buffer can be copied into it.
        _mso = LorlaRel.RTL.__Global.VarArrayCreate( new int[2] { 0, size - 1 }, 5 ) ;
        arr = _mso as byte[] ;
        wr.buffer.CopyTo( arr, 0, 0, size ) ;
      }
      finally {
        // The temporary buffer is released in finally, so it is freed even when a write throws.
        object tmp = wr.buffer ; LorlaRel.RTL.__Global.FreeObject( ref tmp ) ; wr.buffer = (DRAROVEL_Bytes)tmp ;
      }
    }

    /// <summary>
    /// Marks each ring of a polygon as 0 (outer) or 1 (hole) in _parts, and sets _multiparts when
    /// more than one outer ring is found. Rings are treated as grouped, each outer ring followed by
    /// the rings inside it. A null or empty shape leaves _parts null. Example: for rings A, B and
    /// C, where B lies in A and C does not, the outer count is 2, parts become 0, 1, 0 and
    /// _multiparts is true.
    /// </summary>
    internal static void detectPolygonParts( DRAROVEL_Shape _shape,
                                             ref byte[] _parts,
                                             ref bool   _multiparts
                                           ) {
      T_RingInfo ri ;
      uint       outer, inner, ring, i, k ;

      ri = new T_RingInfo() ;
      ri._shp = _shape ;
      outer = 0 ;
      inner = 0 ;
      _parts      = null ;
      _multiparts = false ;
      if( ri._shp == null ) {
        return ;
      }
      if( ri._shp.IsEmpty ) {
        return ;
      }

      ri.rings = (uint)( ri._shp.GetNumParts() ) ;
      int len = (int)ri.rings ;
      // Array.Resize on a null reference allocates a zeroed array, so any entry not set below
      // stays 0, which means outer.
      Array.Resize( ref _parts, len ) ;

      // A single ring is always outer, and no point tests are run.
      if( ri.rings == 1 ) {
        _parts[0] = 0 ;
        return ;
      }

      countOuterRings( ref ri, ref outer ) ;

      // With only one outer ring, every later ring is marked as a hole without a containment test,
      // and _multiparts stays false.
      if( outer == 1 ) {
        _parts[0] = 0 ;
        for( i = 1 ; i <= ri.rings - 1 ; i++ ) {
          _parts[i] = 1 ;
        }
        return ;
      }
      _multiparts = true ;

      ring = 0 ;
      // Walks the groups in order. Each outer ring is followed by the run of rings that
      // countInnerRings found inside it, and ring then jumps past that run to the next outer ring.
      for( k = 1 ; k <= outer ; k++ ) {
        countInnerRings( ref ri, ring, ref inner ) ;

        if( inner > 0 ) {
          uint last = ring + inner ;
          for( i = ring ; i <= last ; i++ ) {
            if( i == ring ) {
              _parts[i] = 0 ;
            }
            else if( isRingInside( ref ri, (int)ring, (int)i ) ) {
              _parts[i] = 1 ;
            }
          }
        }
        else {
          _parts[ring] = 0 ;
        }
        ring = ring + inner + 1 ;
      }
    }

    /// <summary>
    ///   Create Shape from a Microsoft SqlServer SqlGeometry Cell.
    /// </summary>
    /// <param name="_buf">
    ///   buffer array
    /// </param>
    /// <param name="_size">
    ///   buffer size
    /// </param>
    /// <returns>
    ///   Internal Shape representation of SqlServer.Geometry
    /// </returns>
    public static DRAROVEL_Shape GisCreateShapeFromSqlGeometry( byte[] _buf,
                                                            int    _size
                                                          ) {
      DRAROVEL_Shape res ;
      // The geometry variant reads coordinates in stored order, without swapping.
      res = parseSqlBuffer( _buf, _size, false ) ;
      return res ;
    }

    /// <summary>
    ///   Create Shape from a Microsoft Geography Cell.
    /// </summary>
    /// <param name="_buf">
    ///   buffer array
    /// </param>
    /// <param name="_size">
    ///   buffer size
    /// </param>
    /// <returns>
    ///   Internal Shape representation of SqlServer.Geography
    /// </returns>
    public static DRAROVEL_Shape GisCreateShapeFromSqlGeography( byte[] _buf,
                                                             int    _size
                                                           ) {
      DRAROVEL_Shape res ;
      // The geography variant reads with _reverse set, so the first stored value becomes Y and the
      // second X.
      res = parseSqlBuffer( _buf, _size, true ) ;
      return res ;
    }

    /// <summary>
    ///   Create a Microsoft SqlServer SqlGeometry Cell from Shape.
    /// </summary>
    /// <param name="_shp">
    ///   internal representation of geometry
    /// </param>
    /// <param name="_srid">
    ///   spatial reference id (SRID)
    /// </param>
    /// <param name="_mso">
    ///   generated Sql geometry object
    /// </param>
    public static void GisExportShapeToSqlGeometry( DRAROVEL_Shape _shp,
                                                    int       _srid,
                                                    ref object _mso
                                                  ) {
      // The export keeps X in the first slot and Y in the second.
      exportSqlBuffer( _shp, _srid,  false, ref _mso ) ;
    }

    /// <summary>
    ///   Create a Microsoft SqlServer Geography Cell from Shape.
    /// </summary>
    /// <param name="_shp">
    ///   internal representation of geometry
    /// </param>
    /// <param name="_srid">
    ///   spatial reference id (SRID)
    /// </param>
    /// <param name="_mso">
    ///   generated Msg geography object
    /// </param>
    public static void GisExportShapeToSqlGeography( DRAROVEL_Shape _shp,
                                                     int       _srid,
                                                     ref object _mso
                                                   ) {
      // The export sets _reverse, so Y is written first and polygon rings are written back to
      // front.
      exportSqlBuffer( _shp, _srid, true, ref _mso ) ;
    }

    /// <summary>
    ///   Create Shape from SDO_GEOMETRY.
    /// </summary>
    /// <param name="_shp">
    ///   shape representing SDO_GEOMETRY
    /// </param>
    /// <param name="_sdo">
    ///   SDO_GEOMETRY input record
    /// </param>
    public static void GisBuildShapeFromSdo( DRAROVEL_Shape _shp,
                                             DRAROVEL_SdoGeometry  _sdo
                                           ) {
      T_SdoReader rd ;

      rd = new T_SdoReader() ;
      rd._sdo = _sdo ;
      rd._shp = _shp ;
      // verticeid holds 30 indexes into the eight-entry box array used by the 3D rectangle case of
      // buildSdoElement, consumed five per part.
      rd.verticeid = new byte[] {
        0, 3, 2, 1, 0, 0,
        5, 4, 3, 0, 6, 5,
        4, 7, 6, 1, 6, 7,
        2, 1, 0, 1, 6, 5,
        0, 2, 7, 4, 3, 2 } ;

      // A null record or a null target shape returns without any change.
      if( rd._sdo == null ) {
        return ;
      }
      if( rd._shp == null ) {
        return ;
      }
      // A record carrying its own point fills a Point target directly. Every other combination
      // goes through the element-info walk, including a point record whose target is not a Point.
      if( rd._sdo.HasPoint && ( rd._shp.ShapeType == DRAROVEL_ShapeType.Point ) ) {
        rd._shp.Lock( DRAROVEL_Lock.Internal ) ;
        rd._shp.AddPart() ;
        rd._shp.AddPoint3D( rd._sdo.Point ) ;
        rd._shp.Unlock() ;
      } else {
        buildSdoShape( ref rd, rd._sdo.GType ) ;
      }
    }

    /// <summary>
    /// The raw readers take absolute offsets into _buf and never consult _size, so bounds depend on
    /// the checks in parseSqlBuffer and on array bounds.
    /// </summary>
    internal static byte readByte( ref T_SqlReader _rd, int _pos ) {
      byte res = _rd._buf[_pos] ;
      return res ;
    }

    internal static int readInt32( ref T_SqlReader _rd, int _pos ) {
      // BitConverter reads in the machine's byte order, and an offset too close to the end of the
      // array throws instead of returning a value.
      int res = BitConverter.ToInt32( _rd._buf, _pos ) ;
      return res ;
    }

    internal static uint readUInt32( ref T_SqlReader _rd, int _pos ) {
      uint res = BitConverter.ToUInt32( _rd._buf, _pos ) ;
      return res ;
    }

    internal static double readDouble( ref T_SqlReader _rd, int _pos ) {
      double res = BitConverter.ToDouble( _rd._buf, _pos ) ;
      return res ;
    }

    /// <summary>
    /// Point i's two stored doubles sit at pointpos + 16 * i and 8 bytes later. Example: with
    /// pointpos 10, point 2 is read at 42 and 50.
    /// </summary>
    internal static double pointFirst( ref T_SqlReader _rd, int _point ) {
      double res = readDouble( ref _rd, _rd.pointpos + _rd.pointsize * _point ) ;
      return res ;
    }

    internal static double pointSecond( ref T_SqlReader _rd, int _point ) {
      double res = readDouble( ref _rd, _rd.pointpos + _rd.pointsize * _point + 8 ) ;
      return res ;
    }

    /// <summary>
    /// Z and M are parallel arrays of 8-byte values, one per point, indexed by the same point
    /// number as the XY pair.
    /// </summary>
    internal static double pointZ( ref T_SqlReader _rd, int _point ) {
      double res = readDouble( ref _rd, _rd.zvaluepos + 8 * _point ) ;
      return res ;
    }

    internal static double pointM( ref T_SqlReader _rd, int _point ) {
      double res = readDouble( ref _rd, _rd.mvaluepos + 8 * _point ) ;
      return res ;
    }

    /// <summary>
    /// Shape entry i starts at shapepos + 9 * i, with the parent at +0, the first figure at +4 and
    /// the type at +8.
    /// </summary>
    internal static int shapeParent( ref T_SqlReader _rd, int _shape ) {
      int res = readInt32( ref _rd, _rd.shapepos + _shape * 9 ) ;
      return res ;
    }

    internal static int shapeFigure( ref T_SqlReader _rd, int _shape ) {
      int res = readInt32( ref _rd, _rd.shapepos + _shape * 9 + 4 ) ;
      // The range check accepts -1 and numfigures, so callers compare the result with numfigures
      // before treating it as a real figure.
      if( ( res < -1 ) || ( res > _rd.numfigures ) ) {
        throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_GEOMETRY ), "", 0 ) ;
      }
      return res ;
    }

    internal static byte shapeType( ref T_SqlReader _rd, int _shape ) {
      byte res = readByte( ref _rd, _rd.shapepos + _shape * 9 + 8 ) ;
      return res ;
    }

    /// <summary>
    /// A shape's figures run up to the next shape's first figure, or up to numfigures for the last
    /// shape. Example: shapes starting at figures 0, 2 and 3 leave shape 1 with only figure 2.
    /// </summary>
    internal static int nextShapeFigure( ref T_SqlReader _rd, int _shape ) {
      int res ;
      if( _shape + 1 < _rd.numshapes ) {
        res = shapeFigure( ref _rd, _shape + 1 ) ;
      } else {
        res = _rd.numfigures ;
      }
      return res ;
    }

    /// <summary>
    /// Figure entry f starts at figurepos + 5 * f with its attribute byte, followed by its 4-byte
    /// first-point index.
    /// </summary>
    internal static int figureAttribute( ref T_SqlReader _rd, int _figure ) {
      int res = readByte( ref _rd, _rd.figurepos + _figure * 5 ) ;
      return res ;
    }

    /// <summary>
    /// Holds one type byte per segment, starting at segpos.
    /// </summary>
    internal static int segmentType( ref T_SqlReader _rd, int _segment ) {
      int res = readByte( ref _rd, _rd.segpos + _segment ) ;
      return res ;
    }

    internal static int figurePoint( ref T_SqlReader _rd, int _figure ) {
      int res = readInt32( ref _rd, _rd.figurepos + _figure * 5 + 1 ) ;
      // numpoints itself is accepted, because it serves as the empty end bound.
      if( ( res < 0 ) || ( res > _rd.numpoints ) ) {
        throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_GEOMETRY ), "", 0 ) ;
      }
      return res ;
    }

    /// <summary>
    /// A figure's points end where the next figure's begin, or at numpoints for the last figure.
    /// Example: with 7 points and figures starting at points 0 and 4, figure 0 gets points 0 to 3
    /// and figure 1 gets points 4 to 6.
    /// </summary>
    internal static int nextFigurePoint( ref T_SqlReader _rd, int _figure ) {
      int res ;
      if( _figure + 1 < _rd.numfigures ) {
        res = figurePoint( ref _rd, _figure + 1 ) ;
      } else {
        res = _rd.numpoints ;
      }
      return res ;
    }

    /// <summary>
    /// In reverse mode the second stored value is passed as X and the first as Y.
    /// </summary>
    internal static DRAROVEL_Point readPoint( ref T_SqlReader _rd, int _point ) {
      DRAROVEL_Point res ;
      if( _rd._reverse ) {
        res = __Global.GisPoint( pointSecond( ref _rd, _point ), pointFirst( ref _rd, _point ) ) ;
      } else {
        res = __Global.GisPoint( pointFirst( ref _rd, _point ), pointSecond( ref _rd, _point ) ) ;
      }
      return res ;
    }

    /// <summary>
    /// Applies the same swap as readPoint, then attaches Z and M from their arrays. A missing Z or
    /// M is filled with 0.
    /// </summary>
    internal static DRAROVEL_Point3D readPoint3D( ref T_SqlReader _rd, int _point ) {
      double x, y ;
      if( _rd._reverse ) {
        x = pointSecond( ref _rd, _point ) ;
        y = pointFirst( ref _rd, _point ) ;
      } else {
        x = pointFirst( ref _rd, _point ) ;
        y = pointSecond( ref _rd, _point ) ;
      }
      DRAROVEL_Point3D res = new DRAROVEL_Point3D() ;
      if( ( _rd.hasz ) && ( _rd.hasm ) ) {
        res = __Global.GisPoint3D( x, y, pointZ( ref _rd, _point ), pointM( ref _rd, _point ) ) ;
      } else if( ( _rd.hasz ) && ( !_rd.hasm ) ) {
        res = __Global.GisPoint3D( x, y, pointZ( ref _rd, _point ), 0 ) ;
      } else if( ( !_rd.hasz ) && ( _rd.hasm ) ) {
        res = __Global.GisPoint3D( x, y, 0, pointM( ref _rd, _point ) ) ;
      }
      return res ;
    }

    /// <summary>
    /// Returns null when the shape's figure is the numfigures end marker or its point index equals
    /// numpoints. Otherwise only the figure's first point is read.
    /// </summary>
    internal static DRAROVEL_Shape readPointShape( ref T_SqlReader _rd, int _shape ) {
      int        fig, pt ;
      DRAROVEL_Shape res = null ;

      fig = shapeFigure( ref _rd, _shape ) ;
      if( fig < _rd.numfigures ) {
        pt = figurePoint( ref _rd, fig ) ;
        if( pt < _rd.numpoints ) {
          res = new DRAROVEL_ShapePoint( null, null, false, -1, null, _rd.dim ) ;
          try {
            res.Lock( DRAROVEL_Lock.Internal ) ;
            res.AddPart() ;
            if( _rd.is3d ) {
              res.AddPoint3D( readPoint3D( ref _rd, pt ) ) ;
            } else {
              res.AddPoint( readPoint( ref _rd, pt ) ) ;
            }
          }
          finally {
            res.Unlock() ;
          }
        }
      }
      return res ;
    }

    /// <summary>
    /// Collects the points of every direct child with type 1 into a single part. Children of other
    /// types and deeper descendants are skipped, and only entries after _shape are scanned.
    /// </summary>
    internal static DRAROVEL_Shape readMultiPoint( ref T_SqlReader _rd, int _shape ) {
      int fig, pt, last, i ;
      DRAROVEL_Shape res = new DRAROVEL_ShapeMultiPoint( null, null, false, -1, null, _rd.dim ) ;
      try {
        res.Lock( DRAROVEL_Lock.Internal ) ;
        res.AddPart() ;
        for( i = _shape + 1 ; i < _rd.numshapes ; i++ ) {
          if( ( shapeParent( ref _rd, i ) == _shape ) && ( shapeType( ref _rd, i ) == 1 ) ) {
            fig  = shapeFigure( ref _rd, i ) ;
            last = nextFigurePoint( ref _rd, fig ) ;
            for( pt = figurePoint( ref _rd, fig ) ; pt < last ; pt++ ) {
              if( _rd.is3d ) {
                res.AddPoint3D( readPoint3D( ref _rd, pt ) ) ;
              } else {
                res.AddPoint( readPoint( ref _rd, pt ) ) ;
              }
            }
          }
        }
      }
      finally {
        res.Unlock() ;
      }
      return res ;
    }

    /// <summary>
    /// A _figure above 0 selects that figure directly, as readCurvePolygon does; otherwise the
    /// shape's first figure is used. Passing 0 therefore also falls back to shapeFigure.
    /// </summary>
    internal static DRAROVEL_Shape readLineString( ref T_SqlReader _rd, int _shape, int _figure = -1 ) {
      int fig ;
      if( _figure > 0 ) {
        fig = _figure ;
      } else {
        fig = shapeFigure( ref _rd, _shape ) ;
      }
      int pt, last ;
      DRAROVEL_Shape res = new DRAROVEL_ShapeArc( null, null, false, -1, null, _rd.dim ) ;
      try {
        res.Lock( DRAROVEL_Lock.Internal ) ;
        res.AddPart() ;
        last = nextFigurePoint( ref _rd, fig ) ;
        for( pt = figurePoint( ref _rd, fig ) ; pt < last ; pt++ ) {
          if( _rd.is3d ) {
            res.AddPoint3D( readPoint3D( ref _rd, pt ) ) ;
          } else {
            res.AddPoint( readPoint( ref _rd, pt ) ) ;
          }
        }
      }
      finally {
        res.Unlock() ;
      }
      return res ;
    }

    /// <summary>
    /// Each direct LineString child becomes one part of a single Arc shape, built from that child's
    /// first figure only.
    /// </summary>
    internal static DRAROVEL_Shape readMultiLineString( ref T_SqlReader _rd, int _shape ) {
      int fig, pt, last, i ;
      DRAROVEL_Shape res = new DRAROVEL_ShapeArc( null, null, false, -1, null, _rd.dim ) ;
      try {
        res.Lock( DRAROVEL_Lock.Internal ) ;
        for( i = _shape + 1 ; i < _rd.numshapes ; i++ ) {
          if( ( shapeParent( ref _rd, i ) == _shape ) && ( shapeType( ref _rd, i ) == 2 ) ) {
            res.AddPart() ;
            fig  = shapeFigure( ref _rd, i ) ;
            last = nextFigurePoint( ref _rd, fig ) ;
            for( pt = figurePoint( ref _rd, fig ) ; pt < last ; pt++ ) {
              if( _rd.is3d ) {
                res.AddPoint3D( readPoint3D( ref _rd, pt ) ) ;
              } else {
                res.AddPoint( readPoint( ref _rd, pt ) ) ;
              }
            }
          }
        }
      }
      finally {
        res.Unlock() ;
      }
      return res ;
    }

    /// <summary>
    /// Every figure of the shape becomes one part, in table order. No part types are set on the
    /// result.
    /// </summary>
    internal static DRAROVEL_Shape readPolygon( ref T_SqlReader _rd, int _shape ) {
      int fig, pt, last, lastfig ;
      DRAROVEL_Shape res = new DRAROVEL_ShapePolygon( null, null, false, -1, null, _rd.dim ) ;
      try {
        res.Lock( DRAROVEL_Lock.Internal ) ;
        lastfig = nextShapeFigure( ref _rd, _shape ) ;
        for( fig = shapeFigure( ref _rd, _shape ) ; fig < lastfig ; fig++ ) {
          res.AddPart() ;
          last = nextFigurePoint( ref _rd, fig ) ;
          for( pt = figurePoint( ref _rd, fig ) ; pt < last ; pt++ ) {
            if( _rd.is3d ) {
              res.AddPoint3D( readPoint3D( ref _rd, pt ) ) ;
            } else {
              res.AddPoint( readPoint( ref _rd, pt ) ) ;
            }
          }
        }
      }
      finally {
        res.Unlock() ;
      }
      return res ;
    }

    /// <summary>
    /// The rings of all direct Polygon children are appended as parts of one polygon shape, in
    /// table order, with no marker between children.
    /// </summary>
    internal static DRAROVEL_Shape readMultiPolygon( ref T_SqlReader _rd, int _shape ) {
      int fig, pt, last, lastfig, i ;
      DRAROVEL_Shape res = new DRAROVEL_ShapePolygon( null, null, false, -1, null, _rd.dim ) ;
      try {
        res.Lock( DRAROVEL_Lock.Internal ) ;
        for( i = _shape + 1 ; i < _rd.numshapes ; i++ ) {
          if( ( shapeParent( ref _rd, i ) == _shape ) && ( shapeType( ref _rd, i ) == 3 ) ) {
            lastfig = nextShapeFigure( ref _rd, i ) ;
            for( fig = shapeFigure( ref _rd, i ) ; fig < lastfig ; fig++ ) {
              res.AddPart() ;
              last = nextFigurePoint( ref _rd, fig ) ;
              for( pt = figurePoint( ref _rd, fig ) ; pt < last ; pt++ ) {
                if( _rd.is3d ) {
                  res.AddPoint3D( readPoint3D( ref _rd, pt ) ) ;
                } else {
                  res.AddPoint( readPoint( ref _rd, pt ) ) ;
                }
              }
            }
          }
        }
      }
      finally {
        res.Unlock() ;
      }
      return res ;
    }

    /// <summary>
    /// Points are taken in overlapping triples of start, middle and end, stepping by 2 so that each
    /// arc's end starts the next one. Example: 5 points give arcs 0-1-2 and 2-3-4. When
    /// GisArcFrom3Points reports failure, only the two end points are added.
    /// </summary>
    internal static DRAROVEL_Shape readCircularString( ref T_SqlReader _rd, int _shape, int _figure = -1 ) {
      int          fig, pt, last ;
      double       radius = 0 ;
      double       start  = 0 ;
      double       stop   = 0 ;
      DRAROVEL_Point   p1, p2, p3 ;
      DRAROVEL_Point   center   = new DRAROVEL_Point() ;
      DRAROVEL_Point3D p1_3d, p2_3d, p3_3d ;
      DRAROVEL_Point3D center3d = new DRAROVEL_Point3D() ;

      if( _figure > 0 ) {
        fig = _figure ;
      } else {
        fig = shapeFigure( ref _rd, _shape ) ;
      }
      DRAROVEL_Shape res = new DRAROVEL_ShapeArc( null, null, false, -1, null, _rd.dim ) ;
      try {
        res.Lock( DRAROVEL_Lock.Internal ) ;
        res.AddPart() ;
        last = nextFigurePoint( ref _rd, fig ) ;
        for( pt = figurePoint( ref _rd, fig ) ; pt < last - 2 ; pt += 2 ) {
          if( _rd.is3d ) {
            p1_3d = readPoint3D( ref _rd, pt ) ;
            p2_3d = readPoint3D( ref _rd, pt + 1 ) ;
            p3_3d = readPoint3D( ref _rd, pt + 2 ) ;
            if( DRAROVEL_GeometryFactory.GisArcFrom3Points3D( p1_3d, p2_3d, p3_3d, ref center3d, ref radius, ref start, ref stop ) ) {
              res.StrokeArc( center3d, radius, radius, start, stop, 0, 45 ) ;
            } else {
              res.AddPoint3D( p1_3d ) ;
              res.AddPoint3D( p3_3d ) ;
            }
          } else {
            p1 = readPoint( ref _rd, pt ) ;
            p2 = readPoint( ref _rd, pt + 1 ) ;
            p3 = readPoint( ref _rd, pt + 2 ) ;
            if( DRAROVEL_GeometryFactory.GisArcFrom3Points( p1, p2, p3, ref center, ref radius, ref start, ref stop ) ) {
              res.StrokeArc( __Global.GisPoint3DFrom2D( center ), radius, radius, start, stop, 0, 45 ) ;
            } else {
              res.AddPoint( p1 ) ;
              res.AddPoint( p3 ) ;
            }
          }
        }
      }
      finally {
        res.Unlock() ;
      }
      return res ;
    }

    /// <summary>
    /// Walks the segment table from the shared isegment. Types 0 and 2 take two points and types 1
    /// and 3 take three. pt advances only to the segment's last point, so that point is read again
    /// as the next segment's start. Example: points 0 to 3 with a line then an arc read 0-1, then
    /// 1-2-3.
    /// </summary>
    internal static DRAROVEL_Shape readCompoundCurve( ref T_SqlReader _rd, int _shape, int _figure = -1 ) {
      int          fig, pt, last ;
      double       radius = 0 ;
      double       start  = 0 ;
      double       stop   = 0 ;
      DRAROVEL_Point   p1, p2, p3 ;
      DRAROVEL_Point   center   = new DRAROVEL_Point() ;
      DRAROVEL_Point3D p1_3d, p2_3d, p3_3d ;
      DRAROVEL_Point3D center3d = new DRAROVEL_Point3D() ;

      if( _figure > 0 ) {
        fig = _figure ;
      } else {
        fig = shapeFigure( ref _rd, _shape ) ;
      }
      DRAROVEL_Shape res = new DRAROVEL_ShapeArc( null, null, false, -1, null, _rd.dim ) ;
      try {
        res.Lock( DRAROVEL_Lock.Internal ) ;
        res.AddPart() ;
        last = nextFigurePoint( ref _rd, fig ) ;
        pt   = figurePoint( ref _rd, fig ) ;
        // The loop stops at the figure's last point or when segments run out. A segment of another
        // type advances isegment without moving pt.
        while( ( _rd.isegment < _rd.numseg ) && ( pt < last ) ) {
          switch( segmentType( ref _rd, _rd.isegment ) ) {
            case 0 :
            case 2 :
              // straight segment
              if( _rd.is3d ) {
                p1_3d = readPoint3D( ref _rd, pt ) ;
                pt++ ;
                p2_3d = readPoint3D( ref _rd, pt ) ;
                res.AddPoint3D( p1_3d ) ;
                res.AddPoint3D( p2_3d ) ;
              } else {
                p1 = readPoint( ref _rd, pt ) ;
                pt++ ;
                p2 = readPoint( ref _rd, pt ) ;
                res.AddPoint( p1 ) ;
                res.AddPoint( p2 ) ;
              }
              break ;
            case 1 :
            case 3 :
              // arc segment
              if( _rd.is3d ) {
                p1_3d = readPoint3D( ref _rd, pt ) ;
                pt++ ;
                p2_3d = readPoint3D( ref _rd, pt ) ;
                pt++ ;
                p3_3d = readPoint3D( ref _rd, pt ) ;
                if( DRAROVEL_GeometryFactory.GisArcFrom3Points3D( p1_3d, p2_3d, p3_3d, ref center3d, ref radius, ref start, ref stop ) ) {
                  res.StrokeArc( center3d, radius, radius, start, stop, 0, 45 ) ;
                } else {
                  res.AddPoint3D( p1_3d ) ;
                  res.AddPoint3D( p3_3d ) ;
                }
              } else {
                p1 = readPoint( ref _rd, pt ) ;
                pt++ ;
                p2 = readPoint( ref _rd, pt ) ;
                pt++ ;
                p3 = readPoint( ref _rd, pt ) ;
                if( DRAROVEL_GeometryFactory.GisArcFrom3Points( p1, p2, p3, ref center, ref radius, ref start, ref stop ) ) {
                  res.StrokeArc( __Global.GisPoint3DFrom2D( center ), radius, radius, start, stop, 0, 45 ) ;
                } else {
                  res.AddPoint( p1 ) ;
                  res.AddPoint( p3 ) ;
                }
              }
              break ;
          }
          _rd.isegment++ ;
        }
      }
      finally {
        res.Unlock() ;
      }
      return res ;
    }

    /// <summary>
    /// Each figure becomes one ring, chosen by its attribute byte: 1 straight, 2 circular, 3
    /// compound. The ring is built as a temporary shape whose points are copied into a fresh part
    /// of the polygon before it is freed.
    /// </summary>
    internal static DRAROVEL_Shape readCurvePolygon( ref T_SqlReader _rd, int _shape ) {
      int        fig, lastfig ;
      int        ip, ipt ;
      DRAROVEL_Shape part = null ;
      DRAROVEL_Shape res  = new DRAROVEL_ShapePolygon( null, null, false, -1, null, _rd.dim ) ;
      try {
        res.Lock( DRAROVEL_Lock.Internal ) ;
        lastfig = nextShapeFigure( ref _rd, _shape ) ;
        for( fig = shapeFigure( ref _rd, _shape ) ; fig < lastfig ; fig++ ) {
          res.AddPart() ;
          switch( figureAttribute( ref _rd, fig ) ) {
            case 1 :
              part = readLineString( ref _rd, _shape, fig ) ;
              break ;
            case 2 :
              part = readCircularString( ref _rd, _shape, fig ) ;
              break ;
            case 3 :
              part = readCompoundCurve( ref _rd, _shape, fig ) ;
              break ;
          }
          // Every part of the temporary ring is flattened into the single part just added for this
          // figure.
          int numparts = part.GetNumParts() ;
          for( ip = 0 ; ip < numparts ; ip++ ) {
            int partsize = part.GetPartSize( ip ) ;
            for( ipt = 0 ; ipt < partsize ; ipt++ ) {
              res.AddPoint3D( part.GetPoint3D( ip, ipt ) ) ;
            }
          }
          object tmp = part ; LorlaRel.RTL.__Global.FreeObject( ref tmp ) ; part = (DRAROVEL_Shape)tmp ;
        }
      }
      finally {
        res.Unlock() ;
      }
      return res ;
    }

    internal static DRAROVEL_Shape readFullGlobe( ref T_SqlReader _rd, int _shape ) {
      DRAROVEL_Shape res = null ;
      return res ;
    }

    /// <summary>
    /// Builds a complex shape from every direct child, recursing for nested collections. Children
    /// whose reader returns null, and children of unknown type, are left out instead of failing the
    /// whole collection.
    /// </summary>
    internal static DRAROVEL_Shape readCollection( ref T_SqlReader _rd, int _shape ) {
      int        i ;
      DRAROVEL_Shape child ;
      DRAROVEL_Shape res = new DRAROVEL_ShapeComplex( null, null, false, -1, null, _rd.dim ) ;
      try {
        res.Lock( DRAROVEL_Lock.Internal ) ;
        for( i = _shape + 1 ; i < _rd.numshapes ; i++ ) {
          // Only direct children are read here; grandchildren are handled inside the child
          // readers, such as readMultiPoint and nested readCollection.
          if( shapeParent( ref _rd, i ) == _shape ) {
            switch( shapeType( ref _rd, i ) ) {
              case 1 :
                child = readPointShape( ref _rd, i ) ;
                break ;
              case 2 :
                child = readLineString( ref _rd, i, -1 ) ;
                break ;
              case 3 :
                child = readPolygon( ref _rd, i ) ;
                break ;
              case 4 :
                child = readMultiPoint( ref _rd, i ) ;
                break ;
              case 5 :
                child = readMultiLineString( ref _rd, i ) ;
                break ;
              case 6 :
                child = readMultiPolygon( ref _rd, i ) ;
                break ;
              case 7 :
                child = readCollection( ref _rd, i ) ;
                break ;
              case 8 :
                child = readCircularString( ref _rd, i, -1 ) ;
                break ;
              case 9 :
                child = readCompoundCurve( ref _rd, i, -1 ) ;
                break ;
              case 10 :
                child = readCurvePolygon( ref _rd, i ) ;
                break ;
              case 11 :
                child = readFullGlobe( ref _rd, i ) ;
                break ;
              default :
                child = null ;
                break ;
            }
            if( child != null ) {
              ( res as DRAROVEL_ShapeComplex ).AddShape( child ) ;
            }
          }
        }
      }
      finally {
        res.Unlock() ;
      }
      return res ;
    }

    /// <summary>
    /// First export pass. Adds the points, figures and child shape entries a shape will need; the
    /// shape's own entry is counted by its caller. MultiPoint adds one figure and one child per
    /// point. Arc adds one figure per part and children only when there are several parts. Polygon
    /// adds one figure per ring. Complex recurses and adds one entry per child. Other types add
    /// nothing.
    /// </summary>
    internal static void countShape( ref T_SqlWriter _wr, DRAROVEL_Shape _shp ) {
      int i, cnt, outer ;

      switch( _shp.ShapeType ) {
        case DRAROVEL_ShapeType.Point :
          _wr.numfigures++ ;
          _wr.numpoints++ ;
          break ;
        case DRAROVEL_ShapeType.MultiPoint :
          _wr.numfigures += _shp.GetNumPoints() ;
          _wr.numpoints  += _shp.GetNumPoints() ;
          _wr.numshapes  += _shp.GetNumPoints() ;
          break ;
        case DRAROVEL_ShapeType.Arc :
          _wr.numfigures += _shp.GetNumParts() ;
          _wr.numpoints  += _shp.GetNumPoints() ;
          if( _shp.GetNumParts() > 1 ) {
            _wr.numshapes += _shp.GetNumParts() ;
          }
          break ;
        case DRAROVEL_ShapeType.Polygon :
        case DRAROVEL_ShapeType.MultiPatch :
          _wr.numfigures += _shp.GetNumParts() ;
          _wr.numpoints  += _shp.GetNumPoints() ;
          _wr.parts = null ;
          // The ring analysis is stored in the writer for counting; writeShape repeats it for the
          // polygon it writes.
          detectPolygonParts( _shp, ref _wr.parts, ref _wr.ismultipoly ) ;
          // Only a multipolygon gets child entries, one Polygon per outer ring. Example: parts 0,
          // 1, 0 add two entries under the MultiPolygon root.
          if( _wr.ismultipoly ) {
            outer = 0 ;
            if( _wr.parts != null ) {
              cnt = _wr.parts.Length ;
            } else {
              cnt = 0 ;
            }
            for( i = 0 ; i < cnt ; i++ ) {
              if( _wr.parts[i] == 0 ) {
                outer++ ;
              }
            }
            _wr.numshapes += outer ;
          }
          break ;
        case DRAROVEL_ShapeType.Complex :
          cnt = ( _shp as DRAROVEL_ShapeComplex ).ShapesCount ;
          for( i = 0 ; i < cnt ; i++ ) {
            countShape( ref _wr, ( _shp as DRAROVEL_ShapeComplex ).GetShape( i ) ) ;
            _wr.numshapes++ ;
          }
          break ;
        default :
          break ;
      }
    }

    /// <summary>
    /// Writer-side offsets mirror the reader layout: 9-byte shape entries and 5-byte figure
    /// entries, both located from the offsets chosen in exportSqlBuffer.
    /// </summary>
    internal static int shapeParentPos( ref T_SqlWriter _wr, int _shape ) {
      int res = _wr.shapepos + _shape * 9 ;
      return res ;
    }

    internal static int shapeFigurePos( ref T_SqlWriter _wr, int _shape ) {
      int res = _wr.shapepos + _shape * 9 + 4 ;
      return res ;
    }

    internal static int shapeTypePos( ref T_SqlWriter _wr, int _shape ) {
      int res = _wr.shapepos + _shape * 9 + 8 ;
      return res ;
    }

    internal static int figureAttributePos( ref T_SqlWriter _wr, int _figure ) {
      int res = _wr.figurepos + _figure * 5 ;
      return res ;
    }

    internal static int figurePointPos( ref T_SqlWriter _wr, int _figure ) {
      int res = _wr.figurepos + _figure * 5 + 1 ;
      return res ;
    }

    internal static void writeFirst( ref T_SqlWriter _wr, int _point, double _val ) {
      // XY pairs occupy 16-byte slots starting at pointpos.
      _wr.buffer.WriteDouble( _wr.pointpos + 16 * _point, _val ) ;
    }

    internal static void writeSecond( ref T_SqlWriter _wr, int _point, double _val ) {
      _wr.buffer.WriteDouble( _wr.pointpos + 16 * _point + 8, _val ) ;
    }

    /// <summary>
    /// Z values follow all XY pairs, so Z for point p sits at pointpos + 16 * numpoints + 8 * p,
    /// and numpoints must already hold the final count. Example: with 3 points starting at 10, Z of
    /// point 1 is at 66.
    /// </summary>
    internal static void writeZ( ref T_SqlWriter _wr, int _point, double _val ) {
      _wr.buffer.WriteDouble( _wr.pointpos + 16 * _wr.numpoints + 8 * _point, _val ) ;
    }

    internal static void writeM( ref T_SqlWriter _wr, int _point, double _val ) {
      // M for point p sits past the Z array at pointpos + 24 * numpoints + 8 * p. Example: with 3
      // points starting at 10, M of point 0 is at 82.
      _wr.buffer.WriteDouble( _wr.pointpos + 24 * _wr.numpoints + 8 * _point, _val ) ;
    }

    internal static void writeZM( ref T_SqlWriter _wr, int _point, double _z, double _m ) {
      // Flag bit 1 marks Z and bit 2 marks M, as set from the shape's dimension in
      // exportSqlBuffer. With neither bit set, nothing is written.
      if( ( ( _wr.props & 1 ) == 1 ) && ( ( _wr.props & 2 ) == 2 ) ) {
        writeZ( ref _wr, _point, _z ) ;
        writeM( ref _wr, _point, _m ) ;
      } else if( ( _wr.props & 1 ) == 1 ) {
        writeZ( ref _wr, _point, _z ) ;
      } else if( ( _wr.props & 2 ) == 2 ) {
        // only M values follow the points
        writeZ( ref _wr, _point, _m ) ;
      }
    }

    /// <summary>
    /// Writes at the current ipoint slot and then advances it, so points are laid out in call order
    /// across every figure and shape.
    /// </summary>
    internal static void writePoint( ref T_SqlWriter _wr, DRAROVEL_Point3D _ptg ) {
      if( _wr._reverse ) {
        writeSecond( ref _wr, _wr.ipoint, _ptg.X ) ;
        writeFirst( ref _wr, _wr.ipoint, _ptg.Y ) ;
        writeZM( ref _wr, _wr.ipoint, _ptg.Z, _ptg.M ) ;
      } else {
        writeFirst( ref _wr, _wr.ipoint, _ptg.X ) ;
        writeSecond( ref _wr, _wr.ipoint, _ptg.Y ) ;
        writeZM( ref _wr, _wr.ipoint, _ptg.Z, _ptg.M ) ;
      }
      _wr.ipoint++ ;
    }

    internal static void writeShapePoint( ref T_SqlWriter _wr, DRAROVEL_Shape _shp, int _point ) {
      // Reads from part 0 only; for multipoints, _point indexes within that part.
      DRAROVEL_Point3D ptg = _shp.GetPoint3D( 0, _point ) ;
      writePoint( ref _wr, ptg ) ;
    }

    /// <summary>
    /// Records the figure with attribute 1 and its first point index before its points are written,
    /// then moves to the next figure slot.
    /// </summary>
    internal static void writeLineFigure( ref T_SqlWriter _wr, DRAROVEL_Shape _shp, int _part ) {
      int i, cnt ;
      _wr.buffer.WriteByte( figureAttributePos( ref _wr, _wr.ifigure ), 1 ) ;
      _wr.buffer.WriteInt32( figurePointPos( ref _wr, _wr.ifigure ), _wr.ipoint ) ;
      cnt = _shp.GetPartSize( _part ) ;
      for( i = 0 ; i < cnt ; i++ ) {
        writePoint( ref _wr, _shp.GetPoint3D( _part, i ) ) ;
      }
      _wr.ifigure++ ;
    }

    /// <summary>
    /// Writes rings _first to _last of _shp as consecutive figures starting at ifigure. The first
    /// ring gets the exterior attribute and the rest the interior one, and each figure records the
    /// point index where its ring begins.
    /// </summary>
    internal static void writeRingFigures( ref T_SqlWriter _wr,
                                           DRAROVEL_Shape      _shp,
                                           uint            _first,
                                           uint            _last,
                                           uint            _parent
                                         ) {
      int part, i ;
      int last = (int)_last ;
      for( part = (int)_first ; part <= last ; part++ ) {
        if( part == (int)_first ) {
          // exterior ring
          _wr.buffer.WriteByte( figureAttributePos( ref _wr, _wr.ifigure ), 2 ) ;
        } else {
          // interior ring
          _wr.buffer.WriteByte( figureAttributePos( ref _wr, _wr.ifigure ), 0 ) ;
        }
        _wr.buffer.WriteInt32( figurePointPos( ref _wr, _wr.ifigure ), _wr.ipoint ) ;
        // Reverse mode writes each ring's points back to front, on top of the X and Y swap in
        // writePoint. Ring order itself is unchanged.
        if( _wr._reverse ) {
          for( i = _shp.GetPartSize( part ) - 1 ; i >= 0 ; i-- ) {
            writePoint( ref _wr, _shp.GetPoint3D( part, i ) ) ;
          }
        } else {
          int cnt = _shp.GetPartSize( part ) ;
          for( i = 0 ; i < cnt ; i++ ) {
            writePoint( ref _wr, _shp.GetPoint3D( part, i ) ) ;
          }
        }
        _wr.ifigure++ ;
      }
    }

    /// <summary>
    /// Writes one Polygon child entry per outer ring found in _parts, each followed by its outer
    /// ring and holes as figures. Example: parts 0, 1, 0 give one polygon with rings 0 and 1 and
    /// another with ring 2.
    /// </summary>
    internal static void writeMultiPolygon( ref T_SqlWriter _wr,
                                            DRAROVEL_Shape      _shp,
                                            byte[]          _parts,
                                            uint            _parent
                                          ) {
      uint ring ;
      uint inner ;
      uint outer ;
      int  len ;
      int  i, k ;

      if( _parts != null ) {
        len = _parts.Length ;
      } else {
        len = 0 ;
      }
      outer = 0 ;
      for( i = 0 ; i < len ; i++ ) {
        if( _parts[i] == 0 ) {
          outer++ ;
        }
      }

      ring = 0 ;
      // inner counts the non-zero entries directly after the outer ring, so holes are expected to
      // follow their outer ring in part order.
      for( i = 1 ; i <= (int)outer ; i++ ) {
        inner = 0 ;
        k = 1 ;
        while( ( (int)ring + k < len ) && ( _parts[(int)ring + k] != 0 ) ) {
          inner++ ;
          k++ ;
        }
        // Each Polygon child points to the MultiPolygon entry through _parent and starts at the
        // current figure.
        _wr.buffer.WriteInt32( shapeParentPos( ref _wr, _wr.ishape ), (int)_parent ) ;
        _wr.buffer.WriteInt32( shapeFigurePos( ref _wr, _wr.ishape ), _wr.ifigure ) ;
        _wr.buffer.WriteByte( shapeTypePos( ref _wr, _wr.ishape ), 3 ) ;
        _wr.ishape++ ;
        writeRingFigures( ref _wr, _shp, ring, ring + inner, _parent ) ;
        ring = ring + inner + 1 ;
      }
    }

    /// <summary>
    /// Writes the entry for _shp at slot ishape with its parent and first figure, then its type
    /// byte and figures according to the shape kind, recursing for collections. Each branch
    /// advances ishape, ifigure and ipoint by the amounts that countShape counted.
    /// </summary>
    internal static void writeShape( ref T_SqlWriter _wr, DRAROVEL_Shape _shp, uint _parent ) {
      // The cast turns uint.MaxValue into -1 for the root entry.
      int parent = (int)_parent ;
      int i, cnt ;

      _wr.buffer.WriteInt32( shapeParentPos( ref _wr, _wr.ishape ), parent ) ;
      _wr.buffer.WriteInt32( shapeFigurePos( ref _wr, _wr.ishape ), _wr.ifigure ) ;
      // parent now holds this shape's own slot, so any children written below point back to it.
      parent = _wr.ishape ;

      switch( _shp.ShapeType ) {
        case DRAROVEL_ShapeType.Point :
          _wr.buffer.WriteByte( shapeTypePos( ref _wr, _wr.ishape ), 1 ) ;
          _wr.ishape++ ;
          _wr.buffer.WriteByte( figureAttributePos( ref _wr, _wr.ifigure ), 1 ) ;
          _wr.buffer.WriteInt32( figurePointPos( ref _wr, _wr.ifigure ), _wr.ipoint ) ;
          writeShapePoint( ref _wr, _shp, 0 ) ;
          _wr.ifigure++ ;
          break ;
        // The MultiPoint entry gets type 4, and each point gets a child entry of type 1 with its
        // own attribute-1 figure. After the loop, ishape moves past the last child.
        case DRAROVEL_ShapeType.MultiPoint :
          _wr.buffer.WriteByte( shapeTypePos( ref _wr, _wr.ishape ), 4 ) ;
          parent = _wr.ishape ;
          cnt = _shp.GetPartSize( 0 ) ;
          for( i = 0 ; i < cnt ; i++ ) {
            _wr.ishape++ ;
            _wr.buffer.WriteInt32( shapeParentPos( ref _wr, _wr.ishape ), parent ) ;
            _wr.buffer.WriteInt32( shapeFigurePos( ref _wr, _wr.ishape ), _wr.ifigure ) ;
            _wr.buffer.WriteByte( shapeTypePos( ref _wr, _wr.ishape ), 1 ) ;
            _wr.buffer.WriteByte( figureAttributePos( ref _wr, _wr.ifigure ), 1 ) ;
            _wr.buffer.WriteInt32( figurePointPos( ref _wr, _wr.ifigure ), _wr.ipoint ) ;
            writeShapePoint( ref _wr, _shp, i ) ;
            _wr.ifigure++ ;
          }
          _wr.ishape++ ;
          break ;
        // A single-part arc is written as a LineString (2). Several parts become a MultiLineString
        // (5) with one LineString child per part.
        case DRAROVEL_ShapeType.Arc :
          if( _shp.GetNumParts() == 1 ) {
            _wr.buffer.WriteByte( shapeTypePos( ref _wr, _wr.ishape ), 2 ) ;
            _wr.ishape++ ;
            writeLineFigure( ref _wr, _shp, 0 ) ;
          } else {
            _wr.buffer.WriteByte( shapeTypePos( ref _wr, _wr.ishape ), 5 ) ;
            parent = _wr.ishape ;
            cnt = _shp.GetNumParts() ;
            for( i = 0 ; i < cnt ; i++ ) {
              _wr.ishape++ ;
              _wr.buffer.WriteInt32( shapeParentPos( ref _wr, _wr.ishape ), parent ) ;
              _wr.buffer.WriteInt32( shapeFigurePos( ref _wr, _wr.ishape ), _wr.ifigure ) ;
              _wr.buffer.WriteByte( shapeTypePos( ref _wr, _wr.ishape ), 2 ) ;
              writeLineFigure( ref _wr, _shp, i ) ;
            }
            _wr.ishape++ ;
          }
          break ;
        case DRAROVEL_ShapeType.Polygon :
        case DRAROVEL_ShapeType.MultiPatch :
          // The ring analysis is repeated here for this polygon, so the counting and writing
          // paths see the same rings.
          detectPolygonParts( _shp, ref _wr.parts, ref _wr.ismultipoly ) ;
          // Several outer rings produce a MultiPolygon (6) entry whose Polygon children are
          // written by writeMultiPolygon. Otherwise all rings go into one Polygon (3), with ring 0
          // as the exterior.
          if( _wr.ismultipoly ) {
            _wr.buffer.WriteByte( shapeTypePos( ref _wr, _wr.ishape ), 6 ) ;
            parent = _wr.ishape ;
            _wr.ishape++ ;
            writeMultiPolygon( ref _wr, _shp, _wr.parts, (uint)parent ) ;
          } else {
            _wr.buffer.WriteByte( shapeTypePos( ref _wr, _wr.ishape ), 3 ) ;
            _wr.ishape++ ;
            writeRingFigures( ref _wr, _shp, 0, (uint)( _shp.GetNumParts() - 1 ), (uint)parent ) ;
          }
          break ;
        case DRAROVEL_ShapeType.Complex :
          // A collection gets type 7, and each child is written with this entry as its parent.
          _wr.buffer.WriteByte( shapeTypePos( ref _wr, _wr.ishape ), 7 ) ;
          _wr.ishape++ ;
          writeCollection( ref _wr, _shp, (uint)parent ) ;
          break ;
        default :
          break ;
      }
    }

    /// <summary>
    /// Writes the children in their stored order, so their entries, figures and points follow the
    /// parent contiguously.
    /// </summary>
    internal static void writeCollection( ref T_SqlWriter _wr, DRAROVEL_Shape _shp, uint _parent ) {
      int i ;
      int cnt = ( _shp as DRAROVEL_ShapeComplex ).ShapesCount ;
      for( i = 0 ; i < cnt ; i++ ) {
        writeShape( ref _wr, ( _shp as DRAROVEL_ShapeComplex ).GetShape( i ), _parent ) ;
      }
    }

    /// <summary>
    /// Tests whether every vertex of _ring lies inside ring _outer with an even-odd ray cast. It
    /// counts outer edges crossed by a horizontal ray to the right of the vertex, and an odd count
    /// means inside. It stops at the first vertex found outside, and an empty ring gives false.
    /// Example: vertex (1,1) against square (0,0)-(2,2) crosses only the edge at x = 2, so the
    /// count is 1 and the vertex is inside.
    /// </summary>
    internal static bool isRingInside( ref T_RingInfo _ri, int _outer, int _ring ) {
      int        i, j, k, cnt, crossings ;
      DRAROVEL_Point pi, pj, ptg ;
      bool       res = false ;

      int ringsize = _ri._shp.GetPartSize( _ring ) ;
      for( k = 0 ; k < ringsize ; k++ ) {
        ptg = _ri._shp.GetPoint( _ring, k ) ;
        DRAROVEL_Extent ext = _ri._shp.Extent ;
        // When the whole shape's extent collapses to one point and the vertex equals it, the ring
        // counts as inside at once.
        if( ( ext.XMax == ext.XMin ) && ( ext.YMax == ext.YMin ) &&
            ( ptg.X == ext.XMin ) && ( ptg.Y == ext.YMin ) ) {
          res = true ;
          return res ;
        }
        cnt = _ri._shp.GetPartSize( _outer ) ;
        j = cnt - 1 ;
        crossings = 0 ;
        for( i = 0 ; i < cnt ; i++ ) {
          pi = _ri._shp.GetPoint( _outer, i ) ;
          pj = _ri._shp.GetPoint( _outer, j ) ;
          j = i ;
          // The half-open Y test never counts horizontal edges, so the division below never has
          // pj.Y equal to pi.Y.
          if( ( ( ( pi.Y <= ptg.Y ) && ( ptg.Y < pj.Y ) ) ||
                ( ( pj.Y <= ptg.Y ) && ( ptg.Y < pi.Y ) ) ) &&
              ( ptg.X < ( pj.X - pi.X ) * ( ptg.Y - pi.Y ) / ( pj.Y - pi.Y ) + pi.X ) ) {
            crossings++ ;
          }
        }
        res = false ;
        if( crossings % 2 == 1 ) {
          res = true ;
        }
        if( !res ) {
          break ;
        }
      }
      return res ;
    }

    /// <summary>
    /// Counts the rings right after _ring that lie inside it, stopping at the first that does not,
    /// so only a contiguous run counts as holes. _inner is left unchanged when _ring is past the
    /// last ring.
    /// </summary>
    internal static void countInnerRings( ref T_RingInfo _ri, uint _ring, ref uint _inner ) {
      uint k ;

      if( _ring > _ri.rings - 1 ) {
        return ;
      }

      _inner = 0 ;
      for( k = _ring ; k <= _ri.rings - 1 ; k++ ) {
        if( k == _ring ) {
          continue ;
        }
        if( isRingInside( ref _ri, (int)_ring, (int)k ) ) {
          _inner++ ;
        } else {
          break ;
        }
      }
    }

    /// <summary>
    /// Scans rings in order and starts a new group whenever the next ring is not inside the current
    /// group's first ring; the number of groups is the outer ring count. Each ring is tested only
    /// against the latest outer ring.
    /// </summary>
    internal static void countOuterRings( ref T_RingInfo _ri, ref uint _outer ) {
      uint i ;
      uint outer = 0 ;
      bool isnew = true ;

      _outer = 0 ;
      // detectPolygonParts calls this only with more than one ring, so rings - 1 stays positive.
      for( i = 0 ; i <= _ri.rings - 1 ; i++ ) {
        if( isnew ) {
          outer = i ;
          _outer++ ;
          isnew = false ;
        }
        if( i < _ri.rings - 1 ) {
          isnew = !isRingInside( ref _ri, (int)outer, (int)( i + 1 ) ) ;
        }
      }
    }

    /// <summary>
    /// Coordinates form a flat array with _dim values per point, starting at zero-based _offset. In
    /// 3D or higher only the first three values are taken, and M is not read.
    /// </summary>
    internal static void addSdoPoint( ref T_SdoReader _rd, int _offset, int _dim, DRAROVEL_Shape _shp ) {
      if( _dim == 2 ) {
        _shp.AddPoint( __Global.GisPoint( _rd._sdo.Coords[_offset], _rd._sdo.Coords[_offset + 1] ) ) ;
      } else {
        _shp.AddPoint3D( __Global.GisPoint3D( _rd._sdo.Coords[_offset],
                                              _rd._sdo.Coords[_offset + 1],
                                              _rd._sdo.Coords[_offset + 2]
                                            )
                       ) ;
      }
    }

    /// <summary>
    /// Uses the same layout as addSdoPoint, but fills a point for the arc helpers instead of adding
    /// it. M is always 0.
    /// </summary>
    internal static void readSdoPoint( ref T_SdoReader _rd, int _offset, int _dim, ref DRAROVEL_Point3D _ptg ) {
      if( _dim == 2 ) {
        _ptg.X = _rd._sdo.Coords[_offset] ;
        _ptg.Y = _rd._sdo.Coords[_offset + 1] ;
        _ptg.Z = 0 ;
        _ptg.M = 0 ;
      } else {
        _ptg.X = _rd._sdo.Coords[_offset] ;
        _ptg.Y = _rd._sdo.Coords[_offset + 1] ;
        _ptg.Z = _rd._sdo.Coords[_offset + 2] ;
        _ptg.M = 0 ;
      }
    }

    internal static void addSdoArc( ref T_SdoReader _rd,
                                    DRAROVEL_Point3D    _p1,
                                    DRAROVEL_Point3D    _p2,
                                    DRAROVEL_Point3D    _p3,
                                    DRAROVEL_Shape      _shp
                                  ) {
      double       radius = 0 ;
      double       start  = 0 ;
      double       stop   = 0 ;
      DRAROVEL_Point3D center = new DRAROVEL_Point3D() ;

      // When no arc fits the three points, only the two end points are added, giving a straight
      // chord.
      if( DRAROVEL_GeometryFactory.GisArcFrom3Points3D( _p1, _p2, _p3, ref center, ref radius, ref start, ref stop ) ) {
        _shp.StrokeArc( center, radius, radius, start, stop, 0 ) ;
      } else {
        _shp.AddPoint3D( _p1 ) ;
        _shp.AddPoint3D( _p3 ) ;
      }
    }

    internal static void addSdoCircle( ref T_SdoReader _rd,
                                       DRAROVEL_Point3D    _p1,
                                       DRAROVEL_Point3D    _p2,
                                       DRAROVEL_Point3D    _p3,
                                       DRAROVEL_Shape      _shp
                                     ) {
      DRAROVEL_Point3D center = new DRAROVEL_Point3D() ;
      double       radius = 0 ;
      double       start  = 0 ;
      double       stop   = 0 ;

      // Uses the circle fit instead of the arc fit, with the same two-point fallback.
      if( DRAROVEL_GeometryFactory.GisCircleFrom3Points3D( _p1, _p2, _p3, ref center, ref radius, ref start, ref stop ) ) {
        _shp.StrokeArc( center, radius, radius, start, stop, 0 ) ;
      } else {
        _shp.AddPoint3D( _p1 ) ;
        _shp.AddPoint3D( _p3 ) ;
      }
    }

    /// <summary>
    /// Adds one element, described by etype and interp, to _shp, reading _count coordinates from
    /// zero-based _offset. Compound, surface, solid and composite-solid elements consume their
    /// sub-element triples from ElemInfo by advancing _idx. They then step it back by 3 so that the
    /// caller's idx += 3 lands on the next unread triple.
    /// </summary>
    internal static void buildSdoElement( ref T_SdoReader _rd,
                                          ref int         _idx,
                                          int             _gtype,
                                          int             _dim,
                                          int             _etype,
                                          int             _interp,
                                          int             _offset,
                                          int             _count,
                                          DRAROVEL_Shape      _shp
                                        ) {
      int            i ;
      int            cnt ;
      int            elems ;
      int            eoffset, etype, einterp, ecount ;
      int            len ;
      byte[]         bytes ;
      string         text ;
      DRAROVEL_Point3D   p1 = new DRAROVEL_Point3D() ;
      DRAROVEL_Point3D   p2 = new DRAROVEL_Point3D() ;
      DRAROVEL_Point3D   p3 = new DRAROVEL_Point3D() ;
      DRAROVEL_Point3D[] box = new DRAROVEL_Point3D[8] ;

      if( ( _etype == 1 ) && ( _interp == 1 ) ) {
        // single point
        addSdoPoint( ref _rd, _offset, _dim, _shp ) ;
      }
      else if( ( _etype == 0 ) && ( _interp == 6001 ) ) {
        // label text
        len  = (int)LorlaRel.RTL.__Global.TruncS( _rd._sdo.Coords[5] ) ;
        i    = 0 ;
        text = "" ;
        while( len > 0 ) {
          bytes = BitConverter.GetBytes( Convert.ToInt32( LorlaRel.RTL.__Global.TruncS( _rd._sdo.Coords[6 + i] ) ) ) ;
          text += BitConverter.ToChar( bytes, 0 ) ;
          len -= 2 ;
          if( len <= 0 ) {
            break ;
          }
          text += BitConverter.ToChar( bytes, 2 ) ;
          len -= 2 ;
          i++ ;
        }
        if( ( _shp.Layer != null ) && ( !_shp.Layer.IgnoreShapeParams ) ) {
          _shp.Params.Labels.Value  = LorlaRel.RTL.__Global.Trim( text ) ;
          _shp.Params.Labels.Rotate = LorlaRel.RTL.__Global.TruncS( _rd._sdo.Coords[0] ) ;
        }
      }
      else if( ( _etype == 1 ) && ( _interp > 1 ) ) {
        // point cluster
        for( i = 0 ; i < _interp ; i++ ) {
          // For a point cluster, interp is the number of points, each _dim values apart.
          addSdoPoint( ref _rd, _offset + i * _dim, _dim, _shp ) ;
        }
      }
      else if( ( _etype == 2 ) && ( _interp == 1 ) ) {
        // line string
        cnt = _count / _dim ;
        for( i = 0 ; i < cnt ; i++ ) {
          addSdoPoint( ref _rd, _offset + i * _dim, _dim, _shp ) ;
        }
      }
      else if( ( _etype == 2 ) && ( _interp == 2 ) ) {
        // arc string
        cnt = _count / _dim ;
        // Arcs share end points. Example: 5 points (10 values in 2D) give arcs 0-1-2 and 2-3-4.
        for( i = 0 ; i < cnt - 2 ; i += 2 ) {
          readSdoPoint( ref _rd, _offset + i * _dim, _dim, ref p1 ) ;
          readSdoPoint( ref _rd, _offset + ( i + 1 ) * _dim, _dim, ref p2 ) ;
          readSdoPoint( ref _rd, _offset + ( i + 2 ) * _dim, _dim, ref p3 ) ;
          addSdoArc( ref _rd, p1, p2, p3, _shp ) ;
        }
      }
      else if( ( _etype % 1000 == 3 ) && ( _interp == 1 ) ) {
        // polygon ring
        cnt = _count / _dim ;
        // etype % 1000 == 3 matches both 1003 and 2003, so outer and inner rings are read alike;
        // the part split happens in the caller.
        for( i = 0 ; i < cnt ; i++ ) {
          addSdoPoint( ref _rd, _offset + i * _dim, _dim, _shp ) ;
        }
      }
      else if( ( _etype % 1000 == 3 ) && ( _interp == 2 ) ) {
        // polygon ring of arcs
        cnt = _count / _dim ;
        for( i = 0 ; i < cnt - 2 ; i += 2 ) {
          readSdoPoint( ref _rd, _offset + i * _dim, _dim, ref p1 ) ;
          readSdoPoint( ref _rd, _offset + ( i + 1 ) * _dim, _dim, ref p2 ) ;
          readSdoPoint( ref _rd, _offset + ( i + 2 ) * _dim, _dim, ref p3 ) ;
          addSdoArc( ref _rd, p1, p2, p3, _shp ) ;
        }
      }
      else if( ( _etype % 1000 == 3 ) && ( _interp == 3 ) ) {
        // rectangle or box
        readSdoPoint( ref _rd, _offset, _dim, ref p1 ) ;
        // Only two corners are stored. In 2D a closed five-point ring runs p1, (p2.X, p1.Y), p2,
        // (p1.X, p2.Y), p1.
        readSdoPoint( ref _rd, _offset + _dim, _dim, ref p2 ) ;
        if( _dim == 2 ) {
          _shp.AddPoint( __Global.GisPoint( p1.X, p1.Y ) ) ;
          _shp.AddPoint( __Global.GisPoint( p2.X, p1.Y ) ) ;
          _shp.AddPoint( __Global.GisPoint( p2.X, p2.Y ) ) ;
          _shp.AddPoint( __Global.GisPoint( p1.X, p2.Y ) ) ;
          _shp.AddPoint( __Global.GisPoint( p1.X, p1.Y ) ) ;
        } else {
          // In 3D the eight corners are placed in box, and verticeid picks 30 of them. A new part
          // starts every five points, so six parts result, the first continuing the current one.
          box[0] = p2 ;
          box[1] = __Global.GisPoint3D( p1.X, p2.Y, p2.Z ) ;
          box[2] = __Global.GisPoint3D( p1.X, p1.Y, p2.Z ) ;
          box[3] = __Global.GisPoint3D( p2.X, p1.Y, p2.Z ) ;
          box[4] = __Global.GisPoint3D( p2.X, p1.Y, p1.Z ) ;
          box[5] = __Global.GisPoint3D( p2.X, p2.Y, p1.Z ) ;
          box[6] = __Global.GisPoint3D( p1.X, p2.Y, p1.Z ) ;
          box[7] = p1 ;
          for( i = 0 ; i < 30 ; i++ ) {
            if( ( i > 0 ) && ( i % 5 == 0 ) ) {
              _shp.AddPart() ;
            }
            _shp.AddPoint3D( box[ _rd.verticeid[i] ] ) ;
          }
        }
      }
      else if( ( _etype % 1000 == 3 ) && ( _interp == 4 ) ) {
        // circle
        cnt = _count / _dim ;
        i = 0 ;
        while( i < cnt - 2 ) {
          // Each group of three points is passed to addSdoCircle.
          readSdoPoint( ref _rd, _offset + i, _dim, ref p1 ) ;
          i += _dim ;
          readSdoPoint( ref _rd, _offset + i, _dim, ref p2 ) ;
          i += _dim ;
          readSdoPoint( ref _rd, _offset + i, _dim, ref p3 ) ;
          addSdoCircle( ref _rd, p1, p2, p3, _shp ) ;
        }
      }
      else if( ( _etype == 4 ) || ( _etype % 1000 == 5 ) ) {
        // compound line string or compound polygon
        elems = _interp ;
        // interp holds the number of sub-elements. Each piece's count runs to the next triple's
        // offset, plus _dim for every piece but the last, so consecutive pieces share their
        // joining point. Example in 2D: pieces at offsets 1 and 5 give the first piece ecount 4 +
        // 2 = 6, that is three points.
        _idx = _idx + 3 ;
        while( elems > 0 ) {
          eoffset = _rd._sdo.ElemInfo[_idx] ;
          etype   = _rd._sdo.ElemInfo[_idx + 1] ;
          einterp = _rd._sdo.ElemInfo[_idx + 2] ;
          if( _idx < _rd._sdo.ElemInfoLen - 3 ) {
            ecount = _rd._sdo.ElemInfo[_idx + 3] - eoffset ;
          } else {
            // Offsets are one-based, hence the + 1 for the last element here and eoffset - 1 when
            // passed down.
            ecount = _rd._sdo.CoordsLen - eoffset + 1 ;
          }
          elems-- ;
          if( elems > 0 ) {
            ecount += _dim ;
          }
          buildSdoElement( ref _rd, ref _idx, _rd._sdo.GType, _dim, etype, einterp, eoffset - 1, ecount, _shp ) ;
          _idx = _idx + 3 ;
        }
        _idx = _idx - 3 ;
      }
      else if( _etype % 1000 == 6 ) {
        // surface
        elems = _interp ;
        // Each sub-element is built into the current part, which is then marked OuterRing when the
        // surface etype is 1006 and InnerRing otherwise. A new part is opened between
        // sub-elements.
        _idx = _idx + 3 ;
        while( elems > 0 ) {
          eoffset = _rd._sdo.ElemInfo[_idx] ;
          etype   = _rd._sdo.ElemInfo[_idx + 1] ;
          einterp = _rd._sdo.ElemInfo[_idx + 2] ;
          if( _idx < _rd._sdo.ElemInfoLen - 3 ) {
            ecount = _rd._sdo.ElemInfo[_idx + 3] - eoffset ;
          } else {
            ecount = _rd._sdo.CoordsLen - eoffset + 1 ;
          }
          elems-- ;
          buildSdoElement( ref _rd, ref _idx, _rd._sdo.GType, _dim, etype, einterp, eoffset - 1, ecount, _shp ) ;
          if( _etype == 1006 ) {
            _shp.SetPartType( _shp.GetNumParts() - 1, DRAROVEL_PartType.OuterRing ) ;
          } else {
            _shp.SetPartType( _shp.GetNumParts() - 1, DRAROVEL_PartType.InnerRing ) ;
          }
          if( elems > 0 ) {
            _shp.AddPart() ;
          }
          _idx = _idx + 3 ;
        }
        _idx = _idx - 3 ;
      }
      else if( _etype % 1000 == 7 ) {
        // solid
        elems = _interp ;
        // Marks the reader as holding a solid. With one sub-element it is read like a compound.
        // With more, the solid's own offset and count are passed down again as etype 1003 with the
        // same interp.
        _idx = _idx + 3 ;
        _rd.issolid = true ;
        if( elems == 1 ) {
          while( elems > 0 ) {
            eoffset = _rd._sdo.ElemInfo[_idx] ;
            etype   = _rd._sdo.ElemInfo[_idx + 1] ;
            einterp = _rd._sdo.ElemInfo[_idx + 2] ;
            if( _idx < _rd._sdo.ElemInfoLen - 3 ) {
              ecount = _rd._sdo.ElemInfo[_idx + 3] - eoffset ;
            } else {
              ecount = _rd._sdo.CoordsLen - eoffset + 1 ;
            }
            elems-- ;
            buildSdoElement( ref _rd, ref _idx, _rd._sdo.GType, _dim, etype, einterp, eoffset - 1, ecount, _shp ) ;
            _idx = _idx + 3 ;
          }
        } else {
          buildSdoElement( ref _rd, ref _idx, _rd._sdo.GType, _dim, 1003, _interp, _offset, _count, _shp ) ;
        }
        _idx = _idx - 3 ;
      }
      else if( _etype % 1000 == 8 ) {
        // composite solid
        elems = _interp ;
        // Reads every sub-element in turn, without the shared-point extension that compound
        // elements use.
        _idx = _idx + 3 ;
        _rd.issolid = true ;
        while( elems > 0 ) {
          eoffset = _rd._sdo.ElemInfo[_idx] ;
          etype   = _rd._sdo.ElemInfo[_idx + 1] ;
          einterp = _rd._sdo.ElemInfo[_idx + 2] ;
          if( _idx < _rd._sdo.ElemInfoLen - 3 ) {
            ecount = _rd._sdo.ElemInfo[_idx + 3] - eoffset ;
          } else {
            ecount = _rd._sdo.CoordsLen - eoffset + 1 ;
          }
          elems-- ;
          buildSdoElement( ref _rd, ref _idx, _rd._sdo.GType, _dim, etype, einterp, eoffset - 1, ecount, _shp ) ;
          _idx = _idx + 3 ;
        }
        _idx = _idx - 3 ;
      }
    }

    /// <summary>
    /// For a collection gtype, each top-level triple becomes its own shape and is added to _rd._shp
    /// as a complex child. Point elements with exactly two values become a Point and other point
    /// elements a MultiPoint. Etypes outside the listed cases are skipped, and idx may advance past
    /// the triples that nested elements consume.
    /// </summary>
    internal static void buildSdoCollection( ref T_SdoReader _rd, int _gtype ) {
      int        idx ;
      int        eoffset, etype, einterp, ecount ;
      // The thousands digit of gtype gives the dimension, with a minimum of 2. Example: gtype 3004
      // gives 3 values per point.
      int        dim = LorlaRel.RTL.__Global.Max( 2, _gtype / 1000 ) ;
      DRAROVEL_Shape shp ;

      for( idx = 0 ; idx < _rd._sdo.ElemInfoLen ; idx += 3 ) {
        eoffset = _rd._sdo.ElemInfo[idx] ;
        etype   = _rd._sdo.ElemInfo[idx + 1] ;
        einterp = _rd._sdo.ElemInfo[idx + 2] ;
        if( idx < _rd._sdo.ElemInfoLen - 3 ) {
          ecount = _rd._sdo.ElemInfo[idx + 3] - eoffset ;
        } else {
          ecount = _rd._sdo.CoordsLen - eoffset + 1 ;
        }
        switch( etype ) {
          case 1 :
            if( ecount == 2 ) {
              shp = new DRAROVEL_ShapePoint( null, null, false, -1, null, _rd._shp.Dimension ) ;
            } else {
              shp = new DRAROVEL_ShapeMultiPoint( null, null, false, -1, null, _rd._shp.Dimension ) ;
            }
            break ;
          case 0 :
          case 2 :
          case 4 :
            shp = new DRAROVEL_ShapeArc( null, null, false, -1, null, _rd._shp.Dimension ) ;
            break ;
          case 1003 :
          case 2003 :
          case 1005 :
          case 2005 :
            shp = new DRAROVEL_ShapePolygon( null, null, false, -1, null, _rd._shp.Dimension ) ;
            break ;
          default :
            shp = null ;
            break ;
        }
        if( shp != null ) {
          shp.AddPart() ;
          buildSdoElement( ref _rd, ref idx, _gtype, dim, etype, einterp, eoffset - 1, ecount, shp ) ;
          ( _rd._shp as DRAROVEL_ShapeComplex ).AddShape( shp ) ;
        }
      }
    }

    /// <summary>
    /// A gtype ending in 4 builds a collection of separate shapes in _rd._shp, which must then be a
    /// DRAROVEL_ShapeComplex. Other types fill _rd._shp directly with the lock held.
    /// </summary>
    internal static void buildSdoShape( ref T_SdoReader _rd, int _gtype ) {
      int idx ;
      int eoffset, etype, einterp, ecount ;
      int dim ;

      _rd.issolid = false ;
      if( _gtype % 1000 == 4 ) {
        buildSdoCollection( ref _rd, _gtype ) ;
      } else {
        // Every element goes into the one locked target shape, starting with a single part.
        _rd._shp.Lock( DRAROVEL_Lock.Internal ) ;
        _rd._shp.AddPart() ;
        // gtype 2003 gives 2 and 3002 gives 3; any value below 2000 still gives 2.
        dim = LorlaRel.RTL.__Global.Max( 2, _gtype / 1000 ) ;
        for( idx = 0 ; idx < _rd._sdo.ElemInfoLen ; idx += 3 ) {
          eoffset = _rd._sdo.ElemInfo[idx] ;
          etype   = _rd._sdo.ElemInfo[idx + 1] ;
          einterp = _rd._sdo.ElemInfo[idx + 2] ;
          if( idx < _rd._sdo.ElemInfoLen - 3 ) {
            ecount = _rd._sdo.ElemInfo[idx + 3] - eoffset ;
          } else {
            ecount = _rd._sdo.CoordsLen - eoffset + 1 ;
          }
          // A new part opens before each later element that is a ring (x003) or a compound ring
          // (x005), or when gtype % 1000 is 5 or more. Otherwise later elements continue the
          // current part. Example: gtype 2003 with a 1003 ring then a 2003 ring gives two parts.
          if( ( idx > 0 ) &&
              ( ( etype % 1000 == 3 ) || ( etype % 1000 == 5 ) || ( _gtype % 1000 >= 4 ) ) ) {
            _rd._shp.AddPart() ;
          }
          buildSdoElement( ref _rd, ref idx, _gtype, dim, etype, einterp, eoffset - 1, ecount, _rd._shp ) ;
        }
        _rd._shp.Unlock() ;
      }
    }

    /// <summary>
    /// Shared state for the export helpers: counts from the counting pass, table offsets from
    /// exportSqlBuffer, and the running ipoint, ifigure and ishape slots that writeShape advances.
    /// It is passed by ref so every helper moves the same cursors.
    /// </summary>
    internal struct T_SqlWriter {
      public int        numfigures ;
      public int        numpoints ;
      public int        numshapes ;
      /// <summary>
      /// Ring classification from detectPolygonParts, overwritten for each polygon during both
      /// counting and writing.
      /// </summary>
      public byte[]     parts ;
      public bool       ismultipoly ;
      public int        shapepos ;
      public int        figurepos ;
      public DRAROVEL_Bytes buffer ;
      public int        pointpos ;
      /// <summary>
      /// Flags byte: 1 for Z, 2 for M, 4 set on every output, 8 for a lone point and 16 for a lone
      /// segment.
      /// </summary>
      public byte       props ;
      public bool       _reverse ;
      public int        ipoint ;
      public int        ifigure ;
      public int        ishape ;
    }

    /// <summary>
    /// Offsets and counts computed once by parseSqlBuffer and read by every accessor. isegment is
    /// the only field advanced while shapes are read.
    /// </summary>
    internal struct T_SqlReader {
      public byte[]             _buf ;
      public int                pointpos ;
      /// <summary>
      /// Always 16 on read, because only the two stored coordinates sit in the point slots.
      /// </summary>
      public int                pointsize ;
      public int                zvaluepos ;
      public int                mvaluepos ;
      public int                shapepos ;
      public int                numshapes ;
      public int                numfigures ;
      public int                figurepos ;
      public int                segpos ;
      public int                numpoints ;
      public bool               _reverse ;
      public bool               hasz ;
      public bool               hasm ;
      public DRAROVEL_DimensionType dim ;
      public bool               is3d ;
      public int                isegment ;
      public int                numseg ;
    }

    /// <summary>
    /// The polygon under analysis and its ring count, shared by the ring classification helpers.
    /// </summary>
    internal struct T_RingInfo {
      public DRAROVEL_Shape _shp ;
      public uint       rings ;
    }

    /// <summary>
    /// The source record, the target shape and the box index table used by the element builders.
    /// issolid is set for solid elements and reset by buildSdoShape.
    /// </summary>
    internal struct T_SdoReader {
      public DRAROVEL_SdoGeometry _sdo ;
      public byte[]           verticeid ;
      public bool             issolid ;
      public DRAROVEL_Shape       _shp ;
    }
  }
}
