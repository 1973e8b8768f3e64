/*
 * Turns line (arc) shapes and multipoint shapes into text and binary exchange forms: EWKT/WKT,
 * GML, GeoJSON, EWKB/WKB, GDO and a raw byte array. Each binary writer first works out the exact
 * byte size, allocates the buffer with VarArrayCreate, then appends values through the __MEMCPY
 * family of helpers, which all advance one shared offset. The size sum and the write sequence must
 * therefore match byte for byte. The EWKT, GML and EWKB writers lock the shape for Projection
 * while reading coordinates, and release the lock in a finally block. The shorter overloads only
 * forward to the full EWKT or EWKB writers with a fixed SRID, version or multi flag.
 */
using System;
using System.Text;

using LorlaRel.RTL;
using LorlaRel.RENNORIX;
using static LorlaRel.RTL.__Global;

namespace LorlaRel.RENNORIX
{
    using static __Global;

    public partial class DRAROVEL_GeometryFactory
    {
        /// <summary>
        /// Copies _count bytes of _src into the binary buffer _dst at _off and moves _off past
        /// them, as the WKB, EWKB, GDO and variant writers fill their presized buffers.
        /// </summary>
        internal static void __MEMCPY( ref byte[] _dst, ref int _off, byte[] _src, uint _count )
        {
            // Array.Copy always reads from index 0 of _src and throws if _dst has no room for
            // _count bytes past _off. Every caller's size calculation must therefore cover all of
            // its writes. The cast to int makes counts above int.MaxValue negative, which
            // Array.Copy rejects.
            System.Array.Copy( _src, 0, _dst, _off, (int)_count );
            // Moving the shared offset here lets callers chain writes without tracking positions.
            // After the last write, _off equals the number of bytes filled so far.
            _off += (int)_count;
        }

        /// <summary>
        /// Writes a 32-bit integer of the GDO blob (its magic words and counts) at _off and moves
        /// _off past it.
        /// </summary>
        internal static void __GDO_MEMCPYINT32( ref byte[] _dst, ref int _off, long _value )
        {
            // The cast to uint keeps only the low 32 bits of _value, and BitConverter emits them
            // in host byte order. On a little-endian machine, the value 5 becomes the bytes 05 00
            // 00 00, so each call advances _off by 4.
            __MEMCPY( ref _dst, ref _off, System.BitConverter.GetBytes( (uint)_value ), 4 );
        }

        /// <summary>
        /// Writes a coordinate of the GDO blob (an 8-byte double) at _off and moves _off past it.
        /// </summary>
        internal static void __GDO_MEMCPYDOUBLE32( ref byte[] _dst, ref int _off, double _value )
        {
            // Writes the full 8-byte IEEE 754 form of _value in host byte order, so each call
            // advances _off by 8.
            __MEMCPY( ref _dst, ref _off, System.BitConverter.GetBytes( _value ), 8 );
        }

        /// <summary>
        /// Writes the X and Y of a point of the GDO blob (two 8-byte doubles) at _off and moves
        /// _off past them.
        /// </summary>
        internal static void __GDO_MEMCPYPOINT( ref byte[] _dst, ref int _off, DRAROVEL_Point _value )
        {
            // X is written before Y, so one call adds 16 bytes. The GDO writers follow it with a
            // third double so that every stored point is 24 bytes wide.
            __GDO_MEMCPYDOUBLE32( ref _dst, ref _off, _value.X );
            __GDO_MEMCPYDOUBLE32( ref _dst, ref _off, _value.Y );
        }

        /// <summary>
        /// Writes _count zero bytes into the binary buffer _dst at _off and moves _off past them.
        /// </summary>
        internal static void __FILLCHAR( ref byte[] _dst, ref int _off, uint _count )
        {
            // Array.Clear sets the range to zero. Like __MEMCPY, it throws if the range runs past
            // the end of _dst.
            System.Array.Clear( _dst, _off, (int)_count );
            _off += (int)_count;
        }

        /// <summary>
        /// Packs a multipoint shape's own byte buffers into the array held in _var. The order is
        /// the part table, then the point table, then a Z block (min, max, Z values) for XYZ and
        /// XYZM, then an M block (min, max, M values) for XYM and XYZM. The bytes are copied
        /// exactly as the shape stores them. An empty shape returns at once and leaves _var
        /// unchanged.
        /// </summary>
        public static void GisExportMultiPointToVAR(DRAROVEL_Shape _shp, ref object _var)
        {
            int size;
            byte[] bts;
            int off;
            double d;
            if (_shp.IsEmpty)
                return;

            // GeometrySize is the base size; the optional Z and M blocks are added to it below.
            size = _shp.GeometrySize;

            switch (_shp.Dimension)
            {
                case DRAROVEL_DimensionType.XYZ:
                case DRAROVEL_DimensionType.XYZM:
                    // Each 16 is a pair of min and max doubles. For XYZ and XYZM, room is reserved
                    // for both a Z block and an M block. For example, with PointsZSize 48 and
                    // PointsMSize 48 this adds 16 + 48 + 16 + 48 = 128 bytes. XY and Unknown add
                    // nothing.
                    size += 16 + _shp.PointsZSize + 16 + _shp.PointsMSize;
                    break;
                case DRAROVEL_DimensionType.XYM:
                    size += 16 + _shp.PointsMSize;
                    break;
            }

            // The result is used as a byte[] and filled in order from offset 0 by the copies
            // below.
            _var = VarArrayCreate(new int[]{0, size}, 5);
            bts = _var as byte[];
            off = 0;
            try
            {
                // Parts come first and points second. The sizes come from PartsSize and
                // PointsSize, not from the array lengths, so only the counted bytes are copied.
                __MEMCPY(ref bts, ref off, _shp.Parts, (uint)_shp.PartsSize);
                __MEMCPY(ref bts, ref off, _shp.Points, (uint)_shp.PointsSize);

                switch (_shp.Dimension)
                {
                    case DRAROVEL_DimensionType.XYZ:
                    case DRAROVEL_DimensionType.XYZM:
                        // The Z range comes before the Z values: ZMin, then ZMax, then PointsZSize
                        // bytes of PointsZ.
                        d = _shp.PointsZMin;
                        __MEMCPY(ref bts, ref off, System.BitConverter.GetBytes(d), 8);

                        d = _shp.PointsZMax;
                        __MEMCPY(ref bts, ref off, System.BitConverter.GetBytes(d), 8);

                        __MEMCPY(ref bts, ref off, _shp.PointsZ, (uint)_shp.PointsZSize);
                        break;
                }

                // This is a second switch, separate from the first, so that XYZM receives both
                // blocks, with Z before M.
                switch (_shp.Dimension)
                {
                    case DRAROVEL_DimensionType.XYM:
                    case DRAROVEL_DimensionType.XYZM:
                        d = _shp.PointsMMin;
                        __MEMCPY(ref bts, ref off, System.BitConverter.GetBytes(d), 8);

                        d = _shp.PointsMMax;
                        __MEMCPY(ref bts, ref off, System.BitConverter.GetBytes(d), 8);

                        __MEMCPY(ref bts, ref off, _shp.PointsM, (uint)_shp.PointsMSize);
                        break;
                    default:
                        // XYZ has no M values, so a placeholder M block is written here: a zero
                        // min, a zero max and PointsZSize zero bytes. XY and Unknown also reach
                        // this branch but write nothing.
                        switch (_shp.Dimension)
                        {
                            case DRAROVEL_DimensionType.XYZ:
                            case DRAROVEL_DimensionType.XYZM:

                                d = 0;
                                __MEMCPY(ref bts, ref off, System.BitConverter.GetBytes(d), 8);
                                d = 0;
                                __MEMCPY(ref bts, ref off, System.BitConverter.GetBytes(d), 8);
                                __FILLCHAR(ref bts, ref off, (uint)_shp.PointsZSize);
                                break;
                        }
                        break;
                }
            }
            finally
            {
            }
        }

