// Stand-in: the OpenCL device wrapper of the kernel (OpenCL.dll and a device are not part of this
// build). The platform list finds no platform, so DRAROVEL_OpenCLEngine reports OpenCL unavailable
// and the kernel takes its CPU path; device operations set oclError to CL_DEVICE_NOT_AVAILABLE.
namespace LorlaRel.RENNORIX.Internal
{
    /// <summary>
    /// A built OpenCL program.
    /// </summary>
    internal class oclProgram
    {
        internal oclKernel getKernel(string _name)
        {
            return oclDevice.notAvailable<oclKernel>();
        }
    }
}
