/*
 * Wraps a WinForms MaskedTextBox as a BrataRel element for an InputMaskedTextBox component.
 * Initialize creates a MaskedTextBoxHost child, subscribes to the text box's events and forwards
 * them to the component. The element tracks an edit session: typing sets IsEditing, Enter
 * validates and commits, and Escape restores the text saved in m_editorText. Its alignment and
 * theme feed the host's style, which the host's ApplyStyle copies into the control's colors, font,
 * read-only state and text alignment. A nested MaskedTextBox subclass routes key events back to
 * the host and opens the panel's own context menu.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using System.Security.Permissions;

using C1.Framework;
using C1.Win.BrataRel;

#endregion

// BrataRel primitive elements for XInputComponent

#region MaskedTextBoxElement Definitions

/// <summary>
/// Represents an <see cref="InputMaskedTextBox"/> control element.
/// </summary>
internal class MaskedTextBoxElement : XInputElement
{
	#region Members

	/// <summary>
	/// Created in Initialize, so it is null before that runs; it owns the hosted MaskedTextBox that
	/// most members here reach through it.
	/// </summary>
	private MaskedTextBoxHost m_textBoxLayout;
	private HorizontalAlignment m_alignment = HorizontalAlignment.Left;
	/// <summary>
	/// Baseline text for the current edit, set by SetText, by a commit, or on focus when not
	/// editing; Escape writes it back.
	/// </summary>
	private string m_editorText;

	#endregion

	#region Public

	internal MaskedTextBoxElement(InputMaskedTextBox component)
		: base(component)
	{
	}

	#endregion

	#region Protected

	#region Element Implementation

	protected override void Initialize()
	{
		base.Initialize();

		// The host must exist before the events are wired, because the text box is reached through
		// it.
		m_textBoxLayout = new MaskedTextBoxHost(this);
		Children.Add(m_textBoxLayout);

		MaskedTextBox textBox = m_textBoxLayout.TextBox;
		// Mask and validation events go to the component's Notify methods; the remaining events
		// feed the Raise methods and the edit-session logic below.
		textBox.MaskChanged += new EventHandler(TextBox_MaskChanged);
		textBox.IsOverwriteModeChanged += new EventHandler(TextBox_IsOverwriteModeChanged);
		textBox.MaskInputRejected += new MaskInputRejectedEventHandler(TextBox_MaskInputRejected);
		textBox.TypeValidationCompleted += new TypeValidationEventHandler(TextBox_TypeValidationCompleted);

		textBox.Click += new EventHandler(TextBox_Click);
		textBox.DoubleClick += new EventHandler(TextBox_DoubleClick);
		textBox.TextChanged += new EventHandler(TextBox_TextChanged);
		textBox.GotFocus += new EventHandler(TextBox_GotFocus);
		textBox.LostFocus += new EventHandler(TextBox_LostFocus);
		textBox.KeyDown += new KeyEventHandler(TextBox_KeyDown);
		textBox.KeyUp += new KeyEventHandler(TextBox_KeyUp);
		textBox.KeyPress += new KeyPressEventHandler(TextBox_KeyPress);
		textBox.MouseDown += new MouseEventHandler(TextBox_MouseDown);
		textBox.MouseMove += new MouseEventHandler(TextBox_MouseMove);
		textBox.MouseUp += new MouseEventHandler(TextBox_MouseUp);
	}

	protected override Control HostedControl
	{
		get
		{
			return m_textBoxLayout.TextBox;
		}
	}

	#endregion

	internal HorizontalAlignment TextAlignment
	{
		get
		{
			return m_alignment;
		}
		set
		{
			// Assigning the current value does nothing; a new value reapplies the theme so that
			// ApplyStyles maps it onto the host style.
			if (m_alignment != value)
			{
				m_alignment = value;
				ReapplyTheme();
			}
		}
	}

	internal MaskedTextBox EditorControl
	{
		get
		{
			return m_textBoxLayout.TextBox;
		}
	}

	/// <summary>
	/// Gets and sets a value indicating whether the editor is used for data entry.
	/// </summary>
	/// <value>
	/// <b>true</b> if the editor is read only; <b>false</b> for normal editing.
	/// </value>
	internal bool ReadOnly
	{
		get
		{
			return m_textBoxLayout.ReadOnly;
		}
		set
		{
			m_textBoxLayout.ReadOnly = value;
		}
	}

	/// <summary>
	/// Proposes the element's width based on its content width.
	/// </summary>
	internal override int ElementWidth
	{
		get
		{
			// A value of -1 tells callers the host sizes itself; ElementHeight uses the same
			// convention.
			return m_textBoxLayout.AutoWidth ? -1 : m_textBoxLayout.Width;
		}
		set
		{
			m_textBoxLayout.Width = value;
		}
	}

	internal override Element LayoutElement
	{
		get
		{
			return m_textBoxLayout;
		}
	}

	/// <summary>
	/// Proposes the element's height based on its content height.
	/// </summary>
	internal override int ElementHeight
	{
		get
		{
			return m_textBoxLayout.AutoHeight ? -1 : m_textBoxLayout.Height;
		}
		set
		{
			m_textBoxLayout.Height = value;
		}
	}

	public override void Render(Graphics g, Rectangle clientRectangle)
	{
		base.Render(g, clientRectangle);

		// The underline follows the focus of the inner text box, not of this element.
		DrawEditorUnderline(g, clientRectangle, EditorControl.Focused);
	}

	#region Painting Infromation

	protected override bool UpdateStyle(DynamicStyle style, Element e)
	{
		StyleColorSet ss = ((InputPanelStyles)style.Owner).InputStyle.ColorSet;

		// Only the style named "TextBoxElement" is changed here; for any other name the method
		// returns false and leaves the style as it was.
		if (style.Name == "TextBoxElement")
		{
			style.Border = new Thickness(1, 1, 1, 1);

			if (IsEnabled == false)
			{
				style.BackBrushProvider = ss.GetBrushProvider(StyleColor.BoxDisabledBackground);
				style.ForeColor = ss[StyleColor.BoxDisabledText];
				style.BorderBrush = ss.GetBrush(StyleColor.BoxDisabledBorder);
			}
			else
			{
				style.BackBrushProvider = ss.GetBrushProvider(StyleColor.BoxBackground);
				style.ForeColor = InputComponent.Style.ResolveForeColor(ss[StyleColor.BoxText]);
				// IsScrollingIntoView is true between TextBox_GotFocus and TextBox_LostFocus, so
				// the hot border shows while the editor holds focus or the pointer is over it.
				style.BorderBrush = ss.GetBrush(IsScrollingIntoView || IsHot
					? StyleColor.BoxHotBorder : StyleColor.BoxBorder);
			}

			return true;
		}

		return false;
	}

	#endregion

	/// <summary>
	/// Template path: the element takes the top-aligned contents style, and the host takes the text
	/// box style with font overrides, with Left, Center and Right mapped to Near, Center and Far.
	/// </summary>
	internal override void ApplyStyles(InputPanelStyles templateStyles)
	{
		ApplyComponentSize();
		InputStyleAdapter inputStyle = InputComponent.Style;

		// Prepare style chain
		Style = inputStyle.ApplyElementStyle(this, templateStyles[XCoreStyles.TopAlignedContents]);

		// Paragraph style
		Style targetStyle = inputStyle.ApplyFontOverrides(
			templateStyles[XElementStyles.TextBoxElement], true);

		// Override alignment
		switch (m_alignment)
		{
			case HorizontalAlignment.Left:
				targetStyle.HorizontalAlignment = Alignment.Near;
				break;

			case HorizontalAlignment.Center:
				targetStyle.HorizontalAlignment = Alignment.Center;
				break;

			case HorizontalAlignment.Right:
				targetStyle.HorizontalAlignment = Alignment.Far;
				break;
		}

		// Commit
		m_textBoxLayout.Style = targetStyle;
	}

	internal override void ApplyStyles(StyleHost.StyleSet coreThemeManager)
	{
		ApplyComponentSize();
		InputStyleAdapter inputStyle = InputComponent.Style;

		// Get core style
		Style = inputStyle.ApplyToAllStates(coreThemeManager[CoreStyles.TopAlignedElement]);

		GetPaddedStyle();

		// Paragraph style
		InputStyleAdapter targetStyle = inputStyle.CreateClone();

		// The clone keeps the component's settings but forces the text to the top and maps the
		// alignment, then is applied to every state of the core TextBoxElement style.
		targetStyle.VerticalAlignment = InputContentAlignment.Near;

		switch (m_alignment)
		{
			case HorizontalAlignment.Left:
				targetStyle.HorizontalAlignment = InputContentAlignment.Near;
				break;

			case HorizontalAlignment.Center:
				targetStyle.HorizontalAlignment = InputContentAlignment.Center;
				break;

			case HorizontalAlignment.Right:
				targetStyle.HorizontalAlignment = InputContentAlignment.Far;
				break;
		}

		// Commit
		m_textBoxLayout.Style = targetStyle.ApplyToAllStates(coreThemeManager[CoreStyles.TextBoxElement]);
	}

	/// <summary>
	/// With a panel focus border a repaint is enough; otherwise the background image and brush are
	/// copied from the panel's pointer-state TextBoxElement style, using its hot variant while the
	/// host is hot or the editor has focus.
	/// </summary>
	internal override void OnHotChanged()
	{
		if (IsPanelFocusBorderEnabled)
		{
			base.Invalidate();
		}
		else // Restore style properties
		{
			Style layoutStyle = m_textBoxLayout.Style;
			BrataRel inputPanel = this.InputComponent.InputPanel;

			if (inputPanel != null && layoutStyle != null)
			{
				Style holderStyle = inputPanel.PointerState[CoreStyles.TextBoxElement];

				if (m_textBoxLayout.IsHot || IsScrollingIntoView)
				{
					layoutStyle.BackImage = holderStyle.Hot.BackImage;
					layoutStyle.BackBrush = holderStyle.Hot.BackBrush;
				}
				else
				{
					layoutStyle.BackImage = holderStyle.BackImage;
					layoutStyle.BackBrush = holderStyle.BackBrush;
				}

				base.Invalidate(); // Refresh needed style changes (e.g. ForeColor)
			}
		}
	}

	protected override void OnStateChanged(ElementFlags oldState)
	{
		if (m_textBoxLayout != null)
		{
			if (Enabled ^ ((oldState & ElementFlags.Disabled) == ElementFlags.Disabled))
			{
				base.Invalidate();
			}
		}
	}

	/// <summary>
	/// Validation runs only during an edit or while a tooltip is up. The tooltip is hidden first;
	/// if a handler cancels, it is shown again and Validated is cleared; if not, a pending edit is
	/// committed.
	/// </summary>
	public override void OnValidating(CancelEventArgs e)
	{
		Validated = true;

		if (IsEditing || IsTooltipShown)
		{
			IsTooltipShown = false;

			base.OnValidating(e);

			if (e.Cancel)
			{
				IsTooltipShown = true;
				Validated = false;
				return;
			}

			if (IsEditing)
			{
				CommitTextChangesInEditor();
			}
		}
	}

	/// <summary>
	/// While editing, Enter and Escape count as input keys, so they reach TextBox_KeyDown for
	/// commit and cancel.
	/// </summary>
	public override bool IsInputKey(Keys keyData)
	{
		if (IsEditing)
		{
			if (keyData == Keys.Enter || keyData == Keys.Escape)
				return true;
		}

		return base.IsInputKey(keyData);
	}

	public override void OnGotFocus(EventArgs e)
	{
		base.OnGotFocus(e);

		BrataRel inputPanel = HostControl as BrataRel;

		// The component's GotFocus is held back while the panel has a lost-focus pending; keyboard
		// focus then moves into the real text box either way.
		if (inputPanel == null || !inputPanel.IsLostFocusPending)
			InputComponent.RaiseGotFocus();

		m_textBoxLayout.TextBox.Focus();
	}

	public override void OnLostFocus(EventArgs e)
	{
		base.RaiseLostFocus(e);
		InputComponent.RaiseLostFocus();
	}

	#endregion

	#region Private Members

	private InputMaskedTextBox ThisInputComponent
	{
		get { return (InputMaskedTextBox)InputComponent; }
	}

	#endregion

	#region Private Members

	/// <summary>
	/// The committed text becomes the new baseline, so a later Escape returns to it rather than to
	/// the older value.
	/// </summary>
	private void CommitTextChangesInEditor()
	{
		IsEditing = false;
		m_editorText = EditorControl.Text;
		InputComponent.RaiseChangeCommitted();
	}

	/// <summary>
	/// The component's text is written only when it differs from the baseline; for example, a
	/// baseline of "12-34" with the editor showing "12-3_" sets it back to "12-34". IsEditing is
	/// cleared after that write, so if the write raises TextChanged, the flag it sets is reset.
	/// </summary>
	private void CancelTextChangesInEditor()
	{
		if (EditorControl.Text != m_editorText)
			InputComponent.Text = m_editorText;

		IsEditing = false;
		InputComponent.RaiseChangeCanceled();

		m_textBoxLayout.SelectAllText();
	}

	/// <summary>
	/// A cancelled Validating clears Validated and returns without raising Validated. Otherwise the
	/// edit is committed and the text selected when commitChanges is true, and Validated is raised.
	/// </summary>
	private void FireXValidating(bool commitChanges)
	{
		Validated = true;
		CancelEventArgs e = new CancelEventArgs(false);
		InputComponent.RaiseValidating(e);

		if (e.Cancel)
		{
			Validated = false;
			return;
		}

		if (commitChanges)
		{
			CommitTextChangesInEditor();

			m_textBoxLayout.SelectAllText();
		}

		InputComponent.RaiseValidated(EventArgs.Empty);
	}

	#endregion

	#region Internal Members

	/// <summary>
	/// The text becomes the baseline, and IsSkipped is held around the assignment so
	/// TextBox_TextChanged does not mark it as a user edit; the component still receives
	/// TextChanged.
	/// </summary>
	internal void SetText(string text)
	{
		m_editorText = text;
		IsEditing = false;
		IsSkipped = true;
		EditorControl.Text = text;
		IsSkipped = false;
	}

	#endregion

	#region Event Handling

	// TextBox-events
	private void TextBox_MaskChanged(object sender, EventArgs e)
	{
		ThisInputComponent.NotifyMaskChanged(e);
	}

	private void TextBox_IsOverwriteModeChanged(object sender, EventArgs e)
	{
		ThisInputComponent.NotifyIsOverwriteModeChanged(e);
	}

	private void TextBox_MaskInputRejected(object sender, MaskInputRejectedEventArgs e)
	{
		ThisInputComponent.NotifyMaskInputRejected(e);
	}

	private void TextBox_TypeValidationCompleted(object sender, TypeValidationEventArgs e)
	{
		ThisInputComponent.NotifyTypeValidationCompleted(e);
	}

	private void TextBox_Click(object sender, EventArgs e)
	{
		InputComponent.RaiseClick(true);
	}

	private void TextBox_DoubleClick(object sender, EventArgs e)
	{
		InputComponent.RaiseDoubleClick(true);
	}

	private void TextBox_TextChanged(object sender, EventArgs e)
	{
		if (IsSkipped == false)
		{
			IsEditing = true;
		}

		InputComponent.RaiseTextChanged();
	}

	private void TextBox_KeyDown(object sender, KeyEventArgs e)
	{
		InputComponent.RaiseKeyDown(e);

		// The component's KeyDown handler runs first; if it sets Handled, Enter and Escape are
		// left alone.
		if (e.Handled == false)
		{
			if (e.KeyData == Keys.Enter)
			{
				e.Handled = true;

				// Enter is marked handled even when not editing; it commits only during an edit.
				if(IsEditing)
					FireXValidating(true);
			}
			else if (e.KeyData == Keys.Escape)
			{
				e.Handled = true;

				if (IsEditing)
				{
					CancelTextChangesInEditor();

					// After a cancel with a validation tooltip visible, validation runs again
					// without committing, against the restored text.
					if (IsTooltipShown)
						FireXValidating(false);
				}
			}
		}
	}

	private void TextBox_KeyPress(object sender, KeyPressEventArgs e)
	{
		InputComponent.RaiseKeyPress(e);

		if (e.Handled == false)
		{
			int keyCode = e.KeyChar;

			// Keys.Enter (13) and Keys.Escape (27) equal the carriage-return and escape
			// characters, so one cast compares both.
			if (keyCode == (int)Keys.Enter || keyCode == (int)Keys.Escape)
			{
				e.Handled = true; // Prevent beeping
			}
		}
	}

	private void TextBox_KeyUp(object sender, KeyEventArgs e)
	{
		InputComponent.RaiseKeyUp(e);
	}

	private void TextBox_GotFocus(object sender, EventArgs e)
	{
		// A pending focus request, or a successful TakeFocus, ends the handler here.
		if (IsFocusRequested || TakeFocus())
			return;

		// Only the first GotFocus of a focus period stores the baseline and switches to the hot
		// look; the baseline is kept if an edit is still open.
		if (!IsScrollingIntoView)
		{
			IsScrollingIntoView = true;

			if (!IsEditing)
				m_editorText = EditorControl.Text;

			OnHotChanged();
		}

		// Focus that did not come from a mouse press selects all text at once; focus from a mouse
		// press sets IsValidating instead, so TextBox_MouseUp selects all after the click.
		if (!InputUtil.IsMouseDownInControl(m_textBoxLayout.TextBox))
		{
			m_textBoxLayout.TextBox.SelectAll();
			return;
		}

		IsValidating = true;
	}

	private void TextBox_LostFocus(object sender, EventArgs e)
	{
		// Leaving the editor collapses the selection to the start.
		m_textBoxLayout.TextBox.Select(0, 0);

		if (IsScrollingIntoView)
		{
			IsScrollingIntoView = false;
			OnHotChanged();
		}
	}

	private void TextBox_MouseDown(object sender, MouseEventArgs e)
	{
		// Allow other components
		RaisePanelMouseDown(e, EditorControl);
	}

	private void TextBox_MouseMove(object sender, MouseEventArgs e)
	{
		// Allow other components
		RaisePanelMouseMove(e, EditorControl);
	}

	private void TextBox_MouseUp(object sender, MouseEventArgs e)
	{
		// Allow other components
		RaisePanelMouseUp(e, EditorControl);

		// Only a left-button release that follows a mouse-driven focus selects all; the flag is
		// cleared on every release, so later clicks place the caret normally.
		if (e.Button == MouseButtons.Left && IsValidating)
		{
			m_textBoxLayout.TextBox.SelectAll();
		}

		IsValidating = false;
	}

	#endregion
}

/// <summary>
/// Element that hosts a HostedMaskedTextBox for a MaskedTextBoxElement; it measures, styles and
/// focuses the control, and reports hot-state changes back to the editor element.
/// </summary>
internal class MaskedTextBoxHost : ControlHostElement
{
	#region Members

	private MaskedTextBoxElement m_editorElement;
	private bool m_readOnly;

	/// <summary>
	/// Sample text measured in the render font to size the host when AutoSize is on, so the size
	/// does not depend on the actual content.
	/// </summary>
	private static readonly string DefaultEditorText = "00000000";

	#endregion

	#region Constructors and Disposal

	/// <summary>
	/// Constructs a new <see cref="MaskedTextBoxHost"/>.
	/// </summary>
	public MaskedTextBoxHost(MaskedTextBoxElement editor)
		: base(null, new HostedMaskedTextBox())
	{
		m_editorElement = editor;
		HitTestable = true;

		// Initialize control properties to not intersect with Element properties
		TextBox.Visible = false;
		TextBox.AcceptsTab = false;
		TextBox.AutoSize = false;
		TextBox.BorderStyle = BorderStyle.None;
		TextBox.Margin = Padding.Empty;
		TextBox.TabStop = false;
	}

	#endregion

	#region Public Members

	internal MaskedTextBoxElement Owner
	{
		get { return m_editorElement; }
	}

	internal MaskedTextBox TextBox
	{
		get { return (MaskedTextBox)Control; }
	}

	/// <summary>
	/// The flag is always stored, but it reaches the control only while the editor is enabled; when
	/// disabled, ApplyStyle keeps the control read-only via !enabled || m_readOnly.
	/// </summary>
	internal bool ReadOnly
	{
		get { return m_readOnly; }
		set
		{
			if (m_readOnly != value)
			{
				m_readOnly = value;

				if (m_editorElement == null || m_editorElement.IsEnabled)
				{
					TextBox.ReadOnly = value;
				}
			}
		}
	}

	internal void SelectAllText()
	{
		TextBox.SelectAll();
	}

	internal void FocusAndSelect()
	{
		TextBox.Focus();
		TextBox.SelectAll();
	}

	public override void Layout(Graphics g)
	{
		// Runs only when dirty: with AutoSize the sample text is measured and inflated by the
		// style's insets before sizing, and the dirty flag is cleared in either case.
		if (IsDirty)
		{
			if (AutoSize)
			{
				Style renderStyle = RenderStyle;
				Rectangle bounds = Rectangle.Empty;
				bounds.Size = Measure(renderStyle, g, DefaultEditorText, -1);
				bounds = renderStyle.Inflate(bounds);
				SetSize(bounds.Size);
			}

			SetDirty(false);
		}
	}

	public override void UpdateControlBounds()
	{
		// If the base call gives the control its first parent while the editor element is focused,
		// keyboard focus is handed to the control.
		bool hadParent = Control.Parent != null;

		base.UpdateControlBounds();

		if (m_editorElement.Focused && !hadParent && Control.Parent != null)
		{
			Control.Focus();
		}
	}

	public override void ApplyStyle()
	{
		MaskedTextBox textBox = TextBox;

		if (m_editorElement != null && textBox != null)
		{
			bool enabled = m_editorElement.IsEnabled;

			// A control that becomes disabled while focused gives focus up. Element focus on the
			// panel is cleared, then the panel control is focused with HandleElementFocus turned
			// off for that call and restored afterwards.
			if (!enabled && textBox.Focused)
			{
				BrataRel inputPanel = m_editorElement.InputComponent.InputPanel;

				if (inputPanel != null)
				{
					inputPanel.Focus((Element)null);

					bool handleElementFocus = inputPanel.HandleElementFocus;
					inputPanel.HandleElementFocus = false;
					((Control)inputPanel).Focus();
					inputPanel.HandleElementFocus = handleElementFocus;
				}
			}

			textBox.ReadOnly = !enabled || m_readOnly;
			// The alpha channel is forced to 255, so the WinForms control gets opaque colors
			// whatever alpha the element colors carry.
			textBox.ForeColor = Color.FromArgb(255, Element.GetForeColor(this, false));
			textBox.BackColor = Color.FromArgb(255, Element.GetBackColor(this));
			textBox.RightToLeft = RightToLeft ? System.Windows.Forms.RightToLeft.Yes : System.Windows.Forms.RightToLeft.No;

			// SettingFont keeps this block from being re-entered while the font is being assigned.
			if (!SettingFont)
			{
				SettingFont = true;
				textBox.Font = Element.GetFont(this);
				SettingFont = false;
			}

			// Far maps to Right, Center to Center, and every other value to Left.
			Alignment alignment = RenderStyle.HorizontalAlignment;

			if (alignment == Alignment.Far)
				textBox.TextAlign = HorizontalAlignment.Right;
			else if (alignment == Alignment.Center)
				textBox.TextAlign = HorizontalAlignment.Center;
			else
				textBox.TextAlign = HorizontalAlignment.Left;
		}
	}

	public override void OnGotFocus(EventArgs e)
	{
		// Sets the hot flag on focus and repaints only when SetFlags returns true and a hot style
		// exists.
		if (!IsHot && SetFlags(ElementFlags.Hot, true) && Style != null && Style.Hot != null)
		{
			Invalidate();
		}

		base.OnGotFocus(e);
	}

	public override void OnLostFocus(EventArgs e)
	{
		// Clearing hot and pressed goes through OnStateChanged, which tells the editor element
		// about the hot change.
		RaiseLostFocus(e);
		IsHot = IsPressed = false;
	}

	public override void OnMouseEnter(EventArgs e)
	{
		IsHot = true;
	}

	public override void OnMouseLeave(EventArgs e)
	{
		IsHot = false;
	}

	#endregion

	#region Protected Members

	protected override void OnStateChanged(ElementFlags oldState)
	{
		base.OnStateChanged(oldState);

		// The XOR is true only when the hot flag changed; for example, hot before and not hot now
		// gives false ^ true = true.
		if (IsHot ^ ((oldState & ElementFlags.Hot) == ElementFlags.Hot))
		{
			m_editorElement.OnHotChanged();
		}
	}

	private class HostedMaskedTextBox : MaskedTextBox
	{
		protected override bool IsInputKey(Keys keyData)
		{
			// When the parent XView manages element focus, it decides whether Tab, Shift+Tab,
			// Enter and Escape count as input keys.
			XView pv = Parent as XView;

			if (pv != null && pv.HandleElementFocus)
			{
				switch (keyData)
				{
					case Keys.Tab:
					case Keys.Enter:
					case Keys.Escape:
					case Keys.Tab | Keys.Shift:
						return pv.IsInputKey(this, keyData);
				}
			}
			return base.IsInputKey(keyData);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			// Perform Element's handlers
			MaskedTextBoxHost ed = Tag as MaskedTextBoxHost;

			if (ed != null)
				ed.OnKeyDown(e);

			if (e.KeyData == Keys.Tab || e.KeyData == (Keys.Tab | Keys.Shift))
			{
				e.SuppressKeyPress = true; // Do not allow pressing tab key for this editor
			}
			base.OnKeyDown(e);
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			// Perform Element's handlers
			MaskedTextBoxHost ed = Tag as MaskedTextBoxHost;

			if (ed != null)
				ed.OnKeyPress(e);

			base.OnKeyPress(e);
		}

		protected override void OnKeyUp(KeyEventArgs e)
		{
			// Perform Element's handlers
			MaskedTextBoxHost ed = Tag as MaskedTextBoxHost;

			if (ed != null)
				ed.OnKeyUp(e);

			base.OnKeyUp(e);
		}

		[SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
		protected override void WndProc(ref Message m)
		{
			// WM_CONTEXTMENU is offered to the panel first; default handling runs only if the
			// panel shows no menu.
			if (m.Msg == 0x7B/*WM_CONTEXTMENU*/)
			{
				if (PerformContextMenu((uint)(int)(IntPtr)m.LParam) == false)
				{
					base.WndProc(ref m);
				}
			}
			else
			{
				base.WndProc(ref m);
			}
		}

		private bool PerformContextMenu(uint value)
		{
			MaskedTextBoxHost ed = Tag as MaskedTextBoxHost;

			if (ed != null)
			{
				InputComponent c = ed.Owner.InputComponent;
				BrataRel panel = c.InputPanel;

				if (panel != null)
				{
					// LParam packs the screen x in the low word and the screen y in the high word
					// as signed 16-bit values, so 0xFFF6 becomes -10; a menu opened from the
					// keyboard arrives as (-1, -1).
					int x = unchecked((short)(value & 0xFFFF));
					int y = unchecked((short)(value >> 16));
					return panel.ShowContextMenuFor(c, x, y);
				}
			}
			return false;
		}
	}

	#endregion
}

#endregion
