using System.Drawing;

namespace LorlaRel.RENNORIX.Internal
{
  /// <summary>
  /// Written from its caller (DRAROVEL_Viewshed, the clearance pass of one transmitter): the
  /// clearance that the rays of this transmitter give each cell of the locked output window.
  /// Cells that no ray reached stay no-data (-99999); the caller then keeps the higher of this
  /// value and the output's.
  /// </summary>
  internal class ViewshedClearance
  {
    private const float NO_DATA = -99999f ;

    private readonly Rectangle bounds ;
    private readonly float[] clearance ;

    /// <summary>A record over the bounds of _lock, all cells no-data.</summary>
    public ViewshedClearance( DRAROVEL_LayerPixelLock _lock )
    {
      bounds = _lock.Bounds ;
      int cnt = ( bounds.Width + 1 ) * ( bounds.Height + 1 ) ;
      clearance = new float[cnt] ;
      for ( int i = 0 ; i < cnt ; i++ )
        clearance[i] = NO_DATA ;
    }

    // Bounds are inclusive on both ends, as the viewshed loops run to Right and Bottom.
    private int index( int _x, int _y )
    {
      if ( _x < bounds.Left || _x > bounds.Right || _y < bounds.Top || _y > bounds.Bottom )
        return -1 ;
      return ( _y - bounds.Top ) * ( bounds.Width + 1 ) + ( _x - bounds.Left ) ;
    }

    /// <summary>Sets the clearance of the cell (_x, _y).</summary>
    public void W5pP( int _x, int _y, float _value )
    {
      int i = index( _x, _y ) ;
      if ( i >= 0 )
        clearance[i] = _value ;
    }

    /// <summary>The clearance of the cell (_x, _y); no-data (-99999) where none was set.</summary>
    public float m5pt( int _x, int _y )
    {
      int i = index( _x, _y ) ;
      if ( i < 0 )
        return NO_DATA ;
      return clearance[i] ;
    }
  }
}
