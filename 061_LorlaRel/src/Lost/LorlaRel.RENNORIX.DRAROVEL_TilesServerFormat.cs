namespace LorlaRel.RENNORIX
{
  /// <summary>
  /// Image format of a tile server, written from its callers (T_tilesCache.GetUrl and T_thread,
  /// which tell the content type of a tile read from the file cache by it) in the order of the
  /// web-tiles layer's imgFormat (0 jpg, 1 png, 2 pbf).
  /// </summary>
  internal enum DRAROVEL_TilesServerFormat
  {
    /// <summary>JPEG tiles ("image/jpg").</summary>
    Jpg = 0,
    /// <summary>PNG tiles ("image/png").</summary>
    Png = 1,
    /// <summary>Mapbox vector tiles ("x-protobuf").</summary>
    Pbf = 2
  }
}
