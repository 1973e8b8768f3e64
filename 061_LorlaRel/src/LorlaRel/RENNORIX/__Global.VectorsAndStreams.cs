/*
 * Holds static helpers on SharpDX vector and matrix types, a ray and triangle hit test built on
 * them, a Direct3D9 texture upload from a material's pixel buffer, byte-buffer readers and writers
 * that share a running position, arc angle ranges, tolerant rounding, altitude zone ordering, C
 * string reading and progress value rounding. The vector helpers write the out parameter and also
 * return it, so a call can be chained or used for its side effect. The buffer writers never grow
 * the target array, so callers size it before a sequence of writes, and each call advances the
 * same ioPos so consecutive calls lay fields end to end. Two static fields are shared state: wSm
 * caps texture size in sqM, and ROj is created by the first Fqe call and used by tqi.
 */
using System;
using System.IO;
using System.Text;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Permissions;
using System.Security.Principal;

using LorlaRel.RTL;
using LorlaRel.RTL.SharpDX;

namespace LorlaRel.RENNORIX
{
        /// <summary>
    /// Static class containing library constants and structures definitions.
    /// </summary>
    public static partial class __Global
    {
        /// <summary>
        /// Max texture size.
        /// </summary>
        internal static int wSm;
        #pragma warning disable 1591, 649

        #region MAP_* specific constants

        #endregion

        #region GIS_* specific constants


        /// <summary>
        /// Minimal percentage progress treshold counted [0-1]. Shall be used to
        /// reset progress bars for values smaller than that treshold.
        /// </summary>
        public const double GIS_PROGRESS_PERCENTAGE_THRESHOLD = 0.1;
        #endregion
        #region UTILITY_FUNCTIONS (performance tuned)
        #region Direct3D 11

        /// <summary>
        /// Difference of two points: the vector from inV2 to inV1.
        /// </summary>
        internal static global::SharpDX.Mathematics.Interop.RawVector3 xqr(out global::SharpDX.Mathematics.Interop.RawVector3 _result,
                                                                 global::SharpDX.Mathematics.Interop.RawVector3 inV1,
                                                                 global::SharpDX.Mathematics.Interop.RawVector3 inV2)
        {
            // Each component is subtracted on its own; for example (5,2,1) minus (1,1,1) gives
            // (4,1,0), the step from inV2 to inV1.
            _result.X = inV1.X - inV2.X;
            _result.Y = inV1.Y - inV2.Y;
            _result.Z = inV1.Z - inV2.Z;
            return _result;
        }

        /// <summary>
        /// Vector scaled to length 1; a zero vector stays zero.
        /// </summary>
        internal static global::SharpDX.Mathematics.Interop.RawVector3 NqL(out global::SharpDX.Mathematics.Interop.RawVector3 _result,
                                                                 global::SharpDX.Mathematics.Interop.RawVector3 inV)
        {
            // The squared terms are summed in float and widened to double only for Sqrt; for
            // (3,4,0) the length is 5 and the result is (0.6,0.8,0).
            float len = (float)System.Math.Sqrt(inV.X * inV.X + inV.Y * inV.Y + inV.Z * inV.Z);
            // A zero length would divide by zero, so such a vector, and one whose length is NaN,
            // is copied through unchanged instead.
            if (len > 0)
            {
                _result.X = inV.X / len;
                _result.Y = inV.Y / len;
                _result.Z = inV.Z / len;
            }
            else
                _result = inV;
            return _result;
        }

