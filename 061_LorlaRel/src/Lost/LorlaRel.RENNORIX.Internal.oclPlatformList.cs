// Stand-in: the OpenCL device wrapper of the kernel (OpenCL.dll and a device are not part of this
// build). The platform list finds no platform, so DRAROVEL_OpenCLEngine reports OpenCL unavailable
// and the kernel takes its CPU path; device operations set oclError to CL_DEVICE_NOT_AVAILABLE.
using System.Collections.Generic;

namespace LorlaRel.RENNORIX.Internal
{
    /// <summary>
    /// The OpenCL platforms of this machine (LorlaRel.RENNORIX.OpenCL.__Global.oclPlatforms).
    /// </summary>
    internal class oclPlatformList
    {
        private readonly List<oclPlatform> platforms = new List<oclPlatform>();

        internal int Count { get { return platforms.Count; } }

        internal int PlatformCount()
        {
            return platforms.Count;
        }

        internal oclPlatform getByIdx(int _idx)
        {
            return platforms[_idx];
        }

        /// <summary>
        /// First device of the first platform that has one; null when there is none.
        /// </summary>
        internal oclDevice getDefaultDevice()
        {
            foreach (var p in platforms)
                if (p.DeviceCount() > 0)
                    return p.getDevice(0);
            return null;
        }
    }
}
