using QMt = LorlaRel.RENNORIX.Internal.DRAROVEL_OpenCLImageFormat;
using mMq = Internal.MOL;
using DRAROVEL_ObjectDisposable = LorlaRel.RTL.DRAROVEL_ObjectDisposable;
namespace Internal {
  using System;
  using System.Runtime.InteropServices;

  using LorlaRel.RENNORIX;
  using LorlaRel.RENNORIX.OpenCL;

  /// <summary>
  /// OpenCL image memory object wrapper.
  /// </summary>
  internal class OpenCLImageObject : DRAROVEL_ObjectDisposable {
    /// <summary>
    /// Handle of the native image memory object.
    /// </summary>
    internal System.IntPtr Handle ;

    QMt imageFormat ;
    private mMq imageDesc;

      public OpenCLImageObject (
        System.IntPtr context,
        DRAROVEL_OpenCLMemoryFlag flags,
        IntPtr format,
        IntPtr desc,
        IntPtr data
      )
      {
        // Builds the native cl_mem_flags bit mask from the wrapper's flag enum, one bit per flag;
        // bit 64 is never set.
        ulong fl = 0;

        if ( ( ( int )( DRAROVEL_OpenCLMemoryFlag.ReadWrite ) & ( int )( flags ) ) != 0) fl |= 1; ///< The memory object will be read and written by a kernel.
        if ( ( ( int )( DRAROVEL_OpenCLMemoryFlag.WriteOnly ) & ( int )( flags ) ) != 0) fl |= 2; ///< The memory object will be written but not read by a kernel.
        if ( ( ( int )( DRAROVEL_OpenCLMemoryFlag.ReadOnly  ) & ( int )( flags ) ) != 0) fl |= 4; ///< The memory object is a read-only memory object when used inside a kernel.
        if ( ( ( int )( DRAROVEL_OpenCLMemoryFlag.UseHostPtr    ) & ( int )( flags ) ) != 0) fl |= 8;  ///< This flag is valid only if host_ptr is not NULL. If specified, it indicates that the application wants the OpenCL implementation to use memory referenced by host_ptr as the storage bits for the memory object.
        if ( ( ( int )( DRAROVEL_OpenCLMemoryFlag.AllocHostPtr    ) & ( int )( flags ) ) != 0) fl |= 16; ///< This flag specifies that the application wants the OpenCL implementation to allocate memory for the memory object and ensure that the memory will remain valid as long as the memory object is valid.
        if ( ( ( int )( DRAROVEL_OpenCLMemoryFlag.CopyHostPtr    ) & ( int )( flags ) ) != 0) fl |= 32; ///< This flag is valid only if host_ptr is not NULL.
        if ( ( ( int )( DRAROVEL_OpenCLMemoryFlag.HostWriteOnly     ) & ( int )( flags ) ) != 0) fl |= 128; ///< This flag specifies that the host will only write to the memory object (using clEnqueueWrite* , and will not read from it.
        if ( ( ( int )( DRAROVEL_OpenCLMemoryFlag.HostReadOnly      ) & ( int )( flags ) ) != 0) fl |= 256; ///< This flag specifies that the host will only read from the memory object (using clEnqueueRead..., and will not write to it.
        if ( ( ( int )( DRAROVEL_OpenCLMemoryFlag.HostNoAccess      ) & ( int )( flags ) ) != 0) fl |= 512; ///< This flag specifies that the host will neither read from nor write to the memory object.

        // Copies of the format and descriptor are kept, while the original pointers go to
        // clCreateImage.
        imageFormat = ( QMt )Marshal.PtrToStructure(format, typeof(QMt));
        imageDesc = ( mMq )Marshal.PtrToStructure(desc, typeof(mMq));

        // The error code goes to a shared global, so it is overwritten by the next OpenCL call;
        // Handle must be checked by the caller.
        Handle =  LorlaRel.RENNORIX.OpenCL.__Global.clCreateImage( context, fl, format, desc, data, out LorlaRel.RENNORIX.OpenCL.__Global.oclError ) ;
      }

      protected internal override void doDestroy()
      {
        // Releases the native image exactly once, as part of disposal; the release status replaces
        // the shared error value.
        LorlaRel.RENNORIX.OpenCL.__Global.oclError =  LorlaRel.RENNORIX.OpenCL.__Global.clReleaseMemObject( Handle ) ;

        base.doDestroy();
      }
  }
}
