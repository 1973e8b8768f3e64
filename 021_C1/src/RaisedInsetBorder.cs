/// <summary>
/// Two-line border in fixed system colors: the raised flag decides whether the dark or the light
/// line goes to First. The passed color is kept only as BackColor, which GradientEnd reads and
/// writes without touching the lines. The border keeps its own scale field, which Scale returns,
/// and the Scale setter turns zero or negative values into 1 before passing them to both children.
/// </summary>
internal class RaisedInsetBorder : CompositeBorder
{
	private int scale = 1;
	internal void Setup(System.Drawing.Color color, int width, bool raised)
	{
		System.Drawing.Color light = System.Drawing.SystemColors.ControlLightLight;
		System.Drawing.Color dark = System.Drawing.SystemColors.ControlDarkDark;
		this.BackColor = color;
		this.DrawAsRectangles = false;
		if (raised)
		{
			this.First = new Border2(dark, 0, 1, 0, 1);
			this.Second = new Border2(light, 1, 0, 1, 0);
			this.Style = C1.Util.Styles.Borders.BorderStyleEnum.Raised;
		}
		else
		{
			this.Second = new Border2(dark, 1, 0, 1, 0);
			this.First = new Border2(light, 0, 1, 0, 1);
			this.Style = C1.Util.Styles.Borders.BorderStyleEnum.Inset;
		}
		// Setup stores the width as given, without the Scale setter's clamp, so a width of 0 stays
		// 0.
		base.Scale = width;
		this.scale = width;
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
			return this.scale;
		}
		set
		{
			if (value <= 0)
			{
				value = 1;
			}
			this.scale = value;
			base.Scale = value;
		}
	}
}
