using BranoMex.Elements.System;

#pragma warning disable 109, 114, 219, 162, 628, 612
using SharpDX;
using SharpDX.Direct3D9;
namespace Internal
{
  /// <summary>
  /// Shared slot for a viewport; a zero width and height until assigned.
  /// </summary>
  internal static class ViewportHolder
  {
    public static SharpDX.Viewport Value;
  } // end of class ViewportHolder
} // end of namespace Internal
