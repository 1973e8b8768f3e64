/*
 * Item drawing colors: plain colors start as Color.Empty and the top and bottom gradients as empty
 * instances, while FillGradient and HighlightGradient stay null until assigned.
 */
using System.Drawing;
using System.Drawing.Design;

#nullable disable
internal class ItemColors
{
  public ColorGradient FillGradient;
  public ColorGradient HighlightGradient;
  public Color TextColor = Color.Empty;
  public Color BorderColor = Color.Empty;
  public Color ShadowColor = Color.Empty;
  public Color OuterBorderColor = Color.Empty;
  public Color InnerBorderColor = Color.Empty;
  public ColorGradient TopGradient = new ColorGradient();
  public ColorGradient BottomGradient = new ColorGradient();
}
