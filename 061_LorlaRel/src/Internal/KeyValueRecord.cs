#pragma warning disable 1591
namespace Internal
{
  internal struct KeyValueRecord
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
