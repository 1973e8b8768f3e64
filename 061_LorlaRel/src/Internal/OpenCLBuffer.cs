/*
 * Wraps one OpenCL memory buffer. The constructor turns the library's memory flag enum into a
 * native flag word, creates the buffer in the given context, and records its size. It also stores
 * a width and height, which it only keeps for callers to read back. The native handle lives in
 * BufferHandle, which OpenCLCommandQueue and OpenCLKernel read directly, and doDestroy releases
 * it. Native calls report status by writing the shared __Global.oclError field rather than by
 * throwing.
 */
using System;
using LorlaRel.RENNORIX.OpenCL;
using LorlaRel.RENNORIX;

namespace Internal
{
    internal class OpenCLBuffer : LorlaRel.RTL.DRAROVEL_ObjectDisposable
    {
        #region internal var
        internal System.IntPtr BufferHandle;
        internal System.UIntPtr BufferSize;

        internal System.Int32 Width;
        internal System.Int32 Height;
        #endregion internal var

        public OpenCLBuffer(
            System.IntPtr context,
            LorlaRel.RENNORIX.OpenCL.DRAROVEL_OpenCLMemoryFlag flags,
            System.UIntPtr size,
            System.IntPtr hostPtr,
            System.Int32 width,
            System.Int32 height
            )
            : base()
        {
            // Each wrapper flag set in flags adds its own OpenCL bit, so combinations add up; for
            // example, ReadWrite together with CopyHostPtr gives 1 | 32 = 33.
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

            BufferSize = size;
            Width = width;
            Height = height;

            // The size goes through ulong and long into the IntPtr the binding expects. The
            // creation status lands in __Global.oclError, and the returned handle is stored
            // whatever that status is.
            this.BufferHandle = LorlaRel.RENNORIX.OpenCL.__Global.clCreateBuffer(context, memFlags, (System.IntPtr)(long)(ulong)size, hostPtr, out LorlaRel.RENNORIX.OpenCL.__Global.oclError);
        }

        #region protected
        protected internal override void doDestroy()
        {
            // The buffer handle is released before the base class runs its own teardown.
            LorlaRel.RENNORIX.OpenCL.__Global.oclError = LorlaRel.RENNORIX.OpenCL.__Global.clReleaseMemObject(BufferHandle);

            base.doDestroy();
        }
        #endregion protected

        #region public
        public System.UIntPtr Size
        {
            get
            {
                return BufferSize;
            }
        }

        public System.Int32 GetWidth()
        {
            return Width;
        }

        public System.Int32 GetHeight()
        {
            return Height;
        }
        #endregion public
    }
}
