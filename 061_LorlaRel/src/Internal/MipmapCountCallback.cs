#pragma warning disable 1591
using System;

namespace Internal
{
  /// <summary>
  /// Called by migraph_image_register() .
  /// Returns mipmap count
  /// </summary>
  /// <param name="_add">external migraph_image handle</param>
  /// <returns></returns>
  [System.Runtime.InteropServices.UnmanagedFunctionPointer( System.Runtime.InteropServices.CallingConvention.Cdecl )]
  internal delegate int MipmapCountCallback(
      IntPtr  _add
  );
}
