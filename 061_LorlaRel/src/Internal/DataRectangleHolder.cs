using BranoMex.Elements.System;

#pragma warning disable 109, 114, 219, 162, 628, 612
using SharpDX;
using SharpDX.Direct3D9;
namespace Internal
{
  /// <summary>
  /// Holds a locked data rectangle; the pointer inside stays valid only while its owner keeps the
  /// lock.
  /// </summary>
  internal static class DataRectangleHolder
  {
    public static SharpDX.DataRectangle Value;
  } // end of class DataRectangleHolder
} // end of namespace Internal
