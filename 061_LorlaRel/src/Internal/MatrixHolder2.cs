using BranoMex.Elements.System;

#pragma warning disable 109, 114, 219, 162, 628, 612
using SharpDX;
using SharpDX.Direct3D9;
namespace Internal
{
  /// <summary>
  /// Second matrix slot; starts as all zeros, not identity.
  /// </summary>
  internal static class MatrixHolder2
  {
    public static SharpDX.Matrix Value;
  } // end of class MatrixHolder2
} // end of namespace Internal
