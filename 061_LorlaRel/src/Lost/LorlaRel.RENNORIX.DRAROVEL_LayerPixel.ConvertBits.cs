namespace LorlaRel.RENNORIX
{
  public partial class DRAROVEL_LayerPixel
  {
    /// <summary>
    ///   Unpacks _pixCount pixels read as a bit string into ARGB values. _buf holds the
    ///   line from the byte where pixel _pixStart lies (from _bufOffset); each pixel takes
    ///   bitsPerPixel bits, most significant bit first. With a palette (up to 8 bits per
    ///   pixel) the pixel is an index into bitPalette; without one it is a gray level.
    ///   Otherwise the pixel holds FBandsCount bands of bitsPerBand bits each (in BGR order
    ///   when isBGR is set, the fourth band being alpha when alphaAssociated is set), each
    ///   band brought to 8 bits.
    /// </summary>
    /// <returns>number of pixels written into _buffer from _offset</returns>
    protected internal int convertBitsToPixels(
      byte[] _buf,
      int    _bufOffset,
      int[]  _buffer,
      int    _offset,
      int    _pixStart,
      int    _pixCount
    )
    {
      long bitPos = (long)_bufOffset * 8 + ( (long)_pixStart * bitsPerPixel ) % 8;
      bool single = ( FBandsCount <= 1 ) && ( bitsPerPixel <= 8 );

      for ( int i = 0; i < _pixCount; i++ )
      {
        int a = 255, r, g, b;

        if ( single )
        {
          int v = readBits( _buf, ref bitPos, bitsPerPixel );
          if ( ( bitPalette != null ) && ( v < bitPalette.Length ) )
          {
            r = bitPalette[ v ].R;
            g = bitPalette[ v ].G;
            b = bitPalette[ v ].B;
          }
          else
          {
            r = g = b = scaleTo8( v, bitsPerPixel );
          }
        }
        else
        {
          int bands = FBandsCount;
          int[] val = new int[ 4 ];
          long start = bitPos;
          if ( ( bitsSkipLeft != null ) && ( bitsSkipLeft.Length > 0 ) )
            bitPos += bitsSkipLeft[ 0 ];
          for ( int k = 0; ( k < bands ) && ( k < 4 ); k++ )
          {
            int bits = (int)bitsPerBand[ k ];
            val[ k ] = scaleTo8( readBits( _buf, ref bitPos, bits ), bits );
          }
          bitPos = start + bitsPerPixel;

          if ( bands < 3 )
          {
            r = g = b = val[ 0 ];
          }
          else if ( isBGR )
          {
            b = val[ 0 ]; g = val[ 1 ]; r = val[ 2 ];
          }
          else
          {
            r = val[ 0 ]; g = val[ 1 ]; b = val[ 2 ];
          }
          if ( ( bands >= 4 ) && alphaAssociated )
            a = val[ 3 ];
        }

        _buffer[ _offset + i ] = ( a << 24 ) | ( r << 16 ) | ( g << 8 ) | b;
      }

      return _pixCount;
    }

    /// <summary>
    ///   Reads _bits bits (most significant first) at bit position _pos of _buf and moves
    ///   _pos past them.
    /// </summary>
    private static int readBits( byte[] _buf, ref long _pos, int _bits )
    {
      int res = 0;
      for ( int k = 0; k < _bits; k++ )
      {
        long p = _pos + k;
        int bit = ( _buf[ (int)( p >> 3 ) ] >> ( 7 - (int)( p & 7 ) ) ) & 1;
        res = ( res << 1 ) | bit;
      }
      _pos += _bits;
      return res;
    }

    /// <summary>
    ///   Brings a value of _bits bits to the range 0..255.
    /// </summary>
    private static int scaleTo8( int _val, int _bits )
    {
      if ( _bits >= 8 )
        return ( _val >> ( _bits - 8 ) ) & 0xFF;
      if ( _bits <= 0 )
        return 0;
      return _val * 255 / ( ( 1 << _bits ) - 1 );
    }
  }
}
