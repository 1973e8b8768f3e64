/*
 * GDI+ drawing helpers for themed buttons: solid and gradient fills, square and rounded borders,
 * corner-shaped outline paths, small arrow glyphs and an ellipsis. A colour pair comes in as a
 * ColorGradient (First, Second, Angle). The WithSpec methods unpack it into the matching
 * WithColors overloads. Most helpers draw nothing for an empty first colour, and an empty second
 * colour gives a solid fill. DrawButton paints a background split into upper and lower bands from
 * a ThemeGradientSet, then its border on top.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

internal class PaintHelper
{
	/// <summary>
	/// Clamps width and height to at least 1 so the brush never gets a zero-size rectangle, and
	/// extends it one unit upward. E.g. a 0×10 rect at (5,5) becomes a 1×11 brush rect at (5,4).
	/// </summary>
	public static LinearGradientBrush CreateGradientBrush(RectangleF a, Color b, Color c, float d)
	{
		a.Width = Math.Max(1f, a.Width);
		a.Height = Math.Max(1f, a.Height);
		return new LinearGradientBrush(new RectangleF(a.X, a.Y - 1f, a.Width, a.Height + 1f), b, c, d);
	}

	public static void FillPathWithSpec(Graphics a, GraphicsPath b, ColorGradient c)
	{
		FillPathWithColors(a, b, c.First, c.Second, c.Angle);
	}

	/// <summary>
	/// If the second colour is empty, the path gets a solid fill in the first colour, or nothing
	/// when that is empty too. If both are set, the path gets a linear gradient over its bounds at
	/// angle e. If only the first is empty, nothing is drawn.
	/// </summary>
	public static void FillPathWithColors(Graphics a, GraphicsPath b, Color c, Color d, int e)
	{
		if (d.IsEmpty)
		{
			if (!c.IsEmpty)
			{
				using SolidBrush @do = new SolidBrush(c);
				a.FillPath(@do, b);
			}
		}
		else
		{
			if (c.IsEmpty)
			{
				return;
			}
			using LinearGradientBrush @if = CreateGradientBrush(b.GetBounds(), c, d, e);
			a.FillPath(@if, b);
		}
	}

	/// <summary>
	/// Returns one corner arc as a square of side 2*b in that corner of a. Start angles 180, 270, 0
	/// and 90 with 90-degree sweeps give the top-left, top-right, bottom-right and bottom-left
	/// quarters. Any state other than the three named cases counts as bottom-right. E.g.
	/// a=(0,0,100,40), b=5, TopRight gives the box (90,0,10,10) with start 270.
	/// </summary>
	internal static ArcParams GetCornerArc(Rectangle a, int b, ScrollState c)
	{
		int num = b * 2;
		switch (c)
		{
			case ScrollState.TopLeft:
				return new ArcParams(a.X, a.Y, num, num, 180f, 90f);
			case ScrollState.TopRight:
				return new ArcParams(a.Right - num, a.Y, num, num, 270f, 90f);
			case ScrollState.BottomLeft:
				return new ArcParams(a.X, a.Bottom - num, num, num, 90f, 90f);
		}

		return new ArcParams(a.Right - num, a.Bottom - num, num, num, 0f, 90f);
	}

	/// <summary>
	/// Adds the four arcs clockwise from top-left. GraphicsPath joins consecutive arcs in a figure
	/// with straight edges, and CloseAllFigures adds the final left edge.
	/// </summary>
	public static GraphicsPath CreateRoundedPath(Rectangle a, int b)
	{
		GraphicsPath graphicsPath = new GraphicsPath();
		ArcParams dc2 = GetCornerArc(a, b, ScrollState.TopLeft);
		graphicsPath.AddArc(dc2.X, dc2.Y, dc2.Width, dc2.Height, dc2.StartAngle, dc2.SweepAngle);
		dc2 = GetCornerArc(a, b, ScrollState.TopRight);
		graphicsPath.AddArc(dc2.X, dc2.Y, dc2.Width, dc2.Height, dc2.StartAngle, dc2.SweepAngle);
		dc2 = GetCornerArc(a, b, ScrollState.BottomRight);
		graphicsPath.AddArc(dc2.X, dc2.Y, dc2.Width, dc2.Height, dc2.StartAngle, dc2.SweepAngle);
		dc2 = GetCornerArc(a, b, ScrollState.BottomLeft);
		graphicsPath.AddArc(dc2.X, dc2.Y, dc2.Width, dc2.Height, dc2.StartAngle, dc2.SweepAngle);
		graphicsPath.CloseAllFigures();
		return graphicsPath;
	}

	/// <summary>
	/// Builds a closed outline clockwise. Corner by corner, d (top-left), e (top-right), g
	/// (bottom-right) and f (bottom-left) make each corner round, bevelled or square. A radius of
	/// zero or less gives a plain rectangle. TopHalf forces the bottom corners square and
	/// BottomHalf the top ones, so the two halves meet on a flat edge.
	/// </summary>
	public static GraphicsPath CreateBorderPath(Rectangle a, int b, LayoutState c, MergeState d, MergeState e, MergeState f, MergeState g)
	{
		GraphicsPath graphicsPath = new GraphicsPath();
		if (b <= 0)
		{
			graphicsPath.AddRectangle(a);
			return graphicsPath;
		}

		// TopHalf keeps the upper half. BottomHalf keeps a lower half that ends one pixel above
		// the bottom. E.g. Y=0, Height=21: TopHalf gives height 10 at Y 0, and BottomHalf gives
		// height 10 at Y = 21-10-1 = 10.
		if (c == LayoutState.TopHalf)
		{
			a.Height /= 2;
		}
		else if (c == LayoutState.BottomHalf)
		{
			int height = a.Height;
			a.Height /= 2;
			a.Y += height - a.Height - 1;
		}

		// A MergeState outside these three cases adds nothing here, so the path runs straight from
		// the previous corner to the next.
		switch ((c == LayoutState.BottomHalf) ? MergeState.Square : d)
		{
			case MergeState.Round:
				ArcParams dc2 = GetCornerArc(a, b, ScrollState.TopLeft);
				graphicsPath.AddArc(dc2.X, dc2.Y, dc2.Width, dc2.Height, dc2.StartAngle, dc2.SweepAngle);
				break;
			// A bevel is one diagonal cutting b pixels off each edge at the corner.
			case MergeState.Bevel:
				graphicsPath.AddLine(a.X, a.Y + b, a.X + b, a.Y);
				break;
			// Square corners are two 2-pixel strokes meeting at the exact corner point.
			case MergeState.Square:
				graphicsPath.AddLine(a.X, a.Y + 2, a.X, a.Y);
				graphicsPath.AddLine(a.X, a.Y, a.X + 2, a.Y);
				break;
		}

		switch ((c == LayoutState.BottomHalf) ? MergeState.Square : e)
		{
			case MergeState.Round:
				ArcParams dc3 = GetCornerArc(a, b, ScrollState.TopRight);
				graphicsPath.AddArc(dc3.X, dc3.Y, dc3.Width, dc3.Height, dc3.StartAngle, dc3.SweepAngle);
				break;
			case MergeState.Bevel:
				graphicsPath.AddLine(a.Right - b - 1, a.Y, a.Right, a.Y + b);
				break;
			case MergeState.Square:
				graphicsPath.AddLine(a.Right - 2, a.Y, a.Right, a.Y);
				graphicsPath.AddLine(a.Right, a.Y, a.Right, a.Y + 2);
				break;
		}

		switch ((c == LayoutState.TopHalf) ? MergeState.Square : g)
		{
			case MergeState.Round:
				ArcParams dc4 = GetCornerArc(a, b, ScrollState.BottomRight);
				graphicsPath.AddArc(dc4.X, dc4.Y, dc4.Width, dc4.Height, dc4.StartAngle, dc4.SweepAngle);
				break;
			case MergeState.Bevel:
				graphicsPath.AddLine(a.Right, a.Bottom - b - 1, a.Right - b - 1, a.Bottom);
				break;
			case MergeState.Square:
				graphicsPath.AddLine(a.Right, a.Bottom - 2, a.Right, a.Bottom);
				graphicsPath.AddLine(a.Right, a.Bottom, a.Right - 2, a.Bottom);
				break;
		}

		switch ((c == LayoutState.TopHalf) ? MergeState.Square : f)
		{
			case MergeState.Round:
				ArcParams dc5 = GetCornerArc(a, b, ScrollState.BottomLeft);
				graphicsPath.AddArc(dc5.X, dc5.Y, dc5.Width, dc5.Height, dc5.StartAngle, dc5.SweepAngle);
				break;
			case MergeState.Bevel:
				graphicsPath.AddLine(a.X + 2, a.Bottom, a.X, a.Bottom - b - 1);
				break;
			case MergeState.Square:
				graphicsPath.AddLine(a.X + 2, a.Bottom, a.X, a.Bottom);
				graphicsPath.AddLine(a.X, a.Bottom, a.X, a.Bottom - 2);
				break;
		}

		graphicsPath.CloseAllFigures();
		return graphicsPath;
	}

	public static void DrawBorderWithSpec(Graphics a, Rectangle b, ColorGradient c, int d)
	{
		DrawBorderWithColors(a, b, c.First, c.Second, c.Angle, d);
	}

	/// <summary>
	/// Nothing is drawn for an empty first colour, a non-positive size or a non-positive pen width.
	/// Width and height shrink by one because DrawRectangle covers Width+1 pixels, which keeps the
	/// right and bottom strokes inside b.
	/// </summary>
	public static void DrawBorderWithColors(Graphics a, Rectangle b, Color c, Color d, int e, int f)
	{
		if (c.IsEmpty || b.Width <= 0 || b.Height <= 0 || f <= 0)
		{
			return;
		}

		b.Width--;
		b.Height--;
		// If both colours match, a plain pen rectangle is drawn. Otherwise the outline is widened
		// by the pen into a filled band that a brush can paint.
		if (c == d)
		{
			using Pen @if = new Pen(c, f);
			a.DrawRectangle(@if, b);
			return;
		}

		using GraphicsPath graphicsPath = new GraphicsPath();
		graphicsPath.AddRectangle(b);
		using (Pen pen = new Pen(c, f))
		{
			graphicsPath.Widen(pen);
		}

		// The first colour is non-empty here, so an empty second colour gives a solid band and a
		// set one gives a gradient.
		if (d.IsEmpty)
		{
			if (c.IsEmpty)
			{
				return;
			}
			using SolidBrush @do = new SolidBrush(c);
			a.FillPath(@do, graphicsPath);
		}
		else
		{
			if (c.IsEmpty)
			{
				return;
			}
			using LinearGradientBrush brush = CreateGradientBrush(b, c, d, e);
			a.FillPath(brush, graphicsPath);
		}
	}

	public static void DrawRoundedBorderWithSpec(Graphics a, Rectangle b, int c, ColorGradient d, int e)
	{
		DrawRoundedBorderWithColors(a, b, c, d.First, d.Second, d.Angle, e);
	}

	/// <summary>
	/// Also needs a positive corner radius c. Equal colours are turned into an empty second colour,
	/// so that case strokes the rounded path directly with the pen; otherwise the widened path is
	/// filled with a gradient.
	/// </summary>
	public static void DrawRoundedBorderWithColors(Graphics a, Rectangle b, int c, Color d, Color e, int f, int g)
	{
		if (d.IsEmpty || b.Width <= 0 || b.Height <= 0 || c <= 0 || g <= 0)
		{
			return;
		}

		b.Width--;
		b.Height--;
		if (d == e)
		{
			e = Color.Empty;
		}

		using GraphicsPath graphicsPath = CreateRoundedPath(b, c);
		using (Pen pen = new Pen(d, g))
		{
			if (e.IsEmpty)
			{
				a.DrawPath(pen, graphicsPath);
				return;
			}
			graphicsPath.Widen(pen);
		}

		if (!d.IsEmpty)
		{
			using LinearGradientBrush brush = CreateGradientBrush(b, d, e, f);
			a.FillPath(brush, graphicsPath);
		}
	}

	/// <summary>
	/// The rounded upper half is filled with Background, then a radial Hover gradient covers the
	/// top 40 percent. The lower half is filled with Pressed, and a radial Disabled gradient covers
	/// the rest below that band. Later fills cover earlier ones where they overlap.
	/// </summary>
	public static void DrawButtonBackground(Graphics a, Rectangle b, int c, ThemeGradientSet d)
	{
		if (a == null || d == null)
		{
			return;
		}

		// E.g. height 30: the upper band rect is 12 high, num3 is 18, and rect2 starts at Y+12
		// with height 18.
		float num = 0.4f;
		float num2 = 0.6f;
		Rectangle rectangle = b;
		Rectangle rect = new Rectangle(rectangle.X, rectangle.Y, rectangle.Width, (int)((float)rectangle.Height * num));
		// With a Selected border, the fill is one pixel narrower, matching the width cut the
		// border helpers make before stroking.
		if (!d.Selected.IsEmpty)
		{
			rectangle.Width--;
		}

		using (GraphicsPath graphicsPath = CreateBorderPath(rectangle, c, LayoutState.TopHalf, MergeState.Round, MergeState.Round, MergeState.Square, MergeState.Square))
		{
			FillPathWithSpec(a, graphicsPath, d.Background);
		}

		if (!d.Hover.IsEmpty)
		{
			// An ellipse over the whole button, centred at its bottom middle, with the blend
			// reaching half strength 40 percent of the way. FillRectangle limits it to the upper
			// band.
			GraphicsPath graphicsPath2 = new GraphicsPath();
			graphicsPath2.AddEllipse(rectangle);
			PathGradientBrush pathGradientBrush = new PathGradientBrush(graphicsPath2);
			pathGradientBrush.CenterColor = d.Hover.First;
			pathGradientBrush.SurroundColors = new Color[1] { d.Hover.Second };
			pathGradientBrush.CenterPoint = new PointF(rectangle.X + rectangle.Width / 2, rectangle.Bottom);
			Blend blend = new Blend();
			blend.Factors = new float[3] { 0f, 0.5f, 1f };
			blend.Positions = new float[3] { 0f, 0.4f, 1f };
			pathGradientBrush.Blend = blend;
			a.FillRectangle(pathGradientBrush, rect);
			pathGradientBrush.Dispose();
			graphicsPath2.Dispose();
		}

		int num3 = (int)((float)rectangle.Height * num2);
		Rectangle rect2 = new Rectangle(rectangle.X, rectangle.Y + rect.Height, rectangle.Width, rectangle.Height - rect.Height);
		using (GraphicsPath graphicsPath3 = CreateBorderPath(rectangle, c, LayoutState.BottomHalf, MergeState.Square, MergeState.Square, MergeState.Round, MergeState.Round))
		{
			FillPathWithSpec(a, graphicsPath3, d.Pressed);
		}

		if (!d.Disabled.IsEmpty)
		{
			// This ellipse starts 2 pixels above the 60 percent line and is 4 pixels taller than
			// the button; it is painted only inside rect2.
			Rectangle rect3 = new Rectangle(rectangle.X, rectangle.Y + num3 - 2, rectangle.Width, rectangle.Height + 4);
			GraphicsPath graphicsPath4 = new GraphicsPath();
			graphicsPath4.AddEllipse(rect3);
			PathGradientBrush pathGradientBrush2 = new PathGradientBrush(graphicsPath4);
			pathGradientBrush2.CenterColor = d.Disabled.First;
			pathGradientBrush2.SurroundColors = new Color[1] { d.Disabled.Second };
			pathGradientBrush2.CenterPoint = new PointF(rect3.X + rect3.Width / 2, rectangle.Bottom);
			Blend blend2 = new Blend();
			blend2.Factors = new float[3] { 0f, 0.5f, 1f };
			blend2.Positions = new float[3] { 0f, 0.4f, 1f };
			pathGradientBrush2.Blend = blend2;
			a.FillRectangle(pathGradientBrush2, rect2);
			pathGradientBrush2.Dispose();
			graphicsPath4.Dispose();
		}
	}

	/// <summary>
	/// Switches to antialiasing and restores the caller's mode afterwards. Selected draws the outer
	/// one-pixel border. Checked draws a second border inset by one pixel with a radius one
	/// smaller. Any radius of 1 or less gives square borders.
	/// </summary>
	public static void DrawButtonBorder(Graphics a, Rectangle b, int c, ThemeGradientSet d)
	{
		SmoothingMode smoothingMode = a.SmoothingMode;
		a.SmoothingMode = SmoothingMode.AntiAlias;
		if (!d.Selected.IsEmpty)
		{
			if (c > 1)
			{
				DrawRoundedBorderWithSpec(a, b, c, d.Selected, 1);
			}
			else
			{
				DrawBorderWithSpec(a, b, d.Selected, 1);
			}
		}

		if (!d.Checked.IsEmpty)
		{
			b.Inflate(-1, -1);
			c--;
			if (c > 1)
			{
				DrawRoundedBorderWithSpec(a, b, c, d.Checked, 1);
			}
			else
			{
				DrawBorderWithSpec(a, b, d.Checked, 1);
			}
		}

		a.SmoothingMode = smoothingMode;
	}

	/// <summary>
	/// Background first, so the border strokes land on top of it.
	/// </summary>
	public static void DrawButton(Graphics a, Rectangle b, int c, ThemeGradientSet d)
	{
		DrawButtonBackground(a, b, c, d);
		DrawButtonBorder(a, b, c, d);
	}

	/// <summary>
	/// Paints a 5×4 glyph pixel by pixel into a bitmap made for a, then draws it unscaled near the
	/// centre of b. Rows widen downward as 1, 3 and 5 pixels; when c is true a fourth 5-pixel row
	/// in DisabledColor is added. E.g. b=(0,0,20,20) draws at (7,8).
	/// </summary>
	public static void DrawDownArrow(Graphics a, Rectangle b, bool c, ThemeGradientSet d)
	{
		using Bitmap bitmap = new Bitmap(5, 4, a);
		bitmap.SetPixel(2, 0, d.BackColor);
		bitmap.SetPixel(1, 1, d.BackColor);
		bitmap.SetPixel(2, 1, d.BackColor);
		bitmap.SetPixel(3, 1, d.BackColor);
		bitmap.SetPixel(0, 2, d.BackColor);
		bitmap.SetPixel(1, 2, d.BackColor);
		bitmap.SetPixel(2, 2, d.BackColor);
		bitmap.SetPixel(3, 2, d.BackColor);
		bitmap.SetPixel(4, 2, d.BackColor);
		if (c)
		{
			bitmap.SetPixel(0, 3, d.DisabledColor);
			bitmap.SetPixel(1, 3, d.DisabledColor);
			bitmap.SetPixel(2, 3, d.DisabledColor);
			bitmap.SetPixel(3, 3, d.DisabledColor);
			bitmap.SetPixel(4, 3, d.DisabledColor);
		}

		a.DrawImageUnscaled(bitmap, b.Left + b.Width / 2 - 3, b.Top + b.Height / 2 - 2);
	}

	/// <summary>
	/// Rows narrow downward as 5, 3 and 1 pixels. When c is true, DisabledColor pixels form a V one
	/// row below the left edge, the tip and the right edge.
	/// </summary>
	public static void DrawUpArrow(Graphics a, Rectangle b, bool c, ThemeGradientSet d)
	{
		using Bitmap bitmap = new Bitmap(5, 4, a);
		bitmap.SetPixel(0, 0, d.BackColor);
		bitmap.SetPixel(1, 0, d.BackColor);
		bitmap.SetPixel(2, 0, d.BackColor);
		bitmap.SetPixel(3, 0, d.BackColor);
		bitmap.SetPixel(4, 0, d.BackColor);
		bitmap.SetPixel(1, 1, d.BackColor);
		bitmap.SetPixel(2, 1, d.BackColor);
		bitmap.SetPixel(3, 1, d.BackColor);
		bitmap.SetPixel(2, 2, d.BackColor);
		if (c)
		{
			bitmap.SetPixel(0, 1, d.DisabledColor);
			bitmap.SetPixel(1, 2, d.DisabledColor);
			bitmap.SetPixel(2, 3, d.DisabledColor);
			bitmap.SetPixel(3, 2, d.DisabledColor);
			bitmap.SetPixel(4, 1, d.DisabledColor);
		}

		a.DrawImageUnscaled(bitmap, b.Left + b.Width / 2 - 3, b.Top + b.Height / 2 - 2);
	}

	/// <summary>
	/// Moves the rectangle down by half its height and shrinks it to a third, then centres "..." in
	/// the menu font there without wrap or clipping. E.g. b=(0,0,30,30) becomes (0,15,30,10).
	/// </summary>
	public static void DrawEllipsis(Graphics a, Rectangle b, bool c, ThemeGradientSet d)
	{
		using SolidBrush brush = new SolidBrush(d.BackColor);
		using StringFormat stringFormat = new StringFormat();
		stringFormat.LineAlignment = StringAlignment.Center;
		stringFormat.Alignment = StringAlignment.Center;
		stringFormat.FormatFlags = StringFormatFlags.NoWrap | StringFormatFlags.NoClip;
		b.Offset(0, b.Height / 2);
		b.Height /= 3;
		a.DrawString("...", SystemFonts.MenuFont, brush, b, stringFormat);
	}

	/// <summary>
	/// A one-pixel solid frame in DarkColor.
	/// </summary>
	public static void DrawFlatBorder(Graphics a, Rectangle b, ColorSet c)
	{
		ControlPaint.DrawBorder(a, b, c.DarkColor, ButtonBorderStyle.Solid);
	}
}
