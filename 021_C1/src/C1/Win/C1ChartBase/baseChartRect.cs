using System;
using System.Drawing;
using System.ComponentModel;
using System.Xml.Serialization;
using C1.Win.C1ChartBase;

/// <summary>
/// Holds the margins of a chart rectangle; negative values mean unset.
/// </summary>
[TypeConverter(typeof(c1ChartTypeConverter))]
internal class Margins2
{
	/// <summary>
	/// Null until SetOwner or the owner-taking constructor runs; while null, setters change values
	/// without notifying anyone.
	/// </summary>
	private baseChartRect owner;
	/// <summary>
	/// -1 means "unset" for each side: MergeFrom skips negative sides and IsUnset treats any
	/// negative value as unset.
	/// </summary>
	private int top = -1;
	private int left = -1;
	private int bottom = -1;
	private int right = -1;

	public Margins2()
	{
	}

	internal Margins2(baseChartRect owner)
	{
		this.owner = owner;
	}

	public Margins2(int all)
	{
		top = all;
		left = all;
		bottom = all;
		right = all;
	}

	public Margins2(int top, int left, int bottom, int right)
	{
		this.top = top;
		this.left = left;
		this.bottom = bottom;
		this.right = right;
	}

	internal void SetOwner(baseChartRect owner)
	{
		this.owner = owner;
	}

	[XmlAttribute]
	[DefaultValue(-1)]
	public int Top
	{
		get { return top; }
		set
		{
			top = value;
			NotifyChanges();
		}
	}

	[XmlAttribute]
	[DefaultValue(-1)]
	public int Left
	{
		get { return left; }
		set
		{
			left = value;
			NotifyChanges();
		}
	}

	[XmlAttribute]
	[DefaultValue(-1)]
	public int Bottom
	{
		get { return bottom; }
		set
		{
			bottom = value;
			NotifyChanges();
		}
	}

	[XmlAttribute]
	[DefaultValue(-1)]
	public int Right
	{
		get { return right; }
		set
		{
			right = value;
			NotifyChanges();
		}
	}

	/// <summary>
	/// True only when all four sides are negative; one set side makes the margins count as set.
	/// </summary>
	public bool IsUnset
	{
		get { return top < 0 && bottom < 0 && left < 0 && right < 0; }
	}

	/// <summary>
	/// Copies only the sides that are set (zero or more) in other, so zero counts as an explicit
	/// margin and overrides. Does not notify the owner. Throws if other is null.
	/// </summary>
	public void MergeFrom(Margins2 other)
	{
		if (other.top >= 0)
			top = other.top;
		if (other.bottom >= 0)
			bottom = other.bottom;
		if (other.left >= 0)
			left = other.left;
		if (other.right >= 0)
			right = other.right;
	}

	/// <summary>
	/// Copies all four sides, unset ones included, and does not notify the owner or change it.
	/// </summary>
	public void CopyFrom(Margins2 other)
	{
		top = other.top;
		left = other.left;
		bottom = other.bottom;
		right = other.right;
	}

	/// <summary>
	/// Each side setter calls this, so setting all four sides raises four owner notifications.
	/// </summary>
	public void NotifyChanges()
	{
		if (owner != null)
			owner.NotifyChanges();
	}
}

namespace C1.Win.C1ChartBase
{
	/// <summary>
	/// This class represents a rectangular chart element.
	/// </summary>
	[TypeConverter(typeof(c1ChartTypeConverter))]
	public class baseChartRect : iChartRect
	{
		#region Internal members

		/// <summary>
		/// Drawn by the style and used for text measuring and text compass alignment; Text only
		/// notifies when the value really changes.
		/// </summary>
		protected internal string m_text = ""; // Text
		/// <summary>
		/// Computed position, written by AutoPosition; (-1,-1) until the first layout.
		/// </summary>
		protected internal Point m_location = new Point(-1, -1); // Current rectangle origin point
		/// <summary>
		/// A negative X or Y in the default location tells GetContentPosition to compute that
		/// coordinate from the compass.
		/// </summary>
		protected internal Point m_locationDefault = new Point(-1, -1); // Default origin point
		/// <summary>
		/// Computed size, written by AutoPosition; the edge setters also change it so the opposite
		/// edge stays put.
		/// </summary>
		protected internal Size m_size = new Size(-1, -1); // Default size
		/// <summary>
		/// A non-positive width or height makes GetContentSize measure the content instead.
		/// </summary>
		protected internal Size m_sizeDefault = new Size(-1, -1); // Default size
		/// <summary>
		/// Upper bound in pixels for ComputeMargin, whatever the percentage gives.
		/// </summary>
		protected internal int m_rectMargin = 25; // Current max margin width
		/// <summary>
		/// Percent of the smaller side used by ComputeMargin before the m_rectMargin cap.
		/// </summary>
		protected internal int m_rectMarginPercent = 5; // Max margin width percent
		protected internal bool m_visible; // Visible property
		protected internal baseChartStyle m_ChartStyle; // Reference to the chart style
		protected internal iChartRect m_owner; // Chart associated with the object 
		protected internal CompassEnum m_compass; // Compass
		/// <summary>
		/// When true, NotifyChanges and OnRectChanged do nothing: no auto-positioning, no event, no
		/// invalidation.
		/// </summary>
		protected internal bool m_ignoreChanges; // Ignore notifications
		/// <summary>
		/// Chooses GetSize (borders included) or GetContentSize (content only) from the style in
		/// GetContentSize.
		/// </summary>
		protected internal bool m_sizeWithBorders = true; // Size should be calculated with borders

