// Stand-in: the OpenCL device wrapper of the kernel (OpenCL.dll and a device are not part of this
// build). The platform list finds no platform, so DRAROVEL_OpenCLEngine reports OpenCL unavailable
// and the kernel takes its CPU path; device operations set oclError to CL_DEVICE_NOT_AVAILABLE.
using System.Collections.Generic;
using LorlaRel.RENNORIX.OpenCL;

namespace LorlaRel.RENNORIX.Internal
{
    /// <summary>
    /// One OpenCL platform with its devices and extensions.
    /// </summary>
    internal class oclPlatform
    {
        internal DRAROVEL_OpenCLPlatformInfo oclPlInf;
        internal string Name = "";
        internal string Version = "";
        private readonly List<oclDevice> devices = new List<oclDevice>();
        private readonly List<string> extensions = new List<string>();

        internal string PlatformProfile() { return ""; }
        internal string Vendor() { return ""; }
        internal uint DeviceCount() { return (uint)devices.Count; }
        internal oclDevice getDevice(int _idx) { return devices[_idx]; }
        internal int getExtensionCount() { return extensions.Count; }
        internal string getExtension(int _idx) { return extensions[_idx]; }
    }
}
