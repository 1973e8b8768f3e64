// Stand-in: the OpenCL device wrapper of the kernel (OpenCL.dll and a device are not part of this
// build). The platform list finds no platform, so DRAROVEL_OpenCLEngine reports OpenCL unavailable
// and the kernel takes its CPU path; device operations set oclError to CL_DEVICE_NOT_AVAILABLE.
using System;
using LorlaRel.RENNORIX.OpenCL;

namespace LorlaRel.RENNORIX.Internal
{
    /// <summary>
    /// One OpenCL device: its description, and the factory of its contexts, programs and buffers.
    /// </summary>
    internal class oclDevice
    {
        /// <summary>
        /// OpenCL status CL_DEVICE_NOT_AVAILABLE.
        /// </summary>
        internal const int CL_DEVICE_NOT_AVAILABLE = -2;

        internal DRAROVEL_OpenCLDeviceInfo oclDvInf;
        internal string Name = "";
        internal string Version = "";

        internal string oc_Vendor() { return ""; }
        internal string oc_Profile() { return ""; }
        internal string oc_OpenCLCVersion() { return ""; }
        internal string oc_DriverVersion() { return ""; }
        internal nuint oc_WorkGroupSize() { return 0; }
        internal uint oc_ClockFrequency() { return 0; }
        internal ulong oc_MemoryAllocationSize() { return 0; }
        internal uint oc_ComputeUnits() { return 0; }
        internal bool isAvailable() { return false; }
        internal DRAROVEL_OpenCLDeviceType getType() { return DRAROVEL_OpenCLDeviceType.CPU; }
        internal int getExtensionCount() { return 0; }
        internal string getExtension(int _idx) { return ""; }

        internal oclContext createContext(bool _outOfOrder, bool _profiling)
        {
            return notAvailable<oclContext>();
        }

        internal oclProgram createProgram(string _source, string _options)
        {
            return notAvailable<oclProgram>();
        }

        internal oclProgram createProgram(oclProgramBinary _binary, string _options)
        {
            return notAvailable<oclProgram>();
        }

        internal oclMemBuf createBuffer(DRAROVEL_OpenCLMemoryFlag _flags, UInt32 _size, int _data, int _kernel, int _argument)
        {
            return notAvailable<oclMemBuf>();
        }

        internal static T notAvailable<T>() where T : class
        {
            LorlaRel.RENNORIX.OpenCL.__Global.oclError = CL_DEVICE_NOT_AVAILABLE;
            return null;
        }
    }
}
