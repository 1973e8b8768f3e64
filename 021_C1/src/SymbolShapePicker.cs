/*
 * Drop-down of SymbolShapeEnum values. The closed control reads the localized "No symbol" or
 * "Symbol". For a nonzero shape it also draws a Marker of size 7, 36 pixels from the right edge
 * and centred vertically.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using C1.Win.C1Chart;

internal class SymbolShapePicker : ListDropDown
{
	private static String noSymbolText;
	private static String symbolText;

	public SymbolShapePicker()
	{
		if (noSymbolText == null)
		{
			noSymbolText = Localizer.GetString("No symbol");
			symbolText = Localizer.GetString("Symbol");
		}
		ItemSource = Enum.GetValues(typeof(SymbolShapeEnum));
		ItemList.DrawItem += new DrawItemEventHandler(this.OnDrawItem);
	}

	private void OnDrawItem(Object sender, DrawItemEventArgs e)
	{
	}

	protected override void OnPaint(PaintEventArgs e)
	{
		SymbolShapeEnum s = SymbolShapeEnum.None;
		if (ItemList.SelectedItem != null)
		{
			s = (SymbolShapeEnum)ItemList.SelectedItem;
			// Compares with the enum's zero value; the same test later decides whether a marker is
			// drawn.
			if (s == 0)
			{
				Text = noSymbolText;
			}
			else
			{
				Text = symbolText;
			}
		}
		base.OnPaint(e);

		if (ItemList.SelectedItem == null)
		{
			return;
		}

		int size = 7;
		int x = ClientRectangle.Right - 36;
		int y = ClientRectangle.Y + ClientRectangle.Height / 2;
		if (s != 0)
		{
			// The numeric shape value is cast to SymbolShape, and the marker's resources are
			// released straight after drawing.
			Marker symbol = new Marker((SymbolShape)s, ForeColor, size);
			symbol.DrawAtPoint(e.Graphics, new Point(x, y));
			symbol.ReleaseResources();
		}
	}
}
