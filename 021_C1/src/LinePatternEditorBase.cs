/*
 * Base class for drop-down pickers that show a line sample beside each list row and on the closed
 * control. Subclasses supply CreatePen: an index of -1 asks for the pen of the current value, any
 * other index asks for that row's pen, and null means no line is drawn.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using C1.Win.C1Chart;

internal abstract class LinePatternEditorBase : ListDropDown
{
	private int margin;

	protected abstract Pen CreatePen(Color color, int index);

	public LinePatternEditorBase()
	{
		ItemSource = Enum.GetValues(typeof(LinePatternEnum));
		ItemList.DrawMode = DrawMode.OwnerDrawFixed;
		ItemList.DrawItem += new DrawItemEventHandler(this.OnDrawItem);

		margin = 6;
	}

	/// <summary>
	/// Limits a pen width to the control's client height minus 6, so a control 20 pixels tall
	/// allows at most 14.
	/// </summary>
	protected int ClampHeight(int height)
	{
		if (height > ClientSize.Height - margin)
		{
			height = ClientSize.Height - margin;
		}
		return height;
	}

	private void OnDrawItem(Object sender, DrawItemEventArgs e)
	{
		e.DrawBackground();
		SolidBrush brush = new SolidBrush(e.ForeColor);
		Pen pen = CreatePen(e.ForeColor, e.Index);
		if (pen != null)
		{
			int y = (e.Bounds.Y + e.Bounds.Height / 2);
			// The sample runs from 2 pixels in to x = 30 at the row's vertical middle, and the
			// label starts at x + 34.
			e.Graphics.DrawLine(pen, e.Bounds.X + 2, y, 30, y);
			pen.Dispose();
		}
		e.Graphics.DrawString(ItemList.Items[e.Index].ToString(), e.Font, brush, e.Bounds.X + 34, e.Bounds.Y);
		brush.Dispose();
		if (e.State == DrawItemState.Selected)
		{
			e.DrawFocusRectangle();
		}
	}

	protected override void OnPaint(PaintEventArgs e)
	{
		base.OnPaint(e);
		Pen pen = CreatePen(ForeColor, -1);
		if (pen != null)
		{
			int y = ClientRectangle.Y + ClientRectangle.Height / 2;
			// The closed control shows a 30-pixel sample that ends 21 pixels from the right edge.
			e.Graphics.DrawLine(pen, ClientRectangle.Right - 51, y, ClientRectangle.Right - 21, y);
			pen.Dispose();
		}
	}
}
