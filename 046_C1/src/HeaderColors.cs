/*
 * Colors for drawing a header. Field initializers create four empty gradients, and the constructor
 * sets the border from a hex string, the text to white and four more gradients to empty instances,
 * so no gradient field is null after construction. InnerBorderColor keeps its default.
 */
using System.Drawing;
using System.Drawing.Design;
using System.Runtime.CompilerServices;

#nullable disable
internal class HeaderColors
{
  public Color BorderColor;
  public Color TextColor;
  public ColorGradient UpperGradient;
  public ColorGradient LowerGradient;
  public ColorGradient MiddleGradient;
  public ColorGradient ArrowGradient;
  public Color InnerBorderColor;
  public ColorGradient TopGradient = new ColorGradient();
  public ColorGradient BottomGradient = new ColorGradient();
  public ColorGradient InnerTopGradient = new ColorGradient();
  public ColorGradient InnerBottomGradient = new ColorGradient();

  public HeaderColors()
  {
    this.BorderColor = ColorParser.ParseHexColor("668EAF");
    this.TextColor = Color.White;
    this.UpperGradient = new ColorGradient();
    this.LowerGradient = new ColorGradient();
    this.ArrowGradient = new ColorGradient();
    this.MiddleGradient = new ColorGradient();
  }
}
