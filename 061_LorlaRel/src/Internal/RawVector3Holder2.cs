using BranoMex.Elements.System;

#pragma warning disable 109, 114, 219, 162, 628, 612
using SharpDX;
using SharpDX.Direct3D9;
namespace Internal
{
  /// <summary>
  /// Second vector slot, independent of the first with the same type.
  /// </summary>
  internal static class RawVector3Holder2
  {
    public static SharpDX.Mathematics.Interop.RawVector3 Value;
  } // end of class RawVector3Holder2
} // end of namespace Internal
