namespace LorlaRel.RENNORIX
{
  /// <summary>
  /// Written from its caller (DRAROVEL_Geocoding): a point kept in the list of found results.
  /// </summary>
  internal class GEOpoint
  {
    /// <summary>The point.</summary>
    public DRAROVEL_Point GEO_val ;

    /// <summary>Keeps _ptg.</summary>
    public GEOpoint( DRAROVEL_Point _ptg )
    {
      GEO_val = _ptg ;
    }
  }
}
