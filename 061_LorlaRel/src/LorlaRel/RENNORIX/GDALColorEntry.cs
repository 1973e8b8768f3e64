/*
 * Holds one color table entry as four public 16-bit signed components. The struct has no methods,
 * so any range checking falls to the code that fills it.
 */
using System;

using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
    //:-------------------------------------------------------------------------
    internal struct GDALColorEntry
    //:-------------------------------------------------------------------------
    {
      public Int16 c1 ; // Red or Grayscale value
      public Int16 c2 ; // green
      public Int16 c3 ; // blue
      public Int16 c4 ; // alpha
    }

    //:-------------------------------------------------------------------------
}
