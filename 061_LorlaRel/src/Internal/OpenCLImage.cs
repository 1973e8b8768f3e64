/*
 * Creates an OpenCL image from unmanaged format and description structures supplied by the caller,
 * and owns its native handle until doDestroy releases it. Before creation, both structures are
 * copied into managed fields. This gives the object its own snapshot of format and description,
 * independent of the caller's memory. Flag translation matches OpenCLBuffer bit for bit, and the
 * creation status goes into __Global.oclError.
 */
using __Global = LorlaRel.RENNORIX.OpenCL.__Global;
using eOu = LorlaRel.RENNORIX.Internal.DRAROVEL_OpenCLImageFormat;
using System;
using LorlaRel.RENNORIX.OpenCL;
using LorlaRel.RENNORIX;

namespace Internal
{
    internal class OpenCLImage : LorlaRel.RTL.DRAROVEL_ObjectDisposable
    {
        #region internal var

        internal System.IntPtr ImageHandle;

        // need image format
        internal eOu ImageFormat;

        // need image description
        internal MOL ImageDescription;

        #endregion internal var

        public OpenCLImage(
            System.IntPtr context,
            LorlaRel.RENNORIX.OpenCL.DRAROVEL_OpenCLMemoryFlag flags,
            System.IntPtr imageFormat,
            System.IntPtr imageDescription,
            System.IntPtr hostPtr
            )
            : base()
        {
            // For example, ReadOnly together with UseHostPtr yields 4 | 8 = 12.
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

            // PtrToStructure copies the pointed-to bytes, so later changes at imageFormat or
            // imageDescription do not reach these fields.
            ImageFormat = (eOu)System.Runtime.InteropServices.Marshal.PtrToStructure(imageFormat, typeof(eOu));
            ImageDescription = (MOL)System.Runtime.InteropServices.Marshal.PtrToStructure(imageDescription, typeof(MOL));

            // clCreateImage reads the original pointers, not the managed copies.
            this.ImageHandle = __Global.clCreateImage(context, memFlags, imageFormat, imageDescription, hostPtr, out __Global.oclError);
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
