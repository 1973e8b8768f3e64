/*
 * Defines border kinds built on Border2. They include a blank spacer border, composites that stack
 * two part borders, bevels whose parts are lighter and darker shades, multi-line borders that
 * alternate lines with blank gaps, and a border stroked with its own pen. A composite's margins
 * are the per-side sums of its parts' margins. Before drawing, a composite copies its inset flag
 * and corner radii into its parts and gives each part the other's color as StartColor. Multi-line
 * borders draw their second part inside the rectangle left by the first part, while plain
 * composites draw both parts in the same rectangle.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Drawing.Drawing2D;
using System.Text;
using System.Xml.Serialization;

using C1.Util.Styles.Borders;

/// <summary>
/// Border with style Empty that still reports side widths through BorderWidths; its color is only
/// stored and returned.
/// </summary>
internal class EmptyBorder : Border2
{
	private Color color = Color.Black;
        
	private void Init(Color color, int left, int right, int top, int bottom)
	{
		// Color.Empty keeps the default Black, so the constructors that take no color always
		// report Black.
		if (!color.IsEmpty)	this.color = color;
		BorderWidths = new Margins(left,right,top,bottom);
		BorderStyle = BorderStyleEnum.Empty;
	}
        
	public EmptyBorder(int all)
	{
		this.Init(Color.Empty, all,all,all,all);
		// Only the uniform-width constructors set BorderWidth; the per-side constructor sets
		// BorderWidths alone.
		this.BorderWidth = all;
	}

	public EmptyBorder(int left, int right, int top, int bottom)
	{
		this.Init(Color.Empty, left,right,top,bottom);
	}

	public EmptyBorder(Color color, int all)
	{
		this.Init(color, all,all,all,all);
		this.BorderWidth = all;
	}

	public override Color Color
	{
		get { return color; }
		set { color = value; }
	}
}

/// <summary>
/// Holds two part borders, first and second, that are drawn one after the other; adding more parts
/// nests further composites inside these fields.
/// </summary>
internal class CompositeBorder : Border2
{
	protected internal Border2 first;
	protected internal Border2 second;
	protected internal Color color = SystemColors.Control;

	protected CompositeBorder()
	{}
	private int GetColorRange(int val)
	{
		// Clamps a channel to 0..255 after a brightness shift, e.g. 200 + 96 = 296 becomes 255 and
		// 50 - 96 = -46 becomes 0.
		if (val < 0) return 0;
		if (val > 255) return 255;
		return val;
	}

	private Color GetColorValue(Color in_color, int effect)
	{
		return Color.FromArgb(in_color.A,
			GetColorRange(in_color.R + effect),
			GetColorRange(in_color.G + effect),
			GetColorRange(in_color.B + effect));
	}
        
	/// <summary>
	/// An empty color uses system highlight and shadow colors; otherwise each channel is shifted by
	/// +96 and -96, so (100,150,200) gives (196,246,255) and (4,54,104).
	/// </summary>
	public void GetBevelColors(Color in_color, out Color color1, out Color color2)
	{
		if (in_color.IsEmpty)
			color1 = SystemColors.ControlLightLight;
		else
			color1 = GetColorValue(in_color, 96);
            
		if (in_color.IsEmpty)
			color2 = SystemColors.ControlDark;
		else
			color2 = GetColorValue(in_color, -96);
	}

	public override void Dispose()
	{
		// Both parts must be set by then; the protected constructor leaves them null until a
		// subclass fills them.
		this.first.Dispose();
		this.second.Dispose();
	}

	public CompositeBorder(Border2 top, Border2 bottom)
	{
		this.first = top;
		this.second = bottom;
	}

	/// <summary>
	/// The new border is wrapped ahead of the existing first part, so the most recently added
	/// border comes first.
	/// </summary>
	public virtual void AddFirst(Border2 b)
	{
		if (this.first == null)
			this.first = b;
		else
			this.first = new CompositeBorder(b, this.first);
	}

	/// <summary>
	/// The new border is wrapped after the existing second part, so second-side parts keep the
	/// order in which they were added.
	/// </summary>
	public virtual void AddSecond(Border2 b)
	{
		if (this.second == null)
			this.second = b;
		else
			this.second = new CompositeBorder(this.second, b);
	}
        
	/// <summary>
	/// True only when both parts report a brush.
	/// </summary>
	public override bool HasBrush()
	{
		return first.HasBrush() && second.HasBrush();
	}

	/// <summary>
	/// Sums side by side; e.g. parts with (0,1,0,1) and (1,0,1,0) give (1,1,1,1).
	/// </summary>
	public override Margins GetMargins()
	{
		Margins marginsTop = first.GetMargins();
		Margins marginsBottom = second.GetMargins();
		return new Margins(
			marginsTop.Left   + marginsBottom.Left,
			marginsTop.Right  + marginsBottom.Right, 
			marginsTop.Top    + marginsBottom.Top,
			marginsTop.Bottom + marginsBottom.Bottom
			);
	}

	public override Color Color
	{
		get { return color; }
		set { color = value; }
	}

	/// <summary>
	/// Reads the first part only, but setting the value writes it to both parts.
	/// </summary>
	public override int Width
	{
		get { return first.Width; }
		set
		{ 
			first.Width = value;
			second.Width = value;
		}
	}

	public override void Draw(Graphics g, Rectangle one)
	{
		// Settings are copied on every draw, so changes made to the composite after construction
		// reach the parts.
		this.PropagateSettings();
		first.Draw(g, one);	// draw the first part
		second.Draw(g, one);	// then the second part
	}

	internal void PropagateSettings()
	{
		first.IsInset = IsInset;
		second.IsInset = IsInset; 

		first.TopLeftRadiusValue = TopLeftRadiusValue;
		second.TopLeftRadiusValue = TopLeftRadiusValue; 

		first.TopRightRadiusValue = TopRightRadiusValue;
		second.TopRightRadiusValue = TopRightRadiusValue; 

		first.BottomRightRadiusValue = BottomRightRadiusValue;
		second.BottomRightRadiusValue = BottomRightRadiusValue; 

		first.BottomLeftRadiusValue = BottomLeftRadiusValue;
		second.BottomLeftRadiusValue = BottomLeftRadiusValue; 

		// StartColor is cross-assigned, so each part receives its partner's color.
		first.StartColor = second.Color;
		second.StartColor = first.Color;
	}
}

/// <summary>
/// A border, for which there is a shadow, both inner and outer
/// </summary>
internal class BevelBorder : CompositeBorder
{
	/// <summary>
	/// Raised puts the dark color on first with widths (0,1,0,1) and the light color on second with
	/// (1,0,1,0); inset swaps the colors. The part colors come from system colors, and the color
	/// argument is only stored.
	/// </summary>
	internal void ApplyBevel(Color color, int thickness, bool raised)
	{
		// the two colors to be used.
		Color color1 = SystemColors.ControlLightLight;
		Color color2 = SystemColors.ControlDarkDark;
            
		// set various properties
		this.color = color;
            
		this.JoinCorners = false;
            
		if (raised)
		{
			this.first = new Border2(color2, 0,1,0,1);
			this.second = new Border2(color1, 1,0,1,0);
			this.BorderStyle = BorderStyleEnum.Raised;
		}
		else
		{
			this.second = new Border2(color2, 1,0,1,0);
			this.first = new Border2(color1, 0,1,0,1);
			this.BorderStyle = BorderStyleEnum.Inset;
		}
		// base.Width sets both parts, and the thickness field is what this class's Width getter
		// returns.
		base.Width = thickness;
		this.thickness = thickness;
	}

	public override Color Color
	{
		get { return this.color; }
		set { this.color = value; }
	}

	public override int Width
	{
		get { return this.thickness; }
		set
		{ 
			// Zero or negative widths become 1.
			if (value <= 0) value = 1;
			this.thickness = value;
			base.Width = value; 
		}
	}

	private int thickness = 1;

	public BevelBorder()
	{}
}

/// <summary>
/// A raised border using BevelBorder.
/// </summary>
internal class RaisedBorder : BevelBorder
{
	public RaisedBorder()
	{
		this.ApplyBevel(Color.Empty, 1, /*raised*/ true);
	}
	public RaisedBorder(Color color, int thickness)
	{
		this.ApplyBevel(color, thickness, /*raised*/ true);
	}
}
/// <summary>
/// An inset border using the BevelBorder
/// </summary>
internal class InsetBorder : BevelBorder
{
	public InsetBorder()
	{
		this.ApplyBevel(Color.Empty, 1, /*raised*/ false);
	}
	public InsetBorder(Color color, int thickness)
	{
		this.ApplyBevel(color, thickness, /*raised*/ false);
	}
}
/// <summary>
/// Raised border.
/// </summary>
internal class RaisedBevelBorder : CompositeBorder
{
	/// <summary>
	/// Unlike BevelBorder, the part colors come from GetBevelColors, so a given color is brightened
	/// and darkened; the dark shade goes on first (0,1,0,1) and the light shade on second
	/// (1,0,1,0).
	/// </summary>
	private void Init(Color color, int thickness)
	{
		// get the two colors
		Color color1, color2;
		this.GetBevelColors(color, out color1, out color2);
            
		// set various properties
		this.color = color;
		this.JoinCorners = true;
            
		// create the two borders.
		this.first = new Border2(color2, 0,1,0,1);
		this.second = new Border2(color1, 1,0,1,0);
            
		base.Width = thickness;
		this.BorderStyle = BorderStyleEnum.RaisedBevel;
	}
	/// <summary>
	/// Setting the color recomputes both shades and reapplies them in the same dark-first order
	/// Init used.
	/// </summary>
	public override Color Color
	{
		get { return this.color; }
		set
		{
			Color color1, color2;
			this.GetBevelColors(value, out color1, out color2);
            
			this.first.Color = color2;
			this.second.Color = color1;
                    
			this.color = value;
		}
	}
        
