using System;
using System.Runtime.InteropServices;

namespace LorlaRel.RENNORIX.Internal
{
    /// <summary>
    /// Native OpenCL build callback of clBuildProgram, clCompileProgram and clLinkProgram.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.StdCall)]
    internal delegate void DRAROVEL_OpenCLPFN_programnotify(IntPtr _program, IntPtr _user_data);
}
