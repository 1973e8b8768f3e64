namespace Internal
{
  /// <summary>
  /// Edge of a topology graph, written from DRAROVEL_Topology's use: it runs from Spr5 to Fprp,
  /// carries the class of its segment (gprq), the edge of the other graph that covers the same
  /// segment (gprV, for shared segments) and the mark that a walk has emitted it (RprN).
  /// </summary>
  internal class TopologyEdge
  {
    internal TopologyVertex Spr5 ;
    internal TopologyVertex Fprp ;
    internal Fpw gprq ;
    internal TopologyEdge gprV ;
    internal bool RprN ;
  }
}
