namespace LorlaRel.RENNORIX.Internal
{
  /// <summary>
  /// Start-up hook called first by the symbology library form and its meta class.
  /// </summary>
  /// <remarks>
  /// Its body is not in the tree; here it does nothing. It is not the licence check.
  /// </remarks>
  internal static class Utils
  {
    /// <summary>Start-up of the form; does nothing here.</summary>
    internal static void __EntryPoint()
    {
    }
  }
}
