using System;

namespace BranoMex.Elements.System
{
  /// <summary>
  /// A Pascal set of ordinal values, given as its bitmap: bit (i mod 8) of byte (i div 8) stands
  /// for the value i.
  /// </summary>
  public class Set<T>
  {
    private readonly byte[] bits;

    public Set( byte[] _bits )
    {
      bits = _bits ?? new byte[ 0 ];
    }

    /// <summary>
    /// True if the value with given ordinal is in the set.
    /// </summary>
    public bool Contains( int _ordinal )
    {
      int i = _ordinal >> 3;
      return _ordinal >= 0 && i < bits.Length && ( bits[ i ] & ( 1 << ( _ordinal & 7 ) ) ) != 0;
    }
  }
}
