namespace Internal
{
  /// <summary>
  /// Candidate snap point of DRAROVEL_Topology (FindAndCountPoint/FindBestPointIndex), written from
  /// its callers: the point, how many times it was found (count) and its distance.
  /// </summary>
  internal struct TopologySnapPoint
  {
    internal LorlaRel.RENNORIX.DRAROVEL_Point point ;
    internal int count ;
    internal double distance ;
  }
}
