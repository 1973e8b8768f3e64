namespace Internal
{
  /// <summary>
  /// 4x4 single-precision matrix of the imported 3D scenes (SceneNode.Transformation), written
  /// from its callers (MatrixUtils, SceneNode): sixteen fields, row after row, in the order that
  /// MatrixUtils.Identity lists them; the diagonal is NXv4, rXvg, XXv7, JXvU and the last column
  /// (EXvy, CXvw, QXva) is the translation that MatrixUtils.Transform adds. The layout is that of
  /// the native importer's matrix, which the scene reader copies as is.
  /// </summary>
  [System.Runtime.InteropServices.StructLayout( System.Runtime.InteropServices.LayoutKind.Sequential )]
  internal struct SceneMatrix
  {
    public float NXv4 ;
    public float RXvf ;
    public float gXvl ;
    public float EXvy ;

    public float PXv9 ;
    public float rXvg ;
    public float HXvJ ;
    public float CXvw ;

    public float xXvT ;
    public float vXv8 ;
    public float XXv7 ;
    public float QXva ;

    public float pXv6 ;
    public float kXvi ;
    public float SXvL ;
    public float JXvU ;
  }
}