	public RaisedBevelBorder()
	{
		this.Init(Color.Empty, 1);
	}
	public RaisedBevelBorder(int thickness)
	{
		this.Init(Color.Empty, thickness);
	}
	public RaisedBevelBorder(Color color, int thickness)
	{
		this.Init(color, thickness);
	}
}

/// <summary>
/// Lowered border
/// </summary>
internal class InsetBevelBorder : CompositeBorder
{
	/// <summary>
	/// Mirrors RaisedBevelBorder with the shades swapped: the light shade goes on first and the
	/// dark shade on second.
	/// </summary>
	private void Init(Color color, int thickness)
	{
		// get the two colors
		Color color1, color2;
		this.GetBevelColors(color, out color1, out color2);
            
		// set various properties
		this.color = color;
		this.JoinCorners = true;
            
		// create the two borders.
		this.first = new Border2(color1, 0,1,0,1);
		this.second = new Border2(color2, 1,0,1,0);
		base.Width = thickness;
		this.BorderStyle = BorderStyleEnum.InsetBevel;
	}

	public InsetBevelBorder()
	{
		this.Init(Color.Empty, 1);
	}
	public InsetBevelBorder(int thickness)
	{
		this.Init(Color.Empty, thickness);
	}
	public InsetBevelBorder(Color color, int thickness)
	{
		this.Init(color, thickness);
	}

