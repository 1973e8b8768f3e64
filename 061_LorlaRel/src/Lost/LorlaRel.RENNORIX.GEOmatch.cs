namespace LorlaRel.RENNORIX
{
  /// <summary>
  /// Written from its caller (DRAROVEL_Geocoding.findCrossings): one meeting of two streets,
  /// the arc of the first street, the arc of the second and the point where they meet.
  /// </summary>
  internal class GEOmatch
  {
    /// <summary>Arc of the first street.</summary>
    public long FirstUid ;

    /// <summary>Arc of the second street.</summary>
    public long SecondUid ;

    /// <summary>The meeting point.</summary>
    public DRAROVEL_Point Point ;
  }
}
