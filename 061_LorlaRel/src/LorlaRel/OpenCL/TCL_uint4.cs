using System.Runtime.InteropServices;

namespace LorlaRel.OpenCL {
/// <summary>
/// <para>
/// Native equivalent of OpenCL <c>uint4</c> data type.
/// </para>
/// </summary>
[StructLayout(LayoutKind.Explicit)]
    internal struct TCL_uint4 {

#region  C methods and fields import

        /// <summary>
        ///  Vector of 4 32bit unsigned values
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        [FieldOffset(0x0)]
        public uint[] u32 ;

#endregion

        /// <summary>
        ///  Create a vector with allocated values
        /// </summary>
        public TCL_uint4() {
            // The length must equal SizeConst, 4, or marshalling fails. A default-initialised
            // struct leaves this array null. Native size is 4 × 4 = 16 bytes.
            u32 = new uint[4] ;
        }

    }

}