        /// <summary>
        /// Builds a GeoJSON MultiPoint from the points of part 0; no other part is read. A null
        /// shape gives an empty string. Each point becomes a bracketed array of two, three or four
        /// numbers, depending on Dimension.
        /// </summary>
        public static string GisExportMultiPointToJSON(DRAROVEL_Shape _shp)
        {
            string result = "";
            DRAROVEL_Point3D ptg;
            int j, count;
            string p_res;
            int d;

            if (_shp == null)
                return result;

            p_res = "";
            // count is the index of the last point. A part of size 0 gives -1, the loop is
            // skipped, and the coordinates become [].
            count = _shp.GetPartSize(0) - 1;
            // The same precision d is passed to DotFloatToStrPrec for every coordinate written
            // below.
            d = getDoubleToStringPrecision();
            for (j = 0; j <= count; j++)
            {
                ptg = _shp.GetPoint3D(0, (int)(j));
                // XY and Unknown write X and Y. XYZ writes X, Y and Z. XYM puts M in the third
                // slot. XYZM writes all four in the order X, Y, Z, M.
                switch (_shp.Dimension)
                {
                    case DRAROVEL_DimensionType.XY:
                    case DRAROVEL_DimensionType.Unknown:
                        p_res += Format("[%s,%s]",
                                    new object[]{ LorlaRel.RTL.__Global.DotFloatToStrPrec(ptg.X, d),
                             LorlaRel.RTL.__Global.DotFloatToStrPrec(ptg.Y, d)});
                        break;
                    case DRAROVEL_DimensionType.XYZ:
                        p_res += Format("[%s,%s,%s]",
                                        new object[]{ LorlaRel.RTL.__Global.DotFloatToStrPrec(ptg.X, d),
                             LorlaRel.RTL.__Global.DotFloatToStrPrec(ptg.Y, d),
                             LorlaRel.RTL.__Global.DotFloatToStrPrec(ptg.Z, d)});
                        break;
                    case DRAROVEL_DimensionType.XYM:
                        p_res += Format("[%s,%s,%s]",
                                        new object[]{ LorlaRel.RTL.__Global.DotFloatToStrPrec(ptg.X, d),
                             LorlaRel.RTL.__Global.DotFloatToStrPrec(ptg.Y, d),
                             LorlaRel.RTL.__Global.DotFloatToStrPrec(ptg.M, d)});
                        break;
                    case DRAROVEL_DimensionType.XYZM:
                        p_res += Format("[%s,%s,%s,%s]",
                                        new object[]{ LorlaRel.RTL.__Global.DotFloatToStrPrec(ptg.X, d),
                             LorlaRel.RTL.__Global.DotFloatToStrPrec(ptg.Y, d),
                             LorlaRel.RTL.__Global.DotFloatToStrPrec(ptg.Z, d),
                             LorlaRel.RTL.__Global.DotFloatToStrPrec(ptg.M, d)});
                        break;
                }

                // Commas go only between points, so three points give [..],[..],[..] with no
                // trailing comma.
                if (j < count)
                    p_res += ",";
            }

            // The doubled quotes in the verbatim string produce
            // {"type":"MultiPoint","coordinates":[...]}, with the joined point arrays placed where
            // %s stands.
            result = Format(@"{""type"":""MultiPoint"",""coordinates"":[%s]}", new object[]{p_res});
            return result;
        }

