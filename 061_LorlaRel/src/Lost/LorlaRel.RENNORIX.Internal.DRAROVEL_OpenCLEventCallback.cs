using System;
using System.Runtime.InteropServices;

namespace LorlaRel.RENNORIX.Internal
{
    /// <summary>
    /// Native OpenCL callback of clSetEventCallback.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.StdCall)]
    internal delegate void DRAROVEL_OpenCLEventCallback(IntPtr _event, Int32 _event_command_exec_status, IntPtr _user_data);
}
