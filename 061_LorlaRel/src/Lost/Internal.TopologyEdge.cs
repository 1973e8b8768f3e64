namespace Internal
{
  /// <summary>
  /// Edge of a topology graph, written from DRAROVEL_Topology's use: it runs from startVertex to endVertex,
  /// carries the class of its segment (segmentClass), the edge of the other graph that covers the same
  /// segment (sharedEdge, for shared segments) and the mark that a walk has emitted it (visited).
  /// </summary>
  internal class TopologyEdge
  {
    internal TopologyVertex startVertex ;
    internal TopologyVertex endVertex ;
    internal TopologySegmentClass segmentClass ;
    internal TopologyEdge sharedEdge ;
    internal bool visited ;
  }
}
