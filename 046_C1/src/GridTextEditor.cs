/*
 * Edits a grid cell in place. C1EditorInitialize takes the cell value and an attribute dictionary,
 * and C1EditorUpdateBounds takes the cell rectangle. UpdateLayout then sizes the box, optionally
 * growing it past the cell, and places the text by content alignment. Enter, Escape and Tab are
 * not typed into the text; C1EditorKeyDownFinishEdit and the static ShouldFinish* helpers decide
 * from a key and the caret position when a text, date or combo edit ends. A selected range can be
 * dragged out.
 */
using System;

using System.ComponentModel.Design;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;

using System.Drawing.Design;
using C1.Util.Win;

using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;


internal class GridTextEditor : MaskedInputBox
{
	/// <summary>
	/// DragStart and DragLength hold the selected range under the mouse, recorded in OnMouseMove; a
	/// press on that range sets DragPending so the next move starts a drag.
	/// </summary>
	internal int DragLength = 0;

	/// <summary>
	/// Lets UpdateLayout make the box taller than the cell, within TextBounds.
	/// </summary>
	internal bool AllowGrow;
	private ContentAlignment contentAlignment = ContentAlignment.TopLeft;
	/// <summary>
	/// Set during C1EditorInitialize so that OnTextChanged neither raises TextChanged nor lays out
	/// in the middle of setup.
	/// </summary>
	private bool suppressTextChanged;

	internal Rectangle TextBounds = Rectangle.Empty;
	private Rectangle cellBounds = Rectangle.Empty;

	internal bool EndOnArrows;
	internal bool AcceptTab;
	internal bool AcceptShiftTab;

	/// <summary>
	/// Separate masked box used only to produce formatted text for C1EditorFormat.
	/// </summary>
	private MaskedInputBox formatter = new MaskedInputBox();
	private bool isMultilineChanging;

	internal bool DragEnabled;
	internal bool DragPending;

