using System.Runtime.InteropServices;

namespace LorlaRel.OpenCL {
/// <summary>
/// <para>
/// Native equivalent of OpenCL <c>uint2</c> data type.
/// </para>
/// </summary>
[StructLayout(LayoutKind.Explicit)]
    internal struct TCL_uint2 {

#region  C methods and fields import

        /// <summary>
        ///  Vector of 2 32bit unsigned values
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        [FieldOffset(0x0)]
        public uint[] u32 ;

#endregion

        /// <summary>
        ///  Create a vector with allocated values
        /// </summary>
        public TCL_uint2() {
            // The length must equal SizeConst, 2, or marshalling fails. A default-initialised
            // struct leaves this array null. Native size is 2 × 4 = 8 bytes.
            u32 = new uint[2] ;
        }

    }

}
