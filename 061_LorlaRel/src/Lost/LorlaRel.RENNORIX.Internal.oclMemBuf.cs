// Stand-in: the OpenCL device wrapper of the kernel (OpenCL.dll and a device are not part of this
// build). The platform list finds no platform, so DRAROVEL_OpenCLEngine reports OpenCL unavailable
// and the kernel takes its CPU path; device operations set oclError to CL_DEVICE_NOT_AVAILABLE.
namespace LorlaRel.RENNORIX.Internal
{
    /// <summary>
    /// A device buffer bound to one argument of one kernel.
    /// </summary>
    internal class oclMemBuf
    {
        private readonly int kernel;
        private readonly int argument;

        internal oclMemBuf(int _kernel, int _argument)
        {
            kernel = _kernel;
            argument = _argument;
        }

        internal int getKernel() { return kernel; }
        internal int getArgument() { return argument; }
    }
}
