using System.Runtime.InteropServices;

namespace LorlaRel.OpenCL {
/// <summary>
/// <para>
/// Native equivalent of OpenCL <c>uchar8</c> data type.
/// </para>
/// </summary>
[StructLayout(LayoutKind.Explicit)]
    internal struct TCL_uchar8 {

#region  C methods and fields import

        /// <summary>
        ///  Vector of 8 8bit unsigned values
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        [FieldOffset(0x0)]
        public byte[] u8 ;

#endregion

        /// <summary>
        ///  Create a vector with allocated values
        /// </summary>
        public TCL_uchar8() {
            // The length must equal SizeConst, 8, or marshalling fails. A default-initialised
            // struct leaves this array null. Native size is 8 × 1 = 8 bytes.
            u8 = new byte[8] ;
        }

    }

}
