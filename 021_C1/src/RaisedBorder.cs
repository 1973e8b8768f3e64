/*
 * Raised form of RaisedInsetBorder: it calls Setup with raised set to true, and the parameterless
 * constructor uses width 1.
 */
using System.Drawing;
internal class RaisedBorder : RaisedInsetBorder
{
	public RaisedBorder()
	{
		this.Setup(System.Drawing.Color.Empty, 1, true);
	}
	public RaisedBorder(System.Drawing.Color color, int width)
	{
		this.Setup(color, width, true);
	}
}
