/*
 * Turns geometry text (WKT and EWKT keywords) and binary GDO records into shape objects. On the
 * text side, ParseGeometry reads a header, picks a shape class and dimension from the keyword in
 * parser.sname, and hands the body to list parsers, recursing for collections. The text parsers
 * shown move the shared cursor parser.ipos through parser._ewkt and skip whitespace after each
 * bracket or separator they consume. On the binary side, the Read* helpers decode values from
 * reader.vr at reader.vr_off in the byte order chosen by reader.le. The ParseGdo* routines use
 * these helpers to read a 16-byte header and then append points, parts or stroked arcs to
 * reader.res. ParseGeometry and each ParseGdo* routine read the header first, because the shape
 * class or record type comes from it.
 */
namespace LorlaRel.RENNORIX
{
    public partial class DRAROVEL_GeometryFactory
    {
        /// <summary>
        /// Reads the body of a MULTIPOINT after its header and appends every point to a single part
        /// of shape. Both the flat "(1 2, 3 4)" form and the nested "((1 2), (3 4))" form are
        /// accepted; in the flat form the cursor is left just past the closing bracket and any
        /// whitespace.
        /// </summary>
        internal static void ParseMultiPoint( ref WktReaderState parser, ref DRAROVEL_Shape shape )
        {
            // An EMPTY geometry consumes nothing more and adds no part, so the shape stays empty.
            if ( parser.bempty )
            return;
            // Only the first pass adds a part, so all points share one part rather than getting
            // one part each.
            bool firstPart = true;
            // Set on the first parenthesised point and never cleared, so the rest of the loop
            // treats the text as the nested form.
            bool nested = false;
            openBracket( ref parser );
            while ( parser.ipos < parser.ilen )
            {
                if ( firstPart )
                {
                    shape.AddPart(  );
                    firstPart = false;
                }
                // A bracket here opens an inner "(x y)" group; openBracket consumes it before the
                // coordinates are read.
                if ( parser._ewkt[ parser.ipos ]  ==  '(' )
                {
                    openBracket( ref parser );
                    nested = true;
                }
                parsePoint( ref parser, ref shape );
                // After parsePoint the cursor is on either a closing bracket or a separator.
                if ( parser._ewkt[ parser.ipos ]  ==  ')' )
                {
                    parser.ipos = (int)((int)(parser.ipos) + 1);
                    skipWhitespace( ref parser );
                    // In the nested form the first ')' closed the point, so this second step
                    // passes the comma or the outer ')'. This path has no break, so the loop ends
                    // when ipos reaches ilen; for a text ending in "(3 4))", both brackets are
                    // passed and ipos equals ilen.
                    if ( nested )
                    {
                        parser.ipos = (int)((int)(parser.ipos) + 1);
                        skipWhitespace( ref parser );
                    }
                    else
                    {
                        break;
                    }
                }
                else
                {
                    // Not a bracket, so this steps over the separator between flat points.
                    parser.ipos = (int)((int)(parser.ipos) + 1);
                    skipWhitespace( ref parser );
                }
            }
            return;
        }

        /// <summary>
        /// Reads a MULTIPOLYGON body by passing each polygon's ring list through parsePartList on
        /// the same shape, so one shape collects the rings of all polygons. The loop stops after
        /// the outer ')' and leaves the cursor past it and any whitespace.
        /// </summary>
        internal static void ParseMultiPolygon( ref WktReaderState parser, ref DRAROVEL_Shape shape )
        {
            if ( parser.bempty )
            return;
            openBracket( ref parser );
            while ( parser.ipos < parser.ilen )
            {
                parsePartList( ref parser, ref shape );
                // A ')' here closes the whole list; anything else is treated as the comma before
                // the next polygon.
                if ( parser._ewkt[ parser.ipos ]  ==  ')' )
                {
                    parser.ipos = (int)((int)(parser.ipos) + 1);
                    skipWhitespace( ref parser );
                    break;
                }
                parser.ipos = (int)((int)(parser.ipos) + 1);
                skipWhitespace( ref parser );
            }
            return;
        }

