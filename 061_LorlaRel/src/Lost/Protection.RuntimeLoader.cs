namespace Protection
{
  /// <summary>
  /// Start-up hook of the protected build, called first in the constructors of the ArcGIS REST
  /// classes and of the DK services.
  /// </summary>
  /// <remarks>
  /// Its body is not in the tree; here it does nothing. It is not the licence check: the objects
  /// that call it still reach __Global.aVL when they are built (DRAROVEL_Object).
  /// </remarks>
  internal static class RuntimeLoader
  {
    /// <summary>Start-up of the protection runtime; does nothing here.</summary>
    internal static void Initialize()
    {
    }
  }
}
