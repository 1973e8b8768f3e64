namespace Internal
{
  /// <summary>
  /// CSS colour function that __Global.CssFunctionToColor parses: rgb(), rgba(), hsl() or hsla().
  /// </summary>
  internal enum CssColorFunction
  {
    GIS_CSS_RGB,
    GIS_CSS_RGBA,
    GIS_CSS_HSL,
    GIS_CSS_HSLA
  }
} // end of namespace Internal