        /// <summary>
        /// Cross product inV1 x inV2.
        /// </summary>
        internal static global::SharpDX.Mathematics.Interop.RawVector3 KqH(out global::SharpDX.Mathematics.Interop.RawVector3 _result,
                                                                 global::SharpDX.Mathematics.Interop.RawVector3 inV1,
                                                                 global::SharpDX.Mathematics.Interop.RawVector3 inV2)
        {
            // Components go into locals first and are written afterwards; for example (1,0,0) x
            // (0,1,0) gives x=0, y=0, z=1, the right-handed normal.
            float x = inV1.Y * inV2.Z - inV1.Z * inV2.Y;
            float y = inV1.Z * inV2.X - inV1.X * inV2.Z;
            float z = inV1.X * inV2.Y - inV1.Y * inV2.X;
            _result.X = x;
            _result.Y = y;
            _result.Z = z;
            return _result;
        }

        /// <summary>
        /// Dot product of two vectors.
        /// </summary>
        internal static float eqA(global::SharpDX.Mathematics.Interop.RawVector3 inV1,
                                  global::SharpDX.Mathematics.Interop.RawVector3 inV2)
        {
            // Zero for perpendicular vectors, and the squared length when both arguments are the
            // same vector.
            return inV1.X * inV2.X + inV1.Y * inV2.Y + inV1.Z * inV2.Z;
        }

        /// <summary>
        /// Matrix product inM1 * inM2 (row vectors: a point goes through inM1 first).
        /// </summary>
        internal static global::SharpDX.Matrix oqy(out global::SharpDX.Matrix _result,
                                         global::SharpDX.Matrix inM1,
                                         global::SharpDX.Matrix inM2)
        {
            // The matrices arrive by value, so only these local copies are handed to Multiply by
            // reference and the caller's matrices are untouched.
            global::SharpDX.Matrix.Multiply(ref inM1, ref inM2, out _result);
            return _result;
        }

        /// <summary>
        /// Inverse of a matrix; its determinant is written to _determinant[0] when an array is given.
        /// </summary>
        internal static global::SharpDX.Matrix aqG(out global::SharpDX.Matrix _result,
                                         float[] _determinant,
                                         global::SharpDX.Matrix inM)
        {
            // The determinant is taken from the input before inversion; a null or empty array
            // skips it.
            if (_determinant != null && _determinant.Length > 0)
                _determinant[0] = inM.Determinant();
            global::SharpDX.Matrix.Invert(ref inM, out _result);
            return _result;
        }

        /// <summary>
        /// Transforms a point as a row vector with translation in M41..M43, then divides by the
        /// fourth column's result; with an affine matrix scale_ is 1 and the division changes
        /// nothing, while a projection matrix yields the perspective-divided point.
        /// </summary>
        internal static global::SharpDX.Mathematics.Interop.RawVector3 gqI(out global::SharpDX.Mathematics.Interop.RawVector3 _result,
                                                                 global::SharpDX.Mathematics.Interop.RawVector3 inVector,
                                                                 global::SharpDX.Matrix inMatrix                         )
        {
            float x_      = inVector.X * inMatrix.M11 + inVector.Y * inMatrix.M21 + inVector.Z * inMatrix.M31 + inMatrix.M41;
            float y_      = inVector.X * inMatrix.M12 + inVector.Y * inMatrix.M22 + inVector.Z * inMatrix.M32 + inMatrix.M42;
            float z_      = inVector.X * inMatrix.M13 + inVector.Y * inMatrix.M23 + inVector.Z * inMatrix.M33 + inMatrix.M43;
            float scale_  = inVector.X * inMatrix.M14 + inVector.Y * inMatrix.M24 + inVector.Z * inMatrix.M34 + inMatrix.M44;
            _result.X = x_ / scale_;
            _result.Y = y_ / scale_;
            _result.Z = z_ / scale_;
            return _result;
        }

