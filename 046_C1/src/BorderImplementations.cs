using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Security;
using System.Data.Common;
using C1.Win.GaldaTia;
using Res = C1.Win.GaldaTia.Localization.Strings;

/// <summary>
/// BorderBase class provides the basic implementation for "rectangular" borders.
/// </summary>
/// <remarks>Other borders, such as raised, inset, multilevel etc. 
/// specialise this class accordingly.</remarks>
internal class BorderBase : System.Object
{
	#region declarations
	/// <summary>
	/// Brush of the border. BorderBase class exposes a convenience constructor for specifying this as color.
	/// </summary>
	protected Brush				FillBrush;
	/// <summary>
	/// Margins (or thickness) of the border. BorderBase class exposes a convenience constructor for specifying this
	/// as a scalar, which would be used to specify border width (all sides)
	/// </summary>
	protected Margins			margins = new Margins(0, 0, 0, 0);

	/// <summary>
	/// Indicates the type of the border being used.
	/// </summary>
	protected BorderTypeEnum	BorderKind;
	#endregion

	#region construction
	/// <summary>
	/// Default ctor
	/// </summary>
	public BorderBase ()
	{
	}

	/// <summary>
	/// Convenience ctor for BorderBase.
	/// </summary>
	/// <remarks>Width will be applied on all four sides.</remarks>
	public BorderBase(Brush b, int w)
	{
		FillBrush = b;
		margins = new Margins(w, w, w, w);
	}

	/// <summary>
	/// Convenience ctor for specifying BorderBase (brush, width of each side).
	/// </summary>
	public BorderBase(Brush b, int l, int r, int t, int bo)
	{
		FillBrush = b;
		margins = new Margins(l, r, t, bo);
	}

	public BorderBase(System.Drawing.Color b, int w)
	{
		FillBrush = new SolidBrush (b);
		margins = new Margins(w, w, w, w);
	}

	/// <summary>
	/// Convenience ctor for specifying BorderBase (color, width of each side).
	/// </summary>
	public BorderBase(System.Drawing.Color b, int l, int r, int t, int bo)
	{
		FillBrush = new SolidBrush (b);
		margins = new Margins(l, r, t, bo);
	}				

	#endregion

	#region public api
	/// <summary>
	/// Provides the "inner" (smaller) rectangle inside another.
	/// </summary>
	/// <param name="r">The outer rectangle.</param>
	/// <returns>The inner rectangle.</returns>
	public Rectangle GetInnerRectangle(Rectangle r)
	{
		Margins m = GetMargins();
		return StyleContext.DeflateRectangle (r, m);
	}

	/// <summary>
	/// Gets whether the border has a fill brush.
	/// </summary>
	public virtual bool HasFill ()
	{
		return (FillBrush != null);
	}

	/// <summary>
	/// Gets the border's thickness.
	/// </summary>
	public virtual Margins GetMargins()
	{
		// Returns a copy so callers, such as the clipping in DrawBorder, can change it without
		// altering the border.
		return (Margins) margins.Clone ();
	}

	/// <summary>
	/// Used internally to set the border's thickness.
	/// </summary>
	/// <param name="m"></param>
	internal virtual void SetMargins (Margins m)
	{
		margins = (Margins)m.Clone ();
	}
	
	/// <summary>
	/// DrawBorder performs only border-filling.
	/// </summary>
	/// <param name="g">Graphics object to draw on.</param>
	/// <param name="r">Rectangle on which border needs to be drawn.</param>
	public virtual void DrawBorder(Graphics g, Rectangle r)
	{
		// draw each side of the rectangle
		int w = r.Width, h = r.Height;

		// Nothing is drawn for a spacer border (no brush) or an empty rectangle.
		if (FillBrush == null || w <= 0 || h <= 0)
			return;

		Margins m = GetMargins();

		// Clip margins if they are out of bounds
		if(m.Left > w) m.Left = w;
		if(m.Right > w) m.Right = w;
		if(m.Top > h) m.Top = h;
		if(m.Bottom > h) m.Bottom = h;

		// The left and right strips span the full height, so the corners are painted by both
		// strips.
		if (m.Left > 0)
			g.FillRectangle(FillBrush, r.X, r.Y, m.Left, r.Height);

		if (m.Top > 0)
			g.FillRectangle(FillBrush, r.X, r.Y, r.Width, m.Top);

		if (m.Right > 0)
			g.FillRectangle(FillBrush, r.X + r.Width - m.Right, r.Y, m.Right, r.Height);

		if (m.Bottom > 0)
			g.FillRectangle(FillBrush, r.X, r.Y + r.Height - m.Bottom, r.Width, m.Bottom);
	}

