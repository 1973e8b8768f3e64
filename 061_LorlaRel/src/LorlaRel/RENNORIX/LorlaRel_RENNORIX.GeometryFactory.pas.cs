/*
 * Serializes a shape's geometry, without attributes, into several encodings: a raw byte copy of
 * the shape's part, point, Z and M buffers, GeoJSON line strings, EWKT/WKT and GML polygons, and
 * EWKB/WKB polygons. The EWKT, GML and EWKB writers pack the shape, the output builder or buffer,
 * and running counters into a per-call state struct, which they pass by reference to helpers such
 * as CountExteriorRings, GmlCountHoles or EwkbWritePoint. The polygon writers lock the shape for
 * projection before reading it and unlock it in a finally block. They treat the parts as
 * consecutive groups, each an exterior ring followed by its candidate holes. The shorter overloads
 * forward to the full EWKT and EWKB methods with a default SRID, version or multi flag.
 */
namespace LorlaRel.RENNORIX {
    using System;
    using System.Text;
    using System.IO.Compression;
    using LorlaRel.RTL;

    /// <summary>
    ///   Factory class to export shapes to a variety of formats including Arc/Info
    ///   binary, GeoJSON, EWKT, WKT, GML, and EWKB or WKB binary structures.
    /// </summary>
    public partial class DRAROVEL_GeometryFactory {

        /// <summary>
        ///   Export shape to Arc/Info binary format (VARIANT).
        ///   Only geometry is exported (without attributes).
        /// </summary>
        /// <param name="_shp">
        ///   shape to be exported
        /// </param>
        /// <param name="_var">
        ///   binary output
        /// </param>
        public static void GisExportArcToVAR( DRAROVEL_Shape _shp, ref object _var ) {
            // Precondition: _shp is non-null, because IsEmpty is read directly. An empty shape
            // returns before _var is assigned, so the caller keeps whatever object it passed in.
            if( _shp.IsEmpty ) return;

            byte[] binary;
            int    offset;  // binary position

            // The buffer size starts from GeometrySize and grows by one block per extra dimension:
            // 16 bytes for a min/max pair of doubles plus the raw array size. For example, XYZ
            // with PointsZSize 80 and PointsMSize 0 adds 16 + 80 + 16 + 0 = 112 bytes, and XYM
            // with PointsMSize 40 adds 16 + 40 = 56.
            int size = _shp.GeometrySize;

            if( _shp.Dimension == DRAROVEL_DimensionType.XYZ ||
                _shp.Dimension == DRAROVEL_DimensionType.XYZM )
            {
                // XYZ and XYZM both reserve room for a Z block and an M block, so a plain XYZ
                // shape still gets 16 bytes for an M header.
                size += 16 + _shp.PointsZSize + 16 + _shp.PointsMSize;
            }
            else
            if( _shp.Dimension == DRAROVEL_DimensionType.XYM ) {
                size += 16 + _shp.PointsMSize;
            }

            // The bounds 0..size and the type code 5 are passed unchanged to VarArrayCreate. The
            // result is kept in _var, which the caller receives even if a later write throws.
            _var   = LorlaRel.RTL.__Global.VarArrayCreate( new int[] { 0, size },  5 ) ;
            // Because of the as-cast, binary is null if the created object is not a byte array.
            binary = _var as byte[];
            // The offset starts at zero and goes by reference into every CqD call, so the order of
            // the calls below fixes the byte layout.
            offset = 0;

            try {
                // Layout order: the parts array, then the points array, then an optional Z block
                // (ZMin, ZMax, Z values), then an optional M block (MMin, MMax, M values). A
                // reader must consume the fields in this same order.
                __Global.CqD( ref binary, ref offset, _shp.Parts,  (uint)_shp.PartsSize  ) ;
                __Global.CqD( ref binary, ref offset, _shp.Points, (uint)_shp.PointsSize ) ;
                if( _shp.Dimension == DRAROVEL_DimensionType.XYZ ||
                    _shp.Dimension == DRAROVEL_DimensionType.XYZM )
                {
                    double value;
                    value = _shp.PointsZMin;
                    // BitConverter.GetBytes on a double yields exactly 8 bytes in machine byte
                    // order, which matches the 8u length passed alongside.
                    __Global.CqD( ref binary, ref offset, System.BitConverter.GetBytes( value ), 8u ) ;
                    value = _shp.PointsZMax;
                    __Global.CqD( ref binary, ref offset, System.BitConverter.GetBytes( value ), 8u ) ;
                    __Global.CqD( ref binary, ref offset, _shp.PointsZ, ((uint)_shp.PointsZSize) ) ;
                }

                // The M block is written for XYM and XYZM. For XYZM it follows the Z block, so Z
                // always comes before M.
                if( _shp.Dimension == DRAROVEL_DimensionType.XYM ||
                    _shp.Dimension == DRAROVEL_DimensionType.XYZM )
                {
                    double value;
                    value = _shp.PointsMMin;
                    __Global.CqD( ref binary, ref offset, System.BitConverter.GetBytes( value ), 8u ) ;
                    value = _shp.PointsMMax;
                    __Global.CqD( ref binary, ref offset, System.BitConverter.GetBytes( value ), 8u ) ;
                    __Global.CqD( ref binary, ref offset, _shp.PointsM, ((uint)_shp.PointsMSize) ) ;
                }
                else {
                    // An XYZ shape without M still gets two zero doubles in the M min/max
                    // position. These fill the 16 bytes reserved for M in the size computation.
                    if( _shp.Dimension == DRAROVEL_DimensionType.XYZ ||
                        _shp.Dimension == DRAROVEL_DimensionType.XYZM  )
                    {
                        double value;
                        value = 0D;
                        __Global.CqD( ref binary, ref offset, System.BitConverter.GetBytes( value ), 8u ) ;
                        value = 0D;
                        __Global.CqD( ref binary, ref offset, System.BitConverter.GetBytes( value ), 8u ) ;
                        __Global.DqF( ref binary, ref offset, ((uint)_shp.PointsZSize) ) ;
                    }
                }
            }
            finally {
            }
        }

