using System.Runtime.InteropServices;

namespace LorlaRel.OpenCL {
/// <summary>
/// <para>
/// Native equivalent of OpenCL <c>uint8</c> data type.
/// </para>
/// </summary>
[StructLayout(LayoutKind.Explicit)]
    internal struct TCL_uint8 {

#region  C methods and fields import

        /// <summary>
        ///  Vector of 8 32bit unsigned values
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        [FieldOffset(0x0)]
        public uint[] u32 ;

#endregion

        /// <summary>
        ///  Create a vector with allocated values
        /// </summary>
        public TCL_uint8() {
            // The length must equal SizeConst, 8, or marshalling fails. A default-initialised
            // struct leaves this array null. Native size is 8 × 4 = 32 bytes.
            u32 = new uint[8] ;
        }

    }

}
