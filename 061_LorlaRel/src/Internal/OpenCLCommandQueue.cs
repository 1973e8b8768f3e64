/*
 * Creates one OpenCL command queue for a device and context, and moves data through it between
 * host memory and buffers or images. Each transfer is enqueued as a blocking call and then
 * followed by clFinish. So when a transfer method returns, the copy is done and everything queued
 * earlier has completed too. Each native call overwrites the shared __Global.oclError. A failing
 * enqueue returns before clFinish, which leaves the enqueue's error code there for the caller to
 * check.
 */
using __Global = LorlaRel.RENNORIX.OpenCL.__Global;
using mO4 = LorlaRel.RENNORIX.Internal.DRAROVEL_OpenCLEvent;
using System;
using LorlaRel.RENNORIX.OpenCL;
using LorlaRel.RENNORIX;

namespace Internal
{
    internal class OpenCLCommandQueue: LorlaRel.RTL.DRAROVEL_ObjectDisposable
    {
        #region internal var

        /// <summary>
        /// Native queue handle, used by every transfer method and released in doDestroy.
        /// </summary>
        internal System.IntPtr QueueHandle;

        #endregion internal var

        #region internal

        #endregion internal

        public OpenCLCommandQueue(
            System.IntPtr device,
            System.IntPtr context,
            System.Boolean outOfOrder,
            System.Boolean profiling
            )
            : base()
        {
            // Bit 1 requests out-of-order execution and bit 2 requests profiling. With both
            // arguments false the word stays 0, giving an in-order queue without profiling.
            System.UInt64 properties;

            properties = 0;

            if (outOfOrder)
                properties |= 1;

            if (profiling)
                properties |= 2;

            this.QueueHandle = __Global.clCreateCommandQueue( context, device, properties, out __Global.oclError);
        }

        #region protected
        protected internal override void doDestroy(
        )
        {
            __Global.oclError = __Global.clReleaseCommandQueue(this.QueueHandle);

            base.doDestroy();
        }
        #endregion protected

        #region public
        public void ReadBuffer(
            OpenCLBuffer buffer,
            System.UIntPtr size,
            System.IntPtr data
            )
        {
            mO4 eventHandle;

            // The literal 1 makes the read blocking and IntPtr.Zero makes it start at offset 0, so
            // size bytes are copied from the start of the buffer into data; no wait list is
            // passed.
            __Global.oclError = __Global.clEnqueueReadBuffer( this.QueueHandle, buffer.BufferHandle, 1, IntPtr.Zero, (IntPtr)(long)(ulong)size, data, 0, null, out eventHandle);
            if (__Global.oclError != 0)
                return;

            // Reached only when the enqueue succeeded; blocks until the queue has drained.
            __Global.oclError = __Global.clFinish(this.QueueHandle);
        }

        public void WriteBuffer(
            OpenCLBuffer buffer,
            System.UIntPtr size,
            System.IntPtr data
            )
        {
            mO4 eventHandle;

            // Works like ReadBuffer in the other direction: size bytes from data are written,
            // blocking, to the start of the buffer.
            __Global.oclError = __Global.clEnqueueWriteBuffer( this.QueueHandle, buffer.BufferHandle, 1, IntPtr.Zero, (IntPtr)(long)(ulong)size, data, 0, null, out eventHandle);
            if (__Global.oclError != 0)
                return;

            __Global.oclError = __Global.clFinish(this.QueueHandle);
        }

        public void ReadImage(
            WOG image,
            UIntPtr width,
            UIntPtr height,
            IntPtr data
            )
        {
            // The transfer covers a single 2D slice starting at the image corner: origin (0, 0, 0)
            // and region (width, height, 1). For example, a 640 by 480 image gives region 640,
            // 480, 1.
            UIntPtr[] originValues = new UIntPtr[3];
            UIntPtr[] regionValues = new UIntPtr[3];
            IntPtr[] origin = null;
            IntPtr[] region = null;
            mO4 eventHandle;

            originValues[0] = (UIntPtr)0u;
            originValues[1] = (UIntPtr)0u;
            originValues[2] = (UIntPtr)0u;

            regionValues[0] = width;
            regionValues[1] = height;
            regionValues[2] = (UIntPtr)1u;

            // The binding takes IntPtr arrays, so both three-element vectors are copied element by
            // element from UIntPtr into IntPtr through long.
            Array.Resize(ref origin, 3);
            for (
                int j = 0, i = 2;
                j <= i;
                ++j
            )
                origin[j] = (IntPtr)(long)(ulong)originValues[j];

            Array.Resize(ref region, 3);
            for (
                int j = 0, i = 2;
                j <= i;
                ++j
            )
                region[j] = (IntPtr)(long)(ulong)regionValues[j];

            // Row and slice pitch are passed as zero and the read is blocking, so data receives
            // the whole region in tightly packed rows.
            __Global.oclError = __Global.clEnqueueReadImage( this.QueueHandle, image.LgI, 1, origin, region, IntPtr.Zero, IntPtr.Zero, data, 0, null, out eventHandle);
            if (__Global.oclError != 0)
                return;

            __Global.oclError = __Global.clFinish(this.QueueHandle);
        }

        public void WriteImage(
            WOG image,
            UIntPtr width,
            UIntPtr height,
            IntPtr data
            )
        {
            UIntPtr[] originValues = new UIntPtr[3];
            UIntPtr[] regionValues = new UIntPtr[3];
            IntPtr[] origin = null;
            IntPtr[] region = null;
            mO4 eventHandle;

            originValues[0] = (UIntPtr)0u;
            originValues[1] = (UIntPtr)0u;
            originValues[2] = (UIntPtr)0u;

            regionValues[0] = width;
            regionValues[1] = height;
            regionValues[2] = (UIntPtr)1u;

            Array.Resize(ref origin, 3);
            for (
                int j = 0, i = 2;
                j <= i;
                ++j
            )
                origin[j] = (IntPtr)(long)(ulong)originValues[j];

            Array.Resize(ref region, 3);
            for (
                int j = 0, i = 2;
                j <= i;
                ++j
            )
                region[j] = (IntPtr)(long)(ulong)regionValues[j];

            // Mirrors ReadImage: same origin and region, with data copied from the host into the
            // WOG's LgI image.
            __Global.oclError = __Global.clEnqueueWriteImage( this.QueueHandle, image.LgI, 1, origin, region, IntPtr.Zero, IntPtr.Zero, data, 0, null, out eventHandle);
            if (__Global.oclError != 0)
                return;

            __Global.oclError = __Global.clFinish(this.QueueHandle);
        }

        /// <summary>
        /// Blocks until every command already on this queue has finished.
        /// </summary>
        public void Finish()
        {
            __Global.oclError = __Global.clFinish(this.QueueHandle);
        }

        #endregion public
    }
}
