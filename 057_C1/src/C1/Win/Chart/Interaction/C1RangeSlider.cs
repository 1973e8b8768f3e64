/*
 * Implements a two-thumb range slider as a Windows Forms control. It keeps a lower and an upper
 * value inside a minimum–maximum span, paints a track, an optional selected-area fill and two
 * thumbs, and lets the mouse and keyboard move them. Property setters clamp values, raise change
 * events and invalidate. Each paint, DrawSlider rebuilds all geometry in two passes: preview
 * rectangles, then thumb paths, then final rectangles from those paths. The mouse handlers
 * hit-test and turn pixels back into values using the rectangles cached by the last paint. Nested
 * style objects supply colours with system-colour fallbacks, and ThemeChanged fills them from a
 * theme object or restores fixed defaults.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.Chart;
using System.Drawing.Drawing2D;
using C1.Chart;
using C1.Win.Chart.Design;
using C1.Win.Chart.Localization;
using C1.Win.C1Themes.Shared;
using Orientation = System.Windows.Forms.Orientation;

namespace C1.Win.Chart.Interaction
{
	/// <summary>
	/// Represents a range slider control used in FlexChart's RangeSelector and AxisScrollbar.
	/// </summary>
	[LicenseProvider()]
	[DefaultEvent("ValueChanged")]
	[EditorBrowsable(EditorBrowsableState.Never)]
	[ToolboxItem(false)]
	[Designer(typeof(C1RangeSliderDesigner))]
	[C1Description("Interaction.C1RangeSlider")]
	public class C1RangeSlider : Control, IC1ThemeControl
	{
		/// <summary>
		/// Thickness in pixels of the track drawn across the middle of the working area by
		/// CalculateBarRect.
		/// </summary>
		private const int _barSize = 2;
		/// <summary>
		/// Default thumb length along the slider axis, used in the first geometry pass when no
		/// custom thumb path is set.
		/// </summary>
		private const int _thumbSize = 10;
		/// <summary>
		/// Floor for the working area's size, so a tiny or heavily padded control still gets a
		/// positive drawing area instead of a zero or negative one.
		/// </summary>
		private const int _minHeight = 5;
		private const int _minWidth = 5;

		/// <summary>
		/// The property setters clamp these so the lower value stays at or above the minimum and at
		/// or below the upper value, and the upper value stays at or below the maximum and at or
		/// above the lower value. The defaults give a 0..100 span with the thumbs at both ends.
		/// </summary>
		private double _lowerValue;
		private double _upperValue = 100;
		private double _minimum;

		private double _maximum = 100;
		/// <summary>
		/// Step sizes: the small step is used by arrow keys, the large step by clicks on the track
		/// outside the thumbs.
		/// </summary>
		private double _smallChange = 0.1;
		private double _largeChange = 5;

		private Orientation _orientation;

		private bool _isDirectionReversed;

		/// <summary>
		/// Optional caller-supplied thumb outlines. Null means a rectangle, rounded by
		/// ThumbStyle.CornerRadius, sized from the working area.
		/// </summary>
		private GraphicsPath _lowerThumbPath;
		private GraphicsPath _upperThumbPath;

		/// <summary>
		/// Thumb moves a single thumb on clicks and keys. Range shifts both thumbs together. None
		/// makes track clicks do nothing. It also decides which part takes keyboard focus.
		/// </summary>
		private RangeSliderScrollBehavior _scrollBehavior = RangeSliderScrollBehavior.Thumb;
		private RangeSliderStyleCollection _rangeSliderStyle;

		/// <summary>
		/// _workingArea is the client rectangle minus the control's Padding; _bar is the thin track
		/// rectangle inside it.
		/// </summary>
		private Rectangle _workingArea, _bar;
		/// <summary>
		/// First-pass thumb rectangles, computed with the default thumb size. They give the size of
		/// the default thumb paths and of the border polygon in DrawThumb.
		/// </summary>
		private Rectangle _lowerThumbRectPreviewWorkingArea, _upperThumbRectPreviewWorkingArea;
		private Rectangle _lowerThumbRectPreview, _upperThumbRectPreview;
		/// <summary>
		/// Second-pass thumb rectangles, computed after the paths exist. They drive drag offsets,
		/// value conversion, focus rectangles, the bar and the selected area.
		/// </summary>
		private Rectangle _lowerThumbRectWorkingArea, _upperThumbRectWorkingArea;
		/// <summary>
		/// The second-pass rectangles shrunk by ThumbStyle.Padding. Mouse hit-testing uses these,
		/// so clicks on the padding margin do not count as hitting a thumb.
		/// </summary>
		private Rectangle _lowerThumbRect, _upperThumbRect;
		/// <summary>
		/// Thumb paths rebuilt every paint. After CreateThumbsShapes, _lowerThumb and
		/// _lowerThumbWorkingArea refer to the same path object (likewise for upper), so the
		/// padding transform changes both.
		/// </summary>
		private GraphicsPath _lowerThumbWorkingArea, _upperThumbWorkingArea, _lowerThumb, _upperThumb;

		/// <summary>
		/// Set on left-button press to record what the press landed on. They steer OnMouseMove's
		/// drag logic and the pressed colours, and are cleared on button release and on mouse
		/// leave.
		/// </summary>
		private bool _isMouseLowerThumbPressed, _isMouseUpperThumbPressed, _isMouseBetweenThumbsPressed;
		private bool _isMouseLowerThumbHot, _isMouseUpperThumbHot;
		/// <summary>
		/// Which part has keyboard focus. Control means the whole control and draws the focus
		/// rectangle around it; a thumb value draws it around that thumb and sends arrow keys to
		/// it.
		/// </summary>
		private RangeSliderFocusedPart _focusedPart = RangeSliderFocusedPart.Control;
		/// <summary>
		/// _focusedWithDirectTab is set in OnEnter to whether Shift was up; OnGotFocus reads it to
		/// pick the lower thumb for a forward entry and the upper one for a backward entry.
		/// </summary>
		private bool _focusedWithTab, _focusedWithDirectTab;
		/// <summary>
		/// Pixels from the pressed thumb's leading edge to the press point. Drag math subtracts it
		/// so the thumb keeps its grip point instead of jumping its edge to the cursor.
		/// </summary>
		private int _mouseClickThumbOffset;
		private bool _isRangeBarVisible = true;
		/// <summary>
		/// Span between the values captured when the press lands between the thumbs; the range drag
		/// keeps this width constant.
		/// </summary>
		private double _diffBetweenValues;
		/// <summary>
		/// Last mouse location seen by OnMouseMove; a range drag is skipped when the pointer has
		/// not moved since then.
		/// </summary>
		private Point _previousMousePosition;

		private static readonly object EVENT_VisualStyleChanged;

		static C1RangeSlider()
		{
			EVENT_VisualStyleChanged = new object();
		}

		/// <summary>
		/// Initializes a new instance of the C1RangeSlider class.
		/// </summary>
		public C1RangeSlider()
		{
			// Full user painting into an off-screen buffer avoids flicker. ResizeRedraw is needed
			// because thumb positions depend on the client size, and Selectable lets the control
			// take focus for keyboard stepping.
			SetStyle(ControlStyles.UserPaint
					| ControlStyles.ResizeRedraw
					| ControlStyles.Selectable
					| ControlStyles.SupportsTransparentBackColor
					| ControlStyles.AllPaintingInWmPaint
					| ControlStyles.OptimizedDoubleBuffer,
					true);

			// Not opaque, so the background is painted first; this matters with a transparent
			// BackColor.
			SetStyle(ControlStyles.Opaque, false);

			// The style collection keeps a back-reference to this control so its setters can
			// invalidate it.
			_rangeSliderStyle = new RangeSliderStyleCollection(this);

			// Order matters: SmallChange is capped by the current _largeChange and LargeChange is
			// floored by SmallChange. Here SmallChange = max(0, min(0.1, 5)) = 0.1, then
			// LargeChange = max(0.1, min(5, 100 − 0)) = 5.
			SmallChange = 0.1;
			LargeChange = 5.0;

			// Same as the field's default, so the setter sees no change and does nothing here.
			ScrollBehavior = RangeSliderScrollBehavior.Thumb;
		}

		/// <summary>
		/// Gets or sets the current lower magnitude of the range control.
		/// </summary>
		[C1Description("Interaction.C1RangeSlider.LowerValue")]
		[RefreshProperties(RefreshProperties.Repaint), MergableProperty(true), DefaultValue(0)]
		public double LowerValue
		{
			get
			{
				return _lowerValue;
			}

			set
			{
				// The value is capped at the upper value first and then raised to the minimum.
				// With minimum 0 and upper 60, setting 75 stores 60 and setting −3 stores 0. The
				// maximum is enforced only indirectly through the upper value.
				var lastValue = _lowerValue;

				_lowerValue = Math.Min(value, _upperValue);

				if (_lowerValue < _minimum) {
					_lowerValue = _minimum;
				}

				// Events fire only on a real change. LowerValueChanged fires before ValueChanged,
				// and both fire before the repaint is requested.
				if (lastValue != _lowerValue) {
					OnLowerValueChanged(EventArgs.Empty);
					OnValueChanged(EventArgs.Empty);
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or sets the current upper magnitude of the range control.
		/// </summary>
		[C1Description("Interaction.C1RangeSlider.UpperValue")]
		[RefreshProperties(RefreshProperties.Repaint), MergableProperty(true), DefaultValue(100)]
		public double UpperValue
		{
			get
			{
				return _upperValue;
			}

			set
			{
				var lastValue = _upperValue;

				// Capped at the maximum, then raised to the lower value. With maximum 100 and
				// lower 20, setting 130 stores 100 and setting 10 stores 20.
				_upperValue = Math.Max(Math.Min(_maximum, value), _lowerValue);

				if (lastValue != _upperValue) {
					OnUpperValueChanged(EventArgs.Empty);
					OnValueChanged(EventArgs.Empty);
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or sets the minimum possible value of the range element.
		/// </summary>
		[C1Description("Interaction.C1RangeSlider.Minimum")]
		[RefreshProperties(RefreshProperties.Repaint), MergableProperty(true), DefaultValue(0)]
		public double Minimum
		{
			get
			{
				return _minimum;
			}

			set
			{
				var lastValue = _minimum;

				// The maximum is pushed up if needed, then both values are re-clamped through
				// their setters, which may raise value events. Example: lower 10, upper 40,
				// maximum 100, Minimum set to 50. LowerValue = max(50, 10) = 50, capped to upper
				// 40, then raised to 50. UpperValue = max(50, 40) = 50. Both end at 50.
				_minimum = value;

				if (value > _maximum) {
					_maximum = value;
				}

				LowerValue = Math.Max(_minimum, _lowerValue);
				UpperValue = Math.Max(_minimum, _upperValue);

				if (lastValue != _minimum) {
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or sets the maximum possible value of the range element.
		/// </summary>
		[C1Description("Interaction.C1RangeSlider.Maximum")]
		[RefreshProperties(RefreshProperties.Repaint), MergableProperty(true), DefaultValue(100)]
		public double Maximum
		{
			get
			{
				return _maximum;
			}

			set
			{
				var lastValue = _maximum;

				// Mirror of Minimum. Example: lower 10, upper 80, Maximum set to 30. LowerValue =
				// min(30, 10) stays 10, and UpperValue = min(30, 80) becomes 30. If the lower
				// value were 50, it would drop to 30 as well.
				_maximum = value;

				if (value < _minimum) {
					_minimum = value;
				}

				LowerValue = Math.Min(_maximum, _lowerValue);
				UpperValue = Math.Min(_maximum, _upperValue);

				if (lastValue != _maximum) {
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or sets the value to be added to or subtracted from the LowerValue or UpperValue properties when the lower value thumb or upper value thumb is moved a small distance.
		/// </summary>
		[C1Description("Interaction.C1RangeSlider.SmallChange")]
		[RefreshProperties(RefreshProperties.Repaint), MergableProperty(true), DefaultValue(0.1)]
		public double SmallChange
		{
			get => _smallChange;
			// Kept between 0 and LargeChange; with LargeChange 5, assigning 10 stores 5 and
			// assigning −1 stores 0.
			set => _smallChange = Math.Max(0, Math.Min(value, _largeChange));
		}

		/// <summary>
		/// Gets or sets the value to be added to or subtracted from the LowerValue or UpperValue properties when the lower value thumb or upper value thumb is moved a large distance.
		/// </summary>
		[C1Description("Interaction.C1RangeSlider.LargeChange")]
		[RefreshProperties(RefreshProperties.Repaint), MergableProperty(true), DefaultValue(5)]
		public double LargeChange
		{
			get => _largeChange;
			// Kept between SmallChange and the current span. With a 0..100 span, assigning 500
			// stores 100. The clamp happens only at assignment, so later Minimum or Maximum
			// changes do not revisit it.
			set => _largeChange = Math.Max(_smallChange, Math.Min(value, _maximum - _minimum));
		}

		/// <summary>
		/// Gets or sets a value that indicates whether C1RangeSlider bar should be displayed.
		/// </summary>
		[C1Description("Interaction.C1RangeSlider.IsRangeBarVisible")]
		[RefreshProperties(RefreshProperties.Repaint), MergableProperty(true), DefaultValue(true)]
		public bool IsRangeBarVisible
		{
			get => _isRangeBarVisible;
			set
			{
				if (IsRangeBarVisible != value) {
					_isRangeBarVisible = value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating the horizontal or vertical orientation of the C1RangeSlider.
		/// </summary>
		[C1Description("Interaction.C1RangeSlider.Orientation")]
		[RefreshProperties(RefreshProperties.Repaint), MergableProperty(true), DefaultValue(Orientation.Horizontal)]
		public Orientation Orientation
		{
			get => _orientation;
			set
			{
				// OrientationChanged is raised before the repaint; the geometry is recomputed on
				// the next paint.
				if (Orientation != value) {
					_orientation = value;
					OnOrientationChanged(EventArgs.Empty);
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or sets the direction of increasing value.
		/// </summary>
		[C1Description("Interaction.C1RangeSlider.IsDirectionReversed")]
		[RefreshProperties(RefreshProperties.Repaint), MergableProperty(true), DefaultValue(false)]
		public bool IsDirectionReversed
		{
			get => _isDirectionReversed;
			set
			{
				// Reversal swaps which thumb sits at the start of the axis; all rectangle and
				// value formulas branch on this flag.
				if (IsDirectionReversed != value) {
					_isDirectionReversed = value;
					OnDirectionChanged(EventArgs.Empty);
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or sets how thumbs will be moved when mouse click will be performed outside selected area.
		/// </summary>
		[C1Description("Interaction.C1RangeSlider.ScrollBehavior")]
		[RefreshProperties(RefreshProperties.Repaint), MergableProperty(true), DefaultValue(RangeSliderScrollBehavior.Thumb)]
		public RangeSliderScrollBehavior ScrollBehavior
		{
			get => _scrollBehavior;
			set
			{
				if (_scrollBehavior != value) {
					_scrollBehavior = value;
					// While focused, keyboard focus moves to match the new behaviour. None and
					// Range focus the whole control, where arrows shift the range in Range mode;
					// other values focus the lower thumb. No repaint is requested when unfocused
					// because focus visuals are not shown then.
					if (Focused) {
						if (_scrollBehavior == RangeSliderScrollBehavior.None || _scrollBehavior == RangeSliderScrollBehavior.Range) {
							_focusedPart = RangeSliderFocusedPart.Control;
						} else {
							_focusedPart = RangeSliderFocusedPart.LowerThumb;
						}

						Invalidate();
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets custom thumb path for lower value.
		/// </summary>
		[C1Description("Interaction.C1RangeSlider.LowerThumbPath")]
		[RefreshProperties(RefreshProperties.Repaint), MergableProperty(true), DefaultValue(null)]
		[Browsable(false)]
		public GraphicsPath LowerThumbPath
		{
			get => _lowerThumbPath;
			set
			{
				if (LowerThumbPath != value) {
					// The path is stored by reference. CreateThumbsShapes clones it on every
					// paint, so the transforms applied while positioning never change the caller's
					// path. Its bounds set the thumb's size.
					_lowerThumbPath = value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or sets custom thumb path for upper value.
		/// </summary>
		[C1Description("Interaction.C1RangeSlider.UpperThumbPath")]
		[RefreshProperties(RefreshProperties.Repaint), MergableProperty(true), DefaultValue(null)]
		[Browsable(false)]
		public GraphicsPath UpperThumbPath
		{
			get => _upperThumbPath;
			set
			{
				if (UpperThumbPath != value) {
					_upperThumbPath = value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the control can respond to user interaction.
		/// </summary>
		[C1Description("Interaction.C1RangeSlider.Enabled")]
		[RefreshProperties(RefreshProperties.Repaint), MergableProperty(true), DefaultValue(true)]
		public new bool Enabled
		{
			// This hides Control.Enabled so a change also repaints with disabled colours. Code
			// that sets it through a Control-typed reference reaches the base property instead.
			get => base.Enabled;
			set
			{
				if (Enabled != value) {
					base.Enabled = value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or sets a collection of named Style objects.
		/// </summary>
		[C1Description("Interaction.C1RangeSlider.Styles")]
		[RefreshProperties(RefreshProperties.Repaint), MergableProperty(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public RangeSliderStyleCollection Styles
		{
			get => _rangeSliderStyle;
			set
			{
				if (Styles != value) {
					// Only the reference is swapped here; the assigned collection's own
					// back-reference decides which control its setters invalidate.
					_rangeSliderStyle = value;

					Invalidate();
				}
			}
		}

		protected virtual void ResetStyles()
		{
		}

		/// <summary>
		/// When true, CalculateThumbsRects lets the thumbs overlap by half their widths, and
		/// CreateThumbsShapes nudges the lower path right and the upper path left by one pixel.
		/// </summary>
		protected bool _isRangeSelector;

		[TypeConverter(typeof(ExpandableObjectConverter))]
		public class RangeSliderStyleCollection
		{
			internal C1RangeSlider _rangeSlider;
			BarStyleCollection _barStyle;
			ThumbStyleCollection _thumbStyle;

			internal RangeSliderStyleCollection(C1RangeSlider rangeSlider)
			{
				_rangeSlider = rangeSlider;
				_barStyle = new BarStyleCollection(this);
				_thumbStyle = new ThumbStyleCollection(this);
			}

			#region "Bar"

			[RefreshProperties(RefreshProperties.Repaint), MergableProperty(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
			public BarStyleCollection BarStyle
			{
				get => _barStyle;

				set
				{
					if (BarStyle != value) {
						_barStyle = value;
						_rangeSlider.Invalidate();
					}
				}
			}

			[TypeConverter(typeof(ExpandableObjectConverter))]
			public class BarStyleCollection
			{
				internal RangeSliderStyleCollection _rangeSliderStyle;

				Color _backColor;
				Color _borderColor;
				Color _selectedAreaColor = Color.Empty;
				Color _disabledBackColor;
				Color _disabledBorderColor;

				/// <summary>
				/// These flags gate whether GetBackColorBrush may use the state colour instead of
				/// BackColor.
				/// </summary>
				internal bool _useVisualStyleBackColor;
				internal bool _useVisualStyleDisabledBackColor;

				internal BarStyleCollection(RangeSliderStyleCollection rangeSliderStyle)
				{
					_rangeSliderStyle = rangeSliderStyle;
				}

				/// <summary>
				/// backcolor of the bar.
				/// </summary>
				[RefreshProperties(RefreshProperties.Repaint), MergableProperty(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
				public Color BackColor
				{
					get
					{
						// An unset bar colour falls back to the system control colour. Because
						// setters compare against the getter, assigning a value equal to the
						// fallback leaves the field empty.
						if (_backColor == Color.Empty) {
							return Color.FromKnownColor(KnownColor.Control);
						}

						return _backColor;
					}
					set
					{
						if (BackColor != value) {
							_backColor = value;
							_rangeSliderStyle._rangeSlider.Invalidate();
						}
					}
				}

				protected virtual void ResetBackColor()
				{
					_backColor = Color.Empty;
				}

				protected virtual bool ShouldSerializeBackColor()
				{
					return _backColor != Color.Empty;
				}


				/// <summary>
				/// border color of the bar.
				/// </summary>
				[RefreshProperties(RefreshProperties.Repaint), MergableProperty(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
				public Color BorderColor
				{
					get
					{
						if (_borderColor == Color.Empty) {
							return Color.FromKnownColor(KnownColor.WindowFrame);
						}

						return _borderColor;
					}

					set
					{
						if (BorderColor != value) {
							_borderColor = value;
							_rangeSliderStyle._rangeSlider.Invalidate();
						}
					}
				}

				protected virtual void ResetBorderColor()
				{
					_borderColor = Color.Empty;
				}

				protected virtual bool ShouldSerializeBorderColor()
				{
					return _borderColor != Color.Empty;
				}

				/// <summary>
				/// backcolor of the bar when C1RangeSlider is disabled.
				/// </summary>
				[RefreshProperties(RefreshProperties.Repaint), MergableProperty(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
				public Color DisabledBackColor
				{
					get
					{
						if (_disabledBackColor == Color.Empty) {
							return Color.FromKnownColor(KnownColor.InactiveCaption);
						}

						return _disabledBackColor;
					}
					set
					{
						if (DisabledBackColor != value) {
							_disabledBackColor = value;
							_rangeSliderStyle._rangeSlider.Invalidate();
						}
					}
				}

				protected virtual void ResetDisabledBackColor()
				{
					_disabledBackColor = Color.Empty;
				}

				protected virtual bool ShouldSerializeDisabledBackColor()
				{
					return _disabledBackColor != Color.Empty;
				}

				/// <summary>
				/// border color of the bar when C1RangeSlider is disabled.
				/// </summary>
				[RefreshProperties(RefreshProperties.Repaint), MergableProperty(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
				public Color DisabledBorderColor
				{
					get
					{
						if (_disabledBorderColor == Color.Empty) {
							return Color.FromKnownColor(KnownColor.WindowFrame);
						}

						return _disabledBorderColor;
					}

					set
					{
						if (DisabledBorderColor != value) {
							_disabledBorderColor = value;
							_rangeSliderStyle._rangeSlider.Invalidate();
						}
					}
				}

				protected virtual void ResetDisabledBorderColor()
				{
					_disabledBorderColor = Color.Empty;
				}

				protected virtual bool ShouldSerializeDisabledBorderColor()
				{
					return _disabledBorderColor != Color.Empty;
				}

				/// <summary>
				/// Returns a new brush that the caller owns. The disabled colour is used only when
				/// the control is disabled and the disabled flag is set; otherwise it is the normal
				/// BackColor.
				/// </summary>
				internal Brush GetBackColorBrush(Rectangle rect, bool enabled, int angle)
				{
					if (!enabled && _useVisualStyleDisabledBackColor) {
						return new SolidBrush(DisabledBackColor);
					}
					return new SolidBrush(BackColor);
				}

				/// <summary>
				/// The color of selected area.
				/// </summary>
				[RefreshProperties(RefreshProperties.Repaint), MergableProperty(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
				public Color SelectedAreaColor
				{
					// Unlike the other colours there is no fallback: Empty makes DrawSlider skip
					// the selected-area fill entirely.
					get => _selectedAreaColor;
					set
					{
						if (_selectedAreaColor != value) {
							_selectedAreaColor = value;
							_rangeSliderStyle._rangeSlider.Invalidate();
						}
					}
				}

				protected virtual void ResetSelectedAreaColor()
				{
					_selectedAreaColor = Color.Empty;
				}

				protected virtual bool ShouldSerializeSelectedAreaColor()
				{
					return _selectedAreaColor != Color.Empty;
				}
			}
			#endregion

			#region "Thumb"

			[RefreshProperties(RefreshProperties.Repaint), MergableProperty(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
			public ThumbStyleCollection ThumbStyle
			{
				get => _thumbStyle;
				set
				{
					if (ThumbStyle != value) {
						_thumbStyle = value;
						_rangeSlider.Invalidate();
					}
				}
			}

			[TypeConverter(typeof(ExpandableObjectConverter))]
			public class ThumbStyleCollection
			{
				internal RangeSliderStyleCollection _rangeSliderStyle;

				Color _backColor;
				Color _borderColor;
				Color _hotBackColor;
				Color _hotBorderColor;
				Color _pressedBackColor;
				Color _pressedBorderColor;
				Color _disabledBackColor;
				Color _disabledBorderColor;

				/// <summary>
				/// Radius in pixels of the default thumb's rounded corners and of the cut corners
				/// on its border polygon; 0 gives a plain rectangle.
				/// </summary>
				int _cornerRadius;
				/// <summary>
				/// Inset applied to each thumb. It shrinks the hit-test rectangles and the drawn
				/// shape, but not the rectangles that position the bar and selected area.
				/// </summary>
				Padding _padding = new Padding(0);

				internal bool _useVisualStyleBackColor;
				internal bool _useVisualStyleHotBackColor;
				internal bool _useVisualStylePressedBackColor;
				internal bool _useVisualStyleDisabledBackColor;

				internal ThumbStyleCollection(RangeSliderStyleCollection rangeSliderStyle)
				{
					_rangeSliderStyle = rangeSliderStyle;
				}

				/// <summary>
				/// backcolor of the thumb.
				/// </summary>
				[RefreshProperties(RefreshProperties.Repaint), MergableProperty(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
				public Color BackColor
				{
					get
					{
						if (_backColor == Color.Empty) {
							return Color.FromKnownColor(KnownColor.Control);
						}

						return _backColor;
					}
					set
					{
						if (BackColor != value) {
							_useVisualStyleBackColor = true;
							_backColor = value;
							_rangeSliderStyle._rangeSlider.Invalidate();
						}
					}
				}

				protected virtual void ResetBackColor()
				{
					_backColor = Color.Empty;
				}

				protected virtual bool ShouldSerializeBackColor()
				{
					return _backColor != Color.Empty;
				}


				/// <summary>
				/// border color of the thumb.
				/// </summary>
				[RefreshProperties(RefreshProperties.Repaint), MergableProperty(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
				public Color BorderColor
				{
					get
					{
						if (_borderColor == Color.Empty) {
							return Color.FromKnownColor(KnownColor.WindowFrame);
						}

						return _borderColor;
					}

					set
					{
						if (BorderColor != value) {
							_borderColor = value;
							_rangeSliderStyle._rangeSlider.Invalidate();
						}
					}
				}

				protected virtual void ResetBorderColor()
				{
					_borderColor = Color.Empty;
				}

				protected virtual bool ShouldSerializeBorderColor()
				{
					return _borderColor != Color.Empty;
				}

				/// <summary>
				/// backcolor of the thumb when C1RangeSlider (or its part) is hot (under mouse).
				/// </summary>
				[RefreshProperties(RefreshProperties.Repaint), MergableProperty(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
				public Color HotBackColor
				{
					get
					{
						if (_hotBackColor == Color.Empty) {
							return Color.FromKnownColor(KnownColor.ControlLightLight);
						}

						return _hotBackColor;
					}
					set
					{
						if (HotBackColor != value) {
							_hotBackColor = value;
							_useVisualStyleHotBackColor = true;
							_rangeSliderStyle._rangeSlider.Invalidate();
						}
					}
				}

				protected virtual void ResetHotBackColor()
				{
					_hotBackColor = Color.Empty;
				}

				protected virtual bool ShouldSerializeHotBackColor()
				{
					return _hotBackColor != Color.Empty;
				}


				/// <summary>
				/// border color of the thumb when C1RangeSlider (or its part) is hot (under mouse).
				/// </summary>
				[RefreshProperties(RefreshProperties.Repaint), MergableProperty(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
				public Color HotBorderColor
				{
					get
					{
						if (_hotBorderColor == Color.Empty) {
							return Color.FromKnownColor(KnownColor.WindowFrame);
						}

						return _hotBorderColor;
					}
					set
					{
						if (HotBorderColor != value) {
							_hotBorderColor = value;
							_rangeSliderStyle._rangeSlider.Invalidate();
						}
					}
				}

				protected virtual void ResetHotBorderColor()
				{
					_hotBorderColor = Color.Empty;
				}

				protected virtual bool ShouldSerializeHotBorderColor()
				{
					return _hotBorderColor != Color.Empty;
				}

				/// <summary>
				/// backcolor of the thumb when thumb is moved.
				/// </summary>
				[RefreshProperties(RefreshProperties.Repaint), MergableProperty(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
				public Color PressedBackColor
				{
					get
					{
						if (_pressedBackColor == Color.Empty) {
							return Color.FromKnownColor(KnownColor.ControlDarkDark);
						}

						return _pressedBackColor;
					}
					set
					{
						if (PressedBackColor != value) {
							_pressedBackColor = value;
							_useVisualStylePressedBackColor = true;
							_rangeSliderStyle._rangeSlider.Invalidate();
						}
					}
				}

				protected virtual void ResetPressedBackColor()
				{
					_pressedBackColor = Color.Empty;
				}

				protected virtual bool ShouldSerializePressedBackColor()
				{
					return _pressedBackColor != Color.Empty;
				}

				/// <summary>
				/// border color of the thumb when thumb is moved.
				/// </summary>
				[RefreshProperties(RefreshProperties.Repaint), MergableProperty(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
				public Color PressedBorderColor
				{
					get
					{
						if (_pressedBorderColor == Color.Empty) {
							return Color.FromKnownColor(KnownColor.WindowFrame);
						}

						return _pressedBorderColor;
					}
					set
					{
						if (PressedBorderColor != value) {
							_pressedBorderColor = value;
							_rangeSliderStyle._rangeSlider.Invalidate();
						}
					}
				}

				protected virtual void ResetPressedBorderColor()
				{
					_pressedBorderColor = Color.Empty;
				}

				protected virtual bool ShouldSerializePressedBorderColor()
				{
					return _pressedBorderColor != Color.Empty;
				}

				/// <summary>
				/// back color of the thumb when C1RangeSlider is disable.
				/// </summary>
				[RefreshProperties(RefreshProperties.Repaint), MergableProperty(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
				public Color DisabledBackColor
				{
					get
					{
						if (_disabledBackColor == Color.Empty) {
							return Color.FromKnownColor(KnownColor.InactiveCaption);
						}

						return _disabledBackColor;
					}
					set
					{
						if (DisabledBackColor != value) {
							_disabledBackColor = value;
							_useVisualStyleDisabledBackColor = true;
							_rangeSliderStyle._rangeSlider.Invalidate();
						}
					}
				}

				protected virtual void ResetDisabledBackColor()
				{
					_disabledBackColor = Color.Empty;
				}

				protected virtual bool ShouldSerializeDisabledBackColor()
				{
					return _disabledBackColor != Color.Empty;
				}

				/// <summary>
				/// border color of the thumb when C1RangeSlider is disabled.
				/// </summary>
				[RefreshProperties(RefreshProperties.Repaint), MergableProperty(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
				public Color DisabledBorderColor
				{
					get
					{
						if (_disabledBorderColor == Color.Empty) {
							return Color.FromKnownColor(KnownColor.WindowFrame);
						}

						return _disabledBorderColor;
					}
					set
					{
						if (DisabledBorderColor != value) {
							_disabledBorderColor = value;
							_rangeSliderStyle._rangeSlider.Invalidate();
						}
					}
				}

				protected virtual void ResetDisabledBorderColor()
				{
					_disabledBorderColor = Color.Empty;
				}

				protected virtual bool ShouldSerializeDisabledBorderColor()
				{
					return _disabledBorderColor != Color.Empty;
				}

				#region changing the shape of thumbs

				[RefreshProperties(RefreshProperties.Repaint), MergableProperty(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
				public int CornerRadius
				{
					get
					{
						return _cornerRadius;
					}
					set
					{
						if (CornerRadius != value) {
							_cornerRadius = value;
							_rangeSliderStyle._rangeSlider.Invalidate();
						}
					}
				}

				protected virtual void ResetCornerRadius()
				{
					_cornerRadius = 0;
				}

				protected virtual bool ShouldSerializeCornerRadius()
				{
					return _cornerRadius != 0;
				}

				[RefreshProperties(RefreshProperties.Repaint), MergableProperty(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
				public Padding Padding
				{
					get => _padding;
					set
					{
						if (_padding != value) {
							_padding = value;
							_rangeSliderStyle._rangeSlider.Invalidate();
						}
					}
				}

				protected virtual void ResetPadding()
				{
					_padding = new Padding(0);
				}

				protected virtual bool ShouldSerializePadding()
				{
					// Padding.All returns −1 when the sides differ, so uneven padding such as
					// (0,2,0,2) is still serialized; only a uniform 0 is skipped.
					return _padding.All != 0;
				}
				#endregion

				/// <summary>
				/// Priority is pressed, then hot, then disabled, then normal, and each state colour
				/// applies only if its flag is set. The brush is new each call and DrawThumbs
				/// disposes it.
				/// </summary>
				internal Brush GetBackColorBrush(Rectangle rect, bool hot, bool pressed, bool enabled, int angle)
				{
					if (pressed && _useVisualStylePressedBackColor) {
						return new SolidBrush(PressedBackColor);
					}
					if (hot && _useVisualStyleHotBackColor) {
						return new SolidBrush(HotBackColor);
					}
					if (!enabled && _useVisualStyleDisabledBackColor) {
						return new SolidBrush(DisabledBackColor);
					}
					return new SolidBrush(BackColor);
				}
			}
			#endregion
		}

		/// <summary>
		/// Fires when the <see cref="LowerValue"/> property changes.
		/// </summary>
		[C1Description("Interaction.C1RangeSlider.LowerValueChanged")]
		public event EventHandler LowerValueChanged;

		/// <summary>
		/// Protected virtual raisers let derived classes react before or instead of subscribers;
		/// each invokes the handler only when one is attached.
		/// </summary>
		protected virtual void OnLowerValueChanged(EventArgs e)
		{
			if (LowerValueChanged != null) {
				LowerValueChanged(this, e);
			}
		}

		/// <summary>
		/// Fires when the <see cref="UpperValue"/> property changes.
		/// </summary>
		[C1Description("Interaction.C1RangeSlider.UpperValueChanged")]
		public event EventHandler UpperValueChanged;

		protected virtual void OnUpperValueChanged(EventArgs e)
		{
			if (UpperValueChanged != null) {
				UpperValueChanged(this, e);
			}
		}

		/// <summary>
		/// Fires when any of the properties: <see cref="LowerValue"/> or <see cref="UpperValue"/> changes.
		/// </summary>
		[C1Description("Interaction.C1RangeSlider.ValueChanged")]
		public event EventHandler ValueChanged;

		/// <summary>
		/// Raised after the specific lower or upper event for each changed value. One range-drag
		/// mouse move can therefore raise it two or three times.
		/// </summary>
		protected virtual void OnValueChanged(EventArgs e)
		{
			if (ValueChanged != null) {
				ValueChanged(this, e);
			}
		}

		/// <summary>
		/// Fires when the <see cref="Orientation"/> property changes.
		/// </summary>
		[C1Description("Interaction.C1RangeSlider.OrientationChanged")]
		public event EventHandler OrientationChanged;

		protected virtual void OnOrientationChanged(EventArgs e)
		{
			if (OrientationChanged != null) {
				OrientationChanged(this, e);
			}
		}

		/// <summary>
		/// Fires when the <see cref="IsDirectionReversed"/> property changes.
		/// </summary>
		[C1Description("Interaction.C1RangeSlider.DirectionChanged")]
		public event EventHandler DirectionChanged;

		protected virtual void OnDirectionChanged(EventArgs e)
		{
			if (DirectionChanged != null) {
				DirectionChanged(this, e);
			}
		}

		/// <summary>
		/// Derived classes can return true to suppress normal painting, keep press state on mouse
		/// leave, and render through DrawSlider(IRenderEngine) instead.
		/// </summary>
		protected virtual bool IsDx => false;

		protected override void OnPaint(PaintEventArgs e)
		{
			// With IsDx, nothing is painted here, not even the base background handling.
			if (IsDx) {
				return;
			}

			base.OnPaint(e);

			DrawSlider(e.Graphics);
		}

		/// <summary>
		/// The OnMouseLeave event handler. This method is called when the user moves leaves mouse cursor over the control.
		/// </summary>
		/// <param name="e">An EventArgs that contains the event data.</param>
		protected override void OnMouseLeave(EventArgs e)
		{
			// Ignored while disabled. Hover always clears; press flags clear only outside IsDx
			// mode, so an externally driven drag survives the pointer leaving.
			if (Enabled) {
				base.OnMouseLeave(e);

				if (!IsDx) {
					_isMouseLowerThumbPressed = false;
					_isMouseUpperThumbPressed = false;
					_isMouseBetweenThumbsPressed = false;
				}
				_isMouseLowerThumbHot = false;
				_isMouseUpperThumbHot = false;

				Invalidate();
			}
		}

		/// <summary>
		/// The OnLeftMouseDown event handler. This method is called when the user pressed left button of mouse over the control.
		/// </summary>
		/// <param name="location">Mouse down location.</param>
		protected void OnLeftMouseDown(Point location)
		{
			// Capture keeps mouse moves coming while dragging outside the control, and Focus lets
			// arrow keys work after a click; Focus runs OnGotFocus before the focused part is
			// chosen below.
			Capture = true;
			Focus();

			var mousePosition = location;
			if (Orientation == Orientation.Horizontal) {
				// The assignment inside the condition stores the hit result as the press flag. The
				// lower thumb is tested first, so it wins where the thumbs overlap. The offset is
				// measured from the unpadded working rectangle to match the conversion helpers.
				if (_isMouseLowerThumbPressed = _lowerThumbRect.Contains(mousePosition)) {
					_mouseClickThumbOffset = mousePosition.X - _lowerThumbRectWorkingArea.X;
					if (_scrollBehavior == RangeSliderScrollBehavior.Thumb) {
						_focusedPart = RangeSliderFocusedPart.LowerThumb;
					}

					Invalidate();
					return;
				}

				if (_isMouseUpperThumbPressed = _upperThumbRect.Contains(mousePosition)) {
					_mouseClickThumbOffset = mousePosition.X - _upperThumbRectWorkingArea.X;
					if (_scrollBehavior == RangeSliderScrollBehavior.Thumb) {
						_focusedPart = RangeSliderFocusedPart.UpperThumb;
					}

					Invalidate();
					return;
				}

				// Not reversed, the lower thumb is on the left. A press strictly between the
				// thumbs' left edges starts a range drag that remembers the current width. Left of
				// the lower thumb steps it by −LargeChange, and right of the upper thumb steps
				// that by +LargeChange. Example: lower 20, LargeChange 5, click left → 15.
				if (!_isDirectionReversed) {
					if (_lowerThumbRectWorkingArea.X < mousePosition.X && mousePosition.X < _upperThumbRectWorkingArea.X) {
						_isMouseBetweenThumbsPressed = true;

						_mouseClickThumbOffset = mousePosition.X - _lowerThumbRectWorkingArea.X;
						_diffBetweenValues = UpperValue - LowerValue;

						Invalidate();
						return;
					} else if (mousePosition.X < _lowerThumbRectWorkingArea.X) {
						ChangeLowerValueByAmount(-LargeChange);
						return;
					} else if (_upperThumbRectWorkingArea.X < mousePosition.X) {
						ChangeUpperValueByAmount(LargeChange);
						return;
					}
				} else {
					// Reversed, the upper thumb sits on the left, so the gap runs from its edge to
					// the lower thumb's. Clicks left of it raise the upper value and clicks right
					// of the lower thumb lower the lower value. The range-drag offset is still
					// taken from the lower thumb.
					if (_upperThumbRectWorkingArea.X < mousePosition.X && mousePosition.X < _lowerThumbRectWorkingArea.X) {
						_isMouseBetweenThumbsPressed = true;

						_mouseClickThumbOffset = mousePosition.X - _lowerThumbRectWorkingArea.X;
						_diffBetweenValues = UpperValue - LowerValue;

						Invalidate();
						return;
					} else if (mousePosition.X < _upperThumbRectWorkingArea.X) {
						ChangeUpperValueByAmount(LargeChange);
						return;
					} else if (_lowerThumbRectWorkingArea.X < mousePosition.X) {
						ChangeLowerValueByAmount(-LargeChange);
						return;
					}
				}
			} else {
				// Vertical mirrors horizontal on Y; hit-testing and offsets are the same but
				// measured downward from the top edge.
				if (_isMouseLowerThumbPressed = _lowerThumbRect.Contains(mousePosition)) {
					_mouseClickThumbOffset = mousePosition.Y - _lowerThumbRectWorkingArea.Y;
					if (_scrollBehavior == RangeSliderScrollBehavior.Thumb) {
						_focusedPart = RangeSliderFocusedPart.LowerThumb;
					}

					Invalidate();
					return;
				}

				if (_isMouseUpperThumbPressed = _upperThumbRect.Contains(mousePosition)) {
					_mouseClickThumbOffset = mousePosition.Y - _upperThumbRectWorkingArea.Y;
					if (_scrollBehavior == RangeSliderScrollBehavior.Thumb) {
						_focusedPart = RangeSliderFocusedPart.UpperThumb;
					}

					Invalidate();
					return;
				}

				// Not reversed, values grow upward, so the upper thumb has the smaller Y. The gap
				// runs from the upper thumb's top edge to the lower thumb's top edge. Above the
				// upper thumb raises the upper value and below the lower thumb lowers the lower
				// value.
				if (!_isDirectionReversed) {
					if (_upperThumbRectWorkingArea.Y < mousePosition.Y && mousePosition.Y < _lowerThumbRectWorkingArea.Y) {
						_isMouseBetweenThumbsPressed = true;

						_mouseClickThumbOffset = mousePosition.Y - _lowerThumbRectWorkingArea.Y;
						_diffBetweenValues = UpperValue - LowerValue;

						Invalidate();
						return;
					} else if (mousePosition.Y < _upperThumbRectWorkingArea.Y) {
						ChangeUpperValueByAmount(LargeChange);
						return;
					} else if (_lowerThumbRectWorkingArea.Y < mousePosition.Y) {
						ChangeLowerValueByAmount(-LargeChange);
						return;
					}
				} else {
					// Reversed vertical puts the lower thumb on top, so the tests swap which edge
					// bounds the gap and which side steps which value.
					if (_lowerThumbRectWorkingArea.Y < mousePosition.Y && mousePosition.Y < _upperThumbRectWorkingArea.Y) {
						_isMouseBetweenThumbsPressed = true;

						_mouseClickThumbOffset = mousePosition.Y - _lowerThumbRectWorkingArea.Y;
						_diffBetweenValues = UpperValue - LowerValue;

						Invalidate();
						return;
					} else if (mousePosition.Y < _lowerThumbRectWorkingArea.Y) {
						ChangeLowerValueByAmount(-LargeChange);
						return;
					} else if (_upperThumbRectWorkingArea.Y < mousePosition.Y) {
						ChangeUpperValueByAmount(LargeChange);
					}
				}
			}
		}

		/// <summary>
		/// The OnMouseDown event handler. This method is called when the user pressed some of mouse buttons over the control.
		/// </summary>
		/// <param name="e">A MouseEventArgs that contains the event data.</param>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			// Only the left button starts drags or steps; other buttons just reach the base
			// handler.
			if (Enabled) {
				base.OnMouseDown(e);
				if (e.Button == MouseButtons.Left) {
					OnLeftMouseDown(e.Location);
				}
			}
		}

		/// <summary>
		/// The OnMouseMove event handler. This method is called when the user moves mouse cursor over the control.
		/// </summary>
		/// <param name="e">A MouseEventArgs that contains the event data.</param>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			if (Enabled) {
				base.OnMouseMove(e);
				OnMouseMove(e.Location, e.Button);
			}
		}

		/// <summary>
		/// The OnMouseMove event handler. This method is called when the user moves mouse cursor over the control.
		/// </summary>
		/// <param name="location">Mouse current location.</param>
		/// <param name="button">Mouse button, to be pressed.</param>
		protected void OnMouseMove(Point location, MouseButtons button)
		{
			// Hover flags are recomputed on every move from the padded rectangles, but a repaint
			// is requested only when one of them flips.
			var mousePosition = location;

			var lastTruthValueHot = _isMouseLowerThumbHot;
			var lastTruthValueHot2 = _isMouseUpperThumbHot;

			_isMouseLowerThumbHot = _lowerThumbRect.Contains(mousePosition);
			_isMouseUpperThumbHot = _upperThumbRect.Contains(mousePosition);

			if (lastTruthValueHot != _isMouseLowerThumbHot || lastTruthValueHot2 != _isMouseUpperThumbHot) {
				Invalidate();
			}

			// Dragging requires both capture, set on left press, and the left button still down.
			// Each branch converts the pointer into a value with the helper matching the
			// orientation and reversal.
			if (Capture && button == MouseButtons.Left) {
				if (Orientation == Orientation.Horizontal) {
					if (_isMouseLowerThumbPressed) {
						if (!_isDirectionReversed) {
							LowerValue = CalculateMouseLowerValueHorizontalNotReversed(mousePosition);
						} else {
							LowerValue = CalculateMouseLowerValueHorizontalReversed(mousePosition);
						}
					} else if (_isMouseUpperThumbPressed) {
						if (!_isDirectionReversed) {
							UpperValue = CalculateMouseUpperValueHorizontalNotReversed(mousePosition);
						} else {
							UpperValue = CalculateMouseUpperValueHorizontalReversed(mousePosition);
						}
					} else if (_isMouseBetweenThumbsPressed && _previousMousePosition != mousePosition) {
						if (!_isDirectionReversed) {
							LowerValue = CalculateMouseLowerValueHorizontalNotReversed(mousePosition);
						} else {
							LowerValue = CalculateMouseLowerValueHorizontalReversed(mousePosition);
						}

						UpperValue = LowerValue + _diffBetweenValues;
						if (UpperValue >= Maximum) {
							LowerValue = UpperValue - _diffBetweenValues;
						}
					}
				} else {
					if (_isMouseLowerThumbPressed) {
						if (!_isDirectionReversed) {
							LowerValue = CalculateMouseLowerValueVerticalNotReversed(mousePosition);
						} else {
							LowerValue = CalculateMouseLowerValueVerticalReversed(mousePosition);
						}
					} else if (_isMouseUpperThumbPressed) {
						if (!_isDirectionReversed) {
							UpperValue = CalculateMouseUpperValueVerticalNotReversed(mousePosition);
						} else {
							UpperValue = CalculateMouseUpperValueVerticalReversed(mousePosition);
						}
					} else if (_isMouseBetweenThumbsPressed && _previousMousePosition != mousePosition) {
						if (!_isDirectionReversed) {
							LowerValue = CalculateMouseLowerValueVerticalNotReversed(mousePosition);
						} else {
							LowerValue = CalculateMouseLowerValueVerticalReversed(mousePosition);
						}

						UpperValue = LowerValue + _diffBetweenValues;
						if (UpperValue >= Maximum) {
							LowerValue = UpperValue - _diffBetweenValues;
						}
					}
				}
			}

			// Updated after the drag logic so the unchanged-position test compares against the
			// previous move, not the current one.
			_previousMousePosition = mousePosition;
		}

		/// <summary>
		/// The OnMouseUp event handler. This method is called when the user release a button of mouse over the control.
		/// </summary>
		/// <param name="e">A MouseEventArgs that contains the event data.</param>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			// Release ends every drag and frees capture. Hover is refreshed from the release point
			// so a thumb still under the pointer stays highlighted.
			if (Enabled) {
				base.OnMouseUp(e);
				Capture = false;

				var mousePosition = e.Location;

				_isMouseLowerThumbPressed = false;
				_isMouseUpperThumbPressed = false;
				_isMouseBetweenThumbsPressed = false;
				_isMouseLowerThumbHot = _lowerThumbRect.Contains(mousePosition);
				_isMouseUpperThumbHot = _upperThumbRect.Contains(mousePosition);

				Invalidate();
			}
		}

		protected override void OnEnter(EventArgs e)
		{
			base.OnEnter(e);

			// Shift held on entry means backward tabbing, which OnGotFocus uses to choose the
			// upper thumb instead of the lower one.
			_focusedWithDirectTab = (ModifierKeys & Keys.Shift) == 0;
		}

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);

			// None and Range always focus the whole control. In Thumb mode a thumb is picked only
			// when _focusedWithTab is set; otherwise the earlier part is kept, and a mouse press
			// may set it right after.
			if (_scrollBehavior == RangeSliderScrollBehavior.None || _scrollBehavior == RangeSliderScrollBehavior.Range) {
				_focusedPart = RangeSliderFocusedPart.Control;
			} else if (_focusedWithTab) {
				if (_focusedWithDirectTab) {
					_focusedPart = RangeSliderFocusedPart.LowerThumb;
				} else {
					_focusedPart = RangeSliderFocusedPart.UpperThumb;
				}
			}

			Invalidate();
		}

		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus(e);

			// Reset on leaving so no thumb focus rectangle lingers and the next entry starts from
			// the whole control.
			_focusedPart = RangeSliderFocusedPart.Control;

			Invalidate();
		}

		protected override void OnPreviewKeyDown(PreviewKeyDownEventArgs e)
		{
			base.OnPreviewKeyDown(e);

			var keyCode = e.KeyCode;
			var shift = (e.Modifiers & Keys.Shift) != 0;

			// Arrow keys are always claimed so they reach OnKeyDown instead of moving focus. Tab
			// is claimed only when it can move between thumbs: forward from the lower thumb or
			// Shift+Tab from the upper thumb. Otherwise Tab leaves the control. The && terms bind
			// before ||, grouping the Tab conditions.
			if (keyCode == Keys.Tab && TabStop && ((!shift && _focusedPart == RangeSliderFocusedPart.LowerThumb) || (shift && _focusedPart == RangeSliderFocusedPart.UpperThumb)) ||
				keyCode == Keys.Left || keyCode == Keys.Up ||
				keyCode == Keys.Right || keyCode == Keys.Down) {

				e.IsInputKey = true;
			}
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);

			if (e.KeyCode == Keys.Tab) {
				var shift = (e.Modifiers & Keys.Shift) != 0;

				// Tab walks lower→upper and Shift+Tab walks upper→lower; the non-short-circuit &
				// gives the same result as && on two bools.
				if (_focusedPart == RangeSliderFocusedPart.LowerThumb && !shift) {
					_focusedPart = RangeSliderFocusedPart.UpperThumb;
					Invalidate();
				} else if (_focusedPart == RangeSliderFocusedPart.UpperThumb & shift) {
					_focusedPart = RangeSliderFocusedPart.LowerThumb;
					Invalidate();
				}
			}

			// Left/Down decrease and Right/Up increase in the unreversed direction; reversal flips
			// which value changes. With whole-control focus only Range mode reacts and shifts the
			// range. With thumb focus the thumb moves by SmallChange through its clamping setter,
			// for example 20 → 19.9.
			if (e.KeyCode == Keys.Left || e.KeyCode == Keys.Down) {
				if (_focusedPart == RangeSliderFocusedPart.Control && _scrollBehavior == RangeSliderScrollBehavior.Range) {
					if (!_isDirectionReversed) {
						ChangeLowerValueByAmount(-SmallChange);
					} else {
						ChangeUpperValueByAmount(SmallChange);
					}
				} else if (_focusedPart == RangeSliderFocusedPart.LowerThumb) {
					if (!_isDirectionReversed) {
						LowerValue -= SmallChange;
					} else {
						LowerValue += SmallChange;
					}
				} else if (_focusedPart == RangeSliderFocusedPart.UpperThumb) {
					if (!_isDirectionReversed) {
						UpperValue -= SmallChange;
					} else {
						UpperValue += SmallChange;
					}
				}
			} else if (e.KeyCode == Keys.Right || e.KeyCode == Keys.Up) {
				if (_focusedPart == RangeSliderFocusedPart.Control && _scrollBehavior == RangeSliderScrollBehavior.Range) {
					if (!_isDirectionReversed) {
						ChangeUpperValueByAmount(SmallChange);
					} else {
						ChangeLowerValueByAmount(-SmallChange);
					}
				} else if (_focusedPart == RangeSliderFocusedPart.LowerThumb) {
					if (!_isDirectionReversed) {
						LowerValue += SmallChange;
					} else {
						LowerValue -= SmallChange;
					}
				} else if (_focusedPart == RangeSliderFocusedPart.UpperThumb) {
					if (!_isDirectionReversed) {
						UpperValue += SmallChange;
					} else {
						UpperValue -= SmallChange;
					}
				}
			}
		}

		/// <summary>
		/// Thumb mode moves only the lower value. Range mode moves it, then shifts the upper value
		/// by the actual change after clamping, so the width survives hitting the minimum. Example:
		/// minimum 0, lower 3, upper 40, amount −5 → lower 0, change −3, upper 37. Other behaviours
		/// do nothing.
		/// </summary>
		private void ChangeLowerValueByAmount(double amount)
		{
			if (ScrollBehavior == RangeSliderScrollBehavior.Thumb) {
				LowerValue += amount;
			} else if (ScrollBehavior == RangeSliderScrollBehavior.Range) {
				var lastValue = LowerValue;

				LowerValue += amount;

				var difference = LowerValue - lastValue;
				UpperValue += difference;
			}
		}

		/// <summary>
		/// Mirror of ChangeLowerValueByAmount. The upper value moves first so the lower value's cap
		/// uses the new upper value. Example: maximum 100, lower 60, upper 98, amount +5 → upper
		/// 100, change 2, lower 62.
		/// </summary>
		private void ChangeUpperValueByAmount(double amount)
		{
			if (ScrollBehavior == RangeSliderScrollBehavior.Thumb) {
				UpperValue += amount;
			} else if (ScrollBehavior == RangeSliderScrollBehavior.Range) {
				var lastValue = UpperValue;

				UpperValue += amount;

				var difference = UpperValue - lastValue;
				LowerValue += difference;
			}
		}

		protected void DrawSlider(Graphics g)
		{
			// All geometry is rebuilt on each paint, and mouse hit-testing reads what this left
			// behind. ClientRectangle starts at 0,0, so a 200×30 client with Padding 5 gives
			// (5,5,190,20), while an 8-pixel-wide client gives width max(5, −2) = 5.
			_workingArea = new Rectangle(ClientRectangle.X + Padding.Left, ClientRectangle.Y + Padding.Top,
				Math.Max(_minWidth, ClientRectangle.Width - (Padding.Left + Padding.Right)), Math.Max(_minHeight, ClientRectangle.Height - (Padding.Top + Padding.Bottom)));

			// First pass: default-size preview rectangles. Then paths are built from them, and a
			// second pass inside CreateThumbsShapes sizes the final rectangles from those paths.
			CalculateThumbsRects(false);
			CreateThumbsShapes();

			g.SmoothingMode = SmoothingMode.AntiAlias;

			// The whole-control focus rectangle is drawn only when no single thumb holds focus,
			// and only if the system says focus cues should show.
			if (ShowFocusCues && Focused && _focusedPart == RangeSliderFocusedPart.Control) {
				ControlPaint.DrawFocusRectangle(g, ClientRectangle);
			}

			var barAngle = Orientation == Orientation.Horizontal ? 90 : 0;

			if (_isRangeBarVisible) {
				CalculateBarRect();
				DrawBar(g, barAngle);
			}


			// Antialiasing is off for the selected-area fill and focus rectangles so they land on
			// pixel edges, then restored for the thumb outlines. Draw order keeps the thumbs on
			// top.
			g.SmoothingMode = SmoothingMode.None;
			if (Styles.BarStyle.SelectedAreaColor != Color.Empty) {
				DrawSelectedArea(g);
			}

			if (Focused) {
				if (_focusedPart == RangeSliderFocusedPart.LowerThumb) {
					ControlPaint.DrawFocusRectangle(g, _lowerThumbRectWorkingArea);
				} else if (_focusedPart == RangeSliderFocusedPart.UpperThumb) {
					ControlPaint.DrawFocusRectangle(g, _upperThumbRectWorkingArea);
				}
			}

			g.SmoothingMode = SmoothingMode.AntiAlias;

			var thumbsAngle = Orientation == Orientation.Horizontal ? 90 : 0;
			DrawThumbs(g, thumbsAngle);
		}

		/// <summary>
		/// Value span used to map values to pixels. When minimum equals maximum it returns the
		/// maximum instead of 0, so a 50..50 span yields 50 as the divisor.
		/// </summary>
		private double CalculateSliderSize()
		{
			var result = _maximum - _minimum;

			if (result == 0) {
				// C1RangeSlider is still not initialized.
				return _maximum;
			}

			return result;
		}

		/// <summary>
		/// Pixel position of the dragged thumb's leading edge, relative to the working area's left.
		/// Example: pointer X 57, grip offset 4, Padding.Left 5 → 48.
		/// </summary>
		private double CalculateThumnPosOnSliderHorizontal(Point mousePosition)
		{
			// calculate position of thumb on slider
			return mousePosition.X - _mouseClickThumbOffset - Padding.Left;
		}

		/// <summary>
		/// Value units per pixel of free track, the track without both thumbs. Example: span 100,
		/// width 190, thumbs 10 each → 100 / 170 ≈ 0.588.
		/// </summary>
		private double CalculateThumbPosDiffSizeHorizontal(double sliderSize)
		{
			// calculate the ratio of slider length and length of slider without thumbs
			return sliderSize / (_workingArea.Width - (_lowerThumbRectWorkingArea.Width + _upperThumbRectWorkingArea.Width));
		}

		/// <summary>
		/// Inverse of the unreversed lower-thumb placement in CalculateThumbsRects. Example:
		/// position 48 × 0.588 + minimum 0 ≈ 28.2.
		/// </summary>
		private double CalculateMouseLowerValueHorizontalNotReversed(Point mousePosition)
		{
			var thumbPosOnSlider = CalculateThumnPosOnSliderHorizontal(mousePosition);
			var sliderSize = CalculateSliderSize();
			var thumbPosDiffSize = CalculateThumbPosDiffSizeHorizontal(sliderSize);

			return thumbPosOnSlider * thumbPosDiffSize + _minimum;
		}

		/// <summary>
		/// Reversed, the upper thumb occupies the first stretch, so its width is removed before
		/// scaling. The result is mirrored from the span's end.
		/// </summary>
		private double CalculateMouseLowerValueHorizontalReversed(Point mousePosition)
		{
			var thumbPosOnSlider = CalculateThumnPosOnSliderHorizontal(mousePosition);
			var sliderSize = CalculateSliderSize();
			var thumbPosDiffSize = CalculateThumbPosDiffSizeHorizontal(sliderSize);

			return sliderSize - (thumbPosOnSlider - _upperThumbRectWorkingArea.Width) * thumbPosDiffSize + _minimum;
		}

		/// <summary>
		/// Not reversed, the upper thumb sits after the lower thumb's width, so that width is
		/// removed before scaling back to a value.
		/// </summary>
		private double CalculateMouseUpperValueHorizontalNotReversed(Point mousePosition)
		{
			var thumbPosOnSlider = CalculateThumnPosOnSliderHorizontal(mousePosition);
			var sliderSize = CalculateSliderSize();
			var thumbPosDiffSize = CalculateThumbPosDiffSizeHorizontal(sliderSize);

			return (thumbPosOnSlider - _lowerThumbRectWorkingArea.Width) * thumbPosDiffSize + _minimum;
		}

		/// <summary>
		/// Reversed, the upper thumb starts at the working area's origin and values run backward,
		/// so the scaled position is subtracted from the span.
		/// </summary>
		private double CalculateMouseUpperValueHorizontalReversed(Point mousePosition)
		{
			var thumbPosOnSlider = CalculateThumnPosOnSliderHorizontal(mousePosition);
			var sliderSize = CalculateSliderSize();
			var thumbPosDiffSize = CalculateThumbPosDiffSizeHorizontal(sliderSize);

			return sliderSize - thumbPosOnSlider * thumbPosDiffSize + _minimum;
		}



		/// <summary>
		/// Vertical counterpart of the horizontal position helper, measured down from the working
		/// area's top.
		/// </summary>
		private double CalculateThumnPosOnSliderVertical(Point mousePosition)
		{
			// calculate position of thumb on slider
			return mousePosition.Y - _mouseClickThumbOffset - Padding.Top;
		}

		/// <summary>
		/// Value units per pixel of free vertical track. Example: span 100, height 190, thumbs 10
		/// each → ≈ 0.588.
		/// </summary>
		private double CalculateThumbPosDiffSizeVertical(double sliderSize)
		{
			// calculate the ratio of slider length and length of slider without thumbs
			return sliderSize / (_workingArea.Height - (_lowerThumbRectWorkingArea.Height + _upperThumbRectWorkingArea.Height));
		}

		/// <summary>
		/// Not reversed, values grow upward and the upper thumb occupies the top stretch, so its
		/// height is removed and the result mirrored from the span.
		/// </summary>
		private double CalculateMouseLowerValueVerticalNotReversed(Point mousePosition)
		{
			var thumbPosOnSlider = CalculateThumnPosOnSliderVertical(mousePosition);
			var sliderSize = CalculateSliderSize();
			var thumbPosDiffSize = CalculateThumbPosDiffSizeVertical(sliderSize);

			return sliderSize - (thumbPosOnSlider - _upperThumbRectWorkingArea.Height) * thumbPosDiffSize + _minimum;
		}

		/// <summary>
		/// Reversed vertical places the lower thumb first from the top, so its value is the plain
		/// scaled position.
		/// </summary>
		private double CalculateMouseLowerValueVerticalReversed(Point mousePosition)
		{
			var thumbPosOnSlider = CalculateThumnPosOnSliderVertical(mousePosition);
			var sliderSize = CalculateSliderSize();
			var thumbPosDiffSize = CalculateThumbPosDiffSizeVertical(sliderSize);

			return thumbPosOnSlider * thumbPosDiffSize + _minimum;
		}

		/// <summary>
		/// Not reversed, the upper thumb starts at the top and values grow upward, so the scaled
		/// position is subtracted from the span.
		/// </summary>
		private double CalculateMouseUpperValueVerticalNotReversed(Point mousePosition)
		{
			var thumbPosOnSlider = CalculateThumnPosOnSliderVertical(mousePosition);
			var sliderSize = CalculateSliderSize();
			var thumbPosDiffSize = CalculateThumbPosDiffSizeVertical(sliderSize);

			return sliderSize - thumbPosOnSlider * thumbPosDiffSize + _minimum;
		}

		/// <summary>
		/// Reversed vertical puts the upper thumb below the lower thumb's height, which is removed
		/// before scaling.
		/// </summary>
		private double CalculateMouseUpperValueVerticalReversed(Point mousePosition)
		{
			var thumbPosOnSlider = CalculateThumnPosOnSliderVertical(mousePosition);
			var sliderSize = CalculateSliderSize();
			var thumbPosDiffSize = CalculateThumbPosDiffSizeVertical(sliderSize);

			return (thumbPosOnSlider - _lowerThumbRectWorkingArea.Height) * thumbPosDiffSize + _minimum;
		}

		/// <summary>
		/// With recalculate false, default sizes fill the preview fields. With true, the size along
		/// the axis comes from the paths built by CreateThumbsShapes and fills the working and
		/// hit-test fields. Across the axis, a default thumb fills the working area. A custom path
		/// keeps its own bounds and is offset by half the height left over.
		/// </summary>
		private void CalculateThumbsRects(bool recalculate)
		{
			var sliderSize = CalculateSliderSize();

			double ratio;

			int lowerThumbPosX, lowerThumbPosY, lowerThumbSizeWidth, lowerThumbSizeHeight;
			int upperThumbPosX, upperThumbPosY, upperThumbSizeWidth, upperThumbSizeHeight;

			if (Orientation == Orientation.Horizontal) {
				// left thumb
				if (_lowerThumbPath == null) {
					lowerThumbPosY = _workingArea.Y;
					lowerThumbSizeWidth = recalculate ?
						Rectangle.Round(_lowerThumbWorkingArea.GetBounds()).Width : _thumbSize;
					lowerThumbSizeHeight = _workingArea.Height;
				} else {
					var gPath_bounds_l = Rectangle.Round(_lowerThumbPath.GetBounds());
					lowerThumbPosY = (_workingArea.Height - gPath_bounds_l.Height) / 2;
					lowerThumbSizeWidth = gPath_bounds_l.Width;
					lowerThumbSizeHeight = gPath_bounds_l.Height;
				}

				// right thumb
				if (_upperThumbPath == null) {
					upperThumbPosY = _workingArea.Y;
					upperThumbSizeWidth = recalculate ?
						Rectangle.Round(_upperThumbWorkingArea.GetBounds()).Width : _thumbSize;
					upperThumbSizeHeight = _workingArea.Height;
				} else {
					var gPath_bounds_u = Rectangle.Round(_upperThumbPath.GetBounds());
					upperThumbPosY = (_workingArea.Height - gPath_bounds_u.Height) / 2;
					upperThumbSizeWidth = gPath_bounds_u.Width;
					upperThumbSizeHeight = gPath_bounds_u.Height;
				}

				// Normally the free track excludes both thumbs so they can touch but not overlap.
				// In range-selector mode only half of each width is excluded, so the thumbs centre
				// on their values and may overlap.
				if (_isRangeSelector) {
					ratio = (_workingArea.Width - 0.5 * (lowerThumbSizeWidth + upperThumbSizeWidth)) / sliderSize;
				} else {
					ratio = (_workingArea.Width - (lowerThumbSizeWidth + upperThumbSizeWidth)) / sliderSize;
				}

				// calculate position of left and right thumbs
				if (!_isDirectionReversed) {
					// Example: working X 5, width 190, thumbs 10, span 100, lower 20, upper 60.
					// Ratio 1.7, lower X = 39, upper X = 60 × 1.7 + 10 + 5 = 117. At lower = upper
					// = 60 they sit at 107 and 117, side by side. The cast truncates.
					lowerThumbPosX = (int)((_lowerValue - _minimum) * ratio + _workingArea.X);
					if (_isRangeSelector) {
						// In range-selector mode the ratio is 1.8, so upper 60 gives (int)(108 + 5
						// + 5 − 5 + 1) = 114. The thumb is centred on its value, shifted one pixel
						// right.
						upperThumbPosX = (int)((_upperValue - _minimum) * ratio + 0.5 * lowerThumbSizeWidth + _workingArea.X - 0.5 * upperThumbSizeWidth + 1);
					} else {
						upperThumbPosX = (int)((_upperValue - _minimum) * ratio + lowerThumbSizeWidth + _workingArea.X);
					}
				} else {
					// Reversed, the upper thumb comes first from the left. With the same numbers:
					// lower X = 80 × 1.7 + 10 + 5 = 151 and upper X = 40 × 1.7 + 5 = 73.
					lowerThumbPosX = (int)((sliderSize - (_lowerValue - _minimum)) * ratio + upperThumbSizeWidth + _workingArea.X);
					upperThumbPosX = (int)((sliderSize - (_upperValue - _minimum)) * ratio + _workingArea.X);
				}
			} else {
				// lower thumb
				if (_lowerThumbPath == null) {
					lowerThumbPosX = _workingArea.X;
					lowerThumbSizeWidth = _workingArea.Width;
					lowerThumbSizeHeight = recalculate ?
						Rectangle.Round(_lowerThumbWorkingArea.GetBounds()).Height : _thumbSize;
				} else {
					var gPath_bounds_l = Rectangle.Round(_lowerThumbPath.GetBounds());
					lowerThumbPosX = (_workingArea.Width - gPath_bounds_l.Width) / 2;
					lowerThumbSizeWidth = gPath_bounds_l.Width;
					lowerThumbSizeHeight = gPath_bounds_l.Height;
				}

				// upper thumb
				if (_upperThumbPath == null) {
					upperThumbPosX = _workingArea.X;
					upperThumbSizeWidth = _workingArea.Width;
					upperThumbSizeHeight = recalculate ?
						Rectangle.Round(_upperThumbWorkingArea.GetBounds()).Height : _thumbSize;
				} else {
					var gPath_bounds_u = Rectangle.Round(_upperThumbPath.GetBounds());
					upperThumbPosX = (_workingArea.Width - gPath_bounds_u.Width) / 2;
					upperThumbSizeWidth = gPath_bounds_u.Width;
					upperThumbSizeHeight = gPath_bounds_u.Height;
				}

				// Vertical uses the full-width rule even in range-selector mode.
				ratio = (_workingArea.Height - (lowerThumbSizeHeight + upperThumbSizeHeight)) / sliderSize;

				// calculate position of lower and upper thumbs
				if (!_isDirectionReversed) {
					// Values grow upward, so positions are mirrored from the span. With working Y
					// 5 and height 190, lower 20 gives Y 151 and upper 60 gives Y 73.
					lowerThumbPosY = (int)((sliderSize - (_lowerValue - _minimum)) * ratio + upperThumbSizeHeight + _workingArea.Y);
					upperThumbPosY = (int)((sliderSize - (_upperValue - _minimum)) * ratio + _workingArea.Y);
				} else {
					lowerThumbPosY = (int)((_lowerValue - _minimum) * ratio + _workingArea.Y);
					upperThumbPosY = (int)((_upperValue - _minimum) * ratio + lowerThumbSizeHeight + _workingArea.Y);
				}
			}

			// Both passes derive padded rectangles the same way. For example, working rectangle
			// (39,5,10,20) with padding 2 on every side becomes (41,7,6,16).
			if (!recalculate) {
				_lowerThumbRectPreviewWorkingArea = new Rectangle(
					lowerThumbPosX, lowerThumbPosY, lowerThumbSizeWidth, lowerThumbSizeHeight);

				_upperThumbRectPreviewWorkingArea =
					new Rectangle(upperThumbPosX, upperThumbPosY, upperThumbSizeWidth, upperThumbSizeHeight);

				_lowerThumbRectPreview = new Rectangle(
					lowerThumbPosX + Styles.ThumbStyle.Padding.Left, lowerThumbPosY + Styles.ThumbStyle.Padding.Top,
					lowerThumbSizeWidth - (Styles.ThumbStyle.Padding.Left + Styles.ThumbStyle.Padding.Right),
					lowerThumbSizeHeight - (Styles.ThumbStyle.Padding.Top + Styles.ThumbStyle.Padding.Bottom));

				_upperThumbRectPreview =
					new Rectangle(upperThumbPosX + Styles.ThumbStyle.Padding.Left, upperThumbPosY + Styles.ThumbStyle.Padding.Top,
					upperThumbSizeWidth - (Styles.ThumbStyle.Padding.Left + Styles.ThumbStyle.Padding.Right),
					upperThumbSizeHeight - (Styles.ThumbStyle.Padding.Top + Styles.ThumbStyle.Padding.Bottom));
			} else {
				_lowerThumbRectWorkingArea = new Rectangle(
					lowerThumbPosX, lowerThumbPosY, lowerThumbSizeWidth, lowerThumbSizeHeight);

				_upperThumbRectWorkingArea =
					new Rectangle(upperThumbPosX, upperThumbPosY, upperThumbSizeWidth, upperThumbSizeHeight);

				_lowerThumbRect = new Rectangle(
					lowerThumbPosX + Styles.ThumbStyle.Padding.Left, lowerThumbPosY + Styles.ThumbStyle.Padding.Top,
					lowerThumbSizeWidth - (Styles.ThumbStyle.Padding.Left + Styles.ThumbStyle.Padding.Right),
					lowerThumbSizeHeight - (Styles.ThumbStyle.Padding.Top + Styles.ThumbStyle.Padding.Bottom));

				_upperThumbRect =
					new Rectangle(upperThumbPosX + Styles.ThumbStyle.Padding.Left, upperThumbPosY + Styles.ThumbStyle.Padding.Top,
					upperThumbSizeWidth - (Styles.ThumbStyle.Padding.Left + Styles.ThumbStyle.Padding.Right),
					upperThumbSizeHeight - (Styles.ThumbStyle.Padding.Top + Styles.ThumbStyle.Padding.Bottom));
			}
		}

		private void CreateThumbsShapes()
		{
			// Default shapes are built at the origin from the preview size; custom paths are
			// cloned so the transforms below leave the caller's path untouched.
			if (_lowerThumbPath == null) {
				_lowerThumbWorkingArea = CreateRectPath(_lowerThumbRectPreviewWorkingArea);
			} else {
				_lowerThumbWorkingArea = (GraphicsPath)_lowerThumbPath.Clone();
			}

			if (_upperThumbPath == null) {
				_upperThumbWorkingArea = CreateRectPath(_upperThumbRectPreviewWorkingArea);
			} else {
				_upperThumbWorkingArea = (GraphicsPath)_upperThumbPath.Clone();
			}

			// The second pass reads the new paths' bounds, so the final rectangles match the
			// shapes actually drawn.
			CalculateThumbsRects(true);

			// positioning shapes
			var gPath_bounds_l = _lowerThumbWorkingArea.GetBounds();
			var translateMatrix_l = new Matrix();
			int translatePos = _isRangeSelector ? 1 : 0;
			// Each path is shrunk by one pixel in width and height so its outline fits inside the
			// rectangle. Its bounds are moved to the thumb rectangle's top-left corner, plus the
			// ±1 range-selector nudge. A 10×20 default path becomes 9×19 at (39,5).
			translateMatrix_l.Translate((float)(_lowerThumbRectWorkingArea.Left - gPath_bounds_l.Left + translatePos),
				(float)(_lowerThumbRectWorkingArea.Top - gPath_bounds_l.Top));
			translateMatrix_l.Scale((gPath_bounds_l.Width - 1) / gPath_bounds_l.Width, (gPath_bounds_l.Height - 1) / gPath_bounds_l.Height);
			_lowerThumbWorkingArea.Transform(translateMatrix_l);

			var gPath_bounds_u = _upperThumbWorkingArea.GetBounds();
			var translateMatrix_u = new Matrix();
			translateMatrix_u.Translate((float)(_upperThumbRectWorkingArea.Left - gPath_bounds_u.Left - translatePos),
				(float)(_upperThumbRectWorkingArea.Top - gPath_bounds_u.Top));
			translateMatrix_u.Scale((gPath_bounds_u.Width - 1) / gPath_bounds_u.Width, (gPath_bounds_u.Height - 1) / gPath_bounds_u.Height);
			_upperThumbWorkingArea.Transform(translateMatrix_u);

			// Aliasing, not copying: the padding transforms below also change the working-area
			// paths.
			_lowerThumb = _lowerThumbWorkingArea;
			_upperThumb = _upperThumbWorkingArea;

			// Runs for any non-uniform padding too, since All is −1 then. Each path is scaled by
			// (width − horizontal padding) / width, then its bounds are moved back to the
			// rectangle corner plus the left and top padding. A 9-wide path with padding 2 each
			// side becomes 5 wide at Left + 2.
			if (Styles.ThumbStyle.Padding.All != 0) {
				var gPath_bounds_l_p = _lowerThumb.GetBounds();
				var translateMatrix_l_p = new Matrix();
				translateMatrix_l_p.Scale((gPath_bounds_l_p.Width - (Styles.ThumbStyle.Padding.Left + Styles.ThumbStyle.Padding.Right)) / gPath_bounds_l_p.Width,
					(gPath_bounds_l_p.Height - (Styles.ThumbStyle.Padding.Top + Styles.ThumbStyle.Padding.Bottom)) / gPath_bounds_l_p.Height);
				_lowerThumb.Transform(translateMatrix_l_p);
				translateMatrix_l_p.Reset();

				gPath_bounds_l_p = _lowerThumb.GetBounds();
				translateMatrix_l_p.Translate((float)(_lowerThumbRectWorkingArea.Left - gPath_bounds_l_p.Left + Styles.ThumbStyle.Padding.Left),
					(float)(_lowerThumbRectWorkingArea.Top - gPath_bounds_l_p.Top + Styles.ThumbStyle.Padding.Top));
				_lowerThumb.Transform(translateMatrix_l_p);

				var gPath_bounds_u_p = _upperThumb.GetBounds();
				var translateMatrix_u_p = new Matrix();
				translateMatrix_u_p.Scale((gPath_bounds_u_p.Width - (Styles.ThumbStyle.Padding.Left + Styles.ThumbStyle.Padding.Right)) / gPath_bounds_u_p.Width,
					(gPath_bounds_u_p.Height - (Styles.ThumbStyle.Padding.Top + Styles.ThumbStyle.Padding.Bottom)) / gPath_bounds_u_p.Height);
				_upperThumb.Transform(translateMatrix_u_p);
				translateMatrix_u_p.Reset();

				gPath_bounds_u_p = _upperThumb.GetBounds();
				translateMatrix_u_p.Translate((float)(_upperThumbRectWorkingArea.Left - gPath_bounds_u_p.Left + Styles.ThumbStyle.Padding.Left),
					(float)(_upperThumbRectWorkingArea.Top - gPath_bounds_u_p.Top + Styles.ThumbStyle.Padding.Top));
				_upperThumb.Transform(translateMatrix_u_p);
			}
		}

		/// <summary>
		/// Only the rectangle's size is used; the path starts at the origin and CreateThumbsShapes
		/// moves it. A positive radius adds arcs of diameter 2 × radius clockwise from the
		/// top-left, joined by straight edges. Example: radius 3 on a 10×20 thumb puts 6×6 arcs at
		/// (0,0), (4,0), (4,14) and (0,14).
		/// </summary>
		private GraphicsPath CreateRectPath(Rectangle rect)
		{
			var path = new GraphicsPath();
			var cr = _rangeSliderStyle.ThumbStyle.CornerRadius;
			if (cr > 0) {
				var X = 0;
				var Y = 0;
				var Width = rect.Width;
				var Height = rect.Height;

				var rect_Right = X + Width;
				var rect_Bottom = Y + Height;
				var cr_Right = rect_Right - cr;
				var cr_Bottom = rect_Bottom - cr;
				var cr_Left = X + cr;
				var cr_Top = Y + cr;
				var cr_Diam = cr * 2;
				var crD_Right = rect_Right - cr_Diam;
				var crD_Bottom = rect_Bottom - cr_Diam;

				path.StartFigure();
				path.AddArc(X, Y, cr_Diam, cr_Diam, 180, 90);
				path.AddLine(cr_Left, Y, cr_Right, Y);
				path.AddArc(crD_Right, Y, cr_Diam, cr_Diam, 270, 90);
				path.AddLine(rect_Right, cr_Top, rect_Right, cr_Bottom);
				path.AddArc(crD_Right, crD_Bottom, cr_Diam, cr_Diam, 0, 90);
				path.AddLine(cr_Right, rect_Bottom, cr_Left, rect_Bottom);
				path.AddArc(X, crD_Bottom, cr_Diam, cr_Diam, 90, 90);
				path.AddLine(X, cr_Bottom, X, cr_Top);
				path.CloseFigure();
			} else {
				var rect2 = new Rectangle(0, 0, rect.Width, rect.Height);
				path.AddRectangle(rect2);
			}

			return path;
		}

		private void CalculateBarRect()
		{
			int barPosX, barPosY, barSizeWidth, barSizeHeight;

			if (Orientation == Orientation.Horizontal) {
				// The track is centred across the axis and runs from the centre of the first thumb
				// at its start to the centre of the last thumb at its end. Example: Padding.Top 5,
				// height 20 → Y 14; width 190 − 10 = 180 starting at X 10, ending at 190.
				barPosY = Padding.Top + (_workingArea.Height - _barSize) / 2;
				barSizeWidth = _workingArea.Width - (_lowerThumbRectWorkingArea.Width + _upperThumbRectWorkingArea.Width) / 2;
				barSizeHeight = _barSize;
				if (!_isDirectionReversed) {
					barPosX = _lowerThumbRectWorkingArea.Width / 2 + _workingArea.X;
				} else {
					barPosX = _upperThumbRectWorkingArea.Width / 2 + _workingArea.X;
				}
			} else {
				// The vertical track is centred horizontally. It starts half a thumb below the
				// top, under whichever thumb sits at the top for the current direction.
				barPosX = Padding.Left + (_workingArea.Width - _barSize) / 2;
				barSizeWidth = _barSize;
				barSizeHeight = _workingArea.Height - (_lowerThumbRectWorkingArea.Height + _upperThumbRectWorkingArea.Height) / 2;
				if (!_isDirectionReversed) {
					barPosY = _upperThumbRectWorkingArea.Height / 2 + _workingArea.Y;
				} else {
					barPosY = _lowerThumbRectWorkingArea.Height / 2 + _workingArea.Y;
				}
			}

			_bar = new Rectangle(barPosX, barPosY, barSizeWidth, barSizeHeight);
		}

		private void DrawBar(Graphics g, int angle)
		{
			// Fill first, then outline, so the border stays visible. The border colour switches to
			// the disabled one when the control is disabled.
			var backcolorBrush = _rangeSliderStyle.BarStyle.GetBackColorBrush(_bar, Enabled, angle);
			if (backcolorBrush != null) {
				g.FillRectangle(backcolorBrush, _bar);
			}

			Pen borderColorPen;
			if (Enabled) {
				borderColorPen = new Pen(_rangeSliderStyle.BarStyle.BorderColor);
			} else {
				borderColorPen = new Pen(_rangeSliderStyle.BarStyle.DisabledBorderColor);
			}

			if (borderColorPen != null) {
				g.DrawRectangle(borderColorPen, _bar);
			}
		}

		private Rectangle GetSelectedRectangle()
		{
			// Spans from the first thumb's centre to the second thumb's centre along the axis and
			// covers the control's full size across it, padding included. Example: lower at 39,
			// upper at 117, both 10 wide → X 44, width 117 − 49 + 10 = 78, ending at 122.
			Rectangle selectedRect = new Rectangle();
			if (Orientation == Orientation.Horizontal) {
				if (!IsDirectionReversed) {
					selectedRect.X = _lowerThumbRectWorkingArea.Left + _lowerThumbRectWorkingArea.Width / 2;
					selectedRect.Width = _upperThumbRectWorkingArea.Left - _lowerThumbRectWorkingArea.Right + _upperThumbRectWorkingArea.Width;
				} else {
					selectedRect.X = _upperThumbRectWorkingArea.Left + _upperThumbRectWorkingArea.Width / 2;
					selectedRect.Width = _lowerThumbRectWorkingArea.Left - _upperThumbRectWorkingArea.Right + _lowerThumbRectWorkingArea.Width;
				}
				selectedRect.Height = Height;
			} else {
				if (!IsDirectionReversed) {
					selectedRect.Y = _upperThumbRectWorkingArea.Top + _upperThumbRectWorkingArea.Height / 2;
					selectedRect.Height = _lowerThumbRectWorkingArea.Top - _upperThumbRectWorkingArea.Bottom + _lowerThumbRectWorkingArea.Height;
				} else {
					selectedRect.Y = _lowerThumbRectWorkingArea.Top + _lowerThumbRectWorkingArea.Height / 2;
					selectedRect.Height = _upperThumbRectWorkingArea.Top - _lowerThumbRectWorkingArea.Bottom + _upperThumbRectWorkingArea.Height;
				}
				selectedRect.Width = Width;
			}

			return selectedRect;
		}

		private void DrawSelectedArea(Graphics g)
		{
			var selectedRect = GetSelectedRectangle();

			// Drawn after the bar and before the thumbs, so the fill covers the track but not the
			// thumbs; ThemeChanged gives it partial alpha so the bar shows through.
			using (SolidBrush elBrush = new SolidBrush(Styles.BarStyle.SelectedAreaColor)) {
				g.FillRectangle(elBrush, selectedRect);
			}
		}

		private void DrawThumbs(Graphics g, int angle)
		{
			// A thumb shows its hot colour only while the other thumb is not pressed, so dragging
			// one thumb across the other does not light the other up.
			var lowerThumbBackcolorBrush = _rangeSliderStyle.ThumbStyle.GetBackColorBrush(_lowerThumbRect, _isMouseLowerThumbHot && !_isMouseUpperThumbPressed, _isMouseLowerThumbPressed, Enabled, angle);
			var upperThumbBackcolorBrush = _rangeSliderStyle.ThumbStyle.GetBackColorBrush(_upperThumbRect, _isMouseUpperThumbHot && !_isMouseLowerThumbPressed, _isMouseUpperThumbPressed, Enabled, angle);

			Pen lowerThumbBorderColorPen, upperThumbBorderColorPen;
			// The border pen follows the same priority as the fill: pressed, then hot, then
			// normal. When disabled, one disabled pen is shared by both thumbs.
			if (Enabled) {
				if (_isMouseLowerThumbPressed) {
					lowerThumbBorderColorPen = new Pen(_rangeSliderStyle.ThumbStyle.PressedBorderColor);
				} else if (_isMouseLowerThumbHot && !_isMouseUpperThumbPressed) {
					lowerThumbBorderColorPen = new Pen(_rangeSliderStyle.ThumbStyle.HotBorderColor);
				} else {
					lowerThumbBorderColorPen = new Pen(_rangeSliderStyle.ThumbStyle.BorderColor);
				}

				if (_isMouseUpperThumbPressed) {
					upperThumbBorderColorPen = new Pen(_rangeSliderStyle.ThumbStyle.PressedBorderColor);
				} else if (_isMouseUpperThumbHot && !_isMouseLowerThumbPressed) {
					upperThumbBorderColorPen = new Pen(_rangeSliderStyle.ThumbStyle.HotBorderColor);
				} else {
					upperThumbBorderColorPen = new Pen(_rangeSliderStyle.ThumbStyle.BorderColor);
				}
			} else {
				upperThumbBorderColorPen = lowerThumbBorderColorPen = new Pen(_rangeSliderStyle.ThumbStyle.DisabledBorderColor);
			}

			DrawThumb(g, lowerThumbBackcolorBrush, lowerThumbBorderColorPen, _lowerThumbRectPreview, _lowerThumbRect, _lowerThumb, _lowerThumbPath != null);
			DrawThumb(g, upperThumbBackcolorBrush, upperThumbBorderColorPen, _upperThumbRectPreview, _upperThumbRect, _upperThumb, _upperThumbPath != null);

			// Brushes and pens are created per paint and released here once both thumbs are drawn.
			lowerThumbBorderColorPen?.Dispose();
			lowerThumbBackcolorBrush?.Dispose();
			upperThumbBorderColorPen?.Dispose();
			upperThumbBackcolorBrush?.Dispose();
		}

		private void DrawThumb(Graphics g, Brush backColorBrush, Pen borderColorPen, Rectangle thumbRectPreview, Rectangle thumbRect, GraphicsPath thumb, bool isThumbCustomPath)
		{
			// The fill uses the padded path. The border of a default thumb is a polygon sized from
			// the preview rectangle and centred on the padded rectangle, while a custom path is
			// outlined as is.
			if (backColorBrush != null) {
				g.FillPath(backColorBrush, thumb);
			}

			if (borderColorPen != null) {
				if (!isThumbCustomPath) {
					var cr = _rangeSliderStyle.ThumbStyle.CornerRadius;
					var sizeWidthDifference = thumbRect.Width - thumbRectPreview.Width;
					var sizeHeightDifference = thumbRect.Height - thumbRectPreview.Height;
					// One pixel is removed from width and height so the right and bottom edges
					// fall inside the rectangle. Example: padded rectangle (41,7,6,16) with
					// matching preview → (41,7,5,15).
					Rectangle roundRect = new Rectangle(thumbRect.X + (sizeWidthDifference / 2),
																	thumbRect.Y + (sizeHeightDifference / 2),
																	 thumbRectPreview.Width - 1,
																	 thumbRectPreview.Height - 1);
					// The eight points cut each corner by the radius, and round joins soften them.
					// With radius 0, neighbouring points coincide and the polygon is a plain
					// rectangle.
					borderColorPen.LineJoin = LineJoin.Round;
					Point[] points = new Point[]
					{
											new Point(roundRect.Left + cr, roundRect.Top),
											new Point(roundRect.Right - cr, roundRect.Top),
											new Point(roundRect.Right, roundRect.Top + cr),
											new Point(roundRect.Right, roundRect.Bottom - cr),
											new Point(roundRect.Right - cr, roundRect.Bottom),
											new Point(roundRect.Left + cr, roundRect.Bottom),
											new Point(roundRect.Left, roundRect.Bottom - cr),
											new Point(roundRect.Left, roundRect.Top + cr),
											new Point(roundRect.Left + cr, roundRect.Top)
					};
					g.DrawPolygon(borderColorPen, points);
				} else {
					g.DrawPath(borderColorPen, thumb);
				}
			}
		}

		protected void DrawSlider(IRenderEngine e)
		{
			// Paints the slider into a control-sized bitmap, then hands it to the render engine at
			// the control's Location, so a parent's renderer can draw it in its own coordinates.
			// Both the bitmap and its Graphics are disposed after the draw call.
			using (Bitmap bmp = new Bitmap(Width, Height)) {
				using (Graphics g = Graphics.FromImage(bmp)) {
					DrawSlider(g);
					e.DrawImage(bmp, Location.X, Location.Y, Width, Height);
				}
			}
		}

		#region Theme

		/// <summary>
		/// Key prefixes for theme lookups: each colour key is a prefix, a state node (Normal, Hot,
		/// Pressed or Disabled) and a property name.
		/// </summary>
		private const string _rootTheme = @"C1Chart\C1RangeSlider\";
		private const string _barTheme = @"C1Chart\C1RangeSlider\Styles\Bar\";
		private const string _thumbTheme = @"C1Chart\C1RangeSlider\Styles\Thumb\";

		private const string _normalNode = @"Normal\";
		private const string _hotNode = @"Hot\";
		private const string _pressedNode = @"Pressed\";
		private const string _disabledNode = @"Disabled\";
	
		/// <summary>
		/// System calls this method after the control's theme has been changed.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void ThemeChanged(object theme)
		{
			// A null theme restores the fixed defaults. Otherwise missing keys come back as
			// Color.Empty, which the getters turn into system colours. Thumb back-colour setters
			// set their flags only when the value differs from what the getter already returns.
			if (theme == null) {
				ResetTheme();
				return;
			}

			ButtonThemeApplier themeReader = new ButtonThemeApplier(theme);

			Styles.BarStyle.BackColor = themeReader
				.GetColor(_barTheme + _normalNode + "BackColor", Color.Empty);

			Styles.BarStyle.BorderColor = themeReader
				.GetColor(_barTheme + _normalNode + "BorderColor", Color.Empty);

			Styles.BarStyle.SelectedAreaColor = themeReader
				.GetColor(_barTheme + _hotNode + "AreaColor", Color.Empty);
			// With no selected-area colour in the theme, one is derived from the bar's back
			// colour: light backgrounds are darkened and dark ones lightened. A bar colour of
			// (240,240,240) is light and becomes (192,192,192).
			if (Styles.BarStyle.SelectedAreaColor.IsEmpty) {
				Styles.BarStyle.SelectedAreaColor = IsLightColor(Styles.BarStyle.BackColor) ?
					ChangeColorBrightness(Styles.BarStyle.BackColor, -0.8f) : ChangeColorBrightness(Styles.BarStyle.BackColor, 0.8f);
			}
			// Only a fully opaque colour is made half transparent (alpha 128); a theme colour that
			// already has its own alpha is kept.
			if (Styles.BarStyle.SelectedAreaColor.A == 255) { Styles.BarStyle.SelectedAreaColor = Color.FromArgb(128, Styles.BarStyle.SelectedAreaColor); }

			Styles.BarStyle.DisabledBackColor = themeReader
				.GetColor(_barTheme + _disabledNode + "BackColor", Color.Empty);

			Styles.BarStyle.DisabledBorderColor = themeReader
				.GetColor(_barTheme + _disabledNode + "BorderColor", Color.Empty);

			// Missing keys fall back to a square corner and no thumb padding.
			Styles.ThumbStyle.CornerRadius = themeReader
				.GetInt(_thumbTheme + "CornerRadius", 0);

			Styles.ThumbStyle.Padding = themeReader
				.GetThickness(_thumbTheme + "Padding", Padding.Empty);

			Styles.ThumbStyle.BackColor = themeReader
				.GetColor(_thumbTheme + _normalNode + "BackColor", Color.Empty);

			Styles.ThumbStyle.BorderColor = themeReader
				.GetColor(_thumbTheme + _normalNode + "BorderColor", Color.Empty);

			Styles.ThumbStyle.HotBackColor = themeReader
				.GetColor(_thumbTheme + _hotNode + "BackColor", Color.Empty);

			Styles.ThumbStyle.HotBorderColor = themeReader
				.GetColor(_thumbTheme + _hotNode + "BorderColor", Color.Empty);

			Styles.ThumbStyle.PressedBackColor = themeReader
				.GetColor(_thumbTheme + _pressedNode + "BackColor", Color.Empty);

			Styles.ThumbStyle.PressedBorderColor = themeReader
				.GetColor(_thumbTheme + _pressedNode + "BorderColor", Color.Empty);

			Styles.ThumbStyle.DisabledBackColor = themeReader
				.GetColor(_thumbTheme + _disabledNode + "BackColor", Color.Empty);

			Styles.ThumbStyle.DisabledBorderColor = themeReader
				.GetColor(_thumbTheme + _disabledNode + "BorderColor", Color.Empty);
		}

		/// <summary>
		/// Darkness is one minus the weighted brightness with the standard 0.299/0.587/0.114 luma
		/// weights. A colour counts as light when the weighted brightness is above 127.5. Pure blue
		/// gives 1 − 29.07 / 255 ≈ 0.886 and counts as dark.
		/// </summary>
		private bool IsLightColor(Color color)
		{
			// get darken level of the color
			var darkenLevel = 1 - ((0.299 * color.R) + (0.587 * color.G) + (0.114 * color.B)) / 255;

			return darkenLevel < 0.5;
		}

		/// <summary>
		/// Restores fixed defaults without a theme. The thumb colours become concrete grays, which
		/// also sets their state flags, and the selected area gets an opaque system colour without
		/// the half-alpha step.
		/// </summary>
		private void ResetTheme()
		{
			ResetBackColor();

			Styles.ThumbStyle.CornerRadius = 0;

			Styles.BarStyle.BackColor = Color.Empty;
			Styles.BarStyle.BorderColor = Color.Empty;
			Styles.BarStyle.DisabledBorderColor = Color.Empty;
			Styles.BarStyle.SelectedAreaColor = SystemColors.ControlDark;

			Styles.ThumbStyle.BackColor = Color.LightGray;
			Styles.ThumbStyle.BorderColor = Color.Gray;

			Styles.ThumbStyle.HotBackColor = Color.LightGray;
			Styles.ThumbStyle.HotBorderColor = Color.Gray;

			Styles.ThumbStyle.PressedBackColor = Color.LightGray;
			Styles.ThumbStyle.PressedBorderColor = Color.Gray;

			Styles.ThumbStyle.DisabledBackColor = Color.Empty;
			Styles.ThumbStyle.DisabledBorderColor = Color.Empty;

			Styles.ThumbStyle.Padding = Padding.Empty;
		}

		/// <summary>
		/// A negative factor scales each channel by its magnitude, for example 200 × 0.8 = 160. A
		/// positive factor keeps that fraction of the distance from white, for example 255 − (255 −
		/// 50) × 0.8 = 91. Alpha is preserved and casts truncate. The ±0.8 used here keeps channels
		/// within 0..255, which FromArgb requires.
		/// </summary>
		private Color ChangeColorBrightness(Color color, float percOfDefault)
		{
			float r = color.R;
			float g = color.G;
			float b = color.B;

			if (percOfDefault < 0) {
				float multiplier = -1 * percOfDefault;
				r *= multiplier;
				g *= multiplier;
				b *= multiplier;
			} else {
				r = 255 - (255 - r) * percOfDefault;
				g = 255 - (255 - g) * percOfDefault;
				b = 255 - (255 - b) * percOfDefault;
			}

			return Color.FromArgb(color.A, (int)r, (int)g, (int)b);
		}

		#endregion

		/// <summary>
		/// Target of keyboard focus. Control draws the focus rectangle around the whole control;
		/// the thumb values draw it around that thumb and route arrow keys to it.
		/// </summary>
		private enum RangeSliderFocusedPart
		{
			Control = 0,
			LowerThumb = 1,
			UpperThumb = 2,
		}
	}
}