        /// <summary>
        /// Transforms a direction with the upper 3x3 block only, so translation and the fourth
        /// column are ignored; the result is not renormalized, so a uniform scale of 2 turns
        /// (0,0,1) into (0,0,2).
        /// </summary>
        internal static global::SharpDX.Mathematics.Interop.RawVector3 GqC(out global::SharpDX.Mathematics.Interop.RawVector3 _result,
                                                                 global::SharpDX.Mathematics.Interop.RawVector3 inNormal,
                                                                 global::SharpDX.Matrix inMatrix                         )
        {
            _result.X = inMatrix.M11 * inNormal.X + inMatrix.M21 * inNormal.Y + inMatrix.M31 * inNormal.Z;
            _result.Y = inMatrix.M12 * inNormal.X + inMatrix.M22 * inNormal.Y + inMatrix.M32 * inNormal.Z;
            _result.Z = inMatrix.M13 * inNormal.X + inMatrix.M23 * inNormal.Y + inMatrix.M33 * inNormal.Z;

            return _result;
        }

        /// <summary>
        /// Unlike gqI this multiplies the matrix by a column vector: each output component is the
        /// dot product of inVector with one matrix row (M11..M14 for X). Rqw depends on this order.
        /// </summary>
        internal static global::SharpDX.Vector4 cqZ(out global::SharpDX.Vector4 _result  ,
                                          global::SharpDX.Vector4 inVector       ,
                                          global::SharpDX.Matrix inMatrix         )
        {
            global::SharpDX.Vector4 tmp;
            tmp.X = inVector.X * inMatrix.M11 + inVector.Y * inMatrix.M12 + inVector.Z * inMatrix.M13 + inVector.W * inMatrix.M14;
            tmp.Y = inVector.X * inMatrix.M21 + inVector.Y * inMatrix.M22 + inVector.Z * inMatrix.M23 + inVector.W * inMatrix.M24;
            tmp.Z = inVector.X * inMatrix.M31 + inVector.Y * inMatrix.M32 + inVector.Z * inMatrix.M33 + inVector.W * inMatrix.M34;
            tmp.W = inVector.X * inMatrix.M41 + inVector.Y * inMatrix.M42 + inVector.Z * inMatrix.M43 + inVector.W * inMatrix.M44;

            _result.X = tmp.X;
            _result.Y = tmp.Y;
            _result.Z = tmp.Z;
            _result.W = tmp.W;

            return _result;
        }

        /// <summary>
        /// Alternative ray and triangle test that solves the barycentric system by multiplying with
        /// a matrix built from the edges and the negated ray direction. It passes the inverse of
        /// that matrix, so its weights match the test above. Distance is returned as an absolute
        /// value.
        /// </summary>
        internal static bool Rqw(global::SharpDX.Mathematics.Interop.RawVector3 inV0   ,
                                global::SharpDX.Mathematics.Interop.RawVector3 inV1   ,
                                global::SharpDX.Mathematics.Interop.RawVector3 inV2   ,
                                global::SharpDX.Mathematics.Interop.RawVector3 inRayOrigin,
                                global::SharpDX.Mathematics.Interop.RawVector3 inRayDir,
                                out float out1                                   ,
                                out float out2                                   ,
                                out float outDistance                            )
        {
            global::SharpDX.Matrix mat2    ;
            global::SharpDX.Vector4 vec     ;
            // All outputs start at zero so a miss reports zeros rather than leftover values.
            bool rv = false;
            out1 = 0;
            out2 = 0;
            outDistance = 0;

            // The columns of mat2 are edge1, edge2 and the negated ray direction, one row per
            // axis, so mat2 times (u, v, t) equals u*edge1 + v*edge2 - t*dir, the rearranged form
            // of origin + t*dir = inV0 + u*edge1 + v*edge2.
            mat2.M11 = inV1.X - inV0.X;
            mat2.M12 = inV2.X - inV0.X;
            mat2.M13 = -inRayDir.X;
            // Zeroing M41..M43 and M14..M34 with M44 = 1 keeps the 3x3 system in its own block, so
            // the inverse's upper block is the inverse of that 3x3.
            mat2.M41 = 0.0f;
            mat2.M21 = inV1.Y - inV0.Y;
            mat2.M22 = inV2.Y - inV0.Y;
            mat2.M23 = -inRayDir.Y;
            mat2.M42 = 0.0f;
            mat2.M31 = inV1.Z - inV0.Z;
            mat2.M32 = inV2.Z - inV0.Z;
            mat2.M33 = -inRayDir.Z;
            mat2.M43 = 0.0f;
            mat2.M14 = 0.0f;
            mat2.M24 = 0.0f;
            mat2.M34 = 0.0f;
            mat2.M44 = 1.0f;

            // The right-hand side is origin minus inV0; W stays 0 so the fourth row and column add
            // nothing.
            vec.X = inRayOrigin.X - inV0.X;
            vec.Y = inRayOrigin.Y - inV0.Y;
            vec.Z = inRayOrigin.Z - inV0.Z;
            vec.W = 0.0f;

            // mat2 goes in by value and comes back through out, so inverting in place is allowed
            // here.
            aqG(out mat2, null, mat2);
            // cqZ's row-by-column product gives vec.X = u, vec.Y = v, vec.Z = t. Example: triangle
            // (0,0,0),(1,0,0),(0,1,0), origin (0.25,0.25,1), direction (0,0,-1): mat2 is the
            // identity, so u = 0.25, v = 0.25, t = 1.
            cqZ(out vec, vec, mat2);

            // u >= 0, v >= 0 and u + v <= 1 place the hit inside the triangle, edges included; t
            // >= 0 keeps only hits at or ahead of the ray origin. The example above passes all
            // four tests.
            if ((vec.X >= 0.0) && (vec.Y >= 0.0) && (vec.X + vec.Y <= 1.0) && (vec.Z >= 0.0) )
            {
                out1 = vec.X;
                out2 = vec.Y;
                // t counts multiples of inRayDir, so it equals the distance in world units only
                // when the direction has length 1.
                outDistance = (float)LorlaRel.RTL.__Global.Abs(vec.Z);
                rv = true;
            }
            return rv;
        }

