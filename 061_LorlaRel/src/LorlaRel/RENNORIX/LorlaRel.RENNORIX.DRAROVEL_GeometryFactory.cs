/*
 * Serializes polygon shapes and geometry collections into several exchange formats: a binary GDO
 * layout, GeoJSON text, WKT and EWKT, GML, WKB and EWKB, and a raw multipatch byte block. Most
 * exporters lock the shape with DRAROVEL_Lock.Projection before reading it and release the lock in
 * a finally block, so early returns made inside the try still unlock. The collection exporters
 * call each member's own export, then splice the resulting strings or byte arrays into one output.
 * Binary output is written into an array from VarArrayCreate whose size is computed in advance, so
 * the byte count has to match exactly what the writers emit.
 */
namespace LorlaRel.RENNORIX
{
    using System;
    using System.Media;
    using System.Text;
    using LorlaRel.RTL;

    public partial class DRAROVEL_GeometryFactory
    {
    /// <summary>
    /// Writes a polygon shape into _gdo as GDO bytes. A shape with exactly one ring becomes a
    /// single ring record. Any other part count is grouped into polygons, each made of an outer
    /// ring and the hole parts that follow it. These are written as a collection record, and each
    /// polygon in it carries its own length prefix. Every point takes three doubles, whatever the
    /// shape's dimension.
    /// </summary>
    public static void GisExportPolygonToGDO( DRAROVEL_Shape _shp, ref object _gdo )
    {
        // ctx carries the original shape (_shp), the working polygon (shp) and the ring count to
        // the helpers that take it by ref.
        PolygonRingState ctx = new PolygonRingState() ;
        ctx._shp = _shp ;
        uint size = ( uint)( 0 ) ;
        uint polyCount = ( uint)( 0 ) ;
        uint val = 0 ;
        uint pointCount = 0 ;
        uint lastPoint = 0 ;
        uint lastPart = 0 ;
        uint firstPart = 0 ;
        uint polyNo = 0 ;
        uint partNo = 0 ;
        uint pointNo = 0 ;
        uint outerSize = 0 ;
        uint holesSize = 0 ;
        uint holesCount = 0 ;
        bool converted = false ;
        byte[] buf ;
        int pos ;
        DRAROVEL_Point ptg;
        DRAROVEL_Point3D ptg3D;

        // These returns happen before Lock, so no Unlock is owed and _gdo keeps whatever the
        // caller passed in.
        if ( ctx._shp == null )
            return ;
        if ( ctx._shp.IsEmpty )
            return ;

        ctx._shp.Lock( DRAROVEL_Lock.Projection ) ;

        try
        {
            // U5WC supplies the polygon that later reads go through as ctx.shp. The finally block
            // releases it with FreeObject, and that also happens on the early return for zero
            // parts.
            ctx.shp = U5WC( ref ctx, ref converted ) ;

            pointCount = 0 ;
            ctx.rings = ( uint)ctx.shp.GetNumParts() ;
            // A shape with no parts gets a one-element array (bounds 0..0) instead of a record.
            if ( ctx.rings == 0 )
            {
                _gdo = LorlaRel.RTL.__Global.VarArrayCreate( new int[]{0, 0}, 5 ) ;
                return ;
            }

            if ( ctx.rings == 1 )
            {
                pointCount = ( uint)ctx.shp.GetPartSize( 0 ) ;
                // The size is 20 bytes for the five leading uint values plus 24 bytes per point
                // (three 8-byte doubles). For example, a closed square of 5 points needs 20 + 5*24
                // = 140 bytes, with bounds 0..139.
                size = ( uint)( 20 + ( pointCount * 24 ) ) ;
                _gdo = LorlaRel.RTL.__Global.VarArrayCreate( new int[]{0, unchecked((int)(size-1))}, 5 ) ;

                // The new array is used as a byte[] and filled in place, and each writer call
                // advances pos.
                buf = (byte[])_gdo ;

                pos = 0 ;
                // Four fixed header words start the record. The first word, 0x0FD2FFC3, marks a
                // ring record, while 0x0FD2FFC6 and 0x0FD2FFC5 open the collection and
                // holed-polygon records further down. The other three words are the same in every
                // record in this file, and the fifth word is the point count.
                val = ( uint)( 0x0FD2FFC3 ) ;
                __Global.Oqg( ref buf, ref pos, val ) ;
                val = ( uint)( 0x11CF8CBC ) ;
                __Global.Oqg( ref buf, ref pos, val ) ;
                val = ( uint)( 581291 ) ;
                __Global.Oqg( ref buf, ref pos, val ) ;
                val = ( uint)( 0x69B70136 ) ;
                __Global.Oqg( ref buf, ref pos, val ) ;
                val = pointCount ;
                __Global.Oqg( ref buf, ref pos, val ) ;
                lastPoint = pointCount - 1 ;
                // lastPoint is unsigned and the bound is inclusive, so the loop visits points 0
                // through pointCount - 1.
                for (pointNo = 0; pointNo <= lastPoint; ++pointNo )
                {
                    // XYM points write X, Y and M. XYZ and XYZM points write X, Y and Z, so the M
                    // of an XYZM point is not written. Any other dimension writes the 2D point
                    // through Tq0 followed by 0.0. This keeps every point at the three values the
                    // size formula counted.
                    switch (ctx._shp.Dimension)
                    {
                        case DRAROVEL_DimensionType.XYZ:
                        case DRAROVEL_DimensionType.XYM:
                        case DRAROVEL_DimensionType.XYZM: 
                            ptg3D = ctx._shp.GetPoint3D( 0, unchecked((int) pointNo) ) ;
                            switch (ctx._shp.Dimension)
                            {
                                case DRAROVEL_DimensionType.XYM:
                                    __Global.FqU( ref buf, ref pos, ptg3D.X );
                                    __Global.FqU( ref buf, ref pos, ptg3D.Y );
                                    __Global.FqU( ref buf, ref pos, ptg3D.M );
                                    break;
                                default: 
                                    __Global.FqU( ref buf, ref pos, ptg3D.X );
                                    __Global.FqU( ref buf, ref pos, ptg3D.Y );
                                    __Global.FqU( ref buf, ref pos, ptg3D.Z );
                                    break;
                            }

                            break;
                        default: 
                            ptg = ctx.shp.GetPoint( 0, unchecked((int) pointNo) ) ;
                            __Global.Tq0( ref buf, ref pos, ptg );
                            __Global.FqU( ref buf, ref pos, 0.0D );
                            break;
                    }

                }
            }
            else
            {
                // B5Wl returns both the total byte size and the number of polygons. The array is
                // never resized afterwards, so that size must equal everything the loop below
                // writes.
                B5Wl( ref ctx, ref size, ref polyCount ) ;
                _gdo = LorlaRel.RTL.__Global.VarArrayCreate( new int[]{0, unchecked((int)(size-1))}, 5 ) ;
                buf = (byte[])_gdo ;

                pos = 0 ;
                // This is the collection header, and its fifth word is the number of polygons
                // rather than points.
                val = ( uint)( 0x0FD2FFC6 ) ;
                __Global.Oqg( ref buf, ref pos, val ) ;
                val = ( uint)( 0x11CF8CBC ) ;
                __Global.Oqg( ref buf, ref pos, val ) ;
                val = ( uint)( 581291 ) ;
                __Global.Oqg( ref buf, ref pos, val ) ;
                val = ( uint)( 0x69B70136 ) ;
                __Global.Oqg( ref buf, ref pos, val ) ;
                val = polyCount ;
                __Global.Oqg( ref buf, ref pos, val ) ;
                firstPart = 0 ;
                // polyNo only counts polygons. firstPart is the part index of the current
                // polygon's outer ring.
                for (polyNo = 1; polyNo <= polyCount; ++polyNo )
                {
                    // For the polygon whose outer ring is at firstPart, X5Wx reports the byte size
                    // of the outer ring, the byte size of its holes block, and how many hole parts
                    // follow it.
                    X5Wx( ref ctx, firstPart, ref outerSize, ref holesSize, ref holesCount ) ;
                    if ( holesCount > 0 )
                    {
                        // The holed polygon's length prefix is 24 + outerSize + holesSize. It is
                        // written at pos, just before the two regions filled below.
                        val = ( uint)(24 + outerSize + holesSize) ;
                        __Global.Oqg( ref buf, ref pos, val ) ;
                        // Two cursors start here. headPos writes the holed-polygon header and the
                        // outer ring straight after the prefix. dataPos is passed by ref to m5WI
                        // together with 20 + outerSize, and from there it receives the holes
                        // block. Both regions are filled while walking the parts, and pos only
                        // catches up afterwards.
                        int headPos = pos ;
                        int dataPos = headPos ;
                        m5WI( ref ctx, ref dataPos, 20 + outerSize ) ;

                        // This holed-polygon header carries outerSize as its fifth word.
                        val = ( uint)( 0x0FD2FFC5 ) ;
                        __Global.Oqg( ref buf, ref headPos, val ) ;
                        val = ( uint)( 0x11CF8CBC ) ;
                        __Global.Oqg( ref buf, ref headPos, val ) ;
                        val = ( uint)( 581291 ) ;
                        __Global.Oqg( ref buf, ref headPos, val ) ;
                        val = ( uint)( 0x69B70136 ) ;
                        __Global.Oqg( ref buf, ref headPos, val ) ;
                        val = outerSize ;
                        __Global.Oqg( ref buf, ref headPos, val ) ;
                        // holesSize goes at dataPos, ahead of a nested collection header whose
                        // fifth word is holesCount.
                        val = holesSize ;
                        __Global.Oqg( ref buf, ref dataPos, val ) ;

                        val = ( uint)( 0x0FD2FFC6 ) ;
                        __Global.Oqg( ref buf, ref dataPos, val ) ;
                        val = ( uint)( 0x11CF8CBC ) ;
                        __Global.Oqg( ref buf, ref dataPos, val ) ;
                        val = ( uint)( 581291 ) ;
                        __Global.Oqg( ref buf, ref dataPos, val ) ;
                        val = ( uint)( 0x69B70136 ) ;
                        __Global.Oqg( ref buf, ref dataPos, val ) ;
                        val = holesCount ;
                        __Global.Oqg( ref buf, ref dataPos, val ) ;

                        // The loop bound is inclusive, covering the outer ring plus holesCount
                        // holes. For example, firstPart 3 with holesCount 2 walks parts 3, 4 and
                        // 5.
                        lastPart = firstPart + holesCount;
                        for (partNo = firstPart; partNo <= lastPart; ++partNo )
                        {
                            // The outer ring is written through headPos, and all holes go through
                            // dataPos.
                            if (partNo == firstPart)
                            {
                                pointCount = unchecked((uint)(ctx.shp.GetPartSize( unchecked((int) partNo) ))) ;

                                val = ( uint)( 0x0FD2FFC3 ) ;
                                __Global.Oqg( ref buf, ref headPos, val ) ;
                                val = ( uint)( 0x11CF8CBC ) ;
                                __Global.Oqg( ref buf, ref headPos, val ) ;
                                val = ( uint)( 581291 ) ;
                                __Global.Oqg( ref buf, ref headPos, val ) ;
                                val = ( uint)( 0x69B70136 ) ;
                                __Global.Oqg( ref buf, ref headPos, val ) ;
                                val = pointCount ;
                                __Global.Oqg( ref buf, ref headPos, val ) ;
                                lastPoint = pointCount - 1;
                                for (pointNo = 0; pointNo <= lastPoint; ++pointNo )
                                {
                                    switch (ctx._shp.Dimension)
                                    {
                                        case DRAROVEL_DimensionType.XYZ:
                                        case DRAROVEL_DimensionType.XYM:
                                        case DRAROVEL_DimensionType.XYZM: 
                                            ptg3D = ctx._shp.GetPoint3D( unchecked((int) partNo), unchecked((int) pointNo) ) ;
                                            switch (ctx._shp.Dimension)
                                            {
                                                case DRAROVEL_DimensionType.XYM:
                                                    __Global.FqU( ref buf, ref headPos, ptg3D.X );
                                                    __Global.FqU( ref buf, ref headPos, ptg3D.Y );
                                                    __Global.FqU( ref buf, ref headPos, ptg3D.M );
                                                    break;
                                                default: 
                                                    __Global.FqU( ref buf, ref headPos, ptg3D.X );
                                                    __Global.FqU( ref buf, ref headPos, ptg3D.Y );
                                                    __Global.FqU( ref buf, ref headPos, ptg3D.Z );
                                                    break;
                                            }

                                            break;
                                        default: 
                                            ptg = ctx.shp.GetPoint( unchecked((int) partNo), unchecked((int) pointNo) ) ;
                                            __Global.Tq0( ref buf, ref headPos, ptg );
                                            __Global.FqU( ref buf, ref headPos, 0.0D );
                                            break;
                                    }

                                }
                            }
                            else
                            {
                                // y5Wf decides, hole by hole, whether the hole is written. A hole
                                // it rejects adds nothing at dataPos.
                                if (y5Wf( ref ctx, unchecked((int)(firstPart)), unchecked((int)(partNo)) ))
                                {
                                    pointCount = unchecked((uint)(ctx.shp.GetPartSize( unchecked((int) partNo) ))) ;

                                    // Each hole gets its own length, 20 + 24 * pointCount, ahead
                                    // of its ring record. For example, a 4-point hole gets 20 + 96
                                    // = 116.
                                    val = ( uint)( 20 + ( pointCount * 24 ) ) ;
                                    __Global.Oqg( ref buf, ref dataPos, val ) ;

                                    val = ( uint)( 0x0FD2FFC3 ) ;
                                    __Global.Oqg( ref buf, ref dataPos, val ) ;
                                    val = ( uint)( 0x11CF8CBC ) ;
                                    __Global.Oqg( ref buf, ref dataPos, val ) ;
                                    val = ( uint)( 581291 ) ;
                                    __Global.Oqg( ref buf, ref dataPos, val ) ;
                                    val = ( uint)( 0x69B70136 ) ;
                                    __Global.Oqg( ref buf, ref dataPos, val ) ;
                                    val = pointCount ;
                                    __Global.Oqg( ref buf, ref dataPos, val ) ;
                                    lastPoint = pointCount - 1;
                                    for (pointNo = 0; pointNo <= lastPoint; ++pointNo )
                                    {
                                        switch (ctx._shp.Dimension)
                                        {
                                            case DRAROVEL_DimensionType.XYZ:
                                            case DRAROVEL_DimensionType.XYM:
                                            case DRAROVEL_DimensionType.XYZM: 
                                                ptg3D = ctx._shp.GetPoint3D( unchecked((int) partNo), unchecked((int) pointNo) ) ;
                                                switch (ctx._shp.Dimension)
                                                {
                                                    case DRAROVEL_DimensionType.XYM:
                                                        __Global.FqU( ref buf, ref dataPos, ptg3D.X );
                                                        __Global.FqU( ref buf, ref dataPos, ptg3D.Y );
                                                        __Global.FqU( ref buf, ref dataPos, ptg3D.M );
                                                        break;
                                                    default: 
                                                        __Global.FqU( ref buf, ref dataPos, ptg3D.X );
                                                        __Global.FqU( ref buf, ref dataPos, ptg3D.Y );
                                                        __Global.FqU( ref buf, ref dataPos, ptg3D.Z );
                                                        break;
                                                }

                                                break;
                                            default: 
                                                ptg = ctx.shp.GetPoint( unchecked((int) partNo), unchecked((int) pointNo) ) ;
                                                __Global.Tq0( ref buf, ref dataPos, ptg );
                                                __Global.FqU( ref buf, ref dataPos, 0.0D );
                                                break;
                                        }

                                    }
                                }
                            }

                        }
                        // The main cursor moves to the end of the holes block, which is where the
                        // next polygon's length prefix is written.
                        pos = dataPos ;
                    }
                    else
                    {
                        // A polygon without holes uses outerSize as its length prefix, followed by
                        // one ring record written at pos.
                        val = outerSize ;
                        __Global.Oqg( ref buf, ref pos, val ) ;

                        pointCount = unchecked((uint)(ctx.shp.GetPartSize( unchecked((int) firstPart) ))) ;

                        val = ( uint)( 0x0FD2FFC3 ) ;
                        __Global.Oqg( ref buf, ref pos, val ) ;
                        val = ( uint)( 0x11CF8CBC ) ;
                        __Global.Oqg( ref buf, ref pos, val ) ;
                        val = ( uint)( 581291 ) ;
                        __Global.Oqg( ref buf, ref pos, val ) ;
                        val = ( uint)( 0x69B70136 ) ;
                        __Global.Oqg( ref buf, ref pos, val ) ;
                        val = pointCount ;
                        __Global.Oqg( ref buf, ref pos, val ) ;
                        lastPoint = pointCount - 1;
                        for (pointNo = 0; pointNo <= lastPoint; ++pointNo )
                        {
                            switch (ctx._shp.Dimension)
                            {
                                case DRAROVEL_DimensionType.XYZ:
                                case DRAROVEL_DimensionType.XYM:
                                case DRAROVEL_DimensionType.XYZM: 
                                    ptg3D = ctx._shp.GetPoint3D( unchecked((int) firstPart), unchecked((int) pointNo) ) ;
                                    switch (ctx._shp.Dimension)
                                    {
                                        case DRAROVEL_DimensionType.XYM:
                                            __Global.FqU( ref buf, ref pos, ptg3D.X );
                                            __Global.FqU( ref buf, ref pos, ptg3D.Y );
                                            __Global.FqU( ref buf, ref pos, ptg3D.M );
                                            break;
                                        default: 
                                            __Global.FqU( ref buf, ref pos, ptg3D.X );
                                            __Global.FqU( ref buf, ref pos, ptg3D.Y );
                                            __Global.FqU( ref buf, ref pos, ptg3D.Z );
                                            break;
                                    }

                                    break;
                                default: 
                                    ptg = ctx.shp.GetPoint( unchecked((int) firstPart), unchecked((int) pointNo) ) ;
                                    __Global.Tq0( ref buf, ref pos, ptg );
                                    __Global.FqU( ref buf, ref pos, 0.0D );
                                    break;
                            }

                        }
                    }

                    // Parts are consumed in order: outer ring, its holes, then the next outer
                    // ring. For example, parts [outer, hole, hole, outer] move firstPart from 0 to
                    // 3 for the second polygon.
                    firstPart += holesCount + 1;
                }

            }

        }
        finally
        {
            // FreeObject takes an object by ref, so its result is cast back into ctx.shp. The
            // Unlock that follows pairs with the Lock taken before the try.
            object oz = ctx.shp;
            LorlaRel.RTL.__Global.FreeObject( ref oz );
            ctx.shp = (DRAROVEL_ShapePolygon)oz;
            ctx._shp.Unlock();
        }
    }

