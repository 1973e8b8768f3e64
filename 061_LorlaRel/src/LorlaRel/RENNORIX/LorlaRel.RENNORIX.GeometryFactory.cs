/*
 * Turns three kinds of input into DRAROVEL_Shape objects: nested binary GDO records, GeoJSON-style
 * JSON objects and XML coordinate elements. The GDO readers all share one GdoReaderState passed by
 * ref. ReadGdoGeometry reads each record and dispatches on its type code, and the collection,
 * composite and boundary readers call ReadGdoGeometry again for each member, so flags set in the
 * state carry down the recursion. The JSON parsers start at ParseJsonGeometry, which picks a
 * parser from the "type" string; each parser builds a shape with the context's source fields and
 * fills it one part at a time. The XML helpers read coordinates into an existing shape and can
 * rebuild it as a stroked arc or an envelope ring.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Forms;

using LorlaRel.RTL;
using LorlaRel.XML;

namespace LorlaRel.RENNORIX
{
	#region Delphi types

	using ArrayOfDouble = System.Double[];
	using ArrayOfBoolean = System.Boolean[];
	using ArrayOfUInt8 = System.Byte[];
	using ArrayOfInt8 = System.SByte[];
	using ArrayOfUInt16 = System.UInt16[];
	using ArrayOfInt16 = System.Int16[];
	using ArrayOfUInt32 = System.UInt32[];
	using ArrayOfInt32 = System.Int32[];
	using ArrayOfUInt64 = System.UInt64[];
	using ArrayOfInt64 = System.Int64[];
	using ArrayOfSingle = System.Single[];
	using ArrayOfObject = System.Object[];
	using ArrayOfInteger = System.Int32[];

	using TObjectList = System.Collections.Generic.List<System.Object>;
	using TBooleanList = System.Collections.Generic.List<System.Boolean>;
	using TIntegerList = System.Collections.Generic.List<System.Int32>;
	using TDoubleDynArray = System.Collections.Generic.List<System.Double>;
	using TPointList = System.Collections.Generic.List<global::LorlaRel.RENNORIX.DRAROVEL_Point>;
	using TPoint3DList = System.Collections.Generic.List<global::LorlaRel.RENNORIX.DRAROVEL_Point3D>;
	using TPoint3DArray = System.Collections.Generic.List<global::LorlaRel.RENNORIX.DRAROVEL_Point3D>;

	using TPoint = global::LorlaRel.RENNORIX.DRAROVEL_Point;
	using TPoint3D = global::LorlaRel.RENNORIX.DRAROVEL_Point3D;
	using ArrayOfCardinal = System.UInt32[];
	#endregion

	public partial class DRAROVEL_GeometryFactory
	{
        #region Import

        /// <summary>
        /// Reads one size-prefixed GDO record at ctx.vr_off, creates the result shape if the state
        /// asks for one, and parses the body by type code. It always leaves vr_off where Skip puts
        /// it from the record's declared size, so a parser that reads too little or too much does
        /// not shift the next record.
        /// </summary>
        internal static void ReadGdoGeometry(ref DRAROVEL_GeometryFactory.GdoReaderState ctx)
        {
            // Records nest and each level calls back into this method, so deep input raises
            // InsufficientExecutionStackException here instead of overflowing the stack.
            RuntimeHelpers.EnsureSufficientExecutionStack();
            int size = (int)ReadDWord(ref ctx);
            // The offset is taken after the size field, so it marks the start of the header, and
            // the same point is used both to re-read the header and to skip the record.
            int offset = ctx.vr_off;
            ctx.gdoType = ReadGdoHeader(ref ctx);
            // Rewinds so that the sub-parser reads the header itself; the composite, collection
            // and boundary readers below each call ReadGdoHeader again as their first step.
            ctx.vr_off = offset;
            // While the collection flag is set, the first record whose type code has a case below
            // decides what kind of shape ctx.res will be.
            if (ctx.collection)
            {
                switch ((uint)ctx.gdoType)
                {
                    case 0xFFC0U:
                    case 0xFFC8U:
                    case 0xFFC9U:
                        ctx.res = new DRAROVEL_ShapeMultiPoint(
                                ctx._source,
                                ctx._ptr,
                                ctx._mapped,
                                ctx._uid,
                                ctx._layer,
                                DRAROVEL_DimensionType.XYZ
                            );
                        // The new shape stays locked with DRAROVEL_Lock.Internal while its parts
                        // are read; this method does not unlock it.
                        ctx.res.Lock(DRAROVEL_Lock.Internal);
                        // Clearing the flag means later members of the same collection add to this
                        // shape instead of replacing it.
                        ctx.collection = false;
                        break;
                    case 0xFFC1U:
                    case 0xFFC2U:
                    case 0xFFCAU:
                    case 0xFFCBU:
                        ctx.res = new DRAROVEL_ShapeArc(
                                ctx._source,
                                ctx._ptr,
                                ctx._mapped,
                                ctx._uid,
                                ctx._layer,
                                DRAROVEL_DimensionType.XYZ
                            );
                        ctx.res.Lock(DRAROVEL_Lock.Internal);
                        ctx.collection = false;
                        break;
                    case 0xFFC3U:
                    case 0xFFC5U:
                    case 0xFFC7U:
                    case 0xFFCCU:
                        ctx.res = new DRAROVEL_ShapePolygon(
                                ctx._source,
                                ctx._ptr,
                                ctx._mapped,
                                ctx._uid,
                                ctx._layer,
                                DRAROVEL_DimensionType.XYZ
                            );
                        ctx.res.Lock(DRAROVEL_Lock.Internal);
                        ctx.collection = false;
                        break;
                }
            }
            // Codes with no case here, including the 0xFFC6U collection code in the first switch,
            // create nothing there; unknown codes are parsed by nothing and only skipped.
            switch ((uint)ctx.gdoType)
            {
                case 0xFFC0U:
                case 0xFFC8U:
                case 0xFFC9U:
                    ParseGdoPoint(ref ctx);
                    break;
                case 0xFFC1U:
                    ParseGdoLine(ref ctx);
                    break;
                case 0xFFC2U:
                    ParseGdoPolyline(ref ctx);
                    break;
                case 0xFFC3U:
                    ParseGdoPolylineNewPart(ref ctx);
                    break;
                case 0xFFC5U:
                    ReadGdoBoundary(ref ctx);
                    break;
                // The collection code never creates a shape itself, so ctx.collection is still set
                // when ReadGdoCollection runs and one of its members creates the shape.
                case 0xFFC6U:
                    ReadGdoCollection(ref ctx);
                    break;
                case 0xFFC7U:
                    ParseGdoRectangle(ref ctx);
                    break;
                case 0xFFCAU:
                    ParseGdoArc(ref ctx);
                    break;
                case 0xFFCBU:
                    ReadGdoCompositePolyline(ref ctx);
                    break;
                case 0xFFCCU:
                    ReadGdoCompositePolygon(ref ctx);
                    break;
            }
            // Rewinding to the header and then skipping the declared size moves vr_off past the
            // whole record, whatever the sub-parser consumed. For example, a record declaring 40
            // bytes from offset 100 sends Skip from 100 with a size of 40.
            ctx.vr_off = offset;
            Skip(ref ctx, ref ctx.vr_off, (uint)size);
        }

        /// <summary>
        /// Reads a composite record whose members are full nested records, each with its own size
        /// prefix. Every member is read through ReadGdoGeometry while multiParts is true.
        /// </summary>
        internal static void ReadGdoCompositePolyline(ref DRAROVEL_GeometryFactory.GdoReaderState ctx)
        {
            // Sets ctx.le before the header is read again; the flag stays set after this method
            // returns.
            ctx.le = true;
            ctx.gdoType = ReadGdoHeader(ref ctx);
            // Set only for the duration of the member loop and cleared afterwards, not restored to
            // its earlier value, so an enclosing reader that had set it sees false afterwards.
            ctx.multiParts = true;
            int count = (int)ReadDWord(ref ctx);
            // The count is cast to int; zero, or a value that becomes negative after the cast,
            // makes the loop run no times.
            int last = count - 1;
            for (int i = 0; i <= last; i++)
            {
                ReadGdoGeometry(ref ctx);
            }
            ctx.multiParts = false;
        }

        /// <summary>
        /// Reads a composite polygon: opens one new part on ctx.res and then reads each member
        /// through ReadGdoGeometry.
        /// </summary>
        internal static void ReadGdoCompositePolygon(ref DRAROVEL_GeometryFactory.GdoReaderState ctx)
        {
            ctx.le = true;
            ctx.gdoType = ReadGdoHeader(ref ctx);
            // Requires ctx.res to exist already, which happens when ReadGdoGeometry created it for
            // this record's code while the collection flag was set, or an outer record created it
            // earlier.
            ctx.res.AddPart();
            int count = (int)ReadDWord(ref ctx);
            int last = count - 1;
            for (int i = 0; i <= last; i++)
            {
                ReadGdoGeometry(ref ctx);
            }
        }

        /// <summary>
        /// Reads a collection record. Members are read one after another into the same state, so
        /// their geometry builds up in ctx.res.
        /// </summary>
        internal static void ReadGdoCollection(ref DRAROVEL_GeometryFactory.GdoReaderState ctx)
        {
            ctx.le = true;
            ctx.gdoType = ReadGdoHeader(ref ctx);
            int count = (int)ReadDWord(ref ctx);
            // Multi-part mode is switched on only when this collection can still decide the shape
            // kind and has at least two members; a single-member collection leaves multiParts as
            // it was.
            if ((ctx.collection) && (count > 1))
            {
                ctx.multiParts = true;
            }
            int last = count - 1;
            for (int i = 0; i <= last; i++)
            {
                ReadGdoGeometry(ref ctx);
            }
            ctx.multiParts = false;
        }

        /// <summary>
        /// Reads a boundary record as exactly two nested records, with no count field in between.
        /// </summary>
        internal static void ReadGdoBoundary(ref DRAROVEL_GeometryFactory.GdoReaderState ctx)
        {
            ctx.le = true;
            ctx.gdoType = ReadGdoHeader(ref ctx);
            for (int i = 1; i <= 2; i++)
            {
                ReadGdoGeometry(ref ctx);
            }
        }

        #endregion

        #region Import JSON

        /// <summary>
        /// Maps a JSON coordinate array to a dimension by its length: 2 gives XY, 3 gives XYZ, 4
        /// gives XYZM. Any other length, or a value that is not an array, gives Unknown.
        /// </summary>
        internal static DRAROVEL_DimensionType GetJsonDimension(ref DRAROVEL_GeometryFactory.ShapeCreationContext ctx, DRAROVEL_JSONObject json)
        {
            DRAROVEL_DimensionType dim = DRAROVEL_DimensionType.Unknown;
            if (__Global.JSONObjectGetType(json) == DRAROVEL_JSONType.Array)
            {
                switch (json.AsArray.Count)
                {
                    case 2: dim = DRAROVEL_DimensionType.XY; break;
                    case 3: dim = DRAROVEL_DimensionType.XYZ; break;
                    case 4: dim = DRAROVEL_DimensionType.XYZM; break;
                    default:
                        dim = DRAROVEL_DimensionType.Unknown; break;
                }
            }
            return dim;
        }

        /// <summary>
        /// Reads one JSON position array into a point and appends it to the shape's current part.
        /// </summary>
        internal static void AddJsonPoint(
            ref DRAROVEL_GeometryFactory.ShapeCreationContext ctx,
            DRAROVEL_JSONObject json,
            DRAROVEL_Shape shape
        )
        {
            int count;
            DRAROVEL_Point3D ptg;
            ptg = new DRAROVEL_Point3D();
            // Input that is not an array adds nothing; an array of any length, even empty, adds
            // exactly one point.
            if (__Global.JSONObjectGetType(json) == DRAROVEL_JSONType.Array)
            {
                count = json.AsArray.Count;
                // With fewer than two entries X and Y are never assigned, so the point keeps
                // whatever a new DRAROVEL_Point3D holds.
                if (count > 1)
                {
                    ptg.X = json.AsArray[0].AsDouble();
                    ptg.Y = json.AsArray[1].AsDouble();
                    ptg.Z = 0;
                    ptg.M = 0;
                }
                // Z and M are filled only if the array is long enough. For example, [1, 2, 3]
                // gives X=1, Y=2, Z=3, M=0; any entries after the fourth are ignored.
                if (count > 2)
                {
                    ptg.Z = json.AsArray[2].AsDouble();
                }
                if (count > 3)
                {
                    ptg.M = json.AsArray[3].AsDouble();
                }
                shape.AddPoint3D(ptg);
            }
        }

        /// <summary>
        /// Builds a single-point shape from "coordinates"; returns null if that key is missing.
        /// </summary>
        internal static DRAROVEL_Shape ParseJsonPoint(
            ref DRAROVEL_GeometryFactory.ShapeCreationContext ctx,
            DRAROVEL_JSONObject json
        )
        {
            DRAROVEL_JSONIter iter;
            DRAROVEL_Shape shp;
            DRAROVEL_DimensionType dim;
            iter = new DRAROVEL_JSONIter();
            shp = null;
            try
            {
                // The iterator is closed in the outer finally whether or not the key was found or
                // parsing threw.
                if (__Global.JSONObjectFindFirst("coordinates", json, ref iter))
                {
                    dim = GetJsonDimension(ref ctx, iter.val);
                    shp = new DRAROVEL_ShapePoint(
                        ctx._source,
                        ctx._ptr,
                        ctx._mapped,
                        ctx._uid,
                        ctx._layer,
                        dim
                    );
                    try
                    {
                        // The shape is locked with DRAROVEL_Lock.Projection while points are
                        // added, and the inner finally releases it even if adding fails.
                        shp.Lock(DRAROVEL_Lock.Projection);
                        shp.AddPart();
                        AddJsonPoint(ref ctx, iter.val, shp);
                    }
                    finally
                    {
                        shp.Unlock();
                    }
                }
            }
            finally
            {
                __Global.JSONObjectFindClose(ref iter);
            }
            return shp;
        }

        /// <summary>
        /// Builds a multipoint shape in which each position is its own part. Returns null if
        /// "coordinates" is missing, is not an array or is empty.
        /// </summary>
        internal static DRAROVEL_Shape ParseJsonMultiPoint(
            ref DRAROVEL_GeometryFactory.ShapeCreationContext ctx,
            DRAROVEL_JSONObject json
        )
        {
            DRAROVEL_JSONIter iter;
            int i, last;
            DRAROVEL_Shape shp;
            DRAROVEL_DimensionType dim;
            iter = new DRAROVEL_JSONIter();
            shp = null;
            try
            {
                if (__Global.JSONObjectFindFirst("coordinates", json, ref iter))
                {
                    if (__Global.JSONObjectGetType(iter.val) == DRAROVEL_JSONType.Array &&
                        iter.val.AsArray.Count > 0)
                    {
                        // The dimension is taken from the first position only; later positions of
                        // other lengths still fill as many fields as they have.
                        dim = GetJsonDimension(ref ctx, iter.val.AsArray[0]);
                        shp = new DRAROVEL_ShapeMultiPoint(
                            ctx._source,
                            ctx._ptr,
                            ctx._mapped,
                            ctx._uid,
                            ctx._layer,
                            dim
                        );
                        try
                        {
                            shp.Lock(DRAROVEL_Lock.Projection);
                            last = iter.val.AsArray.Count - 1;
                            for (i = 0; i <= last; i++)
                            {
                                // One part per position, so three positions give a shape with
                                // three parts of one point each.
                                shp.AddPart();
                                AddJsonPoint(ref ctx, iter.val.AsArray[i], shp);
                            }
                        }
                        finally
                        {
                            shp.Unlock();
                        }
                    }
                }
            }
            finally
            {
                __Global.JSONObjectFindClose(ref iter);
            }
            return shp;
        }

        /// <summary>
        /// Builds a single-part line shape from "coordinates". Unlike the multi parsers, it still
        /// returns a shape, with one empty part, when the array is empty.
        /// </summary>
        internal static DRAROVEL_Shape ParseJsonLineString(
            ref DRAROVEL_GeometryFactory.ShapeCreationContext ctx,
            DRAROVEL_JSONObject json
        )
        {
            DRAROVEL_JSONIter iter;
            int i, last;
            DRAROVEL_Shape shp;
            DRAROVEL_DimensionType dim;
            iter = new DRAROVEL_JSONIter();
            shp = null;
            try
            {
                // Falls back to XY when there is no first position to measure.
                dim = DRAROVEL_DimensionType.XY;
                if (__Global.JSONObjectFindFirst("coordinates", json, ref iter))
                {
                    if (iter.val.AsArray.Count > 0)
                    {
                        dim = GetJsonDimension(ref ctx, iter.val.AsArray[0]);
                    }
                    shp = new DRAROVEL_ShapeArc(
                        ctx._source,
                        ctx._ptr,
                        ctx._mapped,
                        ctx._uid,
                        ctx._layer,
                        dim
                    );
                    try
                    {
                        shp.Lock(DRAROVEL_Lock.Projection);
                        shp.AddPart();
                        // A "coordinates" value that is not an array produces the shape with one
                        // empty part.
                        if (__Global.JSONObjectGetType(iter.val) == DRAROVEL_JSONType.Array)
                        {
                            last = iter.val.AsArray.Count - 1;
                            for (i = 0; i <= last; i++)
                            {
                                AddJsonPoint(ref ctx, iter.val.AsArray[i], shp);
                            }
                        }
                    }
                    finally
                    {
                        shp.Unlock();
                    }
                }
            }
            finally
            {
                __Global.JSONObjectFindClose(ref iter);
            }
            return shp;
        }

        /// <summary>
        /// Builds a line shape with one part per line string. Returns null if "coordinates" is
        /// missing, is not an array, is empty, or if its first line string is empty.
        /// </summary>
        internal static DRAROVEL_Shape ParseJsonMultiLineString(
            ref DRAROVEL_GeometryFactory.ShapeCreationContext ctx,
            DRAROVEL_JSONObject json
        )
        {
            DRAROVEL_JSONIter iter;
            int part, pt, lastPart, lastPoint;
            DRAROVEL_Shape shp;
            DRAROVEL_DimensionType dim;
            iter = new DRAROVEL_JSONIter();
            shp = null;
            try
            {
                if (__Global.JSONObjectFindFirst("coordinates", json, ref iter))
                {
                    if ((__Global.JSONObjectGetType(iter.val) == DRAROVEL_JSONType.Array &&
                        iter.val.AsArray.Count > 0) &&
                        (iter.val.AsArray[0].AsArray.Count > 0))
                    {
                        // The dimension comes from the first point of the first line string.
                        dim = GetJsonDimension(ref ctx, iter.val.AsArray[0].AsArray[0]);
                        shp = new DRAROVEL_ShapeArc(
                            ctx._source,
                            ctx._ptr,
                            ctx._mapped,
                            ctx._uid,
                            ctx._layer,
                            dim
                        );
                        try
                        {
                            shp.Lock(DRAROVEL_Lock.Projection);
                            lastPart = iter.val.AsArray.Count - 1;
                            for (part = 0; part <= lastPart; part++)
                            {
                                // Each inner array opens a new part, so [[p1,p2],[p3,p4,p5]] gives
                                // parts of two and three points.
                                shp.AddPart();
                                lastPoint = iter.val.AsArray[part].AsArray.Count - 1;
                                for (pt = 0; pt <= lastPoint; pt++)
                                {
                                    AddJsonPoint(
                                        ref ctx,
                                        iter.val.AsArray[part].AsArray[pt],
                                        shp
                                    );
                                }
                            }
                        }
                        finally
                        {
                            shp.Unlock();
                        }
                    }
                }
            }
            finally
            {
                __Global.JSONObjectFindClose(ref iter);
            }
            return shp;
        }

        /// <summary>
        /// Builds a polygon shape with one part per ring, in the same way as the multi-line parser,
        /// and returns null under the same conditions.
        /// </summary>
        internal static DRAROVEL_Shape ParseJsonPolygon(
            ref DRAROVEL_GeometryFactory.ShapeCreationContext ctx,
            DRAROVEL_JSONObject json
        )
        {
            DRAROVEL_JSONIter iter;
            int part, pt, lastPart, lastPoint;
            DRAROVEL_Shape shp;
            DRAROVEL_DimensionType dim;
            iter = new DRAROVEL_JSONIter();
            shp = null;
            try
            {
                if (__Global.JSONObjectFindFirst("coordinates", json, ref iter))
                {
                    if ((__Global.JSONObjectGetType(iter.val) == DRAROVEL_JSONType.Array &&
                        iter.val.AsArray.Count > 0) &&
                        (iter.val.AsArray[0].AsArray.Count > 0))
                    {
                        dim = GetJsonDimension(ref ctx, iter.val.AsArray[0].AsArray[0]);
                        shp = new DRAROVEL_ShapePolygon(
                            ctx._source,
                            ctx._ptr,
                            ctx._mapped,
                            ctx._uid,
                            ctx._layer,
                            dim
                        );
                        try
                        {
                            shp.Lock(DRAROVEL_Lock.Projection);
                            lastPart = iter.val.AsArray.Count - 1;
                            for (part = 0; part <= lastPart; part++)
                            {
                                // Rings are appended in input order as parts; this method does not
                                // mark outer or inner rings.
                                shp.AddPart();
                                lastPoint = iter.val.AsArray[part].AsArray.Count - 1;
                                for (pt = 0; pt <= lastPoint; pt++)
                                {
                                    AddJsonPoint(
                                        ref ctx,
                                        iter.val.AsArray[part].AsArray[pt],
                                        shp
                                    );
                                }
                            }
                        }
                        finally
                        {
                            shp.Unlock();
                        }
                    }
                }
            }
            finally
            {
                __Global.JSONObjectFindClose(ref iter);
            }
            return shp;
        }

        /// <summary>
        /// Flattens every ring of every polygon into one DRAROVEL_ShapePolygon, one part per ring.
        /// It returns a shape, possibly with no parts, whenever "coordinates" is an array.
        /// </summary>
        internal static DRAROVEL_Shape ParseJsonMultiPolygon(
            ref DRAROVEL_GeometryFactory.ShapeCreationContext ctx,
            DRAROVEL_JSONObject json
        )
        {
            DRAROVEL_JSONIter iter;
            int polyIdx, ringIdx, ptIdx;
            int lastPoly, lastRing, lastPoint;
            DRAROVEL_JSONObject poly, ring;
            DRAROVEL_Shape shp;
            DRAROVEL_DimensionType dim;
            iter = new DRAROVEL_JSONIter();
            shp = null;
            try
            {
                if (__Global.JSONObjectFindFirst("coordinates", json, ref iter) &&
                    (__Global.JSONObjectGetType(iter.val) == DRAROVEL_JSONType.Array))
                {
                    // Kept as XYZM if no ring with a first point is found in the scan below.
                    dim = DRAROVEL_DimensionType.XYZM;
                    // Min(0, count - 1) is 0 for any non-empty array and -1 for an empty one. With
                    // three polygons, for example, it gives 0, so only the first polygon is
                    // scanned.
                    lastPoly = LorlaRel.RTL.__Global.Min(
                        0,
                        iter.val.AsArray.Count - 1
                    );
                    for (polyIdx = 0; polyIdx <= lastPoly; polyIdx++)
                    {
                        poly = iter.val.AsArray[polyIdx];
                        if (__Global.JSONObjectGetType(poly) == DRAROVEL_JSONType.Array)
                        {
                            // Clamped the same way, so only the first ring of the first polygon
                            // can set the dimension, taken from its first point.
                            lastRing = LorlaRel.RTL.__Global.Min(
                                0,
                                poly.AsArray.Count - 1
                            );
                            for (ringIdx = 0; ringIdx <= lastRing; ringIdx++)
                            {
                                ring = poly.AsArray[ringIdx];
                                if (__Global.JSONObjectGetType(ring) == DRAROVEL_JSONType.Array &&
                                    ring.AsArray.Count > 0)
                                {
                                    dim = GetJsonDimension(
                                        ref ctx,
                                        ring.AsArray[0]
                                    );
                                }
                            }
                        }
                    }
                    shp = new DRAROVEL_ShapePolygon(
                        ctx._source,
                        ctx._ptr,
                        ctx._mapped,
                        ctx._uid,
                        ctx._layer,
                        dim
                    );
                    try
                    {
                        shp.Lock(DRAROVEL_Lock.Projection);
                        // The filling pass uses the full counts, unlike the scan above.
                        lastPoly = iter.val.AsArray.Count - 1;
                        for (polyIdx = 0; polyIdx <= lastPoly; polyIdx++)
                        {
                            poly = iter.val.AsArray[polyIdx];
                            if (__Global.JSONObjectGetType(poly) == DRAROVEL_JSONType.Array)
                            {
                                lastRing = poly.AsArray.Count - 1;
                                for (ringIdx = 0; ringIdx <= lastRing; ringIdx++)
                                {
                                    ring = poly.AsArray[ringIdx];
                                    // The part is added before the ring's type is checked, so a
                                    // ring that is not an array still leaves an empty part; a
                                    // polygon that is not an array adds no parts.
                                    shp.AddPart();
                                    if (__Global.JSONObjectGetType(ring) == DRAROVEL_JSONType.Array)
                                    {
                                        lastPoint = ring.AsArray.Count - 1;
                                        for (ptIdx = 0; ptIdx <= lastPoint; ptIdx++)
                                        {
                                            AddJsonPoint(
                                                ref ctx,
                                                ring.AsArray[ptIdx],
                                                shp
                                            );
                                        }
                                    }
                                }
                            }
                        }
                    }
                    finally
                    {
                        shp.Unlock();
                    }
                }
            }
            finally
            {
                __Global.JSONObjectFindClose(ref iter);
            }
            return shp;
        }

        /// <summary>
        /// Entry point for JSON geometry: reads "type" and passes the whole object to the matching
        /// parser. Returns null when "type" is missing.
        /// </summary>
        internal static DRAROVEL_Shape ParseJsonGeometry(
            ref DRAROVEL_GeometryFactory.ShapeCreationContext ctx,
            DRAROVEL_JSONObject json
        )
        {
            DRAROVEL_JSONIter iter;
            string geomType;
            // GeometryCollection members call back into this method, so nesting depth is checked
            // here.
            RuntimeHelpers.EnsureSufficientExecutionStack();
            iter = new DRAROVEL_JSONIter();
            DRAROVEL_Shape Result = null;
            try
            {
                if (__Global.JSONObjectFindFirst("type", json, ref iter))
                {
                    geomType = iter.val.AsString();
                    // Type names are compared exactly, so "point" or "POINT" falls through to the
                    // exception.
                    if (geomType == "Point")
                    {
                        Result = ParseJsonPoint(ref ctx, json);
                    }
                    else if (geomType == "LineString")
                    {
                        Result = ParseJsonLineString(ref ctx, json);
                    }
                    else if (geomType == "Polygon")
                    {
                        Result = ParseJsonPolygon(ref ctx, json);
                    }
                    else if (geomType == "MultiPoint")
                    {
                        Result = ParseJsonMultiPoint(ref ctx, json);
                    }
                    else if (geomType == "MultiLineString")
                    {
                        Result = ParseJsonMultiLineString(ref ctx, json);
                    }
                    else if (geomType == "MultiPolygon")
                    {
                        Result = ParseJsonMultiPolygon(ref ctx, json);
                    }
                    else if (geomType == "GeometryCollection")
                    {
                        Result = ParseJsonGeometryCollection(ref ctx, json);
                    }
                    else
                    {
                        // Any other type name is reported in the exception; the finally block
                        // still closes the iterator.
                        throw new EGIS_Exception(
                            __Global.GIS_RS_ERR_UNSUPPORTEDJSON,
                            geomType,
                            0
                        );
                    }
                }
            }
            finally
            {
                __Global.JSONObjectFindClose(ref iter);
            }
            return Result;
        }

        /// <summary>
        /// Builds a complex shape from "geometries", parsing each member through ParseJsonGeometry
        /// and adding the result.
        /// </summary>
        internal static DRAROVEL_Shape ParseJsonGeometryCollection(
            ref DRAROVEL_GeometryFactory.ShapeCreationContext ctx,
            DRAROVEL_JSONObject json
        )
        {
            DRAROVEL_JSONIter iter;
            int i, last;
            DRAROVEL_Shape shp;
            iter = new DRAROVEL_JSONIter();
            // Created before the lookup, so a missing or non-array "geometries" still returns an
            // empty complex shape.
            shp = new DRAROVEL_ShapeComplex(
                ctx._source,
                ctx._ptr,
                ctx._mapped,
                ctx._uid,
                ctx._layer,
                DRAROVEL_DimensionType.XYZM
            );
            try
            {
                if (__Global.JSONObjectFindFirst("geometries", json, ref iter) &&
                    (__Global.JSONObjectGetType(iter.val) == DRAROVEL_JSONType.Array))
                {
                    last = iter.val.AsArray.Count - 1;
                    // Members are added in array order, and each can itself be a collection.
                    for (i = 0; i <= last; i++)
                    {
                        (shp as DRAROVEL_ShapeComplex).AddShape(
                            ParseJsonGeometry(ref ctx, iter.val.AsArray[i])
                        );
                    }
                }
            }
            finally
            {
                __Global.JSONObjectFindClose(ref iter);
            }
            return shp;
        }

        #endregion

        #region XMLImport

        /// <summary>
        /// Appends the points in an XML node's coordinate children to the shape and returns the
        /// dimension it used. It tries "coordinates", then "posList", then "pos" children, then
        /// "coord" children, and stops at the first of these sources that is present.
        /// </summary>
        internal static int ReadXmlCoordinates(
            ref DRAROVEL_GeometryFactory.DimensionReaderState ctx,
            IXMLNode node,
            DRAROVEL_Shape shape
        )
        {
            int Result;
            IXMLNode child, xNode, yNode, zNode;
            string text, firstTuple;
            int idx, last;
            double x, y, z, m;
            int dim;
            DRAROVEL_Tokenizer tkn;
            bool found;
            object obj;
            // The result is 0 for a null node, and also when no coordinate source holds a readable
            // point.
            Result = 0;
            dim = Result;
            if (node == null)
            {
                return Result;
            }
            child = node.ChildNodes.FindNode("coordinates");
            if (child != null)
            {
                // Only leading whitespace is trimmed, so the first tuple starts at the first
                // token.
                text = LorlaRel.RTL.__Global.TrimLeft(child.Text);
                dim = 2;
                tkn = new DRAROVEL_Tokenizer();
                try
                {
                    // First assumes tuples are separated by spaces and their values by commas,
                    // taking the text up to the first space as a sample tuple, or the whole text
                    // if that is empty.
                    firstTuple = LorlaRel.RTL.__Global.Copy(
                        text,
                        0,
                        LorlaRel.RTL.__Global.Pos(
                            " ",
                            text
                        ) -
                        0
                    );
                    if (LorlaRel.RTL.__Global.IsStringEmpty(firstTuple))
                    {
                        firstTuple = text;
                    }
                    tkn.Execute(firstTuple, new char[] { ',' });
                    // Fewer than two comma-split values means the separators are the other way
                    // round, so the sample is retaken up to the first comma and split on spaces.
                    if (tkn.Result.Count < 2)
                    {
                        firstTuple = LorlaRel.RTL.__Global.Copy(
                            text,
                            0,
                            LorlaRel.RTL.__Global.Pos(
                                ",",
                                text
                            ) -
                            0
                        );
                        if (LorlaRel.RTL.__Global.IsStringEmpty(firstTuple))
                        {
                            firstTuple = text;
                        }
                        tkn.Execute(firstTuple, new char[] { ' ' });
                    }
                    // The dimension is the sample's value count, capped at 4 and kept at 2 if the
                    // sample has fewer than three values. For example, "1,2,3 4,5,6" gives a
                    // sample of "1,2,3" and dim 3.
                    if (tkn.Result.Count > dim)
                    {
                        dim = LorlaRel.RTL.__Global.Min(
                            tkn.Result.Count,
                            4
                        );
                    }
                    // The whole text is split on both separators into one flat list of values,
                    // read dim at a time.
                    tkn.Execute(text, new char[] { ' ', ',' });
                    idx = 0;
                    // Reads a point only while a full tuple remains. With dim 3 and 7 values, two
                    // points are read and the last value is ignored.
                    while (idx + Math.Max(2, Math.Min(dim, 4)) <= tkn.Result.Count)
                    {
                        x = LorlaRel.RTL.__Global.DotStrToFloat(
                            tkn.Result[idx]
                        );
                        idx = idx +
                            1;
                        y = LorlaRel.RTL.__Global.DotStrToFloat(
                            tkn.Result[idx]
                        );
                        idx = idx +
                                1;
                        if (dim > 2)
                        {
                            z = LorlaRel.RTL.__Global.DotStrToFloat(
                                tkn.Result[idx]
                            );
                            idx = idx + 1;
                        }
                        else
                        {
                            z = 0;
                        }
                        if (dim > 3)
                        {
                            m = LorlaRel.RTL.__Global.DotStrToFloat(
                                tkn.Result[idx]
                            );
                            idx = idx + 1;
                        }
                        else
                        {
                            m = 0;
                        }
                        // Points of dimension 3 or 4 go in as 3D points, with M left at 0 for
                        // dimension 3; dimension 2 uses plain 2D points.
                        if (dim > 2)
                        {
                            shape.AddPoint3D(__Global.GisPoint3D(x, y, z, m));
                        }
                        else
                        {
                            shape.AddPoint(__Global.GisPoint(x, y));
                        }
                    }
                }
                finally
                {
                    // The tokenizer is freed through an object reference, and the variable is
                    // assigned back from it afterwards.
                    obj = tkn;
                    LorlaRel.RTL.__Global.FreeObject(ref obj);
                    tkn = (DRAROVEL_Tokenizer)obj;
                }
                Result = dim;
                return Result;
            }
            // A posList holds one flat list of values, so the dimension cannot be guessed from the
            // text and must come from elsewhere.
            child = node.ChildNodes.FindNode("posList");
            if (child != null)
            {
                dim = 2;
                // Priority order: the element's srsDimension attribute, then ctx.gdim when
                // positive, then 2.
                if (child.HasAttribute(@"srsDimension"))
                {
                    dim = LorlaRel.RTL.__Global.VarToInt32(
                        child[@"srsDimension"]
                    );
                }
                else
                {
                    if (ctx.gdim > 0)
                    {
                        dim = ctx.gdim;
                    }
                }
                text = child.Text;
                tkn = new DRAROVEL_Tokenizer();
                try
                {
                    tkn.Execute(text, new char[] { ' ', ',' });
                    idx = 0;
                    // The stride is clamped to the range 2 to 4, and the branches below read
                    // exactly that many values. A declared srsDimension of 5 is therefore read 4
                    // values per point and a declared 1 as 2, but the method returns the declared
                    // number.
                    while (idx + Math.Max(2, Math.Min(dim, 4)) <= tkn.Result.Count)
                    {
                        x = LorlaRel.RTL.__Global.DotStrToFloat(
                            tkn.Result[idx]
                        );
                        idx = idx + 1;
                        y = LorlaRel.RTL.__Global.DotStrToFloat(
                            tkn.Result[idx]
                        );
                        idx = idx +
                            1;
                        if (dim > 2)
                        {
                            z = LorlaRel.RTL.__Global.DotStrToFloat(
                                tkn.Result[idx]
                            );
                            idx = idx + 1;
                        }
                        else
                        {
                            z = 0;
                        }
                        if (dim > 3)
                        {
                            m = LorlaRel.RTL.__Global.DotStrToFloat(
                                tkn.Result[idx]
                            );
                            idx = idx + 1;
                        }
                        else
                        {
                            m = 0;
                        }
                        if (dim > 2)
                        {
                            shape.AddPoint3D(__Global.GisPoint3D(x, y, z, m));
                        }
                        else
                        {
                            shape.AddPoint(__Global.GisPoint(x, y));
                        }
                    }
                }
                finally
                {
                    obj = tkn;
                    LorlaRel.RTL.__Global.FreeObject(ref obj);
                    tkn = (DRAROVEL_Tokenizer)obj;
                }
                Result = dim;
                return Result;
            }
            // Each pos child carries one point; all of them are read in document order.
            found = false;
            last = node.ChildNodes.Count - 1;
            for (idx = 0; idx <= last; idx++)
            {
                child = node.ChildNodes[idx];
                if (child.LocalName != @"pos")
                {
                    continue;
                }
                text = child.Text;
                tkn = new DRAROVEL_Tokenizer();
                try
                {
                    tkn.Execute(text, new char[] { ' ', ',' });
                    // Three or more values make a 3D point with optional M, and the dimension is
                    // the count capped at 4. Exactly two make a 2D point. Fewer add no point but
                    // still count as found.
                    if (tkn.Result.Count > 2)
                    {
                        x = LorlaRel.RTL.__Global.DotStrToFloat(
                            tkn.Result[0]
                        );
                        y = LorlaRel.RTL.__Global.DotStrToFloat(
                            tkn.Result[1]
                        );
                        z = LorlaRel.RTL.__Global.DotStrToFloat(
                            tkn.Result[2]
                        );
                        if (tkn.Result.Count > 3)
                        {
                            m = LorlaRel.RTL.__Global.DotStrToFloat(
                                tkn.Result[3]
                            );
                        }
                        else
                        {
                            m = 0;
                        }
                        shape.AddPoint3D(__Global.GisPoint3D(x, y, z, m));
                        dim = LorlaRel.RTL.__Global.Min(
                            tkn.Result.Count,
                            4
                        );
                    }
                    else if (tkn.Result.Count > 1)
                    {
                        x = LorlaRel.RTL.__Global.DotStrToFloat(
                            tkn.Result[0]
                        );
                        y = LorlaRel.RTL.__Global.DotStrToFloat(
                            tkn.Result[1]
                        );
                        shape.AddPoint(__Global.GisPoint(x, y));
                        dim = 2;
                    }
                    found = true;
                }
                finally
                {
                    obj = tkn;
                    LorlaRel.RTL.__Global.FreeObject(ref obj);
                    tkn = (DRAROVEL_Tokenizer)obj;
                }
                // The returned dimension is the one from the last pos child read.
                Result = dim;
            }
            if (found)
            {
                return Result;
            }
            // Only reached when there are no pos children; reads each coord child through its X, Y
            // and optional Z elements.
            last = node.ChildNodes.Count - 1;
            for (idx = 0; idx <= last; idx++)
            {
                child = node.ChildNodes[idx];
                if (child.LocalName != @"coord")
                {
                    continue;
                }
                xNode = child.ChildNodes.FindNode(
                    new string('X', 1)
                );
                yNode = child.ChildNodes.FindNode(
                    new string('Y', 1)
                );
                zNode = child.ChildNodes.FindNode(
                    new string('Z', 1)
                );
                // A coord without both X and Y is skipped and leaves the dimension unchanged.
                if (xNode != null && yNode != null)
                {
                    x = LorlaRel.RTL.__Global.DotStrToFloat(
                        xNode.Text
                    );
                    y = LorlaRel.RTL.__Global.DotStrToFloat(
                        yNode.Text
                    );
                    if (zNode != null)
                    {
                        z = LorlaRel.RTL.__Global.DotStrToFloat(
                            zNode.Text
                        );
                        shape.AddPoint3D(__Global.GisPoint3D(x, y, z));
                        dim = 3;
                    }
                    else
                    {
                        shape.AddPoint(__Global.GisPoint(x, y));
                        dim = 2;
                    }
                }
            }
            // The dimension reflects the last coord that was read, or 0 if none had both X and Y.
            Result = dim;
            return Result;
        }

        /// <summary>
        /// Replaces the shape's first three points with a stroked arc through them, using the
        /// center, radius and start and stop angles that GisArcFrom3Points returns.
        /// </summary>
        internal static void StrokeArcFrom3Points(ref DRAROVEL_GeometryFactory.DimensionReaderState ctx, DRAROVEL_Shape shape)
        {
            double radius, startAngle, stopAngle;
            DRAROVEL_Point center;
            radius = 0;
            startAngle = 0;
            stopAngle = 0;
            center = new DRAROVEL_Point();
            // Part 0 must hold at least three points. When the call returns false, the shape keeps
            // its three points unchanged.
            if (GisArcFrom3Points(
                    shape.GetPoint(0, 0),
                    shape.GetPoint(0, 1),
                    shape.GetPoint(0, 2),
                    ref center,
                    ref radius,
                    ref startAngle,
                    ref stopAngle
                ))
            {
                // Reset comes before stroking, so the arc points replace the input points instead
                // of being appended to them.
                shape.Reset();
                shape.StrokeArc(
                    __Global.GisPoint3DFrom2D(center),
                    radius,
                    radius,
                    startAngle,
                    stopAngle,
                    0,
                    45
                );
            }
        }

        /// <summary>
        /// Replaces a two-point envelope, given as the lower and then the upper corner in part 0,
        /// with a closed five-point ring in a new part.
        /// </summary>
        internal static void EnvelopeToPolygon(ref DRAROVEL_GeometryFactory.DimensionReaderState ctx, DRAROVEL_Shape shape)
        {
            DRAROVEL_Point3D lower, upper;
            // Both corners are read before Reset, which would otherwise discard them.
            lower = shape.GetPoint3D(0, 0);
            upper = shape.GetPoint3D(0, 1);
            shape.Reset();
            shape.AddPart();
            // The corners run from the lower corner in order and end back at the start. For
            // example, lower (0,0) and upper (10,5) give (0,0), (10,0), (10,5), (0,5), (0,0).
            shape.AddPoint3D(__Global.GisPoint3D(lower.X, lower.Y, lower.Z));
            shape.AddPoint3D(__Global.GisPoint3D(upper.X, lower.Y, lower.Z));
            // Only this corner takes the upper Z; the other four use lower.Z.
            shape.AddPoint3D(__Global.GisPoint3D(upper.X, upper.Y, upper.Z));
            shape.AddPoint3D(__Global.GisPoint3D(lower.X, upper.Y, lower.Z));
            shape.AddPoint3D(__Global.GisPoint3D(lower.X, lower.Y, lower.Z));
        }

        /// <summary>
        /// Maps a value count to a dimension type: 2 gives XY, 3 gives XYZ, 4 gives XYZM.
        /// </summary>
        internal static DRAROVEL_DimensionType DimensionFromCount(
            ref DRAROVEL_GeometryFactory.DimensionReaderState ctx,
            int count
        )
        {
            switch (count)
            {
                case 2:
                    return DRAROVEL_DimensionType.XY;
                case 3:
                    return DRAROVEL_DimensionType.XYZ;
                case 4:
                    return DRAROVEL_DimensionType.XYZM;
                // Any other count falls back to XY, unlike GetJsonDimension, which returns
                // Unknown.
                default:
                    return DRAROVEL_DimensionType.XY;
            }
        }

        /// <summary>
        /// Copies all points of the source shape into the target's last existing part, locking the
        /// target's extent until the copy is finished.
        /// </summary>
        internal static void AppendShapeParts(
            ref DRAROVEL_GeometryFactory.DimensionReaderState ctx,
            DRAROVEL_Shape target,
            DRAROVEL_Shape source
        )
        {
            // A null source adds nothing and leaves the target unlocked.
            if (source==null)
            {
                return;
            }
            target.Lock(DRAROVEL_Lock.Extent);
            try
            {
                int lastPart = source.GetNumParts() - 1;
                for (int part = 0; part <= lastPart; part++)
                {
                    // No new part is added in the target, so each source part's type overwrites
                    // the same last part. The final type is the last source part's type, and two
                    // source parts of 3 and 4 points add 7 points to that one part. The target
                    // must already have at least one part.
                    target.SetPartType(target.GetNumParts() - 1, source.GetPartType(part));
                    int lastPoint = source.GetPartSize(part) - 1;
                    for (int pt = 0; pt <= lastPoint; pt++)
                    {
                        // Points are copied as 3D points with all their fields, whatever the
                        // target's dimension.
                        target.AddPoint3D(source.GetPoint3D(part, pt));
                    }
                }
            }
            finally
            {
                target.Unlock();
            }
        }

        #endregion
    }
}
