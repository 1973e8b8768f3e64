/*
 * Holds an unsigned value followed by two native pointers, all in public fields.
 */
#pragma warning disable 1591
using System;

namespace Internal
{
  [System.CLSCompliant(false)]
  internal struct SizedPointers
  {
    public uint   Value;
    public IntPtr Pointer1;
    public IntPtr Pointer2;
  }
}