    /// <summary>
    /// Builds GeoJSON text for a polygon shape in ctx.sb. A single ring, or a shape that M5Wh
    /// counts as one polygon, is written through H5Wn. Larger counts become a MultiPolygon whose
    /// members are arrays of rings. A null shape returns null rather than "", and an empty shape
    /// that doesn't reach H5Wn returns "".
    /// </summary>
    public static String GisExportPolygonToJSON( DRAROVEL_Shape _shp )
    {
        String result = default(String);
        PrecisionTextBuilderState ctx = new PrecisionTextBuilderState() ;
        ctx._shp = _shp ;
        uint polyCount = ( uint)( 0 ) ;
        uint pointNo = 0 ;
        uint pointCount = 0 ;
        uint lastPoint = 0 ;
        uint lastPart = 0 ;
        uint polyNo = 0 ;
        uint partNo = 0 ;
        uint holesCount = ( uint)( 0 ) ;
        uint firstPart = 0 ;

        if ( ctx._shp == null )
            return result ;

        // ctx.prec and ctx.sb are set before any helper receives ctx.
        ctx.prec = getDoubleToStringPrecision() ;
        ctx.sb = new StringBuilder();

        ctx._shp.Lock( DRAROVEL_Lock.Projection ) ;

        try
        {
            // The part count is read from the original shape; this method works on _shp
            // throughout.
            ctx.rings = ( uint)ctx._shp.GetNumParts() ;
            if ( ctx.rings == 1 )
            {
                H5Wn( ref ctx ) ;
            }
            else
            {
                // M5Wh reports how many polygons the parts form, each being an outer ring plus its
                // following holes.
                M5Wh( ref ctx, ref polyCount ) ;
                if ( polyCount == 1 )
                {
                    H5Wn( ref ctx ) ;
                }
                else if ( !ctx._shp.IsEmpty )
                {
                    // The output shape is {"type":"MultiPolygon","coordinates":[polygon,...]},
                    // where each polygon is [ring,...] and each ring is [point,...].
                    ctx.sb.Append( "{\"type\":\"MultiPolygon\","+"\"coordinates\":[" );
                    firstPart = 0 ;
                    for (polyNo = 1; polyNo <= polyCount; ++polyNo )
                    {
                        // q5WZ reports how many hole parts follow the outer ring at firstPart.
                        q5WZ( ref ctx, firstPart, ref holesCount ) ;
                        if ( holesCount > 0 )
                        {
                            ctx.sb.Append( '[' );
                            // The bound is inclusive, covering the outer ring plus its holes.
                            lastPart = firstPart + holesCount;
                            for (partNo = firstPart; partNo <= lastPart; ++partNo )
                            {
                                ctx.sb.Append( '[' );
                                if (partNo == firstPart)
                                {
                                    pointCount = unchecked((uint)(ctx._shp.GetPartSize( unchecked((int) partNo) ))) ;
                                    lastPoint = pointCount - 1;
                                    for (pointNo = 0; pointNo <= lastPoint; ++pointNo )
                                    {
                                        e5Ww( ref ctx, unchecked((int) partNo), unchecked((int) pointNo) ) ;
                                        // Commas go between points but not after the last one, so
                                        // a 5-point ring gets 4 commas.
                                        if (pointNo < ( pointCount - 1 ))
                                            ctx.sb.Append( ',' );
                                    }
                                }
                                else
                                {
                                    // Only holes that T5Wk accepts get their coordinates appended.
                                    if (T5Wk( ref ctx, unchecked((int)(firstPart)), unchecked((int)(partNo)) ))
                                    {
                                        pointCount = unchecked((uint)(ctx._shp.GetPartSize( unchecked((int) partNo) ))) ;
                                        lastPoint = pointCount - 1;
                                        for (pointNo = 0; pointNo <= lastPoint; ++pointNo )
                                        {
                                            e5Ww( ref ctx, unchecked((int) partNo), unchecked((int) pointNo) ) ;
                                            if (pointNo < ( pointCount - 1 ))
                                                ctx.sb.Append( ',' );
                                        }
                                    }
                                }

                                ctx.sb.Append( ']' );
                                // A comma follows every ring except the polygon's last part.
                                if (partNo < ( firstPart + holesCount ))
                                    ctx.sb.Append( ',' );
                            }
                            ctx.sb.Append( ']' );
                        }
                        else
                        {
                            // A polygon without holes is written as [[...]], a polygon array
                            // holding its single ring.
                            ctx.sb.Append( "[[" );
                            pointCount = unchecked((uint)(ctx._shp.GetPartSize( unchecked((int) firstPart) ))) ;
                            lastPoint = pointCount - 1;
                            for (pointNo = 0; pointNo <= lastPoint; ++pointNo )
                            {
                                e5Ww( ref ctx, unchecked((int) firstPart), unchecked((int) pointNo) ) ;
                                if (pointNo < ( pointCount - 1 ))
                                    ctx.sb.Append( ',' );
                            }
                            ctx.sb.Append( "]]" );
                        }

                        // Polygons are separated by commas, with none after the last.
                        if (polyNo < polyCount)
                            ctx.sb.Append( ',' );
                        // This steps past the outer ring and its holes, in the same part order as
                        // the GDO exporter.
                        firstPart = firstPart + holesCount + 1;
                    }

                    ctx.sb.Append( "]}" );
                }
            }

        }
        finally
        {
            // ToString runs before FreeObject releases the builder, and Unlock pairs with the Lock
            // above.
            result = ctx.sb.ToString();
            object oz = ctx.sb;
            LorlaRel.RTL.__Global.FreeObject( ref oz );
            ctx.sb = (StringBuilder)oz;
            ctx._shp.Unlock();
        }
        return result ;
    }

