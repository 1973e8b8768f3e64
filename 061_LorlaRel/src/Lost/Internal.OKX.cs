namespace Internal
{
  /// <summary>
  /// One edge reference of a GDF complex feature (GdfLineFeature.edges), written from
  /// DRAROVEL_LayerGDF's use: the edge id it names (YVfC) and its direction flag (EVff).
  /// </summary>
  internal struct OKX
  {
    internal string YVfC ;
    internal int EVff ;
  }
}
