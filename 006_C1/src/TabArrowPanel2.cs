/*
 * Builds the small panel that holds the button for switching the ribbon's view mode. The panel
 * applies its own style and passes the style set on to the button, which holds one child element
 * that shows the arrow glyph. Clicking the button calls ToggleViewMode on the ribbon layout. The
 * glyph is a pin when the ribbon is hidden and simplified view is not allowed, a down arrow in
 * simplified view and an up arrow otherwise, and its color follows the button's pressed and hot
 * state.
 */
using C1.Win.Ribbon;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using C1.Framework;

// internal elements classes

#region TabArrowPanel2

/// <summary>
/// Provides a panel that hosts the arrow button for hiding and showing the ribbon.
/// </summary>
internal class TabArrowPanel2 : ColumnPanel
{
  #region Fields
  TabArrowButton2 _pnlArrowPanel;
  #endregion

  #region Constructors
  /// <summary>
  /// Initializes a new instance of the <see cref="TabArrowPanel2"/> class.
  /// </summary>
  /// <param name="ribbon">The associated ribbon layout.</param>
  public TabArrowPanel2(RibbonLayout ribbon)
  {
    _pnlArrowPanel = new TabArrowButton2(ribbon);
    Children.Add(_pnlArrowPanel);
  }
  #endregion

  #region Internal
  internal void ApplyStyle(XStyleSet styleSet)
  {
    Style = styleSet[XRibbonStyles.TabArrowPanel];

    _pnlArrowPanel.ApplyStyle(styleSet);
  }

  internal TabArrowButton2 ArrowButton
  {
    get
    {
      return _pnlArrowPanel;
    }
  }
  #endregion

  #region TabArrowButton2

  internal class TabArrowButton2 : ButtonElement
  {
    #region Fields
    RibbonLayout _ribbon;
    Element _pnlArrow;
    #endregion

    #region Constructors
    internal TabArrowButton2(RibbonLayout ribbon)
    {
      _ribbon = ribbon;
      _pnlArrow = new Element();
      Children.Add(_pnlArrow);
    }
    #endregion

    #region Methods
    protected override void OnClick()
    {
      _ribbon.ToggleViewMode();
    }

    /// <summary>
    /// Styles are matched by name. The button background gets the pressed or hot brush and is
    /// otherwise left unchanged. The arrow child gets the glyph image. Any other style returns
    /// false.
    /// </summary>
    protected override bool UpdateStyle(DynamicStyle style, Element sourceElement)
    {
      var ribbonStyle = ((XStyleSet)style.Owner).RibbonStyle;
      var cs = ribbonStyle.ColorSet;
      switch (style.Name)
      {
        case "TabArrowButton":
          if (IsPressed)
          {
            style.BackBrushProvider = ribbonStyle.BrushSet.CreateProvider(StyleBrush.Pressed);
          }
          else if (IsHot)
          {
            style.BackBrushProvider = ribbonStyle.BrushSet.CreateProvider(StyleBrush.Hot);
          }
          return true;
        case "TabArrow":
          var c = StyleColor.DropDownArrow;
          if (IsPressed)
          {
            c = StyleColor.DropDownArrowPressed;
          }
          else if (IsHot)
          {
            c = StyleColor.DropDownArrowHot;
          }
          if (_ribbon.IsHidden && !_ribbon.Ribbon.AllowSimplifiedView)
          {
            style.BackImage = ribbonStyle.GlyphSet.GetColored(StyleGlyph.TabPin, cs[c], false);
          }
          else if (_ribbon.IsSimplifiedView)
          {
            style.BackImage = ribbonStyle.GlyphSet.GetColored(StyleGlyph.TabArrowDown, cs[c], false);
          }
          else
          {
            style.BackImage = ribbonStyle.GlyphSet.GetColored(StyleGlyph.TabArrowUp, cs[c], false);
          }
          return true;
      }
      return false;
    }
    #endregion

    #region Internal
    internal void ApplyStyle(XStyleSet styleSet)
    {
      RibbonStyle style = styleSet.RibbonStyle;
      Style = styleSet[XRibbonStyles.TabArrowButton];
      _pnlArrow.Style = styleSet[XRibbonStyles.TabArrow];
      // Sizes the arrow element from the glyph it will show: the pin size when the ribbon is
      // hidden without simplified view, otherwise the down-arrow size, which is also used while
      // the up arrow is shown.
      if (_ribbon.IsHidden && !_ribbon.Ribbon.AllowSimplifiedView)
      {
        _pnlArrow.Size = _pnlArrow.Style.Inflate(style.GlyphSet.GetSize(StyleGlyph.TabPin));
        return;
      }
      _pnlArrow.Size = _pnlArrow.Style.Inflate(style.GlyphSet.GetSize(StyleGlyph.TabArrowDown));
    }
    #endregion
  }

  #endregion
}
#endregion