	public override Color Color
	{
		get { return this.color; }
		set
		{
			Color color1, color2;
			this.GetBevelColors(value, out color1, out color2);
            
			this.first.Color = color1;
			this.second.Color = color2;
                    
			this.color = value;
		}
	}
}

/// <summary>
/// Multiple borders constructed so as to construct certain widely used styles.
/// </summary>
internal class MultiBorder : CompositeBorder
{
	protected MultiBorder()
	{}
	public MultiBorder(Color color, int levels, int thickness)
	{
		this.Build(color, levels, thickness, thickness);
	}

	public MultiBorder(Color color, int levels, int thickness, int thicknessBet)
	{
		this.Build(color, levels, thickness, thicknessBet);
	}

	public MultiBorder(Color color, int[] thicknesses)
	{
		if (thicknesses.Length < 3)
			throw new System.ArgumentException(Localizer.GetString("BorderMulti needs an array with at least three values."));
		this.first = new Border2(color, thicknesses[0]);
		for (int i=1; i<thicknesses.Length-1; i+=2)
		{
			this.AddSecond(new EmptyBorder(thicknesses[i]));
			this.AddSecond(new Border2(color, thicknesses[i+1]));
		}
	}
	/// <summary>
	/// Produces the requested number of lines with one fewer gaps; e.g. levels 3 gives line, gap,
	/// line, gap, line.
	/// </summary>
	protected void Build(Color color, int levels, int thickness, int thicknessBet)
	{
		if (levels < 2)
			throw new System.ArgumentException(Localizer.GetString("BorderMulti needs at least two levels"));
		this.first = new Border2(color, thickness);
		for (; levels>1; --levels)
		{
			this.AddSecond(new EmptyBorder(thicknessBet));
			this.AddSecond(new Border2(color, thickness));
		}
	}