        /// <summary>
        /// Returned by HitTest on a hit; 0 means no hit, so a hitIndex of 0 cannot be told apart
        /// from a miss.
        /// </summary>
        internal int hitIndex;
        internal Margins2 marginsData = new Margins2(); // Rect Margins
		/// <summary>
		/// Size.Empty means "use the owner size"; anything else replaces the owner size when
		/// margins are computed.
		/// </summary>
		internal Size sizeOverride = Size.Empty; // Size used instead of the owner size
		internal string tooltipValue = ""; // Tooltip text

		#endregion
		
		#region Constructor

		/// <summary>
		/// The margins must point back to this rect so that changing a margin side triggers
		/// NotifyChanges.
		/// </summary>
		internal baseChartRect() : base()
		{
			marginsData.SetOwner(this);
		}

		internal baseChartRect(iChartRect owner) : base()
		{
			marginsData.SetOwner(this);
			m_owner = owner;
		}

		/// <summary>
		/// Copies defaults, not the computed m_location/m_size, and not the style or owner. No
		/// notification is raised.
		/// </summary>
		internal void CopyFrom(baseChartRect cro)
		{
			if (cro == null)
				return;
			m_text = cro.Text;
			m_locationDefault = cro.m_locationDefault;
			m_sizeDefault = cro.m_sizeDefault;
			m_visible = cro.m_visible;
			m_compass = cro.m_compass;
			marginsData.CopyFrom(cro.marginsData);
			tooltipValue = cro.tooltipValue;
		}

		internal void SetOwner(iChartRect ho)
		{
			m_owner = ho;
		}

		#endregion

		#region Utilities

		internal int CombinePixels(int ck, int cl)
		{
			return ChartMath.IntegerDivide(ck, cl);
		}

        internal int ScaleInt(int f)
        {
            return ChartMath.Halve(f);
        }

        internal int RoundFloat(float f)
		{
			return ChartMath.TruncateSingle(f);
		}

        internal int RoundDouble(double f) {
            return ChartMath.TruncateDouble(f);
        }

        internal RectangleF ToRectangleF(Rectangle ck)
        {
            return new RectangleF((float)ck.X, (float)ck.Y, (float)ck.Width, (float)ck.Height);
        }
        internal PointF ToPointF(Point jf)
        {
            return new PointF((float)jf.X, (float)jf.Y);
        }

        internal void SetSizeOverride(Size jh)
        {
            sizeOverride = jh;
        }