        /// <summary>
        /// Writes a line shape as EWKT: an optional SRID prefix, the LINESTRING or MULTILINESTRING
        /// keyword with an optional dimension suffix, and then the coordinate lists. A _srid above
        /// 0 adds the prefix. A _ver of 0 joins the suffix directly to the keyword; any other value
        /// puts one space between them. A null shape gives an empty string without locking.
        /// </summary>
        public static string GisExportArcToEWKT(DRAROVEL_Shape _shp, int _srid, int _ver)
        {
            string sep;
            DRAROVEL_Point p;
            DRAROVEL_Point3D ptg;
            int i, j, count, len, d;
            StringBuilder sb;
            string result = "";

            if (_shp == null)
                return result;

            d = getDoubleToStringPrecision();

            sb = new StringBuilder();
            // This Lock is paired with the Unlock in the finally block. Any new return or throw
            // after it must stay inside the try so the lock is still released.
            _shp.Lock(DRAROVEL_Lock.Projection);
            try
            {
                if (_srid > 0)
                {
                    // The layer's EPSG is chosen only when it equals _srid, so both branches write
                    // the same number. For example, _srid 4326 gives SRID=4326;. A _srid of 0 or
                    // less writes no prefix.
                    if (_shp.Layer != null && _shp.Layer.CS != null && _shp.Layer.CS.EPSG > 0 && _shp.Layer.CS.EPSG == _srid)
                        result = Format("SRID=%d;", new object[] {_shp.Layer.CS.EPSG });
                    else
                        result = Format("SRID=%d;", new object[] { _srid });
                }
                else
                {
                    result = "";
                }

                // count is the index of the last part. One part gives 0 and LINESTRING. Two or
                // more parts give MULTILINESTRING. A shape with no parts gives -1 and also takes
                // LINESTRING.
                count = _shp.GetNumParts() - 1;
                if (count > 0)
                    result += "MULTILINESTRING%s%s";
                else
                    result += "LINESTRING%s%s";

                // _ver 0 gives LINESTRINGZ and any other value gives LINESTRING Z. Every overload
                // in this file passes 1.
                if (_ver == 0)
                    sep = "";
                else
                    sep = new string(' ', 1);


                switch (_shp.Dimension)
                {
                    case DRAROVEL_DimensionType.XY:
                    case DRAROVEL_DimensionType.Unknown:
                        // XY and Unknown get no suffix, so both placeholders become empty and the
                        // bare keyword remains.
                        result = Format(result, new object[]{ "", "" });
                        break;
                    case DRAROVEL_DimensionType.XYZ:
                        result = Format(result, new object[]{ sep, 'Z' });
                        break;
                    case DRAROVEL_DimensionType.XYM:
                        result = Format(result, new object[]{ sep, 'M' });
                        break;
                    case DRAROVEL_DimensionType.XYZM:
                        result = Format(result, new object[]{ sep, "ZM" });
                        break;
                }

                // The EMPTY check comes after the prefix and keyword are built, so an empty XYZ
                // shape with SRID 4326 yields SRID=4326;LINESTRING Z EMPTY. The return still
                // passes through finally, which unlocks the shape.
                if (_shp.IsEmpty)
                {
                    result += " EMPTY";
                    return result;
                }
                // The prefix and keyword move into the builder here, and the coordinate text is
                // appended after them.
                sb.Append(result);

                // This is the outer pair of parentheses. In the multi form each part adds its own
                // inner pair, giving ((x y,x y),(x y,x y)). A single part gives (x y,x y), placed
                // straight after the keyword with no space.
                sb.Append('(');
                for (i = 0; i <= count; i++)
                {
                    if (count > 0)
                        sb.Append('(');

                    // len is the index of the last point in part i, so the inner loop visits every
                    // point of that part.
                    len = _shp.GetPartSize(i) - 1;

                    for (j = 0; j <= len; j++)
                    {
                        // XY and Unknown read 2D points through GetPoint; the other cases use
                        // GetPoint3D. XYM writes M in the third position, and XYZM writes X Y Z M.
                        // Numbers within a point are separated by single spaces.
                        switch (_shp.Dimension)
                        {
                            case DRAROVEL_DimensionType.XY:
                            case DRAROVEL_DimensionType.Unknown:
                                p = _shp.GetPoint(i, j);
                                sb.Append(Format("%s %s",
                                            new object[]{ LorlaRel.RTL.__Global.DotFloatToStrPrec(p.X, d),
                                 LorlaRel.RTL.__Global.DotFloatToStrPrec(p.Y, d)}
                                ));
                                break;
                            case DRAROVEL_DimensionType.XYZ:
                                ptg = _shp.GetPoint3D(i, j);
                                sb.Append(Format("%s %s %s",
                                            new object[]{ LorlaRel.RTL.__Global.DotFloatToStrPrec(ptg.X, d),
                                 LorlaRel.RTL.__Global.DotFloatToStrPrec(ptg.Y, d),
                                 LorlaRel.RTL.__Global.DotFloatToStrPrec(ptg.Z, d)}
                                ));
                                break;
                            case DRAROVEL_DimensionType.XYM:
                                ptg = _shp.GetPoint3D(i, j);
                                sb.Append(Format("%s %s %s",
                                            new object[]{ LorlaRel.RTL.__Global.DotFloatToStrPrec(ptg.X, d),
                                 LorlaRel.RTL.__Global.DotFloatToStrPrec(ptg.Y, d),
                                 LorlaRel.RTL.__Global.DotFloatToStrPrec(ptg.M, d)}
                                ));
                                break;
                            case DRAROVEL_DimensionType.XYZM:
                                ptg = _shp.GetPoint3D(i, j);
                                sb.Append(Format("%s %s %s %s",
                                            new object[]{ LorlaRel.RTL.__Global.DotFloatToStrPrec(ptg.X, d),
                                 LorlaRel.RTL.__Global.DotFloatToStrPrec(ptg.Y, d),
                                 LorlaRel.RTL.__Global.DotFloatToStrPrec(ptg.Z, d),
                                 LorlaRel.RTL.__Global.DotFloatToStrPrec(ptg.M, d)}
                                ));
                                break;
                        }

                        // Commas separate points within a part. The check on i below does the same
                        // for parts, so no trailing comma is ever written.
                        if (j != len)
                            sb.Append(',');
                    }

                    if (count > 0)
                        sb.Append(')');

                    if (i != count)
                        sb.Append(',');
                }

                sb.Append(')');
                // Example: two XY parts with points (1,2),(3,4) and (5,6),(7,8), and _srid 0, give
                // MULTILINESTRING((1 2,3 4),(5 6,7 8)), with each number as DotFloatToStrPrec
                // renders it.
                result = sb.ToString();
            }
            finally
            {
                // The builder is passed to FreeObject and the shape is unlocked. Both happen on
                // every exit from the try, including the EMPTY return and exceptions.
                object obj = sb;
                FreeObject(ref obj);
                _shp.Unlock();
            }

            return result;
        }

        /// <summary>
        /// Translates the current shape to EWKT (Extended World Known Text) format with
        /// specified SRID default CS.
        /// </summary>
        /// <param name="_shp">
        ///   exported shape
        /// </param>
        /// <param name="_srid">
        ///   SRID index
        /// </param>
        /// <returns>
        ///   string representation in EWKT format
        /// </returns>
        public static string GisExportArcToEWKT(DRAROVEL_Shape _shp, int _srid)
        {
            string result;
            // Version 1 puts one space between the keyword and a Z, M or ZM suffix.
            result = GisExportArcToEWKT(_shp, _srid, 1);
            return result;
        }

