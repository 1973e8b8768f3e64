/*
 * Joins two child borders, First and Second, into one border that draws both over the same
 * rectangle. Just before each Draw, SyncStyle copies the inset flag and the four corner radii onto
 * both children, and sets each child's gradient start from the other child's gradient end. Margins
 * are summed across the children, and width is read from First but written to both. Adding a
 * border wraps the existing child in a new composite, so chains grow into a tree.
 */
using System.Drawing;
using System.Drawing.Printing;
internal class CompositeBorder : Border2
{
	protected internal Border2 First;
	protected internal Border2 Second;
	protected internal System.Drawing.Color BackColor = System.Drawing.SystemColors.Control;
	private int Clamp(int value)
	{
		if (value < 0)
		{
			return 0;
		}
		if (value > 255)
		{
			return 255;
		}
		return value;
	}
	/// <summary>
	/// Adds delta to R, G and B, clamps each to 0–255 and keeps alpha. For example, (200,100,20)
	/// shifted by 96 gives (255,196,116), and shifted by -96 gives (104,4,0).
	/// </summary>
	private System.Drawing.Color Shift(System.Drawing.Color color, int delta)
	{
		return System.Drawing.Color.FromArgb((int)color.A, this.Clamp(color.R + delta), this.Clamp(color.G + delta), this.Clamp(color.B + delta));
	}
	public void GetBevelColors(System.Drawing.Color color, out System.Drawing.Color light, out System.Drawing.Color dark)
	{
		// An empty color means no base color was given, so the system light and dark control
		// colors are used instead.
		if (color.IsEmpty)
		{
			light = System.Drawing.SystemColors.ControlLightLight;
		}
		else
		{
			light = this.Shift(color, 96);
		}
		if (color.IsEmpty)
		{
			dark = System.Drawing.SystemColors.ControlDark;
			return;
		}
		dark = this.Shift(color, -96);
	}
	protected CompositeBorder()
	{
	}
	public override void Dispose()
	{
		this.First.Dispose();
		this.Second.Dispose();
	}
	public CompositeBorder(Border2 first, Border2 second)
	{
		this.First = first;
		this.Second = second;
	}
	public virtual void AddFirst(Border2 border)
	{
		if (this.First == null)
		{
			this.First = border;
			return;
		}
		// The new border becomes the front child of a new composite that holds the old First, so
		// the latest added border always comes first.
		this.First = new CompositeBorder(border, this.First);
	}
	public virtual void AddSecond(Border2 border)
	{
		if (this.Second == null)
		{
			this.Second = border;
			return;
		}
		// The old Second stays in front and the new border is appended after it.
		this.Second = new CompositeBorder(this.Second, border);
	}
	public override bool HasBrush()
	{
		return this.First.HasBrush() && this.Second.HasBrush();
	}
	public override System.Drawing.Printing.Margins GetMargins()
	{
		System.Drawing.Printing.Margins firstMargins = this.First.GetMargins();
		System.Drawing.Printing.Margins secondMargins = this.Second.GetMargins();
		// Each side is the sum of both children's sides; for example, left margins of 1 and 2 give
		// a left margin of 3.
		return new System.Drawing.Printing.Margins(firstMargins.Left + secondMargins.Left, firstMargins.Right + secondMargins.Right, firstMargins.Top + secondMargins.Top, firstMargins.Bottom + secondMargins.Bottom);
	}
	public override System.Drawing.Color GradientEnd
	{
		get
		{
			return this.BackColor;
		}
		set
		{
			this.BackColor = value;
		}
	}
	public override int Scale
	{
		get
		{
			return this.First.Scale;
		}
		set
		{
			this.First.Scale = value;
			this.Second.Scale = value;
		}
	}
	public override void Draw(System.Drawing.Graphics graphics, System.Drawing.Rectangle bounds)
	{
		this.SyncStyle();
		this.First.Draw(graphics, bounds);
		this.Second.Draw(graphics, bounds);
	}
	internal void SyncStyle()
	{
		this.First.Inset = this.Inset;
		this.Second.Inset = this.Inset;
		this.First.TopLeftRadius = this.TopLeftRadius;
		this.Second.TopLeftRadius = this.TopLeftRadius;
		this.First.TopRightRadius = this.TopRightRadius;
		this.Second.TopRightRadius = this.TopRightRadius;
		this.First.BottomRightRadius = this.BottomRightRadius;
		this.Second.BottomRightRadius = this.BottomRightRadius;
		this.First.BottomLeftRadius = this.BottomLeftRadius;
		this.Second.BottomLeftRadius = this.BottomLeftRadius;
		this.First.GradientStart = this.Second.GradientEnd;
		this.Second.GradientStart = this.First.GradientEnd;
	}
}
