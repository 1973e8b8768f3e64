namespace LorlaRel.RENNORIX
{
  /// <summary>
  ///   Written from its caller (the WinForms marker page T_panelMarker.doCallback): the codes
  ///   that the marker part of the legend dialog's MVC (DRAROVEL_ControlLegendFormMVC_Marker)
  ///   raises through its Callback. The values are the ones that MVC raises and that the
  ///   sibling line and area pages switch on: 60 from DoSmartSizeFieldChange, 100 from
  ///   DoPatternChange (the marker's style), 130 from DoOPatternChange (the outline's style).
  /// </summary>
  internal static class DRAROVEL_ControlLegendEventCode
  {
    /// <summary>The selected marker's smart size field changed.</summary>
    public const int SelectedMarker = 60 ;
    /// <summary>The marker's style (pattern or symbol) changed.</summary>
    public const int Style = 100 ;
    /// <summary>The outline's style changed.</summary>
    public const int OutlineStyle = 130 ;
  }
}
