/*
 * Two-tone bevel border, the reverse of InsetBevelBorder: First takes the darker shade and Second
 * the lighter, both derived from one base color by GetBevelColors. Setting GradientEnd recomputes
 * both shades from the new color and stores that color as BackColor.
 */
using System.Drawing;
internal class RaisedBevelBorder : CompositeBorder
{
	private void Setup(System.Drawing.Color color, int width)
	{
		System.Drawing.Color light;
		System.Drawing.Color dark;
		this.GetBevelColors(color, out light, out dark);
		this.BackColor = color;
		this.DrawAsRectangles = true;
		this.First = new Border2(dark, 0, 1, 0, 1);
		this.Second = new Border2(light, 1, 0, 1, 0);
		// Must follow the child assignments, because the composite Scale setter writes the width
		// into both children.
		base.Scale = width;
		this.Style = C1.Util.Styles.Borders.BorderStyleEnum.RaisedBevel;
	}
	public RaisedBevelBorder()
	{
		this.Setup(System.Drawing.Color.Empty, 1);
	}
	public RaisedBevelBorder(int width)
	{
		this.Setup(System.Drawing.Color.Empty, width);
	}
	public RaisedBevelBorder(System.Drawing.Color color, int width)
	{
		this.Setup(color, width);
	}
	public override System.Drawing.Color GradientEnd
	{
		get
		{
			return this.BackColor;
		}
		set
		{
			System.Drawing.Color light;
			System.Drawing.Color dark;
			this.GetBevelColors(value, out light, out dark);
			this.First.GradientEnd = dark;
			this.Second.GradientEnd = light;
			this.BackColor = value;
		}
	}
}
