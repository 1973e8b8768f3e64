using System.Runtime.InteropServices;

namespace LorlaRel.OpenCL {
/// <summary>
/// <para>
/// Native equivalent of OpenCL <c>double2</c> data type.
/// </para>
/// </summary>
[StructLayout(LayoutKind.Explicit)]
    internal struct TCL_double2 {

#region  C methods and fields import

        /// <summary>
        ///  Vector of 2 64bit floating values
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        [FieldOffset(0x0)]
        public double[] f64 ;

#endregion

        /// <summary>
        ///  Create a vector with allocated values
        /// </summary>
        public TCL_double2() {
            // The length must equal SizeConst, 2, or marshalling fails. A default-initialised
            // struct leaves this array null. Native size is 2 × 8 = 16 bytes.
            f64 = new double[2] ;
        }

    }

}
