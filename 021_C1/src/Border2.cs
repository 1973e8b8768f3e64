/*
 * Paints a rectangular border band with one brush, in one of three ways: as four side rectangles,
 * as four mitred trapezoids, or as a rounded ring when any corner radius is set. Insets holds the
 * thickness of each side. ScaleFactor records the width those insets were built for, so the Scale
 * setter can rescale them in proportion. GetInnerRectangle and GetPaddedRectangle shrink a
 * rectangle by the same insets and radii that Draw paints, so content placement matches the
 * painted band. The border owns Brush, and Dispose or the GradientEnd setter releases it. When
 * GradientStart is set, rounded corners are overpainted with colour-blended pie slices.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Drawing.Drawing2D;
using C1.Util.Styles.Borders;

/// <summary>
/// Represents LEFT, TOP, RIGHT and/or BOTTOM Border with a specified Width and Color attribute.
/// </summary>
internal class Border2: IDisposable
{
	#region Constructors.

	/// <summary>
	/// Leaves Style at None and Brush null, so Draw returns at once until both are assigned.
	/// </summary>
	public Border2()
	{
	}

	/// <summary>
	/// The width becomes both ScaleFactor and every inset; for example, width 3 gives insets
	/// 3,3,3,3 and ScaleFactor 3. The brush passed in is owned from now on and is disposed by
	/// Dispose.
	/// </summary>
	public Border2(Brush brush, int width)
	{
		Create(BorderStyleEnum.Solid, brush, width);
		// Default margins
		Insets = new Margins(width, width, width, width);
	}

	public Border2(BorderStyleEnum borderStyle, Brush brush, int width)
	{
		Create(borderStyle, brush, width);
		// Default margins
		Insets = new Margins(width, width, width, width);
	}

	/// <summary>
	/// ScaleFactor is 1 here, so a later Scale = 2 doubles each custom margin; for example, margins
	/// 1,2,3,4 become 2,4,6,8.
	/// </summary>
	public Border2(Brush brush, int leftmargin, int rightmargin, int topmargin, int bottommargin)
	{
		// Default inner width.
		Create(BorderStyleEnum.Solid, brush, 1);
		// Custom margins.
		Insets = new Margins(leftmargin, rightmargin, topmargin, bottommargin);
	}

	//
	// Constructers with Color brush.
	//

	public Border2(Color clr, int width)
	{
		// The SolidBrush created here belongs to this border and is released by Dispose.
		Create(BorderStyleEnum.Solid, new SolidBrush(clr), width);
		// Default margins
		Insets = new Margins(width, width, width, width);
	}
		
	public Border2(BorderStyleEnum borderStyle, Color clr, int width)
	{
		Create(borderStyle, new SolidBrush(clr), width);
		// Default margins
		Insets = new Margins(width, width, width, width);
	}

	public Border2(Color clr, int leftmargin, int rightmargin, int topmargin, int bottommargin)
	{
		// Default inner width.
		Create(BorderStyleEnum.Solid, new SolidBrush(clr), 1);
		// Custom margins.
		Insets = new Margins(leftmargin, rightmargin, topmargin, bottommargin);
	}

	#endregion Constructors end.

	#region Helper methods.

	/// <summary>
	/// Insets are not set here; every constructor that calls this assigns them right after.
	/// </summary>
	private void Create(BorderStyleEnum borderStyle, Brush brush, int width)
	{
		Style = borderStyle;
		Brush = brush;
		ScaleFactor = width;
	}

	/// <summary>
	/// Implements the IDisposable interface
	/// </summary>
	public virtual void Dispose()
	{
		// Brush is set to null after disposal, so a second Dispose does nothing, and Draw and
		// HasBrush then treat the border as having no brush.
		if (Brush != null) 
		{
			Brush.Dispose();
			Brush = null;
		}
	}

	/// <summary>
	/// Integer division truncates toward zero and throws on a zero divisor; the Scale setter forces
	/// ScaleFactor to at least 1 before calling this.
	/// </summary>
	public int Divide(int f1, int f2)
	{
		return f1/f2;
	}

	/// <summary>
	/// The cast truncates toward zero, so 2.7f gives 2 and -2.7f gives -2.
	/// </summary>
	public int ToInt(float f1)
	{
		return (int)f1;
	}

	public int ToInt(double f1)
	{
		return (int)f1;
	}

	#endregion Helper methods end.

	#region Variables.

	/// <summary>
	/// A null brush means Draw paints nothing.
	/// </summary>
	protected internal Brush Brush = null;
	protected internal BorderStyleEnum Style = BorderStyleEnum.None;
	/// <summary>
	/// Thickness of each side in pixels. Draw paints only inside this band, after clamping each
	/// side to the rectangle's size.
	/// </summary>
	protected internal Margins Insets = new Margins(0,0,0,0);
	/// <summary>
	/// The width the current Insets correspond to; the Scale setter uses it as the divisor when
	/// rescaling.
	/// </summary>
	protected internal int ScaleFactor = 1;
	/// <summary>
	/// When false, each side is a full-length rectangle and the rectangles overlap at the corners.
	/// When true, the sides become mitred polygons, or a rounded path if radii are set.
	/// </summary>
	internal bool DrawAsRectangles = true;
	/// <summary>
	/// Requested radii in pixels; GetCornerRadii clamps them for each rectangle before drawing.
	/// </summary>
	internal int TopLeftRadius = 0;
	internal int TopRightRadius = 0;
	internal int BottomRightRadius = 0;
	internal int BottomLeftRadius = 0;

	#endregion Variables end.

	#region Helper variables.

	/// <summary>
	/// With rounded corners, true makes each inner arc a same-size copy of the outer arc shifted
	/// inward, instead of a smaller concentric arc.
	/// </summary>
	internal bool Inset = false;
	/// <summary>
	/// Color.Empty turns the gradient corner pies off; any other colour is the start of the blend
	/// toward GradientEnd.
	/// </summary>
	internal Color GradientStart = Color.Empty;

	#endregion Helper variables end.

	#region Accessors.

	#region Style.

	/// <summary>
	/// Get the border style.
	/// </summary>
	public BorderStyleEnum LineStyle
	{
		get 
		{ 
			return Style; 
		}
	}

	#endregion Style.

	#region Color.

	/// <summary>
	/// Get or set the border color.
	/// </summary>
	public virtual Color GradientEnd
	{
		get 
		{
			// Only a SolidBrush has a single colour; any other brush, or no brush, reports
			// Transparent.
			if (Brush is SolidBrush) 
			{
				return ((SolidBrush)Brush).Color;
			}
				
			return Color.Transparent; 
		}
		set 
		{
			// The old brush is disposed even if it was supplied by a caller through a constructor.
			if (Brush != null) Brush.Dispose();
			Brush = new SolidBrush(value); 
		}
	}

	#endregion Color.

	#region Width.

	/// <summary>
	/// Get or set the border width.
	/// </summary>
	public virtual int Scale 
	{
		get 
		{ 
			return ScaleFactor; 
		}
		set 
		{ 
			int width = value; 
			// Zero and negative widths are clamped to 1. A border built with width 0 keeps its
			// margins of 0, scaled from 1 rather than divided by zero.
			if (width <= 0) 
			{
				width = 1;
			}
			// Equal widths skip the rescale, so assigning the same value leaves the insets
			// untouched.
			if (width != ScaleFactor) 
			{
				// Update margins.
				if (ScaleFactor <= 0) ScaleFactor = 1;
				// The inset is multiplied before dividing, which keeps precision. Insets of 3 with
				// ScaleFactor 3 and a new width of 6 become 3*6/3 = 6, while an inset of 1 scaled
				// from 3 to 4 becomes 4/3 = 1.
				Insets.Left = Divide(Insets.Left*width, ScaleFactor);
				Insets.Right = Divide(Insets.Right*width, ScaleFactor);
				Insets.Top = Divide(Insets.Top*width, ScaleFactor);
				Insets.Bottom = Divide(Insets.Bottom*width, ScaleFactor);
				ScaleFactor = width;
			}
		}
	}

	#endregion Width.

	#region Rectangle.

	/// <summary>
	/// Shrinks by the margins first, then by the radii clamped against the original rectangle: left
	/// and right by the larger radius on that side, top and bottom by half of it. For a 100x50
	/// rectangle with TopLeft = BottomLeft = 10 and the other radii 0, X moves 10, width loses 10,
	/// Y moves 5, and height loses 10.
	/// </summary>
	public Rectangle GetInnerRectangle(Rectangle r)
	{
		Margins mg = GetMargins();										// Apply margins.
		Rectangle innerRect = StyleManager.DeflateByMargins(r, mg);		// Apply rounding radiuses.
		// Opaque borders are drawn with square corners by Draw, so their radii must not shrink the
		// content area either.
		if(HasRoundedCorners && LineStyle != BorderStyleEnum.Opaque)
		{
			int lt, rt, rb, lb;
			GetCornerRadii(r, out lt, out rt, out rb, out lb);

			int leftmargin	= Math.Max(lt, lb);
			int rightmargin	= Math.Max(rt, rb); 
			int topmargin	= Math.Max(lt, rt)/2;
			int bottommargin= Math.Max(rb, lb)/2; 

			innerRect.X += leftmargin; 
			innerRect.Y += topmargin; 
			innerRect.Width -= (leftmargin + rightmargin); 
			innerRect.Height -= (topmargin + bottommargin);
		}
		return innerRect;
	}

	/// <summary>
	/// Uses the margins only and ignores corner radii.
	/// </summary>
	public Rectangle GetPaddedRectangle(Rectangle r)
	{
		Margins mg = GetMargins();						// Apply margins.
		return StyleManager.DeflateByMargins(r, mg);
	}

	#endregion Rectangle end.

	#region Border's attribute methods.

	/// <summary>
	/// Returns true, if the border has a brush, false otherwise.
	/// </summary>
	public virtual bool HasBrush()
	{
		return Brush != null;
	}

	/// <summary>
	/// Returns a copy of the border margins.
	/// </summary>
	public virtual Margins GetMargins()
	{
		// A copy is returned, so Draw can clamp its margins without changing Insets.
		return (Margins)Insets.Clone();
	}

	#endregion Border's attribute methods end.

	#endregion Accessors end.

	#region Paint.

	public virtual void Draw(Graphics g, Rectangle r)
	{
		if (Style == BorderStyleEnum.Empty || Style == BorderStyleEnum.None) return;

		int w = r.Width;
		int h = r.Height;
		
		if (Brush == null || w <= 0 || h <= 0) return;

		// Apply smoothing mode for opaque borders.
		SmoothingMode smoothingMode = g.SmoothingMode;
		// Opaque borders are filled with smoothing off so polygon edges are not blended. The
		// caller's mode is saved and put back at the end of the method.
		if(Style == BorderStyleEnum.Opaque && smoothingMode != SmoothingMode.None)
			g.SmoothingMode = SmoothingMode.None;

		Margins mg = GetMargins();										// Pass by value.

		// Each margin is clamped to the rectangle size; for example, Left 10 on a width of 6
		// becomes 6.
		if (mg.Left > w) mg.Left = w; if (mg.Right > w) mg.Right = w;
		if (mg.Top > h) mg.Top = h; if (mg.Bottom > h) mg.Bottom = h;

		if (!DrawAsRectangles)
		{
			if (mg.Left > 0)
				g.FillRectangle(Brush, r.X, r.Y, mg.Left, r.Height);
			if (mg.Top > 0)
				g.FillRectangle(Brush, r.X, r.Y, r.Width, mg.Top);
			if (mg.Right > 0)
				g.FillRectangle(Brush, r.X + (r.Width - mg.Right), r.Y, mg.Right, r.Height);
			if (mg.Bottom > 0)
				g.FillRectangle(Brush, r.X, r.Y + (r.Height - mg.Bottom), r.Width, mg.Bottom);
		}
		else
		{
			// SmoothingScope turns on anti-aliasing for the curved path and restores the previous
			// mode when it is disposed.
			if (HasRoundedCorners && Style != BorderStyleEnum.Opaque)
			{
				using (SmoothingScope rs = new SmoothingScope(g))
				{
					this.FillWithBrushRadius(g, r, mg);
				}
			}
			else
			{
				// One four-point array is reused for each side's trapezoid; every branch
				// overwrites all four points before filling.
				Point[] p = (Point[])Array.CreateInstance(typeof(Point), 4);
				int d = 0;
				// The left trapezoid runs along r.Left, and its inner edge lies at X + Left,
				// between Top + mg.Top and Bottom - mg.Bottom. A missing neighbour side is
				// replaced by the side's own thickness d, which gives a 45-degree end. For r =
				// (0,0,100,50) with left 4 and top and bottom 2, the points are (0,0), (4,2),
				// (4,48) and (0,50).
				if (mg.Left > 0)
				{
					d = mg.Left;
					p[0].X = r.Left;
					p[0].Y = r.Top;
					p[1].X = p[0].X + d;
					p[1].Y = p[0].Y;
					if (mg.Top > 0)
					{
						p[1].Y += mg.Top;
					}
					else
					{
						p[1].Y += d;
					}
					p[2].X = p[1].X;
					p[2].Y = r.Bottom;
					if (mg.Bottom > 0)
					{
						p[2].Y -= mg.Bottom;
					}
					else
					{
						p[2].Y -= d;
					}
					p[3].X = p[0].X;
					p[3].Y = r.Bottom;
					g.FillPolygon(Brush, p);
				}
				// The top, right and bottom sides mirror the left case. Each uses the adjacent
				// margins for its mitre, or its own thickness when a neighbour is zero.
				if (mg.Top > 0)
				{
					d = mg.Top;
					p[0].X = r.Left;
					p[0].Y = r.Top;
					p[1].X = p[0].X;
					if (mg.Left > 0)
					{
						p[1].X += mg.Left;
					}
					else
					{
						p[1].X += d;
					}
					p[1].Y = p[0].Y + d;
					p[2].X = r.Right;
					if (mg.Right > 0)
					{
						p[2].X -= mg.Right;
					}
					else
					{
						p[2].X -= d;
					}
					p[2].Y = p[1].Y;
					p[3].X = r.Right;
					p[3].Y = p[0].Y;
					g.FillPolygon(Brush, p);
				}
				if (mg.Right > 0)
				{
					d = mg.Right;
					p[0].X = r.Right;
					p[0].Y = r.Top;
					p[1].X = p[0].X - d;
					p[1].Y = p[0].Y;
					if (mg.Top > 0)
					{
						p[1].Y += mg.Top;
					}
					else
					{
						p[1].Y += d;
					}
					p[2].X = p[1].X;
					p[2].Y = r.Bottom;
					if (mg.Bottom > 0)
					{
						p[2].Y -= mg.Bottom;
					}
					else
					{
						p[2].Y -= d;
					}
					p[3].X = p[0].X;
					p[3].Y = r.Bottom;
					g.FillPolygon(Brush, p);
				}
				if (mg.Bottom > 0)
				{
					d = mg.Bottom;
					p[0].X = r.Left;
					p[0].Y = r.Bottom;
					p[1].X = p[0].X;
					if (mg.Left > 0)
					{
						p[1].X += mg.Left;
					}
					else
					{
						p[1].X += d;
					}
					p[1].Y = p[0].Y - d;
					p[2].X = r.Right;
					if (mg.Right > 0)
					{
						p[2].X -= mg.Right;
					}
					else
					{
						p[2].X -= d;
					}
					p[2].Y = p[1].Y;
					p[3].X = r.Right;
					p[3].Y = p[0].Y;
					g.FillPolygon(Brush, p);
				}
			}
		}
		// Reset smoothing mode
		if (g.SmoothingMode != smoothingMode)
			g.SmoothingMode = smoothingMode;
	}

	#endregion Paint end.

	#region Helper methods.

	/// <summary>
	/// Traces the outer edge into outerPath and the inner edge into innerPath, then fills the area
	/// between them. If both Left and Right are positive, the paths become two closed figures
	/// forming a ring. Otherwise the band is an open strip covering only the sides that are
	/// present.
	/// </summary>
	private void FillWithBrushRadius(Graphics g, Rectangle r, Margins mg)
	{
		int ls = 0, rs = 0;

		// Smoothing is set by SmoothingScope.

		int lt, rt, rb, lb;
		this.GetCornerRadii(r, out lt, out rt, out rb, out lb);

		GraphicsPath outerPath = new GraphicsPath();
		GraphicsPath innerPath = new GraphicsPath();

		// For each corner, ls and rs are the horizontal and vertical thickness, and a zero one
		// borrows the other. At the bottom-left, ls is Left and rs is Bottom.
		if (mg.Left > 0)
		{
			ls = mg.Left;
			rs = mg.Bottom;

			if (ls == 0) ls = rs; if (rs == 0) rs = ls; 

			int dia = lb*2;
			float startA = 90f;
			float sweepA = 90f;

			// Without a right band, the bottom-left arc covers only 134 to 180 degrees, so the
			// strip tapers off partway round the corner instead of running along the bottom.
			if (mg.Right == 0)
			{
				startA += 44;
				sweepA -= 44;
			}

			if (dia > 0)
			{
				outerPath.AddArc(r.Left, r.Bottom - dia, dia, dia, startA, sweepA);
			}
			else
			{
				outerPath.AddLine(r.Left, r.Bottom, r.Left, r.Bottom);
			}

			if (Inset)
			{
				if (dia > 0)
					innerPath.AddArc(r.Left + ls, r.Bottom - dia - rs, dia, dia, startA, sweepA);
				else
					innerPath.AddLine(
						r.Left + ls, 
						r.Bottom - rs, 
						r.Left + ls,
						r.Bottom - rs);
			}
			else
			{
				// Each inner diameter shrinks by twice the thickness on its axis. With lb = 10, ls
				// = 4 and rs = 2, the diameters are 12 and 16. A nonpositive result collapses the
				// inner corner to a point.
				int dia1 = dia - 2*ls;
				int dia2 = dia - 2*rs;
				if (dia1 > 0 && dia2 > 0)
					innerPath.AddArc(r.Left + ls, r.Bottom - dia + rs, dia1, dia2, startA, sweepA);
				else
					innerPath.AddLine(
						r.Left + ls, 
						r.Bottom - rs, 
						r.Left + ls,
						r.Bottom - rs);
			}

			ls = mg.Left;
			rs = mg.Top;

			if (ls == 0) ls = rs; if (rs == 0) rs = ls; 

			dia = lt*2;
			if (dia > 0)
			{
				outerPath.AddArc(r.Left, r.Top, dia, dia, 180.0f, 90.0f);
			}
			else
			{
				outerPath.AddLine(r.Left, r.Top, r.Left, r.Top);
			}

			if (Inset)
			{
				if (dia > 0)
					innerPath.AddArc(r.Left + ls, r.Top + rs, dia, dia, 180.0f, 90.0f);
				else
					innerPath.AddLine(
						r.Left + ls, 
						r.Top + rs, 
						r.Left + ls,
						r.Top + rs);
			}
			else
			{
				int dia1 = dia - 2*ls;
				int dia2 = dia - 2*rs;
				if (dia1 > 0 && dia2 > 0)
					innerPath.AddArc(r.Left + ls, r.Top + rs, dia1, dia2, 180.0f, 90.0f);
				else
					innerPath.AddLine(
						r.Left + ls, 
						r.Top + rs, 
						r.Left + ls,
						r.Top + rs);
			}
		}

		if (mg.Right > 0)
		{
			ls = mg.Right;
			rs = mg.Top;

			if (ls == 0) ls = rs; if (rs == 0) rs = ls; 

			int dia = rt*2;
			float startA = 270f;
			float sweepA = 90f;

			if (mg.Left == 0)
			{
				startA += 44;
				sweepA -= 44;
			}

			if (dia > 0)
			{
				outerPath.AddArc(r.Right - dia, r.Top, dia, dia, startA, sweepA);
			}
			else
			{
				outerPath.AddLine(r.Right, r.Top, r.Right, r.Top);
			}

			if (Inset)
			{
				if (dia > 0)
					innerPath.AddArc(r.Right - dia - ls, r.Top + rs, dia, dia, startA, sweepA);
				else
					innerPath.AddLine(
						r.Right - ls, 
						r.Top + rs, 
						r.Right - ls,
						r.Top + rs);
			}
			else
			{
				int dia1 = dia - 2*ls;
				int dia2 = dia - 2*rs;
				if (dia1 > 0 && dia2 > 0)
					innerPath.AddArc(r.Right - dia + rs, r.Top + ls, dia1, dia2, startA, sweepA);
				else
					innerPath.AddLine(
						r.Right - rs, 
						r.Top + ls, 
						r.Right - rs,
						r.Top + ls);
			}

			ls = mg.Right;
			rs = mg.Bottom;

			if (ls == 0) ls = rs; if (rs == 0) rs = ls; 

			dia = rb*2;
			if (dia > 0)
			{
				outerPath.AddArc(r.Right - dia, r.Bottom - dia, dia, dia, 0.0f, 90.0f);
			}
			else
			{
				outerPath.AddLine(r.Right, r.Bottom, r.Right, r.Bottom);
			}

			if (Inset)
			{
				if (dia > 0)
					innerPath.AddArc(r.Right - dia - ls, r.Bottom - dia - rs, dia, dia, 0.0f, 90.0f);
				else
					innerPath.AddLine(
						r.Right - ls, 
						r.Bottom - rs, 
						r.Right - ls,
						r.Bottom - rs);
			}
			else
			{
				int dia1 = dia - 2*ls;
				int dia2 = dia - 2*rs;
				if (dia1 > 0 && dia2 > 0)
					innerPath.AddArc(r.Right - dia + ls, r.Bottom - dia + rs, dia1, dia2, 0.0f, 90.0f);
				else
					innerPath.AddLine(
						r.Right - ls, 
						r.Bottom - rs, 
						r.Right - ls,
						r.Bottom - rs);
			}

			// With no left band, the strip's bottom edge is added here. An inset corner that is
			// thinner than the band gets an extra 45-degree arc segment.
			if (mg.Left <= 0)
			{
				outerPath.AddLine(r.Right - rb, r.Bottom, r.Left + lb, r.Bottom);
				if (mg.Right > lb && !Inset) 
					outerPath.AddLine(r.Left + lb, r.Bottom, r.Left + lb, r.Bottom - lb);

				if (ls > lb && Inset && lb > 0)
				{
					innerPath.AddLine(r.Right - Math.Max(rb, mg.Right), r.Bottom - rs, 
						r.Left + lb + mg.Right, r.Bottom - rs);
					innerPath.AddArc(r.Left + mg.Right, r.Bottom - rs - lb*2, lb*2, 
						lb*2, 90f, 45f);
					innerPath.AddLine(r.Left + lb, r.Bottom - lb, r.Left + lb, 
						r.Bottom - lb);
				}
				else  
				{
					innerPath.AddLine(
						r.Right - Math.Max(rb, mg.Right), 
						r.Bottom - rs, 
						r.Left + Math.Max(lb, mg.Right),
						r.Bottom - rs);
				}
			}
		}
		else
		{
			// Reached when Right is not positive: the top edge is drawn from the top-left arc
			// toward the top-right radius.
			outerPath.AddLine(r.Left + lt, r.Top, r.Right - rt, r.Top);
			if (mg.Left > rt && !Inset) 
				outerPath.AddLine(r.Right - rt, r.Top, r.Right - rt, r.Top + rt);
			if (ls > rt && Inset && rt > 0)
			{
				innerPath.AddLine(r.Left + Math.Max(lt, mg.Left), r.Top + rs, 
					r.Right - rt - mg.Left, r.Top + rs);
				innerPath.AddArc(r.Right - mg.Left - rt*2, r.Top + rs, rt*2, rt*2, 
					270f, 45f);
				innerPath.AddLine(r.Right - rt, r.Top + lb, r.Right - rt, r.Top + rt);
			}
			else
			{
				innerPath.AddLine(r.Left + Math.Max(lt, mg.Left), r.Top + rs,
					r.Right - Math.Max(rt, mg.Left), r.Top + rs);
			}
		}

		if (mg.Left == 0 || mg.Right == 0)
		{
			// Reversing the inner path makes the appended outline run back along the inner edge,
			// so both paths form one connected figure to fill.
			innerPath.Reverse();
			outerPath.AddPath(innerPath, true);

			g.FillPath(Brush, outerPath);

			// The gradient pie is painted over the bottom-left corner for a left band, and over
			// the top-right corner for a right band, matching the arcs traced above.
			if (mg.Left > 0 && !GradientStart.IsEmpty && lb > 0)
			{
				this.DrawGradientPie(g, 
					r.Left, 
					r.Bottom - lb*2, 
					lb*2, 
					lb*2, 
					90, 
					90, 
					mg.Left);
			}

			if (mg.Right > 0 && !GradientStart.IsEmpty && rt > 0)
			{
				this.DrawGradientPie(g, 
					r.Right - rt*2, 
					r.Top, 
					rt*2, 
					rt*2, 
					270, 
					90, 
					mg.Right);
			}

			innerPath.Dispose(); outerPath.Dispose();

			return;
		}

		// Both paths are closed and added as separate figures. With GraphicsPath's default
		// alternate fill mode, the inner figure is left unfilled and the ring remains.
		outerPath.CloseFigure();
		innerPath.CloseFigure();

		outerPath.AddPath(innerPath, false);

		g.FillPath(Brush, outerPath);

		innerPath.Dispose();
		outerPath.Dispose();
	}

	/// <summary>
	/// The brush belongs to the caller and is not disposed. The rounded test matches Draw's, so the
	/// background fill follows the same outline as the border.
	/// </summary>
	public void FillRoundedRectangle(Graphics g, Brush brush, Rectangle r)
	{
		if (r.Width <= 0 || r.Height <= 0) return;

		if (HasRoundedCorners && Style != BorderStyleEnum.Opaque)
		{
			GraphicsPath gp = this.CreateRoundedPath(r);
			using (SmoothingScope res = new SmoothingScope(g))
			{
				g.FillPath(brush, gp);
			}
			gp.Dispose();
		}
		else
		{
			g.FillRectangle(brush, r);
		}
	}

	/// <summary>
	/// Walks the corners bottom-left, top-left, top-right, then bottom-right; GraphicsPath joins
	/// consecutive figures with straight lines. A zero radius adds a zero-length line so that the
	/// corner point still shapes the outline. The caller must dispose the returned path.
	/// </summary>
	internal GraphicsPath CreateRoundedPath(Rectangle r)
	{
		int lt, rt, rb, lb;
		GetCornerRadii(r, out lt, out rt, out rb, out lb);

		GraphicsPath gp = new GraphicsPath();

		if (lb > 0)
		{
			gp.AddArc(r.Left, r.Bottom - lb*2, lb*2, lb*2, 90, 90);
		}
		else
		{
			gp.AddLine(r.Left, r.Bottom, r.Left, r.Bottom);
		}
		if (lt > 0)
		{
			gp.AddArc(r.Left, r.Top, lt*2, lt*2, 180, 90);
		}
		else
		{
			gp.AddLine(r.Left, r.Top, r.Left, r.Top);
		}
		if (rt > 0)
		{
			gp.AddArc(r.Right - rt*2, r.Top, rt*2, rt*2, 270.0f, 90.0f);
		}
		else
		{
			gp.AddLine(r.Right, r.Top, r.Right, r.Top);
		}
		if (rb > 0)
		{
			gp.AddArc(r.Right - rb*2, r.Bottom - rb*2, rb*2, rb*2, 0.0f, 90.0f);
		}
		else
		{
			gp.AddLine(r.Right, r.Bottom, r.Right, r.Bottom);
		}

		return gp;
	}

	// Handling the radius.

	internal void GetCornerRadii(Rectangle r, out int lt, out int rt, out int rb, out int lb)
	{
		// Clamping to half the shorter side lets two arcs fit on that side. For example, a 30x20
		// rectangle with a requested radius of 15 uses 10.
		int maxr = Math.Min(r.Width, r.Height)/2;

		lt = Math.Min(maxr, TopLeftRadius);
		rt = Math.Min(maxr, TopRightRadius);
		rb = Math.Min(maxr, BottomRightRadius);
		lb = Math.Min(maxr, BottomLeftRadius);
	}

	/// <summary>
	/// Tests the raw radii, not the clamped ones, so a very small rectangle can still take the
	/// rounded drawing path with radii of 0.
	/// </summary>
	internal bool HasRoundedCorners 
	{
		get { return TopLeftRadius > 0 || TopRightRadius > 0 || BottomRightRadius > 0 || BottomLeftRadius > 0; }
	}

	internal int GetMaxCornerRadius() 
	{
		return Math.Max(
			Math.Max(TopLeftRadius, TopRightRadius), 
			Math.Max(BottomLeftRadius, BottomRightRadius));
	}

	#endregion Helper methods end.

	#region Radius accessors.

	/// <summary>
	/// Get or set the top left radius.
	/// </summary>
	public virtual int TopLeftCorner
	{
		get 
		{ 
			return TopLeftRadius; 
		}
		set 
		{
			TopLeftRadius = value;
		}
	}

	/// <summary>
	/// Get or set the top right radius.
	/// </summary>
	public virtual int TopRightCorner
	{
		get 
		{ 
			return TopRightRadius; 
		}
		set 
		{
			TopRightRadius = value;
		}
	}

	/// <summary>
	/// Get or set the bottom right radius.
	/// </summary>
	public virtual int BottomRightCorner
	{
		get 
		{ 
			return BottomRightRadius; 
		}
		set 
		{
			BottomRightRadius = value;
		}
	}

	/// <summary>
	/// Get or set the bottom left radius.
	/// </summary>
	public virtual int BottomLeftCorner
	{
		get
		{ 
			return BottomLeftRadius;
		}
		set 
		{
			BottomLeftRadius = value;
		}
	}

	#endregion Radius accessors end.

	#region Helper methods for gradient rims on rounded rims.

	/// <summary>
	/// Halves each channel difference with integer division that truncates toward zero. Red values
	/// 0 and 255 give 127, while 255 and 0 give 128.
	/// </summary>
	internal Color AverageColor(Color c1, Color c2)
	{
		int r1 = c1.R;
		int r2 = c2.R;
		int g1 = c1.G;
		int g2 = c2.G;
		int b1 = c1.B;
		int b2 = c2.B;
		int a1 = c1.A;
		int a2 = c2.A;

		return Color.FromArgb(a1+(a2-a1)/2, r1+(r2-r1)/2, g1+(g2-g1)/2, b1+(b2-b1)/2);
	}

	/// <summary>
	/// Interpolate between two colors, by a given argument.
	/// </summary>
	/// <param name="c1">From color.</param>
	/// <param name="c2">To color.</param>
	/// <param name="arg">0=100% startColor, 1=100% endColor, 0.5=Interpolate.</param>
	public Color InterpolateColor(Color c1, Color c2, float arg)
	{
		// The argument is clamped to 0..1. For example, red values 0 and 200 at arg 0.25 give 50,
		// and the cast truncates fractions.
		if (arg < 0) arg = 0; if (arg > 1) arg = 1;

		int r1 = c1.R;
		int r2 = c2.R;
		int g1 = c1.G;
		int g2 = c2.G;
		int b1 = c1.B;
		int b2 = c2.B;
		int a1 = c1.A;
		int a2 = c2.A;

		return Color.FromArgb(
			(int)(a1 + (a2-a1)*arg), 
			(int)(r1 + (r2-r1)*arg), 
			(int)(g1 + (g2-g1)*arg), 
			(int)(b1 + (b2-b1)*arg));
	}

	/// <summary>
	/// Splits the sweep into min(width, height) slices, each coloured by blending from
	/// GradientStart to GradientEnd at i/(length-1). A 20x20 pie over 90 degrees gives 20 slices of
	/// 4.5 degrees. Each slice starts 0.5 degrees early and spans 0.5 degrees more, so neighbours
	/// overlap and no seams show.
	/// </summary>
	internal void DrawGradientPie(Graphics g, int x, int y, int width, int height, float start, float sweep, int border)
	{
		// Redimension backgound mesh.
		int meshwidth = width - border*2;
		// The inner ellipse is smaller than the outer one by the border on each side. When the
		// border leaves no inner ellipse, full pie slices are drawn instead of ring segments.
		int meshheight = height - border*2;

		// Drawing index length.
		int length = Math.Min(width, height);
		// The arc fraction.
		float frac = sweep/length;

		// A single brush is recoloured for each slice and disposed once after the loop.
		SolidBrush drawingBrush = new SolidBrush(GradientStart);

		// Going around the arc.
		for (int i=0; i<length; i++)
		{
			drawingBrush.Color = this.InterpolateColor(GradientStart, GradientEnd, (float)i/(float)(length-1));
				
			if (border > 0 && meshwidth > 0 && meshheight > 0)
			{								
				// Create graphics path.
				GraphicsPath gp = new GraphicsPath();

				// The outer arc is reversed and the inner arc appended, so each path outlines one
				// annular wedge.
				gp.AddArc(x, y, width, height, start + frac*i - 0.5f, frac + 0.5f);
				gp.Reverse();
				// Inset arcs keep the full size and are shifted by the border. Starts past 180
				// degrees, as at the top-right corner, move left and down; the others move right
				// and up.
				if(Inset)
				{
					if (start > 180.0f)
						gp.AddArc(x - border, y + border, width, height, start + frac*i - 0.5f, frac + 0.5f);
					else
						gp.AddArc(x + border, y - border, width, height, start + frac*i - 0.5f, frac + 0.5f);
				}
				else
				{
					gp.AddArc(x + border, y + border, meshwidth, meshheight, start + frac*i - 0.5f, frac + 0.5f);
				}
				
				g.FillPath(drawingBrush, gp);

				gp.Dispose();

			}
			else
			{
				g.FillPie(drawingBrush, x, y, width, height, start + frac*i - 0.5f, frac + 0.5f);
			}
		}

		// Dispose the color brush.
		drawingBrush.Dispose();
	}

	#endregion Helper methods for gradient rims on rounded rims end.

	#region Smoothing scope.

	/// <summary>
	/// Switches a Graphics to anti-aliasing and restores its smoothing mode when disposed.
	/// </summary>
	protected internal class SmoothingScope : IDisposable
	{
		private Graphics _graphics;
		/// <summary>
		/// Dispose restores the old mode only if it differed from AntiAlias, so a Graphics that was
		/// already anti-aliased is left untouched.
		/// </summary>
		private SmoothingMode _previous = SmoothingMode.AntiAlias;

		/// <summary>
		/// A private parameterless constructor means a scope always has a Graphics to restore.
		/// </summary>
		private SmoothingScope()
		{
		}

		public SmoothingScope(Graphics g)
		{
			_graphics = g;
			_previous = g.SmoothingMode;
			if (_previous != SmoothingMode.AntiAlias)
			{
				g.SmoothingMode = SmoothingMode.AntiAlias;
			}
		}

		public void Dispose()
		{
			if (_previous != SmoothingMode.AntiAlias)
			{
				_graphics.SmoothingMode = _previous;
			}
		}
	}

	#endregion Smoothing scope end.
}
