/*
 * Renders a check box inside a larger input panel and turns pointer, keyboard and mnemonic input
 * into check-state changes. Initialize builds a fixed tree: a toggle panel holds a dock panel,
 * which holds an image cell and a text cell. The nested CheckBoxToggle owns the check state and
 * raises the InputCheckBox's CheckedChanged and Click events. Two ApplyStyles overloads style the
 * tree, and IsClickPending records which one ran last, because each swaps the check image between
 * a plain Element and a CheckImageElement. The outer element's focus and key handlers drive the
 * toggle through IsPressed and Activate.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

using C1.Framework;

namespace C1.Win.BrataRel
{
	/// <summary>
	/// Outer element that holds a single CheckBoxToggle child and forwards focus, key and mnemonic
	/// input to it; every check-state property here delegates to that toggle.
	/// </summary>
	internal class CheckBoxElement : XInputElement
	{
		/// <summary>
		/// Clickable panel that holds the check state and raises the events; it reaches the
		/// component, the theme and the current check image through its owner.
		/// </summary>
		private class CheckBoxToggle : InputComponentPanel
		{
			/// <summary>
			/// Set once in the constructor and never reassigned.
			/// </summary>
			private CheckBoxElement owner;

			/// <summary>
			/// Starts at the enum default, Unchecked, until a caller or a click changes it.
			/// </summary>
			private System.Windows.Forms.CheckState checkState;

			// true if mouse is pressed
			private bool isMouseDown;

			/// <summary>
			/// Passes the owner's InputComponent to the base panel.
			/// </summary>
			internal CheckBoxToggle(CheckBoxElement a)
				: base(a.InputComponent)
			{
				this.owner = a;
			}

			// concrete properties
			internal bool IsChecked
			{
				get
				{
					// Indeterminate reads as false here, so a three-state box only reports true
					// when fully checked.
					return (checkState == CheckState.Checked);
				}
				set
				{
					// Writing false always gives Unchecked, even when the current state is
					// Indeterminate.
					this.State = (value) ? CheckState.Checked : CheckState.Unchecked;
				}
			}

			internal System.Windows.Forms.CheckState State
			{
				get
				{
					return this.checkState;
				}
				set
				{
					// Writing the current value again does nothing, so no duplicate CheckedChanged
					// event is raised.
					if (value != this.checkState)
					{
						this.checkState = value;
						// While the panel is initializing, the state is stored silently: no
						// CheckedChanged event, no hot reset and no repaint.
						if (!this.owner.InputComponent.IsInitializing)
						{
							// Hot is cleared before the event and reinstated afterwards only when
							// the owner is focused or the pointer is over the toggle; when it
							// stays off, the check image is invalidated directly so the new state
							// is painted.
							base.IsHot = false;
							this.owner.CheckBox.RaiseCheckedChanged(System.EventArgs.Empty);
							if (this.owner.Focused || InputUtil.IsElementHot(this))
							{
								base.IsHot = true;
							}
							else
							{
								this.InvalidateCheckImage();
							}
						}
					}
				}
			}

			// concrete methods
			internal System.Drawing.Image GetCheckImage(System.Windows.Forms.VisualStyles.CheckBoxState a)
			{
				// Returns null when the component is not placed in a panel, so callers may get no
				// image.
				BrataRel @do = owner.InputComponent.InputPanel;
				if (@do != null)
				{
					return @do.PointerState.Theme.GetCheckBoxImage(a);
				}
				return null;
			}

			protected override void ExecuteAction()
			{
				// Only runs when the toggle is clickable, the panel is not read-only, and either
				// IsElementFlagSet is false or the owner has focus.
				if (this.IsClickable())
				{
					if (!this.owner.ReadOnly)
					{
						if (!this.owner.IsElementFlagSet || this.owner.Focused)
						{
							if (!this.owner.ThreeState)
							{
								IsChecked = !IsChecked;
							}
							else
							{
								// The three-state cycle goes Unchecked to Checked to Indeterminate
								// and back to Unchecked.
								switch (this.State)
								{
									case System.Windows.Forms.CheckState.Unchecked:
										this.State = System.Windows.Forms.CheckState.Checked;
										break;
									case System.Windows.Forms.CheckState.Checked:
										this.State = System.Windows.Forms.CheckState.Indeterminate;
										break;
									case System.Windows.Forms.CheckState.Indeterminate:
										this.State = System.Windows.Forms.CheckState.Unchecked;
										break;
								}
							}
							// The state changes first, so CheckedChanged is raised before Click.
							owner.CheckBox.RaiseClick(true);
						}
					}
				}
			}

			protected override void OnStateChanged(C1.Framework.Element.ElementFlags a)
			{
				base.OnStateChanged(a);
				if (this.owner != null)
				{
					// Compares the current pressed state with bit 1024 of the passed flags; when
					// they differ, the change is copied to the owner and announced. The hot check
					// below does the same with bit 512.
					if (base.IsPressed != ((((int)a & 1024)) == 1024))
					{
						this.owner.IsPressed = base.IsPressed;
						this.owner.OnPressedChanged();
					}
					if (base.IsHot != ((((int)a & 512)) == 512))
					{
						this.owner.IsHot = base.IsHot;
						this.owner.OnHotChanged();
					}
					// The check image is invalidated on every state change, even when neither
					// pressed nor hot changed.
					this.InvalidateCheckImage();
				}
			}

			public override void OnMouseDown(System.Windows.Forms.MouseEventArgs a)
			{
				// Only the left button starts a press, and only on a clickable toggle.
				if (a.Button == MouseButtons.Left)
				{
					if (this.IsClickable())
					{
						this.isMouseDown = true;
						base.IsPressed = true;
					}
				}
			}

			public override void OnMouseMove(System.Windows.Forms.MouseEventArgs a)
			{
				if (this.isMouseDown)
				{
					// While the button is held, moving off the toggle clears the pressed look and
					// moving back restores it.
					base.IsPressed = InputUtil.IsElementHot(this);
				}
			}

			public override void OnMouseUp(System.Windows.Forms.MouseEventArgs a)
			{
				if (a.Button == MouseButtons.Left)
				{
					if (this.isMouseDown)
					{
						this.isMouseDown = false;
						// Releasing the button outside the toggle cancels the click. Releasing it
						// inside focuses the owner and then runs the action.
						if (InputUtil.IsElementHot(this))
						{
							this.owner.TryFocus(true);
							this.ExecuteAction();
						}
						// Pressed is cleared after the action, so the action still sees the
						// pressed state.
						base.IsPressed = false;
					}
				}
			}

			public override void OnMouseLeave(System.EventArgs a)
			{
				// A focused check box stays hot, matching OnGotFocus, which sets hot on.
				if (!this.owner.Focused)
				{
					base.IsHot = false;
				}
			}

			// private methods
			private void InvalidateCheckImage()
			{
				// Invalidates whichever check image element is current, since ApplyStyles may have
				// replaced it.
				if (this.owner.IsLayoutPending != null)
				{
					this.owner.IsLayoutPending.Invalidate();
				}
			}
		}

		/// <summary>
		/// Check image used in the StyleSet styling mode; its value is a themed image chosen from
		/// the parent toggle's state.
		/// </summary>
		private class CheckImageElement : ContentElement
		{
			// overrides
			public override object GetValue()
			{
				// Disabled counts first, then pressed, then hot, then normal, giving the base
				// values 4, 3, 2 and 1. Checked adds 4 and Indeterminate adds 8 to reach the
				// matching CheckBoxState member. For example, a pressed, checked box gives 3 + 4 =
				// 7, which is CheckedPressed.
				CheckBoxElement.CheckBoxToggle @do = (CheckBoxElement.CheckBoxToggle)base.GetParentOfType(typeof(CheckBoxElement.CheckBoxToggle));

				int en;
				
				if (@do.IsEnabled == false)
				{
					en = 4;
				}
				else if (@do.IsPressed)
				{
					en = 3;
				}
				else if (@do.IsHot)
				{
					en = 2;
				}
				else
				{
					en = 1;
				}
				if (@do.State == System.Windows.Forms.CheckState.Checked)
				{
					en += 4;
				}
				else if (@do.State == System.Windows.Forms.CheckState.Indeterminate)
				{
					en += 8;
				}
				return @do.GetCheckImage((CheckBoxState)en);
			}
		}

		/// <summary>
		/// Created in Initialize and never replaced; every check-state property reads and writes
		/// through it.
		/// </summary>
		private CheckBoxToggle toggle;

		private DockPanel dockPanel;

		private RowPanel imageCell;

		private RowPanel textCell;

		/// <summary>
		/// Replaced whenever the styling mode switches, so always read it through this field or
		/// IsLayoutPending rather than caching it.
		/// </summary>
		private Element checkImage;

		private TextElement textElement;

		private HorizontalAlignment textAlign;

		/// <summary>
		/// Read by ExecuteAction to choose between two-state and three-state cycling; changing it
		/// does not alter the current state.
		/// </summary>
		private bool threeState;

		internal CheckBoxElement(InputCheckBox a)
			: base(a)
		{
		}

		protected override void Initialize()
		{
			base.Initialize();
			// Keeps mouse events coming to this element while a button is held, so release outside
			// the toggle can still be handled.
			IsMouseCaptured = true;

			this.toggle = new CheckBoxToggle(this);
			dockPanel = new DockPanel();
			imageCell = new RowPanel();
			checkImage = new Element();
			textCell = new RowPanel();
			textElement = new TruncatingTextElement(this);
			this.textElement.Text = String.Empty;
			
			this.imageCell.Children.Add(checkImage);
			this.textCell.Children.Add(this.textElement);

			this.dockPanel.AddChild(imageCell, System.Windows.Forms.DockStyle.Left);
			this.dockPanel.AddChild(this.textCell, System.Windows.Forms.DockStyle.Fill);
			this.toggle.Children.Add(this.dockPanel);

			this.Children.Add(this.toggle);
			// The check image starts as a plain Element, which matches the InputPanelStyles
			// overload; the StyleSet overload sees this flag and swaps the image in.
			this.IsClickPending = true; // we are in appear mode
		}

		// concrete properties
		internal InputCheckBox CheckBox
		{
			get
			{
				return (InputCheckBox)InputComponent;
			}
		}

		internal bool ReadOnly
		{
			get
			{
				BrataRel @do = this.InputComponent.InputPanel;
				// Without a panel the box is treated as editable.
				if (@do == null) { return false; }
				return @do.ReadOnly;
			}
		}

		internal bool ThreeState
		{
			get
			{
				return this.threeState;
			}
			set
			{
				this.threeState = value;
			}
		}

		internal bool Checked
		{
			get
			{
				return this.toggle.IsChecked;
			}
			set
			{
				this.toggle.IsChecked = value;
			}
		}

		internal System.Windows.Forms.CheckState CheckState
		{
			get
			{
				return this.toggle.State;
			}
			set
			{
				this.toggle.State = value;
			}
		}

		internal string IsLocked
		{
			get
			{
				return this.textElement.Text;
			}
			set
			{
				// The text is the one Control.IsMnemonic checks in ProcessCharInput, so a mnemonic
				// in it selects the box.
				this.textElement.Text = value;
			}
		}

		internal Element IsLayoutPending
		{
			get
			{
				// Returns whichever check image is current after the last style swap.
				return this.checkImage;
			}
		}

		internal System.Windows.Forms.HorizontalAlignment IsSelectionChanged
		{
			get
			{
				return this.textAlign;
			}
			set
			{
				// Restyling happens only on a real change, since ReapplyTheme rebuilds the styles
				// that place the image and the text.
				if (value != this.textAlign)
				{
					this.textAlign = value;
					ReapplyTheme();
				}
			}
		}

		// overrides
		internal override int ElementHeight
		{
			get
			{
				// Returns -1 when the toggle sizes itself, and the fixed height otherwise.
				// ElementWidth below follows the same rule.
				if (this.toggle.AutoHeight == false)
				{
					return this.toggle.Height;
				}
				return -1;
			}
			set
			{
				this.toggle.Height = value;
			}
		}

		internal override int ElementWidth
		{
			get
			{
				if (this.toggle.AutoWidth == false)
				{
					return this.toggle.Width;
				}
				return -1;
			}
			set
			{
				this.toggle.Width = value;
			}
		}

		internal override Element LayoutElement
		{
			get
			{
				return checkImage;
			}
		}

		internal override Element AnchorElement
		{
			get
			{
				return toggle;
			}
		}

		protected override bool UpdateStyle(DynamicStyle a, Element b)
		{
			// Handles two dynamic style names and returns false for any other, so the caller can
			// fall back.
			C1.Win.BrataRel.InputStyle @do = ((InputPanelStyles)a.Owner).InputStyle;
			StyleColorSet en = @do.ColorSet;
			
			switch (a.Name)
			{
				case "CheckImage":
				{
					C1.Win.BrataRel.StyleBrush ep = C1.Win.BrataRel.StyleBrush.CheckBoxChecked;
					C1.Win.BrataRel.StyleColor eq = C1.Win.BrataRel.StyleColor.CheckMark;

					a.Border = new Thickness(1, 1, 1, 1);

					// Indeterminate uses the checked border and brushes. In each branch, disabled
					// takes priority over pressed, then hot, then normal.
					if (this.toggle.State != CheckState.Unchecked)
					{
						if (this.toggle.IsEnabled == false)
						{
							a.BorderBrush = en.GetBrush(C1.Win.BrataRel.StyleColor.CheckBoxCheckedDisabledBorder);
							ep = C1.Win.BrataRel.StyleBrush.CheckBoxCheckedDisabled;
							eq = C1.Win.BrataRel.StyleColor.CheckMarkDisabled;
						}
						else if (this.toggle.IsPressed)
						{
							a.BorderBrush = en.GetBrush(C1.Win.BrataRel.StyleColor.CheckBoxCheckedPressedBorder);
							ep = C1.Win.BrataRel.StyleBrush.CheckBoxCheckedPressed;
							eq = C1.Win.BrataRel.StyleColor.CheckMarkPressed;
						}
						else if (this.toggle.IsHot)
						{
							a.BorderBrush = en.GetBrush(C1.Win.BrataRel.StyleColor.CheckBoxCheckedHotBorder);
							ep = C1.Win.BrataRel.StyleBrush.CheckBoxCheckedHot;
							eq = C1.Win.BrataRel.StyleColor.CheckMarkHot;
						}
						else
						{
							a.BorderBrush = en.GetBrush(C1.Win.BrataRel.StyleColor.CheckBoxCheckedBorder);
							ep = C1.Win.BrataRel.StyleBrush.CheckBoxChecked;
							eq = C1.Win.BrataRel.StyleColor.CheckMark;
						}
					}
					else
					{
						if (this.toggle.IsEnabled == false)
						{
							a.BorderBrush = en.GetBrush(C1.Win.BrataRel.StyleColor.CheckBoxDisabledBorder);
							ep = C1.Win.BrataRel.StyleBrush.CheckBoxDisabled;
						}
						else if (this.toggle.IsPressed)
						{
							a.BorderBrush = en.GetBrush(C1.Win.BrataRel.StyleColor.CheckBoxPressedBorder);
							ep = C1.Win.BrataRel.StyleBrush.CheckBoxPressed;
						}
						else if (this.toggle.IsHot)
						{
							a.BorderBrush = en.GetBrush(C1.Win.BrataRel.StyleColor.CheckBoxHotBorder);
							ep = C1.Win.BrataRel.StyleBrush.CheckBoxHot;
						}
						else
						{
							a.BorderBrush = en.GetBrush(C1.Win.BrataRel.StyleColor.CheckBoxBorder);
							ep = C1.Win.BrataRel.StyleBrush.CheckBox;
						}
					}

					// Only checked and indeterminate states get a glyph, tinted with the
					// check-mark color chosen above; for Unchecked, BackImage is left as it was.
					switch (toggle.State)
					{
						case System.Windows.Forms.CheckState.Checked:
							a.BackImage = @do.GlyphSet.GetColored(C1.Win.BrataRel.StyleGlyph.CheckMark, en[eq], false);
							break;
						case System.Windows.Forms.CheckState.Indeterminate:
							a.BackImage = @do.GlyphSet.GetColored(C1.Win.BrataRel.StyleGlyph.IndeterminateMark, en[eq], false);
							break;
					}
					a.BackBrushProvider = @do.BrushSet.GetBrushProvider(ep);
					return true;
				}
				case "NormalText":
				{
					if (this.IsEnabled == false)
					{
						a.ForeColor = en[C1.Win.BrataRel.StyleColor.DisabledText];
					}
					else
					{
						// Starts from the theme's text color, which the component's style may
						// override.
						a.ForeColor = InputComponent.Style.ResolveForeColor(en[C1.Win.BrataRel.StyleColor.Text]);
					}
					return true;
				}
			}
			return false;
		}

		internal override void ApplyStyles(InputPanelStyles a)
		{
			// When switching from the StyleSet mode, this replaces the CheckImageElement with a
			// plain Element that takes its looks from the dynamic "CheckImage" style.
			if (this.IsClickPending == false)
			{
				this.checkImage = new Element();
				this.imageCell.Children.Clear();
				this.imageCell.Children.Add(this.checkImage);
				this.IsClickPending = true;
			}

			this.ApplyComponentSize();
			
			C1.Win.BrataRel.InputStyle @do = a.InputStyle;
			InputStyleAdapter en = InputComponent.Style;
			base.Style = en.ApplyElementStyle(this, a[C1.Win.BrataRel.XElementStyles.CheckRadio]);

			toggle.Style = a[C1.Win.BrataRel.XCoreStyles.SpreadContents];
			this.dockPanel.Style = a[C1.Win.BrataRel.XCoreStyles.SpreadContents];
			this.imageCell.Style = a[C1.Win.BrataRel.XCoreStyles.ImageCell];

			C1.Framework.Style eo = a[C1.Win.BrataRel.XElementStyles.CheckImage];
			this.checkImage.Style = eo;
			// The box size is zoomed and then the style margins are added. For example, a zoomed
			// size of 16 with margins totalling 2 gives 18.
			this.checkImage.Width = a.ApplyZoom(@do.ConstSet[C1.Win.BrataRel.StyleConst.CheckBoxSize]) + eo.Margins.Width;
			this.checkImage.Height = a.ApplyZoom(@do.ConstSet[C1.Win.BrataRel.StyleConst.CheckBoxSize]) + eo.Margins.Height;

			BrataRel ep = InputComponent.InputPanel;
			Size eq = a.ScaleSize(ep.ChildSpacing);
			// Left docks the image left and pads the text by the spacing width on its left. Right
			// docks the image right and pads the text on its right. Center docks the image on top
			// and pads the text by the spacing height above it. Any other value leaves the
			// previous text style and dock in place.
			switch (this.textAlign)
			{
				case System.Windows.Forms.HorizontalAlignment.Left:
					this.textCell.Style = a[C1.Win.BrataRel.XElementStyles.CheckRadioLeft].Clone();
					this.textCell.Style.Padding = new Thickness(eq.Width, 0, 0, 0);
					if (this.dockPanel.GetDock(this.imageCell) != DockStyle.Left)
					{
						this.dockPanel.SetDock(imageCell, DockStyle.Left);
					}
					break;
				case System.Windows.Forms.HorizontalAlignment.Right:
					this.textCell.Style = a[C1.Win.BrataRel.XElementStyles.CheckRadioRight].Clone();
					this.textCell.Style.Padding = new Thickness(0, 0, eq.Width, 0);
					if (this.dockPanel.GetDock(this.imageCell) != DockStyle.Right)
					{
						this.dockPanel.SetDock(imageCell, DockStyle.Right);
					}
					break;
				case System.Windows.Forms.HorizontalAlignment.Center:
					this.textCell.Style = a[C1.Win.BrataRel.XElementStyles.CheckRadioTop].Clone();
					this.textCell.Style.Padding = new Thickness(0, eq.Height, 0, 0);
					if (this.dockPanel.GetDock(imageCell) != DockStyle.Top)
					{
						this.dockPanel.SetDock(this.imageCell, DockStyle.Top);
					}
					break;
			}

			textElement.Style = en.ApplyFontOverrides(a[C1.Win.BrataRel.XCoreStyles.NormalText], false);
		}

		internal override void ApplyStyles(StyleHost.StyleSet a)
		{
			// When switching from the InputPanelStyles mode, this puts in the element that paints
			// a themed check image.
			if (this.IsClickPending)
			{
				this.checkImage = new CheckImageElement();
				this.imageCell.Children.Clear();
				this.imageCell.Children.Add(this.checkImage);
				this.IsClickPending = false; // we are in Paint mode
			}
			
			this.ApplyComponentSize();

			InputStyleAdapter @do = this.InputComponent.Style;
			this.Style = @do.ApplyToAllStates(a[C1.Win.BrataRel.CoreStyles.CheckRadio]);

			this.GetPaddedStyle();

			toggle.Style = a[C1.Win.BrataRel.CoreStyles.OuterElement];
			this.dockPanel.Style = a[C1.Win.BrataRel.CoreStyles.OuterElement];

			imageCell.Style = a[C1.Win.BrataRel.CoreStyles.ImageCell];
			// Here the box has a fixed 13 by 13 size before scaling, unlike the zoomed theme
			// constant used by the other overload.
			checkImage.Size = a.ScaleSize(13, 13);
			checkImage.Style = a[C1.Win.BrataRel.CoreStyles.CheckRadioImage];

			BrataRel en = this.InputComponent.InputPanel;
			Size eo = a.ScaleSize(en.ChildSpacing);
			switch (this.textAlign)
			{
				case System.Windows.Forms.HorizontalAlignment.Left:
					this.textCell.Style = a[C1.Win.BrataRel.CoreStyles.CheckRadioLeft].Clone();
					this.textCell.Style.Padding = new Thickness(eo.Width, 0, 0, 0);
					if (this.dockPanel.GetDock(this.imageCell) != DockStyle.Left)
					{
						this.dockPanel.SetDock(imageCell, DockStyle.Left);
					}
					break;
				case System.Windows.Forms.HorizontalAlignment.Right:
					this.textCell.Style = a[C1.Win.BrataRel.CoreStyles.CheckRadioRight].Clone();
					this.textCell.Style.Padding = new Thickness(0, 0, eo.Width, 0);
					if (this.dockPanel.GetDock(imageCell) != DockStyle.Right)
					{
						this.dockPanel.SetDock(this.imageCell, DockStyle.Right);
					}
					break;
				case System.Windows.Forms.HorizontalAlignment.Center:
					this.textCell.Style = a[C1.Win.BrataRel.CoreStyles.CheckRadioTop].Clone();
					this.textCell.Style.Padding = new Thickness(0, eo.Height, 0, 0);
					if (this.dockPanel.GetDock(imageCell) != DockStyle.Top)
					{
						this.dockPanel.SetDock(this.imageCell, DockStyle.Top);
					}
					break;
			}
			textElement.Style = @do.GetTextStyle(a, this, true);
		}

		internal override void PaintFocusOverlay(System.Drawing.Graphics a, BrataRel b)
		{
			System.Drawing.Color @do, en;
			if (b.IsStyleApplied)
			{
				InputStyle inputStyle = b.InputStyle;
				@do = inputStyle.ColorSet[StyleColor.Text];
				en = inputStyle.BrushSet.GetBrushProvider(StyleBrush.Panel).GetBrushColor();
			}
			else
			{
				StyleHost.StyleSet inputStyle = b.PointerState;
				@do = inputStyle[CoreStyles.OuterText].ForeColor;
				en = inputStyle[CoreStyles.InputPanel].BackColor;
			}
			// With the FocusedBorder flag, a border of width 2 is drawn around the whole element;
			// when there is no text, the text cell's width is removed so the border wraps only the
			// box.
			if (b.InputStyle.FlagSet[StyleFlag.FocusedBorder])
			{
				Rectangle focusedBorder = b.GetBounds(this);
				if (string.IsNullOrEmpty(this.textElement.Text))
				{
					focusedBorder.Width -= b.GetBounds(this.textCell).Width;
				}
				focusedBorder.Inflate(1, 0);
				DrawFocusBorder(a, b, focusedBorder, 2);
				return;
			}

			// Without the flag, a focus rectangle is drawn around the text, 2 pixels wider on each
			// side and 1 pixel taller. For example, text bounds of 40 by 15 give a 44 by 16
			// rectangle.
			Rectangle focusRect = b.GetBounds(this.textElement);
			focusRect.Inflate(2, 0);
			focusRect.Height += 1;
			ControlPaint.DrawFocusRectangle(a, focusRect, @do, en);
		}

		public override void OnGotFocus(System.EventArgs a)
		{
			// Focus makes the toggle hot, so a focused box keeps its hot look while the pointer is
			// away.
			this.toggle.IsHot = true;
			base.OnGotFocus(a);
			BrataRel @do = base.HostControl as BrataRel;
			// The component's GotFocus event is skipped only when the host is a BrataRel with a
			// lost-focus event pending.
			if (@do == null || @do.IsLostFocusPending == false)
			{
				this.InputComponent.RaiseGotFocus();
			}
		}

		public override void OnLostFocus(System.EventArgs a)
		{
			this.toggle.IsHot = false;

			BrataRel @do = InputComponent.InputPanel;
			if (@do != null)
			{
				// explictly invalidate text on not firing HotChanged for inner elements
				Rectangle en = @do.GetBounds(this.textElement);
				// This area is a little larger than the focus rectangle from PaintFocusOverlay, so
				// the whole rectangle is erased.
				en.Inflate(2, 1);
				en.Height += 1;
				@do.Invalidate(en);
			}

			base.RaiseLostFocus(a);
			this.InputComponent.RaiseLostFocus();
		}

		public override bool IsInputKey(System.Windows.Forms.Keys a)
		{
			if (a == Keys.Escape || a == (Keys.Shift | Keys.Escape))
			{
				// Escape, with or without Shift, is treated as input only during a key press, so
				// OnKeyUp can cancel it.
				if (this.toggle.IsPressed)
				{
					return true;
				}
			}
			return base.IsInputKey(a);
		}

		public override void OnKeyDown(System.Windows.Forms.KeyEventArgs a)
		{
			// Component handlers run first; if they set Handled, Space does not press the toggle.
			this.InputComponent.RaiseKeyDown(a);
			if (!a.Handled)
			{
				if (a.KeyCode == Keys.Space)
				{
					// Only Space alone or with Shift starts a press; other modifiers are ignored.
					if (a.Modifiers == Keys.None || a.Modifiers == Keys.Shift)
					{
						this.toggle.IsPressed = true;
						a.Handled = true;
					}
				}
			}
		}

		public override void OnKeyUp(System.Windows.Forms.KeyEventArgs a)
		{
			this.InputComponent.RaiseKeyUp(a);
			if (!a.Handled)
			{
				if (this.toggle.IsPressed)
				{
					if (a.Modifiers == Keys.None || a.Modifiers == Keys.Shift)
					{
						// Space release finishes the press and activates the toggle, while Escape
						// cancels it without any state change.
						if (a.KeyCode == Keys.Space)
						{
							this.toggle.IsPressed = false;
							this.toggle.Activate();
							a.Handled = true;
						}
						else if (a.KeyCode == Keys.Escape)
						{
							this.toggle.IsPressed = false;
							a.Handled = true;
						}
					}
				}
			}
		}
		
		public override void OnKeyPress(System.Windows.Forms.KeyPressEventArgs a)
		{
			this.InputComponent.RaiseKeyPress(a);
		}

		internal override bool ProcessCharInput(char a)
		{
			// Returns true only when the element is visible and enabled, and the character is the
			// mnemonic of its text.
			return (base.IsVisible && this.IsEnabled && System.Windows.Forms.Control.IsMnemonic(a, this.IsLocked));
		}

		internal override bool ProcessCharPreview(char a)
		{
			// Focuses first and then activates the toggle, and always reports the character as
			// handled.
			this.TryFocus(true);
			this.toggle.Activate();
			return true;
		}
	}
}
