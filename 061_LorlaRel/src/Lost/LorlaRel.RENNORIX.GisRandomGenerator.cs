namespace LorlaRel.RENNORIX
{
  using System;

  /// <summary>
  ///   Random numbers of the pixel filters (noise filters, random sampling): uniform integers and
  ///   normally distributed values.
  /// </summary>
  internal sealed class GisRandomGenerator
  {
    private readonly Random rnd = new Random() ;

    /// <summary>
    ///   Uniform integer from 0 to _range - 1 (0 when _range is not positive).
    /// </summary>
    /// <param name="_range">number of possible values</param>
    internal int GetRndN( int _range )
    {
      if ( _range <= 0 ) return 0 ;
      lock ( rnd ) return rnd.Next( _range ) ;
    }

    /// <summary>
    ///   Normally distributed value (Box-Muller transform).
    /// </summary>
    /// <param name="_mean">mean</param>
    /// <param name="_stDev">standard deviation</param>
    internal double GetRndGaussian( double _mean, double _stDev )
    {
      double u1, u2 ;
      lock ( rnd ) {
        u1 = 1.0 - rnd.NextDouble() ;
        u2 = rnd.NextDouble() ;
      }
      return _mean + _stDev * Math.Sqrt( -2.0 * Math.Log( u1 ) ) * Math.Cos( 2.0 * Math.PI * u2 ) ;
    }
  }

  public static partial class __Global
  {
    private static GisRandomGenerator randomGenerator ;

    /// <summary>
    ///   Shared random generator of the pixel filters.
    /// </summary>
    internal static GisRandomGenerator RandomGenerator()
    {
      if ( randomGenerator == null ) randomGenerator = new GisRandomGenerator() ;
      return randomGenerator ;
    }
  }
}