    /// <summary>
    /// Extended WKT for a geometry collection. _srid &gt; 0 adds an "SRID=n;" prefix. _ver 0 drops
    /// the space before the dimension suffix; any other value keeps it. The shape must be a
    /// DRAROVEL_ShapeComplex or the cast throws. Each member is written with its own ExportToWKT.
    /// </summary>
    public static System.String GisExportComplexToEWKT( DRAROVEL_Shape _shp, System.Int32 _srid, System.Int32 _ver )
    {
        System.String result = "";
        int last = default(int);

        // A null shape returns "" before locking.
        if ( _shp == null )
            return result ;

        // The cast runs before Lock, so a shape of any other type throws while still unlocked. A
        // collection with no members gives last = -1.
        last = ((DRAROVEL_ShapeComplex)_shp).ShapesCount - 1 ;

        _shp.Lock( DRAROVEL_Lock.Projection ) ;

        try
        {
            if ( _srid > 0 )
            {
                // Both branches emit the same number, because the EPSG branch runs only when EPSG
                // equals _srid. For example, _srid 2180 gives "SRID=2180;" either way.
                if ( (_shp.Layer != null) && (_shp.Layer.CS != null) && (_shp.Layer.CS.EPSG > 0 ) && (_shp.Layer.CS.EPSG == _srid ) )
                {
                    result = LorlaRel.RTL.__Global.Format( "SRID=%d;", new object[]{_shp.Layer.CS.EPSG} ) ;
                }
                else
                {
                    result = LorlaRel.RTL.__Global.Format( "SRID=%d;", new object[]{_srid} ) ;
                }
            }
            else
            {
                result = "" ;
            }

            // The two %s placeholders are filled below with the separator and the dimension
            // suffix.
            result = result+"GEOMETRYCOLLECTION%s%s";
            
            string _p_ver = "" ;
            if ( _ver == 0 )
            {
                _p_ver = "" ;
            }
            else
            {
                _p_ver = new string(' ',1) ;
            }

            // XY and XYZ get no suffix. XYZM gets ZM, XYM gets M, and any other dimension gets Z.
            // For example, XYM with _ver 0 gives "GEOMETRYCOLLECTIONM", and with _ver 1 gives
            // "GEOMETRYCOLLECTION M".
            switch (_shp.Dimension)
            {
                case DRAROVEL_DimensionType.XY:
                case DRAROVEL_DimensionType.XYZ: 
                    result = LorlaRel.RTL.__Global.Format( result, new object[]{"", "" } );
                    break;
                case DRAROVEL_DimensionType.XYZM: 
                    result = LorlaRel.RTL.__Global.Format( result, new object[]{_p_ver, "ZM" } );
                    break;
                case DRAROVEL_DimensionType.XYM: 
                    result = LorlaRel.RTL.__Global.Format( result, new object[]{_p_ver, 'M' } );
                    break;
                default: 
                    result = LorlaRel.RTL.__Global.Format( result, new object[]{_p_ver, 'Z' } );
                    break;
            }

            // A collection without members yields, for example, "SRID=2180;GEOMETRYCOLLECTION
            // EMPTY".
            if ( last < 0 )
            {
                result = result+" EMPTY";
            }
            else
            {
                result = result+"(";
                for (int j = 0; j <= last; ++j )
                {

                    // Members are written with plain ExportToWKT, so only the collection text
                    // carries the SRID prefix. Member texts are separated by commas.
                    result = result+((DRAROVEL_ShapeComplex)_shp).GetShape( j ).ExportToWKT();
                    if (j < last)
                        result = result+",";
                }
                result = result+")";
            }

        }
        finally
        {
            _shp.Unlock();
        }
        return result ;
    }

