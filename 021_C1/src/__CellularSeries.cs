/*
 * Builds and hit-tests the screen shapes of chart data. PieSlice.CreateShapes splits a 3D pie or
 * doughnut slice into flat side faces (PolygonShape) and curved rim bands (PieArcShape). Each
 * shape is tagged with the series and point index it stands for and a SortKey that ranks it from
 * back to front. HitShape holds that shared state and compares by SortKey, so sorting a list puts
 * lower keys first. HitShapeList and PolygonShapeList find the shape nearest a position by calling
 * each shape's DistanceTo and report its indices. PieSlice also keeps the slice's original brush
 * colours so they can be changed and later restored.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Security.Permissions;

/// <summary>
/// Base for hit-testable shapes; the defaults draw nothing, have no outline or path, and report
/// Double.MaxValue as distance, so a bare HitShape never wins a hit test.
/// </summary>
internal abstract class HitShape : IComparable {
	/// <summary>
	/// Set on faces turned away from the viewer; HitShapeList.RemoveHidden drops these, and
	/// CreateShapes gives them no fill brush.
	/// </summary>
	internal bool IsBackFace;
	internal double SortKey;
	internal Pen OutlinePen;
	internal Brush FillBrush;
	#region IComparable Members

	/// <summary>
	/// Orders ascending by SortKey; equal keys compare as 0, and ArrayList sorting is not stable,
	/// so their relative order is not fixed.
	/// </summary>
	public int CompareTo(object o) {
		HitShape other = (HitShape)o;
		if (this.SortKey > other.SortKey)
			return 1;
		if (this.SortKey < other.SortKey)
			return -1;
		return 0;
	}

	#endregion

	public virtual void Draw(Graphics g) {}
	public virtual double DistanceTo(float x, float y) { return Double.MaxValue; }
	
	/// <summary>
	/// Packs the indices as X = SeriesIndex, Y = PointIndex; the unassigned pair (-1, -1) becomes
	/// Point.Empty.
	/// </summary>
	public Point ToPoint() {
		if (SeriesIndex == -1 && PointIndex == -1)
			return Point.Empty;
		return new Point(SeriesIndex, PointIndex); 
	}

	public virtual PointF[] GetOutline() {
		return null;
	}

	public virtual GraphicsPath GetPath() 
	{
		return null;
	}

	// indices of the data which this shape represents
	internal int SeriesIndex = -1;
	internal int PointIndex = -1;
}

// shape outlined by a graphics path
internal class PathShape : PolygonShape {
	private GraphicsPath _path;

	/// <summary>
	/// Passes null to the base and then takes Points from the path's PathPoints, so a null path
	/// leaves Points null and DistanceTo returns Double.MaxValue.
	/// </summary>
	public PathShape(GraphicsPath path) : base(null)
	{
		_path = path;
		if (_path != null)
			Points = _path.PathPoints;
	}

	public override GraphicsPath GetPath() { return _path; }

	/// <summary>
	/// Hides HitShape.ToPoint with a different job: it disposes the held path and clears it, after
	/// which GetPath returns null while Points keeps what the constructor read.
	/// </summary>
	public new void ToPoint() 
	{
		if (_path != null)
		{
			_path.Dispose();
			_path = null;
		}
	}

	/// <summary>
	/// Returns 0 when IsPointInPolygon accepts the point; otherwise returns the least distance to
	/// any edge, where each point pairs with the one before it and Points[0] pairs with Points[n-1]
	/// to close the ring.
	/// </summary>
	public override double DistanceTo(float x, float y) {
		if (Points == null)
			return Double.MaxValue;
		if (ChartMath.IsPointInPolygon(Points.Length, Points, x, y))
			return 0;

		double minD = Double.MaxValue;
		int n = Points.Length;
		for (int i = 0; i < n; i++) {
			PointF p1 = Points[i];
			PointF p0 = (i==0 ? Points[n-1] : Points[i-1]);
			double dist = ChartMath.DistanceFromPointToSegment(p0.X, p0.Y, p1.X, p1.Y, x, y);
			if (dist < minD)
				minD = dist;
		}
		return minD;
	}
}

// 3D cylinder
internal class PieArcShape : HitShape {
	/// <summary>
	/// Bounds is the ellipse of the top rim; start and sweep are GDI+ arc degrees (clockwise, 90 at
	/// the bottom because y grows downward); height is the drop to the lower rim. IsInner marks
	/// doughnut-hole arcs, which DistanceTo measures differently.
	/// </summary>
	internal RectangleF Bounds; float start, sweep, height; internal bool IsInner = false;
	internal PieArcShape(int iDataIndex, int jDataIndex, RectangleF r, float start, float sweep, float height) {
		SeriesIndex = iDataIndex; PointIndex = jDataIndex;
		this.Bounds = r; this.start = start; this.sweep = sweep; this.height = height;
	}

	public override void Draw(Graphics g) {
		// Top arc, reversed so it runs end to start, then the same arc moved down by height
		// running start to end; CloseFigure joins the lower end back to the top end, giving one
		// loop with two vertical sides.
		GraphicsPath path = new GraphicsPath();
		RectangleF rr = Bounds;
		path.AddArc(rr, start, sweep);
		rr.Offset(0f, height);
		path.Reverse();
		path.AddArc (rr, start, sweep);
		path.CloseFigure();
		if (FillBrush != null)
			g.FillPath(FillBrush, path);
		if (OutlinePen != null)
			g.DrawPath(OutlinePen, path);
		path.Dispose();
	}

	/// <summary>
	/// Same outline as Draw; the caller owns the returned path and must dispose it.
	/// </summary>
	public override GraphicsPath GetPath() 
	{
		GraphicsPath path = new GraphicsPath();
		RectangleF rr = Bounds;
		path.AddArc(rr, start, sweep);
		rr.Offset(0f, height);
		path.Reverse();
		path.AddArc (rr, start, sweep);
		path.CloseFigure();
		return path;
	}

	/// <summary>
	/// For outer arcs, a point left of the end point or right of the start point measures to that
	/// vertical side edge. Any other point measures vertically to the band between the lower half
	/// of the top ellipse and that curve moved down by height, and scores 0 inside it. Inner arcs
	/// take the longer branch below.
	/// </summary>
	public override double DistanceTo(float px, float py) {
		double minD = Double.MaxValue;
		// handle roundish ends first
		PointF p1 = PieSlice.PointOnEllipse(Bounds, start);
		// Brings an end past 360 back into one turn before it is located on the ellipse.
		float end = start + sweep;
		if (end > 360) end -= 360;
		PointF p2 = PieSlice.PointOnEllipse(Bounds, end);
		if (px < p2.X && !IsInner) { // p2 is on the left
			minD = ChartMath.DistanceFromPointToSegment(p2.X, p2.Y, p2.X, p2.Y + height, px, py);
		}
		else if (px > p1.X && !IsInner) { // p1 is on the right
			minD = ChartMath.DistanceFromPointToSegment(p1.X, p1.Y, p1.X, p1.Y + height, px, py); 
		}
		else {
			// areas
			float a = (float)Bounds.Width * 0.5f;
			float b = (float)Bounds.Height * 0.5f;
			float cx = Bounds.X + a; float cy = Bounds.Y + b;
			
			float xx = px - cx;
							
			// check the side bars
			if (IsInner) {
				float tp2 = py - (cy + height); // top (smaller y)
				// Angle of the point as seen from the centre of the lower ellipse; Atan2 gives a
				// negative value only when the point lies above that centre, and only then is the
				// angle moved into 180..360 and tested against the arc.
				double angle = Math.Atan2(tp2, xx) * 180 / Math.PI;
				if (angle < 0) {
					angle += 360;
					if (start <= angle && angle <= start + sweep) { // inside
						// pv is where the ray at that angle meets the lower inner rim; a point
						// below it is measured straight to pv.
						PointF pv = PieSlice.PointOnEllipse(
							new RectangleF(Bounds.X, Bounds.Y + height, Bounds.Width, Bounds.Height), (float)angle);
						PointF pu = pv;
						if (py > pv.Y) { // below the shadow
							xx = pv.X - px;
							tp2 = pv.Y - py;
							xx = xx * xx + tp2 * tp2;
							if (xx < minD*minD)
								minD = Math.Sqrt(xx);
						}
						else {
							// Otherwise the line through pv and the point is cut with the top
							// ellipse: putting y = slope*x + intercept into ((x-cx)/a)^2 +
							// ((y-cy)/b)^2 = 1 gives A x^2 + B x + C = 0, and the sign of xx (the
							// point's offset from cx) picks the root on the point's side. When
							// pv.X == cx the line is vertical, so the top rim point straight above
							// pv is used instead.
							if (pu.X == cx)
								pu.Y -= height;
							else {
								double slope = (pv.Y - py) / (pv.X - px);
								double intercept = pv.Y - slope * pv.X;																		
								
								double A = slope * slope * a * a + b * b;
								double B = 2 * slope * (intercept - cy) * a * a - 2 * cx * b * b;
								double C = (intercept * intercept - 2 * cy * intercept + cy * cy) * a * a +
									cx * cx * b * b - a * a * b * b;
								double delta = Math.Sqrt(B * B - 4 * A * C);
								pu.X = (float)((-B + (xx < 0 ? -delta : delta)) / (2 * A));
								pu.Y = (float)(slope * pu.X + intercept);
							}
							// A point above the top crossing is measured to it; one between the
							// two rims lies on the visible inner wall and scores 0.
							if (py < pu.Y) {
								xx = pu.X - px;
								tp2 = pu.Y - py;
								xx = xx * xx + tp2 * tp2;
								if (xx < minD * minD)
									minD = Math.Sqrt(xx);
							} else {
								minD = 0; // intersects with the ellipse -> 0
							}
						}
					}
				}
				// Unless the point already scored 0, either vertical side edge may be nearer.
				if (minD > 0) {
					double dist = ChartMath.DistanceFromPointToSegment(p2.X, p2.Y, p2.X, p2.Y + height, px, py);
					if (dist < minD)
						minD = dist;
					dist = ChartMath.DistanceFromPointToSegment(p1.X, p1.Y, p1.X, p1.Y + height, px, py);
					if (dist < minD)
						minD = dist;
				}
			} else {
				// y of the lower half of the top ellipse at this x. Example: a = 100, b = 50, cy =
				// 200, height = 20 and a point 60 right of centre give top = 200 + 50*0.8 = 240,
				// so py = 230 scores 10, 250 scores 0 and 270 scores 10.
				float top = (float)(cy + b * (Math.Sqrt(1 - xx*xx / (a*a))));
				if (py < top)
					minD = top - py;
				else if (py > top + height)
					minD = py - top - height;
				else
					minD = 0;
			}
		}
		return minD;
	}

	/// <summary>
	/// Approximates the band as a polygon from GetEllipsePoints, using an integer-truncated centre,
	/// semi-axes and angles. The first half copies the returned points in order; the second half
	/// repeats them backwards, moved down by height, so the outline runs along the top rim and
	/// returns along the bottom.
	/// </summary>
	public override PointF[] GetOutline() {
		int x = ChartMath.TruncateSingle(Bounds.X + Bounds.Width * 0.5f);
		int y = ChartMath.TruncateSingle(Bounds.Y +  Bounds.Height * 0.5f);
		int w = ChartMath.TruncateSingle(Bounds.Width* 0.5f);
		int h = ChartMath.TruncateSingle(Bounds.Height* 0.5f);
		int s = ChartMath.TruncateSingle(start);
		int sw = ChartMath.TruncateSingle(start + sweep);
		Point[] ps1 = ChartMath.GetEllipsePoints(
			new Point(x, y), s, sw, w, h);
		// Holds 2*(n-1) points for n returned points; ps1[0] is not used.
		PointF[] ps2 = new PointF[(ps1.Length - 1) * 2];
		for (int i = 1; i < ps1.Length; i++) {
			ps2[i - 1].X = ps1[i].X;
			ps2[i - 1].Y = ps1[i].Y;
		}
		for (int i = 1; i < ps1.Length; i++) {
			ps2[ps2.Length - i].X = ps1[i].X;
			ps2[ps2.Length - i].Y = ps1[i].Y + height;
		}
		return ps2;
	}
}


// used for drawing 3d pie and doughnut slices
internal class PieSlice {
	internal float StartAngle;
	internal float SweepAngle;
	internal Rectangle Bounds;
	internal RectangleF FloatBounds;
	internal Pen OutlinePen;
	internal Brush FillBrush;
	/// <summary>
	/// Original hatch brush, kept so RestoreColors can swap it back after SetColors has replaced
	/// FillBrush with a recoloured copy.
	/// </summary>
	private Brush pattern;
	/// <summary>
	/// Set only when FillBrush is a SolidBrush; SetColor and RestoreColors then recolour that brush
	/// in place.
	/// </summary>
	private SolidBrush solidBrush;
	internal Color[] colors;  // holds the colors in Brush
	/// <summary>
	/// Hole size as a percentage of the outer radii, with 0 meaning a solid pie; CreateShapes
	/// scales by Depth*0.01.
	/// </summary>
	internal int Depth;
	internal int SeriesIndex, PointIndex;
	internal bool IsTransparent;
	/// <summary>
	/// Sort keys for the outer rim, the start face and the end face, computed once in the
	/// constructor from the normalised angles.
	/// </summary>
	private double midOrder;
	private double startOrder;
	private double endOrder;
	/// <summary>
	/// Does nothing unless the fill is a solid brush.
	/// </summary>
	internal void SetColor(Color c) {
		if (solidBrush != null)
			solidBrush.Color = c;
	}

	// set the colors (leave other properties as they are)
	// number of colors must match the brush type
	internal void SetColors(Color[] c) {
		if (c == null)
			return;
		// A single colour, or a solid fill, goes through SetColor. Other brush kinds need their
		// own colour count (2 for hatch, the LinearColors count, or the surround count + 1) and
		// are left alone on a mismatch.
		if (c.Length == 1 || FillBrush is SolidBrush) {
			SetColor(c[0]);
			return;
		}
		if (FillBrush is HatchBrush) {
			if (c.Length == 2) {
				HatchBrush brush = FillBrush as HatchBrush;
				// HatchBrush colours cannot be changed, so a new brush replaces FillBrush; the old
				// one stays in pattern for RestoreColors.
				FillBrush = new HatchBrush(brush.HatchStyle, c[0], c[1]);
			}
		}
		else if (FillBrush is LinearGradientBrush) {
			LinearGradientBrush brush = FillBrush as LinearGradientBrush;
			if (c.Length == brush.LinearColors.Length)
				brush.LinearColors = c;
		}
		else if (FillBrush is PathGradientBrush) {
			PathGradientBrush brush = FillBrush as PathGradientBrush;
			// c[0] is the centre colour and the rest are surround colours, the same layout the
			// constructor stores in colors.
			if (c.Length == brush.SurroundColors.Length + 1) {
				brush.CenterColor = c[0];
				Color[] surround = new Color[c.Length - 1];
				Array.Copy(c, 1, surround, 0, c.Length - 1);
				brush.SurroundColors = surround;
			}
		}
	}

	/// <summary>
	/// Returns a copy that callers can alter freely; for solid fills colors stays null, so the
	/// result holds only FillColor.
	/// </summary>
	internal Color[] GetColors() {
		Color[] cs = null;
		if (colors == null) 
			cs = new Color[] { FillColor };
		else {
			cs = new Color[colors.Length];
			Array.Copy(colors, cs, colors.Length);
		}
		return cs;
	}

	/// <summary>
	/// Undoes SetColor and SetColors using the colours captured at construction: a recoloured hatch
	/// brush is disposed and pattern put back, and gradients get their stored colours again when
	/// the counts still match.
	/// </summary>
	internal void RestoreColors() 
	{
		if (solidBrush != null) {
			solidBrush.Color = FillColor;
		}
		else {
			if (FillBrush is HatchBrush && colors != null) {
				if (pattern != null && !FillBrush.Equals(pattern)) {
					FillBrush.Dispose();
					FillBrush = pattern;
				}
			}
			else if (FillBrush is LinearGradientBrush && colors != null) {
				LinearGradientBrush linear = FillBrush as LinearGradientBrush;
				if (linear.LinearColors.Length == colors.Length)
					linear.LinearColors = colors;
			}
			else if (FillBrush is PathGradientBrush && colors != null) {
				PathGradientBrush path = FillBrush as PathGradientBrush;
				if (path.SurroundColors.Length + 1 == colors.Length) {
					path.CenterColor = colors[0];
					Color[] surround = new Color[colors.Length - 1];
					Array.Copy(colors, 1, surround, 0, colors.Length - 1);
					path.SurroundColors = surround;
				}
			}
		}
	}

	internal Color FillColor = Color.Empty;
		
	/// <summary>
	/// Reads the brush kind once: a solid fill keeps its colour in FillColor, other kinds record
	/// theirs in colors, and IsTransparent is set when any of those colours has alpha below 255.
	/// </summary>
	internal PieSlice(int iDataIndex, int jDataIndex, 
		Pen pen, Brush fBrush, Rectangle donutRect, float start, float sweep, int donutHoleSize) 
	{
		this.SeriesIndex = iDataIndex; this.PointIndex = jDataIndex;
		this.OutlinePen = pen; this.FillBrush = fBrush;
		this.solidBrush = null;
		if (this.FillBrush is SolidBrush) {
			this.solidBrush = (SolidBrush)FillBrush;
			FillColor = solidBrush.Color;
			IsTransparent = (FillColor.A < 255);
		}
		else if (this.FillBrush is HatchBrush) {
			HatchBrush hatch = (HatchBrush)FillBrush;
			this.pattern = hatch;
			IsTransparent = (hatch.BackgroundColor.A < 255) || (hatch.ForegroundColor.A < 255);
			colors = new Color[2] { hatch.ForegroundColor, hatch.BackgroundColor };
		}
		else if (this.FillBrush is LinearGradientBrush) {
			LinearGradientBrush lgb = (LinearGradientBrush)FillBrush;
			IsTransparent = (lgb.LinearColors[0].A < 255) || (lgb.LinearColors[1].A < 255);
			colors = lgb.LinearColors;
		}
		else if (this.FillBrush is PathGradientBrush) {
			PathGradientBrush lgb = (PathGradientBrush)FillBrush;
			colors = new Color[lgb.SurroundColors.Length + 1];
			colors[0] = lgb.CenterColor;
			Array.Copy(lgb.SurroundColors, 0, colors, 1, lgb.SurroundColors.Length);
			this.IsTransparent = false;
			foreach (Color c in colors)
				IsTransparent |= (c.A < 255);
		}
		this.StartAngle = start; 
		this.SweepAngle = sweep;
		this.Bounds = donutRect;
		this.Depth = donutHoleSize;
			
		midOrder = 0;
		// Normalises to a positive sweep and a non-negative start; for example, start -30 and
		// sweep -60 become start 270 and sweep 60.
		if (SweepAngle < 0) {
			// make sweep positive
			StartAngle += SweepAngle;
			SweepAngle = -SweepAngle;
		}
		while (StartAngle < 0) 
			StartAngle += 360;
		// midOrder ranks the outer rim: -1 if the slice crosses 270 (the back) or 630, +1 if it
		// crosses 90 (the front) or 450, and the 90 checks come last so they win. Otherwise it is
		// the sine of the middle angle. Example: start 10, sweep 20 gives sin 20 ≈ 0.34; start 60,
		// sweep 60 crosses 90 and gives 1.
		float end = StartAngle + SweepAngle;
		if (StartAngle <= 270 && end >= 270)
			midOrder = -1;
		if (StartAngle <= 630 && end >= 630)
			midOrder = -1;
		if (StartAngle <= 90 && end >= 90)
			midOrder = 1;
		if (StartAngle <= 450 && end >= 450)
			midOrder = 1;
		if (midOrder == 0) {
			double mid = StartAngle + SweepAngle / 2f;
			midOrder = (float)Math.Sin(mid * ChartMath.DegreesToRadiansFactor);
		}
		// Face keys are the sine of their edge angle, so faces nearer the bottom of the ellipse
		// get higher keys.
		startOrder = (float)Math.Sin(StartAngle * ChartMath.DegreesToRadiansFactor);
		endOrder = (float)Math.Sin(end * ChartMath.DegreesToRadiansFactor);
	}

	// point on the ellipse inscribed in the rectangle at the given angle (degrees)
	public static PointF PointOnEllipse(RectangleF r, float angle) {
		float rx = (float)r.Width / 2f;
		float ry = (float)r.Height / 2f;
		float ar = (float)(angle * ChartMath.DegreesToRadiansFactor);
		// Converts the polar angle to the ellipse's parametric angle through atan(rx/ry * tan),
		// adding π above 90 up to 270 because Atan only covers -90..90. For a circle af equals ar.
		double af = Math.Atan(rx / ry * Math.Tan(ar));
		if (ar > Math.PI/2 && ar <= Math.PI*3/2)
			af += Math.PI;
		PointF cp = new PointF((float)r.X + rx, (float)r.Y + ry);
		return new PointF(cp.X + rx * (float)Math.Cos(af), cp.Y + ry * (float)Math.Sin(af));
	}

	/// <summary>
	/// Splits the slice into up to eight hit shapes: the start and end faces, the stretches of hole
	/// wall seen through the hole, and the outer and inner rim parts within 0..180. Unused slots
	/// stay null, and HitShapeList.AddRange skips them.
	/// </summary>
	public HitShape[] CreateShapes(RectangleF rect, float start, float sweep, float height) {
		HitShape[] shapes = new HitShape[8];
		int shapeCount = 0;
		if (sweep < 0) {
			// make sweep positive
			start += sweep;
			sweep = -sweep;
		}
		while (start < 0) 
			start += 360;
		float end = start + sweep;
			
		float rx = (float)rect.Width * 0.5f;
		float ry = (float)rect.Height * 0.5f;
		float sr = (float)(start * ChartMath.DegreesToRadiansFactor);
		float er = (float)(end * ChartMath.DegreesToRadiansFactor);
		// Same conversion as PointOnEllipse, extended to a second turn (450..630) because end can
		// pass 360.
		float k = rx / ry;	
		double sf = Math.Atan(k * Math.Tan(sr));
		if ((sr > Math.PI/2 && sr <= Math.PI*3/2) || (sr > (2 * Math.PI + Math.PI/2) && sr <= (2 * Math.PI + Math.PI*3/2)))
			sf += Math.PI;
		double ef = Math.Atan(k * Math.Tan(er));
		if ((er > Math.PI/2 && er <= Math.PI*3/2) || (er > (2 * Math.PI + Math.PI/2) && er <= (2 * Math.PI + Math.PI*3/2)))
			ef += Math.PI;
		PointF cp = new PointF(rect.X + rx, rect.Y + ry);
		PointF sp = new PointF(cp.X + rx * (float)Math.Cos(sf),
			cp.Y + ry * (float)Math.Sin(sf));
		PointF ep = new PointF(cp.X + rx * (float)Math.Cos(ef),
			cp.Y + ry * (float)Math.Sin(ef));
			
		PointF ind = cp; PointF oud = cp; // inner and outer donut radial points
		RectangleF indRect = rect; // inner donut rect
		// For a doughnut the faces begin Depth percent of the way out along each radius, and
		// indRect shrinks about the same centre. Depth 50 on a 200 x 100 rect gives ratio -0.5 and
		// Inflate(-50, -25), leaving a 100 x 50 hole.
		if (Depth > 0) {
			float ratio = .01f * Depth;
			ind = new PointF((sp.X - cp.X) * ratio + cp.X, (sp.Y - cp.Y) * ratio + cp.Y);
			oud = new PointF((ep.X - cp.X) * ratio + cp.X, (ep.Y - cp.Y) * ratio + cp.Y);
			ratio -= 1;
			indRect.Inflate(ratio * rx, ratio * ry);
		}

		// Each side face is a closed five-point ring: radial inner point, that point dropped by
		// height, rim point dropped, rim point, then back to the start.
		PointF[] sPoint = new PointF[5];
		sPoint[0] = ind;
		sPoint[1] = new PointF(ind.X, ind.Y + height);
		sPoint[2] = new PointF(sp.X,  sp.Y + height);
		sPoint[3] = sp;
		sPoint[4] = ind;

		PointF[] ePoint = new PointF[5];
		ePoint[0] = oud;
		ePoint[1] = new PointF(oud.X, oud.Y + height);
		ePoint[2] = new PointF(ep.X,  ep.Y + height);
		ePoint[3] = ep;
		ePoint[4] = oud;

		// A start face shows when its angle lies in 90..270; a transparent slice also keeps the
		// hidden face, marked IsBackFace and given no fill.
		if (IsTransparent || (start > 90 && start < 270))
		{
			PolygonShape ss = new PolygonShape(
				SeriesIndex, PointIndex, sPoint);
			ss.IsBackFace = !(start > 90 && start < 270);
			ss.SortKey = startOrder;
			ss.OutlinePen = this.OutlinePen;
			ss.FillBrush = ss.IsBackFace ? null : this.FillBrush;
			shapes[shapeCount] = ss;
			shapeCount++;
		}

		// The end face shows in the opposite ranges: 270..450, below 90, or beyond 630.
		if (this.IsTransparent || (end > 270 && end < 450 || end < 90 || end > 630))
		{
			PolygonShape es = new PolygonShape(
				SeriesIndex, PointIndex, ePoint);
			es.IsBackFace = !(end > 270 && end < 450 || end < 90 || end > 630);
			es.SortKey = endOrder;
			es.OutlinePen = this.OutlinePen;
			es.FillBrush = es.IsBackFace ? null : this.FillBrush;
			shapes[shapeCount] = es;
			shapeCount++;
		}
		// draw the donut part
		if (Depth > 0)
		{	
			// Only the back half (180..360) of the hole wall shows, so the range is clipped to it;
			// a slice reaching past 540 gets a second visible stretch from 180 to end - 360.
			float st = start;
			if (st < 180) 
				st = 180;
			if (end > 360) 
				end = 360;
			if (end > st) { 
				PieArcShape dsInn = new PieArcShape(
					SeriesIndex, PointIndex, indRect, st, end - st, height);
				// inner donut part
				dsInn.SortKey = (float)Math.Sin((st + (end - st) * .5f) * ChartMath.DegreesToRadiansFactor) 
					* Depth * 0.01;
				dsInn.OutlinePen = this.OutlinePen;
				dsInn.FillBrush = this.FillBrush;
				dsInn.IsInner = true;
				shapes[shapeCount] = dsInn;
				shapeCount++;
			}
			if (start + sweep > 540)
			{
				st = 180;
				end = start + sweep - 360;
				PieArcShape dsInn = new PieArcShape(
					SeriesIndex, PointIndex, indRect, st, end - st, height);
				dsInn.SortKey = (float)Math.Sin((st + (end - st) * .5f) * ChartMath.DegreesToRadiansFactor) 
					* Depth * 0.01;
				// inner donut part
				dsInn.OutlinePen = this.OutlinePen;
				dsInn.FillBrush = this.FillBrush;
				dsInn.IsInner = true;
				shapes[shapeCount] = dsInn;
				shapeCount++;
			}
		}
			
		// Only the front half (0..180) of the outer rim is built; start + sweep is used because
		// end may have been clamped to 360 above. Example: start 150, sweep 240 yields the parts
		// 150..180 and 0..30 in the last branch.
		if ( start + sweep <= 180) 
		{ 
			// on top
			PieArcShape ds = new PieArcShape(
				SeriesIndex, PointIndex, rect, start, sweep, height);
			ds.SortKey = midOrder;
			ds.OutlinePen = this.OutlinePen;
			ds.FillBrush = this.FillBrush;
			shapes[shapeCount] = ds;
			shapeCount++;
			if (Depth > 0) {
				PieArcShape ds1 = new PieArcShape(
					SeriesIndex, PointIndex, indRect, start, sweep, height);
				// Inner rim keys scale the outer key by Depth*0.01, placing them nearer 0 than the
				// matching outer part.
				ds1.SortKey = midOrder * Depth * 0.01;
				ds1.OutlinePen = this.OutlinePen;
				ds1.FillBrush = this.FillBrush;
				ds1.IsInner = true;
				shapes[shapeCount] = ds1;
				shapeCount++;
			}
		}
		else if (start > 180 && start + sweep > 540) 
		{
			PieArcShape ds1 = new PieArcShape(
				SeriesIndex, PointIndex, rect, 0, 180, height);
			ds1.SortKey = midOrder;
			ds1.OutlinePen = this.OutlinePen;
			ds1.FillBrush = this.FillBrush;
			shapes[shapeCount] = ds1;
			shapeCount++;
			if (Depth > 0) {
				PieArcShape ds = new PieArcShape(
					SeriesIndex, PointIndex, indRect, 0, 180, height);
				ds.SortKey = midOrder * Depth * 0.01;
				ds.OutlinePen = this.OutlinePen;
				ds.FillBrush = this.FillBrush;
				ds.IsInner = true;
				shapes[shapeCount] = ds;
				shapeCount++;
			}
		}
		else 
		{
			if (start < 180 && start + sweep > 180) 
			{
				PieArcShape ds1 = new PieArcShape(
					SeriesIndex, PointIndex, rect, start, 180 - start, height);
				// A part that starts past 90 does not contain the front point, so it uses the sine
				// of its own midpoint instead of midOrder.
				ds1.SortKey = ((start > 90) ?
					(float)Math.Sin((start + (180 - start) * 0.5f) * ChartMath.DegreesToRadiansFactor) :
					midOrder);
				ds1.OutlinePen = this.OutlinePen;
				ds1.FillBrush = this.FillBrush;
				shapes[shapeCount] = ds1;
				shapeCount++;		
				if (Depth > 0) {
					PieArcShape ds = new PieArcShape(
						SeriesIndex, PointIndex, indRect, start, 180 - start, height);
					ds.SortKey = ds1.SortKey * Depth * 0.01;
					ds.OutlinePen = this.OutlinePen;
					ds.FillBrush = this.FillBrush;
					ds.IsInner = true;
					shapes[shapeCount] = ds;
					shapeCount++;
				}
			}
			if (start + sweep > 360)
			{
				PieArcShape ds1 = new PieArcShape(
					SeriesIndex, PointIndex, rect, 0, start + sweep - 360, height);
				// The part 0..(end - 360) contains 90 only once end reaches 450; below that it
				// uses its own midpoint sine.
				ds1.SortKey = ((start + sweep < 450) ?
					(float)Math.Sin((start + sweep - 360)*0.5f * ChartMath.DegreesToRadiansFactor) :
					midOrder);
				ds1.OutlinePen = this.OutlinePen;
				ds1.FillBrush = this.FillBrush;
				shapes[shapeCount] = ds1;
				shapeCount++;
				if (Depth > 0) {
					PieArcShape ds = new PieArcShape(
						SeriesIndex, PointIndex, indRect, 0, start + sweep - 360, height);
					ds.SortKey = ds1.SortKey * Depth * 0.01;
					ds.OutlinePen = this.OutlinePen;
					ds.FillBrush = this.FillBrush;
					ds.IsInner = true;
					shapes[shapeCount] = ds;
					shapeCount++;
				}
			}
		}
		return shapes;
	}
}

// utility class to manage shapes
internal class HitShapeList : System.Collections.ArrayList {
	new public HitShape this[int index] {
		get {
			return (HitShape)base[index];
		}
	}

	/// <summary>
	/// Skips null entries, such as the unused slots in the array from CreateShapes.
	/// </summary>
	public void AddRange(HitShape[] shapes) {
		foreach (HitShape shape in shapes) {
			if (shape != null)
				Add(shape);
		}
	}

	/// <summary>
	/// Keeps the nearest shape closer than minD, which shrinks each time a nearer one is found; if
	/// none qualifies it returns false and leaves the indices and minDist at -1. The scan stops
	/// early when the truncated distance is 0.
	/// </summary>
	public bool HitTest(double x, double y, double minD, out int iIndex, out int jIndex, out double minDist) {
		bool isIn = false;
		iIndex = jIndex = -1; 
		minDist = -1;
		
		foreach (HitShape shape in this) {
			double dist = shape.DistanceTo((float)x, (float)y);
			if (dist < minD) {
				isIn = true;
				minD = dist;
				minDist = ChartMath.TruncateDouble(dist);
				iIndex = shape.SeriesIndex; jIndex = shape.PointIndex;
				if (minDist == 0)
					return isIn;
			}
		}
		return isIn;
	}

	/// <summary>
	/// Walks backwards so RemoveAt does not shift entries that are still to be checked.
	/// </summary>
	public void RemoveHidden() {
		for (int i=Count-1; i>=0; i--) {
			if (this[i].IsBackFace)
				RemoveAt(i);
		}
	}
}

internal class PieSliceList : System.Collections.ArrayList {
	new public PieSlice this[int index] {
		get {
			return (PieSlice)base[index];
		}
	}
}

internal class PolygonShapeList : System.Collections.ArrayList {
	public PolygonShapeList() {
	}

	public PolygonShapeList(int capacity) : base(capacity) {
	}

	new public PolygonShape this[int index] {
		get {
			return (PolygonShape)base[index];
		}
	}

	public void AddRange(PolygonShape[] shapes) {
		base.AddRange(shapes);
	}

	/// <summary>
	/// Same nearest-shape search, but a non-negative iIndex limits it to that series; dataIndex
	/// receives the truncated distance, not a point index.
	/// </summary>
	public bool HitTest(int x, int y, double minD, ref int iIndex, out int jIndex, out int dataIndex) {
		bool isIn = false;
		dataIndex = jIndex = -1;
		if (iIndex >= 0) {
			foreach (PolygonShape shape in this) {
				double dist = shape.DistanceTo(x, y);
				if (dist < minD && shape.SeriesIndex == iIndex) {
					isIn = true;
					minD = dist;
					dataIndex = ChartMath.TruncateDouble(dist);
					iIndex = shape.SeriesIndex; jIndex = shape.PointIndex;
					if (dataIndex == 0)
						return isIn;
				}
			}
		} else {
			foreach (PolygonShape shape in this) {
				double dist = shape.DistanceTo(x, y);
				if (dist < minD) {
					isIn = true;
					minD = dist;
					dataIndex = ChartMath.TruncateDouble(dist);
					iIndex = shape.SeriesIndex; jIndex = shape.PointIndex;
					if (dataIndex == 0)
						return isIn;
				}
			}
		}
		return isIn;
	}
}

// apply to all types of polygons.
internal class PolygonShape : HitShape {
	internal PolygonShape(int iDataIndex, int jDataIndex, PointF[] p) {
		SeriesIndex = iDataIndex; PointIndex = jDataIndex;
		Points = p;
	}

	internal PolygonShape(PointF[] p) {
		Points = p;
	}

	// draw the path (and filled it maybe)
	public override void Draw(Graphics g) {
		if (FillBrush != null)
			g.FillPolygon (FillBrush, Points);
		if (OutlinePen != null)
			g.DrawPolygon (OutlinePen, Points);
	}

	internal PointF[] Points;

	internal bool ContainsPoint(float x, float y) {
		if (Points == null)
			return false;
		// Delegates to ChartMath.AllCrossSignsEqual over all the points.
		return ChartMath.AllCrossSignsEqual(Points.Length, Points, x, y);
	}

	// can the point be inside, test the boundary, compute min distance, etc.
	public override double DistanceTo(float x, float y) {
		if (ContainsPoint(x, y))
			return 0;

		double minD = Double.MaxValue;
		// Each edge runs from a point to the next, with no edge from last to first, so a closed
		// outline needs its first point repeated at the end, as in the CreateShapes faces.
		for (int i=0; i<Points.Length-1; i++) {
			double dist = ChartMath.DistanceFromPointToSegment(Points[i].X, Points[i].Y,
				Points[i+1].X, Points[i+1].Y, x, y);
			if (dist < minD)
				minD = dist;					
		}

		return minD;
	}

	public override PointF[] GetOutline() {
		return Points;
	}

	public override GraphicsPath GetPath() 
	{
		// The caller owns the returned path and must dispose it.
		GraphicsPath res = new GraphicsPath();
		res.AddPolygon(this.Points);
		return res;
	}
}

internal class InteriorPolygonShape : PolygonShape 
{
	internal InteriorPolygonShape(PointF[] p) : base(p) {
	}

	/// <summary>
	/// Accepts points that IsPointInPolygon finds inside before falling back to the base test and
	/// the edge distances.
	/// </summary>
	public override double DistanceTo(float x, float y) {
		if (Points != null && ChartMath.IsPointInPolygon(Points.Length, Points, x, y))
			return 0;
		return base.DistanceTo(x, y);
	}
}
