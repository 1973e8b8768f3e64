/*
 * Button that opens a FontDialog seeded with the current font. On OK it stores the choice, shows
 * the name and point size as its text, and raises Click; Cancel raises nothing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

internal class FontPickerButton : System.Windows.Forms.Button
{
	private Font font;
	public Font SelectedFont
	{
		get
		{
			return font;
		}
		set
		{
			this.font = value;
			if (font != null)
			{
				Text = String.Format("{0}\n{1}pt", font.Name, font.SizeInPoints);
				// Takes the chosen family and style but keeps the button's own size and unit.
				Font = new Font(font.FontFamily, Font.Size, font.Style, Font.Unit);
			}
		}
	}

	protected override void OnClick(System.EventArgs e)
	{
		FontDialog dialog = new FontDialog();
		dialog.Font = this.font;
		if (dialog.ShowDialog() != DialogResult.OK)
		{
			return;
		}
		SelectedFont = dialog.Font;
		base.OnClick(e);
	}
}