        /// <summary>
        ///   Export shape to a GeoJSON format.
        ///   Only geometry is exported (without attributes).
        /// </summary>
        /// <param name="_shp">
        ///   shape to be exported
        /// </param>
        /// <returns>
        ///   GSON structure inside a string
        /// </returns>
        public static string GisExportArcToJSON(DRAROVEL_Shape _shp)
        {
            // A null shape gives an empty string here, whereas the EWKT and GML exporters return
            // null.
            if (_shp == null)
                return "";

            DRAROVEL_Point3D point;
            // parts holds the index of the last part, not the count, so parts > 0 means there is
            // more than one part. If GetNumParts returns 0, parts is -1, the loop never runs, and
            // the result is a LineString with empty coordinates.
            var parts = _shp.GetNumParts() - 1;
            var mpart = "";
            // The precision is fetched once and reused for every coordinate, so all numbers in one
            // export use the same format.
            var parm = getDoubleToStringPrecision();

            for (int j = 0, loopTo = parts; j <= loopTo; j++)
            {
                // Like parts, points is the last index of the part. The comma test further down
                // compares against it.
                var points = _shp.GetPartSize(j) - 1;
                var part = "";
                for (int i = 0, loopTo1 = points; i <= loopTo1; i++)
                {
                    // The shape's Dimension, not the point, decides which of the Z and M fields
                    // reach the output.
                    point = _shp.GetPoint3D(j, i);
                    switch (_shp.Dimension)
                    {
                        // Unknown dimension is written the same as XY, with two coordinates per
                        // position.
                        case DRAROVEL_DimensionType.Unknown:
                        case DRAROVEL_DimensionType.XY:
                            {
                                part = part + LorlaRel.RTL.__Global.Format("[%s,%s]", new object[] { LorlaRel.RTL.__Global.DotFloatToStrPrec(point.X, parm), LorlaRel.RTL.__Global.DotFloatToStrPrec(point.Y, parm) });
                                break;
                            }

                        case DRAROVEL_DimensionType.XYZ:
                            {
                                part = part + LorlaRel.RTL.__Global.Format("[%s,%s,%s]", new object[] { LorlaRel.RTL.__Global.DotFloatToStrPrec(point.X, parm), LorlaRel.RTL.__Global.DotFloatToStrPrec(point.Y, parm), LorlaRel.RTL.__Global.DotFloatToStrPrec(point.Z, parm) });
                                break;
                            }

                        // For XYM the M value takes the third slot, the same position Z occupies
                        // for XYZ.
                        case DRAROVEL_DimensionType.XYM:
                            {
                                part = part + LorlaRel.RTL.__Global.Format("[%s,%s,%s]", new object[] { LorlaRel.RTL.__Global.DotFloatToStrPrec(point.X, parm), LorlaRel.RTL.__Global.DotFloatToStrPrec(point.Y, parm), LorlaRel.RTL.__Global.DotFloatToStrPrec(point.M, parm) });
                                break;
                            }

                        case DRAROVEL_DimensionType.XYZM:
                            {
                                part = part + LorlaRel.RTL.__Global.Format("[%s,%s,%s,%s]", new object[] { LorlaRel.RTL.__Global.DotFloatToStrPrec(point.X, parm), LorlaRel.RTL.__Global.DotFloatToStrPrec(point.Y, parm), LorlaRel.RTL.__Global.DotFloatToStrPrec(point.Z, parm), LorlaRel.RTL.__Global.DotFloatToStrPrec(point.M, parm) });
                                break;
                            }
                    }
                    // A comma goes only between positions, never after the last one in a part.
                    if (i < points)
                    {
                        part += ",";
                    }
                }
                // With several parts, each part's positions are wrapped in their own brackets. A
                // single part is emitted bare, because the outer brackets come from the format
                // string.
                if (parts > 0)
                {
                    mpart = mpart + "[" + part + "]";
                }
                else
                {
                    mpart = mpart + part;
                }
                // Parts are separated by commas. For two parts of two points each, mpart becomes
                // [[x,y],[x,y]],[[x,y],[x,y]].
                if (j < parts)
                {
                    mpart = mpart + ',';
                }
            }

            // The number of parts alone picks the type: more than one part gives a
            // MultiLineString, otherwise a LineString. No polygon type is emitted.
            if (parts > 0)
            {
                return LorlaRel.RTL.__Global.Format("{\"type\":\"MultiLineString\",\"coordinates\":[%s]}", new object[] { mpart });
            }
            else
            {
                return LorlaRel.RTL.__Global.Format("{\"type\":\"LineString\",\"coordinates\":[%s]}", new object[] { mpart });
            }
        }