        /// <summary>
        /// Translates the current shape to EWKT (Extended World Known Text) format with
        /// default SRID and CS.
        /// </summary>
        /// <param name="_shp">
        ///   exported shape
        /// </param>
        /// <returns>
        ///   string representation in EWKT format
        /// </returns>
        public static string GisExportArcToEWKT(DRAROVEL_Shape _shp)
        {
            string result;
            // An SRID of 0 suppresses the prefix, so the text starts directly with the geometry
            // keyword.
            result = GisExportArcToEWKT(_shp, 0, 1);
            return result;
        }

        /// <summary>
        /// Translates the shape to WKT (Well Known Text) format with
        /// default SRID and CS.
        /// </summary>
        /// <param name="_shp">
        ///   exported shape
        /// </param>
        /// <returns>
        ///   string representation in WKT format
        /// </returns>
        public static string GisExportArcToWKT( DRAROVEL_Shape    _shp )
        {
            // WKT here is the EWKT text without an SRID prefix. An XYZ shape therefore reads
            // LINESTRING Z(...), with the dimension suffix kept.
            string result = GisExportArcToEWKT( _shp,
                                                0,
                                                1 );

            return result;
        }

        /// <summary>
        /// Writes a line shape as a GML LineString. With two or more parts it writes a
        /// MultiLineString of lineStringMember entries instead. Each part becomes one posList.
        /// srsDimension is stated for XYZ (3) and XYZM (4). XYM, XY and Unknown write only X and Y,
        /// so the M values of an XYM shape are not included. Null and empty shapes give an empty
        /// string.
        /// </summary>
        public static string GisExportArcToGML(DRAROVEL_Shape _shp)
        {
            string hdr;
            DRAROVEL_Point3D ptg;
            int count, i, j, len, d;
            StringBuilder sb;
            string result = "";

            if (_shp == null)
                return result;


            // The empty check comes before Lock, so this path neither locks nor unlocks the shape.
            if (_shp.IsEmpty)
                return result;

            d = getDoubleToStringPrecision();
            sb = new StringBuilder();
            _shp.Lock(DRAROVEL_Lock.Projection);
            try
            {
                count = _shp.GetNumParts() - 1;
                // The header is chosen here but attached only when result is assembled below,
                // because the builder holds only the body.
                if (count > 0)
                    hdr = "<gml:MultiLineString>";
                else
                    hdr = "<gml:LineString>";

                for (i = 0; i <= count; i++)
                {
                    if (count > 0)
                        sb.Append("<gml:lineStringMember><gml:LineString>");

                    len = _shp.GetPartSize(i) - 1;

                    // The srsDimension on the opening tag matches how many numbers each point
                    // writes below: 3 for XYZ, 4 for XYZM, and 2 (with no attribute) otherwise.
                    switch (_shp.Dimension)
                    {
                        case DRAROVEL_DimensionType.XYZ:
                            sb.Append("<gml:posList srsDimension=\"3\">");
                            break;
                        case DRAROVEL_DimensionType.XYZM:
                            sb.Append("<gml:posList srsDimension=\"4\">");
                            break;
                        default:
                            sb.Append("<gml:posList>");
                            break;
                    }

                    for (j = 0; j <= len; j++)
                    {
                        // GetPoint3D is used for every dimension; the default case then writes
                        // only its X and Y.
                        ptg = _shp.GetPoint3D(i, j);
                        switch (_shp.Dimension)
                        {
                            case DRAROVEL_DimensionType.XYZ:
                                sb.Append(Format("%s %s %s",
                                            new object[]{ LorlaRel.RTL.__Global.DotFloatToStrPrec(ptg.X, d),
                                 LorlaRel.RTL.__Global.DotFloatToStrPrec(ptg.Y, d),
                                 LorlaRel.RTL.__Global.DotFloatToStrPrec(ptg.Z, d)}
                                ));
                                break;
                            case DRAROVEL_DimensionType.XYZM:
                                sb.Append(Format("%s %s %s %s",
                                            new object[]{ LorlaRel.RTL.__Global.DotFloatToStrPrec(ptg.X, d),
                                 LorlaRel.RTL.__Global.DotFloatToStrPrec(ptg.Y, d),
                                 LorlaRel.RTL.__Global.DotFloatToStrPrec(ptg.Z, d),
                                 LorlaRel.RTL.__Global.DotFloatToStrPrec(ptg.M, d)}
                                ));
                                break;
                            default:
                                sb.Append(Format("%s %s",
                                            new object[]{ LorlaRel.RTL.__Global.DotFloatToStrPrec(ptg.X, d),
                                 LorlaRel.RTL.__Global.DotFloatToStrPrec(ptg.Y, d)}
                                ));
                                break;
                        }

                        // Spaces separate both the numbers within a point and the points
                        // themselves, so posList is a flat list. Two XYZ points give x y z x y z.
                        if (j < len)
                            sb.Append(' ');
                    }
                    sb.Append("</gml:posList>");

                    if (count > 0)
                        sb.Append("</gml:LineString></gml:lineStringMember>");
                }

                // Example: a single XY part with points (1,2),(3,4) gives
                // <gml:LineString><gml:posList>1 2 3 4</gml:posList></gml:LineString>, with the
                // numbers as DotFloatToStrPrec renders them.
                if (count > 0)
                    result = hdr + sb.ToString() + "</gml:MultiLineString>";
                else
                    result = hdr + sb.ToString() + "</gml:LineString>";
            }
            finally
            {
                // This runs on every exit from the try, so the Projection lock taken above is
                // released even if formatting throws.
                _shp.Unlock();
                object obj = sb;
                FreeObject(ref obj);
            }

            return result;
        }

