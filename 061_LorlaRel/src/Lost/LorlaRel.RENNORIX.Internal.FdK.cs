namespace LorlaRel.RENNORIX.Internal
{
  /// <summary>
  /// Snap candidate of DRAROVEL_Topology (FindAndCountPoint, FindBestPointIndex): the point, its
  /// distance and how many times it was hit.
  /// </summary>
  internal class FdK
  {
    public DRAROVEL_Point Apr3 ;
    public double Vpr0 ;
    public int uprU ;
  }
}
