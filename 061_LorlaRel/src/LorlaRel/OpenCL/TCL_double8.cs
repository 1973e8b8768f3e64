using System.Runtime.InteropServices;

namespace LorlaRel.OpenCL {
/// <summary>
/// <para>
/// Native equivalent of OpenCL <c>double8</c> data type.
/// </para>
/// </summary>
[StructLayout(LayoutKind.Explicit)]
    internal struct TCL_double8 {

#region  C methods and fields import

        /// <summary>
        ///  Vector of 8 64bit floating values
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        [FieldOffset(0x0)]
        public double[] f64 ;

#endregion

        /// <summary>
        ///  Create a vector with allocated values
        /// </summary>
        public TCL_double8() {
            // The length must equal SizeConst, 8, or marshalling fails. A default-initialised
            // struct leaves this array null. Native size is 8 × 8 = 64 bytes.
            f64 = new double[8] ;
        }

    }

}
