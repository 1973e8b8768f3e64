namespace LorlaRel.RENNORIX
{
  /// <summary>
  ///   Geometry type codes of a TWKB record (the low four bits of its type byte).
  /// </summary>
  public enum DRAROVEL_TwkbGeometryType
  {
    Point           = 1,
    LineString      = 2,
    Polygon         = 3,
    MultiPoint      = 4,
    MultiLineString = 5,
    MultiPolygon    = 6,
    Collection      = 7
  }
}
