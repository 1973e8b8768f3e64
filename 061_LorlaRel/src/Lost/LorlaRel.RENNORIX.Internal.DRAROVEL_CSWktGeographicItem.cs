namespace LorlaRel.RENNORIX.Internal
{
  /// <summary>
  /// One geographic system of the raster-file datum table, written from DRAROVEL_LayerECW's use:
  /// the layer looks a file's datum name up in __Global.CSWktFactory() and, where the name has no
  /// EPSG system, builds the ellipsoid, datum and geographic system from these values.
  /// </summary>
  internal class DRAROVEL_CSWktGeographicItem
  {
    /// <summary>EPSG code of the geographic system; one that the system list does not know is built anew.</summary>
    public int EPSG ;

    /// <summary>Name (WKT) of the datum and of the geographic system built from it.</summary>
    public string WKT ;

    /// <summary>Name (WKT) of the ellipsoid.</summary>
    public string EllipsoidWKT ;

    /// <summary>Semi-major axis of the ellipsoid.</summary>
    public double SemiMajor ;

    /// <summary>Inverse flattening of the ellipsoid.</summary>
    public double InverseFlattening ;
  }
}
