using System;
using BranoMex.Elements.System;
namespace Internal
{
  /// <summary>
  /// Wraps a raw native handle; zero means none is held.
  /// </summary>
  internal struct NativeHandleD
  {
    public nint Handle;
  } // end of class NativeHandleD
} // end of namespace Internal
