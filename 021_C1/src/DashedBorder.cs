/*
 * Pen-based border that strokes with a dashed pen. The two-argument constructor uses the Dot
 * pattern and the other accepts any DashStyle, but both report the Dashed style. SetPen turns the
 * pen width into the border's insets.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
internal class DashedBorder : PenBorder
{
	public DashedBorder(System.Drawing.Color color, int width)
	{
		System.Drawing.Pen dashPen = new System.Drawing.Pen(color, (float)width);
		dashPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
		this.SetPen(dashPen);
		this.Style = C1.Util.Styles.Borders.BorderStyleEnum.Dashed;
	}
	public DashedBorder(System.Drawing.Color color, int width, System.Drawing.Drawing2D.DashStyle dashStyle)
	{
		System.Drawing.Pen dashPen = new System.Drawing.Pen(color, (float)width);
		dashPen.DashStyle = dashStyle;
		this.SetPen(dashPen);
		this.Style = C1.Util.Styles.Borders.BorderStyleEnum.Dashed;
	}
}
