/*
 * Manages the native buffers for one bind parameter of an OCI statement. These are a value array
 * of FDMLSize slots, each FValueSize bytes, and a parallel array of null indicators. allocBuffer
 * sizes both from the OCI data type. For geometry objects and LOBs it switches both arrays to
 * pointer-sized slots that point at per-row structures or descriptors, created through the owner
 * command's connection handles. The Set methods encode a .NET value into one row slot and clear
 * its indicator, and the Get methods decode a slot back. SetBlob stages bytes that WriteBlob later
 * streams into the row's LOB locator. freeBuffer, also run by doDestroy, releases per-row
 * resources before the arrays, so allocBuffer must come before any Set or Get call.
 */
using System;
using System.Runtime.InteropServices;

using LorlaRel.RTL ;

namespace LorlaRel.RENNORIX
{
    internal class TParamDesc : DRAROVEL_ObjectDisposable
    {
        internal String FName;
        internal TDataType FOCIDataType;
        internal TDataType FOCISubDataType;
        /// <summary>
        /// Start of the row slots, FDMLSize of them, where row i lives at FValue + i * FValueSize;
        /// for Object and LOB types each slot holds a pointer instead of the value itself.
        /// </summary>
        internal IntPtr FValue;
        internal Int32 FValueSize;
        /// <summary>
        /// Capacity in characters for the string types; allocBuffer adds room for the terminator
        /// when it derives FValueSize from it.
        /// </summary>
        internal Int32 FBufferSize;
        /// <summary>
        /// Number of rows the buffers hold. The constructor does not set it, and every allocation
        /// and loop in allocBuffer and freeBuffer is sized by it, so it must be set first.
        /// </summary>
        internal Int32 FDMLSize;
        /// <summary>
        /// Parallel array of per-row indicators, where a 16-bit -1 marks the row NULL and 0 marks
        /// it set; for Object rows each slot points to a separately allocated indicator struct.
        /// </summary>
        internal IntPtr FIndicator;
        internal Int32 FIndicatorSize;
        internal Boolean FIsNull;
        internal DRAROVEL_DataType FDataType;
        internal Boolean FIsAllocated;
        internal TOCI_Command FOwner;
        /// <summary>
        /// Managed bytes staged per row by SetBlob and written by WriteBlob; allocBuffer sizes it
        /// to FDMLSize only for LOB types.
        /// </summary>
        internal Byte[][] FBlobData;


