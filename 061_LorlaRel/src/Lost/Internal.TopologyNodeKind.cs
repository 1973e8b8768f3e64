namespace Internal
{
  /// <summary>
  /// Kind of a topology node (TopologyNode.kind), written from DRAROVEL_Topology's use: each shared vertex
  /// gets an outgoing node (0, the walk leaves backward through the vertex's prevEdge edge) and an
  /// incoming node (1, the walk leaves forward through its nextEdge edge).
  /// </summary>
  internal enum TopologyNodeKind
  {
    Outgoing = 0,
    Incoming = 1
  }
}
