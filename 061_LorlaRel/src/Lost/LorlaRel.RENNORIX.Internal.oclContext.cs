// Stand-in: the OpenCL device wrapper of the kernel (OpenCL.dll and a device are not part of this
// build). The platform list finds no platform, so DRAROVEL_OpenCLEngine reports OpenCL unavailable
// and the kernel takes its CPU path; device operations set oclError to CL_DEVICE_NOT_AVAILABLE.
using System;

namespace LorlaRel.RENNORIX.Internal
{
    /// <summary>
    /// An OpenCL context with its command queue.
    /// </summary>
    internal class oclContext
    {
        internal void enquWriteBuffer(oclMemBuf _buffer, UInt32 _size, IntPtr _data) { oclDevice.notAvailable<object>(); }
        internal void enquReadBuffer(oclMemBuf _buffer, UInt32 _size, IntPtr _data) { oclDevice.notAvailable<object>(); }
        internal void enquTask(oclKernel _kernel) { oclDevice.notAvailable<object>(); }
        internal void finish() { oclDevice.notAvailable<object>(); }
    }
}
