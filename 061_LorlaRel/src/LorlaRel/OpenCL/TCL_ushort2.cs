using System.Runtime.InteropServices;

namespace LorlaRel.OpenCL {
/// <summary>
/// <para>
/// Native equivalent of OpenCL <c>ushort2</c> data type.
/// </para>
/// </summary>
    [StructLayout(LayoutKind.Explicit)]
    internal struct TCL_ushort2 {

#region  C methods and fields import

        /// <summary>
        ///  Vector of 2 16bit unsigned values
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        [FieldOffset(0x0)]
        public ushort[] u16 ;

#endregion

        /// <summary>
        ///  Create a vector with allocated values
        /// </summary>
        public TCL_ushort2() {
            // The length must equal SizeConst, 2, or marshalling fails. A default-initialised
            // struct leaves this array null. Native size is 2 × 2 = 4 bytes.
            u16 = new ushort[2] ;
        }

    }

}
