/*
 * Holds the bounding box and the start and sweep angles of one elliptical arc, in the argument
 * order GraphicsPath.AddArc takes.
 */
using System.Drawing.Drawing2D;

internal struct ArcParams
{
	public int X;

	public int Y;

	public int Width;

	public int Height;

	public float StartAngle;

	public float SweepAngle;

	public ArcParams(int a, int b, int c, int d, float e, float f)
	{
		this.X = a;
		this.Y = b;
		this.Width = c;
		this.Height = d;
		this.StartAngle = e;
		this.SweepAngle = f;
	}
}
