namespace Internal
{
  /// <summary>
  /// Classification of a topology segment (vertex nextSegmentClass/prevSegmentClass, edge segmentClass), written from its callers:
  /// 0 while unclassified, 1 when the segment's probe point lies inside the other shape (TopologyShape.IsInside),
  /// 2 when it lies outside, 3 for a segment shared with the other shape and followed in the same
  /// direction (found through TopologyVertex.SharedSameDirection or DRAROVEL_Topology.FindSharedPolygonPartner; start meets start, end meets
  /// end), 4 for one shared in the opposite direction (TopologyVertex.SharedOppositeDirection, DRAROVEL_Topology.FindSharedArcPartner). The
  /// callers name the shared values after the pass that marks them. The combining pass
  /// (DRAROVEL_Topology.KeepsNode) names Inside CellUl and Outside Dangle: a union keeps Dangle and
  /// CommonTopoNodeDD edges, an intersection CellUl and CommonTopoNodeDD, a difference the first
  /// shape's Dangle and CommonTopoNodeEE and the second's CellUl and CommonTopoNodeEE, a
  /// symmetrical difference Dangle forward and CellUl backward. The split by an arc
  /// (DRAROVEL_Topology.ppPG/rpPW, run as a difference) names Inside TTT, Outside TW and the
  /// shared values TX and TY: it keeps TW and TY (the values a difference keeps of the first
  /// shape) and marks the arc's own ring TTT. The overlay that cuts back the ends of the arc
  /// (DRAROVEL_Topology.CATGIS_RENNORIX11_CrossingOverlay_Execute) goes on cutting past a crossing
  /// while the segment leaving the first vertex (sNode) or reaching the last one (fNode) lies
  /// outside the polygon.
  /// </summary>
  internal enum TopologySegmentClass
  {
    None = 0,
    UnknownTopoNode = 0,
    Inside = 1,
    CellUl = 1,
    TTT = 1,
    Outside = 2,
    Dangle = 2,
    TW = 2,
    sNode = 2,
    fNode = 2,
    Polygon = 3,
    CommonTopoNodeDD = 3,
    TX = 3,
    Arc = 4,
    CommonTopoNodeEE = 4,
    TY = 4
  }
}
