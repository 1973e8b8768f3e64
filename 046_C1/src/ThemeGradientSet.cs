/*
 * Groups per-state gradients, namely background, hover, pressed, disabled, checked, selected,
 * focus and border, each created as an empty ColorGradient, with text, back and disabled colors.
 * The constructor overwrites two of the field initializers, reassigning BackColor and
 * DisabledColor from hex strings.
 */
using System.Drawing;
using System.Drawing.Design;
using System.Runtime.CompilerServices;

#nullable disable
internal class ThemeGradientSet
{
  public ColorGradient Background = new ColorGradient();
  public ColorGradient Hover = new ColorGradient();
  public ColorGradient Pressed = new ColorGradient();
  public ColorGradient Disabled = new ColorGradient();
  public ColorGradient Checked = new ColorGradient();
  public ColorGradient Selected = new ColorGradient();
  public ColorGradient Focus = new ColorGradient();
  public ColorGradient Border = new ColorGradient();
  public Color TextColor = Color.Empty;
  public Color BackColor = Color.Empty;
  public Color DisabledColor = Color.Empty;

  public ThemeGradientSet()
  {
    this.BackColor = ColorParser.ParseHexColor("");
    this.DisabledColor = ColorParser.ParseHexColor("ededed");
  }
}
