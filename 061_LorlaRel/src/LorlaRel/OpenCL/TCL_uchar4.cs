using System.Runtime.InteropServices;

namespace LorlaRel.OpenCL {
/// <summary>
/// <para>
/// Native equivalent of OpenCL <c>uchar4</c> data type.
/// </para>
/// </summary>
[StructLayout(LayoutKind.Explicit)]
    internal struct TCL_uchar4 {

#region  C methods and fields import

        /// <summary>
        ///  Vector of 4 8bit unsigned values
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        [FieldOffset(0x0)]
        public byte[] u8 ;

#endregion

        /// <summary>
        ///  Create a vector with allocated values
        /// </summary>
        public TCL_uchar4() {
            // The length must equal SizeConst, 4, or marshalling fails. A default-initialised
            // struct leaves this array null. Native size is 4 × 1 = 4 bytes.
            u8 = new byte[4] ;
        }

    }

}
