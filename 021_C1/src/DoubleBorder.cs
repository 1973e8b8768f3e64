/*
 * Draws two lines of the given width separated by an empty gap. Without a gap argument the gap
 * equals the width, so width 3 gives a 3-pixel line, a 3-pixel gap and another 3-pixel line.
 */
using System;
using System.Drawing;
internal class DoubleBorder : MultiBorder
{
	public DoubleBorder(System.Drawing.Color color, int width)
	{
		this.SetupLevels(color, 2, width, width);
		this.Style = C1.Util.Styles.Borders.BorderStyleEnum.Double;
	}
	public DoubleBorder(System.Drawing.Color color, int width, int gap)
	{
		this.SetupLevels(color, 2, width, gap);
		this.Style = C1.Util.Styles.Borders.BorderStyleEnum.Double;
	}
}
