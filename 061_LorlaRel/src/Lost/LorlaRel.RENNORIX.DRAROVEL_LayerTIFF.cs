namespace LorlaRel.RENNORIX
{
  using System;

  /// <summary>
  ///   TIFF layer: the tag numbers and field sizes that the TIFF readers name.
  /// </summary>
  public partial class DRAROVEL_LayerTIFF : DRAROVEL_LayerPixel
  {
    internal const int    SIZE_OF_WORD        = 2     ;
    internal const int    SIZE_OF_CARDINAL    = 4     ;
    internal const int    SIZE_OF_INT64       = 8     ;

    internal const ushort TagImageLength      = 257   ;
    internal const ushort TagCompression      = 259   ;
    internal const ushort TagFillOrder        = 266   ;
    internal const ushort TagStripOffsets     = 273   ;
    internal const ushort TagStripByteCounts  = 279   ;
    internal const ushort TagPredictor        = 317   ;
    internal const ushort TagTileOffsets      = 324   ;
    internal const ushort TagJPEGQTables      = 519   ;
    internal const ushort TagJPEGDCTables     = 520   ;
    internal const ushort TagYCBCRSubSampling = 530   ;
  }
}
