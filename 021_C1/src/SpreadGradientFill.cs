/*
 * Gradient fill that adds an inner rectangle to the outer area. It goes through GradientFill's
 * parameterless constructor, so it sets Kind and every field itself.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
internal class SpreadGradientFill : GradientFill
{
	public System.Drawing.RectangleF InnerArea = System.Drawing.RectangleF.Empty;
	public SpreadGradientFill(System.Drawing.Color color, System.Drawing.RectangleF area, System.Drawing.RectangleF innerArea, float ratio, float offset)
	{
		this.Kind = ShapeKind.SpreadGradient;
		this.Color = color;
		this.Area = area;
		this.InnerArea = innerArea;
		this.Ratio = ratio;
		this.Offset = offset;
	}
}
