namespace LorlaRel.RENNORIX
{
  /// <summary>
  /// Written from its caller (DRAROVEL_Geocoding, which reads the matching fields from the
  /// formula file's field section): one matching field, the names of the layer fields that hold
  /// its value on the left and right side of a street, with their aliases.
  /// </summary>
  internal class GEOfield
  {
    /// <summary>Name of the matching field (e.g. STREETNAME).</summary>
    public string Name ;

    /// <summary>Layer field of the left side.</summary>
    public string LeftField ;

    /// <summary>Layer field of the right side.</summary>
    public string RightField ;

    /// <summary>Alias of the left field.</summary>
    public string LeftAlias ;

    /// <summary>Alias of the right field.</summary>
    public string RightAlias ;
  }
}
