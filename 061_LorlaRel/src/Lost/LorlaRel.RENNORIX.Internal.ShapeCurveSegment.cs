namespace LorlaRel.RENNORIX.Internal
{
  /// <summary>
  /// One curve segment of a shape record with curves (the segment modifiers after the points),
  /// as DRAROVEL_GeometryFactory reads them: the index of the segment's first point, the segment
  /// type (1 circular arc, 4 Bezier curve, 5 elliptic arc) and the type's values.
  /// </summary>
  internal struct ShapeCurveSegment
  {
    /// <summary>Index of the segment's first point.</summary>
    public int    d5Wg ;
    /// <summary>Segment type.</summary>
    public int    z5WU ;
    /// <summary>Arc: centre or interior point X; Bezier: first control point X; ellipse: centre X.</summary>
    public double i5W0 ;
    /// <summary>Arc: centre or interior point Y; Bezier: first control point Y; ellipse: centre Y.</summary>
    public double c5W3 ;
    /// <summary>Bezier: second control point X; ellipse: rotation or direction.</summary>
    public double s5Wm ;
    /// <summary>Bezier: second control point Y; ellipse: semi-major axis.</summary>
    public double K5W8 ;
    /// <summary>Ellipse: ratio of minor to major axis.</summary>
    public double X5WB ;
    /// <summary>Arc and ellipse: flag bits.</summary>
    public int    x5Wi ;
  }
}