        protected internal void allocBuffer()
        {

            // Path parameters get no native buffers at all, so FIsAllocated stays false and FValue
            // stays zero.
            if (FDataType == DRAROVEL_DataType.Path)
                return;
            switch (FOCIDataType)
            {
                case TDataType.String:
                    // One extra byte holds the terminator that SetString writes: a capacity of 10
                    // gives 11 bytes, and a capacity of zero or less gives 2.
                    if (FBufferSize >= 1)
                        FValueSize = FBufferSize + 1;
                    else
                        FValueSize = 2;
                    break;
                case TDataType.WideString:
                    // Two bytes per character plus a two-byte terminator: a capacity of 10 gives
                    // (10 + 1) * 2 = 22 bytes, and a capacity of zero or less gives 4.
                    if (FBufferSize >= 1)
                        FValueSize = (FBufferSize + 1) * 2;
                    else
                        FValueSize = 4;
                    break;
                case TDataType.Int16:
                    FValueSize = 2;
                    break;
                case TDataType.Int32:
                    FValueSize = 4;
                    break;
                case TDataType.Float:
                    FValueSize = 8;
                    break;
                // Seven bytes match the layout that SetDatTime writes and GetDatTime reads back.
                case TDataType.DateTime:
                    FValueSize = 7;  //sizeOf(TOCIDate);
                    break;
                case TDataType.Boolean:
                    FValueSize = 4;
                    break;
                // LOB and Object sizes stay 0 here so no flat value array is made; their pointer
                // arrays are built further down.
                case TDataType.OraBlob:
                case TDataType.OraClob:
                    FValueSize = 0;
                    break;
                case TDataType.Object:
                    FValueSize = 0;  //different for each geometry
                    break;

                // SetLargeInt and GetLargeInt convert this 22-byte slot to and from Int64 through
                // OCINumberFromInt and OCINumberToInt.
                case TDataType.Int64:
                    FValueSize = 22;  //sizeOf(OCINumber in Int64);
                    break;
            }
            // Types with size 0 skip this allocation; the block is zeroed so rows never set read
            // back as empty or 0.
            if (FValueSize > 0)
            {
                FValue = Marshal.AllocHGlobal(FValueSize * FDMLSize);
                __Global.FillBytes(FValue, FValueSize * FDMLSize, 0);
            }
            // Filling every byte with 255 makes each 16-bit indicator -1, so every row starts out
            // NULL; the single-row case writes that -1 directly.
            FIndicatorSize = 2;
            if (FDMLSize > 1)
            {
                FIndicator = Marshal.AllocHGlobal(2 * FDMLSize);
                __Global.FillBytes(FIndicator, 2 * FDMLSize, 255);
            }
            else
            {
                FIndicator = Marshal.AllocHGlobal(2);
                Marshal.WriteInt16(FIndicator, -1);
            }

            FIsAllocated = true;


            // Object rows replace the scalar indicator with pointer-sized slots, each pointing to
            // a freshly allocated geometry struct and indicator struct.
            if (FOCIDataType == TDataType.Object)
            {
                FValue = Marshal.AllocHGlobal(IntPtr.Size  * FDMLSize);
                if (__Global.AssignedPtr(FIndicator))
                    Marshal.FreeHGlobal(FIndicator);
                FIndicator = Marshal.AllocHGlobal(IntPtr.Size * FDMLSize);
                FValueSize = IntPtr.Size;
                FIndicatorSize = IntPtr.Size;

                for (int i = 0; i < FDMLSize; i++)
                {
                    IntPtr p = FValue + i * FValueSize;
                    IntPtr pi = FIndicator + i * FIndicatorSize;
                    // Each row gets its own unmanaged geometry struct, which is read into a
                    // managed copy so the two collection objects can be created into its fields.
                    Marshal.WriteIntPtr(p, Marshal.AllocHGlobal(Marshal.SizeOf(typeof(sdo_geometry_type))));
                    Marshal.WriteIntPtr(pi, Marshal.AllocHGlobal(Marshal.SizeOf(typeof(sdo_geometry_ind))));
                    sdo_geometry_type geom = (sdo_geometry_type)Marshal.PtrToStructure(
                        Marshal.ReadIntPtr(p), typeof(sdo_geometry_type));

                    // Creates the element-info and ordinate collections that SetObject later trims
                    // and fills, using the type descriptors held by the connection.
                    __Global.CheckOciError(__Global.OCIObjectNew(FOwner.FConnection.hEnv,
                        FOwner.FConnection.hError, FOwner.FConnection.hSvcCtx, 247,
                        FOwner.FConnection.hElemArrayTDO, 0, 10, 0, ref geom.sdo_elem_info),
                        FOwner.hError, FOwner.FConnection.FIsUnicode);

                    __Global.CheckOciError(__Global.OCIObjectNew(FOwner.FConnection.hEnv,
                        FOwner.FConnection.hError, FOwner.FConnection.hSvcCtx, 247,
                        FOwner.FConnection.hOrdnArrayTDO, 0, 10, 0, ref geom.sdo_ordinates),
                        FOwner.hError, FOwner.FConnection.FIsUnicode);

                    // Writes the copy holding the new collection handles back into the row's
                    // struct; without this step SetObject would read the handles from an unset
                    // struct.
                    Marshal.StructureToPtr(geom, Marshal.ReadIntPtr(p), true);
                }
            }
            else
                if ((FOCIDataType == TDataType.OraBlob) || (FOCIDataType == TDataType.OraClob))
                {
                    // LOB rows also switch to pointer-sized slots; FValue was not allocated above
                    // because FValueSize was 0.
                    FValue = Marshal.AllocHGlobal(IntPtr.Size * FDMLSize);
                    if (__Global.AssignedPtr(FIndicator))
                        Marshal.FreeHGlobal(FIndicator);
                    FIndicator = Marshal.AllocHGlobal(IntPtr.Size * FDMLSize);
                    FValueSize = IntPtr.Size;
                    FIndicatorSize = IntPtr.Size;
                    // Resizing the staging array lets SetBlob and WriteBlob index every row.
                    Array.Resize(ref FBlobData, FDMLSize);

                    for (int i = 0; i < FDMLSize; i++)
                    {
                        IntPtr p = FValue + i * FValueSize;
                        IntPtr lob = IntPtr.Zero;
                        // Each row gets its own LOB descriptor; an OCI error is raised by
                        // CheckOciError and stops the loop.
                        __Global.CheckOciError(__Global.OCIDescriptorAlloc(FOwner.FConnection.hEnv, ref lob, (uint)OciHandleType.OCI_DTYPE_LOB, 0, 0),
                            FOwner.hError, FOwner.FConnection.FIsUnicode);
                        Marshal.WriteIntPtr(p, lob);
                    }
                }
        }