        /// <summary>
        /// Export geometry to Extended WKB (EWKB) format as a binary array.
        /// </summary>
        /// <param name="_shp">
        /// shape object to export
        /// </param>
        /// <param name="_srid">
        /// SRID to export. If 0 then no SRID is written
        /// </param>
        /// <param name="_multi">
        ///   if true and shapefile's are single lines, then they are exported as MultiLine in order to be more
        ///   compliance with OGC spec.
        /// </param>
        /// <param name="_ewkb">
        /// Binary array with object geometry.
        /// </param>
        public static void GisExportArcToEWKB(
                                                DRAROVEL_Shape _shp,
                                                int        _srid,
                                                bool       _multi,
          ref object _ewkb )
        {
            // 2 and 5 are the WKB LineString and MultiLineString codes. The 1000, 2000 and 3000
            // offsets are the Z, M and ZM codes, used when no SRID is written. The high bits are
            // the EWKB Z, M and SRID flags, used when an SRID is written. WKBHDRSIZE is byte order
            // (1) + type (4) + count (4) = 9; an SRID adds 4, giving the 13 used below.
            const uint LINESTRING_2D   = 2,
                       LINESTRING_3DZ  = 1002,
                       LINESTRING_3DM  = 2002,
                       LINESTRING_3DZM = 3002,
                       MULTILINE       = 5,
                       MULTILINE_3DZ   = 1005,
                       MULTILINE_3DM   = 2005,
                       MULTILINE_3DZM  = 3005,
                       WKBHDRSIZE      = 9,
                       EWKB_Z          = 0x80000000,
                       EWKB_M          = 0x40000000,
                       ESRID           = 0x20000000;

            // A null shape returns before locking and leaves _ewkb unchanged.
            if (_shp == null)
                return;

            _shp.Lock(DRAROVEL_Lock.Projection);
            try
            {
                uint ewkbType;
                uint ewkbSize;
                byte[] buf = new byte[1];
                byte[] bts;
                int off;
                DRAROVEL_Point p;
                DRAROVEL_Point3D ptg;
                uint ii, hi;
                int i, parts_cnt;
                int srid;

                // As in the EWKT writer, srid ends up equal to _srid in both branches. A value of
                // 0 or less switches the SRID output off everywhere below.
                if (_shp.Layer != null && _shp.Layer.CS != null
                    && _shp.Layer.CS.EPSG > 0 && _shp.Layer.CS.EPSG == _srid)
                    srid = _shp.Layer.CS.EPSG;
                else
                    srid = _srid;

                // hi first holds the part count, which the multi branch writes as its count word.
                // It is then reused as the point index in the write loops.
                hi = (uint)_shp.GetNumParts();
                parts_cnt = (int)hi;

                // A single part becomes a LineString unless _multi forces the MultiLineString
                // form. Shapes with zero parts, or with two or more, always take the multi branch.
                if (hi == 1 && !_multi)
                {
                    // LineString
                    ii = (uint)_shp.GetPartSize(0);

                    switch (_shp.Dimension)
                    {
                        case DRAROVEL_DimensionType.XYZ:
                            if (srid > 0 )
                            {
                                ewkbType = EWKB_Z | LINESTRING_2D;

                                // Example: XYZ with 3 points and an SRID gives 13 + 3 * 24 = 85
                                // bytes, with type 0x80000000 | 2. The SRID flag is added later,
                                // giving 0xA0000002.
                                ewkbSize = 13 + ii * 24;
                            }
                            else
                            {
                                ewkbType = LINESTRING_3DZ;

                                // The same shape without an SRID gives 9 + 72 = 81 bytes with type
                                // 1002.
                                ewkbSize = WKBHDRSIZE + ii * 24;
                            }
                            break;

                        case DRAROVEL_DimensionType.XYM:
                            if (srid > 0 )
                            {
                                ewkbType = EWKB_M | LINESTRING_2D;

                                ewkbSize = 13 + ii * 24;
                            }
                            else
                            {
                                ewkbType = LINESTRING_3DM;

                                ewkbSize = WKBHDRSIZE + ii * 24;
                            }
                            break;

                        case DRAROVEL_DimensionType.XYZM:
                            if (srid > 0 )
                            {
                                ewkbType = EWKB_Z | EWKB_M | LINESTRING_2D;

                                ewkbSize = 13 + ii * 32;
                            }
                            else
                            {
                                ewkbType = LINESTRING_3DZM;

                                ewkbSize = WKBHDRSIZE + ii * 32;
                            }
                            break;

                        default:
                            // 2D uses plain type 2 with or without an SRID. Each point takes 2 *
                            // sizeof(double) = 16 bytes.
                            ewkbType = LINESTRING_2D;

                            if ( srid > 0 )
                                ewkbSize = 13 + ii * (2 * sizeof(double));
                            else
                                ewkbSize = WKBHDRSIZE + ii * (2 * sizeof(double));
                            break;
                        }

                    // Bounds 0 to ewkbSize - 1 cover exactly the ewkbSize bytes counted above. The
                    // writes below fill them from offset 0 in order.
                    _ewkb = VarArrayCreate(new int[]{0, (int)(ewkbSize - 1)}, 5);
                    bts = _ewkb as byte[];
                    off = 0;

                    // Byte-order marker 1 declares little-endian (NDR). The values that follow
                    // come from BitConverter in host byte order, so they match the marker on
                    // little-endian hosts.
                    buf[0] = 1;
                    __MEMCPY(ref bts, ref off, buf, 1);

                    if (srid > 0 )
                    {
                        // The SRID flag is set only here, after the size is fixed. The flag costs
                        // no bytes, but the SRID word that follows is the extra 4 counted in the
                        // 13-byte header.
                        ewkbType |= ESRID;

                        __MEMCPY(ref  bts, ref off, System.BitConverter.GetBytes(ewkbType), sizeof(uint));
                        // srid is an int, so GetBytes yields exactly the 4 bytes copied here.
                        __MEMCPY(ref  bts, ref off, System.BitConverter.GetBytes(srid), sizeof(uint));
                        __MEMCPY(ref  bts, ref off, System.BitConverter.GetBytes(ii), sizeof(uint));
                    }
                    else
                    {
                        __MEMCPY(ref  bts, ref off, System.BitConverter.GetBytes(ewkbType), sizeof(uint));
                        __MEMCPY(ref  bts, ref off, System.BitConverter.GetBytes(ii), sizeof(uint));
                    }

                    // An empty shape keeps the header with its point count and stops before
                    // writing any coordinates.
                    if (_shp.IsEmpty)
                        return;

                    // Points of part 0 are written in index order. XYZ and XYM write three
                    // doubles, with M third for XYM. XYZM writes four. The rest write X and Y from
                    // GetPoint. This matches the 24, 32 and 16-byte strides used in the size
                    // calculation.
                    for (hi = 0; hi <= ii - 1; ++hi)
                    switch (_shp.Dimension)
                    {
                        case DRAROVEL_DimensionType.XYZ:
                            ptg = _shp.GetPoint3D(0, (int)hi);

                            __MEMCPY(ref bts, ref off, System.BitConverter.GetBytes(ptg.X), sizeof(double));
                            __MEMCPY(ref bts, ref off, System.BitConverter.GetBytes(ptg.Y), sizeof(double));
                            __MEMCPY(ref bts, ref off, System.BitConverter.GetBytes(ptg.Z), sizeof(double));
                            break;

                        case DRAROVEL_DimensionType.XYM:
                            ptg = _shp.GetPoint3D(0, (int)hi);

                            __MEMCPY(ref bts, ref off, System.BitConverter.GetBytes(ptg.X), sizeof(double));
                            __MEMCPY(ref bts, ref off, System.BitConverter.GetBytes(ptg.Y), sizeof(double));
                            __MEMCPY(ref bts, ref off, System.BitConverter.GetBytes(ptg.M), sizeof(double));
                            break;

                        case DRAROVEL_DimensionType.XYZM:
                            ptg = _shp.GetPoint3D(0, (int)hi);

                            __MEMCPY(ref bts, ref off, System.BitConverter.GetBytes(ptg.X), sizeof(double));
                            __MEMCPY(ref bts, ref off, System.BitConverter.GetBytes(ptg.Y), sizeof(double));
                            __MEMCPY(ref bts, ref off, System.BitConverter.GetBytes(ptg.Z), sizeof(double));
                            __MEMCPY(ref bts, ref off, System.BitConverter.GetBytes(ptg.M), sizeof(double));
                            break;

                        default:
                            p = _shp.GetPoint(0, (int)hi);

                            __MEMCPY(ref bts, ref off, System.BitConverter.GetBytes(p.X), sizeof(double));
                            __MEMCPY(ref bts, ref off, System.BitConverter.GetBytes(p.Y), sizeof(double));
                            break;
                    }
                }
                else
                {
                    // MultiLineString
                    if ( srid > 0 )
                        ewkbSize = 13;
                    else
                        ewkbSize = 9;

                    // The outer header is 13 bytes with an SRID or 9 without. Each part then adds
                    // its own 9-byte LineString header plus its points. Example: two 2D parts of 2
                    // and 3 points with no SRID give 9 + (9 + 32) + (9 + 48) = 107 bytes.
                    switch (_shp.Dimension)
                    {
                        case DRAROVEL_DimensionType.XYZ:
                            if (srid > 0 ) {
                                ewkbType = EWKB_Z | MULTILINE;
                            } else {
                                ewkbType = MULTILINE_3DZ;
                            }

                            for (i = 0; i <= parts_cnt - 1; ++i)
                            {
                                ii = (uint)_shp.GetPartSize(i);
                                // Inner LineString headers never carry an SRID, so each one counts
                                // WKBHDRSIZE even when the outer header is 13 bytes.
                                ewkbSize += WKBHDRSIZE + ii * 24;
                            }
                            break;

                        case DRAROVEL_DimensionType.XYM:
                            if (srid > 0 ) {
                                ewkbType = EWKB_M | MULTILINE;
                            } else {
                                ewkbType = MULTILINE_3DM;
                            }

                            for (i = 0; i <= parts_cnt - 1; ++i)
                            {
                                ii = (uint) _shp.GetPartSize(i);
                                ewkbSize += WKBHDRSIZE + ii * 24;
                            }
                            break;

                        case DRAROVEL_DimensionType.XYZM:
                            if (srid > 0 ) {
                                ewkbType = EWKB_Z | EWKB_M | MULTILINE;
                            } else {
                                ewkbType = MULTILINE_3DZM;
                            }

                            for (i = 0; i <= parts_cnt - 1; ++i)
                            {
                                ii = (uint)_shp.GetPartSize(i);
                                ewkbSize += WKBHDRSIZE + ii * 32;
                            }
                            break;

                        default:
                            ewkbType = MULTILINE;

                            for (i = 0; i <= parts_cnt - 1; ++i)
                            {
                                ii = (uint)_shp.GetPartSize(i);
                                ewkbSize += WKBHDRSIZE + ii * 16;
                            }
                            break;
                    }

                    // The buffer is allocated only after every part's size has been added, so the
                    // write pass below must visit the same parts in the same order.
                    _ewkb = VarArrayCreate(new int[]{0, (int)(ewkbSize - 1)}, 5);
                    bts = _ewkb as byte[];
                    off = 0;


                    buf[0] = 1;
                    __MEMCPY(ref bts, ref off, buf, 1);

                    if (srid > 0 )
                    {
                        ewkbType |= ESRID;

                        __MEMCPY(ref bts, ref off, System.BitConverter.GetBytes(ewkbType), sizeof(uint));
                        __MEMCPY(ref bts, ref off, System.BitConverter.GetBytes(srid), sizeof(uint));
                        // hi still holds the part count here; it becomes a point index only in the
                        // loops further down.
                        __MEMCPY(ref bts, ref off, System.BitConverter.GetBytes(hi), sizeof(uint));
                    }
                    else
                    {
                        __MEMCPY(ref bts, ref off, System.BitConverter.GetBytes(ewkbType), sizeof(uint));
                        __MEMCPY(ref bts, ref off, System.BitConverter.GetBytes(hi), sizeof(uint));
                    }

                    // An empty shape keeps only the outer header with its part count.
                    if (_shp.IsEmpty)
                        return;

                    for (i = 0; i <= parts_cnt - 1; ++i)
                    {
                        ii = (uint)_shp.GetPartSize(i);

                        // Every inner LineString starts with its own byte-order marker, so buf is
                        // reset to 1 for each part.
                        buf[0] = 1;
                        // With an SRID, the inner type uses the EWKB Z/M flags but never the SRID
                        // flag. Without one, it uses the ISO codes. Either way, the inner records
                        // encode dimension the same way as the outer header.
                        if ( srid > 0 )
                            switch (_shp.Dimension)
                            {
                                case DRAROVEL_DimensionType.XYZ:
                                    ewkbType = EWKB_Z | LINESTRING_2D;
                                    break;

                                case DRAROVEL_DimensionType.XYM:
                                    ewkbType = EWKB_M | LINESTRING_2D;
                                    break;

                                case DRAROVEL_DimensionType.XYZM:
                                    ewkbType = EWKB_Z | EWKB_M | LINESTRING_2D;
                                    break;

                                default:
                                    ewkbType = LINESTRING_2D;
                                    break;
                            }
                        else
                            switch (_shp.Dimension)
                            {
                                case DRAROVEL_DimensionType.XYZ:
                                    ewkbType = LINESTRING_3DZ;
                                    break;

                                case DRAROVEL_DimensionType.XYM:
                                    ewkbType = LINESTRING_3DM;
                                    break;

                                case DRAROVEL_DimensionType.XYZM:
                                    ewkbType = LINESTRING_3DZM;
                                    break;

                                default:
                                    ewkbType = LINESTRING_2D;
                                    break;
                            }

                        __MEMCPY(ref bts, ref off, buf, 1);
                        __MEMCPY(ref bts, ref off, System.BitConverter.GetBytes(ewkbType), sizeof(uint));
                        // Each inner header is 9 bytes (marker, type, point count), matching
                        // WKBHDRSIZE in the size sum.
                        __MEMCPY(ref bts, ref off, System.BitConverter.GetBytes(ii), sizeof(uint));

                        // Coordinates are written exactly as in the single-line branch, but read
                        // from part i.
                        for (hi = 0; hi <= ii - 1; ++hi)
                        switch (_shp.Dimension)
                        {
                            case DRAROVEL_DimensionType.XYZ:
                                ptg = _shp.GetPoint3D((int)i, (int)hi);
                                __MEMCPY(ref bts, ref off, System.BitConverter.GetBytes(ptg.X), sizeof(double));
                                __MEMCPY(ref bts, ref off, System.BitConverter.GetBytes(ptg.Y), sizeof(double));
                                __MEMCPY(ref bts, ref off, System.BitConverter.GetBytes(ptg.Z), sizeof(double));
                                break;

                            case DRAROVEL_DimensionType.XYM:
                                ptg = _shp.GetPoint3D((int)i, (int)hi);
                                __MEMCPY(ref bts, ref off, System.BitConverter.GetBytes(ptg.X), sizeof(double));
                                __MEMCPY(ref bts, ref off, System.BitConverter.GetBytes(ptg.Y), sizeof(double));
                                __MEMCPY(ref bts, ref off, System.BitConverter.GetBytes(ptg.M), sizeof(double));
                                break;

                            case DRAROVEL_DimensionType.XYZM:
                                ptg = _shp.GetPoint3D((int)i, (int)hi);
                                __MEMCPY(ref bts, ref off, System.BitConverter.GetBytes(ptg.X), sizeof(double));
                                __MEMCPY(ref bts, ref off, System.BitConverter.GetBytes(ptg.Y), sizeof(double));
                                __MEMCPY(ref bts, ref off, System.BitConverter.GetBytes(ptg.Z), sizeof(double));
                                __MEMCPY(ref bts, ref off, System.BitConverter.GetBytes(ptg.M), sizeof(double));
                                break;

                            default:
                                p = _shp.GetPoint((int)i, (int)hi);
                                __MEMCPY(ref bts, ref off, System.BitConverter.GetBytes(p.X), sizeof(double));
                                __MEMCPY(ref bts, ref off, System.BitConverter.GetBytes(p.Y), sizeof(double));
                                break;
                        }
                    }
                }

            }
            finally
            {
                // Runs for every exit, including both early returns for empty shapes, so the
                // Projection lock is always released.
                _shp.Unlock();
            }

            return;
        }

