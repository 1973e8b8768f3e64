namespace Internal
{
  /// <summary>
  /// Classification of a topology segment (vertex OprX/sprO, edge gprq), written from its callers:
  /// 0 while unclassified, 1 when the segment's probe point lies inside the other shape (HdZ.vptj),
  /// 2 when it lies outside; 3 and 4 mark a segment shared with the other shape, followed in the
  /// same direction (found through adp.sprc) or in the opposite one (adp.xpr1). The callers give
  /// 3 and 4 by value only.
  /// </summary>
  internal enum Fpw
  {
    None = 0,
    UnknownTopoNode = 0,
    Inside = 1,
    Outside = 2
  }
}
