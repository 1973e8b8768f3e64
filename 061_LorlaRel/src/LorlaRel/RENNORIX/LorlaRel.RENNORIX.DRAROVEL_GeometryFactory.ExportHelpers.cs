/*
 * Serializes polygon shapes to GML text, EWKB bytes and GeoJSON text, computes byte sizes for the
 * binary outputs, and provides geometry helpers for point matching, arc copying and triangle
 * circumradii. Each format works from a state struct passed by ref. That struct holds the shape,
 * the ring count and an output StringBuilder or byte buffer, and helpers change its shared fields
 * such as points, wkbtype and the write offset. Rings are grouped into polygons by their order: a
 * ring starts a new polygon unless every one of its vertices lies inside the current outer ring by
 * an even-odd ray test. The hole counters stop at the first ring that is not inside.
 * EwkbWriteSingle sizes its buffer before writing, and that sizing pass also leaves wkbtype set
 * for the header and the point writer.
 */
namespace LorlaRel.RENNORIX {

   /// <summary>
   /// Class used for fast creation of new geometry in an external format.
   /// </summary>
   public partial class DRAROVEL_GeometryFactory {

      #region GML

       /// <summary>
       /// Counts how many rings directly after ring lie inside it. It scans forward and stops at
       /// the first ring that is not inside, so holes must follow their outer ring. For rings
       /// [outer 0, hole 1, hole 2, outer 3] and ring 0, the result is 2. When ring is past the
       /// last index, holes keeps the value the caller passed in.
       /// </summary>
       internal static void GmlCountHoles( ref DRAROVEL_GeometryFactory.ShapeTextBuilderState ctx, uint ring, ref uint holes ){
            if( ring > ctx.rings - 1  ) {
                return ;
            }
            holes = 0;
            for (uint i = ring; i <= ctx.rings - 1; i++ )
            {
                // The start ring is skipped because it is the candidate outer ring, not a hole.
                if( i == ring ) {
                    continue;
                }
                if( GmlIsHole( ref ctx , ( int )( ring ), ( int )( i ) ) ) {
                    holes = holes + 1;
                }
                else {
                    // A ring that is not inside ends the run, even if later rings would be inside
                    // again.
                    break ;
                }
            }
       }

       /// <summary>
       /// Counts polygons by walking the rings in order. Each ring that is not inside the current
       /// outer ring opens a new polygon and becomes the outer ring. For rings [outer 0, hole 1,
       /// outer 2], the lookahead finds ring 1 inside ring 0 and ring 2 outside it, so the count is
       /// 2.
       /// </summary>
       internal static void GmlCountPolygons( ref DRAROVEL_GeometryFactory.ShapeTextBuilderState ctx, ref uint polygons ){
            polygons = 0;
            uint outer = 0;
            bool isNew = true;
            for (uint i = 0; i <= ctx.rings - 1; i++ )
            {
                if( isNew ) {
                    outer = i;
                    polygons = polygons + 1;
                    isNew = false;
                }
                else if( GmlIsHole( ref ctx , ( int )( outer ), ( int )( i ) ) ) {
                }
                // Looks one ring ahead so the next iteration knows whether to start a polygon; the
                // guard stops the lookahead at the last ring.
                if( i < ctx.rings - 1 ) {
                    isNew = !GmlIsHole( ref ctx , ( int )( outer ), ( int )( i + 1 ) );
                }
            }
       }

       /// <summary>
       /// Appends one vertex as space-separated coordinates using the global double precision; the
       /// caller adds the separator between vertices.
       /// </summary>
       internal static void GmlWritePoint( ref DRAROVEL_GeometryFactory.ShapeTextBuilderState ctx, int part, int point ){
            DRAROVEL_Point pt2 ;
            DRAROVEL_Point3D pt3 ;
            // The precision is read once per point and applied to every coordinate of that point.
            int decimals = getDoubleToStringPrecision(  ) ;
            switch( ctx._shp.Dimension ) {
                case DRAROVEL_DimensionType.XYZ: {
                    pt3 = ctx._shp.GetPoint3D( part, point ) ;
                    ctx.sb.Append( LorlaRel.RTL.__Global.Format( "%s %s %s",
                        doubleToString( pt3.X, decimals ),
                        doubleToString( pt3.Y, decimals ),
                        doubleToString( pt3.Z, decimals ) ) ) ;
                    break ;
                }
                // For XYM the third value written is the measure M; GmlPosListTag adds no
                // srsDimension attribute in this case.
                case DRAROVEL_DimensionType.XYM: {
                    pt3 = ctx._shp.GetPoint3D( part, point ) ;
                    ctx.sb.Append( LorlaRel.RTL.__Global.Format( "%s %s %s",
                        doubleToString( pt3.X, decimals ),
                        doubleToString( pt3.Y, decimals ),
                        doubleToString( pt3.M, decimals ) ) ) ;
                    break ;
                }
                case DRAROVEL_DimensionType.XYZM: {
                    pt3 = ctx._shp.GetPoint3D( part, point ) ;
                    ctx.sb.Append( LorlaRel.RTL.__Global.Format( "%s %s %s %s",
                        doubleToString( pt3.X, decimals ),
                        doubleToString( pt3.Y, decimals ),
                        doubleToString( pt3.Z, decimals ),
                        doubleToString( pt3.M, decimals ) ) ) ;
                    break ;
                }
                // Any other dimension writes only X and Y from the 2D point.
                default: {
                    pt2 = ctx._shp.GetPoint( part, point ) ;
                    ctx.sb.Append( LorlaRel.RTL.__Global.Format( "%s %s",
                        doubleToString( pt2.X, decimals ),
                        doubleToString( pt2.Y, decimals ) ) ) ;
                    break ;
                }
            }
       }

       /// <summary>
       /// Fills the single %s in fmt with an srsDimension attribute for shapes with Z: "
       /// srsDimension="3"" for XYZ, "4" for XYZM and nothing otherwise. With fmt
       /// "&lt;gml:posList%s&gt;" and an XYZ shape, the result is &lt;gml:posList
       /// srsDimension="3"&gt;.
       /// </summary>
       internal static string GmlPosListTag( ref DRAROVEL_GeometryFactory.ShapeTextBuilderState ctx, string fmt ){
            string result = "" ;
            switch( ctx._shp.Dimension ) {
                case DRAROVEL_DimensionType.XYZ: {
                    result = LorlaRel.RTL.__Global.Format( fmt, " srsDimension=\"3\"" ) ;
                    break ;
                }
                case DRAROVEL_DimensionType.XYM: {
                    result = LorlaRel.RTL.__Global.Format( fmt,"" ) ;
                    break ;
                }
                case DRAROVEL_DimensionType.XYZM: {
                    result = LorlaRel.RTL.__Global.Format( fmt, " srsDimension=\"4\"" ) ;
                    break ;
                }
                default: {
                    result = LorlaRel.RTL.__Global.Format( fmt, "" ) ;
                    break ;
                }
            }
            return result ;
       }

