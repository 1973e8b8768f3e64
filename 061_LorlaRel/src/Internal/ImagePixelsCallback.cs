#pragma warning disable 1591
using System;

namespace Internal
{
  /// <summary>
  /// Retrieves pixel data from external migraph_image. Returned pixels must be in BGRA order.
  /// This is required only when migraph_image contains a non-solid color pattern.
  /// </summary>
  /// <param name="_ctx">
  /// external migraph_image handle
  /// </param>
  /// <returns>
  /// pointer to pixel data of the mipmap level in the migraph_image
  /// </returns>
  [System.Runtime.InteropServices.UnmanagedFunctionPointer( System.Runtime.InteropServices.CallingConvention.Cdecl )]
  internal delegate IntPtr ImagePixelsCallback(
      IntPtr  _ctx
  );


}
