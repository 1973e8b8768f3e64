using System;
using System.Runtime.InteropServices;

namespace LorlaRel.RENNORIX.Internal
{
    /// <summary>
    /// Native OpenCL context error callback of clCreateContext.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.StdCall)]
    internal delegate void DRAROVEL_OpenCLPFN_notify(IntPtr _errinfo, IntPtr _private_info, IntPtr _cb, IntPtr _user_data);
}
