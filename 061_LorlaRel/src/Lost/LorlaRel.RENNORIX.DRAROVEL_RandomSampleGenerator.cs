namespace LorlaRel.RENNORIX
{
  using System;

  /// <summary>
  ///   Draws a random sample of positions for fast statistics: _count positions out of
  ///   0 .. _range - 1, each position at most once, handed out in ascending order (sequential
  ///   selection sampling, so every subset of _count positions is equally likely).
  /// </summary>
  public class DRAROVEL_RandomSampleGenerator
  {
    private readonly int    count ;
    private readonly int    range ;
    private readonly Random rnd   ;
    private int             chosen  ;
    private int             current ;

    /// <summary>
    ///   Creates a generator.
    /// </summary>
    /// <param name="_count">number of positions to draw</param>
    /// <param name="_range">number of positions to draw from</param>
    /// <param name="_replacement">
    ///   true to draw with replacement; only draws without replacement (false, as every caller
    ///   passes) are written
    /// </param>
    public DRAROVEL_RandomSampleGenerator( int _count, int _range, bool _replacement )
    {
      if ( _replacement )
        throw new EGIS_Exception( "DRAROVEL_RandomSampleGenerator: draws with replacement are lost", "", 0 ) ;
      count   = Math.Max( 0, Math.Min( _count, _range ) ) ;
      range   = _range ;
      rnd     = new Random() ;
      chosen  = 0 ;
      current = -1 ;
    }

    /// <summary>
    ///   Moves to the next drawn position.
    /// </summary>
    /// <returns>false when all positions were handed out</returns>
    public bool InitGenerator()
    {
      while ( chosen < count ) {
        current++ ;
        if ( current >= range ) return false ;
        // Position current is taken with probability (still needed) / (still left).
        if ( rnd.NextDouble() * ( range - current ) < ( count - chosen ) ) {
          chosen++ ;
          return true ;
        }
      }
      return false ;
    }

    /// <summary>
    ///   Position drawn by the last InitGenerator call.
    /// </summary>
    public int GetNextNumber()
    {
      return current ;
    }
  }
}