	public MultiBorder(Border2 top, Border2 bottom)
	{
		this.first = top;
		this.second = bottom;
	}

	/// <summary>
	/// Nested nodes are MultiBorder rather than CompositeBorder, so every level of a chain uses the
	/// padded drawing below.
	/// </summary>
	public override void AddFirst(Border2 b)
	{
		if (this.first == null)
			this.first = b;
		else
			this.first = new MultiBorder(b, this.first);
	}
	public override void AddSecond(Border2 b)
	{
		if (this.second == null)
			this.second = b;
		else
			this.second = new MultiBorder(this.second, b);
	}
        
	public override Color Color
	{
		// Reads the first part's color, while setting pushes the value to both parts and to the
		// stored field.
		get { return this.first.Color; }
		set {
			this.color = value;
			this.first.Color = value;
			this.second.Color = value;
		}
	}
	public override void Draw(Graphics g, Rectangle one)
	{
		this.PropagateSettings();
		// The first part is forced to inset even after PropagateSettings copied the composite's
		// flag into it.
		this.first.IsInset = true;
		first.Draw(g, one);	// draw the first part
		// The second part is drawn in the rectangle that GetPaddedRectangle derives from the first
		// part, so parts nest inward instead of overlapping.
		one = this.first.GetPaddedRectangle(one);
		second.Draw(g, one);	// then the second part
	}
}

/// <summary>
/// Border of two levels, the first inset
/// </summary>
internal class GrooveBorder : MultiBorder
{
	/// <summary>
	/// Inset bevel outside, raised bevel inside; FilletBorder uses the reverse order.
	/// </summary>
	public GrooveBorder()
	{
		this.first = new InsetBevelBorder();
		this.second = new RaisedBevelBorder();
		BorderStyle = BorderStyleEnum.Groove;
	}
	public GrooveBorder(Color color, int thickness)
	{
		this.first = new InsetBevelBorder(color, thickness);
		this.second = new RaisedBevelBorder(color, thickness);
		BorderStyle = BorderStyleEnum.Groove;
	}
}

/// <summary>
/// Border of two levels, the first raised
/// </summary>
internal class FilletBorder : MultiBorder
{
	public FilletBorder()
	{
		this.first = new RaisedBevelBorder();
		this.second = new InsetBevelBorder();
		BorderStyle = BorderStyleEnum.Fillet;
	}

	public FilletBorder(Color color, int thickness)
	{
		// FilletBorder stores the color, which GrooveBorder's constructor does not do; the Color
		// getter reads first's color in both cases.
		this.color = color;
		this.first = new RaisedBevelBorder(color, thickness);
		this.second = new InsetBevelBorder(color, thickness);
		BorderStyle = BorderStyleEnum.Fillet;
	}
}

