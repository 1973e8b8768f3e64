namespace LorlaRel.RENNORIX.Internal
{
  /// <summary>
  /// Point of the intersection list of DRAROVEL_Topology: the point and its two flags (crossing,
  /// kept).
  /// </summary>
  internal class wdd
  {
    public DRAROVEL_Point dprG ;
    public bool IprE ;
    public bool bprW ;
  }
}
