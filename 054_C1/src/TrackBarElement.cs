/*
 * Implements a track bar input element. A dock panel holds a decrease repeat button, an increase
 * repeat button and a slider panel, and the slider panel holds a draggable thumb; orientation
 * decides where each is docked. The integer value stays between minimum and maximum. Keys, the
 * mouse wheel, button clicks and slider clicks or drags all change it through the Value setter,
 * which marks the element dirty and notifies the owning InputTrackBar through IsTextChanged; the
 * step helpers also raise OnScroll. Render turns the value into leading padding on the slider so
 * the thumb sits in place, lays out again when that padding changes, then draws tick marks.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using C1.Framework;
using C1.Win.BrataRel;

internal class TrackBarElement : XInputElement
{
	#region Ctors and dtors

	internal TrackBarElement(InputTrackBar inputComponent)
		: base(inputComponent)
	{
	}

	/// <summary>
	/// Builds the child tree: only the dock panel is added directly, and the thumb goes inside the
	/// slider panel. The buttons and the slider are placed into the dock panel by
	/// DoOrientationChanged, so it has to run after they exist.
	/// </summary>
	protected override void Initialize()
	{
		base.Initialize();

		this.dockPanel = new DockPanel();

		this.buttonDecrease = new HotRepeatButton();
		this.buttonDecrease.Click += new EventHandler(this.OnButtonDecreaseClick);
		// Both buttons start with equal repeat timing; the Delay and Interval properties below
		// keep them equal afterwards.
		this.buttonDecrease.Delay = 500;
		this.buttonDecrease.Interval = 150;

		this.buttonIncrease = new HotRepeatButton();
		this.buttonIncrease.Click += new EventHandler(this.OnButtonIncreaseClick);
		this.buttonIncrease.Delay = 500;
		this.buttonIncrease.Interval = 150;

		this.panelSlider = new SliderPanel(this);
		this.thumb = new ThumbButton(this);

		this.Children.Add(dockPanel);
		this.panelSlider.Children.Add(thumb);

		DoOrientationChanged();
	}

	#endregion

	#region SubControls

	internal ThumbButton Thumb
	{
		get { return thumb; }
	}

	internal SliderPanel Slider
	{
		get { return panelSlider; }
	}

	#endregion

	#region commonly used

	private DockPanel dockPanel;
	private HotRepeatButton buttonDecrease;
	private HotRepeatButton buttonIncrease;
	private SliderPanel panelSlider;
	private ThumbButton thumb;

	/// <summary>
	/// Without an input panel the element counts as editable, so the step helpers still act before
	/// it is hosted.
	/// </summary>
	internal bool ReadOnly
	{
		get
		{
			BrataRel input = this.InputComponent.InputPanel;
			if (input == null)
				return false;
			return input.ReadOnly;
		}
	}

	#endregion

	#region Orientation

	/// <summary>
	/// When there is no panel, while the panel is updating, or outside design mode, only the
	/// orientation changes. In design mode the two alignments, the element width and height, and
	/// the outer Width and Height are also swapped, so a 200x30 horizontal bar becomes 30x200.
	/// </summary>
	internal Orientation TrackOrientation
	{
		get { return this.Orientation; }
		set
		{
			if (this.Orientation != value)
			{
				BrataRel input = this.InputComponent.InputPanel;
				if (input == null || input.IsUpdating || !input.IsDesignMode)
				{
					this.Orientation = value;
				}
				else
				{
					// exchange content alignments, horizontal & vertical sizes
					InputStyleAdapter styleAdapter = this.IsTextChanged.Style;
					// All old values are read before Orientation is assigned, so the swap uses the
					// sizes and alignments from before the switch.
					InputContentAlignment ca = styleAdapter.HorizontalAlignment;
					InputContentAlignment va = styleAdapter.VerticalAlignment;
					int horizontalSize = this.ElementWidth;
					int verticalSize = this.ElementHeight;
					int width = this.Width;
					int height = this.Height;

					this.Orientation = value;

					styleAdapter.HorizontalAlignment = va;
					styleAdapter.VerticalAlignment = ca;
					this.ElementWidth = verticalSize;
					this.ElementHeight = horizontalSize;
					this.Width = height;
					this.Height = width;
				}

				// Both branches rebuild the dock layout and reapply the theme, because ApplyStyles
				// picks different styles and sizes per orientation.
				DoOrientationChanged();

				this.ReapplyTheme();
			}
		}
	}

	/// <summary>
	/// Clearing first stops the same children from being added twice when orientation toggles.
	/// Vertical puts decrease at the bottom and increase at the top, which matches Render and
	/// SetValueFromPoint: both place the maximum at the top.
	/// </summary>
	private void DoOrientationChanged()
	{
		this.dockPanel.Children.Clear();

		if (this.Orientation == Orientation.Horizontal)
		{
			this.dockPanel.AddChild(this.buttonDecrease, DockStyle.Left);
			this.dockPanel.AddChild(this.buttonIncrease, DockStyle.Right);
			this.dockPanel.AddChild(this.panelSlider, DockStyle.Fill);
		}
		else
		{
			this.dockPanel.AddChild(this.buttonDecrease, DockStyle.Bottom);
			this.dockPanel.AddChild(this.buttonIncrease, DockStyle.Top);
			this.dockPanel.AddChild(this.panelSlider, DockStyle.Fill);
		}

	}

	#endregion

	#region Repeat interval

	/// <summary>
	/// The getter reads only the increase button, which is enough because the setter keeps both
	/// buttons equal.
	/// </summary>
	internal int Delay
	{
		get { return this.buttonIncrease.Delay; }
		set { this.buttonDecrease.Delay = value; this.buttonIncrease.Delay = value; }
	}

	internal int Interval
	{
		get { return this.buttonIncrease.Interval; }
		set { this.buttonDecrease.Interval = value; this.buttonIncrease.Interval = value; }
	}

	#endregion

	#region Value, Minimum, Maximum

	private int value;
	/// <summary>
	/// A new element has value 0 within a range of 0..10.
	/// </summary>
	private int minimum, maximum = 10;
	/// <summary>
	/// Setting an unchanged value returns early, so there is no SetDirty and no OnValueChanged. A
	/// value outside the range is passed with the property name to the InputUtil constraint helpers
	/// before it is stored.
	/// </summary>
	internal int Value
	{
		get { return this.value; }
		set
		{
			if (this.value != value)
			{
				if (value < this.minimum)
					InputUtil.ConstraintGE(value, this.minimum, "InputTrackBar.Value");
				if (value > this.maximum)
					InputUtil.ConstraintLE(value, this.maximum, "InputTrackBar.Value");
				this.value = value;
				this.SetDirty();
				this.IsTextChanged.OnValueChanged();
			}
		}
	}

	/// <summary>
	/// Raising the minimum above the maximum pulls the maximum up with it. A value below the new
	/// minimum is moved up through the Value setter, which also marks the element dirty; otherwise
	/// only SetDirty runs. Example: range 0..10 with value 3, then Minimum = 12, gives 12..12 with
	/// value 12.
	/// </summary>
	internal int Minimum
	{
		get { return this.minimum; }
		set
		{
			if (this.minimum != value)
			{
				this.minimum = value;
				if (this.maximum < value)
					this.maximum = value;
				if (this.Value < value)
					Value = value;
				else
					this.SetDirty();
			}
		}
	}

	/// <summary>
	/// Mirror of Minimum. Example: range 0..10 with value 7, then Maximum = -2, gives -2..-2 with
	/// value -2.
	/// </summary>
	internal int Maximum
	{
		get { return this.maximum; }
		set
		{
			if (this.maximum != value)
			{
				this.maximum = value;
				if (this.minimum > value)
					this.minimum = value;
				if (this.Value > value)
					Value = value;
				else
					this.SetDirty();
			}
		}
	}

	#endregion

	#region StepFrequency

	private int stepFrequency = 1;

	/// <summary>
	/// Holds the step frequency used by the arrow, page, wheel and button steps. A value of zero or
	/// less is passed to InputUtil.ConstraintPositive. No SetDirty is called, since Render does not
	/// use this value.
	/// </summary>
	internal int IsLayoutPending
	{
		get { return this.stepFrequency; }
		set
		{
			if (this.stepFrequency != value)
			{
				if (value <= 0)
					InputUtil.ConstraintPositive("InputTrackBar.StepFrequency");
				this.stepFrequency = value;
			}
		}
	}

	#endregion

	#region TickFrequency

	private int tickFrequency = 5;

	/// <summary>
	/// Holds the tick spacing in value units. Zero is accepted and turns tick drawing off in
	/// Render; negative values go to ConstraintGE. The element is marked dirty because the ticks
	/// are drawn from this value.
	/// </summary>
	internal int IsSelectionChanged
	{
		get { return this.tickFrequency; }
		set
		{
			if (this.tickFrequency != value)
			{
				if (value < 0)
					InputUtil.ConstraintGE(value, 0, "InputTrackBar.TickFrequency");
				this.tickFrequency = value;
				this.SetDirty();
			}
		}
	}

	#endregion

	#region common

	/// <summary>
	/// Returns -1 when the dock panel sizes its width automatically, and its fixed width otherwise;
	/// the setter writes the dock panel width directly. ElementHeight works the same way for
	/// height.
	/// </summary>
	internal override int ElementWidth
	{
		get
		{
			if (!this.dockPanel.AutoWidth)
				return this.dockPanel.Width;
			return -1;
		}
		set { this.dockPanel.Width = value; }
	}

	internal override int ElementHeight
	{
		get
		{
			if (!this.dockPanel.AutoHeight)
				return this.dockPanel.Height;
			return -1;
		}
		set { this.dockPanel.Height = value; }
	}

	internal override Element LayoutElement
	{
		get { return this.thumb; }
	}

	internal override Element AnchorElement
	{
		get { return this.panelSlider; }
	}

	/// <summary>
	/// Resolves dynamic styles by name for the element's current state. Returns true for the four
	/// names handled here and false for any other name.
	/// </summary>
	protected override bool UpdateStyle(DynamicStyle ds, Element elt)
	{
		InputPanelStyles styles = (InputPanelStyles)ds.Owner;
		InputStyle inputStyle = styles.InputStyle;
		StyleColor color;

		switch (ds.Name)
		{
			case "TrackBarButton":
				// State priority is disabled first, then pressed, then hot, then normal.
				color = elt.IsEnabled
					? elt.IsPressed
						? StyleColor.TrackBarGlyphPressed
						: elt.IsHot
							? StyleColor.TrackBarGlyphHot
							: StyleColor.TrackBarGlyph
					: StyleColor.TrackBarGlyphDisabled;
				// The decrease button gets the minus glyph and any other element with this style
				// gets the plus glyph. The glyph is tinted with the state colour and takes the
				// RightToLeft setting.
				ds.BackImage = inputStyle.GlyphSet.GetColored(elt == this.buttonDecrease
					? StyleGlyph.MinusButton
					: StyleGlyph.PlusButton,
					inputStyle.ColorSet[color],
					ds.RightToLeft);
				return true;

			case "TrackBarSliderHorizontal":
				int height = this.panelSlider.Height;
				int sliderHeight = styles.ApplyZoom(1);
				// Centres a track line one unit thick (before zoom) inside the slider by using
				// border thickness. Example: height 20 and zoomed thickness 1 give a shift of 9, a
				// top border of 9 and a bottom border of 20-9-1 = 10.
				int shiftVertical = (height - sliderHeight) >> 1;
				ds.Border = new Thickness(
					0,
					shiftVertical,
					0,
					height - shiftVertical - sliderHeight);
				if (this.panelSlider.IsEnabled)
					color = StyleColor.TrackBarSlider;
				else
					color = StyleColor.TrackBarSliderDisabled;
				ds.BackBrushProvider = inputStyle.ColorSet.GetBrushProvider(color);
				return true;

			case "TrackBarSliderVertical":
				int width = this.panelSlider.Width;
				int sliderWidth = styles.ApplyZoom(1);
				// Same centring as the horizontal case, across the slider width.
				int shiftHorizontal = (width - sliderWidth) >> 1;
				ds.Border = new Thickness(
					shiftHorizontal,
					0,
					width - shiftHorizontal - sliderWidth,
					0);
				if (this.panelSlider.IsEnabled)
					color = StyleColor.TrackBarSlider;
				else
					color = StyleColor.TrackBarSliderDisabled;
				ds.BackBrushProvider = inputStyle.ColorSet.GetBrushProvider(color);
				return true;

			case "TrackBarThumb":
				// Unlike the buttons, the thumb colour tests this element's IsEnabled rather than
				// elt's, so the thumb follows the whole track bar's enabled state.
				color = this.IsEnabled
					? elt.IsPressed
						? StyleColor.TrackBarGlyphPressed
						: elt.IsHot
							? StyleColor.TrackBarGlyphHot
							: StyleColor.TrackBarGlyph
					: StyleColor.TrackBarGlyphDisabled;
				ds.BackBrushProvider = inputStyle.ColorSet.GetBrushProvider(color);
				return true;
		}

		return false;
	}

	/// <summary>
	/// Each button is sized as its glyph size, scaled by the theme and inflated by its own style.
	/// The slider style is cloned so this instance has its own copy, because Render writes Padding
	/// into it.
	/// </summary>
	internal override void ApplyStyles(InputPanelStyles theme)
	{
		base.ApplyComponentSize();

		InputStyle inputStyle = theme.InputStyle;

		InputStyleAdapter styleAdapter = this.InputComponent.Style;

		// TrackBarButton applied to two child elements.
		this.buttonDecrease.Style = theme[XElementStyles.TrackBarButton];
		Size size = theme.ScaleSize(
			inputStyle.GlyphSet.GetSize(StyleGlyph.MinusButton));
		this.buttonDecrease.Size = this.buttonDecrease.Style.Inflate(size);

		this.buttonIncrease.Style = theme[XElementStyles.TrackBarButton];
		size = theme.ScaleSize(
			inputStyle.GlyphSet.GetSize(StyleGlyph.PlusButton));
		this.buttonIncrease.Size = this.buttonIncrease.Style.Inflate(size);

		Size sliderSize;
		if (this.Orientation == Orientation.Horizontal)
		{
			this.Style = styleAdapter.ApplyElementStyle(this,
				theme[XElementStyles.TrackBarHorizontal]);
			this.dockPanel.Style = theme[XElementStyles.TrackBarDockHorizontal];
			this.panelSlider.Style = theme[XElementStyles.TrackBarSliderHorizontal].Clone();
			// The slider gets automatic height when horizontal and automatic width when vertical.
			// The thumb width and height constants swap between the two orientations.
			this.panelSlider.SetFlags(ElementFlags.AutoHeight, true);
			sliderSize = theme.MakeSize(
				inputStyle.ConstSet[StyleConst.TrackBarThumbWidth],
				inputStyle.ConstSet[StyleConst.TrackBarThumbHeight]);
		}
		else
		{
			this.Style = styleAdapter.ApplyElementStyle(this,
				theme[XElementStyles.TrackBarVertical]);
			this.dockPanel.Style = theme[XElementStyles.TrackBarDockVertical];
			this.panelSlider.Style = theme[XElementStyles.TrackBarSliderVertical].Clone();
			this.panelSlider.SetFlags(ElementFlags.AutoWidth, true);
			sliderSize = theme.MakeSize(
				inputStyle.ConstSet[StyleConst.TrackBarThumbHeight],
				inputStyle.ConstSet[StyleConst.TrackBarThumbWidth]);
		}
		this.thumb.Style = theme[XElementStyles.TrackBarThumb];
		this.thumb.Size = sliderSize;
	}

	/// <summary>
	/// For a StyleSet theme, sizes come from the styles' back images. The increase button reuses
	/// the size computed from the decrease button's image rather than measuring its own.
	/// </summary>
	internal override void ApplyStyles(StyleHost.StyleSet theme)
	{
		base.ApplyComponentSize();

		InputStyleAdapter styleAdapter = this.InputComponent.Style;

		Style buttonStyle = theme[TrackBarStyles.MinusButton];
		this.buttonDecrease.Style = buttonStyle;
		Size size = buttonStyle.Inflate(theme.ScaleSize(this.buttonDecrease.Style.BackImage.Size));
		this.buttonDecrease.Size = size;

		this.buttonIncrease.Style = theme[TrackBarStyles.PlusButton];
		this.buttonIncrease.Size = size;

		if (this.Orientation == Orientation.Horizontal)
		{
			this.Style = styleAdapter.ApplyToAllStates(theme[TrackBarStyles.HorizontalBar]);
			this.dockPanel.Style = theme[TrackBarStyles.HorizontalDockPanel];
			this.panelSlider.Style = theme[TrackBarStyles.HorizontalSlider].Clone();
			// Slider thickness is the scaled height of its back image; in the vertical branch it
			// is the scaled width.
			this.panelSlider.Height = theme.ScaleValue(this.panelSlider.Style.BackImage.Height);
			this.thumb.Style = theme[TrackBarStyles.HorizontalThumb];
		}
		else
		{
			this.Style = styleAdapter.ApplyToAllStates(theme[TrackBarStyles.VerticalBar]);
			this.dockPanel.Style = theme[TrackBarStyles.VerticalDockPanel];
			this.panelSlider.Style = theme[TrackBarStyles.VerticalSlider].Clone();
			this.panelSlider.Width = theme.ScaleValue(this.panelSlider.Style.BackImage.Width);
			this.thumb.Style = theme[TrackBarStyles.VerticalThumb];
		}

		this.thumb.Size = theme.ScaleSize(this.thumb.Style.BackImage.Size);

		base.GetPaddedStyle();
	}

	#endregion

	#region Render

	/// <summary>
	/// The travel is the dock panel length minus its margins, both buttons and the thumb; the
	/// value's share of the range becomes leading padding on the slider. Example: dock width 200,
	/// margins 10, buttons 20 each and thumb 10 give 140, so value 5 in 0..10 gives padding 70.
	/// Vertical measures from the maximum, so value 10 gives top padding 0.
	/// </summary>
	public override void Render(Graphics gr, Rectangle clipRect)
	{
		BrataRel inputPanel = this.InputComponent.InputPanel;
		if (inputPanel == null)
			return;

		double range = this.maximum - this.minimum;
		double half;
		int result;
		Thickness thick;
		if (Orientation == Orientation.Horizontal)
		{
			result = this.thumb.Width;

			half = this.dockPanel.Width
				- this.dockPanel.Style.Margins.Width
				- this.buttonDecrease.Width
				- this.buttonIncrease.Width
				- result;

			result = (int)((this.value - this.minimum) * half / range);
			thick = new Thickness(result, 0, 0, 0);
		}
		else
		{
			result = this.thumb.Height;

			half = this.dockPanel.Height
				- this.dockPanel.Style.Margins.Height
				- this.buttonDecrease.Height
				- this.buttonIncrease.Height
				- result;

			result = (int)((this.maximum - this.value) * half / range);
			thick = new Thickness(0, result, 0, 0);
		}

		if (this.panelSlider.Style != null)
		{
			// Only a changed padding marks the element dirty and lays out from the root, so
			// repeated paints at the same value skip layout. The layout runs before base.Render so
			// the children paint at the new position.
			if (this.panelSlider.Style.Padding != thick)
			{
				this.panelSlider.Style.Padding = thick;
				this.SetDirty();

				Element root = this;
				while (root.Parent != null)
					root = root.Parent;
				root.Layout(gr);
			}
		}

		base.Render(gr, clipRect);

		// Ticks are drawn after the children, and only when the tick frequency is positive and
		// below the range. With range 10 and frequency 5, k takes the values 0, 5 and 10, giving
		// three ticks.
		if (this.tickFrequency > 0 && this.tickFrequency < range)
		{

			// When IsPanelExpanded is set, horizontal tick positions are measured from the
			// slider's right edge.
			bool reverseDirection = this.IsPanelExpanded;
			Rectangle panelSliderBounds = inputPanel.GetBounds(this.panelSlider);
			Rectangle thumbBounds = inputPanel.GetBounds(this.thumb);

			double k = 0;
			if (Orientation == Orientation.Horizontal)
			{
				int knobWidth = thumbBounds.Width >> 1;
				int knobCenterY = (thumbBounds.Height >> 1) + thumbBounds.Y;
				// Here half is pixels per value unit: the slider length minus half a thumb at each
				// end, divided by the range. This matches SetValueFromPoint. Example: slider 120
				// and thumb 20 give (120-10-10)/10 = 10 in 0..10.
				half = (panelSliderBounds.Width - knobWidth - knobWidth) / range;

				if (this.IsPanelFocusBorderEnabled)
				{
					InputStyle inputStyle = this.ActiveInputStyle;

					int width = inputPanel.Zoom(inputStyle.ConstSet[StyleConst.TrackBarTickWidth]);
					int height = inputPanel.Zoom(inputStyle.ConstSet[StyleConst.TrackBarTickHeight]);
					int vertPos = ((panelSliderBounds.Height - height) >> 1) + panelSliderBounds.Y;

					// All ticks are skipped unless adjacent ticks are further apart than one tick
					// is wide. Example: frequency 5 at 10 px per unit gives 50.
					if ((int)(this.tickFrequency * half) > width)
					{
						while ((int)(range - k) >= 0)
						{
							int horzPos = knobWidth + (int)(half * k);
							horzPos = reverseDirection
								? panelSliderBounds.Right - horzPos
								: panelSliderBounds.X + horzPos;
							horzPos -= width >> 1;
							// A tick is left out when either of its edges, taken at the thumb's
							// centre line, falls inside the thumb, so ticks never overdraw the
							// thumb.
							if (!thumbBounds.Contains(horzPos, knobCenterY)
								&& !thumbBounds.Contains(horzPos + width - 1, knobCenterY))
							{
								StyleColor color = this.panelSlider.IsEnabled
									? StyleColor.TrackBarSlider
									: StyleColor.TrackBarSliderDisabled;
								gr.FillRectangle(inputStyle.ColorSet.GetBrush(
									color),
									horzPos, vertPos, width, height);
							}
							k += this.tickFrequency;
						}
					}
				}
				else
				{
					// When IsPanelFocusBorderEnabled is not set, the theme's CollapseBackImage is
					// drawn at zoomed size as each tick.
					Image bitmap = inputPanel.PointerState.Theme.CollapseBackImage;
					int width = inputPanel.Zoom(bitmap.Width);
					int height = inputPanel.Zoom(bitmap.Height);
					int vertPos = ((panelSliderBounds.Height - height) >> 1) + panelSliderBounds.Y;
					if ((int)(this.tickFrequency * half) > width)
					{
						while ((int)(range - k) >= 0)
						{
							int horzPos = knobWidth + (int)(half * k);
							horzPos = reverseDirection
								? panelSliderBounds.Right - horzPos
								: panelSliderBounds.X + horzPos;
							horzPos -= width >> 1;
							if (!thumbBounds.Contains(horzPos, knobCenterY)
								&& !thumbBounds.Contains(horzPos + width - 1, knobCenterY))
							{
								gr.DrawImage(bitmap, horzPos, vertPos, width, height);
							}
							k += this.tickFrequency;
						}
					}
				}
			}
			else // vertical
			{
				// Vertical ticks run downward from the slider top, with no reverse option. The
				// fill passes height and width swapped, so the tick constants describe a tick for
				// the horizontal bar.
				int thumbBoundsHeight = thumbBounds.Height;
				int knobWidth = thumbBoundsHeight >> 1;
				int knobCenterX = (thumbBounds.Width >> 1) + thumbBounds.X;
				half = (panelSliderBounds.Height - knobWidth - knobWidth) / range;

				if (this.IsPanelFocusBorderEnabled)
				{
					InputStyle inputStyle = this.ActiveInputStyle;

					int height = inputPanel.Zoom(inputStyle.ConstSet[StyleConst.TrackBarTickHeight]);
					int width = inputPanel.Zoom(inputStyle.ConstSet[StyleConst.TrackBarTickWidth]);
					int horzPos = ((panelSliderBounds.Width - height) >> 1) + panelSliderBounds.X;

					if ((int)(this.tickFrequency * half) > width)
					{
						while ((int)(range - k) >= 0)
						{
							int vertPos = knobWidth + (int)(half * k);
							vertPos = panelSliderBounds.Y + vertPos;
							vertPos -= width >> 1;
							if (!thumbBounds.Contains(knobCenterX, vertPos)
								&& !thumbBounds.Contains(knobCenterX, vertPos + width - 1))
							{
								StyleColor color = this.panelSlider.IsEnabled
									? StyleColor.TrackBarSlider
									: StyleColor.TrackBarSliderDisabled;
								gr.FillRectangle(inputStyle.ColorSet.GetBrush(
									color),
									horzPos, vertPos, height, width);
							}
							k += this.tickFrequency;
						}
					}
				}
				else
				{
					// Image ticks use ExpandBackImage, and only the tick's top edge is tested
					// against the thumb.
					Image bitmap = inputPanel.PointerState.Theme.ExpandBackImage;
					int width = inputPanel.Zoom(bitmap.Width);
					int height = inputPanel.Zoom(bitmap.Height);
					int horzPos = ((panelSliderBounds.Width - width) >> 1) + panelSliderBounds.X;
					if ((int)(this.tickFrequency * half) > height)
					{
						while ((int)(range - k) >= 0)
						{
							int vertPos = panelSliderBounds.Y + knobWidth
								+ (int)(k * half) - (height >> 1);
							if (!thumbBounds.Contains(knobCenterX, vertPos))
							{
								gr.DrawImage(bitmap, horzPos, vertPos, width, height);
							}
							k += this.tickFrequency;
						}
					}
				}
			}
		}
	}

	#endregion

	#region Frame

	/// <summary>
	/// Colours come from InputStyle when a style is applied, and from the core StyleSet otherwise;
	/// only the focus rectangle branch uses them. The input style's FocusedBorder flag decides
	/// between a border two units wide and a focus rectangle two pixels outside the dock panel.
	/// </summary>
	internal override void PaintFocusOverlay(Graphics gr, BrataRel inputPanel)
	{
		Color foreColor, backColor;
		if (inputPanel.IsStyleApplied)
		{
			InputStyle inputStyle = inputPanel.InputStyle;
			foreColor = inputStyle.ColorSet[StyleColor.Text];
			backColor = inputStyle.BrushSet.GetBrushProvider(StyleBrush.Panel).GetBrushColor();
		}
		else
		{
			StyleHost.StyleSet coreStyle = inputPanel.PointerState;
			foreColor = coreStyle[CoreStyles.OuterText].ForeColor;
			backColor = coreStyle[CoreStyles.InputPanel].BackColor;
		}

		if (inputPanel.InputStyle.FlagSet[StyleFlag.FocusedBorder])
		{
			Rectangle rect = inputPanel.GetBounds(this.dockPanel);
			rect.Height -= 1;
			this.DrawFocusBorder(gr, inputPanel, rect, 2);
		}
		else
		{
			Rectangle rect = inputPanel.GetBounds(this.dockPanel);
			rect.Inflate(2, 2);

			ControlPaint.DrawFocusRectangle(gr, rect, foreColor, backColor);
		}
	}


	#endregion

	#region Input Support

	/// <summary>
	/// Claims the arrow keys, Home, End, PageUp and PageDown, so WinForms passes them to OnKeyDown
	/// instead of using them for navigation.
	/// </summary>
	public override bool IsInputKey(Keys key)
	{
		switch (key)
		{
			case Keys.Right:
			case Keys.Left:
			case Keys.Up:
			case Keys.Down:
			case Keys.Home:
			case Keys.End:
			case Keys.PageUp:
			case Keys.PageDown:

				return true;
		}
		return base.IsInputKey(key);
	}

	/// <summary>
	/// The thumb shows hot while the element is focused; ThumbButton.OnMouseLeave and
	/// SliderPanel.OnStateChanged keep it hot while focus lasts. GotFocus is raised on the
	/// component unless the host BrataRel has IsLostFocusPending set.
	/// </summary>
	public override void OnGotFocus(EventArgs e)
	{
		this.Thumb.IsHot = true;

		base.OnGotFocus(e);

		BrataRel inputPanel = this.HostControl as BrataRel;
		if (inputPanel == null || !inputPanel.IsLostFocusPending)
			this.InputComponent.RaiseGotFocus();
	}

	/// <summary>
	/// Invalidates the dock panel bounds inflated by 2, the same area the focus rectangle covers,
	/// so the focus overlay is erased.
	/// </summary>
	public override void OnLostFocus(EventArgs e)
	{
		this.Thumb.IsHot = false;
		BrataRel inputPanel = this.InputComponent.InputPanel;
		if (inputPanel != null)
		{
			// invalidate the region occupied by the trackbar
			Rectangle rect = inputPanel.GetBounds(this.dockPanel);
			rect.Inflate(2, 2);
			inputPanel.Invalidate(rect);
		}

		base.RaiseLostFocus(e);

		this.InputComponent.RaiseLostFocus();
	}

	/// <summary>
	/// Component handlers see the key first and can set Handled to suppress the default step. Left
	/// and Down step down, Up and Right step up by the step frequency, PageDown and PageUp move
	/// five steps, and Home and End jump to the limits. KeyData includes modifiers, so Shift+Left
	/// matches no case.
	/// </summary>
	public override void OnKeyDown(KeyEventArgs e)
	{
		this.InputComponent.RaiseKeyDown(e);
		if (!e.Handled)
		{
			switch (e.KeyData)
			{
				case Keys.Left:
				case Keys.Down:
					this.DecreaseMinimally();
					e.Handled = true;
					break;
				case Keys.Up:
				case Keys.Right:
					this.IncreaseMinimally();
					e.Handled = true;
					break;

				case Keys.PageDown:
					this.DecreaseMaximally();
					e.Handled = true;
					break;
				case Keys.PageUp:
					this.IncreaseMaximally();
					e.Handled = true;
					break;
				case Keys.Home:
					this.MinimumValue();
					e.Handled = true;
					break;
				case Keys.End:
					this.MaximumValue();
					e.Handled = true;
					break;
			}
		}
	}

	public override void OnKeyUp(KeyEventArgs e)
	{
		this.InputComponent.RaiseKeyUp(e);
	}

	public override void OnKeyPress(KeyPressEventArgs e)
	{
		this.InputComponent.RaiseKeyPress(e);
	}

	#endregion

	#region MouseWheel

	/// <summary>
	/// Uses the event's wheel Delta: negative steps down, positive steps up, and Ctrl alone makes
	/// it a five-step move. Returns the helper's result, which is false when read-only, and false
	/// for a zero delta.
	/// </summary>
	internal override bool TryHandleMouseDown(System.Windows.Forms.MouseEventArgs e)
	{
		if (e.Delta < 0)
		{
			Keys modifierKeys = Control.ModifierKeys;
			return modifierKeys == Keys.Control ? this.DecreaseMaximally() : this.DecreaseMinimally();
		}
		if (e.Delta > 0)
		{
			Keys modifierKeys = Control.ModifierKeys;
			return (modifierKeys == Keys.Control ? this.IncreaseMaximally() : this.IncreaseMinimally());
		}

		return false;
	}

	#endregion

	#region child elements

	/// <summary>
	/// Pressing the thumb focuses the track bar. Dragging it with the left button sets the value
	/// from the pointer through the slider panel.
	/// </summary>
	internal class ThumbButton : ButtonElement
	{
		internal ThumbButton(TrackBarElement parent)
		{
			this.parent = parent;
		}

		private TrackBarElement parent;

		private bool isMouseDown;
		/// <summary>
		/// While the slider panel holds the left button, hover enter on the thumb is ignored.
		/// </summary>
		internal void SetSuppressHover(bool value)
		{
			this.isMouseDown = value;
		}

		public override void OnMouseEnterHover(EventArgs e)
		{
			if (!this.isMouseDown)
				base.OnMouseEnterHover(e);
		}

		public override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (e.Button == MouseButtons.Left)
			{
				this.parent.TryFocus(true);
				this.IsPressed = true;
			}
		}

		public override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (e.Button == MouseButtons.Left)
			{
				this.IsPressed = false;
			}
		}

		public override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (e.Button == MouseButtons.Left)
			{
				// When IsElementFlagSet is set, dragging changes the value only while the track
				// bar has focus.
				if (!this.parent.IsElementFlagSet || this.parent.Focused)
					this.parent.Slider.SetValueFromPoint(e.X, e.Y);
			}
		}

		public override void OnMouseEnter(EventArgs e)
		{
			this.IsHot = true;
		}

		/// <summary>
		/// A focused track bar keeps the thumb hot after the pointer leaves.
		/// </summary>
		public override void OnMouseLeave(EventArgs e)
		{
			if (!this.parent.Focused)
				this.IsHot = false;
		}

	}

	/// <summary>
	/// A left click on the track sets the value from the click point and suppresses thumb hover
	/// until the left button is released.
	/// </summary>
	internal class SliderPanel : C1.Framework.RowPanel
	{
		internal SliderPanel(TrackBarElement parent)
		{
			this.parent = parent;
			this.HitTestable = true;
		}

		public override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (e.Button == MouseButtons.Left)
			{
				// When IsElementFlagSet is set, the value changes only if TryFocus succeeds.
				if (!this.parent.IsElementFlagSet || this.parent.TryFocus(true))
				{
					this.parent.Thumb.SetSuppressHover(true);
					this.SetValueFromPoint(e.X, e.Y);
				}
			}
		}

		public override void OnMouseUp(MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				this.parent.Thumb.SetSuppressHover(false);
			}
			base.OnMouseUp(e);
		}

		/// <summary>
		/// Copies the panel's hot state to the thumb, except while the track bar is focused, when
		/// the thumb stays hot.
		/// </summary>
		protected override void OnStateChanged(Element.ElementFlags oldFlags)
		{
			if (this.IsHot != this.parent.Thumb.IsHot)
			{
				if (!this.parent.Focused)
					this.parent.Thumb.IsHot = this.IsHot;
			}
		}


		/// <summary>
		/// During child layout, automatic size along the track (width when horizontal, height when
		/// vertical) is switched off and its previous flag restored afterwards. The cross-axis flag
		/// set by ApplyStyles is left as is.
		/// </summary>
		protected override void LayoutChildren(Graphics graphics)
		{
			bool vertical = this.parent.Orientation == Orientation.Vertical;
			bool flag;
			if (!vertical)
			{
				flag = this.GetFlags(ElementFlags.AutoWidth);
				this.SetFlags(ElementFlags.AutoWidth, false);
			}
			else
			{
				flag = this.GetFlags(ElementFlags.AutoHeight);
				this.SetFlags(ElementFlags.AutoHeight, false);
			}

			base.LayoutChildren(graphics);

			if (!vertical)
			{
				this.SetFlags(ElementFlags.AutoWidth, flag);
			}
			else
			{
				this.SetFlags(ElementFlags.AutoHeight, flag);
			}
		}


		/// <summary>
		/// Maps a point to a value: half a thumb is cut off at each end of the slider and the rest
		/// spans the range. Example: slider at X 0, width 120, thumb 20, range 0..10; mouseX 60
		/// gives (60-0-10)/100 = 0.5, so the value is 5. Points outside the slider are ignored.
		/// Right-to-left flips the horizontal mapping, and vertical always flips so the top is the
		/// maximum.
		/// </summary>
		internal void SetValueFromPoint(int mouseX, int mouseY)
		{
			BrataRel inputPanel = this.parent.InputComponent.InputPanel;
			if (inputPanel == null || inputPanel.ReadOnly)
				return;

			Rectangle innerRect = inputPanel.GetBounds(this);
			if (!innerRect.Contains(mouseX, mouseY))
				return;

			Rectangle knobRect = inputPanel.GetBounds(this.parent.Thumb);
			double proportion;
			int knobWidth;
			if (this.parent.Orientation == Orientation.Horizontal)
			{
				knobWidth = knobRect.Width >> 1;
				proportion = (double)(mouseX - innerRect.X - knobWidth)
					/ (innerRect.Width - knobWidth - knobWidth);

				if (this.RightToLeft)
					proportion = 1 - proportion;
			}
			else
			{
				knobWidth = knobRect.Height >> 1;
				proportion = (double)(mouseY - innerRect.Y - knobWidth)
					/ (innerRect.Height - knobWidth - knobWidth);
				proportion = 1 - proportion;
			}

			// Rounds to the nearest value, then clamps. Points within half a thumb of either end
			// give proportions below 0 or above 1, so they land on the minimum or maximum.
			int newValue = (int)Math.Round(
				proportion * (this.parent.maximum - this.parent.minimum));
			newValue += this.parent.minimum;
			if (newValue < this.parent.minimum)
				newValue = this.parent.minimum;
			if (newValue > this.parent.maximum)
				newValue = this.parent.maximum;
			// OnScroll is raised only for a real change, after the Value setter has raised
			// OnValueChanged.
			if (this.parent.value != newValue)
			{
				this.parent.Value = newValue;
				this.parent.IsTextChanged.OnScroll();
			}
		}

		private TrackBarElement parent;
	}

	#endregion

	#region Private: Button handlers and helpers

	/// <summary>
	/// When IsElementFlagSet is set, a click steps only if TryFocus(false) succeeds; otherwise it
	/// always steps.
	/// </summary>
	private void OnButtonDecreaseClick(object sender, EventArgs e)
	{
		if (!(this.IsElementFlagSet && !this.TryFocus(false)))
			this.DecreaseMinimally();
	}

	private void OnButtonIncreaseClick(object sender, EventArgs e)
	{
		if (!(this.IsElementFlagSet && !this.TryFocus(false)))
			this.IncreaseMinimally();
	}

	/// <summary>
	/// Moves to the next multiple of the step above the minimum, snapping off-grid values onto the
	/// grid. With minimum 0 and step 3, value 4 gives (4/3+1)*3 = 6 and value 6 gives 9. The result
	/// is capped at the maximum. Returns true whenever not read-only, even if the value did not
	/// move.
	/// </summary>
	private bool IncreaseMinimally()
	{
		bool result = false;
		if (!ReadOnly)
		{
			int step = ((this.value - this.minimum) / this.stepFrequency + 1) * this.stepFrequency + this.minimum;
			if (step > this.maximum)
				step = this.maximum;
			if (this.Value != step)
			{
				this.Value = step;
				this.IsTextChanged.OnScroll();
			}
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Moves to the previous grid point. Value 4 with step 3 gives index 1, which is off grid, so
	/// the target is 3; value 6 is on grid, so the index drops to 1 and the target is again 3. A
	/// target below the minimum is not applied, so at the minimum nothing changes.
	/// </summary>
	private bool DecreaseMinimally()
	{
		bool result = false;
		if (!ReadOnly)
		{
			int step = (this.value - this.minimum) / this.stepFrequency;
			if (step * this.stepFrequency + this.minimum == this.value)
				step -= 1;
			step = step * this.stepFrequency + this.minimum;
			if (step >= this.minimum && this.Value != step)
			{
				this.Value = step;
				this.IsTextChanged.OnScroll();
			}
			result = true;
		}
		return result;

	}

	/// <summary>
	/// Uses the same grid as IncreaseMinimally but moves five steps: value 4 with step 3 gives
	/// (1+5)*3 = 18, then clamps to the maximum.
	/// </summary>
	private bool IncreaseMaximally()
	{
		bool result = false;
		if (!ReadOnly)
		{
			int step = ((this.value - this.minimum) / this.stepFrequency + 5) * this.stepFrequency + this.minimum;
			if (step > this.maximum)
				step = this.maximum;
			if (this.Value != step)
			{
				this.Value = step;
				this.IsTextChanged.OnScroll();
			}
			result = true;
		}
		return result;
	}
	/// <summary>
	/// Moves to the previous grid point and then four more, and clamps at the minimum instead of
	/// skipping. Value 6 with step 1 gives 6-1-4 = 1. Value 4 with step 3 gives (1-4)*3 = -9,
	/// clamped to 0.
	/// </summary>
	private bool DecreaseMaximally()
	{
		bool result = false;
		if (!ReadOnly)
		{
			int step = (this.value - this.minimum) / this.stepFrequency;
			if (step * this.stepFrequency + this.minimum == this.value)
				step -= 1;
			step -= 4;
			step = step * this.stepFrequency + this.minimum;
			if (step < this.minimum)
				step = this.minimum;
			if (this.Value != step)
			{
				this.Value = step;
				this.IsTextChanged.OnScroll();
			}
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Applies the minimum and raises OnScroll only when not read-only and the value actually
	/// moves; MaximumValue does the same for the maximum.
	/// </summary>
	private void MinimumValue()
	{
		if (!ReadOnly && this.Value != this.minimum)
		{
			this.Value = this.minimum;
			this.IsTextChanged.OnScroll();
		}
	}

	private void MaximumValue()
	{
		if (!ReadOnly && this.Value != this.maximum)
		{
			this.Value = this.maximum;
			this.IsTextChanged.OnScroll();
		}
	}

	#endregion

	#region Properties

	/// <summary>
	/// Returns InputComponent cast to InputTrackBar, the type the constructor accepts; value
	/// changes and scrolling are reported through it.
	/// </summary>
	internal InputTrackBar IsTextChanged
	{
		get { return (InputTrackBar)this.InputComponent; }
	}

	#endregion

}
