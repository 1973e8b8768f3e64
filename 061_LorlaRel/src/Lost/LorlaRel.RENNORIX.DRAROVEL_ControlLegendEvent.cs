namespace LorlaRel.RENNORIX
{
  /// <summary>
  ///   Written from its callers (the WinForms section pages T_panelSectionVector.doCallback and
  ///   T_panelSection.doCallback): the codes that the section part of the legend dialog's MVC
  ///   (DRAROVEL_ControlLegendFormMVC_Section) raises through its Callback, named after the MVC
  ///   method that raises each: 0 from DoVisibleClick, 1 to 3 from DoMinScaleClick,
  ///   DoMinScaleClear and DoMinScaleChange, 4 to 6 the same for the maximum, 7 from
  ///   DoQueryChange, 8 from DoLegendChange.
  /// </summary>
  internal static class DRAROVEL_ControlLegendEvent
  {
    /// <summary>The section's visibility was clicked (DoVisibleClick).</summary>
    public const int VisibleClick = 0 ;
    /// <summary>The minimum scale is to be taken from the view (DoMinScaleClick).</summary>
    public const int MinScaleClick = 1 ;
    /// <summary>The minimum scale was cleared (DoMinScaleClear).</summary>
    public const int MinScaleClear = 2 ;
    /// <summary>The minimum scale text changed (DoMinScaleChange).</summary>
    public const int MinScaleChange = 3 ;
    /// <summary>The maximum scale is to be taken from the view (DoMaxScaleClick).</summary>
    public const int MaxScaleClick = 4 ;
    /// <summary>The maximum scale was cleared (DoMaxScaleClear).</summary>
    public const int MaxScaleClear = 5 ;
    /// <summary>The maximum scale text changed (DoMaxScaleChange).</summary>
    public const int MaxScaleChange = 6 ;
    /// <summary>The section's query changed (DoQueryChange).</summary>
    public const int QueryChange = 7 ;
    /// <summary>The section's legend text changed (DoLegendChange).</summary>
    public const int LegendChange = 8 ;
  }
}
