#pragma warning disable 1591
namespace Internal
{

  /// <summary>
  ///    Array of strings.
  /// </summary>
  internal struct StringArrayHolder
  {
    /// <summary>
    ///   Array.
    /// </summary>
    internal string[] Items;
  }
}
