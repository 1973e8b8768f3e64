/*
 * Draws button backgrounds and drop-down arrows in several flat styles for the library's controls.
 * Callers usually enter through DrawFlatComboButton or PaintFlatButton, which pick a painter
 * delegate from the painters table by the integer value of the flat mode. The painter fills and
 * frames the button, then returns the rectangle it drew in. DrawFlatComboButton then shrinks that
 * rectangle and centres a filled triangle arrow inside it.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Design;
using System.Windows.Forms;
using SD = System.Drawing;
using SW = System.Windows.Forms;

internal class FlatButtonPainter
{
	internal delegate Rectangle ButtonPainter(Graphics g, Rectangle rc, C1.Win.CybeLor.ButtonStateEnum bnst, C1.Win.CybeLor.ColorScheme clrs);
	/// <summary>
	/// PaintFlatButton indexes this table with (int)flat, so entries 0 to 3 are in the order
	/// Standard, Flat, Popup, System.
	/// </summary>
	internal static ButtonPainter[] painters = new ButtonPainter[] {
										new ButtonPainter(PaintStandard),
										new ButtonPainter(PaintFlat),
										new ButtonPainter(PaintPopup),
										new ButtonPainter(PaintSystem) };


	public FlatButtonPainter() { }


	static private Rectangle PaintFlat(Graphics g, Rectangle rect, C1.Win.CybeLor.ButtonStateEnum state, C1.Win.CybeLor.ColorScheme scheme)
	{
		// An inactive button is painted as a normal one.
		if ((state & C1.Win.CybeLor.ButtonStateEnum.Inactive) != 0)
			state = C1.Win.CybeLor.ButtonStateEnum.Normal;
		// Pushed and hovered together gives DimLight, either one alone gives DimBackColor, and
		// neither gives BackColor.
		Color backColor = ((state & (C1.Win.CybeLor.ButtonStateEnum.Pushed | C1.Win.CybeLor.ButtonStateEnum.Hover)) == (C1.Win.CybeLor.ButtonStateEnum.Pushed | C1.Win.CybeLor.ButtonStateEnum.Hover)) ? scheme.DimLight : ((state & (C1.Win.CybeLor.ButtonStateEnum.Pushed | C1.Win.CybeLor.ButtonStateEnum.Hover)) != 0) ? scheme.DimBackColor : scheme.BackColor;
		// DrawRectangle covers Width+1 by Height+1 pixels, so shrinking by one keeps the border
		// inside the given bounds. The shrunk rectangle is also what gets returned.
		--rect.Width;
		--rect.Height;
		SolidBrush brush = new SolidBrush(backColor);
		g.FillRectangle(brush, rect);
		brush.Dispose();
		Pen pen = new Pen(scheme.BorderColor);
		g.DrawRectangle(pen, rect);
		pen.Dispose();
		return rect;
	}

	static private Rectangle PaintPopup(Graphics g, Rectangle rect, C1.Win.CybeLor.ButtonStateEnum state, C1.Win.CybeLor.ColorScheme scheme)
	{
		if ((state & C1.Win.CybeLor.ButtonStateEnum.Inactive) != 0)
			state = C1.Win.CybeLor.ButtonStateEnum.Normal;
		bool pushedHover = ((state & (C1.Win.CybeLor.ButtonStateEnum.Pushed | C1.Win.CybeLor.ButtonStateEnum.Hover)) == (C1.Win.CybeLor.ButtonStateEnum.Pushed | C1.Win.CybeLor.ButtonStateEnum.Hover));
		SolidBrush brush = new SolidBrush(Color.Empty);

		--rect.Width;
		--rect.Height;

		brush.Color = scheme.BackColor;
		g.FillRectangle(brush, rect);
		brush.Dispose();

		// A pushed-and-hovered or plain normal button gets a flat Shade border. Any other state
		// gets a raised edge, light on the top and left and shaded on the bottom and right.
		if (pushedHover || state == C1.Win.CybeLor.ButtonStateEnum.Normal)
		{
			Pen borderPen = new Pen(scheme.Shade);
			g.DrawRectangle(borderPen, rect);
			borderPen.Dispose();
		}
		else
		{
			Pen edgePen = new Pen(scheme.Light);
			g.DrawLine(edgePen, rect.X, rect.Y, rect.X, rect.Y + rect.Height);
			g.DrawLine(edgePen, rect.X, rect.Y, rect.X + rect.Width, rect.Y);
			edgePen.Color = scheme.Shade;
			g.DrawLine(edgePen, rect.X + rect.Width, rect.Y, rect.X + rect.Width, rect.Y + rect.Height);
			g.DrawLine(edgePen, rect.X, rect.Y + rect.Height, rect.X + rect.Width, rect.Y + rect.Height);
			edgePen.Dispose();
		}
		return rect;
	}

	static private Rectangle PaintStandard(Graphics g, Rectangle rect, C1.Win.CybeLor.ButtonStateEnum state, C1.Win.CybeLor.ColorScheme scheme)
	{
		if ((state & C1.Win.CybeLor.ButtonStateEnum.Inactive) != 0)
			state = C1.Win.CybeLor.ButtonStateEnum.Normal;
		// Converted to the WinForms ButtonState by numeric value alone.
		ButtonState buttonState = (ButtonState)state;
		System.Windows.Forms.ControlPaint.DrawButton(g, rect, buttonState);
		return rect;
	}

	static private Rectangle PaintSystem(Graphics g, Rectangle rect, C1.Win.CybeLor.ButtonStateEnum state, C1.Win.CybeLor.ColorScheme scheme)
	{
		return PaintStandard(g, rect, state, new C1.Win.CybeLor.ColorScheme());
	}

	static private Rectangle GetSquareRect(Rectangle rc)
	{
		// Centres a square whose side is the shorter side of rc. For example, 20x16 becomes 16x16
		// with X moved by (20-16)>>1 = 2.
		int sb = Math.Min(rc.Width, rc.Height);
		if (rc.Height > sb)
		{
			rc.Y += (rc.Height - sb) >> 1;
			rc.Height = sb;
		}
		else
		{
			rc.X += (rc.Width - sb) >> 1;
			rc.Width = sb;
		}
		return rc;
	}

	static private Point GetArrowOffset(Size size, int arrowWidth)
	{
		Point offset = Point.Empty;
		// The arrow is arrowWidth wide and half that plus one tall. The offsets centre it inside
		// size.
		Size arrowSize = new Size(arrowWidth, (arrowWidth >> 1) + 1);
		offset.X = (size.Width - arrowSize.Width) >> 1;
		offset.Y = (size.Height - arrowSize.Height) >> 1;
		return offset;
	}

	static private void FillArrow(Graphics g, int x, int y, int arrowWidth, Color color)
	{
		// Widths below 2 give half = 0, so nothing is drawn.
		int half = arrowWidth >> 1;
		if (half <= 0)
			return;
		SolidBrush brush = new SolidBrush(color);
		Point[] points = new Point[4]{
										 new Point(x, y), new Point(x + half, y + half + 1),
										 new Point(x + arrowWidth, y), new Point(x, y) };
		GraphicsPath _GraphicsPath = new GraphicsPath(FillMode.Winding);

		_GraphicsPath.AddPolygon(points);
		g.FillPath(brush, _GraphicsPath);
		brush.Dispose();
		_GraphicsPath.Dispose();
	}

	static public void DrawArrow(Graphics g, Rectangle rc, Color ptColor)
	{
		Rectangle square = GetSquareRect(rc);
		
		// The arrow width is about 44% of the square, forced to an odd number so the tip sits on a
		// whole pixel. For a 16-pixel square, (int)(7.104) = 7, which rounds down to 6 and then
		// becomes 7. The offset is then ((16-7)>>1, (16-4)>>1) = (4, 6).
		int arrowWidth = (((int)(square.Width * 0.444f)) >> 1 << 1) + 1;
		square.Offset(GetArrowOffset(square.Size, arrowWidth));

		FillArrow(g, square.X, square.Y, arrowWidth, ptColor);
	}

	static internal Rectangle PaintFlatButton(Graphics g, C1.Win.CybeLor.FlatModeEnum flat, Rectangle rc, C1.Win.CybeLor.ButtonStateEnum bnst, C1.Win.CybeLor.ColorScheme clrs)
	{
		return InvokePainter(g, rc, bnst, clrs, painters[(int)flat]);
	}

	static internal Rectangle InvokePainter(Graphics g, Rectangle rc, C1.Win.CybeLor.ButtonStateEnum bnst, C1.Win.CybeLor.ColorScheme clrs, ButtonPainter painter)
	{
		// A null painter draws nothing and returns Rectangle.Empty.
		if (painter == null)
			return Rectangle.Empty;
		return painter(g, rc, bnst, clrs);
	}

	static internal void DrawFlatComboButton(Graphics g, C1.Win.CybeLor.FlatModeEnum flat, Rectangle rc, C1.Win.CybeLor.ButtonStateEnum bnst, C1.Win.CybeLor.ColorScheme clrs)
	{
		if (flat == C1.Win.CybeLor.FlatModeEnum.Standard || flat == C1.Win.CybeLor.FlatModeEnum.System)
		{
			// For Standard and System, a pushed state is drawn as Flat instead of Pushed.
			SW.ButtonState buttonState = (SW.ButtonState)bnst;
			if ((bnst & C1.Win.CybeLor.ButtonStateEnum.Pushed) != 0)
			{
				buttonState &= ~SW.ButtonState.Pushed;
				buttonState |= SW.ButtonState.Flat;
			}
			SW.ControlPaint.DrawComboButton(g, rc, buttonState);
			return;
		}
		rc = PaintFlatButton(g, flat, rc, bnst, clrs);
		// Leaves a 2-pixel margin inside the painted frame and nudges the arrow down and right.
		// When bit 512 of the state is set, it moves one more pixel.
		rc.Inflate(-2, -2);
		rc.Offset(1, 1);
		if ((((int)bnst & 512) | 4096) == (512 | 4096))
			rc.Offset(1, 1);
		
		Color ptColor = clrs.ForeColor;
		// Inactive buttons draw the arrow in ControlDark instead of the scheme's ForeColor.
		if ((bnst & C1.Win.CybeLor.ButtonStateEnum.Inactive) == C1.Win.CybeLor.ButtonStateEnum.Inactive)
			ptColor = SystemColors.ControlDark;
		DrawArrow(g, rc, ptColor);
	}
}
