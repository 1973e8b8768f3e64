using System.Runtime.InteropServices;

namespace LorlaRel.OpenCL {
/// <summary>
/// <para>
/// Native equivalent of OpenCL <c>uint16</c> data type.
/// </para>
/// </summary>
    [StructLayout(LayoutKind.Explicit)]
    internal struct TCL_uint16 {

#region  C methods and fields import

        /// <summary>
        ///  Vector of 16 32bit unsigned values
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        [FieldOffset(0x0)]
        public uint[] u32 ;

#endregion

        /// <summary>
        ///  Create a vector with allocated values
        /// </summary>
        public TCL_uint16() {
            // The length must equal SizeConst, 16, or marshalling fails. A default-initialised
            // struct leaves this array null. Native size is 16 × 4 = 64 bytes.
            u32 = new uint[16] ;
        }

    }

}
