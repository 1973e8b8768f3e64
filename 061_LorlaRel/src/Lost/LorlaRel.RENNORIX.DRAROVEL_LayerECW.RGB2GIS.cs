namespace LorlaRel.RENNORIX
{
  public partial class DRAROVEL_LayerECW
  {
    /// <summary>
    /// Pixels of getLinePixels from a BGR view line (written from its caller, after RGB2BGR of
    /// getLine): waits while a read fills the buffer, then turns each triplet from src_linex on
    /// into an opaque ARGB pixel.
    /// </summary>
    internal void RGB2GIS( ref struct_getLinePixels_0 _locals )
    {
      do
      {
      }
      while ( viewState.inReadProcess ) ;

      for ( int i = 0 ; i < _locals.pixels ; i++ )
      {
        int p = _locals.src_linex + i * 3 ;
        _locals._buffer[ _locals._offset + i ] = unchecked( (int)0xFF000000 ) |
                                                 ( _locals.src_line[ p + 2 ] << 16 ) |
                                                 ( _locals.src_line[ p + 1 ] << 8 ) |
                                                 _locals.src_line[ p ] ;
      }
    }

    /// <summary>
    /// Pixels of getLinePixels from a BGRA view line: as RGB2GIS, with the fourth byte of each
    /// pixel as its alpha.
    /// </summary>
    internal void RGBA2GIS( ref struct_getLinePixels_0 _locals )
    {
      do
      {
      }
      while ( viewState.inReadProcess ) ;

      for ( int i = 0 ; i < _locals.pixels ; i++ )
      {
        int p = _locals.src_linex + i * 4 ;
        _locals._buffer[ _locals._offset + i ] = ( _locals.src_line[ p + 3 ] << 24 ) |
                                                 ( _locals.src_line[ p + 2 ] << 16 ) |
                                                 ( _locals.src_line[ p + 1 ] << 8 ) |
                                                 _locals.src_line[ p ] ;
      }
    }
  }
}
