#pragma warning disable 1591
using System;

namespace Internal
{
  /// <summary>
  /// Called when the migraph_image goes out of scope (i.e. texture object is deleted)
  /// </summary>
  /// <param name="_ctx">external migraph_image handle</param>
  [System.Runtime.InteropServices.UnmanagedFunctionPointer( System.Runtime.InteropServices.CallingConvention.Cdecl )]
  internal delegate void ImageReleaseCallback(
      IntPtr  _ctx
  );
}
