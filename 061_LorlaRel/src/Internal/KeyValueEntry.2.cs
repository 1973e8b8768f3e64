#pragma warning disable 1591
namespace Internal
{

  /// <summary>
  ///    Pair of Key/Value.
  /// </summary>
  internal struct KeyValueEntry
  {
    /// <summary>
    ///   Key.
    /// </summary>
    public string Key;

    /// <summary>
    ///   Value.
    /// </summary>
    public string Value;
  }
}