        internal void ClearSizeOverride()
        {
            sizeOverride = Size.Empty;
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="C1.Win.C1ChartBase.baseChartRect"/> class.
        /// </summary>
		public baseChartRect(baseChartStyle c1Style, iChartRect owner) : base()
		{
			m_text = "";
			m_location = new Point(-1, -1);
			m_locationDefault = new Point(-1, -1);
			m_size = new Size(-1, -1);
			m_sizeDefault = new Size(-1, -1);
			m_rectMargin = 25;
			m_rectMarginPercent = 5;
			m_sizeWithBorders = true;
            marginsData = new Margins2();
			sizeOverride = Size.Empty;
			tooltipValue = "";
			m_owner = owner;
			m_ChartStyle = c1Style;
			if (m_ChartStyle != null)
				m_ChartStyle.StyleChanged += new StyleChangedHandler2(OnChartStyleChanged);
			// Must run after marginsData is replaced just above; without it the new margins would
			// never notify.
			marginsData.SetOwner(this);
		}

		/// <summary>
		/// Unsubscribes from the old style before subscribing to the new one, so one rect never
		/// gets events from two styles. A null c1Style throws at the subscription.
		/// </summary>
		internal virtual void SetChartStyle(baseChartStyle c1Style)
		{
			if(m_ChartStyle !=null)
			{
				m_ChartStyle.StyleChanged -= new StyleChangedHandler2(OnChartStyleChanged);
				m_ChartStyle = null;
			}
			m_ChartStyle = c1Style;
			m_ChartStyle.StyleChanged += new StyleChangedHandler2(OnChartStyleChanged);
		}
		
		/// <summary>
		/// Copies settings into the existing style object rather than swapping the reference, so
		/// the event subscription stays valid.
		/// </summary>
		internal virtual void ApplyStyleSettings(baseChartStyle c1Style)
		{
			m_ChartStyle.SetStyleNode(c1Style.GetStyleNode());
		}

		#endregion
		
		#region Events

		/// <summary>
		/// Occurs when the chart rect is changed.
		/// </summary>
		public event baseChartRectEventHandler RectChanged;
		
		/// <summary>
		/// Raises the <see cref="RectChanged"/> event.
		/// </summary>
		/// <param name="e">An <see cref="C1.Win.C1ChartBase.baseChartRectEventArgs"/> that contains the event data.</param>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		public virtual void OnRectChanged(baseChartRectEventArgs e) 
		{
			// While changes are ignored, neither subscribers nor the owner find out.
			if(!m_ignoreChanges)
			{
				// raise event of this object
				if (RectChanged != null)
					RectChanged(this, e);
				// now propagate to the owner
				if(m_owner != null)
				{
					// Only a baseChart owner is marked dirty; every other owner is only
					// invalidated.
					baseChart li = m_owner as baseChart;
					if (li != null)
					{
						li.Dirty = true;
					}
                    m_owner.Invalidate();
				}
			}
		}

		/// <summary>
		/// Forces the chart rect to apply all changes.
		/// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		public virtual void NotifyChanges() 
		{
			// Recomputes the layout before raising RectChanged, so handlers see the updated
			// location and size.
			if(!m_ignoreChanges)
			{
				MakeVsAHonourItemsAutoPositioning();
                baseChartRectEventArgs e = new baseChartRectEventArgs(this);
				OnRectChanged(e);
			}
		}
        #endregion
 
		#region Properties
		
		#region Internal properties

        /// <summary>
        /// Uses m_visible directly, not Visible, so a rect without a style can still be hit.
        /// </summary>
        internal virtual int HitTest(int x, int y)
		{
			int bRes = 0;
			if (m_visible)
				if (Bounds.Contains(x, y))
					bRes = hitIndex;
			return bRes;
		}

		#region Rect Location (X)

		/// <summary>
		/// Moves the left edge while the right edge stays put: X=10, W=50, set to 15 gives X=15,
		/// W=45.
		/// </summary>
		internal int LeftEdge
		{
			get{ return m_location.X; }
            set 
			{
				int i = value - m_location.X;
				m_location.X += i;
				m_size.Width -= i;
			}
		}

		/// <summary>
		/// Only the width changes; the left edge stays where it is.
		/// </summary>
		internal int RightEdge
		{
			get{ return m_location.X + m_size.Width; }
			set 
			{
				int i = value - (m_location.X + m_size.Width);
				m_size.Width += i;
			}
		}

        #endregion


		#region Rect Location (Y)

        /// <summary>
        /// Moves the top edge while the bottom edge stays put, the same way as LeftEdge.
        /// </summary>
        internal int TopEdge
        {
            get { return m_location.Y; }
			set 
			{
				int i = value - m_location.Y;
				m_location.Y += i;
				m_size.Height -= i;
			}
		}

        internal int BottomEdge
        {
            get { return m_location.Y + m_size.Height; }
            set
            {
                int i = value - (m_location.Y + m_size.Height);
                m_size.Height += i;
            }
        }

        #endregion

        #region Rect Only Location (X)

        /// <summary>
        /// Moves the whole rect; the size is unchanged, unlike LeftEdge.
        /// </summary>
        internal int LeftPosition
        {
            get { return m_location.X; }
            set { m_location.X = value; }
        }

        /// <summary>
        /// Shift halves the width and rounds down: X=10, W=51 gives 35.
        /// </summary>
        internal int CenterX
		{
            get { return m_location.X + (m_size.Width >> 1); }
		}

		#endregion

        #region Rect Only Location (Y)

        internal int TopPosition
        {
            get { return m_location.Y; }
            set { m_location.Y = value; }
        }

        internal int CenterY
        {
            get { return m_location.Y + (m_size.Height >> 1); }
        }

        #endregion

		#region Rect Size (Width)
		internal int Width
		{
			get{ return m_size.Width; }
			set{ m_size.Width = value; }
        }
        #endregion

        #region Rect Size (Height)
        internal int Height
        {
            get { return m_size.Height; }
            set { m_size.Height = value; }
        }
        #endregion
		

		#region ContainingRect Property

        internal Rectangle Bounds
        {
            get { return new Rectangle(m_location, m_size); }
        }

		#endregion

		#region  ClientRect Property

        /// <summary>
        /// Throws if no style is attached.
        /// </summary>
        internal Rectangle InnerBounds
        {
            get { return m_ChartStyle.GetInnermostRect(Bounds); } // inner-most rectangle of the array
        }
        #endregion

		#region ChartRectRectMargin Property

        /// <summary>
        /// Takes a percentage of the smaller of a and b, then caps it: 400x300 at 5% gives 15;
        /// 1000x800 gives 40, capped to 25. Integer division, so small sizes give 0.
        /// </summary>
        internal virtual int ComputeMargin(int a, int b)
        {
            
			int size = m_rectMarginPercent;
			if (a > b)
			{
				size *= b;
			}
			else 
			{
				size *= a;
			}
			// Divides after the multiply so the percentage is not lost to integer rounding; very
			// large sizes could overflow.
			size /= 100;
			if (size > m_rectMargin)
				size = m_rectMargin;
            return size;
        }
        #endregion

        #endregion

        #region Public properties

		#region PropertyRectCompass
		/// <summary>
		/// Gets or sets the element compass.
		/// </summary>
		[XmlAttribute] // serialization
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		public CompassEnum Compass
		{
			get{ return m_compass; }
			set
			{
				m_compass = value;
				NotifyChanges();
			}
		}
		#endregion

		#region PropertyDrawFactor
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public SizeF DrawFactor
		{
			get
			{
				if (m_owner != null)
					return m_owner.DrawFactor;
				else
					return new SizeF(1, 1);
			}
		}
		#endregion

        #region Size, Location
        /// <summary>
        /// Walks up the owner chain to the root chart. An owner that is neither baseChart nor
        /// baseChartRect ends the walk without a chart, so no layout is done.
        /// </summary>
        private void MakeVsAHonourItemsAutoPositioning()
        {
            iChartRect owner = m_owner;
            while (owner != null && !(owner is baseChart))
            {
                baseChartRect ownerRect = owner as baseChartRect;
                if (ownerRect != null)
                    owner = ownerRect.m_owner;
                else
                    owner = null;
            }
            if (owner != null && m_ChartStyle != null)
            {
                baseChart li = (baseChart)owner;
                // Lays out again only for a live chart (initialized or sited) outside an update
                // batch; otherwise positions stay as they were until the next layout.
                if (!li.m_isWeb)
                {
					if (li.IsInitialized || li.Site != null)
					{
						if (li.UpdateDepth == 0)
						{
							// A Graphics is needed for text measuring; any failure is swallowed,
							// so a failed layout keeps the old location and size.
							Graphics graphics = null;
							try
							{
								graphics = li.CreateGraphics();
								if (graphics != null)
									AutoPosition(graphics, new Rectangle(li.Location, li.Size));
							}
							catch{}
							finally
							{
								if (graphics != null)
									graphics.Dispose();
							}
						}
					}
                }
            }
        }

        /// <summary>
        /// Sets / gets the position of the element in chart control client coordinates.
        /// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [LocalizedDescription("Gets or sets the location of the element in chart control client coordinates.")]
        public Point Location
        {
            get { return m_location; }
            set
            {
                if (value.X != m_location.X)
                    m_locationDefault.X = value.X;
                if (value.Y != m_location.Y)
                    m_locationDefault.Y = value.Y;
                NotifyChanges();
            }
        }

        /// <summary>
        /// Sets / gets the size of the element in the chart control client coordinates.
        /// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [LocalizedDescription("Gets or sets the size of the element in chart control client coordinates.")]
        public Size Size
        {
            get { return m_size; }
            set
            {
                if (value.Width != m_size.Width)
                    m_sizeDefault.Width = value.Width;
                if (value.Height != m_size.Height)
                    m_sizeDefault.Height = value.Height;
                NotifyChanges();
            }
        }

		/// <summary>
		/// Sets / gets the default location of the element in the chart control client coordinates.
		/// </summary>
		[XmlAttribute] // serialization
		[DefaultValue(typeof(Point), "-1,-1"), LocalizedDescription("Gets or sets the default location of the element in chart control client coordinates.")]
		public Point LocationDefault
		{
			get{ return m_locationDefault; }
			set
			{
				m_locationDefault = value;
				NotifyChanges();
			}
		}

        /// <summary>
		/// Sets / gets the default size of the element.
        /// </summary>
		[XmlAttribute] // serialization
        [DefaultValue(typeof(Size), "-1,-1"), LocalizedDescription("Gets or sets the default size of the element.")]
        public Size SizeDefault
        {
            get { return m_sizeDefault; }
            set
            {
                m_sizeDefault = value;
                NotifyChanges();
            }
        }

		/// <summary>
		/// Sets / gets the element text.
		/// </summary>
		[XmlAttribute] // serialization
		[DefaultValue(""), LocalizedDescription("Gets or sets the element text.")]
		public string Text
		{
			get{ return m_text; }
			set
			{
				if (m_text != value)
				{
					m_text = value;
					NotifyChanges();
				}
			}
		}
        #endregion

		#region Style property
		
		internal baseChartStyle StyleReference
		{
			get{ return m_ChartStyle; }
		}
		
        #endregion

		#region Visible property
		
		/// <summary>
		/// Sets / gets the element visibility.
		/// </summary>
		[XmlAttribute] // serialization
		[DefaultValue(false), LocalizedDescription("Gets or sets the element visibility.")]
		public bool Visible
		{
			get{ return m_visible && m_ChartStyle != null; }
			set{
				if (m_visible != value)
				{
					m_visible = value;
					NotifyChanges();
				}
			}
		}
		#endregion

		#region Rect Margins
		/// <summary>
		/// Swaps the whole margins object without rebinding its owner, so changes to the new
		/// object's sides only notify if it already belongs to this rect.
		/// </summary>
		internal Margins2 MarginSettings
		{
			get{ return marginsData; }
			set 
			{
				marginsData = value;
				NotifyChanges();
			}
		}
		#endregion

        #endregion

		#endregion

		#region Text By Compass

		/// <summary>
		/// Sets / gets the TooltipText property.
		/// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), DefaultValue("")]
		public string TooltipText
		{
			get{ return tooltipValue; }
			set{ tooltipValue = value; }
		}

		#region GetTextCompass
		/// <summary>
		/// Calculates forced compass for the text.
		/// </summary>
		/// <returns>Returns then forced text compass.</returns>
		protected virtual CompassEnum GetTextCompass()
		{
			CompassEnum point = CompassEnum.North;
			
			C1.Util.Styles.AlignHorzEnum alignH = m_ChartStyle.HorizontalAlignment;
			C1.Util.Styles.AlignVertEnum alignV = m_ChartStyle.TextVerticalAlignment;
			C1.Util.Styles.RotationEnum rotation = m_ChartStyle.TextRotation;

			// A General horizontal alignment is resolved by the style from the text.
			if (alignH == C1.Util.Styles.AlignHorzEnum.General)
				alignH = m_ChartStyle.ParseHorzAlign(Text);

			bool sameAsDefault = rotation == C1.Util.Styles.RotationEnum.Rotate90 || rotation == C1.Util.Styles.RotationEnum.Rotate270;
			
			switch(alignH)
			{
				case C1.Util.Styles.AlignHorzEnum.Near:
					switch(alignV)
					{
						case C1.Util.Styles.AlignVertEnum.Top:
							if (sameAsDefault) point = CompassEnum.West; else point = CompassEnum.North;
							break;
						case C1.Util.Styles.AlignVertEnum.Center: 
							point = CompassEnum.West;
							break;
						case C1.Util.Styles.AlignVertEnum.Bottom: 
							if (sameAsDefault) point = CompassEnum.West; else point = CompassEnum.South;
							break;
					} break;
				case C1.Util.Styles.AlignHorzEnum.Center:
					switch(alignV)
					{
						case C1.Util.Styles.AlignVertEnum.Top: 
							point = CompassEnum.North;
							break;
						case C1.Util.Styles.AlignVertEnum.Center: 
							throw new Exception(Localizer.GetString("Cannot return CompassEnum value for Center-Center"));
						case C1.Util.Styles.AlignVertEnum.Bottom: point = CompassEnum.South;
							break;
					} break;
				case C1.Util.Styles.AlignHorzEnum.Far:
					switch(alignV)
					{
						case C1.Util.Styles.AlignVertEnum.Top:
							if (sameAsDefault) point = CompassEnum.East; else point = CompassEnum.North;
							break;
						case C1.Util.Styles.AlignVertEnum.Center: 
							point = CompassEnum.East;
							break;
						case C1.Util.Styles.AlignVertEnum.Bottom: 
							if (sameAsDefault) point = CompassEnum.East; else point = CompassEnum.South;
							break;
					} break;
			}
			return point;
		}
		#endregion
        #endregion

		#region Methods

        internal virtual void OnChartStyleChanged(object sender, ChartStyleEventArgs e)
	    {
			NotifyChanges();
		}

		#region Measure Methods

        /// <summary>
        /// Returns the element content size with the specified bounding rectangle.
        /// </summary>
        /// <param name="g">The Graphics object.</param>
        /// <param name="sz">The element bounding rectangle</param>
        /// <remarks>
        /// Borders are not taken into account.
        /// </remarks>
        /// <returns><see cref="System.Drawing.Size"/> content size.</returns>
        protected virtual Size GetContentSize(Graphics g, Size sz)
        {
            return GetContentSize(g, sz, Text);
        }

        /// <summary>
        /// Returns the element content size with the specified bounding rectangle.
        /// </summary>
        /// <param name="g">The Graphics object.</param>
        /// <param name="rsz">The element bounding rectangle</param>
        /// <param name="txt">Text</param>
        /// <remarks>
        /// Borders are not taken into account.
        /// </remarks>
        /// <returns><see cref="System.Drawing.Size"/> content size.</returns>
        protected virtual Size GetContentSize(Graphics g, Size rsz, string txt)
        {
            Size sz = SizeDefault;
            if (sz.Width <= 0 || sz.Height <= 0)
            {
				Size sizeAvailable = m_owner.Size;
				if (sizeOverride != (Size.Empty))
					sizeAvailable = sizeOverride;

				int size = ComputeMargin(sizeAvailable.Width, sizeAvailable.Height); // Margin from a main window
                if (sz.Height <= 0)
                {
                    sz.Height = rsz.Height - size;
                }
                if (sz.Width <= 0)
                {
                    sz.Width = rsz.Width - size;
                }
                if (m_sizeWithBorders)
                {
                    sz = m_ChartStyle.GetSize(g, sz, txt, m_ChartStyle.Image);
                }
                else
                {
                    sz = m_ChartStyle.GetContentSize(g, sz, txt, m_ChartStyle.Image);
                }
            }
            return sz;
        }

        /// <summary>
        /// Returns the element content width with the specified height.
        /// </summary>
        /// <param name="g">The Graphics object.</param>
        /// <param name="height">The bounding rectangle height.</param>
        /// <remarks>
        /// Borders are not taken into account.
        /// </remarks>
        /// <returns>Content width.</returns>
        protected virtual int GetContentWidth(Graphics g, int height)
        {
            return GetContentWidth(g, height, Text);
        }

        /// <summary>
        /// Returns the element content width with the specified height.
        /// </summary>
        /// <param name="g">The Graphics object.</param>
        /// <param name="height">The bounding rectangle height.</param>
        /// <param name="txt">The text.</param>
        /// <remarks>
        /// Borders are not taken into account.
        /// </remarks>
        /// <returns>Content width.</returns>
        protected virtual int GetContentWidth(Graphics g, int height, string txt)
        {
            // A width of 0 asks the measurer for the natural width at this height; the same holds
            // for height in GetContentHeight.
            Size sz = new Size(0, height);
            sz = GetContentSize(g, sz, txt);
            return sz.Width;
        }

        /// <summary>
        /// Returns the element content height with the specified width.
        /// </summary>
        /// <param name="g">The Graphics object.</param>
        /// <param name="width">The bounding rectangle width.</param>
        /// <remarks>
        /// Borders are not taken into account.
        /// </remarks>
        /// <returns>Content height.</returns>
        protected virtual int GetContentHeight(Graphics g, int width)
        {
            return GetContentHeight(g, width, Text);
        }

        /// <summary>
        /// Returns the element content height with the specified width.
        /// </summary>
        /// <param name="g">The Graphics object.</param>
        /// <param name="width">The bounding rectangle width.</param>
        /// <param name="txt">The text.</param>
        /// <remarks>
        /// Borders are not taken into account.
        /// </remarks>
        /// <returns>Content height.</returns>
        protected virtual int GetContentHeight(Graphics g, int width, string txt)
        {
            Size sz = new Size(width, 0);
            sz = GetContentSize(g, sz, txt);
            return sz.Height;
        }

        /// <summary>
        /// Calculates the size and position of the element's content.
        /// </summary>
        /// <param name="g">The Graphics object.</param>
        /// <param name="r">The bounding rectangle.</param>
        /// <returns>The location of the element&apos;s content.</returns>
        protected virtual Rectangle GetContentPosition(Graphics g, Rectangle r)
        {
			int w = SizeDefault.Width;
			int h = SizeDefault.Height;
			int l = LocationDefault.X;
			int t = LocationDefault.Y;

			if (w < 0 || h < 0)
			{
				Size sz = GetContentSize(g, r.Size);
				if (w < 0)
					w = sz.Width;
				if (h < 0)
					h = sz.Height;
			}
			
            Size sizeAvailable = m_owner.Size;
            if (sizeOverride != (Size.Empty))
				sizeAvailable = sizeOverride;
            
            int size = ComputeMargin(sizeAvailable.Width, sizeAvailable.Height); // Margin from a main window
			
			if (l < 0 || t < 0)
			{
				if (m_compass == CompassEnum.North || m_compass == CompassEnum.South)
				{
					if (l < 0)
					{
						// Too wide to center: pinned to the left edge and allowed to overflow on
						// the right.
						if (w > r.Width)
							l = r.Left;
						else
							l = r.Left + ScaleInt(r.Width - w);
					}
					if (t < 0)
					{
						t = size;
						if (m_compass == CompassEnum.South)
						{
							// For example Bottom=400, margin=15, h=30 gives t=355.
							t = r.Bottom - t - h;
							if (t < r.Top)
							{
								t = r.Top;
								if (h > r.Height)
								{
									h = r.Height;
								}
							}
						}
						else
						{
							t += r.Top;
						}
					}
				}
				else // compass == East || West
				{
					if (l < 0)
					{
						if (w > r.Width)
							l = r.Left;
						else
						{
							l = size;
							if (m_compass == CompassEnum.East)
							{
								l = r.Right - l - w;
								if (l < r.Left)
								{
									l = r.Left;
									if (w > r.Width)
									{
										w = r.Width;
									}
								}
							}
							else
							{
								l += r.Left;
							}
						}
					}
					if (t < 0)
					{
						// Halving Top+Bottom-h centers the box: Top=0, Bottom=300, h=40 gives 130.
						t = ScaleInt(r.Top + r.Bottom - h);
						if (t < r.Top)
							t = r.Top;
					}
				}
			}
			else if (m_owner != null && m_owner is baseChart)
			{
				// Explicit default locations are relative to the chart, so the chart's draw offset
				// is added to them.
				Point pLocation = ((baseChart)m_owner).m_drawLocation;
				if (!pLocation.IsEmpty)
				{
					l += pLocation.X;
					t += pLocation.Y;
				}
			}

            r = new Rectangle(l, t, w, h);
            return r;
        }
        #endregion

		#region AutoPosition
        /// <summary>
        /// Automatically adjusts the size and position of all inner rectangles.
        /// </summary>
        /// <param name="g">The Graphics object.</param>
        /// <param name="r">The outer-most rectangle.</param>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public virtual void AutoPosition(Graphics g, Rectangle r)
        {
          if (r.X > 0)
              r.X = (int)(r.X * DrawFactor.Width);
          if (r.Width > 0)
              r.Width = (int)(r.Width * DrawFactor.Width);
          if (r.Y > 0)
              r.Y = (int)(r.Y * DrawFactor.Height);
          if (r.Height > 0)
              r.Height = (int)(r.Height * DrawFactor.Height);
          Rectangle contentRect = GetContentPosition(g, r);
          m_location.X = contentRect.X;
          m_location.Y = contentRect.Y;
          m_size.Width = contentRect.Width;
          m_size.Height = contentRect.Height;
        }
		#endregion


        #region Invalidate

        /// <summary>
        /// Invalidates the specified region of the management library and causes a paint message to occur, which invalidates all elements within the region.
        /// </summary>
        /// <param name="r">The rectangle specifiing which region to invalidate.</param>
        public virtual void Invalidate(Rectangle r)
        {
            if (m_owner != null)
            {
                baseChart li = m_owner as baseChart;
                if (li != null)
                {
                    li.Dirty = true;
                }
                m_owner.Invalidate(r);
            }
        }

        /// <summary>
        /// Invalidates the client area and causes a paint message to occur, which invalidates all elements within the client area.
        /// </summary>
        public virtual void Invalidate()
        {
            Rectangle r = new Rectangle(m_location, m_size);
            Invalidate(r);
        }

        #endregion
		
		#region Apply Margins
		/// <summary>
		/// Applies margins to get inner-most rect.
		/// </summary>
		/// <param name="rect">The outer-most rectangle.</param>
		/// <param name="size">The widh of the rectangle.</param>
		internal virtual void ApplyMargins(ref Rectangle rect, int size)
		{
			int h = size;
			int v = size;
			if (rect.Width < 2 * h)
				h = ScaleInt(rect.Width);
			if (rect.Height < 2 * v)
				v = ScaleInt(rect.Height);
			
			Margins2 fMarginsApplied = new Margins2(v, h, v, h);
			fMarginsApplied.MergeFrom(marginsData);

			rect.X += fMarginsApplied.Left;
			rect.Width -= fMarginsApplied.Left + fMarginsApplied.Right - 1;
			rect.Y += fMarginsApplied.Top;
			rect.Height -= fMarginsApplied.Top + fMarginsApplied.Bottom - 1;
		}

        /// <summary>
        /// Applies margins to get inner-most rect.
        /// </summary>
        /// <param name="r">The outer-most rectangle.</param>
        protected virtual void ApplyMargins(ref Rectangle r)
        {
          ApplyMargins(ref r, ComputeMargin(m_size.Width, m_size.Height));
        }
		#endregion

		#region AdjustContainingRect
        /// <summary>
        /// Adjusts the size and location of the containing rectangle to match the clientRect.
        /// </summary>
        /// <param name="cr">Outer-most rectangle.</param>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public virtual void AdjustContainingRect(ref Rectangle cr, Point location, Size size)
        {
			int i = 0;
			switch(m_compass)
			{
				#region West
				case CompassEnum.West:
					i = location.X + size.Width - cr.X;
					cr.X += i;
					cr.Width -= i;
					break;
				#endregion

				#region South
				case CompassEnum.South:
					if (size.Height > 0)
						cr.Height = location.Y - cr.Y;
					break;
				#endregion

				#region North
				case CompassEnum.North:
					i = location.Y + size.Height - cr.Y;
					cr.Y += i;
					cr.Height -= i;
					break;
				#endregion

				#region East
				case CompassEnum.East:
					if (size.Width > 0)
						cr.Width = location.X - cr.X;
					break;
				#endregion
			}
        }

        /// <summary>
        /// Adjusts the size and location of the containing rectangle to match the clientRect.
        /// </summary>
        /// <param name="cr">Outer-most rectangle.</param>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public virtual void AdjustContainingRect(ref Rectangle cr)
        {
            AdjustContainingRect(ref cr, m_location, m_size);
        }
        #endregion

		#region Draw

		/// <summary>
        /// Draws the element's mount rectangle.
		/// </summary>
        /// <param name="g">Graphics object.</param>
        /// <param name="r">Rectangle specifying inner part of the chart background.</param>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public virtual void Draw(Graphics g, Rectangle r)
        {
            // Draws only when this rect overlaps the region being painted.
            if ( m_visible && m_ChartStyle != null )
            {
				Rectangle rc = new Rectangle( m_location, m_size );
				if ( rc.IntersectsWith( r ) )
					m_ChartStyle.Draw(g, rc, m_text, m_ChartStyle.Image );
            }
        }

        internal void DrawCentered(Graphics g, Rectangle r) 
		{
			if ( m_visible && m_ChartStyle != null )
			{
				// Centers in r with integer halves; a larger element gives a negative offset and
				// overlaps r evenly.
				int w = (r.Width - m_size.Width) / 2;
				int h = (r.Height - m_size.Height) / 2;
				Rectangle rect = new Rectangle( r.Location.X + w, r.Location.Y + h, m_size.Width, m_size.Height );
				m_ChartStyle.Draw( g, rect, m_text, m_ChartStyle.Image );
			}
		}

        internal void DrawRotatedCentered(Graphics g, Rectangle r, double angle) 
		{
			if ( m_visible && m_ChartStyle != null )
			{
				int w = (r.Width - m_size.Width) / 2;
				int h = (r.Height - m_size.Height) / 2;
				Rectangle rect = new Rectangle( r.Location.X + w, r.Location.Y + h, m_size.Width, m_size.Height );
				// The rotation pivot is the center of r, not the center of the element.
				PointF center = new Point( r.Left + r.Width / 2, r.Top + r.Height / 2 );
				m_ChartStyle.Draw( g, rect, m_text, m_ChartStyle.Image, angle, center );
			}
		}

        internal void DrawContentOnly(Graphics g, Rectangle r) 
		{
			if ( m_visible && m_ChartStyle != null )
			{
				Rectangle rc = new Rectangle( m_location, m_size );
				if ( rc.IntersectsWith( r ) )
					m_ChartStyle.DrawContent( g, rc, m_text, m_ChartStyle.Image );
			}
		}
		#endregion

       #endregion
    }
}
