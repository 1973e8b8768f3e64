namespace Internal
{
  /// <summary>
  /// One attribute of a GDF record (GdfAttributeRecord.attributes), written from DRAROVEL_LayerGDF's use: the
  /// attribute type code (NVfi), its length (nVfe) and its value (HVfQ).
  /// </summary>
  internal struct BKR
  {
    internal string NVfi ;
    internal int nVfe ;
    internal string HVfQ ;
  }
}
