// The record types of EarClippingTriangulator, whose declarations are lost: their
// fields are written from EarClippingTriangulator's own uses.
namespace Internal
{
  /// <summary>
  /// A vertex of EarClippingTriangulator.
  /// </summary>
  internal struct Epm
  {
    /// <summary>Own index.</summary>
    public int cpSm ;
    /// <summary>Next vertex in the ring.</summary>
    public int epON ;
    /// <summary>Previous vertex in the ring.</summary>
    public int NpOq ;
    /// <summary>Ring (contour) number; 0 for the outer ring.</summary>
    public int ypSB ;
    /// <summary>1 once the vertex is clipped off, else 0.</summary>
    public int EpOT ;
    /// <summary>Rank of the vertex in the sorted order.</summary>
    public int hpS8 ;
    /// <summary>Original vertex index (DpOv), -1 when not given.</summary>
    public int ApOc ;
    /// <summary>X.</summary>
    public double upSi ;
    /// <summary>Y.</summary>
    public double QpSe ;
    /// <summary>Z.</summary>
    public double zpSQ ;
    /// <summary>Value carried with the vertex.</summary>
    public double GpSK ;
    /// <summary>Normal X (LpOs).</summary>
    public float VpSz ;
    /// <summary>Normal Y (LpOs).</summary>
    public float TpOb ;
    /// <summary>Normal Z (LpOs).</summary>
    public float ApO5 ;
    /// <summary>Texture U (LpOs).</summary>
    public float JpOp ;
    /// <summary>Texture V (LpOs).</summary>
    public float xpOV ;
  }

  /// <summary>
  /// A slot of EarClippingTriangulator's vertices sorted by X, then Y.
  /// </summary>
  internal struct TriangulatorSortedSlot
  {
    /// <summary>Index of the vertex in this slot.</summary>
    public int PpOH ;
    /// <summary>X of the vertex.</summary>
    public double GpOA ;
    /// <summary>Y of the vertex.</summary>
    public double wpOL ;
  }

  /// <summary>
  /// A triangle emitted by EarClippingTriangulator: the coordinates of its three corners.
  /// </summary>
  internal struct TriangulatorTriangle
  {
    /// <summary>X of the first corner.</summary>
    public double EpO1 ;
    /// <summary>Y of the first corner.</summary>
    public double QpOS ;
    /// <summary>Z of the first corner.</summary>
    public double FpOO ;
    /// <summary>X of the second corner.</summary>
    public double SpOX ;
    /// <summary>Y of the second corner.</summary>
    public double ypOR ;
    /// <summary>Z of the second corner.</summary>
    public double xpOP ;
    /// <summary>X of the third corner.</summary>
    public double DpOt ;
    /// <summary>Y of the third corner.</summary>
    public double lpOo ;
    /// <summary>Z of the third corner.</summary>
    public double cpOr ;
  }

  /// <summary>
  /// Vertex indexes of a triangle emitted by EarClippingTriangulator.
  /// </summary>
  internal struct Wps
  {
    /// <summary>First vertex.</summary>
    public int mpO6 ;
    /// <summary>Second vertex.</summary>
    public int apOu ;
    /// <summary>Third vertex.</summary>
    public int KpOJ ;
  }

  /// <summary>
  /// A contour (part) of EarClippingTriangulator's input.
  /// </summary>
  internal struct Opc
  {
    /// <summary>Own index.</summary>
    public int gpOd ;
    /// <summary>First vertex of the contour.</summary>
    public int vpOy ;
    /// <summary>Last vertex of the contour.</summary>
    public int mpOG ;
    /// <summary>Start vertex when the contour was added.</summary>
    public int TpOW ;
    /// <summary>Orientation flag set when the contour is closed.</summary>
    public bool EpOE ;
  }
}
