/*
 * A double-buffered window that can't be selected and shows text in a given style. ShowTipAdjusted
 * sizes and places the window from the measured text. OnPaint draws the text with a copy of the
 * style whose foreground image was cleared. IsPinned is only stored here.
 */
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

internal class ToolTipWindow : BufferedControl
{
	StyleEntry drawAppearance;
	bool isPinned;

	internal ToolTipWindow()
	{
		BackColor = SystemColors.Info;
		SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
		SetStyle(ControlStyles.Selectable, false);
	}

	internal void ShowTip(string text, Point position, StyleEntry appearance, SizeF maxDimension)
	{
		ShowTipAdjusted(text, position, appearance, maxDimension, 0, false);
	}

	internal void ShowTipAdjusted(string text, Point position, StyleEntry appearance, SizeF maxDimension,
		int minWidth, bool honorRightToLeft)
	{
		if (appearance != null)
		{
			drawAppearance = appearance.Clone();
			drawAppearance.SetAttribute(C1.Win.GaldaTia.Styles.AttributeFlags.ForegroundImage, null);
		}


		using (Graphics gr = CreateGraphics())
		{
			SizeF s = appearance.MeasureSize(gr, text, maxDimension);
			// The measured width gets two extra pixels, is rounded up, and is raised to minWidth
			// if one is set. A measure of 97.3 becomes 100, or 120 with minWidth 120.
			s.Width += 2;
			Size szEditor_ = Size.Ceiling(s);
			if (minWidth != 0 && szEditor_.Width < minWidth) szEditor_.Width = minWidth;

			if (honorRightToLeft)
			{
				// For right to left, the tip ends at position.X and is then kept 6 pixels inside
				// the virtual screen. X 100 with width 300 gives -200, which moves to 6 when the
				// screen starts at 0.
				position.X = position.X - szEditor_.Width;
				Rectangle rcPrimaryScreen = SystemInformation.VirtualScreen;
				if (position.X < rcPrimaryScreen.Left) position.X = rcPrimaryScreen.Left + 6;
				if (position.X + szEditor_.Width > rcPrimaryScreen.Right) position.X = rcPrimaryScreen.Right - szEditor_.Width - 6;
			}

			SetBounds(position.X, position.Y, szEditor_.Width, szEditor_.Height);
			Text = text;
		}
	}

	internal bool IsPinned
	{
		get { return isPinned; }
		set { isPinned = value; }
	}

	protected override void	OnPaint(PaintEventArgs e)
	{
		if (drawAppearance != null)
		{
			drawAppearance.DrawText(e.Graphics, ClientRectangle, Text);
		}
	}


	protected override CreateParams CreateParams
	{
		get
		{
			return base.CreateParams;
		}
	}

}
