namespace LorlaRel.RENNORIX.Internal
{
  /// <summary>
  /// One theme of an ArcView project (.apr) as DRAROVEL_ImportProject reads it (written from that
  /// reader): name, source and legend ids, file path, shape type and the legend's symbol values
  /// (colours as decimal channel strings).
  /// </summary>
  internal struct tAprOlayer
  {
    public string name ;
    public string source ;
    public string legend ;
    public string path ;
    public DRAROVEL_ShapeType shapeType ;
    public string symbolColor ;
    public string pattern ;
    public string lineWidth ;
    public string markerSize ;
    public string outlineWidth ;
    public string red ;
    public string green ;
    public string blue ;
    public string outlineRed ;
    public string outlineGreen ;
    public string outlineBlue ;
  }
}
