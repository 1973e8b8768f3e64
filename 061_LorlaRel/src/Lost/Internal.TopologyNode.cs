namespace Internal
{
  /// <summary>
  /// Node of a shared topology vertex, written from DRAROVEL_Topology's use: each shared vertex
  /// (TopologyVertex.isShared) gets an outgoing and an incoming node, kept in the vertex's sorted node list.
  /// </summary>
  internal class TopologyNode
  {
    /// <summary>Node kind.</summary>
    internal TopologyNodeKind kind ;
    /// <summary>Vertex of the node.</summary>
    internal TopologyVertex vertex ;
    /// <summary>Direction of the node's edge away from the vertex, in radians, 0 to 2π.</summary>
    internal double angle ;
  }
}
