// The record types of EarClippingTriangulator, whose declarations are lost: their
// fields are written from EarClippingTriangulator's own uses.
namespace Internal
{
  /// <summary>
  /// A vertex of EarClippingTriangulator.
  /// </summary>
  internal struct TriangulatorVertex
  {
    /// <summary>Own index.</summary>
    public int index ;
    /// <summary>Next vertex in the ring.</summary>
    public int next ;
    /// <summary>Previous vertex in the ring.</summary>
    public int prev ;
    /// <summary>Ring (contour) number; 0 for the outer ring.</summary>
    public int ring ;
    /// <summary>1 once the vertex is clipped off, else 0.</summary>
    public int clipped ;
    /// <summary>Rank of the vertex in the sorted order.</summary>
    public int sortedRank ;
    /// <summary>Original vertex index (AddVertexWithIndex), -1 when not given.</summary>
    public int sourceIndex ;
    /// <summary>X.</summary>
    public double x ;
    /// <summary>Y.</summary>
    public double y ;
    /// <summary>Z.</summary>
    public double z ;
    /// <summary>Value carried with the vertex.</summary>
    public double value ;
    /// <summary>Normal X (AddVertexTuv).</summary>
    public float normalX ;
    /// <summary>Normal Y (AddVertexTuv).</summary>
    public float normalY ;
    /// <summary>Normal Z (AddVertexTuv).</summary>
    public float normalZ ;
    /// <summary>Texture U (AddVertexTuv).</summary>
    public float textureU ;
    /// <summary>Texture V (AddVertexTuv).</summary>
    public float textureV ;
  }

  /// <summary>
  /// A slot of EarClippingTriangulator's vertices sorted by X, then Y.
  /// </summary>
  internal struct TriangulatorSortedSlot
  {
    /// <summary>Index of the vertex in this slot.</summary>
    public int vertex ;
    /// <summary>X of the vertex.</summary>
    public double x ;
    /// <summary>Y of the vertex.</summary>
    public double y ;
  }

  /// <summary>
  /// A triangle emitted by EarClippingTriangulator: the coordinates of its three corners.
  /// </summary>
  internal struct TriangulatorTriangle
  {
    /// <summary>X of the first corner.</summary>
    public double x1 ;
    /// <summary>Y of the first corner.</summary>
    public double y1 ;
    /// <summary>Z of the first corner.</summary>
    public double z1 ;
    /// <summary>X of the second corner.</summary>
    public double x2 ;
    /// <summary>Y of the second corner.</summary>
    public double y2 ;
    /// <summary>Z of the second corner.</summary>
    public double z2 ;
    /// <summary>X of the third corner.</summary>
    public double x3 ;
    /// <summary>Y of the third corner.</summary>
    public double y3 ;
    /// <summary>Z of the third corner.</summary>
    public double z3 ;
  }

  /// <summary>
  /// Vertex indexes of a triangle emitted by EarClippingTriangulator.
  /// </summary>
  internal struct TriangulatorTriangleIndices
  {
    /// <summary>First vertex.</summary>
    public int first ;
    /// <summary>Second vertex.</summary>
    public int second ;
    /// <summary>Third vertex.</summary>
    public int third ;
  }

  /// <summary>
  /// A contour (part) of EarClippingTriangulator's input.
  /// </summary>
  internal struct TriangulatorContour
  {
    /// <summary>Own index.</summary>
    public int index ;
    /// <summary>First vertex of the contour.</summary>
    public int firstVertex ;
    /// <summary>Last vertex of the contour.</summary>
    public int lastVertex ;
    /// <summary>Start vertex when the contour was added.</summary>
    public int savedStartVertex ;
    /// <summary>Orientation flag set when the contour is closed.</summary>
    public bool isHole ;
  }
}
