namespace LorlaRel.RENNORIX
{
  /// <summary>
  /// Where a crossing of two contours lies (BoolContour.CrossingPosition in
  /// _gis.impl.sd.bool.cs), written from its caller: on the boundary or outside. Any other
  /// combination leaves the default, 0, which names no position.
  /// </summary>
  internal enum DRAROVEL_BoolOpPosition
  {
    ON_BOUNDARY = 1,
    OUTSIDE = 2
  }
}
