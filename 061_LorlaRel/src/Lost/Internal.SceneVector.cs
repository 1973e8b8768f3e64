namespace Internal
{
  /// <summary>
  /// 3D single-precision vector of the imported 3D scenes, written from MatrixUtils.Transform:
  /// x (wXvA), y (dXvZ) and z (EXvz), laid out as the native importer's vector.
  /// </summary>
  [System.Runtime.InteropServices.StructLayout( System.Runtime.InteropServices.LayoutKind.Sequential )]
  internal struct SceneVector
  {
    public float wXvA ;
    public float dXvZ ;
    public float EXvz ;
  }
}
