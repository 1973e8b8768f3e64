/*
 * Nests two bevels through MultiBorder.Draw: a raised bevel on the outside, and an inset bevel
 * inside the area the raised one leaves. The color constructor also records the color as
 * BackColor.
 */
using System.Drawing;
internal class FilletBorder : MultiBorder
{
	public FilletBorder()
	{
		this.First = new RaisedBevelBorder();
		this.Second = new InsetBevelBorder();
		this.Style = C1.Util.Styles.Borders.BorderStyleEnum.Fillet;
	}
	public FilletBorder(System.Drawing.Color color, int width)
	{
		this.BackColor = color;
		this.First = new RaisedBevelBorder(color, width);
		this.Second = new InsetBevelBorder(color, width);
		this.Style = C1.Util.Styles.Borders.BorderStyleEnum.Fillet;
	}
}
