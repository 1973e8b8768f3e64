/*
 * Drop-down list of ColorGeneration values. Each row, and the closed control, shows a
 * 30-pixel-wide swatch painted by ColorGenerationEditor.PaintCGValue and framed in the current
 * text colour. The list is owner-drawn, with rows 4 pixels taller than the default.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using C1.Win.C1Chart;

internal class ColorGenerationPicker : ListDropDown
{
	private int padding;

	public ColorGenerationPicker()
	{
		ColorGeneration[] array = (ColorGeneration[])Enum.GetValues(typeof(ColorGeneration));
		ColorGeneration[] temp = new ColorGeneration[array.Length];
		// Moves the last two enum values to the front, so values a0..a5 become a4, a5, a0, a1, a2,
		// a3. At least two values are needed, or Array.Copy throws.
		Array.Copy(array, array.Length - 2, temp, 0, 2);
		Array.Copy(array, 0, temp, 2, array.Length - 2);
		array = null;

		ItemSource = temp;
		ItemList.DrawMode = DrawMode.OwnerDrawFixed;
		ItemList.ItemHeight += 4;
		ItemList.DrawItem += new DrawItemEventHandler(this.OnDrawItem);
		
		padding = 4;
	}

	public ColorGeneration SelectedColorGeneration
	{
		get
		{
			return (ColorGeneration)ItemList.SelectedItem;
		}
		set
		{
			ItemList.SelectedItem = value;
		}
	}

	private void PaintColorGeneration(Graphics g, Rectangle bounds, Color color, int index) 
	{
		// index points into ItemCollection, which is the same ListBox.Items collection the
		// painters read.
		ColorGeneration generation = (ColorGeneration)ItemCollection[index];
		ColorGenerationEditor.PaintCGValue(g, bounds, generation);
		using (Pen pen = new Pen(color))
		{
			g.DrawRectangle(pen, bounds);
		}
	}

	private void OnDrawItem(Object sender, DrawItemEventArgs e)
	{
		e.DrawBackground();
		// padding matches the extra 4 pixels of row height, so the swatch sits 2 pixels in from
		// the top and bottom. The label starts 4 pixels to the right of the swatch.
		Rectangle rect = new Rectangle(e.Bounds.X + 2, e.Bounds.Y + 2, 30, e.Bounds.Height - padding);
		PaintColorGeneration(e.Graphics, rect, e.ForeColor, e.Index);
		using (SolidBrush brush = new SolidBrush(e.ForeColor))
		{
			e.Graphics.DrawString(ItemList.Items[e.Index].ToString(), e.Font, brush, e.Bounds.X + rect.Width + 4, e.Bounds.Y + 2);
		}
		if (e.State == DrawItemState.Selected)
		{
			e.DrawFocusRectangle();
		}
	}

	protected override void OnPaint(PaintEventArgs e)
	{
		base.OnPaint(e);
		int x = ItemList.SelectedIndex;
		if (x >= 0 && x < ItemList.Items.Count)
		{
			Size size = new Size(30, ClientRectangle.Height - 10);
			// The swatch ends 34 pixels in from the right edge. It is 10 pixels shorter than the
			// client area and centred vertically.
			Point point = new Point((ClientRectangle.Right - 34) - size.Width, (ClientRectangle.Y - 1) + (ClientRectangle.Height - size.Height) / 2);
			Rectangle rect = new Rectangle(point, size);
			PaintColorGeneration(e.Graphics, rect, ForeColor, ItemList.SelectedIndex);
		}
	}
}
