namespace LorlaRel.RTL
{
  public static partial class __Global
  {
    /// <summary>
    /// Start-up hook of the run-time library, called when the symbology library form's meta
    /// class is made. Its body is not in the tree; here it does nothing.
    /// </summary>
    internal static void Initialize()
    {
    }
  }
}
