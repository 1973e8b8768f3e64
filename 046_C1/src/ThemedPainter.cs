/*
 * Draws combo buttons, push buttons, header cells and text box borders. It uses visual-style
 * renderers when the application renders with visual styles, and otherwise uses ControlPaint or
 * lines drawn with pens. Each public drawing method checks UseVisualStyles on every call, so a
 * theme change takes effect at the next paint. A negative state draws a header cell rotated, and
 * in classic mode a header falls back to a brush fill plus Draw3DBorder, which builds every
 * Border3DStyle from four system pens.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

/// <summary>
/// Draws buttons and borders, using visual styles when they are enabled.
/// </summary>
internal static class ThemedPainter
{
	/// <summary>
	/// Follows Application.RenderWithVisualStyles, which is false when visual styles are off for
	/// the application or in the system.
	/// </summary>
	public static bool UseVisualStyles
	{
		get
		{
			return Application.RenderWithVisualStyles;
		}
	}

	public static void DrawComboButton(Graphics g, Rectangle bounds, ButtonState state)
	{
		// The themed path always draws the Normal state; the state argument is used only by the
		// ControlPaint path.
		if (UseVisualStyles && ComboBoxRenderer.IsSupported)
		{
			ComboBoxRenderer.DrawDropDownButton(g, bounds, ComboBoxState.Normal);
		}
		else
		{
			ControlPaint.DrawComboButton(g, bounds, state);
		}
	}

	public static void DrawPushButton(Graphics g, Rectangle bounds, ButtonState state)
	{
		// Themed buttons are always drawn in the Default state, so the state argument is used only
		// by ControlPaint.
		if (UseVisualStyles)
		{
			ButtonRenderer.DrawButton(g, bounds, PushButtonState.Default);
		}
		else
		{
			ControlPaint.DrawButton(g, bounds, state);
		}
	}

	public static void DrawHeaderItem(Graphics g, Rectangle bounds, Brush brush, Border3DStyle borderStyle, int ButtonState, bool isLeftRotation)
	{
		bool isRotate = false;
		// A negative state asks for a rotated header: -3 means pressed and rotated, while 3 means
		// pressed and upright; any magnitude other than 2 or 3 selects the normal element.
		if (ButtonState < 0)
		{
			isRotate = true;
			ButtonState = -ButtonState;
		}
		if (UseVisualStyles)
		{
			VisualStyleElement kButtonElement;
			switch (ButtonState)
			{
				case 3: kButtonElement = VisualStyleElement.Header.Item.Pressed; break;
				case 2: kButtonElement = VisualStyleElement.Header.Item.Hot; break;
				default: kButtonElement = VisualStyleElement.Header.Item.Normal; break;
			}
			VisualStyleElement buttonElement = kButtonElement;
			// If the current theme does not define the element, nothing is drawn at all, not even
			// the classic fallback.
			if (VisualStyleRenderer.IsElementDefined(buttonElement))
			{
				VisualStyleRenderer renderer = new VisualStyleRenderer(buttonElement);
				if (isRotate)
				{
					// The tile swaps width and height so that after a 90 or 270 degree rotation it
					// matches bounds: a 20x100 cell is painted into a 100x20 tile and rotated back
					// to 20x100.
					using (Bitmap tileImg = new Bitmap(bounds.Height, bounds.Width))
					{
						using (Graphics gr = Graphics.FromImage(tileImg))
						{
							renderer.DrawBackground(gr, new Rectangle(0, 0, tileImg.Width, tileImg.Height));
						}
						// isLeftRotation chooses 270 degrees instead of 90, and both rotations
						// also flip on X, which sets the direction the header faces.
						tileImg.RotateFlip(isLeftRotation ? RotateFlipType.Rotate270FlipX : RotateFlipType.Rotate90FlipX);
						g.DrawImage(tileImg, bounds.Location);
					}
				}
				else
				{
					// The Graphics clip bounds are passed along so the renderer skips the parts
					// outside the area being painted.
					renderer.DrawBackground(g, bounds, Rectangle.Truncate(g.ClipBounds));
				}
			}
		}
		else
		{
			if (brush != null) g.FillRectangle(brush, bounds);
			// Adjust and the value 0 skip the border and leave only the fill; rotation has no
			// effect in classic mode.
			if ((borderStyle != Border3DStyle.Adjust) && (borderStyle != 0))
			{
				Draw3DBorder(g, bounds, borderStyle);
			}
		}
	}

	public static void DrawTextBoxBorder(Graphics g, Rectangle bounds, Boolean enable)
	{
		if (UseVisualStyles)
		{
			// Only the theme's border color is used, drawn as a one-pixel solid line, so themed
			// and classic borders have the same shape and differ only in color.
			VisualStyleElement buttonElement = (enable) ? VisualStyleElement.TextBox.TextEdit.Normal : VisualStyleElement.TextBox.TextEdit.Disabled;
			if (VisualStyleRenderer.IsElementDefined(buttonElement))
			{
				VisualStyleRenderer renderer = new VisualStyleRenderer(buttonElement);
				Color borderColor = renderer.GetColor(ColorProperty.BorderColor);
				ControlPaint.DrawBorder(g, bounds, borderColor, ButtonBorderStyle.Solid);
			}
		}
		else
		{
			ControlPaint.DrawBorder(g, bounds, SystemColors.WindowFrame, ButtonBorderStyle.Solid);
		}
	}

	static Size systemDoubleClickCheckBounds = new Size(-1, -1);
	static Size systemCheckBoxSize = new Size(-1, -1);

	/// <summary>
	/// Draws a 3-D border of the given style.
	/// </summary>
	internal static void Draw3DBorder(Graphics graphics, Rectangle rect, Border3DStyle style)
	{
		Pen pen = System.Drawing.SystemPens.Control;
		Pen pen2 = System.Drawing.SystemPens.ControlLightLight;
		Pen pen3 = System.Drawing.SystemPens.ControlDark;
		Pen pen4 = System.Drawing.SystemPens.ControlDarkDark;
		// Shrinking by one makes Right and Bottom the last pixel inside the cell: a 10x10
		// rectangle at 0,0 gets its outer lines at x and y 0 and 9 rather than 10.
		rect.Width--;
		rect.Height--;
		// Two-ring styles draw the outer ring, then shrink the rectangle by one pixel on every
		// side for the inner ring; the pen pairs set the look, for example Sunken puts ControlDark
		// and then ControlDarkDark on the top-left.
		switch (style)
		{
			case Border3DStyle.Bump:
				DrawLetteredThreeDimensionalBorderTopLeft(graphics, rect, pen);
				DrawLetteredThreeDimensionalBorderBottomRight(graphics, rect, pen4);
				rect.Inflate(-1, -1);
				DrawLetteredThreeDimensionalBorderTopLeft(graphics, rect, pen4);
				DrawLetteredThreeDimensionalBorderBottomRight(graphics, rect, pen);
				break;
			case Border3DStyle.Etched:
				DrawLetteredThreeDimensionalBorderTopLeft(graphics, rect, pen3);
				DrawLetteredThreeDimensionalBorderBottomRight(graphics, rect, pen2);
				rect.Inflate(-1, -1);
				DrawLetteredThreeDimensionalBorderTopLeft(graphics, rect, pen2);
				DrawLetteredThreeDimensionalBorderBottomRight(graphics, rect, pen3);
				break;
			case Border3DStyle.Raised:
				DrawLetteredThreeDimensionalBorderTopLeft(graphics, rect, pen);
				DrawLetteredThreeDimensionalBorderBottomRight(graphics, rect, pen4);
				rect.Inflate(-1, -1);
				DrawLetteredThreeDimensionalBorderTopLeft(graphics, rect, pen2);
				DrawLetteredThreeDimensionalBorderBottomRight(graphics, rect, pen3);
				break;
			case Border3DStyle.RaisedInner:
				DrawLetteredThreeDimensionalBorderTopLeft(graphics, rect, pen2);
				DrawLetteredThreeDimensionalBorderBottomRight(graphics, rect, pen3);
				break;
			case Border3DStyle.RaisedOuter:
				DrawLetteredThreeDimensionalBorderTopLeft(graphics, rect, pen);
				DrawLetteredThreeDimensionalBorderBottomRight(graphics, rect, pen4);
				break;
			case Border3DStyle.Sunken:
				DrawLetteredThreeDimensionalBorderTopLeft(graphics, rect, pen3);
				DrawLetteredThreeDimensionalBorderBottomRight(graphics, rect, pen2);
				rect.Inflate(-1, -1);
				DrawLetteredThreeDimensionalBorderTopLeft(graphics, rect, pen4);
				DrawLetteredThreeDimensionalBorderBottomRight(graphics, rect, pen);
				break;
			case Border3DStyle.SunkenInner:
				DrawLetteredThreeDimensionalBorderTopLeft(graphics, rect, pen4);
				DrawLetteredThreeDimensionalBorderBottomRight(graphics, rect, pen);
				break;
			case Border3DStyle.SunkenOuter:
				DrawLetteredThreeDimensionalBorderTopLeft(graphics, rect, pen3);
				DrawLetteredThreeDimensionalBorderBottomRight(graphics, rect, pen2);
				break;
			case Border3DStyle.Flat:
				// Flat and any style not listed draw a ControlDark rectangle with a
				// Control-colored rectangle one pixel inside it.
				graphics.DrawRectangle(pen3, rect);
				rect.Inflate(-1, -1);
				graphics.DrawRectangle(pen, rect);
				break;
			default:
				graphics.DrawRectangle(pen3, rect);
				rect.Inflate(-1, -1);
				graphics.DrawRectangle(pen, rect);
				break;
		}
	}

	/// <summary>
	/// Draws the left edge from bottom to top, then the top edge from left to right; the two lines
	/// share the top-left corner pixel.
	/// </summary>
	private static void DrawLetteredThreeDimensionalBorderTopLeft(Graphics graphics, Rectangle rect, Pen pen)
	{
		graphics.DrawLine(pen, rect.Left, rect.Bottom, rect.Left, rect.Top);
		graphics.DrawLine(pen, rect.Left, rect.Top, rect.Right, rect.Top);
	}

	/// <summary>
	/// Draws the bottom and right edges, which meet at the bottom-right corner and form the other
	/// half of each ring that DrawLetteredThreeDimensionalBorderTopLeft starts.
	/// </summary>
	private static void DrawLetteredThreeDimensionalBorderBottomRight(Graphics graphics, Rectangle rect, Pen pen)
	{
		graphics.DrawLine(pen, rect.Left, rect.Bottom, rect.Right, rect.Bottom);
		graphics.DrawLine(pen, rect.Right, rect.Bottom, rect.Right, rect.Top);
	}
}
