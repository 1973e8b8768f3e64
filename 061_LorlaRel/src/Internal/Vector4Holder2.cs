using BranoMex.Elements.System;

#pragma warning disable 109, 114, 219, 162, 628, 612
using SharpDX;
using SharpDX.Direct3D9;
namespace Internal
{
  /// <summary>
  /// Second four-component vector slot, independent of the first one.
  /// </summary>
  internal static class Vector4Holder2
  {
    public static SharpDX.Vector4 Value;
  } // end of class Vector4Holder2
} // end of namespace Internal
