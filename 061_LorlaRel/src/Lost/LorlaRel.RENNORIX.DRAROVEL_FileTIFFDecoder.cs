namespace LorlaRel.RENNORIX
{
  using System;
  using LorlaRel.RTL;

  /// <summary>
  ///   Line decoder of one TIFF strip set (or tile set): reads the strip that holds the
  ///   requested line, decompresses it (none, LZW, PackBits, Deflate as TIFF 6.0 defines
  ///   them), undoes the predictor and hands the line on in DecodeState.LineBuffer.
  ///   CCITT fax and JPEG compressed data can not be decoded here.
  /// </summary>
  public class DRAROVEL_FileTIFFDecoder
  {
    /// <summary>
    ///   Decoding state; set by the caller before SetUp.
    /// </summary>
    public DRAROVEL_FileTIFFDecodeState DecodeState ;

    private byte[] stripData  ;
    private int    stripIndex = -1 ;
    private int    jpegScale  = 1 ;
    private int    jpegComponents ;
    private bool   nativeRequested ;

    /// <summary>
    ///   Prepares the line buffer; forgets any strip read before.
    /// </summary>
    public void SetUp()
    {
      DecodeState.LineBuffer = new byte[ Math.Max( DecodeState.RowBytes, 1 ) ] ;
      stripData  = null ;
      stripIndex = -1 ;
    }

    /// <summary>
    ///   Forgets the line offsets of PackBits strips.
    /// </summary>
    public void ResetPackLineTable()
    {
      DecodeState.PackLineTable = new DRAROVEL_FileTIFF_PackLineEntry[ 0 ] ;
      stripData  = null ;
      stripIndex = -1 ;
    }

    /// <summary>
    ///   Decodes a line of an LZW compressed strip.
    /// </summary>
    /// <param name="_row">row in the strip; absolute row if _line is -1</param>
    /// <param name="_line">strip number or -1</param>
    public void LZWDecodeLine( int _row, int _line )
    {
      decodeLine( _row, _line ) ;
    }

    /// <summary>
    ///   Decodes a line of a PackBits compressed strip.
    /// </summary>
    /// <param name="_row">row in the strip; absolute row if _line is -1</param>
    /// <param name="_line">strip number or -1</param>
    public void PackBitsDecodeLine( int _row, int _line )
    {
      decodeLine( _row, _line ) ;
    }

    /// <summary>
    ///   Decodes a line of a Deflate (zlib) compressed strip.
    /// </summary>
    /// <param name="_row">row in the strip; absolute row if _line is -1</param>
    /// <param name="_line">strip number or -1</param>
    public void ZLIBDecodeLine( int _row, int _line )
    {
      decodeLine( _row, _line ) ;
    }

    /// <summary>
    ///   CCITT Group 3 fax; not available.
    /// </summary>
    public void Group3DecodeLine( int _row, int _line )
    {
      throw notAvailable( "CCITT Group 3" ) ;
    }

    /// <summary>
    ///   CCITT Group 4 fax; not available.
    /// </summary>
    public void Group4DecodeLine( int _row, int _line )
    {
      throw notAvailable( "CCITT Group 4" ) ;
    }

    /// <summary>
    ///   CCITT modified Huffman RLE; not available.
    /// </summary>
    public void HuffmanRLEDecodeLine( int _row, int _line )
    {
      throw notAvailable( "CCITT Huffman RLE" ) ;
    }

    /// <summary>
    ///   JPEG; not available.
    /// </summary>
    public void JpegDecodeLine( int _row, int _line )
    {
      throw notAvailable( "JPEG" ) ;
    }

    /// <summary>
    ///   Sets the JPEG scale (1, 2, 4 or 8).
    /// </summary>
    /// <param name="_scale">requested scale</param>
    /// <returns>scale that will be used</returns>
    public int JpegScale( int _scale )
    {
      if      ( _scale >= 8 ) jpegScale = 8 ;
      else if ( _scale >= 4 ) jpegScale = 4 ;
      else if ( _scale >= 2 ) jpegScale = 2 ;
      else                    jpegScale = 1 ;
      return jpegScale ;
    }

    /// <summary>
    ///   Sets the number of JPEG components.
    /// </summary>
    public void ComponentsJpeg( int _components )
    {
      jpegComponents = _components ;
    }

    /// <summary>
    ///   Sets whether native (not RGB converted) values are requested.
    /// </summary>
    public void NativeRequested( bool _native )
    {
      nativeRequested = _native ;
      DecodeState.NativeRequired = _native ;
    }

    private static EGIS_Exception notAvailable( string _scheme )
    {
      return new EGIS_Exception( "compression not available", _scheme, 0 ) ;
    }

    private void decodeLine( int _row, int _line )
    {
      int rows  = (int)Math.Max( DecodeState.RowsPerStrip, 1 ) ;
      int bytes = DecodeState.RowBytes ;
      int strip ;
      int row   ;

      if ( _line < 0 ) {
        strip = _row / rows ;
        row   = _row % rows ;
      }
      else {
        strip = _line ;
        row   = _row  ;
      }

      if ( ( DecodeState.LineBuffer == null ) || ( DecodeState.LineBuffer.Length < bytes ) )
        DecodeState.LineBuffer = new byte[ Math.Max( bytes, 1 ) ] ;

      if ( !readStrip( strip ) || ( row < 0 ) ) {
        Array.Clear( DecodeState.LineBuffer, 0, DecodeState.LineBuffer.Length ) ;
        return ;
      }

      int count = Math.Min( bytes, stripData.Length - row * bytes ) ;
      Array.Clear( DecodeState.LineBuffer, 0, DecodeState.LineBuffer.Length ) ;
      if ( count > 0 )
        Buffer.BlockCopy( stripData, row * bytes, DecodeState.LineBuffer, 0, count ) ;
      DecodeState.CurStripLine = row ;
    }

    private bool readStrip( int _strip )
    {
      if ( ( _strip == stripIndex ) && ( stripData != null ) ) return true ;

      DRAROVEL_FileTIFF_StripInfo64[] list = DecodeState.StripList ;
      if ( ( list == null ) || ( _strip < 0 ) || ( _strip >= list.Length ) ||
           ( DecodeState.TiffStream == null ) )
        return false ;

      int    size = (int)list[ _strip ].StripByteCounts ;
      byte[] raw  = new byte[ Math.Max( size, 0 ) ] ;
      int    got  = 0 ;
      DecodeState.TiffStream.Position = list[ _strip ].StripOffsets ;
      while ( got < size ) {
        int n = DecodeState.TiffStream.Read( raw, got, size - got ) ;
        if ( n <= 0 ) break ;
        got += n ;
      }

      if ( DecodeState.FillOrder == 2 ) {
        for ( int i = 0 ; i < got ; i++ )
          raw[ i ] = reverseBits( raw[ i ] ) ;
      }

      int rows = (int)Math.Max( DecodeState.RowsPerStrip, 1 ) ;
      byte[] data = new byte[ DecodeState.RowBytes * rows ] ;

      switch ( DecodeState.Compression ) {
        case DRAROVEL_CompressionType.LZW      : lzwDecode( raw, got, data ) ;      break ;
        case DRAROVEL_CompressionType.PackBits : packBitsDecode( raw, got, data ) ; break ;
        case DRAROVEL_CompressionType.ZLIB     : zlibDecode( raw, got, data ) ;     break ;
        default : Buffer.BlockCopy( raw, 0, data, 0, Math.Min( got, data.Length ) ) ; break ;
      }

      if ( DecodeState.HFDifferencing )
        floatPredictor( data, rows ) ;
      else if ( DecodeState.HDifferencing )
        horizontalPredictor( data, rows ) ;

      stripData  = data ;
      stripIndex = _strip ;
      DecodeState.CurStrip = (uint)_strip ;
      return true ;
    }

    private static byte reverseBits( byte _b )
    {
      int b = _b ;
      int r = 0 ;
      for ( int i = 0 ; i < 8 ; i++ ) {
        r = ( r << 1 ) | ( b & 1 ) ;
        b >>= 1 ;
      }
      return (byte)r ;
    }

    // LZW as TIFF 6.0 section 13 defines it: codes are written high bit first, start
    // 9 bits wide, 256 clears the table, 257 ends the data; the width grows one code early.
    private static void lzwDecode( byte[] _src, int _len, byte[] _dst )
    {
      short[] prefix = new short[ 4096 ] ;
      byte[]  suffix = new byte[ 4096 ] ;
      byte[]  first  = new byte[ 4096 ] ;
      byte[]  stack  = new byte[ 4096 ] ;
      for ( int i = 0 ; i < 256 ; i++ ) {
        prefix[ i ] = -1 ;
        suffix[ i ] = (byte)i ;
        first [ i ] = (byte)i ;
      }

      int  next   = 258 ;
      int  width  = 9 ;
      int  old    = -1 ;
      long bits   = 0 ;
      int  nbits  = 0 ;
      int  pos    = 0 ;
      int  outPos = 0 ;

      while ( outPos < _dst.Length ) {
        while ( nbits < width ) {
          if ( pos >= _len ) return ;
          bits = ( ( bits << 8 ) | _src[ pos++ ] ) & 0xFFFFFFFFL ;
          nbits += 8 ;
        }
        int code = (int)( ( bits >> ( nbits - width ) ) & ( ( 1 << width ) - 1 ) ) ;
        nbits -= width ;

        if ( code == 257 ) return ;
        if ( code == 256 ) {
          next  = 258 ;
          width = 9 ;
          old   = -1 ;
          continue ;
        }
        if ( old < 0 ) {
          if ( code > 255 ) return ;
          _dst[ outPos++ ] = (byte)code ;
          old = code ;
          continue ;
        }
        if ( code > next ) return ;

        byte head = ( code < next ) ? first[ code ] : first[ old ] ;
        if ( next < 4096 ) {
          prefix[ next ] = (short)old ;
          suffix[ next ] = head ;
          first [ next ] = first[ old ] ;
          next++ ;
        }

        int sp = 0 ;
        for ( int c = code ; c >= 0 ; c = prefix[ c ] )
          stack[ sp++ ] = suffix[ c ] ;
        while ( ( sp > 0 ) && ( outPos < _dst.Length ) )
          _dst[ outPos++ ] = stack[ --sp ] ;

        old = code ;
        if ( ( next >= ( 1 << width ) - 1 ) && ( width < 12 ) ) width++ ;
      }
    }

    // PackBits as TIFF 6.0 section 9 defines it.
    private static void packBitsDecode( byte[] _src, int _len, byte[] _dst )
    {
      int pos    = 0 ;
      int outPos = 0 ;
      while ( ( pos < _len ) && ( outPos < _dst.Length ) ) {
        int n = (sbyte)_src[ pos++ ] ;
        if ( n >= 0 ) {
          for ( int i = 0 ; ( i <= n ) && ( pos < _len ) && ( outPos < _dst.Length ) ; i++ )
            _dst[ outPos++ ] = _src[ pos++ ] ;
        }
        else if ( n != -128 ) {
          if ( pos >= _len ) break ;
          byte b = _src[ pos++ ] ;
          for ( int i = 0 ; ( i <= -n ) && ( outPos < _dst.Length ) ; i++ )
            _dst[ outPos++ ] = b ;
        }
      }
    }

    private static void zlibDecode( byte[] _src, int _len, byte[] _dst )
    {
      if ( _len <= 2 ) return ;
      using ( TZDecompressionStream z =
                new TZDecompressionStream( new System.IO.MemoryStream( _src, 0, _len ) ) ) {
        int outPos = 0 ;
        while ( outPos < _dst.Length ) {
          int n = z.Read( _dst, outPos, _dst.Length - outPos ) ;
          if ( n <= 0 ) break ;
          outPos += n ;
        }
      }
    }

    private int bytesPerSample( out int _samples )
    {
      _samples = Math.Max( DecodeState.BandsNo, 1 ) ;
      long pixels = Math.Max( DecodeState.RowPixels, 1u ) * _samples ;
      return Math.Max( (int)( DecodeState.RowBytes / pixels ), 1 ) ;
    }

    // Predictor 2 (TIFF 6.0 section 14); samples wider than a byte are taken low byte first.
    private void horizontalPredictor( byte[] _data, int _rows )
    {
      int samples ;
      int size  = bytesPerSample( out samples ) ;
      int bytes = DecodeState.RowBytes ;
      int count = bytes / size ;
      for ( int r = 0 ; r < _rows ; r++ ) {
        int o = r * bytes ;
        for ( int i = samples ; i < count ; i++ ) {
          int p = o + i * size ;
          int q = p - samples * size ;
          if ( size == 1 ) {
            _data[ p ] = (byte)( _data[ p ] + _data[ q ] ) ;
          }
          else {
            int carry = 0 ;
            for ( int k = 0 ; k < size ; k++ ) {
              int v = _data[ p + k ] + _data[ q + k ] + carry ;
              _data[ p + k ] = (byte)v ;
              carry = v >> 8 ;
            }
          }
        }
      }
    }

    // Predictor 3 (floating point): bytes are differenced across the row, each sample's
    // bytes stored high byte first in planes; the result is low byte first.
    private void floatPredictor( byte[] _data, int _rows )
    {
      int samples ;
      int size  = bytesPerSample( out samples ) ;
      int bytes = DecodeState.RowBytes ;
      int count = bytes / size ;
      byte[] tmp = new byte[ bytes ] ;
      for ( int r = 0 ; r < _rows ; r++ ) {
        int o = r * bytes ;
        for ( int i = samples ; i < count * size ; i++ )
          _data[ o + i ] = (byte)( _data[ o + i ] + _data[ o + i - samples ] ) ;
        Buffer.BlockCopy( _data, o, tmp, 0, bytes ) ;
        for ( int c = 0 ; c < count ; c++ )
          for ( int k = 0 ; k < size ; k++ )
            _data[ o + c * size + k ] = tmp[ ( size - k - 1 ) * count + c ] ;
      }
    }
  }
}
