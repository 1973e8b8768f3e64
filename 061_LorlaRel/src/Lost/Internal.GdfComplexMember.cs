namespace Internal
{
  /// <summary>
  /// One member of a GDF complex feature (GdfComplexFeature.members), written from DRAROVEL_LayerGDF's use:
  /// the member's kind (GVfF: point, line or area) and its id (fVfv).
  /// </summary>
  internal struct GdfComplexMember
  {
    internal int GVfF ;
    internal string fVfv ;
  }
}