        protected internal void freeBuffer()
        {
            // Per-row resources are released first, while FValue and FIndicator still hold the
            // pointers to them.
            if (FOCIDataType == TDataType.Object)
            {
                for (int i = 0; i < FDMLSize; i++)
                {
                    IntPtr p = FValue + i * FValueSize;
                    IntPtr pi = FIndicator + i * FIndicatorSize;
                    sdo_geometry_type geom = (sdo_geometry_type)Marshal.PtrToStructure(Marshal.ReadIntPtr(p), typeof(sdo_geometry_type));

                    // The collections created in allocBuffer are freed through OCI before the
                    // struct that holds their handles is released.
                    IntPtr loc = geom.sdo_elem_info;
                    if (__Global.AssignedPtr(loc))
                            __Global.OCIObjectFree(FOwner.FConnection.hEnv, FOwner.FConnection.hError, loc, 1);
                    loc = geom.sdo_ordinates;
                    if (__Global.AssignedPtr(loc))
                            __Global.OCIObjectFree(FOwner.FConnection.hEnv, FOwner.FConnection.hError, loc, 1);

                    loc = Marshal.ReadIntPtr(p);
                    if (__Global.AssignedPtr(loc))
                        Marshal.FreeHGlobal(loc);
                    loc = Marshal.ReadIntPtr(pi);
                    if (__Global.AssignedPtr(loc))
                        Marshal.FreeHGlobal(loc);
                }
            }
            else
                if ((FOCIDataType == TDataType.OraClob) || (FOCIDataType == TDataType.OraBlob))
                {
                    // Each row's LOB descriptor is returned to OCI, and slots holding zero are
                    // skipped.
                    for (int i = 0; i < FDMLSize; i++)
                    {
                        IntPtr p = FValue + i * FValueSize;
                        IntPtr loc = Marshal.ReadIntPtr(p);
                        if (__Global.AssignedPtr(loc))
                            __Global.OCIDescriptorFree(loc, (uint)OciHandleType.OCI_DTYPE_LOB);
                    }
                }

            // The value and indicator arrays go last, after every per-row resource they point to
            // has been released.
            if (__Global.AssignedPtr(FValue))
                Marshal.FreeHGlobal(FValue);
            if (__Global.AssignedPtr(FIndicator))
                Marshal.FreeHGlobal(FIndicator);

            FIsAllocated = false;
        }

        protected internal override void doDestroy()
        {
            // Native buffers are released before the base cleanup runs.
            freeBuffer();
            base.doDestroy();
        }

        /// <summary>
        /// Sets every field to empty or Unknown and starts the parameter as NULL; no native memory
        /// exists until allocBuffer runs.
        /// </summary>
        public TParamDesc(TOCI_Command _owner)
        {
            FName = "";
            FOCIDataType = TDataType.Unknown;
            FOCISubDataType = TDataType.Unknown;
            FValue = IntPtr.Zero;
            FValueSize = 0;
            FBufferSize = 0;
            FIndicator = IntPtr.Zero;
            FIsNull = true;
            FDataType = DRAROVEL_DataType.Unknown;
            FIsAllocated = false;
            FOwner = _owner;
        }

