/// <summary>
/// Shows text in a label that sizes itself to that text and paints it with a copy of a grid style.
/// AutoFitWithOptions clones the style without its foreground image and border, measures the text,
/// and sets the bounds including padding. OnPaint draws nothing until a style has been supplied.
/// </summary>
internal class StyledLabel : ReferenceMessages
{
	private GridStyle cellStyle;
	
	internal StyledLabel()
	{
		BackColor = System.Drawing.SystemColors.Info;
		SetStyle(System.Windows.Forms.ControlStyles.OptimizedDoubleBuffer, true);
		SetStyle(System.Windows.Forms.ControlStyles.Selectable, false);
		Padding = new System.Windows.Forms.Padding(3);
	}

	internal void AutoFit(string text, System.Drawing.Point location, GridStyle style, System.Drawing.SizeF margins)
	{
		AutoFitWithOptions(text, location, style, margins, 0, 0, false);
	}

	internal void AutoFitWithOptions(string text, System.Drawing.Point location, GridStyle style, System.Drawing.SizeF margins, int minWidth, int fixedWidth, bool applyLayoutSize)
	{
		string tmpText = text;

		// A null style keeps any earlier clone, so painting keeps the previous look.
		if (style != null)
		{
			// Working on a clone lets the image and border be removed without changing the
			// caller's style.
			this.cellStyle = style.Clone();
			
			cellStyle.ClearAttribute(C1.Win.GaldaTia.Styles.AttributeFlags.ForegroundImage);
			cellStyle.SetAttribute(C1.Win.GaldaTia.Styles.AttributeFlags.ForegroundImagePos, C1.Win.GaldaTia.ForeGroundPicturePositionEnum.TextOnly);
			
			cellStyle.ClearAttribute(C1.Win.GaldaTia.Styles.AttributeFlags.Border);
		}

		using (System.Drawing.Graphics g = CreateGraphics())
		{
			System.Drawing.Size size = System.Drawing.Size.Ceiling(C1.Win.GaldaTia.BaseGrid.View.MeasureTipSize(g, style, text, margins, fixedWidth, applyLayoutSize, Font));

			// A fixed width replaces the measured width, and minWidth can still widen it, e.g.
			// measured 40 with minWidth 60 gives 60, then 66 with the 3-pixel padding.
			if (fixedWidth > 0)
				size.Width = fixedWidth;

			if (minWidth != 0 && size.Width < minWidth)
				size.Width = minWidth;

			// add extra space to width and height so full characters are
			// visiable
			size.Width = size.Width + Padding.Horizontal;
			size.Height = size.Height + Padding.Vertical;

			SetBounds(location.X, location.Y, size.Width, size.Height);
			Text = tmpText;
		}
	}

	internal GridStyle Style
	{
		get { return cellStyle; }
	}

	protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
	{
		if (cellStyle != null)
		{
			cellStyle.DrawCellText(e.Graphics, GetTextBounds(), Text, C1.Win.GaldaTia.Styles.DrawCellFlags.All);
		}
	}

	private System.Drawing.Rectangle GetTextBounds()
	{
		System.Drawing.Rectangle rect = ClientRectangle;
		// Text is inset by 1 pixel, not by the 3-pixel Padding used for sizing.
		System.Windows.Forms.Padding r = new System.Windows.Forms.Padding(1);

		return new System.Drawing.Rectangle(rect.X + r.Left, rect.Y + r.Top, rect.Width - (r.Left + r.Right), rect.Height - (r.Top + r.Bottom));
	}
}
