using System;

namespace Internal
{
  /// <summary>
  /// Pointer-sized wrapper of a native memory handle, written from its caller:
  /// OpenCLKernel.SetBufferArgument copies a buffer handle into it and marshals it to native
  /// memory, since clSetKernelArg takes a pointer to the handle (4 bytes on x86, 8 on x64).
  /// </summary>
  internal struct BufferHandleWrapper
  {
    /// <summary>
    /// The native handle.
    /// </summary>
    public IntPtr n9Z ;
  }
}
