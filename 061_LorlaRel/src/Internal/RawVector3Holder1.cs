using BranoMex.Elements.System;

#pragma warning disable 109, 114, 219, 162, 628, 612
using SharpDX;
using SharpDX.Direct3D9;
namespace Internal
{
  /// <summary>
  /// One of two separate vector slots; writing this one leaves the second untouched.
  /// </summary>
  internal static class RawVector3Holder1
  {
    public static SharpDX.Mathematics.Interop.RawVector3 Value;
  } // end of class RawVector3Holder1
} // end of namespace Internal
