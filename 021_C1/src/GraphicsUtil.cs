using System;
using System.Drawing;
using System.Drawing.Drawing2D;

/// <summary>
/// Path helpers for the painters and the visual-effects editor.
/// </summary>
internal static class GraphicsUtil
{
	/// <summary>
	/// Path of a rectangle whose corners are rounded with the given radius; the radius is
	/// limited to half the shorter side, and a radius of 0 or less gives square corners.
	/// </summary>
	internal static GraphicsPath RoundRect(RectangleF r, float radius)
	{
		GraphicsPath path = new GraphicsPath();
		float d = 2 * Math.Min(radius, Math.Min(r.Width, r.Height) / 2);
		if (d <= 0)
		{
			path.AddRectangle(r);
			return path;
		}
		path.AddArc(r.X, r.Y, d, d, 180, 90);
		path.AddArc(r.Right - d, r.Y, d, d, 270, 90);
		path.AddArc(r.Right - d, r.Bottom - d, d, d, 0, 90);
		path.AddArc(r.X, r.Bottom - d, d, d, 90, 90);
		path.CloseFigure();
		return path;
	}
}