    public static System.String GisExportComplexToEWKT( DRAROVEL_Shape _shp, System.Int32 _srid )
    {
        // This overload passes _ver 1, which keeps the space before the suffix.
        string result = GisExportComplexToEWKT( _shp, _srid, 1 ) ;
        return result ;
    }

    public static System.String GisExportComplexToEWKT( DRAROVEL_Shape _shp )
    {
        // This overload passes _srid 0, so no SRID prefix is written.
        string result = GisExportComplexToEWKT( _shp, 0, 1 ) ;
        return result ;
    }

    public static System.String GisExportComplexToWKT( DRAROVEL_Shape _shp )
    {
        System.String result = "";
        int last = default(int);

        if ( _shp == null )
            return result ;

        // The cast runs before Lock, as in the EWKT exporter, and no members gives last = -1.
        last = ((DRAROVEL_ShapeComplex)_shp).ShapesCount - 1 ;

        _shp.Lock( DRAROVEL_Lock.Projection ) ;

        try
        {
            // Unlike the EWKT form, every suffix here carries its own leading space. XY and XYZ
            // get none, and any dimension not listed falls to " Z".
            result = "GEOMETRYCOLLECTION%s";
            switch (_shp.Dimension)
            {
                case DRAROVEL_DimensionType.XY:
                case DRAROVEL_DimensionType.XYZ: 
                    result = LorlaRel.RTL.__Global.Format( result, new object[]{"" } );
                    break;
                case DRAROVEL_DimensionType.XYZM: 
                    result = LorlaRel.RTL.__Global.Format( result, new object[]{" ZM" } );
                    break;
                case DRAROVEL_DimensionType.XYM: 
                    result = LorlaRel.RTL.__Global.Format( result, new object[]{" M" } );
                    break;
                default: 
                    result = LorlaRel.RTL.__Global.Format( result, new object[]{" Z" } );
                    break;
            }

            // No members gives, for example, "GEOMETRYCOLLECTION ZM EMPTY".
            if ( last < 0 )
            {
                result = result+" EMPTY";
            }
            else
            {
                result = result+"(";
                for (int j = 0; j <= last; ++j )
                {

                    result = result+((DRAROVEL_ShapeComplex)_shp).GetShape( j ).ExportToWKT();
                    if (j < last)
                        result = result+',';
                }
                result = result+')';
            }

        }
        finally
        {
            _shp.Unlock();
        }
        return result ;
    }

