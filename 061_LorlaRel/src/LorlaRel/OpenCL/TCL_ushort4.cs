using System.Runtime.InteropServices;

namespace LorlaRel.OpenCL {
/// <summary>
/// <para>
/// Native equivalent of OpenCL <c>ushort4</c> data type.
/// </para>
/// </summary>
[StructLayout(LayoutKind.Explicit)]
    internal struct TCL_ushort4 {

#region  C methods and fields import

        /// <summary>
        ///  Vector of 4 16bit unsigned values
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        [FieldOffset(0x0)]
        public ushort[] u16 ;

#endregion

        /// <summary>
        ///  Create a vector with allocated values
        /// </summary>
        public TCL_ushort4() {
            // The length must equal SizeConst, 4, or marshalling fails. A default-initialised
            // struct leaves this array null. Native size is 4 × 2 = 8 bytes.
            u16 = new ushort[4] ;
        }

    }

}
