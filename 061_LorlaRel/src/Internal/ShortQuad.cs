/*
 * Holds four 16-bit integers packed with one-byte alignment, so the struct spans exactly eight
 * bytes with no padding.
 */
#pragma warning disable 1591
using System;
using System.Runtime.InteropServices;

namespace Internal
{

  [StructLayout(LayoutKind.Sequential, Pack = 1) ]
  internal struct ShortQuad
  {
    internal Int16    Value0;
    internal Int16    Value1;
    internal Int16    Value2;
    internal Int16    Value3;
  }
}
