namespace RuntimeSupport
{
  /// <summary>
  /// Start-up hook of the protected build (RuntimeLoader.Guard.Initialize), called first in the
  /// constructors of the top-hat pipeline step PipelineFilterTopHat and of its meta class.
  /// </summary>
  /// <remarks>
  /// Its body is not in the tree; here it does nothing. It is not the licence check.
  /// </remarks>
  internal static class RuntimeLoader
  {
    /// <summary>
    /// The guard of the loader.
    /// </summary>
    internal static class Guard
    {
      /// <summary>Start-up of the protection runtime; does nothing here.</summary>
      internal static void Initialize()
      {
      }
    }
  }
}
