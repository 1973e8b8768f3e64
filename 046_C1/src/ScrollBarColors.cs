/*
 * Default scrollbar colors, which the constructor builds from hex strings through ColorParser.
 * Color.FromArgb(alpha, color) keeps the parsed color's red, green and blue and replaces its
 * alpha. BorderColor therefore gets alpha 196 of 255 and draws partly transparent.
 */
using System.Drawing;
using System.Drawing.Design;
using System.Runtime.CompilerServices;

#nullable disable
internal class ScrollBarColors
{
  public ColorGradient TopGradient;
  public ColorGradient BottomGradient;
  public ColorGradient HoverGradient;
  public ColorGradient PressedGradient;
  public Color BorderColor;
  public Color ShadowColor;

  public ScrollBarColors()
  {
    this.PressedGradient = new ColorGradient(ColorParser.ParseHexColor(""), ColorParser.ParseHexColor("7394BD"));
    this.HoverGradient = new ColorGradient(ColorParser.ParseHexColor(""), ColorParser.ParseHexColor("E3EDFB"));
    this.TopGradient = new ColorGradient(ColorParser.ParseHexColor("C8DBEE"), ColorParser.ParseHexColor("C9DDF6"));
    this.BottomGradient = new ColorGradient(ColorParser.ParseHexColor("BCD0E9"), ColorParser.ParseHexColor(""));
    this.BorderColor = Color.FromArgb(196, ColorParser.ParseHexColor("B8C8DC"));
    this.ShadowColor = Color.FromArgb(128, ColorParser.ParseHexColor(""));
  }
}
