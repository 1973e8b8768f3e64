namespace LorlaRel.RENNORIX
{
  using System;

  public partial class DRAROVEL_LayerBMP
  {
    /// <summary>
    /// Expands the 15/16-bit pixels read into sbuffer (little-endian words from sbuffoff, bytes
    /// of them) to 24-bit BGR bytes in _buffer from _offset. Each channel is cut out with the
    /// masks setUp chose (5-6-5 or 5-5-5) and scaled to 8 bits by shifting it up by the bits it
    /// lacks.
    /// </summary>
    internal static void expandDirectColor( ref LineReadState a )
    {
      DRAROVEL_LayerBMP l = a.mp ;
      int red   = l.maskRed   >> l.shiftRed ;
      int green = l.maskGreen >> l.shiftGreen ;
      int blue  = l.maskBlue ;
      int redUp   = 8 - bitCount( red ) ;
      int greenUp = 8 - bitCount( green ) ;
      int blueUp  = 8 - bitCount( blue ) ;

      int count = a.bytes / 2 ;
      int src = a.sbuffoff ;
      int dst = a._offset ;
      for ( int i = 0 ; i < count ; i++ )
      {
        int w = a.sbuffer[ src ] | ( a.sbuffer[ src + 1 ] << 8 ) ;
        a._buffer[ dst     ] = (byte)( ( w & l.maskBlue ) << blueUp ) ;
        a._buffer[ dst + 1 ] = (byte)( ( ( w & l.maskGreen ) >> l.shiftGreen ) << greenUp ) ;
        a._buffer[ dst + 2 ] = (byte)( ( ( w & l.maskRed ) >> l.shiftRed ) << redUp ) ;
        src += 2 ;
        dst += 3 ;
      }

      a.sbuffer = null ;
    }

    /// <summary>
    /// Number of bits set in _value.
    /// </summary>
    private static int bitCount( int _value )
    {
      int n = 0 ;
      for ( ; _value != 0 ; _value >>= 1 )
        n += _value & 1 ;
      return n ;
    }
  }
}
