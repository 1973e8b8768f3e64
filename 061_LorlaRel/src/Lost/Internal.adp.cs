using LorlaRel.RENNORIX;

namespace Internal
{
  /// <summary>
  /// Vertex of a topology ring (HdZ/FdE), written from its callers. The vertices of a part form a
  /// ring through ypry (next) and Bprd (previous); an open line ends with a vertex whose ypry is
  /// itself. iprt/mprr hold the source position, LprP/Dpro the working (snapped) one. A marked
  /// vertex (MprS) lies on a crossing or touch with another ring and is paired with the vertex at
  /// the same place there through tprR.
  /// </summary>
  internal class adp : LorlaRel.RTL.DRAROVEL_Object
  {
    internal DRAROVEL_Point iprt;
    internal DRAROVEL_Point LprP;
    internal DRAROVEL_Point3D mprr;
    internal DRAROVEL_Point3D Dpro;
    internal adp ypry;
    internal adp Bprd;
    internal adp tprR;
    internal bool MprS;
    /// <summary>Class of the segment that starts here.</summary>
    internal Fpw OprX;
    /// <summary>Class of the segment that ends here.</summary>
    internal Fpw sprO;
    /// <summary>Structure the vertex belongs to.</summary>
    internal HdZ dprH;
    /// <summary>Edge that starts here (pprJ) and edge that ends here (Tpru).</summary>
    internal FdA pprJ;
    internal FdA Tpru;
    /// <summary>Nodes of all vertices at this place, and this vertex's leaving and arriving node.</summary>
    internal LorlaRel.RTL.TList<object> KprA;
    internal zdn FprL;
    internal zdn apr6;

    /// <summary>
    /// Partner vertex when the segment from here to ypry is shared with the partner's ring in the
    /// same direction (the partner's next vertex is the next vertex's partner); otherwise null.
    /// </summary>
    internal adp sprc()
    {
      if ( ( tprR == null ) || ( ypry == null ) || ( (object) ypry == (object) this ) || ( ypry.tprR == null ) )
        return null;
      if ( ( (object) tprR.ypry != (object) tprR ) && ( (object) tprR.ypry == (object) ypry.tprR ) )
        return tprR;
      return null;
    }

    /// <summary>
    /// Partner vertex when the segment from here to ypry is shared with the partner's ring in the
    /// opposite direction (the partner's previous vertex is the next vertex's partner); otherwise
    /// null.
    /// </summary>
    internal adp xpr1()
    {
      if ( ( tprR == null ) || ( ypry == null ) || ( (object) ypry == (object) this ) || ( ypry.tprR == null ) )
        return null;
      if ( ( tprR.Bprd != null ) && ( (object) tprR.Bprd != (object) tprR ) && ( (object) tprR.Bprd == (object) ypry.tprR ) )
        return tprR;
      return null;
    }
  }
}
