using BranoMex.Elements.System;

#pragma warning disable 109, 114, 219, 162, 628, 612
using SharpDX;
using SharpDX.Direct3D9;
namespace Internal
{
  /// <summary>
  /// Shared slot for mesh creation flags; zero until assigned.
  /// </summary>
  internal static class MeshFlagsHolder
  {
    public static SharpDX.Direct3D9.MeshFlags Value;
  } // end of class MeshFlagsHolder
} // end of namespace Internal
