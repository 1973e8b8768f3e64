using System.Drawing;

namespace LorlaRel.RENNORIX.Internal
{
  /// <summary>
  /// Written from its caller (DRAROVEL_Viewshed, one observer's pass): the cells that this
  /// observer sees and, when an above-ground-level layer is asked for, the height that each
  /// hidden cell would need to rise to be seen. It covers the bounds of the locked viewshed
  /// window; after all rays are traced the viewshed merges it into the output.
  /// </summary>
  internal class ViewshedObserverCells
  {
    private readonly Rectangle bounds ;
    private readonly bool[] visible ;
    private readonly float[] height ;

    /// <summary>
    /// An empty record over the bounds of _lock; the heights are kept only when _agl is true.
    /// </summary>
    public ViewshedObserverCells( DRAROVEL_LayerPixelLock _lock, bool _agl )
    {
      bounds = _lock.Bounds ;
      int cnt = ( bounds.Width + 1 ) * ( bounds.Height + 1 ) ;
      visible = new bool[cnt] ;
      if ( _agl )
      {
        height = new float[cnt] ;
        for ( int i = 0 ; i < cnt ; i++ )
          height[i] = float.NaN ;
      }
    }

    // Bounds are inclusive on both ends, as the viewshed loops run to Right and Bottom.
    private int index( int _x, int _y )
    {
      if ( _x < bounds.Left || _x > bounds.Right || _y < bounds.Top || _y > bounds.Bottom )
        return -1 ;
      return ( _y - bounds.Top ) * ( bounds.Width + 1 ) + ( _x - bounds.Left ) ;
    }

    /// <summary>Marks the cell (_x, _y) as seen by the observer.</summary>
    public void h5pp( int _x, int _y )
    {
      int i = index( _x, _y ) ;
      if ( i >= 0 )
        visible[i] = true ;
    }

    /// <summary>True if the observer sees the cell (_x, _y).</summary>
    public bool U5pV( int _x, int _y )
    {
      int i = index( _x, _y ) ;
      return i >= 0 && visible[i] ;
    }

    /// <summary>
    /// Records the height that the hidden cell (_x, _y) needs to be seen; where several rays
    /// cross the cell, the smallest height is kept, as the viewshed keeps across observers.
    /// </summary>
    public void I5pN( int _x, int _y, float _z )
    {
      int i = index( _x, _y ) ;
      if ( i < 0 || height == null )
        return ;
      if ( float.IsNaN( height[i] ) || _z < height[i] )
        height[i] = _z ;
    }

    /// <summary>
    /// The height recorded for the cell (_x, _y); 0 where none was recorded, which the viewshed
    /// leaves as no-data.
    /// </summary>
    public float X5pq( int _x, int _y )
    {
      int i = index( _x, _y ) ;
      if ( i < 0 || height == null || float.IsNaN( height[i] ) )
        return 0 ;
      return height[i] ;
    }
  }
}