       /// <summary>
       /// Writes the whole shape as one gml:Polygon. Part 0 becomes the exterior ring and every
       /// later part an interior ring, without testing whether the later parts lie inside part 0.
       /// An empty shape appends nothing, not even an empty Polygon element.
       /// </summary>
       internal static void GmlWriteSingle( ref DRAROVEL_GeometryFactory.ShapeTextBuilderState ctx ){
            int part ;
            int lastPart ;
            int lastPoint ;
            if( ctx._shp.IsEmpty ) {
                return ;
            }
            lastPart = ctx._shp.GetNumParts() - 1 ;
            ctx.sb.Append( "<gml:Polygon>" ) ;
            for( part = 0 ; part <= lastPart ; part++ ) {
                if( part == 0 ) {
                    ctx.sb.Append( "<gml:exterior>" ) ;
                }
                else {
                    ctx.sb.Append( "<gml:interior>" ) ;
                }
                ctx.sb.Append( "<gml:LinearRing>" + GmlPosListTag( ref ctx , "<gml:posList%s>" ) ) ;
                lastPoint = ctx._shp.GetPartSize( part ) - 1 ;
                // Vertices are separated by single spaces with no trailing space, so a 2D ring of
                // two points reads x1 y1 x2 y2.
                for( int i = 0 ; i <= lastPoint ; i++ ) {
                    GmlWritePoint( ref ctx , part, i ) ;
                    if( i != lastPoint ) {
                        ctx.sb.Append( ' ' ) ;
                    }
                }
                ctx.sb.Append( "</gml:posList></gml:LinearRing>" ) ;
                if( part == 0 ) {
                    ctx.sb.Append( "</gml:exterior>" ) ;
                }
                else {
                    ctx.sb.Append( "</gml:interior>" ) ;
                }
            }
            ctx.sb.Append( "</gml:Polygon>" ) ;
       }
      #endregion GML
      #region EWKB

       /// <summary>
       /// Returns true only when every vertex of innerPart lies inside outerPart by an even-odd ray
       /// test, and stops at the first vertex found outside. An inner part with no points returns
       /// false because the loop never runs.
       /// </summary>
       internal static bool EwkbIsHole( ref DRAROVEL_GeometryFactory.WkbWriterState ctx, int outerPart, int innerPart ){
            int i ;
            int count ;
            int prev ;
            int crossings ;
            int lastPoint ;
            int j ;
            DRAROVEL_Point ptA ;
            DRAROVEL_Point ptB ;
            DRAROVEL_Point pt ;
            bool inside = false ;
            lastPoint = ctx._shp.GetPartSize( innerPart ) - 1 ;
            for( j = 0 ; j <= lastPoint ; j++ ) {
                pt = ctx._shp.GetPoint( innerPart, j ) ;
                DRAROVEL_Extent ext = ctx._shp.Extent ;
                // When the shape's whole extent collapses to one point and this vertex sits on it,
                // the rings are treated as nested and the method returns at once, skipping the ray
                // test.
                if( ext.XMax == ext.XMin && ext.YMax == ext.YMin && pt.X == ext.XMin && pt.Y == ext.YMin ) {
                    inside = true ;
                    return inside ;
                }
                count = ctx._shp.GetPartSize( outerPart ) ;
                // prev starts at the last vertex, so the first edge tested joins the last point
                // back to the first.
                prev = count - 1 ;
                crossings = 0 ;
                for( i = 0 ; i <= count - 1 ; i++ ) {
                    ptA = ctx._shp.GetPoint( outerPart, i ) ;
                    ptB = ctx._shp.GetPoint( outerPart, prev ) ;
                    prev = i ;
                    // The try wraps each edge test; any exception is swallowed and that edge adds
                    // no crossing.
                    try {
                        // The half-open Y test counts an edge only when pt.Y lies in [lower Y,
                        // upper Y), so a vertex shared by two edges is counted once and horizontal
                        // edges never reach the division. A crossing counts when the edge's X at
                        // pt.Y lies right of pt. For the square (0,0),(10,0),(10,10),(0,10),(0,0)
                        // and pt (5,5), only the edge from (10,0) to (10,10) qualifies, crossing
                        // at X 10 > 5, so crossings is 1 and pt is inside.
                        if( ( ( ( ptA.Y <= pt.Y ) && ( pt.Y < ptB.Y ) ) || ( ( ptB.Y <= pt.Y ) && ( pt.Y < ptA.Y ) ) ) && ( pt.X < ( ptB.X - ptA.X ) * ( pt.Y - ptA.Y ) / ( ptB.Y - ptA.Y ) + ptA.X ) ) {
                            crossings++;
                        }
                    }
                    catch( System.Exception ) {
                    }
                }
                // An odd count means inside; an even count, including zero, means outside.
                if( crossings % 2 == 1 ) {
                    inside = true ;
                } else {
                    inside = false ;
                }
                if( !inside ) {
                    break ;
                }
            }
            return inside ;
       }

       /// <summary>
       /// The same ring-in-ring test as EwkbIsHole, on the shape of the text builder context (used by GmlCountHoles
       /// and GmlCountPolygons).
       /// </summary>
       internal static bool GmlIsHole( ref DRAROVEL_GeometryFactory.ShapeTextBuilderState ctx, int outerPart, int innerPart ){
            int i ;
            int count ;
            int prev ;
            int crossings ;
            int lastPoint ;
            int j ;
            DRAROVEL_Point ptA ;
            DRAROVEL_Point ptB ;
            DRAROVEL_Point pt ;
            bool inside = false ;
            // As in EwkbIsHole, an inner part with no points leaves inside false.
            lastPoint = ctx._shp.GetPartSize( innerPart ) - 1 ;
            for( j = 0 ; j <= lastPoint ; j++ ) {
                pt = ctx._shp.GetPoint( innerPart, j ) ;
                DRAROVEL_Extent ext = ctx._shp.Extent ;
                if( ext.XMax == ext.XMin && ext.YMax == ext.YMin && pt.X == ext.XMin && pt.Y == ext.YMin ) {
                    inside = true ;
                    return inside ;
                }
                count = ctx._shp.GetPartSize( outerPart ) ;
                prev = count - 1 ;
                crossings = 0 ;
                for( i = 0 ; i <= count - 1 ; i++ ) {
                    ptA = ctx._shp.GetPoint( outerPart, i ) ;
                    ptB = ctx._shp.GetPoint( outerPart, prev ) ;
                    prev = i ;
                    try {
                        if( ( ( ( ptA.Y <= pt.Y ) && ( pt.Y < ptB.Y ) ) || ( ( ptB.Y <= pt.Y ) && ( pt.Y < ptA.Y ) ) ) && ( pt.X < ( ptB.X - ptA.X ) * ( pt.Y - ptA.Y ) / ( ptB.Y - ptA.Y ) + ptA.X ) ) {
                            crossings++;
                        }
                    }
                    catch( System.Exception ) {
                    }
                }
                if( crossings % 2 == 1 ) {
                    inside = true ;
                } else {
                    inside = false ;
                }
                if( !inside ) {
                    break ;
                }
            }
            return inside ;
       }