	public BorderTypeEnum BorderType
	{
		get {	return BorderKind; }
	}
	#endregion
	#region helper functions
	internal Color GetColor ()
	{
		if(FillBrush == null) return Color.Empty;
		// This cast assumes a SolidBrush; a border built with another brush type throws here.
		return ((System.Drawing.SolidBrush)FillBrush).Color;
	}

	protected internal virtual void SetColor (Color c)
	{
		FillBrush = new SolidBrush (c);
	}
	#endregion
}

/// <summary>
/// SpacerBorder class only takes up space (it has no brush).
/// </summary>
internal class SpacerBorder : BorderBase
{
	#region construction
	/// <summary>
	/// Ctor for SpacerBorder, same width on all sides.
	/// </summary>
	public SpacerBorder(int w)
	{
		margins = new Margins(w, w, w, w);
		BorderKind = BorderTypeEnum.Flat;
	}

	/// <summary>
	/// Unlike the uniform ctor, this one leaves BorderKind at its default value.
	/// </summary>
	public SpacerBorder(int l, int r, int t, int bo)
	{
		margins = new Margins(l, r, t, bo);
	}		
	#endregion
}

/// <summary>
/// FlatBorder class performs the most common flat border (same brush across all sides).
/// </summary>
internal class FlatBorder : BorderBase
{
	#region construction
	/// <summary>
	/// Constructor for flat border; an empty color uses the system dark control color.
	/// </summary>
	public FlatBorder(Color b, int l, int r, int t, int bo) : base(b, l, r, t, bo)
	{
		BorderKind = BorderTypeEnum.Flat;
		if (b == Color.Empty)
			FillBrush = new SolidBrush(System.Drawing.SystemColors.ControlDark);
	}
	#endregion
}

/// <summary>
/// CompositeBorder class combines two borders, the second one drawn inside the first.
/// </summary>
internal class CompositeBorder : BorderBase
{
	/// <summary>
	/// First border, i.e. outer layer.
	/// </summary>
	protected BorderBase First;
	/// <summary>
	/// Second border, i.e. inner layer.
	/// </summary>
	protected BorderBase Second;
	/// <summary>
	/// Protected default ctor allows subclasses to defer border initialisation.
	/// </summary>
	protected CompositeBorder()
	{}
	#region construction
	/// <summary>
	/// Ctor for CompositeBorder.
	/// </summary>
	public CompositeBorder(BorderBase tl, BorderBase br)
	{
		First = tl; Second = br;
	}
	#endregion
	#region public api
	/// <summary>
	/// Inserts a border before the first border.
	/// </summary>
	/// <param name="nw">The border that is inserted.</param>
	public void PrependBorder(BorderBase nw)
	{
		// Nesting keeps the new border outermost, and the result is still a two-part composite.
		First = (First == null ? nw : new CompositeBorder(nw, First));
	}

	/// <summary>
	/// Appends a border after the second border.
	/// </summary>
	/// <param name="nw">The border that is appended.</param>
	public void AppendBorder(BorderBase nw)
	{
		Second = (Second == null ? nw : new CompositeBorder(Second, nw));
	}

	/// <summary>
	/// Gets whether both borders have a fill brush.
	/// </summary>
	public override bool HasFill()
	{
		// A composite that contains a spacer reports no fill.
		return First.HasFill () && Second.HasFill ();
	}

	/// <summary>
	/// Gets the combined thickness of both borders.
	/// </summary>
	public override Margins GetMargins()
	{
		Margins t0 = First.GetMargins(), t1 = Second.GetMargins();
		return new Margins (t0.Left + t1.Left, t0.Right + t1.Right, t0.Top + t1.Top, t0.Bottom + t1.Bottom);
	}

