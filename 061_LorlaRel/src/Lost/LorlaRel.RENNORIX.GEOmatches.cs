using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
  /// <summary>
  /// Written from its caller (DRAROVEL_Geocoding.findCrossings): the meetings of two streets
  /// found so far, in the order found (GEOmatch items).
  /// </summary>
  internal class GEOmatches : TObjectList<object>
  {
    /// <summary>Adds the meeting of the arcs _firstUid and _secondUid at _ptg.</summary>
    public void AddMatch( DRAROVEL_Point _ptg, long _firstUid, long _secondUid )
    {
      GEOmatch m = new GEOmatch() ;
      m.Point = _ptg ;
      m.FirstUid = _firstUid ;
      m.SecondUid = _secondUid ;
      Add( m ) ;
    }
  }
}
