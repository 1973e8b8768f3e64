namespace Internal
{
  /// <summary>
  /// Classification of a topology segment (vertex OprX/sprO, edge gprq), written from its callers:
  /// 0 while unclassified, 1 when the segment's probe point lies inside the other shape (HdZ.vptj),
  /// 2 when it lies outside, 3 for a segment shared with the other shape and followed in the same
  /// direction (found through adp.sprc or DRAROVEL_Topology.FpR0; start meets start, end meets
  /// end), 4 for one shared in the opposite direction (adp.xpr1, DRAROVEL_Topology.ipR3). The
  /// callers name the shared values after the pass that marks them.
  /// </summary>
  internal enum Fpw
  {
    None = 0,
    UnknownTopoNode = 0,
    Inside = 1,
    Outside = 2,
    Polygon = 3,
    CommonTopoNodeDD = 3,
    Arc = 4,
    CommonTopoNodeEE = 4
  }
}