    public static System.String GisExportComplexToGML( DRAROVEL_Shape _shp )
    {
        System.String result = "";
        int last = default(int);
        String header = default(String);

        if ( _shp == null )
            return result ;

        // No members returns "" before locking, where the WKT exporters emit EMPTY instead.
        last = ((DRAROVEL_ShapeComplex)_shp).ShapesCount - 1 ;
        if (last < 0)
            return result ;

        _shp.Lock( DRAROVEL_Lock.Projection ) ;

        try
        {
            // The opening tag is added after the loop, giving <MultiGeometry> followed by one
            // <geometryMember> element per member and then </MultiGeometry>.
            header = "<MultiGeometry>";
            for (int k = 0; k <= last; ++k )
            {

                result = result+"<geometryMember>"+((DRAROVEL_ShapeComplex)_shp).GetShape( k ).ExportToGML();
                result = result+"</geometryMember>";
            }
            result = header+result+"</MultiGeometry>";
        }
        finally
        {
            _shp.Unlock();
        }

        return result ;
    }

    /// <summary>
    /// Writes a geometry collection into _ewkb as EWKB when the chosen SRID is positive, otherwise
    /// as WKB. Each member is exported into parts first, then the total size is summed and the
    /// collection header is written. After that, each member's bytes are appended. With an SRID,
    /// the SRID appears once in the collection header and is removed from each member as it is
    /// copied.
    /// </summary>
    public static void GisExportComplexToEWKB( DRAROVEL_Shape _shp, System.Int32 _srid, ref object _ewkb )
    {
        uint size = ( uint)( 0 ) ;
        uint shapeNo = ( uint)( 0 ) ;
        byte[] byteOrder = new byte[1]; byte[] typeByte = new byte[1]; uint geomType ;
        byte[] subBuf ;
        int pos ;
        int subPos ;
        byte[] buf ;
        uint subSize ;
        uint last ;
        uint count ;
        int countInt ;
        object[] parts = null;

        // A null shape returns without touching _ewkb. The cast runs before Lock.
        if ( _shp == null )
            return ;
        count = ( uint)(((DRAROVEL_ShapeComplex)_shp).ShapesCount) ;
        countInt = unchecked((int)(count)) ;

        _shp.Lock( DRAROVEL_Lock.Projection ) ;

        try
        {
            int srid ;
            // As in the EWKT exporter, the resulting srid always equals _srid.
            if ((_shp.Layer != null) && (_shp.Layer.CS != null) && (_shp.Layer.CS.EPSG > 0 ) && (_shp.Layer.CS.EPSG == _srid ) )
            {
                srid = _shp.Layer.CS.EPSG ;
            }
            else
            {
                srid = _srid ;
            }

            // Each slot is seeded with a new object and then filled through ref by the member's
            // exporter. With an SRID, the exporter is chosen from the member's ShapeType and given
            // the same srid. Without one, ExportToWKB is used.
            System.Array.Resize<object>(ref parts, countInt) ;
            for (int idx = 0; idx <= countInt-(1); ++idx )
            {
                parts[idx] = new object(); 
                if ( srid > 0 )
                {
                    switch (((DRAROVEL_ShapeComplex)_shp).GetShape( idx ).ShapeType)
                    {
                        case DRAROVEL_ShapeType.Point: 
                            GisExportPointToEWKB( ((DRAROVEL_ShapeComplex)_shp).GetShape( idx ), srid, ref parts[idx] ) ;
                            break;
                        case DRAROVEL_ShapeType.MultiPoint: 
                            GisExportMultiPointToEWKB( ((DRAROVEL_ShapeComplex)_shp).GetShape( idx ), srid, ref parts[idx] ) ;
                            break;
                        case DRAROVEL_ShapeType.Arc: 
                            GisExportArcToEWKB( ((DRAROVEL_ShapeComplex)_shp).GetShape( idx ), srid, ref parts[idx] ) ;
                            break;
                        case DRAROVEL_ShapeType.Polygon: 
                            GisExportPolygonToEWKB( ((DRAROVEL_ShapeComplex)_shp).GetShape( idx ), srid, ref parts[idx] ) ;
                            break;
                        case DRAROVEL_ShapeType.Complex:
                            GisExportComplexToEWKB( ((DRAROVEL_ShapeComplex)_shp).GetShape( idx ), srid, ref parts[idx] ) ;
                            break;
                    }

                }
                else
                {
                    ((DRAROVEL_ShapeComplex)_shp).GetShape( idx ).ExportToWKB( ref parts[idx] ) ;
                }

            }
            // The header is 1 byte-order byte + 4 type bytes + 4 count bytes = 9 bytes, or 13
            // bytes with the 4-byte SRID.
            if ( srid > 0 )
            {
                size = 13 ;
            }
            else
            {
                size = 9 ;
            }
            if (countInt > 0)
            {
                last = ( uint)( countInt-(1)) ;
                for (shapeNo = 0; shapeNo <= last; ++shapeNo )
                {

                    if ( srid > 0 )
                    {
                        // VarArrayHighBound + 1 is the member's byte length. With an SRID, each
                        // member is counted 4 bytes shorter because its own SRID is removed on
                        // copy. For example, two 25-byte members give 13 + 21 + 21 = 55.
                        size = size + ( (uint)LorlaRel.RTL.__Global.VarArrayHighBound(parts[unchecked((int) shapeNo)], 1) + 1 ) - 4;
                    }
                    else
                    {
                        size += (uint)LorlaRel.RTL.__Global.VarArrayHighBound(parts[unchecked((int) shapeNo)], 1) + 1;
                    }
                }
            }

            _ewkb = LorlaRel.RTL.__Global.VarArrayCreate( new int[]{0, unchecked((int)(size-1))}, 5 ) ;
            buf = (byte[])_ewkb ;
            pos = 0 ;
            // A byte-order value of 1 marks little-endian data in WKB.
            byteOrder[0] = 1;
            // With an SRID, XYZ, XYM and XYZM map to 0x80000007, 0x40000007 and 0xC0000007.
            // Without one, they map to 1007, 2007 and 3007. XY and any other dimension get 7 in
            // both cases.
            switch (_shp.Dimension)
            {
                case DRAROVEL_DimensionType.XYZ: 
                    if ( srid > 0 )
                    {
                        geomType = ( uint)( 0x80000007 ) ;
                    }
                    else
                    {
                        geomType = ( uint)( 1007 ) ;
                    }
                    break;
                case DRAROVEL_DimensionType.XYM: 
                    if ( srid > 0 )
                    {
                        geomType = ( uint)( 0x40000007 ) ;
                    }
                    else
                    {
                        geomType = ( uint)( 2007 ) ;
                    }
                    break;
                case DRAROVEL_DimensionType.XYZM: 
                    if ( srid > 0 )
                    {
                        geomType = ( uint)( 0xC0000007 ) ;
                    }
                    else
                    {
                        geomType = ( uint)( 3007 ) ;
                    }
                    break;
                default: 
                    geomType = ( uint)( 7 ) ;
                    break;
            }

            __Global.CqD( ref buf, ref pos, byteOrder, 1 ) ;
            if ( srid > 0 )
            {
                // 0x20000000 is OR-ed in only for the type written here, and the SRID and member
                // count follow the type.
                geomType |= ( uint)(0x20000000) ;
                __Global.CqD( ref buf, ref pos, BitConverter.GetBytes(geomType), 4 ) ;
                __Global.CqD( ref buf, ref pos, BitConverter.GetBytes(srid), 4 ) ;
                __Global.CqD( ref buf, ref pos, BitConverter.GetBytes(count), 4 ) ;
                geomType &= ( uint)(0x1FFFFFFF) ;
            }
            else
            {
                __Global.CqD( ref buf, ref pos, BitConverter.GetBytes(geomType), 4 ) ;
                __Global.CqD( ref buf, ref pos, BitConverter.GetBytes(count), 4 ) ;
            }

            // An empty collection is just the header, and the finally block still unlocks.
            if (countInt == 0)
                return ;
            last = ( uint)( countInt-(1)) ;
            for (shapeNo = 0; shapeNo <= last; ++shapeNo )
            {

                subBuf = parts[unchecked((int) shapeNo)] as byte[] ;
                subPos = 0 ;
                subSize = ( uint)(LorlaRel.RTL.__Global.VarArrayHighBound(parts[unchecked((int) shapeNo)], 1) + 1) ;
                if ( srid > 0 )
                {
                    // A member starts with 1 byte order, 4 type bytes and 4 SRID bytes. Bytes 0–3
                    // are copied as is. The byte read at offset 4, the high byte of the
                    // little-endian type word, has bit 0x20 cleared. subPos then moves past the
                    // four SRID bytes to offset 9, and the remaining subSize - 9 bytes are copied.
                    // Together that is subSize - 4 bytes, matching the size computed above.
                    __Global.CqD( ref buf, ref pos, subBuf, 4 ) ;
                    subPos += 4;
                    __Global.dq7( subBuf, ref subPos, ref typeByte, 1 ) ;
                    typeByte[0] = (byte)(typeByte[0] & ( 255 - 32 ));
                    __Global.CqD( ref buf, ref pos, typeByte, 1 ) ;
                    subPos += 4;
                    __Global.Bq2( ref buf, ref pos, subBuf, subPos, subSize - 9 ) ;

                }
                else
                {
                    // Without an SRID, members are copied whole.
                    __Global.CqD( ref buf, ref pos, subBuf, subSize ) ;
                }

            }
            parts = null;
        }
        finally
        {
            _shp.Unlock();
        }
    }

