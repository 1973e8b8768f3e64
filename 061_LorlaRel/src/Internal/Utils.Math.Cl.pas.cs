/*
 * Declares plain data holders: a rectangle with an origin point, a width, a height and a long
 * Device value, plus a family of fixed-length vector structs. Each struct has one array field s
 * whose element type follows the name prefix and whose length equals the name's numeral. No
 * methods act on these types here; their only behaviour is that each struct's parameterless
 * constructor allocates its array.
 */
namespace Internal {
    using LorlaRel.RENNORIX ;
    using LorlaRel.RENNORIX.OpenCL;

    /// <summary>
    /// Rectangle (from left-bottom to right-top).
    /// </summary>
    internal class Rct {

      public long       Device ;

      /// <summary>
      /// Origin of the rectangle.
      /// </summary>
      public DRAROVEL_Point Origin ;

      /// <summary>
      /// Size at the X direction.
      /// </summary>
      public double     Width ;

      /// <summary>
      /// Size at the Y direction.
      /// </summary>
      public double     Height ;
    }
    /// <summary>
    /// Only new cl_ushort2() runs this constructor and gives s two zeroed elements;
    /// default(cl_ushort2), array elements of this struct type and uninitialised struct fields skip
    /// it and leave s null.
    /// </summary>
    internal struct cl_ushort2 {
      /// <summary>
      /// Because s is a reference, assigning or passing the struct copies only the reference, so
      /// every copy reads and writes the same underlying array; this holds for each struct below.
      /// </summary>
      internal ushort[] s;
        public cl_ushort2() {
          s = new ushort[2] ;
        }
      
     }
    internal struct cl_ushort4 {
      internal ushort[] s;
        public cl_ushort4() {
          s = new ushort[4] ;
        }
      
     }
    internal struct cl_ushort8 {
      internal ushort[] s;
        public cl_ushort8() {
          s = new ushort[8] ;
        }
      
     }
    internal struct cl_ushort16 {
      internal ushort[] s;
        public cl_ushort16() {
          s = new ushort[16] ;
        }
      
     }
    /// <summary>
    /// The char types use sbyte (signed 8-bit) while cl_uchar2 uses byte; for example cl_char16
    /// allocates 16 sbyte slots.
    /// </summary>
    internal struct cl_char2 {
      internal sbyte[] s;
        public cl_char2() {
          s = new sbyte[2] ;
        }
      
     }
    internal struct cl_char4 {
      internal sbyte[] s;
        public cl_char4() {
          s = new sbyte[4] ;
        }
      
     }
    internal struct cl_char16 {
      internal sbyte[] s;
        public cl_char16() {
          s = new sbyte[16] ;
        }
      
     }
    internal struct cl_uchar2 {
      internal byte[] s;
        public cl_uchar2() {
          s = new byte[2] ;
        }
      
     }
    internal struct cl_short2 {
      internal short[] s;
        public cl_short2() {
          s = new short[2] ;
        }
      
     }
    internal struct cl_short4 {
      internal short[] s;
        public cl_short4() {
          s = new short[4] ;
        }
      
     }
    internal struct cl_short8 {
      internal short[] s;
        public cl_short8() {
          s = new short[8] ;
        }
      
     }
    /// <summary>
    /// Uses ushort elements, the same storage as cl_ushort2, so any half values sit here as 16-bit
    /// patterns with no conversion in this type.
    /// </summary>
    internal struct cl_half2 {
      internal ushort[] s;
        public cl_half2() {
          s = new ushort[2] ;
        }
      
     }
    internal struct cl_half16 {
      internal ushort[] s;
        public cl_half16() {
          s = new ushort[16] ;
        }
      
     }
    internal struct cl_int2 {
      internal int[] s;
        public cl_int2() {
          s = new int[2] ;
        }
      
     }
    internal struct cl_int16 {
      internal int[] s;
        public cl_int16() {
          s = new int[16] ;
        }
      
     }
    internal struct cl_uint2 {
      internal uint[] s;
        public cl_uint2() {
          s = new uint[2] ;
        }
      
     }
    internal struct cl_uint8 {
      internal uint[] s;
        public cl_uint8() {
          s = new uint[8] ;
        }
      
     }
    internal struct cl_uint16 {
      internal uint[] s;
        public cl_uint16() {
          s = new uint[16] ;
        }
      
     }
    internal struct cl_long4 {
      internal long[] s;
        public cl_long4() {
          s = new long[4] ;
        }
      
     }
    internal struct cl_long16 {
      internal long[] s;
        public cl_long16() {
          s = new long[16] ;
        }
      
     }
    internal struct cl_ulong2 {
      internal ulong[] s;
        public cl_ulong2() {
          s = new ulong[2] ;
        }
      
     }
    internal struct cl_ulong4 {
      internal ulong[] s;
        public cl_ulong4() {
          s = new ulong[4] ;
        }
      
     }
    internal struct cl_float2 {
      internal float[] s;
        public cl_float2() {
          s = new float[2] ;
        }
      
     }
    /// <summary>
    /// Eight doubles take 64 bytes of element data, held in a separate heap array rather than
    /// inline in the struct.
    /// </summary>
    internal struct cl_double8 {
      internal double[] s;
        public cl_double8() {
          s = new double[8] ;
        }
      
     }
    internal struct cl_double16 {
      internal double[] s;
        public cl_double16() {
          s = new double[16] ;
        }
      
     }
}
