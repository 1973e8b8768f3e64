namespace LorlaRel.RENNORIX
{
  using System;
  using LorlaRel.RTL;

  /// <summary>
  /// Manages the license key.
  /// </summary>
  public class DRAROVEL_LicenseManager
  {
    /// <summary>
    /// Set the license key for the current assembly.
    /// </summary>
    /// <param name="_code">
    /// License key.
    /// </param>
    public static void SetLicense(
              String _code )
    {
          // Stored in a static, so one key applies to the whole process, and a later call replaces
          // any earlier key.
          __Global.Gos=_code;
    }

    /// <summary>
    /// Create a DRAROVEL_LicenseManager.
    /// </summary>
    public DRAROVEL_LicenseManager()
    {
       avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
      global::Internal.cc6.VTki();
    }
  }
}