    public static void GisExportComplexToEWKB( DRAROVEL_Shape _shp, ref object _ewkb )
    {
        // The shape's layer EPSG is used as the SRID when one is available. An EPSG of 0, a
        // missing layer or CS, or a null shape all lead to srid 0, and the null case then returns
        // at once.
        if ( _shp != null && ( _shp.Layer != null ) && ( _shp.Layer.CS != null ) )
        {
            GisExportComplexToEWKB( _shp, _shp.Layer.CS.EPSG, ref _ewkb ) ;
        }
        else
        {
            GisExportComplexToEWKB( _shp, 0, ref _ewkb ) ;
        }

    }

    public static void GisExportComplexToWKB( DRAROVEL_Shape _shp, ref object _wkb )
    {
        // Plain WKB is the EWKB path with srid 0.
        GisExportComplexToEWKB( _shp, 0, ref _wkb ) ;
    }

    /// <summary>
    /// Packs each member's own GDO bytes into one collection record. The record is the collection
    /// header, followed for each member by its byte length and then its bytes.
    /// </summary>
    public static void GisExportComplexToGDO( DRAROVEL_Shape _shp, ref object _gdo )
    {
        uint size = ( uint)( 0 ) ;
        byte[] buf ;
        int pos ;
        byte[] subBuf ;
        object gdo = default(object);
        uint idx ;
        uint count ;
        uint subSize ;
        object[] parts = null;

        if ( _shp == null )
            return ;
        // No members returns before locking and leaves _gdo untouched. The polygon exporter
        // instead produces a one-element array.
        count = ( uint)(((DRAROVEL_ShapeComplex)_shp).ShapesCount) ;
        if ( count == 0 )
            return ;

        _shp.Lock( DRAROVEL_Lock.Projection ) ;

        try
        {
            int shapeNo;
            uint val;

            System.Array.Resize<object>(ref parts, unchecked((int)(count))) ;
            for (shapeNo = 0; shapeNo <= (int)( count-(1) ); ++shapeNo )
            {

                // Each slot starts as null and is filled by the member's ExportToGDO through ref.
                gdo = parts[unchecked((int) shapeNo)] ;
                ((DRAROVEL_ShapeComplex)_shp).GetShape( shapeNo ).ExportToGDO( ref gdo ) ;
                parts[unchecked((int) shapeNo)] = gdo ;
            }
            // The size is 20 header bytes plus, for each member, a 4-byte length and the member's
            // bytes. For example, members of 140 and 116 bytes give 20 + 144 + 120 = 284.
            size = 20;
            for (idx = 0; idx <= (count-1); ++idx )
            {

                size += ( (uint)LorlaRel.RTL.__Global.VarArrayHighBound(parts[unchecked((int) idx)], 1) + 1 ) + 4;
            }

            _gdo = LorlaRel.RTL.__Global.VarArrayCreate( new int[]{0, unchecked((int)(size-1))}, 5 ) ;
            buf = (byte[])_gdo ;
            pos = 0 ;
            // This collection header uses the same words as the polygon collection, with the
            // member count as the fifth word.
            val = ( uint)( 0x0FD2FFC6 ) ;
            __Global.Oqg( ref buf, ref pos, val ) ;
            val = ( uint)( 0x11CF8CBC ) ;
            __Global.Oqg( ref buf, ref pos, val ) ;
            val = ( uint)( 581291 ) ;
            __Global.Oqg( ref buf, ref pos, val ) ;
            val = ( uint)( 0x69B70136 ) ;
            __Global.Oqg( ref buf, ref pos, val ) ;
            val = ( uint)count ;
            __Global.Oqg( ref buf, ref pos, val ) ;
            for (idx = 0; idx <= (count-1); ++idx )
            {

                subBuf = parts[unchecked((int) idx)] as byte[] ;
                subSize = ( uint)(LorlaRel.RTL.__Global.VarArrayHighBound(parts[unchecked((int) idx)], 1) + 1) ;
                // Each member's length precedes its bytes, and it is the same length that was
                // counted into size.
                val = ( uint)( subSize) ;
                __Global.Oqg( ref buf, ref pos, val ) ;
                __Global.bqs( ref buf, ref pos, subBuf, subSize ) ;

            }
            parts = null;
        }
        finally
        {
            _shp.Unlock();
        }
    }

