/*
 * Fill defined by a GraphicsPath that the fill owns. ReleaseClip disposes the path and then the
 * inherited clip. Because it hides the base method, it runs only when called through a
 * PathFill-typed reference.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
internal class PathFill : FillBase
{
	public System.Drawing.Drawing2D.GraphicsPath Path;
	public bool Closed;
	public PathFill(System.Drawing.Color color)
	{
		this.Kind = ShapeKind.Path;
		this.Color = color;
	}
	public PathFill(System.Drawing.Color color, System.Drawing.Drawing2D.GraphicsPath path)
	{
		this.Kind = ShapeKind.Path;
		this.Color = color;
		this.Path = path;
	}
	public void ReleaseClip()
	{
		if (this.Path != null)
		{
			System.Drawing.Drawing2D.GraphicsPath path = this.Path;
			this.Path = null;
			path.Dispose();
		}
		base.ReleaseClip();
	}
}