        /// <summary>
        /// Writes a string into row _index with a terminator, truncates it to fit the slot and
        /// clears the row's NULL flag; a value that IsStringEmpty reports as empty marks the row
        /// NULL instead. _oCP is not read here.
        /// </summary>
        public void SetString(Int32 _index, String _value, Int32 _oCP)
        {
            IntPtr p = FValue + _index * FValueSize;
            if (!LorlaRel.RTL.__Global.IsStringEmpty(_value))
            {
                if (FOwner.FConnection.FIsUnicode)
                {
                    // Unicode slots hold FValueSize - 2 bytes of text: with FValueSize 22, a
                    // 15-character value is cut to (22 - 2) / 2 = 10 characters and copied as 20
                    // bytes, and the terminator goes at offset 20.
                    Int32 l = _value != null ? _value.Length : 0;
                    //For unicode we need to use 2 bytes per char
                    if ((l * 2) > FValueSize - 2)
                        l = (FValueSize - 2) / 2;
                    // The string is marshalled to temporary unmanaged memory, copied, and freed in
                    // the finally block even if the copy throws.
                    IntPtr loc = Marshal.StringToHGlobalUni(_value);
                    try
                    {
                        __Global.MoveBytes(loc, p, (UInt32)(l * 2));
                    }
                    finally
                    {
                        __Global.FreeHGlobal(loc);
                    }
                    Marshal.WriteInt16(p, l * 2, 0);
                    SetNull(_index, false);
                }
                else
                {
                    // ANSI slots keep one byte for the terminator: with FValueSize 11, a
                    // 15-character value is cut to 10 bytes and the zero byte is written at offset
                    // 10.
                    Int32 l = _value != null ? _value.Length : 0;
                    if (l > FValueSize - 1)
                        l = FValueSize - 1;
                    IntPtr loc = Marshal.StringToHGlobalAnsi(_value);
                    try
                    {
                        __Global.MoveBytes(loc, p, (UInt32)l);
                    }
                    finally
                    {
                        __Global.FreeHGlobal(loc);
                    }
                    Marshal.WriteByte(p, l, 0);
                    SetNull(_index, false);
                }
            }
            else
                SetNull(_index, true);
        }

        /// <summary>
        /// Stores a raw 32-bit value, so the slot needs at least 4 bytes, which allocBuffer gives
        /// to Int32 and Boolean.
        /// </summary>
        public void SetInteger(Int32 _index, Int32 _value)
        {
            IntPtr p = FValue + _index * FValueSize;
            Marshal.WriteInt32(p, _value);
            SetNull(_index, false);
        }

        public void SetSmallInt(Int32 _index, Int16 _value)
        {
            IntPtr p = FValue + _index * FValueSize;
            Marshal.WriteInt16(p, _value);
            SetNull(_index, false);
        }

        /// <summary>
        /// Converts the value to an OCI number in the row's 22-byte slot; a conversion error is
        /// raised by CheckOciError before the row is marked set.
        /// </summary>
        public void SetLargeInt(Int32 _index, Int64 _value)
        {
            IntPtr p = FValue + _index * FValueSize;
            Int64 l = _value;
            __Global.CheckOciError(__Global.OCINumberFromInt(FOwner.hError, ref l, 8, (uint)OciNumberFlags.OCI_NUMBER_SIGNED, p),
                FOwner.hError, FOwner.FConnection.FIsUnicode);
            SetNull(_index, false);
        }

        public void SetFloat(Int32 _index, Double _value)
        {
            IntPtr p = FValue + _index * FValueSize;
            // The double's bit pattern is stored unchanged in the 8-byte slot, and GetFloat
            // reverses it.
            Marshal.WriteInt64(p, BitConverter.DoubleToInt64Bits(_value));
            SetNull(_index, false);
        }

