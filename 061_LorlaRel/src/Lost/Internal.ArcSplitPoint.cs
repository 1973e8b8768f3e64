namespace Internal
{
  /// <summary>
  /// Point of an arc being split by DRAROVEL_Topology (GisTopology.pas.cs), written from its
  /// callers: the point (dprG), the mark of a split point that ends a part (bprW) and the mark of
  /// the first point of a part (IprE).
  /// </summary>
  internal class ArcSplitPoint
  {
    internal LorlaRel.RENNORIX.DRAROVEL_Point dprG ;
    internal bool bprW ;
    internal bool IprE ;
  }
}