        /// <summary>
        /// Builds a SharpDX.Vector3 through its constructor, whereas wq4 below fills a RawVector3
        /// field by field.
        /// </summary>
        internal static global::SharpDX.Vector3 cqn(float inX,
                                            float inY,
                                            float inZ )
        {
            global::SharpDX.Vector3 rv = new global::SharpDX.Vector3(inX, inY, inZ);

            return rv;
        }
        internal static global::SharpDX.Mathematics.Interop.RawVector3 wq4(float inX,
                                                                 float inY,
                                                                 float inZ )
        {
            global::SharpDX.Mathematics.Interop.RawVector3 rv;
            rv.X = inX;
            rv.Y = inY;
            rv.Z = inZ;

            return rv;
        }
        #endregion

        /// <summary>
        /// Create a texture to be used as a Direct3D9 texture. Must be manually Disposed!
        /// </summary>
        internal static global::SharpDX.Direct3D9.Texture sqM(
                                             global::SharpDX.Direct3D9.Device inDevice,
                                             DRAROVEL_Material inMaterial)
        {
            global::SharpDX.DataRectangle lr;
            global::SharpDX.Rectangle lockRect;

            global::SharpDX.Direct3D9.Texture rv;

            // A null device or a side above wSm yields null. While wSm still holds its default 0,
            // every material with a positive width or height is rejected.
            if ((inDevice == null) || (inMaterial.Width > wSm) || (inMaterial.Height > wSm)) return null;

            // Level count 0 with AutoGenerateMipMap asks for a full mip chain generated from level
            // 0; A8R8G8B8 gives 4 bytes per pixel in the managed pool.
            if(IDirect3DDevice9Extender.CreateTexture(inDevice, inMaterial.Width, inMaterial.Height, 0,
                                global::SharpDX.Direct3D9.Usage.AutoGenerateMipMap, global::SharpDX.Direct3D9.Format.A8R8G8B8, global::SharpDX.Direct3D9.Pool.Managed,
                                out rv, null) != global::SharpDX.Result.Ok.Code) return rv;

            // The lock covers all of level 0, and Discard means earlier contents need not be kept.
            lockRect = new global::SharpDX.Rectangle(0, 0, inMaterial.Width, inMaterial.Height);
            if (IDirect3DTexture9Extender.LockRect(rv, 0, out lr, lockRect, global::SharpDX.Direct3D9.LockFlags.Discard) != global::SharpDX.Result.Ok.Code) return rv;
            // Width*Height*4 bytes are copied as one contiguous block starting at the locked
            // pointer, so Buffer must hold at least that many bytes; a 256x128 material copies
            // 131072 bytes.
            Marshal.Copy(inMaterial.Buffer, 0, lr.DataPointer, inMaterial.Width * inMaterial.Height * 4);
            // The level must be unlocked before the texture is used for drawing.
            IDirect3DTexture9Extender.UnlockRect(rv, 0);
            return rv;
        }