        /// <summary>
        /// Encodes seven bytes: century and year-in-century each plus 100, month and day as they
        /// are, and hour, minute and second each plus 1. For example, 2024-03-05 14:30:15 becomes
        /// 120, 124, 3, 5, 15, 31, 16. Fractions of a second are dropped.
        /// </summary>
        public void SetDatTime(Int32 _index, DateTime _value)
        {
            UInt16 y; UInt16 m; UInt16 d;
            UInt16 h; UInt16 mi; UInt16 s; UInt16 si;
            Byte[] b = null;

            IntPtr p = FValue + _index * FValueSize;
            // The array gets eight bytes, but only the first seven are copied into the slot.
            Array.Resize(ref b, 8);

            LorlaRel.RTL.__Global.DecodeDate(_value, out y, out m, out d);
            LorlaRel.RTL.__Global.DecodeTime(_value, out h, out mi, out s, out si);

            b[0]        = (Byte)((int)(y / 100) + 100);
            b[1]        = (Byte)((int)(y % 100) + 100);
            b[2]        = (Byte)m;
            b[3]        = (Byte)d;
            b[4]        = (Byte)(h  + 1);
            b[5]        = (Byte)(mi + 1);
            b[6]        = (Byte)(s  + 1);

            Marshal.Copy(b, 0, p, 7);
            SetNull(_index, false);
        }

        public void SetBoolean(Int32 _index, Boolean _value)
        {
            IntPtr p = FValue + _index * FValueSize;
            // True is stored as -1 and false as 0; GetBoolean treats any nonzero value as true.
            int v = (_value == true) ? -1 : 0;
            Marshal.WriteInt32(p, v);
            SetNull(_index, false);
        }

        /// <summary>
        /// Sets or clears the row's indicator. Marking a row NULL also zeroes its value for the
        /// String, WideString, Int32, Float and DateTime types, and every other type keeps its
        /// bytes.
        /// </summary>
        public void SetNull(Int32 _index, Boolean _value)
        {
            if (_value)
            {
                // The indicator is addressed with the FIndicatorSize stride, which covers both the
                // scalar layout and the pointer-sized one used by Object and LOB rows. An Object
                // row holds a pointer to its indicator struct, whose first field is the null flag.
                IntPtr p = FIndicator + _index * FIndicatorSize;
                if (FOCIDataType == TDataType.Object)
                    p = Marshal.ReadIntPtr(p);
                Int64 i = -1;
                Marshal.WriteInt16(p, (Int16)i);

                i = 0;

                // Zeroing the leading bytes makes a NULL string read back as empty and a NULL
                // number read back as 0.
                p = FValue + _index * FValueSize;

                switch (FOCIDataType)
                {
                    case TDataType.String :
                        Marshal.WriteByte(p, (Byte)i);
                        break;
                    case TDataType.WideString :
                        Marshal.WriteInt16(p, (Int16)i);
                        break;
                    case TDataType.Int32 :
                        Marshal.WriteInt32(p, (Int32)i);
                        break;
                    case TDataType.Float :
                        Marshal.WriteInt64(p, i);
                        break;
                    case TDataType.DateTime :
                        // Dates are zeroed across the full slot of seven bytes.
                        __Global.FillBytes(p, FValueSize, 0);
                        break;
                    case TDataType.Memo :
                    case TDataType.Blob :
                        break;
                    case TDataType.Object :
                        break;
                }
            }
            else
            {
                // Clearing uses the same stride and the same Object dereference as setting, and
                // writes 0 to mark the row as not NULL.
                IntPtr p = FIndicator + _index * FIndicatorSize;
                if (FOCIDataType == TDataType.Object)
                    p = Marshal.ReadIntPtr(p);
                Int64 i = 0;
                Marshal.WriteInt16(p, (Int16)i);
            }
        }

