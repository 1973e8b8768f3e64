namespace LorlaRel.RENNORIX.Internal
{
  /// <summary>
  /// How a line passes a vertex of a ring (global::Internal.TopologyPart.ClassifyCrossing), written from its caller
  /// (DRAROVEL_Topology.rpPW): T3 when it arrives from inside the ring (or along its boundary)
  /// and leaves outside, T2 when it arrives from outside and leaves inside (or along the
  /// boundary); None when both sides lie outside, both inside, or the vertex ends the line. The
  /// caller treats T3 and T2 as it treats a vertex whose classes are Outside leaving/other
  /// arriving and Outside arriving/other leaving.
  /// </summary>
  internal enum RingVertexCrossing
  {
    None = 0,
    T2 = 2,
    T3 = 3
  }
}
