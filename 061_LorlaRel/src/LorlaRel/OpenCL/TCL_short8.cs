using System.Runtime.InteropServices;

namespace LorlaRel.OpenCL {
/// <summary>
/// <para>
/// Native equivalent of OpenCL <c>short8</c> data type.
/// </para>
/// </summary>
    [StructLayout(LayoutKind.Explicit)]
    internal struct TCL_short8 {

#region  C methods and fields import

        /// <summary>
        ///  Vector of 8 16bit signed values
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        [FieldOffset(0x0)]
        public short[] i16 ;

#endregion

        /// <summary>
        ///  Create a vector with allocated values
        /// </summary>
        public TCL_short8() {
            // The length must equal SizeConst, 8, or marshalling fails. A default-initialised
            // struct leaves this array null. Native size is 8 × 2 = 16 bytes.
            i16 = new short[8] ;
        }

    }

}
