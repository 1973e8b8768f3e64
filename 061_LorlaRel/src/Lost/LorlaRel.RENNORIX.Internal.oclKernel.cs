// Stand-in: the OpenCL device wrapper of the kernel (OpenCL.dll and a device are not part of this
// build). The platform list finds no platform, so DRAROVEL_OpenCLEngine reports OpenCL unavailable
// and the kernel takes its CPU path; device operations set oclError to CL_DEVICE_NOT_AVAILABLE.
using System;

namespace LorlaRel.RENNORIX.Internal
{
    /// <summary>
    /// A kernel of a program, with its work sizes and which argument slots are set (Age).
    /// </summary>
    internal class oclKernel
    {
        internal IntPtr krnHandl;
        internal string Name = "";
        internal int work_dim;
        internal nuint[] global_work_size = new nuint[3];
        internal nuint[] local_work_size = new nuint[3];
        internal bool[] Age;

        internal void setArg(uint _idx, uint _size, IntPtr _value) { oclDevice.notAvailable<object>(); }
        internal void setMemArg(uint _idx, oclMemBuf _buffer) { oclDevice.notAvailable<object>(); }
    }
}
