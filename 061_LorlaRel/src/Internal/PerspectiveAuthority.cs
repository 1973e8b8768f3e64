#pragma warning disable 1591
namespace Internal
{

  /// <summary>
  ///    Pair Perspective/Authority.
  /// </summary>
  internal struct PerspectiveAuthority
  {
    /// <summary>
    ///   Perspective.
    /// </summary>
    internal string Perspective;

    /// <summary>
    ///   Authority.
    /// </summary>
    internal string Authority;
  }
}
