using System;
using BranoMex.Elements.System;
namespace Internal
{
  /// <summary>
  /// Wraps a raw native handle; zero means none is held.
  /// </summary>
  internal struct NativeHandleC
  {
    public nint Handle;
  } // end of class NativeHandleC
} // end of namespace Internal