	internal int DragStart;
	internal GridTextEditor()
	{
		Visible = false;
		BorderStyle = BorderStyle.None;
		formatter.PromptCharacter = ' ';
		Size = new Size(0, 0);
	}
	internal bool IsMultilineChanging
	{
		get
		{
			return isMultilineChanging;
		}
		private set
		{
			isMultilineChanging = value;
		}
	}
	private string FormatDate(DateTime value, string mask, string format)
	{
		if (string.IsNullOrEmpty(mask))
		{
			return value.ToString(format);
		}
		// Candidates are the column format first, then the current culture's patterns. Each
		// rendering the mask verifies competes on its reported test position: the furthest wins,
		// and earlier candidates keep ties. Patterns that throw are skipped, and value.ToString()
		// remains if none fits.
		List<string> patterns = new List<string>();
		if (!string.IsNullOrEmpty(format))
		{
			patterns.Add(format);
		}
		DateTimeFormatInfo formatInfo = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat;
		patterns.AddRange(formatInfo.GetAllDateTimePatterns());
		MaskedTextProvider maskedTextProvider = new MaskedTextProvider(mask);
		int num = -1;
		string result = value.ToString();
		foreach (string item in patterns)
		{
			try
			{
				int testPosition;
				MaskedTextResultHint resultHint;
				string text;
				DateTime date;
				date = value;
				text = date.ToString(item);
				if (maskedTextProvider.VerifyString(text, out testPosition, out resultHint) && testPosition > num)
				{
					num = testPosition;
					result = text;
				}
			}
			catch (FormatException)
			{
			}
			catch (ArgumentOutOfRangeException)
			{
			}
		}
		return result;
	}
	private void UpdateLayout(bool keepSelection = false)
	{
		// Needed height is a font height plus one pixel per line: 3 lines at 15 pixels give 3*15+3
		// = 48.
		Rectangle bounds = cellBounds;
		int count = EditStatus;
		int num = (int)Math.Round(Font.GetHeight());
		int num2 = count * num + count;
		int num3 = bounds.Width - 2;
		// Growing keeps one cell edge fixed and extends toward the side with more room in
		// TextBounds. Example: a cell at Y 100 to 120 inside TextBounds 0 to 300 has 120 above and
		// 200 below, so it grows down, to min(48 + 2, 200).
		if (AllowGrow && num2 > bounds.Height)
		{
			int num4 = cellBounds.Bottom - TextBounds.Top;
			int num5 = TextBounds.Bottom - cellBounds.Top;
			bool flag = num4 > num5;
			int height;
			if (num4 > num5)
			{
				height = Math.Min(num2 + 2, num4);
			}
			else
			{
				height = Math.Min(num2 + 2, num5);
			}
			bounds.Height = height;
			Point point = cellBounds.Location;
			if (flag)
			{
				point.Y = cellBounds.Bottom - height;
				bounds.Location = point;
			}
			// Bit 0x800000 of the value at -16 is set while grown and cleared otherwise; -8388609
			// is its complement, so only that bit changes. The grown width keeps 5 pixels back
			// instead of 2.
			int num6 = Win32.GetWindowLong(Handle, -16);
			num3 = bounds.Width - 5;
			if ((num6 & 0x800000) == 0)
			{
				num6 |= 0x800000;
				Win32.SetWindowLong(Handle, -16, num6);
			}
		}
		else
		{
			int num7 = Win32.GetWindowLong(Handle, -16);
			if ((num7 & 0x800000) != 0)
			{
				num7 &= -8388609;
				Win32.SetWindowLong(Handle, -16, num7);
			}
			// Text taller than a non-growing cell turns Multiline off, and IsMultilineChanging is
			// true only during that switch.
			if (num2 > bounds.Height)
			{
				IsMultilineChanging = true;
				base.Multiline = false;
				IsMultilineChanging = false;
			}
		}
		base.Location = bounds.Location;
		base.Size = bounds.Size;
		// The text rectangle starts 2 pixels in and shifts down by the spare height: a 40 pixel
		// box needing 16 moves 12 for Middle and 24 for Bottom; Top alignment, or no spare height,
		// stays put.
		Win32.RECT rect = new Win32.RECT(2, 0, num3, bounds.Height);
		int num8 = rect.Height - num2;
		switch (contentAlignment)
		{
		case ContentAlignment.MiddleLeft:
		case ContentAlignment.MiddleCenter:
		case ContentAlignment.MiddleRight:
			if (num8 > 0)
			{
				rect.Offset(0, num8 / 2);
			}
			break;
		case ContentAlignment.BottomLeft:
		case ContentAlignment.BottomCenter:
		case ContentAlignment.BottomRight:
			if (num8 > 0)
			{
				rect.Offset(0, num8);
			}
			break;
		}
		Win32.SendMessageRect(Handle, 179, IntPtr.Zero, ref rect);
		// Unless keepSelection is set, EndOnArrows sets the selection length to the whole text,
		// which ShouldFinishTextEdit then treats as all selected.
		if (TextLength > 0 && EndOnArrows && !keepSelection)
		{
			SelectionLength = TextLength;
		}
		ScrollToCaret();
	}
	protected override void OnTextChanged(EventArgs e)
	{
		if (!suppressTextChanged)
		{
			base.OnTextChanged(e);
			UpdateLayout(true);
		}
	}
	protected override void OnVisibleChanged(EventArgs e)
	{
		base.OnVisibleChanged(e);
		if (Visible)
		{
			ApplyMaskedText();
			UpdateLayout();
		}
	}
	protected override void OnKeyPress(KeyPressEventArgs e)
	{
		base.OnKeyPress(e);
		if (!e.Handled)
		{
			// Enter, Escape and Tab are marked handled so they are not taken as typed characters.
			if (e.KeyChar == '\r' || e.KeyChar == '\u001b' || e.KeyChar == '\t')
			{
				e.Handled = true;
			}
			if (e.KeyChar == '\u263b')
			{
				e.Handled = true;
			}
		}
	}
	protected override bool IsInputKey(Keys keyData)
	{
		// Tab with any mix of Shift, Control or Alt counts as input, so it reaches the box rather
		// than moving focus.
		if ((keyData & ~(Keys.Shift | Keys.Control | Keys.Alt)) == Keys.Tab)
		{
			return true;
		}
		return base.IsInputKey(keyData);
	}
	private bool IsMouseOverRange(int start, int length)
	{
		if (DragEnabled)
		{
			Point point = Control.MousePosition;
			point = PointToClient(point);
			// The low word of CharFromPoint's result is taken as the character index. The end is
			// included, so start 3 and length 4 match indexes 3 to 7, and a zero length never
			// matches.
			int charIndex = Win32.LOWORD(CharFromPoint(point));
			int end = start + length;
			if (length > 0 && charIndex >= start && charIndex <= end)
			{
				return true;
			}
		}
		return false;
	}
	protected override void OnMouseDown(MouseEventArgs e)
	{
		base.OnMouseDown(e);
		if (IsMouseOverRange(DragStart, DragLength))
		{
			DragPending = true;
		}
	}
	protected override void OnMouseMove(MouseEventArgs e)
	{
		base.OnMouseMove(e);
		if (DragPending)
		{
			// The press may have moved the caret, so the recorded range is reselected before
			// dragging.
			SelectionStart = DragStart;
			SelectionLength = DragLength;
			DragPending = false;
			DoDragDrop(SelectedText, DragDropEffects.Copy | DragDropEffects.Move);
		}
		else if (IsMouseOverRange(SelectionStart, SelectionLength))
		{
			DragStart = SelectionStart;
			DragLength = SelectionLength;
			Cursor = Cursors.Default;
		}
		else
		{
			Cursor = Cursors.IBeam;
			DragStart = (DragLength = 0);
		}
	}
	protected override void OnMouseUp(MouseEventArgs e)
	{
		base.OnMouseUp(e);
		DragStart = (DragLength = 0);
		DragPending = false;
	}
	public void C1EditorInitialize(object value, IDictionary ea)
	{
		suppressTextChanged = true;
		base.TabStop = false;
		Visible = false;
		base.AutoSize = false;
		GridTextEditor eiEditor = this;
		eiEditor.AcceptsReturn = true;
		string text = (Mask = (string)EmbeddedEditorHost.GetAttributeOrDefault(ea, "EditMask", ""));

		formatter.Mask = text;
		string text2 = (string)EmbeddedEditorHost.GetAttributeOrDefault(ea, "Format", "");
		// DateTime values go through FormatDate to fit the mask; other values use ToString, and
		// null gives empty text.
		if (value is DateTime)
		{
			eiEditor.Text = FormatDate((DateTime)value, text, text2);
		}
		else
		{
			string text3 = ((value != null) ? value.ToString() : "");
			SetText(text3);
		}
		base.Multiline = true;
		base.BackColor = Color.FromArgb(255, (Color)EmbeddedEditorHost.GetAttributeOrDefault(ea, "BackColor", base.BackColor));
		base.ForeColor = Color.FromArgb(255, (Color)EmbeddedEditorHost.GetAttributeOrDefault(ea, "ForeColor", base.ForeColor));
		base.Font = (Font)EmbeddedEditorHost.GetAttributeOrDefault(ea, "Font", Font);
		ReadOnly = (bool)EmbeddedEditorHost.GetAttributeOrDefault(ea, "ReadOnly", false);
		MaxLength = (int)EmbeddedEditorHost.GetAttributeOrDefault(ea, "MaxLength", 0);
		WordWrap = (bool)EmbeddedEditorHost.GetAttributeOrDefault(ea, "WordWrap", true);
		contentAlignment = (ContentAlignment)EmbeddedEditorHost.GetAttributeOrDefault(ea, "ContentAlignment", ContentAlignment.TopLeft);
		EndOnArrows = (bool)EmbeddedEditorHost.GetAttributeOrDefault(ea, "EndOnArrowsWhenAllSelected", false);
		AcceptTab = (bool)EmbeddedEditorHost.GetAttributeOrDefault(ea, "AcceptTab", false);
		AcceptShiftTab = (bool)EmbeddedEditorHost.GetAttributeOrDefault(ea, "AcceptShiftTab", false);
		// Each of the nine alignments matches exactly one of these three checks, by its horizontal
		// part.
		if (contentAlignment == ContentAlignment.BottomLeft || contentAlignment == ContentAlignment.MiddleLeft || contentAlignment == ContentAlignment.TopLeft)
		{
			eiEditor.TextAlign = HorizontalAlignment.Left;
		}
		if (contentAlignment == ContentAlignment.BottomCenter || contentAlignment == ContentAlignment.MiddleCenter || contentAlignment == ContentAlignment.TopCenter)
		{
			eiEditor.TextAlign = HorizontalAlignment.Center;
		}
		if (contentAlignment == ContentAlignment.BottomRight || contentAlignment == ContentAlignment.MiddleRight || contentAlignment == ContentAlignment.TopRight)
		{
			eiEditor.TextAlign = HorizontalAlignment.Right;
		}
		suppressTextChanged = false;
	}
	public object C1EditorGetValue()
	{
		return UnmaskedText;
	}
	public void C1EditorSetValue(object value)
	{
		// value must be non-null, since ToString is called on it directly.
		Text = value.ToString();
	}
	public UITypeEditorEditStyle C1EditorGetStyle()
	{
		return UITypeEditorEditStyle.None;
	}
	public bool C1EditorValueIsValid()
	{
		return CanEdit();
	}
	public void C1EditorUpdateBounds(Rectangle r)
	{
		// Clears bit 0x800000 as non-grown layouts do, then keeps the rectangle as cellBounds for
		// later UpdateLayout calls.
		int num = Win32.GetWindowLong(Handle, -16);
		if ((num & 0x800000) != 0)
		{
			num &= -8388609;
			Win32.SetWindowLong(Handle, -16, num);
		}
		Bounds = r;
		Win32.RECT rect = new Win32.RECT(2, 0, r.Width - 5, r.Height);
		Win32.SendMessageRect(Handle, 179, IntPtr.Zero, ref rect);
		cellBounds = r;
	}
	public bool C1EditorKeyDownFinishEdit(KeyEventArgs e)
	{
		return ShouldFinishTextEdit(this, e, EndOnArrows);
	}
	public string C1EditorFormat(object val, string mask)
	{
		// val must be non-null; each call replaces the formatter's mask.
		formatter.Mask = mask;
		formatter.Text = val.ToString();
		return formatter.Text;
	}
	internal static bool ShouldFinishTextEdit(TextBox textBox, KeyEventArgs e, bool endOnArrows)
	{
		bool result = false;
		int selectionStart = textBox.SelectionStart;
		int selectionLength = textBox.SelectionLength;
		int textLength = textBox.TextLength;
		Keys keyData = e.KeyData;
		bool flag = (keyData & Keys.Shift) != 0;
		switch (e.KeyCode)
		{
		// Without Shift, Left ends the edit at the start with nothing selected, or with
		// endOnArrows when the selection length equals the text length.
		case Keys.Left:
			if (!flag)
			{
				if (selectionStart == 0 && selectionLength == 0)
				{
					result = true;
				}
				else if (endOnArrows && selectionLength == textLength)
				{
					result = true;
				}
			}
			break;
		case Keys.Right:
			if (!flag)
			{
				// The caret is past the last character: for "abc" a start of 3 ends the edit, and
				// empty text ends it at once since 0 > -1.
				if (selectionStart > textLength - 1)
				{
					result = true;
				}
				else if (endOnArrows && selectionLength == textLength)
				{
					result = true;
				}
			}
			break;
		case Keys.Escape:
			result = true;
			break;
		case Keys.Up:
		{
			// Up ends the edit only when message 201 for the caret index returns 0; Down compares
			// that value with message 186's result minus one.
			int currentLine = Win32.SendMessage(textBox.Handle, 201, new IntPtr(textBox.SelectionStart), IntPtr.Zero);
			result = currentLine == 0;
			break;
		}
		case Keys.Down:
		{
			int lineCount = Win32.SendMessage(textBox.Handle, 186, IntPtr.Zero, IntPtr.Zero);
			int currentLine = Win32.SendMessage(textBox.Handle, 201, new IntPtr(textBox.SelectionStart), IntPtr.Zero);
			result = currentLine >= lineCount - 1;
			break;
		}
		case Keys.Prior:
			result = true;
			break;
		case Keys.Next:
			result = true;
			break;
		case Keys.Tab:
			result = true;
			break;
		case Keys.End:
		case Keys.Home:
			break;
		}
		return result;
	}
	internal static bool ShouldFinishDateEdit(DateTimePicker picker, KeyEventArgs e)
	{
		switch (e.KeyCode)
		{
		case Keys.Tab:
		case Keys.Return:
			// ShowUpDown is flipped twice, so it ends with its previous value.
			picker.ShowUpDown = !picker.ShowUpDown;
			picker.ShowUpDown = !picker.ShowUpDown;
			return true;
		case Keys.Escape:
			e.Handled = true;
			return true;
		default:
			return false;
		}
	}
	internal static bool ShouldFinishComboEdit(ComboBox comboBox, KeyEventArgs e)
	{
		bool isDropDownList = comboBox.DropDownStyle == ComboBoxStyle.DropDownList;
		int selectionStart = comboBox.SelectionStart;
		int selectionLength = comboBox.SelectionLength;
		switch (e.KeyCode)
		{
		case Keys.Tab:
		case Keys.Prior:
		case Keys.Next:
			return true;
		case Keys.Return:
			return e.Modifiers == Keys.None;
		case Keys.Escape:
			e.Handled = true;
			return true;
		// A DropDownList ends the edit on Left or Right at once; an editable combo ends it only at
		// the matching edge with nothing selected.
		case Keys.Left:
			if (isDropDownList)
			{
				return true;
			}
			if (selectionStart == 0 && selectionLength == 0)
			{
				return true;
			}
			break;
		case Keys.Right:
			if (isDropDownList)
			{
				return true;
			}
			if (selectionStart >= comboBox.Text.Length && selectionLength == 0)
			{
				return true;
			}
			break;
		}
		return false;
	}
}
