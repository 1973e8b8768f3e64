/*
 * Flat struct of scan geometry, restart counters and bit-reader state; BitBuffer is a ushort, so
 * it holds at most 16 bits, while BitCount is an int.
 */
using BranoMex.Elements.System;
namespace Internal
{
  internal struct ScanParameters
  {
    internal int Width;

    internal int Height;

    internal int ComponentCount;

    internal int McuWidth;

    internal int McuHeight;

    internal int McusPerRow;

    internal int RestartInterval;

    internal byte Marker;

    internal int RestartsToGo;

    internal int NextRestartNumber;

    internal int BitCount;

    internal ushort BitBuffer;
  } // end of class ScanParameters
} // end of namespace Internal
