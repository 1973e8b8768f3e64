using System.Runtime.InteropServices;

namespace LorlaRel.OpenCL {
/// <summary>
/// <para>
/// Native equivalent of OpenCL <c>ushort8</c> data type.
/// </para>
/// </summary>
    [StructLayout(LayoutKind.Explicit)]
    internal struct TCL_ushort8 {

#region  C methods and fields import

        /// <summary>
        ///  Vector of 8 16bit unsigned values
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        [FieldOffset(0x0)]
        public ushort[] u16 ;

#endregion

        /// <summary>
        ///  Create a vector with allocated values
        /// </summary>
        public TCL_ushort8() {
            // The length must equal SizeConst, 8, or marshalling fails. A default-initialised
            // struct leaves this array null. Native size is 8 × 2 = 16 bytes.
            u16 = new ushort[8] ;
        }

    }

}
