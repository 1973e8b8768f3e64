/*
 * Holds one HeaderColors set for each header state: normal, hover and pressed.
 */
using System.Drawing.Design;
using System.Runtime.CompilerServices;

#nullable disable
internal class HeaderColorSchemes
{
  public HeaderColors NormalHeader = new HeaderColors();
  public HeaderColors HoverHeader = new HeaderColors();
  public HeaderColors PressedHeader = new HeaderColors();
}
