/*
 * Two-tone bevel border. GetBevelColors derives a lighter shade for First and a darker shade for
 * Second from one base color. Setting GradientEnd recomputes both shades, so the bevel follows the
 * base color.
 */
using System.Drawing;
internal class InsetBevelBorder : CompositeBorder
{
	private void Setup(System.Drawing.Color color, int width)
	{
		System.Drawing.Color light;
		System.Drawing.Color dark;
		this.GetBevelColors(color, out light, out dark);
		this.BackColor = color;
		this.DrawAsRectangles = true;
		this.First = new Border2(light, 0, 1, 0, 1);
		this.Second = new Border2(dark, 1, 0, 1, 0);
		// Must come after both children exist, because the composite Scale setter writes the width
		// into each of them.
		base.Scale = width;
		this.Style = C1.Util.Styles.Borders.BorderStyleEnum.InsetBevel;
	}
	public InsetBevelBorder()
	{
		this.Setup(System.Drawing.Color.Empty, 1);
	}
	public InsetBevelBorder(int width)
	{
		this.Setup(System.Drawing.Color.Empty, width);
	}
	public InsetBevelBorder(System.Drawing.Color color, int width)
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
			this.First.GradientEnd = light;
			this.Second.GradientEnd = dark;
			this.BackColor = value;
		}
	}
}
