using BranoMex.Elements.System;

#pragma warning disable 109, 114, 219, 162, 628, 612
using SharpDX;
using SharpDX.Direct3D9;
namespace Internal
{
  /// <summary>
  /// Shared slot for a material; all colours are zero until assigned.
  /// </summary>
  internal static class MaterialHolder
  {
    public static SharpDX.Direct3D9.Material Value;
  } // end of class MaterialHolder
} // end of namespace Internal
