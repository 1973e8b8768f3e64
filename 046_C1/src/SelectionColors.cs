/*
 * Pairs ItemColors for normal and selected items with a separator color that starts empty.
 */
using System.Drawing;
using System.Drawing.Design;

#nullable disable
internal class SelectionColors
{
  public ItemColors NormalColors = new ItemColors();
  public ItemColors SelectedColors = new ItemColors();
  public Color SeparatorColor = Color.Empty;
}
