namespace Internal
{
  /// <summary>
  /// PROJCS node as WktCsParser reads it (WktCsParser.Projcs), written from the parser's use: the
  /// name or WKT (niKJ) and EPSG code (ciKm) of the system, its projection (SiKZ), its parameters
  /// (EiKj) and its linear unit (RiK2). A code of -1 means none was given.
  /// </summary>
  internal struct QXO
  {
    internal string niKJ ;
    internal int ciKm ;
    internal Projection SiKZ ;
    internal LorlaRel.RENNORIX.DRAROVEL_CSProjParameters EiKj ;
    internal nX9.Unit RiK2 ;

    /// <summary>
    /// PROJECTION node: name (SiK1) and EPSG code (OiKB).
    /// </summary>
    internal struct Projection
    {
      internal string SiK1 ;
      internal int OiKB ;
    }
  }
}
