/*
 * Event data for one typed character. Handlers can replace KeyChar or set IsHandled; these start
 * as the constructor's character and false.
 */
using System;
using Keys = System.Windows.Forms.Keys;
using KeyEventArgs = System.Windows.Forms.KeyEventArgs;
using KeyPressEventArgs = System.Windows.Forms.KeyPressEventArgs;

internal class CharInputEventArgs : EventArgs
{
	internal CharInputEventArgs(char keyChar)
	{
		this.keyChar = keyChar;
	}

	public char KeyChar
	{
		get
		{
			return this.keyChar;
		}
		set
		{
			this.keyChar = value;
		}
	}

	public bool IsHandled
	{
		get
		{
			return this.handled;
		}
		set
		{
			this.handled = value;
		}
	}

	private char keyChar;
	private bool handled;
}