       /// <summary>
       /// Same hole count as GmlCountHoles, but it uses the EWKB context and its containment test.
       /// </summary>
       internal static void EwkbCountHoles( ref DRAROVEL_GeometryFactory.WkbWriterState ctx, uint ring, ref uint holes ){
            // A ring index past the last ring leaves holes unchanged.
            if( ring > ctx.rings - 1  ) {
                return ;
            }
            holes = 0;
            for (uint i = ring; i <= ctx.rings - 1; i++ )
            {
                if( i == ring ) {
                    continue;
                }
                if( EwkbIsHole( ref ctx , ( int )( ring ), ( int )( i ) ) ) {
                    holes = holes + 1;
                }
                else {
                    // Only holes that follow the start ring without a break are counted.
                    break ;
                }
            }
       }

       /// <summary>
       /// Sets ctx.points to the part's vertex count and ctx.wkbtype to a type code chosen from the
       /// shape's dimension and whether an SRID is set. It returns the part's byte size: 4 bytes
       /// for the point count plus 8 bytes per coordinate per point, so a 5-point XYZ ring gives 4
       /// + 5 * 24 = 124. Because it overwrites shared ctx fields, the last call before a header
       /// write decides which wkbtype is written.
       /// </summary>
       internal static uint E5WG( ref DRAROVEL_GeometryFactory.WkbWriterState ctx, int part ){
            uint size ;
            ctx.points = ( uint )ctx._shp.GetPartSize( part ) ;
            switch( ctx._shp.Dimension ) {
                case DRAROVEL_DimensionType.XYZ: {
                    if( ctx.srid > 0 ) {
                        ctx.wkbtype = 2147483651;
                    }
                    else {
                        ctx.wkbtype = 1003;
                    }
                    size = 4 + ctx.points * 24;
                    break ;
                }
                case DRAROVEL_DimensionType.XYM: {
                    if( ctx.srid > 0 ) {
                        ctx.wkbtype = 1073741827;
                    }
                    else {
                        ctx.wkbtype = 2003;
                    }
                    // XYM also stores three doubles per point, so it uses 24 bytes per point like
                    // XYZ.
                    size = 4 + ctx.points * 24;
                    break ;
                }
                case DRAROVEL_DimensionType.XYZM: {
                    if( ctx.srid > 0 ) {
                        ctx.wkbtype = 3221225475;
                    }
                    else {
                        ctx.wkbtype = 3003;
                    }
                    size = 4 + ctx.points * 32;
                    break ;
                }
                // Any other dimension is handled as 2D: 16 bytes per point and type 3 whether or
                // not an SRID is set.
                default: {
                    ctx.wkbtype = 3;
                    size = 4 + ctx.points * 16;
                    break ;
                }
            }
            return size ;
       }

       /// <summary>
       /// Computes the byte size of a multi-polygon built from the rings. That is an outer header,
       /// plus for each polygon its own header of the same size, plus the size of each of its rings
       /// from E5WG. For a 2D shape without an SRID whose rings are a 5-point outer ring and a
       /// 4-point hole, size is 9 + 9 + (4 + 80) + (4 + 64) = 170 and polygons is 1.
       /// </summary>
       internal static void EwkbCountPolygons( ref DRAROVEL_GeometryFactory.WkbWriterState ctx, ref uint polygons, ref uint size ){
            uint i ;
            uint outer ;
            uint last ;
            bool isNew ;
            polygons = 0 ;
            // The 13 bytes are byte order (1), type (4), SRID (4) and ring count (4), the same
            // layout EwkbWriteSingle writes; without an SRID the header is 9 bytes.
            if( ctx.srid > 0 ) {
                size = 13 ;
            }
            else {
                size = 9 ;
            }
            outer = 0 ;
            isNew = true ;
            last = ctx.rings - 1 ;
            for (i = 0; i <= last; i++ )
            {
                if( isNew ) {
                    outer = i ;
                    polygons = polygons + 1 ;
                    isNew = false ;
                    if( ctx.srid > 0 ) {
                        // A new polygon adds its own header on top of its outer ring's size.
                        size = size + 13 + E5WG( ref ctx , ( int )( i ) ) ;
                    }
                    else {
                        size = size + 9 + E5WG( ref ctx , ( int )( i ) ) ;
                    }
                }
                else {
                    // A ring inside the current outer ring adds only its ring size, since it
                    // shares that polygon's header.
                    if( EwkbIsHole( ref ctx , ( int )( outer ), ( int )( i ) ) ) {
                        size = size + E5WG( ref ctx , ( int )( i ) ) ;
                    }
                }
                if( i < ctx.rings - 1 ) {
                    // Looks one ring ahead to decide whether the next ring opens a new polygon.
                    isNew = !EwkbIsHole( ref ctx , ( int )( outer ), ( int )( i + 1 ) ) ;
                }
            }
       }

