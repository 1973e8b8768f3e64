using BranoMex.Elements.System;

#pragma warning disable 109, 114, 219, 162, 628, 612
using SharpDX;
using SharpDX.Direct3D9;
namespace Internal
{
  /// <summary>
  /// Shared slot for a plane; all coefficients zero until assigned.
  /// </summary>
  internal static class PlaneHolder
  {
    public static SharpDX.Plane Value;
  } // end of class PlaneHolder
} // end of namespace Internal
