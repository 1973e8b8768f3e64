using System;
using BranoMex.Elements.System;
namespace Internal
{
  /// <summary>
  /// Bit reader state: Buffer holds the pending bits and BitCount says how many of them are valid.
  /// </summary>
  internal struct BitBufferState
  {
    internal int Buffer;

    internal int BitCount;
  } // end of class BitBufferState
} // end of namespace Internal
