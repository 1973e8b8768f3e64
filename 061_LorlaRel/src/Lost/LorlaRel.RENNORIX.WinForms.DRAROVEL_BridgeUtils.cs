namespace LorlaRel.RENNORIX.WinForms
{
  /// <summary>
  /// Bridge helper that the colour wheel and value bar of the WinForms custom controls call in
  /// their constructors; lost from the tree. Like the kernel's other start-up hooks
  /// (Internal.Initializer) it does nothing here.
  /// </summary>
  internal static class DRAROVEL_BridgeUtils
  {
    /// <summary>
    /// Marks the calling control as a kernel helper control; lost, does nothing here.
    /// </summary>
    internal static void __MarkAsRENNORIXHelper()
    {
    }
  }
}