        /// <summary>
        /// Values that are not a DRAROVEL_SdoGeometry, including null, leave the row untouched. They do
        /// not mark it NULL.
        /// </summary>
        public void SetObject(Int32 _index, Object _value)
        {
            if (_value == null || !(_value is DRAROVEL_SdoGeometry))
                return;

            // The row's geometry struct and its indicator struct are both copied into managed
            // values, edited, and written back at the end; the collection handles inside geom are
            // used in place.
            IntPtr p = 
                Marshal.ReadIntPtr(FValue + _index * FValueSize);
            sdo_geometry_type geom =
                (sdo_geometry_type)Marshal.PtrToStructure(p, typeof(sdo_geometry_type));
            IntPtr pi = Marshal.ReadIntPtr(FIndicator + _index * FIndicatorSize);
            sdo_geometry_ind ind =
                (sdo_geometry_ind)Marshal.PtrToStructure(pi, typeof(sdo_geometry_ind));

            DRAROVEL_SdoGeometry sdo = (DRAROVEL_SdoGeometry)_value;

            // The whole object and its gtype are marked present, and the branches below mark each
            // of the other parts.
            ind._atomic = 0;
            ind.sdo_gtype = 0;

            // A zero or negative SRID is sent as NULL; any other value is converted into the
            // struct's number buffer.
            if (sdo.Srid <= 0)
                ind.sdo_srid = -1;
            else
            {
                ind.sdo_srid = 0;
                Int64 l = sdo.Srid;
                __Global.CheckOciError(__Global.OCINumberFromInt(FOwner.hError, ref l, 4,
                    (uint)OciNumberFlags.OCI_NUMBER_SIGNED, __Global.AddressOfElement(geom.sdo_srid.buf, 0)),
                    FOwner.hError, FOwner.FConnection.FIsUnicode);
            }

            Double d;
            // A point geometry fills the point and marks both arrays NULL; otherwise the point is
            // NULL and the arrays carry the shape.
            if (sdo.HasPoint)
            {
                ind.sdo_point._atomic = 0;
                ind.sdo_point.x = 0;
                ind.sdo_point.y = 0;
                ind.sdo_point.z = 0;
                ind.sdo_elem_info = -1;
                ind.sdo_ordinates = -1;
                d = sdo.Point.X;
                __Global.CheckOciError(__Global.OCINumberFromReal(FOwner.hError, ref d, 8,
                    __Global.AddressOfElement(geom.sdo_point.x.buf, 0)),
                    FOwner.hError, FOwner.FConnection.FIsUnicode);
                d = sdo.Point.Y;
                __Global.CheckOciError(__Global.OCINumberFromReal(FOwner.hError, ref d, 8,
                    __Global.AddressOfElement(geom.sdo_point.y.buf, 0)),
                    FOwner.hError, FOwner.FConnection.FIsUnicode);
                // A GType of 2001 gives 2001 / 1000 = 2, so Z is sent as NULL; a GType of 3001
                // gives 3, so Z is converted.
                if (sdo.GType / 1000 == 2)
                    ind.sdo_point.z = -1;
                else
                {
                    d = sdo.Point.Z;
                    __Global.CheckOciError(__Global.OCINumberFromReal(FOwner.hError, ref d, 8,
                        __Global.AddressOfElement(geom.sdo_point.z.buf, 0)),
                        FOwner.hError, FOwner.FConnection.FIsUnicode);
                    ind.sdo_point.z = 0;
                }
            }
            else
            {
                ind.sdo_point._atomic = (short)OciInd.OCI_IND_NULL;
                ind.sdo_elem_info = 0;
                ind.sdo_ordinates = 0;
                //Trim arrays
                Int32 sz = 0;
                // Each collection is sized and then trimmed by its full size, which removes values
                // left by an earlier call on this row before the new ones are appended.
                __Global.CheckOciError(__Global.OCICollSize(FOwner.FConnection.hEnv,
                    FOwner.FConnection.hError, geom.sdo_elem_info, ref sz),
                    FOwner.hError, FOwner.FConnection.FIsUnicode);
                __Global.CheckOciError(__Global.OCICollTrim(FOwner.FConnection.hEnv,
                    FOwner.FConnection.hError, sz, geom.sdo_elem_info),
                    FOwner.hError, FOwner.FConnection.FIsUnicode);
                __Global.CheckOciError(__Global.OCICollSize(FOwner.FConnection.hEnv,
                    FOwner.FConnection.hError, geom.sdo_ordinates, ref sz),
                    FOwner.hError, FOwner.FConnection.FIsUnicode);
                __Global.CheckOciError(__Global.OCICollTrim(FOwner.FConnection.hEnv,
                    FOwner.FConnection.hError, sz, geom.sdo_ordinates),
                    FOwner.hError, FOwner.FConnection.FIsUnicode);

                // One 22-byte scratch number is reused: each value is converted into it and
                // appended before the next value overwrites it.
                OCINumber num = new OCINumber();
                num.buf = new Byte[22];
                // ElemInfoLen and CoordsLen bound the loops, so any array entries past those
                // lengths are not sent.
                for (int i = 0; i < sdo.ElemInfoLen; i++)
                {
                    Int64 l = sdo.ElemInfo[i];
                    __Global.CheckOciError(__Global.OCINumberFromInt(FOwner.FConnection.hError, ref l, 4,
                        (uint)OciNumberFlags.OCI_NUMBER_SIGNED, __Global.AddressOfElement(num.buf, 0)),
                        FOwner.hError, FOwner.FConnection.FIsUnicode);
                    __Global.CheckOciError(__Global.OCICollAppend(FOwner.FConnection.hEnv, FOwner.FConnection.hError, 
                        __Global.AddressOfElement(num.buf, 0), 0, geom.sdo_elem_info),
                        FOwner.hError, FOwner.FConnection.FIsUnicode);
                }

                for (int i = 0; i < sdo.CoordsLen; i++)
                {
                    d = sdo.Coords[i];
                    __Global.CheckOciError(__Global.OCINumberFromReal(FOwner.FConnection.hError, ref d, 8,
                        __Global.AddressOfElement(num.buf, 0)),
                        FOwner.hError, FOwner.FConnection.FIsUnicode);
                    __Global.CheckOciError(__Global.OCICollAppend(FOwner.FConnection.hEnv, FOwner.FConnection.hError, 
                        __Global.AddressOfElement(num.buf, 0), 0, geom.sdo_ordinates),
                        FOwner.hError, FOwner.FConnection.FIsUnicode);
                }
            }

            // The gtype is converted in both branches, after the point or the arrays are filled.
            Int64 i1 = sdo.GType;
            __Global.CheckOciError(__Global.OCINumberFromInt(FOwner.FConnection.hError, ref i1, 4,
                    (uint)OciNumberFlags.OCI_NUMBER_SIGNED, __Global.AddressOfElement(geom.sdo_gtype.buf, 0)),
                    FOwner.hError, FOwner.FConnection.FIsUnicode);


            // Writing both managed copies back makes the edits visible in the rows that OCI reads;
            // until this point only the collections had changed in place.
            Marshal.StructureToPtr(geom, p, true);
            Marshal.StructureToPtr(ind, pi, true);

        }

