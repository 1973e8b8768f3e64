using System.Runtime.InteropServices;

namespace LorlaRel.OpenCL {
/// <summary>
/// <para>
/// Native equivalent of OpenCL <c>float2</c> data type.
/// </para>
/// </summary>
[StructLayout(LayoutKind.Explicit)]
    internal struct TCL_float2 {

#region  C methods and fields import

        /// <summary>
        ///  Vector of 2 32bit floating values
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        [FieldOffset(0x0)]
        public float[] f32 ;

#endregion

        /// <summary>
        ///  Create a vector with allocated values
        /// </summary>
        public TCL_float2() {
            // The length must equal SizeConst, 2, or marshalling fails. A default-initialised
            // struct leaves this array null. Native size is 2 × 4 = 8 bytes.
            f32 = new float[2] ;
        }

    }

}
