using System.Runtime.InteropServices;

namespace LorlaRel.OpenCL {
/// <summary>
/// <para>
/// Native equivalent of OpenCL <c>short4</c> data type.
/// </para>
/// </summary>
    [StructLayout(LayoutKind.Explicit)]
    internal struct TCL_short4 {

#region  C methods and fields import

        /// <summary>
        ///  Vector of 4 16bit signed values
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        [FieldOffset(0x0)]
        public short[] i16 ;

#endregion

        /// <summary>
        ///  Create a vector with allocated values
        /// </summary>
        public TCL_short4() {
            // The length must equal SizeConst, 4, or marshalling fails. A default-initialised
            // struct leaves this array null. Native size is 4 × 2 = 8 bytes.
            i16 = new short[4] ;
        }

    }

}