        #region stream reads/writes

        /// <summary>
        /// Read number of bytes of binary string getted from given buffer.
        /// </summary>
        /// <param name="inBuf">input buffer</param>
        /// <param name="ioPos">position in buffer</param>
        /// <param name="outBuf">output buffer</param>
        /// <param name="inSize">number of bytes to read</param>
        internal static void dq7(
                                byte[] inBuf,
                                ref int ioPos,
                                ref byte[] outBuf,
                                uint inSize)
        {
            // Copies inSize bytes starting at ioPos into the start of outBuf; outBuf is not
            // resized, so it must already be at least inSize long. ioPos then moves past the read
            // bytes: ioPos 10 with inSize 4 reads bytes 10..13 and leaves ioPos at 14.
            int size = (int)inSize;
            Buffer.BlockCopy( inBuf, ioPos, outBuf, 0, size ) ;
            ioPos = ioPos + (int)inSize;
        }

        /// <summary>
        /// Write number of bytes of given binary string to given buffer.
        /// </summary>
        /// <param name="outBuf">output buffer</param>
        /// <param name="ioPos">position in buffer</param>
        /// <param name="inBuf">input buffer</param>
        /// <param name="inSize">number of bytes to write</param>
        internal static void CqD(
                                ref byte[] outBuf,
                                ref int ioPos,
                                byte[] inBuf,
                                uint inSize)
        {
            // Copies all of the first inSize bytes of inBuf to outBuf at ioPos; BlockCopy throws
            // if either array is too short, and ioPos advances only when the copy succeeds.
            int size = (int)inSize;
            Buffer.BlockCopy( inBuf, 0, outBuf, ioPos, size ) ;
            ioPos = ioPos + (int)inSize;
        }


        /// <summary>
        /// Write number of bytes of given binary string to given buffer.
        /// </summary>
        /// <param name="outBuf">output buffer</param>
        /// <param name="ioPos">position in buffer</param>
        /// <param name="inBuf">input buffer</param>
        /// <param name="inPos">position in buffer</param>
        /// <param name="inSize">number of bytes to write</param>
        internal static void Bq2(
                                ref byte[] outBuf,
                                ref int ioPos,
                                byte[] inBuf,
                                int inPos,
                                uint inSize)
        {
            // Same as CqD but the source starts at inPos; only ioPos moves, so the caller tracks
            // inPos itself.
            int size = (int)inSize;
            Buffer.BlockCopy( inBuf, inPos, outBuf, ioPos, size ) ;
            ioPos = ioPos + (int)inSize;
        }

