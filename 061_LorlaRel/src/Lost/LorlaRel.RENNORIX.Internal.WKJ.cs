namespace LorlaRel.RENNORIX.Internal
{
  /// <summary>
  ///   Reads one row of an ADF grid tile into a line of values.
  /// </summary>
  /// <param name="_outBuffer">line values</param>
  /// <param name="_offset">first value of the tile in the line</param>
  /// <param name="_row">row of the tile</param>
  /// <param name="_tile">tile state (WKJ)</param>
  internal delegate void AdfTileRowReader( float[] _outBuffer, int _offset, int _row, object _tile ) ;

  /// <summary>
  ///   State of the ADF grid tile that a tile column of DRAROVEL_LayerADF holds at present.
  /// </summary>
  internal class WKJ
  {
    /// <summary>Minimum value of the tile; the stored values are added to it.</summary>
    internal int      EV61 ;

    /// <summary>Width in cells of the tile (narrower at the right edge of the grid).</summary>
    internal int      gV6R ;

    /// <summary>Offset and size of the tile data in the grid file (one strip).</summary>
    internal DRAROVEL_FileTIFF_StripInfo64[] HV6X = new DRAROVEL_FileTIFF_StripInfo64[ 1 ] ;

    /// <summary>True once the tile header was read.</summary>
    internal bool     PV6t ;

    /// <summary>Index of the tile that is read.</summary>
    internal int      EV6S ;

    /// <summary>Tile type byte (0 constant, 1 bit, 4 nibble, 8 byte, 16 word, 207/215/223 runs, 224-252 value runs, 255 CCITT).</summary>
    internal byte     xV6P ;

    /// <summary>Row reader for the tile type.</summary>
    internal AdfTileRowReader      DV6o ;

    /// <summary>CCITT decoder of a type 255 tile.</summary>
    internal DRAROVEL_FileTIFFDecoder hV6O ;
  }
}
