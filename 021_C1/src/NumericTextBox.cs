/*
 * Right-aligned text box that rejects printable keys other than digits, 'e', '+', '-' and '.'. It
 * puts back "0" whenever the text becomes empty.
 */
using System;
using System.Windows.Forms;

internal class NumericTextBox : System.Windows.Forms.TextBox
{
	private String validChars = "e+-.01234567890";

	public NumericTextBox()
	{
		Text = "0";
		TextAlign = HorizontalAlignment.Right;
	}

	protected override void OnTextChanged(EventArgs e)
	{
		if (Text.Length == 0)
		{
			Text = "0";
		}
		base.OnTextChanged(e);
	}
	protected override void OnKeyPress(KeyPressEventArgs e)
	{
		// Control characters and space (KeyChar <= ' '), such as Backspace, always pass.
		if (e.KeyChar > ' ' && this.validChars.IndexOf(e.KeyChar) < 0)
		{
			e.Handled = true;
			return;
		}
		base.OnKeyPress(e);
	}
}
