using System;

namespace LorlaRel.RENNORIX
{
  public static partial class __Global
  {
    /// <summary>
    ///   A vector of three floats, as the 3D renderer builds vertex positions and normals.
    /// </summary>
    internal static global::SharpDX.Vector3 xvBuilder( float _x, float _y, float _z )
    {
      return new global::SharpDX.Vector3( _x, _y, _z ) ;
    }
  }
}
