/*
 * A TextBox that, once Mask is non-empty, routes editing through a MaskedTextProvider. Delete and
 * Backspace are handled on key down, typed characters on key press, and WM_PASTE and the Text
 * setter insert whole strings. Each path edits the provider first, then copies its formatted
 * string into the window through UpdateText. The window text is thus a view of MaskProvider, and
 * the Text getter reads the provider except while UpdateText runs. With an empty mask every
 * handler falls through to plain TextBox behaviour.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using C1.Util.Win;

internal class MaskedInputBox : System.Windows.Forms.TextBox
{
	const int EM_GETSEL = 0xB0;
	const int EM_GETLINECOUNT = 0xBA;
	const int EM_LINEFROMCHAR = 0xC9;
	const int EM_CHARFROMPOS = 0xD7;
	const int WM_PASTE = 0x0302;

	/// <summary>
	/// Null until Mask is first set to a non-empty string; InsertString replaces it with an edited
	/// clone rather than changing it in place.
	/// </summary>
	internal System.ComponentModel.MaskedTextProvider MaskProvider;

	InsertKeyMode _insertKeyMode;
	bool _overwrite;
	/// <summary>
	/// Shared output of PlaceChar, DeleteChars and InsertString: the position the last edit
	/// touched, which callers turn into the new SelectionStart.
	/// </summary>
	int _caret;
	/// <summary>
	/// True only inside UpdateText, so Text reads return the raw window text while the window is
	/// being rewritten.
	/// </summary>
	bool _settingText;
	bool _locked;
	/// <summary>
	/// Cleared by OnKeyDown for Ctrl+letter shortcuts so the KeyPress that follows is ignored;
	/// OnKeyPress sets it back.
	/// </summary>
	bool _handleKeyPress = true;

	public MaskedInputBox()
	{
	}

	string _editMask = string.Empty;
	public string Mask
	{
		get
		{
			return _editMask;
		}

		set
		{				
			_editMask = value;

			// Any existing window text is pushed into the new provider and shown reformatted, so
			// text entered before the mask was set is kept where the mask accepts it.
			if (_editMask.Length > 0)
			{
				MaskProvider = new System.ComponentModel.MaskedTextProvider(value);
				MaskProvider.PromptChar = _promptChar;
				MaskProvider.ResetOnSpace = false;
				
				if (base.Text.Length > 0)
				{
					MaskProvider.Set(base.Text);
					base.Text = MaskProvider.ToString(true, true);
				}
			}					
		}
	}

	public string UnmaskedText
	{
		get
		{
			if (_editMask.Length > 0)
			{
				return MaskProvider.ToString(false, false);
			}

			return Text;
		}
	}

	public bool CanEdit()
	{
		return true;
	}

	char _promptChar = '_';
	public char PromptCharacter
	{
		get
		{
			return _promptChar;
		}

		set
		{
			_promptChar = value;
			if (MaskProvider != null)
				MaskProvider.PromptChar = value;
		}
	}

	public int CaretCharIndex
	{
		get
		{
			return SendMessageWithWParam(EM_LINEFROMCHAR, this.SelectionStart);
		}
	}

	public int EditStatus
	{
		get
		{
			return SendMessage(EM_GETLINECOUNT);
		}
	}

	internal bool CanAcceptChar(char c, int pos)
	{
		MaskedTextResultHint hint = MaskedTextResultHint.Success;
		return MaskProvider.VerifyChar(c, pos, out hint);
	}

	private void DeleteChars(Keys key, int start, int length)
	{
		_caret = start;
		// With no selection, Backspace removes the character before the caret (start 3 deletes
		// position 2) and Delete removes the one at the caret; each does nothing at its own edge
		// of the mask.
		if (length == 0)
		{
			if (key == Keys.Back)
			{
				if (start == 0)
					return;
				start--;
			}
			else if (start + length == MaskProvider.Length)
			{
				return;
			}
		}

		int testPosition;
		MaskedTextResultHint hint;
		// RemoveAt takes an inclusive end, so a selection of 4 from position 2 removes positions 2
		// to 5.
		int end = length > 0 ? start + length - 1 : start;
		string oldText = MaskProvider.ToString();
		if (MaskProvider.RemoveAt(start, end, out testPosition, out hint))
		{
			if (MaskProvider.ToString() != oldText)
			{
				UpdateText(MaskProvider.ToString(true, true), true, false);
				_caret = start;
			}
			else if (length > 0)
			{
				_caret = start;
			}
			else if (hint == MaskedTextResultHint.NoEffect)
			{
				if (key == Keys.Delete)
				{
					_caret = MaskProvider.FindEditPositionFrom(start, true);
				}
				else
				{
					if (MaskProvider.FindAssignedEditPositionFrom(start, true) == MaskedTextProvider.InvalidIndex)
						_caret = MaskProvider.FindAssignedEditPositionFrom(start, false);
					else
						_caret = MaskProvider.FindEditPositionFrom(start, false);

					if (_caret != MaskedTextProvider.InvalidIndex)
						_caret++;
				}

				if (_caret == MaskedTextProvider.InvalidIndex)
					_caret = start;
			}
			else if (key == Keys.Back)
			{
				_caret = start;
			}
		}

		SelectionStart = _caret;
		SelectionLength = 0;
	}

	protected internal void SetText(string text)
	{
		base.Text = text;
		if (!string.IsNullOrEmpty(_editMask) && MaskProvider != null)
			MaskProvider.Set(text);
	}

	private bool PlaceChar(MaskedTextProvider provider, char c, int pos, int selectionLength, bool overwrite, out MaskedTextResultHint hint)
	{
		// Seeded with pos so _caret is defined even past the end of the mask; each provider call
		// overwrites it with the position actually used.
		_caret = pos;
		if (pos < MaskProvider.Length)
		{
			if (selectionLength > 0)
			{
				int end = pos + selectionLength - 1;
				return provider.Replace(c, pos, end, out _caret, out hint);
			}

			if (overwrite)
				return provider.Replace(c, pos, out _caret, out hint);

			return provider.InsertAt(c, pos, out _caret, out hint);
		}

		hint = MaskedTextResultHint.UnavailableEditPosition;
		return false;
	}

	protected override void OnKeyDown(KeyEventArgs e)
	{
		base.OnKeyDown(e);
		if (_editMask.Length > 0)
		{
			Keys key = e.KeyCode;
			// Only the Default mode lets Insert toggle between inserting and overwriting; the
			// fixed modes ignore the key.
			if (key == Keys.Insert && e.Modifiers == Keys.None && _insertKeyMode == InsertKeyMode.Default)
			{
				_overwrite = !_overwrite;
				return;
			}

			// Ctrl+H acts as Backspace; any other Ctrl+letter is left to the base control and its
			// KeyPress is skipped.
			if (e.Control && char.IsLetter((char)key))
			{
				if (key == Keys.H)
				{
					key = Keys.Back;
				}
				else
				{
					_handleKeyPress = false;
					return;
				}
			}

			if (key == Keys.Delete || key == Keys.Back)
			{
				if (!ReadOnly)
				{
					int start = SelectionStart;
					int length = SelectionLength;
					Keys modifiers = e.Modifiers;
					if (modifiers != Keys.Shift)
					{
						// Ctrl at the start of the text: Delete moves start to Length minus the
						// selection length, and Backspace turns the selection into a caret just
						// past it, e.g. a selection of 3 in a mask of 10 gives start 4, length 0,
						// so position 3 is deleted.
						if (modifiers == Keys.Control && start == 0)
						{
							if (key == Keys.Delete)
							{
								start = MaskProvider.Length - length;
							}
							else
							{
								start = length == MaskProvider.Length ? length : length + 1;
								length = 0;
							}
						}
					}
					else if (key == Keys.Delete)
					{
						key = Keys.Back;
					}

					if (!_handleKeyPress)
						_handleKeyPress = true;

					DeleteChars(key, start, length);
					// The edit is already done, so the KeyPress that would follow is suppressed.
					e.SuppressKeyPress = true;
				}
			}
		}
	}

	protected override void OnKeyPress(KeyPressEventArgs e)
	{
		base.OnKeyPress(e);
		if (_editMask.Length > 0)
		{
			if (!_handleKeyPress)
			{
				_handleKeyPress = true;
				return;
			}

			if (!ReadOnly)
			{
				MaskedTextResultHint hint;
				int start = SelectionStart;
				int length = SelectionLength;
				bool overwrite = IsOverwriteMode;
				string oldText = MaskProvider.ToString();
				// Once every required position is filled, typing overwrites instead of inserting,
				// so no character is pushed off the end.
				if (MaskProvider.MaskCompleted)
					overwrite = true;

				if (PlaceChar(MaskProvider, e.KeyChar, start, length, overwrite, out hint))
				{
					if (MaskProvider.ToString() != oldText)
						UpdateText(MaskProvider.ToString(true, true), true, false);

					// _caret is where the character landed, possibly past a literal, so the caret
					// goes one beyond it.
					_caret = _caret + 1;
					SelectionStart = _caret;
				}

				if (length > 0 && e.KeyChar != '\t' && e.KeyChar != '\r')
					SelectionLength = 0;

				e.Handled = true;
			}
		}
	}

	internal void ApplyMaskedText()
	{
		if (_editMask.Length > 0)
			UpdateText(MaskProvider.ToString(true, true), false, false);
	}

	protected override void OnTextChanged(EventArgs e)
	{
		base.OnTextChanged(e);
	}

	private void UpdateText(string text, bool raiseTextChanged, bool keepCaret)
	{
		// The window text is set through Win32 rather than the Text property, whose setter would
		// feed the string back into InsertString; TextChanged is raised by hand only when asked.
		_settingText = true;
		try
		{
			if (keepCaret)
				_caret = SelectionStart;

			Win32.SetWindowText(Handle, text);

			if (raiseTextChanged)
				OnTextChanged(EventArgs.Empty);

			if (keepCaret)
				SelectionStart = _caret;
		}
		finally
		{
			_settingText = false;
		}
	}

	private void InsertString(string text, int start, int length)
	{
		// Edits a clone, so MaskProvider stays unchanged until the whole string is placed and the
		// two can be compared below.
		MaskedTextProvider provider = (MaskedTextProvider)MaskProvider.Clone();
		int end = start + length - 1;
		MaskedTextResultHint hint = MaskedTextResultHint.NoEffect;
		for (int i = 0; i < text.Length; i++)
		{
			char c = text[i];
			if (char.IsControl(c))
				continue;

			// When the character is not the literal at this position, start advances to the next
			// editable position; characters with none left are dropped.
			if (!MaskProvider.VerifyEscapeChar(c, start))
			{
				int pos = provider.FindEditPositionFrom(start, true);
				if (pos == MaskedTextProvider.InvalidIndex)
					continue;
				start = pos;
			}

			// Characters replace one position at a time while inside the original range, then are
			// inserted. Pasting "12" over positions 0 to 4 replaces 0 and 1, leaves start at 2,
			// and the RemoveAt below clears 2 to 4.
			int replaceLength = end >= start ? 1 : 0;
			if (PlaceChar(provider, c, start, replaceLength, replaceLength > 0, out hint))
				start = _caret + 1;
			else
				start++;
		}

		if (length > 0 && start <= end)
			provider.RemoveAt(start, end, out _caret, out hint);

		_caret = start;
		bool changed = MaskProvider.ToString() != provider.ToString();
		MaskProvider = provider;
		if (changed)
			UpdateText(MaskProvider.ToString(true, true), true, false);

		_caret = start;
		SelectionStart = start;
		SelectionLength = 0;
	}

	public override string Text
	{
		get
		{
			if (_editMask.Length > 0 && !_settingText)
				return MaskProvider.ToString(true, true);

			return base.Text;
		}

		set
		{
			if (_editMask.Length == 0)
			{
				base.Text = value;
				return;
			}

			// Null or empty clears every position; any other value replaces the whole content
			// through InsertString.
			if (string.IsNullOrEmpty(value))
			{
				DeleteChars(Keys.Delete, 0, MaskProvider.Length);
				return;
			}

			InsertString(value, 0, MaskProvider.Length);
		}
	}

	public override string SelectedText
	{
		get
		{
			return base.SelectedText;
		}

		set
		{
			base.SelectedText = value;
		}
	}

	public override int SelectionLength
	{
		get
		{
			return base.SelectionLength;
		}

		set
		{
			base.SelectionLength = value;
		}
	}

	protected override void OnMouseUp(MouseEventArgs e)
	{
		base.OnMouseUp(e);
	}

	private bool IsOverwriteMode
	{
		get
		{
			if (Mask.Length > 0)
			{
				switch (_insertKeyMode)
				{
					case InsertKeyMode.Default:
						return _overwrite;
					case InsertKeyMode.Insert:
						return false;
					case InsertKeyMode.Overwrite:
						return true;
				}
			}

			return false;
		}
	}

	private void PasteFromClipboard()
	{
		string text;
		try
		{
			text = Clipboard.GetText();
		}
		catch (Exception)
		{
			return;
		}

		// An empty clipboard deletes the selection, as pasting nothing would; a clipboard failure
		// above leaves the text untouched.
		if (string.IsNullOrEmpty(text))
		{
			DeleteChars(Keys.Delete, SelectionStart, SelectionLength);
			return;
		}

		InsertString(text, SelectionStart, SelectionLength);
	}

	protected override void WndProc(ref Message m)
	{
		// Pastes are taken over only when a mask is set; otherwise the TextBox pastes normally.
		if (m.Msg == WM_PASTE && Mask.Length > 0)
		{
			PasteFromClipboard();
			return;
		}

		base.WndProc(ref m);
	}

	protected bool IsLocked()
	{
		return _locked;
	}

	internal int CharFromPoint(Point pt)
	{
		return SendMessageWithPoint(EM_CHARFROMPOS, pt);
	}

	internal int SelectionEnd()
	{
		// EM_GETSEL returns the selection end in the high word.
		return Win32.HIWORD(SendMessage(EM_GETSEL));
	}

	/// <summary>
	/// Runs the message through this control's own WndProc, so the WM_PASTE interception applies
	/// here too; the result is truncated to int.
	/// </summary>
	internal int SendMessage(int msg)
	{
		Message m = Message.Create(Handle, msg, IntPtr.Zero, IntPtr.Zero);
		WndProc(ref m);
		return (int)m.Result;
	}

	internal int SendMessageWithWParam(int msg, int wParam)
	{
		Message m = Message.Create(Handle, msg, (IntPtr)wParam, IntPtr.Zero);
		WndProc(ref m);
		return (int)m.Result;
	}

	internal int SendMessageWithPoint(int msg, Point pt)
	{
		Message m = Message.Create(Handle, msg, IntPtr.Zero, Win32.IntPtrFromPoint(pt));
		WndProc(ref m);
		return (int)m.Result;
	}

	internal int SendMessageRaw(int msg, IntPtr wParam, IntPtr lParam)
	{
		Message m = Message.Create(Handle, msg, wParam, lParam);
		WndProc(ref m);
		return (int)m.Result;
	}
}
