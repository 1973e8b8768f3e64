/*
 * Renders and drives a ribbon or status-bar track bar as a tree of elements: a dock panel holds a
 * minus repeat button on the left, a plus repeat button on the right and a slider panel filling
 * the rest, and the thumb is the slider's only child. Render turns the owning RibbonTrackBar's
 * Value into a left padding on the slider, so layout places the thumb, and then paints tick marks.
 * Button clicks step the value to multiples of StepFrequency above Minimum. Left-button presses on
 * the slider and drags of the thumb map a pixel position to a value. Every change sets Value and
 * then calls OnScroll. Button widths are recomputed only once ApplyStyle2 has assigned the button
 * styles.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using C1.Framework;
using C1.Win.Ribbon;

internal class TrackBarElement : XRibbonElement
{
	#region Fields

	private DockPanel _dockPanel;
	private RepeatButton _leftButton;
	private RepeatButton _rightButton;
	private SliderPanel _slider;
	private ThumbElement _thumb;
	/// <summary>
	/// Logical, DPI-independent track width last passed to TrackWidth; -1 means it was never set,
	/// so RescaleConstantsForDpi leaves the dock panel width alone.
	/// </summary>
	private int _trackWidth = -1;

	#endregion

	#region Ctors

	internal TrackBarElement(IRibbonItem ribbonItem) : base(ribbonItem)
	{
		IsCompactHost = true;

		SetRefreshSuppressed(true, false);
	}

	#endregion

	#region Initialize

	protected override void Initialize()
	{
		base.Initialize();

		_dockPanel = new DockPanel();
		_leftButton = new RepeatButton(this, "Minus");
		_leftButton.Click += new EventHandler(this.OnLeftButtonClick);
		_leftButton.ButtonMouseDown += new MouseEventHandler(this.OnButtonMouseDown);
		// Both buttons start with the same delay and interval, and ButtonDelay and ButtonInterval
		// always change them together.
		_leftButton.Delay = 500;
		_leftButton.Interval = 150;
		_rightButton = new RepeatButton(this, "Plus");
		_rightButton.Click += new EventHandler(this.OnRightButtonClick);
		_rightButton.ButtonMouseDown += new MouseEventHandler(this.OnButtonMouseDown);
		_rightButton.Delay = 500;
		_rightButton.Interval = 150;
		_slider = new SliderPanel(this);
		_thumb = new ThumbElement(this);

		// Buttons are docked before the slider so the Fill slider gets only the space between
		// them; the thumb sits inside the slider so the slider's left padding positions it.
		Children.Add(_dockPanel);
		_dockPanel.AddChild(_leftButton, DockStyle.Left);
		_dockPanel.AddChild(_rightButton, DockStyle.Right);
		_dockPanel.AddChild(_slider, DockStyle.Fill);
		_slider.Children.Add(_thumb);
	}

	#endregion

	#region Internal Properties

	internal override bool IsTrackBar
	{
		get { return true; }
	}

	/// <summary>
	/// Gets or sets the delay between the first and repeating clicks.
	/// </summary>
	internal int ButtonDelay
	{
		get
		{
			// The setter writes both buttons, so reading the right one is enough.
			return _rightButton.Delay;
		}
		set
		{
			_leftButton.Delay = value;
			_rightButton.Delay = value;
		}
	}

	/// <summary>
	/// Gets or sets the interval between the repeating clicks.
	/// </summary>
	internal int ButtonInterval
	{
		get
		{
			return _rightButton.Interval;
		}
		set
		{
			_leftButton.Interval = value;
			_rightButton.Interval = value;
		}
	}

	/// <summary>
	/// Gets or sets the width of the track.
	/// </summary>
	internal int TrackWidth
	{
		get 
		{ 
			// Returns the device-unit width of the dock panel, which can differ from the logical
			// value given to the setter when DPI scaling applies.
			return _dockPanel.Width; 
		}
		set
		{
			// The logical value is kept so RescaleConstantsForDpi can recompute the device width
			// when the DPI changes.
			_trackWidth = value;
			_dockPanel.Width = ((ISupportDpi)RibbonItem).LogicalToDeviceUnits(value);
			// Button widths depend on the button styles, which ApplyStyle2 assigns; before that
			// only the panel width changes.
			if (_leftButton.Style != null)
			{
				RibbonStyle style = ActiveRibbonStyle;
				Size glyph = style.GlyphSet.GetSize(StyleGlyph.MinusButton);
				_leftButton.Width = _leftButton.Style.InflateWidth(glyph.Width);
				_leftButton.SetFlags(ElementFlags.LayoutDirty, true);
				glyph = style.GlyphSet.GetSize(StyleGlyph.PlusButton);
				_rightButton.Width = _rightButton.Style.InflateWidth(glyph.Width);
				_rightButton.SetFlags(ElementFlags.LayoutDirty, true);
			}
		}
	}

	#endregion

	#region Properties

	private SliderPanel Slider
	{
		get
		{
			return _slider;
		}
	}

	private ThumbElement Thumb
	{
		get
		{
			return _thumb;
		}
	}
	#endregion

	#region Methods

	/// <summary>
	/// The minus and plus buttons get a glyph image colored by their own disabled, pressed and hot
	/// state. The thumb gets a brush chosen from this element's enabled state, the thumb's pressed
	/// state and the slider's hot state. The slider gets a track brush. IsScaled selects the
	/// status-bar colors, otherwise the ribbon colors are used. Returns false for any other
	/// element.
	/// </summary>
	protected override bool UpdateStyle(DynamicStyle style, Element sourceElement)
	{
		RibbonStyle ribbonStyle = ((XStyleSet)style.Owner).RibbonStyle;
		StyleGlyph glyph = StyleGlyph.None;
		if (sourceElement == _leftButton)
		{
			glyph = StyleGlyph.MinusButton;
		}
		else if (sourceElement == _rightButton)
		{
			glyph = StyleGlyph.PlusButton;
		}
		StyleColor color;
		if (glyph != StyleGlyph.None)
		{
			if (IsScaled)
			{
				if (!sourceElement.IsEnabled)
				{
					color = StyleColor.StatusTrackBarDisabledGlyph;
				}
				else if (sourceElement.IsPressed)
				{
					color = StyleColor.StatusTrackBarPressedGlyph;
				}
				else if (sourceElement.IsHot)
				{
					color = StyleColor.StatusTrackBarHotGlyph;
				}
				else
				{
					color = StyleColor.StatusTrackBarGlyph;
				}
			}
			else if (!sourceElement.IsEnabled)
			{
				color = StyleColor.RibbonTrackBarDisabledGlyph;
			}
			else if (sourceElement.IsPressed)
			{
				color = StyleColor.RibbonTrackBarPressedGlyph;
			}
			else if (sourceElement.IsHot)
			{
				color = StyleColor.RibbonTrackBarHotGlyph;
			}
			else
			{
				color = StyleColor.RibbonTrackBarGlyph;
			}
			style.BackImage = ribbonStyle.GlyphSet.GetColored(glyph, ribbonStyle.ColorSet[color], style.RightToLeft);
			return true;
		}
		// The thumb's hot color follows the slider, so hovering anywhere on the track highlights
		// the thumb.
		if (sourceElement == _thumb)
		{
			if (IsScaled)
			{
				if (!IsEnabled)
				{
					color = StyleColor.StatusTrackBarDisabledGlyph;
				}
				else if (_thumb.IsPressed)
				{
					color = StyleColor.StatusTrackBarPressedGlyph;
				}
				else if (_slider.IsHot)
				{
					color = StyleColor.StatusTrackBarHotGlyph;
				}
				else
				{
					color = StyleColor.StatusTrackBarGlyph;
				}
			}
			else if (!IsEnabled)
			{
				color = StyleColor.RibbonTrackBarDisabledGlyph;
			}
			else if (_thumb.IsPressed)
			{
				color = StyleColor.RibbonTrackBarPressedGlyph;
			}
			else if (_slider.IsHot)
			{
				color = StyleColor.RibbonTrackBarHotGlyph;
			}
			else
			{
				color = StyleColor.RibbonTrackBarGlyph;
			}
			style.BackBrushProvider = ribbonStyle.ColorSet.CreateProvider(color);
			return true;
		}
		if (sourceElement == _slider)
		{
			int height = _slider.Height;
			// The top and bottom insets always add up to the height minus one, so a single
			// centered row remains. For height 20 this gives top 9 and bottom 10; for height 21 it
			// gives top 10 and bottom 10.
			style.Border = new Thickness(0, height - (height >> 1) - 1, 0, height >> 1);
			if (IsScaled)
			{
				if (!_slider.IsEnabled)
				{
					color = StyleColor.StatusTrackBarDisabled;
				}
				else
				{
					color = StyleColor.StatusTrackBar;
				}
			}
			else if (!_slider.IsEnabled)
			{
				color = StyleColor.RibbonTrackBarDisabled;
			}
			else
			{
				color = StyleColor.RibbonTrackBar;
			}
			style.BackBrushProvider = ribbonStyle.ColorSet.CreateProvider(color);
			return true;
		}
		return false;
	}

	internal override void ApplyStyle2(XStyleSet styleSet)
	{
		RibbonStyle ribbonStyle = styleSet.RibbonStyle;
		AutoWidth = true;
		// While the item is collapsed into a popup and refresh is not suppressed, it takes no
		// width and the rest of the styling is skipped.
		if (IsCollapsedToPopup && !IsRefreshSuppressed)
		{
			Width = 0;
			return;
		}
		// Under a status bar the element takes the status bar height and sets IsScaled, which
		// selects the status-bar colors and tick layout. Otherwise it takes the toolbar or normal
		// item height.
		if (IsFollowedByStatusBar)
		{
			Height = ((ISupportDpi)RibbonItem).LogicalToDeviceUnits(ribbonStyle.ConstSet[StyleConst.StatusBarHeight]);
			IsScaled = true;
		}
		else
		{
			Height = ((ISupportDpi)RibbonItem).LogicalToDeviceUnits(ribbonStyle.ConstSet[IsInTopOrBottomToolBar ? StyleConst.ToolBarItemHeight : StyleConst.ItemHeight]);
			IsScaled = false;
		}
		_leftButton.Style = styleSet[XElementStyles.TrackBarButton];
		Size glyph = ribbonStyle.GlyphSet.GetSize(StyleGlyph.MinusButton);
		_leftButton.Width = _leftButton.Style.InflateWidth(glyph.Width);
		_leftButton.SetFlags(ElementFlags.LayoutDirty, true);
		_rightButton.Style = styleSet[XElementStyles.TrackBarButton];
		glyph = ribbonStyle.GlyphSet.GetSize(StyleGlyph.PlusButton);
		_rightButton.Width = _rightButton.Style.InflateWidth(glyph.Width);
		_rightButton.SetFlags(ElementFlags.LayoutDirty, true);
		// Inside the application panel a clone of the spread style is stretched vertically, and
		// its padding and margins are added to the height so the content height is kept.
		if (IsInsideApplicationPanel)
		{
			Style = styleSet[XCommonStyles.SpreadContents].Clone();
			Style.VerticalAlignment = Alignment.Stretch;
			Height = Height + (Style.Padding.Height + Style.Margins.Height);
		}
		else
		{
			Style = styleSet[XElementStyles.TrackBarOuter];
		}
		_dockPanel.Style = styleSet[XElementStyles.TrackBarInner];
		// The slider style is cloned because Render rewrites its Padding for this instance alone.
		_slider.Style = styleSet[XElementStyles.TrackBarSlider].Clone();
		_thumb.Style = styleSet[XElementStyles.TrackBarThumb];
		_thumb.Size = ((ISupportDpi)RibbonItem).LogicalToDeviceUnits(new Size(ribbonStyle.ConstSet[StyleConst.TrackBarThumbWidth], ribbonStyle.ConstSet[StyleConst.TrackBarThumbHeight]));
	}

	public override void Render(Graphics g, Rectangle clip)
	{
		var trackBar = TrackBar;
		// max is the value range, and width is the pixel travel left for the thumb after the
		// margins, both buttons and the thumb itself. Example: range 0..100, travel 200 and Value
		// 25 give an offset of 25*200/100 = 50.
		int max = trackBar.Maximum - trackBar.Minimum;
		double width = _dockPanel.Width - _dockPanel.Style.Margins.Width - _leftButton.Width - _rightButton.Width - _thumb.Width;
		int sliderOffsetX = (int)((trackBar.Value - trackBar.Minimum) * width / max);
		bool rtl = IsRightToLeft;
		var sliderStyle = _slider.Style;
		if (sliderStyle != null)
		{
			// Only when the offset changes is the root element marked dirty and laid out again, so
			// the thumb is at its new position before base rendering paints it.
			if (sliderStyle.Padding.Left != sliderOffsetX)
			{
				sliderStyle.Padding = new Thickness(sliderOffsetX, 0, 0, 0);
				SetDirty();
				Element parent = this;
				while (parent.Parent != null)
				{
					parent = parent.Parent;
				}
				parent.Layout(g);
			}
		}

		base.Render(g, clip);

		// Ticks are drawn only when the frequency is positive and smaller than the value range.
		if (trackBar.TickFrequency > 0 && trackBar.TickFrequency < trackBar.Maximum - trackBar.Minimum)
		{
			var view = RibbonItem.RibbonControl as XView;
			if (view == null)
			{
				return;
			}
			var thumbRect = view.GetBounds(_thumb);
			var barRect = view.GetBounds(_slider);
			int offsetX = thumbRect.Width / 2;
			int offsetY = thumbRect.Height / 2 + thumbRect.Y;
			// Now pixels per value unit, measured across the slider minus half a thumb on each
			// side, so tick positions line up with thumb centers.
			width = (barRect.Width - offsetX - offsetX) / (double)max;

			int pos = 0;
			// In the status bar the ticks at both ends are left out. With range 100 and frequency
			// 25, the status bar draws 25, 50 and 75, while the ribbon draws 0, 25, 50, 75 and
			// 100.
			if (IsScaled)
			{
				pos = trackBar.TickFrequency;
				max -= trackBar.TickFrequency;
			}

			RibbonStyle st = ActiveRibbonStyle;
			int tw = ((ISupportDpi)RibbonItem).LogicalToDeviceUnits(st.ConstSet[StyleConst.TrackBarTickWidth]);
			int bh = ((ISupportDpi)RibbonItem).LogicalToDeviceUnits(st.ConstSet[StyleConst.TrackBarTickHeight]);
			int tr = (barRect.Height - bh) / 2 + barRect.Y;
			// Ticks are drawn only when their pixel spacing is larger than a tick's width, so
			// neighbouring ticks never merge.
			if ((int)(width * trackBar.TickFrequency) > tw)
			{
				while (max >= pos)
				{
					int tx = offsetX + (int)(width * pos);
					// In right-to-left mode the position is mirrored from the slider's right edge.
					// The tick is then shifted left by half its width so it is centered on that
					// position.
					tx = rtl ? barRect.Right - tx : barRect.X + tx;
					tx -= tw >> 1;
					pos += trackBar.TickFrequency;
					if (thumbRect.Contains(tx, offsetY) || thumbRect.Contains(tx + tw - 1, offsetY))
					{
						// skip for mist visible ticks
						continue;
					}
					StyleColor stc;
					if (IsScaled)
					{
						if(!_slider.IsEnabled)
						{
							stc = StyleColor.StatusTrackBarDisabled;
						}
						else
						{
							stc = StyleColor.StatusTrackBar;
						}
					}
					else if (!_slider.IsEnabled) 
					{
						stc = StyleColor.RibbonTrackBarDisabled;
					}
					else 
					{
						stc = StyleColor.RibbonTrackBar;
					}
					
					g.FillRectangle(st.ColorSet.GetBrush(stc), tx, tr, tw, bh);
				}
			}
		}
	}

	public override Element HitTest(Point p)
	{
		// When the element is neither hot nor in design mode, it returns no hit while the
		// application lacks focus or any mouse button is down.
		if (!IsHot && !IsInDesignMode())
		{
			if (!ApplicationHasFocus(false) || Control.MouseButtons != MouseButtons.None)
			{
				return null;
			}
		}
		return base.HitTest(p);
	}

	protected override void OnStateChanged(ElementFlags oldFlags)
	{
		base.OnStateChanged(oldFlags);

		// Hot state is updated only when the Hot flag actually changed.
		if (IsHot != ((oldFlags & ElementFlags.Hot) == ElementFlags.Hot))
			UpdateHotState();
	}

	protected override void RescaleConstantsForDpi(int oldDpi, int newDpi)
	{
		base.RescaleConstantsForDpi(oldDpi, newDpi);

		// Rescales only after a track width was set explicitly: the stored logical width is
		// converted at the new DPI, and the buttons are resized as in TrackWidth.
		if (_trackWidth > -1)
		{
			_dockPanel.Width = ((ISupportDpi)RibbonItem).LogicalToDeviceUnits(_trackWidth);

			if (_leftButton.Style != null)
			{
				RibbonStyle style = ActiveRibbonStyle;
				Size glyph = style.GlyphSet.GetSize(StyleGlyph.MinusButton);
				_leftButton.Width = _leftButton.Style.InflateWidth(glyph.Width);
				_leftButton.SetFlags(ElementFlags.LayoutDirty, true);
				glyph = style.GlyphSet.GetSize(StyleGlyph.PlusButton);
				_rightButton.Width = _rightButton.Style.InflateWidth(glyph.Width);
				_rightButton.SetFlags(ElementFlags.LayoutDirty, true);
			}
		}
	}
	#endregion

	#region Internals

	internal RibbonTrackBar TrackBar
	{
		get
		{
			return (RibbonTrackBar)RibbonItem;
		}
	}

	#endregion

	#region Handlers

	private void OnButtonMouseDown(object sender, MouseEventArgs e)
	{
		TrackBar.OnMouseInput(e);
	}

	private void OnRightButtonClick(object sender, EventArgs e)
	{
		RibbonTrackBar ribbon = TrackBar;
		if (ribbon.IsAtMaximum())
		{
			return;
		}

		// Moves to the next step boundary above Minimum, capped at Maximum. With Minimum 0 and
		// step 10, Value 23 gives (2+1)*10 = 30, and Value 30 gives 40.
		int value = ((ribbon.Value - ribbon.Minimum) / ribbon.StepFrequency + 1) * ribbon.StepFrequency + ribbon.Minimum;
		if (value > ribbon.Maximum)
		{
			value = ribbon.Maximum;
		}
		if (ribbon.Value != value)
		{
			ribbon.Value = value;
			ribbon.OnScroll();
		}
	}

	private void OnLeftButtonClick(object sender, EventArgs e)
	{
		RibbonTrackBar ribbon = TrackBar;
		if (ribbon.IsAtMinimum())
		{
			return;
		}

		// Moves to the previous step boundary. Value 23 gives 20, while Value 20 is already on a
		// boundary, so it is decremented to 10. Results below Minimum are ignored.
		int value = (ribbon.Value - ribbon.Minimum) / ribbon.StepFrequency;
		if (value * ribbon.StepFrequency + ribbon.Minimum == ribbon.Value)
		{
			value--;
		}
		value = value * ribbon.StepFrequency + ribbon.Minimum;
		if (value >= ribbon.Minimum && ribbon.Value != value)
		{
			ribbon.Value = value;
			ribbon.OnScroll();
		}
	}
	#endregion

	#region TrackBar Thumb Element

	/// <summary>
	/// The thumb drawn inside the slider. Left-button drags pass the pointer position to the
	/// slider, and a left-button release reports the mouse input to the track bar.
	/// </summary>
	private class ThumbElement : Element
	{
		#region Fields

		private TrackBarElement _owner;
		private bool _suppressHover;

		#endregion

		#region Constructors

		internal ThumbElement(TrackBarElement owner)
		{
			_owner = owner;
			HitTestable = true;
		}

		#endregion

		#region Methods

		internal void SetSuppressHover(bool suppress)
		{
			_suppressHover = suppress;
		}

		public override void OnMouseEnterHover(EventArgs e)
		{
			// disable hover state for thumb while performing immediate mousedown to slider element
			if (!_suppressHover)
				base.OnMouseEnterHover(e);
		}

		public override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);

			if (e.Button == MouseButtons.Left)
			{
				// The value follows the drag only while the pointer stays inside the slider
				// bounds, which SetValueAt checks.
				_owner.Slider.SetValueAt(e.X, e.Y);
			}
		}

		public override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);

			if (e.Button == MouseButtons.Left)
			{
				_owner.TrackBar.OnMouseInput(e);
			}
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
	}

	#endregion

	#region Slider Element

	/// <summary>
	/// The track area. A left-button press jumps the value to the clicked point and suppresses
	/// thumb hover until a left-button release or lost capture clears it again.
	/// </summary>
	private class SliderPanel : RowPanel
	{
		#region Fields

		private TrackBarElement _owner;

		#endregion
		
		#region Constructors
		
		internal SliderPanel(TrackBarElement owner)
		{
			_owner = owner;
			HitTestable = true;
		}

		#endregion
		
		#region Methods

		public override void OnMouseDown(MouseEventArgs e) 
		{
			base.OnMouseDown(e);

			if (e.Button == MouseButtons.Left)
			{
				_owner.FocusNativeTextBox();
				_owner.Thumb.SetSuppressHover(true);
				SetValueAt(e.X, e.Y);
			}
		}

		public override void OnMouseUp(MouseEventArgs e) 
		{
			if (e.Button == MouseButtons.Left)
			{
				// Hover suppression is cleared both here and on lost capture, so it does not
				// outlast the press.
				_owner.Thumb.SetSuppressHover(false);
			}
			base.OnMouseUp(e);
			if (e.Button == MouseButtons.Left)
			{
				_owner.TrackBar.OnMouseInput(e);
			}
		}

		public override void OnMouseLostCapture(MouseEventArgs e)
		{
			_owner.Thumb.SetSuppressHover(false);
			base.OnMouseLostCapture(e);
		}

		protected override void OnStateChanged(ElementFlags oldFlags)
		{
			base.OnStateChanged(oldFlags);
			// Copies the slider's hot state onto the thumb, which UpdateStyle reads for the thumb
			// color.
			if (IsHot != ((oldFlags & ElementFlags.Hot) == ElementFlags.Hot))
				_owner.Thumb.IsHot = IsHot;
		}

		protected override void LayoutChildren(Graphics g)
		{
			// Dirty is cleared only while the children are laid out, and the slider is left marked
			// dirty afterwards.
			SetFlags(ElementFlags.Dirty, false);
			base.LayoutChildren(g);
			SetFlags(ElementFlags.Dirty, true);
		}		
	  
		internal void SetValueAt(int x, int y)
		{
			var view = _owner.RibbonItem.RibbonControl as XView;
			if (view != null)
			{
				var rect = view.GetBounds(this);
				if (rect.Contains(x, y))
				{
					var thumbRect = view.GetBounds(_owner.Thumb);
					int offset = thumbRect.Width / 2;
					// i starts as the pixel travel of the thumb center and then becomes the
					// fraction of that travel at x, measured from the right edge in right-to-left
					// mode. Example: slider at X 0, width 120 and a 20-wide thumb give travel 100;
					// x 60 gives (60-10)/100 = 0.5, and with range 0..200 that becomes Value 100.
					double i = rect.Width - offset - offset;
					if (i > 0)
					{
						if (!_owner.IsRightToLeft)
						{
							i = (x - rect.X - offset) / i;
						}
						else
						{
							i = (rect.Right - offset - x) / i;
						}
					}

					var item = _owner.TrackBar;
					int vv = (int)Math.Round(i * (item.Maximum - item.Minimum));
					vv += item.Minimum;
					// Points within half a thumb of either end give fractions outside 0..1, so the
					// result is clamped to the range.
					if (vv < item.Minimum)
					{
						vv = item.Minimum;
					}
					if (vv > item.Maximum)
					{
						vv = item.Maximum;
					}
					if (item.Value != vv)
					{
						item.Value = vv;
						item.OnScroll();
					}
				}
			}
		}

		#endregion
	}
	#endregion
}
