/*
 * Builds Border2 objects from a border style value. Create picks the concrete subclass for the
 * style and passes the color and width through to it. The two helpers call Create and then copy
 * four corner values onto the result: CreateFrom takes color, width and corners from an existing
 * border, and CreateWithMargins takes them all as arguments.
 */
using System;
using System.Drawing;
internal class BorderFactory
{
	public static Border2 Create(C1.Util.Styles.Borders.BorderStyleEnum style, System.Drawing.Color color, int width)
	{
		switch (style)
		{
		// NotSet and None both give a plain Border2 whose style is None, so an unset style ends up
		// as None.
		case C1.Util.Styles.Borders.BorderStyleEnum.NotSet:
		case C1.Util.Styles.Borders.BorderStyleEnum.None:
			return new Border2(C1.Util.Styles.Borders.BorderStyleEnum.None, color, width);
		case C1.Util.Styles.Borders.BorderStyleEnum.Empty:
			return new EmptyBorder(color, width);
		case C1.Util.Styles.Borders.BorderStyleEnum.Solid:
			return new Border2(color, width);
		case C1.Util.Styles.Borders.BorderStyleEnum.Raised:
			return new RaisedBorder(color, width);
		case C1.Util.Styles.Borders.BorderStyleEnum.Inset:
			return new InsetBorder(color, width);
		case C1.Util.Styles.Borders.BorderStyleEnum.RaisedBevel:
			return new RaisedBevelBorder(color, width);
		case C1.Util.Styles.Borders.BorderStyleEnum.InsetBevel:
			return new InsetBevelBorder(color, width);
		case C1.Util.Styles.Borders.BorderStyleEnum.Groove:
			return new GrooveBorder(color, width);
		case C1.Util.Styles.Borders.BorderStyleEnum.Fillet:
			return new FilletBorder(color, width);
		case C1.Util.Styles.Borders.BorderStyleEnum.Double:
			return new DoubleBorder(color, width);
		case C1.Util.Styles.Borders.BorderStyleEnum.Dashed:
			return new DashedBorder(color, width);
		case C1.Util.Styles.Borders.BorderStyleEnum.Opaque:
			return new Border2(C1.Util.Styles.Borders.BorderStyleEnum.Opaque, color, width);
		}
		// Any style without a case above falls back to a plain Border2 of the given color and
		// width, just as Solid does.
		return new Border2(color, width);
	}
	public static Border2 CreateFrom(C1.Util.Styles.Borders.BorderStyleEnum style, Border2 source)
	{
		// Color comes from the source's GradientEnd and width from its Scale, whichever override
		// the source has; a MultiBorder source, for example, reports its First child's color.
		Border2 border = BorderFactory.Create(style, source.GradientEnd, source.Scale);
		border.TopLeftCorner = source.TopLeftCorner;
		border.TopRightCorner = source.TopRightCorner;
		border.BottomRightCorner = source.BottomRightCorner;
		border.BottomLeftCorner = source.BottomLeftCorner;
		return border;
	}
	public static Border2 CreateWithMargins(C1.Util.Styles.Borders.BorderStyleEnum style, System.Drawing.Color color, int width, int topLeft, int topRight, int bottomRight, int bottomLeft)
	{
		Border2 border = BorderFactory.Create(style, color, width);
		border.TopLeftCorner = topLeft;
		border.TopRightCorner = topRight;
		border.BottomRightCorner = bottomRight;
		border.BottomLeftCorner = bottomLeft;
		return border;
	}
}