	/// <summary>
	/// Splits the margins: First (outer) takes right and bottom, Second (inner) takes left and top.
	/// This matches the raised and inset layouts, where each part owns only those sides.
	/// </summary>
	internal override void SetMargins(Margins m)
	{
		Margins m1 = First.GetMargins(), m2 = Second.GetMargins();
		m1.Right = m.Right; m1.Bottom = m.Bottom;
		m2.Left = m.Left; m2.Top = m.Top;
		First.SetMargins (m1);
		Second.SetMargins (m2);
	}

	/// <summary>
	/// Draws the first border, then the second one inside it.
	/// </summary>
	/// <param name="g">Graphics object to draw on.</param>
	/// <param name="r">Rectangle on which border needs to be drawn.</param>
	public override void DrawBorder(Graphics g, Rectangle r)
	{
		First.DrawBorder (g, r);
		// Second is drawn inside First, so the total thickness is the sum, e.g. 1 + 1 = 2 on each
		// side for a groove.
		r = First.GetInnerRectangle (r);
		Second.DrawBorder(g, r);
	}
	#endregion
}

/// <summary>
/// RaisedBorder class makes a border with "raised" look.
/// </summary>
internal class RaisedBorder : CompositeBorder
{
	/// <summary>
	/// Ctor for RaisedBorder.
	/// </summary>
	public RaisedBorder ()
	{
		// A dark right and bottom edge with a light left and top edge make the cell look raised;
		// InsetBorder swaps the colors.
		First = new BorderBase (System.Drawing.SystemColors.ControlDark, 0, 1, 0, 1);
		Second = new BorderBase (System.Drawing.SystemColors.ControlLightLight, 1, 0, 1, 0);
		BorderKind = BorderTypeEnum.Raised;
	}
}

/// <summary>
/// InsetBorder class makes a border with "inset" look.
/// </summary>
internal class InsetBorder : CompositeBorder
{
	/// <summary>
	/// Ctor for InsetBorder.
	/// </summary>
	public InsetBorder ()
	{
		First = new BorderBase (System.Drawing.SystemColors.ControlLightLight, 0, 1, 0, 1);
		Second = new BorderBase (System.Drawing.SystemColors.ControlDark, 1, 0, 1, 0);
		BorderKind = BorderTypeEnum.Inset;
	}
}

/// <summary>
/// GrooveBorder class makes a border with "groove" look.
/// </summary>
internal class GrooveBorder : CompositeBorder
{
	/// <summary>
	/// Ctor for GrooveBorder.
	/// </summary>
	public GrooveBorder ()
	{
		First = new InsetBorder ();
		Second = new RaisedBorder ();
		BorderKind = BorderTypeEnum.Groove;
	}
}

/// <summary>
/// FilletBorder class makes a border with "fillet" look.
/// </summary>
internal class FilletBorder : CompositeBorder
{
	/// <summary>
	/// Ctor for FilletBorder.
	/// </summary>
	public FilletBorder ()
	{
		First = new RaisedBorder ();
		Second = new InsetBorder ();
		BorderKind = BorderTypeEnum.Fillet;
	}
}

/// <summary>
/// MultiLevelBorder class provides a basic implementation for multilevel borders,
/// made of colored levels separated by spacing.
/// </summary>
internal class MultiLevelBorder : CompositeBorder
{
	/// <summary>
	/// Protected default ctor allows subclasses to defer border initialisation.
	/// </summary>
	protected MultiLevelBorder ()
	{
	}

	/// <summary>
	/// Ctor for MultiLevelBorder; spacing equals the level width.
	/// </summary>
	public MultiLevelBorder (Color b, int levels, int w)
	{
		InitLevels (b, levels, w, w);
	}

	/// <summary>
	/// Ctor for MultiLevelBorder.
	/// </summary>
	public MultiLevelBorder (Color b, int levels, int w, int spacing)
	{
		InitLevels (b, levels, w, spacing);
	}

