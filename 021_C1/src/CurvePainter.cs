/*
 * Turns a chart curve into a fillable outline. A point series, or a path the caller has already
 * built, is widened with a round-joined, round-capped pen whose width is widthFactor, so the
 * filled outline traces the curve at that stroke width.
 */
using C1.Util;
using System.Drawing;
using System.Drawing.Drawing2D;
using C1.Util.VisualEffects;
using C1.Win.C1Chart;

#region CurvePainter
internal class CurvePainter : PathFill
{
	/// <summary>
	/// The bounds are grown by half the stroke width on each side to cover the widening. For
	/// example, widthFactor 4 grows a 100x50 rectangle by 2 on each side, to 104x54.
	/// </summary>
	public CurvePainter(Color lineColor, PointF[] pointsF, float widthFactor, FitTypeEnum fitType, RectangleF inflateRect) : base(lineColor, CurvePainter.CreatePath(pointsF, widthFactor, fitType))
	{
		if (fitType == FitTypeEnum.Line) this.Closed = true;
		inflateRect.Inflate(0.5f*widthFactor, 0.5f*widthFactor);
		this.Bounds = inflateRect;
	}

	public CurvePainter(Color color, GraphicsPath gp, float widthFactor, Region region) : base(color)
	{
		// Widen replaces the contents of the caller's path in place, so the caller's GraphicsPath
		// holds the outline afterward.
		CurvePainter.WidenPath(gp, widthFactor);
		this.Path = gp; // just use current gp. shallow-copied
		this.Clip = region;
	}

	private static GraphicsPath CreatePath(PointF[] pointsF, float widthFactor, FitTypeEnum fitType) 
	{
		GraphicsPath gp = new GraphicsPath();

		// A fitType other than these three leaves the path empty before it is widened.
		switch (fitType)
		{
			case FitTypeEnum.Line:
				gp.AddLines(pointsF);
				break;
			case FitTypeEnum.Spline:
				gp.AddCurve(pointsF);
				break;
			case FitTypeEnum.Beziers:
				gp.AddBeziers(pointsF);
				break;
		}

		CurvePainter.WidenPath(gp, widthFactor);

		return gp;
	}

	private static void WidenPath(GraphicsPath gp, float widthFactor)
	{
		Pen pen = new Pen(Color.Black, widthFactor);
		pen.LineJoin = LineJoin.Round;
		pen.StartCap = LineCap.Round;
		pen.EndCap = LineCap.Round;
        gp.Widen(pen);
		pen.Dispose();
	}
}
#endregion
