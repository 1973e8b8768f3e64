namespace LorlaRel.RENNORIX.WinForms
{
  /// <summary>
  /// Bridge helper that the colour wheel and value bar of the WinForms custom controls call in
  /// their constructors; lost from the tree. Its one routine does not tell its work, so it raises
  /// the kernel's own error naming it.
  /// </summary>
  internal static class DRAROVEL_BridgeUtils
  {
    /// <summary>
    /// Marks the calling control as a kernel helper control; lost.
    /// </summary>
    internal static void __MarkAsRENNORIXHelper()
    {
      throw new EGIS_Exception( "DRAROVEL_BridgeUtils.__MarkAsRENNORIXHelper is lost from this build", "DRAROVEL_BridgeUtils", 0 ) ;
    }
  }
}
