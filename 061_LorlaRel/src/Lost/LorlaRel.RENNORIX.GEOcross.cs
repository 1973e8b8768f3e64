using System.Collections.Generic;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
  /// <summary>
  /// Written from its caller (DRAROVEL_Geocoding, intersection matching): the end nodes of the
  /// arcs of the first street, each with the uid of its arc. The arcs of the second street are
  /// then looked up by their end points to find where the two streets meet.
  /// </summary>
  internal class GEOcross : DRAROVEL_Object
  {
    private readonly List<DRAROVEL_Point> points = new List<DRAROVEL_Point>() ;
    private readonly List<long> uids = new List<long>() ;

    /// <summary>Number of nodes.</summary>
    public int Count
    {
      get { return points.Count ; }
    }

    /// <summary>Adds the node _ptg of the arc _uid.</summary>
    public void AddNode( DRAROVEL_Point _ptg, long _uid )
    {
      points.Add( _ptg ) ;
      uids.Add( _uid ) ;
    }

    /// <summary>
    /// Adds to _list the uids (as text) of the arcs that have a node at the same point as _ptg.
    /// </summary>
    public void FindNodes( DRAROVEL_Point _ptg, ref TStrings _list )
    {
      for ( int i = 0 ; i < points.Count ; i++ )
      {
        if ( __Global.GisIsSamePoint( points[i], _ptg ) )
          _list.Add( LorlaRel.RTL.__Global.IntToStr( uids[i] ) ) ;
      }
    }
  }
}
