/*
 * Style entry record whose colours, widths, styles, size, symbol, pattern and font settings are
 * strings; only Visible and Transparent are bools, and both are false in a default instance.
 */
using BranoMex.Elements.System;
using LorlaRel.RTL;
namespace Internal
{
  internal struct StyleEntryRecord
  {
    internal string Name;

    internal string Color;

    internal string OutlineColor;

    internal string Width;

    internal string OutlineWidth;

    internal string Style;

    internal string OutlineStyle;

    internal string Size;

    internal string Symbol;

    internal string Pattern;

    internal string Font;

    internal string FontColor;

    internal string FontSize;

    internal bool Visible;

    internal bool Transparent;
  } // end of class StyleEntryRecord
} // end of namespace Internal
