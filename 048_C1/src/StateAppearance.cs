/*
 * Holds the back, fore and border colors and the margin for one visual state. The colors start
 * from the system control colors and the margin from a Thickness converted from 1.
 * TintedImageCache keeps one instance per button state.
 */
using System.Drawing;

using C1.Framework;

class StateAppearance
{
	private Color backColor = SystemColors.Control;

	private Color foreColor = SystemColors.ControlText;

	private Thickness margin = (Thickness) 1;

	private Color borderColor = SystemColors.ControlText;

	public Color BackColor
	{
		get { return backColor; }
		set	{ backColor = value; }
	}

	public Color ForeColor
	{
		get { return foreColor; }
		set	{ foreColor = value; }
	}

	public Thickness Margin
	{
		get { return margin; }
		set	{ margin = value; }
	}

	public Color BorderColor
	{
		get { return borderColor; }
		set	{ borderColor = value; }
	}
}
