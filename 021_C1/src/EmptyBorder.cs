/// <summary>
/// Border that reserves per-side insets and carries a color, which GradientEnd reads and writes.
/// Passing an empty color keeps the black default. The uniform-width constructors also store the
/// width in ScaleFactor, but the four-side constructor does not.
/// </summary>
internal class EmptyBorder : Border2
{
	private System.Drawing.Color color = System.Drawing.Color.Black;
	private void Setup(System.Drawing.Color color, int left, int right, int top, int bottom)
	{
		if (!color.IsEmpty)
		{
			this.color = color;
		}
		this.Insets = new System.Drawing.Printing.Margins(left, right, top, bottom);
		this.Style = C1.Util.Styles.Borders.BorderStyleEnum.Empty;
	}
	public EmptyBorder(int width)
	{
		this.Setup(System.Drawing.Color.Empty, width, width, width, width);
		this.ScaleFactor = width;
	}
	public EmptyBorder(int left, int right, int top, int bottom)
	{
		this.Setup(System.Drawing.Color.Empty, left, right, top, bottom);
	}
	public EmptyBorder(System.Drawing.Color color, int width)
	{
		this.Setup(color, width, width, width, width);
		this.ScaleFactor = width;
	}
	public override System.Drawing.Color GradientEnd
	{
		get
		{
			return this.color;
		}
		set
		{
			this.color = value;
		}
	}
}