        /// <summary>
        /// Write a 0 of given number of bytes to given buffer.
        /// </summary>
        /// <param name="outBuf">output buffer</param>
        /// <param name="ioPos">position in buffer</param>
        /// <param name="inSize">number of bytes to write</param>
        internal static void DqF(
                                    ref byte[] outBuf,
                                    ref int ioPos,
                                    uint inSize)
        {
            // Pads outBuf with inSize zero bytes through CqD; inSize 3 writes three zeros and
            // advances ioPos by 3.
            byte[] zeros = null ;

            // A size of 0 writes nothing and leaves ioPos unchanged.
            if (inSize > 0)
            {
                // Array.Resize on a null reference allocates a new array of the requested length.
                Array.Resize(ref zeros, (int)inSize);
                int lastIndex = (int)(inSize - 1);
                for (int i = 0; i <= lastIndex; i++)
                    zeros[i] = 0;
                CqD(ref outBuf, ref ioPos, zeros, inSize);
                zeros = null ;
            }
        }

        /// <summary>
        /// Read number of bytes of binary string getted from given buffer.
        /// </summary>
        /// <param name="inBuf">input buffer</param>
        /// <param name="ioPos">position in buffer</param>
        /// <param name="outBuf">output buffer</param>
        /// <param name="inSize">number of bytes to read</param>
        internal static void Rqv(
                                byte[] inBuf,
                                ref int ioPos,
                                ref byte[] outBuf,
                                uint inSize)
        {
            // Same behavior as dq7: reads into the start of outBuf and advances ioPos by inSize.
            int size = (int)inSize;
            Buffer.BlockCopy( inBuf, ioPos, outBuf, 0, size ) ;
            ioPos = ioPos + (int)inSize;
        }

        /// <summary>
        /// Write number of bytes of given binary string to given buffer.
        /// </summary>
        /// <param name="outBuf">output buffer</param>
        /// <param name="ioPos">position in buffer</param>
        /// <param name="inBuf">input buffer</param>
        /// <param name="inSize">number of bytes to write</param>
        internal static void bqs(
                                ref byte[] outBuf,
                                ref int ioPos,
                                byte[] inBuf,
                                uint inSize)
        {
            // The writer that Oqg, FqU and Tq0 build on; outBuf must already have room for inSize
            // bytes at ioPos.
            int size = (int)inSize;
            Buffer.BlockCopy( inBuf, 0, outBuf, ioPos, size ) ;
            ioPos = ioPos + (int)inSize;
        }

        /// <summary>
        /// Write 4 byte length of given memory block to given buffer.
        /// </summary>
        /// <param name="outBuf">output buffer</param>
        /// <param name="ioPos">position in buffer</param>
        /// <param name="inValue">length of memory block</param>
        internal static void Oqg(
                                    ref byte[] outBuf,
                                    ref int ioPos,
                                    uint inValue)
        {
            // The value is split by shifts, low byte first, so the layout is little-endian on any
            // platform; 0x12345678 is written as 78 56 34 12 and ioPos advances by 4.
            byte[] temp = null;
            Array.Resize(ref temp, 4);
            temp[0] = (byte)inValue;
            temp[1] = (byte)(inValue >> 8);
            temp[2] = (byte)(inValue >> 16);
            temp[3] = (byte)(inValue >> 24);
            bqs(ref outBuf, ref ioPos, temp, 4);
        }


        /// <summary>
        /// Write Double to given buffer.
        /// </summary>
        /// <param name="outBuf">output buffer</param>
        /// <param name="ioPos">position in buffer</param>
        /// <param name="inValue">point coordinate</param>
        internal static void FqU(
                                    ref byte[] outBuf,
                                    ref int ioPos,
                                    double inValue)
        {
            // BitConverter.GetBytes returns a new 8-byte array in the machine's byte order, unlike
            // Oqg's fixed little-endian layout.
            byte[] temp = null;
            Array.Resize(ref temp, 8);
            temp = BitConverter.GetBytes(inValue);
            bqs(ref outBuf, ref ioPos, temp, 8);
        }

