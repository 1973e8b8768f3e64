namespace LorlaRel.RENNORIX
{
  /// <summary>
  ///   GeoTIFF key ids and tags that TLAS_Reader resolves from a GeoKeyDirectory record.
  /// </summary>
  internal static class GeoKeys
  {
    /// <summary>
    /// These two carry the same numbers as GeoDoubleParams and GeoAsciiParams in
    /// DRAROVEL_FileTIFF_Tags, but typed int. Both tables must change together.
    /// </summary>
    internal const int TIFFTag_GeoDoubleParamsTag     = 34736 ;
    internal const int TIFFTag_GeoAsciiParamsTag      = 34737 ;

    /// <summary>
    /// Key ids fall in blocks of 1024: from 1024 for model keys, 2048 for geographic, 3072 for
    /// projected and 4096 for vertical. The block of an id is id / 1024, so 3082 / 1024 = 3 is
    /// projected.
    /// </summary>
    internal const int GTModelTypeGeoKey              = 1024 ;
    internal const int GTRasterTypeGeoKey             = 1025 ;
    internal const int GTCitationGeoKey               = 1026 ;

    internal const int GeographicTypeGeoKey           = 2048 ;
    internal const int GeogCitationGeoKey             = 2049 ;
    internal const int GeogGeodeticDatumGeoKey        = 2050 ;
    internal const int GeogPrimeMeridianGeoKey        = 2051 ;
    internal const int GeogLinearUnitsGeoKey          = 2052 ;
    internal const int GeogLinearUnitSizeGeoKey       = 2053 ;
    internal const int GeogAngularUnitsGeoKey         = 2054 ;
    internal const int GeogAngularUnitSizeGeoKey      = 2055 ;
    internal const int GeogEllipsoidGeoKey            = 2056 ;
    internal const int GeogSemiMajorAxisGeoKey        = 2057 ;
    internal const int GeogSemiMinorAxisGeoKey        = 2058 ;
    internal const int GeogInvFlatteningGeoKey        = 2059 ;
    internal const int GeogAzimuthUnitsGeoKey         = 2060 ;
    internal const int GeogPrimeMeridianLongGeoKey    = 2061 ;

    internal const int ProjectedCSTypeGeoKey          = 3072 ;
    internal const int PCSCitationGeoKey              = 3073 ;
    internal const int ProjectionGeoKey               = 3074 ;
    internal const int ProjCoordTransGeoKey           = 3075 ;
    internal const int ProjLinearUnitsGeoKey          = 3076 ;
    internal const int ProjLinearUnitSizeGeoKey       = 3077 ;
    internal const int ProjStdParallel1GeoKey         = 3078 ;
    internal const int ProjStdParallel2GeoKey         = 3079 ;
    internal const int ProjNatOriginLongGeoKey        = 3080 ;
    internal const int ProjNatOriginLatGeoKey         = 3081 ;
    internal const int ProjFalseEastingGeoKey         = 3082 ;
    internal const int ProjFalseNorthingGeoKey        = 3083 ;
    internal const int ProjFalseOriginLongGeoKey      = 3084 ;
    internal const int ProjFalseOriginLatGeoKey       = 3085 ;
    internal const int ProjFalseOriginEastingGeoKey   = 3086 ;
    internal const int ProjFalseOriginNorthingGeoKey  = 3087 ;
    internal const int ProjCenterLongGeoKey           = 3088 ;
    internal const int ProjCenterLatGeoKey            = 3089 ;
    internal const int ProjCenterEastingGeoKey        = 3090 ;
    internal const int ProjCenterNorthingGeoKey       = 3091 ;
    internal const int ProjScaleAtNatOriginGeoKey     = 3092 ;
    internal const int ProjScaleAtCenterGeoKey        = 3093 ;
    internal const int ProjAzimuthAngleGeoKey         = 3094 ;
    internal const int ProjStraightVertPoleLongGeoKey = 3095 ;

    internal const int VerticalTypeGeoKey             = 4096 ;
    internal const int VerticalCitationGeoKey         = 4097 ;
    internal const int VerticalDatumGeoKey            = 4098 ;
    internal const int VerticalUnitsGeoKey            = 4099 ;
  }
}
