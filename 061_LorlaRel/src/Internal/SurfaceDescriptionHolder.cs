using BranoMex.Elements.System;

#pragma warning disable 109, 114, 219, 162, 628, 612
using SharpDX;
using SharpDX.Direct3D9;
namespace Internal
{
  /// <summary>
  /// Static slot for a surface description, shared process-wide; the default value is zero-filled
  /// until first assignment.
  /// </summary>
  internal static class SurfaceDescriptionHolder
  {
    public static SharpDX.Direct3D9.SurfaceDescription Value;
  } // end of class SurfaceDescriptionHolder
} // end of namespace Internal
