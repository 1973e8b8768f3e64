namespace Internal
{
  /// <summary>
  /// Edge of the topology graph, written from its callers: the segment from Spr5 to Fprp (the
  /// start vertex's pprJ and the end vertex's Tpru), its class gprq, the edge of the other
  /// structure that runs along it (gprV) and whether an outline walk has used it (RprN).
  /// </summary>
  internal class FdA : LorlaRel.RTL.DRAROVEL_Object
  {
    internal adp Spr5;
    internal adp Fprp;
    internal Fpw gprq;
    internal FdA gprV;
    internal bool RprN;
  }
}
