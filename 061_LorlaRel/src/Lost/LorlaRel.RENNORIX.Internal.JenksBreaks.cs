using System;

namespace LorlaRel.RENNORIX.Internal
{
  /// <summary>
  /// Jenks natural breaks of a sample, written from its caller
  /// (DRAROVEL_ClassificationAbstract.klidDefinedBreak): the sample comes as rows whose first
  /// item is the value; Compute splits it into a given number of classes so that the sum of the
  /// squared deviations from the class means is least (Fisher's exact method on the sorted
  /// values); GetClassList gives, for each row in the sample's own order, the index of its class.
  /// </summary>
  internal class JenksBreaks
  {
    private readonly double[][] data ;
    private int[] classList ;

    /// <summary>
    /// Creates the computation for the sample _data (null for no sample).
    /// </summary>
    internal JenksBreaks( double[][] _data )
    {
      data = _data ;
      classList = null ;
    }

    /// <summary>
    /// Splits the sample into _numClasses classes. False when there is no sample or it holds
    /// fewer different values than classes, so the caller can try fewer classes.
    /// </summary>
    /// <param name="_numClasses">number of classes</param>
    /// <param name="_minNumClasses">the caller's _min_num_classes; the exact method has no use for it</param>
    internal bool Compute( int _numClasses, int _minNumClasses )
    {
      classList = null ;
      if ( data == null || _numClasses < 1 )
        return false ;

      int n = data.Length ;
      int[] order = new int[ n ] ;
      double[] v = new double[ n ] ;
      for ( int i = 0; i < n; i++ ) {
        order[ i ] = i ;
        v[ i ] = data[ i ][ 0 ] ;
      }
      Array.Sort( v, order ) ;

      int distinct = n > 0 ? 1 : 0 ;
      for ( int i = 1; i < n; i++ )
        if ( v[ i ] != v[ i - 1 ] )
          distinct++ ;
      if ( distinct < _numClasses )
        return false ;

      int k = _numClasses ;
      // lower[ j, c ]: first value (1-based) of the last class when values 1..j form c + 1 classes
      int[,] lower = new int[ n + 1, k ] ;
      double[,] cost = new double[ n + 1, k ] ;
      for ( int c = 0; c < k; c++ )
        for ( int j = 0; j <= n; j++ )
          cost[ j, c ] = double.MaxValue ;

      for ( int j = 1; j <= n; j++ ) {
        double s = 0, s2 = 0 ;
        for ( int m = 1; m <= j; m++ ) {
          // last class holds the values i..j
          int i = j - m + 1 ;
          double x = v[ i - 1 ] ;
          s  += x ;
          s2 += x * x ;
          double dev = s2 - s * s / m ;
          if ( i == 1 ) {
            lower[ j, 0 ] = 1 ;
            cost[ j, 0 ] = dev ;
          }
          else {
            for ( int c = 1; c < k; c++ ) {
              if ( cost[ i - 1, c - 1 ] == double.MaxValue )
                continue ;
              double total = cost[ i - 1, c - 1 ] + dev ;
              if ( total <= cost[ j, c ] ) {
                lower[ j, c ] = i ;
                cost[ j, c ] = total ;
              }
            }
          }
        }
      }

      int[] result = new int[ n ] ;
      int last = n ;
      for ( int c = k - 1; c >= 0; c-- ) {
        int first = lower[ last, c ] ;
        if ( first < 1 )
          return false ;
        for ( int p = first; p <= last; p++ )
          result[ order[ p - 1 ] ] = c ;
        last = first - 1 ;
      }

      classList = result ;
      return true ;
    }

    /// <summary>
    /// Class index of each row of the sample, in the sample's order, from the last Compute that
    /// succeeded.
    /// </summary>
    internal int[] GetClassList()
    {
      return classList ;
    }
  }
}
