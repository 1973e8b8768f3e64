/*
 * Inset form of RaisedInsetBorder: it calls Setup with raised set to false, and the parameterless
 * constructor uses width 1.
 */
using System.Drawing;
internal class InsetBorder : RaisedInsetBorder
{
	public InsetBorder()
	{
		this.Setup(System.Drawing.Color.Empty, 1, false);
	}
	public InsetBorder(System.Drawing.Color color, int width)
	{
		this.Setup(color, width, false);
	}
}
