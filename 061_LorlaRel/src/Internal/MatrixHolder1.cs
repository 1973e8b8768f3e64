using BranoMex.Elements.System;

#pragma warning disable 109, 114, 219, 162, 628, 612
using SharpDX;
using SharpDX.Direct3D9;
namespace Internal
{
  /// <summary>
  /// One of two matrix slots; starts as all zeros, not identity.
  /// </summary>
  internal static class MatrixHolder1
  {
    public static SharpDX.Matrix Value;
  } // end of class MatrixHolder1
} // end of namespace Internal
