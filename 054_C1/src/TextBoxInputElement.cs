/*
 * Wraps a single-line WinForms TextBox inside an input panel element and forwards its clicks,
 * keys, mouse and focus events to the owning input component. The text is snapshotted into
 * m_prevText when focus enters or a value is committed or set through SetText. TextChanged then
 * marks the element as editing. Enter validates and commits, Escape restores the snapshot, and
 * leaving the element runs validation before committing. Styling comes from two ApplyStyles
 * overloads plus UpdateStyle, which map the stored horizontal alignment and enabled or hot state
 * onto the inner element's style.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using C1.Framework;
using C1.Win;
using C1.Win.BrataRel;

internal class TextBoxInputElement : XInputElement
{
	internal TextBoxInputElement ( InputTextBox owner )
		: base(owner)
	{
	}

	protected override void Initialize()
	{
		base.Initialize();
		// The inner element must exist before anything else here, since every property and handler
		// reads the TextBox through m_child.
		m_child = new InputTextBoxElement(this);
		((ArrayList)Children).Add(m_child);

		TextBox box = m_child.TextBox;
		// Caps input at 250 characters and keeps the box single-line, so Tab and Return are left
		// to the panel and the key handlers below.
		box.MaxLength = 250;
		box.AcceptsTab = false;
		box.TabStop = false;
		box.AcceptsReturn = false;
		box.Multiline = false;

		// Hook up to TextBox input events
		box.Click += new EventHandler(TextBox_Click);
		box.DoubleClick += new EventHandler(TextBox_DoubleClick);
		box.TextChanged += new EventHandler(TextBox_TextChanged);
		box.GotFocus += new EventHandler(TextBox_GotFocus);
		box.LostFocus += new EventHandler(TextBox_LostFocus);
		box.KeyDown += new KeyEventHandler(TextBox_KeyDown);
		box.KeyUp += new KeyEventHandler(TextBox_KeyUp);
		box.KeyPress += new KeyPressEventHandler(TextBox_KeyPress);
		box.MouseDown += new MouseEventHandler(TextBox_MouseDown);
		box.MouseMove += new MouseEventHandler(TextBox_MouseMove);
		box.MouseUp += new MouseEventHandler(TextBox_MouseUp);
	}

	protected override Control HostedControl
	{
		get
		{
			return m_child.TextBox;
		}
	}

	internal HorizontalAlignment TextAlignment
	{
		get
		{
			return m_horizontalAlignment;
		}
		set
		{
			if (m_horizontalAlignment != value)
			{
				m_horizontalAlignment = value;
				ReapplyTheme();
			}
		}
	}

	internal TextBox InnerTextBox
	{
		get
		{
			return m_child.TextBox;
		}
	}

	internal bool ReadOnly
	{
		get
		{
			return m_child.ReadOnly;
		}
		set
		{
			m_child.ReadOnly = value;
		}
	}

	internal string EditorText
	{
		get
		{
			return m_child.CueBanner;
		}
		set
		{
			m_child.CueBanner = value;
		}
	}

	internal InitialSelection InitialSelectionMode
	{
		get
		{
			return m_child.SelectionMode;
		}
		set
		{
			m_child.SelectionMode = value;
		}
	}

	internal override int ElementHeight
	{
		get
		{
			// Returns -1 when the inner element sizes itself, and its fixed height otherwise.
			return ((Element)m_child).AutoHeight == false ? ((Element)m_child).Height : -1;
		}
		set
		{
			((Element)m_child).Height = value;
		}
	}

	internal override int ElementWidth
	{
		get
		{
			return ((Element)m_child).AutoWidth == false ? ((Element)m_child).Width : -1;
		}
		set
		{
			((Element)m_child).Width = value;
		}
	}

	internal override C1.Framework.Element LayoutElement
	{
		get
		{
			return m_child;
		}
	}

	public override void Render(Graphics g, Rectangle bounds)
	{
		base.Render (g, bounds);

		// Draw editor's horizontal border lines
		DrawEditorUnderline(g, bounds, InnerTextBox.Focused);
	}

	protected override bool UpdateStyle(C1.Framework.DynamicStyle style, Element elem)
	{
		// Returns true only for the style named "TextBoxElement", after filling its border and
		// colors. Every other style is left untouched and reported as not handled.
		StyleColorSet colorSet = ((InputPanelStyles)style.Owner).InputStyle.ColorSet;
		if (style.Name == "TextBoxElement")
		{
			style.Border = new C1.Framework.Thickness(1,1,1,1);

			if (IsEnabled == false)
			{
				style.BackBrushProvider = colorSet.GetBrushProvider(StyleColor.BoxDisabledBackground);
				style.ForeColor = colorSet[StyleColor.BoxDisabledText];
				style.BorderBrush = colorSet.GetBrush(StyleColor.BoxDisabledBorder);
			}
			else
			{
				style.BackBrushProvider = colorSet.GetBrushProvider(StyleColor.BoxBackground);
				style.ForeColor = InputComponent.Style.ResolveForeColor(colorSet[StyleColor.BoxText]);

				StyleColor styleColor = StyleColor.BoxBorder;
				// The border turns hot both under the pointer and while the box holds focus, since
				// IsScrollingIntoView is set on TextBox focus and cleared on its loss.
				if (IsScrollingIntoView || IsHot)
					styleColor = StyleColor.BoxHotBorder;
				else
					styleColor = StyleColor.BoxBorder;
				style.BorderBrush = colorSet.GetBrush(styleColor);
			}
			return true;
		}
		return false;
	}

	internal override void ApplyStyles(InputPanelStyles res)
	{
		this.ApplyComponentSize();

		InputStyleAdapter helper = InputComponent.Style;
		this.Style = helper.ApplyElementStyle(this, res[XCoreStyles.TopAlignedContents]);

		C1.Framework.Style style = helper.ApplyFontOverrides(res[XElementStyles.TextBoxElement], true);

		// Maps the WinForms alignment onto the style's near/center/far scale, so Left becomes Near
		// and Right becomes Far.
		switch (m_horizontalAlignment)
		{
			case HorizontalAlignment.Left:
				style.HorizontalAlignment = Alignment.Near;
				break;
			case HorizontalAlignment.Center:
				style.HorizontalAlignment = Alignment.Center;
				break;
			case HorizontalAlignment.Right:
				style.HorizontalAlignment = Alignment.Far;
				break;
		}

		LayoutElement.Style = style;
	}

	/// <summary>
	/// Handles the StyleSet variant. It clones the component style with top vertical alignment and
	/// the mapped horizontal alignment, then applies it to every state of the text box style.
	/// </summary>
	internal override void ApplyStyles(StyleHost.StyleSet res)
	{
		this.ApplyComponentSize();

		InputStyleAdapter helper = InputComponent.Style;
		this.Style = helper.ApplyToAllStates(res[CoreStyles.TopAlignedElement]);

		this.GetPaddedStyle();

		InputStyleAdapter style = helper.CreateClone();
		style.VerticalAlignment = InputContentAlignment.Near;

		switch (m_horizontalAlignment)
		{
			case HorizontalAlignment.Left:
				style.HorizontalAlignment = InputContentAlignment.Near;
				break;
			case HorizontalAlignment.Center:
				style.HorizontalAlignment = InputContentAlignment.Center;
				break;
			case HorizontalAlignment.Right:
				style.HorizontalAlignment = InputContentAlignment.Far;
				break;
		}
		LayoutElement.Style = style.ApplyToAllStates(res[CoreStyles.TextBoxElement]);
	}

	internal override void OnHotChanged()
	{
		// When the panel draws its own focus border, a repaint is enough and the inner style's
		// background is not swapped.
		if (IsPanelFocusBorderEnabled)
		{
			this.Invalidate();
			return;
		}

		C1.Framework.Style elemStyle = ((Element)m_child).Style;
		C1.Win.BrataRel.BrataRel ip = InputComponent.InputPanel;

		if (ip != null && elemStyle != null)
		{
			C1.Framework.Style textboxStyle = ip.PointerState[CoreStyles.TextBoxElement];

			// Copies the hot background when the inner element is hot or the box is focused, and
			// the normal background otherwise.
			if (((Element)m_child).IsHot || IsScrollingIntoView)
			{
				elemStyle.BackImage = textboxStyle.Hot.BackImage;
				elemStyle.BackBrush = textboxStyle.Hot.BackBrush;
			}
			else
			{
				elemStyle.BackImage = textboxStyle.BackImage;
				elemStyle.BackBrush = textboxStyle.BackBrush;
			}
			this.Invalidate();
		}
	}

	protected override void OnStateChanged(C1.Framework.Element.ElementFlags oldFlags)
	{
		// The m_child check skips state changes that arrive before Initialize has created the
		// inner element.
		if ((null != m_child) && (Enabled != ((oldFlags & ElementFlags.Disabled) == ElementFlags.Disabled)))
			this.Invalidate();
	}

	public override void OnValidating(System.ComponentModel.CancelEventArgs e)
	{
		this.Validated = true;
		
		// The tooltip flag is cleared before the base validation runs. If validation cancels, the
		// flag is restored and Validated is reset, so the element stays in its failed state.
		if (IsEditing || IsTooltipShown)
		{
			IsTooltipShown = false;
			base.OnValidating(e);
			if (e.Cancel)
			{
				IsTooltipShown = true;
				this.Validated = false;
				return;
			}

			// A successful validation commits only when the text was actually edited.
			if (IsEditing)
				PrepareForCommit(); // User edited value. We need to commit changes.
		}
	}

	public override bool IsInputKey(Keys keyData)
	{
		if (IsEditing)
		{
			// While editing, Return and Escape are treated as input keys, so they reach
			// TextBox_KeyDown instead of being consumed by the form.
			if ( keyData == Keys.Return || keyData == Keys.Escape)
				return true;
		}
		return base.IsInputKey(keyData);
	}

	public override void OnGotFocus(System.EventArgs e)
	{
		base.OnGotFocus (e);

		BrataRel ip = HostControl as BrataRel;
		// Skips the component's GotFocus event while a BrataRel host still has a lost-focus
		// pending. Focus is always passed on to the inner TextBox.
		if (ip == null || !ip.IsLostFocusPending)
			// Fire ControlInitializing event here.
			InputComponent.RaiseGotFocus();

		// Set focus to child TextBox.
		m_child.TextBox.Focus();
	}


	public override void OnLostFocus(System.EventArgs e)
	{
		RaiseLostFocus(e);
		InputComponent.RaiseLostFocus();
	} 

	#region Event handlers

	void PrepareForCommit()
	{
		IsEditing = false;
		// Resnapshots the current text, so a later Escape rolls back to this committed value.
		m_prevText = InnerTextBox.Text;
		InputComponent.RaiseChangeCommitted();
	}

	void Rollback()
	{
		// The component's Text is written only when the text differs from the snapshot. Editing is
		// then cleared, cancellation is raised and the initial selection is reapplied.
		if (InnerTextBox.Text != m_prevText)
			InputComponent.Text = m_prevText; // restore value
		IsEditing = false;
		InputComponent.RaiseChangeCanceled();

		// Reset selection.
		m_child.ApplyInitialSelection();
	}

	void Commit(bool restoreSelection)
	{
		this.Validated = true;

		System.ComponentModel.CancelEventArgs cea = new System.ComponentModel.CancelEventArgs(false);
		InputComponent.RaiseValidating(cea);
		// A cancelled Validating event leaves the editing state and snapshot unchanged, and
		// Validated is reset to false.
		if (cea.Cancel)
		{
			this.Validated = false;
			return;
		}

		// With restoreSelection false, validation events are raised but nothing is committed. The
		// Escape path uses this after a rollback.
		if (restoreSelection)
		{
			PrepareForCommit();
			m_child.ApplyInitialSelection();
		}
		InputComponent.RaiseValidated(EventArgs.Empty);
	}

	void TextBox_Click(object sender, EventArgs e)
	{
		InputComponent.RaiseClick(true);
	}

	void TextBox_DoubleClick(object sender, EventArgs e)
	{
		InputComponent.RaiseDoubleClick(true);
	}

	void TextBox_TextChanged(object sender, EventArgs e)
	{
		// Text set through SetText raises IsSkipped, so programmatic changes notify listeners
		// without starting an edit.
		if (IsSkipped == false)
			IsEditing = true;
		InputComponent.RaiseTextChanged();
	}

	void TextBox_KeyDown(object sender, KeyEventArgs e)
	{
		// can be overridden to filter keys.
		InputComponent.RaiseKeyDown(e);
		if (e.Handled == false)
		{
			if (e.KeyData == Keys.Delete)
			{
				TextBox textBox = InnerTextBox;
				// On a single-line box with no selection and the caret before the end, Delete
				// selects the next character and leaves the key unhandled. For example, with text
				// "abc" and the caret at 1, "b" becomes selected.
				if( textBox.Multiline == false && textBox.SelectionLength == 0 && textBox.SelectionStart < textBox.Text.Length )
				{
					textBox.Select(textBox.SelectionStart, 1);
					return;
				}
			}
			else if( e.KeyData == Keys.Return && InnerTextBox.AcceptsReturn == false)
			{
				e.Handled = true;
				if( IsEditing == true )
					// value changed. Commit changes.
					Commit(true);
			}
			else if (e.KeyData == Keys.Escape)
			{
				e.Handled = true;
				if( IsEditing == true )
				{
					// value changed. Cancel mode.
					Rollback();
					if( IsTooltipShown )
						Commit(false);
				}
			}
		}
	}

	void TextBox_KeyPress(object sender, KeyPressEventArgs e)
	{
		// can be overridden to filter keys.
		InputComponent.RaiseKeyPress(e);
		if (e.Handled == false)
		{
			// Swallows the Escape and Enter characters that follow the handled KeyDown, so the
			// single-line box does not react to them a second time.
			if (e.KeyChar == 0x1B || (e.KeyChar == '\r' && InnerTextBox.AcceptsReturn == false))
			{
				e.Handled = true;
			}
		}
	}

	void TextBox_KeyUp(object sender, KeyEventArgs e)
	{
		// can be overridden to filter keys.
		InputComponent.RaiseKeyUp(e);
	}

	void TextBox_GotFocus(object sender, EventArgs e)
	{
		// handle TextBox's focus
		if (IsFocusRequested || TakeFocus())
			return;

		if (IsScrollingIntoView == false)
		{
			IsScrollingIntoView = true;
			// The first focus entry snapshots the text unless an edit is in progress, so Escape
			// returns to the value the box had on entry.
			if (!IsEditing)
				m_prevText = InnerTextBox.Text;
			OnHotChanged();
		}

		// Focus from the keyboard applies the initial selection now. A mouse press instead sets
		// IsValidating, which defers the selection to the left-button release in TextBox_MouseUp.
		if (!InputUtil.IsMouseDownInControl(m_child.TextBox))
		{
			// Apply initial selection here.
			m_child.ApplyInitialSelection();
			return;
		}
		IsValidating = true;
	}

	void TextBox_LostFocus(object sender, EventArgs e)
	{
		// handle TextBox's focus
		TextBox tb = m_child.TextBox;
		// Collapses the selection to the start and scrolls there, so an unfocused box shows its
		// text from the beginning.
		tb.Select(0, 0);
		tb.ScrollToCaret();

		if (IsScrollingIntoView == true)
		{
			IsScrollingIntoView = false;
			OnHotChanged();

		}
	}

	private void TextBox_MouseDown(object sender, MouseEventArgs e)
	{
		RaisePanelMouseDown(e, InnerTextBox);
	}

	private void TextBox_MouseMove(object sender, MouseEventArgs e)
	{
		RaisePanelMouseMove(e, InnerTextBox);
	}

	private void TextBox_MouseUp(object sender, MouseEventArgs e)
	{
		RaisePanelMouseUp(e, InnerTextBox);
		if (e.Button == MouseButtons.Left && IsValidating)
			// Apply initial selection here.
			m_child.ApplyInitialSelection();
		// Always cleared, so a deferred selection applies at most once per focus entry.
		IsValidating = false;
	}

	#endregion

	internal void SetText(string vText)
	{
		// Stores the new value as the rollback snapshot and ends any edit. The IsSkipped bracket
		// keeps the resulting TextChanged from flagging an edit.
		m_prevText = vText;
		IsEditing = false;
		IsSkipped = true;
		InnerTextBox.Text = vText;
		IsSkipped = false;
	}

	#region Data members

	/// <summary>
	/// Hosts the actual TextBox and serves as the layout element.
	/// </summary>
	InputTextBoxElement m_child;
	HorizontalAlignment m_horizontalAlignment;
	/// <summary>
	/// The last committed, set or focus-entry text, which Rollback restores.
	/// </summary>
	string m_prevText;

	#endregion
}
