using System;

namespace LorlaRel.RENNORIX.OpenCL
{
    #region Enums

    /// <summary>
    /// OpenCL device type.
    /// </summary>
    public enum DRAROVEL_OpenCLDeviceType
    {
        /// <summary>
        /// CPU device.
        /// </summary>
        CPU = 0,

        /// <summary>
        /// GPU device.
        /// </summary>
        GPU = 1,

        /// <summary>
        /// Dedicated accelerator device.
        /// </summary>
        Accelerator = 2
    }

    /// <summary>
    /// OpenCL memory flags.
    /// </summary>
    [Flags]
    public enum DRAROVEL_OpenCLMemoryFlag
    {
        /// <summary>
        /// Read and write access for kernel.
        /// </summary>
        ReadWrite = 1,

        /// <summary>
        /// Write only access for kernel.
        /// </summary>
        WriteOnly = 2,

        /// <summary>
        /// Read only access for kernel.
        /// </summary>
        ReadOnly = 4,

        /// <summary>
        /// Use host memory.
        /// </summary>
        UseHostPtr = 8,

        /// <summary>
        /// Allocate host accessible memory.
        /// </summary>
        AllocHostPtr = 16,

        /// <summary>
        /// Copy host memory.
        /// </summary>
        CopyHostPtr = 32,

        /// <summary>
        /// Write only access for host.
        /// </summary>
        HostWriteOnly = 64,

        /// <summary>
        /// Read only access for host.
        /// </summary>
        HostReadOnly = 128,

        /// <summary>
        /// No access for host.
        /// </summary>
        HostNoAccess = 256
    }

    #endregion
}
