namespace LorlaRel.RENNORIX
{
  /// <summary>
  /// Key and value found by __Global.JSONObjectFindPair; a missing key gives a null value and an
  /// empty key.
  /// </summary>
  public struct DRAROVEL_JSONPair
  {
    /// <summary>Key of the pair.</summary>
    public string Key;

    /// <summary>Value of the pair.</summary>
    public DRAROVEL_JSONObject Val;
  }
}
