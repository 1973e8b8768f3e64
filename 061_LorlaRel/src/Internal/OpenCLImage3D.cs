/*
 * Creates a three-dimensional OpenCL image from a format pointer plus explicit width, height,
 * depth, row pitch and slice pitch, keeping copies of all of them as fields. Unlike OpenCLImage,
 * it takes no description structure; the sizes go straight to clCreateImage3D as separate
 * arguments. Memory flags are built the same way as for buffers. The native handle is released in
 * doDestroy, and every native status is written to __Global.oclError.
 */
using __Global = LorlaRel.RENNORIX.OpenCL.__Global;
using eOu = LorlaRel.RENNORIX.Internal.DRAROVEL_OpenCLImageFormat;
using System;
using LorlaRel.RENNORIX.OpenCL;
using LorlaRel.RENNORIX;

namespace Internal
{
    internal class OpenCLImage3D : LorlaRel.RTL.DRAROVEL_ObjectDisposable
    {
        #region internal var

        internal System.IntPtr ImageHandle;

        // need image format
        internal eOu ImageFormat;

        /// <summary>
        /// These hold the sizes exactly as passed to the constructor. They are recorded before the
        /// image is created and are not compared with anything the native call returns.
        /// </summary>
        internal System.UIntPtr Width;
        internal System.UIntPtr Height;
        internal System.UIntPtr Depth;
        internal System.UIntPtr RowPitch;
        internal System.UIntPtr SlicePitch;

        #endregion internal var

        public OpenCLImage3D(
            System.IntPtr context,
            LorlaRel.RENNORIX.OpenCL.DRAROVEL_OpenCLMemoryFlag flags,
            System.IntPtr imageFormat,
            System.UIntPtr width,
            System.UIntPtr height,
            System.UIntPtr depth,
            System.UIntPtr rowPitch,
            System.UIntPtr slicePitch,
            System.IntPtr hostPtr
            )
            : base()
        {
            // Uses the same bit mapping as OpenCLBuffer; for example, WriteOnly with AllocHostPtr
            // gives 2 | 16 = 18.
            System.UInt64 memFlags = 0;

            if ((flags & DRAROVEL_OpenCLMemoryFlag.ReadWrite) == DRAROVEL_OpenCLMemoryFlag.ReadWrite)
                memFlags |= 1;
            if ((flags & DRAROVEL_OpenCLMemoryFlag.WriteOnly) == DRAROVEL_OpenCLMemoryFlag.WriteOnly)
                memFlags |= 2;
            if ((flags & DRAROVEL_OpenCLMemoryFlag.ReadOnly) == DRAROVEL_OpenCLMemoryFlag.ReadOnly)
                memFlags |= 4;
            if ((flags & DRAROVEL_OpenCLMemoryFlag.UseHostPtr) == DRAROVEL_OpenCLMemoryFlag.UseHostPtr)
                memFlags |= 8;
            if ((flags & DRAROVEL_OpenCLMemoryFlag.AllocHostPtr) == DRAROVEL_OpenCLMemoryFlag.AllocHostPtr)
                memFlags |= 16;
            if ((flags & DRAROVEL_OpenCLMemoryFlag.CopyHostPtr) == DRAROVEL_OpenCLMemoryFlag.CopyHostPtr)
                memFlags |= 32;
            if ((flags & DRAROVEL_OpenCLMemoryFlag.HostWriteOnly) == DRAROVEL_OpenCLMemoryFlag.HostWriteOnly)
                memFlags |= 128;
            if ((flags & DRAROVEL_OpenCLMemoryFlag.HostReadOnly) == DRAROVEL_OpenCLMemoryFlag.HostReadOnly)
                memFlags |= 256;
            if ((flags & DRAROVEL_OpenCLMemoryFlag.HostNoAccess) == DRAROVEL_OpenCLMemoryFlag.HostNoAccess)
                memFlags |= 512;

            // A managed copy of the format structure, read before the create call, which still
            // receives the original pointer.
            ImageFormat = (eOu)System.Runtime.InteropServices.Marshal.PtrToStructure(imageFormat, typeof(eOu));

            Width = width;
            Height = height;
            Depth = depth;
            RowPitch = rowPitch;
            SlicePitch = slicePitch;

            // Each size is converted through ulong and long into an IntPtr for the binding. For
            // example, width 256, height 256 and depth 16 arrive as 256, 256 and 16.
            this.ImageHandle = __Global.clCreateImage3D( context, memFlags, imageFormat,
                                                 (System.IntPtr)(long)(ulong)Width,
                                                 (System.IntPtr)(long)(ulong)Height,
                                                 (System.IntPtr)(long)(ulong)Depth,
                                                 (System.IntPtr)(long)(ulong)RowPitch,
                                                 (System.IntPtr)(long)(ulong)SlicePitch,
                                                 hostPtr,
                                                 out __Global.oclError );
        }

        #region protected
        protected internal override void doDestroy()
        {
            __Global.oclError = __Global.clReleaseMemObject(ImageHandle);

            base.doDestroy();
        }
        #endregion protected
    }
}