        public static void GisExportArcToEWKB(
            DRAROVEL_Shape _shp,
            int        _srid,
            ref object _ewkb)
        {
            // With _multi false, a single-part shape is exported as a LineString rather than a
            // one-member MultiLineString.
            GisExportArcToEWKB( _shp,
                                _srid,
                                false,
                                ref _ewkb);
        }

        public static void GisExportArcToEWKB(DRAROVEL_Shape _shp, ref object _ewkb)
        {
            // Takes the SRID from the layer's coordinate system when the layer has one; otherwise
            // no SRID is written.
            if (_shp != null && _shp.Layer != null && _shp.Layer.CS != null)
                GisExportArcToEWKB( _shp,
                                    _shp.Layer.CS.EPSG,
                                    false,
                                    ref _ewkb );
            else
                GisExportArcToEWKB( _shp,
                                    0,
                                    false,
                                    ref _ewkb );
        }

        /// <summary>
        /// An SRID of 0 means no SRID word and ISO type codes such as 1002, so the bytes follow the
        /// plain WKB layout.
        /// </summary>
        public static void GisExportArcToWKB(DRAROVEL_Shape _shp, ref object _wkb)
        {
            GisExportArcToEWKB( _shp,
                                0,
                                false,
                                ref _wkb);
        }

