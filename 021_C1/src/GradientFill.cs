/*
 * Describes a gradient fill by its color and target area, with ratio and offset kept exactly as
 * passed. The parameterless constructor leaves Kind at its default, so subclasses set it
 * themselves.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
internal class GradientFill : FillBase
{
	public float Ratio;
	public float Offset;
	public System.Drawing.RectangleF Area = System.Drawing.RectangleF.Empty;
	public GradientFill()
	{
	}
	public GradientFill(System.Drawing.Color color, System.Drawing.RectangleF area, float ratio, float offset)
	{
		this.Kind = ShapeKind.Gradient;
		this.Color = color;
		this.Area = area;
		this.Ratio = ratio;
		this.Offset = offset;
	}
}
