namespace LorlaRel.RENNORIX.Internal
{
  /// <summary>
  /// Display settings of one layer of a MapInfo workspace (.wor), as DRAROVEL_ImportProject reads
  /// them from its "Set Map Layer" lines (written from that reader). Values are kept as the
  /// workspace's tokens; the reader turns them into layer params.
  /// </summary>
  internal struct tWorOlayer
  {
    public bool   graphicON ;
    public bool   lineON ;
    public string displayMode ;
    public string globalShSymbol ;
    public string globalShColor ;
    public string globalShSize ;
    public string globalPenWidth ;
    public string globalPenPattern ;
    public string globalPenColor ;
    public string globalBrPattern ;
    public string globalBrForeColor ;
    public string globalBrBackColor ;
    public string globalLnWidth ;
    public string globalLnPattern ;
    public string globalLnColor ;
  }
}
