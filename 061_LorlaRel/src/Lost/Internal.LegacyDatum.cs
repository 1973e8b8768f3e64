namespace Internal
{
  /// <summary>
  /// Legacy datum name of the list WPF (DRAROVEL3.CSAbstract.cs), written from its caller: the
  /// name stands for an EPSG datum code or, with code -1, for an ellipsoid given by its name, its
  /// semi-major axis and its inverse flattening (for example NAD27: Clarke_1866, 6378206.4,
  /// 294.978698213898).
  /// </summary>
  internal class LegacyDatum : LorlaRel.RENNORIX.DRAROVEL_CSAbstract
  {
    /// <summary>
    /// Ellipsoid name; empty when the datum is given by its EPSG code.
    /// </summary>
    public string EllipsoidName ;

    /// <summary>
    /// Semi-major axis of the ellipsoid in metres; 0 when the datum is given by its EPSG code.
    /// </summary>
    public double SemiMajorAxis ;

    /// <summary>
    /// Inverse flattening of the ellipsoid; 0 when the datum is given by its EPSG code.
    /// </summary>
    public double InverseFlattening ;

    public LegacyDatum( int _epsg, string _wkt, string _ellipsoid, double _a, double _rf )
      : base( _epsg, _wkt )
    {
      EllipsoidName = _ellipsoid ;
      SemiMajorAxis = _a ;
      InverseFlattening = _rf ;
    }
  }
}
