using System;
using BranoMex.Elements.System;
namespace Internal
{
  /// <summary>
  /// Wraps a raw native handle; zero means none is held.
  /// </summary>
  internal struct NativeHandleA
  {
    public nint Handle;
  } // end of class NativeHandleA
} // end of namespace Internal
