using System.Runtime.InteropServices;

namespace LorlaRel.OpenCL {
/// <summary>
/// <para>
/// Native equivalent of OpenCL <c>short16</c> data type.
/// </para>
/// </summary>
    [StructLayout(LayoutKind.Explicit)]
    internal struct TCL_short16 {

#region  C methods and fields import

        /// <summary>
        ///  Vector of 16 16bit signed values
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        [FieldOffset(0x0)]
        public short[] i16 ;

#endregion

        /// <summary>
        ///  Create a vector with allocated values
        /// </summary>
        public TCL_short16() {
            // The length must equal SizeConst, 16, or marshalling fails. A default-initialised
            // struct leaves this array null. Native size is 16 × 2 = 32 bytes.
            i16 = new short[16] ;
        }

    }

}
