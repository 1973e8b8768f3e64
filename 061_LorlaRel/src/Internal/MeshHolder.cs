using BranoMex.Elements.System;

#pragma warning disable 109, 114, 219, 162, 628, 612
using SharpDX;
using SharpDX.Direct3D9;
namespace Internal
{
  /// <summary>
  /// Holds a reference that stays null until assigned; disposal belongs to whoever created it.
  /// </summary>
  internal static class MeshHolder
  {
    public static SharpDX.Direct3D10.Mesh Value;
  } // end of class MeshHolder
} // end of namespace Internal
