/*
 * Holds default colors for button states: hover, pressed and checked gradients plus border and
 * disabled colors, which the constructor fills from hex strings through ColorParser.ParseHexColor.
 */
using System.Drawing;
using System.Drawing.Design;

#nullable disable
internal class ButtonColors
{
  public ColorGradient HoverGradient;
  public ColorGradient PressedGradient;
  public Color BorderColor;
  public ColorGradient CheckedGradient;
  public Color DisabledColor;

  public ButtonColors()
  {
    this.HoverGradient = new ColorGradient(ColorParser.ParseHexColor(""), ColorParser.ParseHexColor("C7DCF8"));
    this.PressedGradient = new ColorGradient(ColorParser.ParseHexColor(""), ColorParser.ParseHexColor(""));
    this.BorderColor = ColorParser.ParseHexColor("BAD4F7");
    this.CheckedGradient = new ColorGradient(ColorParser.ParseHexColor("FAFAFA"), Color.Empty);
    this.DisabledColor = ColorParser.ParseHexColor("868686");
  }
}
