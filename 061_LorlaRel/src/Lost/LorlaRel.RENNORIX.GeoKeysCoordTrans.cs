namespace LorlaRel.RENNORIX
{
  /// <summary>
  ///   GeoTIFF coordinate transformation codes (ProjCoordTransGeoKey) that TLAS_Reader turns into
  ///   projections.
  /// </summary>
  internal static class GeoKeysCoordTrans
  {
    /// <summary>
    /// These values are the ones stored in ProjCoordTransGeoKey. 6 has no constant here, so a file
    /// carrying 6 matches none of them, the same as an unlisted code.
    /// </summary>
    internal const int CT_Unknown                       = 0 ;
    internal const int CT_TransverseMercator            = 1 ;
    internal const int CT_TransvMercator_Modified_Alaska = 2 ;
    internal const int CT_ObliqueMercator               = 3 ;
    internal const int CT_ObliqueMercator_Laborde       = 4 ;
    internal const int CT_ObliqueMercator_Rosenmund     = 5 ;
    internal const int CT_Mercator                      = 7 ;
    internal const int CT_LambertConfConic_2SP          = 8 ;
    internal const int CT_LambertConfConic_1SP          = 9 ;
    internal const int CT_LambertAzimEqualArea          = 10 ;
    internal const int CT_AlbersEqualArea               = 11 ;
    internal const int CT_AzimuthalEquidistant          = 12 ;
    internal const int CT_EquidistantConic              = 13 ;
    internal const int CT_Stereographic                 = 14 ;
    internal const int CT_PolarStereographic            = 15 ;
    internal const int CT_ObliqueStereographic          = 16 ;
    internal const int CT_Equirectangular               = 17 ;
    internal const int CT_CassiniSoldner                = 18 ;
    internal const int CT_Gnomic                        = 19 ;
    internal const int CT_MillerCylindrical             = 20 ;
    internal const int CT_Orthographic                  = 21 ;
    internal const int CT_Polyconic                     = 22 ;
    internal const int CT_Robinson                      = 23 ;
    internal const int CT_Sinusoidal                    = 24 ;
    internal const int CT_VanDerGrinten                 = 25 ;
    internal const int CT_NewZealandMapGrid             = 26 ;
    /// <summary>
    /// 27 is the south-oriented Transverse Mercator, the method of
    /// DRAROVEL_CSProjTransverseMercatorSouthOriented.
    /// </summary>
    internal const int CT_TransvMercator_SouthOrientated = 27 ;
    internal const int CT_CylindricalEqualArea          = 28 ;
  }
}
