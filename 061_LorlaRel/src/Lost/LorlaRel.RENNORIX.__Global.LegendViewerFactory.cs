namespace LorlaRel.RENNORIX
{
  public static partial class __Global
  {
    /// <summary>
    /// The platform's legend viewer factory that the legend icons are drawn with; the legend
    /// control installs its platform's factory when none is set.
    /// </summary>
    public static DRAROVEL_LegendViewerFactory LegendViewerFactory ;
  }
}
