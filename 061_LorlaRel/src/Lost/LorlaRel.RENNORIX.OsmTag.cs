namespace LorlaRel.RENNORIX
{
  /// <summary>
  /// One OSM tag (key jVMx, value jVMl) collected by DRAROVEL_LayerOSM.AddTag into its tagList;
  /// written from its callers (DRAROVEL_LayerOSM.AddTag, FindTag and FindTagValue).
  /// </summary>
  internal struct OsmTag
  {
    /// <summary>Tag key.</summary>
    internal string jVMx ;
    /// <summary>Tag value.</summary>
    internal string jVMl ;
  }
}