	/// <summary>
	/// Ctor for MultiLevelBorder; the array alternates level widths and spacings.
	/// </summary>
	public MultiLevelBorder (Color b, int [ ] t)
	{
		// At least one level, one spacing and another level are needed. The array is read as
		// width, spacing, width, ...; a trailing unpaired value is ignored.
		if (t.Length < 3)
			throw new ArgumentException(Res.BorderMultiNeedsArrayWithAtLeastThreeValues);

		First = new BorderBase (b, t [0]);
		for(int i = 1; i < t.Length - 1; i+=2)
		{
			AppendBorder (new SpacerBorder (t[i]));
			AppendBorder (new BorderBase (b, t[i + 1]));
		}
	}

	/// <summary>
	/// Performs the construction of MultiLevelBorder.
	/// </summary>
	protected void InitLevels (Color b, int levels, int w, int spacing)
	{
		// For example, levels = 3 with w = 1 gives 1 + (1 + 1) * 2 = 5 pixels per side.
		if(levels < 2)
			throw new ArgumentException(Res.BorderMultiNeedsAtLeastTwoLevels);

		First = new BorderBase (b, w);
		for(; levels > 1; levels --)
		{
			AppendBorder (new SpacerBorder (spacing));
			AppendBorder (new BorderBase (b, w));
		}
	}

}

/// <summary>
/// DoubleLevelBorder class provides a two-level border.
/// </summary>
internal class DoubleLevelBorder : MultiLevelBorder
{
	/// <summary>
	/// Ctor for DoubleLevelBorder.
	/// </summary>
	public DoubleLevelBorder (Color b, int w)
	{
		InitLevels (b, 2, w, w);
	}

	/// <summary>
	/// Ctor for DoubleLevelBorder.
	/// </summary>
	public DoubleLevelBorder (Color b, int w, int spacing)
	{
		InitLevels (b, 2, w, spacing);
	}
}

/// <summary>
/// PenBorder class draws a border with a pen.
/// </summary>
internal class PenBorder : BorderBase
{
	/// <summary>
	/// The Pen used for drawing the border
	/// </summary>
	protected Pen BorderPen;
	#region construction
	protected PenBorder ()
	{
	}

	public PenBorder (Pen p)
	{
		SetPen (p);
	}

	protected void SetPen (Pen p)
	{
		BorderPen = p;
		// Margins take the pen width cut to an int, so for example 2.7 becomes 2.
		int w = (int)(BorderPen.Width);
		margins = new Margins(w, w, w, w);
	}
	#endregion
	public override bool HasFill()
	{
		return false;
	}

	#region public implementation
	public override void DrawBorder(Graphics g, Rectangle r)
	{
		// GDI+ centres a pen on the rectangle edge. An inset of half the width keeps the stroke
		// inside, and odd widths need one more pixel off the right and bottom, e.g. width 3 gives
		// an inset of 1 and a size reduced by 1.
		bool odd = (margins.Left % 2 != 0);	// adjustment for odd pen widths
		int adj = (margins.Left / 2);				

		r.Inflate (-adj, -adj);
		if(odd)
		{
			// DrawRectangle covers Width + 1 by Height + 1 pixels, which this extra pixel also
			// accounts for.
			r.Height --; r.Width --;
		}

		if(r.Width <= 0 || r.Height <= 0)
			return;

		g.DrawRectangle (BorderPen, r);
	}
	#endregion
}

/// <summary>
/// DashedPenBorder class allows us to specify a single dashed border.
/// </summary>
internal class DashedPenBorder : PenBorder
{
	#region construction
	/// <summary>
	/// Default dashed border style is dotted with width specified.
	/// </summary>
	public DashedPenBorder (Color c, int w)
	{
		Pen p = new Pen (c, (float)w);
		p.DashStyle = DashStyle.Dot;
		SetPen (p);
	}

	/// <summary>
	/// Ctor 
	/// </summary>
	public DashedPenBorder (Color c, int w, DashStyle d)
	{
		Pen p = new Pen (c, (float)w);
		p.DashStyle = d;
		SetPen (p);
	}
	#endregion
}

