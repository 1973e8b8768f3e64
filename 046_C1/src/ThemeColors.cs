/*
 * Holds base, highlight and accent colors, which the constructor parses from fixed six-digit hex
 * strings through ColorParser.
 */
using System.Drawing;
using System.Drawing.Design;
using System.Runtime.CompilerServices;

#nullable disable
internal class ThemeColors
{
  public Color BaseColor;
  public Color HighlightColor;
  public Color AccentColor;

  public ThemeColors()
  {
    this.BaseColor = ColorParser.ParseHexColor("ECE9D8");
    this.HighlightColor = ColorParser.ParseHexColor("FFE294");
    this.AccentColor = ColorParser.ParseHexColor("F29436");
  }
}
