namespace LorlaRel.RENNORIX
{
  /// <summary>
  ///   Written from its callers (the PVL legend pages LegendSectionPage.doCallback and
  ///   T_PanelGeneral.doCallback): the codes that the legend form's MVC parts raise through their
  ///   Callback. The section codes are the ones DRAROVEL_ControlLegendFormMVC_Section raises:
  ///   0 from DoVisibleClick, 1 from DoMinScaleClick ("set to current": the page fills in the
  ///   view's scale), 2 from DoMinScaleClear, 3 from DoMinScaleChange (the page sets its Clear
  ///   button), 4 to 6 the same for the maximum. The general codes are the ones
  ///   DRAROVEL_ControlLegendFormMVC_General raises: 1 from DoCSClick, 3 from DoAggregateChange.
  /// </summary>
  internal static class DRAROVEL_ControlLegendCallbackCode
  {
    /// <summary>The section's visibility was clicked (DoVisibleClick).</summary>
    public const int UPDATING_FORM = 0 ;
    /// <summary>The minimum scale is to be taken from the view (DoMinScaleClick).</summary>
    public const int UPDATING_MINSCALE = 1 ;
    /// <summary>The minimum scale was cleared (DoMinScaleClear).</summary>
    public const int CLEARED_MINSCALE = 2 ;
    /// <summary>The minimum scale text changed (DoMinScaleChange).</summary>
    public const int ENABLE_MINSCALE = 3 ;
    /// <summary>The maximum scale is to be taken from the view (DoMaxScaleClick).</summary>
    public const int UPDATING_MAXSCALE = 4 ;
    /// <summary>The maximum scale was cleared (DoMaxScaleClear).</summary>
    public const int CLEARED_MAXSCALE = 5 ;
    /// <summary>The maximum scale text changed (DoMaxScaleChange).</summary>
    public const int ENABLE_MAXSCALE = 6 ;

    /// <summary>The coordinate system button was clicked (DoCSClick).</summary>
    public const int CSClick = 1 ;
    /// <summary>
    ///   The preview was clicked. No built MVC raises it: the value is chosen, apart from the
    ///   codes the MVC parts raise.
    /// </summary>
    public const int PreviewClick = 1000 ;
    /// <summary>The aggregation changed (DoAggregateChange).</summary>
    public const int AggregationChange = 3 ;
  }
}