    public static void GisExportComplexToVAR( DRAROVEL_Shape _shp, ref object _var )
    {
    }

    public static System.String GisExportComplexToJSON( DRAROVEL_Shape _shp )
    {
        System.String result = "";
        int last = default(int);
        String geometries = default(String);

        if ( _shp == null )
            return result ;

        // No members gives last = -1, and the result is then a GeometryCollection with an empty
        // "geometries" array.
        last = ((DRAROVEL_ShapeComplex)_shp).ShapesCount - 1 ;

        geometries = "" ;
        for (int k = 0; k <= last; ++k )
        {

            // Member GeoJSON texts are separated by commas, with none after the last.
            geometries = geometries+((DRAROVEL_ShapeComplex)_shp).GetShape( k ).ExportToJSON();
            if (k < last)
                geometries = geometries+",";
        }

        result = LorlaRel.RTL.__Global.Format("{\"type\":\"GeometryCollection\","+"\"geometries\": [%s]}", new object[]{geometries} ) ;
        return result ;
    }

    /// <summary>
    /// Copies a shape's internal arrays one after another into _var: Parts, PartTypes, Points, then
    /// a Z block and an M block where the dimension has them. Each block is a minimum and a maximum
    /// double followed by the values.
    /// </summary>
    public static void GisExportMultiPatchToVAR( DRAROVEL_Shape _shp, ref object _var )
    {
        // An empty shape returns and leaves _var untouched.
        if ( _shp.IsEmpty )
            return ;

        // GeometrySize is the base. XYZ and XYZM add 16 bytes plus the Z bytes and 16 bytes plus
        // the M bytes, XYM adds only the M block, and XY adds nothing.
        int size = _shp.GeometrySize ;

        switch ( _shp.Dimension )
        {
            case DRAROVEL_DimensionType.XYZ:
            case DRAROVEL_DimensionType.XYZM: 
                size = size + 16 + _shp.PointsZSize + 16 + _shp.PointsMSize ;
                break;
            default: 
                switch (_shp.Dimension)
                {
                    case DRAROVEL_DimensionType.XYM:
                        size = size + 16 + _shp.PointsMSize ;
                        break;
                }

                break;
        }

        _var = LorlaRel.RTL.__Global.VarArrayCreate( new int[]{0, size-1}, 5 ) ;
        byte[] buf = ( byte[] )_var ;
        int pos = 0 ;
        double val ;

        try
        {
            // Write order is Parts, PartTypes, Points, then Z min/max and the Z values, then the M
            // block.
            __Global.CqD( ref buf, ref pos, _shp.Parts, (uint)_shp.PartsSize ) ;
            __Global.CqD( ref buf, ref pos, _shp.PartTypes, (uint)_shp.PartTypesSize ) ;
            __Global.CqD( ref buf, ref pos, _shp.Points, (uint)_shp.PointsSize ) ;
            switch ( _shp.Dimension )
            {
                case DRAROVEL_DimensionType.XYZ:
                case DRAROVEL_DimensionType.XYZM:
                    val = _shp.PointsZMin ;
                    __Global.CqD( ref buf, ref pos, BitConverter.GetBytes(val), 8 ) ;
                    val = _shp.PointsZMax ;
                    __Global.CqD( ref buf, ref pos, BitConverter.GetBytes(val), 8 ) ;
                    __Global.CqD( ref buf, ref pos, _shp.PointsZ, (uint)_shp.PointsZSize ) ;
                    break;
            }

            switch (_shp.Dimension)
            {
                case DRAROVEL_DimensionType.XYM:
                case DRAROVEL_DimensionType.XYZM:
                    val = _shp.PointsMMin ;
                    __Global.CqD( ref buf, ref pos, BitConverter.GetBytes(val), 8 ) ;
                    val = _shp.PointsMMax ;
                    __Global.CqD( ref buf, ref pos, BitConverter.GetBytes(val), 8 ) ;
                    __Global.CqD( ref buf, ref pos, _shp.PointsM, (uint)_shp.PointsMSize ) ;
                    break;
                // An XYZ shape has no M values, so its M block is two zero doubles followed by a
                // DqF call sized by PointsZSize. XY writes nothing here.
                default: 
                    switch (_shp.Dimension)
                    {
                        case DRAROVEL_DimensionType.XYZ:
                        case DRAROVEL_DimensionType.XYZM: 
                            val = (double) (0 ) ;
                            __Global.CqD( ref buf, ref pos, BitConverter.GetBytes(val), 8 ) ;
                            val = (double) (0 ) ;
                            __Global.CqD( ref buf, ref pos, BitConverter.GetBytes(val), 8 ) ;
                            __Global.DqF( ref buf, ref pos, (uint)_shp.PointsZSize ) ;
                            break;
                    }

                    break;
            }

        }
        finally
        {
        }

    }
    }
}
