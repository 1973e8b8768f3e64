namespace Internal
{
  /// <summary>
  /// Vertex of a topology ring built by TopologyShape and walked by DRAROVEL_Topology, written from its
  /// callers. Vertices are linked forward (nextVertex) and backward (prevVertex) within their part; an open
  /// part's end vertices link to themselves. Vertices of several graphs lying at one point are
  /// linked in a circular list through nextShared and are marked shared (isShared).
  /// </summary>
  internal class TopologyVertex
  {
    /// <summary>Position in the graph.</summary>
    internal LorlaRel.RENNORIX.DRAROVEL_Point position ;
    /// <summary>Point as read from the shape or cut from a segment.</summary>
    internal LorlaRel.RENNORIX.DRAROVEL_Point sourcePoint ;
    /// <summary>3D point (Z, M) that goes with position.</summary>
    internal LorlaRel.RENNORIX.DRAROVEL_Point3D position3D ;
    /// <summary>3D point (Z, M) that goes with sourcePoint.</summary>
    internal LorlaRel.RENNORIX.DRAROVEL_Point3D sourcePoint3D ;
    internal TopologyVertex nextVertex ;
    internal TopologyVertex prevVertex ;
    internal TopologyVertex nextShared ;
    internal bool isShared ;
    /// <summary>Class of the segment leaving this vertex (to nextVertex).</summary>
    internal TopologySegmentClass nextSegmentClass ;
    /// <summary>Class of the segment arriving at this vertex (from prevVertex).</summary>
    internal TopologySegmentClass prevSegmentClass ;
    /// <summary>Topology structure the vertex belongs to.</summary>
    internal TopologyShape owner ;
    /// <summary>Edge leaving forward, walked with direction 0.</summary>
    internal TopologyEdge nextEdge ;
    /// <summary>Edge leaving backward, walked with direction 1.</summary>
    internal TopologyEdge prevEdge ;
    /// <summary>Sorted list of the nodes at this shared point (TopologyNode).</summary>
    internal LorlaRel.RTL.TList<object> nodeList ;
    /// <summary>Outgoing node of this vertex in nodeList.</summary>
    internal TopologyNode outgoingNode ;
    /// <summary>Incoming node of this vertex in nodeList.</summary>
    internal TopologyNode incomingNode ;

    /// <summary>
    /// Vertex of another structure at this point whose next vertex lies where this one's next
    /// vertex lies: the segment to nextVertex is shared and followed in the same direction. Null when
    /// there is none.
    /// </summary>
    internal TopologyVertex SharedSameDirection()
    {
      for ( var v = nextShared; ( v != null ) && ( (object)v != (object)this ); v = v.nextShared )
      {
        if ( ( (object)v.owner != (object)owner ) && ( v.nextVertex != null ) && samePlace( v.nextVertex, nextVertex ) )
          return v ;
      }
      return null ;
    }

    /// <summary>
    /// Vertex of another structure at this point whose previous vertex lies where this one's next
    /// vertex lies: the segment to nextVertex is shared and followed in the opposite direction. Null
    /// when there is none.
    /// </summary>
    internal TopologyVertex SharedOppositeDirection()
    {
      for ( var v = nextShared; ( v != null ) && ( (object)v != (object)this ); v = v.nextShared )
      {
        if ( ( (object)v.owner != (object)owner ) && ( v.prevVertex != null ) && samePlace( v.prevVertex, nextVertex ) )
          return v ;
      }
      return null ;
    }

    private static bool samePlace( TopologyVertex _a, TopologyVertex _b )
    {
      if ( ( _a == null ) || ( _b == null ) ) return false ;
      return ( _a.position.X == _b.position.X ) && ( _a.position.Y == _b.position.Y ) ;
    }
  }
}
