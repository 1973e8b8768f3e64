namespace LorlaRel.RENNORIX.Internal
{
  /// <summary>
  /// Start-up hook of the kernel, called first in the constructors of the classifications
  /// (Check) and of the GPS control (Init).
  /// </summary>
  /// <remarks>
  /// Its body is not in the tree; here both calls do nothing. It is not the licence check: the
  /// objects that call it still reach __Global.aVL when they are built (DRAROVEL_Object).
  /// </remarks>
  internal static class Initializer
  {
    /// <summary>Start-up of a control; does nothing here.</summary>
    internal static void Init()
    {
    }

    /// <summary>Start-up check of a kernel object; does nothing here.</summary>
    internal static void Check()
    {
    }
  }
}
