/*
 * Border painters that each report how much room they take on every side and then paint into a
 * given rectangle. BorderBase fills four edge strips with one brush, BorderGap only reserves
 * space, PenBorder strokes an outline and BevelSide fills trapezoids that meet at diagonal
 * corners. CompositeBorder chains two borders, painting the second inside what the first leaves
 * and summing their margins, so nested composites form raised, inset, groove, fillet and
 * multi-line frames. Bevel borders draw both halves over the same rectangle and derive light and
 * shadow shades from one base color.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Drawing2D;
using C1.Win.CybeLor;
using Printing = System.Drawing.Printing;

#pragma warning disable 1591

internal class BorderBase
{
	public BorderBase()
	{
	}

	/// <summary>
	/// Printing.Margins takes its values in the order left, right, top, bottom.
	/// </summary>
	public BorderBase(Brush b, int thickness)
	{
		brush = b;
		this.margins = new Printing.Margins(thickness, thickness, thickness, thickness);
	}

	public BorderBase(Brush b, int left, int right, int top, int bottom)
	{
		brush = b;
		this.margins = new Printing.Margins(left, right, top, bottom);
	}

	public BorderBase(Color c, int thickness)
	{
		brush = new SolidBrush(c);
		this.margins = new Printing.Margins(thickness, thickness, thickness, thickness);
	}

	public BorderBase(Color c, int left, int right, int top, int bottom)
	{
		brush = new SolidBrush(c);
		this.margins = new Printing.Margins(left, right, top, bottom);
	}

	/// <summary>
	/// Hands a copy of the margins to StyleContext.Adjust; CompositeBorder.Draw uses the result as
	/// the rectangle for its inner border.
	/// </summary>
	public Rectangle InsetRectangle(Rectangle r)
	{
		Printing.Margins m = GetMargins();
		return StyleContext.Adjust(r, m);
	}

	public virtual bool HasBrush()
	{
		return (brush != null);
	}
	/// <summary>
	/// Returns a clone so callers such as Draw can clamp or edit it without touching the stored
	/// margins.
	/// </summary>
	public virtual Printing.Margins GetMargins()
	{
		return (Printing.Margins)margins.Clone();
	}
	internal virtual void SetMargins(Printing.Margins m)
	{
		this.margins = (Printing.Margins)m.Clone();
	}
	public BorderTypeEnum BorderType{ get{ return borderType; } }

	/// <summary>
	/// Assumes the brush is a SolidBrush; any other brush type makes the cast throw.
	/// </summary>
	internal Color GetColor()
	{
		if (brush == null)
		{
			return Color.Empty;
		}
		return ((SolidBrush)brush).Color;
	}
	internal virtual void SetColor(Color c)
	{
		brush = new SolidBrush(c);
	}

	/// <summary>
	/// Each margin is clamped to the rectangle size, then four strips are filled, overlapping at
	/// the corners. For rc 10x4 at (0,0) with margins 2: left (0,0,2,4), top (0,0,10,2), right
	/// (8,0,2,4), bottom (0,2,10,2).
	/// </summary>
	public virtual void Draw(Graphics g, Rectangle rc)
	{
		int cx = rc.Width;
		int cy = rc.Height;
		if ((brush == null) || (cx <= 0) || (cy <= 0))
		{
			return;
		}
		Printing.Margins margin = GetMargins();
		if (margin.Left > cx)
		{
			margin.Left = cx;
		}
		if (margin.Right > cx)
		{
			margin.Right = cx;
		}
		if (margin.Top > cy)
		{
			margin.Top = cy;
		}
		if (margin.Bottom > cy)
		{
			margin.Bottom = cy;
		}
		if (margin.Left > 0)
		{
			g.FillRectangle(brush, rc.X, rc.Y, margin.Left, rc.Height);
		}
		if (margin.Top > 0)
		{
			g.FillRectangle(brush, rc.X, rc.Y, rc.Width, margin.Top);
		}
		if (margin.Right > 0)
		{
			g.FillRectangle(brush, rc.X + rc.Width - margin.Right, rc.Y, margin.Right, rc.Height);
		}
		if (margin.Bottom > 0)
		{
			g.FillRectangle(brush, rc.X, rc.Y + rc.Height - margin.Bottom, rc.Width, margin.Bottom);
		}
	}


	protected Brush brush;
	protected Printing.Margins margins = new Printing.Margins(0, 0, 0, 0);
	protected BorderTypeEnum borderType;
}

/// Gap border - margins without a brush
internal class BorderGap : BorderBase
{
	/// <summary>
	/// The single value sets all four sides. With no brush, HasBrush is false and Draw returns at
	/// once, so the gap only adds to the margins.
	/// </summary>
	public BorderGap(int top)
	{
		margins = new Printing.Margins(top, top, top, top);
		borderType = BorderTypeEnum.Flat;
	}

	public BorderGap(int left, int right, int top, int bottom)
	{
		margins = new Printing.Margins(left, right, top, bottom);
	}
}

/// Border with custom color
internal class FlatBorder : BorderBase
{
	/// <summary>
	/// The base constructor has already made a brush from the color; an empty color swaps it for
	/// ControlDark.
	/// </summary>
	public FlatBorder(Color color, int left, int right, int top, int bottom) 
		: base(color, left, right, top, bottom)
	{
		borderType = BorderTypeEnum.Flat;
		if (color == Color.Empty)
		{
			brush = new SolidBrush(SystemColors.ControlDark);
		}
	}
}

/// <summary>
/// Both parts must be set before use; the protected constructor leaves them null for subclasses to
/// fill.
/// </summary>
internal class CompositeBorder : BorderBase
{
	//	Two borders: the second one is painted inside the first one.
	protected BorderBase first;
	protected BorderBase second;

	protected CompositeBorder()
	{
	}
	public CompositeBorder(BorderBase first, BorderBase second)
	{
		this.first = first;
		this.second = second;
	}
	/// <summary>
	/// Wraps the existing outer border inside the new one, so the newest outer border is painted
	/// outermost.
	/// </summary>
	public void AddFirst(BorderBase newOuter)
	{
		first = first == null ? newOuter : new CompositeBorder(newOuter, first);
	}
	/// <summary>
	/// Nests the new border inside the current inner one; repeated calls build a chain going
	/// inward.
	/// </summary>
	public void AddSecond(BorderBase newInner)
	{
		second = second == null ? newInner : new CompositeBorder(second, newInner);
	}
	public override bool HasBrush()
	{
		return first.HasBrush() && second.HasBrush();
	}
	/// <summary>
	/// Sizes add side by side; for example, RaisedBorder's parts (0,1,0,1) and (1,0,1,0) give 1 on
	/// every side.
	/// </summary>
	public override Printing.Margins GetMargins()
	{
		Printing.Margins mFirst = first.GetMargins();
		Printing.Margins mSecond = second.GetMargins();
		return new Printing.Margins(mFirst.Left + mSecond.Left, mFirst.Right + mSecond.Right, mFirst.Top + mSecond.Top, mFirst.Bottom + mSecond.Bottom);
	}
	/// <summary>
	/// Right and bottom go to the outer part and left and top to the inner part; each part keeps
	/// its other two sides.
	/// </summary>
	internal override void SetMargins(Printing.Margins m)
	{
		Printing.Margins mFirst = first.GetMargins();
		Printing.Margins mSecond = second.GetMargins();
		mFirst.Right = m.Right;
		mFirst.Bottom = m.Bottom;
		mSecond.Left = m.Left;
		mSecond.Top = m.Top;
		first.SetMargins(mFirst);
		second.SetMargins(mSecond);
	}
	public override void Draw(Graphics g, Rectangle rc)
	{
		first.Draw(g, rc);
		rc = first.InsetRectangle(rc);
		second.Draw(g, rc);
	}
}

/// <summary>
/// A dark line on the right and bottom, with a light line on the left and top painted inside it,
/// giving 1 pixel per side.
/// </summary>
internal class RaisedBorder : CompositeBorder
{
	public RaisedBorder()
	{
		first = new BorderBase(SystemColors.ControlDark, 0, 1, 0, 1);
		second = new BorderBase(SystemColors.ControlLightLight, 1, 0, 1, 0);
		borderType = BorderTypeEnum.Raised;
	}
}

internal class InsetBorder : CompositeBorder
{
	public InsetBorder()
	{
		first = new BorderBase(SystemColors.ControlLightLight, 0, 1, 0, 1);
		second = new BorderBase(SystemColors.ControlDark, 1, 0, 1, 0);
		borderType = BorderTypeEnum.Inset;
	}
}

/// <summary>
/// Inset outside and raised inside, 2 pixels per side; FilletBorder reverses the order.
/// </summary>
internal class GrooveBorder : CompositeBorder
{
	public GrooveBorder()
	{
		first = new InsetBorder();
		second = new RaisedBorder();
		borderType = BorderTypeEnum.Groove;
	}
}

internal class FilletBorder : CompositeBorder
{
	public FilletBorder()
	{
		first = new RaisedBorder();
		second = new InsetBorder();
		borderType = BorderTypeEnum.Fillet;
	}
}

internal class MultiBorder : CompositeBorder
{
	protected MultiBorder()
		: base()
	{
	}

	public MultiBorder(Color c, int levels, int thickness)
	{
		InitLevels(c, levels, thickness, thickness);
	}

	public MultiBorder(Color c, int levels, int thickness, int gap)
	{
		InitLevels(c, levels, thickness, gap);
	}

	/// <summary>
	/// Values alternate line, gap, line and so on. For {2,1,3}: an outer line of 2, then a gap of
	/// 1, then a line of 3, for 6 per side. With an even count the last value has no partner and is
	/// not used.
	/// </summary>
	public MultiBorder(Color c, int[] widths)
	{
		if (widths.Length < 3)
		{
			throw new ArgumentException("BorderMulti needs an array with at least three values.");
		}
		first = new BorderBase(c, widths[0]);
		for (int i = 1; i < widths.Length - 1; i += 2)
		{
			AddSecond(new BorderGap(widths[i]));
			AddSecond(new BorderBase(c, widths[i + 1]));
		}
	}

	protected void InitLevels(Color c, int levels, int thickness, int gap)
	{
		if (levels < 2)
		{
			throw new ArgumentException("BorderMulti needs at least two levels");
		}
		first = new BorderBase(c, thickness);
		for (; levels > 1; levels--)
		{
			AddSecond(new BorderGap(gap));
			AddSecond(new BorderBase(c, thickness));
		}
	}

}

internal class DoubleBorder : MultiBorder
{
	public DoubleBorder(Color c, int thickness)
	{
		InitLevels(c, 2, thickness, thickness);
	}
	public DoubleBorder(Color c, int thickness, int gap)
	{
		InitLevels(c, 2, thickness, gap);
	}
}

internal class PenBorder : BorderBase
{
	protected Pen pen;

	protected PenBorder()
	{
	}

	public PenBorder(Pen p)
	{
		SetPen(p);
	}

	/// <summary>
	/// Margins take the pen width cut to an integer on all sides, so a 2.5 width reserves 2.
	/// </summary>
	protected void SetPen(Pen p)
	{
		pen = p;
		int w = (int)pen.Width;
		margins = new Printing.Margins(w, w, w, w);
	}

	public override bool HasBrush()
	{
		return false; // no background
	}

	/// <summary>
	/// The pen is centred on the outline, so the rectangle is inflated inward by half its width.
	/// For width 3 and rc (0,0,20,10): pos 1 gives (1,1,18,8); odd, so 17x7.
	/// </summary>
	public override void Draw(Graphics g, Rectangle rc)
	{
		bool	BUGFIX_ODD = ((margins.Left % 2) != 0);	// drawrectangle+drawline => 1 pixel oversized!
		int pos = margins.Left / 2;
		rc.Inflate(-pos, -pos);
		// adjust for drawrectangle bug, see above
		if (BUGFIX_ODD)
		{
			rc.Height--;
			rc.Width--;
		}
		if ((rc.Width <= 0) || (rc.Height <= 0))
		{
			return;
		}
		g.DrawRectangle(pen, rc);
	}
}

internal class DottedBorder : PenBorder
{
	public DottedBorder(Color color, int width)
	{
		Pen pen = new Pen(color, width);
		pen.DashStyle = DashStyle.Dot;
		SetPen(pen);
	}
	public DottedBorder(Color color, int width, DashStyle style)
	{
		Pen pen = new Pen(color, width);
		pen.DashStyle = style;
		SetPen(pen);
	}

}

internal class BevelSide : BorderBase
{
	public BevelSide(Color color, int thickness)
		: base(color, thickness)
	{
	}
	public BevelSide(Color color, int left, int right, int top, int bottom)
		: base(color, left, right, top, bottom)
	{
	}
	/// <summary>
	/// Uses the same clamping as BorderBase.Draw, but each side becomes a four-point polygon whose
	/// inner corners step in by the neighbouring margins (or its own thickness when that neighbour
	/// is 0), so adjacent sides meet on a diagonal. Left 3 only, rc (0,0,20,10):
	/// (0,0),(3,3),(3,7),(0,10).
	/// </summary>
	public override void Draw(Graphics g, Rectangle rc)
	{
		int cx = rc.Width;
		int cy = rc.Height;
		if ((brush == null) || (cx <= 0) || (cy <= 0))
		{
			return;
		}
		Printing.Margins margin = GetMargins();
		if (margin.Left > cx)
		{
			margin.Left = cx;
		}
		if (margin.Right > cx)
		{
			margin.Right = cx;
		}
		if (margin.Top > cy)
		{
			margin.Top = cy;
		}
		if (margin.Bottom > cy)
		{
			margin.Bottom = cy;
		}
		Point[] p = new Point[4];
		int cp;
		if (margin.Left > 0)
		{
			cp = margin.Left;
			p[0].X = rc.Left;
			p[0].Y = rc.Top;
			p[1].X = p[0].X + cp;
			p[1].Y = p[0].Y + ((margin.Top > 0) ? margin.Top : cp);
			p[2].X = p[1].X;
			p[2].Y = rc.Bottom - ((margin.Bottom > 0) ? margin.Bottom : cp);
			p[3].X = p[0].X;
			p[3].Y = rc.Bottom;
			g.FillPolygon(brush, p);
		}
		if (margin.Top > 0)
		{
			cp = margin.Top;
			p[0].X = rc.Left;
			p[0].Y = rc.Top;
			p[1].X = p[0].X + ((margin.Left > 0) ? margin.Left : cp);
			p[1].Y = p[0].Y + cp;
			p[2].X = rc.Right - ((margin.Right > 0) ? margin.Right : cp);
			p[2].Y = p[1].Y;
			p[3].X = rc.Right;
			p[3].Y = p[0].Y;
			g.FillPolygon(brush, p);
		}
		if (margin.Right > 0)
		{
			cp = margin.Right;
			p[0].X = rc.Right;
			p[0].Y = rc.Top;
			p[1].X = p[0].X - cp;
			p[1].Y = p[0].Y + ((margin.Top > 0) ? margin.Top : cp);
			p[2].X = p[1].X;
			p[2].Y = rc.Bottom - ((margin.Bottom > 0) ? margin.Bottom : cp);
			p[3].X = p[0].X;
			p[3].Y = rc.Bottom;
			g.FillPolygon(brush, p);
		}
		if (margin.Bottom > 0)
		{
			cp = margin.Bottom;
			p[0].X = rc.Left;
			p[0].Y = rc.Bottom;
			p[1].X = p[0].X + ((margin.Left > 0) ? margin.Left : cp);
			p[1].Y = p[0].Y - cp;
			p[2].X = rc.Right - ((margin.Right > 0) ? margin.Right : cp);
			p[2].Y = p[1].Y;
			p[3].X = rc.Right;
			p[3].Y = p[0].Y;
			g.FillPolygon(brush, p);
		}
	}
}

internal class RaisedBevelBorder : CompositeBorder
{
    /// <summary>
    /// This constructor leaves first and second null, so SetColor and Draw need them to be assigned
    /// afterwards.
    /// </summary>
    public RaisedBevelBorder()
    {
        borderType = BorderTypeEnum.RaisedBevel;
    }

    public RaisedBevelBorder(Color color, int left, int right, int top, int bottom)
        : base()
    {
        // The brush keeps the base color so GetColor returns it, while the sides paint in derived
        // shades.
        brush = new SolidBrush(color);

        // set up colors
        Color colorLight;
        Color colorShadow;
        GetBevelColors(color, out colorLight, out colorShadow);
        first = new BevelSide(colorShadow, 0, right, 0, bottom);
        second = new BevelSide(colorLight, left, 0, top, 0);
        borderType = BorderTypeEnum.RaisedBevel;
    }
    public RaisedBevelBorder(Color color, int normal)
        : base()
    {
        brush = new SolidBrush(color);

        // set up colors
        Color colorLight;
        Color colorShadow;
        GetBevelColors(color, out colorLight, out colorShadow);
        first = new BevelSide(colorShadow, 0, normal, 0, normal);
        second = new BevelSide(colorLight, normal, 0, normal, 0);
        borderType = BorderTypeEnum.RaisedBevel;
    }

    internal override void SetColor(Color c)
    {
        base.SetColor(c);

        Color light;
        Color shadow;
        GetBevelColors(c, out light, out shadow);
        first.SetColor(shadow);
        second.SetColor(light);
    }
    private int LimitColorElement(int c)
    {
        if (c < 0)
        {
            return 0;
        }
        if (c > 255)
        {
            return 255;
        }
        return c;
    }
    private Color ModifyRGB(Color c, int delta)
    {
        return Color.FromArgb(c.A, LimitColorElement(c.R + delta), LimitColorElement(c.G + delta), LimitColorElement(c.B + delta));
    }
    /// <summary>
    /// Shifts each channel by 96 and clamps it to 0..255, keeping alpha. Base (200,100,50) gives
    /// light (255,196,146) and shadow (104,4,0); an empty color falls back to system colors.
    /// </summary>
    protected void GetBevelColors(Color @base, out Color light, out Color shadow)
    {
        const int delta = 96;
        light = @base == Color.Empty ? SystemColors.ControlLightLight : ModifyRGB(@base, delta);
        shadow = @base == Color.Empty ? SystemColors.ControlDark : ModifyRGB(@base, -delta);
    }

    /// <summary>
    /// Both sides are drawn on the full rectangle without insetting, since each BevelSide reaches
    /// the outer edge and the parts cover opposite sides (right/bottom against left/top).
    /// </summary>
    public override void Draw(Graphics g, Rectangle rc)
    {
        first.Draw(g, rc);
        second.Draw(g, rc);
    }

}

/// <summary>
/// Runs the parameterless base constructor, whose RaisedBevel type is overwritten here; light goes
/// right and bottom, shadow left and top.
/// </summary>
internal class InsetBevelBorder : RaisedBevelBorder
{
    public InsetBevelBorder(Color color, int left, int right, int top, int bottom)
    {
        brush = new SolidBrush(color);

        // set up colors
        Color colorLight;
        Color colorShadow;
        GetBevelColors(color, out colorLight, out colorShadow);
        first = new BevelSide(colorLight, 0, right, 0, bottom);
        second = new BevelSide(colorShadow, left, 0, top, 0);
		borderType = BorderTypeEnum.InsetBevel;
    }
    public InsetBevelBorder(Color color, int normal)
    {
        brush = new SolidBrush(color);

		// set up colors
        Color colorLight;
        Color colorShadow;
        GetBevelColors(color, out colorLight, out colorShadow);
        first = new BevelSide(colorLight, 0, normal, 0, normal);
        second = new BevelSide(colorShadow, normal, 0, normal, 0);
		borderType = BorderTypeEnum.InsetBevel;
    }
    /// <summary>
    /// The base call first colors the parts the raised way; the lines after it must run last to
    /// swap them back.
    /// </summary>
    internal override void SetColor(Color c)
    {
        base.SetColor(c);

        Color light;
        Color shadow;
        GetBevelColors(c, out light, out shadow);
        first.SetColor(light);
        second.SetColor(shadow);
    }
}
#pragma warning restore 1591