/// <summary>
/// RaisedBevelBorder class provides a bevelled border with "raised" look.
/// </summary>
internal class RaisedBevelBorder : CompositeBorder
{
	#region construction
	/// <summary>
	/// First and Second stay null here, so drawing or measuring such an instance throws until a
	/// subclass assigns them.
	/// </summary>
	public RaisedBevelBorder()
	{
		BorderKind = BorderTypeEnum.RaisedBevel;
	}

	/// <summary>
	/// Convenience ctor - Performs border allocation.
	/// </summary>
	public RaisedBevelBorder(Color b, int l, int r, int t, int bo)
	{
		FillBrush = new SolidBrush(b);

		Color tl = Color.Empty, br = Color.Empty;
		GetBevelColors(b, out tl, out br);

		// The edges do not overlap (First has only right and bottom, Second only left and top), so
		// both are drawn on the same rectangle instead of nesting.
		First = new BevelEdgeBorder(br,  0,  r,  0, bo);
		Second = new BevelEdgeBorder(tl, l, 0, t, 0);
		BorderKind = BorderTypeEnum.RaisedBevel;
	}

	/// <summary>
	/// Convenience ctor - Performs border allocation.
	/// </summary>
	public RaisedBevelBorder(Color b, int w)
	{
		FillBrush = new SolidBrush(b);

		Color tl = Color.Empty, br = Color.Empty;
		GetBevelColors(b, out tl, out br);

		First = new BevelEdgeBorder(br,  0,  w,  0, w);
		Second = new BevelEdgeBorder(tl, w, 0, w, 0);

		BorderKind = BorderTypeEnum.RaisedBevel;
	}

	/// <summary>
	/// Clamps each channel to 0..255 so the ±0x60 shift cannot overflow Color.FromArgb.
	/// </summary>
	private int ComputeRange(int c)
	{
		if(c < 0) return 0;
		if(c > 0xff) return 0xff;
		return c;
	}

	private Color ComputeValue(Color c, int o)
	{
		return Color.FromArgb(c.A, ComputeRange(c.R + o), ComputeRange(c.G + o), ComputeRange(c.B + o));
	}

	protected void GetBevelColors(Color b, out Color tl, out Color br)
	{
		// An empty color falls back to system colors. Otherwise each RGB channel is shifted by
		// 0x60 and clamped, with alpha kept; e.g. R=0x80 gives 0xE0 light and 0x20 dark.
		tl = (b == Color.Empty) ? System.Drawing.SystemColors.ControlLightLight : ComputeValue (b, 0x60);
		br = (b == Color.Empty) ? System.Drawing.SystemColors.ControlDark : ComputeValue (b, -0x60);
	}
	#endregion
	#region public api
	/// <summary>
	/// Draws both bevel edges on the same rectangle.
	/// </summary>
	/// <param name="g">Graphics object to draw on.</param>
	/// <param name="r">Rectangle on which border needs to be drawn.</param>
	public override void DrawBorder(Graphics g, Rectangle r)
	{
		First.DrawBorder(g, r);
		Second.DrawBorder(g, r);
	}

	protected internal override void SetColor(Color c)
	{
		FillBrush = new SolidBrush (c);
		Color tl = Color.Empty, br = Color.Empty;
		GetBevelColors(c, out tl, out br);
		First.SetColor (br);
		Second.SetColor (tl);
	}
	#endregion
}

/// <summary>
/// InsetBevelBorder class provides a bevelled border with "inset" look.
/// </summary>
internal class InsetBevelBorder : RaisedBevelBorder
{
	#region construction
	/// <summary>
	/// Convenience ctor for inset bevel
	/// </summary>
	public InsetBevelBorder(Color b, int l, int r, int t, int bo)
	{
		FillBrush = new SolidBrush(b);

		Color tl = Color.Empty, br = Color.Empty;
		GetBevelColors(b, out tl, out br);

		// Compared with the raised bevel, the light and dark edges are swapped to make it look
		// sunken.
		First = new BevelEdgeBorder(tl,  0,  r,  0, bo);
		Second = new BevelEdgeBorder(br, l, 0, t, 0);
		BorderKind = BorderTypeEnum.InsetBevel;
	}

