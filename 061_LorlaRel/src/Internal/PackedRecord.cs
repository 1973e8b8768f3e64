using System;
using BranoMex.Elements.System;
namespace Internal
{
  /// <summary>
  /// Small tagged value: two byte fields followed by a 64-bit payload.
  /// </summary>
  internal struct PackedRecord
  {
    internal byte Kind;

    internal byte Flags;

    internal ulong Value;
  } // end of class PackedRecord
} // end of namespace Internal
