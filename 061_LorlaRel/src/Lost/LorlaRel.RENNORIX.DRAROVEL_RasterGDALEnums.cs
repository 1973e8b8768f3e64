namespace LorlaRel.RENNORIX
{
  /// <summary>
  /// Numbers the GDAL layer passes to its raster library wrapper.
  /// </summary>
  internal static class DRAROVEL_RasterGDALEnums
  {
    /// <summary>Band numbers (1-based) of an RGBA dataset.</summary>
    internal enum RasterBand
    {
      ALPHA = 4
    }

    /// <summary>Channel index T_GDALRasterBand.GetColorEntry takes.</summary>
    internal enum GetColorEntry
    {
      RED   = 1,
      GREEN = 2,
      BLUE  = 3,
      ALPHA = 4
    }
  }
}
