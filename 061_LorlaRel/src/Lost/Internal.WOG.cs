using System;

namespace Internal
{
  /// <summary>
  /// OpenCL memory object that OpenCLCommandQueue reads and writes as a 2D image (ReadImage,
  /// WriteImage), written from its callers: they use only its native <c>cl_mem</c> handle, LgI.
  /// </summary>
  internal class WOG : LorlaRel.RTL.DRAROVEL_ObjectDisposable
  {
    /// <summary>
    /// Native handle of the image memory object.
    /// </summary>
    internal IntPtr LgI ;
  }
}
