/*
 * Line-pattern picker. For every LinePatternEnum value except None, the list rows and the closed
 * control draw a 2-pixel dashed line. The closed control's text reads the localized "No line" or
 * "Line".
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using C1.Win.C1Chart;

internal class LinePatternPicker : LinePatternEditorBase
{
	private static String noLineText;
	private static String lineText;

	public LinePatternPicker()
	{
		// The localized strings are fetched once and shared by every instance.
		if (noLineText == null)
		{
			noLineText = Localizer.GetString("No line");
			lineText = Localizer.GetString("Line");
		}
		ItemSource = Enum.GetValues(typeof(LinePatternEnum));
		ItemList.SelectedIndex = 0;
	}

	protected override Pen CreatePen(Color color, int index)
	{
		LinePatternEnum pattern = LinePatternEnum.None;
		if (index == -1)
		{
			if (SelectedValue != null)
			{
				pattern = (LinePatternEnum)SelectedValue;
			}
		}
		else
		{
			pattern = (LinePatternEnum)ItemList.Items[index];
		}
		if (pattern != LinePatternEnum.None)
		{
			// The pattern's numeric value is cast straight to DashStyle.
			return new Pen(color, 2)
			{
			    DashStyle = (System.Drawing.Drawing2D.DashStyle)pattern
			};
		}
		return null;
	}

	protected override void OnPaint(PaintEventArgs e)
	{
		if (ItemList.SelectedItem != null)
		{
			if ((LinePatternEnum)ItemList.SelectedItem == LinePatternEnum.None)
			{
				Text = noLineText;
			}
			else
			{
				Text = lineText;
			}
		}
		base.OnPaint(e);
	}
}
