/*
 * Picker for line widths of 1 to 10 pixels, each drawn as a solid line limited by ClampHeight. A
 * null current value gives a pen of width zero.
 */
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

internal class LineWidthPicker : LinePatternEditorBase
{
	public LineWidthPicker()
	{
		ItemSource = new int[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 };
		ItemList.SelectedIndex = 0;
	}

	protected override Pen CreatePen(Color color, int index)
	{
		int i = 0;
		if (index == -1)
		{
			if (SelectedValue != null)
			{
				i = (int)SelectedValue;
			}
		}
		else
		{
			i = (int)ItemList.Items[index];
		}
		i = ClampHeight(i);
		return new Pen(color, i);
	}
}
