using System.Runtime.InteropServices;

namespace LorlaRel.OpenCL {
/// <summary>
/// <para>
/// Native equivalent of OpenCL <c>int2</c> data type.
/// </para>
/// </summary>
[StructLayout(LayoutKind.Explicit)]
    internal struct TCL_int2 {

#region  C methods and fields import

        /// <summary>
        ///  Vector of 2 32bit signed values
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        [FieldOffset(0x0)]
        public int[] i32 ;

#endregion

        /// <summary>
        ///  Create a vector with allocated values
        /// </summary>
        public TCL_int2() {
            // The length must equal SizeConst, 2, or marshalling fails. A default-initialised
            // struct leaves this array null. Native size is 2 × 4 = 8 bytes.
            i32 = new int[2] ;
        }

    }

}
