namespace RuntimeSupport
{
  /// <summary>
  /// Entry hook of the protected build (ModuleCheck.Run), called after
  /// RuntimeLoader.Guard.Initialize in the constructors of the top-hat pipeline step
  /// PipelineFilterTopHat and of its meta class: no arguments, no result.
  /// </summary>
  /// <remarks>
  /// Its body is not in the tree; here it does nothing. It is not the licence check:
  /// DRAROVEL_LicenseManager stays in force.
  /// </remarks>
  internal static class ModuleCheck
  {
    /// <summary>Hook; does nothing here.</summary>
    internal static void Run()
    {
    }
  }
}
