namespace LorlaRel.RENNORIX.Internal
{
  /// <summary>
  /// The label renderer of one layer of an ArcExplorer project (.aep) as DRAROVEL_ImportProject
  /// reads it (written from that reader); values are kept as the project's tokens.
  /// </summary>
  internal struct tAepRenderer
  {
    public string rendererType ;
    public string rendererField ;
    public string fontName ;
    public string fontSize ;
    public string fontBold ;
    public string fontItalic ;
    public string fontColor ;
    public string backColor ;
    public string backgroundOn ;
  }
}
