/*
 * Composite whose children are drawn one inside the other rather than on top of each other. First
 * is forced to inset and drawn in the full bounds, and Second is drawn in the rectangle that
 * First.GetPaddedRectangle returns. Adding a child wraps it in another MultiBorder, so a chain of
 * lines and EmptyBorder gaps nests inward level by level.
 */
using System;
using System.Drawing;
internal class MultiBorder : CompositeBorder
{
	protected MultiBorder()
	{
	}
	public MultiBorder(System.Drawing.Color color, int levels, int width)
	{
		this.SetupLevels(color, levels, width, width);
	}
	public MultiBorder(System.Drawing.Color color, int levels, int width, int gap)
	{
		this.SetupLevels(color, levels, width, gap);
	}
	public MultiBorder(System.Drawing.Color color, int[] widths)
	{
		if (widths.Length < 3)
		{
			throw new System.ArgumentException(Localizer.GetString("BorderMulti needs an array with at least three values."));
		}
		this.First = new Border2(color, widths[0]);
		for (int index = 1; index < widths.Length - 1; index += 2)
		{
			this.AddSecond(new EmptyBorder(widths[index]));
			this.AddSecond(new Border2(color, widths[index + 1]));
		}
	}
	protected void SetupLevels(System.Drawing.Color color, int levels, int width, int gap)
	{
		if (levels < 2)
		{
			throw new System.ArgumentException(Localizer.GetString("BorderMulti needs at least two levels"));
		}
		this.First = new Border2(color, width);
		// Adds levels-1 gap and line pairs after the first line, so 3 levels gives line, gap,
		// line, gap, line.
		while (levels > 1)
		{
			this.AddSecond(new EmptyBorder(gap));
			this.AddSecond(new Border2(color, width));
			levels--;
		}
	}
	public MultiBorder(Border2 first, Border2 second)
	{
		this.First = first;
		this.Second = second;
	}
	public override void AddFirst(Border2 border)
	{
		if (this.First == null)
		{
			this.First = border;
			return;
		}
		this.First = new MultiBorder(border, this.First);
	}
	public override void AddSecond(Border2 border)
	{
		if (this.Second == null)
		{
			this.Second = border;
			return;
		}
		this.Second = new MultiBorder(this.Second, border);
	}
	public override System.Drawing.Color GradientEnd
	{
		get
		{
			return this.First.GradientEnd;
		}
		set
		{
			// Pushes the color into both children and, through nested MultiBorders, into their
			// children too, gap borders included. The getter reports only First's color.
			this.BackColor = value;
			this.First.GradientEnd = value;
			this.Second.GradientEnd = value;
		}
	}
	public override void Draw(System.Drawing.Graphics graphics, System.Drawing.Rectangle bounds)
	{
		this.SyncStyle();
		this.First.Inset = true;
		this.First.Draw(graphics, bounds);
		bounds = this.First.GetPaddedRectangle(bounds);
		this.Second.Draw(graphics, bounds);
	}
}
