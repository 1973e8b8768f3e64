/*
 * Pairs an unsigned size with a native pointer, size first.
 */
#pragma warning disable 1591
using System;

namespace Internal
{

  [System.CLSCompliant(false)]
  internal struct SizedPointer
  {
    internal uint   Size;
    internal IntPtr Pointer;
  }
}
