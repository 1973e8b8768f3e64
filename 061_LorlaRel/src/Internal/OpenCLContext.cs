/*
 * Creates an OpenCL context for a single device and reads back how many devices that context
 * reports, keeping both the handle and the count. The count is queried once, in the constructor,
 * through a four-byte unmanaged scratch buffer. doDestroy releases the context handle.
 */
using System;
using LorlaRel.RENNORIX.OpenCL;
using LorlaRel.RENNORIX;

namespace Internal
{
    internal class OpenCLContext: LorlaRel.RTL.DRAROVEL_ObjectDisposable
    {
        private const UInt32 CONTEXT_NUM_DEVICES = 0x1083;

        #region internal var

        internal IntPtr ContextHandle;
        internal UInt32 DeviceCount;

        #endregion internal var

        #region internal

        #endregion internal

        public OpenCLContext(
            IntPtr deviceId
        )
            : base()
        {
            LorlaRel.RENNORIX.Internal.DRAROVEL_OpenCLDeviceID device;
            LorlaRel.RENNORIX.Internal.DRAROVEL_OpenCLDeviceID[] devices = null;
            device.handle = deviceId;

            // The device list has exactly one entry, wrapping the given device id.
            Array.Resize(ref devices, 1);
            devices[0] = device;

            // No properties and no notify callback are passed. The status goes to
            // __Global.oclError, and the constructor continues whatever that status is.
            this.ContextHandle = LorlaRel.RENNORIX.OpenCL.__Global.clCreateContext(null, 1, devices, null, (IntPtr)0, out LorlaRel.RENNORIX.OpenCL.__Global.oclError);

            IntPtr buffer;

            // Four bytes hold the 32-bit count, and the buffer is freed straight after the count
            // is read from it.
            buffer = System.Runtime.InteropServices.Marshal.AllocHGlobal(4);
            LorlaRel.RENNORIX.OpenCL.__Global.oclError = LorlaRel.RENNORIX.OpenCL.__Global.clGetContextInfo(ContextHandle, CONTEXT_NUM_DEVICES, (IntPtr)4, buffer, out _);
            DeviceCount = ((UInt32)System.Runtime.InteropServices.Marshal.ReadInt32(buffer));
            System.Runtime.InteropServices.Marshal.FreeHGlobal(buffer);
        }
        #region protected
        protected internal override void doDestroy()
        {
            LorlaRel.RENNORIX.OpenCL.__Global.oclError = LorlaRel.RENNORIX.OpenCL.__Global.clReleaseContext(ContextHandle);

            base.doDestroy();
        }
        #endregion protected

        #region public

        public UInt32 GetDeviceCount()
        {
            return DeviceCount;
        }
        #endregion public
    }
}
