namespace LorlaRel.RENNORIX
{
  /// <summary>
  /// Written from its caller (DRAROVEL_Geocoding): a shape uid kept in the lists of found
  /// results (0 for a point, -1 and -2 as the markers that the geocoder writes).
  /// </summary>
  internal class GEOuid
  {
    /// <summary>The uid.</summary>
    public long UID_val ;

    /// <summary>Keeps _uid.</summary>
    public GEOuid( long _uid )
    {
      UID_val = _uid ;
    }
  }
}
