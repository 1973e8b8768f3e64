/*
 * Pairs a native pointer with a kind value of type zEf, kind first.
 */
#pragma warning disable 1591
using System;

namespace Internal
{

  [System.CLSCompliant(false)]
  internal struct KindPointer
  {
    public zEf  Kind;
    public IntPtr Pointer;
  }
}