       /// <summary>
       /// Writes one vertex as 8-byte doubles, with the coordinates chosen by ctx.wkbtype: 3 writes
       /// X,Y; 1003 writes X,Y,Z; 2003 writes X,Y,M; 3003 writes X,Y,Z,M. Any other value writes
       /// nothing, so wkbtype must already hold one of these codes; EwkbWriteSingle sets it before
       /// its point loop.
       /// </summary>
       internal static void EwkbWritePoint( ref DRAROVEL_GeometryFactory.WkbWriterState ctx, int part, int point ){
            DRAROVEL_Point pt2 ;
            DRAROVEL_Point3D pt3 ;
            if( ctx.wkbtype == 3 ){
                pt2 = ctx._shp.GetPoint( part, point ) ;
                __Global.CqD( ref ctx.vr , ref ctx.vr_off , System.BitConverter.GetBytes( pt2.X ) , 8 ) ;
                __Global.CqD( ref ctx.vr , ref ctx.vr_off , System.BitConverter.GetBytes( pt2.Y ) , 8 ) ;
            }
            else{
                if( ctx.wkbtype == 1003 ){
                    pt3 = ctx._shp.GetPoint3D( part, point ) ;
                    __Global.CqD( ref ctx.vr , ref ctx.vr_off , System.BitConverter.GetBytes( pt3.X ) , 8 ) ;
                    __Global.CqD( ref ctx.vr , ref ctx.vr_off , System.BitConverter.GetBytes( pt3.Y ) , 8 ) ;
                    __Global.CqD( ref ctx.vr , ref ctx.vr_off , System.BitConverter.GetBytes( pt3.Z ) , 8 ) ;
                }
                else{
                    if( ctx.wkbtype == 2003 ){
                        pt3 = ctx._shp.GetPoint3D( part, point ) ;
                        __Global.CqD( ref ctx.vr , ref ctx.vr_off , System.BitConverter.GetBytes( pt3.X ) , 8 ) ;
                        __Global.CqD( ref ctx.vr , ref ctx.vr_off , System.BitConverter.GetBytes( pt3.Y ) , 8 ) ;
                        __Global.CqD( ref ctx.vr , ref ctx.vr_off , System.BitConverter.GetBytes( pt3.M ) , 8 ) ;
                    }
                    else{
                        if( ctx.wkbtype == 3003 ){
                            pt3 = ctx._shp.GetPoint3D( part, point ) ;
                            __Global.CqD( ref ctx.vr , ref ctx.vr_off , System.BitConverter.GetBytes( pt3.X ) , 8 ) ;
                            __Global.CqD( ref ctx.vr , ref ctx.vr_off , System.BitConverter.GetBytes( pt3.Y ) , 8 ) ;
                            __Global.CqD( ref ctx.vr , ref ctx.vr_off , System.BitConverter.GetBytes( pt3.Z ) , 8 ) ;
                            __Global.CqD( ref ctx.vr , ref ctx.vr_off , System.BitConverter.GetBytes( pt3.M ) , 8 ) ;
                        }
                    }
                }
            }
       }

       /// <summary>
       /// Builds the EWKB bytes for the shape as a single polygon whose rings are all of its parts
       /// in order, and stores them in ctx._ewkb. It first sums the byte size, then allocates a
       /// buffer of that size. It then writes the header, followed by each ring's point count and
       /// points, with ctx.vr_off passed by ref to every write.
       /// </summary>
       internal static void EwkbWriteSingle( ref DRAROVEL_GeometryFactory.WkbWriterState ctx ){
            int last ;
            int point ;
            int lastPart ;
            // ctx.rings is refreshed from the shape here, so any earlier value in the context is
            // not used.
            ctx.rings = ( uint )ctx._shp.GetNumParts() ;
            if( ctx.srid > 0 ) {
                ctx.size = 13 ;
            }
            else {
                ctx.size = 9 ;
            }
            // Each E5WG call adds one ring's size and leaves wkbtype set, from the dimension and
            // SRID, for the header below.
            if( ctx.rings > 0  ){
                lastPart = ( int )( ctx.rings - 1 ) ;
                for( int i = 0 ; i <= lastPart ; i++ ) {
                    ctx.size = ctx.size + E5WG( ref ctx , i ) ;
                }
            }
            // The bounds 0 and size - 1 give a buffer of ctx.size elements, matching the total
            // computed above.
            ctx._ewkb = LorlaRel.RTL.__Global.VarArrayCreate( new int[ 2 ]{ 0 , ( int )( ctx.size - 1 ) }, 5 ) ;
            ctx.vr = ctx._ewkb as byte[] ;
            ctx.vr_off = 0 ;
            // In WKB, a byte order value of 1 marks little-endian data.
            ctx.byteOrder[ 0 ] = ( byte )1 ;
            __Global.CqD( ref ctx.vr , ref ctx.vr_off , ctx.byteOrder , 1 ) ;
            if( ctx.srid > 0 ) {
                // The flag is ORed in only for the header write and cleared by the mask right
                // after, because EwkbWritePoint compares wkbtype against plain codes.
                ctx.wkbtype = ctx.wkbtype | 536870912;
                __Global.CqD( ref ctx.vr , ref ctx.vr_off , System.BitConverter.GetBytes( ctx.wkbtype ) , 4 ) ;
                __Global.CqD( ref ctx.vr , ref ctx.vr_off , System.BitConverter.GetBytes( ctx.srid ) , 4 ) ;
                __Global.CqD( ref ctx.vr , ref ctx.vr_off , System.BitConverter.GetBytes( ctx.rings ) , 4 ) ;
                // For an SRID shape, E5WG left 2147483651, 1073741827, 3221225475 or 3 depending
                // on the dimension; masking with 536870911 leaves 3 in every case.
                ctx.wkbtype = ctx.wkbtype & 536870911;
            }
            else {
                __Global.CqD( ref ctx.vr , ref ctx.vr_off , System.BitConverter.GetBytes( ctx.wkbtype ) , 4 ) ;
                __Global.CqD( ref ctx.vr , ref ctx.vr_off , System.BitConverter.GetBytes( ctx.rings ) , 4 ) ;
            }
            // An empty shape ends after the byte order, type and ring count have been written.
            if( ctx._shp.IsEmpty ) {
                return ;
            }
            // Adding the dimension offset to the masked 3 gives 1003, 2003 or 3003, the codes
            // EwkbWritePoint branches on, while a 2D shape keeps 3. Without an SRID, E5WG already
            // set those codes.
            if( ctx.srid > 0 ) {
                switch( ctx._shp.Dimension ) {
                    case DRAROVEL_DimensionType.XYZ: {
                        ctx.wkbtype = ( uint )( ctx.wkbtype + 1000 ) ;
                        break ;
                    }
                    case DRAROVEL_DimensionType.XYM: {
                        ctx.wkbtype = ( uint )( ctx.wkbtype + 2000 ) ;
                        break ;
                    }
                    case DRAROVEL_DimensionType.XYZM: {
                        ctx.wkbtype = ( uint )( ctx.wkbtype + 3000 ) ;
                        break ;
                    }
                }
            }
            // Each ring is written as its 4-byte point count followed by its points.
            lastPart = ( int )( ctx.rings - 1 ) ;
            for( int i = 0 ; i <= lastPart ; i++ ) {
                ctx.points = ( uint )ctx._shp.GetPartSize( i ) ;
                __Global.CqD( ref ctx.vr , ref ctx.vr_off , System.BitConverter.GetBytes( ctx.points ) , 4 ) ;
                // Ring direction depends on Dq3 and the ring's position. The first ring is written
                // forward when Dq3 returns false and reversed when it returns true; every later
                // ring uses the opposite choice.
                if( i == 0 ) {
                    if( !__Global.Dq3( ctx._shp, i ) ) {
                        last = ( int )( ctx.points - 1 ) ;
                        for( point = 0 ; point <= last ; point++ ) {
                            EwkbWritePoint( ref ctx , i, point ) ;
                        }
                    }
                    else {
                        last = ( int )ctx.points - 1 ;
                        for( point = last ; point >= 0 ; point-- ) {
                            EwkbWritePoint( ref ctx , i, point ) ;
                        }
                    }
                }
                else {
                    if( __Global.Dq3( ctx._shp, i ) ) {
                        last = ( int )( ctx.points - 1 ) ;
                        for( point = 0 ; point <= last ; point++ ) {
                            EwkbWritePoint( ref ctx , i, point ) ;
                        }
                    }
                    else {
                        last = ( int )ctx.points - 1 ;
                        for( point = last ; point >= 0 ; point-- ) {
                            EwkbWritePoint( ref ctx , i, point ) ;
                        }
                    }
                }
            }
       }
      #endregion EWKB
      #region Binary size and GeoJSON