        /// <summary>
        ///   Export shape to EWKT it the EWKT structure inside a string.
        ///   Only geometry is exported (without attributes).
        /// </summary>
        /// <param name="_shp">
        ///   shape to be exported
        /// </param>
        /// <param name="_srid">
        ///   custom EPGS code
        /// </param>
        /// <param name="_ver">
        ///   version of outupt
        /// </param>
        /// <returns>
        ///   EWKT text
        /// </returns>
        public static string GisExportPolygonToEWKT(DRAROVEL_Shape _shp, int _srid, int _ver)
        {
            // A null shape returns null. An empty shape still produces text further down.
            if (_shp == null)
                return null;

            // The state struct carries the shape, version, builder and, later, the ring count to
            // the helper methods by reference, so their updates are visible here.
            VersionedTextBuilderState state = default(VersionedTextBuilderState);
            state._shp = _shp;
            state._ver = _ver;
            string result;

            System.Text.StringBuilder sb;
            sb = new System.Text.StringBuilder();
            state.sb = sb;

            // Unlock and builder release sit in the finally block, so the lock taken here is
            // released on every path, including an exception thrown by a helper.
            _shp.Lock(DRAROVEL_Lock.Projection);
            try
            {
                // The SRID= prefix appears only for a positive _srid. Both branches emit the same
                // number, because the first requires the layer EPSG to equal _srid. The WKT
                // overload passes 0, so it never gets a prefix.
                if (_srid > 0)
                {
                    if (_shp.Layer != null && _shp.Layer.CS != null && _shp.Layer.CS.EPSG > 0 && _shp.Layer.CS.EPSG == _srid)
                    {
                        sb.Append(LorlaRel.RTL.__Global.Format("SRID=%d;", new object[] { _shp.Layer.CS.EPSG }));
                    }
                    else
                    {
                        sb.Append(LorlaRel.RTL.__Global.Format("SRID=%d;", new object[] { _srid }));
                    }
                }

                // An empty shape becomes an EMPTY polygon tag. FormatWktTag receives the state, so
                // the version stored in it is available for filling the two %s slots.
                if (_shp.IsEmpty)
                {
                    sb.Append(FormatWktTag(ref state, "POLYGON%s%s EMPTY"));
                }
                else
                {
                    // A shape with exactly one part is written as a single polygon with no
                    // grouping work.
                    state.rings = (uint)_shp.GetNumParts();
                    if (state.rings == 1U)
                    {
                        WritePolygonWkt(ref state);
                    }
                    else
                    {
                        uint k, i;
                        uint last;
                        uint first;
                        uint size = 0;
                        uint count = 0;

                        // CountExteriorRings sets count. If only one exterior is found, the whole
                        // multi-part shape goes through WritePolygonWkt as one polygon.
                        CountExteriorRings(ref state, ref count);
                        if (count == 1U)
                        {
                            WritePolygonWkt(ref state);
                        }
                        else if (!_shp.IsEmpty)
                        {
                            sb.Append(FormatWktTag(ref state, "MULTIPOLYGON%s%s("));
                            // first is the part index of the current group's exterior. The groups
                            // are assumed to be contiguous, each exterior followed directly by its
                            // candidate holes.
                            first = 0;
                            for (i = 1; i <= count; i++)
                            {
                                // CountContainedRings sets size, the number of parts that follow
                                // the exterior at first within its group.
                                CountContainedRings(ref state, first, ref size);
                                if (size > 0)
                                {
                                    sb.Append('(');
                                    last = first + size;
                                    // k runs from first to first + size inclusive, so a group
                                    // covers size + 1 parts. For example, first = 0 and size = 2
                                    // visits parts 0, 1 and 2.
                                    for (k = first; k <= last; k++)
                                    {
                                        sb.Append('(');

                                        uint del;
                                        uint j;

                                        // The first ring of each group is always written as the
                                        // exterior. Later rings are written only when IsRingInside
                                        // confirms them against that exterior.
                                        if (k == first)
                                        {
                                            // Every point of the exterior is written, with commas
                                            // only between points. The ring is not reordered or
                                            // closed here.
                                            del = (uint)_shp.GetPartSize((int)(k));
                                            for (j = 0; j <= del - 1; j++)
                                            {
                                                AppendWktPoint(ref state, (int)(k), (int)(j));
                                                if (j != del - 1)
                                                {
                                                    sb.Append(',');
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // A later part is treated as an interior ring only
                                            // after IsRingInside checks it against the group's
                                            // exterior at first.
                                            if (IsRingInside(ref state, (int)(first), (int)(k)))
                                            {
                                                del = (uint)_shp.GetPartSize((int)(k));
                                                for (j = 0; j <= del - 1; j++)
                                                {
                                                    AppendWktPoint(ref state, (int)(k), (int)(j));
                                                    if (j != del - 1)
                                                    {
                                                        sb.Append(',');
                                                    }
                                                }
                                            }
                                        }
                                        sb.Append(')');
                                        // Rings inside one polygon are separated by commas. No
                                        // comma follows the ring with index first + size.
                                        if (k < first + size)
                                        {
                                            sb.Append(',');
                                        }
                                    }
                                    sb.Append(')');
                                }
                                else
                                {
                                    // With no contained rings the polygon is just its exterior,
                                    // opened and closed with double parentheses.
                                    sb.Append("((");
                                    uint del;
                                    uint j;

                                    del = (uint)_shp.GetPartSize((int)(first));
                                    for (j = 0; j <= del - 1; j++)
                                    {
                                        AppendWktPoint(ref state, (int)(first), (int)(j));
                                        if (j != del - 1)
                                        {
                                            sb.Append(',');
                                        }
                                    }
                                    sb.Append("))");
                                }
                                // Member polygons are separated by commas, except after the last
                                // of count.
                                if (i < count)
                                {
                                    sb.Append(',');
                                }
                                // Moves to the next group's exterior. For parts [A, h1, h2, B]
                                // with size 2 for A, first goes from 0 to 3, which points at B.
                                first = first + size + 1U;
                            }
                            sb.Append(')');
                        }
                    }
                }
            }
            finally
            {
                // The text is captured in the finally block before the builder is freed. If an
                // exception escapes, it still propagates after the shape is unlocked.
                result = sb.ToString();
                object obj = sb;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
                _shp.Unlock();
            }
            return result;
        }

        /// <summary>
        ///   Export shape to EWKT it the EWKT structure inside a string.
        ///   Only geometry is exported (without attributes).
        /// </summary>
        /// <param name="_shp">
        ///   shape to be exported
        /// </param>
        /// <param name="_srid">
        ///   custom EPGS code
        /// </param>
        /// <returns>
        ///   EWKT text
        /// </returns>
        public static string GisExportPolygonToEWKT( DRAROVEL_Shape _shp,   int _srid )
        {
            // Version 1 is the default output version for callers that only give an SRID.
            return DRAROVEL_GeometryFactory.GisExportPolygonToEWKT(_shp, _srid, 1);
        }
        /// <summary>
        ///   Export shape to EWKT it the EWKT structure inside a string.
        ///   Only geometry is exported (without attributes).
        /// </summary>
        /// <param name="_shp">
        ///   shape to be exported
        /// </param>
        /// <returns>
        ///   EWKT text
        /// </returns>
        public static string GisExportPolygonToEWKT(DRAROVEL_Shape _shp)
        {
            // An SRID of 0 suppresses the SRID= prefix, so this produces the same text as
            // GisExportPolygonToWKT.
            return DRAROVEL_GeometryFactory.GisExportPolygonToEWKT(_shp, 0, 1);
        }

        /// <summary>
        ///   Export shape to WKT it the WKT structure inside a string.
        ///   Only geometry is exported (without attributes).
        /// </summary>
        /// <param name="_shp">
        ///   shape to be exported
        /// </param>
        /// <returns>
        ///   WKT text
        /// </returns>
        public static string GisExportPolygonToWKT( DRAROVEL_Shape _shp )
        {
            // WKT is produced by the EWKT writer with SRID 0, which leaves out the prefix. Version
            // 1 is passed, as in the other overloads.
            return DRAROVEL_GeometryFactory.GisExportPolygonToEWKT(_shp, 0, 1);
        }

        /// <summary>
        ///   Export shape to GML it the GML structure inside a string.
        ///   Only geometry is exported (without attributes).
        /// </summary>
        /// <param name="_shp">
        ///   shape to be exported
        /// </param>
        /// <returns>
        ///   GML text
        /// </returns>
        public static string GisExportPolygonToGML(DRAROVEL_Shape _shp)
        {
            // Both a null and an empty shape return null. Unlike EWKT, there is no empty geometry
            // element.
            if (_shp == null)
                return null;

            if (_shp.IsEmpty)
                return null;

            // The GML state carries no version or SRID, so the output has no srsName or similar
            // attribute added here.
            ShapeTextBuilderState state = default(ShapeTextBuilderState);
            state._shp = _shp;
            string result;

            System.Text.StringBuilder sb;
            sb = new System.Text.StringBuilder();
            state.sb = sb;

            // As in the EWKT writer, the finally block captures the text, frees the builder and
            // unlocks the shape on every exit.
            _shp.Lock(DRAROVEL_Lock.Projection);
            try
            {
                state.rings = (uint)_shp.GetNumParts();
                if (state.rings == 1u)
                {
                    GmlWriteSingle(ref state);
                }
                else
                {
                    uint k, i;
                    uint last;
                    uint first;
                    uint size = 0;
                    uint count = 0;

                    // GmlCountPolygons sets count. When it finds a single polygon, the multi-part
                    // shape is still written with GmlWriteSingle.
                    GmlCountPolygons(ref state, ref count);
                    if (count == 1U)
                    {
                        GmlWriteSingle(ref state);
                    }
                    else
                    {
                        sb.Append("<gml:MultiPolygon>");
                        first = 0;
                        for (i = 1; i <= count; i++)
                        {
                            // GmlCountHoles sets size for the group whose exterior is at index
                            // first. The groups are walked in the same contiguous way as in the
                            // EWKT writer.
                            GmlCountHoles(ref state, first, ref size);
                            if (size > 0)
                            {
                                sb.Append("<gml:polygonMember><gml:Polygon>");
                                last = first + size;
                                for (k = first; k <= last; k++)
                                {
                                    uint del;
                                    uint j;
                                    if (k == first)
                                    {
                                        // The first ring of a group becomes the exterior. Its
                                        // coordinates go into one posList, separated by spaces.
                                        // The opening tag comes from GmlPosListTag with the state.
                                        sb.Append("<gml:exterior><gml:LinearRing>" + GmlPosListTag(ref state, "<gml:posList%s>"));
                                        del = (uint)_shp.GetPartSize((int)(k));
                                        for (j = 0; j <= del - 1; j++)
                                        {
                                            GmlWritePoint(ref state, (int)(k), (int)(j));
                                            if (j != del - 1)
                                                sb.Append(' ');
                                        }
                                        sb.Append("</gml:posList></gml:LinearRing></gml:exterior>");
                                    }
                                    else
                                    {
                                        // A part that fails GmlIsHole emits nothing at all, so it
                                        // is dropped from the polygon rather than left as an empty
                                        // ring.
                                        if (GmlIsHole(ref state, (int)(first), (int)(k)))
                                        {
                                            sb.Append("<gml:interior><gml:LinearRing>" + GmlPosListTag(ref state, "<gml:posList%s>"));
                                            del = (uint)_shp.GetPartSize((int)(k));
                                            for (j = 0; j <= del - 1; j++)
                                            {
                                                GmlWritePoint(ref state, (int)(k), (int)(j));
                                                if (j != del - 1)
                                                    sb.Append(' ');
                                            }
                                            sb.Append("</gml:posList></gml:LinearRing></gml:interior>");
                                        }
                                    }
                                }
                                sb.Append("</gml:Polygon></gml:polygonMember>");
                            }
                            else
                            {
                                // With no holes, each member is a polygon that holds only its
                                // exterior ring.
                                sb.Append("<gml:polygonMember><gml:Polygon>");
                                sb.Append("<gml:exterior><gml:LinearRing>" + GmlPosListTag(ref state, "<gml:posList%s>"));
                                uint del;
                                uint j;

                                del = (uint)_shp.GetPartSize((int)(first));
                                for (j = 0; j <= del - 1; j++)
                                {
                                    GmlWritePoint(ref state, (int)(first), (int)(j));
                                    if (j != del - 1)
                                    {
                                        sb.Append(' ');
                                    }
                                }
                                sb.Append("</gml:posList></gml:LinearRing></gml:exterior>");
                                sb.Append("</gml:Polygon></gml:polygonMember>");
                            }
                            // Skips the exterior and its size hole candidates to reach the next
                            // group's exterior.
                            first = first + size + 1U;
                        }
                        sb.Append("</gml:MultiPolygon>");
                    }
                }
            }
            finally
            {
                result = sb.ToString();
                object obj = sb;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
                _shp.Unlock();
            }
            return result;
        }

        /// <summary>
        ///   Export shape to EWKB (binary) format (Byte[]).
        ///   Only geometry is exported (without attributes).
        /// </summary>
        /// <param name="_shp">
        ///   shape to be exported
        /// </param>
        /// <param name="_srid">
        ///   custom EPSG code
        /// </param>
        /// <param name="_multi">
        ///   true if should be treaded as multipoligon
        /// </param>
        /// <param name="_ewkb">
        ///   binary output
        /// </param>
        public static void GisExportPolygonToEWKB(DRAROVEL_Shape _shp,   int _srid,   bool _multi, ref object _ewkb ) {
            // A null shape returns at once, leaving _ewkb exactly as the caller passed it.
            if( _shp == null ) return;

            WkbWriterState state = default(WkbWriterState);
            state._shp  = _shp;
            // The caller's object is copied into the state. The outer finally block writes
            // state._ewkb back, so the ref parameter is updated on every exit, including the early
            // returns below.
            state._ewkb = _ewkb;
            // ringState is used only by IsPartCounterClockwise to decide the order in which each
            // ring's points are written.
            ShapeRingState ringState = default(ShapeRingState);
            ringState._shp = _shp;

            try {
                // A one-byte array holds the byte-order marker written before each geometry
                // header.
                state.byteOrder = new byte[1] ;

                uint first;
                uint i, k, j;
                uint last;
                uint size = 0;

                _shp.Lock(DRAROVEL_Lock.Projection);
                try {
                    // state.srid ends up equal to _srid either way, since the first branch
                    // requires the layer EPSG to match it. A value of 0 or less later suppresses
                    // the SRID flag.
                    if( _shp.Layer != null && _shp.Layer.CS != null && _shp.Layer.CS.EPSG > 0 && _shp.Layer.CS.EPSG == _srid ) {
                        state.srid = _shp.Layer.CS.EPSG;
                    }
                    else {
                        state.srid = _srid;
                    }

                    state.rings = (uint)_shp.GetNumParts();
                    // A single part is handed to EwkbWriteSingle, which fills state._ewkb itself.
                    if( state.rings == 1u ) {
                        EwkbWriteSingle( ref state );
                    }
                    else  {
                        uint sum = 0;

                        // EwkbCountPolygons sets sum to the number of polygons and state.size to
                        // the total byte length that the buffer allocation below relies on.
                        EwkbCountPolygons( ref state, ref sum, ref state.size );
                        // With one polygon the single writer is used. The return still runs both
                        // finally blocks, so the shape is unlocked and the buffer is handed back.
                        if( sum == 1u ) {
                            EwkbWriteSingle( ref state );
                            return ;
                        }

                        // The bounds are 0..size-1, so state.size must already be the complete
                        // byte count for the header plus every member polygon.
                        state._ewkb   = LorlaRel.RTL.__Global.VarArrayCreate( new int[] { 0, (int)( state.size - 1u ) },  5 ) ;
                        state.vr      = state._ewkb as byte[];
                        state.vr_off  = 0;

                        // In WKB, a byte-order byte of 1 means little-endian (NDR). BitConverter
                        // output is written as-is after it.
                        state.byteOrder[0] = 1;  // little

                        // Adding 3 turns a per-polygon type code into the collection code; in WKB,
                        // Polygon 3 becomes MultiPolygon 6. It is subtracted again before the
                        // member polygons are written.
                        state.wkbtype += 3;
                        __Global.CqD( ref state.vr, ref state.vr_off, state.byteOrder,                           1U                      ) ;
                        if( state.srid > 0) {
                            // 0x20000000 is the EWKB flag saying an SRID follows the type. The
                            // header is then byte order, type, SRID, polygon count, and the mask
                            // removes the flag so member headers do not carry it.
                            state.wkbtype |= 0x20000000;
                            __Global.CqD( ref state.vr, ref state.vr_off, System.BitConverter.GetBytes(state.wkbtype),  4U ) ;
                            __Global.CqD( ref state.vr, ref state.vr_off, System.BitConverter.GetBytes(state.srid),     4U ) ;
                            __Global.CqD( ref state.vr, ref state.vr_off, System.BitConverter.GetBytes(sum),            4U ) ;
                            state.wkbtype &= 0x1FFFFFFF;
                        }
                        else {
                            // Without an SRID, the header is byte order, type and polygon count
                            // only.
                            __Global.CqD( ref state.vr, ref state.vr_off, System.BitConverter.GetBytes(state.wkbtype),  4U ) ;
                            __Global.CqD( ref state.vr, ref state.vr_off, System.BitConverter.GetBytes(sum),            4U ) ;
                        }

                        // For an empty shape only the collection header is written. The buffer
                        // still has the size EwkbCountPolygons computed.
                        if( _shp.IsEmpty ) return;

                        // The ISO-style dimension offsets (1000 for Z, 2000 for M, 3000 for ZM)
                        // are added only when an SRID is present, and only to the member polygon
                        // type. The collection header was already written without them.
                        if( state.srid > 0 ) {
                            switch (_shp.Dimension) {
                                case DRAROVEL_DimensionType.XYZ :  state.wkbtype+=1000; break;
                                case DRAROVEL_DimensionType.XYM : state.wkbtype+=2000; break;
                                case DRAROVEL_DimensionType.XYZM : state.wkbtype+=3000; break;
                            }
                        }

                        state.wkbtype -= 3;
                        first = 0;
                        for( i = 1; i <= sum; i++ ) {
                            // EwkbCountHoles sets size to the number of holes after the exterior
                            // at first. It is raised by one so the ring count written in the
                            // member header includes the exterior (2 holes give 3 rings), then
                            // restored.
                            EwkbCountHoles( ref state, first, ref size );
                            size++;

                            __Global.CqD( ref state.vr, ref state.vr_off, state.byteOrder,                           1U                      ) ;
                            __Global.CqD( ref state.vr, ref state.vr_off, System.BitConverter.GetBytes(state.wkbtype),  4U ) ;
                            // Each member polygon starts with its own byte order, type and ring
                            // count, followed by its rings.
                            __Global.CqD( ref state.vr, ref state.vr_off, System.BitConverter.GetBytes(size),           4U ) ;

                            size--;

                            if( size > 0 ) {
                                last = first + size;
                                for( k = first; k <= last; k++ ) {
                                    if (k == first)
                                    {
                                        // A ring is written as its point count followed by its
                                        // points. The exterior is always emitted
                                        // counter-clockwise: forward if it already is, otherwise
                                        // reversed by walking j from points down to 1 and writing
                                        // index j - 1.
                                        state.points = (uint)_shp.GetPartSize((int)(k));
                                        __Global.CqD( ref state.vr, ref state.vr_off, System.BitConverter.GetBytes(state.points),  4U ) ;

                                        if (IsPartCounterClockwise(ref ringState, (int)(k)))
                                        {
                                            for (j = 0; j <= state.points - 1; j++)
                                            {
                                                EwkbWritePoint(ref state, (int)(k), (int)(j));
                                            }
                                        }
                                        else
                                        {
                                            for (j = state.points; j > 0; j--)
                                            {
                                                EwkbWritePoint(ref state, (int)(k), (int)(j - 1));
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // A later part is written only when EwkbIsHole accepts it
                                        // against the exterior at first.
                                        if( EwkbIsHole( ref state, (int)(first), (int)(k) ) ) {
                                            state.points = (uint)_shp.GetPartSize((int)(k));
                                            __Global.CqD( ref state.vr, ref state.vr_off, System.BitConverter.GetBytes(state.points),  4U ) ;

                                            // Holes take the opposite orientation to the exterior:
                                            // a clockwise hole is written forward, and a
                                            // counter-clockwise one is reversed.
                                            if (!IsPartCounterClockwise(ref ringState, (int)(k)))
                                            {
                                                for (j = 0; j <= state.points - 1; j++)
                                                {
                                                    EwkbWritePoint(ref state, (int)(k), (int)(j));
                                                }
                                            }
                                            else
                                            {
                                                for (j = state.points; j > 0; j--)
                                                {
                                                    EwkbWritePoint(ref state, (int)(k), (int)(j - 1));
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            else {
                                // A polygon without holes writes only its exterior, with the same
                                // counter-clockwise rule.
                                state.points = (uint)_shp.GetPartSize((int)(first));
                                __Global.CqD( ref state.vr, ref state.vr_off, System.BitConverter.GetBytes(state.points),  4U ) ;

                                if (IsPartCounterClockwise(ref ringState, (int)(first)))
                                {
                                    for (j = 0; j <= state.points - 1; j++)
                                    {
                                        EwkbWritePoint(ref state, (int)(first), (int)(j));
                                    }
                                }
                                else
                                {
                                    for (j = state.points; j > 0; j--)
                                    {
                                        EwkbWritePoint(ref state, (int)(first), (int)(j - 1));
                                    }
                                }
                            }

                            // Advances past the exterior and its size hole candidates to the next
                            // group, as in the text writers.
                            first = first + size + 1U;
                        }
                    }
                }
                finally {
                    _shp.Unlock();
                }
            }
            finally {
                // Runs even after the early returns and exceptions, so the caller always receives
                // the buffer held in the state, or its own object if none was created.
                _ewkb = state._ewkb;
            }
        }

        /// <summary>
        ///   Export shape to EWKB (binary) format (Byte[]).
        ///   Only geometry is exported (without attributes).
        /// </summary>
        /// <param name="_shp">
        ///   shape to be exported
        /// </param>
        /// <param name="_srid">
        ///   custom EPSG code
        /// </param>
        /// <param name="_ewkb">
        ///   binary output
        /// </param>
        public static void GisExportPolygonToEWKB( DRAROVEL_Shape _shp,   int _srid, ref object _ewkb ) {
            // The multi flag is passed as false.
            DRAROVEL_GeometryFactory.GisExportPolygonToEWKB( _shp, _srid, false, ref _ewkb );
        }

        /// <summary>
        ///   Export shape to EWKB (binary) format (Byte[]).
        ///   Only geometry is exported (without attributes).
        /// </summary>
        /// <param name="_shp">
        ///   shape to be exported
        /// </param>
        /// <param name="_ewkb">
        ///   binary output
        /// </param>
        public static void GisExportPolygonToEWKB( DRAROVEL_Shape _shp, ref object _ewkb ) {
            // Takes the SRID from the layer's coordinate system when there is one. The main method
            // then keeps that value, because it matches the layer EPSG.
            if( ( _shp != null ) && ( _shp.Layer != null ) && ( _shp.Layer.CS != null ) ){
                DRAROVEL_GeometryFactory.GisExportPolygonToEWKB( _shp, _shp.Layer.CS.EPSG, false, ref _ewkb );
            }
            else {
                // Without a layer or coordinate system, SRID 0 is used, which writes no SRID flag.
                DRAROVEL_GeometryFactory.GisExportPolygonToEWKB( _shp, 0, false, ref _ewkb );
            }
        }

        /// <summary>
        ///   Export shape to WKB (binary) format (Byte[]).
        ///   Only geometry is exported (without attributes).
        /// </summary>
        /// <param name="_shp">
        ///   shape to be exported
        /// </param>
        /// <param name="_wkb">
        ///   binary output
        /// </param>
        public static void GisExportPolygonToWKB( DRAROVEL_Shape _shp, ref object _wkb ) {
            // Plain WKB is the EWKB writer with SRID 0, so there is no SRID flag, no SRID field
            // and no dimension offset on the member types.
            DRAROVEL_GeometryFactory.GisExportPolygonToEWKB( _shp, 0, false, ref _wkb ) ;
        }

        /// <summary>
        ///   Export shape to Arc/Info binary format (VARIANT).
        ///   Only geometry is exported (without attributes).
        /// </summary>
        /// <param name="_shp">
        ///   shape to be exported
        /// </param>
        /// <param name="_var">
        ///   binary output
        /// </param>
        public static void GisExportPolygonToVAR( DRAROVEL_Shape _shp, ref object _var ) {
            // The polygon variant builds the same byte layout as GisExportArcToVAR. _shp must be
            // non-null, and an empty shape leaves _var unchanged.
            if( _shp.IsEmpty ) return;

            byte[] binary;
            int    offset;  // binary position

            // Size derivation as for the arc export: 16 bytes plus the array size for each extra
            // dimension block, with both blocks counted for XYZ and XYZM.
            int size = _shp.GeometrySize;

            if( _shp.Dimension == DRAROVEL_DimensionType.XYZ ||
                _shp.Dimension == DRAROVEL_DimensionType.XYZM )
            {
                size += 16 + _shp.PointsZSize + 16 + _shp.PointsMSize;
            }
            else
            if( _shp.Dimension == DRAROVEL_DimensionType.XYM ) {
                size += 16 + _shp.PointsMSize;
            }

            // The buffer is assigned to _var before writing starts. Its bounds and type code are
            // the same as in the arc export.
            _var   = LorlaRel.RTL.__Global.VarArrayCreate( new int[] { 0, size },  5 ) ;
            binary = _var as byte[];
            offset = 0;

            try {
                // The same field order applies: parts, points, the Z block, then the M block. Each
                // write uses the shared offset.
                __Global.CqD( ref binary, ref offset, _shp.Parts,  (uint)_shp.PartsSize  ) ;
                __Global.CqD( ref binary, ref offset, _shp.Points, (uint)_shp.PointsSize ) ;
                if( _shp.Dimension == DRAROVEL_DimensionType.XYZ ||
                    _shp.Dimension == DRAROVEL_DimensionType.XYZM )
                {
                    double value;
                    value = _shp.PointsZMin;
                    __Global.CqD( ref binary, ref offset, System.BitConverter.GetBytes( value ), 8u ) ;
                    value = _shp.PointsZMax;
                    __Global.CqD( ref binary, ref offset, System.BitConverter.GetBytes( value ), 8u ) ;
                    __Global.CqD( ref binary, ref offset, _shp.PointsZ, (uint)_shp.PointsZSize ) ;
                }

                // The M block is written for XYM and XYZM, after any Z block.
                if( _shp.Dimension == DRAROVEL_DimensionType.XYM ||
                    _shp.Dimension == DRAROVEL_DimensionType.XYZM )
                {
                    double value;
                    value = _shp.PointsMMin;
                    __Global.CqD( ref binary, ref offset, System.BitConverter.GetBytes( value ), 8u ) ;
                    value = _shp.PointsMMax;
                    __Global.CqD( ref binary, ref offset, System.BitConverter.GetBytes( value ), 8u ) ;
                    __Global.CqD( ref binary, ref offset, _shp.PointsM, ((uint)_shp.PointsMSize) ) ;
                }
                else {
                    // An XYZ shape without M gets two zero doubles for the M min/max, filling the
                    // 16 bytes reserved for M.
                    if( _shp.Dimension == DRAROVEL_DimensionType.XYZ ||
                        _shp.Dimension == DRAROVEL_DimensionType.XYZM  )
                    {
                        double value;
                        value = 0D;
                        __Global.CqD( ref binary, ref offset, System.BitConverter.GetBytes( value ), 8u ) ;
                        value = 0D;
                        __Global.CqD( ref binary, ref offset, System.BitConverter.GetBytes( value ), 8u ) ;
                        __Global.DqF( ref binary, ref offset, ((uint)_shp.PointsZSize) ) ;
                    }
                }
            }
            finally {
            }
        }
    }
}