        /// <summary>
        /// Writes a line shape as a GDO blob. Each record starts with five 32-bit words (four magic
        /// words, then a count), followed by points stored as three doubles each. A single part
        /// produces one line record. Any other part count produces a multiline header followed by
        /// one length-prefixed line record per part. Null and empty shapes return without assigning
        /// _gdo, and the shape is not locked here.
        /// </summary>
        public static void GisExportArcToGDO(DRAROVEL_Shape _shp, ref object _gdo)
        {
            // These words are written as they are. GDO_MAGIC32_1 to _3 follow the line or
            // multiline word in every record header.
            const uint GDO_MAGIC32_LINE      = 265486274,
                       GDO_MAGIC32_MULTILINE = 265486283,
                       GDO_MAGIC32_1         = 298814652,
                       GDO_MAGIC32_2         = 581291,
                       GDO_MAGIC32_3         = 1773601078;

            if (_shp == null)
                return;

            if (_shp.IsEmpty)
                return;

            uint len;
            byte[] bts;
            int off;
            DRAROVEL_Point p;
            DRAROVEL_Point3D pm;
            uint count, i, j;
            // The part count is read once and decides between the single-record and multiline
            // layouts.
            uint parts = (uint)_shp.GetNumParts();

            if (parts == 1)
            {
                j = (uint)_shp.GetPartSize(0);
                // 20 bytes cover the five header words, and every point takes 24 bytes whatever
                // its dimension. For example, 4 points give 20 + 96 = 116 bytes. The size uses
                // GetNumPoints, while the loop writes the GetPartSize(0) points of part 0.
                len = (uint)(20 +
                              _shp.GetNumPoints() * 24);
                _gdo = VarArrayCreate(new int[]{0, (int)(len - 1)}, 5);
                bts = _gdo as byte[];
                off = 0;

                __GDO_MEMCPYINT32(ref bts, ref off, GDO_MAGIC32_LINE );
                __GDO_MEMCPYINT32(ref bts, ref off, GDO_MAGIC32_1 );
                __GDO_MEMCPYINT32(ref bts, ref off, GDO_MAGIC32_2 );
                __GDO_MEMCPYINT32(ref bts, ref off, GDO_MAGIC32_3 );
                // The last header word is the point count of part 0.
                __GDO_MEMCPYINT32(ref bts, ref off, j);

                count = j - 1;

                for ( i = 0; i <= count; ++i )
                {
                    // Every point takes 24 bytes. XYM writes M third. XYZ and XYZM write Z third,
                    // so an XYZM shape's M is not stored. XY and Unknown write X, Y and a zero.
                    switch (_shp.Dimension)
                    {
                        case DRAROVEL_DimensionType.XYZ:
                        case DRAROVEL_DimensionType.XYM:
                        case DRAROVEL_DimensionType.XYZM:
                            pm = _shp.GetPoint3D(0, (int)i);
                            if (_shp.Dimension == DRAROVEL_DimensionType.XYM)
                            {
                                __GDO_MEMCPYDOUBLE32(ref bts, ref off, pm.X );
                                __GDO_MEMCPYDOUBLE32(ref bts, ref off, pm.Y );
                                __GDO_MEMCPYDOUBLE32(ref bts, ref off, pm.M );
                            }
                            else
                            {
                                __GDO_MEMCPYDOUBLE32(ref bts, ref off, pm.X );
                                __GDO_MEMCPYDOUBLE32(ref bts, ref off, pm.Y );
                                __GDO_MEMCPYDOUBLE32(ref bts, ref off, pm.Z );
                            }
                            break;
                        default:
                            p = _shp.GetPoint(0, (int)i);
                            __GDO_MEMCPYPOINT(ref bts, ref off, p );
                            // The zero third coordinate keeps 2D points at 24 bytes, matching the
                            // stride used in the size calculation.
                            __GDO_MEMCPYDOUBLE32(ref bts, ref off, 0 );
                            break;
                    }
                }
            }
            else
            {
                // Example: parts of 2 and 3 points give 20 + (24 + 48) + (24 + 72) = 188 bytes.
                // Each part costs a 4-byte length word, a 20-byte line header, and 24 bytes per
                // point.
                len = 20;
                count = parts - 1;

                for ( i = 0; i <= count; ++i )
                {
                    j = (uint) _shp.GetPartSize((int)i);
                    len += 24 + j * 24;
                }

                _gdo = VarArrayCreate(new int[]{0, (int)(len - 1)}, 5);
                bts = _gdo as byte[];
                off = 0;

                __GDO_MEMCPYINT32(ref bts, ref off, GDO_MAGIC32_MULTILINE );
                __GDO_MEMCPYINT32(ref bts, ref off, GDO_MAGIC32_1 );
                __GDO_MEMCPYINT32(ref bts, ref off, GDO_MAGIC32_2 );
                __GDO_MEMCPYINT32(ref bts, ref off, GDO_MAGIC32_3 );
                // In the multiline header the count word holds the number of parts, not points.
                __GDO_MEMCPYINT32(ref bts, ref off, parts);

                count = parts - 1;

                for ( i = 0; i <= count; ++i )
                {
                    j = (uint) _shp.GetPartSize((int)i);
                    // len is reused now that the buffer exists. The per-part length counts that
                    // part's line header and points but not the length word itself, so 3 points
                    // give 20 + 72 = 92.
                    len = 20 + j * 24;
                    __GDO_MEMCPYINT32(ref bts, ref off, len );

                    __GDO_MEMCPYINT32(ref bts, ref off, GDO_MAGIC32_LINE );
                    __GDO_MEMCPYINT32(ref bts, ref off, GDO_MAGIC32_1 );
                    __GDO_MEMCPYINT32(ref bts, ref off, GDO_MAGIC32_2 );
                    __GDO_MEMCPYINT32(ref bts, ref off, GDO_MAGIC32_3 );
                    __GDO_MEMCPYINT32(ref bts, ref off, j);

                    // count_1 is taken from j before j is reused as the point index of the inner
                    // loop.
                    uint count_1 = j - 1;

                    // Each part's points follow directly after its header, in index order, before
                    // the next part's length word.
                    for ( j = 0; j <= count_1; ++j )
                    {
                        switch (_shp.Dimension)
                        {
                            case DRAROVEL_DimensionType.XYZ:
                            case DRAROVEL_DimensionType.XYM:
                            case DRAROVEL_DimensionType.XYZM:
                                pm = _shp.GetPoint3D((int)i, (int)j);
                                if (_shp.Dimension == DRAROVEL_DimensionType.XYM)
                                {
                                    __GDO_MEMCPYDOUBLE32(ref bts, ref off, pm.X );
                                    __GDO_MEMCPYDOUBLE32(ref bts, ref off, pm.Y );
                                    __GDO_MEMCPYDOUBLE32(ref bts, ref off, pm.M );
                                }
                                else
                                {
                                    __GDO_MEMCPYDOUBLE32(ref bts, ref off, pm.X );
                                    __GDO_MEMCPYDOUBLE32(ref bts, ref off, pm.Y );
                                    __GDO_MEMCPYDOUBLE32(ref bts, ref off, pm.Z );
                                }
                                break;
                            default:
                                p = _shp.GetPoint((int)i, (int)j);
                                __GDO_MEMCPYPOINT(ref bts, ref off, p );
                                __GDO_MEMCPYDOUBLE32(ref bts, ref off, 0 );
                                break;
                        }
                    }
                }
            }

            return;
        }

    }
}
