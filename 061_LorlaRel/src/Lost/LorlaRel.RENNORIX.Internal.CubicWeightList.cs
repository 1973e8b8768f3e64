namespace LorlaRel.RENNORIX.Internal
{
  /// <summary>
  /// Taps of the cubic filter for one destination pixel: the number used and the taps.
  /// </summary>
  internal struct CubicWeightList
  {
    public int count ;
    public CubicWeight[] m_cubpix ;
  }
}
