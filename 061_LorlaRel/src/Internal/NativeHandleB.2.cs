using System;
using BranoMex.Elements.System;
namespace Internal
{
  /// <summary>
  /// Wraps a raw native handle; a separate type stops it being mixed up with the other handle
  /// wrappers.
  /// </summary>
  internal struct NativeHandleB
  {
    public nint Handle;
  } // end of class NativeHandleB
} // end of namespace Internal
