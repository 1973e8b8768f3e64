using System.Runtime.InteropServices;

namespace LorlaRel.OpenCL {
/// <summary>
/// <para>
/// Native equivalent of OpenCL <c>ushort16</c> data type.
/// </para>
/// </summary>
    [StructLayout(LayoutKind.Explicit)]
    internal struct TCL_ushort16 {

#region  C methods and fields import

        /// <summary>
        ///  Vector of 16 16bit unsigned values
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        [FieldOffset(0x0)]
        public ushort[] u16 ;

#endregion

        /// <summary>
        ///  Create a vector with allocated values
        /// </summary>
        public TCL_ushort16() {
            // The length must equal SizeConst, 16, or marshalling fails. A default-initialised
            // struct leaves this array null. Native size is 16 × 2 = 32 bytes in total.
            u16 = new ushort[16] ;
        }

    }

}
