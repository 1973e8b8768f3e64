/*
 * Models rectangular 2D chart elements and the border settings of chart styles. A baseChartRect
 * keeps a default location and size plus the live bounds. Property setters and style change events
 * run NotifyChanges, which climbs the owner chain to the baseChart and recomputes the live bounds
 * through AutoPosition, GetContentPosition and GetContentSize; it then raises RectChanged and
 * invalidates the owner. Placement follows the compass side, and margins are a percentage of the
 * owner's smaller side, capped in pixels. baseChartBorder reads and writes a Border2 attribute on
 * its style's node, keeps thickness and radii within limits and reports each change through that
 * node.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Xml.Serialization;
using C1.Win.C1Chart3DBase;

namespace C1.Win.C1Chart3DBase
{
	/// <summary>
	/// baseChartRect represents the base class for 2D chart objects.
	/// </summary>
	[TypeConverter(typeof(c1ChartTypeConverter))]
	public class baseChartRect : iChartRect
	{
		/// <summary>
		/// Visibility of the chart object.
		/// </summary>
		protected internal bool m_visible = false;
		/// <summary>
		/// Style of the chart object.
		/// </summary>
		protected internal baseChartStyle m_ChartStyle;
		/// <summary>
		/// Text of the chart object (null for axes).
		/// </summary>
		protected internal string m_text = "";
		/// <summary>
		/// Location of the chart object (set by chart panels).
		/// </summary>
		protected internal Point m_location = new Point(-1, -1);
		/// <summary>
		/// Default location of the chart object (in Form coordinates).
		/// </summary>
		protected internal Point m_locationDefault = new Point(-1, -1);
		/// <summary>
		/// Size of the chart object (set by chart panels).
		/// </summary>
		protected internal Size m_size = new Size(-1, -1);
		/// <summary>
		/// Default size of the chart object.
		/// </summary>
		protected internal Size m_sizeDefault = new Size(-1, -1);
		/// <summary>
		/// Owner of the chart object.
		/// </summary>
		protected internal iChartRect m_owner = null;
		/// <summary>
		/// Compass value of the chart object.
		/// </summary>
		protected internal CompassEnum m_compass = CompassEnum.North;
		/// <summary>
		/// The value of margin from an edge (in pixels).
		/// </summary>
		protected internal int m_rectMargin = 25;
		/// <summary>
		/// The value of margin from an edge (in percent).
		/// </summary>
		protected internal int m_rectMarginPercent = 5;
		/// <summary>
		/// Ignores changes.
		/// </summary>
		protected internal bool m_ignoreChanges = false;
		/// <summary>
		/// Value that HitTest returns when a point falls inside a visible element; zero is the
		/// no-hit result.
		/// </summary>
		internal int HitIndex = 0;

		/// <summary>
		/// Copies text, default placement, visibility, compass, margins and tooltip from r without
		/// raising notifications. The live m_location and m_size, the style and the owner are not
		/// copied, and a null r is ignored.
		/// </summary>
		internal void CopyFrom(baseChartRect r)
		{
			if(r == null)
				return;
			this.m_text = r.Text;
			this.m_locationDefault = r.m_locationDefault;
			this.m_sizeDefault = r.m_sizeDefault;
			this.m_visible = r.m_visible;
			this.m_compass = r.m_compass;
			this.MarginInfo.CopyFrom(r.MarginInfo);
			this.TooltipValue = r.TooltipValue;
		}

		// Margins
		protected internal bool m_sizeWithBorders = true;

		/// <summary>
		/// Extra per-side padding that ApplyMargins merges into the computed margin; every
		/// constructor sets its owner to this element.
		/// </summary>
		internal ChartPadding MarginInfo = new ChartPadding();



		
		// Size used instead of the owner's size when computing margins
		internal Size OverrideSize = Size.Empty;

		

		#region ITooltipObject Members - start
		[DefaultValue("")]
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public string TooltipText
		{
			get {return this.TooltipValue;}
			set {this.TooltipValue = value;}
		}
		internal string TooltipValue = "";
		#endregion - ITooltipObject Members - end



		#region Public 2d Definitions - start
		internal baseChartRect()
		    :base()
		{
			MarginInfo.SetOwner(this);
		}


		internal baseChartRect(iChartRect owner)
		{
			MarginInfo.SetOwner(this);
			m_owner = owner;
		}

		internal void SetOwner(iChartRect owner)
		{
			m_owner = owner;
		}

		internal int ScaleValue(int value, int divisor)
		{
			return NumericHelpers.Divide(value, divisor);
		}

		internal int ScaleInt(int value)
		{
			return NumericHelpers.ShiftRightOne(value);
		}

		internal int ScaleSingle(float value)
		{
			return NumericHelpers.FloatToInt(value);
		}

		internal int ScaleDouble(double value)
		{
			return NumericHelpers.DoubleToInt(value);
		}

		internal RectangleF ToRectangleF(Rectangle rect)
		{
			return new RectangleF((float)rect.X, (float)rect.Y, (float)rect.Width, (float)rect.Height);
		}

		internal PointF ToPointF(Point point)
		{
			return new PointF((float)point.X, (float)point.Y);
		}

		/// <summary>
		/// While this is not Size.Empty, GetContentSize and GetContentPosition compute margins from
		/// it instead of from the owner's size.
		/// </summary>
		internal void SetOverrideSize(Size size)
		{
			this.OverrideSize = size;
		}

		internal void ClearOverrideSize()
		{
			this.OverrideSize = Size.Empty;
		}

		/// <summary>
		/// Initializes a new instance of the baseChartRect class.
		/// </summary>
		/// <param name="c1Style">Style of a newly created object.</param>
		/// <param name="owner">Owner of a newly created object.</param>
		public baseChartRect(baseChartStyle c1Style, iChartRect owner)
		{
			// Subscribing to the style's change event makes every later style change run
			// OnStyleChanged and so NotifyChanges. A null style leaves the element unsubscribed,
			// and Visible then reports it as hidden.
			m_owner = owner;
			m_ChartStyle = c1Style;
			if(m_ChartStyle != null)
				m_ChartStyle.ChartStyleChanged += new StyleChangedHandler(this.OnStyleChanged);
			MarginInfo.SetOwner(this);
		}
		#endregion - Public 2d Definitions - end


		#region Chart Style - start
		/// <summary>
		/// Unsubscribes from the previous style before subscribing to the new one, so only the
		/// attached style drives NotifyChanges. Removing with a new delegate instance works because
		/// delegates compare by target and method. style must not be null, and no notification is
		/// raised here.
		/// </summary>
		internal virtual void AttachStyle(baseChartStyle style)
		{
			if(m_ChartStyle != null)
			{
				m_ChartStyle.ChartStyleChanged -= new StyleChangedHandler(this.OnStyleChanged);
				m_ChartStyle = null;
			}
			m_ChartStyle = style;
			m_ChartStyle.ChartStyleChanged += new StyleChangedHandler(this.OnStyleChanged);
		}

		/// <summary>
		/// Copies the given style's node into this element's own style while keeping this style's
		/// name; m_ChartStyle must already be attached.
		/// </summary>
		internal virtual void ApplyStyleSettings(baseChartStyle style)
		{
			m_ChartStyle.SetStyleNodeKeepName(style.GetStyleNode());
		}
		#endregion - Chart Style - end


		#region Public Overrides - start
		public event baseChartRectEventHandler RectChanged;

		/// <summary>
		/// Raises the RectChanged event.
		/// </summary>
		/// <param name="e">Event arguments.</param>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void OnRectChanged(baseChartRectEventArgs e)
		{
			// While m_ignoreChanges is set nothing is raised. Otherwise subscribers are told
			// first, then a baseChart owner is marked dirty and the owner is repainted.
			if(!m_ignoreChanges)
			{
				if(RectChanged != null)
					RectChanged(this, e);
				if(m_owner != null)
				{
					baseChart chart = m_owner as baseChart;
					if (chart != null)
						chart.IsDirty = true;
					m_owner.Invalidate();
				}
			}
		}

		/// <summary>
		/// Notifies all subscribers of a change.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void NotifyChanges()
		{
			// The live bounds are recomputed from the defaults first, so RectChanged handlers see
			// the new location and size.
			if(!m_ignoreChanges)
			{
				AutoPositionOnControl();
				baseChartRectEventArgs e = new baseChartRectEventArgs(this);
				OnRectChanged(e);
			}
		}

		/// <summary>
		/// Reaches the baseChart by following the m_owner links of intermediate baseChartRect
		/// owners. It then repositions this element within the chart's location and size, using a
		/// Graphics created from the chart.
		/// </summary>
		private void AutoPositionOnControl()
		{
			iChartRect addon = m_owner;
			while (addon != null && !(addon is baseChart))
			{
				baseChartRect rect;
				if ((rect = addon as baseChartRect) != null)
					addon = rect.m_owner;
			}

			if (addon != null && m_ChartStyle != null)
			{
				baseChart chart = (baseChart)addon;
				// Positioning is skipped for web charts, for a chart that is neither initialized
				// nor sited, and while updateDepth is above zero.
				if (!chart.m_isWeb && (chart.isInitialized || chart.Site != null) && chart.updateDepth == 0)
				{
					Graphics g = null;
					try
					{
						// Any failure while creating the Graphics or positioning is swallowed,
						// which leaves the previous bounds; the finally block disposes the
						// Graphics either way.
						g = chart.CreateGraphics();
						if (g != null)
						{
							AutoPosition(g, new Rectangle(chart.Location, chart.Size));
						}
					}
					catch { }
					finally
					{
						if (g != null)
						{
							g.Dispose();
						}
					}
				}
			}
		}

		/// <summary>
		/// Performs a hit test and returns the hit index.
		/// </summary>
		internal virtual int HitTest(int x, int y)
		{
			// Uses the raw m_visible flag rather than Visible, so an element without a style can
			// still report a hit.
			int result = 0;
			if(m_visible)
			{
				if(Bounds.Contains(x, y))
					result = this.HitIndex;
			}
			return result;
		}

		/// <summary>
		/// Moving the left edge keeps the right edge fixed: with X 10 and width 100, setting 30
		/// gives X 30 and width 80, and the right edge stays at 110. None of the edge setters
		/// notify.
		/// </summary>
		internal int LeftEdge
		{
			get {return m_location.X;}
			set
			{
				int df = value - m_location.X;
				m_location.X += df;
				m_size.Width -= df;
			}
		}

		/// <summary>
		/// Moving the right edge changes only the width; X is kept.
		/// </summary>
		internal int RightEdge
		{
			get {return (m_location.X + m_size.Width);}
			set
			{
				int df = value - (m_location.X + m_size.Width);
				m_size.Width += df;
			}
		}

		/// <summary>
		/// The vertical counterpart of LeftEdge: the bottom edge stays fixed while Y and height
		/// change together.
		/// </summary>
		internal int TopEdge
		{
			get {return m_location.Y;}
			set
			{
				int df = value - m_location.Y;
				m_location.Y += df;
				m_size.Height -= df;
			}
		}

		internal int BottomEdge
		{
			get {return (m_location.Y + m_size.Height);}
			set
			{
				int df = value - (m_location.Y + m_size.Height);
				m_size.Height += df;
			}
		}

		internal int LocationX
		{
			get { return this.m_location.X; }
			set { this.m_location.X = value; }
		}

		internal int LocationY
		{
			get { return this.m_location.Y; }
			set { this.m_location.Y = value; }
		}

		internal int ElementWidth
		{
			get { return this.m_size.Width; }
			set { this.m_size.Width = value; }
		}

		internal int ElementHeight
		{
			get { return this.m_size.Height; }
			set { this.m_size.Height = value; }
		}

		/// <summary>
		/// Halves the width with a right shift, so width 101 at X 0 gives a centre of 50.
		/// </summary>
		internal int CenterX
		{
			get {return (m_location.X + (m_size.Width >> 1));}
		}

		internal int CenterY
		{
			get {return (m_location.Y + (m_size.Height >> 1));}
		}

		internal Rectangle Bounds
		{
			get {return new Rectangle(m_location, m_size);}
		}

		/// <summary>
		/// Bounds reduced to the style's innermost rectangle; needs an attached style.
		/// </summary>
		internal Rectangle InnerBounds
		{
			get {return m_ChartStyle.GetInnermostRect(Bounds);}
		}

		/// <summary>
		/// Takes m_rectMarginPercent percent of the smaller side, using integer division, and caps
		/// it at m_rectMargin pixels. With the defaults, 400x300 gives 5*300/100 = 15, while
		/// 800x600 gives 30, which is capped to 25.
		/// </summary>
		internal virtual int ComputeMargin(int width, int height)
		{
			int margin = m_rectMarginPercent;
			if(width > height)
			{
				margin *= height;
			}
			else
			{
				margin *= width;
			}
			margin /= 100;
			if(margin > m_rectMargin)
				margin = m_rectMargin;
			return margin;
		}
		#endregion - Public Overrides - end


		#region Properties(design-time) - start
		/// <summary>
		/// Specifies the compass value.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		[XmlAttribute()]
		public CompassEnum Compass
		{
			get {return m_compass;}
			set
			{
				// Notifies even when the value is unchanged.
				m_compass = value;
				NotifyChanges();
			}
		}

		/// <summary>
		/// Gets a size, which multiplied with sizes makes real component sizes.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public SizeF DrawFactor
		{
			// Taken from the owner; an element without an owner uses a scale of 1 in both
			// directions.
			get
			{
				if (m_owner != null)
				{
					return m_owner.DrawFactor;
				}
				return new SizeF(1f, 1f);
			}
		}
		#endregion - Properties(design-time) - end


		#region Derived IChartObject - start
		/// <summary>
		/// Specifies the object location.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[LocalizedDescription("Gets or sets the location of the element in chart control client coordinates.")]
		public Point Location
		{
			get {return m_location;}
			set
			{
				// Only the coordinates that differ are stored, and they go into m_locationDefault
				// rather than m_location. NotifyChanges then recomputes m_location through
				// AutoPosition.
				if(value.X != m_location.X)
					m_locationDefault.X = value.X;
				if(value.Y != m_location.Y)
					m_locationDefault.Y = value.Y;
				NotifyChanges();
			}
		}

		/// <summary>
		/// Specifies the object size, which must be greater than zero.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[LocalizedDescription("Gets or sets the size of the element in chart control client coordinates.")]
		public Size Size
		{
			get {return m_size;}
			set
			{
				// As with Location, only the differing dimensions go into m_sizeDefault.
				// GetContentPosition uses a non-negative default dimension directly and measures a
				// negative one.
				if(value.Width != m_size.Width)
					m_sizeDefault.Width = value.Width;
				if(value.Height != m_size.Height)
					m_sizeDefault.Height = value.Height;
				NotifyChanges();
			}
		}
		#endregion - Derived IChartObject - end


		#region Default Properties(design-time) - start
		/// <summary>
		/// Specifies the default object location.
		/// </summary>
		[DefaultValue(typeof(Point), "-1,-1")]
		[LocalizedDescription("Gets or sets the default location of the element in chart control client coordinates.")]
		[XmlAttribute()]
		public Point LocationDefault
		{
			get {return m_locationDefault;}
			set
			{
				// A negative coordinate makes GetContentPosition place the element by its compass
				// side. When both coordinates are non-negative they fix the position, shifted by
				// the chart's draw offset.
				m_locationDefault = value;
				NotifyChanges();
			}
		}

		/// <summary>
		/// Specifies the default object size, which must be greater than zero.
		/// </summary>
		[DefaultValue(typeof(Size), "-1,-1")]
		[LocalizedDescription("Gets or sets the default size of the element.")]
		[XmlAttribute()]
		public Size SizeDefault
		{
			get {return m_sizeDefault;}
			set
			{
				// GetContentPosition measures any negative dimension; GetContentSize measures when
				// either dimension is zero or below.
				m_sizeDefault = value;
				NotifyChanges();
			}
		}
		#endregion - Default Properties(design-time) - end


		#region Properties(design-time) - start
		/// <summary>
		/// Specifies the object text.
		/// </summary>
		[DefaultValue("")]
		[LocalizedDescription("Gets or sets the element text.")]
		[XmlAttribute()]
		public string Text
		{
			get {return m_text;}
			set
			{
				// Notifies only on an actual change, unlike Compass.
				if(m_text != value)
				{
					m_text = value;
					NotifyChanges();
				}
			}
		}
		#endregion - Properties(design-time) - end

		internal baseChartStyle Style2
		{
			get {return m_ChartStyle;}
		}

		#region Properties(design-time) - start
		/// <summary>
		/// Specifies the object visibility.
		/// </summary>
		[DefaultValue(false)]
		[LocalizedDescription("Gets or sets the element visibility.")]
		[XmlAttribute()]
		public bool Visible
		{
			// An element without a style is reported as hidden even when m_visible is true.
			get {return ((m_visible) && (m_ChartStyle != null));}
			set
			{
				if(m_visible != value)
				{
					m_visible = value;
					NotifyChanges();
				}
			}
		}
		#endregion - Properties(design-time) - end

		internal ChartPadding Margins
		{
			get { return this.MarginInfo; }
			set
			{
				// Replaces the padding object that ApplyMargins merges, then repositions the
				// element.
				this.MarginInfo = value;
				NotifyChanges();
			}
		}

		#region Private Methods - start
		/// <summary>
		/// Maps the style's text alignment to a side. Center horizontal alignment gives North or
		/// South from the vertical alignment. Near and Far with Center vertical alignment give West
		/// and East. With Top or Bottom they give North or South, unless the text is rotated 90 or
		/// 270 degrees, which turns them into West or East. A Default horizontal alignment is first
		/// resolved from the text, and an unmatched case leaves North.
		/// </summary>
		protected virtual CompassEnum GetTextCompass()
		{
			CompassEnum compass = CompassEnum.North;
			C1.Util.Styles.AlignHorzEnum align = m_ChartStyle.TextHorizontalAlignment;
			C1.Util.Styles.AlignVertEnum valign = m_ChartStyle.TextVerticalAlignment;
			C1.Util.Styles.RotationEnum r = m_ChartStyle.TextRotation;

			if (align == C1.Util.Styles.AlignHorzEnum.Default)
				align = m_ChartStyle.ParseHorzAlign(this.Text);

			bool rotate = (r == C1.Util.Styles.RotationEnum.Rotate90 || r == C1.Util.Styles.RotationEnum.Rotate270);

			switch(align)
			{
				case C1.Util.Styles.AlignHorzEnum.Near:
					switch(valign)
					{
						case C1.Util.Styles.AlignVertEnum.Top:
							if (rotate)
								compass = CompassEnum.West;
							else
								compass = CompassEnum.North;
							break;
						case C1.Util.Styles.AlignVertEnum.Center:
							compass = CompassEnum.West;
							break;
						case C1.Util.Styles.AlignVertEnum.Bottom:
							if (rotate)
								compass = CompassEnum.West;
							else
								compass = CompassEnum.South;
							break;
					}
					break;
				case C1.Util.Styles.AlignHorzEnum.Center:
					switch(valign)
					{
						case C1.Util.Styles.AlignVertEnum.Top:
							compass = CompassEnum.North;
							break;
						case C1.Util.Styles.AlignVertEnum.Center:
							// Center-Center has no side, so it throws instead of choosing one.
							throw new Exception(Localizer.GetString("Cannot return CompassEnum value for Center-Center"));
						case C1.Util.Styles.AlignVertEnum.Bottom:
							compass = CompassEnum.South;
							break;
					}
					break;
				case C1.Util.Styles.AlignHorzEnum.Far:
					switch(valign)
					{
						case C1.Util.Styles.AlignVertEnum.Top:
							if (rotate)
								compass = CompassEnum.East;
							else
								compass = CompassEnum.North;
							break;
						case C1.Util.Styles.AlignVertEnum.Center:
							compass = CompassEnum.East;
							break;
						case C1.Util.Styles.AlignVertEnum.Bottom:
							if (rotate)
								compass = CompassEnum.East;
							else
								compass = CompassEnum.South;
							break;
					}
					break;
			}
			return compass;
		}
		#endregion - Private Methods - end

		/// <summary>
		/// Every style change, whatever its message or values, repositions the element and raises
		/// RectChanged.
		/// </summary>
		internal virtual void OnStyleChanged(object sender, StyleChangedEventArgs e)
		{
			NotifyChanges();
		}


		#region Protected Methods - start
		/// <summary>
		/// Gets size of style elementss for specified size.
		/// </summary>
		/// <param name="g">Target for measuring.</param>
		/// <param name="sz">Size in which to fit the content.</param>
		/// <returns>Returns the smallest size which can be drawn on the given graphics with proper layout of the style attributes.</returns>
		protected virtual Size GetContentSize(Graphics g, Size sz)
		{
			return GetContentSize(g, sz, Text);
		}


		/// <summary>
		/// A default size with both dimensions positive is returned as is, without measuring;
		/// otherwise an owner is needed. Each non-positive dimension becomes the available size
		/// minus the margin from the owner's size, or from OverrideSize. The style then measures
		/// the result, including borders when m_sizeWithBorders is set. Example: rsz 200 wide with
		/// an owner of 400x300 (margin 15) gives an input width of 185.
		/// </summary>
		protected virtual Size GetContentSize(Graphics g, Size rsz, string txt)
		{
			Size size = SizeDefault;
			if((size.Width <= 0) || (size.Height <= 0))
			{
				Size ownerSize = m_owner.Size;
				if(OverrideSize != Size.Empty)
					ownerSize = OverrideSize;
				int margin = ComputeMargin(ownerSize.Width, ownerSize.Height);
				if(size.Height <= 0)
					size.Height = (rsz.Height - margin);
				if(size.Width <= 0)
					size.Width = (rsz.Width - margin);
				if(m_sizeWithBorders)
					size = m_ChartStyle.GetSize(g, size, txt, m_ChartStyle.Image);
				else
					size = m_ChartStyle.GetContentSize(g, size, txt, m_ChartStyle.Image);
			}
			return size;
		}

		/// <summary>
		/// Gets the width of style elementss according to the specified height.
		/// </summary>
		/// <param name="g">Target for measuring.</param>
		/// <param name="height">Input height (zero to get the smallest width possible).</param>
		/// <returns>Returns width of style elements.</returns>
		protected virtual int GetContentWidth(Graphics g, int height)
		{
			return GetContentWidth(g, height, Text);
		}


		/// <summary>
		/// Gets the width of style elementss according to the specified height.
		/// </summary>
		/// <param name="g">Target for measuring.</param>
		/// <param name="height">Input height (zero to get the smallest width possible).</param>
		/// <returns>Returns width of style elements.</returns>
		protected virtual int GetContentWidth(Graphics g, int height, string txt)
		{
			// Passes a zero width, so only the height constrains the measurement.
			Size sz = new Size(0, height);
			sz = GetContentSize(g, sz, txt);
			return sz.Width;
		}

		/// <summary>
		/// Gets the height of style elementss according to the specified width.
		/// </summary>
		/// <param name="g">Target for measuring.</param>
		/// <param name="width">Input width (zero to get the smallest height possible).</param>
		/// <returns>Returns height of style elements.</returns>
		protected virtual int GetContentHeight(Graphics g, int width)
		{
			return GetContentHeight(g, width, Text);
		}


		/// <summary>
		/// Gets the height of style elementss according to the specified width.
		/// </summary>
		/// <param name="g">Target for measuring.</param>
		/// <param name="width">Input width (zero to get the smallest height possible).</param>
		/// <returns>Returns height of style elements.</returns>
		protected virtual int GetContentHeight(Graphics g, int width, string txt)
		{
			// Passes a zero height, so only the width constrains the measurement.
			Size sz = new Size(width, 0);
			sz = GetContentSize(g, sz, txt);
			return sz.Height;
		}

		/// <summary>
		/// Starts from the default location and size and measures any negative default dimension
		/// within r. When either default coordinate is negative, the compass decides the position.
		/// North and South offset x from r.Left by ScaleInt of the free width, or use r.Left when
		/// the element is too wide, and put y a margin from the top or bottom edge. East and West
		/// put x a margin from the right or left edge and set y from ScaleInt of r.Top + r.Bottom -
		/// height, clamped to r.Top.
		/// </summary>
		protected virtual Rectangle GetContentPosition(Graphics g, Rectangle r)
		{
			int width = SizeDefault.Width;
			int height = SizeDefault.Height;
			int x = LocationDefault.X;
			int y = LocationDefault.Y;
			if((width < 0) || (height < 0))
			{
				Size sz = GetContentSize(g, r.Size);
				if(width < 0)
					width = sz.Width;
				if(height < 0)
					height = sz.Height;
			}
			Size ownerSize = m_owner.Size;
			if(OverrideSize != Size.Empty)
				ownerSize = OverrideSize;
			int margin = ComputeMargin(ownerSize.Width, ownerSize.Height);
			if((x < 0) || (y < 0))
			{
				if((m_compass == CompassEnum.North) ||
					(m_compass == CompassEnum.South))
				{
					if(x < 0)
					{
						if(width > r.Width)
							x = r.Left;
						else
                            x = r.Left + ScaleInt(r.Width - width);
					}
					if(y < 0)
					{
						y = margin;
						if(m_compass == CompassEnum.South)
						{
							// Example: South, r from 0 to 300, height 40 and margin 15 give y =
							// 300 - 15 - 40 = 245. If that falls above r.Top, the element is
							// pinned to r.Top and its height clipped to r.
							y = r.Bottom - y - height;
							if(y < r.Top)
							{
								y = r.Top;
								if(height > r.Height)
									height = r.Height;
							}
						}
						else
							y += r.Top;
					}
				}
				else
				{
					if(x < 0)
					{
						if(width > r.Width)
							x = r.Left;
						else
						{
							x = margin;
							if(m_compass == CompassEnum.East)
							{
								// The East counterpart of the South case: x sits a margin left of
								// r.Right and is pinned to r.Left if it would fall outside.
								x = r.Right - x - width;
								if(x < r.Left)
								{
									x = r.Left;
									if(width > r.Width)
										width = r.Width;
								}
							}
							else
								x += r.Left;
						}
					}
					if(y < 0)
					{
						y = ScaleInt(r.Top + r.Bottom - height);
						if(y < r.Top)
						{
							y = r.Top;
						}
					}
				}
			}
			else if(m_owner != null && m_owner is baseChart)
			{
				// Only a fully fixed default location is shifted by the chart's draw offset;
				// computed positions are not.
				Point offset = ((baseChart)m_owner).m_drawLocation;
				if(!offset.IsEmpty)
				{
					x += offset.X;
					y += offset.Y;
				}
			}
			return new Rectangle(x, y, width, height);
		}
		#endregion - Protected Methods - end


		#region Public Methods - start
		/// <summary>
		/// Computes the location and size of the element within the specified rectangle.
		/// </summary>
		/// <param name="g">Component's graphics.</param>
		/// <param name="r">Form coordinates which contain the component.</param>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void AutoPosition(Graphics g, Rectangle r)
		{
			// scale position and size if needed
			SizeF factor = DrawFactor;
			// Only positive coordinates and dimensions are scaled by DrawFactor, so zero or
			// negative values pass through unchanged. With factor 2, r (10, -1, 100, 50) becomes
			// (20, -1, 200, 100).
			if (r.X > 0)
			{
			    r.X = (int)(r.X * factor.Width);
			}
			if (r.Width > 0)
			{
			    r.Width = (int)(r.Width * factor.Width);
			}
			if (r.Y > 0)
			{
			    r.Y = (int)(r.Y * factor.Height);
			}
			if (r.Height > 0)
			{
			    r.Height = (int)(r.Height * factor.Height);
			}
			r = GetContentPosition(g, r);
			// The fields are written directly because the Location and Size setters call
			// NotifyChanges, which would re-enter AutoPosition.
			m_location.X = r.X;
			m_location.Y = r.Y;
			m_size.Width = r.Width;
			m_size.Height = r.Height;
		}

		/// <summary>
		/// Invalidates the specified region of the chart.
		/// </summary>
		/// <param name="r">Form coordinates which belong to the chart.</param>
		public virtual void Invalidate(Rectangle r)
		{
			// The chart is marked dirty before the region is invalidated.
			if (m_owner != null)
			{
				baseChart chart = m_owner as baseChart;
				if (chart != null)
					chart.IsDirty = true;
				m_owner.Invalidate(r);
			}
		}

		/// <summary>
		/// Invalidates the chart element.
		/// </summary>
		public virtual void Invalidate()
		{
			Rectangle rect = new Rectangle(m_location, m_size);
			this.Invalidate(rect);
		}

		/// <summary>
		/// When a dimension is shorter than twice the margin, the margin on that axis is replaced
		/// by ScaleInt of the dimension. The resulting padding is merged with MarginInfo, and rect
		/// is shrunk with one pixel given back per axis: if the merged left and right paddings are
		/// 10 each, a width of 100 becomes 81.
		/// </summary>
		internal virtual void ApplyMargins(ref Rectangle rect, int margin)
		{
			int marginX = margin;
			int marginY = margin;
			if(rect.Width < (marginX << 1))
				marginX = ScaleInt(rect.Width);
			if(rect.Height < (marginY << 1))
				marginY = ScaleInt(rect.Height);
			ChartPadding ds = new ChartPadding(marginY, marginX, marginY, marginX);
			ds.Merge(MarginInfo);
			rect.X += ds.Left;
			rect.Width -= (ds.Left + ds.Right - 1);
			rect.Y += ds.Top;
			rect.Height -= (ds.Top + ds.Bottom - 1);
		}


		protected virtual void ApplyMargins(ref Rectangle r)
		{
			// The margin is computed from the element's own current size, not from the owner's
			// size.
			ApplyMargins(ref r, this.ComputeMargin(ElementWidth, ElementHeight));
		}

		/// <summary>
		/// Shrinks the containing rectangle cr so it excludes the element's side. North moves cr's
		/// top to the element's bottom edge, and West moves its left to the element's right edge.
		/// South and East cut cr at the element's top or left edge, but only when the element has a
		/// positive height or width. Example: North with location.Y 10, height 30 and cr.Y 0,
		/// height 300 gives cr.Y 40 and height 260.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void AdjustContainingRect(ref Rectangle cr, Point location, Size size)
		{
			switch(m_compass)
			{
				case CompassEnum.North:
					int diff = (location.Y + size.Height) - cr.Y;
					cr.Y += diff;
					cr.Height -= diff;
					break;
				case CompassEnum.South:
					if (size.Height > 0)
						cr.Height = location.Y - cr.Y;
					break;
				case CompassEnum.East:
					if (size.Width > 0)
						cr.Width = location.X - cr.X;
					break;
				case CompassEnum.West:
					diff = (location.X + size.Width) - cr.X;
					cr.X += diff;
					cr.Width -= diff;
					break;
			}
		}

		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void AdjustContainingRect(ref Rectangle cr)
		{
			AdjustContainingRect(ref cr, m_location, m_size);
		}

		/// <summary>
		/// Redraws the specified region of a chart.
		/// </summary>
		/// <param name="g">Target for drawing.</param>
		/// <param name="r">Form coordinates.</param>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void Draw(Graphics g, Rectangle r)
		{
			// Draws only a visible element with a style whose current bounds intersect the region
			// being redrawn.
			if((m_visible) && (m_ChartStyle != null))
			{
				Rectangle orect = new Rectangle(m_location, m_size);
				if(orect.IntersectsWith(r))
				{
					m_ChartStyle.Draw(g, orect, m_text, m_ChartStyle.Image);
				}
			}
		}

		internal void DrawCentered(Graphics g, Rectangle r)
		{
			if((m_visible) && (m_ChartStyle != null))
			{
				// Centres the current size inside r using integer halves, ignores m_location and
				// does no intersection test: an r width of 100 and an element width of 31 give dx
				// 34.
				int dx = (r.Width - m_size.Width) / 2;
				int dy = (r.Height - m_size.Height) / 2;
				Rectangle rect = new Rectangle((r.Location.X + dx), (r.Location.Y + dy), m_size.Width, m_size.Height);
				if(m_ChartStyle != null)
					m_ChartStyle.Draw(g, rect, m_text, m_ChartStyle.Image);
			}
		}

		internal void DrawCenteredRotated(Graphics g, Rectangle r, double angle)
		{
			if((m_visible) && (m_ChartStyle != null))
			{
				int dx = (r.Width - m_size.Width) / 2;
				int dy = (r.Height - m_size.Height) / 2;
				Rectangle rect = new Rectangle((r.Location.X + dx), (r.Location.Y + dy), m_size.Width, m_size.Height);
				// The rotation is about the centre of r, which matches the centre of the drawn
				// rectangle up to integer rounding.
				PointF center = new Point((r.Left + r.Width / 2), (r.Top + r.Height / 2));
				if(m_ChartStyle != null)
					m_ChartStyle.Draw(g, rect, m_text, m_ChartStyle.Image, angle, center);
			}
		}

		/// <summary>
		/// Uses the same visibility and intersection tests as Draw, but draws through the style's
		/// DrawContent.
		/// </summary>
		internal void DrawContentOnly(Graphics g, Rectangle r)
		{
			if((m_visible) && (m_ChartStyle != null))
			{
				Rectangle rect = new Rectangle(m_location, m_size);
				if(rect.IntersectsWith(r))
				{
					if(m_ChartStyle != null)
						m_ChartStyle.DrawContent(g, rect, m_text, m_ChartStyle.Image);
				}
			}
		}
		#endregion - Public Methods - end
	}

	/// <summary>
	/// Exposes a style's border as editable properties. The Border2 value lives as the Border
	/// attribute on the style's node, so every get and set goes through the node rather than
	/// through a field.
	/// </summary>
	[TypeConverter(typeof(c1ChartTypeConverter))]
	public class baseChartBorder
	{
		#region ** Constants & Fields
		private baseChartStyle style;
		/// <summary>
		/// When set at construction no Border2 is created, so the border comes from whatever the
		/// node already holds.
		/// </summary>
		private bool isShared;

		/// <summary>
		/// Both equal the 100 that InitLimits falls back to.
		/// </summary>
		internal const int DefaultThicknessLimit = 100;
		internal const int DefaultRadiusLimit = 100;

		private int thicknessLimit = 0;
		private int radiusLimit = 0;

		/// <summary>
		/// Copies the limits from the style's existing border wrapper when there is one, then
		/// replaces any limit below 1 with 100. A wrapper whose limits are still 0 therefore ends
		/// at 100 for both.
		/// </summary>
		private void InitLimits()
		{
			if (style != null && style.Border != null)
			{
				this.ThicknessLimit = style.Border.ThicknessLimit;
				this.RadiusLimit = style.Border.RadiusLimit;
			}
			if (this.ThicknessLimit < 1)
			{
				this.ThicknessLimit = 100;
			}
			if (this.RadiusLimit < 1)
			{
				this.RadiusLimit = 100;
			}
		}

		/// <summary>
		/// Snapshot of the border colour taken by SyncBorderColor.
		/// </summary>
		private Color savedColor = Color.Transparent;
		#endregion

		#region ** ctor
		private baseChartBorder()
		{
			InitLimits();
		}
		internal baseChartBorder(baseChartStyle owner)
		{
			this.style = owner;
			// Storing a new Border2 here replaces any Border attribute the node already had.
			this.BorderValue = new Border2();
			InitLimits();
		}
		internal baseChartBorder(baseChartStyle owner, bool shared)
		{
			style = owner;
			isShared = shared;
			if(!shared)
				this.BorderValue = new Border2();
			InitLimits();
		}
		#endregion

		#region ** object model
			
		/// <summary>
		/// Returns at once when the style reports that it has a border. Otherwise it replaces the
		/// attribute with a new Border2 carrying the current style, colour, width and four radii,
		/// so the in-place change that follows is applied to that copy.
		/// </summary>
		private void EnsureOwnBorder()
		{
			if(this.style.HasBorder())
				return;
			Border2 current = this.BorderValue;
			Border2 copy = BorderFactory.CreateWithMargins(current.Style, current.Color, current.Width, current.TopLeftRadius, current.TopRightRadius, current.BottomRightRadius, current.BottomLeftRadius);
			this.BorderValue = copy;
		}

		internal bool IsShared
		{
			get {return isShared;}
		}

		internal void SyncBorderColor()
		{
			savedColor = BorderValue.Color;
		}

		private Style2 Node
		{
			get {return style.GetStyleNode();}
		}

		/// <summary>
		/// Reads and writes go straight to the node's Border attribute, so the values always
		/// reflect the node's current state.
		/// </summary>
		private Border2 BorderValue
		{
			get {return (Border2)Node.GetAttribute(C1.Util.Styles.StyleAttributesEnum.Border);}
			set {Node.SetAttribute(C1.Util.Styles.StyleAttributesEnum.Border, value);}
		}

		/// <summary>
		/// Reports the change through the node, with names such as BorderColor or BorderRadius
		/// identifying the property.
		/// </summary>
		private void NotifyChanged(string name, object oldValue, object newValue)
		{
			Node.NotifyAttributeChanged(name, oldValue, newValue);
		}

		private void ApplyBorderStyle(BorderStyleEnum borderStyle)
		{
			BorderValue = BorderFactory.CloneWithStyle((C1.Util.Styles.Borders.BorderStyleEnum)borderStyle, BorderValue);
		}

		[LocalizedCategory("Appearance")]
		[LocalizedDescription("Gets or sets the border style")]
		[RefreshProperties(RefreshProperties.Repaint)]
		public BorderStyleEnum BorderStyle
		{
			get {return (BorderStyleEnum)this.BorderValue.Style;}
			set
			{
				// None removes the Border attribute from the node instead of storing a border
				// whose style is None.
				if(value == BorderStyleEnum.None)
				{
					ResetBorder();
				}
				else
				{
					// The old style is captured before the border is replaced by a copy carrying
					// the new style.
					object oldValue = this.BorderValue.Style;
					this.ApplyBorderStyle(value);
					NotifyChanged("BorderStyleEnum", oldValue, value);
				}
			}
		}

		internal void ResetBorder()
		{
			Node.RemoveAttribute("Border");
		}

		internal void SetBorderColor(System.Drawing.Color c)
		{
			this.BorderValue.Color = c;
		}

		[LocalizedCategory("Appearance")]
		[LocalizedDescription("Gets or sets the border color")]
		[RefreshProperties(RefreshProperties.Repaint)]
		public Color Color
		{
			get {return this.BorderValue.Color;}
			set
			{
				// An unchanged colour is ignored, so no notification is raised for it.
				if(!this.BorderValue.Color.Equals(value))
				{
					object oldValue = this.BorderValue.Color;
					this.EnsureOwnBorder();
					this.BorderValue.Color = value;
					NotifyChanged("BorderColor", oldValue, value);
				}
			}
		}

		/// <summary>Horizontal and vertical shift of the border, kept for the Border wrapper.</summary>
		internal int _leftShift;
		internal int _topShift;

		internal int ThicknessLimit
		{
			get {return thicknessLimit;}
			set {thicknessLimit = value;}
		}

		internal int RadiusLimit
		{
			get {return radiusLimit;}
			set {radiusLimit = value;}
		}

		[LocalizedCategory("Appearance")]
		[LocalizedDescription("Gets or sets the border thickness")]
		[RefreshProperties(RefreshProperties.Repaint)]
		public int Thickness
		{
			get {return this.BorderValue.Width;}
			set
			{
				// Values outside 0 to ThicknessLimit are dropped without any notification.
				if(value < 0 || value > ThicknessLimit)
					return;
				int oldValue = this.BorderValue.Width;
				this.EnsureOwnBorder();
				this.BorderValue.Width = value;
				NotifyChanged("BorderThickness", (object)oldValue, (object)value);
			}
		}

		internal int RadiusTopLeft
		{
			get {return BorderValue.TopLeftRadius;}
			set
			{
				// Applies the same range check against RadiusLimit that Thickness applies against
				// ThicknessLimit.
				if(value < 0 || value > RadiusLimit)
					return;
				int oldValue = BorderValue.TopLeftRadius;
				EnsureOwnBorder();
				BorderValue.TopLeftRadius = value;
				NotifyChanged("BorderRadius", (object)oldValue, (object)value);
			}
		}

		internal int RadiusBottomRight
		{
			get {return BorderValue.BottomLeftRadius;}
			set
			{
				if(value < 0 || value > RadiusLimit)
					return;
				int oldValue = BorderValue.BottomLeftRadius;
				EnsureOwnBorder();
				BorderValue.BottomLeftRadius = value;
				NotifyChanged("BorderRadius", (object)oldValue, (object)value);
			}
		}

		internal int RadiusTopRight
		{
			get {return BorderValue.TopRightRadius;}
			set
			{
				if(value < 0 || value > RadiusLimit)
					return;
				int oldValue = BorderValue.TopRightRadius;
				EnsureOwnBorder();
				BorderValue.TopRightRadius = value;
				NotifyChanged("BorderRadius", (object)oldValue, (object)value);
			}
		}

		internal int RadiusBottomLeft
		{
			get {return BorderValue.BottomRightRadius;}
			set
			{
				if(value < 0 || value > RadiusLimit)
					return;
				int oldValue = BorderValue.BottomRightRadius;
				EnsureOwnBorder();
				BorderValue.BottomRightRadius = value;
				NotifyChanged("BorderRadius", (object)oldValue, (object)value);
			}
		}

		/// <summary>
		/// Reads the common radius when all four corners agree and 0 otherwise: radii 5, 5, 5, 5
		/// give 5, while 5, 5, 5, 0 give 0.
		/// </summary>
		internal int CornerRadius
		{
			get 
			{
				if(BorderValue.TopLeftRadius == BorderValue.TopRightRadius && BorderValue.TopRightRadius == BorderValue.BottomRightRadius && BorderValue.BottomRightRadius == BorderValue.BottomLeftRadius)
					return BorderValue.TopLeftRadius;
				return 0;
			}
			set
			{
				// Sets every corner and raises one BorderRadius notification per corner, four in
				// all, each carrying that corner's old value.
				if(value < 0 || value > RadiusLimit)
					return;
				int oldValue;
				oldValue = BorderValue.TopLeftRadius;
				EnsureOwnBorder();
				BorderValue.TopLeftRadius = value;
				NotifyChanged("BorderRadius", (object)oldValue, (object)value);
				oldValue = BorderValue.TopRightRadius;
				this.BorderValue.TopRightRadius = value;
				NotifyChanged("BorderRadius", (object)oldValue, (object)value);
				oldValue = BorderValue.BottomRightRadius;
				this.BorderValue.BottomRightRadius = value;
				NotifyChanged("BorderRadius", (object)oldValue, (object)value);
				oldValue = BorderValue.BottomLeftRadius;
				this.BorderValue.BottomLeftRadius = value;
				NotifyChanged("BorderRadius", (object)oldValue, (object)value);
			}
		}

		#endregion
	}
}
