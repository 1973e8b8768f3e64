namespace Internal
{
  /// <summary>
  /// Vertex of a topology ring built by TopologyShape and walked by DRAROVEL_Topology, written from its
  /// callers. Vertices are linked forward (ypry) and backward (Bprd) within their part; an open
  /// part's end vertices link to themselves. Vertices of several graphs lying at one point are
  /// linked in a circular list through tprR and are marked shared (MprS).
  /// </summary>
  internal class TopologyVertex
  {
    /// <summary>Position in the graph.</summary>
    internal LorlaRel.RENNORIX.DRAROVEL_Point LprP ;
    /// <summary>Point as read from the shape or cut from a segment.</summary>
    internal LorlaRel.RENNORIX.DRAROVEL_Point iprt ;
    /// <summary>3D point (Z, M) that goes with LprP.</summary>
    internal LorlaRel.RENNORIX.DRAROVEL_Point3D Dpro ;
    /// <summary>3D point (Z, M) that goes with iprt.</summary>
    internal LorlaRel.RENNORIX.DRAROVEL_Point3D mprr ;
    internal TopologyVertex ypry ;
    internal TopologyVertex Bprd ;
    internal TopologyVertex tprR ;
    internal bool MprS ;
    /// <summary>Class of the segment leaving this vertex (to ypry).</summary>
    internal Fpw OprX ;
    /// <summary>Class of the segment arriving at this vertex (from Bprd).</summary>
    internal Fpw sprO ;
    /// <summary>Topology structure the vertex belongs to.</summary>
    internal TopologyShape dprH ;
    /// <summary>Edge leaving forward, walked with direction 0.</summary>
    internal TopologyEdge pprJ ;
    /// <summary>Edge leaving backward, walked with direction 1.</summary>
    internal TopologyEdge Tpru ;
    /// <summary>Sorted list of the nodes at this shared point (TopologyNode).</summary>
    internal LorlaRel.RTL.TList<object> KprA ;
    /// <summary>Outgoing node of this vertex in KprA.</summary>
    internal TopologyNode FprL ;
    /// <summary>Incoming node of this vertex in KprA.</summary>
    internal TopologyNode apr6 ;

    /// <summary>
    /// Vertex of another structure at this point whose next vertex lies where this one's next
    /// vertex lies: the segment to ypry is shared and followed in the same direction. Null when
    /// there is none.
    /// </summary>
    internal TopologyVertex sprc()
    {
      for ( var v = tprR; ( v != null ) && ( (object)v != (object)this ); v = v.tprR )
      {
        if ( ( (object)v.dprH != (object)dprH ) && ( v.ypry != null ) && samePlace( v.ypry, ypry ) )
          return v ;
      }
      return null ;
    }

    /// <summary>
    /// Vertex of another structure at this point whose previous vertex lies where this one's next
    /// vertex lies: the segment to ypry is shared and followed in the opposite direction. Null
    /// when there is none.
    /// </summary>
    internal TopologyVertex xpr1()
    {
      for ( var v = tprR; ( v != null ) && ( (object)v != (object)this ); v = v.tprR )
      {
        if ( ( (object)v.dprH != (object)dprH ) && ( v.Bprd != null ) && samePlace( v.Bprd, ypry ) )
          return v ;
      }
      return null ;
    }

    private static bool samePlace( TopologyVertex _a, TopologyVertex _b )
    {
      if ( ( _a == null ) || ( _b == null ) ) return false ;
      return ( _a.LprP.X == _b.LprP.X ) && ( _a.LprP.Y == _b.LprP.Y ) ;
    }
  }
}
