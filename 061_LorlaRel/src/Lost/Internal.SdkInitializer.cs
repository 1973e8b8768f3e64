namespace Internal
{
  /// <summary>
  /// Start-up hook of the kernel, called after Protection.RuntimeLoader.Initialize in the
  /// constructors of the ArcGIS REST classes and of the DK services.
  /// </summary>
  /// <remarks>
  /// Its body is not in the tree; here it does nothing. It is not the licence check.
  /// </remarks>
  internal static class SdkInitializer
  {
    /// <summary>Start-up of the kernel; does nothing here.</summary>
    internal static void EnsureInitialized()
    {
    }
  }
}
