using System;

namespace LorlaRel.RENNORIX.Internal
{
  /// <summary>
  /// Random sample of positions, written from DRAROVEL_StatisticsResult's Sample statistic: it
  /// draws _size positions out of _count values, with or without replacement (without, at most
  /// _count positions, each once); Next moves to the next drawn position, Index gives it.
  /// </summary>
  internal class DRAROVEL_Sampler
  {
    private readonly int count ;
    private readonly bool replacement ;
    private readonly int limit ;
    private readonly int[] order ;
    private readonly Random random = new Random() ;
    private int drawn ;
    private int current = -1 ;

    public DRAROVEL_Sampler( int _size, int _count, bool _replacement )
    {
      count = Math.Max( 0, _count ) ;
      replacement = _replacement ;
      limit = count == 0 ? 0 : ( replacement ? Math.Max( 0, _size ) : Math.Min( Math.Max( 0, _size ), count ) ) ;
      if ( !replacement )
      {
        order = new int[ count ] ;
        for ( var i = 0; i < count; i++ ) order[ i ] = i ;
      }
    }

    /// <summary>
    /// Draws the next position; false when the sample is complete.
    /// </summary>
    public bool Next()
    {
      if ( drawn >= limit ) return false ;
      if ( replacement )
        current = random.Next( count ) ;
      else
      {
        // Partial Fisher-Yates shuffle: the drawn positions gather at the front of order.
        var j = drawn + random.Next( count - drawn ) ;
        var t = order[ j ] ; order[ j ] = order[ drawn ] ; order[ drawn ] = t ;
        current = t ;
      }
      drawn++ ;
      return true ;
    }

    /// <summary>
    /// Position drawn by the last Next.
    /// </summary>
    public int Index()
    {
      return current ;
    }
  }
}
