/*
 * Wraps an OpenCL context built for one device handle and records how many devices the context
 * reports. The constructor creates the context and then queries its device count; each call writes
 * its status to the shared __Global.oclError, the second overwriting the first.
 */
using DRAROVEL_ObjectDisposable = LorlaRel.RTL.DRAROVEL_ObjectDisposable;
namespace LorlaRel.OpenCL
{
    using System;
    using System.Runtime.InteropServices;
    using LorlaRel.RENNORIX;

    /// <summary>
    /// Represents the information about context  in CL kernel
    /// </summary>
    internal class T_clContext : DRAROVEL_ObjectDisposable
    {
        /// <summary>
        /// Handle returned by clCreateContext and released in doDestroy.
        /// </summary>
        internal IntPtr pContext;
        internal UInt32 FDeviceCount;

        /// <summary>
        /// Class constructor
        /// </summary>
        /// <param name="_id">device ID</param>
        public T_clContext( IntPtr _id )
        {
            TCL_device_id[] pDevs = null;
            TCL_device_id id = new TCL_device_id();
            id.handle = _id;

            // Resizing the null array allocates a one-element array to hold the single device.
            Array.Resize(ref pDevs, 1);
            pDevs[0] = id;

            pContext = __Global.clCreateContext( null, 1, pDevs, null, 0, out __Global.oclError);

            // A 4-byte unmanaged buffer receives the count, which is read as a 32-bit integer and
            // then freed.
            IntPtr p_deviceCount = Marshal.AllocHGlobal(4);
            IntPtr param_value_ret;
            __Global.oclError = __Global.clGetContextInfo( pContext,
                __Types.CL_CONTEXT_NUM_DEVICES, 4, p_deviceCount, out param_value_ret);

            FDeviceCount = (UInt32)Marshal.ReadInt32(p_deviceCount);
            Marshal.FreeHGlobal(p_deviceCount);
        }

        /// <summary>
        /// Releasing used resources
        /// </summary>
        protected internal override void doDestroy()
        {
            // The context is released before the base class runs its own teardown.
            __Global.oclError = __Global.clReleaseContext( pContext );

            base.doDestroy()  ;
        }

        /// <summary>
        /// Gets the number of devices
        /// </summary>
        public UInt32 DeviceCount
        {
            get { return FDeviceCount; }
        }
    }
}