/// <summary>
/// A border that draws a double line.
/// </summary>
internal class DoubleBorder : MultiBorder
{
	/// <summary>
	/// Two lines of equal thickness with one gap; the gap equals the line thickness unless
	/// thicknessBet is given.
	/// </summary>
	public DoubleBorder(Color color, int thickness)
	{
		this.Build(color, /*levels*/ 2, thickness, thickness);
		BorderStyle = BorderStyleEnum.Double;
	}
	public DoubleBorder(Color color, int thickness, int thicknessBet)
	{
		this.Build(color, /*levels*/ 2, thickness, thicknessBet);
		BorderStyle = BorderStyleEnum.Double;
	}
}

/// <summary>
/// Strokes the border with a pen that it owns; the old pen is disposed when replaced and when the
/// border is disposed.
/// </summary>
internal class PenBorder : Border2
{
	protected internal Pen pen;

	protected PenBorder()
	{}
	public PenBorder(Pen pen)
	{
		this.SetPen(pen);
	}

	public override void Dispose()
	{
		this.ReleasePen();
	}

	public void ReleasePen()
	{
		// do the base class
		base.Dispose();
		if (this.pen != null)
		{
			this.pen.Dispose();
			this.pen = null;
		}
	}

	protected void SetPen(Pen pen)
	{
		if (this.pen != null)
		{
			this.pen.Dispose();
		}
		this.pen = pen;
		// The pen width is truncated for the margins, e.g. a width of 2.7 gives 2 on every side.
		int thickness = (int)pen.Width;
		BorderWidths = new Margins(thickness,thickness,thickness,thickness);
	}

	public override bool HasBrush() { return(false); }

	public override int Width
	{
		get { return (int)pen.Width; }
		set
		{
			if (value <= 0) value = 1;			// must have something to draw
			int val = value;
			// The existing pen is changed in place, so a pen passed in from outside is modified
			// too.
			pen.Width = val;
			BorderWidths = new Margins(val,val,val,val);
		}
	}

	public override Color Color
	{
		get { return pen.Color; }
		set { pen.Color = value; }
	}

	public override void Draw(Graphics g, Rectangle bounds)
	{
		// do the round border on demand.
		if (HasRadius)
		{
			// The rounded outline is stroked with Inset alignment so the line stays inside the
			// path; the alignment is then reset so the rectangle case below is unaffected.
			GraphicsPath gp = this.CreateRoundedPath(bounds);
			gp.CloseFigure();
			// line needs to be inset
			pen.Alignment = System.Drawing.Drawing2D.PenAlignment.Inset;
			using (new Border2.SmoothingScope(g))
				g.DrawPath(pen, gp);
			pen.Alignment = System.Drawing.Drawing2D.PenAlignment.Center;
			gp.Dispose();
			return;
		}

		// rectangular border
		bool odd = BorderWidths.Left%2 != 0;
		int inside = this.Divide(BorderWidths.Left, 2);
		bounds.Inflate(-inside, -inside);
		if (odd)
		{
			--bounds.Height;
			--bounds.Width;
		}
		// Nothing is drawn when the width leaves no room inside the bounds.
		if (bounds.Width <= 0 || bounds.Height <= 0)
			return;	// no point drawing this.
		g.DrawRectangle(pen, bounds);
	}
}

internal class DashedBorder : PenBorder
{
	public DashedBorder(Color color, int thickness)
	{
		// Without a dash style argument the pen is dotted; both constructors mark the style
		// Dashed.
		Pen pen = new Pen(color, Convert.ToSingle(thickness));
            
		pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
		this.SetPen(pen);
		BorderStyle = BorderStyleEnum.Dashed;
	}

	public DashedBorder(Color color, int thickness, System.Drawing.Drawing2D.DashStyle dashStyle)
	{
		Pen pen = new Pen(color, Convert.ToSingle(thickness));

		pen.DashStyle = dashStyle;
		this.SetPen(pen);
		BorderStyle = BorderStyleEnum.Dashed;
	}
}
