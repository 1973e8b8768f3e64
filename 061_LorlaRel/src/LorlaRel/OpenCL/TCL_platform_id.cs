using System;


namespace LorlaRel.OpenCL {
/// <summary>
/// <para>
/// Native equivalent of OpenCL <c>_cl_platform_id *</c> data type.
/// </para>
/// </summary>
    internal struct TCL_platform_id {
        
        /// <summary>
        /// Opaque pointer-sized handle from the native library; it is never dereferenced here and
        /// stays IntPtr.Zero by default.
        /// </summary>
        public IntPtr handle;
    }

}
