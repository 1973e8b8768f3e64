#pragma warning disable 1591
namespace Internal
{

  /// <summary>
  ///    Pair Key/Value.
  /// </summary>
  internal struct KeyValueItem
  {
    /// <summary>
    ///   Key
    /// </summary>
    public string Key;

    /// <summary>
    ///   Value
    /// </summary>
    public string Value;
  }
}
