/*
 * Border drawn with a single pen that the border owns. SetPen disposes any previous pen, and both
 * SetPen and the Scale setter keep all four insets equal to the pen width. Draw strokes a rounded
 * path when the corners are rounded, and otherwise a rectangle pulled in so the stroke stays
 * inside the bounds.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
internal class PenBorder : Border2
{
	protected internal Pen pen;
	protected PenBorder()
	{
	}
	public PenBorder(System.Drawing.Pen newPen)
	{
		this.SetPen(newPen);
	}
	public void Release()
	{
		base.Dispose();
		if (this.pen != null)
		{
			this.pen.Dispose();
			this.pen = null;
		}
	}
	protected void SetPen(System.Drawing.Pen newPen)
	{
		if (this.pen != null)
		{
			this.pen.Dispose();
		}
		this.pen = newPen;
		// The width is truncated to an integer, so a 2.7-wide pen gives insets of 2.
		int width = (int)this.pen.Width;
		this.Insets = new System.Drawing.Printing.Margins(width, width, width, width);
	}
	public override bool HasBrush()
	{
		return false;
	}
	public override int Scale
	{
		get
		{
			return (int)this.pen.Width;
		}
		set
		{
			// A zero or negative scale becomes 1.
			if (value <= 0)
			{
				value = 1;
			}
			int width = value;
			this.pen.Width = (float)width;
			this.Insets = new System.Drawing.Printing.Margins(width, width, width, width);
		}
	}
	public override System.Drawing.Color GradientEnd
	{
		get
		{
			return this.pen.Color;
		}
		set
		{
			this.pen.Color = value;
		}
	}
	public override void Draw(System.Drawing.Graphics graphics, System.Drawing.Rectangle bounds)
	{
		if (this.HasRoundedCorners)
		{
			System.Drawing.Drawing2D.GraphicsPath path = this.CreateRoundedPath(bounds);
			path.CloseFigure();
			// Inset alignment keeps the stroke inside the path. It is reset to Center afterwards
			// because the rectangle branch uses the same pen.
			this.pen.Alignment = System.Drawing.Drawing2D.PenAlignment.Inset;
			using (new Border2.SmoothingScope(graphics))
			{
				graphics.DrawPath(this.pen, path);
			}
			this.pen.Alignment = System.Drawing.Drawing2D.PenAlignment.Center;
			path.Dispose();
			return;
		}
		// Only the left inset is read, relying on the equal insets set above. Each side is pulled
		// in by Divide(left, 2), and an odd width such as 3 takes one more pixel off the width and
		// height.
		bool odd = this.Insets.Left % 2 != 0;
		int half = base.Divide(this.Insets.Left, 2);
		bounds.Inflate(-half, -half);
		if (odd)
		{
			bounds.Height--;
			bounds.Width--;
		}
		if (bounds.Width <= 0 || bounds.Height <= 0)
		{
			return;
		}
		graphics.DrawRectangle(this.pen, bounds);
	}
}
