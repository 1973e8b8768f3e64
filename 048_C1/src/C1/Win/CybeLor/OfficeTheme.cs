using System.Drawing;
using System.Drawing.Drawing2D;

namespace C1.Win.CybeLor
{
	/// <summary>The colour set of an Office visual style.</summary>
	internal enum ColorPalette
	{
		Blue,
		Black,
		Silver,
	}

	/// <summary>State of a themed border or background.</summary>
	internal enum ThemeState
	{
		Normal,
		Hot,
		Focused,
	}

	/// <summary>State of a themed drop-down button.</summary>
	internal enum ButtonPaintState
	{
		Normal,
		Hot,
		Selected,
		Checked,
	}

	/// <summary>
	/// Paints the border, background and drop-down button of a combo box in the colours of an
	/// Office visual style (<see cref="ColorScheme"/> picks blue, black or silver).
	/// </summary>
	internal class OfficeTheme
	{
		internal ColorPalette ColorScheme = ColorPalette.Blue;

		// Per palette: normal border, hot border, normal back, hot back, button top, button bottom.
		private static readonly Color[][] palettes =
		{
			new Color[] { Color.FromArgb(171, 193, 222), Color.FromArgb(101, 147, 207), Color.FromArgb(234, 242, 251), Color.White, Color.FromArgb(227, 239, 255), Color.FromArgb(175, 210, 255) },
			new Color[] { Color.FromArgb(133, 133, 133), Color.FromArgb(76, 76, 76), Color.FromArgb(232, 232, 232), Color.White, Color.FromArgb(240, 240, 240), Color.FromArgb(190, 190, 190) },
			new Color[] { Color.FromArgb(164, 171, 181), Color.FromArgb(111, 119, 131), Color.FromArgb(237, 239, 242), Color.White, Color.FromArgb(243, 245, 248), Color.FromArgb(199, 203, 209) },
		};

		// Button gradient of the hot, pressed and checked states (top, bottom).
		private static readonly Color[] hotButton = { Color.FromArgb(255, 252, 217), Color.FromArgb(255, 215, 77) };
		private static readonly Color[] pressedButton = { Color.FromArgb(252, 170, 110), Color.FromArgb(253, 217, 133) };
		private static readonly Color[] checkedButton = { Color.FromArgb(255, 217, 170), Color.FromArgb(255, 187, 110) };

		private Color[] Colors
		{
			get { return palettes[(int)this.ColorScheme]; }
		}

		/// <summary>The background of the edit area in a state.</summary>
		internal Color BackColor(ThemeState state)
		{
			return state == ThemeState.Normal ? this.Colors[2] : this.Colors[3];
		}

		/// <summary>Draws the one-pixel border of the control.</summary>
		internal void FillBorder(Graphics g, Rectangle rect, ThemeState state)
		{
			using (Pen pen = new Pen(state == ThemeState.Normal ? this.Colors[0] : this.Colors[1]))
				g.DrawRectangle(pen, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
		}

		/// <summary>Draws the drop-down button with its arrow; <paramref name="background"/> fills it first.</summary>
		internal void DrawDropDownButton(Graphics g, Rectangle rect, bool background, ButtonPaintState state)
		{
			if (background)
				this.FillButton(g, rect, state);
			this.DrawArrow(g, rect);
		}

		/// <summary>Fills the drop-down button in a state and draws its arrow.</summary>
		internal void FillDropDownButton(Graphics g, Rectangle rect, ButtonPaintState state)
		{
			this.FillButton(g, rect, state);
			using (Pen pen = new Pen(this.Colors[1]))
				g.DrawRectangle(pen, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
			this.DrawArrow(g, rect);
		}

		private void FillButton(Graphics g, Rectangle rect, ButtonPaintState state)
		{
			if (rect.Width <= 0 || rect.Height <= 0)
				return;
			Color[] c;
			switch (state)
			{
				case ButtonPaintState.Hot: c = hotButton; break;
				case ButtonPaintState.Selected: c = pressedButton; break;
				case ButtonPaintState.Checked: c = checkedButton; break;
				default: c = new Color[] { this.Colors[4], this.Colors[5] }; break;
			}
			using (LinearGradientBrush brush = new LinearGradientBrush(rect, c[0], c[1], LinearGradientMode.Vertical))
				g.FillRectangle(brush, rect);
		}

		private void DrawArrow(Graphics g, Rectangle rect)
		{
			int cx = rect.X + rect.Width / 2;
			int cy = rect.Y + rect.Height / 2;
			Point[] arrow = { new Point(cx - 3, cy - 1), new Point(cx + 4, cy - 1), new Point(cx, cy + 3) };
			g.FillPolygon(Brushes.Black, arrow);
		}
	}
}
