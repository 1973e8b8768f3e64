/*
 * A two-color gradient with an angle; the shorter constructors chain to the three-argument one
 * with a default angle of 90. Example: new ColorGradient(c) gives First == Second == c, so IsSolid
 * is true.
 */
using System.Drawing;

#nullable disable
internal class ColorGradient
{
  public Color First;
  public Color Second;
  public int Angle;

  public ColorGradient()
    : this(Color.Empty, Color.Empty)
  {
  }

  public ColorGradient(Color color)
    : this(color, color)
  {
  }

  public ColorGradient(Color first, Color second)
    : this(first, second, 90)
  {
  }

  public ColorGradient(Color first, Color second, int angle)
  {
    this.First = first;
    this.Second = second;
    this.Angle = angle;
  }

  public bool IsEmpty => this.First.IsEmpty && this.Second.IsEmpty;

  public bool IsSolid => this.First == this.Second;
}