       /// <summary>
       /// Advances offset by count; ctx is not read.
       /// </summary>
       internal static void m5WI( ref DRAROVEL_GeometryFactory.PolygonRingState ctx, ref int offset, uint count ){
            offset += ( int )count ;
       }

       /// <summary>
       /// Runs the topology repair on ctx._shp and returns the result cast with as, which yields
       /// null when the result is not a DRAROVEL_ShapePolygon. changed is passed through by ref to
       /// FixShapeEx. The temporary topology object is freed in the finally block, so it is
       /// released even when FixShapeEx throws.
       /// </summary>
       internal static DRAROVEL_ShapePolygon U5WC( ref DRAROVEL_GeometryFactory.PolygonRingState ctx, ref bool changed ){
            DRAROVEL_Topology topology ;
            topology = new DRAROVEL_Topology(  ) ;
            try {
                return topology.FixShapeEx( ctx._shp, true, ref changed ) as DRAROVEL_ShapePolygon ;
            }
            finally {
                object obj = topology ;
                LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
            }
       }

       /// <summary>
       /// Same ray-casting containment test as EwkbIsHole, but it reads ctx.shp of this context rather
       /// than ctx._shp.
       /// </summary>
       internal static bool y5Wf( ref DRAROVEL_GeometryFactory.PolygonRingState ctx, int outerPart, int innerPart ){
            int i ;
            int count ;
            int prev ;
            int crossings ;
            int lastPoint ;
            int j ;
            DRAROVEL_Point ptA ;
            DRAROVEL_Point ptB ;
            DRAROVEL_Point pt ;
            bool inside = false ;
            lastPoint = ctx.shp.GetPartSize( innerPart ) - 1 ;
            for( j = 0 ; j <= lastPoint ; j++ ) {
                pt = ctx.shp.GetPoint( innerPart, j ) ;
                DRAROVEL_Extent ext = ctx.shp.Extent ;
                if( ext.XMax == ext.XMin && ext.YMax == ext.YMin && pt.X == ext.XMin && pt.Y == ext.YMin ) {
                    inside = true ;
                    return inside ;
                }
                count = ctx.shp.GetPartSize( outerPart ) ;
                prev = count - 1 ;
                crossings = 0 ;
                for( i = 0 ; i <= count - 1 ; i++ ) {
                    ptA = ctx.shp.GetPoint( outerPart, i ) ;
                    ptB = ctx.shp.GetPoint( outerPart, prev ) ;
                    prev = i ;
                    try {
                        if( ( ( ( ptA.Y <= pt.Y ) && ( pt.Y < ptB.Y ) ) || ( ( ptB.Y <= pt.Y ) && ( pt.Y < ptA.Y ) ) ) && ( pt.X < ( ptB.X - ptA.X ) * ( pt.Y - ptA.Y ) / ( ptB.Y - ptA.Y ) + ptA.X ) ) {
                            crossings++;
                        }
                    }
                    catch( System.Exception ) {
                    }
                }
                if( crossings % 2 == 1 ) {
                    inside = true ;
                } else {
                    inside = false ;
                }
                if( !inside ) {
                    break ;
                }
            }
            return inside ;
       }

       /// <summary>
       /// Computes sizes for one polygon that starts at ring and includes the rings directly after
       /// it that lie inside it. outerSize is 20 + 24 per point of the outer ring, each hole adds
       /// 24 + 24 per point to holesSize, and 20 more is added once when there is any hole. For a
       /// 5-point outer ring with two 4-point holes, outerSize is 140, holesSize is 120 + 120 + 20
       /// = 260 and holes is 2. A ring index past the last ring leaves all three outputs unchanged.
       /// </summary>
       internal static void X5Wx( ref DRAROVEL_GeometryFactory.PolygonRingState ctx, uint ring, ref uint outerSize, ref uint holesSize, ref uint holes ){
            uint i ;
            uint points ;
            if( ring > ctx.rings - 1  ) {
                return ;
            }
            outerSize = 0;
            holesSize = 0;
            holes = 0;
            for (i = ring; i <= ctx.rings - 1; i++ )
            {
                points = ( uint )ctx.shp.GetPartSize( ( int )( i ) );
                if( i == ring ) {
                    outerSize = outerSize + ( 20 + points * 24 );
                }
                else {
                    if( y5Wf( ref ctx , ( int )( ring ), ( int )( i ) ) ) {
                        holes = holes + 1;
                        holesSize = holesSize + ( 24 + points * 24 );
                    }
                    else {
                        // The scan stops at the first ring that is not inside, so only contiguous
                        // holes count.
                        break ;
                    }
                }
            }
            // The extra 16 + 4 is added once per polygon with holes, not once per hole.
            if( holes > 0 ) {
                holesSize = holesSize + 16 + 4;
            }
       }

