using System;
using BranoMex.Elements.System;
namespace Internal
{
  /// <summary>
  /// Wraps a raw native handle; zero means none is held.
  /// </summary>
  internal struct NativeHandleE
  {
    public nint Handle;
  } // end of class NativeHandleE
} // end of namespace Internal