        /// <summary>
        /// Write Point to given buffer.
        /// </summary>
        /// <param name="outBuf">output buffer</param>
        /// <param name="ioPos">position in buffer</param>
        /// <param name="inPoint">point</param>
        internal static void Tq0(
                                    ref byte[] outBuf,
                                    ref int ioPos,
                                    DRAROVEL_Point inPoint)
        {
            // X is written first and Y second, 8 bytes each from BitConverter, so one point
            // occupies 16 bytes and ioPos advances by 16.
            byte[] temp = null;
            Array.Resize(ref temp, 8);
            temp = BitConverter.GetBytes(inPoint.X);
            bqs(ref outBuf, ref ioPos, temp, 8);

            temp = BitConverter.GetBytes(inPoint.Y);
            bqs(ref outBuf, ref ioPos, temp, 8);
        }
        #endregion
        #endregion

        /// <summary>
        /// Computes the start and stop angles of an arc that runs from inLine1P1 through inLine1P2
        /// to inLine1P3 around inCenter. Each ArcTan2 result is negated, so angles grow in the
        /// opposite turning sense to ArcTan2's, and stop can end up above or below start depending
        /// on which way the arc turns.
        /// </summary>
        internal static void JqB(
                                    DRAROVEL_Point inLine1P1,
                                    DRAROVEL_Point inLine1P2,
                                    DRAROVEL_Point inLine1P3,
                                    DRAROVEL_Point inCenter,
                                    ref double start,
                                    ref double stop)
        {

            double a1 = -1 * LorlaRel.RTL.__Global.ArcTan2(inLine1P1.Y - inCenter.Y, inLine1P1.X - inCenter.X);
            double a2 = -1 * LorlaRel.RTL.__Global.ArcTan2(inLine1P2.Y - inCenter.Y, inLine1P2.X - inCenter.X);
            double angle = -1 * LorlaRel.RTL.__Global.ArcTan2(inLine1P3.Y - inCenter.Y, inLine1P3.X - inCenter.X);

            // Lifts a2 by whole turns until it is not below a1, so the middle point lies within
            // one turn above the start.
            while (a2 < a1)
                a2 = a2 + TWOPI;

            // Lifts the end angle likewise until it is not below a2, so the three angles ascend.
            while (angle < a2)
                angle = angle + TWOPI;

            // If start to end now spans more than a full turn, the arc must run the other way;
            // both are lowered instead so the angles descend. Example: a1 = 0, a2 = 3π/2, angle =
            // π/2 becomes 5π/2, a span over 2π, so a2 drops to -π/2 and angle to -3π/2, giving
            // start 0 and stop -3π/2 through -π/2.
            if (angle - a1 > TWOPI)
            {
                while (a2 > a1)
                    a2 = a2 - TWOPI;
                while (angle > a2)
                    angle = angle - TWOPI;
            }

            // Only the start and end are returned; a2 serves only to fix the direction.
            start = a1;
            stop = angle;

        }
        /// <summary>
        /// A direct BlockCopy with explicit offsets on both sides; unlike the helpers above it
        /// tracks no position.
        /// </summary>
        internal static void fqQ(
                                    byte[] inSourceBuffer,
                                    int inSourceBufferPos,
                                    byte[] inTargetBuffer,
                                    int inTargetBufferPos,
                                    int inSize)
        {
            Buffer.BlockCopy(inSourceBuffer, inSourceBufferPos, inTargetBuffer, inTargetBufferPos,  inSize);
        }
        #region private functions

        #region Rounding helpers

        internal static int CqK(double num, double den)
        {
            // The quotient is rounded with RoundS and truncated to int.
            int rv = (int)LorlaRel.RTL.__Global.RoundS(num/den);
            return rv;
        }

        internal static int Eqz(double num, double den)
        {
            // Takes the floor of the quotient, then moves up one when GisIsSameValue, with
            // tolerance 1e-12, judges the quotient equal to the next integer. A quotient a hair
            // below 3 from floating-point error then gives 3 instead of 2.
            double val = num / den;
            int rv = LorlaRel.RTL.__Global.FloorS(val);
            if (GisIsSameValue(val, rv + 1, 1.0E-12))
                return rv + 1;
            return rv;
        }