       /// <summary>
       /// Computes the total size of all polygons formed by the rings, along with the polygon
       /// count. size starts at 20, each outer ring adds 24 + 24 per point, the first hole of each
       /// polygon adds 44 more, and every hole adds 24 + 24 per point. For a 5-point outer ring and
       /// one 4-point hole, the size is 20 + 144 + 44 + 120 = 328 and polygons is 1.
       /// </summary>
       internal static void B5Wl( ref DRAROVEL_GeometryFactory.PolygonRingState ctx, ref uint size, ref uint polygons ){
            uint i ;
            uint outer ;
            bool isNew ;
            bool firstHole ;
            polygons = 0;
            outer = 0;
            firstHole = true;
            size = 20;
            isNew = true;
            for (i = 0; i <= ctx.rings - 1; i++ )
            {
                if( isNew ) {
                    outer = i ;
                    polygons = polygons + 1;
                    size = ( uint )( size + ( 24 + ctx.shp.GetPartSize( ( int )( i ) ) * 24 ) ) ;
                    isNew = false;
                    // firstHole is reset with each new outer ring, so the 44 is added once per
                    // polygon that has holes.
                    firstHole = true;
                }
                else {
                    if( y5Wf( ref ctx , ( int )( outer ), ( int )( i ) ) ) {
                        if( firstHole ) {
                            size = size + 44;
                        }
                        size = ( uint )( size + ( 24 + ctx.shp.GetPartSize( ( int )( i ) ) * 24 ) ) ;
                        firstHole = false;
                    }
                }
                if( i < ctx.rings - 1 ) {
                    // Looks one ring ahead with the same containment test to decide whether the
                    // next ring opens a polygon.
                    isNew = !y5Wf( ref ctx , ( int )( outer ), ( int )( i + 1 ) );
                }
            }
       }

       /// <summary>
       /// Uses the same even-odd containment test as EwkbIsHole, reading ctx._shp of the GeoJSON
       /// precision context. It returns true only if every inner vertex lies inside outerPart.
       /// </summary>
       internal static bool T5Wk( ref DRAROVEL_GeometryFactory.PrecisionTextBuilderState ctx, int outerPart, int innerPart ){
            int i ;
            int count ;
            int prev ;
            int crossings ;
            int lastPoint ;
            int j ;
            DRAROVEL_Point ptA ;
            DRAROVEL_Point ptB ;
            DRAROVEL_Point pt ;
            bool inside = false ;
            lastPoint = ctx._shp.GetPartSize( innerPart ) - 1 ;
            for( j = 0 ; j <= lastPoint ; j++ ) {
                pt = ctx._shp.GetPoint( innerPart, j ) ;
                DRAROVEL_Extent ext = ctx._shp.Extent ;
                if( ext.XMax == ext.XMin && ext.YMax == ext.YMin && pt.X == ext.XMin && pt.Y == ext.YMin ) {
                    inside = true ;
                    return inside ;
                }
                count = ctx._shp.GetPartSize( outerPart ) ;
                prev = count - 1 ;
                crossings = 0 ;
                for( i = 0 ; i <= count - 1 ; i++ ) {
                    ptA = ctx._shp.GetPoint( outerPart, i ) ;
                    ptB = ctx._shp.GetPoint( outerPart, prev ) ;
                    prev = i ;
                    try {
                        if( ( ( ( ptA.Y <= pt.Y ) && ( pt.Y < ptB.Y ) ) || ( ( ptB.Y <= pt.Y ) && ( pt.Y < ptA.Y ) ) ) && ( pt.X < ( ptB.X - ptA.X ) * ( pt.Y - ptA.Y ) / ( ptB.Y - ptA.Y ) + ptA.X ) ) {
                            crossings++;
                        }
                    }
                    catch( System.Exception ) {
                    }
                }
                if( crossings % 2 == 1 ) {
                    inside = true ;
                } else {
                    inside = false ;
                }
                if( !inside ) {
                    break ;
                }
            }
            return inside ;
       }

       /// <summary>
       /// Counts the holes that directly follow ring using T5Wk, with the same forward scan and
       /// early stop as GmlCountHoles; holes is left untouched when ring is past the last index.
       /// </summary>
       internal static void q5WZ( ref DRAROVEL_GeometryFactory.PrecisionTextBuilderState ctx, uint ring, ref uint holes ){
            if( ring > ctx.rings - 1  ) {
                return ;
            }
            holes = 0;
            for (uint i = ring; i <= ctx.rings - 1; i++ )
            {
                if( i == ring ) {
                    continue;
                }
                if( T5Wk( ref ctx , ( int )( ring ), ( int )( i ) ) ) {
                    holes = holes + 1;
                }
                else {
                    break ;
                }
            }
       }

       /// <summary>
       /// Counts polygon groups for GeoJSON in the same way as GmlCountPolygons.
       /// </summary>
       internal static void M5Wh( ref DRAROVEL_GeometryFactory.PrecisionTextBuilderState ctx, ref uint polygons ){
            polygons = 0;
            uint outer = 0;
            bool isNew = true;
            for (uint i = 0; i <= ctx.rings - 1; i++ )
            {
                if( isNew ) {
                    outer = i;
                    polygons = polygons + 1;
                    isNew = false;
                }
                else if( T5Wk( ref ctx , ( int )( outer ), ( int )( i ) ) ) {
                }
                if( i < ctx.rings - 1 ) {
                    isNew = !T5Wk( ref ctx , ( int )( outer ), ( int )( i + 1 ) );
                }
            }
       }

       /// <summary>
       /// Appends one vertex as a JSON array with ctx.prec decimal places, such as [1.5, 2.5] for a
       /// 2D point; the third value is Z for XYZ and M for XYM.
       /// </summary>
       internal static void e5Ww( ref DRAROVEL_GeometryFactory.PrecisionTextBuilderState ctx, int part, int point ){
            DRAROVEL_Point pt2 ;
            DRAROVEL_Point3D pt3 ;
            switch( ctx._shp.Dimension ) {
                case DRAROVEL_DimensionType.XYZ: {
                    pt3 = ctx._shp.GetPoint3D( part, point ) ;
                    ctx.sb.Append( LorlaRel.RTL.__Global.Format( "[%s, %s, %s]",
                        doubleToString( pt3.X, ctx.prec ),
                        doubleToString( pt3.Y, ctx.prec ),
                        doubleToString( pt3.Z, ctx.prec ) ) ) ;
                    break ;
                }
                case DRAROVEL_DimensionType.XYM: {
                    pt3 = ctx._shp.GetPoint3D( part, point ) ;
                    ctx.sb.Append( LorlaRel.RTL.__Global.Format( "[%s, %s, %s]",
                        doubleToString( pt3.X, ctx.prec ),
                        doubleToString( pt3.Y, ctx.prec ),
                        doubleToString( pt3.M, ctx.prec ) ) ) ;
                    break ;
                }
                case DRAROVEL_DimensionType.XYZM: {
                    pt3 = ctx._shp.GetPoint3D( part, point ) ;
                    ctx.sb.Append( LorlaRel.RTL.__Global.Format( "[%s, %s, %s, %s]",
                        doubleToString( pt3.X, ctx.prec ),
                        doubleToString( pt3.Y, ctx.prec ),
                        doubleToString( pt3.Z, ctx.prec ),
                        doubleToString( pt3.M, ctx.prec ) ) ) ;
                    break ;
                }
                default: {
                    pt2 = ctx._shp.GetPoint( part, point ) ;
                    ctx.sb.Append( LorlaRel.RTL.__Global.Format( "[%s, %s]",
                        doubleToString( pt2.X, ctx.prec ),
                        doubleToString( pt2.Y, ctx.prec ) ) ) ;
                    break ;
                }
            }
       }