        /// <summary>
        /// Stages the bytes for WriteBlob; a value that is not a byte array stores null, which
        /// WriteBlob turns into an empty LOB.
        /// </summary>
        public void SetBlob(Int32 _index, Object _value)
        {
            FBlobData[_index] = _value as Byte[];
        }

        public void WriteBlob(Int32 _index)
        {
            IntPtr p = Marshal.ReadIntPtr(FValue + _index * FValueSize);
            Int32 b = 0;
            // Only an initialized locator is written; for any other locator the method does
            // nothing and the staged bytes stay where they are.
            __Global.CheckOciError(__Global.OCILobLocatorIsInit(FOwner.FConnection.hEnv,
                FOwner.FConnection.hError, p, ref b),
                FOwner.hError, FOwner.FConnection.FIsUnicode);
            if (b != 0)
            {
                // Trimming to 0 first removes the old content, so a shorter new value leaves no
                // tail; a null or empty staged array leaves the LOB empty.
                __Global.CheckOciError(__Global.OCILobTrim(FOwner.FConnection.hSvcCtx,
                    FOwner.hError, p, 0),
                    FOwner.hError, FOwner.FConnection.FIsUnicode);
                // LOB offsets start at 1, and the whole array goes in one call with the amount and
                // buffer length equal, for example 500 bytes written at offset 1.
                UInt32 offset = 1;
                UInt32 l = (UInt32)(FBlobData[_index] != null ? ((Array)FBlobData[_index]).Length : 0);
                UInt32 bufLen = l;

                if (bufLen > 0)
                {
                    __Global.CheckOciError(__Global.OCILobWrite(FOwner.FConnection.hSvcCtx, FOwner.hError,
                        p, ref l, offset, __Global.AddressOfElement(FBlobData[_index], 0), bufLen, 0, 0, 0, 0, 1),
                        FOwner.hError, FOwner.FConnection.FIsUnicode);
                }
            }

        }

