using BranoMex.Elements.System;

#pragma warning disable 109, 114, 219, 162, 628, 612
using SharpDX;
using SharpDX.Direct3D9;
namespace Internal
{
  /// <summary>
  /// Shared slot for a display mode; zero-filled until assigned.
  /// </summary>
  internal static class DisplayModeHolder
  {
    public static SharpDX.Direct3D9.DisplayMode Value;
  } // end of class DisplayModeHolder
} // end of namespace Internal