        /// <summary>
        /// Builds one shape from the text at parser.ipos. The keyword chooses the class
        /// (DRAROVEL_ShapePoint, DRAROVEL_ShapeMultiPoint, DRAROVEL_ShapeArc, DRAROVEL_ShapePolygon
        /// or DRAROVEL_ShapeComplex), and a matching body parser fills it. The suffix Z, M or ZM
        /// selects XYZ, XYM or XYZM; the curve keywords are accepted only without a suffix. Any
        /// other keyword throws, and the exception carries the keyword.
        /// </summary>
        internal static DRAROVEL_Shape ParseGeometry( ref WktReaderState parser )
        {
            int header = 0;
            // The dispatch compares parser.sname and the body parsers test parser.bempty; both are
            // read from the state after this call.
            readHeader( ref parser, ref header );
            DRAROVEL_Shape shape;
            if ( parser.sname == "POINT" )
            {
                // Without a dimension argument, the constructor's default dimension applies; the
                // suffixed branches below pass the dimension explicitly.
                shape = (DRAROVEL_Shape)new DRAROVEL_ShapePoint( parser._source, parser._ptr, parser._mapped, parser._uid, parser._layer );
                // Each branch locks the new shape with DRAROVEL_Lock.Internal while it is filled
                // and unlocks it once the body parser returns.
                shape.Lock( DRAROVEL_Lock.Internal );
                parsePointList( ref parser, ref shape );
                shape.Unlock(  );
            }
            else if ( parser.sname == "POINTZ" )
            {
                shape = (DRAROVEL_Shape)new DRAROVEL_ShapePoint( parser._source, parser._ptr, parser._mapped, parser._uid, parser._layer, DRAROVEL_DimensionType.XYZ );
                shape.Lock( DRAROVEL_Lock.Internal );
                parsePointList( ref parser, ref shape );
                shape.Unlock(  );
            }
            else if ( parser.sname == "POINTM" )
            {
                shape = (DRAROVEL_Shape)new DRAROVEL_ShapePoint( parser._source, parser._ptr, parser._mapped, parser._uid, parser._layer, DRAROVEL_DimensionType.XYM );
                shape.Lock( DRAROVEL_Lock.Internal );
                parsePointList( ref parser, ref shape );
                shape.Unlock(  );
            }
            else if ( parser.sname == "POINTZM" )
            {
                shape = (DRAROVEL_Shape)new DRAROVEL_ShapePoint( parser._source, parser._ptr, parser._mapped, parser._uid, parser._layer, DRAROVEL_DimensionType.XYZM );
                shape.Lock( DRAROVEL_Lock.Internal );
                parsePointList( ref parser, ref shape );
                shape.Unlock(  );
            }
            else if ( parser.sname == "MULTIPOINT" )
            {
                shape = (DRAROVEL_Shape)new DRAROVEL_ShapeMultiPoint( parser._source, parser._ptr, parser._mapped, parser._uid, parser._layer );
                shape.Lock( DRAROVEL_Lock.Internal );
                ParseMultiPoint( ref parser, ref shape );
                shape.Unlock(  );
            }
            else if ( parser.sname == "MULTIPOINTZ" )
            {
                shape = (DRAROVEL_Shape)new DRAROVEL_ShapeMultiPoint( parser._source, parser._ptr, parser._mapped, parser._uid, parser._layer, DRAROVEL_DimensionType.XYZ );
                shape.Lock( DRAROVEL_Lock.Internal );
                ParseMultiPoint( ref parser, ref shape );
                shape.Unlock(  );
            }
            else if ( parser.sname == "MULTIPOINTM" )
            {
                shape = (DRAROVEL_Shape)new DRAROVEL_ShapeMultiPoint( parser._source, parser._ptr, parser._mapped, parser._uid, parser._layer, DRAROVEL_DimensionType.XYM );
                shape.Lock( DRAROVEL_Lock.Internal );
                ParseMultiPoint( ref parser, ref shape );
                shape.Unlock(  );
            }
            else if ( parser.sname == "MULTIPOINTZM" )
            {
                shape = (DRAROVEL_Shape)new DRAROVEL_ShapeMultiPoint( parser._source, parser._ptr, parser._mapped, parser._uid, parser._layer, DRAROVEL_DimensionType.XYZM );
                shape.Lock( DRAROVEL_Lock.Internal );
                ParseMultiPoint( ref parser, ref shape );
                shape.Unlock(  );
            }
            else if ( parser.sname == "LINEARRING" )
            {
                // LINEARRING is read exactly like LINESTRING, into a DRAROVEL_ShapeArc with a flat
                // point list.
                shape = (DRAROVEL_Shape)new DRAROVEL_ShapeArc( parser._source, parser._ptr, parser._mapped, parser._uid, parser._layer );
                shape.Lock( DRAROVEL_Lock.Internal );
                parsePointList( ref parser, ref shape );
                shape.Unlock(  );
            }
            else if ( parser.sname == "LINESTRING" )
            {
                shape = (DRAROVEL_Shape)new DRAROVEL_ShapeArc( parser._source, parser._ptr, parser._mapped, parser._uid, parser._layer );
                shape.Lock( DRAROVEL_Lock.Internal );
                parsePointList( ref parser, ref shape );
                shape.Unlock(  );
            }
            else if ( parser.sname == "LINESTRINGZ" )
            {
                shape = (DRAROVEL_Shape)new DRAROVEL_ShapeArc( parser._source, parser._ptr, parser._mapped, parser._uid, parser._layer, DRAROVEL_DimensionType.XYZ );
                shape.Lock( DRAROVEL_Lock.Internal );
                parsePointList( ref parser, ref shape );
                shape.Unlock(  );
            }
            else if ( parser.sname == "LINESTRINGM" )
            {
                shape = (DRAROVEL_Shape)new DRAROVEL_ShapeArc( parser._source, parser._ptr, parser._mapped, parser._uid, parser._layer, DRAROVEL_DimensionType.XYM );
                shape.Lock( DRAROVEL_Lock.Internal );
                parsePointList( ref parser, ref shape );
                shape.Unlock(  );
            }
            else if ( parser.sname == "LINESTRINGZM" )
            {
                shape = (DRAROVEL_Shape)new DRAROVEL_ShapeArc( parser._source, parser._ptr, parser._mapped, parser._uid, parser._layer, DRAROVEL_DimensionType.XYZM );
                shape.Lock( DRAROVEL_Lock.Internal );
                parsePointList( ref parser, ref shape );
                shape.Unlock(  );
            }
            else if ( parser.sname == "MULTILINESTRING" )
            {
                // A MULTILINESTRING stays a single DRAROVEL_ShapeArc; parsePartList reads its
                // bracketed lists, the same call the polygon branches use for rings.
                shape = (DRAROVEL_Shape)new DRAROVEL_ShapeArc( parser._source, parser._ptr, parser._mapped, parser._uid, parser._layer );
                shape.Lock( DRAROVEL_Lock.Internal );
                parsePartList( ref parser, ref shape );
                shape.Unlock(  );
            }
            else if ( parser.sname == "MULTILINESTRINGZ" )
            {
                shape = (DRAROVEL_Shape)new DRAROVEL_ShapeArc( parser._source, parser._ptr, parser._mapped, parser._uid, parser._layer, DRAROVEL_DimensionType.XYZ );
                shape.Lock( DRAROVEL_Lock.Internal );
                parsePartList( ref parser, ref shape );
                shape.Unlock(  );
            }
            else if ( parser.sname == "MULTILINESTRINGM" )
            {
                shape = (DRAROVEL_Shape)new DRAROVEL_ShapeArc( parser._source, parser._ptr, parser._mapped, parser._uid, parser._layer, DRAROVEL_DimensionType.XYM );
                shape.Lock( DRAROVEL_Lock.Internal );
                parsePartList( ref parser, ref shape );
                shape.Unlock(  );
            }
            else if ( parser.sname == "MULTILINESTRINGZM" )
            {
                shape = (DRAROVEL_Shape)new DRAROVEL_ShapeArc( parser._source, parser._ptr, parser._mapped, parser._uid, parser._layer, DRAROVEL_DimensionType.XYZM );
                shape.Lock( DRAROVEL_Lock.Internal );
                parsePartList( ref parser, ref shape );
                shape.Unlock(  );
            }
            else if ( parser.sname == "POLYGON" )
            {
                // The rings of a POLYGON are read with parsePartList into one
                // DRAROVEL_ShapePolygon.
                shape = (DRAROVEL_Shape)new DRAROVEL_ShapePolygon( parser._source, parser._ptr, parser._mapped, parser._uid, parser._layer );
                shape.Lock( DRAROVEL_Lock.Internal );
                parsePartList( ref parser, ref shape );
                shape.Unlock(  );
            }
            else if ( parser.sname == "POLYGONZ" )
            {
                shape = (DRAROVEL_Shape)new DRAROVEL_ShapePolygon( parser._source, parser._ptr, parser._mapped, parser._uid, parser._layer, DRAROVEL_DimensionType.XYZ );
                shape.Lock( DRAROVEL_Lock.Internal );
                parsePartList( ref parser, ref shape );
                shape.Unlock(  );
            }
            else if ( parser.sname == "POLYGONM" )
            {
                shape = (DRAROVEL_Shape)new DRAROVEL_ShapePolygon( parser._source, parser._ptr, parser._mapped, parser._uid, parser._layer, DRAROVEL_DimensionType.XYM );
                shape.Lock( DRAROVEL_Lock.Internal );
                parsePartList( ref parser, ref shape );
                shape.Unlock(  );
            }
            else if ( parser.sname == "POLYGONZM" )
            {
                shape = (DRAROVEL_Shape)new DRAROVEL_ShapePolygon( parser._source, parser._ptr, parser._mapped, parser._uid, parser._layer, DRAROVEL_DimensionType.XYZM );
                shape.Lock( DRAROVEL_Lock.Internal );
                parsePartList( ref parser, ref shape );
                shape.Unlock(  );
            }
            else if ( parser.sname == "MULTIPOLYGON" )
            {
                // MULTIPOLYGON yields one DRAROVEL_ShapePolygon, not a collection, holding the
                // rings of all its polygons.
                shape = (DRAROVEL_Shape)new DRAROVEL_ShapePolygon( parser._source, parser._ptr, parser._mapped, parser._uid, parser._layer );
                shape.Lock( DRAROVEL_Lock.Internal );
                ParseMultiPolygon( ref parser, ref shape );
                shape.Unlock(  );
            }
            else if ( parser.sname == "MULTIPOLYGONZ" )
            {
                shape = (DRAROVEL_Shape)new DRAROVEL_ShapePolygon( parser._source, parser._ptr, parser._mapped, parser._uid, parser._layer, DRAROVEL_DimensionType.XYZ );
                shape.Lock( DRAROVEL_Lock.Internal );
                ParseMultiPolygon( ref parser, ref shape );
                shape.Unlock(  );
            }
            else if ( parser.sname == "MULTIPOLYGONM" )
            {
                shape = (DRAROVEL_Shape)new DRAROVEL_ShapePolygon( parser._source, parser._ptr, parser._mapped, parser._uid, parser._layer, DRAROVEL_DimensionType.XYM );
                shape.Lock( DRAROVEL_Lock.Internal );
                ParseMultiPolygon( ref parser, ref shape );
                shape.Unlock(  );
            }
            else if ( parser.sname == "MULTIPOLYGONZM" )
            {
                shape = (DRAROVEL_Shape)new DRAROVEL_ShapePolygon( parser._source, parser._ptr, parser._mapped, parser._uid, parser._layer, DRAROVEL_DimensionType.XYZM );
                shape.Lock( DRAROVEL_Lock.Internal );
                ParseMultiPolygon( ref parser, ref shape );
                shape.Unlock(  );
            }
            else if ( parser.sname == "GEOMETRYCOLLECTION" )
            {
                // An untyped collection starts with the constructor's default dimension, which its
                // first member replaces below.
                shape = (DRAROVEL_Shape)new DRAROVEL_ShapeComplex( parser._source, parser._ptr, parser._mapped, parser._uid, parser._layer );
                shape.Lock( DRAROVEL_Lock.Internal );
                // An EMPTY collection is returned with no members and keeps the constructor's
                // dimension.
                if ( !parser.bempty )
                {
                    openBracket( ref parser );
                    while ( parser.ipos < parser.ilen )
                    {
                        // Each member is parsed by a recursive call that reads the member's own
                        // header, so sname and bempty are overwritten; the result passes through
                        // parser.part before AddShape.
                        parser.part = (DRAROVEL_Shape)ParseGeometry( ref parser );
                        // While the complex shape is still empty, Recreate rebuilds it with
                        // parser.part.Dimension, so an XYZ first member makes the whole collection
                        // XYZ.
                        if ( ( (DRAROVEL_ShapeComplex)shape ).ShapesCount == 0 )
                        shape.Recreate( (DRAROVEL_Shape)null, (DRAROVEL_Bytes)null, false, (long)(-1), (DRAROVEL_LayerVector)null, parser.part.Dimension );
                        // Every later member must share that dimension; for example, an XY member
                        // after an XYZ one throws the unsupported-dimension error.
                        if ( parser.part.Dimension !=  shape.Dimension )
                        throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_UNSUPPORTED_DIM ), "", 0 );
                        ( (DRAROVEL_ShapeComplex)shape ).AddShape( parser.part );
                        // After a member, the cursor is on the ')' ending the collection or on the
                        // comma before the next member.
                        if ( parser._ewkt[ parser.ipos ]  ==  ')' )
                        {
                            parser.ipos = (int)((int)(parser.ipos) + 1);
                            skipWhitespace( ref parser );
                            break;
                        }
                        parser.ipos = (int)((int)(parser.ipos) + 1);
                        skipWhitespace( ref parser );
                    }
                }
                shape.Unlock(  );
            }
            else if ( parser.sname == "GEOMETRYCOLLECTIONZ" )
            {
                // The suffixed collections skip the Recreate step: the dimension comes from the
                // keyword, and each member must already match it.
                shape = (DRAROVEL_Shape)new DRAROVEL_ShapeComplex( parser._source, parser._ptr, parser._mapped, parser._uid, parser._layer, DRAROVEL_DimensionType.XYZ );
                shape.Lock( DRAROVEL_Lock.Internal );
                if ( !parser.bempty )
                {
                    openBracket( ref parser );
                    while ( parser.ipos < parser.ilen )
                    {
                        parser.part = (DRAROVEL_Shape)ParseGeometry( ref parser );
                        if ( parser.part.Dimension !=  shape.Dimension )
                        throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_UNSUPPORTED_DIM ), "", 0 );
                        ( (DRAROVEL_ShapeComplex)shape ).AddShape( parser.part );
                        if ( parser._ewkt[ parser.ipos ]  ==  ')' )
                        {
                            parser.ipos = (int)((int)(parser.ipos) + 1);
                            skipWhitespace( ref parser );
                            break;
                        }
                        parser.ipos = (int)((int)(parser.ipos) + 1);
                        skipWhitespace( ref parser );
                    }
                }
                shape.Unlock(  );
            }
            else if ( parser.sname == "GEOMETRYCOLLECTIONM" )
            {
                shape = (DRAROVEL_Shape)new DRAROVEL_ShapeComplex( parser._source, parser._ptr, parser._mapped, parser._uid, parser._layer, DRAROVEL_DimensionType.XYM );
                shape.Lock( DRAROVEL_Lock.Internal );
                if ( !parser.bempty )
                {
                    openBracket( ref parser );
                    while ( parser.ipos < parser.ilen )
                    {
                        parser.part = (DRAROVEL_Shape)ParseGeometry( ref parser );
                        if ( parser.part.Dimension !=  shape.Dimension )
                        throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_UNSUPPORTED_DIM ), "", 0 );
                        ( (DRAROVEL_ShapeComplex)shape ).AddShape( parser.part );
                        if ( parser._ewkt[ parser.ipos ]  ==  ')' )
                        {
                            parser.ipos = (int)((int)(parser.ipos) + 1);
                            skipWhitespace( ref parser );
                            break;
                        }
                        parser.ipos = (int)((int)(parser.ipos) + 1);
                        skipWhitespace( ref parser );
                    }
                }
                shape.Unlock(  );
            }
            else if ( parser.sname == "GEOMETRYCOLLECTIONZM" )
            {
                shape = (DRAROVEL_Shape)new DRAROVEL_ShapeComplex( parser._source, parser._ptr, parser._mapped, parser._uid, parser._layer, DRAROVEL_DimensionType.XYZM );
                shape.Lock( DRAROVEL_Lock.Internal );
                if ( !parser.bempty )
                {
                    openBracket( ref parser );
                    while ( parser.ipos < parser.ilen )
                    {
                        parser.part = (DRAROVEL_Shape)ParseGeometry( ref parser );
                        if ( parser.part.Dimension !=  shape.Dimension )
                        throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_UNSUPPORTED_DIM ), "", 0 );
                        ( (DRAROVEL_ShapeComplex)shape ).AddShape( parser.part );
                        if ( parser._ewkt[ parser.ipos ]  ==  ')' )
                        {
                            parser.ipos = (int)((int)(parser.ipos) + 1);
                            skipWhitespace( ref parser );
                            break;
                        }
                        parser.ipos = (int)((int)(parser.ipos) + 1);
                        skipWhitespace( ref parser );
                    }
                }
                shape.Unlock(  );
            }
            else if ( parser.sname == "CIRCULARSTRING" )
            {
                // The curve branches add the first part before parsing; the shape is passed to
                // parseCircularString and parseCompoundCurve without ref.
                shape = (DRAROVEL_Shape)new DRAROVEL_ShapeArc( parser._source, parser._ptr, parser._mapped, parser._uid, parser._layer );
                shape.Lock( DRAROVEL_Lock.Internal );
                shape.AddPart(  );
                parseCircularString( ref parser, shape );
                shape.Unlock(  );
            }
            else if ( parser.sname == "COMPOUNDCURVE" )
            {
                shape = (DRAROVEL_Shape)new DRAROVEL_ShapeArc( parser._source, parser._ptr, parser._mapped, parser._uid, parser._layer );
                shape.Lock( DRAROVEL_Lock.Internal );
                shape.AddPart(  );
                parseCompoundCurve( ref parser, shape );
                shape.Unlock(  );
            }
            else if ( parser.sname == "CURVEPOLYGON" )
            {
                // CURVEPOLYGON and MULTISURFACE fill a DRAROVEL_ShapePolygon through
                // parseCurvePolygon; MULTICURVE uses the same parser on a DRAROVEL_ShapeArc.
                shape = (DRAROVEL_Shape)new DRAROVEL_ShapePolygon( parser._source, parser._ptr, parser._mapped, parser._uid, parser._layer );
                shape.Lock( DRAROVEL_Lock.Internal );
                parseCurvePolygon( ref parser, shape );
                shape.Unlock(  );
            }
            else if ( parser.sname == "MULTICURVE" )
            {
                shape = (DRAROVEL_Shape)new DRAROVEL_ShapeArc( parser._source, parser._ptr, parser._mapped, parser._uid, parser._layer );
                shape.Lock( DRAROVEL_Lock.Internal );
                parseCurvePolygon( ref parser, shape );
                shape.Unlock(  );
            }
            else if ( parser.sname == "MULTISURFACE" )
            {
                shape = (DRAROVEL_Shape)new DRAROVEL_ShapePolygon( parser._source, parser._ptr, parser._mapped, parser._uid, parser._layer );
                shape.Lock( DRAROVEL_Lock.Internal );
                parseCurvePolygon( ref parser, shape );
                shape.Unlock(  );
            }
            else
            {
                // The message resource differs for EWKT and plain WKT input; the unmatched keyword
                // is passed along with it.
                if ( parser.ewkt )
                throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_UNSUPPORTEDEWKT ), parser.sname, 0 );
                else
                throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_UNSUPPORTEDWKT ), parser.sname, 0 );
            }
            return shape;
        }

        /// <summary>
        /// Moves offset forward by count without reading anything, and reader itself is not used.
        /// Callers pass reader.vr_off, so in ReadGdoHeader an offset of 2 after the type word plus
        /// 14 gives 16.
        /// </summary>
        internal static void Skip( ref GdoReaderState reader, ref int offset, uint count )
        {
            offset = (int)((int)(offset) + (int)(count));
            return;
        }

        /// <summary>
        /// Reads one byte through Rqv, which takes vr_off by reference; the successive reads in
        /// this file rely on it moving the cursor past the bytes read.
        /// </summary>
        internal static byte ReadByte( ref GdoReaderState reader )
        {
            byte[] buffer = new byte[ 1 ];
            LorlaRel.RENNORIX.__Global.Rqv( reader.vr, ref reader.vr_off, ref buffer, (uint)(buffer.Length));
            byte result = (byte)(buffer[ 0 ]);
            return result;
        }

        /// <summary>
        /// Chooses the little- or big-endian decoder from reader.le; ReadDWord, ReadDouble,
        /// ReadPoint and ReadPoint3D make the same choice.
        /// </summary>
        internal static ushort ReadWord( ref GdoReaderState reader )
        {
            ushort result;
            if ( reader.le )
            result = (ushort)(ReadWordLE( ref reader ));
            else
            result = (ushort)(ReadWordBE( ref reader ));
            return result;
        }

        internal static uint ReadDWord( ref GdoReaderState reader )
        {
            uint result;
            if ( reader.le )
            result = (uint)(ReadDWordLE( ref reader ));
            else
            result = (uint)(ReadDWordBE( ref reader ));
            return result;
        }

        // Words and double words in the reader byte order; the big-endian forms reverse the bytes
        // before conversion, as ReadDoubleBE does.
        internal static ushort ReadWordLE( ref GdoReaderState reader )
        {
            // BitConverter decodes in the host byte order, so the LE forms match the stored order
            // on little-endian hosts.
            byte[] buffer = new byte[ 2 ];
            LorlaRel.RENNORIX.__Global.Rqv( reader.vr, ref reader.vr_off, ref buffer, 2 );
            ushort result = (ushort)(System.BitConverter.ToUInt16( buffer, 0 ));
            return result;
        }

        internal static ushort ReadWordBE( ref GdoReaderState reader )
        {
            byte[] buffer = new byte[ 2 ];
            LorlaRel.RENNORIX.__Global.Rqv( reader.vr, ref reader.vr_off, ref buffer, 2 );
            System.Array.Reverse( buffer );
            ushort result = (ushort)(System.BitConverter.ToUInt16( buffer, 0 ));
            return result;
        }

        internal static uint ReadDWordLE( ref GdoReaderState reader )
        {
            byte[] buffer = new byte[ 4 ];
            LorlaRel.RENNORIX.__Global.Rqv( reader.vr, ref reader.vr_off, ref buffer, 4 );
            uint result = (uint)(System.BitConverter.ToUInt32( buffer, 0 ));
            return result;
        }

        internal static uint ReadDWordBE( ref GdoReaderState reader )
        {
            byte[] buffer = new byte[ 4 ];
            LorlaRel.RENNORIX.__Global.Rqv( reader.vr, ref reader.vr_off, ref buffer, 4 );
            System.Array.Reverse( buffer );
            uint result = (uint)(System.BitConverter.ToUInt32( buffer, 0 ));
            return result;
        }

        /// <summary>
        /// Eight bytes are decoded as an IEEE 754 double by BitConverter, in host order.
        /// </summary>
        internal static double ReadDoubleLE( ref GdoReaderState reader )
        {
            byte[] buffer = new byte[ 8 ];
            LorlaRel.RENNORIX.__Global.Rqv( reader.vr, ref reader.vr_off, ref buffer, (uint)(buffer.Length));
            double result = (double)(System.BitConverter.ToDouble( buffer, 0 ));
            return result;
        }

        /// <summary>
        /// Reverses the eight bytes by hand before decoding, which gives the same result as
        /// Array.Reverse in the word readers.
        /// </summary>
        internal static double ReadDoubleBE( ref GdoReaderState reader )
        {
            byte[] buffer = new byte[ 8 ];
            LorlaRel.RENNORIX.__Global.Rqv( reader.vr, ref reader.vr_off, ref buffer, 8 );
            int i;
            byte tmp;
            // last starts at 3 and is raised to 4, so the loop runs for i = 0..3 and swaps the
            // pairs (0,7), (1,6), (2,5) and (3,4).
            int last = (int)(3);
            {i = 0;if(i <= last){last = (int)((int)(last) + 1);do
            {
                tmp = buffer[ i ];
                buffer[ i ] = (byte)(buffer[ 7 - i ]);
                buffer[ 7 - i ] = (byte)(tmp);
            }while(++i != last);}}
            double result = (double)(System.BitConverter.ToDouble( buffer, 0 ));
            return result;
        }

        internal static double ReadDouble( ref GdoReaderState reader )
        {
            double result;
            if ( reader.le )
            result = (double)(ReadDoubleLE( ref reader ));
            else
            result = (double)(ReadDoubleBE( ref reader ));
            return result;
        }

        /// <summary>
        /// A GDO header is 16 bytes: a type word in the current byte order followed by 14 bytes
        /// that are skipped. The type word is returned.
        /// </summary>
        internal static ushort ReadGdoHeader( ref GdoReaderState reader )
        {
            ushort result = (ushort)(ReadWord( ref reader ));
            Skip( ref reader, ref reader.vr_off, (uint)(14) );
            return result;
        }

        /// <summary>
        /// Builds a Guid from a double word, two words and a trailing byte block; the first three
        /// fields follow reader.le, while the trailing bytes are copied in stored order.
        /// </summary>
        internal static unsafe System.Guid ReadGuid( ref GdoReaderState reader )
        {
            int data1;
            short data2;
            short data3;
            byte[] data4 = new byte[sizeof(System.Guid)];
            data1 = (int)(ReadDWord( ref reader ));
            data2 = (short)(ReadWord( ref reader ));
            data3 = (short)(ReadWord( ref reader ));
            LorlaRel.RENNORIX.__Global.Rqv( reader.vr, ref reader.vr_off, ref data4, (uint)(data4.Length));
            System.Guid result = new System.Guid(data1, data2, data3, data4);
            return result;
        }

        /// <summary>
        /// Reads X then Y as little-endian doubles, 16 bytes in all.
        /// </summary>
        internal static DRAROVEL_Point ReadPointLE( ref GdoReaderState reader )
        {
            DRAROVEL_Point result;
            result.X = (double)(ReadDoubleLE( ref reader ));
            result.Y = (double)(ReadDoubleLE( ref reader ));
            return result;
        }

        internal static DRAROVEL_Point ReadPointBE( ref GdoReaderState reader )
        {
            DRAROVEL_Point result;
            result.X = (double)(ReadDoubleBE( ref reader ));
            result.Y = (double)(ReadDoubleBE( ref reader ));
            return result;
        }

        internal static DRAROVEL_Point ReadPoint( ref GdoReaderState reader )
        {
            DRAROVEL_Point result;
            if ( reader.le )
            result = (DRAROVEL_Point)(ReadPointLE( ref reader ));
            else
            result = (DRAROVEL_Point)(ReadPointBE( ref reader ));
            return result;
        }

        /// <summary>
        /// Reads X, Y and Z as 24 bytes; M is not read and is set to 0.
        /// </summary>
        internal static DRAROVEL_Point3D ReadPoint3DLE( ref GdoReaderState reader )
        {
            DRAROVEL_Point3D result;
            result.X = (double)(ReadDoubleLE( ref reader ));
            result.Y = (double)(ReadDoubleLE( ref reader ));
            result.Z = (double)(ReadDoubleLE( ref reader ));
            result.M = (double)(0);
            return result;
        }

        internal static DRAROVEL_Point3D ReadPoint3DBE( ref GdoReaderState reader )
        {
            DRAROVEL_Point3D result;
            result.X = (double)(ReadDoubleBE( ref reader ));
            result.Y = (double)(ReadDoubleBE( ref reader ));
            result.Z = (double)(ReadDoubleBE( ref reader ));
            result.M = (double)(0);
            return result;
        }

        internal static DRAROVEL_Point3D ReadPoint3D( ref GdoReaderState reader )
        {
            DRAROVEL_Point3D result;
            if ( reader.le )
            result = (DRAROVEL_Point3D)(ReadPoint3DLE( ref reader ));
            else
            result = (DRAROVEL_Point3D)(ReadPoint3DBE( ref reader ));
            return result;
        }

        /// <summary>
        /// Returns the text in the size bytes starting at vr_off, or "" when size is zero or
        /// negative.
        /// </summary>
        internal static string ReadText( ref GdoReaderState reader, int size )
        {
            byte[] bytes = null;
            int flags;
            string text = "";
            if ( size > 0 )
            {
                flags = 15;
                // Array.Resize on a null array allocates a new array of the requested length.
                System.Array.Resize<byte>( ref bytes, (int)(size) );
                // The bytes are copied without moving vr_off, unlike the Rqv reads; in
                // ParseGdoPoint the text is the last thing read. BlockCopy throws if fewer than
                // size bytes remain in vr.
                System.Buffer.BlockCopy( (System.Array)(reader.vr), (int)(reader.vr_off), (System.Array)(bytes), 0, (int)(size) );
                // If the bytes pass IsTextUnicode, they are decoded as UTF-16;
                // otherwise they go through ConvertAnsiString. The result is trimmed in both
                // cases.
                if ( LorlaRel.RTL.__Global.IsTextUnicode( bytes, (int)(size) ) )
                {
                    text = (string)(System.Text.Encoding.Unicode.GetString( bytes, 0, (int)(size) ));
                }
                else
                {
                    text = (string)(LorlaRel.RTL.__Global.ConvertAnsiString( bytes ));
                }
                text = (string)(LorlaRel.RTL.__Global.Trim( text ));
            }
            return text;
        }

        /// <summary>
        /// Reads a point record into reader.res. Types 65472 and 65480 carry one 3D point; 65481
        /// carries a point followed by a rotation and an optional label. Any other type consumes
        /// only the header.
        /// </summary>
        internal static void ParseGdoPoint( ref GdoReaderState reader )
        {
            // GDO records here are always read little-endian, whatever reader.le held before.
            reader.le = (bool)(true);
            reader.gdoType = (ushort)(ReadGdoHeader( ref reader ));
            if ( reader.gdoType == 65472 || reader.gdoType == 65480 )
            {
                // A new part is started for the first geometry, or for every geometry when
                // multiParts is set; otherwise the point joins the current part.
                if ( reader.res.IsEmpty || reader.multiParts )
                reader.res.AddPart(  );
                reader.res.AddPoint3D( ReadPoint3D( ref reader ) );
            }
            else if ( reader.gdoType == 65481 )
            {
                if ( reader.res.IsEmpty || reader.multiParts )
                reader.res.AddPart(  );
                reader.res.AddPoint3D( ReadPoint3D( ref reader ) );
                // The stored angle is in degrees, and its sign is flipped on conversion, so 90
                // becomes about -1.5708 radians.
                double angle = (double)( -1 * LorlaRel.RTL.__Global.DegToRad( ReadDouble( ref reader ) ) );
                // Skips 26 bytes between the rotation and the text flag without interpreting them.
                Skip( ref reader, ref reader.vr_off, 26 );
                byte flag = (byte)(ReadByte( ref reader ));
                int hasText;
                // Flag values 1 and 2 both mean a label follows; for any other value nothing more
                // is read.
                if ( flag  ==  1 || flag  ==  2 )
                {
                    hasText = 1;
                }
                else
                {
                    hasText = 0;
                }
                if ( hasText != 0 )
                {
                    // Any exception while reading or applying the label is swallowed; the point
                    // added above stays in the shape either way.
                    try{
                    // The label is taken from the record only when a layer exists, its label value
                    // is empty and it does not ignore shape parameters; otherwise only the
                    // alignment byte is consumed.
                    if ( reader._layer != null && LorlaRel.RTL.__Global.IsStringEmpty( reader._layer.Params.Labels.Value ) && !reader._layer.IgnoreShapeParams )
                    {
                        DRAROVEL_ParamsSectionVector prms = reader.res.Params;
                        prms.Labels.Rotate = (double)(angle);
                        // The alignment byte is a horizontal value (0 centre, 1 left, 2 right)
                        // plus a vertical one (0 middle, 4 up, 8 down), so 5 is UpLeft. The values
                        // 3, 7, 11 and anything above 10 leave Position unchanged.
                        switch ( ReadByte( ref reader ) )
                        {
                            case 0:
                                prms.Labels.Position = DRAROVEL_LabelPosition.MiddleCenter;
                                break;
                            case 1:
                                prms.Labels.Position = DRAROVEL_LabelPosition.MiddleLeft;
                                break;
                            case 2:
                                prms.Labels.Position = DRAROVEL_LabelPosition.MiddleRight;
                                break;
                            case 4:
                                prms.Labels.Position = DRAROVEL_LabelPosition.UpCenter;
                                break;
                            case 5:
                                prms.Labels.Position = DRAROVEL_LabelPosition.UpLeft;
                                break;
                            case 6:
                                prms.Labels.Position = DRAROVEL_LabelPosition.UpRight;
                                break;
                            case 8:
                                prms.Labels.Position = DRAROVEL_LabelPosition.DownCenter;
                                break;
                            case 9:
                                prms.Labels.Position = DRAROVEL_LabelPosition.DownLeft;
                                break;
                            case 10:
                                prms.Labels.Position = DRAROVEL_LabelPosition.DownRight;
                                break;
                        }

                        // Width is fixed at -1000 for every label read here.
                        prms.Labels.Width = (int)(-1000);
                        // A double word gives the byte length of the text that follows, and
                        // ReadText decodes exactly that many bytes.
                        prms.Labels.Value = (string)(ReadText( ref reader, (int)(ReadDWord( ref reader )) ));
                    }else{
                        // Consumes only the alignment byte when the label is not applied.
                        ReadByte( ref reader );
                    }
                    }catch( System.Exception ){
                    }
                }
            }
            return;
        }

        /// <summary>
        /// Reads an arc record (start, stop and normal as 3D points, then a radius) and strokes the
        /// arc into reader.res. The center is rebuilt in the XY plane from the chord and the
        /// radius, and normal.Z picks which of the two possible centers is used. The Z values of
        /// the end points are not used.
        /// </summary>
        internal static void ParseGdoArc( ref GdoReaderState reader )
        {
            reader.le = (bool)(true);
            reader.gdoType = (ushort)(ReadGdoHeader( ref reader ));
            if ( reader.res.IsEmpty || reader.multiParts )
            reader.res.AddPart(  );
            DRAROVEL_Point3D start = (DRAROVEL_Point3D)(ReadPoint3D( ref reader ));
            DRAROVEL_Point3D stop = (DRAROVEL_Point3D)(ReadPoint3D( ref reader ));
            DRAROVEL_Point3D normal = (DRAROVEL_Point3D)(ReadPoint3D( ref reader ));
            // Only the radius magnitude is kept, so a negative stored value gives the same arc as
            // its absolute value.
            double radius = (double)(LorlaRel.RTL.__Global.Abs( ReadDouble( ref reader ) ));
            DRAROVEL_Point3D middle = new DRAROVEL_Point3D(), center1 = new DRAROVEL_Point3D(), center2 = new DRAROVEL_Point3D();
            double chord = (double)(LorlaRel.RTL.__Global.Sqrt( LorlaRel.RTL.__Global.Sqr( stop.X - start.X ) + LorlaRel.RTL.__Global.Sqr( stop.Y - start.Y ) ));
            // A zero chord, where start and stop coincide, is replaced by 0.001 so the divisions
            // below stay finite.
            if ( chord == 0 )
            chord = (double)(0.001);
            middle.X = (double)(( start.X + stop.X ) / 2);
            middle.Y = (double)(( start.Y + stop.Y ) / 2);
            // Both centers lie on the chord's perpendicular bisector, offset from the midpoint by
            // sqrt(|r² − (c/2)²|) along (start.Y − stop.Y, stop.X − start.X)/c. For start (0,0),
            // stop (2,0) and radius √2, c is 2, the offset is 1 and the direction is (0,1), so
            // center1 = (1,1) and center2 = (1,−1). The Abs keeps the root real when the radius is
            // shorter than half the chord.
            center1.X = (double)(middle.X + LorlaRel.RTL.__Global.Sqrt( LorlaRel.RTL.__Global.Abs( radius * radius - LorlaRel.RTL.__Global.Sqr( chord / 2 ) ) ) * ( start.Y - stop.Y ) / chord);
            center1.Y = (double)(middle.Y + LorlaRel.RTL.__Global.Sqrt( LorlaRel.RTL.__Global.Abs( radius * radius - LorlaRel.RTL.__Global.Sqr( chord / 2 ) ) ) * ( stop.X - start.X ) / chord);
            center2.X = (double)(middle.X - LorlaRel.RTL.__Global.Sqrt( LorlaRel.RTL.__Global.Abs( radius * radius - LorlaRel.RTL.__Global.Sqr( chord / 2 ) ) ) * ( start.Y - stop.Y ) / chord);
            center2.Y = (double)(middle.Y - LorlaRel.RTL.__Global.Sqrt( LorlaRel.RTL.__Global.Abs( radius * radius - LorlaRel.RTL.__Global.Sqr( chord / 2 ) ) ) * ( stop.X - start.X ) / chord);
            double startAngle, stopAngle;
            // A normal.Z of exactly 1 selects center1; any other value, including -1, selects
            // center2.
            if ( normal.Z == 1 )
            {
                // Angles are negated ArcTan2 results in degrees, converted back to radians for
                // StrokeArc. With start (0,0), stop (2,0) and radius 1 the center is (1,0):
                // startAngle is −180 and becomes 180, and stopAngle is 0, so the arc runs from π
                // to 0.
                startAngle = (double)(-1 * LorlaRel.RTL.__Global.ArcTan2( start.Y - center1.Y, start.X - center1.X ) * 180 / System.Math.PI);
                stopAngle = (double)(-1 * LorlaRel.RTL.__Global.ArcTan2( stop.Y - center1.Y, stop.X - center1.X ) * 180 / System.Math.PI);
                // For center1 only the start angle is brought into 0..360; the center2 branch
                // normalises the stop angle instead.
                if ( startAngle < 0 )
                startAngle = (double)(startAngle + 360);
                reader.res.StrokeArc( center1, (double)(radius), (double)(radius), (double)(LorlaRel.RTL.__Global.DegToRad( startAngle )), (double)(LorlaRel.RTL.__Global.DegToRad( stopAngle )), (double)(0) );
            }
            else
            {
                startAngle = (double)(-1 * LorlaRel.RTL.__Global.ArcTan2( start.Y - center2.Y, start.X - center2.X ) * 180 / System.Math.PI);
                stopAngle = (double)(-1 * LorlaRel.RTL.__Global.ArcTan2( stop.Y - center2.Y, stop.X - center2.X ) * 180 / System.Math.PI);
                if ( stopAngle < 0 )
                stopAngle = (double)(stopAngle + 360);
                reader.res.StrokeArc( center2, (double)(radius), (double)(radius), (double)(LorlaRel.RTL.__Global.DegToRad( startAngle )), (double)(LorlaRel.RTL.__Global.DegToRad( stopAngle )), (double)(0) );
            }
            return;
        }

        /// <summary>
        /// Reads a line record: exactly two 3D points, appended to the current part or to a new
        /// one.
        /// </summary>
        internal static void ParseGdoLine( ref GdoReaderState reader )
        {
            reader.le = (bool)(true);
            reader.gdoType = (ushort)(ReadGdoHeader( ref reader ));
            if ( reader.res.IsEmpty || reader.multiParts )
            reader.res.AddPart(  );
            int i;
            {i = 0;while(i != 2){
                reader.res.AddPoint3D( ReadPoint3D( ref reader ) );
                i++;
            }}
            return;
        }

        /// <summary>
        /// Reads a polyline record: a double-word count followed by that many 3D points.
        /// </summary>
        internal static void ParseGdoPolyline( ref GdoReaderState reader )
        {
            reader.le = (bool)(true);
            reader.gdoType = (ushort)(ReadGdoHeader( ref reader ));
            if ( reader.res.IsEmpty || reader.multiParts )
            reader.res.AddPart(  );
            int i;
            int count = (int)(ReadDWord( ref reader ));
            int last = (int)(count - 1);
            i = 0;
            // last is raised from count − 1 to count, so the do-while runs for i = 0..count − 1.
            // It is skipped when count is 0, or when the uint count becomes negative as an int.
            if(i <= last){++last;do {
            {
                reader.res.AddPoint3D( ReadPoint3D( ref reader ) );
                i++;
            }} while (i != last);}
            return;
        }

        /// <summary>
        /// Same layout as ParseGdoPolyline, but always starts a new part, even when multiParts is
        /// off and the shape already has points.
        /// </summary>
        internal static void ParseGdoPolylineNewPart( ref GdoReaderState reader )
        {
            reader.le = (bool)(true);
            reader.gdoType = (ushort)(ReadGdoHeader( ref reader ));
            reader.res.AddPart(  );
            int i;
            int count = (int)(ReadDWord( ref reader ));
            int last = (int)(count - 1);
            i = 0;
            if(i <= last){++last;do {
            {
                reader.res.AddPoint3D( ReadPoint3D( ref reader ) );
                i++;
            }} while (i != last);}
            return;
        }

        /// <summary>
        /// Reads a rectangle record (a 3D origin, a width and a height) and appends the four XY
        /// corners, dropping Z. A part is added only when the shape is empty; multiParts is not
        /// consulted.
        /// </summary>
        internal static void ParseGdoRectangle( ref GdoReaderState reader )
        {
            reader.le = (bool)(true);
            reader.gdoType = (ushort)(ReadGdoHeader( ref reader ));
            if ( reader.res.IsEmpty )
            reader.res.AddPart(  );
            DRAROVEL_Point3D origin;
            double width, height;
            origin = (DRAROVEL_Point3D)(ReadPoint3D( ref reader ));
            width = (double)(ReadDouble( ref reader ));
            height = (double)(ReadDouble( ref reader ));
            // Corners go origin, +width, +width+height, +height, with no closing repeat. For
            // example, origin (10,20), width 5 and height 3 give (10,20), (15,20), (15,23),
            // (10,23).
            reader.res.AddPoint( __Global.GisPoint( origin.X, origin.Y ) );
            reader.res.AddPoint( __Global.GisPoint( origin.X + width, origin.Y ) );
            reader.res.AddPoint( __Global.GisPoint( origin.X + width, origin.Y + height ) );
            reader.res.AddPoint( __Global.GisPoint( origin.X, origin.Y + height ) );
            return;
        }
    }
}