        /// <summary>
        /// Reads up to FValueSize bytes from the row, as Unicode or ANSI according to the
        /// connection, which is the same choice SetString made.
        /// </summary>
        public String GetString(Int32 _index)
        {
            IntPtr p = FValue + _index * FValueSize;
            String s = __Global.PtrToStringMax(p, FValueSize, FOwner.FConnection.FIsUnicode);
            return s;
        }

        public Int32 GetInteger(Int32 _index)
        {
            IntPtr p = FValue + _index * FValueSize;
            Int32 i = Marshal.ReadInt32(p);
            return i;
        }

        public Int16 GetSmallInt(Int32 _index)
        {
            IntPtr p = FValue + _index * FValueSize;
            Int16 i = Marshal.ReadInt16(p);
            return i;
        }

        /// <summary>
        /// Converts the 22-byte OCI number back to a signed 64-bit integer and raises any
        /// conversion error through CheckOciError.
        /// </summary>
        public Int64 GetLargeInt(Int32 _index)
        {
            IntPtr p = FValue + _index * FValueSize;
            Int64 i = 0;
            __Global.CheckOciError(__Global.OCINumberToInt(FOwner.hError,
                p, 8, (uint)OciNumberFlags.OCI_NUMBER_SIGNED, ref i),
                FOwner.hError, FOwner.FConnection.FIsUnicode);
            return i;
        }

        public Double GetFloat(Int32 _index)
        {
            IntPtr p = FValue + _index * FValueSize;
            Double d = BitConverter.Int64BitsToDouble(Marshal.ReadInt64(p));
            return d;
        }

        /// <summary>
        /// Reverses SetDatTime: the bytes 120 and 124 give (120 - 100) * 100 + 124 - 100 = 2024,
        /// and the time bytes 15, 31 and 16 give 14:30:15, with milliseconds returned as 0.
        /// </summary>
        public DateTime GetDatTime(Int32 _index)
        {
            Byte[] b = null;


            IntPtr p = FValue + _index * FValueSize;
            Array.Resize(ref b, 7);
            Marshal.Copy(p, b, 0, 7);
            // Abs keeps the year positive when the stored century and year bytes give a negative
            // value.
            DateTime dt = LorlaRel.RTL.__Global.EncodeDate((UInt16)LorlaRel.RTL.__Global.Abs((b[0] - 100) * 100 + b[1] - 100),
                b[2], b[3]);
            DateTime dt2 = LorlaRel.RTL.__Global.EncodeTime((UInt16)(b[4] - 1), (UInt16)(b[5] - 1), (UInt16)(b[6] - 1), 0);
            // The time of day is added to the date on both sides of the 1899-12-30 epoch.
            // This matches the positive time of day that SetDatTime stores.
            if (dt < new DateTime(1899, 12, 30, 0, 0, 0))
                dt = dt.AddHours(dt2.Hour).AddMinutes(dt2.Minute).AddSeconds(dt2.Second);
            else
                dt = dt.AddHours(dt2.Hour).AddMinutes(dt2.Minute).AddSeconds(dt2.Second);
            return dt;
        }

        public Boolean GetBoolean(Int32 _index)
        {
            // Reads the slot as a 32-bit integer, so it depends on the 4-byte layout that
            // SetBoolean writes.
            Int32 i = GetInteger(_index);
            return (i != 0);
        }
    }
}
