namespace LorlaRel.RENNORIX.Internal
{
  /// <summary>
  /// Start-up hook of the value-list unit that the heatmap and spline generators call in their
  /// constructors. Its body is lost; as a pure start-up hook it does nothing here.
  /// </summary>
  internal static class VALUE_LIST
  {
    /// <summary>Start-up hook; does nothing here.</summary>
    internal static void Startup()
    {
    }
  }
}
