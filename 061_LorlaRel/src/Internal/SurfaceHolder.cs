using BranoMex.Elements.System;

#pragma warning disable 109, 114, 219, 162, 628, 612
using SharpDX;
using SharpDX.Direct3D9;
namespace Internal
{
  /// <summary>
  /// Holds a surface reference, null until assigned; nothing here releases it.
  /// </summary>
  internal static class SurfaceHolder
  {
    public static SharpDX.Direct3D9.Surface Value;
  } // end of class SurfaceHolder
} // end of namespace Internal
