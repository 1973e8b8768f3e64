/*
 * Fill of one color over a rectangular area, marked as Solid.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
internal class SolidFill : FillBase
{
	public System.Drawing.RectangleF Area = System.Drawing.RectangleF.Empty;
	public SolidFill(System.Drawing.Color color, System.Drawing.RectangleF area)
	{
		this.Kind = ShapeKind.Solid;
		this.Color = color;
		this.Area = area;
	}
}
