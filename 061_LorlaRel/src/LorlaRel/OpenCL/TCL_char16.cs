using System.Runtime.InteropServices;

namespace LorlaRel.OpenCL {
/// <summary>
/// <para>
/// Native equivalent of OpenCL <c>char16</c> data type.
/// </para>
/// </summary>
[StructLayout(LayoutKind.Explicit)]
    internal struct TCL_char16 {

#region  C methods and fields import

        /// <summary>
        ///  Vector of 16 8bit signed values
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16 )]
        [FieldOffset(0x0)]
        public sbyte[] i8 ;

#endregion

        /// <summary>
        ///  Create a vector with allocated values
        /// </summary>
        public TCL_char16() {
            // The length must equal SizeConst, 16, or marshalling fails. A default-initialised
            // struct leaves this array null. Native size is 16 × 1 = 16 bytes.
            i8 = new sbyte[16] ;
        }

    }

}
