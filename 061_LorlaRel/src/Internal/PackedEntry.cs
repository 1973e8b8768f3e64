/*
 * Holds two bytes followed by an unsigned 64-bit value.
 */
#pragma warning disable 1591
using System;

namespace Internal
{

  internal struct PackedEntry
  {
    internal byte   Byte1;
    internal byte   Byte2;

    internal UInt64 Value;
  }
}