        internal static int BNb(double num, double den)
        {
            // The ceiling counterpart of Eqz: a quotient a hair above 11 has ceiling 12 and is
            // lowered to 11 when GisIsSameValue judges it equal to 11.
            double val = num / den;
            int rv = LorlaRel.RTL.__Global.CeilS(val);
            if (GisIsSameValue(val, rv - 1, 1.0E-12))
                return rv - 1;
            return rv;
        }
        #endregion
        #endregion

        /// <summary>
        /// Compare two altitude zones.
        /// <param name="a">input zone</param>
        /// <param name="b">compare zone</param>
        /// </summary>
        internal static int XN5(DRAROVEL_AltitudeZone a, DRAROVEL_AltitudeZone b)
        {
            // Zones count as equal only when both bounds match within 1e-15. A zone that ends at
            // or before the other starts sorts first. Overlapping zones are ordered by MinVal:
            // [0,10] against [5,20] gives -1, and the reverse gives 1.
            if (GisIsSameValue(a.MinVal, b.MinVal, 1.0E-15) && GisIsSameValue(a.MaxVal, b.MaxVal, 1.0E-15))
                return 0;
            if (a.MaxVal <= b.MinVal)
                return -1;
            if (a.MaxVal > b.MinVal)
            {
                if (a.MinVal < b.MinVal)
                    return -1;
                return 1;
            }
            // Reached only when neither comparison above holds, as happens when a.MaxVal or
            // b.MinVal is NaN.
            return 0;
        }

        internal static string QNp(IntPtr ptr)
        {
            byte[] bytes;
            int length ;
            string rv;

            // A null pointer gives an empty string instead of reading from address zero.
            if (ptr == IntPtr.Zero)
            {
                rv = "";
                return rv;
            }
            length = 0;

            // Counts bytes up to the first zero byte, so the memory must be zero-terminated.
            while (Marshal.ReadByte(ptr, length) != 0)
                ++length;

            if (length == 0)
            {
                rv = "";
                return rv;
            }

            bytes = new byte[length];
            Marshal.Copy(ptr, bytes, 0, length);
            // The counted bytes are decoded as UTF-8; the terminator is not included.
            rv = Encoding.UTF8.GetString(bytes, 0, length);
            if (rv == null)
            {
                rv = "";
                return rv;
            }
            return rv;
        }

        internal static double xNN(double value)
        {
            double rv;
            // Values below the 0.1 threshold, negatives included, come back unchanged. Above it,
            // the digit argument passed to RoundTo steps from -5 up to 0 as value crosses 1, 10,
            // 100, KM_TO_M and 10000.
            if (value < GIS_PROGRESS_PERCENTAGE_THRESHOLD)
                rv = value;
            else if (value < 1)
                rv = LorlaRel.RTL.__Global.RoundTo(value, -5);
            else if (value < 10)
                rv = LorlaRel.RTL.__Global.RoundTo(value, -4);
            else if (value < 100)
                rv = LorlaRel.RTL.__Global.RoundTo(value, -3);
            else if (value < KM_TO_M)
                rv = LorlaRel.RTL.__Global.RoundTo(value, -2);
            else if (value < 10000)
                rv = LorlaRel.RTL.__Global.RoundTo(value, -1);
            else
                rv = LorlaRel.RTL.__Global.RoundTo(value, 0);
            return rv;
        }
    
        /// <summary>
        /// Shared instance, null until the first Fqe call creates it.
        /// </summary>
        internal static TPatrolRead ROj;

        internal static void tqi( string path)
        {
            // Before any Fqe call there is no instance, so the delete is skipped.
            if (ROj == null)
                return;
            ROj.Delete(path);
        }

        internal static void Fqe( string path)
        {
            // The instance is created on first use and then kept for all later calls.
            if (ROj == null)
                ROj = new TPatrolRead();
            ROj.Push(path);
        }
    }
}
