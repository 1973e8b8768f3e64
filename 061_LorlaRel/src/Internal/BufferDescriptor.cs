using System;
using BranoMex.Elements.System;
namespace Internal
{
  /// <summary>
  /// Native buffer: a pointer, a total byte Size, and a per-element Stride.
  /// </summary>
  [System.CLSCompliant(false)]
  internal struct BufferDescriptor
  {
    internal nint Pointer;

    internal uint Size;

    internal uint Stride;
  } // end of class BufferDescriptor
} // end of namespace Internal
