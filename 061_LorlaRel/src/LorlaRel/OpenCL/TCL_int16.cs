using System.Runtime.InteropServices;

namespace LorlaRel.OpenCL {
/// <summary>
/// <para>
/// Native equivalent of OpenCL <c>int16</c> data type.
/// </para>
/// </summary>
[StructLayout(LayoutKind.Explicit)]
    internal struct TCL_int16 {

#region  C methods and fields import

        /// <summary>
        ///  Vector of 16 32bit signed values
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        [FieldOffset(0x0)]
        public int[] i32 ;

#endregion

        /// <summary>
        ///  Create a vector with allocated values
        /// </summary>
        public TCL_int16() {
            // The length must equal SizeConst, 16, or marshalling fails. A default-initialised
            // struct leaves this array null. Native size is 16 × 4 = 64 bytes.
            i32 = new int[16] ;
        }

    }

}
