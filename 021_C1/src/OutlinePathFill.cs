/*
 * Path fill marked as an outline: the base constructor sets Kind to Path, and this constructor
 * then overwrites it with OutlinePath.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
internal class OutlinePathFill : PathFill
{
	public OutlinePathFill(System.Drawing.Color color) : base(color)
	{
		this.Kind = ShapeKind.OutlinePath;
	}
	public OutlinePathFill(System.Drawing.Color color, System.Drawing.Drawing2D.GraphicsPath path) : base(color, path)
	{
		this.Kind = ShapeKind.OutlinePath;
	}
}
