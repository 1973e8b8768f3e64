using BranoMex.Elements.System;

#pragma warning disable 109, 114, 219, 162, 628, 612
using SharpDX;
using SharpDX.Direct3D9;
namespace Internal
{
  /// <summary>
  /// One of two separate four-component vector slots; starts at all zeros.
  /// </summary>
  internal static class Vector4Holder1
  {
    public static SharpDX.Vector4 Value;
  } // end of class Vector4Holder1
} // end of namespace Internal
