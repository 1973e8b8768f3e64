using BranoMex.Elements.System;

#pragma warning disable 109, 114, 219, 162, 628, 612
using SharpDX;
using SharpDX.Direct3D9;
namespace Internal
{
  /// <summary>
  /// Shared slot for a primitive type; starts at the enum's zero value.
  /// </summary>
  internal static class PrimitiveTypeHolder
  {
    public static SharpDX.Direct3D9.PrimitiveType Value;
  } // end of class PrimitiveTypeHolder
} // end of namespace Internal