       /// <summary>
       /// Writes a GeoJSON Polygon object whose coordinates hold one array per part, in part order,
       /// without testing nesting or orientation. Vertices are separated by a comma with no space
       /// and coordinates by a comma and space, so a ring of two 2D points reads [[1, 2],[3, 4]]. A
       /// shape with no parts gives {"type":"Polygon","coordinates":[]} because the loop never
       /// runs.
       /// </summary>
       internal static void H5Wn( ref DRAROVEL_GeometryFactory.PrecisionTextBuilderState ctx ){
            int part ;
            int lastPart ;
            int lastPoint ;
            lastPart = ctx._shp.GetNumParts() - 1 ;
            ctx.sb.Append( "{\"type\":\"Polygon\",\"coordinates\":[" ) ;
            for( part = 0 ; part <= lastPart ; part++ ) {
                ctx.sb.Append( '[' ) ;
                lastPoint = ctx._shp.GetPartSize( part ) - 1 ;
                for( int i = 0 ; i <= lastPoint ; i++ ) {
                    e5Ww( ref ctx, part, i ) ;
                    if( i != lastPoint ) {
                        ctx.sb.Append( ',' ) ;
                    }
                }
                ctx.sb.Append( ']' ) ;
                // A comma goes only between rings, never after the last one.
                if( part != lastPart ) {
                    ctx.sb.Append( ',' ) ;
                }
            }
            ctx.sb.Append( "]}" ) ;
       }
      #endregion Binary size and GeoJSON
      #region Arcs and circles

       /// <summary>
       /// Advances offset by count, the same as m5WI but without a context.
       /// </summary>
       internal static void e5W4( ref int offset, uint count ){
            offset = offset + ( int )( count ) ;
       }

       /// <summary>
       /// Tests whether two points lie within tolerance. On a match it narrows tolerance to the
       /// distance found, so later calls accept only closer points and a caller can loop over
       /// candidates to keep the nearest. A tolerance of 0 means exact X and Y equality and leaves
       /// tolerance unchanged. Only X and Y are compared, and ctx is not read.
       /// </summary>
       internal static bool C5W9( ref DRAROVEL_GeometryFactory.ShapeResult ctx, DRAROVEL_Shape shapeA, int partA, int pointA, DRAROVEL_Shape shapeB, int partB, int pointB, ref double tolerance ){
            double dx ;
            double dy ;
            double dist ;
            DRAROVEL_Point ptA ;
            DRAROVEL_Point ptB ;
            bool result ;
            ptA = shapeA.GetPoint( partA, pointA ) ;
            ptB = shapeB.GetPoint( partB, pointB ) ;
            if( tolerance == 0 ) {
                result = ptA.X == ptB.X && ptA.Y == ptB.Y;
                return result ;
            }
            dx = LorlaRel.RTL.__Global.Abs( ptA.X - ptB.X ) ;
            dy = LorlaRel.RTL.__Global.Abs( ptA.Y - ptB.Y ) ;
            // The per-axis check rejects distant points before the square root is taken.
            if( dx > tolerance || dy > tolerance ) {
                result = false;
                return result ;
            }
            dist = LorlaRel.RTL.__Global.Sqrt( dx * dx + dy * dy ) ;
            // The match is strict. With tolerance 1, dx 0.3 and dy 0.4 give dist 0.5, so the call
            // returns true and tolerance becomes 0.5; a second point also at 0.5 then returns
            // false.
            if( dist < tolerance ) {
                tolerance = dist ;
                result = true;
                return result ;
            }
            result = false;
            return result ;
       }

       /// <summary>
       /// Appends every point of part 0 of the arc to ctx.res as 3D points, from first to last, or
       /// from last to first when reversed is true. Other parts of the arc are not copied.
       /// </summary>
       internal static void z5Wj( ref DRAROVEL_GeometryFactory.ShapeResult ctx, DRAROVEL_ShapeArc arc, bool reversed ){
            int i ;
            int count ;
            count = arc.GetPartSize( 0 ) ;
            if( !reversed ) {
                for( i = 0 ; i <= count - 1 ; i++ ) {
                    ctx.res.AddPoint3D( arc.GetPoint3D( 0, i ) ) ;
                }
            }
            else {
                for( i = count - 1 ; i >= 0 ; i-- ) {
                    ctx.res.AddPoint3D( arc.GetPoint3D( 0, i ) ) ;
                }
            }
       }

       /// <summary>
       /// Swaps the two points in place; ctx is not read.
       /// </summary>
       internal static void M5WM( ref DRAROVEL_GeometryFactory.TrianglePoints ctx, ref DRAROVEL_Point ptA, ref DRAROVEL_Point ptB ){
            DRAROVEL_Point tmp ;
            tmp = ptA ;
            ptA = ptB ;
            ptB = tmp ;
       }

       /// <summary>
       /// Returns the radius of the circle through ctx.p1, p2 and p3 as R = ab * bc * ca / (4 *
       /// area), with the area from Heron's formula and s the half perimeter. For a 3-4-5 triangle,
       /// s is 6, the area is sqrt(6 * 3 * 2 * 1) = 6 and R = 60 / 24 = 2.5. Unlike I5WD, it does
       /// not adjust a Heron term that is zero.
       /// </summary>
       internal static double q5Wa( ref DRAROVEL_GeometryFactory.TrianglePoints ctx ){
            double s ;
            double ab ;
            double bc ;
            double ca ;
            double radius ;
            ab = LorlaRel.RTL.__Global.Sqrt( LorlaRel.RTL.__Global.Sqr( ctx.p1.X - ctx.p2.X ) + LorlaRel.RTL.__Global.Sqr( ctx.p1.Y - ctx.p2.Y ) ) ;
            bc = LorlaRel.RTL.__Global.Sqrt( LorlaRel.RTL.__Global.Sqr( ctx.p2.X - ctx.p3.X ) + LorlaRel.RTL.__Global.Sqr( ctx.p2.Y - ctx.p3.Y ) ) ;
            ca = LorlaRel.RTL.__Global.Sqrt( LorlaRel.RTL.__Global.Sqr( ctx.p3.X - ctx.p1.X ) + LorlaRel.RTL.__Global.Sqr( ctx.p3.Y - ctx.p1.Y ) ) ;
            s = ( ab + bc + ca ) / 2.0 ;
            radius = ab * bc * ca / ( 4.0 * LorlaRel.RTL.__Global.Sqrt( s * ( s - ab ) * ( s - bc ) * ( s - ca ) ) ) ;
            return radius ;
       }

