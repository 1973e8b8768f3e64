/*
 * Manages the byte buffers that hold a shape's geometry and derives labels, visibility and
 * distances from them. mapToBuffer aims the parts, part-types, points, Z and M buffers at offsets
 * in one record; makeUnmapped then gives them capacities of their own through copyMappedBuffers,
 * and ensureCapacity grows them before writes. The extent setters keep the bounding box in the
 * first 32 bytes of the parts buffer, widen the layer's extent and update its index, while
 * setModified passes change flags to the layer. getLabel dispatches to a placeholder parser or
 * GisExpandLabel, and distanceToGreatCircleSegment projects a point onto a great-circle segment.
 */
using System;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// Abstract class for all shapes.
    /// </summary>
    public abstract partial class DRAROVEL_Shape : DRAROVEL_ShapeAbstract
    {
        /// <summary>
        /// Builds the geometry buffers on _buffer.Memory at offsets from _buffer.Position and reads
        /// the Z and M ranges from it. The record starts with 32 bytes of extent and an Int32 at
        /// byte 32 used as the part count n. Part indexes take 4*(n+1) bytes from byte 36,
        /// MultiPatch part types take 4*n more, and then come 16 bytes per point. Shape types not
        /// listed in the switch change nothing.
        /// </summary>
        internal void mapToBuffer(DRAROVEL_Bytes _buffer)
        {
            DRAROVEL_Shape shape = this;
            int mOffset, typesSize;
            switch (shape.ShapeType)
            {
                case DRAROVEL_ShapeType.MultiPatch:
                case DRAROVEL_ShapeType.Polygon:
                case DRAROVEL_ShapeType.Arc:
                    // FParts is set first because every later offset reads the part count from its
                    // byte 32.
                    FParts = new DRAROVEL_Bytes(_buffer.Memory, _buffer.Position);
                    if (shape.ShapeType == DRAROVEL_ShapeType.MultiPatch)
                    {
                        // Part types are 4 bytes each, one per part, and sit right after the part
                        // index table.
                        typesSize = 4 * FParts.ReadInt32(32);
                        FPartTypes = new DRAROVEL_Bytes(_buffer.Memory, _buffer.Position + 36 + 4 * (FParts.ReadInt32(32) + 1));
                    }
                    else
                    {
                        typesSize = 0;
                        FPartTypes = null;
                    }
                    // Worked example: with 2 parts and no part types, points begin at 36 + 4*3 =
                    // 48 bytes past Position.
                    FPoints = new DRAROVEL_Bytes(_buffer.Memory, _buffer.Position + 36 + 4 * (FParts.ReadInt32(32) + 1) + typesSize);
                    if (FDimension == DRAROVEL_DimensionType.XYZ || FDimension == DRAROVEL_DimensionType.XYZM)
                    {
                        // Each Z block holds the Z minimum and maximum (16 bytes) before the
                        // values. With 10 points starting at offset 48, the minimum is read at
                        // 208, the maximum at 216, and the values start at 224.
                        FPointsZ = new DRAROVEL_Bytes(_buffer.Memory, _buffer.Position + 36 + 4 * (FParts.ReadInt32(32) + 1) + typesSize + 16 * (GetNumPoints() + 1));
                        FPointsZMin = _buffer.ReadDouble(_buffer.Position + 36 + 4 * (FParts.ReadInt32(32) + 1) + typesSize + 16 * GetNumPoints());
                        FPointsZMax = _buffer.ReadDouble(_buffer.Position + 36 + 4 * (FParts.ReadInt32(32) + 1) + typesSize + 16 * GetNumPoints() + 8);
                        // mOffset is the size of the whole Z block: 8 bytes per value plus the
                        // 16-byte range. For 10 points it is 8*11+8 = 96, so the M block starts 96
                        // bytes later than it would without Z.
                        mOffset = 8 * (GetNumPoints() + 1) + 8;
                    }
                    else
                    {
                        FPointsZ = null;
                        mOffset = 0;
                    }
                    if (FDimension == DRAROVEL_DimensionType.XYM || FDimension == DRAROVEL_DimensionType.XYZM)
                    {
                        // The M block has the same layout as the Z block, range first and values
                        // after. With 10 points and Z present, its range is at 48+160+96 = 304 and
                        // its values start at 320.
                        FPointsM = new DRAROVEL_Bytes(_buffer.Memory, _buffer.Position + 36 + 4 * (FParts.ReadInt32(32) + 1) + typesSize + 16 * (GetNumPoints() + 1) + mOffset);
                        FPointsMMin = _buffer.ReadDouble(_buffer.Position + 36 + 4 * (FParts.ReadInt32(32) + 1) + typesSize + 16 * GetNumPoints() + mOffset);
                        FPointsMMax = _buffer.ReadDouble(_buffer.Position + 36 + 4 * (FParts.ReadInt32(32) + 1) + typesSize + 16 * GetNumPoints() + mOffset + 8);
                    }
                    else
                        FPointsM = null;
                    break;
                case DRAROVEL_ShapeType.Point:
                    // A single point has no part table. Its coordinates are read from FPoints
                    // alone, which is why copyMappedBuffers adds the Z and M sizes to FPoints for
                    // a DRAROVEL_ShapePoint.
                    FParts = null;
                    FPoints = new DRAROVEL_Bytes(_buffer.Memory, _buffer.Position);
                    break;
                case DRAROVEL_ShapeType.MultiPoint:
                    // A MultiPoint keeps the 36-byte header but has no part index table, so its
                    // points start at byte 36.
                    FParts = new DRAROVEL_Bytes(_buffer.Memory, _buffer.Position);
                    FPoints = new DRAROVEL_Bytes(_buffer.Memory, _buffer.Position + 36);
                    if (FDimension == DRAROVEL_DimensionType.XYZ || FDimension == DRAROVEL_DimensionType.XYZM)
                    {
                        // Same Z and M block layout as above, measured from byte 36 instead of
                        // from after the part tables.
                        FPointsZ = new DRAROVEL_Bytes(_buffer.Memory, _buffer.Position + 36 + 16 * (GetNumPoints() + 1));
                        FPointsZMin = _buffer.ReadDouble(_buffer.Position + 36 + 16 * GetNumPoints());
                        FPointsZMax = _buffer.ReadDouble(_buffer.Position + 36 + 16 * GetNumPoints() + 8);
                        mOffset = 8 * (GetNumPoints() + 1) + 8;
                    }
                    else
                    {
                        FPointsZ = null;
                        mOffset = 0;
                    }
                    if (FDimension == DRAROVEL_DimensionType.XYM || FDimension == DRAROVEL_DimensionType.XYZM)
                    {
                        FPointsM = new DRAROVEL_Bytes(_buffer.Memory, _buffer.Position + 36 + 16 * (GetNumPoints() + 1) + mOffset);
                        FPointsMMin = _buffer.ReadDouble(_buffer.Position + 36 + 16 * GetNumPoints() + mOffset);
                        FPointsMMax = _buffer.ReadDouble(_buffer.Position + 36 + 16 * GetNumPoints() + mOffset + 8);
                    }
                    else
                        FPointsM = null;
                    break;
            }
        }

        /// <summary>
        /// Gives each buffer that is set its own capacity with slack beyond the used size, through
        /// Recreate(0, size, capacity). Capacity is the size rounded up to the next multiple of 64
        /// for part buffers, or 256 for point buffers, so it is always strictly above size. If that
        /// leaves too little slack, one more block is added.
        /// </summary>
        internal void copyMappedBuffers()
        {
            DRAROVEL_Shape shape = this;
            // An empty shape returns at once and keeps its current buffers.
            if (shape.IsEmpty)
                return;
            int size, capacity;
            if (FParts != null)
            {
                size = shape.PartsSize;
                // Example: a 60-byte part table rounds up to 64, which leaves only 4 spare bytes,
                // so it gets 128. A 100-byte table gets 128 directly.
                capacity = (size / 64 + 1) * 64;
                if (capacity - size <= 4)
                    capacity += 64;
                FParts.Recreate(0, size, capacity);
            }
            if (FPartTypes != null)
            {
                size = shape.PartTypesSize;
                capacity = (size / 64 + 1) * 64;
                if (capacity - size <= 4)
                    capacity += 64;
                FPartTypes.Recreate(0, size, capacity);
            }
            // Point buffers use 256-byte blocks and a 32-byte slack threshold, against 64 and 4
            // for part buffers.
            size = shape.PointsSize;
            if (size != 0)
            {
                // For a point shape, the Z and M values live in FPoints, so their sizes are added
                // to its copy.
                if (this is DRAROVEL_ShapePoint)
                {
                    if (FDimension == DRAROVEL_DimensionType.XYZ || FDimension == DRAROVEL_DimensionType.XYZM)
                        size += shape.PointsZSize;
                    if (FDimension == DRAROVEL_DimensionType.XYM || FDimension == DRAROVEL_DimensionType.XYZM)
                        size += shape.PointsMSize;
                }
                // Example: 240 bytes of points round up to 256 but leave only 16 spare bytes,
                // which is not more than 32, so capacity becomes 512.
                capacity = (size / 256 + 1) * 256;
                if (capacity - size <= 32)
                    capacity += 256;
                FPoints.Recreate(0, size, capacity);
            }
            // Z and M buffers are recreated only when the dimension includes them and they are
            // set. A zero size leaves the buffer as it is.
            if (FPointsZ != null && (FDimension == DRAROVEL_DimensionType.XYZ || FDimension == DRAROVEL_DimensionType.XYZM))
            {
                size = shape.PointsZSize;
                if (size != 0)
                {
                    capacity = (size / 256 + 1) * 256;
                    if (capacity - size <= 8)
                        capacity += 256;
                    FPointsZ.Recreate(0, size, capacity);
                }
            }
            if (FPointsM != null && (FDimension == DRAROVEL_DimensionType.XYM || FDimension == DRAROVEL_DimensionType.XYZM))
            {
                size = shape.PointsMSize;
                if (size != 0)
                {
                    capacity = (size / 256 + 1) * 256;
                    if (capacity - size <= 8)
                        capacity += 256;
                    FPointsM.Recreate(0, size, capacity);
                }
            }
        }

        /// <summary>
        /// FIsMapped is cleared only after copyMappedBuffers has run. An empty mapped shape keeps
        /// its flag set.
        /// </summary>
        internal void makeUnmapped()
        {
            DRAROVEL_Shape shape = this;
            if (shape.IsMapped && !shape.IsEmpty)
            {
                shape.copyMappedBuffers();
                FIsMapped = false;
            }
        }

        /// <summary>
        /// Makes sure each buffer the shape needs exists and has room for one more entry before it
        /// is written. Usable capacity is taken as Memory.Length - 1. When that is not positive,
        /// the buffer is replaced by a new DRAROVEL_Bytes(64) for parts or DRAROVEL_Bytes(256) for
        /// points, Z and M. When the spare room is at most the reserve, the buffer grows to 1.5
        /// times its capacity, but never below that initial size.
        /// </summary>
        internal void ensureCapacity()
        {
            DRAROVEL_Shape shape = this;
            int size, capacity;
            if (FParts != null)
            {
                size = shape.PartsSize;
                capacity = (FParts.Memory == null ? 0 : FParts.Memory.Length) - 1;
                if (capacity > 0)
                {
                    // Example: a 65-byte parts buffer has capacity 64. At 60 bytes used, the spare
                    // 4 bytes trigger ReallocMem(Math.Max(64, 96)), which is 96.
                    if (capacity - size <= 4)
                        FParts.ReallocMem(Math.Max(64, capacity * 3 / 2));
                }
                else
                    FParts = new DRAROVEL_Bytes(64);
            }
            else
                FParts = new DRAROVEL_Bytes(64);
            // Part types are kept only for MultiPatch; for other types FPartTypes is left as it
            // is.
            if (shape.ShapeType == DRAROVEL_ShapeType.MultiPatch)
                if (FPartTypes != null)
                {
                    size = shape.PartTypesSize;
                    capacity = (FPartTypes.Memory == null ? 0 : FPartTypes.Memory.Length) - 1;
                    if (capacity > 0)
                    {
                        if (capacity - size <= 4)
                            FPartTypes.ReallocMem(Math.Max(64, capacity * 3 / 2));
                    }
                    else
                        FPartTypes = new DRAROVEL_Bytes(64);
                }
                else
                    FPartTypes = new DRAROVEL_Bytes(64);
            if (FPoints != null)
            {
                size = shape.PointsSize;
                capacity = (FPoints.Memory == null ? 0 : FPoints.Memory.Length) - 1;
                if (capacity > 0)
                {
                    // The reserve is one XY pair (16 bytes). A point shape stores Z and M in the
                    // same buffer, so each adds 8, giving 32 for XYZM.
                    int reserve = 16;
                    if (shape.ShapeType == DRAROVEL_ShapeType.Point)
                    {
                        if (FDimension == DRAROVEL_DimensionType.XYZ || FDimension == DRAROVEL_DimensionType.XYZM)
                            reserve += 8;
                        if (FDimension == DRAROVEL_DimensionType.XYM || FDimension == DRAROVEL_DimensionType.XYZM)
                            reserve += 8;
                    }
                    if (capacity - size <= reserve)
                        FPoints.ReallocMem(Math.Max(256, capacity * 3 / 2));
                }
                else
                    FPoints = new DRAROVEL_Bytes(256);
            }
            else
                FPoints = new DRAROVEL_Bytes(256);
            // Z and M buffers are created or grown only when the dimension includes them, with an
            // 8-byte reserve for one value.
            if (FDimension == DRAROVEL_DimensionType.XYZ || FDimension == DRAROVEL_DimensionType.XYZM)
            {
                if (FPointsZ != null)
                {
                    size = shape.PointsZSize;
                    capacity = (FPointsZ.Memory == null ? 0 : FPointsZ.Memory.Length) - 1;
                    if (capacity > 0)
                    {
                        if (capacity - size <= 8)
                            FPointsZ.ReallocMem(Math.Max(256, capacity * 3 / 2));
                    }
                    else
                        FPointsZ = new DRAROVEL_Bytes(256);
                }
                else
                    FPointsZ = new DRAROVEL_Bytes(256);
            }
            if (FDimension == DRAROVEL_DimensionType.XYM || FDimension == DRAROVEL_DimensionType.XYZM)
            {
                if (FPointsM != null)
                {
                    size = shape.PointsMSize;
                    capacity = (FPointsM.Memory == null ? 0 : FPointsM.Memory.Length) - 1;
                    if (capacity > 0)
                    {
                        if (capacity - size <= 8)
                            FPointsM.ReallocMem(Math.Max(256, capacity * 3 / 2));
                    }
                    else
                        FPointsM = new DRAROVEL_Bytes(256);
                }
                else
                    FPointsM = new DRAROVEL_Bytes(256);
            }
        }

#region Modification

        /// <summary>
        /// Marks the shape as changed. The layer is marked too, but only if the shape belongs to a
        /// layer, its lock is below Internal and it is editable. The layer's geometry-change
        /// handler is called only when _geometryChanged is true and a handler is attached.
        /// </summary>
        internal void setModified(bool _geometryChanged)
        {
            DRAROVEL_Shape shape = this;
            // FLockChanged is set on every call, whether or not the layer is notified, and
            // FGeometryChanged is only ever set here, never cleared.
            FIsModified = true;
            FLockChanged = true;
            if (_geometryChanged)
                FGeometryChanged = true;
            if (shape.Layer != null && __Global.GisLockLessThan(FLock, DRAROVEL_Lock.Internal) && FIsEditable)
            {
                shape.Layer.FIsModified = true;
                if (_geometryChanged && shape.Layer.FOnShapeGeometryChange != null)
                    shape.Layer.FOnShapeGeometryChange(shape.Layer, new DRAROVEL_ShapeEventArgs(this));
            }
        }

        /// <summary>
        /// Widens the shape's extent, stored as XMin, YMin, XMax, YMax doubles at bytes 0, 8, 16
        /// and 24 of FParts, so that it covers _ptg. The first-point branch depends on
        /// GetNumPoints() returning 0, so the call has to come before the point is counted. The
        /// layer extent is then enlarged and the index updated; with no layer, only the shape's own
        /// extent changes.
        /// </summary>
        internal virtual void setExtentByPoint(DRAROVEL_Point _ptg)
        {
            DRAROVEL_Shape shape = this;
            DRAROVEL_Extent extent;
            if (GetNumPoints() == 0)
            {
                extent.XMin = _ptg.X;
                extent.YMin = _ptg.Y;
                extent.XMax = _ptg.X;
                extent.YMax = _ptg.Y;
                FParts.WriteDouble(0, extent.XMin);
                FParts.WriteDouble(8, extent.YMin);
                FParts.WriteDouble(16, extent.XMax);
                FParts.WriteDouble(24, extent.YMax);
            }
            else
            {
                extent.XMin = FParts.ReadDouble(0);
                extent.YMin = FParts.ReadDouble(8);
                extent.XMax = FParts.ReadDouble(16);
                extent.YMax = FParts.ReadDouble(24);
                // Min and max are tested with else-if: when the stored minimum is not above the
                // maximum, a value below the minimum cannot also exceed the maximum. Example: with
                // an X extent of 2..5, a point at X 7 rewrites only XMax at byte 16.
                if (_ptg.X < extent.XMin)
                {
                    extent.XMin = _ptg.X;
                    FParts.WriteDouble(0, extent.XMin);
                }
                else if (_ptg.X > extent.XMax)
                {
                    extent.XMax = _ptg.X;
                    FParts.WriteDouble(16, extent.XMax);
                }
                if (_ptg.Y < extent.YMin)
                {
                    extent.YMin = _ptg.Y;
                    FParts.WriteDouble(8, extent.YMin);
                }
                else if (_ptg.Y > extent.YMax)
                {
                    extent.YMax = _ptg.Y;
                    FParts.WriteDouble(24, extent.YMax);
                }
            }
            if (shape.Layer == null)
                return;
            shape.Layer.Extent = __Global.GisMaxExtent(shape.Layer.Extent, extent);
            shape.UpdateIndex();
        }

        /// <summary>
        /// Works like setExtentByPoint and also keeps the Z range in FPointsZMin/FPointsZMax and
        /// the M range in FPointsMMin/FPointsMMax. The layer's 3D extent is grown with an extent
        /// built from the 2D box and these two ranges.
        /// </summary>
        internal virtual void setExtentByPoint3D(DRAROVEL_Point3D _ptg)
        {
            DRAROVEL_Shape shape = this;
            DRAROVEL_Extent extent;
            if (GetNumPoints() == 0)
            {
                extent.XMin = _ptg.X;
                extent.YMin = _ptg.Y;
                extent.XMax = _ptg.X;
                extent.YMax = _ptg.Y;
                FParts.WriteDouble(0, extent.XMin);
                FParts.WriteDouble(8, extent.YMin);
                FParts.WriteDouble(16, extent.XMax);
                FParts.WriteDouble(24, extent.YMax);
                FPointsZMin = _ptg.Z;
                FPointsZMax = _ptg.Z;
                // A NaN M on the first point sets the M range to 0..0. On later points, a NaN M
                // leaves the range unchanged.
                if (!LorlaRel.RTL.__Global.IsNan(_ptg.M))
                {
                    FPointsMMin = _ptg.M;
                    FPointsMMax = _ptg.M;
                }
                else
                {
                    FPointsMMin = 0;
                    FPointsMMax = 0;
                }
            }
            else
            {
                extent.XMin = FParts.ReadDouble(0);
                extent.YMin = FParts.ReadDouble(8);
                extent.XMax = FParts.ReadDouble(16);
                extent.YMax = FParts.ReadDouble(24);
                if (_ptg.X < extent.XMin)
                {
                    extent.XMin = _ptg.X;
                    FParts.WriteDouble(0, extent.XMin);
                }
                else if (_ptg.X > extent.XMax)
                {
                    extent.XMax = _ptg.X;
                    FParts.WriteDouble(16, extent.XMax);
                }
                if (_ptg.Y < extent.YMin)
                {
                    extent.YMin = _ptg.Y;
                    FParts.WriteDouble(8, extent.YMin);
                }
                else if (_ptg.Y > extent.YMax)
                {
                    extent.YMax = _ptg.Y;
                    FParts.WriteDouble(24, extent.YMax);
                }
                if (_ptg.Z < FPointsZMin)
                    FPointsZMin = _ptg.Z;
                else if (_ptg.Z > FPointsZMax)
                    FPointsZMax = _ptg.Z;
                if (!LorlaRel.RTL.__Global.IsNan(_ptg.M))
                {
                    if (_ptg.M < FPointsMMin)
                        FPointsMMin = _ptg.M;
                    else if (_ptg.M > FPointsMMax)
                        FPointsMMax = _ptg.M;
                }
            }
            if (shape.Layer == null)
                return;
            // The 3D extent takes the current Z and M ranges, including the 0..0 M range left when
            // the first M was NaN.
            DRAROVEL_Extent3D extent3D = __Global.GisExtent3D(extent.XMin, extent.YMin, FPointsZMin, FPointsMMin, extent.XMax, extent.YMax, FPointsZMax, FPointsMMax);
            shape.Layer.Extent3D = __Global.GisMaxExtent3D(shape.Layer.Extent3D, extent3D);
            shape.UpdateIndex();
        }

#endregion  // Modification

#region Rendering

        /// <summary>
        /// Returns null here. getVisiblePart and getCanvasPart pass this result on when the shape
        /// is not fully inside the extent.
        /// </summary>
        internal virtual DRAROVEL_Shape getIntersectInternal(DRAROVEL_Extent _extent, bool _lockInternal2)
        {
            DRAROVEL_Shape result = null;
            return result;
        }

        /// <summary>
        /// The 3D counterpart also returns null here.
        /// </summary>
        internal virtual DRAROVEL_Shape getIntersectInternal3D(DRAROVEL_Extent _extent, bool _lockInternal2)
        {
            DRAROVEL_Shape result = null;
            return result;
        }

        /// <summary>
        /// State of getLabelFromFormat: the shape, the text built so far, and the format and field
        /// name of the "&lt;fmt:name&gt;" placeholder being read.
        /// </summary>
        internal struct LabelFormatState
        {
            internal DRAROVEL_Shape shape;
            internal System.Text.StringBuilder res, fmt, lname;
        }

        /// <summary>
        /// Appends the value of the placeholder's field, formatted with its format (RTL Format)
        /// when one is given; a null or empty value appends nothing.
        /// </summary>
        internal static void appendFormattedField(ref LabelFormatState state)
        {
            // The field is looked up by the name collected in lname; the caller clears fmt and
            // lname after each placeholder.
            object value = state.shape.GetFieldEx(state.lname.ToString());
            if (LorlaRel.RTL.__Global.VarIsNull(value) || LorlaRel.RTL.__Global.VarIsEmpty(value))
                return;
            if (state.fmt.Length == 0)
                state.res.Append(LorlaRel.RTL.__Global.VarToString(value));
            else
                state.res.Append(LorlaRel.RTL.__Global.Format(state.fmt.ToString(), value));
        }

        /// <summary>
        /// Builds label text from a template. A template that does not start with ':' is treated as
        /// a field name, and its value alone is returned. After ':', a backslash escapes the next
        /// character, and "\n" or "\r" becomes &lt;BR&gt;. "&lt;fmt:name&gt;" inserts a formatted
        /// field through appendFormattedField.
        /// </summary>
        internal string getLabelFromFormat()
        {
            DRAROVEL_Shape shape = this;
            LabelFormatState state;
            string format;
            int index;
            char ch;
            int mode;
            object value;
            bool done = false;
            state = default(LabelFormatState);
            state.shape = this;
            string result = "";
            DRAROVEL_ParamsLabel labels = shape.Params.Labels;
            // An empty label Value falls back to the label Field as the template. A non-empty
            // Value that does not start with ':' is returned unchanged, with no field lookup.
            if (LorlaRel.RTL.__Global.IsStringEmpty(labels.Value))
                format = labels.Field;
            else
            {
                format = labels.Value;
                if (LorlaRel.RTL.__Global.Copy(format, 0, 1) != new string(':', 1))
                {
                    result = format;
                    return result;
                }
            }
            // mode drives a character state machine: 0 is the first character, 1 plain text, 2
            // after a backslash, 3 inside '<' reading the format, and 4 after ':' reading the
            // field name.
            mode = 0;
            state.fmt = new System.Text.StringBuilder();
            state.lname = new System.Text.StringBuilder();
            state.res = new System.Text.StringBuilder();
            try
            {
                // last is raised by one so the loop ends after the character at
                // StringLast(format). When StringLast returns a value below 0, nothing is read and
                // the result is empty.
                int last = LorlaRel.RTL.__Global.StringLast(format);
                index = 0;
                if (index <= last)
                {
                    last++;
                    do
                    {
                        ch = format[index];
                        switch (mode)
                        {
                            case 0:
                                {
                                    // Without a leading ':', the whole template is a field name.
                                    // Its value becomes the result, or nothing for a null or empty
                                    // value, and done stops the loop after this character.
                                    if (ch == ':')
                                        mode = 1;
                                    else
                                    {
                                        value = GetFieldEx(format);
                                        if (LorlaRel.RTL.__Global.VarIsNull(value))
                                            state.res.Length = 0;
                                        else if (LorlaRel.RTL.__Global.VarIsEmpty(value))
                                            state.res.Length = 0;
                                        else
                                        {
                                            state.res.Length = 0;
                                            state.res.Append(LorlaRel.RTL.__Global.VarToString(value));
                                        }
                                        done = true;
                                    }
                                    break;
                                }
                            case 1:
                                {
                                    switch (ch)
                                    {
                                        case '\\': mode = 2;
                                            break;
                                        case '<': mode = 3;
                                            break;
                                        // Worked example: ':Area <%.2f:AREA> m' appends 'Area ',
                                        // collects '%.2f' in fmt and 'AREA' in lname, appends the
                                        // formatted field at '>', and then appends ' m'.
                                        default: state.res.Append(ch);
                                            break;
                                    }
                                    break;
                                }
                            case 2:
                                {
                                    // Compares with the letter n and with a carriage-return
                                    // character. Anything else after a backslash is appended
                                    // literally, including '<' or another backslash.
                                    if (ch == 'n' || ch == '\r')
                                    {
                                        state.res.Append('<');
                                        state.res.Append('B');
                                        state.res.Append('R');
                                        state.res.Append('>');
                                    }
                                    else
                                        state.res.Append(ch);
                                    mode = 1;
                                    break;
                                }
                            case 3:
                                {
                                    switch (ch)
                                    {
                                        case ':': mode = 4;
                                            break;
                                        // A '>' before any ':' returns to plain text without
                                        // appending anything.
                                        case '>': mode = 1;
                                            break;
                                        default: state.fmt.Append(ch);
                                            break;
                                    }
                                    break;
                                }
                            case 4:
                                {
                                    switch (ch)
                                    {
                                        // Spaces in the field name are dropped, so '<%d: NAME>'
                                        // looks up 'NAME'.
                                        case ' ':break;
                                        case '>':
                                            {
                                                // fmt and lname are cleared after each placeholder
                                                // so the next one starts empty.
                                                appendFormattedField(ref state);
                                                state.fmt.Length = 0;
                                                state.lname.Length = 0;
                                                mode = 1;
                                                break;
                                            }
                                        default: state.lname.Append(ch);
                                            break;
                                    }
                                    break;
                                }
                        }
                        index++;
                    }
                    while (!done && index != last);
                }
            }
            finally
            {
                // The result is read before the builders are released. Text from a placeholder
                // still open at the end of the template is not added.
                result = state.res.ToString();
                object obj = state.fmt;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
                state.fmt = (System.Text.StringBuilder)obj;
                obj = state.lname;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
                state.lname = (System.Text.StringBuilder)obj;
                obj = state.res;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
                state.res = (System.Text.StringBuilder)obj;
            }
            return result;
        }

        /// <summary>
        /// Picks the label source: an empty Value, or one starting with ':', goes to
        /// getLabelFromFormat; anything else goes to GisExpandLabel with this shape.
        /// </summary>
        internal string getLabel()
        {
            DRAROVEL_Shape shape = this;
            string value;
            string result = "";
            DRAROVEL_ParamsLabel labels = shape.Params.Labels;
            
            if (LorlaRel.RTL.__Global.IsStringEmpty(labels.Value))
            {
                result = shape.getLabelFromFormat();
                return result;
            }
            value = labels.Value;
            if (LorlaRel.RTL.__Global.Copy(value, 0, 1) == new string(':', 1))
            {
                result = shape.getLabelFromFormat();
                return result;
            }
            result = __Global.GisExpandLabel(value, this);
            return result;
        }

        /// <summary>
        /// Returns the part of the shape inside the viewer's extent, or null when there is no
        /// viewer. With _exact, VisibleExtent is used as is. Otherwise TemporaryVisibleExtent is
        /// used (VisibleExtent when GisIsNoWorld is true for it), widened on each side by the
        /// pixels for 1440 twips divided by Zoom. A shape fully inside is returned itself, so
        /// freeIfNotSelf frees only a distinct result.
        /// </summary>
        internal DRAROVEL_Shape getVisiblePart(bool _exact)
        {
            DRAROVEL_Shape shape = this;
            DRAROVEL_ViewerRef viewer;
            DRAROVEL_Extent extent;
            double margin;
            DRAROVEL_Shape result = null;
            viewer = shape.Viewer;
            if (viewer == null)
                return result;
            if (_exact)
                extent = viewer.Ref.VisibleExtent;
            else
            {
                margin = viewer.Ref.TwipsToPixels(1440) / viewer.Ref.Zoom;
                if (__Global.GisIsNoWorld(viewer.Ref.TemporaryVisibleExtent))
                    extent = viewer.Ref.VisibleExtent;
                else
                    extent = viewer.Ref.TemporaryVisibleExtent;
                extent.XMin = extent.XMin - margin;
                extent.YMin = extent.YMin - margin;
                extent.XMax = extent.XMax + margin;
                extent.YMax = extent.YMax + margin;
            }
            if (IsInsideExtent(extent, DRAROVEL_InsideType.Full))
                result = this;
            else
                result = getIntersectInternal(extent, true);
            return result;
        }

        /// <summary>
        /// Works like getVisiblePart, using the renderer's CanvasExtent with no margin. It reads
        /// Layer.Renderer, so a shape with a viewer needs a layer whose renderer is a
        /// DRAROVEL_RendererAbstract.
        /// </summary>
        internal DRAROVEL_Shape getCanvasPart()
        {
            DRAROVEL_Shape shape = this;
            DRAROVEL_ViewerRef viewer;
            DRAROVEL_Extent extent;
            DRAROVEL_Shape result = null;
            viewer = shape.Viewer;
            if (viewer == null)
                return result;
            extent = (shape.Layer.Renderer as DRAROVEL_RendererAbstract).CanvasExtent;
            if (IsInsideExtent(extent, DRAROVEL_InsideType.Full))
                result = this;
            else
                result = getIntersectInternal(extent, true);
            return result;
        }

        /// <summary>
        /// True when _ptg lies outside the visible extent, widened by the same margin as
        /// getVisiblePart unless _exact is set. Returns false when there is no viewer. Unlike
        /// getVisiblePart, it never uses TemporaryVisibleExtent.
        /// </summary>
        internal bool isPointOutsideVisible(DRAROVEL_Point _ptg, bool _exact)
        {
            DRAROVEL_Shape shape = this;
            DRAROVEL_ViewerRef viewer;
            DRAROVEL_Extent extent;
            double margin;
            bool result = false;
            viewer = shape.Viewer;
            if (viewer == null)
                return result;
            if (_exact)
                extent = viewer.Ref.VisibleExtent;
            else
            {
                margin = viewer.Ref.TwipsToPixels(1440) / viewer.Ref.Zoom;
                extent = viewer.Ref.VisibleExtent;
                extent.XMin = extent.XMin - margin;
                extent.YMin = extent.YMin - margin;
                extent.XMax = extent.XMax + margin;
                extent.YMax = extent.YMax + margin;
            }
            result = !__Global.GisIsPointInsideExtent(_ptg, extent);
            return result;
        }

        /// <summary>
        /// Uses a margin five times wider than getVisiblePart's, around CanvasExtent, and returns
        /// false without a viewer. Example: if 1440 twips give 96 pixels and Zoom is 2, the margin
        /// is 48, so the extent grows by 240 on each side.
        /// </summary>
        internal bool isPointOutsideCanvas(DRAROVEL_Point _ptg)
        {
            DRAROVEL_Shape shape = this;
            DRAROVEL_ViewerRef viewer;
            DRAROVEL_Extent extent;
            double margin;
            bool result = false;
            viewer = shape.Viewer;
            if (viewer == null)
                return result;
            margin = viewer.Ref.TwipsToPixels(1440) / viewer.Ref.Zoom;
            extent = (shape.Layer.Renderer as DRAROVEL_RendererAbstract).CanvasExtent;
            extent.XMin = extent.XMin - 5 * margin;
            extent.YMin = extent.YMin - 5 * margin;
            extent.XMax = extent.XMax + 5 * margin;
            extent.YMax = extent.YMax + 5 * margin;
            result = !__Global.GisIsPointInsideExtent(_ptg, extent);
            return result;
        }

        /// <summary>
        /// Frees a shape returned by getVisiblePart or getCanvasPart only when it is a separate
        /// object; null or this is left alone. The ref is assigned back from FreeObject.
        /// </summary>
        internal void freeIfNotSelf(ref DRAROVEL_Shape _shape)
        {
            if (_shape != null && _shape != this)
            {
                object obj = _shape;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
                _shape = (DRAROVEL_Shape)obj;
            }
        }

#endregion Rendering

#region Snapping

        /// <summary>
        /// Copies the editor's snapping-point brush and pen settings onto the canvas of the
        /// viewer's control renderer. Viewer must therefore be set, and ControlRenderer must be a
        /// DRAROVEL_RendererAbstract.
        /// </summary>
        internal void prepareSnappingStyle()
        {
            DRAROVEL_Shape shape = this;
            DRAROVEL_RendererAbstract renderer = shape.Viewer.Ref.ViewerParent.ControlRenderer() as DRAROVEL_RendererAbstract;
            IGIS_Editor editor = shape.Viewer.Ref.Editor;
            renderer.CanvasBrush.Style = editor.EditingPointsStyle.SnappingPoints.BrushStyle;
            renderer.CanvasBrush.Color = editor.EditingPointsStyle.SnappingPoints.BrushColor;
            renderer.CanvasPen.Style = editor.EditingPointsStyle.SnappingPoints.PenStyle;
            renderer.CanvasPen.Color = editor.EditingPointsStyle.SnappingPoints.PenColor;
            renderer.CanvasPen.Width = editor.EditingPointsStyle.SnappingPoints.PenWidth;
        }

#endregion Snapping

        /// <summary>
        /// Uses the viewer's coordinate system when there is a viewer, otherwise the layer's.
        /// convertFromWGS makes the same choice for the reverse conversion.
        /// </summary>
        internal DRAROVEL_Point convertToWGS(DRAROVEL_Point _ptg)
        {
            DRAROVEL_Shape shape = this;
            DRAROVEL_CSCoordinateSystem cs;
            if (shape.Viewer != null)
                cs = shape.Viewer.Ref.CS;
            else
                cs = shape.Layer.CS;
            DRAROVEL_Point result = cs.ToWGS(_ptg);
            return result;
        }

        internal DRAROVEL_Point convertFromWGS(DRAROVEL_Point _ptg)
        {
            DRAROVEL_Shape shape = this;
            DRAROVEL_CSCoordinateSystem cs;
            if (shape.Viewer != null)
                cs = shape.Viewer.Ref.CS;
            else
                cs = shape.Layer.CS;
            DRAROVEL_Point result = cs.FromWGS(_ptg);
            return result;
        }

        /// <summary>
        /// Great-circle distance in haversine form. The sines of half the latitude (Y) and half the
        /// longitude (X) differences are combined with the cosines of both latitudes, passed
        /// through Sqrt and ArcSin, and scaled by 12756274. Coordinates go straight into Sin and
        /// Cos, so they are expected in radians.
        /// </summary>
        internal double sphericalDistance(DRAROVEL_Point _ptg1, DRAROVEL_Point _ptg2)
        {
            double value;
            double halfDLat = (_ptg2.Y - _ptg1.Y) / 2.0;
            double halfDLon = (_ptg2.X - _ptg1.X) / 2.0;
            double sinLat = LorlaRel.RTL.__Global.Sin(halfDLat);
            double sinLon = LorlaRel.RTL.__Global.Sin(halfDLon);
            value = sinLat * sinLat + LorlaRel.RTL.__Global.Cos(_ptg1.Y) * LorlaRel.RTL.__Global.Cos(_ptg2.Y) * sinLon * sinLon;
            value = 12756274 * LorlaRel.RTL.__Global.ArcSin(LorlaRel.RTL.__Global.Sqrt(value));
            double result = value;
            return result;
        }

        /// <summary>
        /// Measures on the ellipsoid with EPSG code 7030 and on the sphere. The ellipsoid result is
        /// used unless it is negative or the sphere/ellipsoid ratio falls outside 0.9..1.1.
        /// Example: sphere 1000 and ellipsoid 1050 give a ratio of 0.952, so 1050 is returned; an
        /// ellipsoid result of 1200 gives 0.833, so 1000 is returned.
        /// </summary>
        internal double geodesicDistance(DRAROVEL_Point _ptg1, DRAROVEL_Point _ptg2)
        {
            DRAROVEL_Shape shape = this;
            DRAROVEL_CSEllipsoid ellipsoid = __Global.CSEllipsoidList().ByEPSG(7030);
            double ellipsoidDistance = ellipsoid.Distance(_ptg1, _ptg2);
            double sphereDistance = shape.sphericalDistance(_ptg1, _ptg2);
            // If the ellipsoid distance is 0 and the sphere distance is positive, the ratio is
            // infinite, which selects the sphere result. If both are 0, the ratio is NaN, which
            // fails every comparison, so 0 is returned.
            double ratio = sphereDistance / ellipsoidDistance;
            double result;
            if (ellipsoidDistance < 0 || ratio > 1.1 || ratio < 0.9)
                result = sphereDistance;
            else
                result = ellipsoidDistance;
            return result;
        }

        /// <summary>
        /// Segment ends of distanceToGreatCircleSegment; lrgx and lrgy tell which end (1 or 2) has
        /// the larger X and the larger Y.
        /// </summary>
        internal struct GreatCircleSegment
        {
            internal DRAROVEL_Point p1, p2;
            internal int lrgx, lrgy;

            internal DRAROVEL_Point EndWithLargerX() { return lrgx == 1 ? p1 : p2; }
            internal DRAROVEL_Point EndWithSmallerX() { return lrgx == 1 ? p2 : p1; }
            internal DRAROVEL_Point EndWithLargerY() { return lrgy == 1 ? p1 : p2; }
            internal DRAROVEL_Point EndWithSmallerY() { return lrgy == 1 ? p2 : p1; }
        }

        /// <summary>
        /// Finds the point on the great circle through _start and _end nearest to _ptg and returns
        /// its geodesicDistance; _nearest is set on every path. X is treated as longitude and Y as
        /// latitude, in radians. When _unbounded is false, the foot point is clamped to the segment
        /// by checking its X and Y against the ends' ranges, falling back to the nearer end.
        /// </summary>
        internal double distanceToGreatCircleSegment(DRAROVEL_Point _ptg, DRAROVEL_Point _start, DRAROVEL_Point _end, bool _unbounded, out DRAROVEL_Point _nearest)
        {
            DRAROVEL_Shape shape = this;
            GreatCircleSegment segment;
            DRAROVEL_Point ptg;
            double sinX1 = 0.0, cosX1 = 0.0, sinY1 = 0.0, cosY1 = 0.0, sinX2 = 0.0, cosX2 = 0.0, sinY2 = 0.0, cosY2 = 0.0;
            double tanY1, tanY2, cx, cy, cz, px, py, pz;
            DRAROVEL_Point pole = default(DRAROVEL_Point);
            double sinPX = 0.0, cosPX = 0.0, sinPY = 0.0, cosPY = 0.0, sinPoleX = 0.0, cosPoleX = 0.0, sinPoleY = 0.0, cosPoleY = 0.0;
            double tanPY, tanPoleY, dx, dy, dz;
            DRAROVEL_Point cross1 = default(DRAROVEL_Point), cross2 = default(DRAROVEL_Point);
            double distStart, distEnd;
            DRAROVEL_Point nearest;
            segment = default(GreatCircleSegment);
            ptg = _ptg;
            segment.p1 = _start;
            segment.p2 = _end;
            // Ties go to the second end: lrgx and lrgy are 1 only when p1 is strictly larger.
            if (segment.p1.X > segment.p2.X)
                segment.lrgx = 1;
            else
                segment.lrgx = 2;
            if (segment.p1.Y > segment.p2.Y)
                segment.lrgy = 1;
            else
                segment.lrgy = 2;
            LorlaRel.RTL.__Global.SinCos(segment.p1.X, ref sinX1, ref cosX1);
            LorlaRel.RTL.__Global.SinCos(segment.p1.Y, ref sinY1, ref cosY1);
            LorlaRel.RTL.__Global.SinCos(segment.p2.X, ref sinX2, ref cosX2);
            LorlaRel.RTL.__Global.SinCos(segment.p2.Y, ref sinY2, ref cosY2);
            tanY1 = LorlaRel.RTL.__Global.Tan(segment.p1.Y);
            tanY2 = LorlaRel.RTL.__Global.Tan(segment.p2.Y);
            // (cx, cy, cz) is the cross product of the two end vectors divided by cosY1*cosY2, so
            // it is the normal of the segment's great circle written with latitude tangents.
            cx = tanY2 * sinX1 - tanY1 * sinX2;
            cy = tanY1 * cosX2 - tanY2 * cosX1;
            cz = cosX1 * sinX2 - sinX1 * cosX2;
            px = cosY1 * sinX1 * sinY2 - cosY2 * sinX2 * sinY1;
            py = cosY2 * cosX2 * sinY1 - cosY1 * cosX1 * sinY2;
            pz = cosY1 * cosX1 * cosY2 * sinX2 - cosY2 * cosX2 * cosY1 * sinX1;
            // This is the pole of the segment's great circle: the cross product of the two end
            // vectors, scaled to unit length for its latitude. The great circle through the pole
            // and the test point crosses the segment's circle at the foot point.
            pole.X = LorlaRel.RTL.__Global.ArcTan2(py, px);
            pole.Y = LorlaRel.RTL.__Global.ArcSin(pz / LorlaRel.RTL.__Global.Sqrt(px * px + py * py + pz * pz));
            LorlaRel.RTL.__Global.SinCos(ptg.X, ref sinPX, ref cosPX);
            LorlaRel.RTL.__Global.SinCos(ptg.Y, ref sinPY, ref cosPY);
            LorlaRel.RTL.__Global.SinCos(pole.X, ref sinPoleX, ref cosPoleX);
            LorlaRel.RTL.__Global.SinCos(pole.Y, ref sinPoleY, ref cosPoleY);
            tanPY = LorlaRel.RTL.__Global.Tan(ptg.Y);
            tanPoleY = LorlaRel.RTL.__Global.Tan(pole.Y);
            // (dx, dy, dz) is the normal, in the same form, of the great circle through the pole
            // and the test point. That circle meets the segment's circle at right angles.
            dx = tanPY * sinPoleX - tanPoleY * sinPX;
            dy = tanPoleY * cosPX - tanPY * cosPoleX;
            dz = cosPoleX * sinPX - sinPoleX * cosPX;
            // The two circles meet along c × d. Its longitude comes from ArcTan2, and its latitude
            // comes from requiring the point to satisfy the segment circle's plane equation cx
            // cosY cosX + cy cosY sinX + cz sinY = 0.
            cross1.X = LorlaRel.RTL.__Global.ArcTan2(dx * cz - cx * dz, cy * dz - dy * cz);
            cross1.Y = LorlaRel.RTL.__Global.ArcTan2(-(cx * LorlaRel.RTL.__Global.Cos(cross1.X) + cy * LorlaRel.RTL.__Global.Sin(cross1.X)), cz);
            // The other intersection is the antipode, with longitude shifted by π and latitude
            // negated. The latitude is first folded into -π/2..π/2 because ArcTan2 with a negative
            // cz can return values beyond that range.
            if (cross1.X < 0)
                cross2.X = cross1.X + Math.PI;
            else
                cross2.X = cross1.X - Math.PI;
            if (cross1.Y > (Math.PI / 2))
                cross1.Y = cross1.Y - Math.PI;
            else if (cross1.Y < -(Math.PI / 2))
                cross1.Y = cross1.Y + Math.PI;
            cross2.Y = -cross1.Y;
            // Keeps whichever intersection is nearer to the test point by sphericalDistance.
            if (shape.sphericalDistance(ptg, cross2) < shape.sphericalDistance(ptg, cross1))
                cross1 = cross2;
            double result;
            if (_unbounded)
            {
                _nearest = cross1;
                result = shape.geodesicDistance(ptg, cross1);
                return result;
            }
            // If the foot's X is within the ends' X range, Y is clamped: outside the Y range, the
            // end with the larger or smaller Y is used. Example: with ends at Y 0.1 and 0.3, a
            // foot at Y 0.4 gives the end at 0.3.
            if (cross1.X >= Math.Min(segment.p1.X, segment.p2.X) && cross1.X <= Math.Max(segment.p1.X, segment.p2.X))
            {
                if (cross1.Y >= Math.Min(segment.p1.Y, segment.p2.Y) && cross1.Y <= Math.Max(segment.p1.Y, segment.p2.Y))
                    nearest = cross1;
                else if (cross1.Y > Math.Max(segment.p1.Y, segment.p2.Y))
                    nearest = segment.EndWithLargerY();
                else
                    nearest = segment.EndWithSmallerY();
                _nearest = nearest;
                result = shape.geodesicDistance(ptg, nearest);
            }
            else if (cross1.Y >= Math.Min(segment.p1.Y, segment.p2.Y) && cross1.Y <= Math.Max(segment.p1.Y, segment.p2.Y))
            {
                // This branch is reached only when X is outside the ends' X range, so the result
                // is the end with the larger or smaller X.
                if (cross1.X >= Math.Min(segment.p1.X, segment.p2.X) && cross1.X <= Math.Max(segment.p1.X, segment.p2.X))
                    nearest = cross1;
                else if (cross1.X > Math.Max(segment.p1.X, segment.p2.X))
                    nearest = segment.EndWithLargerX();
                else
                    nearest = segment.EndWithSmallerX();
                _nearest = nearest;
                result = shape.geodesicDistance(ptg, nearest);
            }
            else
            {
                // The foot is outside both ranges, so the nearer end by geodesicDistance is
                // returned; on a tie, the result is _end.
                distStart = shape.geodesicDistance(ptg, segment.p1);
                distEnd = shape.geodesicDistance(ptg, segment.p2);
                if (distStart < distEnd)
                {
                    _nearest = segment.p1;
                    result = distStart;
                }
                else
                {
                    _nearest = segment.p2;
                    result = distEnd;
                }
            }
            return result;
        }

    }
}
