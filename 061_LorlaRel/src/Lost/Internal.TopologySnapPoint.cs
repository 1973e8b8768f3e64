namespace Internal
{
  /// <summary>
  /// Candidate snap point of DRAROVEL_Topology (FindAndCountPoint/FindBestPointIndex), written from
  /// its callers: the point (Apr3), how many times it was found (uprU) and its distance (Vpr0).
  /// </summary>
  internal struct TopologySnapPoint
  {
    internal LorlaRel.RENNORIX.DRAROVEL_Point Apr3 ;
    internal int uprU ;
    internal double Vpr0 ;
  }
}
