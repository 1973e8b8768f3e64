using System;
using System.Linq;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    ///   Factory for shape objects.
    /// </summary>
    public partial class DRAROVEL_GeometryFactory
    {
            internal static DRAROVEL_Shape createShapeFromWkbBytes(byte[] wkb, DRAROVEL_Shape source, DRAROVEL_Bytes ptr, bool mapped, long uid, DRAROVEL_LayerVector layer)
            {
                // All parser state sits in a struct passed by ref to the helpers. Starting from
                // default() guarantees that every field not set here starts zeroed.
                DRAROVEL_GeometryFactory.WkbReaderState state, empty;
                empty = default(DRAROVEL_GeometryFactory.WkbReaderState);
                state = empty;
                state._wkb = wkb;
                state._source = source;
                state._ptr = ptr;
                state._mapped = mapped;
                state._uid = uid;
                state._layer = layer;
                state.vr_off = 0;
                // The first byte is the byte-order marker. The value 1 selects little-endian for
                // every later multi-byte read, including the type word on the next line.
                state.le = GisWkbReadByte(ref state) == 1;
                // The type word must be read after the byte order is known, because GisWkbReadUInt32 depends
                // on state.le.
                state.wkbtype = GisWkbReadUInt32(ref state);
                state.ewkb = false;
                state.hasz = false;
                state.hasm = false;
                state.srid = 0;
                // The high bit of the type word is the EWKB Z flag (0x80000000). It is tested on
                // the raw word, before any masking, because the masks below clear it.
                if ((state.wkbtype & 2147483648u) == 2147483648u) {
                    state.hasz = true;
                }
                // 0x40000000 is the EWKB M flag. A word can carry both Z and M.
                if ((state.wkbtype & 1073741824u) == 1073741824u) {
                    state.hasm = true;
                }
                // 0x20000000 is the EWKB SRID flag, and 0x1FFFFFFF keeps the base type. The SRID
                // is read here, straight after the type word, only when the base type is 7 and the
                // SRID flag is set. Every other combination leaves srid at 0 and ewkb false.
                if ((state.wkbtype & 536870911u) == 7u && (state.wkbtype & 536870912u) == 536870912u) {
                    state.ewkb = true;
                    state.srid = (int)GisWkbReadUInt32(ref state);
                }
                // Masking to the low 29 bits happens when Z, M or the SRID flag is present. A
                // plain ISO type such as 1001 has none of these bits and passes through untouched,
                // so it keeps its own thousands offset.
                if (!(!state.hasz ? state.hasm : true) ? (state.wkbtype & 536870912u) == 536870912u : true) {
                    state.wkbtype = state.wkbtype & 536870911u;
                }
                if (state.hasz) {
                    // The EWKB flags are turned into the ISO numbering used downstream. For
                    // example, 0x80000001 (point with Z) becomes 1 and then 1001.
                    state.wkbtype = state.wkbtype + 1000u;
                }
                if (state.hasm) {
                    // With both flags, 0xC0000002 (line with Z and M) becomes 2 + 1000 + 2000 =
                    // 3002, the ISO code for a ZM line.
                    state.wkbtype = state.wkbtype + 2000u;
                }
                // The offset goes back to 0 because readGeometry parses the whole buffer from its first
                // byte, header included. The byte order and type read above only seed the state.
                state.vr_off = 0;
                try {
                    return readGeometry(ref state);
                } catch (System.Exception) {
                    // Any failure inside the body parser becomes one EGIS_Exception. It carries
                    // the byte offset reached, so the caller can see how far the parse got.
                    throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_UNSUPPORTED_PARSING), "", state.vr_off);
                }
            }

            internal static int getDoubleToStringPrecision()
            {
                // A missing metadata key yields -1, and -1 means "no fixed precision".
                int precision = __Global.GisMetadataAsInteger("DRAROVEL_GeometryFactory.DoubleToStringPrecision", -1);
                return precision;
            }

            internal static string doubleToString(double value, int precision)
            {
                string result;
                // Any precision of 0 or more uses fixed-precision formatting. Below 0,
                // DotFloatToStr chooses the digits.
                if (precision > -1) {
                    result = LorlaRel.RTL.__Global.DotFloatToStrPrec(value, precision);
                } else {
                    result = LorlaRel.RTL.__Global.DotFloatToStr(value);
                }
                return result;
            }

            /// <summary>
            ///   Create shape from WKT representation.
            /// </summary>
            /// <param name="_wkt">
            ///   object WKT representation
            /// </param>
            /// <returns>
            ///   new <c>DRAROVEL_Shape</c> instance
            /// </returns>
            /// <exception cref="Exception">
            ///   exception if invalid
            /// </exception>
            public static DRAROVEL_Shape GisCreateShapeFromWKT(string _wkt)
            {
                // This point is only a carrier for the instance method CreateFromWKT. It is freed
                // in the finally on every path, and the returned shape is a separate object.
                DRAROVEL_ShapePoint shape = new DRAROVEL_ShapePoint(null, null, false, 0L, null);
                try {
                    try {
                        return shape.CreateFromWKT(_wkt);
                    } catch (System.Exception) {
                        // Unlike the six-argument overloads, which throw EGIS_Exception, this
                        // short form turns any parse failure into null.
                        return null;
                    }
                } finally {
                    object obj = (object)shape;
                    LorlaRel.RTL.__Global.FreeObject(ref obj);
                    shape = (DRAROVEL_ShapePoint)obj;
                }
            }

            /// <summary>
            ///   Create shape from WKT representation.
            /// </summary>
            /// <param name="_wkt">
            ///   object WKT representation
            /// </param>
            /// <param name="_source">
            ///   if provided copy from this shape
            /// </param>
            /// <param name="_ptr">
            ///   shape coordinates buffer
            /// </param>
            /// <param name="_mapped">
            ///   do not copy buffer.
            /// </param>
            /// <returns>
            ///   new <c>DRAROVEL_Shape</c> instance
            /// </returns>
            /// <param name="_uid">
            ///   Unique identifier.
            /// </param>
            /// <param name="_layer">
            ///   Shape layer
            /// </param>
            /// <exception cref="Exception">
            ///   exception if invalid
            /// </exception>
            public static DRAROVEL_Shape GisCreateShapeFromWKT(string _wkt, DRAROVEL_Shape _source, DRAROVEL_Bytes _ptr, bool _mapped, long _uid, DRAROVEL_LayerVector _layer)
            {
                // The plain WKT overload delegates to the EWKT parser, so EWKT input is accepted
                // here as well.
                DRAROVEL_Shape shape = GisCreateShapeFromEWKT(_wkt, _source, _ptr, _mapped, _uid, _layer);
                return shape;
            }

            /// <summary>
            ///   Create shape from WKT or EWKT representation.
            /// </summary>
            /// <param name="_ewkt">
            ///   object WKT representation
            /// </param>
            /// <returns>
            ///   new <c>DRAROVEL_Shape</c> instance
            /// </returns>
            /// <exception cref="Exception">
            ///   exception if invalid
            /// </exception>
            public static DRAROVEL_Shape GisCreateShapeFromEWKT(string _ewkt)
            {
                // This temporary point exists only to call CreateFromEWKT and is always freed.
                // Failures give null rather than an exception.
                DRAROVEL_ShapePoint shape = new DRAROVEL_ShapePoint(null, null, false, 0L, null);
                try {
                    try {
                        return shape.CreateFromEWKT(_ewkt);
                    } catch (System.Exception) {
                        return null;
                    }
                } finally {
                    object obj = (object)shape;
                    LorlaRel.RTL.__Global.FreeObject(ref obj);
                    shape = (DRAROVEL_ShapePoint)obj;
                }
            }

            /// <summary>
            ///   Create shape from WKT or EWKT representation.
            /// </summary>
            /// <param name="_ewkt">
            ///   object WKT representation
            /// </param>
            /// <param name="_source">
            ///   if provided copy from this shape
            /// </param>
            /// <param name="_ptr">
            ///   shape coordinates buffer
            /// </param>
            /// <param name="_mapped">
            ///   do not copy buffer.
            /// </param>
            /// <returns>
            ///   new <c>DRAROVEL_Shape</c> instance
            /// </returns>
            /// <param name="_uid">
            ///   Unique identifier.
            /// </param>
            /// <param name="_layer">
            ///   Shape layer
            /// </param>
            /// <exception cref="Exception">
            ///   exception if invalid
            /// </exception>
            public static DRAROVEL_Shape GisCreateShapeFromEWKT(string _ewkt, DRAROVEL_Shape _source, DRAROVEL_Bytes _ptr, bool _mapped, long _uid, DRAROVEL_LayerVector _layer)
            {
                // WKT and EWKT share this entry. The flag starts false and is left to ParseGeometry to set
                // when it meets EWKT content.
                DRAROVEL_GeometryFactory.WktReaderState state, empty;
                empty = default(DRAROVEL_GeometryFactory.WktReaderState);
                state = empty;
                state._ewkt = _ewkt;
                state._source = _source;
                state._ptr = _ptr;
                state._mapped = _mapped;
                state._uid = _uid;
                state._layer = _layer;
                state.ewkt = false;
                // The length comes from StringLast, and ipos starts at 0. When StringLast gives 0,
                // the input yields null without reaching the parser.
                state.ilen = LorlaRel.RTL.__Global.StringLast(state._ewkt);
                state.ipos = 0;
                try {
                    if (state.ilen == 0) {
                        return null;
                    } else {
                        return ParseGeometry(ref state);
                    }
                } catch (System.Exception) {
                    // Parser failures are rethrown as one EGIS_Exception. Its position argument is
                    // the character index ipos reached when parsing stopped.
                    throw new
                 EGIS_Exception(
                 __Global._rsrc(__Global.GIS_RS_ERR_UNSUPPORTED_PARSING),
                 "",
                 state.ipos
                           );
                }
            }

            /// <summary>
            ///   Create shape from WKB representation. Shape will accept only
            ///   Z as dimension type.
            /// </summary>
            /// <param name="_wkb">
            ///   object WKB representation
            /// </param>
            /// <returns>
            ///   new <c>DRAROVEL_Shape</c> instance
            /// </returns>
            /// <exception cref="Exception">
            ///   exception if invalid
            /// </exception>
            public static DRAROVEL_Shape GisCreateShapeFromWKB(object _wkb)
            {
                DRAROVEL_ShapePoint shape = new DRAROVEL_ShapePoint(null, null, false, 0L, null);
                try {
                    try {
                        // A null variant input returns null before any parsing is attempted. Other
                        // failures are also turned into null.
                        if (LorlaRel.RTL.__Global.VarIsNull(_wkb)) {
                            return null;
                        } else {
                            return shape.CreateFromWKB(_wkb);
                        }
                    } catch (System.Exception) {
                        return null;
                    }
                } finally {
                    object obj = (object)shape;
                    LorlaRel.RTL.__Global.FreeObject(ref obj);
                    shape = (DRAROVEL_ShapePoint)obj;
                }
            }

            /// <summary>
            ///   Create new shape from WKB representation.
            /// </summary>
            /// <param name="_wkb">
            ///   object WKB representation
            /// </param>
            /// <param name="_source">
            ///   if provided copy from this shape
            /// </param>
            /// <param name="_ptr">
            ///   shape coordinates buffer
            /// </param>
            /// <param name="_mapped">
            ///   do not copy buffer.
            /// </param>
            /// <returns>
            ///   new <c>DRAROVEL_Shape</c> instance
            /// </returns>
            /// <param name="_uid">
            ///   Unique identifier.
            /// </param>
            /// <param name="_layer">
            ///   Shape layer
            /// </param>
            /// <exception cref="Exception">
            ///   exception if invalid
            /// </exception>
            public static DRAROVEL_Shape GisCreateShapeFromWKB(object _wkb, DRAROVEL_Shape _source, DRAROVEL_Bytes _ptr, bool _mapped, long _uid, DRAROVEL_LayerVector _layer)
            {
                // The input is converted with an "as" cast, so only a byte array reaches the
                // shared WKB reader. The same reader handles both WKB and EWKB.
                byte[] bytes = _wkb as byte[];
                try {
                    return createShapeFromWkbBytes(bytes, _source, _ptr, _mapped, _uid, _layer);
                } finally {
                }
            }

            /// <summary>
            ///   Create new shape from WKB representation.
            /// </summary>
            /// <param name="_wkb">
            ///   tab of bytes
            /// </param>
            /// <param name="_size">
            ///   tab len
            /// </param>
            /// <returns>
            ///   new <c>DRAROVEL_Shape</c> instance
            /// </returns>
            /// <exception cref="Exception">
            ///   exception if invalid
            /// </exception>
            public static DRAROVEL_Shape GisCreateShapeFromWKB(byte[] _wkb, int _size)
            {
                // This shape carries no source, no buffer and no layer, and its uid is -1.
                DRAROVEL_Shape shape = createShapeFromWkbBytes(_wkb, null, null, false, -1L, null);
                return shape;
            }

            /// <summary>
            ///   Create shape from EWKB representation.
            /// </summary>
            /// <param name="_ewkb">
            ///   object WKB representation
            /// </param>
            /// <returns>
            ///   new <c>DRAROVEL_Shape</c> instance
            /// </returns>
            /// <exception cref="Exception">
            ///   exception if invalid
            /// </exception>
            public static DRAROVEL_Shape GisCreateShapeFromEWKB(object _ewkb)
            {
                DRAROVEL_ShapePoint shape = new DRAROVEL_ShapePoint(null, null, false, 0L, null);
                try {
                    try {
                        // A null variant gives null. Parse errors are swallowed into null, as in
                        // the other short overloads.
                        if (LorlaRel.RTL.__Global.VarIsNull(_ewkb)) {
                            return null;
                        } else {
                            return shape.CreateFromEWKB(_ewkb);
                        }
                    } catch (System.Exception) {
                        return null;
                    }
                } finally {
                    object obj = (object)shape;
                    LorlaRel.RTL.__Global.FreeObject(ref obj);
                    shape = (DRAROVEL_ShapePoint)obj;
                }
            }

            /// <summary>
            ///   Create new shape from EWKB representation. Dimension will depand
            ///   to content of the buffer(if Z and/or M is provided).
            /// </summary>
            /// <param name="_ewkb">
            ///   object WKB representation
            /// </param>
            /// <param name="_source">
            ///   if provided copy from this shape
            /// </param>
            /// <param name="_ptr">
            ///   shape coordinates buffer
            /// </param>
            /// <param name="_mapped">
            ///   do not copy buffer.
            /// </param>
            /// <returns>
            ///   new <c>DRAROVEL_Shape</c> instance
            /// </returns>
            /// <param name="_uid">
            ///   Unique identifier.
            /// </param>
            /// <param name="_layer">
            ///   Shape layer
            /// </param>
            /// <exception cref="Exception">
            ///   exception if invalid
            /// </exception>
            public static DRAROVEL_Shape GisCreateShapeFromEWKB(object _ewkb, DRAROVEL_Shape _source, DRAROVEL_Bytes _ptr, bool _mapped, long _uid, DRAROVEL_LayerVector _layer)
            {
                // EWKB shares the WKB reader. Z, M and SRID are told apart there from the flag
                // bits of the type word.
                byte[] bytes = _ewkb as byte[];
                try {
                    return createShapeFromWkbBytes(bytes, _source, _ptr, _mapped, _uid, _layer);
                } finally {
                }
            }

            /// <summary>
            ///   Create new shape from EWKB representation.
            /// </summary>
            /// <param name="_ewkb">
            ///   tab of bytes
            /// </param>
            /// <param name="_size">
            ///   tab len
            /// </param>
            /// <returns>
            ///   new <c>DRAROVEL_Shape</c> instance
            /// </returns>
            /// <exception cref="Exception">
            ///   exception if invalid
            /// </exception>
            public static DRAROVEL_Shape GisCreateShapeFromEWKB(byte[] _ewkb, int _size)
            {
                // This shape carries no source, no buffer and no layer, and its uid is -1.
                DRAROVEL_Shape shape = createShapeFromWkbBytes(_ewkb, null, null, false, -1L, null);
                return shape;
            }

            /// <summary>
            ///   Create new shape from GDO Binary representation.
            /// </summary>
            /// <param name="_gdo">
            ///   object GDO binary representation
            /// </param>
            /// <returns>
            ///   new <c>DRAROVEL_Shape</c> instance or null if invalid.
            /// </returns>
            /// <exception cref="Exception">
            ///   exception if invalid
            /// </exception>
            public static DRAROVEL_Shape GisCreateShapeFromGDO(object _gdo)
            {
                DRAROVEL_ShapePoint shape = new DRAROVEL_ShapePoint(null, null, false, 0L, null);
                try {
                    try {
                        // A null variant gives null. Any failure in CreateFromGDO also gives null
                        // instead of an exception.
                        if (LorlaRel.RTL.__Global.VarIsNull(_gdo)) {
                            return null;
                        } else {
                            return shape.CreateFromGDO(_gdo);
                        }
                    } catch (System.Exception) {
                        return null;
                    }
                } finally {
                    object obj = (object)shape;
                    LorlaRel.RTL.__Global.FreeObject(ref obj);
                    shape = (DRAROVEL_ShapePoint)obj;
                }
            }

            /// <summary>
            ///   Create new shape from GDO Binarry representation.
            /// </summary>
            /// <param name="_gdo">
            ///   object GDO binary representation
            /// </param>
            /// <param name="_source">
            ///   if provided copy from this shape
            /// </param>
            /// <param name="_ptr">
            ///   shape coordinates buffer
            /// </param>
            /// <param name="_mapped">
            ///   do not copy buffer.
            /// </param>
            /// <returns>
            ///   new <c>DRAROVEL_Shape</c> instance or null if invalid.
            /// </returns>
            /// <param name="_uid">
            ///   Unique identifier.
            /// </param>
            /// <param name="_layer">
            ///   Shape layer
            /// </param>
            /// <exception cref="Exception">
            ///   exception if invalid
            /// </exception>
            public static DRAROVEL_Shape GisCreateShapeFromGDO(object _gdo, DRAROVEL_Shape _source, DRAROVEL_Bytes _ptr, bool _mapped, long _uid, DRAROVEL_LayerVector _layer)
            {
                DRAROVEL_GeometryFactory.GdoReaderState state;
                int start;
                DRAROVEL_GeometryFactory.GdoReaderState empty;
                empty = default(DRAROVEL_GeometryFactory.GdoReaderState);
                state = empty;
                state._layer = _layer;
                state._source = _source;
                state._ptr = _ptr;
                state._mapped = _mapped;
                state._uid = _uid;
                state.res = null;
                state.vr = _gdo as byte[];
                state.vr_off = 0;
                start = state.vr_off;
                object obj;
                DRAROVEL_Shape result;
                try {
                    // GDO records are always read little-endian here. No byte-order marker is
                    // consulted.
                    state.le = true;
                    state.multiParts = false;
                    state.collection = false;
                    state.gdoType = 0;
                    // The type code is read only to choose the shape class. The offset is then
                    // rewound on the next line so that each per-type reader re-reads the record
                    // from its start.
                    state.gdoType = ReadGdoHeader(ref state);
                    state.vr_off = start;
                    // Each known code builds a shape of the matching class, always with XYZ
                    // dimension. An unknown code throws an EGIS_Exception that carries the code
                    // itself. The code is raised inside the try, so the finally still runs.
                    switch (state.gdoType)
                    {

                        case 65472:
                            state.res = new DRAROVEL_ShapePoint(state._source, state._ptr, state._mapped, state._uid, state._layer, DRAROVEL_DimensionType.XYZ);
                            // The shape is locked while its reader appends geometry and unlocked
                            // afterwards. Every branch must keep this Lock/Unlock pairing, or the
                            // shape is left locked.
                            state.res.Lock(DRAROVEL_Lock.Internal);
                            ParseGdoPoint(ref state);

                            state.res.Unlock();
                            break;
                        case 65473:
                            state.res = new DRAROVEL_ShapeArc(state._source, state._ptr, state._mapped, state._uid, state._layer, DRAROVEL_DimensionType.XYZ);
                            state.res.Lock(DRAROVEL_Lock.Internal);
                            ParseGdoLine(ref state);

                            state.res.Unlock();
                            break;
                        case 65474:
                            state.res = new DRAROVEL_ShapeArc(state._source, state._ptr, state._mapped, state._uid, state._layer, DRAROVEL_DimensionType.XYZ);
                            state.res.Lock(DRAROVEL_Lock.Internal);
                            ParseGdoPolyline(ref state);

                            state.res.Unlock();
                            break;
                        case 65475:
                            state.res = new DRAROVEL_ShapePolygon(state._source, state._ptr, state._mapped, state._uid, state._layer, DRAROVEL_DimensionType.XYZ);
                            state.res.Lock(DRAROVEL_Lock.Internal);
                            ParseGdoPolylineNewPart(ref state);

                            state.res.Unlock();
                            break;
                        case 65477:
                            state.res = new DRAROVEL_ShapePolygon(state._source, state._ptr, state._mapped, state._uid, state._layer, DRAROVEL_DimensionType.XYZ);
                            state.res.Lock(DRAROVEL_Lock.Internal);
                            ReadGdoBoundary(ref state);

                            state.res.Unlock();
                            break;
                        case 65478:
                            // In the collection case ReadGdoCollection creates and locks state.res itself, so
                            // it may still be null here. That is why Unlock is guarded only in
                            // this branch.
                            state.collection = true;
                            ReadGdoCollection(ref state);
                            if (state.res != null) {
                                state.res.Unlock();
                            }
                            break;
                        case 65479:
                            state.res = new DRAROVEL_ShapePolygon(state._source, state._ptr, state._mapped, state._uid, state._layer, DRAROVEL_DimensionType.XYZ);
                            state.res.Lock(DRAROVEL_Lock.Internal);
                            ParseGdoRectangle(ref state);

                            state.res.Unlock();
                            break;
                        case 65480:
                            state.res = new DRAROVEL_ShapePoint(state._source, state._ptr, state._mapped, state._uid, state._layer, DRAROVEL_DimensionType.XYZ);
                            state.res.Lock(DRAROVEL_Lock.Internal);
                            ParseGdoPoint(ref state);

                            state.res.Unlock();
                            break;
                        case 65481:
                            state.res = new DRAROVEL_ShapePoint(state._source, state._ptr, state._mapped, state._uid, state._layer, DRAROVEL_DimensionType.XYZ);
                            state.res.Lock(DRAROVEL_Lock.Internal);
                            ParseGdoPoint(ref state);

                            state.res.Unlock();
                            break;
                        case 65482:
                            state.res = new DRAROVEL_ShapeArc(state._source, state._ptr, state._mapped, state._uid, state._layer, DRAROVEL_DimensionType.XYZ);
                            // This branch alone locks with DRAROVEL_Lock.Extent instead of
                            // DRAROVEL_Lock.Internal. Unlock is still paired the same way.
                            state.res.Lock(DRAROVEL_Lock.Extent);
                            ParseGdoArc(ref state);

                            state.res.Unlock();
                            break;
                        case 65483:
                            state.res = new DRAROVEL_ShapeArc(state._source, state._ptr, state._mapped, state._uid, state._layer, DRAROVEL_DimensionType.XYZ);
                            state.res.Lock(DRAROVEL_Lock.Internal);
                            ReadGdoCompositePolyline(ref state);

                            state.res.Unlock();
                            break;
                        case 65484:
                            state.res = new DRAROVEL_ShapePolygon(state._source, state._ptr, state._mapped, state._uid, state._layer, DRAROVEL_DimensionType.XYZ);
                            state.res.Lock(DRAROVEL_Lock.Internal);
                            ReadGdoCompositePolygon(ref state);

                            state.res.Unlock();
                            break;
                        default:
                            throw new
                             EGIS_Exception(
                             __Global._rsrc(__Global.GIS_RS_ERR_UNSUPPORTEDGDO),
                             "",
                             state.gdoType
                                       );
                    }
                    // A shape that parsed but holds no geometry is freed, and state.res becomes
                    // whatever FreeObject leaves in obj. The finally then returns that value, so a
                    // structurally valid but empty record can produce null rather than an empty
                    // shape.
                    if (state.res != null
                                  && state.res.IsEmpty

                       ) {
                        obj = state.res;
                        LorlaRel.RTL.__Global.FreeObject(ref obj);
                        state.res = (DRAROVEL_Shape)obj;
                    }
                } finally {
                    // The result is taken in the finally, so that on an exception the caller still
                    // receives whatever state.res held at that point while the exception
                    // propagates.
                    result = state.res;
                }
                return result;
            }

            /// <summary>
            ///   Create shape from JSON representation.
            /// </summary>
            /// <param name="_json">
            ///   object JSON representation
            /// </param>
            /// <returns>
            ///   new <c>DRAROVEL_Shape</c> instance
            /// </returns>
            /// <exception cref="Exception">
            ///   exception if invalid
            /// </exception>
            public static DRAROVEL_Shape GisCreateShapeFromJSON(string _json)
            {
                // This temporary point is used only to call CreateFromJSON and is always freed.
                // Errors give null.
                DRAROVEL_ShapePoint shape = new DRAROVEL_ShapePoint(null, null, false, 0L, null);
                try {
                    try {
                        return shape.CreateFromJSON(_json);
                    } catch (System.Exception) {
                        return null;
                    }
                } finally {
                    object obj = (object)shape;
                    LorlaRel.RTL.__Global.FreeObject(ref obj);
                    shape = (DRAROVEL_ShapePoint)obj;
                }
            }

            /// <summary>
            ///   Create shape from JSON representation.
            /// </summary>
            /// <param name="_json">
            ///   object JSON representation
            /// </param>
            /// <param name="_source">
            ///   if provided copy from this shape
            /// </param>
            /// <param name="_ptr">
            ///   shape coordinates buffer
            /// </param>
            /// <param name="_mapped">
            ///   do not copy buffer.
            /// </param>
            /// <returns>
            ///   new <c>DRAROVEL_Shape</c> instance
            /// </returns>
            /// <param name="_uid">
            ///   Unique identifier.
            /// </param>
            /// <param name="_layer">
            ///   Shape layer
            /// </param>
            /// <exception cref="Exception">
            ///   exception if invalid
            /// </exception>
            public static DRAROVEL_Shape GisCreateShapeFromJSON(string _json, DRAROVEL_Shape _source, DRAROVEL_Bytes _ptr, bool _mapped, long _uid, DRAROVEL_LayerVector _layer)
            {
                DRAROVEL_GeometryFactory.ShapeCreationContext state;
                DRAROVEL_JSONTokenizer tokenizer;
                DRAROVEL_JSONObject json;
                DRAROVEL_GeometryFactory.ShapeCreationContext empty;
                empty = default(DRAROVEL_GeometryFactory.ShapeCreationContext);
                state = empty;
                state._source = _source;
                state._ptr = _ptr;
                state._mapped = _mapped;
                state._uid = _uid;
                state._layer = _layer;
                DRAROVEL_Shape result = null;
                tokenizer = new DRAROVEL_JSONTokenizer();
                object obj;
                try {
                    // When the tokenizer returns null, the method returns null without building a
                    // shape. The tokenizer itself is freed in the finally on every path.
                    json = tokenizer.Parse(_json);
                    if (json != null) {
                        // The parsed JSON tree is released once ParseJsonGeometry has built the shape, so the
                        // shape must not keep references into it.
                        result = ParseJsonGeometry(ref state, json);
                        obj = json;
                        LorlaRel.RTL.__Global.FreeObject(ref obj);
                        json = (DRAROVEL_JSONObject)obj;
                    }
                } finally {
                    obj = tokenizer;
                    LorlaRel.RTL.__Global.FreeObject(ref obj);
                    tokenizer = (DRAROVEL_JSONTokenizer)obj;
                }
                return result;
            }

            /// <summary>
            ///   Create shape from GML representation.
            /// </summary>
            /// <param name="_gml">
            ///   object GML representation
            /// </param>
            /// <returns>
            ///   new <c>DRAROVEL_Shape</c> instance
            /// </returns>
            /// <exception cref="Exception">
            ///   exception if invalid
            /// </exception>
            public static DRAROVEL_Shape GisCreateShapeFromGML(string _gml)
            {
                // This temporary point is used only to call CreateFromGML and is always freed.
                // Errors give null.
                DRAROVEL_ShapePoint shape = new DRAROVEL_ShapePoint(null, null, false, 0L, null);
                try {
                    try {
                        return shape.CreateFromGML(_gml);
                    } catch (System.Exception) {
                        return null;
                    }
                } finally {
                    object obj = (object)shape;
                    LorlaRel.RTL.__Global.FreeObject(ref obj);
                    shape = (DRAROVEL_ShapePoint)obj;
                }
            }

            /// <summary>
            ///   Create shape from GML representation.
            /// </summary>
            /// <param name="_gml">
            ///   object GML representation
            /// </param>
            /// <param name="_source">
            ///   if provided copy from this shape
            /// </param>
            /// <param name="_ptr">
            ///   shape coordinates buffer
            /// </param>
            /// <param name="_mapped">
            ///   do not copy buffer.
            /// </param>
            /// <returns>
            ///   new <c>DRAROVEL_Shape</c> instance
            /// </returns>
            /// <param name="_uid">
            ///   Unique identifier.
            /// </param>
            /// <param name="_layer">
            ///   Shape layer
            /// </param>
            /// <exception cref="Exception">
            ///   exception if invalid
            /// </exception>
            public static DRAROVEL_Shape GisCreateShapeFromGML(string _gml, DRAROVEL_Shape _source, DRAROVEL_Bytes _ptr, bool _mapped, long _uid, DRAROVEL_LayerVector _layer)
            {
                DRAROVEL_GeometryFactory.DimensionReaderState state;
                LorlaRel.XML.IXMLDocument doc;
                DRAROVEL_GeometryFactory.DimensionReaderState empty;
                empty = default(DRAROVEL_GeometryFactory.DimensionReaderState);
                state = empty;
                state._source = _source;
                state._ptr = _ptr;
                state._mapped = _mapped;
                state._uid = _uid;
                state._layer = _layer;
                doc = new LorlaRel.XML.DRAROVEL_XMLDocument();
                try {
                    try {
                        // The fragment is wrapped in a root element that declares the gml
                        // namespace prefix, so input written with "gml:" tags but no declaration
                        // of its own still loads.
                        doc.LoadFromXML(LorlaRel.RTL.__Global.Format("<ttkGML xmlns:gml=\"http://www.opengis.net/gml\">%s</ttkGML>", new object[] { _gml }));
                        // The dimension counters start at 0 before the recursive reader ParseGmlGeometry runs.
                        state.gdim = 0;
                        state.ldim = 0;
                        // Only the first child of the wrapper is converted. Any later sibling
                        // geometries in the fragment are ignored.
                        return ParseGmlGeometry(ref state, doc.DocumentElement.ChildNodes.First());
                    } catch (System.Exception ex) {
                        // Load and conversion errors become one EGIS_Exception with position 0.
                        // The original exception is kept as the inner exception.
                        throw new
                              EGIS_Exception(
                              __Global._rsrc(__Global.GIS_RS_ERR_UNSUPPORTEDGML),
                              "",
                              0,
                              ex
                              );
                    }
                } finally {
                    object obj = (object)doc;
                    LorlaRel.RTL.__Global.FreeObject(ref obj);
                    doc = (LorlaRel.XML.IXMLDocument)obj;
                }
            }
    }
}
