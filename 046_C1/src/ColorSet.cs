/*
 * Groups light, medium and dark colors, each Color.Empty until assigned.
 */
using System.Drawing;
using System.Drawing.Design;
using System.Runtime.CompilerServices;

#nullable disable
internal class ColorSet
{
  public Color LightColor = Color.Empty;
  public Color MediumColor = Color.Empty;
  public Color DarkColor = Color.Empty;
}
