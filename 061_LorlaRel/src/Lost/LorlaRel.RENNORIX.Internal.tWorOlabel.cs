namespace LorlaRel.RENNORIX.Internal
{
  /// <summary>
  /// Label settings of one layer of a MapInfo workspace (.wor), as DRAROVEL_ImportProject reads
  /// them from its "Label" lines (written from that reader). Values are kept as the workspace's
  /// tokens, the keywords in upper case.
  /// </summary>
  internal struct tWorOlabel
  {
    public string lineType ;
    public string labelPosition ;
    public string labelAlign ;
    public string defaultFontName ;
    public string defaultFontStyle ;
    public string defaultFontXheight ;
    public string defaultFontColor ;
    public string defaultFontfield ;
    public string haloColor ;
    public string labelParallel ;
    public string labelAuto ;
    public string labelOverlap ;
    public string labelDuplicates ;
    public string labelOffset ;
    public string labelVisibility ;
  }
}
