namespace LorlaRel.RENNORIX
{
  using System;

  public static partial class __Global
  {
    /// <summary>
    ///   Orders two row indices of T_DistComparer.Data by the squared distance of their rows
    ///   from T_DistComparer.Average (the column means); used to pick the initial K-means
    ///   centres at evenly spaced ranks.
    /// </summary>
    internal static int doCompareDist( int _a, int _b )
    {
      double[][] data = T_DistComparer<int>.Data ;
      double[]   avg  = T_DistComparer<int>.Average ;
      double da = 0 ;
      double db = 0 ;
      double v ;

      for ( int i = 0 ; i < avg.Length ; i++ ) {
        v = data[_a][i] - avg[i] ;
        da += v * v ;
        v = data[_b][i] - avg[i] ;
        db += v * v ;
      }

      return da.CompareTo( db ) ;
    }

    /// <summary>
    ///   The 16-bit word at _offset of _buffer with its two bytes swapped (high byte first).
    /// </summary>
    internal static ushort SwapWord( byte[] _buffer, int _offset )
    {
      return (ushort)( ( _buffer[_offset] << 8 ) | _buffer[_offset + 1] ) ;
    }
  }
}
