using System;
using System.Runtime.InteropServices;

namespace LorlaRel.RENNORIX.Internal
{
    /// <summary>
    /// Native OpenCL callback of clSetMemObjectDestructorCallback.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.StdCall)]
    internal delegate void DRAROVEL_OpenCLPFN_memobjdestructorcallback(IntPtr _memobj, IntPtr _user_data);
}