       /// <summary>
       /// Swaps two 3D points in place; ctx is not read.
       /// </summary>
       internal static void h5W7( ref DRAROVEL_GeometryFactory.TrianglePoints3D ctx, ref DRAROVEL_Point3D ptA, ref DRAROVEL_Point3D ptB ){
            DRAROVEL_Point3D tmp ;
            tmp = ptA ;
            ptA = ptB ;
            ptB = tmp ;
       }

       /// <summary>
       /// Computes the same circumradius from only the X and Y of the three 3D points, so Z does
       /// not affect the result. Each Heron term s - side that equals zero is replaced by 1, and a
       /// zero denominator returns 0 instead of dividing.
       /// </summary>
       internal static double I5WD( ref DRAROVEL_GeometryFactory.TrianglePoints3D ctx ){
            double s ;
            double ab ;
            double bc ;
            double ca ;
            double sa ;
            double sb ;
            double sc ;
            double denom ;
            ab = LorlaRel.RTL.__Global.Sqrt( LorlaRel.RTL.__Global.Sqr( ctx.p1.X - ctx.p2.X ) + LorlaRel.RTL.__Global.Sqr( ctx.p1.Y - ctx.p2.Y ) ) ;
            bc = LorlaRel.RTL.__Global.Sqrt( LorlaRel.RTL.__Global.Sqr( ctx.p2.X - ctx.p3.X ) + LorlaRel.RTL.__Global.Sqr( ctx.p2.Y - ctx.p3.Y ) ) ;
            ca = LorlaRel.RTL.__Global.Sqrt( LorlaRel.RTL.__Global.Sqr( ctx.p3.X - ctx.p1.X ) + LorlaRel.RTL.__Global.Sqr( ctx.p3.Y - ctx.p1.Y ) ) ;
            s = ( ab + bc + ca ) / 2.0 ;
            sa = s - ab ;
            if( sa == 0 ) {
                sa = 1 ;
            }
            sb = s - bc ;
            if( sb == 0 ) {
                sb = 1 ;
            }
            sc = s - ca ;
            // For the collinear points (0,0), (1,0), (2,0), the sides 1, 1 and 2 give s = 2 and s
            // - ca = 0, which becomes 1. So denom = 4 * sqrt(2) ≈ 5.657 and the radius is 2 /
            // 5.657 ≈ 0.354.
            if( sc == 0 ) {
                sc = 1 ;
            }
            denom = 4.0 * LorlaRel.RTL.__Global.Sqrt( s * sa * sb * sc ) ;
            double radius ;
            if( denom != 0 ) {
                radius = ab * bc * ca / denom ;
            }
            else {
                radius = 0 ;
            }
            return radius ;
       }
      #endregion Arcs and circles
      #region Ring nesting

       /// <summary>
       /// Containment test with strict Y bounds on both ends of each edge. An edge is skipped when
       /// the point's Y equals either of its endpoints' Y, so points level with a vertex count
       /// fewer crossings than in EwkbIsHole.
       /// </summary>
       internal static bool i5W2( ref DRAROVEL_GeometryFactory.ShapeRingState ctx, int outerPart, int innerPart ){
            int i ;
            int count ;
            int prev ;
            int crossings ;
            int lastPoint ;
            int j ;
            DRAROVEL_Point ptA ;
            DRAROVEL_Point ptB ;
            DRAROVEL_Point pt ;
            bool inside = false ;
            lastPoint = ctx._shp.GetPartSize( innerPart ) - 1 ;
            for( j = 0 ; j <= lastPoint ; j++ ) {
                pt = ctx._shp.GetPoint( innerPart, j ) ;
                DRAROVEL_Extent ext = ctx._shp.Extent ;
                if( ext.XMax == ext.XMin && ext.YMax == ext.YMin && pt.X == ext.XMin && pt.Y == ext.YMin ) {
                    inside = true ;
                    return inside ;
                }
                count = ctx._shp.GetPartSize( outerPart ) ;
                prev = count - 1 ;
                crossings = 0 ;
                for( i = 0 ; i <= count - 1 ; i++ ) {
                    ptA = ctx._shp.GetPoint( outerPart, i ) ;
                    ptB = ctx._shp.GetPoint( outerPart, prev ) ;
                    prev = i ;
                    try {
                        if( ( ( ( ptA.Y < pt.Y ) && ( pt.Y < ptB.Y ) ) || ( ( ptB.Y < pt.Y ) && ( pt.Y < ptA.Y ) ) ) && ( pt.X < ( ptB.X - ptA.X ) * ( pt.Y - ptA.Y ) / ( ptB.Y - ptA.Y ) + ptA.X ) ) {
                            crossings++;
                        }
                    }
                    catch( System.Exception ) {
                    }
                }
                if( crossings % 2 == 1 ) {
                    inside = true ;
                } else {
                    inside = false ;
                }
                if( !inside ) {
                    break ;
                }
            }
            return inside ;
       }

       /// <summary>
       /// Integer version of the forward hole count, using i5W2. It counts the rings after ring
       /// that lie inside it and stops at the first that does not; when ring is past the last
       /// index, holes keeps the caller's value.
       /// </summary>
       internal static void a5WF( ref DRAROVEL_GeometryFactory.ShapeRingState ctx, int ring, ref int holes ){
            int i ;
            if( ring > ctx.rings - 1 ) {
                return ;
            }
            holes = 0;
            for (i = ring; i <= ctx.rings - 1; i++ )
            {
                if( i == ring ) {
                    continue;
                }
                if( i5W2( ref ctx , ring, i ) ) {
                    holes = holes + 1;
                }
                else {
                    break ;
                }
            }
       }

       /// <summary>
       /// Counts polygons with the same one-ring lookahead as GmlCountPolygons, but uses the
       /// stricter i5W2 test. Rings [0 outer, 1 inside 0, 2 outside 0] give 2.
       /// </summary>
       internal static void R5Wv( ref DRAROVEL_GeometryFactory.ShapeRingState ctx, ref int polygons ){
            polygons = 0;
            int outer = 0;
            bool isNew = true;
            int i;
            for (i = 0; i <= ctx.rings - 1; i++ )
            {
                if( isNew ) {
                    outer = i;
                    polygons = polygons + 1;
                    isNew = false;
                }
                if( i < ctx.rings - 1 ) {
                    isNew = !i5W2( ref ctx , outer, i + 1 );
                }
            }
       }
       #endregion Ring nesting

   }
}
