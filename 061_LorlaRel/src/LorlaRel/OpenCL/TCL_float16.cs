using System.Runtime.InteropServices;

namespace LorlaRel.OpenCL {
/// <summary>
/// <para>
/// Native equivalent of OpenCL <c>float16</c> data type.
/// </para>
/// </summary>
    [StructLayout(LayoutKind.Explicit)]
    internal struct TCL_float16 {

#region  C methods and fields import

        /// <summary>
        ///  Vector of 16 32bit floating values
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        [FieldOffset(0x0)]
        public float[] f32 ;

#endregion

        /// <summary>
        ///  Create a vector with allocated values
        /// </summary>
        public TCL_float16() {
            // The length must equal SizeConst, 16, or marshalling fails. A default-initialised
            // struct leaves this array null. Native size is 16 × 4 = 64 bytes.
            f32 = new float[16] ;
        }

    }

}
