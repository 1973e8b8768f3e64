using BranoMex.Elements.System;

#pragma warning disable 109, 114, 219, 162, 628, 612
using SharpDX;
using SharpDX.Direct3D9;
namespace Internal
{
  /// <summary>
  /// Shared slot for a light definition; every field is zero until assigned.
  /// </summary>
  internal static class LightHolder
  {
    public static SharpDX.Direct3D9.Light Value;
  } // end of class LightHolder
} // end of namespace Internal