	/// <summary>
	/// Convenience ctor for inset bevel
	/// </summary>
	public InsetBevelBorder(Color b, int w)
	{
		FillBrush = new SolidBrush(b);

		Color tl = Color.Empty, br = Color.Empty;
		GetBevelColors(b, out tl, out br);

		First = new BevelEdgeBorder(tl,  0,  w,  0, w);
		Second = new BevelEdgeBorder(br, w, 0, w, 0);
		BorderKind = BorderTypeEnum.InsetBevel;
	}

	protected internal override void SetColor(Color c)
	{
		FillBrush = new SolidBrush (c);
		Color tl = Color.Empty, br = Color.Empty;
		GetBevelColors(c, out tl, out br);
		First.SetColor (tl);
		Second.SetColor (br);
	}
	#endregion
}

internal class BevelEdgeBorder : BorderBase
{
	/// <summary>
	/// Ctor for bevel edge, same width on all sides.
	/// </summary>
	public BevelEdgeBorder(Color b, int w) : base(b, w)
	{
	}

	/// <summary>
	/// Ctor for bevel edge.
	/// </summary>
	public BevelEdgeBorder(Color b, int l, int r, int t, int bo) : base(b, l, r, t, bo)
	{
	}

	/// <summary>
	/// Fills each side as a trapezoid with mitred corners.
	/// </summary>
	/// <param name="g">Graphics object to draw on.</param>
	/// <param name="r">Rectangle on which border needs to be drawn.</param>
	public override void DrawBorder(Graphics g, Rectangle r)
	{
		// draw each side of the rectangle
		int w = r.Width, h = r.Height;

		if (FillBrush == null || w <= 0 || h <= 0)
			return;

		Margins m = GetMargins();

		// Clip margins if they are out of bounds
		if(m.Left > w) m.Left = w;
		if(m.Right > w) m.Right = w;
		if(m.Top > h) m.Top = h;
		if(m.Bottom > h) m.Bottom = h;

		Point[ ] pts = new Point [4];
		int bd = 0;
		if(m.Left > 0)
		{
			bd = m.Left;
			pts[0].X = r.Left; pts[0].Y = r.Top;
			// Inner corners step in by the adjoining side's width, which mitres each corner
			// diagonally. Where that side is 0, this side's own width is used.
			pts[1].X = pts[0].X + bd; pts[1].Y = pts[0].Y + ((m.Top > 0) ? m.Top : bd);
			pts[2].X = pts[1].X; pts[2].Y = r.Bottom - ((m.Bottom > 0) ? m.Bottom : bd);
			pts[3].X = pts[0].X; pts[3].Y = r.Bottom;
			g.FillPolygon(FillBrush, pts);
		}

		if (m.Top > 0)
		{
			bd = m.Top;
			pts[0].X = r.Left; pts[0].Y = r.Top;
			pts[1].X = pts[0].X + ((m.Left > 0) ? m.Left : bd); pts[1].Y = pts[0].Y + bd;
			pts[2].X = r.Right - ((m.Right > 0) ? m.Right : bd) ; pts[2].Y = pts[1].Y;
			pts[3].X = r.Right; pts[3].Y = pts[0].Y;
			g.FillPolygon(FillBrush, pts);
		}

		if (m.Right > 0)
		{
			bd = m.Right;
			pts[0].X = r.Right; pts[0].Y = r.Top;
			pts[1].X = pts[0].X - bd; pts[1].Y = pts[0].Y + ((m.Top > 0) ? m.Top : bd);
			pts[2].X = pts[1].X; pts[2].Y = r.Bottom - ((m.Bottom > 0) ? m.Bottom : bd);
			pts[3].X = pts[0].X; pts[3].Y = r.Bottom;
			g.FillPolygon(FillBrush, pts);
		}

		if (m.Bottom > 0)
		{
			bd = m.Bottom;
			pts[0].X = r.Left; pts[0].Y = r.Bottom;
			pts[1].X = pts[0].X + ((m.Left > 0) ? m.Left : bd); pts[1].Y = pts[0].Y - bd;
			pts[2].X = r.Right - ((m.Right > 0) ? m.Right : bd); pts[2].Y = pts[1].Y;
			pts[3].X = r.Right; pts[3].Y = pts[0].Y;
			g.FillPolygon(FillBrush, pts);
		}
	}
}
