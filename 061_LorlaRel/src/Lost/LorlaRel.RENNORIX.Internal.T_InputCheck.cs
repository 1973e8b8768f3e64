namespace LorlaRel.RENNORIX.Internal
{
  /// <summary>
  /// Check that a template designer element runs on each mouse press; lost from the tree. Its
  /// caller does not tell its work, so it raises the kernel's own error naming it.
  /// </summary>
  internal static class T_InputCheck
  {
    internal static void Run()
    {
      throw new EGIS_Exception( "T_InputCheck is lost from this build", "T_ResizeElement", 0 ) ;
    }
  }

  /// <summary>
  /// Check that a template designer element runs when it is created; lost from the tree. Its
  /// caller does not tell its work, so it raises the kernel's own error naming it.
  /// </summary>
  internal static class T_ComponentCheck
  {
    internal static void Run()
    {
      throw new EGIS_Exception( "T_ComponentCheck is lost from this build", "T_ResizeElement", 0 ) ;
    }
  }
}
