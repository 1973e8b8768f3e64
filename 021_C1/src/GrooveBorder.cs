/*
 * Reverse of the fillet: an inset bevel on the outside and a raised bevel inside it, nested by
 * MultiBorder.Draw.
 */
using System.Drawing;
internal class GrooveBorder : MultiBorder
{
	public GrooveBorder()
	{
		this.First = new InsetBevelBorder();
		this.Second = new RaisedBevelBorder();
		this.Style = C1.Util.Styles.Borders.BorderStyleEnum.Groove;
	}
	public GrooveBorder(System.Drawing.Color color, int width)
	{
		this.First = new InsetBevelBorder(color, width);
		this.Second = new RaisedBevelBorder(color, width);
		this.Style = C1.Util.Styles.Borders.BorderStyleEnum.Groove;
	}
}
