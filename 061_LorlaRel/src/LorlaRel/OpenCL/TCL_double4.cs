using System.Runtime.InteropServices;

namespace LorlaRel.OpenCL {
/// <summary>
/// <para>
/// Native equivalent of OpenCL <c>double4</c> data type.
/// </para>
/// </summary>
[StructLayout(LayoutKind.Explicit)]
    internal struct TCL_double4 {

#region  C methods and fields import

        /// <summary>
        ///  Vector of 4 64bit floating values
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        [FieldOffset(0x0)]
        public double[] f64 ;

#endregion

        /// <summary>
        ///  Create a vector with allocated values
        /// </summary>
        public TCL_double4() {
            // The length must equal SizeConst, 4, or marshalling fails. A default-initialised
            // struct leaves this array null. Native size is 4 × 8 = 32 bytes.
            f64 = new double[4] ;
        }

    }

}
