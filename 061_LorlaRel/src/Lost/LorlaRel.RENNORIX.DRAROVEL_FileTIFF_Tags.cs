namespace LorlaRel.RENNORIX
{
  /// <summary>
  ///   Tag numbers of the TIFF 6.0 / GeoTIFF directory entries that the TIFF tag table names.
  /// </summary>
  public static class DRAROVEL_FileTIFF_Tags
  {
    /// <summary>
    /// These values are the numbers stored in directory entries, so they must never be renumbered.
    /// ushort matches the 16-bit tag field of an entry.
    /// </summary>
    public const ushort Subfile         = 254   ;
    public const ushort ImageWidth      = 256   ;
    public const ushort ImageLength     = 257   ;
    public const ushort BitsPerSample   = 258   ;
    public const ushort Compression     = 259   ;
    public const ushort PhotoMetric     = 262   ;
    public const ushort StripOffsets    = 273   ;
    public const ushort SamplesPerPixel = 277   ;
    public const ushort RowsPerStrip    = 278   ;
    public const ushort StripByteCounts = 279   ;
    public const ushort XResolution     = 282   ;
    public const ushort YResolution     = 283   ;
    public const ushort PlanarConfig    = 284   ;
    public const ushort ResolutionUnit  = 296   ;
    public const ushort Software        = 305   ;
    public const ushort Predictor       = 317   ;
    public const ushort ColorMap        = 320   ;
    public const ushort TileWidth       = 322   ;
    public const ushort TileLength      = 323   ;
    public const ushort TileOffsets     = 324   ;
    public const ushort TileByteCounts  = 325   ;
    public const ushort ExtraSamples    = 338   ;
    public const ushort SampleFormat    = 339   ;
    /// <summary>
    /// GeoTIFF tags lie above 32767. ushort holds them as written, where a signed 16-bit type would
    /// make them negative.
    /// </summary>
    public const ushort GeoPixelScale   = 33550 ;
    public const ushort GeoTiePoints    = 33922 ;
    public const ushort GeoKeyDir       = 34735 ;
    public const ushort GeoDoubleParams = 34736 ;
    public const ushort GeoAsciiParams  = 34737 ;
    /// <summary>
    /// 42113 is the no-data tag written by GDAL, not part of TIFF 6.0 or GeoTIFF.
    /// </summary>
    public const ushort GdalNoData      = 42113 ;
  }

  /// <summary>
  ///   Field types of TIFF directory entries (TIFF 6.0 numbering) that the TIFF tag table names.
  /// </summary>
  public static class DRAROVEL_FileTIFF_VarType
  {
    /// <summary>
    /// Only these five field types are named. A directory entry with any other type number matches
    /// none of them.
    /// </summary>
    public const ushort String   = 2  ;
    public const ushort Short    = 3  ;
    public const ushort Long     = 4  ;
    public const ushort Rational = 5  ;
    public const ushort Double   = 12 ;
  }
}
