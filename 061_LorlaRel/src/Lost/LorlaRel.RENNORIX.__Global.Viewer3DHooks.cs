namespace LorlaRel.RENNORIX
{
  public static partial class __Global
  {
    /// <summary>
    ///   Start-up hook the WPF 3D window calls first in its constructor (no arguments, no
    ///   result). Its body is not in the tree; here it does nothing.
    /// </summary>
    public static void FindDotNET()
    {
    }

    /// <summary>
    ///   Start-up hook the WinForms 3D control calls first in its constructor (no arguments,
    ///   no result). Its body is not in the tree; here it does nothing.
    /// </summary>
    public static void EnsureLibraryTyped()
    {
    }
  }
}
