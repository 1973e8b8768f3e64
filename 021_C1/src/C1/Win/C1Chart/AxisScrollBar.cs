using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace C1.Win.C1Chart
{
	using System.Collections;
	using System.Drawing.Design;
	using C1.Win.C1ChartBase;

	/// <summary>
	/// Base axis scroll bar.
	/// </summary>
	[TypeConverter(typeof(c1ChartTypeConverter))]
	public class AxisScrollBar : C1.Win.C1ChartBase.IRectangleMapProvider
	{
		#region ** fields
		/// <summary>
		/// Sets the width of the scrollbar.
		/// </summary>
		int width = 15;
		/// <summary>
		/// Rectangle which contains scroll bar.
		/// </summary>
		System.Drawing.Rectangle rcScroll = System.Drawing.Rectangle.Empty;
		/// <summary>
		/// Rectangle of the scroll bar up or left button.
		/// </summary>
		System.Drawing.Rectangle rcUpLeft = System.Drawing.Rectangle.Empty;
		/// <summary>
		/// Rectangle of the scroll bar down or right button.
		/// </summary>
		System.Drawing.Rectangle rcDownRight = System.Drawing.Rectangle.Empty;
		/// <summary>
		/// Rectangle of the scroll bar track.
		/// </summary>
		System.Drawing.Rectangle rcTrack = System.Drawing.Rectangle.Empty;
		/// <summary>
		/// Scale dragging handle.
		/// </summary>
		System.Drawing.Rectangle rcHandle = System.Drawing.Rectangle.Empty;
		/// <summary>
		/// Scale dragging button.
		/// </summary>
		System.Drawing.Rectangle rcScaleButton = System.Drawing.Rectangle.Empty;
		/// <summary>
		/// Position dragging point.
		/// </summary>
		System.Drawing.Point pointPosition = System.Drawing.Point.Empty;
		/// <summary>
		/// Scroll bar alignment.
		/// </summary>
		System.Drawing.StringAlignment alignment = System.Drawing.StringAlignment.Center;
		/// <summary>
		/// Buttons flags.
		/// </summary>
		AxisScrollBarButtonFlags axisScrollBarButtons = AxisScrollBarButtonFlags.ScaleAndScrollButtons;
		/// <summary>
		/// Button state.
		/// </summary>
		ButtonState buttonState;
		/// <summary>
		/// Pushed button state.
		/// </summary>
		ButtonState buttonStatePushed = ButtonState.Pushed;
		/// <summary>
		/// Hot button state.
		/// </summary>
		ButtonState buttonStateHot = ButtonState.Checked;
		/// <summary>
		/// Appearance.
		/// </summary>
		ScrollBarAppearanceEnum appearance = ScrollBarAppearanceEnum.Normal;
		/// <summary>
		/// Is scrollbar visible.
		/// </summary>
		bool visible = false;
		/// <summary>
		/// Is user using visual styles.
		/// </summary>
		bool xpStyles = false;
		/// <summary>
		/// Is scroll bar anchored to a plot area border.
		/// </summary>
		bool anchored = false;
		/// <summary>
		/// Scroll box position.
		/// </summary>
		double position = 0;
		/// <summary>
		/// Scroll box size.
		/// </summary>
		double scale = 1;
		/// <summary>
		/// Scroll box step.
		/// </summary>
		double step = 0.1;
		/// <summary>
		/// Context scale menu.
		/// </summary>
		ContextMenuStrip scaleMenu = null;
		/// <summary>
		/// Context scale menu.
		/// </summary>
		ScaleMenuItemCollection scaleMenuItems = null;
		/// <summary>
		/// Parent chart.
		/// </summary>
		C1Chart chart = null;
		/// <summary>
		/// Indicates whether the scroll bar is vertical.
		/// </summary>
		internal bool vertical;
		/// <summary>
		/// Parent axis.
		/// </summary>
		ChartAxis axis = null;
		/// <summary>
		/// Scroll box min size.
		/// </summary>
		double minSize = 0;
		/// <summary>
		/// Scroll box max size.
		/// </summary>
		double maxSize = 0;
		/// <summary>
		/// Part of the scroll bar under the mouse cursor.
		/// </summary>
		ScrollPart hotPart = ScrollPart.None;
		/// <summary>
		/// Keys which will control the scroll bar.
		/// </summary>
		ScrollKeyFlags keys = ScrollKeyFlags.None;
		/// <summary>
		/// Indicate whether to use default visual styles.
		/// </summary>
		bool useVisualStyle = true;
		/// <summary>
		/// Minimum size of the scroll box in pixels.
		/// </summary>
		private const int MinThumbSize = 10;
		/// <summary>
		/// Part which is repeatedly scrolled while the mouse button is held down.
		/// </summary>
		ScrollHitPart scrollerRepeatClick = ScrollHitPart.None;
		#endregion

		#region ** constants
		/// <summary>
		/// Index of the number of pixels per logical inch along the screen width.
		/// </summary>
		private const int LOGPIXELSX = 88;
		/// <summary>
		/// Index of the number of pixels per logical inch along the screen height.
		/// </summary>
		private const int LOGPIXELSY = 90;
		/// <summary>
		/// Retrieve device coordinates (X or Y) of the device's logical pixel.
		/// </summary>
		/// <param name="hdc"></param>
		/// <param name="nIndex"></param>
		/// <returns></returns>
		[System.Runtime.InteropServices.DllImport("gdi32.dll")]
		static extern int GetDeviceCaps(IntPtr hdc,int nIndex);
		#endregion

		#region ** IRectangleMapProvider
		int IRectangleMapProvider.RectCount
		{
			get
			{
				return 4;
			}
		}
		/// <summary>
		/// Indices 2 and 3 are the track regions on either side of the thumb. Both are empty until
		/// the track and thumb have been laid out by Paint. Index -1 is the whole bar.
		/// </summary>
		System.Drawing.Rectangle IRectangleMapProvider.GetRect(int index)
		{

			switch (index)
			{
				case -1:
					return rcScroll;
				case 0:
					return rcUpLeft;
				case 1:
					return rcDownRight;
				case 2:
					// TrackUL
					if (!this.rcTrack.IsEmpty && !this.rcHandle.IsEmpty)
					{
						// For a vertical bar the region below the thumb comes first, matching the
						// decrement end, because rcUpLeft is placed at the bottom.
						if (vertical)
							return new Rectangle(this.rcHandle.Left,this.rcHandle.Bottom, 
								this.rcHandle.Width, this.rcTrack.Bottom - this.rcHandle.Bottom);
						return new Rectangle(this.rcTrack.Left, this.rcHandle.Y,
							this.rcHandle.Left - this.rcTrack.Left, this.rcHandle.Height);
					}
					break;
				case 3:
					// TrackDR
					if (!this.rcTrack.IsEmpty && !this.rcHandle.IsEmpty)
					{
						if (vertical)
							return new Rectangle(this.rcHandle.Left, this.rcTrack.Top, 
								this.rcHandle.Width, this.rcHandle.Top - this.rcTrack.Top);
						return new Rectangle(this.rcHandle.Right, this.rcHandle.Y,
							this.rcTrack.Right - this.rcHandle.Right, this.rcHandle.Height);
					}
					break;
			}
			return Rectangle.Empty;
		}
		#endregion IRectangleMapProvider

		/// <summary>
		/// On a reversed axis the screen direction and the value direction are opposite, so the
		/// increment and decrement parts, both small and page, are swapped.
		/// </summary>
		private ScrollHitPart GetScroller(ScrollHitPart a)
		{
			if (this.axis.Reversed)
			{
				switch (a)
				{
					case ScrollHitPart.Decrement:
						a = ScrollHitPart.Increment;
						break;
					case ScrollHitPart.Increment:
						a = ScrollHitPart.Decrement;
						break;
					case ScrollHitPart.PageDecrement:
						a = ScrollHitPart.PageIncrement;
						break;
					case ScrollHitPart.PageIncrement:
						a = ScrollHitPart.PageDecrement;
						break;
				}
			}
			return a;
		}

		#region ** scrolling support
		/// <summary>
		/// Performs the scroll based on <see cref="ScrollEventType"/>.
		/// </summary>
		/// <param name="type"><see cref="ScrollEventType"/>.</param>
		public void Scroll(ScrollEventType type)
		{
			switch (type)
			{
				case ScrollEventType.SmallDecrement:
					DoScroll(GetScroller(ScrollHitPart.Decrement));
					break;
				case ScrollEventType.SmallIncrement:
					DoScroll(GetScroller(ScrollHitPart.Increment));
					break;
				case ScrollEventType.LargeDecrement:
					DoScroll(GetScroller(ScrollHitPart.PageDecrement), true);
					break;
				case ScrollEventType.LargeIncrement:
					DoScroll(GetScroller(ScrollHitPart.PageIncrement), true);
					break;
				case ScrollEventType.First:
					// Deltas of -Value and 1-Value move the position exactly to 0 or to 1 through
					// the same event path as the other scroll types.
					Value = DoScroll(-Value, ScrollHitPart.First, true);
					break;
				case ScrollEventType.Last:
					Value = DoScroll(1 - Value, ScrollHitPart.Last, true);
					break;
			}
		}
		/// <summary>
		/// Occures when scrolling of axis.
		/// </summary>
		public event AxisScrollEventHandler AxisScroll;
		/// <summary>
		/// Returns the new position clamped to [0,1] when AxisScroll handlers exist on the bar or
		/// on the chart. In that case handlers may replace NewValue, except for ThumbPosition. With
		/// no handlers it returns oldValue+deltaValue unclamped and leaves clamping to the Value
		/// setter.
		/// </summary>
		private double DoScroll(double deltaValue, ScrollHitPart scroller, bool largeChange)
		{
			double oldValue = Value;
			
			if (AxisScroll != null || axis != null && axis.ParentChart != null && 
				axis.ParentChart.HasAxisScrollHandlers)
			{
				// NaN counts as "no movement" for computing the target, but the event is still
				// considered. A zero delta skips the event.
				if (Double.IsNaN(deltaValue) || deltaValue != 0)
				{
					double	minPosition = oldValue + (Double.IsNaN(deltaValue) ? 
						0 : deltaValue);
					if (minPosition > 1) minPosition = 1;
					if (minPosition < 0) minPosition = 0;
					// No event is raised when clamping leaves the position unchanged, for example
					// when stepping past either end.
					if (oldValue != minPosition) 
					{
						System.Windows.Forms.ScrollEventType type = System.Windows.Forms.ScrollEventType.EndScroll;
						switch(scroller)
						{
							case ScrollHitPart.None:
								type = System.Windows.Forms.ScrollEventType.ThumbPosition;
								break;
							case ScrollHitPart.Decrement:
								type = System.Windows.Forms.ScrollEventType.SmallDecrement;
								break;
							case ScrollHitPart.Increment:
								type = System.Windows.Forms.ScrollEventType.SmallIncrement;
								break;
							case ScrollHitPart.PageDecrement:
								type = System.Windows.Forms.ScrollEventType.LargeDecrement;
								break;
							case ScrollHitPart.PageIncrement:
								type = System.Windows.Forms.ScrollEventType.LargeIncrement;
								break;
							case ScrollHitPart.Thumb:
								type = System.Windows.Forms.ScrollEventType.ThumbTrack;
								break;
							case ScrollHitPart.Last:
								type = System.Windows.Forms.ScrollEventType.Last;
								break;
							case ScrollHitPart.First:
								type = System.Windows.Forms.ScrollEventType.First;
								break;
						}
						if (type != System.Windows.Forms.ScrollEventType.EndScroll)
						{
							ScrollOrientation orientation = vertical ? System.Windows.Forms.ScrollOrientation.VerticalScroll :System.Windows.Forms.ScrollOrientation.HorizontalScroll;
							AxisScrollEventArgs axisScrollerEventArgs = new AxisScrollEventArgs
								(this.axis.AxisIdentity, type, oldValue, minPosition, orientation);
							if (AxisScroll != null) AxisScroll(this, axisScrollerEventArgs) ;
							if (this.axis != null && this.axis.ParentChart != null && 
								this.axis.ParentChart.HasAxisScrollHandlers) this.axis.ParentChart.RaiseAxisScroll(axisScrollerEventArgs);
							// A handler's NewValue is honoured for every type except
							// ThumbPosition, and it is clamped to [0,1] again afterwards.
							if (type != System.Windows.Forms.ScrollEventType.ThumbPosition) 
								minPosition = axisScrollerEventArgs.NewValue;
							if (minPosition > 1) minPosition = 1;
							if (minPosition < 0) minPosition = 0;
							return minPosition;
						}
					}
				}
			}
			// If no event was raised, the caller still gets the raw sum, and the Value setter
			// clamps it.
			return oldValue + deltaValue ;
		}

		private bool UsesVisualStyles
		{
			get
			{
				return appearance == ScrollBarAppearanceEnum.Flat;
			}
		}
		#endregion

		#region ** IsEmptyScales
		/// <summary>
		/// Returns true if <see cref="ScaleMenuItems"/> collection is empty.
		/// Use this property to reset the <see cref="ScaleMenuItems"/> wneh XML deserialization.
		/// </summary>
		[DefaultValue(false)]
		[XmlAttribute]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool IsEmptyScales
		{
			get
			{
				// The getter reports the live collection state, while the setter only records a
				// flag that decides whether ScaleMenuItems fills in defaults.
				return scaleMenuItems != null && scaleMenuItems.Count == 0 ;
			}
			set
			{
				isEmptyScales = value;
			}
		}
		/// <summary>
		/// The value specifies whether the <see cref="ScaleMenuItems"/> collection is empty or not.
		/// </summary>
		internal bool isEmptyScales = false;
		#endregion

		#region ** constructor/descructor
		internal AxisScrollBar()
		{
		}

		#endregion

		#region ** object model

		internal void ApplyPendingVisibility()
		{
			// Clearing visible before UpdateHandlers detaches the input handlers while keeping the
			// rest of the state.
			if (this.visible)
			{
				this.visible = false;
				UpdateHandlers();
			}
		}

		/// <summary>
		/// Gets or sets the parent chart.
		/// </summary>
		internal C1Chart Parent
		{
			get
			{
				return this.chart;
			}
			set
			{
				// Reference comparison avoids any overloaded equality. Handlers are updated only
				// for a genuinely different chart.
				if ((object)value != (object)this.chart)
				{
					this.chart = value;
					UpdateHandlers();
					InternalCheckVisualStyles();
				}
			}
		}

		/// <summary>
		/// Gets or sets the parent axis.
		/// </summary>
		internal ChartAxis Axis
		{
			get
			{
				return this.axis;
			}
			set
			{
				this.axis = value ;
				// Min and Max are seeded from the axis only while they are still equal, for
				// example both zero by default, so explicit settings survive a change of axis.
				if (this.axis != null && this.minSize == this.maxSize)
				{
					this.minSize = this.axis.Minimum;
					this.maxSize = this.axis.Maximum;
				}
			}
		}

		/// <summary>
		/// Gets the timer to scroll the chart contents when user holds the mouse button down on a scroll bar arrow button.
		/// </summary>
		internal Timer repeatTimer;
		internal Timer RepeatTimer
		{
			get
			{
				if (repeatTimer == null)
				{
					repeatTimer = new Timer();
					repeatTimer.Interval = 200;
					repeatTimer.Tick += new EventHandler(OnScrollTimerTick);
				}
				return repeatTimer;
			}
		}

		void OnScrollTimerTick(object sender, EventArgs e)
		{
			// Repeats only while the left button is still held and the cursor is still over the
			// part that started the repeat. Otherwise the timer stops.
			if (Control.MouseButtons == MouseButtons.Left && this.scrollerRepeatClick != ScrollHitPart.None)
			{
				System.Drawing.Point p = Control.MousePosition;
				p = Parent.PointToClient(p);
				ScrollHitPart scroller = HitTest(p.X, p.Y);
				if (scroller == this.scrollerRepeatClick)
				{
					DoScroll(scroller);
					return;
				}
			}
			RepeatTimer.Stop();
		}
		/// <summary>
		/// Performs the scroll based on <see cref="ScrollHitPart"/>.
		/// </summary>
		/// <param name="scroller"><see cref="ScrollHitPart"/>.</param>
		/// <returns>True if the scrolling present, false overwise.</returns>
		bool DoScroll(ScrollHitPart scroller)
		{
			return DoScroll(scroller, false);
		}
		/// <summary>
		/// Performs the scroll based on <see cref="ScrollHitPart"/>.
		/// </summary>
		/// <param name="scroller"><see cref="ScrollHitPart"/>.</param>
		/// <param name="largeChange">True if the scrolling is large, false overwise.</param>
		/// <returns>True if the scrolling present, false overwise.</returns>
		bool DoScroll(ScrollHitPart scroller, bool largeChange)
		{
			double delta = 0;
			switch (scroller)
			{
				case ScrollHitPart.Decrement:
				case ScrollHitPart.Increment:
					delta = GetButtonValueDelta(scroller);
					break;
				case ScrollHitPart.PageDecrement:
				case ScrollHitPart.PageIncrement:
					delta = GetPageValueDelta(scroller, largeChange);
					break;
				default:
					return false;
			}
			Value = DoScroll(delta, scroller, largeChange);
			return true;
		}
		/// <summary>
		/// Gets the delta value for page.
		/// </summary>
		/// <param name="scroller"></param>
		/// <param name="largeChange"></param>
		/// <returns></returns>
		private double GetPageValueDelta(ScrollHitPart scroller, bool largeChange)
		{
			double deltaValue;
			// A page moves the window by one window width, expressed in position units:
			// scale/(1-scale). Example: scale 0.2 gives 0.25, which shifts the window start by
			// 0.25*0.8 = 0.2 of the range. If scale is 1 this divides by zero.
			deltaValue = scale * 1 / (1 - this.scale);
			// For a vertical bar without largeChange the direction is inverted, because page hits
			// are tested with screen y growing downward while the axis grows upward.
			if (vertical && !largeChange) deltaValue = -deltaValue;
			if (scroller == ScrollHitPart.PageDecrement)
				return axis.Reversed ? deltaValue : -deltaValue;
			else 
				return axis.Reversed ? -deltaValue : deltaValue; 
		}
		/// <summary>
		/// Gets the delta value for buttons.
		/// </summary>
		/// <param name="scroller"></param>
		/// <returns></returns>
		private double GetButtonValueDelta(ScrollHitPart scroller)
		{
			if (scroller == ScrollHitPart.Decrement)
				return axis.Reversed ? step : -step;
			return axis.Reversed ? -step : step;
		}

		/// <summary>
		/// Gets or sets whether the scrollbar position remains fixed on the PlotArea boundary.
		/// </summary>
		[DefaultValue(false)]
		[XmlAttribute]
		[LocalizedDescription("Gets or sets whether the scrollbar position remains fixed on the PlotArea boundary.")]
		public bool Anchored
		{
			get
			{
				return anchored;
			}
			set
			{
				if (anchored != value)
				{
					anchored = value;
					NotifyChanges();
				}
			}
		}
		/// <summary>
		/// Gets or sets buttons of the scroll bar.
		/// </summary>
		[DefaultValue(AxisScrollBarButtonFlags.ScaleAndScrollButtons)]
		[XmlAttribute]
		[LocalizedDescription("Gets or sets buttons of the scroll bar.")]
		public AxisScrollBarButtonFlags Buttons
		{
			get
			{
				return axisScrollBarButtons;
			}
			set
			{
				if (this.axisScrollBarButtons != value)
				{
					this.axisScrollBarButtons = value;
					NotifyChanges();
				}
			}
		}
		/// <summary>
		/// Gets or sets the size of the scroll bar.
		/// </summary>
		[DefaultValue(15)]
		[XmlAttribute]
		[LocalizedDescription("Gets or sets the size of the scroll bar.")]
		public int Size
		{
			get
			{
				return this.width;
			}
			set
			{
				// Values outside 5..100 pixels are ignored silently.
				if (this.width != value && value >= 5 && value <= 100)
				{
					this.width = value;
					LayoutParts(rcScroll);
					NotifyChanges();
				}
			}
		}
		/// <summary>
		/// Gets or sets the appearance of the scroll bar.
		/// </summary>
		[DefaultValue(ScrollBarAppearanceEnum.Normal)]
		[XmlAttribute]
		[LocalizedDescription("Gets or sets the appearance of the scroll bar.")]
		public ScrollBarAppearanceEnum Appearance
		{
			get
			{
				return this.appearance;
			}
			set
			{
				if (value != this.appearance)
				{
					this.appearance = value;
					// The Flat appearance toggles the Flat bit on all three button states. This
					// has to happen before InternalCheckVisualStyles and the redraw.
					if (this.UsesVisualStyles)
					{
						buttonState |= ButtonState.Flat;
						buttonStatePushed |= ButtonState.Flat;
						buttonStateHot |= ButtonState.Flat;
					}
					else
					{
						buttonState &= ~ButtonState.Flat;
						buttonStatePushed &= ~ButtonState.Flat;
						buttonStateHot &= ~ButtonState.Flat;
					}
					InternalCheckVisualStyles();
					NotifyChanges();
				}
			}
		}
		void InternalCheckVisualStyles()
		{
			// Themed drawing needs the XP appearance, an EditorHelper on the chart, and theming
			// enabled by the system. Otherwise the bar falls back to ControlPaint.
			if (this.appearance == ScrollBarAppearanceEnum.XP && this.chart != null && this.chart.EditorHelper != null && ScrollBarThemeRenderer.ThemeEnabled)
			{
				this.xpStyles = true;
				return;
			}
			this.xpStyles = false;
		}
		/// <summary>
		/// Gets or sets a value that represents the current relative position of the scroll box on the scroll bar.
		/// </summary>
		[DefaultValue(0d)]
		[XmlAttribute]
		[LocalizedDescription("Gets or sets a value that represents the current relative position of the scroll box on the scroll bar.")]
		public double Value
		{
			get
			{
				return this.position;
			}
			set
			{
				if (value != this.position)
				{
					this.position = value;
					// The value is stored and then clamped to [0,1], so out-of-range input still
					// counts as a change and triggers a range update.
					if (this.position < 0) this.position = 0;
					else if (this.position > 1) this.position = 1;
					ApplyRangeAndRedraw();
				}
			}
		}
		/// <summary>
		/// Gets or sets the scale of the scroll bar.
		/// </summary>
		[DefaultValue(1d)]
		[XmlAttribute]
		[LocalizedDescription("Gets or sets the scale of the scroll bar.")]
		public double Scale
		{
			get
			{
				return this.scale;
			}
			set
			{
				if (this.scale != value)
				{
					this.scale = value;
					if (this.scale > 1) this.scale = 1;
					// A scale of zero or less is replaced by 0.001 to keep the window non-empty.
					// 1/(1-scale) elsewhere still fails at scale 1.
					if (this.scale <= 0) this.scale = 0.001;
					ApplyRangeAndRedraw();
				}
			}
		}
		/// <summary>
		/// Gets or sets the step of the scroll bar position changing.
		/// </summary>
		[DefaultValue(0.1)]
		[XmlAttribute]
		[LocalizedDescription("Gets or sets the step of the scroll bar position changing.")]
		public double Step
		{
			get
			{
				return this.step;
			}
			set
			{
				if (this.step != value)
				{
					this.step = value;
				}
			}
		}
		/// <summary>
		/// Gets or sets the minimum value of the scroll bar position.
		/// </summary>
		[XmlAttribute]
		[LocalizedDescription("Gets or sets the minimum value of the scroll bar position.")]
		[DefaultValue(0d)]
		public double Min
		{
			get
			{
				return this.minSize;
			}
			set
			{
				if (this.minSize != value)
				{
					// Raising Min to or above Max shifts Max up so the old span is kept. Example:
					// 0..100 with Min set to 150 gives 150..250.
					if (value >= this.maxSize) this.maxSize = value + (this.maxSize - this.minSize) ;
					this.minSize = value;
					ApplyRangeAndRedraw();
				}
			}
		}
		/// <summary>
		/// Gets or sets the maximum value of the scroll bar position.
		/// </summary>
		[XmlAttribute]
		[LocalizedDescription("Gets or sets the maximum value of the scroll bar position.")]
		[DefaultValue(0d)]
		public double Max
		{
			get
			{
				return this.maxSize;
			}
			set
			{
				if (this.maxSize != value)
				{
					// Lowering Max to or below Min shifts Min down by the old span, which keeps
					// Min below Max.
					if (value <= this.minSize) this.minSize = value - (this.maxSize - this.minSize) ;
					this.maxSize = value;
					ApplyRangeAndRedraw();
				}
			}
		}
		string smName = "";
		/// <summary>
		/// Gets or sets scale menu name.
		/// </summary>
		[DefaultValue("")]
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public string ScaleMenuName
		{
			get
			{
				if (this.scaleMenu != null && this.scaleMenu.Site != null)
					return this.scaleMenu.Site.Name;
				return "";
			}
			set
			{
				if (value != null && value.Length > 0)
					this.smName = value;
			}
		}
		/// <summary>
		/// Gets or sets the custom context menu that will be shown when user clicks on scale button.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[LocalizedDescription("Gets or sets the custom context menu that will be shown when user clicks on scale button.")]
		[RefreshProperties(RefreshProperties.All)]
		public ContextMenuStrip ScaleMenu
		{
			get
			{
				// A name stored by deserialization is resolved once, lazily: first as a field
				// "_name" or "name" on the parent form, then as a component in the designer
				// container. Failures are swallowed and the name is cleared either way.
				if (this.scaleMenu == null && this.smName.Length > 0)
				{
					try 
					{
						Type t = this.chart.ParentForm.GetType();
						FieldInfo info = t.GetField("_" + this.smName, 
							BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
						if (info == null) // try again
							info = t.GetField(this.smName, 
								BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

						if (info != null)
						{
							ContextMenuStrip cms = info.GetValue(this.chart.ParentForm) as ContextMenuStrip;
							if (cms != null)
								this.scaleMenu = cms;
						}
						else // (info == null)
						{
							ContextMenuStrip cms = this.chart.Site.Container.Components[this.smName] as ContextMenuStrip;
							if (cms != null)
								this.scaleMenu = cms;
						}
					} 
					catch{}
					this.smName = "";
				}
				return this.scaleMenu;
			}
			set
			{
				this.scaleMenu = value;
			}
		}
		/// <summary>
		/// Gets the collection of scale menu items.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[SerializedType(typeof(AxisScrollBar.ScaleMenuItem))]
		[LocalizedDescription("Gets the collection of scale menu items.")]
		public ScaleMenuItemCollection ScaleMenuItems
		{
			get
			{
				if (this.scaleMenuItems == null)
				{	this.scaleMenuItems = new ScaleMenuItemCollection();
					// Default zoom ratios are added only when an axis is attached and
					// deserialization did not mark the collection as empty on purpose.
					if (this.axis != null && !this.isEmptyScales)
						this.scaleMenuItems.AddDefaultItems();
				}
				return this.scaleMenuItems;
			}
		}
		/// <summary>
		/// This method is for internal support code for the designer only.
		/// </summary>
		/// <returns>true if the value should be serialized, overwise false</returns>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeScaleMenuItems()
		{
			// The four default ratio items are not serialized, so the designer output stays
			// minimal.
			return this.scaleMenuItems != null && !this.scaleMenuItems.IsDefaultSet ;
		}
		/// <summary>
		/// Gets or sets the alignment of scroll bar relative to the plot area.
		/// </summary>
		[DefaultValue(StringAlignment.Center)]
		[XmlAttribute]
		[LocalizedDescription("Gets or sets the alignment of scroll bar relative to the plot area.")]
		public StringAlignment Alignment
		{
			get
			{
				return this.alignment;
			}
			set
			{
				if (this.alignment != value)
				{
					this.alignment = value;
					NotifyChanges();
				}
			}
		}
		/// <summary>
		/// Gets or sets the scroll bar visibility.
		/// </summary>
		[DefaultValue(false)]
		[XmlAttribute]
		[LocalizedDescription("Gets or sets the scroll bar visibility.")]
		public bool Visible
		{
			get
			{
				return this.visible;
			}
			set
			{
				if (this.visible != value)
				{
					this.visible = value;
					UpdateHandlers();
					NotifyChanges();
				}
			}
		}

		/// <summary>
		/// Gets or sets the keys that scroll bar responds to.
		/// </summary>
		[XmlAttribute]
		[DefaultValue(ScrollKeyFlags.None)]
		[LocalizedDescription("Gets or sets the keys that scroll bar responds to.")]
		public ScrollKeyFlags ScrollKeys
		{
			get
			{
				return this.keys;
			}

			set
			{
				if (this.keys != value)
				{
					this.keys = value;
				}
			}
		}

		
		#endregion

		#region ** internal methods and properties

		internal bool IsScrollEnabled
		{
			get
			{
				if (axis != null)
				{
					if (!axis.ParentChart.ChartAreaCore.HasCartesianGroups) return false;
					if (axis.IsYAxis &&
						axis.ParentChart.ChartGroups[0].ChartType == Chart2DTypeEnum.Pie) return false;
					if (axis.IsY2Axis &&
						axis.ParentChart.ChartGroups[1].ChartType == Chart2DTypeEnum.Pie) return false;
					return this.visible && axis.IsCartesian;
				}
				else return this.visible;
			}
		}

		/// <summary>
		/// Calculates minimum and maximum positions of the scroll box.
		/// </summary>
		internal void ApplyRangeAndRedraw()
		{
			ApplyRange(true);
		}
		/// <summary>
		/// Calculates minimum and maximum positions of the scroll box.
		/// </summary>
		/// <param name="update"></param>
		internal void ApplyRange(bool update)
		{
			if (this.axis != null && IsScrollEnabled)
			{
				// Equal bounds, or non-positive bounds on a log axis, cannot be interpolated, so
				// the range falls back to the axis's current Minimum and Maximum.
				if (this.minSize == this.maxSize ||
					(axis.IsLogarithmic && 
					(this.minSize <= 0 || this.maxSize <= 0)))
				{
					this.minSize = this.axis.Minimum;
					this.maxSize = this.axis.Maximum;
				}
				double begin, end;
				if (axis.IsLogarithmic)
				{
						if (this.maxSize > 0 && this.minSize > 0)
						{
							// For logarithmic axes the same interpolation is done on ln(value), so
							// each zoom step covers an equal number of decades. Both bounds must
							// be positive, which is checked above.
							double clog = (System.Math.Log(this.maxSize) - System.Math.Log(this.minSize));
							double exponent = System.Math.Log(this.minSize) + clog*this.position*(1-this.scale);
							begin = System.Math.Exp(exponent);
							end = position==1? this.maxSize : System.Math.Exp(exponent + clog * this.scale);
						}
						else
						{
							begin = this.minSize;
							end = this.maxSize;
						}
				}
				else
				{
					// The visible window has length (max-min)*scale, and position in [0,1] spreads
					// its start over the remaining (1-scale). Example: min 0, max 100, scale 0.2,
					// position 0.5 gives begin 40 and end 60.
					begin = this.minSize + (this.maxSize - this.minSize) * this.position * (1-this.scale);
					// At position 1, end is taken as maxSize directly so rounding cannot leave the
					// window short of the right edge.
					end = this.position == 1 ? this.maxSize : begin + (this.maxSize - this.minSize) * this.scale;
				}
				if (update) 
					axis.SetRange(begin, end);
				else axis.SetRangeSilently(begin, end);
			}

		}

		/// <summary>
		/// Upon geting event from chart scroll bar update itself.
		/// </summary>
		/// <param name="e"></param>
		internal void SyncFromTransform(TransformEventArgs e)
		{
			// Equal Min and Max would make size zero and the division below would be meaningless,
			// so the sync is skipped.
			if (this.axis == null || this.minSize == this.maxSize)
				return;
			double _reqMin = 0, _reqMax = 0;
			if (this.axis.IsXAxis)
			{
				_reqMin = e.MinX;
				_reqMax = e.MaxX;
			}
			else if (this.axis.IsYAxis)
			{
				_reqMin = e.MinY;
				_reqMax = e.MaxY;
			}
			else if (this.axis.IsY2Axis)
			{
				_reqMin = e.MinY2;
				_reqMax = e.MaxY2;
			}
			// The requested range is clipped to Min..Max first, so Scale never goes above 1 from
			// an overshoot.
			if (_reqMin< Min) _reqMin = Min;
			if (_reqMax > Max) _reqMax = Max;
			double size = Max - Min;
			// Scale is the requested span over the full Min..Max span, and Value is the start
			// offset over the slack. Example: Min 0, Max 100, request 20..40 gives Scale 0.2 and
			// Value 20/80 = 0.25.
			Scale = (_reqMax - _reqMin) / size;
			// When Scale is 1 there is no slack, and the division would be by zero, so Value is
			// left unchanged.
			if (Scale < 1) Value = (_reqMin - Min) / (size*(1-Scale));
		}

		/// <summary>
		/// Updates events handlers whenever visibility of the scrollbar changes.
		/// </summary>
		protected void UpdateHandlers()
		{
			// Mouse and keyboard hooks are attached only at run time on a WinForms chart. Each
			// visibility change adds or removes exactly one set of handlers.
			if (chart != null && !chart.m_isWeb && !chart.IsDesignMode)
			{
				if (this.visible)
				{
					chart.MouseDown += new MouseEventHandler(OnMouseDown);
					chart.MouseUp += new MouseEventHandler(OnMouseUp);
					chart.MouseMove += new MouseEventHandler(OnMouseMove);
					chart.Click += new EventHandler(OnClick);
					chart.KeyDown += new KeyEventHandler(OnKeyDown);
				}
				else
				{
					chart.MouseDown -= new MouseEventHandler(OnMouseDown);
					chart.MouseUp -= new MouseEventHandler(OnMouseUp);
					chart.MouseMove -= new MouseEventHandler(OnMouseMove);
					chart.Click -= new EventHandler(OnClick);
					chart.KeyDown -= new KeyEventHandler(OnKeyDown);
				}
			}
		}
		/// <summary>
		/// Notifies chart that scroll bar was changed.
		/// </summary>
		internal void NotifyChanges()
		{
			if (this.chart != null)
			{
				this.chart.Dirty = true;
				this.chart.Invalidate();
			}
		}
		ContextMenuStrip actualScaleMenu
		{
			get
			{
				// A user-supplied ScaleMenu takes precedence. Otherwise a shared menu is rebuilt
				// from ScaleMenuItems on every call, so edits to the collection show up on the
				// next open.
				if (this.ScaleMenu != null) return scaleMenu;
				if (actualMenu == null) actualMenu = new ContextMenuStrip();
				actualMenu.Items.Clear();
				foreach(ScaleMenuItem mi in this.ScaleMenuItems)
				{
					ToolStripItem menuItem = actualMenu.Items.Add(mi.Text,null,new EventHandler(ScaleMenuItemClick));
					// An item is disabled only when neither its Scale is in (0,1] nor its Value is
					// in [0,1], because then a click would change nothing.
					if ((mi.Scale <= 0 || mi.Scale > 1) && (mi.Value < 0 || mi.Value > 1)) 
						menuItem.Enabled = false;
				}
				return this.actualMenu;
			}
		}

		#endregion	

		#region ** drawing

		private enum ScrollPart 
		{
			None = 0,
			Increment = 1,
			Decrement = 2,
			Scale2 = 3,
			Thumb = 4
		}
		/// <summary>
		/// Draws up left button into Graphics object.
		/// </summary>
		/// <param name="g">Graphics object.</param>
		/// <param name="pt">Cursor position.</param>
		/// <param name="mouseButtons">Mouse buttons state.</param>
		void DrawUpLeftButton(Graphics g, ScrollHitPart pt, MouseButtons mouseButtons)
		{
			DrawButton(g, ScrollPart.Decrement, pt, mouseButtons);
		}
		/// <summary>
		/// Draws down right button into Graphics object.
		/// </summary>
		/// <param name="g">Graphics object.</param>
		/// <param name="pt">Cursor position.</param>
		/// <param name="mouseButtons">Mouse buttons state.</param>
		void DrawDownRightButton(Graphics g, ScrollHitPart pt, MouseButtons mouseButtons)
		{
			DrawButton(g, ScrollPart.Increment, pt, mouseButtons);
		}
		/// <summary>
		/// Draws scale button into Graphics object.
		/// </summary>
		/// <param name="g">Graphics object.</param>
		/// <param name="pt">Cursor position.</param>
		/// <param name="mouseButtons">Mouse buttons state.</param>
		void DrawScaleButton(Graphics g, ScrollHitPart pt, MouseButtons mouseButtons)
		{
			DrawButton(g, ScrollPart.Scale2, pt, mouseButtons);
		}
		/// <summary>
		/// Draws scroll button into Graphics object.
		/// </summary>
		/// <param name="g">Graphics object.</param>
		/// <param name="pt">Cursor position.</param>
		/// <param name="mouseButtons">Mouse buttons state.</param>
		void DrawScrollButton(Graphics g, ScrollHitPart pt, MouseButtons mouseButtons)
		{
			DrawButton(g, ScrollPart.Thumb, pt, mouseButtons);
		}
		void DrawButton(Graphics g, ScrollPart btn, ScrollHitPart pt, MouseButtons mouseButtons)
		{
			System.Drawing.Rectangle button = System.Drawing.Rectangle.Empty;
			ScrollButton scrollBtn = ScrollButton.Down;
			switch (btn)
			{
				case ScrollPart.Decrement:
					button = rcUpLeft;
					scrollBtn = vertical ? ScrollButton.Down : ScrollButton.Left;
					break;
				case ScrollPart.Increment:
					button = rcDownRight;
					scrollBtn = vertical ? ScrollButton.Up : ScrollButton.Right;
					break;
				case ScrollPart.Scale2:
					button = rcScaleButton;
					scrollBtn = vertical ? ScrollButton.Right : ScrollButton.Down;
					break;
				case ScrollPart.Thumb:
					button = rcHandle;
					break;
			}
			// Parts turned off by the Buttons flags have empty rectangles and are skipped.
			if (button.Width == 0 || button.Height == 0) return;
			// This relies on ScrollHitPart and ScrollPart sharing the same integer values for the
			// matching parts.
			bool isHit = (int)pt == (int)btn;
			ButtonState state = buttonState;
			if (isHit && 
				(mouseButtons == MouseButtons.None || 
				btn == ScrollPart.Thumb) && UsesVisualStyles)
			{
				state = buttonStateHot;
			}
			else if (mouseButtons == MouseButtons.Left && isHit) 
				state = buttonStatePushed;
			if (this.xpStyles)
			{
				if (isHit && mouseButtons == MouseButtons.None) 
					state = buttonStateHot;
				ScrollButtonStyle bs = ScrollButtonStyle.Normal;
				if (state == buttonStatePushed) bs = ScrollButtonStyle.Pressed;
				else if (state == buttonStateHot) bs = ScrollButtonStyle.Hot;
				Orientation orientation = vertical ? Orientation.Vertical : Orientation.Horizontal;
				if (btn == ScrollPart.Thumb)
				{
					this.chart.EditorHelper.DrawArrow(g, button, orientation, bs);
					this.chart.EditorHelper.DrawThumb(g, button, orientation, bs);
				}
				else
				{
					switch (scrollBtn)
					{
						case ScrollButton.Right:
							this.chart.EditorHelper.DrawScrollBar(g, button, System.Windows.Forms.Orientation.Horizontal, bs, true);
							break;
						case ScrollButton.Left:
							this.chart.EditorHelper.DrawScrollBar(g, button, System.Windows.Forms.Orientation.Horizontal, bs, false);
							break;
						case ScrollButton.Up:
							this.chart.EditorHelper.DrawScrollBar(g, button, System.Windows.Forms.Orientation.Vertical, bs, false);
							break;
						case ScrollButton.Down:
							this.chart.EditorHelper.DrawScrollBar(g, button, System.Windows.Forms.Orientation.Vertical, bs, true);
							break;
					}
				}
			}
			else if (btn == ScrollPart.Thumb)
			{
				if (this.rcHandle.Width <= 0 || this.rcHandle.Height <= 0)return;
				if (this.UsesVisualStyles)
				{
					DrawButtonFromImage(g,this.rcHandle,state);
				}
				else
				{
					g.FillRectangle(SystemBrushes.Control , this.rcHandle);
					DrawButton3DBorderFromImage(g, this.rcHandle, Border3DStyle.Raised);
				}
			}
			else
			{
				DrawScrollButtonFromImage(g, button, scrollBtn, state);
			}

		}
		/// <summary>
		/// Draws 3d border into Graphics object.
		/// </summary>
		/// <param name="g">Graphics object.</param>
		/// <param name="rect">Rectangle coordinates.</param>
		/// <param name="style">Border3DStyle enum value.</param>
		private void DrawButton3DBorderFromImage(Graphics g,System.Drawing.Rectangle rect, Border3DStyle style)
		{
			if (useVisualStyle)
			{
				ControlPaint.DrawBorder3D(g, rect , style);
				return;
			}

			Bitmap bm = null;
			Graphics bitmap_g = null;
			try
			{

				bm = new Bitmap (rect.Width,rect.Height);
				System.Drawing.Rectangle rect2 = new Rectangle(0,0,rect.Width,rect.Height);
				bitmap_g = Graphics.FromImage(bm);
				ControlPaint.DrawBorder3D(bitmap_g,rect2, style);
				g.DrawImage(bm,rect,rect2,GraphicsUnit.Pixel);
			}
			finally
			{
				if (bitmap_g != null) bitmap_g.Dispose();
				if (bm != null) bm.Dispose();
			}
		}
        /// <summary>
        /// Draws button into Graphics object.
        /// </summary>
        /// <param name="g">Graphics object.</param>
        /// <param name="rect">Rectangle coordinates.</param>
        /// <param name="state">ButtonState enum value.</param>
		private void DrawButtonFromImage(Graphics g,System.Drawing.Rectangle rect,  ButtonState state)
		{
			if (useVisualStyle)
			{
				ControlPaint.DrawButton(g, rect, state);
				return;
			}
			Bitmap bm = null;
			Graphics bitmap_g = null;
			try
			{

				bm = new Bitmap (rect.Width,rect.Height);
				System.Drawing.Rectangle rect2 = new Rectangle(0,0,rect.Width,rect.Height);
				bitmap_g = Graphics.FromImage(bm);
				ControlPaint.DrawButton(bitmap_g,rect2,	state);
				g.DrawImage(bm,rect,rect2,GraphicsUnit.Pixel);
			}
			finally
			{
				if (bitmap_g != null) bitmap_g.Dispose();
				if (bm != null) bm.Dispose();
			}
		}
		/// <summary>
		/// Draws border into Graphics object.
		/// </summary>
		/// <param name="g">Graphics object.</param>
		/// <param name="rect">Rectangle coordinates.</param>
		/// <param name="color">Border color.</param>
		/// <param name="dashStyle">DashStyle of the border.</param>
		private void DrawBorderFromImage(Graphics g,System.Drawing.Rectangle rect, System.Drawing.Color color, ButtonBorderStyle dashStyle)
		{
			if (useVisualStyle)
			{
				ControlPaint.DrawBorder(g, rect, color, dashStyle);
				return;
			}
			Bitmap bm = null;
			Graphics bitmap_g = null;
			try
			{

				bm = new Bitmap (rect.Width,rect.Height);
				System.Drawing.Rectangle rect2 = new Rectangle(0,0,rect.Width,rect.Height);
				bitmap_g = Graphics.FromImage(bm);
				ControlPaint.DrawBorder(bitmap_g,rect2, color, dashStyle);
				g.DrawImage(bm,rect,rect2,GraphicsUnit.Pixel);
			}
			finally
			{
				if (bitmap_g != null) bitmap_g.Dispose();
				if (bm != null) bm.Dispose();
			}
		}
		/// <summary>
		/// Draws scroll button into Graphics object.
		/// </summary>
		/// <param name="g">Graphics object.</param>
		/// <param name="rect">Rectangle coordinates.</param>
		/// <param name="scrollButton">ScrollButton enum value.</param>
		/// <param name="state">ButtonState enum value.</param>
		private void DrawScrollButtonFromImage(Graphics g,System.Drawing.Rectangle rect, ScrollButton scrollButton, ButtonState state)
		{
			if (useVisualStyle)
			{
				ControlPaint.DrawScrollButton(g, rect, scrollButton, state);
				return;
			}

			Bitmap bm = null;
			Graphics bitmap_g = null;
			try
			{

				bm = new Bitmap (rect.Width,rect.Height);
				System.Drawing.Rectangle rect2 = new Rectangle(0,0,rect.Width,rect.Height);
				bitmap_g = Graphics.FromImage(bm);
				ControlPaint.DrawScrollButton(bitmap_g,rect2, scrollButton, state);
				g.DrawImage(bm,rect,rect2,GraphicsUnit.Pixel);
			}
			finally
			{
				if (bitmap_g != null) bitmap_g.Dispose();
				if (bm != null) bm.Dispose();
			}
		}
        /// <summary>
        /// Checks if current flag is presented in the individual buttons flag.
        /// </summary>
        /// <param name="b">Checking buttons flag.</param>
        /// <returns>True if the flag is presented in the individual buttons flag, false overwise..</returns>
		bool Check(AxisScrollBarButtonFlags b)
		{
			return (this.axisScrollBarButtons & b) > 0;
		}
		/// <summary>
		/// Set scroll bar and buttons rectangles.
		/// </summary>
		/// <param name="rect">Rectangle rcScroll.</param>
		internal void LayoutParts(System.Drawing.Rectangle rect)
		{
			rcScroll = rect;
			// The scale button comes first at the top or left. The scroll buttons are width x
			// width squares, and the track takes whatever length is left.
			if (Check(AxisScrollBarButtonFlags.ScaleButton))
			{
				rcScaleButton.Width = width;
				rcScaleButton.Height = width;
			}
			else rcScaleButton = System.Drawing.Rectangle.Empty;
			if (Check(AxisScrollBarButtonFlags.ScrollButtons))
			{
				rcDownRight.Width = width;
				rcDownRight.Height= width;
				rcUpLeft.Width = width;
				rcUpLeft.Height= width;
			}
			else
			{
				rcUpLeft = System.Drawing.Rectangle.Empty;
				rcDownRight = System.Drawing.Rectangle.Empty;
			}
			if (vertical)
			{
				if (Check(AxisScrollBarButtonFlags.ScaleButton))
				{
					rcScaleButton.X = rect.Left;
					rcScaleButton.Y = rect.Top;
				}
				if (Check(AxisScrollBarButtonFlags.ScrollButtons))
				{
					rcUpLeft.X = rect.Left;
					// On a vertical bar the decrement button is at the bottom and the increment
					// button is at the top, below the scale button if there is one.
					rcUpLeft.Y = rect.Bottom - width;
					rcDownRight.X = rect.Left;
					if (Check(AxisScrollBarButtonFlags.ScaleButton))
						rcDownRight.Y = rcScaleButton.Bottom;
					else rcDownRight.Y = rect.Top;
				}
				rcTrack.X = rect.X;
				rcTrack.Width = width;
				// The track starts after rcUpLeft and rcScaleButton heights. Because those sizes
				// are equal squares, this lands just below the top button or buttons.
				rcTrack.Y = rect.Y + rcUpLeft.Height + rcScaleButton.Height;
				rcTrack.Height = rect.Height - (rcScaleButton.Height + rcUpLeft.Height + rcDownRight.Height);
			}
			else
			{
				if (Check(AxisScrollBarButtonFlags.ScaleButton))
				{
					rcScaleButton.X = rect.Left;
					rcScaleButton.Y = rect.Top;
				}
				if (Check(axisScrollBarButtons & AxisScrollBarButtonFlags.ScrollButtons))
				{
					if (Check(AxisScrollBarButtonFlags.ScaleButton))
						rcUpLeft.X = rcScaleButton.Right;
					else rcUpLeft.X = rect.Left;
					rcUpLeft.Y = rect.Top;
					rcDownRight.X = rect.Right - width;
					rcDownRight.Y = rect.Top;
				}
				rcTrack.X = rect.X + rcUpLeft.Width + rcScaleButton.Width;
				rcTrack.Width = rect.Width - (rcScaleButton.Width + rcUpLeft.Width + rcDownRight.Width);
				rcTrack.Y = rect.Y;
				rcTrack.Height = width;
			}
		}


		/// <summary>
		/// Drawing scroll bar into Graphics object.
		/// </summary>
		/// <param name="g">Graphics object.</param>
		internal void Paint(Graphics g)
		{
			// A bar of one pixel or less has nothing to draw. This also avoids zero-sized bitmaps
			// in the image paths.
			if (rcScroll.Width <= 1 || rcScroll.Height <= 1)return;

			System.Windows.Forms.MouseButtons mb = System.Windows.Forms.MouseButtons.None;
			ScrollHitPart pt = ScrollHitPart.None;
			if (!chart.m_isWeb)
			{
				System.Drawing.Point p = Control.MousePosition;
				p = chart.PointToClient(p);
				mb = Control.MouseButtons;
				pt = HitTest(p.X, p.Y);
			}
			InternalCheckVisualStyles();
 			// When the Graphics DPI differs from the desktop DPI, buttons are rendered into a
 			// bitmap first, and themed drawing is turned off.
 			useVisualStyle = UsesScrollBarDefaultVisualStyle(g);
			if (!useVisualStyle)
				this.xpStyles = false;
			if (this.xpStyles)
			{
				chart.EditorHelper.DrawTrack(g, rcTrack, vertical ? Orientation.Vertical : Orientation.Horizontal, ScrollButtonStyle.Normal, true);
			}
			else if (this.UsesVisualStyles)
				g.FillRectangle(SystemBrushes.ControlDark, rcTrack);
			else
			{
				g.FillRectangle (SystemBrushes.ScrollBar , this.rcTrack);
				DrawBorderFromImage(g,rcTrack,SystemColors.ControlDark ,ButtonBorderStyle.Solid);
			}

			DrawScaleButton(g, pt, mb);
			DrawUpLeftButton(g, pt, mb);
			DrawDownRightButton(g, pt, mb);
			if (vertical)
			{
				rcHandle.X = rcTrack.X;
				rcHandle.Width = rcTrack.Width;
				double height = this.scale*rcTrack.Height;
				double scale = this.scale;
				if (height < MinThumbSize)
				{
					// When the proportional thumb would be under MinThumbSize pixels it is
					// widened, and the local scale is enlarged in proportion so the thumb's travel
					// shrinks by the same amount. Example: track 200, scale 0.02 gives 4 px, so
					// scale becomes 10/4*0.02 = 0.05 and the thumb moves over (1-0.05)*200 = 190
					// px.
					scale = MinThumbSize/height*this.scale;
					height = MinThumbSize;
				}
				rcHandle.Height = (int)System.Math.Round(height);
				// With a reversed axis, position 0 puts the vertical thumb at the top of the
				// track; otherwise position 0 sits at the bottom, so the offset is subtracted from
				// the bottom edge.
				if (axis.Reversed)
					rcHandle.Y = rcTrack.Top + (int)System.Math.Round((1-scale)*position*(double)rcTrack.Height);
				else 
					rcHandle.Y = rcTrack.Bottom - rcHandle.Height - (int)System.Math.Round((1-scale)*position*(double)rcTrack.Height);				
			}
			else
			{
				double width = this.scale*rcTrack.Width;
				double scale = this.scale;
				if (width < MinThumbSize)
				{
					// Same thumb minimum as the vertical case. Example: track 300, scale 0.01
					// gives 3 px, so scale becomes 10/3*0.01 ≈ 0.033 and the thumb is 10 px wide.
					scale = MinThumbSize/width*this.scale;
					width = MinThumbSize;
				}
				rcHandle.Width = (int)System.Math.Round(width);
				// With a reversed axis, position 0 puts the horizontal thumb at the right edge of
				// the track instead of the left.
				if (axis.Reversed)
					rcHandle.X = rcTrack.Right - (int)System.Math.Round((1-scale)*position*(double)rcTrack.Width) - rcHandle.Width;
				else 
					rcHandle.X = rcTrack.X + (int)System.Math.Round((1-scale)*position*(double)rcTrack.Width);
				rcHandle.Y = rcTrack.Y;
				rcHandle.Height = rcTrack.Height;
			}
			DrawScrollButton(g, pt, mb);
		}
		/// <summary>
		/// Detects scroller while movement or click.
		/// </summary>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <returns></returns>
		internal ScrollHitPart HitTest(int x, int y)
		{
			if (this.rcUpLeft.Contains(x,y)) return ScrollHitPart.Decrement;
			if (this.rcDownRight.Contains(x,y)) return ScrollHitPart.Increment;
			if (this.rcHandle.Contains(x,y)) return ScrollHitPart.Thumb;
			// Buttons and the thumb are tested before the track, so a click on them never counts
			// as a page click.
			if (this.rcScaleButton.Contains(x,y))return ScrollHitPart.Scale;
			if (this.rcTrack.Contains(x,y))
			{
				if (vertical)
				{
					// Above the thumb's bottom edge on a vertical bar is PageDecrement in screen
					// terms. GetPageValueDelta accounts for that with its vertical sign flip.
					if (y < this.rcHandle.Bottom) return ScrollHitPart.PageDecrement;
					return ScrollHitPart.PageIncrement;
				}
				if (x < this.rcHandle.Left) return ScrollHitPart.PageDecrement;
				return ScrollHitPart.PageIncrement;
			}
			return ScrollHitPart.None;
		}
		#endregion

		#region ** Mouse and Keyboard Handling
		private void MouseMoveHandler(System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button == System.Windows.Forms.MouseButtons.None)
			{
				if (this.UsesVisualStyles || this.xpStyles)
				{
					ScrollHitPart pt = HitTest(e.X, e.Y);
					ScrollPart geb = ScrollPart.None;
					switch (pt)
					{
						case ScrollHitPart.Increment:
							geb = ScrollPart.Increment;
							break;
						case ScrollHitPart.Decrement:
							geb = ScrollPart.Decrement;
							break;
						case ScrollHitPart.Scale:
							geb = ScrollPart.Scale2;
							break;
						case ScrollHitPart.Thumb:
							geb = ScrollPart.Thumb;
							break;
					}
					// Only the part that was hot before and the part that is hot now are
					// repainted, directly on a temporary Graphics, to avoid invalidating the
					// chart.
					if (geb != hotPart)
					{
						Graphics g = chart.CreateGraphics();
						DrawButton(g, geb, pt, e.Button);
						DrawButton(g, this.hotPart, pt, e.Button);
						g.Dispose();
						this.hotPart = geb;
					}
				}
			} 
			else if (!pointPosition.IsEmpty && e.Button == System.Windows.Forms.MouseButtons.Left)
			{
				// For a vertical bar, moving up (smaller y) increases the value, so the
				// subtraction is the other way round from horizontal.
				double delta = vertical?(double)(pointPosition.Y-e.Y)/this.rcTrack.Height:(double)(e.X-pointPosition.X)/this.rcTrack.Width;
				if (delta != 0)
				{
					// A pixel drag is turned into position units: a fraction of the track times
					// 1/(1-scale), because the thumb only travels over (1-scale) of the track.
					// Example: scale 0.5, a drag of 10% of the track gives +0.2.
					double test = 1/(1-this.scale);
					double deltaValue = delta * test;
					deltaValue = this.axis.Reversed ? -deltaValue : deltaValue;
					Value = DoScroll(deltaValue, ScrollHitPart.Thumb, false);
					// The anchor is moved after each applied step so the next move adds only the
					// new distance.
					pointPosition.X = e.X;
					pointPosition.Y = e.Y;
				}
			}
		}

		bool InAxisScrollAllowed()
		{
			if (this.chart != null)
			{
				if (this.chart.ChartGroups.Group0.ChartData.SeriesList.Count > 0 || 
					this.chart.ChartGroups.Group1.ChartData.SeriesList.Count > 0) return false;
			}
			return true;
		}
		private void MouseDownUpHandler(System.Windows.Forms.MouseEventArgs e, bool isUp)
		{

			// Despite its name, a true result means the chart has series in either group, and
			// mouse input on the bar is then ignored.
			if (InAxisScrollAllowed()) return;
			ScrollHitPart pt = HitTest(e.X, e.Y);
			if (!isUp && pt == ScrollHitPart.Thumb)
				pointPosition = new System.Drawing.Point(e.X, e.Y);
			else 
				pointPosition = System.Drawing.Point.Empty;
			Graphics g = chart.CreateGraphics();
			if (isUp)
			{
				DrawScaleButton(g, pt, MouseButtons.None);
				DrawUpLeftButton(g, pt, MouseButtons.None);
				DrawDownRightButton(g, pt, MouseButtons.None);
			}
			else
			{
				DrawScaleButton(g, pt, e.Button);
				DrawUpLeftButton(g, pt, e.Button);
				DrawDownRightButton(g, pt, e.Button);
			}
			g.Dispose();
			if (!isUp && e.Button == System.Windows.Forms.MouseButtons.Left)
			{
				// Only scroll parts start the auto-repeat timer. The thumb, the scale button and
				// empty space return false.
				if (DoScroll(pt))
				{
					this.scrollerRepeatClick = pt;
					RepeatTimer.Start();
				}
				else this.scrollerRepeatClick = ScrollHitPart.None;
			}
		}

		void OnMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (!this.IsScrollEnabled) return;
			MouseDownUpHandler(e, false);
		}

		void OnMouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (!this.IsScrollEnabled) return;
			MouseDownUpHandler(e, true);
		}

		void OnMouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (!this.IsScrollEnabled) return;
			MouseMoveHandler(e);
		}

		void OnClick(object sender, System.EventArgs e)
		{
			System.Drawing.Point p = Control.MousePosition;
			p = chart.PointToClient(p);
			ScrollHitPart pt = HitTest(p.X, p.Y);
			if (pt == ScrollHitPart.Scale)
			{
				ContextMenuStrip cms = this.actualScaleMenu;
				if (cms != null)
				{
					p = vertical?new System.Drawing.Point(rcScaleButton.Right,rcScaleButton.Top):
						new System.Drawing.Point(rcScaleButton.Left,rcScaleButton.Bottom);
					cms.Show(chart, p);
				}
			}
		}

		void OnKeyDown(object sender, KeyEventArgs e)
		{
			// Arrow keys change Value directly by step and bypass the AxisScroll events. Only the
			// keys that match the orientation are handled.
			if ((keys & ScrollKeyFlags.Cursor)>0)
				switch(e.KeyCode)
				{
					case Keys.Up:
						if (vertical) 
						{
							// Up raises the value on a vertical bar unless the axis is reversed,
							// matching the thumb moving upward.
							this.Value += this.axis.Reversed? -this.step : step;
							e.Handled = true;
						}
							break;
					case Keys.Down:
						if (vertical) 
						{
							this.Value -= this.axis.Reversed? -this.step : step;
							e.Handled = true;
						}
						break;
					case Keys.Left:
						if (!vertical)
						{
							this.Value -= this.axis.Reversed? -this.step : step;
							e.Handled = true;
						}
						break;
					case Keys.Right:
						if (!vertical) 
						{
							this.Value += this.axis.Reversed? -this.step : step;
							e.Handled = true;
						}
						break;
				}
		}
		#endregion

		#region ** event handlers
		void ScaleMenuItemClick(object sender, System.EventArgs e)
		{
			ToolStripItem menuItem = sender as ToolStripItem;
			if (menuItem != null)
			{
				// Items are matched by index, so this relies on actualMenu having been built from
				// scaleMenuItems in the same order.
				int i = this.actualMenu.Items.IndexOf(menuItem);
				if (i >= 0 && i < scaleMenuItems.Count)
				{
					if (this.scaleMenuItems[i].Scale > 0 && this.scaleMenuItems[i].Scale <= 1)
						Scale = this.scaleMenuItems[i].Scale;
					if (this.scaleMenuItems[i].Value >= 0 && this.scaleMenuItems[i].Value <= 1)
						Value = this.scaleMenuItems[i].Value;
				}
			}
		}
		#endregion

		#region ** serialization support
		/// <summary>
		/// This must list the same fields and defaults as Reset, so that a freshly reset bar
		/// reports itself as default.
		/// </summary>
		internal bool IsDefault()
		{
			return !visible && alignment == StringAlignment.Center && 
				axisScrollBarButtons == AxisScrollBarButtonFlags.ScaleAndScrollButtons &&
				position == 0 && keys == ScrollKeyFlags.None &&
				maxSize == 0 && minSize == 0 && scale == 1 && step == 0.1 &&
				!anchored && width == 15 && appearance == ScrollBarAppearanceEnum.Normal &&
				!ShouldSerializeScaleMenuItems();
		}
		internal void Reset()
		{
			visible = false;
			alignment = StringAlignment.Center;
			axisScrollBarButtons = AxisScrollBarButtonFlags.ScaleAndScrollButtons;
			position = 0;
			keys = ScrollKeyFlags.None;
			maxSize = 0;
			minSize = 0;
			scale = 1;
			step = 0.1;
			width = 15;
			appearance = ScrollBarAppearanceEnum.Normal;
			scaleMenuItems = null;
			isEmptyScales = false;
			anchored = false;
		}
		#endregion

		#region ** inner classes
		/// <summary>
		/// ScaleMenuItem for ScaleMenuItems.
		/// </summary>
		public class ScaleMenuItem : ICloneable
		{
			private double scale;
			object ICloneable.Clone()
			{
				ScaleMenuItem result = new ScaleMenuItem();
				result.scale = scale;
				result.text = text;
				result.value = value;
				return result;
			}
			/// <summary>
			/// -1 means "leave the position unchanged". ScaleMenuItemClick only applies values in
			/// [0,1].
			/// </summary>
			private double value = -1;
			private string text = string.Empty;
			/// <summary>
			/// Creates new instance of the ScaleMenuItem class.
			/// </summary>
			public ScaleMenuItem()
			{
			}
			/// <summary>
			/// Creates new instance of the ScaleMenuItem class with the given scale and text.
			/// </summary>
			/// <param name="scale">Specifies Scale property value.</param>
			/// <param name="text">Specifies Text property value.</param>
			public ScaleMenuItem(double scale, string text)
			{
				this.scale = scale;
				this.text = text;
			}
			/// <summary>
			/// Gets or sets the scale that corresponds to the menu item.
			/// </summary>
			[DefaultValue(0)]
			[XmlAttribute]
			[LocalizedDescription("Gets or sets the scale that corresponds to the menu item.")]
			public double Scale
			{
				get
				{
					return scale;
				}
				set
				{
					scale = value;
				}
			}
			/// <summary>
			/// Gets or sets the text of menu item.
			/// </summary>
			[DefaultValue("")]
			[XmlAttribute]
			[LocalizedDescription("Gets or sets the text of menu item.")]
			public string Text
			{
				get
				{
					return text;
				}
				set
				{
					text = value;
				}
			}
			/// <summary>
			/// Gets or sets the value that corresponds to the menu item.
			/// </summary>
			[DefaultValue(-1d)]
			[XmlAttribute]
			[LocalizedDescription("Gets or sets the value that corresponds to the menu item.")]
			public double Value
			{
				get
				{
					return this.value;
				}
				set
				{
					this.value = value;
				}
			}
			/// <summary>
			/// String representation of the object.
			/// </summary>
			/// <returns>String representation of the object.</returns>
			public override string ToString()
			{
				if (this.text != null && this.text.Length > 0)
					return this.text;
				return "ScaleMenuItem";
			}
		}
		/// <summary>
		/// ScaleMenuItems collection for AxisLabels.
		/// </summary>
		[Editor(typeof(ScaleMenuItemCollectionEditor), typeof(UITypeEditor))]
		public class ScaleMenuItemCollection : CollectionBase
		{
			/// <summary>
			/// Creates new instance of the ScaleMenuItemCollection class with the default (empty) settings.
			/// </summary>
			public ScaleMenuItemCollection()
			{
			}
			/// <summary>
			/// Returns true if the collection is filled by default scale menu items.
			/// </summary>
			internal bool IsDefaultSet
			{
				get
				{
					// Matches only the exact four entries created by AddDefaultItems, in order and
					// with Value -1.
					if (this.Count != 4) return false;
					if (this[0].Scale != 1 || this[0].Value != -1 || this[0].Text != "1:1") return false;
					if (this[1].Scale != 0.5 || this[1].Value != -1 || this[1].Text != "1:2") return false;
					if (this[2].Scale != 0.2 || this[2].Value != -1 || this[2].Text != "1:5") return false;
					if (this[3].Scale != 0.1 || this[3].Value != -1 || this[3].Text != "1:10") return false;
					return true;
				}
			}
			/// <summary>
			/// Fills scale menu items with the ration default values.
			/// </summary>
			internal void AddDefaultItems()
			{
				this.Add(1, "1:1");
				this.Add(0.5, "1:2");
				this.Add(0.2, "1:5");
				this.Add(0.1, "1:10");
			}
			/// <summary>
			/// Gets the ScaleMenuItem using the index.
			/// </summary>
			public ScaleMenuItem this[int i] 
			{
				get 
				{
					return ((ScaleMenuItem)(List[i])); 
				}
			}
			/// <summary>
			/// Adds a new item to the collection.
			/// </summary>
			/// <param name="scale">ScaleMenuItem scale.</param>
			/// <param name="text">ScaleMenuItem text.</param>
			/// <returns>An index of the added item.</returns>
			public int Add(double scale, string text)
			{
				return List.Add(new ScaleMenuItem(scale, text));
			}
			/// <summary>
			/// Adds a new item to the collection.
			/// </summary>
			/// <param name="smi">ScaleMenuItem object to add.</param>
			/// <returns>An index of the added item.</returns>
			public int Add(ScaleMenuItem smi)
			{
				return List.Add(smi);
			}
			/// <summary>
			/// Inserts a new item to the collection.
			/// </summary>
			/// <param name="index">Index of the item.</param>
			/// <param name="smi">ScaleMenuItem object to insert.</param>
			public void Insert(int index, ScaleMenuItem smi)
			{
				List.Insert(index, smi);
			}
			/// <summary>
			/// Removes the specified item from the collection.
			/// </summary>
			/// <param name="smi">ScaleMenuItem object to remove.</param>
			public void Remove(ScaleMenuItem smi)
			{
				List.Remove(smi);
			}
			/// <summary>
			/// Finds whether the item exist in collection.
			/// </summary>
			/// <param name="smi">ScaleMenuItem to search for.</param>
			/// <returns>true if the object exists in the collection, false overwise.</returns>
			public bool Contains(ScaleMenuItem smi)
			{
				return List.Contains(smi);
			}
			/// <summary>
			/// Copies the collections to the ScaleMenuItem array.
			/// </summary>
			/// <param name="array">ScaleMenuItem array.</param>
			/// <param name="index">Array index.</param>
			public void CopyTo(ScaleMenuItem[] array, int index)
			{
				List.CopyTo(array,index);
			}
			/// <summary>
			/// Finds index of the given element.
			/// </summary>
			/// <param name="smi">ScaleMenuItem to lookup for.</param>
			/// <returns>The index of ScaleMenuItem.</returns>
			public int IndexOf(ScaleMenuItem smi)
			{
				return List.IndexOf(smi);
			}
		}
		#endregion

		#region ** Localizable texts
		private System.Windows.Forms.ContextMenuStrip actualMenu;
		#endregion

		#region ** UsesScrollBarDefaultVisualStyle
		private static int _dpiX;
		private static int _dpiY;
		/// <summary>
		/// The desktop DPI is read once per process and cached in static fields, so later DPI
		/// changes are not picked up.
		/// </summary>
		private static bool vStylesCoordInited;

		private static bool UsesScrollBarDefaultVisualStyle(Graphics g)
		{
			if (!vStylesCoordInited)
			{
				InitVisualStyleCoordinates();
				vStylesCoordInited = true;
			}

			// If the desktop DPI could not be read, direct drawing is kept.
			if ( _dpiX == 0 || _dpiY == 0)
			{
				// old behavior
				return true;
			}

			return g.DpiX == _dpiX && g.DpiY == _dpiY;
		}

		private static void InitVisualStyleCoordinates()
		{
			Graphics desktop_g = null;
			try
			{

				desktop_g = Graphics.FromHwnd(IntPtr.Zero);
				IntPtr hdc = desktop_g.GetHdc();
				_dpiX = GetDeviceCaps( hdc, LOGPIXELSX);
				_dpiY = GetDeviceCaps( hdc, LOGPIXELSY);
				desktop_g.ReleaseHdc(hdc);
				return;
			}
			catch{}
			finally
			{
				if (desktop_g != null) desktop_g.Dispose();
			}
		}
		#endregion
	}
}
