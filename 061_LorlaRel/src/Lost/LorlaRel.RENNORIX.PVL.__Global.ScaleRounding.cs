namespace LorlaRel.RENNORIX.PVL
{
  public static partial class __Global
  {
    /// <summary>
    ///   Rounds a scale of the legend form's section page to a round value (the direction
    ///   -1, 0 or 1 picks down, nearest or up). The routine is lost: it raises.
    /// </summary>
    internal static double RA20( double _scale, int _direction )
    {
      throw new EGIS_Exception( "lost: RA20, the scale rounding of the PVL legend form", "", 0 ) ;
    }
  }
}
