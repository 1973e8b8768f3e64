/*
 * Draws its own title bar on a borderless form: a 17-pixel caption strip with an optional icon,
 * the title text and a close button, inside a one-pixel black frame. ShowModal removes the native
 * border and makes room for the strip. OnPaint draws the strip whenever the caption or icon is
 * enabled. The mouse handlers track whether the pointer is over the close button, repaint only
 * that button when this changes, and pass a release on it to OnDeactivate.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

internal class CaptionedForm : System.Windows.Forms.Form
{
	/// <summary>
	/// True while the pointer is over the close button; OnPaint uses it to choose between the plain
	/// and the highlighted drawing.
	/// </summary>
	private bool closeButtonHot;
	private int captionHeight = 17;
	private bool captionEnabled;
	private bool iconEnabled;
	private Size closeButtonSize = new Size(14, 14);

	public CaptionedForm()
	{
	}

	protected bool CaptionEnabled
	{
		get
		{
			return captionEnabled;
		}
		set
		{
			captionEnabled = value;
		}
	}

	protected bool IconEnabled
	{
		get
		{
			return iconEnabled;
		}
		set
		{
			iconEnabled = value;
		}
	}

	/// <summary>
	/// Turns off the native frame and makes the form captionHeight + 2 (19 pixels) taller. It then
	/// moves each child down 18 pixels, and one pixel right if it sat at x = 0, so the children
	/// clear the caption and the frame. Each call repeats this growth and shift.
	/// </summary>
	protected internal void ShowModal()
	{
		// With neither flag set nothing would be drawn, so the caption is switched on.
		if (!iconEnabled && !captionEnabled)
		{
			captionEnabled = true;
		}
		FormBorderStyle = FormBorderStyle.None;
		Size = new Size(Width, Height + captionHeight + 2);
		foreach (Control c in Controls)
		{
			int dx = c.Location.X == 0 ? 1 : 0;
			c.Location = new Point(c.Location.X + dx, c.Location.Y + captionHeight + 1);
		}
	}

	protected void SetTitle(String title)
	{
		// Removes '&' mnemonic markers and keeps only the part before the first colon, so "&Font:"
		// becomes "Font". A colon at index 0 fails the > 0 test, so ":x" is kept whole.
		if (title != null)
		{
			string c = title.Replace("&", "");
			if (c.IndexOf(':') > 0)
			{
				Text = c.Substring(0, c.IndexOf(':'));
				return;
			}
			Text = c;
		}
	}

	private Rectangle CloseButtonBounds
	{
		get
		{
			// With the default sizes this is a 14x14 box at x = Width - 16 and y = (17 - 14) / 2 =
			// 1.
			return new Rectangle(new Point(Width - closeButtonSize.Width - 2, (captionHeight - closeButtonSize.Height) / 2), closeButtonSize);
		}
	}

	private Color AdjustBrightness(Color color, float delta)
	{
		// delta is a percentage of the full 0-255 range. A delta of 40 gives d = 102, and each
		// channel is clamped, so a channel of 200 becomes 255.
		int d = (int)(255.0F * delta / 100.0F);
		int R = Math.Min(255, Math.Max(0, color.R + d));
		int G = Math.Min(255, Math.Max(0, color.G + d));
		int B = Math.Min(255, Math.Max(0, color.B + d));
		return Color.FromArgb(color.A, R, G, B);
	}

	private void DrawCross(Graphics g, int x, int y, Brush c)
	{
		x += 4;
		y += 4;
		// Draws two crossing diagonals made of seven 2x1 steps each, inset 4 pixels into the
		// button.
		for (int q = 0; q < 7; ++q)
		{
			g.FillRectangle(c, new Rectangle(x + q, y + q, 2, 1));
			g.FillRectangle(c, new Rectangle(x + 6 - q, y + q, 2, 1));
		}
	}

	private void DrawCloseButton(Graphics g)
	{
		Rectangle r = CloseButtonBounds;
		g.FillRectangle(SystemBrushes.ActiveCaption, r);
		g.DrawRectangle(SystemPens.ActiveCaption, r);
		DrawCross(g, r.X, r.Y, SystemBrushes.ActiveCaptionText);
	}

	private void DrawHotCloseButton(Graphics g)
	{
		Rectangle r = CloseButtonBounds;
		using (SolidBrush brush = new SolidBrush(AdjustBrightness(SystemColors.ActiveCaption, 40)))
		{
			g.FillRectangle(brush, r);
		}
		g.DrawRectangle(SystemPens.ButtonFace, r);
		DrawCross(g, r.X, r.Y, SystemBrushes.ControlText);
	}

	protected override void OnPaint(PaintEventArgs e)
	{
		base.OnPaint(e);
		if (captionEnabled || iconEnabled)
		{
			Graphics g = e.Graphics;
			{
				g.DrawRectangle(Pens.Black, new Rectangle(new Point(0), new Size(Width - 1, Height - 1)));
				g.FillRectangle(SystemBrushes.ActiveCaption, new Rectangle(new Point(0), new Size(Width, captionHeight)));
				if (iconEnabled)
				{
					g.DrawIcon(Icon, new Rectangle(new Point(1, 1), new Size(20, 20)));
				}
				if (Text != null && Text.Length > 0)
				{
					Font font = null;
					font = SystemFonts.CaptionFont;
					SizeF s = g.MeasureString(Text, font);
					// The title starts after the icon when one is shown and is centred vertically
					// in the strip.
					PointF p = new PointF(iconEnabled ? 24 : 2, (captionHeight - s.Height) / 2);
					g.DrawString(Text, font, SystemBrushes.ActiveCaptionText, p);
				}
			}
			if (!closeButtonHot)
			{
				DrawCloseButton(g);
			}
			else
			{
				DrawHotCloseButton(g);
			}
		}
	}

	protected override void OnMouseMove(MouseEventArgs e)
	{
		base.OnMouseMove(e);
		if (captionEnabled || iconEnabled)
		{
			Rectangle r = CloseButtonBounds;
			// Only a change of hover state causes a repaint. The invalidated area grows by one
			// pixel because the DrawRectangle outline reaches one pixel past Width and Height.
			if (r.Contains(new Point(e.X, e.Y)) != closeButtonHot)
			{
				closeButtonHot = !closeButtonHot;
				r = new Rectangle(r.Location, new Size(r.Width + 1, r.Height + 1));
				Invalidate(r);
			}
		}
	}

	protected override void OnMouseUp(MouseEventArgs e)
	{
		base.OnMouseUp(e);
		if (captionEnabled || iconEnabled)
		{
			if (e.Clicks > 0)
			{
				// Runs the hit test again at the release point, so a press that has moved off the
				// button does not count. A release on the button goes to OnDeactivate, which
				// PopupDialogForm overrides to close.
				OnMouseMove(e);
				if (closeButtonHot)
				{
					OnDeactivate(new EventArgs());
				}
			}
		}
	}
}
