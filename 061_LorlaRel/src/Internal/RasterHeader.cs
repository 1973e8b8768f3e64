/*
 * Reads a fixed-layout binary raster header from a stream into the struct's public fields, one
 * field at a time in declaration order.
 */
using System;
using LorlaRel.RTL;

namespace Internal
{
    internal struct RasterHeader
    {
        public byte[] Signature;
        public int Offset;
        public int Size;
        public ushort Width;
        public ushort Height;
        public ushort Bands;
        public short MinValue;
        public short MaxValue;
        public double XMin;
        public double YMin;
        public double XMax;
        public double YMax;
        public ushort DataType;
        public float NoData;

        public int Read(DRAROVEL_BaseStream a)
        {
            // The 10-byte buffer is created only when missing, so a header that is read again
            // reuses its existing array.
            if (Signature == null)
                Array.Resize<byte>(ref Signature, 10);

            // The order of these calls sets the on-stream layout, and Result adds their returns;
            // sizes total 10+4+4+2×5+8×4+2+4 = 66 bytes.
            int Result = a.Read(Signature, 10)
                    + a.ReadInteger(ref Offset, 4)
                    + a.ReadInteger(ref Size, 4)
                    + a.ReadWord(ref Width, 2)
                    + a.ReadWord(ref Height, 2)
                    + a.ReadWord(ref Bands, 2)
                    + a.ReadSmallInt(ref MinValue, 2)
                    + a.ReadSmallInt(ref MaxValue, 2)
                    + a.ReadDouble(ref XMin, 8)
                    + a.ReadDouble(ref YMin, 8)
                    + a.ReadDouble(ref XMax, 8)
                    + a.ReadDouble(ref YMax, 8)
                    + a.ReadWord(ref DataType, 2)
                    + a.ReadSingle(ref NoData, 4);

            return Result;
        }
    }
}
